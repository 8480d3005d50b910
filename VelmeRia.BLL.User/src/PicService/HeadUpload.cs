/*
 * Handles head-picture uploads from the current HTTP request. The constructor reads the square box
 * parameters from the query string and captures the posted files. SaveFile then either sends each
 * file to a remote upload web service or, when ProtraitServer is "~" or empty, saves it under a
 * local directory. For each accepted file it stores the image, produces the rectangle image with
 * the same x, y, w, h, writes a PhotoInfo row with PhotoType 0 and sets the user's cookie to the
 * new file name. The returned string carries HTML list items for rejected files.
 */
using System;
using System.Web;
using System.IO;
using DAL = VelmeRia.DALFactory;
using Model = VelmeRia.Model;
using VelmeRia.Common;
using VelmeRia.Config;
using System.Drawing;
using VelmeRia.BLL.User.localhost;


namespace VelmeRia.BLL.User.PicService
{
    public class HeadUpload : PicUpload
    {
        /// <summary>
        /// Virtual path built as ProtraitServer, a slash, then ProtraitRoot; the local branch of
        /// SaveFile maps it to a physical folder with Server.MapPath.
        /// </summary>
        string dir;
        int x;
        int y;
        int w;
        int h;
        /// <summary>
        /// Captured from the request when the object is built, so each instance is tied to one
        /// request.
        /// </summary>
        HttpFileCollection hfc;
        string errmsg;
        public HeadUpload(int userid, int albumid)
            : base(userid, albumid)
        {
            dir = "";
            dir += PicConfig.ProtraitServer + "/";
            dir += PicConfig.ProtraitRoot;
            string px = HttpContext.Current.Request.QueryString["x"];
            string py = HttpContext.Current.Request.QueryString["y"];
            string pw = HttpContext.Current.Request.QueryString["w"];
            x = 0;
            y = 0;
            w = 150;
            h = 150;
            // Missing query parameters keep the defaults, but a present non-numeric value makes
            // int.Parse throw a FormatException from the constructor.
            if (!string.IsNullOrEmpty(px)) x = int.Parse(px);
            if (!string.IsNullOrEmpty(py)) y = int.Parse(py);
            // A single w parameter sets both width and height, so the box is always square. For
            // ?x=10&y=20&w=80 the box is 80 by 80 at (10, 20), and with no parameters it is 150 by
            // 150 at (0, 0).
            if (!string.IsNullOrEmpty(pw)) w = h = int.Parse(pw);
            hfc = HttpContext.Current.Request.Files;
            errmsg = string.Empty;
        }

        /// <summary>
        /// 上传文件
        /// </summary>
        /// <returns></returns>
        public override string SaveFile()
        {

            // Any ProtraitServer value other than "~" or empty sends the files to the remote
            // service and skips the local path entirely.
            if (PicConfig.ProtraitServer != "~" && PicConfig.ProtraitServer != "")
            {
                return UploadForService();
            }
            string Uploaddiy = dir;
            Uploaddiy = HttpContext.Current.Server.MapPath(Uploaddiy);
            if (!Directory.Exists(Uploaddiy))
            {
                // Created on demand so that the first upload into a new root does not fail.
                Directory.CreateDirectory(Uploaddiy);
            }
            int j = 0;
            for (int i = 0; i < hfc.Count; i++)
            {
                Upload upTemp = new Upload();
                upTemp.PostedFile = hfc[i];
                string newfileName = newFileName();
                string ext = getFileExtName(hfc[i].FileName);
                string realfilename = newfileName + "." + ext;
                // A rejected extension or size adds an error item and moves on to the next file
                // without counting it in j.
                if (!checkExt(ext))
                {
                    errmsg += "<li>您所上传的文件扩展名不被允许</li>";
                    continue;
                }
                if (!checkContentLength(hfc[i].ContentLength))
                {
                    errmsg += "<li>您所上传的文件太大</li>";
                    continue;
                }
                // j counts files that passed both checks, whether or not the save itself then
                // succeeds.
                j++;
                upTemp.Extension = ext;
                upTemp.FileLength = hfc[i].ContentLength;
                upTemp.FileName = realfilename;
                upTemp.SavePath = Uploaddiy;
                //此处开始上传
                string temp = upTemp.UploadStart();
                // A result containing '$' is treated as a successful save; any other text becomes
                // the error item shown to the user.
                if (temp.IndexOf('$') != -1)
                {
                    Thumbnail.MakeAllThumbnail(Uploaddiy, realfilename, true);
                    // The saved file is reopened so its width and height can be recorded and the
                    // same bitmap used for makeRectImage.
                    Bitmap bmp = new Bitmap(Path.Combine(Uploaddiy, realfilename));
                    UpdateSQL(realfilename, bmp, i);
                    makeRectImage(bmp, realfilename, x, y, w, h);
                }
                else
                {
                    errmsg += "<li>" + temp + "</li>";
                }
                // Once j is non-zero, reaching this point clears errmsg. Iterations that leave
                // early through continue skip this step, so their messages survive only if no
                // later iteration reaches it.
                if (j != 0)
                {
                    errmsg = "";
                }
            }
            return errmsg;
        }

