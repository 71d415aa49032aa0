/*
 * Checks the license-information permission first, then loads the software license table.
 */
using System;
using System.Data;
using GARTATRO;
using CF = GARTATRO.CF;

public partial class Software_licenses_SoftwareLicenses : GARTATRO.NoViewStatePage {
    public DataTable TblLicenses;
    protected void Page_Load(object sender, EventArgs e) {
        GARTATRO.User.Current().CheckRoleRedirect(GARTATRO.Enums.Permission.LicenseInformation);
        // The table is passed by ref so the called method can assign the public field directly.
        CF.LicenseTracking.LoadSoftwareLicences(ref TblLicenses);
    }
}
