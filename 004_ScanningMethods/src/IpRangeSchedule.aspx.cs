/*
 * Checks the current user's SensitiveWrite permission on each page load, then fills two public
 * data tables with option and site information through a shared loader.
 */
using System;


public partial class Scanning_ScanningMethods_IpRangeSchedule : GARTATRO.NoViewStatePage
{
    public System.Data.DataTable OptionInformations = new System.Data.DataTable();
    public System.Data.DataTable SiteInformation = new System.Data.DataTable();

    protected void Page_Load(object sender, EventArgs e)
    {
        GARTATRO.User.Current().CheckRoleRedirect(GARTATRO.Enums.Permission.SensitiveWrite);
        // Both tables are passed by ref, so the loader may replace the empty instances created by
        // the field initializers.
        GARTATRO.CF.ScanningServerActions.LoadOptions(sender, e,ref OptionInformations, ref SiteInformation);
    }
}
