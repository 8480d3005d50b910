/*
 * Lists movies matching the Type and Key query values, twenty to a page, and does all its work on
 * every request without a postback check. LoadList picks a stored paging query by Type and binds
 * Key as the @Key parameter, then fills the result repeater, the total count and the pager;
 * getSortname then fills the genre bar. getDirector, getBilling and getSort format single row
 * values, and getSort runs one genre query per call through the shared movie field.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using VelmeRia.BLL.User;
using VelmeRia.Model;

using VelmeRia.Common;
namespace VelmeRia.Web.user.Movie
{
    public partial class Search : VelmeRia.Web.UI.Page.BasePage
    {
        /// <summary>
        /// Shared instance used by getSort on each call; getSortname creates its own.
        /// </summary>
        private VelmeRia.BLL.User.Movie movie = new VelmeRia.BLL.User.Movie();

        protected int UserID = 0;
        protected void Page_Load(object sender, EventArgs e)
        {
            UserID = GetUserID();

            LoadList();
            //绑定电影类
            getSortname();
        }

        //列表
        protected void LoadList()
        {
            DivPage.Visible = true;
            int maxcount = 0;
            int maxpage = 0;
            int p = 0;

            // A missing Page value converts to 0; non-numeric text throws FormatException.
            p = Convert.ToInt32(Request.QueryString["Page"]);
            //获取传入参数
            string Type = Request.QueryString["Type"];
            string Key = Request.QueryString["Key"];

            //绑定参数到 Textbox
            this.moviename.Value = Key;
            DataTable dt = null;


            // One @Key condition serves every named query; the default branch passes null, so Key
            // has no effect there. The Billing and Key branches also set Blur to 3 on it, while
            // Director, Year and Gut leave it as constructed.
            SqlConditionInfo cond = new SqlConditionInfo("@Key", Key, TypeCode.String);
            //判断传过来的参数

            switch (Type)
            {
                #region 导演

                case "Director":
                    Lit_Type.Text = "导演";
                    dt = VelmeRia.BLL.User.UtilPage.GetPage("MovieList_Director_aspx", p, 20, out maxcount, out maxpage, cond);
                    break;

                #endregion 导演

                #region 演员

                case "Billing":

                    Lit_Type.Text = "演员";
                    cond.Blur = 3;
                    dt = VelmeRia.BLL.User.UtilPage.GetPage("MovieList_Billing_aspx", p, 20, out maxcount, out maxpage, cond);
                    break;

                #endregion 演员

                #region Year

                case "Year":
                    Lit_Type.Text = "年份";
                    dt = VelmeRia.BLL.User.UtilPage.GetPage("MovieList_Year_aspx", p, 20, out maxcount, out maxpage, cond);
                    break;

                #endregion Year

                #region 类型

                case "Gut":
                    Lit_Type.Text = "类型";
                    dt = VelmeRia.BLL.User.UtilPage.GetPage("MovieList_Gut_aspx", p, 20, out maxcount, out maxpage, cond);
                    break;

                #endregion 类型

                //关键字
                case "Key":
                    Lit_Type.Text = "关键字";
                    cond.Blur = 3;
                    dt = VelmeRia.BLL.User.UtilPage.GetPage("MovieList_Key_aspx", p, 20, out maxcount, out maxpage, cond);
                    break;

                // Any other Type, including a missing one, lists all movies without a condition
                // and does not set Lit_Type.
                default:
                    dt = VelmeRia.BLL.User.UtilPage.GetPage("MovieList_1_aspx", p, 20, out maxcount, out maxpage, null);
                    break;
            }
            // maxcount is the total match count from GetPage, not the number of rows on this page.
            Lit_Cnt.Text = maxcount.ToString();

            Lit_Key.Text = HttpUtility.HtmlEncode(Key);
            if (dt != null)
            {
                Rpt_List.DataSource = dt;
                Rpt_List.DataBind();

                //判断 是否为0
                if (dt.Rows.Count == 0)
                {
                    // Written only when the current page returned no rows; Key is HTML-encoded
                    // here as in Lit_Key.
                    DivResult.InnerHtml = "没有找到符合 “" + HttpUtility.HtmlEncode(Key) + "” 的电影。";
                    DivResult.Attributes.Add("class", "nc");
                }
            }

            //是否含有
            if (maxcount > 20)
                {
                    // A pager is built only when the total exceeds one page of 20, so 21 matches
                    // give a pager and 20 give none. Its links carry Type and Key unless Type is
                    // the empty string.
                    string s ="";
                    //分页
                if (Type != "")
                    s = VelmeRia.Web.UI.Control.PageNavigator.Pagination(p, maxpage, "Search.aspx?Actoin=S&Type=" + Input.URLEncode(Type) + "&Key=" + Input.URLEncode(Key));
                else
                    s = VelmeRia.Web.UI.Control.PageNavigator.Pagination(p, maxpage, "Search.aspx");
                DivPage.InnerHtml = s;
               }
           else
                {
                // With one page or less, the pager div loses its attributes and holds only a line
                // break.
                DivPage.Attributes.Clear();
                DivPage.InnerHtml = "<br />";
                }

        }

        #region 获取 导演
        /// <summary>
        /// 导演
        /// </summary>
        /// <param name="Director"></param>
        /// <returns></returns>
        protected string getDirector(object Director)
        {
            // Joins pipe-separated names with " /" and trims the last slash, so "A|B" returns "A
            // /B ".
            string Content = "";
            string[] Dir = Director.ToString().Split('|');
            for (int i = 0; i < Dir.Length; i++)
            {
                Content += Dir[i].ToString() + " /";
            }
            Content = Content.TrimEnd('/');
            return Content;
        }
        /// <summary>
        /// Same joining as getDirector, applied to the actor field.
        /// </summary>
        protected string getBilling(object Billing)
        {
            string Content = "";
            string[] Dir = Billing.ToString().Split('|');
            for (int i = 0; i < Dir.Length; i++)
            {
                Content += Dir[i].ToString() + " /";
            }
            Content = Content.TrimEnd('/');
            return Content;
        }
        #endregion 获取 导演

        /// <summary>
        /// 类型
        /// </summary>
        /// <param name="MovieID"></param>
        /// <returns></returns>
        protected string getSort(object MovieID)
        {
            string Content = "";
            // Runs one genre query per call, so a page of 20 rows makes 20 queries. Names are
            // joined with a trailing space, and a null table gives an empty string.
            DataTable dt = movie.getMovieGut(Convert.ToInt32(MovieID));
            if (dt != null)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    Content += dt.Rows[i]["SortName"].ToString() + " ";
                }
                dt.Clear(); dt.Dispose();
            }

            return Content;
        }

        /// <summary>
        /// 显示类型
        /// </summary>
        protected void getSortname()
        {
            // Same genre bar as the movie detail page: each name becomes a Type=Gut search link,
            // separated by " |".
            string Content = "";
            VelmeRia.BLL.User.Movie movie = new VelmeRia.BLL.User.Movie();
            DataTable dt = movie.getDictMovieSortList();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                Content += " <a href=\"Search.aspx?Action=S&Type=Gut&Key=" + Input.URLEncode(dt.Rows[i]["SortName"].ToString()) + "\">" + dt.Rows[i]["SortName"].ToString() + "</a> |";
                
            }
            this.Lit_SortName.Text = Content.TrimEnd('|');
        }
    }
}
