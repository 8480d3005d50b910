namespace VelmeRia.Web.user.Space
{
    public partial class UserHeadPhoto
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
        protected global::System.Web.UI.HtmlControls.HtmlForm uploadpicture;
    }
}
