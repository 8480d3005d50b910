/*
 * Handles the password reset form. When HidAction is "Submit", it checks the posted verification
 * code against Session["CheckCode"] and then calls Retrieve with the posted email. flag stays 0
 * without a submit, becomes 2 with errmsg set on any failure and 1 on success. DataBind runs last,
 * so bindings see the final values.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using VelmeRia.BLL;
using VelmeRia.Model;
namespace VelmeRia.Web.user
{
    /// <summary>
    /// 找回密码
    /// </summary>
    public partial class retrieve : System.Web.UI.Page
    {
        protected int flag = 0;
        protected string errmsg = string.Empty;
        protected string email = string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request.Form["HidAction"] == "Submit")
            {
                email = Request.Form["TxtEmail"];

                string VerifyCode = Request.Form["TxtVerify"];

                if (VerifyCode == null)
                {
                    flag = 2;
                    errmsg = "验证码不正确，请重新输入";
                }
                else if (Session["CheckCode"] == null)
                {
                    flag = 2;
                    errmsg = "验证码不正确，请重新输入";
                }
                else if (Session["CheckCode"].ToString().ToLower() != VerifyCode)
                {
                    flag = 2;
                    errmsg = "验证码不正确，请重新输入";
                    // The stored code is removed after a mismatch and after a match, so each code
                    // serves one check.
                    Session.Remove("CheckCode");
                }
                else
                {
                    Session.Remove("CheckCode");

                    VelmeRia.BLL.User.User bll = new VelmeRia.BLL.User.User();
                    // -2 means the address isn't registered and -3 that the mail failed; any other
                    // result counts as success.
                    int r = bll.Retrieve(email);

                    if (r == -2)
                    {
                        flag = 2;
                        errmsg = "这个 Email 地址没有注册";
                    }
                    else if (r == -3)
                    {
                        flag = 2;
                        errmsg = "邮件发送失败,请稍后再试";
                    }
                    else
                    {
                        //通过
                        flag = 1;
                        errmsg = "重置密码成功，请查看您的电子邮件" + email;
                    }
                }
            }
            DataBind();
        }
    }
}
