/*
 * Serves the calendar page's server requests. Load reads the "action" request value and dispatches
 * to a static handler, and each handler reads its own parameters from the current HttpContext and
 * writes a JSON text, a "0"/"1" flag or nothing to the response. LoadSchedule() turns the cached
 * events into the JSON array for one visible window, expanding repeating series into single
 * occurrences. LoadSchedule(bool) validates and saves the event popup for create, edit, clone or
 * delete, and removes its own inserted rows when an error occurs. Resize, drop, copy and delete
 * write to the schedule tables first and then patch the cached event dictionary so the next feed
 * sees the change.
 */
using System;
using System.Data;
using System.Web;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using GARTATRO.Enums;
using GARTATRO.WS.Exclude;
using GARTATRO.Controllers;
using Newtonsoft.Json;
using GARTATRO.Exceptions;
using GARTATRO.Models;

namespace GARTATRO.WS
{
    /// <summary>
    /// Has no instance state: every member is static, and the data it works on comes from the
    /// request, the session and the cached agent, team, event and event type collections returned
    /// by the controllers.
    /// </summary>
    public class CalendarActions
    {
        /// <summary>
        /// Key selector for ordering the cached events by start before they are filtered and
        /// expanded.
        /// </summary>
        private static DateTime GetEventStart(Event e)
        {
            return e.Start;
        }

        /// <summary>
        /// Start-time key for the final sort of the combined list of single events and generated
        /// occurrences, so the JSON array comes out in chronological order.
        /// </summary>
        private static DateTime GetSortedEventStart(Event e)
        {
            return e.Start;
        }

        /// <summary>
        /// Reads agentid from a row of htblscheduleagents; Field&lt;Int32&gt; throws when the
        /// column holds DBNull, so the column must not be null for any row read this way.
        /// </summary>
        private static Int32 GetAgentId(DataRow dr)
        {
            return dr.Field<Int32>("agentid");
        }

        /// <summary>
        /// Reads teamid from a row of htblscheduleteams, giving the team ids stored for an event
        /// before an edit replaces them.
        /// </summary>
        private static Int32 GetTeamId(DataRow dr)
        {
            return dr.Field<Int32>("teamid");
        }

        /// <summary>
        /// Maps an entry of the event's agent dictionary to the agent's name; the names are joined
        /// with commas into one reply row of the save response.
        /// </summary>
        private static String GetAgentName(KeyValuePair<Int32, EventAgent> kvp)
        {
            return kvp.Value.Agent.Name;
        }

        /// <summary>
        /// Agent id selector for the list of agents who get a notification row after an event's end
        /// is moved.
        /// </summary>
        private static Int32 GetResizedEventAgentId(DataRow dr)
        {
            return dr.Field<Int32>("agentid");
        }

        /// <summary>
        /// Agent id selector for the list of agents who get a notification row after an event is
        /// moved.
        /// </summary>
        private static Int32 GetDroppedEventAgentId(DataRow dr)
        {
            return dr.Field<Int32>("agentid");
        }

        /// <summary>
        /// Agent id selector for the list of agents notified before an event is deleted; the list
        /// is read while the assignment rows still exist.
        /// </summary>
        private static Int32 GetDeletedEventAgentId(DataRow dr)
        {
            return dr.Field<Int32>("agentid");
        }

        /// <summary>
        /// Reads an agent's user name for the comma-joined name list in the event info reply.
        /// </summary>
        private static String GetUserName(DataRow dr)
        {
            return dr.Field<String>("name");
        }

        /// <summary>
        /// Entry point with an event-handler signature. The action is lower-cased, so "EventDrop"
        /// and "eventdrop" match the same case; a missing action makes ToLower throw a
        /// NullReferenceException, and an unknown action falls through the switch and writes
        /// nothing.
        /// </summary>
        public static void Load(Object sender, EventArgs e)
        {
            // Despite its name, this holds the whole HttpContext; its Request, Response and
            // Session are used below.
            var request = HttpContext.Current;
            // The handler is cast to a Page for IsPostBack; the cast throws InvalidCastException
            // when the request is not served by a Page.
            var page = (System.Web.UI.Page)HttpContext.Current.Handler;
            
            switch (request.Request["action"].ToLower())
            {
                case "schedule":
                    // The parameterless overload builds the event feed for a date window; the bool
                    // overload saves the popup form.
                    LoadSchedule();
                    break;

                // The calendar page saves its popup as scheduleinfoins (a new event) and scheduleinfoeditins.
                case "scheduleinfo":
                case "scheduleinfoins":
                case "scheduleinfoeditins":
                    int eventId;
                    // TryParse leaves eventId at 0 for a missing or non-numeric id, and
                    // isValidEventId false then means the popup is for a new event.
                    var isValidEventId = int.TryParse(request.Request["id"], out eventId);
                    
                    // A parsed id that the current user may not see sends the browser back to the
                    // calendar page; Redirect ends the response, and the return keeps the rest of
                    // the case from running.
                    if (isValidEventId && !EventController.IsEventVisible(eventId))
                    {
                        request.Response.Redirect(General.PathPrefix() + "Calendar/default.aspx");
                        return;
                    }

                    // The first GET of "scheduleinfo" only passes the visibility check and renders
                    // the page; saving happens on a postback or for either of the two insert
                    // actions, even without a postback.
                    if (page.IsPostBack || request.Request["action"].ToLower() != "scheduleinfo")
                    {
                        // An event the user may view but not edit is left unchanged and gets no
                        // reply text, so the client receives an empty response.
                        if (isValidEventId && !EventController.IsEventEditable(eventId))
                        {
                            return;
                        }
                        // Passing false saves onto the existing row when the id is valid, or
                        // inserts a new row when it is not.
                        LoadSchedule(false);
                    }
                    break;
                
                case "eventresize":
                    // Int32.Parse throws on a missing or non-numeric id, days or minutes value,
                    // and nothing in Load catches it, so such a request ends in an unhandled
                    // error.
                    EventResize(Int32.Parse(request.Request["id"]), Int32.Parse(request.Request["days"]), Int32.Parse(request.Request["minutes"]));
                    break;
                
                case "eventdrop":
                    // Only the value 1 marks the dropped event as all-day; any other number clears
                    // the flag.
                    EventDrop(Int32.Parse(request.Request["id"]), Int32.Parse(request.Request["days"]), Int32.Parse(request.Request["minutes"]), Int32.Parse(request.Request["allday"]) == 1);
                    break;

                // The calendar page posts a moved or resized event as eventid, dayDelta, minuteDelta
                // and allDay, with its action (drop or resize) in the form.
                case "resizedrop":
                    // The indexer Request["action"] searches the query string before the form, so
                    // the dispatch value "resizedrop" comes from the query string while
                    // Form["action"] reads the posted "resize" or other value; anything but
                    // "resize" is treated as a drop.
                    if (request.Request.Form["action"] == "resize")
                        EventResize(Int32.Parse(request.Request["eventid"]), Int32.Parse(request.Request["dayDelta"]), Int32.Parse(request.Request["minuteDelta"]));
                    else
                        EventDrop(Int32.Parse(request.Request["eventid"]), Int32.Parse(request.Request["dayDelta"]), Int32.Parse(request.Request["minuteDelta"]), request.Request["allDay"] == "1");
                    break;

                case "deleteevent":
                    DeleteEvent(Int32.Parse(request.Request["id"]));
                    break;

                // After an event was moved or resized, the page asks for its repeat to go: the event
                // stays as a single event, to be adjusted by hand. A single event sends no id: no repeat.
                case "deleterepeat":
                    // A missing or empty eventid writes nothing and leaves the repeat rows as they
                    // are.
                    if (!string.IsNullOrEmpty(request.Request["eventid"]))
                        DeleteRepeat(Int32.Parse(request.Request["eventid"]));
                    break;

                case "cloneevent":
                    // A clone is only saved on a postback; true makes LoadSchedule insert a new
                    // row even when the form carries the source event's id.
                    if (page.IsPostBack)
                    {
                        LoadSchedule(true);
                    }
                    break;

                case "dragcopy":
                    // Copies the event at the request id, shifted by the dragged days and minutes,
                    // as a new single event.
                    DragCopy();
                    break;

                case "eventinfo":
                    // Replies with one JSON row of the event's stored fields and assigned agent
                    // names.
                    GetEventInfo();
                    break;

                case "changeeventtypefilter":
                    // The filter handlers store the posted ids string for the current user and
                    // write no reply.
                    ChangeEventTypeFilter();
                    break;

                 case "changeagentfilter":
                    ChangeAgentFilter();
                    break;

                case "changeteamfilter":
                    ChangeTeamFilter();
                    break;

                case "changemyeventsfilter":
                    ChangeMyEventsFilter();
                    break;
                
                case "makemecreator":
                    // Sets the current user's agent as creator of the event in eventid.
                    MakeMeCreator();
                    break;
            }
        }

