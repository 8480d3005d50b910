namespace VelmeRia.Web.user.car
{
    public partial class atc
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl P_Result;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl cname;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl hname;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl calcount;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor modifyatc;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor addCal;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl sucmsg;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl ERRMSG;
        protected global::System.Web.UI.WebControls.DataList hidmember;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl hdAlbum;
        protected global::System.Web.UI.WebControls.DataList myalbum;
        protected global::System.Web.UI.WebControls.Repeater myBlog;
        protected global::System.Web.UI.WebControls.Repeater RptData;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl DivPage;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea body1;
        protected global::System.Web.UI.WebControls.HiddenField hid;
        protected global::System.Web.UI.HtmlControls.HtmlInputSubmit sendcomments;
    }
}
