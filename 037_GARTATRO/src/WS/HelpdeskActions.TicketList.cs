using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.Script.Serialization;
using GARTATRO.Controllers;
using GARTATRO.Enums;
using GARTATRO.Models;
using GARTATRO.WS.Exclude;
using LS.Exceptions;

namespace GARTATRO.WS
{
    public partial class HelpdeskActions
    {
        // The ticket list's per-ticket data (custom field values, pictures), kept until the ticket changes.
        private static readonly Dictionary<int, DataTable> ticketFieldValues = new Dictionary<int, DataTable>();
        private static readonly Dictionary<int, string[]> ticketPictures = new Dictionary<int, string[]>();
        private static readonly object ticketCacheLock = new object();

        // Columns of a filter tab that hold text and yes/no values; a tab also has top, page and filters.
        private static readonly string[] tabTexts = { "filterid", "title", "search", "datefrom", "dateto", "flagged", "agents", "clients", "sort", "order" };
        private static readonly string[] tabFlags = { "related", "assigned", "unassigned", "subscribed", "slaovertime", "agentinit", "spam", "unanswered" };

        #region Pages

        /// <summary>
        /// The version part of a user's thumbnail url ("&amp;imageversion=3") once the picture has
        /// changed, else "". Users with an account are known by domain\name, others by user id.
        /// </summary>
        public static string GetUserImageVersion(string userid, string userdomain, string username)
        {
            var versions = HttpContext.Current.Application["UserThumbnailVersions"] as Dictionary<string, int>;
            string key = !string.IsNullOrEmpty(userdomain) && !string.IsNullOrEmpty(username) ? userdomain + "\\" + username : userid;
            int version;
            return versions != null && !string.IsNullOrEmpty(key) && versions.TryGetValue(key, out version) ? "&imageversion=" + version : "";
        }

        /// <summary>
        /// The style of a ticket state label: the state's colour behind white text.
        /// </summary>
        public static string GetTicketStateStyle(string stateid)
        {
            string color = CacheController.GetItemFromCache(CacheItem.TicketState, TranslationAttribute.Color, stateid);
            return "background-color: " + (color == "" ? "#999999" : color) + "; color: #ffffff";
        }

        /// <summary>
        /// The icon of a ticket's type, relative to the site: helpdesk/icons/...
        /// </summary>
        public static string GetTicketTypeIcon(int ticketid)
        {
            object typeid = Database.ExecuteScalar("SELECT tickettypeid FROM htblticket WHERE ticketid = @p1", true, Database.NewDBParameter("@p1", ticketid));
            string icon = typeid == null ? "" : CacheController.GetItemFromCache(CacheItem.TicketType, TranslationAttribute.Icon, typeid.ToString());
            return "helpdesk/icons/" + (icon == "" ? "blank.png" : icon);
        }

