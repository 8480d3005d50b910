/*
 * Shows a paged friend list, either for the current user or for the user whose id is in "r".
 * Viewing another user's list requires CheckListAuthority. BindData picks one of three GetList
 * calls based on "a": a network filter on "n", a name search on "n", or all friends. It binds 20
 * rows per page and also receives per-network counts, which DisStat renders as links. Page_Load
 * must set frd and myid before BindData uses them, and DataBind runs last so markup expressions
 * see appt, schname and bsel.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using VelmeRia.Common;
using VelmeRia.BLL.User;
using VelmeRia.Model;
using VelmeRia.Web.UI.Control;
using VelmeRia.Web.UI.Page;

namespace VelmeRia.Web.user.friend
{
    /// <summary>
    /// 列表
    /// </summary>
    public class list : UserPage
    {
        /// <summary>
        /// Created at the start of Page_Load; BindData relies on it being set.
        /// </summary>
        Friend frd;
        protected int myid;//当前访问的好友列表
        protected HtmlGenericControl pagetitle;
        protected HtmlForm form1;
        protected HtmlImage ImgPortrait;
        protected Literal LtrCount;
        protected Repeater RptData;
        protected HtmlGenericControl DivPage;
        protected HtmlGenericControl UlStatNet;
        /// <summary>
        /// DisStat clears this when the requested network matches one of the listed networks, so
        /// the default "all" tab is no longer marked.
        /// </summary>
        protected bool bsel = true;//默认为选中，当点击网络的时候不选中
        protected string schname=string.Empty;
        /// <summary>
        /// Label for whose list is shown; when "r" is given it is replaced by the viewed user's
        /// name.
        /// </summary>
        protected string appt="我";
        protected void Page_Load(object sender, EventArgs e)
        {
            frd = new Friend();

            // "r" must be present and non-blank; int.Parse throws on a non-numeric value.
            if (Request.QueryString["r"] != null && Request.QueryString["r"].Trim() != string.Empty)
            {
                myid = int.Parse(Request.QueryString["r"]);
                User us = new User();
                UserInfo uinfo = us.GetUserInfo(myid);
                // A chained assignment sets the page label and the portrait's alt text to the same
                // username.
                appt=ImgPortrait.Alt = uinfo.Username;
                ImgPortrait.Src = GetSmallHeadPic(uinfo.PortraitDir, 1, uinfo.UserID);
                // Passing your own id in "r" skips the authority check, just like omitting "r".
                if (myid != UserID)
                {
                    // The check receives the viewer id first and the list owner second; PageError
                    // is called when it returns false.
                    if (!frd.CheckListAuthority(this.UserID, this.myid))
                        PageError("对不起,您没有查看该用户好友列表的权限", string.Empty);
                }
            }
            else
            {
                myid = UserID;
                ImgPortrait.Alt = UserName;
                ImgPortrait.Src = GetSmallHeadPic(UserPortrait, 1, myid);
            }
            BindData();
            DataBind();
        }
        private void DisStat(Dictionary<NetworkInfo, int> st)
        {
            if (st != null)
            {
                string strActive = string.Empty;
                foreach (KeyValuePair<NetworkInfo, int> kp in st)
                {
                    strActive += "<li";
                    // The match is an exact string comparison: for example, a=network&n=5 marks
                    // the network whose ID is 5 as current and sets bsel to false.
                    if (Request.QueryString["a"] == "network" && Request.QueryString["n"] == kp.Key.ID.ToString())
                    {
                        bsel = false;
                        strActive += " class=\"current\"";
                    }
                    // Network names are HTML-encoded and followed by the count from the dictionary
                    // value, for example "Name (3)"; each link keeps r so paging stays on the same
                    // owner's list.
                    strActive += "><a href=\"list.aspx?r=" + myid + "&a=network&n=" + kp.Key.ID + "\">" + HttpUtility.HtmlEncode(kp.Key.Name) + " (" + kp.Value + ")</a></li>";
                }
                UlStatNet.InnerHtml = strActive;
            }
        }
        /// <summary>
        /// 绑定好友列表
        /// </summary>
        protected void BindData()
        {
            int totalnum = 0, totalpages = 0;
            int index = 1;
            // Unlike the other pages, a missing Page value leaves index at 1 rather than 0.
            if (Request.QueryString["Page"] != null)
                index = System.Convert.ToInt32(Request.QueryString["Page"]);
            string actionurl = "list.aspx";
            IList<FriendInfo> list = null;
            Dictionary<NetworkInfo, int> st = null;
            // "a" is compared case-insensitively through ToLower, while "n" must parse as an
            // integer network id or int.Parse throws.
            if (Request.QueryString["a"] != null && Request.QueryString["a"].ToLower() == "network" && Request.QueryString["n"] != null)
            {
                list = frd.GetList(index, 20, out totalnum, out totalpages, this.myid, int.Parse(Request.QueryString["n"]), null, out st);
                actionurl += "?a=network&n=" + Request.QueryString["n"];
            }
            else if(Request.QueryString["a"] != null && Request.QueryString["a"].ToLower() == "search" && Request.QueryString["n"] != null)
            {
                schname = Request.QueryString["n"];
                list = frd.GetList(index, 20, out totalnum, out totalpages, this.myid, 0, schname, out st);
                // The search text is URL-encoded for the pager URL, so spaces and other special
                // characters survive into the next page's query string.
                actionurl += "?a=search&n=" + HttpUtility.UrlEncode(schname);
            }
            else
            {
                list = frd.GetList(index, 20, out totalnum, out totalpages, this.myid, 0, null, out st);
            }
            DisStat(st);
            RptData.DataSource = list;
            RptData.DataBind();
            LtrCount.Text = totalnum.ToString();
            // The pager is built only when there are more than 20 friends; otherwise the pager div
            // is hidden rather than left empty.
            if (totalnum > 20)
            {
                DivPage.InnerHtml = PageNavigator.Pagination(index, totalpages, actionurl);
            }
            else
            {
                DivPage.Visible = false;
            }
        }
        protected string ShowLastMiniBlog(object con, object tm)
        {
            if (con != null && con.ToString().Trim() != string.Empty)
            {
                // Stored content is HTML-decoded and then encoded, so entities render once; tm
                // must be a boxed DateTime or the cast throws.
                return HttpUtility.HtmlEncode(Input.HtmlDecode(con.ToString())) + " <span class=\"time\">" + Public.getTimeSpan((DateTime)tm) + "</span>";
            }
            else
            {
                return string.Empty;
            }
        }
    }
}
