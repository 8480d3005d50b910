/*
 * Caches SMTP settings, mail templates and a domain-to-webmail table read from email.config. Every
 * public property goes through Current, which parses the file on first use and keeps the result in
 * one shared Data object. Reload replaces that object with a fresh parse, so later reads see the
 * edited values. GetEmailLoginUrl looks up an address's domain in the webmail table and builds a
 * fallback URL when the domain is missing.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace VelmeRia.Config
{
    /// <summary>
    /// 邮件设置, 读自 ~/config/email.config (管理页 SysSmtp / SysEmail 改写该文件后调用 Reload)
    /// </summary>
    public static class EmailConfig
    {
        private const string ConfigPath = "~/config/email.config";

        private class Data
        {
            public string host, from, username, password, register, invite, retrieve;
            public int port;
            public bool enablessl;
            public Dictionary<string, string> webmail;
        }

        /// <summary>
        /// This is null until the first read. Current and Reload are the only writers, and each
        /// assigns a complete Data object built by Read.
        /// </summary>
        private static Data data;

        private static Data Current
        {
            get
            {
                if (data == null) data = Read();
                return data;
            }
        }

        private static Data Read()
        {
            XmlElement root = Settings.Load(ConfigPath).DocumentElement;
            XmlNode p = root.SelectSingleNode("setting/parameter");
            Data d = new Data();
            d.host = Settings.Attr(p, "host", "");
            // A missing port attribute means port 25. A value that is present but not numeric
            // makes int.Parse throw, so the whole read fails.
            d.port = int.Parse(Settings.Attr(p, "port", "25"));
            d.from = Settings.Attr(p, "from", "");
            d.username = Settings.Attr(p, "username", "");
            d.password = Settings.Attr(p, "password", "");
            // Only the text "true", in any letter case, turns SSL on. Any other value, or no
            // attribute at all, leaves it off.
            d.enablessl = Settings.Attr(p, "enablessl", "false").ToLower() == "true";
            d.register = Text(root, "matter/register");
            d.invite = Text(root, "matter/invite");
            d.retrieve = Text(root, "matter/retrievepwd");
            d.webmail = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            // Domains are compared case-insensitively. A repeated domain keeps the last url
            // listed, and an item with no domain attribute is stored under the empty key.
            foreach (XmlNode n in root.SelectNodes("webmail/item"))
                d.webmail[Settings.Attr(n, "domain", "")] = Settings.Attr(n, "url", "");
            return d;
        }

        private static string Text(XmlNode root, string xpath)
        {
            XmlNode n = root.SelectSingleNode(xpath);
            return n == null ? "" : n.InnerText;
        }

        /// <summary>
        /// 重新读取 email.config
        /// </summary>
        public static void Reload()
        {
            data = Read();
        }

        /// <summary>
        /// SMTP 服务器
        /// </summary>
        public static string host { get { return Current.host; } }

        /// <summary>
        /// SMTP 端口
        /// </summary>
        public static int port { get { return Current.port; } }

        /// <summary>
        /// 发件人地址
        /// </summary>
        public static string from { get { return Current.from; } }

        /// <summary>
        /// SMTP 登录名
        /// </summary>
        public static string username { get { return Current.username; } }

        /// <summary>
        /// SMTP 密码
        /// </summary>
        public static string password { get { return Current.password; } }

        /// <summary>
        /// 是否使用 SSL
        /// </summary>
        public static bool enablessl { get { return Current.enablessl; } }

        /// <summary>
        /// 注册验证邮件模板
        /// </summary>
        public static string register { get { return Current.register; } }

        /// <summary>
        /// 邀请好友邮件模板
        /// </summary>
        public static string invite { get { return Current.invite; } }

        /// <summary>
        /// 找回密码邮件模板 (元素 retrievepwd)
        /// </summary>
        public static string retrieve { get { return Current.retrieve; } }

        /// <summary>
        /// 邮箱地址所在域的网页邮箱登录地址: email.config 的 webmail 列表中有则取之, 否则为 http://mail.域名
        /// </summary>
        public static string GetEmailLoginUrl(string email)
        {
            string domain = email == null ? "" : email.Substring(email.IndexOf('@') + 1).Trim();
            string url;
            if (Current.webmail.TryGetValue(domain, out url)) return url;
            return "http://mail." + domain;
        }
    }
}
