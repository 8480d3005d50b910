namespace VelmeRia.Web.Inc.Ajax
{
    public partial class Dynamic
    {
        protected global::System.Web.UI.HtmlControls.HtmlTitle pagetitle;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
