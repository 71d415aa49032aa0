using System;

/// <summary>
/// Knowledgebase/KnowledgebasePageActions.aspx: the knowledgebase's actions, answered by
/// WS.KnowledgebasePageActions.Load.
/// </summary>
public class Knowledgebase_KnowledgebasePageActions : GARTATRO.NoViewStatePage, System.Web.SessionState.IRequiresSessionState
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // The knowledgebase page's "Add category" dialog: the category form of the knowledgebase
        // popups' page, and its save when posted.
        if (Request["action"] == "addkbcategory" && Request.HttpMethod == "POST")
            GARTATRO.CF.KnowledgebaseActions.AddCategory();
        else if (Request["action"] == "addkbcategory")
            Server.Transfer(new Knowledgebase_Knowledgebase_KnowledgebaseActions(), true);
        else
            GARTATRO.WS.KnowledgebasePageActions.Load(sender, e);
    }
}
