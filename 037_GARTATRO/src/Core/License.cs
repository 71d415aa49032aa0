using System;
using System.Data;

namespace GARTATRO
{
    /// <summary>
    /// The console's editions. None is 0, the unlicensed edition; the pages test for it under the
    /// other names below, which share its value, so each of those checks holds for it.
    /// </summary>
    public enum LicenseType
    {
        None,
        Trial,
        Standard,
        Professional,
        Ultimate,
        Free = None,
        Freeware = None,
        Lite = None,
        Core = None
    }

    /// <summary>
    /// The licence the console runs under. No licence is stored, so this is the unlicensed edition:
    /// no key, no trial and no end date, with the limits the pages apply to it.
    /// </summary>
    public class License
    {
        public License()
        {
            Edition = LicenseType.None;
            Status = LicenseStatus.NoLicense;
            Validto = DateTime.MinValue;
            AgentTrialValidTo = DateTime.MinValue;
            OrderReference = "";
            Orderedby = "";
            LicensedAgentsData = new DataTable("AgentLicensing");
            foreach (string column in new[] { "licenseid", "agentorderreference", "agentOrderedbyuserid", "agentOrderedby", "agentlicensequantity", "agentvalidto", "agentlicensestatus", "agentvaliddays" })
            {
                LicensedAgentsData.Columns.Add(column);
            }
        }

        public LicenseType Edition { get; private set; }

        public LicenseStatus Status { get; private set; }

        public DateTime Validto { get; private set; }

        public string OrderReference { get; private set; }

        public string Orderedby { get; private set; }

        /// <summary>The order reference the update check sends; empty without a licence.</summary>
        public string UpdateCheckOrderReference
        {
            get { return OrderReference; }
        }

        /// <summary>Assets bought on top of an Ultimate licence.</summary>
        public int Assets { get; private set; }

        public bool AgentTrial { get; private set; }

        public DateTime AgentTrialValidTo { get; private set; }

        /// <summary>The bought agent licences, one row each (columns of AgentLicensing); none here.</summary>
        public DataTable LicensedAgentsData { get; private set; }

        /// <summary>
        /// Active agents allowed: the one agent every installation has (CF.Default counts it as the
        /// standard licence) plus the bought ones.
        /// </summary>
        public int LicensedAgents
        {
            get
            {
                int agents = 1;
                foreach (DataRow row in LicensedAgentsData.Rows)
                {
                    agents += Convert.ToInt32(row["agentlicensequantity"]);
                }
                return agents;
            }
        }

        /// <summary>No licence, a trial, or a key that is expired or wrong (as Configuration_Default tests it).</summary>
        public bool FreeOrTrial
        {
            get { return Edition == LicenseType.None || Edition == LicenseType.Trial || Status == LicenseStatus.Expired || Status == LicenseStatus.WrongKey; }
        }

        /// <summary>True when more assets are scanned than the edition allows (the limits WS.MainMaster shows).</summary>
        public bool AboveAssetLimit(int assetCount)
        {
            int limit = 100;
            if (Status != LicenseStatus.ExpiredKey && Status != LicenseStatus.Banned)
            {
                switch (Edition)
                {
                    case LicenseType.Ultimate: limit = Assets; break;
                    case LicenseType.Professional: limit = 1000; break;
                    case LicenseType.Standard: limit = 500; break;
                }
            }
            return assetCount > limit;
        }
    }
}