        /// <summary>
        /// Builds the feed for one calendar window: filters the cached events by the request's
        /// search, type, agent and team filters and by visibility, expands repeating series into
        /// occurrences inside the window, sorts the result by start and writes a JSON array of
        /// event templates.
        /// </summary>
        static void LoadSchedule()
        {
            var page = (System.Web.UI.Page)HttpContext.Current.Handler;
            var request = HttpContext.Current;
            JsReturnObject jso = new JsReturnObject();
            // The filter values are comma-separated ids, for example "3,7" gives [3, 7]; an empty
            // or whitespace value gives an empty list, which CheckFilter treats as no filter, and
            // a non-numeric entry throws FormatException.
            var agentIdsCollection = string.IsNullOrWhiteSpace(request.Request["agents"]) ? new List<Int32>() : request.Request["agents"].Split(',').Select(int.Parse).ToList();
            var teamIdsCollection = string.IsNullOrWhiteSpace(request.Request["teams"]) ? new List<Int32>() : request.Request["teams"].Split(',').Select(int.Parse).ToList();
            var typeIdsCollection = string.IsNullOrWhiteSpace(request.Request["types"]) ? new List<Int32>() : request.Request["types"].Split(',').Select(int.Parse).ToList();
            var searchString = request.Request["search"]; 

            // Every event in the cached dictionary is checked, including series whose first date
            // lies far outside the window.
            var originalEvents = EventController.GetClonedCachedEvents();
            // start and end arrive as milliseconds since 1970-01-01 UTC and are turned into server
            // local time; for example 86400000 gives 1970-01-02 00:00 UTC before the conversion,
            // and a missing value makes Int64.Parse throw.
            var start = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(Int64.Parse(request.Request["start"])).ToLocalTime();
            var end = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(Int64.Parse(request.Request["end"])).ToLocalTime();

            var sb = new StringBuilder();
            // The JSON array is built by hand: an opening bracket, then each event template
            // followed by a comma, with the last comma removed at the end.
            sb.Append('[');
            var events = new List<Event>();

            foreach (var e in originalEvents.Values.OrderBy(GetEventStart))
            {
                // Deleted events are skipped for both single events and series.
                if (e.Deleted) continue;

                if (!e.IsRepeating)
                {
                    // Overlap test on half-open ranges: an event from 23:00 on the 28th to 01:00
                    // on the 1st overlaps a window starting at 00:00 on the 1st, while one ending
                    // exactly at the window start does not.
                    if (e.Start < end && e.End > start && CheckFilter(e, searchString, typeIdsCollection, agentIdsCollection, teamIdsCollection))
                    {
                        var eIsVisible = EventController.IsEventVisible(e);
                        if (eIsVisible)
                        {
                            events.Add(e);
                        }
                    }
                    // A single event is fully handled here, so the expansion below only sees
                    // repeating events.
                    continue;
                }

                // A series whose first occurrence starts at or after the window end cannot produce
                // an occurrence inside the window.
                if (e.Start >= end)
                {
                    continue;
                }

                // A series whose repeat end date is at or before the window start is skipped,
                // unless its EndType is 1, in which case RepeatEndDate does not exclude it.
                if (e.RepeatEndDate <= start && e.EndType != 1)
                {
                    continue;
                }

                // The filter and visibility checks run once on the series itself, so all its
                // occurrences are shown or hidden together.
                if (!CheckFilter(e, searchString, typeIdsCollection, agentIdsCollection, teamIdsCollection))
                {
                    continue;
                }

                var isVisible = EventController.IsEventVisible(e);

                if (!isVisible)
                {
                    continue;
                }

                // Starts as an empty list, so a repeat type not handled by the switch, or a view
                // where the day checks fail, adds no occurrences.
                var frequentEvents = new List<Event>();

                switch (e.RepeatType)
                {
                    case Period.Daily:
                        frequentEvents = EventController.DailyEventsCalc(start, end, e);
                        break;

                    case Period.Weekly:
                        // In the single-day view the weekly calculation only runs when the day
                        // shown is one of the series' weekdays; the week and month views pass the
                        // whole window straight to WeeklyEventsCalc.
                        if (request.Request["mode"] == "agendaDay")
                        {
                            if (!e.WeekDays.Contains(start.DayOfWeek)) break;
                            frequentEvents = EventController.WeeklyEventsCalc(start, end, e);
                        }
                        else
                        {
                            frequentEvents = EventController.WeeklyEventsCalc(start, end, e);
                        }
                        break;

                    case Period.Monthly:
                        if (request.Request["mode"] == "agendaDay")
                        {
                            if (e.ByDayOfMonth)
                            {
                                // In the day view a by-date monthly series only matches when the
                                // shown day equals DayOfMonth clamped to the month length:
                                // DayOfMonth 31 in a 30-day month matches day 30.
                                if (start.Day == Math.Min(e.DayOfMonth, DateTime.DaysInMonth(start.Year, start.Month)))
                                    frequentEvents = EventController.MonthlyDrCalc(start, end, e);
                            }
                            else if (e.Weekday == start.DayOfWeek && start.Day >= (e.WeekNumber < 5 ? (e.WeekNumber - 1) * 7 : DateTime.DaysInMonth(start.Year, start.Month) - 6) && start.Day <= (e.WeekNumber * 7))
                            {
                                // The condition above accepts the shown day when it is the series'
                                // weekday and falls in the week given by WeekNumber: for
                                // WeekNumber 2 that is day 7 to 14 inclusive, and for WeekNumber 5
                                // any day from the month's length minus 6 upward, such as 25 to 31
                                // in a 31-day month.
                                frequentEvents = EventController.MonthlyNdrCalc(start, end, e);
                            }
                        }
                        else if (request.Request["mode"] == "agendaWeek")
                        {
                            // In the week view no day check is made; ByDayOfMonth picks the
                            // by-date or the by-weekday calculation for the whole window.
                            frequentEvents = e.ByDayOfMonth ? EventController.MonthlyDrCalc(start, end, e) : EventController.MonthlyNdrCalc(start, end, e);
                        }
                        else
                        {
                            
                            if (e.ByDayOfMonth)
                            {
                                // The month view and any other mode calculate over the whole
                                // window, choosing by ByDayOfMonth in the same way as the week
                                // view.
                                frequentEvents = EventController.MonthlyDrCalc(start, end, e);
                            }
                            else
                            {
                                frequentEvents = EventController.MonthlyNdrCalc(start, end, e);
                            }
                        }
                        break;

                    case Period.Yearly:
                        
                        switch (request.Request["mode"])
                        {
                            case "agendaDay":
                                // In the day view a yearly series is only expanded when the shown
                                // day has the same month and day as the series' start or its end.
                                if ((e.Start.Month == start.Month && e.Start.Day == start.Day) || ((e.End.Month == start.Month && e.End.Day == start.Day)))
                                {
                                    frequentEvents = EventController.YearlyEventsCalc(start, end, e);
                                }
                                break;
                                
                            case "agendaWeek":
                                frequentEvents = EventController.YearlyEventsCalc(start, end, e);
                                
                                break;
                            
                            case "month":
                                // Month numbers are compared directly: for a series starting in
                                // July (7), a window with start month 6 and end month 8 passes,
                                // while a window whose start month is 4 fails.
                                if (start.Month >= e.Start.Month - 2 && end.Month <= e.Start.Month + 2)
                                {
                                    // We only need to draw events in 1 month around the event (which is 2. since they calendar renders January when we're going back to December for example)
                                    frequentEvents = EventController.YearlyEventsCalc(start, end, e);
                                }
                                break;
                                
                            default:
                                // The week view and any other mode hand the whole window to
                                // YearlyEventsCalc.
                                frequentEvents = EventController.YearlyEventsCalc(start, end, e);
                                break;
                            
                        }
                        break;
                }

                // The occurrences join the single events and are sorted together below.
                events.AddRange(frequentEvents);
            }

            // The final order is by start time, independent of the order in which series were
            // expanded.
            foreach (var e in events.OrderBy(GetSortedEventStart))
            {
                // Editability is worked out per entry and passed into the template, so the client
                // can allow or block dragging per event.
                var isEditable = EventController.IsEventEditable(e);
                var json = EventController.GetEventTemplate(e, isEditable);
                sb.Append(json);
                sb.Append(',');
            }
            // The trailing comma is only removed when at least one event was appended; with no
            // events the reply is "[]".
            if (sb.Length != 1) { sb.Remove(sb.Length - 1, 1); }
            sb.Append(']');
            
            // The JSON error object is written when jso is flagged as an error; otherwise the
            // hand-built array is written.
            page.Response.Write(jso.Error ? jso.GetJson() : sb.ToString());
        }

        /// <summary>
        /// Filters types, title, agents, users and teams to return a single boolean to determine 
        /// if the event we're currently looking at should be filtered or shown
        /// </summary>
        /// <param name="search">the title of the event if any was given</param>
        /// <returns>false if the event must be filtered, true if the events shoud be shown</returns>
        public static bool CheckFilter(Event ev, string search, List<int> filteredTypes, List<int> filteredAgents,  List<int> filteredTeams)
        {
            // Starts at true; each test below can only clear it, so an event is shown only when it
            // passes every active filter.
            var returnval = true;

            if (filteredTypes.Count != 0)
            {
                // An event whose type id is in the list is hidden: the type list holds types to
                // leave out, and an empty list hides nothing.
                if (filteredTypes.Contains(ev.EventType.EventTypeID))
                {
                    returnval = false;
                }
            }
            if (!String.IsNullOrWhiteSpace(search))
            {
                // The search is a case-insensitive substring match on the title, so "meet" matches
                // "Team Meeting"; a null or whitespace search matches every title.
                if (!ev.Title.ToLowerInvariant().Contains(search.ToLowerInvariant()))
                {
                    returnval = false;
                }
            }

            var teamAgentFound = false; // in this team is an agent that filters the event
            var agentFilteredInTeam = false; // found an agent that should be filtered

            // Collects two facts over the assigned agents: whether one of them is in the agent
            // filter, and whether one of them belongs to any team in the team filter.
            foreach (var a in ev.Agents.Values)
            {
                if (filteredAgents.Contains(a.Agent.AgentID))
                {
                    agentFilteredInTeam = true;
                }
                if (filteredTeams.Intersect(a.Agent.Teams.Keys).Any())
                {
                    teamAgentFound = true;
                }
            }

            // Does the same from the team side: a filtered team assigned to the event, or a
            // filtered agent who is a member of an assigned team, also counts as a match.
            foreach (var t in ev.Teams.Values)
            {
                if (filteredTeams.Contains(t.Team.TeamID))
                {
                    teamAgentFound = true;
                }
                if (filteredAgents.Intersect(t.Team.Members.Keys).Any())
                {
                    agentFilteredInTeam = true;
                }
            }

            // The agent and team filters only apply when at least one of the two lists is
            // non-empty. For example, with filteredTeams [4], an event assigned only to agent 10,
            // who is a member of team 4, is still shown.
            if(filteredAgents.Count != 0 || filteredTeams.Count != 0)
            {
                if (!teamAgentFound && !agentFilteredInTeam)
                {
                    returnval = false;
                }
            }
            return returnval;
        }


        /// <summary>
        /// Finds the nr-th weekday dw counted from dt itself, not from the first of the month; an
        /// nr of 5 or more means the last such weekday of dt's month. nr must be 1 or more, or the
        /// loop never ends.
        /// </summary>
        public static DateTime WeekdayNumber(DateTime dt, int nr, DayOfWeek dw)
        {
            if (nr < 5)
            {
                var n = 1;

                // Trace for a dt that is Wednesday the 1st, nr 2, dw Friday: Friday the 3rd raises
                // n to 2, and the loop stops on Friday the 10th, keeping dt's time of day.
                while (dt.DayOfWeek != dw || n != nr)
                {
                    if (dt.DayOfWeek == dw)
                    {
                        n++;
                    }
                    dt = dt.AddDays(1);
                }
            }
            else
            {
                // Jumps to the last day of dt's month, keeping hour and minute but dropping
                // seconds, milliseconds and Kind, then steps back: in a 31-day month ending on a
                // Tuesday, Friday gives day 27.
                dt = new DateTime(dt.Year, dt.Month, DateTime.DaysInMonth(dt.Year, dt.Month), dt.Hour, dt.Minute, 0);
                while (dt.DayOfWeek != dw)
                {
                    dt = dt.AddDays(-1);
                }
            }
            return dt;
        }

