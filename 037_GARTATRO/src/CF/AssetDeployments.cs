using System.Data;
using System.Web;

namespace GARTATRO.CF
{
    /// <summary>The deployments of one asset (AssetDeployments.aspx?AssetID=).</summary>
    public static class AssetDeployments
    {
        /// <summary>The deployment log of the request's asset, newest first.</summary>
        public static void Load(ref DataTable deployments)
        {
            deployments = DB.ExecuteDataset(@"SELECT Logdate, PackageName, Result, Message, Servername FROM tsysDeploymentLogs
                WHERE AssetID = @assetid ORDER BY Logdate DESC", true, DB.NewDBParameter("@assetid", HttpContext.Current.Request["AssetID"]));
        }
    }
}
