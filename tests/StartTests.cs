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
            Assert.Equal("OK", Site.Text(response).Trim());
        }

        [Fact]
        public void CheckReadyReportsCurrentSchemaAndReadyService()
        {
            var response = new Site().Get("UpgradeInProgress.aspx?action=checkready");
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            Assert.Equal("True,True,1", Site.Text(response).Trim());
        }

        [Fact]
        public void PageNeedsSignInOnceStarted()
        {
            var response = new Site().Get("Upgrade.aspx?action=lastupdatecheck");
            Assert.Equal(HttpStatusCode.Found, response.StatusCode);
            Assert.EndsWith("/login.aspx", response.Headers.Location.ToString());
        }
    }
}
