namespace VelmeRia.Web.user.blog
{
    public partial class myblog
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Literal LtrCount;
        protected global::System.Web.UI.WebControls.Repeater RptData;
        protected global::System.Web.UI.WebControls.Repeater RptImpact;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl DivPage;
    }
}
