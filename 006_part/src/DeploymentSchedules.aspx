<%@ Page Language="C#" MasterPageFile="~/main.master" AutoEventWireup="true" Inherits="deployment_DeploymentSchedules" EnableViewState="false" EnableEventValidation="false" ResponseEncoding="utf-8" %>
<asp:Content ContentPlaceHolderID="HeadContent" runat="server">
    <title>Deployment schedules</title>
</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h1>Deployment schedules</h1>
</asp:Content>
