/*
 * Answers single-value text lookups about a user. The Type query value picks one of seven cases,
 * each of which reads the user number from UserID, writes one value and ends the response. Email
 * and Name return fields of the user record. Relation, Login and LetterCnt pass the numbers on to
 * the Friend, User and Letter business classes. HeadIMG and getNoti resolve the user's portrait
 * through GetHeadImage, which looks up the portrait photo record and passes its file path to
 * GetSmallHeadPic. GetSmallHeadPic prefixes the path with the directory configured for the
 * requested size and, when the result is still relative, with the configured portrait server.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using VelmeRia.BLL.User;
using VelmeRia.Model;

using VelmeRia.Common;
using VelmeRia.Config;

namespace VelmeRia.Web.passport
{
    public class hr : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Turns off caching so every lookup is answered fresh.
            Response.CacheControl = "no-cache";
            passpost();
        }

        /// <summary>

        /// Passpost

        /// </summary>

        protected void passpost()
        {
            string Type = Request.QueryString["Type"];

            string uid = Request.QueryString["UserID"];

            string headtype = Request.QueryString["HeadType"];

            string FriendID = Request.QueryString["FriendID"];

            string pass = Request.QueryString["pass"];

            User bll = new User();

            VelmeRia.Model.UserInfo userinfo = new VelmeRia.Model.UserInfo();

            // A Type that matches no case, including a missing one, writes nothing here. Every
            // matched case parses UserID with Convert.ToInt32, which gives 0 for a missing value
            // and throws FormatException for non-numbers.
            switch (Type)
            {
                #region 返回Email

                case "Email":

                    userinfo = bll.GetUserInfo(Convert.ToInt32(uid));

                    Response.Write(userinfo.Email);
                    // Each case ends the response right after its value, so the reply body is only
                    // that value.
                    Response.End();

                    break;
                #endregion

                #region 返回用户名

                case "Name":

                    userinfo = bll.GetUserInfo(Convert.ToInt32(uid));

                    Response.Write(userinfo.Username);
                    Response.End();

                    break;
                #endregion

                #region 返回用户头像

                case "HeadIMG":

                    // HeadType is the size key looked up in PicConfig.Portrait; getNoti always
                    // uses size 1.
                    Response.Write(GetHeadImage(Convert.ToInt32(uid), Convert.ToInt32(headtype)));
                    Response.End();

                    break;
                #endregion

                #region 返回好友关系

                case "Relation":

                    Friend bllFriend = new Friend();

                    Response.Write(bllFriend.GetRelation(Convert.ToInt32(uid), Convert.ToInt32(FriendID)));
                    Response.End();

                    break;
                #endregion

                #region 返回登陆成功与否

                case "Login":

                    // Writes the enum member name of the login state returned by CheckLogin for
                    // this user number and pass.
                    EnumLoginState State = bll.CheckLogin(Convert.ToInt32(uid), pass);

                    Response.Write(State.ToString());
                    Response.End();

                    break;
                #endregion

                #region 最新未读信息的数量

                case "LetterCnt":

                    Letter letter = new Letter();

                    Response.Write(letter.InBoxCount(Convert.ToInt32(uid)));
                    Response.End();

                    break;
                #endregion

                #region 隐藏开启先关切能

                case "getNoti":

                    Response.Write(getNoti(Convert.ToInt32(uid)));
                    Response.End();

                    break;
                #endregion
            }
        }

        #region 获取通知

        /// <summary>

        /// 获取通知

        /// </summary>

        /// <param name="UserID"></param>

        /// <returns></returns>

        protected string getNoti(int UserID)
        {
            // Builds an HTML list of pending items for the user: a warning when the portrait is
            // the default image, plus the counts of notices, friend requests and group
            // invitations. The links keep the literal text @SNSURL; this method does not replace
            // it.
            UserIndex bll = new UserIndex();

            string A = string.Empty;

            int c = bll.NoticeInfo(UserID);

            bool Flag = false;

            string txt = GetHeadImage(UserID, 1);

            // The default portrait is recognised by the text after the last slash, compared
            // without regard to case. For example, "/head/1/Default.JPG" yields "default.jpg" and
            // adds the warning link.
            if (txt.Substring(txt.LastIndexOf("/") + 1).ToLower() == "default.jpg")
            {
                A += "<a href=\"@SNSURL/user/Space/UserHeadPhoto.aspx\"><img src=\"/images/ico/warn.gif\" title=\"您未更新头像，赶快去更新头像！\" /></a>";
                Flag = true;
            }

            // Only positive counts add a list item; a count of 0 adds nothing.
            if (c > 0)
            {
                A += "<li><img src=\"/images/ico-noti.gif\" alt=\"通知\" /> <a href=\"@SNSURL/user/letter/notice.aspx\">" + "<b style-\"color:Red;\">" + c + "</b>" + "个通知</a></li>";

                Flag = true;
            }

            int FR = 0;

            int GR = 0;

            //获取请求添加好友个数 - 好友请求
            FR = bll.FriendRequest(UserID, 1);

            // The second argument picks the request kind: 1 is shown as friend requests and 3 as
            // group invitations.
            GR = bll.FriendRequest(UserID, 3);

            if (FR > 0)
            {
                A += "<li>&nbsp; <img border=\"0\" src=\"/images/f_icon.gif\" /> " +
                    "<a href=\"@SNSURL/user/friend/frdconfirm.aspx\"><b>" + FR + "</b>" + "个好友请求</a></li>";

                Flag = true;
            }

            if (GR > 0)
            {
                A += "<li>&nbsp; <img border=\"0\" src=\"/images/group-icon.gif\" /> " +
                     "<a href=\"@SNSURL/user/group/groupreq.aspx\"><b>" + GR + "</b>" + "个群组邀请</a></li>";

                Flag = true;
            }

            // When nothing was added, an empty item is written, so the result is never a bare
            // "<ul></ul>".
            if (!Flag)
            {
                A += "<li></li>";
            }

            return "<ul>" + A + "</ul>";
        }			

		
        #endregion

        /// <summary>
        /// 获取头像基础路径
        /// </summary>
        /// <param name="userid"></param>
        /// <param name="size"></param>
        /// <returns></returns>

        protected string GetHeadImage(int userid, int size)
        {
            // Resolves the path in three lookups: the user record, then the photo record named by
            // its Portrait field, then that photo's FilePath.
            User bll = new User();

            VelmeRia.Model.UserInfo info = bll.GetUserInfo(userid);

            VelmeRia.BLL.User.Photo bllPhoto = new Photo();

            VelmeRia.Model.PhotoInfo PhotoInfo = bllPhoto.Info(info.Portrait);

            return GetSmallHeadPic(PhotoInfo.FilePath, size);
        }

        /// <summary>
        /// 先尺寸再 文件名
        /// </summary>
        /// <param name="size"></param>
        /// <param name="orgHeadPicPath"></param>
        /// <returns></returns>
        public string GetSmallHeadPic(object orgHeadPicPath, int size)
        {
            // Null and DBNull.Value both fall back to "default.jpg". The recursive call ends after
            // one level, because that name is neither null nor blank.
            if (orgHeadPicPath == null || orgHeadPicPath == System.DBNull.Value)
                return GetSmallHeadPic("default.jpg", size);

            if (orgHeadPicPath.ToString().Trim() == "")
                return GetSmallHeadPic("default.jpg", size);

            string key = size.ToString();

            Dictionary<string, PicConfigInfo> d = PicConfig.Portrait;

            string pic = string.Empty;
            try
            {
                // A non-string value makes the cast throw. The empty catch leaves pic empty, so
                // the next check returns an empty string.
                pic = (string)orgHeadPicPath;
            }
            catch { }

            if (pic.Trim() == string.Empty)
                return string.Empty;

            // d[key] throws KeyNotFoundException when no directory is configured for this size.
            // The separator is added only when the directory lacks a trailing slash, so "head/48"
            // and "head/48/" both give "head/48/a.jpg" for "a.jpg".
            if (d[key].Directory.EndsWith("/"))
            {
                pic = d[key].Directory + pic;
            }
            else
            {
                pic = d[key].Directory + "/" + pic;
            }

            // A path that already begins with http or a slash is returned unchanged. Otherwise the
            // portrait server is prepended: a server value S gives "S/head/48/a.jpg", while "~" or
            // an empty value gives "/head/48/a.jpg".
            if (pic.StartsWith("http") || pic.StartsWith("/"))
            {
                return pic;
            }
            else
            {
                if (PicConfig.ProtraitServer != "~" && PicConfig.ProtraitServer != "")
                {
                    return PicConfig.ProtraitServer + "/" + pic;
                }
                else
                    return "/" + pic;
            }
        }
    }
}
