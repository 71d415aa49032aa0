using System.Collections.Generic;

namespace GARTATRO.Models
{
    /// <summary>
    /// A model for helpdesk agents: a user (Client) with an agent id and teams
    /// </summary>
    public class Agent : Client
    {
        //ID
        public int AgentID { get; set; }

        // inactive agents keep their tickets but cannot sign in as agent
        public bool Active { get; set; }

        // teams the agent belongs to, by team id
        public Dictionary<int, Team> Teams { get; set; }

        public new Agent Clone()
        {
            // Teams is shared with the clone, not copied.
            return (Agent)MemberwiseClone();
        }
    }
}
