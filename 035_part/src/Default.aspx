<%@ Page Title="" Language="C#" MasterPageFile="~/configuration/Config.master" AutoEventWireup="true" ResponseEncoding="utf-8" CodeFile="Default.aspx.cs" Inherits="Configuration_Default" EnableViewState="false" EnableEventValidation="false" %>
<%@ Import Namespace="System.Data" %>
<asp:Content ContentPlaceHolderID="HeadContent" runat="server">
    <title>Configuration</title>
</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <div class="configbartop">License</div>
    <table id="licensetbl" border="0" cellspacing="4" cellpadding="4">
        <tr><td><strong>Edition:</strong></td><td id="edition"><%= HttpUtility.HtmlEncode(GARTATRO.User.Current().License.Edition) %><%= FreeOrTrial ? " (free or trial)" : "" %></td></tr>
        <tr><td><strong>Status:</strong></td><td id="licensestatus"><%= HttpUtility.HtmlEncode(LicenseStatus) %></td></tr>
        <tr><td><strong>Valid until:</strong></td><td id="validuntil"><%= HttpUtility.HtmlEncode(Validuntil) %></td></tr>
        <% if (agenttrial) { %><tr><td><strong>Agent trial:</strong></td><td>yes</td></tr><% } %>
        <tr><td><strong>Web console version:</strong></td><td id="webversion"><%= HttpUtility.HtmlEncode(Webversion) %></td></tr>
        <tr><td><strong>Service version:</strong></td><td id="serviceversion"><%= HttpUtility.HtmlEncode(Serviceversion) %></td></tr>
    </table>
    <div class="configbar">Agent licenses</div>
    <table id="agentlicenses" border="0" cellspacing="2" cellpadding="2">
        <tr><th>Order reference</th><th>Ordered by</th><th>Quantity</th><th>Valid until</th><th>Status</th><th>Assigned</th></tr>
        <% if (agentlicenses != null) foreach (DataRow r in agentlicenses.Rows) { %>
        <tr><td><%= HttpUtility.HtmlEncode(r["agentorderreference"]) %></td><td><%= HttpUtility.HtmlEncode(r["agentOrderedby"]) %></td><td><%= HttpUtility.HtmlEncode(r["agentlicensequantity"]) %></td><td><%= HttpUtility.HtmlEncode(r["agentvalidto"]) %></td><td><%= HttpUtility.HtmlEncode(r["agentlicensestatus"]) %></td><td><%= HttpUtility.HtmlEncode(r["assigned"]) %></td></tr>
        <% } %>
    </table>
    <div class="configbar">Services</div>
    <table id="services" border="0" cellspacing="2" cellpadding="2">
        <tr><th>Service</th><th>Server</th><th>Version</th><th>Updated</th></tr>
        <% if (Dsservices != null) foreach (DataRow r in Dsservices.Rows) { %>
        <tr><td><%= HttpUtility.HtmlEncode(r["servicename"]) %></td><td><%= HttpUtility.HtmlEncode(r["servername"]) %></td><td><%= HttpUtility.HtmlEncode(r["version"]) %></td><td><%= HttpUtility.HtmlEncode(r["dateupdate"]) %></td></tr>
        <% } %>
    </table>
</asp:Content>
