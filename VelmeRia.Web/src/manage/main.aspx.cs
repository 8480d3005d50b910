/*
 * Admin main page code-behind; it declares only a title control, and its load handler is empty.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
namespace VelmeRia.Web.manage
{
    public class main : VelmeRia.Web.UI.Page.ManagePage
    {
        protected HtmlGenericControl pagetitle;

        protected void Page_Load(object sender, EventArgs e)
        {
            
        }
    }
}
