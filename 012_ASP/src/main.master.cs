/*
 * Checks access and loads shared layout data for pages built on this master. Page_PreInit and
 * Page_Init each check for login first. A request that is not authenticated and not backed by a
 * session web user with custom authentication has its URL saved through SetLoginReturn and is
 * redirected to login.aspx. Users without the WebsiteAccess permission are then turned away.
 * Page_Init finally passes every public field to MainMaster.Init, which fills them as out or ref
 * arguments.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Specialized;
using System.Collections.Generic;

public partial class main : System.Web.UI.MasterPage
{
    public bool Updatecheck;
    public bool browsercheck;
    public DataTable dsTabs, dsassetgroups, dsdevices, dsdomains, dsstates, dsreports, dsassetgroupsDynamic, ScanServers, dsiplocation;
    public string webversion;
    public List<Dictionary<string, string>> serviceversions;
    public bool kbenabled;
    public string banner;
    public Dictionary<int, GARTATRO.Models.HDShortcut> hdshortcuts = new Dictionary<int, GARTATRO.Models.HDShortcut>();
    public OrderedDictionary lasttickets;
    public int[] reportamounts;
    public DataTable hdSettings;
    public GARTATRO.WS.Exclude.JsHelpdeskCache hdcache;
    public bool showrolechanges;
    public int assetCount;

    protected void Page_Init(object sender, EventArgs e) 
    {
        System.Web.HttpContext current = System.Web.HttpContext.Current;

        if (current.User.Identity.IsAuthenticated == false) 
        {
            // Only unauthenticated requests reach this test. It passes when a Webuser session
            // entry exists and the current user uses custom authentication; otherwise the return
            // URL is stored first so the login page can send the user back.
            if (Session["Webuser"] == null || GARTATRO.User.Current().CustomAuth == false) 
            {
                GARTATRO.WS.HelpdeskActions.SetLoginReturn(current.Request.Url.AbsoluteUri);
                System.Web.HttpContext.Current.Response.Redirect(GARTATRO.General.PathPrefix() + "login.aspx");
            }
        }

        if (!GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.WebsiteAccess))
        {
            Response.Redirect(GARTATRO.General.PathPrefix() + "helpdesk");
        }

        // Raises the script timeout to 600 seconds before the data loading below runs.
        Server.ScriptTimeout = 600;

        // Ref arguments carry the fields' current values in, so hdshortcuts arrives as its empty
        // dictionary while the other ref fields start as null or false.
        GARTATRO.WS.MainMaster.Init(sender, e, out dsTabs, out dsdomains, out dsdevices, out dsassetgroups, ref browsercheck, out Updatecheck, out webversion, out serviceversions, ref dsstates, ref dsreports, ref kbenabled, ref banner, ref dsassetgroupsDynamic, ref ScanServers, ref lasttickets, ref reportamounts, ref hdshortcuts, ref hdSettings, ref hdcache, ref showrolechanges, ref dsiplocation, ref assetCount);
    }
    
    protected void Page_PreInit(object sender, EventArgs e)
    {
        System.Web.HttpContext current = System.Web.HttpContext.Current;

        if (System.Web.HttpContext.Current.User.Identity.IsAuthenticated == false)
        {
            if (Session["Webuser"] == null || GARTATRO.User.Current().CustomAuth == false)
            {
                GARTATRO.WS.HelpdeskActions.SetLoginReturn(current.Request.Url.AbsoluteUri);
                current.Response.Redirect(GARTATRO.General.PathPrefix() + "login.aspx");
            }
        }

        GARTATRO.User.Current().CheckRoleRedirect(GARTATRO.Enums.Permission.WebsiteAccess);
    }
}
