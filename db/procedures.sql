-- Stored procedures (and the one view they share) that the code calls by name: DB.ExecuteObject,
-- the report page (report.aspx?det=NAME, parameters from the @ query values) and the dashboard
-- widgets. MariaDB 10.11, loaded after schema.sql; loading it again replaces every routine.
-- Parameters carry the code's names without @ (a parameter the caller does not pass arrives as
-- NULL). Inside a body an unqualified name is the parameter, so every column is qualified.
-- Active assets are those with tblAssetCustom.State = 1, as in the code's own SQL.
DELIMITER $$

-- the asset columns every asset report shows, for active assets
CREATE OR REPLACE VIEW web50activeassets AS
SELECT a.AssetID, a.AssetName, t.AssetTypename, t.AssetTypeIcon10 AS icon, a.Domain, a.Username, a.Userdomain,
  a.IPAddress, a.Description, a.Lastseen
FROM tblassets a JOIN tblassetcustom c ON c.AssetID = a.AssetID LEFT JOIN tsysassettypes t ON t.AssetType = a.Assettype
WHERE c.State = 1$$

-- main master: tabs, menu counts and the scanning-error counts

CREATE OR REPLACE PROCEDURE web50getusertabs(pageID INT)
SELECT w.TabID, w.TabName, w.Sortorder, CAST(IF(w.Helpdesk, 1, 0) AS CHAR) AS hd
FROM tsyswebtabs w WHERE w.PageID = pageID OR w.GlobalTabs = 1 ORDER BY w.Sortorder$$

CREATE OR REPLACE PROCEDURE web50domaincount()
SELECT r.Domain, COUNT(r.AssetID) AS Total FROM web50activeassets r WHERE r.Domain <> ''
GROUP BY r.Domain ORDER BY r.Domain$$

CREATE OR REPLACE PROCEDURE web50assetoverview()
SELECT a.Assettype, r.AssetTypename, r.icon, COUNT(r.AssetID) AS Total
FROM web50activeassets r JOIN tblassets a ON a.AssetID = r.AssetID
GROUP BY a.Assettype, r.AssetTypename, r.icon ORDER BY r.AssetTypename$$

-- Windows assets that never had a successful scan (no OS found)
CREATE OR REPLACE PROCEDURE web50neverscannedos()
SELECT r.* FROM web50activeassets r JOIN tblassets a ON a.AssetID = r.AssetID
WHERE a.Assettype = -1 AND IFNULL(a.OScode, '') = '' ORDER BY r.AssetName$$

-- scanning errors by tblErrors.ErrorType: 1 access denied, 2 firewalled, 3 name does not resolve, 4 offline
CREATE OR REPLACE PROCEDURE web50dnserrors()
SELECT r.* FROM web50activeassets r WHERE r.AssetID IN (SELECT e.AssetID FROM tblerrors e WHERE e.ErrorType = 3)
ORDER BY r.AssetName$$

CREATE OR REPLACE PROCEDURE web50accessdeniederrors()
SELECT r.* FROM web50activeassets r WHERE r.AssetID IN (SELECT e.AssetID FROM tblerrors e WHERE e.ErrorType = 1)
ORDER BY r.AssetName$$

CREATE OR REPLACE PROCEDURE web50offlineorfirewalled()
SELECT r.* FROM web50activeassets r WHERE r.AssetID IN (SELECT e.AssetID FROM tblerrors e WHERE e.ErrorType IN (2, 4))
ORDER BY r.AssetName$$

CREATE OR REPLACE PROCEDURE web50otherscanningerrors()
SELECT r.* FROM web50activeassets r
WHERE r.AssetID IN (SELECT e.AssetID FROM tblerrors e WHERE e.ErrorType NOT IN (1, 2, 3, 4)) ORDER BY r.AssetName$$

CREATE OR REPLACE PROCEDURE web50nolocation()
SELECT r.* FROM web50activeassets r JOIN tblassets a ON a.AssetID = r.AssetID
LEFT JOIN tsysiplocations l ON l.LocationID = a.LocationID WHERE l.LocationID IS NULL ORDER BY r.AssetName$$

-- asset pages

CREATE OR REPLACE PROCEDURE web50getEvents(comp INT, source VARCHAR(255))
SELECT n.Eventcode, n.Eventtype, n.Logfile, m.Message, s.Sourcename, n.TimeGenerated, n.Loguser AS `User`
FROM tblntlog n JOIN tblntlogsource s ON s.SourcenameID = n.SourcenameID LEFT JOIN tblntlogmessage m ON m.MessageID = n.MessageID
WHERE n.AssetID = comp AND s.Sourcename LIKE IFNULL(source, '%') ORDER BY n.TimeGenerated DESC$$

CREATE OR REPLACE PROCEDURE web50getsources(comp INT)
SELECT DISTINCT s.Sourcename FROM tblntlog n JOIN tblntlogsource s ON s.SourcenameID = n.SourcenameID
WHERE n.AssetID = comp ORDER BY s.Sourcename$$

CREATE OR REPLACE PROCEDURE web50getScantime(comp INT, CFGNAME VARCHAR(255))
SELECT l.Scantime, l.Lasttime, w.Waitdays FROM tsyslastscan l JOIN tsyswaittime w ON w.CFGCode = l.CFGCode
WHERE l.AssetID = comp AND w.cfgname = CFGNAME AND l.Lasttime IS NOT NULL$$

CREATE OR REPLACE PROCEDURE web50comphistory(comp INT)
SELECT CAST(DATE_FORMAT(h.LastChanged, '%Y-%m-%d %H:00:00') AS DATETIME) AS byhour, h.Item, h.LastChanged, h.Trackercode
FROM tblhistory h WHERE h.AssetID = comp AND h.LastChanged IS NOT NULL ORDER BY byhour DESC, h.LastChanged DESC$$

