/*
 * Serves the helpdesk master stylesheet, whose layout rules change with three request values. When
 * customheader or aa is "1", four offsets shift down by 32px: 134 instead of 102, 70 instead of
 * 38, and 98 instead of 66. A value of aa alone changes one rule's height and background and the
 * position of .newmessagesdiv. The agent value controls a pointer cursor and where
 * #selectcustomfilter's panel sits. Static resource loading and the render delegate work the same
 * way as in the other stylesheet pages.
 */
namespace ASP
{
    using System;
    using System.Web;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;

    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class css_helpdesk_master_css_aspx : global::System.Web.UI.Page, global::System.Web.SessionState.IReadOnlySessionState, global::System.Web.SessionState.IRequiresSessionState, global::System.Web.IHttpHandler {
        
        /// <summary>
        /// Controls the one-time load of the resource and dependency list into the static fields.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__stringResource;
        
        private static object @__fileDependencies;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public css_helpdesk_master_css_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/css/helpdesk.master.css.aspx";
            if ((@__initialized == false)) {
                @__stringResource = this.ReadStringResource();
                dependencies = new string[1];
                dependencies[0] = "~/css/helpdesk.master.css.aspx";
                @__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                @__initialized = true;
            }
            // 30000000 seconds is about 347 days; reassigned on each construction.
            this.Server.ScriptTimeout = 30000000;
        }
        
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Handlers are not bound to page events by name.
        /// </summary>
        protected override bool SupportAutoEvents {
            get {
                return false;
            }
        }
        
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.css_helpdesk_master_css_aspx @__ctrl) {
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            // All CSS is written by the delegate below.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        private void @__Render__control1(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
            // Byte order mark before the UTF-8 text.
            @__w.Write("\uFEFF");

			
			// CSS content type; 10080 minutes lets clients cache for seven days. A cached copy was
			// produced for one set of request values, so different variants need different URLs.
			Response.AddHeader("Content-Type", "text/css");
			Response.Expires = 10080; 
            @__w.Write("\r\n\r\na {\r\n    border:none;\r\n    outline:none;\r\n}\r\nhtml, body, #minwidth\r\n" +
                    "{\r\n    height: 100%;   \r\n}\r\n\r\n#hdcontent \r\n{\r\n    ");
            
    // Request[...] gives null for a missing key, so with neither value present the 102px branch
    // runs; either value equal to "1" adds 32px for the taller header.
    if(Request["customheader"] == "1" || Request["aa"] == "1"){
            
            @__w.Write("\r\n        margin-top: 134px;\r\n    ");
            
    }
    else
    {
            @__w.Write("\r\n        margin-top: 102px;\r\n    ");
            
    }
            
            @__w.Write("\r\n    height: 100%;\r\n    margin-left: 201px;\r\n    overflow: auto;\r\n}\r\n      " +
                    "      \r\n#hdMenuLeft \r\n{\r\n    border-right: 1px solid #B6B6B6;\r\n    height:" +
                    " 100%;\r\n    left: 0;\r\n    position: fixed;\r\n    ");
            
    // Same test as for #hdcontent, so the left menu's top (134 or 102) stays equal to the
    // content's margin-top.
    if(Request["customheader"] == "1" || Request["aa"] == "1"){
            
            @__w.Write("\r\n        top: 134px;\r\n    ");
            
    }
    else
    {
            @__w.Write("\r\n        top: 102px;\r\n    ");
            
    }
            
            @__w.Write("\r\n    width: 200px;\r\n    background-color: #ffffff;\r\n    z-index: 80;\r\n}\r\n    " +
                    "        \r\n#MainContent_hdmenubar\r\n{\r\n    ");
            
    // Also 32px apart: 70 with the larger header, 38 otherwise.
    if(Request["customheader"] == "1" || Request["aa"] == "1"){
            
            @__w.Write("\r\n        top: 70px;\r\n    ");
            
    }
    else
    {
            @__w.Write("\r\n        top: 38px; \r\n    ");
            
    }
            
            @__w.Write("\r\n        height: 25px;\r\n}\r\n\r\n#fastactionsbar \r\n{\r\n    height: 35px; \r\n    width: 1" +
                    "00%; \r\n    box-shadow: -1px 3px 3px 0 #CCCCCC;\r\n    *border-bottom: dotted 1px #" +
                    "cccccc;\r\n    position: fixed;\r\n    ");
            
    // 98 versus 66, again a 32px shift, keeping the bar under the header in both variants.
    if(Request["customheader"] == "1" || Request["aa"] == "1"){
            
            @__w.Write("\r\n        top: 98px;\r\n    ");
            
    }
    else
    {
            @__w.Write("\r\n        top: 66px;\r\n    ");
            
    }
            
            // Offsets 111689 to 114040, starting where the main master stylesheet's slices end;
            // the text written after the aa test comes next.
            this.WriteUTF8ResourceString(@__w, 111689, 2351, true);
            
    // Only aa matters here, not customheader: "1" gives a white background at 41px height,
    // otherwise 23px with no background image.
    if(Request["aa"] == "1"){
            
            @__w.Write("\r\n        background-color: #ffffff;\r\n        z-index: 90;\r\n        height: 41px;" +
                    "\r\n    ");
            
    }
    else
    {
            
            @__w.Write("\r\n        z-index: 90;\r\n        background-image: none;\r\n        height: 23px;" +
                    "\r\n    ");
            
    }

            @__w.Write("\r\n\r\n    left: 0px;\r\n}\r\n                 \r\n.newmessagesdiv\r\n{\r\n    position: absolut" +
                    "e;\r\n    ");
            
    // With aa equal to "1" the badge moves to right -8px, top 10px; otherwise right -5px, top
    // 18px.
    if(Request["aa"] == "1"){
            
            @__w.Write("\r\n        right: -8px;\r\n        top: 10px;\r\n    ");
            
    }
    else
    {
            @__w.Write("\r\n        right: -5px;\r\n        top: 18px;  \r\n    ");
            
    }
            
            // A span of 791 to 114831, then the prefix, then 1356 more to 116187.
            this.WriteUTF8ResourceString(@__w, 114040, 791, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 114831, 1356, true);
            
		// Only an agent value of "1" gets the pointer cursor; a missing value gets none.
		if(Request["agent"] == "1"){
            
            @__w.Write("\r\n\t\tcursor: pointer;\r\n\t");
            
		}
            
            @__w.Write("\r\n}\r\n\r\n#selectcustomfilter > div\r\n{\r\n    position: absolute; \r\n    top: 26p" +
                    "x; \r\n    left: 291px; \r\n    ");
            
                // When agent is not "1", this second left declaration follows left: 291px in the
                // same block and overrides it, so the panel sits at 164px.
                if (Request["agent"] != "1")
                {
            
            @__w.Write("left: 164px;");
            
                }
            
            @__w.Write("\r\n    background-color: white; \r\n    padding: 5px;\r\n    border-radius: 0px 0" +
                    "px 5px 5px;\r\n    box-shadow: 0 4px 8px #888888;\r\n    border: solid 1px #b6b6b6; " +
                    "\r\n    border-top: none;\r\n}\r\n\r\n");
            
	// For the same non-agent case, an extra rule repeats left: 164px with !important, so other
	// rules for the panel cannot move it.
	if(Request["agent"] != "1"){
            
            @__w.Write("\r\n\t#selectcustomfilter > div\r\n\t{\r\n\t\tleft: 164px !important;\r\n\t}\r\n");
            
	}

            // Final span, from 116187 to 122653, the offset where the knowledge base stylesheet's
            // first slice begins.
            this.WriteUTF8ResourceString(@__w, 116187, 6466, true);
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Must come before rendering, because every resource write above reads through this
            // pointer; offset 0 keeps the offsets absolute.
            this.SetStringResourcePointer(@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(@__fileDependencies);
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Constant, independent of the request.
            return -1159153322;
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
