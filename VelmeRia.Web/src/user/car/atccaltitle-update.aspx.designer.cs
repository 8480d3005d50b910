namespace VelmeRia.Web.user.car
{
    public partial class CalUpdate
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlInputText name;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator vvalidator1;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea desc;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea sleep;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea food;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea tr;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea trs;
        protected global::System.Web.UI.HtmlControls.HtmlInputText mapparam;
        protected global::System.Web.UI.HtmlControls.HtmlInputSubmit Submit1;
        protected global::System.Web.UI.WebControls.HiddenField hid_calid;
    }
}