-- tblSoftwareUni.Approved: 0 unrated, 1 approved, 2 not approved
CREATE OR REPLACE PROCEDURE web50softwarescreen(assetid INT)
SELECT u.softwarename AS Software, s.softwareVersion AS Version, u.SoftwarePublisher AS Publisher,
  s.Installdate AS `install date`, s.Lastchanged, s.CurrentUser, s.MSI, u.Approved
FROM tblsoftware s JOIN tblsoftwareuni u ON u.SoftID = s.softID WHERE s.AssetID = assetid ORDER BY u.softwarename$$

CREATE OR REPLACE PROCEDURE web50softwaremac(assetid INT)
SELECT u.softwarename AS Software, s.softwareVersion AS Version, s.Installdate, u.Approved
FROM tblsoftware s JOIN tblsoftwareuni u ON u.SoftID = s.softID WHERE s.AssetID = assetid ORDER BY u.softwarename$$

CREATE OR REPLACE PROCEDURE web50hwfeatures(assetid INT)
SELECT f.FeatureName, f.FeatureCaption FROM tblfeatures f WHERE f.AssetID = assetid ORDER BY f.FeatureCaption$$

CREATE OR REPLACE PROCEDURE web50hwSerials(comp INT)
SELECT s.Product, s.ProductID, s.ProductKey, s.Lastchanged FROM tblserialnumber s WHERE s.AssetID = comp ORDER BY s.Product$$

CREATE OR REPLACE PROCEDURE web50hwantivirus(assetid INT)
SELECT v.DisplayName, v.onAccessScanningEnabled, v.Lastchanged FROM tblantivirus v WHERE v.AssetID = assetid$$

CREATE OR REPLACE PROCEDURE web50hwantivirussoftware(assetid INT)
SELECT u.softwarename AS SoftwareName, s.Lastchanged FROM tblsoftware s JOIN tblsoftwareuni u ON u.SoftID = s.softID
WHERE s.AssetID = assetid AND (u.softwarename LIKE '%antivirus%' OR u.softwarename LIKE '%anti-virus%')$$

-- one row per database, the server's columns repeated (no database: one row with a null name)
CREATE OR REPLACE PROCEDURE web50hwsqlserver(assetid INT)
SELECT q.SqlServerID, q.DisplayVersion, q.SkuName, q.ServiceName, q.Version, q.FileVersion, q.SpLevel, q.IsWow64,
  q.Language, q.InstallPath, q.DataPath, d.Name, d.DataFilesSizeKb, d.LogFilesSizeKb, d.LogFilesUsedSizeKb
FROM tblsqlservers q LEFT JOIN tblsqldatabases d ON d.SqlServerID = q.SqlServerID WHERE q.AssetID = assetid
ORDER BY q.SqlServerID, d.Name$$

-- overview pages

CREATE OR REPLACE PROCEDURE web50companytotal()
SELECT IFNULL(u.Company, '') AS company, COUNT(*) AS total FROM tbladusers u GROUP BY IFNULL(u.Company, '') ORDER BY company$$

CREATE OR REPLACE PROCEDURE web50getdepartments(company VARCHAR(255))
SELECT IFNULL(u.Department, '') AS department, COUNT(*) AS total FROM tbladusers u
WHERE IFNULL(u.Company, '') = IFNULL(company, '') GROUP BY IFNULL(u.Department, '') ORDER BY department$$

CREATE OR REPLACE PROCEDURE web50computervendortotal()
SELECT IFNULL(c.Manufacturer, '') AS Vendor, COUNT(*) AS Total FROM tblassetcustom c WHERE c.State = 1
GROUP BY IFNULL(c.Manufacturer, '') ORDER BY Vendor$$

CREATE OR REPLACE PROCEDURE web50manufactureroverview()
CALL web50computervendortotal()$$

CREATE OR REPLACE PROCEDURE web50Getmodels(manufacturer VARCHAR(255))
SELECT IFNULL(c.Model, '') AS themodel, COUNT(*) AS total FROM tblassetcustom c
WHERE c.State = 1 AND IFNULL(c.Manufacturer, '') = IFNULL(manufacturer, '') GROUP BY IFNULL(c.Model, '') ORDER BY themodel$$

CREATE OR REPLACE PROCEDURE web50publisheroverview()
SELECT IFNULL(u.SoftwarePublisher, '') AS Softwarepublisher, COUNT(*) AS Total
FROM tblsoftware s JOIN tblsoftwareuni u ON u.SoftID = s.softID GROUP BY IFNULL(u.SoftwarePublisher, '') ORDER BY Softwarepublisher$$

-- licence compliance (tblLicenses.Category: software, os or sql; tblLicenseProducts: the software,
-- OS or SQL Server names a licence covers)

CREATE OR REPLACE PROCEDURE web50softwarelicenses()
SELECT l.LicenseID, l.LicenseName AS license, IFNULL(l.NrOfLicenses, 0) AS Purchased, COUNT(DISTINCT s.AssetID) AS InUse,
  GREATEST(COUNT(DISTINCT s.AssetID) - IFNULL(l.NrOfLicenses, 0), 0) AS Missing, IFNULL(l.PricePerTerm, 0) AS PricePerTerm,
  l.LicenseOwner, l.LicenseContact
FROM tbllicenses l LEFT JOIN tbllicenseproducts p ON p.LicenseID = l.LicenseID
  LEFT JOIN tblsoftwareuni u ON u.softwarename = p.ProductName LEFT JOIN tblsoftware s ON s.softID = u.SoftID
WHERE l.Category = 'software' GROUP BY l.LicenseID ORDER BY l.LicenseName$$

CREATE OR REPLACE PROCEDURE web50OSlicenses()
SELECT l.LicenseID, l.LicenseName AS license, IFNULL(l.NrOfLicenses, 0) AS Purchased, COUNT(DISTINCT r.AssetID) AS InUse,
  GREATEST(COUNT(DISTINCT r.AssetID) - IFNULL(l.NrOfLicenses, 0), 0) AS Missing, IFNULL(l.PricePerTerm, 0) AS PricePerTerm,
  l.LicenseOwner, l.LicenseContact
