/*
 * Lists hot votes 20 per page, plus per-row helpers that build HTML from a vote's fields. LoadList
 * fills the Repeater and the pager from the Page query value. For each vote, getOption first calls
 * getContent, then lists the option names OptionList returns when the user has voted, or input
 * controls otherwise, followed by the comment area. getContent also sets the shared btn field, so
 * btn matches a vote only right after that vote's getContent call.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using VelmeRia.BLL.User;
using VelmeRia.Model;
using VelmeRia.Common;
using VelmeRia.Config;
using VelmeRia.Web.UI.Page;

namespace VelmeRia.Web.user.vote
{
    public partial class hotvote : UserPage
    {
        private Vote v = new Vote();
        private VoteOption vo = new VoteOption();
        private ToVote tv = new ToVote();
        /// <summary>
        /// Cleared and then set by each getContent call; it holds a tovote button for that vote ID
        /// only when the user has no saved comment for it.
        /// </summary>
        protected string btn = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            Response.CacheControl = "no-cache";
            LoadList();
            DataBind();
        }

        protected void LoadList()
        {
            int TotalCount = 0;
            int TotalPage = 0;
            int Page = 0;
            // A missing Page value converts to 0, and that same number goes to both GetPage and
            // the pager.
            Page = Convert.ToInt32(Request.QueryString["Page"]);
            DataTable dt = UtilPage.GetPage("hotvote_aspx", Page, 20, out TotalCount, out TotalPage, null);
            Rpt_hotvote.DataSource = dt;
            Rpt_hotvote.DataBind();
            divPage.InnerHtml = VelmeRia.Web.UI.Control.PageNavigator.Pagination(Page, TotalPage, "hotvote.aspx");//分页
        }

        //简介
        protected string getIntro(object Intro)
        {
            string s = "";
            // Null or whitespace-only intros give an empty string rather than an empty div.
            if (Intro != null && Intro.ToString().Trim() != "")
                s = "<div>" + Input.HtmlEncode(Intro.ToString()) + "</div>";
            return s;
        }

        //投票说明
        protected string getContent(object ID)
        {
            this.btn = "";
            string r = "<textarea id=\"Comm_" + ID.ToString() + "\" cols=\"\" rows=\"\" onfocus=\"if(this.value=='说说你的看法吧...'){this.value='';}\" onblur=\"if(this.value==''){this.value='说说你的看法吧...';}\">说说你的看法吧...</textarea>";
            ToVoteInfo tvinfo = new ToVoteInfo();
            tvinfo = tv.Info(Convert.ToInt32(ID), this.UserID);
            // A saved comment replaces the textarea with the encoded text in quotes and leaves btn
            // empty; otherwise the placeholder textarea stays and btn gets the confirm button.
            if (tvinfo.Content != null && tvinfo.Content.Trim() != "")
            {
                r = "“" + Input.HtmlEncode(tvinfo.Content) + "”";
            }
            else
            {
                this.btn = "<input type=\"button\" value=\"确定\" class=\"butn1\" onclick=\"javascript:tovote(" + ID + ");\">";
            }

            return r;
        }

        protected string getOption(object ID, object Mode)
        {
            bool b = false;
            System.Text.StringBuilder str = new System.Text.StringBuilder();
            string cont = getContent(ID);
            System.Collections.Generic.List<VoteOptionInfo> vplist = vo.OptionList(Convert.ToInt32(ID), this.UserID, out b);

            if (b) //用户已经投过票
            {
                str.Append("我的选择：<br />");
                for (int i = 0; i < vplist.Count; i++)
                {
                    str.Append(Input.HtmlEncode(vplist[i].OptionName) + "<br />");
                }
            }
            else
            {
                // Relies on getContent's result: only the textarea version contains "textarea", so
                // inputs appear only for a user who has neither voted nor commented. A user who
                // commented but did not vote sees no options.
                if (cont.IndexOf("textarea") != -1)
                {
                    for (int i = 0; i < vplist.Count; i++)
                    {
                        string opt = "";
                        // Mode "1" gives radio buttons and any other value gives checkboxes; all
                        // share the name r[ID] and carry the option ID as their value. For
                        // example, vote 7 with three options gives three inputs named r[7].
                        if (Mode.ToString() == "1")//是单选
                        {
                            opt = "<input name=\"r[" + ID.ToString() + "]\" type=\"radio\" value=\"" + vplist[i].ID + "\" /> ";
                            str.Append(opt + Input.HtmlEncode(vplist[i].OptionName) + "<br />");
                        }
                        else
                        {
                            //是多选
                            opt = "<input name=\"r[" + ID.ToString() + "]\" type=\"checkbox\" value=\"" + vplist[i].ID + "\" /> ";
                            str.Append(opt + Input.HtmlEncode(vplist[i].OptionName) + "<br />");
                        }
                    }
                }
            }
            // The closing paragraph tag is added on every path, followed by the comment area from
            // getContent.
            str.Append("</p>");
            str.Append(cont);
            return str.ToString();
        }

    }
}
