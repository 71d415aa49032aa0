<%@ Page Title="" Language="C#" MasterPageFile="~/configuration/Config.master" AutoEventWireup="true" ResponseEncoding="utf-8" CodeFile="Default.aspx.cs" Inherits="configuration_TicketContent_Default" EnableViewState="false" EnableEventValidation="false" %>
<%@ Import Namespace="LS" %>


<asp:Content ID="Content1" ContentPlaceHolderID="HeadContent" Runat="Server">
    <title>Ticket Content | Configuration</title>
    <link rel="stylesheet" media="screen" type="text/css" href="<%= LS.General.PathPrefix() %>css/colorpicker/colorpicker.css" />
    <script src="<%=LS.General.PathPrefix() %>js/jquery.MultiFile.js.aspx?<%= HttpUtility.HtmlEncode(LS.General.GetWebversion()) %>" type="text/javascript"></script>
    <script type="text/javascript" src="<%= LS.General.PathPrefix() %>js/colorpicker.js.aspx"></script>

    <script type="text/javascript">
        $(function () {

            $('th[axis="teams"]').children('img').tooltip({
                tip: '.tooltip',
                relative: true,
                position: "bottom right",
                delay: 0
            });

            $('th[axis="addccusers"]').children('img').tooltip({
                tip: '.tooltip',
                relative: true,
                position: "bottom right",
                delay: 0
            });

            $('th[axis="initialpriority"]').children('img').tooltip({
                tip: '.tooltip',
                relative: true,
                position: "bottom right",
                delay: 0
            });

            $('th[axis="ignoredefaultstate"]').children('img').tooltip({
                tip: '.tooltip',
                relative: true,
                position: "bottom right",
                delay: 0
            });

            $('th[axis="timeworked"]').children('img').tooltip({
                tip: '.tooltip',
                relative: true,
                position: "bottom right",
                delay: 0
            });

            $('th[axis="type"]').children('img').tooltip({
                tip: '.tooltip',
                relative: true,
                position: "bottom right",
                delay: 0
            });

            $('td[axis="initialdescription"]').children('img').tooltip({
                tip: '.tooltip',
                relative: true,
                position: "bottom right",
                delay: 0
            });

            $('td[axis="extraoptions"]').children('img').tooltip({
                tip: '.tooltip',
                relative: true,
                position: "bottom right",
                delay: 0
            });

            $('th[axis="actions"]').children('img').tooltip({
                tip: '.tooltip',
                relative: true,
                position: "left",
                delay: 0
            });

            $('th[axis="clientreplies"]').children('img').tooltip({
                tip: '.tooltip',
                relative: true,
                position: "bottom right",
                delay: 0
            });

            $('th[axis="statework"]').children('img').tooltip({
                tip: '.tooltip',
                relative: true,
                position: "bottom right",
                delay: 0
            });

            $('th[axis="statereplacement"]').children('img').tooltip({
                tip: '.tooltip',
                relative: true,
                position: "bottom right",
                delay: 0
            });

            $('label#collapsecustomfields').hide().toggle(function () {
                $(this).html('<img src="<%=LS.General.PathPrefix() %>images/collapse.gif" alt="" width="9" height="9"/>&nbsp; Hide values');
                $(this).next().next().show();
            }, function () {
                $(this).html('<img src="<%=LS.General.PathPrefix() %>images/expand.gif" alt="" width="9" height="9"/>&nbsp; Show values');
                $(this).next().next().hide();
            });

            var deltickettypelink = '<a href="<%=LS.General.PathPrefix() %>configuration/TicketContent/TicketContentActions.aspx?action=deltickettype" class="deltickettype"><img src="<%= LS.General.PathPrefix() %>images/delete16.png" width="16" height="16"/></a>';

            $('a.down').click(function () {

                var parent = $(this).parent();
                var sibling = $(this).parent().parent().next().children().children(".down");

                if (sibling.length == 0) {
                    return false;
                }

                parent.prepend(sibling.parent().html());
                sibling.parent().html(parent.html());

                $(parent).parent().children().children().children('a.up').attr("class", "dummy_toremove");
                $(sibling).parent().children().children('a.up').attr("class", "up");
                $(sibling).parent().children().children('a.down').attr("class", "down");
                return false;
            });

            $('a.up').click(function () {
                var parent = $(this).parent();
                var sibling = $(this).parent().parent().prev().children().children('a.up');

                if (sibling.length == 0) {
                    return false;
                }

                parent.prepend(sibling.parent().html());
                sibling.parent().html(parent.html());

                $(parent).parent().children().children().children('a.up').attr("class", "up");
                $(sibling).parent().children().children('a.up').attr("class", "dummy_toremove");
                $(sibling).parent().children().children('a.down').attr("class", "down");
                return false;
            });

            var metrocontainer = $("ul.metrocolors");
            var colorIndex = 0;

            $(metrocontainer).children().eq(colorIndex).children('div').append('&nbsp;&nbsp;&nbsp;<img width="16" height="16" src="<%=LS.General.PathPrefix() %>images/tick.png"/>');

            $(metrocontainer).on('mouseenter', 'li', function () {
                $(this).css('opacity', 0.6);

                $(this).children('div').css('color', $(this).data("color"));
            });

            $(metrocontainer).on('mouseleave', 'li', function () {
                $(this).css('opacity', 1);

                $(this).children('div').css('color', $(this).data("color2"));
            });

            $(metrocontainer).on('click', 'li', function () {
                $(this).children('div').html('<img width="20" height="20" src="<%=LS.General.PathPrefix() %>images/tick.png"/>');
                $(metrocontainer).children().eq(colorIndex).children('div').html('');
                colorIndex = $(this).index();
                return false;
            });

        });
    </script>

