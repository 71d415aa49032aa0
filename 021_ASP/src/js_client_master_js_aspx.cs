/*
 * Builds a JavaScript response for ~/js/Client.master.js.aspx on each request by writing fixed
 * blocks from a shared string resource, with values from the request and the current user between
 * them. The constructor loads that resource and the file-dependency list once into static fields
 * that every instance reuses. FrameworkInitialize points the page at the resource, installs
 * __Render__control1 as the only renderer and turns on request validation. At render time the
 * script changes in two ways: pixel offsets depend on the customheader request value, and agents
 * get notification, ticket and reminder polling while other users get a single heartbeat call.
 */
using System.Web;

namespace ASP {
    [System.Runtime.CompilerServices.CompilerGlobalScope()]
    public class js_client_master_js_aspx : System.Web.UI.Page, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        /// <summary>
        /// Set after the first constructor run, so the resource read and the dependency wrapping
        /// happen once per type rather than once per request.
        /// </summary>
        private static bool __initialized;
        /// <summary>
        /// Resource that every WriteUTF8ResourceString call in the render method reads by offset
        /// and length; FrameworkInitialize must hand it to SetStringResourcePointer before anything
        /// renders.
        /// </summary>
        private static object __stringResource;
        private static object __fileDependencies;
        [System.Diagnostics.DebuggerNonUserCode()]
        public js_client_master_js_aspx() {
            // The same path is the only entry in the dependency list below, so a change to that
            // file invalidates this page type.
            this.AppRelativeVirtualPath = "~/js/Client.master.js.aspx";
            if ((__initialized == false)) {
                __stringResource = this.ReadStringResource();
                string[] dependencies;
                dependencies = new string[1];
                dependencies[0] = "~/js/Client.master.js.aspx";
                __fileDependencies = this.GetWrappedFileDependencies(dependencies);
                __initialized = true;
            }
            // ScriptTimeout is in seconds, and every construction of the page sets it again.
            base.Server.ScriptTimeout = 30000000;
        }

        /// <summary>
        /// Direct cast, so it throws InvalidCastException if the context's profile is not a
        /// DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// With false, handlers named like Page_Load are not wired up automatically, so all output
        /// comes from the render delegate.
        /// </summary>
        protected override bool SupportAutoEvents {
            get {
                return false;
            }
        }

        /// <summary>
        /// Direct cast to global_asax; it throws if the running application instance is of another
        /// type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(js_client_master_js_aspx __ctrl) {
            // Response metadata is set before any output: JavaScript in UTF-8, with view state and
            // event validation off because nothing posts back to this page.
            __ctrl.ContentType = "text/javascript";
            __ctrl.ResponseEncoding = "utf-8";
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            // Replaces normal child-control rendering, so __Render__control1 alone produces the
            // response body.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }

