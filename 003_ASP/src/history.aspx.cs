/*
 * Loads one page of selected history records, newest first, together with their computer and
 * activation details, into DsHistory on each request.
 */
using System;
using System.Web;
using GARTATRO;
public partial class history : System.Web.UI.Page
{
    public int reclength = 90;
    public int start = 0;
    public DateTime oldhour;
    public int oldcomputer;
    public int pos;
    public System.Data.DataTable DsHistory;
    public System.Data.DataTable dt = new System.Data.DataTable();

    protected void Page_Load(object sender, EventArgs e)
    {
        // Rows per page; pg and pe are offsets added to start, so start=90 asks for row numbers 91
        // to 180.
        reclength = 90;
        long pg = 1,
        pe = reclength;
        // A missing or empty start gives the first page, and a non-numeric value makes
        // Convert.ToInt32 throw.
        string pgv = Request.QueryString["start"];
        if (!String.IsNullOrEmpty(pgv))
        {
            start = Convert.ToInt32(pgv);
        }
        else
        {
            start = 0;
        }

        // Rows are numbered by LastChanged descending before the window is cut, and byhour
        // truncates LastChanged to its hour so the final ordering groups changes by asset and
        // hour.
        string sqlh = "SELECT tblComputers.Assetname, tblComputers.FQDN, tblComputers.Compimage, tblWindowsactivation.Dateseen, tblHistory.*, tblHistory.byhour " +
                      "FROM (SELECT * FROM  (SELECT Row_number() OVER (ORDER BY  tblhistory2.Lastchanged DESC) AS rownum, tblhistory2.*, dateadd(hh,datepart(hour, tblhistory2.LastChanged), dateadd(d, datediff(d, 0, tblhistory2.LastChanged), 0))  as byhour " +
                      "FROM tblHistory tblhistory2 WHERE selected = 1) derivedtbl_1  WHERE rownum BETWEEN " + (pg + start).ToString() + " AND " + (pe + start).ToString() + ") tblHistory " +
                      "INNER JOIN tblwindowsactivation ON tblHistory.AssetID = tblwindowsactivation.AssetID INNER JOIN  tblcomputers ON tblHistory.AssetID = tblcomputers.AssetID " +
                      "ORDER BY tblhistory.AssetID, byhour DESC, tblHistory.lastchanged DESC, tblHistory.item";
        DsHistory = DB.ExecuteDataset(sqlh);
    }
}
