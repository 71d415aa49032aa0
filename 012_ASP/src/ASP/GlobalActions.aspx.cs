/*
 * Backs the GlobalActions page. The GlobalActions class forwards Page_Load to
 * GARTATRO.WS.GlobalActions.Load and exposes typed Profile and ApplicationInstance accessors.
 * ASP.globalactions_aspx derives from it and only configures the page. It adds no child controls
 * and sets no render delegate, so the page writes no markup of its own and the Load handler shapes
 * the response. Session state is requested read-only through IReadOnlySessionState.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public class GlobalActions : GARTATRO.NoViewStatePage, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState {
    /// <summary>
    /// Hides the base Profile with the DefaultProfile type; the cast throws at runtime if the
    /// context's profile is of another type.
    /// </summary>
    protected new System.Web.Profile.DefaultProfile Profile {
        get {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }

    /// <summary>
    /// Typed view of the application object; the cast throws if the context's application instance
    /// is not global_asax.
    /// </summary>
    protected new ASP.global_asax ApplicationInstance {
        get {
            return ((ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
    
    /// <summary>
    /// Passes its own sender and event args straight through, so all per-request work happens in
    /// the shared Load method.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e) {
        GARTATRO.WS.GlobalActions.Load(sender, e);
    }
}
namespace ASP
{
    using System;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    

    /// <summary>
    /// ASP.globalactions_aspx: Тип Page ASP.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class globalactions_aspx : global::GlobalActions, System.Web.IHttpHandler {
        
        private static bool @__initialized;
        
        private static object @__stringResource;
        
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public globalactions_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/GlobalActions.aspx";
            // Only an instance built while the flag is false reads the resource and dependency
            // list into the static fields.
            if ((global::ASP.globalactions_aspx.@__initialized == false)) {
                global::ASP.globalactions_aspx.@__stringResource = this.ReadStringResource();
                dependencies = new string[2];
                dependencies[0] = "~/GlobalActions.aspx";
                dependencies[1] = "~/GlobalActions.aspx.cs";
                global::ASP.globalactions_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.globalactions_aspx.@__initialized = true;
            }
            this.Server.ScriptTimeout = 30000000;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(global::ASP.globalactions_aspx @__ctrl) {
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::ASP.globalactions_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.globalactions_aspx.@__fileDependencies);
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            // Constant value shared by every instance of this page.
            return 5381;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
