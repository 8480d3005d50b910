namespace VelmeRia.Web.user.Movie
{
    public partial class Movie
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl em_Name;
        protected global::System.Web.UI.WebControls.Literal Lit_SortName;
        protected global::System.Web.UI.HtmlControls.HtmlInputText moviename;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl span_Name;
        protected global::System.Web.UI.HtmlControls.HtmlImage Img_Movie;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A_Upload;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl p_result;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl span_star;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor a_Think;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor a_NoThink;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Common;
        protected global::System.Web.UI.WebControls.HiddenField HidMovieID;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl MovieListURL;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl span_Cnt;
        protected global::System.Web.UI.WebControls.Repeater Rpt_Comm;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl span_Director;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl span_Billing;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor a_Year;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl sapn_Sort;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl span_Gut;
        protected global::System.Web.UI.WebControls.Repeater Rpt_HotMovie;
    }
}
