/*
 * Admin page for editing an existing help entry. On first load, getInfo reads ID and SN from the
 * query string, reports an error if SN is empty, and fills the title and content from the first
 * row that Help.getHelp returns for that SN. The ID is kept in a hidden field. On save,
 * Button1_Click rebuilds a helpInfo from the form and calls UpdateAdd in update mode, mapping
 * return codes 1, 0 and 2 to success, failure and duplicate-title messages.
 */
using System;
using System.Data;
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
    public class HelpEdit : ManagePage
    {
        protected HtmlTitle pagetitle;
        protected HtmlForm form1;
        protected HtmlInputHidden txtUserID;
        protected HtmlInputHidden txtID;
        protected TextBox txtSN;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected TextBox txtTitle;
        protected RequiredFieldValidator RequireName;
        protected HtmlTextArea txtContent;
        protected Button Button1;

        VelmeRia.BLL.User.Help help = new VelmeRia.BLL.User.Help();
       

        protected void Page_Load(object sender, EventArgs e)
        {
            // Filling the fields only on the first request keeps a postback from overwriting the
            // user's edits with stored values.
            if (!IsPostBack)
            {
                getInfo();
            }

        }

        protected void getInfo()
        {
            txtID.Value = Request.QueryString["ID"];
            txtSN.Text = Request.QueryString["SN"];
            if (txtSN.Text == null || txtSN.Text == "")
                PageError("参数传递错误!","HelpList.aspx");
            DataTable dt = help.getHelp(txtSN.Text);
            // When the table is null or has no rows, SN keeps its query-string value and the title
            // and content stay empty.
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    txtSN.Text = dt.Rows[0]["SN"].ToString();
                    txtTitle.Text = dt.Rows[0]["Title"].ToString();
                    txtContent.Value = dt.Rows[0]["Content"].ToString();
                }
            }
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            helpInfo i = new helpInfo();
            // int.Parse throws if the hidden ID is empty or non-numeric, for example when the page
            // was opened without an ID parameter.
            i.ID = int.Parse(txtID.Value);
            i.SN = txtSN.Text;
            i.Title = txtTitle.Text;
            i.Content = txtContent.Value;
            // Mode 1 asks UpdateAdd to update the entry whose ID is in i.ID.
            int be = help.UpdateAdd(i, 1);
            if (be == 1)
                PageRight("修改帮助信息成功!", "HelpList.aspx");
            else if (be == 0)
                PageError("修改帮助信息失败!", "HelpList.aspx");
            else if (be == 2)
                PageError("修改失败,标题重复!", "HelpList.aspx");

        }
    }
}
