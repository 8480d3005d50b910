/*
 * Lists letters received by the current user, twenty per page. LoadList runs the paged query
 * Inbox_aspx with @Receiver set to UserID, binds the rows to Rpt_Inbox and adds a navigator once
 * the total passes twenty. The other protected methods take raw row values as objects and format
 * them. The three-argument getHead also stores the other party's name in SenderName, which
 * getUserName returns, so for each row getHead must run before getUserName.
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
    public partial class Inbox : VelmeRia.Web.UI.Page.UserPage
    {
        #region Field Define...

        VelmeRia.BLL.User.User user = new VelmeRia.BLL.User.User();
        VelmeRia.Model.UserInfo userinfo = new VelmeRia.Model.UserInfo();

        VelmeRia.BLL.User.Photo photo = new VelmeRia.BLL.User.Photo();
        VelmeRia.Model.PhotoInfo photoinfo = new VelmeRia.Model.PhotoInfo();
        protected string SenderName = "";
        #endregion

        VelmeRia.BLL.User.Letter letter = new VelmeRia.BLL.User.Letter();

        #region Load Method...

        protected void Page_Load(object sender, EventArgs e)
        {
            LoadList();
        }

        protected void LoadList()
        {
            DivPage.Visible = false;

            int TotalFlag = 0;
            int PageCount = 0;
            int page = 0;
            // A missing Page gives 0, because Convert.ToInt32 maps a null string to 0; a
            // non-numeric value throws FormatException.
            page = Convert.ToInt32(Request.QueryString["Page"]);

            VelmeRia.Model.SqlConditionInfo ReceiverSqlCondition = new VelmeRia.Model.SqlConditionInfo("@Receiver", UserID, TypeCode.Int32);
            
            DataTable ListDT = VelmeRia.BLL.User.UtilPage.GetPage("Inbox_aspx", page, 20, out TotalFlag, out PageCount
                , ReceiverSqlCondition
);

            if (ListDT != null)
            {
                Rpt_Inbox.DataSource = ListDT;
                Rpt_Inbox.DataBind();
                ListDT.Clear();
                ListDT.Dispose();
            }

            // Exactly 20 letters fit on one page and show no navigator, while 21 bring it up.
            if (TotalFlag > 20)
            {
                DivPage.Visible = true;
                DivPage.InnerHtml = VelmeRia.Web.UI.Control.PageNavigator.Pagination(page, PageCount, "inbox.aspx");
            }

            span_Count.InnerHtml = TotalFlag.ToString();
        }


        /// <summary>
        /// Later checks override earlier ones: 'sel' by default, 'rpd' when isReplay is 1, and
        /// 'new' whenever getNewReCNT is above zero. So a replied letter with 2 new replies gets
        /// 'new'.
        /// </summary>
        protected string getClass(object isReplay, object ID)
        {
            string _sel = "sel";
            if (Convert.ToInt32(isReplay) == 1)
                _sel = "rpd";
            int reCNT = letter.getNewReCNT(Convert.ToInt32(ID), UserID);
            if (reCNT > 0)
                _sel = "new";

            return _sel;
        }

        /// <summary>
        /// The cast unboxes, so userid must hold an int; any other boxed type throws
        /// InvalidCastException.
        /// </summary>
        protected string getHead(object FilePath, object userid)
        {
            return this.GetSmallHeadPic(FilePath, 1,(int)userid);
        }

        protected string getContent(object LetterID)
        {
            VelmeRia.BLL.User.Letter LB = new VelmeRia.BLL.User.Letter();
            return HttpUtility.HtmlEncode(VelmeRia.Common.Input.HtmlDecode(LB.getNewReContent(Convert.ToInt32(LetterID), false, 0)));
        }

        protected string getTime(object time)
        {
            return VelmeRia.Common.Public.getTimeSpan(Convert.ToDateTime(time));
        }

        protected string getUserID(object Sender, object Receiver)
        {
            // Returns the party that is not the current user: the receiver when the user sent the
            // letter, otherwise the sender.
            if (Sender.ToString() == UserID.ToString()) return Receiver.ToString();
            else return Sender.ToString();
        }

        protected string getUserName(object UserName, object Sender, object Receiver)
        {
            if (Sender.ToString() == UserID.ToString()) return SenderName;
            else return UserName.ToString();
        }

        protected string getHead(object FilePath, object Sender, object Receiver)
        {
            // When the user is the sender, the receiver's portrait is looked up in place of
            // FilePath.
            if (Sender.ToString() == UserID.ToString())
            {
                userinfo = user.GetUserInfo(Convert.ToInt32(Receiver));
                photoinfo = photo.Info(userinfo.Portrait);
                SenderName = userinfo.Username;
                return this.GetSmallHeadPic(photoinfo.FilePath,1,Convert.ToInt32(Receiver));
            }
            else return this.GetSmallHeadPic(FilePath,1,Convert.ToInt32(Receiver));
        }
        #endregion


    }
}
