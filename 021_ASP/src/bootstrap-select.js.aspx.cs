/*
 * Serves a JavaScript response through the page pipeline. Long fixed stretches of script are
 * copied from a string resource shared by all instances of the class, and the Tr.Do results for a
 * few English labels are written between them as option values. The constructor fills the shared
 * statics once, FrameworkInitialize points the page at that resource and installs a single render
 * method, and ProcessRequest runs the usual lifecycle, whose render phase writes the script in
 * order.
 */
namespace ASP
{
    #line 1 "~/js/bootstrap-select.js.aspx"

    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using GARTATRO;


    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class js_bootstrap_select_js_aspx : System.Web.UI.Page, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler
    {
        
        /// <summary>
        /// Set only after both statics below are filled, so only the first instance of this class
        /// reads the resource and builds the dependency list; later instances reuse the cached
        /// objects.
        /// </summary>
        static bool @__initialized;
        
        /// <summary>
        /// Every WriteUTF8ResourceString call below reads this resource by offset and length, but
        /// it can only be read after SetStringResourcePointer runs in FrameworkInitialize.
        /// </summary>
        static object @__stringResource;
        
        static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public js_bootstrap_select_js_aspx()
        {
            this.AppRelativeVirtualPath = "~/js/bootstrap-select.js.aspx";
            if ((@__initialized == false))
            {
                @__stringResource = this.ReadStringResource();
                @__fileDependencies = this.GetWrappedFileDependencies(new string[] {
                        "~/js/bootstrap-select.js.aspx"});
                @__initialized = true;
            }
            // ScriptTimeout is in seconds and is assigned on every instance, not only the first.
            this.Server.ScriptTimeout = 30000000;
        }
        
        protected global::System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Returning false stops handlers such as Page_Load from being wired up by name, so the
        /// render delegate is the only code that produces output.
        /// </summary>
        protected override bool SupportAutoEvents
        {
            get
            {
                return false;
            }
        }
        
        protected global::ASP.global_asax ApplicationInstance
        {
            get
            {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }


        #line default
        #line hidden
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(js_bootstrap_select_js_aspx @__ctrl)
        {


            #line 2 "~/js/bootstrap-select.js.aspx"
            // The response is a script, so the browser must receive this type instead of
            // text/html.
            this.ContentType = "text/javascript";

            #line default
            #line hidden

            #line 3 "~/js/bootstrap-select.js.aspx"
            this.ResponseEncoding = "utf-8";

            #line default
            #line hidden

            #line 1 "~/js/bootstrap-select.js.aspx"
            this.EnableViewState = false;

            #line default
            #line hidden

            #line 2 "~/js/bootstrap-select.js.aspx"
            this.EnableEventValidation = false;

            #line default
            #line hidden
            this.InitializeCulture();
            // With a render delegate the page writes exactly what __Render__control1 emits; it has
            // no child controls to render.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer)
        {



#line 3 "~/js/bootstrap-select.js.aspx"

// Expires counts minutes: 10080 / 60 / 24 gives 7 days of client caching for this script.
Response.Expires = 10080;

            
            #line default
            #line hidden
// Copies a run of bytes from the shared resource, given by its offset and length. The runs follow
// each other: 95804 + 3292 = 99096, which is where the next slice starts.
this.WriteUTF8ResourceString(@__w, 95804, 3292, true);
            
            #line 49 "~/js/bootstrap-select.js.aspx"
            @__w.Write(GARTATRO.Tr.Do("Nothing selected", true, new object[0]));
            
            #line default
            #line hidden
            // Closes the quoted value just written and opens the quoted value of the next option.
            @__w.Write("\',\r\n    noneResultsText: \'");
            
            #line 50 "~/js/bootstrap-select.js.aspx"
            @__w.Write(GARTATRO.Tr.Do("No results match", true, new object[0]));
            
            #line default
            #line hidden
            // The emitted function keeps "{0}" as literal text for the client to fill in. It picks
            // the singular label only when numSelected is exactly 1, so 1 gives the item-selected
            // text and 0 or 5 give the items-selected text.
            @__w.Write("\',\r\n    countSelectedText: function (numSelected, numTotal) {\r\n      return (nu" +
                    "mSelected == 1) ? \"{0} ");
            
            #line 52 "~/js/bootstrap-select.js.aspx"
            @__w.Write(GARTATRO.Tr.Do("item selected", true, new object[0]));
            
            #line default
            #line hidden
            @__w.Write("\" : \"{0} ");
            
            #line 52 "~/js/bootstrap-select.js.aspx"
            @__w.Write(GARTATRO.Tr.Do("items selected", true, new object[0]));
            
            #line default
            #line hidden
            // 99096 + 345 = 99441, which is the offset of the last slice, written after the two
            // remaining labels.
            this.WriteUTF8ResourceString(@__w, 99096, 345, true);
            
            #line 54 "~/js/bootstrap-select.js.aspx"
            @__w.Write(GARTATRO.Tr.Do("Select All", true, new object[0]));
            
            #line default
            #line hidden
            @__w.Write("\',\r\n    deselectAllText: \'");
            
            #line 55 "~/js/bootstrap-select.js.aspx"
            @__w.Write(GARTATRO.Tr.Do("Deselect All", true, new object[0]));
            
            #line default
            #line hidden
            // The remaining 51101 bytes complete the script, and nothing is written after them.
            this.WriteUTF8ResourceString(@__w, 99441, 51101, true);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            // Must run before rendering, because every WriteUTF8ResourceString call reads through
            // this pointer.
            this.SetStringResourcePointer(@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(@__fileDependencies);
            // Marks the request's input collections for validation when they are read; this render
            // method reads none of them.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode()
        {
            // Returns a fixed value that identifies this page type to the framework.
            return -842442179;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context)
        {
            base.ProcessRequest(context);
        }
    }
}

#line default
#line hidden
