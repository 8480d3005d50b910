namespace VelmeRia.Web.manage.System
{
    public partial class SysKeyWord
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.HtmlControls.HtmlTextArea txtKey;

        protected global::System.Web.UI.HtmlControls.HtmlTextArea txtName;

        protected global::System.Web.UI.WebControls.RadioButtonList radreg;

        protected global::System.Web.UI.WebControls.Button Button1;
    }
}
