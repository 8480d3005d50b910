/*
 * Creates a poll from the posted form. Button1_Click runs check, which copies up to OpNum posted
 * Option_n values into the option array and validates the options and the end time. When check
 * returns false, the poll is saved through Vote.Add and each non-blank option through
 * VoteOption.Add with the new poll's ID, then the user goes to votes.aspx. check returns true
 * after showing an error in div_Error.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using VelmeRia.Web.UI.Page;
using VelmeRia.Model;
using VelmeRia.BLL.User;

namespace VelmeRia.Web.user.vote
{
    public partial class voteadd : UserPage
    {
        /// <summary>
        /// Slot n holds Option_n for n from 1 to 20; slot 0 stays empty, and the save loop starts
        /// at 1.
        /// </summary>
        private string[] option = new string[21];
        protected void Page_Load(object sender, EventArgs e)
        {
            // no-cache keeps the browser from reusing a stored copy of the form.
            Response.CacheControl = "no-cache";
            this.DataBind();
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                // check returns true when input is invalid, so the empty branch leaves the page
                // showing the error.
                bool iRe = check();
                if (iRe)
                {
                    
                }
                else
                {
                    Vote bll = new Vote();
                    VoteInfo model = new VoteInfo();
                    VoteOption OP = new VoteOption();
                    model.ID = 0;

                    model.Title = this.Title.Text;
                    model.Intro = this.Intro.Text;
                    model.UserID = this.UserID;
                    model.AddTime = DateTime.Now;
                    model.Mode = Convert.ToInt32(Mode.Text);
                    // Without an end date the poll gets 3000-01-01 as its end time.
                    if (this.isEnd.Checked)
                        model.EndTime = Convert.ToDateTime(this.EndTime.Value);
                    else
                        model.EndTime = Convert.ToDateTime("3000-01-01");
                    model.JCnt = 0;
                    if (this.IsFriend.Checked)
                        model.IsFriend = 1;
                    else
                        model.IsFriend = 0;
                    // Vote.Add's return value is used as the poll ID for every option row.
                    int ret = bll.Add(model);
                    for (int i = 1; i < option.Length; i++)
                    {
                        // Blank or missing options are skipped, so a gap such as an empty Option_2
                        // does no harm.
                        if (option[i] != null && option[i].Trim() != "")
                        {
                            VoteOptionInfo voi = new VoteOptionInfo();
                            voi.ID = 0;
                            voi.OptionName = option[i];
                            voi.VoteID = ret;
                            voi.Cnt = 0;
                            OP.Add(voi);
                        }
                    }
                    Response.Redirect("votes.aspx?t=a");
                }
            }

        }
        protected bool check()
        {
            string num = Request.Form["OpNum"];
            int index = 0;
            // A missing OpNum converts to 0, so no option is read and the 'fill in options' error
            // shows.
            for (int i = 1; i <= Convert.ToInt32(num); i++)
            {
                string bValue = Request.Form["Option_" + i];
                if (bValue != null && bValue.Trim() != "")
                {
                    index++;
                }
                option[i] = bValue;

            }

            if (index == 0)
            {
                ShowErr("请填写投票选项", div_Error);

                return true;
            }

            if(this.isEnd.Checked)
            {
                if(this.EndTime.Value.Trim()=="")
                {
                    ShowErr("结束时间不能为空", div_Error);
                    return true;
                }
                DateTime eTime=DateTime.Now;
                try
                {
                    eTime=Convert.ToDateTime(this.EndTime.Value);
                }
                catch
                {
                    ShowErr("结束时间格式错误", div_Error);
                    return true;
                }
                // TimeSpan.Days truncates, so an end time earlier today gives Days 0 and passes.
                // Only one a full day or more in the past is rejected.
                TimeSpan t = eTime - DateTime.Now;
                if(t.Days<0)
                {
                    ShowErr("结束时间不能小于今天", div_Error);
                    return true;
                }
            }
            return false;
        }
    }
}
