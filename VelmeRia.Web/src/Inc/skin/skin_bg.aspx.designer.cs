namespace VelmeRia.Web.Inc.skin
{
    public partial class skin_bg
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
