/*
 * A settings page that first checks that the current user can manage settings, then loads the
 * lookup tables for teams, ticket types, active agents, setup defaults, states, priorities,
 * sources and template categories into DataTable fields for the markup to read. It also lists the
 * file names in the icons folder. getLocalisationValue picks a localised name for a row from its
 * child rows.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;


public partial class configuration_TicketContent_Default : System.Web.UI.Page
{
    /// <summary>
    /// Both colour arrays hold 25 entries, and this one contains only white and black values.
    /// </summary>
    public static string[] Metrocolors = new string[] { "#FFFFFF", "#FFFFFF", "#FFFFFF", "#000000", "#000000", "#000000", "#000000", "#FFFFFF", "#FFFFFF", "#000000", "#FFFFFF", "#FFFFFF", "#FFFFFF", "#FFFFFF", "#FFFFFF", "#000000", "#000000", "#000000", "#000000", "#FFFFFF", "#FFFFFF", "#FFFFFF", "#FFFFFF", "#FFFFFF", "#FFFFFF" };
    public static string[] Metrocolors2 = new string[] { "#1E90FF", "#27ae60", "#C0E2B4", "#FFD383", "#00CC36", "#D1E8FD", "#FFC0B5", "#BD00BD", "#AB8BF4", "#FF7F50", "#B30047", "#8DDBF6", "#EFD4F3", "#C8E9C1", "#A7F07A", "#F9AB49", "#5B5B91", "#C6BDC8", "#B384BB", "#BDD1EE", "#A4C400", "#8A2BE2", "#FF9DB5", "#C6B4F7", "#B0E57C",  };

    /// <summary>
    /// These fields stay null until Page_Load fills them.
    /// </summary>
    protected DataTable DsTeams, DsTypes, DsAgents, DsSetup, DsStates, DsPriorities, DsSources, DsTemplateCategories;
    /// <summary>The icon files of ~/helpdesk/icons.</summary>
    protected System.Collections.Generic.List<string> icons;

    /// <summary>
    /// Loads the teams (one row per team and ticket type, grouped by team), ticket types, agents,
    /// states, priorities, sources and template categories the page lists.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // The permission check runs before any query.
        GARTATRO.User.Current().CheckRoleRedirect(GARTATRO.Enums.Permission.Can_Manage_Settings);
        // The outer joins keep teams that have no ticket type, giving one row with a DBNull
        // typename. Sorting by teamid after teamname keeps the rows of two teams with the same
        // name apart.
        DsTeams = GARTATRO.Database.ExecuteDataset(@"SELECT htblteams.teamid, htblteams.teamname, htblteams.color, htbltickettypes.typename FROM htblteams LEFT OUTER JOIN
                                          htbltickettypeteams ON htblteams.teamid = htbltickettypeteams.teamid LEFT OUTER JOIN
                                          htbltickettypes ON htbltickettypeteams.tickettypeid = htbltickettypes.tickettypeid ORDER BY htblteams.teamname, htblteams.teamid, htbltickettypes.typename");
        DsTypes = GARTATRO.Database.ExecuteDataset("SELECT * FROM htbltickettypes ORDER BY typename");
        DsAgents = GARTATRO.Database.ExecuteDataset("SELECT htblagents.agentid, htblusers.name, htblusers.username, htblusers.userdomain FROM htblagents INNER JOIN htblusers ON htblagents.userid = htblusers.userid WHERE htblagents.active = 1 ORDER BY htblusers.name");
        DsSetup = GARTATRO.Database.ExecuteDataset("SELECT defaulttickettype, defaultpriority FROM htblsetup");
        // isdefault is aliased as [default] in brackets because default is a reserved word in SQL.
        DsStates = GARTATRO.Database.ExecuteDataset("SELECT ticketstateid, statename, color, description, isdefault AS [default], clientreplies, trackaswork, replacementid, sortorder FROM htblticketstates ORDER BY sortorder, statename");
        DsPriorities = GARTATRO.Database.ExecuteDataset("SELECT priority, name, color, sortorder FROM htblpriorities ORDER BY sortorder");
        DsSources = GARTATRO.Database.ExecuteDataset("SELECT sourceid, name, icon, description FROM htblsource ORDER BY sourceid");
        DsTemplateCategories = GARTATRO.Database.ExecuteDataset("SELECT categoryid, name FROM htbltemplatecategories ORDER BY name");
        System.IO.DirectoryInfo iconFolder = new System.IO.DirectoryInfo(Server.MapPath("~/helpdesk/icons"));
        // A missing folder yields an empty list rather than null, so the page can still enumerate
        // icons.
        icons = iconFolder.Exists ? iconFolder.GetFiles().Select(f => f.Name).OrderBy(n => n).ToList() : new System.Collections.Generic.List<string>();
    }

    /// <summary>
    /// Returns the name of the first child row, over the "localerows" relation, whose locale
    /// matches exactly or in its first two characters, compared case-sensitively. For example,
    /// "de-AT" matches a child "de". A prefix match that comes earlier wins over a later exact
    /// match. With no match, the row's own name is returned.
    /// </summary>
    protected string getLocalisationValue(string locale, DataRow item)
    {
        if (locale == "en")
        {
            // For "en", a row with no locale returns its own name without looking at the child
            // rows.
            if (item["locale"] == DBNull.Value)
            {
                return item["name"].ToString();
            }
        }
        foreach (DataRow row in item.GetChildRows("localerows"))
        {
            if (row["locale"].ToString() == locale)
            {
                return row["name"].ToString();
            }
            else if (string.Compare(locale, 0, row["locale"].ToString(), 0, 2, false) == 0)
            {
                return row["name"].ToString();
            }
        }

        return item["name"].ToString();
    }
}
