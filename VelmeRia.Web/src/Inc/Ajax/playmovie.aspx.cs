/*
 * Builds the HTML of a movie-player popup and writes it as the whole response. Page_Load loads a
 * MovieInfo record by the ID query value through the Movie business object and takes the media
 * address from QURL. It then picks the player markup from a source key on the record: zt_dy1 when
 * p is "1", otherwise zt_dy. Seven site keys get an iframe to play.html, while "bobo", "qvod",
 * "real" and "media" get an object tag that carries the address as a parameter. Every path emits a
 * draggable title bar and a content div, and a key outside these leaves the div empty.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using System.Web.UI.HtmlControls;
namespace VelmeRia.Web.Inc.Ajax
{
    /// <summary>
    /// 播放影片
    /// </summary>
    public partial class playmovie : System.Web.UI.Page
    {
        /// <summary>
        /// One business object per page instance. ASP.NET creates a new page object for each
        /// request, so this field is not shared between requests.
        /// </summary>
        private VelmeRia.BLL.User.Movie MD = new VelmeRia.BLL.User.Movie();
        protected void Page_Load(object sender, EventArgs e)
        {
            string QUrlPlus = "youku=";
            QUrlPlus += "&iask=";
            QUrlPlus += "&tudou=";
            QUrlPlus += "&56=";
            QUrlPlus += "&ouou=";
            QUrlPlus += "&tvix=";
            QUrlPlus += "&6rooms=";
            // str collects the whole fragment in order: the title bar, the opening content div,
            // the player markup for the chosen key, and the closing div.
            string str = string.Empty;
            VelmeRia.Model.MovieInfo MoiveModel = new VelmeRia.Model.MovieInfo();
            // QURL is attribute-encoded once here, and every branch below inserts this encoded
            // value rather than the raw query value. It goes into iframe sources, PARAM values and
            // the filename parameter.
            string QUrl = HttpUtility.HtmlAttributeEncode(Request.QueryString["QURL"]);
            // Convert.ToInt32 turns a missing ID into 0 and throws FormatException on a value that
            // is not numeric.
            MoiveModel = MD.GetMovieInfo(Convert.ToInt32(Request.QueryString["ID"]));
           // The title bar shows the movie title HTML-encoded. Pressing on the bar calls
           // ajControl.dragObj to move movie_idwindow, and the close link calls closediv on the
           // same element, so the fragment is meant to be placed inside an element with that id.
           str += "<div style=\"width:100%;text-align:right;font-weight:bold;float:left;clear:both;margin-top:3px;cursor:move;\" onmousedown=\"javascript:ajControl.dragObj(movie_idwindow);\" title=\"按住此处拖动\"><span style=\"padding-left:80px;height:30px;float:left;color:Red;font-size:14px;font-weight:bold;\">正在播放：" + HttpUtility.HtmlEncode(MoiveModel.Title) + "</span><span style=\"float:right;\"><a href=\"javascript://\" onclick=\"javascript:closediv($('movie_idwindow'));\">关闭</a></span></div>";
            // This container holds the player markup and is closed after the branch, on every
            // path.
            str += "<div class=\"moviecontent\">";
        
            // Only p exactly "1" selects zt_dy1. Any other value, including a missing p, uses
            // zt_dy.
            if (Request.QueryString["p"] == "1")
            {//调用类型1
                // A null or empty zt_dy1 skips all player markup and leaves an empty container.
                if (MoiveModel.zt_dy1 != null)
                {
                    if (MoiveModel.zt_dy1 != string.Empty)
                    {
                        // Keys are compared exactly and case-sensitively, so "Youku" matches none
                        // of these and none of the branches below.
                        if ((MoiveModel.zt_dy1 == "youku") || (MoiveModel.zt_dy1 == "56") || (MoiveModel.zt_dy1 == "tudou") || (MoiveModel.zt_dy1 == "iask") || (MoiveModel.zt_dy1 == "ouou") || (MoiveModel.zt_dy1 == "tvix") || (MoiveModel.zt_dy1 == "6rooms"))
                        {
                            // The iframe query is the encoded address, a comma, and the key. For
                            // example, QURL "abc" with key "tudou" gives
                            // "/inc/ajax/play.html?abc,tudou".
                            str += "<iframe src=\"/inc/ajax/play.html?" + QUrl + "," + MoiveModel.zt_dy1 + "\" frameborder=0 align=\"center\"  scrolling=\"no\" width=588 height=468  />";
                        }
                        else if (MoiveModel.zt_dy1 == "bobo")
                        {
                            // The encoded address goes in the ActName parameter. The link, cache
                            // and aspect values before it are fixed literals, the same for every
                            // movie.
                            str += "<Object id=\"BoBo\" width=\"500\" height=\"430\" classid=\"clsid:EC0978ED-24E3-403C-AB7A-060E388553E6\" codebase=\"http://www.17bobo.com/Software/BoBo_ActiveX_V3.ocx\"><PARAM NAME=\"MaxLinkCount\"      VALUE=100><PARAM NAME=\"MaxCacheTimeS\"     VALUE=120><PARAM NAME=\"MinCacheTimeS\"     VALUE=60><PARAM NAME=\"MaxCacheSizeMB\"    VALUE=150><PARAM NAME=\"EnabledTcpTurbo\"   VALUE=1><PARAM NAME=\"MaintainAspect\"    VALUE=1><PARAM NAME=\"ActName\" " + "\t\tVALUE=\"" + QUrl + "\"" + "></Object>";
                            // This line with a link to player software is added under the object
                            // on every "bobo" render, whether or not the control loads.
                            str += "<div>要观看此电影，请安装<a href=\"http://www.17bobo.com\" target=\"_blank\">BOBO P2P播放软件</a></div>";
                        }
                        else if (MoiveModel.zt_dy1 == "qvod")
                        {
                            // For "qvod", the encoded address goes in the URL parameter and
                            // Autoplay is set to 1.
                            str += "<object classid=\"clsid:F3D0D36F-23F8-4682-A195-74C92B03D4AF\"  height=\"'500\" width=\"430\" id=\"QvodPlayer\" name=\"QvodPlayer\" onError=\"\"if(window.confirm('请您先安装QvodPlayer软件,然后刷新本页才可以正常播放.'))\"\"><PARAM NAME=\"URL\" VALUE=\"" + QUrl + "\"><param name=\"Autoplay\" value=\"1\"></object>";

                        }
                        else if (MoiveModel.zt_dy1 == "real")
                        {
                            // The "real" key emits exactly the same markup as "qvod", including
                            // the id QvodPlayer, so both keys render one player.
                            str += "<object classid=\"clsid:F3D0D36F-23F8-4682-A195-74C92B03D4AF\"  height=\"'500\" width=\"430\" id=\"QvodPlayer\" name=\"QvodPlayer\" onError=\"\"if(window.confirm('请您先安装QvodPlayer软件,然后刷新本页才可以正常播放.'))\"\"><PARAM NAME=\"URL\" VALUE=\"" + QUrl + "\"><param name=\"Autoplay\" value=\"1\"></object>";
                        }
                        else if (MoiveModel.zt_dy1 == "media")
                        {
                            // The "media" object is 500 by 430 and takes its settings from the
                            // param list that follows.
                            str += "<object id=MediaPlayer1 classid=clsid:22D6F312-B0F6-11D0-94AB-0080C74C7E95 width='500' height='430'>";
                            // filename is the only parameter built from request data. Every later
                            // param is a fixed literal, so all movies of this key get the same
                            // player settings.
                            str += "<param name=\"filename\" value=\"" + QUrl + "\">";
                            str += "<param name=\"AutoStart\" value=\"-1\">";
                            str += "<param name=\"Enabled\" value=\"-1\">";
                            str += "<param name=\"ShowControls\" value=\"-1\">";
                            str += "<param name=\"ShowGotoBar\" value=\"0\">";
                            str += "<param name=\"ShowStatusBar\" value=\"-1\">";
                            str += "<param name=\"EnableFullScreenControls\" value=\"0\">";
                            str += "<param name=\"EnablePositionControls\" value=\"0\">";
                            str += "<param name=\"Volume\" value=\"0\">";
                            str += "<param name=\"DisplaySize\" value=\"4\">";
                            str += "<param name=\"SendErrorEvents\" value=\"0\">";
                            str += "<param name=\"enableContextMenu\" value=\"0\">";
                            str += "<param name=\"EnableTracker\" value=\"-1\">";
                            str += "<param name=\"AudioStream\" value=\"-1\">";
                            str += "<param name=\"AutoSize\" value=\"0\">";
                            str += "<param name=\"AnimationAtStart\" value=\"-1\">";
                            str += "<param name=\"AllowScan\" value=\"-1\">";
                            str += "<param name=\"AllowChangeDisplaySize\" value=\"-1\">";
                            str += "<param name=\"AutoRewind\" value=\"0\">";
                            str += "<param name=\"Balance\" value=\"0\">";
                            // BaseURL, CaptioningID, DefaultFrame and the three SAMI params are
                            // written with a bare value attribute and no value.
                            str += "<param name=\"BaseURL\" value>";
                            str += "<param name=\"BufferingTime\" value=\"5\">";
                            str += "<param name=\"CaptioningID\" value>";
                            str += "<param name=\"ClickToPlay\" value=\"-1\">";
                            str += "<param name=\"CursorType\" value=\"0\">";
                            str += "<param name=\"CurrentPosition\" value=\"-1\">";
                            str += "<param name=\"CurrentMarker\" value=\"0\">";
                            str += "<param name=\"DefaultFrame\" value>";
                            str += "<param name=\"DisplayBackColor\" value=\"0\">";
                            str += "<param name=\"DisplayForeColor\" value=\"16777215\">";
                            str += "<param name=\"DisplayMode\" value=\"0\">";
                            str += "<param name=\"InvokeURLs\" value=\"-1\">";
                            str += "<param name=\"Language\" value=\"-1\">";
                            str += "<param name=\"Mute\" value=\"0\">";
                            str += "<param name=\"PlayCount\" value=\"1\">";
                            str += "<param name=\"PreviewMode\" value=\"0\">";
                            str += "<param name=\"Rate\" value=\"1\">";
                            str += "<param name=\"SAMILang\" value>";
                            str += "<param name=\"SAMIStyle\" value>";
                            str += "<param name=\"SAMIFileName\" value>";
                            str += "<param name=\"SelectionStart\" value=\"-1\">";
                            str += "<param name=\"SelectionEnd\" value=\"-1\">";
                            str += "<param name=\"SendOpenStateChangeEvents\" value=\"-1\">";
                            str += "<param name=\"SendWarningEvents\" value=\"-1\">";
                            str += "<param name=\"SendKeyboardEvents\" value=\"0\">";
                            str += "<param name=\"SendMouseClickEvents\" value=\"0\">";
                            str += "<param name=\"SendMouseMoveEvents\" value=\"0\">";
                            str += "<param name=\"SendPlayStateChangeEvents\" value=\"-1\">";
                            str += "<param name=\"ShowCaptioning\" value=\"0\">";
                            str += "<param name=\"ShowAudioControls\" value=\"-1\">";
                            str += "<param name=\"ShowDisplay\" value=\"0\">";
                            str += "<param name=\"ShowPositionControls\" value=\"-1\">";
                            str += "<param name=\"ShowTracker\" value=\"-1\">";
                            str += "<param name=\"TransparentAtStart\" value=\"0\">";
                            str += "<param name=\"VideoBorderWidth\" value=\"0\">";
                            str += "<param name=\"VideoBorderColor\" value=\"0\">";
                            str += "<param name=\"VideoBorder3D\" value=\"0\">";
                            str += "<param name=\"WindowlessVideo\" value=\"0\">";
                            // Closes the object tag. The "media" branch adds nothing after it, and
                            // the container is closed after the branch.
                            str += "</object>";
                        }
                    }
                }
            }
            else
            {//默认类型调用
                // The default path tests zt_dy against the same seven keys and builds the same
                // markup as the p "1" path. A change to either player list must be made in both to
                // keep them alike. zt_dy has no null check, but == against a null string returns
                // false, so a null key falls through every test to an empty container.
                if ((MoiveModel.zt_dy == "youku") || (MoiveModel.zt_dy == "56") || (MoiveModel.zt_dy == "tudou") || (MoiveModel.zt_dy == "iask") || (MoiveModel.zt_dy == "ouou") || (MoiveModel.zt_dy == "tvix") || (MoiveModel.zt_dy == "6rooms"))
                {
                    // Same iframe as the zt_dy1 path, built from zt_dy. For example, key "56" with
                    // QURL "abc" gives "/inc/ajax/play.html?abc,56".
                    str += "<iframe src=\"/inc/ajax/play.html?" + QUrl + "," + MoiveModel.zt_dy + "\" frameborder=0 align=\"center\"  scrolling=\"no\" width=588 height=468  />";
                }
                else if (MoiveModel.zt_dy == "bobo")
                {
                    // Same object and fixed PARAM values as the zt_dy1 "bobo" branch, with the
                    // encoded address in ActName.
                    str += "<Object id=\"BoBo\" width=\"500\" height=\"430\" classid=\"clsid:EC0978ED-24E3-403C-AB7A-060E388553E6\" codebase=\"http://www.17bobo.com/Software/BoBo_ActiveX_V3.ocx\"><PARAM NAME=\"MaxLinkCount\"      VALUE=100><PARAM NAME=\"MaxCacheTimeS\"     VALUE=120><PARAM NAME=\"MinCacheTimeS\"     VALUE=60><PARAM NAME=\"MaxCacheSizeMB\"    VALUE=150><PARAM NAME=\"EnabledTcpTurbo\"   VALUE=1><PARAM NAME=\"MaintainAspect\"    VALUE=1><PARAM NAME=\"ActName\" " + "\t\tVALUE=\"" + QUrl + "\"" + "></Object>";
                    str += "<div>要观看此电影，请安装<a href=\"http://www.17bobo.com\" target=\"_blank\">BOBO P2P播放软件</a></div>";
                }
                else if (MoiveModel.zt_dy == "qvod")
                {
                    // Same markup as the zt_dy1 "qvod" branch.
                    str += "<object classid=\"clsid:F3D0D36F-23F8-4682-A195-74C92B03D4AF\"  height=\"'500\" width=\"430\" id=\"QvodPlayer\" name=\"QvodPlayer\" onError=\"\"if(window.confirm('请您先安装QvodPlayer软件,然后刷新本页才可以正常播放.'))\"\"><PARAM NAME=\"URL\" VALUE=\"" + QUrl + "\"><param name=\"Autoplay\" value=\"1\"></object>";

                }
                else if (MoiveModel.zt_dy == "real")
                {
                    // Again the same markup as "qvod", so "real" and "qvod" render alike on this
                    // path too.
                    str += "<object classid=\"clsid:F3D0D36F-23F8-4682-A195-74C92B03D4AF\"  height=\"'500\" width=\"430\" id=\"QvodPlayer\" name=\"QvodPlayer\" onError=\"\"if(window.confirm('请您先安装QvodPlayer软件,然后刷新本页才可以正常播放.'))\"\"><PARAM NAME=\"URL\" VALUE=\"" + QUrl + "\"><param name=\"Autoplay\" value=\"1\"></object>";
                }
                else if (MoiveModel.zt_dy == "media")
                {
                    // The "media" object and its fixed parameter list match the zt_dy1 branch line
                    // for line.
                    str += "<object id=MediaPlayer1 classid=clsid:22D6F312-B0F6-11D0-94AB-0080C74C7E95 width='500' height='430'>";
                    // The encoded address goes in filename; the params that follow repeat the
                    // fixed literals of the zt_dy1 branch.
                    str += "<param name=\"filename\" value=\"" + QUrl + "\">";
                    str += "<param name=\"AutoStart\" value=\"-1\">";
                    str += "<param name=\"Enabled\" value=\"-1\">";
                    str += "<param name=\"ShowControls\" value=\"-1\">";
                    str += "<param name=\"ShowGotoBar\" value=\"0\">";
                    str += "<param name=\"ShowStatusBar\" value=\"-1\">";
                    str += "<param name=\"EnableFullScreenControls\" value=\"0\">";
                    str += "<param name=\"EnablePositionControls\" value=\"0\">";
                    str += "<param name=\"Volume\" value=\"0\">";
                    str += "<param name=\"DisplaySize\" value=\"4\">";
                    str += "<param name=\"SendErrorEvents\" value=\"0\">";
                    str += "<param name=\"enableContextMenu\" value=\"0\">";
                    str += "<param name=\"EnableTracker\" value=\"-1\">";
                    str += "<param name=\"AudioStream\" value=\"-1\">";
                    str += "<param name=\"AutoSize\" value=\"0\">";
                    str += "<param name=\"AnimationAtStart\" value=\"-1\">";
                    str += "<param name=\"AllowScan\" value=\"-1\">";
                    str += "<param name=\"AllowChangeDisplaySize\" value=\"-1\">";
                    str += "<param name=\"AutoRewind\" value=\"0\">";
                    str += "<param name=\"Balance\" value=\"0\">";
                    // As in the zt_dy1 branch, BaseURL and the other empty params are written with
                    // a bare value attribute.
                    str += "<param name=\"BaseURL\" value>";
                    str += "<param name=\"BufferingTime\" value=\"5\">";
                    str += "<param name=\"CaptioningID\" value>";
                    str += "<param name=\"ClickToPlay\" value=\"-1\">";
                    str += "<param name=\"CursorType\" value=\"0\">";
                    str += "<param name=\"CurrentPosition\" value=\"-1\">";
                    str += "<param name=\"CurrentMarker\" value=\"0\">";
                    str += "<param name=\"DefaultFrame\" value>";
                    str += "<param name=\"DisplayBackColor\" value=\"0\">";
                    str += "<param name=\"DisplayForeColor\" value=\"16777215\">";
                    str += "<param name=\"DisplayMode\" value=\"0\">";
                    str += "<param name=\"InvokeURLs\" value=\"-1\">";
                    str += "<param name=\"Language\" value=\"-1\">";
                    str += "<param name=\"Mute\" value=\"0\">";
                    str += "<param name=\"PlayCount\" value=\"1\">";
                    str += "<param name=\"PreviewMode\" value=\"0\">";
                    str += "<param name=\"Rate\" value=\"1\">";
                    str += "<param name=\"SAMILang\" value>";
                    str += "<param name=\"SAMIStyle\" value>";
                    str += "<param name=\"SAMIFileName\" value>";
                    str += "<param name=\"SelectionStart\" value=\"-1\">";
                    str += "<param name=\"SelectionEnd\" value=\"-1\">";
                    str += "<param name=\"SendOpenStateChangeEvents\" value=\"-1\">";
                    str += "<param name=\"SendWarningEvents\" value=\"-1\">";
                    str += "<param name=\"SendKeyboardEvents\" value=\"0\">";
                    str += "<param name=\"SendMouseClickEvents\" value=\"0\">";
                    str += "<param name=\"SendMouseMoveEvents\" value=\"0\">";
                    str += "<param name=\"SendPlayStateChangeEvents\" value=\"-1\">";
                    str += "<param name=\"ShowCaptioning\" value=\"0\">";
                    str += "<param name=\"ShowAudioControls\" value=\"-1\">";
                    str += "<param name=\"ShowDisplay\" value=\"0\">";
                    str += "<param name=\"ShowPositionControls\" value=\"-1\">";
                    str += "<param name=\"ShowTracker\" value=\"-1\">";
                    str += "<param name=\"TransparentAtStart\" value=\"0\">";
                    str += "<param name=\"VideoBorderWidth\" value=\"0\">";
                    str += "<param name=\"VideoBorderColor\" value=\"0\">";
                    str += "<param name=\"VideoBorder3D\" value=\"0\">";
                    str += "<param name=\"WindowlessVideo\" value=\"0\">";
                    // Closes the "media" object for the default path.
                    str += "</object>";
                }
            }
            // Closes the content div opened after the title bar, whichever branch ran, including
            // when no branch matched.
            str += "</div>";
            // Response.End throws ThreadAbortException after the write. Processing stops there, so
            // the page's own markup, with its pagetitle and form1 controls, is not rendered after
            // the fragment.
            Response.Write(str);
            Response.End();
        }




    }
}
