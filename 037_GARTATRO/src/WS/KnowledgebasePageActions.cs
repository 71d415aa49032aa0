/*
 * Handles the knowledgebase page's server-side actions: Load reads the "action" request value and
 * dispatches to handlers that add, edit, translate, delete, import, download and search articles.
 * Most handlers reply with JSON from JsReturnObject; the import handler builds its JSON by hand.
 * They share the session map "kbcategories" of category ids to edit rights, and the folder
 * Knowledgebase/kbfiles, where files are saved with the article id and an underscore in front of
 * the name. Pasted data:image pictures are written there as files and their src becomes "cid:"
 * plus that stored name. After a write, the handlers refresh cache entries and call
 * ReloadKbPageListener.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using GARTATRO.Controllers;
using GARTATRO.Models;
using GARTATRO.WS.Exclude;
using GARTATRO.Enums;
using GARTATRO.Exceptions;

namespace GARTATRO.WS
{
    /// <summary>
    /// Holds no state of its own. Every handler reads HttpContext.Current and casts its Handler to
    /// Page, so they only work inside a page request.
    /// </summary>
    public class KnowledgebasePageActions
    {
        /// <summary>
        /// Page load hook that picks a handler from the lowercased "action" value. Several actions
        /// accept two spellings. Actions that change articles first call CheckRoleRedirect for
        /// AlterKnowledgebaseArticles. Add, edit, translate and ticket conversion then run only on
        /// postback, so a plain GET of the page changes nothing.
        /// </summary>
        public static void Load(object sender, EventArgs e)
        {
            HttpContext c = HttpContext.Current;
            Page p = (Page)HttpContext.Current.Handler;

            // A request without an "action" value gives null here, and ToLower then throws a
            // NullReferenceException that nothing in this method catches. An unknown action
            // matches no case and writes nothing.
            switch (c.Request["action"].ToLower())
            {
                case "addknowledge":
                    // The permission check comes before the postback test, so it also runs on the
                    // first GET of the add form.
                    User.Current().CheckRoleRedirect(Permission.AlterKnowledgebaseArticles);
                    if (p.IsPostBack)
                    {
                        KnowledgebasePageActions.AddKnowledge();
                    }
                    break;
                // Both spellings reach the same delete handler, and it runs without a postback
                // test.
                case "delkbarticle":
                case "delarticle":
                    User.Current().CheckRoleRedirect(Permission.AlterKnowledgebaseArticles);
                    KnowledgebasePageActions.deletekbarticle();
                    break;
                case "editkbarticle":
                case "editkb":
                    User.Current().CheckRoleRedirect(Permission.AlterKnowledgebaseArticles);
                    if (p.IsPostBack)
                    {
                        KnowledgebasePageActions.EditKbArticle();
                    }
                    break;
                case "editkblang":
                    User.Current().CheckRoleRedirect(Permission.AlterKnowledgebaseArticles);
                    if (p.IsPostBack)
                    {
                        KnowledgebasePageActions.EditKblang();
                    }
                    break;
                case "getkbfile":
                    {
                        // The reading actions use the first row of the application-level "hdsetup"
                        // table. They run only when the knowledgebase is enabled and either it is
                        // not limited to agents or the current user is an agent. Otherwise nothing
                        // is written to the response.
                        DataRow hdsetup = ((DataTable)c.Application["hdsetup"]).Rows[0];
                        if ((bool)hdsetup["kbenabled"] && (!(bool)hdsetup["kbagentonly"] || User.Current().IsAgent()))
                        {
                            KnowledgebasePageActions.getFile();
                        }
                        break;
                    }
                case "setkbsearch":
                    {
                        DataRow hdsetup = ((DataTable)c.Application["hdsetup"]).Rows[0];
                        if ((bool)hdsetup["kbenabled"] && (!(bool)hdsetup["kbagentonly"] || User.Current().IsAgent()))
                        {
                            KnowledgebasePageActions.SetSearchTerm();
                        }
                        break;
                    }
                case "getkbcatamounts":
                    {
                        DataRow hdsetup = ((DataTable)c.Application["hdsetup"]).Rows[0];
                        if ((bool)hdsetup["kbenabled"] && (!(bool)hdsetup["kbagentonly"] || User.Current().IsAgent()))
                        {
                            KnowledgebasePageActions.getkbcatamounts();
                        }
                        break;
                    }
                case "addknowledgebytick":
                    User.Current().CheckRoleRedirect(Permission.AlterKnowledgebaseArticles);
                    if (p.IsPostBack)
                    {
                        KnowledgebasePageActions.ConvertTicketToKnowledge();
                    }
                    break;
                // Import has only the permission check; it runs whether or not the request is a
                // postback.
                case "importarticles":
                    User.Current().CheckRoleRedirect(Permission.AlterKnowledgebaseArticles);
                    KnowledgebasePageActions.ImportArticles();
                    break;
                // The search preview has no gate here. It filters results by category access
                // itself.
                case "kbsearchpreview":
                    KnowledgebasePageActions.kbsearchpreview();
                    break;
            }
        }

        /// <summary>
        /// Creates an article from the posted form. The steps run in this order: check edit rights
        /// for the chosen category in the session map, check every extension, insert the row, save
        /// uploads and inline attachments, turn pasted images into files, then overwrite the
        /// message with the rewritten HTML. The row has to be inserted before any file is written,
        /// because every stored file name starts with the new kbid. Any exception is reported as
        /// error JSON.
        /// </summary>
        private static void AddKnowledge()
        {
            JsReturnObject jro = new JsReturnObject();
            HttpContext context = HttpContext.Current;
            Page p = (Page)HttpContext.Current.Handler;
            int j, filecount, kbkeyid, kbid;
            string filename, name, extension, text, finaltext, tag;

            try
            {
                // the names of the popups' article form (name, kbtext, catid) as well
                name = context.Request["title"] ?? context.Request["name"];
                text = Vereyon.Web.HtmlSanitizer.SanitizeHtml(context.Request["text"] ?? context.Request["kbtext"]);
                // A missing or non-numeric category makes int.Parse throw. The catch below turns
                // this into error JSON, before any row exists.
                kbkeyid = int.Parse(context.Request["category"] ?? context.Request["catid"]);
                HttpFileCollection files = context.Request.Files;
                
                //Security
                if (((Dictionary<int, bool>)context.Session["kbcategories"]).ContainsKey(kbkeyid) && ((Dictionary<int, bool>)context.Session["kbcategories"])[kbkeyid] == true) { }
                else { throw new Exception("You do not have edit rights for this knowledgebase category."); }

                //Check for valid file extensions:
                for (int i = 0; i < files.Count; i++)
                {
                    // An empty FileName comes from an empty file input and is skipped. The
                    // extension is lowercased, so "report.PDF" is checked as ".pdf". Every file is
                    // checked before the insert, so a rejected extension leaves no article behind.
                    if (files[i].FileName != "")
                    {
                        extension = System.IO.Path.GetExtension(files[i].FileName).ToLower();
                        if (!General.AllowedExtensions.Contains(extension))
                        {
                            throw new CustomException("Extension '" + extension + "' is not allowed as attachment.");
                        }
                    }
                }
                // Inline attachments are numbered from 1 up to the "inlineattachments" count,
                // inclusive. A missing count makes int.Parse throw. Unlike the uploads above, this
                // extension is compared exactly as GetExtension returns it, without lowercasing.
                for (int i = 1; i <= int.Parse(context.Request["inlineattachments"]); i++)
                {
                    filename = System.IO.Path.GetExtension(context.Request["inlineattachmentname" + i]);
                    if (!String.IsNullOrWhiteSpace(filename) && !General.AllowedExtensions.Contains(filename))
                    {
                        throw new CustomException("Extension '" + filename + "' is not allowed as attachment.");
                    }
                }

                // The new article goes after the current highest sort order. For example, a
                // highest value of 41 gives 42, and an empty table gives 1.
                DataTable lastSortOrder = Database.ExecuteDataset("SELECT TOP 1 sortorder FROM htblknowledgebase ORDER BY sortorder DESC");
                int curSortOrder = lastSortOrder.Rows.Count > 0 ? int.Parse(lastSortOrder.Rows[0][0].ToString()) + 1 : 1;

                string sql = "INSERT htblknowledgebase (name, message, categoryid, sortorder, createdby) VALUES (@p1, @p2, @p3, @p4, @p5)";
                IDbDataParameter[] parameters = new IDbDataParameter[5];
                parameters[0] = Database.NewDBParameter("@p1", name);
                parameters[1] = Database.NewDBParameter("@p2", text);
                parameters[2] = Database.NewDBParameter("@p3", kbkeyid);
                parameters[3] = Database.NewDBParameter("@p4", curSortOrder);
                parameters[4] = Database.NewDBParameter("@p5", User.Current().UserID);
                // ExecuteInsert returns the new row's id in kbid. That id is then the prefix of
                // every file saved for this article.
                Database.ExecuteInsert(sql, out kbid, parameters);

                // MapPath("~") plus a forward-slash suffix. The Replace collapses doubled
                // backslashes, and the folder is created the first time it is needed.
                String kbFilesPath = context.Server.MapPath("~") + "/Knowledgebase/kbfiles/";
                kbFilesPath = kbFilesPath.Replace("\\\\", "\\");
                if (!Directory.Exists(kbFilesPath)) { Directory.CreateDirectory(kbFilesPath); }
                
                //Save uploaded article files:
                for (int i = 0; i < files.Count; i++)
                {
                    if (files[i].FileName != "")
                    {
                        //Get filename without full path (e.g. for IE)
                        String tempFilename = files[i].FileName.IndexOf('\\') > -1 ? (files[i].FileName.Substring(files[i].FileName.LastIndexOf('\\') + 1)) : files[i].FileName;
                        // Browsers that post the full client path send names like
                        // "C:\docs\guide.pdf". Only the text after the last backslash is kept, so
                        // with kbid 57 the file is stored as "57_guide.pdf". GetKbFilePath throws
                        // for names that resolve outside the folder.
                        String fullpath = GetKbFilePath(kbFilesPath, kbid + "_" + tempFilename);
                        
                        files[i].SaveAs(fullpath);
                    }
                }

                //Save inline attachments
                for (int i = 1; i <= int.Parse(context.Request["inlineattachments"]); i++)
                {
                    // Each value is expected to be a data URL such as
                    // "data:application/pdf;base64,JVBE…". The test needs "base64" after position
                    // 0. The +7 skips "base64," so that only the payload is decoded.
                    int inlinecontent = (context.Request["inlineattachment" + i] ?? "").IndexOf("base64");
                    if (context.Request["inlineattachment" + i] != null && inlinecontent > 0)
                    {
                        byte[] buffer = Convert.FromBase64String(context.Request["inlineattachment" + i].Substring(inlinecontent + 7));

                        // The stored name is the posted attachment name with the article id in
                        // front. It passed the extension check above.
                        string attachmentName = kbid + "_" + context.Request["inlineattachmentname" + i];

                        try{
                            // FileMode.CreateNew throws if the file already exists. The empty
                            // catch swallows that and any other write error, so a failed
                            // attachment is dropped without reaching the JSON error.
                            using (FileStream outStream = new FileStream(GetKbFilePath(kbFilesPath, attachmentName), FileMode.CreateNew, FileAccess.Write, FileShare.None))
                            {
                                outStream.Write(buffer, 0, buffer.Length);
                            }
                        }
                        catch { }
                    }
                }

                //Description - replace image src with Knowledgebase hyperlink
                filecount = 0;
                // finaltext is built piece by piece. j marks where the untouched part of text
                // continues after the last rewritten image.
                finaltext = "";
                j = 0;
                // Each pass finds the next `src="data:image/` after j. filecount is relative to j
                // and is made absolute on the next line.
                while ((filecount = text.Substring(j, text.Length - j).IndexOf("src=\"data:image/")) > -1) 
                {
                    filecount = filecount + j;
                    // `src="data:image/` is 16 characters, so the type runs from filecount+16 to
                    // the next ';'. For `data:image/png;base64,` it is "png".
                    string type = text.Substring((filecount+16),(text.Substring(filecount+16)).IndexOf(';'));
                    // The search starts at filecount+15, the slash of "image/", which is past the
                    // opening quote at filecount+4. So tagend is the quote that closes the src
                    // value, and tagend2 is the next '>'.
                    int tagend  = text.Substring(filecount + 15).IndexOf('"') + filecount + 15;
                    int tagend2 =   text.Substring(filecount + 15).IndexOf(">") + filecount + 15;
                    // The file name comes from the last `alt="` before that '>', taken up to its
                    // closing quote. With `alt="chart.png"` the tag is "chart.png".
                    int tagbegin =  text.Substring(0,tagend2).LastIndexOf("alt=\"");
                    tag = (tagbegin == -1) ? "" : text.Substring(tagbegin + 5, text.Substring(tagbegin + 5).IndexOf('"'));

                    if(tag == "") {
                        // When there is no alt text, a new GUID plus the image type is used.
                        // "jpeg" becomes "jpg", so a JPEG gets a name like "<guid>.jpg".
                        tag = Guid.NewGuid()+"."+(type == "jpeg" ? "jpg" : type );
                    }
                    // The payload starts 8 characters after the ';', which skips ";base64,", and
                    // ends at the closing quote. It is decoded, loaded as a System.Drawing image
                    // and saved as kbid_tag in kbfiles.
                    using (MemoryStream stream1 = new MemoryStream(Convert.FromBase64String(text.Substring(text.Substring(filecount).IndexOf(';') + filecount + 8, tagend - (text.Substring(filecount).IndexOf(';') + filecount + 8)))))
                    {
                        Image image = Image.FromStream(stream1);
                        image.Save(GetKbFilePath(kbFilesPath, kbid + "_" + tag));
                    }
                    // The output keeps everything up to and including `src="` (filecount+5), then
                    // adds the cid reference and a closing quote. Example: `<img
                    // src="data:image/png;base64,iVBO…" alt="chart.png">` with kbid 57 becomes
                    // `<img src="cid:57_chart.png" alt="chart.png">`, and j moves past the old
                    // closing quote.
                    finaltext += (text.Substring(j, filecount + 5 - j)) + "cid:" + kbid + "_" + tag + "\""; 
                    j = tagend + 1;
                }
                // Copies the text after the last image. The result is sanitized again because it
                // was rebuilt from substrings.
                finaltext += text.Substring(j, text.Length - j);
                finaltext = Vereyon.Web.HtmlSanitizer.SanitizeHtml(finaltext);

                // Replaces the message stored by the insert with the version that holds cid
                // references.
                sql = "UPDATE htblknowledgebase SET message = @p1 WHERE kbid = @p2";
                parameters = new IDbDataParameter[2];
                parameters[0] = Database.NewDBParameter("@p1", finaltext);
                parameters[1] = Database.NewDBParameter("@p2", kbid);
                Database.ExecuteNonQuery(sql, parameters);

                // A user whose language is not English also gets a translation row in their own
                // language with the same name and text. The main row keeps the same text as well.
                if (User.Current().Lang != Language.Eng)
                {
                    sql = "INSERT htblknowledgebaseLang (kbid, language, name, message) VALUES (@p1, @p2, @p3, @p4)";
                    parameters = new IDbDataParameter[4];
                    parameters[0] = Database.NewDBParameter("@p1", kbid);
                    parameters[1] = Database.NewDBParameter("@p2", (int)User.Current().Lang);
                    parameters[2] = Database.NewDBParameter("@p3", name);
                    parameters[3] = Database.NewDBParameter("@p4", finaltext);

                    Database.ExecuteNonQuery(sql, parameters);
                }

                //Return name and kbid
                jro.AddedRows.Add(new string[2] { name, kbid.ToString() });
                // The client gets the new name and id in AddedRows, and the id again as ArticleID.
                jro.ArticleID = kbid;

                // Refreshes the new article and its category in the cache, then reloads the page
                // listener for this article.
                Controllers.CacheController.UpdateCacheItem(CacheItem.KBArticle, kbid, true);
                Controllers.CacheController.UpdateCacheItem(CacheItem.KBCategory, kbkeyid, true);
                CF.KnowledgebaseActions.ReloadKbPageListener(kbid);
            }
            catch (Exception ex)
            {
                // CustomException carries validation messages meant for the user and is not
                // logged. Every other exception is written to the error log. Both kinds go back as
                // Emsg with Error set.
                if (ex.GetType() != typeof(CustomException)) { ErrorLogging.LogToFile(ex, ""); }
                jro.Error = true;
                jro.Emsg = ex.Message;
            }
            // Some JSON is written on every path through this method, both on success and on
            // error.
            p.Response.Write(jro.GetJson());
        }

        /// <summary>
        /// Deletes one article and its files after checking edit rights on its current category. It
        /// answers with "ok" and the category id, so the client can refresh that category.
        /// </summary>
        private static void deletekbarticle()
        {
            JsReturnObject jro = new JsReturnObject();
            HttpContext context = HttpContext.Current;
            Page p = (Page)HttpContext.Current.Handler;
            int kbid = 0, kbkeyid = 0;

            try
            {
                // The id can arrive as "kbid" or as "articleid".
                kbid = int.Parse(context.Request["kbid"] ?? context.Request["articleid"]);
                string sql = "SELECT categoryid FROM htblknowledgebase WHERE kbid = @p1";
                IDbDataParameter[] parameters = new IDbDataParameter[1];
                parameters[0] = Database.NewDBParameter("@p1", kbid);
                // The category is read from the stored row, not from the request, so the rights
                // check applies to where the article really lives.
                kbkeyid = int.Parse(Database.ExecuteScalar(sql, parameters).ToString());

                //Security
                if (((Dictionary<int, bool>)context.Session["kbcategories"]).ContainsKey(kbkeyid) && ((Dictionary<int, bool>)context.Session["kbcategories"])[kbkeyid] == true){ }
                else { throw new Exception("You do not have edit rights for this knowledgebase category.");}

                // The row is removed only after the rights check, which throws for categories the
                // session cannot edit.
                sql = "DELETE FROM htblknowledgebase WHERE kbid=@p1";
                parameters = new IDbDataParameter[1];
                parameters[0] = Database.NewDBParameter("@p1", kbid);
                Database.ExecuteDataset(sql, parameters);

                //Delete saved files
                if (Directory.Exists(context.Server.MapPath("~") + "/Knowledgebase/kbfiles/"))
                {
                    DirectoryInfo dir = new DirectoryInfo(context.Server.MapPath("~") + "/Knowledgebase/kbfiles/");
                    // The pattern "12_*" matches files stored for article 12, such as
                    // "12_manual.pdf". It does not match "112_manual.pdf", because the id must be
                    // at the start of the name.
                    FileInfo[] fi = dir.GetFiles(kbid.ToString() + "_*"); 
                    foreach (FileInfo f in fi)
                    {
                        f.Delete();
                    }
                }
                //Remove the article from the search index
                ArticleIndexer.RemoveArticle(kbid.ToString());
                // CatID tells the client which category list to refresh. The article's cache entry
                // is dropped and its category is rebuilt.
                jro.AddedRows.Add(new string[1] { "ok" });
                jro.CatID = kbkeyid;
                Controllers.CacheController.DeleteCacheItem(CacheItem.KBArticle, kbid);
                Controllers.CacheController.UpdateCacheItem(CacheItem.KBCategory , kbkeyid, true);
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(CustomException)) { ErrorLogging.LogToFile(ex, ""); }
                jro.Error = true;
                jro.Emsg = ex.Message;
            }
            p.Response.Write(jro.GetJson());
        }

        /// <summary>
        /// Saves edits to an article. Edit rights are required on both its stored category and the
        /// posted target category. The text is rewritten in two passes, files are deleted and
        /// saved, and the caches are updated. The English text goes into the main row; other
        /// languages go into the translation table.
        /// </summary>
        private static void EditKbArticle()
        {
            HttpContext context = HttpContext.Current;
            Page p = (Page)HttpContext.Current.Handler;
            JsReturnObject jro = new JsReturnObject();
            HttpFileCollection files = context.Request.Files;
            // the popups' article form names the text kbtext; the dialog's URL holds the id
            int kbid = int.Parse(context.Request["kbid"] ?? context.Request["id"]);
            string name = context.Request["name"];
            string text = context.Request["text"] ?? context.Request["kbtext"];
            // "category" is the target category, and kbno may differ from the stored one. The id
            // and the category are parsed before the try, so a missing or invalid value throws out
            // of this method without writing JSON.
            int kbno = int.Parse(context.Request["category"]);
            int i, j, filecount;

            try
            {
                string sql = "SELECT categoryid FROM htblknowledgebase WHERE kbid = @p1";
                IDbDataParameter[] parameters1 = new IDbDataParameter[1];
                parameters1[0] = Database.NewDBParameter("@p1", kbid);
                // The current category comes from the stored row. Moving an article needs edit
                // rights on both the old category and the new one.
                int kbkeyid = int.Parse(Database.ExecuteScalar(sql, parameters1).ToString());
                //Security
                if (((Dictionary<int, bool>)context.Session["kbcategories"]).ContainsKey(kbkeyid) && ((Dictionary<int, bool>)context.Session["kbcategories"])[kbkeyid] == true) { }
                else { throw new Exception("You do not have edit rights for this knowledgebase category."); }
                if (((Dictionary<int, bool>)context.Session["kbcategories"]).ContainsKey(kbno) && ((Dictionary<int, bool>)context.Session["kbcategories"])[kbno] == true) { }
                else { throw new Exception("You do not have edit rights for this knowledgebase category."); }

                //Check for valid file extensions:
                for (i = 0; i < files.Count; i++)
                {
                    if (files[i].FileName != "")
                    {
                        string extension = System.IO.Path.GetExtension(files[i].FileName).ToLower();
                        if (!General.AllowedExtensions.Contains(extension))
                        {
                            throw new CustomException("Extension '" + extension + "' is not allowed as attachment.");
                        }
                    }
                }
                for (i = 1; i <= int.Parse(context.Request["inlineattachments"]); i++)
                {
                    string filename = System.IO.Path.GetExtension(context.Request["inlineattachmentname" + i]);
                    if (!String.IsNullOrWhiteSpace(filename) && !General.AllowedExtensions.Contains(filename))
                    {
                        throw new CustomException("Extension '" + filename + "' is not allowed as attachment.");
                    }
                }

                // The folder is made ready before the image pass, which saves into it.
                String kbFilesPath = context.Server.MapPath("~") + "/Knowledgebase/kbfiles/";
                kbFilesPath = kbFilesPath.Replace("\\\\", "\\");
                if (!Directory.Exists(kbFilesPath)) { Directory.CreateDirectory(kbFilesPath); }


                //Description - replace image src with Knowledgebase hyperlink
                string intext = "";
                // The first pass turns images that already point at the kbfiles URL back into cid
                // references, so what the editor displays as URLs is stored as cid again. i is the
                // resume index in text.
                i = 0;

                //First existing knowledgebase files...
                while ((filecount = text.Substring(i, text.Length - i).IndexOf("src=\"" + General.PathPrefix() + "Knowledgebase/kbfiles/")) > -1) 
                {
                    filecount = filecount + i;
                    // j is the quote that closes the src value, and endtag is the next '>'. Both
                    // searches start 15 characters after the match.
                    j = text.Substring(filecount + 15).IndexOf('"') + filecount + 15;
                    int endtag = text.Substring(filecount + 15).IndexOf(">") + filecount + 15;
                    // The stored name is read from filecount+28 up to the character before the
                    // tag's '>'. The attribute is rewritten as `src="cid:<name>"`, and i moves
                    // past the closing quote.
                    intext += (text.Substring(i, filecount + 5 - i)) + "cid:" + (text.Substring(filecount + 28, endtag - 1 - (filecount + 28))) + "\""; 
                    i = j + 1;
                }
                intext += text.Substring(i, text.Length - i);
                text = "";
                i = 0;

                // The second pass turns newly pasted images into files, in the same way as in
                // AddKnowledge. It reads intext and builds text anew.
                while ((filecount = intext.Substring(i, intext.Length - i).IndexOf("src=\"data:image/")) > -1) //base64-encoded image
                {
                    filecount = filecount + i;
                    string type = intext.Substring((filecount + 16), (intext.Substring(filecount + 16)).IndexOf(';'));
                    // Despite its name, type2 is the quote that closes the src value, and tagend
                    // is the next '>'. The alt text before that '>' becomes the file name.
                    int type2 = intext.Substring(filecount + 15).IndexOf('"') + filecount + 15;
                    int tagend = intext.Substring(filecount + 15).IndexOf(">") + filecount + 15;
                    int tagbegin = intext.Substring(0, tagend).LastIndexOf("alt=\"");
                    string tag = (tagbegin == -1) ? "" : intext.Substring(tagbegin + 5, intext.Substring(tagbegin + 5).IndexOf('"'));

                    if (tag == "")
                    {
                        tag = Guid.NewGuid().ToString()+"."+(type == "jpeg" ? "jpg" : type);
                    }

                    using (MemoryStream stream1 = new MemoryStream(Convert.FromBase64String(intext.Substring(intext.Substring(filecount).IndexOf(';') + filecount + 8, type2 - (intext.Substring(filecount).IndexOf(';') + filecount + 8)))))
                    {
                        Image image = Image.FromStream(stream1);
                        image.Save(GetKbFilePath(kbFilesPath, kbid.ToString() + "_" + tag));
                    }
                    
                    // `src="` is kept and followed by the article's cid reference. Resuming at
                    // type2+1 skips the old data URL.
                    text += (intext.Substring(i, filecount + 5 - i)) + "cid:" + kbid + "_" + tag + "\"";

                    i = type2 + 1;
                }
                text += intext.Substring(i, intext.Length - i);
                // The rebuilt text is sanitized before it is stored in either table.
                text = Vereyon.Web.HtmlSanitizer.SanitizeHtml(text);

                // An English editor updates name, message, category and altered fields on the main
                // row. Any other language changes only its translation, plus the main row's
                // category and altered fields, so the English text stays as it was.
                if (User.Current().Lang == Language.Eng)
                {
                    sql = "UPDATE htblknowledgebase SET name=@p1, message=@p4, categoryid=@p5, altered=GETDATE(), alteredby=@p6 WHERE kbid=@p3";
                    IDbDataParameter[] parameters2 = new IDbDataParameter[5];
                    parameters2[0] = Database.NewDBParameter("@p1", name);
                    parameters2[1] = Database.NewDBParameter("@p3", kbid);
                    parameters2[2] = Database.NewDBParameter("@p4", text);
                    parameters2[3] = Database.NewDBParameter("@p5", kbno);
                    parameters2[4] = Database.NewDBParameter("@p6", User.Current().UserID);

                    Database.ExecuteNonQuery(sql, parameters2);
                }
                else
                {
                    sql = "SELECT name FROM htblknowledgebaseLang WHERE kbid = @p1 AND language = @p2";
                    IDbDataParameter[] parameters2 = new IDbDataParameter[2];
                    parameters2[0] = Database.NewDBParameter("@p1", kbid);
                    parameters2[1] = Database.NewDBParameter("@p2", (int)User.Current().Lang);

                    // No translation row for this article and language yet means insert; otherwise
                    // the existing row is updated.
                    if (Database.ExecuteDataset(sql, parameters2).Rows.Count == 0)
                    {
                        //Currently no translation, so insert:
                        sql = "INSERT htblknowledgebaseLang (kbid, language, name, message) VALUES (@p1, @p2, @p3, @p4)";
                        parameters2 = new IDbDataParameter[4];
                        parameters2[0] = Database.NewDBParameter("@p1", kbid);
                        parameters2[1] = Database.NewDBParameter("@p2", (int)User.Current().Lang);
                        parameters2[2] = Database.NewDBParameter("@p3", name);
                        parameters2[3] = Database.NewDBParameter("@p4", text);

                        Database.ExecuteNonQuery(sql, parameters2);
                    }
                    else        
                    {
                        //Update:
                        sql = "UPDATE htblknowledgebaseLang SET name = @p1, message = @p2 WHERE kbid = @p3 AND language = @p4";
                        parameters2 = new IDbDataParameter[4];
                        parameters2[0] = Database.NewDBParameter("@p1", name);
                        parameters2[1] = Database.NewDBParameter("@p2", text);
                        parameters2[2] = Database.NewDBParameter("@p3", kbid);
                        parameters2[3] = Database.NewDBParameter("@p4", (int)User.Current().Lang);

                        Database.ExecuteNonQuery(sql, parameters2);
                    }

                    // The category move and the change stamp apply to the main row whatever the
                    // editor's language.
                    sql = "UPDATE htblknowledgebase SET altered=GETDATE(), alteredby=@p6, categoryid=@p5 WHERE kbid=@p3";
                    IDbDataParameter[] parameters = new IDbDataParameter[3];
                    parameters[0] = Database.NewDBParameter("@p3", kbid);
                    parameters[1] = Database.NewDBParameter("@p5", kbno);
                    parameters[2] = Database.NewDBParameter("@p6", User.Current().UserID);

                    Database.ExecuteNonQuery(sql, parameters);
                }

                // "filestodelete" must be present: ToString on a missing value throws, and the
                // catch turns that into error JSON after the database update has already run.
                // Names are separated by "|||" and used as given, without adding the kbid prefix.
                string filestodelete = context.Request["filestodelete"].ToString();
                string[] filenames = filestodelete.Split(new string[] { "|||" }, StringSplitOptions.None);
                foreach (string filename in filenames)
                {
                    if (filename != "")
                    {
                        // A name that resolves outside the folder makes GetKbFilePath throw. That
                        // error, like a failed delete, is swallowed by the empty catch.
                        try
                        {
                            System.IO.File.Delete(GetKbFilePath(kbFilesPath, filename));
                        }
                        catch { }
                    }
                }

                //Save uploaded article files:
                for (i = 0; i < files.Count; i++)
                {
                    // The old files are deleted before the new uploads are saved, so a new file
                    // with the same name as a removed one ends up on disk.
                    if (files[i].FileName != "")
                    {
                        //Get filename without full path (e.g. for IE)
                        String tempFilename = files[i].FileName.IndexOf('\\') > -1 ? (files[i].FileName.Substring(files[i].FileName.LastIndexOf('\\') + 1)) : files[i].FileName;
                        String fullpath = GetKbFilePath(kbFilesPath, kbid + "_" + tempFilename);

                        files[i].SaveAs(fullpath);
                    }
                }

                //Save inline attachments
                for (i = 1; i <= int.Parse(context.Request["inlineattachments"]); i++)
                {
                    int inlinecontent = (context.Request["inlineattachment" + i] ?? "").IndexOf("base64");
                    if (context.Request["inlineattachment" + i] != null && inlinecontent > 0)
                    {
                        byte[] buffer = Convert.FromBase64String(context.Request["inlineattachment" + i].Substring(inlinecontent + 7));

                        using (MemoryStream stream = new MemoryStream(buffer))
                        {
                            string attachmentName = kbid + "_" + context.Request["inlineattachmentname" + i];

                            try
                            {
                                // CreateNew fails on an existing name, and the empty catch then
                                // skips that inline attachment without an error.
                                using (FileStream outStream = new FileStream(GetKbFilePath(kbFilesPath, attachmentName), FileMode.CreateNew, FileAccess.Write, FileShare.None))
                                {
                                    outStream.Write(buffer, 0, buffer.Length);
                                }
                            }
                            catch { }
                        }
                    }
                }
                // The reply holds the saved name and the target category, so the client can put
                // the article in its new list.
                jro.AddedRows.Add(new string[2] { name, kbno.ToString() });
                jro.ArticleID = kbid;

                Controllers.CacheController.UpdateCacheItem(CacheItem.KBArticle, kbid, true);
                // The article entry is always refreshed. The category entries are refreshed only
                // when the article moved, and then both the old and the new category are updated.
                if (kbno != kbkeyid)
                {
                    Controllers.CacheController.UpdateCacheItem(CacheItem.KBCategory, kbno, true);
                    Controllers.CacheController.UpdateCacheItem(CacheItem.KBCategory, kbkeyid, true);
                }
                CF.KnowledgebaseActions.ReloadKbPageListener(kbid);
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(CustomException)) { ErrorLogging.LogToFile(ex, ""); }
                jro.Error = true;
                jro.Emsg = ex.Message;
            }
            p.Response.Write(jro.GetJson());
        }

        /// <summary>
        /// Saves every language version of one article at once. Each posted text gets the same
        /// two-pass image rewriting, then all translation rows are deleted and written again for
        /// the enabled languages, and key 1 goes into the main row. The article id stays the raw
        /// "id" string in SQL parameters and file names.
        /// </summary>
        private static void EditKblang()
        {
            HttpContext context = HttpContext.Current;
            Page p = (Page)HttpContext.Current.Handler;
            JsReturnObject jro = new JsReturnObject();
            // sql1 removes every translation of the article, sql2 inserts one translation again,
            // and sql3 rewrites the main row's name, message and change stamp.
            string sql1 = "DELETE FROM htblknowledgebaseLang WHERE kbid = @p1";
            string sql2 = "INSERT htblknowledgebaseLang (kbid, [language], name, message) VALUES (@p1,@p2,@p3,@p4)";
            string sql3 = "UPDATE htblknowledgebase SET name = @p1, message = @p3, altered=GETDATE(), alteredby=@p6 WHERE kbid = @p2";

            try
            {
                string sql = "SELECT categoryid FROM htblknowledgebase WHERE kbid = @p1";
                IDbDataParameter[] parameters = new IDbDataParameter[1];
                parameters[0] = Database.NewDBParameter("@p1", context.Request["id"]);
                // The stored category decides the rights check. A single editable category is
                // enough to overwrite every language.
                int kbkeyid = int.Parse(Database.ExecuteScalar(sql, parameters).ToString());

                //Security
                if (((Dictionary<int, bool>)context.Session["kbcategories"]).ContainsKey(kbkeyid) && ((Dictionary<int, bool>)context.Session["kbcategories"])[kbkeyid] == true) { }
                else { throw new Exception("You do not have edit rights for this knowledgebase category."); }

                int filecount;
                string intext, tag, path;
                string[] finaltext = new string[Enum.GetValues(typeof(Language)).Length];

                foreach (Language l in Enum.GetValues(typeof(Language)))
                {
                    // The text of language n comes from "lang{n}x", for example "lang2x". A
                    // missing field gives an empty string, which produces an empty message.
                    intext = context.Request["lang" + (int)l + "x"] ?? "";
                    path = context.Server.MapPath("~") + "/Knowledgebase/kbfiles/";
                    path = path.Replace("\\\\", "\\");
                    if (!Directory.Exists(path))
                    {
                        Directory.CreateDirectory(path);
                    }

                    //Description - replace image src with Knowledgebase hyperlink
                    string input = "";
                    int i = 0;
                    // The first pass finds images linked as `src="kbfiles/…"`. If the first '>'
                    // comes before the closing quote, the end of the tag is searched as "&gt;"
                    // instead, so escaped markup is also matched.
                    while ((filecount = intext.Substring(i, intext.Length - i).IndexOf("src=\"kbfiles/")) > -1)
                    {
                        filecount = filecount + i;
                        int j2 = intext.Substring(filecount + 7).IndexOf('"') + filecount + 7;
                        int tagend = intext.Substring(filecount + 7).IndexOf(">") + filecount + 7;
                        if (tagend < j2)
                        {
                            tagend = intext.Substring(filecount + 7).IndexOf("&gt;") + filecount + 7;
                        }
                        // `src="kbfiles/` is 13 characters, so the name starts at filecount+13 and
                        // ends at tagend−1. Example: `src="kbfiles/57_a.png">` gives "57_a.png"
                        // and becomes `src="cid:57_a.png"`. i resumes after the quote at j2.
                        input += (intext.Substring(i, filecount + 5 - i)) + "cid:" + (intext.Substring(filecount + 13, tagend - 1 - (filecount + 13))) + "\"";
                        i = j2 + 1;
                    }
                    input += intext.Substring(i, intext.Length - i);
                    intext = "";
                    i = 0;

                    // The second pass saves pasted images as "{id}_{alt or GUID}" and puts cid
                    // references in their place, as in the other handlers.
                    while ((filecount = input.Substring(i, input.Length - i).IndexOf("src=\"data:image/")) > -1) //base64-encoded image
                    {
                        filecount = filecount + i;
                        string type = input.Substring((filecount + 16), (input.Substring(filecount + 16)).IndexOf(';'));
                        int type2 = input.Substring(filecount + 15).IndexOf('"') + filecount + 15;
                        int tagend = input.Substring(filecount + 15).IndexOf(">") + filecount + 15;
                        int tagbegin = input.Substring(0, tagend).LastIndexOf("alt=\"");
                        tag = (tagbegin == -1) ? "" : input.Substring(tagbegin + 5, input.Substring(tagbegin + 5).IndexOf('"'));

                        if (tag == "")
                        {
                            tag = Guid.NewGuid().ToString()+"."+(type == "jpeg" ? "jpg" : type);
                        }

                        using (MemoryStream stream1 = new MemoryStream(Convert.FromBase64String(input.Substring(input.Substring(filecount).IndexOf(';') + filecount + 8, type2 - (input.Substring(filecount).IndexOf(';') + filecount + 8)))))
                        {
                            Image image = Image.FromStream(stream1);
                            image.Save(GetKbFilePath(path, context.Request["id"] + "_" + tag));
                        }

                        intext += (input.Substring(i, filecount + 5 - i)) + "cid:" + context.Request["id"] + "_" + tag + "\"";

                        i = type2 + 1;
                    }
                    intext += input.Substring(i, input.Length - i);

                    intext = Vereyon.Web.HtmlSanitizer.SanitizeHtml(intext);

                    finaltext[(int)l - 1] = intext;
                }
                // The translations are deleted only after every language text has been processed.
                // An exception in the image passes therefore leaves the existing rows untouched.
                parameters = new IDbDataParameter[1];
                parameters[0] = Database.NewDBParameter("@p1", context.Request["id"]);
                Database.ExecuteNonQuery(sql1, parameters);

                // Only languages marked enabled in the cached list are written again, so
                // translations of disabled languages are removed by the delete above. Key 1 is
                // skipped here and saved in the main row. The name comes from "lang{key}" and the
                // text from finaltext[key−1].
                foreach (KeyValuePair<int, LanguageModel> la in ((Dictionary<int, LanguageModel>)Controllers.CacheController.GetFromCache(CacheItem.Languages)).Where(lm => lm.Value.Enabled))
                {
                    if (la.Key != 1)
                    {
                        sql = sql2;
                        parameters = new IDbDataParameter[5];
                        parameters[0] = Database.NewDBParameter("@p1", context.Request["id"]);
                        parameters[1] = Database.NewDBParameter("@p2", la.Key);
                        parameters[2] = Database.NewDBParameter("@p3", context.Request["lang" + la.Key]);
                        parameters[3] = Database.NewDBParameter("@p4", finaltext[(la.Key - 1)]);
                        parameters[4] = Database.NewDBParameter("@p5", context.Request["lang" + la.Key + "xx"] ?? "");
                        Database.ExecuteNonQuery(sql, parameters);
                    }
                }

                //reinsert English into original table:
                sql = sql3;
                parameters = new IDbDataParameter[5];
                parameters[0] = Database.NewDBParameter("@p2", context.Request["id"]);
                parameters[1] = Database.NewDBParameter("@p1", context.Request["lang1"]); //name
                parameters[2] = Database.NewDBParameter("@p3", finaltext[0]); //Text
                parameters[3] = Database.NewDBParameter("@p4", (context.Request["lang1xx"] ?? ""));
                parameters[4] = Database.NewDBParameter("@p6", User.Current().UserID);
                Database.ExecuteNonQuery(sql, parameters);

                // The article's listener is reloaded, and the whole KBArticle cache is filled
                // again instead of only this one entry.
                CF.KnowledgebaseActions.ReloadKbPageListener(int.Parse(context.Request["id"]));

                var cacheItemList = new List<CacheItem>();
                cacheItemList.Add(CacheItem.KBArticle);
                Controllers.CacheController.FillCache(cacheItemList, true);
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(CustomException)) { ErrorLogging.LogToFile(ex, ""); }
                jro.Error = true;
                jro.Emsg = ex.Message;
            }
            p.Response.Write(jro.GetJson());
        }

        /// <summary>
        /// Sends one stored knowledgebase file as a download. The name is accepted only if it
        /// contains neither '\' nor '/', so only files directly inside kbfiles can be reached.
        /// </summary>
        private static void getFile()
        {
            HttpContext context = HttpContext.Current;
            // Splitting on a separator that does not occur gives exactly one part. "57_a.pdf"
            // passes, while "../x.pdf" and "sub\x.pdf" are rejected and nothing is written. A
            // missing "file" value throws, and nothing here catches it.
            if (context.Request["file"].ToString().Split(new Char[] { '\\' }).Count() == 1)
            {
                if (context.Request["file"].ToString().Split(new Char[] { '/' }).Count() == 1)
                {
                    // The requested name is used as the download name, and the content is sent as
                    // generic binary data.
                    context.Response.AddHeader("Content-Disposition", "attachment; filename=\"" + context.Request["file"] + "\"");
                    context.Response.ContentType = "application/octet-stream";
                    context.Response.TransmitFile(context.Server.MapPath(General.PathPrefix() + "Knowledgebase/kbfiles/" + context.Request["file"]));
                    context.Response.Flush();
                }
            }
        }

        /// <summary>
        /// Keeps the search text in the session under "kbsrch" for later use. It writes no
        /// response, and any exception is ignored.
        /// </summary>
        internal static void SetSearchTerm()
        {
            try
            {
                HttpContext.Current.Session["kbsrch"] = HttpContext.Current.Request["search"];
            }
            catch { }
        }

        /// <summary>
        /// Lists every cached category as id, name and article count, for the category menu's
        /// counts.
        /// </summary>
        private static void getkbcatamounts()
        {
            JsReturnObject jro = new JsReturnObject();
            Page p = (Page)HttpContext.Current.Handler;

            try
            {
                // The shared cache lock object is held while the cloned categories are read, so
                // the list is built under the same lock other cache users take.
                lock (CacheController.GetFromCache(CacheItem.KBCategories_lock))
                {
                    foreach (KBCategory c in KBCategoryController.GetClonedCachedKbCategories().Values)
                    {
                        jro.AddedRows.Add(new string[3] { 
                            c.KBCatergoryID.ToString(), 
                            c.Name, 
                            c.ArticleCount.ToString()
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(CustomException)){ ErrorLogging.LogToFile(ex, ""); }
                jro.Error = true;
                jro.Emsg = ex.Message;
            }
            p.Response.Write(jro.GetJson());
        }

        /// <summary>
        /// Creates an article from a ticket. Like AddKnowledge, it validates, inserts the row and
        /// rewrites pasted images. It also turns images that link to ticket attachments into copied
        /// kbfiles, and copies the ticket's attachments unless the user removed them. If anything
        /// throws, the catch deletes the new article row.
        /// </summary>
        private static void ConvertTicketToKnowledge()
        {
            JsReturnObject jro = new JsReturnObject();
            HttpContext context = HttpContext.Current;
            Page p = (Page)HttpContext.Current.Handler;
            int j, filecount, kbkeyid, ticketid, kbid = 0;
            string filename, name, extension, text, finaltext, tag, attachmentsPath;

            try
            {
                // the names of the popups' article form (name, kbtext, catid) as well; no filestodelete: none
                name = context.Request["title"] ?? context.Request["name"];
                text = Vereyon.Web.HtmlSanitizer.SanitizeHtml(context.Request["text"] ?? context.Request["kbtext"]);
                kbkeyid = int.Parse(context.Request["category"] ?? context.Request["catid"]);
                // "tick" is the ticket id, and it is required.
                ticketid = int.Parse(context.Request["tick"]);
                // "filestodelete" lists the file ids of ticket attachments the user removed,
                // separated by "|||". When it is missing, the list holds only "", which matches no
                // file id.
                string[] filestoskip = (context.Request["filestodelete"] ?? "").Split(new string[] { "|||" }, StringSplitOptions.None);
                HttpFileCollection files = context.Request.Files;

                //Security
                if (((Dictionary<int, bool>)context.Session["kbcategories"]).ContainsKey(kbkeyid) && ((Dictionary<int, bool>)context.Session["kbcategories"])[kbkeyid] == true) { }
                else { throw new Exception("You do not have edit rights for this knowledgebase category."); }

                //Check for valid file extensions:
                for (int i = 0; i < files.Count; i++)
                {
                    if (files[i].FileName != "")
                    {
                        extension = System.IO.Path.GetExtension(files[i].FileName).ToLower();
                        if (!General.AllowedExtensions.Contains(extension))
                        {
                            throw new CustomException("Extension '" + extension + "' is not allowed as attachment.");
                        }
                    }
                }
                for (int i = 1; i <= int.Parse(context.Request["inlineattachments"]); i++)
                {
                    filename = System.IO.Path.GetExtension(context.Request["inlineattachmentname" + i]);
                    if (!String.IsNullOrWhiteSpace(filename) && !General.AllowedExtensions.Contains(filename))
                    {
                        throw new CustomException("Extension '" + filename + "' is not allowed as attachment.");
                    }
                }

                // The sort order follows the same rule as in AddKnowledge: the highest value plus
                // 1, or 1 for an empty table.
                DataTable lastSortOrder = Database.ExecuteDataset("SELECT TOP 1 sortorder FROM htblknowledgebase ORDER BY sortorder DESC");
                int curSortOrder = lastSortOrder.Rows.Count > 0 ? int.Parse(lastSortOrder.Rows[0][0].ToString()) + 1 : 1;

                // Unlike AddKnowledge, no createdby value is set for converted articles.
                string sql = "INSERT htblknowledgebase (name, message, categoryid, sortorder) VALUES (@p1, @p2, @p3, @p4)";
                IDbDataParameter[] parameters = new IDbDataParameter[4];
                parameters[0] = Database.NewDBParameter("@p1", name);
                parameters[1] = Database.NewDBParameter("@p2", text);
                parameters[2] = Database.NewDBParameter("@p3", kbkeyid);
                parameters[3] = Database.NewDBParameter("@p4", curSortOrder);
                Database.ExecuteInsert(sql, out kbid, parameters);

                String kbFilesPath = context.Server.MapPath("~") + "/Knowledgebase/kbfiles/";
                kbFilesPath = kbFilesPath.Replace("\\\\", "\\");
                if (!Directory.Exists(kbFilesPath)) { Directory.CreateDirectory(kbFilesPath); }
                // Inline ticket links are copied from the fixed folder helpdesk/files. The later
                // copy of all attachments uses the configured attachments folder.
                String ticketFilesPath = (context.Server.MapPath("~") + "/helpdesk/files/").Replace("\\\\", "\\");

                //Ticket attachments shown inline (encoded links)
                finaltext = "";
                j = 0;
                // This first pass handles HTML-encoded links. The matched text is 60 characters,
                // so filecount+55+5 is where the file uid starts. srcbegin is kept so the rewrite
                // can start right after `src="`.
                while ((filecount = text.Substring(j, text.Length - j).IndexOf("src=\"HelpdeskActions.aspx?action=getattachement&amp;fileuid=")) > -1)
                {
                    int srcbegin = filecount + j;
                    filecount = filecount + 55 + j + 5;
                    // tagend is the quote that closes the src value, and uidend is the next
                    // "&amp;". Both searches start 15 characters into the uid.
                    int tagend = text.Substring(filecount + 15).IndexOf('"') + filecount + 15;
                    int uidend = text.Substring(filecount + 15).IndexOf("&amp;") + filecount + 15;
                    string fileuid = text.Substring(filecount, uidend - filecount);
                    // The note id starts nine characters after the uid ends, past the "&amp;" and
                    // the parameter name that follows it, and runs up to the closing quote.
                    string noteid = text.Substring(filecount + fileuid.Length + 9, tagend - (filecount + fileuid.Length + 9));

                    sql = "SELECT filename FROM htblattachements INNER JOIN htblfiles ON htblfiles.fileid = htblattachements.fileid WHERE htblfiles.uid = @p1 AND htblattachements.noteid = @p2";
                    parameters = new IDbDataParameter[2];
                    parameters[0] = Database.NewDBParameter("@p1", fileuid);
                    parameters[1] = Database.NewDBParameter("@p2", noteid);
                    // The file name comes from the attachment record that matches both the uid and
                    // the note.
                    filename = Database.ExecuteScalar(sql, parameters).ToString();

                    try
                    {
                        // File.Copy does not overwrite, so it throws if the target exists, for
                        // example when the same image appears twice. The empty catch ignores that,
                        // and ignores a missing source as well.
                        System.IO.File.Copy(ticketFilesPath + fileuid, kbFilesPath + kbid + "_" + filename);
                    }
                    catch { }

                    // The link becomes `src="cid:{kbid}_{filename}"`. j moves past the old closing
                    // quote.
                    finaltext += (text.Substring(j, srcbegin + 5 - j)) + "cid:" + kbid + "_" + filename + "\"";
                    j = tagend + 1;
                }
                finaltext += text.Substring(j, text.Length - j);
                // The output of the first pass is the input of the second.
                text = finaltext;
                j = 0;
                finaltext = "";

                //Ticket attachments shown inline (plain links)
                while ((filecount = text.Substring(j, text.Length - j).IndexOf("src=\"HelpdeskActions.aspx?action=getattachement&fileuid=")) > -1)
                {
                    int srcbegin = filecount + j;
                    filecount = filecount + 51 + j + 5;
                    int tagend = text.Substring(filecount + 15).IndexOf('"') + filecount + 15;
                    int uidend = text.Substring(filecount + 15).IndexOf('&') + filecount + 15;
                    string fileuid = text.Substring(filecount, uidend - filecount);
                    string noteid = text.Substring(filecount + fileuid.Length + 5, tagend - (filecount + fileuid.Length + 5));

                    sql = "SELECT filename FROM htblattachements INNER JOIN htblfiles ON htblfiles.fileid = htblattachements.fileid WHERE htblfiles.uid = @p1 AND htblattachements.noteid = @p2";
                    parameters = new IDbDataParameter[2];
                    parameters[0] = Database.NewDBParameter("@p1", fileuid);
                    parameters[1] = Database.NewDBParameter("@p2", noteid);
                    filename = Database.ExecuteScalar(sql, parameters).ToString();

                    try
                    {
                        System.IO.File.Copy(ticketFilesPath + fileuid, kbFilesPath + kbid + "_" + filename);
                    }
                    catch { }

                    finaltext += (text.Substring(j, srcbegin + 5 - j)) + "cid:" + kbid + "_" + filename + "\"";
                    j = tagend + 1;
                }
                finaltext += text.Substring(j, text.Length - j);
                text = "";
                j = 0;

                //Description - replace image src with Knowledgebase hyperlink
                while ((filecount = finaltext.Substring(j, finaltext.Length - j).IndexOf("src=\"data:image/")) > -1)
                {
                    filecount = filecount + j;
                    string type = finaltext.Substring((filecount + 16), (finaltext.Substring(filecount + 16)).IndexOf(';'));
                    int tagend = finaltext.Substring(filecount + 15).IndexOf('"') + filecount + 15;
                    int tagend2 = finaltext.Substring(filecount + 15).IndexOf(">") + filecount + 15;
                    int tagbegin = finaltext.Substring(0, tagend2).LastIndexOf("alt=\"");
                    tag = (tagbegin == -1) ? "" : finaltext.Substring(tagbegin + 5, finaltext.Substring(tagbegin + 5).IndexOf('"'));

                    if (tag == "")
                    {
                        tag = Guid.NewGuid() + "." + (type == "jpeg" ? "jpg" : type);
                    }
                    using (MemoryStream stream1 = new MemoryStream(Convert.FromBase64String(finaltext.Substring(finaltext.Substring(filecount).IndexOf(';') + filecount + 8, tagend - (finaltext.Substring(filecount).IndexOf(';') + filecount + 8)))))
                    {
                        Image image = Image.FromStream(stream1);
                        image.Save(GetKbFilePath(kbFilesPath, kbid + "_" + tag));
                    }
                    text += (finaltext.Substring(j, filecount + 5 - j)) + "cid:" + kbid + "_" + tag + "\"";
                    j = tagend + 1;
                }
                text += finaltext.Substring(j, finaltext.Length - j);
                // The final HTML is sanitized, then stored over the message written by the insert.
                text = Vereyon.Web.HtmlSanitizer.SanitizeHtml(text);

                sql = "UPDATE htblknowledgebase SET message = @p1 WHERE kbid = @p2";
                parameters = new IDbDataParameter[2];
                parameters[0] = Database.NewDBParameter("@p1", text);
                parameters[1] = Database.NewDBParameter("@p2", kbid);
                Database.ExecuteNonQuery(sql, parameters);

                // A user whose language is not English also gets a translation row with the same
                // name and text.
                if (User.Current().Lang != Language.Eng)
                {
                    sql = "INSERT htblknowledgebaseLang (kbid, language, name, message) VALUES (@p1, @p2, @p3, @p4)";
                    parameters = new IDbDataParameter[4];
                    parameters[0] = Database.NewDBParameter("@p1", kbid);
                    parameters[1] = Database.NewDBParameter("@p2", (int)User.Current().Lang);
                    parameters[2] = Database.NewDBParameter("@p3", name);
                    parameters[3] = Database.NewDBParameter("@p4", text);

                    Database.ExecuteNonQuery(sql, parameters);
                }

                //Return name and kbid
                jro.AddedRows.Add(new string[2] { name, kbid.ToString() });
                // The reply is filled in here. A later exception still sets Error and removes the
                // row in the catch.
                jro.ArticleID = kbid;

                //Save uploaded article files:
                for (int i = 0; i < files.Count; i++)
                {
                    if (files[i].FileName != "")
                    {
                        //Get filename without full path (e.g. for IE)
                        String tempFilename = files[i].FileName.IndexOf('\\') > -1 ? (files[i].FileName.Substring(files[i].FileName.LastIndexOf('\\') + 1)) : files[i].FileName;
                        String fullpath = GetKbFilePath(kbFilesPath, kbid + "_" + tempFilename);

                        files[i].SaveAs(fullpath);
                    }
                }

                //Save inline attachments
                for (int i = 1; i <= int.Parse(context.Request["inlineattachments"]); i++)
                {
                    int inlinecontent = (context.Request["inlineattachment" + i] ?? "").IndexOf("base64");
                    if (context.Request["inlineattachment" + i] != null && inlinecontent > 0)
                    {
                        byte[] buffer = Convert.FromBase64String(context.Request["inlineattachment" + i].Substring(inlinecontent + 7));

                        string attachmentName = kbid + "_" + context.Request["inlineattachmentname" + i];

                        try
                        {
                            using (FileStream outStream = new FileStream(GetKbFilePath(kbFilesPath, attachmentName), FileMode.CreateNew, FileAccess.Write, FileShare.None))
                            {
                                outStream.Write(buffer, 0, buffer.Length);
                            }
                        }
                        catch { }
                    }
                }

                //Copy the ticket's attachments that were not removed
                sql = "SELECT htblfiles.fileid, htblfiles.uid AS thefile, htblattachements.filename FROM htblnotes INNER JOIN htblattachements ON htblnotes.noteid = htblattachements.noteid INNER JOIN htblfiles ON htblattachements.fileid = htblfiles.fileid\r\n                        WHERE (htblnotes.ticketid = @tid)";
                // Lists every attachment on every note of the ticket, with its file id, stored uid
                // and original name.
                parameters = new IDbDataParameter[1];
                parameters[0] = Database.NewDBParameter("@tid", ticketid);
                DataTable ticketAttachments = Database.ExecuteDataset(sql, parameters);

                DataTable hdsetup = (DataTable)context.Application["hdsetup"];
                // If "usecustomfolder" is set and "attachmentsfolder" is not empty, that folder is
                // used; otherwise helpdesk/files. A '/' is appended when missing, so the uid can
                // be added directly.
                attachmentsPath = (bool)hdsetup.Rows[0]["usecustomfolder"] && !String.IsNullOrEmpty(hdsetup.Rows[0]["attachmentsfolder"].ToString()) ? hdsetup.Rows[0]["attachmentsfolder"].ToString() : context.Server.MapPath("~") + "/helpdesk/files/";
                attachmentsPath = attachmentsPath.Replace("\\\\", "\\");
                if (!Directory.Exists(attachmentsPath)) { Directory.CreateDirectory(attachmentsPath); }
                if (attachmentsPath[attachmentsPath.Length - 1] != '/') { attachmentsPath += "/"; }

                foreach (DataRow attachment in ticketAttachments.Rows)
                {
                    // Attachments whose file id the user removed are skipped, and so are files
                    // already present, for example ones copied by the link passes. A failing copy
                    // here is not caught locally, so it ends the conversion and removes the row.
                    if (filestoskip.ToList().IndexOf(attachment["fileid"].ToString()) == -1)
                    {
                        if (!System.IO.File.Exists(kbFilesPath + kbid + "_" + attachment["filename"]))
                        {
                            System.IO.File.Copy(attachmentsPath + attachment["thefile"], kbFilesPath + kbid + "_" + attachment["filename"]);
                        }
                    }
                }

                Controllers.CacheController.UpdateCacheItem(CacheItem.KBArticle, kbid, true);
                Controllers.CacheController.UpdateCacheItem(CacheItem.KBCategory, kbkeyid, true);
                CF.KnowledgebaseActions.ReloadKbPageListener(kbid);
            }
            catch (Exception ex)
            {
                // Removes the article row inserted above. kbid is still 0 if the failure came
                // before the insert.
                string sql = "DELETE FROM htblknowledgebase WHERE kbid = @p1";
                IDbDataParameter[] parameters = new IDbDataParameter[1];
                parameters[0] = Database.NewDBParameter("@p1", kbid);
                Database.ExecuteNonQuery(sql, parameters);

                if (ex.GetType() != typeof(CustomException)) { ErrorLogging.LogToFile(ex, ""); }
                jro.Error = true;
                jro.Emsg = ex.Message;
            }
            p.Response.Write(jro.GetJson());
        }

        /// <summary>
        /// Imports articles from an uploaded CSV file, one article per row. The columns are
        /// category, title, text and pipe-separated attachment paths. After the first failing row,
        /// the rest are skipped and every article inserted so far is deleted, so an import is
        /// either complete or empty. The reply is JSON built by hand, with the number imported and
        /// the row errors.
        /// </summary>
        private static void ImportArticles()
        {
            HttpContext context = HttpContext.Current;
            int kbid = 0;
            Boolean failed = false;
            string attachmentExtension, message;

            // Only the first uploaded file is read, and that happens outside the try.
            HttpPostedFile file = context.Request.Files[0];
            string fileName = "";
            List<String[]> importedCsvFile = new List<String[]>();
            // Clears anything already buffered, so the JSON written at the end is the whole
            // response.
            context.Response.Clear();

            int lineNumber = 0;
            int failureCount = 0;
            List<int> kbnumbers = new List<int>();
            // Ids inserted by this request. On failure all of them are deleted; on success their
            // caches are refreshed.
            List<int> kbIdsThatCanBeRevertedSafely = new List<int>();
            Dictionary<int, string> failedRows = new Dictionary<int, string>();

            if (file.ContentLength > 0)
            {
                try
                {
                    string extension = System.IO.Path.GetExtension(file.FileName).ToLower();
                    // Only a ".csv" extension is accepted, compared after lowercasing. Anything
                    // else throws a CustomException with that message.
                    if (extension != ".csv")
                    {
                        fileName = fileName + "Only file extension .csv allowed.";
                        throw new CustomException(fileName);
                    }

                    //Add the data to an object
                    using (Stream inputStream = file.InputStream)
                    {
                        importedCsvFile = General.ParseCSV(inputStream, -1);
                    }

                    //check if the header is as it should:
                    string category = importedCsvFile[0][0].ToLower().Trim();
                    string title = importedCsvFile[0][1].ToLower().Trim();
                    string articlebody = importedCsvFile[0][2].ToLower().Trim();
                    string attachment = importedCsvFile[0][3].ToLower().Trim();
                    // The first line must name the columns in this order: category, title, text,
                    // attachments. Case and surrounding spaces are ignored, so "Category, Title
                    // ,TEXT,Attachments" passes. Any other header leads to an ArgumentException,
                    // and a header with fewer than four columns throws when it is read.
                    if (category == "category" && title == "title" && attachment == "attachments" && articlebody == "text")
                    {
                        for (lineNumber = 1; lineNumber < importedCsvFile.Count; lineNumber++)
                        {
                            try
                            {
                                // Once a line has failed, the remaining lines are passed over
                                // without work and without being counted, so failureCount never
                                // goes above 1 here.
                                if (!failed)
                                {
                                    category = importedCsvFile[lineNumber][0];
                                    title = importedCsvFile[lineNumber][1];
                                    articlebody = importedCsvFile[lineNumber][2];
                                    attachment = importedCsvFile[lineNumber][3];
                                    // The category is matched with LIKE on the trimmed name, so
                                    // '%' or '_' in the CSV act as wildcards. A result that
                                    // converts to 0 is reported as a missing category.
                                    string sql = "SELECT categoryid from htblknowledgebasecategories where name like @category";
                                    IDbDataParameter[] parameters = new IDbDataParameter[1];
                                    parameters[0] = Database.NewDBParameter("@category", category.Trim());
                                    int categoryId = Convert.ToInt32(Database.ExecuteScalar(sql, parameters));
                                    if (categoryId == 0)
                                    {
                                        throw new CustomException("Category '" + category + "' does not exist.");
                                    }

                                    // The title must not already exist in the main table. Titles
                                    // imported from earlier lines of the same file count too.
                                    sql = "SELECT name FROM htblknowledgebase WHERE name = @p1";
                                    parameters = new IDbDataParameter[1];
                                    parameters[0] = Database.NewDBParameter("@p1", title);
                                    if (Database.ExecuteDataset(sql, parameters).Rows.Count > 0)
                                    {
                                        throw new CustomException("This title is already in use.");
                                    }

                                    // Attachment paths are split on '|', with empty parts dropped.
                                    // Each path is a file on the server that must exist and have
                                    // an allowed extension, and all of them are checked before the
                                    // row is inserted.
                                    List<string> attachments = attachment.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries).ToList();
                                    foreach (string a in attachments)
                                    {
                                        if (!System.IO.File.Exists(a))
                                        {
                                            throw new CustomException("File '" + a + "' does not exist.");
                                        }

                                        attachmentExtension = System.IO.Path.GetExtension(a).ToLower();
                                        if (!General.AllowedExtensions.Contains(attachmentExtension))
                                        {
                                            throw new CustomException("Extension '" + attachmentExtension + "' is not allowed as attachment.");
                                        }
                                    }

                                    DataTable lastSortOrder = Database.ExecuteDataset("SELECT TOP 1 sortorder FROM htblknowledgebase ORDER BY sortorder DESC");
                                    int curSortOrder = lastSortOrder.Rows.Count > 0 ? int.Parse(lastSortOrder.Rows[0][0].ToString()) + 1 : 1;

                                    sql = "INSERT into htblknowledgebase (name, message, categoryid, sortorder) VALUES (@p1, @p2, @p3, @p4)";
                                    IDbDataParameter[] ps = new IDbDataParameter[4];
                                    ps[0] = Database.NewDBParameter("@p1", title);
                                    ps[1] = Database.NewDBParameter("@p2", articlebody);
                                    ps[2] = Database.NewDBParameter("@p3", categoryId);
                                    ps[3] = Database.NewDBParameter("@p4", curSortOrder);

                                    Database.ExecuteInsert(sql, out kbid, ps);
                                    // The id is recorded right after the insert, so the rollback
                                    // also removes this article when copying its attachments
                                    // fails.
                                    kbIdsThatCanBeRevertedSafely.Add(kbid);

                                    foreach (string att in attachments)
                                    {
                                        savetopath(att, kbid);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // The error is stored under its line number, and its message also
                                // becomes the top-level message.
                                failureCount += 1;
                                failedRows.Add(lineNumber, ex.Message);
                                fileName = ex.Message;
                                failed = true;
                            }
                        }

                        // The audit entry is written once the loop ends, whether or not a line
                        // failed.
                        AuditLog.Log(2, "Imported a .CSV-file containing knowledgebase articles. (Import Knowledgebase Articles)", User.Current());
                    }
                    else
                    {
                        throw new ArgumentException("The CSV-file has a wrong format.");
                    }
                }
                catch (Exception ex)
                {
                    // Unlike the other handlers, this catch logs every exception, CustomException
                    // included.
                    ErrorLogging.LogToFile(ex, "");
                    failed = true;
                    fileName = ex.Message;
                }
            }
            else
            {
                // An upload of length zero ends here with this message and no import.
                fileName = " Filesize has to be between 0Mb and 50MB.";
                failed = true;
            }

            //failure -> remove every article, which has been inserted
            if (failed)
            {
                // Deletes every row inserted by this request.
                foreach (int id in kbIdsThatCanBeRevertedSafely)
                {
                    string sql = "DELETE FROM htblknowledgebase WHERE kbid = @p1";
                    IDbDataParameter[] parameters = new IDbDataParameter[1];
                    parameters[0] = Database.NewDBParameter("@p1", id);
                    Database.ExecuteNonQuery(sql, parameters);
                }
            }
            else
            {
                // On success, each new article gets its cache entry and listener refreshed, and
                // the KBCategory cache is then filled again as a whole.
                foreach (int id in kbIdsThatCanBeRevertedSafely)
                {
                    Controllers.CacheController.UpdateCacheItem(CacheItem.KBArticle, id, true);
                    CF.KnowledgebaseActions.ReloadKbPageListener(id);
                }

                //refill the whole KBCategory class with articles also.
                var cacheItemList = new List<CacheItem>();
                cacheItemList.Add(CacheItem.KBCategory);
                Controllers.CacheController.FillCache(cacheItemList, true);
            }

            StringBuilder rowErrorsBuilder = new StringBuilder();
            foreach (int row in failedRows.Keys)
            {
                message = failedRows[row];
                message = message.Replace(@"\", @"\\");
                message = Regex.Replace(message, @"\r\n", "");

                rowErrorsBuilder.Append(@"{""rowNumber"": " + row + @",""message"": """ + message + "\"},");
            }
            // Removes the comma left after the last entry.
            string rowErrors = rowErrorsBuilder.ToString().TrimEnd(',');

            fileName = fileName.Replace(@"\", @"\\");
            fileName = Regex.Replace(fileName, @"\r\n", "");

            // "success" is the number of imported articles, or 0 after a failure, when they were
            // all deleted. All CR and LF characters are removed from the finished string.
            context.Response.Write(("{ \"error\":" + (failed.ToString().ToLower()) + ", \"rowerrors\" : [" + rowErrors +
                "] , \"message\":\"" + fileName + "\", \"success\":" + (failed ? 0 : kbIdsThatCanBeRevertedSafely.Count) +
                ", \"failure\":" + failureCount + ", \"failedRows\":\"" + string.Join(",", kbnumbers.ToArray()) + "\"}")
                .Replace("\r", "").Replace("\n", ""));
        }

        /// <summary>
        /// Copies one import attachment into kbfiles as "{kbid}_{name}", overwriting an existing
        /// file. Example: "D:\import\guide.pdf" with kbid 57 becomes kbfiles/57_guide.pdf. The
        /// source is rebuilt from its own directory and name, and the destination path is not
        /// passed through GetKbFilePath.
        /// </summary>
        private static void savetopath(string url, int kbid)
        {
            string desc = System.IO.Path.GetFileName(url);
            string dbpath = System.IO.Path.GetDirectoryName(url);
            string path = HttpContext.Current.Server.MapPath("~") + "/Knowledgebase/kbfiles/";
            path = path.Replace("\\\\", "\\");
            string sourceFile = System.IO.Path.Combine(dbpath, desc);
            string destFile = System.IO.Path.Combine(path, kbid + "_" + desc);

            if (!Directory.Exists(path)) { Directory.CreateDirectory(path); }

            System.IO.File.Copy(sourceFile, destFile, true);
        }

        /// <summary>
        /// Turns a stored file name into a full path inside the given folder. The folder and the
        /// combined path are both resolved with GetFullPath, and the result must start with the
        /// folder's path, ignoring case. A name such as "..\web.config" resolves outside the
        /// folder, fails that test and throws a CustomException, which the handlers return without
        /// logging.
        /// </summary>
        private static string GetKbFilePath(string folder, string name)
        {
            string baseFolder = System.IO.Path.GetFullPath(folder);
            if (!baseFolder.EndsWith("/")) { baseFolder += "/"; }
            string fullPath = System.IO.Path.GetFullPath(baseFolder + name);
            if (!fullPath.StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase))
            {
                throw new CustomException("File name '" + name + "' is not valid.");
            }
            return fullPath;
        }

        /// <summary>
        /// Returns up to ten search hits as id and display name. Only articles whose category the
        /// user may see are included.
        /// </summary>
        private static void kbsearchpreview()
        {
            JsReturnObject jro = new JsReturnObject();
            Dictionary<int, KBArticle> kbdic;
            Page p = (Page)HttpContext.Current.Handler;

            try
            {
                var accesibleKbCategories = new Dictionary<int, KBCategory>();
                Dictionary<int, KBCategory> kbcategories = KBCategoryController.GetClonedCachedKbCategories();
                DataTable searchResults;
                Dictionary<int, KBArticle> highlightedKbCollection = new Dictionary<int, KBArticle>();

                foreach (KeyValuePair<int, KBCategory> k in kbcategories)
                {
                    // A category is visible if it allows user access, or if the user is an agent
                    // and the session map holds the category's id. The map's value is not checked
                    // here, while the edit checks require it to be true.
                    if (k.Value.UserAccess || (User.Current().IsAgent() && ((Dictionary<int, bool>)HttpContext.Current.Session["kbcategories"]).ContainsKey(k.Value.KBCatergoryID)))
                    {
                        accesibleKbCategories.Add(k.Value.KBCatergoryID, k.Value);
                    }
                }

                string searchString = HttpContext.Current.Request["search"];

                // The raw "search" value goes to the article index. Each result row carries a
                // categoryid that is used for filtering.
                searchResults = ArticleIndexer.Search(searchString);

                kbdic = new Dictionary<int, KBArticle>();
                int categoryId;
                foreach (DataRow kbRow in searchResults.Rows)
                {
                    categoryId = int.Parse(kbRow["categoryid"].ToString());
                    KBCategory kbCategory;
                    if (accesibleKbCategories.TryGetValue(categoryId, out kbCategory))
                    {

                        DataTable kbCategoryLanguageTable = KBArticleController.GetCategoryLanguageTable(categoryId);

                        KBArticle o = KBArticleController.CreateArticleFromRow(kbRow, kbCategoryLanguageTable);
                        // A second result row with the same article id makes Add throw. The catch
                        // below then returns error JSON instead of a partial list.
                        kbdic.Add(o.KBArticleID, o);
                    }
                }

                if(kbdic.Values.Count > 0){
                    highlightedKbCollection = kbdic;
                }

                // The counter is checked before it is incremented. The eleventh article sees 10 >
                // 9 and stops the loop, so at most ten rows are returned.
                int maxDisplayedResults = 0;
                foreach (KeyValuePair<int, KBArticle> kb in highlightedKbCollection)
                {
                    if (maxDisplayedResults++ > 9)
                    {
                        break;
                    }
                    // The highlighted name is used when the search set one; otherwise the
                    // article's name in the current language.
                    jro.AddedRows.Add(new string[2] { kb.Value.KBArticleID.ToString(), kb.Value.HighlightName == "" ? kb.Value.GetNameTranslation() : kb.Value.HighlightName });
                }
            }
            catch (Exception ex)
            {
                // Non-validation errors are logged, and every error is returned as Emsg.
                if (ex.GetType() != typeof(CustomException)) { ErrorLogging.LogToFile(ex, ""); }
                jro.Error = true;
                jro.Emsg = ex.Message;
            }
            p.Response.Write(jro.GetJson());
        }

    }
}
