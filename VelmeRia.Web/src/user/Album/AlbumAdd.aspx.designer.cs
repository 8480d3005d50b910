namespace VelmeRia.Web.user.Album
{
    public partial class AlbumAdd
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
        protected global::System.Web.UI.HtmlControls.HtmlForm Form1;
        protected global::System.Web.UI.WebControls.DropDownList r;
    }
}
