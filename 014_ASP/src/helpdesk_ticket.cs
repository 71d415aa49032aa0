/*
 * Page_Load checks the tid and the viewer's access, then reads one joined row of ticket details
 * and works out the viewer's rights. Those rights are edit rights, subscription type and whether a
 * note may be added. For agents it also records the ticket in their recently viewed list. After
 * that it fills the tables the markup renders: notes, description attachments, requester, assets,
 * events, the requester's other tickets, subscribers, CC users and custom fields. TicketEvents
 * turns the cached events of the ticket into a table in the same form as the query results. When
 * the id or access check fails, the method returns early and every table keeps its empty default.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using GARTATRO;
using GARTATRO.Controllers;
using GARTATRO.Enums;
using GARTATRO.Models;
using GARTATRO.WS;

/// <summary>
/// Code-behind of helpdesk/ticket.aspx: one ticket (tid) with its notes, files, assets, events,
/// user, CC users, subscribers and custom fields, for users who may see it. For others the page
/// says the ticket does not exist.
/// </summary>
public class helpdesk_ticket : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Each table starts empty so the markup can read it even when Page_Load returns early.
    /// </summary>
    public DataTable ticketdetails = new DataTable(), users = new DataTable(), notes = new DataTable(), files = new DataTable();
    public DataTable asset = new DataTable(), assets = new DataTable(), schedule = new DataTable(), ticketsFromUser = new DataTable();
    public DataTable subscribed = new DataTable(), ccusers = new DataTable(), customfields = new DataTable();
    // 0: full rights; else the agent's subscription (1 secondary agent, 2 internal notes only, 3 watch only)
    public int subtype, independantCFCount, maxnotesperpage = 20;
    /// <summary>
    /// HasEditRights is also true for a secondary agent (subtype 1); systemnotes is true when any
    /// note has userid -1; descriptionaltered is true when htbloldticketdata has rows for the
    /// ticket; requiredFields is true when the ticket type has a field required on closing.
    /// </summary>
    public bool HasEditRights, spam, showpriority, systemnotes, descriptionaltered, requiredFields, interfacelinks, isleader;
    public bool rendercustomheader, mayaddnote, abletoadd;
    // sendstatus: the ticket's image images/s{1 all notes sent, 2 a note not sent}.png
    public string sendstatus = "1", agentimg = "agent.png", descriptionedit = "", timeworkedon = "";
    /// <summary>
    /// These hold the newest note, attachment and schedule ids and the history row count as text,
    /// and stay "0" when the page returns early.
    /// </summary>
    public string historycnt = "0", lastnoteid = "0", lastfile = "0", lastschedule = "0";

    protected void Page_PreInit(object sender, EventArgs e)
    {
        // PreInit is the stage where an ASP.NET page's master and theme may still be changed.
        helpdesk_helpdesk.PreparePage(this);
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        WebUser user = GARTATRO.User.Current();
        helpdesk_helpdesk master = (helpdesk_helpdesk)Master;
        // These master settings are read before the access check, so they are set even when the
        // ticket is not shown.
        showpriority = GARTATRO.Utils.FixDbNull<bool>(master.hdSettings["showpriority"]);
        isleader = master.isleader;
        rendercustomheader = !master.websiteaccess;
        int tid;
        if (!int.TryParse(Request["tid"], out tid) || !TicketController.HasTicketAccess(tid, false))
            return;

        // The flag columns named after the query go through NoNullFlags. The LEFT JOINs to team
        // and description can give more than one row, but only the first is used. calendar,
        // extradata and emailaccount come back as empty text.
        ticketdetails = HelpdeskActions.NoNullFlags(DB.ExecuteDataset(@"SELECT htblticket.ticketid, htblticket.subject, htblticket.date, htblticket.updated, htblticket.ticketstateid,
                htblticket.tickettypeid, htblticket.agentid, htblticket.fromuserid, htblticket.ispersonal, htblticket.agentinitiated, htblticket.spam, hist.userid AS userid_hist,
                fromuser.name AS fromname, fromuser.username AS fromusername, fromuser.userdomain AS fromuserdomain, fromuser.email AS fromemail, agentuser.name AS agentname,
                htbltickettypes.icon AS tickettypeicon, htbltickettypes.timeworked, htbltickettypes.notetype AS defnotetype, htbltickettypes.ignoredefaultstate,
                htblpriorities.color AS prioritycolor, htblsource.icon AS sourceicon, htblticketteam.teamid, htblteams.color AS teamcolor,
                description.note AS description, creator.userid AS creatoruserid, creator.name AS creatorname, '' AS calendar, '' AS extradata, '' AS emailaccount
            FROM htblticket LEFT OUTER JOIN htblusers AS fromuser ON fromuser.userid = htblticket.fromuserid
                LEFT OUTER JOIN htblagents ON htblagents.agentid = htblticket.agentid LEFT OUTER JOIN htblusers AS agentuser ON agentuser.userid = htblagents.userid
                LEFT OUTER JOIN htbltickettypes ON htbltickettypes.tickettypeid = htblticket.tickettypeid
                LEFT OUTER JOIN htblpriorities ON htblpriorities.priority = htblticket.priority LEFT OUTER JOIN htblsource ON htblsource.sourceid = htblticket.sourceid
                LEFT OUTER JOIN htblticketteam ON htblticketteam.ticketid = htblticket.ticketid LEFT OUTER JOIN htblteams ON htblteams.teamid = htblticketteam.teamid
                LEFT OUTER JOIN htblhistory AS hist ON hist.histid = htblticket.histid
                LEFT OUTER JOIN htblnotes AS description ON description.ticketid = htblticket.ticketid AND description.notetype = 3
                LEFT OUTER JOIN htblusers AS creator ON creator.userid = description.userid
            WHERE htblticket.ticketid = @p1", DB.NewDBParameter("@p1", tid)), "ispersonal", "agentinitiated", "spam", "timeworked", "ignoredefaultstate");
        // A ticket that passed the access check but has no row leaves the other tables empty.
        if (ticketdetails.Rows.Count == 0)
            return;
        DataRow ticket = ticketdetails.Rows[0];
        // The direct cast needs a non-null value; spam is one of the columns given to NoNullFlags.
        spam = (bool)ticket["spam"];

        if (user.IsAgent())
        {
            HasEditRights = TicketController.HasEditRights(tid);
            if (!HasEditRights)
                subtype = GARTATRO.Utils.FixDbNull<int>(DB.ExecuteScalar("SELECT TOP 1 [type] FROM htblticketsubscribers WHERE ticketid = @p1 AND agentid = @p2",
                    DB.NewDBParameter("@p1", tid), DB.NewDBParameter("@p2", user.AgentID)));
            // A type 1 subscription grants edit rights, and other types do not. For example, an
            // unassigned agent subscribed as type 1 gets true, while type 2 gets false. Non-agents
            // keep false with subtype 0.
            HasEditRights = HasEditRights || subtype == 1;
            lock (user.Lock_viewedtickets)
            {
                // Removing the ticket first moves a re-viewed ticket to the end with a fresh icon
                // and subject. The list is then capped at 10 by dropping the entry at index 0.
                user.Viewedtickets.Remove(tid);
                user.Viewedtickets.Add(tid, new string[] { ticket["tickettypeicon"].ToString(), ticket["subject"].ToString() });
                if (user.Viewedtickets.Count > 10)
                    user.Viewedtickets.RemoveAt(0);
            }
        }
        // Users may always add notes. Agents may not when they are watch-only (3), and otherwise
        // need the right to create public or internal notes.
        mayaddnote = !user.IsAgent() || (subtype != 3 && (user.IsInRole(Permission.AllowToCreatePublicNotes) || user.IsInRole(Permission.AllowToCreateInternalNotes)));
        // On a closed ticket (state 1), a user may add only if clientclose is set; a user on a
        // closed ticket with clientclose off gets false, while agents are not limited by state.
        abletoadd = mayaddnote && (user.IsAgent() || ticket["ticketstateid"].ToString() != "1" || GARTATRO.Utils.FixDbNull<bool>(master.hdSettings["clientclose"]));
        interfacelinks = GARTATRO.Utils.FixDbNull<bool>(master.hdSettings["kbenabled"]);
        // The assigned agent shows as online when any running session's AgentID matches, compared
        // as text; a missing session map counts as empty.
        if (ticket["agentid"] != DBNull.Value && ((Dictionary<string, WebUser>)Application["runningSessions"] ?? new Dictionary<string, WebUser>()).Values.Any(u => u.AgentID.ToString() == ticket["agentid"].ToString()))
            agentimg = "online.png";

        notes = HelpdeskActions.GetTicketNotes(tid);
        // Only attachments of the description note (notetype 3) are loaded, with a NULL deleted
        // read as 0.
        files = DB.ExecuteDataset(@"SELECT htblattachements.attachmentid, htblattachements.fileid, htblattachements.filename, htblattachements.noteid, ISNULL(htblattachements.deleted, 0) AS deleted,
                htblfiles.uid, htblfiles.bithash FROM htblattachements INNER JOIN htblfiles ON htblfiles.fileid = htblattachements.fileid
                INNER JOIN htblnotes ON htblnotes.noteid = htblattachements.noteid WHERE htblnotes.ticketid = @p1 AND htblnotes.notetype = 3", DB.NewDBParameter("@p1", tid));
        int minutes = 0;
        // The time worked of all notes is summed, and sendstatus becomes 2 once any note has
        // status 2. For example, notes of 30 and 45 minutes give 75.
        foreach (DataRow note in notes.Rows)
        {
            minutes += GARTATRO.Utils.FixDbNull<int>(note["timeworked"]);
            systemnotes = systemnotes || note["userid"].ToString() == "-1";
            if (note["status"].ToString() == "2")
                sendstatus = "2";
        }
        if (minutes > 0)
            timeworkedon = HelpdeskActions.TimeWorkedText(minutes);
        // Scalar subqueries return exactly one row, so Rows[0] exists; a MAX over no rows is NULL
        // and goes through FixDbNull below.
        DataRow last = DB.ExecuteDataset(@"SELECT (SELECT MAX(noteid) FROM htblnotes WHERE ticketid = @p1) AS lastnote,
                (SELECT MAX(htblattachements.attachmentid) FROM htblattachements INNER JOIN htblnotes ON htblnotes.noteid = htblattachements.noteid WHERE htblnotes.ticketid = @p1) AS lastfile,
                (SELECT MAX(scheduleid) FROM htblschedule WHERE ticketid = @p1) AS lastschedule, (SELECT COUNT(*) FROM htblhistory WHERE ticketid = @p1) AS historycnt,
                (SELECT COUNT(*) FROM htbloldticketdata WHERE ticketid = @p1) AS altered", DB.NewDBParameter("@p1", tid)).Rows[0];
        lastnoteid = GARTATRO.Utils.FixDbNull<int>(last["lastnote"]).ToString();
        lastfile = GARTATRO.Utils.FixDbNull<int>(last["lastfile"]).ToString();
        lastschedule = GARTATRO.Utils.FixDbNull<int>(last["lastschedule"]).ToString();
        historycnt = last["historycnt"].ToString();
        descriptionaltered = Convert.ToInt32(last["altered"]) > 0;

        users = DB.ExecuteDataset(@"SELECT name, email, description, address, telephone, mobile, fax, company, department, info, username AS adusername, userdomain AS aduserdomain
            FROM htblusers WHERE userid = @p1", DB.NewDBParameter("@p1", ticket["fromuserid"]));
        // The requester's most recently seen asset is matched by username and domain, and only
        // when the requester has a username.
        if (ticket["fromusername"].ToString() != "")
            asset = DB.ExecuteDataset(@"SELECT TOP 1 tblassets.AssetID, tblassets.AssetName, tblassets.Domain, tsysassettypes.AssetTypeIcon16 FROM tblassets
                INNER JOIN tsysassettypes ON tsysassettypes.AssetType = tblassets.Assettype WHERE tblassets.Username = @p1 AND tblassets.Userdomain = @p2 ORDER BY tblassets.Lastseen DESC",
                DB.NewDBParameter("@p1", ticket["fromusername"]), DB.NewDBParameter("@p2", ticket["fromuserdomain"]));
        assets = DB.ExecuteDataset(@"SELECT tblassets.AssetID, tblassets.AssetName, tsysassettypes.AssetTypeIcon10 FROM htblticketasset INNER JOIN tblassets ON tblassets.AssetID = htblticketasset.assetid
            LEFT OUTER JOIN tsysassettypes ON tsysassettypes.AssetType = tblassets.Assettype WHERE htblticketasset.ticketid = @p1 ORDER BY tblassets.AssetName", DB.NewDBParameter("@p1", tid));
        schedule = TicketEvents(tid);
        // This is every non-spam ticket from the requester, newest first, and the current ticket
        // is among them.
        ticketsFromUser = DB.ExecuteDataset("SELECT ticketid, subject, ticketstateid, [date] FROM htblticket WHERE fromuserid = @p1 AND spam <> 1 ORDER BY [date] DESC", DB.NewDBParameter("@p1", ticket["fromuserid"]));
        subscribed = DB.ExecuteDataset(@"SELECT htblticketsubscribers.subscriberid, htblticketsubscribers.[type], htblusers.userid, htblusers.name, htblusers.username, htblusers.userdomain
            FROM htblticketsubscribers INNER JOIN htblagents ON htblagents.agentid = htblticketsubscribers.agentid INNER JOIN htblusers ON htblusers.userid = htblagents.userid
            WHERE htblticketsubscribers.ticketid = @p1 ORDER BY htblusers.name", DB.NewDBParameter("@p1", tid));
        ccusers = DB.ExecuteDataset(@"SELECT htblusers.userid, htblusers.name, htblusers.username, htblusers.userdomain, htblusers.email, htblusers.address, htblusers.company,
            htblusers.department, htblusers.telephone, htblusers.mobile FROM htblticketuserrelation INNER JOIN htblusers ON htblusers.userid = htblticketuserrelation.userid
            WHERE htblticketuserrelation.ticketid = @p1 ORDER BY htblusers.name", DB.NewDBParameter("@p1", tid));

        // The direct cast needs the ticket to have a type id.
        int typeid = (int)ticket["tickettypeid"];
        customfields = HelpdeskActions.GetTicketCustomFieldValues(tid, true);
        independantCFCount = HDCustomFieldController.GetIndependantCustomFields(tid, typeid).Count;
        TicketType type = TicketTypeController.GetCachedTicketType(typeid);
        // Both the type and its field map are checked for null before the fields are searched.
        requiredFields = type != null && type.CustomFields != null && type.CustomFields.Values.Any(f => f.RequiredOnClosing);
    }

    /// <summary>
    /// The ticket's events as the events tab lists them (repeatid only for repeating ones).
    /// </summary>
    private static DataTable TicketEvents(int tid)
    {
        DataTable events = new DataTable();
        // The first five columns are untyped text; the rows added below must give values in
        // exactly this column order.
        foreach (string column in new[] { "title", "summary", "repeatid", "ends", "occurrences" })
            events.Columns.Add(column);
        events.Columns.Add("scheduleid", typeof(int));
        events.Columns.Add("date", typeof(DateTime));
        events.Columns.Add("enddate", typeof(DateTime));
        events.Columns.Add("enddate2", typeof(DateTime));
        events.Columns.Add("allday", typeof(bool));
        // Deleted events are left out, and the rest are sorted by start. repeatid and ends are
        // empty text for an event that does not repeat.
        foreach (Event ev in EventController.GetCachedEvents().Values.Where(ev => ev.TicketID == tid && !ev.Deleted).OrderBy(ev => ev.Start))
            events.Rows.Add(ev.Title, ev.Summary, ev.IsRepeating ? ev.EventID.ToString() : "", ev.IsRepeating ? ev.EndType.ToString() : "", ev.Occurences.ToString(),
                ev.EventID, ev.Start, ev.End, ev.RepeatEndDate, ev.IsAllDay);
        return events;
    }
}
