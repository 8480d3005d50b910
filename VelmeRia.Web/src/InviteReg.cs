/*
 * Handles sign-up through an invitation. A request carrying Register=Submit first tries to
 * register, and the invitation named by "r" is then loaded. The code in "r" is used as-is for
 * email invitations; with a=urlreg it is URL-decoded, DES-decrypted and split into two parts for
 * link invitations. Invitation data, the inviter's friends, error text and area option lists are
 * kept in protected fields and bound into the page by DataBind at the end. A successful
 * registration either logs the user in by cookie and redirects, or writes a standalone
 * check-your-email page and ends the response.
 */
using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using VelmeRia.Web.UI.Page;
using VelmeRia.Config;
using VelmeRia.Common;
using VelmeRia.Model;
using VelmeRia.BLL.User;

namespace VelmeRia.Web
{
    public class InviteReg : BasePage
    {
        /// <summary>
        /// province holds option tags for top-level areas, and cityarray a comma-separated list of
        /// JavaScript Array literals for child areas; both are built in Page_Load.
        /// </summary>
        protected string province = string.Empty;
        protected string cityarray = string.Empty;

        protected InviteInfo info;//邀请信息 
        protected Dictionary<string, string> frnd;//邀请人朋友
        protected string code = string.Empty;//激活码

        protected bool succeed = false;
        protected string error = string.Empty;
        protected string email = string.Empty;
        /// <summary>
        /// Starts at 1 and is set to the link-invite enum value when the code came from an
        /// encrypted link; DoRegister treats a posted mode of 2 as a link invite.
        /// </summary>
        protected int invitemode = 1;//邀请方式
 
        protected HtmlGenericControl pagetitle;


        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // DoRegister either leaves the request (redirect or Response.End) or sets error.
                // In the latter case loading continues and the form is shown again.
                if (Request.Form["Register"] == "Submit")
                {
                    DoRegister();
                }

                if (Request["r"] != null && Request["r"].Trim() != string.Empty)
                {
                    // ThreadAbortException, which Response.End and Response.Redirect raise in
                    // ASP.NET, is caught separately so that ending the request is not reported
                    // through PageError.
                    try
                    {
                        code = Request["r"].Trim();
                        EnumFriendInviteMode iMode = EnumFriendInviteMode.邮箱邀请;
                        User Inviter = new User();
                        if (Request["a"] != null && Request["a"].ToLower() == "urlreg")
                        {
                            string text = Input.URLDecode(code);
                            string outtext = Common.DES.Decrypt(text, SecretConfig.InviteKey, SecretConfig.InviteIV);
                            // The decrypted text must split into exactly two parts on
                            // InviteSeparator; the first part becomes the code, and any other
                            // count goes to PageError.
                            string[] outstr = outtext.Split(SecretConfig.InviteSeparator);
                            if (outstr.Length == 2)
                            {
                                code = outstr[0];
                                iMode = EnumFriendInviteMode.网址邀请;
                                invitemode = (int)iMode;
                            }
                            else
                            {
                                PageError("参数无效", "InviteReg.aspx");
                            }
                        }

                        // frnd receives the inviter's friends through the out parameter.
                        info = Inviter.GetInviteInfo(code, iMode, out frnd);
                        // Link invitations replace the stored postscript with a fixed line naming
                        // UiConfig.SiteName.
                        if (iMode == EnumFriendInviteMode.网址邀请)
                            info.Postscript = UiConfig.SiteName + "是一个和老朋友保持联系的地方，感觉还不错，你也来看看吧。";
                    }
                    catch (System.Threading.ThreadAbortException) { }
                    catch (Exception ex)
                    {
                        PageError(ex.Message, "");
                    }
                }
                else
                {
                    PageError("参数不完整", "InviteReg.aspx");
                }
                if (!succeed)
                {
                    // 地区
                    Dict dict = new Dict();
                    IList<DictAreaInfo> parea = dict.GetArea();
                    foreach (DictAreaInfo information in parea)
                    {
                        // Areas with ParentID 0 become options, the rest JavaScript entries. For
                        // example, {ID 1, parent 0, "A"} and {ID 5, parent 1, "B"} give one option
                        // with value 1 and "new Array('1','5','B')".
                        if (information.ParentID.Equals(0))
                        {
                            province = province + "<option value=\"" + information.ID + "\">" + information.Name + "</option>";
                        }
                        else
                        {
                            if (!cityarray.Equals(string.Empty)) cityarray += ",";
                            cityarray = cityarray + "new Array('" + information.ParentID + "','" + information.ID + "','" + information.Name + "')";
                        }
                    }
                }
                
