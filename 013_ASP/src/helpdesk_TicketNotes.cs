using System;
using System.Data;
using System.Linq;
using GARTATRO;
using GARTATRO.Controllers;
using GARTATRO.WS;

/// <summary>
/// The data of helpdesk/TicketNotes.aspx: the notes of ticket tid (a page of them with page), for
/// users who may see the ticket.
/// </summary>
public partial class helpdesk_TicketNotes : System.Web.SessionState.IRequiresSessionState
{
    protected DataTable notes = new DataTable(), ticketdata = new DataTable();
    // 0: full rights; else the agent's subscription (1 secondary agent, 2 internal notes only, 3 watch only)
    protected int subtype;

    public helpdesk_TicketNotes()
    {
        // The page has no markup file, so its path (which ResolveUrl works from) is set here.
        AppRelativeVirtualPath = "~/helpdesk/TicketNotes.aspx";
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        int tid, page;
        if (!int.TryParse(Request["tid"], out tid) || !TicketController.HasTicketAccess(tid, false))
            return;
        WebUser user = GARTATRO.User.Current();
        ticketdata = HelpdeskActions.NoNullFlags(DB.ExecuteDataset(@"SELECT htblticket.agentid, htblticketteam.teamid, htblsetup.showagentnotes, htbltickettypes.timeworked
            FROM htblticket LEFT OUTER JOIN htblticketteam ON htblticketteam.ticketid = htblticket.ticketid
            LEFT OUTER JOIN htbltickettypes ON htbltickettypes.tickettypeid = htblticket.tickettypeid, htblsetup WHERE htblticket.ticketid = @p1", DB.NewDBParameter("@p1", tid)), "timeworked");
        if (user.IsAgent() && !TicketController.HasEditRights(tid))
            subtype = GARTATRO.Utils.FixDbNull<int>(DB.ExecuteScalar("SELECT TOP 1 [type] FROM htblticketsubscribers WHERE ticketid = @p1 AND agentid = @p2",
                DB.NewDBParameter("@p1", tid), DB.NewDBParameter("@p2", user.AgentID)));
        notes = HelpdeskActions.GetTicketNotes(tid);
        if (int.TryParse(Request["page"], out page) && page > 0)
            notes = notes.Rows.Count <= (page - 1) * 20 ? notes.Clone() : notes.AsEnumerable().Skip((page - 1) * 20).Take(20).CopyToDataTable();
    }
}
