/*
 * Holds one web user's helpdesk state (notifications, unassigned tickets, filter-tab ticket
 * counts, event reminders and mail-server states) and turns it into JSON with GetJson.
 * RefreshCache is the entry point. For agents it reloads notifications and unassigned tickets on
 * every call, filter-tab counts at most every ten minutes unless skipped, and reminders only with
 * calendar permission, each under the user's Cache_lock. It then stores the mail-server states.
 * Each collection has its own lock object guarding both the collection and its count. The Remove
 * methods let callers drop single entries between refreshes.
 */
using System;
using System.Web;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Newtonsoft.Json;
using GARTATRO.Controllers;
using System.Data.SqlTypes;
using GARTATRO.Models;
using GARTATRO.Enums;

namespace GARTATRO.WS.Exclude
{
    public class JsHelpdeskCache
    {
        /// <summary>
        /// Guards the swap of Mailservers in SetMailservers.
        /// </summary>
        private object Mailservers_lock;
        public object NotificationLock = new object();
        /// <summary>
        /// Passed with the user to NotificationLoader.GetNotificationsServer on each load and set
        /// to the current time afterwards. It starts at the SQL Server minimum date, which, unlike
        /// DateTime.MinValue, lies inside the range SQL Server's datetime accepts.
        /// </summary>
        public DateTime LastNotificationUpdate = (DateTime)System.Data.SqlTypes.SqlDateTime.MinValue;

        public object UnassignedLock = new object();

        public List<EventReminder> EventReminders;

        public object EventLock = new object();
        /// <summary>
        /// MinValue means tab counts were never computed for this cache, so the first RefreshCache
        /// call recomputes them.
        /// </summary>
        public DateTime LastTabsRefresh = System.DateTime.MinValue;

        /// <summary>
        /// Copied from the user in RefreshCache and used by SetMailservers to format timestamps.
        /// While empty, DateTime.ToString("") uses the default general format.
        /// </summary>
        public string DateFormatTime = "";
        /// <summary>
        /// Starts with empty collections and zero counts, and lastupdate at a fixed early date, so
        /// a cache serialized before any refresh is still complete.
        /// </summary>
        public JsHelpdeskCache()
        {
            Notifications = new Dictionary<int, Notification>();
            NotificationCount = 0;
            Unassigned = new Dictionary<int, UnassignedNotification>();
            Mailservers = new List<string[]>();
            lastupdate = new DateTime(1910, 1, 1);
            Filtertabs = new Dictionary<string, int>();
            UnassignedCount = 0;
            EventReminders = new List<EventReminder>();
            EventCount = 0;
            ScanServers = new List<string[]>();
            BuildingIndex = false;
            Mailservers_lock = new object();
        }

        /// <summary>
        /// Each row has seven strings: the first six are copied as received, and the seventh is a
        /// formatted timestamp or empty (see SetMailservers).
        /// </summary>
        public List<string[]> Mailservers { get; set; }

        public Dictionary<int, Notification> Notifications { get; set; }
        public int NotificationCount { get; set; }

        public Dictionary<int, UnassignedNotification> Unassigned { get; set; }
        public int UnassignedCount { get; set; }

        /// <summary>
        /// Maps a tab id, written as a string, to its ticket count.
        /// </summary>
        public Dictionary<string, int> Filtertabs { get; set; }
        public DateTime lastupdate { get; set; }

        public int EventCount { get; set; }

        public List<string[]> ScanServers { get; set; }

        public bool BuildingIndex { get; set; }

