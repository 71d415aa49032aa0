using System;
using System.Collections.Generic;
using System.Data;

namespace GARTATRO
{
    /// <summary>
    /// Ticket lists of the user pages. A list reads the tickets as "Tickets": ID, UserID (the
    /// requester), Hidden (spam) and the ticket's own columns.
    /// </summary>
    public static class HelpdeskController
    {
        private const string TicketsSql = "SELECT htblticket.ticketid AS ID, htblticket.fromuserid AS UserID, ISNULL(htblticket.spam, 0) AS Hidden, htblticket.ticketid, htblticket.date, htblticket.subject, htblticket.tickettypeid, htblticket.ticketstateid FROM htblticket";

        /// <summary>
        /// The parts of a ticket list: [0] its condition on Tickets, to which a page adds
        /// "&amp;filter=name:value" for each @name the condition uses; [1] the columns (all of
        /// them when columns is null), with TOP top when top is not 0; [2] the order.
        /// </summary>
        public static string[] GetTicketTableData(int top, string where, string columns, string order)
        {
            return new[] { where, (top > 0 ? "TOP " + top + " " : "") + (columns ?? "*"), order };
        }

        /// <summary>
        /// The tickets of a list: filter is its condition with the filters' values (see
        /// GetTicketTableData); top, when not 0, is the most rows for columns that name none.
        /// </summary>
        public static DataTable GetTableData(int top, string filter, string columns, string order)
        {
            string[] parts = filter.Split(new[] { "&filter=" }, StringSplitOptions.None);
            List<IDbDataParameter> parameters = new List<IDbDataParameter>();
            for (int i = 1; i < parts.Length; i++)
            {
                int colon = parts[i].IndexOf(':');
                if (colon > 0)
                    parameters.Add(DB.NewDBParameter("@" + parts[i].Substring(0, colon), parts[i].Substring(colon + 1)));
            }
            return DB.ExecuteDataset("SELECT " + (top > 0 && !columns.StartsWith("TOP ") ? "TOP " + top + " " : "") + columns + " FROM (" + TicketsSql + ") Tickets WHERE " + parts[0] + " ORDER BY " + order, parameters.ToArray());
        }
    }
}
