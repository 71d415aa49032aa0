using System;
using System.Collections.Generic;
using System.Linq;
using GARTATRO.Controllers;
using GARTATRO.Enums;

namespace GARTATRO.Models
{
	/// <summary>
	/// A model for events
	/// </summary>
	public class Event
	{
		//ID
		public int EventID { get; set; }

		// title of the event
		public string Title { get; set; }

		// start date
		public DateTime Start { get; set; }

		// end date
		public DateTime End { get; set; }

		// event description
		public string Description { get; set; }

		// is this an all day event
		public bool IsAllDay { get; set; }

		// if this event is for a ticket
		public int TicketID { get; set; }

		public string Subject { get; set; }

		public EventType EventType { get; set; }

		public bool IsRepeating { get; set; }

		/// <summary>
		/// True once End lies at or before DateTime.Now, using local time.
		/// </summary>
		public bool IsPassed
		{
			get
			{
				if (End <= DateTime.Now)
				{
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// Zero TicketID means no linked ticket; any other value, negative included, counts as a
		/// ticket event.
		/// </summary>
		public bool IsTicketEvent
		{
			get
			{
				if (TicketID != 0)
				{
					return true;
				}
				return false;
			}
		}

		// a dictionary of agents connected to the event
		public Dictionary<int, EventAgent> Agents { get; protected set; }

		// a dictionary of teams connected to the event
		public Dictionary<int, EventTeam> Teams { get; protected set; }

		// event creator
		public Agent Creator { get; set; }

		// is this event public or private
		public bool IsPublic { get; set; }

		// time of reminder
		public int ReminderTime { get; set; }

		// is the event deleted
		public bool Deleted { get; set; }

		// repeat type, Daily Weekly Monthly Yearly
		public Enums.Period RepeatType { get; set; }

		// number of repeated events if the endtype is Occurences
		public int Occurences { get; set; }

		// end type of the repeating event
		// 1 No end date
		// 2 Occurences
		// 3 Enddate
		public int EndType { get; set; }

		// date, the repeating event should end at if endtype RepeatEndDate is set
		public DateTime RepeatEndDate { get; set; }

		// number of intervals the repeating event should occurr
		// for instance 3 (days), 1 (week), 2 (months), 3 (years)
		public int Amount { get; set; }

		// weekday numbers for Weekly events, 
		// 0=sunday, 1=monday etc.
		public List<DayOfWeek> WeekDays { get; set; }

		// set if monthly repeating is on 'days of month' or on the weekday (for instance the third monday)
		public bool ByDayOfMonth { get; set; }

		// day of month for calculation of repeating events with ByDayOfMonth attribute set and interval monthly
		// for instance day #10 of the month
		public int DayOfMonth { get; set; }

		// week number for calculation of repeating events with ByDayOfMonth attribute not set and interval monthly
		// for instance the third week
		public int WeekNumber { get; set; }

		// weekday for calculation of repeating events with ByDayOfMonth attribute not set and interval monthly
		// for instance the third monday (monday is the weekday)
		public DayOfWeek Weekday { get; set; }

		/// <summary>
		/// Built fresh on every read, so it follows the current user's language and date format.
		/// </summary>
		public string Summary
		{
			get
			{
				return GetRepeatSummary();
			}
		}

		/// <summary>
		/// Full constructor with the recurrence fields placed before reminderTime and deleted.
		/// </summary>
		public Event(int eventId, string title, DateTime start, DateTime end, string description, bool isAllDay, int ticketId, string subject,
			EventType eventType, bool isPublic, bool isRepeating, Dictionary<int, EventAgent> agents,
			Dictionary<int, EventTeam> teams, Agent creator, Enums.Period repeatType, int occurences,
			int endType, DateTime repeatEndDate, int amount, List<DayOfWeek> weekDays, bool byDayOfMonth,
			int dayOfMonth, int weekNumber, DayOfWeek weekday, int reminderTime, bool deleted)
		{
			EventID = eventId;
			Title = title;
			Start = start;
			End = end;
			Description = description;
			IsAllDay = isAllDay;
			TicketID = ticketId;
			Subject = subject;
			EventType = eventType;
			IsRepeating = isRepeating;
			Agents = agents;
			Teams = teams;
			Creator = creator;
			RepeatType = repeatType;
			Occurences = occurences;
			EndType = endType;
			RepeatEndDate = repeatEndDate;
			Amount = amount;
			WeekDays = weekDays;
			ByDayOfMonth = byDayOfMonth;
			DayOfMonth = dayOfMonth;
			WeekNumber = weekNumber;
			Weekday = weekday;
			IsPublic = isPublic;
			ReminderTime = reminderTime;
			Deleted = deleted;
		}
		/// <summary>
		/// Constructor for events without recurrence data; the repeat fields keep their defaults,
		/// so WeekDays stays null.
		/// </summary>
		public Event(int eventId, string title, DateTime start, DateTime end, string description, bool isAllDay, int ticketId, string subject,
			EventType eventType, bool isPublic, bool isRepeating, Dictionary<int, EventAgent> agents,
			Dictionary<int, EventTeam> teams, Agent creator, int reminderTime, bool deleted)
		{
			EventID = eventId;
			Title = title;
			Start = start;
			End = end;
			Description = description;
			IsAllDay = isAllDay;
			TicketID = ticketId;
			Subject = subject;
			EventType = eventType;
			IsRepeating = isRepeating;
			Agents = agents;
			Teams = teams;
			Creator = creator;
			IsPublic = isPublic;
			ReminderTime = reminderTime;
			Deleted = deleted;
		}

		/// <summary>
		/// Same fields as the first full constructor, but with isPublic, reminderTime and deleted
		/// placed before the recurrence arguments; Clone relies on this order.
		/// </summary>
		public Event(int eventId,
			string title,
			DateTime start,
			DateTime end,
			string description,
			bool isAllDay, 
			int ticketId,
			string subject,
			EventType eventType,
			bool isRepeating,
			Dictionary<int, EventAgent> agents,
			Dictionary<int, EventTeam> teams,
			Agent creator,
			bool isPublic,
			int reminderTime,
			bool deleted,
			Enums.Period repeatType, 
			int occurences,
			int endType,
			DateTime repeatEndDate,
			int amount, 
			List<DayOfWeek> weekDays, 
			bool byDayOfMonth, 
			int dayOfMonth, 
			int weekNumber, 
			DayOfWeek weekday)
		{
			EventID = eventId;
			Title = title;
			Start = start;
			End = end;
			Description = description;
			IsAllDay = isAllDay;
			TicketID = ticketId;
			Subject = subject;
			EventType = eventType;
			IsRepeating = isRepeating;
			Agents = agents;
			Teams = teams;
			Creator = creator;
			IsPublic = isPublic;
			ReminderTime = reminderTime;
			Deleted = deleted;
			RepeatType = repeatType;
			Occurences = occurences;
			EndType = endType;
			RepeatEndDate = repeatEndDate;
			Amount = amount;
			WeekDays = weekDays;
			ByDayOfMonth = byDayOfMonth;
			DayOfMonth = dayOfMonth;
			WeekNumber = weekNumber;
			Weekday = weekday;
		}

		public Event Clone()
		{
			// Shallow copy: Agents, Teams, Creator, EventType and WeekDays are shared references,
			// so changing them on the clone also changes the original.
			var _event = new Event(EventID, Title, Start, End, Description, IsAllDay, TicketID, Subject, EventType, IsRepeating, Agents, Teams, Creator, IsPublic, ReminderTime, Deleted, RepeatType, Occurences, EndType, RepeatEndDate, Amount, WeekDays, ByDayOfMonth, DayOfMonth, WeekNumber, Weekday);
			return _event;
		}

		/// <summary>
		/// Gives Start for a single event; for a repeating one, the latest occurrence the
		/// controller computes for its RepeatType. Returns null if RepeatType matches no case.
		/// </summary>
		internal DateTime? GetNextOccurrenceDate()
		{
			DateTime? occurence = null;

			if (IsRepeating)
			{
				switch (RepeatType)
				{
					case Enums.Period.Daily: // repeat type: Daily
						occurence = EventController.GetLatestOccurenceDaily(this, null);
						break;
					case Enums.Period.Weekly: // repeat type: Weekly
						occurence = EventController.GetLatestOccurenceWeekly(this, null);
						break;
					case Enums.Period.Monthly: // repeat type: Monthly
						// Monthly rules work either by day number (for example day 10) or by
						// weekday position (for example the third Monday).
						if (ByDayOfMonth)
						{
							occurence = EventController.GetLatestOccurenceMonthly(this, null);
						}
						else
						{
							occurence = EventController.GetLatestOccurenceMonthlyByWeekday(this, null);
						}
						break;
					case Enums.Period.Yearly: // repeat type: Yearly
						occurence = EventController.GetLatestOccurenceYearly(this, null);
						break;
				}
			}
			else
			{
				occurence = Start;
			}

			return occurence;
		}

		/// <summary>
		/// Builds a text such as "Every 2 weeks on Monday, Friday , 5 times". Returns an empty
		/// string for events that do not repeat.
		/// </summary>
		public string GetRepeatSummary()
		{
			string repeatNote = "";
			
			if (IsRepeating)
			{
				// An Amount of 1 uses the single word form ("Weekly on"); any other value,
				// including 0, gives "Every N" plus a plural unit.
				if (Amount == 1)
				{
					switch (RepeatType)
					{
						case Period.Weekly:
							repeatNote = Tr.Do("Weekly on") + " ";
							break;
						case Period.Monthly:
							repeatNote = Tr.Do("Monthly") + " ";
							break;
						case Period.Yearly:
							repeatNote = Tr.Do("Yearly") + " ";
							break;
						// Any RepeatType other than Weekly, Monthly or Yearly is worded as daily.
						default:
							repeatNote = Tr.Do("Daily") + " ";
							break;
					}
				}
				else
				{
					repeatNote = Tr.Do("Every") + " " + Amount + " ";

					switch (RepeatType)
					{
						case Period.Weekly:
							repeatNote += Tr.Do("weeks on") + " ";
							break;
						case Period.Monthly:
							repeatNote += Tr.Do("months");
							break;
						case Period.Yearly:
							repeatNote += Tr.Do("years");
							break;
						default:
							repeatNote += Tr.Do("days");
							break;
					}
				}

				// Days are listed Monday to Sunday whatever order WeekDays holds. WeekDays must
				// not be null here.
				if (RepeatType == Period.Weekly)
				{
					var days = "";
					var counter = 0;
					if (WeekDays.Contains(DayOfWeek.Monday))
					{
						days += Tr.Do("Monday");
						counter++;
					}
					if (WeekDays.Contains(DayOfWeek.Tuesday))
					{
						if (days != "") { days += ", "; }
						days += Tr.Do("Tuesday");
						counter++;
					}
					if (WeekDays.Contains(DayOfWeek.Wednesday))
					{
						if (days != "") { days += ", "; }
						days += Tr.Do("Wednesday");
						counter++;
					}
					if (WeekDays.Contains(DayOfWeek.Thursday))
					{
						if (days != "") { days += ", "; }
						days += Tr.Do("Thursday");
						counter++;
					}
					if (WeekDays.Contains(DayOfWeek.Friday))
					{
						if (days != "") { days += ", "; }
						days += Tr.Do("Friday");
						counter++;
					}
					if (WeekDays.Contains(DayOfWeek.Saturday))
					{
						if (days != "") { days += ", "; }
						days += Tr.Do("Saturday");
						counter++;
					}
					if (WeekDays.Contains(DayOfWeek.Sunday))
					{
						if (days != "") { days += ", "; }
						
						days += Tr.Do("Sunday");
						counter++;
					}
					// With no day or all seven days selected, "all days" replaces the list. No
					// trailing space is added here, unlike the list branch.
					if (days == "" || counter == 7)
					{ // nothing selected or even all days, add 'all days'
						repeatNote += Tr.Do("all days");
					}
					else
					{
						repeatNote += days + " ";
					}
				} else if (RepeatType == Period.Monthly)
				{
					if (!ByDayOfMonth)
					{
						repeatNote += " " + Tr.Do("on the") + " ";

						// 5 means the last week of the month. Any value outside 2 to 5 reads as
						// "first".
						switch (WeekNumber)
						{
							case 2:
								repeatNote += Tr.Do("second");
								break;
							case 3:
								repeatNote += Tr.Do("third");
								break;
							case 4:
								repeatNote += Tr.Do("fourth");
								break;
							case 5:
								repeatNote += Tr.Do("last");
								break;
							default:
								repeatNote += Tr.Do("first");
								break;
						}
						repeatNote += " ";

						// Weekday values outside Tuesday to Sunday fall back to Monday.
						switch (Weekday)
						{
							case DayOfWeek.Tuesday:
								repeatNote += Tr.Do("Tuesday");
								break;
							case DayOfWeek.Wednesday:
								repeatNote += Tr.Do("Wednesday");
								break;
							case DayOfWeek.Thursday:
								repeatNote += Tr.Do("Thursday");
								break;
							case DayOfWeek.Friday:
								repeatNote += Tr.Do("Friday");
								break;
							case DayOfWeek.Saturday:
								repeatNote += Tr.Do("Saturday");
								break;
							case DayOfWeek.Sunday:
								repeatNote += Tr.Do("Sunday");
								break;
							default:
								repeatNote += Tr.Do("Monday");
								break;
						}
					}
					else
					{
						repeatNote = repeatNote + Tr.Do("on day") + " " + DayOfMonth;
					}
				}

				// EndType 1 (no end date) and any unknown value add no ending clause.
				if (EndType == 2)
				{ // nr of occurences
					repeatNote = repeatNote + ", " + Occurences + " " + Tr.Do("times");
				}
				else if (EndType == 3)
				{ // repeats ends on specific date
					// Uses a date-only format for all-day events and a date-and-time format
					// otherwise, both taken from the current user.
					repeatNote = repeatNote + ", " + Tr.Do("until") + " " + RepeatEndDate.ToString(IsAllDay ? User.Current().DateFormat : User.Current().DateFormatTime);
				}
			}

			return repeatNote;
		}

		/// <summary>
		/// These four ShouldSerialize methods tell Newtonsoft.Json to always leave the linked
		/// objects out of the JSON.
		/// </summary>
		public bool ShouldSerializeAgents()
		{
			return false;
		}
		public bool ShouldSerializeTeams()
		{
			return false;
		}
		public bool ShouldSerializeCreator()
		{
			return false;
		}
		public bool ShouldSerializeEventType()
		{
			return false;
		}
	}
}
