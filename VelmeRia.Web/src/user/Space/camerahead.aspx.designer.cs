namespace VelmeRia.Web.user.Space
{
    public partial class camerahead
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
    }
}
