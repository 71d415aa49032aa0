/*
 * Supplies the data tables and helper methods that the Credentials page's render code reads.
 * Page_Load checks the Credentials permission and then fills the public tables, lists and the
 * hasherror flag in one Load call, so the render methods rely on it having run first. InUse,
 * CheckLoginAssigned and GetType turn row values into display text during rendering.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using GARTATRO.Enums;

    public partial class scanning_Credentials_Default : GARTATRO.NoViewStatePage
    {
        public DataTable Credentials;
        public DataTable Domaincredentials;
        public DataTable Globalcredentials;
        public DataTable Uniqueipcredentials;
        public DataTable Uniquewindowscredentials;
        public DataTable tsysIPRangeCredentials;
        public DataTable CredentialMappings;
        public DataTable IPranges;
        public bool hasherror;


        public List<string> Domains = new List<string>();
        public List<string> UniqueIps = new List<string>();


        protected void Page_Load(object sender, EventArgs e)
        {
            GARTATRO.User.Current().CheckRoleRedirect(Permission.Credentials);
            GARTATRO.CF.Credentials.Load(out Credentials, out Globalcredentials, out Domaincredentials, out Uniqueipcredentials, out Uniquewindowscredentials, out Domains, out UniqueIps, out tsysIPRangeCredentials, out CredentialMappings, out hasherror);
        }

        /// <summary>
        /// Checks the IP-range, domain, unique-IP and unique-Windows tables in that order and
        /// returns true at the first row carrying this CredID. Field&lt;int&gt; throws if a CredID
        /// cell is null.
        /// </summary>
        public bool InUse(int credID)
        {
            if (tsysIPRangeCredentials.AsEnumerable().Any(row => credID == row.Field<int>("CredID")))
            {
                return true;
            }

            if (Domaincredentials.AsEnumerable().Any(row => credID == row.Field<int>("CredID")))
            {
                return true;
            }

            if (Uniqueipcredentials.AsEnumerable().Any(row => credID == row.Field<int>("CredID")))
            {
                return true;
            }

            if (Uniquewindowscredentials.AsEnumerable().Any(row => credID == row.Field<int>("CredID")))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only the empty string gets the red note; any other login is HTML-encoded.
        /// </summary>
        public string CheckLoginAssigned(string login)
        {
            return login == "" ? "<span style='color: rgb(255, 0, 0);'>no login assigned</span>" : Server.HtmlEncode(login);
        }

        /// <summary>
        /// Maps Credtype text to a label, and for type 2 the flags pick the SNMP version. For
        /// example, flags "2" gives SNMP(v2), while empty or other flags give SNMP(v1/v2); unknown
        /// types give "error".
        /// </summary>
        public string GetType(object type, string flags)
        {
            switch (type.ToString())
            {
                case "1":
                    return "Windows";
                case "2":
                    if (flags == "1")
                        return "SNMP(v1)";
                    if (flags == "2")
                        return "SNMP(v2)";
                    return "SNMP(v1/v2)";
                case "3":
                    return "SSH";
                case "4":
                    return "VMware";
                case "5":
                    return "SNMP(v3)";
                case "6":
                    return "SSHCertificate";
                default:
                    return "error";
            }
        }
}
