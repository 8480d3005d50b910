/*
 * Lists the posters of one movie for administrators, eight per page, and handles the setpic and
 * del actions passed in the query string. Page_Load calls Operate before LoadList. Operate copies
 * the movieid query value into the hidden field HidMID, and LoadList then reads HidMID to fetch
 * the movie title and the paged poster rows. The pager links carry movieid, so moving to another
 * page keeps the same movie.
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

namespace VelmeRia.Web.manage.Movie
{
    /// <summary>
    /// 电影海报
    /// </summary>
    public partial class piclist : UI.Page.ManagePage
    {
        /// <summary>
        /// One business object, shared by Operate and LoadList for the whole request.
        /// </summary>
        VelmeRia.BLL.User.Movie movie = new VelmeRia.BLL.User.Movie();

        protected void Page_Load(object sender, EventArgs e)
        {
            Response.CacheControl = "no-cache";
            // Operate must run first because it fills HidMID, which LoadList passes to
            // Convert.ToInt32; with HidMID still empty that conversion would throw.
            Operate(); 
            LoadList();            
        }

        /// <summary>
        /// 加载海报列表
        /// </summary>
        protected void LoadList()
        {
            int totalCount = 0;
            int totalpage = 0;
            int pageindex = 0;
            // Convert.ToInt32 of a null string returns 0, so a request without a Page value asks
            // GetPage for page index 0.
            pageindex = Convert.ToInt32(Request.QueryString["Page"]);

            MovieInfo m = movie.GetMovieInfo(Convert.ToInt32(HidMID.Value));
            Lit_MovieName.Text = m.Title;
            SqlConditionInfo PC = new SqlConditionInfo("@MovieID", Convert.ToInt32(HidMID.Value), TypeCode.Int32);
            // The page size of 8 here has to match the totalCount > 8 test below, or the pager
            // would appear or hide at the wrong count.
            DataTable dt = UtilPage.GetPage("moviepiclist_aspx", pageindex, 8, out totalCount, out totalpage, PC);
            if (dt != null)
            {
                Rpt_MoviePicList.DataSource = dt;
                Rpt_MoviePicList.DataBind();
            }
            // The pager is shown only when there is more than one page, for example 9 posters
            // split into pages of 8 and 1.
            if (totalCount > 8)
            {
                DivPage.InnerHtml = UI.Control.PageNavigator.Pagination(pageindex, totalpage, "piclist.aspx?movieid=" + HidMID.Value);
            }
            // With no posters, the pager area shows a text message instead of links.
            if (totalCount == 0) DivPage.InnerHtml = "暂无电影海报";
        }

        /// <summary>
        /// 海报管理
        /// </summary>
        protected void Operate()
        {
            string id = Request.QueryString["movieid"];
            // A missing movieid reports a parameter error that points back to the movie list.
            if (id == null || id == "")
                PageError("参数传递错误!", "list.aspx");
            HidMID.Value = id;

            string action = Request.QueryString["action"];
            // An action is processed only when the poster id query value is also present.
            if (action != null && action != "")
            {
                int i = 0;
                string p_ID = Request.QueryString["id"];
                if (p_ID == null || p_ID == "")
                    PageError("参数传递错误!", "list.aspx");
                switch (action)
                {
                    // setpic looks up the chosen poster and stores its file name as the movie's
                    // poster; a return value of 1 counts as success.
                    case "setpic":
                        MoviePosterInfo m = movie.getMoviePosterInfo(Convert.ToInt32(p_ID));
                        i = movie.SetPosterFile(Convert.ToInt32(HidMID.Value), m.FileName);
                        if (i == 1)
                            PageRight("设置电影海报成功!", "list.aspx");
                        else
                            PageError("设置电影海报失败!", "list.aspx");
                        break;
                    // del removes one poster and then points back to this movie's poster list. Any
                    // other action value matches no case and does nothing.
                    case "del":
                        i = movie.DelMoviePoster(Convert.ToInt32(p_ID));
                        if (i == 1)
                            PageRight("删除电影海报成功!", "piclist.aspx?movieid=" + HidMID.Value);
                        else
                            PageError("删除电影海报失败!", "piclist.aspx?movieid=" + HidMID.Value);
                        break;
                }     
            }
        }
    }
}
