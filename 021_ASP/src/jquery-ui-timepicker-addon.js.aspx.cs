/*
 * Serves a JavaScript file through an ASP.NET page, returned as UTF-8 text/javascript that
 * browsers may cache for a week. The constructor loads the string resource and file dependency
 * list once into static fields, and later instances reuse them. FrameworkInitialize points the
 * page at that resource, then runs __BuildControlTree to set response options, call
 * InitializeCulture and register the render method. Rendering writes a first block taken from the
 * resource, then a run of option values, each passed through GARTATRO.Tr.Do and a GARTATRO.Strings
 * helper and placed inside single-quoted JavaScript literals, then a final resource block.
 */
#pragma warning disable 1591

namespace ASP
{
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class js_jquery_ui_timepicker_addon_js_aspx : System.Web.UI.Page, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler
    {
        
        #line hidden
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(js_jquery_ui_timepicker_addon_js_aspx __ctrl) {

#line 1 "js/jquery-ui-timepicker-addon.js.aspx"
// Sets the response headers and output encoding so browsers treat the body as a script, not as
// HTML.
this.ContentType = @"text/javascript";

#line default
#line hidden

#line 2 "js/jquery-ui-timepicker-addon.js.aspx"
this.ResponseEncoding = @"utf-8";

#line default
#line hidden

#line 3 "js/jquery-ui-timepicker-addon.js.aspx"
// View state and event validation are turned off because the page only emits script and takes no
// postbacks.
this.EnableViewState = false;

#line default
#line hidden

#line 4 "js/jquery-ui-timepicker-addon.js.aspx"
this.EnableEventValidation = false;

#line default
#line hidden

#line 148 "js/jquery-ui-timepicker-addon.js.aspx"

			// Runs during FrameworkInitialize, before any rendering, so culture settings are in
			// place when the option strings are produced.
			InitializeCulture();

#line default
#line hidden
            // Registers __Render__control1 as the page's render method, so output comes from that
            // method rather than from child controls.
            this.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        #line 6 "js/jquery-ui-timepicker-addon.js.aspx"
 
	protected System.Web.Profile.DefaultProfile Profile {
		get {
			return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
		}
	}
	
	/// <summary>
	/// Returning false means Page_ handler methods are not wired to page events automatically.
	/// </summary>
	protected override bool SupportAutoEvents {
		get {
			return false;
		}
	}
	
	protected global_asax ApplicationInstance {
		get {
			return ((global_asax)(this.Context.ApplicationInstance));
		}
	}

#line default
#line hidden

        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
#line 118 "js/jquery-ui-timepicker-addon.js.aspx"
 // Expires is in minutes, so 10080 is 7 × 24 × 60, a week of client caching.
 Response.Expires = 10080; 

#line default
#line hidden
            // Writes 1229 bytes of the resource starting at offset 461647, so the output opens
            // with that block before the first option value.
            WriteUTF8ResourceString(@__w, 461647, 1229, true);
#line 151 "js/jquery-ui-timepicker-addon.js.aspx"
                                                            __w.Write(GARTATRO.Strings.UCaseFirst(GARTATRO.Tr.Do("Now", true)));

#line default
#line hidden
            @__w.Write("',\r\n\t\t\tcloseText: '");
#line 156 "js/jquery-ui-timepicker-addon.js.aspx"
                                                            __w.Write(GARTATRO.Strings.UCaseFirst(GARTATRO.Tr.Do("Done", true)));

#line default
#line hidden
            @__w.Write("',\r\n\t\t\tamNames: ['");
#line 159 "js/jquery-ui-timepicker-addon.js.aspx"
                                                   // amNames gets two entries: the full AM text
                                                   // uppercased, then the single letter.
                                                   __w.Write(GARTATRO.Strings.UCase(GARTATRO.Tr.Do("AM", true)));

#line default
#line hidden
            @__w.Write("', '");
#line 159 "js/jquery-ui-timepicker-addon.js.aspx"
                                                                                               __w.Write(GARTATRO.Strings.UCaseFirst(GARTATRO.Tr.Do("A", true)));

#line default
#line hidden
            @__w.Write("'],\r\n\t\t\tpmNames: ['");
#line 160 "js/jquery-ui-timepicker-addon.js.aspx"
                                                   __w.Write(GARTATRO.Strings.UCase(GARTATRO.Tr.Do("PM", true)));

#line default
#line hidden
            @__w.Write("', '");
#line 160 "js/jquery-ui-timepicker-addon.js.aspx"
                                                                                               __w.Write(GARTATRO.Strings.UCaseFirst(GARTATRO.Tr.Do("P", true)));

#line default
#line hidden
            // These options are written as fixed text: a 24-hour 'HH:mm' format and an empty
            // suffix.
            @__w.Write("'],\r\n\t\t\ttimeFormat: 'HH:mm',\r\n\t\t\ttimeSuffix: '',\r\n\t\t\ttimeOnlyTitle: '");
#line 165 "js/jquery-ui-timepicker-addon.js.aspx"
                                                                   __w.Write(GARTATRO.Strings.CamelCase(GARTATRO.Tr.Do("Choose Time", true)));

#line default
#line hidden
            @__w.Write("',\r\n\t\t\ttimeText: '");
#line 167 "js/jquery-ui-timepicker-addon.js.aspx"
                                                            __w.Write(GARTATRO.Strings.UCaseFirst(GARTATRO.Tr.Do("Time", true)));

#line default
#line hidden
            @__w.Write("',\r\n\t\t\thourText: '");
#line 168 "js/jquery-ui-timepicker-addon.js.aspx"
                                                            __w.Write(GARTATRO.Strings.UCaseFirst(GARTATRO.Tr.Do("Hour", true)));

#line default
#line hidden
            @__w.Write("',\r\n\t\t\tminuteText: '");
#line 169 "js/jquery-ui-timepicker-addon.js.aspx"
                                                            __w.Write(GARTATRO.Strings.UCaseFirst(GARTATRO.Tr.Do("Minute", true)));

#line default
#line hidden
            @__w.Write("',\r\n\t\t\tsecondText: '");
#line 170 "js/jquery-ui-timepicker-addon.js.aspx"
                                                            __w.Write(GARTATRO.Strings.UCaseFirst(GARTATRO.Tr.Do("Second", true)));

#line default
#line hidden
            @__w.Write("',\r\n\t\t\tmillisecText: '");
#line 171 "js/jquery-ui-timepicker-addon.js.aspx"
                                                            __w.Write(GARTATRO.Strings.UCaseFirst(GARTATRO.Tr.Do("Millisecond", true)));

#line default
#line hidden
            @__w.Write("',\r\n\t\t\tmicrosecText: '");
#line 172 "js/jquery-ui-timepicker-addon.js.aspx"
                                                            __w.Write(GARTATRO.Strings.UCaseFirst(GARTATRO.Tr.Do("Microsecond", true)));

#line default
#line hidden
            @__w.Write("',\r\n\t\t\ttimezoneText: '");
#line 173 "js/jquery-ui-timepicker-addon.js.aspx"
                                                                    __w.Write(GARTATRO.Strings.CamelCase(GARTATRO.Tr.Do("Time Zone", true)));

#line default
#line hidden
            // Offset 462876 equals 461647 + 1229, so this closing block starts right where the
            // first one ended, and together they read the resource contiguously up to offset
            // 534394.
            WriteUTF8ResourceString(@__w, 462876, 71518, true);
        }
        
        #line 1 "js/jquery-ui-timepicker-addon.js.aspx"
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    protected override void FrameworkInitialize() {
        base.FrameworkInitialize();
        // Must run before __BuildControlTree, since rendering reads from the resource set here.
        SetStringResourcePointer(@__stringResource, 0);
        this.@__BuildControlTree(this);
        AddWrappedFileDependencies(@__fileDependencies);
        // Turns on request validation, which checks form, query string and cookie values when they
        // are read.
        this.Request.ValidateInput();
    }
    
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetTypeHashCode() {
        // Returns a fixed value that identifies this page type.
        return 492426376;
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override void ProcessRequest(System.Web.HttpContext context) {
        base.ProcessRequest(context);
    }
    
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public js_jquery_ui_timepicker_addon_js_aspx() {
        this.AppRelativeVirtualPath = "~/js/jquery-ui-timepicker-addon.js.aspx";
        // On first construction, reads the resource and builds the dependency list for the .aspx
        // file, then sets the flag so later instances skip this work.
        if ((global::ASP.js_jquery_ui_timepicker_addon_js_aspx.@__initialized == false)) {
            global::ASP.js_jquery_ui_timepicker_addon_js_aspx.@__stringResource = this.ReadStringResource();
            global::ASP.js_jquery_ui_timepicker_addon_js_aspx.@__fileDependencies = this.GetWrappedFileDependencies(new string[] {
                        "~/js/jquery-ui-timepicker-addon.js.aspx"});
            global::ASP.js_jquery_ui_timepicker_addon_js_aspx.@__initialized = true;
        }
        // ScriptTimeout is in seconds, so 30000000 allows about 347 days.
        this.Server.ScriptTimeout = 30000000;
    }

#line default
#line hidden
        /// <summary>
        /// Shared by all instances and set only once, in the constructor.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__stringResource;
        
        private static object @__fileDependencies;
    }
}

#pragma warning restore 1591
