namespace VelmeRia.Web.user.Props
{
    public partial class SendWeb
    {
        protected global::System.Web.UI.HtmlControls.HtmlTitle pagetitle;
    }
}
