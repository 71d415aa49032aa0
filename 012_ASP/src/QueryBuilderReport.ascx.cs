using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using ActiveDatabaseSoftware.ActiveQueryBuilder.Web.Control;
using GARTATRO;

/// <summary>
/// The query builder of the report editor (editreport.aspx). The SQL of the report that templateid
/// (or det, from the report page) names is edited in the SQL editor; dBobjName keeps that name
/// across postbacks. Save stores the SQL and the page's title under the name, Save as stores them
/// as a new report and opens it, and Execute shows the rows of the SQL in the grid. A report is its
/// SQL in tsysDBobjects and its row in tsysreports, under a name of the form web50rep….
/// </summary>
public class QueryBuilderReport : UserControl
{
    protected HiddenField dBobjName;
    protected ScriptManager ScriptManager1;
    protected QueryBuilderControl QueryBuilderControl1;
    protected SubQueryNavigationBar SubQueryNavigationBar1;
    protected Canvas Canvas1;
    protected Grid Grid1;
    protected StatusBar statbar;
    protected UpdatePanel UpdatePanel1;
    protected Button Save;
    protected Button Execute;
    protected Button SaveAs;
    protected SqlEditor SQLEditor1;
    protected ObjectTree ObjectTree1;

    /// <summary>Script for the page after a save: it shows when and by whom the report was saved.</summary>
    protected string javascript;

    /// <summary>
    /// Only users who may edit reports reach the editor. The first request loads the SQL of the
    /// saved report that templateid (or det) names.
    /// </summary>
    protected void QueryBuilderControl1_Init(object sender, EventArgs e)
    {
        GARTATRO.User.Current().CheckRoleRedirect(GARTATRO.Enums.Permission.ReportsCreateEditDelete);
        string name = Request["templateid"] ?? Request["det"];
        if (IsPostBack || name == null)
            return;
        string sql = DB.ReportQuery(name);
        if (sql == null)
            return;
        QueryBuilderControl1.QueryBuilder.SQL = sql;
        dBobjName.Value = name;
    }

    protected void queryBuilder1_SqlError(object sender, EventArgs e)
    {
        Status(Tr.Do("The SQL has an error"));
    }

    protected void QueryBuilderControl1_OnSQLUpdated(object sender, EventArgs e)
    {
        Status(Tr.Do("Changed, not saved"));
    }

    /// <summary>Stores the SQL and the title under the report's name; a report not saved yet is saved as a new one.</summary>
    protected void SaveQuery(object sender, EventArgs e)
    {
        if (Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tsysDBobjects WHERE DBobjName = @p1", DB.NewDBParameter("@p1", dBobjName.Value))) == 0)
        {
            SaveQueryAs(sender, e);
            return;
        }
        string title = Request.Form["reporttitle"];
        DB.ExecuteNonQuery("UPDATE tsysDBobjects SET Query = @p1 WHERE DBobjName = @p2", DB.NewDBParameter("@p1", QueryBuilderControl1.QueryBuilder.SQL), DB.NewDBParameter("@p2", dBobjName.Value));
        DB.ExecuteNonQuery("UPDATE tsysreports SET Reporttitle = ISNULL(@p1, Reporttitle), LastChanged = GETDATE(), ChangedBy = @p2 WHERE Reportquery = @p3",
            DB.NewDBParameter("@p1", string.IsNullOrEmpty(title) ? null : title), DB.NewDBParameter("@p2", GARTATRO.User.Current().WindowsName), DB.NewDBParameter("@p3", dBobjName.Value));
        HttpRuntime.Cache.Remove("dsreports");
        javascript = "$(function () { $('#lastsaved').text(" + HttpUtility.JavaScriptStringEncode("Last saved " + DateTime.Now, true) + "); $('#lastsavedby').text("
            + HttpUtility.JavaScriptStringEncode(" by " + GARTATRO.User.Current().WindowsName.Replace(Environment.UserDomainName + "\\", ""), true) + "); });";
        Status(Tr.Do("Saved"));
    }

    /// <summary>Stores the SQL and the title as a new report and opens that in the editor.</summary>
    protected void SaveQueryAs(object sender, EventArgs e)
    {
        string name = "web50rep" + Guid.NewGuid().ToString("N");
        string title = Request.Form["reporttitle"];
        DB.ExecuteNonQuery("INSERT INTO tsysDBobjects (DBobjName, Query) VALUES (@p1, @p2)", DB.NewDBParameter("@p1", name), DB.NewDBParameter("@p2", QueryBuilderControl1.QueryBuilder.SQL));
        DB.ExecuteNonQuery("INSERT INTO tsysreports (Reportquery, Reporttitle, LastChanged, ChangedBy) VALUES (@p1, @p2, GETDATE(), @p3)",
            DB.NewDBParameter("@p1", name), DB.NewDBParameter("@p2", string.IsNullOrEmpty(title) ? Tr.Do("New report") : title), DB.NewDBParameter("@p3", GARTATRO.User.Current().WindowsName));
        HttpRuntime.Cache.Remove("dsreports");
        Response.Redirect(General.PathPrefix() + "editreport.aspx?templateid=" + name);
    }

    /// <summary>Runs the SQL and shows its rows in the grid, or its error in the status bar.</summary>
    protected void ExecuteQuery(object sender, EventArgs e)
    {
        DataTable rows;
        try
        {
            rows = DB.ExecuteDataset(QueryBuilderControl1.QueryBuilder.SQL, true);
        }
        catch (Exception ex)
        {
            Status(ex.Message);
            return;
        }
        HtmlTable table = new HtmlTable();
        HtmlTableRow head = new HtmlTableRow();
        foreach (DataColumn column in rows.Columns)
        {
            head.Cells.Add(new HtmlTableCell("th") { InnerText = column.ColumnName });
        }
        table.Rows.Add(head);
        foreach (DataRow row in rows.Rows)
        {
            HtmlTableRow cells = new HtmlTableRow();
            foreach (object value in row.ItemArray)
            {
                cells.Cells.Add(new HtmlTableCell { InnerText = value.ToString() });
            }
            table.Rows.Add(cells);
        }
        Grid1.Controls.Add(table);
        Status(Tr.Do("{0} rows", rows.Rows.Count));
    }

    /// <summary>Shows the text in the status bar.</summary>
    private void Status(string text)
    {
        statbar.Controls.Clear();
        statbar.Controls.Add(new LiteralControl(HttpUtility.HtmlEncode(text)));
    }
}
