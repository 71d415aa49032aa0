/*
 * Loads keyboard shortcuts, each with its key, code, effect text and the effect's translations,
 * into a dictionary keyed by shortcut id, and hands out copies of the HDShortcut cache made with
 * each shortcut's Clone method.
 */
using GARTATRO.Enums;
using GARTATRO.Models;
using System.Collections.Generic;
using System.Data;

namespace GARTATRO.Controllers
{
    public static class HDShortcutController
    {
        /// <summary>
        /// Retreives keyboard shortcuts from database: all, or the one with the given id
        /// </summary>
        internal static Dictionary<int, HDShortcut> Load(int? id = null)
        {
            // With no id the @id parameter is still built as 0, but the query has no WHERE clause,
            // so every shortcut is read.
            DataTable rows = Database.ExecuteDataset("SELECT keyid, [key], code, effect FROM htblshortcuts" + (id == null ? "" : " WHERE keyid = @id") + " ORDER BY keyid", true, Database.NewDBParameter("@id", id ?? 0));
            var translations = TranslationController.LoadTranslations("htblshortcutsLang", "keyid", "effect", id);
            Dictionary<int, HDShortcut> shortcuts = new Dictionary<int, HDShortcut>();
            foreach (DataRow row in rows.Rows)
            {
                HDShortcut shortcut = new HDShortcut
                {
                    ShortcutID = Utils.FixDbNull<int>(row["keyid"]),
                    Key = Utils.FixDbNull<string>(row["key"]),
                    Code = Utils.FixDbNull<string>(row["code"]),
                    Effect = Utils.FixDbNull<string>(row["effect"])
                };
                // Only the effect column has translations; key and code are kept as read.
                shortcut.EffectTranslations = TranslationController.Of(translations, shortcut.ShortcutID);
                // A repeated keyid overwrites the earlier entry instead of throwing.
                shortcuts[shortcut.ShortcutID] = shortcut;
            }
            return shortcuts;
        }

        /// <summary>
        /// Gets copies of all cached shortcuts - Call this if you want to read the values
        /// </summary>
        public static Dictionary<int, HDShortcut> GetClonedCachedShortcuts()
        {
            return CacheController.GetCloned<HDShortcut>(CacheItem.HDShortcut, s => s.Clone());
        }
    }
}
