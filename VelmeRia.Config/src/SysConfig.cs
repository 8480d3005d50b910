/*
 * Reads the filter keywords and the forbidden user names from system.config and exposes each as
 * one '|'-joined string. Load fills both strings together on the first access to either property.
 * Reload reruns Load, so both strings are refreshed whatever its argument.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace VelmeRia.Config
{
    /// <summary>
    /// 过滤设置, 读自 ~/config/system.config (管理页 SysKeyWord 改写该文件后调用 Reload)
    /// </summary>
    public static class SysConfig
    {
        private const string ConfigPath = "~/config/system.config";

        private static string _keyWord;
        private static string _userName;

        private static void Load()
        {
            XmlDocument doc = Settings.Load(ConfigPath);
            _keyWord = Join(doc, "system/filter/keyword");
            _userName = Join(doc, "system/forbid/username");
        }

        private static string Join(XmlDocument doc, string xpath)
        {
            List<string> list = new List<string>();
            foreach (XmlNode n in doc.SelectNodes(xpath))
                list.Add(n.InnerText);
            // Each matching element's text becomes one entry, in document order, so keywords a and
            // b give "a|b". With no elements the result is "" rather than null, so Load is not
            // repeated.
            return string.Join("|", list.ToArray());
        }

        /// <summary>
        /// 过滤关键字, 以 | 分隔
        /// </summary>
        public static string KeyWord
        {
            get
            {
                if (_keyWord == null) Load();
                return _keyWord;
            }
        }

        /// <summary>
        /// 注册禁用的用户名, 以 | 分隔
        /// </summary>
        public static string UserName
        {
            get
            {
                if (_userName == null) Load();
                return _userName;
            }
        }

        /// <summary>
        /// 重新读取 system.config (false: 改了关键字, true: 改了禁用用户名; 两者都会重读)
        /// </summary>
        public static void Reload(bool userName)
        {
            Load();
        }
    }
}
