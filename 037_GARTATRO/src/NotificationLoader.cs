/*
 * Reads the ticket history that an agent should hear about and turns each row into a Notification
 * for the bell. One query fetches the changes to tickets assigned to the agent or that the agent
 * subscribed to, oldest first. Each row's TypeID then chooses which snapshot column (state, type,
 * priority, team, agent, asset, follow up, CC user or custom field) gives its ActionName and
 * IconColor. Names and colours come from the cache for the given user.
 */
using System;
using System.Collections.Generic;
using System.Data;
using GARTATRO.Controllers;
using GARTATRO.Enums;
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
        /// first, by history id, with what the bell's text names of each (the names and colours the
        /// history row points at, as the ticket was after the change).
        /// </summary>
        public static Dictionary<int, Notification> GetNotificationsServer(WebUser user, DateTime since)
        {
            // The start is the later of since and 14 days ago: since 20 days ago gives now minus
            // 14 days, since 2 hours ago stays as it is.
            DateTime from = since > DateTime.Now.AddDays(-14) ? since : DateTime.Now.AddDays(-14);
            // The asset join only matches for typeid 7 and 14, where [type] holds the asset id, so
            // AssetTypeIcon10 is empty on other rows. The date test is strict, so a change made
            // exactly at from is left out.
            DataTable changes = Database.ExecuteDataset(@"SELECT htblhistory.histid, htblhistory.ticketid, htblhistory.typeid, htblhistory.userid, htblhistory.date, htblusers.name, htblticket.subject,
                                    htblhistory.ticketstateid, htblhistory.tickettypeid, htblhistory.priority, htblhistory.teamid, htblhistory.agentid2, htblhistory.fieldid, htblhistory.action, htblhistory.[type], tsysassettypes.AssetTypeIcon10
                                    FROM htblhistory INNER JOIN htblticket ON htblticket.ticketid = htblhistory.ticketid LEFT OUTER JOIN htblusers ON htblusers.userid = htblhistory.userid
                                    LEFT OUTER JOIN tblassets ON htblhistory.typeid IN (7, 14) AND tblassets.AssetID = htblhistory.[type] LEFT OUTER JOIN tsysassettypes ON tsysassettypes.AssetType = tblassets.Assettype
                                    WHERE htblhistory.date > @p1 AND (htblticket.agentid = @p2 OR htblticket.ticketid IN (SELECT ticketid FROM htblticketsubscribers WHERE agentid = @p2))
                                    ORDER BY htblhistory.date", true, Database.NewDBParameter("@p1", from), Database.NewDBParameter("@p2", user.AgentID));
            Dictionary<int, Notification> notifications = new Dictionary<int, Notification>();
            // id.ToString() turns a DBNull column into "", so a row without the id looks up an
            // empty key.
            Func<CacheItem, TranslationAttribute, object, string> cached = (item, attribute, id) => CacheController.GetItemFromCache(item, attribute, id.ToString(), user);
            foreach (DataRow row in changes.Rows)
            {
                // Assigning through the indexer means a repeated histid replaces the earlier entry
                // instead of throwing. Type stays null for a NULL column, and Convert.ToInt32
                // accepts any numeric column type.
                Notification notification = notifications[(int)row["histid"]] = new Notification
                {
                    HistoryID = (int)row["histid"],
                    TicketID = (int)row["ticketid"],
                    TypeID = Utils.FixDbNull<int>(row["typeid"]),
                    UserID = Utils.FixDbNull<int>(row["userid"]),
                    Name = row["name"].ToString(),
                    Subject = row["subject"].ToString(),
                    Date = (DateTime)row["date"],
                    ActionName = "",
                    IconColor = "",
                    Action = row["action"].ToString(),
                    Type = row["type"] == DBNull.Value ? (int?)null : Convert.ToInt32(row["type"])
                };
                // Any TypeID not listed here keeps the empty ActionName and IconColor set above.
                switch (notification.TypeID)
                {
                    case 1:
                    case 30:
                    case 50:
                        notification.ActionName = cached(CacheItem.TicketState, TranslationAttribute.Name, row["ticketstateid"]);
                        // The state's style gets a ';' appended before it is stored.
                        notification.IconColor = WS.HelpdeskActions.GetTicketStateStyle(row["ticketstateid"].ToString()) + ";";
                        break;
                    case 2:
                        notification.ActionName = cached(CacheItem.TicketType, TranslationAttribute.Name, row["tickettypeid"]);
                        string icon = cached(CacheItem.TicketType, TranslationAttribute.Icon, row["tickettypeid"]);
                        // A ticket type without an icon falls back to blank.png.
                        notification.IconColor = icon == "" ? "blank.png" : icon;
                        break;
                    case 3:
                        notification.ActionName = cached(CacheItem.Priority, TranslationAttribute.Name, row["priority"]);
                        notification.IconColor = cached(CacheItem.Priority, TranslationAttribute.Color, row["priority"]);
                        break;
                    case 4:
                        notification.ActionName = cached(CacheItem.Team, TranslationAttribute.Name, row["teamid"]);
                        notification.IconColor = cached(CacheItem.Team, TranslationAttribute.Color, row["teamid"]);
                        break;
                    case 5:
                    case 31:
                    case 32:
                    case 33:
                    case 34:
                    case 35:
                        // the agent assigned, subscribed or taken off
                        notification.ActionName = cached(CacheItem.Agent, TranslationAttribute.Name, row["agentid2"]);
                        // These agent changes set no IconColor, so it stays "".
                        break;
                    case 7:
                    case 14:
                        // the asset added or removed (its name in action, its id in type)
                        notification.ActionName = notification.Action;
                        // The icon of the asset's type comes from the outer join in the query.
                        notification.IconColor = row["AssetTypeIcon10"].ToString();
                        break;
                    case 10:
                        // as the ticket list colours its follow up flags
                        int? days = notification.Type;
                        // Type holds the follow-up days, or null for a follow up without a date.
                        // Null gives blue, 2 gives red, 5 gives orange, 20 gives yellow and 40
                        // gives purple. A negative value also gives red.
                        notification.IconColor = days == null ? "blue" : days < 3 ? "red" : days < 8 ? "orange" : days < 31 ? "yellow" : "purple";
                        break;
                    case 40:
                    case 41:
                        // the CC user removed or added (his name in action)
                        notification.IconColor = notification.Action;
                        // ActionName stays "" here, and the user's name travels in IconColor.
                        break;
                    case 16:
                    case 17:
                    case 18:
                        // Types 16 to 18 are custom field changes and are named by the field; they
                        // set no colour.
                        notification.ActionName = cached(CacheItem.HDCustomField, TranslationAttribute.Name, row["fieldid"]);
                        break;
                }
            }
            return notifications;
        }
    }
}
