<%@ Page Language="C#" AutoEventWireup="true" Inherits="location" MasterPageFile="~/asset.master" EnableViewState="false" EnableEventValidation="false" ResponseEncoding="utf-8" %>
<%@ Import Namespace="System.Data" %>
<asp:Content ContentPlaceHolderID="assetdetail" runat="server">
    <div id="map" style="position: relative;" data-offset="<%= HttpUtility.HtmlAttributeEncode(relationoffset) %>">
        <img src="<%= GARTATRO.General.PathPrefix() %>images/floormap.png" alt="" />
        <% foreach (DataRow pin in childassets.Rows) { %>
        <div class="assetpin stippel" style="position: absolute; left: <%= HttpUtility.HtmlAttributeEncode(pin["posX"].ToString()) %>px; top: <%= HttpUtility.HtmlAttributeEncode(pin["posY"].ToString()) %>px;" data-relation="<%= pin["RelationID"] %>" data-function="<%= HttpUtility.HtmlAttributeEncode(function) %>">
            <img src="<%= GARTATRO.General.PathPrefix() %>images/<%= HttpUtility.HtmlAttributeEncode(pin["Icon"].ToString()) %>" width="16" height="16" alt="" />
            <a class="popup" rel="<%= pin["AssetID"] %>" href="asset.aspx?AssetID=<%= pin["AssetID"] %>"><%= HttpUtility.HtmlEncode(pin["AssetName"]) %></a>
            <% foreach (DataRow related in ((DataTable)pin["relations"]).Rows) { %>
            <div class="locrelation"><a class="popup" rel="<%= related["AssetID"] %>" href="asset.aspx?AssetID=<%= related["AssetID"] %>"><%= HttpUtility.HtmlEncode(related["AssetName"]) %></a></div>
            <% } %>
        </div>
        <% } %>
    </div>
</asp:Content>
