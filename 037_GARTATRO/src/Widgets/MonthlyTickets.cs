/*
 * Loads the monthly-tickets widget and hands its data back through the ref parameters. On a
 * postback it first saves the chosen grouping and year, then fills the year list from the current
 * year down to the year of the first ticket. It then picks the query for the grouping and counts
 * the non-spam tickets of the chosen year per element and per month. elementtype tells the page
 * which kind of element the rows hold.
 */
using System;
using System.Data;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace GARTATRO.Widgets
{
    /// <summary>
    /// Tickets of a year per month, one row per priority (type "2"), ticket type ("3") or source
    /// ("4"): rows of elementid, month, total (and icon and name), by elementid and month.
    /// </summary>
    public static class MonthlyTickets
    {
        public static void Load(object sender, EventArgs e, ref HtmlForm WidgetForm, ref DataTable data, ref int minyear, ref int year, ref string title, ref DropDownList monthwidgettype, ref DropDownList monthwidgetyear, ref string elementtype)
        {
            BaseControl page = WidgetState.Of(WidgetForm);
            if (page.IsPostBack)
            {
                // Saving comes before any Get below, so the choice just posted is what this same
                // request shows.
                WidgetState.Save(page, "type", WidgetState.Posted(monthwidgettype), "year", WidgetState.Posted(monthwidgetyear));
            }
            WidgetState.Select(monthwidgettype, WidgetState.Get(page, "type", "2"));

            // MIN(date) comes back as DBNull when there are no tickets; minyear then keeps the
            // value passed in.
            object first = DB.ExecuteScalar("SELECT MIN(date) FROM htblticket");
            // Math.Min stops a first ticket dated after this year from emptying the list; a first
            // ticket two years back gives three years.
            if (first != null && first != DBNull.Value) minyear = Math.Min(Convert.ToDateTime(first).Year, DateTime.Now.Year);
            // The years go in newest first.
            for (int y = DateTime.Now.Year; y >= minyear; y--)
            {
                monthwidgetyear.Items.Add(y.ToString());
            }
            WidgetState.Select(monthwidgetyear, WidgetState.Get(page, "year", year.ToString()));
            // year is read back from the list rather than from the stored text, so it is one of
            // the listed years.
            year = int.Parse(monthwidgetyear.SelectedValue);
            title = Tr.Do("Monthly tickets") + ": " + monthwidgettype.SelectedItem.Text + " " + year;

            // element is the GROUP BY list; it must name every non-counted column of the matching
            // SELECT, or the query fails.
            string element, join;
            switch (monthwidgettype.SelectedValue)
            {
                case "3":
                    elementtype = "type";
                    element = "htblticket.tickettypeid, htbltickettypes.icon, htbltickettypes.typename";
                    join = "SELECT htblticket.tickettypeid AS elementid, MONTH(htblticket.date) AS month, COUNT(htblticket.ticketid) AS total, htbltickettypes.icon, htbltickettypes.typename AS name FROM htblticket LEFT OUTER JOIN htbltickettypes ON htbltickettypes.tickettypeid = htblticket.tickettypeid";
                    break;
                case "4":
                    elementtype = "src";
                    element = "htblticket.sourceid, htblsource.icon, htblsource.name";
                    join = "SELECT htblticket.sourceid AS elementid, MONTH(htblticket.date) AS month, COUNT(htblticket.ticketid) AS total, htblsource.icon, htblsource.name FROM htblticket LEFT OUTER JOIN htblsource ON htblsource.sourceid = htblticket.sourceid";
                    break;
                default:
                    elementtype = "prio";
                    element = "htblticket.priority, htblpriorities.name";
                    // Priorities have no icon, so an empty icon column keeps the rows the same
                    // shape as those of the other two groupings.
                    join = "SELECT htblticket.priority AS elementid, MONTH(htblticket.date) AS month, COUNT(htblticket.ticketid) AS total, '' AS icon, htblpriorities.name FROM htblticket LEFT OUTER JOIN htblpriorities ON htblpriorities.priority = htblticket.priority";
                    break;
            }
            // The range runs from 1 January of year up to, but not including, 1 January of the
            // next year, so all of 31 December counts. Months without tickets give no row.
            data = DB.ExecuteDataset(join + " WHERE htblticket.date >= @p1 AND htblticket.date < @p2 AND (htblticket.spam <> 1 OR htblticket.spam IS NULL) GROUP BY " + element + ", MONTH(htblticket.date) ORDER BY elementid, month",
                DB.NewDBParameter("@p1", new DateTime(year, 1, 1)), DB.NewDBParameter("@p2", new DateTime(year + 1, 1, 1)));
        }
    }
}
