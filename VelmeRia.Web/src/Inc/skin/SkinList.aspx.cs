/*
 * Code-behind for a page whose Page_Load is empty, so requests just render the page's markup and
 * form.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace VelmeRia.Web.Inc.skin
{
    public partial class SkinList : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
