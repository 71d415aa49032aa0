/*
 * Builds the asset page's control tree inside asset.master, with UTF-8 output and both view state
 * and event validation turned off. It attaches content builders to the assethead and assetdetail
 * placeholders. FrameworkInitialize points at the shared string resource before building the tree,
 * then registers file dependencies and turns on request validation.
 */
namespace ASP {
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using GARTATRO;
    

    
    public partial class asset_aspx : global::asset, System.Web.IHttpHandler {
        
        #region Web Form Designer generated code

		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		private void @__BuildControlTree(asset_aspx @__ctrl) {
			@__ctrl.Title = "";
			@__ctrl.MasterPageFile = "~/asset.master";
			@__ctrl.ResponseEncoding = "utf-8";
			@__ctrl.EnableViewState = false;
			@__ctrl.EnableEventValidation = false;
			this.InitializeCulture();
			// The placeholder ids must match content placeholders in asset.master, and each
			// builder runs when its placeholder is instantiated.
			this.AddContentTemplate("assethead", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(@__BuildControlContent1)));
			this.AddContentTemplate("assetdetail", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(@__BuildControlContent2)));
			System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
			@__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n  "));
		}
		
		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		protected override void FrameworkInitialize() {
			base.FrameworkInitialize();
			// The resource pointer is set first, before __BuildControlTree adds the content
			// templates that may need it.
			this.SetStringResourcePointer(asset_aspx.@__stringResource, 0);
			this.@__BuildControlTree(this);
			this.AddWrappedFileDependencies(asset_aspx.@__fileDependencies);
			this.Request.ValidateInput();
		}
		
		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public override int GetTypeHashCode() {
			return 1784473304;
		}
		
		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public override void ProcessRequest(System.Web.HttpContext context) {
			base.ProcessRequest(context);
        }
        #endregion
    }
}
