<%@ Page Language="C#" AutoEventWireup="true" Inherits="ViewPage" MasterPageFile="~/main.master" EnableViewState="false" EnableEventValidation="false" ResponseEncoding="utf-8" Title="Dashboard" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <div id="pageHeader" runat="server"></div>
    <div id="Div1" runat="server"><asp:RadioButtonList ID="template" runat="server" RepeatLayout="Flow" /></div>
    <div id="body" runat="server">
        <asp:DataList ID="listDiv" runat="server" />
        <div id="mainWidgets" runat="server"></div>
    </div>
</asp:Content>
