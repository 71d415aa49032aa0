using System;

namespace GARTATRO.Models
{
    /// <summary>
    /// An event as the calendar page opens it: the date to show and the title of its popup
    /// </summary>
    public class CalendarEvent
    {
        public int EventID { get; set; }

        public string Title { get; set; }

        public DateTime Start { get; set; }

        public CalendarEvent(Event ev)
        {
            EventID = ev.EventID;
            Title = ev.Title;
            Start = ev.Start;
        }
    }
}
