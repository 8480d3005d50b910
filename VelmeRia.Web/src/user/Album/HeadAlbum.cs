/*
 * Code-behind for a head-image album page. The owner comes from query key "r[0]", defaulting to
 * the signed-in UserID, and key "r[1]" (default "0") is passed to Photo.HeadInfoList. Page_Load
 * must resolve r first, because albumContent and setWhos both read it. albumContent renders the
 * photos as a three-column HTML table into AlbumContent and sets PhotoCount, while setWhos fills
 * the owner's name and head image. The toc control is shown only when the owner is the viewer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using VelmeRia.BLL.User;
using VelmeRia.Model;
using VelmeRia.BLL;
using System.Web;



namespace VelmeRia.Web.user.Album
{
    public class HeadAlbum : VelmeRia.Web.UI.Page.UserPage
    {
        protected string AlbumContent;
        protected HtmlGenericControl pagetitle;
        protected HtmlGenericControl toc;
        protected HtmlGenericControl SuccessMSG;

        /// <summary>
        /// r[0] holds the album owner's user id and r[1] the first argument given to HeadInfoList;
        /// both stay strings and are converted at each use, so a non-numeric query value makes
        /// Convert.ToInt32 throw.
        /// </summary>
        protected string[] r = new string[] { "", "" };
        protected string errmsg = "";
        protected int PhotoCount = 0;

        protected string Whos = "我";
        protected string WhosHeadImage = "";
        protected AlbumInfo AbInf = new AlbumInfo();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(Request.QueryString["r[0]"]))
            {
                r[0] = Request.QueryString["r[0]"];
            }
            else
            {
                r[0] = UserID.ToString();
            }
            if (!string.IsNullOrEmpty(Request.QueryString["r[1]"]))
            {
                r[1] = Request.QueryString["r[1]"];
            }
            else
            {
                r[1] = Convert.ToString(0);
            }
            AbInf.AlbumID = 0;
            AbInf.Title = "头像相册";
            AbInf.UserID = Convert.ToInt32(r[0]);
            if (Convert.ToInt32(r[0]) == UserID)
            {
                toc.Visible = true;
            }
            else
            {
                toc.Visible = false;
            }
            SuccessMSG.Visible = false;
            // A success message left in session is shown once and then removed, so a refresh does
            // not show it again.
            if (Session["SuccessMSG"] != null)
            {
                SuccessMSG.InnerText = Session["SuccessMSG"].ToString();
                SuccessMSG.Visible = true;
                Session.Remove("SuccessMSG");
            }

            albumContent();
            setWhos();
        }

        protected void albumContent()
        {
            Photo p = new Photo();

            List<PhotoInfo> l = p.HeadInfoList( Convert.ToInt32(r[1]),Convert.ToInt32(r[0]));
            StringBuilder sb = new StringBuilder();
            sb.Append("<tr>\n");
            for (int i = 0; i < l.Count; i++)
            {
                sb.Append("<td>\n");
                sb.Append("                <a class=\"photo\" href=\"PhotoView.aspx?r[0]=" + l[i].PhotoID + "&r[1]=" + l[i].AlbumID + "&r=" + l[i].UploadUser + "\">\n");
                sb.Append("                    <img src=\"" + GetSmallHeadPic(l[i].FilePath,2, l[i].UploadUser) + "\" alt=\"" + HttpUtility.HtmlEncode(l[i].Description) + "\" /></a></td>\n");
                // After every third cell the row is closed, and a new row is opened only if photos
                // remain; six photos give exactly two rows.
                if ((i + 1) % 3 == 0)
                {
                    sb.Append("</td></tr>");
                    if (i < l.Count-1)
                    {
                        sb.Append("<tr>");
                    }
                }
            }
            PhotoCount = l.Count;
            AlbumContent = sb.ToString();
        }
        protected void setWhos()
        {
            User u = new User();
            UserInfo ui = u.GetUserInfo(Convert.ToInt32(r[0]));
            Photo p=new Photo();
            Whos = ui.Username;
              WhosHeadImage = GetHeadImage(ui.UserID);
        }




}

   
}
