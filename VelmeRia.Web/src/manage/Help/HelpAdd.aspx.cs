/*
 * Admin page that adds a help entry. The button handler copies the SN, title and content fields
 * into a new helpInfo with ID 0 and passes it to Help.UpdateAdd in add mode. The returned code
 * selects a message that points back to HelpList.aspx.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using VelmeRia.Web.UI.Page;
using VelmeRia.BLL.User;
using VelmeRia.Model;
using VelmeRia.Common; 
namespace VelmeRia.Web.manage.Help
{
    public class HelpAdd : ManagePage
    {
        protected HtmlTitle pagetitle;
        protected HtmlForm form1;
        protected HtmlInputHidden txtUserID;
        protected TextBox txtID;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected TextBox txtTitle;
        protected RequiredFieldValidator RequireName;
        protected HtmlTextArea txtContent;
        protected Button Button1;

        /// <summary>
        /// Used only by Button1_Click to save the entry.
        /// </summary>
        VelmeRia.BLL.User.Help help = new VelmeRia.BLL.User.Help();
        

        protected void Page_Load(object sender, EventArgs e)
        {


        }

       

        protected void Button1_Click(object sender, EventArgs e)
        {
            helpInfo i = new helpInfo();
            i.ID = 0;
            i.SN = txtID.Text;
            i.Title = txtTitle.Text;
            i.Content = txtContent.Value;
            // A second argument of 0 requests an add, while HelpEdit passes 1 to update an
            // existing ID.
            int be = help.UpdateAdd(i, 0);
            // 1 means success, 0 means failure and 2 means a duplicate title. Any other value
            // shows no message.
            if (be == 1)
                PageRight("添加帮助信息成功!", "HelpList.aspx");
            else if (be == 0)
                PageError("添加帮助信息失败!", "HelpList.aspx");
            else if (be == 2)
                PageError("添加失败,标题重复!", "HelpList.aspx");
        }

}
}
