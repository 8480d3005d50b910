namespace VelmeRia.Web.user.car
{
    public partial class signup
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl hname;
        protected global::System.Web.UI.HtmlControls.HtmlInputText Linkmen;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator6;
        protected global::System.Web.UI.HtmlControls.HtmlInputText mobile;
        protected global::System.Web.UI.HtmlControls.HtmlInputText tel;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator4;
        protected global::System.Web.UI.HtmlControls.HtmlInputText cartype;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected global::System.Web.UI.HtmlControls.HtmlInputText pnum;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
        protected global::System.Web.UI.HtmlControls.HtmlInputText CarPro;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea desc;
        protected global::System.Web.UI.HtmlControls.HtmlInputSubmit Submit1;
        protected global::System.Web.UI.WebControls.HiddenField Hid_Hid;
    }
}
