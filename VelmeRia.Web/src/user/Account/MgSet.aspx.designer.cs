namespace VelmeRia.Web.user.Account
{
    public partial class MgSet
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtMSN;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtGtalk;
    }
}
