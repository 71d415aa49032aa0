-- Database schema of the console (MariaDB 10.11, lower_case_table_names=1, utf8mb4_general_ci).
-- Every table and column the program's SQL names, in plain form; seed rows at the end.
-- The stored procedures (web40*, web50*) are in procedures.sql, which is loaded after this file.
SET NAMES utf8mb4 COLLATE utf8mb4_general_ci;
ALTER DATABASE CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci;

-- assets

CREATE TABLE IF NOT EXISTS tblassetcomments (
  CommentID INT AUTO_INCREMENT PRIMARY KEY, AddedBy VARCHAR(255), AddedDate DATETIME(3), AssetID INT, Comment TEXT
);
CREATE TABLE IF NOT EXISTS tblassetcustom (
  AssetID INT, State INT, Manufacturer VARCHAR(255), Model VARCHAR(255), Serialnumber VARCHAR(255),
  Contact VARCHAR(255), Location VARCHAR(255), Building VARCHAR(255), Department VARCHAR(255),
  Branchoffice VARCHAR(255), BarCode VARCHAR(255), OrderNumber VARCHAR(255), PurchaseDate DATETIME(3),
  Warrantydate DATETIME(3), Comments TEXT, dmidecodeerror TINYINT(1) NOT NULL DEFAULT 0, Custom1 VARCHAR(255),
  Custom2 VARCHAR(255), Custom3 VARCHAR(255), Custom4 VARCHAR(255), Custom5 VARCHAR(255), Custom6 VARCHAR(255),
  Custom7 VARCHAR(255), Custom8 VARCHAR(255), Custom9 VARCHAR(255), Custom10 VARCHAR(255), Custom11 VARCHAR(255),
  Custom12 VARCHAR(255), Custom13 VARCHAR(255), Custom14 VARCHAR(255), Custom15 VARCHAR(255), Custom16 VARCHAR(255),
  Custom17 VARCHAR(255), Custom18 VARCHAR(255), Custom19 VARCHAR(255), Custom20 VARCHAR(255), ContactLock TINYINT(1),
  LastFullbackup DATETIME(3), LastFullimage DATETIME(3), LastPatched DATETIME(3), LocationLock TINYINT(1),
  LockSystemSKU VARCHAR(255), ManufacturerLock TINYINT(1), ModelLock TINYINT(1), PurchaseDateLock TINYINT(1),
  SerialnumberLock TINYINT(1), SystemSKU VARCHAR(255), WarrantyDateLock TINYINT(1)
);
CREATE TABLE IF NOT EXISTS tblassetdocs (
  DocID INT AUTO_INCREMENT PRIMARY KEY, AddedBy VARCHAR(255), AddedDate DATETIME(3), AssetID INT, Filename VARCHAR(255),
  Name VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tblassetgrouplink (AssetGroupID INT, AssetID INT);
CREATE TABLE IF NOT EXISTS tblassetgroups (
  AssetGroupID INT AUTO_INCREMENT PRIMARY KEY, AssetGroup VARCHAR(255), Builtin TINYINT(1), Dynamic TINYINT(1)
);
CREATE TABLE IF NOT EXISTS tblassetrelations (
  RelationID INT AUTO_INCREMENT PRIMARY KEY, AssetID INT, ChildAssetID INT, Comments TEXT, KeyField VARCHAR(255),
  ParentAssetID INT, posX INT, posY INT, rootasset TINYINT(1), StartDate DATETIME(3), Type INT
);
CREATE TABLE IF NOT EXISTS tblassets (
  AssetID INT AUTO_INCREMENT PRIMARY KEY, AssetName VARCHAR(255), AssetNameLock TINYINT(1), Assettype INT,
  AssettypeLock TINYINT(1), AssetUnique VARCHAR(255), Description VARCHAR(255), DescriptionLock TINYINT(1),
  DisplayName VARCHAR(255), DNSName VARCHAR(255), Domain VARCHAR(255), Firstseen DATETIME(3), FQDN VARCHAR(255),
  Ftpheader VARCHAR(255), Httpserver VARCHAR(255), Httpsserver VARCHAR(255), Httptitle VARCHAR(255), Icon VARCHAR(255),
  IPAddress VARCHAR(255), IPaddressString VARCHAR(255), Lastseen DATETIME(3), Lasttried DATETIME(3), LocationID INT,
  Mac VARCHAR(255), ManualMAC VARCHAR(255), Memory INT, Name VARCHAR(255), NrProcessors INT, OScode VARCHAR(255),
  PreventCleanup TINYINT(1), Printedpages INT, Printerstatus VARCHAR(255), Processor VARCHAR(255),
  Scanserver VARCHAR(255), Smtpheader VARCHAR(255), Snmpoid VARCHAR(255), SP INT, Sshserver VARCHAR(255), State INT,
  Uptime BIGINT, Userdomain VARCHAR(255), Username VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tblassetuserrelations (
  RelationID INT AUTO_INCREMENT PRIMARY KEY, AssetID INT, Comments TEXT, StartDate DATETIME(3), Type INT,
  Userdomain VARCHAR(255), Username VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tblautorunhist (
  Action INT, AssetID INT, AutorunUNI INT, Lastchanged DATETIME(3), Trackercode VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tblautorununi (AutorunUNI INT, Caption VARCHAR(255), Command VARCHAR(255));
CREATE TABLE IF NOT EXISTS tblclients (AssetType INT, clientname VARCHAR(255));
CREATE TABLE IF NOT EXISTS tblcomputers (AssetID INT, Assetname VARCHAR(255), Compimage VARCHAR(255), FQDN VARCHAR(255));
CREATE TABLE IF NOT EXISTS tblcomputersystem (
  AssetID INT, Domain VARCHAR(255), Lastchanged DATETIME(3), Manufacturer VARCHAR(255), Model VARCHAR(255),
  NumberOfProcessors INT, PrimaryOwnerName VARCHAR(255), SystemType VARCHAR(255), TotalPhysicalMemory BIGINT
);
CREATE TABLE IF NOT EXISTS tblcplogoninfo (AssetID INT, Domain VARCHAR(255), Logontime DATETIME(3), Username VARCHAR(255));
CREATE TABLE IF NOT EXISTS tblgroupshist (Action INT, GroupID INT, Lastchanged DATETIME(3), Trackercode VARCHAR(255));
CREATE TABLE IF NOT EXISTS tblgroupuni (GroupID INT, Name VARCHAR(255));
CREATE TABLE IF NOT EXISTS tblhistory (
  AssetID INT, Item VARCHAR(255), LastChanged DATETIME(3), Selected TINYINT(1), Trackercode VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tblidecontrollerhist (
  Action INT, AssetID INT, Caption VARCHAR(255), Lastchanged DATETIME(3), trackercode VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tblieactivexhist (
  Action INT, AssetID INT, Codebase VARCHAR(255), Lastchanged DATETIME(3), trackercode VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tbliebarshist (
  Action INT, AssetID INT, Control VARCHAR(255), Item VARCHAR(255), Lastchanged DATETIME(3), trackercode VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tbliebhohist (
  Action INT, AssetID INT, Control VARCHAR(255), Lastchanged DATETIME(3), trackercode VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tblieextensionshist (
  Action INT, AssetID INT, Buttontext VARCHAR(255), Control VARCHAR(255), Lastchanged DATETIME(3),
  trackercode VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tbllicenses_online (Nr_assets INT);
CREATE TABLE IF NOT EXISTS tbllinuxsystem (
  AssetID INT, Hostname VARCHAR(255), KernelName VARCHAR(255), KernelRelease VARCHAR(255), KernelVersion VARCHAR(255),
  Lastchanged DATETIME(3), OSRelease VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tblmacosinfo (AssetID INT, SystemVersion VARCHAR(255));
CREATE TABLE IF NOT EXISTS tblmonitorhist (
  Action INT, AssetID INT, Lastchanged DATETIME(3), MonitorManufacturer VARCHAR(255), MonitorModel VARCHAR(255),
  trackercode VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tblntlog (
  AssetID INT, Eventcode INT, EventlogID INT, Eventtype INT, Logfile VARCHAR(255), Loguser VARCHAR(255), MessageID INT,
  SourcenameID INT, TimeGenerated DATETIME(3)
);
CREATE TABLE IF NOT EXISTS tblntlogmessage (Message TEXT, MessageID INT);
CREATE TABLE IF NOT EXISTS tblntlogsource (Sourcename VARCHAR(255), SourcenameID INT);
CREATE TABLE IF NOT EXISTS tblphysicalmemoryarrayhist (
  Action INT, AssetID INT, Lastchanged DATETIME(3), MaxCapacity DECIMAL(20,0), MemoryDevices INT,
  trackercode VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tblphysicalmemoryhist (
  Action INT, AssetID INT, Capacity DOUBLE, DeviceLocator VARCHAR(255), Lastchanged DATETIME(3), trackercode VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tblproperties (scanname VARCHAR(255), Value TEXT);
CREATE TABLE IF NOT EXISTS tblquickfixengineeringhist (Action INT, AssetID INT, QFEID INT, Trackercode VARCHAR(255));
CREATE TABLE IF NOT EXISTS tblquickfixengineeringuni (Description VARCHAR(255), HotFixID VARCHAR(255), QFEID INT);
CREATE TABLE IF NOT EXISTS tblscanqueue (
  cpuInprocess INT NOT NULL DEFAULT 0, inqueue INT NOT NULL DEFAULT 0, IPInprocess INT NOT NULL DEFAULT 0,
  servername VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tblshareshist (
  Action INT, AssetID INT, Lastchanged DATETIME(3), ShareUniqueID INT, Trackercode VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tblsharesuni (Caption VARCHAR(255), Name VARCHAR(255), Path VARCHAR(255), ShareUniqueID INT, Type INT);
CREATE TABLE IF NOT EXISTS tblsoftwarehist (
  Action INT, AssetID INT, Installdate DATETIME(3), Lastchanged DATETIME(3), softid INT, softwareVersion VARCHAR(255),
  Trackercode VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tblsoftwareuni (
  Approved INT DEFAULT 0, SoftID INT, softwarename VARCHAR(255), SoftwarePublisher VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tblstate (State INT, Statename VARCHAR(255));
CREATE TABLE IF NOT EXISTS tblusersingrouphist (
  Action INT, AssetID INT, Domainname VARCHAR(255), Groupname VARCHAR(255), Lastchanged DATETIME(3),
  trackercode VARCHAR(255), Username VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tblwarranty (
  AssetID INT, LastWarrantySuccess DATETIME(3), PurchaseCountry VARCHAR(255), Shipdate DATETIME(3)
);
CREATE TABLE IF NOT EXISTS tblwindowsactivation (AssetID INT, Dateseen DATETIME(3));
CREATE TABLE IF NOT EXISTS tsysassetactions (
  ActionID INT AUTO_INCREMENT PRIMARY KEY, Action TEXT, Advanced TINYINT(1), Confirmation TINYINT(1), Description TEXT,
  Icon VARCHAR(255), IsHyperlink TINYINT(1), Sortorder INT
);
CREATE TABLE IF NOT EXISTS tsysassetrelationtypes (
  Name VARCHAR(255), RelationTypeIcon10 VARCHAR(255), RelationTypeIcon16 VARCHAR(255), RelationTypeID INT,
  ReverseName VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tsysassettypes (
  AssetType INT, AssetTypeIcon10 VARCHAR(255), AssetTypeIcon16 VARCHAR(255), AssetTypeIcon48 VARCHAR(255),
  AssetTypename VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tsysiftypes (IfType INT, IfTypename VARCHAR(255));
CREATE TABLE IF NOT EXISTS tsysiplocations (IPLocation VARCHAR(255), LocationID INT);
CREATE TABLE IF NOT EXISTS tsysos (Image VARCHAR(255), OScode VARCHAR(255), OSname VARCHAR(255), Sortorder INT);
CREATE TABLE IF NOT EXISTS tsyssqllicensetypes (LicenseType VARCHAR(255), LicenseTypeName VARCHAR(255));
CREATE TABLE IF NOT EXISTS tsysvendors (AssetLink VARCHAR(255), Logo VARCHAR(255), Vendor VARCHAR(255));

-- inventory (what the scans find, read by the stored procedures)

CREATE TABLE IF NOT EXISTS tbladcomputers (
  AssetID INT, Comment TEXT, Company VARCHAR(255), Description TEXT, Location VARCHAR(255), OU VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tbladgroups (ADGroupID INT AUTO_INCREMENT PRIMARY KEY, Description TEXT, Name VARCHAR(255));
CREATE TABLE IF NOT EXISTS tbladmembership (ADGroupID INT, Userdomain VARCHAR(255), Username VARCHAR(255));
CREATE TABLE IF NOT EXISTS tblantivirus (
  AssetID INT, DisplayName VARCHAR(255), Lastchanged DATETIME(3), onAccessScanningEnabled TINYINT(1),
  productUpToDate TINYINT(1)
);
CREATE TABLE IF NOT EXISTS tblautorun (AssetID INT, AutorunUNI INT, Lastchanged DATETIME(3), Location VARCHAR(255));
CREATE TABLE IF NOT EXISTS tblbaseboard (
  AssetID INT, Lastchanged DATETIME(3), Manufacturer VARCHAR(255), Product VARCHAR(255), SerialNumber VARCHAR(255),
  Version VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tblbattery (
  AssetID INT, Chemistry VARCHAR(255), DesignVoltage INT, DeviceID VARCHAR(255), Lastchanged DATETIME(3),
  Name VARCHAR(255), Status VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tblbios (
  AssetID INT, Lastchanged DATETIME(3), Manufacturer VARCHAR(255), ReleaseDate DATETIME(3), SerialNumber VARCHAR(255),
  SMBIOSBIOSVersion VARCHAR(255), Version VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tblbootconfiguration (
  AssetID INT, BootDirectory VARCHAR(255), ConfigurationPath VARCHAR(255), Lastchanged DATETIME(3), Name VARCHAR(255),
  ScratchDirectory VARCHAR(255), TempDirectory VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tblbus (AssetID INT, BusNum INT, BusType VARCHAR(255), DeviceID VARCHAR(255), Lastchanged DATETIME(3));
CREATE TABLE IF NOT EXISTS tblcdromdrive (
  AssetID INT, Caption VARCHAR(255), Drive VARCHAR(255), Lastchanged DATETIME(3), Manufacturer VARCHAR(255),
  MediaType VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tblcodecs (
  AssetID INT, Description VARCHAR(255), Lastchanged DATETIME(3), Manufacturer VARCHAR(255), Name VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tblcomapplication (AppID VARCHAR(255), AssetID INT, Lastchanged DATETIME(3), Name VARCHAR(255));
CREATE TABLE IF NOT EXISTS tblcomponentcategory (
  AssetID INT, Caption VARCHAR(255), CategoryID VARCHAR(255), Lastchanged DATETIME(3)
);
CREATE TABLE IF NOT EXISTS tblcomputersystemproduct (
  AssetID INT, IdentifyingNumber VARCHAR(255), Lastchanged DATETIME(3), Name VARCHAR(255), UUID VARCHAR(255),
  Vendor VARCHAR(255), Version VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tbldcomapplication (AppID VARCHAR(255), AssetID INT, Lastchanged DATETIME(3), Name VARCHAR(255));
CREATE TABLE IF NOT EXISTS tbldesktop (
  AssetID INT, Lastchanged DATETIME(3), Name VARCHAR(255), ScreenSaverActive TINYINT(1),
  ScreenSaverExecutable VARCHAR(255), ScreenSaverTimeout INT, Wallpaper VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tbldiskdrives (
  AssetID INT, Caption VARCHAR(255), DriveType VARCHAR(255), FileSystem VARCHAR(255), FreeSpace BIGINT,
  Lastchanged DATETIME(3), Size BIGINT, VolumeName VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tbldiskpartition (
  AssetID INT, Bootable TINYINT(1), Lastchanged DATETIME(3), Name VARCHAR(255), PrimaryPartition TINYINT(1), Size BIGINT,
  Type VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tbldisplayconfiguration (
  AssetID INT, BitsPerPel INT, DeviceName VARCHAR(255), DisplayFrequency INT, Lastchanged DATETIME(3), PelsHeight INT,
  PelsWidth INT
);
CREATE TABLE IF NOT EXISTS tbldisplaycontrollerconfiguration (
  AssetID INT, BitsPerPixel INT, HorizontalResolution INT, Lastchanged DATETIME(3), Name VARCHAR(255), RefreshRate INT,
  VerticalResolution INT
);
CREATE TABLE IF NOT EXISTS tblencryptablevolume (
  AssetID INT, DriveLetter VARCHAR(255), EncryptionMethod INT, Lastchanged DATETIME(3), PersistentVolumeID VARCHAR(255),
  ProtectionStatus INT
);
CREATE TABLE IF NOT EXISTS tblenvironment (
  AssetID INT, Lastchanged DATETIME(3), Name VARCHAR(255), SystemVariable TINYINT(1), UserName VARCHAR(255),
  VariableValue VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tblerrors (
  AssetID INT, Cfgname VARCHAR(255), Errormsg VARCHAR(255), ErrorText TEXT, ErrorType INT, Lastchanged DATETIME(3)
);
CREATE TABLE IF NOT EXISTS tblfeatures (AssetID INT, FeatureCaption VARCHAR(255), FeatureName VARCHAR(255), Lastchanged DATETIME(3));
CREATE TABLE IF NOT EXISTS tblfileversions (
  AssetID INT, CompanyName VARCHAR(255), FilePathfull VARCHAR(255), Filesize BIGINT, FileVersion VARCHAR(255),
  Found TINYINT(1), Lastchanged DATETIME(3)
);
CREATE TABLE IF NOT EXISTS tblfloppy (
  AssetID INT, InterfaceType VARCHAR(255), Lastchanged DATETIME(3), Manufacturer VARCHAR(255), Model VARCHAR(255),
  Name VARCHAR(255), Size BIGINT
);
CREATE TABLE IF NOT EXISTS tblgroups (AssetID INT, GroupID INT, Lastchanged DATETIME(3));
CREATE TABLE IF NOT EXISTS tblhypervguest (
  Enabledstate VARCHAR(255), GuestAssetID INT, Healthstate VARCHAR(255), HostAssetID INT, Memory INT,
  Name VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tblidecontroller (AssetID INT, Caption VARCHAR(255), Lastchanged DATETIME(3), Manufacturer VARCHAR(255));
CREATE TABLE IF NOT EXISTS tblieactivex (AssetID INT, Codebase VARCHAR(255), Control VARCHAR(255), Lastchanged DATETIME(3));
CREATE TABLE IF NOT EXISTS tbliebars (AssetID INT, Control VARCHAR(255), Item VARCHAR(255), Lastchanged DATETIME(3));
CREATE TABLE IF NOT EXISTS tbliebho (AssetID INT, Control VARCHAR(255), Lastchanged DATETIME(3));
CREATE TABLE IF NOT EXISTS tblieextensions (AssetID INT, Buttontext VARCHAR(255), Control VARCHAR(255), Lastchanged DATETIME(3));
CREATE TABLE IF NOT EXISTS tblinfrared (
  AssetID INT, Caption VARCHAR(255), Lastchanged DATETIME(3), Manufacturer VARCHAR(255), ProtocolSupported VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tblkeyboard (
  AssetID INT, Description VARCHAR(255), Lastchanged DATETIME(3), Layout VARCHAR(255), NumberOfFunctionKeys INT
);
CREATE TABLE IF NOT EXISTS tbllicenseproducts (LicenseID INT, ProductName VARCHAR(255));
CREATE TABLE IF NOT EXISTS tbllicenses (
  LicenseID INT AUTO_INCREMENT PRIMARY KEY, Category VARCHAR(255), LicenseContact VARCHAR(255),
  LicenseName VARCHAR(255), LicenseOwner VARCHAR(255), LicenseType INT, NrOfLicenses INT, NrOfServers INT,
  PricePerServer DOUBLE, PricePerTerm DOUBLE
);
CREATE TABLE IF NOT EXISTS tbllinuxbaseboard (
  AssetID INT, Lastchanged DATETIME(3), Manufacturer VARCHAR(255), ProductName VARCHAR(255), SerialNumber VARCHAR(255),
  Version VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tbllinuxbios (
  AssetID INT, Lastchanged DATETIME(3), ReleaseDate VARCHAR(255), RomSize VARCHAR(255), Vendor VARCHAR(255),
  Version VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tbllinuxcdrom (
  AssetID INT, Lastchanged DATETIME(3), Model VARCHAR(255), Name VARCHAR(255), Vendor VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tbllinuxdiskpartition (
  AssetID INT, Device VARCHAR(255), Lastchanged DATETIME(3), MountPoint VARCHAR(255), Size BIGINT, Type VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tbllinuxenclosure (
  AssetID INT, AssetTag VARCHAR(255), Lastchanged DATETIME(3), Manufacturer VARCHAR(255), SerialNumber VARCHAR(255),
  Type VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tbllinuxmemorycontroller (
  AssetID INT, ErrorDetectingMethod VARCHAR(255), Lastchanged DATETIME(3), MaximumModuleSize VARCHAR(255),
  MaximumTotalSize VARCHAR(255), SupportedSpeeds VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tbllinuxmemorydevices (
  AssetID INT, Lastchanged DATETIME(3), Locator VARCHAR(255), Manufacturer VARCHAR(255), Size VARCHAR(255),
  Speed VARCHAR(255), Type VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tbllinuxmemorymodules (
  AssetID INT, CurrentSpeed VARCHAR(255), InstalledSize VARCHAR(255), Lastchanged DATETIME(3),
  SocketDesignation VARCHAR(255), Type VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tbllinuxnetwork (
  AssetID INT, InterfaceName VARCHAR(255), IPAddress VARCHAR(255), Lastchanged DATETIME(3), MACAddress VARCHAR(255),
  Netmask VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tbllinuxpcicards (
  AssetID INT, ClassName VARCHAR(255), Device VARCHAR(255), Lastchanged DATETIME(3), Slot VARCHAR(255),
  Vendor VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tbllinuxprocessor (
  AssetID INT, Cores INT, CurrentSpeed VARCHAR(255), Family VARCHAR(255), Lastchanged DATETIME(3),
  Manufacturer VARCHAR(255), Name VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tbllinuxsound (AssetID INT, Device VARCHAR(255), Lastchanged DATETIME(3), Manufacturer VARCHAR(255));
CREATE TABLE IF NOT EXISTS tbllinuxvideo (AssetID INT, Device VARCHAR(255), Lastchanged DATETIME(3), Manufacturer VARCHAR(255));
CREATE TABLE IF NOT EXISTS tbllinuxvolumes (
  AssetID INT, Available BIGINT, Filesystem VARCHAR(255), Lastchanged DATETIME(3), MountPoint VARCHAR(255),
  Percentage VARCHAR(255), Size BIGINT, Used BIGINT
);
CREATE TABLE IF NOT EXISTS tblmaccdrom (
  AssetID INT, Firmware VARCHAR(255), Lastchanged DATETIME(3), Model VARCHAR(255), Name VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tblmacdiskpartition (
  AssetID INT, Available BIGINT, FileSystem VARCHAR(255), Lastchanged DATETIME(3), MountPoint VARCHAR(255),
  Name VARCHAR(255), Percentage VARCHAR(255), Size BIGINT, Used BIGINT
);
CREATE TABLE IF NOT EXISTS tblmacdisplay (
  AssetID INT, DisplayType VARCHAR(255), Lastchanged DATETIME(3), Name VARCHAR(255), Resolution VARCHAR(255),
  VRAM VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tblmacfirewire (
  AssetID INT, Lastchanged DATETIME(3), Manufacturer VARCHAR(255), Name VARCHAR(255), Speed VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tblmacmemorydevices (
  AssetID INT, Lastchanged DATETIME(3), Locator VARCHAR(255), Size VARCHAR(255), Speed VARCHAR(255), Type VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tblmacmodem (
  AssetID INT, Lastchanged DATETIME(3), Model VARCHAR(255), Modulation VARCHAR(255), Name VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tblmacnetwork (
  AssetID INT, Gateway VARCHAR(255), IPAddress VARCHAR(255), Lastchanged DATETIME(3), MACAddress VARCHAR(255),
  Name VARCHAR(255), SubnetMask VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tblmacnetworkvolumes (
  AssetID INT, Automounted TINYINT(1), FileSystem VARCHAR(255), Lastchanged DATETIME(3), MountPoint VARCHAR(255),
  Name VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tblmacos (
  AssetID INT, BootVolume VARCHAR(255), ComputerName VARCHAR(255), KernelVersion VARCHAR(255), Lastchanged DATETIME(3),
  SystemVersion VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tblmacsystem (
  AssetID INT, BootROMVersion VARCHAR(255), Lastchanged DATETIME(3), Memory VARCHAR(255), ModelIdentifier VARCHAR(255),
  ModelName VARCHAR(255), ProcessorName VARCHAR(255), ProcessorSpeed VARCHAR(255), SerialNumber VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tblmappeddrives (
  AssetID INT, Driveletter VARCHAR(255), Lastchanged DATETIME(3), UserDomain VARCHAR(255), UserName VARCHAR(255),
  UserRemotePath VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tblmonitor (
  AssetID INT, Lastchanged DATETIME(3), MonitorManufacturer VARCHAR(255), MonitorModel VARCHAR(255),
  SerialNumber VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tblnetwork (
  AssetID INT, DefaultIPGateway VARCHAR(255), Description VARCHAR(255), DHCPEnabled TINYINT(1),
  DNSServerSearchOrder VARCHAR(255), IPAddress VARCHAR(255), IPSubnet VARCHAR(255), Lastchanged DATETIME(3),
  MACAddress VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tblnetworkclient (
  AssetID INT, Description VARCHAR(255), Lastchanged DATETIME(3), Manufacturer VARCHAR(255), Name VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tblonboarddevice (
  AssetID INT, Description VARCHAR(255), DeviceType VARCHAR(255), Enabled TINYINT(1), Lastchanged DATETIME(3)
);
CREATE TABLE IF NOT EXISTS tbloperatingsystem (
  AssetID INT, BuildNumber VARCHAR(255), Caption VARCHAR(255), CSDVersion VARCHAR(255), Lastchanged DATETIME(3),
  OSLanguage VARCHAR(255), SerialNumber VARCHAR(255), Version VARCHAR(255), WindowsDirectory VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tblosrecoveryconfiguration (
  AssetID INT, AutoReboot TINYINT(1), DebugFilePath VARCHAR(255), Lastchanged DATETIME(3), MiniDumpDirectory VARCHAR(255),
  WriteToSystemLog TINYINT(1)
);
CREATE TABLE IF NOT EXISTS tblpagefile (AssetID INT, InitialSize INT, Lastchanged DATETIME(3), MaximumSize INT, Name VARCHAR(255));
CREATE TABLE IF NOT EXISTS tblparallelport (
  AssetID INT, Availability VARCHAR(255), Caption VARCHAR(255), Lastchanged DATETIME(3), ProtocolSupported VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tblpcmciacontroller (
  AssetID INT, Caption VARCHAR(255), Lastchanged DATETIME(3), Manufacturer VARCHAR(255), ProtocolSupported VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tblphysicalmemory (
  AssetID INT, Capacity DOUBLE, DeviceLocator VARCHAR(255), FormFactor VARCHAR(255), Lastchanged DATETIME(3),
  MemoryType VARCHAR(255), Speed INT
);
CREATE TABLE IF NOT EXISTS tblphysicalmemoryarray (
  AssetID INT, Lastchanged DATETIME(3), Location VARCHAR(255), MaxCapacity DECIMAL(20,0), MemoryDevices INT
);
CREATE TABLE IF NOT EXISTS tblpointingdevice (
  AssetID INT, Caption VARCHAR(255), Lastchanged DATETIME(3), Manufacturer VARCHAR(255), NumberOfButtons INT,
  PointingType VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tblportablebattery (
  AssetID INT, Chemistry VARCHAR(255), DesignCapacity INT, DesignVoltage INT, Lastchanged DATETIME(3),
  Manufacturer VARCHAR(255), Name VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tblportconnector (
  AssetID INT, ConnectorType VARCHAR(255), ExternalReferenceDesignator VARCHAR(255),
  InternalReferenceDesignator VARCHAR(255), Lastchanged DATETIME(3), PortType VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tblpotsmodem (
  AssetID INT, AttachedTo VARCHAR(255), DeviceType VARCHAR(255), Lastchanged DATETIME(3), Model VARCHAR(255),
  Name VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tblprinters (
  AssetID INT, Caption VARCHAR(255), Comment VARCHAR(255), DriverName VARCHAR(255), Lastchanged DATETIME(3),
  Location VARCHAR(255), PortName VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tblprocesses (
  AssetID INT, Caption VARCHAR(255), ExecutablePath VARCHAR(255), Lastchanged DATETIME(3), Priority INT
);
CREATE TABLE IF NOT EXISTS tblprocessor (
  AssetID INT, Lastchanged DATETIME(3), Manufacturer VARCHAR(255), MaxClockSpeed INT, Name VARCHAR(255),
  NumberOfCores INT, NumberOfLogicalProcessors INT, SocketDesignation VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tblquickfixengineering (
  AssetID INT, InstalledBy VARCHAR(255), InstalledOn VARCHAR(255), Lastchanged DATETIME(3), QFEID INT
);
CREATE TABLE IF NOT EXISTS tblregistry (
  AssetID INT, Lastchanged DATETIME(3), Regkey VARCHAR(255), Value VARCHAR(255), Valuename VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tblscsicontroller (
  AssetID INT, Caption VARCHAR(255), DriverName VARCHAR(255), Lastchanged DATETIME(3), Manufacturer VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tblserialnumber (
  AssetID INT, Lastchanged DATETIME(3), Product VARCHAR(255), ProductID VARCHAR(255), ProductKey VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tblserialport (
  AssetID INT, Caption VARCHAR(255), Lastchanged DATETIME(3), MaxBaudRate INT, Name VARCHAR(255),
  ProviderType VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tblservices (
  AssetID INT, Caption VARCHAR(255), Lastchanged DATETIME(3), Name VARCHAR(255), PathName VARCHAR(255),
  StartMode VARCHAR(255), StartName VARCHAR(255), State VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tblsharepermissions (
  AssetID INT, CanRead TINYINT(1), CanWrite TINYINT(1), Denied TINYINT(1), FullAccess TINYINT(1), Lastchanged DATETIME(3),
  ShareUniqueID INT, Trustee VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tblshares (AssetID INT, Lastchanged DATETIME(3), ShareUniqueID INT);
CREATE TABLE IF NOT EXISTS tblsnmpassetmac (AssetID INT, AssetMacAddress VARCHAR(255), IfIndex INT, LastSeen DATETIME(3));
CREATE TABLE IF NOT EXISTS tblsnmpinfo (
  AssetID INT, IfAdminstatus VARCHAR(255), IfAlias VARCHAR(255), IfDescription VARCHAR(255), IfIndex INT,
  IfIPAddress VARCHAR(255), IfMacaddress VARCHAR(255), IfMask VARCHAR(255), IfMtu INT, IfName VARCHAR(255),
  IfOperstatus VARCHAR(255), IfSpeed BIGINT, IfType INT, Portname VARCHAR(255), Uplink TINYINT(1), Vlan VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tblsoftware (
  AssetID INT, CurrentUser TINYINT(1), Installdate DATETIME(3), Lastchanged DATETIME(3), MSI TINYINT(1), softID INT,
  softwareVersion VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tblsounddevice (AssetID INT, Caption VARCHAR(255), Lastchanged DATETIME(3), Manufacturer VARCHAR(255));
CREATE TABLE IF NOT EXISTS tblsqldatabases (
  DataFilesSizeKb BIGINT, LogFilesSizeKb BIGINT, LogFilesUsedSizeKb BIGINT, Name VARCHAR(255), SqlServerID INT
);
CREATE TABLE IF NOT EXISTS tblsqlservers (
  SqlServerID INT AUTO_INCREMENT PRIMARY KEY, AssetID INT, DataPath VARCHAR(255), DisplayVersion VARCHAR(255),
  FileVersion VARCHAR(255), InstallPath VARCHAR(255), IsWow64 INT, Language INT, Lastchanged DATETIME(3),
  ServiceName VARCHAR(255), SkuName VARCHAR(255), SpLevel INT, Version VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tblsystemenclosure (
  AssetID INT, ChassisTypes VARCHAR(255), Lastchanged DATETIME(3), Manufacturer VARCHAR(255), SerialNumber VARCHAR(255),
  SMBIOSAssetTag VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tbltapedrive (
  AssetID INT, Caption VARCHAR(255), Description VARCHAR(255), Lastchanged DATETIME(3), Manufacturer VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tbltoner (AssetID INT, Tonercolornr INT, Tonermaximum INT, Tonername VARCHAR(255), Tonerremaining INT);
CREATE TABLE IF NOT EXISTS tbltpm (
  AssetID INT, IsActivated TINYINT(1), IsEnabled TINYINT(1), IsOwned TINYINT(1), Lastchanged DATETIME(3),
  ManufacturerId VARCHAR(255), ManufacturerVersion VARCHAR(255), SpecVersion VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tblups (
  AssetID INT, BatteryCurrent VARCHAR(255), BatteryStatus VARCHAR(255), BatteryTemperature VARCHAR(255),
  BatteryVoltage VARCHAR(255), EstimatedChargeRemaining VARCHAR(255), EstimatedMinutesRemaining VARCHAR(255),
  LastChanged DATETIME(3), SecondsOnBattery VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tblusbcontroller (
  AssetID INT, Caption VARCHAR(255), Lastchanged DATETIME(3), Manufacturer VARCHAR(255), ProtocolSupported VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tblusbdevices (
  AssetID INT, DeviceKey VARCHAR(255), Lastchanged DATETIME(3), Manufacturer VARCHAR(255), Name VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tblusers (
  AssetID INT, Description VARCHAR(255), Disabled TINYINT(1), Fullname VARCHAR(255), Lastchanged DATETIME(3),
  Lockout TINYINT(1), Name VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tblusersingroup (
  AssetID INT, Domainname VARCHAR(255), Groupname VARCHAR(255), Lastchanged DATETIME(3), Username VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tblvideocontroller (
  AdapterRAM BIGINT, AssetID INT, Caption VARCHAR(255), CurrentHorizontalResolution INT, CurrentVerticalResolution INT,
  DriverVersion VARCHAR(255), Lastchanged DATETIME(3), VideoProcessor VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tblvmwaredatastore (
  AssetID INT, Freespace BIGINT, Name VARCHAR(255), Totalspace BIGINT, Url VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tblvmwareguest (
  CpuCount INT, GuestAssetID INT, HostAssetID INT, Isrunning VARCHAR(255), Memory INT, Name VARCHAR(255), `Show` INT,
  ToolsRunningStatus VARCHAR(255), ToolsVersionStatus VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tblvmwareinfo (AssetID INT, Biosdate DATETIME(3), Biosversion VARCHAR(255), Version VARCHAR(255));
CREATE TABLE IF NOT EXISTS tblvmwarenetwork (
  AssetID INT, IPAddress VARCHAR(255), MACAddress VARCHAR(255), Name VARCHAR(255), Subnet VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tblvpro (AssetID INT, Version VARCHAR(255));
CREATE TABLE IF NOT EXISTS tblwarrantydetails (
  AssetID INT, Servicetype VARCHAR(255), Warrantyenddate DATETIME(3), Warrantystartdate DATETIME(3)
);
CREATE TABLE IF NOT EXISTS tblwinsat (
  AssetID INT, CPUScore DECIMAL(3,1), D3DScore DECIMAL(3,1), DiskScore DECIMAL(3,1), GraphicsScore DECIMAL(3,1),
  Lastchanged DATETIME(3), MemoryScore DECIMAL(3,1), WinSPRLevel DECIMAL(3,1)
);
CREATE TABLE IF NOT EXISTS tsyslastscan (AssetID INT, CFGCode INT, Lasttime DATETIME(3), Scantime DOUBLE);

-- users

CREATE TABLE IF NOT EXISTS htblagentconfig (
  agentid INT, emailonagentupdate TINYINT(1) NOT NULL DEFAULT 0, emailonassigned TINYINT(1) NOT NULL DEFAULT 0,
  emailonclientupdate TINYINT(1) NOT NULL DEFAULT 0, emailoncreation TINYINT(1) NOT NULL DEFAULT 0,
  emailonmyupdate TINYINT(1) NOT NULL DEFAULT 0, emailonstatechange TINYINT(1) NOT NULL DEFAULT 0,
  emailonteamchange TINYINT(1) NOT NULL DEFAULT 0, shortcuts TINYINT(1) NOT NULL DEFAULT 0
);
CREATE TABLE IF NOT EXISTS htblagents (
  agentid INT AUTO_INCREMENT PRIMARY KEY, active TINYINT(1), disabledbysystem TINYINT(1), footer TEXT, userid INT
);
CREATE TABLE IF NOT EXISTS htblagentteam (agentid INT, teamid INT, webroleid INT);
CREATE TABLE IF NOT EXISTS htblemailverification (email VARCHAR(255), userid INT);
CREATE TABLE IF NOT EXISTS htblshownclientrelations (RelationTypeID INT);
CREATE TABLE IF NOT EXISTS htblteams (
  teamid INT AUTO_INCREMENT PRIMARY KEY, address VARCHAR(255), ccauto1 TINYINT(1), ccauto2 TINYINT(1),
  ccauto3 TINYINT(1), color VARCHAR(255), img VARCHAR(255), mail1 VARCHAR(255), mail2 VARCHAR(255), mail3 VARCHAR(255),
  sharedview TINYINT(1), teamname VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS htblteamslang (language INT, teamid INT, teamname VARCHAR(255));
CREATE TABLE IF NOT EXISTS htblusers (
  userid INT AUTO_INCREMENT PRIMARY KEY, address VARCHAR(255), addressLock TINYINT(1) NOT NULL DEFAULT 0, company VARCHAR(255),
  companyLock TINYINT(1) NOT NULL DEFAULT 0, department VARCHAR(255), departmentLock TINYINT(1) NOT NULL DEFAULT 0, description VARCHAR(255),
  descriptionLock TINYINT(1) NOT NULL DEFAULT 0, email VARCHAR(255), emailLock TINYINT(1) NOT NULL DEFAULT 0, fax VARCHAR(255), faxLock TINYINT(1) NOT NULL DEFAULT 0,
  firstdayofweek INT, img VARCHAR(255), info TEXT, language INT DEFAULT 1, locationid INT, metrocolor VARCHAR(255),
  mobile VARCHAR(255), mobileLock TINYINT(1) NOT NULL DEFAULT 0, name VARCHAR(255), nameLock TINYINT(1) NOT NULL DEFAULT 0, password VARCHAR(255),
  roleid INT, telephone VARCHAR(255), telephoneLock TINYINT(1) NOT NULL DEFAULT 0, upn VARCHAR(255), userdomain VARCHAR(255),
  username VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS htblzones (
  zoneid INT AUTO_INCREMENT PRIMARY KEY, name VARCHAR(255), timezone VARCHAR(255), country VARCHAR(255),
  dateformat VARCHAR(255), `default` TINYINT(1), mon DATETIME(3), tue DATETIME(3), wed DATETIME(3), thu DATETIME(3), fri DATETIME(3),
  sat DATETIME(3), sun DATETIME(3), mon2 DATETIME(3), tue2 DATETIME(3), wed2 DATETIME(3), thu2 DATETIME(3), fri2 DATETIME(3), sat2 DATETIME(3),
  sun2 DATETIME(3), monnot TINYINT(1), tuenot TINYINT(1), wednot TINYINT(1), thunot TINYINT(1), frinot TINYINT(1),
  satnot TINYINT(1), sunnot TINYINT(1)
);
CREATE TABLE IF NOT EXISTS tbladusers (
  City VARCHAR(255), Company VARCHAR(255), Country VARCHAR(255), Department VARCHAR(255), Description VARCHAR(255),
  Displayname VARCHAR(255), Division VARCHAR(255), Email VARCHAR(255), EmployeeID VARCHAR(255),
  EmployeeNumber VARCHAR(255), EmployeeType VARCHAR(255), Fax VARCHAR(255), HomeDirectory VARCHAR(255),
  HomePage VARCHAR(255), HomePhone VARCHAR(255), Info TEXT, IpPhone VARCHAR(255), Lastscanned DATETIME(3),
  LogonScript VARCHAR(255), ManagerUserdomain VARCHAR(255), ManagerUsername VARCHAR(255), Mobile VARCHAR(255),
  Office VARCHAR(255), OU VARCHAR(255), Pager VARCHAR(255), Picture LONGBLOB, ProfilePath VARCHAR(255),
  State VARCHAR(255), Street VARCHAR(255), Telephone VARCHAR(255), Title VARCHAR(255), Upn VARCHAR(255),
  Userdomain VARCHAR(255), Username VARCHAR(255), whenChanged DATETIME(3), whenCreated DATETIME(3), Zip VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tsysadmins (AdminID INT AUTO_INCREMENT PRIMARY KEY, AdminName VARCHAR(255), Domain VARCHAR(255));
CREATE TABLE IF NOT EXISTS tsysauditlog (
  auditid INT AUTO_INCREMENT PRIMARY KEY, actiontype INT, controltype VARCHAR(50),
  date DATETIME(3) DEFAULT CURRENT_TIMESTAMP(3), description TEXT, ipaddress VARCHAR(64), newvalue TEXT, oldvalue TEXT,
  userid INT, username VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tsyslogonlog (
  logonid INT AUTO_INCREMENT PRIMARY KEY, date DATETIME(3) DEFAULT CURRENT_TIMESTAMP(3), ipaddress VARCHAR(64),
  success TINYINT(1), username VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tsyspermissions (name VARCHAR(255), permissionid INT);
CREATE TABLE IF NOT EXISTS tsysrolemembers (member VARCHAR(255), roleid INT);
CREATE TABLE IF NOT EXISTS tsysrolepermissions (permissionid INT, roleid INT);
CREATE TABLE IF NOT EXISTS tsysroles (roleid INT AUTO_INCREMENT PRIMARY KEY, name VARCHAR(255));
CREATE TABLE IF NOT EXISTS tsysuseractions (
  ActionID INT AUTO_INCREMENT PRIMARY KEY, Action TEXT, Advanced TINYINT(1), Confirmation TINYINT(1), Description TEXT,
  Enabled TINYINT(1), Icon VARCHAR(255), Sortorder INT
);
CREATE TABLE IF NOT EXISTS tsyswebroles (AuthDescription VARCHAR(255), AuthID INT, AuthMembers TEXT, Info TEXT);
CREATE TABLE IF NOT EXISTS tsyswebusers (
  PageID INT AUTO_INCREMENT PRIMARY KEY, dateformat VARCHAR(255), sortascending TINYINT(1) DEFAULT 0,
  ticketssort VARCHAR(255) DEFAULT '11', username VARCHAR(255)
);

-- helpdesk

CREATE TABLE IF NOT EXISTS hd_ticket (customer INT, demo TINYINT(1), ticketid INT);
CREATE TABLE IF NOT EXISTS htblassignexclusions (assignexclusionid INT AUTO_INCREMENT PRIMARY KEY, type INT, typeid INT);
CREATE TABLE IF NOT EXISTS htblattachements (
  attachmentid INT AUTO_INCREMENT PRIMARY KEY, contentid INT, deleted TINYINT(1), fileid INT, filename VARCHAR(255),
  noteid INT
);
CREATE TABLE IF NOT EXISTS htblautomaticclose (
  autocloseid INT AUTO_INCREMENT PRIMARY KEY, day1 TINYINT(1), day2 TINYINT(1), day3 TINYINT(1), lastedited DATETIME(3),
  mail1 TINYINT(1), mail2 TINYINT(1), message1 TEXT, message2 TEXT, time1 INT, time2 INT, time3 INT
);
CREATE TABLE IF NOT EXISTS htblautomaticcloselang (autocloseid INT, language INT, message1 TEXT, message2 TEXT);
CREATE TABLE IF NOT EXISTS htblautomaticcloseticketstates (autocloseid INT, ticketstateid INT);
CREATE TABLE IF NOT EXISTS htblautomaticclosetickettypes (autocloseid INT, tickettypeid INT);
CREATE TABLE IF NOT EXISTS htblcalendarsettings (
  disabledeventtypes TEXT, filteredagents TEXT, filteredteams TEXT, myeventsonly TINYINT(1), userid INT
);
CREATE TABLE IF NOT EXISTS htblcustomfields (
  fieldid INT AUTO_INCREMENT PRIMARY KEY, description TEXT, labeltext VARCHAR(255), name VARCHAR(255), type INT
);
CREATE TABLE IF NOT EXISTS htblcustomfieldslang (fieldid INT, labeltext VARCHAR(255), language INT, name VARCHAR(255));
CREATE TABLE IF NOT EXISTS htblcustomfieldtypes (typeid INT, typename VARCHAR(255));
CREATE TABLE IF NOT EXISTS htblcustomfieldvaluelinks (fieldid INT, fieldvalueid INT, parentfieldid INT);
CREATE TABLE IF NOT EXISTS htblcustomfieldvalues (
  fieldvalueid INT AUTO_INCREMENT PRIMARY KEY, color VARCHAR(255), color2 VARCHAR(255), fieldid INT,
  value VARCHAR(255), visible TINYINT(1)
);
CREATE TABLE IF NOT EXISTS htblcustomticketfilteritems (filterid INT, itemid VARCHAR(255), type INT);
CREATE TABLE IF NOT EXISTS htblcustomticketfilters (
  filterid INT AUTO_INCREMENT PRIMARY KEY, agentinit TINYINT(1), agents TEXT, assigned TINYINT(1), clients TEXT,
  datefrom VARCHAR(50), dateto VARCHAR(50), flagged VARCHAR(10), `order` VARCHAR(10), related TINYINT(1), search VARCHAR(255),
  slaovertime TINYINT(1), `sort` VARCHAR(10), spam TINYINT(1), subscribed TINYINT(1), title VARCHAR(255), `top` INT,
  unanswered TINYINT(1), unassigned TINYINT(1), userid INT
);
CREATE TABLE IF NOT EXISTS htbldeadlines (
  deadlineid INT AUTO_INCREMENT PRIMARY KEY, color VARCHAR(255), image VARCHAR(255), time INT
);
CREATE TABLE IF NOT EXISTS htbleventinfochecks (AgentID INT, InfoID INT);
CREATE TABLE IF NOT EXISTS htbleventreminders (agentid INT, Checked TINYINT(1), eventid INT, NextReminder DATETIME(3));
CREATE TABLE IF NOT EXISTS htblfiles (
  fileid INT AUTO_INCREMENT PRIMARY KEY, bithash VARCHAR(255), uid VARCHAR(255),
  uploaded DATETIME(3) DEFAULT CURRENT_TIMESTAMP(3)
);
CREATE TABLE IF NOT EXISTS htblhistory (
  histid INT AUTO_INCREMENT PRIMARY KEY, action TEXT, agentid INT, agentid2 INT,
  date DATETIME(3) DEFAULT CURRENT_TIMESTAMP(3), fieldid INT, luceneadded TINYINT(1) DEFAULT 0, noteid INT, priority INT,
  scheduleid INT, status INT, teamid INT, ticketid INT, ticketstateid INT, tickettypeid INT, type INT, typeid INT,
  userid INT, userid2 INT
);
CREATE TABLE IF NOT EXISTS htbllanguages (
  code VARCHAR(255), enabled TINYINT(1), englishname VARCHAR(255), isdefault TINYINT(1), languageid INT,
  name VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS htbllook (
  colorbg VARCHAR(255), colorgradient1 VARCHAR(255), colorgradient2 VARCHAR(255), colortext VARCHAR(255),
  customheader TINYINT(1), font VARCHAR(255), name VARCHAR(255), nameshadow TINYINT(1), selectedtabcolor VARCHAR(255),
  selectedtabtext VARCHAR(255), showname TINYINT(1), singlebg TINYINT(1), tabcolor VARCHAR(255), tabtext VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS htblnotehistory (date DATETIME(3), note TEXT, noteid INT, userid INT);
CREATE TABLE IF NOT EXISTS htblnotes (
  noteid INT AUTO_INCREMENT PRIMARY KEY, date DATETIME(3), note TEXT, notetype INT, status INT DEFAULT 1, ticketid INT,
  timeworked INT, timeworkeddate DATETIME(3), timeworkeduserid INT, userid INT
);
CREATE TABLE IF NOT EXISTS htbloldticketdata (changed DATETIME(3), description TEXT, subject VARCHAR(255), ticketid INT, userid INT);
CREATE TABLE IF NOT EXISTS htbloldticketsubjects (changed DATETIME(3), subject VARCHAR(255), ticketid INT, userid INT);
CREATE TABLE IF NOT EXISTS htblpriorities (color VARCHAR(255), name VARCHAR(255), priority INT, sortorder INT);
CREATE TABLE IF NOT EXISTS htblprioritieslang (language INT, name VARCHAR(255), priority INT);
CREATE TABLE IF NOT EXISTS htblreports (
  reportid INT AUTO_INCREMENT PRIMARY KEY, report TEXT, reporttitle VARCHAR(255), state VARCHAR(255),
  title VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS htblreportslang (language INT, reportid INT, title VARCHAR(255));
CREATE TABLE IF NOT EXISTS htblsavedcustomfilters (userid INT);
CREATE TABLE IF NOT EXISTS htblschedule (
  scheduleid INT AUTO_INCREMENT PRIMARY KEY, allday TINYINT(1), alteredby INT, createdby INT, date DATETIME(3),
  deleted TINYINT(1) DEFAULT 0, description TEXT, enddate DATETIME(3), public TINYINT(1), reminder INT, status INT,
  ticketid INT, title VARCHAR(255), typeid INT
);
CREATE TABLE IF NOT EXISTS htblscheduleagents (
  agentid INT, editAllowed TINYINT(1), nextreminder DATETIME(3), scheduleid INT, status INT
);
CREATE TABLE IF NOT EXISTS htblscheduleinfo (
  infoid INT AUTO_INCREMENT PRIMARY KEY, agentid INT, datechanged DATETIME(3) DEFAULT CURRENT_TIMESTAMP(3), infotype INT,
  scheduleid INT, userid INT
);
CREATE TABLE IF NOT EXISTS htblschedulerepeat (
  repeatid INT AUTO_INCREMENT PRIMARY KEY, amount INT, day VARCHAR(10), dayofmonth TINYINT(1), enddate DATETIME(3),
  ends INT, occurrences INT, repeattype INT, scheduleid INT, weekdays VARCHAR(7)
);
CREATE TABLE IF NOT EXISTS htblscheduleteams (EditAllowed TINYINT(1), scheduleid INT, TeamID INT);
CREATE TABLE IF NOT EXISTS htblscheduletypes (
  typeid INT AUTO_INCREMENT PRIMARY KEY, agentavailable TINYINT(1), color VARCHAR(255), `default` TINYINT(1),
  name VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS htblscheduletypeslang (language INT, name VARCHAR(255), typeid INT);
CREATE TABLE IF NOT EXISTS htblsetup (
  allowattachments TINYINT(1), allowmerging TINYINT(1), allowselectotheruser TINYINT(1), assigntocreator TINYINT(1),
  assigntoeditor TINYINT(1), assigntype INT, attachmentsfolder VARCHAR(255), attfolderkeyhash INT,
  attfolderlogin VARCHAR(255), attfolderpass VARCHAR(255), autoassign TINYINT(1), clientclose TINYINT(1),
  clientsaddemail TINYINT(1), defaultpriority INT, defaulttickettype INT, disablehelpdesk TINYINT(1),
  emailtickets TINYINT(1), firstrun TINYINT(1), kbagentonly TINYINT(1), kbattachmentstop TINYINT(1),
  kbenabled TINYINT(1), pasteventsdeletion INT, selectsamelocation TINYINT(1), selectunrelated TINYINT(1),
  shortcuts TINYINT(1), showagentnotes TINYINT(1), showpriority TINYINT(1), ticketshover INT,
  usecustomfolder TINYINT(1)
);
CREATE TABLE IF NOT EXISTS htblshortcuts (code VARCHAR(255), effect VARCHAR(255), `key` VARCHAR(255), keyid INT);
CREATE TABLE IF NOT EXISTS htblshortcutslang (effect VARCHAR(255), keyid INT, language INT);
CREATE TABLE IF NOT EXISTS htblsla (
  slaid INT AUTO_INCREMENT PRIMARY KEY, enabled TINYINT(1), hours INT, initial DATETIME(3), name VARCHAR(255),
  resolved DATETIME(3), sortorder INT
);
CREATE TABLE IF NOT EXISTS htblslacompanies (company VARCHAR(255), slaid INT);
CREATE TABLE IF NOT EXISTS htblsladepartments (department VARCHAR(255), slaid INT);
CREATE TABLE IF NOT EXISTS htblslapriorities (priority INT, slaid INT);
CREATE TABLE IF NOT EXISTS htblslasource (slaid INT, sourceid INT);
CREATE TABLE IF NOT EXISTS htblslatickettypes (slaid INT, tickettypeid INT);
CREATE TABLE IF NOT EXISTS htblslausers (slaid INT, userid INT);
CREATE TABLE IF NOT EXISTS htblsource (
  sourceid INT AUTO_INCREMENT PRIMARY KEY, description TEXT, icon VARCHAR(255), name VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS htblsourcelang (description TEXT, language INT, name VARCHAR(255), sourceid INT);
CREATE TABLE IF NOT EXISTS htblspecialrules (
  ruleid INT AUTO_INCREMENT PRIMARY KEY, description TEXT, enabled TINYINT(1), name VARCHAR(255), sortorder INT,
  stopdispatching TINYINT(1)
);
CREATE TABLE IF NOT EXISTS htblspecialrulesactions (actionid INT AUTO_INCREMENT PRIMARY KEY, ruleid INT, type INT, typeid INT);
CREATE TABLE IF NOT EXISTS htblspecialrulesconditions (`condition` INT, ruleid INT, text TEXT, type INT);
CREATE TABLE IF NOT EXISTS htblspecialruleslang (language INT, name VARCHAR(255), ruleid INT);
CREATE TABLE IF NOT EXISTS htblspecialrulestaskagents (agentid INT, agentteamid INT, ruletaskid INT);
CREATE TABLE IF NOT EXISTS htblspecialrulestasks (
  taskid INT AUTO_INCREMENT PRIMARY KEY, allday TINYINT(1), description TEXT, minutesdelay INT, minutesrequired INT,
  ruleid INT, showtoteam TINYINT(1), title VARCHAR(255), typeid INT
);
CREATE TABLE IF NOT EXISTS htbltemplatecategories (categoryid INT AUTO_INCREMENT PRIMARY KEY, name VARCHAR(255));
CREATE TABLE IF NOT EXISTS htbltemplates (
  templateid INT AUTO_INCREMENT PRIMARY KEY, categoryid INT, name VARCHAR(255), text TEXT
);
CREATE TABLE IF NOT EXISTS htbltemplateslang (language INT, name VARCHAR(255), templateid INT, text TEXT);
CREATE TABLE IF NOT EXISTS htblticket (
  ticketid INT AUTO_INCREMENT PRIMARY KEY, agentid INT, agentinitiated TINYINT(1), autoclose TINYINT(1), date DATETIME(3),
  deadline DATETIME(3), flagged TINYINT(1), flaggeddate DATETIME(3), fromuserid INT, histid INT, ispersonal TINYINT(1),
  priority INT, resolvecalc TINYINT(1), slabusiness INT, slainitial DATETIME(3), slaname VARCHAR(255), slaresolved DATETIME(3),
  sourceid INT, spam TINYINT(1), subject VARCHAR(255), ticketstateid INT, tickettypeid INT, updated DATETIME(3),
  userid_lastnote INT, websitechange TINYINT(1)
);
CREATE TABLE IF NOT EXISTS htblticketasset (assetid INT, ticketid INT);
CREATE TABLE IF NOT EXISTS htblticketcustomfield (data TEXT, fieldid INT, ticketid INT, tickettypefieldid INT);
CREATE TABLE IF NOT EXISTS htblticketstates (
  ticketstateid INT AUTO_INCREMENT PRIMARY KEY, agentview TINYINT(1), clientreplies TINYINT(1), clientview TINYINT(1),
  color VARCHAR(255), description VARCHAR(255), isdefault TINYINT(1), replacementid INT, showtoclient TINYINT(1),
  sortorder INT, statename VARCHAR(255), taskstate TINYINT(1), trackaswork TINYINT(1)
);
CREATE TABLE IF NOT EXISTS htblticketstateslang (language INT, statename VARCHAR(255), ticketstateid INT);
CREATE TABLE IF NOT EXISTS htblticketsubscribers (
  subscriberid INT AUTO_INCREMENT PRIMARY KEY, agentid INT, ticketid INT, type INT
);
CREATE TABLE IF NOT EXISTS htblticketteam (teamid INT, ticketid INT);
CREATE TABLE IF NOT EXISTS htbltickettypecustomfield (
  tickettypecustomfieldid INT AUTO_INCREMENT PRIMARY KEY, agentOnly TINYINT(1), collapsed TINYINT(1), fieldid INT,
  linked TINYINT(1), orderindex TINYINT UNSIGNED, parentfieldid INT, requiredOnClosing TINYINT(1),
  requiredOnCreation TINYINT(1), tickettypeid INT
);
CREATE TABLE IF NOT EXISTS htbltickettypes (
  tickettypeid INT AUTO_INCREMENT PRIMARY KEY, addccusers TINYINT(1), agentid INT, agentview TINYINT(1),
  clientview TINYINT(1), color VARCHAR(255), enabled TINYINT(1), extraticketoptions INT, icon VARCHAR(255),
  ignoredefaultstate TINYINT(1), initialdescription INT, initialpriority TINYINT(1), notetype INT, replacementid INT,
  showtoclient TINYINT(1), teamid INT, timeworked TINYINT(1), typename VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS htbltickettypeslang (language INT, tickettypeid INT, typename VARCHAR(255));
CREATE TABLE IF NOT EXISTS htbltickettypeteams (teamid INT, tickettypeid INT);
CREATE TABLE IF NOT EXISTS htblticketuserrelation (ticketid INT, userid INT);
CREATE TABLE IF NOT EXISTS htbltranslations (language INT, text TEXT, translation TEXT);

-- configuration

CREATE TABLE IF NOT EXISTS agentlicensing (
  agentlicensequantity INT, agentlicensestatus VARCHAR(255), agentOrderedby VARCHAR(255),
  agentOrderedbyuserid VARCHAR(255), agentorderreference VARCHAR(255), agentvaliddays INT, agentvalidto DATETIME(3),
  licenseid VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS configurationoverview (
  Agent_LicenseKey VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS services (
  active TINYINT(1), date DATETIME(3), dateupdate DATETIME(3), serievalue VARCHAR(255), servername VARCHAR(255),
  servicename VARCHAR(255), version VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tsysasservers (
  Servername VARCHAR(255) PRIMARY KEY, activescanning TINYINT(1), ActiveScanningInterval INT,
  ActiveScanningMaxRescanTime INT, ActiveScanningMinRescanTime INT, AssetGroupsScannow TINYINT(1),
  chkscanevfailure TINYINT(1) NOT NULL DEFAULT 1, chkscanevinformation TINYINT(1) NOT NULL DEFAULT 0,
  chkscanevsuccess TINYINT(1) NOT NULL DEFAULT 0, chkscanevwarning TINYINT(1) NOT NULL DEFAULT 0,
  ConcurrentThreads INT NOT NULL DEFAULT 50, Currentuser VARCHAR(255), Day1rep TINYINT(1), Day2rep TINYINT(1),
  Day3rep TINYINT(1), Day4rep TINYINT(1), Day5rep TINYINT(1), Day6rep TINYINT(1), Day7rep TINYINT(1),
  DELCOMP TINYINT(1) NOT NULL DEFAULT 0, DELCOMPDAYS INT NOT NULL DEFAULT 180,
  delconfigurationlogdays INT NOT NULL DEFAULT 90, DELDEPLOYMENTLOGDAYS INT NOT NULL DEFAULT 90,
  DELETESCANLOGS TINYINT(1) NOT NULL DEFAULT 0, DELEVENTDAYS INT NOT NULL DEFAULT 90,
  DELHIST TINYINT(1) NOT NULL DEFAULT 0, DELHISTDAYS INT NOT NULL DEFAULT 365, delloginlogdays INT NOT NULL DEFAULT 90,
  DELLOGONINFO INT NOT NULL DEFAULT 90, DELSYSLOGDAYS INT NOT NULL DEFAULT 90, DELUptimeDays INT NOT NULL DEFAULT 90,
  DNSName VARCHAR(255), DomainName VARCHAR(255), enableProxy TINYINT(1) NOT NULL DEFAULT 0,
  enableProxyAuth TINYINT(1) NOT NULL DEFAULT 0, enableWarrantyScanning TINYINT(1), EndIP VARCHAR(255),
  IPscannow TINYINT(1), IPscanThreads INT NOT NULL DEFAULT 64, IsDomain TINYINT(1) NOT NULL DEFAULT 0,
  KEEPSCANLOGS TINYINT(1) NOT NULL DEFAULT 0, KEEPSCANLOGSDAYS INT NOT NULL DEFAULT 7, Listenport INT,
  mailserver TINYINT(1), MAKEACTIVE TINYINT(1) NOT NULL DEFAULT 0, MaxDeploymentThreads INT NOT NULL DEFAULT 10,
  NAADCOMP TINYINT(1) NOT NULL DEFAULT 0, NACOMP TINYINT(1) NOT NULL DEFAULT 0, NACOMPDAYS INT NOT NULL DEFAULT 90,
  NADICOMP TINYINT(1) NOT NULL DEFAULT 0, proxyDomain VARCHAR(255) NOT NULL DEFAULT '', proxyKeyHash INT,
  proxyLogin VARCHAR(255) NOT NULL DEFAULT '', proxyName VARCHAR(255) NOT NULL DEFAULT '', proxyPassword TEXT,
  proxyPort INT NOT NULL DEFAULT 8080, REFRADCOMP TINYINT(1) NOT NULL DEFAULT 0,
  REFRADUSERS TINYINT(1) NOT NULL DEFAULT 0, renamedComputerDetection TINYINT(1) NOT NULL DEFAULT 1,
  RMADCOMP TINYINT(1) NOT NULL DEFAULT 0, RMADUSER TINYINT(1) NOT NULL DEFAULT 0,
  RMDICOMP TINYINT(1) NOT NULL DEFAULT 0, RMDIUSER TINYINT(1) NOT NULL DEFAULT 0, StartIP VARCHAR(255),
  version VARCHAR(255), workgroupscanning TINYINT(1)
);
CREATE TABLE IF NOT EXISTS tsysconfig (
  Actionpath VARCHAR(255), adminlogin TINYINT(1), assetdashboard TINYINT(1) NOT NULL DEFAULT 0,
  assetstate VARCHAR(255), banner VARCHAR(255) NOT NULL DEFAULT '', Config VARCHAR(255),
  DefaultEncryption TINYINT(1) NOT NULL DEFAULT 1, DoNotShrinkLogFiles TINYINT(1), Firstrun TINYINT(1),
  ForceHttps TINYINT(1) NOT NULL DEFAULT 0, LastUpdateCheck DATETIME(3), MassEditInfo TINYINT(1),
  Qrcodehostname VARCHAR(255), Reportrefresh INT, schemaversion INT, showbanner TINYINT(1) NOT NULL DEFAULT 0,
  UpdateCheck TINYINT(1), WebsiteAccess VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tsyscustomlayout (
  loginfootercolor VARCHAR(255), loginfooterheight INT, loginfooterimg VARCHAR(255), loginfootertext TEXT,
  loginfootertextcolor VARCHAR(255), loginheadercolor VARCHAR(255), loginheaderheight INT, loginheaderimg VARCHAR(255),
  loginlogo VARCHAR(255), loginmessage TEXT, loginmessagecolor VARCHAR(255), loginmessageposition INT,
  showloginfooter TINYINT(1), showloginheader TINYINT(1), showloginmessage TINYINT(1)
);
CREATE TABLE IF NOT EXISTS tsyscustomnames (
  Customname VARCHAR(255), Displayname VARCHAR(255), Info TEXT, Type INT, `Values` TEXT
);
CREATE TABLE IF NOT EXISTS tsysupdate (
  AsDomains DATETIME(3), AsOU DATETIME(3), AsServers DATETIME(3), AssetGroupScan DATETIME(3), AssetTypeExclusions DATETIME(3),
  ASSites DATETIME(3), AsWorkgroups DATETIME(3), Config INT, Credentials DATETIME(3), DomainExclusions DATETIME(3),
  DomainUserScanning DATETIME(3), DoNotScan DATETIME(3), EventAlert DATETIME(3), EventsIgnore DATETIME(3),
  HelpDeskMailConfig DATETIME(3), IpExcluxions DATETIME(3), IpScanRanges DATETIME(3), LogSchedule DATETIME(3), Mail DATETIME(3),
  ScheduledComputerScanning DATETIME(3), TsysConfig DATETIME(3), Waittime DATETIME(3)
);
CREATE TABLE IF NOT EXISTS tsyswaittime (CFGCode INT, cfgname VARCHAR(255), Trackchanges TINYINT(1), Waitdays INT);
CREATE TABLE IF NOT EXISTS webconfig (version VARCHAR(255));

-- scanning

CREATE TABLE IF NOT EXISTS tsysadsischedule (
  ScheduleID INT AUTO_INCREMENT PRIMARY KEY, Day1 TINYINT(1), Day1time VARCHAR(255), Day2 TINYINT(1),
  Day2time VARCHAR(255), Day3 TINYINT(1), Day3time VARCHAR(255), Day4 TINYINT(1), Day4time VARCHAR(255),
  Day5 TINYINT(1), Day5time VARCHAR(255), Day6 TINYINT(1), Day6time VARCHAR(255), Day7 TINYINT(1),
  Day7time VARCHAR(255), Description TEXT, Enabled TINYINT(1), ErrorText TEXT, LastScanned DATETIME(3),
  Netbiosdomain VARCHAR(255), ScanNow TINYINT(1), Scantarget VARCHAR(255), Scantype INT, Servername VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tsysasdomains (
  Description TEXT, Domainname VARCHAR(255), Enabled TINYINT(1), ErrorText TEXT, LastScanned DATETIME(3),
  Netbiosname VARCHAR(255), ScanNow TINYINT(1), Servername VARCHAR(255), UNIQUE KEY (Servername, Domainname)
);
CREATE TABLE IF NOT EXISTS tsysasou (OU VARCHAR(255), Servername VARCHAR(255));
CREATE TABLE IF NOT EXISTS tsysassetgroupscan (
  AssetGroupScanID INT AUTO_INCREMENT PRIMARY KEY, AssetGroupID INT, AssetType INT, Day1 TINYINT(1),
  Day1time VARCHAR(255), Day2 TINYINT(1), Day2time VARCHAR(255), Day3 TINYINT(1), Day3time VARCHAR(255),
  Day4 TINYINT(1), Day4time VARCHAR(255), Day5 TINYINT(1), Day5time VARCHAR(255), Day6 TINYINT(1),
  Day6time VARCHAR(255), Day7 TINYINT(1), Day7time VARCHAR(255), Description TEXT, DNS TINYINT(1), Enabled TINYINT(1),
  LastAssetTypescan DATETIME(3), Minutes TINYINT(1), Recurring TINYINT(1), report VARCHAR(255), ScanNow TINYINT(1),
  Servername VARCHAR(255), Type INT, Waittime INT
);
CREATE TABLE IF NOT EXISTS tsysassettypeexclude (AssetType INT, Comment TEXT, ServerName VARCHAR(255));
CREATE TABLE IF NOT EXISTS tsysassites (NetbiosName VARCHAR(255), Servername VARCHAR(255), Sitename VARCHAR(255));
CREATE TABLE IF NOT EXISTS tsysasworkgroups (
  Description TEXT, Enabled TINYINT(1), ErrorText TEXT, LastScanned DATETIME(3), ScanNow TINYINT(1),
  Servername VARCHAR(255), Workgroup VARCHAR(255), UNIQUE KEY (Servername, Workgroup)
);
CREATE TABLE IF NOT EXISTS tsyscredentials (
  CredID INT AUTO_INCREMENT PRIMARY KEY, Blank TINYINT(1), Credname VARCHAR(255), Credtype INT, Flags INT,
  GlobalKey TINYINT(1) NOT NULL DEFAULT 0, KeyHash INT, Password VARCHAR(255), Password2 VARCHAR(255), SSHKey TEXT, Username VARCHAR(255),
  UNIQUE KEY (Credname)
);
CREATE TABLE IF NOT EXISTS tsysdomaincontrollers (
  DomainControllerID INT AUTO_INCREMENT PRIMARY KEY, DomainControllerDns VARCHAR(255), DomainNetbios VARCHAR(255),
  ServerName VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tsysdomaincredentials (
  CredID INT, DomainName VARCHAR(255), IsWorkgroup TINYINT(1), Priority INT, UNIQUE KEY (DomainName, CredID)
);
CREATE TABLE IF NOT EXISTS tsysdomainexclude (Comment TEXT, DomainName VARCHAR(255), ServerName VARCHAR(255));
CREATE TABLE IF NOT EXISTS tsysdonotscan (AssetName VARCHAR(255), Comment TEXT, Servername VARCHAR(255));
CREATE TABLE IF NOT EXISTS tsysipexclude (
  Comment TEXT, IPaddress VARCHAR(255), Servername VARCHAR(255), UNIQUE KEY (Servername, IPaddress)
);
CREATE TABLE IF NOT EXISTS tsysiprangecredentials (CredID INT, IPrangeID INT, Priority INT, UNIQUE KEY (IPrangeID, CredID));
CREATE TABLE IF NOT EXISTS tsysipscanranges (
  IprangeID INT AUTO_INCREMENT PRIMARY KEY, Day1 TINYINT(1), Day1time VARCHAR(255), Day2 TINYINT(1),
  Day2time VARCHAR(255), Day3 TINYINT(1), Day3time VARCHAR(255), Day4 TINYINT(1), Day4time VARCHAR(255),
  Day5 TINYINT(1), Day5time VARCHAR(255), Day6 TINYINT(1), Day6time VARCHAR(255), Day7 TINYINT(1),
  Day7time VARCHAR(255), Description TEXT, DontPing TINYINT(1) NOT NULL DEFAULT 0, Enabled TINYINT(1), Ipend VARCHAR(255),
  IPIgnoreKnownWindows TINYINT(1) NOT NULL DEFAULT 0, IPIgnoreWindows TINYINT(1) NOT NULL DEFAULT 0, Ipstart VARCHAR(255), LastIPscan DATETIME(3),
  Minutes TINYINT(1), NoSSH TINYINT(1) NOT NULL DEFAULT 0, PingTimeout INT, Recurring TINYINT(1), SavePingedIP TINYINT(1) NOT NULL DEFAULT 0,
  ScanNow TINYINT(1), Servername VARCHAR(255), SIPPort INT, SSHport INT, Waittime INT,
  UNIQUE KEY (Servername, Ipstart, Ipend)
);
CREATE TABLE IF NOT EXISTS tsyslogschedule (
  ScheduleID INT AUTO_INCREMENT PRIMARY KEY, Description TEXT, Enabled TINYINT(1), EveryX VARCHAR(1), EveryXvalue INT,
  LastScanned DATETIME(3), Netbiosdomain VARCHAR(255), ScanNow TINYINT(1), Scantarget VARCHAR(255), Scantype INT,
  Servername VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tsysscanqueue (Scantarget VARCHAR(255), Servername VARCHAR(255), Type INT);
CREATE TABLE IF NOT EXISTS tsysuniqueipcredentials (
  CredID INT, IPAddress VARCHAR(255), Priority INT, UNIQUE KEY (IPAddress, CredID)
);
CREATE TABLE IF NOT EXISTS tsysuniquewindowscredentials (AssetUnique VARCHAR(255), CredID INT, UNIQUE KEY (AssetUnique, CredID));
CREATE TABLE IF NOT EXISTS tsysuserschedule (
  ScheduleID INT AUTO_INCREMENT PRIMARY KEY, Day1 TINYINT(1), Day1time VARCHAR(255), Day2 TINYINT(1),
  Day2time VARCHAR(255), Day3 TINYINT(1), Day3time VARCHAR(255), Day4 TINYINT(1), Day4time VARCHAR(255),
  Day5 TINYINT(1), Day5time VARCHAR(255), Day6 TINYINT(1), Day6time VARCHAR(255), Day7 TINYINT(1),
  Day7time VARCHAR(255), Description TEXT, Enabled TINYINT(1), ErrorText TEXT, LastScanned DATETIME(3),
  Netbiosdomain VARCHAR(255), ScanNow TINYINT(1), Scantarget VARCHAR(255), Servername VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tsyswarrantyqueue (AssetID INT, Queued DATETIME(3));

-- deployment

CREATE TABLE IF NOT EXISTS tsysdeploymentlogs (
  AssetID INT, Logdate DATETIME(3), Message TEXT, PackageName VARCHAR(255), Result VARCHAR(255), Servername VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tsysdeploymentsettings (SettingID INT PRIMARY KEY);
CREATE TABLE IF NOT EXISTS tsyspackageconditionnames (
  ConditionNameID INT PRIMARY KEY, ConditionName VARCHAR(255), ConditionTypeID INT
);
CREATE TABLE IF NOT EXISTS tsyspackageconditiontypes (ConditionTypeID INT PRIMARY KEY, TypeName VARCHAR(255));
CREATE TABLE IF NOT EXISTS tsyspackages (
  PackageID INT AUTO_INCREMENT PRIMARY KEY, ChangedBy VARCHAR(255),
  Created DATETIME(3) NOT NULL DEFAULT CURRENT_TIMESTAMP(3), Createdby VARCHAR(255), Description TEXT,
  Enabled TINYINT(1) NOT NULL DEFAULT 1, Lastchanged DATETIME(3), PackageName VARCHAR(255),
  Rescan TINYINT(1) NOT NULL DEFAULT 0, RunMode INT NOT NULL DEFAULT -1, ShutdownOption INT NOT NULL DEFAULT 0,
  ShutdownTime INT NOT NULL DEFAULT 0, Timeout INT NOT NULL DEFAULT 0
);
CREATE TABLE IF NOT EXISTS tsyspackageshares (
  ShareID INT AUTO_INCREMENT PRIMARY KEY, KeyHash INT, LocationID INT NOT NULL DEFAULT 0, Password VARCHAR(255),
  SharePath VARCHAR(255), Username VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tsyspackagestepconditions (
  ConditionID INT AUTO_INCREMENT PRIMARY KEY, ConditionNameID INT, ConditionTypeID INT, PackageStepID INT,
  SpecificationOne VARCHAR(255), SpecificationTwo VARCHAR(255), Value VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tsyspackagesteps (
  PackageStepID INT AUTO_INCREMENT PRIMARY KEY, Commandline TEXT, editmode TINYINT(1) NOT NULL DEFAULT 0,
  Exitcodes VARCHAR(255), MSIName VARCHAR(255), MSIParameters VARCHAR(255), MSIVersion VARCHAR(255),
  OnFailure INT NOT NULL DEFAULT -3, OnSuccess INT NOT NULL DEFAULT -1, PackageID INT, Parameters VARCHAR(255),
  Path VARCHAR(255), StepName VARCHAR(255), StepNr INT, StepType INT
);
CREATE TABLE IF NOT EXISTS tsyspackagesteptypes (StepType INT PRIMARY KEY, StepTypeName VARCHAR(255));

-- knowledgebase

CREATE TABLE IF NOT EXISTS htblknowledgebase (
  kbid INT AUTO_INCREMENT PRIMARY KEY, added DATETIME(3) DEFAULT CURRENT_TIMESTAMP(3),
  altered DATETIME(3) DEFAULT CURRENT_TIMESTAMP(3), alteredby INT, categoryid INT, createdby INT, message TEXT,
  name VARCHAR(255), sortorder INT
);
CREATE TABLE IF NOT EXISTS htblknowledgebasecategories (
  categoryid INT AUTO_INCREMENT PRIMARY KEY, color VARCHAR(255), name VARCHAR(255), useraccess TINYINT(1)
);
CREATE TABLE IF NOT EXISTS htblknowledgebasecategorieslang (categoryid INT, language INT, name VARCHAR(255));
CREATE TABLE IF NOT EXISTS htblknowledgebasecategoryteams (canedit TINYINT(1), categoryid INT, teamid INT);
CREATE TABLE IF NOT EXISTS htblknowledgebaselang (kbid INT, language INT, message TEXT, name VARCHAR(255));
CREATE TABLE IF NOT EXISTS htblnews (
  newsid INT AUTO_INCREMENT PRIMARY KEY, description TEXT, enabled TINYINT(1), text TEXT, type INT
);
CREATE TABLE IF NOT EXISTS htblnewslang (description TEXT, language INT, newsid INT, text TEXT);

-- reports/dashboard

CREATE TABLE IF NOT EXISTS tsysdbobjects (DBobjName VARCHAR(255), Query TEXT);
CREATE TABLE IF NOT EXISTS tsyshomepage (
  HomepageID INT AUTO_INCREMENT PRIMARY KEY, HomepageQuery VARCHAR(255), PageID INT, Priority INT,
  Showcolor TINYINT(1) NOT NULL DEFAULT 0, Sortorder INT
);
CREATE TABLE IF NOT EXISTS tsyslabeldocs (type VARCHAR(255));
CREATE TABLE IF NOT EXISTS tsyspages (PageID INT PRIMARY KEY, image VARCHAR(255), Pagename VARCHAR(255));
CREATE TABLE IF NOT EXISTS tsysreports (
  AlertType TINYINT(1), ChangedBy VARCHAR(255), ErrorDate DATETIME(3), ExportError TEXT, ExportType INT, LastAlert DATETIME(3),
  LastChanged DATETIME(3), Mailgroup VARCHAR(255),
  Overwrite TINYINT(1), Reportquery VARCHAR(255), Reporttitle VARCHAR(255), ScheduleId INT, Sendmail TINYINT(1),
  SendNow TINYINT(1), Total INT
);
CREATE TABLE IF NOT EXISTS tsyswebcontrols (
  ControlID INT AUTO_INCREMENT PRIMARY KEY, Controlname VARCHAR(255), Custom TINYINT(1) NOT NULL DEFAULT 0,
  Icon VARCHAR(255), Url VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tsyswebtabcontrols (
  TabControlID INT AUTO_INCREMENT PRIMARY KEY, ColumnID INT, ControlID INT, RowID INT, state TEXT, TabID INT
);
CREATE TABLE IF NOT EXISTS tsyswebtabs (
  TabID INT AUTO_INCREMENT PRIMARY KEY, GlobalTabs TINYINT(1), Helpdesk TINYINT(1), PageID INT, Sortorder INT,
  TabName VARCHAR(255), TemplateID INT
);

-- mail

CREATE TABLE IF NOT EXISTS htblemailaccounts (
  accountid INT AUTO_INCREMENT PRIMARY KEY, address VARCHAR(255), aliases TEXT, archivefolder VARCHAR(255),
  authenticationincoming TINYINT(1), authenticationoutgoing TINYINT(1), `default` TINYINT(1), displayname VARCHAR(255),
  errorincoming INT, erroroutgoing INT, inboxfolders TEXT,
  incomingmailserver VARCHAR(255), lastchanged DATETIME(3), lasttried DATETIME(3), noincoming TINYINT(1), nooutgoing TINYINT(1),
  passwordincoming VARCHAR(255), PasswordKeyHash INT, passwordoutgoing VARCHAR(255), protocol INT,
  protocoloutgoing INT, serverport INT, SMTPport INT, SMTPserver VARCHAR(255), sslincoming INT, ssloutgoing INT,
  trashfolder VARCHAR(255), usernameincoming VARCHAR(255), usernameoutgoing VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS htblemailaccountslang (accountid INT, displayname VARCHAR(255), language INT);
CREATE TABLE IF NOT EXISTS htblemailaccountsteams (accountid INT);
CREATE TABLE IF NOT EXISTS htblemailfilters (filterid INT AUTO_INCREMENT PRIMARY KEY, filter TEXT, type INT);
CREATE TABLE IF NOT EXISTS htblemailsetup (
  accepteddomains TEXT, actionlinks TINYINT(1), addnewclient INT, allowkblinks TINYINT(1), cannotaddclient TINYINT(1),
  cannotaddclienttext TEXT, emailprefix VARCHAR(255), footer TEXT, footertype INT, interfacelinkhostname VARCHAR(255),
  interfacelinks TINYINT(1), rejectunknownid TINYINT(1), threshold INT, timeout INT
);
CREATE TABLE IF NOT EXISTS htblemailtemplates (
  templateid INT AUTO_INCREMENT PRIMARY KEY, addnotehistory TINYINT(1), enabled TINYINT(1), name VARCHAR(255),
  outgoing TINYINT(1), replytype INT, subject VARCHAR(255), text TEXT
);
CREATE TABLE IF NOT EXISTS htblemailtemplatesattachements (
  contentid INT, fileid INT, filename VARCHAR(255), mediatype VARCHAR(255), templateid INT
);
CREATE TABLE IF NOT EXISTS htblemailtemplateslang (
  language INT, name VARCHAR(255), subject VARCHAR(255), templateid INT, text TEXT
);
CREATE TABLE IF NOT EXISTS htblemailtemplatespriorities (priority INT, templateid INT);
CREATE TABLE IF NOT EXISTS htblemailtemplatesticketstates (templateid INT, ticketstateid INT);
CREATE TABLE IF NOT EXISTS htblemailtemplatestickettypes (templateid INT, tickettypeid INT);
CREATE TABLE IF NOT EXISTS htblfooterattachements (
  contentid VARCHAR(255), fileid INT, filename VARCHAR(255), mediatype VARCHAR(255), userid INT
);
CREATE TABLE IF NOT EXISTS tsysalertschedule (AlertId VARCHAR(255), LastRun DATETIME(3), ScheduleID INT);
CREATE TABLE IF NOT EXISTS tsyseventalerts (
  AlertID INT AUTO_INCREMENT PRIMARY KEY, Alertname VARCHAR(255), enabled TINYINT(1), Mailgroup VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tsyseventfilter (
  FilterID INT AUTO_INCREMENT PRIMARY KEY, AlertID INT, Compare INT, Comparevalue VARCHAR(255), Operator INT
);
CREATE TABLE IF NOT EXISTS tsyseventignore (
  IgnoreID INT AUTO_INCREMENT PRIMARY KEY, Comment TEXT, Eventcode INT, Sourcename VARCHAR(255),
  UNIQUE KEY (Sourcename, Eventcode)
);
CREATE TABLE IF NOT EXISTS tsysmailconfig (
  Error INT, ErrorText TEXT, LastTried DATETIME(3), Mailnow TINYINT(1), SendAlertreports TINYINT(1),
  SendEventAlerts TINYINT(1), Servername VARCHAR(255), SMTPAuthenticate TINYINT(1), SMTPFROM VARCHAR(255),
  SMTPFROMDisplay VARCHAR(255), SMTPPassword VARCHAR(255), SMTPPasswordKeyHash INT, SMTPPort INT,
  SMTPServer VARCHAR(255), SMTPSSL INT, SMTPUsername VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tsysmailgroups (MailgroupID INT AUTO_INCREMENT PRIMARY KEY, Mailgroup VARCHAR(255), Members TEXT);
CREATE TABLE IF NOT EXISTS tsysschedule (ScheduleID INT, ScheduleName VARCHAR(255));

-- SQL Server's catalogue as the scanning pages join it (reports whose view has an AssetID column)

CREATE OR REPLACE VIEW sysobjects AS SELECT TABLE_NAME AS name, TABLE_NAME AS id, IF(TABLE_TYPE = 'VIEW', 'V', 'U') AS type
  FROM information_schema.TABLES WHERE TABLE_SCHEMA = DATABASE();
CREATE OR REPLACE VIEW syscolumns AS SELECT COLUMN_NAME AS name, TABLE_NAME AS id FROM information_schema.COLUMNS
  WHERE TABLE_SCHEMA = DATABASE();

-- seed rows: what the program needs to start and sign in

INSERT INTO tsysconfig (Config, schemaversion, Firstrun, adminlogin, UpdateCheck, LastUpdateCheck, Reportrefresh, WebsiteAccess, MassEditInfo, DoNotShrinkLogFiles, Qrcodehostname, assetdashboard)
  SELECT 'LSW', 1, 0, 1, 0, NOW(), 0, '', 1, 0, '', 0 FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM tsysconfig);
INSERT INTO webconfig (version) SELECT '0.0.0.0' FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM webconfig);
INSERT INTO tsysupdate (Config) SELECT 1 FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM tsysupdate);
INSERT INTO htblsetup (firstrun, defaulttickettype, defaultpriority, autoassign, assigntocreator, assigntoeditor, assigntype, attachmentsfolder, usecustomfolder, attfolderlogin, attfolderpass, kbenabled, kbagentonly, kbattachmentstop, disablehelpdesk, selectunrelated, selectsamelocation, allowselectotheruser, allowattachments, allowmerging, clientclose, clientsaddemail, shortcuts, showagentnotes, showpriority, ticketshover, pasteventsdeletion, emailtickets)
  SELECT 0, 1, 2, 0, 0, 0, 1, '', 0, '', '', 1, 0, 0, 0, 0, 0, 0, 1, 1, 0, 0, 1, 0, 1, 0, 0, 0 FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM htblsetup);
INSERT INTO htblemailsetup (allowkblinks, cannotaddclient, footertype, interfacelinkhostname, timeout, accepteddomains, addnewclient, cannotaddclienttext, emailprefix, footer, rejectunknownid, threshold, interfacelinks, actionlinks)
  SELECT 0, 0, 1, '', 30, '', 1, '', '', '', 0, 0, 0, 0 FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM htblemailsetup);
INSERT INTO htbllook (customheader, singlebg, colorbg, colorgradient1, colorgradient2, colortext, font, name, showname, nameshadow, tabcolor, tabtext, selectedtabcolor, selectedtabtext)
  SELECT 0, 0, '', '', '', '', '', '', 0, 0, '', '', '', '' FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM htbllook);
INSERT INTO tsyscustomlayout (showloginheader, loginheaderheight, loginheaderimg, loginheadercolor, loginlogo, showloginfooter, loginfooterheight, loginfooterimg, loginfootercolor, loginfootertext, loginfootertextcolor, showloginmessage, loginmessage, loginmessagecolor, loginmessageposition)
  SELECT 0, 0, '', '', '', 0, 0, '', '', '', '', 0, '', '', 1 FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM tsyscustomlayout);
-- the built-in admin (userid 0: real users have userid > 0, system notes use -1)
SET SESSION sql_mode = CONCAT(@@SESSION.sql_mode, ',NO_AUTO_VALUE_ON_ZERO');
INSERT INTO htblusers (userid, userdomain, username, name, language, firstdayofweek)
  SELECT 0, '..', 'Unauthenticated', 'Built-in admin', 1, 1 FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM htblusers WHERE userdomain = '..' AND username = 'Unauthenticated');

-- helpdesk lookups: the custom field types of Enums.CustomFieldType; English (Enums.Language.Eng = 1) as the default language; the ticket type and priority
-- htblsetup names as defaults; the states of Enums.DefaultState (1 Closed, the closed taskstate; 2 Open, the
-- state new tickets get); source 1, which a ticket gets when none is chosen; one event type for the calendar;
-- one team, the ticket type's, with the built-in admin as its agent; the default zone's business hours
-- (Mon-Fri 08:00-17:00), which the settings page and the SLA times read
INSERT INTO htblcustomfieldtypes (typeid, typename)
  SELECT * FROM (SELECT 0 AS id, 'Textbox' AS n UNION ALL SELECT 1, 'Textarea' UNION ALL SELECT 2, 'Date' UNION ALL SELECT 3, 'Checkbox'
    UNION ALL SELECT 4, 'Combobox' UNION ALL SELECT 5, 'Radiobuttons' UNION ALL SELECT 6, 'Hyperlink' UNION ALL SELECT 7, 'Currency'
    UNION ALL SELECT 8, 'Numeric' UNION ALL SELECT 9, 'Time' UNION ALL SELECT 10, 'Color Combobox' UNION ALL SELECT 11, 'DateTime'
    UNION ALL SELECT 12, 'Multi Select') s WHERE NOT EXISTS (SELECT 1 FROM htblcustomfieldtypes);
INSERT INTO htbllanguages (languageid, code, name, englishname, enabled, isdefault)
  SELECT 1, 'en-US', 'English', 'English', 1, 1 FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM htbllanguages);
INSERT INTO htbltickettypes (tickettypeid, typename, icon, color, enabled, replacementid, agentview, clientview, showtoclient, addccusers, initialpriority, initialdescription, extraticketoptions, teamid, notetype, ignoredefaultstate, timeworked)
  SELECT 1, 'General', '', '#3366cc', 1, 0, 1, 1, 1, 0, 0, 2, 2, 1, 1, 0, 1 FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM htbltickettypes);
INSERT INTO htblticketstates (ticketstateid, statename, color, taskstate, replacementid, isdefault, agentview, clientview, showtoclient, sortorder, description, clientreplies, trackaswork)
  SELECT * FROM (SELECT 1 AS id, 'Closed' AS n, '#999999' AS c, 1 AS t, 0 AS r, 0 AS d, 1 AS a, 1 AS cv, 1 AS sc, 4 AS o, '' AS ds, 0 AS cr, 1 AS tw
    UNION ALL SELECT 2, 'Open', '#33cc33', 0, 0, 1, 1, 1, 1, 1, '', 0, 1 UNION ALL SELECT 3, 'In Progress', '#ff9900', 0, 0, 0, 1, 1, 1, 2, '', 0, 1
    UNION ALL SELECT 4, 'Awaiting Reply', '#3399ff', 0, 0, 0, 1, 1, 1, 3, '', 0, 1) s
  WHERE NOT EXISTS (SELECT 1 FROM htblticketstates);
INSERT INTO htblpriorities (priority, name, color, sortorder)
  SELECT * FROM (SELECT 1 AS id, 'Low' AS n, '#99cc99' AS c, 1 AS o UNION ALL SELECT 2, 'Normal', '#ffcc00', 2 UNION ALL SELECT 3, 'High', '#ff3333', 3) s
  WHERE NOT EXISTS (SELECT 1 FROM htblpriorities);
INSERT INTO htblsource (sourceid, name, icon, description)
  SELECT 1, 'Manual', '', '' FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM htblsource);
INSERT INTO htblscheduletypes (typeid, name, color, agentavailable, `default`)
  SELECT 1, 'Appointment', '#3366cc', 0, 1 FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM htblscheduletypes);
INSERT INTO htblteams (teamid, teamname, color) SELECT 1, 'Helpdesk', '#3366cc' FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM htblteams);
INSERT INTO htbltickettypeteams (teamid, tickettypeid) SELECT 1, 1 FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM htbltickettypeteams);
INSERT INTO htblagents (agentid, userid, active) SELECT 1, 0, 1 FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM htblagents WHERE userid = 0);
INSERT INTO htblagentteam (agentid, teamid, webroleid) SELECT 1, 1, 1 FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM htblagentteam);
INSERT INTO htblzones (name, timezone, country, dateformat, `default`, mon, tue, wed, thu, fri, sat, sun, mon2, tue2, wed2, thu2, fri2, sat2, sun2,
    monnot, tuenot, wednot, thunot, frinot, satnot, sunnot)
  SELECT 'Default', '', '', '', 1, '1900-01-01 08:00', '1900-01-01 08:00', '1900-01-01 08:00', '1900-01-01 08:00', '1900-01-01 08:00',
    '1900-01-01 08:00', '1900-01-01 08:00', '1900-01-01 17:00', '1900-01-01 17:00', '1900-01-01 17:00', '1900-01-01 17:00', '1900-01-01 17:00',
    '1900-01-01 17:00', '1900-01-01 17:00', 0, 0, 0, 0, 0, 1, 1 FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM htblzones);
-- the report a user without asset rights gets on his helpdesk tab (WebUser.SetUserData reads the first one)
INSERT INTO htblreports (reportid, title, reporttitle) SELECT 1, 'My teammates', 'My teammates' FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM htblreports);
-- the web role of the sign-in stand-in's group "Helpdesk agents" (stubs/SignIn/accounts.json): Access Asset Management
INSERT INTO tsysroles (roleid, name) SELECT 1, 'Helpdesk agents' FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM tsysroles);
INSERT INTO tsysrolepermissions (roleid, permissionid) SELECT 1, 1 FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM tsysrolepermissions);
INSERT INTO tsysrolemembers (roleid, member) SELECT 1, 'Helpdesk agents' FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM tsysrolemembers);
-- asset states (1 is active, as the code's SQL tests), the twenty custom fields the asset pages list in order,
-- and the relation types the code names: 12 a user of an asset, 14 an asset in a location
INSERT INTO tblstate (State, Statename) SELECT * FROM (SELECT 1 AS s, 'Active' AS n UNION ALL SELECT 2, 'Non-active') s
  WHERE NOT EXISTS (SELECT 1 FROM tblstate);
INSERT INTO tsyscustomnames (Customname, Displayname, Type, `Values`)
  SELECT CONCAT('Custom', n), '', 0, '' FROM (SELECT 1 n UNION SELECT 2 UNION SELECT 3 UNION SELECT 4 UNION SELECT 5 UNION SELECT 6 UNION SELECT 7
    UNION SELECT 8 UNION SELECT 9 UNION SELECT 10 UNION SELECT 11 UNION SELECT 12 UNION SELECT 13 UNION SELECT 14 UNION SELECT 15 UNION SELECT 16
    UNION SELECT 17 UNION SELECT 18 UNION SELECT 19 UNION SELECT 20) x WHERE NOT EXISTS (SELECT 1 FROM tsyscustomnames);
INSERT INTO tsysassetrelationtypes (RelationTypeID, Name, ReverseName, RelationTypeIcon10, RelationTypeIcon16)
  SELECT * FROM (SELECT 12 AS id, 'Is used by' AS n, 'Uses' AS r, 'user10.png' AS i10, 'user16.png' AS i16
    UNION ALL SELECT 14, 'Contains', 'Is located in', 'map10.png', 'map16.png') s WHERE NOT EXISTS (SELECT 1 FROM tsysassetrelationtypes);
-- asset types the code names by number: -1 Windows (OS pages), 13 Mac (the hardwaremac pages),
-- 21 VMware server (AssetType.Vmwareserver), 66 location (the location page)
INSERT INTO tsysassettypes (AssetType, AssetTypename, AssetTypeIcon10, AssetTypeIcon16, AssetTypeIcon48)
  SELECT * FROM (SELECT -1 AS t, 'Windows' AS n, 'windows10.png' AS i10, 'Windows16.png' AS i16, 'computerbig.png' AS i48
    UNION ALL SELECT 13, 'Mac', '', '', '' UNION ALL SELECT 21, 'VMware server', '', '', ''
    UNION ALL SELECT 66, 'Location', 'location10.png', 'map16.png', 'map48.png') s WHERE NOT EXISTS (SELECT 1 FROM tsysassettypes);
-- the four global credentials the credentials page lists by name and the wizard sets by Credtype (empty until set)
INSERT INTO tsyscredentials (Credname, Username, Password, Credtype, Blank, Flags, GlobalKey)
  SELECT * FROM (SELECT 'Global Windows' AS n, '' AS u, '' AS p, 1 AS t, 1 AS b, 0 AS f, 1 AS g UNION ALL SELECT 'Global SNMP', '', '', 2, 1, 0, 1
    UNION ALL SELECT 'Global SSH', '', '', 3, 1, 0, 1 UNION ALL SELECT 'Global VMWare', '', '', 4, 1, 0, 1) s
  WHERE NOT EXISTS (SELECT 1 FROM tsyscredentials WHERE GlobalKey = 1);-- the reports the default dashboard of a new user shows (WebUser.AddUserRecord), under the titles it gives them
INSERT INTO tsysreports (Reportquery, Reporttitle, LastChanged)
  SELECT * FROM (SELECT 'web40repallservers' AS q, 'Server: All servers' AS t, NOW() AS d
    UNION ALL SELECT 'web40repsoftchangeslast24h', 'Software: Changes in the last 24 hours', NOW()
    UNION ALL SELECT 'web50repallscanningerrors', 'Error: All scanning errors', NOW()) s WHERE NOT EXISTS (SELECT 1 FROM tsysreports);

-- dashboard: the widgets (tsysWebControls, by the ControlIDs WebUser gives a new user's tabs) and the built-in pages 1-7
INSERT INTO tsyswebcontrols (ControlID, Controlname, Icon, Url)
  SELECT * FROM (SELECT 1 AS id, 'Alert reports' AS n, 'images/widgets/reports.png' AS i, 'Widgets/DashBoard.aspx' AS u
    UNION ALL SELECT 2, 'Users by department', 'images/widgets/users.png', 'Widgets/UserDepartments.aspx'
    UNION ALL SELECT 4, 'Software publishers', 'images/widgets/software.png', 'Widgets/PublisherOverview.aspx'
    UNION ALL SELECT 5, 'Computer models', 'images/widgets/computer.png', 'Widgets/compmodel.aspx'
    UNION ALL SELECT 6, 'Manufacturers', 'images/widgets/manufacturer.png', 'Widgets/ManufacturerOverview.aspx'
    UNION ALL SELECT 9, 'IP locations', 'images/widgets/network.png', 'Widgets/IPLocations.aspx'
    UNION ALL SELECT 10, 'Security advisories', 'images/widgets/security.png', 'Widgets/securityadvisory.aspx'
    UNION ALL SELECT 11, 'News', 'images/widgets/news.png', 'Widgets/news.aspx'
    UNION ALL SELECT 12, 'Windows versions', 'images/widgets/windows.png', 'Widgets/WindowsOS.aspx'
    UNION ALL SELECT 13, 'Scan status', 'images/widgets/scan.png', 'Widgets/scanstatus.aspx'
    UNION ALL SELECT 14, 'Web note', 'images/widgets/note.png', 'Widgets/note.aspx'
    UNION ALL SELECT 20, 'Report', 'images/widgets/report.png', 'Widgets/onereport.aspx'
    UNION ALL SELECT 22, 'Bookmarks', 'images/widgets/bookmarks.png', 'Widgets/bookmarks.aspx'
    UNION ALL SELECT 31, 'My tickets', 'images/widgets/tickets.png', 'Widgets/Tickets.aspx'
    UNION ALL SELECT 32, 'Tasks', 'images/widgets/tasks.png', 'Widgets/Tasks.aspx'
    UNION ALL SELECT 33, 'Monthly tickets', 'images/widgets/calendar.png', 'Widgets/MonthlyTickets.aspx'
    UNION ALL SELECT 34, 'Time chart', 'images/widgets/chart.png', 'Widgets/TimeChart.aspx'
    UNION ALL SELECT 39, 'Ticket state summary', 'images/widgets/states.png', 'Widgets/StateSummary.aspx') s
  WHERE NOT EXISTS (SELECT 1 FROM tsyswebcontrols);
INSERT INTO tsyspages (PageID, Pagename, image)
  SELECT * FROM (SELECT 1 AS id, 'Main page' AS n, 'home.png' AS i UNION ALL SELECT 2, 'Software', 'software.png'
    UNION ALL SELECT 3, 'Hardware', 'hardware.png' UNION ALL SELECT 4, 'Servers', 'server.png' UNION ALL SELECT 5, 'General', 'general.png'
    UNION ALL SELECT 6, 'Active Directory', 'users.png' UNION ALL SELECT 7, 'Warranty', 'warranty.png') s WHERE NOT EXISTS (SELECT 1 FROM tsyspages);
-- deployment: the step kinds (1 installer, 3 kill process and 4 script as the step dialog tests them) and the conditions a step can test
INSERT INTO tsyspackagesteptypes (StepType, StepTypeName)
  SELECT * FROM (SELECT 1 AS t, 'Installer' AS n UNION ALL SELECT 2, 'Command' UNION ALL SELECT 3, 'KillProcess' UNION ALL SELECT 4, 'Script'
    UNION ALL SELECT 5, 'Condition' UNION ALL SELECT 6, 'MSIUninstaller') s WHERE NOT EXISTS (SELECT 1 FROM tsyspackagesteptypes);
INSERT INTO tsyspackageconditiontypes (ConditionTypeID, TypeName)
  SELECT * FROM (SELECT 1 AS t, 'File' AS n UNION ALL SELECT 2, 'Registry' UNION ALL SELECT 3, 'Software' UNION ALL SELECT 4, 'Operating system') s
  WHERE NOT EXISTS (SELECT 1 FROM tsyspackageconditiontypes);
INSERT INTO tsyspackageconditionnames (ConditionNameID, ConditionTypeID, ConditionName)
  SELECT * FROM (SELECT 1 AS id, 1 AS t, 'Exists' AS n UNION ALL SELECT 2, 1, 'Does not exist' UNION ALL SELECT 3, 2, 'Exists'
    UNION ALL SELECT 4, 2, 'Does not exist' UNION ALL SELECT 5, 2, 'Equals' UNION ALL SELECT 6, 3, 'Installed' UNION ALL SELECT 7, 3, 'Not installed'
    UNION ALL SELECT 8, 4, 'Is' UNION ALL SELECT 9, 4, 'Is not') s WHERE NOT EXISTS (SELECT 1 FROM tsyspackageconditionnames);
INSERT INTO htblknowledgebasecategories (categoryid, color, name, useraccess) SELECT 1, '#3366cc', 'General', 1 FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM htblknowledgebasecategories);
INSERT INTO htblknowledgebasecategoryteams (canedit, categoryid, teamid) SELECT 1, 1, 1 FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM htblknowledgebasecategoryteams);
