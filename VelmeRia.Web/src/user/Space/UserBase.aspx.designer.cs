namespace VelmeRia.Web.user.Space
{
    public partial class UserBase
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtYear;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtDay;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlSelect gender;
        protected global::System.Web.UI.HtmlControls.HtmlSelect birthyear;
        protected global::System.Web.UI.HtmlControls.HtmlSelect birthMonth;
        protected global::System.Web.UI.HtmlControls.HtmlSelect birthDay;
        protected global::System.Web.UI.HtmlControls.HtmlSelect birthPrivacy;
        protected global::System.Web.UI.HtmlControls.HtmlSelect zodiac;
        protected global::System.Web.UI.HtmlControls.HtmlSelect homeprovince;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidProvince;
        protected global::System.Web.UI.HtmlControls.HtmlSelect SelCity;
        protected global::System.Web.UI.HtmlControls.HtmlSelect vocation;
    }
}
