namespace VelmeRia.Web.manage.user
{
    public partial class EducationEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlTitle pagetitle;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtUserId;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtID;
        protected global::System.Web.UI.HtmlControls.HtmlSelect SelType_0;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtSchoolName_0;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtShoolID_0;
        protected global::System.Web.UI.HtmlControls.HtmlSelect selAcademy_0;
        protected global::System.Web.UI.HtmlControls.HtmlSelect selYear_0;
    }
}
