/*
 * Drives the login page: Load prepares page values and may sign in the built-in admin at once,
 * LoginBtnClick splits the typed name into domain and user, checks the credentials and logs the
 * attempt, and CompleteLogin signs in, writes the custauth cookie and redirects. Page values are
 * handed back through ref parameters. The custauth cookie written by CompleteLogin is what Load
 * reads on a later visit to prefill the previous user. Session["newSession"] is set false both on
 * load and on sign-in, and Load uses it to clear an earlier session's data before a fresh login.
 */
using System;
using System.Data;
using System.DirectoryServices;
using System.Data.SqlClient;
using System.Web.SessionState;
using System.Web;
using System.Web.UI;
using System.Security.Cryptography;

namespace GARTATRO.WS
{
    public class Login
    {
        public Login()
        {
        }

        /// <summary>
        /// Fills the page's ref values; the caller only gets them if no redirect ends the request
        /// first. On the first run the admin is signed in at once, and CompleteLogin redirects,
        /// which ends the response, so nothing below runs in that case.
        /// </summary>
        public static void Load(object sender, EventArgs e, ref bool adminlogin, ref DataRow customlayout, ref string[] previouslogin, ref string thisdomain, ref bool indomain, ref string hostname)
        {
            if ((bool)Database.ExecuteDataset("SELECT Firstrun FROM tsysconfig", true).Rows[0][0])
            {
                CompleteLogin(sender, e, "admin", "admin", "admin");
            }

            HttpContext Current = HttpContext.Current;
            // The lock_* objects must already be in Application state, since lock on null throws;
            // the lock stops two requests from both creating the shared picture tables.
            lock (Current.Application["lock_userpictures"])
            { if (Current.Application["userpictures"] == null) Current.Application["userpictures"] = new System.Collections.Hashtable(); }

            lock (Current.Application["lock_hduserpictures"])
            { if (Current.Application["hduserpictures"] == null) Current.Application["hduserpictures"] = new System.Collections.Hashtable(); }

            lock (Current.Application["lock_metropictures"])
            { if (Current.Application["metropictures"] == null) Current.Application["metropictures"] = new System.Collections.Hashtable(); }

            var page = (Page)HttpContext.Current.Handler;

            // An already signed-in user is sent to the start page; Redirect ends the response
            // here.
            if (HttpContext.Current.User.Identity.IsAuthenticated)
            {
                Current.Response.Redirect(General.PathPrefix() + "Default.aspx");
            }
            // adminlogin also goes back to the page, which passes it on to LoginBtnClick.
            adminlogin = Boolean.Parse(Database.ExecuteScalar("SELECT TOP 1 adminlogin FROM TsysConfig", true).ToString());

            if (adminlogin)
            {
                // With admin login enabled, a request whose query has admin=1 signs in as the
                // built-in admin without the form.
                if (Current.Request["admin"] != null)
                {
                    if (Current.Request["admin"] == "1")
                    {
                        CompleteLogin(sender, e, "admin", "admin", "admin");
                    }
                }
            }
            if (!page.IsPostBack)
            {
                // A missing cookie is replaced by an empty one, so the reads below give null
                // instead of failing on the cookie itself.
                HttpCookie previousAuth = Current.Request.Cookies["custauth"] ?? new HttpCookie("custauth");
                // Slots: 0 is the domain and 1 the user name from the cookie, 2 the display name
                // and 3 the user id from htblusers; 2 and 3 stay null when no row matches, and any
                // failure in the lookup is swallowed, leaving the prefill partly empty.
                previouslogin = new string[4];
                try
                {
                    previouslogin[0] = previousAuth.Values["userdomain"];
                    previouslogin[1] = previousAuth.Values["username"];
                    System.Data.IDbDataParameter[] pars = new System.Data.IDbDataParameter[] { Database.NewDBParameter("@p1", previouslogin[0]), Database.NewDBParameter("@p2", previouslogin[1]) };
                    DataTable dt = Database.ExecuteDataset("SELECT htblusers.userid, htblusers.name FROM htblusers\r\n                                                       WHERE htblusers.userdomain = @p1 AND htblusers.username = @p2", true, pars);
                    if (dt.Rows.Count > 0)
                    {
                        previouslogin[2] = dt.Rows[0]["name"].ToString();
                        previouslogin[3] = dt.Rows[0]["userid"].ToString();
                    }
                }
                catch
                { }

                // A false newSession means this session already went through Load or a sign-in, so
                // its data is cleared and the session end handling runs; the last argument is
                // false only when the request has lo=1.
                if (Current.Session["newSession"] != null && ((bool)Current.Session["newSession"]) == false)
                {
                    Current.Session.RemoveAll();
                    Global.Session_End(sender, e, Current.Session, Current.Application, (Current.Request["lo"] != null && Current.Request["lo"] == "1") ? false : true);
                }
            }

            // Set after the check above, so the next non-postback load in this session clears the
            // session again.
            Current.Session["newSession"] = false;
            indomain = NetUtil.IsInDomain();
            // If the domain lookup throws, thisdomain keeps the value the caller passed in.
            try
            {
                if (indomain)
                { thisdomain = NetUtil.GetDomainName(); }
                else
                { thisdomain = Environment.MachineName; }
            }
            catch
            {
                //failed to get logged on domain
            }
            // Takes the first row, so TsysCustomLayout must hold at least one row.
            customlayout = Database.ExecuteDataset("SELECT * FROM TsysCustomLayout", true).Rows[0];
            hostname = Environment.MachineName;

        }

