namespace VelmeRia.Web.user.Movie
{
    public partial class TopFriend
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Literal Lit_SortName;
        protected global::System.Web.UI.HtmlControls.HtmlInputText moviename;
        protected global::System.Web.UI.WebControls.Repeater Rpt_TopFriend;
    }
}
