using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.Standard;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.QueryParsers;
using Lucene.Net.Search;
using Lucene.Net.Search.Highlight;
using Lucene.Net.Store;
using GARTATRO.Controllers;
using GARTATRO.Models;

namespace GARTATRO
{
    /// <summary>
    /// The search index of the knowledgebase articles (App_Data/kbs_index), kept like the ticket
    /// index: one document per article, keyed by kbid.
    /// </summary>
    public static class ArticleIndexer
    {
        private static FSDirectory dir;
        private static readonly String indexPath = AppDomain.CurrentDomain.BaseDirectory + "App_Data/kbs_index";
        private static readonly int maxResults = 1000;

        private static FSDirectory GetDirectory()
        {
            if ((object)dir == null) { dir = FSDirectory.Open(new DirectoryInfo(indexPath)); }
            // A lock left behind by a crash is removed, as for the ticket index.
            if (IndexWriter.IsLocked(dir)) { IndexWriter.Unlock(dir); }
            return dir;
        }

        /// <summary>
        /// Writes the articles, replacing their earlier documents; overwrite starts the index anew.
        /// When there is no index yet it is built from all articles in the database first.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)] // one writer at a time (the daily merge runs beside the pages' writes)
        public static void arx(Dictionary<int, KBArticle> articles, bool overwrite)
        {
            if (!overwrite && !IndexReader.IndexExists(GetDirectory()))
            {
                articles = KBArticleController.Load();
                overwrite = true;
            }
            Analyzer analyzer = new StandardAnalyzer(Lucene.Net.Util.Version.LUCENE_29);
            IndexWriter indexWriter = new IndexWriter(GetDirectory(), analyzer, overwrite, IndexWriter.MaxFieldLength.UNLIMITED);

            try
            {
                foreach (KBArticle article in articles.Values)
                {
                    indexWriter.DeleteDocuments(new TermQuery(new Term("kbid", article.KBArticleID.ToString())));

                    Document document = new Document();
                    document.Add(new Field("kbid", article.KBArticleID.ToString(), Field.Store.YES, Field.Index.NOT_ANALYZED));
                    document.Add(new Field("categoryid", (article.Category == null ? 0 : article.Category.KBCatergoryID).ToString(), Field.Store.YES, Field.Index.NOT_ANALYZED));
                    document.Add(new Field("createdby", article.CreatedBy.ToString(), Field.Store.YES, Field.Index.NOT_ANALYZED));
                    document.Add(new Field("alteredby", article.AlteredBy.ToString(), Field.Store.YES, Field.Index.NOT_ANALYZED));
                    document.Add(new Field("added", article.Added.Ticks.ToString(), Field.Store.YES, Field.Index.NOT_ANALYZED));
                    document.Add(new Field("altered", article.Altered.Ticks.ToString(), Field.Store.YES, Field.Index.NOT_ANALYZED));
                    // A match in the title counts three times as much as one in the text.
                    Field name = new Field("name", article.Name, Field.Store.YES, Field.Index.ANALYZED, Field.TermVector.WITH_POSITIONS_OFFSETS);
                    name.Boost = 3;
                    document.Add(name);
                    document.Add(new Field("message", StripHtml(article.Message), Field.Store.YES, Field.Index.ANALYZED));
                    document.Add(new Field("translations", article.NameTranslations == null ? "" : String.Join(" ", article.NameTranslations.Values), Field.Store.YES, Field.Index.ANALYZED));
                    indexWriter.AddDocument(document);
                }
            }
            finally
            {
                analyzer.Close();
                indexWriter.Dispose();
            }
        }

