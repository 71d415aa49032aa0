/*
 * Fetches every script and style page through one signed-in agent and checks each answers 200 with
 * the right media type, then spot-checks values the pages' code writes into the text. The agent
 * keeps its default date format, so the datepicker script's format is known. A second test
 * compares the ticket script served to an end user and to the built-in admin.
 */
using System.Net;
using System.Net.Http;
using Xunit;

namespace Console.Tests
{
    /// <summary>The script and style pages (~/js/*.js.aspx, ~/css/*.aspx): their static text is blank, the values their code writes are filled in.</summary>
    public class ScriptStyleTests
    {
        /// <summary>
        /// Pages that read query values are requested with the values their links pass;
        /// helpdesk.master takes customheader, aa and agent.
        /// </summary>
        private static readonly string[] Styles =
        {
            "css/style.aspx", "css/ticket.css.aspx", "css/NewTicket.css.aspx", "css/Knowledgebase.css.aspx",
            "css/main.master.css.aspx", "css/Client.master.css.aspx?customheader=0", "css/helpdesk.master.css.aspx?customheader=0&aa=1&agent=1"
        };

        private static readonly string[] Scripts =
        {
            "js/jquery.blockUI.js.aspx", "js/jquery.validate_1-11-1.js.aspx", "js/bootstrap-select.js.aspx",
            "js/jquery-ui-timepicker-addon.js.aspx", "js/jquery.ui.datepicker-variable.js.aspx", "js/Client.master.js.aspx?customheader=0",
            "js/ConfigTable.js.aspx", "js/FirstRun.js.aspx", "js/helpdesk.master.js.aspx?customheader=0&aa=1&agent=1",
            "js/jquery.MultiFile.js.aspx", "js/main.master.js.aspx?canconfigure=0&agent=1&servers=1&webversion=1",
            "js/Ralvorix.js.aspx", "js/Tickets.js.aspx?lang=Eng&aa=1&agent=1&assignself=1&otheragentstates=1&editonfig=1",
            "js/ticket.js.aspx?access=0&tid=1"
        };

        /// <summary>
        /// Status is checked with Assert.True so a failure names the path that failed.
        /// </summary>
        [Fact]
        public void EachPageAnswersWithItsContentTypeAndWrittenValues()
        {
            // The helpdesk account keeps the default date format (the settings tests change the admin's).
            var site = new Site();
            site.SignIn("helpdesk", "Helpdesk-1");
            foreach (string path in Styles)
            {
                HttpResponseMessage response = site.Get(path);
                Assert.True(response.StatusCode == HttpStatusCode.OK, path);
                Assert.Equal("text/css", response.Content.Headers.ContentType.MediaType);
            }
            foreach (string path in Scripts)
            {
                HttpResponseMessage response = site.Get(path);
                Assert.True(response.StatusCode == HttpStatusCode.OK, path);
                Assert.Equal("text/javascript", response.Content.Headers.ContentType.MediaType);
            }
            Assert.Contains("/images/tick.png') no-repeat;", Site.Text(site.Get("css/style.aspx")));
            string datepicker = Site.Text(site.Get("js/jquery.ui.datepicker-variable.js.aspx"));
            Assert.Contains("monthNames: [ \"January\", \"February\", \"March\"", datepicker);
            // dd/mm/yy is the date format the helpdesk account holds by default.
            Assert.Contains("dateFormat: \"dd/mm/yy\"", datepicker);
        }

        [Fact]
        public void TicketScriptFollowsTheUsersRights()
        {
            // Text the ticket script contains only for agents.
            const string agentOnly = "Are you sure you want to remove this subscriber";
            var user = new Site();
            user.SignIn("enduser", "Enduser-1");
            string plain = Site.Text(user.Get("js/ticket.js.aspx?access=1&tid=1"));
            // The end user's script still carries the text shared with every user.
            Assert.Contains("Additional agent actions are required before this ticket can be closed.", plain);
            Assert.DoesNotContain(agentOnly, plain);
            // The built-in admin is the seeded agent.
            Assert.Contains(agentOnly, Site.Text(Site.Admin().Get("js/ticket.js.aspx?access=1&tid=1")));
        }
    }
}
