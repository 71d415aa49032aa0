/*
 * Covers signing in through login.aspx, the redirects that follow, and the console shell around
 * them. Each test starts from its own Site, so cookies and sessions don't carry over between
 * tests. A wrong password re-renders the page with 200, a good sign-in answers 302, and the target
 * depends on the account: /Default.aspx for the admin and the agent, /helpdesk/Default.aspx for
 * the end user. PersonalSettingsAreSaved writes the admin's settings and puts them back in a
 * finally, so later tests see the defaults.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using Xunit;

namespace Console.Tests
{
    /// <summary>Sign-in and the console shell.</summary>
    public class SignInTests
    {
        [Fact]
        public void BuiltInAdminLandsOnTheConsoleHome()
        {
            var site = new Site();
            // With no arguments SignIn presses the Built-in Admin button instead of posting a name
            // and password.
            var response = site.SignIn();
            Assert.Equal(HttpStatusCode.Found, response.StatusCode);
            Assert.Equal("/Default.aspx", response.Headers.Location.ToString());
            Assert.Equal(HttpStatusCode.OK, site.Get("Default.aspx").StatusCode);
        }

        [Fact]
        public void WrongPasswordIsRefused()
        {
            var response = new Site().SignIn("helpdesk", "not-the-password");
            // A refused sign-in answers the page itself, not a redirect.
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            Assert.Contains("Unknown user name or bad password.", Site.Text(response));
        }

        [Fact]
        public void AdminQueryStringSignsInWhenAdminLoginIsSet()
        {
            var site = new Site();
            // No form is posted: the query string alone signs the admin in when admin login is on.
            var response = site.Get("login.aspx?admin=1");
            Assert.Equal(HttpStatusCode.Found, response.StatusCode);
            Assert.Equal("/Default.aspx", response.Headers.Location.ToString());
        }

        [Fact]
        public void NameAndPasswordSignInAndTheNameIsRememberedAfterLogOut()
        {
            var site = new Site();
            var response = site.SignIn("helpdesk", "Helpdesk-1");
            Assert.Equal(HttpStatusCode.Found, response.StatusCode);
            Assert.Equal("/Default.aspx", response.Headers.Location.ToString());
            Assert.Contains("<strong>Helpdesk agent</strong>", Site.Text(site.Get("Default.aspx"))); // the name the directory gives
            // Signed out, the login page fills in the name the custauth cookie remembers.
            site.Get("login.aspx?lo=1");
            Assert.Contains("value=\"helpdesk\" name=\"NameTextBox\"", Site.Text(site.Get("login.aspx")));
        }

        [Fact]
        public void AccessCheckSendsAnonymousToLoginAndTheUnpermittedAway()
        {
            var anonymous = new Site().Get("Assets.aspx");
            Assert.Equal(HttpStatusCode.Found, anonymous.StatusCode);
            // Anonymous visitors get the exact path /login.aspx, with nothing after it.
            Assert.Equal("/login.aspx", anonymous.Headers.Location.ToString());
            var user = new Site();
            Assert.Equal("/helpdesk/Default.aspx", user.SignIn("enduser", "Enduser-1").Headers.Location.ToString());
            var refused = user.Get("Assets.aspx");
            Assert.Equal(HttpStatusCode.Found, refused.StatusCode);
            Assert.StartsWith("/noaccess.aspx", refused.Headers.Location.ToString());
        }

        [Fact]
        public void ConsoleHomeShowsTabsReportsAndCounts()
        {
            var response = Site.Admin().Get("Default.aspx");
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            string page = Site.Text(response);
            Assert.Contains("<li>Main page</li>", page);
            Assert.Contains(">Server: All servers</a>", page);
            // The count must be written as one or more digits, whatever its value.
            Assert.Matches("id=\"assetcount\">\\d+<", page);
        }

        [Fact]
        public void InvalidCertificatePageEndsTheSession()
        {
            var site = Site.Admin();
            var response = site.Get("InvalidCertificate.aspx");
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            Assert.Contains("Invalid Certificate!", Site.Text(response));
            // The session is gone once the page has shown, so the home page now redirects to
            // login.
            Assert.Equal("/login.aspx", site.Get("Default.aspx").Headers.Location.ToString());
        }

        [Fact]
        public void PersonalSettingsAreSaved()
        {
            var site = Site.Admin();
            try
            {
                // Values 3, 0, 1 and on must show as yyyy-MM-dd, Sunday, Ascending and checked
                // once the page is read again.
                Assert.Equal(HttpStatusCode.OK, SaveSettings(site, "3", "0", "1", "on").StatusCode);
                string page = Site.Text(site.Get("usersettings.aspx"));
                Assert.Contains("<option value=\"3\" selected=\"selected\">yyyy-MM-dd", page);
                Assert.Contains("<option value=\"0\" selected=\"selected\">Sunday", page);
                Assert.Contains("<option value=\"1\" selected=\"selected\">Ascending", page);
                Assert.Contains("name=\"shortcuts\" checked=\"checked\"", page);
            }
            finally
            {
                // Puts back the values the other tests rely on, even when an assertion above
                // fails; shortcuts is posted empty instead of on.
                SaveSettings(site, "1", "1", "0", "");
            }
        }

        /// <summary>Posts the personal settings form: date format, first weekday, note sorting, the shortcuts option.</summary>
        private static HttpResponseMessage SaveSettings(Site site, string dateformat, string firstday, string ascending, string shortcuts)
        {
            // The GET first supplies the view state; unlike the editor form, no __EVENTVALIDATION
            // is posted.
            string page = Site.Text(site.Get("usersettings.aspx"));
            return site.Post("usersettings.aspx", new Dictionary<string, string>
            {
                ["__VIEWSTATE"] = Site.Field(page, "__VIEWSTATE"), ["dateformat"] = dateformat, ["firstdayoftheweek"] = firstday,
                ["language"] = "1", ["sortascending"] = ascending, ["shortcuts"] = shortcuts, ["ticketssort"] = "11"
            });
        }

        [Fact]
        public void FirstRunWizardSavesTheIpRange()
        {
            var site = Site.Admin();
            string page = Site.Text(site.Get("wizard.aspx"));
            var response = site.Post("wizard.aspx", new Dictionary<string, string>
            {
                ["__VIEWSTATE"] = Site.Field(page, "__VIEWSTATE"), ["ScanIP"] = "on", ["IPstart"] = "10.77.0.1", ["IPend"] = "10.77.0.254",
                ["WinUsername"] = "", ["SNMPcom"] = "public", ["dateformat"] = "1", ["finish"] = "Finish"
            });
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            // The finished wizard answers 200 and shows the wizarddone element instead of
            // redirecting.
            Assert.Contains("id=\"wizarddone\"", Site.Text(response));
            // The saved range end is written back into the wizard form when the page is loaded
            // again.
            Assert.Contains("value=\"10.77.0.254\" name=\"IPend\"", Site.Text(site.Get("wizard.aspx")));
        }
    }
}
