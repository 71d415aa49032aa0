<%@ Page Language="C#" AutoEventWireup="true" Inherits="Controls_bookmarks" EnableViewState="false" EnableEventValidation="false" ResponseEncoding="utf-8" %>
<%@ Import Namespace="System.Xml.Linq" %>
<div class="dragbox-content">
    <form id="WidgetForm" runat="server" target="frmwidget">
        <div class="editpanel" style="display: none">
            <table id="bookmarksedit<%= TabControlID %>">
                <% int i = 0; foreach (XElement b in bookmarks.Elements("b")) { i++; %>
                <tr>
                    <td><input type="text" name="title<%= i %>" value="<%= HttpUtility.HtmlAttributeEncode((string)b.Element("title")) %>" /></td>
                    <td><input type="text" name="link<%= i %>" value="<%= HttpUtility.HtmlAttributeEncode((string)b.Element("link")) %>" /></td>
                </tr>
                <% } %>
            </table>
            <asp:HiddenField ID="nrBookmarks" runat="server" />
            <asp:Button ID="save" runat="server" CssClass="widgetssavebutton" />
        </div>
    </form>
    <ul id="bookmarks<%= TabControlID %>">
        <% foreach (XElement b in bookmarks.Elements("b")) { %>
        <li><a href="<%= HttpUtility.HtmlAttributeEncode((string)b.Element("link")) %>" target="_blank"><%= HttpUtility.HtmlEncode((string)b.Element("title") == "" ? (string)b.Element("link") : (string)b.Element("title")) %></a></li>
        <% } %>
    </ul>
</div>
