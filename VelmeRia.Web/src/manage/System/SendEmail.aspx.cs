/*
 * Admin page that emails the users returned by Account.getEmail for a day count typed into txtDay.
 * It sends one message per returned row, then shows a success or failure notice.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using VelmeRia.BLL.User;

namespace VelmeRia.Web.manage.System
{
    public class SendEmail : VelmeRia.Web.UI.Page.ManagePage
    {
        protected HtmlForm form1;
        protected TextBox txtDay;
        protected Button Button1;

        Account ac = new Account();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
 
            }
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            // Reads the raw form value; int.Parse throws on an empty or non-numeric entry.
            int day = int.Parse(Request.Form["txtDay"]);
            DataTable dt= ac.getEmail(day,2);
            bool flag = false;
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        // flag is overwritten on each row, so the notice below follows the last
                        // row's send result; with no rows it stays false and the failure notice
                        // shows.
                        flag = ac.sendEmailStr(int.Parse(dt.Rows[i]["UserID"].ToString()), dt.Rows[i]["Email"].ToString(), dt.Rows[i]["UserName"].ToString(), day);
                    }
                }
            }

            if (flag)
            {
                PageRight("发送邮件通知成功!", "SendEmail.aspx");
            }
            else
            {
                PageError("发送邮件通知失败!", "SendEmail.aspx");
            }
        }
    }
}
