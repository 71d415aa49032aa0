/*
 * Exercises the helpdesk ticket list over HTTP: searches through the alltickets action, filters
 * and sort on Tickets.aspx, reminders on the tasks widget, notification counts from RefreshCache,
 * and the JSON answers of several pickers. Rows builds one fixed all-tickets form, and Search
 * reduces its rows to ticket numbers. Picked reads a popup's __VIEWSTATE before posting the popup
 * back. Because the search index lags behind writes, the index tests poll through Eventually.
 * Save, Page and NewTicket come statically from HelpdeskTests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;
using static Console.Tests.HelpdeskTests;

namespace Console.Tests
{
    /// <summary>
    /// The ticket list of the helpdesk: its search and refresh, the search index, a plain user's
    /// filters, the default sort; the reminders, the pickers and the agent's start page.
    /// </summary>
    public class HelpdeskListTests
    {
        /// <summary>
        /// Suffix shared by this class's tests. It is joined straight onto words such as needle, so
        /// each search term is a single token unique to the run.
        /// </summary>
        private static readonly string Run = Guid.NewGuid().ToString("N").Substring(0, 6);
        private const string HA = "helpdesk/HelpdeskActions.aspx?action=", HA2 = "helpdesk/HelpdeskActions2.aspx?action=";

        /// <summary>Opens a popup and posts its form back with the fields: the first row of its answer.</summary>
        private static string[] Picked(Site site, string path, params string[] fields)
        {
            // The popup is fetched first so its current __VIEWSTATE can lead the posted fields;
            // the caller's name/value pairs follow.
            var rows = Save(site, path, new[] { "__VIEWSTATE", Site.Field(Page(site, path), "__VIEWSTATE") }.Concat(fields).ToArray()).GetProperty("AddedRows");
            // Only the first added row is returned, with each cell read as a string.
            return rows[0].EnumerateArray().Select(v => v.GetString()).ToArray();
        }

        private static Site SignedIn(string name, string password)
        {
            var site = new Site();
            // The sign-in answer is not looked at.
            site.SignIn(name, password);
            return site;
        }

        /// <summary>The ticket list's search (tab 0, every ticket): the numbers of the tickets found.</summary>
        private static string[] Search(Site site, string words)
        {
            // Reads page 1 only, so at most 50 ticket numbers, each taken from a row's first cell.
            return Rows(site, words, "1").EnumerateArray().Select(r => r[0].GetString()).ToArray();
        }

        /// <summary>The rows of one page of the ticket list's search (tab 0, every ticket).</summary>
        private static JsonElement Rows(Site site, string words, string page)
        {
            // Tab 0, no dates, 50 rows per page and sort 1 descending. Apart from the words, page
            // is the only value that varies.
            var form = new List<string> { "fid", "0", "search", words, "top", "50", "page", page, "sort", "1", "order", "desc", "datefrom", "", "dateto", "", "customfieldsshown", "" };
            // Every flag is 0 and every filter list an empty JSON object, so only the search words
            // narrow the list.
            foreach (string flag in new[] { "related", "assigned", "unassigned", "subscribed", "slaovertime", "agentinit", "isspam", "unanswered", "flagged" })
                form.AddRange(new[] { flag, "0" });
            foreach (string list in new[] { "statusfilters", "typefilters", "priorityfilters", "teamfilters", "agentfilters", "clientfilters", "sourcefilters", "customfields" })
                form.AddRange(new[] { list, "{}" });
            return Save(site, HA + "alltickets", form.ToArray()).GetProperty("AddedRows");
        }

        /// <summary>Waits (the index is brought up to date every 30 seconds) until the check holds.</summary>
        internal static void Eventually(Func<bool> check)
        {
            // Allows up to 40 failed checks with 3 s between them, about 120 s. One last check is
            // then asserted, so the check can run 41 times and must give the same answer when
            // repeated.
            for (int i = 0; i < 40 && !check(); i++)
                Thread.Sleep(3000);
            Assert.True(check());
        }

        [Fact]
        public void ListSearchFindsATicketByAWordOfItsSubjectAndTheTabKeepsIt()
        {
            var site = Site.Admin();
            string word = "needle" + Run;
            string found = NewTicket(site, "Search " + word + " here");
            NewTicket(site, "Search hay" + Run + " here");
            Page(site, "helpdesk/Tickets.aspx?fid=0");
            // Exactly the needle ticket must come back. The hay ticket shares the other subject
            // words but not the needle word.
            Eventually(() => Search(site, word).SequenceEqual(new[] { found }));

            // The list page now shows only the searched ticket, and tab 0's saved filter JSON
            // keeps the search word.
            string list = Page(site, "helpdesk/Tickets.aspx?fid=0");
            Assert.Contains("Search " + word + " here", list);
            Assert.DoesNotContain("Search hay" + Run, list);
            Assert.Contains("\"search\":\"" + word + "\"", Site.Text(site.Get(HA + "customfilterjson&id=0&istab=1")));
        }

        [Fact]
        public void RepliesEditedSubjectsAndMergedTicketsAreFound()
        {
            var site = Site.Admin();
            string replied = NewTicket(site, "Index replied " + Run), edited = NewTicket(site, "Index old" + Run);
            string parent = NewTicket(site, "Index parent" + Run), child = NewTicket(site, "Index child " + Run);
            // Three of the tickets change in different ways: a reply carrying a new word, a
            // subject edit, and a merge of child into parent.
            Save(site, HA2 + "sendmessage", "tid", replied, "note", "<p>Try reboot" + Run + " first</p>");
            Picked(site, HA + "editdescription&id=" + edited, "id", edited, "subject", "Index new" + Run, "text", "<p>Same</p>");
            Picked(site, HA2 + "mergetickets&ids=" + parent + "-" + child, "parentid", parent, "mergestatus", "-1");
            Page(site, "helpdesk/Tickets.aspx?fid=0");
            // All four conditions must hold in the same poll. The reply word finds only the
            // replied ticket, and the new subject word only the edited one. The old subject word
            // finds nothing, and the parent word finds only the parent.
            Eventually(() => Search(site, "reboot" + Run).SequenceEqual(new[] { replied }) && Search(site, "new" + Run).SequenceEqual(new[] { edited })
                && Search(site, "old" + Run).Length == 0 && Search(site, "parent" + Run).SequenceEqual(new[] { parent }));
        }

        [Fact]
        public void PlainUsersOpenClosedAndTypeListsShowOnlyThoseTickets()
        {
            var admin = Site.Admin();
            // The admin creates a type so the user can file a ticket under it.
            string type = Save(admin, "configuration/TicketContent/TicketContentActions.aspx?action=addtickettype", "typename", "Sort " + Run, "defagent", "0", "icon", "a.png", "defteam", "1")
                .GetProperty("AddedRows")[0][0].GetString();
            var user = SignedIn("enduser", "Enduser-1");
            NewTicket(user, "Mine open " + Run);
            NewTicket(user, "Mine typed " + Run, "ttype", type);
            // The admin moves the third ticket to state 1 right after the user creates it.
            Save(admin, HA2 + "changestates", "ids", NewTicket(user, "Mine shut " + Run), "state", "1");

            // Collects the word after Mine from each match, de-duplicated and sorted. A ticket
            // shown twice counts once, and the comparison does not depend on page order. Tickets
            // without the suffix do not match.
            Func<string, string[]> shown = query => Regex.Matches(Page(user, "helpdesk/Tickets.aspx?" + query), "Mine (\\w+) " + Run).Select(m => m.Groups[1].Value).Distinct().OrderBy(s => s).ToArray();
            // tst=-1 must list the two tickets not moved, tst=1 only the moved one, and the type
            // filter only the typed one.
            Assert.Equal(new[] { "open", "typed" }, shown("tst=-1"));
            Assert.Equal(new[] { "shut" }, shown("tst=1"));
            Assert.Equal(new[] { "typed" }, shown("type=" + type));
        }

        [Fact]
        public void TheTicketListStartsInTheSavedDefaultSort()
        {
            var site = Site.Admin();
            // The finally block saves sort 11 even when an assertion fails, so the setting changed
            // here does not outlast the test.
            try
            {
                SaveTicketsSort(site, "21");
                NewTicket(site, "zzzz " + Run);
                NewTicket(site, "aaaa " + Run);
                // A new admin session must pick up the saved sort. The settings page marks 21 as
                // selected, and the list's first subject starts with zzzz, the ticket created
                // first.
                var again = Site.Admin();
                Assert.Contains("<option value=\"21\" selected=\"selected\">", Page(again, "usersettings.aspx"));
                Assert.StartsWith("zzzz", Regex.Match(Page(again, "helpdesk/Tickets.aspx?fid=0"), "class=\"subject\" title=\"([^\"]*)\"").Groups[1].Value);
            }
            finally
            {
                SaveTicketsSort(site, "11");
            }
        }

        private static void SaveTicketsSort(Site site, string sort)
        {
            // The settings form is read first for its __VIEWSTATE. The other posted fields are
            // fixed, so each call also sets date format, first weekday, language and sortascending
            // to these values.
            string page = Page(site, "usersettings.aspx");
            Assert.Equal(HttpStatusCode.OK, site.Post("usersettings.aspx", new Dictionary<string, string>
            {
                ["__VIEWSTATE"] = Site.Field(page, "__VIEWSTATE"), ["dateformat"] = "1", ["firstdayoftheweek"] = "1", ["language"] = "1", ["sortascending"] = "0", ["ticketssort"] = sort
            }).StatusCode);
        }

        [Fact]
        public void DismissedRemindersStayAwayAndSnoozedOnesComeBack()
        {
            var site = Site.Admin();
            string tid = NewTicket(site, "Reminded " + Run);
            // With the start 10 minutes ahead and a 15-minute reminder, the reminder moment lies 5
            // minutes in the past, which is why both tasks show at once.
            DateTime start = DateTime.Now.AddMinutes(10), end = start.AddMinutes(30);
            // Dates go as dd/MM/yyyy and times as HH:mm. The first cell of the reply is the event
            // id later passed to dismiss and snooze.
            Func<string, string> task = title => Picked(site, HA2 + "addtask&tid=" + tid, "title", title + Run, "description", "", "agents", "1", "date", start.ToString("dd/MM/yyyy"),
                "txtStart", start.ToString("HH:mm"), "enddate", end.ToString("dd/MM/yyyy"), "txtEnd", end.ToString("HH:mm"), "reminder", "15", "scheduletype", "1", "schedulestate", "-1")[0];
            string dismissed = task("Dismissed"), snoozed = task("Snoozed");
            Func<Site, string> tasks = s => Page(s, "Widgets/Tasks.aspx?TabControlID=1");
            var agent = Site.Admin();
            Assert.Contains("Dismissed" + Run, tasks(agent));
            Assert.Contains("Snoozed" + Run, tasks(agent));

            // Dismissing, and snoozing for 60 minutes, both hide their task. A new admin session
            // sees the same, so this state is held on the server.
            Save(agent, HA + "dismissreminder&eid=" + dismissed);
            Save(agent, HA + "snoozereminder&eid=" + snoozed + "&snoozeduration=60");
            string now = tasks(agent);
            Assert.DoesNotContain("Dismissed" + Run, now);
            Assert.DoesNotContain("Snoozed" + Run, now);
            Assert.DoesNotContain("Snoozed" + Run, tasks(Site.Admin()));

            // Snoozed until 15 minutes before the start: that moment has passed.
            Save(agent, HA + "snoozereminder&eid=" + snoozed + "&snoozeduration=-15");
            // A fresh session shows the snoozed task again, while the dismissed one stays away.
            string later = tasks(Site.Admin());
            Assert.Contains("Snoozed" + Run, later);
            Assert.DoesNotContain("Dismissed" + Run, later);
        }

        [Fact]
        public void AUsersReplyNotifiesTheAgentUntilCleared()
        {
            var agent = Site.Admin();
            var user = SignedIn("enduser", "Enduser-1");
            string tid = NewTicket(user, "Bell " + Run);
            // Assigns the user's ticket to agent 1 without subscriptions, then clears
            // notifications so the count starts at 0.
            Picked(agent, HA + "assigntickets&id=" + tid, "agentid", "1", "subscr", "0", "subscr2", "0");
            Save(agent, HA2 + "clearallnotifications");
            // Each call reads NotificationCount from a new RefreshCache request.
            Func<int> count = () => JsonDocument.Parse(Page(agent, "helpdesk/RefreshCache.aspx")).RootElement.GetProperty("NotificationCount").GetInt32();
            Assert.Equal(0, count());
            // a reply in the same second as the last refresh is still told
            Save(user, HA2 + "sendmessage&tid=" + tid, "note", "<p>More " + Run + "</p>", "notetype", "1");
            // The user's reply raises the count to 1, and clearing brings it back to 0.
            Assert.Equal(1, count());
            Save(agent, HA2 + "clearallnotifications");
            Assert.Equal(0, count());
        }

        [Fact]
        public void PickersAnswerWhatWasPicked()
        {
            var site = Site.Admin();
            string tid = NewTicket(site, "Picked " + Run);
            string asset = AssetForm.Unique("PC"), assetid = AssetForm.Create(site, asset);
            Page(site, "Knowledgebase/Default.aspx");
            // Here the knowledge id is the second cell of the added row, unlike the first-cell ids
            // used elsewhere.
            string kbid = JsonDocument.Parse(Site.Text(site.Upload("Knowledgebase/KnowledgebasePageActions.aspx?action=addknowledge", new Dictionary<string, string>
            {
                ["__VIEWSTATE"] = "", ["title"] = "Guide " + Run, ["text"] = "<p>Read</p>", ["category"] = "1", ["inlineattachments"] = "0"
            }, "file1", "a.txt", Encoding.UTF8.GetBytes("a")))).RootElement.GetProperty("AddedRows")[0][1].GetString();
            string user = Save(site, "configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=addclient", "fullname", "Picked user " + Run, "username", "P" + Run, "email", Run + "@example.com")
                .GetProperty("AddedRows")[0][0].GetString();

            // Cells 2 and 3 are dropped before comparing, so a row [1, Built-in admin, x, y, 0]
            // compares as [1, Built-in admin, 0]. The subscriber picker's row ends in the posted
            // subscr value 2.
            Assert.Equal(new[] { "1", "Built-in admin", "0" }, Picked(site, HA + "assignnewticket", "agentid", "1").Where((v, i) => i != 2 && i != 3));
            Assert.Equal(new[] { "1", "Built-in admin", "2" }, Picked(site, HA + "selectsubscriber", "agentid", "1", "subscr", "2").Where((v, i) => i != 2 && i != 3));
            // The asset, merge and transfer pickers are compared on their first two cells only:
            // the id and the name.
            Assert.Equal(new[] { assetid, asset }, Picked(site, HA + "addassetnewticket&tid=0&cid=0&uc=", "agentid", assetid).Take(2));
            Assert.Equal(new[] { kbid, "Guide " + Run }, Picked(site, HA + "selectknowledge&new=1", "kbid", kbid));
            Assert.Equal(new[] { user, "Picked user " + Run }, Picked(site, HA + "mergewithaduser&single=1", "clientid", user).Take(2));
            Assert.Equal(new[] { user, "Picked user " + Run }, Picked(site, HA + "transferfromuser&single=1", "clientid", user).Take(2));
            // The event ticket picker must answer exactly the ticket id and its subject.
            Assert.Equal(new[] { tid, "Picked " + Run }, Picked(site, HA2 + "selectticketforevent", "ids", tid));
        }

        [Fact]
        public void TheAgentStartPageHasADashboardTabItsAgentMayChange()
        {
            var site = Site.Admin();
            // The tab id is read from a link on the start page and must not be 0.
            string tab = Regex.Match(Page(site, "helpdesk/Default.aspx"), "tabID=(\\d+)&template").Groups[1].Value;
            Assert.NotEqual("0", tab);
            // Adding a widget to column 1 of that tab returns its id, which is then deleted so the
            // tab is left as it was.
            string widget = Save(site, "WidgetHandler.ashx?MethodName=GetWidgets&column=1&ID=1&tabID=" + tab).GetProperty("AddedRows")[0][0].GetString();
            Save(site, "WidgetHandler.ashx?MethodName=DeleteWidgets&ID=" + widget);
        }

        [Fact]
        public void APageBeyondTheLastListsNoTickets()
        {
            var site = Site.Admin();
            NewTicket(site, "Paged " + Run);
            Page(site, "helpdesk/Tickets.aspx?fid=0");
            // With at least one ticket in place, page 100000 of the 50-row search must be an empty
            // array.
            Assert.Equal(0, Rows(site, "", "100000").GetArrayLength());
        }

        [Fact]
        public void ATagOfADescriptionWrappedOverTwoLinesIsLeftOutOfTheSearchResult()
        {
            var site = Site.Admin();
            string word = "wrapped" + Run;
            // The description's title attribute contains a CRLF, so the opening tag runs over two
            // lines.
            NewTicket(site, "Titled " + Run, "tdescription", "<p title=\"one\r\ntwo\">" + word + " text</p>");
            Page(site, "helpdesk/Tickets.aspx?fid=0");
            string rows = "";
            // The assignment keeps the raw rows from the latest check. Eventually's final check
            // runs last, so the assertion below reads that answer.
            Eventually(() => (rows = Rows(site, word, "1").GetRawText()).Contains(word));
            Assert.DoesNotContain("title=", rows);
        }
    }
}
