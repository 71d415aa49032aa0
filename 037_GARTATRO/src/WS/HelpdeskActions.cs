/*
 * Keeps the helpdesk search indexes and client cache in step with the database, using the
 * luceneadded flag on htblhistory as the shared record of which history rows have been handled.
 * RunRefreshLoop runs without end on a thread that was given the HttpContext. Each pass calls
 * UpdateChangedTickets, and about once a day it also runs article and ticket index maintenance.
 * UpdateChangedTickets first calls EnsureIndexesExist, which rebuilds the ticket index from
 * scratch when its folder is missing by clearing the flag on every ticket history row. Both
 * methods then walk unflagged history in histid windows of up to 1001 ids, run the SLA steps, and
 * turn joined ticket and note rows into one document per ticket with BuildTicketDocuments. They
 * apply delete and re-add events and flag the window as done. WriteCustomFilterJson is separate:
 * it writes a custom filter's JSON to the current page response.
 */
using System;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Web.UI;
using Lucene.Net.Index;
using Lucene.Net.Store;
using GARTATRO.Controllers;
using GARTATRO.Enums;

namespace GARTATRO.WS
{
    public partial class HelpdeskActions
    {
        /// <summary>
        /// Thread entry point; the argument must be an HttpContext, because it is cast to one and
        /// installed as HttpContext.Current so that Application state and other code relying on the
        /// current context work on this background thread. The loop never returns, and each
        /// exception is logged under "RefreshData" before the next pass starts.
        /// </summary>
        internal static void RunRefreshLoop(object b)
        {

            // The invariant culture keeps number and date formatting on this thread the same
            // whatever the server's regional settings are, which matters for the int.Parse and
            // ToString calls on database values further down.
            Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
            HttpContext.Current = (HttpContext)b;
            // Starts 25 hours in the past so that the daily maintenance runs on the first pass:
            // one day after that time is one hour ago, which is already earlier than now.
            DateTime e = DateTime.Now.AddHours(-25);
            while (true)
            {
                try
                {
                    // BuildingIndex is true while more than 100 ticket history rows still wait to
                    // be indexed. For example, 250 pending rows sets it true and 40 pending rows
                    // sets it false. Other code can read this Application value.
                    HttpContext.Current.Application["BuildingIndex"] = (Utils.FixDbNull<int>(Database.ExecuteScalar("SELECT COUNT(histid) FROM htblhistory WHERE luceneadded = 0 AND ticketid IS NOT NULL")) > 100);
                    if (!(Boolean)HttpContext.Current.Application["BuildingIndex"])
                    {
                        // With a backlog the 30-second pause is skipped, so windows are processed
                        // back to back until the pending count drops to 100 or less.
                        Thread.Sleep(30000);
                    }
                    UpdateChangedTickets();                    
                    // Fires when at least a day has passed since the last maintenance run.
                    // Resetting e to now after the work starts the next 24-hour wait.
                    if (e.AddDays(1) < DateTime.Now)
                    {
                        ArticleIndexer.czt();
                        TicketSearchIndex.OptimizeIndex();
                        e = DateTime.Now;
                    }
                }
                catch (Exception f)
                {
                    // Logging here instead of rethrowing keeps the endless loop alive after a
                    // failed pass.
                    ErrorLogging.LogToFile(f, "RefreshData");
                }
            }
        }

