using System;
using System.Collections;
using System.Data;
using System.Web;
using GARTATRO.Enums;

namespace GARTATRO
{
    /// <summary>
    /// Translates the console's English UI text into the signed-in user's language. The
    /// translations (table htbltranslations: text, language, translation) are read once into
    /// Application["Translations"], keyed by the English text; a text without a translation in the
    /// user's language stays English.
    /// </summary>
    public static class Tr
    {
        /// <summary>One text in every language.</summary>
        public class Translation
        {
            /// <summary>The text at index language number - 1, so index 0 is the English key itself; null where none is stored.</summary>
            public string[] Trans;

            public Translation(string text)
            {
                Trans = new string[Enum.GetValues(typeof(Language)).Length];
                Trans[0] = text;
            }
        }

        private static readonly object loadLock = new object();
        private static Hashtable loadedTable;

        public static string Do(string text, params object[] args)
        {
            return Do(text, false, args);
        }

        /// <summary>
        /// The translated text, filled with args through string.Format when any are given. With
        /// javaScript set it is escaped for a JavaScript string literal, as the script pages write
        /// it between quotes.
        /// </summary>
        public static string Do(string text, bool javaScript, params object[] args)
        {
            string result = Translate(text ?? "");
            if (args != null && args.Length > 0) result = string.Format(result, args);
            return javaScript ? HttpUtility.JavaScriptStringEncode(result) : result;
        }

        private static string Translate(string text)
        {
            HttpContext context = HttpContext.Current;
            if (context == null || text == "") return text;
            // The session's user as sign-in stored it; a visitor not signed in reads English.
            WebUser user = context.Session == null ? null : context.Session["Webuser"] as WebUser;
            if (user == null || user.Lang == Language.Eng) return text;
            Hashtable translations = Translations(context);
            Translation translation = translations == null ? null : translations[text] as Translation;
            int index = (int)user.Lang - 1;
            if (translation == null || index < 0 || index >= translation.Trans.Length || string.IsNullOrEmpty(translation.Trans[index])) return text;
            return translation.Trans[index];
        }

        /// <summary>
        /// The application's translations, read from the database the first time they are needed,
        /// or again when reload is set (the translations popup shows what is stored).
        /// </summary>
        internal static Hashtable Translations(HttpContext context, bool reload = false)
        {
            Hashtable table = context.Application["Translations"] as Hashtable;
            if (table == null || !reload && ReferenceEquals(table, loadedTable)) return table;
            lock (loadLock)
            {
                if (reload || !ReferenceEquals(table, loadedTable))
                {
                    try
                    {
                        foreach (DataRow row in DB.ExecuteDataset("SELECT [text], [language], translation FROM htbltranslations").Rows)
                        {
                            string text = row["text"].ToString();
                            int language = Convert.ToInt32(row["language"]);
                            Translation translation = table[text] as Translation ?? new Translation(text);
                            if (language > 1 && language <= translation.Trans.Length) translation.Trans[language - 1] = row["translation"].ToString();
                            table[text] = translation;
                        }
                    }
                    catch (Exception ex)
                    {
                        ErrorLogging.LogToFile(ex, "Reading the translations");
                    }
                    loadedTable = table;
                }
            }
            return table;
        }
    }
}
