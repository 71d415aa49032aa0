using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using GARTATRO;
using GARTATRO.Controllers;
using GARTATRO.Enums;
using GARTATRO.Models;
using GARTATRO.WS;

/// <summary>
/// Code-behind of helpdesk.master: the helpdesk's tab bar (fixed tabs, open tickets, filter tabs),
/// the actions bar and the side panel. It reads the settings, the cached helpdesk data and the
/// session's tabs for the page it frames.
/// </summary>
public partial class helpdesk_helpdesk : System.Web.UI.MasterPage
{
    // Guards the creation of the application's table of filter tabs by session.
    private static readonly object tabsCacheLock = new object();

    protected System.Web.UI.HtmlControls.HtmlGenericControl hdmenubar;
    protected System.Web.UI.WebControls.ContentPlaceHolder helpdeskhead;
    protected System.Web.UI.WebControls.ContentPlaceHolder helpdeskcontent;

    // The selected tab: a ticket id, a new ticket (below -4), -1 calendar, -2 ticket list, -3 knowledgebase, -4 dashboard
    public int tabid = -4;
    // The selected filter tab of the ticket list; -99999 on other pages
    public int filterid = -99999;
    // The ticket (or new ticket) of the page, from tid
    public int TicketID;
    public DataRow hdlook, hdSettings;
    public bool websiteaccess, askforemail, isleader, hasdemotickets;
    public string usercomputer = "";
    // Open tabs: fixed tabs and tickets, key to subject
    public Dictionary<int, string> opentabs;
    public Dictionary<int, DataRow> filtertabs;
    // Ticket counts of the filter tabs, by tab key
    public Dictionary<string, int> filtercache;
    // Which side panel sections are open
    public bool[] filteritems;
    public DataTable customticketfilters = new DataTable();
    public OrderedDictionary lasttickets = new OrderedDictionary();
    // Follow up ("days|colour") and SLA status of the ticket of the page
    public string[] singleticket = { "", "" };
    public Dictionary<int, Agent> agents;
    public Dictionary<int, Team> teams;
    public Dictionary<int, State> ticketstates;
    public Dictionary<int, TicketType> tickettypes;
    public Dictionary<int, Priority> priorities;
    public Dictionary<int, HDSource> hdsource;
    public Dictionary<int, KBCategory> kbcategories;
    public Dictionary<int, News> news;

    /// <summary>
    /// For a helpdesk page's PreInit: visitors who have not signed in go to login, and users
    /// without website access get the helpdesk's own Client.master around this master.
    /// </summary>
    public static void PreparePage(Page page)
    {
        HttpContext context = HttpContext.Current;
        if (!context.User.Identity.IsAuthenticated && (context.Session["Webuser"] == null || !GARTATRO.User.Current().CustomAuth))
        {
            HelpdeskActions.SetLoginReturn(context.Request.Url.AbsoluteUri);
            context.Response.Redirect(General.PathPrefix() + "login.aspx");
        }
        if (!GARTATRO.User.Current().IsInRole(Permission.WebAccess))
        {
            page.Master.MasterPageFile = General.PathPrefix() + "helpdesk/Client.master";
        }
    }

