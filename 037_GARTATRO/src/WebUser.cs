/*
 * Builds the per-user object the web pages read, from the Windows identity on the current request
 * or from an explicit domain, name and password. It loads the user and agent rows, display name,
 * language and first day of week. Both constructors then run the same tail: calendar settings,
 * SetUserData, SessionObjectsInit and a cache refresh keyed on the session ID. SetUserData calls
 * AddUserRecord before RefreshRoles, so the settings row and page exist before the helpdesk tab
 * check and the sort settings are read. Permissions collect in one HashSet that IsInRole and the
 * redirect helpers read. Every path reads HttpContext.Current, so an instance can only be built
 * inside a request.
 */
using GARTATRO.Controllers;
using GARTATRO.Models;
using GARTATRO.Enums;
using GARTATRO.WS.Exclude;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.DirectoryServices;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Principal;
using System.Web;

namespace GARTATRO
{
    /// <summary>
    /// Holds identity, display preferences, page layout ID and the permission set for one user. It
    /// also holds several lock objects and dictionaries that other code shares through the public
    /// fields.
    /// </summary>
    public class WebUser
    {
        // Fields
        private readonly HashSet<Permission> WebRoles_Renamed = new HashSet<Permission>();
        /// <summary>
        /// Group names in NTAccount form where translation succeeds, otherwise the raw SID value.
        /// RefreshRoles clears and refills the list. Its entries are compared case-insensitively
        /// against web role names, role members and the website-access list.
        /// </summary>
        private readonly ArrayList WindowsGroups_Renamed = new ArrayList();
        public ArrayList Groups;
        /// <summary>
        /// IsAnonymous and IsAuthenticated are always set as an opposite pair. The built-in account
        /// path marks IsAnonymous true even when it is reached through the three-argument
        /// constructor.
        /// </summary>
        public bool IsAnonymous;
        public bool IsAuthenticated;
        public string UserDomain;
        public string UserName;
        /// <summary>
        /// Loaded in SetUserData by casting Tsysconfig.Reportrefresh straight to Int32, so a null
        /// or non-int column value throws there.
        /// </summary>
        public int refreshreporttotal;

        /// <summary>
        /// Stays 0 when the account has no htblusers row. CalendarSettings and the agent lookup are
        /// then done for id 0.
        /// </summary>
        public int UserID = 0;
        /// <summary>
        /// Non-zero only when an htblagents row exists for UserID and is active. IsAgent tests
        /// exactly this.
        /// </summary>
        public int AgentID = 0;
        /// <summary>
        /// Taken from Request.UserHostAddress in SetUserData and passed to the NetBIOS probe.
        /// </summary>
        public string IP;
        /// <summary>
        /// When the probe is disabled, this holds the keys Computername and Domain with empty
        /// values.
        /// </summary>
        public Dictionary<string, string> Computer;
        public string Displayname = "";
        public bool sortAscending;
        /// <summary>
        /// The default of 1 is replaced in AddUserRecord, either by the stored pageid or by the
        /// identity of the newly inserted tsyswebusers row. Tab queries and inserts key on it.
        /// </summary>
        public int PageID = 1;
        /// <summary>
        /// Filled only in SetUserData from tsysconfig.assetstate. It stays null when tsysconfig has
        /// no rows.
        /// </summary>
        private string mStrAssetState;
       
        /// <summary>
        /// Set to true only by the three-argument constructor.
        /// </summary>
        public bool CustomAuth;
        /// <summary>
        /// Kept only on the non-admin custom login branch. RefreshRoles passes it to
        /// CheckNTUser.GetUserGroups when the request itself is not authenticated.
        /// </summary>
        private string Pwd;
        /// <summary>
        /// An empty value means not loaded yet. The DateFormat getter fills it on first read, and
        /// AddUserRecord sets it when it creates the settings row.
        /// </summary>
        private string mStrDateFormat = "";
        /// <summary>
        /// Calendar settings for current user
        /// </summary>
        public CalendarSettings CalendarSettings = null;
        /// <summary>
        /// Backing field for LanguageCulture. An empty string makes the getter fill it.
        /// </summary>
        public string languageCulture = "";
        public string UserAgent = "";
        public string Browser = "";
        public bool Inactive = false;
        /// <summary>
        /// Built last in each constructor, from RefreshCache on this object and the session ID.
        /// </summary>
        public JsHelpdeskCache Cache;
        /// <summary>
        /// RefreshRoles resets this to a new list. It holds the Windows groups named as members of
        /// any web role, plus the account name itself when it is listed.
        /// </summary>
        public List<string> MappedWindowsGroups = null; //for helpdesk agent
        public object TabsLock = new object(); //add/delete tabs from page lock
        /// <summary>
        /// Replaced with a new dictionary by each call to SessionObjectsInit, so keys from an
        /// earlier session state are lost.
        /// </summary>
        public Dictionary<string, object> SessionObjects = null;
        /// <summary>
        /// Defaults to 1, but Int32.TryParse writes 0 to it when the column is null or not numeric.
        /// A missing value therefore yields 0, not 1.
        /// </summary>
        public int Firstdayofweek = 1;
        /// <summary>
        /// Lock object exposed for callers that touch Cache concurrently. Nothing in this class
        /// takes it.
        /// </summary>
        public object Cache_lock = new object();

        public object Lock_viewedtickets = new object(); //lock for concurrent access
        /// <summary>
        /// OrderedDictionary keeps insertion order. Callers are expected to hold Lock_viewedtickets
        /// while changing it.
        /// </summary>
        public OrderedDictionary Viewedtickets = new OrderedDictionary();

        /// <summary>
        /// Overwritten in SetUserData with the ticketssort column of the user's tsysWebUsers row.
        /// </summary>
        public string TicketsSort = "10";

        /// <summary>What the user may see.</summary>
        public UserScope Scope = new UserScope();

