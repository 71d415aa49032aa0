/*
 * Applies an edit form posted for one ticket and writes the outcome back as JSON. The handler
 * first snapshots the ticket's stored priority, state, agent, type and team, then resolves each
 * requested value against that snapshot and the caller's permissions. For agents it updates the
 * ticket row, team link, SLA recalculation, agent assignment and subscribers. For every caller it
 * then saves custom fields, applies one SLA option and logs a state change. Almost every change
 * inserts a row into htblhistory, and the key of the last inserted row becomes the ticket's
 * histid. Any exception is turned into an error flag and message in the same JSON reply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Data;
using GARTATRO.Enums;
using LS.Exceptions;
using GARTATRO.WS.Exclude;

namespace GARTATRO.WS
{
    public partial class HelpdeskActions
    {
        /// <summary>
        /// Reads every input from the current request rather than from parameters, so the request
        /// form must carry tid, agent, customfields, customfieldsIndependant and
        /// deletedCustomFields; a missing one makes int.Parse or Split throw, which ends in the
        /// catch block and an error reply.
        /// </summary>
        private static void UpdateTicket()
        {
            // The response is written through the page handler at the end, in both the success and
            // the error path.
            Page page = (Page)HttpContext.Current.Handler;

            HttpContext context = HttpContext.Current;
            // Collects the reply: a DeleteNotification value on success, or Error and Emsg on
            // failure.
            JsReturnObject retObject = new JsReturnObject();

            // Shared ten-parameter history insert used for the priority, type, team, unassign and
            // state entries; the typeid in @p3 and the status in @p10 are the only values that
            // differ between those uses.
            string histQuery = "INSERT htblhistory (userid, ticketid, typeid, ticketstateid, tickettypeid, priority, teamid, agentid, userid2, status) VALUES (@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10)";

            try
            {
                // A missing or non-numeric tid throws here, before anything is written.
                int ticketid = int.Parse(context.Request["tid"]);
                // Stays 0 unless some ExecuteInsert below runs; every insert overwrites it, so it
                // ends up holding the key of the last history row written in this request.
                int histKey = 0;

                IDbDataParameter[] dbp = new IDbDataParameter[1];
                dbp[0] = Database.NewDBParameter("@p1", ticketid);

                // Snapshot taken before any update and never refreshed, so every later "did it
                // change" test compares against the state at request start. The inner join means a
                // ticket with no htblticketteam row has no result row, and Rows[0] throws.
                DataRow oldData = Database.ExecuteDataset("SELECT htblticket.priority, htblticket.ticketstateid, htblticket.agentid, htblticket.tickettypeid, htblticket.deadline, htblticketteam.teamid " +
                                                            "FROM htblticket JOIN htblticketteam ON htblticketteam.ticketid = htblticket.ticketid WHERE htblticket.ticketid=@p1", dbp).Rows[0];

                // Set only by the priority, type, agent assignment, subscriber and state history
                // entries; it decides the DeleteNotification reply and whether the user's cached
                // notification for the ticket is removed.
                bool newHistEntry = false;

                // Each of priority, state and type falls back to the stored value when the user
                // lacks the matching permission or the field is absent, so an unchanged value
                // later produces no history row. Example: a user without AlterPriority who posts
                // priority=5 keeps the snapshot priority.
                int priority = User.Current().IsInRole(Permission.AlterPriority) && context.Request["priority"] != null ? int.Parse(context.Request["priority"]) : (int)oldData["priority"];
                int state = User.Current().IsInRole(Permission.AlterStates) && context.Request["state"] != null ? int.Parse(context.Request["state"]) : (int)oldData["ticketstateid"];
                // Unlike the neighbouring fields, team needs no permission; only its absence from
                // the request keeps the stored team.
                int team = context.Request["team"] != null ? int.Parse(context.Request["team"]) : (int)oldData["teamid"];
                int ttype = User.Current().IsInRole(Permission.AlterType) && context.Request["ttype"] != null ? int.Parse(context.Request["ttype"]) : (int)oldData["tickettypeid"];
                // Required: a missing agent value throws here. Values other than a positive id or
                // -1 lead to neither assignment branch below.
                int agentId = int.Parse(context.Request["agent"]); // -1 for unassigned
                // Expected as comma-separated "userid|type" pairs such as "12|1,15|0". With the
                // permission the field must be present, since Split on a missing value throws;
                // without it the list is empty and the subscriber section below is skipped anyway.
                string[] subscribers = User.Current().IsInRole(Permission.AlterSubscribers) ? context.Request["editfrmsubscribers"].Split(',') : new string[] { };

                int currentUserId = User.Current().AgentID;

                // Everything in this block (ticket row, team, SLA recalculation, agent and
                // subscribers) runs only for agents with a nonzero AgentID; other callers go
                // straight to custom fields, SLA options and the state check.
                if (User.Current().IsAgent() && currentUserId != 0)
                {
                    // check if the user is allowed to adjust the sla
                    if (context.Request["recalculatesla"] == "on") // don't perform check if sla is not recalculated
                    {
                        // Recalculating the SLA requires a row for this agent with webroleid 2 in
                        // a team linked to this ticket; the parameters are matched by name, so
                        // their order in the array does not matter.
                        if (!User.Current().IsAgent() || Database.ExecuteDataset("SELECT htblagentteam.webroleid FROM htblagentteam INNER JOIN htblticketteam " +
                           "On htblticketteam.teamid = htblagentteam.teamid WHERE htblagentteam.webroleid = 2 AND htblagentteam.agentid = @p2 AND htblticketteam.ticketid = @p3", new IDbDataParameter[] { Database.NewDBParameter("@p3", ticketid), Database.NewDBParameter("@p2", User.Current().AgentID) }).Rows.Count == 0)
                        {
                            // Thrown as CustomException so the catch block returns the message to
                            // the client without writing it to the error log.
                            throw new CustomException("Teamleaders can only adjust the SLA of their own teams.");
                        }
                    }

                    // Team is not part of this update because it lives in htblticketteam and is
                    // handled separately below; websitechange and updated are set on every agent
                    // save, even if no value changed.
                    string updateQuery = "UPDATE htblticket SET priority=@priority,ticketstateid=@state, tickettypeid=@type, websitechange=1,updated=GETDATE() WHERE ticketid=@tid";

                    Database.ExecuteDataset(updateQuery, new IDbDataParameter[] { Database.NewDBParameter("@tid", ticketid), Database.NewDBParameter("@priority", priority),
                        Database.NewDBParameter("@state", state), Database.NewDBParameter("@type", ttype) });

                    /*********************************
                     * HISTORY
                     *********************************/
                    DataTable ticketdt = Database.ExecuteDataset("SELECT htblticket.ticketid, htblticket.ticketstateid, htblticket.tickettypeid, htblticket.priority, htblticketteam.teamid, htblticket.agentid, " +
                       "htblticket.fromuserid FROM htblticket INNER JOIN htblticketteam ON htblticketteam.ticketid = htblticket.ticketid WHERE htblticket.ticketid = @p1",
                       new IDbDataParameter[1] { Database.NewDBParameter("@p1", ticketid) });

                    // Log changed priority and type
                    if ((int)oldData["priority"] != priority)
                    {
                        // Priority changed: logs typeid 3 with status 1. The row carries the
                        // values re-read after the update, so it records the new priority, not the
                        // old one.
                        string histQueryChange = histQuery;
                        Database.ExecuteInsert(histQueryChange, out histKey, new IDbDataParameter[10] { Database.NewDBParameter("@p1", User.Current().UserID), Database.NewDBParameter("@p2", ticketid), Database.NewDBParameter("@p3", 3), Database.NewDBParameter("@p4", ticketdt.Rows[0]["ticketstateid"]), Database.NewDBParameter("@p5", ticketdt.Rows[0]["tickettypeid"]), Database.NewDBParameter("@p6", ticketdt.Rows[0]["priority"]), Database.NewDBParameter("@p7", ticketdt.Rows[0]["teamid"]), Database.NewDBParameter("@p8", ticketdt.Rows[0]["agentid"]), Database.NewDBParameter("@p9", ticketdt.Rows[0]["fromuserid"]), Database.NewDBParameter("@p10", 1) });
                        newHistEntry = true;
                    }

                    // Type changed: logs typeid 2 with status 0, again from the post-update read.
                    if ((int)oldData["tickettypeid"] != ttype)
                    {
                        string histQueryChange = histQuery;
                        Database.ExecuteInsert(histQueryChange, out histKey, new IDbDataParameter[10] { Database.NewDBParameter("@p1", User.Current().UserID), Database.NewDBParameter("@p2", ticketid), Database.NewDBParameter("@p3", 2), Database.NewDBParameter("@p4", ticketdt.Rows[0]["ticketstateid"]), Database.NewDBParameter("@p5", ticketdt.Rows[0]["tickettypeid"]), Database.NewDBParameter("@p6", ticketdt.Rows[0]["priority"]), Database.NewDBParameter("@p7", ticketdt.Rows[0]["teamid"]), Database.NewDBParameter("@p8", ticketdt.Rows[0]["agentid"]), Database.NewDBParameter("@p9", ticketdt.Rows[0]["fromuserid"]), Database.NewDBParameter("@p10", 0) });
                        newHistEntry = true;
                    }

                    // Read before writing the team so the value here is still the old team, which
                    // the change test further down relies on.
                    DataTable teaminfo = Database.ExecuteDataset("select teamid from htblticketteam WHERE ticketid=@tid", new IDbDataParameter[] { Database.NewDBParameter("@tid", ticketid) });

                    // Inserts a team link when none exists, otherwise overwrites the single
                    // existing link; this leaves one team per ticket either way.
                    if (teaminfo.Rows.Count == 0)
                    {
                        Database.ExecuteDataset("INSERT INTO htblticketteam(teamid,ticketid) VALUES(@team,@tid)", new IDbDataParameter[] { Database.NewDBParameter("@tid", ticketid), Database.NewDBParameter("@team", team) });
                    }
                    else
                    {
                        Database.ExecuteDataset("UPDATE htblticketteam SET teamid=@team WHERE ticketid=@tid", new IDbDataParameter[] { Database.NewDBParameter("@tid", ticketid), Database.NewDBParameter("@team", team) });
                    }

                    // Compares as strings because the column value is an object; when the team
                    // differs, the ticket is re-read so the history row shows the new teamid, and
                    // ticketdt keeps this fresher data for later entries.
                    if (teaminfo.Rows.Count == 0 || teaminfo.Rows[0][0].ToString() != team.ToString())
                    {
                        // add to history
                        ticketdt = Database.ExecuteDataset("SELECT htblticket.ticketid, htblticket.ticketstateid, htblticket.tickettypeid, htblticket.priority, htblticketteam.teamid, htblticket.agentid, " +
                          "htblticket.fromuserid FROM htblticket INNER JOIN htblticketteam ON htblticketteam.ticketid = htblticket.ticketid WHERE htblticket.ticketid = @p1", new IDbDataParameter[1] { Database.NewDBParameter("@p1", ticketid) });

                        string histQueryChange = histQuery;
                        // Team change is logged as typeid 4 with status 0 and does not set
                        // newHistEntry.
                        Database.ExecuteInsert(histQueryChange, out histKey, new IDbDataParameter[10] { Database.NewDBParameter("@p1", User.Current().UserID), Database.NewDBParameter("@p2", ticketid), Database.NewDBParameter("@p3", 4), Database.NewDBParameter("@p4", ticketdt.Rows[0]["ticketstateid"]), Database.NewDBParameter("@p5", ticketdt.Rows[0]["tickettypeid"]), Database.NewDBParameter("@p6", ticketdt.Rows[0]["priority"]), Database.NewDBParameter("@p7", ticketdt.Rows[0]["teamid"]), Database.NewDBParameter("@p8", ticketdt.Rows[0]["agentid"]), Database.NewDBParameter("@p9", ticketdt.Rows[0]["fromuserid"]), Database.NewDBParameter("@p10", 0) });
                    }

                    // Same flag that triggered the permission check above, so reaching this point
                    // already means the caller passed that check.
                    if (context.Request["recalculatesla"] == "on")
                    {
                        // Loads the fields ApplySlaToTickets works from, including the requester's
                        // company and department and the database time as datenow.
                        DataTable dr = Database.ExecuteDataset("SELECT htblticket.ticketid, htblticket.subject, htblticket.tickettypeid, htblticket.date, htblticket.ticketstateid, htblticket.priority, htblticket.sourceid, htblticket.fromuserid, htblusers.company, htblusers.department,\r\n" +
                            "GETDATE() AS datenow, htblticket.slaname, htblticket.slainitial, htblticket.slaresolved FROM htblticket INNER JOIN htblusers ON htblticket.fromuserid = htblusers.userid WHERE ticketid = @p1", new IDbDataParameter[1] { Database.NewDBParameter("@p1", ticketid) });

                        // The nowdate flag is handed through unchanged; how it alters the
                        // calculation is decided inside ApplySlaToTickets.
                        ApplySlaToTickets(dr, context.Request["nowdate"] == "on");

                        // Only logs when the recalculation left an SLA name on the ticket; the
                        // name is read again from the database and stored in the action column of
                        // a typeid 26 entry.
                        if (Database.ExecuteScalar("SELECT slaname FROM htblticket WHERE ticketid = @p1", new IDbDataParameter[] { Database.NewDBParameter("@p1", ticketid) }).ToString() != "")
                        {
                            Database.ExecuteInsert("INSERT htblhistory (userid, ticketid, typeid, ticketstateid, tickettypeid, priority, teamid, agentid, userid2, action, status) VALUES (@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11)", out histKey, new IDbDataParameter[11] { Database.NewDBParameter("@p1", User.Current().UserID), Database.NewDBParameter("@p2", ticketid), Database.NewDBParameter("@p3", 26), Database.NewDBParameter("@p4", ticketdt.Rows[0]["ticketstateid"]), Database.NewDBParameter("@p5", ticketdt.Rows[0]["tickettypeid"]), Database.NewDBParameter("@p6", ticketdt.Rows[0]["priority"]), Database.NewDBParameter("@p7", ticketdt.Rows[0]["teamid"]), Database.NewDBParameter("@p8", ticketdt.Rows[0]["agentid"]), Database.NewDBParameter("@p9", ticketdt.Rows[0]["fromuserid"]), Database.NewDBParameter("@p10", Database.ExecuteScalar("SELECT slaname FROM htblticket WHERE ticketid = @p1", new IDbDataParameter[] { Database.NewDBParameter("@p1", ticketid) }).ToString()), Database.NewDBParameter("@p11", 1) });
                        }
                    }

                    // Logs typeid 35 first, while ticketdt still holds the assigned agent, then
                    // clears agentid; reversing the order would record the agent as empty.
                    if (context.Request["unassignagent"] == "on")
                    {
                        Database.ExecuteInsert(histQuery, out histKey, new IDbDataParameter[10] { Database.NewDBParameter("@p1", User.Current().UserID), Database.NewDBParameter("@p2", ticketid), Database.NewDBParameter("@p3", 35), Database.NewDBParameter("@p4", ticketdt.Rows[0]["ticketstateid"]), Database.NewDBParameter("@p5", ticketdt.Rows[0]["tickettypeid"]), Database.NewDBParameter("@p6", ticketdt.Rows[0]["priority"]), Database.NewDBParameter("@p7", ticketdt.Rows[0]["teamid"]), Database.NewDBParameter("@p8", ticketdt.Rows[0]["agentid"]), Database.NewDBParameter("@p9", ticketdt.Rows[0]["fromuserid"]), Database.NewDBParameter("@p10", 1) });
                        Database.ExecuteNonQuery("UPDATE htblticket SET agentid = NULL WHERE ticketid = @p1", new IDbDataParameter[1] { Database.NewDBParameter("@p1", ticketid) });
                    }

                    // Refreshes the ticket after the unassign so the agent and subscriber history
                    // rows below carry current values.
                    ticketdt = Database.ExecuteDataset("SELECT TOP 1 htblticket.ticketid, htblticket.ticketstateid, htblticket.tickettypeid, htblticket.priority, htblticketteam.teamid, htblticket.agentid, " +
                       "htblticket.fromuserid FROM htblticket INNER JOIN htblticketteam ON htblticketteam.ticketid = htblticket.ticketid WHERE htblticket.ticketid = @p1", new IDbDataParameter[1] { Database.NewDBParameter("@p1", ticketid) });

                    // Compares against the snapshot, so a request that also ticked unassignagent
                    // still counts as a change when the snapshot agent differs. Example: snapshot
                    // agent 7, agent=9 updates to 9 and logs typeid 5 with agentid and agentid2
                    // both 9; agent=7 with snapshot 7 does nothing.
                    if (agentId > 0 && ((oldData["agentid"].ToString() == "" || (int)oldData["agentid"] != int.Parse(context.Request["agent"]))))
                    {
                        Database.ExecuteNonQuery("UPDATE htblticket SET agentid=@p1, updated=getdate() WHERE ticketid=@p2", new IDbDataParameter[2] { Database.NewDBParameter("@p1", agentId), Database.NewDBParameter("@p2", ticketid) });

                        // add to history
                        Database.ExecuteInsert("INSERT htblhistory (userid, ticketid, typeid, ticketstateid, tickettypeid, priority, teamid, agentid, userid2, agentid2) VALUES (@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10)", out histKey, new IDbDataParameter[10] { Database.NewDBParameter("@p1", User.Current().UserID), Database.NewDBParameter("@p2", ticketid), Database.NewDBParameter("@p3", 5), Database.NewDBParameter("@p4", ticketdt.Rows[0]["ticketstateid"]), Database.NewDBParameter("@p5", ticketdt.Rows[0]["tickettypeid"]), Database.NewDBParameter("@p6", ticketdt.Rows[0]["priority"]), Database.NewDBParameter("@p7", ticketdt.Rows[0]["teamid"]), Database.NewDBParameter("@p8", agentId), Database.NewDBParameter("@p9", ticketdt.Rows[0]["fromuserid"]), Database.NewDBParameter("@p10", agentId) });
                        newHistEntry = true;
                    }
                    else if (agentId == -1 && oldData["agentid"].ToString() != "")
                    {
                        // agent=-1 with an agent on record logs typeid 35 and clears agentid;
                        // agentid2 receives the agent value from the refreshed read, which is
                        // already empty if unassignagent cleared it just before.
                        Database.ExecuteInsert("INSERT htblhistory (userid, ticketid, typeid, ticketstateid, tickettypeid, priority, teamid, agentid, userid2, agentid2, status) VALUES (@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11)", out histKey, new IDbDataParameter[11] { Database.NewDBParameter("@p1", User.Current().UserID), Database.NewDBParameter("@p2", ticketid), Database.NewDBParameter("@p3", 35), Database.NewDBParameter("@p4", ticketdt.Rows[0]["ticketstateid"]), Database.NewDBParameter("@p5", ticketdt.Rows[0]["tickettypeid"]), Database.NewDBParameter("@p6", ticketdt.Rows[0]["priority"]), Database.NewDBParameter("@p7", ticketdt.Rows[0]["teamid"]), Database.NewDBParameter("@p8", ticketdt.Rows[0]["agentid"]), Database.NewDBParameter("@p9", ticketdt.Rows[0]["fromuserid"]), Database.NewDBParameter("@p10", ticketdt.Rows[0]["agentid"]), Database.NewDBParameter("@p11", 1) });
                        Database.ExecuteNonQuery("UPDATE htblticket SET agentid = NULL, updated=getdate() WHERE ticketid = @p1", new IDbDataParameter[1] { Database.NewDBParameter("@p1", ticketid) });
                    }

                    /*********************************
                     * Subscribers
                     *********************************/
                    if (User.Current().IsInRole(Permission.AlterSubscribers))
                    {
                        // Snapshot of subscribers before any change; it drives the removal pass
                        // after the loop.
                        var subs = Database.ExecuteDataset("SELECT * FROM htblticketsubscribers WHERE ticketid = @p1", new IDbDataParameter[1] { Database.NewDBParameter("@p1", ticketid) });
                        // Every submitted id is collected, including ones with type "0", so an
                        // existing subscriber posted with type "0" is kept unchanged rather than
                        // removed.
                        var newids = new List<string>();

                        foreach (string subscriber in subscribers)
                        {
                            // Skips empty entries, such as the one produced when the form field is
                            // empty.
                            if (subscriber != "")
                            {
                                string userid = subscriber.Split('|')[0];
                                newids.Add(userid);
                                // Throws when an entry has no '|' separator, which aborts the rest
                                // of the request through the catch block.
                                string type = subscriber.Split('|')[1];
                                // The submitted id is matched against the agentid column of
                                // htblticketsubscribers.
                                DataTable test = Database.ExecuteDataset("SELECT subscriberid, [type] FROM htblticketsubscribers WHERE agentid = @p1 AND ticketid = @p2", new IDbDataParameter[2] { Database.NewDBParameter("@p1", userid), Database.NewDBParameter("@p2", ticketid) });

                                if (test.Rows.Count > 0)
                                {
                                    // An existing subscriber is only updated when a nonzero type
                                    // differs from the stored one; the change is logged as typeid
                                    // 33 with the current user's AgentID in the agentid column.
                                    if (type != "0" && test.Rows[0]["type"].ToString() != type)
                                    {
                                        // existing, can only be changed
                                        Database.ExecuteNonQuery("UPDATE htblticketsubscribers SET [type] = @p1 WHERE subscriberid = @p2", new IDbDataParameter[2] { Database.NewDBParameter("@p1", type), Database.NewDBParameter("@p2", test.Rows[0]["subscriberid"]) });
                                        // add to history
                                        Database.ExecuteInsert("INSERT htblhistory (userid, ticketid, typeid, ticketstateid, tickettypeid, priority, teamid, agentid, userid2, agentid2, [type], status) VALUES (@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12)", out histKey, new IDbDataParameter[12] { Database.NewDBParameter("@p1", User.Current().UserID), Database.NewDBParameter("@p2", ticketid), Database.NewDBParameter("@p3", 33), Database.NewDBParameter("@p4", ticketdt.Rows[0]["ticketstateid"]), Database.NewDBParameter("@p5", ticketdt.Rows[0]["tickettypeid"]), Database.NewDBParameter("@p6", ticketdt.Rows[0]["priority"]), Database.NewDBParameter("@p7", ticketdt.Rows[0]["teamid"]), Database.NewDBParameter("@p8", User.Current().AgentID), Database.NewDBParameter("@p9", ticketdt.Rows[0]["fromuserid"]), Database.NewDBParameter("@p10", userid), Database.NewDBParameter("@p11", type), Database.NewDBParameter("@p12", 1) });
                                        newHistEntry = true;
                                    }
                                    // else do nothing, type did not change
                                }
                                else
                                {
                                    // A new subscriber with type "0" is neither inserted nor
                                    // logged.
                                    if (type != "0")
                                    {
                                        // Touches the ticket's updated time, then inserts the
                                        // subscriber and logs typeid 32 with the subscriber id in
                                        // agentid2 and the type in the type column.
                                        Database.ExecuteNonQuery("UPDATE htblticket SET updated = getdate() WHERE ticketid = @p1", new IDbDataParameter[1] { Database.NewDBParameter("@p1", ticketid) });
                                        Database.ExecuteNonQuery("INSERT htblticketsubscribers (ticketid, agentid, [type]) VALUES (@p1, @p2, @p3)", new IDbDataParameter[3] { Database.NewDBParameter("@p1", ticketid), Database.NewDBParameter("@p2", userid), Database.NewDBParameter("@p3", type) });
                                        Database.ExecuteInsert("INSERT htblhistory (userid, ticketid, typeid, ticketstateid, tickettypeid, priority, teamid, agentid, userid2, agentid2, [type]) VALUES (@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11)", out histKey, new IDbDataParameter[11] { Database.NewDBParameter("@p1", User.Current().UserID), Database.NewDBParameter("@p2", ticketid), Database.NewDBParameter("@p3", 32), Database.NewDBParameter("@p4", ticketdt.Rows[0]["ticketstateid"]), Database.NewDBParameter("@p5", ticketdt.Rows[0]["tickettypeid"]), Database.NewDBParameter("@p6", ticketdt.Rows[0]["priority"]), Database.NewDBParameter("@p7", ticketdt.Rows[0]["teamid"]), Database.NewDBParameter("@p8", ticketdt.Rows[0]["agentid"]), Database.NewDBParameter("@p9", ticketdt.Rows[0]["fromuserid"]), Database.NewDBParameter("@p10", userid), Database.NewDBParameter("@p11", type) });
                                        newHistEntry = true;
                                    }
                                }
                            }
                        }

                        // Removal pass: any subscriber present at the start whose id was not
                        // posted is deleted. Example: stored 15 and 20, posted "12|1,15|0" leaves
                        // 15, adds 12 and deletes 20.
                        foreach (DataRow dr in subs.Rows)
                        {
                            if (!newids.Contains(dr["agentid"].ToString()))
                            {
                                Database.ExecuteDataset("DELETE FROM htblticketsubscribers WHERE agentid = @p1 AND ticketid = @p2", new IDbDataParameter[2] { Database.NewDBParameter("@p1", dr["agentid"]), Database.NewDBParameter("@p2", ticketid) });
                                // Each removal is logged as typeid 34 with the removed id in
                                // agentid2.
                                Database.ExecuteInsert("INSERT htblhistory (userid, ticketid, typeid, ticketstateid, tickettypeid, priority, teamid, agentid, userid2, agentid2, status) VALUES (@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11)", out histKey, new IDbDataParameter[11] { Database.NewDBParameter("@p1", User.Current().UserID), Database.NewDBParameter("@p2", ticketid), Database.NewDBParameter("@p3", 34), Database.NewDBParameter("@p4", ticketdt.Rows[0]["ticketstateid"]), Database.NewDBParameter("@p5", ticketdt.Rows[0]["tickettypeid"]), Database.NewDBParameter("@p6", ticketdt.Rows[0]["priority"]), Database.NewDBParameter("@p7", ticketdt.Rows[0]["teamid"]), Database.NewDBParameter("@p8", User.Current().AgentID), Database.NewDBParameter("@p9", ticketdt.Rows[0]["fromuserid"]), Database.NewDBParameter("@p10", dr["agentid"]), Database.NewDBParameter("@p11", 1) });
                                newHistEntry = true;
                            }
                        }
                    }
                }


                /*********************************
                 * Custom fields
                 *********************************/
                string[] cfs = context.Request["customfields"].Split('|');

                // Ticket-type-bound custom fields, posted as pipe-separated field ids; this runs
                // for every caller, not only agents.
                foreach (string cfid in cfs)
                {
                    // Empty ids from leading, trailing or doubled separators are skipped.
                    if (cfid != "")
                    {
                        // get old ticket data (used by history)
                        DataTable oldticketdata = Database.ExecuteDataset("SELECT htblticket.ticketid, htblticket.ticketstateid, htblticket.tickettypeid, htblticket.priority, htblticketteam.teamid, htblticket.agentid, " +
                           "htblticket.fromuserid FROM htblticket INNER JOIN htblticketteam ON htblticketteam.ticketid = htblticket.ticketid WHERE htblticket.ticketid = @p1", new IDbDataParameter[1] { Database.NewDBParameter("@p1", ticketid) });

                        // A field id listed without a matching c_ value is saved as an empty
                        // string.
                        string cffieldData = context.Request["c_" + cfid] == null ? "" : context.Request["c_" + cfid];

                        // The field definition must exist; Rows[0] throws for an unknown field id.
                        DataRow customfieldType = Database.ExecuteDataset("SELECT * FROM htblcustomfields WHERE fieldid = @fieldid", new IDbDataParameter[1] { Database.NewDBParameter("@fieldid", cfid) }).Rows[0];

                        // Reads the stored value for this ticket and field; no row means the field
                        // has never been saved for this ticket.
                        DataTable customfieldValueDt = Database.ExecuteDataset("SELECT * FROM htblticketcustomfield\r\n" +
                            "WHERE htblticketcustomfield.ticketid = @p1 AND htblticketcustomfield.fieldid = @p2", new IDbDataParameter[2] { Database.NewDBParameter("@p1", ticketid), Database.NewDBParameter("@p2", cfid) });

                        // Only type 2 and type 11 values are converted, using the user's
                        // DateFormat and, for type 11, that format plus " HH:mm"; the converted
                        // string is what gets compared and stored.
                        switch ((int)customfieldType["type"])
                        {
                            case 2: // date field
                                cffieldData = TryParseDateString(cffieldData, User.Current().DateFormat).ToString();
                                break;
                            case 11: // date and time field
                                cffieldData = TryParseDateString(cffieldData, User.Current().DateFormat + " HH:mm").ToString();
                                break;
                        }

                        // find concerning htbltickettypecustomfield id (used for tickettype limitation)
                        object tickettypefieldid = Database.ExecuteScalar("select htbltickettypecustomfield.tickettypecustomfieldid from htbltickettypecustomfield\r\n" +
                            "WHERE htbltickettypecustomfield.fieldid = @fieldid AND htbltickettypecustomfield.tickettypeid = @typeid",
                            new IDbDataParameter[2] { Database.NewDBParameter("@fieldid", cfid), Database.NewDBParameter("@typeid", oldticketdata.Rows[0]["tickettypeid"]) }) ?? DBNull.Value;

                        // The ticket-type link is looked up against the type read for this field,
                        // which already includes any type change saved above; a missing link
                        // becomes DBNull. An existing row gets its link refreshed whenever a link
                        // is found and differs, even when the data itself is unchanged.
                        if (customfieldValueDt.Rows.Count != 0) // customfield exists already
                        {
                            // Compared as strings, so a value saved in a different textual form
                            // counts as a change.
                            if (customfieldValueDt.Rows[0]["data"].ToString() != cffieldData) // only update if data actually changed
                            {
                                // A changed value is logged as typeid 18 with the field id in the
                                // fieldid column.
                                Database.ExecuteNonQuery("UPDATE htblticketcustomfield SET data = @data WHERE ticketid = @p1 AND fieldid = @p2", new IDbDataParameter[3] { Database.NewDBParameter("@p1", ticketid), Database.NewDBParameter("@p2", cfid), Database.NewDBParameter("@data", cffieldData) });
                                // add to history
                                Database.ExecuteInsert("INSERT htblhistory (userid, ticketid, typeid, ticketstateid, tickettypeid, priority, teamid, agentid, userid2, fieldid, status) VALUES (@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11)", out histKey, new IDbDataParameter[11] { Database.NewDBParameter("@p1", User.Current().UserID), Database.NewDBParameter("@p2", ticketid), Database.NewDBParameter("@p3", 18), Database.NewDBParameter("@p4", oldticketdata.Rows[0]["ticketstateid"]), Database.NewDBParameter("@p5", oldticketdata.Rows[0]["tickettypeid"]), Database.NewDBParameter("@p6", oldticketdata.Rows[0]["priority"]), Database.NewDBParameter("@p7", oldticketdata.Rows[0]["teamid"]), Database.NewDBParameter("@p8", oldticketdata.Rows[0]["agentid"]), Database.NewDBParameter("@p9", oldticketdata.Rows[0]["fromuserid"]), Database.NewDBParameter("@p10", cfid), Database.NewDBParameter("@p11", 1) });
                            }

                            // always check if the tickettypeid has changed even if the value remained the same 
                            if (tickettypefieldid != DBNull.Value && (customfieldValueDt.Rows[0]["tickettypefieldid"] == DBNull.Value || (int)customfieldValueDt.Rows[0]["tickettypefieldid"] != (int)tickettypefieldid))
                                Database.ExecuteNonQuery("UPDATE htblticketcustomfield SET tickettypefieldid = @tickettypefieldid WHERE ticketid = @p1 AND fieldid = @p2", new IDbDataParameter[3] { Database.NewDBParameter("@p1", ticketid), Database.NewDBParameter("@p2", cfid), Database.NewDBParameter("@tickettypefieldid", tickettypefieldid) });
                        }
                        else // customfield does not exist yet, create it now
                        {
                            // The row is created even for an empty value, with the looked-up
                            // ticket-type link or DBNull.
                            Database.ExecuteNonQuery("INSERT INTO htblticketcustomfield(fieldid,ticketid,data,tickettypefieldid) VALUES(@fieldid,@tid,@data,@tickettypefieldid)", new IDbDataParameter[4] { Database.NewDBParameter("@tid", ticketid), Database.NewDBParameter("@fieldid", cfid), Database.NewDBParameter("@data", cffieldData), Database.NewDBParameter("@tickettypefieldid", tickettypefieldid) });
                            // Only a value that is not blank or whitespace is logged, as typeid
                            // 16.
                            if (!String.IsNullOrWhiteSpace(cffieldData))
                            {
                                // add to history
                                Database.ExecuteInsert("INSERT htblhistory (userid, ticketid, typeid, ticketstateid, tickettypeid, priority, teamid, agentid, userid2, fieldid, status) VALUES (@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11)", out histKey, new IDbDataParameter[11] { Database.NewDBParameter("@p1", User.Current().UserID), Database.NewDBParameter("@p2", ticketid), Database.NewDBParameter("@p3", 16), Database.NewDBParameter("@p4", oldticketdata.Rows[0]["ticketstateid"]), Database.NewDBParameter("@p5", oldticketdata.Rows[0]["tickettypeid"]), Database.NewDBParameter("@p6", oldticketdata.Rows[0]["priority"]), Database.NewDBParameter("@p7", oldticketdata.Rows[0]["teamid"]), Database.NewDBParameter("@p8", oldticketdata.Rows[0]["agentid"]), Database.NewDBParameter("@p9", oldticketdata.Rows[0]["fromuserid"]), Database.NewDBParameter("@p10", cfid), Database.NewDBParameter("@p11", 1) });
                            }
                        }
                    }
                }

                // handle custom fields that are independant of tickettypes
                string[] free_customfields = context.Request["customfieldsIndependant"].Split('|');

                // Same flow for fields that are not bound to a ticket type: no ticket-type link is
                // looked up or stored.
                foreach (string cfid in free_customfields)
                {
                    // Empty ids are skipped.
                    if (cfid != "")
                    {
                        // get old ticket data (used by history)
                        DataTable oldticketdata = Database.ExecuteDataset("SELECT htblticket.ticketid, htblticket.ticketstateid, htblticket.tickettypeid, htblticket.priority, htblticketteam.teamid, htblticket.agentid, " +
                           "htblticket.fromuserid FROM htblticket INNER JOIN htblticketteam ON htblticketteam.ticketid = htblticket.ticketid WHERE htblticket.ticketid = @p1", new IDbDataParameter[1] { Database.NewDBParameter("@p1", ticketid) });

                        // An absent c_ value becomes an empty string.
                        string cffieldData = context.Request["c_" + cfid] == null ? "" : context.Request["c_" + cfid];

                        // Casting the scalar throws when the field id has no definition row.
                        int customfieldType = (int)Database.ExecuteScalar("SELECT [type] FROM htblcustomfields\r\n" +
                            "WHERE htblcustomfields.fieldid = @p1", new IDbDataParameter[1] { Database.NewDBParameter("@p1", cfid) });

                        // Date conversion identical to the type-bound loop above.
                        switch (customfieldType)
                        {
                            case 2: // date field
                                cffieldData = TryParseDateString(cffieldData, User.Current().DateFormat).ToString();
                                break;
                            case 11: // date and time field
                                cffieldData = TryParseDateString(cffieldData, User.Current().DateFormat + " HH:mm").ToString();
                                break;
                        }

                        // Reads only fieldid and data, the two columns this loop needs.
                        DataTable customfieldValueDt = Database.ExecuteDataset("SELECT htblticketcustomfield.fieldid, htblticketcustomfield.data FROM htblticketcustomfield \r\n" +
                            "WHERE htblticketcustomfield.ticketid = @p1 AND htblticketcustomfield.fieldid = @p2", new IDbDataParameter[2] { Database.NewDBParameter("@p1", ticketid), Database.NewDBParameter("@p2", cfid) });

                        // No row yet means the value is inserted below rather than updated.
                        if (customfieldValueDt.Rows.Count != 0) // customfield exists already
                        {
                            // Logs typeid 18 only when the stored text differs.
                            if (customfieldValueDt.Rows[0]["data"].ToString() != cffieldData) // only update if data actually changed
                            {
                                Database.ExecuteNonQuery("UPDATE htblticketcustomfield SET data = @data WHERE ticketid = @p1 AND fieldid = @p2", new IDbDataParameter[3] { Database.NewDBParameter("@p1", ticketid), Database.NewDBParameter("@p2", cfid), Database.NewDBParameter("@data", cffieldData) });

                                // add to history
                                Database.ExecuteInsert("INSERT htblhistory (userid, ticketid, typeid, ticketstateid, tickettypeid, priority, teamid, agentid, userid2, fieldid, status) VALUES (@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11)", out histKey, new IDbDataParameter[11] { Database.NewDBParameter("@p1", User.Current().UserID), Database.NewDBParameter("@p2", ticketid), Database.NewDBParameter("@p3", 18), Database.NewDBParameter("@p4", oldticketdata.Rows[0]["ticketstateid"]), Database.NewDBParameter("@p5", oldticketdata.Rows[0]["tickettypeid"]), Database.NewDBParameter("@p6", oldticketdata.Rows[0]["priority"]), Database.NewDBParameter("@p7", oldticketdata.Rows[0]["teamid"]), Database.NewDBParameter("@p8", oldticketdata.Rows[0]["agentid"]), Database.NewDBParameter("@p9", oldticketdata.Rows[0]["fromuserid"]), Database.NewDBParameter("@p10", cfid), Database.NewDBParameter("@p11", 1) });
                            }
                        }
                        else // customfield does not exist yet, create it now
                        {
                            // Inserted without a ticket-type link.
                            Database.ExecuteNonQuery("INSERT INTO htblticketcustomfield(fieldid,ticketid,data) VALUES(@fieldid,@tid,@data)", new IDbDataParameter[3] { Database.NewDBParameter("@tid", ticketid), Database.NewDBParameter("@fieldid", cfid), Database.NewDBParameter("@data", cffieldData) });
                            // Unlike the type-bound loop, a value made only of whitespace is still
                            // logged here as typeid 16, since only the exact empty string is
                            // skipped.
                            if (cffieldData != "")
                            {
                                // add to history
                                Database.ExecuteInsert("INSERT htblhistory (userid, ticketid, typeid, ticketstateid, tickettypeid, priority, teamid, agentid, userid2, fieldid, status) VALUES (@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11)", out histKey, new IDbDataParameter[11] { Database.NewDBParameter("@p1", User.Current().UserID), Database.NewDBParameter("@p2", ticketid), Database.NewDBParameter("@p3", 16), Database.NewDBParameter("@p4", oldticketdata.Rows[0]["ticketstateid"]), Database.NewDBParameter("@p5", oldticketdata.Rows[0]["tickettypeid"]), Database.NewDBParameter("@p6", oldticketdata.Rows[0]["priority"]), Database.NewDBParameter("@p7", oldticketdata.Rows[0]["teamid"]), Database.NewDBParameter("@p8", oldticketdata.Rows[0]["agentid"]), Database.NewDBParameter("@p9", oldticketdata.Rows[0]["fromuserid"]), Database.NewDBParameter("@p10", cfid), Database.NewDBParameter("@p11", 1) });
                            }
                        }
                    }
                }

                // handle customfields in the pool with deleted ticket type
                string[] deletedCust = context.Request["deletedCustomFields"].Split('|');

                // Field ids whose ticket type was deleted; their stored values are removed for
                // this ticket without any history entry.
                foreach (string cst in deletedCust)
                {
                    // Empty entries from the split are ignored.
                    if (cst != "")
                        Database.ExecuteNonQuery("DELETE FROM htblticketcustomfield WHERE fieldid = @fieldid AND ticketid=@ticketid", new IDbDataParameter[2] { Database.NewDBParameter("@fieldid", cst), Database.NewDBParameter("@ticketid", ticketid) });
                }

                /*********************************
                 * SLA
                 *********************************/
                if ((context.Request["customticketsla"] ?? "") == "on")
                {
                    // The three SLA options are exclusive and checked in this order: custom SLA,
                    // removal, then time change. All eight numbers must parse, and the name is
                    // HTML-encoded before it reaches ApplyCustomSla.
                    ApplyCustomSla(ticketid, HttpUtility.HtmlEncode(context.Request["slaname"]), int.Parse(context.Request["hours"]), int.Parse(context.Request["sladay1"]), int.Parse(context.Request["slahour1"]), int.Parse(context.Request["slaminute1"]), int.Parse(context.Request["sladay2"]), int.Parse(context.Request["slahour2"]), int.Parse(context.Request["slaminute2"]), (context.Request["nowdate"] ?? "") == "on");
                }
                else if ((context.Request["removeticketsla"] ?? "") == "on")
                {
                    // Clearing empties both deadlines, sets the name to an empty string and
                    // resolvecalc to 0.
                    Database.ExecuteNonQuery("UPDATE htblticket SET slainitial = @p1, slaresolved = @p2, slaname = @p3, resolvecalc = 0, updated = GETDATE() WHERE ticketid = @px",
                       new IDbDataParameter[] { Database.NewDBParameter("@p1", DBNull.Value), Database.NewDBParameter("@p2", DBNull.Value), Database.NewDBParameter("@p3", ""), Database.NewDBParameter("@px", ticketid) });

                    DataTable ticketdt = Database.ExecuteDataset("SELECT TOP 1 htblticket.ticketid, htblticket.ticketstateid, htblticket.tickettypeid, htblticket.priority, htblticketteam.teamid, htblticket.agentid, " +
                       "htblticket.fromuserid FROM htblticket INNER JOIN htblticketteam ON htblticketteam.ticketid = htblticket.ticketid WHERE htblticket.ticketid = @p1", new IDbDataParameter[1] { Database.NewDBParameter("@p1", ticketid) });
                    // Logs the removal as typeid 29 with the current user's AgentID in the agentid
                    // column.
                    Database.ExecuteInsert("INSERT htblhistory (userid, ticketid, typeid, ticketstateid, tickettypeid, priority, teamid, agentid, userid2, status) VALUES (@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10)", out histKey, new IDbDataParameter[10] { Database.NewDBParameter("@p1", User.Current().UserID), Database.NewDBParameter("@p2", ticketid), Database.NewDBParameter("@p3", 29), Database.NewDBParameter("@p4", ticketdt.Rows[0]["ticketstateid"]), Database.NewDBParameter("@p5", ticketdt.Rows[0]["tickettypeid"]), Database.NewDBParameter("@p6", ticketdt.Rows[0]["priority"]), Database.NewDBParameter("@p7", ticketdt.Rows[0]["teamid"]), Database.NewDBParameter("@p8", User.Current().AgentID), Database.NewDBParameter("@p9", ticketdt.Rows[0]["fromuserid"]), Database.NewDBParameter("@p10", 1) });
                }
                else if ((context.Request["changeslatime"] ?? "") == "on")
                {
                    // Days, hours and minutes are combined into one minute offset from the
                    // database's current time. Example: 1 day, 2 hours, 30 minutes gives 30 + 120
                    // + 1440 = 1590 minutes.
                    int days = int.Parse(context.Request["sladay"]);
                    int hours = int.Parse(context.Request["slahour"]);
                    int mins = int.Parse(context.Request["slaminute"]);

                    // Uses GETDATE() from the database instead of the web server clock, so the new
                    // deadline follows the same clock as the other stored dates.
                    DataRow dr_ = Database.ExecuteDataset("SELECT slainitial, slaresolved, resolvecalc, GETDATE() AS datenow from htblticket WHERE ticketid = @p1",
                       new IDbDataParameter[1] { Database.NewDBParameter("@p1", ticketid) }).Rows[0];

                    // resolvecalc picks which deadline moves: true shifts slaresolved, false
                    // shifts slainitial. A null value gives an empty string, which bool.Parse
                    // rejects.
                    if (bool.Parse(dr_["resolvecalc"].ToString()))
                    {
                        Database.ExecuteNonQuery("UPDATE htblticket SET slaresolved = @p1 WHERE ticketid = @p2",
                           new IDbDataParameter[2] { Database.NewDBParameter("@p1", ((DateTime)dr_["datenow"]).AddMinutes(mins + hours * 60 + days * 24 * 60)), Database.NewDBParameter("@p2", ticketid) });
                    }
                    else
                    {
                        Database.ExecuteNonQuery("UPDATE htblticket SET slainitial = @p1 WHERE ticketid = @p2",
                           new IDbDataParameter[2] { Database.NewDBParameter("@p1", ((DateTime)dr_["datenow"]).AddMinutes(mins + hours * 60 + days * 24 * 60)), Database.NewDBParameter("@p2", ticketid) });
                    }

                    DataTable ticketdt = Database.ExecuteDataset("SELECT TOP 1 htblticket.ticketid, htblticket.ticketstateid, htblticket.tickettypeid, htblticket.priority, htblticketteam.teamid, htblticket.agentid, " +
                       "htblticket.fromuserid FROM htblticket INNER JOIN htblticketteam ON htblticketteam.ticketid = htblticket.ticketid WHERE htblticket.ticketid = @p1", new IDbDataParameter[1] { Database.NewDBParameter("@p1", ticketid) });
                    // Logs typeid 27 with the new deadline, computed again with the same offset,
                    // in the action column.
                    Database.ExecuteInsert("INSERT htblhistory (userid, ticketid, typeid, ticketstateid, tickettypeid, priority, teamid, agentid, userid2, action, status) VALUES (@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11)", out histKey, new IDbDataParameter[11] { Database.NewDBParameter("@p1", User.Current().UserID), Database.NewDBParameter("@p2", ticketid), Database.NewDBParameter("@p3", 27), Database.NewDBParameter("@p4", ticketdt.Rows[0]["ticketstateid"]), Database.NewDBParameter("@p5", ticketdt.Rows[0]["tickettypeid"]), Database.NewDBParameter("@p6", ticketdt.Rows[0]["priority"]), Database.NewDBParameter("@p7", ticketdt.Rows[0]["teamid"]), Database.NewDBParameter("@p8", User.Current().AgentID), Database.NewDBParameter("@p9", ticketdt.Rows[0]["fromuserid"]), Database.NewDBParameter("@p10", ((DateTime)dr_["datenow"]).AddMinutes(mins + hours * 60 + days * 24 * 60)), Database.NewDBParameter("@p11", 1) });
                }

                // Compares the state resolved at the start with the snapshot, independent of
                // whether the agent block ran and wrote it.
                if ((int)oldData["ticketstateid"] != state)
                {
                    // Re-read so the history row shows the state as it is after all the steps
                    // above.
                    DataTable stateticketdata = Database.ExecuteDataset("SELECT TOP 1 htblticket.ticketid, htblticket.ticketstateid, htblticket.tickettypeid, htblticket.priority, htblticketteam.teamid, htblticket.agentid, " +
                       "htblticket.fromuserid FROM htblticket INNER JOIN htblticketteam ON htblticketteam.ticketid = htblticket.ticketid WHERE htblticket.ticketid = @p1", new IDbDataParameter[1] { Database.NewDBParameter("@p1", ticketid) });

                    string histQueryChange = histQuery;
                    // State change is logged as typeid 1 with status 0.
                    Database.ExecuteInsert(histQueryChange, out histKey, new IDbDataParameter[10] { Database.NewDBParameter("@p1", User.Current().UserID), Database.NewDBParameter("@p2", ticketid), Database.NewDBParameter("@p3", 1), Database.NewDBParameter("@p4", stateticketdata.Rows[0]["ticketstateid"]), Database.NewDBParameter("@p5", stateticketdata.Rows[0]["tickettypeid"]), Database.NewDBParameter("@p6", stateticketdata.Rows[0]["priority"]), Database.NewDBParameter("@p7", stateticketdata.Rows[0]["teamid"]), Database.NewDBParameter("@p8", stateticketdata.Rows[0]["agentid"]), Database.NewDBParameter("@p9", stateticketdata.Rows[0]["fromuserid"]), Database.NewDBParameter("@p10", 0) });
                    newHistEntry = true;
                }

                // Cache for this ticket is cleared before the final touch; ClearTicketCache's
                // second argument is passed as true.
                ClearTicketCache(ticketid, true);
                // histid is set only when at least one history row was written. Example: with no
                // changes the statement is "UPDATE htblticket SET updated = GETDATE() WHERE
                // ticketid = @tid", and the @p1 parameter is passed but not used.
                string additionalquery = "UPDATE htblticket SET updated = GETDATE()" + (histKey != 0 ? ", histid = @p1" : "") + " WHERE ticketid = @tid";
                Database.ExecuteNonQuery(additionalquery, new IDbDataParameter[2] { Database.NewDBParameter("@tid", ticketid), Database.NewDBParameter("@p1", histKey) });

                // Tells the client whether a notification-relevant change was logged; team, SLA,
                // unassign and custom field entries leave this false.
                retObject.ReturnValues.Add("DeleteNotification", newHistEntry);
                // Access to the user's cache goes through its lock so concurrent requests for the
                // same user do not modify it at once.
                lock (User.Current().Cache_lock)
                {
                    if (newHistEntry)
                    {
                        // Only changes that set newHistEntry remove the user's cached notification
                        // for this ticket.
                        User.Current().Cache.RemoveNotificationByTicketid(ticketid);
                    }
                }
            }
            catch (Exception ex)
            {
                // An exact type check: a CustomException, such as the SLA permission message, is
                // not written to the log file, while any other exception, subclasses included, is.
                if (ex.GetType() != typeof(CustomException))
                {
                    ErrorLogging.LogToFile(ex, "");
                }

                // Statements that already ran before the exception stay in effect; only the reply
                // reports the failure.
                retObject.Error = true;
                retObject.Emsg = ex.Message;
            }

            // Sent on both paths, so the client always receives one JSON object carrying either
            // the return values or the error.
            page.Response.Write(retObject.GetJson());
        }
    }
}
