namespace VelmeRia.Web.user
{
    public partial class pokeCommonality
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
