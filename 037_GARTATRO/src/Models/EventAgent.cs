namespace GARTATRO.Models
{
	/// <summary>
	/// Model for an event agent
	/// </summary>
	public class EventAgent
	{
		// agent
		public Agent Agent { get; set; }

		// can edit event
		public bool CanEditEvent { get; set; }

		/// <summary>
		/// Links an agent to an event and records whether that agent may edit it.
		/// </summary>
		public EventAgent(Agent agent, bool canEditEvent)
		{
			Agent = agent;
			CanEditEvent = canEditEvent;
		}
	}
}
