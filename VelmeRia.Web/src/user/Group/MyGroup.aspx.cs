/*
 * Shows the groups tied to one user, twenty per page, together with a total count. The user
 * defaults to the signed-in UserID, but an integer r query parameter replaces it. LoadList runs
 * the MyGroup_aspx paging query for that id, binds the repeater, adds a pager when needed, and
 * writes the count from UserGroup.Count. getOp and getBulletin build per-row HTML, and getOp
 * checks rights against the signed-in UserID rather than the r value.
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
using VelmeRia.Web.UI;
using VelmeRia.Web.UI.Page;
using VelmeRia.Web.UI.Control;

using VelmeRia.BLL.User;
using VelmeRia.BLL;
using VelmeRia.Model;
using VelmeRia.Manage;
using VelmeRia.Common;


namespace VelmeRia.Web.user.Group
{
    public class MyGroup : Web.UI.Page.UserPage
    {
        protected HtmlGenericControl pagetitle;
        protected HtmlForm form1;
        protected HtmlGenericControl P_Result;
        protected HtmlGenericControl span_MyGroupCount;
        protected Repeater Rpt_MyGroup;
        protected HtmlGenericControl DivPage;

        protected void Page_Load(object sender, EventArgs e)
        {
            this.DataBind();
            LoadList();
        }

        protected void LoadList()
        {
            DivPage.Visible = false;
            int TotalCount, TotalPage;

            #region 取参数

            int __p = 0;

            // A missing Page parameter becomes 0, and non-numeric text throws a FormatException.
            __p = Convert.ToInt32(Request.QueryString["Page"]);

            //接收进来的userid
            int uid = UserID;
            // r replaces the user only when it is present, non-empty and accepted by
            // Input.IsInteger. For example, r=abc leaves uid equal to UserID.
            if (Request.QueryString["r"] != string.Empty && Request.QueryString["r"] != null)
            {

                if (Input.IsInteger(Request.QueryString["r"]))
                {

                    uid = Convert.ToInt32(Request.QueryString["r"]);

                }
            }

            #endregion

            #region 写sql条件
            SqlConditionInfo[] conditions = new SqlConditionInfo[] { 
                new  SqlConditionInfo("@UserID", uid, System.TypeCode.Int32)
            };
            #endregion

            DataTable mydt = UtilPage.GetPage("MyGroup_aspx", __p, 20, out TotalCount, out TotalPage, conditions);

            if (mydt != null)
            {
                Rpt_MyGroup.DataSource = mydt;
                Rpt_MyGroup.DataBind();

                mydt.Clear(); mydt.Dispose();
            }
            // The pager link points at plain mygroup.aspx, so it does not carry the r value.
            if (TotalCount > 20)
            {
                DivPage.Visible = true;
                DivPage.InnerHtml = PageNavigator.Pagination(__p, TotalPage, "mygroup.aspx");
            }

            VelmeRia.BLL.User.UserGroup bll = new VelmeRia.BLL.User.UserGroup();
            // The displayed count comes from a separate Count call for uid, not from TotalCount.
            span_MyGroupCount.InnerHtml = bll.Count(uid).ToString();
        }

        /// <summary>
        /// Returns a settings link when the signed-in user passes IsMyGroup or IsGroupAdmin for
        /// this group, and an empty string otherwise.
        /// </summary>
        protected string getOp(object GroupID)
        {
            string html = "";
            VelmeRia.BLL.User.UserGroup ub = new VelmeRia.BLL.User.UserGroup();
            VelmeRia.BLL.User.GroupMember gm = new VelmeRia.BLL.User.GroupMember();
            bool isM = false, isA = false;
            if (ub.IsMyGroup(Convert.ToInt32(GroupID), UserID))
                isA = true;
            if (gm.IsGroupAdmin(UserID, Convert.ToInt32(GroupID)))
                isM = true;
            if (isA || isM)
            {
                html = "<ul class=\"actions\"><li><a href=\"step1.aspx?GroupID=" + GroupID.ToString() + "\">设置群组</a></li></ul>";
            }
            return html;
        }

        /// <summary>
        /// Returns the HTML-encoded bulletin behind a label, or an empty string when the value is
        /// null or empty.
        /// </summary>
        protected string getBulletin(object Bulletin)
        {
            string html = "";
            if (Bulletin != null && Bulletin.ToString() != "")
                html = "<span class=\"notice-title\">公告：</span>" + HttpUtility.HtmlEncode(Bulletin.ToString());
            return html;
        }
    }
}
