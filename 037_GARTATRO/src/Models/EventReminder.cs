/*
 * Holds one reminder for an event: the event, its list of reminder kinds, a date, and either an ID
 * with a client or a due text. Constructors taking a single kind wrap it in a new one-item list,
 * so ReminderTypes is a list either way. TranslateReminderTypes turns that list into one
 * translated, comma-joined string and keeps it in ReminderTypeString.
 */
using System;
using System.Collections.Generic;

namespace GARTATRO.Models
{
	/// <summary>
	/// A model for event.reminders
	/// </summary>
	public class EventReminder
	{
		//ID
		public int ReminderID { get; set; }

		// event
		public Event Event { get; set; }

		// type of reminder
		public List<Enums.EventInfoType> ReminderTypes { get; set; }
		
		// current logged in user
		public Client User { get; set; }

		// datetime
		public DateTime Date { get; set; }

		// due string
		public string DueString { get; set; }

		// string containing all the reminder types
		public string ReminderTypeString { get; private set; }

		public EventReminder(int reminderId, Event @event, List<Enums.EventInfoType> reminderTypes, Client user, DateTime date)
		{
			ReminderID = reminderId;
			Event = @event;
			ReminderTypes = reminderTypes;
			User = user;
			Date = date;
		}

		public EventReminder(int reminderId, Event @event, Enums.EventInfoType reminderType, Client user, DateTime date)
		{
			List<Enums.EventInfoType> reminderTypes = new List<Enums.EventInfoType>();
			reminderTypes.Add(reminderType);
			
			ReminderID = reminderId;
			Event = @event;
			ReminderTypes = reminderTypes;
			User = user;
			Date = date;
		}

		/// <summary>
		/// Leaves ReminderID at 0 and User null.
		/// </summary>
		public EventReminder(Event @event, List<Enums.EventInfoType> reminderTypes, DateTime date, string dueString)
		{
			Event = @event;
			ReminderTypes = reminderTypes;
			DueString = dueString;
			Date = date;
		}

		public EventReminder(Event @event, Enums.EventInfoType reminderType, DateTime date, string dueString)
		{
			List<Enums.EventInfoType> reminderTypes = new List<Enums.EventInfoType>();
			reminderTypes.Add(reminderType);

			Event = @event;
			ReminderTypes = reminderTypes;
			DueString = dueString;
			Date = date;
		}
		
		public string TranslateReminderTypes()
		{
			// Reset first so a second call rebuilds the text instead of appending to the previous
			// result.
			ReminderTypeString = "";

			foreach (Enums.EventInfoType reminderType in ReminderTypes)
			{
				ReminderTypeString += Tr.Do(Enums.EventInfoTypeMethods.GetDescription(reminderType));
				ReminderTypeString += ", ";
			}

			// Strips the final separator, for example two kinds give "A, B, " and then "A, B".
			ReminderTypeString = ReminderTypeString.TrimEnd(new char[] { ',', ' ' });
			return ReminderTypeString;
		}
	}
}
