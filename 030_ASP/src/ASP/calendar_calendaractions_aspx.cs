/*
 * Builds the calendar event dialog. It acts only on a first, non-postback request whose action is
 * scheduleinfo or cloneevent. It first writes the dialog's script, then renders one post form. The
 * form shows an existing event when an id is given, or defaults for a new one. FrameworkInitialize
 * points the page at a shared string resource, builds a control tree holding only that form, and
 * installs two render delegates: the page-level one writes the script and then renders the form,
 * and the form's own delegate writes every field. The fields come from three database queries on
 * the schedule, its agents and its teams, and from cached event types, agents and teams. One
 * editAllowed flag decides whether most inputs carry the disabled attribute.
 */
namespace ASP {
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Configuration;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.DynamicData;
    using System.Web.Profile;
    
    
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class calendar_calendaractions_aspx : global::Calendar_CalendarActions, System.Web.IHttpHandler {
        
        /// <summary>
        /// Static, so it is shared by every instance of this page type. Until the first constructor
        /// call sets it, each new instance repeats the resource and dependency load below. After
        /// that, instances reuse the two static fields as they are.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the page's string resource returned by ReadStringResource. FrameworkInitialize
        /// passes it to SetStringResourcePointer, and every WriteUTF8ResourceString call in the
        /// render methods then copies a fixed span of static markup from it by offset and length.
        /// That is why the offsets must match the resource this field holds.
        /// </summary>
        private static object @__stringResource;
        
        /// <summary>
        /// Wrapped dependency list built from the markup file and its code file.
        /// FrameworkInitialize attaches it to each instance through AddWrappedFileDependencies.
        /// </summary>
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public calendar_calendaractions_aspx() {
            this.AppRelativeVirtualPath = "~/Calendar/CalendarActions.aspx";
            // Because the flag is set only after both static fields are filled, a constructor that
            // fails partway leaves the flag false. The next instance then tries the whole load
            // again.
            if ((global::ASP.calendar_calendaractions_aspx.@__initialized == false)) {
                global::ASP.calendar_calendaractions_aspx.@__stringResource = this.ReadStringResource();
                string[] dependencies;
                dependencies = new string[2];
                dependencies[0] = "~/Calendar/CalendarActions.aspx";
                dependencies[1] = "~/Calendar/CalendarActions.aspx.cs";
                // The two paths are the .aspx markup and its .aspx.cs code file. Both are wrapped
                // together so they can be attached as one object per instance.
                global::ASP.calendar_calendaractions_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.calendar_calendaractions_aspx.@__initialized = true;
            }
            // Sits outside the guarded block, so it runs on every construction and sets the script
            // timeout of the current request each time, not just once per type.
            this.Server.ScriptTimeout = 30000000;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlfrmScheduleEvent() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.frmScheduleEvent = @__ctrl;
            @__ctrl.ID = "frmScheduleEvent";
            @__ctrl.Method = "post";
            @__ctrl.Enctype = "multipart/form-data";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "height: 625px; width: 661px;");
            // The form's children are never created. @__RenderfrmScheduleEvent writes all of the
            // markup directly when the form renders, so any field change belongs in that method.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderfrmScheduleEvent));
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the whole event form into the writer. The flow is: look up the event and whether
        /// it may be edited, load the schedule row with its repeat, ticket, creator and
        /// last-altered data, then load the assigned agents and teams. From these it emits each
        /// field, pre-filled from row 0 when a row exists and from request values or defaults
        /// otherwise. If an id was given but no row came back, it writes only a script that shows
        /// an error and tears the dialog down.
        /// </summary>
        private void @__RenderfrmScheduleEvent(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n");
            // Defaults to true, so a new event (no id) is always editable. Only an existing event
            // asks EventController.IsEventEditable.
            bool editAllowed = true;
            GARTATRO.Models.Event eventsModel = null;
            
            // The id is parsed with int.Parse, so a non-numeric id throws here. This method has no
            // handler for that exception.
            if ((this.Request["id"] != null)) {
                eventsModel = GARTATRO.Controllers.EventController.GetCachedEvent(int.Parse(this.Request["id"]));
                editAllowed = GARTATRO.Controllers.EventController.IsEventEditable(eventsModel);
            }
            // LEFT JOINs keep the schedule row even when it has no creator, repeat rule, ticket or
            // last editor. The missing columns come back as DBNull, and DBNull.ToString() yields
            // an empty string, which is why the checks below compare with "". Without an id the
            // parameter is bound to "0" instead of null.
            DataTable data = GARTATRO.DB.ExecuteDataset(@"SELECT htblschedule.title, htblschedule.description, htblschedule.[date], htblschedule.[enddate], htblschedule.typeid, htblschedule.allday,
                                        htblschedule.createdby, htblusers.name, htblschedule.status, htblschedule.ticketid, htblschedulerepeat.repeatid, htblschedulerepeat.repeattype, htblschedulerepeat.amount, htblschedulerepeat.dayofmonth, 
                                        htblschedulerepeat.ends, htblschedulerepeat.occurrences, htblschedulerepeat.weekdays, htblschedulerepeat.day, htblschedulerepeat.enddate AS repeatenddate,
                                        htblticket.subject, htblschedule.reminder, htblschedule.[public], htblusers_2.name AS name2 FROM htblschedule 
                                        LEFT JOIN htblagents ON htblagents.agentid = htblschedule.createdBy
                                        LEFT JOIN htblusers ON htblusers.userid = htblagents.userid 
                                        LEFT JOIN htblschedulerepeat ON htblschedule.scheduleid = htblschedulerepeat.scheduleid 
                                        LEFT JOIN htblticket ON htblticket.ticketid = htblschedule.ticketid 
                                        LEFT JOIN htblusers AS htblusers_2 ON htblusers_2.userid = htblschedule.alteredby
                                        WHERE htblschedule.scheduleid=@p1", GARTATRO.DB.NewDBParameter("@p1", this.Request["id"] ?? "0"));
            
            // Inner joins, so only agents that resolve to a user and are active (htblagents.active
            // = 1) count as assigned. The rows are ordered by user name, and that order is the
            // order of the Selected list rendered later.
            DataTable scheduleagents = GARTATRO.DB.ExecuteDataset(@"SELECT htblscheduleagents.AgentID, htblscheduleagents.editAllowed, htblusers.name FROM htblscheduleagents 
                                        JOIN htblagents on htblagents.agentid = htblscheduleagents.AgentID
                                        JOIN htblusers on htblusers.userid = htblagents.userid
                                        JOIN htblschedule on htblschedule.scheduleid = htblscheduleagents.ScheduleID
                                        WHERE htblschedule.scheduleid = @scheduleid AND htblagents.active = 1
                                        ORDER BY htblusers.name", GARTATRO.DB.NewDBParameter("@scheduleid", this.Request["id"] ?? "0"));
            
            // Loads the teams assigned to the event with each team's colour, name and per-team
            // editAllowed flag, sorted by team name for the Selected teams table.
            DataTable scheduleteams = GARTATRO.DB.ExecuteDataset(@"SELECT htblscheduleteams.TeamID, htblscheduleteams.editAllowed, htblteams.color, htblteams.teamname FROM htblscheduleteams 
                                        JOIN htblschedule on htblschedule.scheduleid = htblscheduleteams.ScheduleID
                                        JOIN htblteams on htblteams.teamid = htblscheduleteams.teamid
                                        WHERE htblschedule.scheduleid = @scheduleid
                                        ORDER BY htblteams.teamname", GARTATRO.DB.NewDBParameter("@scheduleid", this.Request["id"] ?? "0"));
            
            // Cloned copy of the cached event types keyed by id. Its values fill the Type
            // drop-down below, and their IsDefault flag picks the preselected type for a new
            // event.
            System.Collections.Generic.Dictionary<int, GARTATRO.Models.EventType> eventTypes = GARTATRO.Controllers.EventTypeController.GetClonedCachedEventTypes();
            
            // The form renders only when the schedule row was found or no id was sent, meaning a
            // new event. An id with no row falls through to the deleted-event script at the end.
            // The branch returns early so that script is never written after a form.
            if ((((data.Rows.Count > 0) 
                        || (this.Request["id"] == null))) == true) {
                @__w.Write("\r\n    <table width=\"100%\">\r\n    ");
                // The header rows (Delete, Make me creator, Creator, Last altered by) exist only
                // for an existing event. For a new event they are skipped.
                if ((this.Request["id"] != null)) {
                    @__w.Write("\r\n        <tr>\r\n            <td>\r\n            </td>\r\n            <td>\r\n                ");
                    // The Delete button is written only for an editable event. A read-only event
                    // simply lacks the element, so its script handler finds nothing to bind to.
                    if (editAllowed) {
                        @__w.Write("<a href=\"#\" id=\"deleteevent\" class=\"btn\" style=\"float:right\">\r\n                    <img align=\"absbottom\" src=\"" +
                                GARTATRO.General.PathPrefix() +
                                "images/delete16.png\" alt=\"\" width=\"16\" height=\"16\" />&nbsp;" +
                                GARTATRO.Tr.Do("Delete") +
                                "</a>\r\n                ");
                    }
                    // The creator-transfer button needs the cached event and a true result from
                    // IsTeamleadOfParticipant for its id. The inner condition reduces to "no
                    // creator, or a creator other than the current agent". So the current agent
                    // never gets the button on an event they already created.
                    if (((eventsModel != null) 
                                && GARTATRO.Controllers.EventController.IsTeamleadOfParticipant(eventsModel.EventID))) {
                        if (((((eventsModel.Creator != null) 
                                        && (eventsModel.Creator.AgentID != GARTATRO.User.Current().AgentID)) 
                                    || (eventsModel.Creator == null)))) {
                            // The event id is HTML-encoded before it goes into the data-eventid
                            // attribute, because it comes straight from the query string.
                            @__w.Write("<a href=\"#\" id=\"makeMeCreator\" class=\"btn\" style=\"float: right; margin-right: 10px\" data-eventid=\"" +
                                    System.Web.HttpUtility.HtmlEncode(this.Request["id"]) +
                                    "\">\r\n                    <img align=\"absbottom\" src=\"" +
                                    GARTATRO.General.PathPrefix() +
                                    "images/agent_transfer.png\" alt=\"\" width=\"16\" height=\"16\" />&nbsp;" +
                                    GARTATRO.Tr.Do("Make me creator") +
                                    "</a>\r\n                ");
                        }
                    }
                    // A creator name that is blank, whitespace or DBNull (left join miss, ToString
                    // gives "") is shown as "System". Any other name is HTML-encoded.
                    @__w.Write("\r\n                \r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td>\r\n                <label>\r\n                    " +
                            System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Creator")) +
                            ":</label>\r\n            </td>\r\n            <td>\r\n                " +
                            System.Web.HttpUtility.HtmlEncode(((string.IsNullOrWhiteSpace(data.Rows[0]["name"].ToString()) 
                                            == true) ? "System" : data.Rows[0]["name"])) +
                            "\r\n            </td>\r\n        </tr>\r\n        ");
                    // name2 comes from the left join on alteredby. A DBNull there gives "" and
                    // hides the whole row, so events that were never altered show no "Last altered
                    // by" line.
                    if ((data.Rows[0]["name2"].ToString() != "")) {
                        @__w.Write("\r\n            <tr>\r\n            <td>\r\n                <label>\r\n                    " +
                                System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Last altered by")) +
                                ":</label>\r\n            </td>\r\n            <td>\r\n                " +
                                System.Web.HttpUtility.HtmlEncode(data.Rows[0]["name2"]) +
                                "\r\n            </td>\r\n        </tr> \r\n        ");
                    }
                }
                @__w.Write("\r\n        <tr>\r\n            <td>\r\n                <label for=\"title\">" +
                        System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Title")) +
                        ":</label>\r\n            </td>\r\n            <td>\r\n                ");
                // Title source order: the stored title for an existing row. Otherwise, when tid is
                // present and the user has access to that ticket, the ticket number and subject.
                // Otherwise empty.
                string title = "";
                
                if ((data.Rows.Count > 0)) {
                    title = ((string)(data.Rows[0]["title"]));
                }
                    
                else {
                    // The tid value is parsed with int.Parse both for the access check and for
                    // GetTicket. HasTicketAccess must return true before the ticket is loaded.
                    if ((this.Request["tid"] != null) 
                                && (GARTATRO.Controllers.TicketController.HasTicketAccess(int.Parse(this.Request["tid"]), false, null, null, null) == true)) {
                        var titleTicket = GARTATRO.Controllers.TicketController.GetTicket(int.Parse(this.Request["tid"]));
                        if ((titleTicket != null)) {
                            // For tid=42 with subject "Printer down", the title becomes "#42:
                            // Printer down". The result is HTML-encoded when written into the
                            // value attribute.
                            title = (("#" 
                                            + (this.Request["tid"] + (": " 
                                                + titleTicket.Subject))));
                        }
                    }
                }
                @__w.Write("\r\n                <input id=\"title\" type=\"text\" name=\"title\" value=\"" +
                        System.Web.HttpUtility.HtmlEncode(title) +
                        "\" style=\"width: 100%;\" class=\"required stylish\" ");
                // Every editable control below repeats this check and appends the bare disabled
                // attribute. A disabled input is left out of the form post, so a read-only dialog
                // submits none of these fields.
                if ((editAllowed == false)) {
                    @__w.Write("disabled");
                }
                @__w.Write("/>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td valign=\"top\">\r\n                <label for=\"description\">" +
                        System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Description")) +
                        ":</label>\r\n            </td>\r\n            <td>\r\n                <textarea id=\"description\" name=\"description\" rows=\"5\" cols=\"36\" style=\"width: 100%;\"\r\n                    class=\"stylish\" ");
                if ((editAllowed == false)) {
                    @__w.Write("disabled");
                }
                // With no row the textarea is empty. Otherwise the stored description is written
                // encoded between the tags, so line breaks in it are kept.
                @__w.Write(">" +
                        System.Web.HttpUtility.HtmlEncode(((data.Rows.Count > 0) ? data.Rows[0]["description"] : "")) +
                        "</textarea>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td>\r\n                <label for=\"type\" style=\"margin-top: -6px;\">\r\n                    " +
                        System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Type")) +
                        ":</label>\r\n            </td>\r\n            <td>\r\n                <select id=\"type\" name=\"type\" class=\"stylish\" style=\"width: 248px\" ");
                if ((editAllowed == false)) {
                    @__w.Write("disabled");
                }
                @__w.Write(">\r\n                    ");
                // One option per cached event type. The text colour comes from the type's Color,
                // and the label comes from GetNameTranslation.
                foreach (GARTATRO.Models.EventType eventType in eventTypes.Values) {
                    @__w.Write("\r\n                    <option value=\"");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(eventType.EventTypeID));
                    @__w.Write("\" style=\"color: ");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(eventType.Color));
                    @__w.Write("\" ");
                    // For an existing row, the type whose id equals typeid is selected. For a new
                    // event, each type flagged IsDefault is selected. A DBNull typeid makes the
                    // int cast throw, the exception is swallowed, and no option is marked, so the
                    // browser shows the first option.
                    try {
                        if ((((((data.Rows.Count > 0) 
                                        && (eventType.EventTypeID == ((int)(data.Rows[0]["typeid"])))) 
                                    || ((data.Rows.Count == 0) 
                                        && (eventType.IsDefault == true)))) == true)) {
                            @__w.Write("selected=\"selected\"\r\n                        ");
                        }
                    }
                    catch (Exception) {
                    }
                    @__w.Write(">\r\n                        ");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(eventType.GetNameTranslation()));
                    @__w.Write("</option>\r\n                    ");
                }
                // The ticket cell has three shapes. With a tid in the request it shows that ticket
                // as plain text. With a stored ticket it shows a link or number plus Remove/Change
                // buttons. With neither it shows only a Select button.
                @__w.Write("\r\n                </select>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td valign=\"top\">\r\n                <label for=\"changescheduleticket\">" +
                        GARTATRO.Tr.Do("Ticket") +
                        ":</label>\r\n            </td>\r\n            <td id=\"scheduletickettd\">\r\n                ");
                if ((this.Request["tid"] != null)) {
                    // With ticket access the subject is shown in a truncated div. Without access
                    // only the encoded ticket number is shown, so the subject does not leak.
                    if ((GARTATRO.Controllers.TicketController.HasTicketAccess(int.Parse(this.Request["tid"]), false, null, null, null) == true)) {
                        @__w.Write("\r\n                                    <div style=\"color: #00A1FF;width: 230px; overflow: hidden; white-space: nowrap; text-overflow: ellipsis\">#" +
                                System.Web.HttpUtility.HtmlEncode(this.Request["tid"]) +
                                ": " +
                                System.Web.HttpUtility.HtmlEncode(GARTATRO.Controllers.TicketController.GetTicket(int.Parse(this.Request["tid"])).Subject) +
                                "</div>\r\n                            ");
                    }
                    else {
                        @__w.Write("\r\n                                    <span style=\"color: #00A1FF;\">#" +
                                System.Web.HttpUtility.HtmlEncode(this.Request["tid"]) +
                                "</span>\r\n                            ");
                    }
                }
                else {
                    // subject comes from the left join on htblticket. An empty string here means
                    // either no ticket on the event or no matching ticket row, and both cases go
                    // to the Select button.
                    if ((((data.Rows.Count > 0) ? data.Rows[0]["subject"].ToString() : "") != "")) {
                        // ticketid is cast straight to int. This branch is reached only when the
                        // subject is non-empty, which requires a joined ticket row and therefore a
                        // ticket id.
                        if ((GARTATRO.Controllers.TicketController.HasTicketAccess(((int)(data.Rows[0]["ticketid"])), false, null, null, null) == true)) {
                            @__w.Write("\r\n                                <a href=\"" +
                                    GARTATRO.General.PathPrefix() +
                                    "helpdesk/Ticket.aspx?tid=" +
                                    data.Rows[0]["ticketid"] +
                                    "\">#" +
                                    data.Rows[0]["ticketid"] +
                                    ":&nbsp;" +
                                    System.Web.HttpUtility.HtmlEncode(data.Rows[0]["subject"]) +
                                    "</a>\r\n                        ");
                        }
                        else {
                            @__w.Write("\r\n                                <span style=\"color: #00A1FF;\">#" +
                                    data.Rows[0]["ticketid"] +
                                    "</span>\r\n                        ");
                        }
                        @__w.Write("\r\n                        <br/>\r\n                        ");
                        // Remove and Change buttons appear only when the event is editable. A
                        // read-only event shows just the link or number.
                        if (editAllowed) {
                            @__w.Write("\r\n                            <a href=\"#\" id=\"deletescheduleticket\" class=\"btn\" style=\"margin-top: 5px; margin-right: 5px;\"><img align=\"absbottom\" alt=\"\" src=\"" +
                                    GARTATRO.General.PathPrefix() +
                                    "images/delete16.png\" width=\"16\" height=\"16\"/>&nbsp;" +
                                    System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Remove")) +
                                    "</a>\r\n                            <a href=\"#\" id=\"changescheduleticket\" class=\"btn\" style=\"margin-top: 5px;\"><img align=\"absbottom\" alt=\"\" src=\"" +
                                    GARTATRO.General.PathPrefix() +
                                    "images/page_edit.png\" width=\"16\" height=\"16\"/>&nbsp;" +
                                    System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Change")) +
                                    "</a>\r\n                        ");
                        }
                    }
                    else {
                        // In the no-ticket case the Select button is always written but gets a
                        // disabled CSS class when the event is read-only. This is a class, not an
                        // attribute, so blocking clicks is up to the page's CSS and script.
                        @__w.Write("\r\n                        <a href=\"#\" id=\"changescheduleticket\" class=\"btn " +
                                ((editAllowed == false) 
                                    ? "disabled" : "") +
                                "\"><img align=\"absbottom\" alt=\"\" src=\"" +
                                GARTATRO.General.PathPrefix() +
                                "images/page_edit.png\" width=\"16\" height=\"16\"/>&nbsp;" +
                                System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Select")) +
                                "</a>\r\n                    ");
                    }
                }
                // Copies a span of static markup from the page's string resource, positioned by
                // offset and length. The dynamic all-day checkbox written next is placed inside
                // that markup.
                this.WriteUTF8ResourceString(@__w, 38750, 428, true);
                // For an existing event the all-day box mirrors the stored allday bit. The row
                // must exist here, because the gate above only lets an id through when a row was
                // found.
                if ((this.Request["id"] != null)) {
                    @__w.Write("\r\n                                        <input id=\"alllday\" name=\"alllday\" type=\"checkbox\" ");
                    if (((data.Rows.Count > 0) 
                                && (bool)(data.Rows[0]["allday"]))) {
                        @__w.Write("checked=\"checked\"\r\n                                            ");
                    }
                    if ((editAllowed == false)) {
                        @__w.Write("disabled");
                    }
                    @__w.Write("/>\r\n                                        ");
                }
                else {
                    // For a new event the box is checked only when the query string carries
                    // allday=1. The caller preselects it this way when the dialog is opened for an
                    // all-day slot.
                    @__w.Write("\r\n                                        <input id=\"alllday\" name=\"alllday\" type=\"checkbox\" ");
                    try {
                        if ((this.Request["allday"] == "1")) {
                            @__w.Write("checked=\"checked\"\r\n                                            ");
                        }
                    }
                    catch (Exception ex) {
                    }
                    if ((editAllowed == false)) {
                        @__w.Write("disabled");
                    }
                    @__w.Write("/>\r\n                                        ");
                }
                // The all-day label is translated and then passed through Strings.UCaseFirst
                // before it is written.
                @__w.Write("\r\n                                    </td>\r\n                                    <td valign=\"top\">\r\n                                        <label style=\"white-space: nowrap;\" for=\"alllday\">\r\n                                            " +
                        GARTATRO.Strings.UCaseFirst(GARTATRO.Tr.Do("All day")));
                this.WriteUTF8ResourceString(@__w, 39178, 490, true);
                @__w.Write(GARTATRO.Tr.Do("Start") +
                        ":</label>\r\n            </td>\r\n            <td>\r\n                ");
                // Start date and time for an existing event come from the stored date column,
                // written in the current user's DateFormat and as a 24-hour HH:mm time.
                if ((this.Request["id"] != null)) {
                    @__w.Write("\r\n                <input class=\"datepicker stylish start\" style=\"width: 106px;\" type=\"text\" id=\"startdate\"\r\n                    value=\"");
                    try {
                        // A DBNull date makes the cast throw, and the fallback writes the current
                        // date in the same format, so the field is never left empty.
                        @__w.Write(((System.DateTime)(data.Rows[0]["date"])).ToString(GARTATRO.User.Current().DateFormat));
                    }
                    catch (System.Exception ex) {
                        this.Response.Write(System.DateTime.Now.ToString(GARTATRO.User.Current().DateFormat));
                    }
                    @__w.Write("\"\r\n                    name=\"startdate\" ");
                    if ((editAllowed == false)) {
                        @__w.Write("disabled");
                    }
                    @__w.Write("/>\r\n                &nbsp;<input style=\"width: 107px; margin: 0 auto;\" id=\"txtStart\" name=\"txtStart\" class=\"time stylish start\"\r\n                    value=\"");
                    try {
                        // The time goes through ToString and DateTime.Parse instead of a cast. A
                        // null date gives "", Parse throws, and the fallback is the current time.
                        @__w.Write(System.DateTime.Parse(data.Rows[0]["date"].ToString()).ToString("HH:mm"));
                    }
                    catch (System.Exception ex) {
                        this.Response.Write(System.DateTime.Now.ToString("HH:mm"));
                    }
                    @__w.Write("\" ");
                    if ((editAllowed == false)) {
                        @__w.Write("disabled");
                    }
                    @__w.Write("/>\r\n                ");
                }
                else {
                    // A new event's start comes from the date query parameter. A missing date
                    // makes Parse throw, as does one the server culture cannot read, and the
                    // current date and time are used instead.
                    @__w.Write("\r\n                <input class=\"datepicker stylish start\" style=\"width: 106px;\" type=\"text\" id=\"startdate\"\r\n                    value=\"");
                    try {
                        @__w.Write(System.DateTime.Parse(this.Request["date"]).ToString(GARTATRO.User.Current().DateFormat));
                    }
                    catch (System.Exception ex) {
                        this.Response.Write(System.DateTime.Now.ToString(GARTATRO.User.Current().DateFormat));
                    }
                    @__w.Write("\"\r\n                    name=\"startdate\" ");
                    if ((editAllowed == false)) {
                        @__w.Write("disabled");
                    }
                    @__w.Write("/>\r\n                &nbsp;<input style=\"width: 107px; margin: 0 auto;\" id=\"txtStart\" name=\"txtStart\" class=\"time stylish start\"\r\n                    value=\"");
                    try {
                        @__w.Write(System.DateTime.Parse(this.Request["date"]).ToString("HH:mm"));
                    }
                    catch (System.Exception ex) {
                        this.Response.Write(System.DateTime.Now.ToString("HH:mm"));
                    }
                    @__w.Write("\" ");
                    if ((editAllowed == false)) {
                        @__w.Write("disabled");
                    }
                    @__w.Write("/>\r\n                ");
                }
                // The End row mirrors the Start row, except that the time fallbacks add one hour,
                // so a new or unreadable end defaults to an hour after now.
                @__w.Write("\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td>\r\n                <label for=\"enddate\" style=\"margin-top: -6px;\">\r\n                    " +
                        GARTATRO.Tr.Do("End") +
                        ":</label>\r\n            </td>\r\n            <td>\r\n                ");
                // An existing event's end date and time come from the stored enddate column, with
                // the same DBNull fallbacks as the start fields.
                if ((this.Request["id"] != null)) {
                    @__w.Write("\r\n                <input class=\"datepicker stylish end\" style=\"width: 106px;\" type=\"text\" id=\"enddate\"\r\n                    value=\"");
                    try {
                        @__w.Write(((System.DateTime)(data.Rows[0]["enddate"])).ToString(GARTATRO.User.Current().DateFormat));
                    }
                    catch (System.Exception ex) {
                        this.Response.Write(System.DateTime.Now.ToString(GARTATRO.User.Current().DateFormat));
                    }
                    @__w.Write("\"\r\n                    name=\"enddate\" ");
                    if ((editAllowed == false)) {
                        @__w.Write("disabled");
                    }
                    @__w.Write(" />\r\n                &nbsp;<input style=\"width: 107px; margin: 0 auto;\" id=\"txtEnd\" name=\"txtEnd\" class=\"time stylish end\"\r\n                    value=\"");
                    try {
                        // The end time is formatted with the invariant culture while the start
                        // time uses the current culture. With the custom "HH:mm" pattern, the
                        // difference shows only in the time separator.
                        @__w.Write(System.DateTime.Parse(data.Rows[0]["enddate"].ToString()).ToString("HH:mm", System.Globalization.CultureInfo.InvariantCulture));
                    }
                    catch (System.Exception ex) {
                        this.Response.Write(System.DateTime.Now.AddHours(1).ToString("HH:mm"));
                    }
                    @__w.Write("\" ");
                    if ((editAllowed == false)) {
                        @__w.Write("disabled");
                    }
                    @__w.Write("/>\r\n                ");
                }
                else {
                    // This end-date input writes no disabled check. A new event keeps editAllowed
                    // at its default of true, so the output is the same either way.
                    @__w.Write("\r\n                <input class=\"datepicker stylish end\" style=\"width: 106px;\" type=\"text\" id=\"enddate\"\r\n                    value=\"");
                    try {
                        @__w.Write(System.DateTime.Parse(this.Request["date"]).ToString(GARTATRO.User.Current().DateFormat));
                    }
                    catch (System.Exception ex) {
                        this.Response.Write(System.DateTime.Now.ToString(GARTATRO.User.Current().DateFormat));
                    }
                    @__w.Write("\"\r\n                    name=\"enddate\" />\r\n                &nbsp;<input style=\"width: 107px; margin: 0 auto;\" id=\"txtEnd\" name=\"txtEnd\" class=\"time stylish end\"\r\n                    value=\"");
                    try {
                        // A timed new event ends one hour after the requested time, while an
                        // all-day request (allday=1) keeps the same time. For example, a request
                        // at 09:30 gives an end of 10:30, or 09:30 with allday=1.
                        @__w.Write(((this.Request["allday"] != "1") 
                                    ? System.DateTime.Parse(this.Request["date"]).AddHours(1) : System.DateTime.Parse(this.Request["date"])).ToString("HH:mm", System.Globalization.CultureInfo.InvariantCulture));
                    }
                    catch (System.Exception ex) {
                        this.Response.Write(System.DateTime.Now.AddHours(1).ToString("HH:mm"));
                    }
                    @__w.Write("\" ");
                    if ((editAllowed == false)) {
                        @__w.Write("disabled");
                    }
                    @__w.Write("/>\r\n                ");
                }
                @__w.Write("\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td>\r\n                <label for=\"reminder\" style=\"margin-top: -6px;\">\r\n                    " +
                        GARTATRO.Tr.Do("Reminder") +
                        ":</label>\r\n            </td>\r\n            <td>\r\n                <select id=\"reminder\" name=\"reminder\" class=\"stylish\" style=\"width: 248px\" ");
                if ((editAllowed == false)) {
                    @__w.Write("disabled");
                }
                // Reminder values are minutes, and -1 stands for None. Options are grouped by
                // scale: minutes, hours, fractions of days, days, then weeks.
                @__w.Write(">\r\n                    <optgroup label=\"\">\r\n                        <option value=\"-1\">" +
                        GARTATRO.Tr.Do("None") +
                        "</option>\r\n                    <optgroup>\r\n                    <optgroup label=\"\" style=\"color: #cccccc;\">\r\n                        <option ");
                // Each reminder option is selected only when the stored value's text equals the
                // option value exactly. A stored value that matches no option leaves nothing
                // marked, and the browser then shows the first option, None.
                if (((data.Rows.Count > 0) 
                            && (data.Rows[0]["reminder"].ToString() == "0"))) {
                    @__w.Write("selected=\"selected\"");
                }
                @__w.Write(" value=\"0\">0 " +
                        GARTATRO.Tr.Do("minutes") +
                        "</option>\r\n                        <option ");
                if (((data.Rows.Count > 0) 
                            && (data.Rows[0]["reminder"].ToString() == "5"))) {
                    @__w.Write("selected=\"selected\"");
                }
                @__w.Write(" value=\"5\">5 " +
                        GARTATRO.Tr.Do("minutes") +
                        "</option>\r\n                        <option ");
                if (((data.Rows.Count > 0) 
                            && (data.Rows[0]["reminder"].ToString() == "10"))) {
                    @__w.Write("selected=\"selected\"");
                }
                @__w.Write(" value=\"10\">10 " +
                        GARTATRO.Tr.Do("minutes") +
                        "</option>\r\n                        <option ");
                // For a new event (no row) the 15-minute option is preselected. Every other option
                // needs a stored match.
                if ((((data.Rows.Count > 0) 
                            && (data.Rows[0]["reminder"].ToString() == "15")) 
                            || (data.Rows.Count == 0))) {
                    @__w.Write("selected=\"selected\"");
                }
                @__w.Write(" value=\"15\">15 " +
                        GARTATRO.Tr.Do("minutes") +
                        "</option>\r\n                        <option ");
                if (((data.Rows.Count > 0) 
                            && (data.Rows[0]["reminder"].ToString() == "30"))) {
                    @__w.Write("selected=\"selected\"");
                }
                @__w.Write(" value=\"30\">30 " +
                        GARTATRO.Tr.Do("minutes") +
                        "</option>\r\n                    </optgroup>\r\n                    <optgroup label=\"\" style=\"color: #cccccc;\">\r\n                        <option ");
                if (((data.Rows.Count > 0) 
                            && (data.Rows[0]["reminder"].ToString() == "60"))) {
                    @__w.Write("selected=\"selected\"");
                }
                @__w.Write(" value=\"60\">1 " +
                        GARTATRO.Tr.Do("hour") +
                        "</option> \r\n                        ");
                // Adds whole-hour options from 2 to 11 hours. The value is hours*60, so 2 gives
                // 120 and 11 gives 660. The earlier 60 option covers 1 hour, and the later 720
                // covers 12 hours.
                for (int hours = 2; (hours < 12); hours = (hours + 1)) {
                    @__w.Write("\r\n                            <option ");
                    if (((data.Rows.Count > 0) 
                                && (data.Rows[0]["reminder"].ToString() == (hours * 60).ToString()))) {
                        @__w.Write("selected=\"selected\"");
                    }
                    @__w.Write(" value=\"");
                    @__w.Write((hours * 60));
                    @__w.Write("\">");
                    @__w.Write(hours);
                    @__w.Write(" ");
                    @__w.Write(GARTATRO.Tr.Do("hours"));
                    @__w.Write("</option>    \r\n                        ");
                }
                @__w.Write("\r\n                    </optgroup>\r\n                    <optgroup label=\"\" style=\"color: #cccccc;\">\r\n                        <option ");
                // Fixed longer reminders follow the loop: 720 minutes is shown as half a day, 1080
                // as 18 hours, then 1 to 4 days (1440, 2880, 4320, 5760).
                if (((data.Rows.Count > 0) 
                            && (data.Rows[0]["reminder"].ToString() == "720"))) {
                    @__w.Write("selected=\"selected\"");
                }
                @__w.Write(" value=\"720\">0.5 " +
                        GARTATRO.Tr.Do("days") +
                        "</option>\r\n                        <option ");
                if (((data.Rows.Count > 0) 
                            && (data.Rows[0]["reminder"].ToString() == "1080"))) {
                    @__w.Write("selected=\"selected\"");
                }
                @__w.Write(" value=\"1080\">18 " +
                        GARTATRO.Tr.Do("hours") +
                        "</option>\r\n                    <optgroup label=\"\" style=\"color: #cccccc;\">\r\n                        <option ");
                if (((data.Rows.Count > 0) 
                            && (data.Rows[0]["reminder"].ToString() == "1440"))) {
                    @__w.Write("selected=\"selected\"");
                }
                @__w.Write(" value=\"1440\">1 " +
                        GARTATRO.Tr.Do("day") +
                        "</option>\r\n                        <option ");
                if (((data.Rows.Count > 0) 
                            && (data.Rows[0]["reminder"].ToString() == "2880"))) {
                    @__w.Write("selected=\"selected\"");
                }
                @__w.Write(" value=\"2880\">2 " +
                        GARTATRO.Tr.Do("days") +
                        "</option>\r\n                        <option ");
                if (((data.Rows.Count > 0) 
                            && (data.Rows[0]["reminder"].ToString() == "4320"))) {
                    @__w.Write("selected=\"selected\"");
                }
                @__w.Write(" value=\"4320\">3 " +
                        GARTATRO.Tr.Do("days") +
                        "</option>\r\n                        <option ");
                if (((data.Rows.Count > 0) 
                            && (data.Rows[0]["reminder"].ToString() == "5760"))) {
                    @__w.Write("selected=\"selected\"");
                }
                @__w.Write(" value=\"5760\">4 " +
                        GARTATRO.Tr.Do("days") +
                        "</option>\r\n                    </optgroup>\r\n                    <optgroup label=\"\" style=\"color: #cccccc;\">\r\n                        <option ");
                // The largest choices are one week (10080 minutes) and two weeks (20160).
                if (((data.Rows.Count > 0) 
                            && (data.Rows[0]["reminder"].ToString() == "10080"))) {
                    @__w.Write("selected=\"selected\"");
                }
                @__w.Write(" value=\"10080\">1 " +
                        GARTATRO.Tr.Do("week") +
                        "</option>\r\n                        <option ");
                if (((data.Rows.Count > 0) 
                            && (data.Rows[0]["reminder"].ToString() == "20160"))) {
                    @__w.Write("selected=\"selected\"");
                }
                @__w.Write(" value=\"20160\">2 " +
                        GARTATRO.Tr.Do("weeks"));
                this.WriteUTF8ResourceString(@__w, 39668, 425, true);
                // repeatid comes from the left join on htblschedulerepeat. It is non-empty only
                // when the event has a repeat row, and that is the only condition for checking the
                // Repeat box.
                if (((data.Rows.Count > 0) 
                            && (data.Rows[0]["repeatid"].ToString() != ""))) {
                    @__w.Write("checked=\"checked\" ");
                }
                if ((editAllowed == false)) {
                    @__w.Write("disabled");
                }
                @__w.Write("/>\r\n                        </td>\r\n                        <td valign=\"top\" style=\"width: 95px\">\r\n                            <label for=\"repeat\">" +
                        GARTATRO.Tr.Do("Repeat"));
                this.WriteUTF8ResourceString(@__w, 40093, 624, true);
                @__w.Write(GARTATRO.Tr.Do("Summary"));
                this.WriteUTF8ResourceString(@__w, 40717, 560, true);
                @__w.Write(GARTATRO.Tr.Do("Type") +
                        "</label>\r\n                                        </td>\r\n                                        <td colspan=\"2\">\r\n                                            <select id=\"repeattype\" name=\"repeattype\" style=\"width: 180px;\" class=\"stylish\" ");
                if ((editAllowed == false)) {
                    @__w.Write("disabled");
                }
                @__w.Write(">\r\n                                                <option value=\"1\" ");
                // repeattype values 1 to 4 map to Daily, Weekly, Monthly and Yearly. With no row
                // or no match, nothing is marked and the browser shows Daily.
                if (((data.Rows.Count > 0) 
                            && (data.Rows[0]["repeattype"].ToString() == "1"))) {
                    @__w.Write("selected=\"selected\"\r\n                                                    ");
                }
                @__w.Write(">\r\n                                                    " +
                        GARTATRO.Tr.Do("Daily") +
                        "</option>\r\n                                                <option value=\"2\" ");
                if (((data.Rows.Count > 0) 
                            && (data.Rows[0]["repeattype"].ToString() == "2"))) {
                    @__w.Write("selected=\"selected\"\r\n                                                    ");
                }
                @__w.Write(">\r\n                                                    " +
                        GARTATRO.Tr.Do("Weekly") +
                        "</option>\r\n                                                <option value=\"3\" ");
                if (((data.Rows.Count > 0) 
                            && (data.Rows[0]["repeattype"].ToString() == "3"))) {
                    @__w.Write("selected=\"selected\"\r\n                                                    ");
                }
                @__w.Write(">\r\n                                                    " +
                        GARTATRO.Tr.Do("Monthly") +
                        "</option>\r\n                                                <option value=\"4\" ");
                if (((data.Rows.Count > 0) 
                            && (data.Rows[0]["repeattype"].ToString() == "4"))) {
                    @__w.Write("selected=\"selected\"\r\n                                                    ");
                }
                @__w.Write(">\r\n                                                    " +
                        GARTATRO.Tr.Do("Yearly"));
                this.WriteUTF8ResourceString(@__w, 41277, 382, true);
                @__w.Write(GARTATRO.Tr.Do("Every") +
                        "</label>\r\n                                        </td>\r\n                                        <td colspan=\"2\">\r\n                                            <select id=\"amount\" name=\"amount\" style=\"width: auto;\" class=\"stylish\" ");
                if ((editAllowed == false)) {
                    @__w.Write("disabled");
                }
                @__w.Write(">\r\n                                                ");
                // The Every drop-down lists intervals 1 to 50. The stored amount is matched by its
                // text, so a stored value above 50 leaves none selected.
                for (int days = 1; (days < 51); days = (days + 1)) {
                    @__w.Write("\r\n                                                <option value=\"");
                    @__w.Write(days);
                    @__w.Write("\" ");
                    if (((data.Rows.Count > 0) 
                                && (data.Rows[0]["amount"].ToString() == days.ToString()))) {
                        @__w.Write("selected=\"selected\"\r\n                                                    ");
                    }
                    @__w.Write(">\r\n                                                    ");
                    @__w.Write(days);
                    @__w.Write("</option>\r\n                                                ");
                }
                @__w.Write("\r\n                                            </select>\r\n                                            &nbsp; \r\n                                            <span id=\"repeatamount\">" +
                        GARTATRO.Tr.Do("days"));
                this.WriteUTF8ResourceString(@__w, 41659, 300, true);
                @__w.Write(GARTATRO.Tr.Do("On these days"));
                this.WriteUTF8ResourceString(@__w, 41959, 389, true);
                // weekdays is read as a flag string where position 0 is Monday and position 6 is
                // Sunday, and '1' checks that day. For example, "1010000" checks Monday and
                // Wednesday. The repeatid test keeps this from indexing an empty string when no
                // repeat row exists, but a repeat row needs at least seven characters here.
                if (((data.Rows.Count > 0) 
                            && ((data.Rows[0]["repeatid"].ToString() != "") 
                            && (data.Rows[0]["weekdays"].ToString()[0] == '1')))) {
                    @__w.Write("checked=\"checked\"");
                }
                if ((editAllowed == false)) {
                    @__w.Write("disabled");
                }
                @__w.Write("/>\r\n                                                    </td>\r\n                                                    <td>\r\n                                                        <label for=\"weekday1\">" +
                        GARTATRO.Tr.Do("Mon") +
                        "</label>\r\n                                                    </td>\r\n                                                    <td>\r\n                                                        <input type=\"checkbox\" id=\"weekday2\" name=\"weekday2\" ");
                // Same rule for position 1 (Tuesday). Each checkbox writes its own checked and
                // disabled parts, and the surrounding label markup comes from the string resource.
                if (((data.Rows.Count > 0) 
                            && ((data.Rows[0]["repeatid"].ToString() != "") 
                            && (data.Rows[0]["weekdays"].ToString()[1] == '1')))) {
                    @__w.Write("checked=\"checked\"");
                }
                if ((editAllowed == false)) {
                    @__w.Write("disabled");
                }
                this.WriteUTF8ResourceString(@__w, 42348, 261, true);
                @__w.Write(GARTATRO.Tr.Do("Tue") +
                        "</label>\r\n                                                    </td>\r\n                                                    <td>\r\n                                                        <input type=\"checkbox\" id=\"weekday3\" name=\"weekday3\" ");
                if (((data.Rows.Count > 0) 
                            && ((data.Rows[0]["repeatid"].ToString() != "") 
                            && (data.Rows[0]["weekdays"].ToString()[2] == '1')))) {
                    @__w.Write("checked=\"checked\"");
                }
                if ((editAllowed == false)) {
                    @__w.Write("disabled");
                }
                this.WriteUTF8ResourceString(@__w, 42609, 261, true);
                @__w.Write(GARTATRO.Tr.Do("Wed"));
                this.WriteUTF8ResourceString(@__w, 42870, 345, true);
                // Position 3 feeds the Thursday checkbox. The resource span before it holds the
                // markup between the Wednesday label and this input.
                if (((data.Rows.Count > 0) 
                            && ((data.Rows[0]["repeatid"].ToString() != "") 
                            && (data.Rows[0]["weekdays"].ToString()[3] == '1')))) {
                    @__w.Write("checked=\"checked\"");
                }
                if ((editAllowed == false)) {
                    @__w.Write("disabled");
                }
                this.WriteUTF8ResourceString(@__w, 43215, 261, true);
                @__w.Write(GARTATRO.Tr.Do("Thu") +
                        "</label>\r\n                                                    </td>\r\n                                                    <td>\r\n                                                        <input type=\"checkbox\" id=\"weekday5\" name=\"weekday5\" ");
                if (((data.Rows.Count > 0) 
                            && ((data.Rows[0]["repeatid"].ToString() != "") 
                            && (data.Rows[0]["weekdays"].ToString()[4] == '1')))) {
                    @__w.Write("checked=\"checked\"");
                }
                if ((editAllowed == false)) {
                    @__w.Write("disabled");
                }
                this.WriteUTF8ResourceString(@__w, 43476, 261, true);
                @__w.Write(GARTATRO.Tr.Do("Fri") +
                        "</label>\r\n                                                    </td>\r\n                                                    <td>\r\n                                                        <input type=\"checkbox\" id=\"weekday6\" name=\"weekday6\" ");
                if (((data.Rows.Count > 0) 
                            && ((data.Rows[0]["repeatid"].ToString() != "") 
                            && (data.Rows[0]["weekdays"].ToString()[5] == '1')))) {
                    @__w.Write("checked=\"checked\"");
                }
                if ((editAllowed == false)) {
                    @__w.Write("disabled");
                }
                this.WriteUTF8ResourceString(@__w, 43737, 261, true);
                @__w.Write(GARTATRO.Tr.Do("Sat"));
                this.WriteUTF8ResourceString(@__w, 43998, 345, true);
                // Position 6, the last index read, feeds the Sunday checkbox.
                if (((data.Rows.Count > 0) 
                            && ((data.Rows[0]["repeatid"].ToString() != "") 
                            && (data.Rows[0]["weekdays"].ToString()[6] == '1')))) {
                    @__w.Write("checked=\"checked\"");
                }
                if ((editAllowed == false)) {
                    @__w.Write("disabled");
                }
                @__w.Write("/>\r\n                                                    </td>\r\n                                                    <td>\r\n                                                        <label for=\"weekday7\">" +
                        GARTATRO.Tr.Do("Sun"));
                this.WriteUTF8ResourceString(@__w, 44343, 465, true);
                @__w.Write(GARTATRO.Tr.Do("Repeat by"));
                this.WriteUTF8ResourceString(@__w, 44808, 340, true);
                // repeatby1 (day of the week) is the default. It is checked when there is no row,
                // no repeat row, or dayofmonth is false. dayofmonth is cast to bool only when
                // repeatid is non-empty, so a DBNull there is never cast.
                if (((data.Rows.Count == 0) 
                            || (data.Rows[0]["repeatid"].ToString() == "") 
                            || (((bool)(data.Rows[0]["dayofmonth"])) == false))) {
                    @__w.Write("checked=\"checked\"");
                }
                if ((editAllowed == false)) {
                    @__w.Write("disabled");
                }
                @__w.Write(" /></td>\r\n                                                    <td>\r\n                                                        <label for=\"repeatby1\">" +
                        GARTATRO.Tr.Do("Day of the week"));
                this.WriteUTF8ResourceString(@__w, 45148, 295, true);
                // repeatby2 (day of the month) is checked in exactly the remaining case: a repeat
                // row exists and dayofmonth is true. This keeps the two radio buttons mutually
                // exclusive.
                if (((data.Rows.Count > 0) 
                            && (data.Rows[0]["repeatid"].ToString() != "") 
                            && ((bool)(data.Rows[0]["dayofmonth"])))) {
                    @__w.Write("checked=\"checked\"");
                }
                if ((editAllowed == false)) {
                    @__w.Write("disabled");
                }
                @__w.Write("/></td>\r\n                                                    <td>\r\n                                                        <label for=\"repeatby2\"> " +
                        System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Day of the month")));
                this.WriteUTF8ResourceString(@__w, 45443, 501, true);
                @__w.Write(GARTATRO.Tr.Do("Day") +
                        "</label>\r\n                                        </td>\r\n                                        <td colspan=\"2\">\r\n                                            <select id=\"monthday\" name=\"monthday\" style=\"width: auto;\" class=\"stylish\" ");
                if ((editAllowed == false)) {
                    @__w.Write("disabled");
                }
                @__w.Write(">\r\n                                                ");
                // The month-day list offers 1 to 31. It matches the whole stored day text, so a
                // day of "15" selects option 15 in the day-of-month layout.
                for (int days = 1; (days < 32); days = (days + 1)) {
                    @__w.Write("\r\n                                                <option value=\"");
                    @__w.Write(days);
                    @__w.Write("\" ");
                    if (((((data.Rows.Count > 0) 
                                    && (data.Rows[0]["repeatid"].ToString() != "")) 
                                    && (data.Rows[0]["day"].ToString() == days.ToString())) == true)) {
                        @__w.Write("selected=\"selected\"\r\n                                                    ");
                    }
                    @__w.Write(">\r\n                                                    ");
                    @__w.Write(days);
                    @__w.Write("</option>\r\n                                                ");
                }
                this.WriteUTF8ResourceString(@__w, 45944, 375, true);
                @__w.Write(GARTATRO.Tr.Do("Day"));
                this.WriteUTF8ResourceString(@__w, 46319, 270, true);
                if ((editAllowed == false)) {
                    @__w.Write("disabled");
                }
                @__w.Write(">\r\n                                                <option value=\"1\" ");
                // In the day-of-week layout, day holds two digits. The first digit is the ordinal
                // (1 First, 2 Second, 3 Third, 4 Fourth, 5 Last). This select reads only that
                // first character, so "32" selects Third here.
                if (((data.Rows.Count > 0) 
                            && ((data.Rows[0]["repeatid"].ToString() != "") 
                            && (data.Rows[0]["day"].ToString()[0] == '1')))) {
                    @__w.Write("selected=\"selected\"\r\n                                                    ");
                }
                @__w.Write(">\r\n                                                    " +
                        GARTATRO.Tr.Do("First") +
                        "</option>\r\n                                                <option value=\"2\" ");
                if (((data.Rows.Count > 0) 
                            && ((data.Rows[0]["repeatid"].ToString() != "") 
                            && (data.Rows[0]["day"].ToString()[0] == '2')))) {
                    @__w.Write("selected=\"selected\"\r\n                                                    ");
                }
                @__w.Write(">\r\n                                                    " +
                        GARTATRO.Tr.Do("Second") +
                        "</option>\r\n                                                <option value=\"3\" ");
                if (((data.Rows.Count > 0) 
                            && ((data.Rows[0]["repeatid"].ToString() != "") 
                            && (data.Rows[0]["day"].ToString()[0] == '3')))) {
                    @__w.Write("selected=\"selected\"\r\n                                                    ");
                }
                @__w.Write(">\r\n                                                    " +
                        GARTATRO.Tr.Do("Third") +
                        "</option>\r\n                                                <option value=\"4\" ");
                if (((data.Rows.Count > 0) 
                            && ((data.Rows[0]["repeatid"].ToString() != "") 
                            && (data.Rows[0]["day"].ToString()[0] == '4')))) {
                    @__w.Write("selected=\"selected\"\r\n                                                    ");
                }
                @__w.Write(">\r\n                                                    " +
                        GARTATRO.Tr.Do("Fourth") +
                        "</option>\r\n                                                <option value=\"5\" ");
                if (((data.Rows.Count > 0) 
                            && ((data.Rows[0]["repeatid"].ToString() != "") 
                            && (data.Rows[0]["day"].ToString()[0] == '5')))) {
                    @__w.Write("selected=\"selected\"\r\n                                                    ");
                }
                @__w.Write(">\r\n                                                    " +
                        GARTATRO.Tr.Do("Last") +
                        "</option>\r\n                                            </select>\r\n                                            <select id=\"monthweekdayday\" name=\"monthweekdayday\" style=\"width: auto; margin-left: 2px;\" class=\"stylish\" ");
                if ((editAllowed == false)) {
                    @__w.Write("disabled");
                }
                @__w.Write(">\r\n                                                <option value=\"1\" ");
                // The second digit of day picks the weekday, 1 to 6 for Monday to Saturday and 0
                // for Sunday. The Length check avoids indexing past a one-character value. So "32"
                // selects Tuesday, and with the ordinal gives "third Tuesday".
                if (((data.Rows.Count > 0) 
                            && ((data.Rows[0]["repeatid"].ToString() != "") 
                            && ((data.Rows[0]["day"].ToString().Length > 1) 
                            && (data.Rows[0]["day"].ToString()[1] == '1'))))) {
                    @__w.Write("selected=\"selected\"\r\n                                                    ");
                }
                @__w.Write(">\r\n                                                    " +
                        GARTATRO.Tr.Do("Monday") +
                        "</option>\r\n                                                <option value=\"2\" ");
                if (((data.Rows.Count > 0) 
                            && ((data.Rows[0]["repeatid"].ToString() != "") 
                            && ((data.Rows[0]["day"].ToString().Length > 1) 
                            && (data.Rows[0]["day"].ToString()[1] == '2'))))) {
                    @__w.Write("selected=\"selected\"\r\n                                                    ");
                }
                @__w.Write(">\r\n                                                    " +
                        GARTATRO.Tr.Do("Tuesday") +
                        "</option>\r\n                                                <option value=\"3\" ");
                if (((data.Rows.Count > 0) 
                            && ((data.Rows[0]["repeatid"].ToString() != "") 
                            && ((data.Rows[0]["day"].ToString().Length > 1) 
                            && (data.Rows[0]["day"].ToString()[1] == '3'))))) {
                    @__w.Write("selected=\"selected\"\r\n                                                    ");
                }
                @__w.Write(">\r\n                                                    " +
                        GARTATRO.Tr.Do("Wednesday") +
                        "</option>\r\n                                                <option value=\"4\" ");
                if (((data.Rows.Count > 0) 
                            && ((data.Rows[0]["repeatid"].ToString() != "") 
                            && ((data.Rows[0]["day"].ToString().Length > 1) 
                            && (data.Rows[0]["day"].ToString()[1] == '4'))))) {
                    @__w.Write("selected=\"selected\"\r\n                                                    ");
                }
                @__w.Write(">\r\n                                                    " +
                        GARTATRO.Tr.Do("Thursday") +
                        "</option>\r\n                                                <option value=\"5\" ");
                if (((data.Rows.Count > 0) 
                            && ((data.Rows[0]["repeatid"].ToString() != "") 
                            && ((data.Rows[0]["day"].ToString().Length > 1) 
                            && (data.Rows[0]["day"].ToString()[1] == '5'))))) {
                    @__w.Write("selected=\"selected\"\r\n                                                    ");
                }
                @__w.Write(">\r\n                                                    " +
                        GARTATRO.Tr.Do("Friday") +
                        "</option>\r\n                                                <option value=\"6\" ");
                if (((data.Rows.Count > 0) 
                            && ((data.Rows[0]["repeatid"].ToString() != "") 
                            && ((data.Rows[0]["day"].ToString().Length > 1) 
                            && (data.Rows[0]["day"].ToString()[1] == '6'))))) {
                    @__w.Write("selected=\"selected\"\r\n                                                    ");
                }
                @__w.Write(">\r\n                                                    " +
                        GARTATRO.Tr.Do("Saturday") +
                        "</option>\r\n                                                <option value=\"0\" ");
                // Sunday is stored as '0' although it is listed last, so the option value 0
                // follows Saturday's 6.
                if (((data.Rows.Count > 0) 
                            && ((data.Rows[0]["repeatid"].ToString() != "") 
                            && ((data.Rows[0]["day"].ToString().Length > 1) 
                            && (data.Rows[0]["day"].ToString()[1] == '0'))))) {
                    @__w.Write("selected=\"selected\"\r\n                                                    ");
                }
                @__w.Write(">\r\n                                                    " +
                        GARTATRO.Tr.Do("Sunday"));
                this.WriteUTF8ResourceString(@__w, 46589, 308, true);
                @__w.Write(GARTATRO.Tr.Do("Ends"));
                this.WriteUTF8ResourceString(@__w, 46897, 390, true);
                // ends value 1 means Never, 2 means after a count, and 3 means on a date. Never is
                // checked when there is no row or no repeat row, so new and non-repeating events
                // default to it.
                if (((data.Rows.Count == 0) 
                            || (((data.Rows[0]["repeatid"].ToString() == "") 
                            || (data.Rows[0]["ends"].ToString() == "1")) == true))) {
                    @__w.Write("checked=\"checked\"");
                }
                if ((editAllowed == false)) {
                    @__w.Write("disabled");
                }
                @__w.Write("/>\r\n                                                    </td>\r\n                                                    <td>\r\n                                                        <label for=\"ends1\">" +
                        GARTATRO.Tr.Do("Never"));
                this.WriteUTF8ResourceString(@__w, 47287, 287, true);
                // The After-N option is checked only when a repeat row exists with ends = 2. The
                // count box beside it is pre-filled either way.
                if (((data.Rows.Count > 0) 
                            && ((data.Rows[0]["repeatid"].ToString() != "") 
                            && (data.Rows[0]["ends"].ToString() == "2")))) {
                    @__w.Write("checked=\"checked\"");
                }
                if ((editAllowed == false)) {
                    @__w.Write("disabled");
                }
                // The occurrences box shows the stored count when a repeat row exists and 15
                // otherwise. The stored value goes into the attribute without encoding.
                @__w.Write("/></td>\r\n                                                    <td style=\"white-space: nowrap\">\r\n                                                            <label id=\"ends2label\">\r\n                                                            <span>" +
                        GARTATRO.Tr.Do("After") +
                        "&nbsp;</span>\r\n                                                            <input class=\"stylish\" value=\"" +
                        ((data.Rows.Count > 0) && data.Rows[0]["repeatid"].ToString() != "" ? data.Rows[0]["occurrences"] : "15") +
                        "\"\r\n                                                                type=\"text\" class=\"number\" id=\"occurrences\" name=\"occurrences\" style=\"width: 50px;float: none\" ");
                if ((editAllowed == false)) {
                    @__w.Write("disabled");
                }
                @__w.Write(" /><span>&nbsp;" +
                        GARTATRO.Tr.Do("occurrences"));
                this.WriteUTF8ResourceString(@__w, 47574, 294, true);
                if (((data.Rows.Count > 0) 
                            && ((data.Rows[0]["repeatid"].ToString() != "") 
                            && (data.Rows[0]["ends"].ToString() == "3")))) {
                    @__w.Write("checked=\"checked\"");
                }
                if ((editAllowed == false)) {
                    @__w.Write("disabled");
                }
                @__w.Write("/></td>\r\n                                                    <td style=\"white-space: nowrap\">\r\n                                                        <label for=\"ends3\">" +
                        GARTATRO.Tr.Do("On") +
                        "&nbsp;</label>\r\n                                                        <input class=\"datepicker stylish\" style=\"width: 85px;\" type=\"text\" id=\"repeatenddate\"\r\n                                                            value=\"");
                // repeatenddate is formatted through LicenseActions.FormatDateTime. With no row,
                // data.Rows[0] throws IndexOutOfRangeException, and the fallback writes tomorrow's
                // date in the user's format, as it does for any other exception in formatting.
                try {
                    @__w.Write(GARTATRO.CF.LicenseActions.FormatDateTime(data.Rows[0]["repeatenddate"].ToString()));
                }
                catch (Exception ex) {
                    @__w.Write(System.DateTime.Now.AddDays(1).ToString(GARTATRO.User.Current().DateFormat));
                }
                @__w.Write("\"\r\n                                                            name=\"repeatenddate\" ");
                if ((editAllowed == false)) {
                    @__w.Write("disabled");
                }
                this.WriteUTF8ResourceString(@__w, 47868, 512, true);
                @__w.Write(GARTATRO.Tr.Do("Visibility"));
                this.WriteUTF8ResourceString(@__w, 48380, 311, true);
                // The public box is checked only for an existing event whose public column is
                // non-null and true. The DBNull test comes first, so the bool cast never sees
                // null.
                if ((this.Request["id"] != null)) {
                    if ((((data.Rows[0]["public"] != System.DBNull.Value) 
                                && ((bool)(data.Rows[0]["public"]))) == true)) {
                        @__w.Write("checked=\"checked\" ");
                    }
                }
                if ((editAllowed == false)) {
                    @__w.Write("disabled");
                }
                @__w.Write("/>\r\n                        </td>\r\n                        <td valign=\"top\">\r\n                            <label for=\"public\">" +
                        GARTATRO.Tr.Do("Visible to all agents"));
                // Opens the agent picker. Its tabs (My Team Agents, All Agents) each list source
                // agents, and a separate Selected table holds the agents already on the event.
                this.WriteUTF8ResourceString(@__w, 48691, 411, true);
                @__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("My Team Agents")));
                @__w.Write("</a></li>\r\n                        <li data-tabid=\"2\"><a>");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("All Agents")));
                this.WriteUTF8ResourceString(@__w, 49102, 326, true);
                @__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Agent")));
                @__w.Write("</th>\r\n                            </tr>\r\n                          </thead>\r\n                        <tbody>\r\n                          ");
                // True for an existing event. It controls two things: whether the current agent
                // may appear in the source lists, and whether the Selected table lists stored
                // agents or just the current agent.
                bool showOwnAgent = (this.Request["id"] != null);
                
