using System;
using System.Collections.Generic;

namespace GARTATRO.Models
{
    /// <summary>
    /// A reminder as the calendar page opens it: its types, its date and its event
    /// </summary>
    public class CalendarReminder
    {
        public CalendarEvent Event { get; set; }

        public List<Enums.EventInfoType> ReminderTypes { get; set; }

        public DateTime Date { get; set; }

        public CalendarReminder(EventReminder reminder)
        {
            Event = new CalendarEvent(reminder.Event);
            ReminderTypes = reminder.ReminderTypes;
            Date = reminder.Date;
        }
    }
}
