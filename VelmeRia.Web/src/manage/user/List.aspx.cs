/*
 * Page in the user management folder that lists and deletes movies: it uses the MovieList_Key_aspx
 * and movieList_aspx named queries and Movie.DelMovie. Page_Load runs Operate for action=del, then
 * LoadList, which shows 20 rows per page and uses Key as a condition when it has text. The keyword
 * is not saved in KeyValue, so it applies only to the request that posts it.
 */
namespace VelmeRia.Web.manage.user
{
    using global::System;
    using global::System.Data;
    using VelmeRia.BLL.User;
    using VelmeRia.Common;
    using VelmeRia.Model;
    using VelmeRia.Web.UI.Control;
    using VelmeRia.Web.UI.Page;

    /// <summary>
    /// List 的摘要说明
    /// </summary>
    public class List : ManagePage
    {
        protected global::System.Web.UI.HtmlControls.HtmlTitle pagetitle;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Repeater Rpt_MovieList;
        protected global::System.Web.UI.WebControls.TextBox Key;
        protected global::System.Web.UI.WebControls.Button Button1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl DivPage;

        protected void Page_Load(object sender, EventArgs e)
        {
            Operate();
            LoadList();
        }

        /// <summary>
        /// 加载列表
        /// </summary>
        protected void LoadList()
        {
            int count, pageCount;
            int pageIndex = 0;

            // A missing Page value converts to 0, and that 0 is passed to GetPage unchanged.
            pageIndex = Convert.ToInt32(Request.QueryString["Page"]);
            DataTable dt = null;
            // The keyword comes only from the posted text box; a first GET or a pager link runs
            // the unfiltered query.
            if (Key.Text.Trim() != "")
            {
                SqlConditionInfo p = new SqlConditionInfo("@Key", Key.Text, TypeCode.String);
                p.Blur = 3;
                dt = UtilPage.GetPage("MovieList_Key_aspx", pageIndex, 20, out count, out pageCount, p);
            }
            else
            {
                dt = UtilPage.GetPage("movieList_aspx", pageIndex, 20, out count, out pageCount, null);
            }

            if (dt != null)
            {
                Rpt_MovieList.DataSource = dt;
                Rpt_MovieList.DataBind();
            }

            // The pager appears only when there are more than 20 records.
            if (count > 20)
            {
                DivPage.InnerHtml = PageNavigator.Pagination(pageIndex, pageCount, "list.aspx"); // 与本页其他跳转同名 (区分大小写的主机)
            }
        }
       

        /// <summary>
        /// 请求参数判断
        /// </summary>
        protected void Operate()
        {
            string action = Request.QueryString["action"];
            // Only "del" is acted on; any other action, or none, goes straight to the list.
            if (action == "del")
            {
                string id = Request.QueryString["id"];
                if (id == null || id == "")
                {
                    PageError("参数传递错误!", "list.aspx");
                }
                Movie mov = new Movie();
                // Deletion counts as successful only when DelMovie returns exactly 1.
                if (mov.DelMovie(Convert.ToInt32(id)) == 1)
                    PageRight("删除电影成功!", "list.aspx");
                else
                    PageError("删除电影失败!", "list.aspx");
            }
        }


        protected void Button1_Click(object sender, EventArgs e)
        {
            // On a search postback Page_Load has already loaded the list once; this reload runs
            // only if the validators pass.
            if (Page.IsValid)
                LoadList();
        }

    }
}
