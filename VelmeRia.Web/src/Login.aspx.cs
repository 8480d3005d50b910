/*
 * Handles the management login page. A first GET with a non-empty a value expires the
 * SnsAdminToken cookie and sends the top window to index.aspx. The login button checks the input
 * and a one-time verification code from session, then hashes the password. On success it passes
 * the user ID, question and hash to ManagePage.SetCookie before redirecting.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using VelmeRia.Common;
using VelmeRia.Manage;
using VelmeRia.Model;
using VelmeRia.Web.UI;
using VelmeRia.Web.UI.Page;


public partial class manage_Login : BasePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        //清除超级认证token
        if (!IsPostBack)
        {
            if (Request.QueryString["a"] != string.Empty && Request.QueryString["a"] != null)
            {
                // A fresh cookie with the same name and a past Expires makes the browser drop its
                // stored copy.
                HttpCookie cookie = new HttpCookie("SnsAdminToken");
                //immediately expire the cookie

                if (cookie != null)
                {
                    cookie.Expires = DateTime.Now.AddDays(-1);
                    Response.Cookies.Add(cookie);
                }
                Response.Write("<script>top.location.href='index.aspx';</script>");
            }

        }
    }
    protected void IBtnLogin_Click(object sender, ImageClickEventArgs e)
    {
        string name = TxtName.Text;
        string pass = TxtPass.Text;
        string verify = TxtVerify.Text;

        // Checks run in order and stop at the first failure: empty name or password, empty code,
        // expired session code, then wrong code.
        if (name.Trim() == string.Empty || pass.Trim() == string.Empty)
        {
            LblError.Text = "请输入用户名和密码";
            return;
        }
        if (verify.Trim() == string.Empty)
        {
            LblError.Text = "请输入验证码";
            return;
        }
        if (Session["CheckCode"] == null)
        {
            LblError.Text = "验证码超时,请重新刷新本页面";
            return;
        }
        string checkCode = Session["CheckCode"].ToString();
        // The code is removed before the comparison, so each code serves one attempt. After a
        // wrong entry, the next try gets the timeout message until a new code is put in session.
        Session.Remove("CheckCode");
        if (checkCode.ToLower() != verify.ToLower())
        {
            LblError.Text = "验证码输入错误";
            return;
        }
        Manager manager_web = new Manager();
        // The same hash goes to Login and, on success, to SetCookie.
        string _password = Input.MD5(pass, false);
        int userid = 0;
        string question = string.Empty;
        // Error and NoUser show one shared message, as do Disabled and Lock. Any other state
        // leaves the label unchanged.
        switch (manager_web.Login(name, _password, out userid, out question))
        {
            case EnumLoginState.Success:
                ManagePage.SetCookie(userid, question, _password);
                Response.Redirect("index.aspx");
                break;
            case EnumLoginState.Error:
            case EnumLoginState.NoUser:
                LblError.Text = "用户名不存在或者密码错误";
                break;
            case EnumLoginState.Disabled:
            case EnumLoginState.Lock:
                LblError.Text = "对不起，您的帐号已经被系统锁定";
                break;
        }
    }
}
