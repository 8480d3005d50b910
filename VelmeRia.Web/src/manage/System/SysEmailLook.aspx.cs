/*
 * Shows one stored email template, chosen by the type query value, with its tokens filled in from
 * site settings and the current date. The rendered HTML goes into divContent on the first load
 * only.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using VelmeRia.Web.UI.Page;
using VelmeRia.BLL.Manage;
using VelmeRia.Config;
namespace VelmeRia.Web.manage.System
{
    public class SysEmailLook : ManagePage
    {
        protected HtmlForm form1;
        protected HtmlGenericControl divContent;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                try
                {
                    string emailType = Request.QueryString["type"];
                    string content = "";
                    // Type values 0 to 3 each choose one template. Any other value, or no type at
                    // all, leaves content as an empty string, so the replacements produce empty
                    // output.
                    if (emailType == "0")
                    {
                        content = EmailConfig.register;
                    }
                    else if (emailType == "1")
                    {
                        content = EmailConfig.invite;
                    }
                    else if (emailType == "2")
                    {
                        content = EmailConfig.retrieve;
                    }
                    else if (emailType == "3")
                    {
                        content = emailsetConfig.letter;
                    }

                    // Each Replace swaps every copy of its token. For example, {Date} becomes the
                    // current date in the form yyyy年MM月dd日, and {Url} becomes RootUrl followed by
                    // /RegVerify.aspx?r=****.
                    content = content.Replace("{SiteName}", UiConfig.SiteName);
                    content = content.Replace("{UserName}", "××");
                    content = content.Replace("{Domain}", UiConfig.Domain);
                    content = content.Replace("{Date}", DateTime.Now.ToString("yyyy年MM月dd日"));
                    content = content.Replace("{Url}", UiConfig.RootUrl + "/RegVerify.aspx?r=****");
                    // InnerHtml inserts the template as HTML, so any markup in the template is
                    // rendered rather than shown as text.
                    divContent.InnerHtml = content;
                }
                catch { }
            }
        }
    }
}
