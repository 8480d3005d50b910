using System;
using System.Configuration;
using System.IO;
using System.Web.Hosting;
using System.Xml;

namespace VelmeRia.Config
{
    /// <summary>
    /// 配置读取辅助: web.config 的 appSettings 与站点 ~/config/ 下的 XML 文件
    /// </summary>
    internal static class Settings
    {
        /// <summary>
        /// 读取 appSettings 的一个键, 没有时返回默认值
        /// </summary>
        public static string App(string key, string def)
        {
            string v = ConfigurationManager.AppSettings[key];
            return v == null ? def : v;
        }

        /// <summary>
        /// 读取 appSettings 的一个必填键, 没有时抛出配置错误
        /// </summary>
        public static string AppRequired(string key)
        {
            string v = ConfigurationManager.AppSettings[key];
            if (string.IsNullOrEmpty(v))
                throw new ConfigurationErrorsException("web.config appSettings 缺少键: " + key);
            return v;
        }

        /// <summary>
        /// 把 "~/..." 虚拟路径转成物理路径; 不在 Web 宿主中时以应用程序目录为根
        /// (宿主判断看 ASP.NET 写入应用域的 ".appPath": Mono 上一碰 HostingEnvironment 就换掉配置系统, 宿主外的 app.config 随之失效)
        /// </summary>
        public static string MapPath(string virtualPath)
        {
            if (AppDomain.CurrentDomain.GetData(".appPath") != null)
                return HostingEnvironment.MapPath(virtualPath);
            string rel = virtualPath.TrimStart('~').TrimStart('/', '\\').Replace('/', Path.DirectorySeparatorChar);
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, rel);
        }

        /// <summary>
        /// 载入 ~/config/ 下的配置文件 (不解析外部实体)
        /// </summary>
        public static XmlDocument Load(string virtualPath)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(MapPath(virtualPath));
            return doc;
        }

        /// <summary>
        /// 元素的属性值, 元素或属性不存在时返回默认值
        /// </summary>
        public static string Attr(XmlNode node, string name, string def)
        {
            if (node == null || node.Attributes == null || node.Attributes[name] == null) return def;
            return node.Attributes[name].Value;
        }
    }
}
