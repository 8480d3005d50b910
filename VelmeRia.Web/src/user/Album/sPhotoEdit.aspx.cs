/*
 * Edits the description, cover flag and album of the single photo named by the r query value.
 * Page_Load loads that photo into Phi and may handle the sethead action. It then builds the edit
 * form HTML into FormContent and, when any form data is posted, calls SaveEdit, which saves the
 * changes and redirects to the photo view. Phi is shared state read by formContent, albumselect
 * and SaveEdit. Photos of PhotoType 0 are handled as head pictures, where setting the cover also
 * refreshes the headpic cookie value. Photos of PhotoType 1 get an album selector.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using System.Text;
using VelmeRia.Model;
using VelmeRia.BLL.User;

namespace VelmeRia.Web.user.Album
{
    /// <summary>
    /// 编辑单张照片
    /// </summary>
    public partial class sPhotoEdit : UI.Page.UserPage
    {
        /// <summary>
        /// Holds the raw r query value and stays empty when r is absent.
        /// </summary>
        protected string R = "";
        protected string errmsg = "";
        public string FormContent = "";
        protected int PhotoCount = 0;
        protected PhotoInfo Phi = new PhotoInfo();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(Request.QueryString["r"]))
            {
                R = Request.QueryString["r"];
            }

            Photo photo = new Photo();
            Phi = photo.Info(Convert.ToInt32(R));

            string action = Request.QueryString["action"];
            // sethead applies only to a PhotoType 0 photo uploaded by the current user; in any
            // other case the page goes on to render the edit form.
            if (action == "sethead")
            {
                if (Phi.PhotoType == 0 && Phi.UploadUser == UserID)
                {
                    photo.SetCover(Convert.ToInt32(R), UserID, true);
                    // Stores the user's new head path under headpic in cookieToken, so the cookie
                    // value matches the cover just set.
                    this.cookieToken["headpic"] = GetHeadPath(UserID);
                    Session["successMSG"] = "设置头像成功";
                     Response.Redirect("photoview.aspx?r[0]=" + R);
                }
            }

            // The form is built before SaveEdit runs, but SaveEdit redirects on every path, so the
            // built form is only seen on requests with no posted data.
            formContent();
			if (Request.Form.Count>0)
			{
				SaveEdit();			
			}

            
        }

        protected void formContent()
        {
            StringBuilder sb = new StringBuilder();
            string cover = "";
            // cover holds the literal checked attribute, which is placed inside the checkbox tag
            // below.
            if (Phi.IsCover)
            {
                cover = "checked";
            }
            sb.Append("<ul>\n");
            sb.Append(" <li>\n");
            sb.Append("     <div class=\"pe-thumb\">\n");
            // Type 1 photos use GetSmallPic for the thumbnail; other photos use GetSmallHeadPic
            // with the uploader's id.
            if (Phi.PhotoType == 1)
            {
                sb.Append("         <p><img src=\"" + GetSmallPic(Phi.FilePath, 2) + "\" alt=\"#\" /></p>\n");
            }
            else
            {
                sb.Append("         <p><img src=\"" + GetSmallHeadPic(Phi.FilePath, 2, Phi.UploadUser) + "\" alt=\"#\" /></p>\n");
            }
            // The checkbox value is PhotoID, and SaveEdit compares the posted coverid against it.
            sb.Append("         <p><label for=\"p-cov-1\"><input type=\"checkbox\" name=\"coverid\" value=\"" + Phi.PhotoID + "\" id=\"p-cov-1\" " + cover + "/> 设置为封面</label></p>\n");
            sb.Append("     </div>");

            sb.Append("     <div class=\"pe-info\">\n");
            sb.Append("         <p>描述：</p>\n");
            // Field names embed PhotoID, for example caption[42] for photo 42, and SaveEdit reads
            // back the same keys.
            sb.Append("         <p><textarea name=\"caption[" + Phi.PhotoID + "]\" maxlength=\"1000\">" + HttpUtility.HtmlEncode(Phi.Description) + "</textarea></p>\n");
            if (Phi.PhotoType == 1)
            {
                // Only type 1 photos get the album list. For other photos no ab[...] field is
                // posted, and SaveEdit then sets AlbumID to 0.
                sb.Append("         <p>相册：" + albumselect("ab[" + Phi.PhotoID + "]", Phi.AlbumID) + "</p>\n");
            }
            sb.Append("     </div>\n");
            sb.Append(" </li>\n");
            sb.Append("</ul>\n");

            sb.Append("<p class=\"act\">\n");
            sb.Append(" <input type=\"submit\" class=\"f-button\" value=\"保存编辑\" />\n");
            sb.Append(" <input type=\"button\" class=\"f-alt\" value=\"返回照片\" onclick=\"window.location='PhotoView.aspx?r[0]=" + Phi.PhotoID + "&r[1]=" + Phi.AlbumID + "'\"/>\n");
            sb.Append("</p>");

            FormContent = sb.ToString();
        }

        protected void SaveEdit()
        {
            //保存
            if (Phi.UploadUser != UserID)
            {
                Session["successMSG"] = "编辑失败";
                Response.Redirect("Photoview.aspx?r[0]=" + Phi.PhotoID + "&r[1]=" + Phi.AlbumID);
                return;
            }
            string cover = Request.Form["coverid"];
            string AlbumID = Request.Form["ab[" + Phi.PhotoID + "]"];
            PhotoInfo phi = Phi;
            Photo photo = new Photo();
            phi.Description = Request.Form["caption[" + Phi.PhotoID + "]"];
            // An unchecked checkbox is not posted, so cover is null here and IsCover keeps its
            // loaded value; unchecking the box does not clear an existing cover.
            if (cover == Convert.ToString(Phi.PhotoID))
            {
                phi.IsCover = true;
                // Head photos pass true to SetCover and refresh headpic; album photos pass false.
                if (Phi.PhotoType == 0)
                {
                    photo.SetCover(Phi.PhotoID, UserID, true);
                    this.cookieToken["headpic"] = GetHeadPath(UserID);
                }
                else
                {
                    photo.SetCover(Phi.PhotoID, UserID, false);
                }
            }
            // int.Parse throws on a null or non-numeric value, and the catch turns that into
            // AlbumID 0.
            try
            {
                phi.AlbumID = int.Parse(AlbumID);
            }
            catch
            {
                phi.AlbumID = 0;
            }

            // Edit returning 1 counts as success; the message goes into Session for the view page
            // to display.
            if (photo.Edit(phi) == 1)
            {
                Session["successMSG"] = "编辑成功";
            }
            else
            {
                Session["successMSG"] = "编辑失败";
            }
            Response.Redirect("Photoview.aspx?r[0]=" + phi.PhotoID + "&r[1]=" + phi.AlbumID);
        }

        /// <summary>
        /// 生成相册选择列表框
        /// </summary>
        /// <param name="name"></param>
        /// <param name="currentid"></param>
        /// <returns></returns>
        protected string albumselect(string name, int currentid)
        {
            // Lists the current user's albums as options valued by AlbumID and marks the one equal
            // to currentid as selected. For example, a currentid of 5 selects the option with
            // value 5; if no album matches, nothing is marked.
            BLL.User.Album bllAlbum = new BLL.User.Album();
            List<AlbumInfo> listAlbum = bllAlbum.AlbumList(UserID);
            System.Text.StringBuilder sb = new StringBuilder();
            sb.Append("<select name=\"" + name + "\">");
            for (int i = 0; i < listAlbum.Count; i++)
            {
                string selected = "";
                if (listAlbum[i].AlbumID == currentid)
                {
                    selected = "selected";
                }
                sb.Append("<option value=\"" + listAlbum[i].AlbumID + "\" " + selected + ">" + listAlbum[i].Title + "</option>");
            }
            sb.Append("</select>");
            return sb.ToString();
        }
    }
}
