using System;

namespace VelmeRia.Config
{
    /// <summary>
    /// 站点界面设置, 读自 web.config 的 appSettings (管理页 SysKeyWord 也改写其中的 RegSwitch)
    /// </summary>
    public static class UiConfig
    {
        /// <summary>
        /// 数据访问层程序集名 (也是其命名空间前缀)
        /// </summary>
        public static string WebDAL
        {
            get { return Settings.App("WebDAL", "VelmeRia.DALSQLServer"); }
        }

        /// <summary>
        /// 网站名称
        /// </summary>
        public static string SiteName
        {
            get { return Settings.App("SiteName", ""); }
        }

        /// <summary>
        /// 网站域名 (不含 http://)
        /// </summary>
        public static string Domain
        {
            get { return Settings.App("Domain", ""); }
        }

        /// <summary>
        /// 网站根地址 (含 http://, 末尾不带 /)
        /// </summary>
        public static string RootUrl
        {
            get { return Settings.App("RootUrl", ""); }
        }

        /// <summary>
        /// Cookie 所属域, 空则为当前主机
        /// </summary>
        public static string CookieDomain
        {
            get { return Settings.App("CookieDomain", ""); }
        }

        /// <summary>
        /// 虚拟货币名称
        /// </summary>
        public static string gName
        {
            get { return Settings.App("gName", ""); }
        }

        /// <summary>
        /// 皮肤目录名 (/images/{SkinStyle}/, /css/skin/{SkinStyle}/)
        /// </summary>
        public static string SkinStyle
        {
            get { return Settings.App("SkinStyle", "default"); }
        }

        /// <summary>
        /// 心情日记类型, 逗号分隔
        /// </summary>
        public static string MiniType
        {
            get { return Settings.App("MiniType", ""); }
        }

        /// <summary>
        /// 没有头像的会员可查看的照片数
        /// </summary>
        public static int PhotoNum
        {
            get { return int.Parse(Settings.App("PhotoNum", "10")); }
        }

        /// <summary>
        /// 会员注册开关, "0" 为关闭
        /// </summary>
        public static string RegSwitch
        {
            get { return Settings.App("RegSwitch", "1"); }
        }

        /// <summary>
        /// 人才频道开关, "1" 为开启
        /// </summary>
        public static string HrSwitch
        {
            get { return Settings.App("HrSwitch", "0"); }
        }

        /// <summary>
        /// 人才频道菜单服务地址
        /// </summary>
        public static string HrPassPortURL
        {
            get { return Settings.App("HrPassPortURL", ""); }
        }

        /// <summary>
        /// 新会员的默认好友 (登录 Email)
        /// </summary>
        public static string defaultfriend
        {
            get { return Settings.App("defaultfriend", ""); }
        }
    }
}
