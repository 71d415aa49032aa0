/*
 * Builds the HTML for helpdesk action popups: the change history of a note or ticket description,
 * the change-SLA and custom-SLA forms, and a picker of custom fields a ticket does not yet have.
 * Each __BuildControl method creates an HtmlForm, stores it in a page field and attaches a
 * __Render method as its render delegate. When the form renders, that method writes the markup
 * straight to the writer. The render methods read the request values action, id, one and tid, and
 * query the database inline while writing. The history renderer also rewrites inline "cid:" image
 * sources into getattachement links.
 */
using System;
using System.Web;
using System.Globalization;
using System.Security.Principal;
using System.Web.Security;
using System.Web.UI;
using System.Web.Profile;
using System.Web.SessionState;
using System.Web.Management;
using System.Diagnostics;
using System.Data;
using ASP;
namespace ASP
{
    public partial class helpdesk_helpdeskactions_aspx : global::helpdesk_HelpdeskActions, System.Web.IHttpHandler {
        /// <summary>
        /// Writes the before/after view of every stored edit. Request["action"] picks the mode.
        /// With "editnotehistory", id is a note id. With any other action, id is a ticket id and
        /// the ticket's description history is shown. Rows are paired in date order, so the
        /// "Changed" side of one entry is the "Original" side of the next. The last entry is
        /// compared with the current text. If the ticket access check fails, only the style block
        /// is written.
        /// </summary>
        private void __Rendereditnotehistoryfrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            
            // Makes the dialog's form scroll when a long history overflows the dialog.
            __w.Write("\r\n\r\n    <style type=\"text/css\">\r\n        #DialogLoader form {\r\n            overflow: auto;\r\n        }\r\n    " +
                    "</style>\r\n   ");

