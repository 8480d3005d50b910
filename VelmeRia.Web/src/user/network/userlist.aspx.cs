/*
 * Lists users of an area: the area id comes from "r" or defaults to the current user's province,
 * and its name is looked up for display. AResume is hidden when "r" names an area other than the
 * user's province. The remaining methods are row helpers that return table-row HTML for the latest
 * miniblog, job and school entries. AddFriend returns an add-friend link or status text based on
 * the relation code from GetRelation. JsEscape makes the friend's name safe inside a single-quoted
 * JavaScript string.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using VelmeRia.BLL.User;
using VelmeRia.Common;
using VelmeRia.Model;

namespace VelmeRia.Web.user.network
{
    public partial class userlist : VelmeRia.Web.UI.Page.UserPage
    {
        /// <summary>
        /// Both business objects are created per page instance and shared by Page_Load, BindData
        /// and AddFriend.
        /// </summary>
        private VelmeRia.BLL.User.User us = new VelmeRia.BLL.User.User();
        private VelmeRia.BLL.User.Friend frd = new VelmeRia.BLL.User.Friend();
        protected int nid = 0;
        protected string areanm = string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {
            UserInfo ui = us.GetUserInfo(UserID);
            if (Request.QueryString["r"] != null && Request.QueryString["r"].Trim() != string.Empty)//通过市来查看用户
            {
                nid = int.Parse(Request.QueryString["r"]);
                // AResume stays visible only when the requested area id equals the user's province
                // id.
                if (nid != ui.Province)
                {
                    AResume.Visible = false;
                }
            }
            else//通过省来查看用户
            {
                nid = ui.Province;
            }
            Dict dict = new Dict();
            areanm = dict.GetAreaName(nid);
            BindData();
            DataBind();
        }

        protected void BindData()
        {
            // Binding uses nid, so Page_Load must set it before calling BindData.
            System.Data.DataTable dt = us.GetUserByNetwork(20, nid, UserID);
            RptData.DataSource = dt;
            RptData.DataBind();
        }

        protected string GetLastMiniBlog(object content, object time)//获取最近心情日记 
        {
            // DBNull is checked before ToString, because a DBNull value would otherwise produce an
            // empty string.
            if (content != null && content != DBNull.Value && content.ToString().Trim() != string.Empty)
            {
                return "<tr><th>心情日记：</th><td>" + HttpUtility.HtmlEncode(Input.HtmlDecode(content.ToString())) + " <span class=\"time\">" + Public.getTimeSpan((DateTime)time) + "</span></td></tr>";
            }
            else
            {
                return string.Empty;
            }
        }

        protected string GetResume(object Company, object JoinYear, object JoinMonth, object LeaveYear, object LeaveMonth)//个人简历，工作
        {
            if (Company != null && Company != DBNull.Value && Company.ToString().Trim() != string.Empty)
            {
                string siderbarResume = "<tr><th>公司：</th><td>" + Company + "<span class=\"time\">(" + JoinYear + "-" + JoinMonth + " - ";
                // A missing leave year or month shows the open-ended label; for example, JoinYear
                // 2005, JoinMonth 3 and no leave date give "(2005-3 - 现在)".
                if (LeaveYear == DBNull.Value || LeaveMonth == DBNull.Value)
                    siderbarResume += "现在";
                else
                    siderbarResume += LeaveYear + "-" + LeaveMonth;
                siderbarResume += ")</span></td></tr>";
                return siderbarResume;
            }
            return string.Empty;
        }

        protected string GetSchoolWork(object SchlDegreeID, object SchlMatriculationYear, object SchoolName, object SchlAcdName)//教育,学校
        {
            if (SchlDegreeID != null && SchlDegreeID != DBNull.Value && SchoolName != null && SchoolName != DBNull.Value && SchoolName.ToString().Trim() != string.Empty)
            {
                string siderbarSchool;
                // The degree id is cast to EnumStudyGrade to get its display name.
                siderbarSchool = "<tr><th>" + EnumClass.GetEduGradeName((EnumStudyGrade)SchlDegreeID) + "：</th><td>" + SchoolName + " - " + SchlAcdName;
                // The cast to Int32 requires the column to hold an int; a year of 0 or less
                // suppresses the enrollment-year span.
                if (SchlMatriculationYear != DBNull.Value && (Int32)SchlMatriculationYear > 0)
                {
                    siderbarSchool += " <span class=\"time\">(" + SchlMatriculationYear + "年入学)</span>";
                }
                siderbarSchool += "</td></tr>";
                return siderbarSchool;
            }
            return string.Empty;
        }

        protected string AddFriend(Object uid, Object unm, Object upic)//添加好友链接
        {
            string requestHtml = string.Empty;
            int fuid = Convert.ToInt32(uid);
            // No link is produced for the viewer's own row.
            if (fuid != UserID)
            {
                int retint = frd.GetRelation(UserID, fuid);
                // Relation codes are handled as follows: 0 gives an add link, 3 gives waiting
                // text, and 4 gives a link to the request page; any other code returns an empty
                // string.
                if (retint == 0)
                {
                    // The name goes through JsEscape because it sits inside a single-quoted
                    // JavaScript argument in an href.
                    requestHtml = "<li id=\"li_req_" + fuid + "\"><a href=\"javascript:AddFriend(" + fuid + ",'" + JsEscape(unm) + "','" + upic + "','li_req_" + uid + "');\" class=\"complexlink friend-add\">加为好友</a></li>\r\n";
                }
                else if (retint == 3)
                {
                    requestHtml = "<li>等待好友验证</li>";
                }
                else if (retint == 4)//别人申请添加我
                {
                    requestHtml = "<li><a href=\"/user/friend/frdconfirm.aspx\" class=\"complexlink friend-add\">处理好友请求</a></li>";

                }
            }
            return requestHtml;
        }

        private static string JsEscape(object value)
        {
            string s = Convert.ToString(value);
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (char c in s)
            {
                if (c < 128 && char.IsLetterOrDigit(c))
                    sb.Append(c);
                else
                    sb.Append("\\u" + ((int)c).ToString("x4"));
            }
            return sb.ToString();
        }
    }
}
