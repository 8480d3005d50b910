using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using VelmeRia.Config;
using VelmeRia.DALFactory;
using VelmeRia.Model;
using System.Collections.Generic;

namespace VelmeRia.BLL.User
{
    /// <summary>
    /// 用户在线状态的业务处理逻辑
    /// </summary>
    public class OnlineUser
    {
        private IOnlineUser dal;

        /// <summary>
        /// 构造方法
        /// </summary>
        public OnlineUser()
        {
            // The data access implementation is chosen by the factory, so this class holds no
            // storage logic of its own.
            dal = DataAccess.CreateOnlineUser();
        }

        /// <summary>
        /// 指定的用户是否已登录离线论坛
        /// </summary>
        /// <param name="userid">需要检索的用户ID</param>
        /// <returns>已登录则返回true，否则返回false</returns>
        public bool IsOnline(int userid)
        {
            return dal.IsOnline(userid);
        }

        /// <summary>
        /// 获取一个用户是否已登录WEB信息
        /// </summary>
        /// <param name="userid">需要检索的用户ID</param>
        /// <returns>返回OnlineUserInfo对象</returns>
        public OnlineUserInfo getInfo(int userid)
        {
            return dal.getInfo(userid);
        }

        /// <summary>
        /// 获取一个用户是否已登录WEB信息
        /// </summary>
        /// <param name="UserID">用户ID</param>
        /// <param name="isuserid">是否前面参数是用户ID，如果为false则检索ID字段</param>
        /// <returns></returns>
        public OnlineUserInfo getInfo(int UserID, bool isuserid)
        {
            // When isuserid is false the number is matched against the record ID rather than the
            // user ID.
            return dal.getInfo(UserID, isuserid);
        }

        /// <summary>
        /// 添加一个在线用户记录
        /// </summary>
        /// <param name="info">OnlineUserInfo对象</param>
        /// <returns></returns>
        public int Add(OnlineUserInfo info)
        {
            return dal.Add(info);
        }

        /// <summary>
        /// 更新用户的在线状态
        /// </summary>
        /// <param name="info">OnlineUserInfo对象</param>
        /// <returns></returns>
        public int Update(OnlineUserInfo info)
        {
            return dal.Update(info);
        }

        /// <summary>
        /// 删除一个在线用户记录
        /// </summary>
        /// <param name="id">ID</param>
        /// <returns></returns>
        public int Delete(int id)
        {
            return dal.Delete(id);
        }

        /// <summary>
        /// 删除一个在线用户记录
        /// </summary>
        /// <param name="userid">UserID</param>
        /// <param name="isuserid">传入的参数是否为用户ID</param>
        /// <returns></returns>
        public int Delete(int userid, bool isuserid)
        {
            // As with getInfo, isuserid picks whether the number is a user ID or a record ID.
            return dal.Delete(userid, isuserid);
        }

        /// <summary>
        /// 获取当前用户在线人数
        /// </summary>
        /// <returns></returns>
        public int Count()
        {
            return dal.Count();
        }

        /// <summary>
        /// 用户的IP是否已经发生了变化
        /// </summary>
        /// <returns></returns>
        public bool CheckOnline(int userid, string lastip)
        {
            // Takes the last known IP so the data layer can compare it with the stored one.
            return dal.CheckOnline(userid, lastip);
        }

        /// <summary>
        /// 删除过期的用户
        /// </summary>
        public void DeleteExpires()
        {
            // Expiry is decided entirely in the data layer; this call only triggers the cleanup.
            dal.DeleteExpires();
        }

        #region 取得在线用户列表

        /// <summary>
        /// 取得在线用户列表
        /// </summary>
        /// <returns>在线用户列表</returns>
        private List<OnlineUserInfo> OnlineList()
        {
            // Private, so the online list is reachable only from inside this class.
            return dal.OnlineList();
        }

        #endregion
    }
}
