/*
 * Copies one user from the MySQL jieqi_system_users table into the SQL Server user tables, then
 * sends the browser to port.aspx. Page_Load keeps the kid, m and url query values in fields and
 * sets the SQL Server helper's provider; clicking LinkButton1 runs import and then goUrl with
 * those fields. import reads the MySQL row for kid, accepts it only when the MD5 of its email
 * equals m, and fills an ImportInfo that importSingle writes inside one SQL Server transaction. A
 * hash mismatch or a failed write redirects back to the same raw URL, but reaching port.aspx does
 * not prove a row was written: it also happens when no row matches kid or the email is empty.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Text;

using VelmeRia.MySQL;
using MySql.Data.MySqlClient;
using VelmeRia.Web.UI.Page;
using VelmeRia.DALProfile;
using VelmeRia.DALSQLServer;
using VelmeRia.Common;
using VelmeRia.Config;
using VelmeRia.Model;

namespace VelmeRia.Web.user
{
    public class jihuokanshu : BasePage
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected LinkButton LinkButton1;

        /// <summary>
        /// MySQL helper used only by import to read the source row; it is separate from the static
        /// DbHelper that the SQL Server methods use.
        /// </summary>
        private Dbhelper dbhelper = Dbhelper.Instance();
        /// <summary>
        /// Filled from the query string in Page_Load: kid is the MySQL uid to import, m must equal
        /// the MD5 of that user's email, and url is handed on to port.aspx.
        /// </summary>
        private string m = string.Empty;
        private string kid = string.Empty;
        private string url = string.Empty;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Page_Load runs before postback event handlers, so the static DbHelper has its
            // provider before LinkButton1_Click reaches importSingle, getAreaCode or existEmail.
            DbHelper.Provider = new DbBase();
            m = Request.QueryString["m"];
            kid = Request.QueryString["kid"];
            url = Request.QueryString["url"];
        }
        protected void LinkButton1_Click(object sender, EventArgs e)
        {
            import();
            // The failure paths in import end the request by redirecting, so this line runs only
            // after import returned normally.
            goUrl(url);
        }

        protected void goUrl(string url)
        {
            // kid, m and url are appended exactly as read from the query string, so port.aspx
            // receives the same three values.
            Response.Redirect("/user/port.aspx?kid=" + kid + "&m=" + m + "&url=" + url);
        }

        /// <summary>
        /// 导入数据
        /// </summary>
        public void import()
        {
            ImportInfo info = new ImportInfo();
            string sql = "select * from jieqi_system_users where uid=@uid";
            // kid is bound as a parameter; with no matching row Read returns false and import only
            // disposes the reader.
            MySqlDataReader rd = dbhelper.ExecuteReader(Dbhelper.connStr, sql, new MySqlParameter[] { new MySqlParameter("@uid", kid) });
            if (rd.Read())
            {
                string uname = rd.GetString("uname");
                string email = rd.GetString("email");
                string pass = rd.GetString("pass");
                string qq = rd.GetString("qq");
                string msn = rd.GetString("msn");
                string sex = rd.GetString("sex");
                string mobile = rd.GetString("mobile");
                string uid = rd.GetString("uid");
                // Unless m equals the MD5 of the stored email, the reader is disposed and the
                // request is redirected to its own URL, which ends processing before anything is
                // inserted.
                if (Input.MD5(email, false) != m)
                {
                    rd.Dispose();
                    Response.Redirect(Request.RawUrl);
                    Response.End();
                }

                // importSingle sends only UserName, UserPass, UserEmail, IP, Province, City, QQ,
                // Sex and Kid; RegTime, RegIp, IsLock and LastLoginTime are filled but not read
                // there.
                info.UserName = uname;
                info.UserPass = pass;
                // DateTime.MinValue is 0001-01-01, so adding 1899 years gives 1900-01-01 00:00.
                info.RegTime = DateTime.MinValue.AddYears(1899);
                info.UserEmail = email;
                info.RegIp = "";
                info.IP = "";
                info.IsLock = 0;
                info.LastLoginTime = DateTime.MinValue.AddYears(1899);
                // Province and City are always empty here, so importSingle sends @Province 0 and
                // @City DBNull without calling getAreaCode.
                info.Province = "";
                info.City = "";
                info.QQ = qq;
                info.Sex = sex;
                // uid was read as a string; int.Parse throws if it is not a whole number, and that
                // happens outside the try below.
                info.Kid = int.Parse(uid);
                info.LastLoginTime = DateTime.MinValue.AddYears(1899);

                try
                {
                    // Any exception from importSingle, including the SqlException rethrown after
                    // rollback, leads to a redirect back to this page's raw URL.
                    importSingle(info);
                }
                catch
                {
                    Response.Redirect(Request.RawUrl);
                    Response.End();
                }
            }
            // The reader stays open while importSingle runs and is disposed here, also on the path
            // where no row was read.
            rd.Dispose();
        }

        /// <summary>
        /// 导入单个用户到系统
        /// </summary>
        /// <param name="info"></param>
        private void importSingle(ImportInfo info)
        {
            // With no email nothing is written and no exception is raised, so the caller still
            // continues to the port.aspx redirect.
            if (string.IsNullOrEmpty(info.UserEmail)) return;
            // Eleven characters, matching the Char(11) size of @VerifyCode.
            string verifyCode = Rand.Str(11);
            SqlConnection conn = new SqlConnection(DBConfig.CnString);
            conn.Open();
            // Every statement below runs on this transaction, so the registration, profile update
            // and friend rows commit or roll back together.
            SqlTransaction tran = conn.BeginTransaction();
            try
            {
                // The same thirteen-entry array is passed again to later lookups and updates to
                // supply @Email and @Kid.
                SqlParameter[] param = new SqlParameter[13];
                // Receives NTP_Register's return value after ExecuteNonQuery; it is read below to
                // pick a branch.
                param[0] = new SqlParameter("@ReturnValue", SqlDbType.Int);
                param[0].Direction = ParameterDirection.ReturnValue;

                param[1] = new SqlParameter("@Email", SqlDbType.NVarChar, 100);
                param[1].Value = info.UserEmail;

                param[2] = new SqlParameter("@IP", SqlDbType.Char, 15);
                param[2].Value = info.IP;

                param[3] = new SqlParameter("@Password", SqlDbType.NVarChar, 32);
                param[3].Value = info.UserPass;

                param[4] = new SqlParameter("@Username", SqlDbType.NVarChar, 50);
                param[4].Value = info.UserName;

                param[5] = new SqlParameter("@State", SqlDbType.Int, 4);
                param[5].Value = 5;

                param[6] = new SqlParameter("@Province", SqlDbType.Int, 4);
                if (string.IsNullOrEmpty(info.Province))
                    param[6].Value = 0;
                else
                    param[6].Value = getAreaCode(info.Province);

                param[7] = new SqlParameter("@City", SqlDbType.Int, 4);
                // Unlike Province, an empty City is sent as DBNull rather than 0.
                if (string.IsNullOrEmpty(info.City))
                    param[7].Value = System.DBNull.Value;
                else
                    param[7].Value = getAreaCode(info.City);

                param[8] = new SqlParameter("@NowTime", SqlDbType.DateTime);
                param[8].Value = System.DateTime.Now;

                param[9] = new SqlParameter("@VerifyCode", SqlDbType.Char, 11);
                param[9].Value = verifyCode;

                param[10] = new SqlParameter("@EmailItem", SqlDbType.VarChar, 1000);
                param[10].Value = EnumClass.GetEmailNotifyStr();

                param[11] = new SqlParameter("@PrivDef", SqlDbType.Int);
                param[11].Value = 0;

                param[12] = new SqlParameter("@Kid", SqlDbType.Int);
                param[12].Value = info.Kid;
                DbHelper.ExecuteNonQuery(tran, CommandType.StoredProcedure, "NTP_Register", param);

                //param[0].Value 1，成功；2邮箱已存在；3昵称已存在
                int ReturnValue = (int)param[0].Value;
                // For any value other than 1 or 2, such as 3, no further statements run and the
                // transaction still commits.
                if (ReturnValue == 1)
                {
                    string sql = "select userid from nt_user where Email=@Email";
                    // Finds the new user's id by @Email from the reused array; the id is then
                    // concatenated into the update below as an integer.
                    int userId = Convert.ToInt32(DbHelper.ExecuteScalar(tran, CommandType.Text, sql, param));
                    //更新用户信息(NTP_Register 已插入该行)
                    sql = "update NT_UserInfo set Sex=@Sex,QQ=@QQ where userid=" + userId + "";
                    DbHelper.ExecuteNonQuery(tran, CommandType.Text, sql, new SqlParameter[] { new SqlParameter("@Sex", info.Sex), new SqlParameter("@QQ", info.QQ) });
                    //插入默认朋友关系
                    string loginemail = UiConfig.defaultfriend;
                    string[] array = null;
                    // True whenever the configured value is non-empty, since any value containing
                    // a comma is non-empty.
                    if (loginemail.IndexOf(",") > -1 || loginemail != string.Empty)
                    {
                        DateTime addtime = DateTime.Now;
                        sql = "select UserID from NT_User where Email=@Email";
                        // Same Email lookup as above, so frienduserid holds the newly registered
                        // user's id, not a configured friend's.
                        int frienduserid = Convert.ToInt32(DbHelper.ExecuteScalar(tran, CommandType.Text, sql, param));

                        if (loginemail.IndexOf(",") > -1)
                        {
                            // Each comma-separated entry is used as a user id in both directions;
                            // for "12,34" four rows are added: (new,12), (12,new), (new,34),
                            // (34,new). Entries are passed as strings without trimming.
                            array = loginemail.Split(',');
                            string query1 = "";
                            string query2 = "";
                            for (int i = 0; i < array.Length; i++)
                            {
                                query1 = "insert into NT_Friend (UserID,FriendID,State,AddTime) values (@UserID,@FriendID,0,@AddTime)";
                                int result1 = DbHelper.ExecuteNonQuery(tran, CommandType.Text, query1, new SqlParameter[] { new SqlParameter("@UserID", frienduserid), new SqlParameter("@FriendID", array[i].ToString()), new SqlParameter("@AddTime", addtime) });
                                query2 = "insert into NT_Friend (UserID,FriendID,State,AddTime) values (@UserID,@FriendID,0,@AddTime)";
                                int result2 = DbHelper.ExecuteNonQuery(tran, CommandType.Text, query2, new SqlParameter[] { new SqlParameter("@UserID", array[i].ToString()), new SqlParameter("@FriendID", frienduserid), new SqlParameter("@AddTime", addtime) });
                            }

                        }
                        else
                        {
                            // With a single entry only one row is added, with the configured value
                            // as UserID and the new user as FriendID.
                            sql = "insert into NT_Friend (UserID,FriendID,State,AddTime) values (@UserID,@FriendID,0,@AddTime)";
                            int returnvalue = DbHelper.ExecuteNonQuery(tran, CommandType.Text, sql, new SqlParameter[] { new SqlParameter("@UserID", loginemail), new SqlParameter("@FriendID", frienduserid), new SqlParameter("@AddTime", addtime) });
                        }
                    }
                }
                else if (ReturnValue == 2)
                {
                    // Email already registered: the existing account gets this Kid and the
                    // imported Sex and QQ, while its name and password stay as they were.
                    string sql = "select userid from nt_user where Email=@Email";
                    int userId = Convert.ToInt32(DbHelper.ExecuteScalar(tran, CommandType.Text, sql, param));
                    sql = "Update nt_user set Kid=@Kid where Email=@Email";
                    DbHelper.ExecuteNonQuery(tran, CommandType.Text, sql, param);
                    sql = "update NT_UserInfo set Sex=@Sex,QQ=@QQ where userid=" + userId + "";
                    DbHelper.ExecuteNonQuery(tran, CommandType.Text, sql, new SqlParameter[] { new SqlParameter("@Sex", info.Sex), new SqlParameter("@QQ", info.QQ) });
                }
                // Reached only when the chosen branch finished without an exception.
                tran.Commit();
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                tran.Rollback();
                throw e;
            }
            finally
            {
                if (conn.State == ConnectionState.Open) conn.Close();
            }
        }

        /// <summary>
        /// 根据地区获取地区代码
        /// </summary>
        /// <param name="area"></param>
        /// <returns></returns>
        private int getAreaCode(string area)
        {
            // Returns the ID of the first NT_Dict_Area row whose name contains area. ExecuteScalar
            // gives null when no row matches, and Convert.ToInt32(null) is 0; any exception is
            // swallowed and also yields 0. This query runs outside importSingle's transaction.
            int code = 0;
            string sql = "select ID from NT_Dict_Area where name like @Area";
            try
            {
                code = Convert.ToInt32(DbHelper.ExecuteScalar(CommandType.Text, sql, new SqlParameter[] { new SqlParameter("@Area", "%" + area + "%") }));
            }
            catch
            { }
            return code;
        }

        /// <summary>
        /// 判断注册邮箱是否已被占用
        /// </summary>
        /// <param name="email"></param>
        /// <returns></returns>
        private bool existEmail(string email)
        {
            // A null email is sent as DBNull; the result is true when one or more NT_User rows
            // hold this email.
            string sql = "select Count(Email) from NT_User where Email=@Email";
            int emailNum = Convert.ToInt32(DbHelper.ExecuteScalar(CommandType.Text, sql, new SqlParameter[] { new SqlParameter("@Email", (object)email ?? DBNull.Value) }));
            if (emailNum > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>
    /// 抓取用户信息类
    /// </summary>
    public class ImportInfo
    {
        /// <summary>
        /// 用户名
        /// </summary>
        private string username;

        /// <summary>
        /// 密码
        /// </summary>
        private string userpass;

        /// <summary>
        /// 注册时间
        /// </summary>
        private DateTime regtime;

        /// <summary>
        /// 用户邮箱
        /// </summary>
        private string useremail;

        /// <summary>
        /// 注册ip
        /// </summary>
        private string regip;

        /// <summary>
        /// ip
        /// </summary>
        private string ip;

        /// <summary>
        /// 是否锁定
        /// </summary>
        private int islock;

        /// <summary>
        /// 最后登陆时间
        /// </summary>
        private DateTime lastlogintime;

        /// <summary>
        /// 省份
        /// </summary>
        private string province;

        /// <summary>
        /// 城市
        /// </summary>
        private string city;

        /// <summary>
        /// qq
        /// </summary>
        private string qq;

        /// <summary>
        /// 性别
        /// </summary>
        private string sex;

        /// <summary>
        /// 用户id
        /// </summary>
        private int kid;

        #region Model
        public string UserName
        {
            set { username = value; }
            get { return username; }
        }
        public string UserPass
        {
            set { userpass = value; }
            get { return userpass; }
        }
        public DateTime RegTime
        {
            set { regtime = value; }
            get { return regtime; }
        }
        public string UserEmail
        {
            set { useremail = value; }
            get { return useremail; }
        }
        public string RegIp
        {
            set { regip = value; }
            get { return regip; }
        }
        public string IP
        {
            set { ip = value; }
            get { return ip; }
        }
        public int IsLock
        {
            set { islock = value; }
            get { return islock; }
        }
        public DateTime LastLoginTime
        {
            set { lastlogintime = value; }
            get { return lastlogintime; }
        }
        public string Province
        {
            set { province = value; }
            get { return province; }
        }
        public string City
        {
            set { city = value; }
            get { return city; }
        }
        public string QQ
        {
            set { qq = value; }
            get { return qq; }
        }
        public string Sex
        {
            set { sex = value; }
            get { return sex; }
        }
        public int Kid
        {
            set { kid = value; }
            get { return kid; }
        }
        #endregion Model
    }
}
