/*
 * Admin list of financial types that also runs lock and delete commands passed in the query
 * string. Page_Load reads Type: "Lock" and "del" call LockDelFinancial and report the result
 * through PageRight or PageError, which lead back to this list. Other first loads build the list
 * with LoadList, and the search button rebuilds it on postback. LoadList shows 20 rows a page. It
 * either searches by name or lists the children of one parent: 0 for the top level, or the ID
 * query value when Type is "Child". The search text is carried in KeyValue, and a non-empty "f"
 * query value clears it.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using VelmeRia.DALSQLServer.Def;
using VelmeRia.BLL.User;
using VelmeRia.Web.UI.Control;
using VelmeRia.Model;
using VelmeRia.Web.UI.Page;

namespace VelmeRia.Web.manage.Financial
{
    public class FinancialList : ManagePage
    {
        protected HtmlForm form1;
        protected Repeater Rpt_UserList;
        protected TextBox Key;
        protected Button Button1;
        protected HtmlGenericControl DivPage;

        VelmeRia.BLL.User.Financial fc = new VelmeRia.BLL.User.Financial();
        /// <summary>
        /// Holds the Type query value so that LoadList can tell the "Child" view apart from the
        /// top-level view.
        /// </summary>
        public string type = string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                type = Request.QueryString["Type"];
                int b = 0;
                if (Request.QueryString["f"] != null && Request.QueryString["f"] != string.Empty)
                {
                    // A non-empty "f" value drops the stored search text, so LoadList falls back
                    // to the unfiltered list.
                    KeyValue = "";
                }
                if (type == "Lock")
                {
                    // The third argument 1 selects the lock operation, with the "value" query
                    // number as the new state. The delete branch below passes 0, 0 instead. Only a
                    // return of 1 counts as success.
                    b = fc.LockDelFinancial(int.Parse(Request.QueryString["id"]), int.Parse(Request.QueryString["value"]), 1);
                    if (b == 1)
                    {
                        PageRight("操作类型成功!", "FinancialList.aspx");
                    }
                    else
                    {
                        PageError("操作类型失败!", "FinancialList.aspx");
                    }
                }
                else if (type == "del")
                {
                    // Delete return codes, as the messages show: 1 means deleted, 2 means the type
                    // is already used by members, 3 means child types must be deleted first, and
                    // anything else is a general failure.
                    if ((b = fc.LockDelFinancial(int.Parse(Request.QueryString["id"]), 0, 0)) == 1)
                    {
                        PageRight("删除类型成功!", "FinancialList.aspx");
                    }
                    else if (b == 2)
                    {
                        PageError("该类型已经在前台被会员被使用，不能删除!", "FinancialList.aspx");
                    }
                    else if (b == 3)
                    {
                        PageError("删除失败，必须删除子类后才能删除此类型!", "FinancialList.aspx");
                    }
                    else
                    {
                        PageError("删除类型失败!", "FinancialList.aspx");
                    }
                }
                else
                {
                    // The list is built only on the first load. On postback Button1_Click rebuilds
                    // it, so the list is not built twice.
                    if (!IsPostBack)
                    {
                        LoadList();
                    }
                }

            }
            catch
            {

            }
        }
        /// <summary>
        /// Builds one page of rows. The page index comes from the "Page" query value, and
        /// Convert.ToInt32 gives 0 when it is absent.
        /// </summary>
        protected void LoadList()
        {
            int TotalCount;
            int TotalPage;
            int CurPageIndex = 0;
            CurPageIndex = Convert.ToInt32(Request.QueryString["Page"]);
            DataTable dt = null;
            SqlConditionInfo parent_id = null;
            // Search mode applies when the box or the stored KeyValue has text. An empty box is
            // refilled from KeyValue, so following a page link keeps the earlier name filter.
            if (Key.Text.Trim() != "" || KeyValue != "")
            {
                if (Key.Text.Trim() == "")
                {
                    Key.Text = KeyValue;
                }
                parent_id = new SqlConditionInfo("@Name", Key.Text, TypeCode.String);
                parent_id.Blur = 3;
                dt = UtilPage.GetPage("Search_FinancialList_aspx", CurPageIndex, 20, out TotalCount, out TotalPage, parent_id);
                KeyValue = Key.Text;
            }
            else
            {
                if (type == "Child")
                {
                    // In the "Child" view the ID query value is the parent whose subtypes are
                    // listed. int.Parse throws if ID is missing.
                    parent_id = new SqlConditionInfo("@ParentID", int.Parse(Request.QueryString["ID"]), TypeCode.Int32);
                }
                else
                {
                    parent_id = new SqlConditionInfo("@ParentID", 0, TypeCode.Int32);
                }
                dt = UtilPage.GetPage("FinancialList_aspx", CurPageIndex, 20, out TotalCount, out TotalPage, parent_id);
                // Browsing clears the stored search so that later page links stay unfiltered.
                KeyValue = "";
            }
            if (dt != null)
            {
                Rpt_UserList.DataSource = dt;
                Rpt_UserList.DataBind();
            }
            // Page links appear only when there is more than one page: 20 rows show none, and 21
            // rows give two pages and show links.
            if (TotalCount > 20)
            {
                DivPage.InnerHtml = VelmeRia.Web.UI.Control.PageNavigator.Pagination(CurPageIndex, TotalPage, "FinancialList.aspx");
            }
            else
            {
                DivPage.InnerHtml = "";
            }
        }
        protected void Button1_Click(object sender, EventArgs e)
        {
            // Runs the search with the newly typed text, but only when the page validators pass.
            if (Page.IsValid) LoadList();
        }

       
    } 
    }