                // Lists every active agent who shares at least one team with the current agent,
                // excluding user id -1. The self-join on htblagentteam finds the team mates, and
                // DISTINCT removes duplicates from agents in several shared teams.
                System.Data.DataTable selectedmyteamagents = GARTATRO.DB.ExecuteDataset(@"SELECT DISTINCT htblagentteam_1.agentid, htblusers.name FROM htblagentteam 
                                                               JOIN htblagentteam AS htblagentteam_1 ON htblagentteam.teamid = htblagentteam_1.teamid 
                                                               JOIN htblagents ON htblagentteam_1.agentid = htblagents.agentid
                                                               JOIN htblusers ON htblusers.userid = htblagents.userid
                                                               WHERE (htblagentteam.agentid = @agentid) and htblagents.active = 1 and htblusers.userid <> -1
                                                               ORDER BY htblusers.name", GARTATRO.DB.NewDBParameter("@agentid", GARTATRO.User.Current().AgentID));
                
                // A team mate appears in the source list only if not already assigned. For a new
                // event the current agent is also left out, because that agent is preset in the
                // Selected table. The All check is true when scheduleagents is empty, so a new
                // event filters only on the current agent.
                foreach (System.Data.DataRow agent in selectedmyteamagents.Rows) {
                    if ((scheduleagents.AsEnumerable().All((System.Data.DataRow selectedAgent) => (((int)(selectedAgent["agentid"])) != ((int)(agent["agentid"])))) 
                                && (showOwnAgent 
                                || (((int)(agent["agentid"])) != GARTATRO.User.Current().AgentID)))) {
                        @__w.Write("\r\n                          <tr data-id=\"");
                        @__w.Write(agent["agentid"]);
                        @__w.Write("\" class=\"");
                        if ((editAllowed == false)) {
                            @__w.Write("disabled");
                        }
                        @__w.Write("\">\r\n                            <td class=\"name\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(agent["name"]));
                        @__w.Write("</td>\r\n                            </tr>\r\n                          ");
                    }
                }
                this.WriteUTF8ResourceString(@__w, 49428, 378, true);
                @__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Agent")));
                @__w.Write("</th>\r\n                            </tr>\r\n                          </thead>\r\n                        <tbody>\r\n                          ");
                // Copies the cached agents, keeping only those that are active and whose ClientID,
                // read through the Client cast, is not -1. The result is a new dictionary keyed as
                // the cache is.
                System.Collections.Generic.Dictionary<int, GARTATRO.Models.Agent> allAgents = GARTATRO.Controllers.AgentController.GetClonedCachedAgents().AsEnumerable().Where((System.Collections.Generic.KeyValuePair<int, GARTATRO.Models.Agent> agent) => (agent.Value.Active 
                                && ((GARTATRO.Models.Client)(agent.Value)).ClientID != -1)).ToDictionary((System.Collections.Generic.KeyValuePair<int, GARTATRO.Models.Agent> agent) => agent.Key, (System.Collections.Generic.KeyValuePair<int, GARTATRO.Models.Agent> agent) => agent.Value);
                
                // The All Agents tab uses the same exclusion as the team tab: skip assigned
                // agents, and for a new event skip the current agent.
                foreach (GARTATRO.Models.Agent agent in allAgents.Values) {
                    if ((scheduleagents.AsEnumerable().All((System.Data.DataRow selectedAgent) => (((int)(selectedAgent["agentid"])) != agent.AgentID)) 
                                && (showOwnAgent || (agent.AgentID != GARTATRO.User.Current().AgentID)))) {
                        @__w.Write("\r\n                              <tr data-id=\"");
                        @__w.Write(agent.AgentID);
                        @__w.Write("\" class=\"");
                        if ((editAllowed == false)) {
                            @__w.Write("disabled");
                        }
                        @__w.Write("\">\r\n                                <td class=\"name\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(((GARTATRO.Models.Client)(agent)).Name));
                        @__w.Write("</td>\r\n                                </tr>\r\n                              ");
                    }
                }
                // Closes the source tables and opens the Selected table with its Name and Allow
                // Edit columns. The source and selected tables sit side by side in
                // tableMultiselect wrappers.
                @__w.Write("\r\n                          </tbody>\r\n                        </table>\r\n                      </div>\r\n                    </div>\r\n                  <img src=\"" +
                        GARTATRO.General.PathPrefix() +
                        "img/switch.png\" class=\"swapImage\"/>\r\n                  <div class=\"tableMultiselect-wrapper\">\r\n                    <p class=\"selectTitle\" style=\"margin-top: 0\">\r\n                      " +
                        System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Selected")) +
                        "\r\n                     </p>\r\n                    <div class=\"tableMultiselect-scroll\">\r\n                      <table class=\"selecteds tableMultiselect\">\r\n                        <thead>\r\n                          <tr>\r\n                            <th>" +
                        System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Name")) +
                        "</th>\r\n                            <th>" +
                        System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Allow Edit")) +
                        "</th>\r\n                            </tr>\r\n                          </thead>\r\n                        <tbody>\r\n                          ");
                // For an existing event, the Selected table lists the assigned agents in name
                // order, each with a data-source that records which source tabs the agent also
                // belongs to.
                if (showOwnAgent) {
                    foreach (System.Data.DataRow agent in scheduleagents.Rows) {
                        @__w.Write("\r\n                          <tr data-id=\"");
                        @__w.Write(agent["agentid"]);
                        @__w.Write("\" data-source=\"");
                        // data-source lists the source tabs that contain the agent. In both lists
                        // it is "1,2", only the team list gives "1," trimmed to "1", only the all
                        // list gives "2", and neither gives "".
                        string dataSource = "";
                        
                        if (selectedmyteamagents.AsEnumerable().Any((System.Data.DataRow teamAgent) => ((int)(teamAgent["agentid"])) == ((int)(agent["agentid"])))) {
                            dataSource = dataSource + "1,";
                        }
                        if (allAgents.AsEnumerable().Any((System.Collections.Generic.KeyValuePair<int, GARTATRO.Models.Agent> allAgent) => allAgent.Value.AgentID == ((int)(agent["agentid"])))) {
                            dataSource = dataSource + "2";
                        }
                        dataSource = dataSource.TrimEnd(',');
                        @__w.Write(dataSource);
                        @__w.Write("\" class=\"");
                        if ((editAllowed == false)) {
                            @__w.Write("disabled");
                        }
                        @__w.Write("\">\r\n                            <td class=\"name\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(agent["name"]));
                        @__w.Write("</td>\r\n                            <td><input type='checkbox' class='allowEdit' ");
                        // The Allow Edit box reflects the stored per-agent editAllowed bit. It is
                        // also disabled when the event as a whole is not editable.
                        if (((bool)(agent["editAllowed"]))) {
                            this.Response.Write("checked");
                        }
                        if ((editAllowed == false)) {
                            @__w.Write(" disabled");
                        }
                        @__w.Write("/></td>\r\n                            </tr>\r\n                          ");
                    }
                }
                else {
                    // A new event starts with the current agent alone in the Selected table,
                    // marked as present in both source tabs ("1,2") and with Allow Edit checked.
                    // Because of this, the source loops above excluded that agent.
                    @__w.Write("\r\n                          <tr data-id=\"");
                    @__w.Write(GARTATRO.User.Current().AgentID);
                    @__w.Write("\" data-source=\"1,2\">\r\n                            <td class=\"name\">");
                    @__w.Write(GARTATRO.User.Current().Displayname);
                    @__w.Write("</td>\r\n                            <td><input type='checkbox' class='allowEdit' checked/></td>\r\n                            </tr>\r\n                          ");
                }
                this.WriteUTF8ResourceString(@__w, 49806, 546, true);
                @__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("My Teams")));
                @__w.Write("</a></li>\r\n                        <li data-tabid=\"2\"><a>");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("All Teams")));
                this.WriteUTF8ResourceString(@__w, 50352, 310, true);
                @__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Team")));
                @__w.Write("</th>\r\n                            </tr>\r\n                          </thead>\r\n                        <tbody>\r\n                          ");
                // The current agent's own teams, taken from the cached agent and ordered by name
                // before being copied into a dictionary. Both the My Teams tab and the data-source
                // check for selected teams use it.
                System.Collections.Generic.Dictionary<int, GARTATRO.Models.Team> myteams = GARTATRO.Controllers.AgentController.GetCachedAgent(GARTATRO.User.Current().AgentID).Teams.OrderBy((System.Collections.Generic.KeyValuePair<int, GARTATRO.Models.Team> team) => team.Value.Name).ToDictionary((System.Collections.Generic.KeyValuePair<int, GARTATRO.Models.Team> team) => team.Key, (System.Collections.Generic.KeyValuePair<int, GARTATRO.Models.Team> team) => team.Value);
                
