using GARTATRO.Enums;
using GARTATRO.Models;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;

namespace GARTATRO.Controllers
{
    public static class TicketTypeController
    {
        /// <summary>
        /// Retreives ticket types with their custom fields from database: all, or the one with the given id
        /// </summary>
        internal static Dictionary<int, TicketType> Load(int? id = null)
        {
            DataTable rows = Database.ExecuteDataset("SELECT * FROM htbltickettypes" + (id == null ? "" : " WHERE tickettypeid = @id") + " ORDER BY typename", true, Database.NewDBParameter("@id", id ?? 0));
            var translations = TranslationController.LoadTranslations("htbltickettypeslang", "tickettypeid", "typename", id);
            Dictionary<int, TicketType> types = new Dictionary<int, TicketType>();
            foreach (DataRow row in rows.Rows)
            {
                TicketType type = new TicketType
                {
                    TicketTypeID = Utils.FixDbNull<int>(row["tickettypeid"]),
                    Name = Utils.FixDbNull<string>(row["typename"]),
                    Icon = Utils.FixDbNull<string>(row["icon"]),
                    Color = Utils.FixDbNull<string>(row["color"]),
                    Enabled = Utils.FixDbNull<bool>(row["enabled"]),
                    ReplacementID = Utils.FixDbNull<int>(row["replacementid"]),
                    AgentView = Utils.FixDbNull<bool>(row["agentview"]),
                    ClientView = Utils.FixDbNull<bool>(row["clientview"]),
                    ShowToClient = Utils.FixDbNull<bool>(row["showtoclient"]),
                    Addccusers = Utils.FixDbNull<bool>(row["addccusers"]),
                    Initialpriority = Utils.FixDbNull<bool>(row["initialpriority"]),
                    Initialdescription = Utils.FixDbNull<int>(row["initialdescription"]),
                    Extraticketoptions = Utils.FixDbNull<int>(row["extraticketoptions"])
                };
                type.NameTranslations = TranslationController.Of(translations, type.TicketTypeID);
                type.CustomFields = HDCustomFieldController.LoadTypeCustomFields(type.TicketTypeID);
                types[type.TicketTypeID] = type;
            }
            return types;
        }

        /// <summary>
        /// Gets a cached ticket type - the shared object, do not change it; null when unknown
        /// </summary>
        public static TicketType GetCachedTicketType(int ticketTypeId)
        {
            TicketType type;
            return CacheController.GetCached<TicketType>(CacheItem.TicketType).TryGetValue(ticketTypeId, out type) ? type : null;
        }

        /// <summary>
        /// Gets copies of all cached ticket types - Call this if you want to read the values
        /// </summary>
        public static Dictionary<int, TicketType> GetClonedCachedTicketTypes()
        {
            return CacheController.GetCloned<TicketType>(CacheItem.TicketType, t => t.Clone());
        }

        /// <summary>
        /// Html encodes the texts of a (cloned) ticket type so it can be handed to the page as JSON
        /// </summary>
        public static TicketType EncodeTicketType(TicketType ticketType)
        {
            ticketType.Name = HttpUtility.HtmlEncode(ticketType.Name);
            ticketType.Icon = HttpUtility.HtmlEncode(ticketType.Icon);
            ticketType.Color = HttpUtility.HtmlEncode(ticketType.Color);
            ticketType.NameTranslations = ticketType.NameTranslations.ToDictionary(t => t.Key, t => HttpUtility.HtmlEncode(t.Value));
            return ticketType;
        }
    }
}
