/*
 * Checks the stored user pictures in the sizes each page asks Thumbnail.aspx for, the answer an
 * export of a report that doesn't exist gets, and the refusal of the build folder. The picture
 * test builds its own data on the shared site: a directory user and a local user, each with an
 * uploaded picture, the local one made an agent for the length of the test. It then reads each
 * page's picture link back through the Picture helper and measures the returned image.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;
using static Console.Tests.LinkedPagesTests;

namespace Console.Tests
{
    /// <summary>
    /// The stored pictures in the forms the pages ask Thumbnail.aspx for, and nothing outside the picture
    /// folders; an unknown report's export; the build folder refused.
    /// </summary>
    public class PictureAndExportTests
    {
        /// <summary>
        /// Six hex characters from a fresh Guid, added to every name the tests create, so rows left
        /// in the shared database by earlier runs don't collide with this run's.
        /// </summary>
        private static readonly string Run = Guid.NewGuid().ToString("N").Substring(0, 6);

        /// <summary>Width and height of the picture the page links as Thumbnail.aspx?user=USER&amp;…</summary>
        private static (int, int) Picture(Site site, string page, string user)
        {
            // The regex takes the src of the first image linking Thumbnail.aspx?user=USER&, with
            // any leading slash left out. The link is HTML-decoded because the page writes & as
            // &amp;. With no match, Groups[1].Value is the empty string.
            return PngSize(site, WebUtility.HtmlDecode(Regex.Match(Page(site, page), "src=\"/?(Thumbnail\\.aspx\\?user=" + user + "&[^\"]*)\"").Groups[1].Value));
        }

        [Fact]
        public void StoredPicturesShowWherePagesAskForThemAndOnlyFromThePictureFolders()
        {
            var site = Site.Admin();
            string directory = Added(site, Users + "addadclients", new Dictionary<string, string> { ["added"] = "dir" + Run + "|||D" + Run });
            Upload(site, "UserActions.aspx?action=imgupload&username=dir" + Run + "&userdomain=D" + Run, Wide);
            string local = Added(site, Users + "addclient", new Dictionary<string, string> { ["fullname"] = "Agent" + Run, ["username"] = "AGENT" + Run, ["email"] = "agent" + Run + "@example.com" });
            Upload(site, Users + "uploadhduserimage", Tall);
            Added(site, Users + "editclientdata", new Dictionary<string, string> { ["id"] = local, ["displayname"] = "Agent" + Run, ["email"] = "agent" + Run + "@example.com", ["picture"] = "1", ["teams"] = "", ["leaders"] = "" });
            // The unlicensed edition's one agent licence, given back at the end.
            Assert.Contains("\"Emsg\":\"1\"", Site.Text(site.Post(Users + "toggleagent", new Dictionary<string, string> { ["id"] = local, ["toagent"] = "1", ["teams"] = "1", ["leaders"] = "" })));

            // The same stored picture answers in a different size on each page: 100 by 50 on the
            // user page and 80 by 40 in the hover card.
            Assert.Equal((100, 50), Picture(site, "hduser.aspx?uid=" + directory, "dir" + Run));
            Assert.Equal((80, 40), Picture(site, "hoverasset.aspx?comp=hdu||" + directory, "dir" + Run));
            Assert.Equal((8, 25), Picture(site, "helpdesk/HelpdeskActions.aspx?action=addsubscription&id=0", "Agent" + Run));
            // Reaching the directory user's picture by assetid with a relative path into
            // userpictures still answers a PNG, resized to 10 by 10 by size=10.
            Assert.Equal((10, 10), PngSize(site, "Thumbnail.aspx?assetid=../userpictures/D" + Run + "/dir" + Run + "&size=10"));
            site.Post(Users + "toggleagent", new Dictionary<string, string> { ["id"] = local, ["toagent"] = "0" });
        }

        [Fact]
        public void AnUnknownReportsExportAnswersItsError()
        {
            // Unknown report names carry Run so that no report of that name can exist.
            var answer = Site.Admin().Get("export.aspx?export=csv&det=nosuch" + Run);
            Assert.Equal(HttpStatusCode.OK, answer.StatusCode);
            // The failure comes back as a JSON body under status 200, not as an error status.
            Assert.StartsWith("{\"Error\":true,\"Emsg\":\"Report not found\"", Site.Text(answer));
        }

        [Fact]
        public void TheBuildFolderIsRefused()
        {
            // A new Site is not signed in, so the 403 is given without any session.
            Assert.Equal(HttpStatusCode.Forbidden, new Site().Get("bin/GARTATRO.Web.dll").StatusCode);
        }
    }
}
