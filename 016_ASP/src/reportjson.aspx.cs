using System;
using System.Collections.Generic;
using System.Data;
using GARTATRO;
using GARTATRO.WS.Exclude;

/// <summary>
/// The rows of a report for the report page's script (reportjson.aspx?det=NAME, with the report's
/// @ values): Columns holds the column names, AddedRows one array of cell texts per row, both made
/// safe to write into the page. A report that fails answers Error with its message in Emsg.
/// </summary>
public class reportjson : NoViewStatePage
{
    /// <summary>The answer: the rows as the action pages give them, with the column names.</summary>
    private class ReportRows : JsReturnObject
    {
        public List<string> Columns = new List<string>();
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        GARTATRO.User.Current().CheckRoleRedirect(GARTATRO.Enums.Permission.ReportsView);
        ReportRows js = new ReportRows();
        try
        {
            DataTable rows = GARTATRO.WS.Reportaspx.GetReport(Request["det"]);
            foreach (DataColumn column in rows.Columns)
            {
                js.Columns.Add(DB.FilterXSS(column.ColumnName));
            }
            foreach (DataRow row in rows.Rows)
            {
                string[] cells = new string[rows.Columns.Count];
                for (int i = 0; i < cells.Length; i++)
                {
                    cells[i] = DB.FilterXSS(row[i].ToString());
                }
                js.AddedRows.Add(cells);
            }
        }
        catch (Exception ex)
        {
            if (!(ex is GARTATRO.Exceptions.CustomException))
                ErrorLogging.LogToFile(ex, Request.RawUrl);
            js.Error = true;
            js.Emsg = ex.Message;
        }
        Response.ContentType = "application/json";
        Response.Write(js.GetJson());
    }
}
