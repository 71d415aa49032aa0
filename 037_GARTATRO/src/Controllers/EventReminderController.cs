/*
 * Tracks, per agent, whether event reminders and info bubbles have been acknowledged or postponed.
 * The state is kept in the htbleventreminders and htbleventinfochecks tables and mirrored in a
 * per-user cache. Dismiss and snooze first read the agent's existing reminder row, and whether a
 * row came back decides between INSERT and UPDATE. Afterwards the event is removed from the user's
 * cache under that user's Cache_lock so it stops showing. For repeating events, dismissing also
 * stores the next reminder moment, which is the next occurrence minus the event's ReminderTime in
 * minutes. Snoozing only moves NextReminder and leaves Checked alone on existing rows.
 */
using GARTATRO.Enums;
using GARTATRO.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Web;

namespace GARTATRO.Controllers
{
    public class EventReminderController
    {
        /// <summary>
        /// Creates event info objects that will appear in colored bubbles
        /// </summary>
        /// <param name="data"></param>
        /// <param name="ev"></param>
        /// <returns></returns>
        public static EventReminder CreatEventInfo(DataRow data, Event ev)
        {
            // The row must supply non-null userid, infoid, infotype and datechanged columns; each
            // is unboxed by a direct cast, so a DBNull value throws InvalidCastException.
            Client client = ClientController.GetCachedClient((int)data["userid"]);
            // The type list always holds exactly one entry, the row's own infotype.
            var eriClient = new EventReminder( (int)data["infoid"], ev, new List<EventInfoType>(){(EventInfoType)data["infotype"]},client,(DateTime)data["datechanged"]);
            return eriClient;
        }

