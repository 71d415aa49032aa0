/*
 * Loads and saves the per-language texts of many helpdesk record kinds, chosen by the request's
 * "type" and "id" values. On a first request, Load runs one query per kind. The query joins the
 * base-table row, labelled language 1, with the matching rows of the kind's Lang table. It fills
 * langdata with one string per edited column, keyed by language, and fills cols with the column
 * headers. On a postback, it deletes the Lang rows and re-inserts one per non-Eng language from
 * the posted "lang{n}", "lang{n}x" and "lang{n}xx" fields, then writes the language-1 values into
 * the base table. Inline images are turned into files and cid references along the way, then
 * caches, audit log and a JSON reply follow. FileInFolder and ReplaceAttachmentLinks are helpers
 * used only by the postback path.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace GARTATRO.CF
{
    /// <summary>
    /// Keeps no state of its own; everything passes through the current HttpContext, the request's
    /// "type" and "id" values, and the two ref parameters of Load.
    /// </summary>
    public static class HdConfigActions
    {
        /// <summary>
        /// On a first request, the result goes back through the ref parameters; on a postback, it
        /// is written as JSON to the response and the ref parameters are left untouched.
        /// </summary>
        public static void Load(object sender, EventArgs e, ref Dictionary<int, string[]> langdata, ref List<string> cols)
        {
            // The explicit cast throws InvalidCastException when the current handler is not a
            // Page, so this must run inside a page request.
            var p = (System.Web.UI.Page)System.Web.HttpContext.Current.Handler;

            if (!p.IsPostBack)
            {
                var context = System.Web.HttpContext.Current;

                // cols is replaced on every first request, so an unknown "type" leaves it empty
                // while langdata keeps whatever the caller passed in.
                cols = new List<string>();

                switch (context.Request["type"])
                {
                    case "tickettype":
                        {
                            // Every case below has this shape: the literal 1 labels the base-table
                            // row as language 1, and UNION ALL appends the Lang rows, so the
                            // dictionary holds one entry per stored language. ToDictionary throws
                            // ArgumentException if a Lang row also uses language 1 or repeats a
                            // language. An id that matches nothing gives an empty dictionary.
                            langdata = Database.ExecuteDataset("SELECT 1 AS [language], typename FROM htbltickettypes WHERE tickettypeid = @p1 UNION ALL SELECT [language], typename FROM htbltickettypesLang WHERE tickettypeid = @p1 ORDER BY [language] ASC", Database.NewDBParameter("@p1", context.Request["id"])).AsEnumerable().ToDictionary(b => b.Field<int>(0), b => new[] { b.Field<string>(1) });
                            // The headers in cols line up by position with the string arrays in
                            // langdata, so both must list the columns in the same order.
                            cols.Add("Name");
                        }
                        break;
                    case "ticketstate":
                        {
                            langdata = Database.ExecuteDataset("SELECT 1 AS [language], statename FROM htblticketstates WHERE ticketstateid = @p1 UNION ALL SELECT [language], statename FROM htblticketstatesLang WHERE ticketstateid = @p1 ORDER BY [language] ASC", Database.NewDBParameter("@p1", context.Request["id"])).AsEnumerable().ToDictionary(b => b.Field<int>(0), b => new[] { b.Field<string>(1) });
                            cols.Add("Name");
                        }
                        break;
                    case "priority":
                        {
                            langdata = Database.ExecuteDataset("SELECT 1 AS [language], name FROM htblpriorities WHERE priority = @p1 UNION ALL SELECT [language], name FROM htblprioritiesLang WHERE priority = @p1 ORDER BY [language] ASC", Database.NewDBParameter("@p1", context.Request["id"])).AsEnumerable().ToDictionary(b => b.Field<int>(0), b => new[] { b.Field<string>(1) });
                            cols.Add("Name");
                        }
                        break;
                    case "customfield":
                        {
                            // Two columns: name fills slot 0 and labeltext slot 1; on save, slot 1
                            // comes back as the "lang{n}x" field.
                            langdata = Database.ExecuteDataset("SELECT 1 AS [language], name, labeltext FROM htblcustomfields WHERE fieldid = @p1 UNION ALL SELECT [language], name, labeltext FROM htblcustomfieldsLang WHERE fieldid = @p1 ORDER BY [language] ASC", Database.NewDBParameter("@p1", context.Request["id"])).AsEnumerable().ToDictionary(b => b.Field<int>(0), b => new[] { b.Field<string>(1), b.Field<string>(2) });
                            cols.Add("Name");
                            cols.Add("Info");
                        }
                        break;
                    case "scheduletype":
                        {
                            langdata = Database.ExecuteDataset("SELECT 1 AS [language], name FROM htblscheduletypes WHERE typeid = @p1 UNION ALL SELECT [language], name FROM htblscheduletypesLang WHERE typeid = @p1 ORDER BY [language] ASC", Database.NewDBParameter("@p1", context.Request["id"])).AsEnumerable().ToDictionary(b => b.Field<int>(0), b => new[] { b.Field<string>(1) });
                            cols.Add("Name");
                        }
                        break;
                    case "dispatching":
                        {
                            langdata = Database.ExecuteDataset("SELECT 1 AS [language], name FROM htblspecialrules WHERE ruleid = @p1 UNION ALL SELECT [language], name FROM htblspecialrulesLang WHERE ruleid = @p1 ORDER BY [language] ASC", Database.NewDBParameter("@p1", context.Request["id"])).AsEnumerable().ToDictionary(b => b.Field<int>(0), b => new[] { b.Field<string>(1) });
                            cols.Add("Name");
                        }
                        break;
                    case "agentteam":
                        {
                            langdata = Database.ExecuteDataset("SELECT 1 AS [language], teamname FROM htblteams WHERE teamid = @p1 UNION ALL SELECT [language], teamname FROM htblteamsLang WHERE teamid = @p1 ORDER BY [language] ASC", Database.NewDBParameter("@p1", context.Request["id"])).AsEnumerable().ToDictionary(b => b.Field<int>(0), b => new[] { b.Field<string>(1) });
                            cols.Add("Teamname");
                        }
                        break;
                    case "kbcategory":
                        {
                            langdata = Database.ExecuteDataset("SELECT 1 AS [language], name FROM htblknowledgebasecategories WHERE categoryid = @p1 UNION ALL SELECT [language], name FROM htblknowledgebasecategoriesLang WHERE categoryid = @p1 ORDER BY [language] ASC", Database.NewDBParameter("@p1", context.Request["id"])).AsEnumerable().ToDictionary(b => b.Field<int>(0), b => new[] { b.Field<string>(1) });
                            cols.Add("Title");
                        }
                        break;
                    case "template":
                        {
                            // The template text is rewritten before the dictionary is built, so
                            // that the editor receives image paths it can load instead of cid
                            // references.
                            DataTable r = Database.ExecuteDataset("SELECT 1 AS [language], name, [text] FROM htbltemplates WHERE templateid = @p1 UNION ALL SELECT [language], name, [text] FROM htbltemplatesLang WHERE templateid = @p1 ORDER BY [language] ASC", Database.NewDBParameter("@p1", context.Request["id"]));
                            foreach (DataRow row in r.Rows)
                            {
                                string t = row["text"].ToString();
                                string G = "";
                                int x = 0;
                                int C;
                                // Each pass finds the next `src="cid:[draggedimg]@` after x.
                                // Adding x back turns the position found in the substring into a
                                // position in the whole text.
                                while ((C = t.Substring(x, t.Length - x).IndexOf("src=\"cid:[draggedimg]@")) > -1)
                                {
                                    C += x;
                                    // The closing quote is searched from C+15, inside the
                                    // 22-character marker, so the first quote found is the one
                                    // that ends the src value.
                                    int b = t.Substring(C + 15).IndexOf('"') + C + 15;
                                    // C+5 keeps everything up to and including `src="`, and C+22
                                    // is the first character after the '@'. For id 7,
                                    // `src="cid:[draggedimg]@a.png"` becomes
                                    // `src="<PathPrefix>helpdesk/templatefiles/_7_a.png"`, the
                                    // same file name the save path writes.
                                    G += t.Substring(x, C + 5 - x) + General.PathPrefix() + "helpdesk/templatefiles/_" + context.Request["id"] + "_" + t.Substring(C + 22, b - (C + 22)) + "\"";

                                    // Continuing after the closing quote means a rewritten tag is
                                    // never scanned again.
                                    x = b + 1;
                                }
                                // Text after the last match is copied unchanged; with no match at
                                // all, G ends up equal to the whole text.
                                G += t.Substring(x, t.Length - x);
                                row["text"] = G;
                            }

                            cols.Add("Name");
                            cols.Add("Text");

                            // Two columns: name and the rewritten text.
                            langdata = r.AsEnumerable().ToDictionary(b => b.Field<int>(0), b => new[] { b.Field<string>(1), b.Field<string>(2) });
                        }
                        break;
                    case "kb":
                        {
                            langdata = Database.ExecuteDataset("SELECT 1 AS [language], name, message FROM htblknowledgebase WHERE kbid = @p1 UNION ALL SELECT [language], name, message FROM htblknowledgebaseLang WHERE kbid = @p1 ORDER BY [language] ASC", Database.NewDBParameter("@p1", context.Request["id"])).AsEnumerable().ToDictionary(b => b.Field<int>(0), b => new[] { b.Field<string>(1), b.Field<string>(2) });
                            cols.Add("Title");
                            cols.Add("Text");
                        }
                        break;
                    case "emailaccount":
                        {
                            langdata = Database.ExecuteDataset("SELECT 1 AS [language], displayname FROM htblemailaccounts WHERE accountid = @p1 UNION ALL SELECT [language], displayname FROM htblemailaccountsLang WHERE accountid = @p1 ORDER BY [language] ASC", Database.NewDBParameter("@p1", context.Request["id"])).AsEnumerable().ToDictionary(b => b.Field<int>(0), b => new[] { b.Field<string>(1) });
                            cols.Add("Displayname");
                        }
                        break;
                    // Both e-mail template kinds read the same tables and differ only when saving
                    // and logging.
                    case "emailtemplate":
                    case "emailtemplatein":
                        {
                            DataTable r = Database.ExecuteDataset("SELECT 1 AS [language], name, subject, [text] FROM htblemailtemplates WHERE templateid = @p1 UNION ALL SELECT [language], name, subject, [text] FROM htblemailtemplatesLang WHERE templateid = @p1 ORDER BY [language] ASC", Database.NewDBParameter("@p1", context.Request["id"]));
                            foreach (DataRow row in r.Rows)
                            {
                                string t = row["text"].ToString();
                                string G = "";
                                string m = "";

                                int x = 0;
                                int C;
                                // Every `src="cid:` reference is turned into a link to the
                                // attachment download action for this template.
                                while ((C = t.Substring(x, t.Length - x).IndexOf("src=\"cid:")) > -1)
                                {
                                    C += x;
                                    // C+9 is the first character after `src="cid:`, so the content
                                    // id spans C+9 up to the closing quote b.
                                    int b = t.Substring(C + 9).IndexOf('"') + C + 9;
                                    int l = t.Substring(C + 9).IndexOf(">") + C + 9;
                                    int n = t.Substring(0, l).LastIndexOf("alt=\"");
                                    string h = n == -1 ? "" : t.Substring(n + 5, t.Substring(n + 5).IndexOf('"'));
                                    if (h == "")
                                        h = t.Substring(C + 9, b - C - 9);

                                    // m is cleared for each image, so a failed lookup never reuses
                                    // the previous image's uid.
                                    m = "";
                                    try
                                    {
                                        // Rows[0] throws when no attachment of this template has
                                        // that content id; the empty catch then leaves m empty,
                                        // and the link is written with an empty fileuid.
                                        m = Database.ExecuteDataset("select uid from htblfiles inner join htblemailtemplatesattachements on htblemailtemplatesattachements.fileid = htblfiles.fileid where htblemailtemplatesattachements.contentid = @p1 AND htblemailtemplatesattachements.templateid = @p2", Database.NewDBParameter("@p1", t.Substring(C + 9, b - C - 9)), Database.NewDBParameter("@p2", context.Request["id"])).Rows[0][0].ToString();
                                    }
                                    catch
                                    {
                                    }

                                    // For id 7 and uid U, `src="cid:X"` becomes
                                    // `src="HelpdeskEmailActions.aspx?action=getemailtemplateattachment&fileuid=U&templateid=7"`;
                                    // ReplaceAttachmentLinks reverses this form on save.
                                    G += t.Substring(x, C + 5 - x) + "HelpdeskEmailActions.aspx?action=getemailtemplateattachment&fileuid=" + m + "&templateid=" + context.Request["id"] + "\"";

                                    x = b + 1;
                                }
                                G += t.Substring(x, t.Length - x);
                                row["text"] = G;
                            }
                            cols.Add("Name");
                            cols.Add("Subject");
                            cols.Add("Text");

                            // Three columns: name, subject and the rewritten text, which come back
                            // as "lang{n}", "lang{n}x" and "lang{n}xx".
                            langdata = r.AsEnumerable().ToDictionary(b => b.Field<int>(0), b => new[] { b.Field<string>(1), b.Field<string>(2), b.Field<string>(3) });
                        }
                        break;
                    case "news":
                        {
                            langdata = Database.ExecuteDataset("SELECT 1 AS [language], description, [text] FROM htblnews WHERE newsid = @p1 UNION ALL SELECT [language], description, [text] FROM htblnewsLang WHERE newsid = @p1 ORDER BY [language] ASC", Database.NewDBParameter("@p1", context.Request["id"])).AsEnumerable().ToDictionary(b => b.Field<int>(0), b => new[] { b.Field<string>(1), b.Field<string>(2) });
                            cols.Add("Description");
                            cols.Add("Text");
                        }
                        break;
                    case "report":
                        {
                            langdata = Database.ExecuteDataset("SELECT 1 AS [language], title FROM htblreports WHERE reportid = @p1 UNION ALL SELECT [language], title FROM htblreportsLang WHERE reportid = @p1 ORDER BY [language] ASC", Database.NewDBParameter("@p1", context.Request["id"])).AsEnumerable().ToDictionary(b => b.Field<int>(0), b => new[] { b.Field<string>(1) });
                            cols.Add("title");
                        }
                        break;
                    case "shortcut":
                        {
                            langdata = Database.ExecuteDataset("SELECT 1 AS [language], effect FROM htblshortcuts WHERE keyid = @p1 UNION ALL SELECT [language], effect FROM htblshortcutsLang WHERE keyid = @p1 ORDER BY [language] ASC", Database.NewDBParameter("@p1", context.Request["id"])).AsEnumerable().ToDictionary(b => b.Field<int>(0), b => new[] { b.Field<string>(1) });
                            cols.Add("effect");
                        }
                        break;
                    case "source":
                        {
                            langdata = Database.ExecuteDataset("SELECT 1 AS [language], name, description FROM htblsource WHERE sourceid = @p1 UNION ALL SELECT [language], name, description FROM htblsourceLang WHERE sourceid = @p1 ORDER BY [language] ASC", Database.NewDBParameter("@p1", context.Request["id"])).AsEnumerable().ToDictionary(b => b.Field<int>(0), b => new[] { b.Field<string>(1), b.Field<string>(2) });
                            cols.Add("name");
                            cols.Add("description");
                        }
                        break;
                    case "autoclosemessage":
                        {
                            // The empty "dummy" column fills slot 0, so message1 and message2 sit
                            // in slots 1 and 2 and come back as the "x" and "xx" fields. There is
                            // no ORDER BY here, which ToDictionary does not need.
                            langdata = Database.ExecuteDataset("SELECT 1 AS [language], '' AS dummy, message1, message2 FROM htblautomaticclose WHERE autocloseid = @p1 UNION ALL SELECT [language], '' AS dummy, message1, message2 FROM htblautomaticcloseLang WHERE autocloseid = @p1", Database.NewDBParameter("@p1", context.Request["id"])).AsEnumerable().ToDictionary(b => b.Field<int>(0), b => new[] { b.Field<string>(1), b.Field<string>(2), b.Field<string>(3) });
                            cols.Add("dummy");
                            cols.Add("First message");
                            cols.Add("Second message");
                        }
                        break;
                    // Here the keys are positions in Trans counted from 0, not language numbers
                    // from a query. The id is URL-decoded before the lookup, and the postback
                    // switch has no case for this type.
                    case "translations":
                        langdata = ((Tr.Translation)Tr.Translations(context, true)[System.Web.HttpUtility.UrlDecode((context.Request["id"]))]).Trans.Select((b, d) => new { Index = d, Text = b }).ToDictionary(b => b.Index, b => new[] { b.Text });
                        cols.Add("Text");
                        break;
                }
            }
            else
            {
                // Postback: every step below runs inside one try block, so any exception ends the
                // save and is reported through result instead of being thrown.
                var context = System.Web.HttpContext.Current;
                // result collects either an error message or the row sent back to the page, and is
                // serialized once at the end.
                var result = new GARTATRO.WS.Exclude.JsReturnObject();

                try
                {
                    // Parameter rules shared by all cases: delete uses @p1 for the id. Insert uses
                    // @p1 for the id, @p2 for the language number, and @p3 to @p5 for the
                    // "lang{n}", "lang{n}x" and "lang{n}xx" fields. Update uses @p1 for "lang1",
                    // @p2 for the id, @p3 for the language-1 "x" text, @p4 for the Eng "xx" body
                    // and @p6 for the user.
                    string deleteSql = "";
                    string insertSql = "";
                    string updateSql = "";
                    // Only the kinds that add entries here get a cache refresh after the save.
                    var cacheItems = new List<GARTATRO.Enums.CacheItem>();

                    switch (context.Request["type"])
                    {
                        case "tickettype":
                            deleteSql = "DELETE FROM htbltickettypeslang WHERE tickettypeid = @p1";
                            insertSql = "INSERT htbltickettypeslang (tickettypeid, [language], typename) VALUES (@p1,@p2,@p3)";
                            updateSql = "UPDATE htbltickettypes SET typename = @p1 WHERE tickettypeid = @p2";
                            cacheItems.Add(GARTATRO.Enums.CacheItem.TicketType);
                            break;
                        case "ticketstate":
                            deleteSql = "DELETE FROM htblticketstatesLang WHERE ticketstateid = @p1";
                            insertSql = "INSERT htblticketstatesLang (ticketstateid, [language], statename) VALUES (@p1,@p2,@p3)";
                            updateSql = "UPDATE htblticketstates SET statename = @p1 WHERE ticketstateid = @p2";
                            cacheItems.Add(GARTATRO.Enums.CacheItem.TicketState);
                            break;
                        case "priority":
                            deleteSql = "DELETE FROM htblprioritiesLang WHERE priority = @p1";
                            insertSql = "INSERT htblprioritiesLang (priority, [language], name) VALUES (@p1,@p2,@p3)";
                            updateSql = "UPDATE htblpriorities SET name = @p1 WHERE priority = @p2";
                            cacheItems.Add(GARTATRO.Enums.CacheItem.Priority);
                            break;
                        case "customfield":
                            deleteSql = "DELETE FROM htblcustomfieldsLang WHERE fieldid = @p1";
                            insertSql = "INSERT htblcustomfieldsLang (fieldid, [language], name, labeltext) VALUES (@p1,@p2,@p3,@p4)";
                            // labeltext takes @p3, the language-1 "x" field; ticket types are
                            // refreshed too, along with custom fields.
                            updateSql = "UPDATE htblcustomfields SET name = @p1, labeltext = @p3 WHERE fieldid = @p2";
                            cacheItems.Add(GARTATRO.Enums.CacheItem.HDCustomField);
                            cacheItems.Add(GARTATRO.Enums.CacheItem.TicketType);
                            break;
                        case "scheduletype":
                            deleteSql = "DELETE FROM htblscheduletypesLang WHERE typeid = @p1";
                            insertSql = "INSERT htblscheduletypesLang (typeid, [language], name) VALUES (@p1,@p2,@p3)";
                            updateSql = "UPDATE htblscheduletypes SET name = @p1 WHERE typeid = @p2";
                            cacheItems.Add(GARTATRO.Enums.CacheItem.EventType);
                            break;
                        case "dispatching":
                            deleteSql = "DELETE FROM htblspecialrulesLang WHERE ruleid = @p1";
                            insertSql = "INSERT htblspecialrulesLang (ruleid, [language], name) VALUES (@p1,@p2,@p3)";
                            updateSql = "UPDATE htblspecialrules SET name = @p1 WHERE ruleid = @p2";
                            // No cache entry and no audit record for this kind.
                            break;
                        case "agentteam":
                            deleteSql = "DELETE FROM htblteamsLang WHERE teamid = @p1";
                            insertSql = "INSERT htblteamsLang (teamid, [language], teamname) VALUES (@p1,@p2,@p3)";
                            updateSql = "UPDATE htblteams SET teamname = @p1 WHERE teamid = @p2";
                            cacheItems.Add(GARTATRO.Enums.CacheItem.Team);
                            break;
                        case "kbcategory":
                            deleteSql = "DELETE FROM htblknowledgebasecategoriesLang WHERE categoryid = @p1";
                            insertSql = "INSERT htblknowledgebasecategoriesLang (categoryid, [language], name) VALUES (@p1,@p2,@p3)";
                            updateSql = "UPDATE htblknowledgebasecategories SET name = @p1 WHERE categoryid = @p2";
                            cacheItems.Add(GARTATRO.Enums.CacheItem.KBCategory);
                            cacheItems.Add(GARTATRO.Enums.CacheItem.KBArticle);
                            break;
                        case "template":
                            deleteSql = "DELETE FROM htbltemplatesLang WHERE templateid = @p1";
                            insertSql = "INSERT htbltemplatesLang (templateid, [language], name, [text]) VALUES (@p1,@p2,@p3,@p4)";
                            updateSql = "UPDATE htbltemplates SET name = @p1, [text] = @p3 WHERE templateid = @p2";
                            break;
                        case "kb":
                            deleteSql = "DELETE FROM htblknowledgebaseLang WHERE kbid = @p1";
                            insertSql = "INSERT htblknowledgebaseLang (kbid, [language], name, message) VALUES (@p1,@p2,@p3,@p4)";
                            // Besides the texts, the update stamps the alteration time and takes
                            // the current user from @p6.
                            updateSql = "UPDATE htblknowledgebase SET name = @p1, message = @p3, altered = GETDATE(), alteredby = @p6 WHERE kbid = @p2";
                            cacheItems.Add(GARTATRO.Enums.CacheItem.KBArticle);
                            break;
                        case "emailaccount":
                            deleteSql = "DELETE FROM htblemailaccountsLang WHERE accountid = @p1";
                            insertSql = "INSERT htblemailaccountsLang (accountid, [language], displayname) VALUES (@p1,@p2,@p3)";
                            updateSql = "UPDATE htblemailaccounts SET displayname = @p1 WHERE accountid = @p2";
                            break;
                        // Same SQL as "emailtemplatein"; the two kinds differ only in the audit
                        // switch, where only this one is logged.
                        case "emailtemplate":
                            deleteSql = "DELETE FROM htblemailtemplatesLang WHERE templateid = @p1";
                            insertSql = "INSERT htblemailtemplatesLang (templateid, [language], name, subject, [text]) VALUES (@p1,@p2,@p3,@p4,@p5)";
                            updateSql = "UPDATE htblemailtemplates SET name = @p1, subject = @p3, [text] = @p4 WHERE templateid = @p2";
                            break;
                        case "emailtemplatein":
                            deleteSql = "DELETE FROM htblemailtemplatesLang WHERE templateid = @p1";
                            insertSql = "INSERT htblemailtemplatesLang (templateid, [language], name, subject, [text]) VALUES (@p1,@p2,@p3,@p4,@p5)";
                            updateSql = "UPDATE htblemailtemplates SET name = @p1, subject = @p3, [text] = @p4 WHERE templateid = @p2";
                            break;
                        case "news":
                            deleteSql = "DELETE FROM htblnewsLang WHERE newsid = @p1";
                            insertSql = "INSERT htblnewsLang (newsid, [language], description, [text]) VALUES (@p1,@p2,@p3,@p4)";
                            updateSql = "UPDATE htblnews SET description = @p1, [text] = @p3 WHERE newsid = @p2";
                            cacheItems.Add(GARTATRO.Enums.CacheItem.News);
                            break;
                        case "report":
                            deleteSql = "DELETE FROM htblreportsLang WHERE reportid = @p1";
                            insertSql = "INSERT htblreportsLang (reportid, [language], title) VALUES (@p1,@p2,@p3)";
                            updateSql = "UPDATE htblreports SET title = @p1 WHERE reportid = @p2";
                            cacheItems.Add(GARTATRO.Enums.CacheItem.HDReport);
                            break;
                        case "shortcut":
                            deleteSql = "DELETE FROM htblshortcutsLang WHERE keyid = @p1";
                            insertSql = "INSERT htblshortcutsLang (keyid, [language], effect) VALUES (@p1,@p2,@p3)";
                            updateSql = "UPDATE htblshortcuts SET effect = @p1 WHERE keyid = @p2";
                            cacheItems.Add(GARTATRO.Enums.CacheItem.HDShortcut);
                            break;
                        case "source":
                            deleteSql = "DELETE FROM htblsourcelang WHERE sourceid = @p1";
                            insertSql = "INSERT htblsourcelang (sourceid, [language], name, description) VALUES (@p1,@p2,@p3,@p4)";
                            updateSql = "UPDATE htblsource SET name= @p1, description=@p3 WHERE sourceid = @p2";
                            cacheItems.Add(GARTATRO.Enums.CacheItem.HDSource);
                            break;
                        case "autoclosemessage":
                            deleteSql = "DELETE FROM htblautomaticcloseLang WHERE autocloseid = @p1";
                            // @p3, the dummy "lang{n}" slot, is left out, so message1 takes the
                            // "x" text and message2 the "xx" body.
                            insertSql = "INSERT htblautomaticcloseLang (autocloseid, [language], message1, message2) VALUES (@p1,@p2,@p4,@p5)";
                            // Both messages come from the "x" and "xx" language-1 values, and the
                            // dummy @p1 is passed but never used.
                            updateSql = "UPDATE htblautomaticclose SET message1 = @p3, message2 = @p4, lastedited = GETDATE() WHERE autocloseid = @p2";
                            break;
                    }

                    // The delete runs first and removes every Lang row of the record, so each
                    // non-Eng language is inserted fresh below, with empty strings where nothing
                    // was posted.
                    Database.ExecuteNonQuery(deleteSql, Database.NewDBParameter("@p1", context.Request["id"]));

                    // texts is indexed by (int)lang - 1, so the Language values must run from 1 up
                    // to the number of members; a zero or a gap would index outside or overwrite
                    // another slot.
                    var texts = new string[Enum.GetValues(typeof(GARTATRO.Enums.Language)).Length];
                    foreach (GARTATRO.Enums.Language lang in Enum.GetValues(typeof(GARTATRO.Enums.Language)))
                    {
                        // "lang{n}x" holds the second column of each language; a missing field
                        // counts as an empty string.
                        string text = context.Request["lang" + (int)lang + "x"] ?? "";
                        // Knowledge-base texts get two rewrites: existing kbfiles links become cid
                        // references, and pasted data-URI images are saved as files.
                        if (context.Request["type"] == "kb")
                        {
                            string kbFolder = context.Server.MapPath("~") + "/Knowledgebase/kbfiles/";
                            // Collapses doubled backslashes that may appear when the mapped root
                            // is joined with the relative folder.
                            kbFolder = kbFolder.Replace("\\\\", "\\");
                            if (!Directory.Exists(kbFolder))
                                Directory.CreateDirectory(kbFolder);

                            string G = "";
                            int x = 0;
                            int C;
                            // First pass: image sources that point into Knowledgebase/kbfiles are
                            // rewritten to `src="cid:..."`, and the rest of the text is copied
                            // through unchanged.
                            while ((C = text.Substring(x, text.Length - x).IndexOf("src=\"../../Knowledgebase/kbfiles/")) > -1)
                            {
                                C += x;
                                int b = text.Substring(C + 15).IndexOf('"') + C + 15;
                                int l = text.Substring(C + 15).IndexOf(">") + C + 15;
                                G += text.Substring(x, C + 5 - x) + "cid:" + text.Substring(C + 28, l - 1 - (C + 28)) + "\"";
                                x = b + 1;
                            }
                            G += text.Substring(x, text.Length - x);

                            text = "";
                            x = 0;
                            // Second pass over the result of the first: each inline
                            // `src="data:image/...` image is decoded, saved into kbFolder, and
                            // replaced by a cid reference.
                            while ((C = G.Substring(x, G.Length - x).IndexOf("src=\"data:image/")) > -1)
                            {
                                C += x;
                                // `src="data:image/` is 16 characters, so C+16 starts the type:
                                // for `src="data:image/png;base64,...`, ext is "png".
                                string ext = G.Substring(C + 16, G.Substring(C + 16).IndexOf(';'));
                                int b = G.Substring(C + 15).IndexOf('"') + C + 15;
                                int l = G.Substring(C + 15).IndexOf(">") + C + 15;
                                // The name comes from the last `alt="` before the tag's closing
                                // '>'. When none is found, a new GUID with the extension is used,
                                // and "jpeg" is shortened to "jpg".
                                int n = G.Substring(0, l).LastIndexOf("alt=\"");
                                string h = n == -1 ? "" : G.Substring(n + 5, G.Substring(n + 5).IndexOf('"'));
                                if (h == "")
                                    h = Guid.NewGuid() + "." + (ext == "jpeg" ? "jpg" : ext);

                                // The ';' + 8 step skips ";base64,", so dataStart is the first
                                // base64 character and the payload runs to the closing quote b.
                                int dataStart = G.Substring(C).IndexOf(';') + C + 8;
                                using (var stream = new MemoryStream(Convert.FromBase64String(G.Substring(dataStart, b - dataStart))))
                                {
                                    // FileInFolder throws when the name resolves outside kbFolder.
                                    // Nothing here catches it, so the whole save fails with an
                                    // error reply, and invalid base64 fails the same way.
                                    Image.FromStream(stream).Save(FileInFolder(kbFolder, context.Request["id"] + "_" + h));
                                }

                                // For id 7 and name a.png, the src becomes `src="cid:7_a.png"`,
                                // matching the saved file name.
                                text += G.Substring(x, C + 5 - x) + "cid:" + context.Request["id"] + "_" + h + "\"";
                                x = b + 1;
                            }
                            text += G.Substring(x, G.Length - x);
                            // The finished knowledge-base text goes through the HTML sanitizer
                            // before it is stored.
                            text = Vereyon.Web.HtmlSanitizer.SanitizeHtml(text, new string[0]);
                        }
                        else if (context.Request["type"] == "template")
                        {
                            string templateFolder = context.Server.MapPath("~") + "/helpdesk/templatefiles/";
                            if (!Directory.Exists(templateFolder))
                                Directory.CreateDirectory(templateFolder);

                            string G = "";
                            int x = 0;
                            int C;
                            // Same data-URI parsing as the knowledge-base pass: C+16 starts the
                            // type, the name comes from alt or a GUID, and b is the closing quote.
                            while ((C = text.Substring(x, text.Length - x).IndexOf("src=\"data:image/")) > -1)
                            {
                                C += x;
                                string ext = text.Substring(C + 16, text.Substring(C + 16).IndexOf(';'));
                                int b = text.Substring(C + 15).IndexOf('"') + C + 15;
                                int l = text.Substring(C + 15).IndexOf(">") + C + 15;
                                int n = text.Substring(0, l).LastIndexOf("alt=\"");
                                string h = n == -1 ? "" : text.Substring(n + 5, text.Substring(n + 5).IndexOf('"'));
                                if (h == "")
                                    h = Guid.NewGuid() + "." + (ext == "jpeg" ? "jpg" : ext);

                                // Decode and save errors, including a name rejected by
                                // FileInFolder, are swallowed here; the src is still rewritten
                                // below even when no file was written.
                                try
                                {
                                    int dataStart = text.Substring(C).IndexOf(';') + C + 8;
                                    using (var stream = new MemoryStream(Convert.FromBase64String(text.Substring(dataStart, b - dataStart))))
                                    {
                                        // The "_{id}_{name}" pattern is exactly the path the load
                                        // builds from a `cid:[draggedimg]@{name}` reference.
                                        Image.FromStream(stream).Save(FileInFolder(templateFolder, "_" + context.Request["id"] + "_" + h));
                                    }
                                }
                                catch
                                {
                                }

                                // For name a.png, the tag becomes `src="cid:[draggedimg]@a.png"`.
                                G += text.Substring(x, C + 5 - x) + "cid:[draggedimg]@" + h + "\"";
                                x = b + 1;
                            }
                            G += text.Substring(x, text.Length - x);

                            text = "";
                            x = 0;
                            // Second pass: file URLs written by the load are turned back into
                            // `cid:[draggedimg]@` references, with the name taken from the tag's
                            // alt text rather than from the URL.
                            while ((C = G.Substring(x, G.Length - x).IndexOf("src=\"" + General.PathPrefix() + "helpdesk/templatefiles/")) > -1)
                            {
                                C += x;
                                int b = G.Substring(C + 15).IndexOf('"') + C + 15;
                                int l = G.Substring(C + 15).IndexOf(">") + C + 15;
                                int n = G.Substring(0, l).LastIndexOf("alt=\"");
                                string h = n == -1 ? "" : G.Substring(n + 5, G.Substring(n + 5).IndexOf('"'));
                                text += G.Substring(x, C + 5 - x) + "cid:[draggedimg]@" + h + "\"";
                                x = b + 1;
                            }
                            text += G.Substring(x, G.Length - x);
                        }
                        // Every language's "x" text is stored, Eng included; Eng's slot later goes
                        // into the base-table update as @p3.
                        texts[(int)lang - 1] = text;
                    }

                    // bodies holds the third column, "lang{n}xx", for every language.
                    var bodies = new Dictionary<GARTATRO.Enums.Language, string>();
                    // For e-mail templates, each body's inline images become stored files and
                    // template attachments, referenced by content id.
                    if (context.Request["type"] == "emailtemplatein" || context.Request["type"] == "emailtemplate")
                    {
                        var postedBodies = new Dictionary<GARTATRO.Enums.Language, string>();
                        foreach (GARTATRO.Enums.Language lang in Enum.GetValues(typeof(GARTATRO.Enums.Language)))
                            postedBodies.Add(lang, context.Request["lang" + (int)lang + "xx"] ?? "");

                        foreach (KeyValuePair<GARTATRO.Enums.Language, string> body in postedBodies)
                        {
                            // Files are stored under helpdesk/files, named only by their uid with
                            // no extension.
                            string filesFolder = (context.Server.MapPath("~") + "/helpdesk/files/").Replace("\\\\", "\\");
                            string o = body.Value;
                            string q = "";
                            int n = 0;
                            int i;
                            var images = new Dictionary<string, byte[]>();
                            // Each data-URI image is cut out, and its src is set to a temporary
                            // `cid:{name}@{suffix}` key that is swapped for the real content id
                            // further down.
                            while ((i = o.Substring(n, o.Length - n).IndexOf("src=\"data:image/")) > -1)
                            {
                                i += n;
                                string ext = o.Substring(i + 16, o.Substring(i + 16).IndexOf(';'));
                                int end = o.Substring(i + 15).IndexOf('"') + i + 15;
                                int close = o.Substring(i + 15).IndexOf(">") + i + 15;
                                int altPos = o.Substring(0, close).LastIndexOf("alt=\"");
                                string imageName = altPos == -1 ? "" : o.Substring(altPos + 5, o.Substring(altPos + 5).IndexOf('"'));
                                if (imageName == "")
                                    imageName = Guid.NewGuid().ToString() + "." + (ext == "jpeg" ? "jpg" : ext);

                                // The suffix is two 8-character hex pieces from new GUIDs joined
                                // by a dot, which keeps keys unique when two images share a name.
                                string suffix = Guid.NewGuid().ToString().Replace("-", "").Substring(0, 8) + "." + Guid.NewGuid().ToString().Replace("-", "").Substring(0, 8);
                                // Spaces are removed from the name so that it can be part of a
                                // content id.
                                imageName = imageName.Replace(" ", "");
                                try
                                {
                                    int dataStart = o.Substring(i).IndexOf(';') + i + 8;
                                    // A decode failure leaves this image out of images; its src is
                                    // still replaced by the temporary key below, and that key is
                                    // never swapped afterwards.
                                    images.Add("cid:" + imageName + "@" + suffix, Convert.FromBase64String(o.Substring(dataStart, end - dataStart)));
                                }
                                catch
                                {
                                }

                                q += o.Substring(n, i + 5 - n) + "cid:" + imageName + "@" + suffix + "\"";
                                n = end + 1;
                            }
                            q += o.Substring(n, o.Length - n);
                            o = q;

                            // Existing attachment links go back to cid form. Both the absolute URL
                            // and the relative form the load writes are handled, each with & and
                            // with &amp;, since the editor may return either encoding.
                            string baseUrl = context.Request.Url.GetLeftPart(UriPartial.Authority) + "/configuration/HelpdeskEmail/";
                            o = ReplaceAttachmentLinks(o, baseUrl + "HelpdeskEmailActions.aspx?action=getemailtemplateattachment&amp;fileuid=");
                            o = ReplaceAttachmentLinks(o, baseUrl + "HelpdeskEmailActions.aspx?action=getemailtemplateattachment&fileuid=");
                            o = ReplaceAttachmentLinks(o, "HelpdeskEmailActions.aspx?action=getemailtemplateattachment&amp;fileuid=");
                            o = ReplaceAttachmentLinks(o, "HelpdeskEmailActions.aspx?action=getemailtemplateattachment&fileuid=");

                            // Maps each temporary key to its final `cid:{contentId}`; only images
                            // whose attachment row was written are added.
                            var replacements = new Dictionary<string, string>();
                            foreach (KeyValuePair<string, byte[]> image in images)
                            {
                                // The hash is taken over the decoded bytes so that identical
                                // images can share one stored file.
                                using (var sha1 = new SHA1CryptoServiceProvider())
                                using (var stream = new MemoryStream(image.Value))
                                {
                                    Image img = Image.FromStream(stream);
                                    // Image.FromStream has already read the stream, so it is
                                    // rewound to hash the full bytes. img is used only inside this
                                    // block, while its stream is still open.
                                    stream.Position = 0L;
                                    var hash = new StringBuilder();
                                    foreach (byte hashByte in sha1.ComputeHash(stream))
                                        hash.Append(hashByte.ToString("x2").ToLower());
                                    string bithash = hash.ToString();

                                    // A file row with the same hash is reused: its uid is kept,
                                    // and the image is written again only when that file is
                                    // missing from disk.
                                    DataTable existing = Database.ExecuteDataset("SELECT fileid, uid from htblfiles WHERE bithash=@bithash", Database.NewDBParameter("@bithash", bithash));
                                    string uid = Guid.NewGuid().ToString();
                                    bool save = true;
                                    if (existing.Rows.Count != 0)
                                    {
                                        uid = existing.Rows[0]["uid"].ToString();
                                        if (File.Exists(filesFolder + uid))
                                            save = false;
                                    }

                                    // The key has the form "cid:{name}@{suffix}", so Substring(4,
                                    // ...) gives the name between "cid:" and the last '@'.
                                    string fileName = image.Key.Substring(4, image.Key.LastIndexOf("@") - 4);
                                    if (save)
                                    {
                                        // When an existing row's file is written again, its upload
                                        // time is refreshed as well.
                                        img.Save(filesFolder + uid);
                                        if (existing.Rows.Count > 0)
                                            Database.ExecuteNonQuery("UPDATE htblfiles SET uploaded = getdate() WHERE fileid = @p1", Database.NewDBParameter("@p1", existing.Rows[0]["fileid"]));
                                    }

                                    int fileId;
                                    // A new file row is inserted only when no row matched the
                                    // hash, and fileId comes back through the out parameter.
                                    if (existing.Rows.Count == 0)
                                        Database.ExecuteInsert("INSERT INTO htblfiles(uid, bithash, uploaded) VALUES(@uid, @bithash, getdate())", out fileId, Database.NewDBParameter("@uid", uid), Database.NewDBParameter("@bithash", bithash));
                                    else
                                        fileId = int.Parse(existing.Rows[0]["fileid"].ToString());

                                    try
                                    {
                                        string contentId = fileId + "." + fileId + image.Key.Substring(4 + fileName.Length);
                                        Database.ExecuteDataset("INSERT INTO htblemailtemplatesattachements(templateid,fileid,contentid,mediatype,filename) VALUES(@templateid,@fileid,@contentid,@mediatype,@filename)",
                                            Database.NewDBParameter("@templateid", context.Request["id"]),
                                            Database.NewDBParameter("@fileid", fileId),
                                            Database.NewDBParameter("@contentid", contentId),
                                            Database.NewDBParameter("@mediatype", General.GetImageContentType(img)),
                                            Database.NewDBParameter("@filename", fileName.Length > 256 ? fileName.Substring(0, 256) : fileName));
                                        // If the attachment insert throws, no replacement is
                                        // recorded, and the body keeps the temporary key.
                                        replacements.Add(image.Key, "cid:" + contentId);
                                    }
                                    catch
                                    {
                                    }
                                }
                            }

                            // Swapping the keys in only after every image is processed keeps the
                            // body's positions valid during the scan above.
                            foreach (KeyValuePair<string, string> replacement in replacements)
                                o = o.Replace(replacement.Key, replacement.Value);

                            // Each converted body is trimmed and stored under its language.
                            bodies.Add(body.Key, o.Trim());
                        }
                    }
                    else
                    {
                        // Other kinds take the "xx" fields as posted, with no image handling.
                        foreach (GARTATRO.Enums.Language lang in Enum.GetValues(typeof(GARTATRO.Enums.Language)))
                            bodies.Add(lang, context.Request["lang" + (int)lang + "xx"] ?? "");
                    }

                    // Only non-Eng languages get Lang rows; Eng's values go to the base table
                    // through the update below.
                    foreach (GARTATRO.Enums.Language lang in Enum.GetValues(typeof(GARTATRO.Enums.Language)))
                    {
                        if (lang != GARTATRO.Enums.Language.Eng)
                        {
                            // Each insert receives all five parameters, even when its SQL uses
                            // fewer. For news, the "x" text and the "xx" body pass through the
                            // HTML sanitizer first.
                            Database.ExecuteNonQuery(insertSql,
                                Database.NewDBParameter("@p1", context.Request["id"]),
                                Database.NewDBParameter("@p2", (int)lang),
                                Database.NewDBParameter("@p3", context.Request["lang" + (int)lang] ?? ""),
                                Database.NewDBParameter("@p4", context.Request["type"] == "news" ? Vereyon.Web.HtmlSanitizer.SanitizeHtml(texts[(int)lang - 1], new string[0]) : texts[(int)lang - 1]),
                                Database.NewDBParameter("@p5", context.Request["type"] == "news" ? Vereyon.Web.HtmlSanitizer.SanitizeHtml(bodies[lang], new string[0]) : bodies[lang]));
                        }
                    }

                    // The name is read before the update runs, so the audit record gets the value
                    // stored before this save, alongside the new "lang1".
                    string name = "";
                    switch (context.Request["type"])
                    {
                        case "news":
                            name = (string)Database.ExecuteScalar("Select description from htblnews where newsid = @newsid", Database.NewDBParameter("@newsid", context.Request["id"]));
                            break;
                        case "shortcut":
                            name = (string)Database.ExecuteScalar("Select effect from htblshortcuts where keyid = @keyid", Database.NewDBParameter("@keyid", context.Request["id"]));
                            break;
                        case "scheduletype":
                            name = (string)Database.ExecuteScalar("Select name from htblscheduletypes where typeid = @typeid", Database.NewDBParameter("@typeid", context.Request["id"]));
                            break;
                        case "emailaccount":
                            name = (string)Database.ExecuteScalar("Select displayname from htblemailaccounts where accountid = @accountid", Database.NewDBParameter("@accountid", context.Request["id"]));
                            break;
                        case "agentteam":
                            name = (string)Database.ExecuteScalar("Select teamname from htblteams where teamid = @teamid", Database.NewDBParameter("@teamid", context.Request["id"]));
                            break;
                        case "tickettype":
                            name = (string)Database.ExecuteScalar("Select typename from htbltickettypes where tickettypeid = @tickettypeid", Database.NewDBParameter("@tickettypeid", context.Request["id"]));
                            break;
                        case "ticketstate":
                            name = (string)Database.ExecuteScalar("Select statename from htblticketstates where ticketstateid = @ticketstateid", Database.NewDBParameter("@ticketstateid", context.Request["id"]));
                            break;
                        case "priority":
                            name = (string)Database.ExecuteScalar("Select name from htblpriorities where priority = @id", Database.NewDBParameter("@id", context.Request["id"]));
                            break;
                        case "template":
                            name = (string)Database.ExecuteScalar("select name from htbltemplates where templateid = @id", Database.NewDBParameter("@id", context.Request["id"]));
                            break;
                    }

                    // Parameters that a kind's SQL does not use are still passed. The Eng body is
                    // not sanitized here, even for news.
                    Database.ExecuteNonQuery(updateSql,
                        Database.NewDBParameter("@p2", context.Request["id"]),
                        Database.NewDBParameter("@p1", context.Request["lang1"] ?? ""),
                        Database.NewDBParameter("@p3", context.Request["type"] == "news" ? Vereyon.Web.HtmlSanitizer.SanitizeHtml(texts[0], new string[0]) : texts[0]),
                        Database.NewDBParameter("@p4", bodies[GARTATRO.Enums.Language.Eng]),
                        Database.NewDBParameter("@p6", User.Current().UserID));

                    // Only the kinds listed here write an audit record; AuditLog.Write is called
                    // with different argument lists depending on the kind.
                    switch (context.Request["type"])
                    {
                        case "news":
                            AuditLog.Write(1, "Altered row with description '" + name + "' in news table. (News)", name, context.Request["lang1"], User.Current());
                            break;
                        case "shortcut":
                            AuditLog.Write(1, "Altered 'effect' text field for a specific language. (General)", name, context.Request["lang1"], User.Current());
                            break;
                        case "scheduletype":
                            AuditLog.Write(1, "Altered 'Name' for a specific event type. (Events)", name, context.Request["lang1"], User.Current());
                            break;
                        case "emailaccount":
                            AuditLog.Write(1, "Altered 'Displayname' for a specific e-mail account. (E-mail account)", name, context.Request["lang1"], User.Current());
                            break;
                        case "autoclosemessage":
                            AuditLog.Write(1, "Altered an 'Automatic ticket closing' rule. (Automatic ticket closing)", User.Current());
                            break;
                        case "emailtemplate":
                            AuditLog.Write(1, "Altered an 'Outgoing e-mail' template. (Outgoing e-mail templates)", User.Current());
                            break;
                        case "agentteam":
                            AuditLog.Write(1, "Altered helpdesk teamname language data: '" + name + "'. (Helpdesk teams)", name, context.Request["lang1"], User.Current());
                            break;
                        case "tickettype":
                            AuditLog.Write(1, "Altered ticket type name language data: '" + name + "'. (Ticket types)", name, context.Request["lang1"], User.Current());
                            break;
                        case "customfield":
                            AuditLog.Write(1, "Altered custom field language data. (Ticket custom fields)", context.Request["lang1"], User.Current());
                            break;
                        case "ticketstate":
                            AuditLog.Write(1, "Altered language data for ticket name: '" + name + "'. (Ticket states)", name, context.Request["lang1"], User.Current());
                            break;
                        case "priority":
                            AuditLog.Write(1, "Altered language data for ticket priority '" + name + "'. (Ticket priorities)", name, context.Request["lang1"], User.Current());
                            break;
                        case "template":
                            AuditLog.Write(1, "Altered language data for ticket template '" + name + "'. (Ticket templates)", name, context.Request["lang1"], User.Current());
                            break;
                    }

                    // Caches are refreshed only after every write has succeeded, so they reflect
                    // the saved values.
                    if (cacheItems.Count != 0)
                        GARTATRO.Controllers.CacheController.FillCache(cacheItems, true);

                    // The knowledge-base index for this article is updated after its texts are
                    // stored.
                    if (context.Request["type"] == "kb")
                        KnowledgebaseActions.UpdateIndex(int.Parse(context.Request["id"]));

                    // The reply row carries "lang1", the label text for custom fields, and for
                    // knowledge-base articles the editor's name and the article's alteration time
                    // joined by "|||".
                    string info = context.Request["type"] == "customfield" ? context.Request["lang1x"] : "";
                    string altered = context.Request["type"] == "kb" ? GARTATRO.Controllers.ClientController.GetCachedClient(User.Current().UserID).Name + "|||" + GARTATRO.Controllers.KBArticleController.GetCachedArticle(int.Parse(context.Request["id"])).Altered.ToString(User.Current().DateFormatTime) : "";
                    result.AddedRows.Add(new[] { context.Request["lang1"], info, altered });
                }
                catch (Exception ex)
                {
                    // CustomException messages are returned without a log entry; all other
                    // exceptions are also written to the error log file.
                    if (ex.GetType() != typeof(GARTATRO.Exceptions.CustomException))
                        ErrorLogging.LogToFile(ex, "");
                    result.Error = true;
                    result.Emsg = ex.Message;
                }
                // The JSON reply is written whether the save succeeded or failed.
                p.Response.Write(result.GetJson());
            }
        }

        /// <summary>
        /// Joins fileName to folder and returns the full path, or throws ArgumentException when the
        /// result lies outside folder.
        /// </summary>
        private static string FileInFolder(string folder, string fileName)
        {
            string root = Path.GetFullPath(folder);
            // With the trailing separator in place, a sibling such as "kbfiles2" cannot pass the
            // prefix check for "kbfiles".
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
                root += Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(Path.Combine(root, fileName));
            // For root C:\site\kbfiles\ and name "..\x.png", the path resolves to C:\site\x.png,
            // which fails the check and throws.
            if (!full.StartsWith(root, StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException("Invalid file name.");
            return full;
        }

        /// <summary>
        /// Replaces each `src="{prefix}{uid}&amp;..."` link with `src="cid:{contentId}"`, looking
        /// up the content id of the attachment whose file has that uid.
        /// </summary>
        private static string ReplaceAttachmentLinks(string html, string prefix)
        {
            string G = "";
            int x = 0;
            int C;
            // The search pattern is `src="` plus prefix, so only links used as an image source are
            // rewritten.
            while ((C = html.Substring(x, html.Length - x).IndexOf("src=\"" + prefix)) > -1)
            {
                int start = C + x;
                // start points at `src="`, and C at the first uid character, 5 + prefix.Length
                // further on.
                C = start + prefix.Length + 5;
                int b = html.Substring(C + 15).IndexOf('"') + C + 15;
                // Searching from C+15 starts inside a 36-character GUID uid, so the first '&'
                // found is the one after the uid, and the uid spans C up to amp.
                int amp = html.Substring(C + 15).IndexOf('&') + C + 15;
                // One query per link; when several attachments use the same file, the first row
                // returned supplies the content id.
                DataTable contentIds = Database.ExecuteDataset("SELECT htblemailtemplatesattachements.contentid FROM htblemailtemplatesattachements INNER JOIN htblfiles ON htblemailtemplatesattachements.fileid = htblfiles.fileid WHERE htblfiles.uid=@p1", Database.NewDBParameter("@p1", html.Substring(C, amp - C)));
                // With no matching attachment, the link becomes `src="cid:"` with an empty content
                // id.
                G += html.Substring(x, start + 5 - x) + "cid:" + (contentIds.Rows.Count > 0 ? contentIds.Rows[0]["contentid"].ToString() : "") + "\"";
                x = b + 1;
            }
            // Text after the last link is copied unchanged, so html with no matching links comes
            // back as is.
            G += html.Substring(x, html.Length - x);
            return G;
        }
    }
}
