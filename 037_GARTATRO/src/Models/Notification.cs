using System;

namespace GARTATRO.Models
{
    /// <summary>
    /// A model for a change on a ticket that an agent is told about
    /// </summary>
    public class Notification
    {
        // id of the ticket history entry
        public int HistoryID { get; set; }

        public int TicketID { get; set; }

        // kind of change
        public int TypeID { get; set; }

        // user who made the change
        public int UserID { get; set; }

        // name of that user
        public string Name { get; set; }

        public string Subject { get; set; }

        public DateTime Date { get; set; }
    }
}
