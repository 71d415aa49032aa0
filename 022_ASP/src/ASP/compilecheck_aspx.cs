/*
 * Answers requests for ~/Compilecheck.aspx with a fixed body: a line break followed by OK. A
 * response carrying OK shows that this page type could be created, initialized and rendered. No
 * string resource is used, so only the dependency list is shared across instances.
 */
namespace ASP
{
    using System.Web;
    using System.Web.UI;
    using System.Runtime.CompilerServices;
    
    
    [CompilerGlobalScopeAttribute()]
    public class compilecheck_aspx : global::Compilecheck, System.Web.IHttpHandler {
        private static bool @__initialized;
        private static object @__fileDependencies;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public compilecheck_aspx() {
            this.AppRelativeVirtualPath = "~/Compilecheck.aspx";
            // Only the first instance builds the dependency list. Later instances reuse the static
            // copy.
            if ((global::ASP.compilecheck_aspx.@__initialized == false)) {
                string[] dependencies;
                dependencies = new string[2];
                dependencies[0] = "~/Compilecheck.aspx";
                dependencies[1] = "~/Compilecheck.aspx.cs";
                global::ASP.compilecheck_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.compilecheck_aspx.@__initialized = true;
            }
            // Runs on every construction, outside the one-time block.
            this.Server.ScriptTimeout = 30000000;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.compilecheck_aspx @__ctrl) {
            this.InitializeCulture();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // The literal is the page's only child control, so the response body is exactly this
            // text with no HTML around it.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\nOK"));
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.compilecheck_aspx.@__fileDependencies);
            // Request validation is switched on after the tree is built. Request values are then
            // checked when they are first read.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 1236230536;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
