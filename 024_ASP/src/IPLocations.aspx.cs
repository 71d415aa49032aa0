/*
 * Prepares event-reminder data for a tasks widget. After CheckAgentRedirect, a HelpdeskAgent
 * user's helpdesk cache replaces hdcache, and each event reminder's DueString is overwritten with
 * its TranslateEventInfo result. For other users, hdcache stays the new instance created by its
 * field initializer.
 */
using System;

public class Widgets_Tasks : GARTATRO.BaseControl, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState
{

    public GARTATRO.WS.Exclude.JsHelpdeskCache hdcache = new GARTATRO.WS.Exclude.JsHelpdeskCache();

    protected void Page_Load(object sender, EventArgs e)
    {
        GARTATRO.User.Current().CheckAgentRedirect();

        if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.HelpdeskAgent))
        {
            hdcache = GARTATRO.User.Current().Cache;
            // The reminders are read and written while holding the user's Cache_lock, the lock
            // object paired with that cache.
            lock (GARTATRO.User.Current().Cache_lock)
            {
                for (int i = 0; i < hdcache.EventReminders.Count; i++)
                {
                    hdcache.EventReminders[i].DueString = GARTATRO.WS.HelpdeskActions.TranslateEventInfo(hdcache.EventReminders[i].DueString);
                }
            }
        }
    }

    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (System.Web.Profile.DefaultProfile)((object)this.Context.Profile);
        }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)((object)this.Context.ApplicationInstance);
        }
    }
}
