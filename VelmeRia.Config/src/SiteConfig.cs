using System;

namespace VelmeRia.Config
{
    /// <summary>
    /// 站点地址设置, 读自 web.config 的 appSettings
    /// </summary>
    public static class SiteConfig
    {
        /// <summary>
        /// 网站域名 (不含 http://); 未设置时同 UiConfig.Domain
        /// </summary>
        public static string SiteDomain
        {
            get { return Settings.App("SiteDomain", UiConfig.Domain); }
        }
    }
}