        /// <summary>
        /// Returns this so callers can serialize the result directly. Any exception is logged and
        /// swallowed, and the remaining steps are skipped. For example, if RefreshNotifications
        /// throws, unassigned tickets, tabs, reminders, lastupdate and the mail servers all keep
        /// their old values.
        /// </summary>
        public JsHelpdeskCache RefreshCache(WebUser user, string sessionID, bool skipTabs = false)
        {
            try
            {
                if (user.IsAgent())
                {
                    // Each step takes Cache_lock in its own block, so the lock is released between
                    // steps and other requests for this user can run in between.
                    lock (user.Cache_lock)
                    {
                        RefreshNotifications(user);
                    }
                    lock (user.Cache_lock)
                    {
                        RefreshUnassignedTickets(user);
                    }

                    if (!skipTabs)
                    {
                        // For example, after a tab refresh at 09:00, the next recompute happens on
                        // the first call after 09:10.
                        if (LastTabsRefresh == System.DateTime.MinValue || System.DateTime.Now > LastTabsRefresh.AddMinutes(10))
                        {
                            lock (user.Cache_lock)
                            {
                                RefreshTabs(user, sessionID);
                                LastTabsRefresh = System.DateTime.Now;
                            }
                        }
                    }
                    if (user.IsInRole(Permission.AccessCalendar))
                    {
                        lock (user.Cache_lock)
                        {
                            RefreshReminders(user);
                        }
                    }
                }
                // Set for non-agents too, who only get the mail-server part of the refresh.
                lastupdate = System.DateTime.Now;
                DateFormatTime = user.DateFormatTime;
                // The mail accounts' states, as the scanning server last tested them
                HelpdeskActions.RefreshEmailAccounts();
                // The application entry is cast to a list. If it is missing, SetMailservers throws
                // on the null list and the catch below logs it.
                SetMailservers((List<string[]>)HttpContext.Current.Application["mailservererrors"]);
            }
            catch (Exception exc)
            {
                ErrorLogging.LogToFile(exc, "Filling user cache failed (JsHelpdeskCache)");
            }
            return this;
        }
        public void ClearNotifications()
        {
            lock (NotificationLock)
            {
                Notifications.Clear();
                NotificationCount = 0;
            }
        }
        /// <summary>
        /// Keyed by history id. An unknown id does nothing, and the count is recomputed from the
        /// dictionary rather than decremented.
        /// </summary>
        public void RemoveNotification(int historyID)
        {        
            lock (NotificationLock)
            {
                if (Notifications.ContainsKey(historyID))
                {
                    Notifications.Remove(historyID);
                    NotificationCount = Notifications.Count;
                }
            }
        }
        /// <summary>
        /// Removes every reminder for the event. It assigns a filtered copy instead of editing in
        /// place, so a list already handed out keeps its contents.
        /// </summary>
        public void RemoveEventReminder(int scheduleID)
        {
            lock (EventLock)
            {
                EventReminders = EventReminders.Where(ev => ev.Event.EventID != scheduleID).ToList();
                EventCount = EventReminders.Count;
            }
        }
        /// <summary>
        /// Same as RemoveEventReminder, but matches the reminder's own id instead of the event id.
        /// </summary>
        public void RemoveEventInfo(int infoid)
        {
            lock (EventLock)
            {
                EventReminders = EventReminders.Where(ev => ev.ReminderID != infoid).ToList();
                EventCount = EventReminders.Count;
            }
        }
        /// <summary>
        /// Keyed by ticket id. An unknown id does nothing.
        /// </summary>
        public void RemoveUnassignedNotification(int ticketID)
        {
            lock (UnassignedLock)
            {
                if (Unassigned.ContainsKey(ticketID))
                {
                    Unassigned.Remove(ticketID);
                    UnassignedCount = Unassigned.Count;
                }
            }
        }

        /// <summary>
        /// Takes no lock. When nothing matches, FirstOrDefault yields a default KeyValuePair whose
        /// Value is null, so the method returns null.
        /// </summary>
        public Notification GetNotificationByTicketid(int ticketid)
        {
            return Notifications.AsEnumerable().Where(noti => noti.Value.TicketID == ticketid).FirstOrDefault().Value;
        }