        /// <summary>
        /// Saves the event popup form. With a valid id and clone false it updates or deletes the
        /// existing rows; otherwise it inserts a new event row. It then writes the repeat row and
        /// ticket link, stores the event in the cache, and replies with rows that the page reads by
        /// position. Any exception becomes an error message in the reply, and for a new or cloned
        /// event the rows inserted under the new id are deleted again.
        /// </summary>
        static void LoadSchedule(bool clone)
        {
            var page = (System.Web.UI.Page)HttpContext.Current.Handler;
            var request = HttpContext.Current;
            JsReturnObject jso = new JsReturnObject();
            Int32 scheduleId;
            // isValidEventId selects between the edit path and the insert path; it is also true
            // for a clone that carries its source id, which is why the clone flag is checked
            // alongside it.
            var isValidEventId = int.TryParse(request.Request["id"], out scheduleId);
            if (clone) scheduleId = 0; // a clone gets its own id at its insert: an error before it has no event to remove
            
            // This is the dictionary that receives the saved event near the end and that the error
            // cleanup removes the new id from.
            var events = EventController.GetCachedEvents();
            
            // locked and eventsLock are only used by the error cleanup, which takes the events
            // lock with Monitor.Enter(ref locked) so that Exit only runs when the lock was
            // actually taken.
            var locked = false;
            Object eventsLock = null;
            try
            {
                var agents = AgentController.GetClonedCachedAgents();
                var teams = TeamController.GetClonedCachedTeams();

                #region Values
                var title = request.Request["title"];
                // A missing title makes IndexOf throw a NullReferenceException; like the
                // CustomException here, it is caught below and its message is returned to the
                // page.
                if (title.IndexOf("<") > -1) { throw new CustomException("'<' and '>' are not allowed."); }
                if (title.IndexOf(">") > -1) { throw new CustomException("'<' and '>' are not allowed."); }
                var isPublic = request.Request["public"] == "on";
                var description = request.Request["description"];
                var startDate = request.Request["startdate"];
                var startHour = request.Request["txtStart"];
                var endDate = request.Request["enddate"];
                var endHour = request.Request["txtEnd"];
                var type = Int32.Parse(request.Request["type"]);
                // The form field is named "alllday" and is read under that exact key; both "on"
                // from a checkbox and "1" mark the event as all-day.
                var isAllDay = request.Request["alllday"] == "on" || request.Request["alllday"] == "1";
                // These start at the current time; for an all-day event return_Start and
                // return_End are never parsed, so the hour and minute are taken from now and only
                // replaced when the all-day bounds are set.
                var startTime = DateTime.Now;
                var endTime = DateTime.Now;
                var return_Start = DateTime.Now;
                var return_End = DateTime.Now;

                var coulorname = "";
                // A missing ticketid means 0, no ticket; -1 is handled further down as a request
                // to unlink the event from its ticket.
                var ticketId = Int32.Parse((!String.IsNullOrWhiteSpace(request.Request["ticketid"])) ? request.Request["ticketid"] : "0");
                var ticketAction = 0;
                var hisID = 0;
                // The reminder field is required: Int32.Parse throws on a missing value, and the
                // error is returned to the page.
                var reminder = Int32.Parse(request.Request["reminder"]);
                var until = DateTime.MinValue;
                var until2 = DateTime.Now;
                // Holds a seven-character mask of 0 and 1 built from the weekday checkboxes; it is
                // stored unchanged in the repeat row.
                var selectedWeekdays = "";
                var deleted = request.Request["delete"] == "true";
                var repeating = (request.Request["repeat"] ?? "") == "on";
                // Defaults for the repeat settings; they are only replaced from the form when the
                // repeat box is checked.
                var repeatType = 0;
                var amount = 15;
                var repeatEnds = 1;
                var repeatByDay = false;
                var monthDay = 1;
                var monthWeekDay = 1;
                var monthWeekDayDay = 1;
                var occurrences = 1;

                var repeatDaysList = new List<DayOfWeek>();

                // at least 1 agent or team must be selected
                if (String.IsNullOrWhiteSpace(request.Request["agents"]) || request.Request["agents"] == "{}")
                {
                    // An agents or teams value of "{}" counts as an empty selection, just like a
                    // missing value.
                    if (String.IsNullOrWhiteSpace(request.Request["teams"]) || request.Request["teams"] == "{}")
                    {
                        // Public events and deletions may be saved with no agents or teams at all.
                        if (!isPublic && request.Request["delete"] != "true") // delete action needs no more info
                        {
                            throw new CustomException("No members selected.");
                        }
                    }
                }
                
                var agentsToAdd = new Dictionary<Int32, EventAgent>();

                // Expects a JSON object keyed by number whose values hold "id" and "editAllowed",
                // for example {"0":{"id":12,"editAllowed":true}}; when deserializing yields null,
                // no agents are added.
                var agentsJson = JsonConvert.DeserializeObject<Dictionary<Int32, Dictionary<String, Object>>>(request.Request["agents"]);

                if (agentsJson != null)
                {
                    foreach (var agentParams in agentsJson.Values)
                    {
                        // The numbers are unboxed as Int64 and then narrowed; unboxing the object
                        // straight to Int32 would throw InvalidCastException.
                        var id = (Int32)(Int64) agentParams["id"];
                        var agent = agents[id];
                        var eventAgent = new EventAgent(agent, Utils.FixDbNull<bool>(agentParams["editAllowed"]));
                        // Dictionary.Add throws ArgumentException when the same agent id appears
                        // twice in the form, which fails the whole save.
                        agentsToAdd.Add(id, eventAgent);
                    }
                }

                var teamsToAdd = new Dictionary<Int32, EventTeam>();
                var teamsJson = JsonConvert.DeserializeObject<Dictionary<Int32, Dictionary<String, Object>>>(request.Request["teams"]);
                if (teamsJson != null)
                {
                    foreach (var teamParams in teamsJson.Values)
                    {
                        // Team ids are unboxed in the same two steps as agent ids, and a duplicate
                        // team id throws on Add.
                        var id = (Int32)(Int64)teamParams["id"];
                        var team = teams[id];
                        var eventTeam = new EventTeam(team, Utils.FixDbNull<bool>(teamParams["editAllowed"]));
                        teamsToAdd.Add(id, eventTeam);
                    }
                }
                

                #endregion
                #region EventInfo
                // Dates, times, weekdays and colour are only read when saving; a delete skips all
                // of this parsing.
                if (!deleted)
                {
                    
                    #region GetAndVerifySelectedWeekdaysForRepeatingEvent
                    // Checkboxes weekday1 to weekday7 become the mask with index 0 for Monday
                    // through 6 for Sunday: Monday and Wednesday checked gives "1010000".
                    for (var i = 1; i < 8; i++)
                    {
                        selectedWeekdays += ((request.Request["weekday" + i] ?? "0") == "on" ? "1" : "0");
                    }

                    // Repeat type "2" needs at least one weekday; this check runs even when the
                    // repeat box itself is unchecked.
                    if (request.Request["repeattype"] == "2" && selectedWeekdays == "0000000")
                    {
                        throw new CustomException("Please select at least one weekday.");
                    }


                    if (selectedWeekdays[0] == '1')
                    {
                        repeatDaysList.Add(DayOfWeek.Monday);
                    }
                    if (selectedWeekdays[1] == '1')
                    {
                        repeatDaysList.Add(DayOfWeek.Tuesday);
                    }
                    if (selectedWeekdays[2] == '1')
                    {
                        repeatDaysList.Add(DayOfWeek.Wednesday);
                    }
                    if (selectedWeekdays[3] == '1')
                    {
                        repeatDaysList.Add(DayOfWeek.Thursday);
                    }
                    if (selectedWeekdays[4] == '1')
                    {
                        repeatDaysList.Add(DayOfWeek.Friday);
                    }
                    if (selectedWeekdays[5] == '1')
                    {
                        repeatDaysList.Add(DayOfWeek.Saturday);
                    }
                    if (selectedWeekdays[6] == '1')
                    {
                        repeatDaysList.Add(DayOfWeek.Sunday);
                    }
                    #endregion

                    // Dates are parsed exactly in the user's DateFormat taken from the session
                    // object; a value in any other format fails with "Invalid start date.".
                    if (!DateTime.TryParseExact(startDate, ((WebUser) request.Session["Webuser"]).DateFormat, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AdjustToUniversal, out startTime))
                    {
                        throw new CustomException("Invalid start date.");
                    }

                    if (!DateTime.TryParseExact(endDate, ((WebUser) request.Session["Webuser"]).DateFormat, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AdjustToUniversal, out endTime))
                    {
                        throw new CustomException("Invalid end date.");
                    }
                    
                    if (!isAllDay)
                    {
                        // The hour fields are parsed with the server's culture, and only their
                        // hour and minute parts are used below.
                        if (!DateTime.TryParse(startHour, out return_Start))
                        {
                            throw new CustomException("Invalid start hour.");   
                        }

                        if (!DateTime.TryParse(endHour, out return_End))
                        {
                            throw new CustomException("Invalid end hour.");   
                        }                        
                    }
                    
                    // Combines the parsed date with the hour and minute, setting seconds to zero.
                    startTime = new DateTime(startTime.Year, startTime.Month, startTime.Day, return_Start.Hour, return_Start.Minute, 0);
                    endTime = new DateTime(endTime.Year, endTime.Month, endTime.Day, return_End.Hour, return_End.Minute, 0);

                    var coulorsql = "SELECT color FROM htblscheduletypes WHERE typeid=@p1";

                    // Rows[0] throws when the type has no row; the colour is sent back in the
                    // reply so the page can paint the event.
                    coulorname = Database.ExecuteDataset(coulorsql, Database.NewDBParameter("@p1", type)).Rows[0][0].ToString();

                    if (!isAllDay)
                    {
                        // Timed events are at least 15 minutes long: 10:00 to 10:05 gives a
                        // difference of 5, so 10 minutes are added and the end becomes 10:15. An
                        // end 30 minutes before the start gets 45 added and also ends 15 minutes
                        // after the start.
                        var timeDifference = endTime - startTime;
                        if (timeDifference.TotalMinutes < 15)
                        {
                            endTime = endTime.AddMinutes(15 - (timeDifference.TotalMinutes));
                        }
                    }
                }
                #endregion

                Agent creator;
                if (!clone && isValidEventId)
                {
                    // On edit the creator comes from the cached event, not from the current user,
                    // so it stays unchanged in the cache entry built later.
                    creator = EventController.GetCachedEvent(scheduleId).Creator;

                    if (deleted)
                    {
                        var selectSql = "SELECT ticketid, title FROM htblschedule WHERE scheduleid = @p1";
                        var scheduleTable = Database.ExecuteDataset(selectSql, Database.NewDBParameter("@p1", scheduleId));

                        // The ticket read and the history insert sit in a try with an empty catch,
                        // so a failure there does not stop the delete.
                        try
                        {
                           
                            // A DBNull ticket leaves ticketAction at 0, and the history row then
                            // gets NULL for its ticket.
                            if (scheduleTable.Rows[0]["ticketid"] != DBNull.Value)
                            {
                                ticketAction = (int)scheduleTable.Rows[0]["ticketid"];
                            }

                            var historySql = "INSERT htblhistory (userid, ticketid, typeid, action, status, scheduleid) VALUES (@p1,@p2,@p3,@p4,1,@p5)";
                            Database.ExecuteInsert(historySql, out hisID,
                                         Database.NewDBParameter("@p1", User.Current().UserID),
                                         Database.NewDBParameter("@p2", ticketAction > 0 ? (object)ticketAction : DBNull.Value),
                                         Database.NewDBParameter("@p3", 15),
                                         Database.NewDBParameter("@p4", scheduleTable.Rows[0]["title"]),
                                         Database.NewDBParameter("@p5", scheduleId));
                        }
                        catch
                        {
                        }

                        // Writes one info row of infotype 5 for the event, without an agent id.
                        string infoSQL = "INSERT htblscheduleinfo (infotype, scheduleid, userid) VALUES (@p2,@p3,@p4)";

                        Database.ExecuteNonQuery(infoSQL, Database.NewDBParameter("@p2", 5), Database.NewDBParameter("@p3", scheduleId), Database.NewDBParameter("@p4", User.Current().UserID));

                        // After this block the shared save-and-delete section runs for this case
                        // as well, because deleted is still true there.
                        EventController.DeleteEvent(scheduleId);
                        jso.AddedRows.Add(new[] { "" }); // needed for template generation
                    }
                    else
                    {
                        // All-day events are stored from 00:00:00.001 on the first day to
                        // 23:59:59.059 on the last day, whatever hours were posted.
                        if (isAllDay)
                        {
                            startTime = new DateTime(startTime.Year, startTime.Month, startTime.Day, 0, 0, 0, 1, startTime.Kind); // ticks 0 would detect an entire day click as the current day
                            endTime = new DateTime(endTime.Year, endTime.Month, endTime.Day, 23, 59, 59, 59, endTime.Kind);
                        }

                        // For timed events the 15-minute adjustment has already moved the end
                        // after the start, so in practice this error is raised for all-day ranges,
                        // such as a start on the 5th with an end on the 3rd.
                        if (endTime < startTime)
                        {
                            throw new CustomException("End date needs to be later than start date.");
                        }
                        if (repeating)
                        {
                            // A series must be shorter than its period: a daily event from 09:00
                            // to 09:00 the next day is refused, while 09:00 to 08:59 the next day
                            // is allowed.
                            if (request.Request["repeattype"] == "1" && startTime.AddDays(1) <= endTime)
                            {
                                throw new CustomException(Tr.Do("Event is too long to repeat daily."));
                            }
                            if (request.Request["repeattype"] == "2" && startTime.AddDays(7) <= endTime)
                            {
                                throw new CustomException(Tr.Do("Event is too long to repeat weekly."));
                            }
                            if (request.Request["repeattype"] == "3" && startTime.AddMonths(1) <= endTime)
                            {
                                throw new CustomException(Tr.Do("Event is too long to repeat monthly."));
                            }
                            if (request.Request["repeattype"] == "4" && startTime.AddYears(1) <= endTime)
                            {
                                throw new CustomException(Tr.Do("Event is too long to repeat yearly."));
                            }
                        }
                        #region EventTicketID
                        try
                        {
                            var n = "SELECT ticketid FROM htblschedule WHERE scheduleid = @p1";
                            // The existing ticket link is read using the raw id text; a DBNull
                            // value makes the cast throw, the empty catch swallows it, and
                            // ticketAction stays 0.
                            ticketAction = (Int32)Database.ExecuteScalar(n, Database.NewDBParameter("@p1", request.Request["id"]));
                        }
                        catch
                        {
                        }
                        #endregion
                        #region EventInfo
                        var eventsql = "SELECT * FROM htblschedule LEFT JOIN htblschedulerepeat ON htblschedule.scheduleid = htblschedulerepeat.scheduleid\r\n                                                                WHERE htblschedule.scheduleid = @p1";
                        // Reads the stored event before the update so that the fields it changes
                        // can be compared and logged afterwards.
                        DataRow eventtable = Database.ExecuteDataset(eventsql, Database.NewDBParameter("@p1", scheduleId)).Rows[0];
                        var updateSql = "UPDATE htblschedule SET title=@p1, description=@p2, [date]=@p4, enddate=@p5, typeid=@p6, allday=@p7, reminder = @p12, [public] = @public, alteredby = @alteredby WHERE scheduleid=@p3";
                        
                        Database.ExecuteNonQuery(updateSql, Database.NewDBParameter("@p1", title),
                                                  Database.NewDBParameter("@p2", description),
                                                  Database.NewDBParameter("@p3", scheduleId),
                                                  Database.NewDBParameter("@p4", startTime),
                                                  Database.NewDBParameter("@p5", endTime),
                                                  Database.NewDBParameter("@p6", type),
                                                  Database.NewDBParameter("@p7", isAllDay ? 1 : 0),
                                                  Database.NewDBParameter("@p12", reminder),
                                                  Database.NewDBParameter("@public", isPublic),
                                                  Database.NewDBParameter("@alteredby", User.Current().UserID)
                                                  );
                        
                        // verify changed information
                        var infoList = new List<EventInfoType>();

                        // Each changed field adds one EventInfoType; the list becomes info rows
                        // for the event further down.
                        if (description != eventtable["description"].ToString())
                        {
                            infoList.Add(EventInfoType.AlteredDescription);
                        }
                        if (title != eventtable["title"].ToString())
                        {
                            infoList.Add(EventInfoType.AlteredTitle);
                        }
                        if (type.ToString() != eventtable["typeid"].ToString())
                        {
                            infoList.Add(EventInfoType.AlteredType);
                        }

                        // In this branch isValidEventId is true, so the current agent assignments
                        // are always read from the database.
                        var agentsBefore = !isValidEventId ? new List<Int32>() : Database.ExecuteDataset("SELECT agentid FROM htblscheduleagents WHERE scheduleid = @scheduleid",  
                                                                                          Database.NewDBParameter("@scheduleid", scheduleId))
                                                                         .AsEnumerable().Select(GetAgentId).ToList();
                          
                        // Compares as sets: a different count, or any id present on one side only,
                        // marks the agents as altered. For example, [3, 5] before and [3, 7] after
                        // differ because 7 is new.
                        if (agentsBefore.Count != agentsToAdd.Count)
                        {
                            infoList.Add(EventInfoType.AlteredAgents);
                        }
                        else
                        {
                            foreach (var kvp in agentsToAdd.Values)
                            {
                                if (!agentsBefore.Contains(kvp.Agent.AgentID) && !infoList.Contains(EventInfoType.AlteredAgents))
                                {
                                    infoList.Add(EventInfoType.AlteredAgents);
                                    break;
                                }
                            }

                            if (!infoList.Contains(EventInfoType.AlteredAgents))
                            {
                                foreach (var agentId in agentsBefore)
                                {
                                    if (!agentsToAdd.ContainsKey(agentId))
                                    {
                                        infoList.Add(EventInfoType.AlteredAgents);
                                        break;
                                    }
                                }
                            }
                        }

                        var teamsBefore = !isValidEventId ? new List<Int32>() : Database.ExecuteDataset("SELECT teamid FROM htblscheduleteams WHERE scheduleid = @scheduleid",  
                                                                                        Database.NewDBParameter("@scheduleid", scheduleId))
                                                                         .AsEnumerable().Select(GetTeamId).ToList();

                        // The team lists are compared as sets in the same way as the agents.
                        if (teamsBefore.Count != teamsToAdd.Count)
                        {
                            infoList.Add(EventInfoType.AlteredTeams);
                        }
                        else
                        {
                            foreach (var kvp in teamsToAdd.Values)
                            {
                                if (!teamsBefore.Contains(kvp.Team.TeamID) && !infoList.Contains(EventInfoType.AlteredTeams))
                                {
                                    infoList.Add(EventInfoType.AlteredTeams);
                                    break;
                                }
                            }

                            if (!infoList.Contains(EventInfoType.AlteredTeams))
                            {
                                foreach (var teamId in teamsBefore)
                                {
                                    if (!teamsToAdd.ContainsKey(teamId))
                                    {
                                        infoList.Add(EventInfoType.AlteredTeams);
                                        break;
                                    }
                                }
                            }
                        }

                        // truncate miliseconds
                        startTime = startTime.AddSeconds(-startTime.Second);
                        // Both the new and stored times drop seconds and milliseconds before the
                        // comparison, so an all-day end at 23:59:59.059 matches a stored 23:59
                        // value.
                        startTime = startTime.AddMilliseconds(-startTime.Millisecond);
                        var startTimeTable = (DateTime) eventtable["date"];
                        startTimeTable = startTimeTable.AddSeconds(-startTimeTable.Second);
                        startTimeTable = startTimeTable.AddMilliseconds(-startTimeTable.Millisecond);
                        endTime = endTime.AddSeconds(-endTime.Second);
                        endTime = endTime.AddMilliseconds(-endTime.Millisecond);
                        var endTimeTable = (DateTime) eventtable["enddate"];
                        endTimeTable = endTimeTable.AddSeconds(-endTimeTable.Second);
                        endTimeTable = endTimeTable.AddMilliseconds(-endTimeTable.Millisecond);
                        // DateAltered is recorded when the start, the end or the all-day flag
                        // differs from the stored row.
                        if (startTime != startTimeTable || endTime != endTimeTable || isAllDay != (bool)eventtable["allday"])
                        {
                            infoList.Add(EventInfoType.DateAltered);
                        }

                        // Each change type becomes a VALUES tuple numbered @t1, @t2 and so on,
                        // with @null as its agent id; the tuples are run as inserts further down.
                        var t = 1;
                        var whereList = new List<String>();
                        var wherearr = new List<IDbDataParameter>();

                        foreach (var info in infoList)
                        {
                            whereList.Add("(@null,@t" + t + ",@scheduleid,@userid)");
                            wherearr.Add(Database.NewDBParameter("@t" + t++, (Int32)info));
                        }

                        
                        // Team assignments are replaced wholesale: all rows for the event are
                        // deleted, then the submitted teams are inserted.
                        Database.ExecuteNonQuery("DELETE FROM htblscheduleteams WHERE scheduleid = @scheduleid",
                                           Database.NewDBParameter("@scheduleid", scheduleId));
                        foreach (var team in teamsToAdd.Values)
                        {
                            var insertTeamSql = "INSERT INTO htblscheduleteams (scheduleid, TeamID, EditAllowed) VALUES (@scheduleid, @teamid, @editAllowed)";
                            Database.ExecuteNonQuery(insertTeamSql, Database.NewDBParameter("@scheduleid", scheduleId), 
                                                              Database.NewDBParameter("@teamid", team.Team.TeamID),
                                                              Database.NewDBParameter("@editAllowed", team.CanEditEvent));
                        }

                        // Agent assignments are replaced the same way; nextreminder is set to the
                        // start time for every assigned agent.
                        Database.ExecuteNonQuery("DELETE FROM htblscheduleagents WHERE scheduleid = @scheduleid",
                                           Database.NewDBParameter("@scheduleid", scheduleId));

                        var a = 1;

                        foreach (var agent in agentsToAdd.Values)
                        {
                            var insertAgentSql = "INSERT INTO htblscheduleagents (scheduleid, agentid, nextreminder, editAllowed) VALUES (@scheduleid, @agentid, @nextreminder, @editAllowed)";
                            Database.ExecuteNonQuery(insertAgentSql, Database.NewDBParameter("@scheduleid", scheduleId), 
                                                               Database.NewDBParameter("@agentid", agent.Agent.AgentID), 
                                                               Database.NewDBParameter("@nextreminder", startTime),
                                                               Database.NewDBParameter("@editAllowed", agent.CanEditEvent));
                            
                            // Agents new to the event, other than the current user, get a tuple
                            // carrying @addedToEvent, which is bound to 2 below.
                            if (agent.Agent.AgentID != User.Current().AgentID && !agentsBefore.Contains(agent.Agent.AgentID))
                            {
                                whereList.Add("(@a" + a + ",@addedToEvent,@scheduleid,@userid)");
                                wherearr.Add(Database.NewDBParameter("@a" + a++, agent.Agent.AgentID));
                            }
                        }

                        // Agents no longer assigned, other than the current user, get a tuple
                        // carrying @removedFromEvent, bound to 4 below.
                        foreach (var agentId in agentsBefore)
                        {
                            if (!agentsToAdd.ContainsKey(agentId) && agentId != User.Current().AgentID)
                            {
                                whereList.Add("(@a" + a + ",@removedFromEvent,@scheduleid,@userid)");
                                wherearr.Add(Database.NewDBParameter("@a" + a++, agentId));
                            }
                        }

                        // The shared parameters are added once; each insert gets the full
                        // parameter list but uses only the names in its own tuple.
                        if (whereList.Count > 0)
                        {
                            wherearr.Add(Database.NewDBParameter("@null", DBNull.Value));
                            wherearr.Add(Database.NewDBParameter("@scheduleid", scheduleId));
                            wherearr.Add(Database.NewDBParameter("@userid", User.Current().UserID));
                            wherearr.Add(Database.NewDBParameter("@addedToEvent", 2));
                            wherearr.Add(Database.NewDBParameter("@removedFromEvent", 4));

                            foreach (var where in whereList)
                            {
                                Database.ExecuteNonQuery("INSERT htblscheduleinfo (agentid, infotype, scheduleid, userid) VALUES " + where,
                                                   wherearr.ToArray());
                            }
                        }
                        
                        // The repeat row is always deleted here and inserted again later only when
                        // the repeat box is still checked, so unchecking it turns the series into
                        // a single event.
                        Database.ExecuteNonQuery("DELETE FROM htblschedulerepeat WHERE scheduleid = @p1", Database.NewDBParameter("@p1", scheduleId));

                        // Only a linked event writes ticket history; the history's action column
                        // receives the schedule id.
                        if (ticketAction > 0)
                        {
                            Database.ExecuteInsert("INSERT htblhistory (userid, ticketid, typeid, action, status, scheduleid) VALUES (@p1,@p2,@p3,@p4,1,@p5)", out hisID,
                                              Database.NewDBParameter("@p1", User.Current().UserID),
                                              Database.NewDBParameter("@p2", ticketAction),
                                              Database.NewDBParameter("@p3", !clone ? 23 : 8),
                                              Database.NewDBParameter("@p4", scheduleId),
                                              Database.NewDBParameter("@p5", scheduleId)
                                              );

                            Database.ExecuteNonQuery("UPDATE htblticket SET updated = getdate() WHERE ticketid = @p1",
                                Database.NewDBParameter("@p1", ticketAction));
                        }
                        #endregion
                    }
                }
                else
                {
                    // New and cloned events take the current user's agent as creator.
                    creator = agents[User.Current().AgentID];

                    if (isAllDay)
                    {
                        startTime = new DateTime(startTime.Year, startTime.Month, startTime.Day, 0, 0, 0, 1, startTime.Kind);
                        endTime = new DateTime(endTime.Year, endTime.Month, endTime.Day, 23, 59, 59, 59, endTime.Kind);
                    }

                    if (endTime < startTime)
                    {
                        throw new CustomException("End date needs to be later than start date.");
                    }
                    if (repeating)
                    {
                        if (request.Request["repeattype"] == "1" && startTime.AddDays(1) <= endTime)
                        {
                            throw new CustomException(Tr.Do("Event is too long to repeat daily."));
                        }
                        if (request.Request["repeattype"] == "2" && startTime.AddDays(7) <= endTime)
                        {
                            throw new CustomException(Tr.Do("Event is too long to repeat weekly."));
                        }
                        if (request.Request["repeattype"] == "3" && startTime.AddMonths(1) <= endTime)
                        {
                            throw new CustomException(Tr.Do("Event is too long to repeat Monthly."));
                        }
                        if (request.Request["repeattype"] == "4" && startTime.AddYears(1) <= endTime)
                        {
                            throw new CustomException(Tr.Do("Event is too long to repeat Yearly."));
                        }
                    }

                    var insertSql = "INSERT htblschedule (title, description, createdBy, ticketid, [date], enddate, typeid, allday, reminder, [public]) VALUES (@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p11, @public)";
                    // ExecuteInsert returns the new row id into scheduleId; from here on an error
                    // removes the rows under this id.
                    Database.ExecuteInsert(insertSql, out scheduleId,
                                              Database.NewDBParameter("@p1", title),
                                              Database.NewDBParameter("@p2", description),
                                              Database.NewDBParameter("@p3", User.Current().AgentID),
                                              Database.NewDBParameter("@p4", ticketId),
                                              Database.NewDBParameter("@p5", startTime),
                                              Database.NewDBParameter("@p6", endTime),
                                              Database.NewDBParameter("@p7", type),
                                              Database.NewDBParameter("@p8", isAllDay),
                                              Database.NewDBParameter("@p11", reminder),
                                              Database.NewDBParameter("@public", isPublic));

                    var createdInfoSql = "INSERT htblscheduleinfo (infotype, scheduleid, userid) VALUES (@p2,@p3,@p4)";
                    // Records infotype 1 for the new event, without an agent id.
                    Database.ExecuteNonQuery(createdInfoSql, Database.NewDBParameter("@p2", 1), Database.NewDBParameter("@p3", scheduleId), Database.NewDBParameter("@p4", User.Current().UserID));

                    foreach (var team in teamsToAdd.Values)
                    {
                        var insertTeamSql = "INSERT INTO htblscheduleteams (scheduleid, TeamID, EditAllowed) VALUES (@scheduleid, @teamid, @editAllowed)";
                        Database.ExecuteNonQuery(insertTeamSql, Database.NewDBParameter("@scheduleid", scheduleId),
                                                          Database.NewDBParameter("@teamid", team.Team.TeamID),
                                                          Database.NewDBParameter("@editAllowed", team.CanEditEvent));
                    }

                    foreach (var agent in agentsToAdd.Values)
                    {
                        var insertAgentSql = "INSERT INTO htblscheduleagents (scheduleid, agentid, nextreminder, editAllowed) VALUES (@scheduleid, @agentid, @nextreminder,@editAllowed)";
                        Database.ExecuteNonQuery(insertAgentSql, Database.NewDBParameter("@scheduleid", scheduleId),
                                                           Database.NewDBParameter("@agentid", agent.Agent.AgentID),
                                                           Database.NewDBParameter("@nextreminder", startTime),
                                                           Database.NewDBParameter("@editAllowed", agent.CanEditEvent));

                        // Every assigned agent except the current user gets an info row with
                        // infotype 2.
                        if (agent.Agent.AgentID != User.Current().AgentID)
                        {
                            Database.ExecuteNonQuery("INSERT htblscheduleinfo (agentid, infotype, scheduleid, userid) VALUES (@p1,@p2,@p3,@p4)",
                                                           Database.NewDBParameter("@p1", agent.Agent.AgentID),
                                                           Database.NewDBParameter("@p2", 2),
                                                           Database.NewDBParameter("@p3", scheduleId),
                                                           Database.NewDBParameter("@p4", User.Current().UserID));
                        }
                    }
                }

                #region Add to calendar

                // Runs for both the insert and the edit path; a delete goes to the else branch.
                if (!deleted)
                {
                    #region Add or Edit
                    if (repeating)
                    {
                        // Missing repeat fields fall back to defaults, while a non-numeric value
                        // throws and fails the save.
                        repeatType = int.Parse(request.Request["repeattype"] ?? "1");
                        amount = int.Parse(request.Request["amount"] ?? "15");
                        repeatEnds = int.Parse(request.Request["ends"] ?? "1");
                        repeatByDay = int.Parse(request.Request["repeatby"] ?? "0") == 1;
                        monthDay = int.Parse(request.Request["monthday"] ?? "1");
                        monthWeekDay = int.Parse(request.Request["monthweekday"] ?? "1");
                        monthWeekDayDay = int.Parse(request.Request["monthweekdayday"] ?? "1");
                        occurrences = int.Parse(request.Request["occurrences"] ?? "1");
                        //timestart
                        return_Start = return_End = until = startTime;
                        // With "ends" 2 the final occurrence date is computed from the occurrence
                        // count; otherwise the posted repeat end date is used.
                        if (request.Request["ends"] == "2")
                        {
                            switch (repeatType)
                            {
                                case 1: // daily
                                    /// Amount of occurences in days
                                    for (int i = 1; i < occurrences; i++)
                                    {
                                        // occurrences minus 1 steps of amount days: a start on the
                                        // 1st with amount 2 and occurrences 3 ends on the 5th.
                                        return_Start = return_Start.AddDays(amount);
                                    }
                                    until = return_Start;

                                    break;

                                case 2: // weekly
                                    /// Amount of occurences in weeks
                                    /// Calculate the first day of the current week to make a proper calculation
                                    return_Start = EventController.FirstDayOfWeek(startTime);

                                    // Scans the week starting at FirstDayOfWeek day by day,
                                    // counting selected weekdays later than startTime, and stops
                                    // moving on the day that completes the count. A short week
                                    // jumps from its first day by amount weeks. The earlier
                                    // weekday check keeps repeatDaysList non-empty for repeat type
                                    // 2, which lets this loop end.
                                    var Occurrences2 = 0;
                                    while (Occurrences2 < occurrences)
                                    {
                                        var YstrDay = return_Start;
                                        for (var i = 0; i < 7; i++)
                                        {
                                            if (repeatDaysList.Contains(return_Start.DayOfWeek) && return_Start > startTime) // There is no need to add a occurrence if the date ended up being in the past, so the date has to be greater than the start date
                                            {
                                                Occurrences2++;
                                            }
                                            if (Occurrences2 < occurrences) // no need to add day if it has enough occurrences
                                            {
                                                return_Start = return_Start.AddDays(1);
                                            }
                                        }

                                        if (Occurrences2 < occurrences)
                                        {
                                            return_Start = EventController.FirstDayOfWeek(YstrDay);
                                            return_Start = return_Start.AddDays(amount * 7);
                                        }
                                    }

                                    until = return_Start;
                                    break;

                                case 3: // monthly
                                    // Amount of occurrences in months
                                    var Occurrences = 1;

                                    // First occurrence: a start day before monthDay uses monthDay
                                    // in the same month; a later start day moves amount months
                                    // ahead, clamped to the month length; an equal day keeps
                                    // startTime.
                                    if (repeatByDay)
                                    {
                                        if (startTime.Day < monthDay)
                                        {
                                            return_Start = new DateTime(startTime.Year, startTime.Month, monthDay, startTime.Hour, startTime.Minute, startTime.Second);
                                        }
                                        else if (startTime.Day > monthDay)
                                        {
                                            // Add the amount of months to the month
                                            var tempdate = startTime.AddMonths(amount);
                                            // If the amount of days in this month is higher than the monthday, advance, else month end date
                                            if (DateTime.DaysInMonth(tempdate.Year, tempdate.Month) >= monthDay)
                                            {
                                                return_Start = new DateTime(tempdate.Year, tempdate.Month, monthDay, tempdate.Hour, tempdate.Minute, tempdate.Second);
                                            }
                                            else
                                            {
                                                return_Start = new DateTime(tempdate.Year, tempdate.Month, DateTime.DaysInMonth(tempdate.Year, tempdate.Month), tempdate.Hour, tempdate.Minute, tempdate.Second);
                                            }
                                        }
                                        else
                                        {
                                            return_Start = startTime;
                                        }


                                        // Each further occurrence adds amount months and clamps
                                        // monthDay: with monthDay 31, a 30-day month gives the
                                        // 30th. Start on the 10th, monthDay 15, amount 2 and
                                        // occurrences 3 ends two periods after the first 15th.
                                        while (Occurrences < occurrences)
                                        {
                                            Occurrences++;
                                            var temp = return_Start.AddMonths(amount);
                                            if (DateTime.DaysInMonth(temp.Year, temp.Month) >= monthDay)
                                            {
                                                return_Start = new DateTime(temp.Year, temp.Month, monthDay, temp.Hour, temp.Minute, temp.Second);
                                            }
                                            else
                                            {
                                                return_Start = new DateTime(temp.Year, temp.Month, DateTime.DaysInMonth(temp.Year, temp.Month), temp.Hour, temp.Minute, temp.Second);
                                            }
                                        }

                                    }
                                    else
                                    {
                                        // A monthWeekDayDay of 7 becomes 0, DayOfWeek.Sunday,
                                        // while 1 to 6 map straight to Monday to Saturday.
                                        var Weekday = (monthWeekDayDay == 7 ? 0 : monthWeekDayDay);
                                        var CalcDate = EventController.WeekdayNumber(startTime, monthWeekDay, (DayOfWeek)Weekday);
                                        // An nth weekday that falls before the start moves on
                                        // amount months; a later one becomes the first occurrence;
                                        // an equal one keeps startTime.
                                        if (CalcDate < startTime)
                                        {
                                            return_Start = EventController.WeekdayNumber(startTime.AddMonths(amount), monthWeekDay, (DayOfWeek)Weekday);
                                        }
                                        else if (CalcDate > startTime)
                                        {
                                            return_Start = CalcDate;
                                        }
                                        else
                                        {
                                            return_Start = startTime;
                                        }

                                        while (Occurrences < occurrences)
                                        {
                                            Occurrences++;
                                            // Each further occurrence adds amount months and looks
                                            // up the nth weekday again, counting from the shifted
                                            // date.
                                            return_Start = EventController.WeekdayNumber(return_Start.AddMonths(amount), monthWeekDay, (DayOfWeek)Weekday);
                                        }
                                    }

                                    until = return_Start;
                                    break;

                                case 4:
                                    // 4 = yearly                                    
                                    var Occurrences3 = 1;

                                    while (Occurrences3 < occurrences)
                                    {
                                        Occurrences3++;
                                        // Yearly occurrences add amount years each; the count
                                        // starts at 1 because the start itself is the first
                                        // occurrence.
                                        return_Start = return_Start.AddYears(amount);
                                    }
                                    
                                    until = return_Start;
                                    break;

                            }
                            // The repeat end takes the date of the last occurrence and the event's
                            // end hour and minute.
                            until = new DateTime(until.Year, until.Month, until.Day, endTime.Hour, endTime.Minute, 0);
                        }
                        else if (!DateTime.TryParseExact(request.Request["repeatenddate"], ((WebUser)request.Session["Webuser"]).DateFormat, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AdjustToUniversal, out until))
                        {
                            // A repeat end date that does not parse in the user's format makes the
                            // series end now.
                            until = DateTime.Now;
                        }
                        else
                        {
                            // The parsed end date is extended to 23:59:59, so occurrences on that
                            // last day are still included.
                            until = until.AddHours(23).AddMinutes(59).AddSeconds(59);
                        }

                        var repeatSql =
                            "INSERT htblschedulerepeat (scheduleid, repeattype, amount, dayofmonth, [day], ends, occurrences, weekdays, enddate) VALUES (@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9)";
                        // The [day] column takes monthDay, or the week number and weekday
                        // concatenated, so monthWeekDay 2 with monthWeekDayDay 5 is stored as
                        // "25".
                        Database.ExecuteNonQuery(repeatSql, Database.NewDBParameter("@p1", scheduleId),
                                                      Database.NewDBParameter("@p2", repeatType),
                                                      Database.NewDBParameter("@p3", amount),
                                                      Database.NewDBParameter("@p4", repeatByDay),
                                                      Database.NewDBParameter("@p5", repeatByDay ? monthDay.ToString() : monthWeekDay + "" + monthWeekDayDay),                                          
                                                      Database.NewDBParameter("@p6", repeatEnds),
                                                      Database.NewDBParameter("@p7", occurrences),
                                                      Database.NewDBParameter("@p8", selectedWeekdays),
                                                      Database.NewDBParameter("@p9", until)
                                                      );
                    }

                    // A positive ticket id links the event to it: if another ticket was linked,
                    // the link is reset to 0 and history is written on the old ticket, then the
                    // new link and its history are written and the ticket's histid is set to the
                    // new history id.
                    if (ticketId > 0)
                    {
                        var newJobCheckSchedSql = "SELECT ticketid FROM htblschedule WHERE scheduleid = @p1";
                        var CheckTicket = Database.ExecuteDataset(newJobCheckSchedSql, Database.NewDBParameter("@p1", scheduleId));

                        if (CheckTicket.Rows.Count > 0)
                        {
                            if (Int32.Parse(CheckTicket.Rows[0][0].ToString()) > 0 &&
                                        Int32.Parse(CheckTicket.Rows[0][0].ToString()) != ticketId)
                            {
                                // Disconnect to previous ticket.

                                var DisconnectTicketSql = "UPDATE htblschedule SET ticketid = 0 WHERE scheduleid = @p1";

                                Database.ExecuteNonQuery(DisconnectTicketSql, Database.NewDBParameter("@p1", scheduleId));

                                // Toevoegen aan History van vorige ticket.
                                var FirstTicketData = "SELECT htblticket.ticketid, htblticket.ticketstateid, htblticket.tickettypeid, htblticket.priority, htblticketteam.teamid, htblticket.agentid, htblticket.fromuserid FROM htblticket " +
                                                          "JOIN htblticketteam ON htblticketteam.ticketid = htblticket.ticketid " +
                                                          "WHERE htblticket.ticketid = @p1";

                                var CheckTable = Database.ExecuteDataset(FirstTicketData, Database.NewDBParameter("@p1", CheckTicket.Rows[0][0]));

                                var firstHistorySql = "INSERT htblhistory (userid, ticketid, typeid, ticketstateid, tickettypeid, priority, teamid, agentid, userid2, action, status, scheduleid) VALUES (@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,1,@p11)";
                                Database.ExecuteInsert(firstHistorySql, out hisID,
                                          Database.NewDBParameter("@p1", User.Current().UserID),
                                          Database.NewDBParameter("@p2", CheckTicket.Rows[0][0]),
                                          Database.NewDBParameter("@p3", 44),
                                          Database.NewDBParameter("@p4", CheckTable.Rows[0]["ticketstateid"]),
                                          Database.NewDBParameter("@p5", CheckTable.Rows[0]["tickettypeid"]),
                                          Database.NewDBParameter("@p6", CheckTable.Rows[0]["priority"]),
                                          Database.NewDBParameter("@p7", CheckTable.Rows[0]["teamid"]),
                                          Database.NewDBParameter("@p8", CheckTable.Rows[0]["agentid"]),
                                          Database.NewDBParameter("@p9", CheckTable.Rows[0]["fromuserid"]),
                                          Database.NewDBParameter("@p10", title),
                                          Database.NewDBParameter("@p11", scheduleId)
                                          );
                            }
                        }

                        var assingSchedToTicketSql = "UPDATE htblschedule SET ticketid = @p2 WHERE scheduleid = @p1";

                        Database.ExecuteNonQuery(assingSchedToTicketSql, Database.NewDBParameter("@p1", scheduleId),
                                                                   Database.NewDBParameter("@p2", ticketId));

                        // Toevoegen aan History van huidige ticket.
                        var currentJobHistorySql = "SELECT htblticket.ticketid, htblticket.ticketstateid, htblticket.tickettypeid, htblticket.priority, htblticketteam.teamid, htblticket.agentid, htblticket.fromuserid \r\n                                                    FROM htblticket \r\n                                                    JOIN htblticketteam ON htblticketteam.ticketid = htblticket.ticketid WHERE htblticket.ticketid = @p1";
                        var currentJobHistory = Database.ExecuteDataset(currentJobHistorySql, Database.NewDBParameter("@p1", ticketId));

                        var lastHistorySql = "INSERT htblhistory (userid, ticketid, typeid, ticketstateid, tickettypeid, priority, teamid, agentid, userid2, action, status, scheduleid) VALUES (@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,1,@p11)";
                        Database.ExecuteInsert(lastHistorySql, out hisID,
                                         Database.NewDBParameter("@p1", User.Current().UserID),
                                         Database.NewDBParameter("@p2", ticketId),
                                         Database.NewDBParameter("@p3", 8),
                                         Database.NewDBParameter("@p4", currentJobHistory.Rows[0]["ticketstateid"]),
                                         Database.NewDBParameter("@p5", currentJobHistory.Rows[0]["tickettypeid"]),
                                         Database.NewDBParameter("@p6", currentJobHistory.Rows[0]["priority"]),
                                         Database.NewDBParameter("@p7", currentJobHistory.Rows[0]["teamid"]),
                                         Database.NewDBParameter("@p8", currentJobHistory.Rows[0]["agentid"]),
                                         Database.NewDBParameter("@p9", currentJobHistory.Rows[0]["fromuserid"]),
                                         Database.NewDBParameter("@p10", title),
                                         Database.NewDBParameter("@p11", scheduleId));
                        
                        var updateHistorySql = "UPDATE htblticket SET updated = GETDATE(), histid = @p1 WHERE ticketid = @tid";
                        Database.ExecuteNonQuery(updateHistorySql, Database.NewDBParameter("@tid", ticketId), 
                                                             Database.NewDBParameter("@p1", hisID));
                    }
                    else if (ticketId == -1)
                    {
                        // Disconnect from all tickets
                        var newJobCheckSchedSql = "SELECT ticketid FROM htblschedule WHERE scheduleid = @p1";
                        // A ticket id of -1 unlinks the event, writes history on the ticket it was
                        // linked to, and stores 0 as the ticket id.
                        var CheckTicket = Database.ExecuteDataset(newJobCheckSchedSql, Database.NewDBParameter("@p1", scheduleId));

                        if (CheckTicket.Rows.Count > 0)
                        {
                            if (Int32.Parse(CheckTicket.Rows[0][0].ToString()) > 0)
                            {
                                // Toevoegen aan History van vorige ticket.
                                var FirstTicketData = "SELECT htblticket.ticketid, htblticket.ticketstateid, htblticket.tickettypeid, htblticket.priority, htblticketteam.teamid, htblticket.agentid, htblticket.fromuserid FROM htblticket " +
                                                          "JOIN htblticketteam ON htblticketteam.ticketid = htblticket.ticketid " +
                                                          "WHERE htblticket.ticketid = @p1";

                                var CheckTable = Database.ExecuteDataset(FirstTicketData, Database.NewDBParameter("@p1", Int32.Parse(CheckTicket.Rows[0][0].ToString())));

                                var firstHistorySql = "INSERT htblhistory (userid, ticketid, typeid, ticketstateid, tickettypeid, priority, teamid, agentid, userid2, action, status, scheduleid) VALUES (@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,1,@p11)";
                                Database.ExecuteInsert(firstHistorySql, out hisID,
                                          Database.NewDBParameter("@p1", User.Current().UserID),
                                          Database.NewDBParameter("@p2", Int32.Parse(CheckTicket.Rows[0][0].ToString())),
                                          Database.NewDBParameter("@p3", 15),
                                          Database.NewDBParameter("@p4", CheckTable.Rows[0]["ticketstateid"]),
                                          Database.NewDBParameter("@p5", CheckTable.Rows[0]["tickettypeid"]),
                                          Database.NewDBParameter("@p6", CheckTable.Rows[0]["priority"]),
                                          Database.NewDBParameter("@p7", CheckTable.Rows[0]["teamid"]),
                                          Database.NewDBParameter("@p8", CheckTable.Rows[0]["agentid"]),
                                          Database.NewDBParameter("@p9", CheckTable.Rows[0]["fromuserid"]),
                                          Database.NewDBParameter("@p10", title),
                                          Database.NewDBParameter("@p11", scheduleId)
                                          );
                            }
                        }

                        var assingSchedToTicketSql = "UPDATE htblschedule SET ticketid = @p2 WHERE scheduleid = @p1";

                        Database.ExecuteNonQuery(assingSchedToTicketSql, Database.NewDBParameter("@p1", scheduleId),
                                                                   Database.NewDBParameter("@p2", 0));
                    }

                    // An unknown type id fails the lookup here, after the database rows are
                    // already written; the exception goes to the catch below.
                    var eventType = EventTypeController.GetClonedCachedEventTypes()[type];

                    Event ev;
                    
                    // A single event uses the shorter constructor; a series also carries its
                    // period, count, end and weekday settings, with monthWeekDayDay % 7 mapping 7
                    // to Sunday as above.
                    if (!repeating)
                    {
                        ev = new Event(scheduleId, title.ToString(), startTime, endTime, description, isAllDay, ticketId,
                            "subject",
                            eventType, isPublic, repeating, agentsToAdd, teamsToAdd, creator, reminder, false);
                    }

                    else
                    {
                        ev = new Event(scheduleId, title.ToString(), startTime, endTime, description, isAllDay, ticketId,
                            "subject",
                            eventType, isPublic, repeating, agentsToAdd, teamsToAdd, creator,
                            (Period) repeatType, occurrences, repeatEnds, until, amount, repeatDaysList, repeatByDay,
                            monthDay, monthWeekDay, (DayOfWeek) (monthWeekDayDay % 7), reminder, false);
                    }
                    // The indexer adds or replaces the cache entry for this id, so an edit
                    // overwrites the earlier event object.
                    events[scheduleId] = ev;
                    #endregion
                }
                else
                {
                    #region Delete
                    // Writes a history row with the title and no ticket, then removes the event
                    // through EventController.
                    var historySql = "INSERT htblhistory (userid, ticketid, typeid, action, status, scheduleid) VALUES (@p1,@p2,@p3,@p4,1,@p5)";
                    Database.ExecuteInsert(historySql, out hisID, Database.NewDBParameter("@p1", User.Current().UserID), Database.NewDBParameter("@p2", DBNull.Value), Database.NewDBParameter("@p3", 15), Database.NewDBParameter("@p4", title), Database.NewDBParameter("@p5", scheduleId));
                    EventController.DeleteEvent(scheduleId);
                    #endregion
                }

                // The page reads these rows by position: title, description, id, start, end,
                // colour, all-day flag, agent names, raw agents JSON, raw teams JSON, creator
                // name, creator id and type. Adding or reordering rows shifts what it reads.
                jso.AddedRows.Add(new[] { title }); // needed for template generation
                jso.AddedRows.Add(new[] { description }); // needed for template generation
                jso.AddedRows.Add(new[] { scheduleId.ToString() });
                jso.AddedRows.Add(new[] { startTime.ToString() });
                jso.AddedRows.Add(new[] { endTime.ToString() });
                jso.AddedRows.Add(new[] { coulorname });
                jso.AddedRows.Add(new[] { isAllDay ? "1" : "0" });

                jso.AddedRows.Add(
                    new[] {string.Join(",", agentsToAdd.Select(GetAgentName).ToList()) }
                    );
                jso.AddedRows.Add(new[] { request.Request["agents"] });
                jso.AddedRows.Add(new[] { request.Request["teams"] });
                // Without a creator the reply names "System" with id -1.
                jso.AddedRows.Add(new[]
                    {
                        creator != null ? creator.Name : "System"
                    });
                jso.AddedRows.Add(new[]
                    {
                        creator == null ? "-1" : creator.AgentID.ToString()
                    });
                jso.AddedRows.Add(new[] { type.ToString() });
                #endregion
            }
            catch (System.Data.SqlClient.SqlException sqlException)
            {
                if (sqlException.Number == 8152) //string or binary data would be truncated
                {
                    jso.Emsg = "Please enter a shorter title.";
                }
                else
                {
                    if (sqlException.GetType() != typeof (CustomException))
                    {
                        ErrorLogging.LogToFile(sqlException, "");                     
                    }
                    jso.Emsg = sqlException.Message;
                }

                // Setting Error makes the cleanup below run and is carried in the JSON reply.
                jso.Error = true;
            }
            catch (Exception ex)
            {
                if (ex.Message.Contains("String truncation")) //a workaround for different workings of msssql and mssqlce
                {
                    jso.Emsg = "Please enter a shorter title.";
                }
                else
                {
                    // CustomException messages are validation texts shown to the user without
                    // logging; any other exception is also logged to file.
                    if ( ex.GetType() != typeof(CustomException))
                    {
                        ErrorLogging.LogToFile(ex, "");
                    }
                    jso.Emsg = ex.Message;
                }

                jso.Error = true;
            }

            if (jso.Error)
            {
                // remove history and event if error occurred
                if (clone || !isValidEventId)
                {
                    // Only inserts are undone, deleting the schedule and history rows under the
                    // new id; an edit that fails part-way keeps whatever statements already ran.
                    Database.ExecuteNonQuery("DELETE FROM htblschedule WHERE scheduleid = @p1", Database.NewDBParameter("@p1", scheduleId));
                    Database.ExecuteNonQuery("DELETE FROM htblhistory WHERE scheduleid = @p1", Database.NewDBParameter("@p1", scheduleId));
                    
                    try
                    {
                        System.Threading.Monitor.Enter(eventsLock = CacheController.GetFromCache(CacheItem.Events_lock), ref locked);
                        if (events.ContainsKey(scheduleId))
                        {
                            events.Remove(scheduleId);
                        }
                    }
                    finally
                    {
                        if (locked)
                        {
                            System.Threading.Monitor.Exit(eventsLock);
                        }
                    }
                }
            }
            
            // The JSON reply is written on every path, success or error.
            page.Response.Write(jso.GetJson());
        }

