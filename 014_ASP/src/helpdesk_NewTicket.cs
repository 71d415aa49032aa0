using System;
using System.Data;
using GARTATRO;
using GARTATRO.WS;

/// <summary>
/// The data of the new ticket form: the asset (aid) and the user (uid) it starts with. The form
/// posts back here, and the ticket is made (WS.HelpdeskActions.AddTicket).
/// </summary>
public partial class helpdesk_NewTicket : System.Web.SessionState.IRequiresSessionState
{
    // The asset the ticket is about (AssetID, AssetName, Domain, AssetTypeIcon10), or no row
    public DataTable asset = new DataTable();
    // The user the ticket is for (userid, userdomain, username, name), or no row
    public DataTable foruser = new DataTable();
    public bool rendercustomheader;

    public helpdesk_NewTicket()
    {
        // The page has no markup file, so its path (which ResolveUrl works from) is set here.
        AppRelativeVirtualPath = "~/helpdesk/NewTicket.aspx";
    }

    protected void Page_PreInit(object sender, EventArgs e)
    {
        helpdesk_helpdesk.PreparePage(this);
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (Request.HttpMethod == "POST")
        {
            HelpdeskActions.AddTicket();
            Response.End();
        }
        rendercustomheader = GARTATRO.Utils.FixDbNull<bool>(((DataTable)Application["hdlook"]).Rows[0]["customheader"]);
        int id;
        if (int.TryParse(Request["aid"], out id))
            asset = DB.ExecuteDataset("SELECT tblAssets.AssetID, tblAssets.AssetName, tblAssets.Domain, tsysAssetTypes.AssetTypeIcon10 FROM tblAssets INNER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype WHERE tblAssets.AssetID = @p1",
                DB.NewDBParameter("@p1", id));
        if (int.TryParse(Request["uid"], out id) && (GARTATRO.User.Current().IsAgent() || (bool)((DataTable)Application["hdsetup"]).Rows[0]["allowselectotheruser"]))
            foruser = DB.ExecuteDataset("SELECT userid, userdomain, username, name FROM htblusers WHERE userid = @p1", DB.NewDBParameter("@p1", id));
    }
}
