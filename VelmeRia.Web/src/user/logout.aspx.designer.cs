namespace VelmeRia.Web.user
{
    public partial class logout
    {
        protected global::System.Web.UI.HtmlControls.HtmlTitle pagetitle;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
