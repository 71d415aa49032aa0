using System;

/// <summary>
/// Knowledgebase/KnowledgebasePageActions.aspx: the knowledgebase's actions, answered by
/// WS.KnowledgebasePageActions.Load.
/// </summary>
public class Knowledgebase_KnowledgebasePageActions : GARTATRO.NoViewStatePage, System.Web.SessionState.IRequiresSessionState
{
    protected void Page_Load(object sender, EventArgs e)
    {
        GARTATRO.WS.KnowledgebasePageActions.Load(sender, e);
    }
}
