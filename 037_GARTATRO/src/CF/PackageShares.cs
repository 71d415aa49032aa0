using System;
using System.Data;
using System.Web;
using System.Web.UI;
using GARTATRO.WS.Exclude;

namespace GARTATRO.CF
{
    /// <summary>
    /// The package shares: the folder the scanning server deploys packages from (LocationID 0), and
    /// the folder used instead for the assets of an IP location.
    /// </summary>
    public static class PackageShares
    {
        // Stored passwords are read only to tell whether one is stored (checkhash as in Credentials).
        private const string Columns = "ShareID, LocationID, SharePath, Username, CASE WHEN ISNULL(Password, '') = '' THEN 1 ELSE 0 END AS PasswordEmpty, CASE WHEN ISNULL(Password, '') = '' OR ISNULL(KeyHash, -1) = @hash THEN 0 ELSE 1 END AS checkhash";

        /// <summary>
        /// The package shares page: the IP locations with their own share (if any), the default
        /// share, the deployment settings, and hasherror when a stored password was encrypted with
        /// another key than the website's.
        /// </summary>
        public static void Load(ref DataTable iprangeLocations, ref DataRow packageShare, ref DataRow settings, ref bool hasherror)
        {
            iprangeLocations = Database.ExecuteDataset("SELECT l.LocationID, l.IPLocation, s.SharePath, s.Username, s.PasswordEmpty, s.checkhash FROM tsysIPLocations l LEFT JOIN (SELECT " + Columns + " FROM tsysPackageShares) s ON s.LocationID = l.LocationID WHERE l.LocationID > 0 ORDER BY l.IPLocation", HashParameter());
            packageShare = LoadShare(0);
            DataTable table = Database.ExecuteDataset("SELECT TOP 1 * FROM tsysDeploymentSettings");
            settings = table.Rows.Count != 0 ? table.Rows[0] : null;

            hasherror = packageShare != null && packageShare["checkhash"].ToString() != "0";
            foreach (DataRow row in iprangeLocations.Rows)
            {
                if (row["checkhash"].ToString() == "1") hasherror = true;
            }
        }

        /// <summary>
        /// The edit popup of the share of IP location "id" (none or 0: the default share). A post
        /// saves the share first and answers with JSON. passwordEmpty is true when no password is
        /// stored.
        /// </summary>
        public static void Load(ref DataRow packageShare, ref bool passwordEmpty)
        {
            HttpContext context = HttpContext.Current;
            int locationId;
            int.TryParse(context.Request["id"], out locationId);
            if (((Page)context.Handler).IsPostBack)
            {
                Save(locationId);
            }
            packageShare = LoadShare(locationId);
            passwordEmpty = packageShare == null || packageShare["PasswordEmpty"].ToString() == "1";
        }

        private static DataRow LoadShare(int locationId)
        {
            DataTable table = Database.ExecuteDataset("SELECT " + Columns + " FROM tsysPackageShares WHERE LocationID = @p1", HashParameter(), Database.NewDBParameter("@p1", locationId));
            return table.Rows.Count != 0 ? table.Rows[0] : null;
        }

        private static IDbDataParameter HashParameter()
        {
            int? hash = ((CredentialEncryption)HttpContext.Current.Application["CredentialEncryption"]).credentialEncryptionHash;
            return Database.NewDBParameter("@hash", hash.HasValue ? (object)hash.Value : -1);
        }

        /// <summary>
        /// Saves the posted path, username and password of a share. An empty password keeps the
        /// stored one, as the form never shows it.
        /// </summary>
        private static void Save(int locationId)
        {
            HttpContext context = HttpContext.Current;
            JsReturnObject jro = new JsReturnObject();
            try
            {
                string path = (context.Request["path"] ?? "").Trim();
                string username = (context.Request["username"] ?? "").Trim();
                string password = context.Request["password"] ?? "";
                CredentialEncryption encryption = (CredentialEncryption)context.Application["CredentialEncryption"];
                Func<IDbDataParameter[]> parameters = () => new IDbDataParameter[] {
                    Database.NewDBParameter("@p1", locationId),
                    Database.NewDBParameter("@p2", path),
                    Database.NewDBParameter("@p3", username),
                    Database.NewDBParameter("@p4", password == "" ? "" : encryption.GetCipher().Encrypt(password)),
                    Database.NewDBParameter("@p5", encryption.credentialEncryptionHash) };

                if (LoadShare(locationId) == null)
                {
                    Database.ExecuteNonQuery("INSERT INTO tsysPackageShares (LocationID, SharePath, Username, Password, KeyHash) VALUES (@p1, @p2, @p3, @p4, @p5)", parameters());
                }
                else
                {
                    Database.ExecuteNonQuery("UPDATE tsysPackageShares SET SharePath = @p2, Username = @p3" + (password == "" ? "" : ", Password = @p4, KeyHash = @p5") + " WHERE LocationID = @p1", parameters());
                }
            }
            catch (Exception ex)
            {
                ErrorLogging.LogToFile(ex, "");
                jro.Error = true;
                jro.Emsg = ex.Message;
            }
            context.Response.Write(jro.GetJson());
            context.Response.End();
        }
    }
}
