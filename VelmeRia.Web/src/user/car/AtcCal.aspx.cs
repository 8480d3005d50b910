/*
 * Shows a paged list of schedule entries for one activity, chosen by the hid query parameter. init
 * loads the activity and its club, renders links to both with HTML-encoded names, and shows an
 * optional success message. bindData then fetches the page of entries, adds per-row action links,
 * and binds them to the repeater. bindData reads cai through checkuser, so init must run first.
 * getAlbum and getBlog build HTML from an album id and from a comma-separated list of blog ids.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using VelmeRia.Web.UI.Page;
using VelmeRia.BLL.User;
using VelmeRia.Model;
using VelmeRia.Common;
using System.Text;
using VelmeRia.Web.UI.Control;
using System.Collections.Generic; 
namespace VelmeRia.Web.user.car
{
    public class AtcCal : UserPage
    {
        protected HtmlGenericControl pagetitle;
        protected HtmlForm form1;
        protected HtmlGenericControl P_Result;
        protected HtmlGenericControl cname;
        protected HtmlGenericControl hname;
        protected HtmlGenericControl calcount;
        protected HtmlGenericControl sucmsg;
        protected Repeater Cal_data;
        protected HtmlGenericControl DivPage;

        /// <summary>
        /// Set in init from the filtered query value. bindData reuses it for the SQL parameter and
        /// the pager URL.
        /// </summary>
        protected string HID = string.Empty;//活动ID
        private CarATCInfo cai = new CarATCInfo();
        private CarClubInfo cci = new CarClubInfo();
        protected void Page_Load(object sender, EventArgs e)
        {
            init();
            bindData();
        }
        protected void init()
        { 
            HID = Input.Filter(Request.QueryString["hid"]);
            // An empty id is reported through PageError. A value that is not numeric makes
            // int.Parse below throw.
            if (String.IsNullOrEmpty(HID))
                PageError("参数错误","/index.aspx");
            CarATC ca = new CarATC();
            cai = ca.GetInfo(int.Parse(HID));
            CarClub cb = new CarClub();
            // The club is found through the activity's CID so the header can link to both.
            cci = cb.Info(cai.CID);
            hname.InnerHtml = "<a href=\"atc.aspx?id=" + cai.HID + "\">" + HttpUtility.HtmlEncode(cai.HName) + "</a>";
            cname.InnerHtml = "<a href=\"clubinfo.aspx?id=" + cci.id + "\">" + HttpUtility.HtmlEncode(cci.clubName) + "</a>";
            sucmsg.Visible = false;
            String s=Request.QueryString["sucmsg"];
            if (!String.IsNullOrEmpty(s))
            {
                // Setting InnerText makes the query-supplied message display as text rather than
                // markup.
                sucmsg.InnerText = s;
                sucmsg.Visible = true;
            }
        }
        protected void bindData()
        {
            int PageCount, recordCount;
            //默认取第一页
            int CurPage = 1;
            // A missing Page parameter means page 1. A value that is not numeric makes
            // Convert.ToInt32 throw.
            if (Request.QueryString["Page"] != null)
                CurPage = Convert.ToInt32(Request.QueryString["Page"]);

            //每页记录数
            int PageSize = 20;
            // Runs the query named "AtcCal_aspx" with 20 rows per page and HID bound as an Int32
            // parameter. The total record count and page count come back through the out
            // parameters.
            DataTable dtPage = UtilPage.GetPage("AtcCal_aspx", CurPage, PageSize, out recordCount, out PageCount,
                new SqlConditionInfo("@HID", HID, TypeCode.Int32));
            string URL = "AtcCal.aspx?hid=" + HID;
            // These two string columns are added after the fetch and filled per row with link HTML
            // for the repeater.
            dtPage.Columns.Add("d1", typeof(System.String));
            dtPage.Columns.Add("d2", typeof(System.String));
            for (int i = 0; i < dtPage.Rows.Count; i++)
            {
                dtPage.Rows[i]["d1"] = "<a href=\"../blog/edit.aspx?calid=" + dtPage.Rows[i]["id"] + "\">发布日志</a>";
                dtPage.Rows[i]["d2"] = "<a href=\"../album/photoadd.aspx?r=" + dtPage.Rows[i]["AlbumID"] + "&u=" + UserID + "\">发布照片</a>";
                // The test depends only on the activity's user list, not on the row, so either
                // every row gets the edit link or none does.
                if (checkuser(cai.UserID))
                {

                    dtPage.Rows[i]["d2"] += " | " + "<a href=\"calupdate.aspx?calid=" + dtPage.Rows[i]["id"] + "\">修改日程</a>";
                }
            }
            Cal_data.DataSource = dtPage;
            Cal_data.DataBind();
            calcount.InnerText = recordCount.ToString();
            // The repeater has already built its items from the table, so the table can be cleared
            // afterwards.
            dtPage.Clear();
            dtPage.Dispose();

            // The page navigator is rendered only when there are at least two pages.
            if (PageCount > 1)
            {
                DivPage.InnerHtml = PageNavigator.Pagination(CurPage, PageCount, URL);
            }
        }
        #region 辅助方法
        /// <summary>
        /// A null id or an album without photos gives an empty string. Otherwise the result is one
        /// table row of up to four thumbnails followed by a link to the whole album. Example: with
        /// 6 photos, indices 0 to 3 are shown and the loop breaks at i = 4.
        /// </summary>
        protected string getAlbum(object albumid)
        {
            if (albumid == null)
                return "";
            int cid = Convert.ToInt32(albumid);
            VelmeRia.BLL.User.Album alb = new VelmeRia.BLL.User.Album();
            AlbumInfo album = alb.Info(cid);
            Photo p = new Photo();
            List<PhotoInfo> lPhotoInfo = p.InfoList(cid);
            StringBuilder sb = new StringBuilder();
            if (lPhotoInfo.Count > 0)
            {
                sb.Append("<table class=\"photo-recent\">");
                sb.Append("<tr>");
                for (int i = 0; i < lPhotoInfo.Count; i++)
                {
                    if (i > 3)
                    {
                        break;
                    }
                    sb.Append("<td><a href=\"../album/photoview.aspx?r[0]=" + lPhotoInfo[i].PhotoID + "\"><img src=\"" + GetSmallPic(lPhotoInfo[i].FilePath, 0) + "\" /></a></td>");
                }
                sb.Append("<td><a href=\"../album/albumview.aspx?r[0]=" + album.UserID + "&r[1]=" + album.AlbumID + "\">浏览更多 &raquo;</a></td>");
                sb.Append("</tr></table>");
            }

            return sb.ToString();
        }
        /// <summary>
        /// Null or empty input gives an empty string. Empty pieces are skipped, so "3,,5," yields
        /// list items for blogs 3 and 5. Each id costs one blog lookup and one user lookup, and
        /// titles are inserted as stored.
        /// </summary>
        protected string getBlog(object blogids)
        {
            if (blogids == null)
                return "";
            if (blogids.ToString() == "")
                return "";
            StringBuilder sb = new StringBuilder();
            string bloglist = Convert.ToString(blogids);
            string[] sjList = bloglist.Split(',');
            VelmeRia.BLL.User.Blog Blog = new VelmeRia.BLL.User.Blog();
            if (sjList.Length > 0)
            {
                sb.Append("<ul>\n");
                for (int k = 0; k < sjList.Length; k++)
                {
                    if (null == sjList[k]) { continue; }
                    if (sjList[k] == "") continue;
                    VelmeRia.Model.BlogInfo k1 = Blog.GetBlog(Convert.ToInt32(sjList[k]), false);

                    VelmeRia.Model.UserInfo k2 = new UserInfo();
                    VelmeRia.BLL.User.User baseBLL = new VelmeRia.BLL.User.User();
                    k2 = baseBLL.GetUserInfo(k1.UserID);
                    sb.Append("<li><a href=\"../blog/article.aspx?r=" + k1.ID + "\" target=\"_blank\">" + k1.Title + "</a>&nbsp;&nbsp;by <a href=\"user/space/?r=" + k1.UserID + "\" >" + k2.Username + "</a> 发表于" + k1.PostTime + "</li>\n");
                }
                sb.Append("</ul>\n");
            }

            return sb.ToString();
        }
        /// <summary>
        /// Returns true if any comma-separated piece exactly equals the current user id as a
        /// string. Example: "3,15" matches user 15, but "3, 15" does not, because of the space.
        /// </summary>
        protected bool checkuser(String userids)
        {
            string[] ids = userids.Split(',');
            for (int i = 0; i < ids.Length; i++)
            {
                if (ids[i] == UserID.ToString())
                    return true;
            }
            return false;
        }
        #endregion
    }
}
