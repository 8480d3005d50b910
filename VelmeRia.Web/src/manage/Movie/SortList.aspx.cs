/*
 * Admin page that lists movie categories 20 per page and can delete one category named in the
 * query string. Page_Load runs the delete action first and builds the list second, so a delete
 * request is handled before any rows are bound.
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
using VelmeRia.BLL.Manage;
using VelmeRia.Model;
using VelmeRia.Web.UI.Control;
using VelmeRia.BLL.User;
namespace VelmeRia.Web.manage.Movie
{
    public class sortlist : ManagePage
    {
        protected HtmlHead Head1;
        protected HtmlTitle pagetitle;
        protected HtmlForm form1;
        protected Repeater Rpt_SortList;
        protected HtmlGenericControl DivPage;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Setting no-cache stops the browser from reusing a stored copy of this list, so each
            // visit asks the server for the current rows.
            Response.CacheControl = "no-cache";

            Operate();

            LoadList();
        }
        protected void LoadList()
        {
            int RowCount, PageCount;
            int page = 0;

            // Convert.ToInt32 turns a missing Page parameter (null) into 0, so the first visit
            // asks GetPage for page 0. Text that is not a number throws FormatException.
            page = Convert.ToInt32(Request.QueryString["Page"]);

            DataTable dt = UtilPage.GetPage("sortlist_aspx", page, 20, out RowCount, out PageCount);
            if (dt != null)
            {
                Rpt_SortList.DataSource = dt;
                Rpt_SortList.DataBind();
            }
            // The pager appears only when there is more than one page of 20 rows. For example, 45
            // rows show the navigator and exactly 20 rows do not.
            if (RowCount > 20)
            {
                DivPage.InnerHtml = PageNavigator.Pagination(page, PageCount, "sortlist.aspx");
            }
        }
        protected void Operate()
        {
            string Type = Request.QueryString["action"];

            #region 删除
            if (Type == "del")
            {
                string ID = Request.QueryString["id"];
                if (ID == null || ID == "")
                {
                    PageError("参数传递错误!", "sortlist.aspx");
                }
                VelmeRia.BLL.User.Movie sort = new VelmeRia.BLL.User.Movie();
                // Only a return value of 1 counts as a successful delete. Any other value takes
                // the failure message, and both outcomes point back to sortlist.aspx.
                if ( sort.DelMovieSort(Convert.ToInt32(ID))==1 )
                    PageRight("删除电影类型成功!", "sortlist.aspx");
                else
                    PageError("删除电影类型失败!", "sortlist.aspx");
            }
            #endregion
        }
    }
}
