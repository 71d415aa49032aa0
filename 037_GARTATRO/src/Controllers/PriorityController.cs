using GARTATRO.Enums;
using GARTATRO.Models;
using System.Collections.Generic;
using System.Data;

namespace GARTATRO.Controllers
{
    public static class PriorityController
    {
        /// <summary>
        /// Retreives priorities from database: all, or the one with the given id
        /// </summary>
        internal static Dictionary<int, Priority> Load(int? id = null)
        {
            DataTable rows = Database.ExecuteDataset("SELECT priority, name, color FROM htblpriorities" + (id == null ? "" : " WHERE priority = @id") + " ORDER BY sortorder", true, Database.NewDBParameter("@id", id ?? 0));
            var translations = TranslationController.LoadTranslations("htblprioritiesLang", "priority", "name", id);
            Dictionary<int, Priority> priorities = new Dictionary<int, Priority>();
            foreach (DataRow row in rows.Rows)
            {
                Priority priority = new Priority
                {
                    PriorityID = Utils.FixDbNull<int>(row["priority"]),
                    Name = Utils.FixDbNull<string>(row["name"]),
                    Color = Utils.FixDbNull<string>(row["color"])
                };
                priority.NameTranslations = TranslationController.Of(translations, priority.PriorityID);
                priorities[priority.PriorityID] = priority;
            }
            return priorities;
        }

        /// <summary>
        /// Gets copies of all cached priorities - Call this if you want to read the values
        /// </summary>
        public static Dictionary<int, Priority> GetClonedCachedPriorities()
        {
            return CacheController.GetCloned<Priority>(CacheItem.Priority, p => p.Clone());
        }
    }
}
