/*
 * Loads the data that the print preview renders. For a location request it fetches up to 500 child
 * assets placed under the requested asset. It then attaches to each child a table of its related
 * users, and fetches the requested asset's own row. For any other request type, the public fields
 * keep their empty defaults, and the render code reads them directly.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;

public partial class PrintPreview : GARTATRO.NoViewStatePage
{
    /// <summary>
    /// Starts as an empty table, so the render loop can enumerate it even when no query ran.
    /// </summary>
    public DataTable childassets = new DataTable();
    public DataTable assetdata = new DataTable();
    /// <summary>
    /// Page_Load never changes this value. The render code writes its extra block only when the
    /// value differs from "0;0".
    /// </summary>
    public string relationoffset = "0;0";

    protected void Page_Load(object sender, EventArgs e)
    {
        // The access check runs before any query is made.
        GARTATRO.User.Current().CheckUserWebsiteAccess();

        if (Request["type"] == "location")
        {
            // Joins each relation of Type 14 to its parent asset, which must equal the requested
            // AssetID, and to its child asset. Displayname falls back to domain\name when the
            // directory entry is missing, because of the left join, or when its display name is
            // empty.
            childassets = GARTATRO.DB.ExecuteDataset(@"SELECT TOP 500 tblAssets.AssetID, tblAssets.AssetName, tsysAssetTypes.AssetTypeIcon16 AS Icon, tblAssetRelations.posX, tblAssetRelations.posY, 
                                                tblAssetRelations.RelationID, tblAssets.Username, tblAssets.Userdomain, CASE WHEN tblAdusers.Displayname IS NULL OR tblAdusers.Displayname = '' THEN tblAssets.Userdomain + '\\' + tblAssets.Username ELSE tblAdusers.Displayname END AS Displayname
                                                FROM tblAssetRelations INNER JOIN
                                                      tblAssets AS tblAssets_1 ON tblAssetRelations.ParentAssetID = tblAssets_1.AssetID INNER JOIN
                                                      tblAssets ON tblAssetRelations.ChildAssetID = tblAssets.AssetID INNER JOIN
                                                      tsysAssetTypes ON tblAssets.Assettype = tsysAssetTypes.AssetType LEFT OUTER JOIN
                                                      tblADusers ON tblADusers.Username = tblAssets.Username AND tblADusers.Userdomain = tblAssets.Userdomain
                                                WHERE (tblAssetRelations.Type = 14) AND (tblAssets_1.AssetID = @assetid)",
                                                GARTATRO.DB.NewDBParameter("@assetid", Request["AssetID"]));

            // Adds a column of type DataTable, filled below with one table per child.
            childassets.Columns.Add("relations", typeof(DataTable));
            foreach (DataRow dr in childassets.Rows)
            {

                // Lists distinct users related to the child with Type 12, leaving out the child's
                // own user by comparing concatenated domain and name. For domain "DOM" and name
                // "user1", rows whose concatenation is "DOMuser1" are excluded. This runs one
                // query per child, so up to 500 extra queries per request.
                dr["relations"] = GARTATRO.DB.ExecuteDataset(@"SELECT DISTINCT tblAssetUserRelations.Userdomain, tblAssetUserRelations.Username, CASE WHEN tblAdusers.Displayname IS NULL OR tblAdusers.Displayname = '' THEN tblAdusers.Userdomain + '\\' + tblAdusers.Username ELSE tblAdusers.Displayname END AS Displayname
                                                        FROM tblAssetUserRelations INNER JOIN tblADusers ON tblAssetUserRelations.Userdomain = tblAdusers.Userdomain AND tblAssetUserRelations.Username = tblADusers.Username
                                                        WHERE tblAssetUserRelations.AssetID = @p1 AND tblAssetUserRelations.Type = 12 AND tblAdusers.Userdomain + tblAdusers.Username <> @userdomname", true,
                                                        GARTATRO.DB.NewDBParameter("@p1", dr["AssetID"]),
                                                        GARTATRO.DB.NewDBParameter("@userdomname", dr["Userdomain"].ToString() + dr["Username"].ToString())
                                                        );
            }

            // Fetches the asset's own name, description and LastSeen. The title render reads row 0
            // of this table.
            assetdata = GARTATRO.DB.ExecuteDataset(@"SELECT tblAssets.AssetName, tblAssets.Description, LastSeen FROM tblAssets WHERE (tblAssets.AssetID = @id)", GARTATRO.DB.NewDBParameter("@id", Request["AssetID"]));

        }

    }
}