    protected void Page_Init(object sender, EventArgs e)
    {
        WebUser user = GARTATRO.User.Current();
        hdlook = ((DataTable)Application["hdlook"]).Rows[0];
        hdSettings = ((DataTable)Application["hdsetup"]).Rows[0];
        websiteaccess = user.IsInRole(Permission.WebAccess) || !GARTATRO.Utils.FixDbNull<bool>(hdlook["customheader"]);

        // The page decides the selected tab: tid of a ticket or new ticket, else the page itself.
        string path = Request.AppRelativeCurrentExecutionFilePath.ToLowerInvariant();
        int.TryParse(Request["tid"], out TicketID);
        if (path.EndsWith("/tickets.aspx"))
            tabid = -2;
        else if (path.EndsWith("/ticket.aspx") || path.EndsWith("/newticket.aspx"))
            tabid = TicketID;
        else if (path.StartsWith("~/calendar"))
            tabid = -1;
        else if (path.StartsWith("~/knowledgebase"))
            tabid = -3;

        if (Session["prevtabs"] == null)
            Session["prevtabs"] = new int[] { 0, 0 };
        filteritems = Session["filteritems"] as bool[] ?? Enumerable.Repeat(true, 11).ToArray();
        Session["filteritems"] = filteritems;

        OpenTabs();
        FilterTabs(user);
        Session["kbcategories"] = KbAccess(user);

        ticketstates = StateController.GetClonedCachedStates();
        tickettypes = TicketTypeController.GetClonedCachedTicketTypes();
        priorities = PriorityController.GetClonedCachedPriorities();
        teams = TeamController.GetClonedCachedTeams();
        agents = AgentController.GetClonedCachedAgents().Where(a => a.Value.Active).ToDictionary(a => a.Key, a => a.Value);
        hdsource = CacheController.GetCached<HDSource>(CacheItem.HDSource);
        kbcategories = KBCategoryController.GetClonedCachedKbCategories();
        news = NewsController.GetClonedCachedNews();

        if (user.Computer != null && user.Computer.ContainsKey("Computername") && user.Computer["Computername"] != "")
            usercomputer = user.Computer["Domain"] + "\\" + user.Computer["Computername"];

        if (user.IsAgent())
        {
            isleader = DB.ExecuteDataset("SELECT agentid FROM htblagentteam WHERE agentid = @p1 AND webroleid = 2", DB.NewDBParameter("@p1", user.AgentID)).Rows.Count > 0;
            customticketfilters = DB.ExecuteDataset("SELECT filterid, title, userid FROM htblcustomticketfilters ORDER BY title");
            if (Session["agentconfig"] == null)
                Session["agentconfig"] = AgentConfig(user);
            lock (user.Lock_viewedtickets)
                foreach (System.Collections.DictionaryEntry viewed in user.Viewedtickets)
                    lasttickets.Add(viewed.Key, viewed.Value);
        }
        else
        {
            askforemail = GARTATRO.Utils.FixDbNull<bool>(hdSettings["clientsaddemail"])
                && Convert.ToString(DB.ExecuteScalar("SELECT email FROM htblusers WHERE userid = @p1", DB.NewDBParameter("@p1", user.UserID))) == "";
        }
        hasdemotickets = user.IsInRole(Permission.WebAccess) && user.IsInRole(Permission.PrivilegedCreate)
            && DB.ExecuteDataset("SELECT userid FROM htblusers WHERE name LIKE '%(DEMO)%'").Rows.Count > 0;

        if (TicketID > 0)
            SingleTicket();
    }

    /// <summary>
    /// The session's open tabs: the fixed ones, then tickets and new tickets as they are opened;
    /// nonew closes the new ticket tab a ticket was just made from.
    /// </summary>
    private void OpenTabs()
    {
        opentabs = Session["opentabs"] as Dictionary<int, string>;
        if (opentabs == null)
        {
            opentabs = new Dictionary<int, string> { { -4, Tr.Do("Dashboard") }, { -1, Tr.Do("Calendar") }, { -3, Tr.Do("Knowledgebase") } };
            Session["opentabs"] = opentabs;
        }
        lock (opentabs)
        {
            int closed;
            if (int.TryParse(Request["nonew"], out closed) && closed < -4)
                opentabs.Remove(closed);
            if (tabid < -4 && !opentabs.ContainsKey(tabid))
                opentabs.Add(tabid, Tr.Do("New ticket"));
            if (tabid > 0 && !opentabs.ContainsKey(tabid))
            {
                object subject = DB.ExecuteScalar("SELECT subject FROM htblticket WHERE ticketid = @p1", DB.NewDBParameter("@p1", tabid));
                if (subject != null && TicketController.HasTicketAccess(tabid, false))
                    opentabs.Add(tabid, subject.ToString());
            }
        }
    }