        /// <summary>
        /// Builds the user from the request identity. An authenticated request resolves through
        /// htblusers, then tblADusers. An unauthenticated one becomes the built-in account, whose
        /// htblusers row must exist.
        /// </summary>
        public WebUser()
        {
            // License and the default language are set before any lookup, so the tblADusers and
            // not-found paths keep the default Lang.
            this.License = new License();
            Lang = (GARTATRO.Enums.Language)GARTATRO.Controllers.TranslationController.GetDefaultLanguage().Id;
            UserAgent = HttpContext.Current.Request.UserAgent;
            // UserAgent and Browser come from the current request, so this constructor needs
            // HttpContext.Current.
            Browser = General.GetIEBrowserMode();

            // Only the authentication flag decides the branch. The identity name is then expected
            // in DOMAIN\name form.
            if (HttpContext.Current.User.Identity.IsAuthenticated)
            {
                IsAnonymous = false;
                IsAuthenticated = true;
                // We detect the windows identity correctly and create a webuser.
                string[] WindowsIdentity = HttpContext.Current.User.Identity.Name.Split(Convert.ToChar("\\"));
                UserDomain = WindowsIdentity[0];
                UserName = WindowsIdentity[1];
   
                // Check if this user is in the temporary cache of users.
                DataTable mTbl = Database.ExecuteDataset("SELECT * FROM htblusers WHERE htblusers.username = @p1 AND htblusers.userdomain = @p2", Database.NewDBParameter("@p1", UserName), Database.NewDBParameter("@p2", UserDomain));
                // A row counts only when its first column is non-empty as text.
                if ((mTbl.Rows.Count > 0) && (mTbl.Rows[0][0].ToString() != ""))
                { //user is in htblusers
                    // A blank name column falls back to DOMAIN\name just below.
                    Displayname = mTbl.Rows[0]["name"].ToString().Trim();
                    // The language column is cast to int, then to the enum. A null value throws
                    // here.
                    Lang = (GARTATRO.Enums.Language)((int)mTbl.Rows[0]["language"]);
                    if (Displayname == "")
                    {
                        Displayname = UserDomain + "\\" + UserName;
                    }
                    this.UserID = (int)mTbl.Rows[0]["userid"];
                    // A failed parse sets Firstdayofweek to 0.
                    Int32.TryParse(mTbl.Rows[0]["firstdayofweek"].ToString(), out Firstdayofweek);
                    DataTable agentInfo = Database.ExecuteDataset("SELECT agentid, active FROM htblagents WHERE userid=@p1", Database.NewDBParameter("@p1", UserID));
                    if (agentInfo.Rows.Count > 0)
                    {
                        // An inactive agent keeps AgentID at 0, so IsAgent is false and agent-only
                        // pages redirect.
                        Inactive = !Utils.FixDbNull<bool>(agentInfo.Rows[0]["active"]);
                        if (Inactive == false)
                        {
                            this.AgentID = (int)agentInfo.Rows[0]["agentid"];
                        }
                    }
                    // The audit entry is written only on this branch, not for tblADusers or
                    // unknown accounts.
                    AuditLog.DBLog(true, HttpContext.Current.Request.UserHostAddress, UserDomain + "\\" + UserName);
                }
                else
                {
                    // Used when the account has no htblusers row. UserID and AgentID stay 0, so
                    // calendar settings and roles are resolved without a user row.
                    mTbl = Database.ExecuteDataset("SELECT Displayname from tblADusers WHERE Username=@p1 and Userdomain=@p2", Database.NewDBParameter("@p1", UserName), Database.NewDBParameter("@p2", UserDomain));

                    if ((mTbl.Rows.Count > 0) && (mTbl.Rows[0][0].ToString() != ""))
                    {
                        Displayname = mTbl.Rows[0][0].ToString().Trim();
                        // English is forced only when a tblADusers display name was found.
                        Lang = GARTATRO.Enums.Language.Eng;
                    }
                    else
                    {
                        Displayname = UserDomain + "\\" + UserName;
                    }
                }
            }
            else
            {
                // An unauthenticated request becomes the built-in account with domain ".." and
                // name "Unauthenticated". RefreshRoles grants every Permission value to that pair.
                IsAnonymous = true;
                IsAuthenticated = false;
                UserDomain = @"..";
                UserName = "Unauthenticated";
                Displayname = "Built-in admin";

                DataTable mTbl = Database.ExecuteDataset("SELECT * FROM htblusers WHERE htblusers.username = @p1 AND htblusers.userdomain = @p2", Database.NewDBParameter("@p1", UserName), Database.NewDBParameter("@p2", UserDomain));
                // No row count check is made on this path, so it requires the built-in row in
                // htblusers. Rows[0] on an empty table throws.
                this.UserID = (int)mTbl.Rows[0]["userid"];
                Int32.TryParse(mTbl.Rows[0]["firstdayofweek"].ToString(), out Firstdayofweek);
                DataTable agentInfo = Database.ExecuteDataset("SELECT agentid, active FROM htblagents WHERE userid=@p1", Database.NewDBParameter("@p1", UserID));
                if (agentInfo.Rows.Count > 0)
                {
                    Inactive = !Utils.FixDbNull<bool>(agentInfo.Rows[0]["active"]);
                    if (Inactive == false)
                    {
                        this.AgentID = (int)agentInfo.Rows[0]["agentid"];
                    }
                }
            }

            // Runs after every branch has settled UserID, which is 0 for users without an
            // htblusers row.
            CalendarSettings = CalendarController.GetUserCalendarSettings(UserID);

            // SetUserData needs UserDomain and UserName to find the settings row and roles. The
            // cache is built last because RefreshCache receives this object with roles already
            // loaded.
            SetUserData();
            SessionObjectsInit();
            Cache = new JsHelpdeskCache().RefreshCache(this, HttpContext.Current.Session.SessionID, true);
        }

