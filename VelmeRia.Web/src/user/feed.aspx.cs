/*
 * Serves a user's profile as an XML document, selected by the uid query parameter, which is looked
 * up by kid. The class derives from the plain Page rather than UserPage. When uid is missing or
 * invalid, the fields come from an empty UserInfo. Elements are written in a fixed order under
 * root. There are three portrait URLs built by GetSmallHeadPic for size keys 1 to 3, and area
 * names come from Dict.
 */
using System;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml;
using System.Collections.Generic;
using VelmeRia.Config;
using VelmeRia.BLL.User;
using VelmeRia.Common;
using VelmeRia.Model;
using System.Web.Configuration;
using VelmeRia.Web.UI.Page;


namespace VelmeRia.Web.user
{
    public partial class feed : System.Web.UI.Page
    {


        protected void Page_Load(object sender, EventArgs e)
        {
            int uid = 0;
            try
            {
                // A missing or non-numeric uid throws here, and the catch leaves uid at 0.
                uid = int.Parse(Request.QueryString["uid"]);
            }
            catch { }

            User u = new User();
            UserInfo ui = new UserInfo();
            // With uid 0, no lookup happens and every element is written from the new, empty
            // UserInfo.
            if (uid != 0)
            {
                ui = u.GetUserInfoByKid(uid);
            }




            // The response headers are set before any XML is written to the output.
            Response.Charset = "utf-8";
            Response.ContentEncoding = Encoding.UTF8;
            Response.ContentType = "text/xml";

            // The writer wraps Response.Output, so the XML streams straight into the response,
            // which Response.End then finishes.
            XmlTextWriter writer = new XmlTextWriter(Response.Output);
            writer.Formatting = Formatting.Indented;

            writer.WriteStartDocument();
            writer.WriteStartElement("root");

            writer.WriteStartElement("userid");
            writer.WriteString(ui.UserID.ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("kid");
            writer.WriteString(ui.Kid.ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("username");
            writer.WriteString(ui.Username);
            writer.WriteEndElement();

            writer.WriteStartElement("email");
            writer.WriteString(ui.Email);
            writer.WriteEndElement();

            writer.WriteStartElement("head");
            // The image path is prefixed with the host of the current request over http.
            writer.WriteString("http://"+Request.Url.Host+"/"+GetSmallHeadPic(ui.PortraitDir, 1));
            writer.WriteEndElement();

            writer.WriteStartElement("head1");
            writer.WriteString("http://" + Request.Url.Host + "/" + GetSmallHeadPic(ui.PortraitDir, 2));
            writer.WriteEndElement();

            writer.WriteStartElement("head2");
            writer.WriteString("http://" + Request.Url.Host + "/" + GetSmallHeadPic(ui.PortraitDir, 3));
            writer.WriteEndElement();

            writer.WriteStartElement("province");
            writer.WriteString(getarea(ui.Province));
            writer.WriteEndElement();

            writer.WriteStartElement("city");
            writer.WriteString(getarea(ui.City));
            writer.WriteEndElement();

            writer.WriteStartElement("logintimes");
            writer.WriteString(ui.LoginTimes.ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("lastloginip");
            writer.WriteString(ui.LastLoginIp);
            writer.WriteEndElement();

            writer.WriteStartElement("lastlogintime");
            // The time is converted to the server's local time and formatted with the current
            // culture.
            writer.WriteString(ui.LastLoginTime.ToLocalTime().ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("regip");
            writer.WriteString(ui.RegIP);
            writer.WriteEndElement();
            
            writer.WriteStartElement("regtime");
            writer.WriteString(ui.RegTime.ToLocalTime().ToString());
            writer.WriteEndElement();

            writer.WriteEndDocument();

            Response.End();


        }

        protected string getarea(int areaid)
        {
            Dict dict = new Dict();
            return dict.GetAreaName(areaid);
        }
        /// <summary>
        /// Null, DBNull or blank input recurses with "default.jpg", so the default image goes
        /// through the same directory logic. The size number becomes the key into
        /// PicConfig.Portrait. A missing key throws KeyNotFoundException. For example, directory
        /// "upload/p1" and "a.jpg" give "upload/p1/a.jpg", which is returned as "/upload/p1/a.jpg".
        /// A directory starting with "http" is returned unchanged.
        /// </summary>
        public string GetSmallHeadPic(object orgHeadPicPath, int size)
        {
            if (orgHeadPicPath == null || orgHeadPicPath == DBNull.Value) return GetSmallHeadPic("default.jpg", size);
            else if (orgHeadPicPath.ToString().Trim() == "") return GetSmallHeadPic("default.jpg", size);
            else
            {
                string sizestr = size.ToString();
                Dictionary<string, PicConfigInfo> picSizeConfig = PicConfig.Portrait;
                string tsPortrait = string.Empty;
                try
                {
                    // A non-string value makes this cast throw. The catch leaves tsPortrait empty,
                    // so the next line returns an empty string.
                    tsPortrait = (String)orgHeadPicPath;
                }
                catch { }
                if (tsPortrait.Trim() == string.Empty) return string.Empty;
                if (picSizeConfig[sizestr].Directory.EndsWith("/"))
                {
                    tsPortrait = picSizeConfig[sizestr].Directory + tsPortrait;
                }
                else
                {
                    tsPortrait = picSizeConfig[sizestr].Directory + "/" + tsPortrait;
                }
                if (tsPortrait.StartsWith("http") || tsPortrait.StartsWith("/"))
                {
                    return tsPortrait;
                }
                else return "/" + tsPortrait;
            }
        }

    }
}
