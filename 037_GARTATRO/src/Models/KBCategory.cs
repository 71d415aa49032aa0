using System.Collections.Generic;
using GARTATRO.Controllers;
using GARTATRO.Enums;

namespace GARTATRO.Models
{
    /// <summary>
    /// A model for knowledgebase categories
    /// </summary>
    public class KBCategory
    {
        //ID
        public int KBCatergoryID { get; set; }

        public string Name { get; set; }

        public string Color { get; set; }

        // users who are not agents may read the category
        public bool UserAccess { get; set; }

        // teams that may read the category; true when the team may also edit it
        public Dictionary<int, bool> Teams { get; set; }

        public int ArticleCount { get; set; }

        // diffrent language translations
        public Dictionary<Language, string> NameTranslations { get; set; }

        public KBCategory Clone()
        {
            return (KBCategory)MemberwiseClone();
        }

        // return the name translated depending of the language given or the current user.
        public string GetNameTranslation(Language? lang = null)
        {
            return TranslationController.Translate(NameTranslations, Name, lang);
        }
    }
}
