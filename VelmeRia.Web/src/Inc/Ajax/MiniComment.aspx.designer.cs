namespace VelmeRia.Web.Inc.Ajax
{
    public partial class MiniComment
    {
        protected global::System.Web.UI.HtmlControls.HtmlTitle pagetitle;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
