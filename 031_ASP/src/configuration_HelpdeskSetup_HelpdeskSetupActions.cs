/*
 * Answers the helpdesk setup popups' posts: after the permission check a GET returns at once so
 * the page renders its popup, while a POST is dispatched on "action" to inserts, deletes and
 * single-field edits of the setup tables. Each branch fills one JsReturnObject, and any exception
 * becomes its Error and Emsg before the JSON is written and the response ended. Times are stored
 * as offsets from 1900-01-01 (zero), built by Span, AddZone, EditBusinessHours and EditRow. Value
 * turns posted flags into 1 or 0. Changes to zones and event types reload the business hours or
 * the event caches.
 */
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using GARTATRO;
using GARTATRO.Controllers;
using GARTATRO.Enums;
using GARTATRO.Exceptions;
using GARTATRO.WS.Exclude;

/// <summary>
/// Code-behind of the helpdesk setup popups (configuration/HelpdeskSetup/HelpdeskSetupActions.aspx).
/// A GET renders the popup of "action"; a POST saves it, or changes the settings page, and answers
/// with JSON (AddedRows holds the new table row).
/// </summary>
public class configuration_HelpdeskSetup_HelpdeskSetupActions : NoViewStatePage
{
    protected HtmlForm Form1;
    protected HtmlForm Form2;
    protected HtmlForm Form3;
    protected HtmlForm frmaddexclusion;
    protected HtmlForm frmaddscheduletype;
    protected HtmlForm addshownrelationfrm;
    protected HtmlForm addslafrm;
    /// <summary>
    /// The control ids match the request names AddZone builds from days; for "mon" it reads chMon,
    /// txtMon and txtMon2.
    /// </summary>
    protected CheckBox chMon, chTue, chWed, chThu, chFri, chSat, chSun;
    protected HtmlInputText txtMon, txtTue, txtWed, txtThu, txtFri, txtSat, txtSun;
    protected HtmlInputText txtMon2, txtTue2, txtWed2, txtThu2, txtFri2, txtSat2, txtSun2;

    /// <summary>
    /// These names also prefix the zone columns (mon, mon2, monnot), and EditBusinessHours accepts
    /// only these seven before putting one into its SQL.
    /// </summary>
    private static readonly string[] days = { "mon", "tue", "wed", "thu", "fri", "sat", "sun" };
    /// <summary>
    /// Stored times keep only their offset from this date; 2 days and 3 hours is stored as
    /// 1900-01-03 03:00.
    /// </summary>
    private static readonly DateTime zero = new DateTime(1900, 1, 1);

