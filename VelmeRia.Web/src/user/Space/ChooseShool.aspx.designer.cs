namespace VelmeRia.Web.user.Space
{
    public partial class ChooseShool
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtDegreeID;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtFlag;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtArea;
        protected global::System.Web.UI.HtmlControls.HtmlSelect selPr;
        protected global::System.Web.UI.HtmlControls.HtmlSelect selCity;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanContent;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtSearch;
    }
}
