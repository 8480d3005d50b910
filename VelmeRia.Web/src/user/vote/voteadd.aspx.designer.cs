namespace VelmeRia.Web.user.vote
{
    public partial class voteadd
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_Error;
        protected global::System.Web.UI.WebControls.TextBox Title;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequireTitle;
        protected global::System.Web.UI.WebControls.TextBox Intro;
        protected global::System.Web.UI.WebControls.RadioButtonList Mode;
        protected global::System.Web.UI.WebControls.CheckBox isEnd;
        protected global::System.Web.UI.HtmlControls.HtmlInputText EndTime;
        protected global::System.Web.UI.WebControls.CheckBox IsFriend;
        protected global::System.Web.UI.WebControls.Button Button1;
        protected global::System.Web.UI.WebControls.HiddenField OpNum;
    }
}
