namespace VelmeRia.Web.user.friend
{
    public partial class findmsn
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Literal MsnCnt;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl MsnResult;
    }
}
