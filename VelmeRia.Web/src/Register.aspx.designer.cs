namespace VelmeRia.Web
{
    public partial class Register
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
    }
}
