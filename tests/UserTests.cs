/*
 * Integration tests drive the site's user pages over HTTP as an administrator and check the HTML
 * or JSON that comes back. Shared helpers fetch a page and demand 200, post a form and demand a
 * JSON reply whose Error flag is false, create an asset related to a local user, and find that
 * relation's row id on the user's edit page. Tests that need a relation must call RelateAsset
 * before RelationId, because the id is only read back from the edit page. The static Run suffix is
 * shared by every test in the process.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text.Json;
using System.Text.RegularExpressions;
using Xunit;

namespace Console.Tests
{
    /// <summary>
    /// The user pages: a directory user (the sign-in stand-in's local account "enduser") with an
    /// asset related to it, a helpdesk user with a ticket, their saves, the user picture, deleting
    /// a user and logging out.
    /// </summary>
    public class UserTests
    {
        /// <summary>
        /// Query-string pair naming the local account; it is spliced after "?" or "&amp;" into
        /// user.aspx and UserActions.aspx URLs.
        /// </summary>
        private const string Local = "username=enduser&userdomain=.";
        /// <summary>
        /// Six hex characters from a new GUID, fixed once per test process, so names, comments and
        /// phone numbers written in this run can be told apart from data left by earlier runs.
        /// </summary>
        private static readonly string Run = Guid.NewGuid().ToString("N").Substring(0, 6);

        private static string Page(Site site, string path)
        {
            var response = site.Get(path);
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            return Site.Text(response);
        }

        /// <summary>Posts the fields and checks the JSON answer has no error.</summary>
        private static JsonElement Save(Site site, string path, Dictionary<string, string> form)
        {
            // The reply is parsed even before the check, so a non-JSON answer fails here with a
            // parse exception rather than an assertion.
            var reply = JsonDocument.Parse(Site.Text(site.Post(path, form))).RootElement;
            // Emsg becomes the assertion message, so a failed save reports the server's own error
            // text.
            Assert.False(reply.GetProperty("Error").GetBoolean(), reply.GetProperty("Emsg").GetString());
            return reply;
        }

        /// <summary>A new asset a local user ("enduser" unless named) "uses" (relation type 12), through the asset's relation dialog; its name.</summary>
        private static string RelateAsset(Site site, string user = "enduser")
        {
            string name = AssetForm.Unique("PC");
            // The asset is created first because the relation dialog is keyed by the new asset's
            // id.
            string query = "AssetActions.aspx?action=addrelation&assetid=" + AssetForm.Create(site, name);
            Save(site, query, new Dictionary<string, string>
            {
                ["__VIEWSTATE"] = Site.Field(Page(site, query), "__VIEWSTATE"), ["relationuser"] = ".\\" + user, ["typeSelect"] = "12",
                ["startdate"] = "2026-01-05", ["comments"] = "Desk " + Run
            });
            return name;
        }

        /// <summary>The id of the asset's relation among the usercomments{id} fields of the user's edit page.</summary>
        private static string RelationId(Site site, string asset, string user = Local)
        {
            string edit = Page(site, "user.aspx?" + user + "&edit=1");
            // Captures the digits of a usercomments{id} field name, then lazily skips text that
            // holds no further "usercomments" up to the first ">" + asset + "<"; for
            // name="usercomments42" followed later by >PC…< it returns "42". With no match,
            // Groups[1].Value is an empty string.
            return Regex.Match(edit, "name=\"usercomments(\\d+)\"(?:(?!usercomments).)*?>" + asset + "<", RegexOptions.Singleline).Groups[1].Value;
        }

        [Fact]
        public void DirectoryUserPageShowsTheUserAndSavesTheEdit()
        {
            var site = Site.Admin();
            string asset = RelateAsset(site);
            string page = Page(site, "user.aspx?" + Local);
            Assert.Contains("End user", page);
            Assert.Contains(asset, page);

            // Namelock is sent together with the new name, and the relation comment is keyed by
            // the row id read from the edit page.
            Save(site, "UserActions.aspx?action=saveuser&" + Local, new Dictionary<string, string>
            {
                ["name"] = "End " + Run, ["namelock"] = "on", ["usercomments" + RelationId(site, asset)] = "Shared " + Run
            });
            page = Page(site, "user.aspx?" + Local);
            Assert.Contains("End " + Run, page);
            Assert.Contains("Shared " + Run, page);
        }

        [Fact]
        public void StartDateThatIsNoDateLeavesTheUserPageWorking()
        {
            var site = Site.Admin();
            string asset = RelateAsset(site, "helpdesk");
            const string user = "username=helpdesk&userdomain=.";
            // Only the startdate field of that relation is posted; the test passes if the save
            // still reports no error and the page still lists the asset.
            Save(site, "UserActions.aspx?action=saveuser&" + user, new Dictionary<string, string> { ["startdate" + RelationId(site, asset, user)] = "not a date" });
            Assert.Contains(asset, Page(site, "user.aspx?" + user));
        }

        [Fact]
        public void HelpdeskUserPageShowsTheirTicketsAndSaves()
        {
            var site = Site.Admin();
            // AddedRows[0][0] is the first cell of the first added row, taken here as the new
            // client's uid for the ticket, the save and the page.
            string uid = Save(site, "configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=addclient", new Dictionary<string, string>
            {
                ["fullname"] = "Client " + Run, ["username"] = "CL" + Run, ["email"] = Run + "@example.com"
            }).GetProperty("AddedRows")[0][0].GetString();
            Save(site, "helpdesk/NewTicket.aspx", new Dictionary<string, string> { ["tsubject"] = "Mouse " + Run, ["clientconcerning"] = uid });
            Save(site, "UserActions.aspx?action=savehduser&uid=" + uid, new Dictionary<string, string> { ["telephone"] = "555-" + Run });

            string page = Page(site, "hduser.aspx?uid=" + uid);
            Assert.Contains("Mouse " + Run, page);
            Assert.Contains("555-" + Run, page);
        }

        [Fact]
        public void PictureIsUploadedShownRemovedAndANonImageRefused()
        {
            var site = Site.Admin();
            // The "added" value joins "pic"+Run and "D"+Run with "|||"; the upload URL below uses
            // these same two parts as username and userdomain.
            string uid = Save(site, "configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=addadclients", new Dictionary<string, string> { ["added"] = "pic" + Run + "|||D" + Run })
                .GetProperty("AddedRows")[0][0].GetString();
            string upload = "UserActions.aspx?action=imgupload&username=pic" + Run + "&userdomain=D" + Run;
            // One view state read from the upload page serves both uploads in this test.
            var form = new Dictionary<string, string> { ["__VIEWSTATE"] = Site.Field(Page(site, upload), "__VIEWSTATE") };
            byte[] png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4z8AAAAMBAQDJ/pLvAAAAAElFTkSuQmCC");
            Assert.Contains("\"Error\":false", Site.Text(site.Upload(upload, form, "FileText", "me.png", png)));
            // The page links the picture under the domain's folder with a .jpg name even though a
            // .png was sent.
            Assert.Contains("userpictures/D" + Run + "/pic" + Run + ".jpg", Page(site, "hduser.aspx?uid=" + uid));

            // An empty form is enough; the action comes from the query string.
            Assert.Equal(HttpStatusCode.OK, site.Post("hduser.aspx?uid=" + uid + "&action=picdelete", new Dictionary<string, string>()).StatusCode);
            Assert.DoesNotContain("userpictures/D" + Run, Page(site, "hduser.aspx?uid=" + uid));

            // Two bytes that form no image, sent under a .txt name with the same view state.
            var refused = site.Upload(upload, form, "FileText", "me.txt", new byte[] { 104, 105 });
            // A refused upload answers with a 302 redirect whose Location ends in the URL-encoded
            // error text, rather than a JSON error.
            Assert.Equal(HttpStatusCode.Found, refused.StatusCode);
            Assert.EndsWith("&error=The+file+is+no+picture.", refused.Headers.Location.ToString());
        }

        [Fact]
        public void DeleteUserAsksThenRemovesTheUsersRelations()
        {
            var site = Site.Admin();
            string asset = RelateAsset(site);
            // A GET of the delete action returns only the confirmation page; the user is removed
            // by the POST that carries this page's view state.
            string confirm = Page(site, "UserActions.aspx?action=deleteuser&" + Local);
            Assert.Contains("Are you sure you want to delete this user?", confirm);
            Save(site, "UserActions.aspx?action=deleteuser&" + Local, new Dictionary<string, string> { ["__VIEWSTATE"] = Site.Field(confirm, "__VIEWSTATE") });
            Assert.DoesNotContain(asset, Page(site, "user.aspx?" + Local));
        }

        [Fact]
        public void LogOutSendsTheNextPageToSignIn()
        {
            var site = Site.Admin();
            Assert.Equal(HttpStatusCode.OK, site.Get("UserActions.aspx?action=logout").StatusCode);
            var next = site.Get("Default.aspx");
            // After logout the session no longer passes, so the start page redirects to sign-in.
            Assert.Equal(HttpStatusCode.Found, next.StatusCode);
            Assert.Equal("/login.aspx", next.Headers.Location.ToString());
        }

        [Fact]
        public void UnknownUsersGoToTheUserReportAndAPlainUserMayNotSave()
        {
            var site = Site.Admin();
            // An unknown directory user and an unknown helpdesk uid both redirect to the all-users
            // report instead of showing an empty page.
            foreach (string path in new[] { "user.aspx?username=nobody" + Run + "&userdomain=.", "hduser.aspx?uid=999999" })
                Assert.Equal("/report.aspx?name=allusers", site.Get(path).Headers.Location.ToString());

            // A fresh session signed in as the plain local user, kept apart from the admin
            // session.
            var user = new Site();
            user.SignIn("enduser", "Enduser-1");
            // Uid 0 is enough here, because the refusal is checked, not the save.
            var refused = user.Post("UserActions.aspx?action=savehduser&uid=0", new Dictionary<string, string> { ["name"] = "Not mine" });
            Assert.Equal(HttpStatusCode.Found, refused.StatusCode);
            Assert.StartsWith("/noaccess.aspx", refused.Headers.Location.ToString());
        }
    }
}
