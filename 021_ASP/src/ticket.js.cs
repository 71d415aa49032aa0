/*
 * Serves the JavaScript for the helpdesk ticket view. The page writes script text instead of HTML,
 * mixing fixed chunks from its embedded string resource with values computed on each request. The
 * constructor loads that resource and the file dependency list once into static fields.
 * FrameworkInitialize then points the page at the resource, sets the JavaScript content type and
 * installs the render method as the page's only output. While rendering, the access request value
 * picks a long script of ticket handlers or a short one, and server checks on edit rights and user
 * permissions decide whether some handler blocks are sent at all; both branches end with the same
 * search and attachment-removal script.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.SessionState;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using GARTATRO;
using GARTATRO.Enums;

namespace ASP {
/// <summary>
/// A page whose output is script rather than markup. IReadOnlySessionState gives the request read
/// access to session state without taking the session's write lock, and IHttpHandler lets ASP.NET
/// invoke it directly through ProcessRequest.
/// </summary>
[CompilerGlobalScopeAttribute()]
public class js_ticket_js_aspx : System.Web.UI.Page, IReadOnlySessionState, IRequiresSessionState, IHttpHandler {
    
    /// <summary>
    /// Shared by all instances. It becomes true once the resource text and dependency list below
    /// are loaded, so later constructions skip that work.
    /// </summary>
    private static bool @__initialized;
    
    /// <summary>
    /// Holds the embedded text resource with the fixed script chunks. FrameworkInitialize hands it
    /// to each page so the offset and length pairs passed to WriteUTF8ResourceString can be
    /// resolved against it.
    /// </summary>
    private static object @__stringResource;
    
    /// <summary>
    /// Wrapped form of the dependency list, built once in the constructor and attached to every
    /// request's page in FrameworkInitialize.
    /// </summary>
    private static object @__fileDependencies;
    
    [DebuggerNonUserCode()]
    public js_ticket_js_aspx() {
        // Relative path of the page's own markup, which the framework uses to resolve the page's
        // paths and its dependency.
        this.AppRelativeVirtualPath = "~/js/ticket.js.aspx";
        // The first construction that finds the flag false fills both static fields. The flag is
        // set last, after the two loads have finished.
        if ((js_ticket_js_aspx.@__initialized == false)) {
            // Read once and kept in a static, because every request writes slices from the same
            // chunk table.
            js_ticket_js_aspx.@__stringResource = this.ReadStringResource();
            string[] dependencies;
            // A list with a single entry: the page's own markup file.
            dependencies = new string[1];
            dependencies[0] = "~/js/ticket.js.aspx";
            js_ticket_js_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
            js_ticket_js_aspx.@__initialized = true;
        }
        // ScriptTimeout is in seconds, and 30,000,000 / 86,400 is about 347 days, so in practice
        // the timeout does not cut off a request on this page. Unlike the static setup above, this
        // runs on every construction.
        this.Server.ScriptTimeout = 30000000;
    }
    
    /// <summary>
    /// Gives typed access to the request's profile. The cast assumes Context.Profile is a
    /// DefaultProfile and throws an InvalidCastException otherwise.
    /// </summary>
    protected global::System.Web.Profile.DefaultProfile Profile {
        get {
            return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    /// <summary>
    /// Returning false means methods such as Page_Load are not wired up by name. All output comes
    /// from the render delegate set in __BuildControlTree.
    /// </summary>
    protected override bool SupportAutoEvents {
        get {
            return false;
        }
    }
    
    /// <summary>
    /// Casts the request's application object to the site's global_asax type. The cast throws if
    /// Context.ApplicationInstance is of another type.
    /// </summary>
    protected global::ASP.global_asax ApplicationInstance {
        get {
            return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
    
    /// <summary>
    /// Prepares the response for script output: JavaScript content type, UTF-8 body, and no view
    /// state or event validation, since neither applies to script text. InitializeCulture is called
    /// while the tree is built, before anything is rendered. The render delegate makes
    /// __Render__control1 produce the whole body instead of child controls.
    /// </summary>
    [DebuggerNonUserCode()]
    private void @__BuildControlTree(global::ASP.js_ticket_js_aspx @__ctrl) {
        @__ctrl.ContentType = "text/javascript";
        @__ctrl.ResponseEncoding = "utf-8";
        @__ctrl.EnableViewState = false;
        @__ctrl.EnableEventValidation = false;
        this.InitializeCulture();
        // Without this delegate the page would render no child controls and the response body
        // would be empty.
        @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
    }
    
    /// <summary>
    /// Writes the entire script. Each WriteUTF8ResourceString call copies one slice of the embedded
    /// resource, given as a start offset and a length. Slices follow each other in the order
    /// written, for example 150542 + 702 = 151244 is where the next slice starts. Between slices,
    /// values for this request are spliced into the script text, mostly inside JavaScript string
    /// literals that the previous slice opened. Each Write must therefore keep its position between
    /// the slices around it.
    /// </summary>
    private void @__Render__control1(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
        #pragma warning disable 1591
        // Expires is measured in minutes: 10080 / 60 / 24 = 7, so browsers may cache this script
        // for a week, including the user-specific formats and permission-dependent blocks written
        // into it.
        Response.Expires = 10080;
        // Request["access"] searches the query string, form, cookies and server variables in turn.
        // Only the exact string "1" selects the full ticket script. A missing value (null) or any
        // other text takes the short else branch further down.
        if(Request["access"] == "1") { 
            this.WriteUTF8ResourceString(@__w, 150542, 702, true);
            // PathPrefix is placed in front of relative paths such as
            // helpdesk/HelpdeskActions.aspx and images/..., so the URLs built in the script all
            // begin with it.
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 151244, 5786, true);
            // The string that Tr.Do returns is written as it is into the literal the previous
            // slice opened. Most calls pass true as the second argument.
            __w.Write(GARTATRO.Tr.Do("Unexpected error occurred", true));
            this.WriteUTF8ResourceString(@__w, 157030, 1189, true);
            __w.Write(GARTATRO.Tr.Do("Are you sure you want to remove this event", true));
            this.WriteUTF8ResourceString(@__w, 158219, 738, true);
            __w.Write(GARTATRO.Tr.Do("Are you sure you want to remove this asset from this ticket", true));
            this.WriteUTF8ResourceString(@__w, 158957, 1421, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 160378, 434, true);
            __w.Write(GARTATRO.Tr.Do("Add event", true));
            this.WriteUTF8ResourceString(@__w, 160812, 1041, true);
            // UCaseFirst is applied to the Tr.Do result first. HtmlEncode then turns &, <, > and
            // quotes into entities, so the button label reaches the string literal in encoded
            // form.
            __w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Strings.UCaseFirst(GARTATRO.Tr.Do("Add", true))));
            // Opens the dialog's preSubmitCheck option. The check only acts when the
            // #schedulestate field equals 1, and its ajax url continues with the PathPrefix
            // written next.
            __w.Write("', tmprow,undefined, {preSubmitCheck : function () {\r\n                    if($(\"#schedulestate\").val() == 1){\r\n                        var openRequiredFields;\r\n                        $.ajax({\r\n                            url: \"");
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 161853, 1050, true);
            // The user's moment.js short time format is written as the parse pattern for the start
            // value. The same format is written again below for the end value, so both values
            // parse the same way.
            __w.Write(GARTATRO.User.Current().JMomentShortTimeFormat);
            __w.Write("\");\r\n                                    var end = new moment($(\"#enddate\").val()  + \" \" + $(\"#txtEnd\").val(), \"");
            __w.Write(GARTATRO.User.Current().JMomentShortTimeFormat);
            // Worked example: a start of 09:00 on one day and an end of 10:00 the next day is 25
            // hours, and 25 / 24 ≈ 1.04 days > 1. Unless the #alllday box is checked, the warning
            // text is returned. An end exactly 24 hours later gives 1 day, which is not greater
            // than 1, so no message is returned.
            __w.Write("\");\r\n                                    if (!form.find(\"#alllday\").is(\":checked\") && moment.duration(end.diff(start)).asDays() > 1) {\r\n                                        message = \"");
            // Tr.Do gets no second argument here, and the result is HtmlEncoded before it lands in
            // the message literal.
            __w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("The event's duration is larger than a day. Are you sure this is correct?")));
            __w.Write("\";\r\n                                    }\r\n                                    return message;\r\n                                }\r\n            });\r\n\r\n\r\n        });\r\n\r\n        $(\".datepicker\").datetimepicker({ \r\n            dateFormat: '");
            // The date format for the datepicker comes from the current user. The time format
            // comes from the server culture's short time pattern, which is HtmlEncoded.
            __w.Write(GARTATRO.User.Current().JDateFormat);
            __w.Write("', \r\n            timeFormat:'");
            __w.Write(System.Web.HttpUtility.HtmlEncode(System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern));
            this.WriteUTF8ResourceString(@__w, 162903, 2014, true);
            __w.Write(GARTATRO.General.PathPrefix());
            // The ticket id is left as the client-side expression window.ticketid inside the URL,
            // so the id is not fixed in the script text itself.
            __w.Write("helpdesk/HelpdeskActions.aspx?action=selectclient&tid=' + window.ticketid + '&single=1', '");
            __w.Write(GARTATRO.Tr.Do("Change user", true));
            this.WriteUTF8ResourceString(@__w, 164917, 2915, true);
            __w.Write(GARTATRO.Tr.Do("These files can no longer be found:", true));
            this.WriteUTF8ResourceString(@__w, 167832, 356, true);
            __w.Write(GARTATRO.Tr.Do("This message appears to contain no attachments or text", true));
            // A literal period and line break join the two phrases, so the confirmation shows them
            // as two sentences.
            __w.Write(".<br/> ");
            __w.Write(GARTATRO.Tr.Do("Are you sure you want to send it", true));
            this.WriteUTF8ResourceString(@__w, 168188, 698, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 168886, 584, true);
            __w.Write(GARTATRO.General.PathPrefix());
            // Uses the same savefrmticket action as the plain edit dialog further down, with
            // closing=1 added to the query string.
            __w.Write("helpdesk/HelpdeskActions.aspx?action=savefrmticket&id=' + window.ticketid + '&closing=1', '");
            __w.Write(GARTATRO.Tr.Do("Edit Ticket", true));
            this.WriteUTF8ResourceString(@__w, 169470, 1604, true);
            __w.Write(GARTATRO.Tr.Do("KB link", true));
            // Extra links are appended to the cleditor toolbar. The KB link markup ends here and
            // the template link begins; its id, inserttemplate, is matched by the click handler
            // later in the script.
            __w.Write("</a><p style=\"border-right: solid 1px #cccccc; display: block; float: left; margin-top: 5px;\">&nbsp;</p>';\r\n            }\r\n            $('.cleditorToolbar').append(inserts + '<a style=\"margin-left: 5px; margin-top: 1px;\" href=\"#\" id=\"inserttemplate\">");
            __w.Write(GARTATRO.Tr.Do("Template", true));
            this.WriteUTF8ResourceString(@__w, 171074, 896, true);
            __w.Write(GARTATRO.Tr.Do("Upload user image", true));
            // Sets the options for the user image upload dialog. Closing the dialog runs
            // UploadImgx, and the button labels written next become the keys of the buttons
            // object.
            __w.Write("\",\r\n            width: \"440px\",\r\n            close: function (event, ui) { UploadImgx(event, ui); },\r\n            modal: true,\r\n            draggable: false,\r\n            buttons: {\r\n                \"");
            __w.Write(GARTATRO.Tr.Do("Ok", true));
            this.WriteUTF8ResourceString(@__w, 171970, 312, true);
            __w.Write(GARTATRO.Tr.Do("Cancel", true));
            // Triggering change on #notetype right after setup runs its change handler once for
            // the initial value.
            __w.Write("\": function () {\r\n                    $(this).dialog(\"close\");\r\n                }\r\n            }\r\n        });\r\n\r\n        $('#notetype').trigger('change');\r\n            \r\n        $('.expandablenotediv > span').append('<img alt=\"expand\" src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 172282, 1006, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 173288, 4922, true);
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("helpdesk/HelpdeskActions.aspx?action=addfromoutside&id=' + window.ticketid, '");
            // The CC dialog title is HtmlEncoded, unlike the titles of most other dialogs in the
            // script.
            __w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Add CC user", true)));
            this.WriteUTF8ResourceString(@__w, 178210, 1603, true);
            __w.Write(GARTATRO.General.PathPrefix());
            // The arrow image and the "Go to top" phrase are written twice with different slices
            // around them, so two separate spots get the same link.
            __w.Write("images/arrowtop.png\" alt=\"\" width=\"16\" height=\"16\"\\/> ");
            __w.Write(GARTATRO.Tr.Do("Go to top", true));
            this.WriteUTF8ResourceString(@__w, 179813, 555, true);
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/arrowtop.png\" alt=\"\" width=\"16\" height=\"16\"\\/> ");
            __w.Write(GARTATRO.Tr.Do("Go to top", true));
            this.WriteUTF8ResourceString(@__w, 180368, 632, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 181000, 281, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 181281, 390, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 181671, 2299, true);
            // The edit-lock notice begins with this phrase. The editor's name is added by the
            // script that follows.
            __w.Write(GARTATRO.Tr.Do("This ticket is being edited by", true));
            this.WriteUTF8ResourceString(@__w, 183970, 3158, true);
            __w.Write(GARTATRO.General.PathPrefix());
            // Builds the agent cell: data.AgentImg names an image under images/, and
            // data.TicketData[0] is the visible text, with "Agent" as the start of the title.
            __w.Write("images/' + data.AgentImg + '\" align=\"absbottom\" width=\"16\" height=\"16\"/> ' + data.TicketData[0]).attr('title', '");
            __w.Write(GARTATRO.Tr.Do("Agent", true));
            this.WriteUTF8ResourceString(@__w, 187128, 297, true);
            __w.Write(GARTATRO.General.PathPrefix());
            // Link markup with the "Pick up" phrase. The else branch that follows writes the
            // "Unassigned" phrase into .Cagent instead.
            __w.Write("images/user--arrow.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;");
            __w.Write(GARTATRO.Tr.Do("Pick up", true));
            __w.Write("</a>');\r\n                        } else {\r\n                            $('.Cagent').html('");
            __w.Write(GARTATRO.Tr.Do("Unassigned", true));
            this.WriteUTF8ResourceString(@__w, 187425, 452, true);
            __w.Write(GARTATRO.General.PathPrefix());
            // The ticket icon comes from data.TicketData[7] under helpdesk/icons/. The page's
            // shortcut icon link is then pointed at a path that starts with PathPrefix.
            __w.Write("helpdesk/icons/' + data.TicketData[7]);\r\n                        \r\n                    $('link[rel=\"shortcut icon\"]').attr('href', '");
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 187877, 346, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 188223, 830, true);
            // Builds the note-activity banner. The plural phrase is paired with data.NoteUsers,
            // while the else branch writes the count 1 as literal text before the singular phrase.
            __w.Write(GARTATRO.Tr.Do("other users are adding a note", true));
            __w.Write("</td><td>(' + data.NoteUsers + ')</td><td>......</td></tr></table>');\r\n                        else $('#addingnotes').html('<table><tr><td> 1 ");
            __w.Write(GARTATRO.Tr.Do("other user is adding a note", true));
            this.WriteUTF8ResourceString(@__w, 189053, 1012, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 190065, 2227, true);
            __w.Write(GARTATRO.General.PathPrefix());
            // Each subscription cell is dimmed to 25% opacity, with the older alpha filter as
            // well, unless value[1] matches the cell's data-type. Example: for value[1] '2' the
            // note cell (type 2) is shown solid and the type 3 cell is faded.
            __w.Write("images/agent.png\" width=\"16\" height=\"16\"/></td>';\r\n                        tr += '<td style=\"text-align: center; ' + (value[1] != '2' ? 'opacity: 0.25; filter: alpha(opacity=25);' : '') + '\" data-type=\"2\" class=\"subscriptionitem\"><img alt=\"\" src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/note.gif\" width=\"16\" height=\"16\"/></td>';\r\n                        tr += '<td style=\"text-align: center; ' + (value[1] != '3' ? 'opacity: 0.25; filter: alpha(opacity=25);' : '') + '\" data-type=\"3\" class=\"subscriptionitem\"><img alt=\"\" src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 192292, 273, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 192565, 954, true);
            __w.Write(GARTATRO.General.PathPrefix());
            // The follow-up flag is a "days|colour" string split on '|'. Element 1 picks the
            // image, and element 0 gives the day count. Example: "3|red" shows flag_red.png and
            // "Follow up: 3" followed by the days phrase.
            __w.Write("images/flag_' + data.Flag.split('|')[1] + '.png\" alt=\"\" width=\"16\" height=\"16\"/>&nbsp;");
            __w.Write(GARTATRO.Tr.Do("Follow up", true));
            // A blue flag shows only the "Follow up" label. For other colours, a count of '0'
            // shows the "today" phrase, and any other count shows that number followed by the
            // "days" phrase.
            __w.Write("' + (data.Flag.split('|')[1] == 'blue' ? '' : ': ' + (data.Flag.split('|')[0] == '0' ? '");
            __w.Write(GARTATRO.Tr.Do("today", true));
            __w.Write("' : (data.Flag.split('|')[0] + ' ");
            __w.Write(GARTATRO.Tr.Do("days", true));
            this.WriteUTF8ResourceString(@__w, 193519, 1131, true);
            __w.Write(GARTATRO.Tr.Do("Try resending note", true));
            this.WriteUTF8ResourceString(@__w, 194650, 7051, true);
            __w.Write(GARTATRO.General.PathPrefix());
            // The user link takes the username from value[2] and the domain from value[3]. When
            // the preceding condition in the script fails and window.assetmanagement is set, a
            // different link is built instead.
            __w.Write("user.aspx?username=' + value[2] + '&userdomain=' + value[3] + '\">' + value[1] + '</a>';\r\n        } else if(window.assetmanagement){\r\n            userdata = '<a href=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 201701, 674, true);
            __w.Write(GARTATRO.General.PathPrefix());
            // Runs only when both value[2] and value[3] are non-empty. The rel value
            // "u||domain||username" carries both parts to the popup handler.
            __w.Write("images/user-edit.png\" alt=\"edit\" width=\"16\" height=\"16\"/></a>';\r\n        }\r\n        if(value[2] != '' && value[3] != '')\r\n        {\r\n            clienthtml += '<img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 202375, 311, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 202686, 632, true);
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("user.aspx?username=' + value[2] + '&userdomain=' + value[3] + '\" class=\"popup\" rel=\"u||' + value[3] + '||' + value[2] + '\">' + value[1] + '</a>';\r\n            } else\r\n            {\r\n                clienthtml += '<a href=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 203318, 1141, true);
            __w.Write(GARTATRO.General.PathPrefix());
            // The phone row shows value[8]. The mobile row shows value[9] and is added only when
            // value[9] is not an empty string.
            __w.Write("images/tel2.gif\" width=\"18\" height=\"15\" hspace=\"4\" /></td><td>' + value[8] + '</td></tr>';\r\n        }\r\n        if (value[9] != '') \r\n        {\r\n            clienthtml += '<tr><td width=\"16\" align=\"right\" valign=\"top\"><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            // History rows appear only when parseInt(value[11]) exceeds 1. A value of '1', or an
            // empty string (which parses to NaN), adds nothing. A value of '4' adds the count row
            // plus First (value[12]) and Last (value[13]).
            __w.Write("images/mobile-phone.png\" width=\"16\" height=\"16\" hspace=\"4\" /></td><td>' + value[9] + '</td></tr>';\r\n        }\r\n        if(parseInt(value[11]) > 1)\r\n        {\r\n            clienthtml += '<tr><td align=\"right\" valign=\"top\" style=\"white-space: nowrap;\"><b>");
            // These three labels call Tr.Do without the second argument.
            __w.Write(GARTATRO.Tr.Do("# tickets"));
            __w.Write(":</b>&nbsp;</td><td>' + value[11] + '</td></tr>';\r\n            clienthtml += '<tr><td align=\"right\" valign=\"top\"><b>");
            __w.Write(GARTATRO.Tr.Do("First"));
            __w.Write(":</b>&nbsp;</td><td>' + value[12] + '</td></tr>';\r\n            clienthtml += '<tr><td align=\"right\" valign=\"top\"><b>");
            __w.Write(GARTATRO.Tr.Do("Last"));
            // The info row is added only when value[10] is non-empty.
            __w.Write(":</b>&nbsp;</td><td>' + value[13] + '</td></tr>';\r\n        }\r\n        if (value[10] != '') \r\n        {\r\n            clienthtml += '<tr><td width=\"16\" align=\"right\" valign=\"top\" style=\"color: #2222bb;\"><b>");
            __w.Write(GARTATRO.Tr.Do("Info"));
            this.WriteUTF8ResourceString(@__w, 204459, 526, true);
            __w.Write(GARTATRO.General.PathPrefix());
            // The CC delete link carries the ticket id and the CC user's own id from value[0].
            __w.Write("helpdesk/HelpdeskActions.aspx?action=deleteccuser&tid=' + window.ticketid + '&uid=' + value[0] + '\"><img align=\"absbottom\" src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            // The CC block has the same structure as the client block, but builds cchtml instead
            // of clienthtml.
            __w.Write("images/user-delete.png\" alt=\"edit\" width=\"16\" height=\"16\"/></a>';\r\n        }\r\n        if(value[2] != '' && value[3] != '')\r\n        {\r\n            cchtml += '<img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 204985, 307, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 205292, 685, true);
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("user.aspx?username=' + value[2] + '&userdomain=' + value[3] + '\" class=\"popup\" rel=\"u||' + value[3] + '||' + value[2] + '\">' + value[1] + '</a>';\r\n            } else\r\n            {\r\n                cchtml += '<a href=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 205977, 1091, true);
            __w.Write(GARTATRO.General.PathPrefix());
            // In the CC rows the phone number comes from value[7], where the client rows use
            // value[8].
            __w.Write("images/tel2.gif\" width=\"18\" height=\"15\" /></td><td>' + value[7] + '</td></tr>';\r\n        }\r\n        if (value[9] != '') \r\n        {\r\n            cchtml += '<tr><td width=\"16\" valign=\"top\"><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 207068, 427, true);
            __w.Write(GARTATRO.General.PathPrefix());
            // Making a ticket personal swaps the icon, the label and the element id from
            // setpersonalon to setpersonaloff, so the same link now carries the id of the reverse
            // action.
            __w.Write("images/user_comment_del.png');\r\n                $('#setpersonalon').find('span').html('");
            __w.Write(GARTATRO.Tr.Do("Unset personal", true));
            // The confirmation alert is skipped while Isetpersonal is true. The flag is cleared
            // right after, so only the single update that follows a set flag stays silent.
            __w.Write("');\r\n                $('#setpersonalon').attr('id', 'setpersonaloff');\r\n                if (!Isetpersonal) CustomAlert('");
            __w.Write(GARTATRO.Tr.Do("Ticket has been made personal", true));
            // Option 1 of #notetype is relabelled "Personal reply" here and "Public reply" in the
            // other branch.
            __w.Write(".', 'Info', 'info');\r\n                Isetpersonal = false;\r\n            }\r\n            $('#notetype option[value=\"1\"]').html('");
            __w.Write(GARTATRO.Tr.Do("Personal reply", true));
            // The reverse path hides the personal marker and restores the plain icon, the label
            // and the setpersonalon id.
            __w.Write("');\r\n        } else {\r\n            $('.ticketispersonal').hide();\r\n            $('#setpersonaloff').find('img').attr('src', '");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/user_comment.png');\r\n            $('#setpersonaloff').find('span').html('");
            __w.Write(GARTATRO.Tr.Do("Set personal", true));
            __w.Write("');\r\n            $('#setpersonaloff').attr('id', 'setpersonalon');\r\n            $('#notetype option[value=\"1\"]').html('");
            __w.Write(GARTATRO.Tr.Do("Public reply", true));
            this.WriteUTF8ResourceString(@__w, 207495, 634, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 208129, 334, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 208463, 480, true);
            __w.Write(GARTATRO.General.PathPrefix());
            // In this chunk the markup sits inside a double-quoted JavaScript string, which is why
            // the quotes around attribute values are escaped.
            __w.Write("images/imessage-32.png\\\" width=\\\"32\\\" height=\\\"32\\\" style=\\\"display: none;\\\" title=\\\"");
            __w.Write(GARTATRO.Tr.Do("Ticket is personal", true));
            this.WriteUTF8ResourceString(@__w, 208943, 412, true);
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("user.aspx?username=\" + username + \"&userdomain=\" + userdomain + \"\\\" class=\\\"popup\\\" rel=\\\"u||\" + userdomain + \"||\" + username + \"\\\">\" + name + \"</a>\";\r\n                } else\r\n                {\r\n                    buffer += \"<a href=\\\"");
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 209355, 616, true);
            // The time-worked link and the user link around it are written twice in the script,
            // each time between different resource slices.
            __w.Write(GARTATRO.Tr.Do("Set time worked on", true));
            __w.Write("\"><img alt=\"\" src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 209971, 312, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 210283, 1541, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 211824, 771, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 212595, 529, true);
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/imessage-32.png\\\" width=\\\"32\\\" height=\\\"32\\\" style=\\\"display: none;\\\" title=\\\"");
            __w.Write(GARTATRO.Tr.Do("Ticket is personal", true));
            this.WriteUTF8ResourceString(@__w, 213124, 403, true);
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("user.aspx?username=\" + username + \"&userdomain=\" + userdomain + \"\\\" class=\\\"popup\\\" rel=\\\"u||\" + userdomain + \"||\" + username + \"\\\">\" + name + \"</a>\";\r\n                } else\r\n                {\r\n                    buffer += \"<a href=\\\"");
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 213527, 612, true);
            __w.Write(GARTATRO.Tr.Do("Set time worked on", true));
            __w.Write("\"><img alt=\"\" src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 214139, 313, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 214452, 1512, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 215964, 926, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 216890, 289, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 217179, 277, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 217456, 701, true);
            __w.Write(GARTATRO.General.PathPrefix());
            // An empty repeat value shows date.png, and any other value shows date_repeat.png. The
            // calendar edit link is added only when editable is '1'.
            __w.Write("images/date' + (repeat == '' ? '' : '_repeat') + '.png\"/></td>';\r\n        if(editable == '1') buffer += \"<td><a class=\\\"popup\\\" rel=\\\"cal||\" + scheduleid + \"\\\" href=\\\"");
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 218157, 374, true);
            // Writes the recurrence-end text for each case. One case writes the "Never" phrase;
            // case "2" writes "After", the occurrences count and the "occurrences" phrase.
            __w.Write(GARTATRO.Tr.Do("Never", true));
            __w.Write("'; break;\r\n        case \"2\": buffer += '");
            __w.Write(GARTATRO.Tr.Do("After", true));
            __w.Write(" ' + occurrences + ' ");
            __w.Write(GARTATRO.Tr.Do("occurrences", true));
            this.WriteUTF8ResourceString(@__w, 218531, 389, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 218920, 945, true);
            __w.Write(GARTATRO.General.PathPrefix());
            // The merge reply is parsed as JSON. The browser navigates away only when its Error
            // field is false.
            __w.Write("helpdesk/HelpdeskActions2.aspx?action=merge&id=' + window.ticketid, 'Merge ticket', function (data) {\r\n            var ret = $.parseJSON(data);\r\n            if (!ret.Error) {\r\n                window.location = '");
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 219865, 653, true);
            __w.Write(GARTATRO.Tr.Do("Merge", true));
            this.WriteUTF8ResourceString(@__w, 220518, 1326, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 221844, 1063, true);
            __w.Write(GARTATRO.Tr.Do("by", true));
            // Builds a history entry: the "by" phrase with dat[i][1] in bold, and a reason line
            // only when dat[i][5] is non-empty.
            __w.Write(" <b>' + dat[i][1] + '<\\/b>') + (dat[i][5] == '' ? '' : '<br\\/>");
            __w.Write(GARTATRO.Tr.Do("Reason", true));
            this.WriteUTF8ResourceString(@__w, 222907, 489, true);
            __w.Write(GARTATRO.Tr.Do("Try resending note", true));
            // The resolved icon is left out when dat[i][12] equals 1. Otherwise its alt and title
            // read "resolved" when dat[i][6] is '1', and "not resolved" for any other value.
            __w.Write("</a><\\/td>');\r\n                    }\r\n                    else tr.append('<td>&nbsp;<\\/td>');\r\n                    tr.append('<td style=\"width: 30px; padding: 3px;\">' + (dat[i][12] == 1 ? '' : '<img alt=\"' + (dat[i][6] == '1' ? '");
            __w.Write(GARTATRO.Tr.Do("resolved", true));
            __w.Write("' : '");
            __w.Write(GARTATRO.Tr.Do("not resolved", true));
            __w.Write("') + '\" title=\"' + (dat[i][6] == '1' ? '");
            __w.Write(GARTATRO.Tr.Do("resolved", true));
            __w.Write("' : '");
            __w.Write(GARTATRO.Tr.Do("not resolved", true));
            __w.Write("') + '\" src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 223396, 703, true);
            __w.Write(GARTATRO.Tr.Do("Time worked on", true));
            // Time worked is shown as separate days, hours and minutes values computed by the
            // script, each followed by its phrase.
            __w.Write("&nbsp;(");
            __w.Write(GARTATRO.Tr.Do("states", true));
            __w.Write("):</b>&nbsp' + days + '&nbsp;");
            __w.Write(GARTATRO.Tr.Do("days", true));
            __w.Write("&nbsp;' + hours + '&nbsp;");
            __w.Write(GARTATRO.Tr.Do("hours", true));
            __w.Write("&nbsp;' + minutes + '&nbsp;");
            __w.Write(GARTATRO.Tr.Do("minutes", true));
            this.WriteUTF8ResourceString(@__w, 224099, 1171, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 225270, 1846, true);
            // In the edit-restriction switch, a case that sets a question lets the user confirm.
            // Case 2 sets msg to '-1', which the check below turns into an error alert with no
            // dialog.
            __w.Write(GARTATRO.Tr.Do("The ticket is being edited, do you want to continue anyway"));
            __w.Write("?';\r\n            break;\r\n        case 2:\r\n            msg = '-1';\r\n            break;\r\n        }\r\n        if(msg == '-1') CustomAlert('");
            __w.Write(GARTATRO.Tr.Do("The ticket is being edited by someone else", true));
            // Before the confirm is shown, a click is triggered on the first cell of each row in
            // #innerticket's table.
            __w.Write(".', 'Error', 'error');\r\n        else {\r\n            $('#innerticket table tbody tr td:nth-child(1)').trigger('click');\r\n            CustomConfirmdialog(msg, function(data) {\r\n                if (data) {\r\n                    StandardDialog('");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("helpdesk/HelpdeskActions.aspx?action=savefrmticket&id=' + window.ticketid, '");
            __w.Write(GARTATRO.Tr.Do("Edit Ticket", true));
            this.WriteUTF8ResourceString(@__w, 227116, 1317, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 228433, 404, true);
            // This server-side check decides which client code is sent. With edit rights, the
            // script handles each restriction state; without them, it only shows an alert.
            // Request["tid"] must hold an integer, because int.Parse throws on a missing or
            // non-numeric value and the render then fails.
            if(GARTATRO.Controllers.TicketController.HasEditRights(int.Parse(Request["tid"]))) { 
                // A window.editrestriction of 2 stops closing with an error. A value of 1 sets a
                // question, so the user can confirm before the close dialog opens.
                __w.Write("\r\n                            if(window.editrestriction == 2){\r\n                                CustomAlert('");
                __w.Write(GARTATRO.Tr.Do("Some required fields need to be filled in first and the ticket is being edited by someone else. Try closing again later.", true));
                __w.Write("', 'Error', 'error');\r\n                            } \r\n                            else {\r\n                                if(window.editrestriction == 1) msg = '");
                __w.Write(GARTATRO.Tr.Do("The ticket is being edited and some required fields need to be filled in first, do you want to continue anyway?", true));
                this.WriteUTF8ResourceString(@__w, 228837, 447, true);
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("helpdesk/HelpdeskActions.aspx?action=savefrmticket&id=' + window.ticketid + '&closing=1', '");
                __w.Write(GARTATRO.Tr.Do("Edit Ticket", true));
                this.WriteUTF8ResourceString(@__w, 229284, 1481, true);
            } else { 
                // This alert text is a fixed string and is not passed through Tr.Do like the other
                // messages.
                __w.Write("\r\n                               CustomAlert(\"Additional agent actions are required before this ticket can be closed.\", 'Info', 'info');\r\n                        ");
            } 
            // Both server-side branches continue here. In the else branch of the client-side
            // check, the request is posted directly.
            __w.Write("\r\n                    }else{\r\n                        $.post('");
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 230765, 335, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 231100, 1036, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 232136, 307, true);
            __w.Write(GARTATRO.Tr.Do("The ticket is being edited and some required fields need to be filled in first, do you want to continue anyway", true));
            // Follows the same -1 rule as the edit flow: case 2 leads to the error alert instead
            // of a dialog.
            __w.Write("?';\r\n                    \r\n                    break;\r\n                case 2:\r\n                    msg = '-1';\r\n                    \r\n                    break;\r\n                }\r\n                if(msg == '-1') CustomAlert('");
            __w.Write(GARTATRO.Tr.Do("Some required fields need to be filled in first and the ticket is being edited by someone else. Try closing again later.", true));
            this.WriteUTF8ResourceString(@__w, 232443, 350, true);
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("helpdesk/HelpdeskActions.aspx?action=savefrmticket&id=' + window.ticketid + '&closing=1', '");
            __w.Write(GARTATRO.Tr.Do("Edit Ticket", true));
            this.WriteUTF8ResourceString(@__w, 232793, 1375, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 234168, 398, true);
            __w.Write(GARTATRO.General.PathPrefix());
            // When the checkticketagent reply has rows in AddedRows, the first cell of the first
            // row is named as the agent already assigned, and the user is asked whether to assign
            // themselves instead. With no rows, msg stays an empty string.
            __w.Write("helpdesk/HelpdeskActions.aspx?action=checkticketagent&id=' + window.ticketid, function (data) {\r\n            data = JSON.parse(data);\r\n            var msg = '';\r\n            if (data.AddedRows.length > 0) msg = data.AddedRows[0][0] + ' ");
            __w.Write(GARTATRO.Tr.Do("is already assigned to this ticket", true));
            __w.Write(". ");
            __w.Write(GARTATRO.Tr.Do("Assign yourself instead", true));
            __w.Write("?';\r\n            CustomConfirmdialog(msg, function(data) {\r\n                if (data) {\r\n                    $.post('");
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 234566, 1617, true);
            __w.Write(GARTATRO.Tr.Do("not resolved", true));
            __w.Write("\" src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            // The send status picks the image images/s<status>.png.
            __w.Write("images/s' + sendstatus + '.png\" width=\"10\" height=\"10\"\\/>&nbsp;') + '");
            __w.Write(GARTATRO.Tr.Do("last updated on", true));
            __w.Write(" ' + $.datepicker.formatDate('");
            // The date uses the user's JDateFormat, HtmlEncoded, followed by the hours and minutes
            // read from the Date object.
            __w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.User.Current().JDateFormat));
            __w.Write("', date) + ' ' + (date).getHours() + ':' + (date).getMinutes() + ' ");
            __w.Write(GARTATRO.Tr.Do("by", true));
            __w.Write(" <b>' + usr + '</b>');\r\n    }\r\n\r\n    $(document).on('click', '#inserttemplate', function (e) {\r\n        e.preventDefault();\r\n        StandardDialog('");
            __w.Write(GARTATRO.General.PathPrefix());
            // The template dialog passes window.fromuserid as clientid along with new=1.
            __w.Write("helpdesk/HelpdeskActions.aspx?action=selecttemplate&new=1&clientid=' + window.fromuserid, '");
            __w.Write(GARTATRO.Tr.Do("Insert template", true));
            this.WriteUTF8ResourceString(@__w, 236183, 958, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 237141, 718, true);
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("helpdesk/HelpdeskActions.aspx?action=selectknowledge&new=1', '");
            __w.Write(GARTATRO.Tr.Do("Insert KB link", true));
            this.WriteUTF8ResourceString(@__w, 237859, 766, true);
            // If the user confirms ignoring the ticket, the declarespam action is posted. When the
            // reply has no Error, the page navigates away.
            __w.Write(GARTATRO.Tr.Do("You are about to ignore this ticket", true));
            __w.Write(". ");
            __w.Write(GARTATRO.Tr.Do("Is this correct"));
            __w.Write("?';\r\n        CustomConfirmdialog(msg, function(data) {\r\n            if (data) {\r\n                $.post('");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("helpdesk/HelpdeskActions2.aspx?action=declarespam&tid=' + window.ticketid, function (data) {\r\n                    var ret = $.parseJSON(data);\r\n                    if(!ret.Error) {\r\n                        window.location = '");
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 238625, 369, true);
            __w.Write(GARTATRO.General.PathPrefix());
            // Opens the knowledge base in a new tab with the ticket id passed as tickart.
            __w.Write("Knowledgebase/Default.aspx?tickart=' + window.ticketid, '_blank');\r\n    });\r\n\r\n    $(document).on('click', '.editnote', function(e) {\r\n        e.preventDefault();\r\n        var element = $(this);\r\n        StandardDialog('");
            __w.Write(GARTATRO.General.PathPrefix());
            // The note id comes from the data-id attribute of the clicked element.
            __w.Write("helpdesk/HelpdeskActions.aspx?action=editnote&id=' + element.attr('data-id'), '");
            __w.Write(GARTATRO.Tr.Do("Edit note", true));
            this.WriteUTF8ResourceString(@__w, 238994, 619, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 239613, 266, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 239879, 448, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 240327, 1834, true);
            // This text replaces an attachment preview that cannot be shown. The ics branch that
            // follows posts to the server instead.
            __w.Write(GARTATRO.Tr.Do("Image cannot be displayed", true));
            __w.Write(".</span>');\r\n            });\r\n        }\r\n        else if(imgtxt == \"ics\") {\r\n            $.post('");
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 242161, 1117, true);
            __w.Write(GARTATRO.General.PathPrefix());
            // Both mouseover and mouseout on #attachmentdisplay hide it and reset its content to
            // the spinner, so the next preview starts from the loading image.
            __w.Write("img/spinner.gif\" width=\"32\" height=\"32\"/>');\r\n    });\r\n    \r\n    $(document).on('mouseover', '#attachmentdisplay', function() {\r\n        $('#attachmentdisplay').hide();\r\n        $('#attachmentdisplay').html('<img alt=\"\" src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("img/spinner.gif\" width=\"32\" height=\"32\"/>');\r\n    });\r\n    $(document).on('mouseout', '#attachmentdisplay', function() {\r\n        $('#attachmentdisplay').hide();\r\n        $('#attachmentdisplay').html('<img alt=\"\" src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 243278, 3026, true);
            __w.Write(GARTATRO.General.PathPrefix());
            // The aid parameter is appended only when window.assetid is non-empty. Example: with
            // '' the URL ends at cid; with '42' it gains &aid=42.
            __w.Write("helpdesk/HelpdeskActions.aspx?action=addasset&tid=' + window.ticketid + '&cid=' + window.fromuserid + (window.assetid == '' ? '' : ('&aid=' + window.assetid)), '");
            __w.Write(GARTATRO.Tr.Do("Add asset", true));
            // Each row in the reply's AddedRows adds one asset through Addasset, using the row's
            // first three cells; the forEach callback's first parameter is the row itself. Notes
            // then refresh after 150 ms.
            __w.Write("', function (data) {\r\n        var ret = $.parseJSON(data);\r\n\r\n        ret.AddedRows.forEach(function (key, val) {\r\n            Addasset(key[0], key[1], key[2]);\r\n        });\r\n        window.t = setTimeout(Getnewnotes, 150);\r\n    }, '");
            __w.Write(GARTATRO.Strings.UCaseFirst(GARTATRO.Tr.Do("Add", true)));
            // The add-to-assets click handler is bound only when window.assetid is non-empty.
            __w.Write("', tmprow);\r\n    });\r\n\r\n    if(window.assetid != '') \r\n    {\r\n        $(document).on('click', '#addtoassets', function(e) {\r\n            e.preventDefault();\r\n            $.post('");
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 246304, 617, true);
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("helpdesk/HelpdeskActions.aspx?action=edittickclient&tid=' + window.ticketid, '");
            __w.Write(GARTATRO.Tr.Do("Edit user data", true));
            this.WriteUTF8ResourceString(@__w, 246921, 2052, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 248973, 469, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 249442, 996, true);
            __w.Write(GARTATRO.General.PathPrefix());
            // Expanding swaps the icon to collapse.gif and sets data-expanded to '1'. Collapsing
            // hides the next element and puts back the expand icon.
            __w.Write("images/collapse.gif').attr('alt', 'collapse');\r\n            $(this).attr('data-expanded', '1');\r\n        }\r\n        else {\r\n            $(this).next().hide();\r\n            $(this).find('img').attr('src', '");
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 250438, 276, true);
            __w.Write(GARTATRO.General.PathPrefix());
            // The SLA dialogs share one pattern: tmprow is an object keyed by the ticket id, the
            // reply is parsed as JSON, an Error shows data.Emsg, and success schedules Getnewnotes
            // after 150 ms.
            __w.Write("helpdesk/HelpdeskActions.aspx?action=changesla&id=' + window.ticketid + '&one=1', '");
            __w.Write(GARTATRO.Tr.Do("Alter SLA", true));
            __w.Write("', function (data) {\r\n            data = JSON.parse(data);\r\n            if (data.Error) {\r\n                CustomAlert(data.Emsg, 'Error', 'error');\r\n            }\r\n            else window.t = setTimeout(Getnewnotes, 150);\r\n        }, '");
            __w.Write(GARTATRO.Strings.UCaseFirst(GARTATRO.Tr.Do("Alter", true)));
            __w.Write("', tmprow);\r\n    });\r\n    \r\n    $(document).on('click', '#addcustomsla', function() {\r\n        var tmprow = new Object();\r\n        tmprow[window.ticketid] = '';\r\n        StandardDialog('");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("helpdesk/HelpdeskActions.aspx?action=customsla&id=' + window.ticketid + '&one=1', '");
            __w.Write(GARTATRO.Tr.Do("Custom SLA", true));
            __w.Write("', function (data) {\r\n            data = JSON.parse(data);\r\n            if (data.Error) {\r\n                CustomAlert(data.Emsg, 'Error', 'error');\r\n            }\r\n            else window.t = setTimeout(Getnewnotes, 150);\r\n        }, '");
            __w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Ok", true)));
            // Removing the SLA asks for confirmation first, then posts with strids set to the
            // single ticket id.
            __w.Write("', tmprow);\r\n    });\r\n    \r\n    $(document).on('click', '#removesla', function() {\r\n        CustomConfirmdialog('");
            __w.Write(GARTATRO.Tr.Do("Are you sure you want to remove this SLA from the ticket", true));
            __w.Write("?', function(data) {\r\n            if (data) {\r\n                var strids = window.ticketid;\r\n                $.post('");
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 250714, 548, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 251262, 376, true);
            __w.Write(GARTATRO.General.PathPrefix());
            // The team, type and priority dialogs use the same StandardDialog argument order: URL
            // with tid, title, callback, button label, tmprow.
            __w.Write("helpdesk/HelpdeskActions.aspx?action=changeteams&tid=' + window.ticketid, '");
            __w.Write(GARTATRO.Tr.Do("Alter team", true));
            this.WriteUTF8ResourceString(@__w, 251638, 505, true);
            __w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Ok", true)));
            __w.Write("', tmprow);\r\n            }\r\n        });\r\n    });\r\n\r\n    $(document).on('click', '#changetype', function() {\r\n        var tmprow = new Object();\r\n        tmprow[window.ticketid] = '';\r\n        StandardDialog('");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("helpdesk/HelpdeskActions.aspx?action=changetypes&tid=' + window.ticketid, '");
            __w.Write(GARTATRO.Tr.Do("Alter ticket type", true));
            this.WriteUTF8ResourceString(@__w, 252143, 268, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 252411, 1005, true);
            __w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Strings.UCaseFirst(GARTATRO.Tr.Do("Alter", true))));
            __w.Write("', tmprow);\r\n    });\r\n    \r\n    $(document).on('click', '#changepriority', function() {\r\n        var tmprow = new Object();\r\n        tmprow[window.ticketid] = '';\r\n        StandardDialog('");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("helpdesk/HelpdeskActions.aspx?action=changepriorities&tid=' + window.ticketid, '");
            __w.Write(GARTATRO.Tr.Do("Alter ticket priority", true));
            this.WriteUTF8ResourceString(@__w, 253416, 351, true);
            __w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Strings.UCaseFirst(GARTATRO.Tr.Do("Alter", true))));
            // A data-type of '-1' posts immediately. Other types open the subscription dialog with
            // a title chosen by type: '2' gives the internal-notes title, the type tested in the
            // preceding slice gives the secondary-agent title, and any other value gives the
            // watch-only title.
            __w.Write("', tmprow);\r\n    });\r\n\r\n    $(document).on('click', '.addsubscriber', function() {\r\n        var strids = window.ticketid;\r\n        if ($(this).attr('data-type') == '-1') {\r\n            $.post('");
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 253767, 514, true);
            __w.Write(GARTATRO.Tr.Do("Secondary agent", true));
            __w.Write("';\r\n            else if($(this).attr('data-type') == '2') title = '");
            __w.Write(GARTATRO.Tr.Do("Internal notes only", true));
            __w.Write("';\r\n            else title = '");
            __w.Write(GARTATRO.Tr.Do("Watch Only", true));
            __w.Write("';\r\n            StandardDialog('");
            __w.Write(GARTATRO.General.PathPrefix());
            // The subscription type and the ticket id are passed on the query string.
            __w.Write("helpdesk/HelpdeskActions.aspx?action=addsubscription&type=' + $(this).attr('data-type') + '&id='+strids, '");
            __w.Write(GARTATRO.Tr.Do("Subscribe agent to ticket", true));
            this.WriteUTF8ResourceString(@__w, 254281, 398, true);
            // The subscriber-removal code is written only when the current user is an agent and
            // holds both EditTicketSubscriptions and EditTickets. Otherwise the script does not
            // contain it at all, so the browser has no removal handler to call.
            if(GARTATRO.User.Current().IsAgent() && GARTATRO.User.Current().IsInRole(Permission.EditTicketSubscriptions) && GARTATRO.User.Current().IsInRole(Permission.EditTickets)) { 
                this.WriteUTF8ResourceString(@__w, 254679, 302, true);
                __w.Write(GARTATRO.Tr.Do("Are you sure you want to remove this subscriber", true));
                this.WriteUTF8ResourceString(@__w, 254981, 1124, true);
                __w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(@__w, 256105, 667, true);
            } 
            // A data-length of '-2' opens the custom follow-up dialog. Other lengths are handled
            // in the next slice.
            __w.Write("\r\n\r\n    $(document).on('click', '.followupedit', function(e) {\r\n        e.preventDefault();\r\n        var element = $(this);\r\n        if($(this).attr('data-length') == '-2') {\r\n            StandardDialog('");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("helpdesk/HelpdeskActions.aspx?action=addcustomfollowup&id=' + window.ticketid, '");
            __w.Write(GARTATRO.Tr.Do("Add custom follow up", true));
            this.WriteUTF8ResourceString(@__w, 256772, 352, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 257124, 712, true);
            __w.Write(GARTATRO.Tr.Do("Assign Ticket", true));
            // After assigning, the agent span shows ret.AddedRows[0][1] with the title "Agent:
            // name". The title is then realigned, notes refresh after 150 ms and the ticket's
            // notification is removed.
            __w.Write("', function (data) {\r\n            var ret = $.parseJSON(data);\r\n            $(\"span.Cagent\").text(ret.AddedRows[0][1]).attr('title', '");
            __w.Write(GARTATRO.Tr.Do("Agent", true));
            __w.Write(": ' + ret.AddedRows[0][1]);\r\n            titlealign();\r\n            window.t = setTimeout(Getnewnotes, 150);\r\n            removeTicketNotification(window.ticketid);\r\n            var ticketid = window.ticketid;\r\n        }, '");
            __w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Assign", true)));
            this.WriteUTF8ResourceString(@__w, 257836, 597, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 258433, 522, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 258955, 1380, true);
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("helpdesk/HelpdeskActions.aspx?action=duplicateticket&id=' + window.ticketid, '");
            __w.Write(GARTATRO.Tr.Do("Duplicate ticket", true));
            // For a duplicate, the reply's Emsg field carries the error text on failure. On
            // success it is used as the new ticket id in the Ticket.aspx URL.
            __w.Write("', function (data) {\r\n            var ret = $.parseJSON(data);\r\n            if(ret.Error) {\r\n                CustomAlert(ret.Emsg, \"Error during saving to DB...\", \"error\");\r\n            }\r\n            else window.location = '");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("helpdesk/Ticket.aspx?tid=' + ret.Emsg;\r\n        });\r\n    });\r\n\r\n    $(document).on('click', '.deleteccuser', function(e) {\r\n        e.preventDefault();\r\n        var dit = $(this);\r\n        CustomConfirmdialog('");
            __w.Write(GARTATRO.Tr.Do("Are you sure you want to remove this CC user", true));
            this.WriteUTF8ResourceString(@__w, 260335, 1003, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 261338, 602, true);
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("helpdesk/HelpdeskActions.aspx?action=addccclient&tid=' + window.ticketid, '");
            __w.Write(GARTATRO.Tr.Do("Add CC user", true));
            this.WriteUTF8ResourceString(@__w, 261940, 298, true);
            // The alert text for the refusal path of the request in the preceding slice.
            __w.Write(GARTATRO.Tr.Do("You are not allowed to perform this action", true));
            __w.Write(".');\r\n            }\r\n        });\r\n    });\r\n    \r\n    $(document).on('click', '#removeccclient', function(e) {\r\n        e.preventDefault();\r\n        StandardDialog('");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("helpdesk/HelpdeskActions.aspx?action=removeccclient&tid=' + window.ticketid, '");
            __w.Write(GARTATRO.Tr.Do("Remove CC user(s)"));
            this.WriteUTF8ResourceString(@__w, 262238, 1021, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 263259, 359, true);
            // Asks for confirmation before a change that, according to the message text, lets
            // users see agents' names in e-mails.
            __w.Write(GARTATRO.Tr.Do("Users will be able to see agent's names in E-mails. Are you sure you want to change this", true));
            __w.Write("?';\r\n        var element = $(this);\r\n        CustomConfirmdialog(msg, function(data) {\r\n            if (data) {\r\n                $.post('");
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 263618, 769, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 264387, 560, true);
            __w.Write(GARTATRO.General.PathPrefix());
            // Assign to me uses the same assigntickets action with me=1 added.
            __w.Write("helpdesk/HelpdeskActions.aspx?action=assigntickets&me=1&id=' + window.ticketid, '");
            __w.Write(GARTATRO.Tr.Do("Assign to me", true));
            this.WriteUTF8ResourceString(@__w, 264947, 410, true);
            __w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Assign", true)));
            __w.Write("', tmprow);\r\n        }\r\n    });\r\n    \r\n    $(document).on('click', '#deleteticket', function (e) {\r\n        e.preventDefault();\r\n        CustomConfirmdialog('");
            // The delete confirmation joins two phrases with "? " and ends with "!".
            __w.Write(GARTATRO.Tr.Do("Are you sure you want to delete this ticket", true));
            __w.Write("? ");
            __w.Write(GARTATRO.Tr.Do("This action is irreversible", true));
            __w.Write("!', function (data) {\r\n            if (data) {\r\n                $.post('");
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 265357, 573, true);
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("helpdesk/HelpdeskActions.aspx?action=editdescription&id=' + window.ticketid, '");
            __w.Write(GARTATRO.Tr.Do("Edit ticket subject/description"));
            this.WriteUTF8ResourceString(@__w, 265930, 449, true);
            __w.Write(GARTATRO.General.PathPrefix());
            // The description history is opened with the ticket id alone, while editing the
            // description goes through the editdescription dialog above.
            __w.Write("helpdesk/HelpdeskActions.aspx?action=editdescriptionhistory&id=' + window.ticketid);\r\n    });\r\n\r\n    $(document).on('click', '.settimeworked', function(e) {\r\n        e.preventDefault();\r\n        var element = $(this);\r\n        StandardDialog('");
            __w.Write(GARTATRO.General.PathPrefix());
            // The time-worked dialog gets the note id from the clicked element's data-nid
            // attribute.
            __w.Write("helpdesk/HelpdeskActions.aspx?action=settimeworked&id=' + window.ticketid + '&nid=' + $(this).attr('data-nid'), '");
            __w.Write(GARTATRO.Tr.Do("Set time worked on", true));
            this.WriteUTF8ResourceString(@__w, 266379, 414, true);
        } else { 
            // This short slice is the whole script-specific part sent when access is not "1".
            this.WriteUTF8ResourceString(@__w, 266793, 262, true);
        } 
        // Both branches write this shared tail, which covers ticket search and attachment removal.
        // Search input problems put the "Not enough characters" or "Empty" text into
        // #ticketsearcherr.
        this.WriteUTF8ResourceString(@__w, 267055, 262, true);
        __w.Write(GARTATRO.Tr.Do("Not enough characters", true));
        __w.Write("!');\r\n            return;\r\n        } else {\r\n            $('#ticketsearcherr').html('");
        __w.Write(GARTATRO.Tr.Do("Empty", true));
        this.WriteUTF8ResourceString(@__w, 267317, 345, true);
        __w.Write(GARTATRO.General.PathPrefix());
        // The substring drops the first character of the search input. Example: an entry of
        // "T1234" opens ticket.aspx?tid=1234.
        __w.Write("helpdesk/ticket.aspx?tid=' + $('#ticketsearchleft').val().substring(1, $('#ticketsearchleft').val().length);\r\n            ShowLoading();\r\n            window.location = srchlnk;\r\n        }\r\n        else {\r\n            var srchlnk = '");
        __w.Write(GARTATRO.General.PathPrefix());
        this.WriteUTF8ResourceString(@__w, 267662, 409, true);
        __w.Write(GARTATRO.General.PathPrefix());
        // Removing an attachment from every note uses deleteattachment, passing both the id and
        // the fileid from the element's data. Removing it from a single note, below, passes only
        // the attachment id.
        __w.Write("helpdesk/HelpdeskActions.aspx?action=deleteattachment&attachmentid=' + attachmentElement.data('id') + '&fileid=' + attachmentElement.data('fileid');\r\n\r\n    CustomConfirmdialog('");
        __w.Write(GARTATRO.Tr.Do("Are you sure you want to remove this attachment from all notes of this ticket", true));
        this.WriteUTF8ResourceString(@__w, 268071, 747, true);
        __w.Write(GARTATRO.General.PathPrefix());
        __w.Write("helpdesk/HelpdeskActions.aspx?action=deletesingleattachment&attachmentid=' + attachmentElement.data('id');\r\n\r\n    CustomConfirmdialog('");
        __w.Write(GARTATRO.Tr.Do("Are you sure you want to remove this attachment", true));
        this.WriteUTF8ResourceString(@__w, 268818, 1352, true);
        #pragma warning restore 1591
    }
    #pragma warning disable 1591
    
    /// <summary>
    /// The order of steps matters. The string resource pointer must be set before
    /// __BuildControlTree installs the render delegate, because rendering resolves every slice
    /// against that resource. The dependencies are attached afterwards, and request validation is
    /// switched on last.
    /// </summary>
    [DebuggerNonUserCode()]
    protected override void FrameworkInitialize() {
        base.FrameworkInitialize();
        this.SetStringResourcePointer(js_ticket_js_aspx.@__stringResource, 0);
        this.@__BuildControlTree(this);
        this.AddWrappedFileDependencies(js_ticket_js_aspx.@__fileDependencies);
        // ValidateInput makes the request collections be checked when they are read. The later
        // Request["access"] and Request["tid"] lookups therefore go through that check, and a
        // value it rejects throws.
        this.Request.ValidateInput();
    }
    
    /// <summary>
    /// Returns a fixed number that identifies this page type to the framework.
    /// </summary>
    [DebuggerNonUserCode()]
    public override int GetTypeHashCode() {
        return 1956107652;
    }
    
    /// <summary>
    /// Entry point when ASP.NET calls the page as an IHttpHandler. It runs the standard page
    /// lifecycle, which ends in the render delegate.
    /// </summary>
    [DebuggerNonUserCode()]
    public override void ProcessRequest(HttpContext context) {
        base.ProcessRequest(context);
    }
}
}
