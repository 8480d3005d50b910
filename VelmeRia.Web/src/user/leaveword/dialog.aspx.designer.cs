namespace VelmeRia.Web.user.leaveword
{
    public partial class dialog
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlImage ImgPortrait;
        protected global::System.Web.UI.WebControls.Literal LtrCaption;
        protected global::System.Web.UI.WebControls.Literal LtrNum;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl DivPost;
        protected global::System.Web.UI.WebControls.Repeater RptData;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl DivPage;
    }
}