    /// <summary>
    /// The session's filter tabs of the ticket list, made on the first visit with one tab of all
    /// tickets (a user's own tickets). The application keeps them by session too, for the counts.
    /// </summary>
    private void FilterTabs(WebUser user)
    {
        filtercache = user.Cache.Filtertabs;
        lock (user.TabsLock)
        {
            filtertabs = Session["filtertabs"] as Dictionary<int, DataRow>;
            if (filtertabs == null)
            {
                filtertabs = new Dictionary<int, DataRow>();
                filtertabs[0] = HelpdeskActions.NewFilterTab(HelpdeskActions.CreateFilterTabs(), user.IsAgent() ? Tr.Do("All tickets") : Tr.Do("My tickets"));
                Session["filtertabs"] = filtertabs;
            }
            Dictionary<string, Dictionary<int, DataRow>> sessions;
            lock (tabsCacheLock)
            {
                sessions = CacheController.GetFromCache(CacheItem.Tabs) as Dictionary<string, Dictionary<int, DataRow>>;
                if (sessions == null)
                {
                    sessions = new Dictionary<string, Dictionary<int, DataRow>>();
                    CacheController.SetCacheItem(CacheItem.Tabs, sessions);
                }
                sessions[Session.SessionID] = filtertabs;
            }
            foreach (int key in filtertabs.Keys)
                user.Cache.AddFilterTab(key, user, Session.SessionID);
        }
    }

    /// <summary>
    /// The knowledgebase categories the user may read, true where he may also edit: users read the
    /// categories open to users, agents those of their teams (edit as the team may).
    /// </summary>
    private static Dictionary<int, bool> KbAccess(WebUser user)
    {
        Dictionary<int, bool> access = new Dictionary<int, bool>();
        Agent agent = user.IsAgent() ? AgentController.GetCachedAgent(user.AgentID) : null;
        foreach (KBCategory category in KBCategoryController.GetClonedCachedKbCategories().Values)
        {
            if (agent != null && agent.Teams != null && category.Teams != null)
                foreach (int team in agent.Teams.Keys.Where(t => category.Teams.ContainsKey(t)))
                    access[category.KBCatergoryID] = (access.ContainsKey(category.KBCatergoryID) && access[category.KBCatergoryID]) || category.Teams[team];
            if (category.UserAccess && !access.ContainsKey(category.KBCatergoryID))
                access[category.KBCatergoryID] = false;
        }
        return access;
    }

    /// <summary>
    /// An agent's options (htblagentconfig); an agent without them gets them with every option off.
    /// </summary>
    private static DataTable AgentConfig(WebUser user)
    {
        DataTable config = DB.ExecuteDataset("SELECT * FROM htblagentconfig WHERE agentid = @p1", DB.NewDBParameter("@p1", user.AgentID));
        if (config.Rows.Count == 0)
        {
            DB.ExecuteNonQuery("INSERT INTO htblagentconfig (agentid, emailonassigned, emailonagentupdate, emailonclientupdate, emailonstatechange, emailonmyupdate, emailoncreation) VALUES (@p1, 0, 0, 0, 0, 0, 0)", DB.NewDBParameter("@p1", user.AgentID));
            config = DB.ExecuteDataset("SELECT * FROM htblagentconfig WHERE agentid = @p1", DB.NewDBParameter("@p1", user.AgentID));
        }
        return config;
    }

    /// <summary>
    /// The follow up ("days|colour", as the ticket list colours it) and the SLA status of the
    /// ticket of the page.
    /// </summary>
    private void SingleTicket()
    {
        DataTable ticket = DB.ExecuteDataset(@"SELECT flagged, ticketstateid, updated, DATEDIFF(day, GETDATE(), flaggeddate) AS fld,
                                    CASE WHEN flaggeddate = '1900-01-01 00:00:00.000' THEN 'blue' WHEN DATEDIFF(day,GETDATE(),flaggeddate) < 3 THEN 'red' WHEN DATEDIFF(day,GETDATE(),flaggeddate) < 8 THEN 'orange' WHEN DATEDIFF(day,GETDATE(),flaggeddate) < 31 THEN 'yellow' ELSE 'purple' END AS flagcolor
                                    FROM htblticket WHERE ticketid = @p1", DB.NewDBParameter("@p1", TicketID));
        if (ticket.Rows.Count == 0)
            return;
        DataRow row = ticket.Rows[0];
        if (GARTATRO.Utils.FixDbNull<bool>(row["flagged"]))
            singleticket[0] = row["fld"] + "|" + row["flagcolor"];
        if (row["ticketstateid"].ToString() == "1" && row["updated"] != DBNull.Value)
            singleticket[1] = HelpdeskActions.GetSlaStatusHtml(TicketID, (DateTime)row["updated"]);
    }
}
