/*
 * Member page base class. OnInit reads the login cookie through ReadToken and checks it with
 * User.CheckLogin, and redirects to the login page with g=timeout when either check fails.
 * OnLoadComplete then applies the friends-only rule, using VisitedUserID and Enum_Privacy_Type,
 * which a derived page sets during its own load. UserName and UserPortrait read single values from
 * the login cookie. cookieToken fetches that cookie once per request and queues it on the
 * response, so edits reach the browser. The static SetCookie overloads build the cookie at login.
 */
namespace VelmeRia.Web.UI.Page
{
    using System;
    using System.Web;
    using VelmeRia.BLL.User;
    using VelmeRia.Common;
    using VelmeRia.Config;
    using VelmeRia.Model;

    /// <summary>
    /// 会员页基类: 须登录, 未登录转到登录页
    /// </summary>
    public class UserPage : BasePage
    {
        /// <summary>
        /// Login cookie cached for cookieToken; stays null until the property is first read or
        /// assigned on this page instance.
        /// </summary>
        private HttpCookie token;

        /// <summary>
        /// 被访问的会员ID (与 Enum_Privacy_Type 一起限制他人访问)
        /// </summary>
        public int VisitedUserID { private get; set; }

        /// <summary>
        /// 被访问会员内容的访问限制
        /// </summary>
        public EnumPrivacyType Enum_Privacy_Type { private get; set; }

        /// <summary>
        /// 未登录 (令牌无效, 或其中的密码已不符) 时转到登录页
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            // A null result or any login state other than OK redirects; Redirect with true ends
            // the request, so base.OnInit runs only for members who pass.
            string[] token = ReadToken(UserCookieName);
            if (token == null || new VelmeRia.BLL.User.User().CheckLogin(UserID, token[1]) != EnumLoginState.OK)
                Response.Redirect("/user/index.aspx?g=timeout", true);
            base.OnInit(e);
        }

        /// <summary>
        /// 页面设置了被访问会员且限好友访问时, 非好友看到提示页
        /// </summary>
        protected override void OnLoadComplete(EventArgs e)
        {
            // The check runs after load so the derived page has already set the visited member and
            // privacy type. VisitedUserID 0 means not set, a member viewing their own content
            // skips the check, and only OnlyFriend leads to the IsFriends lookup.
            if (VisitedUserID != 0 && VisitedUserID != UserID && Enum_Privacy_Type == EnumPrivacyType.OnlyFriend
                && !new Friend().IsFriends(VisitedUserID, UserID))
            {
                PageError("只有好友才能查看", "javascript:history.back();");
            }
            base.OnLoadComplete(e);
        }

        /// <summary>
        /// 当前会员昵称 (登录 Cookie 中)
        /// </summary>
        public string UserName
        {
            get
            {
                HttpCookie cookie = Request.Cookies[UserCookieName];
                // A missing cookie or missing username value gives an empty string; SetCookie
                // URL-encodes the name, so it is decoded here.
                return cookie == null || cookie["username"] == null ? "" : Input.URLDecode(cookie["username"]);
            }
        }

        /// <summary>
        /// 当前会员头像文件名 (登录 Cookie 中)
        /// </summary>
        public string UserPortrait
        {
            get
            {
                HttpCookie cookie = Request.Cookies[UserCookieName];
                // headpic is stored without encoding and returned as written.
                return cookie == null || cookie["headpic"] == null ? "" : cookie["headpic"];
            }
        }

        /// <summary>
        /// 登录 Cookie; 取用或赋值后即随本次响应写回, 改动其中的值 (headpic, username) 会带到浏览器
        /// </summary>
        public HttpCookie cookieToken
        {
            get
            {
                if (token == null)
                {
                    // With no cookie from the browser a new empty one with the same name is used,
                    // and Keep puts it on the response so later changes to its values are sent.
                    token = Request.Cookies[UserCookieName] ?? new HttpCookie(UserCookieName);
                    Keep(token);
                }
                return token;
            }
            set
            {
                // An assigned cookie replaces the cached one and is queued on the response in the
                // same way.
                token = value;
                Keep(token);
            }
        }

        /// <summary>
        /// Path "/" and the configured domain match what SetCookie writes; a cookie with another
        /// path or domain would be kept by the browser as a separate cookie.
        /// </summary>
        private void Keep(HttpCookie cookie)
        {
            cookie.Path = "/";
            if (!string.IsNullOrEmpty(UiConfig.CookieDomain))
                cookie.Domain = UiConfig.CookieDomain;
            Response.SetCookie(cookie);
        }

        /// <summary>
        /// 写入会员登录 Cookie (不自动登录)
        /// </summary>
        public static void SetCookie(int userId, string userName, string md5Password, string portraitPath)
        {
            // Same as the five-argument overload with autoLogin false, so the cookie lasts only
            // for the browser session.
            SetCookie(userId, userName, md5Password, portraitPath, false);
        }

        /// <summary>
        /// 写入会员登录 Cookie SnsUserToken: token (见 BasePage.MakeToken), headpic, username (URL 编码)
        /// </summary>
        /// <param name="userId">会员ID</param>
        /// <param name="userName">昵称</param>
        /// <param name="md5Password">密码MD5</param>
        /// <param name="portraitPath">头像文件名</param>
        /// <param name="autoLogin">自动登录: Cookie 保留一年, 否则关闭浏览器即失效</param>
        public static void SetCookie(int userId, string userName, string md5Password, string portraitPath, bool autoLogin)
        {
            HttpCookie cookie = new HttpCookie(UserCookieName);
            cookie["token"] = MakeToken(userId, md5Password);
            cookie["headpic"] = portraitPath;
            cookie["username"] = Input.URLEncode(userName);
            cookie.Path = "/";
            if (!string.IsNullOrEmpty(UiConfig.CookieDomain))
                cookie.Domain = UiConfig.CookieDomain;
            // Without Expires the cookie is a session cookie; autoLogin sets the expiry to one
            // year from the server's local time.
            if (autoLogin)
                cookie.Expires = DateTime.Now.AddYears(1);
            HttpContext.Current.Response.SetCookie(cookie);
        }
    }
}
