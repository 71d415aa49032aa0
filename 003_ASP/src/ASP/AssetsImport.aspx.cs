/*
 * Builds and renders the asset import page as a content page of ~/main.master. The tree builder
 * registers two content templates: HeadContent, whose output is script markup only, and
 * MainContent, which holds the upload form. The MainContent builder creates a read-only text box,
 * a file input and a results div and adds them in that order. Its render delegate writes static
 * markup around those three controls and places them by index. Static text comes from a string
 * resource that the constructor reads once per type into static fields shared by all instances;
 * FrameworkInitialize points each page at it before building the tree.
 */
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace ASP
{
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class assetsimport_aspx : global::AssetsImport, global::System.Web.IHttpHandler
    {
        
        #pragma warning disable 0219
        /// <summary>
        /// Fills the HeadContent template without adding any child controls, so everything in that
        /// template comes from the __RenderContent1 delegate installed here.
        /// </summary>
        private void __BuildControlContent1(System.Web.UI.Control __ctrl) {

#line 9 "AssetsImport.aspx"
__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderContent1));

#line default
#line hidden
          }
        #pragma warning restore 0219

        
        #pragma warning disable 0219
        /// <summary>
        /// Writes the head script by alternating slices of the shared string resource with the
        /// result of General.PathPrefix. Each scripted request URL and spinner image path therefore
        /// resolves under the application root, wherever the application is hosted. The literals
        /// show a validate request to the database options page with action=assetimports and
        /// type=validate.
        /// </summary>
        private void __RenderContent1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            // Offset and length index into the resource set by SetStringResourcePointer in
            // FrameworkInitialize. Changing the text without changing the resource, or the
            // reverse, shifts every slice and corrupts the output.
            this.WriteUTF8ResourceString(@__w, 284, 767, true);

#line 64 "AssetsImport.aspx"
__w.Write(GARTATRO.General.PathPrefix());

#line default
#line hidden
            this.WriteUTF8ResourceString(@__w, 1051, 1747, true);

#line 64 "AssetsImport.aspx"
                          __w.Write(GARTATRO.General.PathPrefix());

#line default
#line hidden
            // The path prefix written just before this literal sits inside a quoted HTML attribute
            // that is itself inside a single-quoted script string. A quote character in the prefix
            // would end one of those strings early.
            __w.Write("img/spinnerLarge.gif\" alt=\"please wait...\"/>');\r\n\r\n                if (valid) {\r\n" +
                    "                    $.get('");
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 2798, 464, true);

#line 82 "AssetsImport.aspx"
                                       __w.Write(GARTATRO.General.PathPrefix());

#line default
#line hidden
            // The callback searches the validate reply with indexOf for the fixed phrase
            // 'Everything checked out.' and continues only on a match. If the server words that
            // reply differently, this step stops silently.
            __w.Write("Configuration/DatabaseOptions/Options.aspx?action=assetimports&type=validate', '', function (data) {\r\n\r\n" +
                    "                        if (data.indexOf('Everything checked out.') >= 0) {\r\n\r\n" +
                    "                            $.get('");
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 3262, 1386, true);

#line 107 "AssetsImport.aspx"
                                  __w.Write(GARTATRO.General.PathPrefix());

#line default
#line hidden
            // A second spinner is shown the same way before the next request, which is also rooted
            // at the path prefix.
            __w.Write("img/spinnerLarge.gif\" alt=\"please wait...\"/>');\r\n\r\n                $.get('");
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 4648, 1439, true);

#line 141 "AssetsImport.aspx"
                                 __w.Write(GARTATRO.General.PathPrefix());

#line default
#line hidden
            this.WriteUTF8ResourceString(@__w, 6087, 1522, true);

