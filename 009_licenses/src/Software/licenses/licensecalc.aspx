<%@ Page Language="C#" MasterPageFile="~/Software/Software.master" EnableViewState="false" EnableEventValidation="false" AutoEventWireup="true" CodeFile="licensecalc.aspx.cs" Inherits="licensecalc" %>
<%@ Import Namespace="System.Data" %>
<asp:Content runat="server" ContentPlaceHolderID="MainContent">
    <p class="nomargintop">Software license compliance &nbsp; (<%= dscomputers.Rows.Count %>)</p>
    <table id="compliance" border="0" cellspacing="0" cellpadding="2" class="width100p">
        <tr><th>License</th><th>Purchased</th><th>In use</th><th>Missing</th><th>Price per term</th><th>Owner</th><th>Contact</th></tr>
        <% foreach (DataRow r in dscomputers.Rows) { %>
        <tr<%= Convert.ToInt32(r["Missing"]) > 0 ? " class=\"rred\"" : "" %>><td><%: r["license"] %></td><td><%: r["Purchased"] %></td><td><%: r["InUse"] %></td><td><%: r["Missing"] %></td><td><%: r["PricePerTerm"] %></td><td><%: r["LicenseOwner"] %></td><td><%: r["LicenseContact"] %></td></tr>
        <% } %>
    </table>
</asp:Content>