        /// <summary>
        /// Matches are copied into a list under the lock and removed afterwards, because removing
        /// from a dictionary while enumerating it throws. RemoveNotification takes the lock again;
        /// C# locks are re-entrant, so this also works when called from RefreshNotifications while
        /// it holds NotificationLock.
        /// </summary>
        public void RemoveNotificationByTicketid(int ticketid)
        {
            List<Notification> removenotis;
            lock (NotificationLock)
            {
                removenotis = Notifications.AsEnumerable().Where(noti => noti.Value.TicketID == ticketid).Select(noti => noti.Value).ToList();
            }
            foreach (Notification noti in removenotis)
            {
                RemoveNotification(noti.HistoryID);
            }
        }

        /// <summary>
        /// Merges newly loaded notifications into the existing ones rather than replacing them. For
        /// each new entry, any notification on the same ticket is dropped first, so a ticket keeps
        /// only its latest entry. The new entry is added only if another user caused it. For
        /// example, if ticket 42 holds history 100 and history 105 arrives from a colleague, 100 is
        /// replaced by 105. If 105 came from this user, 100 is removed and nothing is added.
        /// </summary>
        public void RefreshNotifications(WebUser user)
        {
            Dictionary<int, Notification> newNotis;
            lock (NotificationLock)
            {
                newNotis = NotificationLoader.GetNotificationsServer(user, LastNotificationUpdate);
                foreach (KeyValuePair<int, Notification> n in newNotis)
                {
                    // Removing by ticket first also keeps Add below from throwing if an already
                    // cached history id arrives again for the same ticket.
                    RemoveNotificationByTicketid(n.Value.TicketID);
                    if (n.Value.UserID != user.UserID)
                    {
                        Notifications.Add(n.Key, n.Value);
                    }
                    //Descending sorting
                    Notifications = Notifications.OrderByDescending(x => x.Value.Date).ToDictionary(x => x.Key, x => x.Value);
                }
                // Recounted once after the loop, so an empty load leaves the count matching the
                // dictionary.
                NotificationCount = Notifications.Count;
                LastNotificationUpdate = System.DateTime.Now;
            }
        }