#line default
#line hidden

        }
        #pragma warning restore 0219

        
        #pragma warning disable 0219
        /// <summary>
        /// Creates the text box that displays the uploaded file's name. It is stored in the
        /// TextbrowseOverlap field before any further setup, so Page_Load in the code-behind works
        /// on this same instance when it sets Text.
        /// </summary>
        private global::System.Web.UI.WebControls.TextBox __BuildControlTextbrowseOverlap() {
            global::System.Web.UI.WebControls.TextBox @__ctrl;

#line 16 "AssetsImport.aspx"
@__ctrl = new System.Web.UI.WebControls.TextBox();

#line default
#line hidden
#line 16 "AssetsImport.aspx"
TextbrowseOverlap = @__ctrl;

#line default
#line hidden
#line 16 "AssetsImport.aspx"
@__ctrl.TemplateControl = this;

#line default
#line hidden
#line 16 "AssetsImport.aspx"
// Applies the page theme's TextBox skin, if one exists, before the ID and attributes below are
// set.
@__ctrl.ApplyStyleSheetSkin(Page);

#line default
#line hidden
#line 16 "AssetsImport.aspx"
@__ctrl.ID = "TextbrowseOverlap";

#line default
#line hidden
#line 16 "AssetsImport.aspx"
// The size attribute and the inline width style are both written into the markup; the 160px style
// width sets the rendered width.
@__ctrl.Attributes.Add("size", "24");

#line default
#line hidden
#line 16 "AssetsImport.aspx"
@__ctrl.Attributes.Add("class", "TextbrowseOverlap stylish");

#line default
#line hidden
#line 16 "AssetsImport.aspx"
@__ctrl.Attributes.Add("style", "width: 160px;");

#line default
#line hidden
#line 16 "AssetsImport.aspx"
// With ReadOnly set, the user cannot type into the box. Its text comes only from Page_Load, which
// copies the posted file name after a successful parse.
@__ctrl.ReadOnly = true;

#line default
#line hidden

            return @__ctrl;
        }
        #pragma warning restore 0219

        
        #pragma warning disable 0219
        /// <summary>
        /// Creates the HTML file input whose PostedFile Page_Load reads on postback. It is stored
        /// in the FileImportAssets field before setup so both sides use the same object.
        /// </summary>
        private global::System.Web.UI.HtmlControls.HtmlInputFile __BuildControlFileImportAssets() {
            global::System.Web.UI.HtmlControls.HtmlInputFile @__ctrl;

#line 17 "AssetsImport.aspx"
@__ctrl = new System.Web.UI.HtmlControls.HtmlInputFile();

#line default
#line hidden
#line 17 "AssetsImport.aspx"
FileImportAssets = @__ctrl;

#line default
#line hidden
#line 17 "AssetsImport.aspx"
@__ctrl.TemplateControl = this;

#line default
#line hidden
#line 17 "AssetsImport.aspx"
@__ctrl.ID = "FileImportAssets";

#line default
#line hidden
#line 17 "AssetsImport.aspx"
@__ctrl.Attributes.Add("type", "file");

#line default
#line hidden
#line 17 "AssetsImport.aspx"
@__ctrl.Size = 25;

#line default
#line hidden
#line 17 "AssetsImport.aspx"
@__ctrl.Attributes.Add("class", "btn FileImportAssets stylish");

#line default
#line hidden
#line 17 "AssetsImport.aspx"
// Accept only filters the browser's file chooser. Page_Load does not check the file type; it
// parses whatever non-empty file is posted.
@__ctrl.Accept = "application/csv";

#line default
#line hidden

            return @__ctrl;
        }
        #pragma warning restore 0219

        
        #pragma warning disable 0219
        /// <summary>
        /// Creates the div in which Page_Load writes its result. The InnerHtml is set to empty
        /// after a successful parse, or to a red message when the parse returns no rows.
        /// </summary>
        private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlassetImportResults() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;

#line 18 "AssetsImport.aspx"
@__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("div");

#line default
#line hidden
#line 18 "AssetsImport.aspx"
assetImportResults = @__ctrl;

#line default
#line hidden
#line 18 "AssetsImport.aspx"
@__ctrl.TemplateControl = this;

#line default
#line hidden
#line 18 "AssetsImport.aspx"
@__ctrl.ID = "assetImportResults";

