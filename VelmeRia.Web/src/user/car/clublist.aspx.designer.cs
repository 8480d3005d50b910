namespace VelmeRia.Web.user.car
{
    public partial class clublist
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlInputText Key;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl li_list;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl li_rec;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl P_Result;
        protected global::System.Web.UI.WebControls.Literal Lit_intro;
        protected global::System.Web.UI.WebControls.Repeater Rpt_clublist;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl DivResult;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl DivPage;
    }
}
