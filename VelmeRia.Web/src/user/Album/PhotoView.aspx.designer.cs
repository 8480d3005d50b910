namespace VelmeRia.Web.user.Album
{
    public partial class PhotoView
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl imghead;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl h2title;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl returnaction;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl toc;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl awrap;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl wrap;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl quanview;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl photoabout;
        protected global::System.Web.UI.WebControls.Repeater RptData;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl DivPage;
    }
}
