/*
 * Lists the letters the signed-in user has sent, twenty per page, and shows a one-time success
 * message after a send. Page_Load first calls LoadList, which filters the Outbox_aspx query by
 * @Sender, binds the repeater, and writes the total and the pager. It then calls IsAddSuc, which
 * reads the LetterIsScu cookie. The per-row helpers pick the other party of each letter. When the
 * current user is the receiver, getHead looks up the sender and stores the name in SenderName,
 * which getUserName returns. getHead therefore has to run before getUserName for the same row.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using VelmeRia.Web.UI;
using VelmeRia.Web.UI.Page;
using VelmeRia.Web.UI.Control;

using VelmeRia.BLL.User;
using VelmeRia.BLL;
using VelmeRia.Model;
using VelmeRia.Manage;
using VelmeRia.Common;

namespace VelmeRia.Web.user.Letter
{
    public class OutBox : UserPage
    {
        protected HtmlGenericControl pagetitle;
        protected HtmlForm form1;
        protected HtmlGenericControl span_Count;
        protected HtmlGenericControl div_Suc;
        protected Repeater Rpt_Outbox;
        protected HtmlGenericControl DivPage;

        /// <summary>
        /// These objects are shared across rows, and getHead overwrites userinfo and photoinfo on
        /// every call.
        /// </summary>
        User user = new User();
        UserInfo userinfo = new UserInfo();
        Photo photo = new Photo();
        PhotoInfo photoinfo = new PhotoInfo();
        protected string SenderName = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            LoadList();
            IsAddSuc();
        }
        /// <summary>
        /// Resetting the cookie value to an empty string stops the message from showing again on
        /// the next request.
        /// </summary>
        protected void IsAddSuc()
        {
            try
            {
                // When the cookie is absent, the indexer returns null and the Value access throws.
                // The empty catch swallows that, so the page still renders.
                if (Request.Cookies["LetterIsScu"].Value == "true")
                    ShowSuc("发送成功!",div_Suc);
                Response.Cookies["LetterIsScu"].Value = "";
            }
            catch (System.Exception)
            {
            }

        }
        protected void LoadList()
        {
            DivPage.Visible = false;
            int TotalCount, TotalPage;

            #region 取参数

            int __p = 0;
            __p = Convert.ToInt32(Request.QueryString["Page"]);

            #endregion

            #region 写sql条件
            SqlConditionInfo[] conditions = new SqlConditionInfo[] { 
                new  SqlConditionInfo("@Sender", UserID, System.TypeCode.Int32)
            };
            #endregion

            // A missing Page parameter becomes page 0 in this call.
            DataTable mydt = UtilPage.GetPage("Outbox_aspx", __p, 20, out TotalCount, out TotalPage, conditions);

            if (mydt != null)
            {
                Rpt_Outbox.DataSource = mydt;
                Rpt_Outbox.DataBind();

                mydt.Clear(); mydt.Dispose();
            }
            if (TotalCount > 20)
            {
                DivPage.InnerHtml = PageNavigator.Pagination(__p, TotalPage, "outbox.aspx");
                DivPage.Visible = true;
            }
            // The count is the total across all pages, not the number of rows on this page.
            span_Count.InnerHtml = TotalCount.ToString();
        }

        /// <summary>
        /// When the current user is the receiver, the avatar comes from the sender's portrait
        /// lookup. Otherwise the row's own FilePath is used, and Sender must be a boxed int for the
        /// cast.
        /// </summary>
        protected string getHead(object FilePath, object Sender, object Receiver)
        {
            if (Receiver.ToString() == UserID.ToString())
            {
                userinfo = user.GetUserInfo(Convert.ToInt32(Sender));
                photoinfo = photo.Info(userinfo.Portrait);
                SenderName = userinfo.Username;
                return GetSmallHeadPic(photoinfo.FilePath,1, userinfo.UserID);
            }
            else
                return GetSmallHeadPic(FilePath, 1,(int)Sender);
        }

        protected string getContent(object LetterID)
        {
            VelmeRia.BLL.User.Letter bll = new VelmeRia.BLL.User.Letter();
            // The stored content is decoded with Input.HtmlDecode and then HTML-encoded, so it is
            // output as literal text.
            return HttpUtility.HtmlEncode(Input.HtmlDecode(bll.getNewReContent(Convert.ToInt32(LetterID), true, UserID)));
        }

        /// <summary>
        /// Converts the row time to a relative span through Public.getTimeSpan.
        /// </summary>
        protected string getTime(object time)
        {
            return Public.getTimeSpan(Convert.ToDateTime(time));
        }

        /// <summary>
        /// Returns the id of the other party: the sender when the current user received the letter,
        /// otherwise the receiver.
        /// </summary>
        protected string getUserID(object Sender, object Receiver)
        {
            if (Receiver.ToString() == UserID.ToString())
                return Sender.ToString();
            else
                return Receiver.ToString(); 
        }

        /// <summary>
        /// For received letters, this returns the SenderName that getHead set for the same row.
        /// </summary>
        protected string getUserName(object UserName,object Sender, object Receiver)
        {
            if (Receiver.ToString() == UserID.ToString())
                return SenderName;
            else
                return UserName.ToString();

        }
    }
}
