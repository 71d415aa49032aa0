using System.Collections.Generic;
using System.Data;
using System.Web;
using GARTATRO.Controllers;
using GARTATRO.Enums;

namespace GARTATRO.WS
{
    /// <summary>
    /// Session helpers of the helpdesk actions (helpdesk/HelpdeskActions2.aspx).
    /// </summary>
    public static class HelpdeskActions2
    {
        /// <summary>
        /// Forgets the session's ticket list tabs after the signed-in user became an agent or a
        /// user again, so the ticket list makes them anew for what he now sees (all tickets or
        /// his own). Without keepOpenTabs the open ticket tabs go too.
        /// </summary>
        public static void cmz(bool keepOpenTabs)
        {
            HttpContext context = HttpContext.Current;
            lock (User.Current().TabsLock)
            {
                context.Session["filtertabs"] = null;
                context.Session["prevtabs"] = null;
                var sessions = CacheController.GetFromCache(CacheItem.Tabs) as Dictionary<string, Dictionary<int, DataRow>>;
                if (sessions != null)
                    lock (sessions)
                        sessions.Remove(context.Session.SessionID);
            }
            if (!keepOpenTabs)
                context.Session["opentabs"] = null;
        }
    }
}
