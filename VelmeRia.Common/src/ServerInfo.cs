using System;
using System.IO;
using System.Web.Hosting;

namespace VelmeRia.Common
{
    /// <summary>
    /// 服务器信息
    /// </summary>
    public static class ServerInfo
    {
        /// <summary>
        /// 网站根目录的物理路径, 末尾不带分隔符; 不在 Web 宿主中时为应用程序目录
        /// </summary>
        public static string GetRootPath()
        {
            string root = AppDomain.CurrentDomain.GetData(".appPath") != null ? HostingEnvironment.ApplicationPhysicalPath : AppDomain.CurrentDomain.BaseDirectory;
            return root.TrimEnd('/', '\\');
        }

        /// <summary>
        /// 把相对网站根的路径 ("~/a/b", "/a/b", "a/b") 转成物理路径
        /// </summary>
        internal static string MapPath(string path)
        {
            string rel = path.TrimStart('~').TrimStart('/', '\\').Replace('\\', '/').Replace('/', Path.DirectorySeparatorChar);
            return Path.Combine(GetRootPath(), rel);
        }
    }
}
