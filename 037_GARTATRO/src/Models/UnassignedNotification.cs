using System;

namespace GARTATRO.Models
{
    /// <summary>
    /// A model for a ticket no agent is assigned to
    /// </summary>
    public class UnassignedNotification
    {
        public int TicketID { get; set; }

        public string Subject { get; set; }

        public DateTime Date { get; set; }

        // icon of the ticket type
        public string Icon { get; set; }

        public Priority Priority { get; set; }

        public TicketType TicketType { get; set; }
    }
}
