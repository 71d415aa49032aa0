/*
 * After the permission check, this fills three public tables for SQL Server license compliance:
 * per-computer rows, license types and missing licenses.
 */
using System;
using System.Data;

public partial class licensecalsSQL : GARTATRO.NoViewStatePage {
    public DataTable dscomputers;
    public DataTable licenseTypes;
    public DataTable missingLicenses;
    protected void Page_Load(object sender, EventArgs e) {
        GARTATRO.User.Current().CheckRoleRedirect(GARTATRO.Enums.Permission.LicenseInformation);
        dscomputers = GARTATRO.DB.ExecuteObject("web50SQLlicenses");
        // The license types come back in ascending LicenseType order, each paired with its name.
        licenseTypes = GARTATRO.DB.ExecuteDataset("SELECT LicenseType, LicenseTypeName FROM tsysSqlLicenseTypes ORDER BY LicenseType ASC");
        missingLicenses = GARTATRO.DB.ExecuteObject("web50SQLLicensesMissing");
        Page.Header.Title = "SQL Server license compliance | Software";
    }
}
