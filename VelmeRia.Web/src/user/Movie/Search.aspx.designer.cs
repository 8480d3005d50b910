namespace VelmeRia.Web.user.Movie
{
    public partial class Search
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Literal Lit_SortName;
        protected global::System.Web.UI.HtmlControls.HtmlInputText moviename;
        protected global::System.Web.UI.WebControls.Literal Lit_Cnt;
        protected global::System.Web.UI.WebControls.Literal Lit_Type;
        protected global::System.Web.UI.WebControls.Literal Lit_Key;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl DivResult;
        protected global::System.Web.UI.WebControls.Repeater Rpt_List;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl DivPage;
    }
}
