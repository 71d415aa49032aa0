<%@ Page Language="C#" MasterPageFile="~/main.master" AutoEventWireup="true" Inherits="Deployment_Default" EnableViewState="false" EnableEventValidation="false" ResponseEncoding="utf-8" %>
<asp:Content ContentPlaceHolderID="HeadContent" runat="server">
    <title>Deployment packages</title>
</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <div id="packageDetails">
        <% if (firstPackage == null) { %>No packages<% } else { %>
        <a href="<%= GARTATRO.General.PathPrefix() %>deployment/DeploymentActions.aspx?action=getSteps&amp;id=<%= firstPackage["PackageID"] %>"><%= HttpUtility.HtmlEncode(firstPackage["PackageName"]) %></a>
        <% } %>
    </div>
</asp:Content>
