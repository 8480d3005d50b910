namespace VelmeRia.Web.user.Group
{
    public partial class GroupAddStep3
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_Suc;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_Error;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl H2_GroupName;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Li_Step1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Li_Step2;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Li_Step3;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Li_Step4;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea msg;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton Button1;
        protected global::System.Web.UI.WebControls.HiddenField Hid_GroupID;
        protected global::System.Web.UI.WebControls.HiddenField Hid_FriendID;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl FriendList;
    }
}
