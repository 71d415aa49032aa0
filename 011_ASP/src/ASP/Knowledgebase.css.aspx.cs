/*
 * Serves the knowledge base stylesheet. The setup path matches the other stylesheet pages: the
 * constructor loads static resources once, FrameworkInitialize attaches them, and a render
 * delegate writes the body. Rendering opens with a resource slice, then an inline literal, then a
 * final slice. The string returned by GARTATRO.General.PathPrefix is placed right before each
 * image path, so those url(...) values begin with it. The response never depends on request
 * values.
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
    public class css_knowledgebase_css_aspx : global::System.Web.UI.Page, global::System.Web.SessionState.IReadOnlySessionState, global::System.Web.SessionState.IRequiresSessionState, global::System.Web.IHttpHandler {
        
        /// <summary>
        /// Guards the one-time load of the resource and dependency into the static fields below.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__stringResource;
        
        private static object @__fileDependencies;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public css_knowledgebase_css_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/css/Knowledgebase.css.aspx";
            if ((@__initialized == false)) {
                @__stringResource = this.ReadStringResource();
                dependencies = new string[1];
                dependencies[0] = "~/css/Knowledgebase.css.aspx";
                @__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                @__initialized = true;
            }
            // In seconds: 30000000 is about 347 days; reassigned on every construction.
            this.Server.ScriptTimeout = 30000000;
        }
        
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// False, so handlers are not bound to page events by name.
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
        private void @__BuildControlTree(global::ASP.css_knowledgebase_css_aspx @__ctrl) {
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            // The page renders only through this delegate; no child controls are added.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        private void @__Render__control1(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
            // Byte order mark as the first character of the UTF-8 body.
            @__w.Write("\uFEFF");
			
			
            // Declares CSS; 10080 minutes of expiry is seven days of client caching.
            System.Web.HttpContext.Current.Response.AddHeader("Content-Type", "text/css");
            Response.Expires = 10080;
            // A span of 3647 from offset 122653 ends at 126300, exactly where the final slice
            // starts; the inline text between them is written directly and is not taken from the
            // resource.
            this.WriteUTF8ResourceString(@__w, 122653, 3647, true);
            // Opens the url(...) for the file image: the prefix comes first and the literal
            // continues with the image path.
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/file.gif\") no-repeat scroll 8px 13px transparent;\r\n    *background-pos" +
                    "ition-x: 11px;\r\n    *background-position-y: 13px;\r\n    padding-left: 20px;\r\n   " +
                    " margin-left: 10px;\r\n    padding-bottom: 10px;\r\n}\r\n        \r\n.kbPostB\r\n{\r\n   " +
                    " background: url(\"");
            // The literal above ends inside an open url(" for the next rule, so the prefix is
            // inserted there and the final slice continues from it.
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 126300, 2726, true);
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Must precede rendering, because both resource writes read through this pointer;
            // offset 0 keeps their offsets absolute.
            this.SetStringResourcePointer(@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(@__fileDependencies);
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Constant, independent of the request.
            return 369184611;
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
