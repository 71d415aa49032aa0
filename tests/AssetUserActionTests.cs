/*
 * Exercises the asset and user actions that the console's pages call from script, signed in as
 * admin and using a per-class random suffix for names. Dialogs of AssetActions.aspx are saved by
 * fetching them for __VIEWSTATE and posting back. Rows that no page writes, such as deployment
 * logs, go straight into the database through the mariadb client, found by walking up from the
 * test binaries. Results are checked in rendered pages and JSON answers, and for the picture
 * resize, in the dimensions stored inside the JPEG.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

namespace Console.Tests
{
    /// <summary>
    /// The hover card's deployments, the location map, a directory user's page after the helpdesk
    /// save, and the asset and user actions that the pages' scripts call: remove, rescanwarranty,
    /// checkAssetUniqueExisting and resizeimage.
    /// </summary>
    public class AssetUserActionTests
    {
        /// <summary>
        /// Made once when the class is first used, so every test here shares one suffix while
        /// different runs stay apart.
        /// </summary>
        private static readonly string Run = Guid.NewGuid().ToString("N").Substring(0, 6);

        /// <summary>Posts an asset dialog of AssetActions.aspx back to itself, as its form does.</summary>
        private static string SaveDialog(Site site, string query, Dictionary<string, string> form)
        {
            // The caller's dictionary gains the state token before it is posted.
            form["__VIEWSTATE"] = Site.Field(Site.Text(site.Get("AssetActions.aspx?" + query)), "__VIEWSTATE");
            return Site.Text(site.Post("AssetActions.aspx?" + query, form));
        }

        /// <summary>Writes to the console's database as the scanning server does: no page writes its deployment logs.</summary>
        private static void AsTheScanningServer(string sql)
        {
            // Climbs one folder at a time from the test output directory until a folder holds
            // run/db/my.cnf. Trimming the trailing slash makes GetDirectoryName drop a whole
            // folder rather than only the separator.
            string root = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "run", "db", "my.cnf"))) root = Path.GetDirectoryName(root.TrimEnd('/'));
            // Each ArgumentList item reaches mariadb as its own argument, so the SQL arrives whole
            // after -e with no shell quoting. It runs as root against the console database using
            // that config file.
            var start = new ProcessStartInfo("mariadb") { ArgumentList = { "--defaults-file=" + Path.Combine(root, "run", "db", "my.cnf"), "-u", "root", "console", "-e", sql } };
            // Waiting for exit makes sure the insert has finished before the test reads the page.
            using (var process = Process.Start(start)) process.WaitForExit();
        }

        [Fact]
        public void HoverCardCountsTheAssetsDeployments()
        {
            var site = Site.Admin();
            string id = AssetForm.Create(site, AssetForm.Unique("PC"));
            AsTheScanningServer("INSERT INTO tsysDeploymentLogs (AssetID, Logdate, PackageName, Result, Servername) VALUES (" + id + ", NOW(), 'Agent', 'Success', 'localhost')");
            // The one log row inserted for the asset must show as a count of one.
            Assert.Contains("Deployments (1)", Site.Text(site.Get("hoverasset.aspx?comp=" + id)));
        }

        [Fact]
        public void LocationMapShowsTheAssetsPlacedInIt()
        {
            var site = Site.Admin();
            string location = AssetForm.Create(site, AssetForm.Unique("HQ"), "66");
            var pcs = new[] { AssetForm.Create(site, AssetForm.Unique("PC")), AssetForm.Create(site, AssetForm.Unique("PC")) };
            foreach (string pc in pcs)
                SaveDialog(site, "action=addtolocation&assetid=" + pc, new Dictionary<string, string> { ["locationSelect"] = location });
            var map = site.Get("location.aspx?AssetID=" + location);
            Assert.Equal(HttpStatusCode.OK, map.StatusCode);
            string page = Site.Text(map);
            foreach (string pc in pcs)
                Assert.Contains("href=\"asset.aspx?AssetID=" + pc + "\"", page);
        }

        [Fact]
        public void DirectoryUserPageOpensAfterTheHelpdeskSave()
        {
            var site = Site.Admin();
            const string user = "user.aspx?username=enduser&userdomain=.";
            // "name|||domain" is the shape the add list posts; "." as the domain matches
            // userdomain in the user page URL.
            site.Post("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=addadclients", new Dictionary<string, string> { ["added"] = "enduser|||." });
            // The new-ticket link on the user page carries the user's uid; tid may be negative,
            // hence the -?.
            string uid = Regex.Match(Site.Text(site.Get(user)), "NewTicket.aspx\\?tid=-?\\d+&uid=(\\d+)").Groups[1].Value;
            Assert.Matches("^\\d+$", uid);
            // Run in the name and telephone means each run saves values it has not saved before.
            Assert.Contains("\"Error\":false", Site.Text(site.Post("UserActions.aspx?action=savehduser&uid=" + uid, new Dictionary<string, string> { ["name"] = "End " + Run, ["telephone"] = "555-" + Run })));
            Assert.Equal(HttpStatusCode.OK, site.Get(user).StatusCode);
        }

        [Fact]
        public void RemoveDeletesTheChosenAssetsAndTheirRelations()
        {
            var site = Site.Admin();
            string[] names = { AssetForm.Unique("PC"), AssetForm.Unique("PC"), AssetForm.Unique("PC") };
            string[] ids = { AssetForm.Create(site, names[0]), AssetForm.Create(site, names[1]), AssetForm.Create(site, names[2]) };
            // Gives ids[2] a relation to ids[0]; the hover card check that follows proves the
            // relation exists before the removal.
            SaveDialog(site, "action=addrelation&assetid=" + ids[2], new Dictionary<string, string> { ["relationasset"] = ids[0], ["typeSelect"] = "12", ["startdate"] = "", ["comments"] = "" });
            Assert.Contains(names[0], Site.Text(site.Get("hoverasset.aspx?comp=" + ids[2])));

            // Several assets go in one call as a comma-separated id list.
            Assert.Contains("\"Error\":false", Site.Text(site.Post("AssetActions.aspx?action=remove", new Dictionary<string, string> { ["assetid"] = ids[0] + "," + ids[1] })));
            string list = Site.Text(site.Get("AssetActions.aspx?action=getassets"));
            Assert.DoesNotContain(names[0], list);
            Assert.DoesNotContain(names[1], list);
            Assert.Contains(names[2], list);
            // The surviving asset's hover card must no longer name the removed one, so its
            // relation went with it.
            Assert.DoesNotContain(names[0], Site.Text(site.Get("hoverasset.aspx?comp=" + ids[2])));
        }

        [Fact]
        public void RefreshWarrantyAsksTheScanningServer()
        {
            var site = Site.Admin();
            string id = AssetForm.Create(site, AssetForm.Unique("PC"));
            Assert.Equal("Warranty rescan requested.", Site.Text(site.Get("AssetActions.aspx?action=rescanwarranty&id=" + id)));
        }

        [Fact]
        public void UniqueKeyCheckAnswersWhetherAnotherAssetHasIt()
        {
            var site = Site.Admin();
            string name = AssetForm.Unique("PC");
            string id = AssetForm.Create(site, name);
            string other = AssetForm.Create(site, AssetForm.Unique("PC"));
            // The names are "PC-" plus hex, so they go into the query without escaping.
            string check = "AssetActions.aspx?action=checkAssetUniqueExisting&assetunique=" + name + "&assetid=";
            // Against another asset the name counts as taken; against its own asset it does not.
            Assert.Contains("\"Error\":true,\"Emsg\":\"Asset '" + name + "' already exists.\"", Site.Text(site.Get(check + other)));
            Assert.Contains("\"Error\":false", Site.Text(site.Get(check + id)));
        }

        [Fact]
        public async Task ResizeImageResizesTheUsersStoredPicture()
        {
            var site = Site.Admin();
            // The user's name and domain both come from Run; the first cell of the first added row
            // is its uid.
            string uid = Regex.Match(Site.Text(site.Post("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=addadclients",
                new Dictionary<string, string> { ["added"] = "pic" + Run + "|||D" + Run })), "\"AddedRows\":\\[\\[\"(\\d+)\"").Groups[1].Value;
            string upload = "UserActions.aspx?action=imgupload&username=pic" + Run + "&userdomain=D" + Run;
            var form = new Dictionary<string, string> { ["__VIEWSTATE"] = Site.Field(Site.Text(site.Get(upload)), "__VIEWSTATE") };
            // The image goes up as a multipart file field named FileText, together with the
            // __VIEWSTATE fetched from the same upload page.
            site.Upload(upload, form, "FileText", "me.png", Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4z8AAAAMBAQDJ/pLvAAAAAElFTkSuQmCC"));

            Assert.Equal("The picture is resized to 100 x 100.", Site.Text(site.Post("UserActions.aspx?action=resizeimage&width=100&height=100&uid=" + uid, new Dictionary<string, string>())));
            byte[] jpeg = await site.Get("userpictures/D" + Run + "/pic" + Run + ".jpg").Content.ReadAsByteArrayAsync();
            // Walks the JPEG segments from just after the 2-byte start-of-image marker. Each
            // segment is 0xFF, a marker byte, then a big-endian length that counts itself but not
            // the marker, so the next segment starts at sof + 2 + length. For an APP0 at 2 with
            // length 16, the next marker is at 20. Only the baseline frame marker 0xC0 ends the
            // walk.
            int sof = 2;
            while (jpeg[sof + 1] != 0xC0) sof += 2 + (jpeg[sof + 2] << 8 | jpeg[sof + 3]);
            // In that frame header, byte sof+4 is the precision, sof+5..6 the height and sof+7..8
            // the width, so the pair compared is (width, height).
            Assert.Equal((100, 100), (jpeg[sof + 7] << 8 | jpeg[sof + 8], jpeg[sof + 5] << 8 | jpeg[sof + 6]));
        }
    }
}
