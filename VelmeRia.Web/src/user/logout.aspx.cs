/*
 * Logs the current user out by emptying the SnsUserToken cookie and, when the PDOAction
 * integration is enabled, passing the user's email to its Logout. Both steps happen only when the
 * request carries that cookie.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using VelmeRia.Web.UI.Page;
using VelmeRia.BLL.User;
using VelmeRia.API.Interface;
using VelmeRia.Model;
using System.Security.Cryptography;

namespace VelmeRia.Web.user
{
    public partial class logout:BasePage
    {
        protected int UserID = 0;
        protected void Page_Load(object sender, EventArgs e)
        {
            UserID = BasePage.GetCurrentUserID();
            UserInfo user = new User().GetUserInfo(UserID);//获取用户对象


            HttpCookie cookie = Context.Request.Cookies["SnsUserToken"];
            if (cookie != null)
            {
                cookie.Values.Clear();
                // Setting the configured domain makes the browser overwrite the existing token
                // cookie instead of storing a second one beside it.
                cookie.Domain = VelmeRia.Config.UiConfig.CookieDomain;
                cookie.Expires = DateTime.Now.AddDays(20);
                Response.SetCookie(cookie);
               //验证用户是从论坛登陆，则调用相关方法实现此webbug功能
                PDOAction pacpda = new PDOAction(); 
                if (pacpda.Enabled())
                {
                    //同步当前用户退出情况到第三方开发社区
                    pacpda.Logout(user.Email);
                }
                
            }
        }
    }
}
