<%@ Page Language="C#" AutoEventWireup="true" Inherits="uptime" MasterPageFile="~/asset.master" EnableViewState="false" EnableEventValidation="false" ResponseEncoding="utf-8" %>
<asp:Content ContentPlaceHolderID="assetdetail" runat="server">
    <%  // One row a day (the week, or with maindet=month the month, up to today); the day the asset was last seen marks that moment.
        bool month = Request["maindet"] == "month";
        int perPixel = month ? minutesPerPixelMonth : minutesPerPixel, height = month ? heightCalendarrowsMonth : heightCalendarrows;
        object seen = DsAsset.Rows.Count > 0 ? DsAsset.Rows[0]["Lastseen"] : null;
        DateTime today = DateTime.Today; %>
    <table id="uptimecalendar" border="0" cellpadding="0" cellspacing="0">
        <% for (DateTime day = month ? today.AddDays(1 - today.Day) : today.AddDays(-6); day <= today; day = day.AddDays(1)) { %>
        <tr style="height: <%= height %>px;">
            <td class="lef" style="white-space: nowrap;"><%= day.ToString(GARTATRO.User.Current().DateFormat) %></td>
            <td style="position: relative; width: <%= 1440 / perPixel %>px; border-bottom: 1px solid #E1E1E1;">
                <% if (seen is DateTime && ((DateTime)seen).Date == day) { %><div class="lastseen" title="<%= ((DateTime)seen).ToString("HH:mm") %>" style="position: absolute; top: 2px; left: <%= (int)((DateTime)seen).TimeOfDay.TotalMinutes / perPixel %>px; width: 2px; height: <%= height - 4 %>px; background-color: green;"></div><% } %>
            </td>
        </tr>
        <% } %>
    </table>
</asp:Content>
