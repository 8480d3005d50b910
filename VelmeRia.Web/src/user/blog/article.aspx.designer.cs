namespace VelmeRia.Web.user.blog
{
    public partial class article
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlImage ImgPortrait;
        protected global::System.Web.UI.WebControls.Literal LtrNum;
        protected global::System.Web.UI.WebControls.HyperLink HypList;
        protected global::System.Web.UI.WebControls.Literal LtrTitle;
        protected global::System.Web.UI.WebControls.Literal LtrTime;
        protected global::System.Web.UI.WebControls.Literal LtrContent;
        protected global::System.Web.UI.WebControls.Literal LtrReads;
        protected global::System.Web.UI.WebControls.Literal LtrComments;
        protected global::System.Web.UI.WebControls.Repeater RptComment;
    }
}
