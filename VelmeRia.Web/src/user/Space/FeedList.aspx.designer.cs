namespace VelmeRia.Web.user.Space
{
    public partial class FeedList
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
        protected global::System.Web.UI.WebControls.Repeater RptLog;
    }
}
