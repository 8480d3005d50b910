/*
 * Returns an HTML fragment of list items for one page of a group's members, and writes it straight
 * to the response for a script caller. Page_Load turns off caching and calls getFriendList. That
 * method reads GroupID, Grade and page from the query string and gets the member rows at that
 * grade from GroupMember. It also asks UserGroup and GroupMember whether the current UserID owns
 * or administers the group. Those two flags choose each row's action links, which call the
 * client-side Confirm and GroupStartOp functions. When there are more than ten rows, a pager of
 * getGroupMemPage links follows, and Response.End makes the fragment the whole response body.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using VelmeRia.Web.UI.Page;

namespace VelmeRia.Web.Inc.Ajax
{
    /// <summary>
    /// 获取群组成员列表文件
    /// </summary>
    public partial class GroupMemberList : UserPage
    {
        /// <summary>
        /// Sets Cache-Control to no-cache before the list is built, so a repeated request for the
        /// same URL is fetched again rather than answered from a cache after membership changes.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Response.CacheControl = "no-cache";
            getFriendList();
        }
        /// <summary>
        /// Escapes a user name for a single-quoted JavaScript string that sits inside a
        /// double-quoted onclick attribute. The name is HTML-encoded, then backslash, quote, CR and
        /// LF are escaped, then the result is HTML-encoded again. For example, "A&amp;B" becomes
        /// "A&amp;amp;B" and then "A&amp;amp;amp;B"; the browser decodes the attribute once, so the
        /// script receives "A&amp;amp;B", which displays as "A&amp;B" in the Confirm markup.
        /// </summary>
        private static string JsHtmlText(string s)
        {
            string h = HttpUtility.HtmlEncode(s).Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n");
            return HttpUtility.HtmlEncode(h);
        }
        protected void getFriendList()
        {
            string GroupID = Request.QueryString["GroupID"];
            string Grade = Request.QueryString["Grade"];
            // A missing or empty GroupID or Grade writes a single error item. Response.End then
            // throws ThreadAbortException, so nothing below runs with null parameters. Values that
            // are not numeric pass this check, but Convert.ToInt32 throws FormatException on them
            // further down.
            if (GroupID == null || Grade == null || GroupID == "" || Grade == "")
            {
                Response.Write("<li>参数传递错误!</li>");
                Response.End(); 
            }

            string GridRows = "";
            string LinkList = "";
            
            VelmeRia.BLL.User.GroupMember  GMembers =new VelmeRia.BLL.User.GroupMember();
            // The rows feed the columns read below: UserID, UserName, Name, Grade and, for the
            // Grade "1" listing, JoinUserID.
            DataTable dtMemberList = GMembers.GroupMemberGradeList(Convert.ToInt32(Grade), Convert.ToInt32(GroupID));
            VelmeRia.BLL.User.UserGroup bll = new VelmeRia.BLL.User.UserGroup();
            bool IsAdmin = false;
            bool IsMyGroup = false;
            // Both flags describe the logged-in UserID against this group, and they decide which
            // action links each row gets.
            if (bll.IsMyGroup(Convert.ToInt32(GroupID), this.UserID))
                IsMyGroup = true;
            if (GMembers.IsGroupAdmin(this.UserID, Convert.ToInt32(GroupID)))
                IsAdmin = true;

            if (dtMemberList != null && dtMemberList.Rows.Count > 0)
            {
                string Page = Request.QueryString["page"];
                int PageSize = 10;
                int PageID = 0;
                // A missing page value means page 1. A value that does not parse becomes 0 and is
                // lifted to 1 by the clamp below.
                if (Page == "" || Page == null || Page == string.Empty)
                {
                    PageID = 1;
                }
                else
                {
                    try
                    {
                        PageID = int.Parse(Page);
                    }
                    catch (Exception ex)
                    {
                        PageID = 0;
                    }
                }
                int PageCount = dtMemberList.Rows.Count; ;
                // PageMax is the row count divided by 10, rounded up. For example, 23 rows give 2
                // with remainder 3, so PageMax is 3.
                int PageMax = PageCount / PageSize;

                if ((PageCount % PageSize) != 0)
                {
                    PageMax = PageMax + 1;
                }

                // The upper clamp runs first. This branch only runs with at least one row, so
                // PageMax is at least 1, and the lower clamp leaves PageID in 1..PageMax. For
                // example, page=5 with 23 rows becomes 3.
                if (PageID > PageMax)
                    PageID = PageMax;

                if (PageID < 1)
                    PageID = 1;
                int counter;
                int Count;

                // counter is the zero-based start row and Count stops the loop after PageSize
                // rows. Page 3 of 23 rows covers rows 20 to 22, and the loop ends at the table's
                // end.
                counter = (PageID - 1) * PageSize;
                Count = 1;
                for (; counter < PageCount; counter++, Count++)
                {
                    if (Count > PageSize)
                        break;
                    // The Grade "1" listing links each member by JoinUserID and gives no actions.
                    // Every other grade gets links that depend on the viewer's role.
                    if (Grade != "1")
                    {
                        ///群主可以操作的
                        if (IsMyGroup)
                        {
                            // For the owner, ordinary rows get delete and promote links. A row
                            // whose Grade is "0" shows the owner label instead, and Grade "1" rows
                            // get delete and demote links.
                            LinkList = "<a href=\"javascript:void(0);\" onclick=\"javascript:Confirm(this,'<ul><li>确定从这个群组里删除 " + JsHtmlText(dtMemberList.Rows[counter]["UserName"].ToString()) + " 吗？</li></ul>','确定',function(){GroupStartOp('DelGroupMem'," + GroupID + "," + dtMemberList.Rows[counter]["UserID"].ToString() + ")})\">删除</a> | <a href=\"javascript:void(0);\" onclick=\"javascript:Confirm(this,'<ul><li>将 " + JsHtmlText(dtMemberList.Rows[counter]["UserName"].ToString()) + " 升级为管理员吗？</li></ul>','确定',function(){GroupStartOp('SetGroupAdmin'," + GroupID + "," + dtMemberList.Rows[counter]["UserID"].ToString() + ")})\">设为管理员</a>";
                            if (dtMemberList.Rows[counter]["Grade"].ToString() == "0")
                                LinkList = "群主";
                            if (dtMemberList.Rows[counter]["Grade"].ToString() == "1")
                            {
                                LinkList = "<a href=\"javascript:void(0)\" onclick=\"Confirm(this,'<ul><li>确定从这个群组里删除 " + JsHtmlText(dtMemberList.Rows[counter]["UserName"].ToString()) + " 吗？</li></ul>','确定',function(){GroupStartOp('DelGroupMem'," + GroupID + "," + dtMemberList.Rows[counter]["UserID"].ToString() + ")})\">删除</a> | <a href=\"javascript:void(0);\" onclick=\"javascript:Confirm(this,'<ul><li>取消 " + JsHtmlText(dtMemberList.Rows[counter]["UserName"].ToString()) + " 的管理员身份吗？</li></ul>','确定',function(){GroupStartOp('DelGroupAdmin'," + GroupID + "," + dtMemberList.Rows[counter]["UserID"].ToString() + ")})\">删除管理员</a>";
                            }
                        }
                        ///管理员可以操作的
                        if (IsAdmin)
                        {
                            // The admin block runs after the owner block, so when both flags are
                            // true its output replaces the owner's. Admins can only delete
                            // ordinary members, while owner and admin rows show labels. The
                            // viewer's own row is tested last, so the resign link wins over any
                            // label.
                            LinkList = "<a href=\"javascript:void(0);\" onclick=\"javascript:Confirm(this,'<ul><li>确定从这个群组里删除 " + JsHtmlText(dtMemberList.Rows[counter]["UserName"].ToString()) + " 吗？</li></ul>','确定',function(){GroupStartOp('DelGroupMem'," + GroupID + "," + dtMemberList.Rows[counter]["UserID"].ToString() + ")})\">删除</a>";
                            if (dtMemberList.Rows[counter]["Grade"].ToString() == "0")
                                LinkList = "群主";
                            if (dtMemberList.Rows[counter]["Grade"].ToString() == "1")
                                LinkList = "管理员";
                            if (Convert.ToInt32(dtMemberList.Rows[counter]["UserID"].ToString()) == this.UserID)
                            {
                                LinkList = "<a href=\"javascript:void(0);\" onclick=\"javascript:Confirm(this,'<ul><li>确定辞职吗？</li></ul>','确定',function(){GroupStartOp('QuitGroup'," + GroupID + "," + dtMemberList.Rows[counter]["UserID"].ToString() + ")})\">辞职</a>";
                            }
                        }
                        // UserName and Name are HTML-encoded for display. UserID goes in as-is as
                        // the space link parameter, and GroupID as-is as a script argument.
                        GridRows = GridRows + "<li><div style=\"float:left; width:260px; clear:left;\"><a href=\"/user/space/?r=" + dtMemberList.Rows[counter]["UserID"].ToString() + "\">" + HttpUtility.HtmlEncode(dtMemberList.Rows[counter]["UserName"].ToString()) + " </a>(" + HttpUtility.HtmlEncode(dtMemberList.Rows[counter]["Name"].ToString()) + ")</div><div style=\"float:left;\">" + LinkList + "</div></li>";
                    }
                    else
                    {
                        GridRows = GridRows + "<li><div style=\"float:left; width:260px;clear:left;\"><a href=\"/user/space/?r=" + dtMemberList.Rows[counter]["JoinUserID"].ToString() + "\">" + HttpUtility.HtmlEncode(dtMemberList.Rows[counter]["UserName"].ToString()) + " </a>(" + HttpUtility.HtmlEncode(dtMemberList.Rows[counter]["Name"].ToString()) + ")</div><div style=\"float:left;\"></div></li>";
                    }
                }
                //获取分页导航
                if (dtMemberList.Rows.Count > 10)
                {
                    string P = "";
                    // The summary shows total members, page count and current page. This pager is
                    // only added when there are more than ten rows, so a single page has none.
                    P = "共" + PageCount.ToString() + "个成员,共" + PageMax.ToString() + "页,当前第" + PageID.ToString() + "页   ";
                    P = P + "<a href=\"javascript:getGroupMemPage(1," + Grade + "," + GroupID + ");\">首页</a> ";
                    // Previous is clamped to page 1, and Next is clamped to PageMax. For example,
                    // on page 3 of 3 both Next and Last call getGroupMemPage with 3.
                    if (PageID - 1 < 1)
                    {
                        P = P + " <a href=\"javascript:getGroupMemPage(1," + Grade + "," + GroupID + ");\">上一页</a> ";
                    }
                    else
                    {
                        P = P + " <a href=\"javascript:getGroupMemPage(" + (PageID - 1) + "," + Grade + "," + GroupID + ");\">上一页</a> ";
                    }

                    if (PageID + 1 < PageMax)
                    {
                        P = P + " <a href=\"javascript:getGroupMemPage(" + (PageID + 1) + "," + Grade + "," + GroupID + ");\">下一页</a> ";
                    }
                    else
                    {
                        P = P + " <a href=\"javascript:getGroupMemPage(" + PageMax + "," + Grade + "," + GroupID + ");\" >下一页</a> ";
                    }
                    P = P + " <a href=\"javascript:getGroupMemPage(" + PageMax + "," + Grade + "," + GroupID + ");\">尾页</a> ";
                    GridRows += "<li><div>" + P + "</div></li>";
                }
                // The table is cleared and disposed only after all markup has been built from its
                // rows.
                dtMemberList.Clear();
                dtMemberList.Dispose();
            }
            // When the table is null or empty, GridRows is still "", so the response body is
            // empty.
            Response.Write(GridRows);
            Response.End(); 
        }
    }
}
