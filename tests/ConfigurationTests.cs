/*
 * Drives the configuration area of the console through a Site client signed in as the admin, and
 * asserts on status codes, page markup and JSON answers. Form posts come from two sources: Inputs
 * scrapes a page's fields and the test changes a few of them, or the test writes a literal
 * dictionary. The server options form also needs chksm computed from chkr with Checksum. PostJson
 * requires a 200 before it parses the reply. The last theory signs in as helpdesk and expects each
 * page to answer with a redirect to the given target.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text.Json;
using System.Text.RegularExpressions;
using Xunit;

namespace Console.Tests
{
    /// <summary>Configuration: home, server options, web users, user pages, database options, wait times, software licences.</summary>
    public class ConfigurationTests
    {
        /// <summary>
        /// Relative path of the server options page; it is fetched for its fields and also posted
        /// to.
        /// </summary>
        private const string ServerOptions = "configuration/ServerOptions/Default.aspx";
        /// <summary>
        /// Prefix of the server-side control names; each option key is this prefix plus the field
        /// name, as in Option + "NACOMPDAYS".
        /// </summary>
        private const string Option = "ctl00$ctl00$MainContent$MainContent$";
        /// <summary>
        /// Ends with "action=", so callers append the action name and then any further query pairs
        /// joined with &amp;.
        /// </summary>
        private const string UserPages = "configuration/UserPages/UserpagesActions.aspx?action=";

        /// <summary>The named inputs of a page as a browser posts them (checkboxes only when checked).</summary>
        private static Dictionary<string, string> Inputs(string html)
        {
            // A later input with the same name overwrites an earlier one. Only <input> tags are
            // read, so textarea and select values never appear in the result.
            var form = new Dictionary<string, string>();
            foreach (Match input in Regex.Matches(html, "<input([^>]*)>"))
            {
                string attributes = input.Groups[1].Value;
                Match name = Regex.Match(attributes, "name=\"([^\"]*)\""), value = Regex.Match(attributes, "value=\"([^\"]*)\"");
                // Inputs without a name are skipped. So are checkboxes whose attributes lack the
                // text checked, so the dictionary holds what a browser would submit.
                if (!name.Success || (attributes.Contains("type=\"checkbox\"") && !attributes.Contains("checked"))) continue;
                // Values are HTML-decoded back to raw text. An input with no value attribute, such
                // as a checked checkbox, gets "on", the value a browser sends by default.
                form[name.Groups[1].Value] = value.Success ? WebUtility.HtmlDecode(value.Groups[1].Value) : "on";
            }
            return form;
        }

        /// <summary>The checksum the page's script writes into chksm: h = h * 31 + c over the value, unsigned 32-bit.</summary>
        private static string Checksum(string value)
        {
            uint hash = 0;
            // unchecked lets the product wrap modulo 2^32 instead of throwing in a checked
            // context. For "ab" the hash is 97 * 31 + 98 = 3105.
            foreach (char c in value) hash = unchecked(hash * 31 + c);
            return hash.ToString();
        }

        private static JsonElement PostJson(Site site, string path, Dictionary<string, string> form)
        {
            var response = site.Post(path, form);
            // A non-200 fails here, before parsing, so a server error page is reported as a status
            // mismatch rather than a JSON exception.
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            return JsonDocument.Parse(Site.Text(response)).RootElement;
        }

        [Fact]
        public void HomeShowsTheUnlicensedEdition()
        {
            // Only the signed-in admin client is used; the markers below are read from the
            // configuration home page.
            var response = Site.Admin().Get("configuration/Default.aspx");
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            string page = Site.Text(response);
            Assert.Contains("(free or trial)</td>", page);
            Assert.Contains("<td id=\"licensestatus\">NoLicense</td>", page);
            Assert.Contains("<table id=\"agentlicenses\"", page);
        }

        [Fact]
        public void ServerOptionsAreSavedWithTheChecksum()
        {
            var site = Site.Admin();
            var form = Inputs(Site.Text(site.Get(ServerOptions)));
            // The count falls in 30..998 because the upper bound of Next is exclusive. A random
            // value lets the later equality prove the value was written by this run.
            string days = new Random().Next(30, 999).ToString();
            form[Option + "NACOMPDAYS"] = days;
            form[Option + "proxyName"] = "proxy.test";
            // chksm must be computed from the chkr value scraped from the page; the next test
            // shows the post is refused when it does not match.
            form["chksm"] = Checksum(form["chkr"]);
            Assert.False(PostJson(site, ServerOptions, form).GetProperty("Error").GetBoolean());
            // The page is fetched and scraped again, so the assertions read the stored values, not
            // the posted ones.
            var saved = Inputs(Site.Text(site.Get(ServerOptions)));
            Assert.Equal(days, saved[Option + "NACOMPDAYS"]);
            Assert.Equal("proxy.test", saved[Option + "proxyName"]);
        }

        [Fact]
        public void ServerOptionsWithoutTheChecksumAreNotSaved()
        {
            var site = Site.Admin();
            var form = Inputs(Site.Text(site.Get(ServerOptions)));
            // The stored value is kept so the test can check that the refused post left it
            // unchanged.
            string before = form[Option + "DELHISTDAYS"];
            form[Option + "DELHISTDAYS"] = "4321";
            // "1" is a checksum that does not match chkr, so the server refuses the form with an
            // error message.
            form["chksm"] = "1";
            Assert.Equal("The form was not sent by this page.", PostJson(site, ServerOptions, form).GetProperty("Emsg").GetString());
            Assert.Equal(before, Inputs(Site.Text(site.Get(ServerOptions)))[Option + "DELHISTDAYS"]);
        }

        [Fact]
        public void WebUsersListsTheSignedInUsersAndTheirRights()
        {
            // A second client signs in as helpdesk, so the admin's list is expected to show that
            // user with its loopback address and rights.
            var agent = new Site();
            agent.SignIn("helpdesk", "Helpdesk-1");
            var response = Site.Admin().Get("configuration/WebUsers/Default.aspx");
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            string page = Site.Text(response);
            Assert.Contains("id=\"webaccesseveryone\"", page);
            Assert.Matches(">Helpdesk agent</a>\\s*</td>\\s*<td class=\"lock\">127.0.0.1</td>\\s*<td class=\"lock\"[^>]*title=\"Access Asset Management, Website Access\"", page);
        }

        [Fact]
        public void UserPagesAddAndEditActionsAndAdmins()
        {
            var site = Site.Admin();
            // The GUID suffix keeps the description unique, so rows left by earlier runs cannot
            // satisfy the assertions.
            string name = "Ping " + Guid.NewGuid().ToString("N");
            var added = PostJson(site, UserPages + "addaction", new Dictionary<string, string> { ["__VIEWSTATE"] = "", ["Description"] = name, ["aAction"] = "ping {computer}", ["icon"] = "ping.png", ["Sortorder"] = "3", ["Enabled"] = "on" });
            // The new action's id is the first cell of the first AddedRows row. It is used both in
            // the edit URL and in the row id searched for on the page.
            string id = added.GetProperty("AddedRows")[0][0].GetString();
            // The edit sends no Enabled field; only the changed description is asserted
            // afterwards.
            PostJson(site, UserPages + "editaction&id=" + id, new Dictionary<string, string> { ["__VIEWSTATE"] = "", ["Description"] = name + " again", ["aAction"] = "ping -n 2 {computer}", ["icon"] = "ping.png", ["Sortorder"] = "4" });
            // The admin name is "a" followed by 12 hex characters from a new GUID.
            string admin = "a" + Guid.NewGuid().ToString("N").Substring(0, 12);
            PostJson(site, UserPages + "addadmin", new Dictionary<string, string> { ["__VIEWSTATE"] = "", ["Domain"] = "CORP", ["AdminName"] = admin });
            var response = site.Get("configuration/UserPages/Default.aspx");
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            string page = Site.Text(response);
            Assert.Contains("<tr id=\"action" + id + "\">", page);
            Assert.Contains("<td>" + name + " again</td>", page);
            // "\\" in the C# literal is one backslash, so the page must show CORP\name.
            Assert.Contains("<td>CORP\\" + admin + "</td>", page);
        }

        [Fact]
        public void UserPagesRefuseEmptyActionsAndAdmins()
        {
            var site = Site.Admin();
            // Empty fields still produce a 200 JSON reply; the refusal is reported only through
            // Emsg.
            Assert.Equal("Enter a description and an action.", PostJson(site, UserPages + "addaction", new Dictionary<string, string> { ["__VIEWSTATE"] = "", ["Description"] = "", ["aAction"] = "" }).GetProperty("Emsg").GetString());
            Assert.Equal("Enter the admin's name.", PostJson(site, UserPages + "addadmin", new Dictionary<string, string> { ["__VIEWSTATE"] = "", ["Domain"] = "CORP", ["AdminName"] = "" }).GetProperty("Emsg").GetString());
        }

        [Fact]
        public void DatabaseOptionsRunABatchAndListTableSizes()
        {
            var site = Site.Admin();
            const string options = "Configuration/DatabaseOptions/Options.aspx?action=";
            string table = "t" + Guid.NewGuid().ToString("N");
            // GO splits the batch in two: the CREATE TABLE, then invalid SQL. The answer must
            // therefore begin with one success span and then a red error span.
            var run = site.Post(options + "execsql", new Dictionary<string, string> { ["sqltext"] = "CREATE TABLE " + table + " (id INT)\nGO\nSELEC nonsense" });
            Assert.Equal(HttpStatusCode.OK, run.StatusCode);
            string answer = Site.Text(run);
            Assert.StartsWith("<span>- Command completed successfully</span><span class='rred'>- ", answer);
            // The getsizes fragment must list the table the first batch created.
            Assert.Contains("<td>" + table + "</td>", Site.Text(site.Get(options + "getsizes")));
            // The drop keeps test tables from piling up; its answer is not checked.
            site.Post(options + "execsql", new Dictionary<string, string> { ["sqltext"] = "DROP TABLE " + table });
            // Only the status of the shrink request is checked.
            Assert.Equal(HttpStatusCode.OK, site.Get(options + "shrinkLog&shrink=true&description=Shrink").StatusCode);
        }

        [Fact]
        public void ItemWaitTimeSavesAndRefusesNegativeDays()
        {
            var site = Site.Admin();
            const string actions = "configuration/ItemwaitTime/ItemwaitTimeActions.aspx?action=";
            // Item 7 is changed from 1 to 4; the reply's first AddedRows cell echoes the saved
            // value, "4".
            var saved = site.Get(actions + "itemwaittime&id=7&value=4&originalvalue=1");
            Assert.Equal(HttpStatusCode.OK, saved.StatusCode);
            Assert.Equal("4", JsonDocument.Parse(Site.Text(saved)).RootElement.GetProperty("AddedRows")[0][0].GetString());
            var negative = site.Get(actions + "itemwaittime&id=7&value=-2&originalvalue=4");
            // A negative value is answered with a 500 whose body starts with the refusal text, not
            // with a JSON error.
            Assert.Equal(HttpStatusCode.InternalServerError, negative.StatusCode);
            Assert.StartsWith("this value can't be negative", Site.Text(negative));
            // This action names the item with idd rather than id.
            Assert.Equal(HttpStatusCode.OK, site.Get(actions + "CHKitemwaittime&idd=7&enabled=0").StatusCode);
        }

        /// <summary>
        /// Each licence page is opened as the admin and must contain its marker. freeware.aspx
        /// shows the licence notice, which fits the NoLicense status asserted on the home page.
        /// </summary>
        [Theory]
        [InlineData("Software/licenses/SoftwareLicenses.aspx", "<table id=\"licenses\"")]
        [InlineData("Software/licenses/licensecalc.aspx", "<table id=\"compliance\"")]
        [InlineData("Software/licenses/licensecalcos.aspx", "<table id=\"compliance\"")]
        [InlineData("Software/licenses/licensecalcSQL.aspx", "SQL Server license compliance")]
        [InlineData("freeware.aspx", "This feature needs a license.")]
        public void SoftwareLicencePagesShowCompliance(string path, string marker)
        {
            var response = Site.Admin().Get(path);
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            Assert.Contains(marker, Site.Text(response));
        }

        /// <summary>
        /// The configuration home sends the user to the sign-in page with the original path
        /// URL-encoded as referrer. The other pages go to /noaccess.aspx.
        /// </summary>
        [Theory]
        [InlineData("configuration/Default.aspx", "/?referrer=%2Fconfiguration%2FDefault.aspx")]
        [InlineData(ServerOptions, "/noaccess.aspx")]
        [InlineData("configuration/WebUsers/Default.aspx", "/noaccess.aspx")]
        [InlineData("configuration/UserPages/Default.aspx", "/noaccess.aspx")]
        [InlineData("Software/licenses/licensecalc.aspx", "/noaccess.aspx")]
        public void UsersWithoutTheRightAreRefused(string path, string target)
        {
            var agent = new Site();
            agent.SignIn("helpdesk", "Helpdesk-1");
            var response = agent.Get(path);
            Assert.Equal(HttpStatusCode.Found, response.StatusCode);
            // StartsWith allows query parameters after the target, as the deployment tests show
            // /noaccess.aspx carries.
            Assert.StartsWith(target, response.Headers.Location.ToString());
        }
    }
}
