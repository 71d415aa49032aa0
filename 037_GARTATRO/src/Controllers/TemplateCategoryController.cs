using GARTATRO.Enums;
using GARTATRO.Models;
using System.Collections.Generic;
using System.Data;

namespace GARTATRO.Controllers
{
    public static class TemplateCategoryController
    {
        /// <summary>
        /// Retreives template categories from database: all, or the one with the given id
        /// </summary>
        internal static Dictionary<int, TemplateCategory> Load(int? id = null)
        {
            DataTable rows = Database.ExecuteDataset("SELECT categoryid, name FROM htbltemplatecategories" + (id == null ? "" : " WHERE categoryid = @id") + " ORDER BY name", true, Database.NewDBParameter("@id", id ?? 0));
            Dictionary<int, TemplateCategory> categories = new Dictionary<int, TemplateCategory>();
            foreach (DataRow row in rows.Rows)
            {
                TemplateCategory category = new TemplateCategory
                {
                    TemplateCatergoryID = Utils.FixDbNull<int>(row["categoryid"]),
                    Name = Utils.FixDbNull<string>(row["name"])
                };
                categories[category.TemplateCatergoryID] = category;
            }
            return categories;
        }

        /// <summary>
        /// Gets copies of all cached template categories - Call this if you want to read the values
        /// </summary>
        public static Dictionary<int, TemplateCategory> GetClonedCachedTemplateCategories()
        {
            return CacheController.GetCloned<TemplateCategory>(CacheItem.TemplateCategory, c => c.Clone());
        }
    }
}
