<%@ Page Language="C#" AutoEventWireup="true" Inherits="AssetDeployments_CodeBehind" MasterPageFile="~/asset.master" EnableViewState="false" EnableEventValidation="false" ResponseEncoding="utf-8" %>
<%@ Import Namespace="System.Data" %>
<asp:Content ContentPlaceHolderID="assetdetail" runat="server">
    <table id="deployments" width="100%" border="0" cellpadding="2" cellspacing="0">
        <thead><tr class="sml"><td class="tblcell">Date</td><td class="tblcell">Package</td><td class="tblcell">Result</td><td class="tblcell">Message</td><td class="tblcell">Scan server</td></tr></thead>
        <% int i = 0; foreach (DataRow d in Deployments.Rows) { %>
        <tr<%= i++ % 2 == 1 ? " class=\"ne\"" : "" %>>
            <td class="lef"><%= d["Logdate"] is DateTime ? ((DateTime)d["Logdate"]).ToString(GARTATRO.User.Current().DateFormatTime) : "" %></td>
            <td class="lef"><%= HttpUtility.HtmlEncode(d["PackageName"]) %></td>
            <td class="lef"><%= HttpUtility.HtmlEncode(d["Result"]) %></td>
            <td class="lef"><%= HttpUtility.HtmlEncode(d["Message"]) %></td>
            <td class="lef"><%= HttpUtility.HtmlEncode(d["Servername"]) %></td>
        </tr>
        <% } %>
    </table>
</asp:Content>
