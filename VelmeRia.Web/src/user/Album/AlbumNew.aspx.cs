/*
 * Creates a photo album from a posted form and then sends the user on to photoAdd.aspx for the new
 * album. A form post carrying a title, a description and a privacy code goes through SaveAlbum,
 * which fills an AlbumInfo, stores it with Album.Add and redirects using the id from LastAlbumID.
 * An empty title or a failed add stores a message in Session["ErrMSG"] and redirects elsewhere. A
 * server-control postback skips saving and redirects straight to photoAdd.aspx with the filtered a
 * and r query values and the user's id.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using VelmeRia.BLL.User;
using VelmeRia.Model;
using VelmeRia.Common;

namespace VelmeRia.Web.user.Album
{
    public class AlbumNew : VelmeRia.Web.UI.Page.UserPage
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The postback redirect comes before the form check. Response.Redirect with one
            // argument ends the response, so a postback never reaches SaveAlbum.
            if (this.Page.IsPostBack)
            {
                string action = Input.Filter(Request.QueryString["a"]);

                string albumId = Input.Filter(Request.QueryString["r"]);

                Response.Redirect("photoAdd.aspx?a=" + action + "&r=" + albumId + "&u=" + UserID);

                Response.End();
            }

            // Any non-empty form on a first request is treated as a new-album submission.
            if (Request.Form.Count > 0)
            {
                SaveAlbum();
            }
        }

        protected void SaveAlbum()
        {
            string title = Input.Filter(Request.Form["title"]);

            string desc = Input.Filter(Request.Form["desc"]);

            string attr = Input.Filter(Request.Form["attr"]);

            // An empty filtered title stores the message and redirects back; the redirect ends the
            // request, so no album is added.
            if (title == "")
            {
                Session["ErrMSG"] = "<ul><li>相册的名称不能为空</ul>";
                Response.Redirect("AlbumNew.aspx");
            }

            VelmeRia.BLL.User.Album bll = new VelmeRia.BLL.User.Album();

            AlbumInfo info = new AlbumInfo();

            info.Title = title;

            info.UserID = UserID;

            info.Description = desc;

            info.ImagesCount = 0;

            info.CreateTime = DateTime.Now;

            // Privacy codes 0 to 3 map to All, NetFriend, Friend and Private; a missing or unknown
            // code falls back to All.
            switch (attr)
            {
                case "0":
                    info.Privacy = EnumPrivacy.All;
                    break;
                case "1":
                    info.Privacy = EnumPrivacy.NetFriend;
                    break;
                case "2":
                    info.Privacy = EnumPrivacy.Friend;
                    break;
                case "3":
                    info.Privacy = EnumPrivacy.Private;
                    break;
                default:
                    info.Privacy = EnumPrivacy.All;
                    break;
            }

            // A return value of 1 clears any earlier message and redirects to the new album.
            // Because that redirect ends the request, the code after this block runs only when Add
            // does not return 1.
            if (bll.Add(info) == 1)
            {
                Session.Remove("ErrMSG");

                Response.Redirect("photoAdd.aspx?r=" + bll.LastAlbumID(UserID) + "&u=" + UserID);
            }
            else
            {
                Session["ErrMSG"] = "<li>添加相册失败";
            }

            // Wraps the stored list item in a ul element before the final redirect shows it.
            if (Convert.ToString(Session["ErrMSG"]) != "")
            {
                Session["ErrMSG"] = "<ul>" + Convert.ToString(Session["ErrMSG"]) + "</ul>";
            }
            Response.Redirect("AlbumAdd.aspx");
        }
    }
}
