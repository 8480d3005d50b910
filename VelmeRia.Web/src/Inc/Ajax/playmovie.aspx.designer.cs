namespace VelmeRia.Web.Inc.Ajax {
    
    
    public partial class playmovie {
        
        /// <summary>
        /// pagetitle Control
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.HtmlControls.HtmlTitle pagetitle;
        
        /// <summary>
        /// form1 Control
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
