namespace VelmeRia.Web.user.Financial
{
    public partial class AddUpdateFamily
    {
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtYear;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtDay;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtID;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtName;
        protected global::System.Web.UI.HtmlControls.HtmlSelect gender;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtTime;
    }
}
