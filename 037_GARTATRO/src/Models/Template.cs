using System.Collections.Generic;
using GARTATRO.Controllers;
using GARTATRO.Enums;

namespace GARTATRO.Models
{
    /// <summary>
    /// A model for ticket text templates
    /// </summary>
    public class Template
    {
        //ID
        public int TemplateID { get; set; }

        public string Name { get; set; }

        public string Text { get; set; }

        public TemplateCategory Category { get; set; }

        // diffrent language translations
        public Dictionary<Language, string> NameTranslations { get; set; }

        public Template Clone()
        {
            return (Template)MemberwiseClone();
        }

        // return the name translated depending of the language given or the current user.
        public string GetNameTranslation(Language? lang = null)
        {
            return TranslationController.Translate(NameTranslations, Name, lang);
        }
    }
}
