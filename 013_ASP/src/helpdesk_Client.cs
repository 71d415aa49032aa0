using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using GARTATRO;
using GARTATRO.Controllers;
using GARTATRO.Models;
using GARTATRO.WS;
using GARTATRO.WS.Exclude;

/// <summary>
/// Code-behind of helpdesk/Client.master, the helpdesk's own frame for users without website
/// access: the header in the helpdesk's look, shortcuts, and for agents the notifications,
/// unassigned tickets, event reminders and mail server warnings of the user's helpdesk cache.
/// </summary>
public partial class helpdesk_Client : System.Web.UI.MasterPage
{
    protected HtmlHead Head1;
    protected HtmlGenericControl Body1;
    protected HtmlForm serverform;
    protected ContentPlaceHolder HeadContent;
    protected ContentPlaceHolder MainContent;

    public JsHelpdeskCache hdcache;
    // The helpdesk's look (htbllook) and settings (htblsetup)
    public DataTable hdheader, hdSettings;
    // The signed-in user's htblusers row
    public DataTable user;
    // The logo's file name in helpdesk/logo, "" when there is none
    public string hdlogo = "";
    public Dictionary<int, HDShortcut> hdshortcuts;

    protected void Page_Init(object sender, EventArgs e)
    {
        WebUser current = GARTATRO.User.Current();
        hdheader = (DataTable)Application["hdlook"];
        hdSettings = (DataTable)Application["hdsetup"];
        hdshortcuts = HDShortcutController.GetClonedCachedShortcuts();
        user = DB.ExecuteDataset("SELECT * FROM htblusers WHERE userid = @p1", DB.NewDBParameter("@p1", current.UserID));
        string logos = Server.MapPath("~/helpdesk/logo");
        if (Directory.Exists(logos))
            hdlogo = Path.GetFileName(Directory.GetFiles(logos).FirstOrDefault() ?? "");

        hdcache = current.Cache;
        // The notifications, unassigned tickets and reminders are read again at most once a minute.
        if (current.IsAgent() && DateTime.Now > hdcache.lastupdate.AddMinutes(1))
            hdcache.RefreshCache(current, Session.SessionID, true);
        lock (current.Cache_lock)
        {
            hdcache.BuildingIndex = ((bool?)Application["BuildingIndex"]) ?? false;
            hdcache.ScanServers = (List<string[]>)(Application["scanserverlist"] ?? new List<string[]>());
            hdcache.SetMailservers((List<string[]>)(Application["mailservererrors"] ?? new List<string[]>()));
            foreach (EventReminder reminder in hdcache.EventReminders)
                reminder.DueString = HelpdeskActions.TranslateEventInfo(reminder.DueString);
        }
    }
}
