using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Web;
using System.Xml;

using VelmeRia.Config;

namespace VelmeRia.Common
{
    /// <summary>
    /// 公共方法: 客户端 IP, 文件, 关键字, 时间与金额显示
    /// </summary>
    public static class Public
    {
        private static readonly Random random = new Random();

        /// <summary>
        /// 当前请求的客户端 IP, 没有请求时为空串
        /// </summary>
        public static string GetClientIP()
        {
            HttpContext context = HttpContext.Current;
            if (context == null) return "";
            return context.Request.UserHostAddress ?? "";
        }

        /// <summary>
        /// 删除文件 (不存在则不做什么)
        /// </summary>
        public static void DelFile(string path)
        {
            if (File.Exists(path)) File.Delete(path);
        }

        /// <summary>
        /// 删除相册照片的各尺寸缩略图 (PicConfig.Photo), deleteOriginal 为 true 时连同原图 (PicConfig.PhotoRoot)
        /// </summary>
        public static void DelFile(string fileName, bool deleteOriginal)
        {
            foreach (PicConfigInfo info in PicConfig.Photo.Values)
                DelFile(Path.Combine(ServerInfo.MapPath(info.Directory), fileName));
            if (deleteOriginal)
                DelFile(Path.Combine(ServerInfo.MapPath(PicConfig.PhotoRoot), fileName));
        }

        /// <summary>
        /// 删除目录及其内容 (不存在则不做什么)
        /// </summary>
        public static void DelDir(string path)
        {
            if (Directory.Exists(path)) Directory.Delete(path, true);
        }

        /// <summary>
        /// 在文本中找过滤关键字, 返回找到的第一个, 没有则为空串
        /// </summary>
        /// <param name="text">文本</param>
        /// <param name="keyword">true: 过滤关键字 (SysConfig.KeyWord); false: 注册禁用用户名 (SysConfig.UserName)</param>
        public static string CheckKey(string text, bool keyword)
        {
            if (string.IsNullOrEmpty(text)) return "";
            string list = keyword ? SysConfig.KeyWord : SysConfig.UserName;
            foreach (string word in list.Split('|'))
            {
                if (word != "" && text.IndexOf(word, StringComparison.Ordinal) > -1) return word;
            }
            return "";
        }

        /// <summary>
        /// 昵称是否包含过滤关键字
        /// </summary>
        public static bool WordsIScn(string name)
        {
            return CheckKey(name, true) != "";
        }

        /// <summary>
        /// 相对时间: 刚刚, n分钟前, n小时前, n天前; 一个月以前显示日期
        /// </summary>
        public static string getTimeSpan(DateTime time)
        {
            TimeSpan span = DateTime.Now - time;
            if (span.TotalMinutes < 1) return "刚刚";
            if (span.TotalHours < 1) return (int)span.TotalMinutes + "分钟前";
            if (span.TotalDays < 1) return (int)span.TotalHours + "小时前";
            if (span.TotalDays < 30) return (int)span.TotalDays + "天前";
            return time.ToString("yyyy-MM-dd");
        }

        /// <summary>
        /// 相对时间 (带时刻): 一天内同 getTimeSpan, 之后为 昨天/前天 HH:mm, 再早为 MM月dd日 HH:mm
        /// </summary>
        public static string getTimeEXSpan(DateTime time)
        {
            TimeSpan span = DateTime.Now - time;
            if (span.TotalDays < 1) return getTimeSpan(time);
            int days = (DateTime.Today - time.Date).Days;
            if (days == 1) return "昨天 " + time.ToString("HH:mm");
            if (days == 2) return "前天 " + time.ToString("HH:mm");
            return time.ToString("MM月dd日 HH:mm");
        }

        /// <summary>
        /// 距今的天数
        /// </summary>
        public static string getDaySpan(DateTime time)
        {
            return (DateTime.Today - time.Date).Days.ToString();
        }

        /// <summary>
        /// 金额显示, 如 ¥4,000
        /// </summary>
        public static string ParseMoney(int money)
        {
            return "¥" + money.ToString("N0", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 新文件名 (不含扩展名): 时间到毫秒加 4 位随机数
        /// </summary>
        public static string newFileName()
        {
            int r;
            lock (random)
            {
                r = random.Next(10000);
            }
            return DateTime.Now.ToString("yyyyMMddHHmmssfff") + r.ToString("0000");
        }

        /// <summary>
        /// 文件扩展名 (小写, 不含点), 没有则为空串
        /// </summary>
        public static string getFileExtName(string fileName)
        {
            if (fileName == null) return "";
            int i = fileName.LastIndexOf('.');
            if (i < 0 || i < fileName.LastIndexOfAny(new char[] { '/', '\\' })) return "";
            return fileName.Substring(i + 1).ToLower();
        }

        /// <summary>
        /// 读取文本文件 (物理路径), 不存在则为空串
        /// </summary>
        public static string GetTextFileContent(string path)
        {
            return File.Exists(path) ? File.ReadAllText(path, Encoding.UTF8) : "";
        }

        /// <summary>
        /// 读取空间模板 (相对网站根的路径), 不存在则为空串
        /// </summary>
        public static string getTempleContent(string templatePath)
        {
            return GetTextFileContent(ServerInfo.MapPath(templatePath));
        }

        /// <summary>
        /// 会员 XML 设置文件 (相对网站根的路径) 中的一个节点:
        /// mode 0 把 value 写入节点 (文件或节点不存在则建立) 并返回 value;
        /// mode 1 读出节点的值, 文件或节点不存在时返回 value
        /// </summary>
        public static string getXML(string xmlPath, string node, string value, int mode)
        {
            string path = ServerInfo.MapPath(xmlPath);
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            if (File.Exists(path))
                doc.Load(path);
            else if (mode == 1)
                return value;
            else
                doc.AppendChild(doc.CreateElement("root"));

            XmlNode n = doc.DocumentElement.SelectSingleNode(node);
            if (mode == 1) return n == null ? value : n.InnerText;

            if (n == null) n = doc.DocumentElement.AppendChild(doc.CreateElement(node));
            n.InnerText = value;
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            doc.Save(path);
            return value;
        }

        /// <summary>
        /// 是否为日期 (空串不是)
        /// </summary>
        public static bool IsDateOrNull(string str)
        {
            return Input.IsDate(str);
        }
    }
}
