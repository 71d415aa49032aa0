using GARTATRO.Controllers;

namespace GARTATRO.CF
{
    public static class KnowledgebaseActions
    {
        /// <summary>
        /// After an article was saved: the knowledgebase search finds it as it is now.
        /// </summary>
        public static void ReloadKbPageListener(int kbid)
        {
            UpdateIndex(kbid);
        }

        /// <summary>
        /// Writes the article's document in the search index anew, from the database.
        /// </summary>
        public static void UpdateIndex(int kbid)
        {
            ArticleIndexer.arx(KBArticleController.Load(kbid), false);
        }
    }
}