        /// <summary>
        /// Moves the event's end by the dragged days and minutes, records the current agent in
        /// createdby, updates the cached event's End, notifies the assigned agents and writes
        /// ticket history when the event is linked. The reply is "0" when the end of day of the new
        /// end is already past, otherwise "1".
        /// </summary>
        static void EventResize(Int32 scheduleId, Int32 days, Int32 minutes)
        {
            var request = HttpContext.Current;
            var ticketAction = 0;

            var agentIdsBeforChange = Database.ExecuteDataset("SELECT agentid FROM htblscheduleagents WHERE scheduleid = @p1", 
                                                        Database.NewDBParameter("@p1", scheduleId)).AsEnumerable().Select(GetResizedEventAgentId).ToList();
            var enddateDataset = Database.ExecuteDataset("SELECT enddate, ticketid, reminder FROM htblschedule WHERE scheduleid=@p1", Database.NewDBParameter("@p1", scheduleId));
            // Rows[0] throws when no schedule row has this id, and the request ends in an
            // unhandled error.
            var eventTable = enddateDataset.Rows[0];
            var endtime =(DateTime)eventTable["enddate"];

            try
            {
                // A DBNull ticket id gives an empty string, the parse throws, the catch swallows
                // it, and ticketAction stays 0.
                ticketAction = Int32.Parse(eventTable["ticketid"].ToString());
            }
            catch
            {
            }

            // End 10:00 with days 1 and minutes -30 becomes 09:30 on the next day; the start is
            // not changed.
            endtime = endtime.AddDays(days);
            endtime = endtime.AddMinutes(minutes);

            var updateSql =
                "UPDATE htblschedule SET enddate=@p1, createdby=@p2 WHERE scheduleid=@scheduleid";
            Database.ExecuteNonQuery(updateSql, Database.NewDBParameter("@p1", endtime), Database.NewDBParameter("@p2", User.Current().AgentID), Database.NewDBParameter("@scheduleid", scheduleId));
            
            Event e =  EventController.GetCachedEvent(scheduleId);
            // Only the cached End is changed, while the database row also gets a new createdby
            // value.
            e.End = endtime;

            foreach (var agentIdBeforChange in agentIdsBeforChange)
            {
                if (agentIdBeforChange != User.Current().AgentID) //the creator shouldn't be notified that he's edited the event
                {
                    // Every assigned agent other than the current user gets an info row with
                    // infotype 3.
                    Database.ExecuteNonQuery("INSERT htblscheduleinfo (agentid, infotype, scheduleid, userid) VALUES (@p1,@p2,@p3,@p4)", Database.NewDBParameter("@p1", agentIdBeforChange),
                                                              Database.NewDBParameter("@p2", 3),
                                                              Database.NewDBParameter("@p3", scheduleId),
                                                              Database.NewDBParameter("@p4", User.Current().UserID)
                                                              );
                }
            }

            if (ticketAction != 0)
            {
                var ticketActions =
                        "SELECT TOP 1 htblticket.ticketid, htblticket.ticketstateid, htblticket.tickettypeid, htblticket.priority, htblticketteam.teamid, htblticket.agentid, \r\n                                                htblticket.fromuserid FROM htblticket INNER JOIN htblticketteam ON htblticketteam.ticketid = htblticket.ticketid WHERE htblticket.ticketid = @p1"; 

                DataTable ticketActionsTable = Database.ExecuteDataset(ticketActions, Database.NewDBParameter("@p1", ticketAction));
                var hisID = 0;

                var historySql = "INSERT htblhistory (userid, ticketid, typeid, ticketstateid, tickettypeid, priority, teamid, agentid, userid2, scheduleid, status) VALUES (@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,1)";
                // The history row's agent is the current user's agent, while the state, type,
                // priority, team and from-user come from the ticket row.
                Database.ExecuteInsert(historySql, out hisID,
                                      Database.NewDBParameter("@p1", User.Current().UserID),
                                      Database.NewDBParameter("@p2", ticketAction),
                                      Database.NewDBParameter("@p3", 23),
                                      Database.NewDBParameter("@p4", ticketActionsTable.Rows[0]["ticketstateid"]),
                                      Database.NewDBParameter("@p5", ticketActionsTable.Rows[0]["tickettypeid"]),
                                      Database.NewDBParameter("@p6", ticketActionsTable.Rows[0]["priority"]),
                                      Database.NewDBParameter("@p7", ticketActionsTable.Rows[0]["teamid"]),
                                      Database.NewDBParameter("@p8", User.Current().AgentID),
                                      Database.NewDBParameter("@p9", ticketActionsTable.Rows[0]["fromuserid"]),
                                      Database.NewDBParameter("@p10", scheduleId)
                                      );
                var sql = "UPDATE htblticket SET updated = GETDATE(), histid = @p1 WHERE ticketid = @tid";
                Database.ExecuteNonQuery(sql, Database.NewDBParameter("@tid", ticketAction),
                                        Database.NewDBParameter("@p1", hisID));
            }
            // EndOfDay of the new end is compared with now; the page uses "0" or "1" as its flag.
            request.Response.Write(General.EndOfDay(endtime) < DateTime.Now ? "0" : "1");
        }

