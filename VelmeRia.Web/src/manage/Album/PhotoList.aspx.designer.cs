namespace VelmeRia.Web.manage.Album
{
    public partial class PhotoList
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlTitle pagetitle;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Repeater RptData;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl DivPage;
        protected global::System.Web.UI.WebControls.Button lockPhoto;
        protected global::System.Web.UI.WebControls.Button setCover;
        protected global::System.Web.UI.WebControls.Button delPhoto;
        protected global::System.Web.UI.WebControls.TextBox Key;
    }
}
