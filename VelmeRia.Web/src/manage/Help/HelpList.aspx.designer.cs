namespace VelmeRia.Web.manage.Help
{
    public partial class HelpList
    {
        protected global::System.Web.UI.HtmlControls.HtmlTitle pagetitle;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Repeater Rpt_UserList;
        protected global::System.Web.UI.WebControls.TextBox Key;
        protected global::System.Web.UI.WebControls.Button Button1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl DivPage;
    }
}
