/*
 * Loads teams with their members and ticket types from the database and hands out copies of the
 * cached ones. Load queries the teams, the agent-team rows and the type-team rows, then filters
 * the last two in memory for each team. Each team gets a map from agent id to role and a list of
 * ticket type ids. GetClonedCachedTeams returns the cached teams passed through Clone.
 */
using GARTATRO.Enums;
using GARTATRO.Models;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace GARTATRO.Controllers
{
    public static class TeamController
    {
        /// <summary>
        /// Retreives teams with their members and ticket types from database: all, or the one with the given id
        /// </summary>
        internal static Dictionary<int, Team> Load(int? id = null)
        {
            // Each of the three tables has a teamid column, so one filter limits them all to the
            // requested team. With no id, every row of every table is read.
            string where = id == null ? "" : " WHERE teamid = @id";
            DataTable rows = Database.ExecuteDataset("SELECT teamid, teamname, color FROM htblteams" + where + " ORDER BY teamname", true, Database.NewDBParameter("@id", id ?? 0));
            DataTable members = Database.ExecuteDataset("SELECT agentid, teamid, webroleid FROM htblagentteam" + where, true, Database.NewDBParameter("@id", id ?? 0));
            DataTable types = Database.ExecuteDataset("SELECT teamid, tickettypeid FROM htbltickettypeteams" + where, true, Database.NewDBParameter("@id", id ?? 0));
            var translations = TranslationController.LoadTranslations("htblteamsLang", "teamid", "teamname", id);
            Dictionary<int, Team> teams = new Dictionary<int, Team>();
            foreach (DataRow row in rows.Rows)
            {
                Team team = new Team
                {
                    TeamID = Utils.FixDbNull<int>(row["teamid"]),
                    Name = Utils.FixDbNull<string>(row["teamname"]),
                    Color = Utils.FixDbNull<string>(row["color"])
                };
                team.NameTranslations = TranslationController.Of(translations, team.TeamID);
                // An agent listed twice keeps the highest role.
                team.Members = members.AsEnumerable().Where(m => Utils.FixDbNull<int>(m["teamid"]) == team.TeamID)
                    .GroupBy(m => Utils.FixDbNull<int>(m["agentid"]))
                    .ToDictionary(g => g.Key, g => (Webroles)g.Max(m => Utils.FixDbNull<int>(m["webroleid"])));
                // Duplicate type rows collapse, so a type linked twice to a team is listed once. A
                // team with no type rows gets an empty list, not null.
                team.TicketTypes = types.AsEnumerable().Where(t => Utils.FixDbNull<int>(t["teamid"]) == team.TeamID).Select(t => Utils.FixDbNull<int>(t["tickettypeid"])).Distinct().ToList();
                teams[team.TeamID] = team;
            }
            return teams;
        }

        /// <summary>
        /// Gets copies of all cached teams - Call this if you want to read the values
        /// </summary>
        public static Dictionary<int, Team> GetClonedCachedTeams()
        {
            return CacheController.GetCloned<Team>(CacheItem.Team, t => t.Clone());
        }
    }
}
