// Stand-in for ActiveDatabaseSoftware.ActiveQueryBuilder (a paid visual query designer for Web
// Forms that cannot be had here): plain web controls with only the members QueryBuilderReport.ascx
// sets. There is no designer: the query is the SQL text, which the SqlEditor shows in a plain
// textarea and takes back on postback when the console's database accepts it.
using System;
using System.Collections.Specialized;
using System.Data;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using ActiveDatabaseSoftware.ActiveQueryBuilder.Web.Control;

namespace ActiveDatabaseSoftware.ActiveQueryBuilder
{
    public enum ObjectsGroupingType { GroupByCaption }

    public enum ObjectsSortingType { Original }

    /// <summary>
    /// Raised when the database rejects the SQL posted from the SqlEditor.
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
    /// Holds the query across postbacks (in view state). Changed SQL from the SqlEditor is run
    /// against the database without reading rows: SQL the database accepts becomes the query and
    /// raises SQLUpdated; SQL it rejects leaves the last good query and raises SqlError as the page
    /// is about to render, after the buttons' work, so that the page's status shows it.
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

        private bool rejected;

        internal void TakeSQL(string sql)
        {
            try
            {
                using (IDbConnection connection = GARTATRO.DB.OpenConnection())
                using (IDbCommand command = connection.CreateCommand())
                {
                    command.CommandText = sql;
                    command.ExecuteReader(CommandBehavior.SchemaOnly).Dispose();
                }
            }
            catch (Exception)
            {
                rejected = true;
                return;
            }
            QueryBuilder.SQL = sql;
            SQLUpdated?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (rejected) SqlError?.Invoke(this, EventArgs.Empty);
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
    /// A textarea with the SQL of the QueryBuilderControl beside it; posted text is handed to it.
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

        private string posted;

        public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            QueryBuilderControl builder = Builder;
            posted = postCollection[postDataKey];
            return builder != null && posted != null && posted != builder.QueryBuilder.SQL;
        }

        public void RaisePostDataChangedEvent()
        {
            Builder.TakeSQL(posted);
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
