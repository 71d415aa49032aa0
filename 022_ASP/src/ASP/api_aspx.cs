/*
 * Serves ~/api.aspx as a page handler built on the api class. The only page-level settings made
 * here are UTF-8 response encoding, view state off and event validation off. The first instance to
 * be constructed reads the class string resource and builds the file dependency list into static
 * fields. FrameworkInitialize then hands both of them to every instance before the control tree is
 * built.
 */
namespace ASP
{
    using System.Resources;
    using System.Web;
    using System.Web.DynamicData;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Xml.XPath;
    using System.Runtime.CompilerServices;
    
    
    [CompilerGlobalScopeAttribute()]
    public class api_aspx : global::api, System.Web.IHttpHandler {
        /// <summary>
        /// Shared by all instances. Once it is true, later constructors skip reading the resource
        /// and building the dependency list.
        /// </summary>
        private static bool @__initialized;
        private static object @__stringResource;
        private static object @__fileDependencies;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public api_aspx() {
            this.AppRelativeVirtualPath = "~/api.aspx";
            if ((global::ASP.api_aspx.@__initialized == false)) {
                global::ASP.api_aspx.@__stringResource = this.ReadStringResource();
                string[] dependencies;
                dependencies = new string[2];
                dependencies[0] = "~/api.aspx";
                dependencies[1] = "~/api.aspx.cs";
                // The markup file and its code file are both listed, so a change to either one
                // counts as a change to this page.
                global::ASP.api_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.api_aspx.@__initialized = true;
            }
            // Sits outside the one-time block, so it runs on every construction rather than only
            // the first.
            this.Server.ScriptTimeout = 30000000;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.api_aspx @__ctrl) {
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // The resource pointer is set before the tree is built, so anything built or rendered
            // afterwards can read from it.
            this.SetStringResourcePointer(global::ASP.api_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.api_aspx.@__fileDependencies);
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
