using System.Collections.Generic;
using GARTATRO.Controllers;
using GARTATRO.Enums;

namespace GARTATRO.Models
{
    /// <summary>
    /// A model for ticket types
    /// </summary>
    public class TicketType
    {
        //ID
        public int TicketTypeID { get; set; }

        public string Name { get; set; }

        // icon file name under helpdesk/icons
        public string Icon { get; set; }

        public string Color { get; set; }

        public bool Enabled { get; set; }

        // type that takes the place of this one; 0 when none
        public int ReplacementID { get; set; }

        public bool AgentView { get; set; }

        public bool ClientView { get; set; }

        public bool ShowToClient { get; set; }

        public bool Addccusers { get; set; }

        public bool Initialpriority { get; set; }

        // how the new ticket page shows the description
        public int Initialdescription { get; set; }

        // 1 shows the extra ticket options to everyone, 2 to agents only
        public int Extraticketoptions { get; set; }

        // the type's custom fields, by field id
        public Dictionary<int, HDCustomField> CustomFields { get; set; }

        // diffrent language translations
        public Dictionary<Language, string> NameTranslations { get; set; }

        public TicketType Clone()
        {
            // CustomFields and NameTranslations are shared with the clone, not copied.
            return (TicketType)MemberwiseClone();
        }

        // return the name translated depending of the language given or the current user.
        public string GetNameTranslation(Language? lang = null)
        {
            return TranslationController.Translate(NameTranslations, Name, lang);
        }
    }
}
