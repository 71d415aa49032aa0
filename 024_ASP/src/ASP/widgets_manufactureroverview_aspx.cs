/*
 * Serves a manufacturer overview widget. After cache headers and a Read permission check, it runs
 * the database call named web50manufactureroverview. It writes one table row per returned vendor,
 * each linking to a report filtered by that vendor and showing its total. A single render
 * delegate, installed by __BuildControlTree, produces all output. The constructor fills the static
 * resource and dependency fields once per type, and FrameworkInitialize hands them to each
 * instance.
 */
#pragma warning disable 1591

namespace ASP {
    #line 1 "D:\website\Widgets\ManufacturerOverview.aspx"
    
    #line default
    #line hidden
    using System.Web.Security;
    
    #line 2 "D:\website\Widgets\ManufacturerOverview.aspx"
    
    #line default
    #line hidden
    
    #line 3 "D:\website\Widgets\ManufacturerOverview.aspx"
    using System.Data;
    
    #line default
    #line hidden
    
    #line 1 "D:\website\Widgets\ManufacturerOverview.aspx"
    using System.Web;
    
    #line default
    #line hidden
    
    #line 1 "D:\website\Widgets\ManufacturerOverview.aspx"
    using System.Web.SessionState;
    
    #line default
    #line hidden
    using System.Web.UI;
    
    #line 1 "D:\website\Widgets\ManufacturerOverview.aspx"
    using System.Web.UI.HtmlControls;
    
    #line default
    #line hidden
    using System.Web.UI.WebControls;
    
    #line 4 "D:\website\Widgets\ManufacturerOverview.aspx"
    
    #line default
    #line hidden
    
    
    /// <summary>
    /// IReadOnlySessionState gives the request session data without locking the session for
    /// writing.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class widgets_manufactureroverview_aspx : System.Web.UI.Page, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        private static bool @__initialized;
        
        private static object @__stringResource;
        
