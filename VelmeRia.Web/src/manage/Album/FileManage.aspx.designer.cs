namespace VelmeRia.Web.manage.Album
{
    public partial class FileManage
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlTitle pagetitle;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Repeater FileView;
        protected global::System.Web.UI.WebControls.Button delFile;
    }
}
