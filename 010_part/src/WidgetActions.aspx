<%@ Page Language="C#" AutoEventWireup="true" Inherits="configuration_Widgets_WidgetActions" EnableViewState="false" EnableEventValidation="false" ResponseEncoding="utf-8" %>
<form id="frmwidgetactions" method="post" action="<%= GARTATRO.General.PathPrefix() %>configuration/Widgets/WidgetActions.aspx?action=addwidget">
    <table>
        <tr><td><%= GARTATRO.Tr.Do("Name") %>:</td><td><input type="text" name="name" /></td></tr>
        <tr><td><%= GARTATRO.Tr.Do("Address") %>:</td><td><input type="text" name="url" /></td></tr>
        <tr><td><%= GARTATRO.Tr.Do("Icon") %>:</td><td><select name="icon"><% foreach (string icon in Icons) { %><option value="<%= HttpUtility.HtmlAttributeEncode(icon) %>"><%= HttpUtility.HtmlEncode(icon) %></option><% } %></select></td></tr>
    </table>
    <input type="submit" value="<%= GARTATRO.Tr.Do("Add") %>" />
</form>
