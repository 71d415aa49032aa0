<%@ Page Language="C#" AutoEventWireup="true" Inherits="configuration_Dashboard_Dashboardactions" EnableViewState="false" EnableEventValidation="false" ResponseEncoding="utf-8" %>
<%@ Import Namespace="System.Data" %>
<form id="frmdashboardactions" runat="server">
    <table id="addpage">
        <tr><td><%= GARTATRO.Tr.Do("Page name") %>:</td><td><asp:TextBox ID="pagename" runat="server" /></td></tr>
        <tr><td><%= GARTATRO.Tr.Do("Image") %>:</td><td><asp:TextBox ID="pageimage" runat="server" /></td></tr>
    </table>
    <table id="addreport">
        <% foreach (DataRow row in Results.Rows) { %>
        <tr><td><input type="checkbox" name="report" value="<%= HttpUtility.HtmlAttributeEncode(row["Reportquery"].ToString()) %>" /></td><td><%= HttpUtility.HtmlEncode(row["Reporttitle"]) %></td></tr>
        <% } %>
    </table>
</form>
