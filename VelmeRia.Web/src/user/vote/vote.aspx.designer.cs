namespace VelmeRia.Web.user.vote
{
    public partial class vote
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Literal AddTime;
        protected global::System.Web.UI.WebControls.Literal Title;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl govote;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl result;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl myvoteinfo;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lefter;
        protected global::System.Web.UI.WebControls.Repeater Rpt_friendvote;
        protected global::System.Web.UI.WebControls.Repeater Rpt_otherdvote;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl righter;
        protected global::System.Web.UI.WebControls.Repeater Rpt_uservote;
        protected global::System.Web.UI.WebControls.Repeater Rpt_fjoinvote;
    }
}
