/*
 * Serves a per-asset software list as a page rendered inside asset.master. The constructor caches
 * the string resource and the file dependency list once, in static fields. FrameworkInitialize
 * then points at that resource, builds the control tree and turns on request validation. The tree
 * fills the assethead placeholder with a link style block and the assetdetail placeholder with a
 * render delegate, __RenderContent2. That delegate checks the ViewReports permission, queries
 * web50softwaremac by the AssetID request value, and writes one striped table row per result with
 * an approval icon, software and version report links, the install date and a search link.
 */
#region Using Directives

using System;
using System.Data;
using System.Web;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;

using GARTATRO;
using GARTATRO.Enums;

using CT = System.Web.UI.TemplateControl;

#endregion

namespace ASP {
    /// <summary>
    /// Implementing both IReadOnlySessionState and IRequiresSessionState gives the page session
    /// state with read-only access, and IHttpHandler lets it serve requests directly.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class softmac_aspx : System.Web.UI.Page, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        #region Web Form Designer generated code
        
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Returning false means methods such as Page_Load are not bound to page events by name;
        /// this class does its work while rendering instead.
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
        /// <summary>
        /// Set once the first instance has filled __stringResource and __fileDependencies, so later
        /// instances skip reading them again.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__stringResource;
        
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public softmac_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/softmac.aspx";
            if ((ASP.softmac_aspx.@__initialized == false)) {
                ASP.softmac_aspx.@__stringResource = this.ReadStringResource();
                // The five paths are the page, both master files and the masters' code files, all
                // tied to this page through GetWrappedFileDependencies.
                dependencies = new string[5];
                dependencies[0] = "~/softmac.aspx";
                dependencies[1] = "~/asset.master";
                dependencies[2] = "~/asset.master.cs";
                dependencies[3] = "~/main.master";
                dependencies[4] = "~/main.master.cs";
                ASP.softmac_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.softmac_aspx.@__initialized = true;
            }
            // ScriptTimeout is in seconds and is set on every construction, outside the one-time
            // initialization block.
            Server.ScriptTimeout = 30000000;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent1(System.Web.UI.Control __ctrl) {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            // The style only affects links inside the element with id softtbl: blue normally and
            // orange on hover.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <style>\r\n        #softtbl a \r\n        {\r\n            color: #0084b4;\r\n       " +
                        " }\r\n        #softtbl a:hover \r\n        {\r\n            color: #ff6600;   \r" +
                        "\n        }\r\n    </style>\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent2(System.Web.UI.Control __ctrl) {
            // The assetdetail content is written by __RenderContent2 when the placeholder renders
            // rather than built as child controls, so the database query runs at render time.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent2));
        }
        private void __RenderContent2(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n    ");
#line 5 "softmac.aspx"
// The permission check comes before the query runs.
GARTATRO.User.Current().CheckRoleRedirect(GARTATRO.Enums.Permission.ViewReports);

// Request["AssetID"] searches the query string, form, cookies and server variables, whose keys are
// case-insensitive, so it reads the same value as the later Request["assetid"]. The same procedure
// name and @assetid parameter are reused in the export links below.
DataTable dt = GARTATRO.DB.ExecuteObject("web50softwaremac", true, GARTATRO.DB.NewDBParameter("@assetid", Request["AssetID"]));
// With no rows, a single message is written and the method returns, so the export links, the rows
// and the closing </table> below are never emitted.
if (dt.Rows.Count == 0) {
        
#line default
#line hidden
            @__w.Write("\r\n <div style=\"padding:8px\">No information found</div>\r\n ");
#line 10 "softmac.aspx"

return;
}


#line default
#line hidden
            
             // Writes 554 bytes of stored markup starting at offset 92245 in the resource set by
             // SetStringResourcePointer, and the encoded asset id written next follows it
             // directly.
             this.WriteUTF8ResourceString(@__w, 92245, 554, true);
            // HtmlEncode turns quotes and angle brackets into entities, so the request value stays
            // inside the attribute it is written into.
            @__w.Write(HttpUtility.HtmlEncode(Request["assetid"]));
            @__w.Write("\"><img src=\"");
#line 13 "softmac.aspx"
            // Every icon src in this method starts with PathPrefix, so all images resolve under
            // the same base.
            @__w.Write(GARTATRO.General.PathPrefix());
            
#line default
#line hidden
            // This link and the next pass export=csv and export=xml, using the same det and
            // @assetid as the query above.
            @__w.Write("images/excel.png\" border=\"0\" align=\"absbottom\" title=\"Export to Excel\" /></a>&nb" +
                    "sp;<a href=\"export.aspx?export=csv&amp;det=web50softwaremac&amp;@assetid=");
#line 13 "softmac.aspx"
            @__w.Write(HttpUtility.HtmlEncode(Request["assetid"]));
            @__w.Write("\"><img src=\"");
#line 13 "softmac.aspx"
            @__w.Write(GARTATRO.General.PathPrefix());
            
#line default
#line hidden
            @__w.Write("images/csv.png\" border=\"0\" align=\"absbottom\" title=\"Export to CSV\" /></a>&nb" +
                    "sp;<a href=\"export.aspx?export=xml&amp;det=web50softwaremac&amp;@assetid=");
#line 13 "softmac.aspx"
            @__w.Write(HttpUtility.HtmlEncode(Request["assetid"]));
            @__w.Write("\" ><img src=\"");
#line 13 "softmac.aspx"
            @__w.Write(GARTATRO.General.PathPrefix());
            
#line default
#line hidden
            @__w.Write("images/xml.png\" border=\"0\" align=\"absbottom\" title=\"Export to XML\" /></a>&nb" +
                    "sp;&nbsp;</td>\r\n    </tr>\r\n      ");
#line 14 "softmac.aspx"

// i counts rows from 1; with three rows, row 2 gets class "ne" and rows 1 and 3 do not, which
// gives alternating stripes.
int i=1;//print counter
foreach (DataRow dr in dt.Rows) {

#line default
#line hidden
            @__w.Write("\r\n      <tr ");
#line 15 "softmac.aspx"
if (i%2==0) {
#line default
#line hidden
                @__w.Write("class=\"ne\"");
#line 15 "softmac.aspx"
}
#line default
#line hidden
            @__w.Write(">\r\n        <td width=\"10\" align=\"center\" valign=\"middle\" class=\"stippe" +
                    "l\">");
#line 16 "softmac.aspx"
// approved is compared as a string: "0" shows the unrated icon, "1" shows the approved icon, and
// any other value shows not approved, including DBNull, whose ToString is empty.
if (dr["approved"].ToString()=="0"){

#line default
#line hidden
            @__w.Write("\r\n          <img src=\"");
#line 17 "softmac.aspx"
            @__w.Write(GARTATRO.General.PathPrefix());
            
#line default
#line hidden
            @__w.Write("images/neutral.png\" title=\"Unrated\" hspace=\"1\" vspace=\"2\" />\r\n        " +
                    "  ");
#line 18 "softmac.aspx"
}else if (dr["approved"].ToString()=="1"){
#line default
#line hidden
            @__w.Write("\r\n          <img src=\"");
#line 19 "softmac.aspx"
            @__w.Write(GARTATRO.General.PathPrefix());
            
#line default
#line hidden
            @__w.Write("images/ok.png\" title=\"Approved\" hspace=\"1\" vspace=\"2\" />\r\n          ");
#line 20 "softmac.aspx"
}else{
#line default
#line hidden
            @__w.Write("\r\n          <img src=\"");
#line 21 "softmac.aspx"
            @__w.Write(GARTATRO.General.PathPrefix());
            
#line default
#line hidden
            @__w.Write("images/nok.png\" title=\"Not approved\"  hspace=\"1\" vspace=\"2\"/>\r\n          ");
#line 22 "softmac.aspx"
}
#line default
#line hidden
            @__w.Write("\r\n        </td>\r\n        <td width=\"10\" align=\"center\" valign=\"middle" +
                    "\" class=\"stippel\"><img src=\"");
#line 24 "softmac.aspx"
             @__w.Write(GARTATRO.General.PathPrefix());
            
#line default
#line hidden
            @__w.Write("images/disc-blue.png\" hspace=\"1\" /></td>\r\n        <td class=\"stippel\" styl" +
                    "e=\"white-space: nowrap\"><a href=\"report.aspx?det=Web50FindsoftwareFullMac&amp;@sof" +
                    "t=");
#line 25 "softmac.aspx"
                            // UrlEncode is used for values placed in query strings and HtmlEncode
                            // for visible link text; the same software value goes into both @soft
                            // and the title.
                            @__w.Write(HttpUtility.UrlEncode(dr["software"].ToString()));
            @__w.Write("&amp;title=Software report for ");
#line 25 "softmac.aspx"
                                                                                                                                                                                                     @__w.Write(HttpUtility.UrlEncode(dr["software"].ToString()));
            @__w.Write("\" class=\"clicklink\">");
#line 25 "softmac.aspx"
                                                                                                                                                                                                                                                                  // DataRow lookup by name falls back to a
                                                                                                                                                                                                                                                                  // case-insensitive match, so "Software" and
                                                                                                                                                                                                                                                                  // "software" read the same column when only one such
                                                                                                                                                                                                                                                                  // column exists.
                                                                                                                                                                                                                                                                  @__w.Write(HttpUtility.HtmlEncode(dr["Software"]));
            @__w.Write("</a></td>\r\n        <td class=\"lef\" style=\"white-space: nowrap\"><a href=\"r" +
                    "eport.aspx?det=Web50FindsoftwareFullMacVersion&amp;@soft=");
#line 26 "softmac.aspx"
                                                            // The version link adds @v next to @soft, and its
                                                            // title joins software and version with a space.
                                                            @__w.Write(HttpUtility.UrlEncode(dr["software"].ToString()));
            @__w.Write("&amp;@v=");
#line 26 "softmac.aspx"
                                                                                                                                                   @__w.Write(HttpUtility.UrlEncode(dr["version"].ToString()));
            @__w.Write("&amp;title=Software report for ");
#line 26 "softmac.aspx"
                                                                                                                                                                                                                                                                            @__w.Write(HttpUtility.UrlEncode(dr["software"].ToString()));
            @__w.Write(" ");
#line 26 "softmac.aspx"
                                                                                                                                                                                                                                                                                                                                                 @__w.Write(HttpUtility.UrlEncode(dr["Version"].ToString()));
            @__w.Write("\" class=\"clicklink\">");
#line 26 "softmac.aspx"
                                                                                                                                                                                                                                                                                                                                                                                                      @__w.Write(HttpUtility.HtmlEncode(dr["Version"]));
            @__w.Write("</a></td>\r\n        <td class=\"lef\" style=\"white-space: nowrap\">");
#line 27 "softmac.aspx"
// A DBNull install date leaves the cell empty; a non-DateTime value or a failing format string
// throws, is caught, and also leaves the cell empty.
try{ if (dr["installdate"] != DBNull.Value) {

#line default
#line hidden
#line 27 "softmac.aspx"
                                                // The format comes from the current user's
                                                // DateFormat, so the same row can render differently
                                                // for different users.
                                                @__w.Write(((DateTime)dr["installdate"]).ToString(GARTATRO.User.Current().DateFormat)); 

#line default
#line hidden
#line 27 "softmac.aspx"
 }} catch{ }
#line default
#line hidden
            @__w.Write("</td>\r\n        <td width=\"10\" align=\"center\" valign=\"middle\" class=\"stippe" +
                    "l\"><a href=\"http://www.google.com/search?q=");
#line 28 "softmac.aspx"
                                                                    // Opens a web search for the software name in a new
                                                                    // window through target=_blank.
                                                                    @__w.Write(HttpUtility.UrlEncode(dr["software"].ToString()));
            @__w.Write("\" target=\"_blank\"><img src=\"");
#line 28 "softmac.aspx"
                                                                                                                      @__w.Write(GARTATRO.General.PathPrefix());
            
#line default
#line hidden
            @__w.Write("images/google10.png\" title=\"Google software\" border=\"0\" /></a></td>\r\n       " +
                    " <td class=\"lef\" width=\"100%\">&nbsp;</td>\r\n      </tr>\r\n      ");
#line 30 "softmac.aspx"
// i is incremented at the end of each row, after that row's stripe test.
i++;}

#line default
#line hidden
            // Closes the table whose opening markup came before the rows; this is only reached
            // when at least one row exists.
            @__w.Write("\r\n  </table>");
        }
        
        /// <summary>
        /// Sets the page options and binds the two master placeholders by id: assethead gets
        /// __BuildControlContent1 and assetdetail gets __BuildControlContent2.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(softmac_aspx __ctrl) {
            __ctrl.MasterPageFile = "~/asset.master";
            __ctrl.ResponseEncoding = "utf-8";
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            this.AddContentTemplate("assethead", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent1)));
            this.AddContentTemplate("assetdetail", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent2)));
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // SetStringResourcePointer must run before rendering, because __RenderContent2 reads
            // markup from that resource by offset and size.
            base.FrameworkInitialize();
            this.SetStringResourcePointer(ASP.softmac_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.softmac_aspx.@__fileDependencies);
            // ValidateInput turns on request validation, which applies when Request values such as
            // AssetID are first read during rendering.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 532363898;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
        #endregion
    }
}
