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

        // what the bell's text names (js/Ralvorix.js.aspx): the state, type, priority, team, agent or
        // custom field of the change
        public string ActionName { get; set; }

        // with ActionName: the state's style, the type's icon file, the priority's or team's colour;
        // the follow up flag's colour
        public string IconColor { get; set; }

        // the change's extra value (htblhistory.action): the deadline, task, SLA, time worked or the
        // number of the ticket duplicated from or to
        public string Action { get; set; }

        // the change's extra number (htblhistory.type): the kind of subscription, the follow up's days
        public int? Type { get; set; }
    }
}
