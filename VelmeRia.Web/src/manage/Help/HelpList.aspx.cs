/*
 * Admin list of help entries with keyword search, paging and deletion. Page_Load either deletes
 * the entry named by id or, on first load, calls LoadList. The search button reloads the list on
 * postback. LoadList runs either a search or a plain paged query and keeps the term in KeyValue,
 * so later pages keep the filter.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using VelmeRia.Web.UI.Control;
using VelmeRia.Web.UI.Page;
using VelmeRia.Common;
using VelmeRia.Model;
using VelmeRia.BLL.User;

namespace VelmeRia.Web.manage.Help
{
    public partial class HelpList : ManagePage
    {
        private VelmeRia.BLL.User.Help help = new VelmeRia.BLL.User.Help();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Any exception in this block is swallowed by the empty catch below, for example
            // int.Parse on a missing id in the del branch.
            try
            {
                string strType = Request.QueryString["Type"];
                // A non-empty f value drops any kept search term before the list loads.
                if (Request.QueryString["f"] != null && Request.QueryString["f"] != string.Empty)
                {
                    KeyValue = "";
                }
                if (strType == "del")
                {
                    if (help.DeleteHelp(int.Parse(Request.QueryString["id"])) == 1)
                    {
                        PageRight("删除帮助信息成功!", "HelpList.aspx");
                    }
                    else
                    {
                        PageError("删除帮助信息失败!", "HelpList.aspx");
                    }
                }
                else
                {
                    if (!IsPostBack)
                        LoadList();
                }
            }
            catch { }
        }

        protected void LoadList()
        {
            int allCount, allPage;
            int pageNum = 0;
            // A Page value missing from the query converts to 0.
            pageNum = Convert.ToInt32(Request.QueryString["Page"]);
            DataTable dt = null;
            // Search mode applies when the box has text or a term is kept. An empty box is
            // refilled from KeyValue, so paging through results keeps the filter.
            if (Key.Text.Trim() != "" || KeyValue != "")
            {
                if (Key.Text.Trim() == "")
                    Key.Text = KeyValue;
                SqlConditionInfo conn = new SqlConditionInfo("@SN", Key.Text, global::System.TypeCode.String);
                conn.Blur = 3;
                dt = UtilPage.GetPage("Search_HelpList_aspx", pageNum, 20, out allCount, out allPage, conn);
                KeyValue = Key.Text;
            }
            else
            {
                dt = UtilPage.GetPage("HelpList_aspx", pageNum, 20, out allCount, out allPage, null);
                KeyValue = "";
            }
            if (dt != null)
            {
                Rpt_UserList.DataSource = dt;
                Rpt_UserList.DataBind();
            }

            // Navigation appears only beyond one page of 20 rows: 20 rows give no links, 21 rows
            // give links.
            if (allCount > 20)
            {
                DivPage.InnerHtml = PageNavigator.Pagination(pageNum, allPage, "HelpList.aspx");
            }
            else
            {
                DivPage.InnerHtml = "";
            }
        }

        /// <summary>
        /// Search runs only after the page validators pass; Page_Load does not load the list on
        /// postback.
        /// </summary>
        protected void Button1_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
                LoadList();
        }
    }
}