        /// <summary>
        /// The rows of a ticket's custom fields of its type, each field followed by the fields its
        /// value shows. Fields for agents only are left out for users; labels adds the help icons.
        /// </summary>
        public static string RenderTicketCustomFields(int ticketid, int tickettypeid, bool labels)
        {
            Dictionary<int, HDCustomField> fields = HDCustomFieldController.GetClonedCachedCustomFields();
            Dictionary<int, HDCustomField> values = new Dictionary<int, HDCustomField>();
            foreach (DataRow row in Database.ExecuteDataset("SELECT fieldid, data FROM htblticketcustomfield WHERE ticketid = @p1", true, Database.NewDBParameter("@p1", ticketid)).Rows)
            {
                HDCustomField field;
                if (fields.TryGetValue((int)row["fieldid"], out field))
                {
                    field.Data = row["data"].ToString();
                    values[field.HDCustomFieldID] = field;
                }
            }

            StringBuilder sb = new StringBuilder();
            int rows = 0;
            TicketType type = TicketTypeController.GetCachedTicketType(tickettypeid);
            if (type != null && type.CustomFields != null)
            {
                foreach (HDCustomField field in type.CustomFields.Values)
                {
                    if (field.Linked || (field.AgentsOnly && !User.Current().IsAgent()))
                        continue;
                    HDCustomField shown = field.Clone();
                    shown.Data = values.ContainsKey(field.HDCustomFieldID) ? values[field.HDCustomFieldID].Data : "";
                    sb.Append(RenderCustomFieldRow(shown, -1, tickettypeid, false, ref rows, ticketid, values, null, labels));
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Remembers the page to go back to once this session has signed in (see WS.Login).
        /// </summary>
        public static void SetLoginReturn(string url)
        {
            lock (CacheController.GetFromCache(CacheItem.LoginReturn_lock))
            {
                var returns = CacheController.GetFromCache(CacheItem.LoginReturn) as Dictionary<string, string>;
                if (returns == null)
                {
                    returns = new Dictionary<string, string>();
                    CacheController.SetCacheItem(CacheItem.LoginReturn, returns);
                }
                returns[HttpContext.Current.Session.SessionID] = url;
            }
        }

        /// <summary>
        /// An event reminder's due text ("Due in 1 hours, 30 minutes") in the user's language; an
        /// event info (a change by someone else) has none.
        /// </summary>
        public static string TranslateEventInfo(string dueString)
        {
            foreach (string part in new[] { "Due in", "days", "hours", "minutes", "overdue" })
                dueString = dueString?.Replace(part, Tr.Do(part));
            return dueString;
        }

        #endregion

        #region Ticket list data

        /// <summary>
        /// A ticket's custom field values (fieldid, type, value, color, color2), a copy the caller
        /// may change; update reads them from the database again.
        /// </summary>
        internal static DataTable GetTicketCustomFieldValues(int ticketid, bool update)
        {
            DataTable values;
            lock (ticketCacheLock)
                ticketFieldValues.TryGetValue(ticketid, out values);
            if (values == null || update)
            {
                values = Database.ExecuteDataset(@"SELECT htblticketcustomfield.fieldid, htblcustomfields.type, htblticketcustomfield.data AS value,
                                                    ISNULL(htblcustomfieldvalues.color, '#ffffff') AS color, ISNULL(htblcustomfieldvalues.color2, '#ffffff') AS color2
                                                    FROM htblticketcustomfield INNER JOIN htblcustomfields ON htblcustomfields.fieldid = htblticketcustomfield.fieldid
                                                    LEFT OUTER JOIN htblcustomfieldvalues ON htblcustomfieldvalues.fieldid = htblticketcustomfield.fieldid AND htblcustomfieldvalues.value = htblticketcustomfield.data
                                                    WHERE htblticketcustomfield.ticketid = @p1", true, Database.NewDBParameter("@p1", ticketid));
                lock (ticketCacheLock)
                    ticketFieldValues[ticketid] = values;
            }
            return values.Copy();
        }

        /// <summary>
        /// Up to four pictures shown beside a ticket in the list: its user, its agent and two
        /// subscribers, as thumbnail urls ("" when there is none).
        /// </summary>
        internal static string[] GetTicketSlaInfo(int ticketid, bool update)
        {
            string[] pictures;
            lock (ticketCacheLock)
                ticketPictures.TryGetValue(ticketid, out pictures);
            if (pictures == null || update)
            {
                DataTable people = Database.ExecuteDataset(@"SELECT 0 AS kind, htblusers.userid, htblusers.userdomain, htblusers.username, htblusers.name FROM htblticket INNER JOIN htblusers ON htblusers.userid = htblticket.fromuserid WHERE htblticket.ticketid = @p1
                                                    UNION ALL SELECT 1, htblusers.userid, htblusers.userdomain, htblusers.username, htblusers.name FROM htblticket INNER JOIN htblagents ON htblagents.agentid = htblticket.agentid INNER JOIN htblusers ON htblusers.userid = htblagents.userid WHERE htblticket.ticketid = @p1
                                                    UNION ALL SELECT 2, htblusers.userid, htblusers.userdomain, htblusers.username, htblusers.name FROM htblticketsubscribers INNER JOIN htblagents ON htblagents.agentid = htblticketsubscribers.agentid INNER JOIN htblusers ON htblusers.userid = htblagents.userid WHERE htblticketsubscribers.ticketid = @p1
                                                    ORDER BY kind", true, Database.NewDBParameter("@p1", ticketid));
                pictures = new string[] { "", "", "", "" };
                for (int i = 0; i < people.Rows.Count && i < 4; i++)
                {
                    DataRow p = people.Rows[i];
                    pictures[i] = HttpUtility.HtmlAttributeEncode(General.PathPrefix() + "Thumbnail.aspx?user=" + HttpUtility.UrlEncode(p["username"].ToString()) + "&domain=" + HttpUtility.UrlEncode(p["userdomain"].ToString())
                        + "&size=24&uid=" + p["userid"] + "&name=" + HttpUtility.UrlEncode(p["name"].ToString()) + GetUserImageVersion(p["userid"].ToString(), p["userdomain"].ToString(), p["username"].ToString()));
                }
                lock (ticketCacheLock)
                    ticketPictures[ticketid] = pictures;
            }
            return pictures;
        }

        /// <summary>
        /// Reads a ticket's custom field values into the list cache (again, with update).
        /// </summary>
        private static void AddCustomFields(int ticketid, bool update)
        {
            GetTicketCustomFieldValues(ticketid, update);
        }

        /// <summary>
        /// Reads the pictures shown beside a ticket into the list cache (again, with update).
        /// </summary>
        private static void AddTicketFlags(int ticketid, bool update)
        {
            GetTicketSlaInfo(ticketid, update);
        }

        /// <summary>
        /// Drops a changed ticket's list data; all drops its description and SLA status too.
        /// </summary>
        private static void ClearTicketCache(int ticketid, bool all)
        {
            lock (ticketCacheLock)
            {
                ticketFieldValues.Remove(ticketid);
                ticketPictures.Remove(ticketid);
            }
            if (!all)
                return;
            HttpContext context = HttpContext.Current;
            lock (context.Application["lock_ticketdescriptions"])
                ((Dictionary<int, string>)context.Application["ticketdescriptions"]).Remove(ticketid);
            lock (context.Application["lock_ticketSLAfinals"])
                ((Dictionary<int, string[]>)context.Application["ticketSLAfinals"]).Remove(ticketid);
        }

        /// <summary>
        /// A date custom field's stored value in the user's date format.
        /// </summary>
        private static string FormatDateTime(string value)
        {
            DateTime date;
            return DateTime.TryParse(value, out date) ? date.ToString(User.Current().DateFormat) : value;
        }

        /// <summary>
        /// A date typed in the given format as the date it is (stored in the server's own form), or
        /// the text as it was when it is no date.
        /// </summary>
        private static object TryParseDateString(string value, string format)
        {
            DateTime date;
            return DateTime.TryParseExact(value, format, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out date) ? (object)date : value;
        }

        #endregion

        #region SLA

        /// <summary>
        /// Tickets whose first answer by an agent was given (ticketid, slaresolved, slabusiness,
        /// notedate) now count their resolve time: from that answer on, in business hours when the
        /// SLA says so.
        /// </summary>
        private static void dcz(DataTable answered)
        {
            DataRow businesshours = (DataRow)HttpContext.Current.Application["businesshours"];
            foreach (DataRow row in answered.Rows)
            {
                if (row["slaresolved"] == DBNull.Value)
                    continue;
                TimeSpan resolve = (DateTime)row["slaresolved"] - new DateTime(1900, 1, 1);
                DateTime deadline = AddSlaTime((DateTime)row["notedate"], resolve, Utils.FixDbNull<bool>(row["slabusiness"]), businesshours);
                Database.ExecuteNonQuery("UPDATE htblticket SET slaresolved = @p1, resolvecalc = 1 WHERE ticketid = @p2",
                    Database.NewDBParameter("@p1", deadline), Database.NewDBParameter("@p2", row["ticketid"]));
            }
        }

        /// <summary>
        /// Gives a ticket its own SLA: the first answer is due the given time after now (or after the
        /// ticket was made), the resolve time counts from that answer.
        /// </summary>
        private static void ApplyCustomSla(int ticketid, string slaname, int hours, int days1, int hours1, int minutes1, int days2, int hours2, int minutes2, bool fromNow)
        {
            DataRow ticket = Database.ExecuteDataset("SELECT htblticket.date, GETDATE() AS datenow, htblticket.ticketstateid, htblticket.tickettypeid, htblticket.priority, htblticketteam.teamid, htblticket.fromuserid FROM htblticket INNER JOIN htblticketteam ON htblticketteam.ticketid = htblticket.ticketid WHERE htblticket.ticketid = @p1",
                Database.NewDBParameter("@p1", ticketid)).Rows[0];
            DateTime start = fromNow ? (DateTime)ticket["datenow"] : (DateTime)ticket["date"];
            DateTime initial = AddSlaTime(start, new TimeSpan(days1, hours1, minutes1, 0), hours == 1, (DataRow)HttpContext.Current.Application["businesshours"]);
            DateTime resolved = new DateTime(1900, 1, 1).Add(new TimeSpan(days2, hours2, minutes2, 0));
            Database.ExecuteNonQuery("UPDATE htblticket SET slainitial = @p1, slaresolved = @p2, slaname = @p3, slabusiness = @p4, resolvecalc = 0, updated = GETDATE() WHERE ticketid = @px",
                Database.NewDBParameter("@p1", initial), Database.NewDBParameter("@p2", resolved), Database.NewDBParameter("@p3", slaname),
                Database.NewDBParameter("@p4", hours == 1 ? 1 : 0), Database.NewDBParameter("@px", ticketid));
            int histKey;
            Database.ExecuteInsert("INSERT htblhistory (userid, ticketid, typeid, ticketstateid, tickettypeid, priority, teamid, agentid, userid2, action, status) VALUES (@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11)", out histKey,
                Database.NewDBParameter("@p1", User.Current().UserID), Database.NewDBParameter("@p2", ticketid), Database.NewDBParameter("@p3", 26), Database.NewDBParameter("@p4", ticket["ticketstateid"]),
                Database.NewDBParameter("@p5", ticket["tickettypeid"]), Database.NewDBParameter("@p6", ticket["priority"]), Database.NewDBParameter("@p7", ticket["teamid"]),
                Database.NewDBParameter("@p8", User.Current().AgentID), Database.NewDBParameter("@p9", ticket["fromuserid"]), Database.NewDBParameter("@p10", slaname), Database.NewDBParameter("@p11", 1));
        }

        /// <summary>
        /// The moment a span of SLA time after start runs out: in business hours only the open
        /// hours of each day count, else whole days that are not closed.
        /// </summary>
        private static DateTime AddSlaTime(DateTime start, TimeSpan span, bool business, DataRow businesshours)
        {
            string[] days = { "sun", "mon", "tue", "wed", "thu", "fri", "sat" };
            DateTime dt = start;
            if (!business)
            {
                // Closed days are passed over, a day at a time.
                for (int i = 0; i < 7 && bool.Parse(businesshours[days[(int)dt.DayOfWeek] + "not"].ToString()); i++)
                    dt = dt.Date.AddDays(1);
                dt = dt.Add(span);
                for (int i = 0; i < 7 && bool.Parse(businesshours[days[(int)dt.DayOfWeek] + "not"].ToString()); i++)
                    dt = dt.AddDays(1);
                return dt;
            }
            // Each open day gives the time between its opening and closing; at most ten years ahead.
            for (int n = 0; span.Ticks > 0 && n < 3660; n++)
            {
                string day = days[(int)dt.DayOfWeek];
                if (!bool.Parse(businesshours[day + "not"].ToString()))
                {
                    DateTime open = dt.Date.Add(((DateTime)businesshours[day]).TimeOfDay);
                    DateTime close = dt.Date.Add(((DateTime)businesshours[day + "2"]).TimeOfDay);
                    if (dt < open)
                        dt = open;
                    if (dt < close)
                    {
                        if (close - dt >= span)
                            return dt.Add(span);
                        span -= close - dt;
                    }
                }
                dt = dt.Date.AddDays(1);
            }
            return dt;
        }

        #endregion

        #region Filter tabs

        /// <summary>
        /// An empty table for filter tabs. A tab holds a ticket list filter as AllTickets reads it:
        /// the texts and flags above, top and page, and its filter items (type, itemid) by type.
        /// </summary>
        internal static DataTable CreateFilterTabs()
        {
            DataTable tabs = new DataTable("filtertabs");
            foreach (string column in tabTexts)
                tabs.Columns.Add(column, typeof(string));
            foreach (string column in tabFlags)
                tabs.Columns.Add(column, typeof(bool));
            tabs.Columns.Add("top", typeof(int));
            tabs.Columns.Add("page", typeof(int));
            tabs.Columns.Add("filters", typeof(DataTable));
            return tabs;
        }

        /// <summary>
        /// A new tab of the given table, showing every ticket in the user's default ticket sort
        /// (column * 10 + 1 for descending); title "0" is a tab not filtered yet.
        /// </summary>
        internal static DataRow NewFilterTab(DataTable tabs, string title)
        {
            DataRow tab = tabs.NewRow();
            foreach (string column in tabTexts)
                tab[column] = "";
            foreach (string column in tabFlags)
                tab[column] = false;
            tab["title"] = title;
            tab["flagged"] = "0";
            int sort = int.Parse(User.Current().TicketsSort);
            tab["sort"] = (sort / 10).ToString();
            tab["order"] = sort % 10 == 1 ? "desc" : "asc";
            tab["top"] = 50;
            tab["page"] = 1;
            DataTable items = new DataTable("filters");
            items.Columns.Add("type", typeof(int));
            items.Columns.Add("itemid", typeof(string));
            tab["filters"] = items;
            tabs.Rows.Add(tab);
            return tab;
        }

        /// <summary>
        /// A tab made from a saved ticket filter (htblcustomticketfilters and its items), or null
        /// when there is no such filter.
        /// </summary>
        internal static DataRow LoadCustomFilterTab(DataTable tabs, int filterid)
        {
            DataTable saved = Database.ExecuteDataset("SELECT * FROM htblcustomticketfilters WHERE filterid = @p1", Database.NewDBParameter("@p1", filterid));
            if (saved.Rows.Count == 0)
                return null;
            DataRow tab = NewFilterTab(tabs, "");
            foreach (DataColumn column in tabs.Columns)
                if (column.ColumnName != "filters" && column.ColumnName != "page" && saved.Columns.Contains(column.ColumnName) && saved.Rows[0][column.ColumnName] != DBNull.Value)
                    tab[column.ColumnName] = column.DataType == typeof(string) ? saved.Rows[0][column.ColumnName].ToString() : Convert.ChangeType(saved.Rows[0][column.ColumnName], column.DataType);
            foreach (DataRow item in Database.ExecuteDataset("SELECT type, itemid FROM htblcustomticketfilteritems WHERE filterid = @p1 ORDER BY type", Database.NewDBParameter("@p1", filterid)).Rows)
                ((DataTable)tab["filters"]).Rows.Add(item["type"], item["itemid"]);
            return tab;
        }

        /// <summary>
        /// A filter as JSON data: ReturnValues holds its settings, AddedRows its items (type, itemid).
        /// istab reads the session's filter tab with that id, else the saved filter.
        /// </summary>
        internal static JsReturnObject GetCustomFilterInternal(int id, bool istab)
        {
            JsReturnObject ro = new JsReturnObject();
            DataRow filter = null;
            lock (User.Current().TabsLock)
            {
                var tabs = HttpContext.Current.Session["filtertabs"] as Dictionary<int, DataRow>;
                if (istab && tabs != null && tabs.ContainsKey(id))
                    filter = tabs[id];
                else if (!istab)
                    filter = LoadCustomFilterTab(CreateFilterTabs(), id);
                if (filter != null)
                {
                    foreach (DataColumn column in filter.Table.Columns)
                        if (column.ColumnName != "filters")
                            ro.ReturnValues[column.ColumnName] = filter[column];
                    foreach (DataRow item in ((DataTable)filter["filters"]).Rows)
                        ro.AddedRows.Add(new string[] { item["type"].ToString(), item["itemid"].ToString() });
                }
            }
            if (filter == null)
            {
                ro.Error = true;
                ro.ErrorType = "known";
                ro.Emsg = Tr.Do("This filter does not exist");
            }
            return ro;
        }

        /// <summary>
        /// Keeps the filter the ticket list was asked for (search, dates, flags, the JSON lists of
        /// states, types, priorities, teams, agents, users, sources and custom fields, paging and
        /// sort) in the session's filter tab "fid", so the tab shows it next time.
        /// </summary>
        private static void search()
        {
            HttpContext cc = HttpContext.Current;
            int fid;
            if (!int.TryParse(cc.Request["fid"], out fid))
                return;
            JavaScriptSerializer json = new JavaScriptSerializer();
            lock (User.Current().TabsLock)
            {
                var tabs = cc.Session["filtertabs"] as Dictionary<int, DataRow>;
                if (tabs == null || !tabs.ContainsKey(fid))
                    return;
                DataRow tab = tabs[fid];
                tab["search"] = cc.Request["search"] ?? "";
                tab["datefrom"] = cc.Request["datefrom"] ?? "";
                tab["dateto"] = cc.Request["dateto"] ?? "";
                foreach (string flag in tabFlags)
                    tab[flag] = cc.Request[flag == "spam" ? "isspam" : flag] == "1";
                tab["flagged"] = cc.Request["flagged"] ?? "0";
                int number;
                if (int.TryParse(cc.Request["top"], out number))
                    tab["top"] = number;
                if (int.TryParse(cc.Request["page"], out number))
                    tab["page"] = number;
                tab["sort"] = cc.Request["sort"] ?? tab["sort"];
                tab["order"] = cc.Request["order"] ?? tab["order"];
                if (tab["title"].ToString() == "0")
                    tab["title"] = Tr.Do("All tickets (filtered)");

                DataTable items = ((DataTable)tab["filters"]).Clone();
                string[] lists = { "statusfilters", "typefilters", "priorityfilters", "teamfilters", "sourcefilters" };
                FilterType[] types = { FilterType.State, FilterType.Type, FilterType.Priority, FilterType.Team, FilterType.Source };
                for (int i = 0; i < lists.Length; i++)
                    foreach (string key in (string.IsNullOrEmpty(cc.Request[lists[i]]) ? new Dictionary<string, string>() : json.Deserialize<Dictionary<string, string>>(cc.Request[lists[i]])).Keys)
                        items.Rows.Add((int)types[i], key);
                if (!string.IsNullOrEmpty(cc.Request["customfields"]))
                    foreach (var field in json.Deserialize<Dictionary<string, string>>(cc.Request["customfields"]))
                        items.Rows.Add((int)FilterType.CustomField, field.Key + "|||" + field.Value);
                if (!string.IsNullOrEmpty(cc.Request["customfieldsshown"]))
                    items.Rows.Add((int)FilterType.ShownCustomField, cc.Request["customfieldsshown"]);
                items.DefaultView.Sort = "type";
                tab["filters"] = items.DefaultView.ToTable();
                tab["agents"] = string.IsNullOrEmpty(cc.Request["agentfilters"]) ? "" : string.Join("//", json.Deserialize<Dictionary<string, string>>(cc.Request["agentfilters"]).Keys);
                tab["clients"] = string.IsNullOrEmpty(cc.Request["clientfilters"]) ? "" : string.Join("//", json.Deserialize<Dictionary<string, string>>(cc.Request["clientfilters"]).Keys);
            }
        }

        #endregion

        #region New ticket

        /// <summary>
        /// Makes a ticket of the new ticket form (tsubject, tdescription, ttype, tpriority,
        /// agentassign, sourceselect, agentinit, setpersonal, clientconcerning, assets, subscribers
        /// "agentid|type,…", ccusers, customfields "id|id" with c_id) and answers its id in Emsg.
        /// </summary>
        internal static void AddTicket()
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            JsReturnObject retObject = new JsReturnObject();
            WebUser user = User.Current();
            try
            {
                string subject = (context.Request["tsubject"] ?? "").Trim();
                if (subject == "")
                    throw new CustomException(Tr.Do("Please fill in a subject"));

                DataRow setup = ((DataTable)context.Application["hdsetup"]).Rows[0];
                int type, priority, source, agent, fromuser;
                if (!int.TryParse(context.Request["ttype"], out type)) type = (int)setup["defaulttickettype"];
                if (!int.TryParse(context.Request["tpriority"], out priority) || (!user.IsAgent() && !TicketTypeController.GetCachedTicketType(type).Initialpriority)) priority = (int)setup["defaultpriority"];
                if (!int.TryParse(context.Request["sourceselect"], out source)) source = 1;
                int.TryParse(context.Request["agentassign"], out agent);
                if (!user.IsAgent() || !(user.IsInRole(Permission.AssignOtherAgents) || (agent == user.AgentID && user.IsInRole(Permission.AssignToSelf))))
                    agent = 0;
                // Users pick another user only when the helpdesk allows it.
                if (!int.TryParse(context.Request["clientconcerning"], out fromuser) || (!user.IsAgent() && !(bool)setup["allowselectotheruser"]))
                    fromuser = user.UserID;

                State state = StateController.GetCachedStates().Values.FirstOrDefault(s => s.IsDefault) ?? StateController.GetCachedStates().Values.First(s => s.StateID != 1);
                object team = Database.ExecuteScalar("SELECT TOP 1 teamid FROM htbltickettypeteams WHERE tickettypeid = @p1", Database.NewDBParameter("@p1", type)) ?? DBNull.Value;

                int ticketid, noteid, histid;
                Database.ExecuteInsert(@"INSERT INTO htblticket (subject, [date], updated, fromuserid, agentid, tickettypeid, priority, ticketstateid, sourceid, spam, flagged, flaggeddate, ispersonal, agentinitiated, resolvecalc, websitechange, userid_lastnote)
                                        VALUES (@p1, GETDATE(), GETDATE(), @p2, @p3, @p4, @p5, @p6, @p7, 0, 0, '1900-01-01 00:00:00.000', @p8, @p9, 0, 1, @p2)", out ticketid,
                    Database.NewDBParameter("@p1", subject), Database.NewDBParameter("@p2", fromuser), Database.NewDBParameter("@p3", agent > 0 ? (object)agent : DBNull.Value),
                    Database.NewDBParameter("@p4", type), Database.NewDBParameter("@p5", priority), Database.NewDBParameter("@p6", state.StateID), Database.NewDBParameter("@p7", source),
                    Database.NewDBParameter("@p8", user.IsInRole(Permission.SetPersonal) && context.Request["setpersonal"] == "on"),
                    Database.NewDBParameter("@p9", user.IsAgent() && context.Request["agentinit"] == "on"));
                Database.ExecuteNonQuery("INSERT INTO htblticketteam (teamid, ticketid) VALUES (@p1, @p2)", Database.NewDBParameter("@p1", team), Database.NewDBParameter("@p2", ticketid));
                Database.ExecuteInsert("INSERT INTO htblnotes (ticketid, userid, [date], note, notetype, timeworked) VALUES (@p1, @p2, GETDATE(), @p3, 3, 0)", out noteid,
                    Database.NewDBParameter("@p1", ticketid), Database.NewDBParameter("@p2", user.UserID), Database.NewDBParameter("@p3", Vereyon.Web.HtmlSanitizer.SanitizeHtml(context.Request["tdescription"] ?? "")));

                // History type 13 is the making of the ticket, 31 with its agent; the search index reads the ticket from it.
                string history = "INSERT htblhistory (userid, ticketid, typeid, ticketstateid, tickettypeid, priority, teamid, agentid, userid2, agentid2, noteid, [type], status) VALUES (@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12,1)";
                Func<int, object, object, object, IDbDataParameter[]> historyValues = (typeid, agent2, note, kind) => new IDbDataParameter[] {
                    Database.NewDBParameter("@p1", user.UserID), Database.NewDBParameter("@p2", ticketid), Database.NewDBParameter("@p3", typeid), Database.NewDBParameter("@p4", state.StateID),
                    Database.NewDBParameter("@p5", type), Database.NewDBParameter("@p6", priority), Database.NewDBParameter("@p7", team), Database.NewDBParameter("@p8", agent > 0 ? (object)agent : DBNull.Value),
                    Database.NewDBParameter("@p9", fromuser), Database.NewDBParameter("@p10", agent2), Database.NewDBParameter("@p11", note), Database.NewDBParameter("@p12", kind) };
                Database.ExecuteInsert(history, out histid, historyValues(agent > 0 ? 31 : 13, agent > 0 ? (object)agent : DBNull.Value, noteid, DBNull.Value));

                if (user.IsAgent() && user.IsInRole(Permission.AlterSubscribers))
                    foreach (string subscriber in (context.Request["subscribers"] ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        string[] parts = subscriber.Split('|');
                        int subscriberid;
                        if (!int.TryParse(parts[0], out subscriberid) || subscriberid == agent)
                            continue;
                        string kind = parts.Length > 1 && parts[1] != "0" ? parts[1] : "1";
                        Database.ExecuteNonQuery("INSERT htblticketsubscribers (ticketid, agentid, [type]) VALUES (@p1, @p2, @p3)", Database.NewDBParameter("@p1", ticketid), Database.NewDBParameter("@p2", subscriberid), Database.NewDBParameter("@p3", kind));
                        Database.ExecuteInsert(history, out histid, historyValues(32, subscriberid, DBNull.Value, kind));
                    }
                foreach (string ccuser in (context.Request["ccusers"] ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                    Database.ExecuteNonQuery("INSERT INTO htblticketuserrelation (ticketid, userid) VALUES (@p1, @p2)", Database.NewDBParameter("@p1", ticketid), Database.NewDBParameter("@p2", int.Parse(ccuser)));
                foreach (string asset in (context.Request["assets"] ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                    Database.ExecuteNonQuery("INSERT INTO htblticketasset (ticketid, assetid) VALUES (@p1, @p2)", Database.NewDBParameter("@p1", ticketid), Database.NewDBParameter("@p2", int.Parse(asset)));

                TicketType ticketType = TicketTypeController.GetCachedTicketType(type);
                foreach (string cfid in (context.Request["customfields"] ?? "").Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    HDCustomField field;
                    if (ticketType == null || ticketType.CustomFields == null || !ticketType.CustomFields.TryGetValue(int.Parse(cfid), out field) || (field.AgentsOnly && !user.IsAgent()))
                        continue;
                    string data = context.Request["c_" + cfid] ?? "";
                    if (field.Type == CustomFieldType.Date)
                        data = TryParseDateString(data, user.DateFormat).ToString();
                    else if (field.Type == CustomFieldType.DateTime)
                        data = TryParseDateString(data, user.DateFormat + " HH:mm").ToString();
                    Database.ExecuteNonQuery("INSERT INTO htblticketcustomfield (fieldid, ticketid, data, tickettypefieldid) VALUES (@p1, @p2, @p3, @p4)",
                        Database.NewDBParameter("@p1", field.HDCustomFieldID), Database.NewDBParameter("@p2", ticketid), Database.NewDBParameter("@p3", data), Database.NewDBParameter("@p4", field.TypeCustomFieldID));
                }

                Database.ExecuteNonQuery("UPDATE htblticket SET histid = @p1 WHERE ticketid = @p2", Database.NewDBParameter("@p1", histid), Database.NewDBParameter("@p2", ticketid));
                CacheController.UpdateCacheItem(CacheItem.Client, fromuser);
                retObject.Emsg = ticketid.ToString();
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(CustomException))
                    ErrorLogging.LogToFile(ex, "");
                else
                    retObject.ErrorType = "known";
                retObject.Error = true;
                retObject.Emsg = ex.Message;
            }
            page.Response.Write(retObject.GetJson());
        }

        #endregion
    }
}
