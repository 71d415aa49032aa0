/*
 * Checks four separate helpdesk behaviours over HTTP, mostly as the built-in admin. They are the
 * ticket export's CSV and what a plain user gets from it, a footer picture saved as an inline data
 * URL and served back by link, the repeat-delete action with no event, and a mail account's status
 * reaching RefreshCache. Tickets come from NewTicket and polling from Eventually, both imported
 * statically.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.Json;
using System.Text.RegularExpressions;
using Xunit;
using static Console.Tests.HelpdeskTests;
using static Console.Tests.HelpdeskListTests;

namespace Console.Tests
{
    /// <summary>
    /// The ticket list's export, the helpdesk footer's picture, a moved single event, and the mail
    /// accounts' status in the top bar with the scanning server as the helpdesk's mail server.
    /// </summary>
    public class HelpdeskExtrasTests
    {
        private const string Mail = "configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=";
        private static readonly string Run = Guid.NewGuid().ToString("N").Substring(0, 6);

        [Fact]
        public void ListExportsTheChosenTicketsTheUserMaySeeAsCsv()
        {
            var site = Site.Admin();
            string a = NewTicket(site, "Export A " + Run), b = NewTicket(site, "Export B " + Run);
            string path = "helpdesk/HelpdeskActions.aspx?action=exporttickets&tickets=" + a + "," + b;
            var response = site.Get(path);
            Assert.Equal("text/csv", response.Content.Headers.ContentType.MediaType);
            // Split on CRLF with empty entries dropped. The three lines are one line ahead of the
            // tickets, then A and then B.
            string[] lines = Site.Text(response).Split("\r\n", StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(3, lines.Length);
            Assert.StartsWith("\"" + a + "\",\"Export A " + Run + "\",", lines[1]);
            Assert.StartsWith("\"" + b + "\",\"Export B " + Run + "\",", lines[2]);
            var user = new Site();
            // The plain user may see neither admin ticket, so only one non-empty line comes back
            // to them.
            user.SignIn("enduser", "Enduser-1");
            Assert.Single(Site.Text(user.Get(path)).Split("\r\n", StringSplitOptions.RemoveEmptyEntries));
        }

        [Fact]
        public void HelpdeskFooterShowsItsPicture()
        {
            var site = Site.Admin();
            const string png = "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNk+M9QDwADhgGAWjR9awAAAABJRU5ErkJggg==";
            // The footer HTML is URL-escaped into value and holds the picture as a base64 data
            // URL.
            Save(site, Mail + "editsetting", "__VIEWSTATE", "", "field", "footer", "type", "1",
                "value", Uri.EscapeDataString("<p>Desk " + Run + " <img alt=\"logo.png\" src=\"data:image/png;base64," + png + "\"></p>"));
            // The page must serve the picture through a getfooterattachement link. The regex drops
            // the ../../ prefix so the path is relative to the site, like the others passed to
            // Get.
            string src = Regex.Match(Page(site, "configuration/HelpdeskEmail/Default.aspx"), "src=\"../../(helpdesk/HelpdeskActions.aspx\\?action=getfooterattachement&fileuid=[^\"]+)\"").Groups[1].Value;
            var picture = site.Get(src);
            Assert.Equal("image/png", picture.Content.Headers.ContentType.MediaType);
            // Bytes 1 to 3 of the served answer must read PNG in ASCII.
            Assert.Equal("PNG", System.Text.Encoding.ASCII.GetString(picture.Content.ReadAsByteArrayAsync().Result, 1, 3));
        }

        [Fact]
        public void SingleEventMovedHasNoRepeatToDelete()
        {
            // An empty eventid must still answer 200.
            var response = Site.Admin().Post("Calendar/CalendarActions.aspx?action=deleterepeat", new Dictionary<string, string> { ["eventid"] = "" });
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        }

        // The scanning server's stand-in, the only one, is the helpdesk's mail server and tests the account.
        [Fact]
        public void NewMailAccountsStatusReachesTheTopBar()
        {
            var site = Site.Admin();
            string id = Save(site, Mail + "addemailaccount", "__VIEWSTATE", "", "displayname", "Bar " + Run, "address", "bar" + Run + "@localhost", "noincomingmail", "on",
                "ssl", "0", "protocol", "2", "SMTPserver", "127.0.0.1", "SMTPport", "1", "ssl2", "0", "protocol2", "1").GetProperty("AddedRows")[0][0].GetString();
            // Each row: id, state (0 ok, 1 errors, 2 no mail server, 4 not tried yet), address, name, errors, tried.
            Func<string[]> row = () => JsonDocument.Parse(Page(site, "helpdesk/RefreshCache.aspx")).RootElement.GetProperty("Mailservers").EnumerateArray()
                .Select(r => r.EnumerateArray().Select(c => c.GetString()).ToArray()).FirstOrDefault(r => r[0] == id);
            // row() fetches RefreshCache afresh on every call. Polling waits until this account's
            // state cell turns 1.
            Eventually(() => row() != null && row()[1] == "1");
            // The sixth cell holds the connection message. The account is deleted afterwards.
            Assert.Equal("Connection error.", row()[5]);
            Page(site, Mail + "deleteemailaccount&accountid=" + id);
        }
    }
}
