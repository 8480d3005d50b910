namespace VelmeRia.Web.user.Album
{
    public partial class photos
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl tbcontrol;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl tb1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl tb2;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl tb3;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl noAlbum1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl UpNewPhoto;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl MyAlbum;
        protected global::System.Web.UI.WebControls.Repeater MyAlbumList;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl DivPage1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl FriendAlbum;
        protected global::System.Web.UI.WebControls.Repeater DataList1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl DivPage;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl noAlbum2;
    }
}
