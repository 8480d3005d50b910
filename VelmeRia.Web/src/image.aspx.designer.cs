namespace VelmeRia.Web
{
    public partial class Image
    {
        protected global::System.Web.UI.HtmlControls.HtmlTitle pagetitle;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
