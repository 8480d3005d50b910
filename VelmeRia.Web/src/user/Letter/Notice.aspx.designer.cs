namespace VelmeRia.Web.user.Letter
{
    public partial class Notice
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
        protected global::System.Web.UI.HtmlControls.HtmlForm Form1;
        protected global::System.Web.UI.WebControls.Repeater Rpt_Notice;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl DivPage;
    }
}
