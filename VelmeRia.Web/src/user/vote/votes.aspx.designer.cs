namespace VelmeRia.Web.user.vote
{
    public partial class votes
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl myaddvote10;
        protected global::System.Web.UI.WebControls.Literal username;
        protected global::System.Web.UI.WebControls.Literal myaddCnt;
        protected global::System.Web.UI.WebControls.Repeater Rpt_myaddvote;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divPage;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl moreavote;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl myjoinvote10;
        protected global::System.Web.UI.WebControls.Repeater Rpt_myjoinvote;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl morejvote;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divPage1;
    }
}
