namespace VelmeRia.Web.user.Letter
{
    public partial class WriteLetter
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_Suc;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_Error;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl span_Receiver;
        protected global::System.Web.UI.HtmlControls.HtmlInputText Txt_Receiver;
        protected global::System.Web.UI.WebControls.HiddenField Hid_UserID;
        protected global::System.Web.UI.HtmlControls.HtmlInputText Txt_Title;
        protected global::System.Web.UI.WebControls.TextBox Txt_Content;
        protected global::System.Web.UI.WebControls.Button Button1;
    }
}
