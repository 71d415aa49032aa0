using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using Newtonsoft.Json;

namespace GARTATRO.WS
{
    /// <summary>
    /// Scan status of the scanstatus badge and the first-run scan page: whether a scanning server
    /// answers, and the scan requests it has not finished yet.
    /// </summary>
    public static class FirstRunScan
    {
        /// <summary>
        /// inprogress: a scanning server reports scans in process (tblScanqueue). placeinqueue: the
        /// requests it has not taken yet, the rows of tsysscanqueue plus every scan-now flag still
        /// set. With action=getdata the figures are written as JSON, with the number of assets
        /// scanned so far and the last ones.
        /// </summary>
        public static void Load(object sender, EventArgs e, ref bool inprogress, ref int placeinqueue, ref bool serverdown)
        {
            HttpContext context = HttpContext.Current;

            serverdown = !General.ServiceReady();
            int open = Convert.ToInt32(Database.ExecuteScalar(
                @"SELECT (SELECT COUNT(*) FROM tsysscanqueue)
                    + (SELECT COUNT(*) FROM tsysASServers WHERE IPscannow = 1 OR AssetGroupsScannow = 1)
                    + (SELECT COUNT(*) FROM tsysASDomains WHERE ScanNow = 1)
                    + (SELECT COUNT(*) FROM tsysASWorkgroups WHERE ScanNow = 1)
                    + (SELECT COUNT(*) FROM tsysIPScanRanges WHERE ScanNow = 1)
                    + (SELECT COUNT(*) FROM tsysAssetGroupScan WHERE ScanNow = 1)
                    + (SELECT COUNT(*) FROM tsysAdsischedule WHERE ScanNow = 1)
                    + (SELECT COUNT(*) FROM tsysUserSchedule WHERE ScanNow = 1)
                    + (SELECT COUNT(*) FROM tsyslogschedule WHERE ScanNow = 1)"));
            int processing = Convert.ToInt32(Database.ExecuteScalar("SELECT ISNULL(SUM(cpuInprocess + IPInprocess), 0) FROM tblScanqueue"));
            inprogress = processing > 0;
            placeinqueue = open;

            if (context.Request["action"] == "getdata")
            {
                List<string[]> lastscans = new List<string[]>();
                foreach (DataRow row in Database.ExecuteDataset("SELECT TOP 10 AssetName, Lastseen FROM tblAssets WHERE Lastseen IS NOT NULL ORDER BY Lastseen DESC").Rows)
                {
                    lastscans.Add(new string[] { HttpUtility.HtmlEncode(row["AssetName"].ToString()), ((DateTime)row["Lastseen"]).ToString(User.Current().DateFormat) + " " + ((DateTime)row["Lastseen"]).ToString("HH:mm") });
                }
                Dictionary<string, object> data = new Dictionary<string, object>();
                data["serverdown"] = serverdown;
                data["completed"] = Convert.ToInt32(Database.ExecuteScalar("SELECT COUNT(*) FROM tblAssets"));
                data["processing"] = processing;
                data["queue"] = placeinqueue;
                data["lastscans"] = lastscans;
                context.Response.ContentType = "application/json";
                context.Response.Write(JsonConvert.SerializeObject(data));
            }
        }
    }
}
