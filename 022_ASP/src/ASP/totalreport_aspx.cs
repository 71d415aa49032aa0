/*
 * Page handler for ~/totalreport.aspx built on the Totalreport base class. Here it only sets UTF-8
 * output and turns off view state and event validation. It also wires up a string resource and
 * registers the markup and code files as dependencies. It has no render method or child controls
 * of its own. The resource and dependency list are read once into static fields by the first
 * instance and shared after that.
 */
namespace ASP
{
    using System.Web;
    using System.Web.UI;
    using System.Runtime.CompilerServices;
    
    
    [CompilerGlobalScopeAttribute()]
    public class totalreport_aspx : global::Totalreport, System.Web.IHttpHandler {
        private static bool @__initialized;
        private static object @__stringResource;
        private static object @__fileDependencies;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public totalreport_aspx() {
            this.AppRelativeVirtualPath = "~/totalreport.aspx";
            if ((global::ASP.totalreport_aspx.@__initialized == false)) {
                // Read only by the first instance. Every later instance is pointed at this same
                // object in FrameworkInitialize.
                global::ASP.totalreport_aspx.@__stringResource = this.ReadStringResource();
                string[] dependencies;
                dependencies = new string[2];
                dependencies[0] = "~/totalreport.aspx";
                dependencies[1] = "~/totalreport.aspx.cs";
                global::ASP.totalreport_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.totalreport_aspx.@__initialized = true;
            }
            // Runs on every construction, outside the one-time block.
            this.Server.ScriptTimeout = 30000000;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.totalreport_aspx @__ctrl) {
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // The resource pointer is set before the tree is built, so any later resource writes
            // find it in place.
            this.SetStringResourcePointer(global::ASP.totalreport_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.totalreport_aspx.@__fileDependencies);
            // Request validation is switched on last, after the tree and dependencies are in
            // place.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 5381;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
