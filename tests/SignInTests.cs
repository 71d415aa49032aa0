using System.Net;
using Xunit;

namespace Console.Tests
{
    /// <summary>Sign-in and the console shell.</summary>
    public class SignInTests
    {
        [Fact]
        public void BuiltInAdminLandsOnTheConsoleHome()
        {
            var site = new Site();
            var response = site.SignIn();
            Assert.Equal(HttpStatusCode.Found, response.StatusCode);
            Assert.Equal("/Default.aspx", response.Headers.Location.ToString());
            Assert.Equal(HttpStatusCode.OK, site.Get("Default.aspx").StatusCode);
        }

        [Fact]
        public void WrongPasswordIsRefused()
        {
            var response = new Site().SignIn("helpdesk", "not-the-password");
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            Assert.Contains("Unknown user name or bad password.", Site.Text(response));
        }
    }
}
