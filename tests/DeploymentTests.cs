/*
 * Checks deployment pages as the admin, and that the helpdesk user is refused.
 * DeploymentActions.aspx is driven by its action query value and returns HTML fragments, which are
 * matched for known links and options. The package share form is posted twice and must answer with
 * Error false both times. The theory expects every listed path to send a helpdesk user to
 * /noaccess.aspx naming the Access Deployment permission.
 */
using System.Collections.Generic;
using System.Net;
using System.Text.Json;
using Xunit;

namespace Console.Tests
{
    /// <summary>Deployment: the package and step fragments, the schedules page, the package share.</summary>
    public class DeploymentTests
    {
        private const string Actions = "deployment/DeploymentActions.aspx?action=";

        [Fact]
        public void PackageListAndStepFormAreServed()
        {
            var site = Site.Admin();
            var packages = site.Get(Actions + "loadPackages");
            Assert.Equal(HttpStatusCode.OK, packages.StatusCode);
            Assert.Contains("/deployment/DeploymentActions.aspx?action=addPackage\"", Site.Text(packages));
            // Asks for the step form of step 1 in package 1.
            var step = site.Get(Actions + "addStep&id=1&packageID=1");
            Assert.Equal(HttpStatusCode.OK, step.StatusCode);
            string form = Site.Text(step);
            // \s* lets the option text start on a later line than the tag.
            Assert.Matches("<option value=\"3\" >\\s*KillProcess", form);
            Assert.Contains("<option value=\"2\">Does not exist</option>", form);
            Assert.Equal(HttpStatusCode.OK, site.Get(Actions + "LoadImportPackage").StatusCode);
        }

        [Fact]
        public void PackageShareIsSavedThenUpdatedWithoutAPassword()
        {
            var site = Site.Admin();
            var share = new Dictionary<string, string> { ["__VIEWSTATE"] = "", ["path"] = "\\\\server\\packages", ["username"] = "deploy", ["password"] = "Secret-1" };
            Assert.False(JsonDocument.Parse(Site.Text(site.Post("deployment/PackageShareActions.aspx", share))).RootElement.GetProperty("Error").GetBoolean());
            // The same share is saved again with an empty password; the update must still succeed.
            share["password"] = "";
            var again = site.Post("deployment/PackageShareActions.aspx", share);
            Assert.Equal(HttpStatusCode.OK, again.StatusCode);
            Assert.False(JsonDocument.Parse(Site.Text(again)).RootElement.GetProperty("Error").GetBoolean());
        }

        [Fact]
        public void SchedulesOpenForWhoMaySeeDeploymentSettings()
        {
            Assert.Equal(HttpStatusCode.OK, Site.Admin().Get("deployment/DeploymentSchedules.aspx").StatusCode);
        }

        [Theory]
        [InlineData("deployment/Default.aspx")]
        [InlineData("deployment/DeploymentSchedules.aspx")]
        [InlineData("deployment/DeploymentActions.aspx?action=loadPackages")]
        [InlineData("deployment/PackageShares.aspx")]
        [InlineData("deployment/PackageShareActions.aspx")]
        public void UsersWithoutDeploymentRightsAreRefused(string path)
        {
            var agent = new Site();
            agent.SignIn("helpdesk", "Helpdesk-1");
            var response = agent.Get(path);
            Assert.Equal(HttpStatusCode.Found, response.StatusCode);
            // The Location is URL-decoded first so the permission text matches with its space. ^
            // anchors the match at the start of the Location, and the unescaped dots match any
            // character.
            Assert.Matches("^/noaccess.aspx\\?failed=1&permission=Access Deployment", WebUtility.UrlDecode(response.Headers.Location.OriginalString));
        }
    }
}
