using System.Collections.Generic;
using System.Linq;

namespace GARTATRO.Models
{
    /// <summary>
    /// One page of knowledgebase search results
    /// </summary>
    public class KnowledgebaseArticles
    {
        // the page's articles in result order, by article id
        public Dictionary<int, KBArticle> KBArticles { get; set; }

        public int Count
        {
            get { return KBArticles.Count; }
        }

        public KeyValuePair<int, KBArticle> First()
        {
            return KBArticles.First();
        }
    }
}
