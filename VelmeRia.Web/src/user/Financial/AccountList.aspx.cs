/*
 * Lists the current user's income and expense records twenty per page, and also answers a delete
 * request posted from the page. Every request first runs BindData, which pages the records through
 * UtilPage.GetPage using the current UserID. BindData then adds two display columns, Income and
 * Expenditure, and fills blank category and family-member cells before binding the repeater. Only
 * after binding does Page_Load check the posted Type field. When that field is "Del", DelF writes
 * a short text result and ends the response, so the client gets the message instead of the list.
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
using VelmeRia.Common;
using VelmeRia.Web.UI.Control;
using VelmeRia.Web.UI.Page;
using VelmeRia.BLL.User;
namespace VelmeRia.Web.user.Financial
{
    public partial class AccountList : UserPage
    {
        /// <summary>
        /// Business object shared by the page; DelF uses it to delete a record.
        /// </summary>
        private VelmeRia.BLL.User.Financial fc = new VelmeRia.BLL.User.Financial();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, including delete posts, so the list query happens even when
            // the response is later cut short by DelF.
            BindData();
            try
            {
                if (Request.Form["Type"] == "Del")
                {
                    // An exception thrown inside DelF is caught below and produces no message from
                    // this handler.
                    DelF();//删除
                }
            }
            catch
            {

            }
        }

        #region 页面加载
        /// <summary>
        /// 页面加载
        /// </summary>
        protected void BindData()
        {
            int pages = 0, recordCount = 0, pageNoParam = 0;
            // A missing Page value converts to 0. A non-numeric value throws FormatException, and
            // because BindData runs outside the try block, that exception is not caught here.
            pageNoParam = Convert.ToInt32(Request.QueryString["Page"]);
            SqlConditionInfo s1 = new SqlConditionInfo("@UserID", UserID, TypeCode.Int32);
            // Page size is 20. recordCount and pages come back from the paging call and drive the
            // navigator below.
            DataTable dt = UtilPage.GetPage("AccountList_aspx", pageNoParam, 20, out recordCount, out pages, s1);
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    // These string columns exist only when rows came back; the repeater markup
                    // reads them in place of the raw Amount.
                    dt.Columns.Add("Income", typeof(String));//加载收入
                    dt.Columns.Add("Expenditure", typeof(String));//加载支出

                    #region
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        // Example: Name "支出" (expense) with Amount 35.5 gives Income "￥：0" and
                        // Expenditure "￥：35.5". "收入" (income) gives the reverse. Any other Name
                        // leaves both new columns null.
                        if (dt.Rows[i]["Name"].ToString() == "支出")
                        {
                            dt.Rows[i]["Income"] = "￥：0";
                            dt.Rows[i]["Expenditure"] = "￥：" + dt.Rows[i]["Amount"].ToString();
                        }
                        else if (dt.Rows[i]["Name"].ToString() == "收入")
                        {
                            dt.Rows[i]["Income"] = "￥：" + dt.Rows[i]["Amount"].ToString();
                            dt.Rows[i]["Expenditure"] = "￥：0";
                        }
                        //二级分类也显示
                        if (dt.Rows[i]["ExpenditureTwo"].ToString() == "")
                        {
                            // An empty second-level category falls back to the first-level one, so
                            // a category is always displayed.
                            dt.Rows[i]["ExpenditureTwo"] = dt.Rows[i]["ExpenditureOne"].ToString();
                        }
                        // A database null reads back as DBNull, whose string is empty, so the
                        // second test is the one that catches it. Records with no family member
                        // are shown as the user's own, marked "【自己】".
                        if (dt.Rows[i]["FamilyName"] == null || dt.Rows[i]["FamilyName"].ToString() == string.Empty)
                        {
                            dt.Rows[i]["FamilyName"] = UserName + "【自己】";
                        }
                    }
                    #endregion
                    RptFamily.DataSource = dt;
                    RptFamily.DataBind();
                }
            }
            //分页导航
            if (recordCount > 20)
            {
                // The navigator is only rendered when there are more than 20 records, that is,
                // more than one page.
                DivPage.InnerHtml = PageNavigator.Pagination(pageNoParam, pages, "AccountList.aspx");
            }
        }
        #endregion

        #region 删除记录
        /// <summary>
        /// 删除记录
        /// </summary>
        public void DelF()
        {
            // A missing or non-numeric ID makes int.Parse throw, which Page_Load's catch absorbs.
            // Only a return value of 1 counts as success, and Response.End sends just the message
            // text.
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
        #endregion
    }
}
