using GARTATRO.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace GARTATRO.Controllers
{
    public static class CalendarController
    {
        /// <summary>
        /// A user's calendar filters; a user without saved filters sees everything
        /// </summary>
        public static CalendarSettings GetUserCalendarSettings(int userId)
        {
            DataTable rows = Database.ExecuteDataset("SELECT filteredagents, filteredteams, disabledeventtypes, myeventsonly FROM htblcalendarsettings WHERE userid = @userid", Database.NewDBParameter("@userid", userId));
            DataRow row = rows.Rows.Count > 0 ? rows.Rows[0] : null;
            return new CalendarSettings
            {
                UserID = userId,
                FilteredAgents = ToIds(row == null ? null : Utils.FixDbNull<string>(row["filteredagents"])),
                FilteredTeams = ToIds(row == null ? null : Utils.FixDbNull<string>(row["filteredteams"])),
                DisabledEventTypes = ToIds(row == null ? null : Utils.FixDbNull<string>(row["disabledeventtypes"])),
                MyEventsOnly = row != null && Utils.FixDbNull<bool>(row["myeventsonly"])
            };
        }

        /// <summary>
        /// Saves the agents the user filters the calendar on (ids, comma separated)
        /// </summary>
        public static void ChangeAgentFilter(int userId, string ids)
        {
            Save(userId, "filteredagents", string.Join(",", ToIds(ids)));
        }

        /// <summary>
        /// Saves the teams the user filters the calendar on (ids, comma separated)
        /// </summary>
        public static void ChangeTeamFilter(int userId, string ids)
        {
            Save(userId, "filteredteams", string.Join(",", ToIds(ids)));
        }

        /// <summary>
        /// Saves the event types the user hides in the calendar (ids, comma separated)
        /// </summary>
        public static void ChangeEventTypeFilter(int userId, string ids)
        {
            Save(userId, "disabledeventtypes", string.Join(",", ToIds(ids)));
        }

        /// <summary>
        /// Saves whether the user sees only his own events
        /// </summary>
        public static void ChangeMyEventsFilter(int userId, bool myEventsOnly)
        {
            Save(userId, "myeventsonly", myEventsOnly);
        }

        // Writes one filter column of the user's row, adding the row when there is none, and
        // refreshes the settings the signed in user holds.
        private static void Save(int userId, string column, object value)
        {
            if (Database.ExecuteNonQuery("UPDATE htblcalendarsettings SET " + column + " = @value WHERE userid = @userid", Database.NewDBParameter("@value", value), Database.NewDBParameter("@userid", userId)) == 0)
                Database.ExecuteNonQuery("INSERT INTO htblcalendarsettings (userid, " + column + ") VALUES (@userid, @value)", Database.NewDBParameter("@userid", userId), Database.NewDBParameter("@value", value));
            WebUser user = User.Current();
            if (user != null && user.UserID == userId)
                user.CalendarSettings = GetUserCalendarSettings(userId);
        }

        // The numbers in a comma separated list; anything else is left out.
        private static List<int> ToIds(string ids)
        {
            int id;
            return (ids ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Where(s => int.TryParse(s.Trim(), out id)).Select(s => int.Parse(s.Trim())).ToList();
        }
    }
}
