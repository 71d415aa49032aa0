using System;
using System.Collections.Generic;
using System.Data;
using System.Web;

namespace GARTATRO.WS
{
    /// <summary>
    /// The report page (report.aspx?det=NAME). det=all is the list of reports (tsysreports); a
    /// report saved from the report editor runs its stored SQL (tsysDBobjects); any other name is a
    /// stored procedure, given the request's @ values as its parameters.
    /// </summary>
    public static class Reportaspx
    {
        /// <summary>
        /// Fills the report page's fields: url is the query string of the report (det, title and its
        /// @ values) without a leading "&amp;", dbparams the @ values as "&amp;@name=value" pairs.
        /// Only reports saved from the editor are editable (isreadonly false). ScanServers is filled
        /// for the deployment logs, whose menu links every server's log.
        /// </summary>
        public static void Report_Load(object sender, EventArgs e, ref string url, ref string title, ref string reportname, ref string dbparams, ref bool isreadonly, ref DataTable dschanges, ref DataTable ScanServers, ref int licensedAssets)
        {
            HttpRequest request = HttpContext.Current.Request;
            string det = request["det"];

            int.TryParse(Database.ExecuteScalar("SELECT COUNT(AssetID) FROM tblAssets WHERE Assettype <> 208", true).ToString(), out licensedAssets);

            reportname = det;
            dbparams = "";
            foreach (string key in request.QueryString.AllKeys)
            {
                if (key != null && key.StartsWith("@"))
                {
                    dbparams += "&" + HttpUtility.UrlEncode(key) + "=" + HttpUtility.UrlEncode(request.QueryString[key]);
                }
            }

            title = request["title"];
            if (string.IsNullOrEmpty(title))
            {
                if (det == "all")
                    title = Tr.Do("All reports");
                else
                {
                    object reporttitle = Database.ExecuteScalar("SELECT Reporttitle FROM tsysreports WHERE Reportquery = @p1", Database.NewDBParameter("@p1", det));
                    title = reporttitle == null || reporttitle == DBNull.Value ? det : reporttitle.ToString();
                }
            }
            url = "det=" + HttpUtility.UrlEncode(det) + "&title=" + HttpUtility.UrlEncode(title) + dbparams;

            isreadonly = det == "all" || DB.ReportQuery(det) == null;

            if (det == "web50deploymentLogs")
            {
                ScanServers = Database.ExecuteDataset("SELECT Servername FROM tsysASServers ORDER BY Servername", true);
            }
        }

        /// <summary>
        /// The rows of a report, for the page's script: det=all lists the reports (title, name,
        /// total); otherwise det must name a report saved from the editor or a stored procedure,
        /// which runs by name with the request's @ values as parameters.
        /// </summary>
        public static DataTable GetReport(string det)
        {
            if (det == "all")
            {
                return Database.ExecuteDataset("SELECT Reporttitle,Reportquery,Total FROM tsysreports order by reporttitle asc", true);
            }
            if (DB.ReportQuery(det) == null && Convert.ToInt32(Database.ExecuteScalar("SELECT COUNT(*) FROM INFORMATION_SCHEMA.ROUTINES WHERE ROUTINE_NAME = @p1 AND ROUTINE_TYPE = 'PROCEDURE'", Database.NewDBParameter("@p1", det ?? ""))) == 0)
            {
                throw new GARTATRO.Exceptions.CustomException(Tr.Do("Report not found"));
            }
            HttpRequest request = HttpContext.Current.Request;
            List<IDbDataParameter> parameters = new List<IDbDataParameter>();
            foreach (string key in request.QueryString.AllKeys)
            {
                if (key != null && key.StartsWith("@"))
                {
                    parameters.Add(Database.NewDBParameter(key, request.QueryString[key]));
                }
            }
            return Database.ExecuteObject(det, true, parameters.ToArray());
        }
    }
}
