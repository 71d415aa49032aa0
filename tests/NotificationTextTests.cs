/*
 * Checks the entries that an agent's bell data from RefreshCache.aspx holds after the admin
 * changes a ticket tied to that agent. Agent makes the helpdesk account an active agent, signs it
 * in and returns its ids and name. Bell picks the entry for one ticket and flattens five of its
 * fields into an array. Each test compares that array after every admin action and deactivates the
 * agent in finally. Save, Page and NewTicket come from HelpdeskTests through the static import.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Xunit;
using static Console.Tests.HelpdeskTests;

namespace Console.Tests
{
    /// <summary>
    /// The notification bell's texts: what an agent's bell data (helpdesk/RefreshCache.aspx) carries
    /// of the changes another agent (the built-in admin) makes on his tickets.
    /// </summary>
    public class NotificationTextTests
    {
        /// <summary>
        /// Suffix that keeps ticket subjects and names from different runs apart.
        /// </summary>
        private static readonly string Run = Guid.NewGuid().ToString("N").Substring(0, 6);
        private const string HA = "helpdesk/HelpdeskActions.aspx?action=";
        private const string Users = "configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=";

        /// <summary>Opens a popup and posts its form back with the fields.</summary>
        private static JsonElement Popup(Site site, string path, params string[] fields)
        {
            // Fetches the popup page only to read its __VIEWSTATE, then posts that pair ahead of
            // the given fields.
            return Save(site, path, new[] { "__VIEWSTATE", Site.Field(Page(site, path), "__VIEWSTATE") }.Concat(fields).ToArray());
        }

        /// <summary>
        /// The "helpdesk" account, made an agent of the Helpdesk team the first time and made active (the
        /// unlicensed edition's one agent licence, which the test gives back with Inactive): signed in; its user
        /// id, agent id and name.
        /// </summary>
        internal static Site Agent(Site admin, out string user, out string id, out string name)
        {
            new Site().SignIn("helpdesk", "Helpdesk-1");
            // Every search row whose fourth cell is "helpdesk" is toggled into an agent of team 1.
            // If the search returns no such row, the loop does nothing.
            foreach (JsonElement client in Save(admin, HA + "getclients&hdusersonly=1&s=helpdesk").GetProperty("AddedRows").EnumerateArray().Where(u => u[3].GetString() == "helpdesk"))
                Save(admin, Users + "toggleagent", "id", client[0].GetString(), "toagent", "1", "teams", "1", "leaders", "");
            // The user id is the first cell of the match in the unrestricted client search.
            user = Save(admin, HA + "getclients&s=helpdesk").GetProperty("AddedRows").EnumerateArray().First(u => u[3].GetString() == "helpdesk")[0].GetString();
            // A raw Post is used so that a refusal does not fail the test.
            admin.Post(Users + "setactive", new Dictionary<string, string> { ["id"] = user, ["active"] = "1" }); // refused when already active
            // The assign popup is posted with agent ids 1 to 99. In its answer, the row whose
            // third cell is "helpdesk" holds the agent id in the first cell and the name in the
            // second.
            JsonElement agent = Popup(admin, HA + "assignnewticket", "agentid", string.Join(",", Enumerable.Range(1, 99))).GetProperty("AddedRows").EnumerateArray().First(a => a[2].GetString() == "helpdesk");
            id = agent[0].GetString();
            name = agent[1].GetString();
            // Signs the agent in only after the account is active.
            var site = new Site();
            site.SignIn("helpdesk", "Helpdesk-1");
            return site;
        }

        internal static void Inactive(Site admin, string user)
        {
            Save(admin, Users + "setactive", "id", user, "active", "0");
        }

        /// <summary>The agent's bell: the kind of change told of ticket tid, with the fields its text reads.</summary>
        private static string[] Bell(Site agent, string tid)
        {
            // Notifications is an object. The first of its values whose TicketID matches, in the
            // object's order, is used.
            JsonElement n = JsonDocument.Parse(Page(agent, "helpdesk/RefreshCache.aspx")).RootElement.GetProperty("Notifications").EnumerateObject()
                .Select(p => p.Value).First(v => v.GetProperty("TicketID").GetInt32().ToString() == tid);
            // The array order is TypeID, ActionName, IconColor, Action, Type. Type is read with
            // ToString rather than GetString.
            return new[] { n.GetProperty("TypeID").GetInt32().ToString(), n.GetProperty("ActionName").GetString(), n.GetProperty("IconColor").GetString(), n.GetProperty("Action").GetString(), n.GetProperty("Type").ToString() };
        }

        [Fact]
        public void AStateAndAPriorityChangeShowTheirNameAndColour()
        {
            var admin = Site.Admin();
            var agent = Agent(admin, out string user, out string id, out string name);
            try
            {
                string tid = NewTicket(admin, "Bell text " + Run, "agentassign", id);
                Save(admin, "helpdesk/HelpdeskActions2.aspx?action=changestates&ids=" + tid, "state", "3");
                // Each array is compared whole, so every slot the change leaves empty must stay
                // empty.
                Assert.Equal(new[] { "1", "In Progress", "background-color: #ff9900; color: #ffffff;", "", "" }, Bell(agent, tid));
                Popup(admin, HA + "changepriorities&id=" + tid, "priority", "3");
                Assert.Equal(new[] { "3", "High", "#ff3333", "", "" }, Bell(agent, tid));
            }
            finally { Inactive(admin, user); }
        }

        [Fact]
        public void ANewADuplicatedAndAMergedTicketShowTheirTexts()
        {
            var admin = Site.Admin();
            var agent = Agent(admin, out string user, out string id, out string name);
            try
            {
                string tid = NewTicket(admin, "Bell new " + Run, "agentassign", id);
                Assert.Equal(new[] { "31", name, "", "", "" }, Bell(agent, tid));
                // The duplicate's answer carries the new ticket's id in Emsg.
                string copy = Popup(admin, HA + "duplicateticket&id=" + tid, "subject", "Bell copy " + Run, "duplicatedescription", "<p>Copy</p>", "clientforcopydata", "0",
                    "agentforcopy", id, "type", "1", "state", "2", "priority", "1", "team", "1").GetProperty("Emsg").GetString();
                // The original's entry names the copy in Action, and the copy's own entry names
                // the original.
                Assert.Equal(new[] { "38", "", "", copy, "" }, Bell(agent, tid));
                Assert.Equal(new[] { "39", "", "", tid, "" }, Bell(agent, copy));
                // Both ids are joined with "-", and the original is the parent.
                Popup(admin, "helpdesk/HelpdeskActions2.aspx?action=mergetickets&ids=" + tid + "-" + copy, "parentid", tid, "mergestatus", "-1");
                // After the merge, the merged-in ticket appears in Type.
                Assert.Equal(new[] { "9", "", "", "", copy }, Bell(agent, tid));
            }
            finally { Inactive(admin, user); }
        }

        [Fact]
        public void AnUnassignAndTheTicketsUserAndCcUsersShowTheirTexts()
        {
            var admin = Site.Admin();
            var agent = Agent(admin, out string user, out string id, out string name);
            try
            {
                // The end user signs in once before being looked up in the client search.
                new Site().SignIn("enduser", "Enduser-1");
                JsonElement client = Save(admin, HA + "getclients&s=enduser").GetProperty("AddedRows").EnumerateArray().First(u => u[3].GetString() == "enduser");
                string cid = client[0].GetString(), cname = client[1].GetString();
                string tid = NewTicket(admin, "Bell users " + Run);
                // The agent is subscribed rather than assigned, so that the bell still covers this
                // ticket.
                Popup(admin, HA + "addsubscription&id=" + tid, "agentid", id, "type", "1");
                Assert.Equal("32", Bell(agent, tid)[0]);
                Popup(admin, HA + "selectclient&tid=" + tid, "clientid", cid);
                Assert.Equal(new[] { "25", "", "", "", "" }, Bell(agent, tid));
                Popup(admin, HA + "addccclient&id=" + tid, "cctoadd", cid);
                // Adding the end user as a CC user puts that user's name in both IconColor and
                // Action, and the user id in Type.
                Assert.Equal(new[] { "41", "", cname, cname, cid }, Bell(agent, tid));
                Save(admin, HA + "deleteccuser&tid=" + tid + "&uid=" + user); // not a CC user: nothing changes
                Assert.Equal(new[] { "41", "", cname, cname, cid }, Bell(agent, tid));
                Popup(admin, HA + "removeccclient&tid=" + tid, "clients", cid);
                Assert.Equal(new[] { "40", "", cname, cname, cid }, Bell(agent, tid));
                // Assigning the admin makes ActionName hold the admin's name. That name is then
                // expected in the unassign entry.
                Save(admin, HA + "assignone&id=" + tid);
                string admins = Bell(agent, tid)[1];
                Assert.NotEqual("", admins);
                Save(admin, HA + "unassign&id=" + tid);
                Assert.Equal(new[] { "35", admins, "", "", "" }, Bell(agent, tid));
                Save(admin, HA + "unassign&id=" + tid); // no agent left: nothing changes
                Assert.Equal(new[] { "35", admins, "", "", "" }, Bell(agent, tid));
            }
            finally { Inactive(admin, user); }
        }

        [Fact]
        public void ATaskAddedAndRemovedAndACustomFieldAddedShowTheirTexts()
        {
            var admin = Site.Admin();
            var agent = Agent(admin, out string user, out string id, out string name);
            try
            {
                string tid = NewTicket(admin, "Bell task " + Run, "agentassign", id), day = DateTime.Today.ToString("dd/MM/yyyy");
                string task = Popup(admin, "helpdesk/HelpdeskActions2.aspx?action=addtask&tid=" + tid, "title", "Visit " + Run, "description", "", "agents", "1", "date", day,
                    "txtStart", "10:00", "enddate", day, "txtEnd", "11:00", "reminder", "15", "scheduletype", "1", "schedulestate", "-1").GetProperty("AddedRows")[0][0].GetString();
                Assert.Equal(new[] { "8", "", "", "Visit " + Run, "" }, Bell(agent, tid));
                Save(admin, HA + "removetask&schedid=" + task);
                Assert.Equal(new[] { "44", "", "", "Visit " + Run, "" }, Bell(agent, tid));
                string field = Save(admin, "configuration/TicketContent/TicketContentActions.aspx?action=addcustomfield", "name", "Field " + Run, "labeltext", "Where", "type", "0")
                    .GetProperty("AddedRows")[0][0].GetString();
                Popup(admin, HA + "addcustom&tid=" + tid, "fieldid", field);
                Assert.Equal(new[] { "16", "Field " + Run, "", "", "" }, Bell(agent, tid));
                // removing the task or adding the field again changes nothing, and leaves no history row
                Func<int> history = () => int.Parse(System.Text.RegularExpressions.Regex.Match(Page(admin, "helpdesk/Ticket.aspx?tid=" + tid), "id=\"historycount\">(\\d+)<").Groups[1].Value);
                // The count is taken before the repeat calls, so that they must add no rows.
                int rows = history();
                Save(admin, HA + "removetask&schedid=" + task);
                Popup(admin, HA + "addcustom&tid=" + tid, "fieldid", field);
                Assert.Equal(rows, history());
            }
            finally { Inactive(admin, user); }
        }

        [Fact]
        public void AFollowUpAndAnAssetAddedAndRemovedShowTheirFlagAndIcon()
        {
            var admin = Site.Admin();
            var agent = Agent(admin, out string user, out string id, out string name);
            try
            {
                string tid = NewTicket(admin, "Bell follow up " + Run, "agentassign", id);
                Popup(admin, HA + "addcustomfollowup&id=" + tid, "custfol", "5");
                // Following up 5 days ahead gives orange with Action "1" and 5 in Type, while -3
                // gives blue with Action "0" and an empty Type.
                Assert.Equal(new[] { "10", "", "orange", "1", "5" }, Bell(agent, tid));
                Popup(admin, HA + "addcustomfollowup&id=" + tid, "custfol", "-3");
                Assert.Equal(new[] { "10", "", "blue", "0", "" }, Bell(agent, tid));
                string asset = AssetForm.Unique("PC"), assetid = AssetForm.Create(admin, asset);
                // The asset id is posted in the agentid field.
                Popup(admin, HA + "addasset&tid=" + tid + "&cid=0", "agentid", assetid);
                Assert.Equal(new[] { "7", asset, "windows10.png", asset, assetid }, Bell(agent, tid));
                Save(admin, HA + "delasset&tid=" + tid + "&assetid=" + assetid);
                Assert.Equal(new[] { "14", asset, "windows10.png", asset, assetid }, Bell(agent, tid));
            }
            finally { Inactive(admin, user); }
        }

        [Fact]
        public void ANoteEditAndItsTimeWorkedShowTheirTexts()
        {
            var admin = Site.Admin();
            var agent = Agent(admin, out string user, out string id, out string name);
            try
            {
                string tid = NewTicket(admin, "Bell note " + Run, "agentassign", id);
                // sendmessage answers with the new note's id in Emsg.
                string nid = Save(admin, "helpdesk/HelpdeskActions2.aspx?action=sendmessage&tid=" + tid, "note", "<p>Draft</p>", "notetype", "1").GetProperty("Emsg").GetString();
                Bell(agent, tid);
                Popup(admin, HA + "editnote&id=" + nid, "id", nid, "text", "<p>Final</p>");
                Assert.Equal(new[] { "22", "", "", "", "" }, Bell(agent, tid));
                Popup(admin, HA + "settimeworked&id=" + tid + "&nid=" + nid, "days", "1", "hours", "2", "minutes", "5");
                // The time worked comes back as one string joined with &nbsp;, and the ticket page
                // shows the same string.
                Assert.Equal(new[] { "47", "", "", "1&nbsp;days&nbsp;2&nbsp;hours&nbsp;5&nbsp;minutes", "" }, Bell(agent, tid));
                Assert.Contains("<span>1&nbsp;days&nbsp;2&nbsp;hours&nbsp;5&nbsp;minutes</span>", Page(admin, "helpdesk/ticket.aspx?tid=" + tid));
                Popup(admin, HA + "settimeworked&id=" + tid + "&nid=" + nid, "remove", "on");
                Assert.Equal(new[] { "48", "", "", "", "" }, Bell(agent, tid));
            }
            finally { Inactive(admin, user); }
        }
    }
}
