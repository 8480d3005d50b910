/*
 * Acts as a passport endpoint that answers a connected application in XML. Each request loads
 * passport.config into Config, loads user.xml into UserXML and parses the request body into
 * RequestXML. A request with a syskey query value logs in or out using query-string values. Any
 * other request must pass Available and name the action reguser or getinfo in its body. The
 * handlers report through the shared status and message fields, which Xmlwrite serialises before
 * it ends the response.
 */
using System;
using System.Xml;
using System.Data;
using System.Net;
using System.Web.UI;
using System.Collections.Generic;
using System.Web;

namespace VelmeRia.Web.passport
{
    public class _interface : Page 
    {
        #region 声明变量

        /// <summary>
        /// Both paths are site-relative and are turned into disk paths with Server.MapPath before
        /// loading.
        /// </summary>
        protected string ConfigPath = "/passport/config/passport.config";
        protected string UserXMLPath = "/passport/config/user.xml";

        /// <summary>
        /// 全局配置
        /// </summary>
        protected Dictionary<string, string> Config;

        /// <summary>
        /// 用户中心向应用程序提供的api
        /// </summary>
        protected XmlDocument UserXML;

        /// <summary>
        /// 应用程序（子系统）向用户中心发出的请求
        /// </summary>
        protected XmlDocument RequestXML;

        protected string appid = string.Empty;
        /// <summary>
        /// Every handler here sets 0 for success and 1 for failure, and Xmlwrite writes the value
        /// as text.
        /// </summary>
        protected int status = 0;
        protected string needcookie = string.Empty;
        protected string message = string.Empty;
        /// <summary>
        /// email and username are copied from the request body in Page_Load and are used by
        /// UserInfo to find the user.
        /// </summary>
        protected string email = string.Empty;
        protected string username = string.Empty;
        #endregion

        #region 页面载入事件
        protected void Page_Load(object sender, EventArgs e)
        {
            //初始化
            VelmeRia.DALProfile.DbHelper.Provider = new VelmeRia.DALSQLServer.DbBase(); //指定的SQLSERVER为sql server
            // setConfig has to run first because the next line reads Config["APPID"], which throws
            // KeyNotFoundException if that key is absent.
            setConfig();
            appid = Config["APPID"];

            UserXML = new XmlDocument();
            UserXML.Load(Server.MapPath(UserXMLPath));
            // RequestXML becomes null when the body is empty or is not well-formed XML.
            setRequestXML();

            //获得基本的参数
            string email = string.Empty;
            // These locals hide the fields with the same names, which is why the code after the
            // try copies email and username into the fields explicitly.
            string username = string.Empty;
            string password = string.Empty;
            string action = string.Empty;

            // Any non-empty syskey chooses the query-string path, and that path does not call
            // Available.
            if (!string.IsNullOrEmpty( Request.QueryString["syskey"]))
            {
                email = Request.QueryString["email"];
                password = Request.QueryString["password"];

                // A missing email or password means logout; when both are present the request logs
                // in.
                if(string.IsNullOrEmpty(password)||string.IsNullOrEmpty(email))
                {
                    Logout();
                }
                else
                {
                    Login();
                }
            }
            else
            {
                //验证请求的合法性和本程序的可用性
                if (!Available())
                {
                    this.status = 1;
                    this.message = "验证不成功！";
                    // Xmlwrite ends the response, so a failed check stops the request here.
                    Xmlwrite();
                }
                //基本参数

                try
                {
                    // When RequestXML is null or a node is missing, the exception is swallowed.
                    // Values read before the failing node keep what they got, and the rest stay
                    // empty, so an empty action falls to the default case.
                    action = RequestXML.SelectSingleNode("root/action").InnerText;
                    email = RequestXML.SelectSingleNode("root/email").InnerText;
                    password = RequestXML.SelectSingleNode("root/password").InnerText;
                    username = RequestXML.SelectSingleNode("root/username").InnerText;
                }
                catch { }

                this.email = email;
                this.username = username;

                switch (action)		//接口不同返回值不同
                {
                    case "reguser": RegUser(); break;
                    case "getinfo": UserInfo(); break;
                    default:
                        this.status = 1;
                        this.message = "参数非法，操作中止！";
                        break;
                }
            }

            // A getinfo request never reaches this line because UserInfo always ends the response
            // itself.
            Xmlwrite();
        }
        #endregion