                foreach (GARTATRO.Models.Team team in myteams.Values) {
                    // Teams already on the event are left out of the My Teams tab. There is no
                    // own-agent exception here, so for a new event every one of the agent's teams
                    // is listed.
                    if (scheduleteams.AsEnumerable().All((System.Data.DataRow selectedTeam) => (((int)(selectedTeam["teamid"])) != team.TeamID))) {
                        @__w.Write("\r\n                              <tr data-id=\"");
                        @__w.Write(team.TeamID);
                        @__w.Write("\" class=\"");
                        if ((editAllowed == false)) {
                            @__w.Write("disabled");
                        }
                        @__w.Write("\">\r\n                                <td style=\"color: ");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(team.Color));
                        @__w.Write("\" class=\"name\">");
                        @__w.Write(team.GetNameTranslation());
                        @__w.Write("</td>\r\n                                </tr>\r\n                              ");
                    }
                }
                this.WriteUTF8ResourceString(@__w, 50662, 362, true);
                @__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Team")));
                @__w.Write("</th>\r\n                            </tr>\r\n                          </thead>\r\n                        <tbody>\r\n                          ");
                // All cached teams, ordered by name into a new dictionary, feed the All Teams tab
                // with the same assigned-team exclusion.
                System.Collections.Generic.Dictionary<int, GARTATRO.Models.Team> allteams = GARTATRO.Controllers.TeamController.GetClonedCachedTeams().OrderBy((System.Collections.Generic.KeyValuePair<int, GARTATRO.Models.Team> team) => team.Value.Name).ToDictionary((System.Collections.Generic.KeyValuePair<int, GARTATRO.Models.Team> team) => team.Key, (System.Collections.Generic.KeyValuePair<int, GARTATRO.Models.Team> team) => team.Value);
                
                foreach (GARTATRO.Models.Team team in allteams.Values) {
                    if (scheduleteams.AsEnumerable().All((System.Data.DataRow selectedTeam) => (((int)(selectedTeam["teamid"])) != team.TeamID))) {
                        @__w.Write("\r\n                          <tr data-id=\"");
                        @__w.Write(team.TeamID);
                        @__w.Write("\" class=\"");
                        if ((editAllowed == false)) {
                            @__w.Write("disabled");
                        }
                        @__w.Write("\">\r\n                            <td style=\"color: ");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(team.Color));
                        @__w.Write("\" class=\"name\">");
                        @__w.Write(team.GetNameTranslation());
                        @__w.Write("</td>\r\n                            </tr>\r\n                          ");
                    }
                }
                @__w.Write("\r\n                          </tbody>\r\n                        </table>\r\n                      </div>\r\n                    </div>\r\n                  <img src=\"");
                @__w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(@__w, 51024, 317, true);
                @__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Team")));
                @__w.Write("</th>\r\n                            <th>");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Allow Edit")));
                @__w.Write("</th>\r\n                            </tr>\r\n                          </thead>\r\n                        <tbody>\r\n                          ");
                // Selected team rows are written only for an existing event. For a new event
                // scheduleteams comes from the id "0" query and nothing is written, so the
                // Selected teams table starts empty.
                foreach (System.Data.DataRow team in scheduleteams.Rows) {
                    if (showOwnAgent) {
                        @__w.Write("\r\n                          <tr data-id=\"");
                        @__w.Write(team["teamid"]);
                        @__w.Write("\" data-source=\"");
                        string dataSource = "";
                        
                        // The team is looked up by key in myteams for source 1 and by TeamID among
                        // allteams for source 2. The string is then trimmed the same way as for
                        // agents, so "1," becomes "1".
                        if (myteams.ContainsKey((int)(team["teamid"]))) {
                            dataSource = dataSource + "1,";
                        }
                        if (allteams.AsEnumerable().Any((System.Collections.Generic.KeyValuePair<int, GARTATRO.Models.Team> allTeam) => allTeam.Value.TeamID == ((int)(team["teamid"])))) {
                            dataSource = dataSource + "2";
                        }
                        dataSource = dataSource.TrimEnd(',');
                        @__w.Write(dataSource);
                        @__w.Write("\" class=\"");
                        if ((editAllowed == false)) {
                            @__w.Write("disabled");
                        }
                        @__w.Write("\">\r\n                            <td style=\"color: ");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(team["color"]));
                        @__w.Write("\" class=\"name\">");
                        @__w.Write(team["teamname"]);
                        @__w.Write("</td>\r\n                            <td><input type='checkbox' class='allowEdit' ");
                        // Mirrors the agent rows: the checkbox shows the stored team editAllowed
                        // bit and is disabled when the event is read-only.
                        if (((bool)(team["editAllowed"]))) {
                            this.Response.Write("checked");
                        }
                        if ((editAllowed == false)) {
                            @__w.Write(" disabled");
                        }
                        @__w.Write("/></td>\r\n                            </tr>\r\n                          ");
                    }
                }
                this.WriteUTF8ResourceString(@__w, 51341, 425, true);
                // The input closed after this line gets the tid from the request,
                // attribute-encoded. This carries a ticket preset by the caller into the posted
                // form.
                if ((this.Request["tid"] != null)) {
                    this.Response.Write(System.Web.HttpUtility.HtmlAttributeEncode(this.Request["tid"]));
                }
                @__w.Write("\" />\r\n");
                // Leaves the method so the deleted-event script below is written only when the
                // gate above failed.
                return;
            }
            // Reached only when an id was sent but no schedule row exists. The script shows a
            // translated error through CustomAlert and destroys and removes the #DialogLoader
            // dialog, so no empty form stays open.
            @__w.Write("\r\n   <script>\r\n       $(document).ready(function () {\r\n           CustomAlert(\'" +
                    GARTATRO.Tr.Do("This event seems to have been deleted", true) +
                    ".\', \'Error\', \'error\');\r\n           $(\'#DialogLoader\').dialog(\"destroy\");\r\n           $(\'#DialogLoader\').remove();\r\n       });\r\n   </script>\r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.calendar_calendaractions_aspx @__ctrl) {
            @__ctrl.ResponseEncoding = "utf-8";
            // With event validation off, posted values are not checked against what was rendered.
            // The dialog's fields are written as raw markup, not registered controls.
            @__ctrl.EnableEventValidation = false;
            // Culture setup runs here, during tree building and before any rendering, so Tr.Do and
            // CurrentCulture already reflect it when the render methods run.
            this.InitializeCulture();
            System.Web.UI.HtmlControls.HtmlForm @__ctrl1;
            @__ctrl1 = this.@__BuildControlfrmScheduleEvent();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            // The page renders through this delegate alone. The form is drawn only where that
            // method explicitly renders it.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Page-level render. It sets no-cache headers, then on a first request with action
        /// scheduleinfo or cloneevent writes the dialog's script, filled with translated strings,
        /// date and time formats and path prefixes, and finally renders the form. Other actions,
        /// and postbacks, produce no body from this method.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            // Buffered output and a no-cache, already-expired response make each opening of the
            // dialog fetch fresh event data instead of a cached copy.
            this.Response.BufferOutput = true;
            this.Response.CacheControl = "no-cache";
            this.Response.Expires = -1;
            if ((this.IsPostBack == false)) {
                if (((this.Request["action"] == "scheduleinfo") 
                            || (this.Request["action"] == "cloneevent"))) {
                    // Repeats the editability lookup from the form renderer. The script needs the
                    // same flag to decide whether to strip the dialog's save button.
                    bool editAllowed = true;
                    
                    if ((this.Request["id"] != null)) {
                        GARTATRO.Models.Event eventsModel = GARTATRO.Controllers.EventController.GetCachedEvent(int.Parse(this.Request["id"]));
                        editAllowed = GARTATRO.Controllers.EventController.IsEventEditable(eventsModel);
                    }
                    this.WriteUTF8ResourceString(@__w, 51766, 311, true);
                    @__w.Write(GARTATRO.Tr.Do("Are you sure", true));
                    this.WriteUTF8ResourceString(@__w, 52077, 355, true);
                    // The time picker receives the server culture's short time pattern,
                    // HTML-encoded, while the date pickers below use the user's JDateFormat and
                    // Firstdayofweek.
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern));
                    @__w.Write("\' });\r\n        $(\"#frmScheduleEvent .datepicker\").datepicker({ dateFormat: \'" +
                            GARTATRO.User.Current().JDateFormat +
                            "\', firstDay: \'" +
                            GARTATRO.User.Current().Firstdayofweek);
                    this.WriteUTF8ResourceString(@__w, 52432, 533, true);
                    // For a read-only event the script removes the first dialog button and
                    // relabels the next one as a translated "Ok", leaving the dialog with a single
                    // close button.
                    if ((editAllowed == false)) {
                        @__w.Write(" \r\n            $(\"#frmScheduleEvent\").parent().parent().find(\".ui-dialog-buttonset button:first-child\").remove();\r\n            $(\"#frmScheduleEvent\").parent().parent().find(\".ui-dialog-buttonset button:first-child span\").html(\'" +
                                GARTATRO.Tr.Do("Ok", true) +
                                "\');\r\n        ");
                    }
                    // The repeat-type script sets the unit word for the Every selector and shows
                    // or hides rows: weekly shows the weekday list, monthly shows the repeat-by
                    // choice and calls repeatbyChange, and the default case uses days.
                    this.WriteUTF8ResourceString(@__w, 52965, 966, true);
                    @__w.Write(GARTATRO.Tr.Do("days", true));
                    @__w.Write("\';\r\n        switch ($(\'#repeattype\').val()) {\r\n        case \'2\': rt = \'" +
                            GARTATRO.Tr.Do("weeks", true) +
                            "\'; $(\'#weekdayslist\').show(); $(\'#repeatbytr\').hide(); $(\'#repeatamounttr\').show(); $(\'#monthdaytr\').hide(); $(\'#monthweekdaytr\').hide(); break;\r\n        case \'3\': rt = \'" +
                            GARTATRO.Tr.Do("months", true) +
                            "\'; $(\'#weekdayslist\').hide(); $(\'#repeatbytr\').show(); $(\'#repeatamounttr\').show(); repeatbyChange(); break;\r\n        case \'4\': rt = \'" +
                            GARTATRO.Tr.Do("years", true));
                    this.WriteUTF8ResourceString(@__w, 53931, 1353, true);
                    // Builds the repeat summary text in the browser. An interval of one yields
                    // "Daily", "Weekly on" and the like, while other intervals yield "Every N"
                    // plus the unit, each word translated on the server.
                    @__w.Write(GARTATRO.Tr.Do("Weekly on", true) +
                            " \'; break;\r\n            case \'3\': summary = \'" +
                            GARTATRO.Tr.Do("Monthly", true) +
                            " \'; break;\r\n            case \'4\': summary = \'" +
                            GARTATRO.Tr.Do("Yearly", true) +
                            " \'; break;\r\n            default: summary = \'" +
                            GARTATRO.Tr.Do("Daily", true) +
                            " \'; break;\r\n            }\r\n        }\r\n        else {\r\n            summary = \'" +
                            GARTATRO.Tr.Do("Every", true) +
                            " \' + $(\'#amount\').val() + \' \';\r\n            switch ($(\'#repeattype\').val()) {\r\n            case \'2\': summary += \'" +
                            GARTATRO.Tr.Do("weeks on", true) +
                            " \'; break;\r\n            case \'3\': summary += \'" +
                            GARTATRO.Tr.Do("months", true) +
                            " \'; break;\r\n            case \'4\': summary += \'" +
                            GARTATRO.Tr.Do("years", true) +
                            " \'; break;\r\n            default: summary += \'" +
                            GARTATRO.Tr.Do("days", true));
                    this.WriteUTF8ResourceString(@__w, 55284, 363, true);
                    // Maps each checked weekday checkbox to its translated name. When none or all
                    // seven are checked, the summary says "all days". Monthly summaries name
                    // either the ordinal and weekday or the day of month, depending on repeatby1.
                    @__w.Write(GARTATRO.Tr.Do("Monday", true) +
                            "\'; break;\r\n                case \'weekday2\': weekdays += \'" +
                            GARTATRO.Tr.Do("Tuesday", true) +
                            "\'; break;\r\n                case \'weekday3\': weekdays += \'" +
                            GARTATRO.Tr.Do("Wednesday", true) +
                            "\'; break;\r\n                case \'weekday4\': weekdays += \'" +
                            GARTATRO.Tr.Do("Thursday", true) +
                            "\'; break;\r\n                case \'weekday5\': weekdays += \'" +
                            GARTATRO.Tr.Do("Friday", true) +
                            "\'; break;\r\n                case \'weekday6\': weekdays += \'" +
                            GARTATRO.Tr.Do("Saturday", true) +
                            "\'; break;\r\n                case \'weekday7\': weekdays += \'" +
                            GARTATRO.Tr.Do("Sunday", true) +
                            "\'; break;\r\n                }\r\n                dayscount++;\r\n            });\r\n            if (weekdays == \'\' || dayscount == 7) summary += \'" +
                            GARTATRO.Tr.Do("all days", true) +
                            " \';\r\n            else summary += weekdays + \' \';\r\n        }\r\n        else if ($(\'#repeattype\').val() == \'3\') {\r\n            if ($(\'#repeatby1\').prop(\'checked\')) {\r\n                summary += \'" +
                            GARTATRO.Tr.Do("on the ", true) +
                            "\' + $(\'#monthweekday option:selected\').text() + \' \' + $(\'#monthweekdayday option:selected\').text();\r\n            }\r\n            else {\r\n                summary += \'" +
                            GARTATRO.Tr.Do("on day", true) +
                            " \' + $(\'#monthday\').val();\r\n            }\r\n        }\r\n\r\n        if ($(\'#ends2\').prop(\'checked\')) summary += \', \' + $(\'#occurrences\').val() + \' " +
                            GARTATRO.Tr.Do("times", true) +
                            "\';\r\n        else if ($(\'#ends3\').prop(\'checked\')) summary += \', " +
                            GARTATRO.Tr.Do("until", true) +
                            " \' + $(\'#repeatenddate\').val();\r\n\r\n        $(\'#repeatsummary\').html(summary);\r\n    }\r\n\r\n    $(document).on(\'click\', \'#changescheduleticket\', function (e) {\r\n        e.preventDefault();\r\n        StandardAppendDialog(\'" +
                            GARTATRO.General.PathPrefix());
                    // The Change/Select ticket button opens the selectticketforevent dialog. On
                    // success it replaces the ticket cell with a link to the chosen ticket plus
                    // fresh Remove and Change buttons, built from the returned AddedRows.
                    @__w.Write("helpdesk/HelpdeskActions2.aspx?action=selectticketforevent\', \'" +
                            GARTATRO.Tr.Do("Select ticket", true) +
                            "\', function (data) {\r\n            data = JSON.parse(data);\r\n            if (data.Error) CustomAlert(data.Emsg, \'Error\', \'error\');\r\n            else {\r\n                var row = \'<a href=\"" +
                            GARTATRO.General.PathPrefix() +
                            "helpdesk/Ticket.aspx?tid=\' + data.AddedRows[0][0] + \'\" ");
                    // Only for a new event does the new ticket link open in another window, so
                    // following it does not leave the unsaved dialog.
                    if ((this.Request["id"] == null)) {
                        this.Response.Write("target=\"_blank\"");
                    }
                    @__w.Write(">#\' + data.AddedRows[0][0] + \':&nbsp;\' + data.AddedRows[0][1] + \'</a><br/>\';\r\n                row += \'<a href=\"#\" id=\"deletescheduleticket\" class=\"btn\" style=\"margin-top: 5px; margin-right: 5px;\"><img align=\"absbottom\" alt=\"\" src=\"" +
                            GARTATRO.General.PathPrefix());
                    @__w.Write("images/delete16.png\" width=\"16\" height=\"16\"/>&nbsp;Remove</a>\';\r\n                row += \'<a href=\"#\" id=\"changescheduleticket\" class=\"btn\" style=\"margin-top: 5px;\"><img align=\"absbottom\" alt=\"\" src=\"" +
                            GARTATRO.General.PathPrefix());
                    this.WriteUTF8ResourceString(@__w, 55647, 435, true);
                    @__w.Write(GARTATRO.General.PathPrefix());
                    this.WriteUTF8ResourceString(@__w, 56082, 1082, true);
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern));
                    // When the start date moves past the end date, the script copies the start
                    // into the end field and re-creates its date picker. Both dates are parsed
                    // with the user's JDateFormat.
                    @__w.Write("\' });\r\n            starttime = $(\'#txtStart\').val();\r\n        }\r\n    });\r\n\r\n    $(document).off(\'change\', \'#startdate\');\r\n    $(document).on(\'change\', \'#startdate\', function () {\r\n        if (jQuery.datepicker.parseDate(\'" +
                            GARTATRO.User.Current().JDateFormat +
                            "\', $(\'#startdate\').val()) > jQuery.datepicker.parseDate(\'" +
                            GARTATRO.User.Current().JDateFormat);
                    @__w.Write("\', $(\'#enddate\').val())) {\r\n            $(\'#enddate\').val($(\'#startdate\').val());\r\n            $(\"#enddate\").datepicker({ dateFormat: \'" +
                            GARTATRO.User.Current().JDateFormat +
                            "\', firstDay: \'" +
                            GARTATRO.User.Current().Firstdayofweek);
                    this.WriteUTF8ResourceString(@__w, 57164, 8103, true);
                    @__w.Write(GARTATRO.General.PathPrefix());
                    this.WriteUTF8ResourceString(@__w, 65267, 309, true);
                    @__w.Write(GARTATRO.General.PathPrefix());
                    this.WriteUTF8ResourceString(@__w, 65576, 1543, true);
                    // The form is rendered last, after all the script. Controls[0] is the HtmlForm
                    // added in @__BuildControlTree, and its own delegate writes the fields.
                    parameterContainer.Controls[0].RenderControl(@__w);
                    @__w.Write("\r\n");
                }
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::ASP.calendar_calendaractions_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.calendar_calendaractions_aspx.@__fileDependencies);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -380061885;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
