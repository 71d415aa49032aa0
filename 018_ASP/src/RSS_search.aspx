<%@ Page Language="C#" AutoEventWireup="true" Inherits="Widgets_RSS_search" EnableViewState="false" EnableEventValidation="false" ResponseEncoding="utf-8" %>
<% if (!IsPostBack) { %>
<form id="frmrsssearch" runat="server">
    <%= GARTATRO.Tr.Do("Feed") %>: <input type="text" name="selectedrss" style="width: 300px;" value="<%= HttpUtility.HtmlAttributeEncode(System.Configuration.ConfigurationManager.AppSettings["NewsFeed"] ?? "") %>" />
    <input type="submit" value="<%= GARTATRO.Tr.Do("Select") %>" />
</form>
<% } %>
