using System.Collections.Generic;
using GARTATRO.Controllers;
using GARTATRO.Enums;

namespace GARTATRO.Models
{
    /// <summary>
    /// A model for helpdesk news items
    /// </summary>
    public class News
    {
        //ID
        public int NewsID { get; set; }

        public bool Enabled { get; set; }

        // picks the icon images/p{Type}.png; 5 shows none
        public int Type { get; set; }

        // the news text (html)
        public string Text { get; set; }

        // diffrent language translations
        public Dictionary<Language, string> TextTranslations { get; set; }

        public News Clone()
        {
            return (News)MemberwiseClone();
        }

        // return the text translated depending of the language given or the current user.
        public string GetTextTranslation(Language? lang = null)
        {
            return TranslationController.Translate(TextTranslations, Text, lang);
        }
    }
}
