/*
 * Exposes account-setting operations (region, user name, email, password, MSN/Gtalk values and
 * email preferences) by forwarding each call unchanged to an IAccount data-access object. The
 * constructor creates that object once per instance through the DALFactory, and every method
 * depends on that call having succeeded. No validation or transformation happens here, and each
 * return value comes straight from the data layer.
 */
using DAL = VelmeRia.DALFactory;
using Model = VelmeRia.Model;
using VelmeRia.Common;
using System.Data;
namespace VelmeRia.BLL.User
{
    /// <summary>
    /// 业务逻辑 - 帐号设置
    /// 2007/9/17 12:58:21
    /// Update 2007-10-19 22:04:13
    /// Update 2009-02-01 21:00:41
    /// </summary>
    public class Account
    {
        /// <summary>
        /// Set only in the constructor and shared by all methods; the concrete implementation is
        /// whatever DataAccess.CreateAccount returns.
        /// </summary>
        private DAL.IAccount dal;
        public Account()
        {
            dal=DAL.DataAccess.CreateAccount();
        }
        /// <summary>
        /// 修改网络设置
        /// </summary>
        /// <param name="provice">所在地省</param>
        /// <param name="city">所在地市</param>
        /// <param name="userid">用户ID</param>
        /// <returns></returns>
        public int UpdateNetSet(int provice, int city, int userid)
        {
            return dal.UpdateNetSet(provice, city, userid);
        }
        /// <summary>
        /// 修改用户名
        /// </summary>
        /// <param name="oldName"></param>
        /// <param name="userName"></param>
        /// <param name="userid"></param>
        /// <returns></returns>
        public int UpdateUserName(string oldName, string userName, int userid)
        {
            return dal.UpdateUserName(oldName, userName, userid);
        }
        /// <summary>
        /// 验证Email地址是否有效
        /// </summary>
        /// <param name="Email"></param>
        /// <returns></returns>
        public bool CheckEmail(string Email)
        {
            return dal.CheckEmail(Email);
        }
        public int UpdateEmail(string newEmail, string oldEmail, int userid, string Ip,bool flag)
        {
            // The new and old addresses, the caller's IP and the flag all go to the data layer as
            // given, and their meaning is decided there.
            return dal.UpdateEmail(newEmail, oldEmail, userid, Ip,flag);
        }
        public int DelInfo(string Email)
        {
            return dal.DelInfo(Email);
        }
        public DataTable getEmail(int Id, int flag)
        {
            return dal.getEmail(Id, flag);
        }
        public bool getPwd(int userId, string Pwd)
        {
            // Returns the data layer's boolean for the user ID and password pair; the password is
            // not hashed or trimmed in this class.
            return dal.getPwd(userId, Pwd);
        }
        public int ChanagePwd(string OldPwd,string NewPwd,int userId)
        {
            return dal.ChanagePwd(OldPwd, NewPwd, userId);
        }
        public int UpdateMSNGtalk(string value, int userid, int flag)
        {
            return dal.UpdateMSNGtalk(value, userid,flag);
        }
        public int UpdateEmailSet(string type, string value,int userID,string IP, int flag)
        {
            return dal.UpdateEmailSet(type, value, userID, IP, flag);
        }
        public bool sendEmailStr(int userid, string email, string username, int day)
        {
            return dal.sendEmailStr(userid, email, username, day);
        }
        public int getMSNGtalk(string temp, int flag)
        {
            return dal.getMSNGtalk(temp, flag);
        }
    }
}