            // In note mode the old versions come from htblnotehistory. In description mode they
            // come from htbloldticketdata, with description and changed aliased to note and date
            // so the loop below can read both the same way. The description query also returns
            // subject, which the h3 headings later depend on. Both queries sort ascending, and the
            // pairing of row j with row j+1 depends on that order.
            System.Data.DataTable olddata = (this.Request["action"] == "editnotehistory") ? GARTATRO.DB.ExecuteDataset(@"SELECT htblusers.userid, htblusers.name, htblusers.username, htblusers.userdomain, htblnotehistory.note, htblnotehistory.date, htblnotehistory.noteid
                                            FROM htblnotehistory INNER JOIN htblusers ON htblnotehistory.userid = htblusers.userid
                                            WHERE htblnotehistory.noteid = @p1 ORDER BY htblnotehistory.date ASC", GARTATRO.DB.NewDBParameter("@p1", this.Request["id"])) : GARTATRO.DB.ExecuteDataset(@"SELECT htblusers.userid, htblusers.name, htblusers.username, htblusers.userdomain, htbloldticketdata.subject, htbloldticketdata.description AS note, htbloldticketdata.changed AS date
                                            FROM htbloldticketdata INNER JOIN htblusers ON htbloldticketdata.userid = htblusers.userid
                                            WHERE htbloldticketdata.ticketid = @p1 ORDER BY htbloldticketdata.changed ASC", GARTATRO.DB.NewDBParameter("@p1", this.Request["id"]));
            // Loads the current version. In description mode it is the ticket's note with notetype
            // 3, joined to htblticket for the current subject. Later code reads Rows[0] without
            // checking, so an id with no matching row throws there.
            System.Data.DataTable newdata = (this.Request["action"] == "editnotehistory") ? GARTATRO.DB.ExecuteDataset(@"SELECT htblnotes.note, htblusers.name, htblusers.username, htblusers.userdomain, htblnotes.ticketid, htblnotes.noteid FROM htblnotes INNER JOIN
                                                    htblusers ON htblusers.userid = htblnotes.userid WHERE htblnotes.noteid = @p1", GARTATRO.DB.NewDBParameter("@p1", this.Request["id"])) : GARTATRO.DB.ExecuteDataset(@"SELECT htblnotes.note, htblusers.name, htblusers.username, htblusers.userdomain, htblnotes.ticketid, htblnotes.noteid, htblticket.subject
                                                    FROM htblnotes INNER JOIN htblusers ON htblusers.userid = htblnotes.userid INNER JOIN htblticket ON htblnotes.ticketid = htblticket.ticketid 
                                                    WHERE htblnotes.ticketid = @p1 AND htblnotes.notetype = 3", GARTATRO.DB.NewDBParameter("@p1", this.Request["id"]));
            // In note mode the request id is already the note id. In description mode it is taken
            // from the current description row. Every attachment lookup below is keyed on this one
            // noteid, including the lookups for old versions.
            int noteid = int.Parse(this.Request["action"] == "editnotehistory" ? this.Request["id"].ToString() : newdata.Rows[0]["noteid"].ToString());

            // Access is checked against the ticket that owns the current note, so both modes use
            // the same ticket permission.
            if (GARTATRO.Controllers.TicketController.HasTicketAccess(int.Parse(newdata.Rows[0]["ticketid"].ToString()), false))
            {
                // Collects the current text with its inline image sources rewritten. It is only
                // written out as the "Changed" side of the last history entry.
                string newMailText = "";
                string newmessage = newdata.Rows[0]["note"].ToString();
                string uid = "";
                //Find all embedded files 

                int icid = 0;
                int cid = 0;
                // Searches the rest of the text starting at icid for the 9-character marker
                // src="cid:. The loop ends when IndexOf on the remaining substring returns -1.
                while((cid = newmessage.Substring(icid, newmessage.Length - icid).IndexOf("src=\"cid:")) > -1 )
                {
                    // IndexOf was applied to a substring that starts at icid, so adding icid turns
                    // the hit into an index in the whole message.
                    cid = cid+icid;
                    // Finds the closing quote after the content id. For <img src="cid:abc"> with
                    // icid 0: cid is 5, the id starts at 14, the quote is 3 characters later, so
                    // endsrc is 17.
                    int endsrc = newmessage.Substring(cid + 9).IndexOf('"')+cid+9;
                    uid = "";
                    try
                    {
                        // Looks up the stored file uid for this content id on this note. If no row
                        // matches, Rows[0] throws and the empty catch swallows it. uid then stays
                        // empty, which was reset just above, and the link is still written with an
                        // empty fileuid.
                        uid = (string)GARTATRO.DB.ExecuteDataset(@"select uid from htblfiles inner join htblattachements on htblattachements.fileid = htblfiles.fileid where htblattachements.contentid = @p1 AND htblattachements.noteid = @p2", GARTATRO.DB.NewDBParameter("@p1", newmessage.Substring(cid + 9, endsrc - cid - 9)), GARTATRO.DB.NewDBParameter("@p2", noteid)).Rows[0][0].ToString();
                    }
                    catch
                    {
                    }
                    // Copies everything up to and including src=" (cid+5 - icid characters, which
                    // is 10 in the example). It then adds the attachment URL and its closing quote
                    // in place of the original cid:abc" text.
                    newMailText += newmessage.Substring(icid, cid+5 - icid) + "HelpdeskActions.aspx?action=getattachement&fileuid=" + uid + "&nid=" + noteid + "\"";
                    // Resumes the search after the closing quote, at index 18 in the example, so
                    // the same marker is not found again.
                    icid = endsrc + 1;
                }

                // Appends the text after the last rewritten source. If no marker was found, this
                // is the whole message unchanged.
                newMailText += newmessage.Substring(icid, newmessage.Length - icid);

                // With no stored old versions there is nothing to pair, so only the "not altered"
                // message is written and the method returns.
                if (olddata.Rows.Count == 0)
                {
                    
                    __w.Write("<p style=\"float: left;\">\r\n    ");
                    __w.Write(GARTATRO.Tr.Do("This note has not been altered"));
                    __w.Write(".</p>\r\n");
                    return;
                }

                // One block per stored edit. Example: old rows A (oldest) and B with current text
                // C give "Change 1/2" showing A → B and "Change 2/2" showing B → C.
                for (int j = 0; j < olddata.Rows.Count; j++)
                {
                    
                    __w.Write("\r\n<div class=\"stippel\" style=\"float: left; padding-bottom: 10px;\">\r\n    <p sty" +
                            "le=\"float: left; font-weight: bold; margin-bottom: 10px;\">\r\n        <img alt" +
                            "=\"\" src=\"");
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("images/user_edit.gif\" align=\"absbottom\" width=\"16\"\r\n            height=\"16" +
                            "\" />&nbsp;");
                    __w.Write(GARTATRO.Tr.Do("Change"));
                    __w.Write("\r\n        ");
                    // The counter is 1-based. HtmlEncode on an int yields its plain digits.
                    __w.Write(System.Web.HttpUtility.HtmlEncode(j + 1));
                    __w.Write("/");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(olddata.Rows.Count));
                    __w.Write("\r\n        ");
                    __w.Write(GARTATRO.Tr.Do("by"));
                    __w.Write("\r\n        ");
                    // Only users with Tickets_ViewUserPage get a link to the editor's user page.
                    // Everyone else gets a plain popup span keyed on the user id.
                    if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Tickets_ViewUserPage))
                    {
                        
                        // The row with userdomain ".." and username "Unauthenticated" has no user
                        // page to link to. It falls back to the id-keyed span even for permitted
                        // viewers.
                        if (!(olddata.Rows[j]["userdomain"].ToString() == ".." && olddata.Rows[j]["username"].ToString() == "Unauthenticated"))
                        {
                            
                            __w.Write("\r\n        <a style=\"color: #0084B4;\" class=\"popup\" rel=\"u||");
                            // The rel value packs domain and username as u||domain||username. The
                            // same two values are also passed to user.aspx as query parameters.
                            __w.Write(System.Web.HttpUtility.HtmlEncode(olddata.Rows[j]["userdomain"]));
                            __w.Write("||");
                            __w.Write(System.Web.HttpUtility.HtmlEncode(olddata.Rows[j]["username"]));
                            __w.Write("\"\r\n            href=\"");
                            __w.Write(GARTATRO.General.PathPrefix());
                            __w.Write("user.aspx?username=");
                            __w.Write(System.Web.HttpUtility.HtmlEncode(olddata.Rows[j]["username"]));
                            __w.Write("&userdomain=");
                            __w.Write(System.Web.HttpUtility.HtmlEncode(olddata.Rows[j]["userdomain"]));
                            __w.Write("\">\r\n            ");
                            __w.Write(System.Web.HttpUtility.HtmlEncode(olddata.Rows[j]["name"]));
                            __w.Write("</a>\r\n        ");
                            
                        }
                        else
                        {
                            
                            // The hdu|| popup key uses the numeric userid instead of the domain
                            // and name.
                            __w.Write("\r\n        <span style=\"color: #0084B4;\" class=\"popup\" rel=\"hdu||");
                            __w.Write(olddata.Rows[j]["userid"]);
                            __w.Write("\"\r\n            href=\"#\">\r\n            ");
                            __w.Write(System.Web.HttpUtility.HtmlEncode(olddata.Rows[j]["name"]));
                            __w.Write("</span>\r\n        ");
                            
                        }
                        
                    }
                    else
                    {
                        
                        __w.Write("\r\n        <span style=\"color: #0084B4;\" class=\"popup\" rel=\"hdu||");
                        __w.Write(olddata.Rows[j]["userid"]);
                        __w.Write("\"\r\n            href=\"#\">\r\n            ");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(olddata.Rows[j]["name"]));
                        __w.Write("</span>\r\n        ");
                        
                    }
                    
