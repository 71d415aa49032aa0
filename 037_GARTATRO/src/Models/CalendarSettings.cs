using System.Collections.Generic;

namespace GARTATRO.Models
{
    /// <summary>
    /// A user's calendar filters
    /// </summary>
    public class CalendarSettings
    {
        public int UserID { get; set; }

        // agents, teams and event types the user filtered on, by id
        public List<int> FilteredAgents { get; set; }

        public List<int> FilteredTeams { get; set; }

        public List<int> DisabledEventTypes { get; set; }

        public bool MyEventsOnly { get; set; }
    }
}
