/*
 * Builds the JavaScript for ~/js/FirstRun.js.aspx, which shows a loading overlay, posts the wizard
 * form and loads the next step into the first-run dialog. Output is written from stored blocks
 * with the path prefix between them, and the page sends no-cache headers so the script is fetched
 * fresh on every request. Static fields hold the resource and the dependency list, loaded once by
 * the constructor and applied in FrameworkInitialize.
 */
using System.Web;

namespace ASP {
    [System.Runtime.CompilerServices.CompilerGlobalScope()]
    public class js_firstrun_js_aspx : System.Web.UI.Page, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        /// <summary>
        /// Ensures ReadStringResource and GetWrappedFileDependencies run only on the first
        /// construction of this type.
        /// </summary>
        private static bool __initialized;
        private static object __stringResource;
        private static object __fileDependencies;
        [System.Diagnostics.DebuggerNonUserCode()]
        public js_firstrun_js_aspx() {
            this.AppRelativeVirtualPath = "~/js/FirstRun.js.aspx";
            if ((__initialized == false)) {
                __stringResource = this.ReadStringResource();
                string[] dependencies;
                dependencies = new string[1];
                dependencies[0] = "~/js/FirstRun.js.aspx";
                __fileDependencies = this.GetWrappedFileDependencies(dependencies);
                __initialized = true;
            }
            // Timeout in seconds, applied again on every construction.
            base.Server.ScriptTimeout = 30000000;
        }

        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// No automatic handler wiring; the render delegate is the only output path.
        /// </summary>
        protected override bool SupportAutoEvents {
            get {
                return false;
            }
        }

        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(js_firstrun_js_aspx __ctrl) {
            // JavaScript content in UTF-8, with no view state or event validation.
            __ctrl.ContentType = "text/javascript";
            __ctrl.ResponseEncoding = "utf-8";
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }

        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            base.Response.CacheControl = "no-cache";
            base.Response.AddHeader("Pragma", "no-cache");
            base.Response.Expires = -1;
            // The overlay markup is a script string; its image src is completed by the path prefix
            // and the next block.
            __w.Write("\r\n\r\n//loading screen\r\nvar load = \"<div id=\'loadingDialog\' class=\'ui-widget-overlay\' style=\'position:fixed;text-align: center; width: 100%; height: 100%; z-index: 1009;\'><img style=\'position:fixed;top:50%;left:50%; z-index: 1020;\' src=\'");
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 674435, 0x209, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 674956, 0x17e8, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 681076, 0x7ac, true);
            __w.Write(GARTATRO.General.PathPrefix());
            // Posts the serialized #frmwizard to wizard.aspx, and on a "success" status loads the
            // following wizard page into #FirstRunDialog.
            __w.Write("wizard.aspx\", $(\"#frmwizard\").serialize(), function (data, textdata) {\r\n            //wizard completed\r\n            if (textdata == \"success\") {\r\n                //wizard2 laden (scan progress)\r\n                $(\"#FirstRunDialog\").load(\"");
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 683040, 0x39d, true);
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // The resource pointer must be set before the render delegate copies blocks from it.
            this.SetStringResourcePointer(__stringResource, 0);
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(__fileDependencies);
            // Enables validation for later reads of the request collections.
            this.Request.ValidateInput();
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return -957128423;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
