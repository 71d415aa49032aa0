using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using GARTATRO;
using GARTATRO.Enums;

/// <summary>
/// A directory user's page, user.aspx?username=&amp;userdomain= (edit=1 to edit): the user's row of
/// tblADusers, or the directory's entry for a user the scans have not found; the helpdesk user of
/// the same name and their tickets, the manager and direct reports, the computers the user logged
/// on to, the groups and the asset relations, and the user actions that may be run.
/// </summary>
public class user : NoViewStatePage
{
    protected DataTable dsuser;
    protected DataTable hduserdata;
    protected DataTable tickets = new DataTable();
    protected DataTable manager;
    protected DataTable underlings;
    protected DataTable logoncomputers;
    protected DataTable DsADgroups;
    protected DataTable DsBasic;
    protected DataTable DsAdvanced;
    protected DataTable DsAssetUserRelations;
    protected DataTable RelationTypes;
    protected bool editing = General.CheckRequest("edit");
    /// <summary>True when the user has a row in tblADusers, false for one only the directory knows.</summary>
    protected bool existsInDatabase;
    /// <summary>True when a picture was uploaded for the user (userpictures/{domain}/{username}.jpg).</summary>
    protected bool customimg;
    /// <summary>The stripe counter of the relations table.</summary>
    protected int Tel;

    private string userdomain;
    private string username;

    protected void Page_Load(object sender, EventArgs e)
    {
        WebUser viewer = GARTATRO.User.Current();
        viewer.CheckRoleRedirect(Permission.ViewUsers);
        if (editing)
            viewer.CheckRoleRedirect(Permission.User_view_edit);
        userdomain = Request["userdomain"] ?? "";
        username = Request["username"] ?? "";

        dsuser = Table("SELECT * FROM tblADusers WHERE Userdomain = @domain AND Username = @username");
        existsInDatabase = dsuser.Rows.Count > 0;
        if (!existsInDatabase)
            DirectoryUser();
        if (dsuser.Rows.Count == 0)
        {
            Response.Redirect("report.aspx?name=allusers");
            return;
        }
        customimg = File.Exists(Server.MapPath("~/userpictures/" + userdomain + "/" + username + ".jpg"));

        hduserdata = Table("SELECT * FROM htblusers WHERE userdomain = @domain AND username = @username");
        if (hduserdata.Rows.Count > 0)
        {
            string[] list = HelpdeskController.GetTicketTableData(0, "Tickets.Hidden = 0 AND Tickets.UserID = @user", null, "ID DESC");
            tickets = HelpdeskController.GetTableData(0, list[0] + "&filter=user:" + hduserdata.Rows[0]["userid"], list[1], list[2]);
        }
        manager = Table(@"SELECT m.Userdomain, m.Username, m.Displayname FROM tblADusers u INNER JOIN tblADusers m ON m.Userdomain = u.ManagerUserdomain AND m.Username = u.ManagerUsername
            WHERE u.Userdomain = @domain AND u.Username = @username");
        underlings = Table("SELECT Userdomain, Username, Displayname FROM tblADusers WHERE ManagerUserdomain = @domain AND ManagerUsername = @username ORDER BY Displayname");
        logoncomputers = Table(@"SELECT tblAssets.AssetID, tblAssets.AssetUnique, MAX(tblCPlogoninfo.Logontime) AS lastlogon, tblAssets.Domain, tblAssets.Description, tsysOS.OSname AS OS, tblAssets.SP
            FROM tblCPlogoninfo INNER JOIN tblAssets ON tblAssets.AssetID = tblCPlogoninfo.AssetID LEFT OUTER JOIN tsysOS ON tsysOS.OScode = tblAssets.OScode
            WHERE tblCPlogoninfo.Domain = @domain AND tblCPlogoninfo.Username = @username
            GROUP BY tblAssets.AssetID, tblAssets.AssetUnique, tblAssets.Domain, tblAssets.Description, tsysOS.OSname, tblAssets.SP ORDER BY lastlogon DESC");
        DsADgroups = Table(@"SELECT tblADGroups.ADGroupID AS id, tblADGroups.Name AS groupname, tblADGroups.Description FROM tblADMembership
            INNER JOIN tblADGroups ON tblADGroups.ADGroupID = tblADMembership.ADGroupID WHERE tblADMembership.Userdomain = @domain AND tblADMembership.Username = @username ORDER BY tblADGroups.Name");
        DsBasic = Table("SELECT ActionID, Description, Action, Icon, Confirmation FROM tsysUserActions WHERE Advanced = 0 ORDER BY Sortorder, Description");
        DsAdvanced = Table("SELECT ActionID, Description, Action, Icon, Confirmation FROM tsysUserActions WHERE Advanced = 1 ORDER BY Sortorder, Description");
        DsAssetUserRelations = Table(@"SELECT tblAssetUserRelations.RelationID, tblAssetUserRelations.StartDate, tblAssetUserRelations.Comments, tsysAssetRelationTypes.RelationTypeIcon16 AS iconType,
                tsysAssetRelationTypes.ReverseName AS Type, tsysAssetTypes.AssetTypeIcon16 AS icon, tblAssets.AssetID, tblAssets.AssetName
            FROM tblAssetUserRelations INNER JOIN tsysAssetRelationTypes ON tsysAssetRelationTypes.RelationTypeID = tblAssetUserRelations.Type
                INNER JOIN tblAssets ON tblAssets.AssetID = tblAssetUserRelations.AssetID LEFT OUTER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype
            WHERE tblAssetUserRelations.Userdomain = @domain AND tblAssetUserRelations.Username = @username ORDER BY tblAssetUserRelations.StartDate");
        RelationTypes = DB.ExecuteDataset("SELECT RelationTypeID, RelationTypeIcon16 AS iconType, ReverseName FROM tsysAssetRelationTypes WHERE RelationTypeID <> 14 ORDER BY ReverseName");
        Response.Cache.SetNoStore();
    }

    /// <summary>Rows of a query on the user: @domain and @username are the user's.</summary>
    private DataTable Table(string sql)
    {
        return DB.ExecuteDataset(sql, DB.NewDBParameter("@domain", userdomain), DB.NewDBParameter("@username", username));
    }

    /// <summary>
    /// The directory's entry of a user the scans have not found, as a row with tblADusers' columns;
    /// dsuser stays empty when the directory has no such user.
    /// </summary>
    private void DirectoryUser()
    {
        Dictionary<string, string> entry = CheckNTUser.GetUser(username, userdomain);
        if (entry == null)
            return;
        DataRow row = dsuser.NewRow();
        row["Userdomain"] = userdomain;
        row["Username"] = entry["name"];
        row["Displayname"] = entry["displayname"];
        row["Email"] = entry["email"];
        row["Description"] = entry["description"];
        dsuser.Rows.Add(row);
    }
}
