/*
 * Turns the comp request value into one hover card. Page_Load checks the value's form and the
 * user's rights, then calls one loader. Each loader sets type and puts at most one row into
 * DsAsset; if nothing matches, DsAsset stays empty. The markup reads the public fields after
 * Page_Load. Only the asset and ticket loaders fill the counters, and some fields mean different
 * things per type. For example, children and tasks count asset relations for an asset but linked
 * assets and schedule rows for a ticket. Counts run through Count with a single @id parameter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using GARTATRO;
using GARTATRO.Controllers;
using GARTATRO.Enums;
using GARTATRO.Models;

/// <summary>
/// The hover card. "comp" names what is shown: an AssetID (type 0), "u||domain||username" for a
/// directory user (1), "hdu||userid" for a helpdesk user (2), "hdi||ticketid" for a ticket (3) or
/// "cal||eventid" for a calendar event (4). Anything else, or something the user may not see, is
/// type 99, which renders no card. The row shown is DsAsset.Rows[0] whatever the type.
/// </summary>
public class hoverasset : NoViewStatePage, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Asset relation row, hidden at the start of every request and shown only when LoadAsset finds
    /// relations.
    /// </summary>
    protected HtmlTableRow assetrelationsdiv;
    protected Repeater relationsrepeateruser;
    /// <summary>
    /// User relation row, shown only when LoadUser binds at least one related asset.
    /// </summary>
    protected HtmlTableRow userrelationsdiv;

    /// <summary>
    /// Starts as an empty table, so markup that reads DsAsset.Rows sees zero rows when no loader
    /// runs or a loader returns early.
    /// </summary>
    public DataTable DsAsset = new DataTable();
    public DataTable dsAssetRelations = new DataTable();
    /// <summary>
    /// Filled only for a directory user: the asset of that user's most recent logon, at most one
    /// row.
    /// </summary>
    public DataTable lastlogon = new DataTable();
    /// <summary>
    /// Ticket subscriber names and subscription types, ordered by name. Only LoadTicket fills it.
    /// </summary>
    public DataTable subscribers = new DataTable();
    /// <summary>
    /// Stays 99 unless a loader runs. Each loader sets its own type before querying, so an empty
    /// DsAsset can come with any type.
    /// </summary>
    public int type = 99;
    /// <summary>
    /// Set only for tickets: 0 when the user has edit rights, 2 otherwise.
    /// </summary>
    public int subtype;
    /// <summary>
    /// Stay 0 unless LoadAsset or LoadTicket sets them, and each loader fills only some of them.
    /// </summary>
    public int notes, agentnotes, children, tasks, comments, docs, deploym;
    /// <summary>
    /// For an asset, true when it is the child in a type 14 relation. For an event, it holds
    /// whether the event is editable. showpriority comes from the helpdesk setup table for tickets.
    /// </summary>
    public bool inlocation, showpriority;
    /// <summary>The ticket card's picture tiles: the requester and up to three related users; "" for none.</summary>
    public string[] metroimgs = { "", "", "", "" };

    protected void Page_Load(object sender, EventArgs e)
    {
        // A missing comp becomes "", which fails every test below, so the page renders with type
        // 99.
        string comp = Request["comp"] ?? "";
        WebUser user = GARTATRO.User.Current();
        int id;
        // Both relation rows are hidden first. Only LoadAsset and LoadUser can show them again.
        assetrelationsdiv.Visible = false;
        userrelationsdiv.Visible = false;
        // A comp that is a whole integer is taken as an AssetID, read only with the ViewAssets
        // permission.
        if (int.TryParse(comp, out id))
        {
            if (user.IsInRole(Permission.ViewAssets))
                LoadAsset(id);
        }
        else if (comp.StartsWith("u||"))
        {
            // The split must give exactly three parts. For example, "u||CORP||jdoe" gives "u",
            // "CORP" and "jdoe". A username containing "||" gives more parts and is rejected.
            string[] parts = comp.Split(new[] { "||" }, StringSplitOptions.None);
            if (parts.Length == 3 && user.IsInRole(Permission.ViewUsers))
                LoadUser(parts[1], parts[2]);
        }
        else if (comp.Length > 5 && int.TryParse(comp.Substring(5), out id))
        {
            // Agents may see any helpdesk user; anyone else may see only their own record.
            if (comp.StartsWith("hdu||") && (user.IsAgent() || user.UserID == id))
                LoadHelpdeskUser(id);
            else if (comp.StartsWith("hdi||") && TicketController.HasTicketAccess(id, false))
                LoadTicket(id);
            else if (comp.StartsWith("cal||") && user.IsAgent() && user.IsInRole(Permission.GlobalCalender))
                LoadEvent(id);
        }
    }

    private static int Count(string sql, object id)
    {
        return Convert.ToInt32(DB.ExecuteScalar(sql, DB.NewDBParameter("@id", id)));
    }

    private void LoadAsset(int assetId)
    {
        // type is set before the query, so an unknown AssetID still leaves type 0 with an empty
        // DsAsset.
        type = 0;
        IDbDataParameter[] p = { DB.NewDBParameter("@assetid", assetId) };
        DsAsset = DB.ExecuteDataset(@"SELECT tblAssets.AssetID, tblAssets.AssetName AS Assetname, tblAssets.Assettype, tsysAssetTypes.AssetTypeIcon16 AS AssettypeIcon16,
                tsysAssetTypes.AssetTypeIcon48 AS AssettypeIcon48, tsysAssetTypes.AssetTypename AS assettypename, tblAssets.Description, tblADusers.Displayname,
                tblAssets.Domain, tblAssets.Firstseen AS [first seen], tblAssets.FQDN AS fqdn, tblAssets.IPAddress AS [IP Address], tsysIPLocations.IPLocation AS iplocation,
                tblAssets.Lastseen AS lastseen, tblAssets.Lasttried, tblAssets.Mac AS mac, tblAssetCustom.Manufacturer, tblAssetCustom.Model, tsysOS.OSname AS OS,
                tblLinuxSystem.OSRelease, tblAssets.SP, tblAssetCustom.State AS state, tblState.Statename, tblComputersystem.SystemType AS systemtype,
                tblMacOSInfo.SystemVersion, tblAssets.Userdomain, tblAssets.Username
            FROM tblAssets INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID
                INNER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype
                LEFT OUTER JOIN tblState ON tblState.State = tblAssetCustom.State
                LEFT OUTER JOIN tsysOS ON tsysOS.OScode = tblAssets.OScode
                LEFT OUTER JOIN tsysIPLocations ON tsysIPLocations.LocationID = tblAssets.LocationID
                LEFT OUTER JOIN tblADusers ON tblADusers.Userdomain = tblAssets.Userdomain AND tblADusers.Username = tblAssets.Username
                LEFT OUTER JOIN tblComputersystem ON tblComputersystem.AssetID = tblAssets.AssetID
                LEFT OUTER JOIN tblMacOSInfo ON tblMacOSInfo.AssetID = tblAssets.AssetID
                LEFT OUTER JOIN tblLinuxSystem ON tblLinuxSystem.AssetID = tblAssets.AssetID
            WHERE tblAssets.AssetID = @assetid", p);
        // An unknown asset stops here: no relations are loaded and all counters stay 0.
        if (DsAsset.Rows.Count == 0)
            return;

        // Relations to other assets (either side) and to users, as the asset page lists them.
        dsAssetRelations = DB.ExecuteDataset(@"SELECT tsysAssetRelationTypes.Name AS Type, tsysAssetRelationTypes.RelationTypeIcon16 AS iconType, tblAssetRelations.Comments,
                0 AS isuser, '' AS udom, '' AS uname, tblAssets.AssetUnique AS fullassetname, tblAssets.AssetName AS assetname, tsysAssetTypes.AssetTypeIcon16 AS icon, tblAssets.AssetID AS otherassetid
            FROM tblAssetRelations INNER JOIN tsysAssetRelationTypes ON tsysAssetRelationTypes.RelationTypeID = tblAssetRelations.Type
                INNER JOIN tblAssets ON tblAssets.AssetID = tblAssetRelations.ChildAssetID INNER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype
            WHERE tblAssetRelations.ParentAssetID = @assetid
            UNION ALL
            SELECT tsysAssetRelationTypes.ReverseName, tsysAssetRelationTypes.RelationTypeIcon16, tblAssetRelations.Comments,
                0, '', '', tblAssets.AssetUnique, tblAssets.AssetName, tsysAssetTypes.AssetTypeIcon16, tblAssets.AssetID
            FROM tblAssetRelations INNER JOIN tsysAssetRelationTypes ON tsysAssetRelationTypes.RelationTypeID = tblAssetRelations.Type
                INNER JOIN tblAssets ON tblAssets.AssetID = tblAssetRelations.ParentAssetID INNER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype
            WHERE tblAssetRelations.ChildAssetID = @assetid
            UNION ALL
            SELECT tsysAssetRelationTypes.Name, tsysAssetRelationTypes.RelationTypeIcon16, tblAssetUserRelations.Comments, 1, tblAssetUserRelations.Userdomain,
                tblAssetUserRelations.Username, tblAssetUserRelations.Username,
                CASE WHEN tblADusers.Displayname IS NULL OR tblADusers.Displayname = '' THEN tblAssetUserRelations.Username ELSE tblADusers.Displayname END, '', 0
            FROM tblAssetUserRelations INNER JOIN tsysAssetRelationTypes ON tsysAssetRelationTypes.RelationTypeID = tblAssetUserRelations.Type
                LEFT OUTER JOIN tblADusers ON tblADusers.Userdomain = tblAssetUserRelations.Userdomain AND tblADusers.Username = tblAssetUserRelations.Username
            WHERE tblAssetUserRelations.AssetID = @assetid", DB.NewDBParameter("@assetid", assetId));
        foreach (DataRow relation in dsAssetRelations.Rows)
            if (relation["isuser"].ToString() == "1")
                relation["fullassetname"] = relation["udom"] + "\\" + relation["uname"];
        assetrelationsdiv.Visible = dsAssetRelations.Rows.Count > 0;

        // Relation type 14 is counted from both sides: rows where this asset is the parent set
        // children, and rows where it is the child set inlocation.
        children = Count("SELECT COUNT(*) FROM tblAssetRelations WHERE ParentAssetID = @id AND Type = 14", assetId);
        inlocation = Count("SELECT COUNT(*) FROM tblAssetRelations WHERE ChildAssetID = @id AND Type = 14", assetId) > 0;
        tasks = Count("SELECT COUNT(*) FROM htblticketasset WHERE assetid = @id", assetId);
        comments = Count("SELECT COUNT(*) FROM tblAssetComments WHERE AssetID = @id", assetId);
        docs = Count("SELECT COUNT(*) FROM tblAssetDocs WHERE AssetID = @id", assetId);
        deploym = Count("SELECT COUNT(*) FROM tsysDeploymentLogs WHERE AssetID = @id", assetId);
    }

    private void LoadUser(string userdomain, string username)
    {
        // The user is matched on domain and username together. A missing user returns with an
        // empty DsAsset, and the relation row stays hidden.
        type = 1;
        DsAsset = DB.ExecuteDataset(@"SELECT Userdomain, Username, Displayname, Email AS email, Description, OU, Telephone, whenCreated, whenChanged
            FROM tblADusers WHERE Userdomain = @domain AND Username = @name",
            DB.NewDBParameter("@domain", userdomain), DB.NewDBParameter("@name", username));
        if (DsAsset.Rows.Count == 0)
            return;
        // TOP 1 with Logontime DESC keeps only the latest logon. No logon leaves lastlogon empty.
        lastlogon = DB.ExecuteDataset(@"SELECT TOP 1 tblAssets.AssetID, tblAssets.AssetUnique FROM tblCPlogoninfo INNER JOIN tblAssets ON tblAssets.AssetID = tblCPlogoninfo.AssetID
            WHERE tblCPlogoninfo.Domain = @domain AND tblCPlogoninfo.Username = @name ORDER BY tblCPlogoninfo.Logontime DESC",
            DB.NewDBParameter("@domain", userdomain), DB.NewDBParameter("@name", username));
        // ReverseName names the relation from the user's side. The rows are sorted by asset name
        // for the repeater.
        DataTable relations = DB.ExecuteDataset(@"SELECT tblAssetUserRelations.Comments, tsysAssetRelationTypes.RelationTypeIcon16 AS iconType, tsysAssetRelationTypes.ReverseName AS Type,
                tsysAssetTypes.AssetTypeIcon16 AS icon, tblAssets.AssetUnique AS assetnamefull, tblAssets.AssetID AS otherassetid, tblAssets.AssetName AS assetname
            FROM tblAssetUserRelations INNER JOIN tsysAssetRelationTypes ON tsysAssetRelationTypes.RelationTypeID = tblAssetUserRelations.Type
                INNER JOIN tblAssets ON tblAssets.AssetID = tblAssetUserRelations.AssetID INNER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype
            WHERE tblAssetUserRelations.Userdomain = @domain AND tblAssetUserRelations.Username = @name ORDER BY tblAssets.AssetName",
            DB.NewDBParameter("@domain", userdomain), DB.NewDBParameter("@name", username));
        relationsrepeateruser.DataSource = relations;
        relationsrepeateruser.DataBind();
        userrelationsdiv.Visible = relations.Rows.Count > 0;
    }

    private void LoadHelpdeskUser(int userId)
    {
        type = 2;
        // No row check follows, so an unknown userid leaves DsAsset empty with type 2.
        DsAsset = DB.ExecuteDataset(@"SELECT userid, name, username, userdomain, img, description, address, telephone, email, mobile, fax, company, info
            FROM htblusers WHERE userid = @id", DB.NewDBParameter("@id", userId));
    }

    private void LoadTicket(int ticketId)
    {
        // slatime uses slainitial when resolvecalc is 0 and slaresolved otherwise. The
        // dateadd/datediff pair trims the remaining time to whole minutes. flagcolor buckets the
        // days until flaggeddate: blue when unset (the 1900-01-01 value), red under 3 (overdue
        // included), orange under 8, yellow under 31, purple beyond. A flag 5 days ahead is
        // orange.
        type = 3;
        // The SLA and follow-up columns are worked out as the ticket list does it (WS.HelpdeskActions).
        DsAsset = DB.ExecuteDataset(@"SELECT htblticket.ticketid, htblticket.subject, htblticket.date, htblticket.updated, htblticket.ticketstateid, htblticket.tickettypeid,
                htblticket.ispersonal, htblticket.flagged, htblticket.slaname, htblticket.resolvecalc AS slatype,
                CASE WHEN htblticket.resolvecalc = 0 THEN dateadd(minute, datediff(minute, 0, htblticket.slainitial - GETDATE()), 0) ELSE dateadd(minute, datediff(minute, 0, htblticket.slaresolved - GETDATE()), 0) END AS slatime,
                CASE WHEN htblticket.flaggeddate = '1900-01-01 00:00:00.000' THEN '' ELSE DATEDIFF(day,GETDATE(),htblticket.flaggeddate) END AS fld,
                CASE WHEN htblticket.flaggeddate = '1900-01-01 00:00:00.000' THEN 'blue' WHEN DATEDIFF(day,GETDATE(),htblticket.flaggeddate) < 3 THEN 'red' WHEN DATEDIFF(day,GETDATE(),htblticket.flaggeddate) < 8 THEN 'orange' WHEN DATEDIFF(day,GETDATE(),htblticket.flaggeddate) < 31 THEN 'yellow' ELSE 'purple' END AS flagcolor,
                fromuser.userid AS fromuserid, fromuser.name AS fromname, fromuser.username AS fromusername, fromuser.userdomain AS fromuserdomain,
                agentuser.userid AS agentuserid, agentuser.name AS agentname, agentuser.username AS agentusername, agentuser.userdomain AS agentuserdomain,
                htblpriorities.color AS prioritycolor, htblsource.icon AS sourceicon, htblticketteam.teamid, htblteams.color AS teamcolor
            FROM htblticket LEFT OUTER JOIN htblusers AS fromuser ON fromuser.userid = htblticket.fromuserid
                LEFT OUTER JOIN htblagents ON htblagents.agentid = htblticket.agentid
                LEFT OUTER JOIN htblusers AS agentuser ON agentuser.userid = htblagents.userid
                LEFT OUTER JOIN htblpriorities ON htblpriorities.priority = htblticket.priority
                LEFT OUTER JOIN htblsource ON htblsource.sourceid = htblticket.sourceid
                LEFT OUTER JOIN htblticketteam ON htblticketteam.ticketid = htblticket.ticketid
                LEFT OUTER JOIN htblteams ON htblteams.teamid = htblticketteam.teamid
            WHERE htblticket.ticketid = @id", DB.NewDBParameter("@id", ticketId));
        if (DsAsset.Rows.Count == 0)
            return;
        DataRow ticket = DsAsset.Rows[0];
        // The outer joins can return NULL here. Replacing NULL with false lets the markup treat
        // both columns as booleans.
        if (ticket["flagged"] == DBNull.Value) ticket["flagged"] = false;
        if (ticket["ispersonal"] == DBNull.Value) ticket["ispersonal"] = false;
        // Without a deadline there is no time to show, so the SLA row is left out.
        if (ticket["slatime"] == DBNull.Value) ticket["slaname"] = "";

        // 0: the user may change the ticket; 2: may only see it (no edit link, no subscribers).
        subtype = TicketController.HasEditRights(ticketId) ? 0 : 2;
        // Reads the first row of the cached helpdesk setup table. bool.Parse accepts only "True"
        // or "False" text and throws a FormatException otherwise.
        showpriority = bool.Parse(((DataTable)Application["hdsetup"]).Rows[0]["showpriority"].ToString());
        // Note type 1 and note type 2 are counted separately into notes and agentnotes.
        notes = Count("SELECT COUNT(*) FROM htblnotes WHERE ticketid = @id AND notetype = 1", ticketId);
        agentnotes = Count("SELECT COUNT(*) FROM htblnotes WHERE ticketid = @id AND notetype = 2", ticketId);
        children = Count("SELECT COUNT(*) FROM htblticketasset WHERE ticketid = @id", ticketId);
        tasks = Count("SELECT COUNT(*) FROM htblschedule WHERE ticketid = @id", ticketId);
        subscribers = DB.ExecuteDataset(@"SELECT htblusers.name, htblticketsubscribers.type FROM htblticketsubscribers
                INNER JOIN htblagents ON htblagents.agentid = htblticketsubscribers.agentid INNER JOIN htblusers ON htblusers.userid = htblagents.userid
            WHERE htblticketsubscribers.ticketid = @id ORDER BY htblusers.name", DB.NewDBParameter("@id", ticketId));

        // sortorder 0 puts the requester first. Related users follow, sorted by name.
        DataTable pictures = DB.ExecuteDataset(@"SELECT htblusers.userid, htblusers.name, htblusers.username, htblusers.userdomain, htblusers.img, 0 AS sortorder FROM htblusers
                INNER JOIN htblticket ON htblticket.fromuserid = htblusers.userid WHERE htblticket.ticketid = @id
            UNION SELECT htblusers.userid, htblusers.name, htblusers.username, htblusers.userdomain, htblusers.img, 1 FROM htblusers
                INNER JOIN htblticketuserrelation ON htblticketuserrelation.userid = htblusers.userid WHERE htblticketuserrelation.ticketid = @id
            ORDER BY sortorder, name", DB.NewDBParameter("@id", ticketId));
        // At most four tiles are filled. Slots beyond the number of rows keep "".
        for (int i = 0; i < pictures.Rows.Count && i < 4; i++)
        {
            DataRow p = pictures.Rows[i];
            // Falls back to the name without "#" when the username is empty. For example, "Desk
            // #1" becomes "Desk 1" and is encoded as "Desk+1". The separators are written as &amp;
            // because the URL goes into HTML markup.
            metroimgs[i] = General.PathPrefix() + "Thumbnail.aspx?user=" + HttpUtility.UrlEncode(p["username"].ToString() != "" ? p["username"].ToString() : p["name"].ToString().Replace("#", ""))
                + "&amp;domain=" + HttpUtility.UrlEncode(p["userdomain"].ToString()) + "&amp;size=25&amp;uid=" + p["userid"] + "&amp;file=" + HttpUtility.UrlEncode(p["img"].ToString());
        }
    }

    private void LoadEvent(int eventId)
    {
        type = 4;
        // A missing, deleted or invisible event returns with type 4 and an empty DsAsset.
        Event ev = EventController.GetCachedEvent(eventId);
        if (ev == null || ev.Deleted || !EventController.IsEventVisible(ev))
            return;
        // The card's edit link.
        inlocation = EventController.IsEventEditable(ev);

        // Agent names are joined with ", " into the single agents column.
        List<string> agents = new List<string>();
        foreach (EventAgent agent in ev.Agents.Values)
            agents.Add(agent.Agent.Name);
        // Builds a one-row table in the column layout the markup reads. Rows.Add fills columns by
        // position, so the ten string columns and then date, enddate, enddate2, allday and
        // ticketid must match the value order below.
        foreach (string column in new[] { "title", "summary", "color", "name", "agents", "ends", "repeatid", "occurrences", "description", "subject" })
            DsAsset.Columns.Add(column);
        DsAsset.Columns.Add("date", typeof(DateTime));
        DsAsset.Columns.Add("enddate", typeof(DateTime));
        DsAsset.Columns.Add("enddate2", typeof(DateTime));
        DsAsset.Columns.Add("allday", typeof(bool));
        DsAsset.Columns.Add("ticketid", typeof(int));
        // ends and repeatid stay "" for a single event. A repeating event gets its end type and
        // its own EventID.
        DsAsset.Rows.Add(ev.Title, ev.Summary, ev.EventType == null ? "" : ev.EventType.Color, ev.EventType == null ? "" : ev.EventType.GetNameTranslation(),
            string.Join(", ", agents), ev.IsRepeating ? ev.EndType.ToString() : "", ev.IsRepeating ? ev.EventID.ToString() : "", ev.Occurences.ToString(),
            ev.Description, ev.Subject, ev.Start, ev.End, ev.RepeatEndDate, ev.IsAllDay, ev.TicketID);
    }
}
