namespace VelmeRia.Web.manage
{
    public partial class Menu
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl getMenu;
    }
}
