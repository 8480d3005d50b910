/*
 * Holds the state and checks shared by the picture upload classes. User, album and client IP are
 * captured at construction, and each subclass implements SaveFile with the extension, size and
 * file name helpers here. makeRectImage crops a region of a bitmap into the smallest configured
 * portrait size.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Web;
using VelmeRia.Common;
using VelmeRia.Config;

namespace VelmeRia.BLL.User.PicService
{
    /// <summary>
    /// 图片上传基类: 头像, 大头贴, 相册照片, 群组头像
    /// </summary>
    public abstract class PicUpload
    {
        /// <summary>
        /// 发给图片服务器的 SOAP 验证密码, 须与服务器的设置一致
        /// </summary>
        protected static readonly string SoapPassword = "YOUR_SOAP_PASSWORD";

        protected int UserID;
        protected int AlbumID;
        protected string ClientIP;

        /// <summary>
        /// 允许的扩展名 (大写, 以 | 分隔) 与文件最大字节数
        /// </summary>
        protected string availExtension = "JPG|GIF|PNG";
        protected int availFileLength = 512000;

        public PicUpload(int userid, int albumid)
        {
            UserID = userid;
            AlbumID = albumid;
            ClientIP = Public.GetClientIP();
        }

        /// <summary>
        /// 保存上传的图片
        /// </summary>
        /// <returns>错误信息, 空串为成功</returns>
        public abstract string SaveFile();

        /// <summary>
        /// 新文件名 (不含扩展名)
        /// </summary>
        protected string newFileName()
        {
            return Public.newFileName();
        }

        /// <summary>
        /// 文件扩展名 (不含点, 小写)
        /// </summary>
        protected string getFileExtName(string fileName)
        {
            return Public.getFileExtName(fileName);
        }

        /// <summary>
        /// 扩展名是否允许
        /// </summary>
        protected bool checkExt(string ext)
        {
            // Both sides are wrapped in bars so only whole entries match. Example: "jpg" becomes
            // "|JPG|", which is found in "|JPG|GIF|PNG|"; "jp" becomes "|JP|" and is rejected, as
            // is an empty extension.
            return ext != "" && ("|" + availExtension + "|").IndexOf("|" + ext.ToUpper() + "|") >= 0;
        }

        /// <summary>
        /// 文件大小是否允许
        /// </summary>
        protected bool checkContentLength(int length)
        {
            // A zero-length upload fails, as does one over the limit; with the default 512000, a
            // 512000-byte file passes and a 512001-byte file fails.
            return length > 0 && length <= availFileLength;
        }

        /// <summary>
        /// 头像裁剪: 取原图中 (x, y, w, h) 的区域, 缩放成最小一号头像, 覆盖该尺寸的缩略图
        /// </summary>
        protected void makeRectImage(Bitmap bmp, string fileName, int x, int y, int w, int h)
        {
            // The requested region is clipped to the image. Example: on a 100 by 80 bitmap, (50,
            // 40, 150, 150) becomes (50, 40, 50, 40).
            Rectangle rect = Rectangle.Intersect(new Rectangle(x, y, w, h), new Rectangle(0, 0, bmp.Width, bmp.Height));
            PicConfigInfo size = null;
            foreach (PicConfigInfo info in PicConfig.Portrait.Values)
            {
                // Picks the portrait setting with the smallest width; on a tie, the first one met
                // is kept.
                if (size == null || info.Width < size.Width) size = info;
            }
            if (rect.Width <= 0 || rect.Height <= 0 || size == null) return;

            string dirPath = HttpContext.Current.Server.MapPath(PicConfig.ProtraitServer + "/" + size.Directory);
            if (!Directory.Exists(dirPath))
            {
                Directory.CreateDirectory(dirPath);
            }
            using (Bitmap rectBmp = new Bitmap(size.Width, size.Height))
            {
                using (Graphics g = Graphics.FromImage(rectBmp))
                {
                    g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    // The clipped region is stretched to fill the whole target size, so a region
                    // of another shape is drawn out of proportion.
                    g.DrawImage(bmp, new Rectangle(0, 0, size.Width, size.Height), rect, GraphicsUnit.Pixel);
                }
                rectBmp.Save(Path.Combine(dirPath, fileName), ImageFormat.Jpeg);
            }
        }
    }
}
