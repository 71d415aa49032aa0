using System;
using System.Collections.Generic;
using System.Data;
using GARTATRO;
using GARTATRO.Enums;

/// <summary>
/// Code-behind of configuration/WebUsers/Default.aspx (web server security): the console's
/// settings row, who may open the site, the login page layout and the signed-in sessions.
/// </summary>
public class configuration_WebUsers_Default : NoViewStatePage
{
    /// <summary>The tsysconfig row (adminlogin, ForceHttps, showbanner, banner).</summary>
    public DataTable config;

    /// <summary>The login page layout (tsyscustomlayout).</summary>
    public DataRow customlayout;

    /// <summary>The accounts and groups that may open the site, comma separated; empty is everyone.</summary>
    public string WebsiteAccess = "";

    /// <summary>The signed-in users, by session ID.</summary>
    public Dictionary<string, WebUser> sessions;

    protected void Page_Load(object sender, EventArgs e)
    {
        GARTATRO.User.Current().CheckRoleRedirect(Permission.WebAdmin);
        config = DB.ExecuteDataset("SELECT * FROM tsysconfig");
        WebsiteAccess = config.Rows[0]["WebsiteAccess"].ToString();
        customlayout = DB.ExecuteDataset("SELECT * FROM tsyscustomlayout").Rows[0];
        Dictionary<string, WebUser> running = (Dictionary<string, WebUser>)Application["runningSessions"];
        lock (running) sessions = new Dictionary<string, WebUser>(running);
    }
}
