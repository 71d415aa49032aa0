/*
 * Builds the state summary widget. On a postback it saves the report, its title and the excluded
 * states. It then reads every ticket state in id order, keeps those that are not excluded, and
 * joins their ids into statesstr for the page. It runs the chosen query and drops the rows of
 * excluded states in memory. Every query orders by ticketstateid, the same order as the states
 * table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace GARTATRO.Widgets
{
    /// <summary>
    /// Tickets counted per state and per agent (report "1"), priority ("2"), type ("3") or source
    /// ("4"), leaving out the states in the comma list excludestates. The result rows come grouped
    /// by uname with their states in the order of the states table, as the page writes them.
    /// </summary>
    public static class StateSummary
    {
        /// <summary>
        /// The queries are indexed by report value minus one. Each query returns uname,
        /// ticketstateid and Total, plus the extra columns of its kind. In the agent query, tickets
        /// without an agent fall into one group with uname '' and userid 0.
        /// </summary>
        private static readonly string[] Reports =
        {
            "SELECT ISNULL(htblusers.name, '') AS uname, ISNULL(htblusers.username, '') AS username, ISNULL(htblusers.userdomain, '') AS userdomain, ISNULL(htblusers.userid, 0) AS userid, htblticket.ticketstateid, COUNT(htblticket.ticketid) AS Total FROM htblticket LEFT OUTER JOIN htblagents ON htblagents.agentid = htblticket.agentid LEFT OUTER JOIN htblusers ON htblusers.userid = htblagents.userid WHERE (htblticket.spam <> 1 OR htblticket.spam IS NULL) GROUP BY htblusers.name, htblusers.username, htblusers.userdomain, htblusers.userid, htblticket.ticketstateid ORDER BY uname, userid, htblticket.ticketstateid",
            "SELECT ISNULL(htblpriorities.name, '') AS uname, htblticket.priority, htblpriorities.color, htblticket.ticketstateid, COUNT(htblticket.ticketid) AS Total FROM htblticket LEFT OUTER JOIN htblpriorities ON htblpriorities.priority = htblticket.priority WHERE (htblticket.spam <> 1 OR htblticket.spam IS NULL) GROUP BY htblpriorities.name, htblticket.priority, htblpriorities.color, htblticket.ticketstateid ORDER BY htblticket.priority, htblticket.ticketstateid",
            "SELECT ISNULL(htbltickettypes.typename, '') AS uname, htblticket.tickettypeid, htbltickettypes.icon, htblticket.ticketstateid, COUNT(htblticket.ticketid) AS Total FROM htblticket LEFT OUTER JOIN htbltickettypes ON htbltickettypes.tickettypeid = htblticket.tickettypeid WHERE (htblticket.spam <> 1 OR htblticket.spam IS NULL) GROUP BY htbltickettypes.typename, htblticket.tickettypeid, htbltickettypes.icon, htblticket.ticketstateid ORDER BY htblticket.tickettypeid, htblticket.ticketstateid",
            "SELECT ISNULL(htblsource.name, '') AS uname, htblticket.sourceid, htblsource.icon, htblticket.ticketstateid, COUNT(htblticket.ticketid) AS Total FROM htblticket LEFT OUTER JOIN htblsource ON htblsource.sourceid = htblticket.sourceid WHERE (htblticket.spam <> 1 OR htblticket.spam IS NULL) GROUP BY htblsource.name, htblticket.sourceid, htblsource.icon, htblticket.ticketstateid ORDER BY htblticket.sourceid, htblticket.ticketstateid"
        };

        public static void Load(object sender, EventArgs e, ref HtmlForm WidgetForm, ref DataTable result, ref string title, ref DropDownList report, ref DataTable states, ref HiddenField excludestates, ref DataTable allstates, ref string statesstr)
        {
            BaseControl page = WidgetState.Of(WidgetForm);
            // The state is saved only when the posted report is one of the listed items.
            if (page.IsPostBack && report.Items.FindByValue(WidgetState.Posted(report) ?? "") != null)
            {
                WidgetState.Save(page, "report", WidgetState.Posted(report), "reporttitle", report.Items.FindByValue(WidgetState.Posted(report)).Text, "excludestates", excludestates.Value);
            }
            WidgetState.Select(report, WidgetState.Get(page, "report", "1"));
            excludestates.Value = WidgetState.Get(page, "excludestates", "");
            title = report.SelectedItem.Text;

            // Entries are compared as text against the state ids. An empty value splits into a
            // single "" entry, which matches no id, so nothing is excluded.
            List<string> excluded = new List<string>(excludestates.Value.Split(','));
            allstates = DB.ExecuteDataset("SELECT ticketstateid, color FROM htblticketstates ORDER BY ticketstateid");
            // Clone copies only the columns, so the rows imported below keep the id order of
            // allstates.
            states = allstates.Clone();
            foreach (DataRow row in allstates.Rows)
            {
                if (!excluded.Contains(row["ticketstateid"].ToString())) states.ImportRow(row);
            }
            List<string> included = new List<string>();
            foreach (DataRow row in states.Rows)
            {
                included.Add(row["ticketstateid"].ToString());
            }
            // Example: with states 1 to 5 and excludestates "3,5", statesstr is "1,2,4".
            statesstr = string.Join(",", included);

            // Report "1" runs Reports[0]. The loop goes backwards so that RemoveAt never shifts a
            // row it has not yet checked.
            result = DB.ExecuteDataset(Reports[int.Parse(report.SelectedValue) - 1]);
            for (int i = result.Rows.Count - 1; i >= 0; i--)
            {
                if (!included.Contains(result.Rows[i]["ticketstateid"].ToString())) result.Rows.RemoveAt(i);
            }
        }
    }
}
