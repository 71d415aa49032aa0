/*
 * Drives the calendar's action page over HTTP as the admin and checks the events it stores and
 * returns as JSON. Save first fetches the event popup only to read its __VIEWSTATE, then posts a
 * default one-hour form with the test's own values laid over it. Week asks the schedule action for
 * a seven-day window and keeps only the events with one exact title. NewEvent uses both to create
 * an event and read back its id. Most tests take a random far-off Monday and a GUID title so that
 * their week holds only their own events, and the tests that change shared state undo it in
 * finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.Json;
using Xunit;

namespace Console.Tests
{
    /// <summary>The calendar page and its events through Calendar/CalendarActions.aspx, signed in as the built-in admin (agent 1).</summary>
    public class CalendarTests
    {
        /// <summary>
        /// Shared prefix; each call appends the action name and its query parameters.
        /// </summary>
        private const string Actions = "Calendar/CalendarActions.aspx?action=";
        /// <summary>
        /// One generator shared by every call to NewMonday.
        /// </summary>
        private static readonly Random Random = new Random();

        /// <summary>A Monday of its own, far ahead, so that no other event shares its week.</summary>
        internal static DateTime NewMonday()
        {
            // Adding whole weeks keeps the starting date's weekday. Random.Next(0, 5000) gives 0
            // to 4999, so the result lies up to 34993 days past the start.
            return new DateTime(2040, 1, 2).AddDays(7 * Random.Next(0, 5000));
        }

        /// <summary>Saves the event popup of CalendarActions.aspx (action scheduleinfo, cloneevent) with the values, agent 1, no reminder.</summary>
        internal static JsonElement Save(Site site, string query, DateTime day, Dictionary<string, string> values)
        {
            // The GET date uses yyyy-M-d without leading zeros, while the form below uses
            // dd/MM/yyyy; the popup is read only for the __VIEWSTATE that the post must echo.
            string popup = Site.Text(site.Get(Actions + "scheduleinfo&allday=0&date=" + day.ToString("yyyy-M-d")));
            // Defaults give a 09:30 to 10:30 event on the given day, of type 1, with reminder -1,
            // agent 1 allowed to edit, and no teams.
            var form = new Dictionary<string, string>
            {
                ["__VIEWSTATE"] = Site.Field(popup, "__VIEWSTATE"),
                ["description"] = "",
                ["startdate"] = day.ToString("dd/MM/yyyy"),
                ["txtStart"] = "09:30",
                ["enddate"] = day.ToString("dd/MM/yyyy"),
                ["txtEnd"] = "10:30",
                ["type"] = "1",
                ["reminder"] = "-1",
                ["agents"] = "{\"0\":{\"id\":1,\"editAllowed\":true}}",
                ["teams"] = "{}"
            };
            // Values replace or add keys, so a test can override any default, even agents with
            // "{}", or add repeat fields.
            foreach (var pair in values) form[pair.Key] = pair.Value;
            // Refusals also come back with status 200. The rule breach shows only in the JSON's
            // Error and Emsg, which callers check.
            var response = site.Post(Actions + query, form);
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            return JsonDocument.Parse(Site.Text(response)).RootElement;
        }

        /// <summary>The events of the week from monday that carry the title, as the calendar asks for them.</summary>
        internal static JsonElement[] Week(Site site, DateTime monday, string title, string filter = "")
        {
            // The start and end are Unix milliseconds for monday and seven days later, taken
            // through DateTimeOffset, which reads an unspecified-kind DateTime as local time. A
            // filter must begin with "&" because it is appended as is.
            var response = site.Get(Actions + "schedule&mode=agendaWeek&start=" + new DateTimeOffset(monday).ToUnixTimeMilliseconds()
                + "&end=" + new DateTimeOffset(monday.AddDays(7)).ToUnixTimeMilliseconds() + filter);
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            // Filtering by exact title on the client means that other events in the same week
            // never disturb the assertions.
            return JsonDocument.Parse(Site.Text(response)).RootElement.EnumerateArray().Where(e => e.GetProperty("title").GetString() == title).ToArray();
        }

        private static string NewEvent(Site site, DateTime day, out int id)
        {
            string title = "Meeting " + Guid.NewGuid().ToString("N");
            Assert.False(Save(site, "scheduleinfo", day, new Dictionary<string, string> { ["title"] = title }).GetProperty("Error").GetBoolean());
            // Week starts at day, so the window covers the new event. Single fails if the save
            // made no event or more than one with this title.
            id = Week(site, day, title).Single().GetProperty("id").GetInt32();
            return title;
        }

        [Fact]
        public void CalendarPageShowsTheTypeAndAgentFilters()
        {
            // The page must render the type filter row for type 1 and the admin as an option in
            // the agent filter.
            var response = Site.Admin().Get("Calendar/Default.aspx");
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            string page = Site.Text(response);
            Assert.Contains("data-typeid=\"1\"", page);
            Assert.Contains(">Built-in admin</option>", page);
        }

        [Fact]
        public void ScheduleReturnsTheEventsOfThePeriodThroughTheFilters()
        {
            var site = Site.Admin();
            DateTime monday = NewMonday();
            // The event is placed two days after Monday. The following week must not contain it.
            string title = NewEvent(site, monday.AddDays(2), out int id);
            var found = Week(site, monday, title).Single();
            // The start time comes from the default txtStart of 09:30.
            Assert.Equal(monday.AddDays(2).ToString("yyyy-MM-dd") + "T09:30:00", found.GetProperty("start").GetString());
            Assert.Empty(Week(site, monday.AddDays(7), title));
            // Listing type 1 in types hides the event, whose type is 1. Listing agent 1 keeps it,
            // and agent 99 drops it.
            Assert.Empty(Week(site, monday, title, "&types=1"));
            Assert.Single(Week(site, monday, title, "&agents=1"));
            Assert.Empty(Week(site, monday, title, "&agents=99"));
        }

        [Fact]
        public void ASavedTypeFilterShowsOnThePage()
        {
            var site = Site.Admin();
            // The filter is saved on the server, so the page reads it back. The finally block
            // clears it with an empty ids list, so that later page loads show the row active
            // again.
            site.Get(Actions + "changeeventtypefilter&ids=1");
            try
            {
                Assert.Contains("<tr data-typeid=\"1\" title=\"Appointment\" class=\"inactive\">", Site.Text(site.Get("Calendar/Default.aspx")));
            }
            finally
            {
                site.Get(Actions + "changeeventtypefilter&ids=");
            }
            Assert.Contains("<tr data-typeid=\"1\" title=\"Appointment\" class=\"\">", Site.Text(site.Get("Calendar/Default.aspx")));
        }

        [Fact]
        public void AnEventIsCreatedEditedAndDeleted()
        {
            var site = Site.Admin();
            DateTime monday = NewMonday();
            string title = NewEvent(site, monday, out int id);
            // Posting scheduleinfo with an id edits that event in place. Here it gets a new title
            // and an 11:00 to 12:00 slot on the same day.
            Assert.False(Save(site, "scheduleinfo&id=" + id, monday, new Dictionary<string, string> { ["title"] = title + " moved", ["txtStart"] = "11:00", ["txtEnd"] = "12:00" }).GetProperty("Error").GetBoolean());
            Assert.Equal(monday.ToString("yyyy-MM-dd") + "T11:00:00", Week(site, monday, title + " moved").Single().GetProperty("start").GetString());
            // eventinfo must already show the new title before the delete.
            Assert.Contains(title + " moved", Site.Text(site.Get(Actions + "eventinfo&id=" + id)));
            Assert.Equal(HttpStatusCode.OK, site.Get(Actions + "deleteevent&id=" + id).StatusCode);
            Assert.Empty(Week(site, monday, title + " moved"));
        }

        [Fact]
        public void AnEventIsDroppedResizedAndCopied()
        {
            var site = Site.Admin();
            DateTime monday = NewMonday();
            string title = NewEvent(site, monday, out int id);
            // Trace from Monday 09:30 to 10:30: the drop moves the event 1 day and 60 minutes, to
            // Tuesday 10:30 to 11:30. The resize adds 30 minutes to the end only, giving 12:00.
            // The copy lands 2 days later at the same time, on Thursday at 10:30.
            site.Get(Actions + "eventdrop&days=1&minutes=60&allday=0&id=" + id);
            site.Get(Actions + "eventresize&days=0&minutes=30&id=" + id);
            site.Get(Actions + "dragcopy&days=2&minutes=0&allday=0&id=" + id);
            // The starts are ISO strings, so ordering them as text is chronological. That puts the
            // moved original first and the copy second.
            var events = Week(site, monday, title).OrderBy(e => e.GetProperty("start").GetString()).ToArray();
            Assert.Equal(2, events.Length);
            Assert.Equal(monday.AddDays(1).ToString("yyyy-MM-dd") + "T10:30:00", events[0].GetProperty("start").GetString());
            Assert.Equal(monday.AddDays(1).ToString("yyyy-MM-dd") + "T12:00:00", events[0].GetProperty("end").GetString());
            Assert.Equal(monday.AddDays(3).ToString("yyyy-MM-dd") + "T10:30:00", events[1].GetProperty("start").GetString());
        }

        [Theory]
        [InlineData("title", "a<b", "'<' and '>' are not allowed.")]
        [InlineData("agents", "{}", "No members selected.")]
        [InlineData("startdate", "2040-01-02", "Invalid start date.")]
        [InlineData("repeattype", "2", "Please select at least one weekday.")]
        [InlineData("enddate", "09/01/2040", "Event is too long to repeat daily.")]
        public void AnEventThatBreaksARuleIsRefused(string field, string value, string message)
        {
            // Every row starts from a valid daily repeating event and breaks one field. The
            // startdate row uses yyyy-MM-dd instead of dd/MM/yyyy. The enddate row puts the end
            // some days after the start, and repeattype 2 is weekly with no weekday boxes ticked.
            var values = new Dictionary<string, string> { ["title"] = "Refused", ["repeat"] = "on", ["repeattype"] = "1", [field] = value };
            var answer = Save(Site.Admin(), "scheduleinfo", new DateTime(2040, 1, 2), values);
            Assert.True(answer.GetProperty("Error").GetBoolean());
            // The refusal text is compared word for word with the Emsg property.
            Assert.Equal(message, answer.GetProperty("Emsg").GetString());
        }

        [Fact]
        public void RepeatingEventsOccurByTheirRule()
        {
            var site = Site.Admin();
            DateTime monday = NewMonday();
            string daily = "Daily " + Guid.NewGuid().ToString("N"), weekly = "Weekly " + Guid.NewGuid().ToString("N");
            // This event repeats every 2 days and stops after 3 occurrences, so it falls on days
            // 0, 2 and 4 of the week.
            Save(site, "scheduleinfo", monday, new Dictionary<string, string> { ["title"] = daily, ["repeat"] = "on", ["repeattype"] = "1", ["amount"] = "2", ["ends"] = "2", ["occurrences"] = "3" });
            // This event repeats weekly on weekday1 and weekday3, which the asserts below place at
            // days 0 and 2. The 3 occurrences count single events, so two fall in the first week,
            // one in the next, and none in the third.
            Save(site, "scheduleinfo", monday, new Dictionary<string, string> { ["title"] = weekly, ["repeat"] = "on", ["repeattype"] = "2", ["amount"] = "1", ["ends"] = "2", ["occurrences"] = "3", ["weekday1"] = "on", ["weekday3"] = "on" });
            // Each start is turned into whole days from Monday, and the offsets are sorted before
            // comparing.
            Assert.Equal(new[] { 0, 2, 4 }, Week(site, monday, daily).Select(e => (DateTime.Parse(e.GetProperty("start").GetString()) - monday).Days).OrderBy(d => d));
            Assert.Equal(new[] { 0, 2 }, Week(site, monday, weekly).Select(e => (DateTime.Parse(e.GetProperty("start").GetString()) - monday).Days).OrderBy(d => d));
            Assert.Single(Week(site, monday.AddDays(7), weekly));
            Assert.Empty(Week(site, monday.AddDays(14), weekly));
        }

        [Fact]
        public void AnAgentWithAWeeklyReminderCanStillSignIn()
        {
            var site = Site.Admin();
            DateTime today = DateTime.Today;
            string title = "Weekly reminder " + Guid.NewGuid().ToString("N");
            // (DayOfWeek + 6) % 7 + 1 numbers the days with Monday as 1 and Sunday as 7. For
            // example, Wednesday gives (3 + 6) % 7 + 1 = 3, so the box for today's weekday is
            // ticked, together with a 15-minute reminder.
            Save(site, "scheduleinfo", today, new Dictionary<string, string> { ["title"] = title, ["reminder"] = "15", ["repeat"] = "on", ["repeattype"] = "2", ["amount"] = "1", ["ends"] = "2", ["occurrences"] = "2", ["weekday" + ((int)(today.DayOfWeek + 6) % 7 + 1)] = "on" });
            // The week starts at the Monday on or before today. On Sunday, for example, -(0 + 6) %
            // 7 = -6 steps back six days. The id of the first match is kept for cleanup.
            int id = Week(site, today.AddDays(-(int)(today.DayOfWeek + 6) % 7), title).First().GetProperty("id").GetInt32();
            try
            {
                // Two fresh sessions each sign in with SignIn's defaults while the reminder event
                // exists. Both must be redirected to /Default.aspx.
                Assert.All(new[] { new Site(), new Site() }, again => Assert.Equal("/Default.aspx", again.SignIn().Headers.Location.ToString()));
            }
            finally
            {
                // Deleting in finally removes the event even when a sign-in assertion fails.
                site.Get(Actions + "deleteevent&id=" + id);
            }
        }

        [Fact]
        public void UsersWithoutCalendarAccessAreRefused()
        {
            var agent = new Site();
            // The helpdesk account lacks calendar access, so the page redirects it to
            // noaccess.aspx.
            agent.SignIn("helpdesk", "Helpdesk-1");
            var response = agent.Get("Calendar/Default.aspx");
            Assert.Equal(HttpStatusCode.Found, response.StatusCode);
            Assert.StartsWith("/noaccess.aspx", response.Headers.Location.ToString());
        }

        [Fact]
        public void NewEventFormForAMissingTicketOpens()
        {
            // int.MaxValue is a ticket id that the form is not expected to find, and the form must
            // still open with an empty title.
            var response = Site.Admin().Get(Actions + "scheduleinfo&allday=0&date=2040-1-2&tid=" + int.MaxValue);
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            Assert.Contains("name=\"title\" value=\"\"", Site.Text(response));
        }

        [Fact]
        public void TicketShowsTheDateARepeatingEventEndsOn()
        {
            var site = Site.Admin();
            DateTime monday = NewMonday();
            string tid = HelpdeskTests.NewTicket(site, "Service visit " + Guid.NewGuid().ToString("N"));
            // ends 3 with repeatenddate makes the daily series stop four days after Monday.
            // ticketid links the event to the new ticket.
            Save(site, "scheduleinfo", monday, new Dictionary<string, string> { ["title"] = "Visit " + Guid.NewGuid().ToString("N"), ["ticketid"] = tid, ["repeat"] = "on", ["repeattype"] = "1", ["amount"] = "1", ["ends"] = "3", ["repeatenddate"] = monday.AddDays(4).ToString("dd/MM/yyyy") });
            // The ticket page shows the end of the series as ", until" followed by that date in
            // dd/MM/yyyy.
            Assert.Contains(", until " + monday.AddDays(4).ToString("dd/MM/yyyy"), HelpdeskTests.Page(site, "helpdesk/Ticket.aspx?tid=" + tid));
        }

        [Fact]
        public void ASearchWithCapitalsFindsTheEvent()
        {
            var site = Site.Admin();
            DateTime monday = NewMonday();
            string title = NewEvent(site, monday, out int id);
            // Titles start with "Meeting ", so the search term matches and exactly one event must
            // be found.
            Assert.Single(Week(site, monday, title, "&search=Meeting"));
        }

        [Theory]
        [InlineData("2041-01-15", "2041-02-15", "1", "15", "1", "1")]
        [InlineData("2041-01-31", "2041-04-30", "1", "31", "1", "1")]
        [InlineData("2041-01-25", "2041-02-22", "0", "1", "5", "5")]
        [InlineData("2042-06-01", "2042-07-06", "0", "1", "1", "7")]
        public void TheDayViewShowsAMonthlyEventOnItsDay(string first, string shown, string repeatBy, string monthDay, string weekNumber, string weekday)
        {
            var site = Site.Admin();
            string title = "Monthly " + Guid.NewGuid().ToString("N");
            Save(site, "scheduleinfo", DateTime.Parse(first), new Dictionary<string, string> { ["title"] = title, ["repeat"] = "on", ["repeattype"] = "3", ["amount"] = "1", ["ends"] = "2", ["occurrences"] = "4",
                ["repeatby"] = repeatBy, ["monthday"] = monthDay, ["monthweekday"] = weekNumber, ["monthweekdayday"] = weekday });
            DateTime day = DateTime.Parse(shown);
            // A one-day window, as the day view requests it, around the date on which an
            // occurrence is expected.
            var response = site.Get(Actions + "schedule&mode=agendaDay&start=" + new DateTimeOffset(day).ToUnixTimeMilliseconds()
                + "&end=" + new DateTimeOffset(day.AddDays(1)).ToUnixTimeMilliseconds());
            // Exactly one element of the day's events may carry the title.
            Assert.Single(JsonDocument.Parse(Site.Text(response)).RootElement.EnumerateArray(), e => e.GetProperty("title").GetString() == title);
        }

        [Fact]
        public void ACloneThatIsRefusedLeavesTheEventAsItWas()
        {
            var site = Site.Admin();
            DateTime monday = NewMonday();
            string title = NewEvent(site, monday, out int id);
            // Posting cloneevent with no agents is refused with the no-members message.
            var answer = Save(site, "cloneevent&id=" + id, monday, new Dictionary<string, string> { ["title"] = title + " copy", ["agents"] = "{}" });
            Assert.Equal("No members selected.", answer.GetProperty("Emsg").GetString());
            // The original event must remain the only one with its title, under the same id.
            Assert.Equal(id, Week(site, monday, title).Single().GetProperty("id").GetInt32());
        }
    }
}
