<%@ Page Language="C#" AutoEventWireup="true" CodeFile="IpRangeSchedule.aspx.cs" Inherits="Scanning_ScanningMethods_IpRangeSchedule" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %><%
    Response.CacheControl = "no-cache";
    Response.AddHeader("Pragma", "no-cache");
    Response.Expires = -1;
%>

<script type="text/javascript">
    $('.time').timepicker({
        timeFormat:'<%: System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern %>'
    });
</script>
<style type="text/css">
     .scanschedule td{ border: none;}
</style>

<form id="frmEditIpRangeSchedule" runat="server">
    <table class="scanschedule" style="height:100%; max-width: 250px;">
    <% if (Request["type"] != null)
        {
            if (OptionInformations.Rows.Count > 0)
            {
                System.Data.DataRow Row = OptionInformations.Rows[0];
                    if (Request["type"] == "IPrange")
                    { %>
            <tr style="float:left; width:100%;">
                <td class="scheduleDay"></td>
                <td>Ping Timeout: <%: Row["PingTimeout"]%> seconds</td>
            </tr>


                <tr style="float:left; width:100%;">
                    <td class="scheduleDay"></td>
                        <% if ((bool)Row["DontPing"])
                            {%>
                            <td><input id="noping" type="checkbox" checked="checked" disabled="disabled"/></td>
                            <td><label for="noping">No Ping</label></td>
                        <% }
                            else
                            {%>
                            <td> <input id="noping" type="checkbox" disabled="disabled"/></td>  
                            <td><label for="noping">No Ping</label></td>
                        <% } %>
                </tr>

            
                <tr style="float:left; width:100%;">
                     <td class="scheduleDay"></td>
                        <% if ((bool)Row["IPIgnoreWindows"])
                            {%>
                            <td> <input id="nowindows" type="checkbox" checked="checked" disabled="disabled"/></td> 
                            <td><label for="nowindows">No Windows</label></td>
                        <% }
                            else
                            {%>
                            <td> <input id="nowindows" type="checkbox" disabled="disabled"/></td>
                            <td><label for="nowindows">No Windows</label></td>
                        <% } %>
                </tr>

                <tr style="float:left; width:100%;">
                     <td class="scheduleDay"></td>
                        <% if ((bool)Row["NoSSH"])
                            {%>
                            <td><input id="nossh" type="checkbox" checked="checked" disabled="disabled"/> </td>
                            <td><label for="nossh">No SSH</label></td>
                        <% }
                            else
                            {%>
                            <td><input id="nossh" type="checkbox" disabled="disabled"/></td>
                            <td><label for="nossh">No SSH</label></td>
                        <% } %>
                </tr>

                <tr style="float:left; width:100%;">
                    <td class="scheduleDay"></td>
                        <% if ((bool)Row["SavePingedIP"])
                            {%>
                            <td><input id="savepingdid" type="checkbox" checked="checked" disabled="disabled"/></td>
                            <td><label for="savepingdid">Save Pinged IP</label></td>
                        <% }
                            else
                            {%>
                            <td><input id="savepingdid" type="checkbox" disabled="disabled"/></td>
                            <td><label for="savepingdid">Save Pinged IP</label></td>
                        <% } %>
                </tr>

                <tr style="float:left; width:100%;">
                    <td class="scheduleDay"></td>
                        <% if ((bool)Row["IPIgnoreKnownWindows"])
                            {%>
                            <td><input id="scannewwindowsonly" type="checkbox" checked="checked" disabled="disabled"/></td>
                            <td><label for="scannewwindowsonly">Scan New Windows Only</label></td>
                        <% }
                            else
                            {%>
                            <td><input id="scannewwindowsonly" type="checkbox" disabled="disabled"/></td>
                            <td><label for="scannewwindowsonly">Scan New Windows Only</label></td>  
                        <% } %>
                </tr>

                <tr style="float:left; width:100%;">
                    <td class="scheduleDay"></td>
                    <td> SSH Port: <%: Row["SSHPort"]%></td>
                </tr>
            
                <tr style="float:left; width:100%;">
                    <td class="scheduleDay"></td>
                    <td> SIP Port: <%: Row["SIPPort"]%></td>
                </tr>
            <% }
                    if (Request["type"] == "AssetGroup")
                    {  %>
                <tr>
                    <td class="scheduleDay"></td>
                    <% if ((bool)Row["DNS"])
                        {%>
                        <td> <input type="checkbox" checked="checked" disabled="disabled"/> </td>
                        <td>Use DNS Name</td>
                    <% }
                        else
                        {%>
                        <td> <input type="checkbox" disabled="disabled"/></td>
                        <td>Use DNS Name</td>
                    <% } %>
                </tr>
            <%}
                if (Request["type"] == "ActiveScanning")
                {
                    if (OptionInformations.Rows.Count > 0)
                    {
                        foreach (System.Data.DataRow Row1 in OptionInformations.Rows)
                        {
                %>
                <tr>
                    <td class="scheduleDay"></td>
                        <td> OU Filter:  </td>
                        <td><%: Row1["OU"]%></td>
                </tr>
                        <% }
                    }
                    if (SiteInformation.Rows.Count > 0)
                    {
                        foreach (System.Data.DataRow Row2 in SiteInformation.Rows)
                        {
                %>
                <tr>
                    <td class="scheduleDay"></td>
                        <td> Site Filter:  </td>
                        <td><%: Row2["Sitename"]%></td>
                </tr>
                        <% }
                    }
                }
            }
            else
            { %>
    <tr style="height:28px;"><td>No Options Configured</td></tr>
    <% }
        }
    %>
    </table>
  
</form>
