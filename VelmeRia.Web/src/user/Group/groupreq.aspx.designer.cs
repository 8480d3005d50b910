namespace VelmeRia.Web.user.Group
{
    public partial class groupreq
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Label Lit_Cnt;
        protected global::System.Web.UI.WebControls.Repeater Rpt_RequestList;
        protected global::System.Web.UI.WebControls.Label Lit_Cnt1;
    }
}
