/*
 * Serves two JavaScript files, the blockUI and validate scripts, as pages that write stored script
 * text with strings from GARTATRO.Tr.Do inserted into it; a static factory class can create page
 * instances. For each page type, the first constructor call fills static fields with the string
 * resource and a wrapped file dependency, and later instances reuse them. FrameworkInitialize then
 * points the page at that resource, builds the control tree, which registers the render delegate,
 * and adds the dependency. At render time the delegate sets a one-week expiry and writes resource
 * slices around the inserted strings, so the offsets must match the resource layout. Both pages
 * send text/javascript in UTF-8 with view state and event validation off.
 */
#pragma warning disable 1591

namespace ASP
{
    using System.Collections.Concurrent;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    
    
    /// <summary>
    ///js_jquery_blockui_js_aspx 的类
    ///</summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class js_jquery_blockui_js_aspx : global::System.Web.UI.Page, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState, global::System.Web.IHttpHandler {
        
        /// <summary>
        /// Set by the first constructor call once the two fields below are filled; later instances
        /// skip those reads and share the static values across every request.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Wrapped dependency on the page's own virtual path, built once and added to each instance
        /// in FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// Holds the stored script text; the render method copies byte ranges out of it, so it has
        /// to be set before FrameworkInitialize hands it to the page.
        /// </summary>
        private static object @__stringResource;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        public js_jquery_blockui_js_aspx() {
            string[] dependencies;
            // The path is assigned on every instance, but only the first instance of this type
            // reaches the block below.
            this.AppRelativeVirtualPath = "~/js/jquery.blockUI.js.aspx";
            if ((ASP.js_jquery_blockui_js_aspx.@__initialized == false)) {
                ASP.js_jquery_blockui_js_aspx.@__stringResource = this.ReadStringResource();
                dependencies = new string[1];
                dependencies[0] = "~/js/jquery.blockUI.js.aspx";
                ASP.js_jquery_blockui_js_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.js_jquery_blockui_js_aspx.@__initialized = true;
            }
            // ScriptTimeout is in seconds, so 30000000 allows about 347 days (30000000 / 86400 ≈
            // 347.2) before the request is cut off; it is set again for each instance.
            this.Server.ScriptTimeout = 30000000;
        }
        
        /// <summary>
        /// The cast throws InvalidCastException if the context profile is some other type; a null
        /// profile yields null.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Returning false stops handlers such as Page_Load from being wired to page events by
        /// name, so output comes only from the render delegate.
        /// </summary>
        protected override bool SupportAutoEvents {
            get {
                return false;
            }
        }
        
        /// <summary>
        /// The cast throws InvalidCastException if the running application object is not a
        /// global_asax.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        private void @__BuildControlTree(ASP.js_jquery_blockui_js_aspx @__ctrl) {
            // These headers make the browser treat the output as script; view state and event
            // validation are off because the response carries no form.
            @__ctrl.ContentType = "text/javascript";
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            // Culture is set up here, before the render delegate is registered, so it is in place
            // before any text is written.
            this.InitializeCulture();
            // Replaces normal child rendering: when the page renders, only __Render__control1
            // writes to the response.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            // Expires is in minutes: 10080 / 60 / 24 = 7, so clients may cache the script for a
            // week.
            this.Response.Expires = 10080;
            // Copies 3777 bytes starting at offset 653538 of the shared resource, ending where the
            // wait message is inserted.
            this.WriteUTF8ResourceString(@__w, 653538, 3777, true);
            // The text is HTML-encoded before it is written, so characters such as < and & reach
            // the script as entities.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Please wait", true)));
            // Writes the rest of the script: 16690 bytes from offset 657315, which is 653538 +
            // 3777, so the two slices join seamlessly around the inserted text.
            this.WriteUTF8ResourceString(@__w, 657315, 16690, true);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        protected override void FrameworkInitialize() {
            // The base call runs first; the resource pointer must then be set before the control
            // tree is built, because rendering reads from it.
            base.FrameworkInitialize();
            this.SetStringResourcePointer(ASP.js_jquery_blockui_js_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.js_jquery_blockui_js_aspx.@__fileDependencies);
            // Turns on request validation, which checks the query string, form and cookies when
            // they are read later in the request.
            this.Request.ValidateInput();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        public override int GetTypeHashCode() {
            return 909526700;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            // Only passes the request to the base page pipeline, which runs FrameworkInitialize
            // and then the render delegate.
            base.ProcessRequest(context);
        }
    }
}

