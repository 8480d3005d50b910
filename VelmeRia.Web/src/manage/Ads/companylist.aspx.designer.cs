namespace VelmeRia.Web.manage.Ads
{
    public partial class companylist
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Repeater Rpt_companyList;
        protected global::System.Web.UI.WebControls.TextBox Key;
        protected global::System.Web.UI.WebControls.Button Button1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl DivPage;
    }
}
