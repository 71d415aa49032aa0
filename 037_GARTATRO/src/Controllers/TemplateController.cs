/*
 * Loads text templates from the database and links each one to its template category, taken from
 * the category cache. Load reads the templates and their name translations, then resolves each
 * row's categoryid against the cached categories. GetCachedTemplates returns the shared cached
 * dictionary, and UpdateTemplate asks the cache to reload one template by id.
 */
using GARTATRO.Enums;
using GARTATRO.Models;
using System.Collections.Generic;
using System.Data;

namespace GARTATRO.Controllers
{
    public static class TemplateController
    {
        /// <summary>
        /// Retreives text templates from database: all, or the one with the given id
        /// </summary>
        internal static Dictionary<int, Template> Load(int? id = null)
        {
            DataTable rows = Database.ExecuteDataset("SELECT templateid, name, [text], categoryid FROM htbltemplates" + (id == null ? "" : " WHERE templateid = @id") + " ORDER BY name", true, Database.NewDBParameter("@id", id ?? 0));
            var translations = TranslationController.LoadTranslations("htbltemplatesLang", "templateid", "name", id);
            // These are the cached objects themselves, not clones. Every template in one category
            // therefore refers to the same TemplateCategory instance that the cache holds.
            Dictionary<int, TemplateCategory> categories = CacheController.GetCached<TemplateCategory>(CacheItem.TemplateCategory);
            Dictionary<int, Template> templates = new Dictionary<int, Template>();
            foreach (DataRow row in rows.Rows)
            {
                Template template = new Template
                {
                    TemplateID = Utils.FixDbNull<int>(row["templateid"]),
                    Name = Utils.FixDbNull<string>(row["name"]),
                    Text = Utils.FixDbNull<string>(row["text"])
                };
                TemplateCategory category;
                // A category id that is not in the cache leaves category null, so
                // Template.Category can be null.
                categories.TryGetValue(Utils.FixDbNull<int>(row["categoryid"]), out category);
                template.Category = category;
                template.NameTranslations = TranslationController.Of(translations, template.TemplateID);
                templates[template.TemplateID] = template;
            }
            return templates;
        }

        /// <summary>
        /// Gets all cached templates - the shared objects, do not change them
        /// </summary>
        public static Dictionary<int, Template> GetCachedTemplates()
        {
            return CacheController.GetCached<Template>(CacheItem.Template);
        }

        /// <summary>
        /// Reads a template from the database into the cache again
        /// </summary>
        public static void UpdateTemplate(int templateId)
        {
            CacheController.UpdateCacheItem(CacheItem.Template, templateId);
        }
    }
}
