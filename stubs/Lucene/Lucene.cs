// Stand-in for the Lucene.Net 3.x API, which NuGet no longer serves: only the types and members
// this code calls (TicketSearchIndex, WS/HelpdeskActions), as thin adapters that hand on to
// Lucene.Net 4.8 (packages Lucene.Net, Lucene.Net.Analysis.Common, Lucene.Net.QueryParser and
// Lucene.Net.Highlighter 4.8.0-beta00017, referenced with Aliases="Lucene48" so that their names
// do not clash with the 3.x names below).
extern alias Lucene48;

using System;
using System.IO;
using System.Linq;
using Lucene.Net.Analysis;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.Search;
using Lucene.Net.Store;
using L = Lucene48::Lucene.Net;

namespace Lucene.Net.Util
{
    /// <summary>
    /// Compatibility level. 4.8 knows no 2.9, so LUCENE_29 maps to the oldest it has, 3.0.
    /// </summary>
    public enum Version
    {
        LUCENE_29 = (int)L.Util.LuceneVersion.LUCENE_30
    }
}

namespace Lucene.Net.Store
{
    /// <summary>
    /// An index folder on disk.
    /// </summary>
    public class FSDirectory
    {
        internal readonly L.Store.FSDirectory inner;

        internal FSDirectory(L.Store.FSDirectory directory)
        {
            inner = directory;
        }

        public static FSDirectory Open(DirectoryInfo path)
        {
            return new FSDirectory(L.Store.FSDirectory.Open(path));
        }
    }

    public class SimpleFSDirectory : FSDirectory
    {
        public SimpleFSDirectory(DirectoryInfo path) : base(new L.Store.SimpleFSDirectory(path))
        {
        }
    }
}

namespace Lucene.Net.Documents
{
    public sealed class Document
    {
        internal readonly L.Documents.Document inner;

        public Document() : this(new L.Documents.Document())
        {
        }

        internal Document(L.Documents.Document document)
        {
            inner = document;
        }

        public void Add(Field field)
        {
            inner.Add(field.inner);
        }

        public void Add(NumericField field)
        {
            inner.Add(field.inner);
        }

        /// <summary>
        /// The stored value of the named field, or null when the document has none.
        /// </summary>
        public string Get(string name)
        {
            return inner.Get(name);
        }
    }

    /// <summary>
    /// A text field, indexed; ANALYZED splits it into words, NOT_ANALYZED keeps it as one term.
    /// </summary>
    public sealed class Field
    {
        public enum Store { YES }

        public enum Index { ANALYZED, NOT_ANALYZED }

        public enum TermVector { NO, WITH_POSITIONS_OFFSETS }

        internal readonly L.Documents.Field inner;

        public Field(string name, string value, Store store, Index index) : this(name, value, store, index, TermVector.NO)
        {
        }

        public Field(string name, string value, Store store, Index index, TermVector termVector)
        {
            bool vectors = termVector == TermVector.WITH_POSITIONS_OFFSETS;
            inner = new L.Documents.Field(name, value, new L.Documents.FieldType
            {
                IsIndexed = true,
                IsStored = store == Store.YES,
                IsTokenized = index == Index.ANALYZED,
                StoreTermVectors = vectors,
                StoreTermVectorPositions = vectors,
                StoreTermVectorOffsets = vectors
            });
        }

        public float Boost
        {
            set { inner.Boost = value; }
        }
    }

    /// <summary>
    /// A long field (4.8's Int64Field), stored; its value is set after construction.
    /// </summary>
    public sealed class NumericField
    {
        internal readonly L.Documents.Int64Field inner;

        public NumericField(string name, Field.Store store, bool index)
        {
            inner = new L.Documents.Int64Field(name, 0L, new L.Documents.FieldType(L.Documents.Int64Field.TYPE_STORED) { IsIndexed = index });
        }

        public float Boost
        {
            set { inner.Boost = value; }
        }

        public NumericField SetLongValue(long value)
        {
            inner.SetInt64Value(value);
            return this;
        }
    }
}

namespace Lucene.Net.Analysis
{
    public abstract class Analyzer
    {
        internal readonly L.Analysis.Analyzer inner;

        internal Analyzer(L.Analysis.Analyzer analyzer)
        {
            inner = analyzer;
        }

        /// <summary>
        /// The words of the text read from reader; the caller disposes the stream.
        /// </summary>
        public TokenStream TokenStream(string fieldName, TextReader reader)
        {
            return new TokenStream(inner.GetTokenStream(fieldName, reader));
        }

        public void Close()
        {
            inner.Dispose();
        }
    }

    public sealed class TokenStream : IDisposable
    {
        internal readonly L.Analysis.TokenStream inner;

        internal TokenStream(L.Analysis.TokenStream stream)
        {
            inner = stream;
        }

        public void Dispose()
        {
            inner.Dispose();
        }
    }
}

namespace Lucene.Net.Analysis.Standard
{
    /// <summary>
    /// Splits text into words, lower-cases them and drops English stop words.
    /// </summary>
    public sealed class StandardAnalyzer : Analyzer
    {
        public StandardAnalyzer(Lucene.Net.Util.Version matchVersion)
            : base(new L.Analysis.Standard.StandardAnalyzer((L.Util.LuceneVersion)matchVersion))
        {
        }
    }
}