        #region 公用方法

        /// <summary>
        /// 会员登录
        /// </summary>
        private void Login()
        {
            XmlDocument xmldoc = new XmlDocument();
            xmldoc = RequestXML;
            string password = string.Empty;
            string email = string.Empty;
            string savecookie = string.Empty;
            string md5password = string.Empty;

            try
            {
                password = Request.QueryString["password"];
                email = Request.QueryString["email"];
                savecookie = Request.QueryString["savecookie"];
                md5password = Request.QueryString["md5password"];
            }
            catch { }


            // savecookie maps 1 to 7 days, 2 to 30 days and 3 to 365 days; any other number maps
            // to 0. Non-numeric text makes int.Parse throw FormatException.
            int saveDays = 0;
            if (string.IsNullOrEmpty(savecookie)) savecookie = "0";
            switch (int.Parse(savecookie))
            {
                case 0: saveDays = 0; break;
                case 1: saveDays = 7; break;
                case 2: saveDays = 30; break;
                case 3: saveDays = 365; break;
                default: saveDays = 0; break;
            }

            // A non-empty md5password is matched directly against the stored password column;
            // otherwise the plain password goes through CheckLogin.
            if (!string.IsNullOrEmpty(md5password))
            {
                // Each value passes through SqlEncode, which doubles single quotes, before it is
                // joined into the query text.
                string sql = "select UserID,UserName,Password,State,Portrait from NT_User where Email='" + SqlEncode(email) + "' and password='" + SqlEncode(md5password) + "'";
                IDataReader rd = VelmeRia.DALProfile.DbHelper.ExecuteReader(CommandType.Text, sql, null);
                if (rd.Read())
                {
                    //未激活或被锁定的帐号同明文密码登录一样不给登录
                    Model.EnumLoginState state = new VelmeRia.BLL.User.User().CheckLogin(Convert.ToInt32(rd["UserID"]), md5password);
                    if (state != Model.EnumLoginState.OK)
                    {
                        this.status = 1;
                        // KILLED gets the locked-account message, and every other non-OK state
                        // gets the activation message.
                        this.message = state == Model.EnumLoginState.KILLED ? "对不起，您的帐号已经被系统锁定，如有疑问，请与管理员联系" : "邮件没有通过电子邮件激活";
                        rd.Close();
                        return;
                    }
                    // If the photo query fails, the error is swallowed and PortraitPath stays
                    // empty.
                    sql = "select FilePath from NT_Photo where PhotoID=" + rd["Portrait"];
                    string PortraitPath = "";
                    try { PortraitPath = Convert.ToString(VelmeRia.DALProfile.DbHelper.ExecuteScalar(CommandType.Text, sql, null)); }
                    catch { }
                    // The cookie carries the received hash as the password value.
                    VelmeRia.Web.UI.Page.UserPage.SetCookie(Convert.ToInt32(rd["userid"]), Convert.ToString(rd["UserName"]), md5password, PortraitPath, false);
                }
                else
                {
                    this.status = 1;
                    this.message = "Password error.";
                    rd.Close();
                    return;
                }
                // This is reached only after a matching row has set the cookie, because both
                // failure branches return early.
                this.status = 0;
                this.message = "Login Successed.";
                rd.Close();
            }
            else
            {
                // Only the email is quote-doubled here; the plain password is passed on unchanged.
                // On failure CheckLogin has already set the message.
                if (!CheckLogin(SqlEncode(email), password, saveDays))
                {
                    this.status = 1;
                }
                else
                {
                    this.status = 0;
                    this.message = "Login Successed.";
                }
            }
        }

