/*
 * Builds the time chart widget. On a postback it saves the chart settings and either a standard
 * range or a pair of dates kept as yyyy-MM-dd. It reads the settings back into the controls and
 * turns the range into a start (inclusive) and an end (exclusive). Count then groups the non-spam
 * tickets of the chosen report into periods and series. The chart type sets the jqPlot options
 * text, and a missing custom date gives an error with empty Data.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace GARTATRO.Widgets
{
    /// <summary>
    /// New tickets over a time range, one series per priority, type, source or agent (the report),
    /// counted per hour, day, month or year as the range is long. The page draws Data as a column
    /// or line chart in the browser.
    /// </summary>
    public static class TimeChart
    {
        /// <summary>The standard ranges, as the edit panel numbers them; None is a range of dates.</summary>
        public enum TimeRange
        {
            /// <summary>
            /// The value 0 is stored when the custom range is chosen; its dates come from startdate
            /// and enddate.
            /// </summary>
            None = 0,
            Last24Hours = 1,
            Today = 2,
            Yesterday = 3,
            ThisWeek = 4,
            Last7Days = 5,
            ThisMonth = 6,
            Last30Days = 7,
            ThisYear = 8,
            Last12Months = 9,
            PreviousYear = 10,
            Last5Years = 11
        }

        /// <summary>The reports: the name of the series each ticket counts for.</summary>
        private static readonly string[][] Reports =
        {
            new[] { "1", "New tickets by priority", "SELECT htblticket.date, htblpriorities.name FROM htblticket LEFT OUTER JOIN htblpriorities ON htblpriorities.priority = htblticket.priority" },
            new[] { "2", "New tickets by type", "SELECT htblticket.date, htbltickettypes.typename AS name FROM htblticket LEFT OUTER JOIN htbltickettypes ON htbltickettypes.tickettypeid = htblticket.tickettypeid" },
            new[] { "3", "New tickets by source", "SELECT htblticket.date, htblsource.name FROM htblticket LEFT OUTER JOIN htblsource ON htblsource.sourceid = htblticket.sourceid" },
            new[] { "4", "New tickets by agent", "SELECT htblticket.date, htblusers.name FROM htblticket LEFT OUTER JOIN htblagents ON htblagents.agentid = htblticket.agentid LEFT OUTER JOIN htblusers ON htblusers.userid = htblagents.userid" }
        };

        public static void Load(ref HtmlForm WidgetForm, ref string MyCount, ref string MyUrl, ref string Chartoptions, ref string Charttypeselected, ref Dictionary<string, Dictionary<string, double>> Data, ref string Error, ref int Height, ref string Legendposition, ref bool Showdata, ref bool Showlegend, ref string Title, ref CheckBox chkShowlegend, ref DropDownList drplegendposition, ref DropDownList report, ref TextBox txtheight, ref RadioButtonList charttype, ref DateTime startdate, ref DateTime enddate, ref TimeRange timeRange, ref CheckBox chkAverages, ref CheckBox chkTotals, ref int LabelAngle)
        {
            BaseControl page = WidgetState.Of(WidgetForm);
            WebUser user = User.Current();
            foreach (string[] item in Reports)
            {
                report.Items.Add(new ListItem(Tr.Do(item[1]), item[0]));
            }
            if (page.IsPostBack)
            {
                // A custom range stores range "0" together with both dates. Otherwise it stores
                // the posted standard range, or "7" when none is posted, and empty dates.
                bool custom = page.Request.Form["rangeType"] == "custom";
                WidgetState.Save(page, "charttype", WidgetState.Posted(charttype), "report", WidgetState.Posted(report), "legendposition", WidgetState.Posted(drplegendposition),
                    "averages", chkAverages.Checked.ToString(), "totals", chkTotals.Checked.ToString(), "showlegend", chkShowlegend.Checked.ToString(), "height", txtheight.Text,
                    "range", custom ? "0" : page.Request.Form["standardTimeRange"] ?? "7",
                    "startdate", custom ? ToStored(page.Request.Form["startdate"], user) : "", "enddate", custom ? ToStored(page.Request.Form["enddate"], user) : "");
            }
            WidgetState.Select(charttype, WidgetState.Get(page, "charttype", "Column"));
            WidgetState.Select(report, WidgetState.Get(page, "report", "1"));
            WidgetState.Select(drplegendposition, WidgetState.Get(page, "legendposition", "ne"));
            chkAverages.Checked = WidgetState.Get(page, "averages", "False") == "True";
            chkTotals.Checked = WidgetState.Get(page, "totals", "False") == "True";
            chkShowlegend.Checked = WidgetState.Get(page, "showlegend", "True") == "True";
            txtheight.Text = WidgetState.Get(page, "height", "auto");

            Charttypeselected = charttype.SelectedValue;
            // This text is option syntax for jqPlot series in the page script: a line with
            // markers, or bars filled to zero.
            Chartoptions = Charttypeselected == "Line" ? "lineWidth: 2, markerOptions: { size: 5 }" : "renderer: $.jqplot.BarRenderer, rendererOptions: { fillToZero: true }";
            Legendposition = drplegendposition.SelectedValue;
            Showlegend = chkShowlegend.Checked;
            Title = report.SelectedItem.Text;
            // A height that is not a positive number, including the default "auto", gives 300.
            if (!int.TryParse(txtheight.Text, out Height) || Height <= 0) Height = 300;

            int range;
            // A failed parse leaves range at 0, which is None, so the custom dates are then
            // required; a number outside the enum, such as 12, gives Last30Days.
            int.TryParse(WidgetState.Get(page, "range", "7"), out range);
            timeRange = Enum.IsDefined(typeof(TimeRange), range) ? (TimeRange)range : TimeRange.Last30Days;
            DateTime from, to;
            if (timeRange == TimeRange.None)
            {
                startdate = FromStored(WidgetState.Get(page, "startdate", ""));
                enddate = FromStored(WidgetState.Get(page, "enddate", ""));
                // FromStored returns MinValue for an empty or unreadable date, so a missing date
                // ends the load with an error and no series.
                if (startdate == DateTime.MinValue || enddate == DateTime.MinValue)
                {
                    Error = Tr.Do("Please choose a start and an end date");
                    Data = new Dictionary<string, Dictionary<string, double>>();
                    return;
                }
                from = startdate;
                // The end date is taken as a whole day, because to is exclusive.
                to = enddate.AddDays(1);
            }
            else
            {
                Range(timeRange, user.Firstdayofweek, out from, out to);
            }
            // SelectedIndex indexes Reports because the items were added in the same order; item
            // [2] is the query.
            Data = Count(Reports[report.SelectedIndex][2], from, to, chkAverages.Checked, chkTotals.Checked);
        }

        /// <summary>The start (inclusive) and end (exclusive) of a standard range.</summary>
        private static void Range(TimeRange range, int firstday, out DateTime from, out DateTime to)
        {
            // Most ranges end now; Yesterday and PreviousYear end at midnight instead.
            DateTime now = DateTime.Now, today = DateTime.Today;
            to = now;
            switch (range)
            {
                case TimeRange.Last24Hours: from = now.AddHours(-24); break;
                case TimeRange.Today: from = today; break;
                case TimeRange.Yesterday: from = today.AddDays(-1); to = today; break;
                // DayOfWeek counts Sunday as 0. With firstday 1: on a Wednesday (7+3-1)%7 gives 2,
                // so the week starts on Monday; on a Sunday it gives 6, the Monday six days back.
                case TimeRange.ThisWeek: from = today.AddDays(-((7 + (int)today.DayOfWeek - firstday) % 7)); break;
                // The range covers today and the six days before it.
                case TimeRange.Last7Days: from = today.AddDays(-6); break;
                case TimeRange.ThisMonth: from = new DateTime(today.Year, today.Month, 1); break;
                case TimeRange.ThisYear: from = new DateTime(today.Year, 1, 1); break;
                // The range covers the current month and the eleven before it, from the first day
                // of the month.
                case TimeRange.Last12Months: from = new DateTime(today.Year, today.Month, 1).AddMonths(-11); break;
                case TimeRange.PreviousYear: from = new DateTime(today.Year - 1, 1, 1); to = new DateTime(today.Year, 1, 1); break;
                case TimeRange.Last5Years: from = new DateTime(today.Year - 4, 1, 1); break;
                // Last30Days and any other value give today plus the 29 days before it.
                default: from = today.AddDays(-29); break;
            }
        }

        /// <summary>
        /// The tickets of the report between the dates, counted per series and per period; every
        /// period holds every series (0 when it has none), and the average and total of the
        /// series when asked for.
        /// </summary>
        private static Dictionary<string, Dictionary<string, double>> Count(string sql, DateTime from, DateTime to, bool averages, bool totals)
        {
            double days = (to - from).TotalDays;
            // The period size follows the range length: up to 2 days by hour, up to 62 days by
            // day, up to 731 days by month, otherwise by year. For example, Last24Hours is hourly,
            // Last30Days is daily, ThisYear is monthly and Last5Years is yearly.
            string format = days <= 2 ? "dd HH:00" : days <= 62 ? "yyyy-MM-dd" : days <= 731 ? "yyyy-MM" : "yyyy";
            Dictionary<string, Dictionary<string, double>> data = new Dictionary<string, Dictionary<string, double>>();
            // Every period from from up to to gets a key first, so periods without tickets still
            // appear. A start within an hour, such as 14:37, keys the first period as its hour,
            // 14:00.
            for (DateTime period = from; period < to; period = format == "dd HH:00" ? period.AddHours(1) : format == "yyyy-MM-dd" ? period.AddDays(1) : format == "yyyy-MM" ? period.AddMonths(1) : period.AddYears(1))
            {
                data[period.ToString(format, CultureInfo.InvariantCulture)] = new Dictionary<string, double>();
            }
            List<string> series = new List<string>();
            DataTable tickets = DB.ExecuteDataset(sql + " WHERE htblticket.date >= @p1 AND htblticket.date < @p2 AND (htblticket.spam <> 1 OR htblticket.spam IS NULL)", DB.NewDBParameter("@p1", from), DB.NewDBParameter("@p2", to));
            foreach (DataRow row in tickets.Rows)
            {
                // A ticket with no match in the joined table counts for the translated "None"
                // series.
                string name = row["name"] == DBNull.Value ? Tr.Do("None") : row["name"].ToString();
                string period = Convert.ToDateTime(row["date"]).ToString(format, CultureInfo.InvariantCulture);
                if (!series.Contains(name)) series.Add(name);
                // A ticket can land in a period that has no key yet, when stepping from a
                // mid-period start passes over the last partial period; that period is added here.
                if (!data.ContainsKey(period)) data[period] = new Dictionary<string, double>();
                double count;
                data[period].TryGetValue(name, out count);
                data[period][name] = count + 1;
            }
            // Each period gets a 0 for every series it lacks. The average and total are added
            // after the sum, so they never count toward it; series counts 3, 0 and 2 give a total
            // of 5 and an average of 1.67.
            foreach (Dictionary<string, double> values in data.Values)
            {
                double sum = 0;
                foreach (string name in series)
                {
                    double count;
                    values.TryGetValue(name, out count);
                    values[name] = count;
                    sum += count;
                }
                if (averages) values[Tr.Do("Average")] = series.Count == 0 ? 0 : Math.Round(sum / series.Count, 2);
                if (totals) values[Tr.Do("Total")] = sum;
            }
            return data;
        }

        /// <summary>A date as the user types it, kept as yyyy-MM-dd ("" when it is no date).</summary>
        private static string ToStored(string date, WebUser user)
        {
            DateTime value;
            return DateTime.TryParseExact(date ?? "", user.DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out value) ? value.ToString("yyyy-MM-dd") : "";
        }

        /// <summary>
        /// This reverses ToStored: "" or a date that is not yyyy-MM-dd gives MinValue, which Load
        /// treats as a missing date.
        /// </summary>
        private static DateTime FromStored(string date)
        {
            DateTime value;
            return DateTime.TryParseExact(date, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out value) ? value : DateTime.MinValue;
        }
    }
}
