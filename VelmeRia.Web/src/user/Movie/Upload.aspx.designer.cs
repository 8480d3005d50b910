namespace VelmeRia.Web.user.Movie
{
    public partial class Upload
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl H_Title;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_Suc;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_Error;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor a_Return;
        protected global::System.Web.UI.HtmlControls.HtmlImage Img;
        protected global::System.Web.UI.HtmlControls.HtmlInputFile upfile;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton Button1;
        protected global::System.Web.UI.WebControls.HiddenField HidMovieID;
    }
}
