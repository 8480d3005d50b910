namespace VelmeRia.Web.manage.admin
{
    public partial class adminEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.TextBox txtloginName;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequireName;
        protected global::System.Web.UI.WebControls.TextBox txtTrueName;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredEmail;
        protected global::System.Web.UI.WebControls.TextBox txtPwd;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txthidPwd;
        protected global::System.Web.UI.WebControls.Button Button1;
    }
}
