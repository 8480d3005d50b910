/*
 * Lists the current user's financial entries twenty per page, using UtilPage.GetPage with the
 * user's ID as the @UserID condition. Each row's Amount is split into Income and Expenditure
 * display columns, the rows are bound to RptFamily, and a pager is added when there are more than
 * twenty entries. On every request the list is bound first; then, if the form posts Type as Del,
 * one entry is deleted by the posted ID and a plain text result is written.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using VelmeRia.Web.UI;
using VelmeRia.BLL.User;
using VelmeRia.Model;
using System.Data;
using VelmeRia.Common;
using VelmeRia.Web.UI.Control;

namespace VelmeRia.Web.user.Financial
{
    public class FriendFinancial : VelmeRia.Web.UI.Page.UserPage
    {
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtYear;
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtDay;
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtID;
        protected System.Web.UI.WebControls.Repeater RptFamily;
        protected System.Web.UI.HtmlControls.HtmlGenericControl DivPage;

        /// <summary>
        /// Business object used here only by DelF to delete an entry.
        /// </summary>
        VelmeRia.BLL.User.Financial fc = new VelmeRia.BLL.User.Financial();
        protected void Page_Load(object sender, EventArgs e)
        {
            BindData();
            try
            {
                if (Request.Form["Type"] == "Del") { DelF(); }
            }
            catch
            {
            }
        }

        protected void BindData()
        {
            int totalCount = 0, totalPageCount = 0, curPage = 0;
            // A missing Page query value becomes 0 through Convert.ToInt32(null); a non-numeric
            // one throws, and this call is outside any try.
            curPage = Convert.ToInt32(Request.QueryString["Page"]);
            SqlConditionInfo condition0 = new SqlConditionInfo("@UserID", UserID, TypeCode.Int32);
            DataTable dt = UtilPage.GetPage("FriendFinancial_aspx", curPage, 20, out totalCount, out totalPageCount, condition0);
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    // Both columns are added to the returned table so the repeater can bind to
                    // them; a row whose Name is neither 支出 nor 收入 leaves both columns empty.
                    dt.Columns.Add("Income", typeof(string));
                    dt.Columns.Add("Expenditure", typeof(string));
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        if (dt.Rows[i]["Name"].ToString() == "支出")
                        {
                            // Example: an expenditure row with Amount 35 shows Income ￥：0 and
                            // Expenditure ￥：35.
                            dt.Rows[i]["Income"] = "￥：0";
                            dt.Rows[i]["Expenditure"] = "￥：" + dt.Rows[i]["Amount"].ToString();
                        }
                        else if (dt.Rows[i]["Name"].ToString() == "收入")
                        {
                            dt.Rows[i]["Income"] = "￥：" + dt.Rows[i]["Amount"].ToString();
                            dt.Rows[i]["Expenditure"] = "￥：0";
                        }
                    }
                    RptFamily.DataSource = dt;
                    RptFamily.DataBind();
                }
            }
            // totalCount is filled only by GetPage; 21 entries draw a pager, while 20 or fewer do
            // not.
            if (totalCount > 20)
            {
                DivPage.InnerHtml = PageNavigator.Pagination(curPage, totalPageCount, "FriendFinancial.aspx");
            }
        }
        public void DelF()
        {
            // The current UserID is passed along with the entry ID, and only a return of exactly 1
            // counts as success; a missing or non-numeric ID makes int.Parse throw, which
            // Page_Load's empty catch absorbs.
            if (fc.DelFinancial(int.Parse(Request.Form["ID"]), UserID) == 1)
            {
                Response.Write("删除成功！");
                Response.End();
            }
            else
            {
                Response.Write("删除失败！");
                Response.End();
            }
        }
    } 
}
