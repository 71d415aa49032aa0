/*
 * Renders a fixed "License required" box whose inner cell is filled by executing incfreeware.aspx.
 * The page derives directly from Page, adds no child controls and turns off automatic event
 * wiring, so its own output comes from the render delegate alone. The constructor caches the
 * string resource and a one-entry dependency list in static fields the first time it runs.
 * FrameworkInitialize applies them, builds the empty tree and enables request input validation.
 */
namespace ASP
{
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using GARTATRO;


    /// <summary>
    /// ASP.freeware_aspx: Тип Page ASP.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class freeware_aspx : System.Web.UI.Page, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        private static bool @__initialized;
        
        private static object @__stringResource;
        
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public freeware_aspx() {
            string[] dependencies;
            base.AppRelativeVirtualPath = "~/freeware.aspx";
            if ((global::ASP.freeware_aspx.@__initialized == false)) {
                global::ASP.freeware_aspx.@__stringResource = this.ReadStringResource();
                // Only the .aspx path is listed, as this class derives straight from Page.
                dependencies = new string[1];
                dependencies[0] = "~/freeware.aspx";
                global::ASP.freeware_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.freeware_aspx.@__initialized = true;
            }
            this.Server.ScriptTimeout = 30000000;
        }

        protected new System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// With auto events off, methods named like Page_Load are not wired to this page's events.
        /// </summary>
        protected override bool SupportAutoEvents {
            get {
                return false;
            }
        }
        
        /// <summary>
        /// ApplicationInstance property available in global::ASP.freeware_aspx page.
        /// </summary>
        protected global::ASP.global_asax ApplicationInstance {
            get {
                // The cast throws if the context's application instance is not global_asax.
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(global::ASP.freeware_aspx @__ctrl) {
            @__ctrl.ContentType = "text/html";
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write(@"
<table width=""100%"" border=""0"" cellpadding=""2"" cellspacing=""0"" class=""boxg"">
  <tr>
    <td class=""mhead"" ><img src=""");
            @__w.Write(General.PathPrefix());
            @__w.Write("images/premium.png\" width=\"16\" height=\"16\" align=\"absbottom\" /> License required<" +
                    "/td>\r\n  </tr>\r\n  <tr>\r\n    <td><div class=\"mcontent0\">\r\n        <table width=" +
                    "\"100%\" border=\"0\" cellspacing=\"8\" cellpadding=\"2\">\r\n          <tr>\r\n            " +
                    "<td>");
            // Server.Execute runs incfreeware.aspx inside the current request, between the opening
            // and closing table markup written around the call.
            this.Server.Execute("incfreeware.aspx");
            @__w.Write("</td>\r\n          </tr>\r\n        </table>\r\n    </div></td>\r\n  </tr>\r\n</table>\r\n"
                    );
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::ASP.freeware_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.freeware_aspx.@__fileDependencies);
            // ValidateInput marks the request collections for validation, so they are checked when
            // code first reads them after this point.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            // Constant value shared by every instance of this page.
            return -1252864441;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
