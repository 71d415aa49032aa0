-- Database schema of the console (MariaDB 10.11, lower_case_table_names=1, utf8mb4_general_ci).
-- Every table and column the program's SQL names, in plain form; seed rows at the end.
-- Stored procedures the reports call (web50*) are not in this file.
SET NAMES utf8mb4 COLLATE utf8mb4_general_ci;
ALTER DATABASE CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci;

-- assets

CREATE TABLE IF NOT EXISTS tblassetcustom (AssetID INT, dmidecodeerror TINYINT(1), State INT);
CREATE TABLE IF NOT EXISTS tblassetgrouplink (AssetGroupID INT, AssetID INT);
CREATE TABLE IF NOT EXISTS tblassetgroups (
  AssetGroupID INT AUTO_INCREMENT PRIMARY KEY, AssetGroup VARCHAR(255), Builtin TINYINT(1), Dynamic TINYINT(1)
);
CREATE TABLE IF NOT EXISTS tblassetrelations (
  RelationID INT AUTO_INCREMENT PRIMARY KEY, AssetID INT, ChildAssetID INT, KeyField VARCHAR(255), ParentAssetID INT,
  posX INT, posY INT, rootasset TINYINT(1), Type INT
);
CREATE TABLE IF NOT EXISTS tblassets (
  AssetID INT AUTO_INCREMENT PRIMARY KEY, AssetName VARCHAR(255), Assettype INT, Description VARCHAR(255),
  DisplayName VARCHAR(255), Domain VARCHAR(255), Icon VARCHAR(255), IPAddress VARCHAR(255),
  IPaddressString VARCHAR(255), Lastseen DATETIME, LocationID INT, Name VARCHAR(255), OScode VARCHAR(255), SP INT,
  State INT, Userdomain VARCHAR(255), Username VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tblassetuserrelations (AssetID INT, Type INT, Userdomain VARCHAR(255), Username VARCHAR(255));
CREATE TABLE IF NOT EXISTS tblautorunhist (
  Action INT, AssetID INT, AutorunUNI INT, Lastchanged DATETIME, Trackercode VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tblautorununi (AutorunUNI INT, Caption VARCHAR(255), Command VARCHAR(255));
CREATE TABLE IF NOT EXISTS tblclients (AssetType INT, clientname VARCHAR(255));
CREATE TABLE IF NOT EXISTS tblcomputers (AssetID INT, Assetname VARCHAR(255), Compimage VARCHAR(255), FQDN VARCHAR(255));
CREATE TABLE IF NOT EXISTS tblcplogoninfo (AssetID INT, Domain VARCHAR(255), Username VARCHAR(255));
CREATE TABLE IF NOT EXISTS tblgroupshist (Action INT, GroupID INT, Lastchanged DATETIME, Trackercode VARCHAR(255));
CREATE TABLE IF NOT EXISTS tblgroupuni (GroupID INT, Name VARCHAR(255));
CREATE TABLE IF NOT EXISTS tblhistory (
  AssetID INT, Item VARCHAR(255), LastChanged DATETIME, Selected TINYINT(1), Trackercode VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tblidecontrollerhist (
  Action INT, AssetID INT, Caption VARCHAR(255), Lastchanged DATETIME, trackercode VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tblieactivexhist (
  Action INT, AssetID INT, Codebase VARCHAR(255), Lastchanged DATETIME, trackercode VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tbliebarshist (
  Action INT, AssetID INT, Control VARCHAR(255), Item VARCHAR(255), Lastchanged DATETIME, trackercode VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tbliebhohist (
  Action INT, AssetID INT, Control VARCHAR(255), Lastchanged DATETIME, trackercode VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tblieextensionshist (
  Action INT, AssetID INT, Buttontext VARCHAR(255), Control VARCHAR(255), Lastchanged DATETIME,
  trackercode VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tbllicenses_online (Nr_assets INT);
CREATE TABLE IF NOT EXISTS tblmonitorhist (
  Action INT, AssetID INT, Lastchanged DATETIME, MonitorManufacturer VARCHAR(255), MonitorModel VARCHAR(255),
  trackercode VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tblntlog (Eventcode INT, EventlogID INT, Eventtype INT, MessageID INT, SourcenameID INT);
CREATE TABLE IF NOT EXISTS tblntlogmessage (Message TEXT, MessageID INT);
CREATE TABLE IF NOT EXISTS tblntlogsource (Sourcename VARCHAR(255), SourcenameID INT);
CREATE TABLE IF NOT EXISTS tblphysicalmemoryarrayhist (
  Action INT, AssetID INT, Lastchanged DATETIME, MaxCapacity DECIMAL(20,0), MemoryDevices INT,
  trackercode VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tblphysicalmemoryhist (
  Action INT, AssetID INT, Capacity DOUBLE, DeviceLocator VARCHAR(255), Lastchanged DATETIME, trackercode VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tblproperties (scanname VARCHAR(255), Value TEXT);
CREATE TABLE IF NOT EXISTS tblquickfixengineeringhist (Action INT, AssetID INT, QFEID INT, Trackercode VARCHAR(255));
CREATE TABLE IF NOT EXISTS tblquickfixengineeringuni (Description VARCHAR(255), HotFixID VARCHAR(255), QFEID INT);
CREATE TABLE IF NOT EXISTS tblscanqueue (servername VARCHAR(255));
CREATE TABLE IF NOT EXISTS tblshareshist (
  Action INT, AssetID INT, Lastchanged DATETIME, ShareUniqueID INT, Trackercode VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tblsharesuni (Caption VARCHAR(255), Name VARCHAR(255), Path VARCHAR(255), ShareUniqueID INT, Type INT);
CREATE TABLE IF NOT EXISTS tblsoftwarehist (
  Action INT, AssetID INT, Installdate DATETIME, softid INT, softwareVersion VARCHAR(255), Trackercode VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tblsoftwareuni (SoftID INT, softwarename VARCHAR(255), SoftwarePublisher VARCHAR(255));
CREATE TABLE IF NOT EXISTS tblstate (State INT, Statename VARCHAR(255));
CREATE TABLE IF NOT EXISTS tblusersingrouphist (
  Action INT, AssetID INT, Domainname VARCHAR(255), Groupname VARCHAR(255), Lastchanged DATETIME,
  trackercode VARCHAR(255), Username VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tblwarranty (AssetId INT, LastWarrantySuccess DATETIME);
CREATE TABLE IF NOT EXISTS tblwindowsactivation (AssetID INT, Dateseen DATETIME);
CREATE TABLE IF NOT EXISTS tsysassetrelationtypes (
  Name VARCHAR(255), RelationTypeIcon10 VARCHAR(255), RelationTypeIcon16 VARCHAR(255), RelationTypeID INT,
  ReverseName VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tsysassettypes (
  AssetType INT, AssetTypeIcon10 VARCHAR(255), AssetTypeIcon16 VARCHAR(255), AssetTypename VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tsysiplocations (IPLocation VARCHAR(255), LocationID INT);
CREATE TABLE IF NOT EXISTS tsysos (Image VARCHAR(255), OScode VARCHAR(255), OSname VARCHAR(255), Sortorder INT);
CREATE TABLE IF NOT EXISTS tsyssqllicensetypes (LicenseType VARCHAR(255), LicenseTypeName VARCHAR(255));

-- users

CREATE TABLE IF NOT EXISTS htblagentconfig (
  agentid INT, emailonagentupdate TINYINT(1), emailonassigned TINYINT(1), emailonclientupdate TINYINT(1),
  emailoncreation TINYINT(1), emailonmyupdate TINYINT(1), emailonstatechange TINYINT(1)
);
CREATE TABLE IF NOT EXISTS htblagents (
  agentid INT AUTO_INCREMENT PRIMARY KEY, active TINYINT(1), disabledbysystem TINYINT(1), footer TEXT, userid INT
);
CREATE TABLE IF NOT EXISTS htblagentteam (agentid INT, teamid INT, webroleid INT);
CREATE TABLE IF NOT EXISTS htblemailverification (email VARCHAR(255), userid INT);
CREATE TABLE IF NOT EXISTS htblshownclientrelations (RelationTypeID INT);
CREATE TABLE IF NOT EXISTS htblteams (
  teamid INT AUTO_INCREMENT PRIMARY KEY, color VARCHAR(255), img VARCHAR(255), teamname VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS htblteamslang (language INT, teamid INT, teamname VARCHAR(255));
CREATE TABLE IF NOT EXISTS htblusers (
  userid INT AUTO_INCREMENT PRIMARY KEY, address VARCHAR(255), addressLock TINYINT(1), company VARCHAR(255),
  companyLock TINYINT(1), department VARCHAR(255), departmentLock TINYINT(1), description VARCHAR(255),
  descriptionLock TINYINT(1), email VARCHAR(255), emailLock TINYINT(1), fax VARCHAR(255), faxLock TINYINT(1),
  firstdayofweek INT, img VARCHAR(255), info TEXT, language INT DEFAULT 1, metrocolor VARCHAR(255),
  mobile VARCHAR(255), mobileLock TINYINT(1), name VARCHAR(255), nameLock TINYINT(1), password VARCHAR(255),
  roleid INT, telephone VARCHAR(255), telephoneLock TINYINT(1), upn VARCHAR(255), userdomain VARCHAR(255),
  username VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS htblzones (
  zoneid INT AUTO_INCREMENT PRIMARY KEY, country VARCHAR(255), dateformat VARCHAR(255), `default` TINYINT(1),
  name VARCHAR(255), timezone VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tbladusers (
  City VARCHAR(255), Company VARCHAR(255), Country VARCHAR(255), Department VARCHAR(255), Description VARCHAR(255),
  Displayname VARCHAR(255), Email VARCHAR(255), Fax VARCHAR(255), Mobile VARCHAR(255), OU VARCHAR(255),
  Street VARCHAR(255), Telephone VARCHAR(255), Userdomain VARCHAR(255), Username VARCHAR(255), Zip VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tsysadmins (AdminName VARCHAR(255));
CREATE TABLE IF NOT EXISTS tsyspermissions (name VARCHAR(255), permissionid INT);
CREATE TABLE IF NOT EXISTS tsysrolepermissions (permissionid INT, roleid INT);
CREATE TABLE IF NOT EXISTS tsysroles (roleid INT AUTO_INCREMENT PRIMARY KEY, name VARCHAR(255));
CREATE TABLE IF NOT EXISTS tsysuseractions (ActionID INT);
CREATE TABLE IF NOT EXISTS tsyswebroles (AuthID INT);
CREATE TABLE IF NOT EXISTS tsyswebusers (
  PageID INT AUTO_INCREMENT PRIMARY KEY, dateformat VARCHAR(255), sortascending TINYINT(1) DEFAULT 0,
  username VARCHAR(255)
);

-- helpdesk

CREATE TABLE IF NOT EXISTS hd_ticket (customer INT, demo TINYINT(1), ticketid INT);
CREATE TABLE IF NOT EXISTS htblassignexclusions (assignexclusionid INT AUTO_INCREMENT PRIMARY KEY, type INT, typeid INT);
CREATE TABLE IF NOT EXISTS htblattachements (
  attachmentid INT AUTO_INCREMENT PRIMARY KEY, contentid INT, fileid INT, filename VARCHAR(255), noteid INT
);
CREATE TABLE IF NOT EXISTS htblautomaticclose (
  autocloseid INT AUTO_INCREMENT PRIMARY KEY, day1 TINYINT(1), day2 TINYINT(1), day3 TINYINT(1), lastedited DATETIME,
  mail1 VARCHAR(255), mail2 VARCHAR(255), message1 TEXT, message2 TEXT, time1 INT, time2 INT, time3 INT
);
CREATE TABLE IF NOT EXISTS htblautomaticcloselang (autocloseid INT, language INT, message1 TEXT, message2 TEXT);
CREATE TABLE IF NOT EXISTS htblautomaticcloseticketstates (autocloseid INT, ticketstateid INT);
CREATE TABLE IF NOT EXISTS htblautomaticclosetickettypes (autocloseid INT, tickettypeid INT);
CREATE TABLE IF NOT EXISTS htblcustomfields (
  fieldid INT AUTO_INCREMENT PRIMARY KEY, labeltext VARCHAR(255), name VARCHAR(255), type INT
);
CREATE TABLE IF NOT EXISTS htblcustomfieldslang (fieldid INT, labeltext VARCHAR(255), language INT, name VARCHAR(255));
CREATE TABLE IF NOT EXISTS htblcustomfieldvaluelinks (fieldid INT, fieldvalueid INT, parentfieldid INT);
CREATE TABLE IF NOT EXISTS htblcustomfieldvalues (
  fieldvalueid INT AUTO_INCREMENT PRIMARY KEY, color VARCHAR(255), color2 VARCHAR(255), fieldid INT,
  value VARCHAR(255), visible TINYINT(1)
);
CREATE TABLE IF NOT EXISTS htblcustomticketfilters (filterid INT AUTO_INCREMENT PRIMARY KEY, title VARCHAR(255), userid INT);
CREATE TABLE IF NOT EXISTS htbldeadlines (time INT);
CREATE TABLE IF NOT EXISTS htbleventinfochecks (AgentID INT, InfoID INT);
CREATE TABLE IF NOT EXISTS htbleventreminders (agentid INT, Checked TINYINT(1), eventid INT, NextReminder DATETIME);
CREATE TABLE IF NOT EXISTS htblfiles (
  fileid INT AUTO_INCREMENT PRIMARY KEY, bithash VARCHAR(255), uid VARCHAR(255),
  uploaded DATETIME DEFAULT CURRENT_TIMESTAMP
);
CREATE TABLE IF NOT EXISTS htblhistory (
  histid INT AUTO_INCREMENT PRIMARY KEY, action TEXT, agentid INT, agentid2 INT,
  date DATETIME DEFAULT CURRENT_TIMESTAMP, fieldid INT, luceneadded TINYINT(1) DEFAULT 0, noteid INT, priority INT,
  scheduleid INT, status INT, teamid INT, ticketid INT, ticketstateid INT, tickettypeid INT, type INT, typeid INT,
  userid INT, userid2 INT
);
CREATE TABLE IF NOT EXISTS htbllook (
  colorbg VARCHAR(255), colorgradient1 VARCHAR(255), colorgradient2 VARCHAR(255), colortext VARCHAR(255),
  customheader TINYINT(1), font VARCHAR(255), name VARCHAR(255), nameshadow TINYINT(1), selectedtabcolor VARCHAR(255),
  selectedtabtext VARCHAR(255), showname TINYINT(1), singlebg TINYINT(1), tabcolor VARCHAR(255), tabtext VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS htblnotehistory (date DATETIME, note TEXT, noteid INT, userid INT);
CREATE TABLE IF NOT EXISTS htblnotes (
  noteid INT AUTO_INCREMENT PRIMARY KEY, date DATETIME, note TEXT, notetype INT, ticketid INT, timeworked INT,
  userid INT
);
CREATE TABLE IF NOT EXISTS htbloldticketdata (changed DATETIME, description TEXT, subject VARCHAR(255), ticketid INT, userid INT);
CREATE TABLE IF NOT EXISTS htbloldticketsubjects (changed DATETIME, subject VARCHAR(255), ticketid INT, userid INT);
CREATE TABLE IF NOT EXISTS htblpriorities (color VARCHAR(255), name VARCHAR(255), priority INT, sortorder INT);
CREATE TABLE IF NOT EXISTS htblprioritieslang (language INT, name VARCHAR(255), priority INT);
CREATE TABLE IF NOT EXISTS htblreports (
  reportid INT AUTO_INCREMENT PRIMARY KEY, report TEXT, reporttitle VARCHAR(255), state VARCHAR(255),
  title VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS htblreportslang (language INT, reportid INT, title VARCHAR(255));
CREATE TABLE IF NOT EXISTS htblsavedcustomfilters (userid INT);
CREATE TABLE IF NOT EXISTS htblschedule (
  scheduleid INT AUTO_INCREMENT PRIMARY KEY, allday TINYINT(1), alteredby VARCHAR(255), createdby VARCHAR(255),
  date DATETIME, description TEXT, enddate DATETIME, public TINYINT(1), reminder INT, status INT, ticketid INT,
  title VARCHAR(255), typeid INT
);
CREATE TABLE IF NOT EXISTS htblscheduleagents (
  agentid INT, editAllowed TINYINT(1), nextreminder DATETIME, scheduleid INT, status INT
);
CREATE TABLE IF NOT EXISTS htblscheduleinfo (
  infoid INT AUTO_INCREMENT PRIMARY KEY, agentid INT, datechanged DATETIME DEFAULT CURRENT_TIMESTAMP, infotype INT,
  scheduleid INT, userid INT
);
CREATE TABLE IF NOT EXISTS htblschedulerepeat (
  repeatid INT AUTO_INCREMENT PRIMARY KEY, amount INT, day INT, dayofmonth TINYINT(1), enddate DATETIME, ends INT,
  occurrences INT, repeattype INT, scheduleid INT, weekdays INT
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
CREATE TABLE IF NOT EXISTS htblshortcuts (effect VARCHAR(255), keyid INT);
CREATE TABLE IF NOT EXISTS htblshortcutslang (effect VARCHAR(255), keyid INT, language INT);
CREATE TABLE IF NOT EXISTS htblsla (
  slaid INT AUTO_INCREMENT PRIMARY KEY, enabled TINYINT(1), hours INT, initial DATETIME, name VARCHAR(255),
  resolved DATETIME, sortorder INT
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
  ticketid INT AUTO_INCREMENT PRIMARY KEY, agentid INT, autoclose TINYINT(1), date DATETIME, deadline DATETIME,
  flagged TINYINT(1), flaggeddate DATETIME, fromuserid INT, histid INT, ispersonal TINYINT(1), priority INT,
  resolvecalc INT, slabusiness INT, slainitial DATETIME, slaname VARCHAR(255), slaresolved DATETIME, sourceid INT,
  spam TINYINT(1), subject VARCHAR(255), ticketstateid INT, tickettypeid INT, updated DATETIME, userid_lastnote INT,
  websitechange TINYINT(1)
);
CREATE TABLE IF NOT EXISTS htblticketasset (assetid INT, ticketid INT);
CREATE TABLE IF NOT EXISTS htblticketcustomfield (data TEXT, fieldid INT, ticketid INT, tickettypefieldid INT);
CREATE TABLE IF NOT EXISTS htblticketstates (
  ticketstateid INT AUTO_INCREMENT PRIMARY KEY, color VARCHAR(255), statename VARCHAR(255), taskstate TINYINT(1)
);
CREATE TABLE IF NOT EXISTS htblticketstateslang (language INT, statename VARCHAR(255), ticketstateid INT);
CREATE TABLE IF NOT EXISTS htblticketsubscribers (
  subscriberid INT AUTO_INCREMENT PRIMARY KEY, agentid INT, ticketid INT, type INT
);
CREATE TABLE IF NOT EXISTS htblticketteam (teamid INT, ticketid INT);
CREATE TABLE IF NOT EXISTS htbltickettypecustomfield (
  tickettypecustomfieldid INT AUTO_INCREMENT PRIMARY KEY, agentOnly TINYINT(1), collapsed TINYINT(1), fieldid INT,
  linked TINYINT(1), orderindex TINYINT UNSIGNED, requiredOnClosing TINYINT(1), requiredOnCreation TINYINT(1),
  tickettypeid INT
);
CREATE TABLE IF NOT EXISTS htbltickettypes (
  tickettypeid INT AUTO_INCREMENT PRIMARY KEY, agentid INT, enabled TINYINT(1), icon VARCHAR(255),
  typename VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS htbltickettypeslang (language INT, tickettypeid INT, typename VARCHAR(255));
CREATE TABLE IF NOT EXISTS htbltickettypeteams (teamid INT, tickettypeid INT);
CREATE TABLE IF NOT EXISTS htblticketuserrelation (ticketid INT, userid INT);

-- configuration

CREATE TABLE IF NOT EXISTS agentlicensing (
  agentlicensequantity INT, agentlicensestatus VARCHAR(255), agentOrderedby VARCHAR(255),
  agentOrderedbyuserid VARCHAR(255), agentorderreference VARCHAR(255), agentvaliddays INT, agentvalidto DATETIME,
  licenseid VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS configurationoverview (
  Agent_LicenseKey VARCHAR(255), agentorderreference VARCHAR(255), licenseid VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS services (
  active TINYINT(1), date DATETIME, dateupdate DATETIME, serievalue VARCHAR(255), servername VARCHAR(255),
  servicename VARCHAR(255), version VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tsysasservers (
  Servername VARCHAR(255) PRIMARY KEY, activescanning TINYINT(1), AssetGroupsScannow TINYINT(1),
  Currentuser VARCHAR(255), Day1rep TINYINT(1), Day2rep TINYINT(1), Day3rep TINYINT(1), Day4rep TINYINT(1),
  Day5rep TINYINT(1), Day6rep TINYINT(1), Day7rep TINYINT(1), DNSName VARCHAR(255), DomainName VARCHAR(255),
  enableWarrantyScanning TINYINT(1), EndIP VARCHAR(255), IPscannow TINYINT(1), IPscanThreads INT, IsDomain TINYINT(1),
  Listenport INT, mailserver TINYINT(1), StartIP VARCHAR(255), version VARCHAR(255), workgroupscanning TINYINT(1)
);
CREATE TABLE IF NOT EXISTS tsysconfig (
  adminlogin TINYINT(1), assetstate VARCHAR(255), Config VARCHAR(255), DoNotShrinkLogFiles TINYINT(1),
  Firstrun TINYINT(1), LastUpdateCheck DATETIME, MassEditInfo TINYINT(1), Qrcodehostname VARCHAR(255),
  Reportrefresh INT, schemaversion INT, UpdateCheck TINYINT(1), WebsiteAccess VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tsyscustomlayout (
  loginfootercolor VARCHAR(255), loginfooterheight INT, loginfooterimg VARCHAR(255), loginfootertext TEXT,
  loginfootertextcolor VARCHAR(255), loginheadercolor VARCHAR(255), loginheaderheight INT, loginheaderimg VARCHAR(255),
  loginlogo VARCHAR(255), loginmessage TEXT, loginmessagecolor VARCHAR(255), loginmessageposition INT,
  showloginfooter TINYINT(1), showloginheader TINYINT(1), showloginmessage TINYINT(1)
);
CREATE TABLE IF NOT EXISTS tsyscustomnames (Customname VARCHAR(255), Displayname VARCHAR(255), Type INT, `Values` TEXT);
CREATE TABLE IF NOT EXISTS tsysupdate (
  AsDomains DATETIME, AsOU DATETIME, AsServers DATETIME, AssetGroupScan DATETIME, AssetTypeExclusions DATETIME,
  ASSites DATETIME, AsWorkgroups DATETIME, Config INT, Credentials DATETIME, DomainExclusions DATETIME,
  DomainUserScanning DATETIME, DoNotScan DATETIME, EventAlert DATETIME, EventsIgnore DATETIME,
  HelpDeskMailConfig DATETIME, IpExcluxions DATETIME, IpScanRanges DATETIME, LogSchedule DATETIME, Mail DATETIME,
  ScheduledComputerScanning DATETIME, TsysConfig DATETIME, Waittime DATETIME
);
CREATE TABLE IF NOT EXISTS tsyswaittime (CFGCode INT, cfgname VARCHAR(255), Trackchanges TINYINT(1), Waitdays INT);
CREATE TABLE IF NOT EXISTS webconfig (version VARCHAR(255));

-- scanning

CREATE TABLE IF NOT EXISTS tsysadsischedule (
  ScheduleID INT AUTO_INCREMENT PRIMARY KEY, Day1 TINYINT(1), Day1time VARCHAR(255), Day2 TINYINT(1),
  Day2time VARCHAR(255), Day3 TINYINT(1), Day3time VARCHAR(255), Day4 TINYINT(1), Day4time VARCHAR(255),
  Day5 TINYINT(1), Day5time VARCHAR(255), Day6 TINYINT(1), Day6time VARCHAR(255), Day7 TINYINT(1),
  Day7time VARCHAR(255), Description TEXT, Enabled TINYINT(1), ErrorText TEXT, LastScanned DATETIME,
  Netbiosdomain VARCHAR(255), ScanNow TINYINT(1), Scantarget VARCHAR(255), Scantype INT, Servername VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tsysasdomains (
  Description TEXT, Domainname VARCHAR(255), Enabled TINYINT(1), ErrorText TEXT, LastScanned DATETIME,
  Netbiosname VARCHAR(255), ScanNow TINYINT(1), Servername VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tsysasou (OU VARCHAR(255), Servername VARCHAR(255));
CREATE TABLE IF NOT EXISTS tsysassetgroupscan (
  AssetGroupScanID INT AUTO_INCREMENT PRIMARY KEY, AssetGroupID INT, AssetType INT, Day1 TINYINT(1),
  Day1time VARCHAR(255), Day2 TINYINT(1), Day2time VARCHAR(255), Day3 TINYINT(1), Day3time VARCHAR(255),
  Day4 TINYINT(1), Day4time VARCHAR(255), Day5 TINYINT(1), Day5time VARCHAR(255), Day6 TINYINT(1),
  Day6time VARCHAR(255), Day7 TINYINT(1), Day7time VARCHAR(255), Description TEXT, DNS TINYINT(1), Enabled TINYINT(1),
  LastAssetTypescan DATETIME, Minutes INT, Recurring TINYINT(1), report VARCHAR(255), ScanNow TINYINT(1),
  Servername VARCHAR(255), Type INT, Waittime INT
);
CREATE TABLE IF NOT EXISTS tsysassettypeexclude (AssetType INT, Comment TEXT, ServerName VARCHAR(255));
CREATE TABLE IF NOT EXISTS tsysassites (NetbiosName VARCHAR(255), Servername VARCHAR(255), Sitename VARCHAR(255));
CREATE TABLE IF NOT EXISTS tsysasworkgroups (
  Description TEXT, Enabled TINYINT(1), ErrorText TEXT, LastScanned DATETIME, ScanNow TINYINT(1),
  Servername VARCHAR(255), Workgroup VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tsyscredentials (
  CredID INT AUTO_INCREMENT PRIMARY KEY, Blank TINYINT(1), Credname VARCHAR(255), Credtype INT, Flags INT,
  GlobalKey TINYINT(1), KeyHash INT, Password VARCHAR(255), Password2 VARCHAR(255), SSHKey TEXT, Username VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tsysdomaincontrollers (
  DomainControllerID INT AUTO_INCREMENT PRIMARY KEY, DomainControllerDns VARCHAR(255), DomainNetbios VARCHAR(255),
  ServerName VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tsysdomaincredentials (CredID INT, DomainName VARCHAR(255), IsWorkgroup TINYINT(1), Priority INT);
CREATE TABLE IF NOT EXISTS tsysdomainexclude (Comment TEXT, DomainName VARCHAR(255), ServerName VARCHAR(255));
CREATE TABLE IF NOT EXISTS tsysdonotscan (AssetName VARCHAR(255), Comment TEXT, Servername VARCHAR(255));
CREATE TABLE IF NOT EXISTS tsysipexclude (Comment TEXT, IPaddress VARCHAR(255), Servername VARCHAR(255));
CREATE TABLE IF NOT EXISTS tsysiprangecredentials (CredID INT, IPrangeID INT, Priority INT);
CREATE TABLE IF NOT EXISTS tsysipscanranges (
  IprangeID INT AUTO_INCREMENT PRIMARY KEY, Day1 TINYINT(1), Day1time VARCHAR(255), Day2 TINYINT(1),
  Day2time VARCHAR(255), Day3 TINYINT(1), Day3time VARCHAR(255), Day4 TINYINT(1), Day4time VARCHAR(255),
  Day5 TINYINT(1), Day5time VARCHAR(255), Day6 TINYINT(1), Day6time VARCHAR(255), Day7 TINYINT(1),
  Day7time VARCHAR(255), Description TEXT, DontPing TINYINT(1), Enabled TINYINT(1), Ipend VARCHAR(255),
  IPIgnoreKnownWindows TINYINT(1), IPIgnoreWindows TINYINT(1), Ipstart VARCHAR(255), LastIPscan DATETIME, Minutes INT,
  NoSSH TINYINT(1), PingTimeout INT, Recurring TINYINT(1), SavePingedIP TINYINT(1), ScanNow TINYINT(1),
  Servername VARCHAR(255), SIPPort INT, SSHport INT, Waittime INT
);
CREATE TABLE IF NOT EXISTS tsyslogschedule (
  ScheduleID INT AUTO_INCREMENT PRIMARY KEY, Description TEXT, Enabled TINYINT(1), EveryX INT, EveryXvalue INT,
  LastScanned DATETIME, Netbiosdomain VARCHAR(255), ScanNow TINYINT(1), Scantarget VARCHAR(255), Scantype INT,
  Servername VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tsysscanqueue (Scantarget VARCHAR(255), Servername VARCHAR(255), Type INT);
CREATE TABLE IF NOT EXISTS tsysuniqueipcredentials (CredID INT, IPAddress VARCHAR(255), Priority INT);
CREATE TABLE IF NOT EXISTS tsysuniquewindowscredentials (AssetUnique VARCHAR(255), CredID INT);
CREATE TABLE IF NOT EXISTS tsysuserschedule (
  ScheduleID INT AUTO_INCREMENT PRIMARY KEY, Day1 TINYINT(1), Day1time VARCHAR(255), Day2 TINYINT(1),
  Day2time VARCHAR(255), Day3 TINYINT(1), Day3time VARCHAR(255), Day4 TINYINT(1), Day4time VARCHAR(255),
  Day5 TINYINT(1), Day5time VARCHAR(255), Day6 TINYINT(1), Day6time VARCHAR(255), Day7 TINYINT(1),
  Day7time VARCHAR(255), Description TEXT, Enabled TINYINT(1), ErrorText TEXT, LastScanned DATETIME,
  Netbiosdomain VARCHAR(255), ScanNow TINYINT(1), Scantarget VARCHAR(255), Servername VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tsyswarrantyqueue (AssetID INT, Queued DATETIME);

-- deployment

CREATE TABLE IF NOT EXISTS tsyspackages (PackageName VARCHAR(255));

-- knowledgebase

CREATE TABLE IF NOT EXISTS htblknowledgebase (
  kbid INT AUTO_INCREMENT PRIMARY KEY, altered DATETIME DEFAULT CURRENT_TIMESTAMP, alteredby VARCHAR(255),
  categoryid INT, createdby VARCHAR(255), message TEXT, name VARCHAR(255), sortorder INT
);
CREATE TABLE IF NOT EXISTS htblknowledgebasecategories (categoryid INT AUTO_INCREMENT PRIMARY KEY, name VARCHAR(255));
CREATE TABLE IF NOT EXISTS htblknowledgebasecategorieslang (categoryid INT, language INT, name VARCHAR(255));
CREATE TABLE IF NOT EXISTS htblknowledgebaselang (kbid INT, language INT, message TEXT, name VARCHAR(255));
CREATE TABLE IF NOT EXISTS htblnews (newsid INT AUTO_INCREMENT PRIMARY KEY, description TEXT, text TEXT);
CREATE TABLE IF NOT EXISTS htblnewslang (description TEXT, language INT, newsid INT, text TEXT);

-- reports/dashboard

CREATE TABLE IF NOT EXISTS tsysdbobjects (DBobjName VARCHAR(255), Query TEXT);
CREATE TABLE IF NOT EXISTS tsyslabeldocs (type INT);
CREATE TABLE IF NOT EXISTS tsysreports (
  AlertType TINYINT(1), ChangedBy VARCHAR(255), ExportType INT, LastChanged DATETIME, Mailgroup VARCHAR(255),
  Overwrite TINYINT(1), Reportquery VARCHAR(255), Reporttitle VARCHAR(255), ScheduleId INT, Sendmail TINYINT(1),
  SendNow TINYINT(1), Total INT
);
CREATE TABLE IF NOT EXISTS tsyswebtabcontrols (ColumnID INT, ControlID INT, RowID INT, state TEXT, TabID INT);
CREATE TABLE IF NOT EXISTS tsyswebtabs (
  TabID INT AUTO_INCREMENT PRIMARY KEY, GlobalTabs TINYINT(1), Helpdesk TINYINT(1), PageID INT, Sortorder INT,
  TabName VARCHAR(255), TemplateID INT
);

-- mail

CREATE TABLE IF NOT EXISTS htblemailaccounts (
  accountid INT AUTO_INCREMENT PRIMARY KEY, address VARCHAR(255), aliases TEXT, archivefolder VARCHAR(255),
  authenticationincoming TINYINT(1), authenticationoutgoing TINYINT(1), `default` TINYINT(1), displayname VARCHAR(255),
  emsgincoming VARCHAR(255), emsgoutgoing VARCHAR(255), errorincoming INT, erroroutgoing INT, inboxfolders TEXT,
  incomingmailserver VARCHAR(255), lasttried DATETIME, noincoming TINYINT(1), nooutgoing TINYINT(1),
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
  contentid INT, fileid INT, filename VARCHAR(255), mediatype VARCHAR(255), userid INT
);
CREATE TABLE IF NOT EXISTS tsysalertschedule (AlertId INT, LastRun DATETIME, ScheduleID INT);
CREATE TABLE IF NOT EXISTS tsyseventalerts (
  AlertID INT AUTO_INCREMENT PRIMARY KEY, Alertname VARCHAR(255), enabled TINYINT(1), Mailgroup VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tsyseventfilter (
  FilterID INT AUTO_INCREMENT PRIMARY KEY, AlertID INT, Compare INT, Comparevalue VARCHAR(255), Operator INT
);
CREATE TABLE IF NOT EXISTS tsyseventignore (
  IgnoreID INT AUTO_INCREMENT PRIMARY KEY, Comment TEXT, Eventcode INT, Sourcename VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tsysmailconfig (
  Error INT, ErrorText TEXT, LastTried DATETIME, Mailnow TINYINT(1), SendAlertreports TINYINT(1),
  SendEventAlerts TINYINT(1), Servername VARCHAR(255), SMTPAuthenticate TINYINT(1), SMTPFROM VARCHAR(255),
  SMTPFROMDisplay VARCHAR(255), SMTPPassword VARCHAR(255), SMTPPasswordKeyHash INT, SMTPPort INT,
  SMTPServer VARCHAR(255), SMTPSSL INT, SMTPUsername VARCHAR(255)
);
CREATE TABLE IF NOT EXISTS tsysmailgroups (MailgroupID INT AUTO_INCREMENT PRIMARY KEY, Mailgroup VARCHAR(255), Members TEXT);
CREATE TABLE IF NOT EXISTS tsysschedule (ScheduleID INT, ScheduleName VARCHAR(255));

-- seed rows: what the program needs to start and sign in

INSERT INTO tsysconfig (Config, schemaversion, Firstrun, adminlogin, UpdateCheck, LastUpdateCheck, Reportrefresh, WebsiteAccess, MassEditInfo, DoNotShrinkLogFiles, Qrcodehostname)
  SELECT 'LSW', 1, 0, 1, 0, NOW(), 0, '', 1, 0, '' FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM tsysconfig);
INSERT INTO tsysupdate (Config) SELECT 1 FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM tsysupdate);
INSERT INTO htblsetup (firstrun, defaulttickettype, defaultpriority, autoassign, assigntocreator, assigntoeditor, assigntype, attachmentsfolder, usecustomfolder, attfolderlogin, attfolderpass, kbenabled, kbagentonly, kbattachmentstop, disablehelpdesk, selectunrelated, selectsamelocation, allowselectotheruser, allowattachments, allowmerging, clientclose, clientsaddemail, shortcuts, showagentnotes, showpriority, ticketshover, pasteventsdeletion, emailtickets)
  SELECT 0, 1, 1, 0, 0, 0, 1, '', 0, '', '', 1, 0, 0, 0, 0, 0, 0, 1, 1, 0, 0, 1, 0, 1, 0, 0, 0 FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM htblsetup);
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
