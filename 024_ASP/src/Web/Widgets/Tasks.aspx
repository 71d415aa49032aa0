<%@ Page Language="C#" AutoEventWireup="true" Inherits="Widgets_Tasks" EnableViewState="false" EnableEventValidation="false" ResponseEncoding="utf-8" %>
<div class="dragbox-content">
    <table id="tasks<%= TabControlID %>" width="100%">
        <% foreach (GARTATRO.Models.EventReminder reminder in hdcache.EventReminders) { %>
        <tr>
            <td><a href="<%= GARTATRO.General.PathPrefix() %>Calendar/Default.aspx"><%= HttpUtility.HtmlEncode(reminder.Event == null ? "" : reminder.Event.Title) %></a></td>
            <td align="right"><%= HttpUtility.HtmlEncode(reminder.DueString) %></td>
        </tr>
        <% } %>
        <% if (hdcache.EventReminders.Count == 0) { %><tr><td><%= GARTATRO.Tr.Do("No tasks") %>.</td></tr><% } %>
    </table>
</div>
<script type="text/javascript">
    if (window.jQuery) $('#WTitle<%= TabControlID %>', window.top.document).text("<%= HttpUtility.JavaScriptStringEncode(GARTATRO.Tr.Do("Tasks")) %>");
</script>
