using System.Data;

namespace GARTATRO.CF
{
    /// <summary>
    /// The dashboard settings page (configuration/Dashboard): the report pages (tsysPages; pages
    /// below 8 come with the program), the reports on each page by priority column
    /// (tsysHomepage) and the report refresh and asset dashboard settings (tsysConfig).
    /// </summary>
    public static class Dashboard
    {
        public static void Load(ref DataTable Advancedsettings, ref DataTable Pages, ref DataTable Reportpages)
        {
            Advancedsettings = DB.ExecuteDataset("SELECT TOP 1 ISNULL(Reportrefresh, 0) AS Reportrefresh, assetdashboard FROM tsysConfig");
            Pages = DB.ExecuteDataset("SELECT PageID, Pagename, image FROM tsysPages ORDER BY PageID");
            Reportpages = DB.ExecuteDataset("SELECT tsysHomepage.HomepageID, tsysHomepage.PageID, tsysHomepage.Priority, tsysHomepage.Sortorder, tsysHomepage.Showcolor, tsysReports.Reporttitle FROM tsysHomepage INNER JOIN tsysReports ON tsysReports.Reportquery = tsysHomepage.HomepageQuery");
        }
    }
}