        /// <summary>
        /// Runs on the login button. The built-in admin shortcut is tried before page validation;
        /// all other credentials are checked only when the page is valid.
        /// </summary>
        public static void LoginBtnClick(object sender, EventArgs e, System.Web.UI.WebControls.TextBox NameTextBox, System.Web.UI.WebControls.TextBox PasswordTextBox, System.Web.UI.WebControls.CustomValidator CustomValidator1, bool adminlogin)
        {
            string domain, user;
            int returnCode;
            string ipAddress;
            var current = HttpContext.Current;
            Exclude.JsReturnObject js;
            var page = (Page)HttpContext.Current.Handler;
            ipAddress = HttpContext.Current.Request.UserHostAddress;

            // Check for particular server
            domain = NameTextBox.Text.Split('\\').Length != 1 ? NameTextBox.Text.Split('\\')[0] : "";
            // Text before the first backslash is the domain and the text after it the user:
            // 'CORP\jdoe' gives domain CORP and user jdoe, 'jdoe' gives an empty domain and user
            // jdoe, and 'a\b\c' gives a and b.
            user = NameTextBox.Text.Split('\\').Length != 1 ? NameTextBox.Text.Split('\\')[1].Trim() : NameTextBox.Text.Split('\\')[0].Trim();

            // An empty or '.' domain with user admin signs in as the built-in admin when admin
            // login is on; CompleteLogin redirects, so the code below does not run then.
            if ((domain == "." || domain == "") && user == "admin" && adminlogin == true)
            {
                AuditLog.SaveLogonAttempt(true, ipAddress, "Built-in admin");
                CompleteLogin(sender, e, "admin", "admin", "admin");
            }

            if (page.IsValid)
            {
                //if domain is not set, administrator must be logging in from the localmachine
                //if machine is part of a domain, the login should be rejected, if not, permit
                if (domain == "")
                {
                    if (NetUtil.IsInDomain())
                    {
                        if (NameTextBox.Text.Contains("@"))
                        {
                            //for user@domain
                            user = NameTextBox.Text.Split('@')[0];
                        }

                        domain = NetUtil.GetDomainName();
                    }
                    else
                    {
                        //user logging in to local machine
                        domain = ".";
                    }
                }
                
                if (domain == ".")
                {
                    //the same as using the machine's fqdn
                    domain = Environment.MachineName;
                }

                // Emsg must hold an integer or int.Parse throws; codes 0, 1, 2 and 4 count as
                // success and any other code, for example 3, leads to the failure branch.
                js = CheckNTUser.Check(user, PasswordTextBox.Text, domain, domain);
                returnCode = int.Parse(js.Emsg);
                if (returnCode == 0 || returnCode == 1 || returnCode == 2 || returnCode == 4)
                {
                    AuditLog.SaveLogonAttempt(true, ipAddress, domain + "\\" + user);
                    CompleteLogin(sender, e, domain, user, PasswordTextBox.Text);
                    current.Session["loginerror"] = "";
                }
                else
                {
                    // The failure is logged and the validator marked invalid so the page shows an
                    // error; the message is the first cell of the result's AddedRows and is kept
                    // in the session.
                    AuditLog.SaveLogonAttempt(false, ipAddress, domain + "\\" + user);
                    CustomValidator1.IsValid = false;
                    //User and password wored not OK
                    current.Session["loginerror"] = ((Exclude.JsReturnObject)js).AddedRows[0][0];
                }
            }
        }

