/*
 * Renders the paged event list for one asset inside the asset master page. Page_Init in the page's
 * code file fills start, reclength, recsource and DsEvents, and binds the source drop-down; the
 * two render methods then read those fields. The first content region writes a script that reloads
 * the page when the drp drop-down changes. The second writes the source picker, Previous and Next
 * paging links, and one block per event row grouped under date headers. Static fields cache the
 * string resource and the file dependency list across instances, and FrameworkInitialize builds
 * the control tree before any rendering.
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


    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class events_aspx : global::events, System.Web.IHttpHandler {
        
        /// <summary>
        /// Set once the first instance has filled __stringResource and __fileDependencies, so later
        /// constructors skip that work.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the page's string resource; FrameworkInitialize points each instance at it so
        /// WriteUTF8ResourceString in the event rows can write from it.
        /// </summary>
        private static object @__stringResource;
        
        /// <summary>
        /// Wrapped list of files whose change invalidates this page, added to each instance in
        /// FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public events_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/events.aspx";
            // The first construction reads the resource, builds the dependency list and sets the
            // flag; constructions after that reuse the static values.
            if ((ASP.events_aspx.@__initialized == false)) {
                ASP.events_aspx.@__stringResource = this.ReadStringResource();
                // The markup file, both master pages with their code files, and this page's code
                // file: editing any of them invalidates the cached page.
                dependencies = new string[6];
                dependencies[0] = "~/events.aspx";
                dependencies[1] = "~/asset.master";
                dependencies[2] = "~/asset.master.cs";
                dependencies[3] = "~/main.master";
                dependencies[4] = "~/main.master.cs";
                dependencies[5] = "~/events.aspx.cs";
                ASP.events_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.events_aspx.@__initialized = true;
            }
            // Sits outside the one-time block, so every construction applies the script timeout.
            this.Server.ScriptTimeout = 30000000;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent1(System.Web.UI.Control @__ctrl) {
            // The assethead region has no child controls; its whole output comes from
            // __RenderContent1 through this delegate.
            System.Web.UI.RenderMethod @__renderMethod = new System.Web.UI.RenderMethod(this.@__RenderContent1);
            @__ctrl.SetRenderMethodDelegate(@__renderMethod);
        }
        
        private void @__RenderContent1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            // The handler is bound through the document, so it catches change events from the
            // drp-class drop-down built in __BuildControlsource. Any source other than All sources
            // reloads with that source in the query string; All sources reloads with only AssetID,
            // which Page_Init reads as no filter.
            @__w.Write("\r\n    <script type=\"text/javascript\">\r\n\r\n        $(document).on(\"change\",\".drp\", function (event) {\r\n\r\n        if($(this).val() != \"All sources\") window.location = \"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("events.aspx?AssetID=");
            // int.Parse throws when AssetID is absent or not a whole number, which ends rendering;
            // a parsed value writes only digits, and possibly a minus sign, into the script.
            @__w.Write(int.Parse(Request["AssetID"]));
            @__w.Write("&source=\" + $(this).val();\r\n        else window.location = \"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("events.aspx?AssetID=");
            @__w.Write(int.Parse(Request["AssetID"]));
            @__w.Write("\";\r\n\r\n\r\n        });\r\n\r\n    </script>\r\n\r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.DropDownList @__BuildControlsource() {
            System.Web.UI.WebControls.DropDownList @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.DropDownList();
            this.source = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "source";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("name", "source");
            @__ctrl.CssClass = "drp";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent2(System.Web.UI.Control @__ctrl) {
            // The drop-down is added as the region's first child, which __RenderContent2 relies on
            // when it renders parameterContainer.Controls[0] beside the Event Source label.
            System.Web.UI.WebControls.DropDownList @__ctrl1 = this.@__BuildControlsource();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            System.Web.UI.RenderMethod @__renderMethod = new System.Web.UI.RenderMethod(this.@__RenderContent2);
            @__ctrl.SetRenderMethodDelegate(@__renderMethod);
        }
        
        private void @__RenderContent2(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n<table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" class=\"compmenu\" style=\"border-bottom:1px solid #CCCCCC;\">\r\n  <tr>\r\n    <td>\r\n      &nbsp; Event Source:\r\n      ");
            // Renders the drop-down from __BuildControlsource at this spot in the header table.
            parameterContainer.Controls[0].RenderControl(@__w);
            @__w.Write("\r\n    Showing Event <strong>");
            // The range is one-based: with start 20 and 20 rows returned, this reads Event 21 to
            // 40.
            @__w.Write((start + 1));
            @__w.Write("</strong> to <strong>");
            @__w.Write((DsEvents.Rows.Count + start));
            @__w.Write("</strong> ");
            // Previous is a link only when start is at least one page length; with start 20 and
            // reclength 20 it points to start 0, otherwise plain text is written.
            if ((start >= reclength)) {
                @__w.Write("<a href=\"events.aspx?AssetID=");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(Request["assetid"].ToString()));
                @__w.Write("&amp;source=");
                // recsource is the source filter from the query, or % when none was given,
                // HTML-encoded for the attribute.
                @__w.Write(System.Web.HttpUtility.HtmlEncode(recsource));
                @__w.Write("&amp;start=");
                @__w.Write((start - reclength));
                @__w.Write("\">Previous</a>");
            }
            else {
                @__w.Write("Previous");
            }
            @__w.Write(" - ");
            // A full page of rows is taken to mean more may follow: 20 rows with reclength 20
            // gives a Next link to start + 20, while 13 rows writes plain Next.
            if ((DsEvents.Rows.Count == reclength)) {
                @__w.Write(" <a href=\"events.aspx?AssetID=");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(Request["assetid"].ToString()));
                @__w.Write("&amp;source=");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(recsource));
                @__w.Write("&amp;start=");
                @__w.Write((start + reclength));
                @__w.Write("\">Next</a>");
            }
            else {
                @__w.Write("Next");
            }
            @__w.Write(" \r\n    </td>\r\n  </tr>\r\n</table>\r\n");
            // With no rows the header still renders, followed by a No data available note and an
            // empty results table.
            if ((DsEvents.Rows.Count == 0)) {
                @__w.Write("\r\n<table border=\"0\" cellspacing=\"0\" cellpadding=\"4\">\r\n  <tr>\r\n    <td>No data available </td>\r\n  </tr>\r\n</table>\r\n");
            }
            @__w.Write("\r\n<table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\">\r\n  ");
                          // rows is incremented per event but not read here; curdate keeps the
                          // short-date text of the previous row so day headers appear only when
                          // the day changes.
                          int rows = 1;                
                          string curdate = "";              
            @__w.Write("\r\n  ");
                       foreach (DataRow row in DsEvents.Rows) {
            @__w.Write("\r\n  ");
                            // A header is written whenever this row's short date differs from the
                            // previous row's, so consecutive rows on one day share a header; a
                            // date that comes back after another date gets a new header.
                            if ((curdate != ((System.DateTime)(row["timegenerated"])).ToString("d"))) {
                                
            @__w.Write("\r\n  <tr>\r\n    <td colspan=\"2\" class=\"compmenu\" ><img src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/cal.png\" align=\"absbottom\" /> <strong>");
            // The header text uses the current user's DateFormat, while the grouping test above
            // uses the fixed "d" pattern.
            @__w.Write(((System.DateTime)(row["timegenerated"])).ToString(GARTATRO.User.Current().DateFormat));
            @__w.Write("</strong></td>\r\n  </tr>\r\n  ");
            }
                            curdate = ((System.DateTime)(row["timegenerated"])).ToString("d");
            @__w.Write("\r\n  <tr>\r\n    <td align=\"left\" valign=\"top\" ><table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" class=\"compmenu\" style=\"border-bottom:1px solid #CCCCCC;border-top:1px solid #CCCCCC;\">\r\n      <tr>\r\n        <td><img src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/");
                       // Type codes 1 to 5 each pick an icon file; any other value, including an
                       // empty one, falls to the spacer image so the img tag still gets a file
                       // name.
                       switch (row["Eventtype"].ToString()) {
                           case "1":
                               
            @__w.Write("everrorsm.png\r\n        ");
            break;
            case "2":
                
            @__w.Write("evwarningsm.png\r\n        ");
            break;
            case "3":
                
            @__w.Write("evinformationsm.png\r\n        ");
            break;
            case "4":
                
            @__w.Write("evsuccesssm.png\r\n        ");
            break;
            case "5":
                
            @__w.Write("evfailuresm.png\r\n        ");
            break;
                           default:
                
            @__w.Write("space.gif");
            break;
            
                       }
            @__w.Write("\"  /> <strong>");
            // The Microsoft-Windows- text is removed from the source name for display only; the
            // lookup links below use the full name.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Strings.Replace(row["Sourcename"].ToString(), "Microsoft-Windows-", "")));
            @__w.Write("</strong> Event ");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Eventcode"]));
            @__w.Write(" <strong>");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(row["logfile"]));
            @__w.Write("</strong> \r\n          ");
            // User is shown only when it has text other than whitespace.
            if ((row["User"].ToString().Trim() != "")) {
                @__w.Write("\r\n          <strong>");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(row["User"]));
                @__w.Write("</strong>\r\n");
            }
            @__w.Write(((System.DateTime)(row["timegenerated"])).ToString(GARTATRO.User.Current().DateFormatTime));
            // Writes a block of static markup from the string resource set up in
            // FrameworkInitialize; it precedes the path of the first lookup-link image written
            // next.
            this.WriteUTF8ResourceString(@__w, 96326, 379, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/web10.jpg\" width=\"10\" height=\"10\" /></td>\r\n                  <td align=\"left\"><a href=\"http://www.eventid.net/display.asp?eventid=");
            // In each lookup query the event code is HTML-encoded and the source name URL-encoded;
            // the search link URL-encodes the combined phrase of event, code and source.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Eventcode"]));
            @__w.Write("&amp;source=");
            @__w.Write(System.Web.HttpUtility.UrlEncode(row["Sourcename"].ToString()));
            @__w.Write("\" target=\"_blank\" >Eventid.net</a></td>\r\n                </tr>\r\n                <tr>\r\n                  <td><img src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/microsoft10.png\" width=\"10\" height=\"10\" /></td>\r\n                  <td align=\"left\"><a href=\"http://go.microsoft.com/fwlink/events.asp?EvtID=");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Eventcode"]));
            @__w.Write("&amp;EvtSrc=");
            @__w.Write(System.Web.HttpUtility.UrlEncode(row["Sourcename"].ToString()));
            @__w.Write("\" target=\"_blank\" >Microsoft</a></td>\r\n                </tr>\r\n                <tr>\r\n                  <td><img src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/google10.png\" width=\"10\" height=\"10\" /></td>\r\n                  <td align=\"left\"><a href=\"http://www.google.com/search?q=");
            @__w.Write(System.Web.HttpUtility.UrlEncode((("event " + row["Eventcode"].ToString()) 
                            + (" " + row["Sourcename"].ToString()))));
            @__w.Write("\"  target=\"_blank\" >Google</a></td>\r\n                </tr>\r\n              </table></td>\r\n              <td valign=\"top\" class=\"stipleft\"><table width=\"640\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">\r\n                <tr>\r\n                  <td>");
            @__w.Write(GARTATRO.General.FixMessage(Server.HtmlEncode(row["Message"].ToString())));
            @__w.Write("</td>\r\n                  </tr>\r\n                </table></td>\r\n              </tr>\r\n          </table></td>\r\n        </tr>\r\n      </table></td>\r\n  </tr>\r\n  ");
                           rows += 1; 
            @__w.Write("\r\n  ");
                    }
            @__w.Write("\r\n</table>\r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(ASP.events_aspx @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // Setting MasterPageFile before the content templates are added places the two regions
            // into the asset master's assethead and assetdetail placeholders.
            @__ctrl.MasterPageFile = "~/asset.master";
            @__ctrl.ResponseEncoding = "utf-8";
            // View state and event validation are off; the drop-down change is handled by script
            // navigation, not a postback.
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            this.AddContentTemplate("assethead", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent1)));
            this.AddContentTemplate("assetdetail", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent2)));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Has to come before rendering, since WriteUTF8ResourceString reads through this
            // pointer.
            this.SetStringResourcePointer(ASP.events_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.events_aspx.@__fileDependencies);
            // Turns on request validation, so later reads of Request values, such as AssetID and
            // source in Page_Init, are checked.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -495123133;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
