/*
 * Renders a hardware detail view for one asset inside the asset master page. All the work happens
 * at render time in __RenderContent2: it checks read permission, chooses a stored procedure from
 * the subdet query value, and writes a row of tabs linking back to this page with different subdet
 * and long values. It then writes the result either as one labelled block per record (long=1) or
 * as a single grid with a header row. Columns whose captions name last-seen, last-scanned or
 * last-changed times are left out of both layouts. Static fields cache the string resource and the
 * dependency list across instances.
 */
namespace ASP {
    using System;
    using System.Data;
    using System.Diagnostics;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;


    /// <summary>
    /// Inherits Page directly and implements IReadOnlySessionState, so requests can read session
    /// values but not write them.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class hardwaremac_aspx : System.Web.UI.Page, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Set after the first instance fills the cached string resource and dependency list.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__stringResource;
        
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public hardwaremac_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/hardwaremac.aspx";
            // The first construction reads the resource, wraps the dependency list and sets the
            // flag; later instances reuse the statics.
            if ((ASP.hardwaremac_aspx.@__initialized == false)) {
                ASP.hardwaremac_aspx.@__stringResource = this.ReadStringResource();
                // This markup file plus both master pages and their code files; a change to any of
                // them invalidates the cached page.
                dependencies = new string[5];
                dependencies[0] = "~/hardwaremac.aspx";
                dependencies[1] = "~/asset.master";
                dependencies[2] = "~/asset.master.cs";
                dependencies[3] = "~/main.master";
                dependencies[4] = "~/main.master.cs";
                ASP.hardwaremac_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.hardwaremac_aspx.@__initialized = true;
            }
            // Applied on every construction, unlike the cached setup above.
            this.Server.ScriptTimeout = 30000000;
        }
        
        /// <summary>
        /// Typed access to the request's profile; the cast expects a DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Returning false turns off automatic binding of methods named Page_Load and similar, so
        /// the page's output comes from the render delegate.
        /// </summary>
        protected override bool SupportAutoEvents {
            get {
                return false;
            }
        }
        
        /// <summary>
        /// Typed view of the application object; the cast throws if the running application is not
        /// a global_asax.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Hides Page.Master with a typed version; the cast needs the master set in
        /// __BuildControlTree to be an asset_master.
        /// </summary>
        public asset_master Master {
            get {
                return ((asset_master)(base.Master));
            }
        }
        
        /// <summary>
        /// Adds no controls, so the assethead region renders empty on this page.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent1(System.Web.UI.Control @__ctrl) {
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent2(System.Web.UI.Control @__ctrl) {
            // All assetdetail output comes from __RenderContent2 through this delegate.
            System.Web.UI.RenderMethod @__renderMethod = new System.Web.UI.RenderMethod(this.@__RenderContent2);
            @__ctrl.SetRenderMethodDelegate(@__renderMethod);
        }
        
        private void @__RenderContent2(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n");
            	// The permission check runs at render time, before any data is fetched or any
            	// table markup is written.
            	GARTATRO.User.Current().CheckRoleRedirect(GARTATRO.Enums.Permission.Read);
                         
                           // PropertyShowCount drives the alternating row class, with even counts
                           // getting class ne; Strsub is set by the grid header loop and read by
                           // the grid row loop.
                           int PropertyShowCount;
                           string Strsub = "";
                       
                           string subdet = Request["subdet"];
                           // Only letters and digits may follow the procedure prefix: Display
                           // gives Web50hwmacDisplay, a value such as a-b is blanked and gives
                           // Web50hwmac, and a missing subdet stays null, which also concatenates
                           // to Web50hwmac.
                           if (subdet != null && !System.Text.RegularExpressions.Regex.IsMatch(subdet, "^[A-Za-z0-9]+$")) subdet = "";
                           // The assetid value goes in as a parameter, not into the procedure
                           // name.
                           DataTable rstresult = GARTATRO.DB.ExecuteObject("Web50hwmac" + subdet, true, GARTATRO.DB.NewDBParameter("@assetid", Request["assetid"]));             
        
            // Tab bar: each link reloads this page for the same asset with its own subdet, and
            // getSubclass supplies each tab's CSS class.
            @__w.Write("\r\n      <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">\r\n        <tr >\r\n          <td><table border=\"0\" cellpadding=\"2\" cellspacing=\"2\">\r\n            <tr>\r\n              <td><img src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/systemproduct.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"hardwaremac.aspx?AssetID=");
            @__w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            // long=1 selects the per-record layout; tabs that send long=0, and the two network
            // tabs that send no long value, get the grid layout.
            @__w.Write("&amp;subdet=System&amp;long=1\" class=\"");
            @__w.Write(GARTATRO.General.getSubclass("System"));
            @__w.Write("\">System hardware</a></td>\r\n              <td><img src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/video.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"hardwaremac.aspx?AssetID=");
            @__w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            @__w.Write("&amp;subdet=Display&amp;long=1\" class=\"");
            @__w.Write(GARTATRO.General.getSubclass("Display"));
            @__w.Write("\">Display</a></td>\r\n              <td><img src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/diskpartition.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"hardwaremac.aspx?AssetID=");
            @__w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            @__w.Write("&amp;subdet=Diskpartition&amp;long=0\" class=\"");
            @__w.Write(GARTATRO.General.getSubclass("Diskpartition"));
            @__w.Write("\">Partitions</a></td>\r\n              <td><img src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/firewire.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"hardwaremac.aspx?AssetID=");
            @__w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            @__w.Write("&amp;subdet=Firewire&amp;long=1\" class=\"");
            @__w.Write(GARTATRO.General.getSubclass("Firewire"));
            @__w.Write("\">Firewire</a></td>\r\n              <td><img src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/network.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"hardwaremac.aspx?AssetID=");
            @__w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            @__w.Write("&amp;subdet=Network\" class=\"");
            @__w.Write(GARTATRO.General.getSubclass("Network"));
            @__w.Write("\">Network</a></td>\r\n            </tr>\r\n            <tr>\r\n              <td><img src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/macos.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"hardwaremac.aspx?AssetID=");
            @__w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            @__w.Write("&amp;subdet=MacOS&amp;long=1\" class=\"");
            @__w.Write(GARTATRO.General.getSubclass("MacOS"));
            @__w.Write("\">Operating system</a></td>\r\n              <td><img src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/cdrom.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"hardwaremac.aspx?AssetID=");
            @__w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            @__w.Write("&amp;subdet=Cdrom&amp;long=1\" class=\"");
            @__w.Write(GARTATRO.General.getSubclass("Cdrom"));
            @__w.Write("\">CDrom</a></td>\r\n              <td><img src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/memoryarray.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"hardwaremac.aspx?AssetID=");
            @__w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            @__w.Write("&amp;subdet=Memorydevices&amp;long=0\" class=\"");
            @__w.Write(GARTATRO.General.getSubclass("Memorydevices"));
            @__w.Write("\">Memory</a></td>\r\n              <td><img src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/modem.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"hardwaremac.aspx?AssetID=");
            @__w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            @__w.Write("&amp;subdet=Modem&amp;long=1\" class=\"");
            @__w.Write(GARTATRO.General.getSubclass("Modem"));
            @__w.Write("\">Modem</a></td>\r\n              <td><img src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/network.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"hardwaremac.aspx?AssetID=");
            @__w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            @__w.Write("&amp;subdet=NetworkVolumes\" class=\"");
            @__w.Write(GARTATRO.General.getSubclass("NetworkVolumes"));
            @__w.Write("\">Network volumes</a></td>\r\n            </tr>\r\n          </table></td>\r\n        </tr>\r\n\r\n\r\n        ");
            // Any rows select one of the two layouts; with none, No information found is written
            // instead.
            if ((rstresult.Rows.Count > 0)) {
                int Count = 0;
                
            @__w.Write("\r\n        ");
            // Only the exact string 1 picks this layout; any other value, or none, falls to the
            // grid.
            if ((Request["long"] == "1")) {
                
            @__w.Write("\r\n        <tr>\r\n          <td><table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" >\r\n              ");
                  foreach (DataRow NewItem in rstresult.Rows)
                    {
                     // Count numbers the record headings: with three rows and subdet Display they
                     // read Display 1, Display 2 and Display 3, while a single row gets no number.
                     Count += 1;
                          
            @__w.Write("\r\n              <tr>\r\n                <td colspan=\"4\" class=\"mhead lijntje\" style=\"border-top:1px solid #CCCCCC;\">\r\n                \r\n                &nbsp;<img src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/");
            // The subdet request value, HTML-encoded, serves as both the icon file name and the
            // heading label.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(Request["subdet"]));
            @__w.Write(".png\" align=\"absbottom\" />&nbsp;");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(Request["subdet"]));
            @__w.Write(" ");
            if ((rstresult.Rows.Count > 1)) {
                @__w.Write(Count);
            }
            @__w.Write("</td>\r\n              </tr>\r\n            <tr>\r\n                ");
                                // Reset for each record, so striping starts on an odd row in every
                                // block.
                                PropertyShowCount = 1;                           
                                // Values are read by Caption, which relies on each caption
                                // matching its column name; DataColumn gives that by default when
                                // no caption is set.
                                foreach (System.Data.DataColumn NewCol in rstresult.Columns) {
                                    // LCase makes the test case-insensitive, so NotScanned and
                                    // notscanned are both left out.
                                    if ((GARTATRO.Strings.LCase(NewCol.Caption) != "notscanned")) {
                                        
            @__w.Write("\r\n              </tr>\r\n              ");
                              // Empty values, including DBNull, whose ToString is empty, write no
                              // row and don't advance the stripe count.
                              if ((NewItem[NewCol.Caption].ToString() != "")) {
                                    // The six timestamp captions, in spaced and unspaced forms,
                                    // are skipped; every other caption writes a label and value
                                    // row.
                                    switch (GARTATRO.Strings.LCase(NewCol.Caption)) {
                                        case "lastseen":
                                            break;
                                        case "last scanned":
                                            break;
                                        case "last changed":
                                            break;
                                        case "lastchanged":
                                            break;
                                        case "last seen":
                                            break;
                                        case "lastscanned":
                                            break;
                                        default:
                                            
            @__w.Write("<tr ");
            // The first shown property has count 1, so the 2nd, 4th and 6th rows get class ne.
            if (((PropertyShowCount % 2)== 0)) {
                @__w.Write("class=\"ne\"");
            }
            @__w.Write(">\r\n              <td align=\"right\" valign=\"top\" class=\"stippel\" width=\"24\" style=\"white-space: nowrap\">&nbsp;&nbsp;&nbsp;</td>\r\n                <td align=\"right\" valign=\"top\" class=\"stippel\" style=\"white-space: nowrap\"><b>");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(NewCol.Caption));
            @__w.Write(":&nbsp;</b></td>\r\n\t\t\t\t<td valign=\"top\" class=\"stippel\" style=\"white-space: nowrap\">");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(NewItem[NewCol.Caption]));
            @__w.Write("</td> <td valign=\"top\" class=\"stippel\" width=\"100%\">&nbsp;</td>\r\n            </tr>");
            PropertyShowCount += 1;
            break;
                                    }
                              }
                                    }
                                }
                                
                  }
            @__w.Write("\r\n          </table></td>\r\n        </tr>\r\n        ");
            }else{ 
            // Grid layout: one header row of captions, then one row per record.
            @__w.Write("\r\n        <tr>\r\n          <td>");
                              PropertyShowCount = 1;                    
            @__w.Write("\r\n              <table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" style=\"border-top:1px solid #CCCCCC;\">\r\n                <tr>\r\n                  <td width=\"10\" class=\"tblcell\">&nbsp;</td>\r\n                  \r\n                  ");
                                foreach (System.Data.DataColumn NewCol in rstresult.Columns)
                                {
                                   // Assigned before the skip test, so after the loop Strsub holds
                                   // the last column's caption, whether or not that column was
                                   // skipped.
                                   Strsub = NewCol.Caption;
                                   switch (GARTATRO.Strings.LCase(NewCol.Caption))
                                   {
                                       case "lastseen":
                                           // continue inside the switch moves the foreach to the
                                           // next column, leaving no header cell for this one.
                                           continue;                                       
                                       case "last scanned":
                                           continue;                                       
                                       case "last changed":
                                           continue;                                       
                                       case "lastchanged":
                                           continue;                                       
                                       case "last seen":
                                           continue;                                       
                                       case "lastscanned":
                                           continue;                                       
                                       default:
                                           
            @__w.Write("\r\n                    <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(NewCol.Caption));
            @__w.Write("</td>\r\n                  ");
            break;
            
                                   
                                   }
                                }
                                
            @__w.Write("\r\n                  <td class=\"tblcell\" width=\"100%\">&nbsp;</td>\r\n                </tr>\r\n                \r\n                ");
             foreach (System.Data.DataRow NewItem in rstresult.Rows)
                            {     
                                             // Tests the caption left in Strsub by the header
                                             // loop, which is the same for every record.
                                             if ((GARTATRO.Strings.LCase(Strsub) != "notscanned")) {
                    
            @__w.Write("\r\n                <tr ");
            if (((PropertyShowCount % 2)== 0)) {
                @__w.Write("class=\"ne\"");
            }
            @__w.Write(">\r\n                  <td width=\"16\" valign=\"top\" class=\"stippel\">\r\n                  <img src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(Request["subdet"]));
            @__w.Write(".png\" /> ");
                       // i counts the columns shown in this row, so the first cell gets the
                       // stippel class and the rest get lef.
                       int i = 0; 
            @__w.Write("                  </td>\r\n                  ");
                                foreach (System.Data.DataColumn row in rstresult.Columns)
                                {
                                  // The same six captions as in the header loop are skipped, which
                                  // keeps each cell under its header.
                                  switch (GARTATRO.Strings.LCase(row.Caption)) {
                                      case "lastseen":
                                          continue;                                       
                                      case "last scanned":
                                          continue;                                       
                                      case "last changed":
                                          continue;                                       
                                      case "lastchanged":
                                          continue;                                       
                                      case "last seen":
                                          continue;                                       
                                      case "lastscanned":
                                          continue;                                       
                                  }
                                    i++;
                                    
            @__w.Write("\r\n                  <td valign=\"top\" ");
            if ((i != 1)) {
                @__w.Write("class=\"lef\"");
            }
            else {
                @__w.Write("class=\"stippel\"");
            }
            @__w.Write(" style=\"white-space: nowrap\">");
            // Cell values are read by caption and HTML-encoded; a DBNull value writes as empty.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(NewItem[row.Caption]));
            @__w.Write("</td>\r\n                  ");
    
                                }
                                
            @__w.Write("<td class=\"lef\" width=\"100%\">&nbsp;</td>\r\n                </tr>\r\n                ");
                               
                            // Advanced once per written row, so grid rows alternate.
                            PropertyShowCount = PropertyShowCount + 1;
                                }
                            }                         
            @__w.Write("\r\n            </table></td>\r\n        </tr>");
            }
            }else {
            
            // Written when the procedure returns no rows, whatever the long value.
            @__w.Write("<tr><td><br />\r\n&nbsp;No information found<br />\r\n<br />\r\n\r\n</td></tr>");
            }
            
            @__w.Write("\r\n      </table>\r\n");
                    
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(ASP.hardwaremac_aspx @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // Places the two content regions in the asset master, with view state and event
            // validation off.
            @__ctrl.MasterPageFile = "~/asset.master";
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            this.AddContentTemplate("assethead", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent1)));
            this.AddContentTemplate("assetdetail", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent2)));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // The string resource pointer and control tree are set up before rendering, and
            // ValidateInput then turns on request validation for later reads of Request such as
            // subdet and assetid.
            base.FrameworkInitialize();
            this.SetStringResourcePointer(ASP.hardwaremac_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.hardwaremac_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -1586804485;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