        /// <summary>
        /// Shifts both start and end by the same days and minutes, sets the all-day flag and
        /// createdby, mirrors the change into the cached event including its Creator, notifies
        /// agents, writes ticket history and resets each agent's next reminder. The reply uses the
        /// same "0"/"1" rule as a resize.
        /// </summary>
        static void EventDrop(Int32 scheduleId, Int32 days, Int32 minutes, bool allDay)
        {
            var request = HttpContext.Current;
            Int32 ticketAction;

            ticketAction = 0;
            
            var agentid = Database.ExecuteDataset("SELECT agentid FROM htblscheduleagents WHERE scheduleid = @p1", 
                                            Database.NewDBParameter("@p1", scheduleId)).AsEnumerable().Select(GetDroppedEventAgentId).ToList();
            
            var table =
                Database.ExecuteDataset(
                    "SELECT [date], enddate, ticketid, reminder FROM htblschedule WHERE scheduleid=@p1",
                    Database.NewDBParameter("@p1", scheduleId));
            // A move keeps the length: 14:00 to 15:00 moved by 1 day and 90 minutes becomes 15:30
            // to 16:30 the next day.
            DateTime start =
                ((DateTime) table.Rows[0]["date"]).AddDays(days);
            start = start.AddMinutes(minutes);

            var end = ((DateTime) table.Rows[0]["enddate"]).AddDays(days);
            end = end.AddMinutes(minutes);

            try
            {
                ticketAction = Int32.Parse(table.Rows[0]["ticketid"].ToString());
            }
            catch
            {
            }
            var sql =
                "UPDATE htblschedule SET date=@p1, enddate=@p2, allday=@p3, createdby=@p5 WHERE scheduleid=@p4";
            Database.ExecuteNonQuery(sql, Database.NewDBParameter("@p1", start),
                                            Database.NewDBParameter("@p2", end),
                                            Database.NewDBParameter("@p3", allDay),
                                            Database.NewDBParameter("@p4", scheduleId),
                                            Database.NewDBParameter("@p5", User.Current().AgentID));
            
            var agents = AgentController.GetClonedCachedAgents();
            // The creator in the cache becomes the current user's agent, matching the createdby
            // value just stored.
            var creator = agents[User.Current().AgentID];
            Event e = EventController.GetCachedEvent(scheduleId);
            e.Start = start;
            e.End = end;
            e.Creator = creator;
            e.IsAllDay = allDay;



            foreach (Int32 agentId in agentid) {
                if (agentId != User.Current().AgentID)
                {
                    Database.ExecuteNonQuery("INSERT htblscheduleinfo (agentid, infotype, scheduleid, userid) VALUES (@p1,@p2,@p3,@p4)",  Database.NewDBParameter("@p1", agentId),
                                                               Database.NewDBParameter("@p2", 3),
                                                               Database.NewDBParameter("@p3", scheduleId),
                                                               Database.NewDBParameter("@p4", User.Current().UserID)
                                                               );
                }

            }
            
            //Tickethistory
            if (ticketAction != 0)
            {

                var ticketActions =
                        "SELECT TOP 1 htblticket.ticketid, htblticket.ticketstateid, htblticket.tickettypeid, htblticket.priority, htblticketteam.teamid, htblticket.agentid, \r\n                                                htblticket.fromuserid FROM htblticket INNER JOIN htblticketteam ON htblticketteam.ticketid = htblticket.ticketid WHERE htblticket.ticketid = @p1"; 
                
                DataTable ticketActionsTable = Database.ExecuteDataset(ticketActions, Database.NewDBParameter("@p1", ticketAction));
                var hisID = 0;
                // History is only written when the ticket row, joined with its team, exists.
                if (ticketActionsTable.Rows.Count > 0)
                {
                    
                    var historySql = "INSERT htblhistory (userid, ticketid, typeid, ticketstateid, tickettypeid, priority, teamid, agentid, userid2, scheduleid, status) VALUES (@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,1)";
                    Database.ExecuteInsert(historySql, out hisID,
                                          Database.NewDBParameter("@p1", User.Current().UserID),
                                          Database.NewDBParameter("@p2", ticketAction),
                                          Database.NewDBParameter("@p3", 23),
                                          Database.NewDBParameter("@p4", ticketActionsTable.Rows[0]["ticketstateid"]),
                                          Database.NewDBParameter("@p5", ticketActionsTable.Rows[0]["tickettypeid"]),
                                          Database.NewDBParameter("@p6", ticketActionsTable.Rows[0]["priority"]),
                                          Database.NewDBParameter("@p7", ticketActionsTable.Rows[0]["teamid"]),
                                          Database.NewDBParameter("@p8", User.Current().AgentID),
                                          Database.NewDBParameter("@p9", ticketActionsTable.Rows[0]["fromuserid"]),
                                          Database.NewDBParameter("@p10", scheduleId)
                                          );

                    var updateSql = "UPDATE htblticket SET updated = GETDATE(), histid = @p1 WHERE ticketid = @tid";
                    Database.ExecuteNonQuery(updateSql, Database.NewDBParameter("@tid", ticketAction),
                                            Database.NewDBParameter("@p1", hisID));
                }
            }

            int reminder = -1;
            // A reminder that does not parse, such as DBNull, or equals -1 leaves the reminders
            // alone; otherwise it is read as minutes before start, so 30 with a start of 14:00
            // gives 13:30, and the reminder status is reset to 0.
            if (Int32.TryParse(table.Rows[0]["reminder"].ToString(), out reminder) && reminder != -1)
            {
                Database.ExecuteNonQuery("UPDATE htblscheduleagents SET nextreminder = @p1, status = 0 WHERE scheduleid = @p2", Database.NewDBParameter("@p1", start.AddMinutes((int)table.Rows[0]["reminder"] * -1)), Database.NewDBParameter("@p2", scheduleId));
            }
            request.Response.Write(General.EndOfDay(end) < DateTime.Now ? "0" : "1");
        }