        /// <summary>
        /// Remote variant of SaveFile. Each accepted file is read into memory and sent, with a SOAP
        /// header carrying SoapPassword, to the upload service's SaveFile and MakeRectImage calls
        /// using the same box. It is then recorded locally through UpdateSQL.
        /// </summary>
        private string UploadForService()
        {
            HttpFileCollection hfc = HttpContext.Current.Request.Files;
            int j = 0;
            for (int i = 0; i < hfc.Count; i++)
            {
                if (i > 0 && hfc[i].ContentLength == 0)
                {
                    errmsg += "<li>您所上传的文件太大</li>";
                    continue;
                }
                string newfileName = newFileName();
                string ext = getFileExtName(hfc[i].FileName);
                string realfilename = newfileName + "." + ext;
                if (!checkExt(ext))
                {
                    errmsg += "<li>您所上传的文件扩展名不被允许</li>";
                    continue;
                }
                // j counts the files sent; if any file was sent, the method returns an empty
                // string after the loop.
                j++;
                HttpPostedFile file = hfc[i];
                byte[] FileByteArray = new byte[file.ContentLength];
                file.InputStream.Read(FileByteArray, 0, FileByteArray.Length);
                MySoapHeader soapHeader = new MySoapHeader();
                VelmeRia.Model.UserInfo userinfo = new VelmeRia.BLL.User.User().GetUserInfo(this.UserID);
                soapHeader.Password = SoapPassword;
                VelmeRia.BLL.User.localhost.UploadService svc = new VelmeRia.BLL.User.localhost.UploadService();
                svc.MySoapHeaderValue = soapHeader;
                // The true argument is the same flag that PicDelete.DeleteHead passes to
                // DeleteFile, whereas PicDelete.DeletePhoto passes false.
                svc.SaveFile(FileByteArray, realfilename, true);
                svc.MakeRectImage(FileByteArray, realfilename, x, y, w, h);

                // The bitmap is read from the bytes already taken from the stream.
                Bitmap bmp = new Bitmap(new MemoryStream(FileByteArray));
                UpdateSQL(realfilename, bmp, i);
            }
            if (j != 0)
            {
                errmsg = "";
            }
            return errmsg;
        }

        /// <summary>
        /// Writes the database row for an uploaded head picture, saved through Photo.Add. It uses
        /// album 0 and PhotoType 0 (the type Photo.Del routes to DeleteHead), takes the size from
        /// the i-th posted file and takes the dimensions from the bitmap.
        /// </summary>
        private void UpdateSQL(string filename, Bitmap bmp, int i)
        {
            Model.PhotoInfo info = new Model.PhotoInfo();
            info.AlbumID = 0;
            info.Comments = 0;
            info.Description = "";
            info.FilePath = filename;
            // Requires the SnsUserToken cookie on the request. Its headpic value is replaced with
            // the new file name and sent back with Response.SetCookie before the row is saved.
            HttpCookie usercookie = HttpContext.Current.Request.Cookies["SnsUserToken"];
            usercookie.Values["headpic"] = filename;
            HttpContext.Current.Response.SetCookie(usercookie);
            // Index i must be the loop index over the same Request.Files collection the caller
            // iterated, so that the size matches the file just saved.
            info.FileSize = hfc[i].ContentLength;
            info.Height = bmp.Height;
            info.Width = bmp.Width;
            info.IsCover = false;
            info.IsLock = 0;
            info.PhotoType = 0;
            info.PostIP = ClientIP;
            info.PostTime = DateTime.Now;
            info.State = 0;
            // UserID and ClientIP are inherited from PicUpload.
            info.UploadUser = UserID;
            info.Views = 0;
            Photo photo = new Photo();
            photo.Add(info);
        }
    }

}
