/*
 * Builds and renders the tab-creation form: a "Tab name:" label, a txtTabs text box and a hidden
 * panel holding the isGlobal checkbox, all inside form1. The constructor loads the string resource
 * and file dependency list into static fields once. FrameworkInitialize then builds the control
 * tree from them, and the render delegate decides at request time what is written. Every request
 * gets no-cache headers and a call to the access check. The form is emitted only on a non-postback
 * request, so a postback to this page produces no markup from it.
 */
namespace ASP
{
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;


    /// <summary>
    /// ASP.addtabs_aspx: Тип Page ASP.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class addtabs_aspx : global::AddTabs, System.Web.IHttpHandler {
        
        /// <summary>
        /// Set by the first constructor that finds it false; later instances skip reloading the
        /// shared resource and dependency list.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Shared by all instances of this page; FrameworkInitialize hands it to
        /// SetStringResourcePointer for each new instance.
        /// </summary>
        private static object @__stringResource;
        
        /// <summary>
        /// Holds the wrapped forms of the .aspx and .aspx.cs paths, which FrameworkInitialize adds
        /// as dependencies of every instance.
        /// </summary>
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public addtabs_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/AddTabs.aspx";
            if ((global::ASP.addtabs_aspx.@__initialized == false)) {
                global::ASP.addtabs_aspx.@__stringResource = this.ReadStringResource();
                dependencies = new string[2];
                dependencies[0] = "~/AddTabs.aspx";
                dependencies[1] = "~/AddTabs.aspx.cs";
                global::ASP.addtabs_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.addtabs_aspx.@__initialized = true;
            }
            // ScriptTimeout is measured in seconds, so each instance raises its request time limit
            // to 30,000,000 seconds.
            this.Server.ScriptTimeout = 30000000;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Label @__BuildControl__control2() {
            System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Label();
            @__ctrl.ApplyStyleSheetSkin(this);
            // This label is not stored in a page field, so code can reach it only through the
            // control tree.
            @__ctrl.Text = "Tab name:";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.TextBox @__BuildControltxtTabs() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.txtTabs = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "txtTabs";
            @__ctrl.CssClass = "txtTabs required";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.CheckBox @__BuildControlisGlobal() {
            System.Web.UI.WebControls.CheckBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.CheckBox();
            this.isGlobal = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "isGlobal";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("name", "isGlobal");
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Panel @__BuildControlglobalConfig() {
            System.Web.UI.WebControls.Panel @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Panel();
            this.globalConfig = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "globalConfig";
            // Starts hidden. While Visible stays false, neither the surrounding label markup nor
            // the isGlobal checkbox inside it is rendered.
            @__ctrl.Visible = false;
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("<label>"));
            System.Web.UI.WebControls.CheckBox isGlobal1;
            isGlobal1 = this.@__BuildControlisGlobal();
            @__parser.AddParsedSubObject(isGlobal1);
            // The "Global" caption is literal markup closing the label, not the CheckBox.Text
            // property, which stays unset.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("Global</label>"));
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlform1() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.form1 = @__ctrl;
            @__ctrl.ID = "form1";
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // No render delegate is set on form1, so its literals, label, text box and panel
            // render in the order they are added here.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <div>\r\n            \r\n       "));
            System.Web.UI.WebControls.Label @__ctrl1;
            @__ctrl1 = this.@__BuildControl__control2();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                  \r\n       "));
            System.Web.UI.WebControls.TextBox txtTabs1;
            txtTabs1 = this.@__BuildControltxtTabs();
            @__parser.AddParsedSubObject(txtTabs1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n       <br />\r\n       <br />\r\n       "));
            System.Web.UI.WebControls.Panel globalConfig1;
            globalConfig1 = this.@__BuildControlglobalConfig();
            @__parser.AddParsedSubObject(globalConfig1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n       <br /> <br />\r\n    </div>\r\n    "));
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(global::ASP.addtabs_aspx @__ctrl) {
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            // View state and event validation are both switched off for this page.
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            System.Web.UI.HtmlControls.HtmlForm form11;
            form11 = this.@__BuildControlform1();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(form11);
            // Once this delegate is set, only what __Render__control1 writes reaches the response
            // from the page's own rendering.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Runs on every request at render time. The cache headers go out first, with Expires -1
        /// marking the response as already expired. The access check follows, and only a
        /// non-postback request renders form1.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            this.Response.CacheControl = "no-cache";
            this.Response.AddHeader("Pragma", "no-cache");
            this.Response.Expires = -1;
            GARTATRO.General.CheckWebsiteAccess();
            if ((this.IsPostBack == false)) {
                // Controls[0] is form1, the sole child added in __BuildControlTree; adding a
                // control before it there would shift this index.
                parameterContainer.Controls[0].RenderControl(@__w);
                @__w.Write("\r\n\r\n    ");
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Points this instance at the static string resource that the constructor loaded,
            // which has already run by the time this is called.
            this.SetStringResourcePointer(global::ASP.addtabs_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.addtabs_aspx.@__fileDependencies);
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            // Returns a fixed constant, so every instance reports the same value.
            return -1356880538;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
