<%@ Page Language="C#" AutoEventWireup="true" Inherits="Wizard" EnableViewState="false" EnableEventValidation="false" ResponseEncoding="utf-8" Title="First run" %>
<!DOCTYPE html>
<html>
<head runat="server" />
<body>
    <form id="frmwizard" runat="server">
        <p>
            <asp:CheckBox ID="ScanIP" runat="server" Checked="true" />
            <%= GARTATRO.Tr.Do("Scan IP range") %>: <asp:TextBox ID="IPstart" runat="server" /> - <asp:TextBox ID="IPend" runat="server" />
        </p>
        <p><asp:CheckBox ID="ScanDom" runat="server" Checked="true" /> <asp:Label ID="lblDomain" runat="server" /></p>
        <p>
            Windows: <input type="text" id="WinUsername" name="WinUsername" value="<%= HttpUtility.HtmlEncode(Currentuser) %>" />
            <asp:TextBox ID="WinPass" runat="server" TextMode="Password" />
            <input type="checkbox" id="chkWinskip" name="chkWinskip" /> <%= GARTATRO.Tr.Do("Skip") %>
        </p>
        <p>SNMP: <asp:TextBox ID="SNMPcom" runat="server" /></p>
        <p>SSH: <asp:TextBox ID="SSHUsername" runat="server" /> <asp:TextBox ID="SSHPass" runat="server" TextMode="Password" /></p>
        <p>VMware: <asp:TextBox ID="VMwareUsername" runat="server" /> <asp:TextBox ID="VMwarePass" runat="server" TextMode="Password" /></p>
        <asp:RadioButtonList ID="dateformat" runat="server" RepeatLayout="Flow">
            <asp:ListItem Value="1">dd/MM/yyyy</asp:ListItem>
            <asp:ListItem Value="2">MM/dd/yyyy</asp:ListItem>
            <asp:ListItem Value="3">yyyy-MM-dd</asp:ListItem>
        </asp:RadioButtonList>
        <p><input type="submit" id="finish" name="finish" value="<%= GARTATRO.Tr.Do("Finish") %>" /></p>
        <% if (IsPostBack) { %><p id="wizarddone"><a href="<%= GARTATRO.General.PathPrefix() %>firstrunscan.aspx"><%= GARTATRO.Tr.Do("Continue") %></a></p><% } %>
    </form>
</body>
</html>
