/*
 * Loads ticket tid and its related data into the DataTables and fields the page shows, all in
 * Page_Load. Access is checked first. When the ticket can't be seen or does not exist,
 * ticketdetails becomes a one-row table holding only the id, hasaccess is false and every other
 * table stays empty. Otherwise it reads the requester and his ticket count, the CC users, assets,
 * the latest history entry, custom fields and notes. The event and event agent tables are built
 * from the cached events and linked by scheduleid.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Web.UI.HtmlControls;
using GARTATRO;
using GARTATRO.Controllers;
using GARTATRO.Models;
using GARTATRO.WS;

/// <summary>
/// The data of helpdesk/PrintPreview.aspx: ticket tid with its user, CC users, assets, events and
/// notes, for users who may see it (others get only its number and "Access denied").
/// </summary>
public partial class helpdesk_PrintPreview
{
    protected HtmlForm form1;
    /// <summary>
    /// These tables start out empty, so the page can still read them when access is denied.
    /// </summary>
    protected DataTable ticketdetails = new DataTable(), user = new DataTable(), ccusers = new DataTable(), assets = new DataTable(), schedule = new DataTable();
    protected DataTable agents = new DataTable(), notes = new DataTable(), customfields = new DataTable(), lastupdater = new DataTable(), hdheader;
    /// <summary>
    /// hdSettings is the first row of the application's hdsetup table, and hdheader is the whole
    /// hdlook table.
    /// </summary>
    protected DataRow hdSettings;
    /// <summary>
    /// hdlogo stays empty when there is no logo file.
    /// </summary>
    protected string hdlogo = "";
    protected bool hasaccess;
    // The number of tickets of the ticket's user, the first and the last
    protected int nroftickets;
    /// <summary>
    /// These stay at their default value when the requester has no counted tickets.
    /// </summary>
    protected DateTime firstticket, lastticket;

    public helpdesk_PrintPreview()
    {
        // The page has no markup file, so its path (which ResolveUrl works from) is set here.
        AppRelativeVirtualPath = "~/helpdesk/PrintPreview.aspx";
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        hdheader = (DataTable)Application["hdlook"];
        hdSettings = ((DataTable)Application["hdsetup"]).Rows[0];
        string logos = Server.MapPath("~/helpdesk/logo");
        // Only the name of the first file in the logo folder is kept, or "" when the folder is
        // empty.
        if (Directory.Exists(logos))
            hdlogo = Path.GetFileName(Directory.GetFiles(logos).FirstOrDefault() ?? "");
        int tid;
        // A missing or non-numeric tid leaves tid at 0.
        int.TryParse(Request["tid"], out tid);
        hasaccess = TicketController.HasTicketAccess(tid, false);
        if (hasaccess)
            ticketdetails = HelpdeskActions.NoNullFlags(DB.ExecuteDataset(@"SELECT htblticket.ticketid, htblticket.subject, htblticket.date, htblticket.agentinitiated, htblticket.ticketstateid,
                    htblticket.tickettypeid, htblticket.agentid, htblticket.fromuserid, htblsource.icon AS sourceicon, htblsource.name AS sourcename, agentuser.name AS agentname,
                    agentuser.email AS agentemail, htblticketteam.teamid, htblteams.color AS teamcolor, description.note AS description, fromuser.name AS fromname,
                    fromuser.username AS fromusername, fromuser.email AS fromemail
                FROM htblticket LEFT OUTER JOIN htblusers AS fromuser ON fromuser.userid = htblticket.fromuserid LEFT OUTER JOIN htblsource ON htblsource.sourceid = htblticket.sourceid
                    LEFT OUTER JOIN htblagents ON htblagents.agentid = htblticket.agentid LEFT OUTER JOIN htblusers AS agentuser ON agentuser.userid = htblagents.userid
                    LEFT OUTER JOIN htblticketteam ON htblticketteam.ticketid = htblticket.ticketid LEFT OUTER JOIN htblteams ON htblteams.teamid = htblticketteam.teamid
                    LEFT OUTER JOIN htblnotes AS description ON description.ticketid = htblticket.ticketid AND description.notetype = 3
                WHERE htblticket.ticketid = @p1", DB.NewDBParameter("@p1", tid)), "agentinitiated");
        // No rows means either that access was denied (the table is still empty) or that the
        // ticket does not exist. Adding the ticketid column and row lets the page still show the
        // number.
        if (ticketdetails.Rows.Count == 0)
        {
            hasaccess = false;
            ticketdetails.Columns.Add("ticketid", typeof(int));
            ticketdetails.Rows.Add(tid);
            return;
        }
        DataRow ticket = ticketdetails.Rows[0];
        user = DB.ExecuteDataset("SELECT userid, name, email, username, userdomain, address, company, department, telephone, mobile, info FROM htblusers WHERE userid = @p1",
            DB.NewDBParameter("@p1", ticket["fromuserid"]));
        // Spam tickets are not counted. With no tickets MIN and MAX are NULL, so the dates are
        // read only when the count is above 0.
        DataRow tickets = DB.ExecuteDataset("SELECT COUNT(*) AS nr, MIN([date]) AS firstdate, MAX([date]) AS lastdate FROM htblticket WHERE fromuserid = @p1 AND spam <> 1",
            DB.NewDBParameter("@p1", ticket["fromuserid"])).Rows[0];
        nroftickets = Convert.ToInt32(tickets["nr"]);
        if (nroftickets > 0)
        {
            firstticket = (DateTime)tickets["firstdate"];
            lastticket = (DateTime)tickets["lastdate"];
        }
        // CC users are the ticket's related users, sorted by name.
        ccusers = DB.ExecuteDataset(@"SELECT htblusers.userid, htblusers.name, htblusers.email, htblusers.username, htblusers.userdomain FROM htblticketuserrelation
            INNER JOIN htblusers ON htblusers.userid = htblticketuserrelation.userid WHERE htblticketuserrelation.ticketid = @p1 ORDER BY htblusers.name", DB.NewDBParameter("@p1", tid));
        assets = DB.ExecuteDataset(@"SELECT tblassets.AssetName, tsysassettypes.AssetTypeIcon10 FROM htblticketasset INNER JOIN tblassets ON tblassets.AssetID = htblticketasset.assetid
            LEFT OUTER JOIN tsysassettypes ON tsysassettypes.AssetType = tblassets.Assettype WHERE htblticketasset.ticketid = @p1 ORDER BY tblassets.AssetName", DB.NewDBParameter("@p1", tid));
        // lastupdater holds at most one row, the newest history entry with its user's name.
        lastupdater = DB.ExecuteDataset(@"SELECT TOP 1 htblhistory.date, htblusers.name FROM htblhistory INNER JOIN htblusers ON htblusers.userid = htblhistory.userid
            WHERE htblhistory.ticketid = @p1 ORDER BY htblhistory.date DESC", DB.NewDBParameter("@p1", tid));
        customfields = HelpdeskActions.GetTicketCustomFieldValues(tid, true);
        notes = HelpdeskActions.GetTicketNotes(tid);

        // One row per cached event of the ticket that is not deleted, ordered by start, with "" as
        // the colour when the event has no type. The agents table gets one row per event agent
        // with the same scheduleid.
        schedule.Columns.Add("scheduleid", typeof(int));
        schedule.Columns.Add("title");
        schedule.Columns.Add("description");
        schedule.Columns.Add("color");
        agents.Columns.Add("scheduleid", typeof(int));
        agents.Columns.Add("agentname");
        foreach (Event ev in EventController.GetCachedEvents().Values.Where(ev => ev.TicketID == tid && !ev.Deleted).OrderBy(ev => ev.Start))
        {
            schedule.Rows.Add(ev.EventID, ev.Title, ev.Description, ev.EventType == null ? "" : ev.EventType.Color);
            foreach (EventAgent agent in ev.Agents.Values)
                agents.Rows.Add(ev.EventID, agent.Agent.Name);
        }
    }
}
