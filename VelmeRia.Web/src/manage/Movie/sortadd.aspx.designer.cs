namespace VelmeRia.Web.manage.Movie
{
    public partial class sortadd
    {
        protected global::System.Web.UI.HtmlControls.HtmlTitle pagetitle;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.TextBox SortName;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequireSortName;
        protected global::System.Web.UI.WebControls.Button Button1;
    }
}