FROM tbllicenses l LEFT JOIN tbllicenseproducts p ON p.LicenseID = l.LicenseID LEFT JOIN tsysos o ON o.OSname = p.ProductName
  LEFT JOIN tblassets a ON a.OScode = o.OScode LEFT JOIN web50activeassets r ON r.AssetID = a.AssetID
WHERE l.Category = 'os' GROUP BY l.LicenseID ORDER BY l.LicenseName$$

-- one row per licence and covered SQL Server name (Name '' when it covers none), by TypeID
CREATE OR REPLACE PROCEDURE web50SQLlicenses()
SELECT l.LicenseType AS TypeID, l.LicenseID, l.LicenseName AS license, IFNULL(n.Name, '') AS Name,
  IFNULL(n.nrofservers, 0) AS nrofservers, IFNULL(l.NrOfLicenses, 0) AS Purchased, IFNULL(t.InUse, 0) AS InUse,
  GREATEST(IFNULL(t.InUse, 0) - IFNULL(l.NrOfLicenses, 0), 0) AS Missing, IFNULL(l.NrOfServers, 0) AS ServersPurchased,
  IFNULL(t.ServersInUse, 0) AS ServersInUse, GREATEST(IFNULL(t.ServersInUse, 0) - IFNULL(l.NrOfServers, 0), 0) AS ServersMissing,
  IFNULL(l.PricePerTerm, 0) AS PricePerTerm, IFNULL(l.PricePerServer, 0) AS PricePerServer, l.LicenseOwner, l.LicenseContact
FROM tbllicenses l
  LEFT JOIN (SELECT p.LicenseID, p.ProductName AS Name, COUNT(q.SqlServerID) AS nrofservers FROM tbllicenseproducts p
    LEFT JOIN tblsqlservers q ON CONCAT_WS(' ', q.DisplayVersion, q.SkuName) = p.ProductName GROUP BY p.LicenseID, p.ProductName) n
    ON n.LicenseID = l.LicenseID
  LEFT JOIN (SELECT p.LicenseID, COUNT(q.SqlServerID) AS InUse, COUNT(DISTINCT q.AssetID) AS ServersInUse FROM tbllicenseproducts p
    JOIN tblsqlservers q ON CONCAT_WS(' ', q.DisplayVersion, q.SkuName) = p.ProductName GROUP BY p.LicenseID) t
    ON t.LicenseID = l.LicenseID
WHERE l.Category = 'sql' ORDER BY l.LicenseType, l.LicenseID, n.Name$$

CREATE OR REPLACE PROCEDURE web50SQLLicensesMissing()
SELECT CONCAT_WS(' ', q.DisplayVersion, q.SkuName) AS Name, q.AssetID, a.AssetName
FROM tblsqlservers q JOIN tblassets a ON a.AssetID = q.AssetID
WHERE CONCAT_WS(' ', q.DisplayVersion, q.SkuName) NOT IN (SELECT p.ProductName FROM tbllicenseproducts p
  JOIN tbllicenses l ON l.LicenseID = p.LicenseID WHERE l.Category = 'sql' AND p.ProductName IS NOT NULL)
ORDER BY Name, a.AssetName$$

-- reports: report.aspx?det=NAME&@param=value

CREATE OR REPLACE PROCEDURE web50FeaturesRep(feat VARCHAR(255))
SELECT r.*, f.FeatureName, f.FeatureCaption FROM web50activeassets r JOIN tblfeatures f ON f.AssetID = r.AssetID
WHERE f.FeatureName = feat ORDER BY r.AssetName$$

CREATE OR REPLACE PROCEDURE web50FeaturesRepCapt(feat VARCHAR(255))
SELECT r.*, f.FeatureName, f.FeatureCaption FROM web50activeassets r JOIN tblfeatures f ON f.AssetID = r.AssetID
WHERE f.FeatureCaption = feat ORDER BY r.AssetName$$

-- one routine for both links: Web50FindSoftwareByPublisher (@publisher) and the publisher overview (@Softwarepublisher)
CREATE OR REPLACE PROCEDURE web50findsoftwarebypublisher(publisher VARCHAR(255), Softwarepublisher VARCHAR(255))
SELECT u.softwarename AS Software, u.SoftwarePublisher AS Publisher, COUNT(s.AssetID) AS Total
FROM tblsoftwareuni u JOIN tblsoftware s ON s.softID = u.SoftID
WHERE IFNULL(u.SoftwarePublisher, '') = COALESCE(publisher, Softwarepublisher, '')
GROUP BY u.SoftID, u.softwarename, u.SoftwarePublisher ORDER BY u.softwarename$$

-- v NULL: every version
CREATE OR REPLACE PROCEDURE Web50FindsoftwareFullVersion(soft VARCHAR(255), v VARCHAR(255))
SELECT r.AssetID, r.AssetName, r.icon, r.Domain, r.Username, u.softwarename AS Software, s.softwareVersion AS Version,
  u.SoftwarePublisher AS Publisher, s.Installdate
FROM web50activeassets r JOIN tblsoftware s ON s.AssetID = r.AssetID JOIN tblsoftwareuni u ON u.SoftID = s.softID
WHERE u.softwarename = soft AND (v IS NULL OR IFNULL(s.softwareVersion, '') = v) ORDER BY r.AssetName$$

CREATE OR REPLACE PROCEDURE Web50FindsoftwareFull(soft VARCHAR(255))
CALL Web50FindsoftwareFullVersion(soft, NULL)$$

CREATE OR REPLACE PROCEDURE Web50FindsoftwareFullMac(soft VARCHAR(255))
CALL Web50FindsoftwareFullVersion(soft, NULL)$$

CREATE OR REPLACE PROCEDURE Web50FindsoftwareFullMacVersion(soft VARCHAR(255), v VARCHAR(255))
CALL Web50FindsoftwareFullVersion(soft, v)$$

