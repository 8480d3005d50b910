/*
 * Composes a private message to another user. On first load the recipient comes from the UserID
 * query value and is shown as a link to their space, with the ID kept in a hidden field. On submit
 * the ID, title and content are checked, a letter record is saved with fixed defaults, and the
 * user is sent to the outbox.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using VelmeRia.BLL.User;
using VelmeRia.Model;
using VelmeRia.Common;
using VelmeRia.Web.UI.Page;

namespace VelmeRia.Web.user.Letter
{
    public partial class WriteLetter : UserPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Response.CacheControl = "no-cache";
            if (!Page.IsPostBack)
                getUserName();
        }
        //取得收件人用户名
        protected void getUserName()
        {
            // Without a UserID in the query string nothing is filled in, so the hidden field stays
            // empty and the submit check rejects the message.
            string ReceiverUserID = Request.QueryString["UserID"];
            if (ReceiverUserID != null && ReceiverUserID != "")
            {
                User UserInfoDB = new User();
                UserInfo Userdb = new UserInfo();
                Userdb = UserInfoDB.GetUserInfo(Convert.ToInt32(ReceiverUserID));
                span_Receiver.InnerHtml = "<a href=\"/user/space/?r=" + Userdb.UserID + "\">" + Userdb.Username + "</a>";
                Hid_UserID.Value = Userdb.UserID.ToString();
            }
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            if (Page.IsPostBack)
            {
                //检测
                Boolean Check = true;
                // Checks run in order and only the first failure is shown: first a missing
                // receiver, then an empty title or content after trimming.
                if (Hid_UserID.Value.Trim() == "")
                {
                    Check = false;
                    ShowErr("请输入用户名", div_Error);
                }
                else if (Txt_Title.Value.Trim() == "" || Txt_Content.Text.Trim() == "")
                {
                    Check = false;
                    ShowErr("请填写私信的标题或内容", div_Error);

                }
                else
                {
                    // The receiver ID is read from the raw posted form value, and Convert.ToInt32
                    // throws on non-numeric text.
                    int receiverid = Convert.ToInt32(Request.Form["Hid_UserID"]);
                    if (Check)
                    {
                        VelmeRia.BLL.User.Letter BLLLetter = new VelmeRia.BLL.User.Letter();
                        VelmeRia.Model.LetterInfo mLetter = new VelmeRia.Model.LetterInfo();
                        mLetter.ID = 0;
                        mLetter.Sender = this.UserID;
                        mLetter.Receiver = receiverid;
                        mLetter.Title = Txt_Title.Value;
                        mLetter.Content = Txt_Content.Text;
                        mLetter.PostTime = DateTime.Now;
                        mLetter.PostIP = Public.GetClientIP();
                        mLetter.TopicID = 0;//话题ID
                        mLetter.IsReply = false;
                        mLetter.LtType = 0;//0.公共 1最新评论和回复
                        mLetter.RelativeID = 0;
                        mLetter.IsRead = 0;

                        // A return of 1 from Add marks success through the LetterIsScu cookie; the
                        // redirect to the outbox follows whether or not Add succeeded.
                        if (BLLLetter.Add(mLetter) == 1)
                            Response.Cookies["LetterIsScu"].Value = "true";

                        Response.Redirect("outbox.aspx");
                    }
                }
            }
        }
    }
}
