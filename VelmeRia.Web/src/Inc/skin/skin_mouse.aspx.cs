/*
 * Code-behind whose load handler is empty, so the page serves only its markup and form, with no
 * server-side logic.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace VelmeRia.Web.Inc.skin
{
     public partial class skin_mouse : System.Web.UI.Page
     {
          protected void Page_Load(object sender, EventArgs e)
          {

          }
     }
}
