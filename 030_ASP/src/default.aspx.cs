/*
 * Renders the helpdesk calendar page for agents without server controls, writing raw HTML, CSS and
 * a large inline script straight into two content regions of the helpdesk master page. Framework
 * initialization fixes the master page and hooks each region to a render method. OnInit then
 * checks access, reads the optional event and reminder ids from the query string, picks the
 * default view and checks for demo tickets, storing all of it in fields that the render methods
 * read later. RenderHeader emits the script that builds the FullCalendar widget and its dialogs,
 * with translations, the user's date formats and role checks written into the script as literals.
 * RenderContent emits the actions bar and the left filter menu of event types, teams and agents.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.OleDb;
using GARTATRO;
using GARTATRO.Models;
using System.Globalization;
using System.Linq;
using GARTATRO.Controllers;
using GARTATRO.Enums;

/// <summary>
/// Calendar page class. Implementing IRequiresSessionState tells ASP.NET to give this handler read
/// and write access to session state for the request.
/// </summary>
public class calendar_calendar : LsPage, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Event types keyed by an int, loaded when the page instance is constructed. RenderContent
    /// writes one filter row per value in the ascending key order that SortedList keeps.
    /// </summary>
    SortedList<int, EventType> eventtypes = EventController.GetEventTypes();
    /// <summary>
    /// Default view name chosen in OnInit from the user's roles. The script uses it as the fallback
    /// whenever no view was requested and FullCalendar reports none.
    /// </summary>
    string defview = "";
    /// <summary>
    /// Set in OnInit when at least one demo ticket exists. RenderContent then adds the demo data
    /// section to the left menu.
    /// </summary>
    bool hasdemotickets = false;
    /// <summary>
    /// Event named by the eid query value, or whatever GetEvent returns for 0 when that value is
    /// missing or not a number. The render code treats null as no requested event.
    /// </summary>
    CalendarEvent currentEvent;
    /// <summary>
    /// Wrapped reminder named by the reid query value, or null when GetReminder finds none. When
    /// set, it takes precedence over currentEvent in RenderHeader.
    /// </summary>
    CalendarReminder currentReminder;
    /// <summary>
    /// First row of the application-wide hdlook table. Its customheader column decides between the
    /// small and the tall header layout, which changes the offsets in the CSS and script.
    /// </summary>
    System.Data.DataRow hdlook;

    /// <summary>
    /// Wires the page without markup. It sets the virtual path the page reports, the master page
    /// and the culture, and registers one template builder per master content region. Each builder
    /// only attaches a render delegate, so all output of the two regions comes from RenderHeader
    /// and RenderContent at render time.
    /// </summary>
    protected override void FrameworkInitialize()
    {
        base.FrameworkInitialize();
        AppRelativeVirtualPath = "~/Calendar/Default.aspx";
        Title = "";
        // The master page has to be known before the page's PreInit stage ends, so it is assigned
        // during framework initialization, well before that point.
        MasterPageFile = "~/helpdesk/helpdesk.master";
        InitializeCulture();
        // The first argument must match the ID of a ContentPlaceHolder in the master page. The
        // helpdeskhead region receives the title, script links, inline script and styles.
        AddContentTemplate("helpdeskhead", new CompiledTemplateBuilder(BuildHeader));
        // The helpdeskcontent region receives the fixed actions bar and the left filter menu.
        AddContentTemplate("helpdeskcontent", new CompiledTemplateBuilder(BuildContent));
    }

    /// <summary>
    /// Lets the shared helpdesk helper prepare this page after the base pre-init handling and
    /// before any control is initialized.
    /// </summary>
    protected override void OnPreInit(EventArgs e)
    {
        base.OnPreInit(e);
        helpdesk_helpdesk.PreparePage(this);
    }

    /// <summary>
    /// Gathers everything the render methods need. The permission check runs first, then users who
    /// are not agents are redirected. Next it loads the lookup row, the requested event and
    /// reminder, the default view and the demo ticket flag into fields for RenderHeader and
    /// RenderContent.
    /// </summary>
    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
        // CheckRoleRedirect decides what happens when the PrivilegedRead permission is missing.
        // The agent test below is a separate second gate.
        GARTATRO.User.Current().CheckRoleRedirect(Permission.PrivilegedRead);
        if (!GARTATRO.User.Current().IsAgent())
        {
            // Response.Redirect with a single argument ends the response, so no field below is
            // filled for a non-agent.
            Response.Redirect(GARTATRO.General.PathPrefix() + "helpdesk/Default.aspx");
        }
        // The application entry hdlook must hold a DataTable with at least one row. A missing
        // entry makes the Rows access throw a NullReferenceException, and an empty table makes
        // Rows[0] throw.
        hdlook = ((System.Data.DataTable)Context.Application["hdlook"]).Rows[0];

        int EventId;
        // TryParse leaves EventId at 0 when eid is missing or not an int, so GetEvent is called in
        // every case, with 0 when nothing usable was given.
        Int32.TryParse(Request.QueryString["eid"], out EventId);
        currentEvent = EventController.GetEvent(EventId);

        int currentReminderId;
        // Same parse for reid: a missing or non-numeric value gives 0.
        Int32.TryParse(Request.QueryString["reid"], out currentReminderId);
        var reminder = EventController.GetReminder(currentReminderId);
        // A found reminder is wrapped in a CalendarReminder, whose Date, Event and ReminderTypes
        // the header script reads. When none is found the field stays null.
        currentReminder = reminder == null ? null : new CalendarReminder(reminder);

        // Users with the GlobalCalender permission open on the week agenda view. All others open
        // on the incidentFlow view, whose button the script relabels with the translated word
        // agenda.
        if (GARTATRO.User.Current().IsInRole(Permission.GlobalCalender))
        {
            defview = "agendaWeek";
        }
        else
        {
            defview = "incidentFlow";
        }

        // Counts tickets flagged demo that have customer 0. Any positive count turns on the demo
        // data section in the left menu.
        if (DBConn.CountData("SELECT count(ticketid) FROM hd_ticket WHERE demo = 1 AND customer = 0", "") > 0)
        {
            hasdemotickets = true;
        }
    }

    /// <summary>
    /// Attaches RenderHeader as the render method of the helpdeskhead container, so the header is
    /// written when the master renders that region.
    /// </summary>
    private void BuildHeader(Control container)
    {
        container.SetRenderMethodDelegate(RenderHeader);
    }

    /// <summary>
    /// Attaches RenderContent in the same way to the helpdeskcontent container.
    /// </summary>
    private void BuildContent(Control container)
    {
        container.SetRenderMethodDelegate(RenderContent);
    }

    /// <summary>
    /// Builds a JavaScript array literal of translated strings, with each translation wrapped in
    /// the given quote character and entries joined by a comma and a space. For the keys Jan and
    /// Feb, a single quote and unchanged translations, the result is ['Jan', 'Feb']. RenderHeader
    /// uses double quotes for the full month names and single quotes for the other lists.
    /// </summary>
    private static string TranslatedList(string quote, params string[] keys)
    {
        return "[" + String.Join(", ", keys.Select(key => quote + Tr.Do(key, true) + quote)) + "]";
    }

    /// <summary>
    /// True when the user may hide the custom header or the site has no custom header. The
    /// customheader value is turned into text and passed to bool.Parse, which accepts True or False
    /// in any letter case and throws FormatException on any other text. The answer selects the
    /// smaller heights and top offsets in both the script and the CSS.
    /// </summary>
    private bool UsesSmallHeader()
    {
        return GARTATRO.User.Current().IsInRole(Permission.HideCustomHeader) || !bool.Parse(hdlook["customheader"].ToString());
    }

    /// <summary>
    /// Writes the head region: the title, icon, script and style links, one inline script that
    /// defines the calendar's client behaviour, and the page CSS. The text is built by
    /// concatenation. C# branches between the writes choose which JavaScript or CSS fragments go
    /// in, so roles and user formats become fixed literals in the output. Besides the calendar
    /// itself, the script defines the edit dialog, drag and resize handling, the expand toggles and
    /// a showyear button. That button posts a new event as JSON, then jumps to the date in
    /// result.Item1 and opens the overview for result.Item2 after 550 ms.
    /// </summary>
    private void RenderHeader(HtmlTextWriter w, Control container)
    {
        var user = GARTATRO.User.Current();
        string prefix = GARTATRO.General.PathPrefix();
        // The HTML-encoded web version is appended as a query string to the dynamically served
        // script URLs, so each version produces different URLs.
        string version = HttpUtility.HtmlEncode(GARTATRO.General.GetWebversion(false));
        // Maps the user's jQuery UI date format to the day and month part of the week and day
        // column headers. With dd/mm/yy the pattern is d/M, so the fifth of March shows as 5/3;
        // every other format gives M/d, which shows 3/5.
        string dayMonthFormat = user.JDateFormat == "dd/mm/yy" ? "d/M" : "M/d";
        // Encoded once and reused by each longEventCheck validator below. The validator returns
        // this message when a timed event's end lies more than one day after its start.
        string longEventMessage = HttpUtility.HtmlEncode(Tr.Do("The event's duration is larger than a day. Are you sure this is correct?"));

        w.Write(@"
    <title>" + Tr.Do("Calendar") + @"</title>
    <link rel=""shortcut icon"" href=""" + ResolveUrl("~/images/cal.png") + @""" type=""image/png"" />
    <script src=""" + prefix + "js/jquery-ui-timepicker-addon.js.aspx?" + version + @""" type=""text/javascript""></script>
    <script src=""" + prefix + @"js/jquery.textarea-expander.js"" type=""text/javascript""></script>
    <script src=""" + prefix + @"js/globalize.js"" type=""text/javascript""></script>
    <link href=""" + prefix + @"fullcalendar/fullcalendar.css"" rel=""stylesheet"" />
    <link href=""" + prefix + @"fullcalendar/fullcalendar.print.css"" rel=""stylesheet"" media=""print"" />
    <script type=""text/javascript"" src=""" + prefix + "fullcalendar/fullcalendar.js.aspx?" + version + @"""></script>
    <script src=""" + prefix + @"js/JSON2.js"" type=""text/javascript"" language=""javascript""></script>
    
    <script type=""text/javascript"" src=""" + prefix + @"js/select2.js""></script>
    <link rel=""stylesheet"" type=""text/css"" href=""" + ResolveUrl("~/css/select2.css") + @""" />
    <script type=""text/javascript"" src=""" + prefix + "js/jquery.ui.datepicker-variable.js.aspx?" + version + @"""></script>
    <script type=""text/javascript"">
        var isResizingEvent = false; // disable window resize on event resize
        var isDragEvent = false;
        var first = true;
        var monthnames = " + TranslatedList("\"", "January", "February", "March", "April", "May", "June", "July", "August", "September", "October", "November", "December") + @";
        var monthnamesshort = " + TranslatedList("'", "Jan", "Feb", "Mar", "Apr", "May", "Jun", "Jul", "Aug", "Sep", "Oct", "Nov", "Dec") + @";
        var daynames = " + TranslatedList("'", "Sunday", "Monday", "Tuesday", "Wednesday", "Thursday", "Friday", "Saturday") + @";
        var daynamesshort = " + TranslatedList("'", "Sun", "Mon", "Tue", "Wed", "Thu", "Fri", "Sat") + @";
        var agendaStart = '" + Tr.Do("Start", true) + @"';
        var agendaEnd = '" + Tr.Do("End", true) + @"';
        var agendaEditevent = '" + Tr.Do("Edit", true) + @"';
        var agendaAgents = '" + Tr.Do("Agents", true) + @"';
        var agendaDescription = '" + Tr.Do("Description", true) + @"';
        var agendaRepeats = '" + Tr.Do("Repeats", true) + @"';
        var agendaDate = '" + Tr.Do("Date", true) + @"';
        var filteredAgents = """ + String.Join(",", user.CalendarSettings.FilteredAgents) + @""".split("","");
        var filteredTeams = """ + String.Join(",", user.CalendarSettings.FilteredTeams) + @""".split("","");
        var filteredTypes = """ + String.Join(",", user.CalendarSettings.DisabledEventTypes) + @""";
        var editOpened = false;
        var date = new Date();
        var mode = '';
        var initstate = true;
        var imagePath = '';
        var eventLimit = 2;

        $(document).ready(function() {
            ");

        // Chooses the date the calendar opens on. A reminder takes precedence over an event; with
        // neither, the script keeps the current date from its own new Date().
        if (currentReminder != null)
        {
            // A notification-only reminder has a date of its own, so the calendar opens there. Any
            // other reminder opens on the start of its event.
            if (currentReminder.ReminderTypes.Contains(EventInfoType.NotificationOnly))
            {
                // The month is reduced by one because JavaScript Date months count from 0, so a
                // reminder in March emits month 2. The quoted parts are strings, which the Date
                // constructor converts to numbers.
                w.Write(@"
                    date = new Date(""" + currentReminder.Date.Year + @""", """ + (currentReminder.Date.Month - 1) + @""", """ + currentReminder.Date.Day + @""");
                ");
            }
            else
            {
                // The year is read from Start and the month and day from Start.Date. Both hold the
                // same calendar day, so the result is the day the event starts.
                w.Write(@"
                    date = new Date(""" + currentReminder.Event.Start.Year + @""", """ + (currentReminder.Event.Start.Date.Month - 1) + @""", """ + currentReminder.Event.Start.Date.Day + @""");
                ");
            }
        }
        else if (currentEvent != null)
        {
            // Same zero-based month conversion, here applied to the start of the requested event.
            w.Write(@"
                  date = new Date(""" + currentEvent.Start.Year + @""",""" + (currentEvent.Start.Month - 1) + @""",""" + currentEvent.Start.Day + @""");
            ");
        }

        // Each query value is encoded for use inside a JavaScript string literal. A missing value
        // becomes an empty string, which the emitted test below treats as absent.
        string day = HttpUtility.JavaScriptStringEncode(Request["day"]);
        string month = HttpUtility.JavaScriptStringEncode(Request["month"]);
        string year = HttpUtility.JavaScriptStringEncode(Request["year"]);
        string view = HttpUtility.JavaScriptStringEncode(Request["view"]);

        // The emitted script replaces the date only when day, month and year are all present. The
        // month goes to Date as it is, so it is read as zero-based. The view comes from the view
        // query value; without one, the current FullCalendar view name is used, and without that,
        // the default view.
        w.Write(@" 

            if (""" + day + @""" != """" && """ + month + @""" != """" && """ + year + @""" != """") {
                date = new Date(""" + year + @""",""" + month + @""",""" + day + @"""); 
            }
            mode = """ + view + @""" != """" ? """ + view + @""" : ($(""#calendar"").fullCalendar('getView').name != undefined && $(""#calendar"").fullCalendar('getView').name != '' ? $(""#calendar"").fullCalendar('getView').name : '" + defview + @"');
            renderCalendar(date, function() {
                ");

        // After the first render, the callback opens the edit dialog for the requested reminder or
        // event. The raw reid or eid value is used as the id and the stored title as the dialog
        // title. The editOpened flag prevents the dialog from opening a second time.
        if (currentReminder != null)
        {
            w.Write(@"  
                    if(!editOpened) {
                            editEvent(" + HttpUtility.JavaScriptStringEncode(Request["reid"]) + @",""" + HttpUtility.JavaScriptStringEncode(currentReminder.Event.Title) + @""");
                            editOpened = true;
                    }
                ");
        }
        else if (currentEvent != null)
        {
            w.Write(@"
                    if(!editOpened) {
                            editEvent(" + HttpUtility.JavaScriptStringEncode(Request["eid"]) + @",""" + HttpUtility.JavaScriptStringEncode(currentEvent.Title) + @""");
                            editOpened = true;
                    }
                ");
        }

        w.Write(@" 
            });

            initstate = false;
            
            ");

        // A query value new=1 opens the new event dialog at load by clicking the #addschedule
        // button. RenderContent renders that button only for users who may create events; without
        // it the trigger finds no element and nothing opens.
        if (Request["new"] != null && Request["new"] == "1")
        {
            w.Write(@"
                $('#addschedule').trigger('click');
            ");
        }

        // renderCalendar destroys any existing calendar and then builds a new one from the current
        // date, mode and eventLimit, so it also serves to apply changed options. Afterwards it
        // adds the refresh and expand-days buttons to the header again and runs the callback if
        // one was given. eventLimit starts at 2, and the expand-events toggle switches it between
        // 2 and 10.
        w.Write(@"
        });

        function renderCalendar(date, callback) {
            if (mode == undefined || mode == '') {
                mode = '" + defview + @"';
            }
            imagePath = '" + prefix + @"images/';
            $('#calendar').fullCalendar('destroy');
            $('#calendar').fullCalendar({
                        year: date.getFullYear(),
                        month: date.getMonth(),
                        date: date.getDate(),
                        defaultView: mode,
                        editable: true,
                        eventLimit: eventLimit,
                        monthNames: monthnames,
                        monthNamesShort: monthnamesshort,
                        dayNames: daynames,
                        dayNamesShort: daynamesshort,
                        firstDay: '" + user.Firstdayofweek + @"',
                        columnFormat : {
                            month: 'ddd',
                            week: 'ddd ' + '" + dayMonthFormat + @"',
                            day: 'dddd ' + '" + dayMonthFormat + @"'
                        },
                        buttonText: {
                            today: '" + GARTATRO.Strings.UCaseFirst(Tr.Do("today", true)) + @"',
                            month: '" + GARTATRO.Strings.UCaseFirst(Tr.Do("month", true)) + @"',
                            week: '" + GARTATRO.Strings.UCaseFirst(Tr.Do("week", true)) + @"',
                            day: '" + GARTATRO.Strings.UCaseFirst(Tr.Do("day", true)) + @"'
                        },
                        minTime: '00:00',
                        maxTime: '24:00',
                        contentHeight: ");

        // The calendar height is the window height minus a fixed offset: 85 with the small header
        // and 116 otherwise. A window 800 pixels high therefore gets 715 or 684.
        if (UsesSmallHeader())
        {
            w.Write("\r\n                                        $(window).height() - 85\r\n\t\t\t                        ");
        }
        else
        {
            w.Write("\r\n                                        $(window).height() - 116\r\n                                    ");
        }

        // The edit permission is written out as a literal 1 or 0, so without it every rendered
        // event is made non-editable on the client. eventRender also stores the event id in the
        // rel attribute for the double-click editor. viewDisplay copies the view name into mode so
        // that a rebuilt calendar keeps the current view.
        w.Write(@",
                        eventRender: function (event, element) {
                            if (" + (user.IsInRole(Permission.CreateEditArchiveCalendarevent) ? 1 : 0) + @" == 0) {
                                event.editable = false;
                            }
                            element.attr('rel', event.id);
                        },
                        viewDisplay: function (view) {
                            mode = view.name != '' ? view.name : '" + defview + @"';
                        },
                        dayClick: function (date, allDay, jsEvent, view) {
                            ");

        // Day clicks open the new event dialog only for users who may create events; for everyone
        // else the emitted handler is empty. The URL carries the clicked moment with %20 and %3A
        // for the space and the colon, and the parts are not padded, so 9:05 becomes %209%3A5. On
        // Ok, the validated form, the repeat option and the repeat text are sent to
        // scheduleinfoins and the calendar is redrawn.
        if (user.IsInRole(Permission.CreateEditArchiveCalendarevent))
        {
            w.Write(@"
                            StandardDialog('" + prefix + @"Calendar/CalendarActions.aspx?action=scheduleinfo&allday=' + (allDay ? '1' : '0') + '&date=' + date.getFullYear() + '-' + (date.getMonth() + 1) + '-' + date.getDate() + '%20' + date.getHours() + '%3A' + date.getMinutes(), '" + Tr.Do("New scheduled event", true) + @"', 600, 190,
                                {
                                    Ok: function() {
                                        var form = $(""#generalForm"");
                                        $(""#generalForm"").validate();
                                        if (form.valid()) {
                                            $(this).find("".ok"").button(""disable"");
                                            var values = form.serializeArray();
                                            var repeatvals = $(""#calendar"").fullCalendar('option', 'repeatText');
                                            if (repeatvals === undefined) {
                                                repeatvals == """";
                                            }

                                            values.push({ name: ""repeat"", value: repeatvals });
                                            values.push({ name: ""repeattext"", value: $(""#repeattext"").val() });
                                            $.get(""CalendarActions.aspx?action=scheduleinfoins"", values, function() {
                                                reRenderCalendar();
                                                $(""#calendar"").fullCalendar('option', 'repeatText', null)
                                                $(""#generalForm"").dialog(""destroy"").remove();
                                            });
                                        }
                                    },
                                    Cancel: function () { $(this).dialog(""destroy"").remove(); $(""#calendar"").fullCalendar('option', 'repeatText', null) }
                                });
                            $.validator.addMethod(""validdate"", function(value, element) {
                                return this.optional(element) || /^[0-9]{2}[-|\/][0-9][0-9][-|\/][0-9]{4}$/.test(value);
                            }, ""Enter a valid date"");

                            $.validator.addMethod(""validtime"", function(value, element) {
                                return this.optional(element) || /^(([0]?[1-9]|1[0-2]):[0-5][0-9](a|A|p|P)(m|M))|(([0]?[0-9]|1[0-9]|2[0-3]):[0-5][0-9])$/.test(value);
                            }, ""Enter a valid time"");

                            $.validator.addMethod(""validdatetime"", function(value, element, date) {
                                return this.optional(element) || Date.parse(value.replace(/([0-9]{2}[-|\/][0-9][0-9][-|\/][0-9]{4})/g, """ + user.JDateFormat + @""") + "" "" + date)
                            }, ""Enter a valid date"");

                            $.validator.addMethod(""validTitle"", function(value, element) {
                                return this.optional(element) || /^[^<>""]+$/i.test(value);
                            }, ""Invalid Title"");

                            $.extend($.validator.methods, {
                                longEventCheck: function(value, element) {
                                    var message = true;
                                    var form = $(""#generalForm"");
                                    var start = new moment($(""#startdate"").val()  + "" "" + $(""#txtStart"").val(), """ + user.JMomentShortTimeFormat + @""");
                                    var end = new moment($(""#enddate"").val()  + "" "" + $(""#txtEnd"").val(), """ + user.JMomentShortTimeFormat + @""");
                                    if (!form.find(""#alllday"").is("":checked"") && moment.duration(end.diff(start)).asDays() > 1) {
                                        message = """ + longEventMessage + @""";
                                    }
                                    return message;
                                }
                            });
                            ");
        }

        // Dragging or resizing an event with a recurringId first asks for confirmation. Declining
        // calls revertFunc, which puts the event back; otherwise resizeDrop sends the change. The
        // resize callback receives no allDay argument, so the event's own allDay is passed on. The
        // datepicker splits the chosen text at slashes and reads the day and month positions from
        // the user's format: with dd/mm/yy, 05/03 means day 5 of month index 2; otherwise it means
        // day 3 of month index 4.
        w.Write(@"
                        },
                        eventDrop: function (event, dayDelta, minuteDelta, allDay, revertFunc) {
                            if (!event.recurringId || confirm('" + Tr.Do("Repeating events need to be adjusted manually", true) + @"')) {
                                resizeDrop(event, dayDelta, minuteDelta, allDay, revertFunc, 'drop');
                            } else {
                                revertFunc();
                            }
                        },
                        eventResize: function (event, dayDelta, minuteDelta, revertFunc) {
                            if (!event.recurringId || confirm('" + Tr.Do("Repeating events need to be adjusted manually", true) + @"')) {
                                resizeDrop(event, dayDelta, minuteDelta, event.allDay, revertFunc, 'resize');
                            } else {
                                revertFunc();
                            }
                        }
            });

            $('.fc-button-incidentFlow').text('" + Tr.Do("agenda", true) + @"');

            $('#datepicker').datepicker({
                        buttonImage: '" + prefix + @"images/cal.png',
                        buttonImageOnly: true,
                        showOn: 'both',
                        buttonText: '" + Tr.Do("Select a date", true) + @"',
                        onSelect: function (dateText) {
                            if ('" + user.JDateFormat + @"' === 'dd/mm/yy') $('#calendar').fullCalendar('gotoDate', dateText.split('/')[2], parseInt(dateText.split('/')[1]) - 1,   parseInt(dateText.split('/')[0]));
                            else if('" + user.JDateFormat + @"' !== 'dd/mm/yy') $('#calendar').fullCalendar('gotoDate', dateText.split('/')[2], parseInt(dateText.split('/')[0]) - 1,   parseInt(dateText.split('/')[1]));
                        },
                        firstDay: " + user.Firstdayofweek + @"
            });

            $('.fc-header-left').append('<span class=""fc-button fc-state-default"" id=""refreshCalendar"">" + Tr.Do("refresh", true) + @"</span>');
            $('.fc-header-left').append('<span class=""fc-button fc-state-default expanded"" id=""myExpandAll""><img src=""" + prefix + @"images/collapse.gif"" style=""margin-right:5px""><span>" + Tr.Do("Collapse days", true) + @"</span></span>');

            if (callback) {
                callback();
            }
        }

        $(document).on(""click"", ""#refreshCalendar"", function() {
            reRenderCalendar();
        });

        $(window).resize(function() {
            if (isResizingEvent || $('#myExpandAll').hasClass('expanded')) {
                return;
            }
            ");

        // While an event is being resized, or while the days are expanded to auto height, window
        // resizes leave the height unchanged. Otherwise the height is reset using offsets of 102
        // or 133, each 17 more than at first render, so an 800-pixel window gets 698 or 667. The
        // expand-days button switches between auto height and this fixed height and triggers a
        // resize when it collapses.
        if (UsesSmallHeader())
        {
            w.Write("\r\n                $('#calendar').fullCalendar('option', 'contentHeight', $(window).height() - 102);\r\n\t\t\t");
        }
        else
        {
            w.Write("\r\n                $('#calendar').fullCalendar('option', 'contentHeight', $(window).height() - 133);\r\n            ");
        }

        // gotoTypedDate reads a typed date as month/day/year by default. parseInt with radix 10
        // keeps values with a leading zero, such as 08, from being misread.
        w.Write(@"
        });

        $(document).ready(function() {
            $("".infoImageBalloon"").hover(function() { tooltip('show', '', 1); }, function() { tooltip('hide'); });

            $(""#showyear"").button();
            $(""#shownextyear"").button();
            $(""#showupcoming"").button();
            $(""#expandAllDay"").removeAttr('checked');
            $(""#expandAllDay"").removeClass(""active"");
            $(""#myExpandEvents"").attr(""src"", """ + prefix + @"images/collapse.gif"");
        });

        function gotoTypedDate(thedate) {
            var day = thedate.split('/')[1];
            var month = thedate.split('/')[0];
            ");

        // Only users with the dd/mm/yy format get the swapped order, so 05/03 then means day 5 and
        // month index 2.
        if (user.JDateFormat == "dd/mm/yy")
        {
            w.Write(@"
                    day = thedate.split('/')[0];
                    month = thedate.split('/')[1]; 
                ");
        }

        w.Write(@"
            var year = thedate.split('/')[2];
            $('#calendar').fullCalendar('gotoDate', year, parseInt(month, 10) - 1, parseInt(day, 10));
        }

        $('#calendar').on(""dblclick"", ""a.fc-month"", function(e) {
            e.stopPropagation();
            ");

        // Double-clicking an event in the month view opens its editor only for users with edit
        // rights. For everyone else the handler only stops the click from bubbling up.
        if (user.IsInRole(Permission.CreateEditArchiveCalendarevent))
        {
            // The id comes from the rel attribute that eventRender set. Without a title argument,
            // editEvent takes the title from FullCalendar's client events. It then opens the
            // schedule dialog for that id and posts the validated form to scheduleinfoeditins
            // before redrawing.
            w.Write(@"
            editEvent($(this).attr('rel'));
            ");
        }

        // resizeDrop posts the day and minute deltas and its action (drop or resize). Unless the
        // server answers "-1", it then asks for the repeat of a moved repeating event to be deleted
        // and redraws the calendar.
        w.Write(@"
        });

        function editEvent(id, title) {
            var eventobject = $('#calendar').fullCalendar('clientEvents', id)[0];
            title = title == undefined ? eventobject.title : title;
            StandardDialog('" + prefix + @"Calendar/CalendarActions.aspx?action=scheduleinfo&id=' + id, '" + Tr.Do("Schedule event", true) + @"', null, null,
                {
                    Ok: function() {
                        var form = $(""#generalForm"");
                        $(""#generalForm"").validate();
                        if (form.valid()) {
                            $(this).find("".ok"").button(""disable"");

                            $.post(""CalendarActions.aspx?action=scheduleinfoeditins"", form.serialize(), function() {
                                reRenderCalendar();
                                $(""#generalForm"").dialog(""destroy"").remove();
                            });
                        }
                    },
                    Cancel: function() {
                        $(this).dialog(""destroy"").remove();
                    }
                });
            $.validator.addMethod(""validdate"", function(value, element) {
                return this.optional(element) || /^[0-9]{2}[-|\/][0-9][0-9][-|\/][0-9]{4}$/.test(value);
            }, ""Enter a valid date"");

            $.validator.addMethod(""validtime"", function(value, element) {
                return this.optional(element) || /^(([0]?[1-9]|1[0-2]):[0-5][0-9](a|A|p|P)(m|M))|(([0]?[0-9]|1[0-9]|2[0-3]):[0-5][0-9])$/.test(value);
            }, ""Enter a valid time"");

            $.validator.addMethod(""validTitle"", function(value, element) {
                return this.optional(element) || /^[^<>""]+$/.test(value);
            }, ""Invalid Title"");

            $.extend($.validator.methods, {
                    longEventCheck: function(value, element) {
                        var message = true;
                        var form = $(""#generalForm"");
                        var start = new moment($(""#startdate"").val()  + "" "" + $(""#txtStart"").val(), """ + user.JMomentShortTimeFormat + @""");
                        var end = new moment($(""#enddate"").val()  + "" "" + $(""#txtEnd"").val(), """ + user.JMomentShortTimeFormat + @""");
                        if (!form.find(""#alllday"").is("":checked"") && moment.duration(end.diff(start)).asDays() > 1) {
                            message = """ + longEventMessage + @""";
                        }
                        return message;
                    }
                });
        }

        function resizeDrop(event, dayDelta, minuteDelta, allDay, revertFunc, action) {
            $.post('" + prefix + @"Calendar/CalendarActions.aspx?action=resizedrop', { eventid: event.id, recurringid: event.recurringId, dayDelta: dayDelta, minuteDelta: minuteDelta, allDay: (allDay ? ""1"" : """"), action: action, repeatText: $(""#calendar"").fullCalendar('option', 'repeatText') }, function(result) {
                if (result != ""-1"") {
                    $.post('CalendarActions.aspx?action=deleterepeat', { eventid: event.recurringId });
                }
                reRenderCalendar();
            });
        }

        $(document).on(""click"", ""#myExpandAll"", function() {
            if (!$(this).hasClass('expanded')) {
                $('#calendar').fullCalendar('option', 'contentHeight', 'auto');
                $(this).addClass('expanded');
                $(this).find('span').html('" + Tr.Do("Collapse days", true) + @"');
                $(this).find(""img"").attr(""src"", """ + prefix + @"images/collapse.gif"");
            } else {
                $(this).removeClass('expanded');
                $(this).find('span').html('" + Tr.Do("Expand days", true) + @"');
                $(this).find(""img"").attr(""src"", """ + prefix + @"images/expand.gif"");
                $(window).resize();
            }
            $('#calendar').fullCalendar('render');
        });

        $('#myExpandAll').trigger('click');

        $(document).on(""click"", ""#myExpandEvents"", function() {
            if (!$(this).hasClass('expanded')) {
                eventLimit = 10;
                $(this).addClass('expanded');
                $(this).find(""img"").attr(""src"", imagePath + ""collapse.gif"");
                $(this).find('span').html('" + Tr.Do("Collapse events", true) + @"');
            } else {
                eventLimit = 2;
                $(this).removeClass('expanded');
                $(this).find(""img"").attr(""src"", imagePath + ""expand.gif"");
                $(this).find('span').html('" + Tr.Do("Expand events", true) + @"');
            }
            $('#calendar').fullCalendar('option', 'eventLimit', eventLimit);
            $('#calendar').fullCalendar('render');
        });

        $('#myExpandEvents').trigger('click');

        $(document).on(""click"", ""#addschedule"", function() {
            StandardDialog('" + prefix + @"Calendar/CalendarActions.aspx?action=scheduleinfo&allday=0&date=' + date.getFullYear() + '-' + (date.getMonth() + 1) + '-' + date.getDate() + '%20' + date.getHours() + '%3A' + date.getMinutes(), '" + Tr.Do("New scheduled event", true) + @"', 600, 190,
                {
                    Ok: function() {
                        var form = $(""#generalForm"");
                        $(""#generalForm"").validate();
                        if (form.valid()) {
                            $(this).find("".ok"").button(""disable"");
                            var values = form.serializeArray();
                            var repeatvals = $(""#calendar"").fullCalendar('option', 'repeatText');
                            if (repeatvals === undefined) {
                                repeatvals == """";
                            }

                            values.push({ name: ""repeat"", value: repeatvals });
                            values.push({ name: ""repeattext"", value: $(""#repeattext"").val() });
                            $.get(""CalendarActions.aspx?action=scheduleinfoins"", values, function() {
                                reRenderCalendar();
                                $(""#calendar"").fullCalendar('option', 'repeatText', null)
                                $(""#generalForm"").dialog(""destroy"").remove();
                            });
                        }
                    },
                    Cancel: function () { $(this).dialog(""destroy"").remove(); $(""#calendar"").fullCalendar('option', 'repeatText', null) }
                });
            $.validator.addMethod(""validdate"", function(value, element) {
                return this.optional(element) || /^[0-9]{2}[-|\/][0-9][0-9][-|\/][0-9]{4}$/.test(value);
            }, ""Enter a valid date"");

            $.validator.addMethod(""validtime"", function(value, element) {
                return this.optional(element) || /^(([0]?[1-9]|1[0-2]):[0-5][0-9](a|A|p|P)(m|M))|(([0]?[0-9]|1[0-9]|2[0-3]):[0-5][0-9])$/.test(value);
            }, ""Enter a valid time"");

            $.validator.addMethod(""validTitle"", function(value, element) {
                return this.optional(element) || /^[^<>""]+$/i.test(value);
            }, ""Invalid Title"");

            $.extend($.validator.methods, {
                longEventCheck: function(value, element) {
                    var message = true;
                    var form = $(""#generalForm"");
                    var start = new moment($(""#startdate"").val()  + "" "" + $(""#txtStart"").val(), """ + user.JMomentShortTimeFormat + @""");
                                    var end = new moment($(""#enddate"").val()  + "" "" + $(""#txtEnd"").val(), """ + user.JMomentShortTimeFormat + @""");
                                    if (!form.find(""#alllday"").is("":checked"") && moment.duration(end.diff(start)).asDays() > 1) {
                                        message = """ + longEventMessage + @""";
                    }
                    return message;
                }
            });
            return false;
        });

        var upcomingTitle = '" + Tr.Do("All upcoming / running events", true) + @"';

        $(""#showyear"").click(function() {
            var url = '" + prefix + @"Calendar/CalendarActions.aspx?action=scheduleinfo&allday=0&date=' + date.getFullYear() + '-' + (date.getMonth() + 1) + '-' + date.getDate() + '%20' + date.getHours() + '%3A' + date.getMinutes();
            $.validator.addMethod(""validdate"", function(value, element) {
                return this.optional(element) || /^[0-9]{2}[-|\/][0-9][0-9][-|\/][0-9]{4}$/.test(value);
            }, ""Enter a valid date"");

            $.validator.addMethod(""validtime"", function(value, element) {
                return this.optional(element) || /^(([0]?[1-9]|1[0-2]):[0-5][0-9](a|A|p|P)(m|M))|(([0]?[0-9]|1[0-9]|2[0-3]):[0-5][0-9])$/.test(value);
            }, ""Enter a valid time"");

            $.validator.addMethod(""validTitle"", function(value, element) {
                return this.optional(element) || /^[^<>""]+$/i.test(value);
            }, ""Invalid Title"");

            $.extend($.validator.methods, {
                longEventCheck: function(value, element) {
                    var message = true;
                    var form = $(""#generalForm"");
                    var start = new moment($(""#startdate"").val()  + "" "" + $(""#txtStart"").val(), """ + user.JMomentShortTimeFormat + @""");
                                    var end = new moment($(""#enddate"").val()  + "" "" + $(""#txtEnd"").val(), """ + user.JMomentShortTimeFormat + @""");
                                    if (!form.find(""#alllday"").is("":checked"") && moment.duration(end.diff(start)).asDays() > 1) {
                                        message = """ + longEventMessage + @""";
                    }
                    return message;
                }
            });
            StandardDialog(url, 'New scheduled event', 600, 190,
                    {
                        Ok: function() {
                            var form = $(""#generalForm"");
                            $(""#generalForm"").validate();
                            if (form.valid()) {
                                $(this).find("".ok"").button(""disable"");
                                var values = form.serializeArray();
                                var repeatvals = $(""#calendar"").fullCalendar('option', 'repeatText');
                                if (repeatvals === undefined) {
                                    repeatvals == """";
                                }

                                values.push({ name: ""repeat"", value: repeatvals });
                                values.push({ name: ""repeattext"", value: $(""#repeattext"").val() });
                                $.ajax({
                                    url: """ + prefix + @"Calendar/CalendarActions.aspx?action=scheduleinfoins"",
                                    type: ""POST"",
                                    data: values,
                                    dataType: ""json"",
                                    success: function (result) {
                                        reRenderCalendar();
                                        $(""#calendar"").fullCalendar('option', 'repeatText', null);
                                        $(""#generalForm"").dialog(""destroy"").remove();
                                        $(""#calendar"").fullCalendar('gotoDate', new moment(result.Item1));
                                        setTimeout(function () { window.createEventOverview(result.Item2, null, null) }, 550);
                                    },
                                    error: function (jqXHR, textstatus, error) {
                                        alert(error);
                                        $(""#calendar"").fullCalendar('option', 'repeatText', null);
                                        window.location.reload();
                                    }
                                });
                            }
                        },
                        Cancel: function() { $(this).dialog(""destroy"").remove(); $(""#calendar"").fullCalendar('option', 'repeatText', null) }
                    });
            return false;
        });

        $(""#timeframe"").change(function() {
            if ($(this).is("":checked"")) {
                $("".workhours"").stop().slideDown();
            } else {
                $("".workhours"").stop().slideUp();
            }
        });
    </script>
    <style type=""text/css"">
        #divcalendarerror {position: absolute; top: 10px; right: 8px; width: 350px; text-align: right;  }
        #fc-top-right {z-index: 6; position: absolute; bottom: 1px;}
        #calendar-container {
            ");

        // The calendar container's top margin equals the resize offsets of 102 or 133 pixels, so
        // the calendar begins below the fixed header and actions bar.
        if (UsesSmallHeader())
        {
            w.Write("\r\n                margin-top: 102px;\r\n\t\t\t");
        }
        else
        {
            w.Write("\r\n                margin-top: 133px; \r\n            ");
        }

        w.Write(@" 
       }

        #fastactionsbar 
        {
            height: 35px; 
            width: 100%; 
            position: fixed;
            ");

        // Same test as UsesSmallHeader, except that the customheader value is unboxed with a cast,
        // which works only when it is stored as a bool. The actions bar sits 66 or 98 pixels from
        // the top, 32 pixels apart.
        if (user.IsInRole(Permission.HideCustomHeader) || !(bool)hdlook["customheader"])
        {
            w.Write("\r\n            top: 66px;\r\n\t\t\t");
        }
        else
        {
            w.Write("\r\n                top: 98px; \r\n            ");
        }

        w.Write(@"
            border-bottom: 1px solid #e4ddd3; 
            z-index: 6; 
            margin-top: -1px; 
            opacity: 0.95;
            filter: alpha(opacity = 95);
        }

        #underactionsbar  
        {
            height: 10px; 
            width: 100%; 
            position: absolute; 
            ");

        // The strip under the actions bar starts at 102 or 133 pixels, which matches the container
        // margin.
        if (UsesSmallHeader())
        {
            w.Write("\r\n            top: 102px;\r\n\t\t\t");
        }
        else
        {
            w.Write("\r\n                top: 133px; \r\n            ");
        }

        w.Write(@"
            border-bottom: 1px #e4ddd3 solid; 
            background: rgb(240,240,240); /* Old browsers */
            background: -moz-linear-gradient(top,  rgba(240,240,240,1) 0%, rgba(220,220,220,1) 100%); /* FF3.6+ */
            background: -webkit-gradient(linear, left top, left bottom, color-stop(0%,rgba(240,240,240,1)), color-stop(100%,rgba(220,220,220,1))); /* Chrome,Safari4+ */
            background: -webkit-linear-gradient(top,  rgba(240,240,240,1) 0%,rgba(220,220,220,1) 100%); /* Chrome10+,Safari5.1+ */
            background: -o-linear-gradient(top,  rgba(240,240,240,1) 0%,rgba(220,220,220,1) 100%); /* Opera 11.10+ */
            background: -ms-linear-gradient(top,  rgba(240,240,240,1) 0%,rgba(220,220,220,1) 100%); /* IE10+ */
            background: linear-gradient(top,  rgba(240,240,240,1) 0%,rgba(220,220,220,1) 100%); /* W3C */
        }
        #underactionsbar *, #fastactionsbar *
        {
            background: none; 
            border: 0px solid #ffffff;
        }

        #calendarMenuLeft
        {
            position: fixed !important;
            ");

        // The left menu is fixed at 73 or 105 pixels from the top, 32 pixels apart like the
        // actions bar.
        if (UsesSmallHeader())
        {
            w.Write("\r\n                top: 73px\r\n\t\t\t");
        }
        else
        {
            w.Write("\r\n                top: 105px\r\n            ");
        }

        // The two cell classes draw diagonal stripes tiled every 3.1em: yellow on white for
        // BusyAvailable and grey on black for OutOfOffice.
        w.Write(@"
        }

        td.BusyAvailable 
        {
background-color: white;
    background-image: -webkit-linear-gradient(135deg, #ddd25f 35%, #ffffff 35%, #ffffff 50%, #ddd25f 50%, #ddd25f 85%, #ffffff 85%, #ffffff 100%);
    background-image:    -moz-linear-gradient(135deg, #ddd25f 35%, #ffffff 35%, #ffffff 50%, #ddd25f 50%, #ddd25f 85%, #ffffff 85%, #ffffff 100%);
    background-image:     -ms-linear-gradient(135deg, #ddd25f 35%, #ffffff 35%, #ffffff 50%, #ddd25f 50%, #ddd25f 85%, #ffffff 85%, #ffffff 100%);
    background-image:      -o-linear-gradient(135deg, #ddd25f 35%, #ffffff 35%, #ffffff 50%, #ddd25f 50%, #ddd25f 85%, #ffffff 85%, #ffffff 100%);
    background-image:         linear-gradient(135deg, #ddd25f 35%, #ffffff 35%, #ffffff 50%, #ddd25f 50%, #ddd25f 85%, #ffffff 85%, #ffffff 100%);
    background-size: 3.1em 3.1em;
    background-repeat: repeat;
        }

        td.OutOfOffice
        {
            background-color: black;
    background-image: -webkit-linear-gradient(135deg, #3b3b3b 35%, black 35%, black 50%, #3b3b3b 50%, #3b3b3b 85%, black 85%, black 100%);
    background-image:  -moz-linear-gradient(135deg, #3b3b3b 35%, black 35%, black 50%, #3b3b3b 50%, #3b3b3b 85%, black 85%, black 100%);
    background-image:   -ms-linear-gradient(135deg, #3b3b3b 35%, black 35%, black 50%, #3b3b3b 50%, #3b3b3b 85%, black 85%, black 100%);
    background-image:    -o-linear-gradient(135deg, #3b3b3b 35%, black 35%, black 50%, #3b3b3b 50%, #3b3b3b 85%, black 85%, black 100%);
    background-image:       linear-gradient(135deg, #3b3b3b 35%, black 35%, black 50%, #3b3b3b 50%, #3b3b3b 85%, black 85%, black 100%);
    background-size: 3.1em 3.1em;
    background-repeat: repeat;
        }
    </style>
");
    }

    /// <summary>
    /// Writes the body region: the fixed actions bar with the new event button, and the left menu
    /// with the demo data section, the text filter and the event type, team and agent filters. The
    /// preselected entries come from the current user's CalendarSettings, the same lists the header
    /// script copies into filteredAgents, filteredTeams and filteredTypes.
    /// </summary>
    private void RenderContent(HtmlTextWriter w, Control container)
    {
        string prefix = GARTATRO.General.PathPrefix();

        w.Write(@"
    <div id=""fastactionsbar"">
        <div id=""underactionsbar"">&nbsp;</div>
        <div style=""width: 200px; margin-left: 10px; float: left;"">
            ");
        // This is the #addschedule element that the header script's click handler and the new=1
        // option both use. Only agents who may create and edit events get it.
        if (GARTATRO.User.Current().IsAgent() && GARTATRO.User.Current().IsInRole(Permission.CreateEditArchiveCalendarevent))
        {
            w.Write(@"
                <a href=""#"" class=""btn"" id=""addschedule""><img src=""" + prefix + @"images/cal_add.png"" width=""16"" height=""16"" align=""absbottom"" alt=""""/>&nbsp;" + Tr.Do("New event") + @"</a> 
            ");
        }
        w.Write(@"
            <span style=""color: #ffffff;"">.</span>
        </div>
    </div>
    <div id=""calendarMenuLeft"">
                ");
        // For the demo data section, only the heading is written here. The rest comes from
        // HelpdeskSetupActions.aspx, which Server.Execute runs in process, with its output going
        // to this response.
        if (hasdemotickets)
        {
            w.Write(@"
                    <div class=""configcategory"" id=""demodata"" style=""border-top: none;"">
                        " + Tr.Do("Demo data") + @"
                        &nbsp;
                        <img style=""width: 16px; height: 16px;"" alt="""" align=""absbottom"" src=""" + prefix + @"images/lightbulb.png"" />
                        <span style=""float: right; margin-right: 10px;"" class=""active unicodefont"">&#x25BE;</span>
                    </div>
                    ");
            this.Server.Execute(GARTATRO.General.PathPrefix() + "configuration/HelpdeskSetup/HelpdeskSetupActions.aspx?action=deletedemodatadisplay&config=0");
        }
        // Each help icon keeps its text in the rel attribute as the character 1 followed by the
        // HTML-encoded translated help. The header script binds hover on .infoImageBalloon to its
        // tooltip calls.
        w.Write(@"
                <div class=""configcategory"">
                    " + Tr.Do("Event filter") + @"
                    <img class=""infoImageBalloon"" style=""cursor: help;margin-left: 3px; height: 14px; width: 14px;"" src=""" + prefix + @"images/unknown16.png"" width=""16"" height=""16"" rel=""1" + HttpUtility.HtmlEncode(Tr.Do("Enter a part of the title of the event you want to filter on. The system will show all events containing this text.")) + @""">
                    <span style=""float: right; margin-right: 10px;"" class=""active unicodefont"">&#x25BE;</span>
                </div>
                <div>
                    <input id=""txtsearch"" type=""text"" class=""textbox"" placeholder=""Start typing..."" style=""width:135px;margin:2px;"" />
                </div>
                <div class=""configcategory"">
                    " + Tr.Do("Event Types") + @"
                    <img class=""infoImageBalloon"" style=""cursor: help;margin-left: 3px; height: 14px; width: 14px;"" src=""" + prefix + @"images/unknown16.png"" width=""16"" height=""16"" rel=""1" + HttpUtility.HtmlEncode(Tr.Do("Disable the event types you don't want to see. These types will be hidden.")) + @""">
                    <span style=""float: right; margin-right: 10px;"" class=""active unicodefont"">&#x25BE;</span>
                </div>
                    <div>
                        <table class=""datatable"" style=""width: 100%; border: 0px;"">
                            <tbody class=""eventtypeslist"">
                            ");
        // One table row per event type. data-typeid holds the type id, and types listed in
        // DisabledEventTypes get the inactive class. Ids, names and colours are HTML-encoded
        // because they end up in attributes and inline styles.
        foreach (var eventtype in eventtypes.Values)
        {
            w.Write(@"
                                <tr data-typeid=""" + HttpUtility.HtmlEncode(eventtype.EventTypeID) + @""" title=""" + HttpUtility.HtmlEncode(eventtype.Name) + @""" class=""");
            if (GARTATRO.User.Current().CalendarSettings.DisabledEventTypes.Contains(eventtype.EventTypeID))
            {
                Response.Write("inactive");
            }
            w.Write(@""">
                                    <td style=""width: 16px;""><div class=""scheduletypecolor"" align=""absbottom"" style=""background: none repeat scroll 0 0 " + HttpUtility.HtmlEncode(eventtype.Color) + @"; color: " + HttpUtility.HtmlEncode(eventtype.Color) + @"; margin-top: 7px;"">&nbsp;</div></td>
                                    <td><div>" + HttpUtility.HtmlEncode(eventtype.GetNameTranslation()) + @"</div></td>
                                </tr>
                            ");
        }
        w.Write(@"
                        </table>
                    </div>
                </div>
                <div class=""configcategory"">" + Tr.Do("Teams") + @" 
                    <span style=""float: right; margin-right: 10px;"" class=""active unicodefont"">&#x25BE;</span>
                    <img class=""infoImageBalloon"" style=""cursor: help;margin-left: 3px; height: 14px; width: 14px;"" src=""" + prefix + @"images/unknown16.png"" width=""16"" height=""16"" rel=""1" + HttpUtility.HtmlEncode(Tr.Do("Selecting teams underneath will show only the events which contain one of the selected teams or contain an agent which is member of one of the selected teams.")) + @""">
                </div>
                <div>
                    <div>
                        <select id=""teamFilter"" multiple=""multiple"" data-placeholder=""" + HttpUtility.HtmlEncode(Tr.Do("Select Teams")) + @""" style=""width: 100%;margin: 2px;"">
                            ");
        // Each cached team becomes an option coloured with its team colour. Teams in the user's
        // FilteredTeams start selected.
        List<Team> teams = TeamController.GetClonedCachedTeams().Values.ToList();
        foreach (var team in teams)
        {
            w.Write(@"
                                <option style=""color: " + HttpUtility.HtmlEncode(team.Color) + @""" value=""" + HttpUtility.HtmlEncode(team.TeamID) + @""" ");
            if (GARTATRO.User.Current().CalendarSettings.FilteredTeams.Contains(team.TeamID))
            {
                Response.Write("selected");
            }
            w.Write(">" + HttpUtility.HtmlEncode(team.GetNameTranslation()) + @"</option>
                            ");
        }
        w.Write(@"
                        </select>
                    </div>
                </div>
                <div class=""configcategory"">
                    " + Tr.Do("Agents") + @"
                    <img class=""infoImageBalloon"" style=""cursor: help;margin-left: 3px; height: 14px; width: 14px;"" src=""" + prefix + @"images/unknown16.png"" width=""16"" height=""16"" rel=""1" + HttpUtility.HtmlEncode(Tr.Do("Selecting agents underneath will show only the events which contain one of the selected agents or contain a team which has one of the selected agents as member.")) + @""">
                    <span style=""float: right; margin-right: 10px;"" class=""active unicodefont"">&#x25BE;</span>
                </div>
                <div>
                    <div>
                        <select id=""agentFilter"" multiple=""multiple"" data-placeholder=""" + HttpUtility.HtmlEncode(Tr.Do("Select Agents")) + @""" style=""width: 100%;margin: 2px;"">
                            ");
        // Only active agents are offered. Each agent's name is read through the Client type, and
        // agents in FilteredAgents start selected.
        var agents = AgentController.GetClonedCachedAgents().Where(agent => agent.Value.Active).Select(agent => agent.Value).ToList();
        foreach (var agent in agents)
        {
            w.Write(@"
                                <option value=""" + HttpUtility.HtmlEncode(agent.AgentID) + @""" ");
            if (GARTATRO.User.Current().CalendarSettings.FilteredAgents.Contains(agent.AgentID))
            {
                Response.Write("selected");
            }
            w.Write(">" + HttpUtility.HtmlEncode(((Client)agent).Name) + @"</option>
                            ");
        }
        // The hidden calendarqueue field always holds ~UPCOMING~. The large spinner below it
        // starts hidden.
        w.Write(@"
                        </select>
                    </div>
                </div>
                <input type=""hidden"" id=""calendarqueue"" value=""~UPCOMING~"" />
                <div>
                    <div style=""text-align: center;height: 60px; display: none;"" class=""loadingdiv"" rel=""queuediv""><img src=""" + prefix + @"img/spinnerLarge.gif"" width=""60"" height=""60"" style=""margin-left:45%;""/></div>
        </div>
    </div>
");
    }
}
