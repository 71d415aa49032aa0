/*
 * Builds the standalone report editor page, which has no master page. The tree is a doctype
 * literal, a server head, a body holding a server form, and a closing literal. The head holds two
 * meta tags, a title, a placeholder that writes icon, script and style links, and a placeholder
 * that writes one script statement between two resource literals. The form's only child is the
 * QueryBuilder1 user control; the form's render delegate places it between the toolbar and the
 * footer. The inherited members reporttitle, prevlink, lastsaved, lastsavedby and showTitle are
 * read only while rendering, so they must be set before the render phase.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace ASP
{
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class editreport_aspx : global::editreport, global::System.Web.IHttpHandler
    {
        
        #pragma warning disable 0219
        /// <summary>
        /// A meta element with http-equiv X-UA-Compatible and content IE=EmulateIE9, added as the
        /// first child of the head.
        /// </summary>
        private global::System.Web.UI.HtmlControls.HtmlMeta __BuildControl__control2() {
            global::System.Web.UI.HtmlControls.HtmlMeta @__ctrl;

#line 1 "editreport.aspx"
@__ctrl = new System.Web.UI.HtmlControls.HtmlMeta();
@__ctrl.Attributes.Add("http-equiv", "X-UA-Compatible");

#line default
#line hidden
#line 2 "editreport.aspx"
@__ctrl.Content = "IE=EmulateIE9";

#line default
#line hidden

            return @__ctrl;
        }
        #pragma warning restore 0219

        
        #pragma warning disable 0219
        /// <summary>
        /// Declares the content as UTF-8 HTML, matching the ResponseEncoding set in
        /// __BuildControlTree.
        /// </summary>
        private global::System.Web.UI.HtmlControls.HtmlMeta __BuildControl__control3() {
            global::System.Web.UI.HtmlControls.HtmlMeta @__ctrl;

#line 3 "editreport.aspx"
@__ctrl = new System.Web.UI.HtmlControls.HtmlMeta();
@__ctrl.Attributes.Add("http-equiv", "Content-Type");

#line default
#line hidden
#line 4 "editreport.aspx"
@__ctrl.Content = "text/html; charset=utf-8";

#line default
#line hidden

            return @__ctrl;
        }
        #pragma warning restore 0219

        
        #pragma warning disable 0219
        /// <summary>
        /// The title is a single fixed literal child of the HtmlTitle control.
        /// </summary>
        private global::System.Web.UI.HtmlControls.HtmlTitle __BuildControl__control4() {
            global::System.Web.UI.HtmlControls.HtmlTitle @__ctrl;

#line 5 "editreport.aspx"
@__ctrl = new System.Web.UI.HtmlControls.HtmlTitle();

#line default
#line hidden
            System.Web.UI.IParserAccessor @__parser = (System.Web.UI.IParserAccessor)@__ctrl;

#line 5 "editreport.aspx"
@__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("ReportBuilder | Lansweeper"));

#line default
#line hidden

            return @__ctrl;
        }
        #pragma warning restore 0219

        
        #pragma warning disable 0219
        /// <summary>
        /// The placeholder has no children; its whole output is written by the __Render__control5
        /// delegate installed here.
        /// </summary>
        private global::System.Web.UI.WebControls.PlaceHolder __BuildControl__control5() {
            global::System.Web.UI.WebControls.PlaceHolder @__ctrl;

#line 6 "editreport.aspx"
@__ctrl = new System.Web.UI.WebControls.PlaceHolder();
@__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control5));

#line default
#line hidden

            return @__ctrl;
        }
        #pragma warning restore 0219

        
        #pragma warning disable 0219
        /// <summary>
        /// Writes the favicon, the page icon, jQuery, then jQuery UI, then the script page and the
        /// stylesheet page, each rooted at the path prefix. jQuery must come before jQuery UI,
        /// because jQuery UI depends on it.
        /// </summary>
        private void __Render__control5(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n        <link rel=\"shortcut icon\" href=\"");

#line 7 "editreport.aspx"
                   __w.Write(GARTATRO.General.PathPrefix());

#line default
#line hidden
            __w.Write("favicon.ico\" type=\"image/x-icon\" />\r\n        <link href=\"");

#line 8 "editreport.aspx"
          __w.Write(GARTATRO.General.PathPrefix());

#line default
#line hidden
            __w.Write("images/report.png\" rel=\"icon\" type=\"image/png\" />\r\n        <script type=\"text/javas" +
                    "cript\" src=\"");

#line 9 "editreport.aspx"
                                      __w.Write(GARTATRO.General.PathPrefix());

#line default
#line hidden
            __w.Write("js/release/jquery.js\"></script>\r\n        <script type=\"text/javascript\" src=\"");

#line 10 "editreport.aspx"
                                   __w.Write(GARTATRO.General.PathPrefix());

#line default
#line hidden
            __w.Write("js/release/jquery-ui.js\"></script>\r\n        <script src=\"");

#line 11 "editreport.aspx"
           __w.Write(GARTATRO.General.PathPrefix());

#line default
#line hidden
            __w.Write("js/Lansweeper.js.aspx?");

#line 11 "editreport.aspx"
                                              // The web version string is HTML-encoded and
                                              // appended as the query string. Whenever that
                                              // version changes, the script URL changes too, so
                                              // browsers do not reuse a copy cached under the old
                                              // URL.
                                              __w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.General.GetWebversion(false)));

#line default
#line hidden
            __w.Write("\" type=\"text/javascript\"></script>\r\n        <link rel=\"stylesheet\" type=\"text/css" +
                    "\" href=\"");

#line 12 "editreport.aspx"
            __w.Write(GARTATRO.General.PathPrefix());

#line default
#line hidden
            __w.Write("css/style.aspx?");

#line 12 "editreport.aspx"
                                         __w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.General.GetWebversion(false)));

#line default
#line hidden
            __w.Write("\" />\r\n    ");

        }
        #pragma warning restore 0219

        
        #pragma warning disable 0219
        /// <summary>
        /// The placeholder has no children; its output is written by __Render__control6.
        /// </summary>
        private global::System.Web.UI.WebControls.PlaceHolder __BuildControl__control6() {
            global::System.Web.UI.WebControls.PlaceHolder @__ctrl;

#line 15 "editreport.aspx"
@__ctrl = new System.Web.UI.WebControls.PlaceHolder();
@__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control6));

#line default
#line hidden

            return @__ctrl;
        }
        #pragma warning restore 0219

        
        #pragma warning disable 0219
        /// <summary>
        /// Writes bare script statements, not markup. They run as script only because of the text
        /// the neighbouring resource-based literals supply around them in the head.
        /// </summary>
        private void __Render__control6(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            // The selector expects the client ID formed from the user control ID QueryBuilder1 and
            // its inner text box. Renaming QueryBuilder1 in __BuildControlQueryBuilder1 breaks
            // this lookup.
            __w.Write("\r\n          $(\"#QueryBuilder1_txtreptitle\").val(\"");

#line 16 "editreport.aspx"
                                            // The title is JavaScript-string-encoded before it is written into
                                            // the quoted script string.
                                            __w.Write(System.Web.HttpUtility.JavaScriptStringEncode(reporttitle));

#line default
#line hidden
            __w.Write("\");\r\n         ");

        }
        #pragma warning restore 0219

        
        #pragma warning disable 0219
        /// <summary>
        /// Builds the server head, stored in Head1. The children are added in output order: two
        /// meta tags, title, link placeholder, resource literal, title-script placeholder, resource
        /// literal.
        /// </summary>
        private global::System.Web.UI.HtmlControls.HtmlHead __BuildControlHead1() {
            global::System.Web.UI.HtmlControls.HtmlHead @__ctrl;

#line 1 "editreport.aspx"
@__ctrl = new System.Web.UI.HtmlControls.HtmlHead("head");

#line default
#line hidden
#line 1 "editreport.aspx"
Head1 = @__ctrl;

#line default
#line hidden
#line 1 "editreport.aspx"
@__ctrl.ID = "Head1";

#line default
#line hidden
            System.Web.UI.IParserAccessor @__parser = (System.Web.UI.IParserAccessor)@__ctrl;

#line 1 "editreport.aspx"
@__parser.AddParsedSubObject(this.__BuildControl__control2());

#line default
#line hidden

#line 4 "editreport.aspx"
@__parser.AddParsedSubObject(this.__BuildControl__control3());

#line default
#line hidden

#line 5 "editreport.aspx"
@__parser.AddParsedSubObject(this.__BuildControl__control4());

#line default
#line hidden

#line 6 "editreport.aspx"
@__parser.AddParsedSubObject(this.__BuildControl__control5());

#line default
#line hidden
#line 11 "editreport.aspx"
// A literal whose text is a slice of the shared string resource, given by offset and length. It
// sits between the link placeholder and the title-script placeholder.
@__parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(97007, 8985, true));

#line default
#line hidden

#line 15 "editreport.aspx"
@__parser.AddParsedSubObject(this.__BuildControl__control6());

#line default
#line hidden
#line 19 "editreport.aspx"
@__parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(105992, 11699, true));

#line default
#line hidden

            return @__ctrl;
        }
        #pragma warning restore 0219

        
        #pragma warning disable 0219
        /// <summary>
        /// Creates the query builder user control and stores it in QueryBuilder1.
        /// InitializeAsUserControl binds it to this page so that it runs its own control tree
        /// setup.
        /// </summary>
        private querybuilderreport_ascx __BuildControlQueryBuilder1() {
            querybuilderreport_ascx @__ctrl;

#line 31 "editreport.aspx"
@__ctrl = new querybuilderreport_ascx();

#line default
#line hidden
#line 31 "editreport.aspx"
QueryBuilder1 = @__ctrl;

#line default
#line hidden
#line 31 "editreport.aspx"
@__ctrl.InitializeAsUserControl(Page);

#line default
#line hidden
#line 31 "editreport.aspx"
// This ID is the prefix of the client IDs that the title script in __Render__control6 relies on.
@__ctrl.ID = "QueryBuilder1";

#line default
#line hidden

            return @__ctrl;
        }
        #pragma warning restore 0219

        
        #pragma warning disable 0219
        /// <summary>
        /// Builds the server form, stored in serverform, with both ID and Name set to serverform.
        /// Its single child is the query builder.
        /// </summary>
        private global::System.Web.UI.HtmlControls.HtmlForm __BuildControlserverform() {
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;

#line 25 "editreport.aspx"
@__ctrl = new System.Web.UI.HtmlControls.HtmlForm();

#line default
#line hidden
#line 26 "editreport.aspx"
serverform = @__ctrl;

#line default
#line hidden
#line 26 "editreport.aspx"
@__ctrl.ID = "serverform";

#line default
#line hidden
#line 26 "editreport.aspx"
@__ctrl.Name = "serverform";

#line default
#line hidden
            System.Web.UI.IParserAccessor @__parser = (System.Web.UI.IParserAccessor)@__ctrl;

#line 31 "editreport.aspx"
@__parser.AddParsedSubObject(this.__BuildControlQueryBuilder1());

#line default
#line hidden
            // With a render delegate set, the form renders through __Renderserverform, and the
            // user control appears only where that method renders Controls[0].
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderserverform));

            return @__ctrl;
        }
        #pragma warning restore 0219

        
        #pragma warning disable 0219
        /// <summary>
        /// Writes the toolbar, then the editor area containing the user control, then the footer
        /// with last-saved details, a load container and a hidden field. Save and Save &amp; Run
        /// come first and are always written.
        /// </summary>
        private void __Renderserverform(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            this.WriteUTF8ResourceString(@__w, 117691, 1004, true);

#line 32 "editreport.aspx"
__w.Write(GARTATRO.General.PathPrefix());

#line default
#line hidden
            __w.Write("images/savereport.png\" width=\"16\" height=\"16\" align=\"absbottom\" /> Save</a> <a c" +
                    "lass=\"btn\" title=\"Run report\" href=\"#\" id=\"arunreport\"><img src=\"");

#line 47 "editreport.aspx"
                                                                                   __w.Write(GARTATRO.General.PathPrefix());

#line default
#line hidden
            __w.Write("images/runreport.png\" width=\"16\" height=\"16\" align=\"absbottom\"/> Save &amp; Run</a> ");

#line 49 "editreport.aspx"
             // When showTitle is false, the Save As button, the Default SQL button, the title
             // input and the documentation link are skipped. Leave Editor and the footer are
             // written either way.
             if (showTitle) { 

#line default
#line hidden
            __w.Write("\r\n                &nbsp; \r\n                \r\n                <a class=\"btn\" title=" +
                    "\"Save as new report\" href=\"#\" id=\"btnSaveAs\"><img src=\"");

#line 51 "editreport.aspx"
                                                                         __w.Write(GARTATRO.General.PathPrefix());

#line default
#line hidden
            __w.Write("images/save.png\" width=\"16\" height=\"16\" align=\"absbottom\"/> Save As</a>\r\n      " +
                    "           &nbsp; \r\n\r\n            <a class=\"btn\" href=\"#\" title=\"New computer r" +
                    "eport\" id=\"btnNewCrep\"><img src=\"");

#line 53 "editreport.aspx"
                                                                                                 __w.Write(GARTATRO.General.PathPrefix());

#line default
#line hidden
            __w.Write("images/rep.png\" width=\"16\" height=\"16\" align=\"absbottom\" /> Default SQL</a> \r\n   " +
                    "      \r\n                &nbsp; \r\n                Title: \r\n                <input n" +
                    "ame=\"reporttitle\" id=\"reporttitle\" type=\"text\" style=\"width:315px;\" value=\"");

#line 56 "editreport.aspx"
                                                                                           // Here reporttitle is HTML-encoded because it is
                                                                                           // written into an attribute value. The same field is
                                                                                           // JavaScript-string-encoded in __Render__control6
                                                                                           // because there it goes into a script string; each
                                                                                           // encoding matches where the value is written.
                                                                                           __w.Write(System.Web.HttpUtility.HtmlEncode(reporttitle));

#line default
#line hidden
            __w.Write("\"/> <a href=\"");

#line 56 "editreport.aspx"
                                                                                                              __w.Write(GARTATRO.General.PathPrefix());

#line default
#line hidden
            __w.Write("DataDictionary/Default.html\" target=\"_blank\">View Database Documentation <img src=\"" +
                    "");

#line 56 "editreport.aspx"
                                                                                                                                                         __w.Write(GARTATRO.General.PathPrefix());

#line default
#line hidden
            __w.Write("images/lightbulb.png\" width=\"16\" height=\"16\" /></a>\r\n                ");

#line 57 "editreport.aspx"
             } 

#line default
#line hidden
            __w.Write("\r\n                 <a class=\"btn\" style=\"position:fixed;right: 30px;\" title=\"Close ");
            __w.Write("editor\" href=\"");

#line 58 "editreport.aspx"
                                                                    // prevlink is HTML-encoded into the href of the
                                                                    // Leave Editor button.
                                                                    __w.Write(System.Web.HttpUtility.HtmlEncode(prevlink));

#line default
#line hidden
            __w.Write("\" id=\"CloseReport\"><img src=\"");

#line 58 "editreport.aspx"
                                                                                                                               __w.Write(GARTATRO.General.PathPrefix());

#line default
#line hidden
            __w.Write("images/return.png\" width=\"16\" height=\"16\" align=\"absbottom\"/> Leave Editor</a>\r" +
                    "\n            \r\n             <a style=\"position: fixed; top:10px;right: 0px;\" title" +
                    "=\"Close editor\" href=\"");

#line 61 "editreport.aspx"
                                                                                         // The same prevlink also serves as the target of a
                                                                                         // second close link, fixed near the top-right
                                                                                         // corner.
                                                                                         __w.Write(System.Web.HttpUtility.HtmlEncode(prevlink));

#line default
#line hidden
            this.WriteUTF8ResourceString(@__w, 118695, 340, true);

#line 90 "editreport.aspx"
          // Controls[0] is the form's only child, the QueryBuilder1 user control.
          parameterContainer.Controls[0].RenderControl(__w);

#line default
#line hidden
            __w.Write("</div></td>\r\n          </tr>\r\n        </table>\r\n        </td>\r\n      </tr> <tr>\r\n" +
                    "        <td colspan=\"2\" align=\"right\" class=\"compmenu sml\" style=\"border-top:1px solid #CCCCCC;color:#727272\"><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/dashboardsm.gif\" width=\"10\" height=\"10\" /> Last saved on <span id=\"lastsaved\">");
            // lastsaved and lastsavedby are HTML-encoded into spans that carry the ids lastsaved
            // and lastsavedby, so script can find them by id.
            __w.Write(System.Web.HttpUtility.HtmlEncode(lastsaved));
            __w.Write("</span> by <span id=\"lastsavedby\">");
            __w.Write(System.Web.HttpUtility.HtmlEncode(lastsavedby));
            // The hidden chksm field always renders the same literal value and is posted with the
            // form under the name chksm.
            __w.Write("</span>&nbsp;&nbsp;</td>\r\n    </tr>\r\n    </table>\r\n </div>\r\n      <div id=\"load\">\r\n" +
                    "    <div id=\"arrow\"></div>\r\n    <div id=\"ac\"></div>\r\n  </div>\r\n" +
                    "        <input type=\"hidden\" id=\"chksm\" name=\"chksm\" value=\"101010\"/>\r\n    ");

        }
        #pragma warning restore 0219

        
        #pragma warning disable 0219
        /// <summary>
        /// Builds the body, stored in Body1. It holds a hidden tblFiller div, then the server form,
        /// then a closing resource-based literal.
        /// </summary>
        private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlBody1() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;

#line 29 "editreport.aspx"
@__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("body");

#line default
#line hidden
#line 30 "editreport.aspx"
Body1 = @__ctrl;

#line default
#line hidden
#line 30 "editreport.aspx"
@__ctrl.ID = "Body1";

#line default
#line hidden
            System.Web.UI.IParserAccessor @__parser = (System.Web.UI.IParserAccessor)@__ctrl;

#line 29 "editreport.aspx"
@__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <div class=\"tblFiller\" style=\"display: none;\"></div>\r\n\r\n    "));

#line default
#line hidden

#line 31 "editreport.aspx"
@__parser.AddParsedSubObject(this.__BuildControlserverform());

#line default
#line hidden
            @__parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(119035, 291, true));

            return @__ctrl;
        }
        #pragma warning restore 0219

        
        #pragma warning disable 0219
        /// <summary>
        /// Sets only the response encoding, because this page has no master page or other directive
        /// values. It then adds the doctype and html opening, the head, whitespace, the body and
        /// the closing html literal, in that output order.
        /// </summary>
        private void __BuildControlTree(editreport_aspx __ctrl) {

#line 1 "editreport.aspx"
__ctrl.ResponseEncoding = "utf-8";

#line default
#line hidden
            this.InitializeCulture();
            System.Web.UI.IParserAccessor @__parser = (System.Web.UI.IParserAccessor)__ctrl;

#line 1 "editreport.aspx"
@__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\"\r\n\"http://ww" +
                    "w.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">\r\n<html xmlns=\"http://www.w3.org" +
                    "/1999/xhtml\">\r\n\r\n\r\n\r\n    "));

#line default
#line hidden
            global::System.Web.UI.HtmlControls.HtmlHead @__ctrl1 = this.__BuildControlHead1();

#line 1 "editreport.aspx"
@__parser.AddParsedSubObject(@__ctrl1);

#line default
#line hidden

#line 24 "editreport.aspx"
@__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n    "));

#line default
#line hidden
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl2 = this.__BuildControlBody1();

#line 24 "editreport.aspx"
@__parser.AddParsedSubObject(@__ctrl2);

#line default
#line hidden
#line 24 "editreport.aspx"
@__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n</html>\r\n"));

#line default
#line hidden
        }
        #pragma warning restore 0219

        #pragma warning disable 0169
        /// <summary>
        /// Set once the string resource and dependencies below are loaded. Because it is static,
        /// later instances skip the loading.
        /// </summary>
        private static bool __initialized;

        /// <summary>
        /// Static text shared by every instance; the render methods and resource literals read
        /// slices of it.
        /// </summary>
        private static object __stringResource;

        /// <summary>
        /// Wrapped dependency list attached to each instance in FrameworkInitialize.
        /// </summary>
        private static object __fileDependencies;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public editreport_aspx() {
            this.AppRelativeVirtualPath = "~/editreport.aspx";
            if ((global::ASP.editreport_aspx.__initialized == false)) {
                global::ASP.editreport_aspx.__stringResource = this.ReadStringResource();
                // Besides the page and its code file, the dependencies include the query builder
                // user control and its code file.
                global::ASP.editreport_aspx.__fileDependencies = this.GetWrappedFileDependencies(new string[] {
                        "~/editreport.aspx",
                        "~/editreport.aspx.cs",
                        "~/QueryBuilderReport.ascx",
                        "~/QueryBuilderReport.ascx.cs"});
                global::ASP.editreport_aspx.__initialized = true;
            }
            // Sets the request script timeout, in seconds, to the same large fixed value as the
            // import page.
            this.Server.ScriptTimeout = 30000000;
        }
        #pragma warning restore 0169

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Offset 0 makes every offset used by WriteUTF8ResourceString and
            // CreateResourceBasedLiteralControl count from the start of the resource.
            this.SetStringResourcePointer(global::ASP.editreport_aspx.__stringResource, 0);
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.editreport_aspx.__fileDependencies);
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Returns a fixed constant for this page type.
            return -1445487889;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            // The IHttpHandler entry point passes the request straight to the base page pipeline.
            base.ProcessRequest(context);
        }
    }
}