</asp:Content>

<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" Runat="Server">

    <div class="configblock" style="margin-top: 0px;"> 
        <div class="configbartop">Helpdesk teams</div> 
        <div class="content" style="margin-bottom: 10px;">

            <a href="<%=LS.General.PathPrefix() %>configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=addteam" rel="tblteams" class="btn AddForm" title="Add Team"><img src="<%=LS.General.PathPrefix() %>images/plus.png" width="10" height="10" style="padding-top:2px"/>&nbsp;Add Team</a>
            <img align="absmiddle" class="infoImageBalloon" style="cursor: help;" src="<%=LS.General.PathPrefix() %>images/help.png" width="18" height="18" alt="info" />
            <div class="tooltip">BBBBBBBBBBBB</div>
            <table class="tablesorter orderable editable deletable selectable addable alteritemlanguages" id="tblteams">
                <thead>
                    <tr>
                        <th axis="img" class="{sorter: false, filter: false} header" style="width: 16px;"></th>
                        <th axis="teamname" class="header">Team Name</th>
                        <th axis="teamid" class="dummy header">ID</th>
                        <th axis="color" class="header">Color</th>
                        <th axis="teamtypes" class="header">Types</th>
                        <th axis="translation" class="{sorter: false, filter: false} header">Translation</th>
                        <th axis="actions" class="{sorter: false, filter: false} header">Actions</th>
                    </tr>
                </thead>
                <tbody>
                    <% string types = "";
                       
                      for(int i = 0; i < DsTeams.Rows.Count; i++)
                      {
                          types += (types == "" ? "" : ", ") + DsTeams.Rows[i]["typename"];
                          if (i == DsTeams.Rows.Count -1 || DsTeams.Rows[i+1]["teamid"].ToString() != DsTeams.Rows[i]["teamid"].ToString())
                          {
                              %>
                            <tr>
                                <td><img src="<%= LS.General.PathPrefix() %>images/group.png" width="16" height="16" /></td>
                                <td axis="teamname"><%: DsTeams.Rows[i]["teamname"]%></td>
                                <td class="lock dummy" axis="teamid"><%: DsTeams.Rows[i]["teamid"]%></td>
                                <td class="lock"><input type="text" data-type="teamcolor" data-id="<%: DsTeams.Rows[i]["teamid"]%>" class="colorSelect stylish" style="background-color: <%:DsTeams.Rows[i]["color"]%>; color: <%:DsTeams.Rows[i]["color"]%>;"/></td>
                                <td class="lock teamtypes" style="max-width: 1000px;overflow: hidden; text-overflow: ellipsis;"><%: types %></td>
                                <td class="lock"><a href="#" class="alteritemlanguages" data-type="agentteam" data-id="<%: DsTeams.Rows[i]["teamid"]%>"><img alt="lang" src="<%=LS.General.PathPrefix() %>images/translate.png" width="16" height="16"/></a></td>
                                <td style="text-align: center;" class="lock"><a href="<%=LS.General.PathPrefix() %>configuration/HelpdeskUsers/HelpdeskUsersActions.aspx" rel="delteam" class="table-action-deletelink"><img src="<%= LS.General.PathPrefix() %>images/delete16.png" width="16" height="16"/></a></td>
                            </tr>
                        <% types = ""; } 
                      } %>
                        <tr class="dummy">
                            <td><img src="<%= LS.General.PathPrefix() %>images/group.png" width="16" height="16" /></td>
                            <td axis="teamname">&nbsp;</td>
                            <td class="lock dummy" axis="teamid"></td>
                            <td class="lock"><input type="text" data-type="teamcolor" disabled="disabled" class="colorSelect stylish" style="background-color: #C8E9C1;"/></td>
                            <td class="lock teamtypes">&nbsp;</td>
                            <td class="lock">&nbsp;</td>
                            <td style="text-align: center;" class="lock"><a href="<%=LS.General.PathPrefix() %>configuration/HelpdeskUsers/HelpdeskUsersActions.aspx" rel="delteam" class="table-action-deletelink"><img src="<%= LS.General.PathPrefix() %>images/delete16.png" width="16" height="16"/></a></td>
                        </tr>
                </tbody>
            </table>
            <table>
                <tr>
                    <td>
                        <select data-type="teamtypes" multiple="multiple" class="stylish metroselect">
                            <% foreach(DataRow row in DsTypes.Rows)
                               { %>
                                 <option value="<%: row["tickettypeid"]%>" <%= DsSetup.Rows[0]["defaulttickettype"].ToString() == row["tickettypeid"].ToString() ? "selected=\"selected\"" : "" %>><%: row["typename"]%></option>
                            <% } %>
                        </select>
                    </td>
                    <td>
                        <img class="infoImageBalloon" style="cursor: help;" src="<%=LS.General.PathPrefix() %>images/help.png" width="18" height="18" alt="info" />
                        <div class="tooltip">Default value is case dependent</div>
                    </td>
                </tr>
            </table>
            <br />
            <a href="<%=LS.General.PathPrefix() %>configuration/TicketContent/TicketContentActions.aspx?action=addtickettype" rel="tbltickettypes" class="btn AddForm" title="Add Type"><img src="<%=LS.General.PathPrefix() %>images/plus.png" width="10" height="10" style="padding-top:2px"/>&nbsp;Add Ticket Type</a>
            <img align="absmiddle" class="infoImageBalloon" style="cursor: help;" src="<%=LS.General.PathPrefix() %>images/help.png" width="18" height="18" alt="info" />
            <div class="tooltip">Default value is case dependent</div>
            <table class="tablesorter orderable editable deletable selectable addable alteritemlanguages" id="tbltickettypes">
            <thead>
              <tr>
                <th axis="img" class="{sorter: false, filter: false} header" style="width: 16px;"></th>
                <th axis="typename" class="header">Type Name</th>
                <th axis="tickettypeid" class="dummy header">ID</th>
                <th axis="defagent" class="header">Default agent<img align="absmiddle" class="infoImageBalloon" style="cursor: help;" src="<%=LS.General.PathPrefix() %>images/help.png" width="18" height="18" alt="info" /><div class="tooltip">Default value is case dependent</div></th>
                <th axis="icon" class="{filter: false} header">Icon</th>
                <th axis="team" class="header">Default team<img align="absmiddle" class="infoImageBalloon" style="cursor: help;" src="<%=LS.General.PathPrefix() %>images/help.png" width="18" height="18" alt="info" /><div class="tooltip">Default value is case dependent</div></th>
                <th axis="notetype" class="header">Ticket Note Type<img align="absmiddle" class="infoImageBalloon" style="cursor: help;" src="<%=LS.General.PathPrefix() %>images/help.png" width="18" height="18" alt="info" /><div class="tooltip">Default value is case dependent</div></th>
                <th axis="initialdescription" class="cdo header">Description <img align="absmiddle" class="infoImageBalloon" style="cursor: help;" src="<%=LS.General.PathPrefix() %>images/help.png" width="18" height="18" alt="info" /><div class="tooltip">Requires a description, optional or not required at all</div></th>
                <th axis="extraoptions" class="cdo header">Extra Options <img align="absmiddle" class="infoImageBalloon" style="cursor: help;" src="<%=LS.General.PathPrefix() %>images/help.png" width="18" height="18" alt="info" /><div class="tooltip">Default value is case dependent</div></th>
                <th axis="addccusers" class="header">Add Others Name<img align="absmiddle" class="infoImageBalloon" style="cursor: help;" src="<%=LS.General.PathPrefix() %>images/help.png" width="18" height="18" alt="info" /><div class="tooltip">Add 'cc users' to ticket</div></th>
                <th axis="initialpriority" class="header">Priority Selection<img align="absmiddle" class="infoImageBalloon" style="cursor: help;" src="<%=LS.General.PathPrefix() %>images/help.png" width="18" height="18" alt="info" /><div class="tooltip">If set to true, the user select the priority for this ticket type</div></th>
                <th axis="ignoredefaultstate" class="header">Always start at Default<img align="absmiddle" class="infoImageBalloon" style="cursor: help;" src="<%=LS.General.PathPrefix() %>images/help.png" width="18" height="18" alt="info" /><div class="tooltip">If set to true, open tickets will start at the default ticket state instead of the last used state</div></th>
                <th axis="timeworked" class="header">Time Worked<img align="absmiddle" class="infoImageBalloon" style="cursor: help;" src="<%=LS.General.PathPrefix() %>images/help.png" width="18" height="18" alt="info" /><div class="tooltip">Default value is case dependent</div></th>
                <th axis="enabled" class="header">State<img align="absmiddle" class="infoImageBalloon" style="cursor: help;" src="<%=LS.General.PathPrefix() %>images/help.png" width="18" height="18" alt="info" /><div class="tooltip">Default value is case dependent</div></th>
                <th axis="typereplacement" class="header">Replacement<img align="absmiddle" class="infoImageBalloon" style="cursor: help;" src="<%=LS.General.PathPrefix() %>images/help.png" width="18" height="18" alt="info" /><div class="tooltip">Default value is case dependent</div></th>
                <th axis="translation" class="{sorter: false, filter: false} header">Translation</th>
                <th axis="actions" class="{sorter: false, filter: false} header">Actions</th>
              </tr>
            </thead> 
            <tbody>
                <tr class="dummy">
                    <td class="lock">&nbsp;</td>
                    <td axis="typename">&nbsp;</td>
                    <td class="dummy lock" axis="tickettypeid"></td>
                    <td>&nbsp;</td>
                    <td>&nbsp;</td>
                    <td>&nbsp;</td>
                    <td>&nbsp;</td>
                    <td axis="initialdescription">&nbsp;</td>
                    <td axis="extraoptions">&nbsp;</td>
                    <td>&nbsp;</td>
                    <td>&nbsp;</td>
                    <td>&nbsp;</td>
                    <td>&nbsp;</td>
                    <td>&nbsp;</td>
                    <td>&nbsp;</td>
                    <td class="lock">&nbsp;</td>
                    <td style="text-align: center;" class="lock">
                        <a href="<%=LS.General.PathPrefix() %>configuration/TicketContent/TicketContentActions.aspx?action=deltickettype" class="deltickettype"><img src="<%= LS.General.PathPrefix() %>images/delete16.png" width="16" height="16"/></a>
                    </td>
                </tr>
                <% foreach (DataRow row in DsTypes.Rows)
                   { %>
                 <tr>
                    <td class="lock"><img alt="" src="<%=LS.General.PathPrefix() %>helpdesk/icons/<%: row["icon"]%>" width="16" height="16"/></td>
                    <td axis="typename"><%: row["typename"]%></td>
                    <td class="dummy lock" axis="tickettypeid"><%: row["tickettypeid"]%></td>
                    <td><select name="defagent" title="defagent" style="width: auto;">
                        <option value="0">None selected...</option>
                        <% foreach (DataRow rowAgents in DsAgents.Rows) { 
                          if (!(rowAgents["userdomain"].ToString() == ".." && rowAgents["username"].ToString() == "Unauthenticated"))
                          {
                              %>
                            <option value="<%: rowAgents["agentid"] %>" <%= rowAgents["agentid"].ToString() == row["agentid"].ToString() ? " selected=\"selected\"" : "" %>><%: rowAgents["name"]%></option>
                        <% 
                              }
                          } %>
                    </select></td>
                    <td><select name="icon" title="icon" style="width: auto;">
                        <% foreach (string icon in icons) { %>
                            <option value="<%: icon %>" <%= GARTATRO.WS.TicketContent.getFileName(row["icon"].ToString()) == icon ? " selected=\"selected\"" : ""  %> style="background: url('<%=LS.General.PathPrefix() %>helpdesk/icons/<%: icon %>') left no-repeat; padding-left: 18px; padding-top: 1px; padding-bottom: 1px;"><%: icon %></option>
                        <% } %>
                    </select></td>
                         <% System.Data.DataView view = DsTeams.DefaultView;
                            System.Data.DataTable selected = view.ToTable(true, "teamid", "teamname", "color");
                            %>
                    <td><select name="defteam" title="defteam">
                        <% foreach (DataRow rowteams in selected.Rows)
                           { %>
                            <option value="<%: rowteams["teamid"]%>" style="color:<%: rowteams["color"]%>;" <%= rowteams["teamid"].ToString() == row["teamid"].ToString() ? "selected=\"selected\"" : "" %>><%: rowteams["teamname"]%></option>
                        <% } %>
                    </select></td>
                 
                    <td><select name="defnotetype" title="defnotetype">
                        <option value="1" <% if (row["notetype"].ToString() == "1") { %>selected="selected"<% } %>>Public reply</option>
                        <option value="2" <% if (row["notetype"].ToString() == "2") { %>selected="selected"<% } %>>Private note</option>
                        <option value="3">Private (for agents)</option>
                        <option value="4">Customer reply</option>
                        </select>
                    </td>
                    <td axis="initialdescription"><img align="absmiddle" class="infoImageBalloon" style="cursor: help;" src="<%=LS.General.PathPrefix() %>images/help.png" width="18" height="18" alt="info" /><div class="tooltip">Requires a description, optional or not required at all</div><select name="initialdescription" title="initialdescription">
                        <option value="0">Not required (default)</option>
                        <option value="1" <% if (row["initialdescription"].ToString() == "1") { %>selected="selected"<% } %>>Required</option>
                        <option value="2" <% if (row["initialdescription"].ToString() == "2") { %>selected="selected"<% } %>>Optional</option>
                        <option value="3" <% if (row["initialdescription"].ToString() == "3") { %>selected="selected"<% } %>>Not Visible</option>
                        </select>
                    </td>
                    <td axis="extraoptions"><select name="extraticketoptions" title="extraticketoptions">
                        <option value="1" <% if (row["extraticketoptions"].ToString() == "1") { %>selected="selected"<% } %>>Visible</option>
                        <option value="2" <% if (row["extraticketoptions"].ToString() == "2") { %>selected="selected"<% } %>>Only for agents</option>
                        <option value="3" <% if (row["extraticketoptions"].ToString() == "3") { %>selected="selected"<% } %>>Not visible</option>
                        </select>
                    </td>
                    <td><input type="checkbox" name="addccusers" title="addccusers" <%= Boolean.Parse(row["addccusers"].ToString()) ? "checked=\"checked\"" : "" %>/></td>
                    <td><input type="checkbox" name="initialpriority" title="initialpriority" <%= Boolean.Parse(row["initialpriority"].ToString()) ? "checked=\"checked\"" : "" %>/></td>
                    <td><input type="checkbox" name="ignoredefaultstate" title="ignoredefaultstate" <%= Boolean.Parse(row["ignoredefaultstate"].ToString()) ? "checked=\"checked\"" : "" %>/></td>
                    <td><input type="checkbox" name="timeworked" title="timeworked" <%= Boolean.Parse(row["timeworked"].ToString()) ? "checked=\"checked\"" : "" %>/></td>
                    <td><input type="checkbox" name="enabled" title="enabled" class="TypeEnable" <%= Boolean.Parse(row["enabled"].ToString()) ? "checked=\"checked\"" : "" %>/></td>
                    <td><select name="typereplacement" title="typereplacement">
                        <option value="0">None selected...</option>
                        <% foreach (DataRow rowf in DsTypes.Rows)
                           {  if (rowf["tickettypeid"].ToString() != row["tickettypeid"].ToString())
                                {%>
                            <option value="<%: rowf["tickettypeid"] %>" <%= rowf["tickettypeid"].ToString() == row["replacementid"].ToString() ? "selected=\"selected\"" : "" %> style="background: url('<%= LS.General.PathPrefix() %>helpdesk/icons/<%: rowf["icon"] %>') left no-repeat; padding-left: 18px; padding-top: 1px; padding-bottom: 1px;"><%: rowf["typename"]%></option>
                        <% }
                           } %>
                       </select>
                    </td>
                    <td class="lock"><a href="#" class="alteritemlanguages" data-type="tickettype" data-id="<%: row["tickettypeid"]%>"><img alt="lang" src="<%=LS.General.PathPrefix() %>images/translate.png" width="16" height="16"/></a></td>
                    <td style="text-align: center;" class="lock">
                        <a href="<%=LS.General.PathPrefix() %>configuration/TicketContent/TicketContentActions.aspx?action=deltickettype" class="deltickettype"><img src="<%= LS.General.PathPrefix() %>images/delete16.png" width="16" height="16"/></a>
                    </td>
                </tr>
                <% } %>
            </tbody>
            </table>
            <br />
            <% Server.Execute(ResolveUrl("~/") + "configuration/TicketContent/TicketContentActions.aspx?action=getCustomFields"); %>
            <a href="<%=LS.General.PathPrefix() %>configuration/TicketContent/TicketContentActions.aspx?action=addticketstate" rel="tblticketstates" class="btn AddForm" title="Add State"><img src="<%=LS.General.PathPrefix() %>images/plus.png" width="10" height="10" style="padding-top:2px"/>&nbsp;Add Ticket State</a>
            <img align="absmiddle" class="infoImageBalloon" style="cursor: help;" src="<%=LS.General.PathPrefix() %>images/help.png" width="18" height="18" alt="info" />
            <div class="tooltip">Default value is case dependent</div>
            <table class="tablesorter orderable editable deletable selectable addable listDraggable alteritemlanguages" id="tblticketstates">
            <thead>
              <tr>
                <th axis="img" class="{sorter: false, filter: false} header" style="width: 16px;"></th>
                <th axis="ticketstateid" class="dummy header">ID</th>
                <th axis="img2" class="{sorter: false, filter: false} header" style="width: 16px;"></th>
                <th axis="statename" class="header">State Name</th>
                <th axis="color" class="header">Color</th>
                <th axis="description" class="header">Description</th>
                <th axis="statedefault" class="header">Default<img align="absmiddle" class="infoImageBalloon" style="cursor: help;" src="<%=LS.General.PathPrefix() %>images/help.png" width="18" height="18" alt="info" /><div class="tooltip">Default value is case dependent</div></th>
                <th axis="clientreplies" class="header">Client Replies<img align="absmiddle" class="infoImageBalloon" style="cursor: help;" src="<%=LS.General.PathPrefix() %>images/help.png" width="18" height="18" alt="info" /><div class="tooltip">Default value is case dependent</div></th>
                <th axis="statework" class="header">Work<img align="absmiddle" class="infoImageBalloon" style="cursor: help;" src="<%=LS.General.PathPrefix() %>images/help.png" width="18" height="18" alt="info" /><div class="tooltip">Track as work in the reports</div></th>
                <th axis="statereplacement" class="header">Replacement<img align="absmiddle" class="infoImageBalloon" style="cursor: help;" src="<%=LS.General.PathPrefix() %>images/help.png" width="18" height="18" alt="info" /><div class="tooltip">Default value is case dependent</div></th>
                <th axis="dummy" class="{sorter: false, filter: false} header"></th>
                <th axis="translation" class="{sorter: false, filter: false} header">Translate</th>
                <th axis="sort" class="{sorter: 'text', filter: false} header">sort</th>
                <th axis="actions" class="{sorter: false, filter: false} header">Actions</th>
              </tr>
            </thead> 
            <tbody>
                <% foreach (DataRow row in DsStates.Rows)
                   { %>
                 <tr>
                    <td class="dummy lock" axis="ticketstateid"><%: row["ticketstateid"]%></td>
                    <td class="lock"><img alt="" src="<%=LS.General.PathPrefix() %>images/Performanceinfo.png" width="16" height="16"/></td>
                    <td axis="statename" <%= (int.Parse(row["ticketstateid"].ToString()) < 5) ? "class=\"lock\"" : ""%>><%: row["statename"]%></td>
                    <td class="lock"><input type="text" data-type="statecolor" data-id="<%: row["ticketstateid"]%>" class="colorSelect stylish" style="background-color: <%:row["color"]%>"/></td>
                    <td axis="description" <%= (int.Parse(row["ticketstateid"].ToString()) < 5) ? "class=\"lock\"" : ""%>><%: row["description"]%></td>
                    <td><input type="radio" name="statedefault" class="statedefault" title="statedefault" <%= Boolean.Parse(row["default"].ToString()) ? "checked=\"checked\"" : "" %>/></td>
                    <td><input type="radio" name="clientreplies" class="clientreplies" title="clientreplies" <%= Boolean.Parse(row["clientreplies"].ToString()) ? "checked=\"checked\"" : "" %>/></td>
                    <td><input type="checkbox" name="statework" title="statework" <%= Boolean.Parse(row["trackaswork"].ToString()) ? "checked=\"checked\"" : "" %>/></td>
                    <td><select name="statereplacement" title="statereplacement">
                        <option value="0">None selected...</option>
                        <% foreach (DataRow rowf in DsStates.Rows)
                           { if (rowf["ticketstateid"].ToString() != row["ticketstateid"].ToString())
                                {%>
                            <option value="<%: rowf["ticketstateid"] %>" <%= rowf["ticketstateid"].ToString() == row["replacementid"].ToString() ? "selected=\"selected\"" : "" %>><%: rowf["statename"]%></option>
                            <% }
                           } %>
                        </select>
                    </td>
                    <td class="lock">
                        <a href="#" class="down"><img src="<%=LS.General.PathPrefix() %>img/ContextMenu/arrow_down.png" width="16" height="16"/></a>
                        <a href="#" class="up"><img src="<%=LS.General.PathPrefix() %>img/ContextMenu/arrow_up.png" width="16" height="16"/></a>
                    </td>
                    <td class="lock"><a href="#" class="alteritemlanguages" data-type="ticketstate" data-id="<%: row["ticketstateid"]%>"><img alt="lang" src="<%=LS.General.PathPrefix() %>images/translate.png" width="16" height="16"/></a></td>
                    <td class="dummy" axis="sort"><%: row["sortorder"]%></td>
                    <td style="text-align: center;" class="lock">
                        <% if (int.Parse(row["ticketstateid"].ToString()) > 4) { %>
                            <a href="<%=LS.General.PathPrefix() %>configuration/TicketContent/TicketContentActions.aspx" rel="delticketstate" class="table-action-deletelink"><img src="<%= LS.General.PathPrefix() %>images/delete16.png" width="16" height="16"/></a>
                        <% } %>
                    </td>
                </tr>
                <% } %>
                    <tr class="dummy">
                        <td class="dummy lock" axis="ticketstateid"></td>
                        <td class="lock"><img alt="" src="<%=LS.General.PathPrefix() %>images/Performanceinfo.png" width="16" height="16"/></td>
                        <td axis="statename"></td>
                        <td class="lock"><input type="text" data-type="statecolor" disabled="disabled" class="colorSelect stylish" style="background-color: #C8E9C1;" /></td>
                        <td axis="description"></td>
                        <td><input type="radio" name="statedefault" class="statedefault" title="statedefault" /></td>
                        <td><input type="radio" name="clientreplies" class="clientreplies" title="clientreplies" /></td>
                        <td><input type="checkbox" name="statework" title="statework" checked="checked"/></td>
                        <td><select name="statereplacement" title="statereplacement">
                            <option value="0">None selected...</option>
                            </select>
                        </td>
                        <td class="lock">&nbsp;</td>
                        <td class="lock">&nbsp;</td>
                        <td class="dummy" axis="sort"></td>
                        <td style="text-align: center;" class="lock">
                            <a href="<%=LS.General.PathPrefix() %>configuration/TicketContent/TicketContentActions.aspx" rel="delticketstate" class="table-action-deletelink"><img src="<%= LS.General.PathPrefix() %>images/delete16.png" width="16" height="16"/></a>
                        </td>
                    </tr>
            </tbody>
            </table>
            <table>
                <tr>
                    <td>
                        <select name="defaultpriority" title="defaultpriority">
                            <% foreach (DataRow row in DsPriorities.Rows)
                               { %>
                                <option value="<%: row["priority"]%>" style="color: <%: row["color"]%>" <%= DsSetup.Rows[0]["defaultpriority"].ToString() == row["priority"].ToString() ? "selected=\"selected\"" : "" %>><%: row["name"]%></option>
                            <% } %>
                        </select>
                    </td>
                    <td>
                        <img class="infoImageBalloon" style="cursor: help;" src="<%=LS.General.PathPrefix() %>images/help.png" width="18" height="18" alt="info" />
                        <div class="tooltip">Default value is case dependent</div>
                    </td>
                </tr>
            </table>
            <br />
            <a href="<%=LS.General.PathPrefix() %>configuration/TicketContent/TicketContentActions.aspx?action=addpriority" rel="tblpriorities" class="btn AddForm" title="Add Priority"><img src="<%=LS.General.PathPrefix() %>images/plus.png" width="10" height="10" style="padding-top:2px"/>&nbsp;Add Ticket Priority</a>
            <img align="absmiddle" class="infoImageBalloon" style="cursor: help;" src="<%=LS.General.PathPrefix() %>images/help.png" width="18" height="18" alt="info" />
            <div class="tooltip">Default value is case dependent</div>
            <table class="tablesorter orderable editable deletable selectable addable listDraggable alteritemlanguages" id="tblpriorities">
            <thead>
              <tr>
                <th axis="img-drag" class="{sorter: false, filter: false} header" style="width: 16px;"></th>
                <th axis="priority-id" class="dummy header">ID</th>
                <th axis="img-bar" class="{sorter: false, filter: false} header" style="width: 16px;"></th>
                <th axis="name" class="header">Name</th>
                <th axis="color" class="header">color</th>
                <th axis="dummy" class="{sorter: false, filter: false} header"></th>
                <th axis="translation" class="{sorter: false, filter: false} header">Translation</th>
                <th axis="sort" class="{sorter: 'text', filter: false} header">sort</th>
                <th axis="actions" class="{sorter: false, filter: false} header">Actions</th>
              </tr>
            </thead> 
            <tbody>
                <% foreach (DataRow row in DsPriorities.Rows)
                   { %>
                 <tr>
                    <td class="dummy lock" axis="priority"><%: row["priority"]%></td>
                    <td class="lock"><img alt="" src="<%=LS.General.PathPrefix() %>images/bar.png" width="16" height="16"/></td>
                    <td axis="name"><%: row["name"]%></td>
                    <td class="lock"><input type="text" data-type="prioritycolor" data-id="<%: row["priority"]%>" class="colorSelect stylish" style="background-color: <%:row["color"]%>; color: <%:row["color"]%>;"/></td>
                    <td class="lock">
                        <a href="#" class="down"><img src="<%=LS.General.PathPrefix() %>img/ContextMenu/arrow_down.png" width="16" height="16"/></a>
                        <a href="#" class="up"><img src="<%=LS.General.PathPrefix() %>img/ContextMenu/arrow_up.png" width="16" height="16"/></a>
                    </td>
                    <td class="lock"><a href="#" class="alteritemlanguages" data-type="priority" data-id="<%: row["priority"]%>"><img alt="lang" src="<%=LS.General.PathPrefix() %>images/translate.png" width="16" height="16"/></a></td>
                    <td class="dummy" axis="sort"><%: row["sortorder"]%></td>
                    <td style="text-align: center;" class="lock">
                        <a href="<%=LS.General.PathPrefix() %>configuration/TicketContent/TicketContentActions.aspx" rel="delpriority" class="table-action-deletelink"><img src="<%= LS.General.PathPrefix() %>images/delete16.png" width="16" height="16"/></a>
                    </td>
                </tr>
                <% } %>
                    <tr class="dummy">
                        <td class="dummy lock" axis="priority"></td>
                        <td class="lock"><img alt="" src="<%=LS.General.PathPrefix() %>images/bar.png" width="16" height="16"/></td>
                        <td axis="name">&nbsp;</td>
                        <td class="lock"><input type="text" data-type="prioritycolor" disabled="disabled" class="colorSelect stylish" style="background-color: #C8E9C1;"/></td>
                        <td class="lock">&nbsp;</td>
                        <td class="lock">&nbsp;</td>
                        <td class="dummy" axis="sort"></td>
                        <td style="text-align: center;" class="lock">
                            <a href="<%=LS.General.PathPrefix() %>configuration/TicketContent/TicketContentActions.aspx" rel="delpriority" class="table-action-deletelink"><img src="<%= LS.General.PathPrefix() %>images/delete16.png" width="16" height="16"/></a>
                        </td>
                    </tr>
            </tbody>
            </table>
            <br />
            <a href="<%=LS.General.PathPrefix() %>configuration/TicketContent/TicketContentActions.aspx?action=addticketsource" rel="tblticketsources" class="btn AddForm" title="Add Ticket Source"><img src="<%=LS.General.PathPrefix() %>images/plus.png" width="10" height="10" style="padding-top:2px"/>&nbsp;Add Ticket Source</a>
            <table class="tablesorter orderable editable deletable selectable addable alteritemlanguages" id="tblsources">
            <thead>
              <tr>
                <th axis="icon" class="{sorter: false, filter: false} header" style="width: 16px;"></th>
                <th axis="sourceid" class="dummy header">ID</th>
                <th axis="name" class="header">Source Name</th>
                <th axis="description" class="header">Description</th>
                <th axis="translation" class="{sorter: false, filter: false} header">Translation</th>
                <th axis="actions" class="{sorter: false, filter: false} header">Actions</th>
              </tr>
            </thead> 
            <tbody>
                <% foreach (DataRow row in DsSources.Rows)
                   { %>
                 <tr>
                    <td class="lock"><img alt="" src="<%=LS.General.PathPrefix() %>helpdesk/icons/<%:row["icon"]%>" width="16" height="16"/></td>
                    <td class="dummy lock" axis="sourceid"><%: row["sourceid"]%></td>
                    <td axis="name"><%: row["name"]%>
                                    <select name="icon" title="icon" style="width: auto;">
                                        <% foreach (string icon in icons) { %>
                                            <option value="<%: icon %>" <%= GARTATRO.WS.TicketContent.getFileName(row["icon"].ToString()) == icon ? " selected=\"selected\"" : ""  %> style="background: url('<%=LS.General.PathPrefix() %>helpdesk/icons/<%: icon %>') left no-repeat; padding-left: 18px; padding-top: 1px; padding-bottom: 1px;"><%: icon %></option>
                                        <% } %>
                                    </select>
                    </td>
                    <td axis="description" <%= (int.Parse(row["sourceid"].ToString()) < 51) ? "class=\"lock\"" : ""%>><%: row["description"]%></td>
                    <td style="text-align: center;" class="lock">
                        <a href="#" class="alteritemlanguages" data-type="source" data-id="<%: row["sourceid"]%>"><img alt="lang" src="<%=LS.General.PathPrefix() %>images/translate.png" width="16" height="16"/></a>
                    </td>
                    <td style="text-align: center;" class="lock">
                        <% if (int.Parse(row["sourceid"].ToString()) > 50) { %><a href="#" class="delsource"><img src="<%= LS.General.PathPrefix() %>images/delete16.png" width="16" height="16"/></a><% } %>
                    </td>
                </tr>
                <% } %>
                    <tr class="dummy">
                        <td class="lock"><img alt="" src="<%=LS.General.PathPrefix() %>helpdesk/icons/www.png" width="16" height="16"/></td>
                        <td axis="name">&nbsp;</td>
                        <td axis="description">&nbsp;</td>
                        <td class="lock">
                            <a href="#" class="alteritemlanguages" data-type="source"><img alt="lang" src="<%=LS.General.PathPrefix() %>images/translate.png" width="16" height="16"/></a>
                        </td>
                        <td style="text-align: center;" class="lock">
                            <a href="#" class="delsource"><img src="<%= LS.General.PathPrefix() %>images/delete16.png" width="16" height="16"/></a>
                        </td>
                    </tr>
            </tbody>
            </table>
            <br />
            <a href="<%=LS.General.PathPrefix() %>configuration/TicketContent/TicketContentActions.aspx?action=addtemplatecategory" title="Add category" class="btn AddForm" rel="editcategories"><img src="<%=LS.General.PathPrefix() %>images/plus.png" width="10" height="10" style="padding-top:2px"/>&nbsp;Add category</a>&nbsp; 
                    &nbsp;<img align="absmiddle" class="infoImageBalloon" style="cursor: help;" src="<%=LS.General.PathPrefix() %>images/help.png" width="18" height="18" alt="info" />
            <div class="tooltip">Default value is case dependent</div>
            <table class="tablesorter orderable editable deletable selectable addable alteritemlanguages" id="editcategories">
                <thead>
                    <tr>
                        <th class="{sorter: false, filter: false} header" axis="img">&nbsp;</th>
                        <th class="header" axis="name">Category</th>
                        <th class="dummy header" axis="categoryid">ID</th>
                        <th class="{sorter: false, filter: false} header" axis="actions" style="text-align: center;">Actions</th>
                    </tr>
                </thead>
                <tbody>
                    <% foreach (DataRow row in DsTemplateCategories.Rows)
                       { %>
                            <tr>
                                <td><img src="<%= LS.General.PathPrefix() %>images/cards-bind.png" width="16" height="16"/></td>
                                <td class="required" axis="name"><%: row["name"]%></td>
                                <td class="dummy" axis="categoryid"><%: row["categoryid"]%></td>
                                <td style="text-align: center;"><a href="#" rel="delCat" class="table-action-deletelink"><img src="<%= LS.General.PathPrefix() %>images/delete16.png" width="16" height="16"/></a></td>
                            </tr>
                        <% } %>
                            <tr class="dummy">
                                <td><img src="<%= LS.General.PathPrefix() %>images/cards-bind.png" width="16" height="16"/></td>
                                <td class="required" axis="name"></td>
                                <td class="dummy" axis="categoryid"></td>
                                <td style="text-align: center;"><a href="#" rel="delCat" class="table-action-deletelink"><img src="<%= LS.General.PathPrefix() %>images/delete16.png" width="16" height="16"/></a></td>
                            </tr>
                    </tbody>
                </table>
            <br />
        </div>
    </div>

    <div id="metrocolorselector">
        <p>Metrocolors:</p>
        <ul class="metrocolors" style="margin: 0; padding: 0; width: 510px;">
        <% int index = 1; foreach(string color in configuration_TicketContent_Default.Metrocolors2) { %>
            <li style="background-color:<%= color %>; <% if (index % 5 != 0) { %>margin-right: 8px;<% } %> margin-bottom: 8px;" data-color="<%= color %>" data-color2="<%= configuration_TicketContent_Default.Metrocolors[index - 1] %>"><div style="color: <%= configuration_TicketContent_Default.Metrocolors[index - 1] %>; background-color: <%= configuration_TicketContent_Default.Metrocolors[index - 1] %>;"></div></li>
        <% index++; } %>
            <li style="padding: 0px; height: 50px; background-color:white; width: 50px;" data-color="white"><div style="text-align: center;" onclick="_colors.metrocolors('white')"><img src="<%=LS.General.PathPrefix() %>images/crossover_red.png" width="20" height="20"/></div></li>
        </ul>
    </div>

    <div style="position: absolute; top: 15px; left: 25px;" id="customfieldvalueedit">
        <label class="tooltip">Press 'Enter' to save</label>
    </div>

</asp:Content>
