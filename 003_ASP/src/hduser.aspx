<%@ Page Language="C#" AutoEventWireup="true" CodeFile="hduser.aspx.cs" Inherits="hduser" MasterPageFile="~/main.master" Title=""
    EnableEventValidation="false" EnableViewState="false" ResponseEncoding="utf-8" %>

<asp:Content ContentPlaceHolderID="HeadContent" runat="server">
    <link href="images/user.png" rel="icon" type="image/png" />
    <title><%=hduserdata.Rows[0]["name"]%></title>
    <script src="<%=ResolveUrl("~/js/sorttable.js?"+General.GetWebversion(false))%>" type="text/javascript"></script>
    <script type="text/javascript">
        $(document).ready(function(){
            $('form').submit(function() {
            var form = $("#<%=this.Page.Form.ClientID%>");
            $.ajax({
                type: "POST",
                url: '<%=GARTATRO.General.PathPrefix()%>UserActions.aspx?action=savehduser&uid=<%=HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(Request["uid"])) %>&'+$('.leftpanel :input').serialize(),
                success: function(msg){
                }
            });
            }); 
        });
        function deletePicture() {
            $.ajax({
                type: "POST",
                url: "<%=LS.General.PathPrefix()%>hduser.aspx?&uid=<%=HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(Request["uid"])) %>&action=picdelete",
                success: function(msg){
                    $('#imgDel').removeAttr("href");
                    $('#userPicture').attr("src","userpictures/"+$("#userdomain").val()+"/"+$("#username").val()+".jpg?r="+Math.floor((Math.random()*100000)+1));
                    $('#imgInfo').html("");
                }
            });
            $('#picturealtered').val('1');
        }
            
        $(function() {
            $('#changeuserpic').change(function() {
                $("#userpicupload").ajaxSubmit({
                    type: "POST",
                    url: "<%=LS.General.PathPrefix()%>UserActions.aspx?action=resizeimage&width=100&height=100&",
                    success: showResponse
                });
                function showResponse(responseText) {
                    if (responseText.indexOf("default-server") != -1) {
                        $("#editclientdatafileupload> iframe").attr('style','height:326px;margin-top:-206px;width:702px');
                        $("#editclientdatafileupload> iframe").attr('src','<%=GARTATRO.General.PathPrefix()%>configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=uploadhduserimage&id=<%=HttpUtility.HtmlEncode(Request["uid"])%>');
                        $("#editclientdatafileupload").show();
                        $("#editclientdatafileupload> iframe").load(function () {
                            $("#editclientdatafileupload").hide();
                        });
                    } else if (responseText.indexOf('||') != -1 && parseInt(responseText.split('||')[1]) == 501) {
                        var height, tail;
                        var newHeight = parseInt(responseText.split('||')[2]);
                        if (newHeight > 500) {
                            height = 400;
                            tail = '<br /><input id="pictureConfirm" class="btn" type="button" value="Confirm" style="top: 472px;"/>'
                                 + '<input class="btn" type="button" value="Abort" style="top: 472px; margin-left: 2px;" onclick="document.getElementById(\'pictureConfirm\').style.display=\'none\';document.getElementById(\'newuserpic\').style.display=\'inline\';document.getElementById(\'changeuserpic\').value=\'\';"/>';
                        }
                        else {
                            height = newHeight;
                            tail = '';
                        }
                        $("#userPicture").after('<div id="idDialog">' + GARTATRO.Lang[501].replace(/<([^ \/>]+)[^>]*>/g,'&lt;$1&gt;').replace(/<\/([^>]+)>/g,'&lt;\/$1&gt;') + ' (' + responseText.split('||')[2] + '&times;' + responseText.split('||')[3] + ').<br /><div id="imageresult" style="width: 361px; height: ' + height + 'px; background:#eee;">' + tail + '</div></div>');
                        $("#idDialog").dialog({ modal: true, width: 370, title: 'confirm', buttons: { "Confirm": function() { $(this).dialog("close"); } }, close: function(event, ui) {$('#imgInfo').html('');} });
                        $("#imageresult").css("background-image", "url(Thumbnail.aspx?file=" + responseText.split('||')[4] + "&size=500)");
                        $("#pictureConfirm").bind("click", function() { $.post("hduser.aspx" + window.location.search + "&action=picfinish",
                                function(responseText) {$('#imgInfo').html(responseText.split('||')[0]);
                                                                                            $("#userdomain").val(responseText.split('||')[1]);
                                                                                            $("#username").val(responseText.split('||')[2]);
                                                                                            $('#userPicture').attr("src",responseText.split('||')[3]+$('#userPicture').attr('src').replace(/.*(\?.*)/,'$1'));
                                                                                            $('#idDialog').remove();
                                });
                        });
                        imageresult.style.backgroundPosition = 'center center';
                    }
                    else
                        $('#imgInfo').html(responseText);
                        $('#picturealtered').val("1");
                }
            });
        });
    </script>
