/*
 * Shows one stored report in a widget. Every report goes into the list with its title as the text
 * and its query as the value. On a postback the choice, its title, the height and top are saved.
 * The selected query is then run, and the method reports the row count and whether the result has
 * AssetID and State columns.
 */
using System;
using System.Data;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace GARTATRO.Widgets
{
    /// <summary>
    /// One report of the report list (tsysreports) in a widget: its first top rows in a box of the
    /// given height. dschanges is the list the report is chosen from.
    /// </summary>
    public static class OneReport
    {
        public static void Load(object sender, EventArgs e, ref HtmlForm WidgetForm, ref int count, ref DataTable dschanges, ref string errormessage, ref bool hasassetid, ref bool hasthestate, ref string height, ref DataTable result, ref string title, ref DropDownList report, ref TextBox txtheight, ref TextBox txtTop, ref int top)
        {
            BaseControl page = WidgetState.Of(WidgetForm);
            dschanges = DB.ExecuteDataset("SELECT Reportquery, Reporttitle FROM tsysreports ORDER BY Reporttitle");
            foreach (DataRow row in dschanges.Rows)
            {
                report.Items.Add(new ListItem(row["Reporttitle"].ToString(), row["Reportquery"].ToString()));
            }
            // A posted value counts only when it matches a listed query; any other postback saves
            // nothing.
            ListItem posted = report.Items.FindByValue(WidgetState.Posted(report) ?? "");
            if (page.IsPostBack && posted != null)
            {
                // The title is saved with the query so that it can be read back below, with the
                // list text as the fallback.
                WidgetState.Save(page, "report", posted.Value, "reporttitle", posted.Text, "height", txtheight.Text, "top", txtTop.Text);
            }
            WidgetState.Select(report, WidgetState.Get(page, "report", ""));
            height = WidgetState.Get(page, "height", "auto");
            txtheight.Text = height;
            // A top that is not a number, or is zero or below, becomes 100; for example "abc" or
            // "-5" gives 100.
            if (!int.TryParse(WidgetState.Get(page, "top", "100"), out top) || top <= 0) top = 100;
            txtTop.Text = top.ToString();
            result = new DataTable();
            // With no reports nothing can be selected, so the method returns early with an empty
            // result.
            if (report.SelectedItem == null)
            {
                title = Tr.Do("Report");
                errormessage = Tr.Do("There are no reports");
                return;
            }
            title = WidgetState.Get(page, "reporttitle", report.SelectedItem.Text);
            // When the query fails, result stays the empty table, so count is 0 and both column
            // checks are false.
            try
            {
                result = DB.ExecuteObject(report.SelectedValue, true);
            }
            catch (Exception ex)
            {
                errormessage = Tr.Do("Error while opening report") + ": " + ex.Message;
            }
            count = result.Rows.Count;
            hasassetid = result.Columns.Contains("AssetID");
            hasthestate = result.Columns.Contains("State");
        }
    }
}
