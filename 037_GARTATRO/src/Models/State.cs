using System.Collections.Generic;
using GARTATRO.Controllers;
using GARTATRO.Enums;

namespace GARTATRO.Models
{
    /// <summary>
    /// A model for ticket states
    /// </summary>
    public class State
    {
        //ID
        public int StateID { get; set; }

        public string Name { get; set; }

        public string Color { get; set; }

        // state that takes the place of this one; 0 when none
        public int ReplacementID { get; set; }

        // the state new tickets get
        public bool IsDefault { get; set; }

        public bool AgentView { get; set; }

        public bool ClientView { get; set; }

        public bool ShowToClient { get; set; }

        // diffrent language translations
        public Dictionary<Language, string> NameTranslations { get; set; }

        public State Clone()
        {
            return (State)MemberwiseClone();
        }

        // return the name translated depending of the language given or the current user.
        public string GetNameTranslation(Language? lang = null)
        {
            return TranslationController.Translate(NameTranslations, Name, lang);
        }
    }
}
