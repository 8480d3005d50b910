namespace VelmeRia.Web.manage.Financial
{
    public partial class FinancialType
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtID;
        protected global::System.Web.UI.HtmlControls.HtmlSelect selType0;
        protected global::System.Web.UI.HtmlControls.HtmlSelect selType1;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtName;
    }
}
