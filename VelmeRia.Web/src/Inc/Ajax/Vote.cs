/*
 * Serves AJAX requests for a voting feature. start reads the query string, turns id into the vote
 * ID and dispatches on t to one handler. Each handler works through the business-layer classes for
 * the inherited UserID, and most then write an HTML fragment or a status-prefixed string before
 * ending the response. Votes and saved comments both go through ToVote records, not-interested
 * marks through DisVote, and threaded replies through VoteComm. Posting a reply re-renders the
 * whole reply list for its parent. Every request must carry a nonzero id, even the actions that
 * use only pid.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using System.Text;
using System.Collections.Generic;
using VelmeRia.Web.UI.Page;
using VelmeRia.BLL.User;
using VelmeRia.Model;
using VelmeRia.Common;

namespace VelmeRia.Web.Inc.Ajax
{
    public class Vote : UserPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Disables caching so each AJAX call reaches the server instead of getting back a
            // stored fragment.
            this.Response.CacheControl = "no-cache";
            start();
        }

        protected void start()
        {
            string type = Request.QueryString["t"];
            string id = Request.QueryString["id"];
            string option = Request.QueryString["option"];
            string comm = Request.QueryString["comm"];
            string pid = Request.QueryString["pid"];

            // Convert.ToInt32 returns 0 for a missing id, so a request without id ends here with
            // an empty body; a non-numeric id throws a FormatException instead.
            int voteid = Convert.ToInt32(id);
            if (voteid == 0)
                Response.End();

            // A missing or unknown t matches no case and produces an empty response.
            switch (type)
            {
                case "disvote":
                    DisVote(voteid);
                    break;
                case "tovote":
                    ToVote(voteid, comm, option);
                    break;
                case "getcomm":
                    GetComm(voteid);
                    break;
                case "savecomm":
                    SaveComm(voteid, comm);
                    break;
                case "replylist":
                    // pid is converted the same way, so a missing pid becomes 0, and ReplyList
                    // answers that with an empty body.
                    ReplyList(Convert.ToInt32(pid));
                    break;
                case "goreply":
                    VGoreply(Convert.ToInt32(pid), voteid, comm);
                    break;
                case "delreply":
                    // For this action the same nonzero id is handed to DelReply as a reply ID
                    // rather than a vote ID.
                    DelReply(Convert.ToInt32(id));
                    break;
                case "delvote":
                    DelVote(Convert.ToInt32(id));
                    break;
            }
        }

        protected void DelVote(int ID)
        {
            VelmeRia.BLL.User.Vote _vote = new VelmeRia.BLL.User.Vote();
            // The current UserID is passed along with the ID, and nothing is written to the
            // response, so the caller gets an empty body.
            _vote.Del(ID, UserID);
        }

        protected void DelReply(int ID)
        {
            VoteComm _com = new VoteComm();
            _com.Del(ID, UserID);
        }

        /// <summary>
        /// Stores a reply with ID 0 and the current time under parent PID. It then answers with the
        /// refreshed reply list for that parent, so the client can replace the whole list in one
        /// step.
        /// </summary>
        protected void VGoreply(int PID, int VoteID, string comm)
        {
            VoteComm _voteComm = new VoteComm();
            VoteCommInfo _info = new VoteCommInfo();

            _info.ID = 0;
            _info.PID = PID;
            _info.UserID = UserID;
            _info.VoteID = VoteID;
            _info.Content = comm;
            _info.AddTime = DateTime.Now;

            _voteComm.Add(_info);

            ReplyList(PID);
        }

        protected void ReplyList(int PID)
        {
            StringBuilder sb = new StringBuilder();

            if (PID == 0)
            {
                sb.Append("");
            }
            else
            {
                VoteComm _lists = new VoteComm();
                VelmeRia.BLL.User.User _user = new VelmeRia.BLL.User.User();
                List<VoteCommInfo> list = new List<VoteCommInfo>();
                list = _lists.List(PID);

                // Each reply's author is looked up separately. A reply by the current user gets a
                // span with id sapnreply_ plus the reply ID, and a delete link that asks for
                // confirmation before calling delvreply with that ID. Other replies get a plain
                // span, and reply text is HTML-encoded in both cases.
                for (int i = 0; i < list.Count; i++)
                {
                    UserInfo _userInfo = new UserInfo();
                    _userInfo = _user.GetUserInfo(list[i].UserID);

                    if (_userInfo.UserID == UserID)
                    {
                        sb.Append("<span id=\"sapnreply_" + list[i].ID + "\"><a href=\"/user/space/?r=" + _userInfo.UserID + "\">" + _userInfo.Username + "</a> " + Input.HtmlEncode(list[i].Content) + " " + Public.getTimeEXSpan(list[i].AddTime) + " <a href=\"javascript:void(0)\" onclick=\"javascript:Confirm(this,'确定删除此回复吗？','删除',function(){delvreply((" + list[i].ID + "))})\" title=\"删除此信息\">x</a><br /></span>");
                    }
                    else
                    {
                        sb.Append("<span><a href=\"/user/space/?r=" + _userInfo.UserID + "\">" + _userInfo.Username + "</a> " + Input.HtmlEncode(list[i].Content) + " " + Public.getTimeEXSpan(list[i].AddTime) + " <br /></span>");
                    }
                }
            }

            Response.Write(sb.ToString());
            Response.End();
        }

        protected void GetComm(int ID)
        {
            ToVote _to = new ToVote();
            ToVoteInfo _info = new ToVoteInfo();

            // Fetches the stored ToVote entry for this vote and the current user, and returns its
            // comment text HTML-encoded.
            _info = _to.Info(ID, UserID);
            Response.Write(Input.HtmlEncode(_info.Content));
            Response.End();
        }

        protected void SaveComm(int ID, string Comm)
        {
            ToVote _to = new ToVote();
            ToVoteInfo _info = new ToVoteInfo();

            // Saves the comment as a ToVote record with an empty OptionID, then echoes the encoded
            // text so the client can show it without another request.
            _info.ID = 0;
            _info.OptionID = "";
            _info.UserID = UserID;
            _info.VoteID = ID;
            _info.Content = Comm;

            _to.Add(_info);
            Response.Write(Input.HtmlEncode(Comm));
            Response.End();
        }

        protected void DisVote(int ID)
        {
            DisVote _td = new DisVote();
            VelmeRia.BLL.User.Vote _vote = new VelmeRia.BLL.User.Vote();
            DisVoteInfo _info = new DisVoteInfo();
            VoteInfo _voteInfo = new VoteInfo();

            // Records the user's not-interested mark first. It then loads the vote only to render
            // its title as a link to vote.aspx next to the not-interested note.
            _info.ID = 0;
            _info.UserID = UserID;
            _info.VoteID = ID;

            _td.Add(_info);

            _voteInfo = _vote.Info(ID);

            Response.Write("<p><a href=\"vote.aspx?r=" + ID + "\">" + Input.HtmlEncode(_voteInfo.Title) + "</a></p><p>不感兴趣。</p>");
            Response.End();
        }

        protected void ToVote(int ID, string Comm, string Option)
        {
            VelmeRia.BLL.User.Vote _vote = new VelmeRia.BLL.User.Vote();
            VoteInfo _info = new VoteInfo();
            bool StyleFlag = true;
            // StyleFlag ends false only when both the comment and the option are blank after
            // trimming; either one alone is enough for a vote to be stored.
            if (Comm.Trim() == "" && Option.Trim() == "")
            {
                StyleFlag = false;
            }

            _info = _vote.Info(ID);

            // The expiry check runs before the blank-parameter check, so an expired vote reports
            // expiry even for an empty request. Response.End stops the method here before anything
            // is stored.
            if (DateTime.Now > _info.EndTime)
            {
                Response.Write("0|<p>投票失败,此投票已过期</p>");   //'此投票过期 
                Response.End();
            }

            ToVote _to = new ToVote();
            ToVoteInfo _Pub = new ToVoteInfo();


            _Pub.ID = 0;
            _Pub.OptionID = Option;
            _Pub.UserID = UserID;
            _Pub.VoteID = ID;
            _Pub.Content = Comm;

            // The reply starts with 1| on success or 0| on failure, so the client can split on the
            // first bar to read the status ahead of the HTML.
            string stress = "";

            if (StyleFlag)
            {
                _to.Add(_Pub);
                stress = "1|<p><a href=\"vote.aspx?r=" + ID + "\">" + Input.HtmlEncode(_info.Title) + "</a></p><p>投票成功 。<a href=\"vote.aspx?r=" + ID + "\">点击查看结果</a></p>";
            }
            else
            {
                stress = "0|<p>投票失败,参数传递错误</p>";
            }
            Response.Write(stress);
            Response.End();
        }
    }
}
