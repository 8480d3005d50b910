/*
 * Online-user records created by DataAccess.CreateOnlineUser.
 */
using System.Collections.Generic;
using VelmeRia.Model;

namespace VelmeRia.DALFactory
{
    /// <summary>
    /// IOnlineUser
    /// </summary>
    public interface IOnlineUser
    {
        bool IsOnline(int userid);

        OnlineUserInfo getInfo(int ID);
        /// <summary>
        /// getInfo and Delete are both overloaded, so one int is either a record ID or, with the
        /// extra isuserid bool, a user id.
        /// </summary>
        OnlineUserInfo getInfo(int UserID, bool isuserid);
        int Add(OnlineUserInfo info);
        
        int Update(OnlineUserInfo info);

        int Delete(int id);
        int Delete(int userid, bool isuserid);

        int Count();

        bool CheckOnline(int userid, string lastip);

        void DeleteExpires();

        List<OnlineUserInfo> OnlineList();

    }
}
