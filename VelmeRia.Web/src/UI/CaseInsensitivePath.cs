/*
 * Lets requests whose path case differs from the files on disk still reach the right page. At the
 * start of each request whose physical file does not exist, the request path is resolved segment
 * by segment, ignoring case, and the request is rewritten to the real path with its query string
 * kept. Results are cached per path in a static dictionary shared by all requests, including
 * failed lookups stored as "".
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Web;

namespace VelmeRia.Web.UI
{
    /// <summary>
    /// 页面与链接里的路径大小写不一 (/User/..., headAlbum.aspx), 站点原在不区分大小写的文件系统上运行;
    /// 在区分大小写的文件系统上, 找不到的路径按不区分大小写逐段查找后改写 (web.config 中注册)
    /// </summary>
    public class CaseInsensitivePath : IHttpModule
    {
        /// <summary>
        /// Keys compare case-insensitively, so "/User/X.aspx" and "/user/x.aspx" share one entry. A
        /// stored "" means no match and spares the next request the directory scan.
        /// </summary>
        private static readonly ConcurrentDictionary<string, string> found = new ConcurrentDictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public void Init(HttpApplication app)
        {
            app.BeginRequest += delegate(object sender, EventArgs e)
            {
                HttpContext ctx = ((HttpApplication)sender).Context;
                string path = ctx.Request.Path;
                // File.Exists is false for directories, so directory requests also go through the
                // lookup.
                if (File.Exists(ctx.Request.PhysicalPath)) return;
                string real = found.GetOrAdd(path, Find);
                if (real != "") ctx.RewritePath(real, "", ctx.Request.Url.Query.TrimStart('?'));
            };
        }

        /// <summary>
        /// 逐段按不区分大小写匹配; 找不到时返回 ""
        /// </summary>
        private static string Find(string path)
        {
            string dir = HttpRuntime.AppDomainAppPath;
            string virt = "";
            string[] parts = path.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string part in parts)
            {
                string match = null;
                if (!Directory.Exists(dir)) return "";
                foreach (string entry in Directory.GetFileSystemEntries(dir))
                {
                    if (string.Equals(Path.GetFileName(entry), part, StringComparison.OrdinalIgnoreCase)) { match = entry; break; }
                }
                // nginx 的 fastcgi_index 给目录请求加上 default.aspx: 该目录没有时改找其他默认页
                if (match == null && part == parts[parts.Length - 1] && string.Equals(part, "default.aspx", StringComparison.OrdinalIgnoreCase)) break;
                // Any unmatched segment other than a trailing default.aspx fails the whole lookup.
                // For example, "/User/headAlbum.aspx" with "user/HeadAlbum.aspx" on disk becomes
                // "/user/HeadAlbum.aspx".
                if (match == null) return "";
                dir = match;
                virt += "/" + Path.GetFileName(match);
            }
            // 目录: 与 nginx 的 index 设置相同的默认页
            foreach (string page in new string[] { "default.aspx", "index.aspx", "index.html" })
            {
                // If the resolved path is a directory, the first existing default page is
                // appended. For example, "/photo/default.aspx" in a folder holding only index.aspx
                // becomes "/photo/index.aspx".
                if (Directory.Exists(dir) && File.Exists(Path.Combine(dir, page))) return virt + "/" + page;
            }
            return virt;
        }

        public void Dispose()
        {
        }
    }
}
