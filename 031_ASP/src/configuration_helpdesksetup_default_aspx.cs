/*
 * Renders the general helpdesk settings page by extending configuration_HelpdeskSetup_Default and
 * writing its HTML straight to the response writer. On first construction, the constructor stores
 * the page's string resource and its list of file dependencies in static fields, which later
 * instances reuse. FrameworkInitialize then points the page at that resource, builds the control
 * tree and registers the dependencies. The tree places the page inside Config.master and fills two
 * placeholders, HeadContent and MainContent, with controls whose rendering is handed to
 * __RenderContent1 and __RenderContent2. Those two methods interleave slices of the string
 * resource with values read from the base page's data tables and rows. For that reason the
 * resource pointer must be set before any rendering happens.
 */
namespace ASP {
    using System;
    using System.Configuration;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.DynamicData;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Data;
    
    
    /// <summary>
    /// The HTTP handler for ~/configuration/HelpdeskSetup/Default.aspx. Every field it declares is
    /// static, so all instances and all requests share them. Per-request data, such as DsSetup,
    /// DsSLAs and businesshours, is read from members inherited from the base page.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class configuration_helpdesksetup_default_aspx : global::configuration_HelpdeskSetup_Default, System.Web.IHttpHandler {
        
        /// <summary>
        /// Stays false until the first constructor run has filled __stringResource and
        /// __fileDependencies. Later instances see true and skip the one-time setup.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the object returned by ReadStringResource. Every WriteUTF8ResourceString call in
        /// both render methods reads its bytes from this object, through the pointer set in
        /// FrameworkInitialize.
        /// </summary>
        private static object @__stringResource;
        
