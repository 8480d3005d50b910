/*
 * Saves an uploaded image, read from the current request's input stream, as a JPEG portrait and
 * records it as a photo row. SaveFile chooses a path by PicConfig.PhotoServer. A remote value
 * sends the bytes through the UploadService SOAP proxy. Otherwise the file is written under the
 * mapped local directory at quality 85, thumbnails are made and the portrait crop is cut. Both
 * paths end in UpdateSQL, which builds a PhotoInfo from the file name, size and bitmap dimensions,
 * adds it through Photo and disposes the bitmap.
 */
using System;
using System.Text;
using System.Drawing.Imaging;
using System.IO;
using System.Drawing;
using System.Web;
using VelmeRia.Common;
using VelmeRia.Model;
using VelmeRia.Config;

namespace VelmeRia.BLL.User.PicService
{
    public class DatouUpload : PicUpload
    {
        public Stream stream;
        private string saveName;
        private string errmsg;
        private string dir;
        private int x = 0;
        private int y = 0;
        private int w = 0;
        private int h = 0;


        /// <summary>
        /// The constructor requires HttpContext.Current, since the request stream is taken here.
        /// dir is PicConfig.ProtraitServer and PicConfig.ProtraitRoot joined with "/". saveName is
        /// fixed once, so two SaveFile calls on one instance reuse the same file name. The crop
        /// rectangle is always x 0, y 0, 48 by 48.
        /// </summary>
        public DatouUpload(int UserID):base(UserID,0)
        {
            dir = "";
            dir = dir + PicConfig.ProtraitServer + "/";
            dir += PicConfig.ProtraitRoot;
            errmsg = string.Empty;
            this.stream = HttpContext.Current.Request.InputStream;
     
            saveName = this.newFileName();
            x = 0;
            y = 0;
            w = 48;
            h = 48;
        }
        /// <summary>
        /// 返回保存完成后的错误信息
        /// </summary>
        /// <returns>错误信息</returns>
        public override string SaveFile()
        {



            //根据配置信息决定是发布到本地还是发布到头像服务器
            if (PicConfig.PhotoServer != "~" && PicConfig.PhotoServer != "" )
            {
                // Any PhotoServer value other than "~" or "" sends the image to the remote
                // service; the local branch below runs only for those two values.
                return this.UploadForService();
            }
            else
            {
                //创建目录
                string fpath = dir;
                
                fpath = HttpContext.Current.Server.MapPath(fpath);
                fpath = fpath + "/";

                if (!Directory.Exists(fpath))
                {
                    Directory.CreateDirectory(fpath);
                }

                string uploadfilename = saveName + ".jpg";

                EncoderParameters ep = new EncoderParameters(1);
                ep.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, 85L);

                //获取保存图片类型
                ImageCodecInfo CodecInfo = GetEncoderInfo("image/jpeg");
                //读取流文件
                Image sourceimg = Image.FromStream(this.stream);
                // The decoded image is copied into a new Bitmap, which is then saved, thumbnailed
                // and cropped. The saved file is .jpg whatever format was uploaded.
                Bitmap bmp = new Bitmap(sourceimg);
                bmp.Save(fpath + uploadfilename, CodecInfo, ep);
                //生成不同大小图片
                Thumbnail.MakeAllThumbnail(fpath, uploadfilename, true);
                //头像裁剪
                this.makeRectImage(bmp, uploadfilename, x, y, w, h);

                // Reopens the saved file so the size recorded in the database is the size actually
                // written ("/" separator: GDI+ under Mono opens the path as given).
                Bitmap bmp1 = new Bitmap(fpath + uploadfilename);

                // The file length is cast to int for FileSize, and bmp1 is disposed inside
                // UpdateSQL once its width and height have been read.
                this.UpdateSQL(uploadfilename, bmp1, (int)new FileInfo(fpath + uploadfilename).Length);

                sourceimg.Dispose();
                return errmsg;
            }
        }


        /// <summary>
        /// 通过WebService方式服务器访问图片
        /// </summary>
        /// <returns>错误信息</returns>
        private string UploadForService()
        {
            string fileName = saveName + ".jpg";

            //写出文件流
            byte[] bytes = new byte[this.stream.Length];
            // The buffer is sized from stream.Length, so the stream must report a length; a single
            // Read call reads into it from the current position.
            this.stream.Read(bytes, 0, bytes.Length);

            //调用web服务
            VelmeRia.BLL.User.localhost.MySoapHeader mysoapheader = new VelmeRia.BLL.User.localhost.MySoapHeader();
            User usr = new User();
            UserInfo user = usr.GetUserInfo(this.UserID);
            mysoapheader.Password = PicUpload.SoapPassword;

            VelmeRia.BLL.User.localhost.UploadService service = new VelmeRia.BLL.User.localhost.UploadService();
            service.MySoapHeaderValue = mysoapheader;
            // The same bytes are sent twice: first SaveFile with isHead true, then MakeRectImage
            // with the fixed 48 by 48 rectangle.
            service.SaveFile(bytes, fileName, true);
            service.MakeRectImage(bytes, fileName, x, y, w, h);

            // The Bitmap is built from the bytes that were read, and its size goes into
            // the database.
            Bitmap bmp = new Bitmap(new MemoryStream(bytes));
            this.UpdateSQL(fileName, bmp, bytes.Length);

            return errmsg;
        }

        /// <summary>
        /// 为了和相册平台统一，将上传的照片放到相册数据库中
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="bmp"></param>
        private void UpdateSQL(string fileName, Bitmap bmp, int fileSize)
        {
            PhotoInfo Info = new PhotoInfo();
            // AlbumID 0 and PhotoType 0 are set here. PhotoType 0 is the type that Album.Del
            // treats by deleting both the original and its thumbnails.
            Info.AlbumID = 0;
            Info.PhotoType = 0;
            Info.Comments = 0;
            Info.Description = "";
            Info.FilePath = fileName;
            Info.FileSize = fileSize;
            Info.Height = bmp.Height;
            Info.Width = bmp.Width;
            Info.IsCover = false;
            Info.IsLock = EnumIsLock.UNLOCK;
            Info.PostIP = ClientIP;
            Info.PostTime = DateTime.Now;
            Info.State = 0;
            Info.UploadUser = this.UserID;
            Info.Views = 0;

            Photo photo = new Photo();
            photo.Add(Info);

            //释放资源
            bmp.Dispose();
        }

        /// <summary>
        /// 获取指定类型的解码器信息
        /// </summary>
        /// <param name="mimeType"></param>
        /// <returns></returns>
        private ImageCodecInfo GetEncoderInfo(string mimeType)
        {
            int j;
            //获取所有图像解码器包括BMP, JPEG, GIF, TIFF, PNG, and ICO.
            ImageCodecInfo[] encoders;
            encoders = ImageCodecInfo.GetImageEncoders();
            // This is a linear search of the installed encoders by MIME type, and it returns null
            // when none matches.
            for (j = 0; j < encoders.Length; ++j)
            {
                if (encoders[j].MimeType == mimeType)
                    return encoders[j];
            }
            return null;
        }
    }
}
