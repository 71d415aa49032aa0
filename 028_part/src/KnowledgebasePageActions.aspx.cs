using System;

/// <summary>
/// Knowledgebase/KnowledgebasePageActions.aspx: the knowledgebase's actions, answered by
/// WS.KnowledgebasePageActions.Load.
/// </summary>
public class Knowledgebase_KnowledgebasePageActions : GARTATRO.NoViewStatePage, System.Web.SessionState.IRequiresSessionState
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // The knowledgebase page's dialogs show the forms of the knowledgebase popups' page (the
        // translations page's for an article's languages; the new article's, filled from the
        // ticket, for an article from a ticket); posted, they are saved here.
        string action = Request["action"];
        if (Request.HttpMethod == "GET" && (action == "addkbcategory" || action == "editkbcategory" || action == "addknowledge" || action == "addknowledgebytick" || action == "editkb" || action == "editkblang"))
        {
            GARTATRO.User.Current().CheckRoleRedirect(GARTATRO.Enums.Permission.AlterKnowledgebaseArticles);
            if (action == "editkblang")
                Server.Transfer("~/configuration/HdConfigActions.aspx?type=kb&id=" + Server.UrlEncode(Request["id"]), false);
            else
                Server.Transfer(new Knowledgebase_Knowledgebase_KnowledgebaseActions(), true);
        }
        else if (action == "addkbcategory")
            GARTATRO.CF.KnowledgebaseActions.AddCategory();
        else if (action == "editkbcategory")
            GARTATRO.CF.KnowledgebaseActions.EditCategory();
        else if (action == "delkbcategory")
            GARTATRO.CF.KnowledgebaseActions.DeleteCategory();
        else
            GARTATRO.WS.KnowledgebasePageActions.Load(sender, e);
    }
}
