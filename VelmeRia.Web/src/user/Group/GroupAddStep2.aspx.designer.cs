namespace VelmeRia.Web.user.Group
{
    public partial class GroupAddStep2
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_Error;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_Suc;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Em_GroupName;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Li_Step1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Li_Step2;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Li_Step3;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Li_Step4;
        protected global::System.Web.UI.HtmlControls.HtmlImage IMG;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Div_UpPic;
        protected global::System.Web.UI.HtmlControls.HtmlInputFile picture;
        protected global::System.Web.UI.HtmlControls.HtmlInputSubmit submit1;
        protected global::System.Web.UI.WebControls.HiddenField Hid_GroupID;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Div_Result;
    }
}
