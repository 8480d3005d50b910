namespace VelmeRia.Web.user.Group
{
    public partial class GroupDiscussInfo
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A_A_Return1;
        protected global::System.Web.UI.HtmlControls.HtmlImage Img_GroupIMG;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Span_GroupName;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A_Return;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl P_Count;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A_ReturnTop;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_Error;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_Suc;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl H_TopicName;
        protected global::System.Web.UI.WebControls.Repeater Rpt_ReList;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A_ReturnTop1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Div_OpTopic;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl DivPage;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Div_JoinGroup;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton but_Join;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Div_NewTopic;
        protected global::System.Web.UI.WebControls.HiddenField DisID;
        protected global::System.Web.UI.WebControls.HiddenField GroupID;
        protected global::System.Web.UI.WebControls.HiddenField IsReply;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea Content;
        protected global::System.Web.UI.WebControls.Button Button1;
    }
}