namespace Lucene.Net.Index
{
    public sealed class Term
    {
        internal readonly L.Index.Term inner;

        public Term(string field, string text)
        {
            inner = new L.Index.Term(field, text);
        }
    }

    public sealed class IndexWriter : IDisposable
    {
        /// <summary>
        /// 3.x's cap on the words indexed per field. 4.8 has no cap, which is UNLIMITED.
        /// </summary>
        public sealed class MaxFieldLength
        {
            public static readonly MaxFieldLength UNLIMITED = new MaxFieldLength();

            private MaxFieldLength()
            {
            }
        }

        private readonly L.Index.IndexWriter inner;

        /// <summary>
        /// create starts the index anew; otherwise it must already exist.
        /// </summary>
        public IndexWriter(FSDirectory directory, Analyzer analyzer, bool create, MaxFieldLength maxFieldLength)
            : this(directory, analyzer, create ? L.Index.OpenMode.CREATE : L.Index.OpenMode.APPEND)
        {
        }

        /// <summary>
        /// Opens the index, creating it when there is none yet.
        /// </summary>
        public IndexWriter(FSDirectory directory, Analyzer analyzer, MaxFieldLength maxFieldLength)
            : this(directory, analyzer, L.Index.OpenMode.CREATE_OR_APPEND)
        {
        }

        private IndexWriter(FSDirectory directory, Analyzer analyzer, L.Index.OpenMode mode)
        {
            inner = new L.Index.IndexWriter(directory.inner, new L.Index.IndexWriterConfig(L.Util.LuceneVersion.LUCENE_48, analyzer.inner) { OpenMode = mode });
        }

        public static bool IsLocked(FSDirectory directory)
        {
            return L.Index.IndexWriter.IsLocked(directory.inner);
        }

        public static void Unlock(FSDirectory directory)
        {
            L.Index.IndexWriter.Unlock(directory.inner);
        }

        public void AddDocument(Document document)
        {
            inner.AddDocument(document.inner);
        }

        public void DeleteDocuments(Query query)
        {
            inner.DeleteDocuments(query.inner);
        }

        public void DeleteAll()
        {
            inner.DeleteAll();
        }

        /// <summary>
        /// Merges the index into one segment.
        /// </summary>
        public void Optimize()
        {
            inner.ForceMerge(1);
        }

        /// <summary>
        /// Commits the changes and releases the write lock.
        /// </summary>
        public void Dispose()
        {
            inner.Dispose();
        }
    }

    /// <summary>
    /// A reader on the index as last committed. 4.8's readers are all read-only, so readOnly changes
    /// nothing.
    /// </summary>
    public sealed class IndexReader : IDisposable
    {
        internal readonly L.Index.DirectoryReader inner;

        private IndexReader(L.Index.DirectoryReader reader)
        {
            inner = reader;
        }

        public static bool IndexExists(FSDirectory directory)
        {
            return L.Index.DirectoryReader.IndexExists(directory.inner);
        }

        public static IndexReader Open(FSDirectory directory, bool readOnly)
        {
            return new IndexReader(L.Index.DirectoryReader.Open(directory.inner));
        }

        /// <summary>
        /// With a null term, steps through every document that is not deleted; the code passes no
        /// other term.
        /// </summary>
        public TermDocs TermDocs(Term term)
        {
            return new TermDocs(inner);
        }

        public void Dispose()
        {
            inner.Dispose();
        }
    }

    public sealed class TermDocs : IDisposable
    {
        private readonly L.Index.IndexReader reader;
        private readonly L.Util.IBits liveDocs;

        internal TermDocs(L.Index.IndexReader reader)
        {
            this.reader = reader;
            liveDocs = L.Index.MultiFields.GetLiveDocs(reader);
            Doc = -1;
        }

        public int Doc { get; private set; }

        public bool Next()
        {
            while (++Doc < reader.MaxDoc)
            {
                if (liveDocs == null || liveDocs.Get(Doc))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Holds nothing of its own: the reader is disposed by its owner.
        /// </summary>
        public void Dispose()
        {
        }
    }
}

namespace Lucene.Net.Search
{
    public enum Occur { MUST, SHOULD }

    public class Query
    {
        internal readonly L.Search.Query inner;

        internal Query(L.Search.Query query)
        {
            inner = query;
        }

        /// <summary>
        /// The query with wildcards and the like expanded into the terms the reader holds.
        /// </summary>
        public Query Rewrite(IndexReader reader)
        {
            return new Query(inner.Rewrite(reader.inner));
        }
    }

    public class TermQuery : Query
    {
        public TermQuery(Term term) : base(new L.Search.TermQuery(term.inner))
        {
        }
    }

    public class BooleanQuery : Query
    {
        public BooleanQuery() : base(new L.Search.BooleanQuery())
        {
        }

        public static int MaxClauseCount
        {
            set { L.Search.BooleanQuery.MaxClauseCount = value; }
        }