        /// <summary>
        /// Dismisses event reminder and prepares the next reminder
        /// </summary>
        public static void DismissReminder(int id, int agentid,WebUser user = null)
        {
            //use the current user when no specified user was given
            if (user == null)
            {
                user = User.Current();
            }

            // Only the row count of this result is used later, to choose between INSERT and UPDATE
            // for the same eventid/agentid pair.
            string sql = "SELECT * FROM htbleventreminders WHERE htbleventreminders.eventid = @eventid AND htbleventreminders.agentid=@agentid";
            DataTable dtRems = Database.ExecuteDataset(sql,
                Database.NewDBParameter("@eventid", id),
                Database.NewDBParameter("@agentid", agentid));

            Event schedule = EventController.GetCachedEvent(id);
            // When the event is not in the event cache or the user has no cache, nothing is
            // written and no cache entry is removed, so the call has no effect.
            if (schedule != null && user.Cache != null)
            {
                if (schedule.IsRepeating)
                {

                    // DateTime.MinValue acts as the "no further occurrence" marker throughout the
                    // rest of this branch.
                    DateTime nextReminder = EventController.GetNextReminder(schedule, null) ?? DateTime.MinValue;
                    DateTime nextReminderTime = DateTime.MinValue;

                    // Example: with ReminderTime 15 and next occurrence 10:00, at 9:30 the
                    // reminder moment 9:45 is still ahead, so 10:00 is kept. At 9:50 it has
                    // passed, so the occurrence after 10:00 is requested instead.
                    if (nextReminder != DateTime.MinValue && nextReminder.AddMinutes(-schedule.ReminderTime) > DateTime.Now)
                    {
                        nextReminderTime = nextReminder;
                    }
                    else if (nextReminder != DateTime.MinValue && nextReminder.AddMinutes(-schedule.ReminderTime) < DateTime.Now)
                    {
                        nextReminderTime = EventController.GetNextReminder(schedule, nextReminder) ?? DateTime.MinValue;
                    }



                    // Turns the occurrence into the reminder moment, for example 10:00 becomes
                    // 9:45. The MinValue marker is kept as is, because subtracting minutes from
                    // DateTime.MinValue would throw ArgumentOutOfRangeException.
                    nextReminderTime = nextReminderTime != DateTime.MinValue ? nextReminderTime.AddMinutes(-schedule.ReminderTime) : DateTime.MinValue;
                    if (nextReminderTime != DateTime.MinValue)
                    {
                        if (dtRems.Rows.Count == 0)
                        {
                            sql = "INSERT htbleventreminders (AgentID, EventID, Checked, NextReminder) VALUES (@agentid, @eventid, 1, @NextReminder)";
                            Database.ExecuteNonQuery(sql,
                            Database.NewDBParameter("@eventid", id),
                            Database.NewDBParameter("@agentid", agentid),
                            Database.NewDBParameter("@NextReminder", nextReminderTime));
                        }
                        else
                        {
                            sql = "UPDATE htbleventreminders SET checked=1, NextReminder=@NextReminder WHERE eventid = @eventid AND agentid=@agentid";
                            Database.ExecuteNonQuery(sql,
                            Database.NewDBParameter("@eventid", id),
                            Database.NewDBParameter("@agentid", agentid),
                            Database.NewDBParameter("@NextReminder", nextReminderTime));
                        }

                    }
                    else
                    {
                        // With no further occurrence, the row is only marked checked and any
                        // stored NextReminder is left unchanged.
                        if (dtRems.Rows.Count == 0)
                        {
                            sql = "INSERT htbleventreminders (AgentID, EventID, Checked) VALUES (@agentid, @eventid, 1)";
                            Database.ExecuteNonQuery(sql,
                             Database.NewDBParameter("@eventid", id),
                             Database.NewDBParameter("@agentid", agentid));
                        }
                        else
                        {
                            sql = "UPDATE htbleventreminders SET checked=1 WHERE eventid = @eventid AND agentid=@agentid";
                            Database.ExecuteNonQuery(sql,
                            Database.NewDBParameter("@eventid", id),
                            Database.NewDBParameter("@agentid", agentid)
                            );
                        }
                    }

                }
                else
                {
                    // Non-repeating events only get Checked set to 1; no next reminder is
                    // calculated.
                    if (dtRems.Rows.Count == 0)
                    {
                        sql = "INSERT htbleventreminders (AgentID, EventID, Checked) VALUES (@agentid, @eventid, 1)";
                        Database.ExecuteNonQuery(sql,
                         Database.NewDBParameter("@eventid", id),
                         Database.NewDBParameter("@agentid", agentid)
                         );
                    }
                    else
                    {
                        sql = "UPDATE htbleventreminders SET checked=1 WHERE eventid = @eventid AND agentid=@agentid";
                        Database.ExecuteNonQuery(sql,
                        Database.NewDBParameter("@eventid", id),
                        Database.NewDBParameter("@agentid", agentid)
                        );
                    }

                }

                // Runs after the database write, so the cache entry disappears only once the
                // checked state is stored.
                lock (user.Cache_lock)
                {
                    user.Cache.RemoveEventReminder(id);
                }
            }
        }

