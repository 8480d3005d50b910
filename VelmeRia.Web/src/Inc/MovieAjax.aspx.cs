/*
 * Answers the movie page's AJAX calls. The Action query value picks one operation: save or load
 * the user's comment, toggle the user's want or not-want mark, expand or collapse the plot text,
 * or save a score. Each branch builds an HTML fragment in resultstring, which Operate writes as
 * the whole response before ending the request. The want and not-want toggles keep their on/off
 * state in the session under per-movie keys, so that state lasts only as long as the session.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using VelmeRia.BLL.User;
using VelmeRia.Common;
using VelmeRia.Web.UI.Page;

namespace VelmeRia.Web.Inc
{
    public partial class MovieAjax : UserPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Tells browsers and proxies not to reuse a cached answer, so repeated calls with the
            // same query string return current counts.
            Response.CacheControl = "no-cache";
            Operate();
        }

        protected void Operate()
        {
            string action = Request.QueryString["Action"];
            string content = Request.QueryString["Content"];
            string movieid = Request.QueryString["movieid"];
            string score = Request.QueryString["Score"];
            string resultstring = "";
            string issubmit = "False";
            Movie mv = new Movie();
            VelmeRia.Model.MovieInfo mi = new VelmeRia.Model.MovieInfo();
            // Convert.ToInt32 turns a missing movieid (null) into 0 and throws FormatException on
            // non-numeric text; each branch uses this ID.
            int movieID = Convert.ToInt32(movieid);
            int tempscore = 0;
            switch (action)
            {
                // Stores the comment, then echoes it HTML-encoded with an EditComm link, so the
                // page can show the saved text without a reload.
                case "Save":
                    mv.SaveComment(this.UserID, movieID, content);
                    resultstring = "<div id=\"movie-review\"><div class=\"content\" runat=\"server\" id=\"div_review\">" +
                    Input.HtmlEncode(content) +
                    "</div><br />(<a href=\"javascript:void(0);\" onclick=\"EditComm(document.form1.HidMovieID.value);\" class=\"edit\">修改评论</a>)<span id=\"span_err\"></span></div>";
                    break;
                case "Edit":
                    resultstring = mv.getComment(this.UserID, movieID);
                    resultstring = "<p><textarea id=\"review\" rows=\"4\" maxlength=\"500\" style=\"width: 220px\">" + Input.HtmlEncode(resultstring) + "</textarea></p><p class=\"act\"><input type=\"button\" class=\"f-button\" value=\"评论\" onclick=\"javascript:SaveComm(document.form1.review.value,document.form1.HidMovieID.value);\" /><span id=\"span_err\"></span></p>";
                    break;
                case "Think":
                    bool t1;
                    // A null entry means this session has not toggled the mark yet, so the click
                    // turns it on; a stored "True" turns it off, and anything else turns it on, so
                    // calls alternate between add and remove.
                    if (this.Session["ThinkMovie" + movieID] == null)
                    {
                        t1 = true;
                    }
                    else
                    {
                        t1 = !(this.Session["ThinkMovie" + movieID].ToString() == "True");
                    }
                    if (!t1)
                    {
                        mv.UpdateWanna(movieID, this.UserID, false);
                        this.Session["ThinkMovie" + movieID] = "";
                    }
                    else
                    {
                        mv.UpdateWanna(movieID, this.UserID, true);
                        this.Session["ThinkMovie" + movieID] = "True";
                        // Only the turning-on path puts "True" after the final '|' of the
                        // response; the off path keeps "False".
                        issubmit = "True";
                    }
                    mi = mv.GetMovieInfo(movieID);
                    // Convert.ToInt32 gives the whole star class, while the text shows Score
                    // doubled out of ten; for example, Score 4 gives class rate-star4 and "8/10".
                    tempscore = Convert.ToInt32(mi.Score);
                    resultstring = "<span class=\"rate-star rate-star" + tempscore +
                    "\">" + tempscore + "</span> " + mi.Score * 2 + "/10 (<span>" + mi.Seen + "</span> 人)<br /><span>" + mi.Wanna + "</span> 人想看，<span>" + mi.Wonna + "</span> 人不想看|" + issubmit;
                    break;
                case "NoThink":
                    bool t;
                    // Same toggle as Think, but under the separate NoThinkMovie key with
                    // UpdateWonna, so the two marks are tracked independently.
                    if (this.Session["NoThinkMovie" + movieID] == null)
                    {
                        t = true;
                    }
                    else
                    {
                        t = !(this.Session["NoThinkMovie" + movieID].ToString() == "True");
                    }
                    if (!t)
                    {
                        mv.UpdateWonna(movieID, this.UserID, false);
                        this.Session["NoThinkMovie" + movieID] = "";
                    }
                    else
                    {
                        mv.UpdateWonna(movieID, this.UserID, true);
                        this.Session["NoThinkMovie" + movieID] = "True";
                        issubmit = "True";
                    }
                    mi = mv.GetMovieInfo(movieID);
                    tempscore = Convert.ToInt32(mi.Score);
                    resultstring = "<span class=\"rate-star rate-star" + tempscore +
                    "\">" + tempscore + "</span> " + mi.Score * 2 + "/10 (<span>" + mi.Seen + "</span> 人)<br /><span>" + mi.Wanna + "</span> 人想看，<span>" + mi.Wonna + "</span> 人不想看|" + issubmit;
                    break;
                case "Open":
                    mi = mv.GetMovieInfo(movieID);
                    resultstring = mi.Gut + "(<a href=\"javascript:void(0);\" onclick=\"javascript:MoreGut(" + movieID + ",'Close');\">收起</a>)";
                    break;
                case "Close":
                    mi = mv.GetMovieInfo(movieID);
                    // Plot text longer than 200 characters is cut by Input.GetSubString with a
                    // limit of 200 and followed by "..." and a MoreGut 'Open' link; shorter text
                    // is returned whole with no link.
                    resultstring = (mi.Gut.Length > 200 ? Input.GetSubString(mi.Gut, 200) + "... <a href=\"javascript:void(0);\" onclick=\"javascript:MoreGut(" + movieID + ",'Open');\">更多</a>" : mi.Gut);
                    break;
                case "SaveScore":
                    // The summary is read only after the new score is stored; unlike Think and
                    // NoThink, it gets no '|' suffix.
                    int Scores = Convert.ToInt32(score);
                    mv.SaveScore(this.UserID, movieID, Scores);
                    mi = mv.GetMovieInfo(movieID);
                    tempscore = Convert.ToInt32(mi.Score);
                    resultstring = "<span class=\"rate-star rate-star" + tempscore +
                    "\">" + tempscore + "</span> " + mi.Score * 2 + "/10 (<span>" + mi.Seen + "</span> 人)<br /><span>" + mi.Wanna + "</span> 人想看，<span>" + mi.Wonna + "</span> 人不想看";
                    break;
            }
            // An unknown or missing Action leaves resultstring empty, so the body is empty;
            // Response.End then stops the page so its own markup is not appended after the
            // fragment.
            Response.Write(resultstring);
            Response.End();
        }
    }
}
