/*
 * Responds to each load by calling the DrawImage method inherited from ImagePage with the argument
 * 5; the page adds no other logic.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using VelmeRia.BLL.User;
using VelmeRia.Common;
using VelmeRia.Web.UI.Page;

namespace VelmeRia.Web
{
    public partial class Image : VelmeRia.Web.UI.Page.ImagePage
    {
          protected void Page_Load(object sender, EventArgs e)
          {
               this.DrawImage(5);
          }
    }
}
