/*
 * Page_Load does nothing, so what the page shows rests on its markup and the UserPage base class.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using VelmeRia.BLL.User;
using VelmeRia.Common;

namespace VelmeRia.Web.user.friend
{
    public partial class search : VelmeRia.Web.UI.Page.UserPage
    {


        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
