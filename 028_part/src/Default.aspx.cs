/*
 * Knowledgebase page code-behind that runs a full-text article search on every load and keeps the
 * result in session under "KnowledgebaseArticles". kbArtClass reads that result back, kbData
 * exposes its article dictionary, and files lists the requested article's files on disk. Page_Load
 * writes the session entry, so the properties reflect the current request only when read after it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using GARTATRO;
using GARTATRO.Models;
using GARTATRO.Enums;
using System.Data.SqlClient;
using GARTATRO.Controllers;
using System.Net.Mail;
using System.IO;

public partial class Knowledgebase : NoViewStatePage
{
    // The helpdesk look (htbllook), and how many articles each category lists on the overview.
    public System.Data.DataRow hdlook { get { return ((System.Data.DataTable)Application["hdlook"]).Rows[0]; } }
    public int maxkbarticles = 5;

    public Dictionary<int, KBCategory> kbcategories { get { return (Dictionary<int, KBCategory>)CacheController.GetFromCache(CacheItem.KbCategories); } }

    public Dictionary<int, KBArticle> kbData { get { if (kbArtClass != null) { return kbArtClass.KBArticles; } return null; } }
    
    public KnowledgebaseArticles kbArtClass { 
        get {
            KnowledgebaseArticles kba;
            
            if (Session["KnowledgebaseArticles"] != null)
            {
                kba = (KnowledgebaseArticles)Session["KnowledgebaseArticles"];
                if (Request["kbid"] == null) return kba;
                // The stored result is returned only if no kbid is asked for or its first article
                // matches. For example, kbid=12 with a first article ID of 12 returns it; any
                // other ID gives null.
                if (kba.Count > 0 && kba.First().Value.KBArticleID == Convert.ToInt32(Request["kbid"])) return kba;
            }
            return null;
        }
    }
    
    public FileInfo[] files {
        get {           
            if (Request["kbid"] != null)
            {
                DirectoryInfo KBDefDirs;
                if (kbArtClass == null)
                {
                    return null;
                }
                else
                {
                    
                    KBDefDirs = new DirectoryInfo(Server.MapPath("~/") + "Knowledgebase/kbfiles/");             
                    // The underscore anchors the ID. For kbid=7, "7_guide.pdf" matches but
                    // "70_x.pdf" does not.
                    FileInfo[] KBDefFiles = KBDefDirs.GetFiles(Request["kbid"] + "_*"); // the article's own files: {kbid}_{name}
                    return KBDefFiles;    
                    
                }
            }
            return null;
        }
    }
    
    protected void Page_Load(object sender, EventArgs e)
    {   
        
        int searchpage = 0;
        // An article request always uses page 1. Otherwise the posted page is used, defaulting to
        // 0.
        if (Request["kbid"] != null) { searchpage = 1; }
        else if (Request.Form["searchpage"] != null) { searchpage = Convert.ToInt32(Request.Form["searchpage"]); }
        int searchcat = 0;
        if (Request["catid"] != null) { searchcat = Convert.ToInt32(Request["catid"]); }
                
        string searchtext = Request["srch"];
        // The text "&nbsp;" and an empty string both count as no search text.
        if (searchtext == "&nbsp;" || searchtext == "") { searchtext = null; }
        
        Session["KnowledgebaseArticles"] = GARTATRO.Controllers.KBArticleController.FullTextSearchKBArticles(searchtext, searchpage, searchcat);
        
    }

}
