/*
 * Shows blog entries in pages of 20. By default it lists the blog_friend_list query for this user
 * id; with a=about it lists the blog_aboutme_list query filtered by user name. BindData picks the
 * query and runs Input.FilterLogHTML over each row's Content. It then binds the repeater and
 * builds a pager only when the total exceeds one page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using VelmeRia.BLL;
using VelmeRia.Model;
using VelmeRia.Web.UI.Page;
using VelmeRia.Web.UI.Control;
using VelmeRia.Common;
using VelmeRia.BLL.User;
namespace VelmeRia.Web.user.blog
{
    public class frdblog : UserPage
    {
        protected HtmlGenericControl pagetitle;
        protected HtmlForm form1;
        protected Literal LtrNum;
        protected Repeater RptData;
        protected HtmlGenericControl DivPage;

        /// <summary>
        /// Set to true in "about" mode so the markup can tell the two lists apart.
        /// </summary>
        protected bool babt = false;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                BindData();
                this.DataBind();
            }
        }

        protected void BindData()
        { int num; int pageCount;
        int Page = 1;
        // Defaults to page 1; Convert.ToInt32 throws on a non-numeric Page value.
        if (Request.QueryString["Page"] != null) Page = Convert.ToInt32(Request.QueryString["Page"]);
        string url = "frdblog.aspx";
        DataTable dt = null;
        // Matches "about" case-insensitively. The pager url keeps a=about so page links stay in
        // this mode.
        if (Request.QueryString["a"] != null && Request.QueryString["a"].ToLower() == "about")
        {
            url += "?a=about";
            babt = true;
            dt = UtilPage.GetPage("blog_aboutme_list", Page, 20, out num, out pageCount, new SqlConditionInfo("@UserName", UserName, System.TypeCode.String) { Blur = 3 });
        }
        else
        {
            dt = UtilPage.GetPage("blog_friend_list", Page, 20, out num, out pageCount, new SqlConditionInfo("@UserID", UserID, System.TypeCode.Int32));
        }
        // Rewrites Content in place before binding, so the repeater only ever sees filtered HTML.
        for (int i = 0; i < dt.Rows.Count; i++) { dt.Rows[i]["Content"] = Input.FilterLogHTML(dt.Rows[i]["Content"].ToString()); }
        RptData.DataSource = dt;
        RptData.DataBind();
        LtrNum.Text = num.ToString();
        // For example, num=45 builds a pager across the pages, while num=20 fits on one page and
        // hides DivPage.
        if (num > 20) { DivPage.InnerHtml = PageNavigator.Pagination(Page, pageCount, url); } else { DivPage.Visible = false; }
        }
    }
}
