using System.Data;
using System.Collections.Generic;
using VelmeRia.Model;

namespace VelmeRia.DALFactory
{
    /// <summary>
    /// IFriend
    /// </summary>
    public interface IFriend
    {
        #region 好友关系相关

        /// <summary>
        /// True when the two users are already friends.
        /// </summary>
        bool IsFriends(int userid, int friendid);
		
        /// <summary>
		/// 好友请求
		/// </summary>
		/// <returns>1=请求需要确认 2=直接加为好友 0=未知错误 -1请求已经存在 -10=已是好友</returns>
        int Request(int proposer,int friend);
		
        /// <summary>
		/// 请求回复
		/// </summary>
		/// <returns>1=成功 0=未知错误 -1=该请求已经被处理请不要重复处理 -10=不是自己需要回复的信息</returns>
        int Response(int userid,int requestid,VelmeRia.Model.EnumReply reply,
            string detail);

        /// <summary>
		/// 好友解除
		/// </summary>
		/// <returns>1=成功 0=未知错误 -1=非好友 用户不存在</returns>
        int Diffidation(int userid,int friendid);

        /// <summary>
		/// 给对方打个招呼
		/// </summary>
		/// <returns>1=成功 0=未知错误 -1=非好友 用户不存在</returns>
        int Greet(int userid,int friendid);
       
        /// <summary>
		/// 招呼对方时用户感慨
		/// </summary>
		/// <returns>1=成功 0=未知错误 -1=非好友 用户不存在</returns>
        int SendLeaveword(int userid,int friendid,string word);

        /// <summary>
		/// 删除用户之间的留言
		/// </summary>
		/// <param name="userid">访问的用户,留言是发给这个用户的</param>
		/// <returns>1=成功 0=未知错误 -1=非好友 用户不存在</returns>
        int DeleteLeaveword(int userid, int wordid);

        /// <summary>
		/// 判断两个用户是否在同一个网络中
		/// </summary>
		/// <returns>是否存在同一网络</returns>
        bool IsInSameNetwork(int userid, int friendid);

        /// <summary>
		/// 根据用户获取好友列表
		/// </summary>
        Dictionary<int,string> GetFriends(int userid,string friendname);

        /// <summary>
        /// Like GetFriends, but limited by GroupID, for inviting friends into a group.
        /// </summary>
        Dictionary<int, string> GetFriendsForGroup(int userid, int GroupID, string friendname);

        /// <summary>
        /// Returns a relation code between the two users; the code values are fixed in the
        /// implementation.
        /// </summary>
        int GetRelation(int myid, int otherid);

        #endregion

        /// <summary>
        /// 给好友发邮件
        /// </summary>
        /// <param name="userId">发起者ID</param>
        /// <param name="userName">发起者姓名</param>
        /// <param name="emails">接收者数组</param>
        /// <param name="postscript">附加说明</param>
        /// <returns>Dictionary 1 = 成功 0 = 添加邀请失败 -1 = 已添加过邀请 -2 = 发送Email失败</returns>
        Dictionary<string, int> InviteFriends(int userId, string userName, string[] emails, string postscript, bool isRepeat);

        /// <summary>
        /// 获取用户邀请好友统计：已参与与未参与
        /// </summary>
        /// <param name="userId">发起者ID</param>
        /// <param name="confirmed">已成功人数</param>
        /// <param name="pending">已邀请未成功人数</param>
        void InviteStat(int userId, out int confirmed, out int pending);

        /// <summary>
        /// 逻辑上判断名单是否向外呈现
        /// </summary>
        /// <param name="guestId">客户登录ID</param>
        /// <param name="masterId">主人用户ID</param>
        bool CheckListAuthority(int guestId, int masterId);

        /// <summary>
        /// 查找好友功能
        /// </summary>
        /// <param name="eamil">数据项</param>
        DataTable FindFriend(string eamil);

        /// <summary>
        /// 列表
        /// </summary>
        /// <param name="netWork">0: All</param>
        /// <param name="searchName">检索关键字</param>
        /// <param name="stat">返回各组的人数(Model.NetworkInfo,int)</param>
        IList<FriendInfo> GetList(int pageIndex, int pageSize, out int recordCount, out int pageCount, int userId, int netWork, string searchName, out Dictionary<NetworkInfo, int> stat);
    }
}
