using System;
using System.Xml;

namespace VelmeRia.Config
{
    /// <summary>
    /// 通知信设置, 读自 ~/config/emailset.config (管理页 EmailSet 改写该文件后调用 Reload)
    /// </summary>
    public static class emailsetConfig
    {
        private const string ConfigPath = "~/config/emailset.config";

        private static string _letter;

        /// <summary>
        /// 通知信模板
        /// </summary>
        public static string letter
        {
            get
            {
                if (_letter == null) Reload();
                return _letter;
            }
        }

        /// <summary>
        /// 重新读取 emailset.config
        /// </summary>
        public static void Reload()
        {
            XmlNode n = Settings.Load(ConfigPath).SelectSingleNode("emailset/letter");
            _letter = n == null ? "" : n.InnerText;
        }
    }
}
