namespace VelmeRia.Web.user
{
    public partial class Search
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
        protected global::System.Web.UI.HtmlControls.HtmlForm Form1;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtCity;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtBegin;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtEnd;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtSex;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtUs;
        protected global::System.Web.UI.HtmlControls.HtmlSelect selBegin;
        protected global::System.Web.UI.HtmlControls.HtmlSelect selEnd;
        protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox CheTX;
        protected global::System.Web.UI.WebControls.Repeater RptData;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl DivPage;
    }
}
