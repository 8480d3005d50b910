namespace VelmeRia.Web.user.blog
{
    public partial class edit
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl DivError;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl DivDS;
        protected global::System.Web.UI.WebControls.Literal LtrCaption;
        protected global::System.Web.UI.WebControls.TextBox TxtTitle;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea TxtContent;
        protected global::System.Web.UI.WebControls.DropDownList DdlPrvcy;
        protected global::System.Web.UI.WebControls.HiddenField HidBlogId;
        protected global::System.Web.UI.WebControls.HiddenField HidIsDraft;
        protected global::System.Web.UI.WebControls.HiddenField calid;
        protected global::System.Web.UI.WebControls.Button BtnSave;
        protected global::System.Web.UI.WebControls.Button BtnDraft;
        protected global::System.Web.UI.WebControls.Button BtnDel;
    }
}
