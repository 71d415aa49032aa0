/*
 * Lists the open, unassigned tickets the given agent may see, keyed by ticket id. The query
 * selects tickets that have no agent and are not closed. Each row is then checked with
 * TicketController.HasTicketAccess and filled in with its cached priority and ticket type.
 */
using GARTATRO.Enums;
using GARTATRO.Models;
using System.Collections.Generic;
using System.Data;

namespace GARTATRO.Controllers
{
    public static class UnassignedNotificationController
    {
        /// <summary>
        /// The open tickets no agent is assigned to that the user may see, newest first; none for a user who is no agent
        /// </summary>
        public static Dictionary<int, UnassignedNotification> GetUnassigned(WebUser user)
        {
            Dictionary<int, UnassignedNotification> unassigned = new Dictionary<int, UnassignedNotification>();
            if (!user.IsAgent())
                return unassigned;
            // A ticket counts as unassigned when its agentid is NULL or 0.
            DataTable rows = Database.ExecuteDataset("SELECT ticketid, subject, [date], tickettypeid, priority FROM htblticket WHERE (agentid IS NULL OR agentid = 0) AND ticketstateid <> @closed ORDER BY [date] DESC",
                Database.NewDBParameter("@closed", (int)DefaultState.Closed));
            Dictionary<int, Priority> priorities = CacheController.GetCached<Priority>(CacheItem.Priority);
            foreach (DataRow row in rows.Rows)
            {
                int ticketId = Utils.FixDbNull<int>(row["ticketid"]);
                // One access query runs for each candidate row. Passing user skips the session
                // lookup and the current-user lookup.
                if (!TicketController.HasTicketAccess(ticketId, false, user))
                    continue;
                Priority priority;
                priorities.TryGetValue(Utils.FixDbNull<int>(row["priority"]), out priority);
                // Unknown priority or type ids fall back to empty objects and an empty icon, so
                // the notification never holds null for them.
                TicketType type = TicketTypeController.GetCachedTicketType(Utils.FixDbNull<int>(row["tickettypeid"]));
                unassigned[ticketId] = new UnassignedNotification
                {
                    TicketID = ticketId,
                    Subject = Utils.FixDbNull<string>(row["subject"]) ?? "",
                    Date = Utils.FixDbNull<System.DateTime>(row["date"]),
                    Priority = priority ?? new Priority(),
                    TicketType = type ?? new TicketType(),
                    Icon = type == null ? "" : type.Icon
                };
            }
            return unassigned;
        }
    }
}
