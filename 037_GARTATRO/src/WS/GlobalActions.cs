using System;
using System.Data;
using System.Net.NetworkInformation;
using System.Web;

namespace GARTATRO.WS
{
    /// <summary>
    /// GlobalActions.aspx: the small actions that the asset lists send once per listed asset. The
    /// page keeps a read-only session, so those requests are not queued behind each other.
    /// </summary>
    public static class GlobalActions
    {
        public static void Load(object sender, EventArgs e)
        {
            HttpContext context = HttpContext.Current;
            General.CheckWebsiteAccess();
            switch (context.Request["action"])
            {
                case "ping":
                    User.Current().CheckRoleRedirect(Enums.Permission.ViewAssets);
                    context.Response.Write(PingAsset(context.Request["assetid"]));
                    break;
            }
        }

        /// <summary>
        /// The state icon of "Ping Assets" for one asset: 1 when its IP address answers a ping, 2
        /// when it does not, 0 (neutral) when the asset or its address is unknown.
        /// </summary>
        private static int PingAsset(string assetId)
        {
            DataTable asset = Database.ExecuteDataset("SELECT IPAddress FROM tblAssets WHERE AssetID = @p1", Database.NewDBParameter("@p1", assetId));
            if (asset.Rows.Count == 0 || asset.Rows[0]["IPAddress"].ToString() == "")
                return 0;
            try
            {
                using (Ping ping = new Ping())
                    return ping.Send(asset.Rows[0]["IPAddress"].ToString(), 1000).Status == IPStatus.Success ? 1 : 2;
            }
            catch (PingException)
            {
                return 2;
            }
        }
    }
}
