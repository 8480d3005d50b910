/*
 * Code-behind for a skin page that declares only a form; its load handler does nothing, so all
 * output comes from the markup.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using VelmeRia.Model;
using VelmeRia.BLL.User;

namespace VelmeRia.Web.Inc.skin
{
    public class skin_mood : System.Web.UI.Page
    {
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
