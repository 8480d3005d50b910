/*
 * Lists groups twenty per page, either all groups or only those matching a name passed in the
 * GroupName query parameter, and binds that page of rows to a repeater. Page_Load resolves the
 * current user and binds the page's data expressions. It then calls LoadList, which picks one of
 * two named paging queries, fills the repeater, and writes the result summary, the no-match notice
 * and the page navigator. getBulletin and getOp take row values as objects and return HTML
 * fragments. getOp depends on UserID, which Page_Load sets before LoadList binds the repeater.
 */
using System;
using System.Data;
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

namespace VelmeRia.Web.user.Group
{
    /// <summary>
    /// 群组列表
    /// </summary>
    public class GroupList : BasePage
    {
        #region 变量
        /// <summary>
        /// 用户ID
        /// </summary>
        protected int UserID;
        #endregion

        protected HtmlGenericControl pagetitle;
        protected HtmlForm form1;
        protected HtmlInputText Key;
        protected HtmlGenericControl P_Result;
        protected Repeater Rpt_GroupList;
        protected HtmlGenericControl DivResult;
        protected HtmlGenericControl DivPage;

        #region 事件

        protected void Page_Load(object sender, EventArgs e)
        {
            // UserID must be set before LoadList runs, because getOp compares each group against
            // it.
            UserID = GetUserID();
            this.DataBind();
            LoadList();
        }

        /// <summary>
        /// 加载
        /// </summary>
        protected void LoadList()
        {
            DivPage.Visible = false;
            DivResult.Visible = false;
            bool IsKey = false;
            int TotalCount, TotalPage;

            #region 取参数

            int __p = 0;

            // Convert.ToInt32 turns a missing Page parameter (null) into 0, so the first request
            // asks GetPage for page 0. Non-numeric text throws a FormatException.
            __p = Convert.ToInt32(Request.QueryString["Page"]);
            string groupName = Request.QueryString["GroupName"];

            // The search term is echoed back into the search box, and Key.Value also supplies the
            // filter for the pager link further down.
            Key.Value = groupName;

            //分页值
            DataTable mydt = null;
            // A non-empty term runs the GroupList_Key_aspx query with a single string condition.
            // Otherwise GroupList_aspx runs with no conditions. Both ask for 20 rows per page.
            if ((groupName != null) && (groupName != ""))
            {

                SqlConditionInfo info = new SqlConditionInfo("@GroupName", groupName, System.TypeCode.String);

                info.Blur = 3;

                SqlConditionInfo[] conditions1 = new SqlConditionInfo[] { 
                info
            };
                mydt = UtilPage.GetPage("GroupList_Key_aspx", __p, 20, out TotalCount, out TotalPage, conditions1);
              

            }
            else
                mydt = UtilPage.GetPage("GroupList_aspx", __p, 20, out TotalCount, out TotalPage, null);

            #endregion

            // The table is cleared and disposed right after DataBind, once the repeater has built
            // its items from it.
            if (mydt != null)
            {
                Rpt_GroupList.DataSource = mydt;
                Rpt_GroupList.DataBind();

                mydt.Clear(); mydt.Dispose();
            }

            // This test trims the term but the query test above does not. With GroupName set to
            // two spaces, the key query still runs, but IsKey stays false, so neither the summary
            // nor the no-match notice appears.
            if ((groupName != null) && (groupName.Trim() != ""))
            {
                IsKey = true;
                // The search term is HTML-encoded before it is placed in the summary markup.
                P_Result.InnerHtml = TotalCount + " 个含有<b> " + HttpUtility.HtmlEncode(groupName) + " </b>的群组  |  <a href=\"grouplist.aspx\">返回群组列表</a>";
            }
            if ((TotalCount == 0) && (IsKey))
            {
                DivResult.Visible = true;
                DivResult.InnerHtml = "<p>没有找到含有“ <strong>" + HttpUtility.HtmlEncode(groupName) + "</strong> ”的群组</p>";
            }
            // The navigator appears only when there is more than one page. For example, 21 matches
            // show it and 20 do not. The link carries the URL-encoded term so that paging keeps
            // the filter.
            if (TotalCount > 20)
            {
                DivPage.Visible = true;
                DivPage.InnerHtml = PageNavigator.Pagination(__p, TotalPage, "grouplist.aspx?GroupName=" + HttpUtility.UrlEncode(Key.Value));
            }
        }

        /// <summary>
        /// Returns the bulletin text HTML-encoded behind a label, or an empty string when the value
        /// is null or empty.
        /// </summary>
        protected string getBulletin(object Bulletin)
        {
            string html = "";
            if (Bulletin != null && Bulletin.ToString() != "")
                html = "<span class=\"notice-title\">公告：</span>" + HttpUtility.HtmlEncode(Bulletin.ToString());
            return html;
        }
        
        /// <summary>
        /// Returns a settings link when either IsMyGroup or IsGroupAdmin is true for the current
        /// UserID, and an empty string otherwise. The two calls take their arguments in opposite
        /// orders: IsMyGroup takes the group first, IsGroupAdmin takes the user first. Two business
        /// objects are created on every call.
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
        #endregion
    }
}
