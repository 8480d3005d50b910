/*
 * Saves a shared link from values in the query string and shows the outcome. With postaction=add
 * and a postType, it builds a private URL share for the current user. The share goes to one friend
 * when postType is 0, or to no friend otherwise. It is saved unless the friend id is invalid, and
 * the page redirects back with result=1 or result=error. On that next load, result picks the
 * message shown in GetMessage.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using VelmeRia.BLL.User;
using VelmeRia.Common;
using VelmeRia.Model;
using VelmeRia.Web.Helper.Plugin;
using VelmeRia.Web.UI;
using VelmeRia.Web.UI.Page;

namespace VelmeRia.Web.user.share
{
    public partial class PostShareComment : UserPage
    {
        /// <summary>
        /// Gaction, Gurl and myID are refilled from the request and UserID on each load.
        /// </summary>
        public string Gaction = string.Empty;
        public string Gurl = string.Empty;
        public int myID;
        protected void Page_Load(object sender, EventArgs e)
        {
            string result;
            Gaction = Request.QueryString["action"];
            string s_action = Request.QueryString["postaction"];
            Gurl = Request.QueryString["url"];
            myID = UserID;
            result = Request.QueryString["result"];
            // result=1 and result=error set a message; other values leave GetMessage unchanged.
            if (result != null && result != string.Empty)
            {
                if (result == "1")
                {
                    GetMessage.InnerHtml = "恭喜！分享成功。";
                }
                else if (result == "error")
                {
                    GetMessage.InnerHtml = "找不到用户，或者用户错误。";
                }
            }
            if (s_action == "add")
            {
                string friendGrpudStr = Request.QueryString["FriendIDGroup"];
                string title = Request.QueryString["Title"];
                string passage = Request.QueryString["tcontent"];
                string postType = Request.QueryString["postType"];
                string shareurl = Request.QueryString["shareurl"];
                string Hid_UserIDStr = Request.QueryString["Hid_UserID"];
                // Nothing is saved without postType. shareurl is read with Length below, so an add
                // request with postType must also carry shareurl.
                if (postType != null && postType != string.Empty)
                {
                    ShareInfo shareinfo = new ShareInfo();
                    Share shareBLL = new Share();
                    shareinfo.UserID = UserID;
                    shareinfo.Title = title;
                    shareinfo.Description = passage;
                    if ((shareurl.Length < 7 || shareurl.Substring(0, 7) != "http://") && (shareurl.Length < 8 || shareurl.Substring(0, 8) != "https://"))
                    {
                        shareurl = "http://" + shareurl;
                    }
                    shareinfo.Url = shareurl;
                    shareinfo.ShareType = EnumShareType.Url;
                    shareinfo.CaseID = 0;
                    shareinfo.IsLock = EnumIsLock.UnLock;
                    shareinfo.PostTime = DateTime.Now;
                    shareinfo.PostIP = Public.GetClientIP();
                    shareinfo.Comments = 0;
                    shareinfo.Privacy = EnumPrivacy.Private;
                    string result1 = string.Empty;
                    // postType 0 needs Hid_UserID to be an integer, and that id becomes
                    // FriendIDGroup. Any other postType stores 0 and sets result 1.
                    if (postType == "0")
                    {
                        int _uID = 0;
                        if (Input.IsInteger(Hid_UserIDStr))
                        {
                            _uID = Convert.ToInt32(Hid_UserIDStr);
                            shareinfo.FriendIDGroup = _uID;
                            result1 = "1";
                        }
                        else
                        {
                            result1 = "error";
                        }
                    }
                    else
                    {
                        shareinfo.FriendIDGroup = 0;
                        result1 = "1";
                    }
                    if (result1 == "1")
                    {
                        shareBLL.Add(shareinfo);
                    }
                    // Redirecting after the save means a reload shows the result page rather than
                    // repeating the add; url is sent empty.
                    Response.Redirect("PostShareComment.aspx?action=newurl&url=&result=" + result1 + "");
                }
            }
        }
        /// <summary>
        /// Builds an img tag for the current user's head image, fixed at 48 by 48 pixels.
        /// </summary>
        public string GetUserHeadPic()
        {
            return "<img src=\"" + this.GetHeadImage(this.UserID) + "\" style=\"width:48px;height:48px;\" />";
        }
    }
}
