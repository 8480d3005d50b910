/*
 * Management menu page code-behind that derives from ManagePage and runs no logic of its own on
 * load, since its Page_Load handler is empty.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Xml.XPath;
using VelmeRia.Common;
using VelmeRia.Config;

namespace VelmeRia.Web.manage
{
    public partial class Menu :UI.Page.ManagePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