        /// <summary>
        /// 用户登陆
        /// </summary>
        /// <param name="email">邮箱</param>
        /// <param name="password">密码</param>
        /// <param name="saveDays">保存天数</param>
        /// <returns></returns>
        private bool CheckLogin(string email, string password, int saveDays)
        {
            // A null or empty email or password fails with status 1 before any lookup is made.
            if (email == null || password == null || email == string.Empty || password == string.Empty)
            {
                this.status = 1;
                this.message = "登陆参数错误";
                return false;
            }
            int uid = 0;
            string uname = string.Empty;
            string portraitPath = string.Empty;

            VelmeRia.BLL.User.User Signin = new VelmeRia.BLL.User.User();
            // On OK, Login fills uid, uname and portraitPath through its out parameters for the
            // cookie.
            switch (Signin.Login(email, password, out uid, out uname, out portraitPath))
            {
                case Model.EnumLoginState.OK:
                    // The cookie stores the MD5 of the plain password, just as the md5password
                    // path stores the hash it received.
                    VelmeRia.Web.UI.Page.UserPage.SetCookie(uid, uname,
                        VelmeRia.Common.Input.MD5(password, false), portraitPath, false);
                    this.status = 0;
                    this.message = "登陆成功";
                    return true;
                case Model.EnumLoginState.UserEmailNotExists:
                    this.status = 1;
                    this.message = "邮件没有通过电子邮件激活";
                    return false;
                case Model.EnumLoginState.PassWordErr:
                    this.status = 1;
                    this.message = "用户名或密码错误";
                    return false;
                case Model.EnumLoginState.KILLED:
                    message = "对不起，您的帐号已经被系统锁定，如有疑问，请与管理员联系";
                    this.status = 1;
                    return false;
            }
            // Any login state not handled above falls through to the generic parameter-error
            // result.
            this.status = 1;
            this.message = "登陆参数错误";
            return false;
        }

        /// <summary>
        /// 界面登出
        /// </summary>
        private void Logout()
        {

            // An empty cookie named SnsUserToken is added to the response, and the logout is
            // reported as a success with status 0.
            HttpCookie userCookie = new HttpCookie("SnsUserToken");

            if (userCookie != null)
            {
                userCookie.Expires.AddMilliseconds(0.1);
                Response.Cookies.Add(userCookie);
            }
            this.status = 0;
            this.message = "Logout Successed.";

        }

