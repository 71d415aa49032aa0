namespace ASP {
    
    
    public partial class helpdesk_helpdeskactions_aspx {
        
        /// <summary>Declaración del control form1.</summary>
        /// <remarks>
        /// Campo generado automáticamente.
        /// Para modificarlo, mueva la declaración del campo del archivo de diseñador al archivo de código subyacente.
        /// </remarks>
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
