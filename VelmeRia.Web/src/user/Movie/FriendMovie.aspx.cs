/*
 * Shows the current user's friends' movie activity 20 per page, along with sidebars of random
 * movies, movies friends want to see, and movie category links. LoadList runs on every request.
 * The sidebars and category links are filled only on the first GET; on postbacks their contents
 * come back from view state. The markup calls getHead, getCSS and getContent while binding rows,
 * turning stored avatar paths, rating codes and review text into HTML.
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

namespace VelmeRia.Web.user.Movie
{
    public partial class FriendMovie : UserPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs before the IsPostBack test, so the main list is queried again on every
            // postback.
            LoadList();
            if (!this.Page.IsPostBack)
            {
                this.DataBind();
                getHotMovie();//随机取影片
                getThinkLookMovie();//随机想看影片
                getSort();//取类型
            }
        }

        /// <summary>
        /// 显示列表
        /// </summary>
        protected void LoadList()
        {
            DivPage.Visible = false;
            int pages, recordCount;
            int PageNoParam = 0;
            PageNoParam = Convert.ToInt32(Request.QueryString["Page"]);
            SqlConditionInfo s1 = new SqlConditionInfo("@UserID", UserID, TypeCode.Int32);
            // Paging key "FriendMovie_aspx" with page size 20, filtered by @UserID.
            DataTable dt = UtilPage.GetPage("FriendMovie_aspx", PageNoParam, 20, out recordCount, out pages, s1);

            if (dt != null)
            {
                Rpt_FriendMovie.DataSource = dt;
                Rpt_FriendMovie.DataBind();
            }
            // The count is written even when no table comes back, in which case recordCount holds
            // whatever the paging call returned.
            span_MCnt.InnerHtml = recordCount.ToString();

            if (recordCount > 20)
            {
                DivPage.Visible = true;
                // The navigator is shown only when there is more than one page.
                DivPage.InnerHtml = PageNavigator.Pagination(PageNoParam, pages, "friendmovie.aspx");
            }
        }

        /// <summary>
        /// 取随机影片
        /// </summary>
        protected void getHotMovie()
        {
            VelmeRia.BLL.User.Movie _Mov = new VelmeRia.BLL.User.Movie();
            DataTable dt = _Mov.RandMovie();

            if (dt != null)
            {
                Rpt_HotMovie.DataSource = dt;
                Rpt_HotMovie.DataBind();
                // The table is released once the repeater has built its items.
                dt.Clear(); dt.Dispose();
            }
        }

        /// <summary>
        /// 取好友想看的影片
        /// </summary>
        protected void getThinkLookMovie()
        {
            VelmeRia.BLL.User.Movie _Mov = new VelmeRia.BLL.User.Movie();
            DataTable dt = _Mov.FriendThinkLookMovie(UserID);

            // The header count is the number of rows returned, not a separately queried total.
            span_ThinkCnt.InnerHtml = dt.Rows.Count.ToString();

            if (dt != null)
            {
                Rpt_ThinkLookMovie.DataSource = dt;
                Rpt_ThinkLookMovie.DataBind();
                dt.Clear(); dt.Dispose();
            }
        }

        /// <summary>
        /// HeadPic
        /// </summary>
        protected string getHead(object FilePath, object userid)
        {
            // The cast needs userid to be a boxed int; a DBNull or any other type throws
            // InvalidCastException.
            return GetSmallHeadPic(FilePath, 1, (int)userid);
        }

        /// <summary>
        /// 取影片类型
        /// </summary>
        protected void getSort()
        {
            string TypeList = "";

            VelmeRia.BLL.User.Movie _Mov = new VelmeRia.BLL.User.Movie();
            DataTable dt = _Mov.getDictMovieSortList();

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Each category becomes a search link: the key is URL-encoded and the text is
                // written as stored, followed by " |". For categories A and B this builds "
                // <a…>A</a> | <a…>B</a> |".
                TypeList += " <a href=\"Search.aspx?Action=S&Type=Gut&Key=" + Input.URLEncode(dt.Rows[i]["SortName"].ToString()) + "\">" + dt.Rows[i]["SortName"].ToString() + "</a> |";
            }

            // Only the final pipe is trimmed, so one trailing space remains after the last link.
            Lit_SortName.Text = TypeList.TrimEnd('|');
        }

        /// <summary>
        /// 返回看过 评价的CSS类
        /// </summary>
        protected string getCSS(object type)
        {
            string css = "";

            // -1 means not interested, 0 means want to see, and 1 to 5 select a star class of that
            // level. Any other value gives no class.
            switch (type.ToString())
            {
                case "-1":
                    css = "movie-notinterested";
                    break;
                case "0":
                    css = "movie-wannasee";
                    break;
                case "1":
                    css = "rate-star rate-star1";
                    break;
                case "2":
                    css = "rate-star rate-star2";
                    break;
                case "3":
                    css = "rate-star rate-star3";
                    break;
                case "4":
                    css = "rate-star rate-star4";
                    break;
                case "5":
                    css = "rate-star rate-star5";
                    break;
            }
            return css;
        }

        /// <summary>
        /// 内容
        /// </summary>
        protected string getContent(object Content)
        {
            string rv = "";
            if (Content != null && Content.ToString() != "")
                rv = "<p class=\"review\"><q>" + HttpUtility.HtmlEncode(Input.HtmlDecode(Content.ToString())) + "</q></p>";
            return rv;
        }
    }
}
