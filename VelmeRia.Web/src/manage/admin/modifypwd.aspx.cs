/*
 * Lets the logged-in manager change their own password. After the page validators pass,
 * Manager.ChangePasswrod checks the old password for UserID and sets the new one.
 */
using System;
using VelmeRia.Manage;
using VelmeRia.Model;
using VelmeRia.Web.Helper.Plugin;
using VelmeRia.Web.UI;
using VelmeRia.Web.UI.Page;

namespace VelmeRia.Web.manage.admin
{
    public partial class modifypwd : ManagePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected void BtnSave_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                string newPass = TxtPassword.Text;
                string oldPass = TxtOldPass.Text;
                Manager managerWeb = new Manager();
                // Code 0 means success, 1 an unknown manager ID and 2 a wrong old password. Every
                // result, error or not, returns to /manage/main.aspx.
                switch (managerWeb.ChangePasswrod(UserID, oldPass, newPass))
                {
                    case 0:
                        PageRight("密码修改成功", "/manage/main.aspx");
                        break;
                    case 1:
                        PageError("该管理员ID不存在", "/manage/main.aspx");
                        break;
                    case 2:
                        PageError("旧密码错误", "/manage/main.aspx");
                        break;
                    default:
                        PageError("修改密码时发生意外错误", "/manage/main.aspx");
                        break;
                }
            }
        }
    }
}
