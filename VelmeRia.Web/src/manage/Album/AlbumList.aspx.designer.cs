namespace VelmeRia.Web.manage.Album
{
    public partial class AlbumList
    {
        protected global::System.Web.UI.HtmlControls.HtmlTitle pagetitle;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Repeater RptData;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl DivPage;
        protected global::System.Web.UI.WebControls.Button delAlbum;
        protected global::System.Web.UI.WebControls.TextBox Key;
    }
}
