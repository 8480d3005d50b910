/*
 * Shows the detail page of one activity named by the "id" query value. init reads and checks the
 * query string and sets the message panels. mydatabind then loads the activity into CAI, fills the
 * club, schedule-count and edit links, and calls setLog, setComments, setMember and setMyAlbum to
 * bind the lists. Page_Load checks club membership only after that, because it reads CAI.CID. The
 * remaining helpers take loosely typed object or string arguments and return display text or user
 * data, and sendcomments_ServerClick stores a posted comment and redirects back with a success
 * message.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Collections.Generic;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;

using VelmeRia.Model;
using VelmeRia.BLL.User;

namespace VelmeRia.Web.user.car
{
    public partial class atc : VelmeRia.Web.UI.Page.UserPage
    {
        /// <summary>
        /// Filtered "id" query value; it is reused for the schedule-add link and for the pager base
        /// URL in setComments.
        /// </summary>
        protected string AID = string.Empty;
        /// <summary>
        /// Starts as "false" but becomes "True" or "False" after Page_Load, since bool.ToString
        /// capitalizes.
        /// </summary>
        protected string IsMember = "false";
        /// <summary>
        /// Empty placeholder until mydatabind replaces it with the loaded activity; the later set*
        /// methods read its HID and CID.
        /// </summary>
        protected VelmeRia.Model.CarATCInfo CAI = new VelmeRia.Model.CarATCInfo();
        protected void Page_Load(object sender, EventArgs e)
        {
            init();
            mydatabind();
            CarClubUser ccu = new CarClubUser();
            // Must run after mydatabind, otherwise CAI.CID would still be the placeholder's value.
            IsMember = ccu.isClubUser(UserID, CAI.CID).ToString();
        }
        protected void init()
        {
            AID = VelmeRia.Common.Input.Filter(Request.QueryString["id"]);
            // An empty id goes to PageError with the home page as its target.
            if (String.IsNullOrEmpty(AID)) PageError("参数错误", "/index.aspx");
            hid.Value = AID;
            sucmsg.Visible = false;
            if (!String.IsNullOrEmpty(Request.QueryString["sucmsg"]))
            {
                sucmsg.Visible = true;
                sucmsg.InnerText = Request.QueryString["sucmsg"];
            }
            ERRMSG.Visible = false;
            if (!String.IsNullOrEmpty(Request.QueryString["errmsg"]))
            {
                ERRMSG.Visible = true;
                ERRMSG.InnerText = Request.QueryString["errmsg"];
            }
        }
        protected void mydatabind()
        {
            CarATC cat = new CarATC();
            // AID must parse as an integer here, or Int32.Parse throws a FormatException.
            CAI = cat.GetInfo(Int32.Parse(AID));
            CarATCCal cateal = new CarATCCal();
            CarClub cc = new CarClub();
            CarClubInfo ccinfo = new CarClubInfo();
            ccinfo = cc.Info(CAI.CID);
            int cnt = cateal.Count(CAI.HID);
            // With no schedule entries the count is plain text; otherwise it links to the schedule
            // list for this activity's HID.
            if (cnt == 0)
            {
                calcount.InnerText = cnt.ToString();
            }
            else
            {
                calcount.InnerHtml = "<a href=\"atccal.aspx?hid=" + CAI.HID + "\" title=\"查看日程\">" + cnt + "</a>";
            }
            cname.InnerHtml = "<a href=\"clubinfo.aspx?id=" + ccinfo.id + "\">" + HttpUtility.HtmlEncode(ccinfo.clubName) + "</a>";
            hname.InnerText = CAI.HName;
            addCal.HRef = "CalAdd.aspx?hid=" + AID;
            // CAI.UserID is a comma-separated list of initiator ids; users not in it get a
            // JavaScript alert instead of the add-schedule link.
            if (!check(CAI.UserID))
            {
                addCal.HRef = "javascript:alert('您不是本活动发起人');";
            }
            modifyatc.Visible = false;
            if (check(CAI.UserID))
            {
                modifyatc.Visible = true;
                modifyatc.HRef = "atcupdate.aspx?hid=" + CAI.HID;
            }
            // Binds the page's expressions before the four calls below bind their own lists.
            this.DataBind();
            setLog(CAI.HID);
            setComments();
            setMember();
            setMyAlbum(CAI.HID);
        }
        protected void setMyAlbum(int hid)
        {
            List<CarATCCalInfo> caicalist = new List<CarATCCalInfo>();
            CarATCCal caical = new CarATCCal();
            caicalist = caical.InfoList(hid);
            DataTable myalbumrep = new DataTable();
            myalbumrep.Columns.Add("d", typeof(string));
            // Adds one row per schedule entry, each holding the album HTML from getAlbum, shown
            // five per row down the columns.
            for (int i = 0; i < caicalist.Count; i++)
            {
                DataRow dr = myalbumrep.NewRow();
                dr["d"] = getAlbum(caicalist[i].AlbumID);
                myalbumrep.Rows.Add(dr);
            }
            myalbum.DataSource = myalbumrep;
            myalbum.RepeatColumns = 5;
            myalbum.RepeatDirection = System.Web.UI.WebControls.RepeatDirection.Vertical;
            myalbum.DataBind();
            myalbumrep.Dispose();
        }

        protected string getAlbum(object albumid)
        {
            // A null album id yields an empty cell; any other value is converted with
            // Convert.ToInt32.
            if (albumid == null) return "";
            int Album_ID = Convert.ToInt32(albumid);
            VelmeRia.BLL.User.Album al = new VelmeRia.BLL.User.Album();
            VelmeRia.Model.AlbumInfo ali = new VelmeRia.Model.AlbumInfo();
            ali = al.Info(Album_ID);

            StringBuilder sb = new StringBuilder();
            sb.Append("<p class=\"image\">\n");
            sb.Append("                            <a href=\"../album/AlbumView.aspx?r[1]=" + Album_ID + "\">\n");
            sb.Append("                                <img alt=\"" + ali.Title + "\" title=\"" + ali.Title + "\" src=\"" + GetSmallPic(al.CoverPath(Album_ID), 1) + "\" /></a></p>\n");
            return sb.ToString();
        }
        protected void setLog(int HID)
        {
            CarATCCal cateal = new CarATCCal();
            List<CarATCCalInfo> atccalist = cateal.InfoList(HID);
            StringBuilder sb = new StringBuilder();
            // Joins each entry's LogIDS with commas, for example "3,5", "" and "7" give "3,5,,7";
            // the empty piece this leaves after Split is skipped below.
            for (int i = 0; i < atccalist.Count; i++)
            {
                sb.Append(atccalist[i].LogIDS);
                if (i != atccalist.Count - 1)
                {
                    sb.Append(",");
                }
            }
            string all = sb.ToString();
            string[] alllogid = all.Split(',');
            Blog bl = new Blog();
            DataTable myBlogRep = new DataTable();
            myBlogRep.Columns.Add("d", typeof(string));
            for (int i = 0; i < alllogid.Length; i++)
            {
                if (alllogid[i] == "") continue;
                // Each id loads its blog post and that post's author; title and username are
                // HTML-encoded in the row.
                BlogInfo bi = bl.GetBlog(Convert.ToInt32(alllogid[i]), false);
                UserInfo ui = new UserInfo();
                User us = new User();
                ui = us.GetUserInfo(bi.UserID);
                DataRow dr = myBlogRep.NewRow();
                dr["d"] = "<li><a href=\"../blog/article.aspx?r=" + bi.ID + "\" target=\"_blank\">" + HttpUtility.HtmlEncode(bi.Title) + "</a>&nbsp;&nbsp;by <a href=\"user/space/?r=" + bi.UserID + "\" >" + HttpUtility.HtmlEncode(ui.Username) + "</a> 发表于" + VelmeRia.Common.Public.getTimeSpan(bi.LastModTime) + "</li>\n";
                myBlogRep.Rows.Add(dr);
            }
            myBlog.DataSource = myBlogRep;
            myBlog.DataBind();
        }
        protected string getUsernames(string userids)
        {
            // Every id in the list must be an integer; names are joined with a full-width comma.
            if (string.IsNullOrEmpty(userids)) return "";
            string _userids = Convert.ToString(userids);
            string[] arr_userids = _userids.Split(',');
            StringBuilder sb = new StringBuilder();
            User us = new User();
            for (int i = 0; i < arr_userids.Length; i++)
            {
                UserInfo ui = us.GetUserInfo(Convert.ToInt32(arr_userids[i]));
                sb.Append("<a href=\"../space?r=" + ui.UserID + "\">" + HttpUtility.HtmlEncode(ui.Username) + "</a>");
                if (i != arr_userids.Length - 1)
                {
                    sb.Append("，");
                }
            }
            return sb.ToString();
        }
        protected bool check(string userids)
        {
            // Compares each element as an exact string, so "12,34" matches user 34, but " 34" with
            // a leading space does not.
            string[] arr = userids.Split(',');
            for (int i = 0; i < arr.Length; i++)
            {
                if (arr[i] == UserID.ToString()) return true;
            }
            return false;
        }
        protected string isorno(int i)
        {
            // Zero maps to 否 and any other value to 是.
            if (i == 0) return "否";
            return "是";
        }
        protected void setComments()
        {
            int AllRecordCount, PageCount;
            int CurrentPage = 1;
            // The page number defaults to 1 and is otherwise taken from the "Page" query value.
            if (Request.QueryString["Page"] != null) CurrentPage = Convert.ToInt32(Request.QueryString["Page"]);
            string StoredProcedure = "AtcCommentList";
            int PageIndex = CurrentPage;
            int PageSize = 20;
            // Runs the AtcCommentList procedure with @atcid set to this activity and gets one page
            // of 20 rows, plus the total record and page counts.
            DataTable dataSource = UtilPage.GetPage(StoredProcedure, PageIndex, PageSize, out AllRecordCount, out PageCount, new SqlConditionInfo[] { new SqlConditionInfo("@atcid", CAI.HID, System.TypeCode.Int32) });
            string hrefURL = "atc.aspx";
            RptData.DataSource = dataSource;
            // Adds a display flag per row: an empty string leaves the delete control visible, and
            // an inline style hides it. Rows set it as "availdel", which resolves because
            // DataTable column lookup ignores case when no names differ only by case.
            dataSource.Columns.Add("availDel", typeof(string));
            for (int i = 0; i < dataSource.Rows.Count; i++)
            {
                CarClubUser ccu = new CarClubUser();
                CarATCInfo cat = new CarATCInfo();
                CarATC a = new CarATC();
                // Loads each comment's activity from its own ATCID to find the club whose admins
                // may delete it.
                cat = a.GetInfo(Convert.ToInt32(dataSource.Rows[i]["ATCID"]));
                if (dataSource.Rows[i]["userid"].ToString() == UserID.ToString() || ccu.isAdmin(UserID, cat.CID))
                {
                    dataSource.Rows[i]["availdel"] = "";
                }
                else
                {
                    dataSource.Rows[i]["availdel"] = "style=\"display:none\"";
                }
                dataSource.Rows[i]["content"] = dataSource.Rows[i]["content"].ToString();
            }
            RptData.DataBind();
            hrefURL += "?id=" + AID;
            // The pager appears only when there is more than one page of 20, for example with 45
            // comments.
            if (AllRecordCount > 20)
            {
                DivPage.InnerHtml = VelmeRia.Web.UI.Control.PageNavigator.Pagination(CurrentPage, PageCount, hrefURL);
            }
            else
            {
                DivPage.Visible = false;
            }
        }
        protected UserInfo getUser(object userid)
        {
            User us = new User();
            // userid must be a boxed int, because unboxing any other type throws an
            // InvalidCastException.
            return us.GetUserInfo((int)userid);
        }
        protected string getArea(object province)
        {
            Dict di = new Dict();
            return di.GetAreaName((int)province);
        }
        protected string getAreaByUserID(object userid)
        {
            return getArea(getUser(userid).Province);
        }
        protected void sendcomments_ServerClick(object sender, EventArgs e)
        {
            CarATCComment ci = new CarATCComment();
            CarATCCommentInfo cii = new CarATCCommentInfo();
            // The activity id comes from the posted hidden field "hid", not the query string, and
            // must parse as an integer.
            string _hid = Request.Form["hid"];
            cii.Content = Request.Form["body1"];
            cii.CreatTime = DateTime.Now;
            // isLock 0 is what Verified treats as reviewed.
            cii.isLock = 0;
            cii.IP = Request.UserHostAddress;
            cii.UserID = UserID;
            cii.ATCID = Int32.Parse(_hid);
            ci.Add(cii);
            Response.Redirect("atc.aspx?id=" + _hid + "&sucmsg=" + Server.UrlEncode("评论成功"));
        }
        protected void setMember()
        {
            CarATCMember di = new CarATCMember();
            List<CarATCMemberInfo> memberlist = di.InfoList(CAI.HID);
            hidmember.DataSource = memberlist;
            // Lists members eight per row, down the columns.
            hidmember.RepeatColumns = 8;
            hidmember.RepeatDirection = System.Web.UI.WebControls.RepeatDirection.Vertical;
            hidmember.DataBind();
        }
        protected string getLinkUser(object userid)
        {
            // Any failure, such as a non-numeric id, gives an empty string instead of a link.
            try
            {
                User us = new User();
                UserInfo ui = us.GetUserInfo(Convert.ToInt32(userid));
                string result;
                result = "<a href=\"/user/space?r=" + ui.UserID + "\">" + HttpUtility.HtmlEncode(ui.Username) + "</a>";
                return result;
            }
            catch
            {
                return "";
            }
        }
        protected string getIntro(string line)
        {
            // Null or empty input is returned as it is.
            if (line == null || line == "") return line;
            string result = line;
            CarClubAreaIntro clubList = new CarClubAreaIntro();
            List<VelmeRia.Model.CarClubAreaIntroInfo> a = clubList.List();
            // Every area name found in the line is replaced, at each occurrence, by a link that
            // calls getCarIntro with that area's id.
            for (int i = 0; i < a.Count; i++)
            {
                if (line.IndexOf(a[i].AreaName) > -1)
                {
                    result = result.Replace(a[i].AreaName, "<a href=\"javascript:void(0);\" onclick=\"getCarIntro(" + a[i].ID + ",this)\">" + a[i].AreaName + "</a>");
                }
            }
            return result;
        }
        protected string Verified(object islock, object id)
        {
            // 0 gives the reviewed text, 1 gives the unreviewed text plus a review link that
            // carries the id, and any other value gives 未知.
            if (Convert.ToInt32(islock) == 0)
            {
                return "已审核";
            }
            else if (Convert.ToInt32(islock) == 1)
            {
                return "<span>未审核 <a href=\"javascript:void(0);\" rel=\"/inc/ajax/caratcoperator.aspx\" rev=\"VerifiedMember\" iid=\"" + id + "\">审核</a></span>";
            }
            return "未知";
        }
        protected string ccstyle(object islock)
        {
            // Any nonzero lock value greys out the item.
            if (Convert.ToInt32(islock) != 0)
            {
                return "color:#dddddd";
            }
            return "";
        }
    }
}