        /// <summary>
        /// Builds its own reply from an inline template instead of using Xmlwrite's shape. It fills
        /// the template from the first user row matching the request's email or username, and it
        /// always ends the response.
        /// </summary>
        private void UserInfo()
        {
            XmlDocument xmldoc = new XmlDocument();
            // Template elements that are not filled below keep their empty values.
            xmldoc.LoadXml("<?xml version=\"1.0\" encoding=\"utf-8\" ?><root><appid>velmeria</appid><status>0</status><syskey /><body><username /><password /><email /><question /><answer /><savecookie /><gender /><qq /><msn /><telephone /><homepage /><userip /><truename /><nickname /><birthday /><userstatus /><province /><city /><address /><message /></body></root>");

            // The left outer join keeps users who have no Nt_userinfo row; those columns are then
            // DBNull, whose ToString is empty. If several rows match, only the first is used.
            string useremail = "select * from Nt_user a LEFT OUTER join  Nt_userinfo b on  b.userid=a.userid where a.email='" + SqlEncode(email) + "' or username='" + SqlEncode(username) + "'";

            DataTable dt = VelmeRia.DALProfile.DbHelper.ExecuteTable(CommandType.Text, useremail, null);

            // Xmlwrite ends the response here, so the reply built below is never written for a
            // missing user.
            if (dt.Rows.Count < 1)
            {
                this.status = 1;
                this.message = "所查询的用户不存在！";
                Xmlwrite();
            }
            else
            {
                DataRow dr = dt.NewRow();
                dr = dt.Rows[0];
                string uemail = Convert.ToString(dr["Email"]);

                try { xmldoc.DocumentElement.SelectSingleNode("body/email").InnerText = Convert.ToString(dr["Email"]); }
                catch { }
                // The gender code is swapped: Sex "1" gives "0", Sex "0" gives "1", and any other
                // value leaves the element empty. RegUser applies the matching swap to incoming
                // values.
                if (dr["Sex"].ToString() == "1")
                {
                    xmldoc.DocumentElement.SelectSingleNode("body/gender").InnerText = "0";
                }
                else if (dr["Sex"].ToString() == "0")
                {
                    xmldoc.DocumentElement.SelectSingleNode("body/gender").InnerText = "1";
                }
                try { xmldoc.DocumentElement.SelectSingleNode("body/homepage").InnerText = dr["website"].ToString(); }
                catch { }
                try { xmldoc.DocumentElement.SelectSingleNode("body/password").InnerText = dr["password"].ToString(); }
                catch { }
                try { xmldoc.DocumentElement.SelectSingleNode("body/qq").InnerText = dr["qq"].ToString(); }
                catch { }
                try { xmldoc.DocumentElement.SelectSingleNode("body/msn").InnerText = dr["msn"].ToString(); }
                catch { }
                try { xmldoc.DocumentElement.SelectSingleNode("body/telephone").InnerText = dr["Tel"].ToString(); }
                catch { }
                try { xmldoc.DocumentElement.SelectSingleNode("body/mobile").InnerText = dr["mobile"].ToString(); }
                catch { }
                try { xmldoc.DocumentElement.SelectSingleNode("body/address").InnerText = dr["Addr"].ToString(); }
                catch { }
                try
                {
                    // Both names are set in one try, so a failed province lookup also leaves city
                    // empty.
                    xmldoc.DocumentElement.SelectSingleNode("body/province").InnerText = getAreaName(Convert.ToInt32(dr["province"])).ToString();
                    xmldoc.DocumentElement.SelectSingleNode("body/city").InnerText = getAreaName(Convert.ToInt32(dr["city"])).ToString();
                }
                catch { }
                try { xmldoc.DocumentElement.SelectSingleNode("body/userip").InnerText = dr["LastLoginIP"].ToString(); }
                catch { }
                int userstatus = 0;
                // userstatus is 1 only when state reads exactly "1", and 0 otherwise.
                if (dr["state"].ToString() == "1")
                {
                    userstatus = 1;
                }
                xmldoc.DocumentElement.SelectSingleNode("body/userstatus").InnerText = userstatus.ToString();
                // truename and nickname both receive the username column.
                xmldoc.DocumentElement.SelectSingleNode("body/truename").InnerText = dr["username"].ToString();
                xmldoc.DocumentElement.SelectSingleNode("body/nickname").InnerText = dr["username"].ToString();
            }

            // Response.End stops Page_Load from writing Xmlwrite's document after this one.
            Response.Write(xmldoc.OuterXml);
            dt.Dispose();
            Response.End();
        }

