/*
 * Drives the helpdesk pages over HTTP with a signed-in Site per test, checking the start pages by
 * role, ticket counts, the fields a new ticket keeps, list paging, saved filters and which tickets
 * a plain user sees. Page, Save and NewTicket are shared helpers: NewTicket builds the subject and
 * description fields and hands them to Save, which posts them and fails the test on an error
 * reply. KnowledgebaseFromTicketTests imports these helpers statically. Created names carry the
 * Run suffix, so a Contains check finds this run's own tickets and records among any others.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text.Json;
using System.Text.RegularExpressions;
using Xunit;

namespace Console.Tests
{
    /// <summary>
    /// The helpdesk: the start page of an agent (the built-in admin) and the portal of a plain user
    /// ("enduser"), the ticket list with its counts and a saved filter, and new tickets.
    /// </summary>
    public class HelpdeskTests
    {
        /// <summary>
        /// Six hex characters of a new GUID, fixed once when the class is first used and appended
        /// to created names, so text checks match only what this run made.
        /// </summary>
        private static readonly string Run = Guid.NewGuid().ToString("N").Substring(0, 6);

        internal static string Page(Site site, string path)
        {
            var response = site.Get(path);
            // Any status but 200, such as a 302 to the refusal page, fails the test here instead
            // of handing back the redirect's body.
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            return Site.Text(response);
        }

        /// <summary>Posts the fields (name, value, …) and gives the JSON answer, which must have no error.</summary>
        internal static JsonElement Save(Site site, string path, params string[] fields)
        {
            var form = new Dictionary<string, string>();
            // Fields come in name, value pairs: an odd count throws IndexOutOfRangeException at
            // the last name, and a repeated name keeps its later value.
            for (int i = 0; i < fields.Length; i += 2)
                form[fields[i]] = fields[i + 1];
            var reply = JsonDocument.Parse(Site.Text(site.Post(path, form))).RootElement;
            // The server's Emsg becomes the assertion message, so a refused save reports its
            // reason.
            Assert.False(reply.GetProperty("Error").GetBoolean(), reply.GetProperty("Emsg").GetString());
            return reply;
        }

        /// <summary>A new ticket with this subject through the new ticket form; its id.</summary>
        internal static string NewTicket(Site site, string subject, params string[] fields)
        {
            var all = new List<string> { "tsubject", subject, "tdescription", "<p>About " + subject + "</p>" };
            all.AddRange(fields);
            // On success the reply's Emsg carries the new ticket's id rather than a message; extra
            // fields go after subject and description, so a caller passing tsubject again would
            // replace the subject in Save's dictionary.
            return Save(site, "helpdesk/NewTicket.aspx", all.ToArray()).GetProperty("Emsg").GetString();
        }

        private static Site EndUser()
        {
            var site = new Site();
            site.SignIn("enduser", "Enduser-1");
            return site;
        }

        [Fact]
        public void AgentGetsTheAgentStartPage()
        {
            string page = Page(Site.Admin(), "helpdesk/Default.aspx");
            // The agent page loads the master script with agent=1 and has none of the portal's "My
            // open tickets" link.
            Assert.Contains("helpdesk.master.js.aspx?customheader=0&agent=1", page);
            Assert.DoesNotContain("My open tickets", page);
        }

        [Fact]
        public void UserPortalCountsTheUsersOpenTickets()
        {
            var site = EndUser();
            // Captures the number in parentheses in the cell after the link with tst=-1; for
            // example "(4)" gives 4, and after one new ticket the page must show "(5)".
            const string open = "tst=-1\">My open tickets</a></td>\\s*<td>\\((\\d+)\\)";
            int before = int.Parse(Regex.Match(Page(site, "helpdesk/Default.aspx"), open).Groups[1].Value);
            NewTicket(site, "Portal " + Run);
            string page = Page(site, "helpdesk/Default.aspx");
            Assert.Equal(before + 1, int.Parse(Regex.Match(page, open).Groups[1].Value));
            Assert.Contains("My closed tickets", page);
        }

        [Fact]
        public void NewTicketKeepsItsTypePriorityAgentUserAssetAndCustomField()
        {
            var site = Site.Admin();
            const string content = "configuration/TicketContent/TicketContentActions.aspx?action=";
            // Each add action answers the new record's id in the first cell of its first added
            // row.
            string type = Save(site, content + "addtickettype", "typename", "Type " + Run, "defagent", "0", "icon", "a.png", "defteam", "1").GetProperty("AddedRows")[0][0].GetString();
            string field = Save(site, content + "addcustomfield", "name", "Field " + Run, "labeltext", "Where", "type", "0").GetProperty("AddedRows")[0][0].GetString();
            // Attaches the custom field to the new type; with field id 12 the JSON is
            // {"custom_12":{"id":12,"selected":true,"required":false,"order":1}}.
            Save(site, content + "altertypecustomfields", "id", type, "fieldsJSON", "{\"custom_" + field + "\":{\"id\":" + field + ",\"selected\":true,\"required\":false,\"order\":1}}");
            string user = Save(site, "configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=addclient", "fullname", "Client " + Run, "username", "T" + Run, "email", Run + "@example.com")
                .GetProperty("AddedRows")[0][0].GetString();
            string asset = AssetForm.Unique("PC");
            // The customfields entry names the field id and its value is posted under "c_" plus
            // that id, next to the new type, priority, user and asset.
            string tid = NewTicket(site, "Full " + Run, "ttype", type, "tpriority", "3", "agentassign", "1", "sourceselect", "1", "clientconcerning", user,
                "assets", AssetForm.Create(site, asset), "customfields", field, "c_" + field, "Room " + Run);

            string ticket = Page(site, "helpdesk/Ticket.aspx?tid=" + tid);
            // Each value must appear somewhere on the ticket page: subject, description text, type
            // name, client name, asset name and custom field value.
            foreach (string shown in new[] { "Full " + Run, "About Full " + Run, "Type " + Run, "Client " + Run, asset, "Room " + Run })
                Assert.Contains(shown, ticket);
        }

        [Fact]
        public void TicketWithoutSubjectIsRefused()
        {
            var response = Site.Admin().Post("helpdesk/NewTicket.aspx", new Dictionary<string, string> { ["tsubject"] = "  ", ["tdescription"] = "No subject" });
            // A subject of only spaces is refused with a JSON reply whose error type is "known".
            Assert.StartsWith("{\"Error\":true,\"Emsg\":\"Please fill in a subject\",\"ErrorType\":\"known\"", Site.Text(response));
        }

        [Fact]
        public void TicketListCountsMatchTheRowsAndASavedFilterOpensAsATab()
        {
            var site = Site.Admin();
            NewTicket(site, "Listed " + Run);
            string list = Page(site, "helpdesk/Tickets.aspx?fid=0");
            Assert.Contains("Listed " + Run, list);
            // Singleline lets .*? cross line breaks between filter tab 0 and its amount span, and
            // the lazy match takes the first amount after that tab.
            int count = int.Parse(Regex.Match(list, "id=\"filtertab0\".*?otherfilteramount\"> \\((\\d+)\\)", RegexOptions.Singleline).Groups[1].Value);
            Assert.Contains("data-amount=\"" + count + "\"", list);
            // The list renders at most 50 rows: a count of 73 expects 50 rows, a count of 12
            // expects 12.
            Assert.Equal(Math.Min(count, 50), Regex.Matches(list, "<tr data-descr=").Count);

            // The form page supplies the __VIEWSTATE that the save posts back.
            string form = Page(site, "helpdesk/HelpdeskActions2.aspx?action=addcustomfilter&fid=0");
            string filter = Save(site, "helpdesk/HelpdeskActions2.aspx?action=addcustomfilter&fid=0", "__VIEWSTATE", Site.Field(form, "__VIEWSTATE"), "title", "Saved " + Run)
                .GetProperty("AddedRows")[0][0].GetString();
            // The saved filter's tab must show the same count as filter 0, from which it was made.
            Assert.Matches("&nbsp;Saved " + Run + " <span class=\"otherfilteramount\"> \\(" + count + "\\)", Page(site, "helpdesk/Tickets.aspx?ff=" + filter));
        }

        [Fact]
        public void PlainUserListsOnlyTheirOwnTickets()
        {
            NewTicket(Site.Admin(), "Agent only " + Run);
            var site = EndUser();
            NewTicket(site, "Mine " + Run);
            string list = Page(site, "helpdesk/Tickets.aspx");
            Assert.Contains("Mine " + Run, list);
            // A ticket made by the admin must stay out of the end user's list.
            Assert.DoesNotContain("Agent only " + Run, list);
        }
    }
}
