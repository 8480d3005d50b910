<%@ WebService Language="C#" Class="PicServer.UploadService" %>
// Stand-in for the remote picture server (an outside program, not part of VelmeRia): a small SOAP web service
// hosted under Mono that VelmeRia.BLL.User.localhost.UploadService calls when PicConfig's portrait/photo server
// is a URL. It really saves, resizes, crops and deletes the pictures it is sent, under this folder, and checks
// the MySoapHeader password against appSettings SoapPassword (web.config beside this file).
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Web.Hosting;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace PicServer
{
    public class MySoapHeader : SoapHeader
    {
        public string Password;
    }

    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class UploadService : WebService
    {
        public MySoapHeader MySoapHeaderValue;

        /// <summary>Saves the original under the head/photo root and writes every configured size.</summary>
        [WebMethod]
        [SoapHeader("MySoapHeaderValue")]
        public void SaveFile(byte[] fileData, string fileName, bool isHead)
        {
            CheckPassword();
            string name = SafeName(fileName);
            using (Bitmap bmp = ReadImage(fileData))
            {
                WriteFile(Setting(isHead ? "HeadRoot" : "PhotoRoot") + "/" + name, fileData);
                foreach (KeyValuePair<string, Size> size in Sizes(isHead))
                {
                    Size s = Fit(bmp.Size, size.Value);
                    SaveScaled(bmp, new Rectangle(Point.Empty, bmp.Size), s, size.Key + "/" + name);
                }
            }
        }

        /// <summary>Saves the bytes as they are at a path relative to this service's folder.</summary>
        [WebMethod]
        [SoapHeader("MySoapHeaderValue")]
        public void UploadFile(byte[] fileData, string filePath)
        {
            CheckPassword();
            WriteFile(SafePath(filePath), fileData);
        }

        /// <summary>Crops (x, y, w, h) of the picture into the smallest head size.</summary>
        [WebMethod]
        [SoapHeader("MySoapHeaderValue")]
        public void MakeRectImage(byte[] fileData, string fileName, int x, int y, int w, int h)
        {
            CheckPassword();
            string name = SafeName(fileName);
            using (Bitmap bmp = ReadImage(fileData))
            {
                Rectangle rect = Rectangle.Intersect(new Rectangle(x, y, w, h), new Rectangle(Point.Empty, bmp.Size));
                KeyValuePair<string, Size> smallest = new KeyValuePair<string, Size>(null, Size.Empty);
                foreach (KeyValuePair<string, Size> size in Sizes(true))
                {
                    if (smallest.Key == null || size.Value.Width < smallest.Value.Width) smallest = size;
                }
                if (rect.Width <= 0 || rect.Height <= 0 || smallest.Key == null) return;
                SaveScaled(bmp, rect, smallest.Value, smallest.Key + "/" + name);
            }
        }

        /// <summary>Deletes the original and every size of a head picture or photo.</summary>
        [WebMethod]
        [SoapHeader("MySoapHeaderValue")]
        public void DeleteFile(string fileName, bool isHead)
        {
            CheckPassword();
            string name = SafeName(fileName);
            DeletePath(Setting(isHead ? "HeadRoot" : "PhotoRoot") + "/" + name);
            foreach (KeyValuePair<string, Size> size in Sizes(isHead))
            {
                DeletePath(size.Key + "/" + name);
            }
        }

        /// <summary>Deletes one file at a path relative to this service's folder.</summary>
        [WebMethod]
        [SoapHeader("MySoapHeaderValue")]
        public void DeleteFilePath(string filePath)
        {
            CheckPassword();
            DeletePath(SafePath(filePath));
        }

        private void CheckPassword()
        {
            if (MySoapHeaderValue == null || MySoapHeaderValue.Password != Setting("SoapPassword"))
            {
                throw new SoapException("bad password", SoapException.ClientFaultCode);
            }
        }

        private static string Setting(string key)
        {
            string v = ConfigurationManager.AppSettings[key];
            if (v == null) throw new ConfigurationErrorsException("appSettings lacks " + key);
            return v;
        }

        /// <summary>HeadSizes/PhotoSizes: "dir:WxH;dir:WxH", dir relative to this folder.</summary>
        private static Dictionary<string, Size> Sizes(bool isHead)
        {
            Dictionary<string, Size> d = new Dictionary<string, Size>();
            foreach (string item in Setting(isHead ? "HeadSizes" : "PhotoSizes").Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int colon = item.LastIndexOf(':');
                string[] wh = item.Substring(colon + 1).Split('x');
                d[item.Substring(0, colon).Trim()] = new Size(int.Parse(wh[0]), int.Parse(wh[1]));
            }
            return d;
        }

        private static string SafeName(string fileName)
        {
            if (string.IsNullOrEmpty(fileName) || fileName != Path.GetFileName(fileName) || fileName.IndexOf('\\') >= 0 || fileName.StartsWith("."))
            {
                throw new SoapException("bad file name", SoapException.ClientFaultCode);
            }
            return fileName;
        }

        private static string SafePath(string filePath)
        {
            string p = (filePath ?? "").Replace('\\', '/').TrimStart('/');
            if (p == "" || Array.IndexOf(p.Split('/'), "..") >= 0 || p.IndexOf(':') >= 0 || p.EndsWith(".config") || p.EndsWith(".asmx"))
            {
                throw new SoapException("bad path", SoapException.ClientFaultCode);
            }
            return p;
        }

        private static string Physical(string relative)
        {
            return Path.Combine(HostingEnvironment.ApplicationPhysicalPath, relative.Replace('/', Path.DirectorySeparatorChar));
        }

        private static Bitmap ReadImage(byte[] data)
        {
            try
            {
                return new Bitmap(new MemoryStream(data));
            }
            catch (ArgumentException)
            {
                throw new SoapException("not a picture", SoapException.ClientFaultCode);
            }
        }

        private static void WriteFile(string relative, byte[] data)
        {
            string path = Physical(relative);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, data);
        }

        private static void DeletePath(string relative)
        {
            string path = Physical(relative);
            if (File.Exists(path)) File.Delete(path);
        }

        /// <summary>Largest size within the box keeping the aspect ratio; never enlarges.</summary>
        private static Size Fit(Size src, Size box)
        {
            double k = Math.Min(1.0, Math.Min((double)box.Width / src.Width, (double)box.Height / src.Height));
            return new Size(Math.Max(1, (int)(src.Width * k)), Math.Max(1, (int)(src.Height * k)));
        }

        private static void SaveScaled(Bitmap bmp, Rectangle from, Size to, string relative)
        {
            string path = Physical(relative);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (Bitmap dst = new Bitmap(to.Width, to.Height))
            {
                using (Graphics g = Graphics.FromImage(dst))
                {
                    g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    g.DrawImage(bmp, new Rectangle(Point.Empty, to), from, GraphicsUnit.Pixel);
                }
                dst.Save(path, ImageFormat.Jpeg);
            }
        }
    }
}