        /// <summary>
        /// Notifies the assigned agents with infotype 5, writes ticket history when the event has a
        /// non-zero ticket, then removes the event through EventController; it writes no reply. The
        /// agent ids are read first, while their assignment rows still exist.
        /// </summary>
        static void DeleteEvent(Int32 scheduleId)
        {
            var ehh = Database.ExecuteDataset("SELECT agentid FROM htblscheduleagents WHERE scheduleid = @p1",
                                        Database.NewDBParameter("@p1", scheduleId)).AsEnumerable().Select(GetDeletedEventAgentId).ToList();
            var deletesql = "SELECT ticketid, title FROM htblschedule WHERE scheduleid = @p1";
            DataTable table = Database.ExecuteDataset(deletesql, Database.NewDBParameter("@p1", scheduleId));
            foreach (Int32 agentId in ehh)
            {
                if (agentId != User.Current().AgentID) //the creator shouldn't be notified that he's edited the event
                {
                    Database.ExecuteNonQuery("INSERT htblscheduleinfo (agentid, infotype, scheduleid, userid) VALUES (@p1,@p2,@p3,@p4)",  Database.NewDBParameter("@p1", agentId),
                                                   Database.NewDBParameter("@p2", 5),
                                                   Database.NewDBParameter("@p3", scheduleId),
                                                   Database.NewDBParameter("@p4", User.Current().UserID));
                }
            }

            if (table.Rows.Count != 0)
            {

                // A DBNull or "0" ticket id skips the history entirely.
                if (table.Rows[0]["ticketid"] != DBNull.Value && table.Rows[0]["ticketid"].ToString() != "0")
                {
                    var hisID = 0;

                    var ticketsql = "SELECT TOP 1 htblticket.ticketid, htblticket.ticketstateid, htblticket.tickettypeid, htblticket.priority, htblticketteam.teamid, htblticket.agentid, \r\n                                                htblticket.fromuserid FROM htblticket JOIN htblticketteam ON htblticketteam.ticketid = htblticket.ticketid WHERE htblticket.ticketid = @p1";


                    // Rows[0] of the ticket query throws when the ticket has no team row.
                    var CheckTable = Database.ExecuteDataset(ticketsql, Database.NewDBParameter("@p1", table.Rows[0]["ticketid"]));

                    var historySql = "INSERT htblhistory (userid, ticketid, typeid, ticketstateid, tickettypeid, priority, teamid, agentid, userid2, action, status, scheduleid) VALUES (@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,1,@p11)";
                    Database.ExecuteInsert(historySql, out hisID,
                                  Database.NewDBParameter("@p1", User.Current().UserID),
                                  Database.NewDBParameter("@p2", table.Rows[0]["ticketid"]),
                                  Database.NewDBParameter("@p3", 15),
                                  Database.NewDBParameter("@p4", CheckTable.Rows[0]["ticketstateid"]),
                                  Database.NewDBParameter("@p5", CheckTable.Rows[0]["tickettypeid"]),
                                  Database.NewDBParameter("@p6", CheckTable.Rows[0]["priority"]),
                                  Database.NewDBParameter("@p7", CheckTable.Rows[0]["teamid"]),
                                  Database.NewDBParameter("@p8", User.Current().AgentID),
                                  Database.NewDBParameter("@p9", CheckTable.Rows[0]["fromuserid"]),
                                  Database.NewDBParameter("@p10", table.Rows[0]["title"]),
                                  Database.NewDBParameter("@p11", scheduleId)
                                 );

                    var sql = "UPDATE htblticket SET updated = GETDATE(), histid = @p1 WHERE ticketid = @tid";
                    Database.ExecuteNonQuery(sql, Database.NewDBParameter("@tid", table.Rows[0]["ticketid"]),
                                            Database.NewDBParameter("@p1", hisID));
                }
            }

            EventController.DeleteEvent(scheduleId);
        }