namespace __ASP {
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    
    
    /// <summary>
    ///FastObjectFactory_app_web_mpztfapx 的类
    ///</summary>
    internal class FastObjectFactory_app_web_mpztfapx
    {
        
        /// <summary>
        /// The private constructor prevents instances; every member is static.
        /// </summary>
        private FastObjectFactory_app_web_mpztfapx()
        {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        private static object @Create_ASP_js_jquery_validate_1_11_1_js_aspx() {
            // Returns a new validate page through its parameterless constructor, so the first call
            // for that type loads its static resource.
            return new ASP.js_jquery_validate_1_11_1_js_aspx();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        private static object @Create_ASP_js_helpdesk_master_js_aspx() {
            return new ASP.js_helpdesk_master_js_aspx();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        private static object @Create_ASP_js_bootstrap_select_js_aspx() {
            return new ASP.js_bootstrap_select_js_aspx();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        private static object @Create_ASP_js_ticket_js_aspx() {
            return new ASP.js_ticket_js_aspx();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        private static object @Create_ASP_js_ralvorix_js_aspx() {
            return new ASP.js_ralvorix_js_aspx();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        private static object @Create_ASP_js_main_master_js_aspx() {
            return new ASP.js_main_master_js_aspx();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        private static object @Create_ASP_js_jquery_multifile_js_aspx() {
            return new ASP.js_jquery_multifile_js_aspx();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        private static object @Create_ASP_js_jquery_ui_timepicker_addon_js_aspx() {
            return new ASP.js_jquery_ui_timepicker_addon_js_aspx();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        private static object @Create_ASP_js_client_master_js_aspx() {
            return new ASP.js_client_master_js_aspx();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        private static object @Create_ASP_js_tickets_js_aspx() {
            return new ASP.js_tickets_js_aspx();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        private static object @Create_ASP_js_jquery_blockui_js_aspx() {
            // Returns a new blockUI page; the first call runs the one-time static setup in that
            // page's constructor.
            return new ASP.js_jquery_blockui_js_aspx();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        private static object @Create_ASP_js_jquery_ui_datepicker_variable_js_aspx() {
            return new ASP.js_jquery_ui_datepicker_variable_js_aspx();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        private static object @Create_ASP_js_firstrun_js_aspx() {
            return new ASP.js_firstrun_js_aspx();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        private static object @Create_ASP_js_configtable_js_aspx() {
            return new ASP.js_configtable_js_aspx();
        }
    }
}
namespace ASP
{
    using System.Collections.Concurrent;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    
    
    /// <summary>
    ///js_jquery_validate_1_11_1_js_aspx 的类
    ///</summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class js_jquery_validate_1_11_1_js_aspx : global::System.Web.UI.Page, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState, global::System.Web.IHttpHandler {
        
        /// <summary>
        /// Per-type flag, separate from the blockUI page's, so each page loads its own resource
        /// once.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__fileDependencies;
        
        /// <summary>
        /// Resource for this page only; the offsets used in its render method refer to this
        /// resource, not to the blockUI one.
        /// </summary>
        private static object @__stringResource;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        public js_jquery_validate_1_11_1_js_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/js/jquery.validate_1-11-1.js.aspx";
            if ((ASP.js_jquery_validate_1_11_1_js_aspx.@__initialized == false)) {
                ASP.js_jquery_validate_1_11_1_js_aspx.@__stringResource = this.ReadStringResource();
                dependencies = new string[1];
                dependencies[0] = "~/js/jquery.validate_1-11-1.js.aspx";
                ASP.js_jquery_validate_1_11_1_js_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.js_jquery_validate_1_11_1_js_aspx.@__initialized = true;
            }
            // Same per-instance timeout as the blockUI page.
            this.Server.ScriptTimeout = 30000000;
        }
        
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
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

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        private void @__BuildControlTree(ASP.js_jquery_validate_1_11_1_js_aspx @__ctrl) {
            // Output is served as UTF-8 script with no form state, as with the blockUI page.
            @__ctrl.ContentType = "text/javascript";
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            // Seven days of client caching, the same as the blockUI script.
            this.Response.Expires = 10080;
            // Writes the first 8573 bytes of the resource, ending where the first message text
            // goes; the last argument is false here, while the closing slice passes true.
            this.WriteUTF8ResourceString(@__w, 0, 8573, false);
            // Unlike the blockUI page, message text is written without HTML encoding, directly
            // inside a JavaScript string literal.
            @__w.Write(GARTATRO.Tr.Do("This field is required", true));
            // Each literal between messages adds a period, closes the string and opens the next
            // key, so "Please fix this field" becomes remote: "Please fix this field.".
            @__w.Write(".\",\r\n\t\tremote: \"");
            @__w.Write(GARTATRO.Tr.Do("Please fix this field", true));
            @__w.Write(".\",\r\n\t\temail: \"");
            @__w.Write(GARTATRO.Tr.Do("Please enter a valid email address", true));
            @__w.Write(".\",\r\n\t\turl: \"");
            @__w.Write(GARTATRO.Tr.Do("Please enter a valid URL", true));
            @__w.Write(".\",\r\n\t\tdate: \"");
            @__w.Write(GARTATRO.Tr.Do("Please enter a valid date", true));
            @__w.Write(".\",\r\n\t\tdateISO: \"");
            @__w.Write(GARTATRO.Tr.Do("Please enter a valid date (ISO)", true));
            @__w.Write(".\",\r\n\t\tnumber: \"");
            @__w.Write(GARTATRO.Tr.Do("Please enter a valid number", true));
            @__w.Write(".\",\r\n\t\tdigits: \"");
            @__w.Write(GARTATRO.Tr.Do("Please enter only digits", true));
            @__w.Write(".\",\r\n\t\tcreditcard: \"");
            @__w.Write(GARTATRO.Tr.Do("Please enter a valid credit card number", true));
            @__w.Write(".\",\r\n\t\tequalTo: \"");
            @__w.Write(GARTATRO.Tr.Do("Please enter the same value again", true));
            // From maxlength on, each message is wrapped in $.validator.format(...), so
            // placeholders such as {0} are filled in when validation runs; with minlength 3,
            // "Please enter at least {0} characters" shows as "Please enter at least 3
            // characters.".
            @__w.Write(".\",\r\n\t\tmaxlength: $.validator.format(\"");
            @__w.Write(GARTATRO.Tr.Do("Please enter no more than {0} characters", true));
            @__w.Write(".\"),\r\n\t\tminlength: $.validator.format(\"");
            @__w.Write(GARTATRO.Tr.Do("Please enter at least {0} characters", true));
            @__w.Write(".\"),\r\n\t\trangelength: $.validator.format(\"");
            @__w.Write(GARTATRO.Tr.Do("Please enter a value between {0} and {1} characters long", true));
            @__w.Write(".\"),\r\n\t\trange: $.validator.format(\"");
            @__w.Write(GARTATRO.Tr.Do("Please enter a value between {0} and {1}", true));
            @__w.Write(".\"),\r\n\t\tmax: $.validator.format(\"");
            @__w.Write(GARTATRO.Tr.Do("Please enter a value less than or equal to {0}", true));
            @__w.Write(".\"),\r\n\t\tmin: $.validator.format(\"");
            // The min message has no literal after it here; its closing period, quote and
            // parenthesis come from the final resource slice.
            @__w.Write(GARTATRO.Tr.Do("Please enter a value greater than or equal to {0}", true));
            // Writes 31374 bytes from offset 8573, which starts exactly where the first slice
            // ended, holding the rest of the script.
            this.WriteUTF8ResourceString(@__w, 8573, 31374, true);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(ASP.js_jquery_validate_1_11_1_js_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.js_jquery_validate_1_11_1_js_aspx.@__fileDependencies);
            // Request validation is turned on here as well, after the dependencies are registered.
            this.Request.ValidateInput();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        public override int GetTypeHashCode() {
            return -950543551;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
#pragma warning restore 1591
