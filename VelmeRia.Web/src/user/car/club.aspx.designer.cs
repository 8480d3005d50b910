namespace VelmeRia.Web.user.car
{
    public partial class club
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Literal Lit_name;
        protected global::System.Web.UI.WebControls.Literal Lit_Type;
        protected global::System.Web.UI.WebControls.Literal Lit_clubAnnounce;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl ul_Op;
        protected global::System.Web.UI.WebControls.Literal Lit_UCnt;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A_AllMember;
        protected global::System.Web.UI.WebControls.Repeater Rpt_MemberList;
        protected global::System.Web.UI.WebControls.Repeater Rpt_ClubAdminList;
        protected global::System.Web.UI.WebControls.Literal Li_clubDesc;
        protected global::System.Web.UI.WebControls.Literal Lit_Cnt;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor atcadd;
        protected global::System.Web.UI.WebControls.Repeater Rpt_AtcList;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl DivPage;
        protected global::System.Web.UI.WebControls.DataList myalbum;
    }
}
