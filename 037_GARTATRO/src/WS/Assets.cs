/*
 * Loads asset-page counts, settings and lookup tables from the database and hands them back
 * through ref parameters. The queries run one after another and share no state.
 */
using System;
using System.Data;
using GARTATRO;

namespace GARTATRO.WS
{
    public static class Assets
    {
        public static void Load(ref DataTable customTypesTable, ref DataTable states, ref bool showMassEditInfo, ref bool multipleScanservers, ref DataTable assettypes, ref DataTable scanservers, ref int licensedAssets)
        {
            // Type 208 is left out of the count; if the scalar text doesn't parse, TryParse leaves
            // licensedAssets at 0.
            int.TryParse(Database.ExecuteScalar("SELECT COUNT(AssetID) FROM tblAssets WHERE Assettype <> 208", true).ToString(), out licensedAssets);

            customTypesTable = Database.ExecuteDataset("SELECT Customname, Displayname, [Type], [Values]  FROM tsysCustomNames ORDER BY Customname ASC", true);

            states = Database.ExecuteDataset("SELECT * FROM tblState");

            // Unparsable text turns the flag on instead of keeping TryParse's false.
            if (!bool.TryParse(Database.ExecuteScalar("SELECT MassEditInfo FROM TsysConfig", true).ToString(), out showMassEditInfo))
                showMassEditInfo = true;

            assettypes = Database.ExecuteDataset("SELECT AssetType, AssetTypename FROM tsysAssetTypes ORDER BY AssetTypename ASC", true);

            scanservers = Database.ExecuteDataset("SELECT Servername FROM tsysASServers", true);
            // Zero or one server row leaves this false.
            multipleScanservers = false;
            if (scanservers.Rows.Count > 1)
                multipleScanservers = true;
        }
    }
}
