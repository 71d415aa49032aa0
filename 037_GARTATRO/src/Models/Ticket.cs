namespace GARTATRO.Models
{
    /// <summary>
    /// A model for a helpdesk ticket
    /// </summary>
    public class Ticket
    {
        public int TicketID { get; set; }

        public string Subject { get; set; }
    }
}
