/*
 * Renders one poll either as a voting form (t=v) or as a results view. getInfo loads the poll
 * named by r, fills the header and picks the panel to show. In results mode it also binds four
 * side lists, builds the percentage bars and gathers the caller's answers and comment. IsVote and
 * getdel run in both modes to set the vote button, the comment prompt and the owner's delete link.
 * The page template reads the many protected string fields through data-binding, so Page_Load
 * calls DataBind only after getInfo has filled them.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using System.Collections.Generic;

using VelmeRia.Common;
using VelmeRia.BLL.User;
using VelmeRia.Model;
using System.Text;

namespace VelmeRia.Web.user.vote
{
    public partial class vote : VelmeRia.Web.UI.Page.UserPage
    {
        protected string r = "";
        protected int userid = 0;
        protected string username = "";

        protected string option = "";
        protected int jcnt = 0;
        protected int vcnt = 0;

        protected string answer = "";
        protected string comm = "";
        protected string intro = "";

        /// <summary>
        /// This holds the vote-button HTML and stays empty unless ToVote.IsVote returns false.
        /// </summary>
        protected string voteharf = "";

        /// <summary>
        /// This is the default prompt, which IsVote replaces with the caller's stored comment when
        /// one exists.
        /// </summary>
        protected string mycomm = "说说你的看法吧...";

        /// <summary>
        /// This is the id of the caller's vote record, set only when that record has a non-blank
        /// comment, and 0 otherwise.
        /// </summary>
        protected int pid = 0;
        /// <summary>
        /// This holds the reply count in parentheses, for example "(3)", and stays empty when there
        /// are no replies.
        /// </summary>
        protected string rcnt = "";

        protected string tempreplycnt = "";

        protected string del = "";

        /// <summary>
        /// These business objects are shared by the helpers below, and getInfo replaces voteinfo
        /// with the loaded poll.
        /// </summary>
        private Vote v = new Vote();
        private VoteInfo voteinfo = new VoteInfo();
        private VoteOption vo = new VoteOption();

        protected void Page_Load(object sender, EventArgs e)
        {
            Response.CacheControl = "no-cache";

            getInfo();

            // Binding must follow getInfo, or the template would read the empty field defaults.
            this.DataBind();
        }

        /// <summary>
        /// 获取投票详细信息
        /// </summary>
        protected void getInfo()
        {
            r = Request.QueryString["r"];
            string t = Request.QueryString["t"];

            // A missing r converts to 0, and an ID of 0 on the returned info is treated as an
            // unknown poll.
            voteinfo = v.Info(Convert.ToInt32(r));
            if (voteinfo.ID == 0) PageError("参数传递错误", "");

            Title.Text = Input.HtmlEncode(Input.HtmlDecode(voteinfo.Title));
            AddTime.Text = voteinfo.AddTime.ToString("yyyy-MM-dd hh:mm");
            jcnt = voteinfo.JCnt;
            vcnt = voteinfo.VCnt;
            userid = voteinfo.UserID;
            intro = "<p>" + Input.HtmlEncode(voteinfo.Intro) + "</p>";

            VelmeRia.BLL.User.User u = new VelmeRia.BLL.User.User();
            UserInfo ui = new UserInfo();
            ui = u.GetUserInfo(userid);
            username = ui.Username;

            // Only t=v selects the voting form. Any other value, or none, shows the results view.
            if (t == "v")
            {
                govote.Visible = true;

                option = getOption(voteinfo.ID, voteinfo.Mode);
            }
            else
            {
                result.Visible = true;
                lefter.Visible = true;
                righter.Visible = true;

                VoteComm vc = new VoteComm();
                ToVote tv2 = new ToVote();
                ToVoteInfo tvi2 = new ToVoteInfo();
                // This fetches the caller's own record on this poll. An ID above 0 means one
                // exists, so the my-vote panel is shown.
                tvi2 = tv2.Info(voteinfo.ID, UserID);
                if (tvi2.ID > 0)
                {
                    myvoteinfo.Visible = true;
                    if (tvi2.Content != null && tvi2.Content.Trim() != "")
                    {
                        pid = tvi2.ID;
                        int replycnt = vc.ReplyCnt(pid);
                        if (replycnt > 0) rcnt = "(" + replycnt + ")";
                    }
                }
                getfjoinvote();
                getuservote();
                getfriendvote(voteinfo.ID);
                getothervote(voteinfo.ID);

                // The one-argument overload draws the result bars, while the two-argument one
                // builds the inputs.
                option = getOption(voteinfo.ID);
                answer = getAnswer(voteinfo.ID, UserID);
                comm = getComm(voteinfo.ID, UserID);
            }



            IsVote(voteinfo.ID);
            getdel(voteinfo.ID);
        }

        protected void getdel(int VoteID)
        {
            // Only the poll's creator sees the delete link, and delvote receives both the poll id
            // and the user id.
            if (userid == UserID)
            {
                del = " | <a href=\"javascript:void(0);\" onclick=\"javascript:Confirm(this,'确定删除此投票吗？','删除',function(){delvote(" + VoteID + "," + UserID + ")})\">删除</a>";
            }
        }

        /// <summary>
        /// 获取回复数
        /// </summary>
        /// <param name="VoteID">投票ID</param>
        /// <param name="UID">用户ID</param>
        protected string getReplyCnt(object VoteID, object UID, object PID)
        {
            // The shared field is cleared on every call, so a row with no replies never shows an
            // earlier row's count.
            tempreplycnt = "";
            VoteComm vc = new VoteComm();
            ToVote tv2 = new ToVote();
            ToVoteInfo tvi2 = new ToVoteInfo();
            tvi2 = tv2.Info(Convert.ToInt32(VoteID), Convert.ToInt32(UID));
            // Replies under PID are counted only when the (VoteID, UID) record carries a non-blank
            // comment.
            if (tvi2.Content != null && tvi2.Content.Trim() != "")
            {
                int replycnt = vc.ReplyCnt(Convert.ToInt32(PID));
                if (replycnt > 0) tempreplycnt = "(" + replycnt + ")";
            }
            return tempreplycnt;
        }

        /// <summary>
        /// 检查投票状态
        /// </summary>
        protected void IsVote(int ID)
        {
            ToVote tv = new ToVote();
            ToVoteInfo tvi = new ToVoteInfo();
            // When IsVote returns false, the button links back here with t=v, and the comment
            // already stored for this user replaces the prompt.
            if (tv.IsVote(UserID, ID) == false)
            {
                voteharf = "<div class=\"judgeinfo2\"><a href=\"vote.aspx?r=" + ID + "&t=v\" class=\"votebtn\">我要投票</a></div>";

                tvi = tv.Info(ID, UserID);
                if (tvi.Content != null && tvi.Content.Trim() != "") mycomm = Input.HtmlEncode(tvi.Content);
            }
        }

        /// <summary>
        /// 朋友们的新投票
        /// </summary>
        protected void getfjoinvote()
        {
            DataTable dt = v.FriendNewJoinVoteList(5, UserID);

            Rpt_fjoinvote.DataSource = dt;
            Rpt_fjoinvote.DataBind();
        }

        /// <summary>
        /// 与ta相关的投票
        /// </summary>
        protected void getuservote()
        {
            // This lists polls by the poll's creator (userid) and also passes the current poll id
            // from r.
            DataTable dt = v.MyAddVote(5, userid, Convert.ToInt32(r));

            Rpt_uservote.DataSource = dt;
            Rpt_uservote.DataBind();
        }

        /// <summary>
        /// 与我相关的投票
        /// </summary>
        /// <param name="ID">当前投票的ID</param>
        protected void getfriendvote(int ID)
        {
            DataTable dt = v.FriendVote(UserID, ID);

            Rpt_friendvote.DataSource = dt;
            Rpt_friendvote.DataBind();
        }

        /// <summary>
        /// 其他人的投票
        /// </summary>
        /// <param name="ID">当前投票的ID</param>
        protected void getothervote(int ID)
        {
            DataTable dt = v.OtherVote(UserID, ID);

            Rpt_otherdvote.DataSource = dt;
            Rpt_otherdvote.DataBind();
        }

        /// <summary>
        /// 获取该投票的答案
        /// </summary>
        protected string getAnswer(int ID, int UID)
        {
            bool b = false;
            StringBuilder s = new StringBuilder();
            // When b comes back true, pl is treated as UID's chosen options, as in getOption. A
            // false b or an empty list gives an empty string.
            List<VoteOptionInfo> pl = vo.OptionList(ID, UID, out b);
            if (b)
            {
                if (pl.Count > 0)
                {
                    for (int i = 0; i < pl.Count; i++)
                    {
                        s.Append(Input.HtmlEncode(pl[i].OptionName) + "<br />");
                    }
                    return "<p class=\"ansjudgeinfo\">答案：<br /><span class=\"green\">" + s.ToString() + "</span></p>";
                }
            }
            return "";
        }

        /// <summary>
        /// 获取该投票的评论
        /// </summary>
        protected string getComm(int ID, int UID)
        {
            ToVote tv = new ToVote();
            ToVoteInfo tvi = new ToVoteInfo();
            tvi = tv.Info(ID, UID);
            // The text is wrapped in Chinese quotation marks even when Content is empty.
            return "“" + Input.HtmlEncode(tvi.Content) + "”";
        }

        /// <summary>
        /// 取选项
        /// </summary>
        protected string getOption(int ID, int Mode)
        {
            bool b = false;
            StringBuilder s = new StringBuilder();
            // This is the same lookup as getAnswer but for the viewer. A true b lists the viewer's
            // choices, and otherwise pl holds the options to render as inputs.
            List<VoteOptionInfo> pl = vo.OptionList(ID, UserID, out b);
            if (b)
            {
                s.Append("我的选择：<br />");
                for (int i = 0; i < pl.Count; i++)
                {
                    s.Append(Input.HtmlEncode(pl[i].OptionName) + "<br />");
                }
            }
            else
            {
                for (int i = 0; i < pl.Count; i++)
                {
                    string tempStr = "";
                    // Mode 1 gives radio buttons and any other mode gives checkboxes. Every input
                    // shares the name Option_ plus the poll id, and each value is an option id.
                    if (Mode == 1)
                    {
                        tempStr = "<input name=\"Option_" + ID.ToString() + "\" type=\"radio\" value=\"" + pl[i].ID + "\" /> ";
                        s.Append(tempStr + Input.HtmlEncode(pl[i].OptionName) + "<br />");
                    }
                    else
                    {
                        tempStr = "<input name=\"Option_" + ID.ToString() + "\" type=\"checkbox\" value=\"" + pl[i].ID + "\" /> ";
                        s.Append(tempStr + Input.HtmlEncode(pl[i].OptionName) + "<br />");
                    }
                }
            }
            return s.ToString();
        }

        /// <summary>
        /// 取选项
        /// </summary>
        protected string getOption(int ID)
        {
            StringBuilder s = new StringBuilder();
            List<VoteOptionInfo> pl = vo.OptionList(ID);
            for (int i = 0; i < pl.Count; i++)
            {
                float rate = 0;
                // This gives the option's share of vcnt as a percentage, for example Cnt 3 of vcnt
                // 12 gives 25. A vcnt of 0 leaves every rate at 0.
                if (vcnt != 0) rate = ((float)pl[i].Cnt / vcnt) * 100;

                s.Append("<div class=\"voteinfo\">");
                s.Append(Input.HtmlEncode(Input.HtmlDecode(pl[i].OptionName)) + "</div>");

                s.Append("<div class=\"voteplan\">");
                // The unrounded float sets the bar width, for example 33.33333%.
                s.Append("<div class=\"plan\" style=\"width: " + rate + "%;\">");
                s.Append("</div>");
                s.Append("</div>");
                s.Append("<div class=\"number\">");
                // Convert.ToInt32 rounds the shown figure to the nearest whole number, so 33.33333
                // shows as 33.
                s.Append((Convert.ToInt32(rate)) + "% " + pl[i].Cnt + "人</div>");

                s.Append("<div class=\"myclear\">");
                s.Append("</div>");

            }
            return s.ToString();
        }

    }
}
