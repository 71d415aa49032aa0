/*
 * Renders a dashboard widget that counts active assets with an IP address, grouped by IP location
 * name. The constructor loads the page's string resource and file dependencies into static fields.
 * FrameworkInitialize points the page at that resource and installs __Render__control1 as the
 * render delegate. That delegate checks the ShowSummary role, runs two queries and writes the HTML
 * directly. Assets whose location is -1 or has an empty name are counted separately and listed
 * first under an "Undefined" label, above the named locations.
 */
using System.Web;
using System.Web.UI;
using System.Data;

namespace ASP
{
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class widgets_iplocations_aspx : System.Web.UI.Page, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler
    {
        
        /// <summary>
        /// Set after the first construction, so the resource read and the dependency lookup below
        /// run once per type rather than once per request. The two static fields after it hold what
        /// they return.
        /// </summary>
        static bool __initialized;
        
        static object __stringResource;
        
        static object __fileDependencies;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public widgets_iplocations_aspx()
        {
            this.AppRelativeVirtualPath = "~/Widgets/IPLocations.aspx";
            if ((__initialized == false))
            {
                __stringResource = this.ReadStringResource();
                __fileDependencies = this.GetWrappedFileDependencies(new string[] {
                            "~/Widgets/IPLocations.aspx"});
                __initialized = true;
            }
            // Set on every construction, because each request gets a new page instance.
            // HttpServerUtility.ScriptTimeout is measured in seconds.
            this.Server.ScriptTimeout = 30000000;
        }
        
        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Returning false stops ASP.NET from wiring handlers such as Page_Load by name, so all
        /// output comes from the render delegate.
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
        
        /// <summary>
        /// Sets the content type and encoding and replaces normal child rendering with
        /// __Render__control1. With view state and event validation off, neither writes hidden data
        /// into the output.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(global::ASP.widgets_iplocations_aspx __ctrl)
        {
            __ctrl.ContentType = "text/html";
            __ctrl.ResponseEncoding = "utf-8";
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer)
        {
            // These three settings ask browsers and proxies not to cache the widget, so the counts
            // are fetched again on each load. Expires = -1 marks the response as already expired.
            Response.CacheControl = "no-cache";
            Response.AddHeader("Pragma", "no-cache");
            Response.Expires = -1;
            // The ShowSummary check is made first, before any query runs or any output is written.
            GARTATRO.User.Current().CheckRoleRedirect(GARTATRO.Enums.Permission.ShowSummary);
            // Counts active assets (tblAssetCustom.State = 1) that have a non-null, non-empty IP
            // address, per named location, sorted by name. Location -1 and empty names are left
            // out here; the second query picks them up.
            DataTable table = GARTATRO.DB.ExecuteDataset(@"SELECT tsysIPLocations.IPLocation, COUNT(tblAssets.AssetID) AS Total FROM tblAssets JOIN
                                                tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID JOIN
                                                tsysIPLocations ON tblAssets.LocationID = tsysIPLocations.LocationID
                                                WHERE (tblAssetCustom.State = 1) AND (tblAssets.IPAddress <> '') AND (tblAssets.IPAddress IS NOT NULL) AND tsysIPLocations.LocationID <> -1 AND tsysIPLocations.IPLocation <> ''
                                                GROUP BY tsysIPLocations.IPLocation
                                                ORDER BY tsysIPLocations.IPLocation");
            
            // Same join and asset filter with the location test inverted: only location -1 or an
            // empty name. It still groups by name, so if location -1 rows carry different names,
            // each name gives its own row, and each is shown as "Undefined" with its own count.
            DataTable table2 = GARTATRO.DB.ExecuteDataset(@"SELECT tsysIPLocations.IPLocation, COUNT(tblAssets.AssetID) AS Total FROM tblAssets JOIN
                                                tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID JOIN
                                                tsysIPLocations ON tblAssets.LocationID = tsysIPLocations.LocationID
                                                WHERE (tblAssetCustom.State = 1) AND (tblAssets.IPAddress <> '') AND (tblAssets.IPAddress IS NOT NULL) AND (tsysIPLocations.LocationID = -1 OR tsysIPLocations.IPLocation = '')
                                                GROUP BY tsysIPLocations.IPLocation
                                                ORDER BY tsysIPLocations.IPLocation");
            

            // When there is no named location, nothing at all is written, even if table2 has rows.
            // The undefined block only ever appears alongside at least one named location.
            if (table.Rows.Count > 0)
            {
                __w.Write("\r\n    <div class=\"dragbox-content\">\r\n        ");
                if (table2.Rows.Count > 0)
                {
                    __w.Write("\r\n            <table class=\"iploctable\" width=\"100%\" border=\"0\" cellpadding=\"1\" cellspacing=\"0\" >\r\n            ");
                    foreach (DataRow row in table2.Rows)
                    {
                        // The row's opening markup comes from the page's string resource at this
                        // offset and length. The URL-encoded location name is written straight
                        // after it.
                        this.WriteUTF8ResourceString(__w, 32490, 297, true);
                        // An empty name encodes to an empty string, so nothing is written before
                        // the closing quote.
                        __w.Write(HttpUtility.UrlEncode(row["iplocation"].ToString()));
                        __w.Write("\">Undefined</a>\r\n                    </td>\r\n                    <td align=\"right\" width=\"50\" >");
                        __w.Write(HttpUtility.HtmlEncode(row["Total"]));
                        __w.Write(" </td>\r\n                </tr> \r\n            ");

                    }
                    __w.Write("\r\n            </table>\r\n            <div class=\"lijntje\" style=\"margin: 5px 0px;\"></div>\r\n        ");
                }
                __w.Write("\r\n        <table class=\"iploctable\" width=\"100%\" border=\"0\" cellpadding=\"1\" cellspacing=\"0\" >\r\n            \r\n            ");
                foreach (DataRow row2 in table.Rows)
                {
                    // Same pattern as the undefined rows. Here the URL-encoded name is written
                    // twice, before and after the literal "&amp;@iplocation=", and the
                    // HTML-encoded name is the link text. Example: "Main Office" becomes
                    // "Main+Office" in both link spots and stays "Main Office" as the visible
                    // text.
                    this.WriteUTF8ResourceString(__w, 32787, 271, true);
                    __w.Write(HttpUtility.UrlEncode(row2["iplocation"].ToString()));
                    __w.Write("&amp;@iplocation=");
                    __w.Write(HttpUtility.UrlEncode(row2["iplocation"].ToString()));
                    __w.Write("\">");
                    __w.Write(HttpUtility.HtmlEncode(row2["iplocation"]));
                    __w.Write("</a>\r\n                    </td>\r\n                    <td align=\"right\" width=\"50\" >");
                    __w.Write(HttpUtility.HtmlEncode(row2["Total"]));
                    __w.Write(" </td>\r\n                </tr>\r\n            ");

                }
                __w.Write("\r\n        </table>\r\n       ");
                // The config link is added only for users in the ConfigGeneral role, with
                // PathPrefix written in front of the relative path.
                if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.ConfigGeneral))
                {
                     
                    __w.Write("<div style=\"float:right\"><a href=\"");
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("configuration/AssetGroups/\" class=\"sml\">config</a></div>");
    
                }
                __w.Write("\r\n    </div>\r\n");
    
            }
            
            
        }
        
        /// <summary>
        /// The order matters. The string-resource pointer must be set before the render delegate
        /// calls WriteUTF8ResourceString, and the control tree is built before the dependencies are
        /// added. ValidateInput turns on request validation for later reads of form, query string
        /// and cookie values.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(__stringResource, 0);
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode()
        {
            return -2139407452;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context)
        {
            base.ProcessRequest(context);
        }
    }
}
