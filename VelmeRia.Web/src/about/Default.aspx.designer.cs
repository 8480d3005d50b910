namespace VelmeRia.Web.about
{
    public partial class _default
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
