<%@ Page Language="C#" AutoEventWireup="true" Inherits="Configuration_Emailalerts_Mailreports" EnableViewState="false" EnableEventValidation="false" ResponseEncoding="utf-8" %>
<%-- The reports not mailed yet, to tick; the ticked Reportquery values are posted back as a JSON array
     in "selected" (CF.Emailactions.Addreport answers with the new rows). A post renders nothing more. --%>
<% if (!IsPostBack) { %>
<form id="form1" runat="server">
    <table id="tblmailreports">
        <% foreach (System.Data.DataRow row in Results.Rows) { %>
        <tr>
            <td><input type="checkbox" class="chkreport" value="<%: row["Reportquery"] %>" /></td>
            <td><%: row["Reporttitle"] %></td>
        </tr>
        <% } %>
    </table>
</form>
<% } %>
