using System;

namespace GARTATRO
{
    /// <summary>The placements under one top asset (see Asset.RootAssetHierarchyID).</summary>
    public class Hierarchy
    {
        public Hierarchy(string rootAssetId)
        {
            rootAssetID = rootAssetId;
        }

        private readonly string rootAssetID;

        /// <summary>True when the top of the hierarchy is a location (asset type 66).</summary>
        public bool isLocationHierarchy()
        {
            return Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tblAssets WHERE AssetID = @assetid AND Assettype = 66", DB.NewDBParameter("@assetid", rootAssetID))) > 0;
        }
    }
}
