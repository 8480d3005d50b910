/*
 * Page with no code of its own; Page_Load is empty, so the markup renders alone.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace VelmeRia.Web.user.faxie
{
    public partial class _default : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
