namespace VelmeRia.Web.user.Letter
{
    public partial class Inbox
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
        protected global::System.Web.UI.HtmlControls.HtmlForm Form1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl span_Count;
        protected global::System.Web.UI.WebControls.Repeater Rpt_Inbox;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl DivPage;
    }
}
