using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using GARTATRO.Controllers;
using GARTATRO.Enums;
using GARTATRO.Models;
using GARTATRO.WS.Exclude;
using LS.Exceptions;

namespace GARTATRO.WS
{
    public partial class HelpdeskActions
    {
        // The saves of the popups of helpdesk/HelpdeskActions.aspx, when their form is posted back
        private static readonly Dictionary<string, Action> popupSaves = new Dictionary<string, Action>
        {
            { "assigntickets", () => Reply(AssignTickets) }, { "changetypes", () => Reply(ChangeTypes) }, { "changepriorities", () => Reply(ChangePriorities) },
            { "changeteams", () => Reply(ChangeTeams) }, { "renamefiler", () => Reply(RenameFilter) }, { "addasset", () => Reply(AddAssets) },
            { "savefrmticket", UpdateTicket }, { "editnote", () => Reply(EditNote) }, { "edittickclient", SaveUserProfile },
            { "changesla", () => Reply(ChangeSla) }, { "customsla", () => Reply(CustomSla) }, { "addcustom", () => Reply(AddCustomField) },
            { "duplicateticket", () => Reply(DuplicateTicket) }, { "addfromoutside", () => Reply(AddCcUsers) }, { "addccclient", () => Reply(AddCcUsers) },
            { "selectclient", () => Reply(SelectClient) }, { "removeccclient", () => Reply(RemoveCcUsers) }, { "submitemail", () => Reply(SubmitEmail) },
            { "jumptoticket", () => Reply(JumpToTicket) }, { "selecttemplate", () => Reply(SelectTemplate) }, { "addnewtemplate", () => Reply(SaveTemplate) },
            { "edittemplate", () => Reply(SaveTemplate) }, { "changefooter", () => Reply(ChangeFooter) }, { "addsubscription", () => Reply(AddSubscriptions) },
            { "addmultiplesubscription", () => Reply(AddSubscriptions) }, { "addcustomfollowup", () => Reply(SetFollowUp) }, { "addmulticustomfollowup", () => Reply(SetFollowUp) },
            { "addclient", () => Reply(AddClient) }, { "editdescription", () => Reply(EditDescription) }, { "settimeworked", () => Reply(SetTimeWorked) },
            { "selectcustomfields", () => Reply(r => r.Emsg = HttpContext.Current.Request["customfieldsshown"] ?? "") },
            { "assignnewticket", () => Reply(r => PickAgents(r, agent => agent["userid"].ToString())) }, { "selectsubscriber", () => Reply(r => PickAgents(r, agent => Req("subscr"))) },
            { "addassetnewticket", () => Reply(PickAssets) }, { "selectknowledge", () => Reply(PickArticle) }, { "mergewithaduser", () => Reply(SelectClient) },
            { "transferfromuser", () => Reply(SelectClient) }
        };

        // The calls of the ticket pages' scripts
        private static readonly Dictionary<string, Action> scriptCalls = new Dictionary<string, Action>
        {
            { "checkticketagent", () => Reply(CheckTicketAgent) }, { "assignone", () => Reply(AssignOne) }, { "unassign", () => Reply(Unassign) },
            { "deleteccuser", () => Reply(RemoveCcUsers) }, { "delasset", () => Reply(DeleteAsset) }, { "deleteattachment", () => Reply(DeleteAttachment) },
            { "deletesingleattachment", () => Reply(DeleteAttachment) }, { "removetask", () => Reply(RemoveTask) }, { "getassets", () => Reply(GetAssets) },
            { "getclients", () => Reply(GetClients) }, { "selectmergeable", () => Reply(SelectMergeable) }, { "getattachement", GetAttachment },
            { "exporttickets", ExportTickets }, { "getfooterattachement", GetFooterAttachment },
            { "alltickets", () => AllTickets(HttpContext.Current.Request["currenttickets"] != null) }, { "customfilterjson", WriteCustomFilterJson },
            { "ticketagentinfo", WriteTicketAgentInfo }, { "ticketcounts", WriteTicketCounts }, { "dismissreminder", () => DismissReminderFromRequest(false, 0) },
            { "snoozereminder", () => Reply(r => EventReminderController.SnoozeReminder(int.Parse(Req("eid")), User.Current().AgentID, int.Parse(Req("snoozeduration")))) },
            { "dismisseventinfo", () => Reply(r => EventReminderController.DismissEventInfo(int.Parse(Req("eid")), User.Current().AgentID)) }
        };

        /// <summary>
        /// What helpdesk/HelpdeskActions.aspx does besides showing a popup: the save of a popup whose
        /// form is posted back, or a call of the ticket pages' scripts. Either answers (JSON, or the
        /// file) and ends the response; any other request shows its popup.
        /// </summary>
        public static void Load(object sender, EventArgs e)
        {
            HttpContext c = HttpContext.Current;
            string action = c.Request["action"] ?? "";
            Action work;
            if (!(((Page)c.Handler).IsPostBack && popupSaves.TryGetValue(action, out work)) && !scriptCalls.TryGetValue(action, out work))
                return;
            work();
            c.Response.End();
        }

        #region Helpers

        /// <summary>
        /// Runs a worker and writes its answer; a failure becomes the answer's error message.
        /// </summary>
        internal static void Reply(Action<JsReturnObject> work)
        {
            JsReturnObject ret = new JsReturnObject();
            try
            {
                work(ret);
            }
            catch (Exception ex)
            {
                if (ex is CustomException)
                    ret.ErrorType = "known";
                else
                    ErrorLogging.LogToFile(ex, "");
                ret.Error = true;
                ret.Emsg = ex.Message;
            }
            HttpContext.Current.Response.Write(ret.GetJson());
        }

        /// <summary>
        /// Stops with a message unless the signed-in user may do what is asked.
        /// </summary>
        internal static void Need(bool allowed)
        {
            if (!allowed)
                throw new CustomException(Tr.Do("You do not have the rights to do this"));
        }

        internal static string Req(string name)
        {
            return HttpContext.Current.Request[name] ?? "";
        }

        internal static IDbDataParameter P(string name, object value)
        {
            return Database.NewDBParameter(name, value ?? DBNull.Value);
        }