                // Binds the page's data-binding expressions to the fields filled above, so it must
                // run after them.
                this.DataBind();
            }
        }

        protected void DoRegister()
        {
            // The local UserInfo named info hides the InviteInfo field of the same name, which
            // this method leaves untouched.
            UserInfo info = new UserInfo();
            email = info.Email = Request["TxtEmail"];
            info.Username = Request["TxtName"];
            info.Password = Request["TxtPassword"];
            // Convert.ToInt32 gives 0 for a missing field, and throws for non-numeric text;
            // DoRegister runs outside the try in Page_Load.
            info.Province = Convert.ToInt32(Request["SlctProvince"]);
            info.City = Convert.ToInt32(Request["SlctCity"]);
            EnumFriendInviteMode iMode = EnumFriendInviteMode.邮箱邀请;
            if (Convert.ToInt32(Request["mode"]) == 2)
                iMode = EnumFriendInviteMode.网址邀请;
            
            User user = new User();

            int uid;
            // uid receives the new account's id, which is used for the login cookie.
            EnumRegister result = user.InviterRegister(info, iMode, Request["r"], out uid);
            if (result == EnumRegister.Success || result == EnumRegister.Waitverify)
            {
                // Email invites are logged in directly: the cookie stores the MD5 of the password,
                // then the browser goes to /user/default.aspx. Link invites still need the address
                // verified, so DisSucc shows that page.
                if (iMode == EnumFriendInviteMode.邮箱邀请)
                {
                    UserPage.SetCookie(uid, info.Username, Input.MD5(info.Password, false), "");
                    Response.Redirect("/user/default.aspx");
                }
                else
                {
                    DisSucc(info.Email);
                }
            }
            else if (result == EnumRegister.Email_Exists)
            {
                this.error = "该Email地址已注册过帐户";
            }
            else if (result == EnumRegister.InviteCode_Error)
            {
                this.error = "该邀请验证码无效";
            }
            else if (result == EnumRegister.InviteEmail_Exists)
            {
                this.error = "该邀请邮箱已经注册";
            }
            else
            {
                this.error = "系统错误,请稍后再试";
            }
        }

        void DisSucc(string email)
        {
            Response.Write("<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">\r\n");
            Response.Write("<html xmlns=\"http://www.w3.org/1999/xhtml\">\r\n");
            Response.Write("<head>\r\n<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" />\r\n");
            Response.Write("<title>邀请好友-注册</title>\r\n<link href=\"/css/base.css\" type=\"text/css\" rel=\"stylesheet\" /><link href=\"/css/skin/" + UiConfig.SkinStyle + "/style.css\" type=\"text/css\" rel=\"stylesheet\" />\r\n");
            Response.Write("</head>\r\n<body>\r\n<div id=\"doc\">\r\n");

            Response.Write(VelmeRia.Common.Public.GetTextFileContent(Server.MapPath("~/head0.htm"))); 
            Response.Write(VelmeRia.Common.Public.GetTextFileContent(Server.MapPath("~/left0.htm"))); 
            Response.Write("<div id=\"container\">\r\n<div id=\"content\">\r\n<div class=\"block\">"); 
            Response.Write("<h3>\r\n验证你的 Email 地址</h3>\r\n<p>\r\n"); 
            Response.Write("谢谢你的注册！我们给你发送了一封验证邮件到 <strong>"); 
            Response.Write(Server.HtmlEncode(email)); 
            Response.Write("</strong>，请查收该邮件完成注册。</p>\r\n"); 
            Response.Write("<p style=\"font-size: 14px;\">"); 
            // The login URL sits inside a JavaScript string inside an HTML attribute, so it is
            // first JavaScript-string encoded and then HTML encoded.
            Response.Write("<button class=\"f-button\" onclick=\"window.open('" + Server.HtmlEncode(System.Web.HttpUtility.JavaScriptStringEncode(EmailConfig.GetEmailLoginUrl(email))) + "')\">"); 
            Response.Write("点击这里登录你的邮箱</button></p>\r\n"); 
            Response.Write("<p style=\"color: #800;\">如果你长时间没有收到验证邮件，请看看是否在垃圾箱里</p><p style=\"margin-top:8px;\">如果确实没有收到验证邮件。请用你的注册邮箱给 service@mail.example 发一封标题为“验证”的邮件，管理员将协助你激活帐号。</p>\r\n"); 
            Response.Write("</div>\r\n</div>\r\n</div>\r\n"); 

            //底部 
            Response.Write(VelmeRia.Common.Public.GetTextFileContent(Server.MapPath("~/user/footer.htm"))); 
            Response.Write("</div>\r\n</body>\r\n</html>");
            // Ending here keeps the page's own markup from being appended after this hand-written
            // page.
            Response.End();
        }
    }
}