#line default
#line hidden
#line 18 "AssetsImport.aspx"
@__ctrl.Attributes.Add("class", "assetImportResults");

#line default
#line hidden

            return @__ctrl;
        }
        #pragma warning restore 0219

        
        #pragma warning disable 0219
        /// <summary>
        /// Adds the three MainContent controls in a fixed order: text box, then file input, then
        /// results div. __RenderContent2 finds them as Controls[0], [1] and [2], so reordering
        /// these calls changes which control is rendered at each spot.
        /// </summary>
        private void __BuildControlContent2(System.Web.UI.Control __ctrl) {
            global::System.Web.UI.WebControls.TextBox @__ctrl1 = this.__BuildControlTextbrowseOverlap();
            System.Web.UI.IParserAccessor @__parser = (System.Web.UI.IParserAccessor)__ctrl;

#line 9 "AssetsImport.aspx"
@__parser.AddParsedSubObject(@__ctrl1);

#line default
#line hidden
            global::System.Web.UI.HtmlControls.HtmlInputFile @__ctrl2 = this.__BuildControlFileImportAssets();

#line 9 "AssetsImport.aspx"
@__parser.AddParsedSubObject(@__ctrl2);

#line default
#line hidden
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl3 = this.__BuildControlassetImportResults();

#line 9 "AssetsImport.aspx"
@__parser.AddParsedSubObject(@__ctrl3);

#line default
#line hidden
#line 9 "AssetsImport.aspx"
// Because a render delegate is set, the container does not render its children itself. Each child
// appears only where __RenderContent2 calls RenderControl on it.
__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderContent2));

#line default
#line hidden
          }
        #pragma warning restore 0219

        
        #pragma warning disable 0219
        /// <summary>
        /// Writes the MainContent markup: the left menu, the header bar with a help link, the
        /// upload area with the text box and Browse button, the file input, the two template
        /// download links, and finally the results div.
        /// </summary>
        private void __RenderContent2(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n\r\n<div class=\"menuleft\">\r\n        <table border=\"0\" cellpadding=\"2\" cellspacin" +
                    "g=\"0\" width=\"100%\" id=\"navigationLeft \">\r\n            <tr>\r\n                <td co" +
                    "lspan=\"2\" class=\"tabheader\">Basic Actions</td>\r\n            </tr>\r\n                " +
                    "");

#line 34 "AssetsImport.aspx"
 // The New Asset, New Location and Import Assets rows are written only when the current user has
 // the ManageAssets permission. Otherwise the menu table contains only its Basic Actions header
 // row.
 if(GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.ManageAssets)){ 

#line default
#line hidden
            __w.Write("\r\n                      \r\n                          <tr>\r\n                            <td " +
                    "width=\"16\" align=\"left\"><img src=\"");

#line 37 "AssetsImport.aspx"
                                                           __w.Write(GARTATRO.General.PathPrefix());

#line default
#line hidden
            __w.Write("images/addtab.png\" width=\"16\" height=\"16\" /></td>\r\n                        <td w" +
                    "idth=\"100%\" class=\"stippel\"><a href=\"");

#line 38 "AssetsImport.aspx"
                                                                               __w.Write(GARTATRO.General.PathPrefix());

#line default
#line hidden
            __w.Write("editasset.aspx?new=1\">New Asset</a></td>\r\n                          </tr>\r\n          " +
                    "           \r\n                      <tr>\r\n                        <td width=\"16\" a" +
                    "lign=\"left\"><img src=\"");

#line 41 "AssetsImport.aspx"
                                                           __w.Write(GARTATRO.General.PathPrefix());

#line default
#line hidden
            __w.Write("images/addloc.png\" alt=\"\" width=\"16\" height=\"16\"/></td>\r\n                   " +
                    "     <td align=\"left\" class=\"stippel\"><a href=\"");

#line 42 "AssetsImport.aspx"
                                                                               __w.Write(GARTATRO.General.PathPrefix());

#line default
#line hidden
            __w.Write("Map.aspx?new=1\">New Location</a></td>\r\n                      </tr>\r\n                 " +
                    "     <tr>\r\n                        <td width=\"10\" align=\"left\"><img src=\"");

#line 44 "AssetsImport.aspx"
                                                                            __w.Write(GARTATRO.General.PathPrefix());

#line default
#line hidden
            __w.Write("images/runreport.png\" width=\"16\" height=\"16\" alt=\"\"/></td>\r\n                      " +
                    "  <td align=\"left\" class=\"stippel\"><a href=\"");

#line 45 "AssetsImport.aspx"
                                                                             __w.Write(GARTATRO.General.PathPrefix());

#line default
#line hidden
            // This link points back to this same page and is coloured with an inline style.
            __w.Write("AssetsImport.aspx\" style=\"color: #FF6600;\">Import Assets</a></td>\r\n                 " +
                    "     </tr>\r\n                  ");

#line 47 "AssetsImport.aspx"
      } 

