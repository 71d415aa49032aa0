/*
 * Exercises the dashboard through WidgetHandler.ashx, where the MethodName query picks the
 * operation, and also the widget pages and the dashboard and widget configuration pages. Json is
 * the shared helper: it GETs when no form is given, POSTs otherwise, requires a 200 and returns
 * the parsed root. NewTab and AddWidget build the fixtures most tests start from, and they are
 * internal so other test classes can use them. Changes are confirmed by reloading Default.aspx or
 * a configuration page and matching its markup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.Json;
using System.Text.RegularExpressions;
using Xunit;

namespace Console.Tests
{
    /// <summary>The dashboard: tabs and widgets through WidgetHandler.ashx, widget pages, their configuration.</summary>
    public class DashboardTests
    {
        /// <summary>
        /// Each handler call appends the method name and any further query pairs joined with &amp;.
        /// </summary>
        private const string Handler = "WidgetHandler.ashx?MethodName=";

        internal static JsonElement Json(Site site, string path, Dictionary<string, string> form = null)
        {
            // A null form means GET; any dictionary, even an empty one, means POST.
            var response = form == null ? site.Get(path) : site.Post(path, form);
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            return JsonDocument.Parse(Site.Text(response)).RootElement;
        }

        internal static string NewTab(Site site, string name)
        {
            // On success the handler returns the new tab's id in Emsg, not an error text.
            return Json(site, Handler + "AddTabs", new Dictionary<string, string> { ["name"] = name }).GetProperty("Emsg").GetString();
        }

        /// <summary>Adds the widget (a tsysWebControls ControlID) to column 1 of the tab; its TabControlID.</summary>
        internal static string AddWidget(Site site, string tab, int control)
        {
            // column=1 and the tab id fix where the widget goes; the first AddedRows cell is its
            // new id.
            return Json(site, Handler + "GetWidgets&column=1&tabID=" + tab + "&ID=" + control).GetProperty("AddedRows")[0][0].GetString();
        }

        [Fact]
        public void TabsAreAddedLaidOutOrderedAndDeleted()
        {
            var site = Site.Admin();
            string name = "Tab " + Guid.NewGuid().ToString("N");
            string tab = NewTab(site, name);
            // The tab appears on the dashboard as a link whose text is its name.
            Assert.Contains("tabID=" + tab + "\">" + name + "<", Site.Text(site.Get("Default.aspx")));
            // Layout template 2 is saved for the tab; it is later read back from the page script
            // as templateID = 2.
            Json(site, Handler + "SaveTemplate&template=2&tabID=" + tab);
            // Collects the ids of every other tab from its links, minus the new one. Distinct is
            // needed because a tab id can appear in more than one link.
            var others = Regex.Matches(Site.Text(site.Get("Default.aspx")), "tabID=(\\d+)\"").Select(m => m.Groups[1].Value).Where(id => id != tab).Distinct();
            // The new tab is listed first, then all the others; the next page load expects it to
            // be the selected tab.
            Json(site, Handler + "ChangeTabOrder&order=" + tab + "," + string.Join(",", others));
            string page = Site.Text(site.Get("Default.aspx"));
            Assert.Contains("<li class=\"selected\"><a href=\"/Default.aspx?tabID=" + tab + "\"", page);
            Assert.Contains("var tabID = " + tab + ", templateID = 2,", page);
            Json(site, Handler + "DeleteTabs&tabID=" + tab);
            Assert.DoesNotContain("tabID=" + tab + "\"", Site.Text(site.Get("Default.aspx")));
        }

        [Fact]
        public void WidgetsAreAddedSortedAndRemoved()
        {
            var site = Site.Admin();
            string tab = NewTab(site, "Widgets " + Guid.NewGuid().ToString("N"));
            // Control 14 is the note widget and 22 the bookmarks widget, as the later assertions
            // on note and bookmarks pages show.
            string note = AddWidget(site, tab, 14), bookmarks = AddWidget(site, tab, 22);
            // Both widgets move to column 2, with bookmarks first, so the note lands in row 2.
            Json(site, Handler + "Sort&column=2&tabID=" + tab + "&order=" + bookmarks + "," + note);
            string page = Site.Text(site.Get("Default.aspx?tabID=" + tab));
            Assert.Contains("drbox" + note + "\" data-column=\"2\" data-row=\"2\"", page);
            Assert.Contains("<iframe src=\"/Widgets/bookmarks.aspx?TabControlID=" + bookmarks + "\"", page);
            Json(site, Handler + "DeleteWidgets&ID=" + note);
            // Without a column or ID, GetWidgets lists the tab's widgets; after the deletion only
            // bookmarks remains.
            var rows = Json(site, Handler + "GetWidgets&tabID=" + tab).GetProperty("AddedRows");
            Assert.Equal(1, rows.GetArrayLength());
            Assert.Equal(bookmarks, rows[0][0].GetString());
        }

        [Fact]
        public void NoteWidgetShowsTheTextItSaved()
        {
            var site = Site.Admin();
            string widget = AddWidget(site, NewTab(site, "Note " + Guid.NewGuid().ToString("N")), 14);
            string path = "Widgets/note.aspx?TabControlID=" + widget;
            string text = "Call the printer man " + Guid.NewGuid().ToString("N");
            // An empty __VIEWSTATE is enough for the page to accept the post.
            Assert.Equal(HttpStatusCode.OK, site.Post(path, new Dictionary<string, string> { ["__VIEWSTATE"] = "", ["txtnote"] = text }).StatusCode);
            var response = site.Get(path);
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            // The text directly before </textarea> shows the saved note is the textarea's content.
            Assert.Contains(text + "</textarea>", Site.Text(response));
        }

        [Fact]
        public void DashboardConfigurationAddsAPageWithAReport()
        {
            var site = Site.Admin();
            const string actions = "configuration/Dashboard/Dashboardactions.aspx?action=";
            // addpage returns the new page's id in Emsg.
            string page = Json(site, actions + "addpage", new Dictionary<string, string> { ["pagename"] = "Page " + Guid.NewGuid().ToString("N"), ["pageimage"] = "network.png" }).GetProperty("Emsg").GetString();
            // The page's edit view must offer web40repallservers, the report added next.
            Assert.Contains("value=\"web40repallservers\"", Site.Text(site.Get("configuration/Dashboard/Dashboardactions.aspx?page=" + page)));
            string report = Json(site, actions + "addreport&priority=1&page=" + page, new Dictionary<string, string> { ["report"] = "web40repallservers" }).GetProperty("Emsg").GetString();
            var response = site.Get("configuration/Dashboard/Default.aspx");
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            // The report's list item id is its id repeated around an underscore.
            Assert.Contains("<li id=\"" + report + "_" + report + "\"", Site.Text(response));
            // Deleting the page also removes its report from the configuration list.
            Json(site, actions + "deletepage&id=" + page);
            Assert.DoesNotContain("<li id=\"" + report + "_", Site.Text(site.Get("configuration/Dashboard/Default.aspx")));
        }

        [Fact]
        public void WidgetConfigurationAddsAndDeletesACustomWidget()
        {
            var site = Site.Admin();
            const string actions = "configuration/Widgets/WidgetActions.aspx?action=";
            // The new custom widget's id comes back in Emsg.
            string widget = Json(site, actions + "addwidget", new Dictionary<string, string> { ["name"] = "Intranet", ["url"] = "http://127.0.0.1/", ["icon"] = "images/widgets/news.png" }).GetProperty("Emsg").GetString();
            var response = site.Get("configuration/Widgets/Default.aspx");
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            Assert.Contains("widget" + widget + "\"", Site.Text(response));
            Json(site, actions + "deletewidget&id=" + widget);
            Assert.DoesNotContain("widget" + widget + "\"", Site.Text(site.Get("configuration/Widgets/Default.aspx")));
        }

        [Fact]
        public void WidgetHandlerRefusesWhatTheRulesForbid()
        {
            var site = Site.Admin();
            // A name that is only whitespace is refused.
            Assert.Equal("Please fill in a tab name", Json(site, Handler + "AddTabs", new Dictionary<string, string> { ["name"] = " " }).GetProperty("Emsg").GetString());
            string tab = NewTab(site, "Mine " + Guid.NewGuid().ToString("N"));
            // 99999 is a control id that does not exist.
            Assert.Equal("Widget not found", Json(site, Handler + "GetWidgets&column=1&ID=99999&tabID=" + tab).GetProperty("Emsg").GetString());
            var agent = new Site();
            agent.SignIn("helpdesk", "Helpdesk-1");
            // The helpdesk user can neither delete nor list the admin's tab; the admin's dashboard
            // must still show it afterwards.
            Assert.Equal("You cannot change this tab", Json(agent, Handler + "DeleteTabs&tabID=" + tab).GetProperty("Emsg").GetString());
            Assert.Equal("Tab not found", Json(agent, Handler + "GetWidgets&tabID=" + tab).GetProperty("Emsg").GetString());
            Assert.Contains("tabID=" + tab + "\"", Site.Text(site.Get("Default.aspx")));
        }

        [Fact]
        public void DashboardConfigurationIsForAdministratorsOnly()
        {
            var agent = new Site();
            agent.SignIn("helpdesk", "Helpdesk-1");
            // The request is a redirect, so the deletion is never reached.
            var response = agent.Get("configuration/Dashboard/Dashboardactions.aspx?action=deletepage&id=8");
            Assert.Equal(HttpStatusCode.Found, response.StatusCode);
            Assert.StartsWith("/noaccess.aspx", response.Headers.Location.ToString());
        }

        [Fact]
        public void AUserWhoDeletedAllTabsStillGetsThePages()
        {
            var user = new Site();
            user.SignIn("workshop", "Workshop-1");
            // Deletes every tab the workshop user has, then checks that another page still opens
            // with no tabs left.
            foreach (string tab in Regex.Matches(Site.Text(user.Get("Default.aspx")), "tabID=(\\d+)\"").Select(m => m.Groups[1].Value).Distinct())
                Json(user, Handler + "DeleteTabs&tabID=" + tab);
            Assert.Equal(HttpStatusCode.OK, user.Get("history.aspx").StatusCode);
        }

        [Fact]
        public void WindowsVersionsWidgetCountsComputersOfAnUnlistedSystem()
        {
            var site = Site.Admin();
            // Creates a computer with a unique name through AssetForm before the widget is read.
            AssetForm.Create(site, AssetForm.Unique("PC"));
            string page = Site.Text(site.Get("Widgets/WindowsOS.aspx"));
            Assert.Contains("/images/seven10.png\"", page);
            // Query separators in the link are HTML-encoded as &amp; in the markup.
            Assert.Contains("href=\"/report.aspx?det=Web50GetOSSP&amp;title=Computers with operating system Win+0&amp;@OS=Win+0", page);
        }
    }
}
