/*
 * Reads picture storage settings from pic.config: a server, a root and a list of sizes for
 * portraits and for photos, plus a prefix for blog images. PicConfigInfo carries one size's
 * directory and bounds, which Thumbnail uses when it resizes. All public properties share one Data
 * object that Current parses lazily on first access. No reload exists, so the file is read only
 * once per process.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace VelmeRia.Config
{
    /// <summary>
    /// 一种图片尺寸的设置
    /// </summary>
    public class PicConfigInfo
    {
        /// <summary>
        /// 该尺寸图片所在目录 (相对网站根, 或 http 地址)
        /// </summary>
        public string Directory;

        /// <summary>
        /// 缩略图最大宽度 (像素)
        /// </summary>
        public int Width;

        /// <summary>
        /// 缩略图最大高度 (像素)
        /// </summary>
        public int Height;
    }

    /// <summary>
    /// 图片存储设置, 读自 ~/config/pic.config
    /// </summary>
    public static class PicConfig
    {
        private const string ConfigPath = "~/config/pic.config";

        private class Data
        {
            public string ProtraitServer, ProtraitRoot, PhotoServer, PhotoRoot, BlogOrigDir;
            public Dictionary<string, PicConfigInfo> Portrait, Photo;
        }

        private static Data data;

        private static Data Current
        {
            get
            {
                // Read runs only on the first property access. Later edits to the file are not
                // seen.
                if (data == null) data = Read();
                return data;
            }
        }

        private static Data Read()
        {
            XmlDocument doc = Settings.Load(ConfigPath);
            XmlNode portrait = doc.SelectSingleNode("pic/portrait");
            XmlNode photo = doc.SelectSingleNode("pic/photo");
            Data d = new Data();
            // When the server attribute or the whole portrait element is missing, the server
            // defaults to "~". Attr returns the default for a null node, so a missing section
            // yields defaults rather than an error.
            d.ProtraitServer = Settings.Attr(portrait, "server", "~");
            d.ProtraitRoot = Settings.Attr(portrait, "root", "");
            // A missing portrait element gives an empty size table, and MakeAllThumbnail then
            // writes no portrait files.
            d.Portrait = ReadSizes(portrait);
            d.PhotoServer = Settings.Attr(photo, "server", "~");
            d.PhotoRoot = Settings.Attr(photo, "root", "");
            d.Photo = ReadSizes(photo);
            d.BlogOrigDir = Settings.Attr(doc.SelectSingleNode("pic/blog"), "origdir", "");
            return d;
        }

        private static Dictionary<string, PicConfigInfo> ReadSizes(XmlNode parent)
        {
            Dictionary<string, PicConfigInfo> dic = new Dictionary<string, PicConfigInfo>();
            if (parent == null) return dic;
            foreach (XmlNode n in parent.SelectNodes("size"))
            {
                PicConfigInfo info = new PicConfigInfo();
                info.Directory = Settings.Attr(n, "directory", "");
                // A missing width or height parses as 0, while a non-numeric one throws. A 0 bound
                // makes the thumbnail scale 0, so the 1-pixel minimum in Thumbnail applies.
                info.Width = int.Parse(Settings.Attr(n, "width", "0"));
                info.Height = int.Parse(Settings.Attr(n, "height", "0"));
                // Sizes are keyed by the key attribute. A repeated key overwrites the earlier
                // size, and a size with no key is stored under the empty string.
                dic[Settings.Attr(n, "key", "")] = info;
            }
            return dic;
        }

        /// <summary>
        /// 头像服务器: "~" 或空为本站, 否则为远程头像服务器地址
        /// </summary>
        public static string ProtraitServer
        {
            get { return Current.ProtraitServer; }
        }

        /// <summary>
        /// 头像原图目录 (相对网站根)
        /// </summary>
        public static string ProtraitRoot
        {
            get { return Current.ProtraitRoot; }
        }

        /// <summary>
        /// 相册照片服务器: "~" 或空为本站, 否则为远程服务器地址
        /// </summary>
        public static string PhotoServer
        {
            get { return Current.PhotoServer; }
        }

        /// <summary>
        /// 相册照片原图目录 (相对网站根)
        /// </summary>
        public static string PhotoRoot
        {
            get { return Current.PhotoRoot; }
        }

        /// <summary>
        /// 头像各尺寸, 键为尺寸编号
        /// </summary>
        public static Dictionary<string, PicConfigInfo> Portrait
        {
            get { return Current.Portrait; }
        }

        /// <summary>
        /// 相册照片各尺寸, 键为尺寸编号
        /// </summary>
        public static Dictionary<string, PicConfigInfo> Photo
        {
            get { return Current.Photo; }
        }

        /// <summary>
        /// 日志图片原图的地址前缀
        /// </summary>
        public static string BlogOrigDir
        {
            get { return Current.BlogOrigDir; }
        }
    }
}