</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <table cellspacing="0" cellpadding="0" border="0">
        <tbody>
            <tr>
                <td id="store" nowrap="nowrap" align="left" valign="top" style="width: 100%;"> 
                    <table cellspacing="0" cellpadding="0" border="0">
                        <colgroup width="200px"></colgroup>
                        <tbody>
                            <tr>
                                <td style="padding:0px !important;" width="200px" class="odd" valign="top">
                                    <table cellspacing="0" class="list" cellpadding="0" border="0" width="100%">
                                        <tbody>
                                            <%if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Administration)) { %>
                                                <tr>
                                                    <td colspan="2" class="cbar"><img src="images/cog.png" alt="" width="16" height="16" hspace="1" align="absbottom">&nbsp;Actions</td>
                                                </tr>
                                                <% if (editing) { %>
                                                    <tr>
                                                        <td align="center" valign="middle"><img src="<%=LS.General.PathPrefix()%>images/save.png" width="16" height="16" style="padding-top:2px; float: left; margin-left: 2px;" hspace="1" /></td>
                                                        <td width="100%" align="left" class="stippel"><a href="#" onclick="$('form').submit(); return false;" title="Save" class="clicklink">Save user</a></td>
                                                    </tr>
                                                    <tr>
                                                        <td align="center" valign="middle"><img src="<%=LS.General.PathPrefix()%>images/return.png" width="16" height="16" style="padding-top:2px; float: left; margin-left: 2px;" hspace="1" /></td>
                                                        <td width="100%" align="left" class="stippel"><a href="<%=LS.General.PathPrefix()%>hduser.aspx?uid=<%=hduserdata.Rows[0]["userid"]%>" title="Back" class="clicklink">Go back</a></td>
                                                    </tr>
                                                <% } else { %>
                                                    <tr>
                                                        <td align="center" valign="middle"><img src="<%=LS.General.PathPrefix()%>images/edit.png" width="16" height="16" style="padding-top:2px; float: left; margin-left: 2px;" hspace="1" /></td>
                                                        <td width="100%" align="left" class="stippel"><a href="<%=LS.General.PathPrefix()%>hduser.aspx?uid=<%=hduserdata.Rows[0]["userid"]%>&amp;edit=1" title="Edit" class="clicklink">Edit user</a></td>
                                                    </tr>
                                                    <% if(GARTATRO.User.Current().IsAgent()) { %>
                                                        <tr>
                                                            <td align="center" valign="middle"><img src="<%=LS.General.PathPrefix()%>images/startnew16.png" width="16" height="16" style="padding-top:2px; float: left; margin-left: 2px;" hspace="1" /></td>
                                                            <td width="100%" align="left" class="stippel"><a href="<%=LS.General.PathPrefix()%>helpdesk/NewTicket.aspx?tid=<%=GARTATRO.User.Current().SessionObjects["newticket"]%>&uid=<%=hduserdata.Rows[0]["userid"]%>" title="Create new ticket for this user" class="clicklink">Create new ticket</a></td>
                                                        </tr> 
                                                    <% } %>
                                                    <tr>
                                                        <td width="16" align="center" valign="middle"><img src="<%=LS.General.PathPrefix()%>images/addtab.png" alt="" width="16" height="16" hspace="1"/></td>
                                                        <td align="left" class="stippel"><a href="<%=LS.General.PathPrefix()%>editasset.aspx?new=1" class="clicklink">New asset</a></td>
                                                        </tr>
                                                        
                                                <% } %>
                                            </table>
                                        </td>
                                    </tr>
                                <% } %>
                            <tr>
                                <td style="padding:0px !important;" width="200px" class="odd" valign="top">
                                    <table cellspacing="0" class="list" cellpadding="0" border="0" width="100%">
                                        <tbody>
                                        <tr> 
                                            <td width="154" align="center" valign="middle"><span id="reportname">
                                                <img alt="" src="<%=LS.General.PathPrefix()%>images/email.png" align="absbottom" hspace="3">
                                            <% if (hduserdata.Rows[0]["name"].ToString() == "") { %>
                                                <%= HttpUtility.HtmlEncode(hduserdata.Rows[0]["userdomain"]) %>\<%= HttpUtility.HtmlEncode(hduserdata.Rows[0]["username"]) %>
                                              <% } else { %>
                                                <%= HttpUtility.HtmlEncode(hduserdata.Rows[0]["name"]) %>
                                              <% } %>
                                            </span> </td>
                                        </tr>
                                        <tr>
                                            <td class="stippel"><span id="Text1"></span></td>
                                        </tr>
                                    </tbody>
                                </table>
                            </td>
                            </tr>
                            <!-- User items -->
                                <tr>
                                    <td colspan="2" style="background-image:url(images/bg_cbar.png)" id="title" valign="bottom"><img src="<%=LS.General.PathPrefix()%>images/data.png" alt="" width="16" height="16" hspace="1" align="absbottom">&nbsp;User data</td>
                                </tr>
                                <tr>
                                    <td class="stippel">
                                        <table cellpadding="0" cellspacing="0" border="0" width="100%" class="dataTable">
                                            <tbody>
                                            <% if (editing || hduserdata.Rows[0]["name"].ToString() != "") { %>
                                                <tr>
                                                    <td class="left"><div class="div1">Name:</div></td>
                                                    <td width="100%" valign="top" class="odd vertical-centered">
                                                        <% if (editing) { %>
                                                            <input id="name" name="name" value="<%=HttpUtility.HtmlEncode(hduserdata.Rows[0]["name"])%>" class="stylish" style="width: 259px;"/>   
                                                          <% } else { %>
                                                            <%=HttpUtility.HtmlEncode(hduserdata.Rows[0]["name"])%>
                                                          <% } %>
                                                   </td>
                                                 </tr>
                                                 <% } %>
                                                 <% if (editing || hduserdata.Rows[0]["description"].ToString() != "") { %>
                                                    <tr>
                                                        <td class="left" style="white-space: nowrap;"><div class="div1">Description:</div></td>
                                                        <td width="100%" valign="top" class="odd vertical-centered">
                                                            <% if (editing) { %>
                                                                <textarea cols="40" rows="3" id="description" name="description" class="stylish"><%=HttpUtility.HtmlEncode(hduserdata.Rows[0]["description"])%></textarea>
                                                              <% } else { %>
                                                                <%=HttpUtility.HtmlEncode(hduserdata.Rows[0]["description"])%>
                                                              <% } %>
                                                   </td>
                                                 </tr>
                                                 <% } %>
                                                 <% if (editing || hduserdata.Rows[0]["company"].ToString() != "") { %>
                                                    <tr>
                                                        <td class="left"><div class="div1">Company:</div></td>
                                                        <td width="100%" valign="top" class="odd vertical-centered">
                                                            <% if (editing) { %>
                                                                <input id="company" name="company" value="<%=HttpUtility.HtmlEncode(hduserdata.Rows[0]["company"])%>" class="stylish" style="width: 259px;"/>   
                                                              <% } else { %>
                                                                <%=HttpUtility.HtmlEncode(hduserdata.Rows[0]["company"])%>
                                                              <% } %>
                                                   </td>
                                                 </tr>
                                                 <% } %>
                                                 <% if (editing || hduserdata.Rows[0]["department"].ToString() != "") { %>
                                                    <tr>
                                                        <td class="left"><div class="div1">Department:</div></td>
                                                        <td width="100%" valign="top" class="odd vertical-centered">
                                                            <% if (editing) { %>
                                                                    <textarea cols="40" rows="3" id="department" name="department" class="stylish"><%=HttpUtility.HtmlEncode(hduserdata.Rows[0]["department"])%></textarea>
                                                                <% } else { %>
                                                                    <%=HttpUtility.HtmlEncode(hduserdata.Rows[0]["department"])%>
                                                                <% } %>
                                                   </td>
                                                 </tr>
                                                 <% } %>
                                                 <% if (editing || hduserdata.Rows[0]["info"].ToString() != "") { %>
                                                    <tr>
                                                        <td class="left"><div class="div1">Info:</div></td>
                                                        <td width="100%" valign="top" class="odd vertical-centered">
                                                            <% if (editing) { %>
                                                                    <textarea cols="40" rows="3" id="info" name="info" class="stylish"><%=HttpUtility.HtmlEncode(hduserdata.Rows[0]["info"])%></textarea>
                                                                <% } else { %>
                                                                    <%=HttpUtility.HtmlEncode(hduserdata.Rows[0]["info"])%>
                                                                <% } %>
                                                   </td>
                                                 </tr>
                                                 <% } %>
                                            </tbody>
                                        </table>
                                    </td>
                                </tr>
                                <tr>
                                    <td colspan="2" style="background-image:url(images/bg_cbar.png)" id="Td1" valign="bottom"><img src="images/data.png" alt="" width="16" height="16" hspace="1" align="absbottom">&nbsp;Contact details</td>
                                </tr>
                                <tr>
                                    <td class="stippel">
                                        <table cellpadding="0" cellspacing="0" border="0" width="100%" class="dataTable">
                                            <tbody>
                                                <% if (editing || hduserdata.Rows[0]["email"].ToString() != "") { %>
                                                    <tr>
                                                        <td class="left"><div class="div1">Email:</div></td>
                                                        <td width="100%" valign="top" class="odd vertical-centered">
                                                            <% if (editing) { %>
                                                                    <input id="email" name="email" value="<%=HttpUtility.HtmlEncode(hduserdata.Rows[0]["email"])%>" class="stylish" style="width: 259px;"/>   
                                                                <% } else { %>
                                                                    <a href="mailto:<%=HttpUtility.HtmlEncode(hduserdata.Rows[0]["email"])%>"><%=HttpUtility.HtmlEncode(hduserdata.Rows[0]["email"])%></a>
                                                                <% } %>
                                                   </td>
                                                </tr>
                                            <% } %>
                                            <% if (editing || hduserdata.Rows[0]["address"].ToString() != "") { %>
                                               <tr>
                                                <td class="left" style="white-space: nowrap;"><div class="div1">Address:</div></td>
                                                <td width="100%" valign="top" class="odd vertical-centered">
                                                    <% if (editing) { %>
                                                            <textarea cols="40" rows="3" id="address" name="address" class="stylish"><%=HttpUtility.HtmlEncode(hduserdata.Rows[0]["address"])%></textarea> 
                                                          <% } else { %>
                                                            <%=HttpUtility.HtmlEncode(hduserdata.Rows[0]["address"])%>
                                                          <% } %>
                                                   </td>
                                                 </tr>
                                                 <% } %>
                                                 <% if (editing || hduserdata.Rows[0]["telephone"].ToString() != "") { %>
                                                    <tr>
                                                        <td class="left"><div class="div1">Telephone:</div></td>
                                                        <td width="100%" valign="top" class="odd vertical-centered">
                                                            <% if (editing) { %>
                                                                    <input id="telephone" name="telephone" value="<%=HttpUtility.HtmlEncode(hduserdata.Rows[0]["telephone"])%>" class="stylish" style="width: 259px;"/>   
                                                                <% } else { %>
                                                                    <%=HttpUtility.HtmlEncode(hduserdata.Rows[0]["telephone"])%>
                                                                <% } %>
                                                   </td>
                                                 </tr>
                                                 <% } %>
                                                 <% if (editing || hduserdata.Rows[0]["mobile"].ToString() != "") { %>
                                                    <tr>
                                                        <td class="left"><div class="div1">Mobile:</div></td>
                                                        <td width="100%" valign="top" class="odd vertical-centered">
                                                            <% if (editing) { %>
                                                                    <input id="mobile" name="mobile" value="<%=HttpUtility.HtmlEncode(hduserdata.Rows[0]["mobile"])%>" class="stylish" style="width: 259px;"/>   
                                                                <% } else { %>
                                                                    <%=HttpUtility.HtmlEncode(hduserdata.Rows[0]["mobile"])%>
                                                                <% } %>
                                                   </td>
                                                 </tr>
                                                 <% } %>
                                                 <% if (editing || hduserdata.Rows[0]["fax"].ToString() != "") { %>
                                                    <tr>
                                                        <td class="left"><div class="div1">Fax:</div></td>
                                                        <td width="100%" valign="top" class="odd vertical-centered">
                                                            <% if (editing) { %>
                                                                    <input id="fax" name="fax" value="<%=HttpUtility.HtmlEncode(hduserdata.Rows[0]["fax"])%>" class="stylish" style="width: 259px;"/>   
                                                                <% } else { %>
                                                                    <%=HttpUtility.HtmlEncode(hduserdata.Rows[0]["fax"])%>
                                                                <% } %>
                                                   </td>
                                                 </tr>
                                                 <% } %>
                                             </tbody>
                                         </table>
                                         <img src="<%=LS.General.PathPrefix()%>Thumbnail.aspx?user=<%=HttpUtility.HtmlEncode(hduserdata.Rows[0]["name"].ToString().Replace("#", ""))%>&amp;uid=<%=HttpUtility.HtmlEncode(hduserdata.Rows[0]["userid"])%>&amp;file=<%=HttpUtility.HtmlEncode(hduserdata.Rows[0]["img"])%>&amp;size=100" alt=""  hspace="6"width="100" height="100" class="picbox" id="userPicture" />
                                    <br class="clear"/>
                                    <% if (editing) {
                                        string file = "userpictures\\" + hduserdata.Rows[0]["userdomain"] + "\\" + hduserdata.Rows[0]["username"] + ".jpg"; %><p id="imgInfo"><% if (System.IO.File.Exists(Server.MapPath(file))) { %>Image from Lansweeper folder <a id="imgDel" href="#"><img alt="delete" src="<%=LS.General.PathPrefix()%>images/delete.png"/></a><% } %></p>
                                        <a id="newuserpic" href="<%=LS.General.PathPrefix()%>configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=uploadhduserimage" class="btn" style="margin-top: 5px;">Upload image</a>
                                        <% } %>
                                    </td>
                                </tr>
                                <!-- Ticket history -->
                                <% if (tickets.Rows.Count > 0) { %>
                    <div class="cbar" style="margin-left: 0px; margin-bottom: 0px;"><img src="<%=LS.General.PathPrefix()%>images/layers-stack.png" alt="" width="16" height="16" hspace="1" align="absbottom" />&nbsp;Tickets <span style="font-weight: normal;">(<%=HttpUtility.HtmlEncode(tickets.Rows.Count) %>)</span></div>
                    <table cellspacing="0" style="" cellpadding="0" border="0" class="list">
                        <tbody id="ticketsTable">
                                <% foreach(System.Data.DataRow ticket in tickets.Rows) { %>
                                <tr>
                                    <td class="lef"><img src="<%=LS.General.PathPrefix()%>images/startnew16.png"/></td>
                                    <td class="lef" style="white-space: nowrap;"><%=((DateTime)ticket["date"]).ToString(GARTATRO.User.Current().DateFormatTime) %></td>
                                    <td class="lef" style="white-space: nowrap;"><%=ticket["ticketid"] %></td>
                                    <td class="lef" style="white-space: nowrap;">
                                        <a class="popup" rel="hdi||<%=ticket["ticketid"]%>" href="<%=LS.General.PathPrefix()%>helpdesk/ticket.aspx?tid=<%=ticket["ticketid"]%>"><%=HttpUtility.HtmlEncode(ticket["subject"])%></a>
                                    </td>
                                    <td class="lef" style="white-space: nowrap; color:"><img align="absbottom" alt="" src="<%=LS.General.PathPrefix()%>helpdesk/icons/<%=GARTATRO.Controllers.CacheController.GetItemFromCache(GARTATRO.Enums.CacheItem.TicketType, GARTATRO.Enums.TranslationAttribute.Icon, ticket["tickettypeid"].ToString())%>"/>&nbsp;<%=GARTATRO.Controllers.CacheController.GetItemFromCache(GARTATRO.Enums.CacheItem.TicketType, GARTATRO.Enums.TranslationAttribute.Name, ticket["tickettypeid"].ToString())%></td>
                                    <td class="lef" style="white-space: nowrap;"><span style="border-radius: 6px; padding: 2px 5px; background-color: <%=GARTATRO.Controllers.CacheController.GetItemFromCache(GARTATRO.Enums.CacheItem.TicketState, GARTATRO.Enums.TranslationAttribute.Color, ticket["ticketstateid"].ToString())%>; font-weight: bold; color: white; box-shadow: 2px 2px 6px #bbb; margin: 0px 6px 6px 0px;"><%=GARTATRO.Controllers.CacheController.GetItemFromCache(GARTATRO.Enums.CacheItem.TicketState, GARTATRO.Enums.TranslationAttribute.Name, ticket["ticketstateid"].ToString())%></span></td>
                                    <td class="lef" style="width: 100%;"></td>
                                </tr>    
                            <% } %>
                        </tbody>
                    </table>
                    </div>
                <% } %>
            </td>
        </tr>
    </table>
    <div id="editclientdatafileupload">
        <iframe marginheight="0" marginwidth="0" frameborder="0"></iframe>
    </div>
    <input type="hidden" id="picturealtered" value="0"/>
</asp:Content>