        /// <summary>
        /// Holds the wrapped form of five virtual paths, built once in the constructor.
        /// FrameworkInitialize adds it to every request.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// Sets the per-instance virtual path, performs the one-time static setup on first
        /// construction only, and then sets the server script timeout for this request.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public configuration_helpdesksetup_default_aspx() {
            string[] dependencies;
            // Set on every instance, because AppRelativeVirtualPath is instance state. The "~/"
            // form is resolved against the application root.
            this.AppRelativeVirtualPath = "~/configuration/HelpdeskSetup/Default.aspx";
            // The flag is written last, after both static fields hold values. An instance that
            // reads true therefore finds both fields already filled.
            if ((configuration_helpdesksetup_default_aspx.@__initialized == false)) {
                configuration_helpdesksetup_default_aspx.@__stringResource = this.ReadStringResource();
                // Exactly five paths are listed: this page, Config.master, main.master and its
                // code file, and this page's code file. They are wrapped into the form that
                // AddWrappedFileDependencies accepts.
                dependencies = new string[5];
                dependencies[0] = "~/configuration/HelpdeskSetup/Default.aspx";
                dependencies[1] = "~/configuration/Config.master";
                dependencies[2] = "~/main.master";
                dependencies[3] = "~/main.master.cs";
                dependencies[4] = "~/configuration/HelpdeskSetup/Default.aspx.cs";
                configuration_helpdesksetup_default_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                configuration_helpdesksetup_default_aspx.@__initialized = true;
            }
            // ScriptTimeout is counted in seconds. 30000000 / 86400 ≈ 347.2, so a request may run
            // for about 347 days before the timeout applies. It is set on each instance, not only
            // on first construction.
            this.Server.ScriptTimeout = 30000000;
        }
        
        /// <summary>
        /// Runs when the HeadContent template is instantiated. It adds no child controls to the
        /// container. Instead it installs a render delegate, so the container renders by calling
        /// __RenderContent1 with its own writer.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent1(System.Web.UI.Control @__ctrl) {
            System.Web.UI.Control @__parser = @__ctrl;
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent1));
        }
        
        /// <summary>
        /// Writes the head section: the title, the colour-picker stylesheet, and a long run of
        /// script and markup. Almost every PathPrefix() call sits directly before text that
        /// continues a relative URL, so the prefix and the following path join into one address.
        /// Removing a prefix call would leave that URL relative to the current page's folder
        /// instead.
        /// </summary>
        private void @__RenderContent1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n    <title>General Helpdesk Settings | Configuration</title>\r\n    <link rel=\"stylesheet\"" +
                    " media=\"screen\" type=\"text/css\" href=\"");
            // For example, if PathPrefix() returned "/hd/", the stylesheet href would become
            // "/hd/css/colorpicker/colorpicker.css".
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("css/colorpicker/colorpicker.css\" />\r\n    <script type=\"text/javascript\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            // WriteUTF8ResourceString copies size bytes, starting at offset in the page's string
            // resource, to the writer. The blocks are laid end to end: 31467 + 4967 = 36434, which
            // is where the block two lines below begins. The chain continues through 64935 + 489 =
            // 65424, where __RenderContent2's first block starts.
            this.WriteUTF8ResourceString(@__w, 31467, 4967, true);
            // Inserts the current culture's short time pattern, HTML-encoded, between two resource
            // blocks. For example, it yields "h:mm tt" under en-US and "HH:mm" under de-DE. The
            // culture is the one in effect after InitializeCulture runs in __BuildControlTree.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern));
            this.WriteUTF8ResourceString(@__w, 36434, 867, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 37301, 2355, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 39656, 817, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 40473, 350, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            // Finishes a script URL that loads ShowDays.aspx with action=get and the clicked
            // element's zoneid data value. It then opens the other branch of the toggle, which
            // writes an expand image whose src needs the prefix on the next line.
            @__w.Write("configuration/HelpdeskSetup/ShowDays.aspx?action=get&zoneid=\' + element.data(" +
                    "\'zoneid\'), function (eee) { });\r\n            } else {\r\n                $(" +
                    "this).html(\"<img width=\'9\' height=\'9\' src=\'");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 40823, 328, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 41151, 340, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            // Writes a delete-zone link to HelpdeskSetupActions.aspx with action=deletezone. The
            // rel value names the action, and the table-action-deletelink class marks it alongside
            // the other delete links on the page.
            @__w.Write("configuration/HelpdeskSetup/HelpdeskSetupActions.aspx?action=deletezone\" rel=\"d" +
                    "eletezone\" class=\"table-action-deletelink\"><img alt=\"\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 41491, 609, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            // Continues script text that switches the toggle label between "Show days" and "Hide
            // all days". It then rewrites the .zonedays element inside the element whose id comes
            // from the link's rel attribute.
            @__w.Write("images/collapse.gif\' style=\'padding-top:1px\'/>&nbsp;Show days\");\r\n              " +
                    "  $(this).html(\"Hide all days\");\r\n            } else {\r\n                $(\"#" +
                    "\" + this.rel + \" .zonedays\").html(\"<img width=\'9\' height=\'9\' src=\'");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 42100, 569, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 42669, 830, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 43499, 1007, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 44506, 324, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 44830, 782, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("img/spinner.gif\" width=\"32\" height=\"32\"/>\');\r\n                element.ne" +
                    "xt().css(\'height\', \'30px\');\r\n                $(this).next().show();\r\n                $(" +
                    "this).html(\'<img width=\"9\" height=\"9\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/collapse.gif\" style=\"padding-top:2px;\"/>&nbsp;Hide targets\');\r\n        " +
                    "        $(this).next().load(\'");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 45612, 399, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 46011, 1699, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 47710, 1142, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 48852, 1137, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 49989, 495, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 50484, 599, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            // Script text that opens a "Select user" dialog backed by
            // HelpdeskActions.aspx?action=selectclient. It parses the reply as JSON and posts to
            // the following URL only when the reply's Error member is false.
            @__w.Write("helpdesk/HelpdeskActions.aspx?action=selectclient\', \'Select user\', function (d" +
                    "ata) {\r\n                var ret = $.parseJSON(data);\r\n                if (!ret.Er" +
                    "ror) {\r\n                    $.post(\'");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 51083, 551, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            // Builds a client-side table row for each entry in ret.AddedRows, showing index 1 and,
            // in parentheses, index 2. Closing tags are written as "<\/", so the string inside the
            // script never contains "</", which could end the script element early.
            @__w.Write("images/user.png\" width=\"16\" height=\"16\"\\/><\\/td><td>\' + ret.AddedRows[i][1]" +
                    " + \' (\' + ret.AddedRows[i][2] + \')<\\/td><td><a href=\"#\" class=\"delslaclient\"><i" +
                    "mg alt=\"\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 51634, 417, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/domain.gif\" width=\"16\" height=\"16\"\\/><\\/td><td><input type=\"text\" cl" +
                    "ass=\"required slacompany stylish\" style=\"border: 1px solid #CCCCCC; margin: 0" +
                    "px;\"/><\\/td><td><a href=\"#\" class=\"delslacompany\"><img alt=\"\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 52051, 793, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 52844, 520, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/company.png\" width=\"16\" height=\"16\"\\/><\\/td><td><input type=\"text\" cl" +
                    "ass=\"required sladepartment stylish\" style=\"border: 1px solid #CCCCCC; margin:" +
                    " 0px;\"/><\\/td><td><a href=\"#\" class=\"delsladepartment\"><img alt=\"\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 53364, 777, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 54141, 2784, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 56925, 2724, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 59649, 3375, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 63024, 1911, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            // The last head block ends at 64935 + 489 = 65424, the offset where the main content's
            // first block begins.
            this.WriteUTF8ResourceString(@__w, 64935, 489, true);
        }
        
        /// <summary>
        /// Runs when the MainContent template is instantiated. Like the head builder, it adds no
        /// children and routes the container's rendering to __RenderContent2.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent2(System.Web.UI.Control @__ctrl) {
            System.Web.UI.Control @__parser = @__ctrl;
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent2));
        }
        
        /// <summary>
        /// Writes the settings form in a fixed order of sections. These are general switches,
        /// ticket hover, interface links, the attachment folder, shortcuts, user permissions, shown
        /// relations, auto-assign and its exclusions, SLAs, business hours, event cleanup and event
        /// types. Boolean settings go through bool.Parse on their string form. Any value other than
        /// "True" or "False" (case-insensitive) therefore throws FormatException and aborts the
        /// render, except inside the event-type try blocks.
        /// </summary>
        private void @__RenderContent2(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            // Holds the object locked for the shortcut loop. Because it is captured inside
            // Monitor.Enter's argument, the finally block can release exactly that object without
            // fetching it from the cache again.
            object tmpContext = null;
            this.WriteUTF8ResourceString(@__w, 65424, 276, true);
            // Writes whatever ConvertChecked returns for the stored value inside the
            // disablehelpdesk checkbox tag. The other ConvertChecked calls below do the same for
            // their own inputs.
            @__w.Write(this.ConvertChecked(this.DsSetup["disablehelpdesk"].ToString()));
            @__w.Write("/></td>\r\n                <td><label for=\"disablehelpdesk\">Disable helpdesk men" +
                    "u</label></td>\r\n                <td><img align=\"absbottom\" class=\"infoImageBall" +
                    "oon\" style=\"cursor: help;\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 65700, 318, true);
            @__w.Write(this.ConvertChecked(this.DsSetup["allowattachments"].ToString()));
            @__w.Write("/></td>\r\n                <td><label for=\"allowattachments\">Allow attachments</" +
                    "label></td>\r\n                <td><img align=\"absbottom\" class=\"infoImageBalloon\" " +
                    "style=\"cursor: help;\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 66018, 338, true);
            // Three radio buttons share the name ticketshover. Each is checked only when the
            // stored value is exactly its own "0", "1" or "2", so any other value leaves all three
            // unchecked.
            if ((this.DsSetup["ticketshover"].ToString() == "0")) {
                @__w.Write("checked=\"checked\"");
            }
            @__w.Write("/><label class=\"ticketshoverlbl\" for=\"ticketshover1\">Ticket description<" +
                    "/label></span>&nbsp;\r\n        <span><input type=\"radio\" name=\"ticketshover\" id=" +
                    "\"ticketshover2\" value=\"1\" ");
            if ((this.DsSetup["ticketshover"].ToString() == "1")) {
                @__w.Write("checked=\"checked\"");
            }
            @__w.Write("/><label class=\"ticketshoverlbl\" for=\"ticketshover2\">Last public note</labe" +
                    "l></span>&nbsp;\r\n        <span><input type=\"radio\" name=\"ticketshover\" id=\"ticke" +
                    "tshover3\" value=\"2\" ");
            if ((this.DsSetup["ticketshover"].ToString() == "2")) {
                @__w.Write("checked=\"checked\"");
            }
            @__w.Write("/><label class=\"ticketshoverlbl\" for=\"ticketshover3\">Last internal note</l" +
                    "abel></span>&nbsp;\r\n        <img align=\"absbottom\" class=\"infoImageBalloon\" style=" +
                    "\"cursor: help;\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 66356, 600, true);
            @__w.Write(this.ConvertChecked(this.DsSetup["interfacelinks"].ToString()));
            @__w.Write("/></td>\r\n                <td><label for=\"interfacelinks\">Include links to web " +
                    "interface</label></td>\r\n                <td><img align=\"absbottom\" class=\"infoIma" +
                    "geBalloon\" style=\"cursor: help;\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 66956, 480, true);
            @__w.Write(this.ConvertChecked(this.DsSetup["allowkblinks"].ToString()));
            @__w.Write("/></td>\r\n                <td><label for=\"allowkblinks\">Allow adding knowledgeba" +
                    "se links</label></td>\r\n                <td>&nbsp;</td>\r\n            </tr>\r\n   " +
                    "     </table>\r\n        <div id=\"interfacelinksextra\" style=\"");
            // The extra-links panel is hidden only when both interfacelinks and allowkblinks are
            // false. For example, interfacelinks False with allowkblinks True leaves it visible.
            if ((!bool.Parse(this.DsSetup["interfacelinks"].ToString()) && !bool.Parse(this.DsSetup["allowkblinks"].ToString()))) {
                @__w.Write("display: none;");
            }
            this.WriteUTF8ResourceString(@__w, 67436, 315, true);
            // Writes the stored hostname, HTML-encoded, into the input's value attribute.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(this.DsSetup["interfacelinkhostname"]));
            @__w.Write("\"/><input style=\"display: none\"/></td>\r\n                    <td><div id=\"linkho" +
                    "stnamehint\" class=\"ui-state-highlight ui-corner-all\" style=\"padding: 2px; ");
            // Hides the suggestion box when interface links are off or a hostname is already
            // stored. It therefore shows only when links are on and the stored hostname is the
            // empty string.
            if (((bool.Parse(this.DsSetup["interfacelinks"].ToString()) == false) 
                        || (this.DsSetup["interfacelinkhostname"].ToString() != ""))) {
                @__w.Write("display: none;");
            }
            @__w.Write("\"><strong>Suggestion: </strong><span>http");
            // Chooses the suggested scheme from the current request: "https" when the request
            // arrived over a secure connection, "http" otherwise.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(this.Request.IsSecureConnection ? "s" : ""));
            @__w.Write("://");
            @__w.Write(System.Web.HttpContext.Current.Request.Url.Host + ":" + System.Web.HttpContext.Current.Request.Url.Port + GARTATRO.General.PathPrefix());
            // The action-links table is always written with display: none, whatever the settings.
            // Its checkbox below is still filled from the actionlinks setting.
            @__w.Write("</span></div></td>   \r\n                </tr>\r\n            </table>\r\n           " +
                    " <table style=\"margin-left: -6px; display: none;\">\r\n                <tr>\r\n      " +
                    "              <td><input id=\"actionlinks\" name=\"actionlinks\" type=\"checkbox\" ");
            @__w.Write(this.ConvertChecked(this.DsSetup["actionlinks"].ToString()));
            @__w.Write("/></td>\r\n                    <td><label for=\"actionlinks\">Include action links<" +
                    "/label></td>\r\n                    <td><img align=\"absbottom\" class=\"infoImageBal" +
                    "loon\" style=\"cursor: help;\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 67751, 889, true);
            // One flag, usecustomfolder, drives three outputs: this checkbox's checked state, the
            // visibility of customfolderdiv, and the disabled state of both text inputs inside it.
            if (bool.Parse(this.DsSetup["usecustomfolder"].ToString())) {
                @__w.Write("checked=\"checked\"");
            }
            @__w.Write("/></td>\r\n                <td><label for=\"usecustomfolder\">Service requires sha" +
                    "red folder for attachments</label></td>\r\n                <td><img align=\"absbottom\" class" +
                    "=\"infoImageBalloon\" style=\"cursor: help;\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 68640, 346, true);
            if ((bool.Parse(this.DsSetup["usecustomfolder"].ToString()) == false)) {
                @__w.Write("display: none;");
            }
            @__w.Write("\" id=\"customfolderdiv\">\r\n            <table>\r\n                <tr>\r\n             " +
                    "       <td><label>Shared location:</label></td>\r\n                    <td><input ty" +
                    "pe=\"text\" id=\"attachmentsfolder\" name=\"attachmentsfolder\" class=\"stylish\" value" +
                    "=\"");
            // The shared location is HTML-encoded into the value attribute, so quotes or angle
            // brackets in a stored path cannot end the attribute early.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(this.DsSetup["attachmentsfolder"].ToString()));
            @__w.Write("\" style=\"width: 250px;\" ");
            if ((bool.Parse(this.DsSetup["usecustomfolder"].ToString()) == false)) {
                // Under HTML form rules, a disabled input is left out of a form submission. With
                // the custom folder off, the location and login fields are therefore not posted.
                @__w.Write("disabled=\"disabled\"");
            }
            @__w.Write("/></td>\r\n                </tr>\r\n                <tr>\r\n                    <td><" +
                    "label>Login:</label></td>\r\n                    <td><input type=\"text\" id=\"attfold" +
                    "erlogin\" name=\"attfolderlogin\" class=\"stylish\" value=\"");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(this.DsSetup["attfolderlogin"].ToString()));
            @__w.Write("\" style=\"width: 250px;\" ");
            if ((bool.Parse(this.DsSetup["usecustomfolder"].ToString()) == false)) {
                @__w.Write("disabled=\"disabled\"");
            }
            this.WriteUTF8ResourceString(@__w, 68986, 345, true);
            // An extra resource block is written only when attfolderkeyhash's string form is
            // exactly "0". Any other value, including an empty one, skips it.
            if ((this.DsSetup["attfolderkeyhash"].ToString() == "0")) {
                this.WriteUTF8ResourceString(@__w, 69331, 295, true);
            }
            @__w.Write("\r\n            </table>\r\n        </div>\r\n\r\n        <table style=\"margin-top: 10" +
                    "px; float: left; margin-left: -7px;\">\r\n            <tr>\r\n                <td><inpu" +
                    "t type=\"checkbox\" id=\"shortcuts\" data-description=\"Use shortcuts\" name=\"shortcuts" +
                    "\" ");
            // The shortcuts checkbox and the visibility of shortcutsdiv follow the same flag, so
            // turning shortcuts off hides the whole table of key bindings.
            if (bool.Parse(this.DsSetup["shortcuts"].ToString())) {
                @__w.Write("checked=\"checked\"");
            }
            @__w.Write("/></td>\r\n                <td><label for=\"shortcuts\">Use shortcuts</label></td" +
                    ">\r\n                <td><img class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 69626, 416, true);
            if ((bool.Parse(this.DsSetup["shortcuts"].ToString()) == false)) {
                @__w.Write("display: none;");
            }
            @__w.Write("\" id=\"shortcutsdiv\">\r\n            <table id=\"shortcutstbl\" cellpadding=\"3\" ce" +
                    "llspacing=\"3\">\r\n                ");
            // Monitor.Enter(object, ref bool) sets lockTaken to true only once the lock is held.
            // The finally block calls Exit only in that case. If Enter throws, for example with
            // ArgumentNullException on a null object, no Exit runs.
            bool lockTaken = false;
            try {
                // The lock object is the cache entry returned for CacheItem.Shortcuts. It is held
                // for the whole loop, so other code that locks the same object waits until every
                // shortcut row is written.
                System.Threading.Monitor.Enter(tmpContext = ((object)(GARTATRO.Controllers.CacheController.GetFromCache(GARTATRO.Enums.CacheItem.Shortcuts))), ref lockTaken);
                int _id;
                // Emits one row per value returned by GetClonedCachedShortcuts, in that
                // collection's enumeration order. An empty collection writes no rows, and the
                // table body stays empty.
                foreach (GARTATRO.Models.HDShortcut _shortcut in GARTATRO.Controllers.HDShortcutController.GetClonedCachedShortcuts().Values) {
                    @__w.Write("\r\n                    <tr>\r\n                        ");
                    // _id is set once per row and reused for the asterisk rule and the data-id
                    // attribute.
                    _id = _shortcut.ShortcutID;
                    @__w.Write("\r\n                        <td>");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(_shortcut.Effect));
                    // Shortcuts with ID 9 or 10 get " *" after their effect text. All other IDs
                    // are written without it.
                    if (((_id == 9) 
                                || (_id == 10))) {
                        @__w.Write(" *");
                    }
                    @__w.Write(":</td>\r\n                        <td><input type=\"text\" class=\"shortcutkey" +
                            " stylish\" data-id=\"");
                    @__w.Write(_id);
                    @__w.Write("\" value=\"");
                    // Key and Code are HTML-encoded into the value and data-code attributes of the
                    // same input, next to the data-id written above.
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(_shortcut.Key));
                    @__w.Write("\" data-code=\"");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(_shortcut.Code));
                    @__w.Write("\"/></td>\r\n                        <td><div style=\"position: relative;\" c" +
                            "lass=\"shortcutenddiv\"><a href=\"#\" class=\"alteritemlanguages\" data-type=\"shortc" +
                            "ut\" data-id=\"");
                    // ShortcutID goes through the object overload of HtmlEncode, which writes its
                    // decimal digits as the translate link's data-id.
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(_shortcut.ShortcutID));
                    @__w.Write("\"><img alt=\"lang\" src=\"");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("images/translate.png\" width=\"16\" height=\"16\"/></a></div></td>\r\n              " +
                            "      </tr>  \r\n                ");
                }
            }
            finally {
                if (lockTaken) {
                    // Releases the same object that was captured in tmpContext when the lock was
                    // taken.
                    System.Threading.Monitor.Exit(tmpContext);
                }
            }
            this.WriteUTF8ResourceString(@__w, 70042, 652, true);
            // Permission checkboxes for other users, same-location assets and unrelated assets
            // follow the same ConvertChecked pattern, each with a help balloon image.
            @__w.Write(this.ConvertChecked(this.DsSetup["allowselectotheruser"].ToString()));
            @__w.Write("/></td>\r\n                <td><label for=\"allowselectotheruser\">Users may creat" +
                    "e tickets for other users</label></td>\r\n                <td><img align=\"absbottom\"" +
                    " class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 70694, 416, true);
            @__w.Write(this.ConvertChecked(this.DsSetup["selectsamelocation"].ToString()));
            @__w.Write("/></td>\r\n                <td><label for=\"selectsamelocation\">Users may select " +
                    "assets in the same location</label></td>\r\n                <td><img align=\"absbotto" +
                    "m\" class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 71110, 459, true);
            @__w.Write(this.ConvertChecked(this.DsSetup["selectunrelated"].ToString()));
            @__w.Write("/></td>\r\n                <td><label for=\"selectunrelated\">Users may select unr" +
                    "elated assets</label></td>\r\n                <td><img align=\"absbottom\" class=\"in" +
                    "foImageBalloon\" style=\"cursor: help;\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 71569, 345, true);
            // Unboxes the value directly instead of parsing text, so the column must hold a boxed
            // bool. A string such as "True" here throws InvalidCastException. When the value is
            // true, the relations block is hidden.
            if (((bool)(DsSetup["selectunrelated"]))) {
                @__w.Write("style=\"display: none;\"");
            }
            @__w.Write(">\r\n                \r\n                <p>Assets from these relations are displayed:" +
                    " <img align=\"absbottom\" class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 71914, 376, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("configuration/HelpdeskSetup/HelpdeskSetupActions.aspx?action=addshownrelations\"" +
                    " rel=\"displayedclientrelations\" class=\"btn AddForm\" title=\"Add shown relations\" s" +
                    "tyle=\"margin-left: 30px;\"><img src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 72290, 698, true);
            // One row per shown relation. The icon column is appended after "images/", so it must
            // be a file name relative to that folder. RelationTypeID goes in a cell with axis
            // relationtypeid, followed by the relation name and a deletedisplayrelation link.
            foreach (DataRow _shownrelation in DsShownClientRelations.Rows) {
                @__w.Write("\r\n                            <tr>\r\n                                <td><ima" +
                        "g alt=\"\" src=\"");
                @__w.Write(GARTATRO.General.PathPrefix());
                @__w.Write("images/");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(_shownrelation["icon"]));
                @__w.Write("\" width=\"16\" height=\"16\"/></td>\r\n                                <td class=" +
                        "\"dummy lock\" axis=\"relationtypeid\">");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(_shownrelation["RelationTypeID"]));
                @__w.Write("</td>\r\n                                <td class=\"lock\">");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(_shownrelation["Name"]));
                @__w.Write("</td>\r\n                                <td class=\"lock\" style=\"text-al" +
                        "ign: center;\"><a href=\"");
                @__w.Write(GARTATRO.General.PathPrefix());
                @__w.Write("configuration/HelpdeskSetup/HelpdeskSetupActions.aspx?action=deletedisplayrelati" +
                        "on\" rel=\"deletedisplayrelation\" class=\"table-action-deletelink\"><img alt=\"\" src=\"");
                @__w.Write(GARTATRO.General.PathPrefix());
                @__w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a></td>\r\n                     " +
                        "       </tr>  \r\n                        ");
            }
            // After the loop, one more row with another deletedisplayrelation link is written. It
            // is written whether or not DsShownClientRelations had any rows.
            this.WriteUTF8ResourceString(@__w, 72988, 321, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("configuration/HelpdeskSetup/HelpdeskSetupActions.aspx?action=deletedisplayrelati" +
                    "on\" rel=\"deletedisplayrelation\" class=\"table-action-deletelink\"><img alt=\"\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 73309, 452, true);
            @__w.Write(this.ConvertChecked(this.DsSetup["showpriority"].ToString()));
            this.WriteUTF8ResourceString(@__w, 73761, 290, true);
            @__w.Write(this.ConvertChecked(this.DsSetup["clientclose"].ToString()));
            @__w.Write("/></td>\r\n                <td><label for=\"clientclose\">Users may alter ticket st" +
                    "ate</label></td>\r\n                <td><img align=\"absbottom\" class=\"infoImageBal" +
                    "loon\" style=\"cursor: help;\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 74051, 311, true);
            @__w.Write(this.ConvertChecked(this.DsSetup["clientsaddemail"].ToString()));
            @__w.Write("/></td>\r\n                <td><label for=\"clientsaddemail\">Users may add their e" +
                    "mail if none is found</label></td>\r\n                <td><img align=\"absbottom\" cl" +
                    "ass=\"infoImageBalloon\" style=\"cursor: help;\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 74362, 838, true);
            @__w.Write(this.ConvertChecked(this.DsSetup["autoassign"].ToString()));
            @__w.Write("/></td>\r\n                <td><label for=\"autoassign\">Enable auto assign</label></t" +
                    "d>\r\n                <td><img align=\"absbottom\" class=\"infoImageBalloon\" style=\"cur" +
                    "sor: help;\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 75200, 258, true);
            // The wrapper around the auto-assign options gets no style when autoassign parses
            // true, and display: none otherwise.
            @__w.Write((bool.Parse(this.DsSetup["autoassign"].ToString()) ? "" : "style=\"display: none;\""));
            @__w.Write(">\r\n            <table style=\"margin-left: -3px;\">\r\n                <tr>\r\n     " +
                    "               <td><input type=\"checkbox\" id=\"assigntocreator\" data-description=\"A" +
                    "uto assign ticket to creator\" name=\"assigntocreator\" ");
            @__w.Write(this.ConvertChecked(this.DsSetup["assigntocreator"].ToString()));
            @__w.Write("/></td>\r\n                    <td><label for=\"assigntocreator\">Auto assign ticke" +
                    "t to creator</label></td>\r\n                    <td><img align=\"absbottom\" class=\"i" +
                    "nfoImageBalloon\" style=\"cursor: help;\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 75458, 344, true);
            @__w.Write(this.ConvertChecked(this.DsSetup["assigntoeditor"].ToString()));
            @__w.Write("/></td>\r\n                    <td><label for=\"assigntoeditor\">Auto assign ticket " +
                    "to editor</label></td>\r\n                    <td><img align=\"absbottom\" class=\"inf" +
                    "oImageBalloon\" style=\"cursor: help;\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 75802, 519, true);
            // The options run from 1 (Manual) to 4 (Load balancing). Exactly one is selected when
            // assigntype is "1" through "4". For any other value none is selected, and the browser
            // shows the first option.
            if ((this.DsSetup["assigntype"].ToString() == "1")) {
                @__w.Write("selected=\"selected\"");
            }
            @__w.Write(">Manual</option>\r\n                            <option value=\"2\" ");
            if ((this.DsSetup["assigntype"].ToString() == "2")) {
                @__w.Write("selected=\"selected\"");
            }
            @__w.Write(">Default agent</option>\r\n                            <option value=\"3\" ");
            if ((this.DsSetup["assigntype"].ToString() == "3")) {
                @__w.Write("selected=\"selected\"");
            }
            @__w.Write(">Round robin</option>\r\n                            <option value=\"4\" ");
            if ((this.DsSetup["assigntype"].ToString() == "4")) {
                @__w.Write("selected=\"selected\"");
            }
            @__w.Write(">Load balancing</option>\r\n                        </select>\r\n                   " +
                    " </td>\r\n                    <td>\r\n                        <img align=\"absbottom\" " +
                    "class=\"infoImageBalloon\" style=\"cursor: help; margin-top: -6px;\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 76321, 942, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1Lists all agents which are " +
                    "to be excluded from any auto-assignment. These will have to be manually given ticke" +
                    "ts.\"/>\r\n            <br class=\"clear\" />\r\n            <br/>\r\n            <a href=" +
                    "\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("configuration/HelpdeskSetup/HelpdeskSetupActions.aspx?action=addagentexclusion\" r" +
                    "el=\"tblagentexclusions\" class=\"btn AddForm\" title=\"Add agent exclusion\" style=\"mar" +
                    "gin-left: 30px;\"><img src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 77263, 520, true);
            // One row per agent exclusion. assignexclusionid goes in the cell with axis
            // exclusionid, and the name in the next cell. The delete link uses the same
            // deleteexclusion action as the other exclusions table.
            foreach (DataRow _agentexclusion in DsAgentExclusions.Rows) {
                @__w.Write("\r\n                        <tr>\r\n                            <td><img alt=" +
                        "\"\" src=\"");
                @__w.Write(GARTATRO.General.PathPrefix());
                @__w.Write("images/user2--minus.png\" width=\"16\" height=\"16\"/></td>\r\n                 " +
                        "           <td class=\"dummy lock\" axis=\"exclusionid\">");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(_agentexclusion["assignexclusionid"]));
                @__w.Write("</td>\r\n                            <td class=\"lock\">");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(_agentexclusion["name"]));
                @__w.Write("</td>\r\n                            <td class=\"lock\" style=\"text-align: ce" +
                        "nter;\"><a href=\"");
                @__w.Write(GARTATRO.General.PathPrefix());
                @__w.Write("configuration/HelpdeskSetup/HelpdeskSetupActions.aspx?action=deleteexclusion\" r" +
                        "el=\"deleteexclusion\" class=\"table-action-deletelink\"><img alt=\"\" src=\"");
                @__w.Write(GARTATRO.General.PathPrefix());
                @__w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a></td>\r\n                   " +
                        "     </tr>  \r\n                    ");
            }
            // A row with class dummy follows the data rows. It is written even when
            // DsAgentExclusions has no rows.
            @__w.Write("\r\n\r\n                        <tr class=\"dummy\">\r\n                           " +
                    " <td><img alt=\"\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 77783, 267, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("configuration/HelpdeskSetup/HelpdeskSetupActions.aspx?action=deleteexclusion\" re" +
                    "l=\"deleteexclusion\" class=\"table-action-deletelink\"><img alt=\"\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 78050, 309, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 78359, 256, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("configuration/HelpdeskSetup/HelpdeskSetupActions.aspx?action=addexclusion\" rel=\"" +
                    "tblexclusions\" class=\"btn AddForm\" title=\"Add exclusion\" style=\"margin-left: 30px" +
                    ";\"><img src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 78615, 545, true);
            // Rows for the non-agent exclusions. Each row's type code is turned into a label
            // before the row is written.
            foreach (DataRow _exclusion in DsOtherExclusions.Rows) {
                // type starts empty, so any code without a matching branch writes an empty type
                // cell. For example, "3" gives "Ticket type", while "1" or "7" gives "".
                string type = "";
                string _typeObj;
                // A database null's ToString returns the empty string. A null type therefore falls
                // through every branch and leaves the label empty.
                _typeObj = _exclusion["type"].ToString();
                if ((_typeObj != null)) {
                    if ((_typeObj == "2")) {
                        type = "Agent team";
                    }
                    else {
                        if ((_typeObj == "3")) {
                            type = "Ticket type";
                        }
                        else {
                            if ((_typeObj == "4")) {
                                type = "Ticket state";
                            }
                            else {
                                if ((_typeObj == "5")) {
                                    type = "Ticket priority";
                                }
                            }
                        }
                    }
                }
                @__w.Write("\r\n                        <tr>\r\n                            <td><img alt=" +
                        "\"\" src=\"");
                @__w.Write(GARTATRO.General.PathPrefix());
                @__w.Write("images/minus-small.png\" width=\"16\" height=\"16\"/></td>\r\n                 " +
                        "           <td class=\"dummy lock\" axis=\"exclusionid\">");
                // The exclusion id uses the same axis name, exclusionid, as the agent exclusion
                // rows. The delete link below also posts the same deleteexclusion action.
                @__w.Write(System.Web.HttpUtility.HtmlEncode(_exclusion["assignexclusionid"]));
                @__w.Write("</td>\r\n                            <td class=\"lock\">");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(type));
                @__w.Write("</td>\r\n                            <td class=\"lock\">");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(_exclusion["name"]));
                @__w.Write("</td>\r\n                            <td class=\"lock\" style=\"text-align: ce" +
                        "nter;\"><a href=\"");
                @__w.Write(GARTATRO.General.PathPrefix());
                @__w.Write("configuration/HelpdeskSetup/HelpdeskSetupActions.aspx?action=deleteexclusion\" r" +
                        "el=\"deleteexclusion\" class=\"table-action-deletelink\"><img alt=\"\" src=\"");
                @__w.Write(GARTATRO.General.PathPrefix());
                @__w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a></td>\r\n                   " +
                        "     </tr>\r\n                    ");
            }
            // As with agent exclusions, a dummy row follows the data rows, whatever the row count.
            @__w.Write("\r\n\r\n                        <tr class=\"dummy\">\r\n                           " +
                    " <td><img alt=\"\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 79160, 318, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("configuration/HelpdeskSetup/HelpdeskSetupActions.aspx?action=deleteexclusion\" re" +
                    "l=\"deleteexclusion\" class=\"table-action-deletelink\"><img alt=\"\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 79478, 278, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("configuration/HelpdeskSetup/HelpdeskSetupActions.aspx?action=addsla\" rel=\"tblsla" +
                    "s\" class=\"btn AddForm\" id=\"sladd\" title=\"Add SLA\"><img src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px;\"/>&nbsp;Add SL" +
                    "A</a>\r\n    <img align=\"absmiddle\" class=\"infoImageBalloon\" style=\"cursor: help;\" sr" +
                    "c=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 79756, 1026, true);
            // One row per SLA. The initial and resolved durations are each split into day, hour
            // and minute selects that are tagged with the SLA id.
            foreach (DataRow _sla in DsSLAs.Rows) {
                @__w.Write("\r\n                <tr>\r\n                    ");
                // The duration is stored as a DateTime counted from 1900-01-01 00:00. Subtracting
                // that date gives a TimeSpan, from which Days, Hours and Minutes are read. For
                // example, an initial value of 1900-01-03 04:30 gives day1=2, hour1=4 and
                // minute1=30.
                int day1 = ((DateTime)(_sla["initial"])).Subtract(DateTime.Parse("1900-01-01 00:00:00.000")).Days;
                int hour1 = ((DateTime)(_sla["initial"])).Subtract(DateTime.Parse("1900-01-01 00:00:00.000")).Hours;
                int minute1 = ((DateTime)(_sla["initial"])).Subtract(DateTime.Parse("1900-01-01 00:00:00.000")).Minutes;
                // Resolved is split the same way. Seconds are dropped, so 1900-01-01 00:10:45
                // shows as 0 days, 0 hours and 10 minutes.
                int day2 = ((DateTime)(_sla["resolved"])).Subtract(DateTime.Parse("1900-01-01 00:00:00.000")).Days;
                int hour2 = ((DateTime)(_sla["resolved"])).Subtract(DateTime.Parse("1900-01-01 00:00:00.000")).Hours;
                int minute2 = ((DateTime)(_sla["resolved"])).Subtract(DateTime.Parse("1900-01-01 00:00:00.000")).Minutes;
                @__w.Write("\r\n                    <td><img alt=\"\" src=\"");
                @__w.Write(GARTATRO.General.PathPrefix());
                @__w.Write("images/alarm-clock-select-remain.png\" width=\"16\" height=\"16\"/></td>\r\n   " +
                        "                 <td axis=\"name\">");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(_sla["name"]));
                @__w.Write("</td>\r\n                    <td class=\"dummy lock\" axis=\"slaid\">");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(_sla["slaid"]));
                @__w.Write("</td>\r\n                    <td>\r\n                        <select name=\"ho" +
                        "urs\" title=\"hours\">\r\n                            <option value=\"0\" ");
                // The hours select has two values: "0" for calendar hours and "1" for business
                // hours. Any other stored value selects neither.
                if ((_sla["hours"].ToString() == "0")) {
                    @__w.Write("selected=\"selected\"");
                }
                @__w.Write(">Calendar hours</option>\r\n                            <option value=\"1\" ");
                if ((_sla["hours"].ToString() == "1")) {
                    @__w.Write("selected=\"selected\"");
                }
                @__w.Write(">Business hours</option>\r\n                        </select>\r\n                " +
                        "    </td>\r\n                    <td class=\"lock\">\r\n                        <div" +
                        " style=\"width: 225px;\">\r\n                            <select data-id=\"");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(_sla["slaid"]));
                @__w.Write("\" class=\"sladay1\">\r\n                                ");
                // Days range from 0 to 30. If the span is 31 days or more, or negative, no option
                // is marked selected and the browser shows 0, so saving the form unchanged would
                // post a different value.
                for (int j = 0; (j < 31); j = (j + 1)) {
                    @__w.Write("\r\n                                    <option value=\"");
                    @__w.Write(j);
                    @__w.Write("\" ");
                    if ((j == day1)) {
                        @__w.Write("selected=\"selected\"");
                    }
                    @__w.Write(">");
                    @__w.Write(j);
                    @__w.Write("</option>\r\n                                ");
                }
                @__w.Write("\r\n                            </select>\r\n                            <span" +
                        " style=\"float: left;\">days </span>\r\n                            <select data-" +
                        "id=\"");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(_sla["slaid"]));
                @__w.Write("\" class=\"slahour1\">\r\n                                ");
                // Hours range from 0 to 23, which covers TimeSpan.Hours for any non-negative span.
                for (int j = 0; (j < 24); j = (j + 1)) {
                    @__w.Write("\r\n                                    <option value=\"");
                    @__w.Write(j);
                    @__w.Write("\" ");
                    if ((j == hour1)) {
                        @__w.Write("selected=\"selected\"");
                    }
                    @__w.Write(">");
                    @__w.Write(j);
                    @__w.Write("</option>\r\n                                ");
                }
                @__w.Write("\r\n                            </select>\r\n                            <span" +
                        " style=\"float: left;\">hours </span>\r\n                            <select data" +
                        "-id=\"");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(_sla["slaid"]));
                @__w.Write("\" class=\"slaminute1\">\r\n                                ");
                // Minutes range from 0 to 59, which covers TimeSpan.Minutes for any non-negative
                // span.
                for (int j = 0; (j < 60); j = (j + 1)) {
                    @__w.Write("\r\n                                    <option value=\"");
                    @__w.Write(j);
                    @__w.Write("\" ");
                    if ((j == minute1)) {
                        @__w.Write("selected=\"selected\"");
                    }
                    @__w.Write(">");
                    @__w.Write(j);
                    @__w.Write("</option>\r\n                                ");
                }
                // A resource block separates the initial group from the resolved group. The
                // resolved selects then follow with classes sladay2, slahour2 and slaminute2,
                // carrying the same data-id.
                this.WriteUTF8ResourceString(@__w, 80782, 310, true);
                @__w.Write(System.Web.HttpUtility.HtmlEncode(_sla["slaid"]));
                @__w.Write("\" class=\"sladay2\">\r\n                                ");
                for (int j = 0; (j < 31); j = (j + 1)) {
                    @__w.Write("\r\n                                    <option value=\"");
                    @__w.Write(j);
                    @__w.Write("\" ");
                    if ((j == day2)) {
                        @__w.Write("selected=\"selected\"");
                    }
                    @__w.Write(">");
                    @__w.Write(j);
                    @__w.Write("</option>\r\n                                ");
                }
                @__w.Write("\r\n                            </select>\r\n                            <span" +
                        " style=\"float: left;\">days </span>\r\n                            <select data-" +
                        "id=\"");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(_sla["slaid"]));
                @__w.Write("\" class=\"slahour2\">\r\n                                ");
                for (int j = 0; (j < 24); j = (j + 1)) {
                    @__w.Write("\r\n                                    <option value=\"");
                    @__w.Write(j);
                    @__w.Write("\" ");
                    if ((j == hour2)) {
                        @__w.Write("selected=\"selected\"");
                    }
                    @__w.Write(">");
                    @__w.Write(j);
                    @__w.Write("</option>\r\n                                ");
                }
                @__w.Write("\r\n                            </select>\r\n                            <span" +
                        " style=\"float: left;\">hours </span>\r\n                            <select data" +
                        "-id=\"");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(_sla["slaid"]));
                @__w.Write("\" class=\"slaminute2\">\r\n                                ");
                for (int j = 0; (j < 60); j = (j + 1)) {
                    @__w.Write("\r\n                                    <option value=\"");
                    @__w.Write(j);
                    @__w.Write("\" ");
                    if ((j == minute2)) {
                        @__w.Write("selected=\"selected\"");
                    }
                    @__w.Write(">");
                    @__w.Write(j);
                    @__w.Write("</option>\r\n                                ");
                }
                @__w.Write("\r\n                            </select>\r\n                            <span" +
                        " style=\"float: left;\">minutes</span>\r\n                        </div>\r\n     " +
                        "               </td>\r\n                    <td class=\"lock\">\r\n             " +
                        "           <a href=\"#\" data-id=\"");
                // The targets button carries the SLA id in data-id, so client script can load that
                // SLA's targets.
                @__w.Write(System.Web.HttpUtility.HtmlEncode(_sla["slaid"]));
                @__w.Write("\" class=\"slatargets btn\" style=\"height: 13px; font-size: 11px; padding: 2p" +
                        "x 4px;\"><img width=\"9\" height=\"9\" src=\"");
                @__w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(@__w, 81092, 298, true);
                @__w.Write(GARTATRO.General.PathPrefix());
                @__w.Write("img/ContextMenu/arrow_down.png\" width=\"16\" height=\"16\"/></a>\r\n                " +
                        "        <a href=\"#\" class=\"up\" style=\"float: left;\"><img src=\"");
                @__w.Write(GARTATRO.General.PathPrefix());
                @__w.Write("img/ContextMenu/arrow_up.png\" width=\"16\" height=\"16\"/></a>\r\n              " +
                        "      </td>\r\n                    <td><input type=\"checkbox\" title=\"slaenable" +
                        "\" name=\"slaenable\" ");
                // The slaenable checkbox is checked when enabled parses true. A value that cannot
                // be parsed throws here and stops the page render.
                if (bool.Parse(_sla["enabled"].ToString())) {
                    @__w.Write("checked=\"checked\"");
                }
                @__w.Write("/></td>\r\n                    <td class=\"lock\" style=\"text-align: center;\">" +
                        "<a href=\"");
                @__w.Write(GARTATRO.General.PathPrefix());
                @__w.Write("configuration/HelpdeskSetup/HelpdeskSetupActions.aspx?action=deletesla\" rel=\"de" +
                        "letesla\" class=\"table-action-deletelink\"><img alt=\"\" src=\"");
                @__w.Write(GARTATRO.General.PathPrefix());
                @__w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a></td>\r\n                </" +
                        "tr>\r\n            ");
            }
            // A dummy SLA row with a deletesla link follows the data rows, whatever the row count.
            @__w.Write("\r\n\r\n                <tr class=\"dummy\">\r\n                    <td><img alt=\"\"" +
                    " src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 81390, 487, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("configuration/HelpdeskSetup/HelpdeskSetupActions.aspx?action=deletesla\" rel=\"del" +
                    "etesla\" class=\"table-action-deletelink\"><img alt=\"\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 81877, 442, true);
            // businesshours must hold DateTime values for each start and end. They are written in
            // 24-hour "HH:mm" form, so 13:05 appears as "13:05" and 08:00 as "08:00".
            @__w.Write(((DateTime)(businesshours["mon"])).ToString("HH:mm"));
            @__w.Write("\" ");
            // When monnot is true, both Monday time inputs are disabled, the "Not a workday" box
            // is checked and the error marker is hidden.
            if (bool.Parse(businesshours["monnot"].ToString())) {
                @__w.Write("disabled=\"disabled\"");
            }
            @__w.Write("/>\r\n                <span> - </span>\r\n                <input type=\"text\" id=\"" +
                    "businessmon2\" style=\"width: 90px; margin-left: 3px;\" class=\"businesstime businesst" +
                    "ime2 stylish\" value=\"");
            @__w.Write(((DateTime)(businesshours["mon2"])).ToString("HH:mm"));
            @__w.Write("\" ");
            if (bool.Parse(businesshours["monnot"].ToString())) {
                @__w.Write("disabled=\"disabled\"");
            }
            @__w.Write("/>\r\n                <label style=\"margin-top: 3px;\"><input type=\"checkbox\" id=" +
                    "\"noworkmon\" style=\"margin-top: 1px; margin-left: 5px;\" ");
            if (bool.Parse(businesshours["monnot"].ToString())) {
                @__w.Write("checked=\"checked\"");
            }
            @__w.Write("/>&nbsp;Not a workday</label>\r\n                <div style=\"position: relative; f" +
                    "loat: left;\"><span style=\"position: absolute; left: 20px; top: 0px; ");
            // errmon is visible only on a workday whose start and end have identical string forms.
            // For example, 08:00 to 08:00 on the same date shows it, while 08:00 to 17:00 hides
            // it. The comparison uses the full DateTime text, so equal times on different dates
            // also hide it.
            if ((bool.Parse(businesshours["monnot"].ToString()) 
                        || (businesshours["mon"].ToString() != businesshours["mon2"].ToString()))) {
                @__w.Write("display: none;");
            }
            @__w.Write("\" id=\"errmon\" class=\"verror\"><img alt=\"\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 82319, 294, true);
            // Tuesday through Sunday repeat the Monday pattern using keys tue to sun with the
            // "not" suffix, ids business<day>2 and nowork<day>, and error spans err<day>.
            @__w.Write(((DateTime)(businesshours["tue"])).ToString("HH:mm"));
            @__w.Write("\" ");
            if (bool.Parse(businesshours["tuenot"].ToString())) {
                @__w.Write("disabled=\"disabled\"");
            }
            @__w.Write("/>\r\n                <span> - </span>\r\n                <input type=\"text\" id=\"" +
                    "businesstue2\" style=\"width: 90px; margin-left: 3px;\" class=\"businesstime businesst" +
                    "ime2 stylish\" value=\"");
            @__w.Write(((DateTime)(businesshours["tue2"])).ToString("HH:mm"));
            @__w.Write("\" ");
            if (bool.Parse(businesshours["tuenot"].ToString())) {
                @__w.Write("disabled=\"disabled\"");
            }
            @__w.Write("/>\r\n                <label style=\"margin-top: 3px;\"><input type=\"checkbox\" id=" +
                    "\"noworktue\" style=\"margin-top: 1px; margin-left: 5px;\" ");
            if (bool.Parse(businesshours["tuenot"].ToString())) {
                @__w.Write("checked=\"checked\"");
            }
            @__w.Write("/>&nbsp;Not a workday</label>\r\n                <div style=\"position: relative; f" +
                    "loat: left;\"><span style=\"position: absolute; left: 20px; top: 0px; ");
            if ((bool.Parse(businesshours["tuenot"].ToString()) 
                        || (businesshours["tue"].ToString() != businesshours["tue2"].ToString()))) {
                @__w.Write("display: none;");
            }
            @__w.Write("\" id=\"errtue\" class=\"verror\"><img alt=\"\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 82613, 296, true);
            @__w.Write(((DateTime)(businesshours["wed"])).ToString("HH:mm"));
            @__w.Write("\" ");
            if (bool.Parse(businesshours["wednot"].ToString())) {
                @__w.Write("disabled=\"disabled\"");
            }
            @__w.Write("/>\r\n                <span> - </span>\r\n                <input type=\"text\" id=\"" +
                    "businesswed2\" style=\"width: 90px; margin-left: 3px;\" class=\"businesstime businesst" +
                    "ime2 stylish\" value=\"");
            @__w.Write(((DateTime)(businesshours["wed2"])).ToString("HH:mm"));
            @__w.Write("\" ");
            if (bool.Parse(businesshours["wednot"].ToString())) {
                @__w.Write("disabled=\"disabled\"");
            }
            @__w.Write("/>\r\n                <label style=\"margin-top: 3px;\"><input type=\"checkbox\" id=" +
                    "\"noworkwed\" style=\"margin-top: 1px; margin-left: 5px;\" ");
            if (bool.Parse(businesshours["wednot"].ToString())) {
                @__w.Write("checked=\"checked\"");
            }
            @__w.Write("/>&nbsp;Not a workday</label>\r\n                <div style=\"position: relative; f" +
                    "loat: left;\"><span style=\"position: absolute; left: 20px; top: 0px; ");
            if ((bool.Parse(businesshours["wednot"].ToString()) 
                        || (businesshours["wed"].ToString() != businesshours["wed2"].ToString()))) {
                @__w.Write("display: none;");
            }
            @__w.Write("\" id=\"errwed\" class=\"verror\"><img alt=\"\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 82909, 295, true);
            @__w.Write(((DateTime)(businesshours["thu"])).ToString("HH:mm"));
            @__w.Write("\" ");
            if (bool.Parse(businesshours["thunot"].ToString())) {
                @__w.Write("disabled=\"disabled\"");
            }
            @__w.Write("/>\r\n                <span> - </span>\r\n                <input type=\"text\" id=\"" +
                    "businessthu2\" style=\"width: 90px; margin-left: 3px;\" class=\"businesstime businesst" +
                    "ime2 stylish\" value=\"");
            @__w.Write(((DateTime)(businesshours["thu2"])).ToString("HH:mm"));
            @__w.Write("\" ");
            if (bool.Parse(businesshours["thunot"].ToString())) {
                @__w.Write("disabled=\"disabled\"");
            }
            @__w.Write("/>\r\n                <label style=\"margin-top: 3px;\"><input type=\"checkbox\" id=" +
                    "\"noworkthu\" style=\"margin-top: 1px; margin-left: 5px;\" ");
            if (bool.Parse(businesshours["thunot"].ToString())) {
                @__w.Write("checked=\"checked\"");
            }
            @__w.Write("/>&nbsp;Not a workday</label>\r\n                <div style=\"position: relative; f" +
                    "loat: left;\"><span style=\"position: absolute; left: 20px; top: 0px; ");
            if ((bool.Parse(businesshours["thunot"].ToString()) 
                        || (businesshours["thu"].ToString() != businesshours["thu2"].ToString()))) {
                @__w.Write("display: none;");
            }
            @__w.Write("\" id=\"errthu\" class=\"verror\"><img alt=\"\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 83204, 293, true);
            @__w.Write(((DateTime)(businesshours["fri"])).ToString("HH:mm"));
            @__w.Write("\" ");
            if (bool.Parse(businesshours["frinot"].ToString())) {
                @__w.Write("disabled=\"disabled\"");
            }
            @__w.Write("/>\r\n                <span> - </span>\r\n                <input type=\"text\" id=\"" +
                    "businessfri2\" style=\"width: 90px; margin-left: 3px;\" class=\"businesstime businesst" +
                    "ime2 stylish\" value=\"");
            @__w.Write(((DateTime)(businesshours["fri2"])).ToString("HH:mm"));
            @__w.Write("\" ");
            if (bool.Parse(businesshours["frinot"].ToString())) {
                @__w.Write("disabled=\"disabled\"");
            }
            @__w.Write("/>\r\n                <label style=\"margin-top: 3px;\"><input type=\"checkbox\" id=" +
                    "\"noworkfri\" style=\"margin-top: 1px; margin-left: 5px;\" ");
            if (bool.Parse(businesshours["frinot"].ToString())) {
                @__w.Write("checked=\"checked\"");
            }
            @__w.Write("/>&nbsp;Not a workday</label>\r\n                <div style=\"position: relative; f" +
                    "loat: left;\"><span style=\"position: absolute; left: 20px; top: 0px; ");
            if ((bool.Parse(businesshours["frinot"].ToString()) 
                        || (businesshours["fri"].ToString() != businesshours["fri2"].ToString()))) {
                @__w.Write("display: none;");
            }
            @__w.Write("\" id=\"errfri\" class=\"verror\"><img alt=\"\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 83497, 295, true);
            @__w.Write(((DateTime)(businesshours["sat"])).ToString("HH:mm"));
            @__w.Write("\" ");
            if (bool.Parse(businesshours["satnot"].ToString())) {
                @__w.Write("disabled=\"disabled\"");
            }
            @__w.Write("/>\r\n                <span> - </span>\r\n                <input type=\"text\" id=\"" +
                    "businesssat2\" style=\"width: 90px; margin-left: 3px;\" class=\"businesstime businesst" +
                    "ime2 stylish\" value=\"");
            @__w.Write(((DateTime)(businesshours["sat2"])).ToString("HH:mm"));
            @__w.Write("\" ");
            if (bool.Parse(businesshours["satnot"].ToString())) {
                @__w.Write("disabled=\"disabled\"");
            }
            @__w.Write("/>\r\n                <label style=\"margin-top: 3px;\"><input type=\"checkbox\" id=" +
                    "\"noworksat\" style=\"margin-top: 1px; margin-left: 5px;\" ");
            if (bool.Parse(businesshours["satnot"].ToString())) {
                @__w.Write("checked=\"checked\"");
            }
            @__w.Write("/>&nbsp;Not a workday</label>\r\n                <div style=\"position: relative; f" +
                    "loat: left;\"><span style=\"position: absolute; left: 20px; top: 0px; ");
            if ((bool.Parse(businesshours["satnot"].ToString()) 
                        || (businesshours["sat"].ToString() != businesshours["sat2"].ToString()))) {
                @__w.Write("display: none;");
            }
            @__w.Write("\" id=\"errsat\" class=\"verror\"><img alt=\"\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 83792, 293, true);
            @__w.Write(((DateTime)(businesshours["sun"])).ToString("HH:mm"));
            @__w.Write("\" ");
            if (bool.Parse(businesshours["sunnot"].ToString())) {
                @__w.Write("disabled=\"disabled\"");
            }
            @__w.Write("/>\r\n                <span> - </span>\r\n                <input type=\"text\" id=\"" +
                    "businesssun2\" style=\"width: 90px; margin-left: 3px;\" class=\"businesstime businesst" +
                    "ime2 stylish\" value=\"");
            @__w.Write(((DateTime)(businesshours["sun2"])).ToString("HH:mm"));
            @__w.Write("\" ");
            if (bool.Parse(businesshours["sunnot"].ToString())) {
                @__w.Write("disabled=\"disabled\"");
            }
            @__w.Write("/>\r\n                <label style=\"margin-top: 3px;\"><input type=\"checkbox\" id=" +
                    "\"noworksun\" style=\"margin-top: 1px; margin-left: 5px;\" ");
            if (bool.Parse(businesshours["sunnot"].ToString())) {
                @__w.Write("checked=\"checked\"");
            }
            @__w.Write("/>&nbsp;Not a workday</label>\r\n                <div style=\"position: relative; f" +
                    "loat: left;\"><span style=\"position: absolute; left: 20px; top: 0px; ");
            if ((bool.Parse(businesshours["sunnot"].ToString()) 
                        || (businesshours["sun"].ToString() != businesshours["sun2"].ToString()))) {
                @__w.Write("display: none;");
            }
            @__w.Write("\" id=\"errsun\" class=\"verror\"><img alt=\"\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 84085, 392, true);
            // The past-event cleanup value is HTML-encoded into an input whose label reads as a
            // number of days.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(DsSetup["pasteventsdeletion"]));
            @__w.Write("\" id=\"pasteventsdeletion\" name=\"pasteventsdeletion\"/> days.</label>\r\n        <" +
                    "img align=\"absbottom\" class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 84477, 279, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("configuration/HelpdeskSetup/HelpdeskSetupActions.aspx?action=addscheduletype\" r" +
                    "el=\"tblscheduletypes\" class=\"btn AddForm\" title=\"Add Schedule Type\"><img src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px;\"/>&nbsp;Add E" +
                    "vent Type</a>\r\n    <img align=\"absmiddle\" class=\"infoImageBalloon\" style=\"cursor" +
                    ": help;\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 84756, 789, true);
            // One row per event type. The row holds the name, the typeid in a cell with axis
            // typeid, a colour input, an agent-available checkbox, a default radio, a translate
            // link and a delete link.
            foreach (DataRow _dataRow in DsEventTypes.Rows) {
                @__w.Write("\r\n                <tr>\r\n                    <td><img alt=\"\" src=\"");
                @__w.Write(GARTATRO.General.PathPrefix());
                @__w.Write("images/cal.png\" width=\"16\" height=\"16\"/></td>\r\n                    <td a" +
                        "xis=\"name\">");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(_dataRow["name"]));
                @__w.Write("</td>\r\n                    <td class=\"dummy lock\" axis=\"typeid\">");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(_dataRow["typeid"]));
                @__w.Write("</td>\r\n                    <td class=\"lock\"><input type=\"text\" class=\"sc" +
                        "hedulecolor stylish\" data-id=\"");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(_dataRow["typeid"]));
                @__w.Write("\" style=\"background-color: ");
                // The same colour is written into both background-color and color of the input's
                // style.
                @__w.Write(System.Web.HttpUtility.HtmlEncode(_dataRow["color"]));
                @__w.Write("; color: ");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(_dataRow["color"]));
                @__w.Write(";\"/></td>\r\n                    <td><input title=\"agentavailable\" type=\"chec" +
                        "kbox\" ");
                // A parse failure here is swallowed, so the box is simply left unchecked. For
                // example, a database null gives "" and bool.Parse("") throws FormatException.
                try {
                    if (bool.Parse(_dataRow["agentavailable"].ToString())) {
                        @__w.Write("checked=\"checked\" ");
                    }
                }
                catch {
                }
                @__w.Write("/></td>\r\n                    <td class=\"lock\"><input name=\"setschedulety" +
                        "pedefault\" class=\"setscheduletypedefault\" rel=\"");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(_dataRow["typeid"]));
                @__w.Write("\" title=\"default\" type=\"radio\" ");
                try {
                    // All default radios share the name setscheduletypedefault, so the browser
                    // keeps at most one checked. If several rows parse true, the last one written
                    // stays checked.
                    if (bool.Parse(_dataRow["default"].ToString())) {
                        @__w.Write("checked=\"checked\"");
                    }
                }
                catch {
                }
                @__w.Write("/></td>\r\n                    <td class=\"lock\"><a href=\"#\" class=\"alterite" +
                        "mlanguages\" data-type=\"scheduletype\" data-id=\"");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(_dataRow["typeid"]));
                @__w.Write("\"><img alt=\"lang\" src=\"");
                @__w.Write(GARTATRO.General.PathPrefix());
                @__w.Write("images/translate.png\" width=\"16\" height=\"16\"/></a></td>\r\n                   " +
                        " <td class=\"lock\" style=\"text-align: center;\"><a href=\"");
                @__w.Write(GARTATRO.General.PathPrefix());
                @__w.Write("configuration/HelpdeskSetup/HelpdeskSetupActions.aspx?action=deletescheduletype" +
                        "\" rel=\"deletescheduletype\" class=\"table-action-deletelink\" ");
                // The delete link is hidden for the default event type. If default cannot be
                // parsed, the exception is swallowed and the link stays visible.
                try {
                    if (bool.Parse(_dataRow["default"].ToString())) {
                        @__w.Write("style=\"display: none;\"");
                    }
                }
                catch {
                }
                @__w.Write("><img alt=\"\" src=\"");
                @__w.Write(GARTATRO.General.PathPrefix());
                @__w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a></td>\r\n                </t" +
                        "r>\r\n            ");
            }
            // A dummy event-type row with a deletescheduletype link closes the table body. It is
            // written even when DsEventTypes is empty.
            @__w.Write("\r\n                <tr class=\"dummy\">\r\n                    <td><img alt=\"\" src" +
                    "=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 85545, 391, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("configuration/HelpdeskSetup/HelpdeskSetupActions.aspx?action=deletescheduletype\"" +
                    " rel=\"deletescheduletype\" class=\"table-action-deletelink\"><img alt=\"\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a></td>\r\n                </tr>" +
                    "\r\n        </tbody>\r\n    </table>\r\n    <br class=\"clear\" />\r\n\r\n");
        }
        
        /// <summary>
        /// Configures the page and attaches both content templates. FrameworkInitialize calls it
        /// after base initialization and before dependencies are registered.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(configuration_helpdesksetup_default_aspx @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // The title is left empty here. The visible title comes from the head content written
            // by __RenderContent1.
            @__ctrl.Title = "";
            // The master page is set before AddContentTemplate is called, so the two templates are
            // matched against Config.master's placeholders.
            @__ctrl.MasterPageFile = "~/configuration/Config.master";
            @__ctrl.ResponseEncoding = "utf-8";
            // View state and event validation are both turned off for this page, so no view-state
            // field or event-validation data is produced for it.
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            // InitializeCulture runs while the tree is built, before any render method. The time
            // pattern read during head rendering therefore reflects any culture it sets.
            this.InitializeCulture();
            // "HeadContent" and "MainContent" must match ContentPlaceHolder IDs in Config.master.
            // A name with no matching placeholder makes ASP.NET throw when the master page is
            // applied.
            this.AddContentTemplate("HeadContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent1)));
            this.AddContentTemplate("MainContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent2)));
            // Whitespace literals are kept as parsed sub-objects of the page. The master page's
            // content placeholders are what carry the rendered output.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
        }
        
        /// <summary>
        /// The order matters. The base class initializes first, the string resource pointer is set
        /// so later renders can read it, the tree is built, the file dependencies are added, and
        /// request validation is switched on.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Every WriteUTF8ResourceString call reads relative to this pointer at offset 0.
            // Rendering before this line would have no resource to read from.
            this.SetStringResourcePointer(configuration_helpdesksetup_default_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(configuration_helpdesksetup_default_aspx.@__fileDependencies);
            // ValidateInput marks the form, query string and cookie collections for validation
            // when they are next read. Suspicious input then raises HttpRequestValidationException
            // at the point of access, not here.
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns the same fixed value for every instance of this page type. The number is kept as
        /// it stands.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -1384526340;
        }
        
        /// <summary>
        /// Hands the request to the base page's processing, which runs the life cycle, including
        /// FrameworkInitialize and the render delegates set up above.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
