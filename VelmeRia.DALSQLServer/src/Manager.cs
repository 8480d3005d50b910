/*
 * Checks administrator credentials stored in NT_Admin and changes their passwords. CheckLogin (by
 * ID) and Login (by login name) read the stored password and state, compare the password, and map
 * the outcome to EnumLoginState. Login also returns the account's ID and name, and on success
 * records the login time, the client IP and a login count. ChangePasswrod hashes both passwords
 * with Input.MD5 and reports the outcome as a numeric code. Each method opens its own connection
 * and closes it in finally.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using VelmeRia.DALProfile;
using VelmeRia.DALFactory;
using VelmeRia.Model;
using VelmeRia.Common;

namespace VelmeRia.DALSQLServer
{
    public class Manager : DbBase, IManager
    {
        /// <summary>
        /// Explicit interface implementation, so it is callable only through an IManager reference.
        /// The password argument is compared as-is with the stored value, so the caller must pass
        /// it in stored form.
        /// </summary>
        EnumLoginState IManager.CheckLogin(int adminId,string password)
        {
            SqlConnection conn = new SqlConnection(VelmeRia.Config.DBConfig.CnString);
            conn.Open();
            try
            {
                #region 验证账号
                string UserMd5Pwd = string.Empty;//数据库存储的密码
                // Starts as Lock, and userExist starts false, so a missing row can never yield OK.
                EnumUserState userState = EnumUserState.Lock;//账号状态
                bool userExist = false;
                string sql = "select Password,State from NT_Admin where AdminID=" + adminId.ToString();
                IDataReader reader = DbHelper.ExecuteReader(conn, CommandType.Text, sql, null);
                if (reader.Read()) //账号存在
                {
                    UserMd5Pwd = reader.GetString(0);
                    userState = (EnumUserState)reader.GetInt32(1);
                    userExist = true;
                }
                reader.Close();
                #endregion

                // A missing account, an empty stored password or a mismatch all return Error
                // before the state is consulted. Only a correct password reveals Disabled or Lock.
                if (!userExist || UserMd5Pwd == string.Empty || UserMd5Pwd != password) return EnumLoginState.Error;
                if (userState == EnumUserState.Disabled) return EnumLoginState.Disabled;
                if (userState == EnumUserState.Lock) return EnumLoginState.Lock;
                return EnumLoginState.OK;
            }
            finally
            {
                if (conn.State == ConnectionState.Open) conn.Close();
            }
        }

        EnumLoginState IManager.Login(string loginName, string md5Password, out int adminId, out string trueName)
        {
            // These out values are preset so every return path assigns them. They remain -1 and
            // empty only when no row matches.
            adminId = -1;
            trueName = string.Empty;
            SqlConnection conn = new SqlConnection(VelmeRia.Config.DBConfig.CnString);
            conn.Open();
            try
            {
                #region 验证账号
                string UserMd5Pwd = string.Empty;//数据库存储的密码
                EnumUserState userState = EnumUserState.Lock;//账号状态
                SqlParameter parameter = new SqlParameter("@LoginName", loginName);
                bool userExist = false;
                string sql = "select AdminID,TrueName,Password,State from NT_Admin where LoginName=@LoginName";
                IDataReader reader = DbHelper.ExecuteReader(conn, CommandType.Text, sql, parameter);
                if (reader.Read()) //账号存在
                {
                    // These are assigned as soon as the row is read, so Error, Disabled and Lock
                    // results also carry the found ID and name.
                    adminId = reader.GetInt32(0);
                    trueName = reader.GetString(1);
                    UserMd5Pwd = reader.GetString(2);
                    userState = (EnumUserState)reader.GetInt32(3);
                    userExist = true;
                }
                reader.Close();
                #endregion

                if (!userExist || UserMd5Pwd == string.Empty || UserMd5Pwd != md5Password) return EnumLoginState.Error;
                if (userState == EnumUserState.Disabled) return EnumLoginState.Disabled;
                if (userState == EnumUserState.Lock) return EnumLoginState.Lock;

                // Reached only after every check passes. LoginTimes is incremented in SQL, so the
                // row's current value is used.
                sql = "update NT_Admin set LastLoginTime=@LastLoginTime,LastLoginIP=@LastLoginIP,LoginTimes=LoginTimes+1 where AdminID=" + adminId;
                SqlParameter timeParameter = new SqlParameter("@LastLoginTime", DateTime.Now);
                // A null client IP is sent as DBNull, which stores NULL in the column.
                SqlParameter ipParameter = new SqlParameter("@LastLoginIP", (object)Public.GetClientIP() ?? DBNull.Value);
                DbHelper.ExecuteNonQuery(conn, CommandType.Text, sql, timeParameter, ipParameter);
                return EnumLoginState.OK;

            }
            finally
            {
                if (conn.State == ConnectionState.Open) conn.Close();
            }
        }

        /// <summary>
        /// Returns 0 on success, 1 when no row matches the ID, 2 when the old password's hash
        /// differs from the stored one, and 3 when the update changed no rows.
        /// </summary>
        int IManager.ChangePasswrod(int adminId, string oldPassword, string newPassword)
        {
            SqlConnection conn = new SqlConnection(VelmeRia.Config.DBConfig.CnString);
            conn.Open();
            try
            {
                string sql = "select Password from NT_Admin where AdminID="+adminId;
                object obj = DbHelper.ExecuteScalar(conn,CommandType.Text,sql,null);
                // ExecuteScalar yields null when the query returns no row, which identifies a
                // missing account.
                if (obj == null) //存在性认证
                {
                    return 1;
                }
                if ((string)obj != Input.MD5(oldPassword, false)) //老密码检查
                {
                    return 2;
                }

                // The new password is hashed the same way as the old one is checked above, so
                // later calls compare like with like.
                sql = "update NT_Admin set Password='"+Input.MD5(newPassword, false)+"' where AdminID="+adminId;
                int result = DbHelper.ExecuteNonQuery(conn,CommandType.Text,sql,null);
                if(result > 0) return 0;
                return 3;
            }
            finally
            {
                if (conn.State == ConnectionState.Open) conn.Close();
            }
        }

    }
}
