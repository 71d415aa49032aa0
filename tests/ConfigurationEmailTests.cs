/*
 * Checks configuration and mail pages through the helpdesk action endpoints, signed in as admin.
 * Page wraps each GET or POST with a 200 check and returns the body. Sql runs statements through
 * the database options page, both to set up rows that no form writes and to remove what a test
 * added. Mail accounts are tested by pointing one account at a local mail server and another at a
 * port freed just before, then polling the status list until both have been tried.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace Console.Tests
{
    /// <summary>
    /// Configuration and e-mail, signed in as the built-in admin: local Windows accounts, SLA
    /// targets, interface translations, the mail accounts' status, the deadline icon and names
    /// refused as duplicates.
    /// </summary>
    public class ConfigurationEmailTests
    {
        private const string Users = "configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=";
        private const string Setup = "configuration/HelpdeskSetup/HelpdeskSetupActions.aspx?action=";
        private const string Mail = "configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=";
        private static readonly string Run = Guid.NewGuid().ToString("N").Substring(0, 6);

        private static string Page(Site site, string path, Dictionary<string, string> form = null)
        {
            // A null form means a GET; any form, even an empty one, is posted.
            var response = form == null ? site.Get(path) : site.Post(path, form);
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            return Site.Text(response);
        }

        /// <summary>Runs SQL through the database options page, as an administrator can.</summary>
        private static void Sql(Site site, string sql)
        {
            // The options page answers with a span starting with the success text; anything else
            // fails the test here.
            Assert.StartsWith("<span>- Command completed successfully", Page(site, "Configuration/DatabaseOptions/Options.aspx?action=execsql", new Dictionary<string, string> { ["sqltext"] = sql }));
        }

        [Fact]
        public void LocalAccountsAreListedAndAdded()
        {
            var site = Site.Admin();
            // Deleting them first makes both accounts offered again, even if an earlier run added
            // them.
            Sql(site, "DELETE FROM htblusers WHERE username IN ('reception', 'workshop')");
            // Option values have the shape name|||rest, and only these two accounts' values are
            // collected.
            var accounts = Regex.Matches(Page(site, Users + "addlocalclients"), "value=\"((?:reception|workshop)\\|\\|\\|[^\"]+)\"").Select(m => m.Groups[1].Value).ToList();
            Assert.Equal(2, accounts.Count);
            foreach (string account in accounts)
            {
                string added = Page(site, Users + "addlocalclients", new Dictionary<string, string> { ["added"] = account });
                // The answer is JSON, so the two backslashes here are an escaped single backslash:
                // the added row's cell ends with a backslash, the account name and the array's
                // close.
                Assert.Contains("\\\\" + account.Split('|')[0] + "\"]", added);
            }
            // Once added, an account is no longer offered.
            Assert.DoesNotContain("reception|||", Page(site, Users + "addlocalclients"));
            Assert.Equal(HttpStatusCode.OK, site.Get(Users + "addlocalagents").StatusCode);
        }

        [Fact]
        public void SlaKeepsTheCompaniesAndDepartmentsOfItsPopup()
        {
            var site = Site.Admin();
            string added = Page(site, Setup + "addsla", new Dictionary<string, string>
            {
                ["name"] = "SLA " + Run, ["hours"] = "1", ["days1"] = "0", ["hours1"] = "4", ["minutes1"] = "0", ["days2"] = "2", ["hours2"] = "0", ["minutes2"] = "0",
                ["slacompanies1"] = "Acme " + Run, ["slacompanies2"] = "Globex " + Run, ["sladeps1"] = "Finance " + Run
            });
            string id = JsonDocument.Parse(added).RootElement.GetProperty("AddedRows")[0][0].GetString();
            // The targets popup must reload both companies and the department into inputs with
            // their class names.
            string targets = Page(site, Setup + "getslatargets&id=" + id);
            Assert.Contains("class=\"required slacompany\" value=\"Acme " + Run + "\"", targets);
            Assert.Contains("class=\"required slacompany\" value=\"Globex " + Run + "\"", targets);
            Assert.Contains("class=\"required sladepartment\" value=\"Finance " + Run + "\"", targets);
            // Deleting the SLA keeps it from showing up in later runs.
            Page(site, Setup + "deletesla", new Dictionary<string, string> { ["id"] = id });
        }

        [Fact]
        public void TranslatedInterfaceTextShowsInItsPopup()
        {
            var site = Site.Admin();
            string text = "Open tickets " + Run;
            // A translation row for language 2; the popup shows the source text as lang0 and the
            // translation as lang1.
            Sql(site, "INSERT INTO htbltranslations (language, text, translation) VALUES (2, '" + text + "', 'Bileta të hapura " + Run + "')");
            // The text contains spaces, so it is escaped before being passed as the id.
            string popup = Page(site, "configuration/HdConfigActions.aspx?type=translations&id=" + Uri.EscapeDataString(text));
            Assert.Contains("name=\"lang0\" value=\"" + text + "\"", popup);
            Assert.Contains("name=\"lang1\" value=\"Bileta të hapura " + Run + "\"", popup);
            Sql(site, "DELETE FROM htbltranslations WHERE text = '" + text + "'");
        }

        [Fact]
        public void MailAccountsAreTestedByTheScanningServer()
        {
            var site = Site.Admin();
            // Sets the mail settings' server name to localhost.
            Page(site, Mail + "editsetting", new Dictionary<string, string> { ["__VIEWSTATE"] = "", ["field"] = "servername", ["value"] = "{\"servername\":\"localhost\"}", ["type"] = "1" });
            var smtp = new MailServerTests.OneMailServer();
            // Port 0 asks the system for a free port; stopping the listener straight away leaves
            // nothing listening there, so connections to it fail.
            var closed = new TcpListener(IPAddress.Loopback, 0);
            closed.Start();
            string port = ((IPEndPoint)closed.LocalEndpoint).Port.ToString();
            closed.Stop();
            // The first account only sends mail, through the test mail server's port.
            var account = new Dictionary<string, string>
            {
                ["__VIEWSTATE"] = "", ["displayname"] = "Sent " + Run, ["address"] = "sent" + Run + "@localhost", ["noincomingmail"] = "on", ["ssl"] = "0", ["protocol"] = "2",
                ["SMTPserver"] = "127.0.0.1", ["SMTPport"] = smtp.Port.ToString(), ["ssl2"] = "0", ["protocol2"] = "1"
            };
            string sent = JsonDocument.Parse(Page(site, Mail + "addemailaccount", account)).RootElement.GetProperty("AddedRows")[0][0].GetString();
            // A copy with overrides: incoming mail enabled, and both incoming and outgoing pointed
            // at the closed port.
            account = new Dictionary<string, string>(account) { ["displayname"] = "Down " + Run, ["address"] = "down" + Run + "@localhost", ["noincomingmail"] = "",
                ["mailserver"] = "127.0.0.1", ["serverport"] = port, ["authentication"] = "on", ["username"] = "desk", ["password"] = "secret",
                ["inboxfolders"] = "INBOX", ["archivefolder"] = "Archive", ["ignoredfolder"] = "Trash", ["SMTPport"] = port };
            string down = JsonDocument.Parse(Page(site, Mail + "addemailaccount", account)).RootElement.GetProperty("AddedRows")[0][0].GetString();

            // Each row: id, state (0 ok, 1 errors, 4 not tried yet), address, name, incoming and outgoing error, tried.
            Dictionary<string, string[]> status = null;
            // At most 60 polls 500 ms apart, about 30 seconds. The Sleep sits in the loop's step,
            // so the first poll comes without waiting, and the loop stops once neither row is in
            // state 4.
            for (int i = 0; i < 60 && (status == null || status[sent][1] == "4" || status[down][1] == "4"); i++, Thread.Sleep(500))
                status = JsonDocument.Parse(Page(site, Mail + "testemailaccounts")).RootElement.GetProperty("AddedRows").EnumerateArray()
                    .Select(row => row.EnumerateArray().Select(cell => cell.GetString()).ToArray()).ToDictionary(row => row[0]);
            // The working account ends in state 0 with both error columns empty.
            Assert.Equal(new[] { "0", "", "" }, new[] { status[sent][1], status[sent][4], status[sent][5] });
            // The account at the closed port ends in state 1 with a connection error both ways.
            Assert.Equal(new[] { "1", "Connection error.", "Connection error." }, new[] { status[down][1], status[down][4], status[down][5] });
            foreach (string id in new[] { sent, down })
                Page(site, Mail + "deleteemailaccount&accountid=" + id);
        }

        [Fact]
        public void DeadlinePopupPreviewsTheFirstIconByItsName()
        {
            string popup = Page(Site.Admin(), Setup + "adddeadline");
            // The first option of the icon list is the one the preview must start with.
            string first = Regex.Match(popup, "<option value=\"([^\"]+)\"").Groups[1].Value;
            // Regex.Escape is needed because icon file names contain dots.
            Assert.Matches("id=\"previmg\" alt=\"\" src=\"[^\"]*/helpdesk/icons/" + Regex.Escape(first) + "\"", popup);
        }

        [Fact]
        public void DuplicateCredentialAndRangeAreRefusedWithTheirOwnText()
        {
            var site = Site.Admin();
            var credential = new Dictionary<string, string> { ["__EVENTTARGET"] = "", ["type"] = "3", ["name"] = "Cred " + Run, ["login"] = "root", ["password"] = "x" };
            Page(site, "Scanning/Credentials/credentialsactions.aspx?action=addcred", credential);
            // The same credential posted a second time must be refused with its own message.
            Assert.StartsWith("This Credential name already exists!", JsonDocument.Parse(Page(site, "Scanning/Credentials/credentialsactions.aspx?action=addcred", credential)).RootElement.GetProperty("Emsg").GetString());
            string[] range = ScanningTests.NewRange();
            ScanningTests.AddRange(site, range);
            // The same range added twice must be refused with the range's own message.
            Assert.StartsWith("This IP range already exists!", JsonDocument.Parse(ScanningTests.AddRange(site, range)).RootElement.GetProperty("Emsg").GetString());
        }
    }
}
