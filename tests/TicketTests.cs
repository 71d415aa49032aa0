/*
 * Integration tests for a running console's helpdesk ticket pages, driven over HTTP as the
 * built-in admin and in places as plain signed-in users. Each change is checked by reading the
 * ticket, preview or history pages back. Requests go through a chain of helpers: Json turns a flat
 * name, value list into a form, posts it and parses the JSON reply. Save and PopupSave also fail
 * the test when Error is true, quoting Emsg. Popup first GETs the popup page so its __VIEWSTATE
 * goes back with the post. NewTicket, Note and Client create test data and return ids taken from
 * Emsg or from the first AddedRows cell.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.Json;
using Xunit;

namespace Console.Tests
{
    /// <summary>
    /// The ticket page of an agent (the built-in admin): the page and its notes, the popups of
    /// helpdesk/HelpdeskActions.aspx and their saves, the actions of helpdesk/HelpdeskActions2.aspx,
    /// the print preview, and a plain user ("enduser") who may not change a ticket.
    /// </summary>
    public class TicketTests
    {
        /// <summary>
        /// One six-hex-character suffix per process, shared by every test here, so the texts each
        /// run creates can be searched for in pages.
        /// </summary>
        private static readonly string Run = Guid.NewGuid().ToString("N").Substring(0, 6);
        private const string HA = "helpdesk/HelpdeskActions.aspx?action=", HA2 = "helpdesk/HelpdeskActions2.aspx?action=";

        /// <summary>
        /// Requires HTTP 200 before returning the text, so a page that fails to open fails right at
        /// the GET.
        /// </summary>
        private static string Page(Site site, string path)
        {
            var response = site.Get(path);
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            return Site.Text(response);
        }

        /// <summary>
        /// Fields alternate name and value, and an odd count makes fields[i + 1] throw. A repeated
        /// name overwrites the earlier value, which lets callers override defaults.
        /// </summary>
        private static JsonElement Json(Site site, string path, string[] fields)
        {
            var form = new Dictionary<string, string>();
            for (int i = 0; i < fields.Length; i += 2)
                form[fields[i]] = fields[i + 1];
            // The reply must be JSON; anything else makes JsonDocument.Parse throw.
            return JsonDocument.Parse(Site.Text(site.Post(path, form))).RootElement;
        }

        /// <summary>Posts the fields (name, value, …) and gives the JSON answer, which must have no error.</summary>
        private static JsonElement Save(Site site, string path, params string[] fields)
        {
            var reply = Json(site, path, fields);
            Assert.False(reply.GetProperty("Error").GetBoolean(), path + ": " + reply.GetProperty("Emsg").GetString());
            return reply;
        }

        /// <summary>Opens a popup and posts its form back with the fields: the save's JSON answer.</summary>
        private static JsonElement Popup(Site site, string path, params string[] fields)
        {
            // The popup's __VIEWSTATE is sent first and the caller's fields after it. A caller
            // field with the same name would replace it in Json's dictionary.
            var all = new List<string> { "__VIEWSTATE", Site.Field(Page(site, path), "__VIEWSTATE") };
            all.AddRange(fields);
            return Json(site, path, all.ToArray());
        }

        private static JsonElement PopupSave(Site site, string path, params string[] fields)
        {
            var reply = Popup(site, path, fields);
            Assert.False(reply.GetProperty("Error").GetBoolean(), path + ": " + reply.GetProperty("Emsg").GetString());
            return reply;
        }

        /// <summary>
        /// The first cell of the first added row; callers use it as the new record's id.
        /// </summary>
        private static string First(JsonElement reply)
        {
            return reply.GetProperty("AddedRows")[0][0].GetString();
        }

        /// <summary>A new ticket with this subject through the new ticket form; its id.</summary>
        private static string NewTicket(Site site, string subject, params string[] fields)
        {
            // Defaults are type 1 and priority 1, with the description wrapped as "<p>About
            // subject</p>", which pages are later searched for. Extra fields come later, so a
            // repeated "ttype" replaces the default, as
            // SavingATicketRetypedAwayFromItsCustomFieldSucceeds does. The new ticket's id comes
            // back in Emsg, not in AddedRows.
            var all = new List<string> { "tsubject", subject, "tdescription", "<p>About " + subject + "</p>", "ttype", "1", "tpriority", "1" };
            all.AddRange(fields);
            return Save(site, "helpdesk/NewTicket.aspx", all.ToArray()).GetProperty("Emsg").GetString();
        }

        /// <summary>A note on the ticket (notetype 1 public, 2 internal); its id.</summary>
        private static string Note(Site site, string tid, string text, string type = "1")
        {
            // The note's id comes back in Emsg.
            return Save(site, HA2 + "sendmessage&tid=" + tid, "note", "<p>" + text + "</p>", "notetype", type).GetProperty("Emsg").GetString();
        }

        private static string Client(Site site, string name)
        {
            return First(PopupSave(site, HA + "addclient", "name", name, "email", name.Replace(" ", ".") + "@example.com"));
        }

        private static Site EndUser()
        {
            // Each call makes a new Site signed in as the fixed enduser account.
            var site = new Site();
            site.SignIn("enduser", "Enduser-1");
            return site;
        }

        [Fact]
        public void TicketPageShowsHeaderUserAndNotesAndTicketNotesGivesTheNotes()
        {
            var site = Site.Admin();
            string user = Client(site, "Viewer " + Run);
            // The new client is set as the person the ticket concerns, so the page must show the
            // client's name.
            string tid = NewTicket(site, "View " + Run, "clientconcerning", user);
            Note(site, tid, "Reply " + Run);

            string page = Page(site, "helpdesk/ticket.aspx?tid=" + tid);
            foreach (string shown in new[] { "#" + tid, "View " + Run, "About View " + Run, "Viewer " + Run, "Reply " + Run })
                Assert.Contains(shown, page);
            string notes = Page(site, "helpdesk/TicketNotes.aspx?tid=" + tid);
            Assert.Contains("Reply " + Run, notes);
            // TicketNotes gives the notes without a full HTML page around them.
            Assert.DoesNotContain("<html", notes);
        }

        [Fact]
        public void EveryTicketPopupOpensWithItsForm()
        {
            var site = Site.Admin();
            string tid = NewTicket(site, "Popups " + Run), nid = Note(site, tid, "Popup note " + Run);
            string category = First(Save(site, "configuration/TicketContent/TicketContentActions.aspx?action=addtemplatecategory", "name", "Cat " + Run));
            string template = First(PopupSave(site, HA + "addnewtemplate", "name", "Tpl " + Run, "text", "Hello", "category", category));
            // The ticket list is loaded before a custom filter is added, the same order the other
            // filter tests keep.
            Page(site, "helpdesk/Tickets.aspx?fid=0");
            string filter = First(PopupSave(site, HA2 + "addcustomfilter&fid=0", "title", "Popup filter " + Run));
            // Some popups read the ticket as tid and others as id, so both query fragments are
            // built.
            string t = "&tid=" + tid, id = "&id=" + tid;
            string[] popups =
            {
                "assigntickets" + id, "assignnewticket", "changetypes" + t, "changepriorities" + t, "changeteams" + t, "renamefiler&fid=" + filter,
                "addasset" + t + "&cid=0", "savefrmticket" + id, "savefrmticket&closing=1" + id, "selectknowledge&new=1", "editnote&id=" + nid,
                "edittickclient" + t, "editnotehistory&id=" + nid, "editdescriptionhistory" + id, "editsubjecthistory" + id, "editdescription" + id,
                "changesla&one=1" + id, "customsla&one=1" + id, "addcustom" + t, "duplicateticket" + id, "addfromoutside" + id, "addassetnewticket" + t,
                "selectclient&single=1" + t, "addccclient" + t, "mergewithaduser", "transferfromuser", "removeccclient" + t, "selectsubscriber", "submitemail",
                "jumptoticket", "selecttemplate&new=1&clientid=0", "edittemplate&id=" + template, "changefooter", "addsubscription&type=1" + id,
                "addmultiplesubscription&type=1" + id, "selectsubscribers&Type=1" + id, "addcustomfollowup" + id, "addmulticustomfollowup", "addclient",
                "settimeworked&nid=" + nid + id, "selectcustomfields&current="
            };
            // Each popup only has to open with HTTP 200 and contain a form.
            foreach (string popup in popups)
                Assert.Contains("<form", Page(site, HA + popup));
            // For the built-in admin, userconfig answers with this text rather than a form.
            Assert.Contains("Built-in admin has all", Page(site, HA + "userconfig"));
            foreach (string popup in new[] { "addcustomfilter&fid=0", "hdfirstrun", "addtask" + t, "mergetickets&ids=" + tid, "merge" + id, "selectticketforevent" + id })
                Assert.Contains("<form", Page(site, HA2 + popup));
        }

        [Fact]
        public void AssignTypePriorityTeamAndStateSavesShowOnTheTicket()
        {
            var site = Site.Admin();
            string type = First(Save(site, "configuration/TicketContent/TicketContentActions.aspx?action=addtickettype", "typename", "Kind " + Run, "defagent", "0", "icon", "a.png", "defteam", "1"));
            string tid = NewTicket(site, "Change " + Run);
            // A new ticket is not yet assigned to the admin, so the agent line below comes from
            // the assign popup.
            Assert.DoesNotContain("Agent: Built-in admin", Page(site, "helpdesk/ticket.aspx?tid=" + tid));

            // Agent id 1 is the built-in admin, as the agent name shown afterwards confirms.
            PopupSave(site, HA + "assigntickets&id=" + tid, "agentid", "1", "subscr", "0", "subscr2", "0");
            PopupSave(site, HA + "changetypes&tid=" + tid, "typeid", type);
            PopupSave(site, HA + "changepriorities&tid=" + tid, "priority", "3");
            PopupSave(site, HA + "changeteams&tid=" + tid, "teamid", "1");
            string page = Page(site, "helpdesk/ticket.aspx?tid=" + tid);
            Assert.Contains("Agent: Built-in admin", page);
            // The regex lets other attributes sit between the class and the tag's end.
            Assert.Matches("class=\"Ctype\"[^>]*>Kind " + Run, page);
            Assert.Matches("class=\"Cteam\"[^>]*>Helpdesk", page);

            // The full ticket form sets state 3, which the page then shows as In Progress.
            PopupSave(site, HA + "savefrmticket&id=" + tid, "tid", tid, "agent", "1", "priority", "3", "state", "3", "team", "1", "ttype", type,
                "editfrmsubscribers", "", "customfields", "", "customfieldsIndependant", "", "deletedCustomFields", "");
            Assert.Matches("class=\"Cstate ticketstate\"[^>]*>In Progress", Page(site, "helpdesk/ticket.aspx?tid=" + tid));
        }

        [Fact]
        public void AssignDialogOffersTheTeamTabToWhoMayNotSeeAllTeams()
        {
            const string Users = "configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=";
            var admin = Site.Admin();
            var user = new Site();
            // The first sign-in happens before the role changes. The second, after changerole,
            // fetches the popup in a session begun under the new role.
            user.SignIn("workshop", "Workshop-1");
            // the helpdesk account is made the one active agent (its licence is given back below); workshop is in none of its teams
            NotificationTextTests.Agent(admin, out string agent, out _, out _);
            string role = First(Save(admin, Users + "addpermission", "permissionname", "Tickets " + Run, "permission29", "on"));
            try
            {
                // Perform Ticket Actions only, not full access to all tickets
                string workshop = Save(admin, HA + "getclients&s=workshop").GetProperty("AddedRows").EnumerateArray().First(u => u[3].GetString() == "workshop")[0].GetString();
                // changerole answers with exactly "ok".
                Assert.Equal("ok", Site.Text(admin.Post(Users + "changerole", new Dictionary<string, string> { ["userid"] = workshop, ["permissionselect"] = role })));
                user.SignIn("workshop", "Workshop-1");
                Assert.Contains("My teams", Page(user, HA + "assignnewticket"));
            }
            finally
            {
                // The finally block gives the agent back and deletes the role even when an
                // assertion above fails.
                NotificationTextTests.Inactive(admin, agent);
                Save(admin, Users + "delpermission", "id", role);
            }
        }

        [Fact]
        public void NoteAndDescriptionEditsKeepHistoryAndTimeWorkedAndFollowUpAreSaved()
        {
            var site = Site.Admin();
            string tid = NewTicket(site, "Edit " + Run), nid = Note(site, tid, "Draft " + Run);
            PopupSave(site, HA + "editnote&id=" + nid, "id", nid, "text", "<p>Final " + Run + "</p>");
            PopupSave(site, HA + "editdescription&id=" + tid, "id", tid, "subject", "Renamed " + Run, "text", "<p>Better " + Run + "</p>");
            // 0 days, 1 hour and 30 minutes come back as 90 in the second cell: 60 + 30.
            Assert.Equal("90", PopupSave(site, HA + "settimeworked&id=" + tid + "&nid=" + nid, "days", "0", "hours", "1", "minutes", "30").GetProperty("AddedRows")[0][1].GetString());
            PopupSave(site, HA + "addcustomfollowup&id=" + tid, "custfol", "5");

            string page = Page(site, "helpdesk/ticket.aspx?tid=" + tid);
            foreach (string shown in new[] { "Final " + Run, "Renamed " + Run, "Better " + Run, "Follow up: 5 days" })
                Assert.Contains(shown, page);
            // The draft text must be gone from the ticket but kept in the note's history, and the
            // first description kept in the description history.
            Assert.DoesNotContain("Draft " + Run, page);
            Assert.Contains("Draft " + Run, Page(site, HA + "editnotehistory&id=" + nid));
            Assert.Contains("About Edit " + Run, Page(site, HA + "editdescriptionhistory&id=" + tid));
        }

        [Fact]
        public void CcUsersSubscribersAndADuplicateAreSaved()
        {
            var site = Site.Admin();
            string tid = NewTicket(site, "Copy " + Run), cc = Client(site, "Copied " + Run);
            PopupSave(site, HA + "addccclient&tid=" + tid, "clientid", cc);
            Assert.Contains("Copied " + Run, Page(site, "helpdesk/ticket.aspx?tid=" + tid));
            // Subscription type 3 for agent 1 returns the agent's name in the third cell of the
            // row.
            Assert.Equal("Built-in admin", PopupSave(site, HA + "addsubscription&type=3&id=" + tid, "agentid", "1").GetProperty("AddedRows")[0][2].GetString());

            // dupccusers is on, so the copy must show the CC client as well; the copy's id comes
            // back in Emsg.
            string copy = PopupSave(site, HA + "duplicateticket&id=" + tid, "subject", "Twin " + Run, "duplicatedescription", "<p>Twin</p>", "clientforcopydata", "0",
                "agentforcopy", "1", "type", "1", "state", "2", "priority", "1", "team", "1", "dupccusers", "on").GetProperty("Emsg").GetString();
            string twin = Page(site, "helpdesk/ticket.aspx?tid=" + copy);
            Assert.Contains("Twin " + Run, twin);
            Assert.Contains("Copied " + Run, twin);

            // Removing the CC client must take the name off the original ticket.
            PopupSave(site, HA + "removeccclient&tid=" + tid, "clients", cc);
            Assert.DoesNotContain("Copied " + Run, Page(site, "helpdesk/ticket.aspx?tid=" + tid));
        }

        [Fact]
        public void FilterRenameTaskAndMergeOnTheSecondActionsPage()
        {
            var site = Site.Admin();
            Page(site, "helpdesk/Tickets.aspx?fid=0");
            string filter = First(PopupSave(site, HA2 + "addcustomfilter&fid=0", "title", "Kept " + Run));
            PopupSave(site, HA + "renamefiler&fid=" + filter, "newtitle", "Renamed filter " + Run);
            // The renamed filter is opened by its id through the ff parameter.
            Assert.Contains("Renamed filter " + Run, Page(site, "helpdesk/Tickets.aspx?ff=" + filter));

            string tid = NewTicket(site, "Parent " + Run), child = NewTicket(site, "Child " + Run);
            // Today's date in day/month/year form, used as both the start and end day of a task
            // from 10:00 to 11:00.
            string day = DateTime.Today.ToString("dd/MM/yyyy");
            PopupSave(site, HA2 + "addtask&tid=" + tid, "title", "Visit " + Run, "description", "go", "agents", "1", "date", day, "txtStart", "10:00",
                "enddate", day, "txtEnd", "11:00", "reminder", "15", "scheduletype", "1", "schedulestate", "-1");
            // ids joins both tickets with "-", and parentid picks which one survives. The parent
            // must then show the child's description.
            PopupSave(site, HA2 + "mergetickets&ids=" + tid + "-" + child, "parentid", tid, "mergestatus", "3");
            string page = Page(site, "helpdesk/ticket.aspx?tid=" + tid);
            Assert.Contains("Visit " + Run, page);
            Assert.Contains("About Child " + Run, page);
        }

        [Fact]
        public void PrintPreviewShowsInternalNotesOnlyToAgents()
        {
            var user = EndUser();
            string tid = NewTicket(user, "Print " + Run);
            var agent = Site.Admin();
            Note(agent, tid, "Public " + Run);
            // Notetype 2 is internal, so the user's preview must omit it while the agent's shows
            // it.
            Note(agent, tid, "Secret " + Run, "2");

            string mine = Page(user, "helpdesk/PrintPreview.aspx?tid=" + tid);
            Assert.Contains("Public " + Run, mine);
            Assert.DoesNotContain("Secret " + Run, mine);
            Assert.Contains("Secret " + Run, Page(agent, "helpdesk/PrintPreview.aspx?tid=" + tid));
        }

        [Fact]
        public void PlainUserMayNotChangeATicket()
        {
            var user = EndUser();
            string tid = NewTicket(user, "Own " + Run);
            // Popup is used rather than PopupSave because this save is expected to fail, with
            // ErrorType "known".
            var reply = Popup(user, HA + "changetypes&tid=" + tid, "typeid", "1");
            Assert.True(reply.GetProperty("Error").GetBoolean());
            Assert.Equal("known", reply.GetProperty("ErrorType").GetString());
            // A ticket made by the admin, opened by the plain user, must show neither its subject
            // nor its description.
            string other = Page(user, "helpdesk/ticket.aspx?tid=" + NewTicket(Site.Admin(), "Other " + Run));
            Assert.DoesNotContain("About Other " + Run, other);
            Assert.DoesNotContain("Other " + Run, other);
        }

        [Fact]
        public void SavesRefuseWhatIsWrong()
        {
            var site = Site.Admin();
            string tid = NewTicket(site, "Faults " + Run);
            Page(site, "helpdesk/Tickets.aspx?fid=0");
            // The test expects #999999 to name no ticket. An existing number returns the ticket id
            // in Emsg.
            Assert.Equal("This ticket does not exist", Popup(site, HA + "jumptoticket", "ticknr", "#999999").GetProperty("Emsg").GetString());
            Assert.Equal(tid, PopupSave(site, HA + "jumptoticket", "ticknr", "#" + tid).GetProperty("Emsg").GetString());
            string filter = First(PopupSave(site, HA2 + "addcustomfilter&fid=0", "title", "Untitled " + Run));
            // A title or client name of a single space is refused.
            Assert.True(Popup(site, HA + "renamefiler&fid=" + filter, "newtitle", " ").GetProperty("Error").GetBoolean());
            Assert.True(Popup(site, HA + "addclient", "name", " ", "email", "").GetProperty("Error").GetBoolean());
        }

        [Fact]
        public void PrintPreviewShowsTheDateOfEachEvent()
        {
            var site = Site.Admin();
            string tid = NewTicket(site, "Planned " + Run);
            DateTime day = CalendarTests.NewMonday();
            Assert.False(CalendarTests.Save(site, "scheduleinfo", day, new Dictionary<string, string> { ["title"] = "Visit " + Run, ["ticketid"] = tid }).GetProperty("Error").GetBoolean());
            string page = Page(site, "helpdesk/PrintPreview.aspx?tid=" + tid);
            // The preview must show the event's year followed by 09:30 at the end of a div.
            Assert.Contains(day.Year + " 09:30</div>", page);
        }

        [Fact]
        public void SavingATicketRetypedAwayFromItsCustomFieldSucceeds()
        {
            var site = Site.Admin();
            const string content = "configuration/TicketContent/TicketContentActions.aspx?action=";
            string type = First(Save(site, content + "addtickettype", "typename", "Linked " + Run, "defagent", "0", "icon", "a.png", "defteam", "1"));
            string field = First(Save(site, content + "addcustomfield", "name", "Room " + Run, "labeltext", "Where", "type", "0"));
            // Links the new custom field to the new type, selected but not required.
            Save(site, content + "altertypecustomfields", "id", type, "fieldsJSON", "{\"custom_" + field + "\":{\"id\":" + field + ",\"selected\":true,\"required\":false,\"order\":1}}");
            string tid = NewTicket(site, "Retyped " + Run, "ttype", type, "customfields", field, "c_" + field, "Hall " + Run);

            // The ticket is saved back to type 1 while still sending the field's value. Reaching
            // state 3 (In Progress) shows the save went through.
            PopupSave(site, HA + "savefrmticket&id=" + tid, "tid", tid, "agent", "1", "priority", "1", "state", "3", "team", "1", "ttype", "1",
                "editfrmsubscribers", "", "customfields", field, "c_" + field, "Hall " + Run, "customfieldsIndependant", "", "deletedCustomFields", "");
            Assert.Matches("class=\"Cstate ticketstate\"[^>]*>In Progress", Page(site, "helpdesk/ticket.aspx?tid=" + tid));
        }
    }
}