CREATE OR REPLACE PROCEDURE Web50FindSQLServerFull(name VARCHAR(255))
SELECT r.AssetID, r.AssetName, r.icon, r.Domain, q.ServiceName, q.Version, q.SkuName
FROM web50activeassets r JOIN tblsqlservers q ON q.AssetID = r.AssetID
WHERE CONCAT_WS(' ', q.DisplayVersion, q.SkuName) = name ORDER BY r.AssetName$$

CREATE OR REPLACE PROCEDURE web50get1IPlocation(iplocation VARCHAR(255))
SELECT r.* FROM web50activeassets r JOIN tblassets a ON a.AssetID = r.AssetID JOIN tsysiplocations l ON l.LocationID = a.LocationID
WHERE l.IPLocation = iplocation ORDER BY r.AssetName$$

CREATE OR REPLACE PROCEDURE web50getassetgroups(assetgroupid INT)
SELECT r.* FROM web50activeassets r JOIN tblassetgrouplink g ON g.AssetID = r.AssetID
WHERE g.AssetGroupID = assetgroupid ORDER BY r.AssetName$$

CREATE OR REPLACE PROCEDURE Web50getdomain(domain VARCHAR(255))
SELECT r.* FROM web50activeassets r WHERE r.Domain = domain ORDER BY r.AssetName$$

-- Windows computers by OS name ('Not scanned': no OS) and service pack
CREATE OR REPLACE PROCEDURE Web50GetOSSP(OS VARCHAR(255), SP INT)
SELECT r.*, o.OSname, a.SP FROM web50activeassets r JOIN tblassets a ON a.AssetID = r.AssetID LEFT JOIN tsysos o ON o.OScode = a.OScode
WHERE a.Assettype = -1 AND IFNULL(o.OSname, 'Not scanned') = OS AND IFNULL(a.SP, 0) = IFNULL(SP, 0) ORDER BY r.AssetName$$

CREATE OR REPLACE PROCEDURE web50findbycompany(company VARCHAR(255))
SELECT u.* FROM tbladusers u WHERE IFNULL(u.Company, '') = IFNULL(company, '') ORDER BY u.Displayname$$

CREATE OR REPLACE PROCEDURE web50findbycompanyanddepartment(company VARCHAR(255), department VARCHAR(255))
SELECT u.* FROM tbladusers u WHERE IFNULL(u.Company, '') = IFNULL(company, '') AND IFNULL(u.Department, '') = IFNULL(department, '')
ORDER BY u.Displayname$$

CREATE OR REPLACE PROCEDURE web50findusersbyOU(OU VARCHAR(255))
SELECT u.* FROM tbladusers u WHERE u.OU = OU ORDER BY u.Displayname$$

CREATE OR REPLACE PROCEDURE web50findusersbydomain(domain VARCHAR(255))
SELECT u.* FROM tbladusers u WHERE u.Userdomain = domain ORDER BY u.Displayname$$

CREATE OR REPLACE PROCEDURE web50usersbyadgroup(id INT)
SELECT u.* FROM tbladusers u JOIN tbladmembership m ON m.Userdomain = u.Userdomain AND m.Username = u.Username
WHERE m.ADGroupID = id ORDER BY u.Displayname$$

-- domain NULL: any domain
CREATE OR REPLACE PROCEDURE web50FindbyDomainandOU(ou VARCHAR(255), domain VARCHAR(255))
SELECT r.* FROM web50activeassets r JOIN tbladcomputers d ON d.AssetID = r.AssetID
WHERE d.OU = ou AND (domain IS NULL OR r.Domain = domain) ORDER BY r.AssetName$$

CREATE OR REPLACE PROCEDURE web50findbyvendorandmodel(vendor VARCHAR(255), model VARCHAR(255))
SELECT r.*, c.Manufacturer, c.Model FROM web50activeassets r JOIN tblassetcustom c ON c.AssetID = r.AssetID
WHERE IFNULL(c.Manufacturer, '') = IFNULL(vendor, '') AND (model IS NULL OR IFNULL(c.Model, '') = model) ORDER BY r.AssetName$$

CREATE OR REPLACE PROCEDURE Web50findbyvendor(vendor VARCHAR(255))
CALL web50findbyvendorandmodel(vendor, NULL)$$

CREATE OR REPLACE PROCEDURE web50getbymanufacturer(manufacturer VARCHAR(255))
CALL web50findbyvendorandmodel(manufacturer, NULL)$$

CREATE OR REPLACE PROCEDURE web50findbymodel(model VARCHAR(255))
SELECT r.*, c.Manufacturer, c.Model FROM web50activeassets r JOIN tblassetcustom c ON c.AssetID = r.AssetID
WHERE IFNULL(c.Model, '') = IFNULL(model, '') ORDER BY r.AssetName$$

-- every asset of the state, not only active ones
CREATE OR REPLACE PROCEDURE Web50getdevicebystate(state INT)
SELECT a.AssetID, a.AssetName, t.AssetTypename, t.AssetTypeIcon10 AS icon, a.Domain, a.Username, a.Userdomain, a.IPAddress,
  a.Description, a.Lastseen
FROM tblassets a JOIN tblassetcustom c ON c.AssetID = a.AssetID LEFT JOIN tsysassettypes t ON t.AssetType = a.Assettype
WHERE c.State = state ORDER BY a.AssetName$$

CREATE OR REPLACE PROCEDURE Web50getdevicebytype(devicetype INT)
SELECT r.* FROM web50activeassets r JOIN tblassets a ON a.AssetID = r.AssetID WHERE a.Assettype = devicetype ORDER BY r.AssetName$$

CREATE OR REPLACE PROCEDURE web50serverassets(scanserver VARCHAR(255))
SELECT r.* FROM web50activeassets r JOIN tblassets a ON a.AssetID = r.AssetID WHERE a.Scanserver = scanserver ORDER BY r.AssetName$$

