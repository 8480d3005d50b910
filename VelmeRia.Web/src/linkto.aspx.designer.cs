public partial class user_share_LinkTo
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
}
