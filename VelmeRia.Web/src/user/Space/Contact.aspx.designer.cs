namespace VelmeRia.Web.user.Space
{
    public partial class UserContact
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
        protected global::System.Web.UI.HtmlControls.HtmlForm from1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanEmail;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spEmail;
        protected global::System.Web.UI.HtmlControls.HtmlInputText msn;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spMsn;
        protected global::System.Web.UI.HtmlControls.HtmlInputText gtalk;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spGtalk;
        protected global::System.Web.UI.HtmlControls.HtmlInputText qq;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spqq;
        protected global::System.Web.UI.HtmlControls.HtmlInputText skype;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spSkype;
        protected global::System.Web.UI.HtmlControls.HtmlInputText mobile;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spMobile;
        protected global::System.Web.UI.HtmlControls.HtmlInputText landphone;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spLandphone;
        protected global::System.Web.UI.HtmlControls.HtmlInputText address;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spAddress;
        protected global::System.Web.UI.HtmlControls.HtmlInputText website;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spWebsite;
    }
}
