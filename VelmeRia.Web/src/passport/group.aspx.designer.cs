namespace VelmeRia.Web.passport
{
    public partial class group
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
