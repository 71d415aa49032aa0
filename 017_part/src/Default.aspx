<%@ Page Language="C#" MasterPageFile="~/configuration/Config.master" AutoEventWireup="true" Inherits="configuration_HelpdeskUsers_Default" EnableViewState="false" EnableEventValidation="false" ResponseEncoding="utf-8" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="System.Linq" %>
<%@ Import Namespace="GARTATRO" %>
<asp:Content ContentPlaceHolderID="HeadContent" runat="server"><title><%= Tr.Do("Helpdesk users") %> | <%= Tr.Do("Configuration") %></title></asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<% string actions = General.PathPrefix() + "configuration/HelpdeskUsers/HelpdeskUsersActions.aspx"; %>
<div class="configblock">
    <div class="configbartop"><%= Tr.Do("Agent licences") %></div>
    <p id="agentlicences"><%= agentlicensesused %> / <%= agentlicenses %> <%= agenttrial ? Tr.Do("(trial)") : "" %></p>
    <% if (awaitingapproval != "") { %><p id="awaitingapproval"><%= Tr.Do("Awaiting e-mail approval") %>: <%= awaitingapproval %></p><% } %>

    <div class="configbartop"><%= Tr.Do("Helpdesk teams") %></div>
    <a href="<%= actions %>?action=addteam" rel="tblteams" class="btn AddForm"><%= Tr.Do("Add Team") %></a>
    <table id="tblteams" class="tablesorter">
        <thead><tr><th axis="teamname"><%= Tr.Do("Team Name") %></th><th axis="teamid" class="dummy">ID</th><th axis="teamtypes"><%= Tr.Do("Types") %></th><th axis="actions"></th></tr></thead>
        <tbody>
        <% foreach (var team in DsTeams.AsEnumerable().GroupBy(t => t["teamid"].ToString())) { %>
            <tr>
                <td axis="teamname" style="color: <%: team.First()["color"] %>;"><%: team.First()["teamname"] %></td>
                <td axis="teamid" class="dummy"><%: team.Key %></td>
                <td class="teamtypes"><%: string.Join(", ", team.Select(t => t["typename"].ToString()).Where(t => t != "")) %></td>
                <td><a href="<%= actions %>?action=alterteamstypes&amp;id=<%: team.Key %>" class="AddForm"><%= Tr.Do("Types") %></a> <a href="<%= actions %>" rel="delteam" class="table-action-deletelink"><%= Tr.Do("Delete") %></a></td>
            </tr>
        <% } %>
        </tbody>
    </table>

    <div class="configbartop"><%= Tr.Do("Roles") %></div>
    <a href="<%= actions %>?action=addpermission" rel="tblroles" class="btn AddForm"><%= Tr.Do("Add role") %></a>
    <% if (oldWebroles.Rows.Count > 0) { %><a href="<%= actions %>?action=oldwebroles" class="btn AddForm"><%= Tr.Do("Old web roles") %></a><% } %>
    <table id="tblroles" class="tablesorter">
        <thead><tr><th axis="name"><%= Tr.Do("Role") %></th><th axis="roleid" class="dummy">ID</th><th><%= Tr.Do("Permissions") %></th><th><%= Tr.Do("Members") %></th><th axis="actions"></th></tr></thead>
        <tbody>
        <% foreach (var role in DsRoles.Values) { %>
            <tr>
                <td axis="name"><%: role.Name %></td>
                <td axis="roleid" class="dummy"><%= role.RoleID %></td>
                <td><%= role.Permissions.Count %></td>
                <td><%: string.Join(", ", role.Members) %></td>
                <td><a href="<%= actions %>?action=changepermission&amp;id=<%= role.RoleID %>" class="AddForm"><%= Tr.Do("Edit") %></a> <a href="<%= actions %>?action=changemembers&amp;id=<%= role.RoleID %>" class="AddForm"><%= Tr.Do("Members") %></a></td>
            </tr>
        <% } %>
        </tbody>
    </table>

    <div class="configbartop"><%= Tr.Do("Users and agents") %> (<span id="usercount"><%= count %></span>)</div>
    <a href="<%= actions %>?action=addclient" rel="tblusers" class="btn AddForm"><%= Tr.Do("Add user") %></a>
    <a href="<%= actions %>?action=addadclients" rel="tblusers" class="btn AddForm"><%= Tr.Do("Import users") %></a>
    <%-- The filters are posted with the page's form; WS.HelpdeskUsers.Users reads them from the request. --%>
    <div id="userfilter">
        <input name="name" value="<%: Request["name"] %>" placeholder="<%= Tr.Do("Name") %>" />
        <input name="email" value="<%: Request["email"] %>" placeholder="<%= Tr.Do("E-mail") %>" />
        <input name="username" value="<%: Request["username"] %>" placeholder="<%= Tr.Do("Username") %>" />
        <select name="function">
            <% foreach (var f in new[] { new[] { "1", "All" }, new[] { "2", "Agents" }, new[] { "3", "Users with a role" }, new[] { "4", "Other users" } }) { %>
            <option value="<%= f[0] %>" <%= (Request["function"] ?? "1") == f[0] ? "selected=\"selected\"" : "" %>><%= Tr.Do(f[1]) %></option>
            <% } %>
        </select>
        <select name="role"><option value="0"><%= Tr.Do("All roles") %></option><% foreach (var role in DsRoles.Values) { %><option value="<%= role.RoleID %>" <%= Request["role"] == role.RoleID.ToString() ? "selected=\"selected\"" : "" %>><%: role.Name %></option><% } %></select>
        <select name="team"><option value="0"><%= Tr.Do("All teams") %></option><% foreach (DataRow team in DsAllTeams.Rows) { %><option value="<%: team["teamid"] %>" <%= Request["team"] == team["teamid"].ToString() ? "selected=\"selected\"" : "" %>><%: team["teamname"] %></option><% } %></select>
        <input type="submit" class="btn" value="<%= Tr.Do("Filter") %>" />
    </div>
    <table id="tblusers" class="tablesorter">
        <thead><tr>
            <th axis="userid" class="dummy">ID</th>
            <th><a href="<%= Query("sort", 2) %>"><%= Tr.Do("Name") %></a></th>
            <th><a href="<%= Query("sort", 3) %>"><%= Tr.Do("E-mail") %></a></th>
            <th><a href="<%= Query("sort", 4) %>"><%= Tr.Do("Username") %></a></th>
            <th><%= Tr.Do("Role") %></th>
            <th><a href="<%= Query("sort", 8) %>"><%= Tr.Do("Agent") %></a></th>
            <th><a href="<%= Query("sort", 7) %>"><%= Tr.Do("Active") %></a></th>
            <th><%= Tr.Do("Teams") %></th>
            <th axis="actions"></th>
        </tr></thead>
        <tbody>
        <% foreach (DataRow user in DsUser.Rows) {
               bool isagent = user["agentid"] != DBNull.Value;
               GARTATRO.Models.WebRole role = user["roleid"] == DBNull.Value ? null : GARTATRO.Controllers.WebroleController.GetCachedWebRole(Convert.ToInt32(user["roleid"])); %>
            <tr data-id="<%: user["userid"] %>">
                <td axis="userid" class="dummy"><%: user["userid"] %></td>
                <td axis="name"><%: user["name"] %></td>
                <td axis="email"><%: user["emails"] %><%: user["requestedemail"] == DBNull.Value ? "" : " (" + user["requestedemail"] + ")" %></td>
                <td axis="username"><%: user["aduser"].ToString() == "1" ? user["userdomain"] + "\\" + user["username"] : user["username"].ToString() %></td>
                <td axis="role"><%: role == null ? "" : role.Name %></td>
                <td axis="agent"><%= isagent ? Tr.Do("Yes") : Tr.Do("No") %></td>
                <td axis="active"><%= isagent ? (Convert.ToBoolean(user["active"]) ? Tr.Do("Yes") : Tr.Do("No")) : "" %></td>
                <td axis="teams"><%= isagent ? user["teams"] : "" %></td>
                <td>
                    <a href="<%= actions %>?action=editclientdata&amp;id=<%: user["userid"] %>" class="AddForm"><%= Tr.Do("Edit") %></a>
                    <% if (isagent) { %>
                    <a href="<%= actions %>?action=changeteams&amp;id=<%: user["userid"] %>" class="AddForm"><%= Tr.Do("Teams") %></a>
                    <a href="<%= actions %>?action=copyfromagent&amp;id=<%: user["userid"] %>" class="AddForm"><%= Tr.Do("Copy from agent") %></a>
                    <a href="<%= actions %>?action=transferfromagent&amp;id=<%: user["userid"] %>" class="AddForm"><%= Tr.Do("Transfer from agent") %></a>
                    <% } else { %>
                    <a href="<%= actions %>?action=selectteams&amp;type=promote&amp;uid=<%: user["userid"] %>" class="AddForm"><%= Tr.Do("Make agent") %></a>
                    <% } %>
                </td>
            </tr>
        <% } %>
        </tbody>
    </table>
    <p id="userpages">
        <% int pages = (count + 99) / 100, current = int.Parse(Request["page"]);
           for (int p = 0; p < pages; p++) { %><%= p == current ? "<b>" + (p + 1) + "</b>" : "<a href=\"" + Query("page", p) + "\">" + (p + 1) + "</a>" %> <% } %>
    </p>
</div>
</asp:Content>
