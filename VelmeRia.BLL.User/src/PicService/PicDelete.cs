using System.Web;
using VelmeRia.BLL.User.localhost;
using System.IO;
using VelmeRia.Config;
using VelmeRia.Common;
namespace VelmeRia.BLL.User.PicService
{
    public class PicDelete
    {
        protected static readonly string SoapPassword = "YOUR_SOAP_PASSWORD";
        public static void DeletePhoto(string filename)
        {
            // Photos are deleted through the remote upload service whenever a photo server is
            // configured as something other than "~" or empty; otherwise the local files are
            // removed.
            if (PicConfig.PhotoServer != "~" && PicConfig.PhotoServer != "")
            {
                //远程交互
                localhost.UploadService svc = new localhost.UploadService();
                MySoapHeader soapHeader = new MySoapHeader();
                soapHeader.Password = SoapPassword;
                svc.MySoapHeaderValue = soapHeader;
                // The false flag tells the service this is an ordinary photo rather than a head
                // picture.
                svc.DeleteFile(filename, false);
            }
            else
            {
                delallphoto(filename, false);
            }
        }
        public static void DeleteHead(string filename)
        {
            // Head pictures go remote when a portrait server is configured as something other than
            // "~" or empty, and local otherwise.
            if (PicConfig.ProtraitServer != "~" && PicConfig.ProtraitServer != "")
            {
                //远程交互
                UploadService svc = new localhost.UploadService();
                MySoapHeader soapHeader = new MySoapHeader();
                soapHeader.Password = SoapPassword;
                svc.MySoapHeaderValue = soapHeader;
                // The true flag marks the file as a head picture for the service.
                svc.DeleteFile(filename, true);
            }
            else
            {
                delallphoto(filename, true);
            }
        }
        /// <summary>
        /// Deletes the base file and then the same file name in every configured size directory
        /// under the server root.
        /// </summary>
        private static void delallphoto(string filename, bool ishead)
        {
            System.Collections.Generic.Dictionary<string, PicConfigInfo> pic;
            string server = "";
            if (ishead)
            {
                pic = PicConfig.Portrait;
                server = PicConfig.ProtraitServer;
            }
            else
            {
                pic = PicConfig.Photo;
                server = PicConfig.PhotoServer;           
            }
            // The original lies in the configured root under the server.
            string picpath = HttpContext.Current.Server.MapPath(server + "/" + (ishead ? PicConfig.ProtraitRoot : PicConfig.PhotoRoot) + "/" + filename);
            Public.DelFile(picpath);

            foreach (string key in pic.Keys)
            {
                // An entry with an empty key is skipped and never yields a directory to delete
                // from.
                if (key != "")
                {
                    string temp = server + "/" + pic[key].Directory;
                    temp = HttpContext.Current.Server.MapPath(temp);
                    string pathtemp = temp + "\\" + filename;
                    Public.DelFile(pathtemp);
                }
            }
        }
    }
}
