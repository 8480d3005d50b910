/*
 * Sends account events to one configured remote endpoint as XML over HTTP POST. Settings come from
 * an XML file loaded on first use of the Config property and kept for the life of the instance.
 * RegUser, Login, Logout and UpdateUser each flatten their arguments into name/value pairs and
 * pass them to Send. Send builds a root element with appid and action first, posts it, and reports
 * success only when the reply's status text is 0. The public methods discard that result, and none
 * of them calls Enabled.
 */
namespace VelmeRia.API.Interface
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;
    using System.Text;
    using System.Web;
    using System.Xml;

    /// <summary>
    /// 账号同步客户端: 把本站的注册、登录、退出、改密码以 XML 发给合作站点的 pdo 接收页
    /// (对方的 /API/pdoservice.aspx). 开关、本站 APPID 与对方地址在 /passport/config/passport.config.
    /// 请求: POST &lt;root&gt;&lt;appid/&gt;&lt;action/&gt;字段…&lt;/root&gt;; 应答: &lt;root&gt;&lt;status&gt;0 成功&lt;/status&gt;&lt;body&gt;&lt;message/&gt;&lt;/body&gt;&lt;/root&gt;
    /// </summary>
    public class PDOAction
    {
        /// <summary>
        /// 通行证配置文件 (与 passport/_interface 同一文件)
        /// </summary>
        public const string ConfigPath = "/passport/config/passport.config";

        /// <summary>
        /// Null means not loaded yet; an empty dictionary means the file was absent, and it is
        /// still cached.
        /// </summary>
        private Dictionary<string, string> config;

        /// <summary>
        /// 读 passport.config 的 Item (第一个子元素为键, 第二个为值); 文件不存在时为空
        /// </summary>
        internal static Dictionary<string, string> ReadConfig()
        {
            Dictionary<string, string> rets = new Dictionary<string, string>();
            // The path is resolved through the current request context, so this needs an active
            // HTTP request.
            string file = HttpContext.Current.Server.MapPath(ConfigPath);
            if (!File.Exists(file))
                return rets;
            XmlDocument xmldoc = new XmlDocument();
            // A null resolver stops the loader from fetching external DTDs or entities named in
            // the file.
            xmldoc.XmlResolver = null;
            xmldoc.Load(file);
            // Each Item needs at least two child nodes. For example,
            // <Item><k>ENABLED</k><v>true</v></Item> maps ENABLED to true. InnerXml keeps markup
            // escaped, so a value written a&amp;b is stored as a&amp;b, and a later Item with the
            // same key overwrites an earlier one.
            foreach (XmlNode item in xmldoc.DocumentElement.GetElementsByTagName("Item"))
                rets[item.ChildNodes.Item(0).InnerXml] = item.ChildNodes.Item(1).InnerXml;
            return rets;
        }

        private Dictionary<string, string> Config
        {
            get
            {
                if (config == null)
                    config = ReadConfig();
                return config;
            }
        }

        /// <summary>
        /// 是否开启同步 (ENABLED; 没有配置时关闭)
        /// </summary>
        public bool Enabled()
        {
            string enabled;
            // All three conditions must hold: ENABLED, trimmed and lowercased, equals true (so "
            // True " passes), and URL exists and is non-empty; ENABLED set to yes, or a missing
            // URL, gives false.
            return Config.TryGetValue("ENABLED", out enabled) && enabled.Trim().ToLower() == "true"
                && Config.ContainsKey("URL") && Config["URL"] != "";
        }

        /// <summary>
        /// 注册 (参数名同 passport/config/user.xml 的资料项)
        /// </summary>
        public void RegUser(string nickname, string password, int score, int money, string gender, string email, string qq,
            string question, string answer, string username, string msn, string telephone, string homepage, string userip,
            int userstatus, bool savecookie, string birthday)
        {
            // Numbers become decimal text and savecookie becomes "1" or "0"; the order of the
            // pairs fixes the order of the child elements in the request.
            Send("reguser", "nickname", nickname, "password", password, "score", score.ToString(), "money", money.ToString(),
                "gender", gender, "email", email, "qq", qq, "question", question, "answer", answer, "username", username,
                "msn", msn, "telephone", telephone, "homepage", homepage, "userip", userip,
                "userstatus", userstatus.ToString(), "savecookie", savecookie ? "1" : "0", "birthday", birthday);
        }

        /// <summary>
        /// 登录
        /// </summary>
        public void Login(string email, string password, int savecookie)
        {
            // Sends three fields after appid and action; the int savecookie goes as its decimal
            // text.
            Send("login", "email", email, "password", password, "savecookie", savecookie.ToString());
        }

        /// <summary>
        /// 退出
        /// </summary>
        public void Logout(string email)
        {
            // Only email is sent; the logout request carries no password.
            Send("logout", "email", email);
        }

        /// <summary>
        /// 修改资料 (改密码)
        /// </summary>
        public void UpdateUser(string nickname, string password, string question, string email, string answer,
            string username, string qq, string msn, string gender)
        {
            // Every field is sent each time, including unchanged ones; null arguments become empty
            // elements through Add.
            Send("updateuser", "nickname", nickname, "password", password, "question", question, "email", email,
                "answer", answer, "username", username, "qq", qq, "msn", msn, "gender", gender);
        }

        /// <summary>
        /// 发送一个动作 (fields 为 名, 值, 名, 值…); 对方不可达时只返回 false, 不影响本站操作
        /// </summary>
        private bool Send(string action, params string[] fields)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("root");
            doc.AppendChild(root);
            // A missing APPID is sent as an empty element rather than skipped, so the order stays
            // appid, action, then fields.
            Add(root, "appid", Config.ContainsKey("APPID") ? Config["APPID"] : "");
            Add(root, "action", action);
            // Reads fields in pairs; the i + 1 < Length test drops a trailing name that has no
            // value, so five entries give two pairs and the fifth is ignored.
            for (int i = 0; i + 1 < fields.Length; i += 2)
                Add(root, fields[i], fields[i + 1]);
            // UTF8Encoding(false) writes no byte-order mark, so the body starts directly with
            // <root>, matching the utf-8 charset in the content type.
            byte[] data = new UTF8Encoding(false).GetBytes(doc.OuterXml);
            try
            {
                // Indexing URL throws KeyNotFoundException when the key is missing, and the
                // catches below do not handle it; Enabled returning true guarantees the key
                // exists.
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Config["URL"]);
                request.Method = "POST";
                request.ContentType = "text/xml; charset=utf-8";
                // The 5000 ms limit covers GetRequestStream and GetResponse; when it expires a
                // WebException is raised, which becomes false.
                request.Timeout = 5000;
                // ContentLength must equal the number of bytes written next.
                request.ContentLength = data.Length;
                using (Stream s = request.GetRequestStream())
                    s.Write(data, 0, data.Length);
                // GetResponse also throws WebException for HTTP error statuses, so a 500 reply
                // ends as false too.
                using (WebResponse response = request.GetResponse())
                {
                    XmlDocument ret = new XmlDocument();
                    ret.XmlResolver = null;
                    ret.Load(response.GetResponseStream());
                    XmlNode status = ret.SelectSingleNode("root/status");
                    // Success needs a status element directly under root whose text is exactly
                    // "0"; " 0" or a missing element gives false.
                    return status != null && status.InnerText == "0";
                }
            }
            catch (WebException)
            {
                // Network failures, timeouts and HTTP error statuses end here; other exception
                // types still propagate to the caller.
                return false;
            }
            catch (XmlException)
            {
                // A reply that is not well-formed XML ends here as false.
                return false;
            }
        }

        private static void Add(XmlElement root, string name, string value)
        {
            XmlElement e = root.OwnerDocument.CreateElement(name);
            // InnerText escapes markup when the document is serialised, so a value a<b is sent as
            // a&lt;b.
            e.InnerText = value ?? "";
            root.AppendChild(e);
        }
    }
}
