/*
 * Code-behind whose only handler, Page_Load, is empty, so the page adds no logic of its own to
 * what it inherits from pdo.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace VelmeRia.Web.API
{
    using System;

    using VelmeRia.API.Interface;
    using VelmeRia.Common;
    using VelmeRia.Model;

    public partial class pdoservice : pdo
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
