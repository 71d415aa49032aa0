using System;
using System.Data;
using System.Linq;
using GARTATRO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;

/// <summary>
/// A report's rows as a download (export.aspx?export=csv|xml|xls&amp;det=NAME, with the report's @
/// values and, for the file's name, a title), run as reportjson.aspx runs them: a CSV file with the
/// column names on its first line, the table as XML, or an Excel workbook.
/// </summary>
public class export : NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        GARTATRO.User.Current().CheckRoleRedirect(GARTATRO.Enums.Permission.ReportsView);
        DataTable rows;
        try
        {
            rows = GARTATRO.WS.Reportaspx.GetReport(Request["det"]);
        }
        catch (Exception ex)
        {
            // A report that fails answers as reportjson.aspx does: Error with its message in Emsg.
            if (!(ex is GARTATRO.Exceptions.CustomException))
                ErrorLogging.LogToFile(ex, Request.RawUrl);
            Response.ContentType = "application/json";
            Response.Write(new GARTATRO.WS.Exclude.JsReturnObject { Error = true, Emsg = ex.Message }.GetJson());
            return;
        }
        string name = (Request["title"] ?? Request["det"]).Replace("\"", "");
        switch (Request["export"])
        {
            case "xml":
                Download(name + ".xml", "text/xml");
                rows.TableName = "row";
                rows.WriteXml(Response.OutputStream);
                break;
            case "xls":
                Download(name + ".xls", "application/vnd.ms-excel");
                HSSFWorkbook book = new HSSFWorkbook();
                ISheet sheet = book.CreateSheet(WorkbookUtil.CreateSafeSheetName(name));
                IRow head = sheet.CreateRow(0);
                for (int c = 0; c < rows.Columns.Count; c++)
                    head.CreateCell(c).SetCellValue(rows.Columns[c].ColumnName);
                for (int r = 0; r < rows.Rows.Count; r++)
                {
                    IRow row = sheet.CreateRow(r + 1);
                    for (int c = 0; c < rows.Columns.Count; c++)
                        row.CreateCell(c).SetCellValue(rows.Rows[r][c].ToString());
                }
                book.Write(Response.OutputStream);
                break;
            default:
                Download(name + ".csv", "text/csv");
                Response.Write(CsvLine(rows.Columns.Cast<DataColumn>().Select(column => column.ColumnName)));
                foreach (DataRow row in rows.Rows)
                    Response.Write(CsvLine(row.ItemArray.Select(cell => cell.ToString())));
                break;
        }
    }

    private void Download(string file, string contentType)
    {
        Response.ContentType = contentType;
        Response.AddHeader("Content-Disposition", "attachment; filename=\"" + file + "\"");
    }

    /// <summary>One line of the CSV file: each value quoted, its quotes doubled.</summary>
    internal static string CsvLine(System.Collections.Generic.IEnumerable<string> values)
    {
        return string.Join(",", values.Select(value => "\"" + value.Replace("\"", "\"\"") + "\"")) + "\r\n";
    }
}