#line default
#line hidden
            // Writes the header bar, whose help link opens an external article in a new window,
            // then opens the frmImportAssets and uploadImportAssets containers.
            __w.Write("\r\n        </table>\r\n    </div>\r\n    \r\n    <div class=\"configbar\">Import Assets <a" +
                    " href=\"http://www.vendor.example/kb/88/importing-assets.html\" class=\"onlinehelp\" " +
                    "target=\"_blank\"><img src=\"");

#line 53 "AssetsImport.aspx"
                                                                                                                                                                                      __w.Write(GARTATRO.General.PathPrefix());

#line default
#line hidden
            __w.Write("images/linkext.png\" width=\"15\" height=\"10\" style=\"padding-right:2px;\"/>Online Hel" +
                    "p</a></div>\r\n        \r\n        <div id=\"frmImportAssets\">\r\n\r\n            <div" +
                    " id=\"uploadImportAssets\">\r\n                ");

#line 57 "AssetsImport.aspx"
           // Controls[0] is the read-only file-name text box, the first control added in
           // __BuildControlContent2.
           parameterContainer.Controls[0].RenderControl(__w);

#line default
#line hidden
            __w.Write("\r\n                <input id=\"ButtonBrowseOverlap\" title=\"");

#line 58 "AssetsImport.aspx"
                                                   // The Browse button's title is the text returned by
                                                   // Tr.Do for this sentence, followed by the period
                                                   // written in the next literal. The button is plain
                                                   // HTML with no server control behind it.
                                                   __w.Write(GARTATRO.Tr.Do("Drag & drop documents on the text area above to add multiple attachments at once"));

#line default
#line hidden
            __w.Write(".\" type=\"button\" value=\"Browse\" class=\"btn infoIcon\"/>\r\n                ");

#line 59 "AssetsImport.aspx"
           // Controls[1] is the file input, rendered directly after the Browse button.
           parameterContainer.Controls[1].RenderControl(__w);

#line default
#line hidden
            this.WriteUTF8ResourceString(@__w, 7609, 516, true);

#line 63 "AssetsImport.aspx"
   __w.Write(GARTATRO.General.PathPrefix());

