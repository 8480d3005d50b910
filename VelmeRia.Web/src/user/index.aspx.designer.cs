namespace VelmeRia.Web.user
{
    public partial class index
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_Suc;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_Error;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl t1;
        protected global::System.Web.UI.HtmlControls.HtmlForm Form1;
        protected global::System.Web.UI.HtmlControls.HtmlSelect selBegin;
        protected global::System.Web.UI.HtmlControls.HtmlSelect selEnd;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl RecUser;
    }
}