        /// <summary>
        /// 用户注册
        /// </summary>
        private void RegUser()
        {
            XmlDocument xmldoc = new XmlDocument();
            xmldoc = UserXML;
            string score = "0";

            string username, email, password;
            string gender, province, city;
            try
            {
                // Any missing node sends the request to the catch and status 1. Username and email
                // are quote-doubled, while password, gender, province and city are only trimmed.
                username = SqlEncode(RequestXML.SelectSingleNode("root/username").InnerText).Trim();
                email = SqlEncode(RequestXML.SelectSingleNode("root/email").InnerText).Trim();
                password = RequestXML.SelectSingleNode("root/password").InnerText.Trim();
                gender = RequestXML.SelectSingleNode("root/gender").InnerText.Trim();
                province = RequestXML.SelectSingleNode("root/province").InnerText.Trim();
                city = RequestXML.SelectSingleNode("root/city").InnerText.Trim();
            }
            catch
            {
                this.status = 1;
                this.message = "参数非法，操作失败！";
                return;
            }
            // Incoming gender "0" becomes "1", and any other value becomes "0".
            if (gender == "0")
                gender = "1";
            else
                gender = "0";
            // An empty password is rejected here; empty username or email values are not checked
            // on this page.
            if (password == "")
            {
                this.status = 1;
                this.message = "参数非法，操作失败！";
                return;
            }
            VelmeRia.Model.EnumRegister ret;
            try
            {
                VelmeRia.Model.UserInfo userinfo = new Model.UserInfo();

                userinfo.Email = email;
                userinfo.Username = username;
                userinfo.Password = password;
                try
                {
                    // A failed area lookup leaves Province and City at their defaults. Both are in
                    // one try, so a failing province also skips city.
                    userinfo.Province = getAreaID(province);
                    userinfo.City = getAreaID(city);
                }
                catch { }
                VelmeRia.BLL.User.User register = new VelmeRia.BLL.User.User();
                ret = register.Register(userinfo);
            }
            catch
            {
                this.status = 1;
                this.message = "注册程序错误！";
                return;
            }
            // These are three separate checks followed by a catch-all. OK and USER_SENDEMAIL_OK
            // give status 0, USER_NAME_EXIST gives status 1, and any other result gives the
            // system-error message.
            if (ret == VelmeRia.Model.EnumRegister.OK)
            {
                this.status = 0;
                this.message = "注册成功！";
            }
            if (ret == VelmeRia.Model.EnumRegister.USER_NAME_EXIST)
            {
                this.status = 1;
                this.message = "该Email地址已注册过帐户";
            }
            if (ret == VelmeRia.Model.EnumRegister.USER_SENDEMAIL_OK)
            {
                this.status = 0;
                this.message = "你已经成功注册,请你稍后检查邮箱,如果没有收到帐号确认邮件,请与客服联系";
            }
            if (ret != VelmeRia.Model.EnumRegister.OK && ret != VelmeRia.Model.EnumRegister.USER_SENDEMAIL_OK && ret != Model.EnumRegister.USER_NAME_EXIST)
            {
                this.status = 1;
                this.message = "系统错误,请稍后再试";
            }
        }
        /// <summary>
        /// 载入配置文件
        /// </summary>
        private void setConfig()
        {
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.Load(Server.MapPath(ConfigPath));

            XmlElement rootElement = xmldoc.DocumentElement;
            Dictionary<string, string> rets = new Dictionary<string, string>();
            // Each Item element's first child supplies the key and its second child the value,
            // taken as InnerXml. A repeated key makes Dictionary.Add throw ArgumentException.
            XmlNodeList nodeList = rootElement.GetElementsByTagName("Item");

            for (int i = 0; i < nodeList.Count; i++)
            {
                rets.Add(nodeList[i].ChildNodes.Item(0).InnerXml, nodeList[i].ChildNodes.Item(1).InnerXml);
            }
            this.Config = rets;
        }

        /// <summary>
        /// 载入请求XML
        /// </summary>
        private void setRequestXML()
        {
            XmlTextReader xmlreader = null;
            try
            {
                xmlreader = new XmlTextReader(Request.InputStream);
                // With DTDs prohibited and no resolver, a body that contains a DTD fails to load,
                // and the catch turns that into a null RequestXML.
                xmlreader.DtdProcessing = DtdProcessing.Prohibit;
                xmlreader.XmlResolver = null;
                RequestXML = new XmlDocument();
                RequestXML.Load(xmlreader);
            }
            catch { RequestXML = null; }
            finally
            {
                // The reader is closed whether or not loading succeeded.
                if (null != xmlreader)
                {
                    xmlreader.Close();
                    xmlreader = null;
                }
            }
        }

