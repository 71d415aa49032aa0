/*
 * Counts the signed-in agent's open, non-spam tickets per state for the tickets widget. The type
 * can be "1" (assigned to the agent) or "2" (the agent's teams). A valid posted type is saved, and
 * each row gets a color style from the ticket state.
 */
using System;
using System.Data;
using System.Web.UI.HtmlControls;

namespace GARTATRO.Widgets
{
    /// <summary>
    /// The agent's open tickets counted per state: type "1" the tickets assigned to the agent,
    /// type "2" the tickets of the agent's teams. The edit panel posts the type as "type".
    /// </summary>
    public static class Tickets
    {
        public static void Load(object sender, EventArgs e, ref HtmlForm WidgetForm, ref string title, ref string type, ref DataTable data)
        {
            BaseControl page = WidgetState.Of(WidgetForm);
            string posted = page.Request.Form["type"];
            // Only "1" and "2" are saved; any other posted value is ignored.
            if (page.IsPostBack && (posted == "1" || posted == "2"))
            {
                WidgetState.Save(page, "type", posted);
            }
            // Any stored value other than "2", including the default passed in, gives "1".
            type = WidgetState.Get(page, "type", type) == "2" ? "2" : "1";
            title = type == "1" ? Tr.Do("My assigned tickets") : Tr.Do("My teams' tickets");

            // With IN, a ticket that sits on two of the agent's teams is still counted once.
            string tickets = type == "1" ? "htblticket.agentid = @p1"
                : "htblticket.ticketid IN (SELECT htblticketteam.ticketid FROM htblticketteam INNER JOIN htblagentteam ON htblagentteam.teamid = htblticketteam.teamid WHERE htblagentteam.agentid = @p1)";
            // State 1 is left out. The inner join drops tickets whose state is not in the states
            // table, and states without tickets give no row.
            data = DB.ExecuteDataset("SELECT htblticketstates.ticketstateid, htblticketstates.statename, COUNT(htblticket.ticketid) AS amount FROM htblticket INNER JOIN htblticketstates ON htblticketstates.ticketstateid = htblticket.ticketstateid WHERE " + tickets +
                " AND htblticket.ticketstateid <> 1 AND (htblticket.spam <> 1 OR htblticket.spam IS NULL) GROUP BY htblticketstates.ticketstateid, htblticketstates.statename ORDER BY htblticketstates.ticketstateid",
                DB.NewDBParameter("@p1", User.Current().AgentID));
            data.Columns.Add("color");
            foreach (DataRow row in data.Rows)
            {
                // The trailing ";" lets the page write the style straight into a style attribute.
                row["color"] = WS.HelpdeskActions.GetTicketStateStyle(row["ticketstateid"].ToString()) + ";";
            }
        }
    }
}
