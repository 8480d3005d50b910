namespace VelmeRia.Web.Inc.skin
{
    public partial class skin_tit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
