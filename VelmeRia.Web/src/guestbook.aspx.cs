/*
 * Shows guestbook entries twenty per page and lets the user post a new one. Page_Load always
 * rebuilds the list, and Button1_Click saves the entry through SysNotepad and switches the page to
 * a result view.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace VelmeRia.Web
{
    using System;

    using VelmeRia.BLL.User;
    using VelmeRia.Common;
    using VelmeRia.Model;
    using VelmeRia.Web.UI.Page;
    using VelmeRia.Web.UI.Control;

    public partial class guestbook : UserPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Response.CacheControl = "no-cache";

            // Page_Load runs before the button's click handler, so on a posting request the list
            // is bound before the new entry is saved.
            LoadList();
        }

        protected void LoadList()
        {
            int intRecordCount;
            int intPageCount;

            int pageIndex = 0;

            // A missing Page parameter converts to 0, so the first request shows page index 0;
            // non-numeric text throws.
            pageIndex = System.Convert.ToInt32(Request.QueryString["Page"]);

            System.Data.DataTable dt = UtilPage.GetPage("guestbook_aspx", pageIndex, 20, out intRecordCount, out intPageCount, null);

            if (dt != null)
            {
                Rpt_SysNotepad.DataSource = dt;
                Rpt_SysNotepad.DataBind();

                dt.Clear();
                dt.Dispose();
            }

            // Navigation appears only with more than 20 records; exactly 20 fit on one page and
            // get none.
            if (intRecordCount > 20)
            {
                DivPage.InnerHtml = PageNavigator.Pagination(pageIndex, intPageCount, "guestbook.aspx");
            }
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                SysNotepad SYS = new SysNotepad();
                SysNotepadInfo info = new SysNotepadInfo();

                info.ID = 0;
                info.UserID = UserID;
                info.PostTime = DateTime.Now;
                info.PostIP = VelmeRia.Common.Public.GetClientIP();
                info.Content = question.Text;
                info.Replier = 0;
                info.ReplyContent = "";
                info.ReplyTime = DateTime.Now;
                info.ReplyIP = "";

                // Only a return value of exactly 1 counts as success.
                if (SYS.Add(info) == 1)
                    ShowSuc("留言成功！我们会在最快时间内处理您的反馈，谢谢。 ", div_Suc);
                else
                    ShowErr("留言失败!", div_Error);

                // After either outcome the return area is shown, the content area gets a fixed
                // height and the list is hidden.
                p_return.Style.Value = "display";
                content.Style.Value = "height:500px;";
                list.Visible = false;
            }
        }    
    }
}
