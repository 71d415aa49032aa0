/*
 * Handles administration requests for users and helpdesk agents. It saves an agent's team
 * memberships, deletes or activates an agent, sets a user's role, turns a user into an agent or
 * back, lists agents and the newest team, and collects local Windows accounts that are not yet
 * known. The handlers read parameters from HttpContext.Current.Request and run parameterized
 * queries through Database. Most then write an AuditLog entry, refresh or drop CacheController
 * items, and write their answer straight to the current page's response. Five handlers answer with
 * a JsReturnObject serialized to JSON, with Error and Emsg filled on failure. DeleteAgent and
 * SetUserRole write plain text instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Data;
using System.Management;
using GARTATRO.Enums;
using GARTATRO.Exceptions;
using GARTATRO.Controllers;
using GARTATRO.WS;

namespace GARTATRO.CF
{
    public partial class HelpdeskUsersActions
    {
        /// <summary>
        /// Replaces every team row of the agent that belongs to the user id in request "id" with
        /// the comma-separated "teams" and "leaders" lists. It then returns HTML showing the
        /// resulting teams as one added row. A team id listed in leaders gets webroleid 2, and an
        /// id found only in teams gets webroleid 1. For example, teams "3,5" with leaders "5"
        /// inserts (3,1) and then (5,2).
        /// </summary>
        private static void SaveAgentTeams()
        {

            Page o_p = (Page)HttpContext.Current.Handler;

            HttpContext o_context = HttpContext.Current;

            GARTATRO.WS.Exclude.JsReturnObject o_JsReturn = new GARTATRO.WS.Exclude.JsReturnObject();

            try
            {
                string s_HTML = "";
                int i_UserId = int.Parse(o_context.Request["id"]);
                // Row 0 of this result is read below. A user id with no agent row therefore
                // throws, and the catch block turns that into an error JSON.
                var o_Data = Database.ExecuteDataset(@"SELECT agentid, active FROM htblagents WHERE userid = @p1",Database.NewDBParameter("@p1",i_UserId));
                int i_AgentId = int.Parse(o_Data.Rows[0]["agentid"].ToString());
                // Reads the user id back from the agent id found above. It feeds the name lookup
                // whose result goes into the audit text.
                int i_userid = int.Parse(Database.ExecuteScalar(@"SELECT userid FROM htblagents WHERE agentid = @p2", Database.NewDBParameter("@p2", i_AgentId)).ToString());
                string s_uname = Utils.FixDbNull<string>(Database.ExecuteScalar("Select name from htblUsers  where userid = @userid", Database.NewDBParameter("@userid", i_userid)));
                // RemoveEmptyEntries turns "3,5," into ["3","5"] and an empty value into an empty
                // array. A missing parameter makes Split throw on null, which ends in the catch.
                string[] a_Teams = o_context.Request["teams"].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                string[] a_Leaders = o_context.Request["leaders"].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                // Only an active agent must keep at least one team, so an inactive agent may be
                // saved with an empty list. The check runs before the delete, so a rejected
                // request leaves the existing rows untouched.
                if ((bool)o_Data.Rows[0]["active"] && a_Teams.Length == 0)
                    throw new CustomException("Agents need to belong to at least one team.");

                // Existing memberships are wiped first, so the two request lists become the
                // complete set for this agent.
                Database.ExecuteNonQuery("DELETE FROM htblagentteam WHERE agentid=@p1",
                    Database.NewDBParameter("@p1", i_AgentId));
                foreach (var s_TeamId in a_Teams)
                {
                    // Ids that also appear in leaders are skipped here and inserted once with the
                    // leader role in the next loop. This avoids a member row and a leader row for
                    // the same team.
                    if (!a_Leaders.Contains(s_TeamId))
                    {
                        Database.ExecuteNonQuery("INSERT INTO htblagentteam (agentid,teamid,webroleid) VALUES (@p1,@p2,@p3)",
                            Database.NewDBParameter("@p1", i_AgentId), Database.NewDBParameter("@p2", s_TeamId),Database.NewDBParameter("@p3",1));//members (normal)
                    }
                }
                foreach (var s_TeamId in a_Leaders)
                {
                    Database.ExecuteNonQuery("INSERT INTO htblagentteam (agentid,teamid,webroleid) VALUES (@p1,@p2,@p3)",
                        Database.NewDBParameter("@p1", i_AgentId), Database.NewDBParameter("@p2", s_TeamId), Database.NewDBParameter("@p3", 2));//leaders
                }
                // Grouping by team with MAX(webroleid) yields one row per team. If a team has both
                // a member row and a leader row, the leader value 2 wins.
                DataTable o_Table = Database.ExecuteDataset(@"SELECT htblagentteam.agentid, htblagentteam.teamid, MAX(htblagentteam.webroleid) AS WRI, htblteams.teamname, htblteams.color
                                                FROM htblagentteam JOIN htblteams ON htblagentteam.teamid = htblteams.teamid
                                                WHERE (htblagentteam.agentid = @p1) GROUP BY htblagentteam.teamid, htblteams.teamname, htblteams.color, htblagentteam.agentid", Database.NewDBParameter("@p1", i_AgentId));
                s_HTML = "";
                foreach (DataRow r in o_Table.Rows)
                {
                    // A comma item is placed before every team except the first.
                    if (s_HTML != "")
                        s_HTML += "<li style=\"float: left; color: black;\">,&nbsp;</li>";
                    // Each team is drawn as a small square in its color. Leaders (WRI "2") get a
                    // crown image inside the square, and others get "..". The color and the name
                    // are HTML-encoded before they are written.
                    s_HTML += @"<li style=""float: left; font-size: 6px; width: 12px; height: 12px; border-radius: 1px; background-color: " + HttpUtility.HtmlEncode(r["color"].ToString()) + "; color: " + HttpUtility.HtmlEncode(r["color"].ToString()) + @"; margin-top: 1px;"">" + (r["WRI"].ToString() == "2" ? "<img style=\"float: left; margin-left: -1px;\" src=\"" + General.PathPrefix() + "images/crown.png\" alt=\"\" align=\"absbottom\"/>&nbsp;" : "..") + "</li>";
                    s_HTML += "<li style=\"float: left; color: black; margin-left: 2px;\">" + HttpUtility.HtmlEncode(r["teamname"].ToString()) + "</li>";
                }
                // With no team rows, the empty markup is replaced by "None". The list wrapper is
                // still added around it below.
                if (o_Table.Rows.Count == 0)
                    s_HTML = "<span>None</span>";

                s_HTML += "<br/>";

                // The whole list is sent back as a single one-cell row in AddedRows.
                o_JsReturn.AddedRows.Add(new[] { "<ul style=\"list-style: none; padding: 0px; margin: 0px;\">" + s_HTML + "</ul>"});
                AuditLog.nk(1, "Altered teams for agent: '" + s_uname + "'. (Users)", s_uname,User.Current());
                // Team, Agent and Event cache items are refreshed because membership changes touch
                // all three.
                List<CacheItem> cache = new List<CacheItem>() { CacheItem.Team, CacheItem.Agent, CacheItem.Event };
                CacheController.FillCache(cache);
            }
            catch (Exception ex)
            {
                // The comparison is of the exact type. CustomException messages are meant for the
                // user and are not written to the error log, but every other exception is logged.
                if (ex.GetType() != typeof(CustomException)) ErrorLogging.LogToFile(ex);
                o_JsReturn.Error = true;
                o_JsReturn.Emsg = ex.Message;
            }
            // Clearing the response drops anything already buffered, so only the JSON is sent.
            o_p.Response.Clear();
            o_p.Response.Write(o_JsReturn.GetJson());
        }
        /// <summary>
        /// Deletes the user row for request "userid" only when the agent has no tickets and the
        /// user has no history rows. It then removes the agent's type 1 assignment exclusions and
        /// drops the agent's cache item. On success the user id is written as plain text. On
        /// failure the status is set to 500 and the exception message is written.
        /// </summary>
        private static void DeleteAgent()
        {
            Page o_p = (Page)HttpContext.Current.Handler;

            HttpContext o_context = HttpContext.Current;

            // This parse sits outside the try. A missing or non-numeric userid therefore throws
            // out of the method instead of producing the 500 response below.
            int i_userid = int.Parse(o_context.Request["userid"]);
            int i_AgentId;

            try
            {
                string s_query = @"SELECT agentid FROM htblagents WHERE userid=@p1";
                // A user without an agent row makes Rows[0] throw, which leads to the 500
                // response.
                i_AgentId = int.Parse(Database.ExecuteDataset(s_query, Database.NewDBParameter("@p1", i_userid)).Rows[0][0].ToString());
                s_query = @"SELECT count(ticketid) FROM htblticket WHERE agentid=@p1";

                // A COUNT query returns exactly one row, so Rows[0][0] is safe to read here. Any
                // count above zero stops the deletion.
                if (int.Parse(Database.ExecuteDataset(s_query, Database.NewDBParameter("@p1", i_AgentId)).Rows[0][0].ToString()) > 0)
                    throw new CustomException("This agent still has some tickets.");
                // History is checked by user id here. ToggleAgentStatus instead checks the agentid
                // and agentid2 columns.
                s_query = @"SELECT count(ticketid) FROM htblhistory WHERE userid=@p1";
                if (int.Parse(Database.ExecuteDataset(s_query, Database.NewDBParameter("@p1", i_userid)).Rows[0][0].ToString()) > 0)
                    throw new CustomException("Can't delete an agent with history.");
                // The user row is deleted first. The exclusions that follow are keyed on the agent
                // id read above, so that id must be fetched before anything is removed.
                s_query = @"DELETE FROM htblUsers WHERE userid=@p1";
                Database.ExecuteNonQuery(s_query, Database.NewDBParameter("@p1", i_userid));
                Database.ExecuteNonQuery("DELETE FROM htblassignexclusions WHERE typeid=@p1 AND type=1",
                    Database.NewDBParameter("@p1", i_AgentId));
                o_p.Response.Clear();
                o_p.Response.Write(i_userid);
                CacheController.DeleteCacheItem(CacheItem.Agent, i_AgentId);
                AuditLog.nk(3, "Deleted agent. (Users)",User.Current());
            }
            catch (Exception ex)
            {
                o_p.Response.StatusCode = 500;
                o_p.Response.Write(ex.Message);
            }
        }
        /// <summary>
        /// Sets the active flag of the agent belonging to request "id" to the value of request
        /// "active". Deactivation is refused while the agent is the default agent of a ticket type
        /// or appears in type 5 rule actions. Activation is refused beyond the licensed agent
        /// count, unless the license is a trial, and when the agent has no team. When the target is
        /// the current user, the session is updated to match.
        /// </summary>
        private static void SetAgentActive()
        {
            int i_agent = 0;
            HttpContext o_context = HttpContext.Current;

            int i_selection;
            Page o_P = (Page)HttpContext.Current.Handler;
            GARTATRO.WS.Exclude.JsReturnObject o_JsReturn = new GARTATRO.WS.Exclude.JsReturnObject();

            int i_UserId = int.Parse(o_context.Request["id"]);
            i_selection = int.Parse(o_context.Request["active"]);

            try
            {
                // The agentid in row 0 feeds the later queries. A user with no agent row throws
                // into the catch.
                DataTable o_Table = Database.ExecuteDataset(@"SELECT htblusers.username, htblusers.userdomain, htblagents.agentid FROM htblusers INNER JOIN htblagents ON htblagents.userid = htblusers.userid WHERE htblusers.userid = @p1", Database.NewDBParameter("@p1", i_UserId));

                var i_MaxAgents = User.Current().License.LicensedAgents;

                // Only the value 0 runs these deactivation checks. The activation checks further
                // down test for exactly 1.
                if (i_selection == 0)
                {//deactivating
                    var a_changes = new List<string>();
                    // Joins the names of the ticket types that use this agent as their default
                    // into one list. For example, types A and B give "Default agent of ticket
                    // types: A, B."
                    var s_table = Database.ExecuteDataset(@"SELECT typename FROM htbltickettypes WHERE agentid = @p1", Database.NewDBParameter("@p1", o_Table.Rows[0]["agentid"]));
                    if (s_table.Rows.Count > 0)
                    {
                        string str = "";
                        foreach (DataRow r in s_table.Rows)
                        {
                            if (str != "")
                                str += ", ";
                            str += r[0];
                        }
                        a_changes.Add("Default agent of ticket types: " + str + ".");
                    }

                    // Finds dispatching rules that have an action of type 5 whose typeid is this
                    // agent. Their names are collected the same way as the ticket types above.
                    s_table = Database.ExecuteDataset(@"SELECT htblspecialrules.name FROM htblspecialrulesactions JOIN htblspecialrules on htblspecialrules.ruleid = htblspecialrulesactions.ruleid WHERE type = 5 AND typeid = @p1", Database.NewDBParameter("@p1", o_Table.Rows[0]["agentid"]));
                    if (s_table.Rows.Count > 0)
                    {
                        string str = "";
                        foreach (DataRow r in s_table.Rows)
                        {
                            if (str != "")
                                str += ", ";
                            str += r[0];
                        }
                        a_changes.Add("Linked to ticket dispatching rules: " + str + ".");
                    }
                    // Any links found are combined into one HTML message and thrown as a
                    // CustomException. The user sees the message, nothing is logged, and the agent
                    // row is not updated.
                    if (a_changes.Count > 0)
                    {
                        string s_msg = "<p>This agent is still linked to the following configurated options:</p><ul>";
                        foreach (string str in a_changes)
                        {
                            s_msg += "<li>" + str + "</li>";
                        }
                        s_msg += "</ul>";

                        throw new CustomException(s_msg);
                    }
                }
                int i_AuserId;
                // Trial licenses skip the limit. The count covers active agents whose userid is
                // above 0. Example: with 5 licensed agents and 5 active, activation is refused;
                // with 4 active, it goes ahead.
                if (!User.Current().License.AgentTrial)
                {
                    i_AuserId = int.Parse(Database.ExecuteScalar(@"SELECT COUNT(agentid) FROM htblagents INNER JOIN htblusers ON htblusers.userid = htblagents.userid WHERE (active = 1) AND htblusers.userid > 0").ToString());
                    // Deactivation is never blocked by the license limit.
                    if (i_selection == 1 && i_MaxAgents <= i_AuserId)
                    {//Trying to activate an agent past the licensed agent limit
                        throw new CustomException("You do not have enough licenses to activate another agent.");
                    }
                }
                if (i_selection == 1)
                {
                    // Activation requires at least one team row. This matches the rule
                    // SaveAgentTeams enforces for active agents.
                    DataTable o_teamdt = Database.ExecuteDataset(@"SELECT teamid FROM htblagentteam WHERE agentid = @p1", Database.NewDBParameter("@p1", o_Table.Rows[0]["agentid"]));
                    if (o_teamdt.Rows.Count == 0)
                        throw new CustomException("Agents need to belong to at least one team.");
                }
                // The previous state is read before the update so the audit entry can record both
                // the old and the new value.
                bool b_wasactive = (bool)Database.ExecuteScalar("Select active from htblAgents where userid = @userid", Database.NewDBParameter("@userid", i_UserId));
                var s_uname = Utils.FixDbNull<string>(Database.ExecuteScalar("Select name from htblUsers  where userid = @userid", Database.NewDBParameter("@userid", i_UserId)));
                // disabledbysystem is reset to 0 whether the agent is being activated or
                // deactivated.
                Database.ExecuteNonQuery(@"UPDATE htblAgents SET active=@p1, disabledbysystem=0 WHERE userid=@p2",
                    Database.NewDBParameter("@p1", i_selection), Database.NewDBParameter("@p2", i_UserId));
                AuditLog.nk(1, "Altered 'Active' checkbox in Users table, row '" + s_uname + "'.", b_wasactive, Convert.ToBoolean(i_selection),User.Current(),"checkbox");

                //check if current user changes active state of himself
                i_agent = int.Parse(Database.ExecuteScalar("SELECT agentid FROM htblagents where userid = @p1", Database.NewDBParameter("@p1", i_UserId)).ToString());
                // User ids are compared as strings. The session changes below apply only when
                // users change their own active state.
                if (User.Current().UserID.ToString() == o_context.Request["id"])
                {
                    if (i_selection == 1)
                    {
                        // When users reactivate themselves, AgentID is set and the agent config is
                        // loaded into the session. If no config row exists, one is inserted with
                        // every email flag 0. The session instead receives a one-row table with
                        // every column set to 1.
                        User.Current().AgentID = i_agent;

                        DataTable ds = Database.ExecuteDataset("SELECT * FROM htblagentconfig WHERE agentid = @p1", Database.NewDBParameter("@p1", User.Current().AgentID));
                        if (ds.Rows.Count == 0)
                        {
                            Database.ExecuteNonQuery("INSERT htblagentconfig " +
                                "([agentid],[emailonassigned],[emailonagentupdate],[emailonclientupdate],[emailonstatechange],[emailonmyupdate],[emailoncreation]) " +
                                "VALUES (@p1,0,0,0,0,0,0)", Database.NewDBParameter("@p1", User.Current().AgentID));
                            ds.Rows.Add(ds.NewRow());
                            foreach (DataColumn col in ds.Columns)
                            {
                                ds.Rows[0][col.ColumnName] = 1;
                            }
                        }
                        o_context.Session["agentconfig"] = ds;
                        HelpdeskActions2.cmz(false);
                    }
                    else
                    {
                        // When users deactivate themselves, AgentID becomes 0 and their saved
                        // custom filters are deleted.
                        User.Current().AgentID = 0;
                        Database.ExecuteNonQuery("DELETE FROM htblsavedcustomfilters WHERE userid=@p1",
                            Database.NewDBParameter("@p1", i_UserId));
                        if (o_context.Request["id"] == User.Current().UserID.ToString())
                            HelpdeskActions2.cmz(false);
                    }
                    // Inactive follows the selection, and the open tabs kept in the session are
                    // reset.
                    User.Current().Inactive = i_selection == 0;
                    o_context.Session["opentabs"] = null;
                }
                // The agent id is read whatever the target is, so the cache refresh runs even when
                // the current user was not affected.
                CacheController.UpdateCacheItem(CacheItem.Agent, i_agent);
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(CustomException)) ErrorLogging.LogToFile(ex);
                o_JsReturn.Error = true;
                o_JsReturn.Emsg = ex.Message;
            }
            o_P.Response.Clear();
            o_P.Response.Write(o_JsReturn.GetJson());
        }
        /// <summary>
        /// Sets the role of request "userid" from request "permissionselect" and refreshes the
        /// Client cache item. On success it writes "ok". On failure it writes only the exception
        /// message, with no status code change, so the caller must tell the two outcomes apart by
        /// the text.
        /// </summary>
        private static void SetUserRole()
        {
            HttpContext o_context = HttpContext.Current;

            Page o_p = (Page)HttpContext.Current.Handler;

            // These parses sit outside the try, so bad values throw out of the method instead of
            // writing a message.
            int i_userid = int.Parse(o_context.Request["userid"]);
            int i_role = int.Parse(o_context.Request["permissionselect"]);

            try
            {
                var s_uname = Utils.FixDbNull<string>(Database.ExecuteScalar("Select name from htblUsers  where userid = @userid", Database.NewDBParameter("@userid", int.Parse(o_context.Request["userid"]))));
                // A value of 0 stores NULL, so the user has no role. Example: permissionselect 3
                // stores roleid 3, and 0 stores NULL.
                Database.ExecuteNonQuery(@"UPDATE htblusers SET roleid=@p1 WHERE userid=@p2",
                    Database.NewDBParameter("@p1", i_role != 0 ? (object)i_role : DBNull.Value), Database.NewDBParameter("@p2", i_userid));
                o_p.Response.Write("ok");
                CacheController.UpdateCacheItem(CacheItem.Client, i_userid);
                AuditLog.nk(1, "Altered 'Role' in users table, row '" + s_uname + "'. (Users)",User.Current());
            }
            catch (Exception ex)
            {
                o_p.Response.Write(ex.Message);
            }

        }
        /// <summary>
        /// When "toagent" is "1", makes the user in request "id" an agent. Otherwise it removes the
        /// user's agent status. Emsg carries the result even on success. When adding, it is 1 if
        /// the agent was created active and 0 if created inactive for lack of a license. When
        /// removing, it is the removed agent id.
        /// </summary>
        private static void ToggleAgentStatus()
        {
            HttpContext o_context = HttpContext.Current;

            int new_userid, i_resend = 0;
            DataTable ds;
            GARTATRO.WS.Exclude.JsReturnObject o_JsReturn = new GARTATRO.WS.Exclude.JsReturnObject();
            Page o_p = (Page)HttpContext.Current.Handler;

            try
            {
                string s_uname = Utils.FixDbNull<string>(Database.ExecuteScalar("select name from htblusers where userid = @userid", Database.NewDBParameter("@userid", int.Parse(o_context.Request["id"]))));
                if (o_context.Request["toagent"] == "1")
                {
                    int i_MaxAgents = User.Current().License.LicensedAgents;
                    // Teams and leaders are separated by semicolons here, unlike the commas used
                    // in SaveAgentTeams.
                    string[] teams = o_context.Request["teams"].Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                    string[] webr = o_context.Request["leaders"].Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                    // An empty team list is rejected before any row is inserted.
                    if (teams.Length == 0)
                        throw new CustomException("Agents need to belong to at least one team.");
                    int i_AuserId;
                    if (!User.Current().License.AgentTrial)
                    {
                        i_AuserId = int.Parse(Database.ExecuteScalar(@"SELECT COUNT(agentid) FROM htblagents INNER JOIN htblusers ON htblusers.userid = htblagents.userid WHERE (active = 1) AND htblusers.userid > 0").ToString());
                        // If a license is free, the agent is inserted active and i_resend becomes
                        // 1. Otherwise it is inserted inactive and i_resend stays 0. Example: with
                        // 5 licensed and 4 active, the new agent starts active. Under a trial the
                        // agent is always inserted active.
                        if (i_MaxAgents > i_AuserId)
                        {
                            // The out value is used below as the agent id for the team rows, the
                            // config row and the cache key.
                            Database.ExecuteInsert(@"INSERT htblAgents (userid,active) VALUES (@p1,1)", out new_userid, Database.NewDBParameter("@p1", o_context.Request["id"]));
                            i_resend = 1;
                        }
                        else
                        {
                            Database.ExecuteInsert(@"INSERT htblAgents (userid,active) VALUES (@p1,0)", out new_userid, Database.NewDBParameter("@p1", o_context.Request["id"]));
                        }
                    }
                    else
                    {
                        Database.ExecuteInsert(@"INSERT htblAgents (userid,active) VALUES (@p1,1)", out new_userid, Database.NewDBParameter("@p1", o_context.Request["id"]));
                        i_resend = 1;
                    }
                    // Every team id gets a member row and every leader id gets its own leader row,
                    // so a team in both lists gets two rows. The MAX grouping in SaveAgentTeams'
                    // display query reduces such a pair to the leader role.
                    foreach (string s_Team in teams)
                    {
                        Database.ExecuteNonQuery("INSERT INTO htblagentteam (agentid,teamid,webroleid) VALUES (@p1,@p2,@p3)", Database.NewDBParameter("@p1", new_userid), Database.NewDBParameter("@p2", s_Team), Database.NewDBParameter("@p3", 1));
                    }
                    foreach (string s_Leader in webr)
                    {
                        Database.ExecuteNonQuery("INSERT INTO htblagentteam (agentid,teamid,webroleid) VALUES (@p1,@p2,@p3)", Database.NewDBParameter("@p1", new_userid), Database.NewDBParameter("@p2", s_Leader), Database.NewDBParameter("@p3", 2));
                    }
                    // The new agent starts with every email notification flag off.
                    Database.ExecuteNonQuery(@"INSERT htblagentconfig " + "([agentid],[emailonassigned],[emailonagentupdate],[emailonclientupdate],[emailonstatechange],[emailonmyupdate],[emailoncreation]) " + "VALUES (@p1,0,0,0,0,0,0)", Database.NewDBParameter("@p1", new_userid));
                    // bhc runs with the user id only when the user has no custom ticket filter
                    // rows yet.
                    if (Database.ExecuteDataset(@"SELECT filterid FROM htblcustomticketfilters WHERE userid = @p1", Database.NewDBParameter("@p1", o_context.Request["id"])).Rows.Count == 0)
                    {
                        bhc(int.Parse(o_context.Request["id"]));
                    }
                    // When users make themselves an agent, their session gets the new AgentID and
                    // agent config, and the open tabs are reset.
                    if (o_context.Request["id"] == User.Current().UserID.ToString())
                    {
                        User.Current().AgentID = int.Parse(Database.ExecuteScalar("SELECT agentid FROM htblagents where userid = @p1", Database.NewDBParameter("@p1", o_context.Request["id"])).ToString());

                        ds = Database.ExecuteDataset("SELECT * FROM htblagentconfig WHERE agentid = @p1", Database.NewDBParameter("@p1", User.Current().AgentID));
                        if (ds.Rows.Count == 0)
                        {
                            Database.ExecuteNonQuery("INSERT htblagentconfig " +
                                "([agentid],[emailonassigned],[emailonagentupdate],[emailonclientupdate],[emailonstatechange],[emailonmyupdate],[emailoncreation]) " +
                                "VALUES (@p1,0,0,0,0,0,0)", Database.NewDBParameter("@p1", User.Current().AgentID));
                            ds.Rows.Add(ds.NewRow());
                            foreach (DataColumn col in ds.Columns)
                            {
                                ds.Rows[0][col.ColumnName] = 1;
                            }
                        }
                        o_context.Session["agentconfig"] = ds;
                        o_context.Session["opentabs"] = null;
                        HelpdeskActions2.cmz(false);
                    }
                    AuditLog.nk(1, "Made user '" + s_uname + "' an agent. (Users)", User.Current());
                    CacheController.UpdateCacheItem(CacheItem.Agent, new_userid);
                }
                else
                {
                    // In the removal path i_resend holds the agent id. A user with no agent row
                    // throws into the catch.
                    i_resend = int.Parse(Database.ExecuteDataset(@"SELECT agentid FROM htblagents WHERE userid=@p1", Database.NewDBParameter("@p1", o_context.Request["id"])).Rows[0][0].ToString());
                    // Removal is refused while any ticket, or any history row in the agentid or
                    // agentid2 column, still refers to this agent.
                    if (Database.ExecuteDataset("SELECT ticketid FROM htblticket WHERE agentid=@p1", Database.NewDBParameter("@p1", i_resend)).Rows.Count > 0)
                        throw new CustomException("This agent still has some tickets.");
                    if (Database.ExecuteDataset(@"SELECT histid FROM htblhistory WHERE agentid = @p1", Database.NewDBParameter("@p1", i_resend)).Rows.Count > 0)
                        throw new CustomException("Please transfer this agent's data to a different agent first.");
                    if (Database.ExecuteDataset(@"SELECT histid FROM htblhistory WHERE agentid2 = @p1", Database.NewDBParameter("@p1", i_resend)).Rows.Count > 0)
                        throw new CustomException("Please transfer this agent's data to a different agent first.");
                    // Ticket types that use this agent as their default are set to NULL instead of
                    // blocking removal. SetAgentActive blocks deactivation in the same case.
                    Database.ExecuteNonQuery(@"UPDATE htbltickettypes SET agentid = NULL WHERE agentid=@p1", Database.NewDBParameter("@p1", i_resend));
                    // Team rows and the agent row go first. The exclusions and the saved filters
                    // follow, keyed on the agent id and the user id.
                    Database.ExecuteNonQuery("DELETE FROM htblAgentTeam WHERE agentid=@p1", Database.NewDBParameter("@p1", i_resend));
                    Database.ExecuteNonQuery("DELETE FROM htblAgents WHERE userid=@p1", Database.NewDBParameter("@p1", o_context.Request["id"]));
                    Database.ExecuteNonQuery("DELETE FROM htblassignexclusions WHERE typeid=@p1 AND type=1",
                        Database.NewDBParameter("@p1", i_resend));
                    Database.ExecuteNonQuery("DELETE FROM htblsavedcustomfilters WHERE userid=@p1",
                        Database.NewDBParameter("@p1", o_context.Request["id"]));
                    if (o_context.Request["id"] == User.Current().UserID.ToString())
                        HelpdeskActions2.cmz(false);
                    // If the removed agent is the current user's own agent, AgentID is cleared.
                    if (User.Current().IsAgent() && User.Current().AgentID.ToString() == i_resend.ToString())
                        User.Current().AgentID = 0;
                    AuditLog.nk(1, "Made agent '" + s_uname + "' a user. (Users)",User.Current());
                    CacheController.DeleteCacheItem(CacheItem.Agent, i_resend);
                }
                // On success Error stays false and Emsg holds the result value described above.
                o_JsReturn.Emsg = i_resend.ToString();
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(CustomException)) ErrorLogging.LogToFile(ex);
                o_JsReturn.Emsg = ex.Message;
                o_JsReturn.Error = true;
            }
            o_p.Response.Write(o_JsReturn.GetJson());
        }
        /// <summary>
        /// Returns [userid, name] pairs for agents whose user id is greater than request
        /// "lastfound", with the highest agent id first. Any exception is swallowed and nothing is
        /// written.
        /// </summary>
        private static void ListAgentUsers()
        {
            HttpContext o_context = HttpContext.Current;

            try
            {
                // Rows are filtered by user id but sorted by agent id.
                DataTable o_Table = Database.ExecuteDataset(@"SELECT htblUsers.userid, htblUsers.name FROM htblagents INNER JOIN
                                                    htblUsers ON htblagents.userid = htblUsers.userid WHERE htblUsers.userid > @p1
                                                    ORDER BY htblagents.agentid DESC", Database.NewDBParameter("@p1", int.Parse(o_context.Request["lastfound"])));

                GARTATRO.WS.Exclude.JsReturnObject o_JsReturn = new GARTATRO.WS.Exclude.JsReturnObject();
                foreach (DataRow r in o_Table.Rows)
                {
                    string[] s_Ar = new string[2];
                    s_Ar[0] = r[0].ToString();
                    s_Ar[1] = r[1].ToString();
                    o_JsReturn.AddedRows.Add(s_Ar);
                }
                o_context.ClearError();
                o_context.Response.Write(o_JsReturn.GetJson());
            }
            catch
            {
            }
        }
        /// <summary>
        /// Returns the team with the highest teamid as [teamid, teamname]. With no teams, Rows[0]
        /// throws, the catch swallows it, and nothing is written.
        /// </summary>
        private static void GetLatestTeam()
        {
            try
            {
                DataTable o_Table = Database.ExecuteDataset("SELECT TOP 1 htblTeams.teamid, htblTeams.teamname FROM htblTeams ORDER BY htblTeams.teamid DESC");
                GARTATRO.WS.Exclude.JsReturnObject o_JsReturn = new GARTATRO.WS.Exclude.JsReturnObject();
                string[] s_Ar = new string[2];
                s_Ar[0] = o_Table.Rows[0][0].ToString();
                s_Ar[1] = o_Table.Rows[0][1].ToString();
                o_JsReturn.AddedRows.Add(s_Ar);
                HttpContext o_context = HttpContext.Current;
                o_context.ClearError();
                o_context.Response.Write(o_JsReturn.GetJson());
            }
            catch
            {
            }
        }

        /// <summary>
        /// Builds a new table of local accounts from CheckNTUser.LocalAccounts that match no
        /// existing username and domain pair, ignoring case. Because the parameter is passed by
        /// ref, the caller's variable is replaced by the new table. The searcher is disposed in the
        /// outer finally.
        /// </summary>
        static void LoadLocalWindowsAccounts(ref DataTable o_table)
        {
            HttpContext o_context = HttpContext.Current;
            // Only enabled local accounts are listed. WMI's search is not implemented on Mono: the
            // Windows-account stand-in hands on the accounts (Name, Domain).
            ManagementObjectSearcher ob = new ManagementObjectSearcher("select Caption,Domain,Name from win32_UserAccount WHERE LocalAccount=True AND Disabled = False");
            try
            {
                DataTable coll = CheckNTUser.LocalAccounts();
                try
                {
                    o_table = new DataTable();

                    //Creating all columns for datatable
                    o_table.Columns.Add("Name");
                    o_table.Columns.Add("Username");
                    o_table.Columns.Add("UserDomain");
                    o_table.Columns.Add("UPN");
                    o_table.Columns.Add("Displayname");

                    //Temporary table used to gather all users from the domain which already exist in Ralvorix
                    DataTable temp_table = new DataTable();

                    // For "addlocalagents" the comparison uses only users that have agent rows, so
                    // a user who exists but is not an agent is still listed. Any other action
                    // compares against all users.
                    if (o_context.Request["action"] == "addlocalagents")
                    {
                        // The RIGHT OUTER JOIN keeps every agent row, even one without a matching
                        // user.
                        temp_table = Database.ExecuteDataset("SELECT  DISTINCT htblusers.username, htblusers.userdomain FROM htblusers RIGHT OUTER JOIN htblagents on htblagents.userid = htblusers.userid");
                    }
                    else
                    {
                        temp_table = Database.ExecuteDataset("SELECT  DISTINCT htblusers.username, htblusers.userdomain FROM htblusers");
                    }



                    //Go through the collection with users. For each user test if the user already exists in the system (based on username and domain)
                    foreach (DataRow m in coll.Rows)
                    {
                        // Each account is checked against every existing row. Example: account
                        // Name "Bob" with Domain "PC1" matches row "bob"/"pc1" and is left out.
                        bool newuser = true;
                        foreach (DataRow r in temp_table.Rows)
                        {
                            if ((r["username"].ToString().ToLower() == m["Name"].ToString().ToLower()) && (r["userdomain"].ToString().ToLower() == m["Domain"].ToString().ToLower()))
                            {
                                newuser = false;
                            }
                        }

                        object[] s_ar;

                        //If the user doesn't already exist, add him to the datatable
                        if (newuser)
                        {
                            // The five values follow the column order Name, Username, UserDomain,
                            // UPN and Displayname. The account name fills the name, username and
                            // display name, and UPN is left empty.
                            s_ar = new object[5];
                            s_ar[0] = m["Name"];
                            s_ar[1] = m["Name"];
                            s_ar[2] = m["Domain"];
                            s_ar[3] = "";
                            s_ar[4] = m["Name"];

                            o_table.Rows.Add(s_ar);
                        }
                    }
                }
                finally
                {
                    // The account table is disposed even if the comparison throws.
                    if (coll != null)
                        ((IDisposable)coll).Dispose();
                }
            }
            finally
            {
                ((IDisposable)ob).Dispose();
            }
        }
    }
}
