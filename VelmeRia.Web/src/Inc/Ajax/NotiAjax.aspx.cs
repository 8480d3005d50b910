/*
 * Answers an AJAX request for the signed-in user with a small HTML list of pending items. These
 * are a warning icon when the avatar is still the default image, and links with counts of notices,
 * friend requests and group invitations. Each non-zero item adds one fragment, and the result is
 * written as a single ul element before the response ends.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using VelmeRia.Web.UI.Page;
using VelmeRia.Model;
using VelmeRia.BLL.User;

namespace VelmeRia.Web.Inc.Ajax
{
    public class NotiAjax : BasePage
    {
        protected HtmlTitle pagetitle;
        protected HtmlForm form1;
        protected int UserID;

        UserIndex UIndex = new UserIndex();

        protected void Page_Load(object sender, EventArgs e)
        {
            UserID = GetUserID();
            // A zero user ID ends the response before any query runs, so the caller gets an empty
            // body.
            if (UserID == 0)
                Response.End();

            string str = string.Empty;

            int constNotinfo = UIndex.NoticeInfo(UserID);

            bool flag = false;

            string headimgurl = GetHeadImage(UserID);
            // Only the file name after the last slash is compared, lowercased. For example,
            // "/pic/48/Default.JPG" yields "default.jpg" and matches. With no slash, LastIndexOf
            // gives -1, so the whole string is compared.
            if (headimgurl.Substring(headimgurl.LastIndexOf("/") + 1).ToLower() == "default.jpg")
            {
                str += "<a href=\"/user/Space/UserHeadPhoto.aspx\"><img src=\"/images/ico/warn.gif\" title=\"您未更新头像，赶快去更新头像！\" /></a>";
                flag = true;
            }
            if (constNotinfo > 0)
            {
                str += "<li><img src=\"/images/ico-noti.gif\" alt=\"通知\" /> <a href=\"/user/letter/notice.aspx\"><b style=\"color:Red;\">" + constNotinfo + "</b>个通知</a></li>";
                flag = true;
            }

            // The same call gives the friend-request count with 1 and the group-invitation count
            // with 3, as the links built from them show.
            int constFriendReq = UIndex.FriendRequest(UserID, 1);
            int constGroupReq = UIndex.FriendRequest(UserID, 3);
            if (constFriendReq > 0)
            {
                str += "<li>&nbsp; <img border=\"0\" src=\"/images/f_icon.gif\" /> <a href=\"/user/friend/frdconfirm.aspx\"><b>" + constFriendReq + "</b>个好友请求</a></li>";
                flag = true;
            }
            if (constGroupReq > 0)
            {
                str += "<li>&nbsp; <img border=\"0\" src=\"/images/group-icon.gif\" /> <a href=\"/user/group/groupreq.aspx\"><b>" + constGroupReq + "</b>个群组邀请</a></li>";
                flag = true;
            }
            // An empty li keeps the ul non-empty when nothing is pending.
            if (!flag)
            {
                str += "<li></li>";
            }

            Response.Write("<ul>" + str + "</ul>");
            Response.End();
        }
    }
}
