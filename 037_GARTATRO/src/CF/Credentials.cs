using System;
using System.Collections.Generic;
using System.Data;
using System.Web;

namespace GARTATRO.CF
{
    /// <summary>
    /// Data of the scanning credentials page (Scanning/Credentials/Default.aspx): the credentials,
    /// the global ones and every mapping of a credential to a domain, IP address, IP range or
    /// Windows computer.
    /// </summary>
    public static class Credentials
    {
        /// <summary>
        /// Fills the page's tables. checkhash is 0 when the stored secret was encrypted with the
        /// website's current key (or nothing is stored), 1 otherwise; hasherror is true when any
        /// credential has checkhash 1. CredentialMappings lists every IP range, with CredID 0 when
        /// no credential is mapped to it, ordered so that the rows of one mapping come together.
        /// </summary>
        public static void Load(out DataTable credentials, out DataTable globalcredentials, out DataTable domaincredentials, out DataTable uniqueipcredentials, out DataTable uniquewindowscredentials, out List<string> domains, out List<string> uniqueIps, out DataTable iprangecredentials, out DataTable credentialMappings, out bool hasherror)
        {
            int? hash = ((CredentialEncryption)HttpContext.Current.Application["CredentialEncryption"]).credentialEncryptionHash;
            IDbDataParameter hashParameter = Database.NewDBParameter("@hash", hash.HasValue ? (object)hash.Value : -1);
            const string checkhash = "CASE WHEN ISNULL(Password, '') = '' OR ISNULL(KeyHash, -1) = @hash THEN 0 ELSE 1 END AS checkhash";

            credentials = Database.ExecuteDataset("SELECT CredID, Credname, Username, Credtype, Flags, " + checkhash + " FROM tsysCredentials WHERE GlobalKey = 0 ORDER BY Credname", hashParameter);
            globalcredentials = Database.ExecuteDataset("SELECT CredID, Credname, Username, Credtype, " + checkhash + " FROM tsysCredentials WHERE GlobalKey = 1 ORDER BY Credtype", Database.NewDBParameter("@hash", hashParameter.Value));
            domaincredentials = Database.ExecuteDataset("SELECT DomainName, CredID, Priority, IsWorkgroup FROM tsysDomainCredentials ORDER BY DomainName, Priority");
            uniqueipcredentials = Database.ExecuteDataset("SELECT IPAddress, CredID, Priority FROM tsysUniqueIPCredentials ORDER BY IPAddress, Priority");
            uniquewindowscredentials = Database.ExecuteDataset("SELECT AssetUnique, CredID FROM tsysUniqueWindowsCredentials ORDER BY AssetUnique");
            iprangecredentials = Database.ExecuteDataset("SELECT IPrangeID, CredID, Priority FROM tsysIPRangeCredentials ORDER BY IPrangeID, Priority");

            domains = new List<string>();
            foreach (DataRow row in domaincredentials.Rows)
            {
                if (!domains.Contains(row["DomainName"].ToString())) domains.Add(row["DomainName"].ToString());
            }
            uniqueIps = new List<string>();
            foreach (DataRow row in uniqueipcredentials.Rows)
            {
                if (!uniqueIps.Contains(row["IPAddress"].ToString())) uniqueIps.Add(row["IPAddress"].ToString());
            }

            credentialMappings = Database.ExecuteDataset(
                @"SELECT m.mapping, m.type, m.icon, m.itemID, m.CredID, ISNULL(c.Credname, '') AS Credname, ISNULL(c.Credtype, 0) AS Credtype FROM (
                    SELECT DomainName AS mapping, 'Workgroup or Domain' AS type, 'domain.gif' AS icon, DomainName AS itemID, CredID, Priority FROM tsysDomainCredentials
                    UNION ALL SELECT IPAddress, 'IP Address', 'network.gif', IPAddress, CredID, Priority FROM tsysUniqueIPCredentials
                    UNION ALL SELECT AssetUnique, 'Windows Computer', 'windows.png', AssetUnique, CredID, 0 FROM tsysUniqueWindowsCredentials
                    UNION ALL SELECT s.Ipstart + ' - ' + s.Ipend, 'IP Range', 'network.gif', CONVERT(varchar(20), s.IPrangeID), ISNULL(r.CredID, 0), ISNULL(r.Priority, 0) FROM tsysIPScanRanges s LEFT JOIN tsysIPRangeCredentials r ON r.IPrangeID = s.IPrangeID
                  ) m LEFT JOIN tsysCredentials c ON c.CredID = m.CredID
                  ORDER BY m.type, m.mapping, m.Priority");

            hasherror = false;
            foreach (DataRow row in credentials.Rows)
            {
                if (row["checkhash"].ToString() != "0") hasherror = true;
            }
            foreach (DataRow row in globalcredentials.Rows)
            {
                if (row["checkhash"].ToString() != "0") hasherror = true;
            }
        }
    }
}
