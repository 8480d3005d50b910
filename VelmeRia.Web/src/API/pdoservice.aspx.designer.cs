namespace VelmeRia.Web.API
{
    public partial class pdoservice
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
