namespace VelmeRia.Web.user.friend
{
    public partial class invitegtalk
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
        protected global::System.Web.UI.WebControls.Literal Cnt;
    }
}