CREATE OR REPLACE PROCEDURE web50deploymentLogs(Servername VARCHAR(255))
SELECT l.Logdate, l.AssetID, a.AssetName, l.PackageName, l.Result, l.Message
FROM tsysdeploymentlogs l LEFT JOIN tblassets a ON a.AssetID = l.AssetID WHERE l.Servername = Servername ORDER BY l.Logdate DESC$$

CREATE OR REPLACE PROCEDURE dynamicGroup(assetgroupid INT)
SELECT r.* FROM web50activeassets r JOIN tblassetgrouplink g ON g.AssetID = r.AssetID JOIN tblassetgroups ag ON ag.AssetGroupID = g.AssetGroupID
WHERE g.AssetGroupID = assetgroupid AND ag.Dynamic = 1 ORDER BY r.AssetName$$

-- dashboard widgets: charts (label, Total) and reports

CREATE OR REPLACE PROCEDURE web50repchartAssettype()
SELECT r.AssetTypename, COUNT(*) AS Total FROM web50activeassets r GROUP BY r.AssetTypename ORDER BY Total DESC$$

CREATE OR REPLACE PROCEDURE web50repChartAssetSum()
SELECT s.Statename, COUNT(c.AssetID) AS Total FROM tblstate s LEFT JOIN tblassetcustom c ON c.State = s.State
GROUP BY s.State, s.Statename ORDER BY s.State$$

CREATE OR REPLACE PROCEDURE web50repbiosage()
SELECT TIMESTAMPDIFF(YEAR, b.ReleaseDate, NOW()) AS Years, COUNT(*) AS Total
FROM tblbios b JOIN web50activeassets r ON r.AssetID = b.AssetID WHERE b.ReleaseDate IS NOT NULL GROUP BY Years ORDER BY Years$$

CREATE OR REPLACE PROCEDURE web50repchartcompmanufacturer()
CALL web50computervendortotal()$$

CREATE OR REPLACE PROCEDURE web50repchartwinlang()
SELECT IFNULL(o.OSLanguage, '') AS OSLanguage, COUNT(*) AS Total FROM tbloperatingsystem o JOIN web50activeassets r ON r.AssetID = o.AssetID
GROUP BY IFNULL(o.OSLanguage, '') ORDER BY Total DESC$$

CREATE OR REPLACE PROCEDURE web50repchartwinOS()
SELECT IFNULL(o.OSname, 'Not scanned') AS OSname, COUNT(*) AS Total
FROM web50activeassets r JOIN tblassets a ON a.AssetID = r.AssetID LEFT JOIN tsysos o ON o.OScode = a.OScode
WHERE a.Assettype = -1 GROUP BY IFNULL(o.OSname, 'Not scanned') ORDER BY Total DESC$$

CREATE OR REPLACE PROCEDURE web50repchartHDTicketTypesSummary()
SELECT y.typename AS TicketType, COUNT(t.ticketid) AS Total FROM htbltickettypes y LEFT JOIN htblticket t ON t.tickettypeid = y.tickettypeid
GROUP BY y.tickettypeid, y.typename ORDER BY y.typename$$

CREATE OR REPLACE PROCEDURE web50repallscanningerrors()
SELECT r.AssetID, r.AssetName, r.icon, r.Domain, r.IPAddress, e.ErrorType, e.ErrorText, e.Lastchanged
FROM web50activeassets r JOIN tblerrors e ON e.AssetID = r.AssetID ORDER BY r.AssetName$$

CREATE OR REPLACE PROCEDURE web40repallservers()
SELECT r.*, o.OSname FROM web50activeassets r JOIN tblassets a ON a.AssetID = r.AssetID JOIN tsysos o ON o.OScode = a.OScode
WHERE o.OSname LIKE '%server%' ORDER BY r.AssetName$$

CREATE OR REPLACE PROCEDURE web40repsoftchangeslast24h()
SELECT r.AssetID, r.AssetName, r.icon, u.softwarename AS Software, h.softwareVersion AS Version,
  IF(h.Action = 1, 'Added', 'Removed') AS Action, h.Lastchanged
FROM tblsoftwarehist h JOIN tblsoftwareuni u ON u.SoftID = h.softid JOIN web50activeassets r ON r.AssetID = h.AssetID
WHERE h.Lastchanged > NOW() - INTERVAL 1 DAY ORDER BY h.Lastchanged DESC$$

-- hardware pages: hardware.aspx ("Web50hw" + subdet), hardwarelinux.aspx ("Web50hwlinux" + subdet) and
-- hardwaremac.aspx ("Web50hwmac" + subdet); the page shows every column that comes back

CREATE OR REPLACE PROCEDURE Web50hwautorun(AssetID INT)
SELECT u.Caption, u.Command, t.Location, t.Lastchanged FROM tblautorun t JOIN tblautorununi u ON u.AutorunUNI = t.AutorunUNI
WHERE t.AssetID = AssetID ORDER BY u.Caption$$

CREATE OR REPLACE PROCEDURE Web50hwgroups(AssetID INT)
SELECT u.Name, t.Lastchanged FROM tblgroups t JOIN tblgroupuni u ON u.GroupID = t.GroupID WHERE t.AssetID = AssetID ORDER BY u.Name$$

CREATE OR REPLACE PROCEDURE Web50hwlogoninfo(AssetID INT)
SELECT t.Domain, t.Username FROM tblcplogoninfo t WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwquickfix(AssetID INT)
SELECT u.HotFixID, u.Description, t.InstalledOn, t.InstalledBy, t.Lastchanged
FROM tblquickfixengineering t JOIN tblquickfixengineeringuni u ON u.QFEID = t.QFEID WHERE t.AssetID = AssetID ORDER BY u.HotFixID$$

CREATE OR REPLACE PROCEDURE Web50hwshares(AssetID INT)
SELECT u.Caption, u.Name, u.Path, u.Type, t.Lastchanged FROM tblshares t JOIN tblsharesuni u ON u.ShareUniqueID = t.ShareUniqueID
WHERE t.AssetID = AssetID ORDER BY u.Name$$

