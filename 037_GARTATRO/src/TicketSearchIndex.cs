/*
 * Keeps a Lucene full-text index of tickets under the application's App_Data/tickets_index folder
 * and answers searches against it. Every writer, reader and searcher is opened through one shared
 * FSDirectory and is closed again before each method returns. WriteTickets turns DataTable rows
 * into documents, and DeleteTicket, ClearIndex and OptimizeIndex maintain the index. Search2
 * cleans raw user input into search terms and passes them to Search, which adds visibility and
 * filter clauses and returns a Highlighter together with result rows keyed by ticketid.
 * HighlightRow then uses that Highlighter to mark matches in a single row.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using System.Text.RegularExpressions;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.Search;
using Lucene.Net.Search.Highlight;
using Lucene.Net.Store;
using Lucene.Net.QueryParsers;
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.Standard;
using GARTATRO;
using GARTATRO.Enums;

static class TicketSearchIndex
{
    private static FSDirectory dir;
    private static readonly String indexPath = AppDomain.CurrentDomain.BaseDirectory + "App_Data/tickets_index";
	/// <summary>
	/// Upper bound on hits taken from one search, passed as the n argument of IndexSearcher.Search.
	/// </summary>
	private static readonly int maxResults = 10001;

    private static FSDirectory GetDirectory()
    {
        // The FSDirectory is opened once and shared for the life of the AppDomain.
        // A leftover write lock is removed only when the directory is first opened. This recovers
        // after a crash, while a lock held by an active writer stays in place.
        if (dir == null)
        {
            dir = FSDirectory.Open(new DirectoryInfo(indexPath));
            if (IndexWriter.IsLocked(dir)) { IndexWriter.Unlock(dir); }
        }
        return dir;
    }

    /// <summary>
    /// Replaces or adds one document per row. All existing documents for every ticketid in the
    /// table are deleted first, so a re-indexed ticket is not found twice. When overwrite is true,
    /// the writer starts a new, empty index. The table must have a ticketid column, and any ticks
    /// columns must hold boxed Int64 values, or the unboxing cast fails.
    /// </summary>
    internal static void WriteTickets(DataTable dataTable, bool overwrite)
    {
        int i;
        IndexWriter indexWriter;
        int row;

        Analyzer analyzer = new StandardAnalyzer(Lucene.Net.Util.Version.LUCENE_29);
        indexWriter = new IndexWriter(GetDirectory(), analyzer, overwrite, IndexWriter.MaxFieldLength.UNLIMITED);

        try
        {
            // Deletion uses an exact term on ticketid, which matches the NOT_ANALYZED field that
            // is added below for every document.
            for (row = 0; row < dataTable.Rows.Count; row++)
            {
                Lucene.Net.Search.TermQuery q;

                q = new TermQuery(new Term("ticketid", dataTable.Rows[row]["ticketid"].ToString()));
                indexWriter.DeleteDocuments(q);
            }

            for (i = 0; i < dataTable.Rows.Count; i++)
            {
                Document document = new Document();
                // Untokenized copy of the id, so the TermQuery deletes in this method and in
                // DeleteTicket can hit it exactly. The column loop may add a second, analyzed
                // ticketid field.
                document.Add(new global::Lucene.Net.Documents.Field("ticketid", dataTable.Rows[i]["ticketid"].ToString(), Field.Store.YES, Field.Index.NOT_ANALYZED));
                foreach ( DataColumn dc in dataTable.Columns )
                {
                    // These four columns become numeric fields, so they can be used in numeric
                    // range queries and sorting instead of being tokenized as text.
                    if (dc.ColumnName == "followupticks" || dc.ColumnName == "dateticks" || dc.ColumnName == "slaticks" || dc.ColumnName == "updatedticks")
                    {
                        NumericField nf = new NumericField(dc.ColumnName, Field.Store.YES, true);
                        nf.Boost = 1;
                        nf.SetLongValue((long)dataTable.Rows[i][dc.ColumnName]);
                        document.Add(nf);
                    }
                    else
                    {
                        // Note columns have their tags removed before indexing. Subject, name and
                        // email columns are HTML-encoded, so the stored values that searches
                        // return come back already encoded, for example "a<b" is stored as
                        // "a&lt;b".
                        Field f = new Field(dc.ColumnName, (dc.ColumnName == "note1" || dc.ColumnName == "note2" || dc.ColumnName == "note3" ? StripHtml(dataTable.Rows[i][dc.ColumnName].ToString()) 
                                : (dc.ColumnName == "subject" || dc.ColumnName == "agentemail" || dc.ColumnName == "agentname" || dc.ColumnName == "clientemail" || dc.ColumnName == "clientname" ? HttpUtility.HtmlEncode(dataTable.Rows[i][dc.ColumnName].ToString()) 
                                    : dataTable.Rows[i][dc.ColumnName].ToString())), 
                                Field.Store.YES, Field.Index.ANALYZED, Field.TermVector.WITH_POSITIONS_OFFSETS);
                        // Matches in subject or ticketid weigh three times a normal field, and
                        // matches in note3 twice.
                        switch ( dc.ColumnName )
                        {
                            case "subject":
                            case "ticketid":
                                f.Boost = 3;
                                break;
                            case "note3":
                                f.Boost = 2;
                                break;
                            default:
                                f.Boost = 1;
                                break;
                        }
                        document.Add(f);
                    }
                }

                indexWriter.AddDocument(document);
            }
        }
        catch
        {
            analyzer.Close();
            indexWriter.Dispose();
            throw;
        }

        analyzer.Close();
        indexWriter.Dispose();
	}

    /// <summary>
    /// Removes every document whose untokenized ticketid equals the given id. An id with no
    /// matching document is not an error. Failures while deleting are swallowed, but a failure in
    /// opening the writer still propagates.
    /// </summary>
    internal static void DeleteTicket(String ticketid)
    {
        Analyzer analyzer = new StandardAnalyzer(Lucene.Net.Util.Version.LUCENE_29);
        IndexWriter indexWriter = new IndexWriter(GetDirectory(), analyzer, false, IndexWriter.MaxFieldLength.UNLIMITED);

        try
        {
            TermQuery q = new TermQuery(new Term("ticketid", ticketid));
            indexWriter.DeleteDocuments(q);
        }
        catch (Exception)
        {
            //Ignore, nothing found.
        }

        analyzer.Close();
        indexWriter.Dispose();
    }

    /// <summary>
    /// Opens the writer in create mode and deletes everything, which leaves an empty index. Returns
    /// false only when DeleteAll throws; a failure in opening the writer is thrown to the caller.
    /// </summary>
    internal static Boolean ClearIndex()
    {
        StandardAnalyzer analyzer = new StandardAnalyzer(Lucene.Net.Util.Version.LUCENE_29);
        IndexWriter indexWriter = new IndexWriter(GetDirectory(), analyzer, true, IndexWriter.MaxFieldLength.UNLIMITED);

        try
        {
            indexWriter.DeleteAll();
        }
        catch
        {
            analyzer.Close();
            indexWriter.Dispose();
            return false;
        }

        analyzer.Close();
        indexWriter.Dispose();
        return true;
    }

    /// <summary>
    /// Merges the index segments. Errors during the merge are logged and not rethrown, so callers
    /// get no failure signal.
    /// </summary>
    internal static void OptimizeIndex()
    {
        StandardAnalyzer analyzer = new StandardAnalyzer(Lucene.Net.Util.Version.LUCENE_29);
        IndexWriter indexWriter = new IndexWriter(GetDirectory(), analyzer, IndexWriter.MaxFieldLength.UNLIMITED);

        try
        {
            indexWriter.Optimize();
        }
        catch (Exception e)
        {
            ErrorLogging.LogToFile(e, "");
        }

        analyzer.Close();
        indexWriter.Dispose();
    }

    /// <summary>
    /// Leading wildcards are enabled because the visibility clauses search for patterns such as
    /// "*x42x*". If the text fails to parse, it is parsed again with every query-syntax character
    /// escaped, so it is matched literally. The escaped parse can still throw.
    /// </summary>
    private static Lucene.Net.Search.Query ParseQuery(String querytext, QueryParser p)
    {
        p.AllowLeadingWildcard = true;
        try
        {
            return p.Parse(querytext.Trim());
        }
        catch (ParseException)
        {
            return p.Parse(QueryParser.Escape(querytext.Trim()));
        }
    }

    /// <summary>
    /// Returns a two-element array: [0] is a Highlighter built from the search terms alone, and [1]
    /// is a Dictionary of ticketid to DataRow. When no index exists, [0] stays null and [1] is
    /// empty.
    /// </summary>
    private static object[] Search(String[] queryStrings, Boolean searchNotes, Boolean myTicketsOnly, int[] teamsFilter, String[] ticketTypesFilter, WebUser wU, String otherQuery, Boolean moreResults)
    {
        object[] returnColl;

        Boolean IndexExists = IndexReader.IndexExists(GetDirectory());
        if (IndexExists)
        {
            List<Document> docsTop = new List<Document>();

            // Wildcard terms are rewritten into one clause per matching index term. Raising this
            // process-wide limit stops broad patterns from throwing TooManyClauses.
            BooleanQuery.MaxClauseCount = 2147483646;

            StandardAnalyzer analyzer = new StandardAnalyzer(Lucene.Net.Util.Version.LUCENE_29);
            List<String> fieldsInIndex = new List<String> { "agentemail", "agentname", "clientemail", "clientname", "note1", "note2", "note3", "subject", "subscribersdata", "ccusers" };
            // Without searchNotes, note2 and subscribersdata are not searched. note1, note3 and
            // the other fields still are.
            if (searchNotes == false) { fieldsInIndex.Remove("note2"); fieldsInIndex.Remove("subscribersdata"); }
            Highlighter highlighter = null;

            IndexReader indexReader = IndexReader.Open(GetDirectory(), true);
            IndexSearcher indexSearcher = new IndexSearcher(indexReader);

            try
            {
                BooleanQuery searchTerms = new BooleanQuery();
                // Each query string must match (MUST), and it may do so in any of the listed
                // fields (SHOULD per field). A search for two words therefore needs both words
                // somewhere in the ticket, but not in the same field.
                foreach (String queryString in queryStrings)
                {
                    BooleanQuery searchTerm = new BooleanQuery();
                    foreach (String field in fieldsInIndex)
                    {
                        QueryParser parser = new QueryParser(Lucene.Net.Util.Version.LUCENE_29, field, analyzer);
                        parser.MultiTermRewriteMethod = MultiTermQuery.SCORING_BOOLEAN_QUERY_REWRITE;
                        parser.DefaultOperator = QueryParser.Operator.OR;

                        Lucene.Net.Search.Query query = ParseQuery(queryString, parser);
                        searchTerm.Add(query, Occur.SHOULD);
                        // A term with a wildcard also gets a quoted variant with its first '*'
                        // replaced by '?'. For example, inv*ce adds the phrase "inv?ce" as an
                        // extra optional clause.
                        if (queryString.Contains("*"))
                        {
                            query = ParseQuery("\"" + new Regex(Regex.Escape("*")).Replace(queryString, "?", 1) + "\"", parser);
                            searchTerm.Add(query, Occur.SHOULD);
                        }
                    }
                    searchTerms.Add(searchTerm, Occur.MUST);
                }

                BooleanQuery searchQuery = new BooleanQuery();
                searchQuery.Add(searchTerms, Occur.MUST);

                #region Restricty visibility

                WebUser webUser;
                if (wU != null)
                {
                    webUser = wU;
                }
                else {
                    ((Dictionary<String, WebUser>)GARTATRO.Controllers.CacheController.GetFromCache(CacheItem.WebUsers)).TryGetValue(System.Web.HttpContext.Current.Session.SessionID, out webUser);
                }

                // A non-agent with a non-zero UserID only sees tickets they sent or where
                // userrelations contains x<id>x. For user 42, the pattern is *x42x*.
                if (!webUser.IsAgent() && webUser.UserID != 0)
                {
                    BooleanQuery publicTicketQuery = new BooleanQuery();

                    QueryParser queryParser1 = new QueryParser(Lucene.Net.Util.Version.LUCENE_29, "fromuserid", analyzer);
                    Lucene.Net.Search.Query query1 = ParseQuery(webUser.UserID.ToString(), queryParser1);
                    publicTicketQuery.Add(query1, Occur.SHOULD);

                    queryParser1 = new QueryParser(Lucene.Net.Util.Version.LUCENE_29, "userrelations", analyzer);
                    query1 = ParseQuery("*x" + webUser.UserID + "x*", queryParser1);
                    publicTicketQuery.Add(query1, Occur.SHOULD);

                    searchQuery.Add(publicTicketQuery, Occur.MUST);
                }

                // With myTicketsOnly, a ticket must match at least one of these clauses: a chosen
                // team, a chosen ticket type, sent by the user, related to the user, or, for
                // agents, assigned to them or subscribed by AgentID.
                if (myTicketsOnly)
                {
                    BooleanQuery layoutBasedQuery = new BooleanQuery();

                    if (teamsFilter.Length > 0)
                    {
                        QueryParser p = new QueryParser(Lucene.Net.Util.Version.LUCENE_29, "teamid", analyzer);
                        p.MultiTermRewriteMethod = MultiTermQuery.SCORING_BOOLEAN_QUERY_REWRITE;
                        p.DefaultOperator = QueryParser.Operator.OR;
                        String qt = "";
                        // The ids are joined with spaces and parsed with OR as the default
                        // operator. Teams {3, 7} give "3 7", which becomes teamid:3 OR teamid:7.
                        foreach (int i in teamsFilter)
                        {
                            if (qt != "") { qt += " "; }
                            qt += i;
                        }
                        if (qt.Trim() != "")
                        {
                            Lucene.Net.Search.Query q = ParseQuery(qt, p);
                            layoutBasedQuery.Add(q, Occur.SHOULD);
                        }
                    }
                    if (ticketTypesFilter.Length > 0)
                    {
                        QueryParser p = new QueryParser(Lucene.Net.Util.Version.LUCENE_29, "tickettypeid", analyzer);
                        p.MultiTermRewriteMethod = MultiTermQuery.SCORING_BOOLEAN_QUERY_REWRITE;
                        p.DefaultOperator = QueryParser.Operator.OR;
                        String qt = "";
                        foreach (String s in ticketTypesFilter)
                        {
                            if (qt != "") { qt += " "; }
                            qt += s;
                        }
                        if (qt.Trim() != "")
                        {
                            Lucene.Net.Search.Query q = ParseQuery(qt, p);
                            layoutBasedQuery.Add(q, Occur.SHOULD);
                        }
                    }

                    QueryParser p1 = new QueryParser(Lucene.Net.Util.Version.LUCENE_29, "fromuserid", analyzer);
                    Lucene.Net.Search.Query q1 = ParseQuery(webUser.UserID.ToString(), p1);
                    layoutBasedQuery.Add(q1, Occur.SHOULD);

                    p1 = new QueryParser(Lucene.Net.Util.Version.LUCENE_29, "userrelations", analyzer);
                    q1 = ParseQuery("*x" + webUser.UserID + "x*", p1);
                    layoutBasedQuery.Add(q1, Occur.SHOULD);

                    if (webUser.IsAgent())
                    {
                        p1 = new QueryParser(Lucene.Net.Util.Version.LUCENE_29, "agentid", analyzer);
                        q1 = ParseQuery(webUser.AgentID.ToString(), p1);
                        layoutBasedQuery.Add(q1, Occur.SHOULD);

                        p1 = new QueryParser(Lucene.Net.Util.Version.LUCENE_29, "subscribers", analyzer);
                        q1 = ParseQuery("*x" + webUser.AgentID + "x*", p1);
                        layoutBasedQuery.Add(q1, Occur.SHOULD);
                    }

                    searchQuery.Add(layoutBasedQuery, Occur.MUST);
                }

                #endregion Restricty visibility

                // The combined query is rewritten against the open reader before searching, which
                // expands wildcard and multi-term parts into concrete terms.
                Lucene.Net.Search.Query rewrittenQuery = searchQuery.Rewrite(indexReader);
                TopFieldDocs topDocCollector = indexSearcher.Search(rewrittenQuery, null, maxResults, Sort.RELEVANCE);

                SimpleHTMLFormatter simpleHTMLFormatter = new SimpleHTMLFormatter("<span style=\"background:#E1DFE0;\">", "</span>");
                SimpleFragmenter fragmenter = new SimpleFragmenter(100);
                // The highlighter scores against the rewritten search terms only, so it marks the
                // user's words and not the user-id or team clauses. Rewriting turns wildcards into
                // concrete terms that the scorer can find in text.
                Lucene.Net.Search.Query rewrittenQuery1 = searchTerms.Rewrite(indexReader);
                QueryScorer scorer = new QueryScorer(rewrittenQuery1);

                highlighter = new Highlighter(simpleHTMLFormatter, scorer);
                highlighter.TextFragmenter = fragmenter;

                foreach (ScoreDoc doc in topDocCollector.ScoreDocs)
                {
                    Document document = indexSearcher.Doc(doc.Doc);

                    docsTop.Add(document);
                }
            }
            catch
            {
                indexReader.Dispose();
                analyzer.Close();
                indexSearcher.Dispose();
                throw;
            }

            indexReader.Dispose();
            analyzer.Close();
            indexSearcher.Dispose();

            returnColl = new object[2];
            returnColl[0] = highlighter;
            returnColl[1] = ToDataRows(docsTop);
        }
        else
        {
            returnColl = new object[2];
            returnColl[1] = new Dictionary<String, DataRow>();
        }

        return returnColl;
    }

    /// <summary>
    /// Turns free text into quoted phrases and wildcard terms for Search. An empty or null query
    /// returns an empty array of length 0, not the two-element array Search returns, so callers
    /// must check the length.
    /// </summary>
    internal static object[] Search2(String query, Boolean searchNotes, Boolean myTicketsOnly, int[] teamsFilter, String[] ticketTypesFilter, WebUser wU, String otherQuery)
    {
        if (String.IsNullOrEmpty(query)) { return new object[0]; }
        // Each Lucene operator character becomes the single-character wildcard '?'. For example,
        // foo:bar becomes foo?bar, so these characters never reach the parser as syntax.
        foreach (string s in new string[] { @"\", @"+", @"-", @"&", @"|", @"!", @"(", @")", @"{", @"}", @"[", @"]", @"^", @"~", "?", ":", @"/" })
        {
            query = query.Replace(s, "?");
        }
        // SQL-style '%' is accepted as a multi-character wildcard.
        query = query.Replace('%', '*');
        List<String> words = new List<string>();
        if (query.Contains('"'))
        {
            // With quotes present, quoted spans are kept whole and other tokens are split on
            // spaces. For example, "late fee" urgent* gives ["\"late fee\"", "urgent*"].
            words = Regex.Matches(query, @"[\""].+?[\""]|[^ ]+").Cast<Match>().Select(m => m.Value).ToList();
        }
        else if (query.IndexOf("*") == -1)
        {
            // Without any '*', the whole input is searched as one phrase.
            words.Add("\"" + query + "\"");
        }
        else
        {
            foreach (String s in query.Split(' '))
            {
                int dummy;
                // This branch only runs when the query has no quote, so the inner test reduces to
                // keeping tokens longer than two characters. For "ab* invoice 7", "ab*" is kept as
                // a wildcard, "invoice" is wrapped as a phrase, and "7" is dropped.
                if (s.Length > 1 || int.TryParse(s, out dummy))
                {
                    if (query.IndexOf("\"") > -1 || s.Length > 2)
                    {
                        words.Add(s.IndexOf("*") == -1 ? "\"" + s + "\"" : s);
                    }
                }
            }
        }

        List<String> cleanedwords = new List<string>();
        for (int i = 0; i < words.Count; i++)
        {
            // A single replace pass shortens "**" to "*" but leaves "***" as "**". Tokens that are
            // only "*" or a lone quote are discarded.
            words[i] = words[i].Replace("**", "*");
            if (words[i] != "*" && words[i] != "\"") { cleanedwords.Add(words[i]); }
        }

        return Search(cleanedwords.ToArray(), searchNotes, myTicketsOnly, teamsFilter, ticketTypesFilter, wU, otherQuery, false);
    }

    /// <summary>
    /// Writes the best highlighted note fragment into noteHighlight, and replaces subject,
    /// clientname and agentname with their highlighted fragments. The row must have a noteHighlight
    /// column, as rows from ToDataRows do. Errors are logged and the row is returned as far as it
    /// was updated.
    /// </summary>
    internal static DataRow HighlightRow(Highlighter highlighter, DataRow dr, Boolean searchNotes)
    {
        Analyzer analyzer = new StandardAnalyzer(Lucene.Net.Util.Version.LUCENE_29);

        try
        {
            // note1, note3 and, with searchNotes, note2 are joined without a separator and
            // highlighted as one text. The same string is used for the token stream and for the
            // text, so offsets line up.
            using (StringReader textReader = new StringReader(dr["note1"].ToString() + dr["note3"].ToString() + (searchNotes ? dr["note2"].ToString() : "")))
            {
                TokenStream tokenStream = analyzer.TokenStream("", textReader);

                dr["noteHighlight"] = highlighter.GetBestFragments(tokenStream, dr["note1"].ToString() + dr["note3"].ToString() + (searchNotes ? dr["note2"].ToString() : ""), 1, "...");

                tokenStream.Dispose();
            }

            using (StringReader textReader = new StringReader(dr["subject"].ToString()))
            {
                TokenStream tokenStream = analyzer.TokenStream("", textReader);

                dr["subject"] = highlighter.GetBestFragments(tokenStream, dr["subject"].ToString(), 1, "...");

                tokenStream.Dispose();
            }

            using (StringReader textReader = new StringReader(dr["clientname"].ToString()))
            {
                TokenStream tokenStream = analyzer.TokenStream("", textReader);

                dr["clientname"] = highlighter.GetBestFragments(tokenStream, dr["clientname"].ToString(), 1, "...");

                tokenStream.Dispose();
            }

            using (StringReader textReader = new StringReader(dr["agentname"].ToString()))
            {
                TokenStream tokenStream = analyzer.TokenStream("", textReader);

                dr["agentname"] = highlighter.GetBestFragments(tokenStream, dr["agentname"].ToString(), 1, "...");

                tokenStream.Dispose();
            }
        }
        catch (Exception e)
        {
            ErrorLogging.LogToFile(e, "");
        }

        analyzer.Close();

        return dr;
    }

    /// <summary>
    /// True when the list holds anything, such as the files of an index folder.
    /// </summary>
    internal static bool ok(this string[] items)
    {
        return items != null && items.Length > 0;
    }

    /// <summary>
    /// Returns every live document in the index, keyed by ticketid. An empty index folder gives an
    /// empty dictionary without opening the index.
    /// </summary>
    internal static Dictionary<String, DataRow> LoadAllTickets()
    {
        if ( System.IO.Directory.GetFiles(indexPath).ok() == false ) { return new Dictionary<string, DataRow>(); }
        IndexSearcher indexSearcher = new IndexSearcher(GetDirectory(), false);
        IndexReader indexReader = IndexReader.Open(GetDirectory(), false);

        List<Document> docs = new List<Document>();
        // TermDocs(null) enumerates all documents that are not deleted, not only those containing
        // a particular term.
        TermDocs termDocs = indexReader.TermDocs(null);
        while (termDocs.Next()) { docs.Add(indexSearcher.Doc(termDocs.Doc)); }
        termDocs.Dispose();
        indexReader.Dispose();
        indexSearcher.Dispose();
        return ToDataRows(docs);
    }

    /// <summary>
    /// The 23 stored fields copied into result rows. The numeric ticks fields are not in this list,
    /// so they are not returned.
    /// </summary>
    private static List<string> GetFieldNames()
    {
        List<string> fields = new string[] { "agentemail", "agentid", "agentname", "agentuserdomain", "agentuserid", "agentusername", "ccusers",
                    "clientemail", "clientname", "clientuserdomain", "clientusername", "fromuserid", "note1", "note2", "note3", "notemakers",
                    "subject", "subscribers", "subscribersdata", "teamid", "ticketid", "tickettypeid", "userrelations" }.ToList();

        return fields;
    }

    /// <summary>
    /// Builds one string row per document, with columns in GetFieldNames order plus noteHighlight
    /// at index fieldCount. The rows are created from the table but not added to it. Dictionary.Add
    /// throws if two documents share a ticketid.
    /// </summary>
    private static Dictionary<String, DataRow> ToDataRows(List<Document> docsTop)
    {
        List<string> fields = GetFieldNames();
        int fieldCount = fields.Count;

        DataTable dataTable = new DataTable();
        Dictionary<String, DataRow> resultsDictionary = new Dictionary<string, DataRow>();
        foreach (String colName in fields) { dataTable.Columns.Add(colName, typeof(string)); }
        dataTable.Columns.Add("noteHighlight", typeof(string));

        foreach (Document doc in docsTop)
        {
            DataRow newRow = dataTable.NewRow();
            for (int i = 0; i < dataTable.Columns.Count; i++)
            {
                newRow[i] = doc.Get(dataTable.Columns[i].ColumnName);
            }

            // noteHighlight is the column right after the 23 field columns, so index fieldCount
            // addresses it.
            newRow[fieldCount] = doc.Get("noteHighlight");

            resultsDictionary.Add(newRow["ticketid"].ToString(), newRow);
        }
        return resultsDictionary;
    }


    /// <summary>
    /// Null becomes an empty string. Everything from '&lt;' to the next '&gt;' is removed,
    /// including tags that span lines, so "&lt;p&gt;Hi&lt;br/&gt;there&lt;/p&gt;" becomes
    /// "Hithere".
    /// </summary>
    private static String StripHtml(String inputString)
    {
        if (inputString == null) { return ""; }
        return Regex.Replace(inputString, "<.*?>", String.Empty, RegexOptions.Singleline);
    }
}