#line default
#line hidden
            // Two template download links, one for .xls and one for .xlsx. Each applies the path
            // prefix to both the link target and its icon.
            __w.Write("templates/ImportAssets.xls\" target=\"_blank\"><img alt=\"\" src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/page_excel.png\" align=\"absmiddle\"/>&nbsp;Download template (Excel 95+)</a>\r\n" +
                    "            &nbsp;\r\n            <a href=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("templates/ImportAssets.xlsx\" target=\"_blank\"><img alt=\"\" src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/page_excel.png\" align=\"absmiddle\"/>&nbsp;Download template (Excel 2010+)</a>\r\n" +
                    "            &nbsp;\r\n            <img align=\"absmiddle\" class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 8125, 346, true);

#line 69 "AssetsImport.aspx"
     // Controls[2], the results div, is rendered last, so any message set by Page_Load appears
     // below the template links.
     parameterContainer.Controls[2].RenderControl(__w);

#line default
#line hidden
            __w.Write("\r\n       \r\n\r\n        </div>\r\n\r\n\r\n");

        }
        #pragma warning restore 0219

        
        #pragma warning disable 0219
        /// <summary>
        /// Applies the page settings (empty title, master page ~/main.master, utf-8 response, view
        /// state and event validation off). It then registers both content templates under the
        /// names HeadContent and MainContent. Each name must match a ContentPlaceHolder ID in the
        /// master page, or the framework throws when it merges the two.
        /// </summary>
        private void __BuildControlTree(assetsimport_aspx __ctrl) {

#line 1 "AssetsImport.aspx"
__ctrl.Title = "";

#line default
#line hidden

#line 1 "AssetsImport.aspx"
__ctrl.MasterPageFile = "~/main.master";

#line default
#line hidden

#line 1 "AssetsImport.aspx"
__ctrl.ResponseEncoding = "utf-8";

#line default
#line hidden

#line 1 "AssetsImport.aspx"
__ctrl.EnableViewState = false;

#line default
#line hidden

#line 1 "AssetsImport.aspx"
__ctrl.EnableEventValidation = false;

#line default
#line hidden
            // Culture is initialised before the templates are registered and built, so the culture
            // settings are already in effect when later code runs.
            this.InitializeCulture();
            this.AddContentTemplate("HeadContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent1)));
            this.AddContentTemplate("MainContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent2)));
            System.Web.UI.IParserAccessor @__parser = (System.Web.UI.IParserAccessor)__ctrl;

#line 7 "AssetsImport.aspx"
@__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));

#line default
#line hidden

#line 9 "AssetsImport.aspx"
@__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));

#line default
#line hidden
        }
        #pragma warning restore 0219

        #pragma warning disable 0169
        /// <summary>
        /// Set to true once the string resource and file dependencies are loaded. Because it is
        /// static, only the first instance of this page type does that work and later instances
        /// reuse the stored values.
        /// </summary>
        private static bool __initialized;

        /// <summary>
        /// The page's static text, shared by all instances. Its slices are written by
        /// WriteUTF8ResourceString through the pointer set in FrameworkInitialize.
        /// </summary>
        private static object __stringResource;

        /// <summary>
        /// Wrapped list of the files this page depends on. It is built once and attached to each
        /// instance in FrameworkInitialize.
        /// </summary>
        private static object __fileDependencies;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public assetsimport_aspx() {
            this.AppRelativeVirtualPath = "~/AssetsImport.aspx";
            if ((global::ASP.assetsimport_aspx.__initialized == false)) {
                global::ASP.assetsimport_aspx.__stringResource = this.ReadStringResource();
                // The dependencies are the page markup, the master page and its code file, and
                // this page's code file.
                global::ASP.assetsimport_aspx.__fileDependencies = this.GetWrappedFileDependencies(new string[] {
                        "~/AssetsImport.aspx",
                        "~/main.master",
                        "~/main.master.cs",
                        "~/AssetsImport.aspx.cs"});
                global::ASP.assetsimport_aspx.__initialized = true;
            }
            // Sets the request script timeout, in seconds, to a fixed large value on every
            // construction of this page.
            this.Server.ScriptTimeout = 30000000;
        }
        #pragma warning restore 0169

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // The pointer must be set before any render method calls WriteUTF8ResourceString.
            // Offset 0 means that every offset passed in those calls counts from the start of the
            // resource.
            this.SetStringResourcePointer(global::ASP.assetsimport_aspx.__stringResource, 0);
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.assetsimport_aspx.__fileDependencies);
            // Turns on request validation, so Form, QueryString and Cookies values are checked
            // when first read during this request. The editreport page does not make this call.
            this.Request.ValidateInput();
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Returns a fixed constant for this page type instead of computing one.
            return 1108664930;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            // The IHttpHandler entry point hands the request straight to the base page pipeline.
            base.ProcessRequest(context);
        }
    }
}
