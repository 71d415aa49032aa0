<%@ Page Language="C#" MasterPageFile="~/main.master" AutoEventWireup="true" Inherits="deployment_PackageShares" EnableViewState="false" EnableEventValidation="false" ResponseEncoding="utf-8" %>
<%@ Import Namespace="System.Data" %>
<asp:Content ContentPlaceHolderID="HeadContent" runat="server">
    <title>Package shares</title>
</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <% if (hasherror) { %><p class="error">A stored password was encrypted with another key than the website's: enter it again.</p><% } %>
    <table id="packageshares">
        <tr><th>IP location</th><th>Share</th><th>Username</th><th>Password</th><th></th></tr>
        <tr id="share0"><td>Default</td>
            <td><%= PackageShare == null ? "" : HttpUtility.HtmlEncode(PackageShare["SharePath"]) %></td>
            <td><%= PackageShare == null ? "" : HttpUtility.HtmlEncode(PackageShare["Username"]) %></td>
            <td><%= PackageShare == null || PackageShare["PasswordEmpty"].ToString() == "1" ? "" : "******" %></td>
            <td><a class="popup" href="<%= GARTATRO.General.PathPrefix() %>deployment/PackageShareActions.aspx">Edit</a></td></tr>
        <% foreach (DataRow r in IprangeLocations.Rows) { %>
        <tr id="share<%= r["LocationID"] %>"><td><%= HttpUtility.HtmlEncode(r["IPLocation"]) %></td>
            <td><%= HttpUtility.HtmlEncode(r["SharePath"]) %></td>
            <td><%= HttpUtility.HtmlEncode(r["Username"]) %></td>
            <td><%= r["PasswordEmpty"].ToString() == "0" ? "******" : "" %></td>
            <td><a class="popup" href="<%= GARTATRO.General.PathPrefix() %>deployment/PackageShareActions.aspx?id=<%= r["LocationID"] %>">Edit</a></td></tr>
        <% } %>
    </table>
</asp:Content>
