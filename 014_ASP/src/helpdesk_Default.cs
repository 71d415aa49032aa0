/*
 * Page_PreInit hands the page to the shared helpdesk preparation, and Page_Load then reads the
 * helpdesk setup row from application state and branches on the viewer. Users get one row of their
 * ticket counts, the per-type counts of the types they may pick, and up to five of the newest
 * articles in categories their session can read. Agents instead get their helpdesk dashboard tab,
 * its widget count and the list of widgets bound to listDiv. The public fields are what the markup
 * renders.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using GARTATRO;
using GARTATRO.Controllers;
using GARTATRO.Models;
using GARTATRO.WS.Exclude;

/// <summary>
/// Code-behind of helpdesk/Default.aspx. Users get the portal (their open and closed tickets,
/// their tickets by type, the latest articles); agents get the helpdesk tab of their dashboard.
/// </summary>
public class helpdesk_Default : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    protected HtmlGenericControl body;
    protected HtmlGenericControl mainWidgets;
    protected HtmlGenericControl pageHeader;
    protected DataList listDiv;
    protected RadioButtonList template;

    // The user's tickets: one row of closed and open counts
    public JsReturnObject mytickets = new JsReturnObject();
    // The types users see (tid) with the number of the user's tickets of each (total)
    public DataTable clienttickettypes = new DataTable();
    public bool kbenabled;
    // The newest articles the user may read
    public Dictionary<int, KBArticle> lastkb = new Dictionary<int, KBArticle>();
    // The agent's helpdesk dashboard tab, its number of widgets and the text shown while they load
    public int tabID;
    public int NumberOfWidgets;
    public string Loadertext = "";

    protected void Page_PreInit(object sender, EventArgs e)
    {
        helpdesk_helpdesk.PreparePage(this);
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        WebUser user = GARTATRO.User.Current();
        DataRow setup = ((DataTable)Application["hdsetup"]).Rows[0];
        // The knowledge base shows only when it is enabled and is either open to everyone or the
        // viewer is an agent; with kbenabled 1 and kbagentonly 1, users get false and agents get
        // true.
        kbenabled = GARTATRO.Utils.FixDbNull<bool>(setup["kbenabled"]) && (!GARTATRO.Utils.FixDbNull<bool>(setup["kbagentonly"]) || user.IsAgent());

        if (!user.IsAgent())
        {
            // An aggregate with no GROUP BY always returns one row, so Rows[0] exists even for a
            // user with no tickets, whose SUMs are then NULL. State 1 counts as closed and every
            // other state as open. The count covers tickets the user sent and tickets the user is
            // linked to through htblticketuserrelation.
            DataRow counts = DB.ExecuteDataset(@"SELECT SUM(CASE WHEN ticketstateid = 1 THEN 1 ELSE 0 END) AS closed, SUM(CASE WHEN ticketstateid <> 1 THEN 1 ELSE 0 END) AS opened
                                                FROM htblticket WHERE spam <> 1 AND (fromuserid = @p1 OR ticketid IN (SELECT ticketid FROM htblticketuserrelation WHERE userid = @p1))",
                                                DB.NewDBParameter("@p1", user.UserID)).Rows[0];
            // The single row holds closed first and open second, both as text.
            mytickets.AddedRows.Add(new string[] { GARTATRO.Utils.FixDbNull<int>(counts["closed"]).ToString(), GARTATRO.Utils.FixDbNull<int>(counts["opened"]).ToString() });
            // The ticket conditions sit in the ON clause, so a type with no tickets still appears
            // with a total of 0. This count covers only tickets the user sent, not linked ones,
            // and sorts the most used types first, with ties broken by id.
            clienttickettypes = DB.ExecuteDataset(@"SELECT htbltickettypes.tickettypeid AS tid, COUNT(htblticket.ticketid) AS total FROM htbltickettypes
                                                LEFT OUTER JOIN htblticket ON htblticket.tickettypeid = htbltickettypes.tickettypeid AND htblticket.fromuserid = @p1 AND htblticket.spam <> 1
                                                WHERE htbltickettypes.enabled = 1 AND htbltickettypes.clientview = 1
                                                GROUP BY htbltickettypes.tickettypeid ORDER BY total DESC, htbltickettypes.tickettypeid",
                                                DB.NewDBParameter("@p1", user.UserID));
            // Only the keys of this session map, the readable category ids, are checked.
            Dictionary<int, bool> readable = (Dictionary<int, bool>)Session["kbcategories"];
            // Articles with no category are left out; the five newest by Added are kept, keyed by
            // article id.
            lastkb = KBArticleController.GetClonedCachedArticles().Values
                .Where(a => a.Category != null && readable.ContainsKey(a.Category.KBCatergoryID))
                .OrderByDescending(a => a.Added).Take(5).ToDictionary(a => a.KBArticleID);
        }
        else
        {
            DataTable tab = DB.ExecuteDataset("SELECT TabID, TemplateID FROM tsysWebTabs WHERE Helpdesk = 1 AND PageID = @p1", DB.NewDBParameter("@p1", user.PageID));
            // With no helpdesk tab for the agent's page, tabID stays 0 and the widget count below
            // is run for tab 0.
            if (tab.Rows.Count > 0)
            {
                tabID = (int)tab.Rows[0]["TabID"];
                template.SelectedValue = tab.Rows[0]["TemplateID"].ToString();
            }
            NumberOfWidgets = Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(ControlID) FROM tsysWebTabControls WHERE TabID = @p1", DB.NewDBParameter("@p1", tabID)));
            Loadertext = Tr.Do("Loading", true) + "...";
            // Every control in tsysWebControls, by name, is offered in listDiv.
            listDiv.DataSource = DB.ExecuteDataset("SELECT ControlID, Controlname, Icon FROM tsysWebControls ORDER BY Controlname");
            listDiv.DataBind();
        }
    }
}
