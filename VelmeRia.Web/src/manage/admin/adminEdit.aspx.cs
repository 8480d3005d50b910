/*
 * Adds or edits an administrator account. Page_Load sets the mode from the query string on every
 * request, postbacks included, so Button1_Click sees the same fg and adminID. getInfo fills the
 * form only on the first GET of an edit. On save, the password is kept, taken from the hidden
 * field or re-hashed, and is then passed with the mode to addUpdateAdmin.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using VelmeRia.Model;
using VelmeRia.Common;
using VelmeRia.Data.MySQL;
using VelmeRia.Web.UI.Page;

namespace VelmeRia.Web.manage.admin
{
    public partial class adminEdit : VelmeRia.Web.UI.Page.ManagePage
    {
        VelmeRia.BLL.User.User us = new BLL.User.User();
        VelmeRia.BLL.User.Space sp = new BLL.User.Space();
        /// <summary>
        /// 0 means add and 1 means edit; the value is passed unchanged to addUpdateAdmin. Any Type
        /// other than "edit" leaves it at 0.
        /// </summary>
        int fg = 0;
        int adminID = 0;

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                string Type = Request.QueryString["Type"];
                if (Type == "add")
                {
                    fg = 0;
                }
                else if (Type == "edit")
                {
                    fg = 1;
                    // fg is already 1 at this point, so a non-numeric r throws into the empty
                    // catch and leaves an edit with adminID 0.
                    adminID = int.Parse(Request.QueryString["r"]);
                    if (!IsPostBack)
                    {
                        getInfo();
                    }
                }
            }
            catch { }
        }
        protected void getInfo()
        {
            using (IDataReader dr = us.getAdmin(adminID))
            {
                // Each row read overwrites both boxes, so if several rows come back the last one
                // wins.
                while (dr.Read())
                {
                    this.txtloginName.Text = dr["LoginName"].ToString();
                    this.txtTrueName.Text = dr["TrueName"].ToString();
                }
            }
        }
        private string getStoredPwd()
        {
            using (IDataReader dr = us.getAdmin(adminID))
            {
                return dr.Read() ? dr["Password"].ToString() : "";
            }
        }
        protected void Button1_Click(object sender, EventArgs e)
        {
            string NewPwd = "";
            if (txtPwd.Text == "")
            {
                // A blank password box keeps the current password: an edit reuses the stored hash,
                // while an add takes the hidden field's value.
                NewPwd = fg == 1 ? getStoredPwd() : txthidPwd.Value;
            }
            else
            {
                NewPwd = VelmeRia.Common.Input.MD5(txtPwd.Text.Trim(), false);
            }
            // Only a return value of 1 counts as success; any other value shows the error message.
            if (us.addUpdateAdmin(txtloginName.Text, txtTrueName.Text, NewPwd, adminID, fg) == 1)
            {
                PageRight("操作成功!", "adminList.aspx");
            }
            else
            {
                PageError("操作失败!", "adminList.aspx");
            }
        }
    }
}
