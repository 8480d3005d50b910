namespace VelmeRia.Web.user.friend
{
    public partial class inviterec
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Literal LtrCaption;
        protected global::System.Web.UI.WebControls.HyperLink HlkLink;
        protected global::System.Web.UI.WebControls.Repeater RptData;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl DivPage;
        protected global::System.Web.UI.WebControls.Literal LtrConfirmCount;
        protected global::System.Web.UI.WebControls.Literal LtrPendingCount;
    }
}
