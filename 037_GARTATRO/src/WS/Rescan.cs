using System;
using System.Data;
using System.Web;
using GARTATRO.Enums;

namespace GARTATRO.WS
{
    /// <summary>
    /// Rescan.aspx (and AssetActions.aspx?action=rescans or wol): asks the scanning server to scan
    /// assets again, or to wake them (Wake on LAN), by leaving one request per asset in its queue
    /// (tsysscanqueue), where the server takes it. Nothing is sent from here to the assets themselves.
    /// </summary>
    public static class Rescan
    {
        /// <summary>The queue's Type of an asset rescan; the target is the AssetID.</summary>
        public const int RescanAsset = 1;

        /// <summary>The queue's Type of a Wake on LAN request (rescan.aspx?type=5); the target is the AssetID.</summary>
        public const int WakeAsset = 5;

        /// <summary>
        /// "scantarget" (or "assetid") names the assets by AssetID, separated by commas; "type=5",
        /// "wol=1" or "action=wol" asks for Wake on LAN. The request goes to "scanserver", else to
        /// the server that scans the asset, else to the first one registered. Writes what was queued.
        /// </summary>
        public static void Load(object sender, EventArgs e)
        {
            HttpContext context = HttpContext.Current;
            WebUser user = User.Current();
            bool wake = context.Request["type"] == WakeAsset.ToString() || context.Request["wol"] == "1" || context.Request["action"] == "wol";
            if (!user.IsInRole(wake ? Permission.WakeOnLAN : Permission.RescanSingleComputers))
            {
                context.Response.Write(HttpUtility.HtmlEncode(wake ? "You are not allowed to wake assets." : "You are not allowed to rescan assets."));
                return;
            }

            int queued = 0;
            foreach (string target in (context.Request["scantarget"] ?? context.Request["assetid"] ?? "").Split(','))
            {
                int assetId;
                if (!int.TryParse(target.Trim(), out assetId))
                    continue;
                DataTable asset = Database.ExecuteDataset("SELECT AssetID, Scanserver FROM tblAssets WHERE AssetID = @p1", Database.NewDBParameter("@p1", assetId));
                if (asset.Rows.Count == 0)
                    continue;
                string server = context.Request["scanserver"];
                if (string.IsNullOrEmpty(server))
                    server = asset.Rows[0]["Scanserver"].ToString();
                if (server == "")
                    server = Convert.ToString(Database.ExecuteScalar("SELECT TOP 1 Servername FROM tsysASServers ORDER BY Servername"));
                if (server == "")
                    break;
                Database.ExecuteNonQuery("INSERT INTO tsysscanqueue (Servername, Type, Scantarget) VALUES (@servername, @type, @target)",
                    Database.NewDBParameter("@servername", server), Database.NewDBParameter("@type", wake ? WakeAsset : RescanAsset), Database.NewDBParameter("@target", assetId.ToString()));
                Codeshare.updateinqueuecnt(server);
                queued++;
            }
            AuditLog.Write(1, (wake ? "Wake on LAN of " : "Rescan of ") + queued + " asset(s) requested.", user);
            context.Response.Write(HttpUtility.HtmlEncode(queued == 0 ? "No asset to rescan, or no scanning server." : (wake ? "Wake on LAN requested for " : "Rescan requested for ") + queued + " asset(s)."));
        }
    }
}
