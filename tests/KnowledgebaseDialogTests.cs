/*
 * Exercises the knowledgebase page's dialogs as the admin. Each test fetches a dialog's HTML to
 * check that its fields come filled in, posts the form back, and then checks the JSON answer and
 * the rendered page. Post turns alternating name and value arguments into a form and fails on any
 * Error, showing Emsg. Dialog fetches a dialog's HTML, and TextArea reads a textarea's decoded
 * text. CategoryWithArticle chains the add category and add article dialogs. A six-character Run
 * suffix keeps names from different runs apart, since assertions search the page by name.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text.Json;
using System.Text.RegularExpressions;
using Xunit;

namespace Console.Tests
{
    /// <summary>The knowledgebase page's dialogs, deletes and category permissions (Knowledgebase/Default.aspx's buttons).</summary>
    public class KnowledgebaseDialogTests
    {
        /// <summary>
        /// Page actions take their action either in the query string or as a posted "action" field.
        /// </summary>
        private const string Actions = "Knowledgebase/KnowledgebasePageActions.aspx";
        /// <summary>
        /// Endpoint for the category permissions popup and its save.
        /// </summary>
        private const string Popups = "Knowledgebase/KnowledgebaseOptions/KnowledgebaseActions.aspx?action=";
        /// <summary>
        /// One suffix shared by every test in a run.
        /// </summary>
        private static readonly string Run = Guid.NewGuid().ToString("N").Substring(0, 6);

        /// <summary>Posts (a dialog's form, as its fields are named) and gives the answer, which must be no error.</summary>
        private static JsonElement Post(Site site, string url, params string[] fields)
        {
            var form = new Dictionary<string, string>();
            // Fields are read in name and value pairs, so an odd count makes fields[i + 1] run
            // past the end.
            for (int i = 0; i < fields.Length; i += 2) form[fields[i]] = fields[i + 1];
            var response = site.Post(url, form);
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            JsonElement json = JsonDocument.Parse(Site.Text(response)).RootElement;
            // Emsg is passed as the failure message, so a refused save shows the server's reason.
            Assert.False(json.GetProperty("Error").GetBoolean(), json.GetProperty("Emsg").GetString());
            return json;
        }

        private static string Dialog(Site site, string query)
        {
            return Site.Text(site.Get(Actions + "?action=" + query));
        }

        internal static string TextArea(string html, string name)
        {
            // The text is captured up to the first "<", which works because the server encodes the
            // content. The decode then restores markup, turning "&lt;p&gt;" into "<p>". If nothing
            // matches, the result is an empty string.
            return WebUtility.HtmlDecode(Regex.Match(html, "<textarea[^>]*name=\"" + name + "\"[^>]*>([^<]*)</textarea>").Groups[1].Value);
        }

        /// <summary>A category through the Add category dialog, and an article in it through the Add article dialog's form: their ids.</summary>
        private static string[] CategoryWithArticle(Site site, string name, string title)
        {
            // The new category's id is the second cell of the first added row.
            string category = Post(site, Actions + "?action=addkbcategory", "__VIEWSTATE", "", "name", name).GetProperty("AddedRows")[0][1].GetString();
            site.Get("Knowledgebase/Default.aspx");
            string form = Dialog(site, "addknowledge&catid=" + category);
            // The article dialog must carry the requested category in its catid field, and that
            // value is then posted back.
            Assert.Equal(category, Site.Field(form, "catid"));
            var added = Post(site, Actions + "?action=addknowledge&catid=" + category, "__VIEWSTATE", "", "name", title, "kbtext", "<p>" + title + "</p>", "catid", Site.Field(form, "catid"), "inlineattachments", "0");
            // ArticleID comes back as a number and is turned into a string so that it matches the
            // category id's form.
            return new[] { category, added.GetProperty("ArticleID").GetInt32().ToString() };
        }

        [Fact]
        public void DialogsShowTheirFormsFilledAndSaveThem()
        {
            var site = Site.Admin();
            string[] printers = CategoryWithArticle(site, "Printers " + Run, "Toner " + Run);
            string[] phones = CategoryWithArticle(site, "Phones " + Run, "Battery " + Run);

            Assert.Equal("Phones " + Run, Site.Field(Dialog(site, "editkbcategory&id=" + phones[0]), "name"));
            Post(site, Actions + "?action=editkbcategory&id=" + phones[0], "__VIEWSTATE", "", "name", "Mobiles " + Run);
            // Reopening the dialog shows that the rename was stored.
            Assert.Equal("Mobiles " + Run, Site.Field(Dialog(site, "editkbcategory&id=" + phones[0]), "name"));

            string edit = Dialog(site, "editkb&id=" + printers[1]);
            Assert.Equal("Toner " + Run, Site.Field(edit, "name"));
            Assert.Equal("<p>Toner " + Run + "</p>", TextArea(edit, "kbtext"));
            var edited = Post(site, Actions + "?action=editkb&id=" + printers[1], "__VIEWSTATE", "", "name", "Toner cartridge " + Run, "kbtext", "<p>Replace it.</p>", "category", printers[0], "filestodelete", "", "inlineattachments", "0");
            // Editing keeps the article's id.
            Assert.Equal(printers[1], edited.GetProperty("ArticleID").GetInt32().ToString());

            string languages = Dialog(site, "editkblang&id=" + phones[1]);
            // The language dialog's lang1 field starts with the article title, and lang1x holds
            // the text.
            Assert.Equal("Battery " + Run, Site.Field(languages, "lang1"));
            Post(site, Actions + "?action=editkblang&id=" + phones[1], "__EVENTTARGET", "", "type", "kb", "id", phones[1], "lang1", "Battery swap " + Run, "lang1x", "<p>Swap it.</p>");
            Assert.Equal("<p>Swap it.</p>", TextArea(Dialog(site, "editkblang&id=" + phones[1]), "lang1x"));

            string page = Site.Text(site.Get("Knowledgebase/Default.aspx"));
            Assert.Contains("Mobiles " + Run, page);
            Assert.Contains(">Toner cartridge " + Run + "</a>", page);
            Assert.Contains(">Battery swap " + Run + "</a>", page);
        }

        [Fact]
        public void DeletesRemoveTheArticleAndTheCategory()
        {
            var site = Site.Admin();
            string[] printers = CategoryWithArticle(site, "Scanners " + Run, "Glass " + Run);
            string[] phones = CategoryWithArticle(site, "Headsets " + Run, "Cable " + Run);

            // The delete answers with the category of the deleted article.
            var deleted = Post(site, Actions, "action", "delarticle", "articleid", printers[1]);
            Assert.Equal(printers[0], deleted.GetProperty("CatID").GetInt32().ToString());
            // The closing quote stops the id from matching a longer id that begins with the same
            // digits.
            Assert.DoesNotContain("kbid=" + printers[1] + "\"", Site.Text(site.Get("Knowledgebase/Default.aspx?catid=" + printers[0])));

            // Deleting a category also removes its article from the page, while the other category
            // stays.
            Post(site, Actions, "action", "delkbcategory", "itemid", phones[0]);
            string page = Site.Text(site.Get("Knowledgebase/Default.aspx"));
            Assert.DoesNotContain("Headsets " + Run, page);
            Assert.DoesNotContain("kbid=" + phones[1] + "\"", page);
            Assert.Contains("Scanners " + Run, page);

            // Post is bypassed here because this repeat delete is expected to fail. Its reason
            // arrives in ErrorMessage, not in Emsg.
            var refused = JsonDocument.Parse(Site.Text(site.Post(Actions, new Dictionary<string, string> { ["action"] = "delkbcategory", ["itemid"] = phones[0] }))).RootElement;
            Assert.True(refused.GetProperty("Error").GetBoolean());
            Assert.Equal("You do not have edit rights for this knowledgebase category.", refused.GetProperty("ErrorMessage").GetString());
        }

        [Fact]
        public void CategoryPermissionsAreSavedAndShown()
        {
            var site = Site.Admin();
            string category = CategoryWithArticle(site, "Monitors " + Run, "Cable " + Run)[0];
            // Before any change, the popup lists team 1.
            Assert.Contains("<tr data-id=\"1\">", Site.Text(site.Get(Popups + "getkbcategory&id=" + category)));
            // Team 1 gets view but not edit, which the popup renders as one checked box and one
            // unchecked box.
            Post(site, Popups + "kbteampermissions", "id", category, "teams", "[{\"id\": 1, \"view\": true, \"edit\": false}]");
            string popup = Site.Text(site.Get(Popups + "getkbcategory&id=" + category));
            Assert.Contains("<input class=\"teamaccess\" type=\"checkbox\" checked=\"checked\"/></td>", popup);
            Assert.Contains("<input class=\"teameditaccess\" type=\"checkbox\" /></td>", popup);
        }

        [Fact]
        public void CategoryPermissionsDialogComesWithItsScript()
        {
            var site = Site.Admin();
            string category = Post(site, Actions + "?action=addkbcategory", "__VIEWSTATE", "", "name", "Keyboards " + Run).GetProperty("AddedRows")[0][1].GetString();
            string popup = Site.Text(site.Get(Popups + "getkbcategory&id=" + category));
            // One script element, between the menu and the dialog it drives, posts the dialog's boxes.
            string script = Regex.Match(popup, "</menu>\\s*<script type=\"text/javascript\">(.*?)</script>\\s*<div id=\"kbteampermissions\"", RegexOptions.Singleline).Groups[1].Value;
            // The script must post to the permissions action with this category's id.
            Assert.Contains("$.post('/Knowledgebase/KnowledgebaseOptions/KnowledgebaseActions.aspx?action=kbteampermissions', { id: '" + category + "',", script);
        }

        [Fact]
        public void EndUsersAreRefused()
        {
            var user = new Site();
            user.SignIn("enduser", "Enduser-1");
            // All three requests must redirect the end user to noaccess.aspx, whether it is a
            // dialog fetch or a post.
            foreach (var refused in new[] {
                user.Get(Actions + "?action=editkbcategory&id=1"),
                user.Post(Actions, new Dictionary<string, string> { ["action"] = "delkbcategory", ["itemid"] = "1" }),
                user.Post(Popups + "kbteampermissions", new Dictionary<string, string> { ["id"] = "1", ["teams"] = "[]" }) })
            {
                Assert.Equal(HttpStatusCode.Found, refused.StatusCode);
                Assert.StartsWith("/noaccess.aspx", refused.Headers.Location.ToString());
            }
            // Category 1 is still listed for the admin after the end user's refused delete.
            Assert.Contains("catid=1\" class=\"catlink\"", Site.Text(Site.Admin().Get("Knowledgebase/Default.aspx")));
        }
    }
}
