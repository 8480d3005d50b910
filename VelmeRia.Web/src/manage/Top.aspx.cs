namespace VelmeRia.Web.manage
{
    using global::System;

    /// <summary>
    /// Top 的摘要说明
    /// </summary>
    public class Top : UI.Page.ManagePage
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;

        /// <summary>
        /// The page_ load.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
