namespace VelmeRia.Web
{
    public partial class guestbook
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl content;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Div1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_Suc;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_Error;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl p_return;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl list;
        protected global::System.Web.UI.WebControls.Repeater Rpt_SysNotepad;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl DivPage;
        protected global::System.Web.UI.WebControls.TextBox question;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator Requirequestion;
        protected global::System.Web.UI.WebControls.Button Button1;
    }
}
