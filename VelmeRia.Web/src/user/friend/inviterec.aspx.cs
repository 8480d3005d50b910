/*
 * Shows the signed-in user's invitation records as either the pending or the confirmed list,
 * chosen by the a query value. Page_Load rejects any other value, loads both counts through
 * InviteStat, and then calls BindData. BindData chooses the @Reply filter (0 pending, 1
 * confirmed), sets the link to the other list and the caption, and pages through friend_invite.
 * DataBind runs last so that showr and the counts reach the markup.
 */
using System;
using System.Data;
using VelmeRia.BLL.User;
using VelmeRia.Config;
using VelmeRia.Common;
using VelmeRia.Web.UI.Control;
using VelmeRia.Web.UI.Page;
using VelmeRia.Model;

namespace VelmeRia.Web.user.friend
{
    public partial class inviterec : UserPage
    {
        /// <summary>
        /// Filled by InviteStat in Page_Load and read by BindData for the confirmed caption, so
        /// InviteStat must run first.
        /// </summary>
        int confirm;
        int pending;
        string action;
        protected void Page_Load(object sender, EventArgs e)
        {
            action = Request.QueryString["a"];
            if (action == null)
            {
                PageError("参数错误", "/user/default.aspx");
            }
            // Lowercased so that values such as "Pending" or "CONFIRMED" are accepted.
            action = action.ToLower();
            if (action != "pending" && action != "confirmed")
            {
                PageError("参数错误", "/user/default.aspx");
            }
           
            Friend bllFriend = new Friend();
            bllFriend.InviteStat(UserID, out confirm, out pending);
            LtrPendingCount.Text = pending.ToString();
            LtrConfirmCount.Text = confirm.ToString();
            // This is the pending caption; BindData replaces it in the confirmed view.
            LtrCaption.Text = "还有 " + pending + " 个邀请没被接受";
            BindData();
            this.DataBind();
        }
        /// <summary>
        /// True only in the pending view, for the markup to read after DataBind.
        /// </summary>
        protected bool showr = false;
        protected void BindData()
        {
            int RecordCount;
            int PageCount;
            // Defaults to 1 when Page is absent; a present but non-numeric value throws
            // FormatException.
            int TruePage = 1;
            if (Request.QueryString["Page"] != null)
                TruePage = Convert.ToInt32(Request.QueryString["Page"]);
            DataTable dt = new DataTable();
            // The pager links keep the current action, so moving between pages stays in the same
            // list.
            string navlink = "inviterec.aspx?a=" + action;
            if (action == "confirmed")
            {
                HlkLink.Text = "待确认邀请记录";
                HlkLink.NavigateUrl = "inviterec.aspx?a=pending";
                LtrCaption.Text = "已成功邀请 " + confirm + " 人";
               
                // @Reply 1 selects accepted invitations.
                SqlConditionInfo[] scs1 = { new SqlConditionInfo("@UserID", UserID, TypeCode.Int32),
                                          new SqlConditionInfo("@Reply", 1, TypeCode.Int32)
                                         
                                      };
                dt = UtilPage.GetPage("friend_invite", TruePage, 20, out RecordCount, out PageCount, scs1);
            }
            else
            {
                HlkLink.Text = "成功邀请记录";
                HlkLink.NavigateUrl = "inviterec.aspx?a=confirmed";
                showr = true;


                // @Reply 0 selects invitations not yet accepted.
                SqlConditionInfo[] scs1 = { new SqlConditionInfo("@UserID", UserID, TypeCode.Int32),
                                          new SqlConditionInfo("@Reply", 0, TypeCode.Int32)
                                         
                                      };
                dt = UtilPage.GetPage("friend_invite", TruePage, 20, out RecordCount, out PageCount, scs1);
            }

            RptData.DataSource = dt;
            RptData.DataBind();
            // 20 is the page size. For example, 20 records hide the pager, while 21 fill it with
            // links for two pages.
            if (RecordCount > 20)
            {
                DivPage.InnerHtml = VelmeRia.Web.UI.Control.PageNavigator.Pagination(TruePage, PageCount, navlink);
            }
            else {
                DivPage.Visible = false;
            }
            
        }
    }
}
