/*
 * Head photo upload page. Each load fetches two head image paths for the current user. A postback
 * runs the upload through HeadUpload, stores any error text in session as ErrMSG, and redirects
 * back to this page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using VelmeRia.Common;
using VelmeRia.Model;
using VelmeRia.Web.UI.Page;

namespace VelmeRia.Web.user.Space
{
    public partial class UserHeadPhoto : UserPage
    {
        /// <summary>
        /// Static, so one value is shared by every request and every user of this page class
        /// instead of being held per request.
        /// </summary>
        public static string GetDivStr = string.Empty;
        BLL.User.Space sp = new BLL.User.Space();
        protected string availExtension = "JPG|GIF|PNG";
        protected int availFileLength = 512000;
        protected int suctag = 0;
        protected string HeadImage = "";
        protected string HeadImage2 = "";
        protected string errmsg = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            this.HeadImage = ("" + base.GetHeadImage());
            this.HeadImage2 = ("" + base.GetHeadImage(this.UserID, 2));
            if (base.Page.IsPostBack)
            {
                // Only postbacks reach this notice: a non-empty cr value sets it, and anything
                // else clears it.
                if (Request.QueryString["cr"] != string.Empty && Request.QueryString["cr"] != null)
                {
                    GetDivStr = "<div style=\"padding:5px;margin:5px;margin-bottom:0;border:#F45803 1px solid;background-color:#FDFA05;color:#F45803;clear:both;\">您是第一次登陆本系统，请您完善基本资料。以方便未来的朋友认识您！特别是您的头像！</div>";
                }
                else
                {
                    GetDivStr = string.Empty;
                }
                upfile();
                // An empty errmsg counts as success. Otherwise the error is wrapped in ul and kept
                // in session across the redirect.
                if (errmsg != "")
                {
                    base.Session.Remove("ErrMSG");
                    base.Session["ErrMSG"] = "<ul>" + errmsg + "</ul>";
                    base.Response.Redirect("UserHeadPhoto.aspx");
                }
                else
                {
                    base.Session.Remove("ErrMSG");
                    this.suctag = 1;
                    base.Response.Redirect("UserHeadPhoto.aspx");
                }
            }
        }

        protected void upfile()
        {
            // SaveFile returns error text, which Page_Load treats as success when empty.
            BLL.User.PicService.PicUpload pl = new BLL.User.PicService.HeadUpload(UserID, 0);
            errmsg = pl.SaveFile();
        }
    }
}
