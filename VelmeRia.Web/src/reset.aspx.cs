/*
 * Confirms a registration from the code in the r query value. On success it logs the user in and
 * redirects; on a known failure code it shows a message in LtrTitle.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;
using VelmeRia.Web.UI.Page;
using VelmeRia.Web.UI.Control;
using VelmeRia.BLL.User;

namespace VelmeRia.Web
{
    public class RegVerify : BasePage
    {
        protected HtmlGenericControl pagetitle;
        protected Literal LtrTitle;

        protected void Page_Load(object sender, EventArgs e)
        {
            if(!IsPostBack)
            {
                // A code that is only whitespace is treated like a missing code, so the page
                // renders with nothing changed.
                if(Request.QueryString["r"]!=null && Request.QueryString["r"].Trim()!=string.Empty)
                {
                    int UserID;
                    string UserName;
                    string Password;
                    User user = new User();

                    // RegisterConfirm returns a status code and fills UserID, UserName and
                    // Password through out parameters. The success branch uses these values.
                    switch(user.RegisterConfirm(Request.QueryString["r"].Trim(), out UserID, out UserName, out Password))
                    {
                        case 0:
                            // The identity returned by RegisterConfirm is stored through SetCookie
                            // before the redirect. The next two calls then act on the same UserID,
                            // the second one passing 100 with the label 注册会员.
                            UserPage.SetCookie(UserID,UserName, Password, "", false);
                            user.GetInvReg(UserID);
                            user.updateinte(UserID, 100, 0, 0, "注册会员");

                            // Response.Redirect(string) ends the response by throwing
                            // ThreadAbortException, so the break after it is not reached.
                            Response.Redirect("/user/Space/UserBase.aspx?cr=1");

                            break;
                        case -1:
                            LtrTitle.Text = "验证码不正确";
                            break;
                        case -2:
                            LtrTitle.Text = "该用户已通过验证";
                            break;
                        case -3:
                            LtrTitle.Text = "数据修改失败";
                            // A status code other than 0, -1, -2 or -3 matches no case and leaves
                            // LtrTitle unchanged.
                            break;
                    }
                }
            }
        }

    }
}
