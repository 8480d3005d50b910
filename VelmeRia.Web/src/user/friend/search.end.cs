/*
 * Shows the results of a user-name search, twenty people per page, as an HTML list with career,
 * school and latest-mood rows. Page_Load takes the decoded "r" term and calls BindData to run the
 * paged query. BindData hands the rows to BindList, which builds each entry through the per-person
 * helpers and the relation lookup. All output collects in the protected strings list, page and
 * recnum, which the markup binds.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;

using VelmeRia.BLL.User;
using VelmeRia.Model;
using VelmeRia.Web.UI.Control;
using VelmeRia.Web.UI.Page;
using VelmeRia.Common;
using VelmeRia.Config;

namespace VelmeRia.Web.user.friend
{
    /// <summary>
    /// 搜索
    /// </summary>
    public class searchend : UserPage
    {
        protected HtmlGenericControl pagetitle;
        protected string list = string.Empty;
        protected string page = string.Empty;
        protected string searchname = string.Empty;
        protected string recnum = string.Empty;
        MiniBlog mb = new MiniBlog();
        User us = new User();
        Friend frd = new Friend();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // A missing or blank term returns the visitor to the search form.
                if (Request["r"] == null || Request["r"].Trim() == string.Empty)
                {
                    Response.Redirect("search.aspx");
                }
                else
                {
                    searchname = Input.URLDecode(Request["r"].Trim());
                    BindData(searchname);
                    DataBind();
                }
            }
        }
        protected void BindData(string uname)
        {
            int totalcount, totalpage;
            // A missing Page parameter converts to 0.
            int pageIndex = Convert.ToInt32(Request.QueryString["Page"]);
            SqlConditionInfo condition = new SqlConditionInfo("@UserName", uname, TypeCode.String);
            condition.Blur = 3;
            // Page size is 20, which the pagination threshold below also assumes.
            DataTable dt = UtilPage.GetPage("friend_search", pageIndex,20, out totalcount,out totalpage, condition);
            if (totalcount > 0)
            {
                // Counts up to 500 are shown as an exact total; larger counts get the "more than"
                // prefix instead.
                if(totalcount<=500)
                    recnum = "共有 " + totalcount;
                else
                    recnum = "超过 " + totalcount;
                BindList(dt);
            }
            else
            {
                // No hits redirect to searchnone.aspx, carrying the encoded term.
                Response.Redirect("searchnone.aspx?r=" + Input.URLEncode(uname));
            }

            // Pagination appears only when results exceed one page of 20.
            if (totalcount > 20)
            {
                page = "<div class=\"pagination\">" + PageNavigator.Pagination(pageIndex, totalpage, "searchend.aspx?r=" + Input.URLEncode(uname)) + "</div>";
            }
        }
        /// <summary>
        /// 获取最近一条心情日记
        /// </summary>
        /// <param name="friendid"></param>
        /// <returns></returns>
        protected string GetLastMiniBlog(int friendid)
        {
            MiniBlogInfo miniinfo = mb.GetLastInfo(UserID, friendid);
            // An ID of 0 means no mood entry exists, so the row is omitted. Stored content is
            // HTML-decoded before encoding, so entities kept in storage are not escaped twice.
            if (miniinfo.ID > 0)
            {
                return "<tr><th>心情日记：</th><td>" + HttpUtility.HtmlEncode(Input.HtmlDecode(miniinfo.Content)) + " <span class=\"time\">" + Public.getTimeSpan(miniinfo.PostTime) + "</span></td></tr>";
            }
            else
            {
                return string.Empty;
            }
        }
        /// <summary>
        /// 获取职业资料
        /// </summary>
        /// <param name="uid"></param>
        /// <returns></returns>
        protected string GetResume(int uid)
        {
            DataTable dt = us.GetCareer(UserID, uid);
            if (dt == null || dt.Rows.Count < 1)
                return string.Empty;
            // Only the first career row is shown.
            DataRow dr = dt.Rows[0];
            string val = "<tr><th>公司：</th><td>" + HttpUtility.HtmlEncode(Convert.ToString(dr["Company"])) + "<span class=\"time\">(" + dr["JoinYear"] + "-" + dr["JoinMonth"] + " - ";
            // A null leave year or month shows the job as ongoing ("现在"), so the span reads join
            // year-month followed by that word.
            if (dr["LeaveYear"] == DBNull.Value || dr["LeaveMonth"] == DBNull.Value)
                val += "现在";
            else
                val += dr["LeaveYear"] + "-" + dr["LeaveMonth"];
            val += ")</span></td></tr>";
            return val;
        }
        /// <summary>
        /// 获取教育信息
        /// </summary>
        /// <param name="uid"></param>
        /// <returns></returns>
        protected string GetSchoolWork(int uid)
        {
            DataTable dt = us.GetEducation(UserID, uid);
            if (dt == null || dt.Rows.Count < 1)
                return string.Empty;
            DataRow dr = dt.Rows[0];
            string val = "<tr><th>" + EnumClass.GetEduGradeName((EnumStudyGrade)dr["DegreeID"]) + "：</th><td>"
                + HttpUtility.HtmlEncode(Convert.ToString(dr["SchoolName"])) + " - " + HttpUtility.HtmlEncode(Convert.ToString(dr["Name"]));
            // The enrolment-year note appears only when the year is non-null and positive.
            if (dr["MatriculationYear"] != DBNull.Value && (int)dr["MatriculationYear"] > 0)
            {
                val += " <span class=\"time\">(" + dr["MatriculationYear"] + "年入学)</span>";
            }
            val += "</td></tr>";
            return val;
        }
        protected void BindList(DataTable dt)
        {
            foreach (DataRow dr in dt.Rows)
            {
                int contactid = (int)dr["UserID"];
                // The head-picture path is HTML-encoded for the img src and JS-escaped for the
                // script calls.
                string smpath = GetSmallHeadPic(dr["FilePath"], 2, contactid);
                string htmlname = HttpUtility.HtmlEncode(Convert.ToString(dr["UserName"]));
                string jsname = JsString(dr["UserName"]);
                string jspath = JsString(smpath);
                list += "<li>\r\n<div class=\"people\">\r\n";
        list += "<p class=\"image\"><a href=\"/user/space/?r=" + contactid + "\"><img src=\"" + HttpUtility.HtmlEncode(smpath) + "\" alt=\"" + htmlname + "\" /></a></p>\r\n";
        list += "<table class=\"info\">\r\n<caption>\r\n";
        list += "<a href=\"/user/space/?r=" + contactid + "\">" + htmlname + "</a> <span class=\"network\">(" + HttpUtility.HtmlEncode(Convert.ToString(dr["name"])) + ")</span></caption>\r\n";
                list += GetResume(contactid);
                list += GetSchoolWork(contactid);
                list += GetLastMiniBlog(contactid);
                list += "</table>\r\n";
                list += "<ul class=\"actions\">";
        // The visitor's own entry omits private-message, greeting and friend links; only "view
        // friends" remains.
        if (contactid != UserID) list += "<li><a href=\"../letter/writeletter.aspx?userid=" + dr["UserID"] + "\">发送私信</a></li>\r\n";
        if (contactid != UserID) list += "<li><a href=\"javascript:Greet('" + contactid + "','" + jsname + "','" + jspath + "');\" class=\"complexlink poke-send\">打招呼</a></li>\r\n";
        list += "<li><a href=\"list.aspx?r=" + contactid + "\">查看好友</a></li>\r\n";
                if (contactid != UserID)
                {
                    // Relation 0 offers add-friend, 3 shows a pending request, and 4 links to the
                    // confirmation page. Other values add nothing.
                    int rela = frd.GetRelation(UserID, contactid);
                    if (rela == 0)
                    {
            list += "<li id=\"li_req_" + contactid + "\"><a href=\"javascript:AddFriend(" + contactid + ",'" + jsname + "','" + jspath + "','li_req_" + contactid + "');\" class=\"complexlink friend-add\">加为好友</a></li>\r\n";
                    }
                    else if (rela == 3)
                    {
                        list += "<li>等待好友验证</li>";
                    }
                    else if (rela == 4)
                    {
                        list += "<li><a href=\"/user/friend/frdconfirm.aspx\" class=\"complexlink friend-add\">处理好友请求</a></li>";
                    }
                }
                list += "</ul>\r\n</div>\r\n</li>\r\n";
            }
        }
        private static string JsString(object value)
        {
            string s = Convert.ToString(value);
            StringBuilder sb = new StringBuilder(s.Length);
            foreach (char c in s)
            {
                if (c < 128 && char.IsLetterOrDigit(c))
                    sb.Append(c);
                else
                    sb.AppendFormat("\\u{0:x4}", (int)c);
            }
            return sb.ToString();
        }
    }
}
