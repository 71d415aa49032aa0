using System;
using System.Data;
using System.Web.UI.HtmlControls;
using GARTATRO;
using GARTATRO.Controllers;

/// <summary>
/// The forms of helpdesk/HelpdeskActions.aspx and its loading: the saves of its popups and its
/// script calls go to WS.HelpdeskActions.Load; the note and description popups get their text.
/// </summary>
public partial class helpdesk_HelpdeskActions : System.Web.SessionState.IRequiresSessionState
{
    protected HtmlForm frmAssignTicket, frmchangetypes, frmchangepriorities, frmrenamefilter, addassetfrm, edittickfrm, selectknowledgefrm, editnotefrm;
    protected HtmlForm frmedittickclient, editnotehistoryfrm, changeslafrm, customslafrm, customfieldselect, duplicateticketfrm, addfromoutsidefrm;
    protected HtmlForm addassetnewticketfrm, selectclientfrm, removeccclientfrm, frmSelectSubscriber, submitemailfrm, selecttemplatefrm, changefooterfrm;
    protected HtmlForm frmAddSubscription, frmAddCustomFollowup, addtemplatefrm, addclientfrm, frmChangeteams, frmEditDescription, editsubjecthistoryfrm;
    protected HtmlForm settimeworkedfrm, selectcustomfieldsfrm, frmchangetemplatetext;
    // The text the note (editnote) or description (editdescription) popup edits
    protected string strdata = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        GARTATRO.WS.HelpdeskActions.Load(sender, e);
        if (IsPostBack || (Request["action"] != "editnote" && Request["action"] != "editdescription"))
            return;
        DataTable note = DB.ExecuteDataset("SELECT ticketid, note FROM htblnotes WHERE " + (Request["action"] == "editnote" ? "noteid = @p1" : "ticketid = @p1 AND notetype = 3"),
            DB.NewDBParameter("@p1", Request["id"]));
        if (note.Rows.Count > 0 && TicketController.HasTicketAccess((int)note.Rows[0]["ticketid"], true))
            strdata = note.Rows[0]["note"].ToString();
    }
}
