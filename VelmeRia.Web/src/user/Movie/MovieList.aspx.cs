/*
 * Movie list page. Page_Load takes the viewer's id from GetUserID and binds page expressions.
 * LoadList then fills Rpt_MovieList with one 20-row page from UtilPage.GetPage and renders pager
 * links, and getSort builds a bar of search links, one per movie sort name.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using VelmeRia.Common;
using VelmeRia.Model;
using VelmeRia.BLL.User;
using VelmeRia.Web.UI.Control;


namespace VelmeRia.Web.user.Movie
{
    public partial class MovieList : VelmeRia.Web.UI.Page.BasePage
    {
        protected int UserID = 0;
     
        protected void Page_Load(object sender, EventArgs e)
        {
            UserID = GetUserID();
            this.DataBind();
            LoadList();
            getSort();
        }

        #region 加载本人电影列表
        protected void LoadList()
        {
            DivPage.Visible = true;
            DivPage1.Visible = false;

            int RecordCount = 0, PageCount = 0, PageIndex = 0;
            // Convert.ToInt32 turns a missing Page value into 0; a non-numeric value throws.
            PageIndex = Convert.ToInt32(Request.QueryString["Page"]);
 
            DataTable dt = UtilPage.GetPage("MovieList_1_aspx", PageIndex, 20, out RecordCount, out PageCount, null);

            if (dt != null)
            {
                Rpt_MovieList.DataSource = dt;
                Rpt_MovieList.DataBind();
                if (dt.Rows.Count == 0)
                {
                    DivResult.InnerHtml = "暂时还没有电影。";
                    DivResult.Attributes.Add("class", "nc");
                }
            }
            //分页
            if (RecordCount > 20)
            {
                // More than 20 records means more than one page, so the same pager HTML goes into
                // DivPage and into DivPage1, which is otherwise hidden; with fewer records DivPage
                // loses its attributes and holds only a line break.
                string pageshow = PageNavigator.Pagination(PageIndex, PageCount, "movielist.aspx");
                
                DivPage1.Visible = true;
                DivPage1.InnerHtml = pageshow;

                DivPage.InnerHtml = pageshow;
            }
            else
            {
                DivPage.Attributes.Clear();
                DivPage.InnerHtml = "<br />";
            }
        }
        #endregion

        protected void getSort()
        {
            string sortname = "";
            VelmeRia.BLL.User.Movie movie = new VelmeRia.BLL.User.Movie();
            DataTable dt = movie.getDictMovieSortList();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                sortname +=" <a href=\"Search.aspx?Action=S&Type=Gut&Key="+ Input.URLEncode(dt.Rows[i]["SortName"].ToString()) +"\">" + dt.Rows[i]["SortName"].ToString() + "</a> |";
            }
            // TrimEnd removes only the final bar: sorts A and B give " <a…>A</a> | <a…>B</a> ",
            // and no sorts give an empty string.
            Lit_SortName.Text = sortname.TrimEnd('|');
        }
    }
}
