namespace VelmeRia.Web.user.vote
{
    public partial class fnvote
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Repeater Rpt_fnvote;
        protected global::System.Web.UI.WebControls.Repeater Rpt_fjoinvote;
        protected global::System.Web.UI.WebControls.Repeater Rpt_hotvote;
    }
}
