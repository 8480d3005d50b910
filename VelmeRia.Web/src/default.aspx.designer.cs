namespace VelmeRia.Web
{
    public partial class _default
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
    }
}
