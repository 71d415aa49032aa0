using System;
using System.Collections.Generic;
using System.Data;
using GARTATRO.Models;

namespace GARTATRO
{
    /// <summary>
    /// Reads the changes an agent is told about: those on the tickets assigned to him or that he
    /// subscribed to.
    /// </summary>
    public static class NotificationLoader
    {
        /// <summary>
        /// The changes (ticket history) since the given moment, at most of the last 14 days, oldest
        /// first, by history id.
        /// </summary>
        public static Dictionary<int, Notification> GetNotificationsServer(WebUser user, DateTime since)
        {
            DateTime from = since > DateTime.Now.AddDays(-14) ? since : DateTime.Now.AddDays(-14);
            DataTable changes = Database.ExecuteDataset(@"SELECT htblhistory.histid, htblhistory.ticketid, htblhistory.typeid, htblhistory.userid, htblhistory.date, htblusers.name, htblticket.subject
                                    FROM htblhistory INNER JOIN htblticket ON htblticket.ticketid = htblhistory.ticketid LEFT OUTER JOIN htblusers ON htblusers.userid = htblhistory.userid
                                    WHERE htblhistory.date > @p1 AND (htblticket.agentid = @p2 OR htblticket.ticketid IN (SELECT ticketid FROM htblticketsubscribers WHERE agentid = @p2))
                                    ORDER BY htblhistory.date", true, Database.NewDBParameter("@p1", from), Database.NewDBParameter("@p2", user.AgentID));
            Dictionary<int, Notification> notifications = new Dictionary<int, Notification>();
            foreach (DataRow row in changes.Rows)
            {
                notifications[(int)row["histid"]] = new Notification
                {
                    HistoryID = (int)row["histid"],
                    TicketID = (int)row["ticketid"],
                    TypeID = Utils.FixDbNull<int>(row["typeid"]),
                    UserID = Utils.FixDbNull<int>(row["userid"]),
                    Name = row["name"].ToString(),
                    Subject = row["subject"].ToString(),
                    Date = (DateTime)row["date"]
                };
            }
            return notifications;
        }
    }
}
