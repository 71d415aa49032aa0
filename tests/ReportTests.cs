/*
 * Drives the report pages: the list, running a stored report, the editor and the licence export,
 * both as HTML and through reportjson.aspx, which answers a report's Columns, AddedRows, Error and
 * Emsg as JSON. Editor posts the editor form back with the view state taken from a fresh GET, so
 * every Save, SaveAs or Execute follows a load of the same template. Reports saved with SaveAs are
 * named by the server and found again from the redirect's templateid. The last test checks that
 * agents without the report right are sent to noaccess.aspx.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text.Json;
using Xunit;

namespace Console.Tests
{
    /// <summary>Reports: the list, running one, the editor, the licence export.</summary>
    public class ReportTests
    {
        internal static JsonElement Rows(Site site, string query)
        {
            // The query is passed as written, so callers URL-encode @ as %40 themselves.
            var response = site.Get("reportjson.aspx?" + query);
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            // Fails the test on any status other than 200 before parsing, so callers get a parsed
            // root or an assertion failure.
            return JsonDocument.Parse(Site.Text(response)).RootElement;
        }

        /// <summary>Posts the editor's form of the page with the SQL and title, pressing button (Save, SaveAs, Execute).</summary>
        internal static HttpResponseMessage Editor(Site site, string templateid, string sql, string title, string button)
        {
            // The GET is needed first: the post must carry this page's __VIEWSTATE,
            // __EVENTVALIDATION and dBobjName, and Site.Field gives "" for any field the page
            // lacks.
            string page = Site.Text(site.Get("editreport.aspx?templateid=" + templateid));
            return site.Post("editreport.aspx?templateid=" + templateid, new Dictionary<string, string>
            {
                ["__VIEWSTATE"] = Site.Field(page, "__VIEWSTATE"),
                ["__EVENTVALIDATION"] = Site.Field(page, "__EVENTVALIDATION"),
                ["QueryBuilder1$dBobjName"] = Site.Field(page, "QueryBuilder1$dBobjName"),
                ["QueryBuilder1$SQLEditor1"] = sql,
                ["reporttitle"] = title,
                ["QueryBuilder1$" + button] = button
            });
        }

        [Fact]
        public void AllReportsAreListed()
        {
            var site = Site.Admin();
            var response = site.Get("report.aspx?det=all");
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            Assert.Contains("editreport.aspx\" class=\"clicklink\">", Site.Text(response));
            // Column 1 of each AddedRows row holds the report's name.
            Assert.Contains(Rows(site, "det=all").GetProperty("AddedRows").EnumerateArray(), row => row[1].GetString() == "web40repallservers");
        }

        [Fact]
        public void AReportRunsWithItsActionMenu()
        {
            var site = Site.Admin();
            var response = site.Get("report.aspx?det=web40repallservers");
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            string page = Site.Text(response);
            Assert.Contains("Server: All servers", page);
            // The action menu's CSV export link, written with &amp; as it stands in the HTML.
            Assert.Contains("export.aspx?export=csv&amp;type=2&amp;det=web40repallservers", page);
            var rows = Rows(site, "det=web40repallservers");
            Assert.False(rows.GetProperty("Error").GetBoolean());
            Assert.Contains(rows.GetProperty("Columns").EnumerateArray(), c => c.GetString() == "AssetName");
        }

        [Fact]
        public void DeploymentLogsAndDynamicGroupShowTheirLists()
        {
            var site = Site.Admin();
            Assert.Contains("@Servername=localhost\" id=\"localhostlogs\">", Site.Text(site.Get("report.aspx?det=web50deploymentLogs&title=Logs&@ServerName=localhost")));
            // The JSON form takes the report's parameter as %40Servername, the encoded @.
            Assert.Contains(Rows(site, "det=web50deploymentLogs&%40Servername=localhost").GetProperty("Columns").EnumerateArray(), c => c.GetString() == "PackageName");
            Assert.Contains("Edit Dynamic Group", Site.Text(site.Get("report.aspx?det=dynamicGroup&@assetgroupid=1&title=Servers")));
            Assert.False(Rows(site, "det=dynamicGroup&%40assetgroupid=1").GetProperty("Error").GetBoolean());
        }

        [Fact]
        public void EditorSavesAsSavesAndExecutesAReport()
        {
            var site = Site.Admin();
            string word = "w" + Guid.NewGuid().ToString("N");
            // A fresh word per run lets the saved report be told apart by its one row.
            var saved = Editor(site, "new", "SELECT '" + word + "' AS Word", "Words " + word, "SaveAs");
            Assert.Equal(HttpStatusCode.Found, saved.StatusCode);
            // SaveAs answers 302 with the new name after templateid= in Location; for
            // ...templateid=abc the split's second part is abc.
            string name = saved.Headers.Location.ToString().Split("templateid=")[1];
            Assert.Equal(word, Rows(site, "det=" + name).GetProperty("AddedRows")[0][0].GetString());
            Assert.Contains("<span id=\"QueryBuilder1_statbar\">Saved</span>", Site.Text(Editor(site, name, "SELECT 'pear' AS Word", "Pears " + word, "Save")));
            // Execute runs the editor's SQL without storing it: the page shows apple, yet the next
            // line's stored report still answers pear.
            Assert.Contains("<td>apple</td>", Site.Text(Editor(site, name, "SELECT 'apple' AS Word", "Pears " + word, "Execute")));
            Assert.Equal("pear", Rows(site, "det=" + name).GetProperty("AddedRows")[0][0].GetString());
            Assert.Contains("Pears " + word, Site.Text(site.Get("report.aspx?det=" + name)));
        }

        [Fact]
        public void LicenceExportShowsTheUnlicensedEdition()
        {
            var response = Site.Admin().Get("exportlicenses.aspx");
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            Assert.Contains("Status: NoLicense", Site.Text(response));
        }

        [Fact]
        public void UnknownReportsAndBadSqlAnswerErrors()
        {
            var site = Site.Admin();
            Assert.Equal("Report not found", Rows(site, "det=nosuchreport").GetProperty("Emsg").GetString());
            // The query decodes to det=web40repallservers(); SELECT 1, and a name with a statement
            // attached answers Error true instead of a result.
            Assert.True(Rows(site, "det=web40repallservers()%3B%20SELECT%201").GetProperty("Error").GetBoolean());
            // Column errors from Execute come back as status 200 with a message in the status bar,
            // not as an error status.
            var bad = Editor(site, "new", "SELECT nosuchcolumn FROM tblAssets", "Bad", "Execute");
            Assert.Equal(HttpStatusCode.OK, bad.StatusCode);
            Assert.Contains("id=\"QueryBuilder1_statbar\">The SQL has an error<", Site.Text(bad));
        }

        [Fact]
        public void EditorWithoutATemplateRedirects()
        {
            var response = Site.Admin().Get("editreport.aspx");
            Assert.Equal(HttpStatusCode.Found, response.StatusCode);
            Assert.EndsWith("default.aspx?view=config", response.Headers.Location.ToString());
        }

        [Theory]
        [InlineData("report.aspx?det=all")]
        [InlineData("reportjson.aspx?det=all")]
        [InlineData("editreport.aspx?templateid=new")]
        [InlineData("exportlicenses.aspx")]
        public void UsersWithoutTheRightAreRefused(string path)
        {
            var agent = new Site();
            // The helpdesk agent is signed in but lacks the report right, unlike never signed in,
            // which goes to login.
            agent.SignIn("helpdesk", "Helpdesk-1");
            var response = agent.Get(path);
            Assert.Equal(HttpStatusCode.Found, response.StatusCode);
            // StartsWith rather than Equal, so anything after the path in Location is not checked.
            Assert.StartsWith("/noaccess.aspx", response.Headers.Location.ToString());
        }

        [Fact]
        public void EditorScriptFillsInTheTitleAsSaved()
        {
            var site = Site.Admin();
            string word = "w" + Guid.NewGuid().ToString("N");
            // A title with an ampersand and double quotes, to see how it is written into the
            // page's script.
            string name = Editor(site, "new", "SELECT 1 AS One", "R&D \"" + word + "\"", "SaveAs").Headers.Location.ToString().Split("templateid=")[1];
            // For a title of R&D "w1" the page writes val("R&D \"w1\""): quotes backslash-escaped,
            // the ampersand left as it is.
            Assert.Contains("$(\"#QueryBuilder1_txtreptitle\").val(\"R&D \\\"" + word + "\\\"\");", Site.Text(site.Get("editreport.aspx?templateid=" + name)));
        }
    }
}
