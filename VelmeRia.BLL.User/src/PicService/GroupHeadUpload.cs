/*
 * Validates one posted image and stores it as a group head picture, returning its address or an
 * empty string. The extension and size checks from PicUpload run first, then the bytes are read
 * and test-decoded. The file then goes either to the upload web service or to a local directory,
 * depending on ProtraitServer.
 */
using System;
using System.Drawing;
using System.IO;
using System.Web;
using VelmeRia.Config;
using VelmeRia.BLL.User.localhost;

namespace VelmeRia.BLL.User.PicService
{
    /// <summary>
    /// 群组头像上传, 存在头像目录中
    /// </summary>
    public class GroupHeadUpload : PicUpload
    {
        private HttpPostedFile file;

        /// <summary>
        /// The album ID is fixed at 0 here; only the user ID comes from the caller.
        /// </summary>
        public GroupHeadUpload(HttpPostedFile file, int userid)
            : base(userid, 0)
        {
            this.file = file;
        }

        /// <summary>
        /// 上传文件
        /// </summary>
        /// <returns>图片地址 (存为群组的 Portrait), 失败时为空串</returns>
        public override string SaveFile()
        {
            string ext = getFileExtName(file.FileName);
            if (!checkExt(ext) || !checkContentLength(file.ContentLength))
            {
                return string.Empty;
            }
            // The stream is rewound so the read starts at the first byte even if it was read
            // earlier.
            file.InputStream.Position = 0;
            byte[] bytes = new BinaryReader(file.InputStream).ReadBytes(file.ContentLength);
            try
            {
                // 只为确认是图片 (Mono 下 new Bitmap(Stream) 不校验)
                Image.FromStream(new MemoryStream(bytes), false, true).Dispose();
            }
            catch (ArgumentException)
            {
                return string.Empty;
            }
            string realfilename = newFileName() + "." + ext;
            string dir = PicConfig.ProtraitServer + "/" + PicConfig.ProtraitRoot;
            // The remote address is not passed through VirtualPathUtility, so it is returned
            // exactly as dir plus the file name.
            if (PicConfig.ProtraitServer != "~" && PicConfig.ProtraitServer != "")
            {
                MySoapHeader soapHeader = new MySoapHeader();
                soapHeader.Password = SoapPassword;
                UploadService svc = new UploadService();
                svc.MySoapHeaderValue = soapHeader;
                svc.SaveFile(bytes, realfilename, true);
                return dir + "/" + realfilename;
            }
            string dirPath = HttpContext.Current.Server.MapPath(dir);
            if (!Directory.Exists(dirPath))
            {
                Directory.CreateDirectory(dirPath);
            }
            File.WriteAllBytes(Path.Combine(dirPath, realfilename), bytes);
            // 站内地址, 如 /upload/portrait/xxx.jpg
            return VirtualPathUtility.ToAbsolute(dir + "/" + realfilename);
        }
    }
}
