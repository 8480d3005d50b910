namespace VelmeRia.Web.user.Space.profileedit
{
    public partial class setSpacebg
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl showMessageDiv;
    }
}
