/*
 * Exercises the knowledgebase over HTTP as the admin: adding an article with an uploaded file,
 * finding it by search, showing, editing and deleting it, importing articles from CSV, showing the
 * popup forms, and refusing bad imports and users without edit rights. Agent opens the
 * knowledgebase and picks the first category before any write, Json demands a 200 and parses the
 * body, and Preview turns a search preview into the list of matching article ids. Search words
 * built from a fresh GUID keep each search to this test's articles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using Xunit;

namespace Console.Tests
{
    /// <summary>The knowledgebase: browsing, searching and showing articles, their popups and actions.</summary>
    public class KnowledgebaseTests
    {
        private const string Actions = "Knowledgebase/KnowledgebasePageActions.aspx?action=";
        private const string Popups = "Knowledgebase/KnowledgebaseOptions/KnowledgebaseActions.aspx?action=";

        /// <summary>
        /// Only the status is checked here; callers read the error flag themselves, since import
        /// answers name it "error" and "message" while other actions use "Error" and "Emsg".
        /// </summary>
        private static JsonElement Json(System.Net.Http.HttpResponseMessage response)
        {
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            return JsonDocument.Parse(Site.Text(response)).RootElement;
        }

        /// <summary>An agent's site that has opened the knowledgebase (which gives the session its categories), and the first category.</summary>
        private static Site Agent(out string category)
        {
            var site = Site.Admin();
            Assert.Equal(HttpStatusCode.OK, site.Get("Knowledgebase/Default.aspx").StatusCode);
            // Each row starts with the category id; the import test reads the second cell as the
            // category's name.
            var categories = Json(site.Get(Actions + "getkbcatamounts")).GetProperty("AddedRows");
            // Without a category the test fails here with a readable message instead of at the [0]
            // index.
            Assert.True(categories.GetArrayLength() > 0, "The knowledgebase has no category to write in.");
            category = categories[0][0].GetString();
            return site;
        }

        private static string[] Preview(Site site, string search)
        {
            // Each preview row's first cell is an article id; an empty AddedRows gives an empty
            // array.
            return Json(site.Get(Actions + "kbsearchpreview&search=" + search)).GetProperty("AddedRows").EnumerateArray().Select(r => r[0].GetString()).ToArray();
        }

        [Fact]
        public void AnArticleIsAddedFoundShownEditedAndDeleted()
        {
            var site = Agent(out string category);
            // "w" plus 32 hex digits gives a search word that no other article's title holds.
            string word = "w" + Guid.NewGuid().ToString("N");
            string other = Json(site.Post(Actions + "addknowledge", new Dictionary<string, string> { ["__VIEWSTATE"] = "", ["title"] = "Other", ["text"] = "<p>Other</p>", ["category"] = category, ["inlineattachments"] = "0" })).GetProperty("AddedRows")[0][1].GetString();
            string file = "howto" + other + ".txt"; // its name holds the other article's id, whose page lists only its own files
            // Posts the form with a file under the field file1 whose bytes are the text "step
            // one".
            var added = Json(site.Upload(Actions + "addknowledge", new Dictionary<string, string> { ["__VIEWSTATE"] = "", ["title"] = "Paper jam " + word, ["text"] = "<p>Open tray 2.</p>", ["category"] = category, ["inlineattachments"] = "0" }, "file1", file, Encoding.UTF8.GetBytes("step one")));
            string kbid = added.GetProperty("AddedRows")[0][1].GetString();
            // The preview must find exactly the new article and nothing else.
            Assert.Equal(new[] { kbid }, Preview(site, word));
            Assert.Contains("kbid=" + kbid + "\" class=\"kblink\">Paper jam " + word + "</a>", Site.Text(site.Get("Knowledgebase/Default.aspx?srch=" + word)));
            var shown = site.Get("Knowledgebase/Default.aspx?kbid=" + kbid);
            Assert.Equal(HttpStatusCode.OK, shown.StatusCode);
            // The stored file is named by article id, underscore and the uploaded name; for
            // article 57 and other article 56 that is 57_howto56.txt.
            Assert.Contains("action=getkbfile&file=" + kbid + "_" + file, Site.Text(shown));
            // The other article's page must list no file, even though the file's name holds that
            // article's id.
            Assert.DoesNotContain("action=getkbfile", Site.Text(site.Get("Knowledgebase/Default.aspx?kbid=" + other)));
            Assert.Equal("step one", Site.Text(site.Get(Actions + "getkbfile&file=" + kbid + "_" + file)));
            Json(site.Post(Actions + "editkbarticle", new Dictionary<string, string> { ["__VIEWSTATE"] = "", ["kbid"] = kbid, ["name"] = "Toner " + word, ["text"] = "<p>Replace it.</p>", ["category"] = category, ["inlineattachments"] = "0", ["filestodelete"] = "" }));
            // After the edit, the new title appears in the category popup.
            Assert.Contains("Toner " + word, Site.Text(site.Get(Popups + "getkbcategory&id=" + category)));
            Assert.Equal("ok", Json(site.Post(Actions + "delkbarticle", new Dictionary<string, string> { ["kbid"] = kbid })).GetProperty("AddedRows")[0][0].GetString());
            // After the delete, the search word finds nothing.
            Assert.Empty(Preview(site, word));
        }

        [Fact]
        public void ArticlesAreImportedFromCsv()
        {
            var site = Agent(out string category);
            // The CSV's category column takes the category's name, the second cell, not its id.
            string name = Json(site.Get(Actions + "getkbcatamounts")).GetProperty("AddedRows")[0][1].GetString();
            string word = "w" + Guid.NewGuid().ToString("N");
            // A thousand articles at once: the index's term dictionary must still find each of them.
            string csv = "category,title,text,attachments\r\n" + string.Concat(Enumerable.Range(1, 1000).Select(i => name + ",Fuser " + word + "n" + i + ",Replace the fuser,\r\n"));
            var answer = Json(site.Upload(Actions + "importarticles", new Dictionary<string, string>(), "file", "kb.csv", Encoding.UTF8.GetBytes(csv)));
            Assert.False(answer.GetProperty("error").GetBoolean());
            // Among n1 to n1000, both n1000 and n555 are prefixes of no other title, so a single
            // hit is expected even if the search matches by prefix.
            Assert.Single(Preview(site, word + "n1000"));
            Assert.Single(Preview(site, word + "n555"));
        }

        [Fact]
        public void PopupsShowTheCategoryAndArticleForms()
        {
            var site = Site.Admin();
            var category = site.Get(Popups + "addkbcategory");
            Assert.Equal(HttpStatusCode.OK, category.StatusCode);
            Assert.Contains("Name:", Site.Text(category));
            // The article popup for category id 1 must hold the kbtext editor textarea.
            Assert.Contains("<textarea id=\"kbtext\" name=\"kbtext\"", Site.Text(site.Get(Popups + "addkbarticle&id=1")));
        }

        /// <summary>
        /// Three refusals: a file not ending in .csv, a header whose first column is "name" instead
        /// of "category", and a right header with a category that does not exist.
        /// </summary>
        [Theory]
        [InlineData("kb.txt", "category,title,text,attachments\r\n", "Only file extension .csv allowed.")]
        [InlineData("kb.csv", "name,title,text,attachments\r\n", "The CSV-file has a wrong format.")]
        [InlineData("kb.csv", "category,title,text,attachments\r\nNo such category,Title,Text,\r\n", "Category 'No such category' does not exist.")]
        public void ImportRefusesBadFiles(string file, string csv, string message)
        {
            var answer = Json(Site.Admin().Upload(Actions + "importarticles", new Dictionary<string, string>(), "file", file, Encoding.UTF8.GetBytes(csv)));
            Assert.True(answer.GetProperty("error").GetBoolean());
            // The exact message the import answers for each bad file.
            Assert.Equal(message, answer.GetProperty("message").GetString());
        }

        [Fact]
        public void ArticlesGoOnlyIntoCategoriesTheAgentMayEdit()
        {
            var site = Site.Admin();
            site.Get("Knowledgebase/Default.aspx");
            // Category 99999 is taken as one the admin may not edit; this refusal comes back as
            // JSON with Emsg, not as a redirect.
            var answer = Json(site.Post(Actions + "addknowledge", new Dictionary<string, string> { ["__VIEWSTATE"] = "", ["title"] = "Nowhere", ["text"] = "x", ["category"] = "99999", ["inlineattachments"] = "0" }));
            Assert.Equal("You do not have edit rights for this knowledgebase category.", answer.GetProperty("Emsg").GetString());
            var user = new Site();
            user.SignIn("enduser", "Enduser-1");
            var refused = user.Post(Actions + "addknowledge", new Dictionary<string, string> { ["__VIEWSTATE"] = "", ["title"] = "Mine", ["category"] = "1" });
            // The end user never reaches the handler: the answer is a 302 to noaccess.aspx.
            Assert.Equal(HttpStatusCode.Found, refused.StatusCode);
            Assert.StartsWith("/noaccess.aspx", refused.Headers.Location.ToString());
        }

        [Fact]
        public void ImportIsRefusedToUsersWhoMayNotEditArticles()
        {
            var user = new Site();
            user.SignIn("enduser", "Enduser-1");
            // Even a file holding only a valid header redirects the end user.
            var refused = user.Upload(Actions + "importarticles", new Dictionary<string, string>(), "file", "kb.csv", Encoding.UTF8.GetBytes("category,title,text,attachments\r\n"));
            Assert.Equal(HttpStatusCode.Found, refused.StatusCode);
            Assert.StartsWith("/noaccess.aspx", refused.Headers.Location.ToString());
        }
    }
}
