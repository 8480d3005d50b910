namespace VelmeRia.Web.Inc.skin
{
    public partial class SkinList
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