-- Caption, Name and Path tie a permission to its share row; the flags show as yes/no
CREATE OR REPLACE PROCEDURE Web50hwSharePermissions(AssetID INT)
SELECT u.Caption, u.Name, u.Path, t.Trustee, t.CanRead AS `Read`, t.CanWrite AS `Write`, t.FullAccess AS `Full access`,
  t.Denied AS `Deny`, t.Lastchanged
FROM tblsharepermissions t JOIN tblsharesuni u ON u.ShareUniqueID = t.ShareUniqueID WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwBaseboard(AssetID INT)
SELECT t.Manufacturer, t.Product, t.SerialNumber, t.Version, t.Lastchanged
FROM tblbaseboard t WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwBattery(AssetID INT)
SELECT t.Name, t.DeviceID, t.Chemistry, t.DesignVoltage, t.Status, t.Lastchanged
FROM tblbattery t WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwBios(AssetID INT)
SELECT t.Manufacturer, t.SMBIOSBIOSVersion, t.Version, t.SerialNumber, DATE_FORMAT(t.ReleaseDate, '%Y-%m-%d') AS ReleaseDate, t.Lastchanged
FROM tblbios t WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwBoot(AssetID INT)
SELECT t.Name, t.BootDirectory, t.ConfigurationPath, t.ScratchDirectory, t.TempDirectory, t.Lastchanged
FROM tblbootconfiguration t WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwBus(AssetID INT)
SELECT t.DeviceID, t.BusNum, t.BusType, t.Lastchanged
FROM tblbus t WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwCdrom(AssetID INT)
SELECT t.Caption, t.Drive, t.Manufacturer, t.MediaType, t.Lastchanged
FROM tblcdromdrive t WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwChassis(AssetID INT)
SELECT t.ChassisTypes, t.Manufacturer, t.SerialNumber, t.SMBIOSAssetTag, t.Lastchanged
FROM tblsystemenclosure t WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwCom(AssetID INT)
SELECT t.Name, t.AppID, t.Lastchanged
FROM tblcomapplication t WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwDesktop(AssetID INT)
SELECT t.Name, t.Wallpaper, t.ScreenSaverActive, t.ScreenSaverExecutable, t.ScreenSaverTimeout, t.Lastchanged
FROM tbldesktop t WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwDesktopmonitor(AssetID INT)
SELECT t.MonitorManufacturer, t.MonitorModel, t.SerialNumber, t.Lastchanged
FROM tblmonitor t WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwDiskpartition(AssetID INT)
SELECT t.Name, t.Type, t.Size, t.Bootable, t.PrimaryPartition, t.Lastchanged
FROM tbldiskpartition t WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwDisplay(AssetID INT)
SELECT t.DeviceName, t.BitsPerPel, t.PelsWidth, t.PelsHeight, t.DisplayFrequency, t.Lastchanged
FROM tbldisplayconfiguration t WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwDisplaycontroller(AssetID INT)
SELECT t.Name, t.HorizontalResolution, t.VerticalResolution, t.BitsPerPixel, t.RefreshRate, t.Lastchanged
FROM tbldisplaycontrollerconfiguration t WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwDrives(AssetID INT)
SELECT t.Caption, t.DriveType, t.FileSystem, t.Size, t.FreeSpace, t.VolumeName, t.Lastchanged
FROM tbldiskdrives t WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwFile(AssetID INT)
SELECT t.FilePathfull, t.FileVersion, t.CompanyName, t.Filesize, t.Found, t.Lastchanged
FROM tblfileversions t WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwFloppy(AssetID INT)
SELECT t.Name, t.Manufacturer, t.Model, t.InterfaceType, t.Size, t.Lastchanged
FROM tblfloppy t WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwIDE(AssetID INT)
SELECT t.Caption, t.Manufacturer, t.Lastchanged
FROM tblidecontroller t WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwInfrared(AssetID INT)
SELECT t.Caption, t.Manufacturer, t.ProtocolSupported, t.Lastchanged
FROM tblinfrared t WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwKeyboard(AssetID INT)
SELECT t.Description, t.Layout, t.NumberOfFunctionKeys, t.Lastchanged
FROM tblkeyboard t WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwMemory(AssetID INT)
SELECT t.DeviceLocator, t.Capacity, t.Speed, t.MemoryType, t.FormFactor, t.Lastchanged
FROM tblphysicalmemory t WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwMemoryArray(AssetID INT)
SELECT t.Location, t.MaxCapacity, t.MemoryDevices, t.Lastchanged
FROM tblphysicalmemoryarray t WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwModem(AssetID INT)
SELECT t.Name, t.Model, t.AttachedTo, t.DeviceType, t.Lastchanged
FROM tblpotsmodem t WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwNetwork(AssetID INT)
SELECT t.Description, t.MACAddress, t.IPAddress, t.IPSubnet, t.DefaultIPGateway, t.DHCPEnabled, t.DNSServerSearchOrder, t.Lastchanged
FROM tblnetwork t WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwOS(AssetID INT)
SELECT t.Caption, t.Version, t.BuildNumber, t.CSDVersion, t.OSLanguage, t.SerialNumber, t.WindowsDirectory, t.Lastchanged
FROM tbloperatingsystem t WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwOnboard(AssetID INT)
SELECT t.Description, t.DeviceType, t.Enabled, t.Lastchanged
FROM tblonboarddevice t WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwParallelport(AssetID INT)
SELECT t.Caption, t.Availability, t.ProtocolSupported, t.Lastchanged
FROM tblparallelport t WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwPcmcia(AssetID INT)
SELECT t.Caption, t.Manufacturer, t.ProtocolSupported, t.Lastchanged
FROM tblpcmciacontroller t WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwPerformanceinfo(AssetID INT)
SELECT t.WinSPRLevel, t.CPUScore, t.MemoryScore, t.GraphicsScore, t.D3DScore, t.DiskScore, t.Lastchanged
FROM tblwinsat t WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwPointing(AssetID INT)
SELECT t.Caption, t.Manufacturer, t.NumberOfButtons, t.PointingType, t.Lastchanged
FROM tblpointingdevice t WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwPortableBattery(AssetID INT)
SELECT t.Name, t.Manufacturer, t.Chemistry, t.DesignCapacity, t.DesignVoltage, t.Lastchanged
FROM tblportablebattery t WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwPortconnector(AssetID INT)
SELECT t.ExternalReferenceDesignator, t.InternalReferenceDesignator, t.ConnectorType, t.PortType, t.Lastchanged
FROM tblportconnector t WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwPrinters(AssetID INT)
SELECT t.Caption, t.DriverName, t.PortName, t.Location, t.Comment, t.Lastchanged
FROM tblprinters t WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwProcessor(AssetID INT)
SELECT t.Name, t.Manufacturer, t.MaxClockSpeed, t.NumberOfCores, t.NumberOfLogicalProcessors, t.SocketDesignation, t.Lastchanged
FROM tblprocessor t WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwRecovery(AssetID INT)
SELECT t.AutoReboot, t.DebugFilePath, t.MiniDumpDirectory, t.WriteToSystemLog, t.Lastchanged
FROM tblosrecoveryconfiguration t WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwRegistry(AssetID INT)
SELECT t.Regkey, t.Valuename, t.Value, t.Lastchanged
FROM tblregistry t WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwScsi(AssetID INT)
SELECT t.Caption, t.Manufacturer, t.DriverName, t.Lastchanged
FROM tblscsicontroller t WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwSerialport(AssetID INT)
SELECT t.Caption, t.Name, t.MaxBaudRate, t.ProviderType, t.Lastchanged
FROM tblserialport t WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwSound(AssetID INT)
SELECT t.Caption, t.Manufacturer, t.Lastchanged
FROM tblsounddevice t WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwSystem(AssetID INT)
SELECT t.Domain, t.Manufacturer, t.Model, t.SystemType, t.NumberOfProcessors, t.TotalPhysicalMemory, t.PrimaryOwnerName, t.Lastchanged
FROM tblcomputersystem t WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwSystemProduct(AssetID INT)
SELECT t.Vendor, t.Name, t.IdentifyingNumber, t.Version, t.UUID, t.Lastchanged
FROM tblcomputersystemproduct t WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwTape(AssetID INT)
SELECT t.Caption, t.Manufacturer, t.Description, t.Lastchanged
FROM tbltapedrive t WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwUSBDevices(AssetID INT)
SELECT t.Name, t.Manufacturer, t.DeviceKey, t.Lastchanged
FROM tblusbdevices t WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwUsb(AssetID INT)
SELECT t.Caption, t.Manufacturer, t.ProtocolSupported, t.Lastchanged
FROM tblusbcontroller t WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwVideo(AssetID INT)
SELECT t.Caption, t.VideoProcessor, t.AdapterRAM, t.DriverVersion, t.CurrentHorizontalResolution, t.CurrentVerticalResolution, t.Lastchanged
FROM tblvideocontroller t WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwactivex(AssetID INT)
SELECT t.Control, t.Codebase, t.Lastchanged
FROM tblieactivex t WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwbars(AssetID INT)
SELECT t.Control, t.Item, t.Lastchanged
FROM tbliebars t WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwbho(AssetID INT)
SELECT t.Control, t.Lastchanged
FROM tbliebho t WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwcodecs(AssetID INT)
SELECT t.Name, t.Description, t.Manufacturer, t.Lastchanged
FROM tblcodecs t WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwcomponentcategory(AssetID INT)
SELECT t.Caption, t.CategoryID, t.Lastchanged
FROM tblcomponentcategory t WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwdcom(AssetID INT)
SELECT t.Name, t.AppID, t.Lastchanged
FROM tbldcomapplication t WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwencryptablevolumes(AssetID INT)
SELECT t.DriveLetter, t.PersistentVolumeID, t.ProtectionStatus, t.EncryptionMethod, t.Lastchanged
FROM tblencryptablevolume t WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwenvironment(AssetID INT)
SELECT t.Name, t.VariableValue, t.UserName, t.SystemVariable, t.Lastchanged
FROM tblenvironment t WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwieextensions(AssetID INT)
SELECT t.Control, t.Buttontext, t.Lastchanged
FROM tblieextensions t WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwmappeddrives(AssetID INT)
SELECT t.Driveletter, t.UserRemotePath, t.UserDomain, t.UserName, t.Lastchanged
FROM tblmappeddrives t WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwnetworkclient(AssetID INT)
SELECT t.Name, t.Description, t.Manufacturer, t.Lastchanged
FROM tblnetworkclient t WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwpagefile(AssetID INT)
SELECT t.Name, t.InitialSize, t.MaximumSize, t.Lastchanged
FROM tblpagefile t WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwprocesses(AssetID INT)
SELECT t.Caption, t.ExecutablePath, t.Priority, t.Lastchanged
FROM tblprocesses t WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwservices(AssetID INT)
SELECT t.Caption, t.Name, t.StartMode, t.State, t.StartName, t.PathName, t.Lastchanged
FROM tblservices t WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwtpm(AssetID INT)
SELECT t.ManufacturerId, t.ManufacturerVersion, t.SpecVersion, t.IsActivated, t.IsEnabled, t.IsOwned, t.Lastchanged
FROM tbltpm t WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwuseringroups(AssetID INT)
SELECT t.Groupname, t.Domainname, t.Username, t.Lastchanged
FROM tblusersingroup t WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwusers(AssetID INT)
SELECT t.Name, t.Fullname, t.Description, t.Disabled, t.Lockout, t.Lastchanged
FROM tblusers t WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwlinuxBaseboard(AssetID INT)
SELECT t.Manufacturer, t.ProductName, t.SerialNumber, t.Version, t.Lastchanged
FROM tbllinuxbaseboard t WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwlinuxBios(AssetID INT)
SELECT t.Vendor, t.Version, t.ReleaseDate, t.RomSize, t.Lastchanged
FROM tbllinuxbios t WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwlinuxCdrom(AssetID INT)
SELECT t.Name, t.Vendor, t.Model, t.Lastchanged
FROM tbllinuxcdrom t WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwlinuxDiskpartition(AssetID INT)
SELECT t.Device, t.Type, t.Size, t.MountPoint, t.Lastchanged
FROM tbllinuxdiskpartition t WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwlinuxEnclosure(AssetID INT)
SELECT t.Manufacturer, t.Type, t.SerialNumber, t.AssetTag, t.Lastchanged
FROM tbllinuxenclosure t WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwlinuxMemorycontroller(AssetID INT)
SELECT t.ErrorDetectingMethod, t.SupportedSpeeds, t.MaximumModuleSize, t.MaximumTotalSize, t.Lastchanged
FROM tbllinuxmemorycontroller t WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwlinuxMemorydevices(AssetID INT)
SELECT t.Locator, t.Size, t.Type, t.Speed, t.Manufacturer, t.Lastchanged
FROM tbllinuxmemorydevices t WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwlinuxMemorymodules(AssetID INT)
SELECT t.SocketDesignation, t.InstalledSize, t.Type, t.CurrentSpeed, t.Lastchanged
FROM tbllinuxmemorymodules t WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwlinuxNetwork(AssetID INT)
SELECT t.InterfaceName, t.IPAddress, t.MACAddress, t.Netmask, t.Lastchanged
FROM tbllinuxnetwork t WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwlinuxProcessor(AssetID INT)
SELECT t.Name, t.Manufacturer, t.Family, t.CurrentSpeed, t.Cores, t.Lastchanged
FROM tbllinuxprocessor t WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwlinuxSound(AssetID INT)
SELECT t.Device, t.Manufacturer, t.Lastchanged
FROM tbllinuxsound t WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwlinuxSystem(AssetID INT)
SELECT t.Hostname, t.OSRelease, t.KernelName, t.KernelRelease, t.KernelVersion, t.Lastchanged
FROM tbllinuxsystem t WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwlinuxVideo(AssetID INT)
SELECT t.Device, t.Manufacturer, t.Lastchanged
FROM tbllinuxvideo t WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwlinuxVolumes(AssetID INT)
SELECT t.Filesystem, t.MountPoint, t.Size, t.Used, t.Available, t.Lastchanged
FROM tbllinuxvolumes t WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwlinuxpcicards(AssetID INT)
SELECT t.Slot, t.ClassName, t.Vendor, t.Device, t.Lastchanged
FROM tbllinuxpcicards t WHERE t.AssetID = AssetID$$

