/*
 * UserPage subclass whose Page_Load is empty, so it adds no request handling of its own.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using VelmeRia.Web.UI.Page;

namespace VelmeRia.Web.user.friend
{
    public partial class finder : UserPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
