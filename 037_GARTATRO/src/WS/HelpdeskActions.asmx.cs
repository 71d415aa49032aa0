/*
 * Counts the tickets that match a session tab's saved filter, and writes summary ticket counts for
 * the current user straight to the page response. AllTickets copies the tab's filter row while
 * holding the session's tab lock. It then turns the row's flags, agent and client name lists,
 * typed filter rows, team limit and free-text search matches into one WHERE clause with numbered
 * parameters. It adds only the joins those conditions need and returns the count, or the error
 * message, in a JsReturnObject. WriteTicketCounts runs fixed count queries and narrows them to the
 * user's own tickets when the user is not an agent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using LS.Exceptions;
using GARTATRO.WS;
using GARTATRO.WS.Exclude;
using System.DirectoryServices;
using System.Data;
using System.Globalization;
using GARTATRO.Controllers;
using Lucene;
using GARTATRO.Enums;
using System.Data.SqlClient;
using System.Net.Mail;
using GARTATRO.Models;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;

namespace GARTATRO.WS
{
    public partial class HelpdeskActions
    {
        /// <summary>
        /// On success Emsg is "count,total", where total is "-1" when the tab's flags pass the test
        /// further down and "0" otherwise, e.g. "42,-1". A search with no index matches gives just
        /// "0". Any exception sets Error and puts its message in Emsg.
        /// </summary>
        public static JsReturnObject AllTickets(WebUser user, string sessionID, int filterid = 0)
        {
            JsReturnObject toReturn = new JsReturnObject();
            // Agents without the all-tickets permission are limited to their teams. Non-agents get
            // true, but the flag is read only inside the agent branches.
            bool limitToTeams = user.IsAgent() ? !user.IsInRole(Permission.AccessAllTickets) : true;
            // On SQL Server the pattern covers _, % and [, which are escaped by bracketing them.
            // On other engines only % is escaped, with a backslash.
            Regex likeEscape = (bool)CacheController.GetFromCache(CacheItem.IsSqlServer) ? new Regex("[_%\\[]") : new Regex("[%]");
            try
            {
                DataRow dr;
                // The session's tab rows are shared across requests, so the row is copied while
                // holding that user's TabsLock, and everything after this reads the copy.
                lock (((Dictionary<string, WebUser>)CacheController.GetFromCache(CacheItem.WebUsers))[sessionID].TabsLock)
                {
                    var tabs = ((Dictionary<string, Dictionary<int, DataRow>>)CacheController.GetFromCache(CacheItem.Tabs))[sessionID];
                    // An unknown filter id falls back to tab 0.
                    if (!tabs.ContainsKey(filterid))
                        filterid = 0;
                    dr = tabs[filterid].Table.NewRow();
                    // Array.Clone is shallow, so the "filters" DataTable inside the copy is still
                    // the shared object; it is copied row by row further down.
                    dr.ItemArray = tabs[filterid].ItemArray.Clone() as object[];
                }
                var hasSearch = dr["search"].ToString() != "";
                DataTable dtFilters = new DataTable();
                StringBuilder strBuilderWhere = new StringBuilder();
                List<IDbDataParameter> prms = new List<IDbDataParameter>();
                int paramcount = 0;
                List<string> strAgents = new List<string>();
                List<string> strClients = new List<string>();
                int[] edited = new int[8];
                for (int c = 0; c < 8; c++)
                    edited[c] = 0;
                string total = "0";
                int opCount;

                bool AgentActive = false, ClientActive = false, unanswered = false;

                DateTime tDatefrom;
                // A date that fails to parse adds no date condition.
                bool dtgivenfrommade = DateTime.TryParse(dr["datefrom"].ToString(), out tDatefrom);

                DateTime tDateto;
                bool dtgendtomade = DateTime.TryParse(dr["dateto"].ToString(), out tDateto);
                // Every condition is appended with a leading " AND ", so the clause starts as "
                // WHERE  AND ..." and that first AND is removed further down. The spam test always
                // appends a condition, so the WHERE is never left empty.
                strBuilderWhere.Append(" WHERE ");
                if (dtgivenfrommade)
                    strBuilderWhere.Append(" AND htblticket.[date] >= @datefrom");
                if (dtgendtomade)
                    strBuilderWhere.Append(" AND htblticket.[date] < @dateto");
                if (!user.IsAgent() && user.UserID != 0)
                    strBuilderWhere.Append(" AND htblticket.fromuserid=@userid");

                StringBuilder related = new StringBuilder();
                // Each flag column accepts "1" or any string bool.Parse accepts; "1"
                // short-circuits the parse, and any other unparsable value throws and ends in the
                // catch. The first flag that is set opens " AND (" and later ones join with " OR
                // ".
                if (dr["related"].ToString() == "1" || bool.Parse(dr["related"].ToString()))
                    related.Append((related.ToString() == "" ? " AND (" : " OR ") + "htblticket.agentid = @agentid OR htblticket.fromuserid= @userid OR htblticket.ticketid IN (SELECT ticketid FROM htblticketsubscribers WHERE agentid = @agentid AND ticketid IS NOT NULL) OR htblticket.ticketid IN (SELECT ticketid FROM htblnotes WHERE userid = @userid)");
                if (dr["assigned"].ToString() == "1" || bool.Parse(dr["assigned"].ToString()))
                    related.Append((related.ToString() == "" ? " AND (" : " OR ") + "htblticket.agentid = @agentid ");
                if (dr["unassigned"].ToString() == "1" || bool.Parse(dr["unassigned"].ToString()))
                    related.Append((related.ToString() == "" ? " AND (" : " OR ") + "htblticket.agentid IS NULL OR htblticket.agentid = '0'");
                if (dr["subscribed"].ToString() == "1" || bool.Parse(dr["subscribed"].ToString()))
                    related.Append((related.ToString() == "" ? " AND (" : " OR ") + "htblticket.ticketid IN (SELECT ticketid FROM htblticketsubscribers WHERE agentid = @agentid AND ticketid IS NOT NULL)");
                // The closing parenthesis keeps the ORed flags apart from the ANDed conditions
                // around them. For example, assigned plus unassigned gives " AND
                // (htblticket.agentid = @agentid OR htblticket.agentid IS NULL OR
                // htblticket.agentid = '0')".
                strBuilderWhere.Append(related.ToString() == "" ? "" : related + ")");

                if (bool.Parse(dr["slaovertime"].ToString()))
                {
                    // Uses slainitial while resolvecalc is 0 and slaresolved otherwise, then
                    // subtracts the history date for state-1 tickets and the current time for the
                    // rest. A datetime difference below the 1900 base means the result is
                    // negative. This relies on the htblhistory join that the count query always
                    // adds.
                    strBuilderWhere.Append(" AND (htblticket.slaname != '' AND htblticket.slaname IS NOT NULL AND CASE WHEN htblticket.resolvecalc = 0 THEN (CASE WHEN htblticket.ticketstateid = 1 THEN (htblticket.slainitial - htblhistory.date) ELSE (htblticket.slainitial - GETDATE()) END) ELSE (CASE WHEN htblticket.ticketstateid = 1 THEN (htblticket.slaresolved - htblhistory.date) ELSE (htblticket.slaresolved - GETDATE()) END) END < '1900-01-01 00:00:00.000')");
                    // For state-1 tickets, only history rows of type 1 or 30 that are themselves
                    // in state 1 qualify.
                    strBuilderWhere.Append(" AND (htblticket.ticketstateid <> 1 OR ((htblhistory.typeid = 1 OR htblhistory.typeid = 30) AND htblhistory.ticketstateid = 1))");
                }
                if (dr["agentinit"].ToString() == "1" || bool.Parse(dr["agentinit"].ToString()))
                    strBuilderWhere.Append(" AND htblticket.agentinitiated = 1");
                if (bool.Parse(dr["spam"].ToString()))
                    strBuilderWhere.Append(" AND htblticket.spam = 1");
                else
                    strBuilderWhere.Append(" AND htblticket.spam <> 1");
                // The unanswered column is optional in the tab table, so its presence is checked
                // before it is read.
                if (dr.Table.Columns.Contains("unanswered") && bool.Parse(dr["unanswered"].ToString()))
                {
                    unanswered = true;
                    // Setting unanswered makes the count query join htblagents and the
                    // htblagents_lastnote alias that this condition names.
                    strBuilderWhere.Append(" AND ((htblagents.userid IS NULL OR htblticket.fromuserid <> htblagents.userid) AND htblticket.ticketstateid <> 4 AND (htblticket.fromuserid = htblticket.userid_lastnote OR htblagents_lastnote.agentid IS NULL))");
                }
                // "1" means flagged, "2" flagged with flaggeddate already past, and "3" not
                // flagged; any other value adds nothing.
                switch (dr["flagged"].ToString())
                {
                    case "1":
                        strBuilderWhere.Append(" AND htblticket.flagged = 1");
                        break;
                    case "2":
                        strBuilderWhere.Append(" AND htblticket.flagged = 1 AND GETDATE() > htblticket.flaggeddate");
                        break;
                    case "3":
                        strBuilderWhere.Append(" AND htblticket.flagged = 0");
                        break;
                }
                StringBuilder temp1 = new StringBuilder();
                if (dr["agents"].ToString() != "")
                {
                    AgentActive = true;
                    // Names are separated by "//" and empty pieces are skipped. Each remaining
                    // piece becomes a contains-match LIKE on the agent's user name with its own
                    // @pusrN parameter.
                    var subPrg_PF_UserID = dr["agents"].ToString().Split(new[] { "//" }, StringSplitOptions.None);
                    foreach (var p in subPrg_PF_UserID)
                    {
                        if (p != "")
                        {
                            if (temp1.ToString() != "")
                                temp1.Append(" OR");
                            temp1.Append(" (htblusers_1.name LIKE @pusr" + paramcount + ")");
                            prms.Add(Database.NewDBParameter("@pusr" + paramcount, "%" + p + "%"));
                            paramcount++;
                        }
                    }
                    // AgentActive makes the count query join htblagents and the htblusers_1 alias
                    // that this condition names.
                    strBuilderWhere.Append(" AND (" + temp1 + ")");
                }
                temp1.Clear();

                if (dr["clients"].ToString() != "")
                {
                    ClientActive = true;
                    // Works like the agent list but matches the client's name through htblusers.
                    // paramcount carries on, so names never collide: agents "a//b" and client "c"
                    // give @pusr0, @pusr1 and @pusr2.
                    var subPrg_PF_UserID = dr["clients"].ToString().Split(new[] { "//" }, StringSplitOptions.None);
                    foreach (var p in subPrg_PF_UserID)
                    {
                        if (p != "")
                        {
                            if (temp1.ToString() != "")
                                temp1.Append(" OR");
                            temp1.Append(" ( htblusers.name LIKE @pusr" + paramcount + ")");
                            prms.Add(Database.NewDBParameter("@pusr" + paramcount, "%" + p + "%"));
                            paramcount++;
                        }
                    }
                    strBuilderWhere.Append(" AND (" + temp1 + ")");
                }
                // Copies the filter rows into a new table with the same schema, so the loop below
                // does not read the shared table.
                dtFilters = ((DataTable)dr["filters"]).Clone();
                foreach (DataRow row in ((DataTable)dr["filters"]).Rows)
                {
                    DataRow newRow = dtFilters.NewRow();
                    newRow.ItemArray = row.ItemArray;
                    dtFilters.Rows.Add(newRow);
                }
                
                temp1.Clear();
                // paramscount is both the row index where each pass resumes and the numeric suffix
                // of the @pf parameters. It advances once per consumed row and once more for each
                // extra parameter.
                int paramscount = 0;
                // Groups the filter rows by type, expecting them in ascending type order; values
                // within a group are ORed (ANDed for type 7), and groups are ANDed. Passes 5 and 6
                // are skipped. With rows of types 0, 0, 2, pass 0 builds "ticketstateid = @pf00 OR
                // ticketstateid = @pf01" and flushes it on reaching the type-2 row. Pass 2 resumes
                // at row 2 and builds "priority = @pf22", which is flushed after the loop.
                for (opCount = 0; opCount < 8; opCount++)
                {
                    if (opCount != 5 && opCount != 6)
                    {
                        for (int i = paramscount; i < dtFilters.Rows.Count; i++)
                        {
                            // Type 8 rows never produce a condition here.
                            if (dtFilters.Rows[i]["type"].ToString() == "8")
                                continue;
                            var curType = dtFilters.Rows[i]["type"].ToString();

                            // A row whose type is above the current pass ends the open group. The
                            // row stays for a later pass because paramscount does not advance.
                            if (opCount < int.Parse(dtFilters.Rows[i]["type"].ToString()))
                            {
                                if (temp1.ToString() != "")
                                {
                                    strBuilderWhere.Append(" AND (" + temp1 + ")");
                                    edited[int.Parse(dtFilters.Rows[i]["type"].ToString())] = 1;
                                }
                                temp1.Clear();
                            }
                            else
                            {
                                if (temp1.ToString() != "")
                                    temp1.Append(opCount == 7 ? " AND " : " OR ");
                                switch (curType)
                                {
                                    case "0":
                                        temp1.Append("htblticket.ticketstateid = @pf" + curType + paramscount);
                                        break;
                                    case "1":
                                        temp1.Append("htblticket.tickettypeid = @pf" + curType + paramscount);
                                        break;
                                    case "2":
                                        temp1.Append("htblticket.priority = @pf" + curType + paramscount);
                                        break;
                                    case "3":
                                        temp1.Append("htblticketteam.teamid = @pf" + curType + paramscount);
                                        break;
                                    case "4":
                                        temp1.Append("htblticket.sourceid = @pf" + curType + paramscount);
                                        break;
                                    case "7":
                                        // itemid holds the field id and the value separated by
                                        // "|||". A missing value or "No Value" matches an empty or
                                        // null field, "Filled In" matches any non-empty one, and
                                        // any other value is a contains-match.
                                        var items = dtFilters.Rows[i]["itemid"].ToString().Split(new[] { "|||" }, StringSplitOptions.None);
                                        if (items.Length > 1 && items[1] != "No Value")
                                        {
                                            if (items[1] != "Filled In")
                                            {
                                                // This case uses two parameters, the field id and
                                                // the pattern, so paramscount is pre-incremented for
                                                // the second and incremented again below. Outside
                                                // SQL Server the ESCAPE clause makes the backslash
                                                // escapes take effect.
                                                temp1.Append("htblticket.ticketid IN (SELECT ticketid FROM htblticketcustomfield WHERE fieldid = @pf" + curType + paramscount + " AND data LIKE @pf" + curType + (paramscount + 1) + ((bool)CacheController.GetFromCache(CacheItem.IsSqlServer) ? @"" : @" ESCAPE '\'") + ")");
                                                prms.Add(Database.NewDBParameter("@pf" + curType + paramscount, items[0]));
                                                // For example, the value "50%_off" becomes
                                                // "%50[%][_]off%" on SQL Server and "%50\%_off%"
                                                // elsewhere.
                                                prms.Add(Database.NewDBParameter("@pf" + curType + (++paramscount), "%" + (items[1].Length > 0 ? ((bool)CacheController.GetFromCache(CacheItem.IsSqlServer) ? likeEscape.Replace(items[1], "[$&]") : likeEscape.Replace(items[1], @"\$&")) : "") + "%"));
                                            }
                                            else
                                            {
                                                temp1.Append(@"htblticket.ticketid IN (SELECT ticketid FROM htblticketcustomfield WHERE fieldid = @pf" + curType + paramscount + " AND (data NOT LIKE '' AND data IS NOT NULL))");
                                                prms.Add(Database.NewDBParameter("@pf" + curType + paramscount, items[0]));
                                            }
                                        }
                                        else
                                        {
                                            temp1.Append(@"htblticket.ticketid IN (SELECT ticketid FROM htblticketcustomfield WHERE fieldid = @pf" + curType + paramscount + " AND (data = '' or data is null))");
                                            prms.Add(Database.NewDBParameter("@pf" + curType + paramscount, items[0]));
                                        }
                                        break;
                                }
                                // Types 0 to 4 bind itemid directly; type 7 has already bound its
                                // own parameters above.
                                if (curType != "7")
                                    prms.Add(Database.NewDBParameter("@pf" + curType + paramscount, dtFilters.Rows[i]["itemid"]));

                                paramscount++;
                            }
                            // For non-agents, every type-0 or type-1 row also appends all
                            // client-visible states or types as OR alternatives, each with its own
                            // parameter. This runs whether or not the row closed a group.
                            if (!user.IsAgent())
                            {
                                if (curType == "1")
                                {
                                    var intTypes = TicketTypeController.GetClonedCachedTicketTypes().AsEnumerable().
                                        Where(tt0 => tt0.Value.ShowToClient)
                                        .ToList();
                                    foreach (var t in intTypes)
                                    {
                                        if (temp1.ToString() != "")
                                            temp1.Append(" OR ");
                                        temp1.Append("htblticket.tickettypeid = @pf" + curType + paramscount);
                                        prms.Add(Database.NewDBParameter("@pf" + curType + paramscount, t.Value.TicketTypeID));
                                        paramscount++;
                                    }
                                }
                                if (curType == "0")
                                {
                                    var intStates = StateController.GetClonedCachedStates().AsEnumerable().
                                        Where(tt0 => tt0.Value.ShowToClient)
                                        .ToList();
                                    foreach (var t in intStates)
                                    {
                                        if (temp1.ToString() != "")
                                            temp1.Append(" OR ");
                                        temp1.Append("htblticket.ticketstateid = @pf" + curType + paramscount);
                                        prms.Add(Database.NewDBParameter("@pf" + curType + paramscount, t.Value.StateID));
                                        paramscount++;
                                    }
                                }
                            }
                        }
                    }
                }
                // The last open group is flushed after all passes.
                if (temp1.ToString() != "")
                    strBuilderWhere.Append(" AND (" + temp1 + ")");

                if (dr["agents"].ToString() != "")
                {
                    var subPrg_PF_UserID = dr["agents"].ToString().Split(new[] { "//" }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (var p in subPrg_PF_UserID)
                        strAgents.Add(p);
                }

                if (dr["clients"].ToString() != "")
                {
                    var subPrg_PF_UserID = dr["clients"].ToString().Split(new[] { "//" }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (var p in subPrg_PF_UserID)
                        strClients.Add(p);
                }

                // total becomes "-1" only when no relation flag and no SLA flag is set, spam is
                // true, flagged is "0", the agents text is empty and there are no filter rows.
                if (!(dr["related"].ToString() == "1" || bool.Parse(dr["related"].ToString())) &&
                    !(dr["assigned"].ToString() == "1" || bool.Parse(dr["assigned"].ToString())) &&
                    !(dr["unassigned"].ToString() == "1" || bool.Parse(dr["unassigned"].ToString())) &&
                    !(dr["subscribed"].ToString() == "1" || bool.Parse(dr["subscribed"].ToString())) &&
                    !bool.Parse(dr["slaovertime"].ToString()) &&
                    bool.Parse(dr["spam"].ToString()) &&
                    dr["flagged"].ToString() == "0" &&
                    dr["agents"].ToString() == "" &&
                    dr["agents"].ToString() == "" &&
                    dtFilters.Rows.Count == 0)
                    total = "-1";

                if (user.IsAgent())
                {
                    if (limitToTeams)
                    {
                        // GetTeamLimitation returns its SQL fragment in element 0 and its
                        // parameter list in element 1. It receives paramcount by reference, the
                        // same counter used for the @pusr names.
                        object[] teamLimitation = GetTeamLimitation(ref paramcount, user, sessionID);
                        strBuilderWhere.Append(teamLimitation[0].ToString());
                        prms = prms.Concat((List<IDbDataParameter>)teamLimitation[1]).ToList();
                    }
                }
                List<int> teamids = new List<int>();
                List<string> sitemaps = new List<string>();
                Dictionary<string, DataRow> tDtSearchMatches = new Dictionary<string, DataRow>();
                if (hasSearch)
                {
                    if (user.IsAgent())
                    {
                        if (limitToTeams)
                        {
                            // For team-limited agents, the search is narrowed to the agent's team
                            // ids and the site map entries cached for each team.
                            var agent = GARTATRO.Controllers.AgentController.GetCachedAgent(user.AgentID);
                            var teams = agent.Teams;
                            foreach (var team in teams.Values)
                            {
                                teamids.Add(team.TeamID);
                                sitemaps.AddRange(GARTATRO.Controllers.CacheController.GetItemFromCache(CacheItem.SiteMap, TranslationAttribute.Departments, team.TeamID.ToString(), user).Split(new[] { ',' }));
                            }
                        }
                    }
                    // Element 1 of the result is a dictionary keyed by ticket id. Only its keys
                    // are used, and they are written straight into an IN list.
                    var r = TicketSearchIndex.Search2(dr["search"].ToString().Trim(), user.IsAgent(), limitToTeams, teamids.ToArray(), sitemaps.ToArray(), user, sessionID);
                    tDtSearchMatches = (Dictionary<string, DataRow>)r[1];
                    StringBuilder searchTicketIDs = new StringBuilder();
                    var itemsadded = 0;
                    foreach (KeyValuePair<string, DataRow> kvp in tDtSearchMatches)
                    {
                        itemsadded++;
                        // Outside SQL Server the list stops at 2500 ids: the counter is raised
                        // before the test, so the 2501st match breaks out.
                        if (!(bool)CacheController.GetFromCache(CacheItem.IsSqlServer) && itemsadded > 2500) break;
                        if (searchTicketIDs.Length == 0)
                            searchTicketIDs.Append(" ( ");
                        else
                            searchTicketIDs.Append(',');
                        searchTicketIDs.Append(kvp.Key);
                    }
                    // With no matches no IN clause is added, and the count is then not run at all.
                    if (searchTicketIDs.Length != 0)
                        strBuilderWhere.Append(" AND htblticket.ticketid IN " + searchTicketIDs + ")");
                }

                
                // The to-date becomes midnight of the next day, so the < test covers the whole
                // chosen day. Unparsed dates get wide defaults, though the date conditions exist
                // only when parsing succeeded. @agentid and @userid are always bound because
                // several conditions above may refer to them.
                prms.Add(Database.NewDBParameter("@dateto", (dtgendtomade ? tDateto.Date.AddDays(1) : DateTime.Now.AddYears(1))));
                prms.Add(Database.NewDBParameter("@datefrom", (dtgivenfrommade ? tDatefrom.Date : DateTime.Now.AddYears(-200))));
                prms.Add(Database.NewDBParameter("@agentid", user.AgentID));
                prms.Add(Database.NewDBParameter("@userid", user.UserID));
                prms.Add(Database.NewDBParameter("@lastupdated", new DateTime(1900, 1, 1)));

                // This always matches, because the first part appended after " WHERE " always
                // begins with " AND ".
                if (Strings.Left(strBuilderWhere.ToString(), 12) == " WHERE  AND ") //get rid of the double and after where when there is no filtering
                {
                    var whereSQL = strBuilderWhere.ToString();
                    strBuilderWhere.Clear();
                    strBuilderWhere.Append(" WHERE " + Strings.Mid(whereSQL, 11));
                }

                // Only the joins the active conditions need are added: the agent and user aliases
                // for name filters, and the last-note alias for unanswered. htblticketteam and
                // htblhistory are always joined, since team filters and the SLA conditions refer
                // to them.
                string countSql = "SELECT count(htblticket.ticketid) as total FROM htblticket JOIN htblticketteam ON htblticketteam.ticketid = htblticket.ticketid " +
                                  (AgentActive || unanswered ? "LEFT JOIN htblagents ON htblticket.agentid = htblagents.agentid " : "") +
                                  (AgentActive ? "LEFT JOIN htblusers AS htblusers_1 ON htblagents.userid = htblusers_1.userid  " : "") +
                                  (unanswered ? "LEFT JOIN htblagents AS htblagents_lastnote ON htblagents_lastnote.userid = htblticket.userid_lastnote " : "") +
                                  (ClientActive ? "LEFT JOIN htblusers ON htblticket.fromuserid = htblusers.userid  " : "") +
                                  " JOIN htblhistory ON htblhistory.histid = htblticket.histid";

                // The count is formatted with the invariant culture, so it carries no grouping
                // separators.
                if (!hasSearch || tDtSearchMatches.Count != 0)
                    toReturn.Emsg = ((int)Database.ExecuteScalar(countSql + strBuilderWhere, true, prms.ToArray())).ToString(CultureInfo.InvariantCulture) + "," + total;
                else
                    toReturn.Emsg = "0";
            }
            catch (Exception ex)
            {
                // CustomException is left out of the error log, but every exception's message is
                // returned to the caller.
                if (ex.GetType() != typeof(CustomException))
                    ErrorLogging.LogToFile(ex);
                toReturn.Error = true;
                toReturn.Emsg = ex.Message;
            }
            return toReturn;
        }
        /// <summary>
        /// Builds one row of seven counts for the current user: all tickets, flagged, state 2,
        /// state 3 and state 1. For agents it adds the tickets assigned to or raised by them, then
        /// the distinct tickets they are assigned to, raised or noted on. For non-agents the first
        /// five count only their own tickets and the last two are empty strings.
        /// </summary>
        private static void WriteTicketCounts()
        {
            JsReturnObject jro = new JsReturnObject();
            // The current handler must be a Page, because the JSON is written straight to its
            // response.
            Page p = (Page)HttpContext.Current.Handler;
            List<string[]> output = jro.AddedRows;
            // Builds a new parameter array for each query, so no parameter object is shared
            // between commands. Agents get an empty array, since their queries have no @uid.
            Func<IDbDataParameter[]> userFilter = () => User.Current().IsAgent() ? new IDbDataParameter[0] : new[] { Database.NewDBParameter("@uid", User.Current().UserID) };
            // In the last query, UNION drops duplicates and COUNT(DISTINCT) counts each ticket
            // once, even when it qualifies through assignment, authorship and notes together. Its
            // assigned branch also matches through htblagents.userid, which links an agent record
            // to the user.
            string[] resp = { Database.ExecuteScalar("SELECT count(ticketid) FROM htblticket" + (User.Current().IsAgent() ? "" : " WHERE htblticket.fromuserid = @uid"), true, userFilter()).ToString(),
                              Database.ExecuteScalar("SELECT count(ticketid) FROM htblticket WHERE flagged=1" + (User.Current().IsAgent() ? "" : " AND htblticket.fromuserid = @uid"), true, userFilter()).ToString(),
                              Database.ExecuteScalar("SELECT count(ticketid) FROM htblticket WHERE ticketstateid=2" + (User.Current().IsAgent() ? "" : " AND htblticket.fromuserid = @uid"), true, userFilter()).ToString(),
                              Database.ExecuteScalar("SELECT count(ticketid) FROM htblticket WHERE ticketstateid=3" + (User.Current().IsAgent() ? "" : " AND htblticket.fromuserid = @uid"), true, userFilter()).ToString(),
                              Database.ExecuteScalar("SELECT count(ticketid) FROM htblticket WHERE ticketstateid=1" + (User.Current().IsAgent() ? "" : " AND htblticket.fromuserid = @uid"), true, userFilter()).ToString(),
                              User.Current().IsAgent() ? Database.ExecuteScalar("SELECT count(ticketid) FROM htblticket WHERE agentid=@p1 OR fromuserid=@p2", true, Database.NewDBParameter("@p1", User.Current().AgentID), Database.NewDBParameter("@p2", User.Current().UserID)).ToString() : "",
                              User.Current().IsAgent() ? Database.ExecuteScalar(@"SELECT COUNT(DISTINCT ticketid) AS Expr1 FROM    
                                                                        (   SELECT  htblticket.ticketid
                                                                            FROM    htblticket INNER JOIN
                                                                                    htblagents ON htblticket.agentid = htblagents.agentid
                                                                                    where htblagents.agentid = @aid or htblagents.userid = @uid
                                                                            UNION
                                                                            SELECT  htblticket_1.ticketid
                                                                            FROM    htblticket AS htblticket_1
                                                                                    where htblticket_1.fromuserid = @uid
                                                                            UNION
                                                                            SELECT  htblticket_2.ticketid
                                                                            FROM    htblnotes INNER JOIN
                                                                                    htblticket AS htblticket_2 ON htblnotes.ticketid = htblticket_2.ticketid
                                                                                    where htblnotes.userid = @uid
                                                                        ) AS derivedtbl_1", true, Database.NewDBParameter("@aid", User.Current().AgentID), Database.NewDBParameter("@uid", User.Current().UserID)).ToString() : "",
            };
            output.Add(resp);
            p.Response.Write(jro.GetJson());
        }
    }
}
