/*
 * Shows one letter thread to its sender or receiver and lets them reply. LoadList looks up the
 * topic by LetterID and pages the thread's letters twenty at a time through the LetterInfo_aspx
 * query. It then fills the title and the hidden receiver and letter ID fields, and calls Read for
 * the topic and the current user. Button1_Click builds a reply from those hidden fields and the
 * text box; when Reply returns 1 it runs LoadList again so the reply appears in the list.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using VelmeRia.Web.UI.Page;

namespace VelmeRia.Web.user.Letter
{
    public partial class LetterInfo : VelmeRia.Web.UI.Page.UserPage
    {
        #region Load Method...
        protected void Page_Load(object sender, EventArgs e)
        {
            Response.CacheControl = "no-cache";

            LoadList();
        }

        protected void LoadList()
        {
            DivPage.Visible = false;
            string idstr = Request.QueryString["LetterID"];

            int TotalFlag = 0;
            int PageCount = 0;
            int page = 0;
            int topicid = Convert.ToInt32(idstr);
            VelmeRia.Model.LetterInfo TopicLI = new VelmeRia.BLL.User.Letter().Info(topicid);
            // Anyone other than the topic's two parties, or a LetterID that matches no letter,
            // returns here before anything is bound, which leaves Hid_LetterID empty.
            if (TopicLI == null || (TopicLI.Sender != UserID && TopicLI.Receiver != UserID))
            {
                return;
            }
            // Page is read only after the access check, and a missing value becomes 0.
            page = Convert.ToInt32(Request.QueryString["Page"]);

            VelmeRia.Model.SqlConditionInfo TopicIDSqlCondition = new VelmeRia.Model.SqlConditionInfo("@TopicID", topicid, TypeCode.Int32);

            DataTable ListDT = VelmeRia.BLL.User.UtilPage.GetPage("LetterInfo_aspx", page, 20, out TotalFlag, out PageCount
                , TopicIDSqlCondition
);

            if (ListDT != null)
            {
                Rpt_LetterInfo.DataSource = ListDT;
                Rpt_LetterInfo.DataBind();
                ListDT.Clear();
                ListDT.Dispose();
            }

            if (TotalFlag > 20)
            {
                DivPage.Visible = true;
                DivPage.InnerHtml = VelmeRia.Web.UI.Control.PageNavigator.Pagination(page, PageCount, "LetterInfo.aspx");
            }

            VelmeRia.BLL.User.Letter LB = new VelmeRia.BLL.User.Letter();
            VelmeRia.Model.LetterInfo LI = new VelmeRia.Model.LetterInfo();

            LI = LB.Info(topicid);
            H_Title.InnerHtml = LI.Title;
            // The reply target is always the topic's sender, whichever party is viewing.
            Hid_Receiver.Value = LI.Sender.ToString();
            Hid_LetterID.Value = topicid.ToString();

            // Read runs on every load, including the reload after a reply.
            LB.Read(topicid, UserID);
        }


        protected string getHead(object FilePath, object userid)
        {
            return this.GetSmallHeadPic(FilePath, 1, (int)userid);
        }

        protected string getTime(object time)
        {
            return VelmeRia.Common.Public.getTimeSpan(Convert.ToDateTime(time));
        }

        protected string getContent(object Content, object Sender)
        {
            return HttpUtility.HtmlEncode(VelmeRia.Common.Input.HtmlDecode(Content.ToString()));
        }


        #endregion

        #region Events ...

        protected void Button1_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                bool flag = true;
                // Only the first failing check is shown, so a missing letter ID takes priority
                // over empty content.
                if (Hid_LetterID.Value.Trim() == "")
                {
                    flag = false;
                    ShowErr("参数传递错误", div_Error);
                }
                else if (Txt_Content.Text.Trim() == "")
                {
                    flag = false;
                    ShowErr("请填写内容", div_Error);
                }
                if (flag == true)
                {
                    VelmeRia.BLL.User.Letter LB = new VelmeRia.BLL.User.Letter();
                    VelmeRia.Model.LetterInfo LI = new VelmeRia.Model.LetterInfo();
                    LI.ID = 0;
                    LI.Sender = UserID;
                    LI.Receiver = Convert.ToInt32(Hid_Receiver.Value);
                    LI.Title = "";
                    LI.Content = Txt_Content.Text;
                    LI.PostTime = DateTime.Now;
                    LI.PostIP = VelmeRia.Common.Public.GetClientIP();
                    // TopicID, taken from the hidden field, ties the reply to the thread being
                    // viewed.
                    LI.TopicID = Convert.ToInt32(Hid_LetterID.Value);
                    LI.IsReply = false;
                    LI.LtType = 0;
                    LI.RelativeID = 0;
                    LI.IsRead = 0;
                    // Any return other than 1 shows no message and keeps the typed text.
                    if (LB.Reply(LI) == 1)
                    {
                        Response.Cookies["ReLetterIsScu"].Value = "true";
                        ShowSuc("回复成功!", div_Suc);

                        Txt_Content.Text = "";
                        // Reloading rebinds the thread with the new reply included and resets the
                        // navigator.
                        LoadList();
                    }
                }
            }
        }

        #endregion
    }
}
