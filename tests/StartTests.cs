/*
 * Checks the start of the program: the compile check and ready check answer their fixed texts
 * without sign-in, the update panel renders for the admin, and Upgrade.aspx sends anonymous
 * requests to login.
 */
using System.Net;
using Xunit;

namespace Console.Tests
{
    /// <summary>The program's start: it compiled, and the start-up checks pass.</summary>
    public class StartTests
    {
        [Fact]
        public void CompileCheckAnswersOk()
        {
            var response = new Site().Get("Compilecheck.aspx");
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            // Trim allows whitespace around the answer.
            Assert.Equal("OK", Site.Text(response).Trim());
        }

        [Fact]
        public void CheckReadyReportsCurrentSchemaAndReadyService()
        {
            var response = new Site().Get("UpgradeInProgress.aspx?action=checkready");
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            // The answer is compared as one comma-separated string.
            Assert.Equal("True,True,1", Site.Text(response).Trim());
        }

        [Fact]
        public void UpdateCheckStampsAndRendersThePanel()
        {
            var site = Site.Admin();
            Assert.Equal(HttpStatusCode.OK, site.Get("Upgrade.aspx?action=lastupdatecheck").StatusCode);
            // The query gives a web version pair that differs (nw=5.1, w=5.0) and a server pair
            // that matches (ns=5.1), with a URL-escaped JSON list of servers.
            string panel = Site.Text(site.Get("Upgrade.aspx?action=upgrade&nw=5.1&w=5.0&ns=5.1&s=" +
                System.Uri.EscapeDataString("[{\"ServerName\":\"localhost\",\"Version\":\"5.1\"}]")));
            Assert.Contains("<img src=\"/images/nok.png\"/>", panel);
            // The panel must carry both a nok and an ok image.
            Assert.Contains("/images/ok.png", panel);
        }

        [Fact]
        public void PageNeedsSignInOnceStarted()
        {
            var response = new Site().Get("Upgrade.aspx?action=lastupdatecheck");
            Assert.Equal(HttpStatusCode.Found, response.StatusCode);
            // EndsWith, since Location here may carry more before the path.
            Assert.EndsWith("/login.aspx", response.Headers.Location.ToString());
        }
    }
}
