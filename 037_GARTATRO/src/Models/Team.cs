using System.Collections.Generic;
using GARTATRO.Controllers;
using GARTATRO.Enums;

namespace GARTATRO.Models
{
    /// <summary>
    /// A model for helpdesk teams
    /// </summary>
    public class Team
    {
        //ID
        public int TeamID { get; set; }

        public string Name { get; set; }

        public string Color { get; set; }

        // agent id and the agent's role in the team
        public Dictionary<int, Webroles> Members { get; set; }

        // ids of the ticket types linked to the team
        public List<int> TicketTypes { get; set; }

        // diffrent language translations
        public Dictionary<Language, string> NameTranslations { get; set; }

        public Team Clone()
        {
            return (Team)MemberwiseClone();
        }

        // return the name translated depending of the language given or the current user.
        public string GetNameTranslation(Language? lang = null)
        {
            return TranslationController.Translate(NameTranslations, Name, lang);
        }
    }
}
