/*
 * Serves the client master stylesheet as a page. The first instance loads the string resource and
 * a file dependency into static fields, and FrameworkInitialize later hands both to each instance.
 * The render delegate then writes CSS from slices of that resource and from inline literals. One
 * request value, customheader, decides which of two rule blocks follows the shared opening slice.
 * View state is off and session state is read-only, so a request only reads input and writes text.
 */
namespace ASP
{
    using System;
    using System.Web;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;

    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class css_client_master_css_aspx : global::System.Web.UI.Page, global::System.Web.SessionState.IReadOnlySessionState, global::System.Web.SessionState.IRequiresSessionState, global::System.Web.IHttpHandler {
        
        /// <summary>
        /// Set after the first constructor fills the two fields below, so later instances reuse the
        /// loaded resource and dependency list instead of reading them again.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__stringResource;
        
        private static object @__fileDependencies;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public css_client_master_css_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/css/Client.master.css.aspx";
            if ((@__initialized == false)) {
                @__stringResource = this.ReadStringResource();
                dependencies = new string[1];
                dependencies[0] = "~/css/Client.master.css.aspx";
                @__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                @__initialized = true;
            }
            // ScriptTimeout is in seconds, so 30000000 allows about 347 days per request; it is
            // assigned on every construction, not only the first.
            this.Server.ScriptTimeout = 30000000;
        }
        
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Returning false stops ASP.NET from wiring Page_Load-style handlers by method name, so no
        /// page event handlers run from names here.
        /// </summary>
        protected override bool SupportAutoEvents {
            get {
                return false;
            }
        }
        
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.css_client_master_css_aspx @__ctrl) {
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            // Rendering goes through this delegate instead of child controls, so the whole
            // response body comes from the method below.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        private void @__Render__control1(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
            // Written first so the body opens with a byte order mark, emitted in UTF-8 because
            // ResponseEncoding is set to utf-8.
            @__w.Write("\uFEFF");
			
			
            // Marks the body as CSS for the browser; Response.Expires is in minutes, so 10080 lets
            // clients cache it for seven days.
            System.Web.HttpContext.Current.Response.AddHeader("Content-Type", "text/css");
            Response.Expires = 10080;
            // Shared opening rules: a span of 471 from offset 109175, ending at 109646, where the
            // customheader slice begins.
            this.WriteUTF8ResourceString(@__w, 109175, 471, true);
            
     // Request[...] searches query string, form, cookies and server variables; a missing key gives
     // null, which is not "1", so the inline rules in the else branch are written.
     if(Request["customheader"] == "1"){
        
            this.WriteUTF8ResourceString(@__w, 109646, 360, true);
            
    
            } else {

            @__w.Write("\r\n    .grtop {height: 40px;} \r\n    #userdetails:hover \r\n    {\r\n        background: " +
                    "#575757;\r\n    }\r\n    .snoozeselect option {\r\n        margin-left: 3px;\r\n    " +
                    "    padding: 0px;\r\n    }\r\n    #emailservererrorsdiv span {\r\n        min-width: 4" +
                    "00px;\r\n    }\r\n");
            
    } 
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Must run before rendering, because every WriteUTF8ResourceString call reads through
            // this pointer; offset 0 makes the offsets in the render method absolute.
            this.SetStringResourcePointer(@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(@__fileDependencies);
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Fixed value, independent of any request.
            return 369184611;
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
