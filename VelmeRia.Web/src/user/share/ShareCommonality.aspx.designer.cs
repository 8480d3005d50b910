namespace VelmeRia.Web.user.share
{
    public partial class ShareCommonality
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl span_Receiver;
    }
}
