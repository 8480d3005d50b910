namespace VelmeRia.Web.manage.Movie
{
    public partial class piclist
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlTitle pagetitle;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Literal Lit_MovieName;
        protected global::System.Web.UI.WebControls.DataList Rpt_MoviePicList;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl DivPage;
        protected global::System.Web.UI.WebControls.HiddenField HidMID;
    }
}
