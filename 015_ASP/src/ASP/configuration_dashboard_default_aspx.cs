/*
 * Renders the dashboard configuration page into the HeadContent and MainContent areas of the
 * configuration master page, using tables that the base page's Page_Load fills. The first
 * instance's constructor fills static state, a shared string resource and a file dependency list,
 * and every later instance reuses it. FrameworkInitialize points each instance at that resource,
 * builds the control tree that maps each content area to a render delegate, and registers the
 * dependencies. At render time the two render methods interleave fixed text slices, taken from the
 * resource by offset and length, with values from the Pages, Reportpages and Advancedsettings
 * tables.
 */
#pragma warning disable 1591

namespace ASP {
    using System;
    using System.Configuration;
    using System.Data;
    using System.Linq;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    
    
    /// <summary>
    /// The class inherits configuration_Dashboard_Default, so the Pages, Reportpages and
    /// Advancedsettings tables read while rendering are the ones that class's Page_Load filled
    /// before rendering.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class configuration_dashboard_default_aspx : global::configuration_Dashboard_Default, System.Web.IHttpHandler {
        
        /// <summary>
        /// Set to true only after both shared fields below are filled, so the setup in the
        /// constructor runs once, for the first instance.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Shared text block whose slices the render methods write by offset and length; each
        /// instance is pointed at it in FrameworkInitialize.
        /// </summary>
        private static object @__stringResource;
        
        /// <summary>
        /// Wrapped list of the page, master and code files this page depends on; it is added to
        /// each instance in FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;
        
