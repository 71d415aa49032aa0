using System.Collections.Generic;
using GARTATRO.Controllers;
using GARTATRO.Enums;

namespace GARTATRO.Models
{
    /// <summary>
    /// A model for ticket priorities
    /// </summary>
    public class Priority
    {
        //ID
        public int PriorityID { get; set; }

        public string Name { get; set; }

        public string Color { get; set; }

        // diffrent language translations
        public Dictionary<Language, string> NameTranslations { get; set; }

        public Priority Clone()
        {
            return (Priority)MemberwiseClone();
        }

        // return the name translated depending of the language given or the current user.
        public string GetNameTranslation(Language? lang = null)
        {
            return TranslationController.Translate(NameTranslations, Name, lang);
        }
    }
}
