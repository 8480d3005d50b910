/*
 * Shows the member list of a group. Page_Load reads the viewer's id into UserID and then calls
 * CheckPublicity, which validates the GroupID query value, checks access, records a visit and a
 * hot count, fills the header and stores the id in Hid_GroupID. LoadList reads that hidden field,
 * so the two calls must stay in that order. LoadList binds one page of members to the repeater.
 * The protected helpers take row values as object and return HTML fragments for a member's latest
 * mini-blog post, latest education entry and available actions, each comparing against the
 * viewer's UserID.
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
using VelmeRia.Config;
using VelmeRia.BLL;
using VelmeRia.Model;

namespace VelmeRia.Web.user.Group
{
    public class GroupMember : Web.UI.Page.UserPage
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.HtmlControls.HtmlGenericControl H_GroupName;
        protected System.Web.UI.HtmlControls.HtmlAnchor A_GroupMember;
        protected System.Web.UI.HtmlControls.HtmlAnchor A_ReturnGroup;
        protected System.Web.UI.HtmlControls.HtmlGenericControl P_GroupMemCnt;
        protected System.Web.UI.WebControls.Repeater Rpt_GroupMemList;
        protected System.Web.UI.WebControls.HiddenField Hid_GroupID;
        protected HtmlGenericControl DivPage;

        /// <summary>
        /// Filled from GetUserID at the start of every request; the helper methods below compare
        /// row ids against it.
        /// </summary>
        protected int UserID;

        /// <summary>
        /// Created once per page instance and shared by getOp and getBlog across all rows of one
        /// request.
        /// </summary>
        private VelmeRia.BLL.User.Friend friend = new VelmeRia.BLL.User.Friend();
        private VelmeRia.BLL.User.MiniBlog blog = new VelmeRia.BLL.User.MiniBlog();

        protected void Page_Load(object sender, EventArgs e)
        {
            UserID = GetUserID();

            Response.CacheControl = "no-cache";

            CheckPublicity();

            LoadList();
        }

        /// <summary>
        /// 查看群组公开性
        /// </summary>
        protected void CheckPublicity()
        {
            bool Flag = false;
            string GroupID = Request.QueryString["GroupID"];
            // A missing or empty GroupID is reported through PageError with calrania.aspx as the
            // target.
            if (GroupID == null || GroupID == "") PageError("参数传递错误!", "calrania.aspx");
            int gid = Convert.ToInt32(GroupID);
            VelmeRia.BLL.User.UserGroup bll = new VelmeRia.BLL.User.UserGroup();
            VelmeRia.Model.UserGroupInfo mod = bll.Info(gid);
            // The BLL's CheckPublicity decides whether this viewer may see the group; a false
            // result goes to PageError.
            Flag = bll.CheckPublicity(gid, UserID, false);
            if (!Flag) PageError("您没有访问权限!", "calrania.aspx");

            //统计访问者
            bll.AddVisit(gid, UserID);
            bll.AddHot(gid);

            // The group name is HTML-encoded; the member count comes straight from the stored
            // Members value, not from the list query.
            H_GroupName.InnerHtml = HttpUtility.HtmlEncode(mod.GroupName);
            A_GroupMember.HRef = "groupmember.aspx?GroupID=" + GroupID;
            A_ReturnGroup.HRef = "group.aspx?GroupID=" + GroupID;
            P_GroupMemCnt.InnerHtml = mod.Members.ToString() + " 个成员";
            Hid_GroupID.Value = GroupID;

        }

        protected void LoadList()
        {
            DivPage.Visible = false;
            int recordCount = 0;
            int pageCount = 0;
            int pg = 0;

            // Convert.ToInt32 turns a missing Page value into 0; a non-numeric one throws
            // FormatException.
            pg = Convert.ToInt32(Request.QueryString["Page"]);

            // The group id reaches the paging query as an Int32 @GroupID parameter, taken from the
            // hidden field that CheckPublicity set.
            SqlConditionInfo info = new SqlConditionInfo("@GroupID", Hid_GroupID.Value, TypeCode.Int32);
            DataTable dt = VelmeRia.BLL.User.UtilPage.GetPage("GroupMember_aspx", pg, 20, out recordCount, out pageCount, info);
            if (dt != null)
            {
                Rpt_GroupMemList.DataSource = dt;
                Rpt_GroupMemList.DataBind();
                // Repeater.DataBind has already built its items from the table, so clearing and
                // disposing the table afterwards does not affect the rendered rows.
                dt.Clear();
                dt.Dispose();
            }
            // 20 matches the page size passed to GetPage: 45 members show the pager, while exactly
            // 20 show none.
            if (recordCount > 20)
            {
                DivPage.Visible = true;
                DivPage.InnerHtml = VelmeRia.Web.UI.Control.PageNavigator.Pagination(pg, pageCount, "groupmember.aspx?GroupID=" + Hid_GroupID.Value);
            }

        }

        /// <summary>
        /// Looks up the member's latest mini-blog entry as seen by the viewer. An entry with ID 0
        /// or less counts as none and yields an empty string; otherwise the result is the
        /// HTML-encoded content plus a relative time span.
        /// </summary>
        protected string getBlog(object userId)
        {
            string rest = "";
            VelmeRia.Model.MiniBlogInfo mininfo = blog.GetLastInfo(UserID, Convert.ToInt32(userId));
            if (mininfo.ID > 0)
                return HttpUtility.HtmlEncode(mininfo.Content) + " <span class=\"time\">" + VelmeRia.Common.Public.getTimeSpan(mininfo.PostTime) + "</span>";
            else
                return string.Empty;
        }

        /// <summary>
        /// Builds one table row from the member's last education record: degree name, school name,
        /// an optional academy after a dash and, when the year is positive, the matriculation year
        /// in brackets. A DegreeID of 0 or less returns an empty string.
        /// </summary>
        protected string getSchool(object UserID)
        {
            string work = "";
            string xk = "";

            string rest = "";
            VelmeRia.BLL.User.User UserBLL = new VelmeRia.BLL.User.User();
            VelmeRia.Model.UserEducationInfo eduInfo = new UserEducationInfo();
            eduInfo = UserBLL.LastEducInfo(Convert.ToInt32(UserID));

            VelmeRia.Model.DictSchoolInfo schinfo = new VelmeRia.Model.DictSchoolInfo();
            schinfo = UserBLL.GetSchoolInfo(eduInfo.SchoolID);

            // The academy is looked up only for DegreeID 3 or above with a non-zero AcademyID, so
            // DegreeID 2 shows the school alone.
            if (eduInfo.DegreeID >= 3 && eduInfo.AcademyID != 0)
            {
                //不为空，是大学以上学历
                VelmeRia.Model.DictAcademyInfo aca = new VelmeRia.Model.DictAcademyInfo();
                aca = UserBLL.GetAcademyInfo(eduInfo.AcademyID);
                xk = " - " + aca.Name;
            }

            if (eduInfo.DegreeID > 0)
            {
                if (eduInfo.MatriculationYear > 0)
                {
                    rest = "<tr><th>" + getDegreeName(Convert.ToInt32(eduInfo.DegreeID)) + "：</th><td align=\"left\">" + schinfo.SchoolName + xk + " <span class=\"time\">(" + eduInfo.MatriculationYear + "年入学)</span></td></tr>";
                }
                else
                {
                    rest = "<tr><th>" + getDegreeName(Convert.ToInt32(eduInfo.DegreeID)) + "：</th><td align=\"left\">" + schinfo.SchoolName + xk + " </td></tr>";
                }
            }

            return rest;
        }

        /// <summary>
        /// Maps DegreeID 1 to 5 to degree labels; any other value yields an empty string.
        /// </summary>
        protected string getDegreeName(int DegreeID)
        {
            string edu = "";
            switch (DegreeID)
            {
                case 1:
                    edu = "初中";
                    break;
                case 2:
                    edu = "高中";
                    break;
                case 3:
                    edu = "大学";
                    break;
                case 4:
                    edu = "研究生";
                    break;
                case 5:
                    edu = "博士";
                    break;
            }
            return edu;
        }

        protected string getOp(object UID, object UserName, object FilePath)
        {
            string rest = "";
            // The viewer's own row gets only a link to their friend list.
            if (Convert.ToInt32(UID) == UserID)
            {
                rest = "<li><a href=\"/user/friend/List.aspx?r=" + UserID + "\">查看好友</a></li>";
            }
            else
            {
                string value = "";
                // GetRelation codes 0 and 4 produce an add-friend link, 3 a waiting notice, and 1,
                // 2 or any other code no friend entry. Message, greet and friend-list links are
                // added for every member other than the viewer.
                int f = friend.GetRelation(UserID, Convert.ToInt32(UID));
                switch (f)
                {//相互删除，删除，无关系，有待确认，等待好友验证
                    case 0:
                        // The li id "LI"+UID is also passed to AddFriend so the script can find
                        // this entry.
                        value = "<li id=\"LI" + UID.ToString() + "\"><a href=\"javascript:void(0);\" onclick=\"javascript:AddFriend(" + UID.ToString() + ",'" + JsAttr(UserName) + "','" + getHead(FilePath, UID) + "','LI" + UID.ToString() + "')\">加为好友</a></li>";
                        break;
                    case 1:
                        break;
                    case 2:
                        break;
                    case 3:
                        value = "<li>等待好友验证</li>";
                        break;
                    case 4:
                        value = "<li id=\"LI" + UID.ToString() + "\"><a href=\"javascript:void(0);\" onclick=\"javascript:AddFriend(" + UID.ToString() + ",'" + JsAttr(UserName) + "','" + getHead(FilePath, UID) + "','LI" + UID.ToString() + "')\">加为好友</a></li>";
                        break;
                }
                rest = "<li><a href=\"/user/letter/writeletter.aspx?UserID=" + UID.ToString() + "\">发送私信</a></li>" +
                "<li><a href=\"javascript:void(0);\" onclick=\"javascript:Greet(" + UID.ToString() + ",'" + JsAttr(UserName) + "','" + getHead(FilePath, UID) + "');\" class=\"complexlink poke-send\">打招呼</a></li>" +
            "<li><a href=\"/user/friend/List.aspx?r=" + UID.ToString() + "\">查看好友</a></li>" + value;
            }
            return rest;
        }


        /// <summary>
        /// The cast unboxes userid, so it must hold a boxed int; a long or string value throws
        /// InvalidCastException.
        /// </summary>
        protected string getHead(object FilePath, object userid)
        {
            return GetSmallHeadPic(FilePath, 2, (int)userid);
        }

        /// <summary>
        /// Escapes a value for a single-quoted JavaScript string that sits inside a double-quoted
        /// HTML attribute. Backslashes are escaped first so the ones added for quotes and line
        /// breaks are not doubled, and HTML encoding comes last for the attribute. Example: a"b
        /// becomes a\"b and then a\&amp;quot;b, which the browser decodes back to a\"b before
        /// running the script.
        /// </summary>
        private static string JsAttr(object s)
        {
            string v = Convert.ToString(s).Replace("\\", "\\\\").Replace("'", "\\'").Replace("\"", "\\\"").Replace("\r", "\\r").Replace("\n", "\\n");
            return HttpUtility.HtmlEncode(v);
        }
    }
}
