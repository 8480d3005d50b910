namespace VelmeRia.Web.user.Space
{
    public partial class EducationInfo
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtCount;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtRes;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtDree;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtDelID;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_Suc;
        protected global::System.Web.UI.HtmlControls.HtmlForm from1;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtID_0;
        protected global::System.Web.UI.HtmlControls.HtmlSelect SelType_0;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtSchoolName_0;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtShoolID_0;
        protected global::System.Web.UI.HtmlControls.HtmlSelect selYear_0;
        protected global::System.Web.UI.HtmlControls.HtmlSelect selAcademy_0;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtID_1;
        protected global::System.Web.UI.HtmlControls.HtmlSelect SelType_1;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtSchoolName_1;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtShoolID_1;
        protected global::System.Web.UI.HtmlControls.HtmlSelect selYear_1;
        protected global::System.Web.UI.HtmlControls.HtmlSelect selAcademy_1;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtID_2;
        protected global::System.Web.UI.HtmlControls.HtmlSelect SelType_2;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtSchoolName_2;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtShoolID_2;
        protected global::System.Web.UI.HtmlControls.HtmlSelect selYear_2;
        protected global::System.Web.UI.HtmlControls.HtmlSelect selAcademy_2;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtID_3;
        protected global::System.Web.UI.HtmlControls.HtmlSelect SelType_3;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtSchoolName_3;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtShoolID_3;
        protected global::System.Web.UI.HtmlControls.HtmlSelect selYear_3;
        protected global::System.Web.UI.HtmlControls.HtmlSelect selAcademy_3;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtID_4;
        protected global::System.Web.UI.HtmlControls.HtmlSelect SelType_4;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtSchoolName_4;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtShoolID_4;
        protected global::System.Web.UI.HtmlControls.HtmlSelect selYear_4;
        protected global::System.Web.UI.HtmlControls.HtmlSelect selAcademy_4;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtID_5;
        protected global::System.Web.UI.HtmlControls.HtmlSelect SelType_5;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtSchoolName_5;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtShoolID_5;
        protected global::System.Web.UI.HtmlControls.HtmlSelect selYear_5;
        protected global::System.Web.UI.HtmlControls.HtmlSelect selAcademy_5;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtID_6;
        protected global::System.Web.UI.HtmlControls.HtmlSelect SelType_6;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtSchoolName_6;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtShoolID_6;
        protected global::System.Web.UI.HtmlControls.HtmlSelect selYear_6;
        protected global::System.Web.UI.HtmlControls.HtmlSelect selAcademy_6;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtID_7;
        protected global::System.Web.UI.HtmlControls.HtmlSelect SelType_7;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtSchoolName_7;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtShoolID_7;
        protected global::System.Web.UI.HtmlControls.HtmlSelect selYear_7;
        protected global::System.Web.UI.HtmlControls.HtmlSelect selAcademy_7;
    }
}
