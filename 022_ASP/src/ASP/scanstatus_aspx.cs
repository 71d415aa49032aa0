/*
 * Returns a small HTML fragment describing the scan server's state, after a website access check
 * and headers that stop caching. Three values from the scanstatus base class choose the output.
 * serverdown takes precedence over everything, then Inprogress, then a non-zero Placeinqueue;
 * otherwise an idle icon is shown. The rel attribute on the emitted element is "1" while scanning
 * or queued and "0" when idle or unavailable, so one attribute separates the busy states from the
 * rest.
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
    public class scanstatus_aspx : global::scanstatus, System.Web.IHttpHandler {
        private static bool @__initialized;
        private static object @__fileDependencies;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public scanstatus_aspx() {
            this.AppRelativeVirtualPath = "~/scanstatus.aspx";
            if ((global::ASP.scanstatus_aspx.@__initialized == false)) {
                string[] dependencies;
                dependencies = new string[2];
                dependencies[0] = "~/scanstatus.aspx";
                dependencies[1] = "~/scanstatus.aspx.cs";
                // The first instance stores the markup and code files as dependencies. Later
                // instances reuse that list.
                global::ASP.scanstatus_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.scanstatus_aspx.@__initialized = true;
            }
            this.Server.ScriptTimeout = 30000000;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.scanstatus_aspx @__ctrl) {
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            // All output comes from __Render__control1. The page has no child controls.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }

        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            // The access check runs before any header is set or any output is written.
            GARTATRO.General.CheckWebsiteAccess();
            this.Response.CacheControl = "no-cache";
            this.Response.AddHeader("Pragma", "no-cache");
            this.Response.Expires = -1;

            if (!serverdown)
            {

                // A scan in progress is reported ahead of any queue position.
                if (Inprogress)
                {
                    @__w.Write("\r\n<img src=\"");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("images/scanning.gif\" width=\"16\" height=\"11\" id=\"scanimage\" rel=\"1\"/> Scan in progress\r\n  \r\n   ");
                }
                else if (Placeinqueue.ToString() != "0")
                {
                    // Placeinqueue is compared through its string form, so any value whose text is
                    // not "0" counts as queued. For example, 3 renders "Queued: 3".
                    @__w.Write("\r\n  <img src=\"");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("images/scanning.gif\" width=\"16\" height=\"11\" id=\"scanimage\" rel=\"1\"/> Queued: ");
                    @__w.Write(HttpUtility.HtmlEncode((Placeinqueue)));
                    @__w.Write("\r\n      ");
                }
                else
                {
                    @__w.Write("\r\n      <img src=\"");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("images/idle.png\" width=\"16\" height=\"11\" id=\"scanimage\" rel=\"0\"/>");
                }
            }
            else
            {
                // When serverdown is true, neither Inprogress nor Placeinqueue is consulted.
                @__w.Write("<span class=\"rred\" rel=\"0\">Scanserver unavailable</span>");
            }
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.scanstatus_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 2103191765;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
