<%@ Page Language="C#" AutoEventWireup="true" Inherits="Widgets_scanstatus" EnableViewState="false" EnableEventValidation="false" ResponseEncoding="utf-8" %>
<%@ Import Namespace="System.Data" %>
<div class="dragbox-content">
    <table id="scanstatus<%= HttpUtility.HtmlEncode(Request["TabControlID"]) %>" width="100%">
        <tr><th><%= GARTATRO.Tr.Do("Scanning server") %></th><th><%= GARTATRO.Tr.Do("Computers") %></th><th><%= GARTATRO.Tr.Do("IP addresses") %></th></tr>
        <% foreach (DataRow row in DsScanqueue.Rows) { %>
        <tr><td><%= HttpUtility.HtmlEncode(row["servername"]) %></td><td align="right"><%= HttpUtility.HtmlEncode(row["cpuInprocess"]) %></td><td align="right"><%= HttpUtility.HtmlEncode(row["IPInprocess"]) %></td></tr>
        <% } %>
    </table>
    <% if (Serverdown) { %><span class="rred"><%= GARTATRO.Tr.Do("The scanning service cannot be reached") %></span><% } %>
    <% if (Used > 0) { %><div class="scanbar<%= Barcolor %>" style="width: <%= Barsize %>%;"><%= Barsize %>%</div><% } %>
    <% if (ShowSizeWarning) { %><span class="rred"><%= GARTATRO.Tr.Do("Your licence is almost used up") %></span><% } %>
</div>
