namespace VelmeRia.Web.user.car
{
    public partial class atclist
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl atc1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl atc2;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl sucmsg;
        protected global::System.Web.UI.WebControls.Repeater Rpt_AtcList;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl DivPage;
    }
}
