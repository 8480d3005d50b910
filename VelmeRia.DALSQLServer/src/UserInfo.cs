/*
 * Looks up the NT_User row whose Email equals the given login name and whose Password equals
 * Input.MD5 of the given password. Both values are bound as typed parameters, and the query runs
 * through DbHelper.ExecuteTable.
 */
using System.Data;
using System.Data.SqlClient;
using VelmeRia.DALFactory;
using VelmeRia.DALProfile;
using VelmeRia.Common;

namespace VelmeRia.DALSQLServer
{
    /// <summary>
    /// UserInfo 用户信息
    /// </summary>
    public class UserInfo : DbBase, IUserInfo
    {
        /// <summary>
        /// 检查用户登陆情况并返回结果：Email 与密码(Input.MD5)相符的帐号行(UserID,UserName,Email,State,Portrait)，不符时为空表
        /// </summary>
        /// <param name="strUserName">登录 Email</param>
        /// <param name="strPWD">密码明文</param>
        public DataTable CheckUser(string strUserName, string strPWD)
        {
            string sql = "select UserID,UserName,Email,State,Portrait from NT_User where Email=@Email and Password=@Password";
            SqlParameter[] parms = {
                new SqlParameter("@Email", SqlDbType.NVarChar, 100),
                new SqlParameter("@Password", SqlDbType.NVarChar, 50)
            };
            // A null login name is sent as an empty string, so the parameter always has a value; a
            // null SqlParameter value would count as not supplied.
            parms[0].Value = strUserName ?? string.Empty;
            // A null password also becomes an empty string before Input.MD5, so the stored column
            // is compared with the function's output, not with the plain text.
            parms[1].Value = Input.MD5(strPWD ?? string.Empty, false);
            return DbHelper.ExecuteTable(CommandType.Text, sql, parms);
        }
    }
}
