<%@ Page Title="" Language="C#" MasterPageFile="~/configuration/Config.master" AutoEventWireup="true" ResponseEncoding="utf-8" Inherits="Configuration_UserPages_Default" EnableViewState="false" EnableEventValidation="false" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="System.IO" %>
<asp:Content ContentPlaceHolderID="HeadContent" runat="server">
    <title>User Pages | Configuration</title>
</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <div class="configbartop">User actions <a class="popup" href="<%= GARTATRO.General.PathPrefix() %>configuration/UserPages/UserpagesActions.aspx?action=addaction">Add</a></div>
    <table id="useractions" border="0" cellspacing="2" cellpadding="2">
        <tr><th>Description</th><th>Action</th><th>Icon</th><th>Sort order</th><th>Enabled</th><th>Confirmation</th><th>Advanced</th><th></th></tr>
        <% foreach (DataRow r in Tsysuseractions.Rows) { %>
        <tr id="action<%= r["ActionID"] %>">
            <td><%= HttpUtility.HtmlEncode(r["Description"]) %></td>
            <td><%= HttpUtility.HtmlEncode(r["Action"]) %></td>
            <td><img src="<%= GARTATRO.General.PathPrefix() %>actions/<%= HttpUtility.UrlEncode(r["Icon"].ToString()) %>" width="16" height="16" alt="" /></td>
            <td><%= HttpUtility.HtmlEncode(r["Sortorder"]) %></td>
            <td><input type="checkbox" disabled="disabled" <%= ConvertChecked(r["Enabled"].ToString()) %> /></td>
            <td><input type="checkbox" disabled="disabled" <%= ConvertChecked(r["Confirmation"].ToString()) %> /></td>
            <td><input type="checkbox" disabled="disabled" <%= ConvertChecked(r["Advanced"].ToString()) %> /></td>
            <td><a class="popup" href="<%= GARTATRO.General.PathPrefix() %>configuration/UserPages/UserpagesActions.aspx?action=editaction&amp;id=<%= r["ActionID"] %>">Edit</a>
                <a class="delete" href="<%= GARTATRO.General.PathPrefix() %>configuration/UserPages/UserpagesActions.aspx?action=deleteaction&amp;id=<%= r["ActionID"] %>">Delete</a></td>
        </tr>
        <% } %>
    </table>
    <div class="configbar">Admins <a class="popup" href="<%= GARTATRO.General.PathPrefix() %>configuration/UserPages/UserpagesActions.aspx?action=addadmin">Add</a></div>
    <table id="admins" border="0" cellspacing="2" cellpadding="2">
        <% foreach (DataRow r in Tsysadmins.Rows) { %>
        <tr id="admin<%= r["AdminID"] %>">
            <td><%= HttpUtility.HtmlEncode(r["Domain"]) %>\<%= HttpUtility.HtmlEncode(r["AdminName"]) %></td>
            <td><a class="popup" href="<%= GARTATRO.General.PathPrefix() %>configuration/UserPages/UserpagesActions.aspx?action=editadmin&amp;id=<%= r["AdminID"] %>">Edit</a>
                <a class="delete" href="<%= GARTATRO.General.PathPrefix() %>configuration/UserPages/UserpagesActions.aspx?action=deleteadmin&amp;id=<%= r["AdminID"] %>">Delete</a></td>
        </tr>
        <% } %>
    </table>
    <div class="configbar">Icons</div>
    <div id="icons"><% foreach (FileInfo icon in Iconlist) { %><img src="<%= GARTATRO.General.PathPrefix() %>actions/<%= HttpUtility.UrlEncode(icon.Name) %>" title="<%= HttpUtility.HtmlEncode(icon.Name) %>" width="16" height="16" alt="" /> <% } %></div>
</asp:Content>
