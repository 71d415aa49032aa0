/*
 * Holds one static creation method per page class, each returning a new instance of that page
 * typed as object. The private constructor keeps the class itself from being instantiated, so its
 * members are reached only as static methods. Each method calls the page's constructor. Where that
 * constructor is shown, the first call per class also fills the class's shared dependency list.
 */
namespace __ASP {
    internal class FastObjectFactory_app_web_mv5zcgr4 {
        
        /// <summary>
        /// Private, so no instance of this holder class can be created from outside it.
        /// </summary>
        private FastObjectFactory_app_web_mv5zcgr4() {
        }
        
        /// <summary>
        /// Constructing the page sets its virtual path and script timeout. The first construction
        /// also builds its dependency list.
        /// </summary>
        private static object Create_ASP_scanstatus_aspx() {
            global::ASP.scanstatus_aspx @__r = new global::ASP.scanstatus_aspx();
            return @__r;
        }
        
        private static object Create_ASP_exportlicenses_aspx() {
            global::ASP.exportlicenses_aspx @__r = new global::ASP.exportlicenses_aspx();
            return @__r;
        }
        
        private static object Create_ASP_credentialcheck_aspx() {
            global::ASP.credentialcheck_aspx @__r = new global::ASP.credentialcheck_aspx();
            return @__r;
        }
        
        private static object Create_ASP_compilecheck_aspx() {
            global::ASP.compilecheck_aspx @__r = new global::ASP.compilecheck_aspx();
            return @__r;
        }
        
        /// <summary>
        /// Returns a new print preview page. Its data is loaded later, during the page lifecycle,
        /// not here.
        /// </summary>
        private static object Create_ASP_printpreview_aspx() {
            global::ASP.printpreview_aspx @__r = new global::ASP.printpreview_aspx();
            return @__r;
        }
        
        private static object Create_ASP_det_aspx() {
            global::ASP.det_aspx @__r = new global::ASP.det_aspx();
            return @__r;
        }
        
        private static object Create_ASP_api_aspx() {
            global::ASP.api_aspx @__r = new global::ASP.api_aspx();
            return @__r;
        }
        
        private static object Create_ASP_totalreport_aspx() {
            global::ASP.totalreport_aspx @__r = new global::ASP.totalreport_aspx();
            return @__r;
        }
        
        private static object Create_ASP_firstrun_aspx() {
            global::ASP.firstrun_aspx @__r = new global::ASP.firstrun_aspx();
            return @__r;
        }
        
        private static object Create_ASP_scannedpc_aspx() {
            global::ASP.scannedpc_aspx @__r = new global::ASP.scannedpc_aspx();
            return @__r;
        }
        
        private static object Create_ASP_exportfile_aspx() {
            global::ASP.exportfile_aspx @__r = new global::ASP.exportfile_aspx();
            return @__r;
        }
    }
}
