using GARTATRO.Enums;
using GARTATRO.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace GARTATRO.Controllers
{
    /// <summary>
    /// Languages and the translated texts of helpdesk items. A base table holds the English text
    /// (language 1); its Lang table holds one row per other language.
    /// </summary>
    public static class TranslationController
    {
        /// <summary>
        /// The language new users get: the one marked default, else English
        /// </summary>
        public static LanguageModel GetDefaultLanguage()
        {
            Dictionary<int, LanguageModel> languages = CacheController.GetCached<LanguageModel>(CacheItem.Languages);
            LanguageModel language = languages.Values.FirstOrDefault(l => l.IsDefault);
            if (language == null && !languages.TryGetValue((int)Language.Eng, out language))
                language = new LanguageModel { Id = (int)Language.Eng, Code = "en-US", Name = "English", EnglishName = "English", Enabled = true, IsDefault = true };
            return language;
        }

        /// <summary>
        /// Retreives all languages from database
        /// </summary>
        internal static Dictionary<int, LanguageModel> LoadLanguages()
        {
            DataTable rows = Database.ExecuteDataset("SELECT languageid, code, name, englishname, enabled, isdefault FROM htbllanguages ORDER BY languageid", true);
            Dictionary<int, LanguageModel> languages = new Dictionary<int, LanguageModel>();
            foreach (DataRow row in rows.Rows)
            {
                LanguageModel language = new LanguageModel
                {
                    Id = Utils.FixDbNull<int>(row["languageid"]),
                    Code = Utils.FixDbNull<string>(row["code"]),
                    Name = Utils.FixDbNull<string>(row["name"]),
                    EnglishName = Utils.FixDbNull<string>(row["englishname"]),
                    Enabled = Utils.FixDbNull<bool>(row["enabled"]),
                    IsDefault = Utils.FixDbNull<bool>(row["isdefault"])
                };
                languages[language.Id] = language;
            }
            return languages;
        }

        /// <summary>
        /// Retreives the translations of one column of a Lang table: item id, then language, then text.
        /// Empty texts are left out, so those languages fall back to the base text.
        /// </summary>
        internal static Dictionary<int, Dictionary<Language, string>> LoadTranslations(string table, string idColumn, string textColumn, int? id = null)
        {
            string sql = "SELECT " + idColumn + ", [language], [" + textColumn + "] FROM " + table + (id == null ? "" : " WHERE " + idColumn + " = @id");
            DataTable rows = Database.ExecuteDataset(sql, true, Database.NewDBParameter("@id", id ?? 0));
            Dictionary<int, Dictionary<Language, string>> translations = new Dictionary<int, Dictionary<Language, string>>();
            foreach (DataRow row in rows.Rows)
            {
                string text = Utils.FixDbNull<string>(row[textColumn]);
                if (string.IsNullOrWhiteSpace(text))
                    continue;
                int itemId = Utils.FixDbNull<int>(row[idColumn]);
                if (!translations.ContainsKey(itemId))
                    translations.Add(itemId, new Dictionary<Language, string>());
                translations[itemId][(Language)Utils.FixDbNull<int>(row["language"])] = text;
            }
            return translations;
        }

        /// <summary>
        /// The translations of one item out of LoadTranslations' result; empty when it has none
        /// </summary>
        internal static Dictionary<Language, string> Of(Dictionary<int, Dictionary<Language, string>> translations, int id)
        {
            Dictionary<Language, string> item;
            return translations.TryGetValue(id, out item) ? item : new Dictionary<Language, string>();
        }

        /// <summary>
        /// The text in the given language, or the current user's; the base text when there is no translation
        /// </summary>
        internal static string Translate(Dictionary<Language, string> translations, string text, Language? lang)
        {
            Language language = lang ?? User.Current().Lang;
            string translation;
            if (translations != null && translations.TryGetValue(language, out translation))
                return translation;
            return text;
        }
    }
}
