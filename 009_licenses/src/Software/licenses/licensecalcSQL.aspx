<%@ Page Language="C#" MasterPageFile="~/Software/Software.master" EnableViewState="false" EnableEventValidation="false" AutoEventWireup="true" CodeFile="licensecalcSQL.aspx.cs" Inherits="licensecalsSQL" %>
<%@ Import Namespace="System.Data" %>

<asp:content ID="c2" runat="server" contentplaceholderid="HeadContent">
    <title>SQL Server license compliance | Software</title>
    <link href="<%= LS.General.PathPrefix() %>images/report.png" rel="icon" type="image/png" />
    <script src="<%=ResolveUrl("~/js/sorttable.js?" + LS.General.GetWebversion(false)) %>" type="text/javascript"></script>
    <script type="text/javascript">
        $(document).ready(function () {
            $("#SelectTypeTabs a").click(function () {
                $('#SelectTypeTabs a.selected').parent().css({ 'background-image': 'url(<%=GARTATRO.General.PathPrefix() %>images/tabback.png)', 'border-color': '#cccccc' });
                $('#SelectTypeTabs a.selected').parent().prev().css({ 'background-image': 'url(<%=GARTATRO.General.PathPrefix() %>images/tabl.png)', 'border-color': '#cccccc' });
                $('#SelectTypeTabs a.selected').parent().next().css({ 'background-image': 'url(<%=GARTATRO.General.PathPrefix() %>images/tabr.png)', 'border-color': '#cccccc' });
                $('#SelectTypeTabs a.selected').removeClass('selected');

                $(this).parent().css({ 'background-image': 'url(<%=GARTATRO.General.PathPrefix() %>images/tabbackw.png)', 'border-color': '#ffffff' });
                $(this).parent().prev().css({ 'background-image': 'url(<%=GARTATRO.General.PathPrefix() %>images/tablw.png)', 'border-color': '#ffffff' });
                $(this).parent().next().css({ 'background-image': 'url(<%=GARTATRO.General.PathPrefix() %>images/tabbackw.png)', 'border-color': '#ffffff' });

                var TabNo = $(this).attr('id').replace('tab', '');
                $('#SelectTableTabs a.selected').parent().parent().find('table').each(function (i) {
                    $('#tabnr' + i).parent().css({ 'backgroundImage': 'url(<%=GARTATRO.General.PathPrefix() %>images/tabbackw.png)', 'border-color': '#ffffff' });
                    $('#tabnr' + i).parent().prev().css({ 'backgroundImage': 'url(<%=GARTATRO.General.PathPrefix() %>images/tablw.png)', 'border-color': '#ffffff' });
                    $('#tabnr' + i).parent().next().css({ 'backgroundImage': 'url(<%=GARTATRO.General.PathPrefix() %>images/tabbackw.png)', 'border-color': '#ffffff' });
                    $('#tabnr' + i).removeClass('selected');
                });
                $(this).parent().css({ 'background-image': 'url(<%=GARTATRO.General.PathPrefix() %>images/tabbackw.png)', 'border-color': '#ffffff' });
                $(this).parent().prev().css({ 'background-image': 'url(<%=GARTATRO.General.PathPrefix() %>images/tablw.png)', 'border-color': '#ffffff' });

                var ctrl = $(this).attr('customData');
                $("#" + ctrl + TabNo).show();
                $("#" + ctrl + "table").hide();
                $(this).addClass('selected');
            });

            $('.expandrow').click(function () {
                $(this).parent().parent().parent().parent().find('div:first').toggle();
                $(this).parent().parent().parent().parent().find('.popup').parent().toggle();
                $(this).parent().find('.popup').parent().toggle();
                $(this).parent().parent().parent().parent().find('td:first a').toggle();
                $(this).parent().parent().parent().parent().find('.expandrow').attr('src', '<%=GARTATRO.General.PathPrefix() %>images/collapse.gif');
                $(this).parent().parent().parent().parent().find('.expandrow').attr('src', '<%=GARTATRO.General.PathPrefix() %>images/collapse.gif');
                $(this).parent().parent().parent().parent().find('.expandrow').attr('class', 'collapserow');
            });

            $('.collapserow').click(function () {
                $(this).parent().parent().parent().parent().find('div:first').hide();
                $(this).parent().parent().parent().parent().find('.popup').parent().hide();
                $(this).parent().parent().parent().parent().find('td:first a').show();
                $(this).parent().parent().parent().parent().find('.collapserow').attr('src', '<%=GARTATRO.General.PathPrefix() %>images/expand.gif');
                $(this).parent().parent().parent().parent().find('.collapserow').attr('src', '<%=GARTATRO.General.PathPrefix() %>images/expand.gif');
                $(this).parent().parent().parent().parent().find('.collapserow').attr('class', 'expandrow');
            });
        });
    </script>

