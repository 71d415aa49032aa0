/*
 * Builds the JavaScript for ~/js/ConfigTable.js.aspx from stored script blocks, with the path
 * prefix and the values returned by Tr.Do written between them. The resource and the dependency
 * list are loaded once into static fields, and FrameworkInitialize points the page at them before
 * the render delegate runs.
 */
using System.Web;

namespace ASP
{            
    [System.Runtime.CompilerServices.CompilerGlobalScope()]
    public class js_configtable_js_aspx : System.Web.UI.Page, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler
    {
        /// <summary>
        /// Guards the one-time loading of the two static fields below, which all later instances
        /// share.
        /// </summary>
        private static bool __initialized;
        private static object __stringResource;
        private static object __fileDependencies;
        [System.Diagnostics.DebuggerNonUserCode()]
        public js_configtable_js_aspx()
        {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/js/ConfigTable.js.aspx";
            if ((__initialized == false))
            {
                __stringResource = this.ReadStringResource();
                dependencies = new string[1];
                dependencies[0] = "~/js/ConfigTable.js.aspx";
                __fileDependencies = this.GetWrappedFileDependencies(dependencies);
                __initialized = true;
            }
            // Timeout in seconds, set again each time the page is constructed.
            base.Server.ScriptTimeout = 30000000;
        }
        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        /// <summary>
        /// Auto-wired handlers such as Page_Load are off, so only the render delegate produces
        /// output.
        /// </summary>
        protected override bool SupportAutoEvents
        {
            get
            {
                return false;
            }
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(js_configtable_js_aspx __ctrl)
        {
            // Serves UTF-8 JavaScript with view state and event validation disabled.
            __ctrl.ContentType = "text/javascript";
            __ctrl.ResponseEncoding = "utf-8";
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer)
        {
            // 0x2760 minutes is seven days; unlike the client master script, no no-cache policy
            // follows, so browsers may reuse this output for that long.
            base.Response.Expires = 0x2760;
            // Writes stored blocks by offset and length, with the path prefix between them; the
            // blocks and the writes must stay in this order.
            this.WriteUTF8ResourceString(__w, 683965, 0x0b32, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 686831, 0x3aa, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 687769, 5178, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 692947, 19841, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 712788, 337, true);
            // The values returned by Tr.Do for the dialog title and the button labels are written
            // raw inside double quotes in the dialog options.
            __w.Write(GARTATRO.Tr.Do("Confirmation", true));
            __w.Write("\",\r\n        resizable: false,\r\n        draggable: false,\r\n     \r\n        buttons: {\r\n            \"");
            __w.Write(GARTATRO.Tr.Do("Ok", true));
            // The Ok button handler only returns true; the Cancel label follows and the last block
            // closes the options.
            __w.Write("\": function () {\r\n                return true;\r\n\r\n            },\r\n            \"");
            __w.Write(GARTATRO.Tr.Do("Cancel", true));
            this.WriteUTF8ResourceString(__w, 713125, 0x597, true);
        }
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            // The resource pointer is set before the control tree is built so that the render
            // delegate can read blocks from it.
            this.SetStringResourcePointer(__stringResource, 0);
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(__fileDependencies);
            // Reads of the request collections after this point are validated.
            this.Request.ValidateInput();
        }
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode()
        {
            return 2103191765;
        }
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(HttpContext context)
        {
            base.ProcessRequest(context);
        }
    }
}
