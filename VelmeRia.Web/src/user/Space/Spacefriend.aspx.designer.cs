namespace VelmeRia.Web.user.Space
{
    public partial class Spacefriend
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
    }
}
