/*
 * Supplies data for a user's home page: recent activity, pokes, friend requests, notices,
 * birthdays, visits and friend suggestions. Each method forwards to one IUserIndex data-access
 * object obtained in the constructor and returns its result unchanged; none of these results are
 * cached, so every call reaches the data layer again.
 */
using System;
using System.Data;
using System.Collections.Generic;
using VelmeRia.Model;
using VelmeRia.Config;
using VelmeRia.BLL.User;

namespace VelmeRia.BLL.User
{
    /// <summary>
    /// 获取首页数据
    /// </summary>
    public class UserIndex
    {
        private readonly VelmeRia.DALFactory.IUserIndex dal;
         
        public UserIndex()
        {
            dal = VelmeRia.DALFactory.DataAccess.CreateUserIndex();
        }

        /// <summary>
        /// 获取最新动态
        /// </summary>
        /// <returns></returns>
        public List<UserLogInfo> GetUserLog(int UserID,int DateNum)
        {
            // DateNum is passed through as given; no range check is made at this level.
            return dal.GetUserLog(UserID,DateNum);
        }

        public string GetIdName(int InfoID, int Flag)
        {
            return dal.GetIdName(InfoID, Flag);
        }

        /// <summary>
        /// PokeStr returns an open IDataReader, and the caller must dispose it after reading.
        /// </summary>
        public IDataReader PokeStr(int UserID)
        {
            return dal.PokeStr(UserID);
        }

        /// <summary>
        /// fID, uID and Flag go to the data layer in this order, and nothing is returned.
        /// </summary>
        public void UpdatePoke(int fID, int uID, int Flag)
        {
            dal.UpdatePoke(fID,uID,Flag);
        }
        /// <summary>
        /// 好友请求总数
        /// </summary>
        /// <returns></returns>
        public int FriendRequest(int UserID, int Type)
        {
            return dal.FriendRequest(UserID,Type);
        }


        /// <summary>
        /// 通知总数
        /// </summary>
        /// <returns></returns>
        public int NoticeInfo(int UserID)
        {
            return dal.NoticeInfo(UserID);
        }


        /// <summary>
        /// 好友生日列表
        /// </summary>
        /// <returns></returns>
        public IDataReader FriendBirthday(int UserID)
        {
            // Like PokeStr, this hands back a disposable reader that the caller must dispose.
            return dal.FriendBirthday(UserID);
        }

        public string GetMoviePic(int MovieID)
        { 
            return dal.GetMoviePic(MovieID);
        }

        public List<VisitInfo>[] Visit(int userId, int boundNum, int topNum)
        {
            // The result is an array of lists whose length and meaning per index are set by the
            // data layer; boundNum and topNum are forwarded unchanged.
            return dal.Visit(userId, boundNum, topNum);
        }

        public List<UserInfo>[] FindFriend(int userId)
        {
            // This also returns an array of lists built by the data layer, passed back as is.
            return dal.FindFriend(userId);
        }
    }
}
