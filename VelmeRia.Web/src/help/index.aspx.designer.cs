namespace VelmeRia.Web.help
{
    public partial class index
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divContent;
    }
}