        /// <summary>
        /// Indexes every ticket history row that is not yet flagged, in histid windows, and then
        /// flags each window with luceneadded = 1. Within one window the order is: the two SLA
        /// queries and their calls, then the main document write, then client cache refreshes, then
        /// the delete and re-add events, and last the flag update. Any exception stops the
        /// remaining windows; they stay unflagged and are picked up on the next call.
        /// </summary>
        private static void UpdateChangedTickets()
        {


            try
            {
                // A failure while checking or rebuilding the indexes is logged on its own, so the
                // incremental pass below still runs.
                EnsureIndexesExist();
            }
            catch (Exception ez)
            {
                ErrorLogging.LogToFile(ez, "");
            }

            DataTable d = new DataTable();
            
            DataTable f = new DataTable();
            DataTable i = new DataTable();
            DataTable n = new DataTable();
            try
            {
                n = Database.ExecuteDataset("SELECT MIN(histid) FROM htblhistory WHERE luceneadded = 0 AND ticketid IS NOT NULL");
                // MIN over no matching rows returns one row holding DBNull, whose ToString is an
                // empty string, so this test skips the work when nothing is pending.
                if (n.Rows.Count > 0 && n.Rows[0][0].ToString() != "")
                {
                    // The casts require histid to come back as a 32-bit int. b is the lower bound
                    // of the current window and q is the highest pending histid.
                    Int32 b = (Int32)n.Rows[0][0];
                    Int32 q = (Int32)Database.ExecuteScalar("SELECT MAX(histid) FROM htblhistory WHERE luceneadded = 0 AND ticketid IS NOT NULL");
                    // e is the width added to b for the inclusive BETWEEN bound, so a full window
                    // covers b through b+1000, which is 1001 ids.
                    Int32 e = 1000;
                    // Trace with b=1 and q=2500: the windows are 1–1001 and 1002–2002. Then
                    // 2003+1000 exceeds q, so e becomes 497 and the last window is 2003–2500. b
                    // then becomes 3004 and the loop ends.
                    while (b < q + 1)
                    {
                        // Shrinks only the final window so that its upper bound lands exactly on
                        // q.
                        if (b + 1000 > q)
                        {
                            e = q - b;
                        }
                        // Tickets with pending history in this window that have no SLA name and no
                        // history row of type 29. These go to ApplySlaToTickets with false.
                        f = Database.ExecuteDataset(@"SELECT DISTINCT htblticket.ticketid, htblticket.subject, htblticket.tickettypeid, htblticket.date, htblticket.ticketstateid, htblticket.priority, htblticket.sourceid, htblticket.fromuserid, htblusers.company, htblusers.department, GETDATE() AS datenow, htblticket.slaname, htblticket.slainitial, htblticket.slaresolved
                                                    FROM htblticket INNER JOIN htblusers ON htblticket.fromuserid = htblusers.userid INNER JOIN htblhistory ON htblticket.ticketid = htblhistory.ticketid
                                                    WHERE (htblhistory.histid BETWEEN @p1 AND @p2) AND (htblhistory.luceneadded = 0) AND htblticket.ticketid NOT IN (SELECT ticketid FROM htblhistory WHERE typeid = 29) AND (htblticket.slaname IS NULL OR htblticket.slaname = '')",
                                                    Database.NewDBParameter("@p1", b), Database.NewDBParameter("@p2", (b + e)));
                        // Tickets in the window that have an SLA name and resolvecalc other than
                        // 1. For each one, the earliest type-1 note written by an agent who is not
                        // the ticket's own client is taken as notedate. These rows are passed to
                        // dcz.
                        i = Database.ExecuteDataset(@"SELECT DISTINCT htblticket.ticketid, htblticket.slaresolved, htblticket.slabusiness, MIN(htblnotes.date) AS notedate
                                                    FROM htblticket INNER JOIN
                                                        htblnotes ON htblticket.ticketid = htblnotes.ticketid AND htblticket.fromuserid <> htblnotes.userid INNER JOIN
                                                        htblagents ON htblnotes.userid = htblagents.userid INNER JOIN
                                                        htblhistory ON htblticket.ticketid = htblhistory.ticketid
                                                    WHERE        (htblhistory.histid BETWEEN @p1 AND @p2) AND (htblticket.slaname <> '') AND (htblnotes.notetype = 1) AND (htblticket.resolvecalc <> 1)
                                                    GROUP BY htblticket.ticketid, htblticket.slaresolved, htblticket.slabusiness
                                                    ORDER BY htblticket.ticketid, notedate, htblticket.slaresolved, htblticket.slabusiness", Database.NewDBParameter("@p1", b), Database.NewDBParameter("@p2", (b + e)));
                        if (f.Rows.Count > 0)
                        {
                            ApplySlaToTickets(f, false);
                        }
                        if (i.Rows.Count > 0)
                        {
                            dcz(i);
                        }
                        // One row per ticket and note combination for indexable history in the
                        // window. The listed typeids are left out, and so are types 20 and 21,
                        // which are handled separately below. Rows are ordered by ticketid because
                        // BuildTicketDocuments needs all rows of a ticket to be adjacent. Notes
                        // with userid -1 are excluded only when the history row points at a note.
                        d = Database.ExecuteDataset(@"SELECT htblticket.ticketid, htblticket.subject, htblnotes.notetype, htblnotes.note, htblusers.name AS clientname, htblusers_1.name AS agentname, 
                                                  htblusers.email AS clientemail, htblusers_1.email agentemail, htblticket.fromuserid, htblusers.username AS clientusername, 
                                                  htblusers.userdomain AS clientuserdomain, htblusers_1.userdomain AS agentuserdomain, htblusers_1.username AS agentusername, 
                                                  htblusers_1.userid AS agentuserid, CASE WHEN htblticket.agentid IS NULL THEN 0 ELSE htblticket.agentid END AS agentid, htblticket.tickettypeid, 
                                                  htblticketteam.teamid, htblhistory.histid FROM htblhistory INNER JOIN
                                                  htblticket ON htblticket.ticketid = htblhistory.ticketid LEFT OUTER JOIN
                                                  htblagents ON htblticket.agentid = htblagents.agentid LEFT OUTER JOIN
                                                  htblusers AS htblusers_1 ON htblusers_1.userid = htblagents.userid INNER JOIN
                                                  htblticketteam ON htblticket.ticketid = htblticketteam.ticketid LEFT OUTER JOIN
                                                  htblnotes ON htblnotes.ticketid = htblticket.ticketid INNER JOIN
                                                  htblusers ON htblusers.userid = htblticket.fromuserid 
                                                WHERE  (htblhistory.histid BETWEEN @p1 AND @p2) AND (htblhistory.luceneadded = 0) AND htblhistory.ticketid IS NOT NULL  AND (htblhistory.noteid is null OR htblnotes.userid <> -1)
                                                AND htblhistory.typeid <> 6 AND htblhistory.typeid <> 7 AND htblhistory.typeid <> 8 AND htblhistory.typeid <> 10 AND htblhistory.typeid <> 14
                                                AND htblhistory.typeid <> 15 AND htblhistory.typeid <> 20
                                                AND htblhistory.typeid <> 21 AND htblhistory.typeid <> 23 AND htblhistory.typeid <> 26 AND htblhistory.typeid <> 27 AND htblhistory.typeid <> 28
                                                AND htblhistory.typeid <> 29 AND htblhistory.typeid <> 38 AND htblhistory.typeid <> 42 AND htblhistory.typeid <> 43 AND htblhistory.typeid <> 44
                                                ORDER BY htblticket.ticketid, htblnotes.notetype", Database.NewDBParameter("@p1", b), Database.NewDBParameter("@p2", (b + e)));

                        // ToTable(true) keeps only distinct rows across all columns, which drops
                        // the exact duplicates produced by the joins.
                        d = d.DefaultView.ToTable(true);

                        int rowCount = d.Rows.Count;

                        if (rowCount > 0)
                        {
                            // Only tickets that produced at least one row are written. An empty
                            // result skips the index write, but the window is still flagged below.
                            TicketSearchIndex.WriteTickets(BuildTicketDocuments(d), false);
                        }

                        // Collapses the same table to its distinct client ids, so each client's
                        // cache entry is refreshed only once per window however many tickets or
                        // notes that client has.
                        d = d.DefaultView.ToTable(true, "fromuserid");
                        foreach (DataRow g in d.Rows)
                        {
                            // int.Parse relies on fromuserid being present. The main query's inner
                            // join to htblusers means each row has one.
                            CacheController.UpdateCacheItem(CacheItem.Client, int.Parse(g["fromuserid"].ToString()), false);
                        }

                        // Type 20 and type 21 history rows in the window, ordered by history date
                        // so the events are applied in the order they happened. If a ticket is
                        // removed and later re-added, the later event is the one that lasts.
                        d = Database.ExecuteDataset(@"SELECT htblticket.ticketid, htblticket.subject, htblnotes.notetype, htblnotes.note, htblusers.name AS clientname, htblusers_1.name AS agentname, 
                                                  htblusers.email AS clientemail, htblusers_1.email agentemail, htblticket.fromuserid, htblusers.username AS clientusername, 
                                                  htblusers.userdomain AS clientuserdomain, htblusers_1.userdomain AS agentuserdomain, htblusers_1.username AS agentusername, 
                                                  htblusers_1.userid AS agentuserid, CASE WHEN htblticket.agentid IS NULL THEN 0 ELSE htblticket.agentid END AS agentid, htblticket.tickettypeid, 
                                                  htblticketteam.teamid, htblhistory.typeid FROM htblhistory INNER JOIN
                                                  htblticket ON htblticket.ticketid = htblhistory.ticketid LEFT OUTER JOIN
                                                  htblagents ON htblticket.agentid = htblagents.agentid LEFT OUTER JOIN
                                                  htblusers AS htblusers_1 ON htblusers_1.userid = htblagents.userid INNER JOIN
                                                  htblticketteam ON htblticket.ticketid = htblticketteam.ticketid LEFT OUTER JOIN
                                                  htblnotes ON htblnotes.ticketid = htblticket.ticketid INNER JOIN
                                                  htblusers ON htblusers.userid = htblticket.fromuserid 
                                                    WHERE  (htblhistory.histid BETWEEN @p1 AND @p2) AND (htblhistory.luceneadded = 0) AND htblhistory.ticketid IS NOT NULL AND 
                                                    (htblhistory.typeid = 20 OR htblhistory.typeid = 21) ORDER BY htblhistory.date", Database.NewDBParameter("@p1", b), Database.NewDBParameter("@p2", (b + e)));
                        // Type 20 removes the ticket from the index. Every other row here, which
                        // means type 21, rebuilds that single ticket's document from the row.
                        foreach (DataRow historyRow in d.Rows)
                        {
                            if (historyRow["typeid"].ToString() == "20")
                            {
                                TicketSearchIndex.DeleteTicket(historyRow["ticketid"].ToString());
                            }
                            else
                            {
                                // Clone copies only the columns, so the new table holds just this
                                // one copied row. This lets BuildTicketDocuments produce one
                                // document from this event alone.
                                DataTable singleRowTable = d.Clone();
                                DataRow copy = singleRowTable.NewRow();
                                foreach (DataColumn dc in singleRowTable.Columns)
                                {
                                    copy[dc.ColumnName] = historyRow[dc.ColumnName];
                                }
                                singleRowTable.Rows.Add(copy);

                                TicketSearchIndex.WriteTickets(BuildTicketDocuments(singleRowTable), false);
                            }
                        }

                        

                        // Every row in the window has been handled by the queries above, so the
                        // whole window is marked, whether or not the main query returned rows.
                        Database.ExecuteDataset(@"UPDATE htblhistory SET luceneadded = 1 WHERE histid BETWEEN @p1 AND @p2", Database.NewDBParameter("@p1", b), Database.NewDBParameter("@p2", (b + e)));
                        d.Dispose();
                        f.Dispose();
                        i.Dispose();
                        // Moves past the inclusive window. Adding 1001 rather than 1000 stops the
                        // boundary id from being processed twice.
                        b += 1001;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLogging.LogToFile(ex,"");
            }
        }

        /// <summary>
        /// Turns joined rows that are sorted by ticketid into one row per ticket. The rows' notes
        /// are merged into note1, note2 and note3, and the subscriber, note-author and related-user
        /// fields are filled from further queries. Every column of the input except note and
        /// notetype is carried over from the first row of each ticket. Input with a ticket's rows
        /// split apart produces several rows for that ticket.
        /// </summary>
        private static DataTable BuildTicketDocuments(DataTable b)
        {
            // Clone gives the same columns with no rows. The extra columns added next hold the
            // merged text and the id lists that the index expects.
            var result = b.Clone();
            result.Clear();
            result.Columns.Add("note1", typeof(string));
            result.Columns.Add("note2", typeof(string));
            result.Columns.Add("note3", typeof(string));
            result.Columns.Add("subscribers", typeof(string));
            result.Columns.Add("notemakers", typeof(string));
            result.Columns.Add("ccusers", typeof(string));
            result.Columns.Add("subscribersdata", typeof(string));
            result.Columns.Add("userrelations", typeof(string));
            
            // cid holds the ticket currently being built, and n1, n2 and n3 collect that ticket's
            // note text by note type.
            int cid = 0;
            string n1 = "";
            string n2 = "";
            string n3 = "";

            DataRow ticketRow = result.NewRow();
            for (int j = 0; j < b.Rows.Count; j++)
            {
                // A change of ticketid starts a new output row and clears the note buffers. The
                // first row is always such a change unless its ticketid is 0.
                if (cid != (Int32)b.Rows[j]["ticketid"])
                {
                    ticketRow = result.NewRow();
                    n1 = "";
                    n2 = "";
                    n3 = "";
                    foreach (DataColumn dc in result.Columns)
                    {
                        // Ordinary columns are copied from the first row of the ticket. The named
                        // columns are instead filled with defaults: zero for the tick and order
                        // values, "0" for slatype, a scaled date for dateticks, and empty text for
                        // the rest, which are filled later.
                        if (dc.ColumnName != "note1" && dc.ColumnName != "note2" && dc.ColumnName != "note3" && dc.ColumnName != "subscribers" && dc.ColumnName != "followupticks" && dc.ColumnName != "notemakers" && dc.ColumnName != "dateticks"
                            && dc.ColumnName != "customfields" && dc.ColumnName != "slaticks" && dc.ColumnName != "slatype" && dc.ColumnName != "ccusers" && dc.ColumnName != "subscribersdata" && dc.ColumnName != "userrelations"
                            && dc.ColumnName != "updatedticks" && dc.ColumnName != "flagorder")
                        {
                            ticketRow[dc.ColumnName] = b.Rows[j][dc.ColumnName];
                        }
                        else if (dc.ColumnName == "followupticks" || dc.ColumnName == "slaticks" || dc.ColumnName == "updatedticks" || dc.ColumnName == "flagorder")
                        {
                            ticketRow[dc.ColumnName] = 0;
                        }
                        else if (dc.ColumnName == "dateticks")
                        {
                            // Ticks divided by 1000 is the date in units of 100 microseconds. For
                            // example, 638,000,000,000,000,000 ticks is stored as
                            // 638,000,000,000,000.
                            ticketRow[dc.ColumnName] = ((DateTime)b.Rows[j]["date"]).Ticks / 1000;
                        }
                        else if (dc.ColumnName == "slatype")
                        {
                            ticketRow[dc.ColumnName] = "0";
                        }
                        else
                        {
                            ticketRow[dc.ColumnName] = "";
                        }
                    }
                    cid = (Int32)b.Rows[j]["ticketid"];
                }
                // The non-greedy pattern removes each HTML tag on its own, so "<p>Printer
                // <b>down</b></p>" becomes a newline followed by "Printer down". The leading
                // newline keeps successive notes apart in the merged text.
                string text = Environment.NewLine + Regex.Replace(b.Rows[j]["note"].ToString(), "<.*?>", string.Empty);
                // notetype 1 goes to note1 and 2 goes to note2. Anything else, including the empty
                // string from a NULL note type when the left join found no note, goes to note3.
                switch (b.Rows[j]["notetype"].ToString())
                {
                    case "1":
                        n1 = n1 + text;
                        break;
                    case "2":
                        n2 = n2 + text;
                        break;
                    default:
                        n3 = n3 + text;
                        break;
                }
                // The ticket's row is finished and added when this is the last input row or the
                // next row belongs to another ticket. Checking the last row first keeps j+1 from
                // reading past the end.
                if (j == b.Rows.Count - 1 || cid != (Int32)b.Rows[j + 1]["ticketid"])
                {
                    ticketRow["note1"] = n1;
                    ticketRow["note2"] = n2;
                    ticketRow["note3"] = n3;
                    result.Rows.Add(ticketRow);
                }
            }
            // These columns are removed only after the loop, because the loop still reads them
            // from the input rows. Their content now lives in note1 to note3.
            result.Columns.Remove("notetype");
            result.Columns.Remove("note");

            // Each ticket runs three queries of its own, and calls AddCustomFields and
            // AddTicketFlags with its id and true, so the cost grows with the number of tickets in
            // the batch.
            foreach (DataRow ticket in result.Rows)
            {
                DataTable subscribers = Database.ExecuteDataset(@"SELECT DISTINCT htblticketsubscribers.agentid, htblusers.name, htblusers.email FROM htblticketsubscribers INNER JOIN
                                                          htblagents ON htblticketsubscribers.agentid = htblagents.agentid INNER JOIN
                                                          htblusers ON htblagents.userid = htblusers.userid WHERE htblticketsubscribers.ticketid = @p1", Database.NewDBParameter("@p1", ticket["ticketid"]));
                // Ids are wrapped in "x" on both sides with shared separators. Subscribed agents 4
                // and 9 give "x4x9x", and a ticket with no subscribers gives just "x".
                // subscribersdata joins each name and email with no separator.
                string agentids = "x";
                string namesemails = "";
                foreach (DataRow subscriber in subscribers.Rows)
                {
                    agentids = agentids + subscriber[0] + "x";
                    namesemails = namesemails + subscriber["name"] + subscriber["email"];
                }
                ticket["subscribers"] = agentids;
                ticket["subscribersdata"] = namesemails;

                // The query already maps a NULL agentid to 0. This extra check turns any remaining
                // empty value into 0 as well.
                if (ticket["agentid"].ToString() == "")
                {
                    ticket["agentid"] = 0;
                }

                // Builds the note authors in the same x-separated form, for example "x12x15x" for
                // users 12 and 15.
                DataTable noteMakers = Database.ExecuteDataset(@"SELECT DISTINCT userid FROM htblnotes WHERE ticketid = @p1", Database.NewDBParameter("@p1", ticket["ticketid"]));
                
                agentids = "x";
                foreach (DataRow noteMaker in noteMakers.Rows)
                {
                    agentids = agentids + noteMaker[0] + "x";
                }
                ticket["notemakers"] = agentids;

                

                AddCustomFields(int.Parse(ticket["ticketid"].ToString()), true);
                AddTicketFlags(int.Parse(ticket["ticketid"].ToString()), true);

                // ccusers gets the related users' names and emails run together, and userrelations
                // gets their ids.
                DataTable relatedUsers = Database.ExecuteDataset(@"SELECT DISTINCT htblusers.userid, htblusers.name, htblusers.email FROM htblticketuserrelation INNER JOIN 
                                                        htblusers ON htblticketuserrelation.userid = htblusers.userid WHERE htblticketuserrelation.ticketid = @p1", Database.NewDBParameter("@p1", ticket["ticketid"]));

                agentids = "";
                foreach (DataRow relatedUser in relatedUsers.Rows)
                {
                    agentids = agentids + relatedUser["name"] + relatedUser["email"];
                }
                ticket["ccusers"] = agentids;

                // Unlike subscribers, each id here is wrapped separately, so users 3 and 7 give
                // "x3xx7x", and no related users give an empty string.
                agentids = "";
                foreach (DataRow relatedUser in relatedUsers.Rows)
                {
                    agentids = agentids + "x" + relatedUser["userid"] + "x";
                }
                ticket["userrelations"] = agentids;
            }

            return result;
        }

        /// <summary>
        /// Creates missing search indexes. A missing article index is rebuilt from the cached
        /// articles through arx. A missing ticket index is rebuilt by clearing luceneadded on all
        /// ticket history and re-indexing it window by window. The window steps match
        /// UpdateChangedTickets, but here the main query has no histid column and the first write
        /// passes true.
        /// </summary>
        private static void EnsureIndexesExist()
        {
            // Index folders are found under App_Data in the application's base directory. A folder
            // that holds no index counts as missing.
            if (!IndexReader.IndexExists(new SimpleFSDirectory(new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory + "App_Data/kbs_index"))))
            {
                ArticleIndexer.arx(KBArticleController.GetClonedCachedArticles(),true);
            }
            // Only a missing ticket index triggers the full rebuild below. If the folder is
            // present, nothing in this block runs.
            if (!IndexReader.IndexExists(new SimpleFSDirectory(new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory + "App_Data/tickets_index"))))
            {
                Int32 b = 0;
                DataTable d = new DataTable();
                
                DataTable f = new DataTable();
                DataTable i = new DataTable();
                DataTable n = new DataTable();
                bool construct = false;

                // Marks every ticket history row as unindexed, so the windows below cover the
                // whole history and not just pending changes.
                Database.ExecuteNonQuery("UPDATE htblhistory SET luceneadded = 0 WHERE ticketid IS NOT NULL");

                n = Database.ExecuteDataset("SELECT MIN(histid) FROM htblhistory WHERE luceneadded = 0 AND ticketid IS NOT NULL");
                // Rebuilds only when at least one ticket exists and some ticket history row
                // exists. Otherwise an empty index is written in the else branch.
                if (Database.ExecuteDataset("SELECT TOP 1 htblticket.ticketid FROM htblticket").Rows.Count > 0 && n.Rows.Count > 0 && n.Rows[0][0].ToString() != "")
                {
                    b = (Int32)n.Rows[0][0];
                    Int32 q = (Int32)Database.ExecuteScalar("SELECT MAX(histid) FROM htblhistory WHERE luceneadded = 0 AND ticketid IS NOT NULL");
                    Int32 e = 1000;
                    // Same windows as in UpdateChangedTickets: up to 1001 ids each, with the last
                    // window ending at q.
                    while (b < q + 1)
                    {
                        if (b + 1000 > q)
                        {
                            e = q - b;
                        }
                        f = Database.ExecuteDataset(@"SELECT DISTINCT htblticket.ticketid, htblticket.subject, htblticket.tickettypeid, htblticket.date, htblticket.ticketstateid, htblticket.priority, htblticket.sourceid, htblticket.fromuserid, htblusers.company, htblusers.department, GETDATE() AS datenow, htblticket.slaname, htblticket.slainitial, htblticket.slaresolved
                                                    FROM htblticket INNER JOIN htblusers ON htblticket.fromuserid = htblusers.userid INNER JOIN htblhistory ON htblticket.ticketid = htblhistory.ticketid
                                                    WHERE (htblhistory.histid BETWEEN @p1 AND @p2) AND (htblhistory.luceneadded = 0) AND htblticket.ticketid NOT IN (SELECT ticketid FROM htblhistory WHERE typeid = 29) AND (htblticket.slaname IS NULL OR htblticket.slaname = '')",
                                                    Database.NewDBParameter("@p1", b), Database.NewDBParameter("@p2", (b + e)));
                        i = Database.ExecuteDataset(@"SELECT DISTINCT htblticket.ticketid, htblticket.slaresolved, htblticket.slabusiness, MIN(htblnotes.date) AS notedate
                                                    FROM htblticket INNER JOIN
                                                        htblnotes ON htblticket.ticketid = htblnotes.ticketid AND htblticket.fromuserid <> htblnotes.userid INNER JOIN
                                                        htblagents ON htblnotes.userid = htblagents.userid INNER JOIN
                                                        htblhistory ON htblticket.ticketid = htblhistory.ticketid
                                                    WHERE        (htblhistory.histid BETWEEN @p1 AND @p2) AND (htblticket.slaname <> '') AND (htblnotes.notetype = 1) AND (htblticket.resolvecalc <> 1)
                                                    GROUP BY htblticket.ticketid, htblticket.slaresolved, htblticket.slabusiness
                                                    ORDER BY htblticket.ticketid, notedate, htblticket.slaresolved, htblticket.slabusiness", Database.NewDBParameter("@p1", b), Database.NewDBParameter("@p2", (b + e)));
                        if (f.Rows.Count > 0)
                        {
                            ApplySlaToTickets(f, false);
                        }
                        if (i.Rows.Count > 0)
                        {
                            dcz(i);
                        }
                        d = Database.ExecuteDataset(@"SELECT htblticket.ticketid, htblticket.subject, htblnotes.notetype, htblnotes.note, htblusers.name AS clientname, htblusers_1.name AS agentname, 
                                                  htblusers.email AS clientemail, htblusers_1.email agentemail, htblticket.fromuserid, htblusers.username AS clientusername, 
                                                  htblusers.userdomain AS clientuserdomain, htblusers_1.userdomain AS agentuserdomain, htblusers_1.username AS agentusername, 
                                                  htblusers_1.userid AS agentuserid, CASE WHEN htblticket.agentid IS NULL THEN 0 ELSE htblticket.agentid END AS agentid, htblticket.tickettypeid, 
                                                  htblticketteam.teamid FROM htblhistory INNER JOIN
                                                  htblticket ON htblticket.ticketid = htblhistory.ticketid LEFT OUTER JOIN
                                                  htblagents ON htblticket.agentid = htblagents.agentid LEFT OUTER JOIN
                                                  htblusers AS htblusers_1 ON htblusers_1.userid = htblagents.userid INNER JOIN
                                                  htblticketteam ON htblticket.ticketid = htblticketteam.ticketid LEFT OUTER JOIN
                                                  htblnotes ON htblnotes.ticketid = htblticket.ticketid INNER JOIN
                                                  htblusers ON htblusers.userid = htblticket.fromuserid 
                                                WHERE  (htblhistory.histid BETWEEN @p1 AND @p2) AND (htblhistory.luceneadded = 0) AND htblhistory.ticketid IS NOT NULL  AND (htblhistory.noteid is null OR htblnotes.userid <> -1)
                                                AND htblhistory.typeid <> 6 AND htblhistory.typeid <> 7 AND htblhistory.typeid <> 8 AND htblhistory.typeid <> 10 AND htblhistory.typeid <> 14
                                                AND htblhistory.typeid <> 15 AND htblhistory.typeid <> 20
                                                AND htblhistory.typeid <> 21 AND htblhistory.typeid <> 23 AND htblhistory.typeid <> 26 AND htblhistory.typeid <> 27 AND htblhistory.typeid <> 28
                                                AND htblhistory.typeid <> 29 AND htblhistory.typeid <> 38 AND htblhistory.typeid <> 42 AND htblhistory.typeid <> 43 AND htblhistory.typeid <> 44
                                                ORDER BY htblticket.ticketid, htblnotes.notetype", Database.NewDBParameter("@p1", b), Database.NewDBParameter("@p2", (b + e)));

                        // Without histid in this query, ToTable(true) can merge rows that differ
                        // only in which history row produced them.
                        d = d.DefaultView.ToTable(true);

                        if (d.Rows.Count > 0)
                        {
                            // construct is false only until the first window finishes, so true is
                            // passed only on the first window's write. Every later window, and
                            // each type-21 rewrite, passes false.
                            TicketSearchIndex.WriteTickets(BuildTicketDocuments(d), !construct);
                        }

                        // Applies type 20 and type 21 events in date order, as in the incremental
                        // path, so the rebuilt index reflects each ticket's latest event.
                        d = Database.ExecuteDataset(@"SELECT htblticket.ticketid, htblticket.subject, htblnotes.notetype, htblnotes.note, htblusers.name AS clientname, htblusers_1.name AS agentname, 
                                                  htblusers.email AS clientemail, htblusers_1.email agentemail, htblticket.fromuserid, htblusers.username AS clientusername, 
                                                  htblusers.userdomain AS clientuserdomain, htblusers_1.userdomain AS agentuserdomain, htblusers_1.username AS agentusername, 
                                                  htblusers_1.userid AS agentuserid, CASE WHEN htblticket.agentid IS NULL THEN 0 ELSE htblticket.agentid END AS agentid, htblticket.tickettypeid, 
                                                  htblticketteam.teamid, htblhistory.typeid FROM htblhistory INNER JOIN
                                                  htblticket ON htblticket.ticketid = htblhistory.ticketid LEFT OUTER JOIN
                                                  htblagents ON htblticket.agentid = htblagents.agentid LEFT OUTER JOIN
                                                  htblusers AS htblusers_1 ON htblusers_1.userid = htblagents.userid INNER JOIN
                                                  htblticketteam ON htblticket.ticketid = htblticketteam.ticketid LEFT OUTER JOIN
                                                  htblnotes ON htblnotes.ticketid = htblticket.ticketid INNER JOIN
                                                  htblusers ON htblusers.userid = htblticket.fromuserid 
                                                    WHERE  (htblhistory.histid BETWEEN @p1 AND @p2) AND (htblhistory.luceneadded = 0) AND htblhistory.ticketid IS NOT NULL AND 
                                                    (htblhistory.typeid = 20 OR htblhistory.typeid = 21) ORDER BY htblhistory.date", Database.NewDBParameter("@p1", b), Database.NewDBParameter("@p2", (b + e)));
                        foreach (DataRow historyRow in d.Rows)
                        {
                            if (historyRow["typeid"].ToString() == "20")
                            {
                                TicketSearchIndex.DeleteTicket(historyRow["ticketid"].ToString());
                            }
                            else
                            {
                                DataTable singleRowTable = d.Clone();
                                DataRow copy = singleRowTable.NewRow();
                                foreach (DataColumn dc in singleRowTable.Columns)
                                {
                                    copy[dc.ColumnName] = historyRow[dc.ColumnName];
                                }
                                singleRowTable.Rows.Add(copy);

                                TicketSearchIndex.WriteTickets(BuildTicketDocuments(singleRowTable), false);
                            }
                        }

                        // As in the incremental path, the whole window is marked, whether or not
                        // any rows came back.
                        Database.ExecuteDataset(@"UPDATE htblhistory SET luceneadded = 1 WHERE histid BETWEEN @p1 AND @p2", Database.NewDBParameter("@p1", b), Database.NewDBParameter("@p2", (b + e)));
                        d.Dispose();
                        f.Dispose();
                        i.Dispose();
                        // Set after the first window, whether or not that window wrote anything,
                        // so no later window passes true.
                        construct = true;
                        b += 1001;
                    }
                }
                else
                {
                    // With no tickets or history, an empty table is still written with true, so
                    // the ticket index exists afterwards and the rebuild is not tried again on
                    // every pass.
                    DataTable emptyTable = new DataTable();
                    TicketSearchIndex.WriteTickets(emptyTable, true);
                    emptyTable.Dispose();
                }

            }
        }

        /// <summary>
        /// Writes the JSON of one custom filter straight into the response of the page currently
        /// handling the request. The current handler must be a Page, or the cast throws.
        /// </summary>
        private static void WriteCustomFilterJson()
        {
            HttpContext context = HttpContext.Current;
            Page page = (Page)HttpContext.Current.Handler;
            // The request must carry a numeric "id", or int.Parse throws. "istab" counts as set
            // only when it equals "1" exactly, so a missing value or any other value gives false.
            page.Response.Write(GetCustomFilterInternal(int.Parse(context.Request["id"]), context.Request["istab"] == "1").GetJson());
        }
    }

    
}
