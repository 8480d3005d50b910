/*
 * Shows one notepad entry to a manager and saves the manager's reply to it. On the first request
 * getInfo loads the entry named by the id query value, fills the page and keeps the id in the
 * hidden field HidID. On the reply postback Button1_Click reads that id back from HidID, builds a
 * SysNotepadInfo carrying the reply text, the manager's UserID, the time and the client IP, and
 * hands it to SysNotepad.Reply. HidID is the only link between the two requests, so the reply
 * reaches the right entry only if getInfo ran on the first request.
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
using VelmeRia.Common;

namespace VelmeRia.Web.manage.System
{
    public class sysnotepadedit : VelmeRia.Web.UI.Page.ManagePage
    {
        #region 声明

        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlTitle pagetitle;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.HtmlControls.HtmlTableCell Content;

        protected global::System.Web.UI.HtmlControls.HtmlTableCell PostTime;

        protected global::System.Web.UI.WebControls.TextBox ReplyContent;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequireReplyContent;

        protected global::System.Web.UI.WebControls.Button Button1;

        protected global::System.Web.UI.WebControls.HiddenField HidID;
        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            // Tells browsers not to cache the page, so reopening it shows the current entry and
            // reply.
            Response.CacheControl = "no-cache";

            // Loading only on the first request matters: on the reply postback, reloading would
            // overwrite the text the manager just typed into ReplyContent.
            if (!this.Page.IsPostBack) getInfo();
        }

        protected void getInfo()
        {
            string id = Request.QueryString["id"];

            // A missing or empty id goes to the error page with the list page as target; a
            // non-numeric id makes Convert.ToInt32 below throw FormatException.
            if (id == null || id == "") PageError("参数传递错误!", "sysnotepad.aspx");

            SysNotepad bll = new SysNotepad();

            SysNotepadInfo info = new SysNotepadInfo();

            info = bll.Info(Convert.ToInt32(id));

            // The entry text is HTML-encoded because InnerHtml writes raw markup. The reply goes
            // into a TextBox, which encodes its own value when it renders.
            Content.InnerHtml = VelmeRia.Common.Input.HtmlEncode(info.Content);

            PostTime.InnerHtml = info.PostTime.ToString();

            ReplyContent.Text = info.ReplyContent;

            // Stores the id for the postback, where Button1_Click reads it back instead of the
            // query string.
            HidID.Value = id;
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            if (this.Page.IsValid)
            {
                SysNotepad bll = new SysNotepad();

                SysNotepadInfo info = new SysNotepadInfo();

                info.ID = Convert.ToInt32(HidID.Value);

                // UserID, PostTime, PostIP and Content are filled with zero, the current time and
                // empty strings. Only Replier, ReplyContent, ReplyTime and ReplyIP carry the reply
                // itself.
                info.UserID = 0;

                info.PostTime = DateTime.Now;

                info.PostIP = "";

                info.Content = "";

                // UserID here is the signed-in manager's id, inherited from ManagePage.
                info.Replier = UserID;

                info.ReplyContent = ReplyContent.Text;

                info.ReplyTime = DateTime.Now;

                info.ReplyIP = Public.GetClientIP();

                // Only a return value of 1 counts as success; 0 or any other value shows the
                // failure message.
                if (bll.Reply(info) == 1) PageRight("回复成功!", "sysnotepad.aspx");
                else PageError("回复失败!", "sysnotepad.aspx");
            }
        }
    }
}
