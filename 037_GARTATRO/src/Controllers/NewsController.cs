using GARTATRO.Enums;
using GARTATRO.Models;
using System.Collections.Generic;
using System.Data;

namespace GARTATRO.Controllers
{
    public static class NewsController
    {
        /// <summary>
        /// Retreives news items from database, newest first: all, or the one with the given id
        /// </summary>
        internal static Dictionary<int, News> Load(int? id = null)
        {
            DataTable rows = Database.ExecuteDataset("SELECT newsid, enabled, [type], [text] FROM htblnews" + (id == null ? "" : " WHERE newsid = @id") + " ORDER BY newsid DESC", true, Database.NewDBParameter("@id", id ?? 0));
            var translations = TranslationController.LoadTranslations("htblnewsLang", "newsid", "text", id);
            Dictionary<int, News> news = new Dictionary<int, News>();
            foreach (DataRow row in rows.Rows)
            {
                News item = new News
                {
                    NewsID = Utils.FixDbNull<int>(row["newsid"]),
                    Enabled = Utils.FixDbNull<bool>(row["enabled"]),
                    Type = Utils.FixDbNull<int>(row["type"]),
                    Text = Utils.FixDbNull<string>(row["text"])
                };
                item.TextTranslations = TranslationController.Of(translations, item.NewsID);
                news[item.NewsID] = item;
            }
            return news;
        }

        /// <summary>
        /// Gets copies of all cached news items - Call this if you want to read the values
        /// </summary>
        public static Dictionary<int, News> GetClonedCachedNews()
        {
            return CacheController.GetCloned<News>(CacheItem.News, n => n.Clone());
        }
    }
}
