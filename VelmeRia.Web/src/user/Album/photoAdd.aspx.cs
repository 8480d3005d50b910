/*
 * Uploads photos into an existing album identified by the r query value. Page_Load first loads
 * that album into ABI, because both the permission check and upfile need its owner, group and id.
 * A user who is not the owner must be a member of the album's group. On postback the upload runs.
 * Any error text is stored in session and the page reloads. Otherwise the user goes to the edit
 * page for a personal album, or to the album view for a group album.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using VelmeRia.Common;
using VelmeRia.Model;
using VelmeRia.BLL;
using VelmeRia.BLL.User;
using VelmeRia.Web.UI.Page;
namespace VelmeRia.Web.user.Album
{
    //图片上传
    public class photoAdd : UserPage
    {
        protected HtmlGenericControl pagetitle;
        protected HtmlForm puform;

        protected string availExtension = "JPG|GIF|PNG";
        /// <summary>
        /// 2,048,000 bytes, slightly under 2 MiB (2,097,152 bytes).
        /// </summary>
        protected int availFileLength = 2048000;
        protected string R = "";

        /// <summary>
        /// Holds the optional r[0] and r[1] query values; each stays an empty string when its
        /// parameter is absent.
        /// </summary>
        protected string[] r = new string[] { "", "" };
        protected string errmsg="";

        protected AlbumInfo ABI = new AlbumInfo();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(Request.QueryString["r"]))
            {
                R = Request.QueryString["r"];
            }
            else
            {
                PageError("缺少必要的参数", Request.RawUrl);
            }

            if (!string.IsNullOrEmpty(Request.QueryString["r[0]"]))
            {
                r[0] = Request.QueryString["r[0]"];
            }
            if (!string.IsNullOrEmpty(Request.QueryString["r[1]"]))
            {
                r[1] = Request.QueryString["r[1]"];
            }

            // Must run before the ownership check below, which reads ABI.UserID and ABI.GroupID.
            setCurrentAlbumInfo();

            GroupMember GM_BLL = new GroupMember();
            // The album owner passes at once; anyone else needs membership of the album's group.
            if (this.UserID != ABI.UserID)
            {
                if (!GM_BLL.IsGroupMember(this.UserID, ABI.GroupID))
                {
                    PageError("不是你的相册，你没有权限增加照片", Request.RawUrl);
                }
            }

            if (this.Page.IsPostBack)
            {
                upfile();
                // An empty errmsg means the upload succeeded.
                if (errmsg != "")
                {
                    Session.Remove("ErrMSG");
                    Session["ErrMSG"] = "<ul>" + errmsg + "</ul>";
                    // Reloads the same album page with r and the user id, so the session message
                    // appears there.
                    Response.Redirect("photoAdd.aspx?r=" + R + "&u=" + UserID);
                }
                else //转向
                {
                    Session.Remove("ErrMSG");
                    // A GroupID of 0 marks a personal album.
                    if (ABI.GroupID == 0)
                    {
                        Response.Redirect("PhotoEdit.aspx?r=" + R);
                    }
                    else
                    {
                        Response.Redirect("Albumview.aspx?r[1]="+ABI.AlbumID+"");
                    }
                }
            }
            
        }

        protected void upfile()
        {
            // The uploader gets the user and album id. The string SaveFile returns becomes errmsg,
            // which is empty on success.
            BLL.User.PicService.PicUpload pu = new BLL.User.PicService.PhotoUpload(UserID, ABI.AlbumID);
            errmsg = pu.SaveFile();
        }

        protected void setCurrentAlbumInfo() {
            VelmeRia.BLL.User.Album BLL = new VelmeRia.BLL.User.Album();
            // R is converted with Convert.ToInt32, so a non-numeric r throws here.
            ABI = BLL.Info(Convert.ToInt32(R));
        }
    }
}
