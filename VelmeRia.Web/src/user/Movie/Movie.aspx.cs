/*
 * Builds a movie detail page for the movie whose number comes in the ID query value. Page_Load
 * first resolves the current user. It then calls getInfo, which fills the title, poster, director,
 * actor, year and genre links, the synopsis, the user's own comment box and rating state, and
 * stores the ID in the HidMovieID hidden field. On the first request only, it then binds random
 * movies and friends' comments, writes the playback button lists and fills the genre bar.
 * getFriendComm reads HidMovieID, so getInfo must run before it, and both read UserID, which must
 * be set before either.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using VelmeRia.Common;
using VelmeRia.BLL.User;
using VelmeRia.Model;

namespace VelmeRia.Web.user.Movie
{
    public partial class Movie : VelmeRia.Web.UI.Page.BasePage
    {
        /// <summary>
        /// Current user's ID, set at the start of Page_Load and passed to the comment, score and
        /// friend-comment lookups; it stays 0 until then.
        /// </summary>
        protected int UserID = 0;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Set before getInfo and getFriendComm because both query per-user data with this
            // value.
            UserID = GetUserID();

            // Marks the response as not to be reused from a cache without revalidation, since it
            // carries per-user comment and rating state.
            Response.CacheControl = "no-cache";         //HTTP/1.1     

            // Runs on postbacks too, so the header, rating state and hidden movie ID are rebuilt
            // on every request; it must come before getFriendComm, which reads HidMovieID.
            getInfo();

            // These lists are built only on the first request; on postbacks the repeaters and the
            // HTML written into the controls come back from view state instead of from new
            // queries.
            if (!Page.IsPostBack)
            {                
                getHotMovie();
                //朋友评论
                getFriendComm();
                //资源
                this.MovieListURL.InnerHtml = getMovieListURL();

                //显示类型
                getSort();
            }
        }

        /// <summary>
        /// Loads the movie again and returns HTML for up to two playback sections, each a header
        /// naming the source followed by one button per entry in the matching URL field. The first
        /// section is always written and the second only when zt_dy1 is non-empty; its buttons pass
        /// '1' instead of an empty string as the server argument to showDivMovie.
        /// </summary>
        protected string getMovieListURL()
        {
            string Str = string.Empty;
            VelmeRia.BLL.User.Movie movie = new VelmeRia.BLL.User.Movie();
            VelmeRia.Model.MovieInfo model = new VelmeRia.Model.MovieInfo();
            // A missing ID converts to 0 here, since Convert.ToInt32 of a null string returns 0.
            model = movie.GetMovieInfo(Convert.ToInt32(Request.QueryString["ID"]));

            #region 第一个服务器
            string Server = string.Empty;
            //判断服务器
            switch (model.zt_dy)
            {
                case "youku":
                    Server = "优酷";
                    break;
                case "56":
                    Server = "我乐网";
                    break;
                case "tudou":
                    Server = "土豆网";
                    break;
                case "bobo":
                    Server = "BOBO P2P";
                    break;
                case "qvod":
                    Server = "QVOD P2P";
                    break;
                case "real":
                    Server = "RealOne";
                    break;
                case "iask":
                    Server = "新浪网";
                    break;
                case "media":
                    Server = "MediaPlayer";
                    break;
            }

            Str += "<div class=\"serverName\"> &nbsp; 服务器①(" + Server + ")</div>";

            string btnList = string.Empty;
            // Entries are separated only by CRLF and blank lines are dropped, so "a\r\n\r\nb"
            // gives two buttons, while entries joined by a bare "\n" stay one entry.
            string[] temp = model.zt_url.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < temp.Length; i++)
            {
                string txt = temp[i];

                //判断是 值,名称形式
                string t = string.Empty;
                // An entry containing '$' is read as label$value, so "Part 1$abc" gives button
                // text "Part 1" and value "abc", and anything after a second '$' is dropped.
                // Otherwise the whole entry is the value and the label is 播放 plus its 1-based
                // position among the non-empty entries, so the third gives 播放3.
                if (temp[i].IndexOf("$") > -1)
                {
                    txt = temp[i].Split('$')[0];
                    t = temp[i].Split('$')[1];
                }
                else
                {
                    txt = "播放" + (i + 1);
                    t = temp[i];
                }

                // Each button calls showDivMovie with the movie ID, an empty server marker for
                // this first source, and the entry value.
                btnList += "<li><input  onclick=\"showDivMovie('" + Request.QueryString["ID"] + "','','" + t + "');\" type=\"button\" value=\"" + txt + "\" id=\"playm\" class=\"f-button\" /></li>";
            }

            Str += "<div class=\"serverlist\"><ul>" + btnList + "</ul></div>";
            #endregion

            // The second source is rendered only when its code is set; zt_url1 is then split with
            // the same CRLF and '$' rules as the first.
            if (!string.IsNullOrEmpty(model.zt_dy1))
            {
                #region 第二个服务器
                string Server1 = string.Empty;
                //判断服务器
                switch (model.zt_dy1)
                {
                    case "youku":
                        Server1 = "优酷";
                        break;
                    case "56":
                        Server1 = "我乐网";
                        break;
                    case "tudou":
                        Server1 = "土豆网";
                        break;
                    case "bobo":
                        Server1 = "BOBO P2P";
                        break;
                    case "qvod":
                        Server1 = "QVOD P2P";
                        break;
                    case "real":
                        Server1 = "RealOne";
                        break;
                    case "iask":
                        Server1 = "新浪网";
                        break;
                    case "media":
                        Server1 = "MediaPlayer";
                        break;
                }
                Str += "<div class=\"serverName\"> &nbsp; 服务器②(" + Server1 + ")</div>";

                string btnList1 = string.Empty;
                string[] temp1 = model.zt_url1.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < temp1.Length; i++)
                {
                    string txt = temp1[i];

                    //判断是 值,名称形式
                    string t = string.Empty;
                    if (temp1[i].IndexOf("$") > -1)
                    {
                        txt = temp1[i].Split('$')[0];
                        t = temp1[i].Split('$')[1];
                    }
                    else
                    {
                        txt = "播放" + (i + 1);
                        t = temp1[i];
                    }

                    // The '1' argument tells showDivMovie that this button belongs to the second
                    // source.
                    btnList1 += "<li><input  onclick=\"showDivMovie('" + Request.QueryString["ID"] + "','1','" + t + "');\" type=\"button\" value=\"" + txt + "\" id=\"playm\" class=\"f-button\" /></li>";
                }
                Str += "<div class=\"serverlist\"><ul>" + btnList1 + "</ul></div>";
                #endregion
            }

            return Str;
        }

        #region 获取
        /// <summary>
        /// Fills the page's detail controls from the movie record and the current user's data; it
        /// runs on every request and is the only place HidMovieID is written.
        /// </summary>
        protected void getInfo()
        {
            int ID = 0;
            string gid = Request.QueryString["ID"];

            // A missing or empty ID goes to PageError with the movie list page as the target.
            if (gid == null || gid == "")
                PageError("参数传递错误", "movielist.aspx");

            // Non-numeric ID text makes Convert.ToInt32 throw a FormatException.
            ID = Convert.ToInt32(gid);
            // Kept for getFriendComm and for the client calls EditComm and SaveComm built further
            // down, which read document.form1.HidMovieID.value.
            this.HidMovieID.Value = ID.ToString();
            VelmeRia.BLL.User.Movie movie = new VelmeRia.BLL.User.Movie();
            VelmeRia.Model.MovieInfo model = new VelmeRia.Model.MovieInfo();

            model = movie.GetMovieInfo(ID);
            //绑定Model
            this.pagetitle.InnerText = model.Title + "," + model.Title + "免费观看,fengla电影";

            this.em_Name.InnerText = model.Title;
            this.span_Name.InnerText = model.Title;
            this.Img_Movie.Src = model.PosterFile;
            this.Img_Movie.Alt = model.Title;
            this.A_Upload.HRef = "Upload.aspx?ID=" + ID;

            //绑定 导演
            string Director = "";
            // Names are stored pipe-separated; each becomes a Search link with Type=Director and
            // the URL-encoded name as Key. TrimEnd removes only the last slash, so "A|B" ends as
            // links A / B followed by a space.
            string[] Dire = model.Director.Split('|');
            for (int i = 0; i < Dire.Length; i++)
            {
                Director += " <a href=\"Search.aspx?Action=S&Type=Director&Key=" + Input.URLEncode(Dire[i].ToString()) + "\">" + Dire[i].ToString() + "</a> /";
                
            }
            this.span_Director.InnerHtml = Director.TrimEnd('/');

            //主演
            string Billing = "";
            // Actors use the same pipe-separated format and link pattern, with Type=Billing.
            string[] Bill = model.Billing.Split('|');
            for (int i = 0; i < Bill.Length; i++)
            {
                Billing += " <a href=\"Search.aspx?Action=S&Type=Billing&Key=" + Input.URLEncode(Bill[i].ToString()) + "\">" + Bill[i].ToString() + "</a> /";

            }
            this.span_Billing.InnerHtml = Billing.TrimEnd('/');

            this.a_Year.InnerHtml = model.YearOnShow.ToString();
            // The year link reuses the Search page with Type=Year and the year itself as Key.
            this.a_Year.HRef = "Search.aspx?Action=S&Type=Year&Key=" + model.YearOnShow + "";

            //绑定 类型
            string Gut = "";
            // Genre names come from getMovieGut; a null table leaves the genre span empty, and
            // each SortName becomes a Type=Gut search link separated by spaces.
            DataTable dt = movie.getMovieGut(ID);
            if (dt != null)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    Gut +="<a href=\"Search.aspx?Action=S&Type=Gut&Key=" + Input.URLEncode(dt.Rows[i]["SortName"].ToString())  + "\">"+dt.Rows[i]["SortName"].ToString()+"</a> ";
                }
                dt.Clear(); dt.Dispose();
            }
            this.sapn_Sort.InnerHtml = Gut;

            //内容
            if (model.Gut.Length > 200)
                span_Gut.InnerHtml = Input.HtmlDecode(Input.GetSubString(model.Gut, 200)) + "... <a href=\"javascript:void(0)\" onclick=\"MoreGut(" + ID + ",'Open');\">更多</a>";
            else
                this.span_Gut.InnerHtml = Input.HtmlDecode(model.Gut);




            //绑定 点评
            string comm = movie.getComment(UserID, ID);
            //绑定我的评论
            if (comm != null && comm != string.Empty)
            {
                //可以修改
                comm = "<div id=\"movie-review\"><div class=\"content\" runat=\"server\" id=\"div_review\">" + Input.HtmlEncode(comm) + "</div><br />(<a href=\"javascript:void(0);\" class=\"edit\" onclick=\"javascript:EditComm(document.form1.HidMovieID.value);\">修改评论</a>)</div>";
            }            
            else
            {
                //编辑
                comm = "<p><textarea id=\"review\" rows=\"4\" maxlength=\"500\" style=\"width: 200px\" class=\"f-text\"></textarea></p><p class=\"act\"><input type=\"button\" class=\"f-button\" value=\"评论\" onclick=\"javascript:SaveComm(document.form1.review.value,document.form1.HidMovieID.value);\" /><span id=\"span_err\"></span></p>";
            }
            // comm holds either the user's existing comment, HTML-encoded with an edit link, or an
            // empty textarea with a save button when getComment returned null or empty.
            this.Common.InnerHtml = comm;
            // Clears the value of the star cookie on each render of the page.
            Response.Cookies["star"].Value = "";
            // The user's score picks the rating display. 0 marks want-to-see and -1 marks not
            // interested; each removes the hover handlers so the mark stays shown, and sets a
            // per-movie Session flag such as ThinkMovie12 for ID 12. -3 leaves all three controls
            // untouched. Any other value becomes a star class, so 4 gives "rate-star rate-star4",
            // and sets the shared Session["Star"] flag.
            int MyScore = movie.getScore(UserID, ID);
            switch (MyScore)
            {
                case 0:
                    this.a_Think.Attributes.Remove("onmouseout");
                    this.a_Think.Attributes.Remove("onmouseover");
                    this.a_Think.Attributes.Add("class", "movie-wannasee");
                    Session["ThinkMovie" + ID] = "True";
                    break;
                case -1:
                    this.a_NoThink.Attributes.Remove("onmouseout");
                    this.a_NoThink.Attributes.Remove("onmouseover");
                    this.a_NoThink.Attributes.Add("class", "movie-notinterested");
                    Session["NoThinkMovie" + ID] = "True";
                    break;
                case -3:
                    //评论了
                    break;
                default:
                    span_star.Attributes.Add("class", "rate-star rate-star" + MyScore);
                    Session["Star"] = "True";
                    break;
            }
            //绑定平均分
            int mscore1 = Convert.ToInt32(model.Score);
            // The average is shown twice, as a star class from the integer-converted Score and as
            // Score doubled out of ten, so a Score of 4 gives rate-star4 and "8/10", followed by
            // the seen, want and not-want counts.
            this.p_result.InnerHtml = "<span class=\"rate-star rate-star" + mscore1 + "\">" + mscore1 + "</span> " + (model.Score * 2) + "/10 (<span>" + model.Seen + "</span> 人)<br /><span>" + model.Wanna + "</span> 人想看，<span>" + model.Wonna + "</span> 人不想看";
        }


        /// <summary>
        /// 获取最高的4部电影
        /// </summary>
        protected void getHotMovie()
        {
            // Binds RandMovie's rows to Rpt_HotMovie; the table is cleared and disposed only after
            // DataBind has already created the repeater items from it.
            VelmeRia.BLL.User.Movie movie = new VelmeRia.BLL.User.Movie();

            DataTable dt = movie.RandMovie();
            if (dt != null)
            {
                Rpt_HotMovie.DataSource = dt;
                Rpt_HotMovie.DataBind();
                dt.Clear(); dt.Dispose();
            }
        }

        /// <summary>
        /// 获取好友评论
        /// </summary>
        protected void getFriendComm()
        {
            VelmeRia.BLL.User.Movie oMovie = new VelmeRia.BLL.User.Movie();
            // Relies on HidMovieID, set by getInfo earlier in the same request; span_Cnt shows how
            // many friend comment rows came back.
            DataTable dt = oMovie.FriendMovieComm(UserID, Convert.ToInt32(HidMovieID.Value));
            this.span_Cnt.InnerHtml = dt.Rows.Count.ToString();
            if (dt != null)
            {
                Rpt_Comm.DataSource = dt;
                Rpt_Comm.DataBind();
                dt.Clear(); dt.Dispose();
            }
        }

        #endregion 获取

        #region 绑定 css
        /// <summary>
        /// 头像
        /// </summary>
        /// <param name="FilePath"></param>
        /// <param name="userid"></param>
        /// <returns></returns>
        protected string getHead(object FilePath, object userid)
        {
            // The user ID is unboxed with a direct cast, so the bound value must be a boxed int; a
            // long or DBNull throws InvalidCastException.
            return GetSmallHeadPic(FilePath, 1, (int)userid);
        }

        /// <summary>
        /// 获取CSS
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        protected string getCSS(object type)
        {
            // Maps a score code to the same classes getInfo uses: -1 not interested, 0 want to
            // see, 1 to 5 star levels. Any other text, including DBNull's empty string, returns an
            // empty class.
            string str = "";

            switch (type.ToString())
            {
                case "-1":
                    str = "movie-notinterested";
                    break;
                case "0":
                    str = "movie-wannasee";
                    break;
                case "1":
                    str = "rate-star rate-star1";
                    break;
                case "2":
                    str = "rate-star rate-star2";
                    break;
                case "3":
                    str = "rate-star rate-star3";
                    break;
                case "4":
                    str = "rate-star rate-star4";
                    break;
                case "5":
                    str = "rate-star rate-star5";
                    break;
            }
            return str;
        }
        #endregion 绑定 css

        /// <summary>
        /// 评论内容
        /// </summary>
        /// <param name="Content"></param>
        /// <returns></returns>
        protected string getContent(object Content)
        {
            string Content1 = "";
            // A DBNull comment yields an empty string; any other value is decoded and then encoded
            // again before display.
            if (Content != DBNull.Value)
                Content1 = Input.HtmlEncode(Input.HtmlDecode(Content.ToString()));
            return Content1;

        }

        /// <summary>
        /// 显示类型
        /// </summary>
        protected void getSort()
        {
            // Builds the genre bar: every sort name becomes a Type=Gut search link, separated by "
            // |", with the last pipe trimmed. Search and TopFriend build the same bar the same
            // way.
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
