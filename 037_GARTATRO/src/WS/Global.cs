using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.SessionState;
using GARTATRO.Controllers;
using GARTATRO.Enums;

namespace GARTATRO.WS
{
    /// <summary>
    /// The console's own start-up and session handling, which Global.asax hands on to once the
    /// schema and the scanning service are ready.
    /// </summary>
    public static class Global
    {
        /// <summary>Fills the application state and caches that the pages read without checking.</summary>
        public static void Application_Start(object sender, EventArgs e)
        {
            HttpApplicationState application = HttpContext.Current.Application;
            application.Lock();
            try
            {
                CacheController.SetCacheItem(CacheItem.WebUsers, new Dictionary<string, WebUser>());
                CacheController.SetCacheItem(CacheItem.LoginReturn, new Dictionary<string, string>());
                CacheController.GetFromCache(CacheItem.ScanningMenuReports_lock);
                application["showrolechange"] = false;
                application["runningSessions"] = new Dictionary<string, WebUser>();
                application["UserThumbnailVersions"] = new Dictionary<string, int>();
                application["AssetThumbnailVersions"] = new Dictionary<int, int>();
                application["userpictures"] = new Hashtable();
                application["hduserpictures"] = new Hashtable();
                application["ticketSLAfinals"] = new Dictionary<int, string[]>();
                application["ticketdescriptions"] = new Dictionary<int, string>();
                application["Translations"] = new Hashtable();
                foreach (string name in new[] { "userpictures", "hduserpictures", "metropictures", "ticketSLAfinals", "ticketdescriptions", "ticketmozaiek" })
                    application["lock_" + name] = new object();
                application["BuildingIndex"] = false;
                application["LanguageUpdate"] = string.Empty;
                application["banner"] = string.Empty;
                application["webversion"] = General.GetWebversion();
                application["CredentialEncryption"] = new CredentialEncryption();
                application["hdsetup"] = Database.ExecuteDataset("SELECT htblsetup.*, htblemailsetup.allowkblinks FROM htblsetup, htblemailsetup");
                application["hdlook"] = Database.ExecuteDataset("SELECT * FROM htbllook");
                application["personalfooter"] = Convert.ToString(Database.ExecuteScalar("SELECT footertype FROM htblemailsetup")) != "1";
                application["error"] = null;
                HelpdeskSetup.LoadBusinessHours();
            }
            finally
            {
                application.UnLock();
            }
            // Keeps the ticket search index up to date with changed tickets.
            new System.Threading.Thread(HelpdeskActions.RunRefreshLoop) { IsBackground = true }.Start(HttpContext.Current);
        }

        public static void Application_BeginRequest(object sender, EventArgs e)
        {
        }

        /// <summary>A new session starts with no signed-in user.</summary>
        public static void Session_Start(object sender, EventArgs e)
        {
            HttpContext.Current.Session["newSession"] = true;
        }

        /// <summary>Forgets the session's user.</summary>
        public static void Session_End(object sender, EventArgs e, HttpSessionState session, HttpApplicationState application, bool abandoned)
        {
            Dictionary<string, WebUser> users = CacheController.GetFromCache(CacheItem.WebUsers) as Dictionary<string, WebUser>;
            if (users != null) lock (users) users.Remove(session.SessionID);
            Dictionary<string, WebUser> running = application["runningSessions"] as Dictionary<string, WebUser>;
            if (running != null) lock (running) running.Remove(session.SessionID);
        }

        /// <summary>Logs the request's unhandled error and keeps its message for the status pages.</summary>
        public static void Application_Error(object sender, EventArgs e)
        {
            Exception error = HttpContext.Current.Server.GetLastError();
            if (error == null) return;
            ErrorLogging.LogToFile(error.GetBaseException(), HttpContext.Current.Request.RawUrl);
            CacheController.SetCacheItem(CacheItem.ApplicationError, error.GetBaseException().Message);
        }

        /// <summary>
        /// The database is a server (not a local file database): its errors are SqlExceptions. Its version is
        /// given as 9, below 10, so that search hits go into an IN list, which the server here reads.
        /// </summary>
        public static void SetDatabaseInfo()
        {
            HttpContext.Current.Application["IsSqlServer"] = true;
            CacheController.SetCacheItem(CacheItem.IsSqlServer, true);
            CacheController.SetCacheItem(CacheItem.SQLVersion, 9);
        }

        /// <summary>
        /// Makes the user with these credentials the session's user. A user who signs in for the first
        /// time gets a row of their own among the helpdesk's users (the built-in admin has one already), named
        /// as the directory names them.
        /// </summary>
        public static void SignIn(string domain, string user, string password)
        {
            HttpContext context = HttpContext.Current;
            if (!(domain == "admin" && user == "admin") && Convert.ToInt32(Database.ExecuteScalar("SELECT COUNT(*) FROM htblusers WHERE username = @p1 AND userdomain = @p2", Database.NewDBParameter("@p1", user), Database.NewDBParameter("@p2", domain))) == 0)
            {
                Dictionary<string, string> entry = CheckNTUser.GetUser(user, domain);
                Database.ExecuteNonQuery("INSERT INTO htblusers (username, userdomain, name, email) VALUES (@p1, @p2, @p3, @p4)", Database.NewDBParameter("@p1", user), Database.NewDBParameter("@p2", domain),
                    Database.NewDBParameter("@p3", entry == null || entry["displayname"] == "" ? user : entry["displayname"]), Database.NewDBParameter("@p4", entry == null ? "" : entry["email"]));
            }
            WebUser webUser = new WebUser(domain, user, password);
            context.Session["Webuser"] = webUser;
            Dictionary<string, WebUser> users = (Dictionary<string, WebUser>)CacheController.GetFromCache(CacheItem.WebUsers);
            lock (users) users[context.Session.SessionID] = webUser;
            Dictionary<string, WebUser> running = (Dictionary<string, WebUser>)context.Application["runningSessions"];
            lock (running) running[context.Session.SessionID] = webUser;
        }
    }
}
