using System.Collections.Generic;
using GARTATRO.Controllers;
using GARTATRO.Enums;

namespace GARTATRO.Models
{
    /// <summary>
    /// A model for helpdesk custom fields; the type fields also hold their settings for one ticket type
    /// </summary>
    public class HDCustomField
    {
        //ID
        public int HDCustomFieldID { get; set; }

        public string Name { get; set; }

        public string LabelText { get; set; }

        public string Description { get; set; }

        public CustomFieldType Type { get; set; }

        // values of list type fields, by value id
        public Dictionary<int, CustomFieldValue> Values { get; set; }

        // id of the field's link to a ticket type (htbltickettypecustomfield); 0 for a field of no type
        public int TypeCustomFieldID { get; set; }

        public bool Required { get; set; }

        public bool RequiredOnClosing { get; set; }

        public bool AgentsOnly { get; set; }

        // field whose value shows this one; 0 when none
        public int ParentID { get; set; }

        // shown only through a value of another field
        public bool Linked { get; set; }

        // the field's value on a ticket, set by the pages that show it
        public string Data { get; set; }

        // diffrent language translations
        public Dictionary<Language, string> NameTranslations { get; set; }

        public Dictionary<Language, string> LabelTextTranslations { get; set; }

        public HDCustomField Clone()
        {
            // Values and the translations are shared with the clone, not copied.
            return (HDCustomField)MemberwiseClone();
        }

        // return the name translated depending of the language given or the current user.
        public string GetNameTranslation(Language? lang = null)
        {
            return TranslationController.Translate(NameTranslations, Name, lang);
        }

        public string GetLabelTextTranslation(Language? lang = null)
        {
            return TranslationController.Translate(LabelTextTranslations, LabelText, lang);
        }
    }
}
