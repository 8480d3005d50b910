using System;
using System.Configuration;

namespace VelmeRia.Config
{
    /// <summary>
    /// 数据库设置
    /// </summary>
    public static class DBConfig
    {
        /// <summary>
        /// SQL Server 连接字符串: web.config 的 connectionStrings["CnString"], 没有时取 appSettings["CnString"]
        /// </summary>
        public static string CnString
        {
            get
            {
                ConnectionStringSettings cs = ConfigurationManager.ConnectionStrings["CnString"];
                if (cs != null) return cs.ConnectionString;
                return Settings.AppRequired("CnString");
            }
        }
    }
}
