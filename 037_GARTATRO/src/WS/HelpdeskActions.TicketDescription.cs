/*
 * Serves helpdesk web requests and page rendering with static helpers: dismissing an event
 * reminder, building an SQL fragment that limits tickets to what the current agent may see,
 * writing the assigned agent as JSON, producing a short plain-text ticket description, rendering
 * custom field values as nested HTML table rows, and building SLA timing HTML. The request-driven
 * methods read parameters from HttpContext.Current.Request and write a JsReturnObject as JSON to
 * the current Page's Response. The description and SLA helpers share per-ticket caches stored in
 * HttpContext.Application ("ticketdescriptions" and "ticketSLAfinals"), each used under a lock
 * object kept in Application next to it. Custom field rendering reads cloned ticket type and
 * custom field caches under their CacheController lock objects and calls itself for linked
 * subfields.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;

using GARTATRO.WS.Exclude;
using GARTATRO.Controllers;
using GARTATRO.Models;
using GARTATRO.Enums;
using System.Text.RegularExpressions;

namespace GARTATRO.WS
{
    public partial class HelpdeskActions
    {
		#region Start Page

        /// <summary>
        /// Dismisses an event reminder for the current agent. With isService true, id is the event
        /// ID and nothing is written to the response. Otherwise the ID comes from the "eid" request
        /// value and the outcome is written as JSON. Failures are logged and reported through Error
        /// and Emsg.
        /// </summary>
        internal static void DismissReminderFromRequest(bool isService, int id)
        {
            // The handler is cast to Page before the try block, so only failures after this point
            // become the JSON error.
            var page = (Page)HttpContext.Current.Handler;
            var context = HttpContext.Current;
            var returnObj = new JsReturnObject();

            try
            {
                // int.Parse throws when "eid" is missing or not numeric; the catch below turns
                // that into an error response.
                int eventID = isService ? id : int.Parse(context.Request["eid"]);

                EventReminderController.DismissReminder(eventID, User.Current().AgentID);

                var AuthenticatedUser = User.Current();
            }
            catch (Exception er)
            {
                ErrorLogging.LogToFile(er);

                returnObj.Error = true;
                returnObj.Emsg = er.Message;
            }

            // Service callers get no response body, so for them an error is only visible in the
            // log.
            if (!isService)
            {
                page.Response.Write(returnObj.GetJson());
            }
        }

		#endregion

        #region Search

        /// <summary>
        /// Get the query filtering on team rights
        /// This is specific for the helpdesk and thus uses the HTBLTICKETTEAM and HTBLTICKET.TICKETTYPEID
        /// </summary>
        public static object[] GetTeamLimitation(ref int teller, WebUser user = null, string sessionID = null)
        {
            // Get the agent for all teams he's assigned to. If none are fetched it means that he has no rights.
            int currentAgentid;
            // A passed-in user takes precedence; otherwise the current user supplies both the
            // agent ID and the user used for cache lookups below.
            if (user != null)
            {
                currentAgentid = user.AgentID;
            }
            else
            {
                currentAgentid = User.Current().AgentID;
                user = User.Current();
            }

            // The fragment starts with AND so it can be appended to an existing WHERE clause. It
            // opens a parenthesis that the final clause closes, and tickets with no team or an
            // empty team are always included.
            string eTeamRights = " AND (htblticketteam.teamid IS NULL OR htblticketteam.teamid = ''";

            // Check on tickettype, use a smart way of making sure there are never any duplicates
            var params2 = new List<IDbDataParameter>();
            // A missing cached agent or a null team map falls back to an empty dictionary, so the
            // loop is skipped and only the -1, subscriber, owner and user-relation clauses apply.
            var myTeams = AgentController.GetCachedAgent(currentAgentid);
            var teams = myTeams == null || myTeams.Teams == null ? new Dictionary<int, Team>() : myTeams.Teams;

            var ttIDs = new List<string>();
            try
            {
                foreach (var myTeam in teams.Values)
                {
                    // The team ID is written straight into the SQL text, while the ticket type IDs
                    // below are passed as numbered parameters.
                    eTeamRights += " OR htblticketteam.teamid = " + myTeam.TeamID;

                    // Each team's ticket types come from the cache as a comma-separated string.
                    // RemoveEmptyEntries drops blanks, so "4,,7," yields 4 and 7.
                    var ttids = CacheController.GetItemFromCache(CacheItem.Team, TranslationAttribute.TicketTypes, myTeam.TeamID.ToString(), user);
                    var ttidSpl = ttids.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (var ttid in ttidSpl)
                    {
                        // ttIDs spans all teams, so a ticket type shared by two teams is added
                        // once. With teller at 3, team A "1,2" and team B "2,3" produce @p3, @p4
                        // and @p5, and the caller gets teller back as 6.
                        if (!ttIDs.Contains(ttid))
                        {
                            // The ref counter keeps these names from clashing with parameters the
                            // caller has already numbered or adds later.
                            eTeamRights += " OR htblticket.tickettypeid = @p" + teller;
                            params2.Add(Database.NewDBParameter("@p" + teller, ttid));
                            teller++;

                            ttIDs.Add(ttid);
                        }
                    }
                }

                //Clients cannot belong to a team so they have to be excluded.
                if (teams.Count == 0)
                {
                    eTeamRights += " OR htblticketteam.teamid = -1";
                }
            }
            catch (Exception err)
            {
                // Errors are logged and swallowed. The clauses built so far are kept, and the
                // closing clauses below are still appended, so the parentheses stay balanced.
                ErrorLogging.LogToFile(err);
            }

            // Take also the is subscriber into account
            eTeamRights += " OR htblticket.ticketid IN (SELECT ticketid FROM htblticketsubscribers WHERE agentid = @agentid AND ticketid IS NOT NULL)";
            // @agentid and @userid are not added to params2, so the caller must supply both
            // parameters when running the query.
            eTeamRights += " OR htblticket.agentid = @agentid OR htblticket.fromuserid = @userid";
            eTeamRights += " OR htblticket.ticketid IN (SELECT ticketid FROM htblticketuserrelation WHERE userid = @userid AND ticketid IS NOT NULL))";

            // The result is a two-element array: the SQL fragment string first, then the
            // List<IDbDataParameter> for the @p parameters.
            return new object[] { eTeamRights, params2 };
        }

        #endregion

        #region Ticket details
        /// <summary>
        /// Returns the name of the agent assigned
        /// </summary>
        private static void WriteTicketAgentInfo()
        {
            // Reads the ticket ID from the "id" request value and writes the assigned agent's user
            // details as JSON to the response.
            var page = (Page)HttpContext.Current.Handler;
            var context = HttpContext.Current;
            var returnObj = new JsReturnObject();

            try
            {
                // A missing or non-numeric id throws here and is returned as a JSON error.
                int ticketid = int.Parse(context.Request["id"]);

                // Inner joins mean a ticket with no agent, or an agent with no user row, returns
                // no rows.
                const string sql = @"SELECT htblticket.agentid, htblusers.name, htblusers.userdomain, htblusers.username FROM htblticket INNER JOIN 
                                                    htblagents ON htblagents.agentid = htblticket.agentid INNER JOIN
                                                    htblusers ON htblusers.userid = htblagents.userid WHERE htblticket.ticketid = @p1";

                DataTable data = Database.ExecuteDataset(sql, true, Database.NewDBParameter("@p1", ticketid));

                // With no row, AddedRows stays empty and Error stays false, so the client gets an
                // empty success result.
                if (data.Rows.Count > 0)
                {
                    // Only the first row is used, and the order is name, user domain, then user
                    // name.
                    returnObj.AddedRows.Add(new string[] { data.Rows[0]["name"].ToString(), data.Rows[0]["userdomain"].ToString(), data.Rows[0]["username"].ToString() });
                }
            }
            catch (Exception err)
            {
                ErrorLogging.LogToFile(err);

                returnObj.Error = true;
                returnObj.Emsg = err.Message;
            }

            // The response is written whether or not an error occurred.
            page.Response.Write(returnObj.GetJson());


        }

		#endregion 

        #region extra stuff

        /// <summary>
        /// Returns a ticket's description as plain text, taken from its note of notetype 3, with
        /// tags stripped and whitespace collapsed. The text is cached per ticket, cut to 250
        /// characters, in the Application dictionary. With update true the cached value is not
        /// read; the note is queried again and the entry is replaced.
        /// </summary>
        internal static string GetTicketDescription(int ticketID, bool update)
        {
            var context = HttpContext.Current;

            string retStr;

            Dictionary<int, string> dict = new Dictionary<int, string>();

            string cached = null;

            // The lock guards both the read of the shared dictionary reference and the cache
            // lookup, since other requests may be writing to it.
            lock (context.Application["lock_ticketdescriptions"])
            {
                dict = (Dictionary<int, string>)context.Application["ticketdescriptions"];
                if (!update)
                {
                    dict.TryGetValue(ticketID, out cached);
                }
            }

            // A cached empty string is not null, so a ticket with no description is served from
            // the cache as "" without another query.
            if (cached != null)
            {
                // Cached values are trimmed on read, so a 250-character cut that ends in a space
                // comes back without that space on later hits.
                retStr = cached.Trim();
            }
            else
            {
                const string sql = @"SELECT note FROM htblnotes WHERE ticketid = @p1 AND notetype = 3";
                // If several notes match, only the first row returned is used. If none match, the
                // result is "".
                DataTable data = Database.ExecuteDataset(sql, true, Database.NewDBParameter("@p1", ticketID));

                retStr = data.Rows.Count > 0 ? data.Rows[0][0].ToString() : "";

                // Anything from < to > is removed, then the text is trimmed and each run of two or
                // more whitespace characters becomes one space. For example,
                // "<p>Hello</p>\n\n<b>world</b>" becomes "Hello world", while a single newline
                // between words is kept.
                retStr = System.Text.RegularExpressions.Regex.Replace(System.Text.RegularExpressions.Regex.Replace(retStr, "<[^>]+>", "").Trim(), @"\s{2,}", " ");

                // Remove and Add run under the same lock, so two requests refreshing one ticket
                // cannot both Add and hit a duplicate key.
                lock (context.Application["lock_ticketdescriptions"])
                {
                    try
                    {
                        ((Dictionary<int, string>)context.Application["ticketdescriptions"]).Remove(ticketID);
                    }
                    catch { }

                    ((Dictionary<int, string>)context.Application["ticketdescriptions"]).Add(ticketID, retStr.Length > 250 ? retStr.Substring(0, 250) : retStr);

                    // The value is read back from the dictionary, so the caller gets the stored,
                    // truncated text: a 300-character description returns its first 250
                    // characters.
                    retStr = ((Dictionary<int, string>)context.Application["ticketdescriptions"])[ticketID];
                }

            }

            return retStr;
        }

        #endregion

        /// <summary>
        /// Builds HTML for one custom field row and, below it, the rows of any linked subfields
        /// tied to the selected value or values. It calls itself with nextLeft + 1 to indent each
        /// level. fieldLoopNo is shared by ref and counts every row rendered across the recursion.
        /// An empty string is returned when the field's definition cannot be found or it has no
        /// value.
        /// </summary>
        private static string RenderCustomFieldRow(HDCustomField customField, int nextLeft, int ttID,
            bool displayConditional, ref int fieldLoopNo, int ticketid,
            Dictionary<int, HDCustomField> childLinks, Dictionary<int, HDCustomField> downLinks, bool showOldLinkData = true)
        {
            var sb = new StringBuilder();
            Dictionary<int, HDCustomField> linkedFields = null;

            // A downLinks set passed in, which the recursive calls do, takes precedence over the
            // ticket type's fields. If neither exists for ttID, nothing is rendered.
            lock (CacheController.GetFromCache(CacheItem.TicketTypes_lock))
            {
                var ticketTypes = TicketTypeController.GetClonedCachedTicketTypes();
                if (downLinks != null)
                {
                    linkedFields = downLinks;
                }
                else if (ticketTypes.ContainsKey(ttID))
                {
                    linkedFields = ticketTypes[ttID].CustomFields;
                }
            }

            if (linkedFields != null)
            {
                int fieldid = customField.HDCustomFieldID;
                // hasData means the field belongs to the linked set, and its definition then comes
                // from that set. Otherwise the definition comes from the global custom field
                // cache.
                var hasData = linkedFields.ContainsKey(customField.HDCustomFieldID);
                HDCustomField fieldDict = null;
                lock (CacheController.GetFromCache(CacheItem.HDCustomfields_lock))
                {
                    var customfields = HDCustomFieldController.GetClonedCachedCustomFields();
                    if (hasData)
                    {
                        fieldDict = linkedFields[customField.HDCustomFieldID];
                    }
                    else if (customfields.ContainsKey(fieldid))
                    {
                        fieldDict = customfields[fieldid];
                    }
                }


                // With displayConditional false the row is always considered. With it true, a
                // field that is part of the linked set is skipped.
                if (displayConditional == false || !hasData)
                {
                    if (fieldDict != null)
                    {
                        var typeid = customField.TypeCustomFieldID;
                        var fieldtype = customField.Type;
                        string value;

                        //First try to get the value from the given field, else try to go to the database
                        if (!(string.IsNullOrEmpty(customField.Data)))
                        {
                            value = customField.Data;
                        }
                        else
                        {
                            // The fallback looks up a non-empty stored value for the same field on
                            // this ticket under a different ticket type field mapping, or with
                            // none. Only the first row is used.
                            const string query = "SELECT * FROM htblticketcustomfield WHERE fieldid = @fieldid AND data <> '' AND (tickettypefieldid <> @tickettypefieldid  OR tickettypefieldid IS NULL) AND ticketid=@ticketid";
                            DataTable dr = Database.ExecuteDataset(query, true, Database.NewDBParameter("@fieldid", fieldid),
                                                                          Database.NewDBParameter("@tickettypefieldid", typeid),
                                                                          Database.NewDBParameter("@ticketid", ticketid));
                            if (dr.Rows.Count > 0)
                            {
                                value = (string)dr.Rows[0]["data"];
                            }
                            else
                            {
                                value = "";
                            }
                        }
                        
                        // An empty value renders nothing at all, not even the label, and does not
                        // advance fieldLoopNo.
                        if (value != "")
                        {
                            //Find the color + text of the current value
                            CustomFieldValue valueItem = null;
                            // The loop does not stop at the first match, so if two values share a
                            // name, the last one supplies the colours and links.
                            foreach (var val in fieldDict.Values.Values)
                            {
                                if (val.Name == value)
                                {
                                    valueItem = val;
                                }
                            }

                        // This counter is passed by ref through every recursive call, so it ends
                        // up as the total number of rows rendered for the whole tree.
                        fieldLoopNo++;
                            sb.AppendLine("<tr>");
                            // A nextLeft of -1 omits the arrow icon. Any other value indents it by
                            // nextLeft * 10 pixels, so level 2 gets a 20px margin.
                            sb.AppendLine("<td style='vertical-align: top;'>" +
                                   (nextLeft == - 1 ? "" : "<img style='margin-left: " + (nextLeft * 10) +
                                                           "px; margin-right: 5px;' alt='' src='" + General.PathPrefix() +
                                                           "images/ar3.gif' valign='absbottom' width='16' height='16'>") +
                                   "<strong>" + HttpUtility.HtmlEncode(customField.GetNameTranslation()) + ":</strong>&nbsp;</td>");

                            sb.AppendLine("<td style='vertical-align: top;'>");
                            if (valueItem != null)
                            {
                                // The colour swatch appears only when Color1 is non-empty and
                                // neither colour is white.
                                if (valueItem.Color1 != "" && valueItem.Color1 != "#ffffff" && valueItem.Color2 != "#ffffff")
                                {
                                    sb.AppendLine("<div class='customfielddivcolor' style='background-color: " + valueItem.Color1 + "'><div style='background-color: " + valueItem.Color2 + "'></div></div>");
                                }
                            }

                            switch (fieldtype)
                            {
                                case CustomFieldType.Date:
                                    sb.AppendLine("<span class='displayspan'>");
                                    try
                                    {
                                        // If FormatDateTime throws, the exception is swallowed and
                                        // an empty span is written.
                                        sb.AppendLine(HttpUtility.HtmlEncode(FormatDateTime(value)));
                                    }
                                    catch { }
                                    sb.AppendLine("</span>");
                                    break;
                                case CustomFieldType.DateTime:
                                    sb.AppendLine("<span class='displayspan'>");
                                    try
                                    {
                                        DateTime dt;
                                        if (DateTime.TryParse(value, out dt))
                                        {
                                            // The format string is the user's date format plus "
                                            // HH:mm". A value that cannot be parsed prints nothing
                                            // inside the span.
                                            sb.AppendLine(String.Format("{0:" + User.Current().DateFormat + " HH:mm}", dt));
                                        }
                                    }
                                    catch { }
                                    sb.AppendLine("</span>");
                                    break;
                                case CustomFieldType.Checkbox:
                                    // Only "1" counts as checked. Any other stored text shows the
                                    // translated "No".
                                    sb.AppendLine("<span class='displayspan'> " + (value == "1" ? Tr.Do("Yes") : Tr.Do("No")) + "</span>");
                                    break;
                                case CustomFieldType.Hyperlink:
                                    // Only values that IsNavigableLink accepts become anchors. The
                                    // rest are shown as encoded plain text.
                                    if (IsNavigableLink(value))
                                    {
                                        sb.AppendLine("<span class='displayspan'><a href='" +
                                                      HttpUtility.HtmlAttributeEncode(value) + "'>" +
                                                      HttpUtility.HtmlEncode(value) + "</a></span>");
                                    }
                                    else
                                    {
                                        sb.AppendLine("<span class='displayspan'>" + HttpUtility.HtmlEncode(value) + "</span>");
                                    }
                                    break;
                                case CustomFieldType.Currency:
                                    sb.AppendLine("<span class='displayspan'>" + HttpUtility.HtmlEncode(value) + "</span>");
                                    // The currency symbol comes from the current thread culture
                                    // and is written after the amount, not taken from the stored
                                    // value.
                                    sb.AppendLine("<span class='displayspan'>" + HttpContext.Current.Server.HtmlEncode(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol) + "</span>");
                                    break;
                                case CustomFieldType.MultiSelect:
                                    var sblist = new StringBuilder();
                                    // The stored value is comma-separated. "Red,Blue" becomes two
                                    // list items, and an empty segment produces an empty item.
                                    var items = value.Split(',').ToList();

                                    sblist.Append("<ul style='margin:0;padding:0;list-style:none'>");
                                    foreach (var item in items)
                                    {
                                        sblist.Append("<li>" + HttpUtility.HtmlEncode(item) + "</li>");
                                    }
                                    sblist.Append("</ul>");
                                    sb.AppendLine("<span class='displayspan'>" + sblist + "</span>");
                                    break;
                                default:
                                    sb.AppendLine("<span class='displayspan'>" + HttpUtility.HtmlEncode(value) + "</span>");
                                    break;
                            }

                            sb.AppendLine("</td>");
                            sb.AppendLine("<td valign='top'>");
                            if (showOldLinkData && customField.LabelText != "")
                            {
                                // The label goes into the rel attribute after a '1' prefix. It is
                                // encoded twice, so the attribute value still holds HTML-encoded
                                // text after the browser decodes it once.
                                sb.AppendLine("<img align='absbottom' class='infoImageBalloon' style='cursor: help; margin-left: 5px;vertical-align: middle;width: 14px;height: 14px;' src='" +  General.PathPrefix() + "images\\unknown16.png' width='12' height='12' rel='1" +HttpUtility.HtmlEncode( HttpUtility.HtmlEncode(customField.GetLabelTextTranslation())) + "'/>");
                            }
                            sb.AppendLine("</td>");
                            sb.AppendLine("</tr>");

                            //If these fields have their own subfields, continue with til and increment the nextleft!
                            if (value != "")
                            {
                                var linkColumnValues = fieldDict?.Values;

                                if (linkColumnValues != null && linkColumnValues.Count > 0)
                                {
                                    Dictionary<int, HDCustomField> linkSubfieldValues;
                                    try
                                    {
                                        // This finds the entry whose value is the exact valueItem
                                        // object. If there is no match, the default pair has a
                                        // null Value and reading LinkedFields throws; the catch
                                        // turns that into an empty set.
                                        linkSubfieldValues = linkColumnValues.AsEnumerable().SingleOrDefault(pair => pair.Value == valueItem).Value.LinkedFields ??
                                            new Dictionary<int, HDCustomField>();
                                    }
                                    catch
                                    {
                                        linkSubfieldValues = new Dictionary<int, HDCustomField>();
                                    }

                                    // This set is shared by the first pass and by the multi-select
                                    // or single-value pass below. Both can reach the same linked
                                    // fields, and the set lets each subfield ID render only once.
                                    var renderedSubfields = new HashSet<int>();
                                    foreach (var subfield in linkSubfieldValues.Values)
                                    {
                                        // The subfield is cloned so that setting Data does not
                                        // change the shared definition held in the linked field
                                        // set.
                                        var children = subfield.Clone();
                                        // A subfield is rendered only when childLinks holds an
                                        // entry for its ID; that entry supplies the data shown.
                                        if (childLinks.ContainsKey(subfield.HDCustomFieldID) && renderedSubfields.Add(subfield.HDCustomFieldID))
                                        {
                                            children.Data = childLinks[subfield.HDCustomFieldID].Data;

                                            // The linked set is passed as downLinks, so the child
                                            // looks up its definition there rather than in the
                                            // ticket type.
                                            sb.AppendLine(RenderCustomFieldRow(children, nextLeft + 1, ttID, displayConditional,
                                                              ref fieldLoopNo, ticketid, childLinks, linkSubfieldValues, showOldLinkData));
                                        }
                                    }

                                    // For a multi-select, each selected name is looked up
                                    // separately, so the linked subfields of every chosen option
                                    // are rendered.
                                    if (customField.Type == CustomFieldType.MultiSelect)
                                    {
                                        //Split the multi selects
                                        var items = value.Split(',').ToList();
                                        foreach (var item in items)
                                        {
                                            var selectedItem =
                                                linkColumnValues.AsEnumerable().SingleOrDefault(
                                                    pair => pair.Value.Name == item);
                                            // A name with no matching option gives a default pair
                                            // whose Value is null, and that name is skipped.
                                            if (selectedItem.Value != null)
                                            {
                                                linkSubfieldValues = selectedItem.Value.LinkedFields ?? new Dictionary<int, HDCustomField>();
                                                foreach (var subfield in linkSubfieldValues.Values)
                                                {
                                                    var children = subfield.Clone();
                                                    if (childLinks.ContainsKey(subfield.HDCustomFieldID) && renderedSubfields.Add(subfield.HDCustomFieldID))
                                                    {
                                                        children.Data = childLinks[subfield.HDCustomFieldID].Data;

                                                        sb.AppendLine(RenderCustomFieldRow(children, nextLeft + 1, ttID, displayConditional,
                                                                          ref fieldLoopNo, ticketid, childLinks,
                                                                          linkSubfieldValues, showOldLinkData));
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {

                                        // For single values, the first option whose name equals
                                        // the value supplies the linked subfields.
                                        var selectedItem =
                                            linkColumnValues.AsEnumerable().FirstOrDefault(pair => pair.Value.Name == value);
                                        if (selectedItem.Value != null)
                                        {
                                            linkSubfieldValues = selectedItem.Value.LinkedFields ??
                                                                 new Dictionary<int, HDCustomField>();

                                            foreach (var subfield in linkSubfieldValues.Values)
                                            {
                                                var children = subfield.Clone();
                                                if (childLinks.ContainsKey(subfield.HDCustomFieldID) && renderedSubfields.Add(subfield.HDCustomFieldID))
                                                {
                                                    children.Data = childLinks[subfield.HDCustomFieldID].Data;

                                                    // This call leaves out showOldLinkData, so nested
                                                    // rows here use its default of true.
                                                    sb.AppendLine(RenderCustomFieldRow(children, nextLeft + 1, ttID, displayConditional,
                                                                      ref fieldLoopNo, ticketid, childLinks,
                                                                      linkSubfieldValues));
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return sb.ToString();
        }

        private static bool IsNavigableLink(string url)
        {
            var compact = Regex.Replace(url ?? "", @"[\s\x00-\x1f]", "");
            var scheme = Regex.Match(compact, @"^([a-zA-Z][a-zA-Z0-9+.\-]*):");
            if (!scheme.Success)
            {
                // No scheme, as in "/help/page" or "example.com", is treated as navigable.
                return true;
            }

            var name = scheme.Groups[1].Value.ToLowerInvariant();
            return name == "http" || name == "https" || name == "ftp" || name == "mailto";
        }

        /// <summary>
        /// Builds HTML with two SLA entries for a ticket: time left or overdue for the initial
        /// response, and for resolution. Each entry shows "?" when its query finds nothing. The
        /// result is cached per ticket together with the passed date, and only a call with the same
        /// date reuses it.
        /// </summary>
        internal static string GetSlaStatusHtml(int ticketID, DateTime date)
        {
            var context = HttpContext.Current;
            var retStr = "";

            Dictionary<int, string[]> dict = new Dictionary<int, string[]>();

            lock (context.Application["lock_ticketSLAfinals"])
            {
                // Only the dictionary reference is read under the lock; the lookups below run
                // after it is released.
                dict = (Dictionary<int, string[]>)context.Application["ticketSLAfinals"];
            }

            // Element 0 of a cache entry holds the date as an invariant-culture string, and
            // element 1 holds the HTML. A different date for the same ticket forces a rebuild.
            if (dict.ContainsKey(ticketID) && dict[ticketID][0] == date.ToString(System.Globalization.CultureInfo.InvariantCulture)) //Cache hit
            {
                retStr = dict[ticketID][1];
            }
            else
            {
                //Get the history point where the userid is an agentid
                //Get the older one
                const string sql1 = @"SELECT TOP 1 htblhistory.date, htblticket.slainitial, htblticket.slaresolved, htblticket.resolvecalc
                        FROM htblticket INNER JOIN htblhistory ON htblticket.ticketid = htblhistory.ticketid INNER JOIN
                        htblnotes ON htblticket.ticketid = htblnotes.ticketid AND htblhistory.noteid = htblnotes.noteid AND htblticket.fromuserid <> htblnotes.userid
                        WHERE (htblhistory.ticketstateid <> 1) AND (htblhistory.typeid = 11 OR htblhistory.typeid = 30) AND (htblhistory.ticketid = @p1) AND
                        (htblnotes.notetype = 1) AND (htblnotes.userid IN (SELECT userid FROM htblagents)) ORDER BY htblhistory.date";

                // Finds the earliest history entry meeting the state and type filters whose note
                // is of notetype 1. That note must be written by a user listed in htblagents who
                // is not the ticket's from-user.
                var resultIN = Database.ExecuteDataset(sql1, Database.NewDBParameter("@p1", ticketID));

                //Get the resends as well
                const string sql2 = @"SELECT TOP 1 htblhistory.date, htblticket.slainitial, htblticket.slaresolved, CASE WHEN htblticket.resolvecalc = 1 THEN 1 ELSE 0 END AS reso 
                        FROM htblticket INNER JOIN htblhistory ON htblticket.ticketid = htblhistory.ticketid
                        WHERE (htblhistory.ticketstateid = 1) AND (htblhistory.typeid = 1 OR htblhistory.typeid = 30) AND 
                        htblhistory.ticketid = @p1 ORDER BY htblhistory.date DESC";

                // Finds the latest history entry with ticketstateid 1 and typeid 1 or 30. reso
                // turns resolvecalc into 1 or 0.
                var resultOUT = Database.ExecuteDataset(sql2, Database.NewDBParameter("@p1", ticketID));
                // When neither query returns rows, retStr stays "" and that empty result is cached
                // below.
                if (resultIN.Rows.Count > 0 || resultOUT.Rows.Count > 0)
                {
                    try
                    {
                        retStr = "<dl><dd title=\"" + Tr.Do("Initial response") + "\"><img align=\"absbottom\" alt=\"\" src=\"" + General.PathPrefix() + "images/clock-select.png\"/>&nbsp;";

                        if (resultIN.Rows.Count > 0)
                        {
                            // The gap is the initial SLA deadline minus the time of that entry. A
                            // negative gap means the deadline was missed, shown in red with a "- "
                            // prefix.
                            var firstX = (DateTime)resultIN.Rows[0]["slainitial"] - (DateTime)resultIN.Rows[0]["date"];
                            retStr += "<span style=\"color: #" + ((firstX < new TimeSpan(0)) ? "ff0000" : "55aa55") + "\">" + ((firstX < new TimeSpan(0)) ? "- " : " ");
                            // Whole days, then the hours and minutes left over. A gap of 1 day, 3
                            // hours and 5 minutes gives TotalHours 27.08, so ho = 27 - 24 = 3, and
                            // TotalMinutes 1625, so m = 1625 - 180 - 1440 = 5. Zero parts are left
                            // out, so a gap under one minute shows an empty span.
                            var d = (int)Math.Floor(firstX.Duration().TotalDays);
                            var ho = (int)Math.Floor(firstX.Duration().TotalHours) - (d * 24);
                            var m = (int)Math.Floor(firstX.Duration().TotalMinutes) - (ho * 60) - (d * 24 * 60);

                            retStr += (d > 0 ? d + "d " : "") + (ho > 0 ? ho + "h " : "") + (m > 0 ? m + "m " : "") + "</span>";
                        }
                        else
                        {
                            // No matching first-response entry is shown as "?".
                            retStr = retStr + "?";
                        }

                        retStr = retStr + "</dd><dd title=\"" + Tr.Do("Resolved") + "\"><img align=\"absbottom\" alt=\"\" src=\"" + General.PathPrefix() + "images/clock-select-remain.png\"/>&nbsp;";

                        if (resultOUT.Rows.Count > 0)
                        {
                            // When reso is 1, slaresolved is itself the deadline. Otherwise
                            // slaresolved is read as a duration measured from the base date in the
                            // code and added to slainitial. A value one day and four hours past
                            // that base adds 28 hours.
                            var ot = resultOUT.Rows[0]["reso"].ToString() == "1" ? (DateTime)resultOUT.Rows[0]["slaresolved"] : ((DateTime)resultOUT.Rows[0]["slainitial"]).Add((((DateTime)resultOUT.Rows[0]["slaresolved"]) - new DateTime(1900, 1, 1, 0, 0, 0)));
                            // This is the resolution deadline minus the latest matching entry. A
                            // deadline 2 hours 30 minutes before that entry shows as red "- 2h 30m
                            // ".
                            var secondX = ot - (DateTime)resultOUT.Rows[0]["date"];
                            retStr += "<span style=\"color: #" + ((secondX < new TimeSpan(0)) ? "ff0000" : "55aa55") + "\">" + ((secondX < new TimeSpan(0)) ? "- " : " ");
                            var d = (int)Math.Floor(secondX.Duration().TotalDays);
                            var ho = (int)Math.Floor(secondX.Duration().TotalHours) - (d * 24);
                            var m = (int)Math.Floor(secondX.Duration().TotalMinutes) - (ho * 60) - (d * 24 * 60);

                            retStr += (d > 0 ? d + "d " : "") + (ho > 0 ? ho + "h " : "") + (m > 0 ? m + "m " : "") + "</span>";
                        }
                        else
                        {
                            retStr = retStr + "?";
                        }

                        retStr = retStr + "</dd></dl>";
                    }
                    catch
                    {
                        // Any failure while building the HTML, such as a null deadline column that
                        // cannot be cast to DateTime, leaves an empty result, which is still
                        // cached.
                        retStr = "";
                    }
                }

                // The entry is replaced under the lock and stamped with the current date, so later
                // calls with the same date skip both queries.
                lock (context.Application["lock_ticketSLAfinals"])
                {
                    if (((Dictionary<int, string[]>)context.Application["ticketSLAfinals"]).ContainsKey(ticketID))
                    {
                        ((Dictionary<int, string[]>)context.Application["ticketSLAfinals"]).Remove(ticketID);
                    }

                    ((Dictionary<int, string[]>)context.Application["ticketSLAfinals"]).Add(ticketID, new[] { date.ToString(System.Globalization.CultureInfo.InvariantCulture), retStr });
                }
            }

            return retStr;
        }
    }
}
