namespace VelmeRia.Web.Inc.Ajax.BuyFriend
{
    public partial class aop
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
