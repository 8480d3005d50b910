/*
 * Receives an XML POST, checks it against local settings, performs one account operation and
 * answers with an XML status document. OnLoad loads the body and rejects it unless sync is enabled
 * and the appid element equals the local APPID; otherwise it passes action, email and password to
 * Handle. Handle and its helpers record the outcome only in the status and message fields. OnLoad
 * then writes those fields into the reply and ends the response.
 */
namespace VelmeRia.API.Interface
{
    using System;
    using System.Collections.Generic;
    using System.Xml;
    using VelmeRia.Common;
    using VelmeRia.Model;

    /// <summary>
    /// 账号同步接收页基类 (API/pdoservice.aspx): 受理合作站点 PDOAction 发来的 XML 动作,
    /// 在本站注册、核对登录、改密码, 以 &lt;root&gt;&lt;appid/&gt;&lt;status/&gt;&lt;body&gt;&lt;message/&gt;&lt;/body&gt;&lt;/root&gt; 应答.
    /// 同步须开启 (passport.config 的 ENABLED) 且请求的 appid 与本站 APPID 相同.
    /// </summary>
    public class pdo : System.Web.UI.Page
    {
        /// <summary>
        /// Starts at 1, so every path that never calls Result, such as a failed check or bad
        /// parameters, reports failure.
        /// </summary>
        private int status = 1;
        private string message = string.Empty;

        /// <summary>
        /// 页面载入后处理请求并结束
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Read here for the appid check and the reply; Enabled below builds its own PDOAction
            // and reads the file again.
            Dictionary<string, string> config = PDOAction.ReadConfig();
            XmlDocument request = new XmlDocument();
            // External entity resolution is disabled for the incoming body.
            request.XmlResolver = null;
            try
            {
                request.Load(Request.InputStream);
            }
            catch (XmlException)
            {
                // A malformed body becomes null, which fails the check below instead of throwing.
                request = null;
            }
            // Short-circuiting reads appid only when request is non-null. When APPID is not
            // configured the comparison is against null, and Field never returns null, so the
            // request is refused.
            if (!new PDOAction().Enabled() || request == null
                || Field(request, "appid") != (config.ContainsKey("APPID") ? config["APPID"] : null))
            {
                message = "验证不成功！";
            }
            else
            {
                // Missing elements arrive as empty strings, which Handle treats as invalid
                // parameters.
                Handle(Field(request, "action"), Field(request, "email"), Field(request, "password"), request);
            }

            // Clear drops any output written earlier, so the body holds only the XML reply.
            Response.Clear();
            Response.ContentType = "text/xml";
            XmlTextWriter xmlwriter = new XmlTextWriter(Response.Output);
            xmlwriter.WriteStartDocument();
            xmlwriter.WriteStartElement("root");
            // The reply echoes the local APPID, empty when unset, not the value the request sent.
            xmlwriter.WriteElementString("appid", config.ContainsKey("APPID") ? config["APPID"] : "");
            xmlwriter.WriteElementString("status", status.ToString());
            xmlwriter.WriteStartElement("body");
            xmlwriter.WriteElementString("message", message);
            xmlwriter.WriteEndElement();
            xmlwriter.WriteEndElement();
            xmlwriter.WriteEndDocument();
            // Flush pushes the writer's pending text into Response.Output before End stops further
            // page processing.
            xmlwriter.Flush();
            Response.End();
        }

        private void Handle(string action, string email, string password, XmlDocument request)
        {
            VelmeRia.BLL.User.User bll = new VelmeRia.BLL.User.User();
            // Email is always required and password is required for every action except logout;
            // logout with an empty password passes, while login with an empty password stops here.
            if (email == "" || (action != "logout" && password == ""))
            {
                message = "参数非法，操作中止！";
                return;
            }
            switch (action)
            {
                case "reguser":
                    // Duplicate emails are refused before any record is created.
                    if (bll.IsExist(email))
                    {
                        message = "该Email地址已注册过帐户";
                        return;
                    }
                    UserInfo ui = new UserInfo();
                    ui.Email = email;
                    // Username falls back to nickname when the username element is empty or
                    // missing; if both are empty the name stays empty.
                    ui.Username = Field(request, "username") != "" ? Field(request, "username") : Field(request, "nickname");
                    ui.Password = password;
                    bll.Register(ui);
                    // Success is judged by looking the email up again after Register.
                    Result(bll.IsExist(email), "注册成功！", "注册失败！");
                    break;
                case "login":
                    Result(CanLogin(bll, email, password), "登陆成功", "用户名或密码错误");
                    break;
                case "logout":
                    // 本站登录状态只在浏览器的 Cookie 中, 服务器端无会话可结束
                    Result(bll.IsExist(email), "Logout Successed.", "所查询的用户不存在！");
                    break;
                case "updateuser":
                    // The password changes only for a positive id. Success then also requires
                    // logging in with the new password, so a change that did not take effect
                    // reports failure with the same message as a missing user.
                    int id = bll.GetIdByEmail(email);
                    if (id > 0)
                        bll.ChangePassword(id, password);
                    Result(id > 0 && CanLogin(bll, email, password), "修改成功", "所查询的用户不存在！");
                    break;
                default:
                    // An unknown or empty action leaves status at 1.
                    message = "参数非法，操作中止！";
                    break;
            }
        }

        private static bool CanLogin(VelmeRia.BLL.User.User bll, string email, string password)
        {
            int userId;
            string userName, portrait;
            // Only the login state matters; the out values are discarded.
            return bll.Login(email, password, out userId, out userName, out portrait) == EnumLoginState.OK;
        }

        private void Result(bool ok, string okMessage, string errorMessage)
        {
            // On the wire 0 means success and 1 means failure.
            status = ok ? 0 : 1;
            message = ok ? okMessage : errorMessage;
        }

        private static string Field(XmlDocument request, string name)
        {
            // Looks only at direct children of the root element named root; a missing node yields
            // an empty string, never null.
            XmlNode node = request.SelectSingleNode("root/" + name);
            return node == null ? "" : node.InnerText;
        }
    }
}
