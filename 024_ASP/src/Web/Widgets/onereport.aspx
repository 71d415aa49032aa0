<%@ Page Language="C#" AutoEventWireup="true" Inherits="Controls_onereport" EnableViewState="false" EnableEventValidation="false" ResponseEncoding="utf-8" %>
<%@ Import Namespace="System.Data" %>
<div class="dragbox-content">
    <form id="WidgetForm" runat="server" target="frmwidget">
        <div class="editpanel" style="display: none">
            <%= GARTATRO.Tr.Do("Report") %>: <asp:DropDownList ID="report" runat="server" /><br />
            <%= GARTATRO.Tr.Do("Height") %>: <asp:TextBox ID="txtheight" runat="server" Width="40" /> (<%= GARTATRO.Tr.Do("auto/px") %>)<br />
            <%= GARTATRO.Tr.Do("Rows") %>: <asp:TextBox ID="txtTop" runat="server" Width="40" /><br />
            <asp:Button ID="save" runat="server" CssClass="widgetssavebutton" />
        </div>
    </form>
    <% if (errormessage != "") { %>
    <span class="rred"><%= HttpUtility.HtmlEncode(errormessage) %></span>
    <% } else { int px; %>
    <div style="overflow: auto; height: <%= int.TryParse(height, out px) ? px + "px" : "auto" %>;">
        <table id="onereport<%= TabControlID %>" width="100%">
            <tr><% foreach (DataColumn column in result.Columns) { if (column.ColumnName == "AssetID" || (hasthestate && column.ColumnName == "State")) continue; %><th><%= HttpUtility.HtmlEncode(column.ColumnName) %></th><% } %></tr>
            <% for (int r = 0; r < result.Rows.Count && r < top; r++) { bool first = true; %>
            <tr><% foreach (DataColumn column in result.Columns) { if (column.ColumnName == "AssetID" || (hasthestate && column.ColumnName == "State")) continue; %><td><% if (first && hasassetid) { %><a href="<%= GARTATRO.General.PathPrefix() %>asset.aspx?AssetID=<%= result.Rows[r]["AssetID"] %>" target="_top"><%= HttpUtility.HtmlEncode(result.Rows[r][column]) %></a><% } else { %><%= HttpUtility.HtmlEncode(result.Rows[r][column]) %><% } first = false; %></td><% } %></tr>
            <% } %>
        </table>
    </div>
    <span class="lg"><%= count %> <%= GARTATRO.Tr.Do("items") %></span>
    <% } %>
</div>
<script type="text/javascript">
    if (window.jQuery) $('#WTitle<%= TabControlID %>', window.top.document).text("<%= HttpUtility.JavaScriptStringEncode(title) %>");
</script>
