namespace VelmeRia.Web.user.friend
{
    public partial class search
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
    }
}
