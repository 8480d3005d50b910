/*
 * Shows the message exchange between users r1 and r2, saving a posted message first when one
 * arrives. It orders the pair so that the current user, when in it, is uid1. It checks the
 * viewer's right to see another user's board, sets names and portrait, and hides the post form
 * from outsiders. BindData then pages the messages matching receiver uid1 and sender uid2.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using VelmeRia.BLL.User;
using VelmeRia.Common;
using VelmeRia.Model;


namespace VelmeRia.Web.user.leaveword
{
    public partial class dialog : VelmeRia.Web.UI.Page.UserPage
    {
        /// <summary>
        /// Keeps the first-person label when uid1 is the current user.
        /// </summary>
        protected string uname1 = "我";
        protected string uname2 = "";
        protected int uid1;
        protected int uid2;
        protected void Page_Load(object sender, EventArgs e)
        {

            string Content;
            int OwnerID;
            // A message is saved only for Action LeaveWord with both fields posted. The owner must
            // be the poster or pass CheckAuthority. Saving comes before BindData, so the new
            // message shows in this response.
            if (Request.Form["Action"] == "LeaveWord" && Request.Form["TxtBody"] != null && Request.Form["opposing"] != null)
            {
                Content = Request.Form["TxtBody"];
                OwnerID = int.Parse(Request.Form["opposing"]);
                if (OwnerID == UserID || new VelmeRia.BLL.User.LeaveWord().CheckAuthority(UserID, OwnerID))
                    SaveWord(OwnerID, Content);
            }



            if (Request.QueryString["r1"] == null || Request.QueryString["r2"] == null)
            {
                this.PageError("参数错误", "");
            }

            uid1 = int.Parse(Request.QueryString["r1"]);
            uid2 = int.Parse(Request.QueryString["r2"]);
            // For example, r1=5 and r2=7 viewed by user 7 become uid1=7 and uid2=5.
            if (uid2 == UserID)
            {
                uid2 = uid1;
                uid1 = UserID;
            }
            if (uid1 != UserID)
            {
                LeaveWord theWord = new LeaveWord();
                if (!theWord.CheckAuthority(UserID, uid1))
                    this.PageError("对不起,您没有查看该用户留言板的权限", string.Empty);
                User us = new User();
                UserInfo info1 = us.GetUserInfo(uid1);
                uname1 = info1.Username;
            }
            else
            {
                // This shows the current user's portrait. It is overwritten below whenever uid2 is
                // someone else, so the image shows the other party.
                ImgPortrait.Src = GetSmallHeadPic(UserPortrait, 1, UserID);
                ImgPortrait.Alt = UserName;
            }
            if (uid2 != UserID)
            {
                User us = new User();
                UserInfo info2 = us.GetUserInfo(uid2);
                uname2 = info2.Username;
                ImgPortrait.Src = GetSmallHeadPic(info2.PortraitDir, 1, info2.UserID);
                ImgPortrait.Alt = uname2;
            }

            // Viewers outside the pair can read but get no post form.
            if (uid1 != UserID && uid2 != UserID)
            {
                DivPost.Visible = false;
            }

            LtrCaption.Text = uname1 + "和" + uname2;

            BindData();
            DataBind();
        }

        protected void BindData()
        {
            int TotalNum, Totalpage;
            int Page = 1;
            if (Request.QueryString["Page"] != null) Page = Convert.ToInt32(Request.QueryString["Page"]);
            SqlConditionInfo[] condition = new SqlConditionInfo[2];
            // Receiver is uid1 and Sender is uid2, after the swap in Page_Load.
            condition[0] = new SqlConditionInfo("@Receiver", uid1, TypeCode.Int32);
            condition[1] = new SqlConditionInfo("@Sender", uid2, TypeCode.Int32);
            System.Data.DataTable dt = BLL.User.UtilPage.GetPage("leaveword_dialog", Page, 20, out TotalNum, out Totalpage, condition);
            RptData.DataSource = dt;
            RptData.DataBind();
            LtrNum.Text = TotalNum.ToString();
            // Pager links carry the ordered uid1 and uid2, so later pages keep the same pair.
            if (TotalNum > 20)
                DivPage.InnerHtml = VelmeRia.Web.UI.Control.PageNavigator.Pagination(Page, Totalpage, "dialog.aspx?r1=" + uid1 + "&r2=" + uid2);
            else
                this.DivPage.Visible = false;
        }

        /// <summary>
        /// Offers delete when the message owner is the current user or the current user is uid1.
        /// The cast throws if ownerid is not a boxed Int32.
        /// </summary>
        protected string ShowDel(Object nid, Object ownerid)//回复与删除
        {
            if ((Int32)ownerid == UserID) return "<span class=\"delete\"><a class=\"delete w-del\" href=\"javascript:del(" + nid + ");\">删除</a></span>";
            else if (uid1 == UserID) return "<span class=\"delete\"><a class=\"delete w-del\" href=\"javascript:del(" + nid + ");\">删除</a></span>";
            else return string.Empty;
        }

        protected void SaveWord(int ownerId, string content)
        {
            // Every occurrence of the matched keyword string returned by CheckKey is replaced with
            // "***".
            string keyWords = Public.CheckKey(content, true);
            if (keyWords != "")
            {
                content = content.Replace(keyWords, "***");
            }
            LeaveWord l = new LeaveWord();
            // Passes 0 as the first argument, with the current user as sender and ownerId as board
            // owner.
            l.Edit(0, UserID, ownerId, content);
        }

    }
}
