/*
 * Builds the helpdesk action popups. These are a ticket-assignment form that lists agents with
 * online status and open-ticket counts plus subscription choices, a ticket-type picker, a priority
 * picker, and a filter-rename form. Each __BuildControl method creates an HtmlForm, stores it in a
 * page field and attaches a render delegate. The matching __Render method then writes the form's
 * markup directly when the form renders. Those render methods read the query values me, id, action
 * and tid and the current user's permissions, and they run database queries while rendering. They
 * finish with hidden inputs named for the values being chosen. Static page state (the string
 * resource and file dependencies) is set up once by the first constructed instance.
 */
namespace ASP {
    using System;
    using System.Data;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Security.Authentication.ExtendedProtection;
    using System.Security.Principal;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Configuration;
    using System.Web.DynamicData;
    using System.Web.Hosting;
    using System.Web.Management;
    using System.Web.Profile;
    using System.Web.Routing;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Resources;
    using GARTATRO;
    using System.Web.Script.Serialization;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using GARTATRO.Controllers;
    using Newtonsoft.Json;
    
    
    public partial class helpdesk_helpdeskactions_aspx : helpdesk_HelpdeskActions, System.Web.IHttpHandler {
        
        /// <summary>
        /// Sets the page's virtual path and, on the first instance only, loads the static resource
        /// and dependency data that every later instance shares. Then it raises the request's
        /// script timeout.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public helpdesk_helpdeskactions_aspx() {
            this.AppRelativeVirtualPath = "~/helpdesk/HelpdeskActions.aspx";
            // The static __initialized flag makes the resource read and dependency wrapping happen
            // once per application. Later instances skip the block and reuse the static fields.
            if ((global::ASP.helpdesk_helpdeskactions_aspx.@__initialized == false)) {
                global::ASP.helpdesk_helpdeskactions_aspx.@__stringResource = this.ReadStringResource();
                string[] dependencies;
                dependencies = new string[2];
                dependencies[0] = "~/helpdesk/HelpdeskActions.aspx";
                dependencies[1] = "~/helpdesk/HelpdeskActions.aspx.cs";
                // The two dependencies are the page markup and its code-behind file. ASP.NET uses
                // the wrapped list to track when the compiled page depends on changed files.
                global::ASP.helpdesk_helpdeskactions_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.helpdesk_helpdeskactions_aspx.@__initialized = true;
            }
            // ScriptTimeout is in seconds, so 30000000 is about 347 days (30000000 / 86400 ≈
            // 347.2). In practice this lets long renders, with their per-row database queries, run
            // without being cut off.
            this.Server.ScriptTimeout = 30000000;
        }
        
