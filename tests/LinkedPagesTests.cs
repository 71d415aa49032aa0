/*
 * Checks pages that other parts of the application link or redirect to, each reached through a
 * Site and judged by its status, body, headers or bytes. Page and Added are the GET and post
 * helpers, Upload fetches a form's view state before posting a picture to it, and PngSize reads a
 * picture's size from its header, so the thumbnail test can compare scaled sizes without decoding
 * images. Users is the base path for the user actions that create the people whose pictures are
 * shown.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using Xunit;

namespace Console.Tests
{
    /// <summary>
    /// The pages and handlers the code sends users to: the refusal page, the upgrade page's schema
    /// view, the first-run host, the session heartbeat, the helpdesk cache refresh, the pictures,
    /// folder and other-case URLs, and a report's export.
    /// </summary>
    public class LinkedPagesTests
    {
        /// <summary>
        /// The action name and its query are appended to this path.
        /// </summary>
        internal const string Users = "configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=";
        private static readonly string Run = Guid.NewGuid().ToString("N").Substring(0, 6);
        /// <summary>PNG pictures of 4 x 2 and 2 x 6 pixels.</summary>
        internal static readonly byte[] Wide = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAQAAAACCAIAAADwyuo0AAAAEElEQVR4nGP4z8AARwzIHABvqgf5gNwAKAAAAABJRU5ErkJggg=="),
            Tall = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAIAAAAGCAIAAABmRdhlAAAAD0lEQVR4nGNgYPgPRgQpAO86C/WdT3vLAAAAAElFTkSuQmCC");

        internal static string Page(Site site, string path)
        {
            var response = site.Get(path);
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            return Site.Text(response);
        }

        /// <summary>Posts the fields; the first cell of the JSON answer's first added row.</summary>
        internal static string Added(Site site, string path, Dictionary<string, string> form)
        {
            var reply = JsonDocument.Parse(Site.Text(site.Post(path, form))).RootElement;
            Assert.False(reply.GetProperty("Error").GetBoolean(), reply.GetProperty("Emsg").GetString());
            // The first cell of the first added row, such as the new user's id.
            return reply.GetProperty("AddedRows")[0][0].GetString();
        }

        /// <summary>Uploads the picture as the file of the form page at path.</summary>
        internal static void Upload(Site site, string path, byte[] picture)
        {
            // The view state comes from a GET of the same path, and the picture is posted under
            // the field FileText as me.png.
            var form = new Dictionary<string, string> { ["__VIEWSTATE"] = Site.Field(Page(site, path), "__VIEWSTATE") };
            Assert.Equal(HttpStatusCode.OK, site.Upload(path, form, "FileText", "me.png", picture).StatusCode);
        }

        /// <summary>Width and height of the PNG the path answers.</summary>
        internal static (int, int) PngSize(Site site, string path)
        {
            var response = site.Get(path);
            // Anything but image/png fails before the bytes are read.
            Assert.Equal("image/png", response.Content.Headers.ContentType.MediaType);
            byte[] png = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
            // By the PNG layout (8-byte signature, 4-byte chunk length, "IHDR" type), the
            // big-endian width sits at bytes 16 to 19 and the height at 20 to 23; only the low two
            // bytes are read, which holds for sizes up to 65535, e.g. 00 64 gives 100.
            return ((png[18] << 8) | png[19], (png[22] << 8) | png[23]);
        }

        [Fact]
        public void ARefusedUserLandsOnThePageNamingThePermission()
        {
            var user = new Site();
            user.SignIn("enduser", "Enduser-1");
            var refused = user.Get("report.aspx?det=all");
            // The redirect names failed=1 and the missing permission, and the test then follows
            // it.
            Assert.StartsWith("/noaccess.aspx?failed=1&permission=", refused.Headers.Location.ToString());
            string page = Page(user, refused.Headers.Location.ToString());
            Assert.Contains("<h2>Access denied</h2>", page);
            Assert.Contains("You need this permission: View Reports", page);
            // Angle brackets in the query come back HTML-escaped on the page.
            Assert.Contains("&lt;b&gt;Reports", Page(user, "noaccess.aspx?failed=1&permissions=%3Cb%3EReports"));
        }

        [Fact]
        public void UpgradePageShowsTheSchemaVersion()
        {
            var site = new Site();
            string ready = Page(site, "UpgradeInProgress.aspx?action=checkready");
            // checkready answers two True/False flags and a number, e.g. "True,False,42", and the
            // schema action must answer the same "42".
            Assert.Matches("^(True|False),(True|False),\\d+$", ready);
            Assert.Equal(ready.Split(',')[2], Page(site, "UpgradeInProgress.aspx?action=schema"));
        }

        [Fact]
        public void FirstRunPageHostsTheWizardDialog()
        {
            string page = Page(Site.Admin(), "firstrun.aspx");
            Assert.Contains("<div id=\"FirstRunDialog\">", page);
            Assert.Contains("src=\"/js/FirstRun.js.aspx\"", page);
        }

        [Fact]
        public void SessionHeartbeatAnswersEmpty()
        {
            var user = new Site();
            user.SignIn("enduser", "Enduser-1");
            // A signed-in user gets a 200 with an empty body.
            Assert.Equal("", Page(user, "helpdesk/SessionHeartbeat.ashx"));
        }

        [Fact]
        public void RefreshCacheAnswersTheUsersHelpdeskCache()
        {
            var site = Site.Admin();
            DateTime Refreshed() => JsonDocument.Parse(Page(site, "helpdesk/RefreshCache.aspx")).RootElement.GetProperty("lastupdate").GetDateTime();
            DateTime first = Refreshed();
            // The second call's lastupdate must be later than the first's, so each call gives a
            // fresh time.
            Assert.True(Refreshed() > first);
        }

        [Fact]
        public void ThumbnailsShowTheStoredPicturesScaledOrABlank()
        {
            var site = Site.Admin();
            // The added string pairs the user name and the domain with "|||"; the thumbnail later
            // asks for the user by these same two values.
            Added(site, Users + "addadclients", new Dictionary<string, string> { ["added"] = "pic" + Run + "|||D" + Run });
            Upload(site, "UserActions.aspx?action=imgupload&username=pic" + Run + "&userdomain=D" + Run, Wide);
            string local = Added(site, Users + "addclient", new Dictionary<string, string> { ["fullname"] = "Pic " + Run, ["username"] = "PIC" + Run, ["email"] = "pic" + Run + "@example.com" });
            // This upload names no user; the picture is tied to the local client by the edit with
            // picture=1.
            Upload(site, Users + "uploadhduserimage", Tall);
            Added(site, Users + "editclientdata", new Dictionary<string, string> { ["id"] = local, ["displayname"] = "Pic " + Run, ["email"] = "pic" + Run + "@example.com", ["picture"] = "1", ["teams"] = "", ["leaders"] = "" });

            // The 4 x 2 picture at size 100 keeps its shape with the longer side at 100, giving
            // 100 x 50; the 2 x 6 one at size 12 gives a height of 12 and a width of 2 × 12 / 6 =
            // 4.
            Assert.Equal((100, 50), PngSize(site, "Thumbnail.aspx?user=pic" + Run + "&domain=D" + Run + "&size=100"));
            Assert.Equal((4, 12), PngSize(site, "Thumbnail.aspx?user=PIC" + Run + "&domain=&size=12&uid=" + local));
            // An unknown user gets a blank square of the size asked for.
            Assert.Equal((75, 75), PngSize(site, "Thumbnail.aspx?user=nobody" + Run + "&domain=D" + Run + "&size=75"));
        }

        [Fact]
        public void FolderAndOtherCaseUrlsReachTheirPages()
        {
            var site = Site.Admin();
            string id = AssetForm.Create(site, AssetForm.Unique("PC"));
            foreach (string path in new[] { "configuration/Dashboard/", "Scanning/Credentials/", "default.aspx?view=config", "assetdeployments.aspx?AssetID=" + id })
                Assert.True(site.Get(path).StatusCode == HttpStatusCode.OK, path);
        }

        [Fact]
        public void AReportIsExportedInEachFormat()
        {
            var site = Site.Admin();
            string name = AssetForm.Unique("PC");
            AssetForm.Create(site, name, "-1", new Dictionary<string, string> { ["Model"] = "Model " + Run });
            // The "+" in the query stands for the space in the model's name.
            string query = "det=web50findbymodel&title=Models&@model=Model+" + Run;

            var csv = site.Get("export.aspx?export=csv&type=2&" + query);
            Assert.Equal("attachment; filename=\"Models.csv\"", csv.Content.Headers.ContentDisposition.ToString());
            // The CSV starts with a quoted header row beginning with AssetID and AssetName, then
            // CRLF and a data row with a numeric id and the asset's name.
            Assert.Matches("^\"AssetID\",\"AssetName\",.*\r\n\"\\d+\",\"" + name + "\",", Site.Text(csv));
            Assert.Contains("<AssetName>" + name + "</AssetName>", Page(site, "export.aspx?export=xml&type=2&" + query));
            byte[] xls = site.Get("export.aspx?export=xls&" + query).Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
            // The xls export is checked by its first four bytes only.
            Assert.Equal(new byte[] { 0xD0, 0xCF, 0x11, 0xE0 }, xls[..4]);
            // The asset name must appear in the file's bytes read as ASCII.
            Assert.Contains(name, Encoding.ASCII.GetString(xls));
        }
    }
}
