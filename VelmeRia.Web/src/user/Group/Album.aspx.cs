/*
 * Shows one group's photo albums, 20 per page. Page_Load must call CheckPublicity first: it
 * validates the GroupID query value, checks that the current user may see the group, fills the
 * header and stores GroupID. GroupAlbum then fetches a page of album rows and turns each into a
 * block of HTML held in a one-column table, which it binds to the DataList1 repeater.
 * photosOfAlbum adds a strip of thumbnails to each block.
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
using VelmeRia.Model;
using VelmeRia.Web.UI.Control;
using VelmeRia.BLL.User;
using System.Text;
using VelmeRia.Web.UI.Page;

namespace VelmeRia.Web.user.Group
{
    public partial class Album : VelmeRia.Web.UI.Page.BasePage
    {
        protected int GroupID;
        protected int UserID;

        protected void Page_Load(object sender, EventArgs e)
        {
            UserID = GetUserID();

            // The order matters: GroupAlbum relies on GroupID, which is only assigned inside
            // CheckPublicity.
            CheckPublicity();
            GroupAlbum();
        }

        protected void CheckPublicity()
        {
            bool flag = false;
            string strGroupId = Request.QueryString["GroupID"];
            if (strGroupId == null || strGroupId == "")
                PageError("参数传递错误!", "calrania.aspx");
            // Convert.ToInt32 throws a FormatException on a non-numeric GroupID, and nothing here
            // catches it.
            int intGroupId = Convert.ToInt32(strGroupId);
            GroupID = intGroupId;
            BLL.User.UserGroup st = new BLL.User.UserGroup();
            VelmeRia.Model.UserGroupInfo ep = st.Info(intGroupId);
            flag = st.CheckPublicity(intGroupId, UserID, true);
            if (!flag)
                PageError("您没有访问权限!", "calrania.aspx");

            // The group name is HTML-encoded before it goes into InnerHtml. The return and
            // new-album links reuse the query value as given.
            Span_GroupName.InnerHtml = HttpUtility.HtmlEncode(ep.GroupName);
            A_Return.HRef = "group.aspx?GroupID=" + strGroupId;
            A_A_Return1.HRef = "group.aspx?GroupID=" + strGroupId;
            A_newAlbum.HRef = "../album/groupalbumnew.aspx?groupid=" + strGroupId;
            Img_GroupIMG.Src = GetGroupHead(ep.Portrait);
            Img_GroupIMG.Alt = ep.GroupName;
        }

        protected void GroupAlbum()
        {
            int Count, TotalPage;

            int page = 1;
            // Without a Page value the first page is 1. A non-numeric value makes Convert.ToInt32
            // throw.
            if (Request.QueryString["Page"] != null)
                page = Convert.ToInt32(Request.QueryString["Page"]);

            VelmeRia.Model.SqlConditionInfo[] whereINfo = new SqlConditionInfo[] { new SqlConditionInfo("@GroupID",GroupID,System.TypeCode.Int32)};
            // Count receives the total number of albums in the group and TotalPage the number of
            // pages, both through out parameters.
            DataTable dt = UtilPage.GetPage("Group_Album_List", page, 20, out Count, out TotalPage, whereINfo);

            string url = "album.aspx";
            // dt2 has a single string column "d" with one row per album, each holding that album's
            // finished HTML.
            DataTable dt2 = new DataTable();
            dt2.Columns.Add("d", typeof(string));
            BLL.User.Album st = new BLL.User.Album();

            BLL.User.User bt = new BLL.User.User();

            P_Count.InnerText = Count.ToString();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Each album row costs several lookups: the owner's user record, the province
                // name, the cover path and the recent photos.
                UserInfo ep = bt.GetUserInfo((int)dt.Rows[i]["UserID"]);

                VelmeRia.BLL.User.Dict dc = new VelmeRia.BLL.User.Dict();
                // The owner's Province value is looked up in the area dictionary to show a place
                // name next to the user name.
                VelmeRia.Model.DictAreaInfo model = dc.Info(ep.Province);

                StringBuilder sb = new StringBuilder();
                DataRow dr2 = dt2.NewRow();

                sb.Append("                    <ul class=\"il\">\n");
                sb.Append("                        <li>\n");
                sb.Append("                    <div class=\"photo-album\">\n");
                sb.Append("                        <table class=\"photo-album-table\">\n");
                sb.Append("                        <tr><td class=\"cover-image\">\n");
                sb.Append("                        <p class=\"image\">\n");
                sb.Append("                            <a href=\"../album/AlbumView.aspx?r[0]=" + dt.Rows[i]["UserID"] + "&r[1]=" + dt.Rows[i]["AlbumID"] + "\">\n");
                // Titles are HTML-encoded. The cover comes from CoverPath and goes through
                // GetSmallPic with mode 1, while the thumbnails in photosOfAlbum use mode 0.
                sb.Append("                                <img alt=\"" + HttpUtility.HtmlEncode(Convert.ToString(dt.Rows[i]["Title"])) + "\" src=\"" + GetSmallPic(st.CoverPath((int)dt.Rows[i]["AlbumID"]), 1) + "\" /></a></p>\n");
                sb.Append("                         </td><td style=\"text-align:left\">\n");
                sb.Append("                        <table class=\"info\">\n");
                sb.Append("                            <caption>\n");
                sb.Append("                                <a href=\"../album/AlbumView.aspx?r[0]=" + dt.Rows[i]["UserID"] + "&r[1]=" + dt.Rows[i]["AlbumID"] + "\">" + HttpUtility.HtmlEncode(Convert.ToString(dt.Rows[i]["Title"])) + "</a><caption>\n");
                sb.Append("                                    <tr>\n");
                sb.Append("                                        <td style=\"text-align:left\">\n");
                sb.Append("                                            <a href=\"/user?r=" + dt.Rows[i]["UserID"] + "\">" + HttpUtility.HtmlEncode(ep.Username) + "</a> (" + model.Name + ")</td>\n");
                sb.Append("                                    </tr>\n");
                sb.Append("                                    <tr>\n");
                sb.Append("                                        <td class=\"time\">\n");
                // getTimeSpan turns CreateTime into the day count shown here, and the next line
                // prints the same CreateTime as the creation date.
                sb.Append("                                            更新于 " + VelmeRia.Common.Public.getTimeSpan((DateTime)dt.Rows[i]["CreateTime"]) + " 天前<br />\n");
                sb.Append("                                            创建于 " + Convert.ToString(dt.Rows[i]["CreateTime"]) + "</td>\n");
                sb.Append("                                    </tr>\n");
                sb.Append("                        </table>\n");
                sb.Append(photosOfAlbum((int)dt.Rows[i]["AlbumID"], (int)dt.Rows[i]["UserID"]));
                sb.Append("                             </td></tr></table>");
                sb.Append("                    </div>\n");
                sb.Append("                        </li>\n");
                sb.Append("                    </ul> \n");
                dr2["d"] = sb.ToString();                
                dt2.Rows.Add(dr2);
            }
            this.DataList1.Visible = true;
            this.DataList1.DataSource = dt2; ;
            this.DataList1.DataBind();

            // The pager URL keeps the group: GroupID 7 gives album.aspx?a=all&GroupID=7.
            url += "?a=all&GroupID=" + GroupID;

            // A pager is built only when there are more than 20 albums, that is, more than one
            // page; otherwise DivPage is hidden.
            if (Count > 20)
            {
                this.DivPage.InnerHtml = VelmeRia.Web.UI.Control.PageNavigator.Pagination(page, TotalPage, url);
            }
            else
            {
                DivPage.Visible = false;
            }
        }
        /// <summary>
        /// Builds a row of up to four thumbnail links for one album, followed by a link to the full
        /// album. An album with no photos yields an empty string.
        /// </summary>
        protected string photosOfAlbum(int AlbumID, int UserID)
        {
            StringBuilder str = new StringBuilder();
            BLL.User.Photo st = new BLL.User.Photo();

            System.Collections.Generic.List<PhotoInfo> s = st.InfoList(AlbumID, UserID);
            if (s.Count > 0)
            {
                str.Append("<table class=\"photo-recent\">");
                str.Append("<tr>");
                for (int i = 0; i < s.Count; i++)
                {
                    // Indexes 0 to 3 are written, so an album of 6 photos shows 4 thumbnails plus
                    // the browse link.
                    if (i > 3)
                    {
                        break;
                    }
                    str.Append("<td><a href=\"../album/photoview.aspx?r[0]=" + s[i].PhotoID + "\"><img src=\"" + GetSmallPic(s[i].FilePath, 0) + "\" /></a></td>");
                }
                str.Append("<td><a href=\"../album/albumview.aspx?r[0]=" + UserID + "&r[1]=" + AlbumID + "\">浏览更多 &raquo;</a></td>");
                str.Append("</tr></table>");
            }
            return str.ToString();
        }
    }
}