        /// <summary>
        /// 转换字符
        /// </summary>
        /// <param name="sqlString"></param>
        /// <returns></returns>
        private string SqlEncode(string sqlString)
        {
            // Returns "" for null or empty input. Otherwise it copies each character and doubles
            // every single quote, so it's becomes it''s.
            string stmpstring = "";
            if (string.IsNullOrEmpty(sqlString))
            {
                return stmpstring;
            }

            for (int i = 0; i < sqlString.Length; i++)
                stmpstring += (sqlString[i] == '\'' ? "''" : sqlString[i] + "");

            return stmpstring;
        }

        /// <summary>
        /// 输出XML
        /// </summary>
        private void Xmlwrite()
        {
            // Writes an indented document straight to the response: root with appid, status,
            // needcookie, and body/message.
            XmlTextWriter xmlwriter = new XmlTextWriter(Response.Output);

            xmlwriter.Formatting = Formatting.Indented;
            xmlwriter.WriteStartDocument();
            xmlwriter.WriteStartElement("root");

            xmlwriter.WriteStartElement("appid");
            xmlwriter.WriteString(appid);
            xmlwriter.WriteEndElement();
            xmlwriter.WriteStartElement("status");
            xmlwriter.WriteString(status.ToString());
            xmlwriter.WriteEndElement();
            xmlwriter.WriteStartElement("needcookie");
            // needcookie is "1" only when the query value is exactly "1", and "0" otherwise.
            xmlwriter.WriteString("1" == Request.QueryString["needcookie"] ? "1" : "0");
            xmlwriter.WriteEndElement();

            xmlwriter.WriteStartElement("body");
            xmlwriter.WriteStartElement("message");
            xmlwriter.WriteString(message);
            xmlwriter.WriteEndElement();
            xmlwriter.WriteEndElement();

            xmlwriter.WriteEndElement();
            xmlwriter.WriteEndDocument();
            // Response.End ends the request, so code after any call to this method does not run.
            Response.End();
        }

        /// <summary>
        /// 获取地区ID
        /// </summary>
        /// <param name="areaname"></param>
        /// <returns></returns>
        private int getAreaID(string areaname)
        {
            // A new Dict object is created for each lookup.
            VelmeRia.BLL.User.Dict dict = new VelmeRia.BLL.User.Dict();
            return dict.GetAreaID(areaname);
        }

        /// <summary>
        /// 根据ID取得地区名称
        /// </summary>
        /// <param name="areaid"></param>
        /// <returns></returns>
        private string getAreaName(int areaid)
        {
            VelmeRia.BLL.User.Dict dict = new VelmeRia.BLL.User.Dict();
            return dict.GetAreaName(areaid);
        }

        /// <summary>
        /// 合法性验证
        /// </summary>
        /// <returns></returns>
        private bool Check()
        {
            // Passes only when the caller's address text equals the address that DNS gives for the
            // host of the configured URL.
            UriBuilder mydata = new UriBuilder(Config["URL"]);
            if (System.Web.HttpContext.Current.Request.UserHostAddress == getIP(mydata.Host))
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// 根据Host获取IP
        /// </summary>
        /// <param name="host"></param>
        /// <returns></returns>
        private string getIP(string host)
        {
            IPHostEntry http = Dns.GetHostEntry(host);
            // Only the first resolved address is compared, so for a host with several addresses
            // just one of them can match. An empty address list throws IndexOutOfRangeException.
            return http.AddressList[0].ToString();
        }

        /// <summary>
        /// 系统可用性
        /// </summary>
        /// <returns></returns>
        private bool Enable()
        {
            // bool.Parse accepts "true" or "false" in any letter case and throws FormatException
            // for any other text.
            if (bool.Parse(Config["ENABLED"]))
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// 验证系统可符性
        /// </summary>
        /// <returns></returns>
        private bool Available()
        {
            // && stops at the first false result, so the DNS check always runs first and ENABLED
            // is read only after it passes.
            if (Check() && Enable())
                return true;
            else
                return false;
        }

        #endregion
    }
}
