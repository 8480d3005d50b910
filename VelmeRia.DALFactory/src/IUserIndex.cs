/*
 * Declares read and update members that return lists, strings, ints and IDataReader values, most
 * keyed by a user ID. Callers that receive an IDataReader should dispose it after reading.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VelmeRia.Model;

namespace VelmeRia.DALFactory
{
    public interface IUserIndex
    {
        //获取用户日志列表
        List<UserLogInfo> GetUserLog(int UserID, int DateNum);
        //获取名字根据id
        string GetIdName(int InfoID, int Flag);
        //戳戳我页面
        IDataReader PokeStr(int UserID);
        //添加戳
        void UpdatePoke(int fID, int uID, int Flag);
        void updateRePoke(int fID, int uID);
        //查看好友请求
        int FriendRequest(int UserID, int Type);
        //私信
        int NoticeInfo(int UserID);
        //好友生日
        IDataReader FriendBirthday(int UserID);
        string GetMoviePic(int MovieID);
        /// <summary>
        /// Returns an array of lists rather than one list, so callers must know what each array
        /// slot holds.
        /// </summary>
        List<VisitInfo>[] Visit(int userId, int boundNum, int topNum);
        List<UserInfo>[] FindFriend(int userId);
    }
}
