/*
 * Lists guestbook messages for administrators, twenty per page, and deletes one message when the
 * request carries action=del and an id. Every request, postback or not, binds the list first and
 * only then runs Operate. So on a delete request the list is loaded before the record is removed.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Data.Common;

using VelmeRia.BLL.User;

namespace VelmeRia.Web.manage.System
{
    public class sysnotepad : VelmeRia.Web.UI.Page.ManagePage
    {
        protected HtmlHead Head1;
        protected HtmlTitle pagetitle;
        protected HtmlForm form1;
        protected Repeater Rpt_SysNotepad;
        protected HtmlGenericControl DivPage;

        #region PageLoad
        protected void Page_Load(object sender, EventArgs e)
        {
            LoadList();
            Operate();
        }
        #endregion

        #region 加载列表
        protected void LoadList()
        {
            int total,pagetotal;

            int CurPage = 0;
            // Convert.ToInt32(null) returns 0, so a missing Page value gives page 0; a non-numeric
            // value throws FormatException.
            CurPage = Convert.ToInt32(Request.QueryString["Page"]);
            // GetPage fills total with the record count and pagetotal with the page count through
            // its out parameters.
            DataTable SysNotepadList = UtilPage.GetPage("guestbook_1_aspx", CurPage, 20, out total, out pagetotal, null);
            if (SysNotepadList != null)
            {
                this.Rpt_SysNotepad.DataSource = SysNotepadList;
                this.Rpt_SysNotepad.DataBind();
                // By this point DataBind has already built the Repeater items, and the table is
                // not used again on this page.
                SysNotepadList.Clear();
                SysNotepadList.Dispose();
            }
            // The pager is drawn only when there are more than 20 records, that is, more than one
            // page.
            if (total > 20)
                this.DivPage.InnerHtml = VelmeRia.Web.UI.Control.PageNavigator.Pagination(CurPage, pagetotal, "sysnotepad.aspx");

        }
        #endregion

        #region 操作

        /// <summary>
        /// A Replier whose text is "0" is shown as the red label; any other value shows the replied
        /// text. A null Replier throws NullReferenceException.
        /// </summary>
        protected string getReply(object Replier)
        {
            string isReply = "已回复";
            if (Replier.ToString() == "0") isReply = "<font color=red>未回复</font>";
            return isReply;
        }
        protected void Operate()
        {
            
            string stype=Request.QueryString["action"];
            if(stype=="del")
            {
               string sID=Request.QueryString["id"];
                if(sID==null||sID=="")
                {
                    PageError("参数传递错误!", "sysnotepad.aspx");
                }
                SysNotepad sns = new SysNotepad();
                // Only a return value of 1 is reported as a successful delete.
                if (sns.Del(Convert.ToInt32(sID)) == 1)
                    PageRight("删除留言成功!", "sysnotepad.aspx");
                else
                    PageError("删除留言失败!", "sysnotepad.aspx");
            }
        }

        #endregion
    }
}
