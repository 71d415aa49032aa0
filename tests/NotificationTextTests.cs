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
        private static readonly string Run = Guid.NewGuid().ToString("N").Substring(0, 6);
        private const string HA = "helpdesk/HelpdeskActions.aspx?action=";
        private const string Users = "configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=";

        /// <summary>Opens a popup and posts its form back with the fields.</summary>
        private static JsonElement Popup(Site site, string path, params string[] fields)
        {
            return Save(site, path, new[] { "__VIEWSTATE", Site.Field(Page(site, path), "__VIEWSTATE") }.Concat(fields).ToArray());
        }

        /// <summary>
        /// The "helpdesk" account, made an agent of the Helpdesk team the first time and made active (the
        /// unlicensed edition's one agent licence, which the test gives back with Inactive): signed in; its user
        /// id, agent id and name.
        /// </summary>
        private static Site Agent(Site admin, out string user, out string id, out string name)
        {
            new Site().SignIn("helpdesk", "Helpdesk-1");
            foreach (JsonElement client in Save(admin, HA + "getclients&hdusersonly=1&s=helpdesk").GetProperty("AddedRows").EnumerateArray().Where(u => u[3].GetString() == "helpdesk"))
                Save(admin, Users + "toggleagent", "id", client[0].GetString(), "toagent", "1", "teams", "1", "leaders", "");
            user = Save(admin, HA + "getclients&s=helpdesk").GetProperty("AddedRows").EnumerateArray().First(u => u[3].GetString() == "helpdesk")[0].GetString();
            admin.Post(Users + "setactive", new Dictionary<string, string> { ["id"] = user, ["active"] = "1" }); // refused when already active
            JsonElement agent = Popup(admin, HA + "assignnewticket", "agentid", string.Join(",", Enumerable.Range(1, 99))).GetProperty("AddedRows").EnumerateArray().First(a => a[2].GetString() == "helpdesk");
            id = agent[0].GetString();
            name = agent[1].GetString();
            var site = new Site();
            site.SignIn("helpdesk", "Helpdesk-1");
            return site;
        }

        private static void Inactive(Site admin, string user)
        {
            Save(admin, Users + "setactive", "id", user, "active", "0");
        }

        /// <summary>The agent's bell: the kind of change told of ticket tid, with the fields its text reads.</summary>
        private static string[] Bell(Site agent, string tid)
        {
            JsonElement n = JsonDocument.Parse(Page(agent, "helpdesk/RefreshCache.aspx")).RootElement.GetProperty("Notifications").EnumerateObject()
                .Select(p => p.Value).First(v => v.GetProperty("TicketID").GetInt32().ToString() == tid);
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
                string copy = Popup(admin, HA + "duplicateticket&id=" + tid, "subject", "Bell copy " + Run, "duplicatedescription", "<p>Copy</p>", "clientforcopydata", "0",
                    "agentforcopy", id, "type", "1", "state", "2", "priority", "1", "team", "1").GetProperty("Emsg").GetString();
                Assert.Equal(new[] { "38", "", "", copy, "" }, Bell(agent, tid));
                Assert.Equal(new[] { "39", "", "", tid, "" }, Bell(agent, copy));
                Popup(admin, "helpdesk/HelpdeskActions2.aspx?action=mergetickets&ids=" + tid + "-" + copy, "parentid", tid, "mergestatus", "-1");
                Assert.Equal(new[] { "9", "", "", "", copy }, Bell(agent, tid));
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
                string nid = Save(admin, "helpdesk/HelpdeskActions2.aspx?action=sendmessage&tid=" + tid, "note", "<p>Draft</p>", "notetype", "1").GetProperty("Emsg").GetString();
                Bell(agent, tid);
                Popup(admin, HA + "editnote&id=" + nid, "id", nid, "text", "<p>Final</p>");
                Assert.Equal(new[] { "22", "", "", "", "" }, Bell(agent, tid));
                Popup(admin, HA + "settimeworked&id=" + tid + "&nid=" + nid, "days", "1", "hours", "2", "minutes", "5");
                Assert.Equal(new[] { "47", "", "", "1&nbsp;days&nbsp;2&nbsp;hours&nbsp;5&nbsp;minutes", "" }, Bell(agent, tid));
                Assert.Contains("<span>1&nbsp;days&nbsp;2&nbsp;hours&nbsp;5&nbsp;minutes</span>", Page(admin, "helpdesk/ticket.aspx?tid=" + tid));
                Popup(admin, HA + "settimeworked&id=" + tid + "&nid=" + nid, "remove", "on");
                Assert.Equal(new[] { "48", "", "", "", "" }, Bell(agent, tid));
            }
            finally { Inactive(admin, user); }
        }
    }
}
