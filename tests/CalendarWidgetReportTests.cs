/*
 * Tests the calendar, dashboard widgets and report editor through a signed-in admin session,
 * naming everything with a per-class random suffix. Reports are created through the editor helper
 * and identified afterwards by the name taken from the redirect. Those names are then attached to
 * dashboard pages and widgets. Calendar events are created, edited, moved and resized, then read
 * back through the week helper, so the assertions check the combined effect of the calls in the
 * order they are made.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Xunit;

namespace Console.Tests
{
    /// <summary>
    /// The calendar page's saves, the monthly tickets widget by ticket type, and reports saved in the
    /// report editor: run by name in the widgets, refused when the database rejects their SQL, opened
    /// from the report page.
    /// </summary>
    public class CalendarWidgetReportTests
    {
        private const string Calendar = "Calendar/CalendarActions.aspx?action=";
        private static readonly string Run = Guid.NewGuid().ToString("N").Substring(0, 6);

        /// <summary>A report saved from the editor with the SQL; its name.</summary>
        private static string NewReport(Site site, string sql, string title)
        {
            // The save answers with a redirect; the text after "templateid=" in its Location is
            // the report's name, used by every later call.
            return ReportTests.Editor(site, "new", sql, title, "SaveAs").Headers.Location.ToString().Split("templateid=")[1];
        }

        [Fact]
        public void CalendarPageSavesMovesResizesAndDeletesARepeat()
        {
            var site = Site.Admin();
            DateTime monday = CalendarTests.NewMonday();
            string single = "Single " + Run, daily = "Daily " + Run;
            // a new event as the page sends it: the popup's values in the query string
            string values = string.Join("&", new Dictionary<string, string>
            {
                ["title"] = single, ["description"] = "", ["startdate"] = monday.ToString("dd/MM/yyyy"), ["txtStart"] = "09:30", ["enddate"] = monday.ToString("dd/MM/yyyy"),
                ["txtEnd"] = "10:30", ["type"] = "1", ["reminder"] = "-1", ["agents"] = "{\"0\":{\"id\":1,\"editAllowed\":true}}", ["teams"] = "{}"
            }.Select(p => p.Key + "=" + Uri.EscapeDataString(p.Value)));
            // The GET carries every popup field escaped, so the JSON in agents and the slashes in
            // the dd/MM/yyyy dates reach the server intact.
            Assert.Contains("\"Error\":false", Site.Text(site.Get(Calendar + "scheduleinfoins&" + values)));
            // A daily repeating event that ends after three occurrences.
            CalendarTests.Save(site, "scheduleinfoins", monday, new Dictionary<string, string> { ["title"] = daily, ["repeat"] = "on", ["repeattype"] = "1", ["amount"] = "1", ["ends"] = "2", ["occurrences"] = "3" });
            // Single fails unless exactly one event with that title falls in the week, so the id
            // cannot be ambiguous.
            string id = CalendarTests.Week(site, monday, single).Single().GetProperty("id").ToString();
            // The first occurrence carries both its own id and the recurringId used for
            // deleterepeat.
            var repeat = CalendarTests.Week(site, monday, daily).First();

            // The edit moves the single event to 11:00–12:00 on the Monday.
            CalendarTests.Save(site, "scheduleinfoeditins", monday, new Dictionary<string, string> { ["id"] = id, ["title"] = single, ["txtStart"] = "11:00", ["txtEnd"] = "12:00" });
            // A drop moves both start and end: one day on and 30 minutes later gives Tuesday
            // 11:30–12:30.
            site.Post(Calendar + "resizedrop", new Dictionary<string, string> { ["eventid"] = id, ["dayDelta"] = "1", ["minuteDelta"] = "30", ["allDay"] = "", ["action"] = "drop" });
            // A resize moves only the end: 12:30 plus 45 minutes gives 13:15.
            site.Post(Calendar + "resizedrop", new Dictionary<string, string> { ["eventid"] = id, ["dayDelta"] = "0", ["minuteDelta"] = "45", ["allDay"] = "", ["action"] = "resize" });
            // the repeating event moved a day on, then its repeat deleted, as the page does after a move
            site.Post(Calendar + "resizedrop", new Dictionary<string, string> { ["eventid"] = repeat.GetProperty("id").ToString(), ["dayDelta"] = "1", ["minuteDelta"] = "0", ["allDay"] = "", ["action"] = "drop" });
            // Deletes the series by its recurringId, as the page does after moving one occurrence.
            site.Post(Calendar + "deleterepeat", new Dictionary<string, string> { ["eventid"] = repeat.GetProperty("recurringId").GetString() });

            var moved = CalendarTests.Week(site, monday, single).Single();
            Assert.Equal(monday.AddDays(1).ToString("yyyy-MM-dd") + "T11:30:00", moved.GetProperty("start").GetString());
            Assert.Equal(monday.AddDays(1).ToString("yyyy-MM-dd") + "T13:15:00", moved.GetProperty("end").GetString());
            // After the move and deleterepeat, exactly one daily event must remain, one day on at
            // 09:30.
            Assert.Equal(monday.AddDays(1).ToString("yyyy-MM-dd") + "T09:30:00", CalendarTests.Week(site, monday, daily).Single().GetProperty("start").GetString());
        }

        [Fact]
        public void MonthlyTicketsByTypeNamesTheTicketTypes()
        {
            var site = Site.Admin();
            // The new ticket type's id is the first cell of the first added row.
            string type = DashboardTests.Json(site, "configuration/TicketContent/TicketContentActions.aspx?action=addtickettype", new Dictionary<string, string>
                { ["typename"] = "Kind " + Run, ["defagent"] = "0", ["icon"] = "a.png", ["defteam"] = "1" }).GetProperty("AddedRows")[0][0].GetString();
            // One ticket of type 1 and one of the new type, so the widget has a row for each.
            foreach (string ticketType in new[] { "1", type })
                DashboardTests.Json(site, "helpdesk/NewTicket.aspx", new Dictionary<string, string> { ["tsubject"] = "Monthly " + Run, ["tdescription"] = "x", ["ttype"] = ticketType });
            string widget = DashboardTests.AddWidget(site, DashboardTests.NewTab(site, "Monthly " + Run), 33);
            // The year is the current one, so the tickets just created fall in the months counted.
            string page = Site.Text(site.Post("Widgets/MonthlyTickets.aspx?TabControlID=" + widget, new Dictionary<string, string>
                { ["__VIEWSTATE"] = "", ["monthwidgettype"] = "3", ["monthwidgetyear"] = DateTime.Now.Year.ToString() }));
            // Ticket type 1 must show under its name General, linked to its ticket list.
            Assert.Contains("Tickets.aspx?type=1\">General</a>", page);
            Assert.Contains("Tickets.aspx?type=" + type + "\">Kind " + Run + "</a>", page);
        }

        [Fact]
        public void EditorReportsRunByNameInTheWidgets()
        {
            var site = Site.Admin();
            // One report returns two rows; the other returns a single row whose value carries Run,
            // so its cell can be found later.
            string two = NewReport(site, "SELECT 'x' AS W UNION ALL SELECT 'y'", "Two " + Run), one = NewReport(site, "SELECT 'w" + Run + "' AS W", "One " + Run);
            const string actions = "configuration/Dashboard/Dashboardactions.aspx?action=";
            // The new dashboard page's id comes back in Emsg.
            string reportPage = DashboardTests.Json(site, actions + "addpage", new Dictionary<string, string> { ["pagename"] = "Page " + Run, ["pageimage"] = "network.png" }).GetProperty("Emsg").GetString();
            foreach (string report in new[] { two, one })
                DashboardTests.Json(site, actions + "addreport&priority=1&page=" + reportPage, new Dictionary<string, string> { ["report"] = report });

            // Each row pairs a report name with its row count, keyed here by name, so the two-row
            // report must total 2 and the one-row report 1.
            var totals = DashboardTests.Json(site, "Widgets/widgetactions.aspx?action=getreporttotal&page=" + reportPage).GetProperty("AddedRows").EnumerateArray().ToDictionary(r => r[0].GetString(), r => r[1].GetString());
            Assert.Equal("2", totals[two]);
            Assert.Equal("1", totals[one]);
            string tab = DashboardTests.NewTab(site, "Reports " + Run);
            string alerts = DashboardTests.AddWidget(site, tab, 1), single = DashboardTests.AddWidget(site, tab, 20);
            // The widget pointed at the report page lists each report's title with its count in
            // brackets.
            Assert.Contains("Two " + Run + "</a> <span class=\"lg\">(2)</span>", Site.Text(site.Post("Widgets/DashBoard.aspx?TabControlID=" + alerts, new Dictionary<string, string> { ["__VIEWSTATE"] = "", ["SelectPage"] = reportPage })));
            // The one-report widget runs the report by name and renders its single value in a
            // table cell.
            Assert.Contains("<td>w" + Run + "</td>", Site.Text(site.Post("Widgets/onereport.aspx?TabControlID=" + single, new Dictionary<string, string> { ["__VIEWSTATE"] = "", ["report"] = one, ["txtheight"] = "auto", ["txtTop"] = "10" })));
        }

        [Fact]
        public void EditorRefusesSqlTheDatabaseRejectsAndKeepsTheLastGoodSql()
        {
            var site = Site.Admin();
            string name = NewReport(site, "SELECT 'good' AS W", "Kept " + Run);
            // Saving bad SQL over the existing report must show the error in the query builder's
            // status bar.
            Assert.Contains("id=\"QueryBuilder1_statbar\">The SQL has an error<", Site.Text(ReportTests.Editor(site, name, "SELECT nosuchcolumn FROM tblAssets", "Kept " + Run, "Save")));
            // The report still returns 'good', so the rejected SQL was not stored.
            Assert.Equal("good", ReportTests.Rows(site, "det=" + name).GetProperty("AddedRows")[0][0].GetString());
        }

        [Fact]
        public void ReportPageLinkOpensTheReportInTheEditor()
        {
            var site = Site.Admin();
            string name = NewReport(site, "SELECT 'opened' AS W", "Opened " + Run);
            var response = site.Get("editreport.aspx?det=" + name + "&title=Opened");
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            string page = Site.Text(response);
            Assert.Contains("id=\"reporttitle\" type=\"text\" style=\"width:315px;\" value=\"Opened " + Run + "\"", page);
            // The SQL appears in the textarea HTML-encoded, with its apostrophes written as &#39;.
            Assert.Contains("SELECT &#39;opened&#39; AS W</textarea>", page);
            // The editor links back to the report's own page by its name.
            Assert.Contains("href=\"/report.aspx?det=" + name + "\"", page);
        }
    }
}
