namespace VelmeRia.Web.user.Financial
{
    public partial class FamilyList
    {
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtYear;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtDay;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtID;
        protected global::System.Web.UI.WebControls.Repeater RptFamily;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl DivPage;
    }
}
