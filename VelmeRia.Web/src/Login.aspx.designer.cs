public partial class manage_Login
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.WebControls.TextBox TxtName;
    protected global::System.Web.UI.WebControls.TextBox TxtPass;
    protected global::System.Web.UI.WebControls.TextBox TxtVerify;
    protected global::System.Web.UI.WebControls.Label LblError;
    protected global::System.Web.UI.WebControls.ImageButton IBtnLogin;
}
