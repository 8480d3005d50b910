namespace VelmeRia.Web.manage.System
{
    public partial class SysEmail
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlSelect selType;
        protected global::System.Web.UI.HtmlControls.HtmlSelect selLable;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea txtContent;
        protected global::System.Web.UI.WebControls.Button Button1;
    }
}