        /// <summary>
        /// Builds the user from credentials given by a login form instead of the request identity.
        /// Apart from the built-in account case, the lookup order matches the parameterless
        /// constructor.
        /// </summary>
        public WebUser(string userdomain, string username, string pass)
        {
            this.License = new License();
            Lang = (GARTATRO.Enums.Language)GARTATRO.Controllers.TranslationController.GetDefaultLanguage().Id;
            UserAgent = HttpContext.Current.Request.UserAgent;
            Browser = General.GetIEBrowserMode();

            // Check if this user is in the temporary cache of users.
            DataTable mTbl;
            // Check if the user is admin/admin with the admin-login feature.
            if (userdomain == "admin" && username == "admin" && pass == "admin" && Boolean.Parse(Database.ExecuteScalar("SELECT TOP 1 adminlogin FROM TsysConfig").ToString()))
            {
                // Reached when all three arguments equal the literal and TsysConfig.adminlogin
                // parses as true. The session then maps to the same built-in account as an
                // anonymous request.
                IsAnonymous = true;
                IsAuthenticated = false;
                CustomAuth = true;
                UserDomain = @"..";
                UserName = "Unauthenticated";
                Displayname = "Built-in admin";

                mTbl = Database.ExecuteDataset("SELECT * FROM htblusers WHERE htblusers.username = @p1 AND htblusers.userdomain = @p2", Database.NewDBParameter("@p1", UserName), Database.NewDBParameter("@p2", UserDomain));
                // Unlike the anonymous path, a missing built-in row is tolerated here: UserID
                // stays 0 and Lang keeps the default.
                if (mTbl.Rows.Count > 0)
                {
                    this.UserID = (int)mTbl.Rows[0]["userid"];
                    Lang = (GARTATRO.Enums.Language)((int)mTbl.Rows[0]["language"]);
                    Int32.TryParse(mTbl.Rows[0]["firstdayofweek"].ToString(), out Firstdayofweek);
                    DataTable agentInfo = Database.ExecuteDataset("SELECT agentid, active FROM htblagents WHERE userid=@p1", Database.NewDBParameter("@p1", UserID));
                    if (agentInfo.Rows.Count > 0)
                    {
                        Inactive = !Utils.FixDbNull<bool>(agentInfo.Rows[0]["active"]);
                        if (Inactive == false)
                        {
                            this.AgentID = (int)agentInfo.Rows[0]["agentid"];
                        }
                    }
                }
            }
            else
            {
                // Any other credentials are taken as given. RefreshRoles later checks group
                // membership through CheckNTUser with the stored password.
                IsAnonymous = false;
                IsAuthenticated = true;
                CustomAuth = true;
                UserDomain = userdomain;
                UserName = username;
                // The password is kept on the object because RefreshRoles needs it after
                // construction.
                Pwd = pass;

                mTbl = Database.ExecuteDataset("SELECT * FROM htblusers WHERE htblusers.username = @p1 AND htblusers.userdomain = @p2", Database.NewDBParameter("@p1", UserName), Database.NewDBParameter("@p2", UserDomain));
                // Same lookup and fallbacks as the request-identity path, with the given names in
                // place of the split identity.
                if ((mTbl.Rows.Count > 0) && (mTbl.Rows[0][0].ToString() != ""))
                { //user is in htblusers
                    Displayname = mTbl.Rows[0]["name"].ToString().Trim();
                    Lang = (GARTATRO.Enums.Language)((int)mTbl.Rows[0]["language"]);
                    if (Displayname == "")
                    {
                        Displayname = UserDomain + "\\" + UserName;
                    }
                    this.UserID = (int)mTbl.Rows[0]["userid"];
                    Int32.TryParse(mTbl.Rows[0]["firstdayofweek"].ToString(), out Firstdayofweek);
                    DataTable agentInfo = Database.ExecuteDataset("SELECT agentid, active FROM htblagents WHERE userid=@p1", Database.NewDBParameter("@p1", UserID));
                    if (agentInfo.Rows.Count > 0)
                    {
                        Inactive = !Utils.FixDbNull<bool>(agentInfo.Rows[0]["active"]);
                        if (Inactive == false)
                        {
                            this.AgentID = (int)agentInfo.Rows[0]["agentid"];
                        }
                    }
                }
                else
                {
                    // Unlike the request-identity branch, a tblADusers hit leaves Lang at the
                    // default language.
                    mTbl = Database.ExecuteDataset("SELECT Displayname from tblADusers WHERE Username=@p1 and Userdomain=@p2", Database.NewDBParameter("@p1", UserName), Database.NewDBParameter("@p2", UserDomain));

                    if ((mTbl.Rows.Count > 0) && (mTbl.Rows[0][0].ToString() != ""))
                    {
                        Displayname = mTbl.Rows[0][0].ToString().Trim();
                    }
                    else
                    {
                        Displayname = UserDomain + "\\" + UserName;
                    }

                }
            }

            // This tail matches the parameterless constructor, including the session-keyed cache
            // refresh.
            CalendarSettings = CalendarController.GetUserCalendarSettings(UserID);

            SetUserData();
            SessionObjectsInit();
            Cache = new JsHelpdeskCache().RefreshCache(this, HttpContext.Current.Session.SessionID, true);
        }

        // Properties
        public License License { get; set; }
        public GARTATRO.Enums.Language Lang { get; set; }
        
        /// <summary>
        /// Read-only. The value is assigned in SetUserData and may carry an appended asset count.
        /// </summary>
        public string AssetState
        {
            get
            {
                return mStrAssetState;
            }
        }

        /// <summary>
        /// Returns the live list, not a copy. RefreshRoles clears and refills it in place, so
        /// holders see the new contents.
        /// </summary>
        public ArrayList WindowsGroups
        {
            get
            {
                return WindowsGroups_Renamed;
            }
        }

        /// <summary>
        /// Returns the live set. IsInRole and any holder of this reference see each RefreshRoles
        /// rebuild.
        /// </summary>
        public HashSet<Permission> WebRoles
        {
            get
            {
                return WebRoles_Renamed;
            }
        }

        public string WindowsName
        {
            get
            {
                return (UserDomain + "\\" + UserName);
            }
        }
        /// <summary>
        /// Lazily loads the stored date format once and returns it with separators quoted for .NET
        /// custom formatting.
        /// </summary>
        public string DateFormat
        {
            get
            {
                // Only the first read, or a read after the field was emptied, hits the database.
                if (mStrDateFormat == "")
                {
                    DataTable mTbl;
                    try
                    {
                        mTbl = Database.ExecuteDataset("select dateformat from tsyswebusers where username=@username", Database.NewDBParameter("@username", this.WindowsName));
                        mStrDateFormat = mTbl.Rows[0]["dateformat"].ToString();
                        // Only the three listed patterns are kept. Any other stored value,
                        // including an empty one, becomes MM/dd/yyyy.
                        switch (mTbl.Rows[0]["dateformat"].ToString())
                        {
                            case "dd/MM/yyyy":
                            case "MM/dd/yyyy":
                            case "yyyy-MM-dd":
                                mStrDateFormat = mTbl.Rows[0]["dateformat"].ToString();
                                break;

                            default:
                                mStrDateFormat = "MM/dd/yyyy";
                                break;
                        }
                        if (mStrDateFormat == "")
                        {
                            mStrDateFormat = "dd/MM/yyyy";
                        }
                    }
                    catch (Exception)
                    {
                        // A missing tsyswebusers row makes Rows[0] throw, so a user without
                        // settings gets dd/MM/yyyy.
                        mStrDateFormat = "dd/MM/yyyy";
                    }
                }
                // Quoting keeps the separators literal when used as a .NET format string, so "/"
                // is not swapped for the culture separator. For example, "dd/MM/yyyy" becomes
                // "dd'/'MM'/'yyyy" and "yyyy-MM-dd" becomes "yyyy'-'MM'-'dd".
                return this.mStrDateFormat.Replace("/", "'/'").Replace("-", "'-'");
            }
            set
            {
                // The cache field takes the raw value and the row for WindowsName is updated. The
                // getter adds the quotes on each read.
                this.mStrDateFormat = value;
                Database.ExecuteNonQuery("update tsyswebusers set dateformat=@dateformat where username=@username", Database.NewDBParameter("@dateformat", value), Database.NewDBParameter("@username", this.WindowsName));
            }
        }

