/*
 * Picks a handler from the action request value, hands it to HelpdeskActions.Reply and then ends
 * the response. Every handler fills the JsReturnObject it is given, either with rows in AddedRows
 * or with a single value in Emsg. A handler reports bad input by throwing CustomException with a
 * translated text. The popup actions run only on a postback, while the ticket page's calls run on
 * any request. AddCustomFilter reads the session's filter tabs under the user's TabsLock, which
 * the helpdesk master also takes when it builds those tabs, and two handlers read the
 * application's hdsetup table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using GARTATRO;
using GARTATRO.Controllers;
using GARTATRO.Enums;
using GARTATRO.WS;
using GARTATRO.WS.Exclude;
using LS.Exceptions;

/// <summary>
/// Code-behind of helpdesk/HelpdeskActions2.aspx: the saves of its popups when their form is
/// posted back (a saved ticket filter, the first mail account, a ticket's event, merging, the ticket
/// picked for an event) and the ticket page's replies, ignoring and closing calls and the clearing
/// of the notifications. Each answers JSON and ends the response.
/// </summary>
public class helpdesk_HelpdeskActions2 : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    protected HtmlForm customticketsfilterfrm, hdfirstrunfrm, frmaddtask, frmmergetickets, mergefrm;
    /// <summary>
    /// The first-run dialog's mail account fields and checkboxes; FirstRunMailAccount is the only
    /// handler that reads them.
    /// </summary>
    protected TextBox SMTPserver, SMTPport, mailserver, serverport, address, displayname, inboxfolders, archivefolder, ignoredfolder, username, password;
    protected CheckBox ssl, authentication;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Holds the chosen handler until the postback check has passed.
        Action<JsReturnObject> work;
        switch (Request["action"])
        {
            case "addcustomfilter": work = AddCustomFilter; break;
            case "hdfirstrun": work = FirstRunMailAccount; break;
            case "addtask": work = AddTask; break;
            // Both action names run the same merge.
            case "mergetickets": case "merge": work = MergeTickets; break;
            case "sendmessage": work = SendMessage; break;
            case "declarespam": work = DeclareSpam; break;
            case "changestates": work = ChangeStates; break;
            case "selectticketforevent": work = PickTicket; break;
            // This action writes nothing into the return object and only clears the current user's
            // notifications.
            case "clearallnotifications": work = r => GARTATRO.User.Current().Cache.ClearNotifications(); break;
            // An unknown or missing action returns here, so Reply is never called and the response
            // is not ended.
            default: return;
        }
        // The popup saves need a postback, so a plain GET with action=addtask returns here. The
        // ticket page's four calls (sendmessage, declarespam, changestates, clearallnotifications)
        // skip this check.
        if (!IsPostBack && Request["action"] != "sendmessage" && Request["action"] != "declarespam" && Request["action"] != "changestates" && Request["action"] != "clearallnotifications")
            return;
        // Reply gets the handler itself and calls it; Response.End then stops the rest of the page
        // from running.
        HelpdeskActions.Reply(work);
        Response.End();
    }

    /// <summary>
    /// Saves the ticket list's filter tab fid as the agent's filter title, or over his filter
    /// overwritefilter.
    /// </summary>
    private void AddCustomFilter(JsReturnObject ret)
    {
        WebUser user = GARTATRO.User.Current();
        HelpdeskActions.Need(user.IsAgent());
        // A missing title becomes "" and is trimmed, so a title made only of spaces is rejected.
        string title = (Request["title"] ?? "").Trim();
        if (title == "")
            throw new CustomException(Tr.Do("Please fill in a title"));
        DataRow tab;
        // The tab row is taken from the same session dictionary the helpdesk master fills, under
        // the same lock. A fid that is not a number, or is not a key of that dictionary, gives
        // "This filter does not exist".
        lock (user.TabsLock)
        {
            var tabs = Session["filtertabs"] as Dictionary<int, DataRow>;
            int fid;
            if (tabs == null || !int.TryParse(Request["fid"], out fid) || !tabs.TryGetValue(fid, out tab))
                throw new CustomException(Tr.Do("This filter does not exist"));
        }
        // A missing overwritefilter means 0, a new filter; text that is not a number makes
        // int.Parse throw.
        int filterid = int.Parse(Request["overwritefilter"] ?? "0");
        if (filterid != 0)
        {
            // The delete matches the userid, so it only affects the agent's own filter;
            // HelpdeskActions.Need is given whether any row was deleted. The filter's items go
            // next, and a new filter is then inserted in place of the old one.
            HelpdeskActions.Need(DB.ExecuteNonQuery("DELETE FROM htblcustomticketfilters WHERE filterid = @p1 AND userid = @p2", DB.NewDBParameter("@p1", filterid), DB.NewDBParameter("@p2", user.UserID)) > 0);
            DB.ExecuteNonQuery("DELETE FROM htblcustomticketfilteritems WHERE filterid = @p1", DB.NewDBParameter("@p1", filterid));
        }
        // Every column of the tab row is saved except the nested filters table, page and filterid.
        // For columns title and agentid the insert becomes "([title], [agentid], userid) VALUES
        // (@p0, @p1, @user)", and the typed title replaces the tab's own title.
        List<DataColumn> columns = tab.Table.Columns.Cast<DataColumn>().Where(c => c.ColumnName != "filters" && c.ColumnName != "page" && c.ColumnName != "filterid").ToList();
        List<IDbDataParameter> values = columns.Select((c, i) => DB.NewDBParameter("@p" + i, c.ColumnName == "title" ? title : tab[c])).ToList();
        values.Add(DB.NewDBParameter("@user", user.UserID));
        // ExecuteInsert writes the new id into filterid, so an overwritten filter comes back with
        // a new id.
        DB.ExecuteInsert("INSERT INTO htblcustomticketfilters (" + string.Join(", ", columns.Select(c => "[" + c.ColumnName + "]")) + ", userid) VALUES ("
            + string.Join(", ", columns.Select((c, i) => "@p" + i)) + ", @user)", out filterid, values.ToArray());
        // The tab's filters column holds a DataTable of type and itemid rows; each one becomes an
        // item of the new filter.
        foreach (DataRow item in ((DataTable)tab["filters"]).Rows)
            DB.ExecuteNonQuery("INSERT INTO htblcustomticketfilteritems (filterid, [type], itemid) VALUES (@p1, @p2, @p3)",
                DB.NewDBParameter("@p1", filterid), DB.NewDBParameter("@p2", item["type"]), DB.NewDBParameter("@p3", item["itemid"]));
        // The client gets the new filter's id and its title.
        ret.AddedRows.Add(new[] { filterid.ToString(), title });
    }

    /// <summary>
    /// Makes the helpdesk's first (default) mail account of the first-run dialog and marks the
    /// first run done.
    /// </summary>
    private void FirstRunMailAccount(JsReturnObject ret)
    {
        HelpdeskActions.Need(GARTATRO.User.Current().IsInRole(Permission.EditConfiguration));
        // An account is made only when no mail account exists yet and the noaccnow box was not
        // ticked; in either case the first run is then marked done.
        if (DB.ExecuteDataset("SELECT accountid FROM htblemailaccounts").Rows.Count == 0 && Request["noaccnow"] != "on")
        {
            if (mailserver.Text == "" || SMTPserver.Text == "" || address.Text == "")
                throw new CustomException("Not all mail fields are filled in.");
            // The cipher comes from the CredentialEncryption object kept in application state.
            CredentialEncryption encryption = (CredentialEncryption)Application["CredentialEncryption"];
            int port, smtpport, accountid;
            // Port text that is not a number leaves the port at 0.
            int.TryParse(serverport.Text, out port);
            int.TryParse(SMTPport.Text, out smtpport);
            // An empty password is stored as empty text; any other password is stored encrypted.
            string secret = password.Text == "" ? "" : encryption.GetCipher().Encrypt(password.Text);
            // The new account is the default one (1) with protocol 1. The outgoing ssl,
            // authentication, username and password reuse @p5 to @p8, so SMTP gets the same values
            // as incoming mail. PasswordKeyHash is stored as NULL when the encryption has no hash.
            DB.ExecuteInsert(@"INSERT INTO htblemailaccounts (SMTPserver, incomingmailserver, address, displayname, sslincoming, authenticationincoming, usernameincoming, passwordincoming,
                SMTPport, serverport, [default], protocol, inboxfolders, archivefolder, trashfolder, aliases, PasswordKeyHash, ssloutgoing, authenticationoutgoing, usernameoutgoing,
                passwordoutgoing, noincoming, nooutgoing, protocoloutgoing) VALUES (@p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, 1, 1, @p11, @p12, @p13, '', @p14, @p5, @p6, @p7, @p8, 0, 0, 1)",
                out accountid, DB.NewDBParameter("@p1", SMTPserver.Text), DB.NewDBParameter("@p2", mailserver.Text), DB.NewDBParameter("@p3", address.Text),
                DB.NewDBParameter("@p4", displayname.Text), DB.NewDBParameter("@p5", ssl.Checked ? 1 : 0), DB.NewDBParameter("@p6", authentication.Checked ? 1 : 0),
                DB.NewDBParameter("@p7", username.Text), DB.NewDBParameter("@p8", secret), DB.NewDBParameter("@p9", smtpport), DB.NewDBParameter("@p10", port),
                DB.NewDBParameter("@p11", inboxfolders.Text), DB.NewDBParameter("@p12", archivefolder.Text), DB.NewDBParameter("@p13", ignoredfolder.Text),
                DB.NewDBParameter("@p14", (object)encryption.credentialEncryptionHash ?? DBNull.Value));
            // The client gets the new account's id and its display name.
            ret.AddedRows.Add(new[] { accountid.ToString(), displayname.Text });
        }
        // The flag is set both in the database and in the cached hdsetup row, so the running
        // application sees it at once.
        DB.ExecuteNonQuery("UPDATE htblsetup SET firstrun = 1");
        ((DataTable)Application["hdsetup"]).Rows[0]["firstrun"] = true;
    }

    /// <summary>
    /// Adds an event to ticket tid (title, description, agents, date and txtStart to enddate and
    /// txtEnd, reminder, scheduletype); with schedulestate the ticket gets that state.
    /// </summary>
    private void AddTask(JsReturnObject ret)
    {
        WebUser user = GARTATRO.User.Current();
        HelpdeskActions.Need(user.IsInRole(Permission.AlterEvents));
        // Only the first of the posted ticket ids is used; an empty list makes First throw.
        int tid = HelpdeskActions.TicketIds().First();
        // The date and time fields are joined with a space and parsed with the user's date format
        // plus the current culture's short time pattern. Text in any other form makes ParseExact
        // throw.
        DateTime start = DateTime.ParseExact(Request["date"] + " " + Request["txtStart"], user.DateFormat + " " + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern, System.Globalization.CultureInfo.CurrentCulture);
        DateTime end = DateTime.ParseExact(Request["enddate"] + " " + Request["txtEnd"], user.DateFormat + " " + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern, System.Globalization.CultureInfo.CurrentCulture);
        // An end equal to the start is allowed.
        if (end < start)
            throw new CustomException(Tr.Do("Start date should be lower than end date"));
        int eventid;
        // Events are stored as not all-day, public and not deleted. The reminder defaults to 15
        // when it is not sent, while scheduletype must be a number because int.Parse throws
        // otherwise.
        DB.ExecuteInsert("INSERT INTO htblschedule (title, description, createdby, ticketid, [date], enddate, typeid, allday, reminder, [public], deleted) VALUES (@p1, @p2, @p3, @p4, @p5, @p6, @p7, 0, @p8, 1, 0)",
            out eventid, DB.NewDBParameter("@p1", Request["title"]), DB.NewDBParameter("@p2", Request["description"] ?? ""), DB.NewDBParameter("@p3", user.AgentID), DB.NewDBParameter("@p4", tid),
            DB.NewDBParameter("@p5", start), DB.NewDBParameter("@p6", end), DB.NewDBParameter("@p7", int.Parse(Request["scheduletype"])), DB.NewDBParameter("@p8", int.Parse(Request["reminder"] ?? "15")));
        // Without an agents value the event goes to the agent who creates it; each agent's first
        // reminder time is the event's start.
        foreach (int agent in HelpdeskActions.Ids(Request["agents"] ?? user.AgentID.ToString()))
            DB.ExecuteNonQuery("INSERT INTO htblscheduleagents (scheduleid, agentid, nextreminder, editAllowed) VALUES (@p1, @p2, @p3, 1)",
                DB.NewDBParameter("@p1", eventid), DB.NewDBParameter("@p2", agent), DB.NewDBParameter("@p3", start));
        // The event's cache entry is refreshed only after its agent rows are written.
        CacheController.UpdateCacheItem(CacheItem.Event, eventid);
        int state;
        // A missing, non-numeric or zero schedulestate leaves the ticket's state as it is.
        if (int.TryParse(Request["schedulestate"], out state) && state > 0)
            DB.ExecuteNonQuery("UPDATE htblticket SET ticketstateid = @p1 WHERE ticketid = @p2", DB.NewDBParameter("@p1", state), DB.NewDBParameter("@p2", tid));
        // History type 8 records the event's title and id on the ticket.
        HelpdeskActions.AddHistory(tid, 8, null, Request["title"], null, null, null, eventid);
        // The client gets the event id, its title and the start in the user's date and time
        // format.
        ret.AddedRows.Add(new[] { eventid.ToString(), Request["title"], start.ToString(user.DateFormatTime) });
    }

    /// <summary>
    /// Merges the chosen tickets (ids, "-" or "," separated) into parentid (or mergeparent): their
    /// notes, files, users, assets and events move to it, then they are deleted; mergestatus gives
    /// the parent a new state.
    /// </summary>
    private void MergeTickets(JsReturnObject ret)
    {
        HelpdeskActions.Need(GARTATRO.User.Current().IsInRole(Permission.MergeTickets));
        // The parent is mergeparent unless that is missing or "-1", then the posted parentid, then
        // id. For example, mergeparent=-1 with parentid=12 gives 12.
        int parent = int.Parse(Request["mergeparent"] != null && Request["mergeparent"] != "-1" ? Request["mergeparent"] : Request.Form["parentid"] ?? Request["id"]);
        // The ids "3-5" become "3,5". The parent is added and Distinct removes repeats, so the
        // parent appears once and is included in the rights check.
        List<int> tickets = HelpdeskActions.Ids((Request.Form["ids"] ?? Request.QueryString["ids"] ?? "").Replace('-', ',')).Concat(new[] { parent }).Distinct().ToList();
        // Edit rights are checked for every ticket before anything is changed.
        HelpdeskActions.Need(tickets.All(TicketController.HasEditRights));
        foreach (int child in tickets.Where(t => t != parent))
        {
            IDbDataParameter[] both = { DB.NewDBParameter("@p1", parent), DB.NewDBParameter("@p2", child) };
            // The child's notes move to the parent, and its notetype 3 note becomes notetype 1, so
            // the notetype 3 notes left on the parent are only its own.
            DB.ExecuteNonQuery("UPDATE htblnotes SET ticketid = @p1, notetype = CASE WHEN notetype = 3 THEN 1 ELSE notetype END WHERE ticketid = @p2", both);
            // The child's requester becomes a related user of the parent, unless he is already the
            // parent's requester.
            DB.ExecuteNonQuery("INSERT INTO htblticketuserrelation (ticketid, userid) SELECT @p1, fromuserid FROM htblticket WHERE ticketid = @p2 AND fromuserid NOT IN (SELECT fromuserid FROM htblticket WHERE ticketid = @p1)", both);
            // These two inserts copy the child's related users and assets, skipping any the parent
            // already has.
            DB.ExecuteNonQuery("INSERT INTO htblticketuserrelation (ticketid, userid) SELECT DISTINCT @p1, userid FROM htblticketuserrelation WHERE ticketid = @p2 AND userid NOT IN (SELECT userid FROM htblticketuserrelation WHERE ticketid = @p1)", both);
            DB.ExecuteNonQuery("INSERT INTO htblticketasset (ticketid, assetid) SELECT DISTINCT @p1, assetid FROM htblticketasset WHERE ticketid = @p2 AND assetid NOT IN (SELECT assetid FROM htblticketasset WHERE ticketid = @p1)", both);
            DB.ExecuteNonQuery("UPDATE htblschedule SET ticketid = @p1 WHERE ticketid = @p2", both);
            // The child's own rows are deleted only after the copies above, because the copies
            // read from those same rows; the ticket row itself is deleted last.
            foreach (string table in new[] { "htblticketuserrelation", "htblticketasset", "htblticketsubscribers", "htblticketcustomfield", "htblticketteam", "htblhistory", "htblticket" })
                DB.ExecuteNonQuery("DELETE FROM " + table + " WHERE ticketid = @p2", DB.NewDBParameter("@p2", child));
            // Each merged child's id is sent back.
            ret.AddedRows.Add(new[] { child.ToString() });
        }
        int state;
        if (int.TryParse(Request["mergestatus"], out state) && state > 0)
            DB.ExecuteNonQuery("UPDATE htblticket SET ticketstateid = @p1 WHERE ticketid = @p2", DB.NewDBParameter("@p1", state), DB.NewDBParameter("@p2", parent));
        // History type 9 is written on the parent for each child, after each child's own history
        // rows have been deleted.
        foreach (int child in tickets.Where(t => t != parent))
            HelpdeskActions.AddHistory(parent, 9, null, null, null, child); // the merged ticket's number, as the bell shows it
        // Every event now on the parent, including the moved ones, is refreshed in the cache.
        foreach (int schedule in DB.ExecuteDataset("SELECT scheduleid FROM htblschedule WHERE ticketid = @p1", DB.NewDBParameter("@p1", parent)).Rows.Cast<DataRow>().Select(r => (int)r["scheduleid"]))
            CacheController.UpdateCacheItem(CacheItem.Event, schedule);
        // Emsg carries the parent id, the ticket that remains.
        ret.Emsg = parent.ToString();
    }

    /// <summary>
    /// Adds a reply (notetype 1) or internal note (2) to ticket tid from the ticket page's note
    /// form (note); an agent may give the ticket a new state (newstate) with it.
    /// </summary>
    private void SendMessage(JsReturnObject ret)
    {
        WebUser user = GARTATRO.User.Current();
        // tid is required; a missing or non-numeric tid makes int.Parse throw.
        int tid = int.Parse(Request["tid"]);
        HelpdeskActions.Need(TicketController.HasTicketAccess(tid, false));
        // Only an agent can make an internal note (2); a note from anyone else is saved as 1
        // whatever notetype says.
        int notetype = user.IsAgent() && Request["notetype"] == "2" ? 2 : 1;
        // Agents need the permission for the kind of note, and internal notes also need edit
        // rights. Other users only need the access check above.
        if (user.IsAgent())
            HelpdeskActions.Need(notetype == 2 ? user.IsInRole(Permission.AllowToCreateInternalNotes) && TicketController.HasEditRights(tid) : user.IsInRole(Permission.AllowToCreatePublicNotes));
        // The note is sanitized before the empty check, so text that sanitizes to nothing is
        // rejected.
        string note = Vereyon.Web.HtmlSanitizer.SanitizeHtml(Request["note"] ?? "");
        if (note.Trim() == "")
            throw new CustomException(Tr.Do("Please fill in a message"));
        int noteid;
        // The note gets the database's current time and status 1.
        DB.ExecuteInsert("INSERT INTO htblnotes (ticketid, userid, [date], note, notetype, status) VALUES (@p1, @p2, GETDATE(), @p3, @p4, 1)", out noteid,
            DB.NewDBParameter("@p1", tid), DB.NewDBParameter("@p2", user.UserID), DB.NewDBParameter("@p3", note), DB.NewDBParameter("@p4", notetype));
        DB.ExecuteNonQuery("UPDATE htblticket SET userid_lastnote = @p1 WHERE ticketid = @p2", DB.NewDBParameter("@p1", user.UserID), DB.NewDBParameter("@p2", tid));
        // Attached files are kept once by their SHA-1 (bithash), under a uid, in the attachments folder.
        for (int i = 0; i < Request.Files.Count && GARTATRO.Utils.FixDbNull<bool>(((DataTable)Application["hdsetup"]).Rows[0]["allowattachments"]); i++)
        {
            // The loop also stops as soon as the allowattachments setting is off, because that
            // setting is part of the loop condition and is read on every pass.
            System.Web.HttpPostedFile file = Request.Files[i];
            // Empty uploads are skipped.
            if (file.ContentLength == 0)
                continue;
            byte[] data = new byte[file.ContentLength];
            file.InputStream.Read(data, 0, data.Length);
            // The SHA-1 hash is written as 40 lowercase hex characters without dashes.
            string hash = BitConverter.ToString(System.Security.Cryptography.SHA1.Create().ComputeHash(data)).Replace("-", "").ToLower();
            DataTable known = DB.ExecuteDataset("SELECT fileid FROM htblfiles WHERE bithash = @p1", DB.NewDBParameter("@p1", hash));
            int fileid;
            // A file whose hash is already stored reuses that file row, and nothing is written to
            // disk.
            if (known.Rows.Count > 0)
                fileid = (int)known.Rows[0]["fileid"];
            else
            {
                // A new file is saved under a new GUID in the attachments folder, which is created
                // when missing, and then gets its file row.
                string uid = Guid.NewGuid().ToString();
                System.IO.Directory.CreateDirectory(HelpdeskActions.AttachmentsFolder());
                System.IO.File.WriteAllBytes(System.IO.Path.Combine(HelpdeskActions.AttachmentsFolder(), uid), data);
                DB.ExecuteInsert("INSERT INTO htblfiles (uid, bithash, uploaded) VALUES (@p1, @p2, GETDATE())", out fileid, DB.NewDBParameter("@p1", uid), DB.NewDBParameter("@p2", hash));
            }
            // Each note gets its own attachment row, holding the uploaded name with any client
            // path removed.
            DB.ExecuteNonQuery("INSERT INTO htblattachements (noteid, fileid, filename, deleted) VALUES (@p1, @p2, @p3, 0)",
                DB.NewDBParameter("@p1", noteid), DB.NewDBParameter("@p2", fileid), DB.NewDBParameter("@p3", System.IO.Path.GetFileName(file.FileName)));
        }
        int state;
        // Because of the && chain, the UPDATE runs only for an agent with the permission and a
        // positive newstate. changed is true only when a ticket row was actually updated.
        bool changed = user.IsAgent() && user.IsInRole(Permission.AllowToChangeStateOfTickets) && int.TryParse(Request["newstate"], out state) && state > 0
            && DB.ExecuteNonQuery("UPDATE htblticket SET ticketstateid = @p1 WHERE ticketid = @p2", DB.NewDBParameter("@p1", state), DB.NewDBParameter("@p2", tid)) > 0;
        // A reply is history type 11 (30 with a new state), an internal note 12 (50), with the note.
        HelpdeskActions.AddHistory(tid, notetype == 2 ? (changed ? 50 : 12) : (changed ? 30 : 11), null, null, noteid);
        // Emsg carries the new note's id.
        ret.Emsg = noteid.ToString();
    }

    /// <summary>
    /// The ticket picked for an event (ids): its number and subject.
    /// </summary>
    private void PickTicket(JsReturnObject ret)
    {
        // The first posted ticket id is used; the client gets that id and its subject as one row.
        int tid = HelpdeskActions.TicketIds().First();
        ret.AddedRows.Add(new[] { tid.ToString(), DB.ExecuteScalar("SELECT subject FROM htblticket WHERE ticketid = @p1", DB.NewDBParameter("@p1", tid)).ToString() });
    }

    /// <summary>
    /// Ignores ticket tid (spam): it leaves the ticket lists.
    /// </summary>
    private void DeclareSpam(JsReturnObject ret)
    {
        // Each ticket is marked spam = 1 and gets history type 20. PrintPreview's ticket count
        // leaves out these tickets.
        HelpdeskActions.Need(GARTATRO.User.Current().IsInRole(Permission.SetSpam));
        foreach (int tid in HelpdeskActions.TicketIds())
        {
            DB.ExecuteNonQuery("UPDATE htblticket SET spam = 1 WHERE ticketid = @p1", DB.NewDBParameter("@p1", tid));
            HelpdeskActions.AddHistory(tid, 20);
        }
    }

    /// <summary>
    /// Gives the tickets (ids) the state state; with onlyown=1 only those of the agent change.
    /// </summary>
    private void ChangeStates(JsReturnObject ret)
    {
        WebUser user = GARTATRO.User.Current();
        HelpdeskActions.Need(user.IsInRole(Permission.AllowToChangeStateOfTickets));
        // state is required; a missing or non-numeric state makes int.Parse throw.
        int state = int.Parse(Request["state"]);
        foreach (int tid in HelpdeskActions.TicketIds())
        {
            // With onlyown=1 and without the permission for other tickets, a ticket whose agentid
            // differs from the user's is skipped. An unassigned ticket is skipped too, because its
            // agentid converts to "".
            if (Request["onlyown"] == "1" && !user.IsInRole(Permission.AllowToChangeStateOfOtherticketsToSolved)
                && Convert.ToString(DB.ExecuteScalar("SELECT agentid FROM htblticket WHERE ticketid = @p1", DB.NewDBParameter("@p1", tid))) != user.AgentID.ToString())
                continue;
            // Each changed ticket gets history type 1 and is reported back; skipped tickets are
            // not.
            DB.ExecuteNonQuery("UPDATE htblticket SET ticketstateid = @p1 WHERE ticketid = @p2", DB.NewDBParameter("@p1", state), DB.NewDBParameter("@p2", tid));
            HelpdeskActions.AddHistory(tid, 1);
            ret.AddedRows.Add(new[] { tid.ToString() });
        }
    }
}
