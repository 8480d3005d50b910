/*
 * Writes a fixed left-hand navigation fragment for Ajax loading: a friend search box and a menu of
 * feature links, each with a 31x31 icon. The only variable part is Config.UiConfig.SkinStyle, used
 * as the folder name under /images/, so the icons follow the current skin. Response.End after
 * writing stops the page from rendering its own markup.
 */
using VelmeRia.Common;
using VelmeRia.Web.Helper.Plugin;
using VelmeRia.Web.UI.Page;

namespace VelmeRia.Web.Inc.Ajax
{
    public partial class left : BasePage
    {
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // The fragment is built up by string concatenation and written in a single call at the
            // end.
            string str = string.Empty;

            str += "<div class=\"adsearch\" style=\"margin-top: 5px;\">";
            str += "<a href=\"/user/search.aspx\" title=\"找朋友，高级搜索！\">找朋友：高级搜索</a></div>";
            str += "<div class=\"search\"><input type=\"hidden\" name=\"a\" value=\"name\" />";
            // The placeholder text is a real field value and is cleared on every click, so text
            // already typed is also wiped when the box is clicked again.
            str += "<input name=\"f\" type=\"text\" value=\"找人...\" class=\"searchbox\" onclick=\"this.value=''\" />";
            // The search inputs have no form element in this fragment; the image button runs the
            // client function GotoSearch on click.
            str += "<input onclick=\"GotoSearch()\" id=\"globalsearch-go\" type=\"image\" src=\"/images/" + Config.UiConfig.SkinStyle + "/left/index_03.gif\" class=\"searchbutn\" /></div>";
            // The negative top margin pulls the menu up under the search box.
            str += "<div class=\"menu\" style=\"margin-top: -10px;\"><ul>";
            // Each item links a skin icon and its label to one feature page. The album and blog
            // items add a second link in a span, for uploading or posting.
            str += "<li><a href=\"/user/miniblog/recentmini.aspx\"><img src=\"/images/" + Config.UiConfig.SkinStyle + "/left/fl_left01.gif\" alt=\"心情日记\" name=\"Image1\" width=\"31\" height=\"31\" border=\"0\" id=\"Image1\" align=\"left\" />心情日记</a> </li>";
            str += "<li><a href=\"/User/Album/photos.aspx?a=all\"><img src=\"/images/" + Config.UiConfig.SkinStyle + "/left/fl_left02.gif\" alt=\"相册\" name=\"Image2\" width=\"31\" height=\"31\" border=\"0\" id=\"Image2\" align=\"left\" />相册</a><span><a href=\"/user/album/albumAdd.aspx\">上传</a></span></li>";
            str += "<li><a href=\"/user/blog/frdblog.aspx\"><img src=\"/images/" + Config.UiConfig.SkinStyle + "/left/fl_left03.gif\" alt=\"日志\" name=\"Image3\" width=\"31\" height=\"31\" border=\"0\" id=\"Image3\" align=\"left\" />日志</a><span><a href=\"/user/blog/edit.aspx\">发表</a></span></li>";
            str += "<li><a href=\"/user/share/index.aspx?r=0\"><img src=\"/images/" + Config.UiConfig.SkinStyle + "/left/fl_left04.gif\" alt=\"分享\" name=\"Image4\" width=\"31\" height=\"31\" border=\"0\"  id=\"Image4\" align=\"left\" />分享</a> </li>";
            str += "<li><a href=\"/user/group/calrania.aspx\"><img src=\"/images/" + Config.UiConfig.SkinStyle + "/left/fl_left05.gif\" alt=\"群组\" name=\"Image5\" width=\"31\" height=\"31\" border=\"0\" id=\"Image5\" align=\"left\" />群组</a> </li>";
            str += "<li><a href=\"/user/vote/newvote.aspx\"><img src=\"/images/" + Config.UiConfig.SkinStyle + "/left/vote_left.gif\" alt=\"投票\" name=\"Image9\" width=\"31\" height=\"31\" border=\"0\" id=\"Img5\" align=\"left\" />投票</a> </li>";
            str += "<li><a href=\"/user/Financial/FriendFinancial.aspx\"><img src=\"/images/" + Config.UiConfig.SkinStyle + "/left/fl_left11.gif\" name=\"Image17\" width=\"31\" height=\"31\" border=\"0\" id=\"Img6\" align=\"left\" />理财</a> </li> ";
            str += "<li><a href=\"/user/movie/movielist.aspx\"><img src=\"/images/" + Config.UiConfig.SkinStyle + "/left/fl_left06.gif\" alt=\"电影\" name=\"Image6\" width=\"31\" height=\"31\" border=\"0\" id=\"Image6\" align=\"left\" />电影</a> </li>";
            str += "<li><a href=\"/user/buyfriend/index.aspx\"><img src=\"/images/" + Config.UiConfig.SkinStyle + "/left/BuyFriend.gif\" alt=\"买卖好友\" name=\"Image9\" width=\"31\" height=\"31\" border=\"0\" id=\"Img7\" align=\"left\" />买卖好友</a> </li>";
            str += "<li><a href=\"/user/car\"><img src=\"/images/" + Config.UiConfig.SkinStyle + "/left/car-ico.gif\" name=\"Image17\" width=\"31\" height=\"31\" border=\"0\" id=\"Img2\" align=\"left\" />车友</a> </li>";
            str += "<li><a href=\"/user/notepad.aspx\"><img src=\"/images/" + Config.UiConfig.SkinStyle + "/left/fl_left09.gif\" alt=\"记事本\" name=\"Image9\" width=\"31\" height=\"31\" border=\"0\" id=\"Image9\" align=\"left\" />记事本</a> </li>";
            // These close the list and the menu div opened above; the adsearch and search divs
            // were closed on their own lines.
            str += "</ul>";
            str += "</div>";
            // Response.End stops the request right after the fragment, so nothing from the .aspx
            // markup is appended to it.
            Response.Write(str);
            Response.End();
        }
    }
}
