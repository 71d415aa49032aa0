using System.Collections.Generic;
using System.Security.Principal;
using System.Web;
using GARTATRO.Controllers;
using GARTATRO.Enums;

namespace GARTATRO
{
    /// <summary>
    /// The signed-in user of the current request: the session's WebUser, which sign-in
    /// (WS.Global.SignIn) or a Windows-authenticated first request puts there.
    /// </summary>
    public static class User
    {
        /// <summary>
        /// The session's user. A visitor nobody has signed in yet is first made the session's user
        /// (Windows authentication) or sent to login.aspx (Create).
        /// </summary>
        public static WebUser Current()
        {
            HttpContext context = HttpContext.Current;
            WebUser user = context.Session == null ? null : context.Session["Webuser"] as WebUser;
            if (user == null)
            {
                Create();
                user = context.Session["Webuser"] as WebUser;
            }
            return user;
        }

        /// <summary>
        /// The same user, for pages, where the name User is the page's own IPrincipal property.
        /// </summary>
        public static WebUser Current(this IPrincipal principal)
        {
            return Current();
        }

        /// <summary>
        /// Makes sure the session has a user. A request that Windows authenticated gets a WebUser of
        /// its identity; any other visitor is sent to login.aspx, which brings them back here after
        /// signing in.
        /// </summary>
        public static void Create()
        {
            HttpContext context = HttpContext.Current;
            if (context.Session != null && context.Session["Webuser"] is WebUser)
            {
                return;
            }
            if (context.Session == null || context.User == null || !context.User.Identity.IsAuthenticated)
            {
                if (context.Session != null)
                {
                    WS.HelpdeskActions.SetLoginReturn(context.Request.Url.AbsoluteUri);
                }
                context.Response.Redirect(General.PathPrefix() + "login.aspx");
                return;
            }

            WebUser user = new WebUser();
            context.Session["Webuser"] = user;
            Dictionary<string, WebUser> users = (Dictionary<string, WebUser>)CacheController.GetFromCache(CacheItem.WebUsers);
            lock (users) users[context.Session.SessionID] = user;
            Dictionary<string, WebUser> running = (Dictionary<string, WebUser>)context.Application["runningSessions"];
            lock (running) running[context.Session.SessionID] = user;
        }
    }
}
