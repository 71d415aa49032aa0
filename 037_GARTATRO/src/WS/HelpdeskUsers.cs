/*
 * Builds data for the helpdesk user and team admin pages. Load gathers teams with their ticket
 * types, cached web roles, legacy role ids and a demo-data flag, and may assign unassigned tickets
 * to a lone agent. Users reads filter, sort and page values from the current request, then counts
 * matching users and fetches a 100-row page using the same WHERE clause. It then gives each user
 * an HTML list of their teams and collects team, license and pending email verification data. Both
 * methods replace every ref argument they receive.
 */
using GARTATRO.Controllers;
using GARTATRO.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;

namespace GARTATRO.WS
{
    public class HelpdeskUsers
    {
        public static void Load(ref DataTable DsTeams, ref Dictionary<Int32, WebRole> DsRoles, ref DataTable oldWebroles, ref Boolean hasdemotickets)
        {
            DsTeams = Database.ExecuteDataset(@"SELECT htblteams.teamid, htblteams.teamname, htblteams.color, htbltickettypes.typename FROM htblteams LEFT OUTER JOIN
                                          htbltickettypeteams ON htblteams.teamid = htbltickettypeteams.teamid LEFT OUTER JOIN
                                          htbltickettypes ON htbltickettypeteams.tickettypeid = htbltickettypes.tickettypeid ORDER BY htblteams.teamname, htbltickettypes.typename");

            // The left join to teams linked with webroleid 1 can repeat an agent once per such
            // team, so the one-row test below holds only for a single agent with at most one such
            // team.
            var DsUsers = Database.ExecuteDataset(@"SELECT htblUsers.userid, htblUsers.email, htblUsers.img, htblUsers.name, htblUsers.password, htblUsers.upn, htblagents.active, AT.teamname, htblagents.agentid,
                                        htblUsers.username, htblUsers.userdomain, AT.color FROM htblUsers INNER JOIN htblagents ON htblUsers.userid = htblagents.userid LEFT OUTER JOIN
                                        (SELECT     htblteams.color, htblteams.teamname, htblagentteam.agentid
                                        FROM htblagentteam INNER JOIN htblteams ON htblagentteam.teamid = htblteams.teamid
                                        WHERE (htblagentteam.webroleid = 1)) AS AT ON htblagents.agentid = AT.agentid");

            // If only one agent exists, set that agent as default agent for unassigned tickets
            if (DsUsers.Rows.Count == 1)
                Database.ExecuteDataset("UPDATE htblticket SET agentid = @p1 WHERE agentid IS NULL", Database.NewDBParameter("@p1", DsUsers.Rows[0]["agentid"]));

            DsRoles = WebroleController.GetCachedWebRoles();

            // Any exception from this query is swallowed and replaced by an empty table with no
            // columns, so callers cannot rely on an AuthID column.
            try
            {
                oldWebroles = Database.ExecuteDataset("SELECT AuthID FROM tsysWebRoles");
            }
            catch
            {
                oldWebroles = new DataTable();
            }

            // True when at least one user name contains the text (DEMO).
            hasdemotickets = Database.ExecuteDataset("SELECT userid FROM htblusers WHERE name LIKE '%(DEMO)%'").Rows.Count > 0;
        }

        /// <summary>
        /// Expects a page value in the request; role, team, active, function, sort and order are
        /// optional and default to no filter, all users and the mixed default order.
        /// </summary>
        public static void Users(ref DataTable DsUser, ref DataTable DsTeams, ref Int32 count, ref Dictionary<Int32, WebRole> DsRoles, ref Int32 agentlicenses, ref Int32 agentlicensesused, ref Boolean agenttrial, ref DataTable DsAllTeams, ref String awaitingapproval)
        {
            HttpContext context = HttpContext.Current;
            String filterName = context.Request["name"] ?? "";
            String filterEmail = context.Request["email"] ?? "";
            String filterUsername = context.Request["username"] ?? "";
            // Role and team must parse as integers or Int32.Parse throws; 0, also used when the
            // value is absent, means no filter.
            Int32 filterRole = context.Request["role"] == null ? 0 : Int32.Parse(context.Request["role"]);
            Int32 filterTeam = context.Request["team"] == null ? 0 : Int32.Parse(context.Request["team"]);
            // "-1" means no active filter; any other value filters on active = (value == "1"), so
            // "0" or any unknown text selects inactive agents.
            String filterActive = context.Request["active"] ?? "-1";
            // function 1 selects all users, 2 only agents, 3 users with a role and user name but
            // no agent, and any other number users with no agent and either no role or no user
            // name and domain.
            Int32 filter = Int32.Parse(context.Request["function"] ?? "1");
            // Only the literal DESC or ASC reaches the SQL text; anything but a case-insensitive
            // "desc" sorts ascending.
            String sortOrder = String.Equals((context.Request["order"] ?? "").Trim(), "desc", StringComparison.OrdinalIgnoreCase) ? "DESC" : "ASC";
            string orderBy = "";
            switch (context.Request["sort"])
            {
                case "2":
                    orderBy = "htblUsers.name " + sortOrder;
                    break;
                case "3":
                    orderBy = "htblUsers.email " + sortOrder;
                    break;
                case "4":
                    orderBy = "htblusers.userdomain + htblusers.username " + sortOrder;
                    break;
                case "7":
                    orderBy = "htblagents.active " + sortOrder;
                    break;
                case "8":
                    // Agents come before other users when ascending and after them when
                    // descending, then by name ascending either way.
                    orderBy = "case when htblagents.agentid is null then 1 else 0 end " + sortOrder + ", htblUsers.name ";
                    break;
                default:
                    // With no sort value or an unknown one, rows rank agents first, then users
                    // with a role and a non-empty user name, then the rest, with names in the
                    // chosen direction within each group.
                    orderBy = "case when htblagents.agentid is not null then 0 when htblUsers.roleid is not null AND (htblusers.username IS NOT NULL AND htblusers.username <> '') then 1 else 2 end, htblUsers.name " + sortOrder;
                    break;
            }
            String query = @"SELECT Count(htblUsers.userid) as number FROM htblUsers 
                                    LEFT JOIN htblagents ON htblUsers.userid = htblagents.userid 
									LEFT OUTER JOIN htblemailverification ON htblusers.userid = htblemailverification.userid 
									LEFT OUTER JOIN tsysroles ON htblusers.roleid = tsysroles.roleid 
                                    WHERE htblusers.userid > 0 
                                    AND (COALESCE(htblusers.name,'' )like @name) 
                                    AND (COALESCE(htblusers.email,'') like @email) 
                                    AND COALESCE(htblusers.userdomain,'') + '\' + COALESCE(htblusers.username,'') like @username " +
                                    (filterRole == 0 ? "" : "AND COALESCE(tsysroles.roleid,'') = @role ") +
                                    (filterTeam == 0 ? "" : @"AND @team in (SELECT htblteams.teamid FROM htblteams 
										    JOIN htblagentteam ON htblagentteam.teamid = htblteams.teamid
										    JOIN htblagents a ON a.agentid = htblagentteam.agentid
                                                    WHERE a.agentid = htblagents.agentid)") +
                                    (filterActive == "-1" ? "" : "AND htblagents.active = @active ") +
                                    (filter == 1 ? "" : filter == 2 ? "AND htblagents.agentid IS NOT NULL " : filter == 3 ? "AND htblusers.roleid IS NOT NULL AND htblagents.agentid IS NULL AND (htblusers.username IS NOT NULL AND htblusers.username <> '') AND (htblusers.userdomain IS NOT NULL OR htblusers.userdomain <> '')" : "AND (htblusers.roleid IS NULL OR (htblusers.username IS NULL OR htblusers.username = '') AND (htblusers.userdomain IS NULL OR htblusers.userdomain = '')) AND htblagents.agentid IS NULL ");

            // All six parameters are bound even when the built SQL does not use them; the total is
            // read from the single row's number column.
            count = Int32.Parse(Database.ExecuteDataset(query,
                Database.NewDBParameter("@name", "%" + filterName + "%"),
                Database.NewDBParameter("@email", "%" + filterEmail + "%"),
                Database.NewDBParameter("@username", "%" + filterUsername + "%"),
                Database.NewDBParameter("@role", filterRole),
                Database.NewDBParameter("@team", filterTeam),
                Database.NewDBParameter("@active", filterActive == "1")
                )
                .Rows[0]["number"].ToString()
            );

            query = @"SELECT htblUsers.userid, htblemailverification.email AS requestedemail, htblagents.agentid, htblUsers.email AS emails, htblUsers.img, htblusers.name, htblagents.active, htblusers.roleid,
                                    htblusers.username, htblusers.userdomain, CASE WHEN ((htblusers.username IS NULL OR htblusers.username = '') AND (htblusers.userdomain IS NULL OR htblusers.userdomain = '')) THEN 0 ELSE 1 END AS aduser, htblagents.active, htblusers.userdomain + htblusers.username AS fullname 
									FROM htblUsers 
                                    LEFT JOIN htblagents ON htblUsers.userid = htblagents.userid 
									LEFT OUTER JOIN htblemailverification ON htblusers.userid = htblemailverification.userid 
									LEFT OUTER JOIN tsysroles ON htblusers.roleid = tsysroles.roleid 
                                    WHERE htblusers.userid > 0 
                                    AND (COALESCE(htblusers.name,'' )like @name) 
                                    AND (COALESCE(htblusers.email,'') like @email) 
                                    AND COALESCE(htblusers.userdomain,'') + '\' + COALESCE(htblusers.username,'') like @username " +
                                    (filterRole == 0 ? "" : "AND COALESCE(tsysroles.roleid,'') = @role ") +
                                    (filterTeam == 0 ? "" : @"AND @team in (SELECT htblteams.teamid FROM htblteams 
										    JOIN htblagentteam ON htblagentteam.teamid = htblteams.teamid
										    JOIN htblagents a ON a.agentid = htblagentteam.agentid
                                                    WHERE a.agentid = htblagents.agentid)") +
                                    (filterActive == "-1" ? "" : "AND htblagents.active = @active ") +
                                    (filter == 1 ? "" : filter == 2 ? "AND htblagents.agentid IS NOT NULL " : filter == 3 ? "AND htblusers.roleid IS NOT NULL AND htblagents.agentid IS NULL AND (htblusers.username IS NOT NULL AND htblusers.username <> '') AND (htblusers.userdomain IS NOT NULL OR htblusers.userdomain <> '')" : "AND (htblusers.roleid IS NULL OR (htblusers.username IS NULL OR htblusers.username = '') AND (htblusers.userdomain IS NULL OR htblusers.userdomain = '')) AND htblagents.agentid IS NULL ") +
                                    "ORDER BY " + orderBy;

            // The page number times 100 is passed along with 100, so page 0 gives 0 and 100, and
            // page 2 gives 200 and 100; a missing page value makes Int32.Parse throw.
            DsUser = Database.ExecuteDataset(query, Int32.Parse(context.Request["page"]) * 100, 100,
                Database.NewDBParameter("@name", "%" + filterName + "%"),
                Database.NewDBParameter("@email", "%" + filterEmail + "%"),
                Database.NewDBParameter("@username", "%" + filterUsername + "%"),
                Database.NewDBParameter("@role", filterRole),
                Database.NewDBParameter("@team", filterTeam),
                Database.NewDBParameter("@active", filterActive == "1")
                );


            // The added column holds ready-made HTML for each row of this page, built below with
            // one query per user.
            DsUser.Columns.Add("teams");

            foreach (DataRow user in DsUser.Rows)
            {
                String teams = "";
                // Grouping by team leaves one row per team, with WRI the highest webroleid among
                // that agent's links to the team.
                DataTable teamdataset = Database.ExecuteDataset(@"SELECT htblagentteam.agentid, htblagentteam.teamid, MAX(htblagentteam.webroleid) AS WRI, htblteams.teamname, htblteams.color
                                                    FROM htblagentteam INNER JOIN htblteams ON htblagentteam.teamid = htblteams.teamid
                                                    WHERE (htblagentteam.agentid = @p1) GROUP BY htblagentteam.teamid, htblteams.teamname, htblteams.color, htblagentteam.agentid", Database.NewDBParameter("@p1", user["agentid"]));

                foreach (DataRow team in teamdataset.Rows)
                {
                    if (teams != "")
                        teams = teams + "<li style=\"float: left; color: black;\">,&nbsp;</li>";
                    // The colour goes inside a style attribute, so it is attribute-encoded; the
                    // team name is HTML-encoded separately.
                    String teamColor = HttpUtility.HtmlAttributeEncode(team["color"].ToString());
                    // Each team gets a 12-pixel swatch in its colour holding a crown image when
                    // WRI is exactly 2; otherwise it holds two dots drawn in the same colour as
                    // the background.
                    teams = teams + "<li style=\"float: left; font-size: 6px; width: 12px; height: 12px; border-radius: 1px; background-color: " + teamColor + "; color: " + teamColor + "; margin-top: 1px;\">" + ((team["WRI"].ToString() != "2") ? ".." : "<img style=\"float: left; margin-left: -1px;\" src=\"" + General.PathPrefix() + "images/crown.png\" alt=\"\" align=\"absbottom\"/>&nbsp;") + "</li>";
                    teams = teams + "<li style=\"float: left; color: black; margin-left: 2px;\">" + HttpUtility.HtmlEncode(team["teamname"]) + "</li>";
                }
                // With no team rows the text None replaces the list items.
                if (teamdataset.Rows.Count == 0)
                    teams = "<span>None</span>";

                teams = teams + "<br/>";

                user["teams"] = "<ul style=\"list-style: none; padding: 0px; margin: 0px;\">" + teams + "</ul>";
            }

            DsAllTeams = Database.ExecuteDataset("SELECT * FROM htblteams ORDER BY teamname");

            // The right join keeps every team: a team with no agent linked by webroleid 2 appears
            // once with a null userid, and one with several such agents appears once per agent.
            DsTeams = Database.ExecuteDataset(@"SELECT htblteams.teamid, htblteams.teamname, htblteams.color, htblteams.img, htblagents.userid
                                        FROM (SELECT teamid, agentid
                                                FROM          htblagentteam
                                                WHERE      (webroleid = 2)) AS teamlink INNER JOIN
                                        htblagents ON teamlink.agentid = htblagents.agentid RIGHT OUTER JOIN
                                        htblteams ON teamlink.teamid = htblteams.teamid");

            DsRoles = WebroleController.GetCachedWebRoles();

            // Licensed count and trial flag come from the current user's license, while used
            // licenses count active agents with user id above 0; if that count cannot be parsed,
            // TryParse leaves 0.
            agentlicenses = User.Current().License.LicensedAgents;
            Int32.TryParse(Database.ExecuteScalar(@"SELECT COUNT(agentid) FROM htblagents INNER JOIN htblusers ON htblagents.userid = htblusers.userid WHERE htblusers.userid > 0 AND (active = 1)").ToString(), out agentlicensesused);
            agenttrial = User.Current().License.AgentTrial;

            // Pending users become one comma-separated, HTML-encoded string ordered by name, empty
            // when there are none; a user with several verification rows is listed once per row.
            DataTable awaiting = Database.ExecuteDataset(@"SELECT htblemailverification.userid, htblusers.name AS uname FROM htblemailverification INNER JOIN htblusers ON htblemailverification.userid = htblusers.userid
                                                    ORDER BY htblusers.name");

            awaitingapproval = "";
            foreach (DataRow dr in awaiting.Rows)
            {
                if (awaitingapproval != "")
                    awaitingapproval = awaitingapproval + ", ";
                awaitingapproval = awaitingapproval + HttpUtility.HtmlEncode(dr["uname"]);
            }
        }
    }
}
