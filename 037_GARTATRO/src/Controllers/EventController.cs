using GARTATRO.Enums;
using GARTATRO.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace GARTATRO.Controllers
{
    public static class EventController
    {
        /// <summary>
        /// Retreives calendar events with their agents, teams and repeat rule from database: all, or the one with the given id
        /// </summary>
        internal static Dictionary<int, Event> Load(int? id = null)
        {
            string where = id == null ? "" : " WHERE scheduleid = @id";
            DataTable rows = Database.ExecuteDataset(@"SELECT htblschedule.scheduleid, htblschedule.title, htblschedule.description, htblschedule.[date], htblschedule.enddate, htblschedule.typeid,
                htblschedule.allday, htblschedule.createdby, htblschedule.ticketid, htblschedule.reminder, htblschedule.[public], htblschedule.deleted, htblticket.subject,
                htblschedulerepeat.repeattype, htblschedulerepeat.amount, htblschedulerepeat.dayofmonth, htblschedulerepeat.[day], htblschedulerepeat.ends, htblschedulerepeat.occurrences,
                htblschedulerepeat.weekdays, htblschedulerepeat.enddate AS repeatenddate
                FROM htblschedule LEFT JOIN htblschedulerepeat ON htblschedulerepeat.scheduleid = htblschedule.scheduleid LEFT JOIN htblticket ON htblticket.ticketid = htblschedule.ticketid" + (id == null ? "" : " WHERE htblschedule.scheduleid = @id"),
                true, Database.NewDBParameter("@id", id ?? 0));
            DataTable agentRows = Database.ExecuteDataset("SELECT scheduleid, agentid, editAllowed FROM htblscheduleagents" + where, true, Database.NewDBParameter("@id", id ?? 0));
            DataTable teamRows = Database.ExecuteDataset("SELECT scheduleid, teamid, editAllowed FROM htblscheduleteams" + where, true, Database.NewDBParameter("@id", id ?? 0));
            Dictionary<int, Agent> agents = AgentController.GetCachedAgents();
            Dictionary<int, Team> teams = CacheController.GetCached<Team>(CacheItem.Team);
            Dictionary<int, EventType> types = EventTypeController.GetCachedEventTypes();

            Dictionary<int, Event> events = new Dictionary<int, Event>();
            foreach (DataRow row in rows.Rows)
            {
                int eventId = Utils.FixDbNull<int>(row["scheduleid"]);
                Dictionary<int, EventAgent> eventAgents = new Dictionary<int, EventAgent>();
                foreach (DataRow a in agentRows.AsEnumerable().Where(a => Utils.FixDbNull<int>(a["scheduleid"]) == eventId && agents.ContainsKey(Utils.FixDbNull<int>(a["agentid"]))))
                    eventAgents[Utils.FixDbNull<int>(a["agentid"])] = new EventAgent(agents[Utils.FixDbNull<int>(a["agentid"])], Utils.FixDbNull<bool>(a["editAllowed"]));
                Dictionary<int, EventTeam> eventTeams = new Dictionary<int, EventTeam>();
                foreach (DataRow t in teamRows.AsEnumerable().Where(t => Utils.FixDbNull<int>(t["scheduleid"]) == eventId && teams.ContainsKey(Utils.FixDbNull<int>(t["teamid"]))))
                    eventTeams[Utils.FixDbNull<int>(t["teamid"])] = new EventTeam(teams[Utils.FixDbNull<int>(t["teamid"])], Utils.FixDbNull<bool>(t["editAllowed"]));
                Agent creator;
                agents.TryGetValue(Utils.FixDbNull<int>(row["createdby"]), out creator);
                EventType type;
                types.TryGetValue(Utils.FixDbNull<int>(row["typeid"]), out type);
                string title = Utils.FixDbNull<string>(row["title"]) ?? "";
                string description = Utils.FixDbNull<string>(row["description"]) ?? "";
                DateTime start = Utils.FixDbNull<DateTime>(row["date"]);
                DateTime end = Utils.FixDbNull<DateTime>(row["enddate"]);
                bool allDay = Utils.FixDbNull<bool>(row["allday"]);
                int ticketId = Utils.FixDbNull<int>(row["ticketid"]);
                string subject = Utils.FixDbNull<string>(row["subject"]) ?? "";
                bool isPublic = Utils.FixDbNull<bool>(row["public"]);
                int reminder = row["reminder"] == DBNull.Value ? -1 : Utils.FixDbNull<int>(row["reminder"]);
                bool deleted = Utils.FixDbNull<bool>(row["deleted"]);

                Event ev;
                if (row["repeattype"] == DBNull.Value)
                {
                    ev = new Event(eventId, title, start, end, description, allDay, ticketId, subject, type, isPublic, false, eventAgents, eventTeams, creator, reminder, deleted);
                }
                else
                {
                    // [day] holds the day of the month, or the week number followed by the weekday (1 Monday to 7 Sunday).
                    bool byDayOfMonth = Utils.FixDbNull<bool>(row["dayofmonth"]);
                    string day = Utils.FixDbNull<string>(row["day"]) ?? "";
                    int dayOfMonth = 1, weekNumber = 1, weekday = 1;
                    if (byDayOfMonth)
                        int.TryParse(day, out dayOfMonth);
                    else if (day.Length >= 2)
                    {
                        int.TryParse(day.Substring(0, day.Length - 1), out weekNumber);
                        int.TryParse(day.Substring(day.Length - 1), out weekday);
                    }
                    // weekdays is a string of seven 0/1 flags, Monday first.
                    string weekdays = Utils.FixDbNull<string>(row["weekdays"]) ?? "";
                    List<DayOfWeek> weekDays = Enumerable.Range(0, Math.Min(7, weekdays.Length)).Where(i => weekdays[i] == '1').Select(i => (DayOfWeek)((i + 1) % 7)).ToList();
                    ev = new Event(eventId, title, start, end, description, allDay, ticketId, subject, type, isPublic, true, eventAgents, eventTeams, creator,
                        (Period)Utils.FixDbNull<int>(row["repeattype"]), Utils.FixDbNull<int>(row["occurrences"]), Utils.FixDbNull<int>(row["ends"]), Utils.FixDbNull<DateTime>(row["repeatenddate"]),
                        Math.Max(1, Utils.FixDbNull<int>(row["amount"])), weekDays, byDayOfMonth, dayOfMonth, weekNumber, (DayOfWeek)(weekday % 7), reminder, deleted);
                }
                events[eventId] = ev;
            }
            return events;
        }

        /// <summary>
        /// Gets all cached events - the shared objects; change them only under Events_lock
        /// </summary>
        public static Dictionary<int, Event> GetCachedEvents()
        {
            return CacheController.GetCached<Event>(CacheItem.Event);
        }

        /// <summary>
        /// Gets copies of all cached events - Call this if you want to read the values
        /// </summary>
        public static Dictionary<int, Event> GetClonedCachedEvents()
        {
            return CacheController.GetCloned<Event>(CacheItem.Event, e => e.Clone());
        }

        /// <summary>
        /// Gets a cached event - the shared object; null when unknown
        /// </summary>
        public static Event GetCachedEvent(int eventId)
        {
            Event ev;
            return GetCachedEvents().TryGetValue(eventId, out ev) ? ev : null;
        }

        /// <summary>
        /// All event types sorted by id
        /// </summary>
        public static SortedList<int, EventType> GetEventTypes()
        {
            return new SortedList<int, EventType>(EventTypeController.GetClonedCachedEventTypes());
        }

        /// <summary>
        /// The event with the given id as the calendar page opens it; null when unknown or deleted
        /// </summary>
        public static CalendarEvent GetEvent(int eventId)
        {
            Event ev = GetCachedEvent(eventId);
            return ev == null || ev.Deleted ? null : new CalendarEvent(ev);
        }

        /// <summary>
        /// The current user's reminder of the event with the given id (the reid of the reminder
        /// links); null when the user has none
        /// </summary>
        public static EventReminder GetReminder(int eventId)
        {
            WebUser user = User.Current();
            lock (user.Cache_lock)
            {
                return user.Cache.EventReminders.FirstOrDefault(r => r.Event.EventID == eventId);
            }
        }

        /// <summary>
        /// Marks an event deleted, in the database and in cache
        /// </summary>
        public static void DeleteEvent(int eventId)
        {
            Database.ExecuteNonQuery("UPDATE htblschedule SET deleted = 1 WHERE scheduleid = @scheduleid", Database.NewDBParameter("@scheduleid", eventId));
            Event ev = GetCachedEvent(eventId);
            if (ev != null)
                lock (CacheController.GetFromCache(CacheItem.Events_lock))
                    ev.Deleted = true;
        }

        /// <summary>
        /// Makes an agent the creator of an event, in the database and in cache
        /// </summary>
        public static void SetCreator(int eventId, int agentId)
        {
            Database.ExecuteNonQuery("UPDATE htblschedule SET createdby = @agentid WHERE scheduleid = @scheduleid", Database.NewDBParameter("@agentid", agentId), Database.NewDBParameter("@scheduleid", eventId));
            Event ev = GetCachedEvent(eventId);
            if (ev != null)
                lock (CacheController.GetFromCache(CacheItem.Events_lock))
                    ev.Creator = AgentController.GetCachedAgent(agentId);
        }

        public static bool IsEventVisible(int eventId)
        {
            Event ev = GetCachedEvent(eventId);
            return ev != null && IsEventVisible(ev);
        }

        /// <summary>
        /// Whether the current user sees an event: public events are seen by all; others by their
        /// creator, their agents, the members of their teams and the team leaders of their agents
        /// </summary>
        public static bool IsEventVisible(Event ev)
        {
            WebUser user = User.Current();
            return ev.IsPublic || IsParticipant(ev, user.AgentID, false) || IsTeamleadOfParticipant(ev, user.AgentID);
        }

        public static bool IsEventEditable(int eventId)
        {
            Event ev = GetCachedEvent(eventId);
            return ev != null && IsEventEditable(ev);
        }

        /// <summary>
        /// Whether the current user may change an event: he needs the permission to alter events and
        /// must be its creator, one of its agents or team members allowed to edit, or a team leader of its agents
        /// </summary>
        public static bool IsEventEditable(Event ev)
        {
            WebUser user = User.Current();
            return user.IsInRole(Permission.AlterEvents) && (IsParticipant(ev, user.AgentID, true) || IsTeamleadOfParticipant(ev, user.AgentID));
        }

        /// <summary>
        /// Whether the current agent leads a team that one of the event's agents belongs to, or one of its teams
        /// </summary>
        public static bool IsTeamleadOfParticipant(int eventId)
        {
            Event ev = GetCachedEvent(eventId);
            return ev != null && IsTeamleadOfParticipant(ev, User.Current().AgentID);
        }

        private static bool IsTeamleadOfParticipant(Event ev, int agentId)
        {
            Func<Team, bool> leads = t => t.Members != null && t.Members.ContainsKey(agentId) && t.Members[agentId] == Webroles.TeamLeader;
            return agentId != 0 && (ev.Agents.Values.Any(a => a.Agent.Teams != null && a.Agent.Teams.Values.Any(leads)) || ev.Teams.Values.Any(t => leads(t.Team)));
        }

        // The creator, an agent of the event or a member of one of its teams; with edit only those allowed to edit.
        private static bool IsParticipant(Event ev, int agentId, bool edit)
        {
            if (agentId == 0)
                return false;
            if (ev.Creator != null && ev.Creator.AgentID == agentId)
                return true;
            if (ev.Agents.ContainsKey(agentId) && (!edit || ev.Agents[agentId].CanEditEvent))
                return true;
            return ev.Teams.Values.Any(t => t.Team.Members.ContainsKey(agentId) && (!edit || t.CanEditEvent));
        }

        /// <summary>
        /// The event as a JSON object for the calendar
        /// </summary>
        public static string GetEventTemplate(Event ev, bool editable)
        {
            return JsonConvert.SerializeObject(new
            {
                id = ev.EventID,
                title = ev.Title,
                description = ev.Description,
                start = ev.Start.ToString("yyyy-MM-ddTHH:mm:ss"),
                end = ev.End.ToString("yyyy-MM-ddTHH:mm:ss"),
                allDay = ev.IsAllDay,
                color = ev.EventType == null ? "" : ev.EventType.Color,
                typeid = ev.EventType == null ? 0 : ev.EventType.EventTypeID,
                ticketid = ev.TicketID,
                recurring = ev.IsRepeating,
                recurringId = ev.IsRepeating ? ev.EventID.ToString() : "",
                isPublic = ev.IsPublic,
                editable = editable
            });
        }

        /// <summary>
        /// The first day of the current user's week that holds the date, at the date's time (Monday
        /// while the session has no user yet, as during sign-in)
        /// </summary>
        public static DateTime FirstDayOfWeek(DateTime date)
        {
            WebUser user = System.Web.HttpContext.Current?.Session?["Webuser"] as WebUser;
            DayOfWeek first = (DayOfWeek)((user == null ? 1 : user.Firstdayofweek) % 7);
            return date.AddDays(-(((int)date.DayOfWeek - (int)first + 7) % 7));
        }

        /// <summary>
        /// The nr-th given weekday from the date on (nr 5: the last one of the date's month)
        /// </summary>
        public static DateTime WeekdayNumber(DateTime dt, int nr, DayOfWeek dw)
        {
            return WS.CalendarActions.WeekdayNumber(dt, nr, dw);
        }

        /// <summary>
        /// The occurrences of a daily repeating event that overlap the period, as copies with their own dates
        /// </summary>
        public static List<Event> DailyEventsCalc(DateTime start, DateTime end, Event ev)
        {
            return OccurrencesIn(start, end, ev, Period.Daily, false);
        }

        public static List<Event> WeeklyEventsCalc(DateTime start, DateTime end, Event ev)
        {
            return OccurrencesIn(start, end, ev, Period.Weekly, false);
        }

        /// <summary>
        /// Monthly on a day of the month
        /// </summary>
        public static List<Event> MonthlyDrCalc(DateTime start, DateTime end, Event ev)
        {
            return OccurrencesIn(start, end, ev, Period.Monthly, true);
        }

        /// <summary>
        /// Monthly on a weekday of a week of the month (for instance the third monday)
        /// </summary>
        public static List<Event> MonthlyNdrCalc(DateTime start, DateTime end, Event ev)
        {
            return OccurrencesIn(start, end, ev, Period.Monthly, false);
        }

        public static List<Event> YearlyEventsCalc(DateTime start, DateTime end, Event ev)
        {
            return OccurrencesIn(start, end, ev, Period.Yearly, false);
        }

        public static DateTime? GetLatestOccurenceDaily(Event ev, DateTime? before)
        {
            return Latest(ev, Period.Daily, false, before);
        }

        public static DateTime? GetLatestOccurenceWeekly(Event ev, DateTime? before)
        {
            return Latest(ev, Period.Weekly, false, before);
        }

        public static DateTime? GetLatestOccurenceMonthly(Event ev, DateTime? before)
        {
            return Latest(ev, Period.Monthly, true, before);
        }

        public static DateTime? GetLatestOccurenceMonthlyByWeekday(Event ev, DateTime? before)
        {
            return Latest(ev, Period.Monthly, false, before);
        }

        public static DateTime? GetLatestOccurenceYearly(Event ev, DateTime? before)
        {
            return Latest(ev, Period.Yearly, false, before);
        }

        /// <summary>
        /// The start of the event's next occurrence after the given moment (from now when null); null when there is none
        /// </summary>
        public static DateTime? GetNextReminder(Event ev, DateTime? after)
        {
            DateTime from = after ?? DateTime.Now;
            foreach (DateTime occurrence in Occurrences(ev, ev.RepeatType, ev.ByDayOfMonth))
            {
                if (after == null ? occurrence >= from : occurrence > from)
                    return occurrence;
            }
            return null;
        }

        /// <summary>
        /// The start of the event's next occurrence from the given moment (from now when null)
        /// </summary>
        public static DateTime? GetNextReminderDate(Event ev, DateTime? from)
        {
            return GetNextReminder(ev, from == null ? (DateTime?)null : from.Value.AddTicks(-1));
        }

        /// <summary>
        /// The start of the event's latest occurrence that has begun; null when none has
        /// </summary>
        public static DateTime? GetLastDismissReminderDate(Event ev)
        {
            return Latest(ev, ev.RepeatType, ev.ByDayOfMonth, null);
        }

        // The latest occurrence that starts at or before the moment (now when null).
        private static DateTime? Latest(Event ev, Period type, bool byDayOfMonth, DateTime? before)
        {
            DateTime until = before ?? DateTime.Now;
            DateTime? latest = null;
            foreach (DateTime occurrence in Occurrences(ev, type, byDayOfMonth))
            {
                if (occurrence > until)
                    break;
                latest = occurrence;
            }
            return latest;
        }

        // Copies of the event for each occurrence that overlaps the period.
        private static List<Event> OccurrencesIn(DateTime start, DateTime end, Event ev, Period type, bool byDayOfMonth)
        {
            List<Event> events = new List<Event>();
            TimeSpan length = ev.End - ev.Start;
            foreach (DateTime occurrence in Occurrences(ev, type, byDayOfMonth))
            {
                if (occurrence >= end)
                    break;
                if (occurrence + length > start)
                {
                    Event copy = ev.Clone();
                    copy.Start = occurrence;
                    copy.End = occurrence + length;
                    events.Add(copy);
                }
            }
            return events;
        }

        /// <summary>
        /// The starts of a repeating event's occurrences in order, by the given rule, from its start
        /// until its end: after Occurences times (end type 2), after RepeatEndDate (end type 3) or never.
        /// A single event occurs once.
        /// </summary>
        private static IEnumerable<DateTime> Occurrences(Event ev, Period type, bool byDayOfMonth)
        {
            if (!ev.IsRepeating)
            {
                yield return ev.Start;
                yield break;
            }
            int amount = Math.Max(1, ev.Amount);
            int count = 0;
            // Bounded so an event that never ends still stops (far beyond any calendar view).
            for (int period = 0; period < 10000; period++)
            {
                foreach (DateTime occurrence in InPeriod(ev, type, byDayOfMonth, period * amount))
                {
                    if (occurrence < ev.Start)
                        continue;
                    if (ev.EndType == 3 && occurrence > ev.RepeatEndDate)
                        yield break;
                    if (ev.EndType == 2 && count >= ev.Occurences)
                        yield break;
                    count++;
                    yield return occurrence;
                }
            }
        }

        // The occurrences in the period that lies the given number of days, weeks, months or years after the event's start.
        private static IEnumerable<DateTime> InPeriod(Event ev, Period type, bool byDayOfMonth, int offset)
        {
            DateTime start = ev.Start;
            switch (type)
            {
                case Period.Weekly:
                    DateTime week = FirstDayOfWeek(start).AddDays(offset * 7);
                    for (int i = 0; i < 7; i++)
                    {
                        DateTime day = week.AddDays(i);
                        if (ev.WeekDays == null || ev.WeekDays.Count == 0 || ev.WeekDays.Contains(day.DayOfWeek))
                            yield return day;
                    }
                    break;
                case Period.Monthly:
                    DateTime month = new DateTime(start.Year, start.Month, 1, start.Hour, start.Minute, start.Second).AddMonths(offset);
                    if (byDayOfMonth)
                        yield return month.AddDays(Math.Min(Math.Max(ev.DayOfMonth, 1), DateTime.DaysInMonth(month.Year, month.Month)) - 1);
                    else
                        yield return WeekdayNumber(month, ev.WeekNumber, ev.Weekday);
                    break;
                case Period.Yearly:
                    yield return start.AddYears(offset);
                    break;
                default:
                    yield return start.AddDays(offset);
                    break;
            }
        }
    }
}
