/*
 * Handles the login form post. When both email and password are present it calls User.Login. On
 * success it sets the login cookie, records the login, forwards it to PDOAction when enabled and
 * sends the top window to default.aspx. Other outcomes set the protected flag and email fields,
 * which DataBind makes available to the page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using VelmeRia.BLL.User;
using VelmeRia.Model;
using VelmeRia.Web.UI.Page;
using VelmeRia.Config;
using VelmeRia.Common;
using VelmeRia.Web.UI.Control;
using VelmeRia.API.Interface;

namespace VelmeRia.Web.user {
    public class login : BasePage {
        protected HtmlGenericControl pagetitle;
        protected Literal LtrCaption;

        protected string email = string.Empty;
        /// <summary>
        /// Values are -1 for no credentials posted, -2 for the same with a=relog in the query, 0
        /// for an unknown member and 1 for a wrong password.
        /// </summary>
        protected int flag = -1;

        protected void Page_Load(object sender, EventArgs e) {
            if (!IsPostBack) {
                // Null is checked before Trim, so a missing field does not throw.
                if (Request.Form["TxtLogEmail"] == null || Request.Form["TxtLogPassword"] == null || Request.Form["TxtLogEmail"].Trim() == string.Empty || Request.Form["TxtLogPassword"].Trim() == string.Empty) {
                    flag = -1;
                    if (Request.QueryString["a"] == "relog") flag = -2;
                }
                else {
                    email = Request.Form["TxtLogEmail"].Trim();
                    string pwd = Request.Form["TxtLogPassword"].Trim();
                    string isAuto = Request.Form["ChbLogAuto"];
                    User user = new User();
                    int userid = 0;
                    string nickname, face;
                    switch (user.Login(email, pwd, out userid, out nickname, out face)) {
                        case EnumLoginState.登录成功:
                            bool autologin = false;
                            // An HTML checkbox posts "on" when checked and nothing otherwise.
                            if (isAuto == "on") {
                                autologin = true;
                            }
                            // The cookie holds Input.MD5 of the password rather than the password
                            // itself.
                            UserPage.SetCookie(userid, nickname, Input.MD5(pwd, false), face, autologin);
                            user.updateinte(userid, 1, 0, 0, "登录");
                            PDOAction pa = new PDOAction();
                            if (pa.Enabled()) {
                                // PDOAction gets the same email and plain password, and is called
                                // only when Enabled reports true.
                                pa.Login(email, pwd,1);
                            }
                            // Setting window.top rather than window moves any enclosing frame to
                            // default.aspx.
                            Response.Write("<script language=\"javascript\">window.top.location.href='default.aspx';</script>");
                            break;
                        case EnumLoginState.密码错误:
                            flag = 1;
                            break;
                        case EnumLoginState.会员不存在:
                            flag = 0;
                            break;
                        case EnumLoginState.账号被锁定:
                            // Redirect sends the locked user to the error page with a fixed
                            // message.
                            Response.Redirect("/ErrorPage.aspx?r=对不起，您的帐号已经被系统锁定，如有疑问，请与管理员联系");
                            break;
                        default:
                            break;
                    }
                }
                DataBind();
            }
        }
    }
}