        /// <summary>
        /// Snoozes event reminder and prepares the next reminder
        /// </summary>
        public static void SnoozeReminder(int id, int agentid, int snoozeDuration)
        {
            bool remindExists = false;
            string sql = "SELECT * FROM htbleventreminders WHERE eventid = @eventid AND agentid=@agentid";
            DataTable dtRems = Database.ExecuteDataset(sql,
                Database.NewDBParameter("@eventid", id),
                Database.NewDBParameter("@agentid", agentid));

            if (dtRems.Rows.Count > 0) remindExists = true;

            // The schedule is only consulted when snoozeDuration is zero or negative.
            Event schedule = EventController.GetCachedEvent(id);
            DateTime nextReminderTime = DateTime.MinValue;
            //if snoozeduration is given use it. Otherwise snooze to the next reminder moment
            if (snoozeDuration > 0)
            {
                // Example: snoozing for 10 minutes at 14:00 stores 14:10.
                nextReminderTime = DateTime.Now.AddMinutes(snoozeDuration);
            }
            else
            {
                // In this branch snoozeDuration is zero or negative. With 0 the next occurrence is
                // stored unchanged, and with -5 it is stored five minutes earlier.
                nextReminderTime = EventController.GetNextReminder(schedule, null) ?? DateTime.MinValue;
                if (nextReminderTime != DateTime.MinValue)
                    nextReminderTime = nextReminderTime.AddMinutes(snoozeDuration);
            }

            // If no time could be determined, the database is left untouched, but the cache entry
            // below is still removed.
            if (nextReminderTime != DateTime.MinValue)
            {
                if (remindExists)
                {
                    sql = "UPDATE htbleventreminders SET NextReminder=@nextReminder WHERE eventid = @eventid AND agentid=@agentid";
                    Database.ExecuteNonQuery(sql,
                   Database.NewDBParameter("@eventid", id),
                  Database.NewDBParameter("@agentid", agentid),
                   Database.NewDBParameter("@nextReminder", nextReminderTime));
                }
                else
                {
                    // A new row starts with Checked = 0, so the reminder counts as not yet
                    // acknowledged.
                    sql = "INSERT htbleventreminders (AgentID, EventID, Checked, NextReminder) VALUES (@agentid, @eventid, 0, @nextReminder)";
                    Database.ExecuteNonQuery(sql,
                   Database.NewDBParameter("@eventid", id),
                  Database.NewDBParameter("@agentid", agentid),
                   Database.NewDBParameter("@nextReminder", nextReminderTime));

                }
            }

            // Unlike DismissReminder, this always works on the current request's user.
            lock (User.Current().Cache_lock)
            {
                User.Current().Cache.RemoveEventReminder(id);
            }

        }

        /// <summary>
        /// Dismisses event info object 
        /// </summary>
        public static void DismissEventInfo(int scheduleid, int agentid)
        {
            // Every info row of the schedule is dismissed for the agent. Each gets its own check
            // row and its own removal from the current user's cache.
            string sql = "SELECT * FROM htblscheduleinfo WHERE scheduleid=@scheduleid";

            DataTable dtReminders = Database.ExecuteDataset(sql,
                Database.NewDBParameter("@scheduleid", scheduleid),
                Database.NewDBParameter("@agentid", agentid));

            foreach (DataRow dr in dtReminders.Rows)
            {
                // No lookup precedes this insert, so dismissing the same schedule twice inserts
                // the same AgentID/InfoID pair again unless the table refuses it.
                sql = "INSERT htbleventinfochecks (AgentID, InfoID) VALUES (@agentid, @infoid)";
                Database.ExecuteNonQuery(sql,
                Database.NewDBParameter("@infoid", dr["infoid"]),
                Database.NewDBParameter("@agentid", agentid));

                lock (User.Current().Cache_lock)
                {
                    User.Current().Cache.RemoveEventInfo((int)dr["infoid"]);
                }
            }
        }

        /// <summary>
        /// Generates a string that represents a due-string
        /// </summary>
        public static string CreateDueString(DateTime nextReminder)
        {
            string dueText = "";
            // The span is negative when the reminder time has already passed.
            TimeSpan length = nextReminder - DateTime.Now;

            // Components of a negative TimeSpan are negative too, hence Math.Abs. Seconds are
            // dropped: 1 day 2 h 5 min ahead gives "Due in 1 days, 2 hours, 5 minutes", and 30 min
            // past gives "30 minutes overdue".
            if (Math.Abs(length.Days) > 0)
            {
                dueText = Math.Abs(length.Days) + " days, " + Math.Abs(length.Hours) + " hours, " + Math.Abs(length.Minutes) + " minutes";
            }
            else if (Math.Abs(length.Hours) > 0)
            {
                dueText = Math.Abs(length.Hours) + " hours, " + Math.Abs(length.Minutes) + " minutes";
            }
            else
            {
                dueText = Math.Abs(length.Minutes) + " minutes";
            }
            // A span of exactly zero counts as not overdue and yields "Due in 0 minutes".
            if (length < TimeSpan.Zero) dueText += " overdue";
            else dueText = "Due in " + dueText;
            return dueText;
        }
    }
}
