namespace VelmeRia.Web.manage.blog
{
    public partial class List
    {
        protected global::System.Web.UI.HtmlControls.HtmlTitle pagetitle;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Repeater RptData;
        protected global::System.Web.UI.WebControls.DropDownList Condtion;
        protected global::System.Web.UI.WebControls.TextBox Key;
        protected global::System.Web.UI.WebControls.DropDownList Order;
        protected global::System.Web.UI.WebControls.Button BtnSearch;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl DivPage;
    }
}
