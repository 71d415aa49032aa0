using System.Collections.Generic;
using GARTATRO.Controllers;
using GARTATRO.Enums;

namespace GARTATRO.Models
{
    /// <summary>
    /// A model for helpdesk keyboard shortcuts
    /// </summary>
    public class HDShortcut
    {
        //ID
        public int ShortcutID { get; set; }

        // the key as shown
        public string Key { get; set; }

        // the key code the script listens for
        public string Code { get; set; }

        // what the shortcut does
        public string Effect { get; set; }

        // diffrent language translations
        public Dictionary<Language, string> EffectTranslations { get; set; }

        public HDShortcut Clone()
        {
            return (HDShortcut)MemberwiseClone();
        }

        // return the effect translated depending of the language given or the current user.
        public string GetEffectTranslation(Language? lang = null)
        {
            return TranslationController.Translate(EffectTranslations, Effect, lang);
        }
    }
}
