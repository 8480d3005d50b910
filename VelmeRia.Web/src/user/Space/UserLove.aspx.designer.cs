namespace VelmeRia.Web.user.Space
{
    public partial class UserLove
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea Favourite;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea FavMusics;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea FavMovies;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea FavCartoons;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea FavGames;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea FavSports;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea FavBooks;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea FavAdages;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea AppreciateMen;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea Presetation;
    }
}
