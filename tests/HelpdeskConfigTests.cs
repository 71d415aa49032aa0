/*
 * Drives the helpdesk configuration pages over HTTP as the built-in admin, apart from the access
 * test. Tests open a page or its popups, create records through the popups' action URLs, read the
 * pages back to find them, then delete what they made. Save turns alternating name/value arguments
 * into a form post and parses the JSON reply. Ok asserts that reply has no error. Added asserts
 * the same and returns the first cell of the first added row, which later steps use as an id. The
 * access test signs in a second account and expects each listed configuration path to redirect it
 * to noaccess.aspx.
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
    /// Helpdesk configuration: the settings page, ticket content, users and agents, translations
    /// and ticket transfer, each with its popups, signed in as the built-in admin; an agent
    /// without the configuration right is refused.
    /// </summary>
    public class HelpdeskConfigTests
    {
        /// <summary>
        /// Action URL prefixes. Callers append the action name and, for GET popups, further query
        /// pairs such as &amp;id=1.
        /// </summary>
        private const string Setup = "configuration/HelpdeskSetup/HelpdeskSetupActions.aspx?action=";
        private const string Content = "configuration/TicketContent/TicketContentActions.aspx?action=";
        private const string Users = "configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=";
        /// <summary>
        /// First six hex digits of a fresh Guid in its 32-digit "N" form, for example "3f9a0c".
        /// Being static, it is shared by every test in the class, so names such as "SLA 3f9a0c" are
        /// unique to this run and can be picked out among older records on the same page.
        /// </summary>
        private static readonly string Run = Guid.NewGuid().ToString("N").Substring(0, 6);

        /// <summary>Posts a popup's fields and gives the JSON reply (Error, Emsg, AddedRows).</summary>
        private static JsonElement Save(Site site, string path, params string[] fields)
        {
            // Fields come as name, value, name, value. An odd count makes fields[i + 1] run past
            // the end and throw, and a repeated name keeps its last value.
            var form = new Dictionary<string, string>();
            for (int i = 0; i < fields.Length; i += 2)
                form[fields[i]] = fields[i + 1];
            var response = site.Post(path, form);
            // A non-200 status fails here, before the body is parsed as JSON.
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            return JsonDocument.Parse(Site.Text(response)).RootElement;
        }

        /// <summary>
        /// Fails the test with the server's Emsg as the message when Error is true. Otherwise it
        /// returns the first cell of the first added row. For most actions that cell is the new
        /// record's id; at the team-type, edit-user and translation calls it holds a name or
        /// display text instead.
        /// </summary>
        private static string Added(JsonElement reply)
        {
            Assert.False(reply.GetProperty("Error").GetBoolean(), reply.GetProperty("Emsg").GetString());
            return reply.GetProperty("AddedRows")[0][0].GetString();
        }

        /// <summary>
        /// Same error check as Added, for actions whose reply carries no row the test needs.
        /// </summary>
        private static void Ok(JsonElement reply)
        {
            Assert.False(reply.GetProperty("Error").GetBoolean(), reply.GetProperty("Emsg").GetString());
        }

        /// <summary>
        /// GETs a page or popup and returns its body, failing on any status but 200.
        /// </summary>
        private static string Page(Site site, string path)
        {
            var response = site.Get(path);
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            return Site.Text(response);
        }

        [Fact]
        public void HelpdeskSetupShowsAndSavesWithItsPopups()
        {
            var site = Site.Admin();
            // The settings page must contain 08:00 before anything is changed.
            Assert.Contains("08:00", Page(site, "configuration/HelpdeskSetup/Default.aspx"));
            // Each popup must render the shared configuration popup form, recognised by its
            // frmConfigPopup marker.
            foreach (string popup in new[] { "addagentexclusion", "addexclusion", "addzone", "addscheduletype", "addshownrelations", "adddeadline", "addsla" })
                Assert.Contains("frmConfigPopup", Page(site, Setup + popup));

            // The ids returned here are kept so each record can be deleted at the end. The zone
            // posts only the Monday checkbox as on, but a time pair for every day.
            string type = Added(Save(site, Setup + "addscheduletype", "name", "Type " + Run, "color", "#123456"));
            string exclusion = Added(Save(site, Setup + "addexclusion", "selectedtype", "4", "itemid", "3", "itemname", "In Progress"));
            string sla = Added(Save(site, Setup + "addsla", "name", "SLA " + Run, "hours", "1", "days1", "0", "hours1", "4", "minutes1", "0", "days2", "2", "hours2", "0", "minutes2", "0", "priorities", "3"));
            string zone = Added(Save(site, Setup + "addzone", "name", "Zone " + Run, "timezone", "UTC", "country", "1033", "chMon", "on", "txtMon", "7:00 AM", "txtMon2", "3:00 PM",
                "txtTue", "12:00 PM", "txtTue2", "12:00 PM", "txtWed", "12:00 PM", "txtWed2", "12:00 PM", "txtThu", "12:00 PM", "txtThu2", "12:00 PM",
                "txtFri", "12:00 PM", "txtFri2", "12:00 PM", "txtSat", "12:00 PM", "txtSat2", "12:00 PM", "txtSun", "12:00 PM", "txtSun2", "12:00 PM"));
            // The deadline and the two edits return no needed row, so only the error flag is
            // checked. The Monday hours set here are looked for as 07:30 below.
            Ok(Save(site, Setup + "adddeadline", "time", "120", "image", "a.png", "color", "#ffffff"));
            Ok(Save(site, Setup + "editbusinesshours", "day", "mon", "from", "07:30", "to", "16:30", "not", "false"));
            Ok(Save(site, Setup + "editsetting", "field", "allowattachments", "value", "true"));
            // Counts checked boxes while attachments are allowed. After the setting goes back to
            // false, the page must show exactly one fewer, for example 9 and then 8.
            int checkedBoxes = Regex.Matches(Page(site, "configuration/HelpdeskSetup/Default.aspx"), "checked=\"checked\"").Count;
            Ok(Save(site, Setup + "editsetting", "field", "allowattachments", "value", "false"));

            string page = Page(site, "configuration/HelpdeskSetup/Default.aspx");
            Assert.Contains("Type " + Run, page);
            Assert.Contains("SLA " + Run, page);
            // The exclusion's id must appear as a whole table cell, so a longer id that merely
            // contains it would not match.
            Assert.Contains(">" + exclusion + "</td>", page);
            Assert.Contains("07:30", page);
            Assert.Equal(checkedBoxes - 1, Regex.Matches(page, "checked=\"checked\"").Count);
            // The SLA was saved with priorities 3, so its targets popup must mark the priority
            // with data-id 3 as checked.
            Assert.Contains("class=\"slaprio\" data-id=\"3\" checked", Page(site, Setup + "getslatargets&id=" + sla));

            // Every record made above is removed. The final page check confirms the SLA name is
            // gone.
            Ok(Save(site, Setup + "deletesla", "id", sla));
            Ok(Save(site, Setup + "deleteexclusion", "id", exclusion));
            Ok(Save(site, Setup + "deletescheduletype", "id", type));
            Ok(Save(site, Setup + "deletezone", "id", zone));
            Assert.DoesNotContain("SLA " + Run, Page(site, "configuration/HelpdeskSetup/Default.aspx"));
        }

        [Fact]
        public void TicketContentAndItsPopupsSave()
        {
            var site = Site.Admin();
            // The content page is recognised by its custom-fields table.
            Assert.Contains("tblcustomfields", Page(site, "configuration/TicketContent/Default.aspx"));
            // Only the status code is checked for these popups, including the delete forms opened
            // for id 1.
            foreach (string popup in new[] { "alterteamstypes&id=1", "addtickettype", "addticketstate", "addpriority", "addcustomfield", "altertypecustomfields&id=1", "addtemplate", "addtemplatecategory", "addticketsource", "deltickettype&id=1", "delsource&sid=1" })
                Assert.Equal(HttpStatusCode.OK, site.Get(Content + popup).StatusCode);

            string type = Added(Save(site, Content + "addtickettype", "typename", "Type " + Run, "defagent", "0", "icon", "a.png", "defteam", "1"));
            string state = Added(Save(site, Content + "addticketstate", "statename", "State " + Run, "color", "#abcdef", "description", "x"));
            string priority = Added(Save(site, Content + "addpriority", "name", "Priority " + Run, "color", "#ff0000"));
            string source = Added(Save(site, Content + "addticketsource", "name", "Source " + Run, "icon", "b.png", "description", "x"));
            // Field type 4 is created with two values, Office and Home. Addvalues then appends
            // Remote, which the page must show as >Remote.
            string field = Added(Save(site, Content + "addcustomfield", "name", "Field " + Run, "labeltext", "Where", "type", "4", "nroffields", "2", "val1", "Office", "val2", "Home"));
            Ok(Save(site, Content + "addvalues", "id", field, "type", "4", "nroffields", "1", "val1", "Remote"));
            // fieldsJSON maps custom_<id> to that field's settings. With field 57 it reads
            // {"custom_57":{"id":57,"selected":true,"required":true,"order":1}}. The required flag
            // is what the req checkbox check below reads back.
            Ok(Save(site, Content + "altertypecustomfields", "id", type, "fieldsJSON", "{\"custom_" + field + "\":{\"id\":" + field + ",\"selected\":true,\"required\":true,\"order\":1}}"));
            string category = Added(Save(site, Content + "addtemplatecategory", "name", "Category " + Run));
            // The template is filed under the new category through cid, so getcategory for that
            // category must list it.
            string template = Added(Save(site, Content + "addtemplate", "name", "Template " + Run, "templatetext", "Hello", "cid", category));
            // Team 1 is given type 1 plus the new type. The reply's first cell must name the new
            // type.
            Assert.Contains("Type " + Run, Added(Save(site, Content + "alterteamstypes", "id", "1", "typeids", "1," + type)));
            // Renames the priority in place, so the page is searched for the new name rather than
            // for Priority plus the suffix.
            Ok(Save(site, Content + "edit", "type", "priority", "id", priority, "field", "name", "value", "Renamed " + Run));

            string page = Page(site, "configuration/TicketContent/Default.aspx");
            foreach (string shown in new[] { "Type " + Run, "State " + Run, "Renamed " + Run, "Source " + Run, "Field " + Run, "Category " + Run, ">Remote" })
                Assert.Contains(shown, page);
            Assert.Contains("class=\"req\" checked", Page(site, Content + "altertypecustomfields&id=" + type));
            Assert.Contains("Template " + Run, Page(site, Content + "getcategory&id=" + category));

            // Cleanup removes the template before the category it was filed under. The source and
            // type deletes pass id 1 as their replacement, through repl and newid.
            Ok(Save(site, Content + "deltemplate", "id", template));
            Ok(Save(site, Content + "delCat", "id", category));
            Ok(Save(site, Content + "delsource", "sid", source, "repl", "1"));
            Ok(Save(site, Content + "delpriority", "id", priority));
            Ok(Save(site, Content + "delticketstate", "id", state));
            Ok(Save(site, Content + "delcustomfield", "id", field));
            Ok(Save(site, Content + "deltickettype", "id", type, "newid", "1"));
            // The type name vanishing from the page confirms that the type delete went through.
            Assert.DoesNotContain("Type " + Run, Page(site, "configuration/TicketContent/Default.aspx"));
        }

        [Fact]
        public void HelpdeskUsersAndAgentsAreManaged()
        {
            var site = Site.Admin();
            // The list URL answers 302, and its Location is followed to reach the page holding the
            // users table.
            var list = site.Get("configuration/HelpdeskUsers/Default.aspx");
            Assert.Equal(HttpStatusCode.Found, list.StatusCode);
            Assert.Contains("tblusers", Page(site, list.Headers.Location.ToString()));
            foreach (string popup in new[] { "addteam", "addclient", "addadclients", "changeteams", "addpermission", "alterteamstypes&id=1", "copyfromagent&id=1", "transferfromagent&id=1", "uploadhduserimage", "oldwebroles" })
                Assert.Equal(HttpStatusCode.OK, site.Get(Users + popup).StatusCode);

            // One is created with a password and two without. Both carry the suffix in name,
            // username and email, so the name search below finds exactly one.
            string team = Added(Save(site, Users + "addteam", "teamname", "Team " + Run, "color", "#ff0000"));
            string one = Added(Save(site, Users + "addclient", "fullname", "One " + Run, "username", "ONE" + Run, "email", "one" + Run + "@example.com", "password", "Pw-1"));
            string two = Added(Save(site, Users + "addclient", "fullname", "Two " + Run, "username", "TWO" + Run, "email", "two" + Run + "@example.com"));
            Assert.Contains("One " + Run, Page(site, "configuration/HelpdeskUsers/Default.aspx?page=0&name=One+" + Run));

            // The unlicensed edition has one agent licence: the second new agent stays inactive.
            Ok(Save(site, Users + "toggleagent", "id", one, "toagent", "1", "teams", "1;" + team, "leaders", team));
            // For the refused promotion Emsg carries 0. The promote popup and setactive then
            // report the limit.
            Assert.Equal("0", Save(site, Users + "toggleagent", "id", two, "toagent", "1", "teams", "1", "leaders", "").GetProperty("Emsg").GetString());
            Assert.Contains("maximum amount of agent accounts", Page(site, Users + "selectteams&type=promote&uid=" + two));
            Assert.True(Save(site, Users + "setactive", "id", two, "active", "1").GetProperty("Error").GetBoolean());

            // Puts one in team 1 only, with team 1 as leader. The reply's first cell must contain
            // Helpdesk.
            Assert.Contains("Helpdesk", Added(Save(site, Users + "changeteams", "id", one, "teams", "1", "leaders", "1")));
            // The edit returns the new display name as its first cell; namelock is posted as on.
            Assert.Equal("Uno " + Run, Added(Save(site, Users + "editclientdata", "id", one, "displayname", "Uno " + Run, "email", "one" + Run + "@example.com", "namelock", "on", "telephone", "123", "picture", "", "teams", "1", "leaders", "")));
            // Reads the renamed agent's id from the copy popup's option list. It matches the
            // option whose text starts with Uno and the suffix, and yields an empty string if none
            // matches.
            string agent = Regex.Match(Page(site, Users + "copyfromagent&id=" + two), "<option value=\"(\\d+)\">\\s*Uno " + Run).Groups[1].Value;
            // Two first receives a copy from that agent, then a transfer from it.
            Ok(Save(site, Users + "copyfromagent", "id", two, "agentselect", agent));
            Ok(Save(site, Users + "transferfromagent", "id", two, "agentselect", agent));

            // A role is made with only permission 6 switched on, and its edit popup must show
            // permission_6 as checked.
            string role = Added(Save(site, Users + "addpermission", "permissionname", "Role " + Run, "permission6", "on"));
            Assert.Contains("name=\"permission_6\" checked", Page(site, Users + "changepermission&id=" + role));
            // Adds one member name and removes none. The members popup must then list that name as
            // a value.
            Ok(Save(site, Users + "changemembers", "id", role, "newMembers", "CORP\\Jobs", "delMembers", ""));
            Assert.Contains("value=\"CORP\\Jobs\"", Page(site, Users + "changemembers&id=" + role));
            // changerole answers with plain text ok rather than JSON, so it is posted directly
            // instead of through Save.
            Assert.Equal("ok", Site.Text(site.Post(Users + "changerole", new Dictionary<string, string> { ["userid"] = two, ["permissionselect"] = role })));

            // Demoting one back to a user answers with, as Emsg, the agent id read from the popup
            // above.
            Assert.Equal(agent, Save(site, Users + "toggleagent", "id", one, "toagent", "0").GetProperty("Emsg").GetString());
            Ok(Save(site, Users + "delpermission", "id", role));
        }

        [Fact]
        public void TranslationsShowAndSave()
        {
            var site = Site.Admin();
            // Priority 1's translation form must show Low in its lang1 field before saving.
            Assert.Contains("name=\"lang1\" value=\"Low\"", Page(site, "configuration/HdConfigActions.aspx?type=priority&id=1"));
            // Posts lang1 unchanged and a new lang2. The reply's first cell is still Low, and
            // reopening the form must show the saved lang2.
            Assert.Equal("Low", Added(Save(site, "configuration/HdConfigActions.aspx", "__EVENTTARGET", "", "type", "priority", "id", "1", "lang1", "Low", "lang2", "Ulët " + Run)));
            Assert.Contains("name=\"lang2\" value=\"Ulët " + Run + "\"", Page(site, "configuration/HdConfigActions.aspx?type=priority&id=1"));
            // Each other translatable type's form for id 1 must open with status 200.
            foreach (string type in new[] { "tickettype", "ticketstate", "customfield", "scheduletype", "agentteam", "source", "template", "shortcut" })
                Assert.Equal(HttpStatusCode.OK, site.Get("configuration/HdConfigActions.aspx?type=" + type + "&id=1").StatusCode);
        }

        [Fact]
        public void TicketTransferLetsInOnlyWhoMayManageSettings()
        {
            var admin = Site.Admin();
            // The admin is let into both transfer pages.
            Assert.Equal(HttpStatusCode.OK, admin.Get("configuration/TicketTransfer/TicketTransfer.aspx").StatusCode);
            Assert.Equal(HttpStatusCode.OK, admin.Get("configuration/TicketTransfer/TicketTransferActions.aspx").StatusCode);

            // A new session signed in as the helpdesk account; a successful sign-in answers 302.
            var agent = new Site();
            Assert.Equal(HttpStatusCode.Found, agent.SignIn("helpdesk", "Helpdesk-1").StatusCode);
            // Each configuration path, a setup popup included, must redirect that account to
            // noaccess.aspx.
            foreach (string path in new[] { "configuration/TicketTransfer/TicketTransfer.aspx", "configuration/TicketTransfer/TicketTransferActions.aspx", "configuration/HelpdeskSetup/Default.aspx",
                "configuration/TicketContent/Default.aspx", "configuration/HelpdeskUsers/Default.aspx?page=0", "configuration/HdConfigActions.aspx?type=priority&id=1", Setup + "addsla" })
            {
                var response = agent.Get(path);
                Assert.Equal(HttpStatusCode.Found, response.StatusCode);
                Assert.Contains("noaccess.aspx", response.Headers.Location.ToString());
            }
        }

        [Fact]
        public void UserInfoDialogOpensForAUser()
        {
            var site = Site.Admin();
            // A fresh client's id, taken from Added, opens the user info popup, which is
            // recognised by its User data heading.
            string user = Added(Save(site, Users + "addclient", "fullname", "Info " + Run, "username", "INFO" + Run, "email", "info" + Run + "@example.com"));
            Assert.Contains("<h2>User data</h2>", Page(site, Users + "userinfo&id=" + user));
        }
    }
}