        public string JDateFormat
        {
            get
            {
                // The quoted .NET form is rewritten to lower-case tokens with plain separators.
                // For example, "dd'/'MM'/'yyyy" becomes "dd/mm/yy" and "yyyy'-'MM'-'dd" becomes
                // "yy-mm-dd".
                return DateFormat.Replace("MM", "mm").Replace("yyyy", "yy").Replace("'/'", "/").Replace("'-'", "-");
            }
        }

        public string DateFormatTime
        {
            get
            {
                // Keeps the quoted separators, e.g. "dd'/'MM'/'yyyy HH:mm:ss", so it can be passed
                // to DateTime.ToString.
                return DateFormat + " HH:mm:ss";
            }
        }
        public string JMomentFormat
        {
            get
            {
                // Upper-cases day and year tokens and drops the quotes. For example,
                // "dd'/'MM'/'yyyy" becomes "DD/MM/YYYY".
                return DateFormat.Replace("dd", "DD").Replace("yyyy", "YYYY").Replace("'/'", "/").Replace("'-'", "-"); ;
            }
        }
        public string JMomentShortTimeFormat
        {
            get
            {
                // Same token rewrite as JMomentFormat with hours and minutes appended, e.g.
                // "MM/DD/YYYY HH:mm".
                return DateFormat.Replace("dd", "DD").Replace("yyyy", "YYYY").Replace("'/'", "/").Replace("'-'", "-") + " HH:mm";
            }
        }
        public string JMomentTimeFormat
        {
            get
            {
                // Same token rewrite with seconds, e.g. "YYYY-MM-DD HH:mm:ss".
                return DateFormat.Replace("dd", "DD").Replace("yyyy", "YYYY").Replace("'/'", "/").Replace("'-'", "-") + " HH:mm:ss";
            }
        }

        public string LanguageCulture
        {
            get
            {
                // An empty field is filled with "en-US" on first read, and that value is returned
                // from then on.
                if (languageCulture == "")
                {
                    GARTATRO.Enums.Language l = this.Lang;
                    languageCulture = "en-US";
                }
                return languageCulture;
            }
            set
            {
                languageCulture = "";
            }
        }

        public bool ShowLicenseWarning
        {
            get
            {

                // True for the Lite or Trial edition, or when the key status is ExpiredKey or
                // Banned. Any other combination returns false.
                if (this.License.Edition == LicenseType.Lite || this.License.Edition == LicenseType.Trial || this.License.Status == LicenseStatus.ExpiredKey || this.License.Status == LicenseStatus.Banned)
                { return true; }
                else { return false; }
            }
        }

        /// <summary>
        /// Loads per-request settings and ensures the user's page exists. The order matters:
        /// AddUserRecord creates the tsyswebusers row and sets PageID, RefreshRoles fills the
        /// permissions that IsInRole reads below, and the final query needs the row AddUserRecord
        /// ensured.
        /// </summary>
        public void SetUserData()
        {

            // A direct Int32 cast, so the column must hold an int value.
            refreshreporttotal = (Int32)Database.ExecuteScalar("SELECT Reportrefresh FROM Tsysconfig");

            AddUserRecord();
            RefreshRoles();
            IP = HttpContext.Current.Request.UserHostAddress;
            // Only the presence of the NoProbe app setting matters. Any value, even an empty one,
            // skips the NetBIOS probe.
            if (ConfigurationManager.AppSettings["NoProbe"] == null)
            {
                Computer = General.NetbiosProbe(IP, 3000);
            }
            else
            {
                Computer = new Dictionary<string, string>();
                Computer["Computername"] = "";
                Computer["Domain"] = "";
            }
            Int32 TabID;
            DataTable mTbl = Database.ExecuteDataset("select assetstate from tsysconfig");
            // With no tsysconfig row, mStrAssetState is left unchanged.
            if (mTbl.Rows.Count > 0)
            {
                if (mTbl.Rows[0]["assetstate"] != DBNull.Value)
                {
                    // DBNull was excluded above, so this cast only sees strings.
                    mStrAssetState = (string)mTbl.Rows[0]["assetstate"] ?? "";
                    // Only a value of exactly 32 characters gets the asset count appended. A count
                    // of 150 makes it 35 characters long. If the count query fails, the value
                    // stays at 32 characters.
                    if (mStrAssetState.Length == 32)
                    {
                        try
                        {
                            Int32 TotalAssets = (Int32)Database.ExecuteScalar("select count(*) as total from tblassets where assettype <> 208");
                            mStrAssetState += TotalAssets;
                        }

                        catch
                        { }
                    }
                }
                else
                {
                    mStrAssetState = "";
                }

            }

            // Agents and users without AccessAssetManagement get a helpdesk tab on their page when
            // none exists. Because the check keys on Helpdesk = 1 for this PageID, the insert runs
            // once per page.
            if (IsAgent() || !IsInRole(Permission.AccessAssetManagement))
            {
                // This code just makes sure that helpdesk page is in place even if the default home page was converted to the asset page only version; an agent's start page is this tab.
                if (Database.ExecuteDataset("SELECT TabID FROM tsysWebTabs WHERE Helpdesk = 1 AND PageID = @pageID", Database.NewDBParameter("@pageID", PageID)).Rows.Count == 0)
                {
                    // First add a Helpdesk tab to the view. 
                    Database.ExecuteInsert("INSERT INTO tsysWebTabs (TabName,PageID,TemplateID,Sortorder,Helpdesk) VALUES ('Helpdesk',@PageID,6, 1000, 1)", out TabID, Database.NewDBParameter("@PageID", PageID));

                    // Now add default controls to this view with controls.
                    Database.ExecuteNonQuery("INSERT INTO tsysWebTabControls (TabID,ControlID,RowID,ColumnID,state) VALUES (@tabID,36,2,3,NULL)", Database.NewDBParameter("@tabID", TabID));
                    // Each control row attaches to the TabID returned by the helpdesk tab insert
                    // above. The numbers place the control by row and column on the tab.
                    Database.ExecuteNonQuery("INSERT INTO tsysWebTabControls (TabID,ControlID,RowID,ColumnID,state) VALUES (@tabID,34,1,3,NULL)", Database.NewDBParameter("@tabID", TabID));
                    Database.ExecuteNonQuery("INSERT INTO tsysWebTabControls (TabID,ControlID,RowID,ColumnID,state) VALUES (@tabID,33,2,1,NULL)", Database.NewDBParameter("@tabID", TabID));
                    Database.ExecuteNonQuery("INSERT INTO tsysWebTabControls (TabID,ControlID,RowID,ColumnID,state) VALUES (@tabID,32,1,1,NULL)", Database.NewDBParameter("@tabID", TabID));
                    Database.ExecuteNonQuery("INSERT INTO tsysWebTabControls (TabID,ControlID,RowID,ColumnID,state) VALUES (@tabID,21,2,2,'<bc.State>    <chartreport>web50repchartHDTicketTypesSummary</chartreport>    <charttype>Pie</charttype>    <txtheight>auto</txtheight>    <txtshowtop>100</txtshowtop>    <showdata>true</showdata>    <showlegend>true</showlegend>    <legendposition>ne</legendposition>  </bc.State>')", Database.NewDBParameter("@tabID", TabID));
                    
                    Database.ExecuteNonQuery("INSERT INTO tsysWebTabControls (TabID,ControlID,RowID,ColumnID,state) VALUES (@tabID,31,1,2,NULL)", Database.NewDBParameter("@tabID", TabID));
                    // The state embeds the first reportid that htblreports returns. An empty table
                    // yields null, and ToString then throws.
                    Database.ExecuteNonQuery("INSERT INTO tsysWebTabControls (TabID,ControlID,RowID,ColumnID,state) VALUES (@tabID,37,3,3,@state)", Database.NewDBParameter("@tabID", TabID), Database.NewDBParameter("@state", "<state><report>" + Database.ExecuteScalar("SELECT TOP 1 reportid FROM htblreports").ToString() + "</report><reporttitle>My teammates</reporttitle><height>200</height><top>100</top></state>"));
                    Database.ExecuteNonQuery("INSERT INTO tsysWebTabControls (TabID,ControlID,RowID,ColumnID,state) VALUES (@tabID,39,3,1,'<state><report>1</report><reporttitle>State by Agent</reporttitle><excludestates>1</excludestates></state>')", Database.NewDBParameter("@tabID", TabID));
                }
            }

            // Requires the tsysWebUsers row for WindowsName, which AddUserRecord guarantees. A
            // null sortascending value makes the bool cast throw.
            var stax = Database.ExecuteDataset("SELECT sortascending, ticketssort FROM tsysWebUsers WHERE username = @p1", Database.NewDBParameter("@p1", WindowsName));
            this.sortAscending = (Boolean)stax.Rows[0]["sortascending"];
            TicketsSort = stax.Rows[0]["ticketssort"].ToString();
        }

