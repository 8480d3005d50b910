/*
 * Turns a comma-separated list of ARGB pixel values into a bitmap, saves it as a JPEG and records
 * it as a photo. SaveFile checks the size and data, then builds the Bitmap. It chooses local
 * storage when the configured photo server is "~" or empty, and otherwise chooses the remote
 * upload service. Both paths end in UploadSQL, which writes the PhotoInfo row and disposes the
 * bitmap, so the bitmap must not be used after that call.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Security.Cryptography;
using VelmeRia.Model;
using VelmeRia.BLL;
using VelmeRia.BLL.User;
using System.Web;

namespace VelmeRia.BLL.User.PicService
{
    /// <summary>
    /// PicCam 的摘要说明
    /// </summary>
    public class PicCam:PicUpload
    {
        /// <summary>
        /// Relative photo path built in the constructor from PhotoServer, "/" and PhotoRoot.
        /// UploadForService overwrites it with "/" plus PhotoRoot.
        /// </summary>
        private string dir;
        private string errmsg;
        private int pic_width;
        private int pic_height;
        private string bitmap_data;
        public PicCam(int userid, int albumid,int width,int height,string data)
            : base(userid, albumid)
        {
            dir = string.Empty;
            // When PhotoServer is "~", this yields "~/" followed by PhotoRoot, which MapPath
            // resolves against the application root.
            dir = dir + VelmeRia.Config.PicConfig.PhotoServer+ "/";
            dir += VelmeRia.Config.PicConfig.PhotoRoot;
            errmsg = string.Empty;
            pic_width = width;
            pic_height = height;
            bitmap_data = data;
        }

        /// <summary>
        /// 保存文件
        /// </summary>
        /// <returns>返回信息</returns>
        public override string SaveFile()
        {
            // A zero or negative size or null data is rejected before any allocation.
            if (pic_width <= 0 || pic_height <= 0 || bitmap_data == null)
            {
                throw new ArgumentException("图片尺寸或数据无效");
            }
            string str = bitmap_data;
            // Values are split on commas only, so each entry must be a bare integer with no
            // spaces.
            string[] s = str.Split(',');
            // The product is taken in long so that a large width times height cannot overflow int.
            // Extra values beyond width×height are ignored.
            if ((long)pic_width * pic_height > s.Length)
            {
                throw new ArgumentException("像素数据与图片尺寸不符");
            }
            Bitmap bmp = new Bitmap(pic_width, pic_height);
            for (int j = 0; j < pic_width; j++)
            {
                for (int k = 0; k < pic_height; k++)
                {
                    // Pixels are stored column by column: the value for (j, k) sits at j*height+k.
                    // With height 3, pixel (1, 2) is entry 5. Parsing as long, then casting to
                    // uint, accepts values up to 4294967295.
                    uint temp = (uint)long.Parse(s[j * pic_height + k]);
                    // Bits 24–31 give alpha, 16–23 red, 8–15 green and 0–7 blue. For example,
                    // 4278190335 (0xFF0000FF) gives a=255, r=0, g=0, b=255.
                    int a = (int)(temp >> 24 & 0xff),
                        r = (int)(temp >> 16 & 0xff),
                        g = (int)(temp >> 8 & 0xff),
                        b = (int)(temp & 0xff);
                    bmp.SetPixel(j, k, Color.FromArgb(a,r, g, b));
                }
            }

            // Any PhotoServer value other than "~" or empty sends the bitmap to the remote service
            // instead of writing to local disk.
            if (VelmeRia.Config.PicConfig.PhotoServer != "~" && VelmeRia.Config.PicConfig.PhotoServer != "")
            {
                return UploadForService(bmp);
            }
            else
            {
                string dirPath = dir;
                dirPath = HttpContext.Current.Server.MapPath(dirPath);
                if (!System.IO.Directory.Exists(dirPath))
                {
                    // Creates the target folder on the first save if it is missing, so Save below
                    // does not fail on a missing path.
                    System.IO.Directory.CreateDirectory(dirPath);
                }

                string filePre = VelmeRia.Common.Public.newFileName();
                string newfile = filePre + ".jpg";

                // The file is written and thumbnailed before the database row is added. If the row
                // insert fails, the files remain on disk.
                bmp.Save(Path.Combine(dirPath, newfile), ImageFormat.Jpeg);
                VelmeRia.Common.Thumbnail.MakeAllThumbnail(dirPath, newfile);
                //数据库操作
                UploadSQL(newfile, bmp);

                // The local path returns a fixed success message, while the remote path returns an
                // empty string.
                return "保存成功";
            }
        }
        /// <summary>
        /// 保存到服务器上
        /// </summary>
        /// <param name="bmp"></param>
        /// <returns></returns>
        private string UploadForService(Bitmap bmp)
        {
            string errmsg = string.Empty;
            // Resets the shared dir field, so any later use of dir on this instance sees "/" plus
            // PhotoRoot, without PhotoServer.
            dir = "/";
            dir += VelmeRia.Config.PicConfig.PhotoRoot;
            string dirPath = dir;
            dirPath = HttpContext.Current.Server.MapPath(dirPath);
            string filePre = VelmeRia.Common.Public.newFileName();
            string newfile = filePre + ".jpg";
            byte[] phBuffer = null;
            MemoryStream ms = new MemoryStream();
            // The JPEG is encoded in memory and sent as a byte array instead of being written to a
            // local file.
            bmp.Save(ms, ImageFormat.Jpeg);
            phBuffer = ms.ToArray();

            localhost.MySoapHeader soapAuntication = new localhost.MySoapHeader();
            VelmeRia.BLL.User.User bllUser = new VelmeRia.BLL.User.User();
            UserInfo user = bllUser.GetUserInfo(UserID);
            // The SOAP header carries the password held by PicUpload, and the service instance
            // sends it with the SaveFile call.
            soapAuntication.Password = PicUpload.SoapPassword;
            localhost.UploadService service = new localhost.UploadService();
            service.MySoapHeaderValue = soapAuntication;

            service.SaveFile(phBuffer, newfile,false);

            //数据库操作
            UploadSQL(newfile, bmp);

            // This is the local errmsg, which is never changed after initialisation, so success
            // returns an empty string.
            return errmsg;
        }

        /// <summary>
        /// 照片数据保存的数据库
        /// </summary>
        /// <param name="filename"></param>
        private void UploadSQL(string filename,Bitmap bmp)
        {
            // Most fields are fixed defaults; only the file name, the size from the bitmap, and
            // the album, user and IP from the base class vary.
            PhotoInfo p = new PhotoInfo();
            p.AlbumID = AlbumID;
            p.Comments = 0;
            p.Description = "";
            p.FilePath = filename;
            // A fixed size is recorded rather than the size of the saved file.
            p.FileSize = 3072;
            p.Height = bmp.Height;
            p.Width = bmp.Width;
            p.IsCover = false;
            p.IsLock = EnumIsLock.UnLock;
            p.PhotoType = 1;
            p.PostIP = ClientIP;
            p.PostTime = DateTime.Now;
            p.State = 0;
            p.UploadUser = UserID;
            p.Views = 0;
            Photo photo = new Photo();
            photo.Add(p);
            // The bitmap is disposed here, after its Width and Height have been read, which makes
            // this the last use of it on both paths.
            bmp.Dispose();
        }
    }
}
