namespace VelmeRia.Web.user.friend
{
    public partial class finder
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
    }
}
