/*
 * Completes a password reset. The query's r and email are kept in scode and semail, and a POST
 * with Action=Submit passes the form's email, new password and URL-decoded code to ResetPwd.
 * Result 2 signs the user in with a cookie, updates and logs out the account through PDOAction
 * when it is enabled, and sends the browser to default.aspx by script; any other result redirects
 * to retrieve.aspx.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using VelmeRia.Web.UI.Page;
using VelmeRia.BLL.User;
using VelmeRia.Common;
using VelmeRia.API.Interface;

namespace VelmeRia.Web.user
{
    public class resetpwd : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlTitle pagetitle;

        protected string semail, scode;
        protected void Page_Load(object sender, EventArgs e)
        {
            scode = Request.QueryString["r"];
            semail = Request.QueryString["email"];
            //修改密码Post
            if (Request.Form["Action"] == "Submit")
            {
                string NewPwd = Request.Form["TxtNewPass"];
                string email = Request.Form["email"];
                string code = Input.URLDecode(Request.Form["code"]);
                VelmeRia.BLL.User.User user = new VelmeRia.BLL.User.User();
                int uid;
                string uname, reppwd;

                int i = user.ResetPwd(email, NewPwd, code, out uid, out uname, out reppwd);
                switch (i)
                {
                    case 2:
                        //写入登陆状态
                        UserPage.SetCookie(uid, uname, Input.MD5(NewPwd, false), reppwd, false);
                        PDOAction action = new PDOAction();
                        if (action.Enabled())
                        {
                            VelmeRia.Model.UserBasicInfo basic = user.GetUserBasic(uid);
                            // Sex is inverted for PDOAction: 0 becomes "1" and any other value
                            // becomes "0".
                            string sex = basic.Sex == 0 ? "1" : "0";
                            // The first argument is the part of the email before the first '@'.
                            action.UpdateUser(email.Split('@')[0], NewPwd, "111111", email, "111111", uname, "", "", sex);
                            action.Logout(email);
                        }
                        Response.Write("<script type=\"text/javascript\">location.href='default.aspx';</script>");
                        break;
                    default:
                        //错误
                        Response.Redirect("retrieve.aspx");
                        break;
                }
            }

            DataBind();
        }
    }
}