        /// <summary>
        /// Replaced wholesale rather than merged, unlike notifications.
        /// </summary>
        public void RefreshUnassignedTickets(WebUser user)
        {
            lock (UnassignedLock)
            {
                Unassigned = UnassignedNotificationController.GetUnassigned(user);
                UnassignedCount = Unassigned.Count;
            }
        }
        /// <summary>
        /// Missing arguments are taken from the current HTTP session, so those calls need a request
        /// context. Tab definitions come from the cached per-session Tabs map. If the session has
        /// no entry there, Filtertabs is left unchanged.
        /// </summary>
        public void RefreshTabs(WebUser user = null, string sessionID = null)
        {
            if (sessionID == null) {
                sessionID = HttpContext.Current.Session.SessionID;
            }
            if (user == null)
            {
                user = ((Dictionary<string, WebUser>)CacheController.GetFromCache(CacheItem.WebUsers))[sessionID];
            }
            lock (user.TabsLock)
            {
                if (((Dictionary<string, Dictionary<int, DataRow>>)CacheController.GetFromCache(CacheItem.Tabs))?.ContainsKey(sessionID) == true)
                {
                    Dictionary<int, DataRow> tabs;
                    if (sessionID != null)
                    {
                        tabs = ((Dictionary<string, Dictionary<int, DataRow>>)CacheController.GetFromCache(CacheItem.Tabs))[sessionID];
                    }
                    else {
                        tabs = (Dictionary<int, DataRow>)HttpContext.Current.Session["filtertabs"];
                    }
                    
                    // The old counts are copied before Clear, because saved-search tabs reuse them
                    // below.
                    Dictionary<string, int> oldTabs = new Dictionary<string, int>(Filtertabs); 
                    
                    Filtertabs.Clear();
                    foreach (KeyValuePair<int, DataRow> tab in tabs)
                    {
                        JsReturnObject ticks;
                        // A tab titled "0" gets count 0 without querying tickets.
                        if (tab.Value["title"].ToString() == "0")
                        {
                            ticks = new JsReturnObject();
                            ticks.Emsg = "0";
                        }
                        else {
                            ticks = null;
                            // A tab with a non-empty search reuses its previous non-zero count
                            // instead of querying again. For example, an old count of 12 stays 12,
                            // while an old count of 0, or no old entry, leads to a fresh
                            // AllTickets call.
                            if (tab.Value["search"].ToString() != "")
                            {
                                if (oldTabs.ContainsKey(tab.Key.ToString()))
                                {
                                    if (oldTabs[tab.Key.ToString()] != 0)
                                    {
                                        ticks = new JsReturnObject();
                                        ticks.Emsg = oldTabs[tab.Key.ToString()].ToString();
                                    }
                                }
                            }
                            if (ticks == null)
                            {
                                if (sessionID != null) {
                                    ticks = HelpdeskActions.AllTickets(user, sessionID, tab.Key);
                                }
                                else {
                                    ticks = HelpdeskActions.AllTickets(false, true, tab.Key, true);
                                }
                            }
                        }
                        int amount;

                        // Only the text before the first comma of Emsg is parsed. If it is not an
                        // integer, the tab is left out of Filtertabs.
                        if (Int32.TryParse(ticks.Emsg.Split(',')[0], out amount))
                        {
                            // Guards against the same tab id appearing twice, since Add throws on
                            // a duplicate key.
                            if (!Filtertabs.ContainsKey(tab.Key.ToString()))
                            {
                                Filtertabs.Add(tab.Key.ToString(), amount);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds the tab with a placeholder count of 0 and leaves an existing tab's count untouched.
        /// It uses the user's TabsLock, like RefreshTabs, so it cannot interleave with a rebuild.
        /// </summary>
        public void AddFilterTab(int tabid, WebUser user = null, string sessionID = null)
        {
            if (sessionID == null)
            {
                sessionID = HttpContext.Current.Session.SessionID;
            }
            if (user == null)
            {
                user = ((Dictionary<string, WebUser>)CacheController.GetFromCache(CacheItem.WebUsers))[sessionID];
            }
            lock (user.TabsLock)
            {
                if (!Filtertabs.ContainsKey(tabid.ToString()))
                {
                    Filtertabs.Add(tabid.ToString(), 0);
                }
            }
        }
        /// <summary>
        /// Only tabs already in Filtertabs are updated. An unknown tab id is ignored rather than
        /// added.
        /// </summary>
        public void SetFilterAmount(int tabid, int amount, WebUser user = null, string sessionID = null)
        {
            if (sessionID == null)
            {
                sessionID = HttpContext.Current.Session.SessionID;
            }
            if (user == null)
            {
                user = ((Dictionary<string, WebUser>)CacheController.GetFromCache(CacheItem.WebUsers))[sessionID];
            }
            lock (user.TabsLock)
            {
                if (Filtertabs.ContainsKey(tabid.ToString())) {
                    Filtertabs[tabid.ToString()] = amount;
                }
            }
        }

        /// <summary>
        /// Each item must have at least seven entries. The seventh holds comma-separated integers,
        /// read as year, month, day, hour and minute, with seconds set to zero. With fewer than
        /// five parts the timestamp becomes empty, and a non-numeric part makes int.Parse throw.
        /// The new list is assigned in one step, so readers see either the old or the new list.
        /// </summary>
        public void SetMailservers(List<string[]> ms)
        {
            lock (Mailservers_lock)
            {
                List<string[]> items = new List<string[]>();
                foreach (string[] item in ms)
                {
                    
                    string[] timestamp = item[6].Split(',');
                    items.Add(new string[]{
                        item[0],
                        item[1],
                        item[2],
                        item[3],
                        item[4],
                        item[5],
                        timestamp.Length > 4 ? new DateTime(int.Parse(timestamp[0]),int.Parse(timestamp[1]),int.Parse(timestamp[2]),int.Parse(timestamp[3]),int.Parse(timestamp[4]),0).ToString(this.DateFormatTime) : ""
                        });
                }
                Mailservers = items;
            }
        }
        /// <summary>
        /// Builds a fresh reminder list from a cloned copy of the cached events, with the database
        /// queries done outside any lock, and only takes EventLock at the end to swap the list in.
        /// Reminders come from events where the user is an assigned agent or in an assigned team.
        /// Event-info entries (changes by other users within 14 days that this agent hasn't
        /// checked) are gathered for every cached event.
        /// </summary>
        public void RefreshReminders(WebUser user)
        {
            DataRow result;
            String reminderString;
            DateTime nextReminderDate;
            DateTime reminder;
            DateTime dismissReminderDate;
            DateTime dismissInfoDate;
            bool match;
            DateTime nextReminderTime;
            EventReminder previousReminder;
            Dictionary<int, Event> evl = EventController.GetClonedCachedEvents();
            DateTime reminderTime;

            List<EventReminder> newReminders = new List<EventReminder>();

            foreach (Event ev in evl.Values)
            {
                match = false;
                // match stays true once any of the event's teams contains the agent; it is reused
                // in the info check below.
                foreach (EventTeam ag in ev.Teams.Values)
                {
                    if (ag.Team.Members.ContainsKey(user.AgentID))
                    {
                        match = true;
                    }
                }
                if (ev.Agents.ContainsKey(user.AgentID) || match)
                {
                    if (!ev.Deleted)
                    {
                        string sql = "SELECT * FROM htbleventreminders WHERE eventid = @eventid AND agentid = @agentid";
                        result = null;
                        // One query per event. Only the first row of the agent's reminder state is
                        // used.
                        DataTable dt = Database.ExecuteDataset(sql, true, Database.NewDBParameter("@eventid", ev.EventID), Database.NewDBParameter("@agentid", user.AgentID));
                        if (dt.Rows.Count > 0)
                        {
                            result = dt.Rows[0];
                        }
                        // A ReminderTime of -1 means the event has no reminder.
                        if (ev.ReminderTime != -1)
                        {
                            if (!ev.IsRepeating)
                            {
                                reminderString = EventReminderController.CreateDueString(ev.Start);
                                if (result != null)
                                {
                                    // A row marked checked suppresses the reminder of a
                                    // non-repeating event.
                                    if (!(bool)result["checked"])
                                    {
                                        // A stored nextReminder is shown once it has passed, for
                                        // under 14 whole days. TimeSpan.Days truncates, so 13 days
                                        // 23 hours counts as 13 and is shown, while 20 days is
                                        // not.
                                        if (result["nextReminder"] != DBNull.Value)
                                        {
                                            dismissReminderDate = (DateTime)result["nextReminder"];
                                            if (dismissReminderDate <= DateTime.Now)
                                            {
                                                if ((DateTime.Now - (DateTime)result["nextReminder"]).Days < 14)
                                                {
                                                    newReminders.Add(new EventReminder(ev, EventInfoType.Reminder, ev.Start, reminderString));
                                                }
                                            }
                                        }
                                        else
                                        {
                                            reminder = ev.Start;
                                            // ReminderTime is in minutes before the start. For
                                            // example, with a start at 10:00 and ReminderTime 30,
                                            // the reminder appears from 09:30 until the start is
                                            // 14 whole days past.
                                            if (reminder.AddMinutes(-ev.ReminderTime) <= DateTime.Now)
                                            {
                                                if ((DateTime.Now - ev.Start).Days < 14)
                                                {
                                                    // This is a weird check, but it can happen here that a previous reminder check has been done for this event and the reminder already exists.
                                                    if (newReminders.SingleOrDefault(reminder1 => reminder1.Event.EventID == ev.EventID) == null)
                                                    {
                                                        newReminders.Add(new EventReminder(ev, EventInfoType.Reminder, ev.Start, reminderString));
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    DateTime evReminderTime = ev.Start;
                                    if (evReminderTime.AddMinutes(-ev.ReminderTime) <= DateTime.Now)
                                    {
                                        if ((DateTime.Now - ev.Start).Days < 14)
                                        {
                                            newReminders.Add(new EventReminder(ev, EventInfoType.Reminder, ev.Start, reminderString));
                                        }
                                    }
                                }
                            }
                            else // is repeating
                            {
                                // A repeating event whose agent row holds a non-blank
                                // nextReminder.
                                if (result != null && result["nextReminder"] != DBNull.Value && !String.IsNullOrWhiteSpace(result["nextReminder"].ToString()))
                                {
                                    nextReminderDate = EventController.GetNextReminderDate(ev, null) ?? DateTime.MaxValue;
                                    dismissInfoDate = EventController.GetLastDismissReminderDate(ev) ?? DateTime.MinValue;
                                    reminder = DateTime.MinValue;
                                    // Applies when the next occurrence's reminder window has
                                    // opened. The reminder is shown if the stored date lies inside
                                    // that window and has passed, or if it lies before the window.
                                    // Otherwise the last dismissal date is used when the stored
                                    // date is older than the window.
                                    if (nextReminderDate != DateTime.MaxValue && nextReminderDate.AddMinutes(-ev.ReminderTime) < DateTime.Now)
                                    {
                                        //Dismissed reminder is within time period
                                        if ((DateTime)result["nextReminder"] <= nextReminderDate && (DateTime)result["nextReminder"] >= nextReminderDate.AddMinutes(-ev.ReminderTime) && (DateTime)result["nextReminder"] <= DateTime.Now)
                                        {
                                            reminder = nextReminderDate;
                                        }
                                        //Reminder skipped last time or previous check, still due
                                        else if ((DateTime)result["nextReminder"] < nextReminderDate.AddMinutes(-ev.ReminderTime) && DateTime.Now <= nextReminderDate.AddMinutes(-ev.ReminderTime))
                                        {
                                            reminder = nextReminderDate;
                                        }
                                    }
                                    else if (dismissInfoDate != DateTime.MinValue && (DateTime)result["nextReminder"] < nextReminderDate.AddMinutes(-ev.ReminderTime) && (DateTime)result["nextReminder"] < DateTime.Now)
                                    {
                                        // A dismissal older than 14 days is written back as
                                        // dismissed instead of being shown.
                                        if ((DateTime.Now - dismissInfoDate).Days < 14)
                                        {
                                            reminder = dismissInfoDate;
                                        }
                                        else {
                                            EventReminderController.DismissReminder(ev.EventID, user.AgentID, user);
                                        }
                                    }
                                    // MinValue is the sentinel for no reminder being due.
                                    if (reminder != DateTime.MinValue)
                                    {
                                        reminderString = EventReminderController.CreateDueString(reminder);
                                        newReminders.Add(new EventReminder(ev, EventInfoType.Reminder, reminder, reminderString));
                                    }
                                }
                                else
                                {
                                    // Without a stored date, the order is: the next occurrence, if
                                    // its window is open; otherwise the last dismissal, shown
                                    // within 14 days and dismissed in the database after that;
                                    // otherwise the event start, if its window has opened.
                                    nextReminderTime = EventController.GetNextReminderDate(ev, null) ?? DateTime.MaxValue;
                                    dismissReminderDate = EventController.GetLastDismissReminderDate(ev) ?? DateTime.MinValue;

                                    reminderTime = DateTime.MinValue;
                                    if (nextReminderTime != DateTime.MaxValue && nextReminderTime.AddMinutes(-ev.ReminderTime) < DateTime.Now)
                                    {
                                        reminderTime = nextReminderTime;
                                    }
                                    else if (dismissReminderDate != DateTime.MinValue)
                                    {
                                        if ((DateTime.Now - dismissReminderDate).Days < 14)
                                        {
                                            reminderTime = dismissReminderDate;
                                        }
                                        else {
                                            EventReminderController.DismissReminder(ev.EventID, user.AgentID, user);
                                        }
                                    }
                                    else if ((ev.Start).AddMinutes(-ev.ReminderTime) < DateTime.Now)
                                    {
                                        if ((DateTime.Now - ev.Start).Days < 14)
                                        {
                                            // dismissReminderDate is MinValue on this branch, so
                                            // no dismissal is stored and the reminder is shown
                                            // from the start.
                                            reminderTime = ev.Start;
                                        }
                                    }
                                    if (reminderTime != DateTime.MinValue)
                                    {
                                        reminderString = EventReminderController.CreateDueString(reminderTime);
                                        newReminders.Add(new EventReminder(ev, EventInfoType.Reminder, reminderTime, reminderString));
                                    }
                                }
                            }                            
                        }
                    }
                }

                // Runs for every cached event, including deleted ones and ones the user is not on;
                // the checks below filter the rows.
                string getInfosSql = "SELECT * FROM htblscheduleinfo WHERE scheduleid = @eventid";

                DataTable infos = Database.ExecuteDataset(getInfosSql, true, Database.NewDBParameter("@eventid", ev.EventID));
                foreach (DataRow info in infos.Rows)
                {
                    // Changes made by the user themselves are never shown.
                    if ((int)info["userid"] != user.UserID)
                    {
                        if ((DateTime.Now - (DateTime)info["datechanged"]).Days < 14)
                        {
                            // The user sees the info if they are an agent, in a team or the
                            // creator, or if the info is a removal, so an agent taken off the
                            // event can still be told.
                            if ((ev.Agents.ContainsKey(user.AgentID) || match || (ev.Creator != null && ev.Creator.AgentID == user.AgentID || (EventInfoType)info["infotype"] == EventInfoType.RemovedFromEvent)))
                            {
                                // Added and removed infos are shown only to the agent they name;
                                // other types go to everyone who passed the check above.
                                if (((EventInfoType)info["infotype"] != EventInfoType.RemovedFromEvent && (EventInfoType)info["infotype"] != EventInfoType.AddedToEvent) || (info["agentid"] != DBNull.Value && (int)info["agentid"] == user.AgentID))
                                {
                                    string sqlStringCheck = "SELECT * FROM htbleventinfochecks WHERE infoid = @infoid AND agentid = @agentid";
                                    // A row in htbleventinfochecks means this agent already
                                    // acknowledged the info.
                                    bool infoChecked = Database.ExecuteDataset(sqlStringCheck, true, Database.NewDBParameter("@infoid", (int)info["infoid"]), Database.NewDBParameter("@agentid", user.AgentID)).Rows.Count > 0;
                                    if (!infoChecked)
                                    {
                                        // Infos for one event are merged into a single entry that
                                        // is not a reminder, by adding their types. Reminder
                                        // entries stay separate.
                                        previousReminder = newReminders.SingleOrDefault(reminder1 => reminder1.Event.EventID == (int)info["scheduleid"] && !reminder1.ReminderTypes.Contains(EventInfoType.Reminder));
                                        if (previousReminder == null)
                                        {
                                            newReminders.Add(EventReminderController.CreatEventInfo(info, ev));
                                        }
                                        else {
                                            if (!previousReminder.ReminderTypes.Contains((EventInfoType)info["infotype"]))
                                            {
                                                previousReminder.ReminderTypes.Add((EventInfoType)info["infotype"]);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Both the list and its count are assigned under the lock, so readers see them in
            // step.
            lock (EventLock)
            {
                EventReminders = newReminders;
                EventCount = EventReminders.Count;
            }
        }

        /// <summary>
        /// Serializes the public members. Newtonsoft's ShouldSerialize convention below leaves out
        /// members whose method returns false.
        /// </summary>
        public string GetJson()
        {
            return JsonConvert.SerializeObject(this);
        }

        public bool ShouldSerializeMailservers_lock()
        {
            return false;
        }

        /// <summary>
        /// Lock objects carry no data, so they are left out of the JSON.
        /// </summary>
        public bool ShouldSerializeNotificationLock()
        {
            return false;
        }

        public bool ShouldSerializeUnassignedLock()
        {
            return false;
        }
    }
}
