/*
 * Serves the new-ticket stylesheet. The first constructor loads static data once,
 * FrameworkInitialize attaches the resource pointer and the render delegate, and rendering writes
 * two resource slices. The string from GARTATRO.General.PathPrefix sits between those slices.
 * Output does not depend on request values, and clients may cache it for seven days.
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
    public class css_newticket_css_aspx : global::System.Web.UI.Page, global::System.Web.SessionState.IReadOnlySessionState, global::System.Web.SessionState.IRequiresSessionState, global::System.Web.IHttpHandler {
        
        /// <summary>
        /// Once true, later constructions skip reading the resource and building the dependency
        /// list.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__stringResource;
        
        private static object @__fileDependencies;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public css_newticket_css_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/css/NewTicket.css.aspx";
            if ((@__initialized == false)) {
                @__stringResource = this.ReadStringResource();
                dependencies = new string[1];
                dependencies[0] = "~/css/NewTicket.css.aspx";
                @__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                @__initialized = true;
            }
            // Seconds, so about 347 days; set again on each construction.
            this.Server.ScriptTimeout = 30000000;
        }
        
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Page event handlers are not bound by method name.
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
        private void @__BuildControlTree(global::ASP.css_newticket_css_aspx @__ctrl) {
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            // All output comes from the delegate below, not from child controls.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        private void @__Render__control1(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
            // The body starts with a byte order mark, encoded as UTF-8.
            @__w.Write("\uFEFF");
			
			// Content type CSS; Expires counts minutes, so 10080 is seven days.
			Response.AddHeader("Content-Type", "text/css");
			Response.Expires = 10080; 
            // The first 1000 of the resource, offsets 0 to 1000; the prefix follows directly.
            this.WriteUTF8ResourceString(@__w, 0, 1000, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            // Starts at 1000, where the first slice stopped, and runs 2629 to 3629, the offset
            // where the ticket stylesheet's first slice begins.
            this.WriteUTF8ResourceString(@__w, 1000, 2629, true);
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Must run before rendering, since both slices read through this pointer; with offset
            // 0, the numbers above are absolute.
            this.SetStringResourcePointer(@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(@__fileDependencies);
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Fixed per page type; not computed from input.
            return -1252864441;
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
