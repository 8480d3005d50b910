/*
 * Copies the type query value into the hidden input txtType on the first request, so the page
 * carries it in its markup.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace VelmeRia.Web.user.Account
{
    public class MSNHelp : System.Web.UI.Page
    {
        protected global::System.Web.UI.HtmlControls.HtmlTitle pagetitle;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtType;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // A request without a type value makes QueryString return null, and ToString then
                // throws NullReferenceException.
                this.txtType.Value = Request.QueryString["type"].ToString();
            }
        }
    }
}
