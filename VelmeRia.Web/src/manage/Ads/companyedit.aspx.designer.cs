namespace VelmeRia.Web.manage.Ads
{
    public partial class companyedit
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.TextBox ComPanyName;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequireComPanyName;
        protected global::System.Web.UI.WebControls.TextBox Tel;
        protected global::System.Web.UI.WebControls.TextBox Contact;
        protected global::System.Web.UI.WebControls.TextBox Address;
        protected global::System.Web.UI.WebControls.DropDownList Province;
        protected global::System.Web.UI.WebControls.TextBox Intro;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredIntro;
        protected global::System.Web.UI.WebControls.Button Button1;
        protected global::System.Web.UI.WebControls.HiddenField Hid_ID;
    }
}