        /// <summary>
        /// Merges the index into one segment (done once a day).
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)] // one writer at a time (the daily merge runs beside the pages' writes)
        public static void czt()
        {
            if (!IndexReader.IndexExists(GetDirectory())) { return; }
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
        /// Removes the article's document; an id that is not indexed changes nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)] // one writer at a time (the daily merge runs beside the pages' writes)
        public static void RemoveArticle(string kbid)
        {
            if (!IndexReader.IndexExists(GetDirectory())) { return; }
            Analyzer analyzer = new StandardAnalyzer(Lucene.Net.Util.Version.LUCENE_29);
            IndexWriter indexWriter = new IndexWriter(GetDirectory(), analyzer, IndexWriter.MaxFieldLength.UNLIMITED);

            try
            {
                indexWriter.DeleteDocuments(new TermQuery(new Term("kbid", kbid)));
            }
            finally
            {
                analyzer.Close();
                indexWriter.Dispose();
            }
        }

        /// <summary>
        /// The articles whose title, text or translated titles hold every word of the text (as the
        /// start of a word), best first: the htblknowledgebase columns, the text without markup,
        /// and highlightname, the HTML-encoded title with the words marked ("" when the title
        /// holds none of them).
        /// </summary>
        public static DataTable Search(string text)
        {
            DataTable dataTable = new DataTable();
            dataTable.Columns.Add("kbid", typeof(int));
            dataTable.Columns.Add("categoryid", typeof(int));
            dataTable.Columns.Add("createdby", typeof(int));
            dataTable.Columns.Add("alteredby", typeof(int));
            dataTable.Columns.Add("added", typeof(DateTime));
            dataTable.Columns.Add("altered", typeof(DateTime));
            dataTable.Columns.Add("name", typeof(string));
            dataTable.Columns.Add("message", typeof(string));
            dataTable.Columns.Add("highlightname", typeof(string));

            // Only letters and digits are searched, so the user's text cannot form query syntax.
            List<String> words = Regex.Matches(text ?? "", @"\w+").Cast<Match>().Select(m => m.Value).ToList();
            if (words.Count == 0 || !IndexReader.IndexExists(GetDirectory())) { return dataTable; }

            StandardAnalyzer analyzer = new StandardAnalyzer(Lucene.Net.Util.Version.LUCENE_29);
            IndexReader indexReader = IndexReader.Open(GetDirectory(), true);
            IndexSearcher indexSearcher = new IndexSearcher(indexReader);

            try
            {
                BooleanQuery searchQuery = new BooleanQuery();
                foreach (String word in words)
                {
                    // Every word must match, in any of the fields.
                    BooleanQuery searchTerm = new BooleanQuery();
                    foreach (String field in new String[] { "name", "message", "translations" })
                    {
                        QueryParser parser = new QueryParser(Lucene.Net.Util.Version.LUCENE_29, field, analyzer);
                        parser.MultiTermRewriteMethod = MultiTermQuery.SCORING_BOOLEAN_QUERY_REWRITE;
                        searchTerm.Add(parser.Parse(word + "*"), Occur.SHOULD);
                    }
                    searchQuery.Add(searchTerm, Occur.MUST);
                }

                Lucene.Net.Search.Query rewrittenQuery = searchQuery.Rewrite(indexReader);
                Highlighter highlighter = new Highlighter(new SimpleHTMLFormatter("<span style=\"background:#E1DFE0;\">", "</span>"), new QueryScorer(rewrittenQuery));

                foreach (ScoreDoc doc in indexSearcher.Search(rewrittenQuery, null, maxResults, Sort.RELEVANCE).ScoreDocs)
                {
                    Document document = indexSearcher.Doc(doc.Doc);
                    String name = HttpUtility.HtmlEncode(document.Get("name"));
                    String highlightName;
                    using (TokenStream tokenStream = analyzer.TokenStream("name", new StringReader(name)))
                    {
                        highlightName = highlighter.GetBestFragments(tokenStream, name, 1, "...");
                    }
                    dataTable.Rows.Add(int.Parse(document.Get("kbid")), int.Parse(document.Get("categoryid")), int.Parse(document.Get("createdby")), int.Parse(document.Get("alteredby")),
                        new DateTime(long.Parse(document.Get("added"))), new DateTime(long.Parse(document.Get("altered"))), document.Get("name"), document.Get("message"), highlightName);
                }
            }
            finally
            {
                indexReader.Dispose();
                analyzer.Close();
                indexSearcher.Dispose();
            }
            return dataTable;
        }

        private static String StripHtml(String inputString)
        {
            if (inputString == null) { return ""; }
            return HttpUtility.HtmlDecode(Regex.Replace(inputString, "<.*?>", " "));
        }
    }
}
