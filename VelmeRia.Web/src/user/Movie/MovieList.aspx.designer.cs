namespace VelmeRia.Web.user.Movie
{
    public partial class MovieList
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Literal Lit_SortName;
        protected global::System.Web.UI.HtmlControls.HtmlInputText moviename;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl DivPage;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl DivResult;
        protected global::System.Web.UI.WebControls.Repeater Rpt_MovieList;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl DivPage1;
    }
}
