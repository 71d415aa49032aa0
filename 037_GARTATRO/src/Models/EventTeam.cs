namespace GARTATRO.Models
{
	/// <summary>
	/// Model for an event team
	/// </summary>
	public class EventTeam
	{
		// team
		public Team Team { get; set; }

		// can edit event
		public bool CanEditEvent { get; set; }

		/// <summary>
		/// Links a team to an event and records whether its members may edit it.
		/// </summary>
		public EventTeam(Team team, bool canEditEvent)
		{
			Team = team;
			CanEditEvent = canEditEvent;
		}
	}
}
