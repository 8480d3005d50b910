/*
 * Builds a vote overview for the current user. Page_Load turns off caching, data-binds the page,
 * then fills three repeaters with friends' new votes, friends' joined votes and hot votes, passing
 * 15, 5 and 10 as the counts. getOption renders one vote's options either as plain text or as form
 * inputs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using VelmeRia.Web.UI.Page;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using VelmeRia.BLL.User;

namespace VelmeRia.Web.user.vote
{
    public partial class fnvote : UserPage
    {
        Vote v = new Vote();
        VoteOption vo = new VoteOption();
        protected void Page_Load(object sender, EventArgs e)
        {
            // 禁止其返回后退
            Response.CacheControl = "no-cache";
            // The page-level DataBind runs before the repeaters get their sources, so each
            // repeater is bound again on its own once its table is set.
            this.DataBind();
            getInfo();
        }
        protected void getInfo()
        {
            //获取朋友创建的新投票
            getfnvote();
            //获取朋友参与的新投票
            getfjoinvote();
            //热门投票
            gethotvote();        
        }
        //获取朋友创建的新投票
        protected void getfnvote()
        {
            DataTable dt = v.FriendNewVoteList(15, UserID);
            Rpt_fnvote.DataSource = dt;
            Rpt_fnvote.DataBind();
        }

        //获取朋友参与的新投票
        protected void getfjoinvote()
        {
            DataTable dt = v.FriendNewJoinVoteList(5, UserID);
            Rpt_fjoinvote.DataSource = dt;
            Rpt_fjoinvote.DataBind();
        }

        //热门投票
        protected void gethotvote()
        { 
            DataTable dt = v.HotVote(10);
            Rpt_hotvote.DataSource = dt;
            Rpt_hotvote.DataBind();
        }


        protected string getOption(object ID, object Mode)
        {
            bool IsVote = false;
            StringBuilder sb = new StringBuilder();
            List<VelmeRia.Model.VoteOptionInfo> list = vo.OptionList(Convert.ToInt32(ID), UserID, out IsVote);
            // When IsVote comes back true, the options are listed as encoded text with no inputs.
            if (IsVote)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    sb.Append(VelmeRia.Common.Input.HtmlEncode(list[i].OptionName) + "<br />");
                }
            }
            else
            {
                for (int i = 0; i < list.Count; i++)
                {
                    string strinput = "";
                    // Mode 1 gives radio buttons and any other value gives checkboxes. Each input
                    // is named Option_ plus the vote ID, so one vote's inputs share a name, and
                    // each posts its option ID.
                    if (Mode.ToString() == "1")
                    {
                        strinput = "<input name=\"Option_" + ID.ToString() + "\" type=\"radio\" value=\"" + list[i].ID + "\" /> ";
                        sb.Append(strinput + VelmeRia.Common.Input.HtmlEncode(list[i].OptionName) + "<br />");
                    }
                    else
                    {
                        strinput = "<input name=\"Option_" + ID.ToString() + "\" type=\"checkbox\" value=\"" + list[i].ID + "\" /> ";
                        sb.Append(strinput + VelmeRia.Common.Input.HtmlEncode(list[i].OptionName) + "<br />");
                    }
                }
            }
            return sb.ToString();
        }
    }

}
