using GARTATRO.Enums;
using GARTATRO.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace GARTATRO.Controllers
{
    public static class KBArticleController
    {
        // articles on one page of the knowledgebase search
        private const int PageSize = 10;

        /// <summary>
        /// Retreives knowledgebase articles from database: all, or the one with the given id
        /// </summary>
        internal static Dictionary<int, KBArticle> Load(int? id = null)
        {
            DataTable rows = Database.ExecuteDataset("SELECT kbid, name, message, categoryid, added, altered, createdby, alteredby FROM htblknowledgebase" + (id == null ? "" : " WHERE kbid = @id") + " ORDER BY sortorder", true, Database.NewDBParameter("@id", id ?? 0));
            var translations = TranslationController.LoadTranslations("htblknowledgebaseLang", "kbid", "name", id);
            Dictionary<int, KBCategory> categories = CacheController.GetCached<KBCategory>(CacheItem.KBCategory);
            Dictionary<int, KBArticle> articles = new Dictionary<int, KBArticle>();
            foreach (DataRow row in rows.Rows)
            {
                KBArticle article = BuildArticle(row);
                KBCategory category;
                categories.TryGetValue(Utils.FixDbNull<int>(row["categoryid"]), out category);
                article.Category = category;
                article.NameTranslations = TranslationController.Of(translations, article.KBArticleID);
                articles[article.KBArticleID] = article;
            }
            return articles;
        }

        // An article's own fields from a row holding the htblknowledgebase columns.
        private static KBArticle BuildArticle(DataRow row)
        {
            return new KBArticle
            {
                KBArticleID = Utils.FixDbNull<int>(row["kbid"]),
                Name = Utils.FixDbNull<string>(row["name"]) ?? "",
                Message = Utils.FixDbNull<string>(row["message"]) ?? "",
                Added = Utils.FixDbNull<DateTime>(row["added"]),
                Altered = Utils.FixDbNull<DateTime>(row["altered"]),
                CreatedBy = Utils.FixDbNull<int>(row["createdby"]),
                AlteredBy = Utils.FixDbNull<int>(row["alteredby"]),
                HighlightName = row.Table.Columns.Contains("highlightname") ? Utils.FixDbNull<string>(row["highlightname"]) ?? "" : "",
                Highlight = row.Table.Columns.Contains("highlight") ? Utils.FixDbNull<string>(row["highlight"]) ?? "" : ""
            };
        }

        /// <summary>
        /// The translated names of a category: columns language and name
        /// </summary>
        public static DataTable GetCategoryLanguageTable(int categoryId)
        {
            return Database.ExecuteDataset("SELECT [language], name FROM htblknowledgebasecategoriesLang WHERE categoryid = @id", true, Database.NewDBParameter("@id", categoryId));
        }

        /// <summary>
        /// Builds an article from a search result row and the translated names of its category
        /// </summary>
        public static KBArticle CreateArticleFromRow(DataRow row, DataTable categoryLanguages)
        {
            KBArticle article = BuildArticle(row);
            KBArticle cached = GetCachedArticle(article.KBArticleID);
            article.NameTranslations = cached != null ? cached.NameTranslations : new Dictionary<Language, string>();
            KBCategory category;
            if (CacheController.GetCached<KBCategory>(CacheItem.KBCategory).TryGetValue(Utils.FixDbNull<int>(row["categoryid"]), out category))
            {
                category = category.Clone();
                category.NameTranslations = categoryLanguages.AsEnumerable().Where(l => !string.IsNullOrWhiteSpace(Utils.FixDbNull<string>(l["name"])))
                    .GroupBy(l => (Language)Utils.FixDbNull<int>(l["language"])).ToDictionary(g => g.Key, g => Utils.FixDbNull<string>(g.First()["name"]));
            }
            article.Category = category;
            return article;
        }

        /// <summary>
        /// Gets a cached article - the shared object, do not change it; null when unknown
        /// </summary>
        public static KBArticle GetCachedArticle(int articleId)
        {
            KBArticle article;
            return CacheController.GetCached<KBArticle>(CacheItem.KBArticle).TryGetValue(articleId, out article) ? article : null;
        }

        /// <summary>
        /// Gets copies of all cached articles - Call this if you want to read the values
        /// </summary>
        public static Dictionary<int, KBArticle> GetClonedCachedArticles()
        {
            return CacheController.GetCloned<KBArticle>(CacheItem.KBArticle, a => a.Clone());
        }

        /// <summary>
        /// One page (from 1) of the articles the current user may read whose name or text holds the
        /// search text, optionally in one category; no text gives all articles
        /// </summary>
        public static KnowledgebaseArticles FullTextSearchKBArticles(string searchText, int page, int categoryId)
        {
            bool agent = User.Current().IsAgent();
            IEnumerable<KBArticle> found = GetClonedCachedArticles().Values.Where(a => a.Category != null && (agent || a.Category.UserAccess));
            if (categoryId > 0)
                found = found.Where(a => a.Category.KBCatergoryID == categoryId);
            // The page asks for one article (?kbid=) and shows it as the first result.
            int kbid;
            if (int.TryParse(System.Web.HttpContext.Current.Request["kbid"], out kbid))
                found = found.Where(a => a.KBArticleID == kbid);
            if (!string.IsNullOrEmpty(searchText))
                found = found.Where(a => a.GetNameTranslation().IndexOf(searchText, StringComparison.OrdinalIgnoreCase) >= 0 || a.Message.IndexOf(searchText, StringComparison.OrdinalIgnoreCase) >= 0);
            return new KnowledgebaseArticles { KBArticles = found.Skip((Math.Max(page, 1) - 1) * PageSize).Take(PageSize).ToDictionary(a => a.KBArticleID, a => a) };
        }
    }
}
