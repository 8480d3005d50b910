/*
 * Lists the current user's family records twenty to a page and handles a delete request posted
 * back to the same page. Page_Load always binds the list first; a form post with Type=Del then
 * calls DelF, which writes a plain-text result and ends the response, so for that request the list
 * is not rendered.
 */
using System;
using System.Web.UI.HtmlControls;
using VelmeRia.Web.UI.Page;
using VelmeRia.Web.UI.Control;
using VelmeRia.Model;
using VelmeRia.Common;
using VelmeRia.BLL.User;

namespace VelmeRia.Web.user.Financial
{
    public partial class FamilyList : UserPage
    {
        private VelmeRia.BLL.User.Financial fc = new VelmeRia.BLL.User.Financial();
        protected void Page_Load(object sender, EventArgs e)
        {
            BindData();
            // Any exception, such as a missing or non-numeric ID in DelF, is swallowed and the
            // page renders normally; the abort raised by Response.End is rethrown by the runtime
            // after the empty catch.
            try
            {
                if (Request.Form["Type"] == "Del")
                {
                    DelF();
                }
            }
            catch
            {

            }
        }

        protected void BindData()
        {
            int totalrecord; int pr; int currentpage = 0;
            currentpage = Convert.ToInt32(Request.QueryString["Page"]);
            SqlConditionInfo wb1 = new SqlConditionInfo("@UserID", UserID, TypeCode.Int32);
            System.Data.DataTable dt = UtilPage.GetPage("FamilyList_aspx", currentpage, 20, out totalrecord, out pr, wb1);
            if (dt != null && dt.Rows.Count > 0)
            {
                RptFamily.DataSource = dt;
                RptFamily.DataBind();
            }

            // The pager appears only past one full page: 21 records produce it, 20 do not.
            if (totalrecord > 20)
            {
                DivPage.InnerHtml = PageNavigator.Pagination(currentpage, pr, "FamilyList.aspx");
            }
        }
        public void DelF()
        {
            if (fc.DelFamily(int.Parse(Request.Form["ID"]), UserID) == 1)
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
