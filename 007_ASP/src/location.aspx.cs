/*
 * Builds the data for a location map page from the AssetID in the request. It first loads the
 * assets pinned on that location with their positions, and gives each one a nested table of its
 * own related location assets. It then finds the selected asset's pin position inside its parent
 * map and stores it as "left;top".
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Linq.Expressions;
using GARTATRO;
using GARTATRO.Enums;

public partial class location : GARTATRO.NoViewStatePage
    {
        /// <summary>The script function the map's pins call.</summary>
        public string function;
        /// <summary>The assets placed on the map, each with its related assets (column "relations").</summary>
        public DataTable childassets;
        /// <summary>The selected asset's position on the map, "left;top".</summary>
        public string relationoffset;

        protected void Page_Load(object sender, EventArgs e)
        {
            function = "GetAssetAjax";

            // Returns only rows whose relation KeyField equals the requested AssetID, with Name
            // 'Location', rootasset 0 and state 0; posX and posY give each pin's place.
            childassets = DB.ExecuteDataset(@"SELECT tblAssetRelations.RelationID, tblAssetRelations.posX, tblAssetRelations.posY, tblAssetRelations.AssetID, tblAssets.AssetName, tblAssets.Icon, tblAssets.UserDomain, tblAssets.Username, tblAssets.DisplayName, tblAssets.Lastseen
            FROM tblAssetRelations INNER JOIN tblAssets ON tblAssetRelations.AssetID = tblAssets.AssetID 
            WHERE tblAssetRelations.KeyField = @assetid AND tblAssets.Name='Location' AND rootasset = 0 AND tblassets.state = 0", true, new IDbDataParameter[]{DB.NewDBParameter("assetid", Request["AssetID"])});

            // The column holds a whole DataTable per row, so each pin carries its own
            // related-asset list.
            childassets.Columns.Add("relations", typeof(DataTable));

            foreach (DataRow r in childassets.Rows)
            {
                // Runs one query per child row, keyed on that child's AssetID, so the number of
                // queries grows with the number of pins.
                r["relations"] = DB.ExecuteDataset(@"SELECT tblAssetRelations.RelationID, tblAssets.AssetID, tblAssets.AssetName, tblAssets.Icon, tblAssets.UserDomain, tblAssets.Username, tblAssets.DisplayName, tblAssets.Lastseen
                FROM tblAssetRelations INNER JOIN tblAssets ON tblAssetRelations.AssetID = tblAssets.AssetID
                WHERE tblAssetRelations.KeyField = @relation AND tblAssets.Name='Location' AND tblAssets.State=0", true, new IDbDataParameter[]{DB.NewDBParameter("@relation", r["Assetid"])});
            };

            // Kept as "0;0" when the request has no AssetID.
            relationoffset = "0;0";
            if(Request["AssetID"] != null) {
                Asset asset = new Asset(Request["AssetID"]);

                // The position is read from the asset returned by GetSubhierarchyID, not from the
                // requested asset.
                Asset list = new Asset(asset.GetSubhierarchyID());
                Hierarchy hier = new Hierarchy(list.RootAssetHierarchyID);

                int left = -1, top = -1;
                // Outside a location hierarchy, the first relation's stored coordinates are used
                // directly.
                if (!hier.isLocationHierarchy()) {
                    left = list.Relations[0].PosX;
                    top = list.Relations[0].PosY;
                } else {
                    // The first relation's KeyField names the parent; Int64.Parse throws if it is
                    // not numeric.
                    String parentCompoundID = list.GetRelation(list.RelationIDs[0]).KeyField;
                    List<Pin> pins = Pin.GetLocationHierarchyParents(Int64.Parse(parentCompoundID));

                    foreach (Pin pin in pins) {
                        foreach (Relation r in pin.Relations) {
                            if (r.KeyField == list.AssetID) {
                                left = r.PosX;
                                top = r.PosY;
                                break;
                            }
                        }
                        // -1 marks "not found yet", so the outer loop stops at the first pin
                        // holding a match.
                        if (left != -1 && top != -1)
                            break;
                    }
                }
                // A match at 120, 45 gives "120;45"; with no match the result is "-1;-1".
                relationoffset = left+";"+top;
            }
        }
    }