        private static object @__fileDependencies;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public widgets_manufactureroverview_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/Widgets/ManufacturerOverview.aspx";
            // On the first construction it reads the string resource and wraps the single
            // dependency, which is this page's own .aspx file.
            if ((ASP.widgets_manufactureroverview_aspx.@__initialized == false)) {
                ASP.widgets_manufactureroverview_aspx.@__stringResource = this.ReadStringResource();
                dependencies = new string[1];
                dependencies[0] = "~/Widgets/ManufacturerOverview.aspx";
                ASP.widgets_manufactureroverview_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.widgets_manufactureroverview_aspx.@__initialized = true;
            }
            this.Server.ScriptTimeout = 30000000;
        }

        /// <summary>
        /// Typed view of the request's profile, obtained as a plain cast of Context.Profile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Returning false stops the page from wiring handlers such as Page_Load by name, so no
        /// name-based event handlers run for this page.
        /// </summary>
        protected override bool SupportAutoEvents {
            get {
                return false;
            }
        }

        /// <summary>
        /// Typed view of the application object, cast from Context.ApplicationInstance.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(ASP.widgets_manufactureroverview_aspx @__ctrl) {
            @__ctrl.ContentType = "text/html";
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            // No child controls are added, so everything the page outputs is written by
            // __Render__control1.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }

        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {

#line 31 "D:\website\Widgets\ManufacturerOverview.aspx"
            this.Response.CacheControl = "no-cache";
            
#line default
#line hidden
            
#line 32 "D:\website\Widgets\ManufacturerOverview.aspx"
            this.Response.AddHeader("Pragma", "no-cache");
            
#line default
#line hidden
            
#line 33 "D:\website\Widgets\ManufacturerOverview.aspx"
            // An Expires of -1 marks the response as already expired, backing up the no-cache
            // headers.
            this.Response.Expires = -1;
            
#line default
#line hidden

#line 35 "D:\website\Widgets\ManufacturerOverview.aspx"
            // The Read permission check runs before the query, so data is fetched only after the
            // check returns.
            GARTATRO.User.Current().CheckRoleRedirect(GARTATRO.Enums.Permission.Read);
            
#line default
#line hidden

#line 36 "D:\website\Widgets\ManufacturerOverview.aspx"

            // The result is read as a DataTable whose rows must carry Vendor and Total columns,
            // since both are read by name below.
            DataTable tbl = GARTATRO.DB.ExecuteObject("web50manufactureroverview", true);

#line default
#line hidden
            @__w.Write("\r\n<div class=\"dragbox-content\">\r\n    <table class=\"widget2table\" width=\"100%\" b" +
                    "order=\"0\" cellpadding=\"0\" cellspacing=\"0\">\r\n        ");

#line 39 "D:\website\Widgets\ManufacturerOverview.aspx"

            // Each returned row yields one table row. An empty result leaves only the empty table
            // wrapper.
            foreach (DataRow r in tbl.Rows)
            {

#line default
#line hidden
            // The "&amp;" in the href decodes to "&" in the browser, which separates the report's
            // query parameters.
            @__w.Write("\r\n            <tr>\r\n               <td width=\"20\" align=\"left\" ><img src=\"ima" +
                    "ges/vendor.png\" width=\"16\" height=\"16\" hspace=\"2\" /></td>\r\n              " +
                    "<td align=\"left\" ><a href=\"report.aspx?det=web50getbymanufacturer&amp;tit" +
                    "le=Assets from ");

#line default
#line hidden
            
#line 45 "D:\website\Widgets\ManufacturerOverview.aspx"
              // The vendor is URL-encoded for both the title and the @manufacturer parameter. For
              // example, A&B becomes A%26B, so its ampersand does not start a new parameter.
              @__w.Write(System.Web.HttpUtility.UrlEncode(r["Vendor"].ToString()));

#line default
#line hidden
            @__w.Write("&amp;@manufacturer=");

#line default
#line hidden
            
#line 45 "D:\website\Widgets\ManufacturerOverview.aspx"
                                                                                            @__w.Write(System.Web.HttpUtility.UrlEncode(r["Vendor"].ToString()));

#line default
#line hidden
            @__w.Write("\">");

#line default
#line hidden
            
#line 45 "D:\website\Widgets\ManufacturerOverview.aspx"
            // A null vendor arrives as DBNull, whose ToString is empty. Such rows show as Unknown,
            // while the link still carries an empty manufacturer value.
            if (r["Vendor"].ToString() != ""){

#line default
#line hidden
            
#line 46 "D:\website\Widgets\ManufacturerOverview.aspx"
              // The link text is HTML-encoded instead of URL-encoded because here it is element
              // content, not a query value.
              @__w.Write(System.Web.HttpUtility.HtmlEncode(r["Vendor"]));

#line default
#line hidden
            
#line 46 "D:\website\Widgets\ManufacturerOverview.aspx"
                                 }            else{ 

#line default
#line hidden
            @__w.Write("Unknown");

#line default
#line hidden
            
#line 46 "D:\website\Widgets\ManufacturerOverview.aspx"
                                                    }

#line default
#line hidden
            @__w.Write("</a></td>\r\n                <td align=\"right\" width=\"50\" >");

#line default
#line hidden
            
#line 47 "D:\website\Widgets\ManufacturerOverview.aspx"
              // The total is HTML-encoded and right-aligned in a 50-pixel column.
              @__w.Write(System.Web.HttpUtility.HtmlEncode(r["Total"]));

#line default
#line hidden
            @__w.Write("</td>\r\n            </tr>\r\n        ");

#line 49 "D:\website\Widgets\ManufacturerOverview.aspx"
   }

#line default
#line hidden
            @__w.Write("\r\n    </table>\r\n</div>");
        }

        /// <summary>
        /// Sets the resource pointer, builds the tree that installs the render delegate, registers
        /// the .aspx dependency, and then enables request validation.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(ASP.widgets_manufactureroverview_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.widgets_manufactureroverview_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }

        /// <summary>
        /// Returns a fixed value for this page type without computing anything.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 2103191765;
        }

        /// <summary>
        /// Delegates to standard page processing, which ends in __Render__control1.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}

#pragma warning restore 1591
