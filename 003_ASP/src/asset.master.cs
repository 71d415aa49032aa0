/*
 * Gives the asset pages the asset's data through properties that the pages and their markup read.
 * Page_Load checks the viewing permission and works out Currentpage and Editing from the request
 * path. Most DataTable properties pass their SQL to Table, which runs it with the AssetID request
 * value as @assetid and caches the result under the calling property's name, so a second read in
 * the same request runs no query. The Count-based properties, Actionpath, licensedAssets and the
 * vPro properties query on every read. Value and the properties built on it read the first row of
 * DsAsset and give an empty string when no row is found.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Runtime.CompilerServices;
using System.Web;
using System.Web.UI.WebControls;
using GARTATRO;
using GARTATRO.Enums;

/// <summary>
/// The master of the asset pages (?AssetID=): the asset's row and everything its header, menu
/// and summary show. Each table is read from the database on first use, once per request; with
/// no AssetID (editasset.aspx?new=1) every table is empty.
/// </summary>
public class assetmaster : System.Web.UI.MasterPage
{
    protected ContentPlaceHolder assethead;
    protected ContentPlaceHolder assetdetail;

    /// <summary>The page shown, as its generated class is named: "asp.asset_aspx".</summary>
    public string Currentpage = "";
    /// <summary>
    /// True only on editasset.aspx; it is set in Page_Load, so it reads false before that runs.
    /// </summary>
    public bool Editing;
    public int Tel;
    public string Memoryname = "MB";

    /// <summary>The switch port where a MAC address (the column in {0}) was seen: the switch, the port's index and names, and when.</summary>
    private const string SwitchPort = " LEFT OUTER JOIN tblSNMPAssetMac sm ON sm.AssetMacAddress = {0} LEFT OUTER JOIN tblSNMPInfo si ON si.AssetID = sm.AssetID AND si.IfIndex = sm.IfIndex"
        + " LEFT OUTER JOIN tblAssets sw ON sw.AssetID = sm.AssetID";
    /// <summary>
    /// Appended after a query's own columns, this list uses the aliases sm, si and sw, so it only
    /// works together with SwitchPort formatted with the query's MAC column. Because those joins
    /// are outer, an interface whose MAC was never seen on a switch keeps one row with these
    /// columns null, and one seen on several switch ports gets one row per port.
    /// </summary>
    private const string SwitchColumns = ", sm.AssetID AS switchassetid, sw.AssetName AS switchassetname, sm.IfIndex, si.IfDescription, si.Portname, si.IfName, si.IfAlias, sm.LastSeen";

    /// <summary>
    /// Results keyed by property name; the dictionary lives as long as this master instance, which
    /// is one request.
    /// </summary>
    private readonly Dictionary<string, DataTable> tables = new Dictionary<string, DataTable>();

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(Permission.ViewAssets);
        // Example: a request for /asset.aspx gives "asset.aspx" from Path.GetFileName, and after
        // the dot is replaced the result is "asp.asset_aspx"; lowering the name first makes
        // "Asset.aspx" give the same value.
        Currentpage = "asp." + Path.GetFileName(Request.Path).ToLowerInvariant().Replace('.', '_');
        Editing = Currentpage == "asp.editasset_aspx";
    }

    /// <summary>The rows of a query about the asset (@assetid), read once per request.</summary>
    private DataTable Table(string sql, [CallerMemberName] string name = "")
    {
        DataTable table;
        // CallerMemberName fills name with the calling property's name (DsErrors for its getter),
        // so each property gets its own cache slot without passing a key, and a second read
        // returns the same DataTable object.
        if (!tables.TryGetValue(name, out table))
            tables[name] = table = DB.ExecuteDataset(sql, true, DB.NewDBParameter("@assetid", Request["AssetID"]));
        return table;
    }

    private int Count(string sql)
    {
        // COUNT(*) returns a single row even for no matches, so the scalar always converts to an
        // int; nothing is cached, so each read of a count property runs its query again.
        return Convert.ToInt32(DB.ExecuteScalar(sql, DB.NewDBParameter("@assetid", Request["AssetID"])));
    }

    private string Value(string column)
    {
        // A missing asset gives an empty string rather than an exception, so IsVistaOrLater and
        // Vprourl still work; a DBNull column also gives an empty string through ToString.
        return DsAsset.Rows.Count == 0 ? "" : DsAsset.Rows[0][column].ToString();
    }

    public DataTable DsAsset
    {
        get
        {
            // The inner join to tblAssetCustom means an asset without a custom row yields no row
            // at all, and Value then answers empty. The other joins are outer, so a missing type,
            // state, OS, location, directory user or system row leaves its columns null. IPAddress
            // is selected twice, once renamed [IP Address] for display. vendorlogo uses MAX so the
            // subquery returns one value even when several vendor rows share the manufacturer's
            // name.
            return Table(@"SELECT tblAssets.AssetID, tblAssets.AssetName, tblAssets.AssetUnique, tblAssets.Assettype, tsysAssetTypes.AssetTypename, tsysAssetTypes.AssetTypeIcon16,
                tsysAssetTypes.AssetTypeIcon48, tblAssets.Domain, tblAssets.IPAddress AS [IP Address], tblAssets.IPAddress, tblAssets.Mac, tblAssets.ManualMAC, tblAssets.FQDN, tblAssets.DNSName,
                tblAssets.Description, tblAssets.Firstseen AS [First seen], tblAssets.Lastseen, tblAssets.Lasttried, tblAssets.OScode, tblAssets.SP, tblAssets.Scanserver, tblAssets.Userdomain,
                tblAssets.Username, tblADusers.Displayname, tblAssets.Memory, tblAssets.Processor AS [Processor type], tblAssets.NrProcessors AS Processors, tblAssets.Uptime, tblAssets.Printedpages,
                tblAssets.Printerstatus, tblAssets.Httptitle, tblAssets.Httpserver, tblAssets.Httpsserver, tblAssets.Snmpoid, tblAssets.Ftpheader, tblAssets.Smtpheader, tblAssets.Sshserver,
                tblAssets.AssetNameLock, tblAssets.AssettypeLock, tblAssets.DescriptionLock, tblAssets.PreventCleanup, tblAssetCustom.State, tblState.Statename, tblAssetCustom.Manufacturer,
                tblAssetCustom.ManufacturerLock, tblAssetCustom.Model, tblAssetCustom.ModelLock, tblAssetCustom.Serialnumber, tblAssetCustom.SerialnumberLock, tblAssetCustom.SystemSKU,
                tblAssetCustom.LockSystemSKU, tblAssetCustom.Contact, tblAssetCustom.ContactLock, tblAssetCustom.Location, tblAssetCustom.LocationLock, tblAssetCustom.Building,
                tblAssetCustom.Department, tblAssetCustom.Branchoffice, tblAssetCustom.BarCode, tblAssetCustom.OrderNumber, tblAssetCustom.PurchaseDate, tblAssetCustom.PurchaseDateLock,
                tblAssetCustom.Warrantydate, tblAssetCustom.WarrantyDateLock, tblAssetCustom.LastPatched, tblAssetCustom.LastFullbackup, tblAssetCustom.LastFullimage, tblAssetCustom.Comments,
                tblAssetCustom.Custom1, tblAssetCustom.Custom2, tblAssetCustom.Custom3, tblAssetCustom.Custom4, tblAssetCustom.Custom5, tblAssetCustom.Custom6, tblAssetCustom.Custom7,
                tblAssetCustom.Custom8, tblAssetCustom.Custom9, tblAssetCustom.Custom10, tblAssetCustom.Custom11, tblAssetCustom.Custom12, tblAssetCustom.Custom13, tblAssetCustom.Custom14,
                tblAssetCustom.Custom15, tblAssetCustom.Custom16, tblAssetCustom.Custom17, tblAssetCustom.Custom18, tblAssetCustom.Custom19, tblAssetCustom.Custom20, tsysOS.OSname AS OS,
                tsysIPLocations.IPLocation AS iplocation, tblComputersystem.SystemType, tblMacOSInfo.SystemVersion, tblLinuxSystem.OSRelease,
                (SELECT MAX(Logo) FROM tsysVendors WHERE tsysVendors.Vendor = tblAssetCustom.Manufacturer) AS vendorlogo
            FROM tblAssets INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID
                LEFT OUTER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype
                LEFT OUTER JOIN tblState ON tblState.State = tblAssetCustom.State
                LEFT OUTER JOIN tsysOS ON tsysOS.OScode = tblAssets.OScode
                LEFT OUTER JOIN tsysIPLocations ON tsysIPLocations.LocationID = tblAssets.LocationID
                LEFT OUTER JOIN tblADusers ON tblADusers.Userdomain = tblAssets.Userdomain AND tblADusers.Username = tblAssets.Username
                LEFT OUTER JOIN tblComputersystem ON tblComputersystem.AssetID = tblAssets.AssetID
                LEFT OUTER JOIN tblMacOSInfo ON tblMacOSInfo.AssetID = tblAssets.AssetID
                LEFT OUTER JOIN tblLinuxSystem ON tblLinuxSystem.AssetID = tblAssets.AssetID
            WHERE tblAssets.AssetID = @assetid");
        }
    }

    /// <summary>The asset's location: the asset itself when it is a location (type 66), else the location it is in (relation type 14).</summary>
    public DataTable location
    {
        get
        {
            // RelationID 0 marks the asset as its own location; a location asset that also sits
            // inside another location yields two rows, its own first.
            return Table(@"SELECT tblAssets.AssetID, tblAssets.AssetName, 0 AS RelationID FROM tblAssets WHERE tblAssets.AssetID = @assetid AND tblAssets.Assettype = 66
            UNION ALL
            SELECT tblAssets.AssetID, tblAssets.AssetName, tblAssetRelations.RelationID FROM tblAssetRelations INNER JOIN tblAssets ON tblAssets.AssetID = tblAssetRelations.ParentAssetID
            WHERE tblAssetRelations.ChildAssetID = @assetid AND tblAssetRelations.Type = 14");
        }
    }

    /// <summary>Relations in which the asset is the parent (locations apart: they have their own row).</summary>
    public DataTable DsAssetRelationsChildren
    {
        get
        {
            // The inner join drops relations whose child asset is no longer in tblAssets, while
            // the outer join to the relation types leaves Type and iconType null for an unknown
            // type. Rows come oldest StartDate first.
            return Table(@"SELECT tblAssetRelations.RelationID, tblAssetRelations.StartDate, tblAssetRelations.Comments, tsysAssetRelationTypes.RelationTypeIcon16 AS iconType,
                tsysAssetRelationTypes.Name AS Type, tsysAssetTypes.AssetTypeIcon16 AS iconChild, tblAssets.AssetID AS ChildAssetID, tblAssets.AssetName AS ChildAssetName
            FROM tblAssetRelations LEFT OUTER JOIN tsysAssetRelationTypes ON tsysAssetRelationTypes.RelationTypeID = tblAssetRelations.Type
                INNER JOIN tblAssets ON tblAssets.AssetID = tblAssetRelations.ChildAssetID LEFT OUTER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype
            WHERE tblAssetRelations.ParentAssetID = @assetid AND tblAssetRelations.Type <> 14 ORDER BY tblAssetRelations.StartDate");
        }
    }

    /// <summary>Relations in which the asset is the child, named from its side (ReverseName).</summary>
    public DataTable DsAssetRelationsParents
    {
        get
        {
            // Same shape as the child query with the two sides swapped, so combinedrelations reads
            // both with the same names except for the asset columns.
            return Table(@"SELECT tblAssetRelations.RelationID, tblAssetRelations.StartDate, tblAssetRelations.Comments, tsysAssetRelationTypes.RelationTypeIcon16 AS iconType,
                tsysAssetRelationTypes.ReverseName AS Type, tsysAssetTypes.AssetTypeIcon16 AS iconParent, tblAssets.AssetID AS ParentAssetID, tblAssets.AssetName AS ParentAssetName
            FROM tblAssetRelations LEFT OUTER JOIN tsysAssetRelationTypes ON tsysAssetRelationTypes.RelationTypeID = tblAssetRelations.Type
                INNER JOIN tblAssets ON tblAssets.AssetID = tblAssetRelations.ParentAssetID LEFT OUTER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype
            WHERE tblAssetRelations.ChildAssetID = @assetid AND tblAssetRelations.Type <> 14 ORDER BY tblAssetRelations.StartDate");
        }
    }

    public DataTable DsUserRelations
    {
        get
        {
            // [User] falls back to the account name when the directory has no display name or an
            // empty one; the outer join keeps relations to users missing from tblADusers.
            return Table(@"SELECT tblAssetUserRelations.RelationID, tblAssetUserRelations.StartDate, tblAssetUserRelations.Comments, tsysAssetRelationTypes.RelationTypeIcon16 AS iconType,
                tsysAssetRelationTypes.Name AS Type, tblAssetUserRelations.Userdomain AS UserDomain, tblAssetUserRelations.Username AS UserName,
                CASE WHEN tblADusers.Displayname IS NULL OR tblADusers.Displayname = '' THEN tblAssetUserRelations.Username ELSE tblADusers.Displayname END AS [User]
            FROM tblAssetUserRelations LEFT OUTER JOIN tsysAssetRelationTypes ON tsysAssetRelationTypes.RelationTypeID = tblAssetUserRelations.Type
                LEFT OUTER JOIN tblADusers ON tblADusers.Userdomain = tblAssetUserRelations.Userdomain AND tblADusers.Username = tblAssetUserRelations.Username
            WHERE tblAssetUserRelations.AssetID = @assetid ORDER BY tblAssetUserRelations.StartDate");
        }
    }

    /// <summary>The child, parent and user relations as the summary lists them, in that order.</summary>
    public DataTable combinedrelations
    {
        get
        {
            DataTable table = new DataTable();
            // startDate is typed object so both dates and DBNull from the sources can be stored
            // unchanged; every other column is a string.
            foreach (string column in new[] { "startDate", "iconType", "Type", "isuser", "udom", "uname", "assetname", "icon", "otherassetid", "Comments" })
                table.Columns.Add(column, column == "startDate" ? typeof(object) : typeof(string));
            // Each source row maps by position onto the ten columns: isuser is "0" for asset
            // relations, and udom and uname are empty. Rows stay grouped by source (children, then
            // parents, then users) and are sorted by date only within each group.
            foreach (DataRow r in DsAssetRelationsChildren.Rows)
                table.Rows.Add(r["StartDate"], r["iconType"], r["Type"], "0", "", "", r["ChildAssetName"], r["iconChild"], r["ChildAssetID"], r["Comments"]);
            foreach (DataRow r in DsAssetRelationsParents.Rows)
                table.Rows.Add(r["StartDate"], r["iconType"], r["Type"], "0", "", "", r["ParentAssetName"], r["iconParent"], r["ParentAssetID"], r["Comments"]);
            // User rows have no asset, so icon and otherassetid are empty and assetname holds the
            // display name worked out in DsUserRelations.
            foreach (DataRow r in DsUserRelations.Rows)
                table.Rows.Add(r["StartDate"], r["iconType"], r["Type"], "1", r["UserDomain"], r["UserName"], r["User"], "", "", r["Comments"]);
            return table;
        }
    }

    /// <summary>Custom fields 1 to 20 in order: Custom1 is row 0.</summary>
    public DataTable DsCustomNames
    {
        // Ordering by length first keeps numeric order: Custom2 (7 characters) comes before
        // Custom10 (8 characters), where plain text order would put Custom10 right after Custom1.
        get { return Table("SELECT Customname, Displayname, Type, [Values], Info FROM tsysCustomNames ORDER BY LEN(Customname), Customname"); }
    }

    public DataTable DsBasic
    {
        // Basic and advanced actions come from the same table, split by the Advanced flag; within
        // the same Sortorder, actions are ordered by description.
        get { return Table("SELECT ActionID, Description, Action, Icon, Confirmation, IsHyperlink FROM tsysAssetActions WHERE Advanced = 0 ORDER BY Sortorder, Description"); }
    }

    public DataTable DsAdvanced
    {
        get { return Table("SELECT ActionID, Description, Action, Icon, Confirmation, IsHyperlink FROM tsysAssetActions WHERE Advanced = 1 ORDER BY Sortorder, Description"); }
    }

    /// <summary>The folder the actions' {actionpath} stands for.</summary>
    public string Actionpath
    {
        // Read on every access; unlike the table properties it has no cache and no @assetid
        // parameter.
        get { return Convert.ToString(DB.ExecuteScalar("SELECT Actionpath FROM tsysConfig")); }
    }

    /// <summary>The asset type's icon, for the page's head.</summary>
    public string assetimage
    {
        // Encoded for use inside an HTML attribute; empty when the asset or its type is unknown.
        get { return HttpUtility.HtmlAttributeEncode(Value("AssetTypeIcon16")); }
    }

    public DataTable DsAssetVendor
    {
        // Empty links are filtered out, so any row means a link exists; a manufacturer name
        // matching several vendor rows gives several rows.
        get { return Table("SELECT tsysVendors.AssetLink FROM tsysVendors INNER JOIN tblAssetCustom ON tblAssetCustom.Manufacturer = tsysVendors.Vendor WHERE tblAssetCustom.AssetID = @assetid AND tsysVendors.AssetLink <> ''"); }
    }

    public DataTable DsErrors
    {
        get { return Table("SELECT ErrorType, ErrorText, Cfgname, Errormsg FROM tblErrors WHERE AssetID = @assetid ORDER BY Lastchanged DESC"); }
    }

    public bool HasErrors
    {
        // Reading this fills the DsErrors cache, so a later read of DsErrors runs no query.
        get { return DsErrors.Rows.Count > 0; }
    }

    /// <summary>A Windows version from 6 (Vista) on, read from the OS code ("6.1.7601").</summary>
    public bool IsVistaOrLater
    {
        get
        {
            int major;
            // Only the part before the first dot counts: "6.1.7601" gives 6 and true, "5.1.2600"
            // gives 5 and false. An empty or non-numeric code fails TryParse and answers false.
            return int.TryParse(Value("OScode").Split('.')[0], out major) && major >= 6;
        }
    }

    public DataTable DsDoNotScan
    {
        // Each of the three exclusion queries returns a row only when the asset's name, domain or
        // type matches an entry, so a non-empty table means that rule excludes the asset.
        get { return Table("SELECT tsysDoNotScan.AssetName FROM tsysDoNotScan INNER JOIN tblAssets ON tblAssets.AssetName = tsysDoNotScan.AssetName WHERE tblAssets.AssetID = @assetid"); }
    }

    public DataTable DsDomainExclude
    {
        get { return Table("SELECT tsysDomainExclude.DomainName FROM tsysDomainExclude INNER JOIN tblAssets ON tblAssets.Domain = tsysDomainExclude.DomainName WHERE tblAssets.AssetID = @assetid"); }
    }

    public DataTable DsTypeExclude
    {
        get { return Table("SELECT tsysAssetTypeExclude.AssetType FROM tsysAssetTypeExclude INNER JOIN tblAssets ON tblAssets.Assettype = tsysAssetTypeExclude.AssetType WHERE tblAssets.AssetID = @assetid"); }
    }

    /// <summary>Every excluded address or range; the header matches the asset's address against them.</summary>
    public DataTable dsIPExclude
    {
        // The query has no AssetID filter and loads the whole exclusion list; matching an address
        // against it is left to the header.
        get { return Table("SELECT IPaddress AS IPAddress FROM tsysIPExclude"); }
    }

    public DataTable DsActiveDirectory
    {
        get { return Table("SELECT OU, Description, Location, Company, Comment FROM tblADComputers WHERE AssetID = @assetid"); }
    }

    public DataTable DsMotherboard
    {
        get { return Table("SELECT Manufacturer, Product FROM tblBaseboard WHERE AssetID = @assetid"); }
    }

    public DataTable DsGraphics
    {
        get { return Table("SELECT Caption, AdapterRAM AS MaxRam FROM tblVideocontroller WHERE AssetID = @assetid"); }
    }

    public DataTable DsSound
    {
        get { return Table("SELECT Caption FROM tblSounddevice WHERE AssetID = @assetid"); }
    }

    public DataTable DsOptical
    {
        get { return Table("SELECT Drive, Caption FROM tblCdromdrive WHERE AssetID = @assetid ORDER BY Drive"); }
    }

    public DataTable DsDiskspace
    {
        // Drives reporting a size of zero are left out.
        get { return Table("SELECT Caption, VolumeName, FreeSpace, Size, Lastchanged FROM tblDiskdrives WHERE AssetID = @assetid AND Size > 0 ORDER BY Caption"); }
    }

    public DataTable DsToners
    {
        get { return Table("SELECT Tonername, Tonercolornr, Tonerremaining, Tonermaximum FROM tblToner WHERE AssetID = @assetid ORDER BY Tonercolornr"); }
    }

    public DataTable DsWindowsNetwork
    {
        // string.Format puts the interface's MAC column into SwitchPort's join, giving
        // "sm.AssetMacAddress = tblNetwork.MACAddress". Ordering by LastSeen descending within
        // each interface lists the most recent switch sighting first.
        get { return Table("SELECT tblNetwork.Description, tblNetwork.MACAddress, tblNetwork.IPAddress" + SwitchColumns + " FROM tblNetwork" + string.Format(SwitchPort, "tblNetwork.MACAddress") + " WHERE tblNetwork.AssetID = @assetid ORDER BY tblNetwork.Description, sm.LastSeen DESC"); }
    }

    public DataTable DsLinuxNetwork
    {
        get { return Table("SELECT n.InterfaceName AS name, n.IPAddress, n.Netmask AS subnetmask, n.MACAddress AS mac" + SwitchColumns + " FROM tblLinuxNetwork n" + string.Format(SwitchPort, "n.MACAddress") + " WHERE n.AssetID = @assetid ORDER BY n.InterfaceName, sm.LastSeen DESC"); }
    }

    public DataTable DsMacintoshNetwork
    {
        get { return Table("SELECT n.Name, n.IPAddress, n.SubnetMask, n.Gateway, n.MACAddress AS Mac" + SwitchColumns + " FROM tblMacNetwork n" + string.Format(SwitchPort, "n.MACAddress") + " WHERE n.AssetID = @assetid ORDER BY n.Name, sm.LastSeen DESC"); }
    }

    /// <summary>An asset known only by its address: its IP and MAC address.</summary>
    public DataTable DsOnlyIpAndMac
    {
        // ISNULL turns a missing value into "", so the row is kept when either the IP or the MAC
        // is known; an asset with neither gives an empty table.
        get { return Table("SELECT a.IPAddress, a.Mac" + SwitchColumns + " FROM tblAssets a" + string.Format(SwitchPort, "a.Mac") + " WHERE a.AssetID = @assetid AND ISNULL(a.IPAddress, '') + ISNULL(a.Mac, '') <> '' ORDER BY sm.LastSeen DESC"); }
    }

    /// <summary>The asset's SNMP interfaces, one row per device seen on the port, and the switch port each interface's MAC was seen on.</summary>
    public DataTable DsSNMPInterfaces
    {
        get
        {
            // tblSNMPAssetMac is joined twice. m lists the MACs seen on this device's own port,
            // and c finds the switch port where this interface's own MAC was seen. Both joins are
            // outer, so an interface with no match keeps one row with nulls, and matches on both
            // sides multiply its rows.
            return Table(@"SELECT i.IfIndex, i.IfDescription, i.IfName, i.IfAlias, i.IfType, tsysIfTypes.IfTypename, i.IfAdminstatus, i.IfOperstatus, i.IfMtu, i.IfSpeed, i.IfIPAddress, i.IfMask,
                i.IfMacaddress, i.Uplink, i.Vlan, i.Portname, m.AssetMacAddress, m.LastSeen, c.AssetID AS switchassetid, sw.AssetName AS switchassetname, c.IfIndex AS SwitchIfIndex, ci.IfDescription AS descriptionpn
            FROM tblSNMPInfo i LEFT OUTER JOIN tsysIfTypes ON tsysIfTypes.IfType = i.IfType
                LEFT OUTER JOIN tblSNMPAssetMac m ON m.AssetID = i.AssetID AND m.IfIndex = i.IfIndex
                LEFT OUTER JOIN tblSNMPAssetMac c ON c.AssetMacAddress = i.IfMacaddress LEFT OUTER JOIN tblSNMPInfo ci ON ci.AssetID = c.AssetID AND ci.IfIndex = c.IfIndex
                LEFT OUTER JOIN tblAssets sw ON sw.AssetID = c.AssetID
            WHERE i.AssetID = @assetid ORDER BY i.IfIndex");
        }
    }

    /// <summary>The known assets whose MAC was seen on the asset's ports, by port.</summary>
    public DataTable DsSNMPInterfaces2
    {
        get
        {
            // The inner join keeps only MACs that belong to a known asset; a MAC shared by several
            // assets yields one row per asset.
            return Table(@"SELECT m.IfIndex, m.AssetMacAddress, d.AssetID AS deviceassetid, d.AssetName AS deviceassetname, tsysAssetTypes.AssetTypeIcon16 AS deviceAssetTypeIcon16
            FROM tblSNMPAssetMac m INNER JOIN tblAssets d ON d.Mac = m.AssetMacAddress LEFT OUTER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = d.Assettype
            WHERE m.AssetID = @assetid ORDER BY m.IfIndex");
        }
    }

    public DataTable DsVmwareInfo
    {
        get { return Table("SELECT Version, Biosversion, Biosdate FROM tblVmwareInfo WHERE AssetID = @assetid"); }
    }

    public DataTable DsVmwareDisk
    {
        get { return Table("SELECT Name, Url, Totalspace, Freespace FROM tblVmwareDatastore WHERE AssetID = @assetid ORDER BY Name"); }
    }

    public DataTable DsVmwareNetwork
    {
        get { return Table("SELECT n.Name, n.IPAddress, n.Subnet, n.MACAddress AS mac" + SwitchColumns + " FROM tblVmwareNetwork n" + string.Format(SwitchPort, "n.MACAddress") + " WHERE n.AssetID = @assetid ORDER BY n.Name, sm.LastSeen DESC"); }
    }

    public DataTable DsVmwareGuest
    {
        get
        {
            // The outer join keeps guests with no matching asset row, leaving Domain, Description
            // and the icon null.
            return Table(@"SELECT g.Name, g.GuestAssetID, g.Isrunning, g.Memory, g.CpuCount, g.ToolsRunningStatus, g.ToolsVersionStatus, g.Show, a.Domain, a.Description, tsysAssetTypes.AssetTypeIcon16
            FROM tblVmwareGuest g LEFT OUTER JOIN tblAssets a ON a.AssetID = g.GuestAssetID LEFT OUTER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = a.Assettype
            WHERE g.HostAssetID = @assetid ORDER BY g.Name");
        }
    }

    public int CommentCount
    {
        get { return Count("SELECT COUNT(*) FROM tblAssetComments WHERE AssetID = @assetid"); }
    }

    public int DocCount
    {
        get { return Count("SELECT COUNT(*) FROM tblAssetDocs WHERE AssetID = @assetid"); }
    }

    public int DeploymentCount
    {
        get { return Count("SELECT COUNT(*) FROM tsysDeploymentLogs WHERE AssetID = @assetid"); }
    }

    public int tickets
    {
        get { return Count("SELECT COUNT(*) FROM htblticketasset WHERE assetid = @assetid"); }
    }

    /// <summary>The asset's tickets that are not closed (state 1).</summary>
    public int unclosedtickets
    {
        get { return Count("SELECT COUNT(*) FROM htblticketasset INNER JOIN htblticket ON htblticket.ticketid = htblticketasset.ticketid WHERE htblticketasset.assetid = @assetid AND htblticket.ticketstateid <> 1"); }
    }

    /// <summary>Helpdesk agents may open a ticket about the asset.</summary>
    public bool createticket
    {
        get { return User.Current().IsAgent(); }
    }

    /// <summary>The assets the licence counts (all but type 208).</summary>
    public int licensedAssets
    {
        // Counts all assets in the database, not only this one; no @assetid parameter is passed.
        get { return Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(AssetID) FROM tblAssets WHERE Assettype <> 208")); }
    }

    /// <summary>The asset's Intel AMT (vPro) version, when one was scanned.</summary>
    public string Vproversion
    {
        // Convert.ToString turns both a missing row (null) and a DBNull version into an empty
        // string, which is what Vproenabled tests.
        get { return Convert.ToString(DB.ExecuteScalar("SELECT Version FROM tblVpro WHERE AssetID = @assetid", DB.NewDBParameter("@assetid", Request["AssetID"]))); }
    }

    public bool Vproenabled
    {
        // Each read queries tblVpro again through Vproversion.
        get { return Vproversion != ""; }
    }

    /// <summary>The AMT web console of the asset's address.</summary>
    public string Vprourl
    {
        get { return HttpUtility.HtmlAttributeEncode("http://" + Value("IPAddress") + ":16992/"); }
    }
}
