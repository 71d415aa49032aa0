/*
 * Holds requests on an upgrade page until both the schema check and the scan-server check pass,
 * then passes application, session and error events on to GARTATRO.WS.Global. Application_Start
 * clears the runtime cache, seeds the shared cache entries and sets the "updateinprogress" flag.
 * While that flag is not false, BeginRequest runs the checks again and starts the delegated
 * application once they succeed. Session_Start counts starts per session ID under a lock on the
 * SessionSort cache object. AcquireRequestState runs the delegated session start once if
 * Session_Start skipped it during an upgrade.
 */
using System;
using System.Web;
using System.Diagnostics;
using System.Collections.Generic;
using System.Collections;
using System.Web.SessionState;
using GARTATRO.Controllers;
using GARTATRO.Enums;
using System.Threading;
using GARTATRO;

namespace ASP
{
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class global_asax : global::System.Web.HttpApplication
    {
        private static bool __initialized;

        private void Application_BeginRequest(object sender, EventArgs e)
        {
            var context = HttpContext.Current;
            int currentVersion;

            // The fast path needs the flag to be exactly false; a flag that is null or true goes
            // to the check branch below.
            if (context.Application["updateinprogress"] != null && (bool)context.Application["updateinprogress"] == false && !context.Request.RawUrl.ToLower().Contains("upgradeinprogress.aspx"))
            {
                // An HTTPS redirect is considered only when the request is not the toggleHttps
                // action, both settings exist, and the command-line test for iisexpress.config
                // passes.
                if (context.Request["action"] != "toggleHttps" && context.Application != null && context.Application["forceHttps"] != null && context.Application["httpsPort"] != null && Strings.InStr(Environment.CommandLine.ToLowerInvariant(), "iisexpress.config") != -1)
                {
                    if ((bool)context.Application["forceHttps"] == true && context.Request.IsSecureConnection != true && (string)context.Application["httpsPort"] != "")
                    {
                        Response.Redirect("https://" + Request.ServerVariables["SERVER_NAME"] + ":" + context.Application["httpsPort"] + context.Request.RawUrl);
                    }
                    else
                    {
                        GARTATRO.WS.Global.Application_BeginRequest(sender, e);
                    }
                }
                else
                {
                    GARTATRO.WS.Global.Application_BeginRequest(sender, e);
                }

            }
            else if (!context.Request.RawUrl.ToLower().Contains("upgradeinprogress.aspx") && !context.Request.RawUrl.ToLower().Contains("compilecheck.aspx"))
            {
                bool canUpgrade = false;
                // Any exception from the schema check is swallowed and leaves canUpgrade false, so
                // a failing check sends the user to the upgrade page.
                try
                {
                    canUpgrade = General.SchemaVersionUpToDate(out currentVersion);
                }
                catch {
                }

                if (canUpgrade && General.ScanServerAvailable())
                {
                    // The flag is cleared before the delegated start runs, so later requests take
                    // the fast path instead of checking again.
                    context.Application["updateinprogress"] = false;
                    GARTATRO.WS.Global.Application_Start(sender, e);
                }
                else
                {
                    context.Response.Redirect(General.PathPrefix() + "UpgradeInProgress.aspx?action=schema");
                }
            }

            // A stored exception is thrown again on each request that gets this far, which routes
            // it to Application_Error.
            if (Application["error"] != null)
                throw (Exception)Application["error"];
        }

        private void Application_AcquireRequestState(object sender, EventArgs e)
        {
            var context = HttpContext.Current;

            // This catches up a delegated session start that Session_Start skipped during an
            // upgrade. It fires at most once per application, because sessionInitiated is then set
            // true, and it needs session state to be available.
            if (context.Application["updateinprogress"] != null && context.Application["sessionInitiated"] != null && (bool)context.Application["updateinprogress"] == false && (bool)context.Application["sessionInitiated"] == false && context.Session != null)
            {
                GARTATRO.WS.Global.Session_Start(sender, e);
                context.Application["sessionInitiated"] = true;
            }
        }

        private void Application_Start(object sender, EventArgs e)
        {
            var context = HttpContext.Current;


            // The application lock is held while the runtime cache is emptied.
            context.Application.Lock();
            if (System.Web.HttpRuntime.Cache != null)
            {
                foreach (DictionaryEntry item in System.Web.HttpRuntime.Cache)
                {
                    System.Web.HttpRuntime.Cache.Remove((string)item.Key);
                }
            }
            context.Application.UnLock();

            // Sessions maps each session ID to the number of times it has started; the SessionSort
            // object serves as the lock that guards it.
            CacheController.SetCacheItem(CacheItem.Sessions, new Dictionary<string, int>());
            CacheController.SetCacheItem(CacheItem.SessionSort, new object());
            CacheController.SetCacheItem(CacheItem.ApplicationError, string.Empty);
            CacheController.SetCacheItem(CacheItem.FixedAssets, true);
            CacheController.SetCacheItem(CacheItem.LearnMore, true);
            CacheController.SetCacheItem(CacheItem.GettingStarted, string.Empty);
            if (Process.GetCurrentProcess().ProcessName.CompareTo("iisexpress") == 0)
            {
                CacheController.SetCacheItem(CacheItem.ServerType, "IIS Express");
            }
            else
            {
                CacheController.SetCacheItem(CacheItem.ServerType, "IIS Server");
            }

            CacheController.SetCacheItem(CacheItem.AssetExportSort, new object());
            CacheController.SetCacheItem(CacheItem.AuditSessions, 0);

            GARTATRO.WS.Global.SetDatabaseInfo();
            int currentVersion = 0;
            bool canUpgrade = false;
            try
            {
                canUpgrade = General.SchemaVersionUpToDate(out currentVersion);
            }
            catch
            {

            }

            // The flag is true unless both checks pass. For example, an up-to-date schema with no
            // scan server available gives true, and requests are then redirected.
            context.Application["updateinprogress"] = !(canUpgrade && General.ScanServerAvailable());
            System.Web.HttpContext.Current.Application["sessionInitiated"] = false;

            if ((bool)context.Application["updateinprogress"] == false)
            {
                GARTATRO.WS.Global.Application_Start(sender, e);
            }
        }
        private void Session_Start(object sender, EventArgs e)
        {
            bool lockTaken = false;
            object sessionSort = null;

            try
            {
                // The lock object is assigned inside the call so that the finally block exits the
                // same object, and only if the lock was actually taken.
                System.Threading.Monitor.Enter(sessionSort = CacheController.GetFromCache(CacheItem.SessionSort), ref lockTaken);

                Dictionary<string, int> sessions = (Dictionary<string, int>)CacheController.GetFromCache(CacheItem.Sessions);

                // A repeated start for the same session ID raises its count, for example from 1 to
                // 2.
                if (sessions.ContainsKey(Session.SessionID))
                {
                    sessions[Session.SessionID] = sessions[Session.SessionID] + 1;
                }
                else
                {
                    sessions.Add(Session.SessionID, 1);
                }
            }
            finally
            {
                if (lockTaken) System.Threading.Monitor.Exit(sessionSort);
            }
            System.Web.HttpContext context = System.Web.HttpContext.Current;

            // During an upgrade the delegated start is skipped and sessionInitiated stays false,
            // so AcquireRequestState runs it later.
            if ((bool)context.Application["updateinprogress"] == false)
            {
                GARTATRO.WS.Global.Session_Start(sender, e);
                System.Web.HttpContext.Current.Application["sessionInitiated"] = true;
            }

            if (Application["error"] != null)
                throw (Exception)Application["error"];
        }

        private void Application_Error(object sender, EventArgs e)
        {
            GARTATRO.WS.Global.Application_Error(sender, e);
        }

        private void Session_End(object sender, EventArgs e)
        {
            GARTATRO.WS.Global.Session_End(sender, e, Session, Application, false);
        }

        [DebuggerNonUserCode()]
        public global_asax()
        {
            if ((__initialized == false))
            {
                __initialized = true;
            }
        }

        /// <summary>
        /// Gives the current context's profile as a DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
    }
}
namespace __ASP {
    
    
    /// <summary>
    /// Supplies new global_asax instances through a private static factory method, and its private
    /// constructor stops it from being instantiated.
    /// </summary>
    internal class FastObjectFactory_app_global_asax {
        
        private FastObjectFactory_app_global_asax() {
        }
        
        private static object Create_ASP_global_asax() {
            return new ASP.global_asax();
        }
    }
}