CREATE OR REPLACE PROCEDURE Web50hwmacCdrom(assetid INT)
SELECT t.Name, t.Model, t.Firmware, t.Lastchanged
FROM tblmaccdrom t WHERE t.AssetID = assetid$$

CREATE OR REPLACE PROCEDURE Web50hwmacDiskpartition(assetid INT)
SELECT t.Name, t.FileSystem, t.Size, t.MountPoint, t.Lastchanged
FROM tblmacdiskpartition t WHERE t.AssetID = assetid$$

CREATE OR REPLACE PROCEDURE Web50hwmacDisplay(assetid INT)
SELECT t.Name, t.Resolution, t.DisplayType, t.VRAM, t.Lastchanged
FROM tblmacdisplay t WHERE t.AssetID = assetid$$

CREATE OR REPLACE PROCEDURE Web50hwmacFirewire(assetid INT)
SELECT t.Name, t.Manufacturer, t.Speed, t.Lastchanged
FROM tblmacfirewire t WHERE t.AssetID = assetid$$

CREATE OR REPLACE PROCEDURE Web50hwmacMacOS(assetid INT)
SELECT t.SystemVersion, t.KernelVersion, t.BootVolume, t.ComputerName, t.Lastchanged
FROM tblmacos t WHERE t.AssetID = assetid$$

