/*
 * Serves the main master stylesheet. The first constructor loads the string resource and a file
 * dependency into static fields, and FrameworkInitialize attaches them and installs the render
 * delegate. Rendering writes a byte order mark and a line break, sets CSS headers, and then writes
 * two resource slices. The string from GARTATRO.General.PathPrefix is placed between those slices.
 * The output does not vary by request.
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
    public class css_main_master_css_aspx : global::System.Web.UI.Page, global::System.Web.SessionState.IReadOnlySessionState, global::System.Web.SessionState.IRequiresSessionState, global::System.Web.IHttpHandler {
        
        /// <summary>
        /// True after the first constructor has loaded the static resource and dependency list.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__stringResource;
        
        private static object @__fileDependencies;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public css_main_master_css_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/css/main.master.css.aspx";
            if ((@__initialized == false)) {
                @__stringResource = this.ReadStringResource();
                dependencies = new string[1];
                dependencies[0] = "~/css/main.master.css.aspx";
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
        private void @__BuildControlTree(global::ASP.css_main_master_css_aspx @__ctrl) {
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            // The body is produced only by the method below.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        private void @__Render__control1(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
            // The byte order mark comes first, then a CRLF line break, so the CSS begins on the
            // second line.
            @__w.Write("\uFEFF");

			
			 @__w.Write("\r\n");			
			
            // The headers are set after the first characters are written, which works only while
            // the response is still buffered.
            System.Web.HttpContext.Current.Response.AddHeader("Content-Type", "text/css");
            // 10080 minutes, or seven days of client caching.
            Response.Expires = 10080;
            // Offsets 110006 to 111200, right after the client master stylesheet's customheader
            // slice; the prefix follows.
            this.WriteUTF8ResourceString(@__w, 110006, 1194, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            // Continues from 111200 for 489, ending at 111689, the start of the helpdesk master
            // stylesheet's first slice.
            this.WriteUTF8ResourceString(@__w, 111200, 489, true);
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Must run before rendering, since both slices read through this pointer.
            this.SetStringResourcePointer(@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(@__fileDependencies);
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Fixed value, independent of input.
            return 369184611;
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
