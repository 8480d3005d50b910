/*
 * Runs on every request to record the visitor in the online-user store, with their address, the
 * current time and the requested URL. A non-empty token in the SnsUserToken cookie is decrypted,
 * and its first separated field becomes the user ID; otherwise the visitor is user 0 under the
 * guest name. The entry is updated when one already matches that ID and IP, and added otherwise.
 * Expired entries are purged afterwards.
 */
namespace VelmeRia.Web
{
    using System;
    using System.Web;
    using System.Web.Security;
    using System.Web.SessionState;
    using VelmeRia.BLL.User;
    using VelmeRia.Common;
    using VelmeRia.Config;
    using VelmeRia.Model;

    /// <summary>
    /// Global 的摘要说明
    /// </summary>
    public class Global : System.Web.HttpApplication
    {
        /// <summary>
        /// 应用程序启动
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        protected void Application_Start(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 应用程序结束时
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        protected void Application_End(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 当应用程序引发未经处理的错误时的相应。
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        protected void Application_Error(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 请求开始时
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        protected void Application_BeginRequest(object sender, EventArgs e)
        {
            OnlineUserInfo user = new OnlineUserInfo();
            OnlineUser onlineUser = new OnlineUser();
            HttpCookie cookie = Context.Request.Cookies["SnsUserToken"];
            bool _isLogin = true;
            // A missing cookie, a missing token subkey or an empty token all count as anonymous.
            // The null check on cookie comes first, so the subkey is never read from a null
            // cookie.
            if (cookie == null || cookie["token"] == null || cookie["token"] == "")
                _isLogin = false;
            // Both branches set LastIP, LastTime and LastURL the same way; only UserID and
            // UserName depend on the token.
            if (_isLogin)
            {
                string strToken = cookie["token"];
                string headpic = cookie["headpic"];
                string nickname = Input.URLDecode(cookie["username"]);
                // Decrypted with the configured user key and IV, then split on the configured
                // separator; only the first field is used.
                string token = DES.Decrypt(strToken, SecretConfig.UserKey, SecretConfig.UserIV);
                string[] arrValue = token.Split(SecretConfig.UserSeparator);
                user.LastIP = Request.UserHostAddress;
                user.LastTime = DateTime.Now;
                int intUserID;
                // TryParse leaves 0 for a non-numeric field such as "abc", so that visitor gets
                // the guest name, as in the anonymous branch.
                int.TryParse(arrValue[0], out intUserID);
                user.UserID = intUserID;
                user.UserName = intUserID == 0 ? "游客" : nickname;
                user.LastURL = Request.Url.ToString();
            }
            else
            {
                user.LastIP = Request.UserHostAddress;
                user.LastTime = DateTime.Now;
                user.UserID = 0;
                user.UserName = "游客";
                user.LastURL = Request.Url.ToString();
            }
            // Matching on ID plus IP gives guests, who all have ID 0, one entry per address.
            if (onlineUser.CheckOnline(user.UserID, user.LastIP))
            {
                onlineUser.Update(user);
            }
            else
            {
                onlineUser.Add(user);
            }
            onlineUser.DeleteExpires();
        }
    }
}