CREATE OR REPLACE PROCEDURE Web50hwmacMemorydevices(assetid INT)
SELECT t.Locator, t.Size, t.Type, t.Speed, t.Lastchanged
FROM tblmacmemorydevices t WHERE t.AssetID = assetid$$

CREATE OR REPLACE PROCEDURE Web50hwmacModem(assetid INT)
SELECT t.Name, t.Model, t.Modulation, t.Lastchanged
FROM tblmacmodem t WHERE t.AssetID = assetid$$

CREATE OR REPLACE PROCEDURE Web50hwmacNetwork(assetid INT)
SELECT t.Name, t.IPAddress, t.MACAddress, t.SubnetMask, t.Lastchanged
FROM tblmacnetwork t WHERE t.AssetID = assetid$$

CREATE OR REPLACE PROCEDURE Web50hwmacNetworkVolumes(assetid INT)
SELECT t.Name, t.MountPoint, t.FileSystem, t.Automounted, t.Lastchanged
FROM tblmacnetworkvolumes t WHERE t.AssetID = assetid$$

CREATE OR REPLACE PROCEDURE Web50hwmacSystem(assetid INT)
SELECT t.ModelName, t.ModelIdentifier, t.ProcessorName, t.ProcessorSpeed, t.Memory, t.SerialNumber, t.BootROMVersion, t.Lastchanged
FROM tblmacsystem t WHERE t.AssetID = assetid$$

-- database options: table sizes (the page shows every column of every row)
CREATE OR REPLACE PROCEDURE psystablesizes()
SELECT TABLE_NAME AS name, TABLE_ROWS AS `rows`, DATA_LENGTH + INDEX_LENGTH AS reserved, DATA_LENGTH AS data,
  INDEX_LENGTH AS index_size, DATA_FREE AS unused
FROM information_schema.TABLES WHERE TABLE_SCHEMA = DATABASE() AND TABLE_TYPE = 'BASE TABLE'
ORDER BY DATA_LENGTH + INDEX_LENGTH DESC$$

DELIMITER ;
