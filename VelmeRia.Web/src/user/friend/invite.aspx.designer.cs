namespace VelmeRia.Web.user.friend
{
    public partial class invite
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
    }
}