        /// <summary>
        /// Creates the assignment form and stores it in the frmAssignTicket field so page code can
        /// reach it. It gives the form the popup CSS class and hands rendering of its contents to
        /// __RenderfrmAssignTicket.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlfrmAssignTicket() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.frmAssignTicket = @__ctrl;
            @__ctrl.ID = "frmAssignTicket";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            // With the delegate set, the form writes whatever __RenderfrmAssignTicket produces in
            // place of rendering child controls.
            System.Web.UI.RenderMethod @__rm = new System.Web.UI.RenderMethod(this.__RenderfrmAssignTicket);
            @__ctrl.SetRenderMethodDelegate(@__rm);
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the assignment popup in four stages, in order. When not assigning to self, it
        /// writes the agent lists. It then works out the ticket's current agent and whether that
        /// agent can be offered a subscription. When the action is assigntickets and the user may
        /// assign to others, it writes the subscription choices. Last, it writes hidden inputs
        /// whose initial values match the preselected choices.
        /// </summary>
        private void __RenderfrmAssignTicket(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n");
            // A me value of "1" means the current agent is the target. The agent lists are
            // skipped, and the hidden agentid input at the end is filled with the current agent's
            // ID instead.
            if (((Request["me"] == null) 
                        || (Request["me"] != "1"))) {
                string usersql;
                // Holders of ViewAllTeams get the plain filter, which lists every agent with
                // a positive user id. Everyone else only sees agents who share at least one team
                // with the current agent (@aid).
                if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.ViewAllTeams)) {
                    usersql = "WHERE htblusers.userid > 0 ";
                }
                else {
                    usersql = "INNER JOIN htblagentteam ON htblagentteam.agentid = htblagents.agentid WHERE htblagentteam.teamid IN\r\n" +
"                                                                                  (SELECT DISTINCT teamid\r\n" +
"                                                                                    FROM          htblagentteam AS htblagentteam_1\r\n" +
"                                                                                    WHERE      (agentid = @aid)) AND htblusers.userid > 0 ";
                }
                // Team-filtered agent list: active agents joined to their user rows with a
                // positive user ID, distinct and grouped per agent, sorted by display name. The
                // LEFT JOIN to htblticket adds no filter, so agents without tickets are kept. @aid
                // is bound to the current agent. In the ViewAllTeams case the SQL text never
                // references it.
                System.Data.DataTable assignedAgents = DB.ExecuteDataset(("SELECT * FROM (SELECT DISTINCT htblagents.agentid, htblusers.name  AS dname, htblusers.img, htblusers.username, htblu" +
"sers.userdomain\r\n" +
"                                    FROM htblagents INNER JOIN\r\n" +
"                                                    htblusers ON htblagents.userid = htblusers.userid  LEFT OUTER JOIN\r\n" +
"                                                    htblticket ON htblagents.agentid = htblticket.agentid " +
(usersql + (" AND htblagents.active = 1 AND htblusers.userid > 0 GROUP BY htblagents.agentid, htblusers.name, htblusers.img, htblusers.username, htblusers.userdomain) AS results\r\n" +
"                                    ORDER BY results.dname"))), DB.NewDBParameter("@aid", GARTATRO.User.Current().AgentID));
                // The same query without the team filter, giving every active agent for the All
                // agents list. The @aid parameter is passed but the SQL does not use it.
                System.Data.DataTable allusers = DB.ExecuteDataset("SELECT * FROM (SELECT DISTINCT htblagents.agentid, htblusers.name  AS dname, htblusers.img, htblusers.username, htblu" +
"sers.userdomain\r\n" +
"                                    FROM htblagents INNER JOIN\r\n" +
"                                                    htblusers ON htblagents.userid = htblusers.userid  LEFT OUTER JOIN\r\n" +
"                                                    htblticket ON htblagents.agentid = htblticket.agentid WHERE htblagents.activ" +
"e = 1 AND htblusers.userid > 0 GROUP BY htblagents.agentid, htblusers.name, htblusers.img, htblusers.username, htblusers.userdomain) AS results\r\n" +
"                                    ORDER BY results.dname", DB.NewDBParameter("@aid", GARTATRO.User.Current().AgentID));
                // Cached agents keyed by agent ID. A row whose ID is not in this dictionary gets
                // no online/offline icon.
                System.Collections.Generic.Dictionary<int, GARTATRO.Models.Agent> agents = GARTATRO.Controllers.AgentController.GetClonedCachedAgents();
                // Application-wide map of running sessions. An agent counts as online when any
                // session's AgentID equals theirs, checked by scanning every session once per
                // listed row.
                System.Collections.Generic.Dictionary<string, WebUser> lagents = ((System.Collections.Generic.Dictionary<string, WebUser>)(Application["runningSessions"]));
                // The tabbed view with a separate My teams list appears only when the team list is
                // shorter than the full list. For example, 4 team agents against 10 total shows
                // both tabs, and the All agents list starts hidden. When the counts are equal, as
                // for ViewAllTeams holders, only the full list is written.
                if ((assignedAgents.Rows.Count < allusers.Rows.Count)) {
                    // Writes a block of static markup stored in the page's string resource, given
                    // by offset and length. The tab strip that follows is split between such
                    // blocks and inline writes.
                    this.WriteUTF8ResourceString(@__w, 5719, 420, true);
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("images/tablw.png\" style=\"border-bottom: 1px solid #FFFFFF;\" height=\"21\" width=\"3\"/></div>\r\n" +
"                                <div style=\"float: left; height: 18px; background-image: url(");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("images/tabbackw.png); border-bottom: 1px solid #FFFFFF; padding: 3px 5px 0px 5px;\">\r\n" +
"                                    <a href=\"#\"><img src=\"");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("images/group.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("My teams")));
                    @__w.Write("</a>\r\n" +
"                                </div>\r\n" +
"                                <div style=\"float: left;\">\r\n" +
"                                    <img src=\"");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    this.WriteUTF8ResourceString(@__w, 6139, 332, true);
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("images/tabl.png\" style=\"border-bottom: 1px solid #cccccc;\" height=\"21\" width=\"3\"/></div>\r\n" +
"                                <div style=\"float: left; height: 18px; background-image: url(");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("images/tabback.png); border-bottom: 1px solid #cccccc; padding: 3px 5px 0px 5px;\">\r\n" +
"                                    <a href=\"#\"><img src=\"");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("images/agent.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("All agents")));
                    @__w.Write("</a>\r\n" +
"                                </div>\r\n" +
"                                <div style=\"float: left;\">\r\n" +
"                                    <img src=\"");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    this.WriteUTF8ResourceString(@__w, 6471, 400, true);
                    // Writes one list item per team agent. Its data-aid attribute carries the
                    // agent ID that the picker reports.
                    foreach (System.Data.DataRow row in assignedAgents.Rows) {
                        // The agent ID is parsed from the row's text form. A non-numeric value
                        // would throw here, and an ID missing from the cache yields null.
                        GARTATRO.Models.Agent curagent = (agents.ContainsKey(int.Parse(row["agentid"].ToString())) ? agents[int.Parse(row["agentid"].ToString())] : null);
                        bool online = curagent != null && lagents.Values.Any(z => z.AgentID == curagent.AgentID);
                        @__w.Write("\r\n" +
"                <li data-aid=\"");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["agentid"]));
                        @__w.Write("\" style=\"position: relative; *position: unset;\">\r\n" +
"                    <span>\r\n" +
"                        ");
                        // Without a stored image, the thumbnail is requested by username and
                        // domain. With one, it is requested by display name instead.
                        if ((row["img"].ToString() == "")) {
                            @__w.Write("\r\n" +
"                        <img src=\"");
                            @__w.Write(GARTATRO.General.PathPrefix());
                            @__w.Write("Thumbnail.aspx?user=");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(row["username"]));
                            @__w.Write("&domain=");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(row["userdomain"]));
                            @__w.Write("&amp;size=25\" alt=\"\" width=\"25\" height=\"25\" hspace=\"6\" class=\"picbox\" id=\"userPicture\" />\r\n" +
"                        ");
                        }
                        else {
                            @__w.Write("\r\n" +
"                        <img id=\"userPicture\" src=\"");
                            @__w.Write(GARTATRO.General.PathPrefix());
                            @__w.Write("Thumbnail.aspx?user=");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(row["dname"]));
                            @__w.Write("&amp;size=25\" alt=\"\" hspace=\"6\" class=\"picbox\" width=\"25\" height=\"25\" />\r\n" +
"                        ");
                        }
                        // The status icon is written only for agents found in the cache. s1.png
                        // with an Online title marks a live session, and s2.png with Offline marks
                        // none.
                        if ((curagent != null)) {
                            @__w.Write("\r\n" +
"                            <img alt=\"\" src=\"");
                            @__w.Write(GARTATRO.General.PathPrefix());
                            @__w.Write("images/");
                            @__w.Write((online ? "s1.png" : "s2.png"));
                            @__w.Write("\" style=\"position: absolute; left: 32px; top: 24px;\" title=\"");
                            @__w.Write((online ? GARTATRO.Tr.Do("Online") : GARTATRO.Tr.Do("Offline")));
                            @__w.Write("\"/>\r\n" +
"                        ");
                        }
                        @__w.Write("\r\n" +
"                    </span>\r\n" +
"                    <span style=\"position: absolute; top: 5px; left: 55px; width: 190px; *position: unset;\">\r\n" +
"                        ");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["dname"]));
                        @__w.Write("</span><span style=\"background-color: #aaa; position: absolute; right: 7px; bottom: 10px; border-radius: 5px; padding: 2px; font-size: 12px; color: white; box-shadow: 1px 3px 4px #777; *position: unset;\"><b>\r\n" +
"                                ");
                        // Runs one COUNT query per listed agent for tickets whose ticketstateid is
                        // not 1. Twenty agents mean twenty extra queries per render. The ?? ""
                        // only guards a null scalar. COUNT itself always returns a number.
                        @__w.Write(((DB.ExecuteScalar("SELECT COUNT(ticketid) FROM htblticket WHERE ticketstateid <> 1 AND agentid = @p1", DB.NewDBParameter("@p1", row["agentid"])) ?? "").ToString()));
                        @__w.Write("</b>\r\n" +
"                    </span>\r\n" +
"                </li>\r\n" +
"            ");
                    }
                    @__w.Write("\r\n" +
"        </ul>\r\n" +
"    </div>\r\n");
                }
                // The full agent list container. It is hidden exactly when the tabbed team list
                // above was written, so the team list is what shows first.
                @__w.Write("\r\n    <div id=\"agentslist2\" ");
                if ((assignedAgents.Rows.Count < allusers.Rows.Count)) {
                    @__w.Write("style=\"display: none;\"");
                }
                @__w.Write(">\r\n" +
"        <div id=\"usersearch\">\r\n" +
"            <input id=\"usertxt\" type=\"text\" />\r\n" +
"        </div>\r\n" +
"        <br class=\"clear\"/>\r\n" +
"        <ul id=\"selectagent\">\r\n" +
"            ");
                // Writes the All agents list with the same per-row markup, status logic and ticket
                // count as the team list. A change to one row template needs the same change in
                // the other to keep both lists alike.
                foreach (System.Data.DataRow row in allusers.Rows) {
                    GARTATRO.Models.Agent curagent = (agents.ContainsKey(int.Parse(row["agentid"].ToString())) ? agents[int.Parse(row["agentid"].ToString())] : null);
                    bool online = curagent != null && lagents.Values.Any(z => z.AgentID == curagent.AgentID);
                    @__w.Write("\r\n" +
"                <li data-aid=\"");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(row["agentid"]));
                    @__w.Write("\" style=\"position: relative; *position: unset;\">\r\n" +
"                    <span>\r\n" +
"                        ");
                    if ((row["img"].ToString() == "")) {
                        @__w.Write("\r\n" +
"                        <img src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("Thumbnail.aspx?user=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["username"]));
                        @__w.Write("&domain=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["userdomain"]));
                        @__w.Write("&amp;size=25\"\r\n" +
"                            alt=\"\" width=\"25\" height=\"25\" hspace=\"6\" class=\"picbox\" id=\"userPicture\" />\r\n" +
"                        ");
                    }
                    else {
                        @__w.Write("\r\n" +
"                        <img id=\"userPicture\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("Thumbnail.aspx?user=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["dname"]));
                        @__w.Write("&amp;size=25\"\r\n" +
"                            alt=\"\" hspace=\"6\" class=\"picbox\" width=\"25\" height=\"25\" />\r\n" +
"                        ");
                    }
                    if ((curagent != null)) {
                        @__w.Write("\r\n" +
"                            <img alt=\"\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/");
                        @__w.Write((online ? "s1.png" : "s2.png"));
                        @__w.Write("\" style=\"position: absolute; left: 32px; top: 24px;\" title=\"");
                        @__w.Write((online ? GARTATRO.Tr.Do("Online") : GARTATRO.Tr.Do("Offline")));
                        @__w.Write("\"/>\r\n" +
"                        ");
                    }
                    @__w.Write("\r\n" +
"                    </span>\r\n" +
"                    <span style=\"position: absolute; top: 5px; left: 55px; width: 190px; *position: unset;\">\r\n" +
"                        ");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(row["dname"]));
                    @__w.Write("</span><span style=\"background-color: #aaa; position: absolute; right: 7px; bottom: 10px; border-radius: 5px; padding: 2px; font-size: 12px; color: white; box-shadow: 1px 3px 4px #777; *position: unset;\"><b>\r\n" +
"                                ");
                    @__w.Write(((DB.ExecuteScalar("SELECT COUNT(ticketid) FROM htblticket WHERE ticketstateid <> 1 AND agentid = @p1", DB.NewDBParameter("@p1", row["agentid"])) ?? "").ToString()));
                    @__w.Write("</b>\r\n" +
"                    </span>\r\n" +
"                </li>\r\n" +
"            ");
                }
                @__w.Write("\r\n" +
"        </ul>\r\n" +
"    </div>\r\n");
            }
            // The ticket's current agent as text, or "0" when no id is given. A ticket whose
            // agentid is NULL produces "", because DBNull converts to an empty string.
            string assignedagent = ((Request["id"] == null) 
                        ? "0"
                        : DB.ExecuteScalar("SELECT agentid FROM htblticket WHERE ticketid = @p1", DB.NewDBParameter("@p1", Request["id"])).ToString());
            // True when no ticket id is given, or when the ticket has a real assignee other than
            // the current agent. With the current agent 7: a ticket on agent 12 gives true, on
            // agent 7 gives false, and on 0 or NULL ("") gives false.
            bool canBeOffered = ((Request["id"] == null) 
                        || ((assignedagent != "") 
                        && ((assignedagent != "0") 
                        && (assignedagent != GARTATRO.User.Current().AgentID.ToString()))));
            // Subscription choices appear only for the assigntickets action and only to users
            // allowed to assign tickets to other agents. Otherwise the form holds just the lists
            // and hidden inputs.
            if (((Request["action"] == "assigntickets") 
                        && GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.AssignTicketsToOtherAgents))) {
                @__w.Write("\r\n<br class=\"clear\" />\r\n");
                // The self-subscription column is offered only when the current agent is not the
                // target. Assigning to oneself (me=1) leaves nothing to subscribe to.
                if (((Request["me"] == null) 
                            || (Request["me"] != "1"))) {
                    @__w.Write("\r\n    <div style=\"float: left; ");
                    // The right border separates this column from the second one, so it is drawn
                    // only when canBeOffered will add that column.
                    if (canBeOffered) {
                        @__w.Write("border-right: solid 1px #ccc; ");
                    }
                    this.WriteUTF8ResourceString(@__w, 6871, 4811, true);
                    @__w.Write(GARTATRO.Tr.Do("Set self as subscriber type"));
                    @__w.Write("</p>\r\n" +
"        <table style=\"white-space: nowrap; margin-left: 25px;\">\r\n" +
"            <tr>\r\n" +
"                <td title=\"");
                    @__w.Write(GARTATRO.Tr.Do("Secondary agent"));
                    @__w.Write("\" style=\"");
                    // Preselection rule: if the current agent already owns the ticket, Secondary
                    // agent (data-type 1) starts highlighted; otherwise Don't subscribe (data-type
                    // 0) does. The two checks on assignedagent are exact opposites, so exactly one
                    // option is highlighted.
                    if ((assignedagent != GARTATRO.User.Current().AgentID.ToString())) {
                        @__w.Write("color: #000000;");
                    }
                    else {
                        @__w.Write("color: #ffffff; background-color: #3399FF;");
                    }
                    // Each option's data-type is its subscription code: 1 for secondary agent, 2
                    // for internal notes only, 3 for view only and 0 for no subscription. The
                    // hidden subscr input starts with the code of the highlighted option.
                    @__w.Write("\" data-type=\"1\" class=\"subscriptionitempop\">\r\n" +
"                    <img align=\"absbottom\" alt=\"\" src=\"");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("images/agent.png\" width=\"16\" height=\"16\" />&nbsp;");
                    @__w.Write(GARTATRO.Tr.Do("Secondary agent"));
                    @__w.Write("\r\n" +
"                </td>\r\n" +
"            </tr>\r\n" +
"            <tr>\r\n" +
"                <td title=\"");
                    @__w.Write(GARTATRO.Tr.Do("Limited to internal notes"));
                    @__w.Write("\" style=\"color: #000000;\" data-type=\"2\" class=\"subscriptionitempop\">\r\n" +
"                    <img align=\"absbottom\" alt=\"\" src=\"");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("images/note.gif\" width=\"16\" height=\"16\" />&nbsp;");
                    @__w.Write(GARTATRO.Tr.Do("Limited to internal notes"));
                    @__w.Write("\r\n" +
"                </td>\r\n" +
"            </tr>\r\n" +
"            <tr>\r\n" +
"                <td title=\"");
                    @__w.Write(GARTATRO.Tr.Do("Can only view ticket"));
                    @__w.Write("\" style=\"color: #000000\" data-type=\"3\" class=\"subscriptionitempop\">\r\n" +
"                    <img align=\"absbottom\" alt=\"\" src=\"");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("images/eye.png\" width=\"16\" height=\"16\" />&nbsp;");
                    @__w.Write(GARTATRO.Tr.Do("Can only view ticket"));
                    @__w.Write("\r\n" +
"                </td>\r\n" +
"            </tr>\r\n" +
"            <tr>\r\n" +
"                <td title=\"");
                    @__w.Write(GARTATRO.Tr.Do("Don\'t subscribe"));
                    @__w.Write("\" style=\"color: ");
                    // The inverse of the Secondary agent check above. This option is highlighted
                    // whenever the current agent is not the ticket's assignee.
                    if ((assignedagent == GARTATRO.User.Current().AgentID.ToString())) {
                        @__w.Write("#000000; ");
                    }
                    else {
                        @__w.Write("#ffffff; background-color: #3399FF;");
                    }
                    @__w.Write("\" data-type=\"0\" class=\"subscriptionitempop\">\r\n" +
"                    <img align=\"absbottom\" alt=\"\" src=\"");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("images/delete16.png\" width=\"16\" height=\"16\" />&nbsp;");
                    @__w.Write(GARTATRO.Tr.Do("Don\'t subscribe"));
                    @__w.Write("\r\n" +
"                </td>\r\n" +
"            </tr>\r\n" +
"        </table>\r\n" +
"    </div>\r\n");
                }
                // Second column, for subscribing the ticket's current assignee. It is written only
                // when canBeOffered holds, and it always starts with Secondary agent (1)
                // highlighted, matching the "1" that subscr2 receives in that case.
                if (canBeOffered) {
                    // Another stored static markup block from the string resource. The closing div
                    // written at the end of this branch belongs to markup opened there.
                    this.WriteUTF8ResourceString(@__w, 11682, 3291, true);
                    @__w.Write(GARTATRO.Tr.Do("Set current agent as subscriber"));
                    @__w.Write(":</p>\r\n" +
"    <table style=\"white-space: nowrap; margin-left: 25px;\">\r\n" +
"        <tr>\r\n" +
"            <td title=\"");
                    @__w.Write(GARTATRO.Tr.Do("Secondary agent"));
                    @__w.Write("\" data-type=\"1\" class=\"subscriptionitempop2\" style=\"color: #ffffff; background-color: #" +
"39f;\">\r\n" +
"                <img align=\"absbottom\" alt=\"\" src=\"");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("images/agent.png\" width=\"16\" height=\"16\" />&nbsp;");
                    @__w.Write(GARTATRO.Tr.Do("Secondary agent"));
                    @__w.Write("\r\n" +
"            </td>\r\n" +
"        </tr>\r\n" +
"        <tr>\r\n" +
"            <td title=\"");
                    @__w.Write(GARTATRO.Tr.Do("Limited to internal notes"));
                    @__w.Write("\" style=\"color: #000000;\" data-type=\"2\" class=\"subscriptionitempop2\">\r\n" +
"                <img align=\"absbottom\" alt=\"\" src=\"");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("images/note.gif\" width=\"16\" height=\"16\" />&nbsp;");
                    @__w.Write(GARTATRO.Tr.Do("Limited to internal notes"));
                    @__w.Write("\r\n" +
"            </td>\r\n" +
"        </tr>\r\n" +
"        <tr>\r\n" +
"            <td title=\"");
                    @__w.Write(GARTATRO.Tr.Do("Can only view ticket"));
                    @__w.Write("\" style=\"color: #000000;\" data-type=\"3\" class=\"subscriptionitempop2\">\r\n" +
"                <img align=\"absbottom\" alt=\"\" src=\"");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("images/eye.png\" width=\"16\" height=\"16\" />&nbsp;");
                    @__w.Write(GARTATRO.Tr.Do("Can only view ticket"));
                    @__w.Write("\r\n" +
"            </td>\r\n" +
"        </tr>\r\n" +
"        <tr>\r\n" +
"            <td title=\"");
                    @__w.Write(GARTATRO.Tr.Do("Don\'t subscribe"));
                    @__w.Write("\" style=\"color: #000000;\" data-type=\"0\" class=\"subscriptionitempop2\">\r\n" +
"                <img align=\"absbottom\" alt=\"\" src=\"");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("images/delete16.png\" width=\"16\" height=\"16\" />&nbsp;");
                    @__w.Write(GARTATRO.Tr.Do("Don\'t subscribe"));
                    @__w.Write("\r\n" +
"            </td>\r\n" +
"        </tr>\r\n" +
"    </table>\r\n" +
"</div>\r\n");
                }
            }
            // agentid stays empty unless me=1. In that case it already holds the current agent's
            // ID, because no agent list was shown to pick from.
            @__w.Write("\r\n<input type=\"hidden\" id=\"agentid\" name=\"agentid\" ");
            if ((Request["me"] != null) 
                        && (Request["me"] == "1")) {
                @__w.Write("value=\"");
                @__w.Write(GARTATRO.User.Current().AgentID);
                @__w.Write("\"");
            }
            @__w.Write("/>\r\n<input type=\"hidden\" id=\"subscr\" name=\"subscr\" value=\"");
            // Starts at "1" when the current agent owns the ticket and "0" otherwise. This is the
            // same comparison that chose which self-subscription option is highlighted.
            @__w.Write(((assignedagent == GARTATRO.User.Current().AgentID.ToString()) 
                            ? "1"
                            : "0"));
            @__w.Write("\" />\r\n<input type=\"hidden\" id=\"subscr2\" name=\"subscr2\" value=\"");
            // Written on every render, even when the subscription section was not shown. It then
            // still reflects canBeOffered: "1" or "0".
            @__w.Write((canBeOffered ? "1" : "0"));
            @__w.Write("\" />\r\n");
        }
        
        /// <summary>
        /// Creates the ticket-type form as a multipart POST form with the popup class and a 500px
        /// height cap. The form is stored in frmchangetypes and rendered by __Renderfrmchangetypes.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlfrmchangetypes() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.frmchangetypes = @__ctrl;
            @__ctrl.ID = "frmchangetypes";
            @__ctrl.Method = "post";
            @__ctrl.Enctype = "multipart/form-data";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "max-height: 500px;");
            System.Web.UI.RenderMethod @__rm = new System.Web.UI.RenderMethod(this.__Renderfrmchangetypes);
            @__ctrl.SetRenderMethodDelegate(@__rm);
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the ticket-type picker with the ticket's current type marked. Below it come three
        /// option checkboxes whose visibility and default state depend on the agent's team rows and
        /// permissions. Last is the hidden typeid input.
        /// </summary>
        private void __Renderfrmchangetypes(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n");
            // Finds the current agent's htblagentteam rows with webroleid 2. When tid is given,
            // they are limited to teams linked to that ticket through htblticketteam. Without tid
            // the SQL is just the WHERE on webroleid and agentid, and the "0" bound to @p2 goes
            // unused.
            System.Data.DataTable leadteams = DB.ExecuteDataset(("SELECT webroleid FROM htblagentteam " + ((Request["tid"] == null) 
                            ? ""
                            : "INNER JOIN htblticketteam ON htblticketteam.teamid = htblagentteam.teamid ")) + "WHERE webroleid = 2 AND agentid = @p1" + ((Request["tid"] == null) 
                            ? ""
                            : " AND htblticketteam.ticketid = @p2"), DB.NewDBParameter("@p1", GARTATRO.User.Current().AgentID), DB.NewDBParameter("@p2", ((Request["tid"] ?? "0"))));
            // Cached ticket types keyed by ID. The list below is built from this dictionary, not
            // from a query.
            System.Collections.Generic.Dictionary<int, GARTATRO.Models.TicketType> ticketTypes = GARTATRO.Controllers.TicketTypeController.GetClonedCachedTicketTypes();
            @__w.Write("\r\n<p style=\"margin-top: -10px; margin-bottom: 5px; font-weight: bold;\">");
            @__w.Write(GARTATRO.Tr.Do("Select new ticket type"));
            @__w.Write(":</p>\r\n");
            // curtype stays 0 when tid is absent or when the lookup fails, for example a missing
            // ticket or a non-numeric value. The empty catch keeps the popup rendering, with no
            // type marked unless one has ID 0.
            int curtype = 0;
            if ((Request["tid"] != null)) {
                try {
                    curtype = int.Parse((DB.ExecuteScalar("SELECT tickettypeid FROM htblticket WHERE ticketid =  @p1", DB.NewDBParameter("@p1", Request["tid"])) ?? "").ToString());
                }
                catch {
                }
            }
            @__w.Write("\r\n<dl id=\"ttype\" style=\"overflow-y: auto; max-height: ");
            // The type list is 50px shorter (315 instead of 365) when the agent has matching team
            // rows, leaving room for the option rows below.
            @__w.Write(((leadteams.Rows.Count > 0) 
                            ? 315
                            : 365));
            @__w.Write("px;\">\r\n" +
"    ");
            // Disabled types are left out. The order follows the cached dictionary's enumeration
            // order.
            foreach (GARTATRO.Models.TicketType ts in ticketTypes.Values) {
                if (ts.Enabled) {
                    @__w.Write("\r\n" +
"            <dd ");
                    // The selectedteam class marks the ticket's current type. data-tid carries the
                    // type ID for the picker.
                    if ((ts.TicketTypeID == curtype)) {
                        @__w.Write("class=\"selectedteam\"");
                    }
                    @__w.Write(" data-tid=\"");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(ts.TicketTypeID));
                    @__w.Write("\" style=\"margin-bottom: 4px; cursor: pointer; padding: 3px;\">\r\n" +
"            <img alt=\"\" src=\"");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("helpdesk/icons/");
                    // Type icons are loaded from helpdesk/icons under the path prefix, by the file
                    // name stored on the type.
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(ts.Icon));
                    @__w.Write("\" align=\"absbottom\" width=\"16\" height=\"16\" />&nbsp;");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(ts.GetNameTranslation(GARTATRO.User.Current().Lang)));
                    @__w.Write("\r\n" +
"            </dd>\r\n" +
"        ");
                }
            }
            @__w.Write("\r\n" +
"</dl>\r\n" +
"<br />\r\n" +
"<table style=\"margin-top: -15px;\">\r\n" +
"    <tr ");
            // Each option row uses the same test twice: it is hidden when the test fails and its
            // box is checked when the test passes. A visible box therefore always starts checked.
            // A hidden one is unchecked, and per HTML form rules it is then not submitted.
            if (((leadteams.Rows.Count == 0) 
                        && !GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.ModifyOwnTeamTickets))) {
                @__w.Write("style=\"display: none;\"");
            }
            @__w.Write(">\r\n" +
"        <td>\r\n" +
"            <label>\r\n" +
"                <input type=\"checkbox\" ");
            if (((leadteams.Rows.Count > 0) 
                        || GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.ModifyOwnTeamTickets))) {
                @__w.Write("checked=\"checked\" ");
            }
            @__w.Write(" id=\"adjustteam\"\r\n" +
"                    name=\"adjustteam\" />");
            @__w.Write(GARTATRO.Tr.Do("Adjust agent team accordingly"));
            @__w.Write("</label>\r\n" +
"        </td>\r\n" +
"    </tr>\r\n" +
"    <tr ");
            // Recalculate SLA follows the same pattern, gated by team rows or the ModifyTicketSLAs
            // permission.
            if (((leadteams.Rows.Count == 0) 
                        && !GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.ModifyTicketSLAs))) {
                @__w.Write("style=\"display: none;\"");
            }
            @__w.Write(">\r\n" +
"        <td>\r\n" +
"            <label>\r\n" +
"                <input type=\"checkbox\" ");
            if (((leadteams.Rows.Count > 0) 
                        || GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.ModifyTicketSLAs))) {
                @__w.Write("checked=\"checked\" ");
            }
            @__w.Write(" id=\"recalculatesla\"\r\n" +
"                    name=\"recalculatesla\" />");
            @__w.Write(GARTATRO.Tr.Do("Recalculate SLA"));
            @__w.Write("</label>\r\n" +
"        </td>\r\n" +
"    </tr>\r\n" +
"    <tr ");
            // Use now as start date is gated by the same SLA permission as Recalculate SLA, so the
            // two rows always appear together.
            if (((leadteams.Rows.Count == 0) 
                        && !GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.ModifyTicketSLAs))) {
                @__w.Write("style=\"display: none;\"");
            }
            @__w.Write(">\r\n" +
"        <td>\r\n" +
"            <label>\r\n" +
"                <input type=\"checkbox\" ");
            // The single | evaluates both sides but gives the same true/false result as || on
            // these booleans, matching the visibility test above.
            if (((leadteams.Rows.Count > 0) 
                        | GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.ModifyTicketSLAs))) {
                @__w.Write("checked=\"checked\" ");
            }
            @__w.Write(" id=\"nowdate\"\r\n" +
"                    name=\"nowdate\" />");
            @__w.Write(GARTATRO.Tr.Do("Use now as start date"));
            @__w.Write("</label>\r\n" +
"        </td>\r\n" +
"    </tr>\r\n" +
"</table>\r\n" +
"<input type=\"hidden\" id=\"typeid\" name=\"typeid\" />\r\n");
        }
        
        /// <summary>
        /// Creates the priority form as a multipart POST form with the popup class. It is stored in
        /// frmchangepriorities and rendered by __Renderfrmchangepriorities.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlfrmchangepriorities() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.frmchangepriorities = @__ctrl;
            @__ctrl.ID = "frmchangepriorities";
            @__ctrl.Method = "post";
            @__ctrl.Enctype = "multipart/form-data";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            System.Web.UI.RenderMethod @__rm = new System.Web.UI.RenderMethod(this.__Renderfrmchangepriorities);
            @__ctrl.SetRenderMethodDelegate(@__rm);
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the priority picker with the ticket's current priority marked. Below it is an
        /// options table shown only to agents with matching team rows, followed by the hidden
        /// priority input.
        /// </summary>
        private void __Renderfrmchangepriorities(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n" +
"");
            // Unlike the type form, this lookup ignores tid. Any webroleid 2 team row for the
            // current agent counts, whatever the ticket's teams.
            System.Data.DataTable leadteams = DB.ExecuteDataset("SELECT webroleid FROM htblagentteam WHERE webroleid = 2 AND agentid = @p1", DB.NewDBParameter("@p1", GARTATRO.User.Current().AgentID));
            @__w.Write("\r\n" +
"<p style=\"margin-top: -10px; margin-bottom: 5px; font-weight: bold;\">");
            @__w.Write(GARTATRO.Tr.Do("Select new ticket priority"));
            @__w.Write(":</p>\r\n");
            // Same fallback as curtype: no tid or a failed lookup leaves 0, and the swallowed
            // exception keeps the popup rendering.
            int curpriority = 0;
            if ((Request["tid"] != null)) {
                try {
                    curpriority = int.Parse((DB.ExecuteScalar("SELECT priority FROM htblticket WHERE ticketid = @p1", DB.NewDBParameter("@p1", Request["tid"])) ?? "").ToString());
                }
                catch {
                }
            }
            @__w.Write("\r\n" +
"<dl id=\"ttype\" style=\"overflow-y: auto; max-height: 310px;\">\r\n" +
"    ");
            // Every cached priority is listed, with no enabled filter. The priority's Color value
            // is written into the inline style as stored, while its translated name is
            // HTML-encoded.
            foreach (GARTATRO.Models.Priority t in GARTATRO.Controllers.PriorityController.GetClonedCachedPriorities().Values) {
                @__w.Write("\r\n" +
"        <dd data-tid=\"");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(t.PriorityID));
                @__w.Write("\" style=\"margin-bottom: 4px; cursor: pointer; color: ");
                @__w.Write(t.Color);
                @__w.Write(";\" ");
                // Marks the current priority with selectedteam. The picker reads the chosen ID
                // from data-tid, as the type list does.
                if ((curpriority == t.PriorityID)) {
                    @__w.Write("class=\"selectedteam\"");
                }
                @__w.Write(">\r\n" +
"            <span>");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(t.GetNameTranslation(GARTATRO.User.Current().Lang)));
                @__w.Write("</span>\r\n" +
"        </dd>\r\n" +
"    ");
            }
            @__w.Write("\r\n" +
"</dl>\r\n" +
"<br />\r\n" +
"<table style=\"margin-top: -15px; ");
            // The whole options table is hidden without team rows. Because the same count checks
            // the boxes, a visible table always starts with both options checked.
            if ((leadteams.Rows.Count == 0)) {
                @__w.Write("display: none;");
            }
            @__w.Write("\">\r\n" +
"    <tr>\r\n" +
"        <td>\r\n" +
"            <input type=\"checkbox\" ");
            if ((leadteams.Rows.Count > 0)) {
                @__w.Write(" checked=\"checked\" ");
            }
            @__w.Write(" id=\"recalculatesla\"\r\n" +
"                name=\"recalculatesla\" />\r\n" +
"        </td>\r\n" +
"        <td>\r\n" +
"            <label for=\"recalculatesla\">\r\n" +
"                ");
            @__w.Write(GARTATRO.Tr.Do("Recalculate SLA"));
            @__w.Write("</label>\r\n" +
"        </td>\r\n" +
"    </tr>\r\n" +
"    <tr>\r\n" +
"        <td>\r\n" +
"            <input type=\"checkbox\" ");
            if ((leadteams.Rows.Count > 0)) {
                @__w.Write("checked=\"checked\" ");
            }
            @__w.Write(" id=\"nowdate\"\r\n" +
"                name=\"nowdate\" />\r\n" +
"        </td>\r\n" +
"        <td>\r\n" +
"            <label for=\"nowdate\">\r\n");
            @__w.Write("                ");
            @__w.Write(GARTATRO.Tr.Do("Use now as start date"));
            @__w.Write("</label>\r\n" +
"        </td>\r\n" +
"    </tr>\r\n" +
"</table>\r\n" +
"<input type=\"hidden\" id=\"priority\" name=\"priority\" />\r\n");
        }
        
        /// <summary>
        /// Creates the filter-rename form as a multipart POST form with the popup class. It stores
        /// the form in frmrenamefilter and hands its contents to __Renderfrmrenamefilter.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlfrmrenamefilter() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.frmrenamefilter = @__ctrl;
            @__ctrl.ID = "frmrenamefilter";
            @__ctrl.Method = "post";
            @__ctrl.Enctype = "multipart/form-data";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            System.Web.UI.RenderMethod @__rm = new System.Web.UI.RenderMethod(this.__Renderfrmrenamefilter);
            @__ctrl.SetRenderMethodDelegate(@__rm);
            return @__ctrl;
        }
    }
}
