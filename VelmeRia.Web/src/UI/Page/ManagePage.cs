namespace VelmeRia.Web.UI.Page
{
    using System;
    using System.Web;
    using VelmeRia.Common;

    /// <summary>
    /// 后台管理页基类: 须以管理员登录 (SnsAdminToken), 否则转到后台登录页 /Login.aspx; UserID 为管理员ID
    /// </summary>
    public class ManagePage : BasePage
    {
        /// <summary>
        /// 核对管理员令牌; 未登录时整个窗口 (后台是框架页) 转到登录页
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            UserID = GetCurrentAdminID();
            if (UserID == 0)
            {
                Response.Clear();
                Response.Write("<script type=\"text/javascript\">top.location.href='/Login.aspx';</script>");
                Response.End();
            }
            base.OnInit(e);
        }

        /// <summary>
        /// 列表页翻页时沿用的上次查询关键字: 存于本管理员的会话, 每个页面各一份; 带 f 的请求将其清空
        /// </summary>
        public string KeyValue
        {
            get { return Session[GetType().FullName + ".KeyValue"] as string ?? ""; }
            set { Session[GetType().FullName + ".KeyValue"] = value; }
        }

        /// <summary>
        /// 管理员登录后写入 Cookie SnsAdminToken (关闭浏览器即失效; Login.aspx?a=… 将其作废)
        /// </summary>
        /// <param name="managerId">管理员ID</param>
        /// <param name="question">管理员姓名 (Manager.Login 带回)</param>
        /// <param name="md5Password">密码MD5</param>
        public static void SetCookie(int managerId, string question, string md5Password)
        {
            HttpCookie cookie = new HttpCookie(AdminCookieName);
            cookie["token"] = MakeToken(managerId, md5Password);
            cookie["name"] = Input.URLEncode(question);
            cookie.Path = "/";
            HttpContext.Current.Response.SetCookie(cookie);
        }
    }
}
