/*
 * Loads ticket sources, with name, icon and translated names, from the database into a dictionary
 * keyed by source id, for all sources or just one.
 */
using GARTATRO.Models;
using System.Collections.Generic;
using System.Data;

namespace GARTATRO.Controllers
{
    internal static class HDSourceController
    {
        /// <summary>
        /// Retreives ticket sources from database: all, or the one with the given id
        /// </summary>
        internal static Dictionary<int, HDSource> Load(int? id = null)
        {
            // The query adds WHERE only when an id is given; the parameter always goes in, set to
            // 0 otherwise.
            DataTable rows = Database.ExecuteDataset("SELECT sourceid, name, icon FROM htblsource" + (id == null ? "" : " WHERE sourceid = @id") + " ORDER BY name", true, Database.NewDBParameter("@id", id ?? 0));
            var translations = TranslationController.LoadTranslations("htblsourcelang", "sourceid", "name", id);
            Dictionary<int, HDSource> sources = new Dictionary<int, HDSource>();
            foreach (DataRow row in rows.Rows)
            {
                HDSource source = new HDSource
                {
                    SourceID = Utils.FixDbNull<int>(row["sourceid"]),
                    Name = Utils.FixDbNull<string>(row["name"]),
                    Icon = Utils.FixDbNull<string>(row["icon"])
                };
                source.NameTranslations = TranslationController.Of(translations, source.SourceID);
                // Set through the indexer, so a repeated sourceid keeps the last row.
                sources[source.SourceID] = source;
            }
            return sources;
        }
    }
}
