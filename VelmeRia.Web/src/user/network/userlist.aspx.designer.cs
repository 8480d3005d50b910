namespace VelmeRia.Web.user.network
{
    public partial class userlist
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor AResume;
        protected global::System.Web.UI.WebControls.Repeater RptData;
    }
}
