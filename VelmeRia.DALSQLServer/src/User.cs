/*
 * Provides the SQL Server data access for site accounts: registration with an e-mailed
 * confirmation link, invitations, logins, password reset, profile, education and career records,
 * privacy settings, points, the area dictionary and administrator rows. Most methods build
 * parameterized SQL and run it through DbHelper. ReadUser loads one NT_User row for lookups and
 * for both Login overloads, which go through DoLogin. NT_User.VerifyCode is shared state: Register
 * and link invitations store a confirmation code there, Retrieve overwrites it with a reset code,
 * and RegisterConfirm and ResetPwd clear it once used. Mail is sent only after the database change
 * is written, so a send failure leaves the account in place and is reported as its own result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Net;
using System.Net.Mail;
using System.Text;
using VelmeRia.DALFactory;
using VelmeRia.DALProfile;
using VelmeRia.Model;
using VelmeRia.Common;
using VelmeRia.Config;

namespace VelmeRia.DALSQLServer
{
    /// <summary>
    /// 用户帐号：注册、登录、资料、隐私、积分与管理员
    /// NT_User.State: 0 已注册未确认(EnumUserState.Register), 1 锁定, 5 正常；NT_User.VerifyCode 存注册确认码或取回密码码
    /// (本命名空间另有 DAL 类 UserInfo，故实体写作 VelmeRia.Model.UserInfo)
    /// </summary>
    public class User : DbBase, IUser
    {
        #region 内部方法

        /// <summary>
        /// 以 SqlParameter 执行查询，返回第一行第一列的整数(无行或 NULL 为 0)
        /// </summary>
        private static int ScalarInt(string sql, params SqlParameter[] parms)
        {
            // DbHelper.ExecuteScalar yields the first column of the first row. A query with no
            // rows and a stored NULL both fall into the 0 below, so callers cannot tell an absent
            // row from a stored 0.
            object obj = DbHelper.ExecuteScalar(CommandType.Text, sql, parms);
            if (obj == null || obj == DBNull.Value) return 0;
            // Convert.ToInt32 accepts any numeric column type. A non-numeric value would throw
            // here rather than map to 0.
            return Convert.ToInt32(obj);
        }

        /// <summary>
        /// 用站点 SMTP 设置(email.config)发送一封 HTML 邮件；发送失败返回 false
        /// </summary>
        internal static bool SendMail(string to, string subject, string body)
        {
            // Any failure while building the message, connecting, authenticating or sending is
            // caught and becomes false. Register, InviterRegister and Retrieve therefore report a
            // mail result code instead of an exception.
            try
            {
                MailMessage msg = new MailMessage(EmailConfig.from, to, subject, body);
                // Templates are HTML. UTF-8 for both body and subject keeps the Chinese subject
                // text intact.
                msg.IsBodyHtml = true;
                msg.BodyEncoding = Encoding.UTF8;
                msg.SubjectEncoding = Encoding.UTF8;
                SmtpClient client = new SmtpClient(EmailConfig.host, EmailConfig.port);
                client.EnableSsl = EmailConfig.enablessl;
                // Credentials are attached only when a user name is configured; an empty name
                // sends without authentication.
                if (!string.IsNullOrEmpty(EmailConfig.username))
                    client.Credentials = new NetworkCredential(EmailConfig.username, EmailConfig.password);
                client.Send(msg);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 替换邮件模板中的 {SiteName} {UserName} {Domain} {Date} {Url}(与后台 SysEmailLook 预览相同的占位符)
        /// </summary>
        internal static string FillMail(string template, string userName, string url)
        {
            // A null template becomes empty so the chain of Replace calls cannot throw, and the
            // result is then empty.
            string content = template ?? string.Empty;
            content = content.Replace("{SiteName}", UiConfig.SiteName);
            // A null user name is swapped for empty. url is passed as is, and string.Replace with
            // a null replacement simply deletes the {Url} placeholder.
            content = content.Replace("{UserName}", userName ?? string.Empty);
            content = content.Replace("{Domain}", UiConfig.Domain);
            // Uses the server's local time at the moment of filling, formatted as year, month and
            // day with Chinese unit characters.
            content = content.Replace("{Date}", DateTime.Now.ToString("yyyy年MM月dd日"));
            content = content.Replace("{Url}", url);
            return content;
        }

        /// <summary>
        /// The column order here is the ordinal contract ReadUser reads by: 0 is UserID through 14
        /// LastLoginIp, 15 is the portrait path from NT_Photo and 16 the province name from
        /// NT_Dict_Area. Adding or moving a field means changing both places together.
        /// </summary>
        private const string UserFields = "a.UserID,a.Email,a.UserName,a.Password,a.State,a.Province,a.City,a.Portrait,a.integral,a.Kid,a.RegIP,a.RegTime,a.LoginTimes,a.LastLoginTime,a.LastLoginIp,b.FilePath,c.Name";

        /// <summary>
        /// 按条件读一个用户(含头像路径、省名)；没有时返回 UserID 为 0 的空实体
        /// </summary>
        private static VelmeRia.Model.UserInfo ReadUser(string where, SqlParameter parm)
        {
            // Starts as an empty entity so a missing user comes back with UserID 0 instead of
            // null; every caller here tests UserID == 0.
            VelmeRia.Model.UserInfo ui = new VelmeRia.Model.UserInfo();
            // The where text is spliced in, so callers pass fixed conditions such as
            // "a.UserID=@UserID" and supply the value through parm. Both joins are left joins, so
            // a user with no portrait photo or an unknown province is still returned.
            string sql = "select " + UserFields + " from NT_User a left join NT_Photo b on a.Portrait=b.PhotoID left join NT_Dict_Area c on a.Province=c.ID where " + where;
            using (IDataReader dr = DbHelper.ExecuteReader(CommandType.Text, sql, parm))
            {
                // Only the first row is read; if several rows match, the first one the server
                // returns wins.
                if (dr.Read())
                {
                    // Columns 0 to 14 are read without NULL checks, so a NULL in any of them makes
                    // the typed getter throw. Only 15 and 16, which come from the left joins, are
                    // tested.
                    ui.UserID = dr.GetInt32(0);
                    ui.Email = dr.GetString(1);
                    ui.Username = dr.GetString(2);
                    ui.Password = dr.GetString(3);
                    ui.State = (EnumUserState)dr.GetInt32(4);
                    ui.Province = dr.GetInt32(5);
                    ui.City = dr.GetInt32(6);
                    ui.Portrait = dr.GetInt32(7);
                    ui.Integral = dr.GetInt32(8);
                    ui.Kid = dr.GetInt32(9);
                    ui.RegIP = dr.GetString(10);
                    ui.RegTime = dr.GetDateTime(11);
                    ui.LoginTimes = dr.GetInt32(12);
                    ui.LastLoginTime = dr.GetDateTime(13);
                    ui.LastLoginIp = dr.GetString(14);
                    ui.PortraitDir = dr.IsDBNull(15) ? string.Empty : dr.GetString(15);
                    ui.ProvinceName = dr.IsDBNull(16) ? string.Empty : dr.GetString(16);
                }
            }
            return ui;
        }

        /// <summary>
        /// 登录的共同部分：比较库中密码(Input.MD5)与状态，成功时记录登录次数、时间、IP 并写登录日志
        /// </summary>
        private EnumLoginState DoLogin(string where, SqlParameter parm, string md5Password, out int userId, out string userName, out string portrait)
        {
            // The out values are cleared right after the read so every failure path returns 0 and
            // empty strings.
            VelmeRia.Model.UserInfo ui = ReadUser(where, parm);
            userId = 0;
            userName = string.Empty;
            portrait = string.Empty;
            if (ui.UserID == 0) return EnumLoginState.会员不存在;
            // The password is compared before the state checks. An unconfirmed or locked account
            // given a wrong password therefore reports 密码错误 rather than its state.
            if (ui.Password != md5Password) return EnumLoginState.密码错误;
            // 未通过邮件确认的帐号按"不存在"处理(passport 接口对此给出"没有通过电子邮件激活")
            if (ui.State == EnumUserState.Register) return EnumLoginState.会员不存在;
            if (ui.State == EnumUserState.Lock || ui.State == EnumUserState.Disabled) return EnumLoginState.账号被锁定;

            // The out values are filled and the counters updated only when every check has passed.
            userId = ui.UserID;
            userName = ui.Username;
            portrait = ui.PortraitDir;
            // LoginTimes is incremented in SQL rather than from the value just read, so
            // overlapping logins are each counted.
            string sql = "update NT_User set LoginTimes=LoginTimes+1,LastLoginTime=@LastLoginTime,LastLoginIp=@LastLoginIp where UserID=@UserID";
            DbHelper.ExecuteNonQuery(CommandType.Text, sql,
                Param("@LastLoginTime", SqlDbType.DateTime, 8, DateTime.Now),
                Param("@LastLoginIp", SqlDbType.VarChar, 50, Public.GetClientIP() ?? string.Empty),
                IntParam("@UserID", userId));
            // The log entry is written after the counter update; if that update throws, no log row
            // is written and the exception propagates.
            UserLog(null, EnumUserAction.LogIn, userId, null, 0);
            return EnumLoginState.登录成功;
        }

        /// <summary>
        /// 读 viewer 可否看 owner 的教育/职业资料(NT_UserSetting.PrivEducate)
        /// </summary>
        private bool CanSeeEducate(int viewer, int owner)
        {
            // One connection is opened for the setting lookup and is also handed to CheckPrivacy.
            using (SqlConnection cn = new SqlConnection(DBConfig.CnString))
            {
                cn.Open();
                object obj = DbHelper.ExecuteScalar(cn, CommandType.Text, "select PrivEducate from NT_UserSetting where UserID=@UserID", IntParam("@UserID", owner));
                // A user without an NT_UserSetting row, or with PrivEducate NULL, is treated as
                // show_all.
                EnumPrivacy priv = (obj == null || obj == DBNull.Value) ? EnumPrivacy.show_all : (EnumPrivacy)Convert.ToInt32(obj);
                return CheckPrivacy(cn, priv, viewer, owner);
            }
        }

        #endregion

        #region 注册与登录

        /// <summary>
        /// 该Email是否已有帐号
        /// </summary>
        public bool IsExist(string UserEmail)
        {
            // Counts rows with exactly this Email; whether case matters depends on the column
            // collation.
            return ScalarInt("select count(UserID) from NT_User where Email=@Email", Param("@Email", SqlDbType.NVarChar, 100, UserEmail)) > 0;
        }

        /// <summary>
        /// 注册一个用户：经 NTP_Register 建立 NT_User/NT_UserInfo/NT_UserSetting(状态"未确认")，再把确认链接
        /// (RegVerify.aspx?r=确认码) 按 email.config 的 register 模板寄出。
        /// 返回 Waitverify 已寄出待确认，EmailMayNotSend 帐号已建但邮件未寄出，EmailRepeat 该 Email 已注册，
        /// UnexpectedError 其他(如昵称已被用)。
        /// </summary>
        public EnumRegister Register(VelmeRia.Model.UserInfo ui)
        {
            // 后台"会员注册禁用姓名" (SysConfig.UserName) 中的姓名不能注册
            if (Public.CheckKey(ui.Username, false) != "") return EnumRegister.USER_NAME_EXIST;
            // The 11-character code is stored in VerifyCode through NTP_Register and becomes the r
            // value of the confirmation link. RegisterConfirm later finds the account by it.
            string verifyCode = Rand.Str(11);
            // Result 2 maps to EmailRepeat. Any other value that is not 1 becomes UnexpectedError,
            // including 3 for a taken name and 0 when the procedure returns nothing.
            int rv = AddUser(ui, EnumUserState.Register, verifyCode);
            if (rv == 2) return EnumRegister.EmailRepeat;
            if (rv != 1) return EnumRegister.UnexpectedError;

            // The link is built only after the account row exists, so EmailMayNotSend means an
            // unconfirmed account was created whose code was never mailed.
            string url = UiConfig.RootUrl + "/RegVerify.aspx?r=" + verifyCode;
            if (!SendMail(ui.Email, UiConfig.SiteName + "注册确认", FillMail(EmailConfig.register, ui.Username, url)))
                return EnumRegister.EmailMayNotSend;
            return EnumRegister.Waitverify;
        }

        /// <summary>
        /// 调用 NTP_Register，返回其结果：1 成功，2 Email 已存在，3 昵称已存在
        /// </summary>
        private int AddUser(VelmeRia.Model.UserInfo ui, EnumUserState state, string verifyCode)
        {
            // Stored procedure parameters bind by name, so their order is free. Index 0 must stay
            // the return-value parameter because its value is read back below.
            SqlParameter[] param = {
                new SqlParameter("@ReturnValue", SqlDbType.Int),
                Param("@Email", SqlDbType.NVarChar, 100, ui.Email),
                Param("@IP", SqlDbType.Char, 15, Public.GetClientIP() ?? string.Empty),
                Param("@Password", SqlDbType.NVarChar, 32, Input.MD5(ui.Password, false)),
                Param("@Username", SqlDbType.NVarChar, 50, ui.Username),
                Param("@State", SqlDbType.Int, 4, (int)state),
                Param("@Province", SqlDbType.Int, 4, ui.Province),
                Param("@City", SqlDbType.Int, 4, ui.City),
                Param("@NowTime", SqlDbType.DateTime, 0, DateTime.Now),
                Param("@VerifyCode", SqlDbType.Char, 11, verifyCode),
                Param("@EmailItem", SqlDbType.VarChar, 1000, EnumClass.GetEmailNotifyStr()),
                Param("@PrivDef", SqlDbType.Int, 0, (int)EnumPrivacy.show_all),
                Param("@Kid", SqlDbType.Int, 0, ui.Kid)
            };
            // Marked ReturnValue so the procedure's RETURN code, not a result set, carries 1, 2 or
            // 3.
            param[0].Direction = ParameterDirection.ReturnValue;
            DbHelper.ExecuteNonQuery(CommandType.StoredProcedure, "NTP_Register", param);
            // A missing return value yields 0, which callers treat as an unexpected error.
            return param[0].Value == null || param[0].Value == DBNull.Value ? 0 : (int)param[0].Value;
        }

        /// <summary>
        /// 确认注册邮件：0 成功(out 为用户ID、姓名、库中密码 MD5)，-1 确认码不正确，-2 该用户已通过验证，-3 数据修改失败
        /// </summary>
        public int RegisterConfirm(string code, out int userId, out string userName, out string md5Password)
        {
            userId = 0;
            userName = string.Empty;
            md5Password = string.Empty;
            // Empty codes are rejected before the query. Confirmed accounts have VerifyCode set to
            // '', so an empty code would otherwise match one of them.
            if (string.IsNullOrEmpty(code)) return -1;
            VelmeRia.Model.UserInfo ui = ReadUser("a.VerifyCode=@Code", Param("@Code", SqlDbType.VarChar, 11, code));
            if (ui.UserID == 0) return -1;
            // A code that matches an account no longer in the Register state yields -2.
            if (ui.State != EnumUserState.Register) return -2;

            // Guarding on State=@OldState makes the switch happen once: if two confirmations race,
            // the second changes no row and returns -3. Clearing VerifyCode stops the link from
            // matching again.
            string sql = "update NT_User set State=@State,VerifyCode='' where UserID=@UserID and State=@OldState";
            int rows = DbHelper.ExecuteNonQuery(CommandType.Text, sql,
                IntParam("@State", (int)EnumUserState.Normal), IntParam("@UserID", ui.UserID), IntParam("@OldState", (int)EnumUserState.Register));
            if (rows != 1) return -3;
            userId = ui.UserID;
            userName = ui.Username;
            // The stored hash is returned as held in the database, the same form CheckLogin
            // compares against.
            md5Password = ui.Password;
            return 0;
        }

        /// <summary>
        /// 邀请注册。邮箱邀请：code 为邀请码，帐号直接为正常状态，返回 Success；
        /// 网址邀请：code 为邀请人 UserID(或 InviteReg.aspx 链接中未解密的 r 值)，与 Register 一样寄确认信，返回 Waitverify/EmailMayNotSend。
        /// 邀请码无效 InviteCode_Error，该 Email 已注册 Email_Exists。
        /// </summary>
        public EnumRegister InviterRegister(VelmeRia.Model.UserInfo ui, EnumFriendInviteMode mode, string code, out int userId)
        {
            userId = 0;
            // An invalid or already used code gives inviter 0 and stops before any account is
            // written.
            int inviterId = GetInviter(code, mode);
            if (inviterId == 0) return EnumRegister.InviteCode_Error;

            // For mail invitations the account starts Normal with an empty VerifyCode. For link
            // invitations it starts Register with the random code, as in Register.
            bool byMail = mode == EnumFriendInviteMode.邮箱邀请;
            string verifyCode = Rand.Str(11);
            int rv = AddUser(ui, byMail ? EnumUserState.Normal : EnumUserState.Register, byMail ? string.Empty : verifyCode);
            if (rv == 2) return EnumRegister.Email_Exists;
            if (rv != 1) return EnumRegister.UnexpectedError;
            // The new UserID is fetched by Email because AddUser returns only a status code.
            userId = GetIdByEmail(ui.Email);

            // 邀请人与新用户互为好友，并把邀请记为已接受
            using (SqlConnection cn = new SqlConnection(DBConfig.CnString))
            {
                cn.Open();
                // The two friendship rows and the invitation update commit together. A
                // SqlException rolls them all back and is rethrown, while the account already
                // created by AddUser stays in place.
                SqlTransaction trans = cn.BeginTransaction();
                try
                {
                    // The same statement inserts the pair in both directions, inviter to new user
                    // and new user to inviter, with State 0 and one shared timestamp.
                    string sql = "insert into NT_Friend (UserID,FriendID,State,AddTime) values (@UserID,@FriendID,0,@AddTime)";
                    DateTime now = DateTime.Now;
                    DbHelper.ExecuteNonQuery(trans, CommandType.Text, sql, IntParam("@UserID", inviterId), IntParam("@FriendID", userId), Param("@AddTime", SqlDbType.DateTime, 8, now));
                    DbHelper.ExecuteNonQuery(trans, CommandType.Text, sql, IntParam("@UserID", userId), IntParam("@FriendID", inviterId), Param("@AddTime", SqlDbType.DateTime, 8, now));
                    if (byMail)
                    {
                        // Only mail invitations update NT_Invite. In link mode code holds a UserID
                        // or link value rather than an invitation code.
                        sql = "update " + InviteTable + " set Reply=1,ReplyTime=@AddTime,FriendID=@FriendID where Code=@Code";
                        DbHelper.ExecuteNonQuery(trans, CommandType.Text, sql, Param("@AddTime", SqlDbType.DateTime, 8, now), IntParam("@FriendID", userId), Param("@Code", SqlDbType.VarChar, 50, code));
                    }
                    trans.Commit();
                }
                catch (SqlException)
                {
                    trans.Rollback();
                    throw;
                }
            }

            if (byMail)
            {
                // The reward is paid only after the commit and only for mail invitations; link
                // invitations go on to the confirmation mail instead.
                new SellFriend().GetInviteMoney(inviterId);
                return EnumRegister.Success;
            }
            // Same confirmation link and template as Register, using the code stored by AddUser.
            string url = UiConfig.RootUrl + "/RegVerify.aspx?r=" + verifyCode;
            if (!SendMail(ui.Email, UiConfig.SiteName + "注册确认", FillMail(EmailConfig.register, ui.Username, url)))
                return EnumRegister.EmailMayNotSend;
            return EnumRegister.Waitverify;
        }

        /// <summary>
        /// 邀请信息表(好友邀请邮件的记录)
        /// </summary>
        private const string InviteTable = "NT_Invite";

        /// <summary>
        /// 邀请人 UserID：邮箱邀请按未接受的邀请码查，网址邀请 code 即邀请人 ID(未解密的链接值先按 InviteKey 解密)；无效为 0
        /// </summary>
        private int GetInviter(string code, EnumFriendInviteMode mode)
        {
            // A null or empty code is invalid in both modes.
            if (string.IsNullOrEmpty(code)) return 0;
            // For mail invitations the code must match an invitation still at Reply=0; ScalarInt
            // turns no match into 0.
            if (mode == EnumFriendInviteMode.邮箱邀请)
                return ScalarInt("select UserID from " + InviteTable + " where Code=@Code and Reply=0", Param("@Code", SqlDbType.VarChar, 50, code));

            int inviterId;
            // A purely numeric code is taken directly as the inviter's UserID; anything else is
            // treated as the encrypted link value.
            if (!int.TryParse(code, out inviterId))
            {
                try
                {
                    // The value is URL-decoded, decrypted with the configured invite key and IV,
                    // then split on the configured separator. Exactly two parts are required, and
                    // the first must parse as the UserID.
                    string[] parts = DES.Decrypt(Input.URLDecode(code), SecretConfig.InviteKey, SecretConfig.InviteIV).Split(SecretConfig.InviteSeparator);
                    if (parts.Length != 2 || !int.TryParse(parts[0], out inviterId)) return 0;
                }
                catch (Exception)
                {
                    // Any decryption or format error counts as an invalid code instead of
                    // propagating.
                    return 0;
                }
            }
            // In both link forms the UserID must belong to an existing account, so a well-formed
            // link to a removed user still gives 0.
            return CheckUser(inviterId) ? inviterId : 0;
        }

        /// <summary>
        /// 邀请信息：邀请附言，friends 为邀请人的好友(UserID 字符串 → 姓名)
        /// </summary>
        public InviteInfo GetInviteInfo(string code, EnumFriendInviteMode mode, out Dictionary<string, string> friends)
        {
            friends = new Dictionary<string, string>();
            int inviterId = GetInviter(code, mode);
            // Unlike GetInviter, an invalid code raises ArgumentException here, so callers must
            // catch it to show an error.
            if (inviterId == 0) throw new ArgumentException("该邀请验证码无效");

            InviteInfo info = new InviteInfo();
            info.Postscript = string.Empty;
            // Only mail invitations carry a postscript; link invitations keep the empty string.
            if (mode == EnumFriendInviteMode.邮箱邀请)
            {
                object obj = DbHelper.ExecuteScalar(CommandType.Text, "select Postscript from " + InviteTable + " where Code=@Code", Param("@Code", SqlDbType.VarChar, 50, code));
                if (obj != null && obj != DBNull.Value) info.Postscript = obj.ToString();
            }
            // Lists everyone the inviter has in NT_Friend, whatever the friendship State.
            string sql = "select b.UserID,b.UserName from NT_Friend a inner join NT_User b on a.FriendID=b.UserID where a.UserID=@UserID";
            using (IDataReader dr = DbHelper.ExecuteReader(CommandType.Text, sql, IntParam("@UserID", inviterId)))
            {
                while (dr.Read())
                    friends[dr.GetInt32(0).ToString()] = dr.GetString(1);
            }
            return info;
        }

        /// <summary>
        /// 注册确认后的邀请奖励：该用户的 Email 有未接受的好友邀请(NT_Invite)时，记为已接受并给邀请人发放买卖好友邀请奖励
        /// </summary>
        public void GetInvReg(int UserID)
        {
            // The earliest pending invitation to this user's Email (lowest ID) decides which
            // inviter is rewarded. If none is pending, nothing happens.
            string sql = "select a.UserID from " + InviteTable + " a inner join NT_User b on a.Email=b.Email where b.UserID=@UserID and a.Reply=0 order by a.ID";
            int inviterId = ScalarInt(sql, IntParam("@UserID", UserID));
            if (inviterId == 0) return;
            // All pending invitations to the same Email are then closed, so the other inviters are
            // marked answered but receive no reward.
            sql = "update " + InviteTable + " set Reply=1,ReplyTime=@ReplyTime,FriendID=@UserID where Reply=0 and Email=(select Email from NT_User where UserID=@UserID)";
            DbHelper.ExecuteNonQuery(CommandType.Text, sql, Param("@ReplyTime", SqlDbType.DateTime, 8, DateTime.Now), IntParam("@UserID", UserID));
            new SellFriend().GetInviteMoney(inviterId);
        }

        /// <summary>
        /// 退出：写登出日志
        /// </summary>
        public int Exit(int userID)
        {
            // Returns whatever UserLog returns for the logout entry; no session state is touched
            // here.
            return UserLog(null, EnumUserAction.LogOut, userID, null, 0);
        }

        /// <summary>
        /// 登陆验证(Email)：password 为明文，与库中 Input.MD5(password,false) 比较；portrait 为头像文件路径
        /// </summary>
        public EnumLoginState Login(string email, string password, out int userId, out string userName, out string portrait)
        {
            // The clear password is hashed the same way as in AddUser and ChangePassword, so the
            // stored and supplied hashes compare as plain strings.
            return DoLogin("a.Email=@Email", Param("@Email", SqlDbType.NVarChar, 100, email), Input.MD5(password, false), out userId, out userName, out portrait);
        }

        /// <summary>
        /// 登陆验证(用户ID)
        /// </summary>
        public EnumLoginState Login(int UserID, string password, out string userName, out string portrait)
        {
            int userId;
            // The UserID overload discards DoLogin's userId out value because the caller already
            // has it.
            return DoLogin("a.UserID=@UserID", IntParam("@UserID", UserID), Input.MD5(password, false), out userId, out userName, out portrait);
        }

        /// <summary>
        /// 验证登录状态：password 为 cookie 中保存的 MD5 密码；成功为 OK(=ManagerLogin)
        /// </summary>
        public EnumLoginState CheckLogin(int userId, string password)
        {
            VelmeRia.Model.UserInfo ui = ReadUser("a.UserID=@UserID", IntParam("@UserID", userId));
            // An unconfirmed account is reported as NoUser before the password is compared,
            // whereas DoLogin compares the password first.
            if (ui.UserID == 0 || ui.State == EnumUserState.Register) return EnumLoginState.NoUser;
            // password must already be the stored hash; a clear password does not match. No login
            // counters or log entries are written here.
            if (ui.Password != password) return EnumLoginState.PassWordErr;
            if (ui.State == EnumUserState.Lock || ui.State == EnumUserState.Disabled) return EnumLoginState.Lock;
            return EnumLoginState.OK;
        }

        /// <summary>
        /// 忘记密码：生成重置码存入 VerifyCode，按 email.config 的 retrievepwd 模板寄出 user/resetpwd.aspx 链接。
        /// 0 成功，-2 该 Email 没有注册，-3 邮件发送失败(user/retrieve.aspx 按此判断)
        /// </summary>
        public int Retrieve(string email)
        {
            // An unknown Email returns -2 before any code is written.
            int userId = GetIdByEmail(email);
            if (userId == 0) return -2;
            // The new code overwrites VerifyCode. A pending registration link for an unconfirmed
            // account stops matching, and only the reset link works afterwards.
            string code = Rand.Str(11);
            DbHelper.ExecuteNonQuery(CommandType.Text, "update NT_User set VerifyCode=@Code where UserID=@UserID",
                Param("@Code", SqlDbType.VarChar, 11, code), IntParam("@UserID", userId));
            // The user is read again only to get the name for the template.
            VelmeRia.Model.UserInfo ui = GetUserInfo(userId);
            // The Email is URL-encoded for the query string; the code is appended as is.
            string url = UiConfig.RootUrl + "/user/resetpwd.aspx?r=" + code + "&email=" + Input.URLEncode(email);
            // The code is already stored when sending fails, so a -3 result still leaves a working
            // reset code in the database.
            if (!SendMail(email, UiConfig.SiteName + "重置密码", FillMail(EmailConfig.retrieve, ui.Username, url))) return -3;
            return 0;
        }

        /// <summary>
        /// 重置密码：按 Retrieve 寄出的码设新密码(存 Input.MD5)并作废该码；未确认的帐号同时转为正常(已证实 Email)。
        /// 2 重置成功(user/resetpwd.aspx 按 2 判断)，0 码无效
        /// </summary>
        public int ResetPwd(string newPwd, string code, out int userId, out string userName, out string userPortrait)
        {
            userId = 0;
            userName = string.Empty;
            userPortrait = string.Empty;
            // Empty codes are refused for the same reason as in RegisterConfirm: used codes are
            // stored as empty strings.
            if (string.IsNullOrEmpty(code) || string.IsNullOrEmpty(newPwd)) return 0;
            // The lookup is by VerifyCode alone, and that column also holds registration codes, so
            // an unused confirmation code is accepted here as well.
            VelmeRia.Model.UserInfo ui = ReadUser("a.VerifyCode=@Code", Param("@Code", SqlDbType.VarChar, 11, code));
            if (ui.UserID == 0) return 0;
            // Requiring VerifyCode=@Code again in the update means that if the code was replaced
            // or used between the read and this write, no row changes and the method returns 0.
            string sql = "update NT_User set Password=@Password,VerifyCode='',State=@State where UserID=@UserID and VerifyCode=@Code";
            // Only Register is promoted to Normal; Lock, Disabled and any other state are written
            // back unchanged.
            EnumUserState state = ui.State == EnumUserState.Register ? EnumUserState.Normal : ui.State;
            int rows = DbHelper.ExecuteNonQuery(CommandType.Text, sql,
                Param("@Password", SqlDbType.NVarChar, 50, Input.MD5(newPwd, false)), IntParam("@State", (int)state),
                IntParam("@UserID", ui.UserID), Param("@Code", SqlDbType.VarChar, 11, code));
            if (rows != 1) return 0;
            userId = ui.UserID;
            userName = ui.Username;
            userPortrait = ui.PortraitDir;
            return 2;
        }

        #endregion

        #region 帐号资料

        private int UpdateUserColumn(string table, string column, SqlParameter value, int UserID)
        {
            string sql = "update " + table + " set " + column + "=@Value where UserID=@UserID";
            value.ParameterName = "@Value";
            return DbHelper.ExecuteNonQuery(CommandType.Text, sql, value, IntParam("@UserID", UserID));
        }

        public int ChangeName(int UserID, string NewName)
        {
            // The new name is not checked against the banned-name list or existing names, unlike
            // the checks Register makes.
            return UpdateUserColumn("NT_User", "UserName", Param("@Value", SqlDbType.NVarChar, 50, NewName), UserID);
        }

        public int ChangeEmail(int UserID, string Email)
        {
            // Email uniqueness is not checked here.
            return UpdateUserColumn("NT_User", "Email", Param("@Value", SqlDbType.NVarChar, 100, Email), UserID);
        }

        /// <summary>
        /// 更改密码：Password 为明文，存 Input.MD5(Password,false)
        /// </summary>
        public int ChangePassword(int UserID, string Password)
        {
            // Hashed the same way as at registration so Login keeps matching the new password.
            return UpdateUserColumn("NT_User", "Password", Param("@Value", SqlDbType.NVarChar, 50, Input.MD5(Password, false)), UserID);
        }

        public int ChangeAddr(int UserID, int Province, int City)
        {
            // Both area IDs are written together; LockDelArea refuses to delete an area referenced
            // by either column.
            return DbHelper.ExecuteNonQuery(CommandType.Text, "update NT_User set Province=@Province,City=@City where UserID=@UserID",
                IntParam("@Province", Province), IntParam("@City", City), IntParam("@UserID", UserID));
        }

        public int ChangeMSN(int UserID, string MSN)
        {
            // MSN, GTalk and Mobile live in NT_UserInfo rather than NT_User, so these updates
            // affect 0 rows for a user without an info row.
            return UpdateUserColumn("NT_UserInfo", "MSN", Param("@Value", SqlDbType.NVarChar, 100, MSN), UserID);
        }

        public int ChangeGTalk(int UserID, string GTalk)
        {
            return UpdateUserColumn("NT_UserInfo", "GTalk", Param("@Value", SqlDbType.NVarChar, 100, GTalk), UserID);
        }

        public int ChangeMobile(int UserID, string Mobile)
        {
            return UpdateUserColumn("NT_UserInfo", "Mobile", Param("@Value", SqlDbType.NVarChar, 50, Mobile), UserID);
        }

        /// <summary>
        /// 获取所有信息；没有该用户时为 UserID=0 的空实体
        /// </summary>
        public VelmeRia.Model.UserInfo GetUserInfo(int UserID)
        {
            return ReadUser("a.UserID=@UserID", IntParam("@UserID", UserID));
        }

        /// <summary>
        /// 按看书网用户ID(Kid)取用户；没有时 UserID=0
        /// </summary>
        public VelmeRia.Model.UserInfo GetUserInfoByKid(int kid)
        {
            return ReadUser("a.Kid=@Kid", IntParam("@Kid", kid));
        }

        /// <summary>
        /// 看书网导入用户：Kid 对应的帐号存在且其 Email 的 MD5 等于 md5email 时为 true，ui 为该用户
        /// </summary>
        public bool checkForKanshu(int kid, string md5email, out VelmeRia.Model.UserInfo ui)
        {
            ui = GetUserInfoByKid(kid);
            // The stored Email is hashed with Input.MD5 and compared as an ordinal string, so
            // md5email must be produced the same way, including letter case.
            return ui.UserID != 0 && Input.MD5(ui.Email, false) == md5email;
        }

        public int GetKid(int UserID)
        {
            // Returns 0 both when the user has no Kid and when the user does not exist.
            return ScalarInt("select Kid from NT_User where UserID=@UserID", IntParam("@UserID", UserID));
        }

        /// <summary>
        /// Email 对应的 UserID，没有为 0
        /// </summary>
        public int GetIdByEmail(string email)
        {
            // Returns 0 for an unknown Email; if several accounts shared an Email, the first row
            // returned would win.
            return ScalarInt("select UserID from NT_User where Email=@Email", Param("@Email", SqlDbType.NVarChar, 100, email));
        }

        public int GetMaxUserID()
        {
            // On an empty table max returns NULL, which ScalarInt turns into 0.
            return ScalarInt("select max(UserID) from NT_User");
        }

        /// <summary>
        /// 该用户ID是否存在
        /// </summary>
        public bool CheckUser(int UserId)
        {
            return ScalarInt("select count(UserID) from NT_User where UserID=@UserID", IntParam("@UserID", UserId)) > 0;
        }

        public int GetUserCity(int UserID)
        {
            // 0 for an unknown user.
            return ScalarInt("select City from NT_User where UserID=@UserID", IntParam("@UserID", UserID));
        }

        /// <summary>
        /// 用户管理用：改 Email、姓名、状态、省市与密码(us.Password 已是 MD5)
        /// </summary>
        public int UpdateUser(VelmeRia.Model.UserInfo us, int UserID)
        {
            // Every listed column is overwritten, so the caller must start from current values
            // (for example from GetUserInfo) and pass the stored hash unchanged unless the
            // password is being replaced. A clear password here would stop Login from matching.
            string sql = "update NT_User set Email=@Email,UserName=@UserName,State=@State,Province=@Province,City=@City,Password=@Password where UserID=@UserID";
            return DbHelper.ExecuteNonQuery(CommandType.Text, sql,
                Param("@Email", SqlDbType.NVarChar, 100, us.Email), Param("@UserName", SqlDbType.NVarChar, 50, us.Username),
                IntParam("@State", (int)us.State), IntParam("@Province", us.Province), IntParam("@City", us.City),
                Param("@Password", SqlDbType.NVarChar, 50, us.Password), IntParam("@UserID", UserID));
        }

        /// <summary>
        /// 屏蔽用户：flag 0 锁定帐号(后台"删除")；其他值写入推荐标识 Recommended(GetRecUser 按此取)
        /// </summary>
        public int DelUser(int UserID, int flag)
        {
            // flag 0 sets the state to Lock instead of deleting a row, after which DoLogin and
            // CheckLogin refuse the account. Any other flag value, including negatives, is stored
            // as the Recommended marker.
            if (flag == 0)
                return UpdateUserColumn("NT_User", "State", IntParam("@Value", (int)EnumUserState.Lock), UserID);
            return UpdateUserColumn("NT_User", "Recommended", IntParam("@Value", flag), UserID);
        }

        /// <summary>
        /// 用户设置(NT_UserSetting)；该用户没有设置行时为 null
        /// </summary>
        public UserSettingInfo GetUSetInfo(int UserID)
        {
            if (ScalarInt("select count(UserID) from NT_UserSetting where UserID=@UserID", IntParam("@UserID", UserID)) == 0) return null;
            return new UserSettingInfo();
        }

        #endregion

        #region 基本信息、教育、职业

        /// <summary>
        /// 基本资料(NT_UserInfo)；没有时为 UserID 已填的空实体，生日为 DateTime.MinValue
        /// </summary>
        public UserBasicInfo GetUserBasic(int UserID)
        {
            // UserID is set before the query, so a missing NT_UserInfo row still returns an entity
            // tied to the requested user.
            UserBasicInfo ub = new UserBasicInfo();
            ub.UserID = UserID;
            // Fields are read by ordinal, so the select list order must match the index used for
            // each field below.
            string sql = "select Sex,Birthday,BirthidayDisplay,Constellation,HomeProv,HomeCity,Vocation,QQ,MSN,GTalk,Skype,Mobile,Tel,Addr,WebSite," +
                "EmailPrivacy,MSNPrivacy,GTalkPrivacy,QQPrivacy,SkypePrivacy,MobilePrivacy,TelPrivacy,AddrPrivacy,WebSitePrivacy," +
                "Favourite,FavMusics,FavMovies,FavCartoons,FavGames,FavSports,FavBooks,FavAdages,AppreciateMen,Presentation from NT_UserInfo where UserID=@UserID";
            using (IDataReader dr = DbHelper.ExecuteReader(CommandType.Text, sql, IntParam("@UserID", UserID)))
            {
                if (dr.Read())
                {
                    ub.Sex = dr.GetInt32(0);
                    // Only Birthday is NULL-checked; the other columns use typed getters and would
                    // throw on NULL.
                    ub.Birthday = dr.IsDBNull(1) ? DateTime.MinValue : dr.GetDateTime(1);
                    ub.BirthidayDisplay = dr.GetInt32(2);
                    ub.Constellation = dr.GetInt32(3);
                    ub.HomeProv = dr.GetInt32(4);
                    ub.HomeCity = dr.GetInt32(5);
                    ub.Vocation = dr.GetInt32(6);
                    ub.QQ = dr.GetString(7);
                    ub.MSN = dr.GetString(8);
                    ub.GTalk = dr.GetString(9);
                    ub.Skype = dr.GetString(10);
                    ub.Mobile = dr.GetString(11);
                    ub.Tel = dr.GetString(12);
                    ub.Addr = dr.GetString(13);
                    ub.WebSite = dr.GetString(14);
                    ub.EmailPrivacy = dr.GetInt32(15);
                    ub.MSNPrivacy = dr.GetInt32(16);
                    ub.GTalkPrivacy = dr.GetInt32(17);
                    ub.QQPrivacy = dr.GetInt32(18);
                    ub.SkypePrivacy = dr.GetInt32(19);
                    ub.MobilePrivacy = dr.GetInt32(20);
                    ub.TelPrivacy = dr.GetInt32(21);
                    ub.AddrPrivacy = dr.GetInt32(22);
                    ub.WebSitePrivacy = dr.GetInt32(23);
                    ub.Favourite = dr.GetString(24);
                    ub.FavMusics = dr.GetString(25);
                    ub.FavMovies = dr.GetString(26);
                    ub.FavCartoons = dr.GetString(27);
                    ub.FavGames = dr.GetString(28);
                    ub.FavSports = dr.GetString(29);
                    ub.FavBooks = dr.GetString(30);
                    ub.FavAdages = dr.GetString(31);
                    ub.AppreciateMen = dr.GetString(32);
                    ub.Presetation = dr.GetString(33);
                }
            }
            return ub;
        }

        /// <summary>
        /// Shared by SaveBasic and UpdateUserBase. Both statements use exactly these placeholders,
        /// and UpdateUserBase adds the contact ones.
        /// </summary>
        private static SqlParameter[] BasicParams(UserBasicInfo ubi)
        {
            return new SqlParameter[] {
                IntParam("@UserID", ubi.UserID),
                IntParam("@Sex", ubi.Sex),
                Param("@Birthday", SqlDbType.DateTime, 8, ubi.Birthday < new DateTime(1753, 1, 1) ? (object)DBNull.Value : ubi.Birthday),
                IntParam("@BirthidayDisplay", ubi.BirthidayDisplay),
                IntParam("@Constellation", ubi.Constellation),
                IntParam("@HomeProv", ubi.HomeProv),
                IntParam("@HomeCity", ubi.HomeCity),
                IntParam("@Vocation", ubi.Vocation)
            };
        }

        /// <summary>
        /// 更改使用者基本信息(性别、生日、星座、家乡、职业)，并把所在省市写入 NT_User
        /// </summary>
        public int SaveBasic(UserBasicInfo ubi, int Province, int City)
        {
            string sql = "update NT_UserInfo set Sex=@Sex,Birthday=@Birthday,BirthidayDisplay=@BirthidayDisplay,Constellation=@Constellation," +
                "HomeProv=@HomeProv,HomeCity=@HomeCity,Vocation=@Vocation where UserID=@UserID";
            // Returns only the NT_UserInfo row count. The ChangeAddr result is ignored, so 1 can
            // come back even if NT_User was not changed.
            int rows = DbHelper.ExecuteNonQuery(CommandType.Text, sql, BasicParams(ubi));
            ChangeAddr(ubi.UserID, Province, City);
            return rows;
        }

        /// <summary>
        /// 后台修改用户基本信息与联系方式；1 成功
        /// </summary>
        public int UpdateUserBase(UserBasicInfo info)
        {
            string sql = "update NT_UserInfo set Sex=@Sex,Birthday=@Birthday,BirthidayDisplay=@BirthidayDisplay,Constellation=@Constellation," +
                "HomeProv=@HomeProv,HomeCity=@HomeCity,Vocation=@Vocation,MSN=@MSN,QQ=@QQ,Skype=@Skype,Tel=@Tel,WebSite=@WebSite," +
                "Mobile=@Mobile,GTalk=@GTalk,Addr=@Addr where UserID=@UserID";
            // Starts from the basic parameters and appends the contact fields; null contacts are
            // written as empty strings.
            List<SqlParameter> parms = new List<SqlParameter>(BasicParams(info));
            parms.Add(Param("@MSN", SqlDbType.NVarChar, 100, info.MSN ?? string.Empty));
            parms.Add(Param("@QQ", SqlDbType.NVarChar, 50, info.QQ ?? string.Empty));
            parms.Add(Param("@Skype", SqlDbType.NVarChar, 100, info.Skype ?? string.Empty));
            parms.Add(Param("@Tel", SqlDbType.NVarChar, 50, info.Tel ?? string.Empty));
            parms.Add(Param("@WebSite", SqlDbType.NVarChar, 200, info.WebSite ?? string.Empty));
            parms.Add(Param("@Mobile", SqlDbType.NVarChar, 50, info.Mobile ?? string.Empty));
            parms.Add(Param("@GTalk", SqlDbType.NVarChar, 100, info.GTalk ?? string.Empty));
            parms.Add(Param("@Addr", SqlDbType.NVarChar, 200, info.Addr ?? string.Empty));
            return DbHelper.ExecuteNonQuery(CommandType.Text, sql, parms.ToArray());
        }

        /// <summary>
        /// 修改用户联系方式的可见度；1 成功
        /// </summary>
        public int UpdateUserPrivacy(UserBasicInfo ub)
        {
            string sql = "update NT_UserInfo set EmailPrivacy=@EmailPrivacy,MSNPrivacy=@MSNPrivacy,GTalkPrivacy=@GTalkPrivacy,QQPrivacy=@QQPrivacy," +
                "SkypePrivacy=@SkypePrivacy,MobilePrivacy=@MobilePrivacy,TelPrivacy=@TelPrivacy,AddrPrivacy=@AddrPrivacy,WebSitePrivacy=@WebSitePrivacy where UserID=@UserID";
            // Each visibility value is stored as the int given, with no range check.
            return DbHelper.ExecuteNonQuery(CommandType.Text, sql,
                IntParam("@EmailPrivacy", ub.EmailPrivacy), IntParam("@MSNPrivacy", ub.MSNPrivacy), IntParam("@GTalkPrivacy", ub.GTalkPrivacy),
                IntParam("@QQPrivacy", ub.QQPrivacy), IntParam("@SkypePrivacy", ub.SkypePrivacy), IntParam("@MobilePrivacy", ub.MobilePrivacy),
                IntParam("@TelPrivacy", ub.TelPrivacy), IntParam("@AddrPrivacy", ub.AddrPrivacy), IntParam("@WebSitePrivacy", ub.WebSitePrivacy),
                IntParam("@UserID", ub.UserID));
        }

        /// <summary>
        /// 保存教育信息：ID 为 0 的新增，其余按 ID 修改；返回修改了的已有记录数(后台新增页以 0、修改页以 1 为成功)
        /// </summary>
        public int SaveEducation(List<UserEducationInfo> listEdu)
        {
            // Only updates are counted; inserts add nothing. A list of new records returns 0 on
            // success and an edit of one record returns 1, matching what the admin pages check.
            // Example: one new record plus one existing record whose ID and UserID match returns
            // 1.
            int updated = 0;
            foreach (UserEducationInfo e in listEdu)
            {
                // One parameter array serves both statements, and parameters a statement does not
                // reference are simply unused. PostIP falls back to the client IP and then to
                // empty.
                SqlParameter[] parms = {
                    IntParam("@ID", e.ID), IntParam("@UserID", e.UserID), IntParam("@DegreeID", e.DegreeID), IntParam("@SchoolID", e.SchoolID),
                    IntParam("@AcademyID", e.AcademyID), IntParam("@MatriculationYear", e.MatriculationYear),
                    Param("@PostTime", SqlDbType.DateTime, 8, DateTime.Now), Param("@PostIP", SqlDbType.VarChar, 50, e.PostIP ?? Public.GetClientIP() ?? string.Empty)
                };
                // The update also requires UserID to match, so an ID belonging to another user
                // changes nothing and adds 0.
                if (e.ID > 0)
                    updated += DbHelper.ExecuteNonQuery(CommandType.Text, "update NT_UserEducation set DegreeID=@DegreeID,SchoolID=@SchoolID,AcademyID=@AcademyID,MatriculationYear=@MatriculationYear where ID=@ID and UserID=@UserID", parms);
                else
                    DbHelper.ExecuteNonQuery(CommandType.Text, "insert into NT_UserEducation (UserID,DegreeID,SchoolID,AcademyID,MatriculationYear,IsLock,PostTime,PostIP) values (@UserID,@DegreeID,@SchoolID,@AcademyID,@MatriculationYear,0,@PostTime,@PostIP)", parms);
            }
            return updated;
        }

        /// <summary>
        /// 保存职业信息：同 SaveEducation；IsStill 为 1(仍在职)时离职年月存 NULL
        /// </summary>
        public int SaveCareer(List<UserCareerInfo> listCareer)
        {
            int updated = 0;
            foreach (UserCareerInfo c in listCareer)
            {
                // IsStill is compared with 1; any other value counts as not still employed, and
                // the leave year and month are written.
                bool still = c.IsStill == 1;
                SqlParameter[] parms = {
                    IntParam("@ID", c.ID), IntParam("@UserID", c.UserID),
                    Param("@Company", SqlDbType.NVarChar, 100, c.Company ?? string.Empty), Param("@Description", SqlDbType.NVarChar, 500, c.Description ?? string.Empty),
                    IntParam("@JoinYear", c.JoinYear), IntParam("@JoinMonth", c.JoinMonth),
                    Param("@LeaveYear", SqlDbType.Int, 4, still ? (object)DBNull.Value : c.LeaveYear), Param("@LeaveMonth", SqlDbType.Int, 4, still ? (object)DBNull.Value : c.LeaveMonth),
                    Param("@IsStill", SqlDbType.Bit, 1, still), Param("@PostTime", SqlDbType.DateTime, 8, DateTime.Now),
                    Param("@PostIP", SqlDbType.VarChar, 50, c.PostIP ?? Public.GetClientIP() ?? string.Empty)
                };
                // Same split as SaveEducation: existing IDs are updated and counted, and ID 0 or
                // below is inserted without counting.
                if (c.ID > 0)
                    updated += DbHelper.ExecuteNonQuery(CommandType.Text, "update NT_UserCareer set Company=@Company,Description=@Description,JoinYear=@JoinYear,JoinMonth=@JoinMonth,LeaveYear=@LeaveYear,LeaveMonth=@LeaveMonth,IsStill=@IsStill where ID=@ID and UserID=@UserID", parms);
                else
                    DbHelper.ExecuteNonQuery(CommandType.Text, "insert into NT_UserCareer (UserID,Company,Description,JoinYear,JoinMonth,LeaveYear,LeaveMonth,IsStill,PostTime,PostIP) values (@UserID,@Company,@Description,@JoinYear,@JoinMonth,@LeaveYear,@LeaveMonth,@IsStill,@PostTime,@PostIP)", parms);
            }
            return updated;
        }

        public int DelCareer(int ID)
        {
            // Deletes by record ID alone; returns 1 when the row existed.
            return DbHelper.ExecuteNonQuery(CommandType.Text, "delete from NT_UserCareer where ID=@ID", IntParam("@ID", ID));
        }

        public int DelEducation(int ID)
        {
            return DbHelper.ExecuteNonQuery(CommandType.Text, "delete from NT_UserEducation where ID=@ID", IntParam("@ID", ID));
        }

        /// <summary>
        /// Left joins keep education rows whose school or academy is missing from the dictionaries,
        /// with NULL names.
        /// </summary>
        private const string EducationSql = "select a.ID,a.UserID,a.DegreeID,a.SchoolID,a.AcademyID,a.MatriculationYear,a.IsLock,b.SchoolName,c.Name from NT_UserEducation a left join NT_Dict_School b on a.SchoolID=b.ID left join NT_Dict_Academy c on a.AcademyID=c.ID";
        private const string CareerSql = "select ID,UserID,Company,Description,JoinYear,JoinMonth,LeaveYear,LeaveMonth,IsStill from NT_UserCareer";

        /// <summary>
        /// friendid 的教育信息(不含屏蔽的)，userid 无权查看(隐私 PrivEducate)时为 null；最高学历在前
        /// </summary>
        public DataTable GetEducation(int userid, int friendid)
        {
            // Education and career share the PrivEducate setting through CanSeeEducate. Null, not
            // an empty table, signals that the viewer may not see them.
            if (!CanSeeEducate(userid, friendid)) return null;
            // IsLock 3 marks a hidden record and is excluded. The highest DegreeID comes first,
            // then the latest enrolment year.
            return DbHelper.ExecuteTable(CommandType.Text, EducationSql + " where a.UserID=@UserID and a.IsLock<>3 order by a.DegreeID desc,a.MatriculationYear desc", IntParam("@UserID", friendid));
        }

        /// <summary>
        /// friendid 的职业信息，userid 无权查看时为 null；仍在职的离职年月为 NULL；最近的在前
        /// </summary>
        public DataTable GetCareer(int userid, int friendid)
        {
            if (!CanSeeEducate(userid, friendid)) return null;
            // Career rows have no IsLock filter, so all of them are returned.
            return DbHelper.ExecuteTable(CommandType.Text, CareerSql + " where UserID=@UserID order by JoinYear desc,JoinMonth desc", IntParam("@UserID", friendid));
        }

        public DataTable getEducationByID(int id)
        {
            // Lookup by record ID also returns hidden (IsLock 3) records.
            return DbHelper.ExecuteTable(CommandType.Text, EducationSql + " where a.ID=@ID", IntParam("@ID", id));
        }

        public DataTable getCareerByID(int id)
        {
            return DbHelper.ExecuteTable(CommandType.Text, CareerSql + " where ID=@ID", IntParam("@ID", id));
        }

        /// <summary>
        /// 最近(最高学历、最晚入学)的教育信息；没有时为各项为 0 的空实体
        /// </summary>
        public UserEducationInfo LastEducInfo(int UserID)
        {
            UserEducationInfo info = new UserEducationInfo();
            info.UserID = UserID;
            // Uses the same filter and ordering as GetEducation, so it returns that list's first
            // row without the privacy check. With no row, only UserID is set on the entity.
            string sql = "select top 1 ID,DegreeID,SchoolID,AcademyID,MatriculationYear from NT_UserEducation where UserID=@UserID and IsLock<>3 order by DegreeID desc,MatriculationYear desc";
            using (IDataReader dr = DbHelper.ExecuteReader(CommandType.Text, sql, IntParam("@UserID", UserID)))
            {
                if (dr.Read())
                {
                    info.ID = dr.GetInt32(0);
                    info.DegreeID = dr.GetInt32(1);
                    info.SchoolID = dr.GetInt32(2);
                    info.AcademyID = dr.GetInt32(3);
                    info.MatriculationYear = dr.GetInt32(4);
                }
            }
            return info;
        }

        /// <param name="value">0显示，1在用主发，3屏蔽</param>
        public int LockEducation(int ID, int value)
        {
            // value is stored as given; 3 hides the record from GetEducation, LastEducInfo and
            // GetUserByNetwork.
            return DbHelper.ExecuteNonQuery(CommandType.Text, "update NT_UserEducation set IsLock=@IsLock where ID=@ID", IntParam("@IsLock", value), IntParam("@ID", ID));
        }

        /// <summary>
        /// 学校名；没有时 SchoolName 为空串
        /// </summary>
        public DictSchoolInfo GetSchoolInfo(int SchoolID)
        {
            DictSchoolInfo info = new DictSchoolInfo();
            object obj = DbHelper.ExecuteScalar(CommandType.Text, "select SchoolName from NT_Dict_School where ID=@ID", IntParam("@ID", SchoolID));
            // A missing school or a NULL name gives an empty SchoolName rather than null.
            info.SchoolName = obj == null || obj == DBNull.Value ? string.Empty : obj.ToString();
            return info;
        }

        /// <summary>
        /// 学院(专业)名；没有时 Name 为空串
        /// </summary>
        public DictAcademyInfo GetAcademyInfo(int AcademyID)
        {
            DictAcademyInfo info = new DictAcademyInfo();
            object obj = DbHelper.ExecuteScalar(CommandType.Text, "select Name from NT_Dict_Academy where ID=@ID", IntParam("@ID", AcademyID));
            // Same fallback as GetSchoolInfo: an unknown ID or NULL name gives an empty Name.
            info.Name = obj == null || obj == DBNull.Value ? string.Empty : obj.ToString();
            return info;
        }

        /// <summary>
        /// 地区锁定/删除(后台 AreaList)：flag 1 置 IsLock=value；flag 0 删除，已有会员用该地区时不删并返回 3。成功为 1
        /// </summary>
        public int LockDelArea(int ID, int value, int flag)
        {
            if (flag == 1)
                return DbHelper.ExecuteNonQuery(CommandType.Text, "update NT_Dict_Area set IsLock=@IsLock where ID=@ID", Param("@IsLock", SqlDbType.Bit, 1, value != 0), IntParam("@ID", ID));
            // Any flag other than 1 takes the delete path. The area is kept and 3 returned while
            // any user has it as Province or City.
            if (ScalarInt("select count(UserID) from NT_User where Province=@ID or City=@ID", IntParam("@ID", ID)) > 0) return 3;
            // Deletes the area and its direct children (ParentID equal to ID). Returns 1 if any
            // row was deleted and 0 if none existed.
            return DbHelper.ExecuteNonQuery(CommandType.Text, "delete from NT_Dict_Area where ID=@ID or ParentID=@ID", IntParam("@ID", ID)) > 0 ? 1 : 0;
        }

        /// <summary>
        /// 地区新增/改名(后台 AreaAdd、AreaEdit)：flag 0 在 ParentID 下新增，flag 1 改 ID 的名称。1 成功，2 名称已存在
        /// </summary>
        public int UpdateAddArea(int ID, int ParentID, string name, int flag)
        {
            // One parameter array is shared by the name check and the write.
            SqlParameter[] parms = { IntParam("@ID", ID), IntParam("@ParentID", ParentID), Param("@Name", SqlDbType.NVarChar, 50, name) };
            // Names must be unique across the whole dictionary, not only under one parent. ID<>@ID
            // lets a rename keep its own current name.
            if (ScalarInt("select count(ID) from NT_Dict_Area where Name=@Name and ID<>@ID", parms) > 0) return 2;
            // Any flag other than 0 is treated as a rename. Either write returns its row count,
            // which is 1 on success.
            if (flag == 0)
                return DbHelper.ExecuteNonQuery(CommandType.Text, "insert into NT_Dict_Area (ParentID,Name,IsLock) values (@ParentID,@Name,0)", parms);
            return DbHelper.ExecuteNonQuery(CommandType.Text, "update NT_Dict_Area set Name=@Name where ID=@ID", parms);
        }

        /// <summary>
        /// ParentID 下的地区个数
        /// </summary>
        public int getArea(int ParentID)
        {
            // Counts direct children only.
            return ScalarInt("select count(ID) from NT_Dict_Area where ParentID=@ParentID", IntParam("@ParentID", ParentID));
        }

        /// <summary>
        /// 网络(省或市 ID，0 为所有用户)内除 userId 外最近登录的 topNum 个正常用户：UserID,UserName,FilePath(头像)，
        /// 以及最近心情日记 Content,PostTime、最近工作 Company,JoinYear,JoinMonth,LeaveYear,LeaveMonth、
        /// 最近教育 SchlDegreeID,SchlMatriculationYear,SchoolName,SchlAcdName(没有的为 NULL)
        /// </summary>
        public DataTable GetUserByNetwork(int topNum, int networkId, int userId)
        {
            // One connection serves the main query and every per-user query, so each reader must
            // be disposed before the next command runs on it.
            using (SqlConnection cn = new SqlConnection(DBConfig.CnString))
            {
                cn.Open();
                // topNum is spliced into TOP as a number. Users are ordered by most recent login
                // and limited to the Normal state.
                string sql = "select top " + topNum + " a.UserID,a.UserName,a.Province,a.City,b.FilePath from NT_User a left join NT_Photo b on a.Portrait=b.PhotoID " +
                    "where a.State=@State and a.UserID<>@UserID" + (networkId == 0 ? "" : " and (a.Province=@NetworkID or a.City=@NetworkID)") + " order by a.LastLoginTime desc";
                DataTable dt = DbHelper.ExecuteTable(cn, CommandType.Text, sql,
                    IntParam("@State", (int)EnumUserState.Normal), IntParam("@UserID", userId), IntParam("@NetworkID", networkId));
                // The 11 extra columns are filled in this order by the three queries below: 2 from
                // the newest visible MiniBlog entry, 5 from the latest career and 4 from the top
                // education.
                string[] extra = { "Content", "PostTime", "Company", "JoinYear", "JoinMonth", "LeaveYear", "LeaveMonth", "SchlDegreeID", "SchlMatriculationYear", "SchoolName", "SchlAcdName" };
                Type[] types = { typeof(string), typeof(DateTime), typeof(string), typeof(int), typeof(int), typeof(int), typeof(int), typeof(int), typeof(int), typeof(string), typeof(string) };
                for (int i = 0; i < extra.Length; i++) dt.Columns.Add(extra[i], types[i]);
                string[] subSql = {
                    "select top 1 Content,PostTime from NT_MiniBlog where UserID=@UserID and IsLock=0 order by PostTime desc",
                    "select top 1 Company,JoinYear,JoinMonth,LeaveYear,LeaveMonth from NT_UserCareer where UserID=@UserID order by JoinYear desc,JoinMonth desc",
                    "select top 1 a.DegreeID,a.MatriculationYear,b.SchoolName,c.Name from NT_UserEducation a left join NT_Dict_School b on a.SchoolID=b.ID left join NT_Dict_Academy c on a.AcademyID=c.ID where a.UserID=@UserID and a.IsLock<>3 order by a.DegreeID desc,a.MatriculationYear desc"
                };
                // Three queries run per user, so topNum rows cost 1 + 3 × topNum round trips.
                foreach (DataRow row in dt.Rows)
                {
                    int col = 0;
                    foreach (string s in subSql)
                    {
                        using (IDataReader dr = DbHelper.ExecuteReader(cn, CommandType.Text, s, IntParam("@UserID", (int)row["UserID"])))
                        {
                            // FieldCount is known even when no row is read, so a user without a
                            // blog, career or education still advances col and gets DBNull in
                            // those columns.
                            bool has = dr.Read();
                            for (int i = 0; i < dr.FieldCount; i++)
                                row[extra[col + i]] = has ? dr.GetValue(i) : DBNull.Value;
                            // col advances by each query's field count: 0, then 2, then 7, ending
                            // at 11, which must equal extra.Length.
                            col += dr.FieldCount;
                        }
                    }
                }
                return dt;
            }
        }

        /// <summary>
        /// 获取推荐的用户(Recommended=flg)：UserID,UserName,Province1(省名),City1(市名)
        /// </summary>
        public IDataReader GetRecUser(int flg)
        {
            // Returns at most 12 Normal users with the given Recommended value, most recent login
            // first. The caller owns the returned reader and must dispose it.
            string sql = "select top 12 a.UserID,a.UserName,b.Name as Province1,c.Name as City1 from NT_User a left join NT_Dict_Area b on a.Province=b.ID " +
                "left join NT_Dict_Area c on a.City=c.ID where a.Recommended=@Recommended and a.State=@State order by a.LastLoginTime desc";
            return DbHelper.ExecuteReader(CommandType.Text, sql, IntParam("@Recommended", flg), IntParam("@State", (int)EnumUserState.Normal));
        }

        /// <summary>
        /// 最新 Num 条被推荐(isRec=1)的心情日记：ID,UserID,Content,mType,PostTime
        /// </summary>
        public IDataReader GetMiniBlog(int Num)
        {
            // Num is spliced into TOP. Only entries with isRec=1 and IsLock=0 are included, and no
            // parameters are needed, hence the null argument.
            string sql = "select top " + Num + " ID,UserID,Content,mType,PostTime from NT_MiniBlog where isRec=1 and IsLock=0 order by PostTime desc";
            return DbHelper.ExecuteReader(CommandType.Text, sql, null);
        }

        #endregion

        #region 隐私

        /// <summary>
        /// 隐私与动态设置(NT_UserSetting)；没有设置行时为默认值(全部公开)
        /// </summary>
        public PrivacyInfo GetPrivacy(int UserID)
        {
            // Fields keep PrivacyInfo's defaults when the user has no NT_UserSetting row.
            PrivacyInfo pi = new PrivacyInfo();
            string sql = "select PrivSpace,PrivFavourite,PrivEducate,PrivLasso,PrivFriends,PrivLeaveWord,PrivMiniBlog,PrivShare,PrivMovies,PrivGroup," +
                "ActUpdateData,ActAddFriend,ActLeaveWord,ActPicComment,ActSecede,ActDeliver,ActLogComment,ActMovieComment,ActPhotoLasso,ActShareComment,LastPostIP,LastPostTime " +
                "from NT_UserSetting where UserID=@UserID";
            using (IDataReader dr = DbHelper.ExecuteReader(CommandType.Text, sql, IntParam("@UserID", UserID)))
            {
                if (dr.Read())
                {
                    // Columns are read by ordinal in select-list order. The Act columns are bits
                    // read as bool, and a NULL in any column would throw.
                    pi.PrivacySpace = (EnumPrivacy)dr.GetInt32(0);
                    pi.PrivacyFavourite = (EnumPrivacy)dr.GetInt32(1);
                    pi.PrivacyEducate = (EnumPrivacy)dr.GetInt32(2);
                    pi.PrivacyLasso = (EnumPrivacy)dr.GetInt32(3);
                    pi.PrivacyFriends = (EnumPrivacy)dr.GetInt32(4);
                    pi.PrivacyLeaveWord = (EnumPrivacy)dr.GetInt32(5);
                    pi.PrivacyMiniBlog = (EnumPrivacy)dr.GetInt32(6);
                    pi.PrivacyShare = (EnumPrivacy)dr.GetInt32(7);
                    pi.PrivacyMovies = (EnumPrivacy)dr.GetInt32(8);
                    pi.PrivacyGroup = (EnumPrivacy)dr.GetInt32(9);
                    pi.ActUpdateData = dr.GetBoolean(10);
                    pi.ActAddFriend = dr.GetBoolean(11);
                    pi.ActLeaveWord = dr.GetBoolean(12);
                    pi.ActPicComment = dr.GetBoolean(13);
                    pi.ActSecede = dr.GetBoolean(14);
                    pi.ActDeliver = dr.GetBoolean(15);
                    pi.ActLogComment = dr.GetBoolean(16);
                    pi.ActMovieComment = dr.GetBoolean(17);
                    pi.ActPhotoLasso = dr.GetBoolean(18);
                    pi.ActShareComment = dr.GetBoolean(19);
                    pi.LastPostIP = dr.GetString(20);
                    pi.LastPostTime = dr.GetDateTime(21);
                }
            }
            return pi;
        }

        /// <summary>
        /// 设置隐私与动态选项(没有设置行时新增)；返回写入的行数
        /// </summary>
        public int SetPrivacy(int UserID, PrivacyInfo privacyinfo)
        {
            PrivacyInfo p = privacyinfo;
            SqlParameter[] parms = {
                IntParam("@UserID", UserID),
                IntParam("@PrivSpace", (int)p.PrivacySpace), IntParam("@PrivFavourite", (int)p.PrivacyFavourite), IntParam("@PrivEducate", (int)p.PrivacyEducate),
                IntParam("@PrivLasso", (int)p.PrivacyLasso), IntParam("@PrivFriends", (int)p.PrivacyFriends), IntParam("@PrivLeaveWord", (int)p.PrivacyLeaveWord),
                IntParam("@PrivMiniBlog", (int)p.PrivacyMiniBlog), IntParam("@PrivShare", (int)p.PrivacyShare), IntParam("@PrivMovies", (int)p.PrivacyMovies),
                IntParam("@PrivGroup", (int)p.PrivacyGroup),
                Param("@ActUpdateData", SqlDbType.Bit, 1, p.ActUpdateData), Param("@ActAddFriend", SqlDbType.Bit, 1, p.ActAddFriend),
                Param("@ActLeaveWord", SqlDbType.Bit, 1, p.ActLeaveWord), Param("@ActPicComment", SqlDbType.Bit, 1, p.ActPicComment),
                Param("@ActSecede", SqlDbType.Bit, 1, p.ActSecede), Param("@ActDeliver", SqlDbType.Bit, 1, p.ActDeliver),
                Param("@ActLogComment", SqlDbType.Bit, 1, p.ActLogComment), Param("@ActMovieComment", SqlDbType.Bit, 1, p.ActMovieComment),
                Param("@ActPhotoLasso", SqlDbType.Bit, 1, p.ActPhotoLasso), Param("@ActShareComment", SqlDbType.Bit, 1, p.ActShareComment),
                Param("@LastPostIP", SqlDbType.VarChar, 50, p.LastPostIP ?? string.Empty),
                Param("@LastPostTime", SqlDbType.DateTime, 8, p.LastPostTime < new DateTime(1753, 1, 1) ? DateTime.Now : p.LastPostTime)
            };
            string sql = "update NT_UserSetting set PrivSpace=@PrivSpace,PrivFavourite=@PrivFavourite,PrivEducate=@PrivEducate,PrivLasso=@PrivLasso," +
                "PrivFriends=@PrivFriends,PrivLeaveWord=@PrivLeaveWord,PrivMiniBlog=@PrivMiniBlog,PrivShare=@PrivShare,PrivMovies=@PrivMovies,PrivGroup=@PrivGroup," +
                "ActUpdateData=@ActUpdateData,ActAddFriend=@ActAddFriend,ActLeaveWord=@ActLeaveWord,ActPicComment=@ActPicComment,ActSecede=@ActSecede," +
                "ActDeliver=@ActDeliver,ActLogComment=@ActLogComment,ActMovieComment=@ActMovieComment,ActPhotoLasso=@ActPhotoLasso,ActShareComment=@ActShareComment," +
                "LastPostIP=@LastPostIP,LastPostTime=@LastPostTime where UserID=@UserID";
            // The row is updated first. When no settings row exists, 0 rows change and the same
            // values are inserted below.
            int rows = DbHelper.ExecuteNonQuery(CommandType.Text, sql, parms);
            // When the row exists, the update count, normally 1, is returned without inserting.
            if (rows > 0) return rows;
            sql = "insert into NT_UserSetting (UserID,EmailItem,PrivSpace,PrivFavourite,PrivEducate,PrivLasso,PrivFriends,PrivLeaveWord,PrivMiniBlog,PrivShare,PrivMovies,PrivGroup," +
                "ActUpdateData,ActAddFriend,ActLeaveWord,ActPicComment,ActSecede,ActDeliver,ActLogComment,ActMovieComment,ActPhotoLasso,ActShareComment,LastPostIP,LastPostTime) values " +
                "(@UserID,@EmailItem,@PrivSpace,@PrivFavourite,@PrivEducate,@PrivLasso,@PrivFriends,@PrivLeaveWord,@PrivMiniBlog,@PrivShare,@PrivMovies,@PrivGroup," +
                "@ActUpdateData,@ActAddFriend,@ActLeaveWord,@ActPicComment,@ActSecede,@ActDeliver,@ActLogComment,@ActMovieComment,@ActPhotoLasso,@ActShareComment,@LastPostIP,@LastPostTime)";
            List<SqlParameter> all = new List<SqlParameter>(parms);
            // The insert adds the default notification items, the same value AddUser passes at
            // registration.
            all.Add(Param("@EmailItem", SqlDbType.VarChar, 1000, EnumClass.GetEmailNotifyStr()));
            return DbHelper.ExecuteNonQuery(CommandType.Text, sql, all.ToArray());
        }

        #endregion

        #region 积分与游戏

        /// <summary>
        /// 增减积分并记入积分记录(NT_UserPoint)。Flag 0 积分(integral)，1 游戏币(inteyb)；
        /// ifoat 0 增加，1 减掉(所有调用者如此使用：登录、发表传 0，删除、选模板传 1；showPoint 页以 UTF 为 0 显示"增加")
        /// </summary>
        public void updateinte(int UserID, int Point, int Flag, int ifoat, string Content)
        {
            // Flag 1 selects the game currency column inteyb; any other value selects integral.
            string column = Flag == 1 ? "inteyb" : "integral";
            // The column name comes only from the two literals above. ifoat 1 subtracts and any
            // other value adds. No floor is applied, so a subtraction can take the balance below
            // zero.
            string sql = "update NT_User set " + column + "=" + column + (ifoat == 1 ? "-" : "+") + "@Point where UserID=@UserID";
            // The log row puts Point into IPoint or GPoint by currency and stores the direction in
            // UTF. Example: Flag 1, Point 5, ifoat 1 subtracts 5 from inteyb and logs Point 0,
            // GPoint 5, UTF 1.
            SqlParameter[] parms = {
                IntParam("@UserID", UserID), IntParam("@Point", Point),
                IntParam("@IPoint", Flag == 1 ? 0 : Point), IntParam("@GPoint", Flag == 1 ? Point : 0), IntParam("@UTF", ifoat == 1 ? 1 : 0),
                Param("@Content", SqlDbType.NVarChar, 100, Content ?? string.Empty), Param("@CreatTime", SqlDbType.DateTime, 8, DateTime.Now)
            };
            // If no user row was updated, for example for an unknown UserID, no history row is
            // written.
            if (DbHelper.ExecuteNonQuery(CommandType.Text, sql, parms) == 0) return;
            sql = "insert into NT_UserPoint (UserID,Point,GPoint,UTF,Content,CreatTime) values (@UserID,@IPoint,@GPoint,@UTF,@Content,@CreatTime)";
            DbHelper.ExecuteNonQuery(CommandType.Text, sql, parms);
        }

        /// <summary>
        /// 积分资料：integral, inteyb
        /// </summary>
        public IDataReader GetUserPoint(int UserID)
        {
            // The caller owns the returned reader and must dispose it.
            return DbHelper.ExecuteReader(CommandType.Text, "select integral,inteyb from NT_User where UserID=@UserID", IntParam("@UserID", UserID));
        }

        /// <summary>
        /// 积分记录分页(新的在前)：UTF,Content,Point,GPoint,CreatTime。sTime/eTime 为日期文字，空或无法识别的不限；
        /// PageIndex 从 1 起
        /// </summary>
        public DataTable SearchPointHistoryPage(int UserID, string sTime, string eTime, int PageIndex, int PageSize, out int RecordCount, out int PageCount)
        {
            string where = " where UserID=@UserID";
            DateTime start, end;
            // Empty or unparseable dates are ignored rather than rejected, leaving that side of
            // the range open.
            bool hasStart = DateTime.TryParse(sTime, out start);
            bool hasEnd = DateTime.TryParse(eTime, out end);
            if (hasStart) where += " and CreatTime>=@STime";
            // The end date is made inclusive by comparing with the start of the next day: an eTime
            // on day D keeps records up to the end of D.
            if (hasEnd) where += " and CreatTime<@ETime";
            // Both time parameters are always bound. When their condition is absent they get
            // DateTime.Now, which the statement then does not use.
            SqlParameter[] parms = {
                IntParam("@UserID", UserID),
                Param("@STime", SqlDbType.DateTime, 8, hasStart ? start.Date : DateTime.Now),
                Param("@ETime", SqlDbType.DateTime, 8, hasEnd ? end.Date.AddDays(1) : DateTime.Now)
            };
            // A PageSize below 1 is raised to 1, so each page holds at least one row.
            if (PageSize < 1) PageSize = 1;
            // The table name and where clause are passed together as one text, and the list is
            // ordered newest first by ID.
            return Pagination.ProcPage("ID,UTF,Content,Point,GPoint,CreatTime", "NT_UserPoint" + where, null, "order by ID desc",
                PageIndex, PageSize, out RecordCount, out PageCount, parms);
        }

        /// <summary>
        /// 游戏：flashname, flashurl, body 等
        /// </summary>
        public IDataReader GetGameInfo(int ID)
        {
            return DbHelper.ExecuteReader(CommandType.Text, "select ID,ClassID,flashname,flashurl,body from NT_Game where ID=@ID", IntParam("@ID", ID));
        }

        /// <summary>
        /// ID 下的游戏分类(0 为顶级)：ID, Name
        /// </summary>
        public IDataReader GetGameClass(int ID)
        {
            // ID 0 lists the top-level classes.
            return DbHelper.ExecuteReader(CommandType.Text, "select ID,Name from NT_GameClass where ParentID=@ParentID order by ID", IntParam("@ParentID", ID));
        }

        #endregion

        #region 管理员

        /// <summary>
        /// 管理员：AdminID, LoginName, TrueName, Password, State
        /// </summary>
        public IDataReader getAdmin(int ID)
        {
            // The caller owns the returned reader and must dispose it.
            return DbHelper.ExecuteReader(CommandType.Text, "select AdminID,LoginName,TrueName,Password,State from NT_Admin where AdminID=@AdminID", IntParam("@AdminID", ID));
        }

        /// <summary>
        /// flag 0 新增管理员(登录名已存在时返回 2)，1 修改 AdminID；Pwd 已是 MD5。1 成功
        /// </summary>
        public int addUpdateAdmin(string loginname, string TrueName, string Pwd, int AdminID, int flag)
        {
            SqlParameter[] parms = {
                Param("@LoginName", SqlDbType.NVarChar, 50, loginname), Param("@TrueName", SqlDbType.NVarChar, 50, TrueName ?? string.Empty),
                Param("@Password", SqlDbType.NVarChar, 50, Pwd ?? string.Empty), IntParam("@AdminID", AdminID)
            };
            // LoginName must be unique among administrators. AdminID<>@AdminID lets an edit keep
            // its own name; for a new admin, only the passed AdminID is excluded.
            if (ScalarInt("select count(AdminID) from NT_Admin where LoginName=@LoginName and AdminID<>@AdminID", parms) > 0) return 2;
            // flag 0 inserts with State 0 and LoginTimes 0. Any other flag updates the row for
            // AdminID, returning 0 if it does not exist.
            if (flag == 0)
                return DbHelper.ExecuteNonQuery(CommandType.Text, "insert into NT_Admin (LoginName,TrueName,Password,State,LoginTimes) values (@LoginName,@TrueName,@Password,0,0)", parms);
            return DbHelper.ExecuteNonQuery(CommandType.Text, "update NT_Admin set LoginName=@LoginName,TrueName=@TrueName,Password=@Password where AdminID=@AdminID", parms);
        }

        /// <summary>
        /// 管理员状态置为 value(后台"删除"传 1 = 锁定，不能再登录)；1 成功
        /// </summary>
        public int deleteLock(int AdminID, int value)
        {
            // value is stored as given; returns 1 when the administrator exists.
            return DbHelper.ExecuteNonQuery(CommandType.Text, "update NT_Admin set State=@State where AdminID=@AdminID", IntParam("@State", value), IntParam("@AdminID", AdminID));
        }

        #endregion
    }
}