    protected void Page_Load(object sender, EventArgs e)
    {
        // The check runs before the method test, so it guards both the popups and the saves.
        GARTATRO.User.Current().CheckRoleRedirect(Permission.Can_Manage_Settings);
        // A POST saves; the popups are posted without view state, so the method tells, not IsPostBack.
        if (Request.HttpMethod != "POST")
            return;

        JsReturnObject result = new JsReturnObject();
        try
        {
            int id;
            // Any other action throws a CustomException, which ends up as an error reply.
            switch (Request["action"])
            {
                case "addagentexclusion":
                    // A missing or non-numeric agentid makes int.Parse throw; the catch below
                    // reports it. The new row is the id ExecuteInsert hands back through out, plus
                    // the posted name.
                    Database.ExecuteInsert("INSERT INTO htblassignexclusions (type, typeid) VALUES (1, @p1)", out id, Database.NewDBParameter("@p1", int.Parse(Request["agentid"])));
                    result.AddedRows.Add(new[] { id.ToString(), Request["agentname"] });
                    AuditLog.Write(2, "Added agent exclusion '" + Request["agentname"] + "'. (Helpdesk settings)", GARTATRO.User.Current());
                    break;
                case "addexclusion":
                    // selectedtype: 2 team, 3 ticket type, 4 ticket state, 5 priority.
                    Database.ExecuteInsert("INSERT INTO htblassignexclusions (type, typeid) VALUES (@p1, @p2)", out id, Database.NewDBParameter("@p1", int.Parse(Request["selectedtype"])), Database.NewDBParameter("@p2", int.Parse(Request["itemid"])));
                    // The type goes into the row as well, so the page knows which exclusion list
                    // receives it.
                    result.AddedRows.Add(new[] { id.ToString(), Request["selectedtype"], Request["itemname"] });
                    AuditLog.Write(2, "Added exclusion '" + Request["itemname"] + "'. (Helpdesk settings)", GARTATRO.User.Current());
                    break;
                case "deleteexclusion":
                    Database.ExecuteNonQuery("DELETE FROM htblassignexclusions WHERE assignexclusionid = @p1", Database.NewDBParameter("@p1", int.Parse(Request["id"])));
                    AuditLog.Write(3, "Deleted exclusion. (Helpdesk settings)", GARTATRO.User.Current());
                    break;
                case "addzone":
                    result.AddedRows.Add(new[] { AddZone().ToString(), Request["name"] });
                    break;
                case "deletezone":
                    // A zone id with no row yields null, which Convert.ToBoolean turns into false,
                    // so the delete goes ahead and removes nothing.
                    if (Convert.ToBoolean(Database.ExecuteScalar("SELECT [default] FROM htblzones WHERE zoneid = @p1", Database.NewDBParameter("@p1", int.Parse(Request["id"])))))
                        throw new CustomException("The default zone cannot be deleted.");
                    Database.ExecuteNonQuery("DELETE FROM htblzones WHERE zoneid = @p1", Database.NewDBParameter("@p1", int.Parse(Request["id"])));
                    AuditLog.Write(3, "Deleted business hours zone. (Helpdesk settings)", GARTATRO.User.Current());
                    break;
                case "addscheduletype":
                    // A new event type is always agent-available and never the default.
                    Database.ExecuteInsert("INSERT INTO htblscheduletypes (name, color, agentavailable, [default]) VALUES (@p1, @p2, 1, 0)", out id, Database.NewDBParameter("@p1", Request["name"]), Database.NewDBParameter("@p2", Request["color"]));
                    result.AddedRows.Add(new[] { id.ToString(), Request["name"], Request["color"] });
                    // The event type cache is refilled so that later reads of the cache include
                    // the new type.
                    CacheController.FillCache(new System.Collections.Generic.List<CacheItem> { CacheItem.EventType });
                    AuditLog.Write(2, "Added event type '" + Request["name"] + "'. (Events)", GARTATRO.User.Current());
                    break;
                case "deletescheduletype":
                    DeleteScheduleType(int.Parse(Request["id"]));
                    break;
                case "addshownrelations":
                    // After the inserts, the shown relations are read back joined to their types,
                    // and only the posted ids are returned with their icon and name. A posted id
                    // that has no relation type is inserted but gets no row.
                    foreach (string relation in List("showthese"))
                        Database.ExecuteNonQuery("INSERT INTO htblshownclientrelations (RelationTypeID) VALUES (@p1)", Database.NewDBParameter("@p1", int.Parse(relation)));
                    foreach (DataRow row in Database.ExecuteDataset("SELECT htblshownclientrelations.RelationTypeID, tsysAssetRelationTypes.RelationTypeIcon16 AS icon, tsysAssetRelationTypes.Name FROM htblshownclientrelations INNER JOIN tsysAssetRelationTypes ON htblshownclientrelations.RelationTypeID = tsysAssetRelationTypes.RelationTypeID").Rows)
                        if (List("showthese").Contains(row["RelationTypeID"].ToString()))
                            result.AddedRows.Add(new[] { row["RelationTypeID"].ToString(), row["icon"].ToString(), row["Name"].ToString() });
                    break;
                case "deletedisplayrelation":
                    Database.ExecuteNonQuery("DELETE FROM htblshownclientrelations WHERE RelationTypeID = @p1", Database.NewDBParameter("@p1", int.Parse(Request["id"])));
                    break;
                case "adddeadline":
                    Database.ExecuteInsert("INSERT INTO htbldeadlines ([time], image, color) VALUES (@p1, @p2, @p3)", out id, Database.NewDBParameter("@p1", int.Parse(Request["time"])), Database.NewDBParameter("@p2", Request["image"]), Database.NewDBParameter("@p3", Request["color"]));
                    result.AddedRows.Add(new[] { id.ToString(), Request["time"], Request["image"], Request["color"] });
                    break;
                case "addsla":
                    // Hours defaults to 0 when not posted. Sortorder is the current count plus
                    // one, so with 3 SLAs the new one gets 4. The initial and resolved times come
                    // from days1/hours1/minutes1 and days2/hours2/minutes2.
                    Database.ExecuteInsert("INSERT INTO htblsla (name, hours, initial, resolved, enabled, sortorder) VALUES (@p1, @p2, @p3, @p4, 1, @p5)", out id,
                        Database.NewDBParameter("@p1", Request["name"]), Database.NewDBParameter("@p2", int.Parse(Request["hours"] ?? "0")),
                        Database.NewDBParameter("@p3", Span("1")), Database.NewDBParameter("@p4", Span("2")),
                        Database.NewDBParameter("@p5", Convert.ToInt32(Database.ExecuteScalar("SELECT COUNT(*) FROM htblsla")) + 1));
                    // The targets need the id of the new SLA, so they are saved after the insert.
                    SaveSlaTargets(id);
                    result.AddedRows.Add(new[] { id.ToString(), Request["name"] });
                    AuditLog.Write(2, "Added SLA '" + Request["name"] + "'. (Helpdesk settings)", GARTATRO.User.Current());
                    break;
                case "slatargets":
                    SaveSlaTargets(int.Parse(Request["id"]));
                    break;
                case "deletesla":
                    id = int.Parse(Request["id"]);
                    // The link tables are emptied before htblsla itself, which comes last in the
                    // list.
                    foreach (string table in new[] { "htblslatickettypes", "htblslapriorities", "htblslasource", "htblslausers", "htblslacompanies", "htblsladepartments", "htblsla" })
                        Database.ExecuteNonQuery("DELETE FROM " + table + " WHERE slaid = @p1", Database.NewDBParameter("@p1", id));
                    AuditLog.Write(3, "Deleted SLA. (Helpdesk settings)", GARTATRO.User.Current());
                    break;
                case "editsetting":
                    EditSetting();
                    break;
                case "editbusinesshours":
                    EditBusinessHours();
                    break;
                case "editsla":
                    EditRow("htblsla", "slaid", "name", "hours", "enabled", "sortorder", "initial", "resolved");
                    break;
                case "editscheduletype":
                    // Setting the default first clears it on every type, so at most the edited row
                    // keeps it.
                    if (Request["field"] == "default")
                        Database.ExecuteNonQuery("UPDATE htblscheduletypes SET [default] = 0");
                    EditRow("htblscheduletypes", "typeid", "name", "color", "agentavailable", "default");
                    CacheController.FillCache(new System.Collections.Generic.List<CacheItem> { CacheItem.EventType });
                    break;
                default:
                    throw new CustomException("Unknown action.");
            }
        }
        catch (Exception ex)
        {
            // A CustomException carries a message meant for the user and is not logged. The test
            // compares exact types, so classes derived from it are logged.
            if (ex.GetType() != typeof(CustomException)) ErrorLogging.LogToFile(ex);
            result.Error = true;
            result.Emsg = ex.Message;
        }
        // Clearing drops anything already buffered, so the body is only the JSON.
        Response.Clear();
        Response.Write(result.GetJson());
        // The reply is complete; the generated page would otherwise add the popup of the action.
        Response.End();
    }

