<%@ Page Language="C#" AutoEventWireup="true" Inherits="ViewPage" MasterPageFile="~/main.master" EnableViewState="false" EnableEventValidation="false" ResponseEncoding="utf-8" Title="Dashboard" %>
<%@ Import Namespace="System.Data" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <ul id="dashboardtabs">
        <% foreach (DataRow tab in Master.dsTabs.Rows) { %><li<%= tab["TabID"].ToString() == tabID.ToString() ? " class=\"selected\"" : "" %>><a href="<%= GARTATRO.General.PathPrefix() %>Default.aspx?tabID=<%= tab["TabID"] %>"><%= HttpUtility.HtmlEncode(tab["TabName"]) %></a></li><% } %>
    </ul>
    <div id="pageHeader" runat="server">
        <asp:RadioButtonList ID="template" runat="server" CssClass="templatelist" RepeatColumns="2">
            <asp:ListItem Value="1">1</asp:ListItem><asp:ListItem Value="2">2</asp:ListItem><asp:ListItem Value="3">3</asp:ListItem><asp:ListItem Value="4">4</asp:ListItem>
            <asp:ListItem Value="5">5</asp:ListItem><asp:ListItem Value="6">6</asp:ListItem><asp:ListItem Value="7">7</asp:ListItem><asp:ListItem Value="8">8</asp:ListItem>
        </asp:RadioButtonList>
        <asp:DataList ID="listDiv" runat="server" RepeatColumns="4">
            <ItemTemplate><div xml:lang="<%# Eval("ControlID") %>" class="drag"><%# HttpUtility.HtmlEncode(GARTATRO.Tr.Do(Eval("Controlname").ToString())) %></div></ItemTemplate>
        </asp:DataList>
    </div>
    <div id="Div1" runat="server"></div>
    <div id="body" runat="server">
        <div id="mainWidgets" runat="server">
            <p id="loader" data-widgets="<%= NumberOfWidgets %>"><%= Loadertext %></p>
            <% foreach (DataRow widget in widgets.Rows) { %>
            <div class="dragbox" id="drbox<%= widget["TabControlID"] %>" data-column="<%= widget["ColumnID"] %>" data-row="<%= widget["RowID"] %>">
                <span id="WTitle<%= widget["TabControlID"] %>"><%= HttpUtility.HtmlEncode(GARTATRO.Tr.Do(widget["Controlname"].ToString())) %></span>
                <iframe src="<%= HttpUtility.HtmlAttributeEncode(widget["Url"].ToString()) %>" style="width: 100%; height: 300px; border: none;"></iframe>
            </div>
            <% } %>
        </div>
        <iframe name="frmwidget" style="display: none"></iframe>
    </div>
    <script type="text/javascript">var tabID = <%= tabID %>, templateID = <%= TemplateID %>, isGlobal = <%= isGlobal ? "true" : "false" %>;</script>
</asp:Content>
