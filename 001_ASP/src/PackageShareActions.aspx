<%@ Page Language="C#" AutoEventWireup="true" Inherits="deployment_PackageShareActions" EnableViewState="false" EnableEventValidation="false" ResponseEncoding="utf-8" %>
<form id="packagesharefrm" runat="server">
    <table>
        <tr><td><label for="path">Path:</label></td><td><input id="path" name="path" value="<%= PackageShare == null ? "" : HttpUtility.HtmlEncode(PackageShare["SharePath"]) %>" /></td></tr>
        <tr><td><label for="username">Username:</label></td><td><input id="username" name="username" value="<%= PackageShare == null ? "" : HttpUtility.HtmlEncode(PackageShare["Username"]) %>" /></td></tr>
        <tr><td><label for="password">Password:</label></td><td><input id="password" name="password" type="password" placeholder="<%= PasswordEmpty ? "" : "(stored, unchanged when empty)" %>" /></td></tr>
    </table>
</form>
