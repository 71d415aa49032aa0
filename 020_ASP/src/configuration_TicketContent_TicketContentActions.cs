/*
 * Serves the ticket content configuration requests. A GET always lists the icon files; with action
 * getCustomFields it also loads the custom field table, counting each field's ticket-type links,
 * and the page then renders its popup. A POST goes through Save, which picks one branch by
 * "action". Each branch writes its rows, reloads the cache items it touched through Refresh and
 * usually writes an audit entry: 2 for additions, 3 for deletions, 1 for alterations. The JSON
 * result is then written and the response ended. Save throws on a failed check, and Page_Load
 * turns the exception into an Error/Emsg reply; in-place edits from the settings page go through
 * EditValue, which can only update item types and fields listed in editable.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI.HtmlControls;
using GARTATRO;
using GARTATRO.Controllers;
using GARTATRO.Enums;
using GARTATRO.Exceptions;
using GARTATRO.WS.Exclude;
using Newtonsoft.Json.Linq;

/// <summary>
/// Code-behind of the ticket content popups (configuration/TicketContent/TicketContentActions.aspx).
/// A GET renders the popup of "action" (getCustomFields: the custom field table of the settings
/// page); a POST saves it, or one value edited on the settings page, and answers with JSON.
/// </summary>
public class configuration_TicketContent_TicketContentActions : NoViewStatePage
{
    /// <summary>
    /// ASP.NET binds the page's server forms to protected fields whose names match their ids; this
    /// code never reads these fields.
    /// </summary>
    protected HtmlForm frmchangetypes, addtickettype, Form1, Form2, Form3, typefieldform, frmchangetemplatetext;
    protected HtmlForm addtemplatefrm, addfieldtovaluefrm, addvaluefrm, deltickettypefrm, addtemplatecategoryfrm, addsourcefrm, delsourcefrm;

    /// <summary>
    /// Copied from the settings page; addtickettype stores Metrocolors2[0] as the colour when none
    /// is posted.
    /// </summary>
    public static string[] Metrocolors = configuration_TicketContent_Default.Metrocolors;
    public static string[] Metrocolors2 = configuration_TicketContent_Default.Metrocolors2;

    /// <summary>The icon files of ~/helpdesk/icons.</summary>
    protected List<string> icons;
    /// <summary>
    /// Filled only by a GET with action getCustomFields, with columns fieldid, name, labeltext and
    /// type plus an added linkcount column; null on every other request.
    /// </summary>
    protected DataTable DsCustomFields;
    /// <summary>
    /// Loaded on the same GET as DsCustomFields and null otherwise.
    /// </summary>
    protected DataTable CustomFieldTypes;

    /// <summary>
    /// The values the settings page edits in place: item type → table, id column, and the posted
    /// field names with their columns.
    /// </summary>
    private static readonly Dictionary<string, Tuple<string, string, Dictionary<string, string>>> editable = new Dictionary<string, Tuple<string, string, Dictionary<string, string>>>
    {
        { "tickettype", Edit("htbltickettypes", "tickettypeid", "typename", "icon", "color", "enabled", "initialdescription", "extraticketoptions", "addccusers", "initialpriority", "ignoredefaultstate", "timeworked", "defagent=agentid", "defteam=teamid", "defnotetype=notetype", "typereplacement=replacementid") },
        { "ticketstate", Edit("htblticketstates", "ticketstateid", "statename", "description", "sortorder", "statecolor=color", "statedefault=isdefault", "clientreplies", "statework=trackaswork", "statereplacement=replacementid") },
        { "priority", Edit("htblpriorities", "priority", "name", "sortorder", "prioritycolor=color") },
        { "source", Edit("htblsource", "sourceid", "name", "icon", "description") },
        { "templatecategory", Edit("htbltemplatecategories", "categoryid", "name") },
        { "customfield", Edit("htblcustomfields", "fieldid", "name", "labeltext", "type") },
        { "customfieldvalue", Edit("htblcustomfieldvalues", "fieldvalueid", "value", "color", "color2", "visible") },
        { "team", Edit("htblteams", "teamid", "teamname", "teamcolor=color") },
        { "setup", Edit("htblsetup", "1", "defaultpriority", "defaulttickettype") }
    };

    /// <summary>
    /// Each field spec is either "posted" or "posted=column": the part before '=' becomes the key
    /// and the last part becomes the column. For example, "defagent=agentid" maps defagent to
    /// agentid, while "typename" maps typename to itself. ToDictionary throws on a repeated key, so
    /// each item's posted names must differ.
    /// </summary>
    private static Tuple<string, string, Dictionary<string, string>> Edit(string table, string idColumn, params string[] fields)
    {
        return Tuple.Create(table, idColumn, fields.ToDictionary(f => f.Split('=')[0], f => f.Split('=').Last()));
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // The permission check comes before everything else, so icon listing, loading and every
        // POST need Can_Manage_Settings.
        GARTATRO.User.Current().CheckRoleRedirect(Permission.Can_Manage_Settings);
        string iconFolder = Server.MapPath("~/helpdesk/icons");
        // Files are sorted by name; a missing icon folder gives an empty list instead of an
        // exception.
        icons = Directory.Exists(iconFolder) ? new DirectoryInfo(iconFolder).GetFiles().Select(f => f.Name).OrderBy(n => n).ToList() : new List<string>();
        // A POST saves; the popups are posted without view state, so the method tells, not IsPostBack.
        if (Request.HttpMethod != "POST")
        {
            // Only this GET action loads data; other popups need just the icon list and the static
            // colour arrays.
            if (Request["action"] == "getCustomFields")
            {
                DsCustomFields = Database.ExecuteDataset("SELECT fieldid, name, labeltext, [type] FROM htblcustomfields ORDER BY name");
                // Only fields with at least one link appear in this table, one row per field.
                DataTable links = Database.ExecuteDataset("SELECT fieldid, COUNT(*) AS links FROM htbltickettypecustomfield GROUP BY fieldid");
                DsCustomFields.Columns.Add("linkcount", typeof(int));
                // Ids are compared as strings, and FirstOrDefault gives 0 for a field without
                // links; a field with three htbltickettypecustomfield rows gets linkcount 3.
                foreach (DataRow row in DsCustomFields.Rows)
                    row["linkcount"] = links.AsEnumerable().Where(l => l["fieldid"].ToString() == row["fieldid"].ToString()).Select(l => Convert.ToInt32(l["links"])).FirstOrDefault();
                CustomFieldTypes = HDCustomFieldController.LoadCustomFieldTypes();
            }
            // Ends the GET here, so the page renders the popup as usual.
            return;
        }

        // Branches put rows for the client in AddedRows; a branch that adds none answers with an
        // empty result.
        JsReturnObject result = new JsReturnObject();
        try
        {
            Save(result);
        }
        catch (Exception ex)
        {
            // The exact type is compared, so only a plain CustomException, which carries a message
            // meant for the user, skips the log file; any other exception, including a subclass,
            // is logged.
            if (ex.GetType() != typeof(CustomException)) ErrorLogging.LogToFile(ex);
            result.Error = true;
            result.Emsg = ex.Message;
        }
        // Drops anything already buffered so the reply holds only the JSON.
        Response.Clear();
        Response.Write(result.GetJson());
        // The reply is complete; the generated page would otherwise add the popup of the action.
        Response.End();
    }

    /// <summary>
    /// Splits a comma-separated parameter. A missing parameter gives an empty array and empty
    /// entries are dropped, so "3,,5" gives ["3", "5"].
    /// </summary>
    private string[] List(string name)
    {
        return (Request[name] ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
    }

    private static IDbDataParameter P(string name, object value)
    {
        return Database.NewDBParameter(name, value);
    }

    /// <summary>
    /// Makes CacheController.FillCache reload the given items, so later readers of the cache see
    /// the rows just written.
    /// </summary>
    private static void Refresh(params CacheItem[] items)
    {
        CacheController.FillCache(items.ToList(), true);
    }

    /// <summary>The POST of each popup and of the settings page.</summary>
    private void Save(JsReturnObject result)
    {
        int id;
        WebUser user = GARTATRO.User.Current();
        // An action without a case reaches the default branch, which throws a CustomException and
        // so answers with an error.
        switch (Request["action"])
        {
            case "alterteamstypes":
                // Replaces the team's ticket types as a whole: all links are deleted, then each
                // posted id is inserted. An empty typeids leaves the team with no types.
                id = int.Parse(Request["id"]);
                Database.ExecuteNonQuery("DELETE FROM htbltickettypeteams WHERE teamid = @p1", P("@p1", id));
                foreach (string type in List("typeids"))
                    Database.ExecuteNonQuery("INSERT INTO htbltickettypeteams (teamid, tickettypeid) VALUES (@p1, @p2)", P("@p1", id), P("@p2", int.Parse(type)));
                // Answers with a single row: the team's type names after the change, sorted and
                // joined by ", ".
                result.AddedRows.Add(new[] { string.Join(", ", Database.ExecuteDataset("SELECT typename FROM htbltickettypes INNER JOIN htbltickettypeteams ON htbltickettypes.tickettypeid = htbltickettypeteams.tickettypeid WHERE htbltickettypeteams.teamid = @p1 ORDER BY typename", P("@p1", id)).AsEnumerable().Select(r => r[0].ToString())) });
                Refresh(CacheItem.Team, CacheItem.TicketType);
                AuditLog.Write(1, "Altered ticket types of a team. (Helpdesk teams)", user);
                break;
            case "addtickettype":
                // Fixed defaults for the new type come from the SQL literals. A defagent that is
                // missing or "0" is stored as NULL, and a missing defteam makes int.Parse throw,
                // so the request ends with an error reply.
                Database.ExecuteInsert(@"INSERT INTO htbltickettypes (typename, agentid, icon, teamid, color, notetype, initialdescription, extraticketoptions, addccusers, initialpriority, ignoredefaultstate, timeworked, enabled, replacementid, agentview, clientview, showtoclient)
                    VALUES (@p1, @p2, @p3, @p4, @p5, 1, 0, 1, 0, 0, 0, 1, 1, 0, 1, 1, 1)", out id,
                    P("@p1", Request["typename"]), P("@p2", Request["defagent"] == null || Request["defagent"] == "0" ? (object)DBNull.Value : int.Parse(Request["defagent"])),
                    P("@p3", Request["icon"]), P("@p4", int.Parse(Request["defteam"])), P("@p5", Request["color"] ?? Metrocolors2[0]));
                // Links the new type to its default team right away, using the identity returned
                // by ExecuteInsert.
                Database.ExecuteNonQuery("INSERT INTO htbltickettypeteams (teamid, tickettypeid) VALUES (@p1, @p2)", P("@p1", int.Parse(Request["defteam"])), P("@p2", id));
                // The row gives the client the new id, name and icon.
                result.AddedRows.Add(new[] { id.ToString(), Request["typename"], Request["icon"] });
                Refresh(CacheItem.TicketType, CacheItem.Team);
                AuditLog.Write(2, "Added ticket type '" + Request["typename"] + "'. (Ticket types)", user);
                break;
            case "deltickettype":
                // Tickets and the setup default are moved to newid before anything is deleted.
                id = int.Parse(Request["id"]);
                int newType = int.Parse(Request["newid"]);
                Database.ExecuteNonQuery("UPDATE htblticket SET tickettypeid = @p1 WHERE tickettypeid = @p2", P("@p1", newType), P("@p2", id));
                Database.ExecuteNonQuery("UPDATE htblsetup SET defaulttickettype = @p1 WHERE defaulttickettype = @p2", P("@p1", newType), P("@p2", id));
                // Must run before htbltickettypecustomfield is cleared, because its subquery reads
                // those rows to find the links to remove.
                Database.ExecuteNonQuery("DELETE FROM htblcustomfieldvaluelinks WHERE fieldid IN (SELECT tickettypecustomfieldid FROM htbltickettypecustomfield WHERE tickettypeid = @p1)", P("@p1", id));
                // Dependent rows go first and the type row last, in this order.
                foreach (string sql in new[] { "DELETE FROM htblspecialrulesactions WHERE type = 1 AND typeid = @p1", "DELETE FROM htbltickettypecustomfield WHERE tickettypeid = @p1", "DELETE FROM htbltickettypeteams WHERE tickettypeid = @p1", "DELETE FROM htbltickettypeslang WHERE tickettypeid = @p1", "DELETE FROM htbltickettypes WHERE tickettypeid = @p1" })
                    Database.ExecuteNonQuery(sql, P("@p1", id));
                Refresh(CacheItem.TicketType, CacheItem.Team);
                AuditLog.Write(3, "Deleted ticket type. (Ticket types)", user);
                break;
            case "addticketstate":
                // Next puts the new state's sortorder after every existing one.
                Database.ExecuteInsert("INSERT INTO htblticketstates (statename, color, description, isdefault, clientreplies, trackaswork, replacementid, agentview, clientview, showtoclient, sortorder) VALUES (@p1, @p2, @p3, 0, 0, 1, 0, 1, 1, 1, @p4)", out id,
                    P("@p1", Request["statename"]), P("@p2", Request["color"]), P("@p3", Request["description"] ?? ""), P("@p4", Next("htblticketstates", "sortorder")));
                result.AddedRows.Add(new[] { id.ToString(), Request["statename"], Request["color"] });
                Refresh(CacheItem.TicketState);
                AuditLog.Write(2, "Added ticket state '" + Request["statename"] + "'. (Ticket states)", user);
                break;
            case "delticketstate":
                id = int.Parse(Request["id"]);
                // States with an id below 5, and the state flagged isdefault, are refused before
                // anything changes.
                if (id < 5 || Convert.ToBoolean(Database.ExecuteScalar("SELECT isdefault FROM htblticketstates WHERE ticketstateid = @p1", P("@p1", id))))
                    throw new CustomException("This ticket state cannot be deleted.");
                // Takes the state's own replacementid when it is above 0, otherwise the id of the
                // default state; with replacementid 0, tickets move to the default state.
                object replacement = Database.ExecuteScalar("SELECT CASE WHEN replacementid > 0 THEN replacementid ELSE (SELECT TOP 1 ticketstateid FROM htblticketstates WHERE isdefault = 1) END FROM htblticketstates WHERE ticketstateid = @p1", P("@p1", id));
                // Tickets are moved before the state row is deleted.
                Database.ExecuteNonQuery("UPDATE htblticket SET ticketstateid = @p1 WHERE ticketstateid = @p2", P("@p1", replacement), P("@p2", id));
                Database.ExecuteNonQuery("DELETE FROM htblticketstateslang WHERE ticketstateid = @p1", P("@p1", id));
                Database.ExecuteNonQuery("DELETE FROM htblticketstates WHERE ticketstateid = @p1", P("@p1", id));
                Refresh(CacheItem.TicketState);
                AuditLog.Write(3, "Deleted ticket state. (Ticket states)", user);
                break;
            case "addpriority":
                // The priority number itself is computed as max + 1; with priorities 1 to 4 the
                // new one gets 5, and sortorder is computed the same way.
                id = Next("htblpriorities", "priority");
                Database.ExecuteNonQuery("INSERT INTO htblpriorities (priority, name, color, sortorder) VALUES (@p1, @p2, @p3, @p4)", P("@p1", id), P("@p2", Request["name"]), P("@p3", Request["color"]), P("@p4", Next("htblpriorities", "sortorder")));
                result.AddedRows.Add(new[] { id.ToString(), Request["name"], Request["color"] });
                Refresh(CacheItem.Priority);
                AuditLog.Write(2, "Added ticket priority '" + Request["name"] + "'. (Ticket priorities)", user);
                break;
            case "delpriority":
                id = int.Parse(Request["id"]);
                // Reads the single default priority from htblsetup; it serves both as the refusal
                // check and as the target for the moved tickets.
                object defaultPriority = Database.ExecuteScalar("SELECT defaultpriority FROM htblsetup");
                if (Convert.ToInt32(defaultPriority) == id)
                    throw new CustomException("The default priority cannot be deleted.");
                // Tickets on the deleted priority move to the default one before the row goes.
                Database.ExecuteNonQuery("UPDATE htblticket SET priority = @p1 WHERE priority = @p2", P("@p1", defaultPriority), P("@p2", id));
                Database.ExecuteNonQuery("DELETE FROM htblprioritieslang WHERE priority = @p1", P("@p1", id));
                Database.ExecuteNonQuery("DELETE FROM htblpriorities WHERE priority = @p1", P("@p1", id));
                Refresh(CacheItem.Priority);
                AuditLog.Write(3, "Deleted ticket priority. (Ticket priorities)", user);
                break;
            case "addcustomfield":
                // The posted type is parsed twice: once for the row and once to pick the values
                // AddValues creates.
                Database.ExecuteInsert("INSERT INTO htblcustomfields (name, labeltext, description, [type]) VALUES (@p1, @p2, @p3, @p4)", out id, P("@p1", Request["name"]), P("@p2", Request["labeltext"] ?? ""), P("@p3", Request["description"] ?? ""), P("@p4", int.Parse(Request["type"])));
                // A field always gets its value rows at creation; see AddValues for which ones.
                AddValues(id, int.Parse(Request["type"]));
                result.AddedRows.Add(new[] { id.ToString(), Request["name"] });
                Refresh(CacheItem.HDCustomField);
                AuditLog.Write(2, "Added custom field '" + Request["name"] + "'. (Ticket custom fields)", user);
                break;
            case "addvalues":
                AddValues(int.Parse(Request["id"]), int.Parse(Request["type"]));
                Refresh(CacheItem.HDCustomField);
                break;
            case "delcustomfield":
                id = int.Parse(Request["id"]);
                // Removes links whose ticket-type field row belongs to this field, and links that
                // point at one of its values. It runs first because both subqueries read rows
                // deleted next.
                Database.ExecuteNonQuery("DELETE FROM htblcustomfieldvaluelinks WHERE fieldid IN (SELECT tickettypecustomfieldid FROM htbltickettypecustomfield WHERE fieldid = @p1) OR fieldvalueid IN (SELECT fieldvalueid FROM htblcustomfieldvalues WHERE fieldid = @p1)", P("@p1", id));
                // htblcustomfields comes last so the field row goes after every row that refers to
                // it.
                foreach (string table in new[] { "htbltickettypecustomfield", "htblticketcustomfield", "htblcustomfieldvalues", "htblcustomfieldslang", "htblcustomfields" })
                    Database.ExecuteNonQuery("DELETE FROM " + table + " WHERE fieldid = @p1", P("@p1", id));
                Refresh(CacheItem.HDCustomField, CacheItem.TicketType);
                AuditLog.Write(3, "Deleted custom field. (Ticket custom fields)", user);
                break;
            case "delvalue":
                id = int.Parse(Request["id"]);
                // Links to the value go before the value row itself.
                Database.ExecuteNonQuery("DELETE FROM htblcustomfieldvaluelinks WHERE fieldvalueid = @p1", P("@p1", id));
                Database.ExecuteNonQuery("DELETE FROM htblcustomfieldvalues WHERE fieldvalueid = @p1", P("@p1", id));
                Refresh(CacheItem.HDCustomField, CacheItem.TicketType);
                break;
            case "addfieldtovalue":
                id = int.Parse(Request["id"]);
                // The field that owns the value; it selects the ticket types and becomes the
                // parentfieldid of each link.
                object owner = Database.ExecuteScalar("SELECT fieldid FROM htblcustomfieldvalues WHERE fieldvalueid = @p1", P("@p1", id));
                // The fields show under the value on every ticket type that has the value's field,
                // linked as altertypecustomfields links them.
                foreach (DataRow type in Database.ExecuteDataset("SELECT DISTINCT tickettypeid FROM htbltickettypecustomfield WHERE fieldid = @p1", P("@p1", owner)).Rows)
                    foreach (string field in List("selectedfields"))
                    {
                        int typeField;
                        // Every selected field is appended to each such type. orderindex is
                        // re-read per insert as the type's field count + 1, so a type with 4
                        // fields gets 5, then 6 and so on, and linked is set to 1.
                        Database.ExecuteInsert("INSERT INTO htbltickettypecustomfield (tickettypeid, fieldid, requiredOnCreation, requiredOnClosing, agentOnly, collapsed, linked, orderindex) VALUES (@p1, @p2, 0, 0, 0, 0, 1, @p3)", out typeField,
                            P("@p1", type["tickettypeid"]), P("@p2", int.Parse(field)), P("@p3", Convert.ToInt32(Database.ExecuteScalar("SELECT COUNT(*) FROM htbltickettypecustomfield WHERE tickettypeid = @p1", P("@p1", type["tickettypeid"]))) + 1));
                        // Joins the value, the new ticket-type field row and the owning field.
                        Database.ExecuteNonQuery("INSERT INTO htblcustomfieldvaluelinks (fieldvalueid, fieldid, parentfieldid) VALUES (@p1, @p2, @p3)", P("@p1", id), P("@p2", typeField), P("@p3", owner));
                    }
                Refresh(CacheItem.HDCustomField, CacheItem.TicketType);
                break;
            case "altertypecustomfields":
                SaveTypeCustomFields(int.Parse(Request["id"]));
                Refresh(CacheItem.TicketType, CacheItem.HDCustomField);
                AuditLog.Write(1, "Altered custom fields of a ticket type. (Ticket types)", user);
                break;
            case "addtemplate":
                // cid takes precedence over templatecategory; if both are missing, int.Parse
                // throws.
                Database.ExecuteInsert("INSERT INTO htbltemplates (name, [text], categoryid) VALUES (@p1, @p2, @p3)", out id, P("@p1", Request["name"]), P("@p2", Request["templatetext"] ?? ""), P("@p3", int.Parse(Request["cid"] ?? Request["templatecategory"])));
                // Files are saved after the insert because their names start with the new template
                // id.
                SaveTemplateFiles(id);
                result.AddedRows.Add(new[] { id.ToString(), Request["name"] });
                // Templates are refreshed through TemplateController instead of Refresh.
                TemplateController.UpdateTemplate(id);
                AuditLog.Write(2, "Added ticket template '" + Request["name"] + "'. (Ticket templates)", user);
                break;
            case "changetemplatetext":
                id = int.Parse(Request["id"]);
                // Unlike addtemplate, this reads only templatecategory.
                Database.ExecuteNonQuery("UPDATE htbltemplates SET name = @p1, [text] = @p2, categoryid = @p3 WHERE templateid = @p4", P("@p1", Request["name"]), P("@p2", Request["templatetext"] ?? ""), P("@p3", int.Parse(Request["templatecategory"])), P("@p4", id));
                SaveTemplateFiles(id);
                result.AddedRows.Add(new[] { id.ToString(), Request["name"] });
                TemplateController.UpdateTemplate(id);
                AuditLog.Write(1, "Altered ticket template '" + Request["name"] + "'. (Ticket templates)", user);
                break;
            case "deltemplate":
                id = int.Parse(Request["id"]);
                Database.ExecuteNonQuery("DELETE FROM htbltemplateslang WHERE templateid = @p1", P("@p1", id));
                Database.ExecuteNonQuery("DELETE FROM htbltemplates WHERE templateid = @p1", P("@p1", id));
                // Removes every file named {id}_* once the rows are gone.
                foreach (FileInfo file in TemplateFiles(id))
                    file.Delete();
                TemplateController.UpdateTemplate(id);
                AuditLog.Write(3, "Deleted ticket template. (Ticket templates)", user);
                break;
            case "addtemplatecategory":
                Database.ExecuteInsert("INSERT INTO htbltemplatecategories (name) VALUES (@p1)", out id, P("@p1", Request["name"]));
                result.AddedRows.Add(new[] { id.ToString(), Request["name"] });
                Refresh(CacheItem.TemplateCategory, CacheItem.Template);
                AuditLog.Write(2, "Added template category '" + Request["name"] + "'. (Ticket templates)", user);
                break;
            case "delCat":
                id = int.Parse(Request["id"]);
                // A category that still holds any template is refused.
                if (Database.ExecuteDataset("SELECT templateid FROM htbltemplates WHERE categoryid = @p1", P("@p1", id)).Rows.Count > 0)
                    throw new CustomException("This category still holds templates.");
                Database.ExecuteNonQuery("DELETE FROM htbltemplatecategories WHERE categoryid = @p1", P("@p1", id));
                Refresh(CacheItem.TemplateCategory, CacheItem.Template);
                AuditLog.Write(3, "Deleted template category. (Ticket templates)", user);
                break;
            case "addticketsource":
                // Sources up to 50 are the built-in ones.
                id = Math.Max(51, Next("htblsource", "sourceid"));
                // The id is computed and passed in instead of taken from an identity. For example,
                // a maximum of 12 gives 51 and a maximum of 60 gives 61.
                Database.ExecuteNonQuery("INSERT INTO htblsource (sourceid, name, icon, description) VALUES (@p1, @p2, @p3, @p4)", P("@p1", id), P("@p2", Request["name"]), P("@p3", Request["icon"]), P("@p4", Request["description"] ?? ""));
                result.AddedRows.Add(new[] { id.ToString(), Request["name"], Request["icon"] });
                Refresh(CacheItem.HDSource);
                AuditLog.Write(2, "Added ticket source '" + Request["name"] + "'. (Ticket sources)", user);
                break;
            case "delsource":
                id = int.Parse(Request["sid"]);
                // Matches the 51 floor used when adding sources.
                if (id < 51)
                    throw new CustomException("This source cannot be deleted.");
                // Tickets move to the posted replacement source "repl" before the source row is
                // deleted.
                Database.ExecuteNonQuery("UPDATE htblticket SET sourceid = @p1 WHERE sourceid = @p2", P("@p1", int.Parse(Request["repl"])), P("@p2", id));
                Database.ExecuteNonQuery("DELETE FROM htblsourcelang WHERE sourceid = @p1", P("@p1", id));
                Database.ExecuteNonQuery("DELETE FROM htblsource WHERE sourceid = @p1", P("@p1", id));
                Refresh(CacheItem.HDSource);
                AuditLog.Write(3, "Deleted ticket source. (Ticket sources)", user);
                break;
            case "edit":
                EditValue();
                break;
            default:
                throw new CustomException("Unknown action.");
        }
    }

    /// <summary>The next number of a numbered column (max + 1).</summary>
    private static int Next(string table, string column)
    {
        // On an empty table MAX gives NULL, so the result is 1; with a maximum of 7 it is 8.
        object max = Database.ExecuteScalar("SELECT MAX(" + column + ") FROM " + table);
        return (max == null || max == DBNull.Value ? 0 : Convert.ToInt32(max)) + 1;
    }

    /// <summary>
    /// Adds the values of a custom field: a checkbox gets On and Off (1, 0); fields without a value
    /// list get "Filled In", which other fields can be linked to; the others get val1 … val{nroffields}.
    /// </summary>
    private void AddValues(int fieldId, int type)
    {
        // Each entry holds value, color and color2. For types 4, 5, 10 and 12, up to nroffields
        // (default 5) posted val{i} are read, and empty ones are skipped without leaving a gap.
        var values = new List<string[]>();
        if (type == (int)CustomFieldType.Checkbox)
        {
            values.Add(new[] { "1", "", "" });
            values.Add(new[] { "0", "", "" });
        }
        else if (type != 4 && type != 5 && type != 10 && type != 12)
            values.Add(new[] { "Filled In", "", "" });
        else
            for (int i = 1; i <= int.Parse(Request["nroffields"] ?? "5"); i++)
                if (!string.IsNullOrEmpty(Request["val" + i]))
                    values.Add(new[] { Request["val" + i], Request["color" + i] ?? "", Request["color2" + i] ?? "" });
        // Every value is inserted visible.
        foreach (string[] value in values)
            Database.ExecuteNonQuery("INSERT INTO htblcustomfieldvalues (fieldid, value, color, color2, visible) VALUES (@p1, @p2, @p3, @p4, 1)", P("@p1", fieldId), P("@p2", value[0]), P("@p3", value[1]), P("@p4", value[2]));
    }

    /// <summary>
    /// Replaces the custom fields of a ticket type from "fieldsJSON": the same objects the popup
    /// was given (id, selected, required, requiredOnClosing, agentsOnly, parentid, parentvalueid,
    /// collapsed, linked, order), keyed "custom_{fieldid}".
    /// </summary>
    private void SaveTypeCustomFields(int typeId)
    {
        // Links are cleared before the type's field rows because the subquery reads those rows.
        Database.ExecuteNonQuery("DELETE FROM htblcustomfieldvaluelinks WHERE fieldid IN (SELECT tickettypecustomfieldid FROM htbltickettypecustomfield WHERE tickettypeid = @p1)", P("@p1", typeId));
        Database.ExecuteNonQuery("DELETE FROM htbltickettypecustomfield WHERE tickettypeid = @p1", P("@p1", typeId));
        var links = new List<Tuple<int, JObject>>();
        // A missing fieldsJSON parses as an empty object, which leaves the type with no custom
        // fields.
        foreach (JProperty property in JObject.Parse(Request["fieldsJSON"] ?? "{}").Properties())
        {
            JObject field = (JObject)property.Value;
            // The lifted ! gives null when "selected" is missing, and ?? true then skips the
            // field, so only fields posted with selected true are saved.
            if (!(bool?)field["selected"] ?? true)
                continue;
            int id;
            // linked is set only when parentvalueid is present and not JSON null. The flags
            // default to false and the order to 1.
            Database.ExecuteInsert(@"INSERT INTO htbltickettypecustomfield (tickettypeid, fieldid, requiredOnCreation, requiredOnClosing, agentOnly, collapsed, linked, orderindex)
                VALUES (@p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8)", out id, P("@p1", typeId), P("@p2", (int)field["id"]),
                P("@p3", (bool?)field["required"] ?? false), P("@p4", (bool?)field["requiredOnClosing"] ?? false), P("@p5", (bool?)field["agentsOnly"] ?? false),
                P("@p6", (bool?)field["collapsed"] ?? false), P("@p7", field["parentvalueid"] != null && field["parentvalueid"].Type != JTokenType.Null), P("@p8", (int?)field["order"] ?? 1));
            // Links are written in a second pass because they need the ids of the new ticket-type
            // field rows.
            links.Add(Tuple.Create(id, field));
        }
        foreach (var link in links)
        {
            // Fields without a parent value keep their row but get no link.
            JToken parentValue = link.Item2["parentvalueid"];
            if (parentValue == null || parentValue.Type == JTokenType.Null)
                continue;
            // Prefixes are stripped from the ids: "fieldvalue_12" gives value 12 and "custom_3"
            // gives parent field 3. fieldid holds the new ticket-type field row id.
            Database.ExecuteNonQuery("INSERT INTO htblcustomfieldvaluelinks (fieldid, fieldvalueid, parentfieldid) VALUES (@p1, @p2, @p3)", P("@p1", link.Item1),
                P("@p2", int.Parse(parentValue.ToString().Replace("fieldvalue_", ""))), P("@p3", int.Parse(link.Item2["parentid"].ToString().Replace("custom_", ""))));
        }
    }

    private IEnumerable<FileInfo> TemplateFiles(int templateId)
    {
        DirectoryInfo folder = new DirectoryInfo(Server.MapPath("~/helpdesk/templatefiles"));
        // The pattern needs the name to start with "{id}_", so template 7 matches "7_a.pdf" but
        // not "17_a.pdf".
        return folder.Exists ? folder.GetFiles(templateId + "_*") : new FileInfo[0];
    }

    /// <summary>Saves a template's uploaded attachments as {id}_{name} and deletes those in "filestodelete".</summary>
    private void SaveTemplateFiles(int templateId)
    {
        string folder = Server.MapPath("~/helpdesk/templatefiles");
        // CreateDirectory does nothing when the folder already exists.
        Directory.CreateDirectory(folder);
        // Only names that start with this template's "{id}_" and hold no folder part are deleted;
        // other names are ignored.
        foreach (string name in (Request["filestodelete"] ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            if (name.StartsWith(templateId + "_") && Path.GetFileName(name) == name)
                File.Delete(Path.Combine(folder, name));
        for (int i = 0; i < Request.Files.Count; i++)
        {
            HttpPostedFile file = Request.Files[i];
            // Empty file inputs are skipped, and an upload with an existing file's name replaces
            // that file.
            if (file.ContentLength > 0)
                file.SaveAs(Path.Combine(folder, templateId + "_" + Path.GetFileName(file.FileName)));
        }
    }

    /// <summary>
    /// Saves one value edited on the settings page: "type" names the item (see editable), "id" the
    /// row, "field" the input's title and "value" its value. A default state or client-reply state
    /// is the only one of its kind.
    /// </summary>
    private void EditValue()
    {
        Tuple<string, string, Dictionary<string, string>> item;
        string column;
        // Both the item type and the posted field name must be listed in editable, or nothing is
        // written.
        if (!editable.TryGetValue(Request["type"] ?? "", out item) || !item.Item3.TryGetValue(Request["field"] ?? "", out column))
            throw new CustomException("Unknown field.");
        object value = Request["value"];
        // Checkbox texts become numbers: "On" or "true" gives 1, "Off" or "false" gives 0,
        // whatever their case, and any other value is stored as posted.
        switch (((string)value ?? "").ToLowerInvariant())
        {
            case "true": case "on": value = 1; break;
            case "false": case "off": value = 0; break;
        }
        // Clears the column on every state first, so after the update at most the edited state
        // holds the flag.
        if (item.Item1 == "htblticketstates" && (column == "isdefault" || column == "clientreplies"))
            Database.ExecuteNonQuery("UPDATE htblticketstates SET " + column + " = 0");
        // An id column of "1" marks the one-row setup table, which is updated without a WHERE and
        // without reading "id".
        if (item.Item2 == "1")
            Database.ExecuteNonQuery("UPDATE " + item.Item1 + " SET [" + column + "] = @p1", P("@p1", value));
        else
            Database.ExecuteNonQuery("UPDATE " + item.Item1 + " SET [" + column + "] = @p1 WHERE " + item.Item2 + " = @p2", P("@p1", value), P("@p2", int.Parse(Request["id"])));
        // Every content cache is reloaded, whatever the item type.
        Refresh(CacheItem.TicketType, CacheItem.TicketState, CacheItem.Priority, CacheItem.HDSource, CacheItem.Team, CacheItem.HDCustomField, CacheItem.TemplateCategory);
        // The entry names the posted field and type, not the column.
        AuditLog.Write(1, "Altered '" + Request["field"] + "' of a " + Request["type"] + ". (Ticket content)", GARTATRO.User.Current());
    }
}
