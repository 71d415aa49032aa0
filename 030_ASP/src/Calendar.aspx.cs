/*
 * Serves a calendar page for helpdesk agents. Page_PreInit sends unauthenticated visitors without
 * a custom-auth session to login and switches the master page for users without web access.
 * Page_Load then rechecks access, redirects non-agents, and fills public fields: cloned cached
 * event types, the first row of the application's look table, and an optional reminder or event
 * chosen from query parameters.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Linq;
using GARTATRO.Controllers;
using GARTATRO.Models;
using GARTATRO.WS;

public partial class calendar_calendar : GARTATRO.NoViewStatePage
{
    public Dictionary<int, EventType> eventtypes;
    public bool websiteaccess;
    public System.Data.DataRow hdlook;
    public EventReminder currentReminder;
    public Event currentEvent;
    public bool hasdemotickets;

    protected System.Web.Profile.DefaultProfile Profile { get { return (System.Web.Profile.DefaultProfile)Context.Profile; } }
    protected ASP.global_asax ApplicationInstance { get { return (ASP.global_asax)Context.ApplicationInstance; } }

    public string defview = "agendaWeek";

    protected void Page_PreInit(object sender, EventArgs e)
    {
        var context = System.Web.HttpContext.Current;

        if (!HttpContext.Current.User.Identity.IsAuthenticated)
        {
            // A login redirect happens when there is no Webuser session entry or the current user
            // is not custom-authenticated; an authenticated identity skips both checks.
            if (context.Session["Webuser"] == null || !GARTATRO.User.Current().CustomAuth)
            {
                HelpdeskActions.SetLoginReturn(context.Request.Url.AbsoluteUri);
                context.Response.Redirect(GARTATRO.General.PathPrefix() + "login.aspx");
            }
        }
        GARTATRO.User.Current().CheckUserWebsiteAccess();

        if (!GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.WebAccess))
        {
            ((System.Web.UI.Page)HttpContext.Current.Handler).Master.MasterPageFile = GARTATRO.General.PathPrefix() + "helpdesk/Client.master";
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        GARTATRO.User.Current().CheckUserWebsiteAccess();
        GARTATRO.User.Current().CheckRoleRedirect(GARTATRO.Enums.Permission.PrivilegedRead);

        var context = System.Web.HttpContext.Current;

        if (!GARTATRO.User.Current().IsAgent())
        {
            Response.Redirect(GARTATRO.General.PathPrefix() + "helpdesk/Default.aspx");
        }

        eventtypes = GARTATRO.Controllers.EventTypeController.GetClonedCachedEventTypes();

        hdlook = ((System.Data.DataTable)context.Application["hdlook"]).Rows[0];

        // Website access holds with the WebAccess role or when customheader reads false;
        // bool.Parse throws on any text other than true or false.
        websiteaccess = GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.WebAccess) || !bool.Parse(hdlook["customheader"].ToString());

        int eventid;
        // TryParse leaves 0 for a missing or non-numeric reid, which means no reminder.
        int.TryParse(context.Request["reid"], out eventid);
        if (eventid != 0)
        {
            EventReminder ereminder;
            // The user's cache is read under its lock so that the reminder search sees a stable
            // list.
            lock (GARTATRO.User.Current().Cache_lock)
            {
                var reminders = GARTATRO.User.Current().Cache.EventReminders;
                ereminder = reminders.FirstOrDefault(r => r.Event.EventID == eventid);
            }
            if (ereminder != null)
            {
                currentReminder = ereminder;
            }
        }
        // The eid value is read only when reid gave 0, so a reid that matches no cached reminder
        // leaves both currentReminder and currentEvent unset.
        if (eventid == 0)
        {
            int.TryParse(context.Request["eid"], out eventid);
            if (eventid != 0)
            {
                var ev = GARTATRO.Controllers.EventController.GetCachedEvent(eventid);
                if (ev != null)
                {
                    currentEvent = ev;
                }
            }
        }
        // Because && short-circuits, the demo-user query runs only for users with both roles, and
        // the flag is true only when some user name contains (DEMO).
        hasdemotickets = GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.WebAccess) && GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.PrivilegedCreate) &&
                               GARTATRO.DB.ExecuteDataset(@"SELECT userid FROM htblusers WHERE name LIKE '%(DEMO)%'", new System.Data.IDbDataParameter[] { }).Rows.Count > 0;

    }
}
