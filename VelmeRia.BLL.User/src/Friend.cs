using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using DAL = VelmeRia.DALFactory;
using Model = VelmeRia.Model;
using System.Data;
using VelmeRia.Common;

namespace VelmeRia.BLL.User
{
    /// <summary>
    /// 好友
    /// </summary>
    public class Friend
    {
        /// <summary>
        /// The DAL implementation comes from the factory.
        /// </summary>
        private DAL.IFriend dal;

        public Friend()
        {
            dal = DAL.DataAccess.CreateFriend();
        }

        /// <summary>
        /// 请求添加朋友
        /// </summary>
        /// <param name="proposer">请求人id</param>
        /// <param name="friend">被请求人id</param>
        /// <returns>请求</returns>
        public int Request(int proposer, int friend)
        {
            return dal.Request(proposer, friend);
        }

        /// <summary>
        /// 回复朋友添加的请求
        /// </summary>
        /// <param name="proposerId">请求人id</param>
        /// <param name="requestId">被请求人id</param>
        /// <param name="reply">回复[回复:1;拒绝:0]</param>
        /// <param name="detail">回复[回复:null;拒绝:内容]</param>
        /// <returns>请求</returns>
        public int Response(int userid, int requestid, Model.EnumReply reply, string detail)
        {
            return dal.Response(userid, requestid, reply, detail);
        }

       

        /// <summary>
        /// 好友解除关系
        /// </summary>
        /// <param name="userId">请求的用户id</param>
        /// <param name="friendId">被解除的用户id</param>
        /// <returns></returns>
        public int Diffidation(int userid, int friendid)
        {
            return dal.Diffidation(userid, friendid);
        }

        public bool IsFriends(int userid, int friendid)
        {
            return dal.IsFriends(userid, friendid);
        }

        public int Greet(int userid, int friendid)
        {
            return dal.Greet(userid, friendid);
        }

        /// <summary>
        /// 好友邀请
        /// </summary>
        /// <param name="userId">邀请人ID</param>
        /// <param name="userName">邀请人姓名</param>
        /// <param name="emails">被邀请人</param>
        /// <param name="postscript">邀请消息内容</param>
        /// <param name="isRepeat">是否可以重复邀请</param>
        /// <returns>邮箱地址:操作状态</returns>
        public Dictionary<string, int> InviteFriends(int userId, string userName, string emails,
                string postscript, bool isRepeat)
        {
            string[] arr = System.Text.RegularExpressions.Regex.Split(emails, @"\r\n|,");
            return dal.InviteFriends(userId, userName, arr, postscript, isRepeat);
        }

        /// <summary>
        /// 寻找朋友（指定用户搜索朋友）
        /// </summary>
        /// <param name="userid"></param>
        /// <returns></returns>
        public int SeekFriends(int userid)
        {
            // Always returns 0 and never reaches the DAL.
            return 0;
        }

        /// <summary>
        /// 发送留言
        /// </summary>
        /// <param name="userid">留言人ID</param>
        /// <param name="friendid">被留言人ID</param>
        /// <param name="word">留言内容</param>
        /// <returns></returns>
        public int SendLeaveword(int userid, int friendid, string word)
        {
            return dal.SendLeaveword(userid, friendid, word);
        }

        /// <summary>
        /// 删除留言
        /// </summary>
        /// <param name="userid">留言人ID</param>
        /// <param name="wordid">被留言内容ID</param>
        /// <returns></returns>
        public int DeleteLeaveword(int userid, int wordid)
        {
            return dal.DeleteLeaveword(userid, wordid);
        }

        /// <summary>
        /// 查看指定用户是否是本用户的同校好友
        /// </summary>
        /// <returns></returns>
        public bool IsInSameNetwork(int userid, int friendid)
        {
            return dal.IsInSameNetwork(userid, friendid);
        }

        /// <summary>
        /// 取得朋友列表[id,name]
        /// </summary>
        /// <param name="userid"></param>
        /// <param name="friendname"></param>
        /// <returns></returns>
        public Dictionary<int, string> GetFriends(int userid, string friendname)
        {
            return dal.GetFriends(userid, friendname);
        }
        
        /// <summary>
        /// 群邀请好友列表
        /// [Key:id,Value:fullname]，得到尚未加入这个群的好友（通过搜索姓名查询）
        /// </summary>
        /// <param name="userid">登陆用户</param>
        /// <param name="GroupID">节点ID</param>
        /// <param name="friendname">好友姓名</param>
        /// <returns></returns>
        public Dictionary<int, string> GetFriendsForGroup(int userid,int GroupID, string friendname)
        {
            return dal.GetFriendsForGroup(userid, GroupID,friendname);
        }

        /// <summary>
        /// 取得用户之间的交友关系
        /// </summary>
        /// <param name="myid">本人id</param>
        /// <param name="otherid">访问id</param>
        /// <returns>[1,false_proposer][0,false_requested][-1,true]</returns>
        public int GetRelation(int myid, int otherid)
        {
            // A user is always related to themself, so the DAL is not queried.
            if (myid == otherid) return 1;
            return dal.GetRelation(myid, otherid);
        }

        /// <summary>
        /// 取得用户邀请好友的统计
        /// </summary>
        public void InviteStat(int userId, out int confirmed, out int pending)
        {
            // The DAL fills both counts through the out parameters.
            dal.InviteStat(userId, out confirmed, out pending);
        }

        /// <summary>
        /// 检查用户列表权限
        /// </summary>
        /// <param name="guestId"></param>
        /// <param name="masterId"></param>
        public bool CheckListAuthority(int guestId, int masterId)
        {
            return dal.CheckListAuthority(guestId, masterId);
        }

        //按开心网搜索好友
        public DataTable FindFriend(string eamil)
        {
            // The lookup is by email address.
            return dal.FindFriend(eamil);
        }

        //朋友列表
        public IList<Model.FriendInfo> GetList(int pageIndex, int pageSize, out int recordCount, out int pageCount, int userId, int network, string searchName, out Dictionary<Model.NetworkInfo, int> stat)
        {
            // The DAL fills recordCount, pageCount and the per-network stat through the out
            // parameters.
            return dal.GetList(pageIndex, pageSize, out recordCount, out pageCount, userId, network, searchName, out stat);
        }

        

    }
}
