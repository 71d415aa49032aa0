using GARTATRO.Enums;
using GARTATRO.Models;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace GARTATRO.Controllers
{
    public static class TicketController
    {
        /// <summary>
        /// A ticket's number and subject; null when there is no such ticket
        /// </summary>
        public static Ticket GetTicket(int ticketId)
        {
            DataTable rows = Database.ExecuteDataset("SELECT ticketid, subject FROM htblticket WHERE ticketid = @ticketid", Database.NewDBParameter("@ticketid", ticketId));
            if (rows.Rows.Count == 0)
                return null;
            return new Ticket { TicketID = Utils.FixDbNull<int>(rows.Rows[0]["ticketid"]), Subject = Utils.FixDbNull<string>(rows.Rows[0]["subject"]) ?? "" };
        }

        /// <summary>
        /// Whether the current user, an agent, may change the ticket
        /// </summary>
        public static bool HasEditRights(int ticketId)
        {
            return HasTicketAccess(ticketId, true);
        }

        /// <summary>
        /// Whether a user may see a ticket (with editRights: change it, which only agents may).
        /// The user is the one given, else the one of the given session, else the current one.
        /// An agent with full ticket access reaches every ticket; other agents reach the tickets
        /// assigned to them and those of their teams and of their teams' ticket types, and to see
        /// also those they subscribe to. Every user sees the tickets he made or is related to.
        /// </summary>
        public static bool HasTicketAccess(int ticketId, bool editRights, WebUser user = null, string sessionID = null, Agent agent = null)
        {
            if (user == null && sessionID != null)
                ((Dictionary<string, WebUser>)CacheController.GetFromCache(CacheItem.WebUsers)).TryGetValue(sessionID, out user);
            if (user == null)
                user = User.Current();
            if (editRights && !user.IsAgent())
                return false;

            List<IDbDataParameter> prms = new List<IDbDataParameter> { Database.NewDBParameter("@ticketid", ticketId), Database.NewDBParameter("@agentid", user.AgentID), Database.NewDBParameter("@userid", user.UserID) };
            string sql = "SELECT COUNT(*) FROM htblticket WHERE htblticket.ticketid = @ticketid";
            if (!(user.IsAgent() && user.IsInRole(Permission.AccessAllTickets)))
            {
                string rights = user.IsAgent() ? "htblticket.agentid = @agentid" : "1 = 0";
                if (!editRights)
                {
                    rights += " OR htblticket.fromuserid = @userid OR htblticket.ticketid IN (SELECT ticketid FROM htblticketuserrelation WHERE userid = @userid)";
                    if (user.IsAgent())
                        rights += " OR htblticket.ticketid IN (SELECT ticketid FROM htblticketsubscribers WHERE agentid = @agentid)";
                }
                if (agent == null && user.IsAgent())
                    agent = AgentController.GetCachedAgent(user.AgentID);
                if (agent != null)
                {
                    int n = 0;
                    foreach (Team team in agent.Teams.Values)
                    {
                        prms.Add(Database.NewDBParameter("@team" + n, team.TeamID));
                        rights += " OR htblticket.ticketid IN (SELECT ticketid FROM htblticketteam WHERE teamid = @team" + n + ")";
                        foreach (int type in team.TicketTypes)
                        {
                            prms.Add(Database.NewDBParameter("@type" + n + "_" + type, type));
                            rights += " OR htblticket.tickettypeid = @type" + n + "_" + type;
                        }
                        n++;
                    }
                }
                sql += " AND (" + rights + ")";
            }
            return Utils.FixDbNull<int>(Database.ExecuteScalar(sql, prms.ToArray())) > 0;
        }
    }
}
