namespace VelmeRia.Web.user.buyfriend
{
    public partial class index
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl nojoin;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton joingame;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl body;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl randomuser;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl meop;
        protected global::System.Web.UI.WebControls.Repeater myfriendsview;
        protected global::System.Web.UI.WebControls.Repeater boughtFriend;
        protected global::System.Web.UI.WebControls.Repeater Actions;
        protected global::System.Web.UI.WebControls.Repeater Actions1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl hosttitle;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl hostmsg;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl noslave;
        protected global::System.Web.UI.WebControls.Repeater Myslave;
    }
}
