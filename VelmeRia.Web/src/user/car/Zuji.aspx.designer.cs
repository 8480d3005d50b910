namespace VelmeRia.Web.user.car
{
    public partial class Zuji
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor spacelink;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl h2title;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl mycontrol;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl viewtag;
    }
}
