/*
 * Loads custom fields with their values and translated names and labels, and builds
 * per-ticket-type and per-ticket views of them. Load reads straight from the database, while the
 * other lookups start from the HDCustomField cache or from a cached ticket type's CustomFields.
 * LoadTypeCustomFields clones cached fields, adds the type's settings and links values to the
 * fields they show. Ticket reads run GetTicketData once and pass each field to WithData, which
 * returns a clone carrying the ticket's value, so the cached objects hold no ticket data.
 */
using GARTATRO.Enums;
using GARTATRO.Models;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace GARTATRO.Controllers
{
    public static class HDCustomFieldController
    {
        /// <summary>
        /// Retreives custom fields and their values from database: all, or the one with the given id
        /// </summary>
        internal static Dictionary<int, HDCustomField> Load(int? id = null)
        {
            // The id becomes 0 when null, so a parameter is always supplied even though the query
            // only names @id when an id is given: Load() reads every field, Load(5) only fieldid
            // 5.
            IDbDataParameter prm = Database.NewDBParameter("@id", id ?? 0);
            DataTable rows = Database.ExecuteDataset("SELECT fieldid, name, labeltext, description, [type] FROM htblcustomfields" + (id == null ? "" : " WHERE fieldid = @id") + " ORDER BY name", true, prm);
            // Values use the same optional id filter as the fields, so a single-field load brings
            // only that field's values; this query gets its own parameter object rather than prm.
            DataTable values = Database.ExecuteDataset("SELECT fieldvalueid, fieldid, value, color, color2 FROM htblcustomfieldvalues" + (id == null ? "" : " WHERE fieldid = @id") + " ORDER BY fieldvalueid", true, Database.NewDBParameter("@id", id ?? 0));
            var names = TranslationController.LoadTranslations("htblcustomfieldsLang", "fieldid", "name", id);
            var labels = TranslationController.LoadTranslations("htblcustomfieldsLang", "fieldid", "labeltext", id);
            Dictionary<int, HDCustomField> fields = new Dictionary<int, HDCustomField>();
            foreach (DataRow row in rows.Rows)
            {
                HDCustomField field = new HDCustomField
                {
                    HDCustomFieldID = Utils.FixDbNull<int>(row["fieldid"]),
                    Name = Utils.FixDbNull<string>(row["name"]),
                    LabelText = Utils.FixDbNull<string>(row["labeltext"]),
                    Description = Utils.FixDbNull<string>(row["description"]),
                    Type = (CustomFieldType)Utils.FixDbNull<int>(row["type"])
                };
                field.NameTranslations = TranslationController.Of(names, field.HDCustomFieldID);
                field.LabelTextTranslations = TranslationController.Of(labels, field.HDCustomFieldID);
                // For each field the whole value table is scanned and rows with its id are kept,
                // keyed by fieldvalueid, so a repeated fieldvalueid within one field makes
                // ToDictionary throw; a null value or colour becomes an empty string.
                field.Values = values.AsEnumerable().Where(v => Utils.FixDbNull<int>(v["fieldid"]) == field.HDCustomFieldID).ToDictionary(v => Utils.FixDbNull<int>(v["fieldvalueid"]), v => new CustomFieldValue
                {
                    CustomFieldValueID = Utils.FixDbNull<int>(v["fieldvalueid"]),
                    Name = Utils.FixDbNull<string>(v["value"]) ?? "",
                    Color1 = Utils.FixDbNull<string>(v["color"]) ?? "",
                    Color2 = Utils.FixDbNull<string>(v["color2"]) ?? ""
                });
                // The indexer rather than Add keeps the last row if a fieldid occurs twice.
                fields[field.HDCustomFieldID] = field;
            }
            return fields;
        }

        /// <summary>
        /// Builds the custom fields of one ticket type, with the type's settings, from the cached fields.
        /// Each value gets the type's fields it shows when chosen.
        /// </summary>
        internal static Dictionary<int, HDCustomField> LoadTypeCustomFields(int typeId)
        {
            Dictionary<int, HDCustomField> cached = CacheController.GetCached<HDCustomField>(CacheItem.HDCustomField);
            // The LEFT JOIN gives one row per type field and value link, so a field repeats once
            // per linked value and has a null value id when it has none; rows come in orderindex
            // order.
            DataTable rows = Database.ExecuteDataset(@"SELECT htbltickettypecustomfield.fieldid, htbltickettypecustomfield.tickettypecustomfieldid, htbltickettypecustomfield.requiredOnCreation,
                htbltickettypecustomfield.requiredOnClosing, htbltickettypecustomfield.agentOnly, htbltickettypecustomfield.parentfieldid, htbltickettypecustomfield.linked, htblcustomfieldvaluelinks.fieldvalueid
                FROM htbltickettypecustomfield LEFT JOIN htblcustomfieldvaluelinks ON htblcustomfieldvaluelinks.fieldid = htbltickettypecustomfield.tickettypecustomfieldid
                WHERE htbltickettypecustomfield.tickettypeid = @typeid ORDER BY htbltickettypecustomfield.orderindex", true, Database.NewDBParameter("@typeid", typeId));
            Dictionary<int, HDCustomField> fields = new Dictionary<int, HDCustomField>();
            foreach (DataRow row in rows.Rows)
            {
                int fieldId = Utils.FixDbNull<int>(row["fieldid"]);
                // Repeated join rows for a field already built are skipped, as are type fields
                // whose field is not in the cache.
                if (fields.ContainsKey(fieldId) || !cached.ContainsKey(fieldId))
                    continue;
                // The clone's Values are rebuilt below with new CustomFieldValue objects and empty
                // LinkedFields, so the links added in the second pass land only on these copies,
                // not on the cached field's values.
                HDCustomField field = cached[fieldId].Clone();
                field.TypeCustomFieldID = Utils.FixDbNull<int>(row["tickettypecustomfieldid"]);
                field.Required = Utils.FixDbNull<bool>(row["requiredOnCreation"]);
                field.RequiredOnClosing = Utils.FixDbNull<bool>(row["requiredOnClosing"]);
                field.AgentsOnly = Utils.FixDbNull<bool>(row["agentOnly"]);
                field.ParentID = Utils.FixDbNull<int>(row["parentfieldid"]);
                field.Linked = Utils.FixDbNull<bool>(row["linked"]);
                field.Values = field.Values.ToDictionary(v => v.Key, v => new CustomFieldValue { CustomFieldValueID = v.Value.CustomFieldValueID, Name = v.Value.Name, Color1 = v.Value.Color1, Color2 = v.Value.Color2, LinkedFields = new Dictionary<int, HDCustomField>() });
                fields.Add(fieldId, field);
            }
            // A row with a value id links its field to the type field that owns that value.
            foreach (DataRow row in rows.Rows)
            {
                int fieldId = Utils.FixDbNull<int>(row["fieldid"]);
                // A value id of 0 marks a row with no link, and the linking field must be one kept
                // in the first pass.
                int valueId = Utils.FixDbNull<int>(row["fieldvalueid"]);
                if (valueId == 0 || !fields.ContainsKey(fieldId))
                    continue;
                // Every type field owning the value gets the linking field under its id: if field
                // 7's row carries value id 12 and field 3 has value 12, field 3's value 12 gets
                // field 7, the same object held in the result.
                foreach (HDCustomField owner in fields.Values.Where(f => f.Values.ContainsKey(valueId)))
                    owner.Values[valueId].LinkedFields[fieldId] = fields[fieldId];
            }
            return fields;
        }

        /// <summary>
        /// The custom field types that can be chosen for a field
        /// </summary>
        public static DataTable LoadCustomFieldTypes()
        {
            return Database.ExecuteDataset("SELECT typeid, typename FROM htblcustomfieldtypes ORDER BY typeid", true);
        }

        public static bool ExistsInCache(int id)
        {
            return CacheController.GetCached<HDCustomField>(CacheItem.HDCustomField).ContainsKey(id);
        }

        /// <summary>
        /// Gets copies of all cached custom fields - Call this if you want to read the values
        /// </summary>
        public static Dictionary<int, HDCustomField> GetClonedCachedCustomFields()
        {
            return CacheController.GetCloned<HDCustomField>(CacheItem.HDCustomField, f => f.Clone());
        }

        /// <summary>
        /// The cached custom fields of a ticket type, or none for an unknown type
        /// </summary>
        public static Dictionary<int, HDCustomField> GetCachedTypeCustomFields(int typeId)
        {
            TicketType type = TicketTypeController.GetCachedTicketType(typeId);
            // A known type returns its own CustomFields dictionary, not a copy, so callers that
            // change fields clone them first, as WithData does.
            return type == null ? new Dictionary<int, HDCustomField>() : type.CustomFields;
        }

        /// <summary>
        /// Copies of the ticket type's custom fields, each with its value on the ticket in Data ("" when none)
        /// </summary>
        public static Dictionary<int, HDCustomField> GetTicketCustomFields(int ticketId, int typeId)
        {
            Dictionary<int, string> data = GetTicketData(ticketId);
            // The ticket's values are read once, then every type field is cloned with its value,
            // or an empty string when the ticket has none.
            return GetCachedTypeCustomFields(typeId).ToDictionary(f => f.Key, f => WithData(f.Value, data));
        }

        /// <summary>
        /// Copies of the custom fields filled in on the ticket that are not fields of its ticket type, with their values
        /// </summary>
        public static Dictionary<int, HDCustomField> GetIndependantCustomFields(int ticketId, int typeId)
        {
            Dictionary<int, string> data = GetTicketData(ticketId);
            Dictionary<int, HDCustomField> typeFields = GetCachedTypeCustomFields(typeId);
            Dictionary<int, HDCustomField> cached = CacheController.GetCached<HDCustomField>(CacheItem.HDCustomField);
            // Kept are ids with data on the ticket that are not type fields and are still cached:
            // with data for 3, 8 and 9, type field 3 and only 8 cached, the result holds field 8.
            return data.Keys.Where(id => !typeFields.ContainsKey(id) && cached.ContainsKey(id)).ToDictionary(id => id, id => WithData(cached[id], data));
        }

        // The ticket's custom field values by field id.
        private static Dictionary<int, string> GetTicketData(int ticketId)
        {
            DataTable rows = Database.ExecuteDataset("SELECT fieldid, data FROM htblticketcustomfield WHERE ticketid = @ticketid", Database.NewDBParameter("@ticketid", ticketId));
            Dictionary<int, string> data = new Dictionary<int, string>();
            // Indexing keeps the last row when a field id repeats, and null data becomes an empty
            // string.
            foreach (DataRow row in rows.Rows)
                data[Utils.FixDbNull<int>(row["fieldid"])] = Utils.FixDbNull<string>(row["data"]) ?? "";
            return data;
        }

        private static HDCustomField WithData(HDCustomField field, Dictionary<int, string> data)
        {
            // Data is set on the clone, so the field passed in keeps its own Data unchanged.
            HDCustomField copy = field.Clone();
            string value;
            copy.Data = data.TryGetValue(field.HDCustomFieldID, out value) ? value : "";
            return copy;
        }
    }
}
