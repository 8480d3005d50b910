/*
 * Lists the current user's blog drafts 20 per page and also handles an Ajax delete. A first
 * request that posts Option=Delete removes the draft with the posted ID for this UserID, answers
 * "1" or "0", and ends before any binding.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using VelmeRia.Web.UI.Page;
using VelmeRia.BLL.User;
using VelmeRia.Model;
using VelmeRia.Web.UI.Control;

namespace VelmeRia.Web.user.blog {
    public class draft : UserPage {
        protected HtmlGenericControl pagetitle;
        protected HtmlForm form1;
        protected Literal LtrNum;
        protected Repeater RptData;
        protected HtmlGenericControl DivPage;

        protected void Page_Load(object sender, EventArgs e) {
            if (!IsPostBack) {
                if (Request.Form["Option"] == "Delete") {
                    try {
                        int blogID = int.Parse(Request.Form["ID"]);
                        Blog bll = new Blog();
                        bll.DelDraft(UserID, blogID);
                        Response.Write("1");
                    }
                    catch {
                        Response.Write("0");
                    }
                    // Response.End stops the request here, so the draft list is not rendered into
                    // the Ajax reply.
                    Response.End();
                }
                BindData();
                DataBind();
            }
        }
        protected void BindData() {
            int RecordCount, PageCount;
            int curr_page = 1;
            if (Request.QueryString["Page"] != null) curr_page = Convert.ToInt32(Request.QueryString["Page"]);
            DataTable dt;
            // The blog_draft query is filtered by the current UserID through the @UserID
            // condition.
            dt = UtilPage.GetPage("blog_draft", curr_page, 20, out RecordCount, out PageCount, new SqlConditionInfo("@UserID", UserID, TypeCode.Int32));
            RptData.DataSource = dt;
            RptData.DataBind();
            LtrNum.Text = RecordCount.ToString();
            // The navigator is shown only when there is more than one page of 20; for example, 45
            // records show it and 20 records hide it.
            if (RecordCount > 20) {
                DivPage.InnerHtml = PageNavigator.Pagination(curr_page, PageCount, "draft.aspx");
            }
            else {
                DivPage.Visible = false;
            }
        }
    }
}
