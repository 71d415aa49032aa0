/*
 * Serves a JavaScript file that is assembled on every request. The constructor loads a string
 * resource and a file-dependency list once per type into static fields. FrameworkInitialize points
 * the page at that resource and sets the content type, encoding and render delegate.
 * __Render__control1 then streams fixed script slices from the resource, interleaving them with
 * per-request values: GARTATRO.General.PathPrefix() before relative paths, GARTATRO.Tr.Do results
 * for fixed keys, an HTML-encoded web version, and a snippet for agents only. The emitted script
 * contains dialog helpers, icon hover handlers and two switch blocks that turn notification data
 * into one HTML line each.
 */
namespace ASP {
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class js_ralvorix_js_aspx : global::System.Web.UI.Page, global::System.Web.SessionState.IReadOnlySessionState, global::System.Web.SessionState.IRequiresSessionState, global::System.Web.IHttpHandler {
        
        /// <summary>
        /// Guards the one-time setup in the constructor. The first instance that finds it false
        /// fills the two fields below, and every later instance in the same application domain
        /// reuses them.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Opaque handle returned by ReadStringResource. FrameworkInitialize passes it to
        /// SetStringResourcePointer, and every offset/length pair given to WriteUTF8ResourceString
        /// in the render method indexes into it.
        /// </summary>
        private static object @__stringResource;
        
        /// <summary>
        /// Wrapped form of the single dependency path set in the constructor. It is built once and
        /// then added to each request in FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public @js_ralvorix_js_aspx() {
            // Runs on every construction, before the static check, so each instance reports the
            // same app-relative path that is also registered as its only file dependency.
            this.AppRelativeVirtualPath = "~/js/Ralvorix.js.aspx";
            if ((global::ASP.js_ralvorix_js_aspx.@__initialized == false)) {
                // Read once and then shared. If the resource slices are rearranged, every offset
                // in the render method has to match the new layout, because the render method
                // reads them by position.
                global::ASP.js_ralvorix_js_aspx.@__stringResource = this.ReadStringResource();
                string[] fileDependencies = new string[1];
                fileDependencies[0] = "~/js/Ralvorix.js.aspx";
                global::ASP.js_ralvorix_js_aspx.@__fileDependencies = this.GetWrappedFileDependencies(fileDependencies);
                // Set only after both shared fields are assigned, so a later instance on the same
                // thread that sees true finds both of them filled.
                global::ASP.js_ralvorix_js_aspx.@__initialized = true;
            }
            // Runs for every instance, not only the first. ScriptTimeout is in seconds, so
            // 30000000 works out to roughly 347 days (30000000 / 86400).
            this.Server.ScriptTimeout = 30000000;
        }

        /// <summary>
        /// Casts the request's profile to DefaultProfile. If the configured profile object is of
        /// another type, the cast throws InvalidCastException on access rather than returning null.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Returning false switches off automatic wiring of methods such as Page_Load, so no Page_*
        /// handlers run for this page. All output comes from the render delegate installed in
        /// __BuildControlTree.
        /// </summary>
        protected override bool SupportAutoEvents {
            get {
                return false;
            }
        }
        
