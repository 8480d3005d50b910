/*
 * Shows the text of the "r" query parameter in the LtrMsg literal. Without r, the literal keeps
 * whatever its markup sets, because the code only assigns when the parameter is present.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
namespace VelmeRia.Web.user
{
    public class ErrorPage : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlTitle pagetitle;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.Literal LtrMsg;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request.QueryString["r"] != null)
                LtrMsg.Text = Request.QueryString["r"];
        }
    }
}
