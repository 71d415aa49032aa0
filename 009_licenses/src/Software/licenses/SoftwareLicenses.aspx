<%@ Page Language="C#" MasterPageFile="~/Software/Software.master" EnableViewState="false" EnableEventValidation="false" AutoEventWireup="true" Inherits="Software_licenses_SoftwareLicenses" %>
<%@ Import Namespace="System.Data" %>
<asp:Content runat="server" ContentPlaceHolderID="HeadContent">
    <title>Software licenses | Software</title>
</asp:Content>
<asp:Content runat="server" ContentPlaceHolderID="MainContent">
    <table id="licenses" border="0" cellspacing="0" cellpadding="2" class="width100p">
        <tr><th>License</th><th>Category</th><th>Licenses</th><th>Products</th><th>Owner</th><th>Contact</th></tr>
        <% foreach (DataRow r in TblLicenses.Rows) { %>
        <tr><td><%: r["LicenseName"] %></td><td><%: r["Category"] %></td><td><%: r["NrOfLicenses"] %></td><td><%: r["Products"] %></td><td><%: r["LicenseOwner"] %></td><td><%: r["LicenseContact"] %></td></tr>
        <% } %>
    </table>
</asp:Content>
