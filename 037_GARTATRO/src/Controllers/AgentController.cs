using GARTATRO.Enums;
using GARTATRO.Models;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace GARTATRO.Controllers
{
    public static class AgentController
    {
        /// <summary>
        /// Retreives agents with their user data and teams from database: all, or the one with the given id
        /// </summary>
        internal static Dictionary<int, Agent> Load(int? id = null)
        {
            DataTable rows = Database.ExecuteDataset(@"SELECT htblagents.agentid, htblagents.active, htblusers.userid, htblusers.name, htblusers.username, htblusers.userdomain, htblusers.email, htblusers.img
                FROM htblagents INNER JOIN htblusers ON htblusers.userid = htblagents.userid" + (id == null ? "" : " WHERE htblagents.agentid = @id"), true, Database.NewDBParameter("@id", id ?? 0));
            Dictionary<int, Team> teams = CacheController.GetCached<Team>(CacheItem.Team);
            Dictionary<int, Agent> agents = new Dictionary<int, Agent>();
            foreach (DataRow row in rows.Rows)
            {
                Agent agent = new Agent
                {
                    AgentID = Utils.FixDbNull<int>(row["agentid"]),
                    Active = Utils.FixDbNull<bool>(row["active"])
                };
                ClientController.Fill(agent, row);
                agent.Teams = teams.Values.Where(t => t.Members.ContainsKey(agent.AgentID)).ToDictionary(t => t.TeamID, t => t);
                agents[agent.AgentID] = agent;
            }
            return agents;
        }

        /// <summary>
        /// Gets all cached agents - the shared objects, do not change them
        /// </summary>
        internal static Dictionary<int, Agent> GetCachedAgents()
        {
            return CacheController.GetCached<Agent>(CacheItem.Agent);
        }

        /// <summary>
        /// Gets a cached agent - the shared object, do not change it; null when unknown
        /// </summary>
        public static Agent GetCachedAgent(int agentId)
        {
            Agent agent;
            return GetCachedAgents().TryGetValue(agentId, out agent) ? agent : null;
        }

        /// <summary>
        /// Gets copies of all cached agents - Call this if you want to read the values
        /// </summary>
        public static Dictionary<int, Agent> GetClonedCachedAgents()
        {
            return CacheController.GetCloned<Agent>(CacheItem.Agent, a => a.Clone());
        }
    }
}