        /// <summary>
        /// Ensures the user has a tsyswebusers settings row and a page of default tabs. PageID is
        /// set from the row that is found or created.
        /// </summary>
        private void AddUserRecord()
        {
            DataTable mTbl;
            Int32 TabID;
            // Check if this user is in the default settings cache of users.
            mTbl = Database.ExecuteDataset("SELECT * FROM tsyswebusers WHERE username=@username", Database.NewDBParameter("@username", this.WindowsName));

            if (mTbl.Rows.Count > 0)
            {
                // An existing user keeps the stored page. Its date format is left for the
                // DateFormat getter to load.
                PageID = Convert.ToInt32(mTbl.Rows[0]["pageid"]);
            }
            else
            {
                // Add date settings, based on the browser language.
                mStrDateFormat = "dd/MM/yyyy";
                try
                {
                    // The browser's first preferred language picks the culture. With no language
                    // header, UserLanguages is null or empty, and the catch keeps dd/MM/yyyy.
                    CultureInfo culture = CultureInfo.CreateSpecificCulture(HttpContext.Current.Request.UserLanguages[0]);
                    if (Microsoft.VisualBasic.Strings.Left(culture.DateTimeFormat.ShortDatePattern, 1) == "M")
                    {
                        // Only the first character of the short date pattern counts. en-US gives
                        // "M/d/yyyy", so it becomes MM/dd/yyyy. A pattern starting with any other
                        // letter keeps the dd/MM/yyyy default.
                        mStrDateFormat = "MM/dd/yyyy";
                    }
                    else if (Microsoft.VisualBasic.Strings.Left(culture.DateTimeFormat.ShortDatePattern, 1) == "d")
                    {
                        mStrDateFormat = "dd/MM/yyyy";
                    }
                    else if (Microsoft.VisualBasic.Strings.Left(culture.DateTimeFormat.ShortDatePattern, 1) == "y")
                    {
                        mStrDateFormat = "yyyy-MM-dd";
                    }
                }
                catch
                {
                    mStrDateFormat = "dd/MM/yyyy";
                }

                // The identity of the new tsyswebusers row comes back through TabID and becomes
                // the PageID. A new user's page number therefore equals their settings row ID.
                Database.ExecuteInsert("INSERT tsyswebusers (username,Dateformat) values (@username,@dateformat)", out TabID, Database.NewDBParameter("@username", this.WindowsName), Database.NewDBParameter("@dateformat", mStrDateFormat));
                PageID = TabID;
            }

            //Check if user got a page. Otherwise he will only have the standard page visible.

            if (Database.ExecuteDataset("SELECT TemplateID FROM tsysWebTabs WHERE PageID = @p1 AND (Helpdesk <> 1 OR Helpdesk IS NULL)", Database.NewDBParameter("@p1", PageID)).Rows.Count == 0)
            {
                // First add a home tab to the view.
                Database.ExecuteInsert("INSERT INTO tsysWebTabs (TabName,PageID,TemplateID,Sortorder,GlobalTabs) VALUES ('Main page',@PageID,6, 1, 0)", out TabID, Database.NewDBParameter("@PageID", PageID));
                // Now add default controls to this view with controls.
                Database.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,14,1,3,'')", Database.NewDBParameter("@tabid", TabID));
                // This block runs only when the page has no tab outside the helpdesk one, so a
                // page holding just the Helpdesk tab still gets the default set. Every control
                // here attaches to the Main page tab created just before.
                Database.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,1,2,2,'')", Database.NewDBParameter("@tabid", TabID));
                Database.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,11,4,3,'')", Database.NewDBParameter("@tabid", TabID));
                Database.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,10,5,3,'')", Database.NewDBParameter("@tabid", TabID));
                Database.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,26,6,3,'')", Database.NewDBParameter("@tabid", TabID));
                Database.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,12,2,1,'')", Database.NewDBParameter("@tabid", TabID));
                Database.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,18,4,1,'')", Database.NewDBParameter("@tabid", TabID));
                Database.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,13,3,1,'')", Database.NewDBParameter("@tabid", TabID));
                Database.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,21,5,1,'<state><chartreport>web50repchartAssettype</chartreport><charttype>Pie</charttype><txtheight>auto</txtheight><txtshowtop>100</txtshowtop><showdata>false</showdata><showlegend>true</showlegend><legendposition>e</legendposition></state>')", Database.NewDBParameter("@tabid", TabID));

                Database.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,21,3,2,'<state><chartreport>web50repChartAssetSum</chartreport><charttype>Column</charttype><txtheight>auto</txtheight><txtshowtop>100</txtshowtop><showdata>false</showdata><showlegend>false</showlegend><legendposition>e</legendposition></state>')", Database.NewDBParameter("@tabid", TabID));
                Database.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,9,5,1,'')", Database.NewDBParameter("@tabid", TabID));
                Database.ExecuteNonQuery("INSERT INTO tsysWebTabControls (TabID,ControlID,RowID,ColumnID,state) VALUES (@tabID,34,2,3,NULL)", Database.NewDBParameter("@tabID", TabID));
                Database.ExecuteNonQuery("INSERT INTO tsysWebTabControls (TabID,ControlID,RowID,ColumnID,state) VALUES (@tabID,33,1,1,NULL)", Database.NewDBParameter("@tabID", TabID));
                Database.ExecuteNonQuery("INSERT INTO tsysWebTabControls (TabID,ControlID,RowID,ColumnID,state) VALUES (@tabID,45,3,3,NULL)", Database.NewDBParameter("@tabID", TabID));
                Database.ExecuteNonQuery("INSERT INTO tsysWebTabControls (TabID,ControlID,RowID,ColumnID,state) VALUES (@tabID,31,1,2,NULL)", Database.NewDBParameter("@tabID", TabID));
                // Add the Servers view
                Database.ExecuteInsert("INSERT INTO tsysWebTabs (TabName,PageID,TemplateID,Sortorder, GlobalTabs) VALUES ('Servers',@PageID,6,2,0)", out TabID, Database.NewDBParameter("@PageID", PageID));
                // TabID now holds the Servers tab. Each later ExecuteInsert overwrites it, so
                // every control group attaches to the tab inserted immediately before it.
                Database.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,1,1,2,'<state><SelectPage>4</SelectPage></state>')", Database.NewDBParameter("@tabid", TabID));
                Database.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,15,1,3,'<state><domain></domain><domainrole>2</domainrole><days>7</days></state>')", Database.NewDBParameter("@tabid", TabID));
                Database.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,25,1,1,'<state><days>7</days><title>Server errors</title><top>50</top><height>350</height><filters><filt><filter>1</filter><operator>1</operator><selector>3</selector></filt><filt><filter>2</filter><operator>1</operator><selector>9</selector></filt><filt><filter>3</filter><operator>1</operator><selector>9</selector></filt></filters></state>')", Database.NewDBParameter("@tabid", TabID));
                Database.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,25,2,1,'<state><days>7</days><title>Domain controller errors</title><top>50</top><height>350</height><filters><filt><filter>1</filter><operator>1</operator><selector>3</selector></filt><filt><filter>4</filter><operator>1</operator><selector>9</selector></filt><filt><filter>5</filter><operator>1</operator><selector>9</selector></filt></filters></state>')", Database.NewDBParameter("@tabid", TabID));

                Database.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,20,2,2,'<state><report>web40repallservers</report><reporttitle>Server: All servers</reporttitle><height>350</height></state>')", Database.NewDBParameter("@tabid", TabID));

                // Add the Software view
                Database.ExecuteInsert("INSERT INTO tsysWebTabs (TabName,PageID,TemplateID,Sortorder,GlobalTabs) VALUES ('Software',@PageID,6,3,0)", out TabID, Database.NewDBParameter("@PageID", PageID));
                // Controls for the Software tab. The numeric columns are control, row and column
                // positions plus optional state XML.
                Database.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,1,2,2,'<state><SelectPage>2</SelectPage></state>')", Database.NewDBParameter("@tabid", TabID));
                Database.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,4,1,2,'')", Database.NewDBParameter("@tabid", TabID));
                Database.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,19,1,3,'')", Database.NewDBParameter("@tabid", TabID));
                Database.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,24,2,3,'')", Database.NewDBParameter("@tabid", TabID));
                Database.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,17,1,1,'')", Database.NewDBParameter("@tabid", TabID));
                Database.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,20,3,2,'<state><report>web40repsoftchangeslast24h</report><reporttitle>Software: Changes in the last 24 hours</reporttitle><height>350</height></state>')", Database.NewDBParameter("@tabid", TabID));

                // Add the Hardware view
                Database.ExecuteInsert("INSERT INTO tsysWebTabs (TabName,PageID,TemplateID,Sortorder,GlobalTabs) VALUES ('Hardware',@PageID,3,4,0)", out TabID, Database.NewDBParameter("@PageID", PageID));
                // Controls for the Hardware tab, which uses template 3 instead of 6 like the other
                // tabs.
                Database.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,1,2,2,'<state>  <SelectPage>3</SelectPage></state>')", Database.NewDBParameter("@tabid", TabID));
                Database.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,6,4,2,'')", Database.NewDBParameter("@tabid", TabID));
                Database.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,5,1,2,'')", Database.NewDBParameter("@tabid", TabID));
                Database.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,21,2,1,'<state><chartreport>web50repbiosage</chartreport><charttype>Pie</charttype><txtheight>auto</txtheight><txtshowtop>100</txtshowtop><showdata>false</showdata><showlegend>true</showlegend><legendposition>e</legendposition></state>')", Database.NewDBParameter("@tabid", TabID));
                Database.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,21,2,1,'<state><chartreport>web50repchartcompmanufacturer</chartreport><charttype>Pie</charttype><txtheight>auto</txtheight><txtshowtop>100</txtshowtop><showdata>false</showdata><showlegend>true</showlegend><legendposition>e</legendposition></state>')", Database.NewDBParameter("@tabid", TabID));
                Database.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,16,3,1,'')", Database.NewDBParameter("@tabid", TabID));
                Database.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,1,3,2,'<state><SelectPage>7</SelectPage></state>')", Database.NewDBParameter("@tabid", TabID));

                // Add the Active Directory view
                Database.ExecuteInsert("INSERT INTO tsysWebTabs (TabName,PageID,TemplateID,Sortorder,GlobalTabs) VALUES ('Active Directory',@PageID,2,5,0)", out TabID, Database.NewDBParameter("@PageID", PageID));
                // Controls for the Active Directory tab, created with template 2.
                Database.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,7,1,1,'')", Database.NewDBParameter("@tabid", TabID));
                Database.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,8,2,1,'')", Database.NewDBParameter("@tabid", TabID));
                Database.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,2,2,2,'')", Database.NewDBParameter("@tabid", TabID));
                Database.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,1,1,2,'<state><SelectPage>6</SelectPage></state>')", Database.NewDBParameter("@tabid", TabID));

                // Add the General view
                Database.ExecuteInsert("INSERT INTO tsysWebTabs (TabName,PageID,TemplateID,Sortorder,GlobalTabs) VALUES ('General',@PageID,6,6,0)", out TabID, Database.NewDBParameter("@PageID", PageID));
                // Controls for the General tab, the last one. Its sort order of 6 places it after
                // the other five default tabs.
                Database.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,15,2,3,'<state><domain></domain>  <domainrole>3</domainrole>  <days>7</days></state>')", Database.NewDBParameter("@tabid", TabID));
                Database.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,1,1,2,'<state><SelectPage>5</SelectPage></state>')", Database.NewDBParameter("@tabid", TabID));
                Database.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,22,1,3,'<state><bookmarks><b><title>Google</title><link>http://www.google.com</link></b><b><title>Ralvorix</title><link>http://www.vendor.example/</link></b></bookmarks></state>')", Database.NewDBParameter("@tabid", TabID));
                Database.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,21,2,1,'<state><chartreport>web50repchartwinlang</chartreport><charttype>Pie</charttype><txtheight>auto</txtheight><txtshowtop>100</txtshowtop><showdata>false</showdata><showlegend>true</showlegend><legendposition>e</legendposition></state>')", Database.NewDBParameter("@tabid", TabID));
                Database.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,21,1,1,'<state><chartreport>web50repchartwinOS</chartreport><charttype>Pie</charttype><txtheight>auto</txtheight><txtshowtop>100</txtshowtop><showdata>false</showdata><showlegend>true</showlegend><legendposition>e</legendposition></state>')", Database.NewDBParameter("@tabid", TabID));
                Database.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,20,2,2,'<state><report>web50repallscanningerrors</report><reporttitle>Error: All scanning errors</reporttitle><height>350</height></state>')", Database.NewDBParameter("@tabid", TabID));
            }
        }

        /// <summary>
        /// Rebuilds WindowsGroups, MappedWindowsGroups and the permission set from scratch.
        /// Permissions come from web roles named after the user's groups, or from htblusers.Roleid
        /// when no group matches, or from every Permission value for the built-in account.
        /// WebsiteAccess is added on top.
        /// </summary>
        public void RefreshRoles()
        {
            var roles = new List<Permission>();
            // Get the actual windows roles from active directory connection or NTLM authenticated direct AD connection.
            WindowsGroups_Renamed.Clear();
            WebRoles_Renamed.Clear();

            if (HttpContext.Current.User.Identity.IsAuthenticated)
            {
                // Group SIDs come from the logon token of the request. A null identity or group
                // list leaves WindowsGroups empty.
                if (HttpContext.Current.Request.LogonUserIdentity != null && HttpContext.Current.Request.LogonUserIdentity.Groups != null)
                {
                    foreach (var group in HttpContext.Current.Request.LogonUserIdentity.Groups)
                    {
                        try
                        {
                            // The NTAccount form gives "DOMAIN\Group". When translation fails, the
                            // SID string is stored. If both fail, the group is skipped.
                            WindowsGroups_Renamed.Add(group.Translate(typeof(NTAccount)).ToString());
                        }
                        catch
                        {
                            try
                            {
                                WindowsGroups_Renamed.Add(group.Value);
                            }
                            catch { }
                        }
                    }
                }
            }
            else
            {
                // We can't easily get these roles so we also have to do an LDAP lookup.
                ArrayList Grps = CheckNTUser.GetUserGroups(UserName,this.Pwd, UserDomain);
                // The request is not authenticated, so groups come from CheckNTUser using the
                // name, domain and password stored on this object. For the built-in account, Pwd
                // was never set.
                foreach (object grp in Grps)
                {
                    WindowsGroups_Renamed.Add(grp.ToString());
                }
            }

            // Reset on every call, so groups mapped by an earlier refresh do not carry over.
            MappedWindowsGroups = new List<string>();
            // For each windows group we have to make sure it exist in the webroles
            // We then give the list of web roles back to each user.
            if ((UserDomain == @"..") && (UserName.ToLower() == "unauthenticated"))
            {
                // Give all permissions to built in admin account
                roles = Enum.GetValues(typeof(Permission)).Cast<Permission>().ToList();
            }
            else
            {
                // The cached web roles are keyed by role ID. Each value has a Name, Members and
                // Permissions.
                var webRoles = WebroleController.GetCachedWebRoles();
                // Keeps the roles whose Name equals one of the user's groups, ignoring case. For
                // example, a group "DOMAIN\Helpdesk" matches a role named "domain\helpdesk".
                var found = webRoles.Where(x => WindowsGroups_Renamed.Cast<string>().ToList<string>().ConvertAll(sa => sa.ToLower()).Contains(x.Value.Name.ToLower())).Select(y => y.Key).ToDictionary(z => z, z => webRoles[z]);
                if (found.Count == 0)
                {
                    // With no group match, only a direct Roleid on the user's htblusers row grants
                    // permissions. Without that row, roles stays empty.
                    var webroleid = Database.ExecuteDataset("SELECT Roleid FROM htblusers WHERE userdomain = @domain AND username = @username AND Roleid IS NOT NULL", Database.NewDBParameter("@domain", UserDomain), Database.NewDBParameter("@username", UserName));
                    if (webroleid.Rows.Count > 0)
                    {
                        roles = WebroleController.GetCachedWebRole(int.Parse(webroleid.Rows[0][0].ToString())).Permissions;
                    }
                }
                else
                {
                    // Here membership is tested against role Members, not role Name, after
                    // trimming and lower-casing each group.
                    MappedWindowsGroups = WindowsGroups_Renamed.Cast<string>().ToList().Where(x => webRoles.Any(y => y.Value.Members.Any(m => m.ToLower() == x.ToLower().Trim()))).ToList();
                    if(webRoles.Any(y => y.Value.Members.Any(m => m.ToLower() == (UserDomain + "\\" + UserName).ToLowerInvariant().Trim())))
                    {
                        MappedWindowsGroups.Add(UserDomain + "\\" + UserName);
                    }

                    // Takes the union of permissions across all matched roles. The set ignores
                    // repeats.
                    foreach (var webrole in found)
                    {
                        foreach (var perm in webrole.Value.Permissions)
                        {
                            if (!WebRoles_Renamed.Contains(perm)) WebRoles_Renamed.Add(perm);
                        }
                    }
                }
            }

            // Adds the built-in account's full list or the Roleid role's permissions. In the
            // group-match case this list is empty.
            foreach (var p in roles)
            {
                if (!WebRoles_Renamed.Contains(p)) WebRoles_Renamed.Add(p);
            }

            {
                // An empty or null WebsiteAccess column means everyone gets WebsiteAccess, through
                // checkaccess. Rows[0] requires a tsysConfig row.
                string sWebsiteAccess = Database.ExecuteDataset("SELECT TOP 1 WebsiteAccess FROM tsysConfig").Rows[0]["WebsiteAccess"].ToString();
                // The built-in account gets access even when the list names none of its groups.
                if (checkaccess(sWebsiteAccess) || (UserDomain == @".." && UserName.ToLower() == "unauthenticated"))
                {
                    {
                        WebRoles_Renamed.Add(Permission.WebsiteAccess);
                    }
                }
            }
        }

        private bool checkaccess(string s)
        {
            // A null WebsiteAccess column reaches this method as "" through ToString, so it
            // returns true here.
            if (string.IsNullOrEmpty(s.Trim()))
            {
                return true;
            }
            var names = s.Split(Convert.ToChar(","));
            foreach (var name in names)
            {

                foreach (string winGroup in WindowsGroups)
                {
                    if (winGroup.ToString().ToLowerInvariant().Trim() == name.ToLowerInvariant().Trim()) { return true; }
                }

                // Or check if the user have the right to login.
                if ((UserDomain + "\\" + UserName).ToLowerInvariant().Trim() == name.ToLowerInvariant().Trim()) { return true; }
            }
            // Reached only when no listed name matches a group or the account.
            return false;
        }

        // Methods
        public bool IsInRole(GARTATRO.Enums.Permission permission)
        {
            // Only reads the set built by RefreshRoles. Permission changes take effect after the
            // next refresh.
            return WebRoles_Renamed.Contains(permission);
        }

        /// <summary>
        /// A user without WebsiteAccess is sent to noaccess.aspx. Response.Redirect ends the
        /// response by default, so the calling page does not go on.
        /// </summary>
        public void CheckUserWebsiteAccess()
        {
            if (!IsInRole(GARTATRO.Enums.Permission.WebsiteAccess))
            {
                HttpContext.Current.Response.Redirect(General.PathPrefix() + "noaccess.aspx?failed=1&nowebsiteaccess=true");
            }
        }

        /// <summary>
        /// Checks website access first, so a user lacking both sees the website-access message. The
        /// missing permission's description is put in the query string.
        /// </summary>
        public void CheckRoleRedirect(GARTATRO.Enums.Permission permission)
        {
            CheckUserWebsiteAccess();
            if (!IsInRole(permission))
            {
                HttpContext.Current.Response.Redirect(General.PathPrefix() + "noaccess.aspx?failed=1&permission=" + GetPermissionDescription(permission));
            }
        }

        /// <summary>
        /// Agent status comes only from AgentID, so an inactive agent is redirected like a
        /// non-agent.
        /// </summary>
        public void CheckAgentRedirect()
        {
            CheckUserWebsiteAccess();
            if (!IsAgent())
            {
                HttpContext.Current.Response.Redirect(General.PathPrefix() + "noaccess.aspx?failed=1&permission=Agent");
            }
        }

        /// <summary>
        /// OR semantics: holding any one listed permission passes. On failure, every permission's
        /// description is listed, joined with ", ". An empty array leaves ok false and always
        /// redirects.
        /// </summary>
        public void CheckOrRolesRedirect(GARTATRO.Enums.Permission[] webroles)
        {
            var ok = false;
            var permissions = new List<string>();

            foreach (var webrole in webroles)
            {
                if (IsInRole(webrole)) ok = true;
                permissions.Add(GetPermissionDescription(webrole));
            }

            if (!ok) HttpContext.Current.Response.Redirect(General.PathPrefix() + "noaccess.aspx?failed=1&permissions=" + String.Join(", ", permissions));
        }

        /// <summary>
        /// The setter updates the field and persists the value to the user's tsyswebusers row. The
        /// getter reads only the field, which SetUserData loaded.
        /// </summary>
        public bool SortAscending
        {
            get { return sortAscending; }
            set
            {
                this.sortAscending = value;
                Database.ExecuteNonQuery("update tsyswebusers set sortascending=@p1 where username=@username", Database.NewDBParameter("@p1", value), Database.NewDBParameter("@username", WindowsName));
            }
        }

        /// <summary>
        /// Reads the enum field's DescriptionAttribute through reflection and falls back to the
        /// enum name. A value not defined by the enum makes GetField return null, and the next line
        /// then throws.
        /// </summary>
        public static string GetPermissionDescription(Permission value)
        {
            FieldInfo fieldInfo = value.GetType().GetField(value.ToString());
            DescriptionAttribute[] _Attribs = (DescriptionAttribute[])fieldInfo.GetCustomAttributes(typeof(DescriptionAttribute), false);

            if (_Attribs.Length > 0)
            {
                return _Attribs[0].Description;
            }
            return value.ToString();
        }

        /// <summary>
        /// True only when an active agent row was found during construction.
        /// </summary>
        public bool IsAgent()
        {
            return (AgentID != 0);
        }

        /// <summary>
        /// Starts a new dictionary with fixed keys: five hold empty strings and "newticket" holds
        /// -5. Because the dictionary is new on each call, Add never meets a duplicate key.
        /// </summary>
        private void SessionObjectsInit()
        {
            SessionObjects = new Dictionary<string, object>();
            SessionObjects.Add("firstrun", "");
            SessionObjects.Add("brows", "");
            SessionObjects.Add("updatecheck", "");
            SessionObjects.Add("assetcount", "");
            SessionObjects.Add("maxassets", "");
            SessionObjects.Add("newticket", (Int32)(-5));
        }
    }
}
