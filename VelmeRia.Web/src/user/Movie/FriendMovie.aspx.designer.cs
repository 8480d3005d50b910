namespace VelmeRia.Web.user.Movie
{
    public partial class FriendMovie
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Literal Lit_SortName;
        protected global::System.Web.UI.HtmlControls.HtmlInputText moviename;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl span_MCnt;
        protected global::System.Web.UI.WebControls.Repeater Rpt_FriendMovie;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl DivPage;
        protected global::System.Web.UI.WebControls.Repeater Rpt_HotMovie;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl span_ThinkCnt;
        protected global::System.Web.UI.WebControls.Repeater Rpt_ThinkLookMovie;
    }
}
