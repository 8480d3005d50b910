/*
 * Shows the member list of one car club. Page_Load calls getInfo before LoadList because LoadList
 * needs the clubid field and the Hid_ClubID value that getInfo sets. getInfo reads the id query
 * value, sends missing ids and locked clubs to PageError, and fills the header. LoadList then
 * binds 20 members per page and adds a pager. The other protected methods take object arguments
 * and return HTML fragments for each member: the latest mini-blog post, the last school through
 * getDegreeName, and action links whose script arguments pass through JsArg.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using VelmeRia.Web.UI.Control;
using VelmeRia.Common;
using VelmeRia.Web.UI.Page;
using VelmeRia.Model;
using VelmeRia.BLL.User;

namespace VelmeRia.Web.user.car
{
    public partial class memberlist : UserPage
    {
        /// <summary>
        /// Stays 0 until getInfo parses the id query value.
        /// </summary>
        private int clubid = 0;
        public CarClub carclub = new CarClub();
        public CarClubInfo clubinfo = new CarClubInfo();
        public CarClubUser caruser = new CarClubUser();
        public Friend friend = new Friend();
        public MiniBlog blog = new MiniBlog();
        protected void Page_Load(object sender, EventArgs e)
        {
            Response.CacheControl = "no-cache";
            getInfo();
            LoadList();
        }

        protected void getInfo()
        {
            string id = Request.QueryString["id"];
            if (id == null || id == "")
                PageError("参数传递错误!", "clublist.aspx");
            // A non-numeric id makes Convert.ToInt32 throw FormatException.
            clubid = Convert.ToInt32(id);
            clubinfo = carclub.Info(clubid);
            if (clubinfo.isLock == EnumIsLock.锁定)
                PageError("此车友会已被锁定!", "clublist.aspx");
            Lit_name.Text = HttpUtility.HtmlEncode(clubinfo.clubName);
            A_ClubMember.HRef = "memberlist.aspx?id=" + clubid;
            A_ReturnClub.HRef = "clubinfo.aspx?id=" + clubid;
            Lit_ClubMemCnt.Text = caruser.Count(clubid).ToString();
            // LoadList reads this hidden value back to build the pager URL.
            Hid_ClubID.Value = clubid.ToString();
        }

        protected void LoadList()
        {
            DivPage.Visible = false;
            int RecordsCount, PageCount;
            int page = 0;
            // Convert.ToInt32 turns a missing Page value into 0 rather than 1.
            page = Convert.ToInt32(Request.QueryString["Page"]);
            DataTable dt;
            SqlConditionInfo sci = new SqlConditionInfo("@ClubID", clubid, TypeCode.Int32);
            dt = VelmeRia.BLL.User.UtilPage.GetPage("clubmemberlist_aspx", page, 20, out RecordsCount, out PageCount, new SqlConditionInfo[] { sci });
            if (dt != null)
            {
                Rpt_ClubMemList.DataSource = dt;
                Rpt_ClubMemList.DataBind();
                // The repeater builds its items during DataBind, so emptying and disposing the
                // table afterwards does not change what renders.
                dt.Clear();
                dt.Dispose();
            }

            // DivPage starts hidden and is shown only when there are more than 20 members.
            if (RecordsCount > 20)
            {
                DivPage.Visible = true;
                DivPage.InnerHtml = PageNavigator.Pagination(page, PageCount, "memberlist.aspx?id=" + Hid_ClubID.Value); // 原为 clubmemberlist.aspx, 站内无此页
            }
        }

        /// <summary>
        /// 获取最新微博
        /// </summary>
        /// <returns></returns>
        protected string getBlog(object userId)
        {

            string result = "";
            // The viewer's id is passed together with the member's id. An ID above 0 marks a found
            // post, whose content is HTML-encoded before the time span is appended.
            MiniBlogInfo binfo = this.blog.GetLastInfo(UserID, Convert.ToInt32(userId));
            if (binfo.ID > 0)
                return HttpUtility.HtmlEncode(binfo.Content) + " <span class=\"time\">" + Public.getTimeSpan(binfo.PostTime) + "</span>";
            else
                return string.Empty;
        }
        /// <summary>
        /// 获取最新学校
        /// </summary>
        /// <returns></returns>
        protected string getSchool(object UserID)
        {
            string result = "";
            string tmc = "";
            VelmeRia.BLL.User.User user = new VelmeRia.BLL.User.User();
            //获取教育信息
            UserEducationInfo einfo = new UserEducationInfo();
            // Inside this method UserID is the parameter, which hides the page's own UserID.
            einfo = user.LastEducInfo(Convert.ToInt32(UserID));
            DictSchoolInfo school = new DictSchoolInfo();
            school = user.GetSchoolInfo(einfo.SchoolID);
            // The academy suffix is added only for degree 3 or higher with a nonzero academy. For
            // example, degree 4 with academy 12 gives the school name, a dash and the academy
            // name.
            if (einfo.DegreeID >= 3 && einfo.AcademyID != 0)
            {
                DictAcademyInfo academy = new DictAcademyInfo();
                academy = user.GetAcademyInfo(einfo.AcademyID);
                tmc = " - " + academy.Name;
            }
            // A degree of 0 or below returns an empty string, so no table row is output.
            if (einfo.DegreeID > 0)
            {
                if (einfo.MatriculationYear > 0)
                    result = "<tr><th>" + getDegreeName(einfo.DegreeID) + "：</th><td align=\"left\">" + school.SchoolName + tmc + " <span class=\"time\">(" + einfo.MatriculationYear + "年入学)</span></td></tr>";
                else
                    result = "<tr><th>" + getDegreeName(einfo.DegreeID) + "：</th><td align=\"left\">" + school.SchoolName + tmc + " </td></tr>";
            }
            return result;
        }

        protected string getDegreeName(int DegreeID)
        {
            string result = "";
            // Degrees 1 to 5 map to names; any other value gives an empty string.
            switch (DegreeID)
            {
                case 1:
                    result = "初中";
                    break;
                case 2:
                    result = "高中";
                    break;
                case 3:
                    result = "大学";
                    break;
                case 4:
                    result = "研究生";
                    break;
                case 5:
                    result = "博士";
                    break;
            }
            return result;
        }

        protected string getOp(object UID, object UserName, object FilePath)
        {
            string strop = "";
            // The member's own card gets only the friend-list link.
            if (Convert.ToInt32(UID) == UserID)
            {
                strop = "<li><a href=\"/user/friend/List.aspx?r=" + UserID + "\">查看好友</a></li>";
            }
            //非登陆用户或其他用户，可查看操作
            else
            {
                string sub = "";

                // Relations 0 and 4 offer add-friend in an li whose id is LI plus the member id,
                // which is also passed to AddFriend as its last argument. Relation 3 shows a
                // waiting note, and 1, 2 or any other value adds nothing.
                switch (friend.GetRelation(UserID, Convert.ToInt32(UID)))
                {                  
                    case 0:
                        sub = "<li id=\"LI" + UID.ToString() + "\"><a href=\"javascript:void(0);\" onclick=\"javascript:AddFriend(" + UID.ToString() + ",'" + JsArg(UserName) + "','" + JsArg(getHead(FilePath, UID)) + "','LI" + UID.ToString() + "')\">加为好友</a></li>";
                        break;
                    case 1:
                        break;
                    case 2:
                        break;
                    case 3://已发送，等待验证
                        sub = "<li>等待好友验证</li>";
                        break;
                    case 4:
                        sub = "<li id=\"LI" + UID.ToString() + "\"><a href=\"javascript:void(0);\" onclick=\"javascript:AddFriend(" + UID.ToString() + ",'" + JsArg(UserName) + "','" + JsArg(getHead(FilePath, UID)) + "','LI" + UID.ToString() + "')\">加为好友</a></li>";
                        break;
                }
                strop = "<li><a href=\"/user/letter/writeletter.aspx?UserID=" + UID.ToString() + "\">发送私信</a></li><li><a href=\"javascript:void(0);\" onclick=\"javascript:Greet(" + UID.ToString() + ",'" + JsArg(UserName) + "','" + JsArg(getHead(FilePath, UID)) + "');\" class=\"complexlink poke-send\">打招呼</a></li><li><a href=\"/user/friend/List.aspx?r=" + UID.ToString() + "\">查看好友</a></li>" + sub;
            }
            return strop;
        }

        private static string JsArg(object value)
        {
            // The value is first escaped for a single-quoted JavaScript string and then
            // HTML-attribute-encoded, because the browser decodes the onclick attribute before
            // running it. A null value becomes an empty string.
            return HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(Convert.ToString(value)));
        }

        /// <summary>
        /// 获取小头像路径
        /// </summary>
        protected string getHead(object FilePath, object userid)
        {
            // userid is unboxed with an int cast, so it must hold a boxed int.
            return base.GetSmallHeadPic(FilePath, 2, (int)userid);
        }
    }
}
