/*
 * Regenerates two static script files under /passport/js, one for recent micro-blog posts and one
 * for new groups. Each builder collects HTML in a StringBuilder and HTML-encodes user text. It
 * then saves the markup as one document.write call, escaped as a JavaScript string. GetHeadImage
 * supplies avatar URLs through GetSmallHeadPic. After both files are written, the page reports
 * success, waits, and writes a window-closing script.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using VelmeRia.BLL.User;
using System.IO;
using System.Collections.Generic;
using VelmeRia.Model;
using VelmeRia.Common;
using VelmeRia.Config;
using System.Threading;

namespace VelmeRia.Web.passport
{
    public class book : Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            publish();
        }
        protected void publish()
        {
            miniblog();
            newgroup();
            Response.Write("生成成功");
            // Blocks the request thread for ten seconds before the close script is written.
            Thread.Sleep(10000);
            Response.Write("<script>window.opener=null;window.open(\"\",\"_self\"); window.close();</script>");
           
        }
        protected void miniblog()
        {
            StringBuilder sb = new StringBuilder();
            MiniBlog bll = new MiniBlog();
            List<MiniBlogInfo> miniblogs = bll.List(6);
            for (int i = 0; i < miniblogs.Count; i++)
            {
                string username = "";
                int miniCount = bll.GetMiniCount(miniblogs[i].ID);//评论数
                //发表的微博
                sb.Append("<dl class=\"fixfloat\">");
                // username is filled through the out parameter and used in the name link below.
                sb.Append("<dt><a target=\"_blank\" href=\"http://www.bookportal.example/snslogin_b.php?go_url=/user/space/bookspace.aspx?r=" + miniblogs[i].UserID + "\"><img src=\"" + HttpUtility.HtmlAttributeEncode(GetHeadImage(miniblogs[i].UserID, 1, out username)) + "\" /></a></dt>");
                sb.Append("<dd>");
                sb.Append("<strong><a target=\"_blank\" href=\"http://www.bookportal.example/snslogin_b.php?go_url=/user/space/bookspace.aspx?r=" + miniblogs[i].UserID + "\" class=\"slan2\">" + HttpUtility.HtmlEncode(username) + "</a></strong>");
                // Strips tags, passes the text through GetSubString with 20, decodes entities and
                // removes line breaks, then re-encodes. Decoding first keeps existing entities
                // from being encoded twice.
                sb.Append("<p class=\"fslan2\">" + HttpUtility.HtmlEncode(Input.HtmlDecode(Input.GetSubString(Input.LostHTML(miniblogs[i].Content), 20)).Replace("\r","").Replace("\n","")) + "</p>");
                sb.Append("</dd>");
                sb.Append("</dl>");
            }
            string path = Server.MapPath("/passport/js/miniblog.js");
            // JavaScriptStringEncode escapes quotes and line breaks so the markup fits inside the
            // single-quoted literal; WriteAllText replaces any existing file.
            File.WriteAllText(path, "document.write('" + HttpUtility.JavaScriptStringEncode(sb.ToString()) + "');");
        }
        protected void newgroup()
        {
            StringBuilder sb = new StringBuilder();
            UserGroup bll=new UserGroup();
            List<UserGroupInfo> groups=bll.NewGroupList(11);
            for(int i=0;i<groups.Count;i++)
            {
                sb.Append("<li><a target=\"_blank\" href=\"http://www.bookportal.example/snslogin_b.php?go_url=/user/quanzi/quanzi.aspx?ID=" + groups[i].GroupID + "\">" + HttpUtility.HtmlEncode(groups[i].GroupName) + "</a></li>");
            }
            string path = Server.MapPath("/passport/js/newgroup.js");
            File.WriteAllText(path,"document.write('" + HttpUtility.JavaScriptStringEncode(sb.ToString()) + "');");
        }
        /// <summary>
        /// 获取用户的头像
        /// </summary>
        /// <param name="userid"></param>
        /// <param name="size">头像大小 1:48 2:32 3:16</param>
        /// <returns></returns>
        protected string GetHeadImage(int userid,int size,out string username)
        {
            username = "";
            User bll=new User();
            UserInfo user=bll.GetUserInfo(userid);
            username = user.Username;
            Photo bllPhoto=new Photo();
            PhotoInfo photo=bllPhoto.Info(user.Portrait);//用户头像实体
            return GetSmallHeadPic(photo.FilePath, size);
        }
        public string GetSmallHeadPic(object orgHeadPicPath, int size)
        {
            // Null, DBNull and blank paths recurse once with "default.jpg", so a user without a
            // portrait gets the default image at the requested size.
            if (orgHeadPicPath == null || orgHeadPicPath == System.DBNull.Value)
                return GetSmallHeadPic("default.jpg", size);
            if (orgHeadPicPath.ToString().Trim() == "")
                return GetSmallHeadPic("default.jpg", size);
            String PicSize = size.ToString();

            Dictionary<String, PicConfigInfo> PortraitDictionary = PicConfig.Portrait;
            String HeadPicPath = string.Empty;
            try
            {
                // A non-string value makes the cast throw; the catch leaves the path empty, and
                // the method then returns an empty string.
                HeadPicPath = (String)orgHeadPicPath;
            }
            catch { }

            if (HeadPicPath.Trim() == string.Empty) return string.Empty;

            // The size text is the key into PicConfig.Portrait, and a missing key throws
            // KeyNotFoundException. The directory and file are joined with one slash, so
            // "upload/48" and "a.jpg" give "upload/48/a.jpg".
            if (PortraitDictionary[PicSize].Directory.EndsWith("/"))
            {
                HeadPicPath = PortraitDictionary[PicSize].Directory + HeadPicPath;
            }
            else
            {
                HeadPicPath = PortraitDictionary[PicSize].Directory + "/" + HeadPicPath;
            }
            // Paths starting with "http" or "/" are returned as they are. Otherwise a configured
            // portrait server other than "~" is prefixed. With no server set, a leading slash is
            // added, so the example above becomes "/upload/48/a.jpg".
            if (HeadPicPath.StartsWith("http") || HeadPicPath.StartsWith("/"))
            {
                return HeadPicPath;
            }
            else if (PicConfig.ProtraitServer != "~" && PicConfig.ProtraitServer != "")
            {
                return PicConfig.ProtraitServer + "/" + HeadPicPath;
            }
            else
                return "/" + HeadPicPath;

        }
    }
}
