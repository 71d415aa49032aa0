/*
 * Works through the helpdesk e-mail configuration and the e-mail alerts pages as the admin,
 * creating, changing and removing accounts, templates, filters, dispatching and auto-close rules,
 * and mail reports. Save is the common step: it turns alternating name/value arguments into a form
 * that always includes an empty __VIEWSTATE. It GETs when there are no fields, POSTs otherwise,
 * and fails unless the JSON Error is false. Added reads the new row's id, and Page reloads a page
 * so each change is confirmed in its markup. Forms that carry chksm get it from
 * AssetForm.Checksum.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using System.Text.RegularExpressions;
using Xunit;

namespace Console.Tests
{
    /// <summary>
    /// Helpdesk e-mail, signed in as the built-in admin: mail accounts, templates, filters,
    /// dispatching and auto-close rules on configuration/HelpdeskEmail, and the e-mail alerts page
    /// with its mail reports.
    /// </summary>
    public class EmailTests
    {
        private const string Actions = "configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=";
        private const string Alerts = "configuration/Emailalerts/";
        /// <summary>
        /// Six hex characters from one GUID, shared by every test in the class, so names made in
        /// one run do not match leftovers from another.
        /// </summary>
        private static readonly string Run = Guid.NewGuid().ToString("N").Substring(0, 6);

        private static string Page(Site site, string path = "configuration/HelpdeskEmail/Default.aspx")
        {
            var response = site.Get(path);
            // Pages are checked for 200 before their text is used in assertions.
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            return Site.Text(response);
        }

        /// <summary>Posts a popup's fields (name, value, …; GETs the path when there are none) and gives the JSON answer, which must have no error.</summary>
        private static JsonElement Save(Site site, string path, params string[] fields)
        {
            var form = new Dictionary<string, string> { ["__VIEWSTATE"] = "" };
            // Fields are read as name, value pairs; an odd count indexes past the end and throws.
            for (int i = 0; i < fields.Length; i += 2)
                form[fields[i]] = fields[i + 1];
            var response = fields.Length == 0 ? site.Get(path) : site.Post(path, form);
            var reply = JsonDocument.Parse(Site.Text(response)).RootElement;
            // Emsg is passed as the assertion message, so a failure shows the server's error text.
            Assert.False(reply.GetProperty("Error").GetBoolean(), reply.GetProperty("Emsg").GetString());
            return reply;
        }

        private static string Added(JsonElement reply)
        {
            // Reads the first cell of the first row in AddedRows.
            return reply.GetProperty("AddedRows")[0][0].GetString();
        }

        /// <summary>A port of this machine nothing listens on.</summary>
        private static string ClosedPort()
        {
            // Binding port 0 lets the OS pick a free loopback port; once the listener stops,
            // nothing listens there, so connections to it are refused.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port.ToString();
        }

        [Fact]
        public void MailAccountIsAddedEditedTestedAndDeleted()
        {
            var site = Site.Admin();
            string port = ClosedPort();
            // Both the incoming server and SMTP point at the closed port.
            string id = Added(Save(site, Actions + "addemailaccount", "displayname", "Desk " + Run, "address", Run + "@localhost", "mailserver", "127.0.0.1", "serverport", port,
                "ssl", "0", "authentication", "on", "username", "desk", "password", "secret", "inboxfolders", "INBOX", "archivefolder", "Archive", "ignoredfolder", "Trash",
                "SMTPserver", "127.0.0.1", "SMTPport", port, "ssl2", "0", "protocol", "1", "protocol2", "1"));
            // The edit form uses suffixed field names, and "*****" for both passwords; only the
            // new display name is asserted.
            Save(site, Actions + "editemailaccount&id=" + id, "id", id, "displayname2", "Service " + Run, "address2", Run + "@localhost", "mailserver2", "127.0.0.1", "serverport2", port,
                "ssl3", "0", "authentication3", "on", "username3", "desk", "password3", "*****", "inboxfolders2", "INBOX", "archivefolder2", "Archive", "ignoredfolder2", "Trash",
                "SMTPserver2", "127.0.0.1", "SMTPport2", port, "ssl4", "0", "password4", "*****", "protocol3", "1", "protocol4", "1");
            Assert.Contains("Service " + Run, Page(site));

            // No mail server listens on the port: the test reports why it could not connect.
            string tested = Added(Save(site, Actions + "testemailaccount&mailserver=127.0.0.1&ssl=0&username=desk&password=secret&serverport=" + port
                + "&inboxfolders=INBOX&archivefolder=Archive&SMTPserver=127.0.0.1&SMTPport=" + port + "&trashfolder=Trash&encoded=0"));
            // The test action returns its outcome as the first AddedRows cell.
            Assert.Equal("Connection refused", tested);

            // With no fields, Save sends a GET; the id travels in the query.
            Save(site, Actions + "deleteemailaccount&accountid=" + id);
            Assert.DoesNotContain("Service " + Run, Page(site));
        }

        [Fact]
        public void TemplateIsAddedEditedAndDeleted()
        {
            var site = Site.Admin();
            // The shared fields are reused for both the add and the change.
            string[] template = { "templatetext", "<p>Your ticket was made.</p>", "shownstates", "2", "showntypes", "1", "shownpriorities", "2", "autoreplyoptions", "1", "enabled", "on" };
            string id = Added(Save(site, Actions + "addtemplate", new[] { "name", "Made " + Run }.Concat(template).ToArray()));
            // The change needs chksm computed from the new name.
            Save(site, Actions + "changetemplatetext&id=" + id, new[] { "id", id, "name", "Renamed " + Run, "chksm", AssetForm.Checksum("Renamed " + Run) }.Concat(template).ToArray());
            Assert.Contains("Renamed " + Run, Page(site));
            Save(site, Actions + "deltemplate&templateid=" + id + "&name=Renamed");
            Assert.DoesNotContain("Renamed " + Run, Page(site));
        }

        [Fact]
        public void FilterIsAddedEditedAndDeleted()
        {
            var site = Site.Admin();
            // A GET with type=1 creates an empty filter and returns its id.
            string id = Added(Save(site, Actions + "addfilter&type=1"));
            // The filter JSON is escaped so it can travel in the query string.
            Save(site, Actions + "editfilter&id=" + id + "&filter=" + Uri.EscapeDataString("{\"filter\":\"^auto-" + Run + "\"}"));
            Assert.Contains("^auto-" + Run, Page(site));
            Save(site, Actions + "deletefilter&id=" + id);
            Assert.DoesNotContain("^auto-" + Run, Page(site));
        }

        /// <summary>The fields of a dispatching rule with one condition (the subject contains the text) and one action.</summary>
        private static string[] Rule(string name, string text)
        {
            // chksm is the checksum of name and text joined together; for Rule("A", "b") it is
            // Checksum("Ab"). It is always the last element of the array.
            return new[] { "name", name, "description", "mails", "nrofconditions", "1", "nrofactions", "1", "conditiontype1", "1", "conditioncondition1", "1",
                "conditiontext1", text, "actiontype1", "1", "actionaction1", "1", "chksm", AssetForm.Checksum(name + text) };
        }

        [Fact]
        public void DispatchingRulesAreAddedEditedSortedAndDeleted()
        {
            var site = Site.Admin();
            string printers = Added(Save(site, Actions + "addrule", Rule("Printers " + Run, "printer")));
            string network = Added(Save(site, Actions + "addrule", Rule("Network " + Run, "network")));
            // The id field is put first, and the rule is renamed to Print.
            Save(site, Actions + "editrule&id=" + printers, new[] { "id", printers }.Concat(Rule("Print " + Run, "printer")).ToArray());
            // The new order puts network before printers, which the page order must then reflect.
            Save(site, Actions + "dispatchingsort&ids=" + network + "," + printers);
            string page = Page(site);
            // The > and < around each name match only the cell text.
            Assert.True(page.IndexOf(">Network " + Run + "<") < page.IndexOf(">Print " + Run + "<"));

            Save(site, Actions + "deleterule&ruleid=" + printers);
            Save(site, Actions + "deleterule&ruleid=" + network);
            Assert.DoesNotContain("Network " + Run, Page(site));
        }

        [Fact]
        public void RuleOrTemplateWithoutTheFormChecksumIsNotSaved()
        {
            var site = Site.Admin();
            string[] rule = Rule("Forged " + Run, "printer");
            // Replaces the chksm value with "1", which does not match the name and text.
            rule[rule.Length - 1] = "1";
            // The forged rule is answered without an error but adds no row.
            Assert.Equal(0, Save(site, Actions + "addrule", rule).GetProperty("AddedRows").GetArrayLength());
            string id = Added(Save(site, Actions + "addtemplate", "name", "Kept " + Run, "templatetext", "x", "shownstates", "2", "showntypes", "1", "shownpriorities", "2", "autoreplyoptions", "1"));
            // Posted directly rather than through Save, because its reply is not checked; the page
            // below shows the rename was not applied.
            site.Post(Actions + "changetemplatetext&id=" + id, new Dictionary<string, string> { ["__VIEWSTATE"] = "", ["id"] = id, ["name"] = "Forged " + Run, ["chksm"] = "1", ["templatetext"] = "x" });

            string page = Page(site);
            Assert.DoesNotContain("Forged " + Run, page);
            Assert.Contains("Kept " + Run, page);
            Save(site, Actions + "deltemplate&templateid=" + id + "&name=Kept");
        }

        [Fact]
        public void AutoCloseRuleIsAddedChangedAndDeleted()
        {
            var site = Site.Admin();
            // Creates the rule from its three time values with their day or hour flags, the mail
            // options and the type and state filters.
            string id = Added(Save(site, Actions + "addautomaticclose", "time1a", "2", "time2a", "3", "time3a", "4", "time1b", "1", "time2b", "1", "time3b", "0",
                "mail1", "on", "message1", "Closing soon", "message2", "Closed", "showntypes", "1", "shownstates", "4"));
            // time1=5 is later found in the row as value="5".
            Save(site, Actions + "autoclosechange&id=" + id + "&time1=5&time2=3&time3=4&day1=1&day2=1&day3=0&mail1=1&mail2=1");
            // States 3 and 4 are expected to show in the row's title as In Progress and Awaiting
            // Reply.
            Save(site, Actions + "alterautoclosetypes&id=" + id, "id", id, "showntypes", "1", "shownstates", "3,4");
            // Singleline lets .*? cross line breaks; being lazy, it stops at the first </tr>, so
            // only this rule's row is captured.
            string row = Regex.Match(Page(site), "axis=\"autocloseid\">" + id + "</td>.*?</tr>", RegexOptions.Singleline).Value;
            Assert.Contains("title=\"In Progress, Awaiting Reply\"", row);
            Assert.Contains("value=\"5\"", row);

            Save(site, Actions + "deleteautomaticclose&autocloseid=" + id);
            Assert.DoesNotContain("axis=\"autocloseid\">" + id + "<", Page(site));
        }

        [Fact]
        public void AlertsPageSetsUpTheMailServerOnTheFirstVisit()
        {
            var site = Site.Admin();
            var first = site.Get(Alerts + "Default.aspx");
            // The first visit may redirect back to the same page after setting up the mail server,
            // or may answer 200 directly.
            if (first.StatusCode == HttpStatusCode.Found)
                Assert.Equal("/" + Alerts + "Default.aspx", first.Headers.Location.ToString());
            else
                Assert.Equal(HttpStatusCode.OK, first.StatusCode);
            Assert.Contains("id=\"SMTPserver\"", Page(site, Alerts + "Default.aspx"));
        }

        [Fact]
        public void MailReportIsAddedToTheScheduleAndRemoved()
        {
            var site = Site.Admin();
            // The alerts page is visited first, so its setup is done before the reports page is
            // read.
            site.Get(Alerts + "Default.aspx");
            // Takes the first report offered as a checkbox.
            string report = Regex.Match(Page(site, Alerts + "Mailreports.aspx"), "class=\"chkreport\" value=\"(\\w+)\"").Groups[1].Value;
            // The third cell of the added row holds the report name that was sent.
            Assert.Equal(report, Save(site, Alerts + "Mailreports.aspx", "selected", "[\"" + report + "\"]").GetProperty("AddedRows")[0][2].GetString());
            // Once scheduled, the report is no longer offered as a checkbox.
            Assert.DoesNotContain("value=\"" + report + "\"", Page(site, Alerts + "Mailreports.aspx"));
            Assert.Contains("<tr id=\"" + report + "\" class=\"reportrow\">", Page(site, Alerts + "Default.aspx"));

            // Removes the report from the schedule; the next assertion expects it to be offered
            // again.
            site.Get(Alerts + "Emailactions.aspx?action=deledittsysreports&Reportquery=" + report + "&Reporttitle=x");
            Assert.Contains("value=\"" + report + "\"", Page(site, Alerts + "Mailreports.aspx"));
        }

        [Fact]
        public void MailAccountWithoutPortsIsEdited()
        {
            var site = Site.Admin();
            // Both ports are 0 and the protocols are 3 and 2, unlike the first account.
            string id = Added(Save(site, Actions + "addemailaccount", "displayname", "Portless " + Run, "address", Run + "p@localhost", "mailserver", "127.0.0.1", "serverport", "0",
                "ssl", "0", "authentication", "on", "username", "desk", "password", "secret", "inboxfolders", "INBOX", "archivefolder", "Archive", "ignoredfolder", "Trash",
                "SMTPserver", "127.0.0.1", "SMTPport", "0", "ssl2", "0", "protocol", "3", "protocol2", "2"));
            Save(site, Actions + "editemailaccount&id=" + id, "id", id, "displayname2", "Portless2 " + Run, "address2", Run + "p@localhost", "mailserver2", "127.0.0.1", "serverport2", "0",
                "ssl3", "0", "authentication3", "on", "username3", "desk", "password3", "*****", "inboxfolders2", "INBOX", "archivefolder2", "Archive", "ignoredfolder2", "Trash",
                "SMTPserver2", "127.0.0.1", "SMTPport2", "0", "ssl4", "0", "password4", "*****", "protocol3", "3", "protocol4", "2");
            Assert.Contains("Portless2 " + Run, Page(site));
            Save(site, Actions + "deleteemailaccount&accountid=" + id);
        }

        [Fact]
        public void RuleWithMoreTasksThanActionsOpensForEditing()
        {
            var site = Site.Admin();
            // Copied to a list so the action count can be changed and more fields appended.
            var rule = Rule("Tasks " + Run, "printer").ToList();
            // nrofactions becomes 3 while the added tasks are numbered 2 and 3, so the rule has
            // more tasks than its single base action.
            rule[rule.IndexOf("nrofactions") + 1] = "3";
            foreach (string i in new[] { "2", "3" })
                rule.AddRange(new[] { "actiontype" + i, "6", "tasktypeselect" + i, "1", "taskdelay" + i, "0", "taskrequired" + i, "30", "tasktitle" + i, "Task " + i,
                    "taskdescription" + i, "x", "agents" + i, "1;1" });
            string id = Added(Save(site, Actions + "addrule", rule.ToArray()));
            // The edit form of the saved rule must show the third action's follow-up type as
            // checked.
            Assert.Contains("id=\"followuptypex3\" checked=\"checked\"", Page(site, Actions + "editrule&id=" + id));
            Save(site, Actions + "deleterule&ruleid=" + id);
        }
    }
}
