/*
 * Builds and lays out a user control for editing, running and saving SQL queries with the
 * ActiveQueryBuilder web controls. The constructor loads a static string resource once;
 * FrameworkInitialize points the instance at it and builds a tree of thirteen controls. These are
 * a hidden field, a ScriptManager, the query builder with its navigation bar, canvas, grid and
 * status bar, an UpdatePanel, Save, Execute and Save As buttons, the SQL editor and the object
 * tree. Query builder and button events are wired to handler methods of the base
 * QueryBuilderReport class. The render delegate writes the controls by index into a fixed HTML
 * layout, with an inline script block built from the base class's javascript value.
 */
namespace ASP
{
    using System;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using ActiveDatabaseSoftware.ActiveQueryBuilder;
    using ActiveDatabaseSoftware.ActiveQueryBuilder.Web;
    using ActiveDatabaseSoftware.ActiveQueryBuilder.Web.Control;


    /// <summary>
    /// ASP.querybuilderreport_ascx: Control querybuilderreport_ascx.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class querybuilderreport_ascx : global::QueryBuilderReport {
        
        /// <summary>
        /// Set once the static string resource has been read; unlike the pages in this program,
        /// this control keeps no file dependency list.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__stringResource;
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public querybuilderreport_ascx() {
            base.AppRelativeVirtualPath = "~/QueryBuilderReport.ascx";
            if ((global::ASP.querybuilderreport_ascx.@__initialized == false)) {
                global::ASP.querybuilderreport_ascx.@__stringResource = this.ReadStringResource();
                global::ASP.querybuilderreport_ascx.@__initialized = true;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.HiddenField @__BuildControldBobjName() {
            System.Web.UI.WebControls.HiddenField @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.HiddenField();
            // Stored in dBobjName; its value travels with the form post and is not set here.
            this.dBobjName = @__ctrl;
            @__ctrl.ID = "dBobjName";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.ScriptManager @__BuildControlScriptManager1() {
            System.Web.UI.ScriptManager @__ctrl;
            @__ctrl = new System.Web.UI.ScriptManager();
            // Added to the tree ahead of UpdatePanel1 and the query builder controls, since
            // ASP.NET AJAX needs a page's ScriptManager to come before controls that rely on it.
            this.ScriptManager1 = @__ctrl;
            @__ctrl.ID = "ScriptManager1";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private ActiveDatabaseSoftware.ActiveQueryBuilder.Web.Control.QueryBuilderControl @__BuildControlQueryBuilderControl1() {
            ActiveDatabaseSoftware.ActiveQueryBuilder.Web.Control.QueryBuilderControl @__ctrl;
            @__ctrl = new ActiveDatabaseSoftware.ActiveQueryBuilder.Web.Control.QueryBuilderControl();
            this.QueryBuilderControl1 = @__ctrl;
            // Inside a user control the skin comes from the hosting Page's theme, hence this.Page
            // rather than this.
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "QueryBuilderControl1";
            @__ctrl.Language = "en";
            @__ctrl.MultipleQueriesPerSession = true;
            @__ctrl.QueryBuilder.QueryStructureTreeOptions.TreeVisible = true;
            // The Init, SqlError and SQLUpdated handlers are base-class methods. They are attached
            // while the tree is being built, before the control joins the page, so the Init
            // handler is in place when Init fires.
            @__ctrl.Init += new System.EventHandler(this.QueryBuilderControl1_Init);
            @__ctrl.SqlError += new ActiveDatabaseSoftware.ActiveQueryBuilder.SqlErrorEvenHandler(this.queryBuilder1_SqlError);
            @__ctrl.SQLUpdated += new System.EventHandler(this.QueryBuilderControl1_OnSQLUpdated);
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private ActiveDatabaseSoftware.ActiveQueryBuilder.Web.Control.SubQueryNavigationBar @__BuildControlSubQueryNavigationBar1() {
            ActiveDatabaseSoftware.ActiveQueryBuilder.Web.Control.SubQueryNavigationBar @__ctrl;
            @__ctrl = new ActiveDatabaseSoftware.ActiveQueryBuilder.Web.Control.SubQueryNavigationBar();
            this.SubQueryNavigationBar1 = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "SubQueryNavigationBar1";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private ActiveDatabaseSoftware.ActiveQueryBuilder.Web.Control.Canvas @__BuildControlCanvas1() {
            ActiveDatabaseSoftware.ActiveQueryBuilder.Web.Control.Canvas @__ctrl;
            @__ctrl = new ActiveDatabaseSoftware.ActiveQueryBuilder.Web.Control.Canvas();
            this.Canvas1 = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "Canvas1";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private ActiveDatabaseSoftware.ActiveQueryBuilder.Web.Control.Grid @__BuildControlGrid1() {
            ActiveDatabaseSoftware.ActiveQueryBuilder.Web.Control.Grid @__ctrl;
            @__ctrl = new ActiveDatabaseSoftware.ActiveQueryBuilder.Web.Control.Grid();
            this.Grid1 = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "Grid1";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private ActiveDatabaseSoftware.ActiveQueryBuilder.Web.Control.StatusBar @__BuildControlstatbar() {
            ActiveDatabaseSoftware.ActiveQueryBuilder.Web.Control.StatusBar @__ctrl;
            @__ctrl = new ActiveDatabaseSoftware.ActiveQueryBuilder.Web.Control.StatusBar();
            this.statbar = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "statbar";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.AsyncPostBackTrigger @__BuildControl__control3() {
            System.Web.UI.AsyncPostBackTrigger @__ctrl;
            @__ctrl = new System.Web.UI.AsyncPostBackTrigger();
            // Refers to the Save button by its ID string; renaming Save without changing this
            // leaves the trigger unable to find its control when the panel resolves triggers.
            @__ctrl.ControlID = "Save";
            @__ctrl.EventName = "Click";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControl__control2(System.Web.UI.UpdatePanelTriggerCollection @__ctrl) {
            System.Web.UI.AsyncPostBackTrigger @__ctrl1;
            @__ctrl1 = this.@__BuildControl__control3();
            @__ctrl.Add(@__ctrl1);
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.UpdatePanel @__BuildControlUpdatePanel1() {
            System.Web.UI.UpdatePanel @__ctrl;
            @__ctrl = new System.Web.UI.UpdatePanel();
            this.UpdatePanel1 = @__ctrl;
            @__ctrl.ID = "UpdatePanel1";
            // Only triggers are configured on UpdatePanel1 in this tree; it is given no child
            // controls.
            this.@__BuildControl__control2(@__ctrl.Triggers);
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Button @__BuildControlSave() {
            System.Web.UI.WebControls.Button @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Button();
            this.Save = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "Save";
            @__ctrl.Text = "Save";
            // Save, Execute and Save As each wire Click to a different base-class handler:
            // SaveQuery, ExecuteQuery and SaveQueryAs respectively.
            @__ctrl.Click += new System.EventHandler(this.SaveQuery);
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Button @__BuildControlExecute() {
            System.Web.UI.WebControls.Button @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Button();
            this.Execute = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "Execute";
            @__ctrl.Text = "Execute";
            @__ctrl.Click += new System.EventHandler(this.ExecuteQuery);
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Button @__BuildControlSaveAs() {
            System.Web.UI.WebControls.Button @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Button();
            this.SaveAs = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "SaveAs";
            @__ctrl.Text = "Save As";
            @__ctrl.Click += new System.EventHandler(this.SaveQueryAs);
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private ActiveDatabaseSoftware.ActiveQueryBuilder.Web.Control.SqlEditor @__BuildControlSQLEditor1() {
            ActiveDatabaseSoftware.ActiveQueryBuilder.Web.Control.SqlEditor @__ctrl;
            @__ctrl = new ActiveDatabaseSoftware.ActiveQueryBuilder.Web.Control.SqlEditor();
            this.SQLEditor1 = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "SQLEditor1";
            // Stretches the SQL editor to the full width of its container.
            @__ctrl.Width = new System.Web.UI.WebControls.Unit(100D, System.Web.UI.WebControls.UnitType.Percentage);
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private ActiveDatabaseSoftware.ActiveQueryBuilder.Web.Control.ObjectTree @__BuildControlObjectTree1() {
            ActiveDatabaseSoftware.ActiveQueryBuilder.Web.Control.ObjectTree @__ctrl;
            @__ctrl = new ActiveDatabaseSoftware.ActiveQueryBuilder.Web.Control.ObjectTree();
            this.ObjectTree1 = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "ObjectTree1";
            // Paging and preload counts are set high, and objects are grouped by caption and left
            // in their original order instead of being sorted.
            @__ctrl.ItemsPerPage = 999;
            @__ctrl.GroupingType = ActiveDatabaseSoftware.ActiveQueryBuilder.ObjectsGroupingType.GroupByCaption;
            @__ctrl.PreloadedPagesCount = 900;
            @__ctrl.SortingType = ActiveDatabaseSoftware.ActiveQueryBuilder.ObjectsSortingType.Original;
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(querybuilderreport_ascx @__ctrl) {
            System.Web.UI.WebControls.HiddenField dBobjName1;
            dBobjName1 = this.@__BuildControldBobjName();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(dBobjName1);
            System.Web.UI.ScriptManager ScriptManager11;
            ScriptManager11 = this.@__BuildControlScriptManager1();
            @__parser.AddParsedSubObject(ScriptManager11);
            ActiveDatabaseSoftware.ActiveQueryBuilder.Web.Control.QueryBuilderControl QueryBuilderControl11;
            QueryBuilderControl11 = this.@__BuildControlQueryBuilderControl1();
            @__parser.AddParsedSubObject(QueryBuilderControl11);
            ActiveDatabaseSoftware.ActiveQueryBuilder.Web.Control.SubQueryNavigationBar SubQueryNavigationBar11;
            SubQueryNavigationBar11 = this.@__BuildControlSubQueryNavigationBar1();
            @__parser.AddParsedSubObject(SubQueryNavigationBar11);
            ActiveDatabaseSoftware.ActiveQueryBuilder.Web.Control.Canvas Canvas11;
            Canvas11 = this.@__BuildControlCanvas1();
            @__parser.AddParsedSubObject(Canvas11);
            ActiveDatabaseSoftware.ActiveQueryBuilder.Web.Control.Grid Grid11;
            Grid11 = this.@__BuildControlGrid1();
            @__parser.AddParsedSubObject(Grid11);
            ActiveDatabaseSoftware.ActiveQueryBuilder.Web.Control.StatusBar statbar1;
            statbar1 = this.@__BuildControlstatbar();
            @__parser.AddParsedSubObject(statbar1);
            System.Web.UI.UpdatePanel UpdatePanel11;
            UpdatePanel11 = this.@__BuildControlUpdatePanel1();
            @__parser.AddParsedSubObject(UpdatePanel11);
            System.Web.UI.WebControls.Button Save1;
            Save1 = this.@__BuildControlSave();
            @__parser.AddParsedSubObject(Save1);
            System.Web.UI.WebControls.Button Execute1;
            Execute1 = this.@__BuildControlExecute();
            @__parser.AddParsedSubObject(Execute1);
            System.Web.UI.WebControls.Button SaveAs1;
            SaveAs1 = this.@__BuildControlSaveAs();
            @__parser.AddParsedSubObject(SaveAs1);
            ActiveDatabaseSoftware.ActiveQueryBuilder.Web.Control.SqlEditor SQLEditor11;
            SQLEditor11 = this.@__BuildControlSQLEditor1();
            @__parser.AddParsedSubObject(SQLEditor11);
            ActiveDatabaseSoftware.ActiveQueryBuilder.Web.Control.ObjectTree ObjectTree11;
            ObjectTree11 = this.@__BuildControlObjectTree1();
            @__parser.AddParsedSubObject(ObjectTree11);
            // With a render delegate set, the control's default child rendering is replaced and
            // only what __Render__control1 writes is output.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Writes the hidden field and ScriptManager first, then the jquery.browser include and an
        /// inline script block, then the query builder. After that it opens the layout divs that
        /// place the navigation bar, canvas, grid, status bar, update panel, buttons and SQL
        /// editor. The object tree is written last.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            parameterContainer.Controls[0].RenderControl(@__w);
            @__w.Write("\r\n");
            parameterContainer.Controls[1].RenderControl(@__w);
            // The script path is relative, so the browser resolves it against the URL of whichever
            // page hosts this control.
            @__w.Write("\r\n  <script src=\"js/jquery.browser.min.js\" type=\"text/javascript\"></script>\r\n<script" +
                    " type=\"text/javascript\">\r\n    ");
            // Writes the base class's javascript field verbatim between the script tags, with no
            // encoding, so its text must be valid script.
            @__w.Write(this.javascript);
            @__w.Write("\r\n\r\n</script>\r\n");
            // Index 2 is QueryBuilderControl1, rendered before the layout divs open.
            parameterContainer.Controls[2].RenderControl(@__w);
            // The center column gets a 200px right padding, while the object tree is later placed
            // in a fixed box pinned to the top-right corner.
            @__w.Write("\r\n       \r\n   <div id=\"all\">\r\n\t<div class=\"header\">\r\n\t</div>\r\n\t<div id=\"content-container\">\r\n\t   \r\n\t\t<div id=\"qb-ui\" >\r\n\t\t\t\r\n\t\t\t<div id=\"center\" style=\"margin-left: 0px; padding-right: 200px;\">\r\n\t\t        ");
            parameterContainer.Controls[3].RenderControl(@__w);
            @__w.Write("\r\n                <div id=\"DropoffCanvas\" style=\"width: 100%;\">\r\n\t\t\t\t    ");
            // Canvas1 (index 4) is the only control inside DropoffCanvas, which spans the full
            // width.
            parameterContainer.Controls[4].RenderControl(@__w);
            @__w.Write("\r\n                </div>\r\n\t\t\t\t");
            parameterContainer.Controls[5].RenderControl(@__w);
            @__w.Write("\r\n\t\t\t\t");
            parameterContainer.Controls[6].RenderControl(@__w);
            @__w.Write("\r\n                ");
            parameterContainer.Controls[7].RenderControl(@__w);
            @__w.Write("\r\n\t\r\n\t\r\n            ");
            // Indexes 8 to 10 are the Save, Execute and Save As buttons, in that order.
            parameterContainer.Controls[8].RenderControl(@__w);
            @__w.Write("\r\n            ");
            parameterContainer.Controls[9].RenderControl(@__w);
            @__w.Write("\r\n            ");
            parameterContainer.Controls[10].RenderControl(@__w);
            @__w.Write("\r\n                \r\n                \r\n                \r\n                \r\n                \r\n\r\n               \r\n                ");
            // Index 11 is SQLEditor1, the last control inside the center column.
            parameterContainer.Controls[11].RenderControl(@__w);
            @__w.Write("\r\n               \r\n\t\t\t</div>\r\n           \r\n             <div id=\"boom\" style=\"position: fixed; padding-top: 40px;top:0; right: 0;\">\r\n                ");
            // ObjectTree1 is the last control added and goes into the fixed-position boom box,
            // outside the center column.
            parameterContainer.Controls[12].RenderControl(@__w);
            @__w.Write("\r\n             </div>\r\n\t\t</div>\r\n\r\n\t</div>\r\n\t\r\n\t\r\n</div>\r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Uses the static resource loaded by the constructor; unlike the pages, this control
            // registers no file dependencies.
            this.SetStringResourcePointer(global::ASP.querybuilderreport_ascx.@__stringResource, 0);
            this.@__BuildControlTree(this);
        }
    }
}
