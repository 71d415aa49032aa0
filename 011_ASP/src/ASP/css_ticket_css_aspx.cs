/*
 * Serves the ticket stylesheet. Static data is loaded by the first constructor, and
 * FrameworkInitialize attaches it and sets the render delegate. Rendering joins a resource slice,
 * the prefix from GARTATRO.General.PathPrefix, an inline literal, the prefix again and a final
 * slice. The two prefixes begin the refresh image path and the add link's background URL. The
 * output is the same for every request and is cacheable for seven days.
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
    public class css_ticket_css_aspx : global::System.Web.UI.Page, global::System.Web.SessionState.IReadOnlySessionState, global::System.Web.SessionState.IRequiresSessionState, global::System.Web.IHttpHandler {
        
        /// <summary>
        /// The static fields below are filled only while this is false.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__stringResource;
        
        private static object @__fileDependencies;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public css_ticket_css_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/css/ticket.css.aspx";
            if ((@__initialized == false)) {
                @__stringResource = this.ReadStringResource();
                dependencies = new string[1];
                dependencies[0] = "~/css/ticket.css.aspx";
                @__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                @__initialized = true;
            }
            // In seconds, about 347 days; set on every construction.
            this.Server.ScriptTimeout = 30000000;
        }
        
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Event handlers are not bound by name.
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
        private void @__BuildControlTree(global::ASP.css_ticket_css_aspx @__ctrl) {
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            // Output comes only from the delegate below.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        private void @__Render__control1(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
            // UTF-8 byte order mark as the first character.
            @__w.Write("\uFEFF");
			
			// CSS content type; 10080 minutes gives seven days of caching.
			Response.AddHeader("Content-Type", "text/css");
			Response.Expires = 10080; 
            // Offsets 3629 to 4329, starting where the new-ticket stylesheet's slices end; the
            // next resource slice resumes at 4329.
            this.WriteUTF8ResourceString(@__w, 3629, 700, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            // Finishes the refresh rule, then opens url(' for a.add so the second prefix lands
            // inside it.
            @__w.Write("images/arrow_refresh.png\') no-repeat left;\r\n    padding-left: 16px;\r\n}\r\n       \r\na.add {" +
                    "\r\n          \r\n    background: url(\'");
            @__w.Write(GARTATRO.General.PathPrefix());
            // A span of 18541 from 4329 ends at 22870, the offset where the main style sheet's
            // first slice begins.
            this.WriteUTF8ResourceString(@__w, 4329, 18541, true);
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Must come before rendering, since both slices read through this pointer; offset 0
            // makes the offsets absolute.
            this.SetStringResourcePointer(@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(@__fileDependencies);
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Fixed value, not derived from input.
            return 369184611;
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