        /// <summary>
        /// Signs in, remembers the user in a cookie, then redirects to a stored return page or to a
        /// start page chosen by permission, so every path ends in a redirect.
        /// </summary>
        private static void CompleteLogin(object sender, EventArgs e, string domain, string user, string password)
        {
            HttpContext Current = HttpContext.Current;
            Current.Session["newSession"] = false;

            Global.SignIn(domain, user, password);

            // The cookie holds only the user name and domain, lasts 15 days and is HttpOnly so
            // page scripts cannot read it; Load reads it back to prefill the next login.
            var authCookie = new HttpCookie("custauth");
            authCookie.HttpOnly = true;
            authCookie.Values["username"] = user;
            authCookie.Values["userdomain"] = domain;
            authCookie.Expires = DateTime.Now.AddDays(15);
            Current.Response.Cookies.Add(authCookie);

            bool returnpageHasrun;
            var returnpage = "";
            returnpageHasrun = false;

            // The return page is looked up by session ID in a shared cached dictionary, under its
            // lock so concurrent requests don't read it mid-change; with no entry returnpage stays
            // empty.
            lock (GARTATRO.Controllers.CacheController.GetFromCache(GARTATRO.Enums.CacheItem.LoginReturn_lock))
            { if (((System.Collections.Generic.Dictionary<string, string>)GARTATRO.Controllers.CacheController.GetFromCache(GARTATRO.Enums.CacheItem.LoginReturn)).ContainsKey(Current.Session.SessionID)) { returnpage = ((System.Collections.Generic.Dictionary<string, string>)GARTATRO.Controllers.CacheController.GetFromCache(GARTATRO.Enums.CacheItem.LoginReturn))[Current.Session.SessionID]; } }

            if (returnpage != "")
            {
                // A return page is skipped when its lower-cased text contains any of these
                // fragments, so '/Reports/Feed.ashx' or 'Login.aspx?x' fall through to the default
                // start page.
                var dontredirect = new string[]{"login.aspx","?action=", ".ashx","/actions","/cleditor","/css","/customdata",
                "/datadictionary","fullcalendar","/images","/img","/js","/lang","/templates","/userpictures", "/vendors", "/widgets", "/widgetscustom",
                "usersettings.aspx", "upgradeinprogress.aspx", "hoverasset.aspx", "thumbnail.aspx", "refreshcache.aspx", "reportjson.aspx", "custompages", "scanstatus.aspx"};
                bool pass = true;
                foreach (string dont in dontredirect)
                {
                    if (returnpage.ToLower().Contains(dont))
                    {
                        pass = false;
                        break;
                    }
                }

                if (pass)
                {
                    Current.Response.Redirect(returnpage);
                    returnpageHasrun = true;
                }
            }

            // Default start page: Default.aspx for users with AccessAssetManagement,
            // helpdesk/Default.aspx for everyone else.
            if (!returnpageHasrun)
            {
                Current.Response.Redirect(General.PathPrefix() + (User.Current().IsInRole(GARTATRO.Enums.Permission.AccessAssetManagement) ? "Default.aspx" : "helpdesk/Default.aspx"));
            }
        }
    }
}