        public configuration_dashboard_default_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/configuration/Dashboard/Default.aspx";
            // Only the first instance reads the resource and wraps the dependency list; later
            // instances skip this block and share the static values.
            if ((global::ASP.configuration_dashboard_default_aspx.@__initialized == false)) {
                global::ASP.configuration_dashboard_default_aspx.@__stringResource = this.ReadStringResource();
                // A change to any of these files, including both master pages and both code files,
                // invalidates this page.
                dependencies = new string[] {
                        "~/configuration/Dashboard/Default.aspx",
                        "~/configuration/Config.master",
                        "~/main.master",
                        "~/main.master.cs",
                        "~/configuration/Dashboard/Default.aspx.cs"};
                global::ASP.configuration_dashboard_default_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.configuration_dashboard_default_aspx.@__initialized = true;
            }
            // This runs for every instance, outside the one-time block, so every request gets this
            // script timeout.
            this.Server.ScriptTimeout = 30000000;
        }
        
        /// <summary>
        /// Adds no child controls to the HeadContent container; it attaches __RenderContent1 as the
        /// render delegate, so that method writes all of the container's output.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent1(System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent1));
        }
        
        /// <summary>
        /// Writes the head script: a path-prefixed URL, then a selector listing three sortable
        /// element ids per page row, then fixed script text with the path prefix spliced in between
        /// resource slices.
        /// </summary>
        private void @__RenderContent1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n    ");
             
    // Marks the response as not cacheable by browsers and proxies; an Expires of -1 makes it
    // already expired when it arrives.
    Response.CacheControl = "no-cache";
    Response.AddHeader("Pragma", "no-cache"); 
    Response.Expires = -1;
	
            // Resource slices are contiguous, each starting where the previous one ended: 0+271
            // gives 271, 271+714 gives 985, and the last slice here ends at 5607+1800 = 7407,
            // where __RenderContent2 begins.
            this.WriteUTF8ResourceString(@__w, 0, 271, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("configuration/Dashboard/Dashboardactions.aspx\");\r\n\r\n\r\n\r\n    //sortable\r\n    var selector = \"");
             // For PageID 5 and 9 this writes
             // #sort1_5,#sort2_5,#sort3_5,#sort1_9,#sort2_9,#sort3_9, with a comma after every id
             // including the last one; an empty Pages table leaves the selector text empty.
             foreach (System.Data.DataRow row in Pages.Rows) { 
                            @__w.Write("#sort1_");
            @__w.Write(row["PageID"]);
            @__w.Write(",#sort2_");
            @__w.Write(row["PageID"]);
            @__w.Write(",#sort3_");
            @__w.Write(row["PageID"]);
            @__w.Write(",");
 } 
            this.WriteUTF8ResourceString(@__w, 271, 714, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 985, 398, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 1383, 1460, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 2843, 1519, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 4362, 357, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            // The image markup is written with escaped quotes because it sits inside a JavaScript
            // string literal.
            @__w.Write("images/expand.gif\") $(this).html(\"<img src=\\\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/collapse.gif\\\" width=\\\"9\\\" height=\\\"9\\\" style=\'padding-top:1px\'/>&nbsp;Hide details\");\r\n        else $(this).html(\"<img src=\\\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 4719, 538, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 5257, 350, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 5607, 1800, true);
        }
        
        /// <summary>
        /// Same pattern as __BuildControlContent1: the MainContent container's output comes
        /// entirely from __RenderContent2.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent2(System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent2));
        }
        
        /// <summary>
        /// Writes one table row per Pages row, each holding three lists of that page's report rows
        /// split by Priority 1, 2 and 3, then the refresh and asset-dashboard settings from the
        /// first Advancedsettings row.
        /// </summary>
        private void @__RenderContent2(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n    \r\n<div class=\"configbartop\">Dashboard Reports</div>\r\n<div class=\"content" +
                    "\">\r\n    \r\n    \r\n    \r\n   <a href=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 7407, 577, true);
             foreach (System.Data.DataRow row in Pages.Rows) { 
            @__w.Write("\r\n    <tr>\r\n        <td valign=\"top\"><img src=\"../../images/");
            // Text columns such as image, Pagename and Reporttitle pass through HtmlEncode; the id
            // columns are written as they are.
            @__w.Write(HttpUtility.HtmlEncode(row["image"]));
            @__w.Write("\"/></td>\r\n        <td valign=\"top\" class=\"dummy\" axis=\"PageID\">");
            @__w.Write(row["PageID"]);
            @__w.Write("</td>\r\n        <td valign=\"top\" class=\"");
            // The cast needs PageID to hold a boxed Int32. Pages with ids below 8 get the lock
            // disabled classes on their name and image cells, so PageID 7 is locked and 8 is not.
            if ((Int32)row["PageID"] < 8) {
                            @__w.Write("lock disabled ");
                        }
            @__w.Write("\" axis=\"Pagename\"  >");
            @__w.Write(HttpUtility.HtmlEncode(row["Pagename"]));
            @__w.Write("</td>\r\n        <td valign=\"top\" class=\"");
            if ((Int32)row["PageID"] < 8) {
                    @__w.Write("lock disabled ");
                }
            @__w.Write("\" axis=\"image\" ");
            @__w.Write("  >");
            @__w.Write(HttpUtility.HtmlEncode(row["image"]));
            @__w.Write("</td>\r\n        <td valign=\"top\">\r\n            <a href=\"#\" class=\"showdetails\"><img src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 7984, 467, true);
            @__w.Write(row["PageID"]);
            @__w.Write("\" class=\"connectedSortable\">\r\n            ");
             // Matches on the string forms of PageID and Priority, so an Int32 PageID of 5 matches
             // another row's 5 whatever its type. Rows are ordered by Sortorder, and a page with
             // no Priority 1 reports gives an empty list.
             foreach (System.Data.DataRow r in Reportpages.AsEnumerable().Where(id => id["PageID"].ToString() == row["PageID"].ToString() && id["Priority"].ToString() == "1").OrderBy(o => o["Sortorder"])) { 
            @__w.Write("\r\n                <li id=\"");
            // The item id repeats HomepageID around an underscore, so 42 gives 42_42; the checkbox
            // below uses the bare HomepageID as its id.
            @__w.Write(r["HomepageID"]);
            @__w.Write("_");
            @__w.Write(r["HomepageID"]);
            @__w.Write("\">\r\n                    <span class=\"sorttext\">");
            @__w.Write(HttpUtility.HtmlEncode(r["Reporttitle"]));
            @__w.Write("</span>\r\n                    <div><input id=\"");
            @__w.Write(r["HomepageID"]);
            @__w.Write("\" title=\"showcolor\" class=\"showcolor\" ");
            // Showcolor must hold a boolean, because the cast throws on DBNull or any other type;
            // true renders the box checked.
            if ((Boolean)r["Showcolor"]) {
                                        @__w.Write(" checked=\"checked\" ");
                    }
            @__w.Write(" type=\"checkbox\"/></div>\r\n                    <a href=\"#\" class=\"down\"><img src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("img/ContextMenu/arrow_down.png\" /></a>\r\n                    <a href=\"#\" class=\"up\"><img src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("img/ContextMenu/arrow_up.png\" /></a>\r\n                    <a href=\"#\" class=\"removerep\"><img src=\"../../images/delete16.png\" /></a>\r\n                </li>\r\n            ");
            }
            this.WriteUTF8ResourceString(@__w, 8451, 275, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("img/ContextMenu/arrow_down.png\" /></a>\r\n                    <a href=\"#\" class=\"up\"><img src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 8726, 530, true);
            @__w.Write(row["PageID"]);
            @__w.Write("\" class=\"connectedSortable\">\r\n            ");
             // Same markup as the Priority 1 loop, except that the checkbox has no title
             // attribute.
             foreach (System.Data.DataRow r in Reportpages.AsEnumerable().Where(id => id["PageID"].ToString() == row["PageID"].ToString() && id["Priority"].ToString() == "2").OrderBy(o => o["Sortorder"])) { 
            @__w.Write("\r\n                <li id=\"");
            @__w.Write(r["HomepageID"]);
            @__w.Write("_");
            @__w.Write(r["HomepageID"]);
            @__w.Write("\">\r\n                    <span class=\"sorttext\">");
            @__w.Write(HttpUtility.HtmlEncode(r["Reporttitle"]));
            @__w.Write("</span>\r\n                     <div><input id=\"");
            @__w.Write(r["HomepageID"]);
            @__w.Write("\" class=\"showcolor\" ");
            if ((Boolean)r["Showcolor"]) {
                                        @__w.Write(" checked=\"checked\" ");
                    }
            @__w.Write(" type=\"checkbox\"/></div>\r\n                    <a href=\"#\" class=\"down\"><img src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("img/ContextMenu/arrow_down.png\" /></a>\r\n                    <a href=\"#\" class=\"up\"><img src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("img/ContextMenu/arrow_up.png\" /></a>\r\n                    <a href=\"#\" class=\"removerep\"><img src=\"../../images/delete16.png\" /></a>\r\n                </li>\r\n            ");
            }
            this.WriteUTF8ResourceString(@__w, 9256, 362, true);
            @__w.Write(row["PageID"]);
            @__w.Write("\" class=\"connectedSortable\">\r\n            ");
             // Priority 3 list, built the same way as the Priority 2 list.
             foreach (System.Data.DataRow r in Reportpages.AsEnumerable().Where(id => id["PageID"].ToString() == row["PageID"].ToString() && id["Priority"].ToString() == "3").OrderBy(o => o["Sortorder"])) { 
            @__w.Write("\r\n                <li id=\"");
            @__w.Write(r["HomepageID"]);
            @__w.Write("_");
            @__w.Write(r["HomepageID"]);
            @__w.Write("\">\r\n                    <span class=\"sorttext\">");
            @__w.Write(HttpUtility.HtmlEncode(r["Reporttitle"]));
            @__w.Write("</span>\r\n                    <div><input id=\"");
            @__w.Write(r["HomepageID"]);
            @__w.Write("\" class=\"showcolor\" ");
            if ((Boolean)r["Showcolor"]) {
                                        @__w.Write(" checked=\"checked\" ");
                    }
            @__w.Write(" type=\"checkbox\"/></div>\r\n                    <a href=\"#\" class=\"down\"><img src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("img/ContextMenu/arrow_down.png\" /></a>\r\n                    <a href=\"#\" class=\"up\"><img src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("img/ContextMenu/arrow_up.png\" /></a>\r\n                    <a href=\"#\" class=\"removerep\"><img src=\"../../images/delete16.png\" /></a>\r\n                </li>\r\n            ");
            }
            @__w.Write("\r\n\r\n            </ul>\r\n            </div>\r\n        </td>\r\n        <td valign=\"top" +
                    "\" style=\"text-align: center;\" class=\"lock\">\r\n            ");
             // Parses the string form instead of casting, but keeps the same split as the lock
             // classes: only PageID 8 or above gets a delete link.
             if (Int32.Parse(row["PageID"].ToString()) > 7) { 
            @__w.Write("\r\n            <a href=\"#\" rel=\"deltsyspages\" class=\"table-action-deletelink\"><img" +
                    " src=\"../../images/delete16.png\" /></a>\r\n            ");
 }
            @__w.Write("\r\n        </td>\r\n    </tr>  \r\n  \r\n");
             } 
            this.WriteUTF8ResourceString(@__w, 9618, 828, true);
            // Reads the first Advancedsettings row, so that table needs at least one row or this
            // line throws.
            @__w.Write(Advancedsettings.Rows[0]["Reportrefresh"]);
            this.WriteUTF8ResourceString(@__w, 10446, 414, true);
             // assetdashboard must hold a boolean; when it is true, the asset dashboard checkbox
             // renders checked.
             if ((Boolean)Advancedsettings.Rows[0]["assetdashboard"]) {
                                                        @__w.Write(" checked=\"checked\"");
                                                    }
            @__w.Write(" />\r\n    </label>\r\n    <label for=\"assetdash\">Calculate Dashboard Compliance on " +
                    "Computer asset pages</label>\r\n</div>\r\n<br class=\"clear\"/>\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n");
        }
        
        /// <summary>
        /// Applies the page directive settings, then registers the two content templates by
        /// placeholder name. The render delegates attached through those templates produce all the
        /// visible output.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.configuration_dashboard_default_aspx @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            
            #line 1 ""
            @__ctrl.Title = "";
            
            #line default
            #line hidden
            
            #line 1 ""
            @__ctrl.MasterPageFile = "~/configuration/Config.master";
            
            #line default
            #line hidden
            
            #line 10 "/Configuration/Dashboard/Default.aspx"
            @__ctrl.ResponseEncoding = "utf-8";

            
            #line default
            #line hidden
            
            #line 10 "/Configuration/Dashboard/Default.aspx"
            // With view state and event validation both off, the page emits no view state, and
            // postback arguments are not checked against the rendered values.
            @__ctrl.EnableViewState = false;

            #line default
            #line hidden
            
            #line 1 ""
            @__ctrl.EnableEventValidation = false;
            
            #line default
            #line hidden
            
            #line 1 ""
            this.InitializeCulture();
            
            #line default
            #line hidden
            // These names must match ContentPlaceHolder ids in the master page chain; HeadContent
            // renders through __RenderContent1 and MainContent through __RenderContent2.
            this.AddContentTemplate("HeadContent", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent1));
            this.AddContentTemplate("MainContent", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent2));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            
            #line 229 "/Configuration/Dashboard/Default.aspx"
            
            #line default
            #line hidden
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
        }
        
        /// <summary>
        /// Order matters here: the string resource pointer is set before the tree is built, because
        /// the render delegates read slices from it. ValidateInput then turns on validation of
        /// form, query string and cookie values when they are later read.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::ASP.configuration_dashboard_default_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.configuration_dashboard_default_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -1354708142;
        }

        /// <summary>
        /// Delegates to the base page pipeline, which runs Page_Load in the base class before the
        /// render delegates write the output.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}

#pragma warning restore 1591
