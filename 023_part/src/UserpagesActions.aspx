<%@ Page Language="C#" AutoEventWireup="true" ResponseEncoding="utf-8" Inherits="Configuration_UserPages_UserpagesActions" EnableViewState="false" EnableEventValidation="false" %>
<form id="Form1" runat="server" class="frmConfigPopup">
    <label>Description</label> <asp:TextBox ID="Description" runat="server" CssClass="required stylish" /><br />
    <label>Action</label> <asp:TextBox ID="aAction" runat="server" CssClass="required stylish" /><br />
    <label>Icon</label> <input type="text" name="icon" class="stylish" value="" /><br />
    <label>Sort order</label> <asp:TextBox ID="Sortorder" runat="server" CssClass="digits required stylish" Text="0" /><br />
    <asp:CheckBox ID="Enabled" runat="server" Text="Enabled" /><br />
    <asp:CheckBox ID="Confirmation" runat="server" Text="Ask for confirmation" /><br />
    <asp:CheckBox ID="Advanced" runat="server" Text="Advanced action" />
</form>
<form id="Form2" runat="server" class="frmConfigPopup">
    <label>Domain</label> <asp:TextBox ID="Domain" runat="server" CssClass="stylish" /><br />
    <label>Admin name</label> <asp:TextBox ID="AdminName" runat="server" CssClass="required stylish" />
</form>
