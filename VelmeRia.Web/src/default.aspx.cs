/*
 * Site entry page: Page_Load redirects every request to /user/index.aspx, so none of this page's
 * own markup is sent.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using VelmeRia.Manage;
using VelmeRia.Web.UI.Page;

namespace VelmeRia.Web
{
    public partial class _default : BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Response.Redirect("/user/index.aspx");
        }
    }
}
