using System;
using System.Data;

namespace GARTATRO
{
    /// <summary>
    /// One placement of an asset on a map (a tblAssetRelations row): the asset it is placed in
    /// (KeyField) and its position there.
    /// </summary>
    public class Relation
    {
        public Relation(DataRow row)
        {
            RelationID = Convert.ToInt32(row["RelationID"]);
            KeyField = row["KeyField"].ToString();
            PosX = row["posX"] == DBNull.Value ? 0 : Convert.ToInt32(row["posX"]);
            PosY = row["posY"] == DBNull.Value ? 0 : Convert.ToInt32(row["posY"]);
        }

        public int RelationID { get; private set; }

        /// <summary>The AssetID of the asset (a location or a map) this placement is in.</summary>
        public string KeyField { get; private set; }

        public int PosX { get; private set; }

        public int PosY { get; private set; }
    }
}