        /// <summary>
        /// Same cast pattern as Profile. It throws if the running application instance is not
        /// ASP.global_asax.
        /// </summary>
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.js_ralvorix_js_aspx @__ctrl) {
            // Marks the response as a UTF-8 script rather than HTML. The response encoding must
            // stay UTF-8, because the render method writes its resource slices with
            // WriteUTF8ResourceString.
            @__ctrl.ContentType = "text/javascript";
            @__ctrl.ResponseEncoding = "utf-8";
            // The output is plain script with no form, so view state and event validation are
            // switched off. No hidden fields or validation data are produced or checked.
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            // Called while the tree is built, before rendering. Any culture it sets is therefore
            // already in place when the Tr.Do and PathPrefix calls in the render method run.
            this.InitializeCulture();
            // Replaces normal child rendering with __Render__control1. The page has no child
            // controls, so every byte of the response comes from that method.
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Writes the whole script in a strict order: resource slices and runtime strings
        /// alternate, and each write continues the JavaScript text the previous one left open. The
        /// slices are contiguous. For example, the first covers offset 270170 with length 450, and
        /// the next starts at 270620, which is 270170 + 450. The chain runs on to 377327 + 768 =
        /// 378095. Reordering, dropping or resizing any write breaks the script syntax and shifts
        /// the later offsets.
        /// </summary>
        private void @__Render__control1(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
            // Response.Expires is in minutes, so 10080 means 7 days (10080 / 1440). A browser may
            // then reuse this response, including its path prefix, Tr.Do strings and agent-only
            // snippet, for a week.
            this.Response.Expires = 10080;
            // Copies 450 bytes starting at offset 270170 of the shared string resource. The final
            // true is the ASCII-only flag, which tells the writer that this slice can be written
            // without multibyte decoding.
            WriteUTF8ResourceString(@__w, 270170, 450, true);
            // The literal written next has no leading slash ("images/expanded.png"), so any
            // separator between the prefix and the relative path must come from PathPrefix's own
            // result.
            @__w.Write(GARTATRO.General.PathPrefix());
            // Emits the end of a JavaScript expand/collapse branch. In the collapse case it hides
            // the element found by the div id and points the toggle image back at a path that
            // starts with the next prefix write. The literal ends inside an open JavaScript
            // string, which the following writes close.
            @__w.Write("images/expanded.png\";\r\n        }\r\n        else\r\n        {\r\n                var thisLevel = document.getElementById(div);\r\n                thisLevel.style.display = \"none\";\r\n\t\t\t\tthisImage.src = \"");
            @__w.Write(GARTATRO.General.PathPrefix());
            WriteUTF8ResourceString(@__w, 270620, 4453, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            WriteUTF8ResourceString(@__w, 275073, 1885, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            WriteUTF8ResourceString(@__w, 276958, 1757, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            WriteUTF8ResourceString(@__w, 278715, 404, true);
            // Tr.Do's return value is written into the script as is, with no encoding at this
            // level (unlike the version value further down, which goes through HtmlEncode).
            // Whatever it returns becomes part of the JavaScript source.
            @__w.Write(GARTATRO.Tr.Do("OK", true));
            WriteUTF8ResourceString(@__w, 279119, 4283, true);
            @__w.Write(GARTATRO.Tr.Do("OK", true));
            WriteUTF8ResourceString(@__w, 283402, 1199, true);
            @__w.Write(GARTATRO.Tr.Do("OK", true));
            WriteUTF8ResourceString(@__w, 284601, 1263, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            // Emitted script: if the caller passed no success callback, fonSuccess defaults to an
            // empty function so later calls to it do not throw. Any existing #DialogLoader is
            // removed before a new one is appended, so at most one element with that id exists at
            // a time.
            @__w.Write("images/loading.gif\' /></div>\");\r\n\r\n    if (fonSuccess == undefined) fonSuccess = function (data) { };\r\n    $(\"#DialogLoader\").remove();\r\n    $(\"body\").append(\"<div id=\'DialogLoader\' style=\'min-width: 350px;\' ><img src=\'");
            @__w.Write(GARTATRO.General.PathPrefix());
            // Emitted script: when extraParam1 is undefined, the submit button label falls back to
            // the text returned by Tr.Do("Ok", true). Otherwise the following script text picks
            // the label.
            @__w.Write("images/loading.gif\' /></div>\");\r\n   \r\n   // define name of submit button\r\n   submitBtn = (extraParam1 === undefined) ? \"");
            @__w.Write(GARTATRO.Tr.Do("Ok", true));
            WriteUTF8ResourceString(@__w, 285864, 1815, true);
            // The value for "Cancel" is placed between two resource slices, so it lands inside a
            // JavaScript string that the surrounding slices open and close.
            @__w.Write(GARTATRO.Tr.Do("Cancel", true));
            WriteUTF8ResourceString(@__w, 287679, 9417, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            // Emitted script: it asks DeploymentActions.aspx whether the package in val is a
            // shutdown package and compares the reply to the exact string "False". Any other reply
            // takes the shutdown branch, including "True", "false" in lower case, or an empty
            // body.
            @__w.Write("deployment/DeploymentActions.aspx?action=IsShutDownPackage&packageID=\'+val , function (isShutDownPackage){\r\n\t\t\tif(isShutDownPackage != \"False\") {\r\n\t\t\t\tmessage = \"<img src=\'");
            @__w.Write(GARTATRO.General.PathPrefix());
            WriteUTF8ResourceString(@__w, 297096, 4774, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            // Same loader pattern as #DialogLoader, but with the id DialogLoaderAppend. Both
            // elements can exist together, because each removal targets only its own id.
            @__w.Write("images/loading.gif\' /></div>\");\r\n\r\n\r\n    if (fonSuccess == undefined) fonSuccess = function (data) { };\r\n    $(\"#DialogLoaderAppend\").remove();\r\n    $(\"body\").append(\"<div id=\'DialogLoaderAppend\' style=\'min-width: 350px;\' ><img src=\'");
            @__w.Write(GARTATRO.General.PathPrefix());
            WriteUTF8ResourceString(@__w, 301870, 324, true);
            @__w.Write(GARTATRO.Tr.Do("OK", true));
            WriteUTF8ResourceString(@__w, 302194, 5212, true);
            @__w.Write(GARTATRO.Tr.Do("Cancel", true));
            WriteUTF8ResourceString(@__w, 307406, 10058, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            WriteUTF8ResourceString(@__w, 317464, 4403, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            WriteUTF8ResourceString(@__w, 321867, 10860, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            WriteUTF8ResourceString(@__w, 332727, 10610, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            WriteUTF8ResourceString(@__w, 343337, 849, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            WriteUTF8ResourceString(@__w, 344186, 444, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            // Emitted script: on Edge it shows a 'Plugin error' popup pointing to
            // ConfigurePlugin.aspx?br=edge. On Internet Explorer it tries to create a
            // WScript.shell ActiveX object and calls Standardpopup only when that construction
            // throws.
            @__w.Write("ConfigurePlugin.aspx?br=edge\', \'Plugin error\');\r\n    }\r\n    else if (ie)\r\n    {\r\n        try {\r\n            var shell = new ActiveXObject(\"WScript.shell\");\r\n        } catch(e) {\r\n            Standardpopup(\'");
            @__w.Write(GARTATRO.General.PathPrefix());
            WriteUTF8ResourceString(@__w, 344630, 4128, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            WriteUTF8ResourceString(@__w, 348758, 8805, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            WriteUTF8ResourceString(@__w, 357563, 324, true);
            // Emitted ternaries pick the button captions. One side of each receives the "OK" text
            // and the other the "Yes" text, based on conditions held in the surrounding slices.
            @__w.Write(GARTATRO.Tr.Do("OK", true));
            @__w.Write("\" : \"");
            @__w.Write(GARTATRO.Tr.Do("Yes", true));
            WriteUTF8ResourceString(@__w, 357887, 429, true);
            @__w.Write(GARTATRO.Tr.Do("Cancel", true));
            // Emitted script compares type with the string "3" using loose equality. A numeric 3
            // from the caller therefore also selects the "Logout" caption, and any other value
            // selects "No".
            @__w.Write("\" : (type == \"3\" ? \"");
            @__w.Write(GARTATRO.Tr.Do("Logout", true));
            @__w.Write("\" : \"");
            @__w.Write(GARTATRO.Tr.Do("No", true));
            WriteUTF8ResourceString(@__w, 358316, 1110, true);
            // The "Confirmation" text is inserted between two slices, placing it in the dialog
            // setup that the slices around it build.
            @__w.Write(GARTATRO.Tr.Do("Confirmation", true));
            WriteUTF8ResourceString(@__w, 359426, 1240, true);
            @__w.Write(GARTATRO.Tr.Do("OK", true));
            @__w.Write("\" : \"");
            @__w.Write(GARTATRO.Tr.Do("Yes", true));
            WriteUTF8ResourceString(@__w, 360666, 267, true);
            @__w.Write(GARTATRO.Tr.Do("OK", true));
            @__w.Write("\" : \"");
            @__w.Write(GARTATRO.Tr.Do("Yes", true));
            WriteUTF8ResourceString(@__w, 360933, 4089, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            // The version string follows a "?" in the stylesheet URL. When GetWebversion(false)
            // returns a different value, browsers request cleditorstyles.css under a new address
            // instead of reusing an old cached copy.
            @__w.Write("css/cleditorstyles.css?");
            // HtmlEncode runs only on this value. The Tr.Do and PathPrefix results elsewhere are
            // written without it.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.General.GetWebversion(false)));
            WriteUTF8ResourceString(@__w, 365022, 1068, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            // Emitted hover handlers for the notification bell: mouseover switches to the *_bright
            // image and mouseout back to the plain one. An 'bell_grey' substring in the current
            // src keeps the grey family, so a grey bell turns into bell_grey_bright and back into
            // bell_grey.
            @__w.Write("images/bell_grey_bright.png\');\r\n    else $(this).attr(\'src\', \'");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/bell_bright.png\');\r\n});\r\n$(document).on(\'mouseout\', \'.notifications img\', function() {\r\n    if($(this).attr(\'src\').indexOf(\'bell_grey\') > -1) $(this).attr(\'src\', \'");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/bell_grey.png\');\r\n    else $(this).attr(\'src\', \'");
            @__w.Write(GARTATRO.General.PathPrefix());
            // The same swap for the unassigned-tickets star, keyed on the 'star_grey' substring. A
            // grey star stays within star_grey/star_grey_bright, and a coloured one stays within
            // star/star_bright.
            @__w.Write("images/bell.png\');\r\n});\r\n    \r\n$(document).on(\'mouseover\', \'.unassignedtickets > img\', function() {\r\n    if($(this).attr(\'src\').indexOf(\'star_grey\') > -1) $(this).attr(\'src\', \'");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/star_grey_bright.png\');\r\n    else $(this).attr(\'src\', \'");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/star_bright.png\');\r\n});\r\n$(document).on(\'mouseout\', \'.unassignedtickets img\', function() {\r\n    if($(this).attr(\'src\').indexOf(\'star_grey\') > -1) $(this).attr(\'src\', \'");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/star_grey.png\');\r\n    else $(this).attr(\'src\', \'");
            @__w.Write(GARTATRO.General.PathPrefix());
            WriteUTF8ResourceString(@__w, 366090, 2886, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            WriteUTF8ResourceString(@__w, 368976, 499, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            WriteUTF8ResourceString(@__w, 369475, 693, true);
            // Evaluated on the server for each request. For users whose IsAgent() returns false,
            // the toolbar link below is left out of the script entirely rather than hidden in the
            // browser.
            if (GARTATRO.User.Current().IsAgent()) {
             // The markup sits in a single-quoted JavaScript string, so it uses only double quotes
             // inside. jQuery appends it to the nearest .cleditorToolbar above the textarea whose
             // id is in textareaid, creating a link with id inserttemplate.
             @__w.Write("$(\'#\' + textareaid).closest(\'.cleditorToolbar\').append(\'<span id=\"insertempla" +
                    "tespan\" style=\"float: left; padding-left: 5px; margin-top: 5px; position: relativ" +
                    "e;\"><a href=\"#\" style=\"margin-top: -4px; color: black;\" id=\"inserttemplate\">");
             @__w.Write(GARTATRO.Tr.Do("Insert template", true));
             @__w.Write("</a></span>\');");
            }
            // From here the slices and literals build a JavaScript switch on a numeric
            // notification type. Each case assigns text, and the case labels are numbers, so
            // JavaScript's strict switch matching means a string such as "2" would match none of
            // them.
            WriteUTF8ResourceString(@__w, 370168, 5700, true);
            @__w.Write(GARTATRO.Tr.Do("State changed to", true));
            // The meaning of notification.IconColor depends on the case. Here it is spliced into a
            // style attribute ahead of ' float: none;', so it must hold CSS declaration text. In
            // case 2 it is an icon file name under helpdesk/icons/. In case 4 it is a colour
            // value.
            @__w.Write(" <b class=\"ticketstate\" style=\"\' + notification.IconColor + \' float: none;\">\' + notification.ActionName + \'<\\/b>\';\r\n            break;\r\n        case 2:\r\n            text = \'");
            @__w.Write(GARTATRO.Tr.Do("Type changed to", true));
            @__w.Write(" <img alt=\"\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("helpdesk/icons/\' + notification.IconColor + \'\" align=\"absbottom\" width=\"16\" height=\"16\"\\/>&nbsp;<b>\' + notification.ActionName + \'<\\/b>\';\r\n            break;\r\n        case 3:\r\n            text = \'");
            @__w.Write(GARTATRO.Tr.Do("Priority changed to", true));
            WriteUTF8ResourceString(@__w, 375868, 260, true);
            @__w.Write(GARTATRO.Tr.Do("Team changed to", true));
            // Team changes take their colour from IconColor and their name from ActionName.
            @__w.Write(" <b style=\"color:\' + notification.IconColor + \'; font-weight: normal;\">\' + notification.ActionName + \'<\\/b>\';\r\n            break;\r\n        case 5:\r\n            text = \'<img alt=\"\" align=\"absbottom\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/user--arrow.png\" width=\"16\" height=\"16\"\\/>&nbsp;");
            @__w.Write(GARTATRO.Tr.Do("Assigned to", true));
            @__w.Write(" <b>\' + notification.ActionName + \'<\\/b>\';\r\n            break;\r\n        case 6:\r\n            text = \'<img alt=\"\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/clock.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;");
            @__w.Write(GARTATRO.Tr.Do("Deadline changed to", true));
            // The deadline case appends notification.Action unformatted, so the text shows
            // whatever string the notification carries.
            @__w.Write(" \' + notification.Action;\r\n            break;\r\n        case 7:\r\n            text = \'");
            @__w.Write(GARTATRO.Tr.Do("Asset", true));
            @__w.Write(" <img alt=\"\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            // For asset cases, IconColor names an image file directly under images/.
            @__w.Write("images/\' + notification.IconColor + \'\" align=\"absbottom\" width=\"16\" height=\"16\"\\/>&nbsp;<b>\' + notification.ActionName + \'<\\/b> ");
            @__w.Write(GARTATRO.Tr.Do("added", true));
            @__w.Write("\';\r\n            break;\r\n        case 8:\r\n            text = \'<img alt=\"\" align=\"absbottom\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/date_add.png\" width=\"16\" height=\"16\"\\/>&nbsp;");
            @__w.Write(GARTATRO.Tr.Do("Task added", true));
            // Task cases show notification.Action in bold, while case 9 shows the merged ticket
            // number from notification.Type after a '#'.
            @__w.Write(": <b>\' + notification.Action + \'<\\/b>\';\r\n            break;\r\n        case 9:\r\n            text = \'<img alt=\"\" align=\"absbottom\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/arrow-merge.png\" width=\"16\" height=\"16\"/>&nbsp;");
            @__w.Write(GARTATRO.Tr.Do("Ticket", true));
            @__w.Write("&nbsp<b>#\' + notification.Type + \'<\\/b>&nbsp;");
            @__w.Write(GARTATRO.Tr.Do("merged into this ticket", true));
            // Case 10 branches on notification.Action == '1'. With a Type of 3 it yields the flag
            // icon, the follow-up text and ": 3 " plus the "days" text. With a Type of 0 it
            // appends ": " plus the "today" text. With a negative Type nothing follows. Any other
            // Action gives the grey flag and the removal text.
            @__w.Write("\';\r\n            break;\r\n        case 10:\r\n            text = notification.Action == \'1\' ? (\'<img alt=\"\" align=\"absbottom\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/flag_\' + notification.IconColor + \'.png\" width=\"16\" height=\"16\"\\/>&nbsp;");
            @__w.Write(GARTATRO.Tr.Do("Follow up added", true));
            // The loose == and > comparisons on notification.Type let a numeric string such as "3"
            // behave like the number 3 here.
            @__w.Write("\' + (notification.Type > 0 ? (\': \' + notification.Type + \' ");
            @__w.Write(GARTATRO.Tr.Do("days", true));
            @__w.Write("\') : (notification.Type == 0 ? \': ");
            @__w.Write(GARTATRO.Tr.Do("today", true));
            @__w.Write("\' : \'\'))) : \'<img alt=\"\" align=\"absbottom\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/flag_grey.png\" height=\"16\" width=\"16\"\\/>&nbsp;");
            @__w.Write(GARTATRO.Tr.Do("Follow up removed", true));
            @__w.Write("\';\r\n            break;\r\n        case 11:\r\n            text = \'<img alt=\"\" align=\"absbottom\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/note3.png\" width=\"16\" height=\"16\"\\/> ");
            @__w.Write(GARTATRO.Tr.Do("Note added", true));
            @__w.Write("\';\r\n            break;\r\n        case 12:\r\n            text = \'<img alt=\"\" align=\"absbottom\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/note.gif\" width=\"16\" height=\"16\"\\/> ");
            @__w.Write(GARTATRO.Tr.Do("Internal note added", true));
            @__w.Write("\';\r\n            break;\r\n        case 13:\r\n            text = \'<img width=\"16\" height=\"16\" align=\"absbottom\" alt=\"\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/startnew16.png\"\\/> ");
            @__w.Write(GARTATRO.Tr.Do("Ticket created", true));
            @__w.Write("\';\r\n            break;\r\n        case 14:\r\n            text = \'");
            @__w.Write(GARTATRO.Tr.Do("Asset", true));
            @__w.Write(" <img alt=\"\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/\' + notification.IconColor + \'\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;<b>\' + notification.ActionName + \'<\\/b> ");
            @__w.Write(GARTATRO.Tr.Do("removed", true));
            @__w.Write("\';\r\n            break;\r\n        case 15:\r\n            text = \'<img alt=\"\" align=\"absbottom\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/date_delete.png\" width=\"16\" height=\"16\"/>&nbsp;");
            @__w.Write(GARTATRO.Tr.Do("Task removed", true));
            @__w.Write(": <b>\' + notification.Action + \'<\\/b>\';\r\n            break;\r\n        case 16:\r\n            text = \'");
            @__w.Write(GARTATRO.Tr.Do("Custom field", true));
            @__w.Write(" <img alt=\"\" align=\"absbottom\" width=\"16\" height=\"16\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            // Cases 16, 17 and 18 share the same icon and ActionName layout and differ only in the
            // trailing added, removed or altered text.
            @__w.Write("images/customfields.png\"\\/>&nbsp;<b>\' + notification.ActionName + \'<\\/b> ");
            @__w.Write(GARTATRO.Tr.Do("added", true));
            @__w.Write("\';\r\n            break;\r\n        case 17:\r\n            text = \'");
            @__w.Write(GARTATRO.Tr.Do("Custom field", true));
            @__w.Write(" <img alt=\"\" align=\"absbottom\" width=\"16\" height=\"16\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/customfields.png\"\\/>&nbsp;<b>\' + notification.ActionName + \'<\\/b> ");
            @__w.Write(GARTATRO.Tr.Do("removed", true));
            @__w.Write("\';\r\n            break;\r\n        case 18:\r\n            text = \'");
            @__w.Write(GARTATRO.Tr.Do("Custom field", true));
            @__w.Write(" <img alt=\"\" align=\"absbottom\" width=\"16\" height=\"16\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/customfields.png\"\\/>&nbsp;<b>\' + notification.ActionName + \'<\\/b> ");
            @__w.Write(GARTATRO.Tr.Do("altered", true));
            @__w.Write("\';\r\n            break;\r\n        case 19:\r\n            text = \'<img width=\"16\" height=\"16\" align=\"absbottom\" alt=\"\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/application--arrow.png\"\\/> ");
            @__w.Write(GARTATRO.Tr.Do("Ticket dispatching rule applied", true));
            // The dispatching rule's name is appended outside any bold tag, after a colon.
            @__w.Write(": \' + notification.ActionName;\r\n            break;\r\n        case 20:\r\n            text = \'<img width=\"16\" height=\"16\" align=\"absbottom\" alt=\"\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/layout_ignore.png\"\\/> ");
            @__w.Write(GARTATRO.Tr.Do("Ignored", true));
            @__w.Write("\';\r\n            break;\r\n        case 21:\r\n            text = \'<img width=\"16\" height=\"16\" align=\"absbottom\" alt=\"\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/layout_enabled.png\"\\/> ");
            @__w.Write(GARTATRO.Tr.Do("Undo ignore", true));
            @__w.Write("\';\r\n            break;\r\n        case 22:\r\n            text = \'<img alt=\"\" align=\"absbottom\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/note_edit.png\" width=\"16\" height=\"16\"\\/> ");
            @__w.Write(GARTATRO.Tr.Do("Note edited", true));
            @__w.Write("\';\r\n            break;\r\n        case 23:\r\n            text = \'<img alt=\"\" align=\"absbottom\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/date_edit.png\" width=\"16\" height=\"16\"\\/> ");
            @__w.Write(GARTATRO.Tr.Do("Task edited", true));
            @__w.Write("\';\r\n            break;\r\n        case 24:\r\n            text = \'<img alt=\"\" align=\"absbottom\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/user-edit.png\"\\/> ");
            @__w.Write(GARTATRO.Tr.Do("User data altered", true));
            @__w.Write("\';\r\n            break;\r\n        case 25:\r\n            text = \'<img alt=\"\" align=\"absbottom\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/groups.png\" width=\"16\" height=\"16\"\\/> ");
            @__w.Write(GARTATRO.Tr.Do("Ticket user altered", true));
            @__w.Write("\';\r\n            break;\r\n        case 26:\r\n            text = \'<img alt=\"\" align=\"absbottom\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/alarm-clock-select-remain.png\" width=\"16\" height=\"16\"\\/> ");
            @__w.Write(GARTATRO.Tr.Do("Ticket SLA changed", true));
            @__w.Write("\';\r\n            break;\r\n        case 27:\r\n            text = \'<img alt=\"\" align=\"absbottom\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/alarm-clock-select-remain.png\" width=\"16\" height=\"16\"\\/> ");
            @__w.Write(GARTATRO.Tr.Do("Ticket SLA changed", true));
            @__w.Write("\';\r\n            break;\r\n        case 28:\r\n            text = \'<img alt=\"\" align=\"absbottom\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/alarm-clock-select-remain.png\" width=\"16\" height=\"16\"\\/> ");
            @__w.Write(GARTATRO.Tr.Do("Custom SLA added", true));
            @__w.Write("\';\r\n            break;\r\n        case 29:\r\n            text += \'<img alt=\"\" align=\"absbottom\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/alarm-clock-select-remain.png\" width=\"16\" height=\"16\"\\/> ");
            @__w.Write(GARTATRO.Tr.Do("SLA removed", true));
            // Case 30 joins a note icon with the "Note added", "and" and "State changed to" texts,
            // then reuses case 1's state badge built from IconColor and ActionName.
            @__w.Write("\';\r\n            break;\r\n        case 30:\r\n            text = \'<img alt=\"\" align=\"absmiddle\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/note3.png\" width=\"16\" height=\"16\"\\/> ");
            @__w.Write(GARTATRO.Tr.Do("Note added", true));
            @__w.Write("&nbsp;");
            @__w.Write(GARTATRO.Tr.Do("and", true));
            @__w.Write("&nbsp;");
            @__w.Write(GARTATRO.Tr.Do("State changed to", true));
            // Case 31 combines the "Ticket created" and "Assigned to" fragments of cases 13 and 5
            // in one line.
            @__w.Write("&nbsp;<b class=\"ticketstate\" style=\"\' + notification.IconColor + \' float: none;\">\' + notification.ActionName + \'<\\/b>\';\r\n            break;\r\n        case 31:\r\n            text = \'<img width=\"16\" height=\"16\" align=\"absbottom\" alt=\"\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/startnew16.png\"\\/> ");
            @__w.Write(GARTATRO.Tr.Do("Ticket created", true));
            @__w.Write("&nbsp;");
            @__w.Write(GARTATRO.Tr.Do("and", true));
            @__w.Write("&nbsp;<img alt=\"\" align=\"absbottom\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/user--arrow.png\" width=\"16\" height=\"16\"\\/>&nbsp;");
            @__w.Write(GARTATRO.Tr.Do("Assigned to", true));
            // Cases 32 and 33 share one body: notification.TypeID == 32 picks the "subscribed as"
            // text, and anything else picks "ticket subscription changed to".
            @__w.Write(" <b>\' + notification.ActionName + \'<\\/b>\';\r\n            break;\r\n        case 32:\r\n        case 33:\r\n            text = \'<img alt=\"\" align=\"absbottom\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/layer--arrow.png\" width=\"16\" height=\"16\"\\/>&nbsp;<b>\' + notification.ActionName + \'<\\/b>&nbsp;\' + (notification.TypeID == 32 ? \'");
            @__w.Write(GARTATRO.Tr.Do("subscribed as", true));
            @__w.Write("\' : \'");
            @__w.Write(GARTATRO.Tr.Do("ticket subscription changed to", true));
            // The nested switch on notification.Type appends the subscriber role: 1 for secondary
            // agent, 2 for internal notes only, 3 for view only. Any other value appends nothing,
            // so the line ends after ": ".
            @__w.Write("\') + \': \';\r\n            switch (notification.Type) {\r\n                case 1:\r\n                    text += \'<img alt=\"\" align=\"absbottom\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/agent.png\" width=\"16\" height=\"16\"/>&nbsp;");
            @__w.Write(GARTATRO.Tr.Do("Secondary agent", true));
            @__w.Write("\';\r\n                    break;\r\n                case 2:\r\n                    text += \'<img alt=\"\" align=\"absbottom\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/note.gif\" width=\"16\" height=\"16\"/>&nbsp;");
            @__w.Write(GARTATRO.Tr.Do("Limited to internal notes", true));
            @__w.Write("\';\r\n                    break;\r\n                case 3:\r\n                    text += \'<img alt=\"\" align=\"absbottom\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/eye.png\" width=\"16\" height=\"16\"/>&nbsp;");
            @__w.Write(GARTATRO.Tr.Do("Can only view ticket", true));
            @__w.Write("\';\r\n            }\r\n            break;\r\n        case 34:\r\n            text = \'<img alt=\"\" align=\"absbottom\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/layer--minus.png\" width=\"16\" height=\"16\"\\/>&nbsp;<b>\' + notification.ActionName + \'<\\/b>&nbsp;ticket subscription removed\';\r\n            break;\r\n        case 35:\r\n            text = \'<img alt=\"\" align=\"absbottom\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/user--minus.png\" width=\"16\" height=\"16\"\\/>&nbsp;<b>\' + notification.ActionName + \'<\\/b>&nbsp;");
            @__w.Write(GARTATRO.Tr.Do("unassigned", true));
            @__w.Write("\';\r\n            break;\r\n        case 36:\r\n            text = \'<img alt=\"\" align=\"absbottom\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/agent_transfer.png\" width=\"16\" height=\"16\"\\/>&nbsp;");
            @__w.Write(GARTATRO.Tr.Do("Agent transfer", true));
            @__w.Write("&nbsp;(");
            @__w.Write(GARTATRO.Tr.Do("user", true));
            // In the transfer cases, ActionName is the source and IconColor holds the target name
            // shown after "to". IconColor carries a name here, not a colour.
            @__w.Write("): <b>\' + notification.ActionName + \'<\\/b>&nbsp;to&nbsp;<b>\' + notification.IconColor + \'<\\/b>\';\r\n            break;\r\n        case 37:\r\n            text = \'<img alt=\"\" align=\"absbottom\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/agent_transfer.png\" width=\"16\" height=\"16\"\\/>&nbsp;");
            @__w.Write(GARTATRO.Tr.Do("Agent transfer", true));
            @__w.Write("&nbsp;(");
            @__w.Write(GARTATRO.Tr.Do("agent", true));
            @__w.Write("): <b>\' + notification.ActionName + \'<\\/b>&nbsp;to&nbsp;<b>\' + notification.IconColor + \'<\\/b>\';\r\n            break;\r\n        case 38:\r\n            text = \'<img alt=\"\" align=\"absbottom\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/startnew16_arrow.png\" width=\"16\" height=\"16\"\\/>&nbsp;");
            @__w.Write(GARTATRO.Tr.Do("Created duplicate", true));
            @__w.Write("&nbsp;<b>#\' + notification.Action + \'<\\/b>\';\r\n            break;\r\n        case 39:\r\n            text = \'<img alt=\"\" align=\"absbottom\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/startnew16_arrow.png\" width=\"16\" height=\"16\"\\/>&nbsp;");
            @__w.Write(GARTATRO.Tr.Do("Duplicated from", true));
            @__w.Write("&nbsp;<b>#\' + notification.Action + \'<\\/b>\';\r\n            break;\r\n        case 40:\r\n            text = \'<img alt=\"\" align=\"absbottom\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            // For CC user changes, the person's name comes from IconColor, not ActionName.
            @__w.Write("images/user-delete.png\" width=\"16\" height=\"16\"\\/>&nbsp;<b>\' + notification.IconColor + \'<\\/b>&nbsp;");
            @__w.Write(GARTATRO.Tr.Do("removed as CC user", true));
            @__w.Write("\';\r\n            break;\r\n        case 41:\r\n            text = \'<img alt=\"\" align=\"absbottom\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/users--plus.png\" width=\"16\" height=\"16\"\\/>&nbsp;<b>\' + notification.IconColor + \'<\\/b>&nbsp;");
            @__w.Write(GARTATRO.Tr.Do("added as CC user", true));
            @__w.Write("\';\r\n            break;\r\n        case 42:\r\n            text = \'<img alt=\"\" align=\"absbottom\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/user_comment.png\" width=\"16\" height=\"16\"\\/>&nbsp;");
            @__w.Write(GARTATRO.Tr.Do("Set personal", true));
            @__w.Write("\';\r\n            break;\r\n        case 43:\r\n            text = \'<img alt=\"\" align=\"absbottom\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/user_comment_del.png\" width=\"16\" height=\"16\"\\/>&nbsp;");
            @__w.Write(GARTATRO.Tr.Do("Unset personal", true));
            @__w.Write("\';\r\n            break;\r\n        case 44:\r\n            text = \'<img alt=\"\" align=\"absbottom\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/date_link.png\" width=\"16\" height=\"16\"\\/>&nbsp;");
            @__w.Write(GARTATRO.Tr.Do("Task removed from ticket", true));
            @__w.Write("\';\r\n            break;\r\n        case 45:\r\n            text = \'<img alt=\"\" align=\"absbottom\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/user_transfer.png\" width=\"16\" height=\"16\"\\/>&nbsp;");
            @__w.Write(GARTATRO.Tr.Do("User transfer", true));
            // User transfer uses the same source/target layout as the agent transfer cases, with
            // ActionName followed by IconColor.
            @__w.Write(": <b>\' + notification.ActionName + \'<\\/b>&nbsp;to&nbsp;<b>\' + notification.IconColor + \'<\\/b>\';\r\n            break;\r\n        case 46:\r\n            text = \'<img alt=\"\" align=\"absbottom\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/layout_wrench.png\" width=\"16\" height=\"16\"\\/>&nbsp;");
            @__w.Write(GARTATRO.Tr.Do("Ticket subject/description edited", true));
            @__w.Write("\';\r\n            break;\r\n        case 47:\r\n            text = \'<img alt=\"\" align=\"absbottom\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/hammer.png\" width=\"16\" height=\"16\"\\/>&nbsp;");
            @__w.Write(GARTATRO.Tr.Do("Time worked of note set to", true));
            // Assigning the value as HTML to a detached textarea and reading it back as text
            // decodes HTML entities in the stored value, for example "&amp;" becomes "&". The
            // decoded text is then concatenated into the HTML string.
            @__w.Write(":&nbsp\' + $(\"<textarea/>\").html(notification.Action).text();\r\n            break;\r\n        case 48:\r\n            text = \'<img alt=\"\" align=\"absbottom\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/hammer--minus.png\" width=\"16\" height=\"16\"\\/>&nbsp;");
            @__w.Write(GARTATRO.Tr.Do("Time worked of note removed", true));
            // Case 50 mirrors case 30 but with the internal note icon and text. The rest of its
            // line continues in the slice that follows.
            @__w.Write("\';\r\n            break;\r\n        case 50:\r\n            text = \'<img alt=\"\" align=\"absmiddle\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/note.gif\" width=\"16\" height=\"16\"\\/> ");
            @__w.Write(GARTATRO.Tr.Do("Internal note added", true));
            @__w.Write("&nbsp;");
            @__w.Write(GARTATRO.Tr.Do("and", true));
            @__w.Write("&nbsp;");
            @__w.Write(GARTATRO.Tr.Do("State changed to", true));
            // This slice finishes the numeric switch and opens a second one that reads an array
            // named row. Row entries line up with the notification fields as follows: row[3] for
            // ActionName, row[4] for IconColor, row[7] for Action, row[8] for Type and row[0] for
            // TypeID. A change to one switch usually needs the matching change in the other.
            WriteUTF8ResourceString(@__w, 376128, 299, true);
            @__w.Write(GARTATRO.Tr.Do("State changed to", true));
            // The labels in this second switch are strings such as '2'. Because switch matching is
            // strict, a numeric 2 in the switched value would not match, which is the reverse of
            // the first switch.
            @__w.Write(" <b class=\"ticketstate\" style=\"\' + row[4] + \' float: none;\">\' + row[3] + \'<\\/b>\';\r\n            break;\r\n        case \'2\':\r\n            text = \'");
            @__w.Write(GARTATRO.Tr.Do("Type changed to", true));
            @__w.Write(" <img alt=\"\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("helpdesk/icons/\' + row[4] + \'\" align=\"absbottom\" width=\"16\" height=\"16\"\\/>&nbsp;<b>\' + row[3] + \'<\\/b>\';\r\n            break;\r\n        case \'3\':\r\n            text = \'");
            @__w.Write(GARTATRO.Tr.Do("Priority changed to", true));
            // Here the priority badge takes its background colour from row[4] and its label from
            // row[3], with white bold text and a rounded shadowed box.
            @__w.Write(" <b style=\"border-radius: 6px; color: #ffffff; font-weight: bold; background-color:\' + row[4] + \'; box-shadow: 2px 2px 6px #BBBBBB; padding: 2px;\">\' + row[3] + \'<\\/b>\';\r\n            break;\r\n        case \'4\':\r\n            text = \'");
            @__w.Write(GARTATRO.Tr.Do("Team changed to", true));
            @__w.Write(" <b style=\"color:\' + row[4] + \'; font-weight: normal;\">\' + row[3] + \'<\\/b>\';\r\n            break;\r\n        case \'5\':\r\n            text = \'<img alt=\"\" align=\"absbottom\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/user--arrow.png\" width=\"16\" height=\"16\"\\/>&nbsp;");
            @__w.Write(GARTATRO.Tr.Do("Assigned to", true));
            @__w.Write(" <b>\' + row[3] + \'<\\/b>\';\r\n            break;\r\n        case \'6\':\r\n            text = \'<img alt=\"\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/clock.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;");
            @__w.Write(GARTATRO.Tr.Do("Deadline changed to", true));
            @__w.Write(" \' + row[7];\r\n            break;\r\n        case \'7\':\r\n            text = \'");
            @__w.Write(GARTATRO.Tr.Do("Asset", true));
            @__w.Write(" <img alt=\"\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/\' + row[4] + \'\" align=\"absbottom\" width=\"16\" height=\"16\"\\/>&nbsp;<b>\' + row[3] + \'<\\/b> ");
            @__w.Write(GARTATRO.Tr.Do("added", true));
            @__w.Write("\';\r\n            break;\r\n        case \'8\':\r\n            text = \'<img alt=\"\" align=\"absbottom\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/date_add.png\" width=\"16\" height=\"16\"\\/>&nbsp;");
            @__w.Write(GARTATRO.Tr.Do("Task added", true));
            @__w.Write(": <b>\' + row[7] + \'<\\/b>\';\r\n            break;\r\n        case \'9\':\r\n            text = \'<img alt=\"\" align=\"absbottom\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/arrow-merge.png\" width=\"16\" height=\"16\"/>&nbsp;");
            @__w.Write(GARTATRO.Tr.Do("Ticket", true));
            @__w.Write("&nbsp<b>#\' + row[8] + \'<\\/b>&nbsp;");
            @__w.Write(GARTATRO.Tr.Do("merged into this ticket", true));
            // row[7] is compared with the string '1'. row[8] is passed through parseInt for the
            // day count, so '5' yields ": 5 " plus the "days" text, while '0' matches the separate
            // string check for "today".
            @__w.Write("\';\r\n            break;\r\n        case \'10\':\r\n            text = row[7] == \'1\' ? (\'<img alt=\"\" align=\"absbottom\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/flag_\' + row[4] + \'.png\" width=\"16\" height=\"16\"\\/>&nbsp;");
            @__w.Write(GARTATRO.Tr.Do("Follow up added", true));
            @__w.Write("\' + (parseInt(row[8]) > 0 ? (\': \' + row[8] + \' ");
            @__w.Write(GARTATRO.Tr.Do("days", true));
            @__w.Write("\') : (row[8] == \'0\' ? \': ");
            @__w.Write(GARTATRO.Tr.Do("today", true));
            @__w.Write("\' : \'\'))) : \'<img alt=\"\" align=\"absbottom\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/flag_grey.png\" height=\"16\" width=\"16\"\\/>&nbsp;");
            @__w.Write(GARTATRO.Tr.Do("Follow up removed", true));
            @__w.Write("\';\r\n            break;\r\n        case \'11\':\r\n            text = \'<img alt=\"\" align=\"absbottom\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/note3.png\" width=\"16\" height=\"16\"\\/> ");
            @__w.Write(GARTATRO.Tr.Do("Note added", true));
            @__w.Write("\';\r\n            break;\r\n        case \'12\':\r\n            text = \'<img alt=\"\" align=\"absbottom\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/note.gif\" width=\"16\" height=\"16\"\\/> ");
            @__w.Write(GARTATRO.Tr.Do("Internal note added", true));
            @__w.Write("\';\r\n            break;\r\n        case \'13\':\r\n            text = \'<img width=\"16\" height=\"16\" align=\"absbottom\" alt=\"\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/startnew16.png\"\\/> ");
            @__w.Write(GARTATRO.Tr.Do("Ticket created", true));
            @__w.Write("\';\r\n            break;\r\n        case \'14\':\r\n            text = \'");
            @__w.Write(GARTATRO.Tr.Do("Asset", true));
            @__w.Write(" <img alt=\"\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/\' + row[4] + \'\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;<b>\' + row[3] + \'<\\/b> ");
            @__w.Write(GARTATRO.Tr.Do("removed", true));
            @__w.Write("\';\r\n            break;\r\n        case \'15\':\r\n            text = \'<img alt=\"\" align=\"absbottom\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/date_delete.png\" width=\"16\" height=\"16\"/>&nbsp;");
            @__w.Write(GARTATRO.Tr.Do("Task removed", true));
            @__w.Write(": <b>\' + row[7] + \'<\\/b>\';\r\n            break;\r\n        case \'16\':\r\n            text = \'");
            @__w.Write(GARTATRO.Tr.Do("Custom field", true));
            @__w.Write(" <img alt=\"\" align=\"absbottom\" width=\"16\" height=\"16\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/customfields.png\"\\/>&nbsp;<b>\' + row[3] + \'<\\/b> ");
            @__w.Write(GARTATRO.Tr.Do("added", true));
            @__w.Write("\';\r\n            break;\r\n        case \'17\':\r\n            text = \'");
            @__w.Write(GARTATRO.Tr.Do("Custom field", true));
            @__w.Write(" <img alt=\"\" align=\"absbottom\" width=\"16\" height=\"16\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/customfields.png\"\\/>&nbsp;<b>\' + row[3] + \'<\\/b> ");
            @__w.Write(GARTATRO.Tr.Do("removed", true));
            @__w.Write("\';\r\n            break;\r\n        case \'18\':\r\n            text = \'");
            @__w.Write(GARTATRO.Tr.Do("Custom field", true));
            @__w.Write(" <img alt=\"\" align=\"absbottom\" width=\"16\" height=\"16\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/customfields.png\"\\/>&nbsp;<b>\' + row[3] + \'<\\/b> ");
            @__w.Write(GARTATRO.Tr.Do("altered", true));
            @__w.Write("\';\r\n            break;\r\n        case \'19\':\r\n            text = \'<img width=\"16\" height=\"16\" align=\"absbottom\" alt=\"\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/application--arrow.png\"\\/> ");
            @__w.Write(GARTATRO.Tr.Do("Ticket dispatching rule applied", true));
            @__w.Write(": \' + row[3];\r\n            break;\r\n        case \'20\':\r\n            text = \'<img width=\"16\" height=\"16\" align=\"absbottom\" alt=\"\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/layout_ignore.png\"\\/> ");
            @__w.Write(GARTATRO.Tr.Do("Ignored", true));
            @__w.Write("\';\r\n            break;\r\n        case \'21\':\r\n            text = \'<img width=\"16\" height=\"16\" align=\"absbottom\" alt=\"\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/layout_enabled.png\"\\/> ");
            @__w.Write(GARTATRO.Tr.Do("Undo ignore", true));
            @__w.Write("\';\r\n            break;\r\n        case \'22\':\r\n            text = \'<img alt=\"\" align=\"absbottom\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/note_edit.png\" width=\"16\" height=\"16\"\\/> ");
            @__w.Write(GARTATRO.Tr.Do("Note edited", true));
            @__w.Write("\';\r\n            break;\r\n        case \'23\':\r\n            text = \'<img alt=\"\" align=\"absbottom\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/date_edit.png\" width=\"16\" height=\"16\"\\/> ");
            @__w.Write(GARTATRO.Tr.Do("Task edited", true));
            // Unlike numeric case 23, this one appends the edited task's name when row[3] is not
            // empty. For example, a row[3] of 'Backup' adds ": <b>Backup</b>", and '' adds
            // nothing.
            @__w.Write("\' + (row[3] == \'\' ? \'\' : (\': <b>\' + row[3] + \'</b>\'));\r\n            break;\r\n        case \'24\':\r\n            text = \'<img alt=\"\" align=\"absbottom\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/user-edit.png\"\\/> ");
            @__w.Write(GARTATRO.Tr.Do("User data altered", true));
            @__w.Write("\';\r\n            break;\r\n        case \'25\':\r\n            text = \'<img alt=\"\" align=\"absbottom\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/groups.png\" width=\"16\" height=\"16\"\\/> ");
            @__w.Write(GARTATRO.Tr.Do("Ticket user altered", true));
            @__w.Write("\';\r\n            break;\r\n        case \'26\':\r\n            text = \'<img alt=\"\" align=\"absbottom\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/alarm-clock-select-remain.png\" width=\"16\" height=\"16\"\\/> ");
            @__w.Write(GARTATRO.Tr.Do("Ticket SLA changed", true));
            @__w.Write("\';\r\n            break;\r\n        case \'27\':\r\n            text = \'<img alt=\"\" align=\"absbottom\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/alarm-clock-select-remain.png\" width=\"16\" height=\"16\"\\/> ");
            @__w.Write(GARTATRO.Tr.Do("Ticket SLA changed", true));
            @__w.Write("\';\r\n            break;\r\n        case \'28\':\r\n            text = \'<img alt=\"\" align=\"absbottom\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/alarm-clock-select-remain.png\" width=\"16\" height=\"16\"\\/> ");
            @__w.Write(GARTATRO.Tr.Do("Custom SLA added", true));
            @__w.Write("\';\r\n            break;\r\n        case \'29\':\r\n            text += \'<img alt=\"\" align=\"absbottom\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/alarm-clock-select-remain.png\" width=\"16\" height=\"16\"\\/> ");
            @__w.Write(GARTATRO.Tr.Do("SLA removed", true));
            @__w.Write("\';\r\n            break;\r\n        case \'30\':\r\n            text = \'<img alt=\"\" align=\"absmiddle\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/note3.png\" width=\"16\" height=\"16\"\\/> ");
            @__w.Write(GARTATRO.Tr.Do("Note added", true));
            @__w.Write("&nbsp;");
            @__w.Write(GARTATRO.Tr.Do("and", true));
            @__w.Write("&nbsp;");
            @__w.Write(GARTATRO.Tr.Do("State changed to", true));
            @__w.Write("&nbsp;<b class=\"ticketstate\" style=\"\' + row[4] + \' float: none;\">\' + row[3] + \'<\\/b>\';\r\n            break;\r\n        case \'31\':\r\n            text = \'<img width=\"16\" height=\"16\" align=\"absbottom\" alt=\"\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/startnew16.png\"\\/> ");
            @__w.Write(GARTATRO.Tr.Do("Ticket created", true));
            @__w.Write("&nbsp;");
            @__w.Write(GARTATRO.Tr.Do("and", true));
            @__w.Write("&nbsp;<img alt=\"\" align=\"absbottom\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/user--arrow.png\" width=\"16\" height=\"16\"\\/>&nbsp;");
            @__w.Write(GARTATRO.Tr.Do("Assigned to", true));
            @__w.Write(" <b>\' + row[3] + \'<\\/b>\';\r\n            break;\r\n        case \'32\':\r\n        case \'33\':\r\n            text = \'<img alt=\"\" align=\"absbottom\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            // row[0] holds the type code as a string, so it is compared with '32', not 32.
            @__w.Write("images/layer--arrow.png\" width=\"16\" height=\"16\"\\/>&nbsp;<b>\' + row[3] + \'<\\/b>&nbsp;\' + (row[0] == \'32\' ? \'");
            @__w.Write(GARTATRO.Tr.Do("subscribed as", true));
            @__w.Write("\' : \'");
            @__w.Write(GARTATRO.Tr.Do("ticket subscription changed to", true));
            // The nested role switch uses string labels, so row[8] must be '1', '2' or '3' as
            // text. Any other value leaves the line ending after ": ".
            @__w.Write("\') + \': \';\r\n            switch (row[8]) {\r\n                case \'1\':\r\n                    text += \'<img alt=\"\" align=\"absbottom\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/agent.png\" width=\"16\" height=\"16\"/>&nbsp;");
            @__w.Write(GARTATRO.Tr.Do("Secondary agent", true));
            @__w.Write("\';\r\n                    break;\r\n                case \'2\':\r\n                    text += \'<img alt=\"\" align=\"absbottom\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/note.gif\" width=\"16\" height=\"16\"/>&nbsp;");
            @__w.Write(GARTATRO.Tr.Do("Limited to internal notes", true));
            @__w.Write("\';\r\n                    break;\r\n                case \'3\':\r\n                    text += \'<img alt=\"\" align=\"absbottom\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/eye.png\" width=\"16\" height=\"16\"/>&nbsp;");
            @__w.Write(GARTATRO.Tr.Do("Can only view ticket", true));
            @__w.Write("\';\r\n            }\r\n            break;\r\n        case \'34\':\r\n            text = \'<img alt=\"\" align=\"absbottom\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/layer--minus.png\" width=\"16\" height=\"16\"\\/>&nbsp;<b>\' + row[3] + \'<\\/b>&nbsp;ticket subscription removed\';\r\n            break;\r\n        case \'35\':\r\n            text = \'<img alt=\"\" align=\"absbottom\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/user--minus.png\" width=\"16\" height=\"16\"\\/>&nbsp;<b>\' + row[3] + \'<\\/b>&nbsp;");
            @__w.Write(GARTATRO.Tr.Do("unassigned", true));
            @__w.Write("\';\r\n            break;\r\n        case \'36\':\r\n            text = \'<img alt=\"\" align=\"absbottom\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/agent_transfer.png\" width=\"16\" height=\"16\"\\/>&nbsp;");
            @__w.Write(GARTATRO.Tr.Do("Agent transfer", true));
            @__w.Write("&nbsp;(");
            @__w.Write(GARTATRO.Tr.Do("user", true));
            @__w.Write("): <b>\' + row[3] + \'<\\/b>&nbsp;to&nbsp;<b>\' + row[4] + \'<\\/b>\';\r\n            break;\r\n        case \'37\':\r\n            text = \'<img alt=\"\" align=\"absbottom\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/agent_transfer.png\" width=\"16\" height=\"16\"\\/>&nbsp;");
            @__w.Write(GARTATRO.Tr.Do("Agent transfer", true));
            @__w.Write("&nbsp;(");
            @__w.Write(GARTATRO.Tr.Do("agent", true));
            @__w.Write("): <b>\' + row[3] + \'<\\/b>&nbsp;to&nbsp;<b>\' + row[4] + \'<\\/b>\';\r\n            break;\r\n        case \'38\':\r\n            text = \'<img alt=\"\" align=\"absbottom\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/startnew16_arrow.png\" width=\"16\" height=\"16\"\\/>&nbsp;");
            @__w.Write(GARTATRO.Tr.Do("Created duplicate", true));
            @__w.Write("&nbsp;<b>#\' + row[7] + \'<\\/b>\';\r\n            break;\r\n        case \'39\':\r\n            text = \'<img alt=\"\" align=\"absbottom\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/startnew16_arrow.png\" width=\"16\" height=\"16\"\\/>&nbsp;");
            @__w.Write(GARTATRO.Tr.Do("Duplicated from", true));
            @__w.Write("&nbsp;<b>#\' + row[7] + \'<\\/b>\';\r\n            break;\r\n        case \'40\':\r\n            text = \'<img alt=\"\" align=\"absbottom\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/user-delete.png\" width=\"16\" height=\"16\"\\/>&nbsp;<b>\' + row[4] + \'<\\/b>&nbsp;");
            @__w.Write(GARTATRO.Tr.Do("removed as CC user", true));
            @__w.Write("\';\r\n            break;\r\n        case \'41\':\r\n            text = \'<img alt=\"\" align=\"absbottom\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/users--plus.png\" width=\"16\" height=\"16\"\\/>&nbsp;<b>\' + row[4] + \'<\\/b>&nbsp;");
            @__w.Write(GARTATRO.Tr.Do("added as CC user", true));
            @__w.Write("\';\r\n            break;\r\n        case \'42\':\r\n            text = \'<img alt=\"\" align=\"absbottom\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/user_comment.png\" width=\"16\" height=\"16\"\\/>&nbsp;");
            @__w.Write(GARTATRO.Tr.Do("Set personal", true));
            @__w.Write("\';\r\n            break;\r\n        case \'43\':\r\n            text = \'<img alt=\"\" align=\"absbottom\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/user_comment_del.png\" width=\"16\" height=\"16\"\\/>&nbsp;");
            @__w.Write(GARTATRO.Tr.Do("Unset personal", true));
            @__w.Write("\';\r\n            break;\r\n        case \'44\':\r\n            text = \'<img alt=\"\" align=\"absbottom\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/date_link.png\" width=\"16\" height=\"16\"\\/>&nbsp;");
            @__w.Write(GARTATRO.Tr.Do("Task removed from ticket", true));
            @__w.Write("\';\r\n            break;\r\n        case \'45\':\r\n            text = \'<img alt=\"\" align=\"absbottom\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/user_transfer.png\" width=\"16\" height=\"16\"\\/>&nbsp;");
            @__w.Write(GARTATRO.Tr.Do("User transfer", true));
            @__w.Write(": <b>\' + row[3] + \'<\\/b>&nbsp;to&nbsp;<b>\' + row[4] + \'<\\/b>\';\r\n            break;\r\n        case \'46\':\r\n            text = \'<img alt=\"\" align=\"absbottom\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/layout_wrench.png\" width=\"16\" height=\"16\"\\/>&nbsp;");
            @__w.Write(GARTATRO.Tr.Do("Ticket subject/description edited", new string [0]));
            @__w.Write("\';\r\n            break;\r\n        case \'47\':\r\n            text = \'<img alt=\"\" align=\"absbottom\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/hammer.png\" width=\"16\" height=\"16\"\\/>&nbsp;");
            @__w.Write(GARTATRO.Tr.Do("Time worked of note set to", true));
            // Same textarea decode step as in case 47 of the numeric switch, applied to row[7].
            @__w.Write(":&nbsp\' + $(\"<textarea/>\").html(row[7]).text();\r\n            break;\r\n        case \'48\':\r\n            text = \'<img alt=\"\" align=\"absbottom\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/hammer--minus.png\" width=\"16\" height=\"16\"\\/>&nbsp;");
            @__w.Write(GARTATRO.Tr.Do("Time worked of note removed", true));
            @__w.Write("\';\r\n            break;\r\n        case \'49\':\r\n            text = \'<img alt=\"\" align=\"absbottom\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/attachment_delete.png\" width=\"16\" height=\"16\"\\/>&nbsp;");
            @__w.Write(GARTATRO.Tr.Do("Attachment removed", true));
            // Case '49' appends the removed attachment's text from row[7] directly after the
            // colon, with no decode step.
            @__w.Write(":&nbsp\' + row[7];\r\n            break;\r\n        case \'50\':\r\n            text = \'<img alt=\"\" align=\"absmiddle\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/note.gif\" width=\"16\" height=\"16\"\\/> ");
            @__w.Write(GARTATRO.Tr.Do("Internal note added", true));
            @__w.Write("&nbsp;");
            @__w.Write(GARTATRO.Tr.Do("and", true));
            @__w.Write("&nbsp;");
            @__w.Write(GARTATRO.Tr.Do("State changed to", true));
            // The last two slices end at offset 378095 (377327 + 768). They complete case '50' and
            // the rest of the script, with one more path prefix written between them.
            WriteUTF8ResourceString(@__w, 376427, 900, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            WriteUTF8ResourceString(@__w, 377327, 768, true);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // The offsets written during rendering are relative to this pointer, which is passed
            // with a starting offset of 0.
            this.SetStringResourcePointer(@__stringResource, 0);
            @__BuildControlTree(this);
            this.AddWrappedFileDependencies(@__fileDependencies);
            // Switches on request validation for the request collections, so later reads of form,
            // query string or cookie values that look like markup raise an
            // HttpRequestValidationException.
            this.Request.ValidateInput();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -525791398;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
