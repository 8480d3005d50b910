namespace VelmeRia.Web.user.car
{
    public partial class myclub
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl P_Result;
        protected global::System.Web.UI.WebControls.Literal Lit_clubcnt;
        protected global::System.Web.UI.WebControls.Repeater Rpt_myclub;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl DivPage;
    }
}
