<%@ Page Language="C#" CodeFile="MonthlyTickets.aspx.cs" Inherits="Widgets_MonthlyTickets" EnableViewState="false" EnableEventValidation="false" ResponseEncoding="utf-8" %>

<script type="text/javascript">
    $(document).ready(function () {
        $('#WTitle<%=TabControlID%>', window.top.document).text("<%= HttpUtility.JavaScriptStringEncode(Convert.ToString(title))%>");
    });
    $(document).on('click', '#monthlytbl<%=TabControlID%> tbody tr', function () {
        if ($(this).hasClass('statebluebg')) $(this).removeClass('statebluebg');
        else {
            $('#monthlytbl<%=TabControlID%> > tbody > tr').removeClass('statebluebg');
            $(this).addClass('statebluebg');
        }
    });
<form id="WidgetForm" runat="server" target="frmwidget">
    <div class="dragbox-content"  style="padding: 0;">

        <div class="editpanel" style="display: none">
            <table border="0" cellspacing="2" cellpadding="2">
              <tr>
                <td><%= GARTATRO.Tr.Do("Report")%>:</td>
                <td>
                  <asp:DropDownList ID="monthwidgettype" runat="server" />
                </td>
              </tr>
              <tr>
                <td valign="top"><%= GARTATRO.Tr.Do("Year")%>:</td>
                <td>
                    <asp:DropDownList ID="monthwidgetyear" runat="server" />
                </td>
              </tr>
              <tr>
                <td>&nbsp;</td>
                <td>
                  <asp:Button ID="save" runat="server" CssClass="widgetssavebutton" />      
                </td>
              </tr>
            </table>
        </div>
        <% if (data.Rows.Count == 0){ %>
            <span style="color: red;"><%= GARTATRO.Tr.Do("No data to display")%>.</span>    
        <% }else{ %>
            <div style="float: left; overflow-y: auto; overflow-x: auto; width: 100%;">
                <table id="monthlytbl<%=TabControlID%>" class="configtable" style="margin-left: 15px; margin-bottom: 10px; margin-top: 15px; border-collapse: collapse;">
                    <thead>
                        <tr>
                            <th style="padding: 2px 5px;"><%= GARTATRO.Tr.Do("Type")%></th>
                            <th style="padding: 2px 5px;"><%= GARTATRO.Tr.Do("Jan")%></th>
                            <th style="padding: 2px 5px;"><%= GARTATRO.Tr.Do("Feb")%></th>
                            <th style="padding: 2px 5px;"><%= GARTATRO.Tr.Do("Mar")%></th>
                            <th style="padding: 2px 5px;"><%= GARTATRO.Tr.Do("Apr")%></th>
                            <th style="padding: 2px 5px;"><%= GARTATRO.Tr.Do("May")%></th>
                            <th style="padding: 2px 5px;"><%= GARTATRO.Tr.Do("Jun")%></th>
                            <th style="padding: 2px 5px;"><%= GARTATRO.Tr.Do("Jul")%></th>
                            <th style="padding: 2px 5px;"><%= GARTATRO.Tr.Do("Aug")%></th>
                            <th style="padding: 2px 5px;"><%= GARTATRO.Tr.Do("Sep")%></th>
                            <th style="padding: 2px 5px;"><%= GARTATRO.Tr.Do("Oct")%></th>
                            <th style="padding: 2px 5px;"><%= GARTATRO.Tr.Do("Nov")%></th>
                            <th style="padding: 2px 5px;"><%= GARTATRO.Tr.Do("Dec")%></th>
                            <th style="padding: 2px 5px;"><%= GARTATRO.Tr.Do("Total")%></th>
                        </tr>
                    </thead>
                    <tbody>
                        <%int month = 1;
                          int total = 0;
                          int[] monthTotals = new int[12];
                          bool currentYear = year == DateTime.Now.Year;

                          string previousId = "0";
                          for(int j = 0; j < 12; j++)
                          {
                              monthTotals[j] = 0;
                          }
                          for (int i = 0; i < data.Rows.Count; i++)
                          {
                              if (i != 0 && data.Rows[i]["elementid"].ToString() != data.Rows[i - 1]["elementid"].ToString())
                              {
                                  for (int j = Int32.Parse(data.Rows[i-1]["month"].ToString()); j < 12; j++)
                                  {
                                      %><td class="monthamount"><%= (currentYear && j >= DateTime.Now.Month)?"/":"0" %></td><%
                                  }%>
                                <td class="monthamount" style="border-left: 2px solid #B6B6B6; color: #5555aa;">
                                    <a style="color: #5555aa;" href="<%= LS.General.PathPrefix()%>helpdesk/Tickets.aspx?<%= elementtype%>=<%=previousId %>&year=<%= year%>"><%= total%></a>
                                </td>
                                </tr>
                            <%}
                              if (i == 0 || data.Rows[i]["elementid"].ToString() != data.Rows[i-1]["elementid"].ToString())
                              {
                                month = 1;
                                total = 0;
                               %>
                                <tr>
                                    <td>
                                        <table>
                                            <tr>
                                                <% switch (monthwidgettype.SelectedValue)
                                                   {
                                                       case "3":
                                                           %>
                                                            <td style="border: none;"><img style="float: left;" alt="" src="<%= LS.General.PathPrefix()%>helpdesk/icons/<%= HttpUtility.HtmlEncode(data.Rows[i]["icon"])%>"/></td>
                                                            <td style="border: none;"><a style="color: <%= HttpUtility.HtmlEncode(LS.Controllers.CacheController.GetItemFromCache(LS.Enums.CacheItem.Status, LS.Enums.TranslationAttribute.Color, data.Rows[i]["elementid"].ToString())) %>; font-weight: bold;" href="<%= LS.General.PathPrefix()%>helpdesk/Tickets.aspx?type=<%= data.Rows[i]["elementid"]%>"><%= HttpUtility.HtmlEncode(GARTATRO.Controllers.CacheController.GetItemFromCache(GARTATRO.Enums.CacheItem.Status, GARTATRO.Enums.TranslationAttribute.Name, data.Rows[i]["elementid"].ToString()))%></a></td>
                                                           <%break;
                                                       case "4":
                                                        %>
                                                            <td style="border: none;"><img style="float: left;" alt="" src="<%= LS.General.PathPrefix()%>images/<%= HttpUtility.HtmlEncode(data.Rows[i]["icon"])%>"/></td>
                                                            <td style="border: none;"><a style="color: #000000; font-weight: bold;" href="<%= LS.General.PathPrefix()%>helpdesk/Tickets.aspx?src=<%= data.Rows[i]["elementid"]%>"><%= HttpUtility.HtmlEncode(GARTATRO.Tr.Do(data.Rows[i]["name"].ToString())) %></a></td>
                                                           <%break;
                                                       default:
                                                        %>
                                                            <td style="border: none;">
                                                                <img alt="" src="<%= LS.General.PathPrefix()%>images/bar.png"/>
                                                            </td>
                                                            <td style="border: none;"><a style="color: <%= HttpUtility.HtmlEncode(LS.Controllers.CacheController.GetItemFromCache(LS.Enums.CacheItem.Priority, LS.Enums.TranslationAttribute.Color, data.Rows[i]["elementid"].ToString())) %>; font-weight: bold;" href="<%= LS.General.PathPrefix()%>helpdesk/Tickets.aspx?prio=<%= data.Rows[i]["elementid"]%>"><%= HttpUtility.HtmlEncode(GARTATRO.Controllers.CacheController.GetItemFromCache(GARTATRO.Enums.CacheItem.Priority, GARTATRO.Enums.TranslationAttribute.Name, data.Rows[i]["elementid"].ToString()))%></a></td>
                                                            <%break;
                                                   }%>
                                            </tr>
                                        </table>
                                    </td>
                            <%
                              }
                            previousId = data.Rows[i]["elementid"].ToString();

                            for (;month < Int32.Parse(data.Rows[i]["month"].ToString()) ;month++)
                            {%>
                                <td  class="monthamount">0</td>
                            <%}%>
                            <td class="monthamount">
                                <a style="color: #5555aa;" href="<%= LS.General.PathPrefix()%>helpdesk/Tickets.aspx?<%= elementtype%>=<%=previousId %>&year=<%= year%>&month=<%= month%>"><%= data.Rows[i]["total"]%></a>
                            </td>
                            <%
                            monthTotals[Int32.Parse(data.Rows[i]["month"].ToString()) - 1] += Int32.Parse(data.Rows[i]["total"].ToString());
                            total += Int32.Parse(data.Rows[i]["total"].ToString());
                            month++;
                          }
                          
                          while(month < 13)
                          {
                              month++;
                              %>
                            <td class="monthamount"><%= (!currentYear || month <= DateTime.Now.Month + 1)?"0":"/" %></td>
                        <%}%>
                        <td class="monthamount" style="border-left: 2px solid #B6B6B6; color: #5555aa;">
                            <a style="color: #5555aa;" href="<%= LS.General.PathPrefix()%>helpdesk/Tickets.aspx?<%= elementtype%>=<%=previousId %>&year=<%= year%>"><%= total%></a>
                        </td>
                        </tr>
                        <tr style="font-weight: bold; border-top: 2px solid #B6B6B6;">
                            <td>&nbsp;<%= GARTATRO.Tr.Do("Total")%></td>
                            <%
                          int yearTotal = 0;
                          for (int j = 0; j < 12; j++)
                          {
                              yearTotal += monthTotals[j];
                              %>
                                <td class="monthamount" style="color: #5555aa;">
                                    <% if (currentYear){
                                        if(((j + 1) > DateTime.Now.Month)){%>
                                        /
                                    <%}else{%>
                                        <a style="color: #5555aa;" href="<%= LS.General.PathPrefix()%>helpdesk/Tickets.aspx?year=<%=year %>&month=<%=j+1%>"><%= monthTotals[j].ToString()%></a>
                                    <%}
                                    }else{%>
                                        <a style="color: #5555aa;" href="<%= LS.General.PathPrefix()%>helpdesk/Tickets.aspx?year=<%=year %>&month=<%=j+1%>"><%= monthTotals[j].ToString()%></a>
                                    <%}%>
                                </td>
                            <%}%>
                            <td class="monthamount" style="border-left: 2px solid #B6B6B6; color: #5555aa; font-weight: 800;">
                                <a style="color: #5555aa;" href="<%= LS.General.PathPrefix()%>helpdesk/Tickets.aspx?all=1&year=<%= monthwidgetyear.SelectedValue%>"><%= yearTotal%></a>
                            </td>
                        </tr>
                    </tbody>
                </table>
            </div>
        <%} %>
    </div>
</form>
