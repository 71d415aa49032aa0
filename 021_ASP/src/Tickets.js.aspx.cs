/*
 * Serves the helpdesk ticket list's JavaScript through a page that writes script text instead of
 * HTML. The constructor reads the shared string resource and this page's file dependency once and
 * keeps them in static fields. FrameworkInitialize points each instance at that resource and
 * installs __Render__control1 as the render delegate, which then writes the whole script top to
 * bottom. It interleaves slices of the resource with values computed per request: PathPrefix and
 * Tr.Do results, the current user's date format and agent status, and the request values "aa",
 * "agent", "editonfig", "assignself" and "otheragentstates". The same URL can therefore yield
 * different scripts for different requests or users.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.Profile;

namespace ASP {
    /// <summary>
    /// A Page that also implements IReadOnlySessionState, so session values can be read during the
    /// request but not stored back. Every response is script text, with its layout chosen by
    /// request values read inside the render method.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class js_tickets_js_aspx : global::System.Web.UI.Page, global::System.Web.SessionState.IReadOnlySessionState, global::System.Web.SessionState.IRequiresSessionState, global::System.Web.IHttpHandler {
        
        /// <summary>
        /// Static and shared by every instance. It is false only until the first constructor call
        /// finishes the loading block, so the resource read and dependency wrapping happen once per
        /// application domain, not per request.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the page's string resource, read once in the constructor. FrameworkInitialize
        /// hands it to each instance, and every WriteUTF8ResourceString call in the render method
        /// copies a byte range out of it.
        /// </summary>
        private static object @__stringResource;
        
        /// <summary>
        /// Holds the wrapped file dependency on this page's own path, built once. It is added to
        /// every instance in FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// Each instance records its app-relative path. Only an instance that finds __initialized
        /// false fills the static fields; later instances skip that block and reuse the stored
        /// values.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public js_tickets_js_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/js/Tickets.js.aspx";
            if ((global::ASP.js_tickets_js_aspx.@__initialized == false)) {
                global::ASP.js_tickets_js_aspx.@__stringResource = this.ReadStringResource();
                // The dependency list has exactly one entry, this page's own virtual path, so each
                // response carries a dependency on the page file.
                dependencies = new string[1];
                dependencies[0] = "~/js/Tickets.js.aspx";
                global::ASP.js_tickets_js_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // This is set only after both static fields are assigned, so an instance that
                // later sees true on the same thread finds them filled.
                global::ASP.js_tickets_js_aspx.@__initialized = true;
            }
            // ScriptTimeout is measured in seconds, so 30000000 seconds is roughly 347 days. It is
            // assigned on every construction, not only in the one-time block.
            this.Server.ScriptTimeout = 30000000;
        }
        
        /// <summary>
        /// Casts Context.Profile to DefaultProfile. A configured profile of another type makes this
        /// getter throw InvalidCastException; a null profile comes back as null.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Returning false stops the page from binding methods such as Page_Load by name. All
        /// output therefore comes from the render delegate installed in __BuildControlTree.
        /// </summary>
        protected override bool SupportAutoEvents {
            get {
                return false;
            }
        }
        
        /// <summary>
        /// Casts the running application object to global_asax; if the application object is of
        /// another type, this throws InvalidCastException.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Sets the response up as UTF-8 text/javascript and turns off view state and event
        /// validation, since the output is a script with no form fields. It then runs
        /// InitializeCulture and replaces child-control rendering with __Render__control1.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.js_tickets_js_aspx @__ctrl) {
            @__ctrl.ContentType = "text/javascript";
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            // This runs before the render delegate is attached and long before rendering, so any
            // culture it sets is already in force while the script text is written.
            this.InitializeCulture();
            // With this delegate in place, rendering the page calls __Render__control1 with the
            // response writer instead of rendering child controls.
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Writes the script in one pass. Each WriteUTF8ResourceString(writer, offset, length,
        /// true) copies length bytes starting at offset from the stored resource, and consecutive
        /// slices are contiguous. For example, the first copies 1438 bytes from 557838, and the
        /// next begins at 557838 + 1438 = 559276. Slices inside an if therefore still occupy their
        /// place in the resource even when they are skipped; 561619 + 542 = 562161 is where the
        /// slice after the "aa" branch begins.
        /// </summary>
        private void @__Render__control1(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
            // Response.Expires is in minutes, and 10080 = 7 × 24 × 60, so browsers and proxies may
            // reuse this script for up to a week.
            Response.Expires = 10080;
            this.WriteUTF8ResourceString(@__w, 557838, 1438, true);
            // PathPrefix output is written directly before each relative path, so every URL in the
            // script is that prefix followed by a path such as helpdesk/Ticket.aspx. A prefix of
            // "/hd/" would give "/hd/helpdesk/Ticket.aspx?tid=" plus the row's data-id.
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 559276, 2056, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            // Ends the row handler that opens a ticket by its data-id and starts the .selfassign
            // click handler. That handler's first $.post URL is completed by the next two writes.
            @__w.Write("helpdesk/Ticket.aspx?tid=\' + $(this).data(\'id\');\r\n});\r\n\r\n// assign ticket to oneself" +
                    "\r\n$(document).on(\'click\', \'.selfassign\', function (e) {\r\n    e.preventDefault();\r\n" +
                    "    var element = $(this);\r\n    $.post(\'");
            @__w.Write(GARTATRO.General.PathPrefix());
            // The checkticketagent reply is parsed as JSON. When AddedRows has rows, the first
            // cell of the first row starts the confirm message; with no rows, msg stays an empty
            // string and the dialog still opens.
            @__w.Write("helpdesk/HelpdeskActions.aspx?action=checkticketagent&id=\' + element.attr(\'data-id" +
                    "\'), function (data) {\r\n        data = JSON.parse(data);\r\n        var msg = \'\';\r\n" +
                    "        if (data.AddedRows.length > 0) msg = data.AddedRows[0][0] + \' ");
            // The message is assembled in order: the name from the reply, this phrase, ". ", the
            // second phrase, and a closing "?".
            @__w.Write(GARTATRO.Tr.Do("is already assigned to this ticket", true, new object[0]));
            @__w.Write(". ");
            @__w.Write(GARTATRO.Tr.Do("Assign yourself instead", true, new object[0]));
            // Only a confirmed dialog posts assignone. Its success callback clears the row's
            // updatedticket class two parents up and appends the assigned-to marker beside the
            // button.
            @__w.Write("?\';\r\n        CustomConfirmdialog(msg, function(data) {\r\n            if (data) {\r\n " +
                    "               $.post(\'");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("helpdesk/HelpdeskActions.aspx?action=assignone&id=\' + element.attr(\'data-id\'), fun" +
                    "ction() {\r\n                    element.parent().parent().removeClass(\'updatedtic" +
                    "ket\');\r\n                    element.parent().append(\'<b>");
            @__w.Write(GARTATRO.Tr.Do("Assigned to", true, new object[0]));
            @__w.Write("<\\/b> <span>");
            @__w.Write(GARTATRO.Tr.Do("me", true, new object[0]));
            this.WriteUTF8ResourceString(@__w, 561332, 287, true);
            // The request indexer looks in the query string, form, cookies and server variables.
            // Only the exact value "1" takes this branch; a missing value or any other text falls
            // to the else branch.
            if ((Request["aa"] == "1")) {
                this.WriteUTF8ResourceString(@__w, 561619, 542, true);
            }
            else {
                // The assignone callback takes no parameter, so data here is still the parsed
                // checkticketagent reply from the outer handler. Its first cell is prepended in
                // bold next to the button.
                @__w.Write("\r\n                    element.parent().prepend(\'<b>\' + data.AddedRows[0][0] + " +
                        "\'<\\/b>\');\r\n                ");
            }
            this.WriteUTF8ResourceString(@__w, 562161, 1814, true);
            // "agent" equal to "1" selects the agent row layout. It reads fixed positions of the
            // browser-side val array: val[0] ticket number, val[12] and val[13] state text and
            // style, val[25] type colour, and val[6] and val[7] type name and icon. Any other
            // value writes the shorter layout in the else branch.
            if ((Request["agent"] == "1")) {
                this.WriteUTF8ResourceString(@__w, 563975, 269, true);
                @__w.Write(GARTATRO.Tr.Do("Priority", true, new object[0]));
                this.WriteUTF8ResourceString(@__w, 564244, 962, true);
                @__w.Write(GARTATRO.Tr.Do("Ticket state", true, new object[0]));
                // The state label takes its inline style from val[13] and its text from val[12];
                // the ticket number val[0] is shown after a "#".
                @__w.Write("\" class=\"ticketstate\" style=\"\' + val[13] + \'\">\' + val[12] + \'<\\/span><span cla" +
                        "ss=\"ticknr\">#\' + val[0] +\'<\\/span><a href=\"");
                @__w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(@__w, 565206, 331, true);
                @__w.Write(GARTATRO.Tr.Do("Ticket type", true, new object[0]));
                @__w.Write("\" class=\"tickettype\" style=\"color: \' + val[25] + \'; font-weight: bold; paddi" +
                        "ng-bottom:2px;\"><img alt=\"\" align=\"absbottom\" src=\"");
                @__w.Write(GARTATRO.General.PathPrefix());
                @__w.Write("helpdesk/icons/\' + val[7] + \'\" width=\"16\" height=\"16\"/>&nbsp;<span class=\"firsts" +
                        "pan\" style=\"\">\' + val[6] + \'</span></div>\';\r\n        row += \'<div title=\"");
                @__w.Write(GARTATRO.Tr.Do("Agent team", true, new object[0]));
                // The team line gets an 11px top margin unless val[55] is '1', takes its colour
                // from val[37], and is hidden when the team name val[36] is empty. For example,
                // val[55] = '1' with val[36] = '' yields "color: …; display: none;".
                @__w.Write("\" class=\"ticketteamname\" style=\"\' + (val[55] != \'1\' ? \'margin-top: 11px; \' :" +
                        " \'\') + \'color: \' + val[37] + \'; \' + (val[36] == \'\' ? \'display: none;\' : \'\') +" +
                        " \'\"><img alt=\"\" src=\"");
                @__w.Write(GARTATRO.General.PathPrefix());
                // When val[55] is '1', a personal marker block is added after the team line.
                @__w.Write("images/group.png\" width=\"16\" height=\"16\" align=\"absbottom\"\\/>&nbsp;\' + val[" +
                        "36] + \'<\\/div>\';\r\n        if(val[55] == \'1\') row += \'<div class=\"tickispers" +
                        "onal\" style=\"margin-top: 3px;\"><img alt=\"\" src=\"");
                @__w.Write(GARTATRO.General.PathPrefix());
                @__w.Write("images/imessage-16.png\" align=\"absbottom\"/>&nbsp;<b style=\"color: #aa0000;\">");
                @__w.Write(GARTATRO.Tr.Do("personal", true, new object[0]));
                @__w.Write("</b></div>\';\r\n        row += \'<\\/td>\';\r\n        row += \'<td class=\"ticketassignmen" +
                        "t\"><p title=\"");
                @__w.Write(GARTATRO.Tr.Do("Created", true, new object[0]));
                @__w.Write("\" style=\"margin-bottom: 2px;padding-top:2px;\"><img align=\"absbottom\" width=\"16" +
                        "\" height=\"16\" src=\"");
                @__w.Write(GARTATRO.General.PathPrefix());
                // The creator icon falls back to blank.png when val[35] is empty, with val[34] as
                // its alt text. val[38] and val[39] are shown as date and time with an "@" between
                // them.
                @__w.Write("helpdesk/icons/\' + (val[35] == \'\' ? \'blank.png\' : val[35]) + \'\" alt=\"\' + val[34] +" +
                        " \'\"\\/>&nbsp;<span>\' + val[38] + \'<\\/span>&nbsp;<span style=\"font-size: 10px;\">@<\\/" +
                        "span><span>\' + val[39] + \'<\\/span>&nbsp;\';\r\n        ");
                // With "aa" equal to "1", the creator becomes a link. It goes to user.aspx with
                // username val[28] and domain val[29] when both are set and the pair is not ("..",
                // "Unauthenticated"); otherwise it goes to hduser.aspx by val[14]. Without "aa", a
                // clickable span carrying the same hdu id is written instead.
                if ((Request["aa"] == "1")) {
                    @__w.Write("\r\n            if(val[29] != \'\' && val[28] != \'\' && !(val[29] == \"..\" && val[28] == \"" +
                            "Unauthenticated\")) {\r\n                row += \'<a class=\"popup clientname" +
                            "\" rel=\"u||\' + val[29] + \'||\' + val[28] + \'\" href=\"");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("user.aspx?username=\' + val[28] + \'&userdomain=\' + val[29] + \'\">\' + subdivdec3 + \'<\\/" +
                            "a>\';\r\n            } else {\r\n                row += \'<a href=\"");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("hduser.aspx?uid=\' + val[14] + \'\" class=\"popup clientname\" rel=\"hdu||\' + val[14] + " +
                            "\'\">\' + subdivdec3 + \'<\\/a>\';\r\n            }\r\n        ");
                }
                else {
                    @__w.Write("\r\n            row += \'<span style=\"font-weight: bold; cursor: pointer; white-space: nowr" +
                            "ap;\" class=\"popup clientname\" rel=\"hdu||\' + val[14] + \'\" href=\"#\">\' + subdivdec3 + " +
                            "\'<\\/span>\';\r\n        ");
                }
                // The last-updated block is added only when both val[2] and val[40] are non-empty.
                // The icon title depends on val[47] being strictly '1'.
                @__w.Write("\r\n        row += \'<\\/p>\';\r\n        if(val[2] != \'\' && val[40] != \'\') {\r\n        " +
                        "    row += \'<div style=\"padding-left: 3px;\"title=\"");
                @__w.Write(GARTATRO.Tr.Do("Last updated", true, new object[0]));
                @__w.Write("\"><img alt=\"\" title=\"\' + (val[47] === \'1\' ? \'");
                @__w.Write(GARTATRO.Tr.Do("resolved", true, new object[0]));
                @__w.Write("\' : \'");
                @__w.Write(GARTATRO.Tr.Do("not resolved", true, new object[0]));
                @__w.Write("\') + \'\" src=\"");
                @__w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(@__w, 565537, 256, true);
                // The same "aa" switch applies to the updater: a user.aspx link built from val[41]
                // and val[42] under the same ("..", "Unauthenticated") exclusion, otherwise
                // hduser.aspx by val[49]. Without "aa", a span is written.
                if ((Request["aa"] == "1")) {
                    @__w.Write(" \r\n                    if(val[42] != \'\' && val[41] != \'\' && !(val[42] == \"..\" && val[41]" +
                            " == \'Unauthenticated\')) {\r\n                        row += \'<a class=\"pop" +
                            "up clientname\" rel=\"u||\' + val[42] + \'||\' + val[41] + \'\" href=\"");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("user.aspx?username=\' + val[41] + \'&userdomain=\' + val[42] + \'\">\' + val[40] + \'<\\" +
                            "/a>\';\r\n                    } else {\r\n                        row += \'<a h" +
                            "ref=\"");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("hduser.aspx?uid=\' + val[49] + \'\" class=\"popup clientname nofollowlink\" rel=\"hdu||\' +" +
                            " val[49] + \'\">\' + val[40] + \'<\\/a>\';\r\n                    }    \r\n          " +
                            "      ");
                }
                else {
                    @__w.Write("\r\n                    row += \'<span class=\"popup\" href=\"#\" rel=\"hdu||\' + val[49] +" +
                            " \'\" style=\"font-weight: bold; cursor: pointer; white-space: nowrap;\">\' + val[40" +
                            "] + \'</span>\';\r\n                ");
                }
                // The browser evaluates this test, so the Pick up button appears only when val[20]
                // is empty and the embedded assignself text equals '1'.
                @__w.Write("\r\n            row += \'<\\/div>\';\r\n        }\r\n\t\tif (val[20] == \'\' && \'");
                // JavaScriptStringEncode escapes quotes, backslashes and control characters, so
                // the request value stays inside the single-quoted literal. A missing value
                // encodes to an empty string, and the '1' comparison fails.
                @__w.Write(System.Web.HttpUtility.JavaScriptStringEncode(Request["assignself"]));
                @__w.Write("\' == \'1\') {\r\n\t\t\trow += \'<a title=\"");
                @__w.Write(GARTATRO.Tr.Do("Agent", true, new object[0]));
                @__w.Write("\" href=\"#\" class=\"selfassign btn\" data-id=\"\' + val[0] + \'\"><img align=\"absbottom" +
                        "\" alt=\"\" src=\"");
                @__w.Write(GARTATRO.General.PathPrefix());
                @__w.Write("images/user--arrow.png\" width=\"16\" height=\"16\"\\/>&nbsp;");
                @__w.Write(GARTATRO.Tr.Do("Pick up", true, new object[0]));
                // When the current agent id cagentid matches val[19], the row shows "Assigned to
                // me" in bold instead of the agent icon and name.
                @__w.Write("<\\/a>\';\r\n        }else if (cagentid == val[19]) {\r\n\t\t\trow += \'<b title=\"");
                @__w.Write(GARTATRO.Tr.Do("Agent", true, new object[0]));
                @__w.Write("\">");
                @__w.Write(GARTATRO.Tr.Do("Assigned to me", true, new object[0]));
                @__w.Write("<\\/b>\';\r\n\t\t} else {\r\n\t\t\trow += \'<img title=\"");
                @__w.Write(GARTATRO.Tr.Do("Agent", true, new object[0]));
                @__w.Write("\" alt=\"\" src=\"");
                @__w.Write(GARTATRO.General.PathPrefix());
                // The agent icon file name comes from val[58] under images/.
                @__w.Write("images/\' + val[58] + \'\" width=\"16\" height=\"16\" align=\"absbottom\"/>&nbsp;\';\r\n\t\t\t");
                // With "aa" equal to "1", the agent name links to user.aspx using val[30] as
                // username and val[31] as domain; otherwise a span is written whose hdu id comes
                // from val[49].
                if ((Request["aa"] == "1")) {
                    @__w.Write("\r\n\t\t\t    row += \'<a title=\"");
                    @__w.Write(GARTATRO.Tr.Do("Agent", true, new object[0]));
                    @__w.Write("\" class=\"popup agentname\" rel=\"u||\' + val[31] + \'||\' + val[30] + \'\" href=\"");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("user.aspx?username=\' + val[30] + \'&userdomain=\' + val[31] + \'\" >\' + subdivdec5 " +
                            "+ \'</a>\';\r\n\t\t\t");
                }
                else {
                    @__w.Write("\r\n\t\t\t    row += \'<span class=\"popup\" href=\"#\" rel=\"hdu||\' + val[49] +" +
                            " \'\" style=\"font-weight: bold; cursor: pointer; white-space: nowrap;\">\' + subdivd" +
                            "ec5 + \'</span>\';\r\n\t\t\t");
                }
                this.WriteUTF8ResourceString(@__w, 565793, 1130, true);
                @__w.Write(GARTATRO.General.PathPrefix());
                // The follow-up flag image is flag_ plus val[52] plus .png. Unless val[52] is
                // 'blue', a due text follows: val[51] '0' gives ': today', and val[51] '3' gives
                // ': 3 days'.
                @__w.Write("images/flag_\' + val[52] + \'.png\" alt=\"\" width=\"16\" height=\"16\"/>&nbsp;");
                @__w.Write(GARTATRO.Tr.Do("Follow up", true, new object[0]));
                @__w.Write("\';\r\n            if (val[52] != \'blue\')\r\n            {\r\n                row +=" +
                        " \': \' + (val[51] == \'0\' ? \'");
                @__w.Write(GARTATRO.Tr.Do("today", true, new object[0]));
                @__w.Write("\' : (val[51] + \' \' + \'");
                @__w.Write(GARTATRO.Tr.Do("days", true, new object[0]));
                @__w.Write("\'));\r\n            } \r\n        }\r\n        row += \'</div></td><td>\';\r\n       " +
                        " if(val[23] != \'\') row += \'<img alt=\"\" src=\"");
                @__w.Write(GARTATRO.General.PathPrefix());
                @__w.Write("helpdesk/icons/\' + val[23] + \'\" width=\"16\" height=\"16\"/>\';\r\n        row += \'</t" +
                        "d>\';\r\n    ");
            }
            else {
                // The non-agent layout shows an "added on" line with date val[38] and time
                // val[39], plus a "last updated on" line with val[2], val[3] and updater val[40]
                // when val[2] and val[40] are set.
                this.WriteUTF8ResourceString(@__w, 566923, 365, true);
                @__w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(@__w, 567288, 341, true);
                @__w.Write(GARTATRO.Tr.Do("added on", true, new object[0]));
                @__w.Write(" <span class=\"updateddate\">\' + val[38] + \'</span>&nbsp;<span style=\"font-size: 10px;\">@<" +
                        "\\/span><span class=\"updatedtime\">\' + val[39] + \'<\\/span><\\/p>\';\r\n        if(v" +
                        "al[2] != \'\' && val[40] != \'\') \r\n        {\r\n            row += \'<p class=\"rw\">");
                @__w.Write(GARTATRO.Tr.Do("last updated on", true, new object[0]));
                @__w.Write(" \' + val[2] + \'&nbsp;<span style=\"font-size: 10px;\">@<\\/span>\' + val[3] + \' ");
                @__w.Write(GARTATRO.Tr.Do("by", true, new object[0]));
                @__w.Write(" <b>\' + val[40] + \'<\\/b><\\/p>\';\r\n        }\r\n        if (val[20] == \"\") \r\n        " +
                        "{\r\n            row += \'<p><b>");
                // An empty val[20] produces the "Unassigned" text; the text continuing in the next
                // resource slice leads to the "Assigned to" wording written after it.
                @__w.Write(GARTATRO.Tr.Do("Unassigned", true, new object[0]));
                this.WriteUTF8ResourceString(@__w, 567629, 335, true);
                @__w.Write(GARTATRO.Tr.Do("Assigned to", true, new object[0]));
                this.WriteUTF8ResourceString(@__w, 567964, 577, true);
                @__w.Write(GARTATRO.General.PathPrefix());
                @__w.Write("helpdesk/icons/\' + val[7] + \'\" width=\"16\" height=\"16\"\\/>&nbsp;<span>\' + val[6] +" +
                        " \'<\\/span><\\/p> \';\r\n        row += \'</td><\\/td>\';\r\n    ");
            }
            this.WriteUTF8ResourceString(@__w, 568541, 655, true);
            // This extra slice is written only for "agent" equal to "1"; the slices on either side
            // are shared by both layouts.
            if ((Request["agent"] == "1")) {
                this.WriteUTF8ResourceString(@__w, 569196, 928, true);
            }
            this.WriteUTF8ResourceString(@__w, 570124, 4578, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            // The dialog title is the phrase, the browser-side selected count teller, and the
            // plural phrase. With teller at 3, the title reads as the Assign text, then 3, then
            // the ticket(s) text.
            @__w.Write("helpdesk/HelpdeskActions.aspx?action=assigntickets\', \'");
            @__w.Write(GARTATRO.Tr.Do("Assign", true, new object[0]));
            @__w.Write(" \' + teller + \' ");
            @__w.Write(GARTATRO.Tr.Do("ticket(s)", new object[0]));
            this.WriteUTF8ResourceString(@__w, 574702, 551, true);
            // Dialog button labels pass through HtmlEncode before being embedded, unlike the
            // titles written beside them.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Assign", true, new object[0])));
            @__w.Write("\', tmprow);\r\n            }\r\n            else if ($(this).attr(\'id\') == \'mergetickets" +
                    "\') {\r\n                if (teller == 1) CustomAlert(\'");
            @__w.Write(GARTATRO.Tr.Do("Only one ticket selected", true, new object[0]));
            @__w.Write(".\', \'");
            @__w.Write(GARTATRO.Tr.Do("Alert", true, new object[0]));
            this.WriteUTF8ResourceString(@__w, 575253, 314, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("helpdesk/HelpdeskActions2.aspx?action=mergetickets&ids=\' + idstr, \'");
            @__w.Write(GARTATRO.Tr.Do("Merge", true, new object[0]));
            @__w.Write(" \' + teller + \' ");
            @__w.Write(GARTATRO.Tr.Do("tickets", true, new object[0]));
            this.WriteUTF8ResourceString(@__w, 575567, 1081, true);
            @__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Merge", true, new object[0])));
            @__w.Write("\', tmprow);\r\n                }\r\n            }\r\n            else if ($(this).ha" +
                    "sClass(\'closeticketsli\')) {\r\n                ");
            // int.Parse requires otheragentstates to be a whole-number string. A missing value
            // throws ArgumentNullException and non-numeric text throws FormatException, which
            // stops the script at this point.
            int closeagstates = int.Parse(Request["otheragentstates"]);
            @__w.Write("\r\n                var state = $(this).attr(\'data-id\');\r\n                if(s" +
                    "tate == 1){\r\n                        var openRequiredFields;\r\n                     " +
                    "   $.ajax({\r\n                            url: \"");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 576648, 629, true);
            // This message appears when the required-fields check for the selected tickets does
            // not allow closing yet; otherwise the changestates post follows.
            @__w.Write(GARTATRO.Tr.Do("These tickets have required fields which must be filled in first", true, new object[0]));
            @__w.Write(".\", \"Info\",\"Info\");\r\n                                }else{\r\n                       " +
                    "             $.post(\'");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("helpdesk/HelpdeskActions2.aspx?action=changestates&onlyown=");
            // The parsed integer is written as decimal digits, which HtmlEncode leaves unchanged.
            // For example, otheragentstates "2" gives onlyown=2, and the same value is written
            // again for the second changestates call below.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(closeagstates));
            this.WriteUTF8ResourceString(@__w, 577277, 1948, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("helpdesk/HelpdeskActions2.aspx?action=changestates&onlyown=");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(closeagstates));
            this.WriteUTF8ResourceString(@__w, 579225, 1607, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("helpdesk/HelpdeskActions.aspx?action=changetypes\', \'");
            // UCaseFirst is applied to the Tr.Do result for "Alter" before it starts a dialog
            // title, here followed by the count and "tickets type".
            @__w.Write(GARTATRO.Strings.UCaseFirst(GARTATRO.Tr.Do("Alter", true, new object[0])));
            @__w.Write(" \' + teller + \' ");
            @__w.Write(GARTATRO.Tr.Do("tickets type", true, new object[0]));
            this.WriteUTF8ResourceString(@__w, 580832, 602, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 581434, 1741, true);
            @__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Strings.UCaseFirst(GARTATRO.Tr.Do("Alter", true, new object[0]))));
            @__w.Write("\', tmprow);\r\n            }\r\n            else if ($(this).attr(\'id\') == \'changepri" +
                    "orities\') {\r\n                StandardDialog(\'");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("helpdesk/HelpdeskActions.aspx?action=changepriorities\', \'");
            @__w.Write(GARTATRO.Strings.UCaseFirst(GARTATRO.Tr.Do("Alter", true, new object[0])));
            @__w.Write(" \' + teller + \' ");
            @__w.Write(GARTATRO.Tr.Do("tickets priorities", true, new object[0]));
            this.WriteUTF8ResourceString(@__w, 583175, 1169, true);
            @__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Strings.UCaseFirst(GARTATRO.Tr.Do("Alter", true, new object[0]))));
            this.WriteUTF8ResourceString(@__w, 584344, 461, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            // Export builds a URL that ends with the selected ids in the tickets parameter, rather
            // than opening a dialog.
            @__w.Write("helpdesk/HelpdeskActions.aspx?action=exporttickets&tickets=\' + ids;\r\n            }\r\n  " +
                    "          else if ($(this).attr(\'id\') == \'changeteams\') {\r\n                var e" +
                    "lement = $(this);\r\n                $.post(\'");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 584805, 333, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            // The team change first posts to a URL completed in the resource slice, and only then
            // opens the changeteams dialog titled "Change team".
            @__w.Write("helpdesk/HelpdeskActions.aspx?action=changeteams\', \'");
            @__w.Write(GARTATRO.Tr.Do("Change team", true, new object[0]));
            this.WriteUTF8ResourceString(@__w, 585138, 374, true);
            @__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Ok", true, new object[0])));
            @__w.Write("\', tmprow);\r\n                    }\r\n                });\r\n            }\r\n     " +
                    "       else if ($(this).attr(\'id\') == \'spamtickets\') {\r\n                var msg" +
                    " = \'");
            @__w.Write(GARTATRO.Tr.Do("You are about to ignore ", true, new object[0]));
            // The count comes from splitting strids on '|'. For example, "4|9|12" splits into 3
            // parts, so the confirm message names 3 tickets.
            @__w.Write(" \' + strids.split(\'|\').length + \' ");
            @__w.Write(GARTATRO.Tr.Do("ticket(s)", true, new object[0]));
            @__w.Write(". ");
            @__w.Write(GARTATRO.Tr.Do("Is this correct", true, new object[0]));
            @__w.Write("?\';\r\n                CustomConfirmdialog(msg, function(data) {\r\n                 " +
                    "   if (data) {\r\n                        $.post(\'");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 585512, 740, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 586252, 695, true);
            @__w.Write(GARTATRO.Tr.Do("Secondary agent", true, new object[0]));
            // The subscription title depends on the clicked item's data-type: '2' gives "Limited
            // to internal notes", the branch before it gives "Secondary agent", and anything else
            // gives "Can only view tickets". The same data-type is passed as type to
            // addmultiplesubscription.
            @__w.Write("\';\r\n                    else if ($(this).attr(\'data-type\') == \'2\') title = \'");
            @__w.Write(GARTATRO.Tr.Do("Limited to internal notes", true, new object[0]));
            @__w.Write("\';\r\n                    else title = \'");
            @__w.Write(GARTATRO.Tr.Do("Can only view tickets", true, new object[0]));
            @__w.Write("\';\r\n                    StandardDialog(\'");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("helpdesk/HelpdeskActions.aspx?action=addmultiplesubscription&id=0&type=\' + $(this).att" +
                    "r(\'data-type\'), \'");
            @__w.Write(GARTATRO.Tr.Do("Subscribe agent to tickets", true, new object[0]));
            this.WriteUTF8ResourceString(@__w, 586947, 459, true);
            @__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Ok", true, new object[0])));
            @__w.Write("\', tmprow);\r\n                }\r\n            }\r\n            else if ($(this).has" +
                    "Class(\'followupedit\'))\r\n            {\r\n                var element = $(this);\r" +
                    "\n                if ($(this).attr(\'data-length\') == \'-2\') {\r\n                    S" +
                    "tandardDialog(\'");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("helpdesk/HelpdeskActions.aspx?action=addmulticustomfollowup\', \'");
            @__w.Write(GARTATRO.Tr.Do("Add custom follow up", true, new object[0]));
            this.WriteUTF8ResourceString(@__w, 587406, 985, true);
            @__w.Write(GARTATRO.Tr.Do("Ok", true, new object[0]));
            @__w.Write("\', tmprow);\r\n                }\r\n                else {\r\n                    $.p" +
                    "ost(\'");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 588391, 1327, true);
            @__w.Write(GARTATRO.Tr.Do("Are you sure you want to open", true, new object[0]));
            // The confirm message counts the checked .checkticket boxes. Confirming opens one
            // window per checked box.
            @__w.Write(" \' + $(\".checkticket:checked\").length + \' ");
            @__w.Write(GARTATRO.Tr.Do("tabs at once", true, new object[0]));
            @__w.Write("?\';\r\n                CustomConfirmdialog(conf, function(data) {\r\n                 " +
                    "   if (data) {\r\n                        $(\".checkticket:checked\").each(function" +
                    "(key) {\r\n                            window.open(\'");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 589718, 278, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 589996, 651, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            // The me=1 variant of assigntickets assigns the selected tickets to the current agent,
            // and its title adds "to me" after the count.
            @__w.Write("helpdesk/HelpdeskActions.aspx?action=assigntickets&me=1\', \'");
            @__w.Write(GARTATRO.Tr.Do("Assign", true, new object[0]));
            @__w.Write(" \' + teller + \' ");
            @__w.Write(GARTATRO.Tr.Do("ticket(s)", new object[0]));
            @__w.Write(" ");
            @__w.Write(GARTATRO.Tr.Do("to me", true, new object[0]));
            this.WriteUTF8ResourceString(@__w, 590647, 551, true);
            @__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Assign", true, new object[0])));
            @__w.Write("\', tmprow);\r\n            }\r\n            else if ($(this).attr(\'id\') == \'increasesl" +
                    "atime\') {\r\n                StandardDialog(\'");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("helpdesk/HelpdeskActions.aspx?action=changesla\', \'");
            @__w.Write(GARTATRO.Tr.Do("Alter SLA", true, new object[0]));
            this.WriteUTF8ResourceString(@__w, 591198, 306, true);
            @__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Strings.UCaseFirst(GARTATRO.Tr.Do("Alter", true, new object[0]))));
            @__w.Write("\', tmprow);\r\n            }\r\n            else if ($(this).attr(\'id\') == \'addcu" +
                    "stomsla\') {\r\n                StandardDialog(\'");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("helpdesk/HelpdeskActions.aspx?action=customsla\', \'");
            @__w.Write(GARTATRO.Tr.Do("Custom SLA", true, new object[0]));
            this.WriteUTF8ResourceString(@__w, 591504, 257, true);
            @__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Ok", true, new object[0])));
            @__w.Write("\', tmprow);\r\n            }\r\n            else if ($(this).attr(\'id\') == \'removesla" +
                    "\') {\r\n                CustomConfirmdialog(\'");
            // Removing the SLA needs confirmation. Only a true answer from the dialog posts the
            // removal.
            @__w.Write(GARTATRO.Tr.Do("Are you sure you want to remove the SLA from these tickets", true, new object[0]));
            @__w.Write("?\', function(data) {\r\n                    if (data) {\r\n                        " +
                    "$.post(\'");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 591761, 559, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            // tid=-1 asks addasset for the multi-ticket form instead of one ticket.
            @__w.Write("helpdesk/HelpdeskActions.aspx?action=addasset&tid=-1\', \'");
            @__w.Write(GARTATRO.Tr.Do("Add asset", true, new object[0]));
            this.WriteUTF8ResourceString(@__w, 592320, 262, true);
            @__w.Write(GARTATRO.Strings.UCaseFirst(GARTATRO.Tr.Do("Add", true, new object[0])));
            this.WriteUTF8ResourceString(@__w, 592582, 464, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 593046, 727, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/imessage-16.png\" align=\"absbottom\"/>&nbsp;<b style=\"color: #aa0000;\">");
            @__w.Write(GARTATRO.Tr.Do("personal", true, new object[0]));
            this.WriteUTF8ResourceString(@__w, 593773, 849, true);
            @__w.Write(GARTATRO.Tr.Do("Are you sure you want to delete these tickets", true, new object[0]));
            @__w.Write("? ");
            @__w.Write(GARTATRO.Tr.Do("This action is irreversible", true, new object[0]));
            // Deleting needs confirmation. Once confirmed, the loading overlay is shown and
            // deletingtickets is set to 1 before the post is sent.
            @__w.Write("!\', function (data) {\r\n                    if (data) {\r\n                       " +
                    " ShowLoading();\r\n                        deletingtickets = 1;\r\n                   " +
                    "     $.post(\'");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 594622, 593, true);
            @__w.Write(GARTATRO.Tr.Do("Are you sure you want to remove all your subscriptions from these tickets", true, new object[0]));
            @__w.Write("?\', function (data) {\r\n                    if (data) {\r\n                        " +
                    "$.post(\'");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 595215, 440, true);
            // Shown when an action is chosen with no ticket checked.
            @__w.Write(GARTATRO.Tr.Do("No tickets selected", true, new object[0]));
            @__w.Write(".\', \'");
            @__w.Write(GARTATRO.Tr.Do("Alert", true, new object[0]));
            @__w.Write("\', \'alert\');\r\n});\r\n        \r\nfunction checkedAdjusted() {\r\n    $(\'.checkticket" +
                    ":checked\').parent().parent().parent().effect(\'highlight\', 500);\r\n    $.get(\'");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 595655, 2908, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            // The sort toggle shows the decreasing icon with "Sort Z to A" in one state; the other
            // branch sets data-sortorder to asc and shows the increasing icon.
            @__w.Write("images/sort_decrease.png\" width=\"16\" height=\"16\"/>&nbsp;");
            @__w.Write(GARTATRO.Tr.Do("Sort Z to A", true, new object[0]));
            @__w.Write("\');\r\n    }\r\n    else {\r\n        $(this).attr(\'data-sortorder\', \'asc\');\r\n        $" +
                    "(this).html(\'<img alt=\"\" align=\"absbottom\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/sort_incr.png\"width=\"16\" height=\"16\"/>&nbsp;");
            @__w.Write(GARTATRO.Tr.Do("Sort A to Z", true, new object[0]));
            this.WriteUTF8ResourceString(@__w, 598563, 474, true);
            @__w.Write(GARTATRO.Tr.Do("Sort", true, new object[0]));
            this.WriteUTF8ResourceString(@__w, 599037, 360, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            // The grey and red flag images are assigned before the corresponding posts, whose URLs
            // continue in the following slices.
            @__w.Write("images/greyflag10.png\');\r\n    $.post(\'");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 599397, 475, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/redflag10.png\');\r\n    $.post(\'");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 599872, 780, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 600652, 3086, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 603738, 1064, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 604802, 1173, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 605975, 3120, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 609095, 1068, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 610163, 3009, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            // The select-all control reflects its list. When no input in the ul is checked, it
            // shows tick.png with "Select all" and data-sel '0'; when no input is unchecked, it
            // shows tick_red.png with "Unselect all" and data-sel '1'. A mixed list leaves it
            // unchanged.
            @__w.Write("images/tick.png\" width=\"14\" height=\"14\"/>\').attr(\'title\', \'");
            @__w.Write(GARTATRO.Tr.Do("Select all", true, new object[0]));
            @__w.Write("\').attr(\'data-sel\', \'0\');\r\n        }\r\n        else if ($(this).closest(\'ul\').find" +
                    "(\'input:not(:checked)\').length == 0) {\r\n            $(this).closest(\'ul\').parent(" +
                    ").prev().find(\'.filterselectall\').html(\'<img alt=\"\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/tick_red.png\" width=\"14\" height=\"14\"/>\').attr(\'title\', \'");
            @__w.Write(GARTATRO.Tr.Do("Unselect all", true, new object[0]));
            // The same three-state rule is applied when the inputs sit in a table instead of a ul.
            @__w.Write("\').attr(\'data-sel\', \'1\');\r\n        }\r\n    } else {\r\n        if ($(this).closest(" +
                    "\'table\').find(\'input:checked\').length == 0) {\r\n            $(this).closest(\'tabl" +
                    "e\').parent().prev().find(\'.filterselectall\').html(\'<img alt=\"\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/tick.png\" width=\"14\" height=\"14\"/>\').attr(\'title\', \'");
            @__w.Write(GARTATRO.Tr.Do("Select all", true, new object[0]));
            @__w.Write("\').attr(\'data-sel\', \'0\');\r\n        }\r\n        else if ($(this).closest(\'table\').fin" +
                    "d(\'input:not(:checked)\').length == 0) {\r\n            $(this).closest(\'table\').paren" +
                    "t().prev().find(\'.filterselectall\').html(\'<img alt=\"\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/tick_red.png\" width=\"14\" height=\"14\"/>\').attr(\'title\', \'");
            @__w.Write(GARTATRO.Tr.Do("Unselect all", true, new object[0]));
            this.WriteUTF8ResourceString(@__w, 613172, 475, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            // The rename dialog passes the current filter id from #ticketstitle's data-id as fid
            // to the renamefiler action.
            @__w.Write("helpdesk/HelpdeskActions.aspx?action=renamefiler&fid=\' + $(\'#ticketstitle\').attr(\'dat" +
                    "a-id\'), \'");
            @__w.Write(GARTATRO.Tr.Do("Rename filter", true, new object[0]));
            this.WriteUTF8ResourceString(@__w, 613647, 374, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            // A new custom filter is keyed to the data-fid of the parent of the selected tab.
            @__w.Write("helpdesk/HelpdeskActions2.aspx?action=addcustomfilter&fid=\' + $(\'.selectedtab\').parent()." +
                    "attr(\'data-fid\'), \'");
            @__w.Write(GARTATRO.Tr.Do("Add custom tickets filter", true, new object[0]));
            this.WriteUTF8ResourceString(@__w, 614021, 509, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            // After saving, the filter link uses the new id from AddedRows[0][0] and the name from
            // AddedRows[0][1], followed by the amount from #ticketstable's data-amount.
            @__w.Write("helpdesk/Tickets.aspx?ff=\' + data.AddedRows[0][0] + \'\"><img align=\"absbottom\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 614530, 696, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/book-open-bookmark.png\"> \' + data.AddedRows[0][1] + \'&nbsp;<span class=\"otherfil" +
                    "teramount\">(\' + $(\'#ticketstable\').attr(\'data-amount\') + \')</span>\');\r\n            }" +
                    "\r\n        }, \'");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Save", true, new object[0])));
            this.WriteUTF8ResourceString(@__w, 615226, 1305, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 616531, 6040, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 622571, 798, true);
            // Only "editonfig" equal to "1" adds a delete link to each client filter item; any
            // other value leaves the items without one.
            if ((Request["editonfig"] == "1")) {
                @__w.Write("\r\n                    li += \'&nbsp;<a style=\"float: right; margin-right: 2px;\" href=\"#\" cl" +
                        "ass=\"delclientfilter\">&nbsp;<img  src=\"");
                @__w.Write(GARTATRO.General.PathPrefix());
                @__w.Write("images/delete.png\" alt=\"\" width=\"10\" height=\"10\"\\/><\\/a>\';\r\n                ");
            }
            this.WriteUTF8ResourceString(@__w, 623369, 3349, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("helpdesk/Tickets.aspx?ff=\' + $(\'#ticketstitle\').attr(\'data-id\') + \'\"><img align=\"abs" +
                    "bottom\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 626718, 808, true);
            @__w.Write(GARTATRO.Tr.Do("Sort", true, new object[0]));
            this.WriteUTF8ResourceString(@__w, 627526, 368, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/sort_incr.png\" width=\"16\" height=\"16\"/>&nbsp;");
            @__w.Write(GARTATRO.Tr.Do("Sort A to Z", true, new object[0]));
            @__w.Write("\');\r\n        }\r\n        else {\r\n            $(\'#sortorder\').attr(\'data-sortorde" +
                    "r\', \'desc\');\r\n            $(\'#sortorder\').html(\'<img align=\"absbottom\" alt=\"\" src" +
                    "=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/sort_decrease.png\" width=\"16\" height=\"16\"/>&nbsp;");
            @__w.Write(GARTATRO.Tr.Do("Sort Z to A", true, new object[0]));
            this.WriteUTF8ResourceString(@__w, 627894, 3536, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 631430, 1549, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("helpdesk/Tickets.aspx?ff=\' + $(\'#ticketstitle\').attr(\'data-id\') + \'\"><img align=\"abs" +
                    "bottom\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 632979, 636, true);
            // Applying filters retitles the list as "All tickets (filtered)" and sets the same
            // text as its title attribute.
            @__w.Write(GARTATRO.Tr.Do("All tickets", true, new object[0]));
            @__w.Write(" (");
            @__w.Write(GARTATRO.Tr.Do("filtered", true, new object[0]));
            @__w.Write(")\');\r\n        $(\'#ticketstitle\').attr(\'title\', \'");
            @__w.Write(GARTATRO.Tr.Do("All tickets", true, new object[0]));
            @__w.Write(" (");
            @__w.Write(GARTATRO.Tr.Do("filtered", true, new object[0]));
            this.WriteUTF8ResourceString(@__w, 633615, 324, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/tick_red.png\" width=\"14\" height=\"14\"/>\').attr(\'title\', \'");
            @__w.Write(GARTATRO.Tr.Do("Unselect all", true, new object[0]));
            @__w.Write("\');\r\n    }\r\n    else {\r\n        $(this).parent().next().find(\'input\').prop(\'che" +
                    "cked\', false);\r\n        $(this).attr(\'data-sel\', \'0\');\r\n        $(this).html(\'<i" +
                    "mg alt=\"\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/tick.png\" width=\"14\" height=\"14\"/>\').attr(\'title\', \'");
            @__w.Write(GARTATRO.Tr.Do("Select all", true, new object[0]));
            // Triggering change after a bulk select or unselect lets each checkbox's own change
            // handlers run, as if the boxes had been clicked one by one.
            @__w.Write("\');\r\n    }\r\n    $(this).parent().next().find(\'input:checkbox\').trigger(\'change\');\r\n" +
                    "});\r\n    \r\nfunction setTicketsFavicon(img) {\r\n    ");
            // With "agent" equal to "1", setTicketsFavicon points the shortcut icon at
            // ResolveUrl("~/images/") plus img. It then clones the link, removes the original and
            // appends the clone to head so the browser loads the new icon. Any other value leaves
            // the function without this body.
            if ((Request["agent"] == "1")) {
                @__w.Write("\r\n        $(\'link[rel=\"shortcut icon\"]\').attr(\'href\', \'");
                @__w.Write(this.ResolveUrl("~/images/"));
                @__w.Write("\' + img);\r\n        var link = $(\'link[rel=\"shortcut icon\"]\').clone();\r\n    " +
                        "    $(\'link[rel=\"shortcut icon\"]\').remove();\r\n        document.getElementsByTag" +
                        "Name(\'head\')[0].appendChild(link.get(0));\r\n    ");
            }
            this.WriteUTF8ResourceString(@__w, 633939, 2473, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 636412, 620, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 637032, 541, true);
            // The user's JDateFormat is embedded as the parse format. A start date fails when
            // parsing gives NaN or a time before the epoch.
            @__w.Write(GARTATRO.User.Current().JDateFormat);
            @__w.Write("\', $(\'#datefromfilter\').val())) || jQuery.datepicker.parseDate(\'");
            @__w.Write(GARTATRO.User.Current().JDateFormat);
            @__w.Write("\', $(\'#datefromfilter\').val()).getTime() < 0)) {\r\n        CustomAlert(\'");
            @__w.Write(GARTATRO.Tr.Do("Invalid start date", true, new object[0]));
            // An end date is checked only while #datetoon is checked and the field is non-empty.
            // It fails if it has neither '-' nor '/', parses to NaN, or lies before the epoch.
            @__w.Write(".\', \'Info\', \'info\');\r\n    }\r\n    else if ($(\'#datetoon\').prop(\'checked\') && $(\'" +
                    "#datetofilter\').val() != \'\' && (($(\'#datetofilter\').val().indexOf(\'-\') == -1 && $(" +
                    "\'#datetofilter\').val().indexOf(\'/\') == -1) || isNaN(jQuery.datepicker.parseDate(\'");
            @__w.Write(GARTATRO.User.Current().JDateFormat);
            @__w.Write("\', $(\'#datetofilter\').val())) || jQuery.datepicker.parseDate(\'");
            @__w.Write(GARTATRO.User.Current().JDateFormat);
            @__w.Write("\', $(\'#datetofilter\').val()).getTime() < 0)) {\r\n        CustomAlert(\'");
            @__w.Write(GARTATRO.Tr.Do("Invalid end date", true, new object[0]));
            this.WriteUTF8ResourceString(@__w, 637573, 258, true);
            @__w.Write(GARTATRO.User.Current().JDateFormat);
            // With both dates valid, a start later than the end raises an alert instead of running
            // the search.
            @__w.Write("\', $(\'#datefromfilter\').val()) > jQuery.datepicker.parseDate(\'");
            @__w.Write(GARTATRO.User.Current().JDateFormat);
            @__w.Write("\', $(\'#datetofilter\').val()))) {\r\n        CustomAlert(\'");
            @__w.Write(GARTATRO.Tr.Do("Start date should be lower than end date", true, new object[0]));
            // Non-empty search text must keep at least 3 characters once every % and * is removed.
            // For example, "a%b" leaves "ab", which is 2 characters and gets the "Not enough
            // characters" message; empty text skips the check.
            @__w.Write(".\', \'Info\', \'info\');\r\n    } else {\r\n        if ($(\'#ticketsearchleft\').val().leng" +
                    "th != 0 && $(\'#ticketsearchleft\').val().replace(/[%*]/g,\'\').length < 3) {\r\n         " +
                    "   $(\'#ticketsearcherr\').html(\'");
            @__w.Write(GARTATRO.Tr.Do("Not enough characters", true, new object[0]));
            this.WriteUTF8ResourceString(@__w, 637831, 1226, true);
            // On a single date field, the same parse and epoch check runs against the field's own
            // value.
            @__w.Write(GARTATRO.User.Current().JDateFormat);
            @__w.Write("\', $(this).val())) || jQuery.datepicker.parseDate(\'");
            @__w.Write(GARTATRO.User.Current().JDateFormat);
            @__w.Write("\', $(this).val()).getTime() < 0)) {\r\n            CustomAlert(\'");
            @__w.Write(GARTATRO.Tr.Do("Invalid date", true, new object[0]));
            @__w.Write(".\', \'Info\', \'info\');\r\n        }\r\n        else if ($(\'#datefromfilter\').val() != " +
                    "\'\' && $(\'#datetofilter\').val() != \'\' && $(\'#DialogLoader2\').html() === undefined) {\r\n " +
                    "           if (jQuery.datepicker.parseDate(\'");
            @__w.Write(GARTATRO.User.Current().JDateFormat);
            @__w.Write("\', $(\'#datefromfilter\').val()) > jQuery.datepicker.parseDate(\'");
            @__w.Write(GARTATRO.User.Current().JDateFormat);
            @__w.Write("\', $(\'#datetofilter\').val())) {\r\n                CustomAlert(\'");
            @__w.Write(GARTATRO.Tr.Do("Start date should be lower than end date", true, new object[0]));
            this.WriteUTF8ResourceString(@__w, 639057, 1431, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            // The custom-field picker receives the currently shown fields as
            // current=customfieldsshown.
            @__w.Write("helpdesk/HelpdeskActions.aspx?action=selectcustomfields&current=\' + customfieldsshown," +
                    " \'");
            @__w.Write(GARTATRO.Tr.Do("Select custom fields shown", true, new object[0]));
            this.WriteUTF8ResourceString(@__w, 640488, 2287, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 642775, 866, true);
            @__w.Write(GARTATRO.Tr.Do("Nothing to display.", new object[0]));
            this.WriteUTF8ResourceString(@__w, 643641, 2476, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 646117, 712, true);
            // This test runs on the server. Non-agents get img set to layers-stack.png in the
            // script; agents get no assignment, so img keeps whatever value the script set
            // earlier.
            if (!GARTATRO.User.Current().IsAgent()) {
                @__w.Write("img = \"layers-stack.png\";");
            }
            @__w.Write("\r\n                        $(\'.selectedtab a:first-child\').html(\'<img width=\"16\"" +
                    " height=\"16\" align=\"absbottom\" alt=\"\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/\' + img + \'\">&nbsp;\' + sfdata.AddedRows[0][1] + \'&nbsp;<span class=\"otherfil" +
                    "teramount\">(\' + $(\'#ticketstable\').attr(\'data-amount\') + \')</span>\');\r\n               " +
                    "         ");
            // Non-agents also get "My tickets" as both the title text and the title attribute
            // after a refresh.
            if (!GARTATRO.User.Current().IsAgent()) {
                @__w.Write("$(\'#ticketstitle\').html(\'");
                @__w.Write(GARTATRO.Tr.Do("My tickets", true, new object[0]));
                @__w.Write("\');\r\n                        $(\'#ticketstitle\').attr(\'title\', \'");
                @__w.Write(GARTATRO.Tr.Do("My tickets", true, new object[0]));
                @__w.Write("\');");
            }
            this.WriteUTF8ResourceString(@__w, 646829, 747, true);
            @__w.Write(GARTATRO.Tr.Do("Something went wrong while refreshing your filter", true, new object[0]));
            @__w.Write(".\", \'Error\', \'error\');\r\n                    }\r\n                });\r\n      " +
                    "      }\r\n\r\n            if (data.Error) {\r\n                CustomAlert(data.Error" +
                    "Type === \'known\' ? data.Emsg.split(\',\')[0] : \'");
            @__w.Write(GARTATRO.Tr.Do("An error occured while getting the data from the database", true, new object[0]));
            this.WriteUTF8ResourceString(@__w, 647576, 1398, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 648974, 2264, true);
            @__w.Write(GARTATRO.Tr.Do("Nothing to display.", new object[0]));
            this.WriteUTF8ResourceString(@__w, 651238, 1929, true);
            // Deleting a filter needs confirmation. A confirmed delete posts and then returns to
            // helpdesk/Tickets.aspx, and a declined one makes the handler return false.
            @__w.Write(GARTATRO.Tr.Do("Are you sure you want to delete this filter", true, new object[0]));
            @__w.Write("?\', function(data) {\r\n        if (data) {\r\n            $.post(\'");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 653167, 371, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("helpdesk/Tickets.aspx\';\r\n                }\r\n            });\r\n        }\r\n        el" +
                    "se return false;\r\n    });\r\n});");
        }
        
        /// <summary>
        /// Order matters here: the resource pointer must be set before rendering calls
        /// WriteUTF8ResourceString, and __BuildControlTree installs the render delegate that uses
        /// it. ValidateInput comes last and turns on validation of request collections for all
        /// later reads.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::ASP.js_tickets_js_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.js_tickets_js_aspx.@__fileDependencies);
            // Once validation is on, a request value that ASP.NET judges dangerous throws
            // HttpRequestValidationException when it is read, for example by the Request lookups
            // in the render method.
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns the same constant for every instance of this page type.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -60609260;
        }
        
        /// <summary>
        /// Runs the standard Page pipeline, which calls FrameworkInitialize and then renders
        /// through the delegate.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
