using System.Data;

namespace GARTATRO.CF
{
    /// <summary>
    /// The software licences that are tracked (tblLicenses), with the number of products each covers.
    /// </summary>
    public static class LicenseTracking
    {
        public static void LoadSoftwareLicences(ref DataTable licences)
        {
            licences = Database.ExecuteDataset("SELECT tblLicenses.LicenseID, tblLicenses.LicenseName, tblLicenses.Category, tblLicenses.NrOfLicenses, tblLicenses.LicenseOwner, tblLicenses.LicenseContact, COUNT(tblLicenseProducts.ProductName) AS Products FROM tblLicenses LEFT JOIN tblLicenseProducts ON tblLicenseProducts.LicenseID = tblLicenses.LicenseID GROUP BY tblLicenses.LicenseID, tblLicenses.LicenseName, tblLicenses.Category, tblLicenses.NrOfLicenses, tblLicenses.LicenseOwner, tblLicenses.LicenseContact ORDER BY tblLicenses.LicenseName");
        }
    }
}
