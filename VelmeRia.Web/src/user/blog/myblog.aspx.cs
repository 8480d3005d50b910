/*
 * Shows the signed-in user's own blog posts twenty per page. When a=archive is set, the posts are
 * bound to RptImpact and RptData is hidden; otherwise they are bound to RptData and RptImpact is
 * hidden. On the first request, an r value naming another user redirects to userblog.aspx.
 * BindData then fetches the page for UserID, filters each post's Content through
 * Input.FilterLogHTML and binds one of the two repeaters.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using VelmeRia.Model;
using VelmeRia.BLL.User;
using VelmeRia.Common;

namespace VelmeRia.Web.user.blog
{
    public partial class myblog : UI.Page.UserPage
    {
        protected bool istit = false;
        protected int myid;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Data is fetched and bound only on the first request, not on postbacks.
            if (!IsPostBack)
            {
                if (Request.QueryString["r"] != null && Request.QueryString["r"].Trim() != string.Empty)
                {
                    // int.Parse throws if r is not numeric.
                    myid = int.Parse(Request.QueryString["r"]);
                    if (myid != UserID) Response.Redirect("userblog.aspx?r=" + myid);
                }

                // After the redirect check, myid is always the current user, because a different r
                // has already left the page.
                myid = UserID;

                BindData();
                DataBind();
            }
        }

        protected void BindData()
        {
            int rsCount, index;
            int page = 1;
            // A missing Page value defaults to page 1.
            if (Request.QueryString["Page"] != null) page = Convert.ToInt32(Request.QueryString["Page"]);
            DataTable dtCountry = UtilPage.GetPage("blog_list", page, 20, out rsCount, out index, new SqlConditionInfo("@UserID", myid, TypeCode.Int32));

            string linkurl = "myblog.aspx";
            for (int i = 0; i < dtCountry.Rows.Count; i++)
            {
                // Content is filtered in the DataTable itself before binding, so both repeaters
                // show the filtered text.
                dtCountry.Rows[i]["Content"] = Input.FilterLogHTML(dtCountry.Rows[i]["Content"].ToString());
            }
            if (Request.QueryString["a"] != null && Request.QueryString["a"].ToLower() == "archive")
            {
                RptImpact.DataSource = dtCountry;
                RptImpact.DataBind();
                istit = true;
                RptData.Visible = false;
                // The archive flag is added to the pager link so later pages stay in archive mode.
                linkurl += "?a=archive";
            }
            else
            {
                RptData.DataSource = dtCountry;
                RptData.DataBind();
                RptImpact.Visible = false;
            }
            LtrCount.Text = rsCount.ToString();
            // The pager appears only above 20 posts, for example 21 posts make 2 pages; otherwise
            // the pager area is hidden.
            if (rsCount > 20)
            {
                DivPage.InnerHtml = UI.Control.PageNavigator.Pagination(page, index, linkurl);
            }
            else
            {
                DivPage.Visible = false;
            }
        }
    }


}
