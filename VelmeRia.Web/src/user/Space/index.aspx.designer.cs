namespace VelmeRia.Web.user.Space
{
    public partial class index
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtUserName;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtProvince;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtSpace;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtMsg;

        protected global::System.Web.UI.WebControls.Repeater RptFriend;

        protected global::System.Web.UI.WebControls.Repeater RptBlog;

        protected global::System.Web.UI.WebControls.Repeater RptShare;

        protected global::System.Web.UI.WebControls.Repeater RptMovie;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divGroup;

        protected global::System.Web.UI.WebControls.Repeater RptUserInfo;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl minifeed;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl feedlist;

        protected global::System.Web.UI.WebControls.Repeater RptPhoto;

        protected global::System.Web.UI.WebControls.Repeater RptRss;

        protected global::System.Web.UI.WebControls.Repeater RptCareer;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divWord;
    }
}