</asp:content>

<asp:content ID="c1" runat="server" contentplaceholderid="MainContent">
    <% int nrOfItems = 0; %>
    <table border="0" cellspacing="0" cellpadding="0" class="width100p">
        <tr>
          <td colspan="6" class="hSplit12">
            <div class="report"><a href="<%=LS.General.PathPrefix() %>report.aspx?det=LicenseInformation">&nbsp;&nbsp; <span class="colorbar colorbarsoftware"></span>&nbsp;&nbsp; All licenses</a></div>
          </td>
        </tr>
        <tr>
            <td colspan="6" class="hSplit12" style="height: 25px;">
                <div class="report italic"><img src="images/sqlserver16.png" width="16" height="16" border="0"/>&nbsp; SQL Server</div>
            </td>
        </tr>
        <tr>
            <td colspan="6" align="left" valign="middle" class="tblcell">
            <table border="0" cellspacing="0" cellpadding="0" class="width100p">
              <tr>
                <td align="left" class="som" style="white-space: nowrap">
                                    <div style="float:left;">
                                        <p class="nomargintop">License overview &nbsp; (<span id="nrOfItems">0</span>) &nbsp;&nbsp;
                                        <a href="<%=LS.General.PathPrefix() %>exportlicenses.aspx?type=sql" title="Export to Excel"><img src="<%=LS.General.PathPrefix() %>images/excel_icon.gif" width="11" height="11" border="0"></a></p>
                                    </div>
                                    <div id="SelectTypeTabs" class="floatright" style="height:22px;padding-top:4px;">
                                        <% for (int i = -1; i < licenseTypes.Rows.Count; i++) { %>

                                            <div style="float: left;margin-bottom: 2px;">
                
                                                <div style="float: left; margin-left: 4px;"><img src="<%=LS.General.PathPrefix() %>images/tabl.png" style="border-bottom: 1px solid #cccccc;" height="21" width="3"></div>
                                                <div style="float:left;height:18px;background-image:url(<%=LS.General.PathPrefix() %>images/tabback.png);border-bottom:1px solid #cccccc;padding:3px 5px 0px 5px;">
                                                    <a style="cursor: pointer; margin-left: 2px;margin-right:2px;" href="#" id="tabnr<%: (i+1) %>">
                                                        <span><%: i > -1 ? licenseTypes.Rows[i]["LicenseTypeName"] : "Missing licenses" %></span> 
                                                    </a>
                                                </div>
                                                <div style="float: left;"><img src="<%=LS.General.PathPrefix() %>images/tabr.png" style="border-bottom: 1px solid #cccccc;"></div>
                                            </div>

                                        <% } %>
                                        
                                    </div>
                            <div class="clearall"></div>     
                    </td>
              </tr>
              <tr>
                <% if(missingLicenses.Rows.Count>0) { %>
                            <table cellpadding="0" cellspacing="0" border="0" class="tbllib sortable width100p">
                                <tr>
                                    <th class="tblheader_head" width="10"><img src="images/ok.png" width="10" height="10" /></th>
                                    <th align="left" class="tblheader_head" width="5"></th>
                                    <th align="left" class="tblheader_first">SQL Server with missing license</th>
                                    <th align="left" class="tblheader">Asset</th>
                                    <th align="left" class="tblheader"></th>
                                </tr>
                                   <% foreach (DataRow dr in missingLicenses.Rows) { %>
                                       <tr class="ne">
                                            <td><img src="<%=LS.General.PathPrefix() %>images/sqlserver16.png" width="10" height="10" /></td>
                                            <td align="left" class="lef" style="white-space: nowrap"><a href="<%=LS.General.PathPrefix() %>report.aspx?det=Web50FindSQLServerFull&amp;@name=<%=HttpUtility.UrlEncode(dr["Name"].ToString()) %>&amp;title=SQL Server report for <%=HttpUtility.UrlEncode(dr["Name"].ToString()) %>"><%: dr["Name"] %></a></td>
                                            <td align="left" class="lef" style="white-space: nowrap"><a class="popup" rel="<%: dr["AssetID"] %>" href="<%=LS.General.PathPrefix() %>asset.aspx?assetid=<%: dr["AssetID"] %>"><%: dr["AssetName"] %></a></td>
                                            <td></td>
                                        </tr>
                                   <% } %>
                                
                            </table>
                        </td>
                   <% } %>
                    <%
                      int t = 0;
                      for (int i = 1; i < licenseTypes.Rows.Count + 1; i++) {
                                    if (dscomputers.Rows.Count > t && dscomputers.Rows[t]["TypeID"].ToString() == (i).ToString()) {
                    %>
                    <td style="float: left; width: 100%; margin-top: 10px;" id="typetable<%: i %>">
                        <table cellpadding="0" cellspacing="0" border="0" class="tbllib sortable width100p">
                            <tr>
                                <th class="tblheader_head" width="10"><img src="<%=LS.General.PathPrefix() %>images/ok.png" width="10" height="10" /></th>
                                <th align="left" class="tblheader_head" width="5"></th>
                                <th align="left" class="tblheader_first">Software</th>
                                <% if (i == 1 || i == 4) { %>
                                    <th align="right" valign="middle" class="tblcell" style="white-space: nowrap"># Price/Server</th>
                                    <th align="right" valign="middle" class="tblcell" style="white-space: nowrap"># Servers In use</th>
                                    <th align="right" valign="middle" class="tblcell" style="white-space: nowrap"># Servers Purch.</th>
                                    <th align="right" valign="middle" class="tblcell" style="white-space: nowrap"># Servers Missing</th>
                                <% } %>
                                <% if(i != 1) { 
                                    string text = "";
                                    switch (i)
                                    {
                                        case 2:
                                            text = "Processor";
                                            break;
                                        case 3:
                                            text = "Core";
                                            break;
                                        case 4:
                                            text = "CAL";
                                            break;
                                        default:
                                            text = "Month";
                                            break;
                                    }
                                %>
                                    <td align="right" valign="middle" class="tblcell" style="white-space: nowrap"># Price/<%: text %></td>
                                    <td align="right" valign="middle" class="tblcell" style="white-space: nowrap"># <%: text %>s In use</td>
                                    <td align="right" valign="middle" class="tblcell" style="white-space: nowrap"># <%: text %>s Purch.</td>
                                    <td align="right" valign="middle" class="tblcell" style="white-space: nowrap"># <%: text %>s Missing</td>
                                <% } %>
                                <th align="right" valign="middle" class="tblcell" style="white-space: nowrap">Costs missing</th>
                                <th align="left" valign="middle" class="tblcell">Owner</th>
                                <th align="left" valign="middle" class="tblcell">Contact person</th>
                                <th align="left" valign="middle" class="tblcell">Contract</th>
                            </tr>
                        <%   int parentItems = 0, childItems = 0;
                             decimal costsMissing = 0;
                             string licid = "0";
                            string name = "";
                            for (int j = t; j < dscomputers.Rows.Count; j++)
                            {
                                DataRow dr = dscomputers.Rows[j];
                                if (dr["TypeID"].ToString() != i.ToString())
                                {
                                    t = j;
                                    break;
                                }
                                if (licid != dr["LicenseID"].ToString())
                                {
                                    int serversInUse = string.IsNullOrEmpty(dr["ServersInUse"].ToString()) ? 0 : int.Parse(dr["ServersInUse"].ToString());
                                    int serversPurchased = string.IsNullOrEmpty(dr["ServersPurchased"].ToString()) ? 0 : int.Parse(dr["ServersPurchased"].ToString());
                                    int serversMissing = string.IsNullOrEmpty(dr["ServersMissing"].ToString()) ? 0 : int.Parse(dr["ServersMissing"].ToString());
                                    double PricePerServer = double.Parse(dr["PricePerServer"].ToString());

                                    int licensePurchased = string.IsNullOrEmpty(dr["Purchased"].ToString()) ? 0 : int.Parse(dr["Purchased"].ToString());
                                    int licenseInUse = string.IsNullOrEmpty(dr["InUse"].ToString()) ? 0 : int.Parse(dr["InUse"].ToString());
                                    int licenseMissing = string.IsNullOrEmpty(dr["Missing"].ToString()) ? 0 : int.Parse(dr["Missing"].ToString());
                                    double PricePerTerm = double.Parse(dr["PricePerTerm"].ToString());
                            %>
                            <tr class="ne">
                            <%  bool isRed = false; %>
                                <td><img class="expandrow" alt="" align="absbottom" src="<%=LS.General.PathPrefix() %>images/expand.gif"/></td>
                                <td width="10" align="center" valign="middle" class="stippel">
                                    <% if((licenseMissing <= 0 && serversMissing <= 0) || (PricePerServer <=0 && PricePerTerm <=0)) { %>
                                    <img src="<%=LS.General.PathPrefix() %>images/ok.png" width="10" height="10" hspace="1"/>
                                    <% } else { %>
                                    <% isRed = true; %>
                                    <img src="<%=LS.General.PathPrefix() %>images/nok.png" width="10" height="10" hspace="1"/>
                                    <% } %>
                                </td>
                              <td class="stippel" style="white-space: nowrap"><strong><%if (isRed) { %><span class="rred"><% } %><%: dr["license"] %><% if(isRed) { %></span><% } %></strong></td>
                              <%  if (i == 1 || i == 4)
                                  {%>
                                    <td align="right" class="lef" style="white-space: nowrap"><%=PricePerServer.ToString("C")%></td>
                                    <td align="right" class="lef" style="white-space: nowrap"><%: serversInUse %></td> 
                                    <td align="right" class="lef" style="white-space: nowrap"><%: serversPurchased %></td> 
                                    <td align="right" class="lef" style="white-space: nowrap">
                                        <% if (serversMissing > 0 && PricePerServer > 0)
                                           {
                                               childItems += System.Convert.ToInt32(serversMissing);
                                               costsMissing += ((decimal)serversMissing * System.Convert.ToDecimal(PricePerServer));
                                        %>
                                            <font color="#FF0000"><%: serversMissing %></font>
                                        <% } else if(PricePerServer > 0) { %>
                                            <font color="#00CC00"><%: serversMissing %></font>
                                        <% }
                                           else
                                           { %>
                                            0
                                        <% } %></td>
                                <% } %>
                                <% if(i != 1) { %>
                                      <td align="right" class="lef" style="white-space: nowrap"><%=PricePerTerm.ToString("C")%></td>
                                      <td align="right" class="lef" style="white-space: nowrap"><%: i == 5 ? serversInUse.ToString() + " x " + (serversInUse > 0 ? licenseInUse / serversInUse : 0) : licenseInUse.ToString() %></td> 
                                      <td align="right" class="lef" style="white-space: nowrap"><%: licensePurchased %></td> 
                                      <td align="right" class="lef" style="white-space: nowrap">
                                        <% if (licenseMissing > 0 && PricePerTerm > 0)
                                           {
                                               parentItems += System.Convert.ToInt32(licenseMissing);
                                               costsMissing += ((decimal)licenseMissing * System.Convert.ToDecimal(PricePerTerm));
                                        %>
                                        <font color="#FF0000"><%: licenseMissing %></font>
                                        <% } else if(PricePerTerm > 0) { %>
                                        <font color="#00CC00"><%: licenseMissing %></font>
                                        <% }
                                           else
                                           { %>
                                            0
                                        <% } %></td>
                                <% } %>
                              <td align="right" class="lef" style="white-space: nowrap">
                                <% if((licenseMissing > 0 && PricePerTerm > 0) || (serversMissing > 0 && PricePerServer > 0)) { %>
                                <font color="#FF0000"><%=((licenseMissing * System.Convert.ToDecimal(PricePerTerm)) + (serversMissing * System.Convert.ToDecimal(PricePerServer))).ToString("C")%></font>
                                <% } else { %>
                                0
                                <% } %>
                              </td> 
                              <td align="left" class="lef" style="white-space: nowrap"><%: dr["LicenseOwner"] %></td>
                              <td align="left" class="lef" style="white-space: nowrap"><%: dr["LicenseContact"] %></td>
                              <td align="right" class="lef" style="white-space: nowrap">&nbsp;</td>
                            </tr>
                            <% } if (licid != dr["LicenseID"].ToString() || name != dr["Name"].ToString()) { %>
                            <tr class="popuprow">
                                <td colspan="100%" class="hidePopup">
                                  <table cellspacing="0" cellpadding="0" class="width100p">
                                    <tr>
                                      <td width="10" align="center" valign="middle" class="stippel"><img src="<%=LS.General.PathPrefix() %>images/sqlserver16.png" width="10" height="10" /></td>
                                      <td>
                                        <% if(dr["Name"].ToString() != "") { %>
                                            <a href="<%=LS.General.PathPrefix() %>report.aspx?det=Web50FindSQLServerFull&amp;@name=<%=HttpUtility.UrlEncode(dr["Name"].ToString()) %>&amp;title=SQL Server report for <%=HttpUtility.UrlEncode(dr["Name"].ToString()) %>"><%: dr["Name"] %></a> (<%: dr["nrofservers"] %>)
                                        <% } else { %>
                                        <span class="lgr">No SQL Servers in this group</span>
                                        <% } %></td>
                                    </tr>
                                  </table></td>
                                </tr>
                                <% name = dr["Name"].ToString(); } licid = dr["LicenseID"].ToString(); } %>
                                <tr>
                                  <td align="right" class="som" style="white-space: nowrap"></td>
                                  <td align="right" class="som"></td>
                                  <td align="right" class="som" style="white-space: nowrap"><b>Total</b></td>
                                    <% if (i == 4) { %>
                                      <td align="right" class="som" style="white-space: nowrap">
                                          <b>
                                              <% if (childItems > 0) { %><font color="#FF0000"><%: childItems %></font><% } %>
                                          </b>
                                      </td>
                                      <td align="right" class="som" style="white-space: nowrap"></td>
                                    <% } %>
                              <td align="right" class="som" style="white-space: nowrap">
                                  <b>
                                      <% if (i != 1) { %>
                                        <% if(parentItems > 0) { %><font color="#FF0000"><%: parentItems %></font><% } %>
                                      <% } else { %>
                                        <% if(childItems > 0) { %><font color="#FF0000"><%: childItems %></font><% } %>
                                      <% } %>
                                  </b>
                              </td>
                              <td align="right" class="som" style="white-space: nowrap">
                                <% if(costsMissing > 0) { %>
                                <b><font color="#FF0000"><%=double.Parse(costsMissing.ToString()).ToString("C")%></font></b>
                                <% } %></td>
                              <td align="right" class="som" style="white-space: nowrap">&nbsp;</td>
                              <td align="right" class="som" style="white-space: nowrap">&nbsp;</td>
                              <td align="right" class="som" style="white-space: nowrap" colspan="2">&nbsp;</td>
                            </tr>
                        </table></td>
                        <% } %>
                    <% } %>
              </tr>
            </table></td>
        </tr>
    </table>
    <script type="text/javascript">
        $(document).ready(function () {
            $('#nrOfItems').html(<%: nrOfItems.ToString() %>);
        });
    </script>
</asp:content>
