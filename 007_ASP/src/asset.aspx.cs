using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Runtime.CompilerServices;
using GARTATRO;

/// <summary>
/// The asset summary (asset.aspx?AssetID=): what the summary shows besides the master's tables,
/// each read on first use, once per request.
/// </summary>
public class asset : NoViewStatePage
{
    /// <summary>Shading counter of the summary's tables.</summary>
    public int Tel;
    /// <summary>How number custom fields (types 7 and 8) are read.</summary>
    public NumberStyles numberStyle = NumberStyles.Number;

    private readonly Dictionary<string, DataTable> tables = new Dictionary<string, DataTable>();

    /// <summary>The rows of a query (or, with isProcedure, a procedure) about the asset (@assetid), read once per request.</summary>
    private DataTable Table(string sql, bool isProcedure = false, [CallerMemberName] string name = "")
    {
        DataTable table;
        if (!tables.TryGetValue(name, out table))
        {
            IDbDataParameter parameter = DB.NewDBParameter("@assetid", Request["AssetID"]);
            tables[name] = table = isProcedure ? DB.ExecuteObject(sql, true, parameter) : DB.ExecuteDataset(sql, true, parameter);
        }
        return table;
    }

    /// <summary>The setting (tsysConfig.assetdashboard) that shows a Windows asset's compliance pane.</summary>
    public bool AssetDashboard
    {
        get { return Utils.FixDbNull<bool>(DB.ExecuteScalar("SELECT assetdashboard FROM tsysConfig")); }
    }

    public DataTable DsAntivirus
    {
        get { return Table("SELECT DisplayName, onAccessScanningEnabled, productUpToDate FROM tblAntivirus WHERE AssetID = @assetid ORDER BY DisplayName"); }
    }

    public DataTable DsAntivirusSoftware
    {
        get { return Table("web50hwantivirussoftware", true); }
    }

    /// <summary>Last week's events of the asset, newest first.</summary>
    public DataTable DsEvents1comp
    {
        get
        {
            return Table(@"SELECT TOP 100 tblNtlog.Eventtype, tblNtlog.TimeGenerated, tblNtlogSource.Sourcename, tblNtlogMessage.Message
            FROM tblNtlog INNER JOIN tblNtlogSource ON tblNtlogSource.SourcenameID = tblNtlog.SourcenameID LEFT OUTER JOIN tblNtlogMessage ON tblNtlogMessage.MessageID = tblNtlog.MessageID
            WHERE tblNtlog.AssetID = @assetid AND tblNtlog.TimeGenerated > DATEADD(d, -7, GETDATE()) ORDER BY tblNtlog.TimeGenerated DESC");
        }
    }

    /// <summary>Last week's events of the asset counted by source and type.</summary>
    public DataTable DsEvents
    {
        get
        {
            return Table(@"SELECT tblNtlogSource.Sourcename, tblNtlog.Eventtype, COUNT(*) AS Total
            FROM tblNtlog INNER JOIN tblNtlogSource ON tblNtlogSource.SourcenameID = tblNtlog.SourcenameID
            WHERE tblNtlog.AssetID = @assetid AND tblNtlog.TimeGenerated > DATEADD(d, -7, GETDATE())
            GROUP BY tblNtlogSource.Sourcename, tblNtlog.Eventtype ORDER BY COUNT(*) DESC");
        }
    }

    public DataTable DsGroups
    {
        get
        {
            return Table(@"SELECT tblAssetGroups.AssetGroupID, tblAssetGroups.AssetGroup FROM tblAssetGroupLink INNER JOIN tblAssetGroups ON tblAssetGroups.AssetGroupID = tblAssetGroupLink.AssetGroupID
            WHERE tblAssetGroupLink.AssetID = @assetid ORDER BY tblAssetGroups.AssetGroup");
        }
    }

    public DataTable DsHyperVGuest
    {
        get
        {
            return Table(@"SELECT g.Name, g.GuestAssetID, g.Enabledstate, g.Healthstate, g.Memory, a.Domain, a.Description, tsysAssetTypes.AssetTypeIcon16
            FROM tblHyperVGuest g LEFT OUTER JOIN tblAssets a ON a.AssetID = g.GuestAssetID LEFT OUTER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = a.Assettype
            WHERE g.HostAssetID = @assetid ORDER BY g.Name");
        }
    }

    public DataTable DsWhichHyperVHost
    {
        get { return Table("SELECT h.AssetID AS hyperid, h.AssetName AS hypername FROM tblHyperVGuest g INNER JOIN tblAssets h ON h.AssetID = g.HostAssetID WHERE g.GuestAssetID = @assetid"); }
    }

    public DataTable DsWhichVmwareHost
    {
        get { return Table("SELECT h.AssetID AS vmassetid, h.AssetName AS vmname FROM tblVmwareGuest g INNER JOIN tblAssets h ON h.AssetID = g.HostAssetID WHERE g.GuestAssetID = @assetid"); }
    }

    /// <summary>Volumes of a Linux or Unix asset scanned over SSH.</summary>
    public DataTable DsSSHvolumes
    {
        get { return Table("SELECT Filesystem, Size, Available, Used, Percentage, MountPoint AS mountedon FROM tblLinuxVolumes WHERE AssetID = @assetid ORDER BY MountPoint"); }
    }

    public DataTable DsMacPartition
    {
        get { return Table("SELECT FileSystem, Size, Available, Used, Percentage, MountPoint AS mountedon FROM tblMacDiskpartition WHERE AssetID = @assetid ORDER BY MountPoint"); }
    }

    /// <summary>The UPS readings; each column is one labelled row of the summary.</summary>
    public DataTable DsUps
    {
        get
        {
            return Table(@"SELECT BatteryStatus, EstimatedChargeRemaining, EstimatedMinutesRemaining, BatteryVoltage, BatteryTemperature, BatteryCurrent, SecondsOnBattery, LastChanged
            FROM tblUPS WHERE AssetID = @assetid");
        }
    }

    /// <summary>The warranties the vendor gives for the asset, with the ship date and country of its purchase.</summary>
    public DataTable DsWarranty
    {
        get
        {
            return Table(@"SELECT tblWarranty.Shipdate, tblWarranty.PurchaseCountry, tblWarrantyDetails.Servicetype, tblWarrantyDetails.Warrantystartdate, tblWarrantyDetails.Warrantyenddate
            FROM tblWarranty INNER JOIN tblWarrantyDetails ON tblWarrantyDetails.AssetID = tblWarranty.AssetID WHERE tblWarranty.AssetID = @assetid ORDER BY tblWarrantyDetails.Warrantyenddate DESC");
        }
    }
}
