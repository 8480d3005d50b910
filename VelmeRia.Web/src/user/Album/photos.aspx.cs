/*
 * Shows photo albums either for one member or for the viewer's friends. Page_Load picks the member
 * R from query key "r", then "r[0]", then the viewer's own id, and loads that member's info and
 * head image. With a=all it lists albums from the Friend_Album_List procedure for the viewer;
 * otherwise it lists R's albums from My_Album_List and shows the upload control only when R is the
 * viewer. Both lists build one HTML block per album into a one-column DataTable bound to a
 * repeater, add up to four thumbnails through photosOfAlbum, and show a pager when there are more
 * than 20 albums.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using VelmeRia.Common;
using VelmeRia.Web.UI;
using VelmeRia.Web.UI.Control;
using VelmeRia.Web.UI.Page;
using VelmeRia.BLL.User;
using VelmeRia.Model;
using System.Web.UI;
using System.Web.UI.WebControls;
using VelmeRia.API.Interface;

namespace VelmeRia.Web.user.Album
{
    public partial class photos : VelmeRia.Web.UI.Page.UserPage
    {
        /// <summary>
        /// The viewer's id, set from GetUserID at the start of Page_Load and compared with
        /// CUI.UserID to tell the owner from a visitor.
        /// </summary>
        protected int UserID;
        /// <summary>
        /// Values of the literal query keys "r[0]" and "r[1]"; each stays "" when its key is absent
        /// or empty.
        /// </summary>
        protected string[] r = new string[]{"",""};
        protected string R="";
        /// <summary>
        /// Query key "a"; only the value "all" switches to the friends' albums view.
        /// </summary>
        protected string a="";
        protected string cUserID = "";
        protected string cUserName = "";
        protected string headImage = "";
        protected string title = "相册";
        /// <summary>
        /// The member whose albums are shown, loaded from R in Page_Load.
        /// </summary>
        protected VelmeRia.Model.UserInfo CUI = new VelmeRia.Model.UserInfo();
        protected string spaceName = "我的空间";
        protected string albumName = "我的相册";

        protected void Page_Load(object sender, EventArgs e) {
            UserID = GetUserID();
            if (!string.IsNullOrEmpty(Request.QueryString["r[0]"]))
            {
                r[0] = Request.QueryString["r[0]"];
            }
            if (!string.IsNullOrEmpty(Request.QueryString["r[1]"]))
            {

                r[1] = Request.QueryString["r[1]"];
            }
            if (!string.IsNullOrEmpty(Request.QueryString["a"]))
            {
                a = Request.QueryString["a"];
            }
                // Precedence is r, then r[0], then the viewer: ?r[0]=42 gives R "42", and no keys
                // at all give the viewer's own id.
                R = Request.QueryString["r"];
                if (string.IsNullOrEmpty(R))
                {
                    if (!string.IsNullOrEmpty(r[0]))
                    {
                        R = r[0];
                    }
                    else
                    {
                        R = UserID.ToString();
                    }
                }
                // Convert.ToInt32 throws on non-numeric R, so a bad query value stops the page
                // here.
                headImage = GetHeadImage(Convert.ToInt32(R));
                VelmeRia.BLL.User.User bus = new VelmeRia.BLL.User.User();
                CUI = bus.GetUserInfo(Convert.ToInt32(R));
                cUserID = CUI.UserID.ToString();
                cUserName = CUI.Username;

                // The friends view marks the first tab as current and hides the member's own album
                // block.
                if (a == "all")
                {
                    tb1.Attributes["class"] = "curent1";
                    tb2.Attributes["class"] = "lastlist";
                    tb3.Attributes["class"] = "lastlist";
                    MyAlbum.Visible = false;
                    FriendAlbum.Visible = true;
                    // The friends list is driven by the viewer's UserID, not by R.
                    friendAlbum();
                }
                else
                {
                    // The owner gets the upload control and "my" labels; a visitor gets titles
                    // built from the member's Username.
                    if (UserID == CUI.UserID)
                    {
                        tb1.Attributes["class"] = "lastlist";
                        tb2.Attributes["class"] = "lastlist";
                        tb3.Attributes["class"] = "curent1";
                        title = "VelmeRia | 我的相册";
                        albumName = "我的相册";
                        spaceName = "我的空间";
                        UpNewPhoto.Visible = true;
                        FriendAlbum.Visible = false;
                        MyAlbum.Visible = true;
                        myAlbum();
                    }
                    else
                    {
                        title = "VelmeRia | " + CUI.Username + "的相册";
                        albumName = CUI.Username + "的相册";
                        spaceName = CUI.Username + "的空间";
                        UpNewPhoto.Visible = false;
                        FriendAlbum.Visible = false;
                        MyAlbum.Visible = true;
                        myAlbum();
                    }
                }
        }
        /// <summary>
        /// 获取用户名
        /// </summary>
        /// <param name="userID"></param>
        /// <returns></returns>
        protected string getUserName(int userID)
        {
            VelmeRia.BLL.User.User bus = new VelmeRia.BLL.User.User();
            VelmeRia.Model.UserInfo ui = bus.GetUserInfo(userID);
            return ui.Username;
        }
        /// <summary>
        /// 获取用户所在地区
        /// </summary>
        /// <param name="userID"></param>
        /// <returns></returns>
        protected string getUserProvince(int userID)
        {
            VelmeRia.BLL.User.Dict dic = new VelmeRia.BLL.User.Dict();
            VelmeRia.BLL.User.User bus = new VelmeRia.BLL.User.User();
            VelmeRia.Model.UserInfo ui = bus.GetUserInfo(userID);
            VelmeRia.Model.DictAreaInfo dict = dic.Info(ui.Province);
            return dict.Name;
        }

        //好友的相册
        protected void friendAlbum()
        {
            int recordcount;
            int pagecount;
            int page = 1;
            // Page number from query key "Page", 1 when absent; a non-numeric value makes
            // Convert.ToInt32 throw.
            if (Request.QueryString["Page"] != null)
                page = Convert.ToInt32(Request.QueryString["Page"]);
            DataTable dt = UtilPage.GetPage("Friend_Album_List", page, 20, out recordcount, out pagecount,
                new SqlConditionInfo("@UserID", UserID, TypeCode.Int32));
            string url = "photos.aspx"; //这里就赋予URL了
            DataTable dt1 = new DataTable();
            dt1.Columns.Add("d", typeof(string));

            VelmeRia.BLL.User.Album bllAlbum = new VelmeRia.BLL.User.Album();
            VelmeRia.BLL.User.User uInfo = new VelmeRia.BLL.User.User();

            // With albums both placeholders are hidden; without any, only noAlbum1 is hidden and
            // noAlbum2 keeps whatever visibility the markup gives it.
            if (recordcount > 0) {
                this.noAlbum1.Visible = false;
                this.noAlbum2.Visible = false;
            }
            else {
                this.noAlbum1.Visible = false;
            }

            for (int i = 0; i < dt.Rows.Count; i++) {
                // Each album row costs an owner lookup and an area lookup, so one page can issue
                // up to 40 extra queries.
                VelmeRia.Model.UserInfo ui = uInfo.GetUserInfo((Int32)dt.Rows[i]["UserID"]);
                VelmeRia.BLL.User.Dict bllDict = new VelmeRia.BLL.User.Dict();
                VelmeRia.Model.DictAreaInfo DAinfo = bllDict.Info(ui.Province);

                StringBuilder sb = new StringBuilder();
                DataRow dr;
                dr = dt1.NewRow();
                sb.Append("                    <ul class=\"il\">\n");
                sb.Append("                        <li>\n");
                sb.Append("                    <div class=\"photo-album\">\n");
                sb.Append("                        <table class=\"photo-album-table\">\n");
                sb.Append("                        <tr><td class=\"cover-image\">\n");
                sb.Append("                        <p class=\"image\">\n");
                // Album links pass the owner as r[0] and the album as r[1], the same keys
                // Page_Load and Albumview read.
                sb.Append("                            <a href=\"Albumview.aspx?r[0]=" + dt.Rows[i]["UserID"] + "&r[1]=" + dt.Rows[i]["AlbumID"] + "\">\n");
                // Titles are HTML-encoded in both the alt text and the link; the cover image comes
                // from CoverPath through GetSmallPic at size 1.
                sb.Append("                                <img alt=\"" + Server.HtmlEncode(dt.Rows[i]["Title"].ToString()) + "\" src=\"" + GetSmallPic(bllAlbum.CoverPath((Int32)dt.Rows[i]["AlbumID"]), 1) + "\" /></a></p>\n");
                sb.Append("                         </td><td style=\"text-align:left\">\n");
                sb.Append("                        <table class=\"info\">\n");
                sb.Append("                            <caption>\n");
                sb.Append("                                <a href=\"Albumview.aspx?r[0]=" + dt.Rows[i]["UserID"] + "&r[1]=" + dt.Rows[i]["AlbumID"] + "\">" + Server.HtmlEncode(dt.Rows[i]["Title"].ToString()) + "</a><caption>\n");
                sb.Append("                                    <tr>\n");
                sb.Append("                                        <td style=\"text-align:left\">\n");
                sb.Append("                                            <a href=\"/user/Space/?r=" + dt.Rows[i]["UserID"] + "\">" + ui.Username + "</a> (" + DAinfo.Name + ")</td>\n");
                sb.Append("                                    </tr>\n");
                sb.Append("                                    <tr>\n");
                sb.Append("                                        <td class=\"time\">\n");
                // Both the "updated" and "created" lines are derived from CreateTime; getTimeSpan
                // gives the number shown before the days label.
                sb.Append("                                            更新于 " + Public.getTimeSpan((DateTime)dt.Rows[i]["CreateTime"]) + " 天前<br />\n");
                sb.Append("                                            创建于 " + Convert.ToString(dt.Rows[i]["CreateTime"]) + "</td>\n");
                sb.Append("                                    </tr>\n");
                sb.Append("                        </table>\n");
                //获取相册中的4张照片
                sb.Append(photosOfAlbum((int)dt.Rows[i]["AlbumID"], (int)dt.Rows[i]["UserID"]));
                sb.Append("                             </td></tr></table>");
                sb.Append("                    </div>\n");
                sb.Append("                        </li>\n");
                sb.Append("                    </ul> \n");
                dr["d"] = sb.ToString();
                dt1.Rows.Add(dr);
            }
            DataList1.Visible = true;
            DataList1.DataSource = dt1;
            DataList1.DataBind();

            // The pager URL keeps a=all so that page links stay in the friends view.
            url += "?a=all";
            if (recordcount > 20) {
                DivPage.InnerHtml = PageNavigator.Pagination(page, pagecount, url);
            }
            else {
                DivPage.Visible = false;
            }
        }

        //我的相册
        protected void myAlbum() {
            int recordcount, pagecount;

            int page = 1;
            if (Request.QueryString["Page"] != null)
                page = Convert.ToInt32(Request.QueryString["Page"]);
            // Unlike friendAlbum, this query uses R, so visitors see the member's albums rather
            // than their own.
            DataTable dt = UtilPage.GetPage("My_Album_List", page, 20, out recordcount, out pagecount,
                new SqlConditionInfo("@UserID", Convert.ToInt32(R), TypeCode.Int32));

            string url = "photos.aspx"; //这里就赋予URL了
            DataTable dt1 = new DataTable();
            dt1.Columns.Add("d", typeof(string));

            VelmeRia.BLL.User.Album bllAlbum = new VelmeRia.BLL.User.Album();
            VelmeRia.BLL.User.User uInfo = new VelmeRia.BLL.User.User();

            if (recordcount > 0) {
                this.noAlbum1.Visible = true;
                // With 3 albums the header reads "3个相册", followed by a pipe and a link to
                // AlbumNew.aspx.
                this.noAlbum1.InnerHtml = recordcount + "个相册<span class=\"pipe\">|</span><a href=\"AlbumNew.aspx\">创建新相册</a>";
                this.noAlbum2.Visible = false;
            }
            else {
                this.noAlbum1.Visible = false;
            }
            for (int i = 0; i < dt.Rows.Count; i++) {
                StringBuilder sb = new StringBuilder();
                DataRow dr;
                dr = dt1.NewRow();
                sb.Append("                    <ul class=\"il\">\n");
                sb.Append("                        <li>\n");
                sb.Append("                            <div class=\"photo-album\">\n");
                sb.Append("                             <table class=\"photo-album-table\">\n");
                sb.Append("                               <tr><td class=\"cover-image\">\n");
                sb.Append("                                <p class=\"image\">\n");
                sb.Append("                                    <a href=\"Albumview.aspx?r[0]=" + dt.Rows[i]["UserID"] + "&r[1]=" + dt.Rows[i]["AlbumID"] + "\">\n");
                sb.Append("                                        <img alt=\"" + Server.HtmlEncode(dt.Rows[i]["Title"].ToString()) + "\" src=\"" + GetSmallPic(bllAlbum.CoverPath((Int32)dt.Rows[i]["AlbumID"]), 1) + "\" /></a></p>\n");
                sb.Append("                                </td><td>\n");
                sb.Append("                                <table class=\"info\">\n");
                sb.Append("                                    <caption>\n");
                sb.Append("                                        <a href=\"Albumview.aspx?r[0]=" + dt.Rows[i]["UserID"] + "&r[1]=" + dt.Rows[i]["AlbumID"] + "\">" + Server.HtmlEncode(dt.Rows[i]["Title"].ToString()) + "</a></caption>\n");
                sb.Append("                                    <tr>\n");
                sb.Append("                                        <td class=\"count\">\n");
                // ImagesCount comes straight from the list procedure, so no per-album count query
                // is made here.
                sb.Append("                                            " + dt.Rows[i]["ImagesCount"] + " 张照片</td>\n");
                sb.Append("                                    </tr>\n");
                sb.Append("                                    <tr>\n");
                sb.Append("                                        <td class=\"time\">\n");
                sb.Append("                                            更新于 " + dt.Rows[i]["CreateTime"] + "<br />\n");
                sb.Append("                                            创建于 " + dt.Rows[i]["CreateTime"] + "</td>\n");
                sb.Append("                                    </tr>\n");
                sb.Append("                                    <tr>\n");
                sb.Append("                                        <td>\n");
                // The upload link passes the viewer's UserID as "u" beside the album id in "r".
                sb.Append("                                            <a href=\"photoAdd.aspx?r=" + dt.Rows[i]["AlbumID"] + "&u=" + UserID + "\">上传照片</a><span class=\"pipe\">|</span><a href=\"AlbumEdit.aspx?r=" + dt.Rows[i]["AlbumID"] + "\">编辑相册</a><span\n");
                sb.Append("                                                class=\"pipe\">|</span><a href=\"Albumview.aspx?r[0]=" + dt.Rows[i]["UserID"] + "&r[1]=" + dt.Rows[i]["AlbumID"] + "\">浏览相册</a></td>\n");
                sb.Append("                                    </tr>\n");
                sb.Append("                                </table>\n");
                sb.Append(photosOfAlbum((Int32)dt.Rows[i]["AlbumID"], (Int32)dt.Rows[i]["UserID"]));
                sb.Append("                             </td></tr></table>");
                sb.Append("                            </div>\n");
                sb.Append("                        </li>\n");
                sb.Append("                    </ul> \n");
                dr["d"] = sb.ToString();
                dt1.Rows.Add(dr);
            }
            MyAlbumList.Visible = true;
            MyAlbumList.DataSource = dt1;
            MyAlbumList.DataBind();
            // The pager URL carries r so that page links stay on the same member.
            url += "?r=" + R;
            if (recordcount > 20) {
                DivPage1.InnerHtml = PageNavigator.Pagination(page, pagecount, url);
            }
            else {
                DivPage1.Visible = false;
            }
        }

        /// <summary>
        /// Gets the photos of one album through Photo.InfoList and renders at most the first four
        /// as linked thumbnails, then a "more" link to Albumview; with 6 photos that gives indices
        /// 0 to 3 plus the link. An empty list returns "", so no table is emitted.
        /// </summary>
        protected string photosOfAlbum(int AlbumID, int UserID) {
            StringBuilder sb = new StringBuilder();
            VelmeRia.BLL.User.Photo bll = new VelmeRia.BLL.User.Photo();
            List<PhotoInfo> pList = bll.InfoList(AlbumID, UserID);
            if (pList.Count > 0) {
                sb.Append("<table class=\"photo-recent\">");
                sb.Append("<tr>");
                for (int i = 0; i < pList.Count; i++) {
                    // The break fires once i reaches 4, which caps the strip at four images
                    // whatever InfoList returns.
                    if (i > 3)
                        break;
                    sb.Append("<td><a href=\"PhotoView.aspx?r[0]=" + pList[i].PhotoID + "\"><img src=\"" + GetSmallPic(pList[i].FilePath,0) + "\" /></a></td>");
                }
                sb.Append("<td><a href=\"Albumview.aspx?r[0]=" + UserID + "&r[1]=" + AlbumID + "\">浏览更多 &raquo;</a></td>");
                sb.Append("</tr></table>");
            }

            return sb.ToString();

        }

    }
}
