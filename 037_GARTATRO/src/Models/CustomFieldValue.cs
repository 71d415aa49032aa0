using System.Collections.Generic;

namespace GARTATRO.Models
{
    /// <summary>
    /// A model for one value of a list type custom field
    /// </summary>
    public class CustomFieldValue
    {
        //ID
        public int CustomFieldValueID { get; set; }

        // the value's text
        public string Name { get; set; }

        // colors shown beside the value
        public string Color1 { get; set; }

        public string Color2 { get; set; }

        // fields of the ticket type that show when this value is chosen, by field id
        public Dictionary<int, HDCustomField> LinkedFields { get; set; }
    }
}
