using System;
using System.Collections.Generic;
using System.Data;
using GARTATRO;
using GARTATRO.Enums;
using GARTATRO.Models;

/// <summary>
/// Code-behind of the helpdesk users and agents list (configuration/HelpdeskUsers/Default.aspx):
/// teams and roles (WS.HelpdeskUsers.Load) and one page of 100 users with the filters of the query
/// string (WS.HelpdeskUsers.Users), agent licences in use and users awaiting e-mail approval.
/// </summary>
public partial class configuration_HelpdeskUsers_Default : NoViewStatePage
{
    protected DataTable DsTeams;
    protected Dictionary<int, WebRole> DsRoles;
    protected DataTable oldWebroles;
    protected bool hasdemotickets;
    protected DataTable DsUser;
    protected DataTable DsTeamLeaders;
    protected DataTable DsAllTeams;
    protected int count;
    protected int agentlicenses;
    protected int agentlicensesused;
    protected bool agenttrial;
    protected string awaitingapproval;

    protected void Page_Load(object sender, EventArgs e)
    {
        GARTATRO.User.Current().CheckRoleRedirect(Permission.ConfigureHelpdeskUsers);
        // The list always shows a page; without one the first is asked for.
        if (Request.QueryString["page"] == null)
        {
            Response.Redirect(Request.Path + "?page=0" + (Request.QueryString.Count > 0 ? "&" + Request.QueryString : ""));
            return;
        }
        GARTATRO.WS.HelpdeskUsers.Load(ref DsTeams, ref DsRoles, ref oldWebroles, ref hasdemotickets);
        Dictionary<int, WebRole> roles = DsRoles;
        GARTATRO.WS.HelpdeskUsers.Users(ref DsUser, ref DsTeamLeaders, ref count, ref roles, ref agentlicenses, ref agentlicensesused, ref agenttrial, ref DsAllTeams, ref awaitingapproval);
    }

    /// <summary>The query string of this page with one value replaced, for the paging and sort links.</summary>
    protected string Query(string name, object value)
    {
        var query = System.Web.HttpUtility.ParseQueryString(Request.QueryString.ToString());
        query[name] = value.ToString();
        return "?" + query;
    }
}
