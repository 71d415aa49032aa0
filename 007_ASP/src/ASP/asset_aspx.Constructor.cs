/*
 * The constructor sets the page's virtual path and fills the shared statics on its first run. They
 * hold the string resource and the wrapped list of files the page depends on: the page, its two
 * masters and their code files. The content builders attach render delegates to their
 * placeholders.
 */
namespace ASP {
    using System.Web.UI;

    // The members of the generated page that neither other part holds: the constructor (with the
    // page's path), the statics FrameworkInitialize reads and the two content builders.
    public partial class asset_aspx {

        private static bool @__initialized;

        private static object @__stringResource;

        private static object @__fileDependencies;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public asset_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/asset.aspx";
            // Only the first construction fills the statics; later instances reuse them.
            if ((ASP.asset_aspx.@__initialized == false)) {
                ASP.asset_aspx.@__stringResource = this.ReadStringResource();
                dependencies = new string[6];
                dependencies[0] = "~/asset.aspx";
                dependencies[1] = "~/asset.master";
                dependencies[2] = "~/asset.master.cs";
                dependencies[3] = "~/main.master";
                dependencies[4] = "~/main.master.cs";
                dependencies[5] = "~/asset.aspx.cs";
                ASP.asset_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.asset_aspx.@__initialized = true;
            }
            // The timeout is in seconds and is set on every construction: 30,000,000 s is about
            // 347 days.
            this.Server.ScriptTimeout = 30000000;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent1(Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new RenderMethod(this.@__RenderContent1));
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent2(Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new RenderMethod(this.@__RenderContent2));
        }

        private void @__RenderContent1(HtmlTextWriter @__w, Control parameterContainer) {
            // The first content area renders only a line break.
            @__w.Write("\r\n");
        }
    }
}
