using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Web;
using GARTATRO.Controllers;
using GARTATRO.Enums;
using GARTATRO.Exceptions;
using GARTATRO.WS.Exclude;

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

        /// <summary>
        /// Saves the posted category form (addkbcategory: its name) as a new category, which the
        /// teams of the agent who adds it may read and edit, and answers as the knowledgebase's
        /// other saves do: AddedRows holds the name and id.
        /// </summary>
        public static void AddCategory()
        {
            User.Current().CheckRoleRedirect(Permission.AlterKnowledgebaseArticles);
            HttpContext context = HttpContext.Current;
            JsReturnObject jro = new JsReturnObject();
            try
            {
                string name = context.Request["name"];
                int id;
                Database.ExecuteInsert("INSERT INTO htblknowledgebasecategories (name) VALUES (@p1)", out id, Database.NewDBParameter("@p1", name));
                Models.Agent agent = AgentController.GetCachedAgent(User.Current().AgentID);
                if (agent != null && agent.Teams != null)
                    foreach (int team in agent.Teams.Keys)
                        Database.ExecuteNonQuery("INSERT INTO htblknowledgebasecategoryteams (canedit, categoryid, teamid) VALUES (1, @p1, @p2)", Database.NewDBParameter("@p1", id), Database.NewDBParameter("@p2", team));
                CacheController.UpdateCacheItem(CacheItem.KBCategory, id, true);
                jro.AddedRows.Add(new[] { name, id.ToString() });
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(CustomException)) { ErrorLogging.LogToFile(ex, ""); }
                jro.Error = true;
                jro.Emsg = ex.Message;
            }
            context.Response.Write(jro.GetJson());
        }

        /// <summary>
        /// The knowledgebase page's "Edit category" dialog posted (?action=editkbcategory&amp;id=):
        /// the category's name, saved as the translations page saves it.
        /// </summary>
        public static void EditCategory()
        {
            Save(context =>
            {
                int id = CheckEditRights(context.Request["id"]);
                Database.ExecuteNonQuery("UPDATE htblknowledgebasecategories SET name = @p1 WHERE categoryid = @p2", Database.NewDBParameter("@p1", context.Request["name"]), Database.NewDBParameter("@p2", id));
                CacheController.UpdateCacheItem(CacheItem.KBCategory, id, true);
            });
        }

        /// <summary>
        /// The knowledgebase page's category delete (itemid): the category with its articles (their
        /// translations, files and search entries), its teams and its translations.
        /// </summary>
        public static void DeleteCategory()
        {
            Save(context =>
            {
                int id = CheckEditRights(context.Request["itemid"]);
                string kbfiles = context.Server.MapPath("~") + "/Knowledgebase/kbfiles/";
                foreach (DataRow article in Database.ExecuteDataset("SELECT kbid FROM htblknowledgebase WHERE categoryid = @p1", Database.NewDBParameter("@p1", id)).Rows)
                {
                    if (Directory.Exists(kbfiles))
                        foreach (FileInfo file in new DirectoryInfo(kbfiles).GetFiles(article["kbid"] + "_*"))
                            file.Delete();
                    ArticleIndexer.RemoveArticle(article["kbid"].ToString());
                }
                foreach (string sql in new[] { "DELETE FROM htblknowledgebaseLang WHERE kbid IN (SELECT kbid FROM htblknowledgebase WHERE categoryid = @p1)", "DELETE FROM htblknowledgebase WHERE categoryid = @p1",
                    "DELETE FROM htblknowledgebasecategoryteams WHERE categoryid = @p1", "DELETE FROM htblknowledgebasecategoriesLang WHERE categoryid = @p1", "DELETE FROM htblknowledgebasecategories WHERE categoryid = @p1" })
                    Database.ExecuteNonQuery(sql, Database.NewDBParameter("@p1", id));
                CacheController.UpdateCacheItem(CacheItem.KBCategory, id, true);
            });
        }

        /// <summary>
        /// The popups' "Manage category permissions" posted (?action=kbteampermissions): id, and teams
        /// as a JSON array of the listed teams' boxes, [{"id": teamid, "view": bool, "edit": bool}];
        /// each team that may view becomes one of the category's team rows.
        /// </summary>
        public static void SaveTeamPermissions()
        {
            Save(context =>
            {
                int id = int.Parse(context.Request["id"]);
                Database.ExecuteNonQuery("DELETE FROM htblknowledgebasecategoryteams WHERE categoryid = @p1", Database.NewDBParameter("@p1", id));
                foreach (Newtonsoft.Json.Linq.JToken team in Newtonsoft.Json.Linq.JArray.Parse(context.Request["teams"]))
                    if ((bool)team["view"])
                        Database.ExecuteNonQuery("INSERT INTO htblknowledgebasecategoryteams (canedit, categoryid, teamid) VALUES (@p1, @p2, @p3)", Database.NewDBParameter("@p1", (bool)team["edit"]), Database.NewDBParameter("@p2", id), Database.NewDBParameter("@p3", (int)team["id"]));
                CacheController.UpdateCacheItem(CacheItem.KBCategory, id, true);
            });
        }

        // A category's id, when the agent may edit the category (his session's kbcategories say so).
        private static int CheckEditRights(string category)
        {
            int id = int.Parse(category);
            bool canedit;
            if (!((Dictionary<int, bool>)HttpContext.Current.Session["kbcategories"]).TryGetValue(id, out canedit) || !canedit)
                throw new CustomException("You do not have edit rights for this knowledgebase category.");
            return id;
        }

        // Runs a category save for an agent who may alter the knowledgebase, and answers Error,
        // with the message as Emsg and ErrorMessage.
        private static void Save(Action<HttpContext> save)
        {
            User.Current().CheckRoleRedirect(Permission.AlterKnowledgebaseArticles);
            JsReturnObject jro = new JsReturnObject();
            try
            {
                save(HttpContext.Current);
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(CustomException)) { ErrorLogging.LogToFile(ex, ""); }
                jro.Error = true;
                jro.Emsg = jro.ErrorMessage = ex.Message;
            }
            HttpContext.Current.Response.Write(jro.GetJson());
        }
    }
}