    /// <summary>The comma separated ids posted under name.</summary>
    private string[] List(string name)
    {
        // Empty entries are dropped, so "3,,5," gives { "3", "5" }, and a missing name gives an
        // empty array.
        return (Request[name] ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
    }

    /// <summary>An SLA time (days{n}, hours{n}, minutes{n}) as the offset from 1900-01-01 it is stored as.</summary>
    private DateTime Span(string n)
    {
        // For n = "1", days1 = 1, hours1 = 2 and minutes1 = 30 give 1900-01-02 02:30; a missing
        // part counts as 0.
        return zero.AddDays(int.Parse(Request["days" + n] ?? "0")).AddHours(int.Parse(Request["hours" + n] ?? "0")).AddMinutes(int.Parse(Request["minutes" + n] ?? "0"));
    }

    /// <summary>A posted flag or value as stored: checkbox and true/false values become 1 or 0.</summary>
    private static object Value(string value)
    {
        // The match ignores case, so "True" and "ON" both give 1. Null becomes "" and falls to the
        // default branch, which returns the original null. Any other text, such as a colour, is
        // returned unchanged.
        switch ((value ?? "").ToLowerInvariant())
        {
            case "true": case "on": return 1;
            case "false": case "off": return 0;
            default: return value;
        }
    }

    /// <summary>Adds a business-hours zone with its working days; a default zone becomes the business hours.</summary>
    private int AddZone()
    {
        // The column list and the values list grow together, three entries for each day, and are
        // joined only at the insert.
        string sql = "INSERT INTO htblzones (name, timezone, country, dateformat, [default]";
        string values = ") VALUES (@name, @timezone, @country, @dateformat, @default";
        var parameters = new System.Collections.Generic.List<System.Data.IDbDataParameter>
        {
            Database.NewDBParameter("@name", Request["name"]),
            Database.NewDBParameter("@timezone", Request["timezone"]),
            Database.NewDBParameter("@country", Request["country"]),
            Database.NewDBParameter("@dateformat", string.IsNullOrEmpty(Request["country"]) ? "" : new CultureInfo(int.Parse(Request["country"])).DateTimeFormat.ShortDatePattern),
            Database.NewDBParameter("@default", Request["default"] != null ? 1 : 0)
        };
        foreach (string day in days)
        {
            // "mon" becomes "Mon", which is the form used in the posted control names.
            string name = char.ToUpper(day[0]) + day.Substring(1);
            sql += ", " + day + ", " + day + "2, " + day + "not";
            values += ", @" + day + ", @" + day + "2, @" + day + "not";
            // Only the time of day is kept and moved onto zero, so "08:30" is stored as 1900-01-01
            // 08:30. A missing input makes DateTime.Parse throw, and no zone is written.
            parameters.Add(Database.NewDBParameter("@" + day, zero.Add(DateTime.Parse(Request["txt" + name], CultureInfo.InvariantCulture).TimeOfDay)));
            parameters.Add(Database.NewDBParameter("@" + day + "2", zero.Add(DateTime.Parse(Request["txt" + name + "2"], CultureInfo.InvariantCulture).TimeOfDay)));
            // An unchecked checkbox is not posted at all, so null means the day is not worked and
            // "not" is stored as 1.
            parameters.Add(Database.NewDBParameter("@" + day + "not", Request["ch" + name] == null ? 1 : 0));
        }
        // The other zones lose the flag before the insert, so the new zone is the only default.
        if (Request["default"] != null)
            Database.ExecuteNonQuery("UPDATE htblzones SET [default] = 0");
        int id;
        Database.ExecuteInsert(sql + values + ")", out id, parameters.ToArray());
        // The cached business hours are reloaded because the default zone may have just changed.
        GARTATRO.WS.HelpdeskSetup.LoadBusinessHours();
        AuditLog.Write(2, "Added business hours zone '" + Request["name"] + "'. (Helpdesk settings)", GARTATRO.User.Current());
        return id;
    }

    /// <summary>Deletes an event type; its events move to the default type, which cannot be deleted.</summary>
    private static void DeleteScheduleType(int id)
    {
        // A missing default type is refused with the same message, since its events would have
        // nowhere to go.
        object defaultType = Database.ExecuteScalar("SELECT TOP 1 typeid FROM htblscheduletypes WHERE [default] = 1");
        if (defaultType == null || Convert.ToInt32(defaultType) == id)
            throw new CustomException("The default event type cannot be deleted.");
        // Events move to the default type before the type and its translations are removed. Both
        // caches are refilled because events refer to their type.
        Database.ExecuteNonQuery("UPDATE htblschedule SET typeid = @p1 WHERE typeid = @p2", Database.NewDBParameter("@p1", defaultType), Database.NewDBParameter("@p2", id));
        Database.ExecuteNonQuery("DELETE FROM htblscheduletypeslang WHERE typeid = @p1", Database.NewDBParameter("@p1", id));
        Database.ExecuteNonQuery("DELETE FROM htblscheduletypes WHERE typeid = @p1", Database.NewDBParameter("@p1", id));
        CacheController.FillCache(new System.Collections.Generic.List<CacheItem> { CacheItem.EventType, CacheItem.Event });
        AuditLog.Write(3, "Deleted event type. (Events)", GARTATRO.User.Current());
    }

    /// <summary>Replaces what an SLA applies to; an empty list means all of that kind.</summary>
    private void SaveSlaTargets(int slaid)
    {
        // Each entry names the link table, its id column and the posted list. Every table is
        // emptied and refilled, so an empty or missing list leaves no rows, which means all of
        // that kind.
        var targets = new[] { new[] { "htblslatickettypes", "tickettypeid", "types" }, new[] { "htblslapriorities", "priority", "priorities" }, new[] { "htblslasource", "sourceid", "sources" }, new[] { "htblslausers", "userid", "users" } };
        foreach (string[] target in targets)
        {
            Database.ExecuteNonQuery("DELETE FROM " + target[0] + " WHERE slaid = @p1", Database.NewDBParameter("@p1", slaid));
            foreach (string value in List(target[2]))
                Database.ExecuteNonQuery("INSERT INTO " + target[0] + " (slaid, " + target[1] + ") VALUES (@p1, @p2)", Database.NewDBParameter("@p1", slaid), Database.NewDBParameter("@p2", int.Parse(value)));
        }
        foreach (string kind in new[] { "company", "department" })
        {
            string table = kind == "company" ? "htblslacompanies" : "htblsladepartments";
            // The popup posts one input each: slacompanies{n}, sladeps{n}.
            string input = kind == "company" ? "slacompanies" : "sladeps";
            Database.ExecuteNonQuery("DELETE FROM " + table + " WHERE slaid = @p1", Database.NewDBParameter("@p1", slaid));
            // Every posted key that starts with the prefix counts, such as slacompanies1 and
            // slacompanies2. Blank values are skipped, and the rest are stored trimmed, as text
            // rather than ids.
            foreach (string value in Request.Form.AllKeys.Where(k => k.StartsWith(input)).Select(k => Request.Form[k]))
                if (value.Trim() != "")
                    Database.ExecuteNonQuery("INSERT INTO " + table + " (slaid, " + kind + ") VALUES (@p1, @p2)", Database.NewDBParameter("@p1", slaid), Database.NewDBParameter("@p2", value.Trim()));
        }
    }

    /// <summary>
    /// Saves one general setting ("field", "value") in htblsetup or, for the interface link
    /// settings, htblemailsetup; the cached setup is read again.
    /// </summary>
    private void EditSetting()
    {
        string field = Request["field"];
        // The field must be a real column, looked up first in htblsetup and then in
        // htblemailsetup, so a name found in both goes to htblsetup. Only an existing column name
        // ever reaches the bracketed SQL, and the two password fields are refused by name.
        string table = Database.ExecuteDataset("SELECT * FROM htblsetup").Columns.Contains(field) ? "htblsetup" : Database.ExecuteDataset("SELECT * FROM htblemailsetup").Columns.Contains(field) ? "htblemailsetup" : null;
        if (table == null || field == "attfolderpass" || field == "attfolderkeyhash")
            throw new CustomException("Unknown setting.");
        // The old value is read before the update so that the audit entry records both values. The
        // UPDATE has no WHERE and sets the column on every row of the table.
        object old = Database.ExecuteScalar("SELECT [" + field + "] FROM " + table);
        Database.ExecuteNonQuery("UPDATE " + table + " SET [" + field + "] = @p1", Database.NewDBParameter("@p1", Value(Request["value"])));
        // The application-wide setup is rebuilt so that later requests see the new value.
        Application["hdsetup"] = Database.ExecuteDataset("SELECT htblsetup.*, htblemailsetup.allowkblinks FROM htblsetup, htblemailsetup");
        AuditLog.Write(1, "Altered '" + (Request["description"] ?? field) + "'. (Helpdesk settings)", old, Request["value"], GARTATRO.User.Current());
    }

    /// <summary>Saves one day of the business hours ("day", "from", "to", "not") in the default zone.</summary>
    private void EditBusinessHours()
    {
        string day = Request["day"];
        if (!days.Contains(day))
            throw new CustomException("Unknown day.");
        // Only the default zone is changed. A missing "not" counts as "false" and is stored as 0.
        Database.ExecuteNonQuery("UPDATE htblzones SET " + day + " = @p1, " + day + "2 = @p2, " + day + "not = @p3 WHERE [default] = 1",
            Database.NewDBParameter("@p1", zero.Add(DateTime.Parse(Request["from"], CultureInfo.InvariantCulture).TimeOfDay)),
            Database.NewDBParameter("@p2", zero.Add(DateTime.Parse(Request["to"], CultureInfo.InvariantCulture).TimeOfDay)),
            Database.NewDBParameter("@p3", Value(Request["not"] ?? "false")));
        GARTATRO.WS.HelpdeskSetup.LoadBusinessHours();
        AuditLog.Write(1, "Altered business hours of '" + day + "'. (Helpdesk settings)", GARTATRO.User.Current());
    }

    /// <summary>
    /// Saves one column ("field") of the row "id" of a settings table; SLA times come as
    /// "days,hours,minutes".
    /// </summary>
    private void EditRow(string table, string idColumn, params string[] columns)
    {
        string field = Request["field"];
        // The field is put into the SQL, so only the columns the caller lists are accepted.
        if (!columns.Contains(field))
            throw new CustomException("Unknown field.");
        object value = Value(Request["value"]);
        // For SLA times, "1,2,30" becomes 1900-01-02 02:30. A value with fewer than three parts
        // throws, and nothing is saved.
        if (field == "initial" || field == "resolved")
        {
            int[] time = Request["value"].Split(',').Select(int.Parse).ToArray();
            value = zero.AddDays(time[0]).AddHours(time[1]).AddMinutes(time[2]);
        }
        // The row is picked by the caller's id column and the posted id, which must be numeric.
        Database.ExecuteNonQuery("UPDATE " + table + " SET [" + field + "] = @p1 WHERE " + idColumn + " = @p2", Database.NewDBParameter("@p1", value), Database.NewDBParameter("@p2", int.Parse(Request["id"])));
        AuditLog.Write(1, "Altered '" + field + "' in " + table + ". (Helpdesk settings)", GARTATRO.User.Current());
    }
}
