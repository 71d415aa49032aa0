/*
 * Renders the HTML edit form for one helpdesk ticket, chosen by the "id" request value. A single
 * query loads the ticket row, its team and the time left on its SLA, and most later sections read
 * that row. Each section (type, state, priority, team, agent, SLA, subscribers) is written only
 * when the current user holds the matching permission or, for some sections, is the ticket's agent
 * or has a qualifying team role row. Drop-down lists are filled from cached lookup collections,
 * and the ticket's current value is marked selected. Fixed markup between the dynamic parts comes
 * from stored resource blocks, and the custom fields come from a nested run of the same page.
 */
namespace ASP {
    using System;
    using System.Data;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.Profile;
    
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public partial class helpdesk_helpdeskactions_aspx : global::helpdesk_HelpdeskActions, System.Web.IHttpHandler {
        
        /// <summary>
        /// Writes the whole form to __w in a single pass, so the order of the writes is the order
        /// of the markup; moving a block moves it in the page.
        /// </summary>
        private void __Renderedittickfrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n        ");
            // The LEFT OUTER JOIN still returns a row, with a null teamid, for a ticket that has
            // no team. If the ticket has several team rows, Rows[0] keeps only the first. If no
            // ticket matches the id, Rows[0] throws before any form markup is written. slatime is
            // the SLA deadline minus now: the initial deadline while resolvecalc is 0, otherwise
            // the resolve deadline.
            System.Data.DataRow ti = GARTATRO.DB.ExecuteDataset("SELECT htblticket.*, GETDATE() AS datenow, CASE WHEN htblticket.resolvecalc = 0 THEN htblticket.slainitial - GETDATE() ELSE htblticket.slaresolved - GETDATE() END AS slatime, \r\n                                                    htblticket.resolvecalc AS slatype, htblticketteam.teamid FROM htblticket LEFT OUTER JOIN htblticketteam ON htblticket.ticketid = htblticketteam.ticketid WHERE htblticket.ticketid = @p1", new System.Data.IDbDataParameter[] {
                            GARTATRO.DB.NewDBParameter("@p1", base.Request["id"])}).Rows[0];
            __w.Write("\r\n        <div style=\"display: inline-block;\">\r\n            <input type=\"text\"" +
                    " style=\"width: 0; height: 0; border: none; visibility:hidden\" />\r\n            <table" +
                    " data-tick=\"");
            // The raw id is HTML-encoded here because it comes straight from the request and is
            // placed inside an attribute.
            __w.Write(System.Web.HttpUtility.HtmlEncode(base.Request["id"]));
            __w.Write("\" id=\"newtickettable\">\r\n                ");
            // The type row appears only for users with the TicketType permission; without it, no
            // ttype field is posted from this form.
            if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.TicketType)) {
                __w.Write("\r\n                <tr>\r\n                    <td>\r\n                        <label for=\"" +
                        "type\">\r\n                            ");
                __w.Write(GARTATRO.Tr.Do("Type", new object[0]));
                __w.Write(":</label>\r\n                    </td>\r\n                    <td>\r\n                        <" +
                        "select id=\"ttype\" name=\"ttype\" style=\"float: left;\" class=\"selectp\" data-size=\"15" +
                        "\">\r\n                            ");
                foreach (GARTATRO.Models.TicketType t in GARTATRO.Controllers.TicketTypeController.GetClonedCachedTicketTypes().Values) {
                    // Disabled types are skipped unless they are the ticket's current type, so a
                    // ticket keeps its existing type as a visible, selected option even after that
                    // type has been disabled.
                    if (t.Enabled || (t.TicketTypeID == ((int)(ti["tickettypeid"])))) {
                        __w.Write("\r\n                            <option style=\"color: ");
                        // The option colour is looked up from the cache by the type id as a
                        // string, not read from the type object.
                        __w.Write(GARTATRO.Controllers.CacheController.GetItemFromCache(GARTATRO.Enums.CacheItem.TicketType, GARTATRO.Enums.TranslationAttribute.TicketColor, t.TicketTypeID.ToString()));
                        __w.Write("\"\r\n                                data-content=\"<img align=\'absbottom\' width=\'16\'" +
                        " height=\'16\' src=\'");
                        __w.Write((this.ResolveUrl("~/helpdesk/icons/") + t.Icon));
                        __w.Write("\'> ");
                        // The name is encoded twice because data-content holds HTML that is itself
                        // placed inside an attribute: the first encoding is undone by the
                        // attribute parser, and the second keeps the name as text when that HTML
                        // is rendered.
                        __w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.HtmlEncode(t.GetNameTranslation(new System.Nullable<GARTATRO.Enums.Language>(GARTATRO.User.Current().Lang)))));
                        __w.Write("\"\r\n                                ");
                        // The ticket's tickettypeid is cast straight to int, so this comparison
                        // expects a non-null type on the ticket row.
                        if ((t.TicketTypeID == ((int)(ti["tickettypeid"])))) {
                            __w.Write(" selected=\"selected\"\r\n                                ");
                        }
                        __w.Write(" value=\"");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(t.TicketTypeID));
                        __w.Write("\">\r\n                                ");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(t.GetNameTranslation(new System.Nullable<GARTATRO.Enums.Language>(GARTATRO.User.Current().Lang))));
                        __w.Write("\r\n                            </option>\r\n                            ");
                    }
                }
                __w.Write("\r\n                        </select>\r\n                    </td>\r\n                </tr>\r\n" +
                        "                ");
            }
            // The state row is shown to holders of the State permission or to the agent assigned
            // to the ticket. Both ids are compared as strings, so a null agentid becomes an empty
            // string and matches no agent.
            if ((GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.State) 
                        || (GARTATRO.User.Current().AgentID.ToString() == ti["agentid"].ToString()))) {
                __w.Write("\r\n                <tr>\r\n                    <td>\r\n                        <label f" +
                        "or=\"state\">\r\n                            ");
                __w.Write(GARTATRO.Tr.Do("State", new object[0]));
                __w.Write(":</label>\r\n                    </td>\r\n                    <td>\r\n                  " +
                        "      <select id=\"state\" name=\"state\" class=\"selectp\">\r\n                            " +
                        "");
                // Every cached state is listed; unlike ticket types, no enabled filter is applied.
                foreach (GARTATRO.Models.State te in GARTATRO.Controllers.StateController.GetClonedCachedStates().Values) {
                    __w.Write("\r\n                            <option data-content=\"<div style=\'color: ");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(te.Color));
                    __w.Write(";\'>");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.HtmlEncode(te.GetNameTranslation(new System.Nullable<GARTATRO.Enums.Language>(GARTATRO.User.Current().Lang)))));
                    __w.Write("</div>\"\r\n                                ");
                    // Normally the ticket's current state is preselected. When the request carries
                    // closing=1, the state with ID 1 is preselected instead, whatever the ticket's
                    // current state is.
                    if ((((base.Request["closing"] != "1") 
                                && (te.StateID == ((int)(ti["ticketstateid"]))))
                                || ((base.Request["closing"] == "1") 
                                && (te.StateID == 1)))) {
                        __w.Write("\r\n                                selected=\"selected\" ");
                    }
                    __w.Write(" value=\"");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(te.StateID));
                    __w.Write("\">\r\n                                ");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(te.GetNameTranslation(new System.Nullable<GARTATRO.Enums.Language>(GARTATRO.User.Current().Lang))));
                    __w.Write("\r\n                            </option>\r\n                            ");
                }
                __w.Write("\r\n                        </select>\r\n                    </td>\r\n                </tr>\r\n" +
                        "                ");
            }
            // The priority row depends only on the Priority permission; there is no exception for
            // the assigned agent.
            if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Priority)) {
                __w.Write("\r\n                <tr>\r\n                    <td>\r\n                        <label f" +
                        "or=\"priority\">\r\n                            ");
                __w.Write(GARTATRO.Tr.Do("Priority", new object[0]));
                __w.Write(":</label>\r\n                    </td>\r\n                    <td>\r\n                 " +
                        "       <select id=\"priority\" name=\"priority\" class=\"selectp\">\r\n                   " +
                        "         ");
                // Colours and names are encoded in the same way as the state list, and the name
                // inside data-content is again encoded twice.
                foreach (GARTATRO.Models.Priority p in GARTATRO.Controllers.PriorityController.GetClonedCachedPriorities().Values) {
                    __w.Write("\r\n                            <option data-content=\"<div style=\'color: ");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(p.Color));
                    __w.Write(";\'>");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.HtmlEncode(p.GetNameTranslation(new System.Nullable<GARTATRO.Enums.Language>(GARTATRO.User.Current().Lang)))));
                    __w.Write("</div>\"\r\n                                ");
                    // The priority column is cast straight to int, so a null priority on the
                    // ticket would throw here.
                    if ((p.PriorityID == ((int)(ti["priority"])))) {
                        __w.Write(" selected=\"selected\"\r\n                                ");
                    }
                    __w.Write(" value=\"");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(p.PriorityID));
                    __w.Write("\">\r\n                                ");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(p.GetNameTranslation(new System.Nullable<GARTATRO.Enums.Language>(GARTATRO.User.Current().Lang))));
                    __w.Write("\r\n                            </option>\r\n                            ");
                }
                __w.Write("\r\n                        </select>\r\n                    </td>\r\n                </tr>\r\n" +
                        "                ");
            }
            // A user without the Team permission can still change the team if htblagentteam has a
            // row for this ticket's team and this agent with webroleid 2. The same check is
            // repeated later for the SLA section, with the parameters in the opposite order.
            if ((GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Team) 
                        || (GARTATRO.DB.ExecuteDataset("SELECT webroleid FROM htblagentteam WHERE teamid = @p1 AND agentid = @p2 AND webroleid = 2", new System.Data.IDbDataParameter[] {
                                GARTATRO.DB.NewDBParameter("@p1", ti["teamid"]),
                                GARTATRO.DB.NewDBParameter("@p2", GARTATRO.User.Current().AgentID)}).Rows.Count > 0))) {
                __w.Write("\r\n                <tr>\r\n                    <td>\r\n                        <label f" +
                        "or=\"team\">\r\n                            ");
                __w.Write(GARTATRO.Tr.Do("Team", new object[0]));
                __w.Write(":</label>\r\n                    </td>\r\n                    <td>\r\n                 " +
                        "       <select id=\"team\" name=\"team\" class=\"selectp\">\r\n                            " +
                        "");
                // Every cached team is listed. A ticket without a team gets no selected option, so
                // the select falls back to its first entry.
                foreach (GARTATRO.Models.Team tea in GARTATRO.Controllers.TeamController.GetClonedCachedTeams().Values) {
                    __w.Write("\r\n                            <option data-content=\"<div style=\'color: ");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(tea.Color));
                    __w.Write(";\'>");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.HtmlEncode(tea.GetNameTranslation(new System.Nullable<GARTATRO.Enums.Language>(GARTATRO.User.Current().Lang)))));
                    __w.Write("</div>\"\r\n                                ");
                    // ti["teamid"] is DBNull when the ticket has no team (from the outer join),
                    // so both sides are compared as strings and a missing team matches no
                    // option.
                    if ((tea.TeamID.ToString() == ti["teamid"].ToString())) {
                        __w.Write(" selected=\"selected\"\r\n                                ");
                    }
                    __w.Write(" value=\"");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(tea.TeamID));
                    __w.Write("\">\r\n                                ");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(tea.GetNameTranslation(new System.Nullable<GARTATRO.Enums.Language>(GARTATRO.User.Current().Lang))));
                    __w.Write("</option>\r\n                            ");
                }
                __w.Write("\r\n                        </select>\r\n                    </td>\r\n                </tr>\r\n" +
                        "                ");
            }
            // An empty agentid, which comes from a database null, is rewritten in the row as 0 so
            // that later checks treat an unassigned ticket as agent 0.
            if ((ti["agentid"].ToString() == "")) {
                ti["agentid"] = 0;
            }
            // The agent row is shown when the ticket is unassigned (agent 0) or when the user can
            // read contacts. For an unassigned ticket viewed by a user with neither ReadContacts
            // nor AssignTicket, only the label and an empty cell are written.
            if (((ti["agentid"].ToString() == "0") 
                        || GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.ReadContacts))) {
                __w.Write("\r\n                    <tr>\r\n                        <td valign=\"top\">\r\n                           " +
                        " <label for=\"agent\">\r\n                                ");
                __w.Write(GARTATRO.Tr.Do("Agent", new object[0]));
                __w.Write(":</label>\r\n                        </td>\r\n                        <td>\r\n                     " +
                        "       ");
                int iticketagentid = -10;
                // int.TryParse always sets its out value, to 0 on failure, so after this call
                // iticketagentid holds either the parsed agent id or 0, never -10.
                int.TryParse(ti["agentid"].ToString(), out iticketagentid);
                // If the cache returns no agent for this id, the selected-agent area stays empty
                // and the select buttons stay visible.
                GARTATRO.Models.Agent ticketagent = GARTATRO.Controllers.AgentController.GetCachedAgent(iticketagentid);
                // The assign controls need ReadContacts or AssignTicket, a different condition
                // from the one that shows the row itself.
                if ((GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.ReadContacts) 
                            || GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.AssignTicket))) {
                    __w.Write("\r\n                                <table>\r\n                                    <tr" +
                            ">\r\n                                        <td>\r\n                               " +
                            "             <div id=\"agentselecteddiv\">");
                    // The name shown is the agent's Client name, HTML-encoded, next to an "x" link
                    // with class delassigned.
                    if ((ticketagent != null)) {
                        __w.Write("<a class=\"delassigned\" href=\"#\">x</a><span>");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(((GARTATRO.Models.Client)(ticketagent)).Name));
                        __w.Write("</span>");
                    }
                    __w.Write("</div>\r\n                                            <div id=\"agentselectdiv" +
                            "\" ");
                    // The two divs toggle each other: when an agent is assigned, the select div
                    // starts hidden; when none is assigned, the selected div is empty and the
                    // select div is visible.
                    if ((ticketagent != null)) {
                        __w.Write("style=\"display: none;\"");
                    }
                    __w.Write(">\r\n                                                <a id=\"agentassignbtn\" c" +
                            "lass=\"btn\"><img width=\"16\" height=\"16\" alt=\"\" src=\"");
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("images/agent.png\" align=\"absbottom\"/>&nbsp;");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Select agent", new object[0])));
                    __w.Write("</a>&nbsp;\r\n                                                ");
                    // The "Set self" button needs AssignTicket specifically. ReadContacts alone
                    // gives the "Select agent" button but not this one.
                    if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.AssignTicket)) {
                        __w.Write("\r\n                                                    <a id=\"assignto" +
                                "selfeddit\" class=\"btn\"><img width=\"16\" height=\"16\" alt=\"\" src=\"");
                        __w.Write(GARTATRO.General.PathPrefix());
                        __w.Write("images/user--arrow.png\" align=\"absbottom\"/>&nbsp;");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Set self", new object[0])));
                        __w.Write("</a>\r\n                                                ");
                    }
                    __w.Write("\r\n                                            </div>\r\n                         " +
                            "               </td>\r\n                                    </tr>\r\n                " +
                            "            </table>\r\n                            ");
                }
                __w.Write("\r\n                        </td>\r\n                    </tr>\r\n                ");
            }
            // Writes a stored block of fixed markup that sits between the agent row and the custom
            // fields.
            base.WriteUTF8ResourceString(__w, 22769, 457, true);
            // Runs this same page again inside the current request with action=getcustfields and
            // the ticket id, so the custom-field rows come from that action's handler, not from
            // this method.
            base.Server.Execute(((this.ResolveUrl("~/") + "helpdesk/HelpdeskActions.aspx?action=getcustfields&ticketid=") + base.Request["id"]));
            __w.Write("\r\n            </table>\r\n        </div>\r\n        <div style=\"display: inline-block; " +
                    "vertical-align: top;\">\r\n            ");
            // The SLA fieldset is shown to holders of the ServiceLevelAgreement permission or to
            // agents with a webroleid 2 row for the ticket's team, the same rule used for the team
            // row.
            if ((GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.ServiceLevelAgreement) 
                        || (GARTATRO.DB.ExecuteDataset("SELECT webroleid FROM htblagentteam WHERE agentid = @p1 AND teamid = @p2 AND webroleid = 2", new System.Data.IDbDataParameter[] {
                                GARTATRO.DB.NewDBParameter("@p1", GARTATRO.User.Current().AgentID),
                                GARTATRO.DB.NewDBParameter("@p2", ti["teamid"])}).Rows.Count > 0))) {
                __w.Write("\r\n            <fieldset>\r\n                <legend><b>\r\n                    ");
                __w.Write(GARTATRO.Tr.Do("Service-level agreement", new object[0]));
                __w.Write("</b></legend>\r\n                <table width=\"100%\" id=\"secondtickettable\" style=\"" +
                        "margin-top: 5px;\">\r\n                    ");
                // The current-SLA block, with its remaining time and the fields for a new time, is
                // written only when the ticket has a non-empty slaname. The custom-SLA form after
                // it is written in either case.
                if ((ti["slaname"].ToString() != "")) {
                    __w.Write("\r\n                    <tr>\r\n                        <td valign=\"top\" styl" +
                            "e=\"margin-bottom: 10px;\">\r\n                            <label>\r\n                 " +
                            "               ");
                    __w.Write(GARTATRO.Tr.Do("Current SLA", new object[0]));
                    __w.Write(":</label>\r\n                        </td>\r\n                        <td valign=\"to" +
                            "p\" style=\"margin-bottom: 10px;\">\r\n                            ");
                    // SQL Server returns the difference of two datetime values as a datetime
                    // measured from 1900-01-01, so subtracting that date gives the signed time
                    // left. Example: a deadline 2h10m away gives 1900-01-01 02:10, so timediff is
                    // +2h10m; a deadline 3h past gives 1899-12-31 21:00, so timediff is -3h.
                    System.TimeSpan timediff = (((System.DateTime)(ti["slatime"])) - System.DateTime.Parse("1900-01-01 00:00:00.000"));
                    // TimeSpan components share the sign of the span, so multiplying by -1 for an
                    // overdue span turns Days, Hours and Minutes positive for display and for the
                    // threshold test. For -3h, Hours is -3 and becomes 3.
                    int multiplyer = (((timediff.Ticks < 0)) ? -1 : 1);
                    // Red when the SLA is overdue, or when 0 days and 0 hours remain with fewer
                    // than 31 minutes. Example: 0d 0h 30m is red, 0d 0h 31m is black, 0d 1h 0m is
                    // black, and -0d 0h 5m is red because the multiplier is -1.
                    string sla_color = (((((((((int)((timediff.Days * multiplyer))) == 0) 
                                    && (((int)((timediff.Hours * multiplyer))) == 0))) 
                                    && (((int)((timediff.Minutes * multiplyer))) < 31))) 
                                    || (multiplyer == -1)) ? "#ff0000" : "#000000");
                    __w.Write("\r\n                            <span title=\" ");
                    // The tooltip follows slatype, which is the resolvecalc column: false means
                    // the shown time counts toward initial response, and true means it counts
                    // toward resolution, matching the CASE in the query.
                    __w.Write(((!bool.Parse(ti["slatype"].ToString()) ? GARTATRO.Tr.Do("Initial response time", new object[0]) : GARTATRO.Tr.Do("Resolve time", new object[0]))));
                    __w.Write("\"\r\n                                style=\"color: ");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(sla_color));
                    __w.Write(";\">\r\n                                ");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(ti["slaname"]));
                    __w.Write(":&nbsp;<img style=\"margin-right: 5px;\" align=\"absbottom\" alt=\"\"\r\n             " +
                            "                       src=\"");
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("images/");
                    // The clock icon file name is chosen by the same slatype flag as the tooltip.
                    __w.Write(((!bool.Parse(ti["slatype"].ToString()) ? "clock_green" : "alarm-clock-select-remain")));
                    __w.Write(".png\"\r\n                                    width=\"16\" height=\"16\" /><b style=" +
                            "\"margin-right: 2px;\">");
                    // Example: a deadline overdue by 1 day, 2 hours and 5 minutes is written as "-
                    // 1d 2h 5m", and 45 minutes left is written as "0d 0h 45m". Seconds are
                    // dropped.
                    __w.Write(((((((((multiplyer < 0) ? "- " : "") 
                                    + ((timediff.Days * multiplyer)) 
                                    + "d ")) 
                                + ((timediff.Hours * multiplyer)) 
                                + "h ")) 
                            + ((timediff.Minutes * multiplyer)) 
                            + "m")));
                    // Stored fixed markup closes the remaining-time display and opens the row for
                    // a new SLA time.
                    base.WriteUTF8ResourceString(__w, 23226, 514, true);
                    __w.Write(GARTATRO.Tr.Do("New SLA time", new object[0]));
                    base.WriteUTF8ResourceString(__w, 23740, 419, true);
                    // Day choices run from 0 to 30, with 1 preselected. The hour and minute lists
                    // that follow have no preselection, so they default to 0.
                    for (int i = 0; (i < 31); i = (i + 1)) {
                        __w.Write("\r\n                        <option value=\"");
                        __w.Write(i);
                        __w.Write("\" ");
                        if ((i == 1)) {
                            __w.Write("selected=\"selected\" ");
                        }
                        __w.Write(">\r\n                            ");
                        __w.Write(i);
                        __w.Write("</option>\r\n                        ");
                    }
                    __w.Write("\r\n                    </select>\r\n                    <span style=\"float: left;" +
                            " padding-top: 4px; margin-left: 2px; margin-right: 5px;\">\r\n                 " +
                            "       ");
                    __w.Write(GARTATRO.Tr.Do("days", new object[0]));
                    __w.Write("\r\n                    </span>\r\n                    <select class=\"selectp2\" nam" +
                            "e=\"slahour\" id=\"slahour\" data-width=\"65px\">\r\n                        ");
                    // This hour list is posted as slahour, and the minute list below as slaminute.
                    // The custom-SLA form further down uses the suffixes 1 and 2 so the three time
                    // pickers do not collide.
                    for (int i = 0; (i < 24); i = (i + 1)) {
                        __w.Write("\r\n                        <option value=\"");
                        __w.Write(i);
                        __w.Write("\">\r\n                            ");
                        __w.Write(i);
                        __w.Write("</option>\r\n                        ");
                    }
                    __w.Write("\r\n                    </select>\r\n                    <span style=\"float: left;" +
                            " padding-top: 4px; margin-left: 2px; margin-right: 5px;\">\r\n                 " +
                            "       ");
                    __w.Write(GARTATRO.Tr.Do("hours", new object[0]));
                    __w.Write("\r\n                    </span>\r\n                    <select class=\"selectp2\" nam" +
                            "e=\"slaminute\" id=\"slaminute\" data-width=\"65px\">\r\n                        ");
                    for (int i = 0; (i < 60); i = (i + 1)) {
                        __w.Write("\r\n                        <option value=\"");
                        __w.Write(i);
                        __w.Write("\">\r\n                            ");
                        __w.Write(i);
                        __w.Write("</option>\r\n                        ");
                    }
                    __w.Write("\r\n                    </select>\r\n                    <span style=\"float: left;" +
                            " padding-top: 4px; margin-left: 2px; margin-right: 5px;\">\r\n                 " +
                            "       ");
                    __w.Write(GARTATRO.Tr.Do("minutes", new object[0]));
                    // Stored fixed markup finishes the new-time row and leads into the remove-SLA
                    // option.
                    base.WriteUTF8ResourceString(__w, 24159, 360, true);
                    __w.Write(GARTATRO.Tr.Do("Remove SLA", new object[0]));
                    __w.Write("</label>\r\n                        </td>\r\n                        <td>\r\n                  " +
                            "          &nbsp;\r\n                        </td>\r\n                    </tr>\r\n         " +
                            "           ");
                }
                // The custom-SLA form begins here, outside the slaname check, so any user who sees
                // the fieldset can define a custom SLA even when the ticket has none.
                base.WriteUTF8ResourceString(__w, 24519, 266, true);
                __w.Write(GARTATRO.Tr.Do("Make custom SLA", new object[0]));
                base.WriteUTF8ResourceString(__w, 24785, 354, true);
                __w.Write(GARTATRO.Tr.Do("Name", new object[0]));
                __w.Write(":\r\n                        </td>\r\n                        <td>\r\n                   " +
                        "         <input type=\"text\" id=\"slaname\" name=\"slaname\" class=\"stylish\" value=\"");
                // The name box is prefilled with the translated text "Custom SLA", so submitting
                // without editing it posts that text as the name.
                __w.Write(GARTATRO.Tr.Do("Custom SLA", new object[0]));
                __w.Write("\"\r\n                                style=\"width: 198px;\" />\r\n                      " +
                        "  </td>\r\n                    </tr>\r\n                    <tr>\r\n                        " +
                        "<td>\r\n                            ");
                // The label text is translated and then its first letter is capitalised.
                __w.Write(GARTATRO.Strings.UCaseFirst(GARTATRO.Tr.Do("Hours", new object[0])));
                __w.Write(":\r\n                        </td>\r\n                        <td>\r\n                  " +
                        "          <select class=\"selectp\" name=\"hours\" id=\"hours\">\r\n                        " +
                        "        <option value=\"0\">");
                // The hours select posts 0 for calendar hours and 1 for business hours.
                __w.Write(GARTATRO.Tr.Do("Calendar hours", new object[0]));
                __w.Write("</option>\r\n                                <option value=\"1\">");
                __w.Write(GARTATRO.Tr.Do("Business hours", new object[0]));
                __w.Write("</option>\r\n                            </select>\r\n                        </td>\r\n   " +
                        "                 </tr>\r\n                    <tr>\r\n                        <td>\r\n  " +
                        "                          ");
                __w.Write(GARTATRO.Tr.Do("Initial response time", new object[0]));
                // Stored fixed markup opens the initial-response time picker; its day select is
                // filled by the loop below.
                base.WriteUTF8ResourceString(__w, 25139, 257, true);
                // Initial-response days run from 0 to 30 with 1 preselected, followed by slahour1
                // (0–23) and slaminute1 (0–59).
                for (int i = 0; (i < 31); i = (i + 1)) {
                    __w.Write("\r\n                                    <option value=\"");
                    __w.Write(i);
                    __w.Write("\" ");
                    if ((i == 1)) {
                        __w.Write("selected=\"selected\" ");
                    }
                    __w.Write(">\r\n                                        ");
                    __w.Write(i);
                    __w.Write("</option>\r\n                                    ");
                }
                __w.Write("\r\n                                </select>\r\n                                <span" +
                        " style=\"float: left; padding-top: 4px; margin-left: 2px; margin-right: 5px;\">\r\n" +
                        "                                    ");
                __w.Write(GARTATRO.Tr.Do("days", new object[0]));
                __w.Write("\r\n                                </span>\r\n                                <select cla" +
                        "ss=\"selectp2\" id=\"slahour1\" name=\"slahour1\" data-width=\"65px\">\r\n                  " +
                        "                  ");
                for (int i = 0; (i < 24); i = (i + 1)) {
                    __w.Write("\r\n                                    <option value=\"");
                    __w.Write(i);
                    __w.Write("\">\r\n                                        ");
                    __w.Write(i);
                    __w.Write("</option>\r\n                                    ");
                }
                __w.Write("\r\n                                </select>\r\n                                <span" +
                        " style=\"float: left; padding-top: 4px; margin-left: 2px; margin-right: 5px;\">\r\n" +
                        "                                    ");
                __w.Write(GARTATRO.Tr.Do("hours", new object[0]));
                __w.Write("\r\n                                </span>\r\n                                <select cla" +
                        "ss=\"selectp2\" id=\"slaminute1\" name=\"slaminute1\" data-width=\"65px\">\r\n                " +
                        "                    ");
                for (int i = 0; (i < 60); i = (i + 1)) {
                    __w.Write("\r\n                                    <option value=\"");
                    __w.Write(i);
                    __w.Write("\">\r\n                                        ");
                    __w.Write(i);
                    __w.Write("</option>\r\n                                    ");
                }
                __w.Write("\r\n                                </select>\r\n                                <spa" +
                        "n style=\"float: left; padding-top: 4px; margin-left: 2px; margin-right: 5px;\">\r\n  " +
                        "                                  ");
                __w.Write(GARTATRO.Tr.Do("minutes", new object[0]));
                __w.Write("</span>\r\n                            </div>\r\n                        </td>\r\n          " +
                        "          </tr>\r\n                    <tr>\r\n                        <td>\r\n              " +
                        "              ");
                __w.Write(GARTATRO.Tr.Do("Resolve time", new object[0]));
                // Stored fixed markup opens the resolve-time picker, which is built the same way
                // and posts slahour2 and slaminute2.
                base.WriteUTF8ResourceString(__w, 25396, 257, true);
                for (int i = 0; (i < 31); i = (i + 1)) {
                    __w.Write("\r\n                                    <option value=\"");
                    __w.Write(i);
                    __w.Write("\" ");
                    if ((i == 1)) {
                        __w.Write("selected=\"selected\" ");
                    }
                    __w.Write(">\r\n                                        ");
                    __w.Write(i);
                    __w.Write("</option>\r\n                                    ");
                }
                __w.Write("\r\n                                </select>\r\n                                <spa" +
                        "n style=\"float: left; padding-top: 4px; margin-left: 2px; margin-right: 5px;\">\r\n" +
                        "                                    ");
                __w.Write(GARTATRO.Tr.Do("days", new object[0]));
                __w.Write("\r\n                                </span>\r\n                                <select cla" +
                        "ss=\"selectp2\" id=\"slahour2\" name=\"slahour2\" data-width=\"65px\">\r\n                  " +
                        "                  ");
                for (int i = 0; (i < 24); i = (i + 1)) {
                    __w.Write("\r\n                                    <option value=\"");
                    __w.Write(i);
                    __w.Write("\">\r\n                                        ");
                    __w.Write(i);
                    __w.Write("</option>\r\n                                    ");
                }
                __w.Write("\r\n                                </select>\r\n                                <span" +
                        " style=\"float: left; padding-top: 4px; margin-left: 2px; margin-right: 5px;\">\r\n" +
                        "                                    ");
                __w.Write(GARTATRO.Tr.Do("hours", new object[0]));
                __w.Write("\r\n                                </span>\r\n                                <select cla" +
                        "ss=\"selectp2\" id=\"slaminute2\" name=\"slaminute2\" data-width=\"65px\">\r\n                " +
                        "                    ");
                for (int i = 0; (i < 60); i = (i + 1)) {
                    __w.Write("\r\n                                    <option value=\"");
                    __w.Write(i);
                    __w.Write("\">\r\n                                        ");
                    __w.Write(i);
                    __w.Write("</option>\r\n                                    ");
                }
                __w.Write("\r\n                                </select>\r\n                                <spa" +
                        "n style=\"float: left; padding-top: 4px; margin-left: 2px; margin-right: 5px;\">\r\n  " +
                        "                                  ");
                __w.Write(GARTATRO.Tr.Do("minutes", new object[0]));
                // Stored fixed markup, the "Use now as start date" label and a further block close
                // the custom-SLA form and the fieldset.
                base.WriteUTF8ResourceString(__w, 25653, 271, true);
                __w.Write(GARTATRO.Tr.Do("Use now as start date", new object[0]));
                base.WriteUTF8ResourceString(__w, 25924, 327, true);
            }
            // The subscriber list needs ViewSubscribers and is read by ticket id from the request,
            // not from the ticket row loaded at the top.
            if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.ViewSubscribers)) {
                __w.Write("\r\n            <fieldset>\r\n                <legend><b>\r\n                    ");
                __w.Write(GARTATRO.Tr.Do("Subscribers", new object[0]));
                __w.Write("</b></legend>\r\n                ");
                // Inner joins to htblagents and htblusers keep only subscriptions whose agent has
                // a linked user record.
                System.Data.DataTable subscribers = GARTATRO.DB.ExecuteDataset("SELECT htblusers.name, htblagents.agentid, htblticketsubscribers.type FROM htblticketsubscribers \r\n                                                                        " +
                            "INNER JOIN htblagents ON htblagents.agentid = htblticketsubscribers.agentid INNER JOIN \r\n                                                                        " +
                            "htblusers ON htblusers.userid = htblagents.userid \r\n                                                                        " +
                            "WHERE htblticketsubscribers.ticketid = @p1", new System.Data.IDbDataParameter[] {
                                GARTATRO.DB.NewDBParameter("@p1", base.Request["id"])});
                __w.Write("\r\n                <table id=\"editfrmsubscriberstable\" width=\"540\">\r\n                   " +
                        " <thead>\r\n                        <tr>\r\n                            <th width=\"222\" s" +
                        "tyle=\"white-space: nowrap; padding-right: 7px;\">\r\n                                ");
                __w.Write(GARTATRO.Tr.Do("Agent", new object[0]));
                __w.Write("\r\n                            </th>\r\n                            <th width=\"70\" sty" +
                        "le=\"white-space: nowrap; padding-right: 7px;\">\r\n                                ");
                __w.Write(GARTATRO.Tr.Do("Secondary agent", new object[0]));
                __w.Write("\r\n                            </th>\r\n                            <th width=\"70\" sty" +
                        "le=\"white-space: nowrap; padding-right: 7px;\">\r\n                                ");
                __w.Write(GARTATRO.Tr.Do("Internal notes only", new object[0]));
                __w.Write("\r\n                            </th>\r\n                            <th width=\"70\" sty" +
                        "le=\"white-space: nowrap; padding-right: 7px;\">\r\n                                ");
                __w.Write(GARTATRO.Tr.Do("Watch Only", new object[0]));
                base.WriteUTF8ResourceString(__w, 26251, 320, true);
                // Each subscriber row carries its agent id and subscription type as data
                // attributes for the script on the page.
                foreach (System.Data.DataRow s in subscribers.Rows) {
                    __w.Write("\r\n                        <tr data-aid=\"");
                    // agentid and type are written without HTML encoding; only the name is
                    // encoded.
                    __w.Write(s["agentid"]);
                    __w.Write("\" data-type=\"");
                    __w.Write(s["type"]);
                    __w.Write("\">\r\n                            <td style=\"white-space: nowrap;\">\r\n               " +
                            "                 ");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(s["name"]));
                    __w.Write("\r\n                            </td>\r\n                            <td style=\"t" +
                            "ext-align: center; ");
                    // Each of the three icon cells is dimmed unless its data-type equals the
                    // subscriber's type, so exactly one icon is at full opacity for types 1 to 3
                    // and all three are dimmed for any other value.
                    if ((s["type"].ToString() != "1")) {
                        __w.Write("opacity: 0.25; filter: alpha(opacity=25); ");
                    }
                    __w.Write("\" data-type=\"1\" class=\"editfrmsubscriptionitem\">\r\n                       " +
                            "         <img alt=\"\" src=\"");
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("images/agent.png\" width=\"16\" height=\"16\" />\r\n                           " +
                            " </td>\r\n                            <td style=\"text-align: center; ");
                    if ((s["type"].ToString() != "2")) {
                        __w.Write("opacity: 0.25; filter: alpha(opacity=25); ");
                    }
                    __w.Write("\" data-type=\"2\" class=\"editfrmsubscriptionitem\">\r\n                       " +
                            "         <img alt=\"\" src=\"");
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("images/note.gif\" width=\"16\" height=\"16\" />\r\n                            </" +
                            "td>\r\n                            <td style=\"text-align: center; ");
                    if ((s["type"].ToString() != "3")) {
                        __w.Write("opacity: 0.25; filter: alpha(opacity=25); ");
                    }
                    __w.Write("\" data-type=\"3\" class=\"editfrmsubscriptionitem\">\r\n                       " +
                            "         <img alt=\"\" src=\"");
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("images/eye.png\" width=\"16\" height=\"16\" />\r\n                           " +
                            " </td>\r\n                            <td style=\"text-align: center;\" data-typ" +
                            "e=\"0\" class=\"remeditfrmsubscriber\">\r\n                                <img alt=\"\" src=\"");
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("images/delete.png\" width=\"10\" height=\"10\" />\r\n                           " +
                            " </td>\r\n                        </tr>\r\n                        ");
                }
                // Stored fixed markup opens the add-subscriber row, whose agent select starts with
                // a "None selected" option.
                base.WriteUTF8ResourceString(__w, 26571, 288, true);
                __w.Write(GARTATRO.Tr.Do("None selected", new object[0]));
                __w.Write("...</option>\r\n                                    ");
                // Only active agents whose Client id is greater than 0 are offered as new
                // subscribers.
                foreach (GARTATRO.Models.Agent a in GARTATRO.Controllers.AgentController.GetClonedCachedAgents().Values) {
                    if ((a.Active 
                                && (((GARTATRO.Models.Client)(a)).ClientID > 0))) {
                        __w.Write("\r\n                                            <option value=\"");
                        __w.Write(a.AgentID);
                        __w.Write("\">");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(((GARTATRO.Models.Client)(a)).Name));
                        __w.Write("</option>\r\n                                        ");
                    }
                }
                __w.Write("\r\n                                </select>\r\n                            </td>\r\n      " +
                        "                      <td style=\"text-align: center;\" data-type=\"1\" class=\"edit" +
                        "frmsubscriptionitem\">\r\n                                <img alt=\"\" src=\"");
                __w.Write(GARTATRO.General.PathPrefix());
                base.WriteUTF8ResourceString(__w, 26859, 312, true);
                __w.Write(GARTATRO.General.PathPrefix());
                base.WriteUTF8ResourceString(__w, 27171, 311, true);
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("images/eye.png\" width=\"16\" height=\"16\" />\r\n                            </td>\r\n " +
                        "                           <td style=\"text-align: center;\" data-type=\"0\" class=\"" +
                        "remeditfrmsubscriber\">\r\n                                <img alt=\"\" src=\"");
                __w.Write(GARTATRO.General.PathPrefix());
                base.WriteUTF8ResourceString(__w, 27482, 383, true);
                __w.Write(GARTATRO.Tr.Do("add subscriber", new object[0]));
                __w.Write("\">\r\n                        <img src=\"");
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("images/plus.png\" alt=\"");
                __w.Write(GARTATRO.Tr.Do("add subscriber", new object[0]));
                __w.Write("\" /></a>\r\n                </div>\r\n            </fieldset>\r\n            ");
            }
            // The hidden editfrmsubscribers field is empty when the page is rendered, and tid
            // repeats the ticket id, HTML-encoded, for the submitted form.
            __w.Write("\r\n        </div>\r\n        <br class=\"clear\" />\r\n        <input type=\"hidden\" name=\"edit" +
                    "frmsubscribers\" id=\"editfrmsubscribers\" value=\"\" />\r\n        <input type=\"hidden\" na" +
                    "me=\"tid\" id=\"tid\" value=\"");
            __w.Write(System.Web.HttpUtility.HtmlEncode(base.Request["id"]));
            base.WriteUTF8ResourceString(__w, 27865, 394, true);
            // By this point an empty agentid has already been replaced with 0 above, so an
            // unassigned ticket writes "0" here.
            __w.Write(((ti["agentid"].ToString() == "") ? "-1" : ti["agentid"].ToString()));
            __w.Write("\"/>\r\n        ");
        }
    }
}
