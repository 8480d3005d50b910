namespace VelmeRia.Web.user.car
{
    public partial class memberlist
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Literal Lit_name;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A_ClubMember;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A_ReturnClub;
        protected global::System.Web.UI.WebControls.Literal Lit_ClubMemCnt;
        protected global::System.Web.UI.WebControls.Repeater Rpt_ClubMemList;
        protected global::System.Web.UI.WebControls.HiddenField Hid_ClubID;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl DivPage;
    }
}