                    __w.Write(GARTATRO.Tr.Do("on"));
                    __w.Write("\r\n        ");
                    // The date column is cast directly to DateTime, so a NULL date would throw
                    // here. It is formatted with the current user's DateFormatTime pattern under
                    // invariant culture.
                    __w.Write(System.Web.HttpUtility.HtmlEncode(((System.DateTime)olddata.Rows[j]["date"]).ToString(GARTATRO.User.Current().DateFormatTime, DateTimeFormatInfo.InvariantInfo)));
                    __w.Write("\r\n    </p>\r\n    <br class=\"clear\" />\r\n    <div>\r\n    <span style=\"font-style: italic;color: gray;\">Original</span>\r\n        <div style=\"padding: 3px;margin: 15px;overflow-x: auto;max-width: 900px\">\r\n            ");

                    // Only the description-history query returns a subject column. Reading it in
                    // note mode would fail, so the heading is limited to that action.
                    if (this.Request["action"] == "editdescriptionhistory")
                    {
                        __w.Write("\r\n                <h3>");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(olddata.Rows[j]["subject"]));
                        __w.Write("</h3>\r\n                <br class=\"clear\"/>\r\n            ");

                    }
                    // Gets the "Original" side: old row j with its inline sources rewritten the
                    // same way as the current text.
                    string body = "";

                     
                    //Find all embedded files 
                    string message = olddata.Rows[j]["note"].ToString();
                    uid = "";
                    int cid2 = 0;
                    int end = 0;
                    // Same scan as the current text, using end as the running offset. Image links
                    // in old versions resolve against the current noteid, not a per-version id.
                    while ((cid2 = message.Substring(end, message.Length - end).IndexOf("src=\"cid:")) > -1)
                    {
                        cid2 = cid2 + end;
                        int endsrc = message.Substring(cid2 + 9).IndexOf('"') + cid2 + 9;
                        try
                        {
                            string contentid = message.Substring(cid2 + 9, endsrc - cid2 - 9);
                            // A content id with no match throws inside the try and is ignored,
                            // leaving the fileuid empty or set by an earlier match in this
                            // message.
                            uid = (string)GARTATRO.DB.ExecuteDataset(@"select uid from htblfiles 
inner join htblattachements on htblattachements.fileid = htblfiles.fileid 
where htblattachements.contentid = @p1 AND htblattachements.noteid = @p3", GARTATRO.DB.NewDBParameter("@p1", contentid), GARTATRO.DB.NewDBParameter("@p3", noteid)).Rows[0][0].ToString();
                            
                        }
                        catch
                        {
                        }

                        // Keeps the text up to src=" and replaces the rest of the cid source with
                        // the attachment link, including its closing quote.
                        body += message.Substring(end, cid2 + 5 - end) + "HelpdeskActions.aspx?action=getattachement&fileuid=" + uid + "&nid=" + noteid + "\"";
                        // The next search starts just past the closing quote of the source that
                        // was rewritten.
                        end = endsrc + 1;
                    }

                    // Adds the text after the last rewritten source, or the whole old text if it
                    // had no inline images.
                    body += message.Substring(end, message.Length - end);

                    // The rewritten note is written as markup so the stored HTML renders in the
                    // dialog.
                    __w.Write(body);
                    __w.Write("\r\n        </div>\r\n        <br />\r\n        <span style=\"font-style: italic;color: gray;\">Changed</span>\r\n        <div style=\"padding: 3px; margin: 15px;overflow-x: auto;max-width: 900px\">\r\n            \r\n            ");

                    // The newest stored version has no later history row. Its "Changed" side is
                    // therefore the current note text and, in description mode, the current ticket
                    // subject.
                    if (j == olddata.Rows.Count - 1)
                    {
                        if (this.Request["action"] == "editdescriptionhistory")
                        {
                            __w.Write("\r\n                    <h3>");
                            __w.Write(System.Web.HttpUtility.HtmlEncode(newdata.Rows[0]["subject"]));
                            __w.Write("</h3>\r\n                    <br class=\"clear\"/>\r\n                ");

                        }
                        __w.Write(newMailText);
                        __w.Write("\r\n            ");

                    }
                    else
                    {
                        string newbody = "";

                        if (this.Request["action"] == "editdescriptionhistory")
                        {
                            __w.Write("\r\n                    <h3>");
                            // For older entries the "Changed" subject is the next history row's
                            // subject, not the current one.
                            __w.Write(System.Web.HttpUtility.HtmlEncode(olddata.Rows[j+1]["subject"]));
                            __w.Write("</h3>\r\n                    <br class=\"clear\"/>\r\n               ");

                        }

                        // Gets the "Changed" side from the next stored version, with the same cid
                        // rewriting.
                        string secondmessage = olddata.Rows[j+1]["note"].ToString();
                        uid = "";
                        int secondcid = 0;
                        int secondend = 0;

                        while ((secondcid = secondmessage.Substring(secondend, secondmessage.Length - secondend).IndexOf("src=\"cid:")) > -1)
                        {
                            secondcid = secondcid + secondend;

                            // Same closing-quote search as above, offset by the 9 characters of
                            // src="cid:.
                            int secondendsrc = secondmessage.Substring(secondcid + 9).IndexOf('"') + secondcid + 9;
                            try
                            {
                                string contentid = secondmessage.Substring(secondcid + 9, secondendsrc - secondcid - 9);
                                uid = (string)GARTATRO.DB.ExecuteDataset(@"select uid from htblfiles inner join htblattachements on htblattachements.fileid = htblfiles.fileid where htblattachements.contentid = @p1 AND htblattachements.noteid = @p2", GARTATRO.DB.NewDBParameter("@p1", contentid), GARTATRO.DB.NewDBParameter("@p2", noteid)).Rows[0][0].ToString();
                            }
                            catch
                            {
                            }
                            // Builds the replacement the same way as in the other two loops, so
                            // all three sides link to the same getattachement action.
                            newbody += secondmessage.Substring(secondend, secondcid + 5 - secondend) + "HelpdeskActions.aspx?action=getattachement&fileuid=" + uid + "&nid=" + noteid + "\"";
                            secondend = secondendsrc + 1;
                        }

                        // Adds the text after the last rewritten source of the next version.
                        newbody += secondmessage.Substring(secondend, secondmessage.Length - secondend);

                        __w.Write(newbody);
                        __w.Write("\r\n            ");

                    }

                    // Closes the entry's wrapper and clears the floats so the next entry starts on
                    // its own line.
                    __w.Write("\r\n        </div>\r\n    </div>\r\n</div>\r\n<br />\r\n<br class=\"clear\" />\r\n");
                    
                }
            }

        }
        
        /// <summary>
        /// Creates the change-SLA form as a multipart POST with the popup class, and stores it in
        /// the changeslafrm field so other page code can reach it. Its content comes only from the
        /// render delegate set below.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlchangeslafrm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.changeslafrm = @__ctrl;
            @__ctrl.ID = "changeslafrm";
            @__ctrl.Method = "post";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            @__ctrl.Enctype = "multipart/form-data";
            // The form's inner markup is written by __Renderchangeslafrm when the form renders,
            // not by child controls.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderchangeslafrm));
            return @__ctrl;
        }
        /// <summary>
        /// Renders the change-SLA form. With one=1 it first shows the ticket's current SLA
        /// countdown. It always offers day, hour and minute selects named sladay, slahour and
        /// slaminute for the new time. A ticket with one=1 but no SLA deadline gets only a red
        /// notice and no inputs.
        /// </summary>
        private void __Renderchangeslafrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n");
            // Starts empty so the later checks can run when one is not "1". They short-circuit
            // before reaching Rows[0].
            System.Data.DataTable ticketTable = new System.Data.DataTable();
            if (Request["one"] != null && Request["one"] == "1")
            {
                // Picks the initial-response or resolve deadline by resolvecalc and subtracts
                // GETDATE() in SQL. In SQL Server a datetime difference comes back as a datetime
                // measured from 1900-01-01, which is why that date is subtracted later. A NULL
                // deadline makes slatime NULL.
                ticketTable = GARTATRO.DB.ExecuteDataset(@"SELECT  htblticket.ticketid, htblticket.ticketstateid, htblticket.sourceid, htblticket.priority, htblticket.fromuserid, htblticket.tickettypeid, htblticket.date, 
                                                        htblticket.agentid, htblusers.department, htblusers.company, GETDATE() AS datenow, CASE WHEN htblticket.resolvecalc = 0 THEN htblticket.slainitial - GETDATE() 
                                                        ELSE htblticket.slaresolved - GETDATE() END AS slatime, htblticket.resolvecalc AS slatype, htblticket.slaname
                                                        FROM htblticket LEFT OUTER JOIN htblusers ON htblusers.userid = htblticket.fromuserid
                                                        WHERE (htblticket.ticketid = @p1)", 
                                                        GARTATRO.DB.NewDBParameter("@p1", Request["id"]));

            }
            // A NULL slatime converts to an empty string through DBNull. Without an SLA, the form
            // writes only the notice and returns without any selects.
            if (Request["one"] != null && Request["one"] == "1" && ticketTable.Rows[0]["slatime"].ToString()=="")
            {
                __w.Write("\r\n<span style=\"color: red;\" id=\"missingsla\">This ticket does not have an SLA.</span>\r\n");
                return;
            } 
            
            __w.Write("\r\n<table cellpadding=\"2\" style=\"font-family: Arial, Helvetica, sans-serif; fon" +
                    "t-size: 12px\">\r\n    ");
 if(Request["one"]!= null && Request["one"]=="1") { 
                __w.Write("\r\n    <tr>\r\n        <td valign=\"top\">\r\n            <label>\r\n               " +
                        " ");
                __w.Write(GARTATRO.Tr.Do("Current SLA"));
                __w.Write(":</label>\r\n        </td>\r\n        <td>\r\n            ");

                // Turns the SQL datetime offset back into a signed TimeSpan. Remaining time gives
                // a positive span; an overdue deadline gives a negative one.
                TimeSpan diff = ((DateTime)ticketTable.Rows[0]["slatime"] - (DateTime.Parse("1900-01-01 00:00:00.000")));
                // Holds the sign. Days, Hours and Minutes of a negative TimeSpan are all negative,
                // so multiplying by ispos gives their absolute values.
                int ispos = (int)(diff.Ticks < 0 ? -1 : 1);
                // && binds tighter than ||, so the countdown is red when overdue, or when under 31
                // minutes remain with zero days and hours. For example, 0d 0h 20m is red and 0d 1h
                // 0m is black.
                string color = ((int)(diff.Days * ispos) == 0 && (int)(diff.Hours * ispos) == 0 && (int)(diff.Minutes * ispos) < 31 || ispos == -1 ? "#ff0000" : "#000000");
                __w.Write("\r\n            <span title=\" ");
                // resolvecalc is a bit column whose ToString gives "True" or "False" for
                // bool.Parse. False means the initial-response deadline is shown.
                __w.Write(!bool.Parse(ticketTable.Rows[0]["slatype"].ToString()) ? GARTATRO.Tr.Do("Initial response time") : GARTATRO.Tr.Do("Resolve time"));
                __w.Write("\"\r\n                style=\"color: ");
                __w.Write(color);
                __w.Write(";\">\r\n                ");
                __w.Write(System.Web.HttpUtility.HtmlEncode(ticketTable.Rows[0]["slaname"]));
                __w.Write(":&nbsp;<img style=\"margin-right: 5px;\" align=\"absbottom\"\r\n                    alt=\"\" src=\"");
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("images/");
                // The icon matches the deadline type: clock_green for initial response, the alarm
                // clock for resolve.
                __w.Write(!bool.Parse(ticketTable.Rows[0]["slatype"].ToString()) ? "clock_green" : "alarm-clock-select-remain");
                __w.Write(".png\"\r\n                    width=\"16\" height=\"16\" /><b style=\"margin-right: 2" +
                        "px;\">");
                // Shows the absolute parts with a leading "- " when overdue. A span of -1 day, -2
                // hours and -5 minutes reads "- 1d 2h 5m".
                __w.Write((ispos < 0 ? "- " : "") + (diff.Days * ispos) + ("d " + ((diff.Hours * ispos) + ("h " + ((diff.Minutes * ispos) + "m")))));
                __w.Write("</b></span>\r\n        </td>\r\n    </tr>\r\n    ");
 } 
                __w.Write("\r\n    <tr>\r\n        <td valign=\"top\">\r\n            <label>\r\n                " +
                        "");
                __w.Write(GARTATRO.Tr.Do("New time"));
                __w.Write(":</label>\r\n        </td>\r\n        <td>\r\n            <div class=\"slashuv" +
                        "e\">\r\n                <select name=\"sladay\" id=\"sladay\" class=\"selectp\" d" +
                        "ata-width=\"65px\">\r\n                    ");
 // Days range over 0 to 30. Option 1 is preselected, so by default the form posts 1 day, 0 hours
 // and 0 minutes.
 for (int i = 0; i < 31; i++) { 
                __w.Write("\r\n                    <option value=\"");
                __w.Write(i);
                __w.Write("\" ");
                __w.Write(i == 1 ? "selected=\"selected\" " : "");
                __w.Write(">\r\n                        ");
                __w.Write(i);
                __w.Write("</option>\r\n                    ");
 } 
                __w.Write("\r\n                </select>\r\n                <span style=\"padding-top: 4px; m" +
                        "argin-left: 2px; margin-right: 5px;\">\r\n                    ");
                __w.Write(GARTATRO.Tr.Do("days"));
                __w.Write("\r\n                </span>\r\n                <select name=\"slahour\" id=\"slah" +
                        "our\" class=\"selectp\" data-width=\"65px\">\r\n                    ");
 // Hours 0 to 23 with no preselection, so the browser shows the first option, 0.
 for (int i = 0; i < 24; i++) { 
                __w.Write("\r\n                    <option value=\"");
                __w.Write(i);
                __w.Write("\">\r\n                        ");
                __w.Write(i);
                __w.Write("</option>\r\n                    ");
 } 
                __w.Write("\r\n                </select>\r\n                <span style=\"padding-top: 4px; m" +
                        "argin-left: 2px; margin-right: 5px;\">\r\n                    ");
                __w.Write(GARTATRO.Tr.Do("hours"));
                __w.Write("\r\n                </span>\r\n                <select name=\"slaminute\" id=\"s" +
                        "laminute\" class=\"selectp\" data-width=\"65px\">\r\n                    ");
 // Minutes 0 to 59, also defaulting to 0.
 for (int i = 0; i < 60; i++) { 
                __w.Write("\r\n                    <option value=\"");
                __w.Write(i);
                __w.Write("\">\r\n                        ");
                __w.Write(i);
                __w.Write("</option>\r\n                    ");
 } 
                __w.Write("\r\n                </select>\r\n                <span style=\"padding-top: 4px; m" +
                        "argin-left: 2px; margin-right: 5px;\">\r\n                    ");
                __w.Write(GARTATRO.Tr.Do("minutes"));
                __w.Write("</span>\r\n            </div>\r\n        </td>\r\n    </tr>\r\n</table>\r\n");
 


        }
        
        /// <summary>
        /// Creates the custom-SLA form the same way as the change-SLA form and stores it in
        /// customslafrm. __Rendercustomslafrm writes its markup.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlcustomslafrm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.customslafrm = @__ctrl;
            @__ctrl.ID = "customslafrm";
            @__ctrl.Method = "post";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            @__ctrl.Enctype = "multipart/form-data";
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Rendercustomslafrm));
            return @__ctrl;
        }
        /// <summary>
        /// Renders the custom-SLA form. Unlike the change-SLA form, a ticket without a deadline
        /// shows "None" and still gets the inputs. It then offers a name field plus separate
        /// day/hour/minute selects for initial response (suffix 1) and resolve time (suffix 2).
        /// </summary>
        private void __Rendercustomslafrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n");
            System.Data.DataTable ticketTable = new System.Data.DataTable();
            if (Request["one"] != null && Request["one"] == "1")
            {
                // Same ticket and SLA countdown query as the change-SLA form. It runs only when
                // one is "1".
                ticketTable = GARTATRO.DB.ExecuteDataset(@"SELECT  htblticket.ticketid, htblticket.ticketstateid, htblticket.sourceid, htblticket.priority, htblticket.fromuserid, htblticket.tickettypeid, htblticket.date, 
                                                        htblticket.agentid, htblusers.department, htblusers.company, GETDATE() AS datenow, CASE WHEN htblticket.resolvecalc = 0 THEN htblticket.slainitial - GETDATE() 
                                                        ELSE htblticket.slaresolved - GETDATE() END AS slatime, htblticket.resolvecalc AS slatype, htblticket.slaname
                                                        FROM htblticket LEFT OUTER JOIN htblusers ON htblusers.userid = htblticket.fromuserid
                                                        WHERE (htblticket.ticketid = @p1)", 
                                                        GARTATRO.DB.NewDBParameter("@p1", Request["id"]));

            }

            __w.Write("\r\n<table cellpadding=\"2\" style=\"font-family: Arial, Helvetica, sans-serif; fon" +
                    "t-size: 12px\">\r\n    ");
 if(Request["one"]!= null && Request["one"]=="1") { 
                __w.Write("\r\n    <tr>\r\n        <td valign=\"top\">\r\n            <label>\r\n                ");
                __w.Write(GARTATRO.Tr.Do("Current SLA"));
                __w.Write(":</label>\r\n        </td>\r\n        <td>\r\n            ");
 // An empty slatime means no deadline is set. Only then is the "None" text written, and the
 // DateTime cast below is skipped.
 if(ticketTable.Rows[0]["slatime"].ToString() != "") {
                TimeSpan diff = ((DateTime)ticketTable.Rows[0]["slatime"] - (DateTime.Parse("1900-01-01 00:00:00.000")));
                int ispos = (int)(diff.Ticks < 0 ? -1 : 1);
                // Same red rule as the change-SLA form: overdue, or under 31 minutes with zero
                // days and hours.
                string color = ((int)(diff.Days * ispos) == 0 && (int)(diff.Hours * ispos) == 0 && (int)(diff.Minutes * ispos) < 31 || ispos == -1 ? "#ff0000" : "#000000");
                __w.Write("\r\n            <span title=\" ");
                __w.Write(!bool.Parse(ticketTable.Rows[0]["slatype"].ToString()) ? GARTATRO.Tr.Do("Initial response time") : GARTATRO.Tr.Do("Resolve time"));
                __w.Write("\"\r\n                style=\"color: ");
                __w.Write(color);
                __w.Write(";\">\r\n                ");
                __w.Write(System.Web.HttpUtility.HtmlEncode(ticketTable.Rows[0]["slaname"]));
                __w.Write(":&nbsp;<img style=\"margin-right: 5px;\" align=\"absbottom\"\r\n                    alt=\"\" src=\"");
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("images/");
                __w.Write(!bool.Parse(ticketTable.Rows[0]["slatype"].ToString()) ? "clock_green" : "alarm-clock-select-remain");
                __w.Write(".png\" /><b\r\n                        style=\"margin-right: 2px;\">");
                // Same countdown text as the change-SLA form, written as absolute parts with a
                // leading "- " when overdue.
                __w.Write((ispos < 0 ? "- " : "") + (diff.Days * ispos) + ("d " + ((diff.Hours * ispos) + ("h " + ((diff.Minutes * ispos) + "m")))));
                __w.Write("</b></span>\r\n            ");
 } else { 
                __w.Write(GARTATRO.Tr.Do("None"));
                __w.Write("\r\n            ");
 } 
                __w.Write("\r\n        </td>\r\n    </tr>\r\n    ");
 } 
                __w.Write("\r\n    <tr>\r\n        <td valign=\"top\">\r\n            <label>\r\n                ");
                __w.Write(GARTATRO.Tr.Do("Custom SLA"));
                __w.Write(":</label>\r\n        </td>\r\n        <td>\r\n            <table>\r\n                <tr>\r\n                    <td>\r\n                        ");
                __w.Write(GARTATRO.Tr.Do("Name"));
                // The posted slaname field is prefilled with the same text passed to Tr.Do for the
                // row label.
                __w.Write(":\r\n                    </td>\r\n                    <td>\r\n                        <input type=\"text\" id=\"slaname\" name=\"slaname\" value=\"");
                __w.Write(GARTATRO.Tr.Do("Custom SLA"));
                __w.Write("\"\r\n                            class=\"stylish\" style=\"width: 198px;\" />\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n                    <td>\r\n                        ");
                __w.Write(GARTATRO.Strings.UCaseFirst(GARTATRO.Tr.Do("Hours")));
                // Writes a block of static markup held in the page's UTF-8 resource, taken at the
                // given offset and length, between the "Hours" text and the initial-response
                // label.
                this.WriteUTF8ResourceString(__w, 32237, 429, true);
                __w.Write(GARTATRO.Tr.Do("Initial response time"));
                __w.Write(":\r\n                    </td>\r\n                    <td>\r\n                        <div class=\"slashuve\">\r\n                            <select id=\"sladay1\" name=\"sladay1\" class=\"selectp\" data-width=\"65px\">\r\n                                ");
 // Initial-response days 0 to 30, with 1 preselected. The hour and minute selects that follow
 // default to 0.
 for (int i = 0; i < 31; i++) { 
                __w.Write("\r\n                                <option value=\"");
                __w.Write(i);
                __w.Write("\" ");
                __w.Write(i == 1 ? "selected=\"selected\" " : "");
                __w.Write(">\r\n                                    ");
                __w.Write(i);
                __w.Write("</option>\r\n                                ");
 } 
                __w.Write("\r\n                            </select>\r\n                            <span style=\"padding-top: 4px; margin-left: 2px; margin-right: 5px;\">\r\n                                ");
                __w.Write(GARTATRO.Tr.Do("days"));
                __w.Write("\r\n                            </span>\r\n                            <select id=\"slahour1\" name=\"slahour1\" class=\"selectp\" data-width=\"65px\">\r\n                                ");
 for (int j = 0; j < 24; j++) { 
                __w.Write("\r\n                                <option value=\"");
                __w.Write(j);
                __w.Write("\">\r\n                                    ");
                __w.Write(j);
                __w.Write("</option>\r\n                                ");
 } 
                __w.Write("\r\n                            </select>\r\n                            <span style=\"padding-top: 4px; margin-left: 2px; margin-right: 5px;\">\r\n                                ");
                __w.Write(GARTATRO.Tr.Do("hours"));
                __w.Write("\r\n                            </span>\r\n                            <select id=\"slaminute1\" name=\"slaminute1\" class=\"selectp\" data-width=\"65px\">\r\n                                ");
 for (int k = 0; k < 60; k++) { 
                __w.Write("\r\n                                <option value=\"");
                __w.Write(k);
                __w.Write("\">\r\n                                    ");
                __w.Write(k);
                __w.Write("</option>\r\n                                ");
 } 
                __w.Write("\r\n                            </select>\r\n                            <span style=\"padding-top: 4px; margin-left: 2px; margin-right: 5px;\">\r\n                                ");
                __w.Write(GARTATRO.Tr.Do("minutes"));
                __w.Write("</span>\r\n                        </div>\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n                    <td>\r\n                        ");
                __w.Write(GARTATRO.Tr.Do("Resolve time"));
                __w.Write(":\r\n                    </td>\r\n                    <td>\r\n                        <div class=\"slashuve\">\r\n                            <select id=\"sladay2\" name=\"sladay2\" class=\"selectp\" data-width=\"65px\">\r\n                                ");
 // Resolve-time days use the same 0 to 30 range with 1 preselected, so both deadlines default to
 // one day.
 for (int l = 0; l < 31; l++) { 
                __w.Write("\r\n                                <option value=\"");
                __w.Write(l);
                __w.Write("\" ");
                __w.Write(l == 1 ? "selected=\"selected\" " : "");
                __w.Write(">\r\n                                    ");
                __w.Write(l);
                __w.Write("</option>\r\n                                ");
 } 
                __w.Write("\r\n                            </select>\r\n                            <span style=\"padding-top: 4px; margin-left: 2px; margin-right: 5px;\">\r\n                                ");
                __w.Write(GARTATRO.Tr.Do("days"));
                __w.Write("\r\n                            </span>\r\n                            <select id=\"slahour2\" name=\"slahour2\" class=\"selectp\" data-width=\"65px\">\r\n                                ");
 for (int m = 0; m < 24; m++) { 
                __w.Write("\r\n                                <option value=\"");
                __w.Write(m);
                __w.Write("\">\r\n                                    ");
                __w.Write(m);
                __w.Write("</option>\r\n                                ");
 } 
                __w.Write("\r\n                            </select>\r\n                            <span style=\"padding-top: 4px; margin-left: 2px; margin-right: 5px;\">\r\n                                ");
                __w.Write(GARTATRO.Tr.Do("hours"));
                __w.Write("\r\n                            </span>\r\n                            <select id=\"slaminute2\" name=\"slaminute2\" class=\"selectp\" data-width=\"65px\">\r\n                                ");
 for (int n = 0; n < 60; n++) { 
                __w.Write("\r\n                                <option value=\"");
                __w.Write(n);
                __w.Write("\">\r\n                                    ");
                __w.Write(n);
                __w.Write("</option>\r\n                                ");
 } 
                __w.Write("\r\n                            </select>\r\n                            <span style=\"padding-top: 4px; margin-left: 2px; margin-right: 5px;\">\r\n                                ");
                __w.Write(GARTATRO.Tr.Do("minutes"));
                __w.Write("</span>\r\n                        </div>\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n                    <td>\r\n                        <label style=\"font-weight: normal;\" for=\"nowdate\">\r\n                            ");
                __w.Write(GARTATRO.Tr.Do("Use now as start date"));
                // The rest of the form after the "Use now as start date" label comes from the
                // resource block at this offset and length.
                this.WriteUTF8ResourceString(__w, 32666, 268, true);
        }
        /// <summary>
        /// Creates the custom-field picker form, stores it in customfieldselect and routes its
        /// rendering to __Rendercustomfieldselect.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlcustomfieldselect() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.customfieldselect = @__ctrl;
            @__ctrl.ID = "customfieldselect";
            @__ctrl.Method = "post";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            @__ctrl.Enctype = "multipart/form-data";
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Rendercustomfieldselect));
            return @__ctrl;
        }
        /// <summary>
        /// Lists the custom fields that ticket tid does not have yet, one dd per field. The hidden
        /// fieldid input is posted with the form.
        /// </summary>
        private void __Rendercustomfieldselect(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n<input type=\"hidden\" id=\"fieldid\" name=\"fieldid\" />\r\n");

    // tid is parsed before the query runs, so a missing or non-numeric tid throws a parse
    // exception instead of returning an empty list. The NOT IN subquery leaves out fields already
    // linked in htblticketcustomfield.
    System.Data.DataTable fieldTable = GARTATRO.DB.ExecuteDataset(@"SELECT fieldid,name,type,labeltext FROM htblcustomfields WHERE fieldid NOT IN (SELECT fieldid FROM htblticketcustomfield WHERE ticketid=@tid)", 
        GARTATRO.DB.NewDBParameter("@tid", int.Parse(this.Request["tid"])));
            __w.Write("\r\n<dl>\r\n    ");
 // No matching fields leaves the dl empty. Each dd carries the field id in data-aid and shows the
 // name with its label text in brackets.
 foreach (System.Data.DataRow fieldRow in fieldTable.Rows)
    { 
                __w.Write("\r\n    <dd data-aid=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(fieldRow["fieldid"]));
                __w.Write("\">\r\n        ");
                __w.Write(System.Web.HttpUtility.HtmlEncode(fieldRow["name"]));
                __w.Write("\r\n        (");
                __w.Write(System.Web.HttpUtility.HtmlEncode(fieldRow["labeltext"]));
                __w.Write(")</dd>\r\n    ");
  } 
            __w.Write("\r\n</dl>\r\n");
        }
        /// <summary>
        /// Creates the duplicate-ticket form with the same POST, multipart and popup-class
        /// settings, stores it in duplicateticketfrm and attaches __Renderduplicateticketfrm to
        /// write its content.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlduplicateticketfrm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.duplicateticketfrm = @__ctrl;
            @__ctrl.ID = "duplicateticketfrm";
            @__ctrl.Method = "post";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            @__ctrl.Enctype = "multipart/form-data";
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderduplicateticketfrm));
            return @__ctrl;
        }
    }
}
#pragma warning restore 1591
