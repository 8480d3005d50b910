namespace VelmeRia.Web.user.Group
{
    public partial class CalraNia
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Repeater Rpt_CalraNia;
    }
}
