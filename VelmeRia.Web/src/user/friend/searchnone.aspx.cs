/*
 * Prepares a page that echoes a search term: on first load it trims and URL-decodes the r value
 * into searchname, then data-binds the page so binding expressions can show it.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using VelmeRia.BLL;
using VelmeRia.Common;
using VelmeRia.Model;
using VelmeRia.Web;
using VelmeRia.Web.UI.Page;

namespace VelmeRia.Web.user.friend
{
    public class searchnone : UserPage
    {
        protected System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;

        protected string searchname = string.Empty;




        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Request["r"] looks in the query string, form, cookies and server variables; when
                // r is absent everywhere, Trim throws.
                searchname = Input.URLDecode(Request["r"].Trim());
                DataBind();
            }
        }
    }
}