        /// <summary>
        /// Writes the script in a fixed order: each WriteUTF8ResourceString call copies one stored
        /// block (offset, length), and each __w.Write splices in a value, so the pieces form valid
        /// script only in exactly this sequence with nothing added or dropped.
        /// </summary>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            // 0x2760 minutes is seven days. The output depends on the current user and on query
            // values, so the no-cache policy set next takes precedence and it is not cached.
            base.Response.Expires = 0x2760;
            base.Response.Cache.SetCacheability(HttpCacheability.NoCache);
            // The final true marks the copied block as ASCII-only for the writer.
            this.WriteUTF8ResourceString(__w, 534394, 0x10d, true);
            // The returned prefix goes directly in front of relative paths such as images/… and
            // helpdesk/… in the script text.
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 534663, 0x2e2, true);
            // Emits the number subtracted in the script's right offset: customheader=1 gives 0,
            // anything else, including a missing value, gives 10.
            __w.Write(((base.Request["customheader"] == "1") ? 0 : 10));
            __w.Write(") + 'px'});\r\n    $('#unassignedticketsdiv .rightmenuitemarrow').css({'right' : userwidth + 199 - (");
            // Same test with 20: without customheader=1 the arrow sits at userwidth + 199 - (20)
            // px.
            __w.Write(((base.Request["customheader"] == "1") ? 0 : 20));
            __w.Write(") + 'px'});\r\n    $('#emailservererrorsdiv .rightmenuitemarrow').css({'right' : userwidth + 232 + parseInt('");
            // Inverse of the two above: 14 only when customheader=1, otherwise 0, placed inside a
            // parseInt('…') argument.
            __w.Write(((base.Request["customheader"] == "1") ? 14 : 0));
            this.WriteUTF8ResourceString(__w, 535401, 795, true);
            // Agents receive the notification, unassigned-ticket and event-reminder scripts; all
            // other users receive only the heartbeat call in the else branch.
            if (GARTATRO.User.Current().IsAgent()) {
                __w.Write("\r\n                $.getJSON(\'");
                __w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(__w, 536196, 0x116, true);
                // The user id is HTML-encoded before it is written into the getJSON request text.
                __w.Write(HttpUtility.HtmlEncode(GARTATRO.User.Current().UserID));
                this.WriteUTF8ResourceString(__w, 536474, 1103, true);
                __w.Write(GARTATRO.General.PathPrefix());
                // The script picks the bell image on the client from this.IsNew: an empty suffix
                // for new items, _grey otherwise.
                __w.Write("images/bell' + (this.IsNew ? '' : '_grey') + '.png\" align=\"top\" style=\"margin: 1px 7px 7px; visibility: hidden;\"\\/><br\\/><img title=\"clear\" alt=\"\" src=\"");
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("images/tick.png\" class=\"notificationcheck btn\" align=\"top\" style=\"margin: 1px 7px 7px;\"\\/><\\/td><\\/tr>');\r\n                        text = '<td width=\"100%\"><a class=\"stoppropagation\" style=\"display: block;\" href=\"");
                __w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(__w, 537577, 417, true);
                // The value returned by Tr.Do is written as-is, followed by the sender name in
                // bold.
                __w.Write(GARTATRO.Tr.Do("by", true));
                __w.Write(" <b>' + this.Name + '<\\/b>') + '<\\/div><div style=\"font-size: 11px;\">@' + (lastdate == '' ? $.dateFormat.date(this.Date, \"");
                // The user's DateFormatTime is written unencoded between double quotes as the
                // format argument of $.dateFormat.date.
                __w.Write(GARTATRO.User.Current().DateFormatTime);
                this.WriteUTF8ResourceString(__w, 537994, 645, true);
                __w.Write(GARTATRO.Tr.Do("No notifications", true));
                __w.Write(".<\\/td><\\/tr>');\r\n                    }\r\n                    $('#notifications a img').attr('src', '");
                __w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(__w, 538639, 464, true);
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("images/star.png\" alt=\"New\" width=\"16\" height=\"16\"\\/><\\/td>';\r\n                        table += '<td width=\"100%\"><a class=\"stoppropagation\" style=\"display: block;\" href=\"");
                __w.Write(GARTATRO.General.PathPrefix());
                // Each ticket row links to Ticket.aspx by TicketID; the type name on the next line
                // goes through jQuery text().html() before it is inserted.
                __w.Write("helpdesk/Ticket.aspx?tid=' + this.TicketID + '\"><b style=\"width: 100%;\">#' + this.TicketID + ': ' + this.Subject + '<\\/b>';\r\n                        table += '<div style=\"margin-top: 5px; color:' + this.TypeColor + ';\"><img align=\"absbottom\" alt=\"\" src=\"");
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("helpdesk/icons/' + this.Icon + '\" width=\"16\" height=\"16\"\\/>&nbsp;' + $('<div/>').text(this.TypeName).html() + '<\\/div>';\r\n                        table += '<div style=\"font-size: 11px; margin-top: 5px;\">@' + $.dateFormat.date(this.Date, \"");
                __w.Write(GARTATRO.User.Current().DateFormatTime);
                this.WriteUTF8ResourceString(__w, 539103, 760, true);
                __w.Write(GARTATRO.Tr.Do("No new tickets", true));
                __w.Write(".<\\/td><\\/tr>';\r\n                    }\r\n                    $('#unassignedticketsdiv').append(table + '<\\/tbody><\\/table><\\/div>');\r\n                    $('#unassignedtickets > a img').attr('src', '");
                __w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(__w, 539863, 493, true);
                __w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(__w, 540356, 527, true);
                __w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(__w, 540883, 416, true);
                __w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(__w, 541299, 442, true);
                __w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(__w, 541741, 329, true);
                __w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(__w, 542070, 318, true);
                __w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(__w, 542388, 509, true);
                __w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(__w, 542897, 2224, true);
                __w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(__w, 545121, 594, true);
                __w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(__w, 545715, 515, true);
                __w.Write(GARTATRO.Tr.Do("by", true));
                __w.Write(" ' + data.EventReminders[j].User.Name + '</b><br/>';\r\n                                event += '<b style=\"color: #334499; font-weight: normal; font-size: 11px;\">@' + new moment(data.EventReminders[j].Date).format(\"");
                // JMomentShortTimeFormat becomes the moment format string for each reminder's
                // date.
                __w.Write(GARTATRO.User.Current().JMomentShortTimeFormat);
                this.WriteUTF8ResourceString(__w, 546230, 378, true);
                __w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(__w, 546608, 435, true);
                // The script chooses between the full JMomentFormat and the short time format on
                // the client; both are written here.
                __w.Write(GARTATRO.User.Current().JMomentFormat);
                __w.Write("';\r\n                                }else {\r\n                                    nextDateFormat = '");
                __w.Write(GARTATRO.User.Current().JMomentShortTimeFormat);
                this.WriteUTF8ResourceString(__w, 547043, 465, true);
                __w.Write(GARTATRO.Tr.Do("all day", true));
                this.WriteUTF8ResourceString(__w, 547508, 939, true);
                __w.Write(GARTATRO.Tr.Do("Snooze", true));
                this.WriteUTF8ResourceString(__w, 548447, 266, true);
                __w.Write(GARTATRO.Tr.Do("Dismiss", true));
                this.WriteUTF8ResourceString(__w, 548713, 1370, true);
            }
            else {
                // Non-agents only send a GET to SessionHeartbeat.ashx.
                __w.Write("\r\n                $.get(\'");
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("helpdesk/SessionHeartbeat.ashx'); \r\n            ");
            }
            // Both branches end here, and the output closes the enclosing script block and starts
            // its else path, which is the same for every user.
            __w.Write("\r\n        }\r\n        else $.get('");
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 550083, 0x1aa, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 550509, 655, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 551164, 2383, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 553547, 543, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 554090, 675, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 554765, 398, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 555163, 865, true);
            __w.Write(GARTATRO.General.PathPrefix());
            // Opens the jump-to-ticket dialog; the response is parsed as JSON, and the browser
            // navigates only when it has no Error.
            __w.Write("helpdesk/HelpdeskActions.aspx?action=jumptoticket\', \'");
            __w.Write(GARTATRO.Tr.Do("Go to ticket nr", true));
            __w.Write("', function (data) {\r\n        var dat = JSON.parse(data);\r\n        if (!dat.Error) {\r\n            window.location = '");
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 556028, 776, true);
            __w.Write(GARTATRO.General.PathPrefix());
            // After the clear request the script hides the counter span and shows a single "No
            // notifications" row without waiting for the response.
            __w.Write("helpdesk/HelpdeskActions2.aspx?action=clearallnotifications\');\r\n    $(\'#notifications span\').hide();\r\n    $(\'#notificationsdiv table tbody\').append(\'<tr><td style=\"padding-left:5px\">");
            __w.Write(GARTATRO.Tr.Do("No notifications", true));
            __w.Write(".<\\/td><\\/tr>');\r\n    $('#notifications a img').attr('src', '");
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 556804, 654, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 557458, 380, true);
            __w.Write(GARTATRO.General.PathPrefix());
            // Posts the inactive-agent acknowledgement and removes the clicked element's parent
            // from the page.
            __w.Write("helpdesk/HelpdeskActions2.aspx?action=inactiveagenterror\');\r\n    $(this).parent().remove();\r\n});");
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(__stringResource, 0);
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(__fileDependencies);
            // Makes later reads of the request collections validated, including
            // Request["customheader"] in the render method, so suspicious input throws
            // HttpRequestValidationException when it is read.
            this.Request.ValidateInput();
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return -2038760778;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
