namespace VelmeRia.Web.user.Album
{
    public partial class sPhotoEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
    }
}
