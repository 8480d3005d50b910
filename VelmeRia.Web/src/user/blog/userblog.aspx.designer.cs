namespace VelmeRia.Web.user.blog
{
    public partial class userblog
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlImage ImgPortrait;
        protected global::System.Web.UI.WebControls.Literal LtrNum;
        protected global::System.Web.UI.WebControls.Repeater RptData;
        protected global::System.Web.UI.WebControls.Repeater RptImpact;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl DivPage;
    }
}