        /// <summary>
        /// The numbers of a comma separated list ("" gives none).
        /// </summary>
        internal static List<int> Ids(string list)
        {
            return list.Split(new[] { ',', '|' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList();
        }

        /// <summary>
        /// The tickets a save is for (ids, the ticket list's selection, else tid or id); the agent
        /// must be allowed to change each.
        /// </summary>
        internal static List<int> TicketIds()
        {
            HttpRequest r = HttpContext.Current.Request;
            List<int> tickets = Ids(r["ids"] ?? r["tid"] ?? r["id"] ?? "");
            Need(tickets.Count > 0 && tickets.All(TicketController.HasEditRights));
            return tickets;
        }

        /// <summary>
        /// Replaces the empty values of yes/no columns by no, so the pages may cast them.
        /// </summary>
        internal static DataTable NoNullFlags(DataTable table, params string[] columns)
        {
            foreach (DataRow row in table.Rows)
                foreach (string column in columns)
                    if (row[column] == DBNull.Value)
                        row[column] = false;
            return table;
        }

        /// <summary>
        /// Adds a line to a ticket's history with the ticket as it is now (typeid: what changed,
        /// agentid2: the agent it concerns, noteid: the note concerned, type: the kind of subscription,
        /// fieldid: the custom field, scheduleid: the task) and marks the ticket updated.
        /// </summary>
        internal static void AddHistory(int ticketid, int typeid, object agentid2 = null, string action = null, object noteid = null, object type = null, object fieldid = null, object scheduleid = null)
        {
            int histid;
            Database.ExecuteInsert(@"INSERT INTO htblhistory (userid, ticketid, typeid, ticketstateid, tickettypeid, priority, teamid, agentid, userid2, agentid2, action, noteid, [type], fieldid, scheduleid, status)
                SELECT @p1, htblticket.ticketid, @p3, htblticket.ticketstateid, htblticket.tickettypeid, htblticket.priority, htblticketteam.teamid, htblticket.agentid, htblticket.fromuserid, @p4, @p5, @p6, @p7, @p8, @p9, 1
                FROM htblticket LEFT OUTER JOIN htblticketteam ON htblticketteam.ticketid = htblticket.ticketid WHERE htblticket.ticketid = @p2", out histid,
                P("@p1", User.Current().UserID), P("@p2", ticketid), P("@p3", typeid), P("@p4", agentid2), P("@p5", action), P("@p6", noteid), P("@p7", type), P("@p8", fieldid), P("@p9", scheduleid));
            Database.ExecuteNonQuery("UPDATE htblticket SET updated = GETDATE(), histid = @p1 WHERE ticketid = @p2", P("@p1", histid), P("@p2", ticketid));
            ClearTicketCache(ticketid, true);
        }

        /// <summary>
        /// A time worked as the ticket page shows it (days, hours and minutes, with &amp;nbsp;).
        /// </summary>
        internal static string TimeWorkedText(int minutes)
        {
            return (minutes / 1440 > 0 ? minutes / 1440 + "&nbsp;" + Tr.Do("days") + "&nbsp;" : "") + (minutes / 60 % 24 > 0 ? minutes / 60 % 24 + "&nbsp;" + Tr.Do("hours") + "&nbsp;" : "")
                + (minutes % 60 > 0 ? minutes % 60 + "&nbsp;" + Tr.Do("minutes") : "");
        }

        /// <summary>
        /// Subscribes an agent to a ticket (type 1 secondary agent, 2 internal notes only, 3 watch
        /// only; others do nothing), unless the ticket is his.
        /// </summary>
        private static void Subscribe(int ticketid, object agentid, string type)
        {
            if (agentid == null || agentid == DBNull.Value || !new[] { "1", "2", "3" }.Contains(type)
                || Database.ExecuteDataset("SELECT ticketid FROM htblticket WHERE ticketid = @p1 AND agentid = @p2", P("@p1", ticketid), P("@p2", agentid)).Rows.Count > 0)
                return;
            if (Database.ExecuteNonQuery("UPDATE htblticketsubscribers SET [type] = @p3 WHERE ticketid = @p1 AND agentid = @p2", P("@p1", ticketid), P("@p2", agentid), P("@p3", type)) == 0)
                Database.ExecuteNonQuery("INSERT INTO htblticketsubscribers (ticketid, agentid, [type]) VALUES (@p1, @p2, @p3)", P("@p1", ticketid), P("@p2", agentid), P("@p3", type));
            AddHistory(ticketid, 32, agentid, null, null, type);
        }

        /// <summary>
        /// Works out a ticket's SLA again (from now with nowdate) after its type or priority changed.
        /// </summary>
        private static void RecalculateSla(int ticketid)
        {
            Need(User.Current().IsInRole(Permission.ModifyTicketSLAs));
            ApplySlaToTickets(Database.ExecuteDataset(@"SELECT htblticket.ticketid, htblticket.subject, htblticket.tickettypeid, htblticket.date, htblticket.ticketstateid, htblticket.priority,
                htblticket.sourceid, htblticket.fromuserid, htblusers.company, htblusers.department, GETDATE() AS datenow, htblticket.slaname, htblticket.slainitial, htblticket.slaresolved
                FROM htblticket INNER JOIN htblusers ON htblticket.fromuserid = htblusers.userid WHERE ticketid = @p1", P("@p1", ticketid)), Req("nowdate") == "on");
            AddHistory(ticketid, 26, null, Convert.ToString(Database.ExecuteScalar("SELECT slaname FROM htblticket WHERE ticketid = @p1", P("@p1", ticketid))));
        }

        /// <summary>
        /// The folder of the helpdesk's attachments (files named by their uid): the one set up, or helpdesk/files.
        /// </summary>
        internal static string AttachmentsFolder()
        {
            HttpContext context = HttpContext.Current;
            DataRow hdsetup = ((DataTable)context.Application["hdsetup"]).Rows[0];
            return Utils.FixDbNull<bool>(hdsetup["usecustomfolder"]) && hdsetup["attachmentsfolder"].ToString() != "" ? hdsetup["attachmentsfolder"].ToString() : context.Server.MapPath("~") + "/helpdesk/files/";
        }

        /// <summary>
        /// A ticket's replies and internal notes with their writer, edit and time worked (once set)
        /// information and files, in the user's order (edited: the note has a history; dtype -2: the
        /// writer is neither the ticket's user, a CC user nor an agent).
        /// </summary>
        internal static DataTable GetTicketNotes(int ticketid)
        {
            DataTable notes = Database.ExecuteDataset(@"SELECT htblnotes.noteid, htblnotes.notetype, htblnotes.date, htblnotes.note, htblnotes.userid,
                    CASE WHEN htblnotes.timeworked > 0 AND htblnotes.timeworkeddate IS NOT NULL THEN htblnotes.timeworked END AS timeworked,
                    htblnotes.timeworkeddate, htblnotes.status, htblusers.name, htblusers.username, htblusers.userdomain, htblagents.agentid, worker.name AS timeworkedname,
                    (SELECT COUNT(*) FROM htblnotehistory WHERE htblnotehistory.noteid = htblnotes.noteid) AS changes,
                    CASE WHEN htblagents.agentid IS NULL AND htblnotes.userid <> htblticket.fromuserid AND htblnotes.userid > 0
                        AND htblnotes.userid NOT IN (SELECT userid FROM htblticketuserrelation WHERE ticketid = @p1) THEN -2 ELSE 0 END AS dtype,
                    '' AS calendar, '' AS appendage
                FROM htblnotes INNER JOIN htblticket ON htblticket.ticketid = htblnotes.ticketid LEFT OUTER JOIN htblusers ON htblusers.userid = htblnotes.userid
                    LEFT OUTER JOIN htblagents ON htblagents.userid = htblnotes.userid LEFT OUTER JOIN htblusers AS worker ON worker.userid = htblnotes.timeworkeduserid
                WHERE htblnotes.ticketid = @p1 AND htblnotes.notetype IN (1, 2) ORDER BY htblnotes.date " + (User.Current().SortAscending ? "ASC" : "DESC") + ", htblnotes.noteid", P("@p1", ticketid));
            DataTable files = Database.ExecuteDataset(@"SELECT htblattachements.attachmentid, htblattachements.fileid, htblattachements.filename, htblattachements.noteid,
                    ISNULL(htblattachements.deleted, 0) AS deleted, htblfiles.uid FROM htblattachements INNER JOIN htblfiles ON htblfiles.fileid = htblattachements.fileid
                    INNER JOIN htblnotes ON htblnotes.noteid = htblattachements.noteid WHERE htblnotes.ticketid = @p1 AND ISNULL(htblattachements.deleted, 0) = 0", P("@p1", ticketid));
            notes.Columns.Add("edited", typeof(bool));
            notes.Columns.Add("files", typeof(DataTable));
            foreach (DataRow note in notes.Rows)
            {
                note["edited"] = Convert.ToInt32(note["changes"]) > 0;
                DataView view = new DataView(files, "noteid = " + note["noteid"], "", DataViewRowState.CurrentRows);
                note["files"] = view.ToTable();
            }
            return notes;
        }

        #endregion

        #region Popup saves

        /// <summary>
        /// Assigns the tickets to agentid; the current agent (subscr) and the former agent
        /// (subscr2) may stay on as subscribers of the given type.
        /// </summary>
        private static void AssignTickets(JsReturnObject ret)
        {
            WebUser user = User.Current();
            int agent = int.Parse(Req("agentid"));
            Need(user.IsInRole(Permission.AssignTicketsToOtherAgents) || (agent == user.AgentID && user.IsInRole(Permission.AssignSelf)));
            foreach (int tid in TicketIds())
            {
                object former = Database.ExecuteScalar("SELECT agentid FROM htblticket WHERE ticketid = @p1", P("@p1", tid));
                Database.ExecuteNonQuery("UPDATE htblticket SET agentid = @p1 WHERE ticketid = @p2", P("@p1", agent), P("@p2", tid));
                Database.ExecuteNonQuery("DELETE FROM htblticketsubscribers WHERE ticketid = @p1 AND agentid = @p2", P("@p1", tid), P("@p2", agent));
                AddHistory(tid, 5, agent);
                if (Convert.ToString(former) != agent.ToString())
                    Subscribe(tid, former, Req("subscr2"));
                Subscribe(tid, user.AgentID, Req("subscr"));
                ret.AddedRows.Add(new[] { tid.ToString(), CacheController.GetItemFromCache(CacheItem.Agent, TranslationAttribute.Name, agent.ToString()) });
            }
        }

        /// <summary>
        /// Gives the tickets the type typeid, with adjustteam the type's team, with recalculatesla its SLA.
        /// </summary>
        private static void ChangeTypes(JsReturnObject ret)
        {
            Need(User.Current().IsInRole(Permission.AlterType));
            int type = int.Parse(Req("typeid"));
            foreach (int tid in TicketIds())
            {
                Database.ExecuteNonQuery("UPDATE htblticket SET tickettypeid = @p1 WHERE ticketid = @p2", P("@p1", type), P("@p2", tid));
                AddHistory(tid, 2);
                object team = Database.ExecuteScalar("SELECT TOP 1 teamid FROM htbltickettypeteams WHERE tickettypeid = @p1", P("@p1", type));
                if (Req("adjustteam") == "on" && team != null)
                    SetTeam(tid, (int)team);
                if (Req("recalculatesla") == "on")
                    RecalculateSla(tid);
            }
        }

        /// <summary>
        /// Gives the tickets the priority priority, with recalculatesla their SLA again.
        /// </summary>
        private static void ChangePriorities(JsReturnObject ret)
        {
            Need(User.Current().IsInRole(Permission.AlterPriority));
            int priority = int.Parse(Req("priority"));
            foreach (int tid in TicketIds())
            {
                Database.ExecuteNonQuery("UPDATE htblticket SET priority = @p1 WHERE ticketid = @p2", P("@p1", priority), P("@p2", tid));
                AddHistory(tid, 3);
                if (Req("recalculatesla") == "on")
                    RecalculateSla(tid);
            }
        }

        /// <summary>
        /// Moves the tickets to the team teamid.
        /// </summary>
        private static void ChangeTeams(JsReturnObject ret)
        {
            Need(User.Current().IsInRole(Permission.AlterTeams));
            int team = int.Parse(Req("teamid"));
            foreach (int tid in TicketIds())
                SetTeam(tid, team);
        }

        private static void SetTeam(int tid, int team)
        {
            if (Database.ExecuteNonQuery("UPDATE htblticketteam SET teamid = @p1 WHERE ticketid = @p2", P("@p1", team), P("@p2", tid)) == 0)
                Database.ExecuteNonQuery("INSERT INTO htblticketteam (teamid, ticketid) VALUES (@p1, @p2)", P("@p1", team), P("@p2", tid));
            AddHistory(tid, 4);
        }

        /// <summary>
        /// Gives the agent's own saved filter fid the title newtitle.
        /// </summary>
        private static void RenameFilter(JsReturnObject ret)
        {
            string title = Req("newtitle").Trim();
            if (title == "")
                throw new CustomException(Tr.Do("Please fill in a title"));
            Need(Database.ExecuteNonQuery("UPDATE htblcustomticketfilters SET title = @p1 WHERE filterid = @p2 AND userid = @p3",
                P("@p1", title), P("@p2", Req("fid")), P("@p3", User.Current().UserID)) > 0);
            ret.Emsg = title;
        }

        /// <summary>
        /// Links the chosen assets (agentid, the picker's list) to ticket tid; answers each asset.
        /// </summary>
        private static void AddAssets(JsReturnObject ret)
        {
            int tid = TicketIds().First();
            foreach (int asset in Ids(Req("agentid")))
            {
                DataTable row = Database.ExecuteDataset(@"SELECT tblassets.AssetID, tblassets.AssetName, tsysassettypes.AssetTypeIcon10 FROM tblassets
                    LEFT OUTER JOIN tsysassettypes ON tsysassettypes.AssetType = tblassets.Assettype WHERE tblassets.AssetID = @p1
                    AND tblassets.AssetID NOT IN (SELECT assetid FROM htblticketasset WHERE ticketid = @p2)", P("@p1", asset), P("@p2", tid));
                if (row.Rows.Count == 0)
                    continue;
                Database.ExecuteNonQuery("INSERT INTO htblticketasset (ticketid, assetid) VALUES (@p1, @p2)", P("@p1", tid), P("@p2", asset));
                AddHistory(tid, 7, null, row.Rows[0]["AssetName"].ToString(), null, asset);
                ret.AddedRows.Add(row.Rows[0].ItemArray.Select(v => v.ToString()).ToArray());
            }
        }

        /// <summary>
        /// Changes the text of note id (the old text goes to the note's history).
        /// </summary>
        private static void EditNote(JsReturnObject ret)
        {
            WebUser user = User.Current();
            DataTable note = Database.ExecuteDataset(@"SELECT htblnotes.ticketid, htblnotes.note, htblnotes.userid, htblagents.agentid FROM htblnotes
                LEFT OUTER JOIN htblagents ON htblagents.userid = htblnotes.userid WHERE htblnotes.noteid = @p1", P("@p1", Req("id")));
            Need(note.Rows.Count > 0 && TicketController.HasEditRights((int)note.Rows[0]["ticketid"]));
            DataRow old = note.Rows[0];
            Need(old["userid"].ToString() == user.UserID.ToString() || user.IsInRole(old["agentid"] == DBNull.Value ? Permission.AllowToEditNotesOfUsers : Permission.AllowToEditNotesOfAgents));
            string text = Vereyon.Web.HtmlSanitizer.SanitizeHtml(Req("text"));
            Database.ExecuteNonQuery("INSERT INTO htblnotehistory (noteid, userid, note, [date]) VALUES (@p1, @p2, @p3, GETDATE())", P("@p1", Req("id")), P("@p2", user.UserID), P("@p3", old["note"]));
            Database.ExecuteNonQuery("UPDATE htblnotes SET note = @p1 WHERE noteid = @p2", P("@p1", text), P("@p2", Req("id")));
            AddHistory((int)old["ticketid"], 22, null, null, Req("id"));
            ret.AddedRows.Add(new[] { text });
        }

        /// <summary>
        /// Sets the time left for the first answer (or, once answered, to resolve) of the tickets
        /// to sladay, slahour and slaminute from now.
        /// </summary>
        private static void ChangeSla(JsReturnObject ret)
        {
            Need(User.Current().IsInRole(Permission.AllowToChangeSLAofTickets));
            int minutes = int.Parse(Req("sladay")) * 1440 + int.Parse(Req("slahour")) * 60 + int.Parse(Req("slaminute"));
            foreach (int tid in TicketIds())
            {
                Database.ExecuteNonQuery("UPDATE htblticket SET slainitial = CASE WHEN resolvecalc = 1 THEN slainitial ELSE DATEADD(minute, @p1, GETDATE()) END, "
                    + "slaresolved = CASE WHEN resolvecalc = 1 THEN DATEADD(minute, @p1, GETDATE()) ELSE slaresolved END WHERE ticketid = @p2", P("@p1", minutes), P("@p2", tid));
                AddHistory(tid, 29);
            }
        }

        /// <summary>
        /// Gives the tickets their own SLA (slaname, first answer sladay1.., resolve sladay2..;
        /// hours 1: business hours only; nowdate: counted from now).
        /// </summary>
        private static void CustomSla(JsReturnObject ret)
        {
            Need(User.Current().IsInRole(Permission.AllowToChangeSLAofTickets));
            Func<string, int> n = name => int.Parse(Req(name) == "" ? "0" : Req(name));
            foreach (int tid in TicketIds())
                ApplyCustomSla(tid, HttpUtility.HtmlEncode(Req("slaname")), n("hours"), n("sladay1"), n("slahour1"), n("slaminute1"), n("sladay2"), n("slahour2"), n("slaminute2"), Req("nowdate") == "on");
        }

        /// <summary>
        /// Adds the custom field fieldid, empty, to ticket tid.
        /// </summary>
        private static void AddCustomField(JsReturnObject ret)
        {
            int tid = TicketIds().First();
            if (Database.ExecuteNonQuery(@"INSERT INTO htblticketcustomfield (fieldid, ticketid, data) SELECT fieldid, @p2, '' FROM htblcustomfields WHERE fieldid = @p1
                AND fieldid NOT IN (SELECT fieldid FROM htblticketcustomfield WHERE ticketid = @p2)", P("@p1", Req("fieldid")), P("@p2", tid)) > 0)
                AddHistory(tid, 16, null, null, null, null, Req("fieldid"));
            ClearTicketCache(tid, false);
            ret.Emsg = Req("fieldid");
        }

        /// <summary>
        /// Makes a copy of ticket id as the form gives it (subject, description, user, agent, type,
        /// state, priority, team, follow up in days or on a date, with its CC users and files); answers
        /// the new ticket's number.
        /// </summary>
        private static void DuplicateTicket(JsReturnObject ret)
        {
            WebUser user = User.Current();
            Need(user.IsInRole(Permission.DupliclateTicket));
            int source = TicketIds().First();
            int agent, followup, ticketid, noteid;
            DateTime followupdate;
            int.TryParse(Req("agentforcopy"), out agent);
            bool flagged = int.TryParse(Req("customnroffollowupdays"), out followup) | DateTime.TryParse(Req("customfollowupdatedup"), out followupdate);
            Database.ExecuteInsert(@"INSERT INTO htblticket (subject, [date], updated, fromuserid, agentid, tickettypeid, priority, ticketstateid, sourceid, spam, flagged, flaggeddate, ispersonal, agentinitiated, resolvecalc, websitechange, userid_lastnote)
                SELECT @p1, GETDATE(), GETDATE(), @p2, @p3, @p4, @p5, @p6, sourceid, 0, @p7, @p8, ispersonal, agentinitiated, 0, 1, @p2 FROM htblticket WHERE ticketid = @p9", out ticketid,
                P("@p1", Req("subject")), P("@p2", int.Parse(Req("clientforcopydata"))), P("@p3", agent > 0 ? (object)agent : null), P("@p4", int.Parse(Req("type"))),
                P("@p5", int.Parse(Req("priority"))), P("@p6", int.Parse(Req("state"))), P("@p7", flagged),
                P("@p8", followup > 0 ? DateTime.Today.AddDays(followup) : flagged ? followupdate : new DateTime(1900, 1, 1)), P("@p9", source));
            Database.ExecuteNonQuery("INSERT INTO htblticketteam (teamid, ticketid) VALUES (@p1, @p2)", P("@p1", int.Parse(Req("team"))), P("@p2", ticketid));
            Database.ExecuteInsert("INSERT INTO htblnotes (ticketid, userid, [date], note, notetype, timeworked) VALUES (@p1, @p2, GETDATE(), @p3, 3, 0)", out noteid,
                P("@p1", ticketid), P("@p2", user.UserID), P("@p3", Vereyon.Web.HtmlSanitizer.SanitizeHtml(Req("duplicatedescription"))));
            if (Req("dupccusers") == "on")
                Database.ExecuteNonQuery("INSERT INTO htblticketuserrelation (ticketid, userid) SELECT @p1, userid FROM htblticketuserrelation WHERE ticketid = @p2", P("@p1", ticketid), P("@p2", source));
            if (Req("dupattach") == "on")
                Database.ExecuteNonQuery(@"INSERT INTO htblattachements (noteid, fileid, filename, contentid) SELECT @p1, htblattachements.fileid, htblattachements.filename, htblattachements.contentid
                    FROM htblattachements INNER JOIN htblnotes ON htblnotes.noteid = htblattachements.noteid WHERE htblnotes.ticketid = @p2 AND htblnotes.notetype = 3", P("@p1", noteid), P("@p2", source));
            AddHistory(ticketid, 39, null, source.ToString());
            AddHistory(source, 38, null, ticketid.ToString());
            ret.Emsg = ticketid.ToString();
        }

        /// <summary>
        /// Adds the chosen users (cctoadd, or clientid of the user picker) as CC users of ticket tid/id.
        /// </summary>
        private static void AddCcUsers(JsReturnObject ret)
        {
            int tid = TicketIds().First();
            foreach (int userid in Ids(Req("cctoadd") + "," + Req("clientid")))
            {
                int added = Database.ExecuteNonQuery(@"INSERT INTO htblticketuserrelation (ticketid, userid) SELECT @p1, userid FROM htblusers WHERE userid = @p2
                    AND userid NOT IN (SELECT userid FROM htblticketuserrelation WHERE ticketid = @p1)", P("@p1", tid), P("@p2", userid));
                DataTable u = Database.ExecuteDataset("SELECT userid, name, email FROM htblusers WHERE userid = @p1", P("@p1", userid));
                if (u.Rows.Count > 0)
                    ret.AddedRows.Add(u.Rows[0].ItemArray.Select(v => v.ToString()).ToArray());
                if (added > 0)
                    AddHistory(tid, 41, null, u.Rows[0]["name"].ToString(), null, userid);
            }
            ClearTicketCache(tid, false);
        }

        /// <summary>
        /// The user chosen in the user picker (clientid); with tid he becomes the ticket's user.
        /// </summary>
        private static void SelectClient(JsReturnObject ret)
        {
            DataTable u = Database.ExecuteDataset("SELECT userid, name, email FROM htblusers WHERE userid = @p1", P("@p1", int.Parse(Req("clientid"))));
            Need(u.Rows.Count > 0);
            if (Req("tid") != "")
            {
                Need(User.Current().IsInRole(Permission.AllowToMoveTicket));
                int tid = TicketIds().First();
                Database.ExecuteNonQuery("UPDATE htblticket SET fromuserid = @p1 WHERE ticketid = @p2", P("@p1", u.Rows[0]["userid"]), P("@p2", tid));
                AddHistory(tid, 25);
            }
            ret.AddedRows.Add(u.Rows[0].ItemArray.Select(v => v.ToString()).ToArray());
        }

        /// <summary>
        /// Takes the chosen CC users (clients, or uid) off ticket tid.
        /// </summary>
        private static void RemoveCcUsers(JsReturnObject ret)
        {
            Need(User.Current().IsInRole(Permission.AllowToMoveTicket));
            int tid = TicketIds().First();
            foreach (int userid in Ids(Req("clients") + "," + Req("uid")))
            {
                if (Database.ExecuteNonQuery("DELETE FROM htblticketuserrelation WHERE ticketid = @p1 AND userid = @p2", P("@p1", tid), P("@p2", userid)) > 0)
                    AddHistory(tid, 40, null, Convert.ToString(Database.ExecuteScalar("SELECT name FROM htblusers WHERE userid = @p1", P("@p1", userid))), null, userid);
                ret.AddedRows.Add(new[] { userid.ToString() });
            }
            ClearTicketCache(tid, false);
        }

        /// <summary>
        /// Keeps the e-mail address and language a new user was asked for.
        /// </summary>
        private static void SubmitEmail(JsReturnObject ret)
        {
            WebUser user = User.Current();
            string email = Req("email").Trim();
            if (!email.Contains("@"))
                throw new CustomException(Tr.Do("Please fill in a valid e-mail address"));
            if (Database.ExecuteDataset("SELECT userid FROM htblusers WHERE email = @p1 AND userid <> @p2", P("@p1", email), P("@p2", user.UserID)).Rows.Count > 0)
                throw new CustomException(Tr.Do("This email is already in use!"));
            Database.ExecuteNonQuery("UPDATE htblusers SET email = @p1, language = @p2 WHERE userid = @p3",
                P("@p1", email), P("@p2", Req("language") == "" ? (int)user.Lang : int.Parse(Req("language"))), P("@p3", user.UserID));
            CacheController.UpdateCacheItem(CacheItem.Client, user.UserID);
        }

        /// <summary>
        /// The ticket number ticknr, when the user may open it.
        /// </summary>
        private static void JumpToTicket(JsReturnObject ret)
        {
            int tid;
            if (!int.TryParse(Req("ticknr").TrimStart('#'), out tid) || !TicketController.HasTicketAccess(tid, false))
                throw new CustomException(Tr.Do("This ticket does not exist"));
            ret.Emsg = tid.ToString();
        }

        /// <summary>
        /// The text of template templateid with the user (clientid) and agent filled in.
        /// </summary>
        private static void SelectTemplate(JsReturnObject ret)
        {
            DataTable template = Database.ExecuteDataset("SELECT templateid, name, text FROM htbltemplates WHERE templateid = @p1", P("@p1", int.Parse(Req("templateid"))));
            Need(template.Rows.Count > 0);
            DataTable client = Database.ExecuteDataset("SELECT name, company, email FROM htblusers WHERE userid = @p1", P("@p1", Req("clientid") == "" ? "0" : Req("clientid")));
            DataTable agent = Database.ExecuteDataset("SELECT name, email FROM htblusers WHERE userid = @p1", P("@p1", User.Current().UserID));
            Func<DataTable, string, string> value = (t, c) => t.Rows.Count > 0 ? t.Rows[0][c].ToString() : "";
            string text = template.Rows[0]["text"].ToString().Replace("%USERNAME%", value(client, "name")).Replace("%USERCOMPANY%", value(client, "company"))
                .Replace("%USEREMAIL%", value(client, "email")).Replace("%AGENTNAME%", value(agent, "name")).Replace("%AGENTEMAIL%", value(agent, "email"));
            ret.AddedRows.Add(new[] { template.Rows[0]["templateid"].ToString(), template.Rows[0]["name"].ToString(), text });
        }

        /// <summary>
        /// Adds a template (name, text, category) or, with id, changes one (name, templatetext,
        /// templatecategory); answers its id and name.
        /// </summary>
        private static void SaveTemplate(JsReturnObject ret)
        {
            Need(User.Current().IsInRole(Permission.Template));
            string name = Req("name").Trim();
            if (name == "")
                throw new CustomException(Tr.Do("Please fill in a name"));
            int id;
            if (Req("action") == "edittemplate")
            {
                id = int.Parse(Req("id"));
                Database.ExecuteNonQuery("UPDATE htbltemplates SET name = @p1, text = @p2, categoryid = @p3 WHERE templateid = @p4",
                    P("@p1", name), P("@p2", Req("templatetext")), P("@p3", int.Parse(Req("templatecategory"))), P("@p4", id));
            }
            else
                Database.ExecuteInsert("INSERT INTO htbltemplates (name, text, categoryid) VALUES (@p1, @p2, @p3)", out id, P("@p1", name), P("@p2", Req("text")), P("@p3", int.Parse(Req("category"))));
            TemplateController.UpdateTemplate(id);
            ret.AddedRows.Add(new[] { id.ToString(), name });
        }

        /// <summary>
        /// Keeps the agent's e-mail signature (footertext).
        /// </summary>
        private static void ChangeFooter(JsReturnObject ret)
        {
            Need(User.Current().IsAgent());
            Database.ExecuteNonQuery("UPDATE htblagents SET footer = @p1 WHERE agentid = @p2", P("@p1", Vereyon.Web.HtmlSanitizer.SanitizeHtml(Req("footertext"))), P("@p2", User.Current().AgentID));
        }

        /// <summary>
        /// Subscribes the chosen agents (agentid) to the tickets as type.
        /// </summary>
        private static void AddSubscriptions(JsReturnObject ret)
        {
            Need(User.Current().IsInRole(Permission.AllowToEditWatchers));
            foreach (int tid in TicketIds())
                foreach (int agent in Ids(Req("agentid")))
                {
                    Subscribe(tid, agent, Req("type") == "" ? "1" : Req("type"));
                    ret.AddedRows.Add(new[] { tid.ToString(), agent.ToString(), CacheController.GetItemFromCache(CacheItem.Agent, TranslationAttribute.Name, agent.ToString()) });
                }
        }

        /// <summary>
        /// Flags the tickets for a follow up in custfol days (-1: without a date, -3: no follow up; a
        /// ticket without one is left as it is).
        /// </summary>
        private static void SetFollowUp(JsReturnObject ret)
        {
            Need(User.Current().IsInRole(Permission.AllowToSetFollowUp));
            int days = int.Parse(Req("custfol"));
            foreach (int tid in TicketIds())
            {
                if (Database.ExecuteNonQuery("UPDATE htblticket SET flagged = @p1, flaggeddate = @p2 WHERE ticketid = @p3 AND (@p1 = 1 OR flagged = 1)",
                    P("@p1", days != -3), P("@p2", days < 0 ? new DateTime(1900, 1, 1) : DateTime.Today.AddDays(days)), P("@p3", tid)) > 0)
                    AddHistory(tid, 10, null, days == -3 ? "0" : "1", null, days < 0 ? null : (object)days);
            }
        }

        /// <summary>
        /// Makes a helpdesk user (name, email and his details); answers his id and name.
        /// </summary>
        private static void AddClient(JsReturnObject ret)
        {
            Need(User.Current().IsAgent() && User.Current().IsInRole(Permission.AddHelpdeskUsers));
            string name = Req("name").Trim(), email = Req("email").Trim();
            if (name == "")
                throw new CustomException(Tr.Do("Please fill in a name"));
            if (email != "" && Database.ExecuteDataset("SELECT userid FROM htblusers WHERE email = @p1", P("@p1", email)).Rows.Count > 0)
                throw new CustomException(Tr.Do("This email is already in use!"));
            int userid;
            Database.ExecuteInsert(@"INSERT INTO htblusers (name, email, description, address, telephone, mobile, fax, company, department, username, userdomain, language)
                VALUES (@p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, '', '', 1)", out userid, P("@p1", name), P("@p2", email), P("@p3", Req("description")), P("@p4", Req("address")),
                P("@p5", Req("telephone")), P("@p6", Req("mobile")), P("@p7", Req("fax")), P("@p8", Req("company")), P("@p9", Req("department")));
            CacheController.UpdateCacheItem(CacheItem.Client, userid);
            ret.AddedRows.Add(new[] { userid.ToString(), name, email });
        }

        /// <summary>
        /// Changes the subject and description of ticket id; the old ones go to its history.
        /// </summary>
        private static void EditDescription(JsReturnObject ret)
        {
            WebUser user = User.Current();
            Need(user.IsInRole(Permission.AllowToEditDescription));
            int tid = TicketIds().First();
            DataRow old = Database.ExecuteDataset(@"SELECT htblticket.subject, htblnotes.note FROM htblticket LEFT OUTER JOIN htblnotes ON htblnotes.ticketid = htblticket.ticketid
                AND htblnotes.notetype = 3 WHERE htblticket.ticketid = @p1", P("@p1", tid)).Rows[0];
            string subject = Req("subject").Trim() == "" ? old["subject"].ToString() : Req("subject").Trim();
            string text = Vereyon.Web.HtmlSanitizer.SanitizeHtml(Req("text"));
            Database.ExecuteNonQuery("INSERT INTO htbloldticketdata (ticketid, userid, subject, description, changed) VALUES (@p1, @p2, @p3, @p4, GETDATE())",
                P("@p1", tid), P("@p2", user.UserID), P("@p3", old["subject"]), P("@p4", old["note"]));
            if (subject != old["subject"].ToString())
                Database.ExecuteNonQuery("INSERT INTO htbloldticketsubjects (ticketid, userid, subject, changed) VALUES (@p1, @p2, @p3, GETDATE())", P("@p1", tid), P("@p2", user.UserID), P("@p3", old["subject"]));
            Database.ExecuteNonQuery("UPDATE htblticket SET subject = @p1 WHERE ticketid = @p2", P("@p1", subject), P("@p2", tid));
            Database.ExecuteNonQuery("UPDATE htblnotes SET note = @p1 WHERE ticketid = @p2 AND notetype = 3", P("@p1", text), P("@p2", tid));
            AddHistory(tid, 46);
            ret.AddedRows.Add(new[] { subject, text });
        }

        /// <summary>
        /// Sets the time worked on note nid (days, hours, minutes), or with remove takes it off.
        /// </summary>
        private static void SetTimeWorked(JsReturnObject ret)
        {
            Need(User.Current().IsAgent());
            DataTable note = Database.ExecuteDataset("SELECT ticketid FROM htblnotes WHERE noteid = @p1", P("@p1", Req("nid")));
            Need(note.Rows.Count > 0 && TicketController.HasEditRights((int)note.Rows[0]["ticketid"]));
            Func<string, int> n = name => int.Parse(Req(name) == "" ? "0" : Req(name));
            int minutes = n("days") * 1440 + n("hours") * 60 + n("minutes");
            bool remove = Req("remove") == "on" || Req("remove") == "1" || minutes == 0;
            Database.ExecuteNonQuery("UPDATE htblnotes SET timeworked = @p1, timeworkeddate = GETDATE(), timeworkeduserid = @p2 WHERE noteid = @p3",
                P("@p1", remove ? null : (object)minutes), P("@p2", User.Current().UserID), P("@p3", Req("nid")));
            AddHistory((int)note.Rows[0]["ticketid"], remove ? 48 : 47, null, remove ? null : TimeWorkedText(minutes), Req("nid"));
            ret.AddedRows.Add(new[] { Req("nid"), remove ? "" : minutes.ToString() });
        }

        /// <summary>
        /// The agents picked in an agent picker (agentid, a list): id, name, account name, domain
        /// and, last, what the picker adds (a new ticket's agent his user id, a subscriber the
        /// type chosen).
        /// </summary>
        private static void PickAgents(JsReturnObject ret, Func<DataRow, string> last)
        {
            Need(User.Current().IsAgent());
            foreach (int agent in Ids(Req("agentid")))
                foreach (DataRow row in Database.ExecuteDataset(@"SELECT htblagents.agentid, htblusers.name, htblusers.username, htblusers.userdomain, htblusers.userid FROM htblagents
                    INNER JOIN htblusers ON htblusers.userid = htblagents.userid WHERE htblagents.agentid = @p1", P("@p1", agent)).Rows)
                    ret.AddedRows.Add(new[] { row["agentid"].ToString(), row["name"].ToString(), row["username"].ToString(), row["userdomain"].ToString(), last(row) });
        }

        /// <summary>
        /// The assets picked for a new ticket (agentid, a list): id, name, icon and domain.
        /// </summary>
        private static void PickAssets(JsReturnObject ret)
        {
            foreach (int asset in Ids(Req("agentid")))
                foreach (DataRow row in Database.ExecuteDataset(@"SELECT tblassets.AssetID, tblassets.AssetName, tsysassettypes.AssetTypeIcon10, tblassets.Domain FROM tblassets
                    LEFT OUTER JOIN tsysassettypes ON tsysassettypes.AssetType = tblassets.Assettype WHERE tblassets.AssetID = @p1", P("@p1", asset)).Rows)
                    ret.AddedRows.Add(row.ItemArray.Select(v => v.ToString()).ToArray());
        }

        /// <summary>
        /// The knowledgebase article picked (kbid), of a category users may read: id and name.
        /// </summary>
        private static void PickArticle(JsReturnObject ret)
        {
            KBArticle article = KBArticleController.GetCachedArticle(int.Parse(Req("kbid")));
            Need(article != null && article.Category != null && article.Category.UserAccess);
            ret.AddedRows.Add(new[] { article.KBArticleID.ToString(), article.Name });
        }

        #endregion

        #region Script calls

        /// <summary>
        /// The agent ticket id is assigned to, when it is another agent.
        /// </summary>
        private static void CheckTicketAgent(JsReturnObject ret)
        {
            DataTable agent = Database.ExecuteDataset(@"SELECT htblusers.name FROM htblticket INNER JOIN htblagents ON htblagents.agentid = htblticket.agentid
                INNER JOIN htblusers ON htblusers.userid = htblagents.userid WHERE htblticket.ticketid = @p1 AND htblticket.agentid <> @p2", P("@p1", Req("id")), P("@p2", User.Current().AgentID));
            if (agent.Rows.Count > 0)
                ret.AddedRows.Add(new[] { agent.Rows[0]["name"].ToString() });
        }

        /// <summary>
        /// Assigns ticket id to the current agent.
        /// </summary>
        private static void AssignOne(JsReturnObject ret)
        {
            WebUser user = User.Current();
            Need(user.IsAgent() && user.IsInRole(Permission.AssignSelf));
            foreach (int tid in TicketIds())
            {
                Database.ExecuteNonQuery("UPDATE htblticket SET agentid = @p1 WHERE ticketid = @p2", P("@p1", user.AgentID), P("@p2", tid));
                Database.ExecuteNonQuery("DELETE FROM htblticketsubscribers WHERE ticketid = @p1 AND agentid = @p2", P("@p1", tid), P("@p2", user.AgentID));
                AddHistory(tid, 5, user.AgentID);
            }
        }

        /// <summary>
        /// Takes the agent off the tickets.
        /// </summary>
        private static void Unassign(JsReturnObject ret)
        {
            Need(User.Current().IsInRole(Permission.AssignTicketsToOtherAgents));
            foreach (int tid in TicketIds())
            {
                object agent = Database.ExecuteScalar("SELECT agentid FROM htblticket WHERE ticketid = @p1", P("@p1", tid));
                Database.ExecuteNonQuery("UPDATE htblticket SET agentid = NULL WHERE ticketid = @p1", P("@p1", tid));
                if (agent != DBNull.Value)
                    AddHistory(tid, 35, agent);
            }
        }

        /// <summary>
        /// Takes asset assetid off ticket tid.
        /// </summary>
        private static void DeleteAsset(JsReturnObject ret)
        {
            int tid = TicketIds().First(), asset = int.Parse(Req("assetid"));
            if (Database.ExecuteNonQuery("DELETE FROM htblticketasset WHERE ticketid = @p1 AND assetid = @p2", P("@p1", tid), P("@p2", asset)) > 0)
                AddHistory(tid, 14, null, Convert.ToString(Database.ExecuteScalar("SELECT AssetName FROM tblassets WHERE AssetID = @p1", P("@p1", asset))), null, asset);
        }

        /// <summary>
        /// Marks attachment attachmentid of a ticket deleted.
        /// </summary>
        private static void DeleteAttachment(JsReturnObject ret)
        {
            Need(User.Current().IsInRole(Permission.AllowToDeleteAttachments));
            DataTable file = Database.ExecuteDataset(@"SELECT htblnotes.ticketid FROM htblattachements INNER JOIN htblnotes ON htblnotes.noteid = htblattachements.noteid
                WHERE htblattachements.attachmentid = @p1", P("@p1", Req("attachmentid")));
            Need(file.Rows.Count > 0 && TicketController.HasEditRights((int)file.Rows[0]["ticketid"]));
            Database.ExecuteNonQuery("UPDATE htblattachements SET deleted = 1 WHERE attachmentid = @p1", P("@p1", Req("attachmentid")));
        }

        /// <summary>
        /// Deletes event schedid of a ticket.
        /// </summary>
        private static void RemoveTask(JsReturnObject ret)
        {
            int eventid = int.Parse(Req("schedid"));
            Need(EventController.IsEventEditable(eventid));
            DataTable task = Database.ExecuteDataset("SELECT ticketid, title FROM htblschedule WHERE scheduleid = @p1 AND ticketid IS NOT NULL AND ISNULL(deleted, 0) = 0", P("@p1", eventid));
            EventController.DeleteEvent(eventid);
            if (task.Rows.Count > 0)
                AddHistory((int)task.Rows[0]["ticketid"], 44, null, task.Rows[0]["title"].ToString(), null, null, null, eventid);
        }

        /// <summary>
        /// A page (page, of 50) of the assets matching s, not yet linked to ticket tid: id, name,
        /// icon and domain; Emsg holds how many match.
        /// </summary>
        private static void GetAssets(JsReturnObject ret)
        {
            Need(User.Current().IsAgent());
            int page = Req("page") == "" ? 1 : int.Parse(Req("page"));
            DataTable assets = Database.ExecuteDataset(@"SELECT tblassets.AssetID, tblassets.AssetName, tsysassettypes.AssetTypeIcon10, tblassets.Domain FROM tblassets
                LEFT OUTER JOIN tsysassettypes ON tsysassettypes.AssetType = tblassets.Assettype WHERE tblassets.AssetName LIKE @p1
                AND tblassets.AssetID NOT IN (SELECT assetid FROM htblticketasset WHERE ticketid = @p2) ORDER BY tblassets.AssetName", P("@p1", "%" + Req("s") + "%"), P("@p2", Req("tid") == "" ? "-1" : Req("tid")));
            ret.Emsg = assets.Rows.Count.ToString();
            foreach (DataRow asset in assets.Rows.Cast<DataRow>().Skip((page - 1) * 50).Take(50))
                ret.AddedRows.Add(asset.ItemArray.Select(v => v.ToString()).ToArray());
        }

        /// <summary>
        /// A page (page, of length) of the users matching s: id, name, e-mail, account name and
        /// domain; hdusersonly leaves agents out, domonly users without a domain account.
        /// </summary>
        private static void GetClients(JsReturnObject ret)
        {
            Need(User.Current().IsAgent());
            int page = Req("page") == "" ? 1 : int.Parse(Req("page")), length = Req("length") == "" ? 100 : int.Parse(Req("length"));
            DataTable users = Database.ExecuteDataset("SELECT userid, name, email, username, userdomain FROM htblusers WHERE userid > 0 AND (name LIKE @p1 OR email LIKE @p1 OR username LIKE @p1)"
                + (Req("hdusersonly") == "1" ? " AND userid NOT IN (SELECT userid FROM htblagents)" : "") + (Req("domonly") == "1" ? " AND username <> ''" : "") + " ORDER BY name",
                P("@p1", "%" + Req("s") + "%"));
            ret.Emsg = users.Rows.Count.ToString();
            foreach (DataRow user in users.Rows.Cast<DataRow>().Skip((page - 1) * length).Take(length))
                ret.AddedRows.Add(user.ItemArray.Select(v => v.ToString()).ToArray());
        }

        /// <summary>
        /// A page (page, of 20) of the tickets matching filter that ticket tid may be merged with:
        /// number, subject, user and date; Emsg holds how many match.
        /// </summary>
        private static void SelectMergeable(JsReturnObject ret)
        {
            Need(User.Current().IsInRole(Permission.MergeTickets));
            int page = Req("page") == "" ? 1 : int.Parse(Req("page"));
            DataTable tickets = Database.ExecuteDataset(@"SELECT htblticket.ticketid, htblticket.subject, htblusers.name, htblticket.date FROM htblticket
                INNER JOIN htblusers ON htblusers.userid = htblticket.fromuserid WHERE htblticket.ticketid <> @p1 AND htblticket.spam <> 1
                AND (htblticket.subject LIKE @p2 OR htblusers.name LIKE @p2 OR CONVERT(varchar(20), htblticket.ticketid) = @p3) ORDER BY htblticket.ticketid DESC",
                P("@p1", Req("tid") == "" ? "0" : Req("tid")), P("@p2", "%" + Req("filter") + "%"), P("@p3", Req("filter")));
            List<DataRow> shown = tickets.Rows.Cast<DataRow>().Where(t => TicketController.HasEditRights((int)t["ticketid"])).ToList();
            ret.Emsg = shown.Count.ToString();
            foreach (DataRow ticket in shown.Skip((page - 1) * 20).Take(20))
                ret.AddedRows.Add(new[] { ticket["ticketid"].ToString(), ticket["subject"].ToString(), ticket["name"].ToString(), ((DateTime)ticket["date"]).ToString(User.Current().DateFormatTime) });
        }

        /// <summary>
        /// Sends the file fileuid of note nid, to users who may see the ticket (and the note).
        /// </summary>
        private static void GetAttachment()
        {
            DataTable file = Database.ExecuteDataset(@"SELECT htblattachements.filename, htblnotes.ticketid, htblnotes.notetype FROM htblattachements
                INNER JOIN htblfiles ON htblfiles.fileid = htblattachements.fileid INNER JOIN htblnotes ON htblnotes.noteid = htblattachements.noteid
                WHERE htblfiles.uid = @p1 AND htblattachements.noteid = @p2", P("@p1", Req("fileuid")), P("@p2", Req("nid")));
            if (file.Rows.Count == 0 || !TicketController.HasTicketAccess((int)file.Rows[0]["ticketid"], false) || (file.Rows[0]["notetype"].ToString() == "2" && !User.Current().IsAgent()))
                SendFile(null, null);
            else
                SendFile(file.Rows[0]["filename"].ToString(), MimeMapping.GetMimeMapping(file.Rows[0]["filename"].ToString()));
        }

        /// <summary>
        /// Sends the picture fileuid of an e-mail footer (an agent's or the helpdesk's).
        /// </summary>
        private static void GetFooterAttachment()
        {
            DataTable file = Database.ExecuteDataset(@"SELECT htblfooterattachements.filename, htblfooterattachements.mediatype FROM htblfooterattachements
                INNER JOIN htblfiles ON htblfiles.fileid = htblfooterattachements.fileid WHERE htblfiles.uid = @p1", P("@p1", Req("fileuid")));
            SendFile(file.Rows.Count == 0 ? null : file.Rows[0]["filename"].ToString(), file.Rows.Count == 0 ? null : file.Rows[0]["mediatype"].ToString());
        }

        /// <summary>
        /// Sends the stored file fileuid under the name given; without a name, or the file, answers 404.
        /// </summary>
        private static void SendFile(string filename, string contentType)
        {
            HttpContext context = HttpContext.Current;
            string path = System.IO.Path.Combine(AttachmentsFolder(), System.IO.Path.GetFileName(Req("fileuid")));
            if (filename == null || !System.IO.File.Exists(path))
            {
                context.Response.StatusCode = 404;
                return;
            }
            context.Response.ContentType = contentType;
            context.Response.AddHeader("Content-Disposition", "inline; filename=\"" + filename.Replace("\"", "") + "\"");
            context.Response.TransmitFile(path);
        }

        /// <summary>
        /// The chosen tickets (tickets, a list) that the user may see, with the ticket list's
        /// columns, as a CSV download.
        /// </summary>
        private static void ExportTickets()
        {
            HttpResponse response = HttpContext.Current.Response;
            response.ContentType = "text/csv";
            response.AddHeader("Content-Disposition", "attachment; filename=\"tickets.csv\"");
            response.Write(export.CsvLine(new[] { "Ticket", "Subject", "User", "State", "Type", "Priority", "Agent", "Date", "Updated" }));
            foreach (int tid in Ids(Req("tickets")).Distinct().Where(t => TicketController.HasTicketAccess(t, false)))
                foreach (DataRow ticket in Database.ExecuteDataset(@"SELECT htblticket.ticketid, htblticket.subject, htblusers.name, htblticketstates.statename, htbltickettypes.typename,
                    htblpriorities.name AS priorityname, agent.name AS agentname, htblticket.date, htblticket.updated FROM htblticket
                    LEFT OUTER JOIN htblusers ON htblusers.userid = htblticket.fromuserid LEFT OUTER JOIN htblticketstates ON htblticketstates.ticketstateid = htblticket.ticketstateid
                    LEFT OUTER JOIN htbltickettypes ON htbltickettypes.tickettypeid = htblticket.tickettypeid LEFT OUTER JOIN htblpriorities ON htblpriorities.priority = htblticket.priority
                    LEFT OUTER JOIN htblagents ON htblagents.agentid = htblticket.agentid LEFT OUTER JOIN htblusers AS agent ON agent.userid = htblagents.userid
                    WHERE htblticket.ticketid = @p1", P("@p1", tid)).Rows)
                    response.Write(export.CsvLine(ticket.ItemArray.Select(v => v is DateTime ? ((DateTime)v).ToString(User.Current().DateFormatTime) : v.ToString())));
        }

        #endregion
    }
}
