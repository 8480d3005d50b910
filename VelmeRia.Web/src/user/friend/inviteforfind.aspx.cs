/*
 * Page_Load is empty: the code-behind only declares the pagetitle control, and everything shown
 * comes from the page markup and the UserPage base.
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

namespace VelmeRia.Web.user.friend
{
    public class inviteforfind : VelmeRia.Web.UI.Page.UserPage
    {

        protected System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