        public void Add(Query query, Occur occur)
        {
            ((L.Search.BooleanQuery)inner).Add(query.inner, occur == Occur.MUST ? L.Search.Occur.MUST : L.Search.Occur.SHOULD);
        }
    }

    public static class MultiTermQuery
    {
        /// <summary>
        /// Expands a wildcard into one scored clause per matching term.
        /// </summary>
        public static readonly L.Search.MultiTermQuery.RewriteMethod SCORING_BOOLEAN_QUERY_REWRITE = L.Search.MultiTermQuery.SCORING_BOOLEAN_QUERY_REWRITE;
    }

    public sealed class Sort
    {
        public static readonly Sort RELEVANCE = new Sort(L.Search.Sort.RELEVANCE);

        internal readonly L.Search.Sort inner;

        private Sort(L.Search.Sort sort)
        {
            inner = sort;
        }
    }

    public sealed class ScoreDoc
    {
        internal ScoreDoc(int doc)
        {
            Doc = doc;
        }

        public int Doc { get; private set; }
    }

    public sealed class TopFieldDocs
    {
        internal TopFieldDocs(L.Search.TopFieldDocs docs)
        {
            ScoreDocs = docs.ScoreDocs.Select(d => new ScoreDoc(d.Doc)).ToArray();
        }

        public ScoreDoc[] ScoreDocs { get; private set; }
    }

    /// <summary>
    /// Searches one reader. A searcher opened on a directory opens its own reader and disposes it;
    /// one given a reader leaves it to the caller.
    /// </summary>
    public sealed class IndexSearcher : IDisposable
    {
        private readonly L.Search.IndexSearcher inner;
        private readonly IndexReader ownReader;

        public IndexSearcher(IndexReader reader) : this(reader, false)
        {
        }

        public IndexSearcher(FSDirectory directory, bool readOnly) : this(IndexReader.Open(directory, readOnly), true)
        {
        }

        private IndexSearcher(IndexReader reader, bool ownsReader)
        {
            inner = new L.Search.IndexSearcher(reader.inner);
            ownReader = ownsReader ? reader : null;
        }

        public TopFieldDocs Search(Query query, L.Search.Filter filter, int n, Sort sort)
        {
            return new TopFieldDocs(inner.Search(query.inner, filter, n, sort.inner));
        }

        public Document Doc(int doc)
        {
            return new Document(inner.Doc(doc));
        }

        public void Dispose()
        {
            if (ownReader != null)
            {
                ownReader.Dispose();
            }
        }
    }
}

namespace Lucene.Net.Search.Highlight
{
    public class SimpleHTMLFormatter : L.Search.Highlight.SimpleHTMLFormatter
    {
        public SimpleHTMLFormatter(string preTag, string postTag) : base(preTag, postTag)
        {
        }
    }

    public class SimpleFragmenter : L.Search.Highlight.SimpleFragmenter
    {
        public SimpleFragmenter(int fragmentSize) : base(fragmentSize)
        {
        }
    }

    public class QueryScorer : L.Search.Highlight.QueryScorer
    {
        public QueryScorer(Query query) : base(query.inner)
        {
        }
    }

    /// <summary>
    /// Marks the query's words in a text; TextFragmenter (inherited) sets the fragment size.
    /// </summary>
    public class Highlighter : L.Search.Highlight.Highlighter
    {
        public Highlighter(SimpleHTMLFormatter formatter, QueryScorer scorer) : base(formatter, scorer)
        {
        }

        /// <summary>
        /// The best fragments of text, joined with separator; empty when nothing matched.
        /// </summary>
        public string GetBestFragments(TokenStream tokenStream, string text, int maxNumFragments, string separator)
        {
            return GetBestFragments(tokenStream.inner, text, maxNumFragments, separator);
        }
    }
}

namespace Lucene.Net.QueryParsers
{
    /// <summary>
    /// Parses the classic query syntax against one default field.
    /// </summary>
    public class QueryParser
    {
        public enum Operator { OR }

        private readonly L.QueryParsers.Classic.QueryParser inner;

        public QueryParser(Lucene.Net.Util.Version matchVersion, string field, Analyzer analyzer)
        {
            inner = new L.QueryParsers.Classic.QueryParser((L.Util.LuceneVersion)matchVersion, field, analyzer.inner);
        }

        public bool AllowLeadingWildcard
        {
            set { inner.AllowLeadingWildcard = value; }
        }

        public Operator DefaultOperator
        {
            set { inner.DefaultOperator = (L.QueryParsers.Classic.Operator)value; }
        }

        public L.Search.MultiTermQuery.RewriteMethod MultiTermRewriteMethod
        {
            set { inner.MultiTermRewriteMethod = value; }
        }

        public Query Parse(string query)
        {
            try
            {
                return new Query(inner.Parse(query));
            }
            catch (L.QueryParsers.Classic.ParseException e)
            {
                throw new ParseException(e.Message, e);
            }
        }

        /// <summary>
        /// The text with every character of the query syntax escaped with a backslash.
        /// </summary>
        public static string Escape(string s)
        {
            return L.QueryParsers.Classic.QueryParserBase.Escape(s);
        }
    }

    public class ParseException : Exception
    {
        public ParseException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
