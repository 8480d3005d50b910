namespace VelmeRia.Web.user.privacy
{
    public partial class _default
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl profile;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl wrap;
        protected global::System.Web.UI.WebControls.Repeater albumform;
    }
}
