using System;
using System.Collections.Generic;
using GARTATRO.Controllers;
using GARTATRO.Enums;

namespace GARTATRO.Models
{
    /// <summary>
    /// A model for knowledgebase articles
    /// </summary>
    public class KBArticle
    {
        //ID
        public int KBArticleID { get; set; }

        public string Name { get; set; }

        public string Message { get; set; }

        public KBCategory Category { get; set; }

        public DateTime Added { get; set; }

        public DateTime Altered { get; set; }

        // user ids
        public int CreatedBy { get; set; }

        public int AlteredBy { get; set; }

        // the name with the search words marked, or "" outside a search
        public string HighlightName { get; set; }

        /// <summary>The message with the search words marked; "" outside a search.</summary>
        public string Highlight { get; set; } = "";

        // diffrent language translations
        public Dictionary<Language, string> NameTranslations { get; set; }

        public KBArticle Clone()
        {
            return (KBArticle)MemberwiseClone();
        }

        // return the name translated depending of the language given or the current user.
        public string GetNameTranslation(Language? lang = null)
        {
            return TranslationController.Translate(NameTranslations, Name, lang);
        }
    }
}
