namespace VelmeRia.Web.user.faxie
{
    public partial class _default
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
    }
}
