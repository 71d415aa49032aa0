using System.Collections.Generic;
using GARTATRO.Controllers;
using GARTATRO.Enums;

namespace GARTATRO.Models
{
    /// <summary>
    /// A model for ticket sources
    /// </summary>
    public class HDSource
    {
        //ID
        public int SourceID { get; set; }

        public string Name { get; set; }

        public string Icon { get; set; }

        // diffrent language translations
        public Dictionary<Language, string> NameTranslations { get; set; }

        public HDSource Clone()
        {
            return (HDSource)MemberwiseClone();
        }

        // return the name translated depending of the language given or the current user.
        public string GetNameTranslation(Language? lang = null)
        {
            return TranslationController.Translate(NameTranslations, Name, lang);
        }
    }
}
