/*
 * Renders the web-user security configuration page: server type and authentication mode, sign-in
 * and https options, the website access list, the custom login page layout, the login banner
 * choice and a table of current sessions. The constructor fills static state once per type: the
 * string resource and the file dependency list, which every later instance reuses.
 * FrameworkInitialize then points the page at that resource, builds the control tree and turns on
 * request validation. The control tree registers two content templates whose build methods attach
 * render delegates, so the HTML is written straight to the output when each placeholder renders.
 * That HTML mixes stored resource chunks, literals rooted at GARTATRO.General.PathPrefix(), and
 * values read from the request, the config rows, customlayout and sessions.
 */
namespace ASP {
    using System;
    using System.Text;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Profile;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Data;
    using System.Data.SqlClient;
    using System.Linq;
    using System.Collections.Generic;
    using GARTATRO;
    using Enums = GARTATRO.Enums;
    
    
    /// <summary>
    /// Derives from configuration_WebUsers_Default and implements IHttpHandler, so requests can be
    /// handed to it directly. The config, customlayout, WebsiteAccess and sessions values read
    /// while rendering are not declared here and come from that base.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class configuration_webusers_default_aspx : global::configuration_WebUsers_Default, System.Web.IHttpHandler {
        
        /// <summary>
        /// Guards the one-time static setup in the constructor. It is set only after the two other
        /// static fields have been assigned, so a true value means both are filled.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// String resource read once in the first constructor call. FrameworkInitialize passes it
        /// to SetStringResourcePointer, and every WriteUTF8ResourceString call later copies an
        /// (offset, length) slice of it into the output.
        /// </summary>
        private static object @__stringResource;
        
