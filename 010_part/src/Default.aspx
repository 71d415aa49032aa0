<%@ Page Language="C#" AutoEventWireup="true" Inherits="configuration_Widgets_Default" EnableViewState="false" EnableEventValidation="false" ResponseEncoding="utf-8" %>
<%@ Import Namespace="System.Data" %>
<!DOCTYPE html>
<html>
<head><title><%= GARTATRO.Tr.Do("Widgets") %></title></head>
<body>
    <div class="configbartop"><%= GARTATRO.Tr.Do("Standard widgets") %></div>
    <table id="standardwidgets" class="configtable">
        <% foreach (DataRow row in StandardWidgets.Rows) { %>
        <tr id="widget<%= row["ControlID"] %>">
            <td><img src="<%= GARTATRO.General.PathPrefix() %><%= HttpUtility.HtmlAttributeEncode(row["Icon"].ToString()) %>" width="16" height="16" alt="" /></td>
            <td axis="name"><%= HttpUtility.HtmlEncode(GARTATRO.Tr.Do(row["Controlname"].ToString())) %></td>
            <td axis="icon"><%= HttpUtility.HtmlEncode(getFileName(row["Icon"].ToString())) %></td>
        </tr>
        <% } %>
    </table>
    <div class="configbartop"><%= GARTATRO.Tr.Do("Custom widgets") %></div>
    <a href="<%= GARTATRO.General.PathPrefix() %>configuration/Widgets/WidgetActions.aspx" class="popup"><%= GARTATRO.Tr.Do("Add custom widget") %></a>
    <table id="customwidgets" class="configtable">
        <% foreach (DataRow row in Widgets.Rows) { %>
        <tr id="widget<%= row["ControlID"] %>">
            <td><img src="<%= GARTATRO.General.PathPrefix() %><%= HttpUtility.HtmlAttributeEncode(row["Icon"].ToString()) %>" width="16" height="16" alt="" /></td>
            <td axis="name"><%= HttpUtility.HtmlEncode(row["Controlname"]) %></td>
            <td axis="url"><%= HttpUtility.HtmlEncode(row["Url"]) %></td>
            <td axis="icon"><%= HttpUtility.HtmlEncode(getFileName(row["Icon"].ToString())) %></td>
            <td><a href="#" rel="deletewidget" class="table-action-deletelink"><%= GARTATRO.Tr.Do("Delete") %></a></td>
        </tr>
        <% } %>
    </table>
    <div class="configbartop"><%= GARTATRO.Tr.Do("Icons") %></div>
    <ul id="widgeticons">
        <% foreach (string icon in Icons) { %><li><img src="<%= GARTATRO.General.PathPrefix() %><%= HttpUtility.HtmlAttributeEncode(icon) %>" width="16" height="16" alt="" /> <%= HttpUtility.HtmlEncode(getFileName(icon)) %></li><% } %>
    </ul>
</body>
</html>
