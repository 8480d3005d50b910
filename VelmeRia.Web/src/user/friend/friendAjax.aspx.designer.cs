namespace VelmeRia.Web.user.friend
{
    public partial class friendAjax
    {
        protected global::System.Web.UI.HtmlControls.HtmlTitle pagetitle;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
