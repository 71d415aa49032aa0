/*
 * Checks that the current user has website access and the ScanNetworks role, then loads the
 * Lastseen value of the requested asset.
 */
using System;
using GARTATRO;
using GARTATRO.Enums;
using System.Data;


public partial class uptime : GARTATRO.NoViewStatePage
{
    public int minutesPerPixel = 2;
    public int minutesPerPixelMonth = 2;
    public int heightCalendarrows = 23;
    public int heightCalendarrowsMonth = 23;
    public DataTable DsAsset = new DataTable();

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckUserWebsiteAccess();
        User.Current().CheckRoleRedirect(Permission.ScanNetworks);

        // Runs only after both checks above have been called.
        DsAsset = DB.ExecuteDataset("SELECT Lastseen FROM tblAssets WHERE AssetID = @p1", true, DB.NewDBParameter("@p1", Request["AssetID"]));
    }
}
