/*
 * Reads knowledgebase categories from the database and hands out copies of the cached ones. Load
 * runs three queries, for the categories, their team rows and their article counts, plus a
 * translation lookup. It then joins the team and count rows to each category in memory by category
 * id and returns the result keyed by id. The read methods go through CacheController.GetCloned and
 * pass each cached category through Clone, so callers get the objects Clone returns rather than
 * the cached ones.
 */
using GARTATRO.Enums;
using GARTATRO.Models;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace GARTATRO.Controllers
{
    public static class KBCategoryController
    {
        /// <summary>
        /// Retreives knowledgebase categories with their team access and article count from database: all, or the one with the given id
        /// </summary>
        internal static Dictionary<int, KBCategory> Load(int? id = null)
        {
            // The same filter fits all three tables because each has a categoryid column. With no
            // id the filter is empty, and the @id parameter, set to 0, goes unused.
            string where = id == null ? "" : " WHERE categoryid = @id";
            DataTable rows = Database.ExecuteDataset("SELECT categoryid, name, color, useraccess FROM htblknowledgebasecategories" + where + " ORDER BY name", true, Database.NewDBParameter("@id", id ?? 0));
            DataTable teams = Database.ExecuteDataset("SELECT categoryid, teamid, canedit FROM htblknowledgebasecategoryteams" + where, true, Database.NewDBParameter("@id", id ?? 0));
            // A category with no articles has no group row here, so the FirstOrDefault below gives
            // it a count of 0.
            DataTable counts = Database.ExecuteDataset("SELECT categoryid, COUNT(*) AS articles FROM htblknowledgebase" + where + " GROUP BY categoryid", true, Database.NewDBParameter("@id", id ?? 0));
            var translations = TranslationController.LoadTranslations("htblknowledgebasecategoriesLang", "categoryid", "name", id);
            Dictionary<int, KBCategory> categories = new Dictionary<int, KBCategory>();
            foreach (DataRow row in rows.Rows)
            {
                KBCategory category = new KBCategory
                {
                    KBCatergoryID = Utils.FixDbNull<int>(row["categoryid"]),
                    Name = Utils.FixDbNull<string>(row["name"]),
                    Color = Utils.FixDbNull<string>(row["color"]),
                    UserAccess = Utils.FixDbNull<bool>(row["useraccess"])
                };
                category.NameTranslations = TranslationController.Of(translations, category.KBCatergoryID);
                category.Teams = new Dictionary<int, bool>();
                // Teams maps a team id to its canedit flag. If a team appears twice for one
                // category, the later row overwrites the earlier one.
                foreach (DataRow team in teams.AsEnumerable().Where(t => Utils.FixDbNull<int>(t["categoryid"]) == category.KBCatergoryID))
                    category.Teams[Utils.FixDbNull<int>(team["teamid"])] = Utils.FixDbNull<bool>(team["canedit"]);
                category.ArticleCount = counts.AsEnumerable().Where(c => Utils.FixDbNull<int>(c["categoryid"]) == category.KBCatergoryID).Select(c => Utils.FixDbNull<int>(c["articles"])).FirstOrDefault();
                categories[category.KBCatergoryID] = category;
            }
            return categories;
        }

        /// <summary>
        /// Gets copies of all cached categories - Call this if you want to read the values
        /// </summary>
        public static Dictionary<int, KBCategory> GetClonedCachedKbCategories()
        {
            return CacheController.GetCloned<KBCategory>(CacheItem.KBCategory, c => c.Clone());
        }

        /// <summary>A copy of one cached category</summary>
        public static KBCategory GetCachedKbCategory(int id)
        {
            // Clones every cached category just to return one. An id that is not in the cache
            // makes the indexer throw KeyNotFoundException.
            return GetClonedCachedKbCategories()[id];
        }
    }
}
