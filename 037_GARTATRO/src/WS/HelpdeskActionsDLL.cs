/*
 * Builds, runs and formats the helpdesk ticket list for the current user. AllTickets takes its
 * filters either from a saved tab row in session ("filtertabs") or from request fields, and turns
 * them into a WHERE string plus a matching list of database parameters. Shared counters keep the
 * parameter names distinct. It then adds team limits, narrows the query to search-index hits when
 * a search text is given, and runs either a list query paged in memory or a COUNT query. The total
 * is stored in the user's cache, each row becomes a string array in a JsReturnObject, and on the
 * request path that object is written to the response as JSON.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Script.Serialization;
using System.Text.RegularExpressions;
using System.Data;
using GARTATRO.Enums;
using System.Web.UI;
using System.Globalization;
using GARTATRO.Controllers;
using GARTATRO.WS.Exclude;
using GARTATRO.Models;
using Lucene.Net.Search.Highlight;
using Microsoft.VisualBasic;
using Vereyon.Web;

namespace GARTATRO.WS
{
    public partial class HelpdeskActions
    {
        /// <summary>
        /// Request fields it reads include top, page, order, sort, popup, the JSON filter strings,
        /// customfieldsshown and, on update, lastupdated and currenttickets. With firstrun the same
        /// settings come from the tab row, and no JSON is written, so the caller must use the
        /// returned object. update returns only rows changed since lastupdated or missing from
        /// currenttickets, and puts the ids that dropped out into ro.ErrorType. countonly skips the
        /// row query and row building and only fills ro.Emsg with the count.
        /// </summary>
        public static JsReturnObject AllTickets(bool update, bool firstrun = false, int filterid = 0, bool countonly = false)
        {
            // Build view and filters  

            // Create returning object
            JsReturnObject ro = new JsReturnObject();

            // Get current context
            HttpContext cc = HttpContext.Current;
            // The handler cast runs before the try block, so the error reporting below does not
            // cover it. page is only used at the end to write the JSON.
            Page page = (Page)HttpContext.Current.Handler;

            // Prepare JS serializer
            JavaScriptSerializer jSearializer = new JavaScriptSerializer();

            // Agents without access to all tickets only see the tickets of their teams
            bool limitToTeams = User.Current().IsAgent() ? !User.Current().IsInRole(Permission.AccessAllTickets) : true;

            // Set only on the tab path. When true, the sort column and order are read from the tab
            // row; when false, from the request.
            bool filtertabs = false;
            // Escapes LIKE wildcards in custom field values so they match literally. On SQL Server
            // each _, % or [ is wrapped in brackets, so 50%_off becomes 50[%][_]off. On other
            // databases only % gets a backslash in front, and the added ESCAPE '\\' clauses make
            // it literal.
            var sanitizeSQLSearch = (bool)HttpContext.Current.Application["IsSqlServer"] ? new Regex(@"[_%\[]") : new Regex(@"[%]");

            // Any exception from here to the end of row building is logged and returned in ro
            // instead of propagating. Examples are a bool.Parse or int.Parse on odd tab or request
            // values, a missing tab, or a failed query.
            try
            {
                // Create base select
                string selStat = "";

                // Create base where
                string where = "";
                // Holds the terms of one OR group (AND for custom fields) while it is built. Each
                // group is wrapped in parentheses before it joins where, so the ORs inside it
                // cannot loosen the surrounding ANDs.
                string wheretemp = "";

                // Status, type, priority and team filters
                Dictionary<FilterType, Dictionary<string, string>> filters = new Dictionary<FilterType, Dictionary<string, string>>();
                // Must hold one entry for every @name the final SQL uses, and no name may repeat.
                // Several name families share it: @pusrN for agent and client names, @pfTN and
                // @pfaTN on the tab path, @pN on the request path, plus the fixed names added
                // after the filters.
                List<IDbDataParameter> parameter = new List<IDbDataParameter>();

                // Create parameter id
                int idp = 0;

                // Create datetime
                bool datefrom = false, dateto = false;
                // dtfrom and dtto only matter when datefrom or dateto is true. Otherwise the
                // @datefrom and @dateto parameters get wide default bounds further down.
                DateTime dtfrom = new DateTime(), dtto = new DateTime();

                // Create objects to store limitations
                DataTable filterRows = new DataTable();

                // Paging
                int top;
                // offset stays 0 when the page value is missing or not a number, because its parse
                // sits in an empty catch.
                int offset = 0;
                // Returned as the second part of ro.Emsg. It becomes "-1" when no scope, flag,
                // name or filter option is set.
                string filterlimit = "0";

                // Create dictionary that holds the filter tabs and set datarow
                Dictionary<int, DataRow> dictTabs = new Dictionary<int, DataRow>();
                // Placeholder row from an empty table. Only the tab path replaces it and reads its
                // columns, and usesearch reads it only when firstrun is true.
                DataRow dataRow = new DataTable().NewRow();

                // Create bools we need for faster filtering
                bool isUnanswered = false;
                // isAgent, isUnanswered and isClient decide which joins the COUNT query adds. The
                // name terms use htblusers_1 or htblusers, and the unanswered clause uses
                // htblagents and htblagents_lastnote, so each clause needs its table joined.
                bool isAgent = false;
                bool isClient = false;

                // Create lists for the teams and queues used by the search
                List<int> teams = new List<int>();
                // Filled only when an agent limited to their teams searches. The team ids and
                // queue entries are passed to the search index to scope the hits.
                List<string> queues = new List<string>();

                // Get all available customfields
                var hdcustomfields = HDCustomFieldController.GetClonedCachedCustomFields();

                // Create the field to store the custom field IDs
                List<string> shownCustomFields = new List<string>();

                // Get filter id but only from tabless...
                lock (((Dictionary<string, WebUser>)CacheController.GetFromCache(CacheItem.WebUsers))[cc.Session.SessionID].TabsLock)
                {
                    // On the tab path the tab row is copied under the session's TabsLock, so the
                    // rest of the method reads a private copy and no longer holds the lock. An
                    // unknown filterid falls back to tab 0; if tab 0 is missing too, the lookup
                    // throws into the catch below.
                    if (firstrun)
                    {
                        filtertabs = true;
                        // The session maps filter ids to DataRows. Their columns (search,
                        // datefrom, dateto, related, agents, filters, top, page, order, sort and
                        // more) drive the whole tab path.
                        dictTabs = (Dictionary<int, DataRow>)cc.Session["filtertabs"];

                        // If we are not dealing with a correct tabid
                        if (!dictTabs.ContainsKey(filterid))
                            filterid = 0;

                        // Make datarow
                        dataRow = dictTabs[filterid].Table.NewRow();

                        // Clone the items because it is blocking...
                        dataRow.ItemArray = dictTabs[filterid].ItemArray.Clone() as object[];
                    }
                    // Not tab view
                    else if (cc.Request["fid"] != null)
                        int.TryParse(cc.Request["fid"], out filterid);
                }

                // Last updated datetime object
                DateTime lastupdateddt = new DateTime(1900, 1, 1);

                // Use search
                bool usesearch = firstrun ? dataRow["search"].ToString() != "" :
                                        cc.Request["search"] != "";


                #region Filter code

                // Create base query
                if (firstrun)
                {
                    // Create base query
                    selStat = "SELECT ";

                    // Build filter with the provided filters

                    #region Tab

                    where = "";
                    where += " WHERE ";

                    // An empty or unreadable date leaves its flag false, and that side of the
                    // range gets no clause.
                    datefrom = DateTime.TryParse(dataRow["datefrom"].ToString(), out dtfrom);
                    dateto = DateTime.TryParse(dataRow["dateto"].ToString(), out dtto);

                    // Both @datefrom and @dateto are added to the parameter list later in every
                    // case, so a clause using only one of them still finds its parameter.
                    if (datefrom) where += " AND htblticket.[date] >= @datefrom";
                    if (dateto) where += " AND htblticket.[date] <= @dateto";

                    // Non-agents only see tickets they raised or are linked to through
                    // htblticketuserrelation, whatever else the tab asks for.
                    if (!User.Current().IsAgent())
                        where += " AND (htblticket.fromuserid=@userid OR htblticket.ticketid IN (SELECT ticketid FROM htblticketuserrelation WHERE userid = @userid))";

                    // The four scope options are ORed into one parenthesised group. For example,
                    // related plus unassigned gives " AND (agentid = @agentid OR ... OR agentid IS
                    // NULL OR agentid = '0'", closed by the ")" added after the last option.
                    wheretemp = "";
                    // A scope column holds "1" or a true/false text. "1" is tested first, so
                    // bool.Parse only runs on the other form.
                    if (dataRow["related"].ToString() == "1" || bool.Parse(dataRow["related"].ToString()))
                        wheretemp += (wheretemp == "" ? " AND (" : " OR ") + "htblticket.agentid = @agentid OR htblticket.fromuserid= @userid OR htblticket.ticketid IN (SELECT ticketid FROM htblticketsubscribers WHERE agentid = @agentid AND ticketid IS NOT NULL) OR htblticket.ticketid IN (SELECT ticketid FROM htblnotes WHERE userid = @userid)";
                    if (dataRow["assigned"].ToString() == "1" || bool.Parse(dataRow["assigned"].ToString()))
                        wheretemp += (wheretemp == "" ? " AND (" : " OR ") + "htblticket.agentid = @agentid ";
                    // Unassigned covers both a NULL agent id and the value '0'.
                    if (dataRow["unassigned"].ToString() == "1" || bool.Parse(dataRow["unassigned"].ToString()))
                        wheretemp += (wheretemp == "" ? " AND (" : " OR ") + "htblticket.agentid IS NULL OR htblticket.agentid = '0'";
                    // Subscribed keeps tickets that have a row for the current agent in
                    // htblticketsubscribers.
                    if (dataRow["subscribed"].ToString() == "1" || bool.Parse(dataRow["subscribed"].ToString()))
                        wheretemp += (wheretemp == "" ? " AND (" : " OR ") + "htblticket.ticketid IN (SELECT ticketid FROM htblticketsubscribers WHERE agentid = @agentid AND ticketid IS NOT NULL)";
                    where += (wheretemp == "" ? "" : wheretemp + ")"); ;

                    // SLA overtime
                    if (bool.Parse(dataRow["slaovertime"].ToString()))
                    {
                        where += " AND (htblticket.slaname != '' AND htblticket.slaname IS NOT NULL AND CASE WHEN htblticket.resolvecalc = 0 THEN (CASE WHEN htblticket.ticketstateid = 1 THEN (htblticket.slainitial - htblhistory.date) ELSE (htblticket.slainitial - GETDATE()) END) ELSE (CASE WHEN htblticket.ticketstateid = 1 THEN (htblticket.slaresolved - htblhistory.date) ELSE (htblticket.slaresolved - GETDATE()) END) END < '1900-01-01 00:00:00.000')";
                        where += " AND (htblticket.ticketstateid <> 1 OR ((htblhistory.typeid = 1 OR htblhistory.typeid = 30) AND htblhistory.ticketstateid = 1))";
                    }

                    // Agent initiated
                    if (dataRow["agentinit"].ToString() == "1" || bool.Parse(dataRow["agentinit"].ToString()))
                        where += " AND htblticket.agentinitiated = 1";

                    // Spam
                    if (bool.Parse(dataRow["spam"].ToString()))
                        where += " AND htblticket.spam = 1";
                    else
                        where += " AND htblticket.spam <> 1";

                    // Unanswered
                    if (dataRow.Table.Columns.Contains("unanswered") && bool.Parse(dataRow["unanswered"].ToString()))
                    {
                        // Marks the unanswered clause as used so the COUNT query joins htblagents
                        // and htblagents_lastnote, which the clause refers to. The list query
                        // joins both tables in every case.
                        isUnanswered = true;
                        where += " AND ((htblagents.userid IS NULL OR htblticket.fromuserid <> htblagents.userid) AND htblticket.ticketstateid <> 4 AND (htblticket.fromuserid = htblticket.userid_lastnote OR htblagents_lastnote.agentid IS NULL))";
                    }

                    // Flagged
                    switch (dataRow["flagged"].ToString())
                    {
                        // Flag modes: 1 keeps flagged tickets, 2 keeps flagged tickets whose
                        // flaggeddate has passed, and 3 keeps unflagged tickets. Any other value,
                        // such as "0", adds no clause.
                        case "1":
                            where += " AND htblticket.flagged = 1";
                            break;
                        case "2":
                            where += " AND htblticket.flagged = 1 AND GETDATE() > htblticket.flaggeddate";
                            break;
                        case "3":
                            where += " AND htblticket.flagged = 0";
                            break;
                    }

                    // Agents
                    wheretemp = "";
                    // Agent names are stored in one string separated by "//", for example
                    // "ann//bob". Empty pieces from leading, trailing or doubled separators are
                    // skipped.
                    if (dataRow["agents"].ToString() != "")
                    {
                        isAgent = true;
                        foreach (string id in (dataRow["agents"].ToString()).Split(new string[] { "//" }, StringSplitOptions.None))
                            if (id != "")
                            {
                                // The name terms are joined with OR, so a ticket matches when its
                                // agent's name contains any listed text.
                                wheretemp += wheretemp == "" ? "" : " OR";
                                wheretemp += " (htblusers_1.name LIKE @pusr" + idp + ")";
                                // Each name becomes a contains match with its own parameter. With
                                // idp at 0, "ann//bob" yields @pusr0 = %ann% and @pusr1 = %bob%.
                                parameter.Add(Database.NewDBParameter("@pusr" + idp, "%" + id + "%"));
                                idp += 1;
                            }
                        where += " AND (" + wheretemp + ")";
                    }

                    // Clients
                    wheretemp = "";
                    // Clients use the same "//" format but match htblusers.name, the user joined
                    // on the ticket's fromuserid. They share idp with the agent names, so a tab
                    // with both keeps every @pusrN distinct.
                    if (dataRow["clients"].ToString() != "")
                    {
                        isClient = true;
                        foreach (string id in (dataRow["clients"].ToString()).Split(new string[] { "//" }, StringSplitOptions.None))
                            if (id != "")
                            {
                                wheretemp += wheretemp == "" ? "" : " OR";
                                wheretemp += " ( htblusers.name LIKE @pusr" + idp + ")";
                                parameter.Add(Database.NewDBParameter("@pusr" + idp, "%" + id + "%"));
                                idp += 1;
                            }
                        where += " AND (" + wheretemp + ")";
                    }

                    // Copy the filters of the tab
                    filterRows = ((DataTable)dataRow["filters"]).Clone();
                    // The tab's filters table is copied row by row into a table with the same
                    // schema, so the rows read below belong to this call and not to the session
                    // row.
                    foreach (DataRow dr in ((DataTable)dataRow["filters"]).Rows)
                    {
                        var drnew = filterRows.NewRow();
                        drnew.ItemArray = dr.ItemArray;
                        filterRows.Rows.Add(drnew);
                    }

                    // curfilter counts processed filter rows. It suffixes each @pf parameter and
                    // is the index where the next filter type starts reading. curlimit numbers the
                    // @pfa visibility parameters for non-agents.
                    wheretemp = "";
                    int curfilter = 0;
                    int curlimit = 0;

                    // Walks the filter types in enum order, skipping Agent and Client, which come
                    // from the agents and clients strings above. Rows of a type up to the current
                    // one are added to wheretemp, and a row of a higher type flushes wheretemp
                    // into where as one group. Example with rows of type A, A, B where A < B: the
                    // two A rows form one OR group, flushed when the B row is reached, and the B
                    // group is added by the final join after the loop.
                    foreach (FilterType ft in Enum.GetValues(typeof(FilterType)))
                        if (ft != FilterType.Client && ft != FilterType.Agent)
                        {
                            IEnumerable<KeyValuePair<int, TicketType>> tickettypestempft = null;
                            IEnumerable<KeyValuePair<int, State>> statestempft = null;
                            // When the rows are ordered by type, starting at curfilter skips the
                            // rows already processed for earlier types.
                            int rowindex = curfilter;

                            // Loop through filters
                            while (rowindex < filterRows.Rows.Count)
                            {
                                // The type column holds the enum's number as text, and int.Parse
                                // throws on any other text.
                                FilterType curtype = (FilterType)int.Parse(filterRows.Rows[rowindex]["type"].ToString());

                                // A row of a higher type closes the current group: wheretemp goes
                                // into where and is cleared, and the row is left for a later
                                // filter type.
                                if ((int)ft < int.Parse(filterRows.Rows[rowindex]["type"].ToString()))
                                {
                                    if (wheretemp != "")
                                        where += " AND (" + wheretemp + ")";
                                    wheretemp = "";
                                }
                                else
                                {
                                    // Add to customfields
                                    if (ft == FilterType.ShownCustomField)
                                        foreach (string cf in filterRows.Rows[rowindex]["itemid"].ToString().Split(new string[1] { "|" }, StringSplitOptions.RemoveEmptyEntries))
                                            if (HDCustomFieldController.ExistsInCache(int.Parse(cf)))
                                                shownCustomFields.Add(cf);

                                    // Terms inside a group are joined with OR, so any selected
                                    // state, type, priority, team or source matches. Custom field
                                    // terms are joined with AND, so each listed field condition
                                    // must hold.
                                    if (wheretemp != "") wheretemp += ft == FilterType.CustomField ? " AND " : " OR ";

                                    // Build correct filter
                                    switch (curtype)
                                    {
                                        case FilterType.State:
                                            // Parameter names join the type's number and
                                            // curfilter, so two rows of type T give @pfT0 and
                                            // @pfT1. The matching item id is bound after the
                                            // switch.
                                            wheretemp += "htblticket.ticketstateid = @pf" + (int)curtype + "" + curfilter;
                                            break;
                                        case FilterType.Type:
                                            wheretemp += "htblticket.tickettypeid = @pf" + (int)curtype + "" + curfilter;
                                            break;
                                        case FilterType.Priority:
                                            wheretemp += "htblticket.priority = @pf" + (int)curtype + "" + curfilter;
                                            break;
                                        case FilterType.Team:
                                            wheretemp += "htblticketteam.teamid = @pf" + (int)curtype + "" + curfilter;
                                            break;
                                        case FilterType.Source:
                                            wheretemp += "htblticket.sourceid = @pf" + (int)curtype + "" + curfilter;
                                            break;
                                        case FilterType.CustomField:
                                            // Custom field items are stored as "fieldid|||value",
                                            // for example "12|||abc". The values "No Value" and
                                            // "Filled In" select empty or non-empty data instead
                                            // of a text match.
                                            string[] cvid = filterRows.Rows[rowindex]["itemid"].ToString().Split(new string[1] { "|||" }, StringSplitOptions.None);

                                            // A row naming a field that is not among the cached
                                            // custom fields adds no term here.
                                            if (cvid.Length > 0 && hdcustomfields.ContainsKey(int.Parse(cvid[0])))
                                            {
                                                int ciaID = int.Parse(cvid[0]);
                                                // An item without "|||" gets an empty value, which
                                                // becomes the pattern %%. That pattern matches any
                                                // non-null data of the field.
                                                string value = cvid.Count() == 1 ? string.Empty : cvid[1];

                                                if (value != "No Value")
                                                {
                                                    if (value != "Filled In")
                                                    {
                                                        switch (hdcustomfields[ciaID].Type)
                                                        {
                                                            // Date and date-time values are read with the user's
                                                            // date format (plus " HH:mm" for date-time) and
                                                            // rewritten with DateTime.ToString() before the text
                                                            // match. Text that does not parse is matched as
                                                            // typed.
                                                            case CustomFieldType.Date:
                                                                DateTime d;
                                                                if (DateTime.TryParseExact(value, User.Current().DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out d))
                                                                    value = d.ToString();
                                                                break;
                                                            case CustomFieldType.DateTime:
                                                                DateTime ddt;
                                                                if (DateTime.TryParseExact(value, User.Current().DateFormat + " HH:mm", CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out ddt))
                                                                    value = ddt.ToString();
                                                                break;
                                                        }

                                                        // Single-value fields match tickets whose data for
                                                        // the field contains the value. Two parameters are
                                                        // used: @pfTN for the field id and @pfdTN for the
                                                        // escaped pattern.
                                                        if (hdcustomfields[ciaID].Type != CustomFieldType.MultiSelect)
                                                        {
                                                            // The ESCAPE clause is only added when the database
                                                            // is not SQL Server, to match the backslash escaping
                                                            // of the pattern. SQL Server uses the bracket form
                                                            // instead.
                                                            wheretemp += "htblticket.ticketid IN (SELECT ticketid FROM htblticketcustomfield WHERE fieldid = @pf" + (int)curtype + "" + curfilter + " AND data LIKE @pfd" + (int)curtype + curfilter.ToString() + (!(bool)HttpContext.Current.Application["IsSqlServer"] ? " ESCAPE '\\'" : "") + ")";
                                                            parameter.Add(Database.NewDBParameter("@pf" + (int)curtype + "" + curfilter, ciaID));
                                                            // Example on SQL Server: value a_b with curfilter 2
                                                            // binds @pfdT2 = %a[_]b%, so the underscore only
                                                            // matches itself.
                                                            parameter.Add(Database.NewDBParameter("@pfd" + (int)curtype + "" + curfilter, "%" + (value.Length > 0 ? ((bool)HttpContext.Current.Application["IsSqlServer"] ? sanitizeSQLSearch.Replace(value, "[$&]") : sanitizeSQLSearch.Replace(value, "\\$&")) : "") + "%"));
                                                        }
                                                        else
                                                        {
                                                            // Multi-select values are split on commas, and each
                                                            // chosen value must appear in the field's data.
                                                            // "red,blue" therefore needs both red and blue in
                                                            // the same data text.
                                                            StringBuilder sb = new StringBuilder();
                                                            List<string> chosenValues = value.Split(',').ToList<string>();
                                                            int msCount = 0;

                                                            // string.Split always returns at least one element,
                                                            // so this test always holds, and an empty value
                                                            // yields a single %% term.
                                                            if (chosenValues.Count > 0)
                                                                sb.Append(" AND (");

                                                            foreach (string curVal in chosenValues)
                                                            {
                                                                // These names join curfilter + 1 with the value
                                                                // index. For curfilter 2 they are @pfT30 and @pfT31.
                                                                sb.Append(" data LIKE @pf" + (int)curtype + "" + (curfilter + 1).ToString() + msCount.ToString() + (!(bool)HttpContext.Current.Application["IsSqlServer"] ? " ESCAPE '\\'" : "") + " AND ");
                                                                parameter.Add(Database.NewDBParameter("@pf" + (int)curtype + "" + (curfilter + 1).ToString() + msCount.ToString(), "%" + (curVal.Length > 0 ? ((bool)HttpContext.Current.Application["IsSqlServer"] ? sanitizeSQLSearch.Replace(curVal, "[$&]") : sanitizeSQLSearch.Replace(curVal, "\\$&")) : "") + "%"));
                                                                msCount += 1;
                                                            }

                                                            if (chosenValues.Count > 0)
                                                            {
                                                                // Removing four characters from length - 5 drops the
                                                                // last " AND" but keeps its trailing space, then the
                                                                // group is closed. "... data LIKE @pfT31 AND "
                                                                // becomes "... data LIKE @pfT31 )".
                                                                sb.Remove(sb.Length - 5, 4);
                                                                sb.Append(')');
                                                            }

                                                            // The field id gets its own @pfct name because the
                                                            // value patterns above already use @pf names.
                                                            wheretemp += "htblticket.ticketid IN (SELECT ticketid FROM htblticketcustomfield WHERE fieldid = @pfct" + (int)curtype + "" + curfilter + sb.ToString() + ") ";
                                                            parameter.Add(Database.NewDBParameter("@pfct" + (int)curtype + "" + curfilter, ciaID));
                                                        }
                                                    }
                                                    // "Filled In"
                                                    else
                                                    {
                                                        // Filled In keeps tickets whose row for the field
                                                        // holds data that is neither empty nor NULL.
                                                        wheretemp += "htblticket.ticketid IN (SELECT ticketid FROM htblticketcustomfield WHERE fieldid = @pf" + (int)curtype + "" + curfilter + " AND (data NOT LIKE '' AND data IS NOT NULL))";
                                                        parameter.Add(Database.NewDBParameter("@pf" + (int)curtype + "" + curfilter, ciaID));
                                                    }
                                                }
                                                else
                                                {
                                                    // No Value keeps tickets whose row for the field is
                                                    // empty or NULL. As an IN subquery over
                                                    // htblticketcustomfield, it only reaches tickets
                                                    // that have a row for that field.
                                                    wheretemp += "htblticket.ticketid IN (SELECT ticketid FROM htblticketcustomfield WHERE fieldid = @pf" + (int)curtype + "" + curfilter + " AND (data = '' or data IS NULL))";
                                                    parameter.Add(Database.NewDBParameter("@pf" + (int)curtype + "" + curfilter, ciaID));
                                                }
                                            }
                                            break;
                                    }

                                    // Add parameters (if custom field then in code above because of two parameters)
                                    if (curtype != FilterType.CustomField)
                                        parameter.Add(Database.NewDBParameter("@pf" + (int)curtype + "" + curfilter, filterRows.Rows[rowindex]["itemid"]));
                                    // Counted only for processed rows. This keeps each @pf suffix
                                    // distinct and moves the next type's starting row past them.
                                    curfilter += 1;
                                }

                                // Limit ticket view for non-agents
                                if (!User.Current().IsAgent())
                                {
                                    // The visible types or states are a group of their own, ANDed
                                    // to the values asked for.
                                    string limit = "";

                                    // Limit tickettype
                                    if (curtype == FilterType.Type)
                                    {
                                        // Visible ticket types are those with both AgentView and
                                        // ClientView set. They are read from a cloned cache while
                                        // holding the ticket-type lock object, and bound as
                                        // @pfaTN, numbered by curlimit.
                                        lock (CacheController.GetFromCache(CacheItem.TicketTypes_lock))
                                        {
                                            tickettypestempft = TicketTypeController.GetClonedCachedTicketTypes().AsEnumerable().Where(t => t.Value.AgentView == true && t.Value.ClientView == true).ToList();

                                            foreach (KeyValuePair<int, TicketType> ktt in tickettypestempft)
                                            {
                                                limit += (limit == "" ? "" : " OR ") + "htblticket.tickettypeid = @pfa" + (int)curtype + "" + curlimit;
                                                parameter.Add(Database.NewDBParameter("@pfa" + (int)curtype + "" + curlimit, ktt.Value.TicketTypeID));
                                                curlimit += 1;
                                            }
                                        }
                                    }

                                    // Limit state
                                    if (curtype == FilterType.State)
                                    {
                                        // A state counts as visible when either AgentView or
                                        // ClientView is set, while a ticket type needs both.
                                        statestempft = StateController.GetClonedCachedStates().AsEnumerable().Where(s => s.Value.AgentView == true || s.Value.ClientView == true).ToList();

                                        foreach (KeyValuePair<int, State> ks in statestempft)
                                        {
                                            limit += (limit == "" ? "" : " OR ") + "htblticket.ticketstateid = @pfa" + (int)curtype + "" + curlimit;
                                            parameter.Add(Database.NewDBParameter("@pfa" + (int)curtype + "" + curlimit, ks.Value.StateID));
                                            curlimit += 1;
                                        }
                                    }
                                    // Runs for every row the loop visits, so each visited Type or
                                    // State row adds its own limit group for a non-agent.
                                    if (limit != "")
                                        where += " AND (" + limit + ")";
                                }

                                // Advances whether or not the row was processed, so each filter
                                // type looks at all later rows.
                                rowindex++;
                            }
                        }

                    // Join wheretemp to where
                    if (wheretemp != "")
                        where += " AND (" + wheretemp + ")";

                    // Set top
                    top = int.Parse(dataRow["top"].ToString());

                    // Set page
                    try { offset = (int.Parse(dataRow["page"].ToString()) - 1) * top; }
                    catch { }

                    // no filters where selected, hide all results
                    if (!(dataRow["related"].ToString() == "1") && !bool.Parse(dataRow["related"].ToString()) &&
                        !(dataRow["assigned"].ToString() == "1") && !bool.Parse(dataRow["assigned"].ToString()) &&
                        !(dataRow["unassigned"].ToString() == "1") && !bool.Parse(dataRow["unassigned"].ToString()) &&
                        !(dataRow["subscribed"].ToString() == "1") && !bool.Parse(dataRow["subscribed"].ToString()) &&
                        !bool.Parse(dataRow["slaovertime"].ToString()) &&
                        bool.Parse(dataRow["spam"].ToString()) &&
                        dataRow["flagged"].ToString() == "0" &&
                        dataRow["agents"].ToString() == "" &&
                        dataRow["clients"].ToString() == "" &&
                        filterRows.Rows.Count == 0)
                        filterlimit = "-1";

                    #endregion
                }
                // Build filter with the provided filters form the requests
                else
                {
                    // A popup request (popup=1) lists tickets by id and subject text and skips
                    // search() and the date fields. A refresh call skips search() as well.
                    if (cc.Request["popup"] == null || cc.Request["popup"] != "1")
                        if (!update)
                            search(); // Only load search fields when not refreshing


                    #region No Tab

                    // Set top
                    top = int.Parse(cc.Request["top"]);

                    // Set lastupdated date
                    if (update)
                        try { lastupdateddt = DateTime.Parse(cc.Request["lastupdated"]); }
                        catch { }

                    // Set page
                    try { offset = (int.Parse(cc.Request["page"]) - 1) * top; }
                    catch { }

                    // Each filter field is a JSON object that maps an id to a value. If one fails
                    // to deserialize, the keys after it stay unset. The foreach below only visits
                    // keys that are set, but the no-filter check further down reads several keys
                    // directly and can throw into the outer catch.
                    try
                    {
                        // Deserialize filters
                        filters[FilterType.State] = jSearializer.Deserialize<Dictionary<string, string>>(cc.Request["statusfilters"]);
                        filters[FilterType.Type] = jSearializer.Deserialize<Dictionary<string, string>>(cc.Request["typefilters"]);
                        filters[FilterType.Priority] = jSearializer.Deserialize<Dictionary<string, string>>(cc.Request["priorityfilters"]);
                        filters[FilterType.Team] = jSearializer.Deserialize<Dictionary<string, string>>(cc.Request["teamfilters"]);
                        filters[FilterType.Agent] = jSearializer.Deserialize<Dictionary<string, string>>(cc.Request["agentfilters"]);
                        filters[FilterType.Client] = jSearializer.Deserialize<Dictionary<string, string>>(cc.Request["clientfilters"]);
                        filters[FilterType.Source] = jSearializer.Deserialize<Dictionary<string, string>>(cc.Request["sourcefilters"]);
                        // The custom field JSON maps a field id to its text, or to the markers "No
                        // Value" or "Filled In".
                        filters[FilterType.CustomField] = jSearializer.Deserialize<Dictionary<string, string>>(cc.Request["customfields"]);
                    }
                    catch { }

                    // Dates are read only for non-popup requests, and both fields must then be
                    // present, since Replace is called on them directly. Spaces are removed before
                    // General.GetSaveDate, which reports an unusable date as DBNull.Value.
                    if (cc.Request["popup"] == null || cc.Request["popup"] != "1")
                    {
                        object datefrom1 = General.GetSaveDate(cc.Request["datefrom"].Replace(" ", "")),
                              dateto1 = General.GetSaveDate(cc.Request["dateto"].Replace(" ", ""));
                        // A single bound still uses the two-sided date clause, because the unset
                        // side gets a far-past or far-future default parameter.
                        if (datefrom1 != DBNull.Value)
                        {
                            datefrom = true;
                            dtfrom = (DateTime)datefrom1;
                        }
                        if (dateto1 != DBNull.Value)
                        {
                            dateto = true;
                            dtto = (DateTime)dateto1;
                        }
                    }

                    // Popup
                    if (cc.Request["popup"] != null && cc.Request["popup"] == "1")
                        where += " WHERE (CONVERT(NVARCHAR(50),htblticket.ticketid) + ': ' + htblticket.subject) like @filter";
                    // Date
                    else if (datefrom || dateto)
                        where += " WHERE htblticket.[date] <= @dateto AND htblticket.[date] >= @datefrom";
                    else
                        where += " WHERE ";

                    // Limit logged user tickets
                    if (!User.Current().IsAgent())
                        where += " AND (htblticket.fromuserid=@userid OR htblticket.ticketid IN (SELECT ticketid FROM htblticketuserrelation WHERE userid = @userid))";

                    // The request path builds the same scope group as the tab path, but an option
                    // only counts when its request field is exactly "1".
                    wheretemp = "";
                    // Filters
                    if (cc.Request["related"] == "1")
                        wheretemp += (wheretemp == "" ? " AND (" : " OR ") + "htblticket.agentid = @agentid OR htblticket.fromuserid= @userid OR htblticket.ticketid IN (SELECT ticketid FROM htblticketsubscribers WHERE agentid = @agentid AND ticketid IS NOT NULL) OR htblticket.ticketid IN (SELECT ticketid FROM htblnotes WHERE userid = @userid)";
                    if (cc.Request["assigned"] == "1")
                        wheretemp += (wheretemp == "" ? " AND (" : " OR ") + "htblticket.agentid = @agentid ";
                    if (cc.Request["unassigned"] == "1")
                        wheretemp += (wheretemp == "" ? " AND (" : " OR ") + "htblticket.agentid IS NULL OR htblticket.agentid = '0'";
                    if (cc.Request["subscribed"] == "1")
                        wheretemp += (wheretemp == "" ? " AND (" : " OR ") + "htblticket.ticketid IN (SELECT ticketid FROM htblticketsubscribers WHERE agentid = @agentid AND ticketid IS NOT NULL)";

                    where += (wheretemp == "" ? "" : wheretemp + ")"); ;

                    // SLA overtime
                    if (cc.Request["slaovertime"] == "1")
                    {
                        where += " AND (htblticket.slaname != '' AND htblticket.slaname IS NOT NULL AND CASE WHEN htblticket.resolvecalc = 0 THEN (CASE WHEN htblticket.ticketstateid = 1 THEN (htblticket.slainitial - htblhistory.date) ELSE (htblticket.slainitial - GETDATE()) END) ELSE (CASE WHEN htblticket.ticketstateid = 1 THEN (htblticket.slaresolved - htblhistory.date) ELSE (htblticket.slaresolved - GETDATE()) END) END < '1900-01-01 00:00:00.000')";
                        where += " AND (htblticket.ticketstateid <> 1 OR ((htblhistory.typeid = 1 OR htblhistory.typeid = 30) AND htblhistory.ticketstateid = 1))";
                    }

                    // Agent initiated
                    if (cc.Request["agentinit"] == "1")
                        where += " AND htblticket.agentinitiated = 1";

                    // Spam
                    if (cc.Request["isspam"] == "1")
                        where += " AND htblticket.spam = 1";
                    else
                        where += " AND htblticket.spam <> 1";

                    // Unanswered
                    if (cc.Request["unanswered"] == "1")
                    {
                        isUnanswered = true;
                        where += " AND ((htblagents.userid IS NULL OR htblticket.fromuserid <> htblagents.userid) AND htblticket.ticketstateid <> 4 AND (htblticket.fromuserid = htblticket.userid_lastnote OR htblagents_lastnote.agentid IS NULL))";
                    }

                    // Flagged
                    if (cc.Request["flagged"] != null)
                        switch (cc.Request["flagged"])
                        {
                            // Same flag modes as the tab path: 1 flagged, 2 flagged and past
                            // flaggeddate, 3 unflagged. Any other value adds nothing.
                            case "1":
                                where += " AND htblticket.flagged = 1";
                                break;
                            case "2":
                                where += " AND htblticket.flagged = 1 AND GETDATE() > htblticket.flaggeddate";
                                break;
                            case "3":
                                where += " AND htblticket.flagged = 0";
                                break;
                        }

                    // Filters
                    foreach (FilterType ft in filters.Keys)
                    {
                        // For each filter type, orWhere collects the requested values and limit
                        // collects the client visibility terms. Each becomes its own parenthesised
                        // AND group.
                        string orWhere = "", limit = "";
                        // A JSON value of null leaves that filter type out entirely.
                        if (filters[ft] != null)
                        {
                            // Create dictionary object
                            IEnumerator<KeyValuePair<string, string>> pairs = filters[ft].GetEnumerator();

                            IEnumerable<KeyValuePair<int, TicketType>> tickettypestempft = null;
                            IEnumerable<KeyValuePair<int, State>> statestempft = null;

                            // Loop threw filters
                            while (pairs.MoveNext())
                            {
                                KeyValuePair<string, string> current = pairs.Current;
                                if (orWhere != "") orWhere += ft == FilterType.CustomField ? " AND " : " OR ";
                                switch (ft)
                                {
                                    case FilterType.State:
                                        // On this path every kind of filter uses @pN names, and
                                        // idp advances after every value, so names from different
                                        // types cannot repeat.
                                        orWhere += "htblticket.ticketstateid = @p" + (idp).ToString();
                                        parameter.Add(Database.NewDBParameter("@p" + (idp).ToString(), current.Key));
                                        break;
                                    case FilterType.Type:
                                        orWhere += "htblticket.tickettypeid = @p" + (idp).ToString();
                                        parameter.Add(Database.NewDBParameter("@p" + (idp).ToString(), current.Key));
                                        break;
                                    case FilterType.Priority:
                                        orWhere += "htblticket.priority = @p" + (idp).ToString();
                                        parameter.Add(Database.NewDBParameter("@p" + (idp).ToString(), current.Key));
                                        break;
                                    case FilterType.Team:
                                        orWhere += "htblticketteam.teamid = @p" + (idp).ToString();
                                        parameter.Add(Database.NewDBParameter("@p" + (idp).ToString(), current.Key));
                                        break;
                                    case FilterType.Agent:
                                        // Setting isAgent or isClient makes the COUNT query join
                                        // the name table this term uses. Names match as contains
                                        // patterns, so the key ann binds %ann%.
                                        isAgent = true;
                                        orWhere += "(htblusers_1.name like @p" + (idp).ToString() + ")";
                                        parameter.Add(Database.NewDBParameter("@p" + (idp).ToString(), "%" + current.Key + "%"));
                                        break;
                                    case FilterType.Client:
                                        isClient = true;
                                        orWhere += "(htblusers.name like @p" + (idp).ToString() + ")";
                                        parameter.Add(Database.NewDBParameter("@p" + (idp).ToString(), "%" + current.Key + "%"));
                                        break;
                                    case FilterType.Source:
                                        orWhere += "htblticket.sourceid = @p" + (idp).ToString();
                                        parameter.Add(Database.NewDBParameter("@p" + (idp).ToString(), current.Key));
                                        break;
                                    case FilterType.CustomField:
                                        // For custom fields the JSON key is the field id, which
                                        // int.Parse requires to be numeric, and the value is the
                                        // text to match.
                                        int curid = int.Parse(current.Key);
                                        string value = current.Value;

                                        if (value != "No Value")
                                        {
                                            if (value != "Filled In")
                                            {
                                                DateTime d;
                                                // The field id is looked up without a ContainsKey
                                                // test, so an id missing from the cached custom
                                                // fields throws and is reported through the outer
                                                // catch.
                                                switch (hdcustomfields[curid].Type)
                                                {
                                                    case CustomFieldType.Date:
                                                        if (DateTime.TryParseExact(value, User.Current().DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out d))
                                                            value = d.ToString();
                                                        break;
                                                    case CustomFieldType.DateTime:
                                                        if (DateTime.TryParseExact(value, User.Current().DateFormat + " HH:mm", CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out d))
                                                            value = d.ToString();
                                                        break;
                                                }

                                                if (hdcustomfields[curid].Type != CustomFieldType.MultiSelect)
                                                {
                                                    // Uses two numbers in a row: the field id at
                                                    // @pfT{idp} and the pattern at @pfT{idp+1}. With idp
                                                    // at 4 they are @pfT4 and @pfT5; after the increment
                                                    // here and the one below, idp is 6.
                                                    orWhere += "htblticket.ticketid IN (SELECT ticketid FROM htblticketcustomfield WHERE fieldid = @pf" + (int)ft + idp.ToString() + " AND data LIKE @pf" + (int)ft + (idp + 1).ToString() + (!(bool)HttpContext.Current.Application["IsSqlServer"] ? " ESCAPE '\\'" : "") + ")";
                                                    parameter.Add(Database.NewDBParameter("@pf" + (int)ft + idp.ToString(), curid));
                                                    parameter.Add(Database.NewDBParameter("@pf" + (int)ft + (idp + 1).ToString(), "%" + (value.Length > 0 ? ((bool)HttpContext.Current.Application["IsSqlServer"] ? sanitizeSQLSearch.Replace(value, "[$&]") : sanitizeSQLSearch.Replace(value, "\\$&")) : "") + "%"));
                                                    idp += 1;
                                                }
                                                else
                                                {
                                                    StringBuilder sb = new StringBuilder();
                                                    // As on the tab path, every comma-separated value
                                                    // must be contained in the data. Each pattern is
                                                    // named @pfdT{idp}{index}, for example @pfdT40 and
                                                    // @pfdT41.
                                                    List<string> chosenValues = value.Split(',').ToList<string>();
                                                    int msCount = 0;

                                                    if (chosenValues.Count > 0)
                                                        sb.Append(" AND (");

                                                    foreach (string curVal in chosenValues)
                                                    {
                                                        sb.Append(" data LIKE @pfd" + (int)ft + idp.ToString() + msCount.ToString() + (!(bool)HttpContext.Current.Application["IsSqlServer"] ? " ESCAPE '\\'" : "") + " AND ");
                                                        parameter.Add(Database.NewDBParameter("@pfd" + (int)ft + idp.ToString() + msCount.ToString(), "%" + (curVal.Length > 0 ? ((bool)HttpContext.Current.Application["IsSqlServer"] ? sanitizeSQLSearch.Replace(curVal, "[$&]") : sanitizeSQLSearch.Replace(curVal, "\\$&")) : "") + "%"));
                                                        msCount += 1;
                                                    }

                                                    if (chosenValues.Count > 0)
                                                    {
                                                        sb.Append(')');
                                                        // Here the ")" is appended first, so removing four
                                                        // characters from length - 5 drops the "AND " in
                                                        // front of it. The result, "... data LIKE @pfdT41
                                                        // )", is the same text the tab path builds.
                                                        sb.Remove(sb.Length - 5, 4);
                                                    }

                                                    // The field id is bound as @pfctT{idp}. idp only
                                                    // advances once for a multi-select field, because
                                                    // the value patterns carry their own index.
                                                    orWhere += "htblticket.ticketid IN (SELECT ticketid FROM htblticketcustomfield WHERE fieldid = @pfct" + (int)ft + idp.ToString() + sb.ToString() + ") ";
                                                    parameter.Add(Database.NewDBParameter("@pfct" + (int)ft + idp.ToString(), curid));
                                                }
                                            }
                                            else
                                            {
                                                // Filled In and No Value bind only the field id, so
                                                // idp advances once, below.
                                                orWhere += "htblticket.ticketid IN (SELECT ticketid FROM htblticketcustomfield WHERE fieldid = @pf" + (int)ft + idp.ToString() + " AND (data NOT LIKE '' AND data IS NOT NULL))";
                                                parameter.Add(Database.NewDBParameter("@pf" + (int)ft + idp.ToString(), curid));
                                            }
                                        }
                                        else
                                        {
                                            orWhere += "htblticket.ticketid IN (SELECT ticketid FROM htblticketcustomfield WHERE fieldid = @pf" + (int)ft + idp.ToString() + " AND (data = '' or data IS NULL))";
                                            parameter.Add(Database.NewDBParameter("@pf" + (int)ft + idp.ToString(), curid));
                                        }
                                        break;
                                }

                                // Advances after every value so the next value of any type gets a
                                // fresh @pN.
                                idp += 1;

                                // Limit ticket view for non-agents
                                if (User.Current().IsAgent())
                                    continue;

                                // Limit tickettype
                                if (ft == FilterType.Type)
                                    lock (CacheController.GetFromCache(CacheItem.TicketTypes_lock))
                                    {
                                        // For a non-agent, each requested type adds the full list
                                        // of types visible to both agents and clients to limit,
                                        // bound as fresh @pN names. The list is read from a cloned
                                        // cache under the ticket-type lock.
                                        tickettypestempft = TicketTypeController.GetClonedCachedTicketTypes().AsEnumerable().Where(t => t.Value.AgentView == true && t.Value.ClientView == true).ToList();
                                        foreach (KeyValuePair<int, TicketType> ktt in tickettypestempft)
                                        {
                                            // These terms make a group of their own, ANDed to the
                                            // requested values: a client gets only visible types
                                            // or states.
                                            limit += (limit == "" ? "" : " OR ") + "htblticket.tickettypeid = @p" + (idp).ToString();
                                            parameter.Add(Database.NewDBParameter("@p" + (idp).ToString(), ktt.Value.TicketTypeID));
                                            idp += 1;
                                        }
                                    }

                                // Limit state
                                if (ft == FilterType.State)
                                {
                                    // States are visible when either view flag is set. With
                                    // several requested states, the visible list is appended again
                                    // for each one.
                                    statestempft = StateController.GetClonedCachedStates().AsEnumerable().Where(s => s.Value.AgentView == true || s.Value.ClientView == true).ToList();

                                    foreach (KeyValuePair<int, State> ks in statestempft)
                                    {
                                        limit += (limit == "" ? "" : " OR ") + "htblticket.ticketstateid = @p" + (idp).ToString();
                                        parameter.Add(Database.NewDBParameter("@p" + (idp).ToString(), ks.Value.StateID));
                                        idp += 1;
                                    }
                                }
                            }

                            // For a client asking for two states, where gains AND (requested state
                            // terms) AND (visible state terms). Only requested states that are
                            // also visible remain.
                            if (orWhere != "")
                                where += " AND (" + orWhere + ")";
                            if (limit != "")
                                where += " AND (" + limit + ")";
                        }
                    }

                    // Create base query
                    selStat = "SELECT ";

                    // no filters where selected, hide all results
                    if (cc.Request["related"] == "0" &&
                        cc.Request["assigned"] == "0" &&
                        cc.Request["unassigned"] == "0" &&
                        cc.Request["subscribed"] == "0" &&
                        cc.Request["slaovertime"] == "0" &&
                        cc.Request["isspam"] == "1" &&
                        cc.Request["flagged"] == "0" &&
                        filters[FilterType.State].Count == 0 &&
                        filters[FilterType.Type].Count == 0 &&
                        filters[FilterType.Priority].Count == 0 &&
                        filters[FilterType.Team].Count == 0 &&
                        filters[FilterType.Source].Count == 0 &&
                        filters[FilterType.Client].Count == 0 &&
                        filters[FilterType.Agent].Count == 0)
                        filterlimit = "-1";

                    // The custom fields
                    foreach (string hd in cc.Request["customfieldsshown"].Split(new string[1] { "|" }, StringSplitOptions.RemoveEmptyEntries).ToList())
                        if (HDCustomFieldController.ExistsInCache(int.Parse(hd)))
                            shownCustomFields.Add(hd);

                    #endregion
                }

                // Team limitation
                if (User.Current().IsAgent())
                    if (limitToTeams)
                    {
                        // Agents without AccessAllTickets get a team restriction from
                        // GetTeamLimitation. Element 0 is appended to where as SQL text, and
                        // element 1 is a parameter list joined to the others. idp is passed by
                        // ref, so the method can continue numbering from the current value.
                        var limit = GetTeamLimitation(ref idp, null, null);

                        where += limit[0].ToString();
                        parameter = parameter.Concat((List<IDbDataParameter>)limit[1]).ToList<IDbDataParameter>();
                    }

                #endregion

                // Sort order and column
                string order = filtertabs ? dataRow["order"].ToString() : cc.Request["order"];
                // Only DESC, ASC or an empty string reach the ORDER BY text. Case and surrounding
                // spaces are ignored, so " Desc " becomes DESC, and any other text keeps the
                // database's default order.
                order = string.Equals((order ?? "").Trim(), "desc", StringComparison.OrdinalIgnoreCase) ? "DESC" :
                        string.Equals((order ?? "").Trim(), "asc", StringComparison.OrdinalIgnoreCase) ? "ASC" : "";
                string col = "htblticket.ticketid";
                // The sort code picks a fixed column expression, so request text never reaches
                // ORDER BY directly. Codes not listed, including "1" and a missing value, sort by
                // ticket id. Codes 5, 6, 7 and 8 also switch on the join of the table that holds
                // their column.
                switch (filtertabs ? dataRow["sort"].ToString() : cc.Request["sort"])
                {
                    case "2":
                        col = "htblticket.subject";
                        break;
                    case "3":
                        col = "htblusers.name";
                        break;
                    case "4":
                        col = "htblticket.updated";
                        break;
                    case "5":
                        col = "htbltickettypes.typename";
                        break;
                    case "6":
                        col = "htblusers_1.name";
                        break;
                    case "7":
                        col = "htblticketstates.sortorder";
                        break;
                    case "8":
                        col = "htblpriorities.sortorder";
                        break;
                    case "9":
                        // slaorder is 0 for tickets with an SLA name and 1 without, so SLA tickets
                        // come first when ascending. The order word only applies to the last
                        // column of such a pair, here slatime.
                        col = "slaorder, slatime";
                        break;
                    case "10":
                        // flagorder is 0 for flagged tickets, so they come first, followed by
                        // flaggeddate with the chosen order word.
                        col = "flagorder, flaggeddate";
                        break;
                    case "11":
                        col = "htblticket.lastuserreply";
                        break;
                }

                // Search hits keyed by ticket id as text. They are filled from the search index
                // and later give each row its highlighted text.
                Dictionary<string, DataRow> dictTreeticketid = new Dictionary<string, DataRow>();

                // Get extra search results
                object[] motherobject = new object[0];
                // luceneSqlQuery holds an IN list appended after where, and luceneSqlQuery2 holds
                // a JOIN on a VALUES list placed before where. At most one of them is filled.
                string luceneSqlQuery = "";
                string luceneSqlQuery2 = "";



                #region Get extra search results from lucene
                // Search hits come from TicketSearchIndex.Search2, not from SQL, and the SQL query
                // is then narrowed to the hit ids.
                if (usesearch)
                {
                    // Build teams
                    if (User.Current().IsAgent())
                        if (limitToTeams)
                        {
                            // Agents limited to teams search only within their teams: each team id
                            // and each comma-separated entry of the team's cached AgentsMails
                            // value are passed on.
                            Agent agent = AgentController.GetCachedAgent(User.Current().AgentID);
                            var teamkeys = agent.Teams;

                            foreach (var k in teamkeys.Values)
                            {
                                teams.Add(k.TeamID);
                                foreach (string q in ((string)CacheController.GetItemFromCache(CacheItem.Team, GARTATRO.Enums.TranslationAttribute.AgentsMails, k.TeamID + "", null)).Split(new char[1] { ',' }))
                                    queues.Add(q);
                            }
                        }
                    // Search2 returns an object array: element 0 is cast to a Highlighter for the
                    // row highlighting below, and element 1 is the hit dictionary.
                    motherobject = TicketSearchIndex.Search2((firstrun ? dataRow["search"].ToString() : (cc.Request["search"])).Trim(), User.Current().IsAgent(), limitToTeams, teams.ToArray(), queues.ToArray(), User.Current(), null);
                    dictTreeticketid = (Dictionary<string, DataRow>)motherobject[1];

                    //  Limit ticket ids to 2500 at a time

                    StringBuilder sb = new StringBuilder();
                    int c = 0;

                    foreach (var kvp in dictTreeticketid)
                    {
                        c++;
                        // When the database is not SQL Server, or SQLVersion is below 10, the ids
                        // go into an IN list that stops after 2500 hits. Otherwise each id becomes
                        // one row of an uncapped VALUES list. Hits 7 and 9 give "7,9" in the first
                        // form and "(7),(9)" in the second.
                        if (!(bool)CacheController.GetFromCache(CacheItem.IsSqlServer) || (int)CacheController.GetFromCache(CacheItem.SQLVersion) < 10)
                        {
                            // c is raised before the test, so the 2501st hit ends the loop, and
                            // the hits after it are not queried at all.
                            if (c > 2500)
                                break;

                            if (sb.Length != 0)
                                sb.Append(',');

                            sb.Append(kvp.Key);
                        }
                        else
                        {
                            if (sb.Length != 0)
                                sb.Append(',');

                            sb.Append('(');
                            sb.Append(kvp.Key);
                            sb.Append(')');
                        }


                        // Paging comes later on because we can't due it directly here
                    }

                    // An empty builder means no hits. The list query is then skipped and ro.Emsg
                    // becomes "0".
                    if (sb.Length != 0)
                        if (!(bool)CacheController.GetFromCache(CacheItem.IsSqlServer) || (int)CacheController.GetFromCache(CacheItem.SQLVersion) < 10)
                            luceneSqlQuery += " AND htblticket.ticketid IN (" + sb + ")";
                        else
                            luceneSqlQuery2 += " JOIN ( values " + sb + ") foundTickets (ticketid) on foundTickets.ticketid = htblticket.ticketid";
                }
                #endregion

                // Default query params
                parameter.Add(Database.NewDBParameter("@dateto", (dateto ? dtto.Date.AddDays(1).Date.AddMilliseconds(0) : DateTime.Now.AddYears(1))));
                parameter.Add(Database.NewDBParameter("@datefrom", (datefrom ? dtfrom.Date : DateTime.Now.AddYears(-200))));
                // @agentid and @userid are added in every case, since the scope and non-agent
                // clauses above may use them.
                parameter.Add(Database.NewDBParameter("@agentid", User.Current().AgentID));
                parameter.Add(Database.NewDBParameter("@userid", User.Current().UserID));

                // The popup filter text comes from the session, not the request, and matches
                // anywhere in "ticketid: subject".
                if (cc.Request["popup"] != null && cc.Request["popup"] == "1")
                    parameter.Add(Database.NewDBParameter("@filter", "%" + (cc.Session["filter"] ?? "") + "%"));

                // Feeds the needsupdate column. Only update calls set it from the request; other
                // calls keep the 1900 default.
                parameter.Add(Database.NewDBParameter("@lastupdated", lastupdateddt));

                // Tickets to check for updates
                string[] ticketids = new string[0];
                // currenttickets lists, comma-separated, the ids the client shows now. It decides
                // which rows are resent and which ids are reported as removed.
                if (update)
                    ticketids = (cc.Request["currenttickets"]).Split(new char[1] { ',' });

                #region Read data from DB

                // Create list with current tickets
                List<string> currentTickets = new List<string>();

                // Create table that holds data rows
                System.Data.DataTable dt = new System.Data.DataTable();

                // Only a path that opens with a bare " WHERE " and then appends an " AND ..."
                // clause produces this 12-character prefix. Strings here is GARTATRO.Strings, which
                // counts from 0, so Mid(where, 11) keeps the text from the space after "AND" on.
                if (Strings.Left(where, 12) == " WHERE  AND ")
                    where = @" WHERE " + Strings.Mid(where, 11);

                // Holds the total before paging on the list path, or the COUNT result on the count
                // path.
                int filterCount = 0;

                // Build query
                if (!countonly)
                {
                    // Create query
                    selStat += @" htblticket.ticketid, htblticket.subject, htblticket.date , htblticket.priority, htblticket.ticketstateid,
                                    htblticket.fromuserid, htblticket.agentid, htblticket.tickettypeid, htblticket.deadline, dateadd(minute, datediff(minute, 0, GETDATE()), 0) AS datenow, htblticket.updated, 
                                    htblticket.flagged, htblticket.spam, htblticket.ispersonal, htblticket.sourceid, htblsource.name AS srcname, htblsource.icon AS srcicon, htblticketteam.teamid, htblticket.date, htblticket.date AS dateadded,
                                    CASE WHEN htblticket.resolvecalc = 0 THEN dateadd(minute, datediff(minute, 0, htblticket.slainitial - GETDATE()), 0) ELSE dateadd(minute, datediff(minute, 0, htblticket.slaresolved - GETDATE()), 0) END AS slatime, 
                                    htblticket.resolvecalc AS slatype, htblticket.slaname, CASE WHEN htblticket.slaname IS NULL OR htblticket.slaname = '' THEN 1 ELSE 0 END AS slaorder, htblusers.name AS clientname, htblusers.email AS clientemail,
                                    CASE WHEN htblticket.flaggeddate = '1900-01-01 00:00:00.000' THEN '' ELSE DATEDIFF(day,GETDATE(),htblticket.flaggeddate) END AS fld, htblticket.flagged, htblusers.img AS clientimg, '' AS agentname,
                                    CASE WHEN htblticket.flagged = 0 THEN 1 ELSE 0 END AS flagorder, htblticket.flaggeddate, CASE WHEN htblticket.updated >  @lastupdated THEN 1 ELSE 0 END AS [needsupdate],
                                    CASE WHEN htblticket.flaggeddate = '1900-01-01 00:00:00.000' THEN 'blue' WHEN DATEDIFF(day,GETDATE(),htblticket.flaggeddate) < 3 THEN 'red' WHEN DATEDIFF(day,GETDATE(),htblticket.flaggeddate) < 8 THEN 'orange' WHEN DATEDIFF(day,GETDATE(),htblticket.flaggeddate) < 31 THEN 'yellow' ELSE 'purple' END AS flagcolor,
                                    htblhistory.userid AS userid_hist, CASE WHEN htblhistory.status = 1 THEN 1 ELSE 0 END AS resolved_hist, CASE WHEN (htblagents.userid IS NULL OR htblticket.fromuserid <> htblagents.userid) AND htblticket.ticketstateid <> 4 THEN (CASE WHEN htblticket.fromuserid = htblticket.userid_lastnote OR htblagents_lastnote.agentid IS NULL THEN 1 ELSE 0 END) ELSE 0 END AS blue
                                    FROM htblticket LEFT OUTER JOIN htblagents ON htblticket.agentid = htblagents.agentid " +
                                (col.Contains("htblpriorities") ? @"INNER JOIN htblpriorities ON htblticket.priority = htblpriorities.priority " : "") +
                                (col.Contains("htbltickettypes") ? @"INNER JOIN htbltickettypes ON htblticket.tickettypeid = htbltickettypes.tickettypeid " : "") +
                                ((isAgent || isUnanswered || col.Contains("htblusers_1.name")) ? @" LEFT OUTER JOIN htblusers AS htblusers_1 ON htblagents.userid = htblusers_1.userid " : "") +
                                (col.Contains("htblticketstates") ? @"INNER JOIN htblticketstates ON htblticket.ticketstateid = htblticketstates.ticketstateid " : "") +
                                @"INNER JOIN htblsource ON htblticket.sourceid = htblsource.sourceid 
                                    INNER JOIN htblticketteam ON htblticketteam.ticketid = htblticket.ticketid
                                    LEFT OUTER JOIN htblusers ON htblticket.fromuserid = htblusers.userid INNER JOIN htblhistory ON htblhistory.histid = htblticket.histid 
                                    INNER JOIN htblusers AS htblusers_hist ON htblusers_hist.userid = htblhistory.userid 
                                    LEFT OUTER JOIN htblagents AS htblagents_lastnote ON htblagents_lastnote.userid = htblticket.userid_lastnote";

                    // Run query
                    // Can't page or do anything because of the possible lucene ticketnr limitations
                    dt = (!usesearch || dictTreeticketid.Count != 0) ? Database.ExecuteDataset(selStat + luceneSqlQuery2 + where + luceneSqlQuery + " ORDER BY " + col + " " + order, true, parameter.ToArray()) : new DataTable();
                    // filterCount keeps the full match count, which becomes the total in ro.Emsg
                    // even though only one page of rows is returned.
                    filterCount = dt.Rows.Count;

                    // Only take from the correct amount, no amount = all!
                    if (filterCount > 0)
                    {
                        // offset is (page - 1) * top, so page 3 with top 25 skips 50 rows and
                        // keeps 25. A page past the end yields no rows, and dt.Clone() keeps the
                        // column layout for the loop below.
                        List<DataRow> pageRows = dt.AsEnumerable().Skip(offset).Take(top).ToList();
                        dt = pageRows.Count > 0 ? pageRows.CopyToDataTable() : dt.Clone();
                    }

                    // Add columns for the search results
                    if (usesearch)
                    {
                        // Filled per row from the search hit: description gets the highlighted
                        // note and subject2 the highlighted subject.
                        dt.Columns.Add("description", typeof(string));
                        dt.Columns.Add("subject2", typeof(string));
                    }
                }
                else
                {

                    // Count tickets without search
                    string mqn = "SELECT count(htblticket.ticketid) as total FROM htblticket INNER JOIN htblticketteam ON htblticketteam.ticketid = htblticket.ticketid " +
                                (isAgent || isUnanswered ? @"LEFT OUTER JOIN htblagents ON htblticket.agentid = htblagents.agentid " : "") +
                                (isAgent ? @"LEFT OUTER JOIN htblusers AS htblusers_1 ON htblagents.userid = htblusers_1.userid  " : "") +
                                (isUnanswered ? @"LEFT OUTER JOIN htblagents AS htblagents_lastnote ON htblagents_lastnote.userid = htblticket.userid_lastnote " : "") +
                                (isClient ? @"LEFT OUTER JOIN htblusers ON htblticket.fromuserid = htblusers.userid  " : "") +
                                "INNER JOIN htblhistory ON htblhistory.histid = htblticket.histid";

                    // The count query joins only the tables the where text can refer to:
                    // htblticketteam and htblhistory, plus those recorded by isAgent, isUnanswered
                    // and isClient.
                    filterCount = (int)Database.ExecuteScalar(mqn + luceneSqlQuery2 + where + luceneSqlQuery, true, parameter.ToArray());
                }

                // ro.Emsg carries "total,filterlimit", such as "137,0", or "137,-1" when no
                // options are set. A search with no hits gives just "0", which SetFilterAmount
                // then stores.
                ro.Emsg = usesearch && dictTreeticketid.Count == 0 ? "0" : filterCount + "," + filterlimit;

                #endregion

                // Store the amount of tickets for this filter
                lock (User.Current().Cache_lock)
                    User.Current().Cache.SetFilterAmount(filterid, int.Parse(ro.Emsg.Split(new char[1] { ',' })[0]), null, null);

                #region Build rows

                if (!countonly)
                {
                    // Get the custom fields that need to be shown
                    Dictionary<int, HDCustomField> customfields = HDCustomFieldController.GetClonedCachedCustomFields().AsEnumerable()
                        .Where(t => shownCustomFields.Contains(t.Key.ToString()))
                        .ToDictionary(t => t.Key, t => t.Value);

                    // Rebuilds the shown fields in the order of shownCustomFields, leaving out ids
                    // no longer cached. An id listed twice makes Dictionary.Add throw.
                    Dictionary<int, HDCustomField> customfieldobjects = new Dictionary<int, HDCustomField>();
                    foreach (string cf in shownCustomFields)
                        if (customfields.ContainsKey(int.Parse(cf)))
                            customfieldobjects.Add(int.Parse(cf), customfields[int.Parse(cf)]);

                    // Previous ticket id
                    int rnum = 0;

                    // Boolean to see if we have permission to check the users PC details
                    bool isAssets = User.Current().IsInRole(Permission.AccessAssetManagement);

                    // Create dictionary with the agents that are curently logged in
                    var agents = (Dictionary<string, WebUser>)HttpContext.Current.Application["runningSessions"];

                    // On an update call a row is sent only if it changed since lastupdated
                    // (needsupdate = 1) or the client does not show it yet. Rows not sent are
                    // still recorded in currentTickets.
                    foreach (DataRow rr in dt.Rows)
                    {
                        // Update 
                        if (!update || rr["needsupdate"].ToString() == "1" || !ticketids.Contains(rr["ticketid"].ToString()))
                        {
                            // Needed for the popup
                            if (cc.Request["popup"] != null && cc.Request["popup"] == "1")
                            {
                                // Popup rows carry only the encoded id and subject.
                                ro.AddedRows.Add(new string[] { HttpUtility.HtmlEncode(rr["ticketid"].ToString()), HttpUtility.HtmlEncode(rr["subject"].ToString()) });
                            }
                            else
                            {
                                // Parse datetime
                                DateTime dte = new DateTime();
                                // A NULL or non-date value leaves DateTime's default. When updated
                                // equals dateadded, fields 2 and 3 are sent empty.
                                try { dte = (DateTime)rr["updated"]; }
                                catch { }

                                DateTime dtc = new DateTime(); // Check if previous update was a part of this day/time, if so don't display if again
                                try { dtc = (DateTime)rr["dateadded"]; }
                                catch { }

                                // onclick stays empty and is sent as field 23.
                                string onclick = "";
                                // Both lookups run once per row and are keyed by ticket id. The
                                // first four entries of sla become fields 43 to 46, unencoded.
                                string[] sla = GetTicketSlaInfo(int.Parse(rr["ticketid"].ToString()), false);
                                DataTable customfieldvalues = GetTicketCustomFieldValues(int.Parse(rr["ticketid"].ToString()), false);

                                // customfieldtext joins one entry per shown field with "||||". An
                                // entry is the field's translated name, followed by
                                // "|||value|||color|||color2" when the ticket has both a value and
                                // a color. Field A with value x, color red and no color2, next to
                                // field B without data, gives "A|||x|||red|||||||B".
                                string customfieldtext = "";
                                int customfieldcount = 0;
                                foreach (HDCustomField hdcf in customfieldobjects.Values)
                                {
                                    if (customfieldcount > 0)
                                        customfieldtext += "||||";
                                    customfieldcount++;

                                    bool customFone = false;
                                    foreach (DataRow drr in customfieldvalues.Rows)
                                        if (drr["fieldid"].ToString() != "0" && (int)drr["fieldid"] == hdcf.HDCustomFieldID)
                                        {
                                            // Type "3" values are shown as translated Yes for "1"
                                            // and No for anything else. The changed text is
                                            // written back into the value row.
                                            if (drr["type"].ToString() == "3" && drr["value"].ToString() != "")
                                                drr["value"] = drr["value"].ToString() == "1" ? Tr.Do("Yes") : Tr.Do("No");
                                            // A field with an empty name ends the search, and
                                            // since customFone stays false, its name is still
                                            // added below.
                                            if (hdcf.Name == "")
                                                break;

                                            customfieldtext += hdcf.GetNameTranslation();
                                            if (drr["value"].ToString() != "" && drr["color"].ToString() != "")
                                            {
                                                var curdr = drr["value"].ToString();
                                                // Date and date-time values are reformatted with the
                                                // user's formats. Text that DateTime.TryParse cannot
                                                // read is sent as stored.
                                                if (hdcf.Type == CustomFieldType.Date)
                                                {
                                                    DateTime df = DateTime.MinValue;
                                                    if (DateTime.TryParse(drr["value"].ToString(), out df))
                                                        curdr = df.ToString(User.Current().DateFormat);
                                                }
                                                else if (hdcf.Type == CustomFieldType.DateTime)
                                                {
                                                    DateTime ddf = DateTime.MinValue;
                                                    if (DateTime.TryParse(drr["value"].ToString(), out ddf))
                                                        curdr = ddf.ToString(User.Current().DateFormatTime);
                                                }
                                                customfieldtext += "|||" + curdr + "|||" + drr["color"] + "|||" + drr["color2"];
                                            }
                                            customFone = true;
                                        }

                                    // A field without a matching value row still adds its name, so
                                    // each shown field keeps one entry.
                                    if (!customFone)
                                        customfieldtext += hdcf.GetNameTranslation();
                                }

                                // SLA timer
                                bool addTimer = true; ;
                                // ts, slaSign and timerColor feed field 50, the countdown shown
                                // for tickets whose state is not 1 and that have an SLA name.
                                TimeSpan ts = new TimeSpan();
                                int slaSign = 1;
                                string timerColor = "";
                                try
                                {
                                    // A NULL slatime means the ticket has no SLA time, and no
                                    // timer is shown.
                                    if (rr["slatime"] != DBNull.Value)
                                    {
                                        // slatime is a datetime relative to the 1900-01-01 base,
                                        // so subtracting the base gives the signed time left. For
                                        // example, 1899-12-31 23:30 gives minus 30 minutes and slaSign
                                        // = -1.
                                        ts = (DateTime)rr["slatime"] - DateTime.Parse("1900-01-01 00:00:00.000");
                                        slaSign = ts.Ticks < 0 ? -1 : 1;

                                        // Multiplying by slaSign makes the parts positive. The timer is
                                        // red when it is overdue, or when less than 31 minutes are
                                        // left and no whole hour or day remains.
                                        timerColor = ts.Days * slaSign == 0 && ts.Hours * slaSign == 0 && ts.Minutes * slaSign < 31 || slaSign == -1 ? "#ff0000" : "#000000";
                                    }
                                    else
                                        addTimer = false;
                                }
                                catch
                                {
                                    // A slatime that is not a DateTime also hides the timer
                                    // instead of failing the row.
                                    addTimer = false;
                                }

                                string sladateduration = "";
                                // For state 1 with an SLA name, GetSlaStatusHtml supplies field 53
                                // instead, and field 50 is empty for that state.
                                if (rr["ticketstateid"].ToString() == "1")
                                    if (rr["slaname"].ToString() != "")
                                        sladateduration = GetSlaStatusHtml((int)rr["ticketid"], (DateTime)rr["updated"]);

                                // An empty agentid counts as 0, which means no agent.
                                int tempAgentId = int.Parse(rr["agentid"].ToString() == "" ? "0" : rr["agentid"].ToString());

                                // With no match, FirstOrDefault gives a default pair whose Value
                                // is null, so an unknown agent id also yields null. Field 58 then
                                // shows user.png. An agent shows agent.png when active and present
                                // among the running sessions, inactive_agent.png when active but
                                // absent, and agent_disabled.png when not active.
                                Agent tempAgent = (tempAgentId != 0) ?
                                               AgentController.GetClonedCachedAgents().AsEnumerable().Where(t => t.Value.AgentID == tempAgentId).FirstOrDefault().Value
                                               : null;

                                int useridhis = 0;
                                // userid_hist is the user of the ticket's current history entry,
                                // and the client is read from the cache.
                                Client tempClient = (int.TryParse(rr["userid_hist"].ToString(), out useridhis)) ? ClientController.GetCachedClient(useridhis) : null;

                                // A missing cached client, or one with ClientID 0, is reloaded
                                // once through UpdateClient and read again. The result may still
                                // be null, which fields 40 to 42 and 49 handle.
                                if (tempClient == null || tempClient.ClientID == 0)
                                    if (useridhis != 0)
                                    {
                                        ClientController.UpdateClient(useridhis);
                                        tempClient = ClientController.GetCachedClient(useridhis);
                                    }

                                if (usesearch)
                                {
                                    // Every row here passed the hit-id restriction, so the lookup
                                    // by ticket id finds its hit.
                                    DataRow foundTicket = dictTreeticketid[rr["ticketid"].ToString()];

                                    foundTicket = TicketSearchIndex.HighlightRow((Highlighter)motherobject[0], foundTicket, User.Current().IsAgent());

                                    // The highlighted note is HTML-decoded, cut to its first 350
                                    // characters when longer, and passed through HtmlSanitizer. A
                                    // 500-character note keeps characters 0 to 349.
                                    rr["description"] = HttpUtility.HtmlDecode(foundTicket["noteHighlight"].ToString()).Length > 350 ?
                                                            HtmlSanitizer.SanitizeHtml(HttpUtility.HtmlDecode(foundTicket["noteHighlight"].ToString()).Substring(0, 350)) :
                                                            HtmlSanitizer.SanitizeHtml(HttpUtility.HtmlDecode(foundTicket["noteHighlight"].ToString()));
                                    // Highlighted subject, client and agent names are used when
                                    // the hit has them. Otherwise the database text is
                                    // HTML-encoded, so these columns hold markup-ready text either
                                    // way.
                                    rr["subject2"] = foundTicket["subject"].ToString() == "" ? HttpUtility.HtmlEncode(rr["subject"].ToString()) : foundTicket["subject"].ToString();
                                    rr["clientname"] = foundTicket["clientname"].ToString() == "" ? HttpUtility.HtmlEncode(rr["clientname"].ToString()) : foundTicket["clientname"].ToString();
                                    rr["agentname"] = foundTicket["agentname"].ToString() == "" ? HttpUtility.HtmlEncode(rr["agentname"].ToString()) : foundTicket["agentname"].ToString();
                                }
                                else
                                {
                                    // Without search, the names are encoded here, so fields 15 and
                                    // 20 send them as they now stand in the row, with no second
                                    // encoding.
                                    rr["clientname"] = HttpUtility.HtmlEncode(rr["clientname"].ToString());
                                    rr["agentname"] = HttpUtility.HtmlEncode(rr["agentname"].ToString());
                                }

                                // Add to returning object
                                ro.AddedRows.Add(new string[] {
                                    HttpUtility.HtmlEncode(rr["ticketid"].ToString()), // 0
                                    HttpUtility.HtmlEncode(rr["subject"].ToString()), // 1
                                    HttpUtility.HtmlEncode(dte == dtc ? "" : dte.ToString(User.Current().DateFormat)), // 2
                                    HttpUtility.HtmlEncode(dte == dtc ? "" : dte.ToString("HH:mm")), // 3
                                    HttpUtility.HtmlEncode(rr["blue"]), // 4
                                    HttpUtility.HtmlEncode(rr["tickettypeid"].ToString()), // 5
                                    HttpUtility.HtmlEncode(CacheController.GetItemFromCache(CacheItem.TicketType, GARTATRO.Enums.TranslationAttribute.Name, rr["tickettypeid"].ToString(),null)), // 6
                                    HttpUtility.HtmlEncode(CacheController.GetItemFromCache(CacheItem.TicketType, GARTATRO.Enums.TranslationAttribute.Icon, rr["tickettypeid"].ToString(),null)), // 7
                                    HttpUtility.HtmlEncode(rr["priority"].ToString()), // 8
                                    HttpUtility.HtmlEncode(CacheController.GetItemFromCache(CacheItem.Priority, GARTATRO.Enums.TranslationAttribute.Name, rr["priority"].ToString(),null)), // 9
                                    HttpUtility.HtmlEncode(CacheController.GetItemFromCache(CacheItem.Priority, GARTATRO.Enums.TranslationAttribute.Color, rr["priority"].ToString(),null)), // 10
                                    HttpUtility.HtmlEncode(rr["ticketstateid"].ToString()), // 11
                                    HttpUtility.HtmlEncode(CacheController.GetItemFromCache(CacheItem.TicketState, GARTATRO.Enums.TranslationAttribute.Name, rr["ticketstateid"].ToString(),null)), // 12
                                    HttpUtility.HtmlEncode(GetTicketStateStyle(rr["ticketstateid"].ToString())), // 13
                                    HttpUtility.HtmlEncode(rr["fromuserid"].ToString()), // 14
                                    rr["clientname"].ToString() == "" ? HttpUtility.HtmlEncode(CacheController.GetItemFromCache(CacheItem.Client, GARTATRO.Enums.TranslationAttribute.Name, rr["fromuserid"].ToString(),null)) : rr["clientname"].ToString(), // 15
                                    HttpUtility.HtmlEncode(CacheController.GetItemFromCache(CacheItem.Client, GARTATRO.Enums.TranslationAttribute.Email, rr["fromuserid"].ToString(),null)), // 16
                                    HttpUtility.HtmlEncode(CacheController.GetItemFromCache(CacheItem.Client, GARTATRO.Enums.TranslationAttribute.Image, rr["fromuserid"].ToString(),null)), // 17
                                    HttpUtility.HtmlEncode(CacheController.GetItemFromCache(CacheItem.Agent, GARTATRO.Enums.TranslationAttribute.UserID, rr["agentid"].ToString(),null)), // 18
                                    HttpUtility.HtmlEncode(rr["agentid"].ToString()), // 19
                                    rr["agentname"].ToString() == "" ? HttpUtility.HtmlEncode(CacheController.GetItemFromCache(CacheItem.Agent, GARTATRO.Enums.TranslationAttribute.Name, rr["agentid"].ToString(),null)) : rr["agentname"].ToString(), // 20
                                    HttpUtility.HtmlEncode(CacheController.GetItemFromCache(CacheItem.Agent, GARTATRO.Enums.TranslationAttribute.Email, rr["agentid"].ToString(),null)), // 21
                                    HttpUtility.HtmlEncode(CacheController.GetItemFromCache(CacheItem.Agent, GARTATRO.Enums.TranslationAttribute.Image, rr["agentid"].ToString(),null)), // 22
                                    HttpUtility.HtmlEncode(onclick), // 23
                                    HttpUtility.HtmlEncode(dte.ToString()), // 24
                                    HttpUtility.HtmlEncode("#000000"), // 25
                                    HttpUtility.HtmlEncode(CacheController.GetItemFromCache(CacheItem.Agent, GARTATRO.Enums.TranslationAttribute.Active, rr["agentid"].ToString(),null)), // 26
                                    HttpUtility.HtmlEncode(rr["flagged"].ToString()), // 27
                                    HttpUtility.HtmlEncode(CacheController.GetItemFromCache(CacheItem.Client, GARTATRO.Enums.TranslationAttribute.UserName, rr["fromuserid"].ToString(),null)), // 28
                                    HttpUtility.HtmlEncode(isAssets ? CacheController.GetItemFromCache(CacheItem.Client, GARTATRO.Enums.TranslationAttribute.UserDomain, rr["fromuserid"].ToString(),null) : ""), // 29
                                    HttpUtility.HtmlEncode(CacheController.GetItemFromCache(CacheItem.Agent, GARTATRO.Enums.TranslationAttribute.UserName, rr["agentid"].ToString(),null)), // 30
                                    HttpUtility.HtmlEncode(isAssets ? CacheController.GetItemFromCache(CacheItem.Agent, GARTATRO.Enums.TranslationAttribute.UserDomain, rr["agentid"].ToString(),null) : ""), // 31
                                    HttpUtility.HtmlEncode(rr["updated"].ToString()), // 32
                                    HttpUtility.HtmlEncode(dte.ToString()), // 33
                                    HttpUtility.HtmlEncode(rr["srcname"].ToString()), // 34
                                    HttpUtility.HtmlEncode(rr["srcicon"].ToString()), // 35
                                    HttpUtility.HtmlEncode(CacheController.GetItemFromCache(CacheItem.Team, GARTATRO.Enums.TranslationAttribute.Name, rr["teamid"].ToString(), null)), // 36
                                    HttpUtility.HtmlEncode(CacheController.GetItemFromCache(CacheItem.Team, GARTATRO.Enums.TranslationAttribute.Color, rr["teamid"].ToString(), null)), // 37
                                    HttpUtility.HtmlEncode(dtc.ToString(User.Current().DateFormat)), // 38
                                    HttpUtility.HtmlEncode(dtc.ToString("HH:mm")), // 39
                                    HttpUtility.HtmlEncode(tempClient == null ? "" : tempClient.Name), // 40
                                    HttpUtility.HtmlEncode(tempClient == null ? "" : tempClient.Username), // 41
                                    HttpUtility.HtmlEncode(isAssets ? (tempClient == null ? "" : tempClient.Userdomain) : ""), // 42
                                    sla[0], // 43
                                    sla[1], // 44
                                    sla[2], // 45
                                    sla[3], // 46
                                    HttpUtility.HtmlEncode(rr["resolved_hist"]), // 47
                                    HttpUtility.HtmlEncode(customfieldtext), // 48
                                    HttpUtility.HtmlEncode(tempClient != null ? tempClient.ClientID + "" : ""), // 49
                                    (rr["ticketstateid"].ToString() == "1" ) ? "" : (!addTimer || rr["slaname"].ToString() == "" ? "" : "<span style=\"white-space: nowrap;\" title=\"" + (!bool.Parse(rr["slatype"].ToString())? Tr.Do("Initial response time") : Tr.Do("Resolve time")) + " (" + HttpUtility.HtmlEncode(rr["slaname"]) +")\"><img style=\"margin-right: 5px;\" align=\"absbottom\" alt=\"\" src=\"" + General.PathPrefix() + "images/" + (!bool.Parse(rr["slatype"].ToString()) ? "clock_green" : "alarm-clock-select-remain") + ".png\"/><b class=\"sladate\" style=\"margin-right: 2px; color: " + timerColor + ";\">" + (slaSign < 0 ? "- " : "") + ts.Days * slaSign + "d " + ts.Hours * slaSign + "h " + ts.Minutes * slaSign + "m" + "</b></span>"), // 50
                                    bool.Parse(rr["flagged"].ToString()) ? rr["fld"].ToString() : "", // 51
                                    rr["flagcolor"].ToString(), // 52
                                    sladateduration, // 53
                                    rnum.ToString(), // 54
                                    (bool)rr["ispersonal"] ? "1" : "0", // 55
                                    usesearch && rr["description"].ToString() != "" ? rr["description"].ToString() : GetTicketDescription(int.Parse(rr["ticketid"].ToString()), false), // 56
                                    usesearch ? rr["subject2"].ToString() : HttpUtility.HtmlEncode(rr["subject"].ToString()), // 57
                                    tempAgent==null ? "user.png" : tempAgent.Active ? agents.Values.Any(n => n.AgentID == tempAgent.AgentID) ? "agent.png" : "inactive_agent.png" : "agent_disabled.png" // 58
                                });
                            }
                        }

                        // rnum holds the previous row's ticket id for field 54, so the first row
                        // sends 0. It advances on every row, including rows skipped on update.
                        rnum = int.Parse(rr["ticketid"].ToString());
                        currentTickets.Add(rr["ticketid"].ToString());
                    }

                    // Create return tids
                    string newTickets = "";

                    // Check which ticket have been removed
                    if (update)
                        foreach (string s in ticketids)
                            if (!currentTickets.Contains(s))
                            {
                                // Ids the client showed that are not in the current result are
                                // returned, comma-separated, in ro.ErrorType. If the client showed
                                // 5,8,9 and the result holds 5 and 9, ErrorType is "8".
                                if (newTickets != "") newTickets += ",";
                                newTickets += s;
                            }

                    // Add tickets that needs to be removed
                    ro.ErrorType = newTickets;
                }

                #endregion



            }
            catch (Exception e)
            {
                // Log the error
                ErrorLogging.LogToFile(e);

                // Return error
                ro.Error = true;
                // A message containing maxClauseCount, which the search library raises when a
                // query expands into too many clauses, gets a translated hint and ErrorType
                // "known". Every other error returns its raw message.
                if (e.Message.Contains("maxClauseCount")) { ro.Emsg = " " + Tr.Do("Result set appears to be too large") + ". " + Tr.Do("Please try refining your search") + "."; ro.ErrorType = "known"; }
                else
                    ro.Emsg = e.Message;
            }

            // Return results
            if (!firstrun)
                page.Response.Write(ro.GetJson());
            // The object is returned on the request path too, after it has been written to the
            // response.
            return ro;
        }
    }
}