        /// <summary>
        /// Removes the repeat row so the event stays a single event, and clears IsRepeating on the
        /// cached event under the events lock; when the cache has no such event, only the database
        /// is changed.
        /// </summary>
        static void DeleteRepeat(Int32 scheduleId)
        {
            Database.ExecuteNonQuery("DELETE FROM htblschedulerepeat WHERE scheduleid = @p1", Database.NewDBParameter("@p1", scheduleId));
            Event e = EventController.GetCachedEvent(scheduleId);
            if (e != null)
                lock (CacheController.GetFromCache(CacheItem.Events_lock))
                    e.IsRepeating = false;
        }

        /// <summary>
        /// Copies an event to a new row shifted by the dragged days and minutes, with the current
        /// agent as creator. It copies the agent and team rows with their edit flags, records
        /// infotype 1, writes ticket history and adds the copy to the cache as a single event,
        /// whatever the source's repeat settings.
        /// </summary>
        static void DragCopy()
        {
            var request = HttpContext.Current;
            var scheduleId = Int32.Parse(request.Request["id"]);
            var days = Int32.Parse(request.Request["days"]);
            var minutes = Int32.Parse(request.Request["minutes"]);
            var allDay = Int32.Parse(request.Request["allday"]) == 1;
            var ticketAction = 0;

            // Rows[0] throws when the source id has no row; no part of the copy is written in that
            // case.
            var table =
                Database.ExecuteDataset("SELECT * FROM htblschedule WHERE scheduleid=@p1",
                                   Database.NewDBParameter("@p1", scheduleId)).Rows[0];
            
            DateTime start =
                    ((DateTime) table["date"]).AddDays(days);
                start = start.AddMinutes(minutes);

                var end = ((DateTime) table["enddate"]).AddDays(days);
                end = end.AddMinutes(minutes);

                try
                {
                    ticketAction = Int32.Parse(table["ticketid"].ToString());
                }
                catch
                {
                }

                // Title, description, type, public flag and reminder come from the source row,
                // while the all-day flag comes from the request.
                var insertSql = "INSERT htblschedule (createdby, ticketid, date, enddate, title, description, typeid, allday, [public], reminder) VALUES (@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p10,@p11)";
                
                int newScheduleId;
                Database.ExecuteInsert(insertSql, out newScheduleId, Database.NewDBParameter("@p1", User.Current().AgentID),
                    Database.NewDBParameter("@p2", ticketAction), Database.NewDBParameter("@p3", start), Database.NewDBParameter("@p4", end),
                    Database.NewDBParameter("@p5", table["title"]), Database.NewDBParameter("@p6", table["description"]),
                    Database.NewDBParameter("@p7", table["typeid"]), Database.NewDBParameter("@p8", allDay), Database.NewDBParameter("@p10", table["public"]),
                    Database.NewDBParameter("@p11", table["reminder"]));
                var agentIdsTable = Database.ExecuteDataset(
                    "SELECT * FROM htblscheduleagents WHERE htblscheduleagents.scheduleid = @p1", Database.NewDBParameter("@p1", scheduleId));

                var agents = AgentController.GetClonedCachedAgents();

                var agentsList = new Dictionary<Int32, EventAgent>();
            
                foreach (DataRow agentRow in agentIdsTable.Rows)
                {
                    var insertAgentSql = "INSERT INTO htblscheduleagents (scheduleid, agentid, nextreminder, editAllowed) VALUES (@scheduleid, @agentid, @nextreminder, @editAllowed)";

                    int insertedAgentRowId;
                    // Each copied agent's next reminder is the new start, and its edit flag is
                    // taken from the source row.
                    Database.ExecuteInsert(insertAgentSql, out insertedAgentRowId, Database.NewDBParameter("@scheduleid", newScheduleId),Database.NewDBParameter("@agentid", agentRow["AgentID"]), Database.NewDBParameter("@nextreminder", start), Database.NewDBParameter("@editAllowed", agentRow["editAllowed"]));

                    var agentId = (Int32) agentRow["AgentID"];
                    var agent = agents[agentId];
                    var eventAgent = new EventAgent(agent, Utils.FixDbNull<bool>(agentRow["editAllowed"]));
                    agentsList.Add(agentId, eventAgent);
                }


                var infoSQL =
                    "INSERT htblscheduleinfo (infotype, scheduleid, userid) VALUES (@p2,@p3,@p4)";
                Database.ExecuteNonQuery(infoSQL, Database.NewDBParameter("@p2", 1), Database.NewDBParameter("@p3", newScheduleId), Database.NewDBParameter("@p4", User.Current().UserID));

                var teamIdsSql = "SELECT * FROM htblscheduleteams WHERE htblscheduleteams.scheduleid = @p1";
                var teamIdsTable = Database.ExecuteDataset(teamIdsSql, Database.NewDBParameter("@p1", scheduleId));
                foreach (DataRow teamRow in teamIdsTable.Rows)
                {                    
                    var insertTeamSql = "INSERT INTO htblscheduleteams (scheduleid, TeamID, EditAllowed) VALUES (@scheduleid, @teamid, @editAllowed)";
                    Database.ExecuteNonQuery(insertTeamSql, Database.NewDBParameter("@scheduleid", newScheduleId), Database.NewDBParameter("@teamid", teamRow["TeamID"]), Database.NewDBParameter("@editAllowed", teamRow["EditAllowed"]));
                }

                var teams = TeamController.GetClonedCachedTeams();
                var teamsToAdd = new Dictionary<Int32, EventTeam>();

                // Team rows are read twice, once for the database copy and once to build the
                // cached EventTeam entries; an id missing from the cached teams fails the lookup.
                foreach (DataRow teamRow in teamIdsTable.Rows)
                {
                    var teamId = (Int32)teamRow["teamid"];
                    var team = teams[teamId];
                    var eventTeam = new EventTeam(team, Utils.FixDbNull<bool>(teamRow["editAllowed"]));
                    teamsToAdd.Add(teamId, eventTeam);
                }

                if (ticketAction != 0)
                {
                    var ticketActions = "SELECT TOP 1 htblticket.ticketid, htblticket.ticketstateid, htblticket.tickettypeid, htblticket.priority, htblticketteam.teamid, htblticket.agentid, \r\n                                                htblticket.fromuserid FROM htblticket JOIN htblticketteam ON htblticketteam.ticketid = htblticket.ticketid WHERE htblticket.ticketid = @p1";
                    DataTable ticketActionsTable = Database.ExecuteDataset(ticketActions, Database.NewDBParameter("@p1", ticketAction));

                    if (ticketActionsTable.Rows.Count > 0)
                    {
                        var hisID = 0;

                        var historySql = "INSERT htblhistory (userid, ticketid, typeid, ticketstateid, tickettypeid, priority, teamid, agentid, userid2, scheduleid, status) VALUES (@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,1)";
                        Database.ExecuteInsert(historySql, out hisID,
                                          Database.NewDBParameter("@p1", User.Current().UserID),
                                          Database.NewDBParameter("@p2", ticketAction),
                                          Database.NewDBParameter("@p3", 8),
                                          Database.NewDBParameter("@p4", ticketActionsTable.Rows[0]["ticketstateid"]),
                                          Database.NewDBParameter("@p5", ticketActionsTable.Rows[0]["tickettypeid"]),
                                          Database.NewDBParameter("@p6", ticketActionsTable.Rows[0]["priority"]),
                                          Database.NewDBParameter("@p7", ticketActionsTable.Rows[0]["teamid"]),
                                          Database.NewDBParameter("@p8", User.Current().AgentID),
                                          Database.NewDBParameter("@p9", ticketActionsTable.Rows[0]["fromuserid"]),
                                          Database.NewDBParameter("@p10", newScheduleId)
                                          );

                        var sql = "UPDATE htblticket SET updated = GETDATE(), histid = @p1 WHERE ticketid = @tid";
                        Database.ExecuteNonQuery(sql, Database.NewDBParameter("@tid", ticketAction),
                                                Database.NewDBParameter("@p1", hisID));

                    }
                }

                // The copy is written straight into the cached event dictionary under its new id.
                var events = (Dictionary<Int32, Event>) CacheController.GetFromCache(CacheItem.Event);

                var sCreator = agents[User.Current().AgentID];

                var type = EventTypeController.GetClonedCachedEventTypes()[(Int32) table["typeid"]];

                // The repeat flag is false here, so the copy never carries the source's repeat
                // settings.
                Event newEvent = new Event(newScheduleId, Utils.FixDbNull<String>(table["title"]), start, end,
                    Utils.FixDbNull<String>(table["description"]), allDay, ticketAction, "subject", type,
                    Utils.FixDbNull<Boolean>(table["public"]), false, agentsList, teamsToAdd, sCreator,
                    Utils.FixDbNull<Int32>(table["reminder"]), false);
                    events[newScheduleId] = newEvent;
                
                request.Response.Write(General.EndOfDay(end) < DateTime.Now ? "0" : "1");
        }

