/*
 * Checks and imports the rows of a parsed CSV file as new assets. ValidateData and ImportData both
 * map header names to column positions with Columns, then run RowError on each data row after the
 * header. ValidateData only gathers the messages, while ImportData adds each row that passes and
 * reports the ones it skips. Each added row gives one tblAssets insert and one tblAssetCustom row
 * holding the custom columns the header named; for type 66 it also gets a placement through
 * Asset.PlaceLocation.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Web;

namespace GARTATRO
{
    /// <summary>
    /// The asset import of the database options page: rows of an uploaded CSV file (General.ParseCSV)
    /// whose first row names the columns. AssetName and AssetType (a type name of tsysAssetTypes)
    /// are required; Domain, IPAddress, Mac and Description go into tblAssets, the other known
    /// columns into the asset's tblAssetCustom row.
    /// </summary>
    public static class Assetimports
    {
        /// <summary>The answer of ValidateData for a file that can be imported; the page tests for this text.</summary>
        public const string ValidText = "Everything checked out.";

        /// <summary>
        /// Only names in AssetColumns and CustomColumns are accepted as headers, and matching
        /// ignores case.
        /// </summary>
        private static readonly string[] AssetColumns = { "AssetName", "AssetType", "Domain", "IPAddress", "Mac", "Description" };
        private static readonly string[] CustomColumns = { "Manufacturer", "Model", "Serialnumber", "Contact", "Location", "Building", "Department", "Branchoffice", "BarCode", "OrderNumber", "PurchaseDate", "Warrantydate", "Comments" };
        /// <summary>
        /// Values in these columns are read with General.GetSaveDate both when a row is checked and
        /// when it is stored.
        /// </summary>
        private static readonly string[] DateColumns = { "PurchaseDate", "Warrantydate" };

        /// <summary>ValidText, or the problems found, one line each (HTML).</summary>
        public static string ValidateData(List<string[]> rows)
        {
            List<string> errors = new List<string>();
            Dictionary<string, int> columns = Columns(rows, errors);
            for (int r = 1; columns != null && r < rows.Count; r++)
            {
                string error = RowError(rows[r], columns);
                if (error != null) errors.Add("Line " + (r + 1) + ": " + error);
            }
            // Each message is HTML-encoded before the join with <br />, so text from the file
            // shows as text. The page compares the answer with ValidText.
            return errors.Count == 0 ? ValidText : string.Join("<br />", errors.Select(HttpUtility.HtmlEncode));
        }

        /// <summary>Adds every valid row as a new asset; gives the number added and the rows left out (HTML).</summary>
        public static string ImportData(List<string[]> rows)
        {
            List<string> errors = new List<string>();
            Dictionary<string, int> columns = Columns(rows, errors);
            int added = 0;
            for (int r = 1; columns != null && r < rows.Count; r++)
            {
                string error = RowError(rows[r], columns);
                if (error != null)
                {
                    errors.Add("Line " + (r + 1) + ": " + error);
                    continue;
                }
                // Only rows for which RowError has just returned null reach AddAsset.
                AddAsset(rows[r], columns);
                added++;
            }
            // The count always comes first, even when it is 0 because the header failed.
            errors.Insert(0, "Imported " + added + " asset(s).");
            return string.Join("<br />", errors.Select(HttpUtility.HtmlEncode));
        }

        /// <summary>The position of each known column in the header row; null (with the reason in errors) when the header is unusable.</summary>
        private static Dictionary<string, int> Columns(List<string[]> rows, List<string> errors)
        {
            // A file needs a header and at least one data row, and null rows count as empty.
            if (rows == null || rows.Count < 2)
            {
                errors.Add("The file holds no assets.");
                return null;
            }
            // Keys ignore case, so "assetname" is found as "AssetName", and "AssetName" next to
            // "ASSETNAME" counts as a duplicate.
            Dictionary<string, int> columns = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            for (int i = 0; i < rows[0].Length; i++)
            {
                string name = rows[0][i].Trim();
                // Empty header cells are skipped, so the values under them are never read.
                if (name == "") continue;
                if (!AssetColumns.Concat(CustomColumns).Contains(name, StringComparer.OrdinalIgnoreCase)) errors.Add("Unknown column '" + name + "'.");
                else if (columns.ContainsKey(name)) errors.Add("Column '" + name + "' appears twice.");
                else columns[name] = i;
            }
            if (!columns.ContainsKey("AssetName") || !columns.ContainsKey("AssetType")) errors.Add("The columns AssetName and AssetType are required.");
            // Any header message makes the whole map null, so no row is checked or imported.
            return errors.Count == 0 ? columns : null;
        }

        private static string Value(string[] row, Dictionary<string, int> columns, string column)
        {
            int index;
            // A column missing from the header and a row shorter than the header both give "". For
            // example, a column at index 4 in a row of 3 cells reads as empty.
            return columns.TryGetValue(column, out index) && index < row.Length ? row[index].Trim() : "";
        }

        private static string AssetUnique(string[] row, Dictionary<string, int> columns)
        {
            string domain = Value(row, columns, "Domain");
            // Domain "CORP" with AssetName "PC1" gives "CORP\PC1", and without a domain it gives
            // "PC1". This key is used for the duplicate check and is stored as AssetUnique.
            return (domain == "" ? "" : domain + "\\") + Value(row, columns, "AssetName");
        }

        /// <summary>What is wrong with a row, or null.</summary>
        private static string RowError(string[] row, Dictionary<string, int> columns)
        {
            if (Value(row, columns, "AssetName") == "") return "AssetName is empty.";
            // Only the first failing check is reported for a row.
            if (AssetTypeNumber(Value(row, columns, "AssetType")) == null) return "Unknown asset type '" + Value(row, columns, "AssetType") + "'.";
            IPAddress address;
            string ip = Value(row, columns, "IPAddress");
            // TryParse also accepts short forms such as "10.1", which splits into 2 parts and is
            // refused here. The family test rules out IPv6.
            if (ip != "" && (!IPAddress.TryParse(ip, out address) || address.AddressFamily != AddressFamily.InterNetwork || ip.Split('.').Length != 4)) return "'" + ip + "' is no IPv4 address.";
            foreach (string column in DateColumns)
            {
                string date = Value(row, columns, column);
                if (date != "" && General.GetSaveDate(date) == DBNull.Value) return column + " '" + date + "' is no date.";
            }
            if (Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tblAssets WHERE AssetUnique = @p1", DB.NewDBParameter("@p1", AssetUnique(row, columns)))) > 0)
                return "Asset '" + AssetUnique(row, columns) + "' already exists.";
            return null;
        }

        private static object AssetTypeNumber(string typeName)
        {
            object type = DB.ExecuteScalar("select AssetType from tsysAssetTypes where AssetTypename = @assettypename", DB.NewDBParameter("@assettypename", typeName));
            // DBNull becomes null so RowError can test a single value. Any other result is the
            // type number, passed on as it is.
            return type == DBNull.Value ? null : type;
        }

        private static void AddAsset(string[] row, Dictionary<string, int> columns)
        {
            int assetId;
            // ExecuteInsert hands back the new row's id, which becomes the key of the
            // tblAssetCustom row.
            DB.ExecuteInsert("INSERT INTO tblAssets (AssetName, AssetUnique, Assettype, Domain, IPAddress, Mac, Description, Firstseen, Lastseen) VALUES (@p1, @p2, @p3, @p4, @p5, @p6, @p7, GETDATE(), GETDATE())", out assetId,
                DB.NewDBParameter("@p1", Value(row, columns, "AssetName")),
                DB.NewDBParameter("@p2", AssetUnique(row, columns)),
                DB.NewDBParameter("@p3", AssetTypeNumber(Value(row, columns, "AssetType"))),
                DB.NewDBParameter("@p4", Value(row, columns, "Domain")),
                DB.NewDBParameter("@p5", Value(row, columns, "IPAddress")),
                DB.NewDBParameter("@p6", Value(row, columns, "Mac")),
                DB.NewDBParameter("@p7", Value(row, columns, "Description")));

            // Only the custom columns present in the header are inserted, in CustomColumns order.
            // names[i] pairs with the parameter @ci.
            List<string> names = CustomColumns.Where(columns.ContainsKey).ToList();
            List<IDbDataParameter> parameters = new List<IDbDataParameter> { DB.NewDBParameter("@id", assetId) };
            for (int i = 0; i < names.Count; i++)
            {
                string value = Value(row, columns, names[i]);
                // An empty cell is stored as null, not "". A date column stores GetSaveDate's
                // value.
                parameters.Add(DB.NewDBParameter("@c" + i, value == "" ? null : DateColumns.Contains(names[i]) ? General.GetSaveDate(value) : value));
            }
            // Column names come from CustomColumns, not from the header text. For example, a
            // header with Location and Model builds "(AssetID, State, Model, Location) VALUES
            // (@id, 1, @c0, @c1)".
            DB.ExecuteNonQuery("INSERT INTO tblAssetCustom (AssetID, State" + string.Concat(names.Select(n => ", " + n)) + ") VALUES (@id, 1" + string.Concat(names.Select((n, i) => ", @c" + i)) + ")", parameters.ToArray());
            // The type number is looked up again here, and type 66 gets its own top placement.
            if (Convert.ToInt32(AssetTypeNumber(Value(row, columns, "AssetType"))) == 66)
                Asset.PlaceLocation(assetId);
        }
    }
}
