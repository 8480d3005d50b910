/*
 * Saves every file posted in the request as an album photo for the user and album given to the
 * constructor, and returns an HTML list of error items. Each file passes an extension check, a
 * size check and a decode check, in that order. A file that fails one is skipped with a message
 * naming it, and the remaining files still run. Passing files go to the photo web service, or to a
 * local directory with thumbnails, and each then gets a database row through UpdateSQL.
 */
using System;
using System.Drawing;
using System.IO;
using System.Web;
using VelmeRia.Common;
using VelmeRia.Config;
using VelmeRia.Model;
using VelmeRia.BLL.User.localhost;

namespace VelmeRia.BLL.User.PicService
{
    /// <summary>
    /// 相册照片上传: 保存表单中的每个文件到相册
    /// </summary>
    public class PhotoUpload : PicUpload
    {
        private string dir;
        private string errmsg;
        private HttpFileCollection hfc;

        public PhotoUpload(int userid, int albumid)
            : base(userid, albumid)
        {
            dir = PicConfig.PhotoServer + "/" + PicConfig.PhotoRoot;
            // Replaces the base limit of 512000 bytes; the base field initializer runs before this
            // body, so this is the value the size check uses.
            availFileLength = 2048000;
            hfc = HttpContext.Current.Request.Files;
            errmsg = string.Empty;
        }

        /// <summary>
        /// 上传文件
        /// </summary>
        /// <returns>错误信息, 空串为全部成功</returns>
        public override string SaveFile()
        {
            // 配置了照片服务器时发到服务器, 否则存在本站
            bool remote = PicConfig.PhotoServer != "~" && PicConfig.PhotoServer != "";
            // dirPath stays null when remote, which is fine because only the local branch reads
            // it.
            string dirPath = remote ? null : HttpContext.Current.Server.MapPath(dir);
            if (!remote && !Directory.Exists(dirPath))
            {
                Directory.CreateDirectory(dirPath);
            }
            int j = 0;
            for (int i = 0; i < hfc.Count; i++)
            {
                HttpPostedFile file = hfc[i];
                // 表单中没有选文件的输入框
                if (file.FileName == "" && file.ContentLength == 0)
                {
                    continue;
                }
                // The client file name is HTML-encoded because it is put into the error markup
                // returned to the page.
                string name = HttpUtility.HtmlEncode(Path.GetFileName(file.FileName));
                string ext = getFileExtName(file.FileName);
                string realfilename = newFileName() + "." + ext;
                if (!checkExt(ext))
                {
                    errmsg += "<li>" + name + ": 您所上传的文件扩展名不被允许</li>";
                    continue;
                }
                if (!checkContentLength(file.ContentLength))
                {
                    errmsg += "<li>" + name + ": 您所上传的文件太大</li>";
                    continue;
                }
                file.InputStream.Position = 0;
                byte[] bytes = new BinaryReader(file.InputStream).ReadBytes(file.ContentLength);
                Image img;
                try
                {
                    // 校验图片数据 (Mono 下 new Bitmap(Stream) 不校验)
                    img = Image.FromStream(new MemoryStream(bytes), false, true);
                }
                catch (ArgumentException)
                {
                    errmsg += "<li>" + name + ": 不是有效的图片文件</li>";
                    continue;
                }
                if (remote)
                {
                    MySoapHeader soapHeader = new MySoapHeader();
                    soapHeader.Password = SoapPassword;
                    UploadService svc = new UploadService();
                    svc.MySoapHeaderValue = soapHeader;
                    svc.SaveFile(bytes, realfilename, false);
                }
                else
                {
                    File.WriteAllBytes(Path.Combine(dirPath, realfilename), bytes);
                    Thumbnail.MakeAllThumbnail(dirPath, realfilename);
                }
                // The decoded image is handed over to UpdateSQL, which reads its size and then
                // disposes it.
                UpdateSQL(realfilename, img, file.ContentLength);
                j++;
            }
            // Errors from rejected files are kept even when other files were saved. Example: one
            // blank input, one .bmp and one valid .jpg give j = 1 and a single error item, because
            // the blank input adds nothing.
            if (j == 0 && errmsg == "")
            {
                errmsg = "<li>请选择要上传的照片</li>";
            }
            return errmsg;
        }

        /// <summary>
        /// 照片记录存到相册
        /// </summary>
        private void UpdateSQL(string filename, Image img, int fileSize)
        {
            PhotoInfo info = new PhotoInfo();
            info.AlbumID = AlbumID;
            info.Comments = 0;
            info.Description = "";
            info.FilePath = filename;
            info.FileSize = fileSize;
            info.Height = img.Height;
            info.Width = img.Width;
            info.IsCover = false;
            info.IsLock = 0;
            // 1 为相册照片, 0 为头像
            info.PhotoType = 1;
            info.PostIP = ClientIP;
            info.PostTime = DateTime.Now;
            info.State = 0;
            info.UploadUser = UserID;
            info.Views = 0;
            // Width and Height were read above, before the image is disposed.
            img.Dispose();
            Photo photo = new Photo();
            photo.Add(info);
        }
    }
}