        /// <summary>
        /// Wrapped list of the five files this page depends on. Each instance adds it to itself in
        /// FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public configuration_webusers_default_aspx() {
            // Virtual path the page framework uses to resolve this page's relative URLs and its
            // master page file.
            this.AppRelativeVirtualPath = "~/configuration/WebUsers/Default.aspx";
            // Only the first instance reads the resource and builds the dependency list. Later
            // instances skip this block and use the stored static values.
            if ((global::ASP.configuration_webusers_default_aspx.@__initialized == false)) {
                global::ASP.configuration_webusers_default_aspx.@__stringResource = this.ReadStringResource();
                string[] dependencies;
                dependencies = new string [5];
                dependencies[0] = "~/configuration/WebUsers/Default.aspx";
                dependencies[1] = "~/configuration/Config.master";
                dependencies[2] = "~/main.master";
                dependencies[3] = "~/main.master.cs";
                dependencies[4] = "~/configuration/WebUsers/Default.aspx.cs";
                global::ASP.configuration_webusers_default_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.configuration_webusers_default_aspx.@__initialized = true;
            }
            // ScriptTimeout is in seconds, so 30,000,000 is about 347 days (30,000,000 / 86,400).
            // It is set outside the guard, so it applies to every instance and every request, not
            // only the first.
            this.Server.ScriptTimeout = 30000000;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent1(global::System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__RenderContent1));
        }
        
        /// <summary>
        /// Writes the head markup: stylesheet and script tags plus inline script. Resource chunks
        /// alternate with PathPrefix() so each path starts at the same prefix. The chunks are read
        /// in order and touch each other: 7371 + 7253 = 14624 is the next offset, and 14624 + 260 =
        /// 14884 after that. Inserting or removing a chunk therefore shifts every later offset.
        /// </summary>
        private void @__RenderContent1(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
            @__w.Write(" \r\n  <link rel=\"stylesheet\" media=\"screen\" type=\"text/css\" href=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("css/colorpicker/colorpicker.css\" />\r\n  <script type=\"text/javascript\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 7371, 7253, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 14624, 260, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 14884, 1241, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 16125, 525, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 16650, 1110, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 17760, 841, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            // This is client-side script text, not server code. It builds the login header preview
            // from a row array: row[1] is the height, row[2] an image under customdata/, and
            // row[3] the colour used when there is no image. It mirrors the loginlogoexample
            // markup that __RenderContent2 writes.
            @__w.Write("customdata/\' + row[2] + \') repeat\') : row[3]) + \';\"><img id=\"loginlogoexample\" he" +
                    "ight=\"\' + row[1] + \'\" alt=\"\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 18601, 280, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 18881, 1021, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 19902, 896, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            // Script text that posts the https toggle value to WebUserActions.aspx with
            // action=toggleHttps. It then opens a change handler for #httpsPort that posts in the
            // same way.
            @__w.Write("configuration/WebUsers/WebUserActions.aspx?action=toggleHttps&value=\"+value);\r\n   " +
                    "             });\r\n\r\n                $(document).on(\'change\', \'#httpsPort\', fun" +
                    "ction (e) {\r\n                    var value = $(this).val();\r\n                    $.p" +
                    "ost(\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 20798, 449, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 21247, 730, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 21977, 1191, true);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent2(global::System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__RenderContent2));
        }
        
        /// <summary>
        /// Writes the main body in this order: server and authentication rows, the adminlogin
        /// option (unauthenticated only), Force https (IIS Express only), the website access list,
        /// the custom login layout (unauthenticated only), the banner selector and the sessions
        /// table.
        /// </summary>
        private void @__RenderContent2(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n  <div class=\"configbartop\">WebServer Security</div>\r\n  <table border=\"0\" " +
                    "cellspacing=\"4\" cellpadding=\"4\" id=\"serverinfotbl\">\r\n    <tr>\r\n      <td val" +
                    "ign=\"top\" style=\"width:110px;\"><strong>WebServer:</strong></td>\r\n      <td cla" +
                    "ss=\"stippel\"> ");
            // InStr returns -1 when the text is absent. The process command line is lowercased
            // first, so the iisexpress.config match ignores case. Other servers are named by their
            // SERVER_SOFTWARE variable, which is HTML-encoded because it is written into markup.
            if ((GARTATRO.Strings.InStr(System.Environment.CommandLine.ToLowerInvariant(), "iisexpress.config") != -1)) {
                @__w.Write("IIS Express");
            }
            else {
                @__w.Write(HttpUtility.HtmlEncode(this.Request.ServerVariables["SERVER_SOFTWARE"]));
            }
            @__w.Write("</td>\r\n    </tr>\r\n    <tr>\r\n      <td valign=\"top\"><strong>Authentication:" +
                    "</strong></td>\r\n      <td class=\"stippel\">");
            // The authenticated and unauthenticated states each write a different resource chunk.
            // Only the unauthenticated branch adds a help link chosen by server kind and then
            // closes the extra table tags.
            if (this.Request.IsAuthenticated) {
                this.WriteUTF8ResourceString(@__w, 23168, 455, true);
            }
            else {
                this.WriteUTF8ResourceString(@__w, 23623, 529, true);
                if ((GARTATRO.Strings.InStr(System.Environment.CommandLine.ToLowerInvariant(), "iisexpress.config") != -1)) {
                    @__w.Write("\r\n   <a href=\"http://www.helpdesk.example/kb/30/How-to-enable-authentication-" +
                            "for-IIS-Express..html\" target=\"_blank\">Learn how to enable integrated aut" +
                            "hentication for IIS Express.</a>\r\n   ");
                }
                else {
                    // A lowercase match on "microsoft-iis" selects the IIS help link and names the
                    // server software. Any other server gets the third link.
                    if ((GARTATRO.Strings.InStr(this.Request.ServerVariables["SERVER_SOFTWARE"].ToLowerInvariant(), "microsoft-iis") != -1)) {
                        @__w.Write("\r\n           <a href=\"http://www.helpdesk.example/kb/31/How-to-enable-authentic" +
                                "ation-for-IIS..html\" target=\"_blank\">Learn how to enable integrated aut" +
                                "hentication for \r\n           ");
                        @__w.Write(HttpUtility.HtmlEncode(this.Request.ServerVariables["SERVER_SOFTWARE"]));
                        @__w.Write("</a>\r\n          ");
                    }
                    else {
                        @__w.Write("\r\n          <a href=\"http://www.helpdesk.example/kb/32/How-to-enable-authenti" +
                                "cation-for-Ultidev..html\" target=\"_blank\">Learn how to enable integrated" +
                                " authentication for Ultidev Webserver</a>\r\n          ");
                    }
                }
                @__w.Write("</td>\r\n        </tr>\r\n      </table\r\n      >");
            }
            @__w.Write("\r\n </td>\r\n    </tr>\r\n    ");
            // The adminlogin checkbox appears only when the request is not authenticated.
            // bool.Parse accepts "True" or "False" in any letter case. A DBNull column becomes ""
            // and throws FormatException.
            if ((this.Request.IsAuthenticated == false)) {
                this.WriteUTF8ResourceString(@__w, 24152, 273, true);
                if (bool.Parse(config.Rows[0]["adminlogin"].ToString())) {
                    @__w.Write("checked=\"checked\"");
                }
                this.WriteUTF8ResourceString(@__w, 24425, 304, true);
            }
            // The Force https row is written only under IIS Express, using the same command-line
            // test as above. The checkbox state comes from the ForceHttps column, parsed like
            // adminlogin.
            if ((GARTATRO.Strings.InStr(System.Environment.CommandLine.ToLowerInvariant(), "iisexpress.config") != -1)) {
                this.WriteUTF8ResourceString(@__w, 24729, 257, true);
                if (bool.Parse(config.Rows[0]["ForceHttps"].ToString())) {
                    @__w.Write("checked");
                }
                @__w.Write(" /></td>\r\n          <td>Force https when configured<img alt=\"\" src=\"");
                @__w.Write(GARTATRO.General.PathPrefix());
                @__w.Write("images/lightbulb.png\" width=\"16\" height=\"16\" align=\"absbottom\" style=\'margin-le" +
                        "ft: 10px\'/> <span style=\"color:#3300FF\">Restart your webserver to make this g" +
                        "o in effect.</span></td>\r\n        </tr>\r\n      </table></td>\r\n    </tr>\r\n   " +
                        " ");
            }
            @__w.Write("\r\n    <tr>\r\n      <td valign=\"top\" ><strong>Website access:</strong></td>\r\n      " +
                    "<td class=\"stippel\"><table border=\"0\" cellspacing=\"2\" cellpadding=\"2" +
                    "\">\r\n        <tr>\r\n          <td>\r\n                ");
            // WebsiteAccess is a comma-separated list. Trim removes outer whitespace, and
            // RemoveEmptyEntries drops empty items: ",a,,b " gives ["a", "b"]. Entries are not
            // trimmed one by one, so "a, b" gives ["a", " b"]. An empty value gives zero entries.
            string[] access = WebsiteAccess.Trim().Split(new string[] {
                        ","}, StringSplitOptions.RemoveEmptyEntries);
            @__w.Write("\r\n                <span id=\"webaccesseveryone\" style=\"color: #009900; width: 500p" +
                    "x; float: left; ");
            // The "Access to everyone" label is hidden whenever at least one entry exists.
            if ((access.Length > 0)) {
                @__w.Write("display: none;");
            }
            @__w.Write("\">Access to everyone</span>\r\n                <ul style=\"list-style: none; padding:" +
                    " 0px; margin: 0px; float: left; width: 500px; max-height: 350px; overflow-x: hid" +
                    "den; overflow-y: auto;\" id=\"accessuserslist\">\r\n                    ");
            // Each entry is HTML-encoded both in the title attribute and in the item text.
            foreach (string accessuser in access) {
                @__w.Write("\r\n                        <li title=\"");
                @__w.Write(HttpUtility.HtmlEncode(accessuser));
                @__w.Write("\">");
                @__w.Write(HttpUtility.HtmlEncode(accessuser));
                @__w.Write("</li>\r\n                    ");
            }
            @__w.Write("\r\n                </ul>\r\n                <a href=\"\" class=\"btn\" style=\"floa" +
                    "t: left; margin-left: 10px;\" id=\"editwebsiteaccess\"><img width=\"14\" height=\"14\"" +
                    " src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/page_white_world.png\">&nbsp;Edit</a>\r\n                <a href=\"\" class=" +
                    "\"btn\" style=\"float: left; margin-left: 10px; ");
            // The clear button is hidden exactly when the list is empty. Together with the label
            // rule above, one of the two is always visible: the "everyone" label or the clear
            // button.
            if ((access.Length == 0)) {
                @__w.Write("display: none;");
            }
            @__w.Write("\" id=\"clearwebsiteaccess\"><img width=\"14\" height=\"14\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 24986, 485, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 25471, 327, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/resetSecuritySettings.png\" width=\"350\"/></td>\r\n    </tr>\r\n  </table> \r\n  " +
                    "");
            // The custom login layout editor is written only when the current user is not
            // authenticated, as with the adminlogin option.
            if ((global::System.Web.HttpContext.Current.User.Identity.IsAuthenticated == false)) {
                @__w.Write("\r\n  <div class=\"configbar\">Custom login page layout</div>\r\n        <img alt=\"\" " +
                        "src=\"");
                @__w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(@__w, 25798, 852, true);
                // The indexer value is unboxed straight to bool. A DBNull or non-bool value throws
                // InvalidCastException instead of counting as false.
                if (((bool)(customlayout["showloginheader"]))) {
                    @__w.Write("checked=\"checked\"");
                }
                this.WriteUTF8ResourceString(@__w, 26650, 310, true);
                if ((((bool)(customlayout["showloginheader"])) == false)) {
                    @__w.Write("display: none; ");
                }
                @__w.Write("width: 350px; height: ");
                @__w.Write(HttpUtility.HtmlEncode(customlayout["loginheaderheight"]));
                @__w.Write("px; margin-top: 5px; background: ");
                // The header background is an image when loginheaderimg is non-empty, otherwise a
                // colour. The image name is URL-encoded inside url(...): "hdr bg.png" becomes
                // url(<prefix>customdata/hdr+bg.png) repeat. With an empty image and colour
                // "#336699", the style reads "background: #336699;".
                if ((customlayout["loginheaderimg"].ToString() != "")) {
                    @__w.Write(" url(");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("customdata/");
                    @__w.Write(HttpUtility.UrlEncode(customlayout["loginheaderimg"].ToString()));
                    @__w.Write(") repeat");
                }
                else {
                    @__w.Write(HttpUtility.HtmlEncode(customlayout["loginheadercolor"]));
                }
                @__w.Write(";\"><img id=\"loginlogoexample\" height=\"");
                @__w.Write(HttpUtility.HtmlEncode(customlayout["loginheaderheight"]));
                @__w.Write("\" alt=\"\" src=\"");
                @__w.Write(GARTATRO.General.PathPrefix());
                @__w.Write("customdata/");
                @__w.Write(HttpUtility.HtmlEncode(customlayout["loginlogo"]));
                // The logo, height, image and colour values are written again between the
                // following resource chunks, each HTML-encoded like the preview values.
                this.WriteUTF8ResourceString(@__w, 26960, 407, true);
                @__w.Write(HttpUtility.HtmlEncode(customlayout["loginlogo"]));
                this.WriteUTF8ResourceString(@__w, 27367, 456, true);
                @__w.Write(HttpUtility.HtmlEncode(customlayout["loginheaderheight"]));
                this.WriteUTF8ResourceString(@__w, 27823, 442, true);
                @__w.Write(HttpUtility.HtmlEncode(customlayout["loginheaderimg"]));
                this.WriteUTF8ResourceString(@__w, 28265, 684, true);
                @__w.Write(HttpUtility.HtmlEncode(customlayout["loginheadercolor"]));
                this.WriteUTF8ResourceString(@__w, 28949, 633, true);
                // The footer preview follows the header pattern. loginfooterheight is used as both
                // line-height and height, so a single line of footer text sits vertically centred.
                if (((bool)(customlayout["showloginfooter"]))) {
                    @__w.Write("checked=\"checked\"");
                }
                this.WriteUTF8ResourceString(@__w, 29582, 284, true);
                if ((((bool)(customlayout["showloginfooter"])) == false)) {
                    @__w.Write("display: none;");
                }
                @__w.Write("padding: 0px 5px; font-weight: normal; line-height: ");
                @__w.Write(HttpUtility.HtmlEncode(customlayout["loginfooterheight"]));
                @__w.Write("px; height: ");
                @__w.Write(HttpUtility.HtmlEncode(customlayout["loginfooterheight"]));
                @__w.Write("px; margin-top: 5px; background: ");
                // The footer uses an image or a colour in the same way as the header. The text
                // colour and footer text are HTML-encoded.
                if ((customlayout["loginfooterimg"].ToString() != "")) {
                    @__w.Write("url(");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("customdata/");
                    @__w.Write(HttpUtility.UrlEncode(customlayout["loginfooterimg"].ToString()));
                    @__w.Write(") repeat");
                }
                else {
                    @__w.Write(HttpUtility.HtmlEncode(customlayout["loginfootercolor"]));
                }
                @__w.Write("; color: ");
                @__w.Write(HttpUtility.HtmlEncode(customlayout["loginfootertextcolor"]));
                @__w.Write(";\">");
                @__w.Write(HttpUtility.HtmlEncode(customlayout["loginfootertext"]));
                this.WriteUTF8ResourceString(@__w, 29866, 412, true);
                @__w.Write(HttpUtility.HtmlEncode(customlayout["loginfootertext"]));
                this.WriteUTF8ResourceString(@__w, 30278, 378, true);
                @__w.Write(HttpUtility.HtmlEncode(customlayout["loginfootertextcolor"]));
                this.WriteUTF8ResourceString(@__w, 30656, 552, true);
                @__w.Write(HttpUtility.HtmlEncode(customlayout["loginfooterheight"]));
                this.WriteUTF8ResourceString(@__w, 31208, 442, true);
                @__w.Write(HttpUtility.HtmlEncode(customlayout["loginfooterimg"]));
                this.WriteUTF8ResourceString(@__w, 31650, 644, true);
                @__w.Write(HttpUtility.HtmlEncode(customlayout["loginfootercolor"]));
                this.WriteUTF8ResourceString(@__w, 32294, 618, true);
                // Message preview. It is hidden when showloginmessage is false, and its colour and
                // text are HTML-encoded.
                if (((bool)(customlayout["showloginmessage"]))) {
                    @__w.Write("checked=\"checked\"");
                }
                this.WriteUTF8ResourceString(@__w, 32912, 321, true);
                if ((((bool)(customlayout["showloginmessage"])) == false)) {
                    @__w.Write("display: none; ");
                }
                @__w.Write("font-weight: normal; padding: 5px; max-width: 500px; float: left; color: ");
                @__w.Write(HttpUtility.HtmlEncode(customlayout["loginmessagecolor"]));
                @__w.Write("; background-color: #fff; border: 1px solid #555; box-shadow: 2px 2px 3px #778;\">");
                @__w.Write(HttpUtility.HtmlEncode(customlayout["loginmessage"]));
                this.WriteUTF8ResourceString(@__w, 33233, 419, true);
                @__w.Write(HttpUtility.HtmlEncode(customlayout["loginmessage"]));
                this.WriteUTF8ResourceString(@__w, 33652, 383, true);
                @__w.Write(HttpUtility.HtmlEncode(customlayout["loginmessagecolor"]));
                this.WriteUTF8ResourceString(@__w, 34035, 538, true);
                // loginmessageposition is compared as text with "1" or "2". Any other value marks
                // neither option, so the browser shows the first option, Top.
                if ((customlayout["loginmessageposition"].ToString() == "1")) {
                    @__w.Write("selected=\"selected\"");
                }
                @__w.Write(" data-content=\"<img width=\'16\' height=\'16\' align=\'absbottom\' src=\'");
                @__w.Write(GARTATRO.General.PathPrefix());
                @__w.Write("images/document-hf-select.png\'>&nbsp;Top\">Top</option>\r\n                        " +
                        "<option value=\"2\" ");
                if ((customlayout["loginmessageposition"].ToString() == "2")) {
                    @__w.Write("selected=\"selected\"");
                }
                @__w.Write(" data-content=\"<img width=\'16\' height=\'16\' align=\'absbottom\' src=\'");
                @__w.Write(GARTATRO.General.PathPrefix());
                @__w.Write("images/document-hf-select-footer.png\'>&nbsp;Bottom\">Bottom</option>\r\n              " +
                        "      </select>\r\n                </td>\r\n            </tr>\r\n        </table" +
                        ">\r\n    ");
            }
            @__w.Write("\r\n  \r\n  <br class=\"clear\"/>\r\n  <div class=\"configbar\">Login banner</div>\r\n    " +
                    "<img src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 34573, 385, true);
            // showbanner is parsed with bool.Parse, so it is subject to the same "True"/"False"
            // rule and DBNull failure as adminlogin.
            if (bool.Parse(config.Rows[0]["showbanner"].ToString())) {
                @__w.Write("checked=\"checked\"");
            }
            @__w.Write("/></td>\r\n            <td><label for=\"showbanner\">Show the following page when a" +
                    " user first lands on the website:</label></td>\r\n            <td>\r\n               " +
                    " ");
            // Lists every file in the customdata folder under the application root and keeps names
            // ending in ".aspx" or ".html". EndsWith here is case-sensitive, so ".HTML" or ".htm"
            // files are left out. A missing folder makes GetFiles throw.
            IEnumerable<string> files = System.IO.Directory.GetFiles(System.Web.HttpContext.Current.Server.MapPath("~/") + "customdata", "*.*").Where(s => s.EndsWith(".aspx") || s.EndsWith(".html"));

            @__w.Write("\r\n                <select id=\"banner\" name=\"banner\">\r\n                    <o" +
                    "ption value=\"\">None selected...</option>\r\n                    ");
            foreach (string file in files) {
                // GetFiles returns full paths, so the last segment after '\' is the file name:
                // "C:\site\customdata\welcome.html" gives "welcome.html". That name is compared
                // exactly, case included, with the banner column to choose the selected option.
                if ((file.ToString() != "")) {
                    var filepath = file.Split(new char[] {'\\'});
                    string filename = filepath[file.Split(new char[] {'\\'}).Length - 1];

                    @__w.Write("\r\n                        <option value=\"");
                    @__w.Write(HttpUtility.HtmlEncode(filename));
                    @__w.Write("\" ");
                    if ((filename == config.Rows[0]["banner"].ToString())) {
                        @__w.Write("selected=\"selected\"");
                    }
                    @__w.Write(">");
                    @__w.Write(HttpUtility.HtmlEncode(filename));
                    @__w.Write("</option>\r\n                    ");
                }
            }
            // sessions is enumerated as key/value pairs, and only Value is read. Each session
            // becomes one table row.
            this.WriteUTF8ResourceString(@__w, 34958, 613, true);
            foreach (var session in sessions) {
                // Tooltip listing one Windows group per line. HtmlEncode leaves the tab and
                // newline characters as they are, so they reach the title attribute unchanged.
                string winGroupsTT = "Windows groups: \n";
                foreach (var group in session.Value.WindowsGroups) {
                    winGroupsTT += "\t" + group + "\n";
                }

                @__w.Write("\r\n                <tr>\r\n                    <td class=\"dummy\"></td>\r\n         " +
                        "           <td class=\"lock\"><img src=\"");
                @__w.Write(GARTATRO.General.PathPrefix());
                @__w.Write("images/user-white.png\" width=\"16\" height=\"16\"  title=\"");
                @__w.Write(HttpUtility.HtmlEncode(winGroupsTT));
                @__w.Write("\"/></td>\r\n                    <td class=\"lock\">\r\n                     " +
                        "   ");
                // Domain ".." together with user "Unauthenticated" marks the built-in admin
                // session. It is shown as plain text; every other session gets a popup link to
                // User.aspx with URL-encoded name and domain, and a rel of "u||domain||name".
                if (!(session.Value.UserDomain == ".." && session.Value.UserName == "Unauthenticated")) {
                    @__w.Write("\r\n                            <a href=\"");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("User.aspx?username=");
                    @__w.Write(HttpUtility.UrlEncode(session.Value.UserName));
                    @__w.Write("&userdomain=");
                    @__w.Write(HttpUtility.UrlEncode(session.Value.UserDomain));
                    @__w.Write("\" class=\"popup\" rel=\"u||");
                    @__w.Write(HttpUtility.UrlEncode(session.Value.UserDomain));
                    @__w.Write("||");
                    @__w.Write(HttpUtility.UrlEncode(session.Value.UserName));
                    @__w.Write("\" style=\"color: #0084B4;\" title=\"");
                    @__w.Write(HttpUtility.HtmlEncode(winGroupsTT));
                    @__w.Write("\">");
                    @__w.Write(HttpUtility.HtmlEncode(session.Value.Displayname));
                    @__w.Write("</a>\r\n                        ");
                }
                else {
                    @__w.Write("\r\n                            <span>Built-in Admin</span>\r\n               " +
                            "         ");
                }
                @__w.Write("\r\n                    </td>\r\n                    <td class=\"lock\">");
                // The session IP is HTML-encoded before it is written into the cell.
                @__w.Write(HttpUtility.HtmlEncode(session.Value.IP));
                @__w.Write("</td>\r\n                    ");
                // Joins permission descriptions with ", " and then TrimEnd removes all trailing
                // spaces and commas. Read and Write give "Read, Write, ", which becomes "Read,
                // Write". An empty role list gives "". The trimmed text is used for both the
                // tooltip and the cell.
                System.Text.StringBuilder roles = new System.Text.StringBuilder();
                foreach (Enums.Permission p in session.Value.WebRoles) {
                    roles.Append(GARTATRO.WebUser.GetPermissionDescription(p) + ", ");
                }

                @__w.Write("\r\n                    \r\n                    <td class=\"lock\" style=\"max-widt" +
                        "h: 1000px; overflow: hidden; text-overflow: ellipsis\" title=\"");
                @__w.Write(HttpUtility.HtmlEncode(roles.ToString().TrimEnd(' ', ',')));
                @__w.Write("\">\r\n                        ");
                @__w.Write(HttpUtility.HtmlEncode(roles.ToString().TrimEnd(' ', ',')));
                @__w.Write("\r\n                    </td>\r\n                   \r\n                </tr>\r\n  " +
                        "          ");
            }
            @__w.Write("\r\n        </tbody>\r\n    </table>\r\n    ");
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.configuration_webusers_default_aspx @__ctrl) {
            // Page settings: Config.master is the master page, responses are UTF-8, and view state
            // and event validation are off. These are set before InitializeCulture and before the
            // content templates are added.
            @__ctrl.Title = "";
            @__ctrl.MasterPageFile = "~/configuration/Config.master";
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            // The template names must match ContentPlaceHolder IDs in the master page. HeadContent
            // is rendered by __RenderContent1 and MainContent by __RenderContent2.
            this.AddContentTemplate("HeadContent", new global::System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent1));
            this.AddContentTemplate("MainContent", new global::System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent2));
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            // Whitespace literals from the page source, added as parsed children of the page.
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n"));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n"));
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(global::ASP.configuration_webusers_default_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.configuration_webusers_default_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -1160407970;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}

namespace __ASP {
    using System;
    
    
    /// <summary>
    /// Has only a private constructor and static methods, so it is never instantiated. Each method
    /// returns a new instance of one page type, either this page or the WebUserActions page.
    /// </summary>
    internal class FastObjectFactory_app_web_b0xmonr1 {
        
        private FastObjectFactory_app_web_b0xmonr1() {
        }
        
        private static object Create_ASP_configuration_webusers_webuseractions_aspx() {
            return new global::ASP.configuration_webusers_webuseractions_aspx();
        }
        
        private static object Create_ASP_configuration_webusers_default_aspx() {
            return new global::ASP.configuration_webusers_default_aspx();
        }
    }
}
