namespace VelmeRia.Web.user.Props
{
    public partial class Receive
    {
        protected global::System.Web.UI.HtmlControls.HtmlTitle pagetitle;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
