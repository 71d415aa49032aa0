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
    }
}
