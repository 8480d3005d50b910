/*
 * Reads and writes a user's account settings in SQL Server: home region, display name, the current
 * and bound email addresses, the stored password value, contact handles and the set of enabled
 * email notices. Every statement goes through DbHelper, with parameters built by the inherited
 * Param and IntParam helpers. Swapping the current email address runs its two updates in one
 * transaction, while every other statement runs on a fresh connection. Notice choices are kept as
 * one comma-separated list of item IDs in NT_UserSetting.EmailItem, which GetEmailItems reads and
 * UpdateEmailSet rewrites as a whole.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using VelmeRia.DALFactory;
using VelmeRia.DALProfile;
using VelmeRia.Model;
using VelmeRia.Config;

namespace VelmeRia.DALSQLServer
{
    /// <summary>
    /// 帐号设置：网络、姓名、邮箱(NT_User.Email 为当前邮箱，NT_UserEmail 为绑定的其他邮箱)、密码、MSN/GTalk/手机、邮件通知
    /// </summary>
    public class Account : DbBase, IAccount
    {
        /// <summary>
        /// 联系方式所在列：0 MSN，1 GTalk，2 手机(user/Account/MgSet、MobileSet 页如此使用)
        /// </summary>
        private static string ContactColumn(int flag)
        {
            // Only these three fixed column names ever reach the built SQL; any flag other than 0
            // or 1, such as 5 or -1, selects Mobile.
            switch (flag)
            {
                case 0: return "MSN";
                case 1: return "GTalk";
                default: return "Mobile";
            }
        }

        #region 机构馆资料设置

        /// <summary>
        /// 更新所在省市；1 成功
        /// </summary>
        public int UpdateNetSet(int provice, int city, int userid)
        {
            // Returns the affected row count, which is 0 when no user has that ID.
            return DbHelper.ExecuteNonQuery(CommandType.Text, "update NT_User set Province=@Province,City=@City where UserID=@UserID",
                IntParam("@Province", provice), IntParam("@City", city), IntParam("@UserID", userid));
        }

        /// <summary>
        /// 更新姓名并记入动态(修改姓名：旧名 → 新名)；1 成功
        /// </summary>
        public int UpdateUserName(string oldName, string userName, int userid)
        {
            int rows = DbHelper.ExecuteNonQuery(CommandType.Text, "update NT_User set UserName=@UserName where UserID=@UserID",
                Param("@UserName", SqlDbType.NVarChar, 50, userName), IntParam("@UserID", userid));
            // The change is logged only when exactly one row changed, and the log text uses
            // oldName as the caller gave it, not a value read from the table.
            if (rows == 1)
                UserLog(null, EnumUserAction.ChangeName, userid, oldName + " 把姓名改为 " + userName, userid);
            return rows;
        }

        #endregion

        #region 个人邮件

        /// <summary>
        /// 该邮箱是否已被使用(任何帐号的当前或绑定邮箱)
        /// </summary>
        public bool CheckEmail(string Email)
        {
            string sql = "select count(UserID) from NT_User where Email=@Email";
            SqlParameter email = Param("@Email", SqlDbType.NVarChar, 100, Email);
            // A match on a current address returns at once, and the second query is skipped.
            if (Convert.ToInt32(DbHelper.ExecuteScalar(CommandType.Text, sql, email)) > 0) return true;
            // The same email parameter object goes to a second command, which works because
            // DbHelper detaches parameters after each execution.
            sql = "select count(ID) from NT_UserEmail where Email=@Email";
            return Convert.ToInt32(DbHelper.ExecuteScalar(CommandType.Text, sql, email)) > 0;
        }

        /// <summary>
        /// flag 为 true：绑定新邮箱 newEmail(并记入修改日志)；false：把已绑定的 newEmail 换作当前邮箱，原当前邮箱 oldEmail 转为绑定邮箱。1 成功
        /// </summary>
        public int UpdateEmail(string newEmail, string oldEmail, int userid, string Ip, bool flag)
        {
            // One parameter array serves whichever statement runs, and each statement references
            // only the names it needs; PostTime is the server's local time.
            SqlParameter[] parms = {
                Param("@NewEmail", SqlDbType.NVarChar, 100, newEmail), Param("@OldEmail", SqlDbType.NVarChar, 100, oldEmail),
                IntParam("@UserID", userid), Param("@PostIP", SqlDbType.VarChar, 50, Ip ?? string.Empty),
                Param("@PostTime", SqlDbType.DateTime, 8, DateTime.Now)
            };
            if (flag)
            {
                int rows = DbHelper.ExecuteNonQuery(CommandType.Text, "insert into NT_UserEmail (UserID,Email,PostTime,PostIP) values (@UserID,@NewEmail,@PostTime,@PostIP)", parms);
                // The log entry records the new address and is written after the insert, whatever
                // its row count.
                UserLog(null, EnumUserAction.ChangeEmail, userid, newEmail, userid);
                return rows;
            }
            // Swap example: the current address is A and the bound one is B, and the call passes
            // newEmail B and oldEmail A. The first update turns the bound row B into A, and the
            // second changes NT_User.Email from A to B.
            using (SqlConnection cn = new SqlConnection(DBConfig.CnString))
            {
                cn.Open();
                SqlTransaction trans = cn.BeginTransaction();
                try
                {
                    int rows = DbHelper.ExecuteNonQuery(trans, CommandType.Text, "update NT_UserEmail set Email=@OldEmail,PostTime=@PostTime,PostIP=@PostIP where UserID=@UserID and Email=@NewEmail", parms);
                    // The second update runs only if the first changed exactly one row, and the
                    // commit happens only if the last update that ran also changed exactly one
                    // row. Otherwise both roll back, and the returned count, 0 or more than 1,
                    // shows where it stopped.
                    if (rows == 1)
                        rows = DbHelper.ExecuteNonQuery(trans, CommandType.Text, "update NT_User set Email=@NewEmail where UserID=@UserID and Email=@OldEmail", parms);
                    if (rows == 1) trans.Commit();
                    else trans.Rollback();
                    return rows;
                }
                catch (SqlException)
                {
                    // A database error undoes both updates before it is rethrown.
                    trans.Rollback();
                    throw;
                }
            }
        }

        /// <summary>
        /// 删除一个绑定邮箱；1 成功
        /// </summary>
        public int DelInfo(string Email)
        {
            // Rows are matched on the address alone, so the count is the number of NT_UserEmail
            // rows that hold that address.
            return DbHelper.ExecuteNonQuery(CommandType.Text, "delete from NT_UserEmail where Email=@Email", Param("@Email", SqlDbType.NVarChar, 100, Email));
        }

        /// <summary>
        /// flag 0：用户 Id 的邮箱(Email, flag：0 当前邮箱，1 绑定邮箱)；
        /// flag 1：用户 Id 的邮件通知设置(ItemID 1~20, Announce)，来自 NT_UserSetting.EmailItem(开启的项，逗号分隔)；
        /// flag 2：Id 天以上没有登录的正常用户(UserID, Email, UserName)，供后台寄通知信
        /// </summary>
        public DataTable getEmail(int Id, int flag)
        {
            if (flag == 0)
            {
                // The union returns the current address with flag 0 and each bound address with
                // flag 1; the one @UserID parameter serves both halves.
                string sql = "select Email,0 as flag from NT_User where UserID=@UserID union all select Email,1 as flag from NT_UserEmail where UserID=@UserID";
                return DbHelper.ExecuteTable(CommandType.Text, sql, IntParam("@UserID", Id));
            }
            if (flag == 1)
            {
                List<string> items = GetEmailItems(Id);
                DataTable dt = new DataTable();
                dt.Columns.Add("ItemID", typeof(int));
                dt.Columns.Add("Announce", typeof(bool));
                // The table always has exactly 20 rows. For a stored list "3,7", rows 3 and 7 are
                // true and the rest are false, and stored IDs outside 1 to 20 or not in plain
                // digits are ignored.
                for (int i = 1; i <= 20; i++)
                    dt.Rows.Add(i, items.Contains(i.ToString()));
                return dt;
            }
            // Any flag other than 0 or 1 comes here, and Id is read as a day count: Id 30 selects
            // normal-state users whose last login is more than 30 days before now, and a NULL
            // LastLoginTime never matches.
            string query = "select UserID,Email,UserName from NT_User where State=@State and LastLoginTime<@Time";
            return DbHelper.ExecuteTable(CommandType.Text, query, IntParam("@State", (int)EnumUserState.Normal),
                Param("@Time", SqlDbType.DateTime, 8, DateTime.Now.AddDays(-Id)));
        }

        /// <summary>
        /// Returns the trimmed, non-empty entries of EmailItem: " 3, ,7" gives "3" and "7", and a
        /// missing settings row or a NULL column gives an empty list.
        /// </summary>
        private static List<string> GetEmailItems(int userId)
        {
            object obj = DbHelper.ExecuteScalar(CommandType.Text, "select EmailItem from NT_UserSetting where UserID=@UserID", IntParam("@UserID", userId));
            List<string> items = new List<string>();
            if (obj != null && obj != DBNull.Value)
            {
                foreach (string s in obj.ToString().Split(','))
                    if (s.Trim() != string.Empty) items.Add(s.Trim());
            }
            return items;
        }

        #endregion

        #region 密码相关

        /// <summary>
        /// Pwd(MD5)是否为该用户的密码
        /// </summary>
        public bool getPwd(int userId, string Pwd)
        {
            object obj = DbHelper.ExecuteScalar(CommandType.Text, "select Password from NT_User where UserID=@UserID", IntParam("@UserID", userId));
            // A missing user or a NULL password gives false; otherwise the stored value must equal
            // Pwd exactly, including case.
            return obj != null && obj != DBNull.Value && obj.ToString() == Pwd;
        }

        /// <summary>
        /// 旧密码相符时改为新密码(两者都是 MD5)；1 成功
        /// </summary>
        public int ChanagePwd(string OldPwd, string NewPwd, int userId)
        {
            // The old-password check and the update are one statement, so 0 rows means either the
            // old password did not match or the user does not exist.
            return DbHelper.ExecuteNonQuery(CommandType.Text, "update NT_User set Password=@NewPwd where UserID=@UserID and Password=@OldPwd",
                Param("@NewPwd", SqlDbType.NVarChar, 50, NewPwd), IntParam("@UserID", userId), Param("@OldPwd", SqlDbType.NVarChar, 50, OldPwd));
        }

        #endregion

        #region MSN/Gtalk

        /// <summary>
        /// 更新联系方式：flag 0 MSN，1 GTalk，2 手机；1 成功
        /// </summary>
        public int UpdateMSNGtalk(string value, int userid, int flag)
        {
            string sql = "update NT_UserInfo set " + ContactColumn(flag) + "=@Value where UserID=@UserID";
            // A null value is stored as an empty string, and the count is 0 when the user has no
            // NT_UserInfo row.
            return DbHelper.ExecuteNonQuery(CommandType.Text, sql, Param("@Value", SqlDbType.NVarChar, 100, value ?? string.Empty), IntParam("@UserID", userid));
        }

        /// <summary>
        /// 已使用该地址的用户数：flag 0 MSN，1 GTalk，2 手机
        /// </summary>
        public int getMSNGtalk(string temp, int flag)
        {
            string sql = "select count(UserID) from NT_UserInfo where " + ContactColumn(flag) + "=@Value";
            // Every user holding the value is counted, including the caller.
            return Convert.ToInt32(DbHelper.ExecuteScalar(CommandType.Text, sql, Param("@Value", SqlDbType.NVarChar, 100, temp ?? string.Empty)));
        }

        #endregion

        #region 邮件设置

        /// <summary>
        /// 开启或关闭一项邮件通知：type 为项目 ID，value 为 "1"/"true" 时开启；IP 记为设置的最后修改 IP。
        /// flag 为是否记日志，唯一调用者(user/Account/EmailSet)传 0，不记。1 成功
        /// </summary>
        public int UpdateEmailSet(string type, string value, int userID, string IP, int flag)
        {
            int itemId;
            // A type that is not an integer returns 0 before any database access.
            if (!int.TryParse(type, out itemId)) return 0;
            List<string> items = GetEmailItems(userID);
            // Removing first keeps an ID from appearing twice. With "3,7,12" stored and type "7",
            // value "1" gives "3,12,7", and any other value, null included, gives "3,12".
            items.Remove(itemId.ToString());
            if (value == "1" || string.Equals(value, "true", StringComparison.OrdinalIgnoreCase))
                items.Add(itemId.ToString());
            string sql = "update NT_UserSetting set EmailItem=@EmailItem,LastPostIP=@IP,LastPostTime=@Time where UserID=@UserID";
            // Only an existing NT_UserSetting row is updated, so a user without one gets 0 and
            // nothing is stored.
            return DbHelper.ExecuteNonQuery(CommandType.Text, sql, Param("@EmailItem", SqlDbType.VarChar, 1000, string.Join(",", items.ToArray())),
                Param("@IP", SqlDbType.VarChar, 50, IP ?? string.Empty), Param("@Time", SqlDbType.DateTime, 8, DateTime.Now), IntParam("@UserID", userID));
        }

        /// <summary>
        /// 给 day 天未登录的用户寄通知信(后台 EmailSet 编辑的 emailset.config letter 模板)；寄出为 true
        /// </summary>
        public bool sendEmailStr(int userid, string email, string username, int day)
        {
            // The letter template goes to User.FillMail with the user's name and the site root
            // URL, and the result of User.SendMail is returned unchanged.
            string body = User.FillMail(emailsetConfig.letter, username, UiConfig.RootUrl);
            return User.SendMail(email, UiConfig.SiteName + "通知", body);
        }

        #endregion
    }
}