        /// <summary>
        /// Returns one JSON row for the event in the request id: id, status, title, description,
        /// ticket id, ticket subject, all-day flag, start, end and the agent names. A missing event
        /// makes Rows[0] throw, and the reply then carries the error message.
        /// </summary>
        static void GetEventInfo()
        {
            var page = (System.Web.UI.Page)HttpContext.Current.Handler;
            var request = HttpContext.Current;
            var jso = new JsReturnObject();
            try
            {
                // The left outer join keeps events without a ticket, and their subject is then
                // empty.
                var eventsql =
                    "SELECT htblschedule.*, htblticket.subject FROM htblschedule LEFT OUTER JOIN htblticket ON htblticket.ticketid = htblschedule.ticketid WHERE htblschedule.scheduleid = @p1";
                var table = Database.ExecuteDataset(eventsql, Database.NewDBParameter("@p1", request.Request["id"])).Rows[0];


                var agentNameSql = "SELECT htblscheduleagents.agentid, htblusers.name FROM htblscheduleagents \r\n                                                            INNER JOIN htblagents ON htblagents.agentid = htblscheduleagents.agentid\r\n                                                            INNER JOIN htblusers on htblusers.userid = htblagents.userid\r\n                                                            WHERE htblscheduleagents.scheduleid = @scheduleid";
                var agentNameTable = Database.ExecuteDataset(agentNameSql, Database.NewDBParameter("@scheduleid", request.Request["id"]));
                // Only the agent names are JavaScript-string encoded; the other fields are passed
                // as their plain ToString text.
                jso.AddedRows.Add(new[]
                {
                    table["scheduleid"].ToString(), table["status"].ToString(),
                    table["title"].ToString(), table["description"].ToString(),
                    table["ticketid"].ToString(), table["subject"].ToString(),
                    table["allday"].ToString(), table["date"].ToString(),
                    table["enddate"].ToString(),
                    System.Web.HttpUtility.JavaScriptStringEncode(
                        string.Join(", ", agentNameTable.AsEnumerable().Select(GetUserName).ToList()))
                }
                    );
            }
            catch (Exception ex)
            {
                if ( ex.GetType() != typeof(CustomException))
                {
                    ErrorLogging.LogToFile(ex, "");
                }
                jso.Error = true;
                jso.Emsg = ex.Message;
            }

            page.Response.Write(jso.GetJson());
        }

        private static void ChangeEventTypeFilter() {
            var request = HttpContext.Current;
            // The raw "ids" text is passed on unparsed, and its format is left to
            // CalendarController.
            var type = request.Request["ids"];

            CalendarController.ChangeEventTypeFilter(User.Current().UserID, type);
        }
        
        private static void ChangeAgentFilter() {
            var request = HttpContext.Current;
            var agent = request.Request["ids"];

            CalendarController.ChangeAgentFilter(User.Current().UserID, agent);
        }

        private static void ChangeTeamFilter() {
            var request = HttpContext.Current;
            var team = request.Request["ids"];

            CalendarController.ChangeTeamFilter(User.Current().UserID, team);
        }

        private static void ChangeMyEventsFilter() {
            var request = HttpContext.Current;
            // Boolean.Parse accepts "true" or "false" in any case; a missing or other value
            // throws.
            var rq = Boolean.Parse(request.Request["MyEventsOnly"]);

            CalendarController.ChangeMyEventsFilter(User.Current().UserID, rq);
        }

        static void MakeMeCreator()
        {
            var request = HttpContext.Current;
            // A missing or non-numeric eventid throws before the creator is changed.
            var evId = Int32.Parse(request.Request["eventid"]);

            EventController.SetCreator(evId, User.Current().AgentID);
        }
    }
}
