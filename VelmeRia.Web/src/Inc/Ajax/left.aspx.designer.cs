namespace VelmeRia.Web.Inc.Ajax
{
    public partial class left
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
