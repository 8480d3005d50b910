/*
 * Lists the current user's votes twenty per page, binding the page of rows to a repeater and
 * writing pager links into divPage. getIntro and getOption build per-row HTML fragments from a
 * vote's intro text, ID and mode. Text read from storage is decoded and then HTML-encoded again,
 * so any markup in it is shown as plain text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using VelmeRia.Web.UI.Page;
using VelmeRia.BLL.User;
using VelmeRia.Model;
using VelmeRia.Web.UI.Control;
using System.Text;
using System.Web;
using VelmeRia.Common;

namespace VelmeRia.Web.user.vote
{
    public class newvote : UserPage
    {  
        protected HtmlGenericControl pagetitle;
        protected HtmlForm form1;
        protected Repeater Rpt_newvote;
        protected HtmlGenericControl divPage;

        private Vote v = new Vote();
        private VoteOption vo = new VoteOption();

        protected void Page_Load(object sender, EventArgs e)
        {
              Response.CacheControl = "no-cache";

            //绑定
            DataBind();

            //加载数据列表
            LoadList();
        }

         /// <summary>
        /// 加载数据列表
        /// </summary>
        protected void LoadList()
        {
            int Counts = 0;
            int PageCount = 0;
            int CurrentPage = 0;

            // A missing Page parameter converts to 0, and non-numeric text throws FormatException.
            CurrentPage = Convert.ToInt32(Request.QueryString["Page"]);

            SqlConditionInfo UserID = new SqlConditionInfo("@UserID", base.UserID, TypeCode.Int32);
            // GetPage fills Counts and PageCount through its out parameters, and PageCount then
            // sizes the pager below.
            DataTable dt = VelmeRia.BLL.User.UtilPage.GetPage("newvote_aspx", CurrentPage, 20, out Counts, out PageCount, UserID);

            //获取所有数据列表信息
            Rpt_newvote.DataSource = dt;
            Rpt_newvote.DataBind();

            //分页
            divPage.InnerHtml = PageNavigator.Pagination(CurrentPage, PageCount, "newvote.aspx");
        }

        protected string getIntro(object Intro)
        {
            string strIntro = "";
            // Null or whitespace-only intros return an empty string, so no empty div is emitted.
            if (Intro != null && Intro.ToString().Trim() != "")
                strIntro = "<div>" + HttpUtility.HtmlEncode(Input.HtmlDecode(Intro.ToString())) + "</div>";
            return strIntro;
        }

        protected string getOption(object ID, object Mode)
        {
            bool IsVote = false;
            StringBuilder sb = new StringBuilder();
            List<VoteOptionInfo> voList = vo.OptionList(Convert.ToInt32(ID), UserID, out IsVote);
            // At most the first two options are rendered as a preview; for example, five options
            // give two inputs plus the ellipsis line.
            for (int i = 0; i < voList.Count && i < 2; i++)
            {
                string str = "";
                // Mode "1" renders radio buttons and any other mode renders checkboxes; every
                // input is disabled and shares the name r[ID].
                if (Mode.ToString() == "1")
                {
                    str = "<input name=\"r[" + ID.ToString() + "]\" type=\"radio\" value=\"" + voList[i].ID + "\" disabled /> ";
                    sb.Append(str + HttpUtility.HtmlEncode(Input.HtmlDecode(voList[i].OptionName)) + "<br />");
                }
                else
                {
                    str = "<input name=\"r[" + ID.ToString() + "]\" type=\"checkbox\" value=\"" + voList[i].ID + "\" disabled /> ";
                    sb.Append(str + HttpUtility.HtmlEncode(Input.HtmlDecode(voList[i].OptionName)) + "<br />");
                }
            }

            // The ellipsis is appended even when the vote has two or fewer options.
            sb.Append("......<br />");

            return sb.ToString();
        }
    }
}
