/*
 * Lists the votes a user started and the votes they took part in, for the signed-in user or for
 * the user given by r. The t value picks the view: "a" pages started votes 20 at a time, "j" does
 * the same for joined votes, and anything else shows both short lists with their "more" links.
 * Page_Load calls getInfo and then DataBind on the page, so the repeater templates can call
 * getIntro, getContent and getOption for each row. getContent also sets the shared btn field, so
 * btn holds the button only for the row whose content was built last.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using VelmeRia.BLL.User;
using VelmeRia.Common;

using VelmeRia.Model;
using VelmeRia.Web.UI.Control;
using VelmeRia.Web.UI.Page;
using VelmeRia;



namespace VelmeRia.Web.user.vote
{
    public partial class votes : VelmeRia.Web.UI.Page.UserPage
    {
        /// <summary>
        /// Submit-button HTML from the latest getContent call; empty when that user has already
        /// commented on the vote.
        /// </summary>
        protected string btn = "";
        Vote v = new Vote();
        VoteOption vo = new VoteOption();
        ToVote tv = new ToVote();
        /// <summary>
        /// The user whose votes are listed; getInfo sets it to the signed-in user unless r names
        /// another.
        /// </summary>
        protected int userid = 0;
        /// <summary>
        /// Row count of the paged joined-vote query run in getmyjoinvote.
        /// </summary>
        protected int myjcnt = 0;

        protected void Page_Load(object sender, EventArgs e)
        {
            Response.CacheControl = "no-cache";
            getInfo();
            this.DataBind();
        }

        /// <summary>
        /// 获取基本信息
        /// </summary>
        protected void getInfo()
        {
            string ptype = Request.QueryString["t"];
            userid = UserID;
            string id = Request.QueryString["r"];
            username.Text = "我";
            // An r equal to the user's own ID keeps the own view; any other non-empty r switches
            // to that user and shows their username.
            if (id != null && id != "" && id != UserID.ToString())
            {
                userid = Convert.ToInt32(id);
                VelmeRia.BLL.User.User us = new VelmeRia.BLL.User.User();
                UserInfo info = new UserInfo();
                info = us.GetUserInfo(userid);
                username.Text = info.Username;
            }
            myaddCnt.Text = v.MyAddCnt(userid).ToString();
            // E.g. votes.aspx?t=j&r=5 shows only user 5's joined votes with a pager; no t shows
            // both short lists.
            switch (ptype)
            {
                //我发起的调查中的更多
                case "a":
                    myaddvote10.Visible = true;
                    divPage.Visible = true;
                    getmyaddvote(true);
                    break;
                //我参与的调查中的更多
                case "j":
                    myjoinvote10.Visible = true;
                    divPage1.Visible = true;
                    getmyjoinvote(true);
                    break;
                default:
                    myaddvote10.Visible = true;
                    myjoinvote10.Visible = true;
                    moreavote.Visible = true;
                    morejvote.Visible = true;
                    getmyaddvote(false);
                    getmyjoinvote(false);
                    break;
            }
        }
        /// <summary>
        /// 获取发起的投票
        /// </summary>
        protected void getmyaddvote(bool tf)
        {
                DataTable dt = null;
            // With tf the page number comes from Page and the pager links keep t=a and r, e.g.
            // votes.aspx?t=a&r=5; without tf MyAddVote is asked for 10 rows and no pager is built.
            if (tf)
            {
                int rowsCount, pageCount;

                int CurrentPage = 0;
                CurrentPage = Convert.ToInt32(Request.QueryString["Page"]);
                SqlConditionInfo skill = new SqlConditionInfo("@UserID", userid, TypeCode.Int32);
                dt = UtilPage.GetPage("myaddvote_aspx", CurrentPage, 20, out rowsCount, out pageCount, skill);
                divPage.InnerHtml = PageNavigator.Pagination(CurrentPage, pageCount, "votes.aspx?t=a&r=" + userid);
            }
            else
            {
                dt = v.MyAddVote(10, userid);
            }
            Rpt_myaddvote.DataSource = dt;
            Rpt_myaddvote.DataBind();
        }
		
        /// <summary>
        /// 获取参与的投票
        /// </summary>
        protected void getmyjoinvote(bool tf)
        {
            int rowsCount, pageCount;

            int CurrentPage = 0;
            CurrentPage = Convert.ToInt32(Request.QueryString["Page"]);
            SqlConditionInfo skill = new SqlConditionInfo("@UserID", userid, TypeCode.Int32);
            // The paged query runs in both views and myjcnt is taken from it; in the short view
            // the table that is bound is then replaced with MyJoinVote(10, userid).
            DataTable dt = UtilPage.GetPage("myjoinvote_aspx", CurrentPage, 20, out rowsCount, out pageCount, skill);
            myjcnt = dt.Rows.Count;
            if (tf)
                divPage1.InnerHtml = PageNavigator.Pagination(CurrentPage, pageCount, "votes.aspx?t=j&r=" + userid);
            else
                dt = v.MyJoinVote(10, userid);
            Rpt_myjoinvote.DataSource = dt;
            Rpt_myjoinvote.DataBind();
        }

        /// <summary>
        /// 生成简介
        /// </summary>
        protected string getIntro(object Intro)
        {
            // Returns "" for a null or blank intro, otherwise the HTML-encoded text wrapped in a
            // div.
            string info = "";
            if (Intro!=null && Intro.ToString().Trim()!="")
                info = "<div>" + Input.HtmlEncode(Intro.ToString())+"</div>";
            

            return info;
        }

        /// <summary>
        /// 生成内容
        /// </summary>
        protected string getContent(object ID)
        {
            // Reset first, so a row where the user has already commented doesn't show the previous
            // row's button.
            btn = "";
            // The default is a comment textarea whose prompt text is cleared on focus and restored
            // on blur when left empty.
            string info = "<p class=\"content\"><textarea id=\"Comm_" + ID +
                          "\" cols=\"\" rows=\"\" onfocus=\"if(this.value=='说说你的看法吧...'){this.value='';}\" onblur=\"if(this.value==''){this.value='说说你的看法吧...';}\">说说你的看法吧...</textarea></p>";
            ToVoteInfo tinfo = new ToVoteInfo();
            // tv.Info looks up this user's entry for the vote; non-empty Content replaces the
            // textarea with the encoded comment in quotes, and no button is made.
            tinfo = tv.Info(Convert.ToInt32(ID), UserID);
            if (tinfo.Content!=null && tinfo.Content.Trim()!="")
            {
                info = "<p class=\"content\">“" + Input.HtmlEncode(tinfo.Content) + "”</p>";
            }
            else
            {
                btn = "<input type=\"button\" value=\"确定\" class=\"butn1\" onclick=\"javascript:tovote("+ID+");\">";
            }
            return info;
        }
        /// <summary>
        /// 生成选项
        /// </summary>
        protected string getOption(object ID, object Mode)
        {
            bool isjoin = false;
            StringBuilder sb = new StringBuilder();
            // Built first because its result decides below, by whether it contains a textarea, if
            // inputs are drawn; the call also sets btn.
            string content = getContent(ID);
            sb.Append("<p>");
            List<VoteOptionInfo> list = vo.OptionList(Convert.ToInt32(ID),UserID,out isjoin);
            //判断用户是否已参与了投票
            if (isjoin)
            {
                // OptionList reports through isjoin whether the user has already voted; in that
                // case the list entries are shown as encoded names only.
                sb.Append("我的选择：<br />");
                for (int i = 0; i < list.Count; i++)
                {
                    sb.Append(Input.HtmlEncode(list[i].OptionName)  + "<br />");
                }
            }
            else
            {
                // Inputs are drawn only when no comment exists yet; Mode "1" gives radio buttons
                // and any other value checkboxes, all named Option_{ID} with the option ID as
                // value, e.g. vote 7, option 31 gives name Option_7 and value 31.
                if (content.IndexOf("textarea") != -1)
                {
                    for (int i = 0; i < list.Count; i++)
                    {
                        string type = "";
                        if (Mode.ToString() == "1")
                        {
                            type = "<input name=\"Option_" + ID + "\" type=\"radio\" value=\"" + list[i].ID + "\" /> ";
                            sb.Append(type + Input.HtmlEncode(list[i].OptionName) + "<br />");
                        }
                        else
                        {
                            type = "<input name=\"Option_" + ID + "\" type=\"checkbox\" value=\"" + list[i].ID + "\" /> ";
                            sb.Append(type + Input.HtmlEncode(list[i].OptionName) + "<br />");
                        }
                    }
                }
            }
            sb.Append("</p>");
            sb.Append(content);
            
            return sb.ToString();
        }
        /// <summary>
        /// 生成选项
        /// </summary>
        protected string getOption(object ID)
        {
            // Unlike the two-argument form, this one never draws inputs: it lists the user's
            // choices only when isjoin and always appends the comment block.
            bool isjoin = false;
            StringBuilder sb = new StringBuilder();
            List<VoteOptionInfo> list = vo.OptionList(Convert.ToInt32(ID), UserID, out isjoin);
            //判断用户是否已参与了投票
            if (isjoin)
            {
                sb.Append("我的选择：<br />");
                for (int i = 0; i < list.Count; i++)
                {
                    sb.Append(Input.HtmlEncode(list[i].OptionName) + "<br />");
                }
            }
            sb.Append(getContent(ID));
            return sb.ToString();
        }
    }
}
