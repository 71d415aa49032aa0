/*
 * Builds the JavaScript for ~/js/jquery.MultiFile.js.aspx from three stored blocks, with the path
 * prefix written between them. A constructor run loads the shared resource and dependency list
 * into static fields once, and FrameworkInitialize connects them to this page before the render
 * delegate writes the output.
 */
using System.Web;

namespace ASP {
    [System.Runtime.CompilerServices.CompilerGlobalScope()]
    public class js_jquery_multifile_js_aspx : System.Web.UI.Page, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        /// <summary>
        /// Guards the one-time loading of the static resource and dependency fields used by all
        /// instances.
        /// </summary>
        private static bool __initialized;
        private static object __stringResource;
        private static object __fileDependencies;
        [System.Diagnostics.DebuggerNonUserCode()]
        public js_jquery_multifile_js_aspx() {
            this.AppRelativeVirtualPath = "~/js/jquery.MultiFile.js.aspx";
            if ((__initialized == false)) {
                __stringResource = this.ReadStringResource();
                string[] dependencies;
                dependencies = new string[1];
                dependencies[0] = "~/js/jquery.MultiFile.js.aspx";
                __fileDependencies = this.GetWrappedFileDependencies(dependencies);
                __initialized = true;
            }
            // Timeout in seconds, applied on every construction.
            base.Server.ScriptTimeout = 30000000;
        }

        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// No automatic event wiring; only the render delegate writes output.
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
        private void __BuildControlTree(js_jquery_multifile_js_aspx __ctrl) {
            // Served as UTF-8 JavaScript with view state and event validation disabled.
            __ctrl.ContentType = "text/javascript";
            __ctrl.ResponseEncoding = "utf-8";
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }

        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            // Seven-day expiry (0x2760 minutes) with no cache override.
            base.Response.Expires = 0x2760;
            // The final false marks this block as not ASCII-only, so it is written as UTF-8 text;
            // the two later blocks are flagged ASCII-only.
            this.WriteUTF8ResourceString(__w, 429546, 21047, false);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 450593, 480, true);
            __w.Write(GARTATRO.General.PathPrefix());
            // 0x294e is 10574 bytes, the length of the last block, which starts right where the
            // previous one ends (451073 = 450593 + 480).
            this.WriteUTF8ResourceString(__w, 451073, 0x294e, true);
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // The pointer must be set before the render delegate copies blocks by offset.
            this.SetStringResourcePointer(__stringResource, 0);
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(__fileDependencies);
            // Later reads of the request collections are validated.
            this.Request.ValidateInput();
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return -1252864441;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
