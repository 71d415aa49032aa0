/*
 * Serves the main style sheet, the largest of these pages. The first constructor loads the string
 * resource and a file dependency into static fields, and FrameworkInitialize then attaches both
 * and installs the render delegate. Rendering writes a long resource slice, an inline literal and
 * a second slice. The string from GARTATRO.General.PathPrefix is placed before two image paths, so
 * those url(...) values begin with it. No request values change the output.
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
    public class css_style_aspx : global::System.Web.UI.Page, global::System.Web.SessionState.IReadOnlySessionState, global::System.Web.SessionState.IRequiresSessionState, global::System.Web.IHttpHandler {
        
        /// <summary>
        /// Ensures the resource and dependency list are loaded only by the first instance.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__stringResource;
        
        private static object @__fileDependencies;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public css_style_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/css/style.aspx";
            if ((@__initialized == false)) {
                @__stringResource = this.ReadStringResource();
                dependencies = new string[1];
                dependencies[0] = "~/css/style.aspx";
                @__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                @__initialized = true;
            }
            // 30000000 seconds, about 347 days; reassigned per instance.
            this.Server.ScriptTimeout = 30000000;
        }
        
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// False, so handlers named after page events are not wired up.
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
        private void @__BuildControlTree(global::ASP.css_style_aspx @__ctrl) {
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            // The whole response is written by the delegate below.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        private void @__Render__control1(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
            // Byte order mark first, then UTF-8 text.
            @__w.Write("\uFEFF");
			
			
            // CSS content type; 10080 minutes means clients may cache for seven days.
            System.Web.HttpContext.Current.Response.AddHeader("Content-Type", "text/css");
            Response.Expires = 10080;
            // A span of 72548 from offset 22870 ends at 95418, the start of the final slice, which
            // itself ends at 109175.
            this.WriteUTF8ResourceString(@__w, 22870, 72548, true);
            // The prefix is placed inside url(' so the tick image path that follows the literal
            // begins with it.
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/tick.png\') no-repeat;\r\n        background-size: 12px; \r\n    }\r\n    .snoozeeven" +
                    "t b\r\n    {\r\n        padding-left: 14px;\r\n        background: url(\'");
            // The literal above ends in an open url(' for the snooze event rule, so the prefix
            // continues it before the final slice.
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 95418, 13757, true);
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Must come before rendering, since both slices read through this pointer; offset 0
            // keeps their offsets absolute.
            this.SetStringResourcePointer(@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(@__fileDependencies);
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Constant, independent of the request.
            return -1618563296;
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
