/*
 * Tests deployment packages and knowledgebase categories and articles through their action
 * handlers as the admin. Json demands a 200 with no Error, and Save adds an empty view state and
 * posts name, value pairs. Package builds a two-step package that the other tests list with
 * StepNames, export as XML with Exported, edit, duplicate and import. Category and Article write
 * into the knowledgebase for the last two tests, and Run keeps each run's package names apart.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Xunit;

namespace Console.Tests
{
    /// <summary>Deployment's pages and package saves; the knowledgebase's article page and categories.</summary>
    public class PackageAndArticleTests
    {
        /// <summary>
        /// The action name and its query are appended to this path.
        /// </summary>
        private const string Actions = "deployment/DeploymentActions.aspx?action=";
        private static readonly string Run = Guid.NewGuid().ToString("N").Substring(0, 6);

        private static JsonElement Json(System.Net.Http.HttpResponseMessage response)
        {
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            JsonElement json = JsonDocument.Parse(Site.Text(response)).RootElement;
            // The server's Emsg becomes the assertion message.
            Assert.False(json.GetProperty("Error").GetBoolean(), json.GetProperty("Emsg").GetString());
            return json;
        }

        /// <summary>Posts a form (with a view state, as the popups do) and gives the first cell of the row saved.</summary>
        private static string Save(Site site, string action, params string[] fields)
        {
            var form = new Dictionary<string, string> { ["__VIEWSTATE"] = "" };
            // The empty view state goes in first, so a field named __VIEWSTATE overrides it; an
            // odd number of fields throws at the last name.
            for (int i = 0; i < fields.Length; i += 2) form[fields[i]] = fields[i + 1];
            // The first cell of the saved row, such as a new package's or step's id.
            return Json(site.Post(Actions + action, form)).GetProperty("AddedRows")[0][0].GetString();
        }

        /// <summary>A package with two steps: Install, then Kill.</summary>
        private static string Package(Site site, string name)
        {
            string id = Save(site, "addPackage", "PackageName", name, "Description", "Suite");
            // The first step posts an empty packageID; the package is named by the id in the
            // query.
            Save(site, "addStep&id=" + id, "packageID", "", "stepName", "Install", "StepType", "1", "Path", "{PackageShare}\\setup.exe", "Exitcodes", "0,3010", "OnSuccess", "-1", "OnFailure", "-3");
            // Install is added before Kill, which is the order StepNames then expects.
            Save(site, "addStep&id=" + id, "packageID", id, "stepName", "Kill", "StepType", "3", "Commandline", "taskkill", "OnSuccess", "-2", "OnFailure", "-3");
            return id;
        }

        private static string[] StepNames(Site site, string id)
        {
            // Step names in page order, e.g. ["Install", "Kill"].
            return Regex.Matches(Site.Text(site.Get(Actions + "getSteps&id=" + id)), "<td axis=\"name\">([^<]*)</td>").Select(m => m.Groups[1].Value).ToArray();
        }

        private static XElement Exported(Site site, string id)
        {
            var response = site.Get(Actions + "ExportPackage&PackageID=" + id);
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            // The export parsed as XML; tests read its tsysPackages and tsysPackageSteps children.
            return XElement.Parse(Site.Text(response));
        }

        [Fact]
        public void DeploymentPagesWriteWhatTheirCodeBehindsPrepare()
        {
            var site = Site.Admin();
            Package(site, "Pages " + Run);
            // Takes the name and id of the first package row, e.g. "Pages ab12cd" and 31.
            Match first = Regex.Match(Site.Text(site.Get(Actions + "loadPackages")), "axis=\"packageName\"[^>]*>([^<]*)</td>\\s*<td class=\"dummy\" axis=\"packageID\">(\\d+)");
            // The deployment start page must link that first package's steps, with "&" written as
            // "&amp;".
            Assert.Contains("getSteps&amp;id=" + first.Groups[2].Value + "\">" + first.Groups[1].Value + "</a>", Site.Text(site.Get("deployment/Default.aspx")));
            Assert.Contains("<h1>Deployment schedules</h1>", Site.Text(site.Get("deployment/DeploymentSchedules.aspx")));
            // A UNC path \\server<Run>\packages; each backslash is doubled in the C# literal.
            string path = "\\\\server" + Run + "\\packages";
            Json(site.Post("deployment/PackageShareActions.aspx", new Dictionary<string, string> { ["__VIEWSTATE"] = "", ["path"] = path, ["username"] = "deploy", ["password"] = "" }));
            // The share list shows the path, and the share form comes back prefilled with it.
            Assert.Contains("<td>" + path + "</td>", Site.Text(site.Get("deployment/PackageShares.aspx")));
            Assert.Contains("name=\"path\" value=\"" + path + "\"", Site.Text(site.Get("deployment/PackageShareActions.aspx")));
        }

        [Fact]
        public void PackageAndStepFormsAreSaved()
        {
            var site = Site.Admin();
            string id = Package(site, "Office " + Run);
            Assert.Equal(new[] { "Install", "Kill" }, StepNames(site, id));
            // The id from the row whose name cell reads Kill.
            string kill = Regex.Match(Site.Text(site.Get(Actions + "getSteps&id=" + id)), "<td axis=\"stepID\" class=\"dummy\">(\\d+)</td><td axis=\"name\">Kill").Groups[1].Value;
            Save(site, "editStep&id=" + id + "&stepId=" + kill, "packageID", id, "stepId", kill, "stepName", "Kill office", "StepType", "3", "Commandline", "taskkill /f", "OnSuccess", "-1", "OnFailure", "-3");
            string install = Regex.Match(Site.Text(site.Get(Actions + "getSteps&id=" + id)), "<td axis=\"stepID\" class=\"dummy\">(\\d+)</td><td axis=\"name\">Install").Groups[1].Value;
            // After the swap of Kill (number 2) and Install (number 1), Kill office comes first.
            Save(site, "changeStepNr", "packageID", id, "stepID", kill, "stepNr", "2", "swapID", install, "swapNr", "1");
            Assert.Equal(new[] { "Kill office", "Install" }, StepNames(site, id));

            Save(site, "editPackageName&PackageID=" + id, "value", "Office suite " + Run);
            Save(site, "editPackageDescription&id=" + id, "value", "All of it");
            Save(site, "editEnabled&packageID=" + id, "enabled", "false");
            Save(site, "editRescan&id=" + id, "value", "true");
            Save(site, "editRunMode&id=" + id, "value", "2");
            Save(site, "editShutdownOption&id=" + id, "value", "1");
            // One hour, two minutes and five seconds is stored as 3600 + 120 + 5 = 3725 seconds.
            Save(site, "editShutdownTime&id=" + id, "hours", "1", "mins", "2", "secs", "5");
            // Thirty minutes and one hour is stored as 5400 seconds.
            Save(site, "editTimeout&id=" + id, "mins", "30", "hours", "1");
            XElement package = Exported(site, id).Element("tsysPackages");
            // Each export column is compared in the order of the names below.
            Assert.Equal(new[] { "Office suite " + Run, "All of it", "false", "true", "2", "1", "3725", "5400" },
                new[] { "PackageName", "Description", "Enabled", "Rescan", "RunMode", "ShutdownOption", "ShutdownTime", "Timeout" }.Select(c => (string)package.Element(c)));
        }

        [Fact]
        public void APackageIsDuplicatedExportedAndImported()
        {
            var site = Site.Admin();
            string id = Package(site, "Reader " + Run);
            // The duplicate's row holds the new id, then the new name.
            var copy = Json(site.Post(Actions + "duplicatePackage&packageid=" + id, new Dictionary<string, string>())).GetProperty("AddedRows")[0];
            Assert.Equal("Copy of Reader " + Run, copy[1].GetString());
            Assert.Equal(new[] { "Install", "Kill" }, StepNames(site, copy[0].GetString()));

            var file = site.Get(Actions + "ExportPackage&PackageID=" + id);
            // The raw header gives the file name, which is the package's name plus .xml.
            Assert.Equal("attachment; filename=\"Reader " + Run + ".xml\"", file.Content.Headers.GetValues("Content-Disposition").Single());
            // The exported text is uploaded back as package.xml.
            var imported = Json(site.Upload(Actions + "LoadImportPackage", new Dictionary<string, string> { ["__VIEWSTATE"] = "" }, "file", "package.xml", Encoding.UTF8.GetBytes(Site.Text(file)))).GetProperty("AddedRows")[0];
            // The import must make a new package, not reuse the exported one.
            Assert.NotEqual(id, imported[0].GetString());
            Assert.Equal(new[] { "Install", "Kill" }, StepNames(site, imported[0].GetString()));
            // The {PackageShare} placeholder and its backslash must survive the export and import.
            Assert.Equal("{PackageShare}\\setup.exe", (string)Exported(site, imported[0].GetString()).Element("tsysPackageSteps").Element("Path"));
        }

        [Fact]
        public void AFileThatIsNoPackageIsRefused()
        {
            var answer = Site.Admin().Upload(Actions + "LoadImportPackage", new Dictionary<string, string> { ["__VIEWSTATE"] = "" }, "file", "package.xml", Encoding.UTF8.GetBytes("<Package />"));
            // The Json helper is not used here, since it demands no error and this reply must have
            // Error set.
            Assert.True(JsonDocument.Parse(Site.Text(answer)).RootElement.GetProperty("Error").GetBoolean());
        }

        [Fact]
        public void IsShutDownPackageAnswersTrueOrFalse()
        {
            var site = Site.Admin();
            string id = Package(site, "Shutdown " + Run);
            // A new package answers the plain text "False"; after ShutdownOption 2 it answers
            // "True".
            Assert.Equal("False", Site.Text(site.Get(Actions + "IsShutDownPackage&packageID=" + id)));
            Save(site, "editShutdownOption&id=" + id, "value", "2");
            Assert.Equal("True", Site.Text(site.Get(Actions + "IsShutDownPackage&packageID=" + id)));
        }

        [Fact]
        public void UsersWithoutDeploymentRightsSaveNothing()
        {
            var agent = new Site();
            agent.SignIn("helpdesk", "Helpdesk-1");
            var refused = agent.Post(Actions + "addPackage", new Dictionary<string, string> { ["__VIEWSTATE"] = "", ["PackageName"] = "Refused " + Run });
            // The helpdesk account is redirected, and the admin's list then proves that nothing
            // was saved.
            Assert.Equal(HttpStatusCode.Found, refused.StatusCode);
            Assert.DoesNotContain("Refused " + Run, Site.Text(Site.Admin().Get(Actions + "loadPackages")));
        }

        /// <summary>Adds a category through its popup; its id.</summary>
        /// <summary>Adds a category through the popup of the page (its form, then posted back); its id.</summary>
        private static string Category(Site site, string page, string name)
        {
            string popup = "Knowledgebase/" + page + "?action=addkbcategory";
            // The popup's form must offer the name field before it is posted.
            Assert.Contains("name=\"name\"", Site.Text(site.Get(popup)));
            var added = Json(site.Post(popup, new Dictionary<string, string> { ["__VIEWSTATE"] = "", ["name"] = name })).GetProperty("AddedRows")[0];
            // The reply row holds the category's name, then its id.
            Assert.Equal(name, added[0].GetString());
            return added[1].GetString();
        }

        private static string Article(Site site, string category, string title, string text)
        {
            // Visits the knowledgebase first, as KnowledgebaseTests.Agent does, before posting the
            // article.
            site.Get("Knowledgebase/Default.aspx");
            var form = new Dictionary<string, string> { ["__VIEWSTATE"] = "", ["title"] = title, ["text"] = text, ["category"] = category, ["inlineattachments"] = "0" };
            // The article id is the second cell of the added row.
            return Json(site.Post("Knowledgebase/KnowledgebasePageActions.aspx?action=addknowledge", form)).GetProperty("AddedRows")[0][1].GetString();
        }

        [Fact]
        public void AddedCategoriesHoldArticles()
        {
            var site = Site.Admin();
            // the configuration's popup, and the knowledgebase page's own "Add category" dialog
            foreach (string page in new[] { "KnowledgebaseOptions/KnowledgebaseActions.aspx", "KnowledgebasePageActions.aspx" })
            {
                // The page name goes into the category name, so each pass makes a distinct
                // category.
                string category = Category(site, page, "Printers " + page + Run);
                string kbid = Article(site, category, "Toner " + Run, "<p>Replace it.</p>");
                // The category page must link the article added to it.
                Assert.Contains("kbid=" + kbid + "\"", Site.Text(site.Get("Knowledgebase/Default.aspx?catid=" + category)));
            }
        }

        [Fact]
        public void TheArticlePageWritesTheTextWithItsImages()
        {
            var site = Site.Admin();
            // A 1x1 PNG, put in the text as the editor does; the knowledgebase stores it as the article's file tray.png.
            string png = "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4z8AAAAMBAQDJ/pLvAAAAAElFTkSuQmCC";
            // Category 1 is used directly; the image is embedded as a data URI in the text.
            string kbid = Article(site, "1", "Paper jam " + Run, "<p>Open tray 2.</p><img alt=\"tray.png\" src=\"data:image/png;base64," + png + "\">");
            string text = Site.Text(site.Get("Knowledgebase/KBArticle.aspx?kbid=" + kbid));
            // The data URI is replaced by a getkbfile link to the article id plus "_tray.png",
            // with "&" written as "&amp;".
            Assert.Contains("<p>Open tray 2.</p><img alt=\"tray.png\" src=\"/Knowledgebase/KnowledgebasePageActions.aspx?action=getkbfile&amp;file=" + kbid + "_tray.png\">", text);
            // A PNG file starts with a signature whose bytes 1 to 3 read "PNG", so this checks
            // that the served file is the stored picture.
            Assert.Equal("PNG", Site.Text(site.Get("Knowledgebase/KnowledgebasePageActions.aspx?action=getkbfile&file=" + kbid + "_tray.png")).Substring(1, 3));
        }
    }
}
