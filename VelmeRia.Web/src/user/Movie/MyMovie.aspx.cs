/*
 * Shows the current user's movie page: a paged list of the movies they have marked, a list of
 * movies they want to see, and links that search by movie sort. Page_Load runs the page-level
 * DataBind first and then fills each section in turn on every request, postbacks included.
 * getContent and getCSS turn a row's review text and rating value into HTML fragments.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using VelmeRia.Web.UI.Control;
using VelmeRia.Common;
using VelmeRia.Model;
using VelmeRia.BLL.User;
using VelmeRia.Web.UI.Page;
using System.Web.UI.WebControls.WebParts;

namespace VelmeRia.Web.user.Movie
{
    public partial class MyMovie :UserPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            this.DataBind();
            LoadList();
            getThinkLookMovie();
            getSort();
        }
        protected void LoadList()
        {
            // The pager starts hidden and is shown only when the total exceeds one page of 20; 45
            // records show it, 20 do not.
            DivPage.Visible = false;
            int totalrecord; int pr;
            //current page
            int currentpage = 0;
            currentpage = Convert.ToInt32(Request.QueryString["Page"]);
            SqlConditionInfo wb1 = new SqlConditionInfo("@UserID", UserID, TypeCode.Int32);
            System.Data.DataTable dt = UtilPage.GetPage("MyMovie_aspx", currentpage, 20, out totalrecord, out pr, wb1);
            if (dt != null)
            {
                Rpt_MyMovie.DataSource = dt;
                Rpt_MyMovie.DataBind();
            }
            span_MCnt.InnerHtml = totalrecord.ToString();
            if (totalrecord > 20)
            {
                DivPage.Visible = true;
                DivPage.InnerHtml = PageNavigator.Pagination(currentpage, pr, "mymovie.aspx");
            }
        }


        protected string getContent(object Content)
        {
            string value = "";
            // The stored text is decoded with Input.HtmlDecode and then HTML-encoded again before
            // it is wrapped in the quoted review paragraph; null or empty content yields an empty
            // string.
            if (Content != null && Content.ToString() != "")
                value = "<p class=\"review\"><q>" + HttpUtility.HtmlEncode(Input.HtmlDecode(Content.ToString())) + "</q></p>";
            return value;
        }
        protected string getCSS(object type)
        {
            string Css = "";
            // Maps the rating value: -1 is not interested, 0 is want to see, and 1 to 5 give the
            // star class of that level; any other value yields an empty string, and a null value
            // throws on ToString.
            switch (type.ToString())
            {
                case "-1":
                    Css = "<span class=\"movie-notinterested\"></span>";
                    break;
                case "0":
                    Css = "<span class=\"movie-wannasee\"></span>";
                    break;
                case "1":
                    Css = "<span class=\"rate-star rate-star1\"></span>";
                    break;
                case "2":
                    Css = "<span class=\"rate-star rate-star2\"></span>";
                    break;
                case "3":
                    Css = "<span class=\"rate-star rate-star3\"></span>";
                    break;
                case "4":
                    Css = "<span class=\"rate-star rate-star4\"></span>";
                    break;
                case "5":
                    Css = "<span class=\"rate-star rate-star5\"></span>";
                    break;
            }
            return Css;
        }
        //获取想看的电影
        protected void getThinkLookMovie()
        {
            VelmeRia.BLL.User.Movie moviedb = new VelmeRia.BLL.User.Movie();
            DataTable dtb = moviedb.MyThinkLookMovie(UserID);
            // The shown count is the number of rows returned; after binding, the table is cleared
            // and disposed, since the repeater has already built its items from it.
            span_ThinkCnt.InnerHtml = dtb.Rows.Count.ToString();
            if (dtb != null)
            {
                Rpt_MyThinkLook.DataSource = dtb;
                Rpt_MyThinkLook.DataBind();
                dtb.Clear();
                dtb.Dispose();
            }
        }

        protected void getSort()
        {
            string Sortstr = "";
            VelmeRia.BLL.User.Movie moviedb = new VelmeRia.BLL.User.Movie();
            DataTable SortList = moviedb.getDictMovieSortList();
            for (int i = 0; i < SortList.Rows.Count; i++)
            {
                // Each sort name is URL-encoded for the search link's Key value and used as the
                // link text.
                Sortstr = Sortstr + " <a href=\"Search.aspx?Action=S&Type=Gut&Key=" + Input.URLEncode(SortList.Rows[i]["SortName"].ToString()) + "\">" + SortList.Rows[i]["SortName"].ToString() + "</a> |";
            }
            // TrimEnd drops the separator after the last link, so for sorts A and B the text ends
            // in "B</a> " with the final space kept.
            Lit_SortName.Text = Sortstr.TrimEnd('|');
        }
    
    }
}
