// Stand-in for ActiveDatabaseSoftware.ActiveQueryBuilder (a paid visual query designer for Web
// Forms that cannot be had here): plain web controls with only the members QueryBuilderReport.ascx
// sets. There is no designer: the query is the SQL text, which the SqlEditor shows in a plain
// textarea and takes back on postback.
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using ActiveDatabaseSoftware.ActiveQueryBuilder.Web.Control;

namespace ActiveDatabaseSoftware.ActiveQueryBuilder
{
    public enum ObjectsGroupingType { GroupByCaption }

    public enum ObjectsSortingType { Original }

    /// <summary>
    /// Raised on an error in the SQL; the stand-in has no SQL parser and so never raises it.
    /// </summary>
    public delegate void SqlErrorEvenHandler(object sender, EventArgs e);

    /// <summary>
    /// The query of a QueryBuilderControl.
    /// </summary>
    public class QueryBuilder
    {
        public QueryBuilder()
        {
            QueryStructureTreeOptions = new QueryStructureTreeOptions();
            SQL = "";
        }

        public QueryStructureTreeOptions QueryStructureTreeOptions { get; private set; }

        public string SQL { get; set; }
    }

    public class QueryStructureTreeOptions
    {
        public bool TreeVisible { get; set; }
    }
}

namespace ActiveDatabaseSoftware.ActiveQueryBuilder.Web.Control
{
    /// <summary>
    /// Holds the query across postbacks (in view state) and raises SQLUpdated when the SqlEditor
    /// posts changed SQL.
    /// </summary>
    public class QueryBuilderControl : WebControl
    {
        public QueryBuilderControl()
        {
            QueryBuilder = new QueryBuilder();
        }

        public string Language { get; set; }

        public bool MultipleQueriesPerSession { get; set; }

        public QueryBuilder QueryBuilder { get; private set; }

        public event SqlErrorEvenHandler SqlError;

        public event EventHandler SQLUpdated;

        internal void OnSQLUpdated()
        {
            SQLUpdated?.Invoke(this, EventArgs.Empty);
        }

        protected override void LoadViewState(object savedState)
        {
            Pair state = (Pair)savedState;
            base.LoadViewState(state.First);
            QueryBuilder.SQL = (string)state.Second;
        }

        protected override object SaveViewState()
        {
            return new Pair(base.SaveViewState(), QueryBuilder.SQL);
        }
    }

    /// <summary>
    /// A textarea with the SQL of the QueryBuilderControl beside it; posted text replaces the SQL.
    /// </summary>
    public class SqlEditor : WebControl, IPostBackDataHandler
    {
        public SqlEditor() : base(HtmlTextWriterTag.Textarea)
        {
        }

        private QueryBuilderControl Builder
        {
            get { return NamingContainer.Controls.OfType<QueryBuilderControl>().FirstOrDefault(); }
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
            base.AddAttributesToRender(writer);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            QueryBuilderControl builder = Builder;
            if (builder != null)
            {
                writer.WriteEncodedText(builder.QueryBuilder.SQL);
            }
        }

        public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            QueryBuilderControl builder = Builder;
            string sql = postCollection[postDataKey];
            if (builder == null || sql == null || sql == builder.QueryBuilder.SQL)
            {
                return false;
            }
            builder.QueryBuilder.SQL = sql;
            return true;
        }

        public void RaisePostDataChangedEvent()
        {
            Builder.OnSQLUpdated();
        }
    }

    public class ObjectTree : WebControl
    {
        public int ItemsPerPage { get; set; }

        public int PreloadedPagesCount { get; set; }

        public ObjectsGroupingType GroupingType { get; set; }

        public ObjectsSortingType SortingType { get; set; }
    }

    public class Canvas : WebControl
    {
    }

    public class Grid : WebControl
    {
    }

    public class StatusBar : WebControl
    {
    }

    public class SubQueryNavigationBar : WebControl
    {
    }
}
