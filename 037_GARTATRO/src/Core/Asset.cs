using System.Collections.Generic;
using System.Data;

namespace GARTATRO
{
    /// <summary>
    /// An asset with its placements on maps. Placements form a hierarchy: an asset is placed in
    /// the asset named by its relation's KeyField, up to the root, whose placement is marked
    /// rootasset (or which is placed nowhere).
    /// </summary>
    public class Asset
    {
        private const string RelationsSql = "SELECT RelationID, KeyField, posX, posY, rootasset FROM tblAssetRelations WHERE AssetID = @assetid AND KeyField IS NOT NULL ORDER BY RelationID";

        public Asset(string assetId)
        {
            AssetID = assetId;
            Relations = new List<Relation>();
            RelationIDs = new List<int>();
            foreach (DataRow row in DB.ExecuteDataset(RelationsSql, DB.NewDBParameter("@assetid", assetId)).Rows)
            {
                Relation relation = new Relation(row);
                Relations.Add(relation);
                RelationIDs.Add(relation.RelationID);
            }
            RootAssetHierarchyID = Path()[0];
        }

        public string AssetID { get; private set; }

        /// <summary>The asset's placements, oldest first.</summary>
        public List<Relation> Relations { get; private set; }

        public List<int> RelationIDs { get; private set; }

        /// <summary>The AssetID of the top of the hierarchy this asset is placed in (the asset itself when it is placed nowhere).</summary>
        public string RootAssetHierarchyID { get; private set; }

        /// <summary>Gives a location (asset type 66) its own placement, once: the top of its map, placed in itself.</summary>
        public static void PlaceLocation(int assetId)
        {
            DB.ExecuteNonQuery(@"INSERT INTO tblAssetRelations (AssetID, KeyField, posX, posY, rootasset) SELECT @assetid, @assetid, 0, 0, 1
                WHERE NOT EXISTS (SELECT 1 FROM tblAssetRelations WHERE AssetID = @assetid AND rootasset = 1)", DB.NewDBParameter("@assetid", assetId));
        }

        public Relation GetRelation(int relationId)
        {
            return Relations.Find(r => r.RelationID == relationId);
        }

        /// <summary>The AssetID of the branch this asset is in: its ancestor placed straight in the root, or the asset itself.</summary>
        public string GetSubhierarchyID()
        {
            List<string> path = Path();
            return path.Count > 1 ? path[1] : path[0];
        }

        /// <summary>The assets from the root down to this one, following each first placement.</summary>
        private List<string> Path()
        {
            List<string> path = new List<string> { AssetID };
            string current = AssetID;
            while (path.Count < 100)
            {
                DataTable up = DB.ExecuteDataset(RelationsSql, DB.NewDBParameter("@assetid", current));
                if (up.Rows.Count == 0 || up.Rows[0]["rootasset"].ToString() == "True" || path.Contains(up.Rows[0]["KeyField"].ToString()))
                    break;
                current = up.Rows[0]["KeyField"].ToString();
                path.Insert(0, current);
            }
            return path;
        }
    }
}
