namespace VelmeRia.Web.user
{
    public partial class retrieve
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
    }
}
