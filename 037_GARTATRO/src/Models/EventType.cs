using System.Collections.Generic;
using GARTATRO.Enums;

namespace GARTATRO.Models
{
	/// <summary>
	/// A model for event types
	/// </summary>
	public class EventType
	{
		//ID
		public int EventTypeID { get; set; }

		// name of the type
		public string Name { get; set; }

		// is this type only there if agents are involved (ie. meeting, interview, lunch etc.)
		public bool IsAgentAvailable { get; set; }

		// is this a default event types (can not be deleted)
		public bool IsDefault { get; set; }

		// color of the type
		public string Color { get; set; }

		// diffrent language translations
		public Dictionary<Language, string> NameTranslations { get; set; }

		public EventType(int eventTypeId, string name, bool isAgentAvailable, bool isDefault, string color, Dictionary<Language, string> nameTranslations)
		{
			EventTypeID = eventTypeId;
			Name = name;
			IsAgentAvailable = isAgentAvailable;
			IsDefault = isDefault;
			Color = color;
			NameTranslations = nameTranslations;
		}

		public EventType Clone()
		{
			// The NameTranslations dictionary is shared with the clone, not copied.
			EventType eventType = new EventType(EventTypeID, Name, IsAgentAvailable, IsDefault, Color, NameTranslations);

			return eventType;
		}

		// return the name translated depending of the language given or the current user.
		public string GetNameTranslation(Language? lang = null)
		{
			// An explicit language wins; otherwise the current user's language is used.
			var language = (lang != null) ? (Language)lang : User.Current().Lang;

			// Falls back to Name when the language has no translation. NameTranslations must not
			// be null.
			if (NameTranslations.ContainsKey(language))
			{
				return NameTranslations[language];
			}
			else
			{
				return Name;
			}
		}
	}
}
