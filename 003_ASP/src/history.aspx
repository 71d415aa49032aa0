<%@ Page EnableViewState="false" EnableEventValidation="false" Language="C#" AutoEventWireup="true" CodeFile="history.aspx.cs" Inherits="history" MasterPageFile="~/main.master" ResponseEncoding="utf-8" %>

<asp:Content ID="Content1" ContentPlaceHolderID="HeadContent" runat="Server">
    <title>Windows Configuration History</title>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" Runat="Server">

<div style="padding-top:4px;padding-left:4px;">  Showing history <strong><%=(start + 1).ToString() %></strong> to <strong><%=(DsHistory.Rows.Count + start).ToString() %></strong> <%if (start >= reclength) {%><a href="history.aspx?start=<%=(start - reclength).ToString() %>">Previous</a><%} else {%>Previous<%} %> - <%if (DsHistory.Rows.Count == reclength) {%> <a href="history.aspx?start=<%=(start + reclength).ToString() %>">Next</a><%} else {%>Next<%} %> </div>
 <table width="100%" border="0" cellpadding="1" cellspacing="1">
   <%             
    foreach (System.Data.DataRow row in DsHistory.Rows)
    {
        if (oldcomputer != Convert.ToInt32(row["assetid"]))
        {
%>
   <tr>
     <td colspan="2"><table width="100%" border="0" cellspacing="0" cellpadding="1" class="compmenu" style="border-top:1px solid #CCCCCC;border-bottom:1px solid #CCCCCC;margin-bottom:4px;margin-top:4px;">
       <tr>
         <td><img src="<%=LS.General.PathPrefix()%>images/<%=Server.HtmlEncode(row["compimage"].ToString())%>"  />&nbsp;<span class="bigt"><a href="asset.aspx?assetid=<%=row["assetid"]%>" class="clicklink popup" rel="<%=row["assetid"]%>"><% if (row["fqdn"].ToString() != "") { pos = GARTATRO.Strings.InStr(row["fqdn"].ToString(), "."); if (pos != -1) { %><%=Server.HtmlEncode(GARTATRO.Strings.Left(row["fqdn"].ToString(),pos)) %><font color="#999999" size="1"><%=Server.HtmlEncode(GARTATRO.Strings.Mid(row["fqdn"].ToString(),pos))%></font>
                    <%}else {%>
                    <%=Server.HtmlEncode(row["fqdn"].ToString())%>
                    <%}
      }else {%>
      <%=Server.HtmlEncode(row["Assetname"].ToString())%>
      <%}%></a></span></td>
       </tr>
     </table></td>
   </tr>
   <%}
        if (oldhour != (DateTime)row["byhour"] && row["item"].ToString().ToLowerInvariant() != "firstseen")
        {
  %>
   <tr>
     <td colspan="2" class="compmenu" style="border-bottom:1px solid #CCCCCC;margin-bottom:2px;border-top:1px solid #CCCCCC;padding-left:20px;margin-bottom:2px;"><img src="<%=LS.General.PathPrefix()%>images/history10.png" width="10" height="10" vspace="2"  align="absbottom"/> <%=((DateTime)row["byhour"]).ToString(GARTATRO.User.Current().DateFormat.ToString())%> <%=((DateTime)row["byhour"]).ToString("HH")%>h</td>
    </tr>
   <%
       }
   %>
   <tr>
     <td width="10">&nbsp;</td>
     <td>
         <% 

dt.Clear();
switch (row["item"].ToString().ToLowerInvariant())
{
    case "firstseen":
       %>
       <img src="<%=LS.General.PathPrefix()%>images/history.png" width="16" height="16" hspace="2" align="absbottom" /> First added computer at <%=((DateTime)row["lastchanged"]).ToString(GARTATRO.User.Current().DateFormatTime)%>
       <%
      break;

    case "software":
       dt = DB.ExecuteDataset("SELECT tblSoftwareHist.AssetID, tblSoftwareHist.softwareVersion, tblSoftwareHist.Installdate, tblSoftwareHist.Action,tblSoftwareuni.softwarename, tblSoftwareuni.SoftwarePublisher FROM tblSoftwareHist INNER JOIN         tblSoftwareuni ON tblSoftwareHist.softid = tblSoftwareuni.SoftID WHERE(tblSoftwareHist.Trackercode = @trackercode)", DB.NewDBParameter("@trackercode", row["trackercode"]));
       if (dt.Rows.Count > 0) { 
       %>
       <img src="<%=LS.General.PathPrefix()%>images/software.png" hspace="2"  align="absbottom" title="software"/>
       <% if (dt.Rows[0]["action"].ToString() == "1"){ %>
       <img src="<%=LS.General.PathPrefix()%>images/add.png" />
       <%}else{%>
       <img src="<%=LS.General.PathPrefix()%>images/delete.png" />
       <%}%>
       <%=Server.HtmlEncode(dt.Rows[0]["Softwarename"].ToString())%>
       <% if (dt.Rows[0]["softwareversion"].ToString() != ""){ %>
       - <%=Server.HtmlEncode(dt.Rows[0]["softwareversion"].ToString())%>
  <%} if (dt.Rows[0]["softwarepublisher"].ToString() != "") { %>
       - <%=Server.HtmlEncode(dt.Rows[0]["softwarepublisher"].ToString())%>
  <%} if (dt.Rows[0]["installdate"].ToString() != "") { try{%>
       - <%=((DateTime)dt.Rows[0]["installdate"]).ToString(GARTATRO.User.Current().DateFormatTime)%>
    <%}catch{}
   }
           }break;
     case "usersingroup":
       dt = DB.ExecuteDataset("select * from tblusersingrouphist where trackercode=@trackercode",DB.NewDBParameter("@trackercode",row["trackercode"]));
       if (dt.Rows.Count > 0) {%>
  <img src="<%=LS.General.PathPrefix()%>images/useringroups.png" hspace="2"  align="absbottom" title="users in groups"/>
  <%if (dt.Rows[0]["action"].ToString() == "1"){%>
  <img src="<%=LS.General.PathPrefix()%>images/add.png" />
  <%}else{%>
  <img src="<%=LS.General.PathPrefix()%>images/delete.png" />
  <%}%>
<%=Server.HtmlEncode(dt.Rows[0]["domainname"].ToString())%>\<%=Server.HtmlEncode(dt.Rows[0]["username"].ToString())%> from group <%=Server.HtmlEncode(dt.Rows[0]["groupname"].ToString())%>
  <%}break;
    case "quickfixengineering":
       dt = DB.ExecuteDataset("Select tblQuickFixEngineeringhist.AssetID,   tblQuickFixEngineeringuni.Description, tblQuickFixEngineeringuni.HotFixID,   tblQuickFixEngineeringhist.Action From tblQuickFixEngineeringhist Inner Join   tblQuickFixEngineeringuni On tblQuickFixEngineeringhist.QFEID =     tblQuickFixEngineeringuni.QFEID Where tblQuickFixEngineeringhist.Trackercode = @trackercode",DB.NewDBParameter("@trackercode",row["trackercode"]));
       if (dt.Rows.Count > 0) { 
       %>
  <img src="<%=LS.General.PathPrefix()%>images/quickfix.png" hspace="2"  align="absbottom" title="Updates"/>
  <%if (dt.Rows[0]["action"].ToString() == "1"){%>
  <img src="<%=LS.General.PathPrefix()%>images/add.png" />
  <%}else{%>
  <img src="<%=LS.General.PathPrefix()%>images/delete.png" />
  <%}%>
<%=Server.HtmlEncode(dt.Rows[0]["description"].ToString())%>
  <% if (GARTATRO.Strings.InStr(dt.Rows[0]["description"].ToString(), dt.Rows[0]["hotfixid"].ToString()) == -1){%>
<%=Server.HtmlEncode(dt.Rows[0]["hotfixid"].ToString())%>
  <%}
           }break;
case "ieactivex":
       dt = DB.ExecuteDataset("select * from tblieactivexhist where trackercode=@trackercode",DB.NewDBParameter("@trackercode",row["trackercode"]));
       if (dt.Rows.Count > 0) {%>
  <img src="<%=LS.General.PathPrefix()%>images/ieextensions.png" hspace="2"  align="absbottom" title="Active-x controls"/>
  <%if (dt.Rows[0]["action"].ToString() == "1"){%>
  <img src="<%=LS.General.PathPrefix()%>images/add.png" />
  <%}else{%>
  <img src="<%=LS.General.PathPrefix()%>images/delete.png" />
  <%}%>
<%=Server.HtmlEncode(dt.Rows[0]["codebase"].ToString())%>
  <%}break;
case "ieextensions":
       dt = DB.ExecuteDataset("select * from tblIEExtensionshist where trackercode=@trackercode", DB.NewDBParameter("@trackercode", row["trackercode"]));
       if (dt.Rows.Count > 0) { %>
  <img src="<%=LS.General.PathPrefix()%>images/ieextensions.png" hspace="2"  align="absbottom" title="IE Extensions"/>
  <%if (dt.Rows[0]["action"].ToString() == "1"){%>
  <img src="<%=LS.General.PathPrefix()%>images/add.png" />
  <%}else{%>
  <img src="<%=LS.General.PathPrefix()%>images/delete.png" />
  <%}%>
<%=Server.HtmlEncode(dt.Rows[0]["control"].ToString())%> <%=Server.HtmlEncode(dt.Rows[0]["Buttontext"].ToString())%>
  <%}break;
case "autorun":
       dt = DB.ExecuteDataset("SELECT tblAutorunhist.AssetID, tblAutorunhist.Lastchanged, tblAutorunhist.Action,tblAutorunUni.Caption,tblAutorunUni.Command FROM tblAutorunhist INNER JOIN tblAutorunUni ON tblAutorunhist.AutorunUNI = tblAutorunUni.AutorunUNI WHERE  (tblAutorunhist.Trackercode = @trackercode)",DB.NewDBParameter("@trackercode",row["trackercode"]));
       if (dt.Rows.Count > 0) { %>
  <img src="<%=LS.General.PathPrefix()%>images/autorun.png" hspace="2"  align="absbottom" title="Autorun"/>
  <%if (dt.Rows[0]["action"].ToString() == "1"){%>
  <img src="<%=LS.General.PathPrefix()%>images/add.png" />
  <%}else{%>
  <img src="<%=LS.General.PathPrefix()%>images/delete.png" />
  <%}%>
<%=Server.HtmlEncode(dt.Rows[0]["caption"].ToString())%> <%=Server.HtmlEncode(dt.Rows[0]["Command"].ToString())%>
  <%}break;

    case "shares":
       dt = DB.ExecuteDataset("SELECT      tblSharesHist.AssetID, tblSharesHist.Lastchanged, tblSharesHist.Action, tblSharesUni.Caption, tblSharesUni.Name,tblSharesUni.Path, tblSharesUni.Type FROM tblSharesHist INNER JOIN tblSharesUni ON tblSharesHist.ShareUniqueID = tblSharesUni.ShareUniqueID WHERE (tblSharesHist.Trackercode = @trackercode)",DB.NewDBParameter("@trackercode",row["trackercode"]));
       if (dt.Rows.Count > 0) { %>
  <img src="<%=LS.General.PathPrefix()%>images/shares.png" hspace="2"  align="absbottom" title="Shares"/>
  <%if (dt.Rows[0]["action"].ToString() == "1"){%>
  <img src="<%=LS.General.PathPrefix()%>images/add.png" />
  <%}else{%>
  <img src="<%=LS.General.PathPrefix()%>images/delete.png" />
  <%}%>
<%=Server.HtmlEncode(dt.Rows[0]["name"].ToString())%> <%=Server.HtmlEncode(dt.Rows[0]["path"].ToString())%>
  <%}break;
    case "groups":
       dt = DB.ExecuteDataset("SELECT tblGroupUni.Name AS Username, tblGroupsHist.Lastchanged, tblGroupsHist.Action FROM tblGroupsHist INNER JOIN tblGroupUni ON tblGroupsHist.GroupID = tblGroupUni.GroupID WHERE (tblGroupsHist.Trackercode = @trackercode)",DB.NewDBParameter("@trackercode",row["trackercode"]));
       if (dt.Rows.Count > 0) { %>
  <img src="<%=LS.General.PathPrefix()%>images/groups.png" hspace="2"  align="absbottom" title="Groups"/>
  <%if (dt.Rows[0]["action"].ToString() == "1"){%>
  <img src="<%=LS.General.PathPrefix()%>images/add.png" />
  <%}else{%>
  <img src="<%=LS.General.PathPrefix()%>images/delete.png" />
  <%}%>
<%=Server.HtmlEncode(dt.Rows[0]["Username"].ToString())%>
  <%}break;
    case "monitor":
       dt = DB.ExecuteDataset("select * from tblmonitorhist where trackercode=@trackercode",DB.NewDBParameter("@trackercode",row["trackercode"]));
       if (dt.Rows.Count > 0) { %>
  <img src="<%=LS.General.PathPrefix()%>images/monitor.png" hspace="2"  align="absbottom" title="Monitor"/>
  <%if (dt.Rows[0]["action"].ToString() == "1"){%>
  <img src="<%=LS.General.PathPrefix()%>images/add.png" />
  <%}else{%>
  <img src="<%=LS.General.PathPrefix()%>images/delete.png" />
  <%}%>
<%=Server.HtmlEncode(dt.Rows[0]["monitormodel"].ToString())%> <%=Server.HtmlEncode(dt.Rows[0]["monitormanufacturer"].ToString())%>
  <%}break;
    case "idecontroller":
       dt = DB.ExecuteDataset("select * from tblidecontrollerhist where trackercode=@trackercode",DB.NewDBParameter("@trackercode",row["trackercode"]));
       if (dt.Rows.Count > 0) { %>
  <img src="<%=LS.General.PathPrefix()%>images/ide.png" hspace="2"  align="absbottom" title="IDE Controller"/>
  <%if (dt.Rows[0]["action"].ToString() == "1"){%>
  <img src="<%=LS.General.PathPrefix()%>images/add.png" />
  <%}else{%>
  <img src="<%=LS.General.PathPrefix()%>images/delete.png" />
  <%}%>
<%=Server.HtmlEncode(dt.Rows[0]["caption"].ToString())%>
  <%}break;
    case "physicalmemory":
       dt = DB.ExecuteDataset("select * from tblphysicalmemoryhist where trackercode=@trackercode",DB.NewDBParameter("@trackercode",row["trackercode"]));
       if (dt.Rows.Count > 0) { %>
  <img src="<%=LS.General.PathPrefix()%>images/memory.png" hspace="2"  align="absbottom" title="Memory"/>
  <%if (dt.Rows[0]["action"].ToString() == "1"){%>
  <img src="<%=LS.General.PathPrefix()%>images/add.png" />
  <%}else{%>
  <img src="<%=LS.General.PathPrefix()%>images/delete.png" />
  <%}%>
<%=Server.HtmlEncode(dt.Rows[0]["Devicelocator"].ToString())%> <%try {%><%=Math.Truncate(Convert.ToSingle(dt.Rows[0]["Capacity"]) / 1024 / 1024)%> MB<%}catch{}%>
  <%}break;
    case "physicalmemoryarray":
       dt = DB.ExecuteDataset("select * from tblphysicalmemoryarrayhist where trackercode=@trackercode",DB.NewDBParameter("@trackercode",row["trackercode"]));
       if (dt.Rows.Count > 0) { %>
  <img src="<%=LS.General.PathPrefix()%>images/memory.png" hspace="2"  align="absbottom" title="Memory array"/>
  <%if (dt.Rows[0]["action"].ToString() == "1"){%>
  <img src="<%=LS.General.PathPrefix()%>images/add.png" />
  <%}else{%>
  <img src="<%=LS.General.PathPrefix()%>images/delete.png" />
  <%}%>
       Devices: <%=Server.HtmlEncode(dt.Rows[0]["Memorydevices"].ToString())%> - <%try {%>MaxCapacity: <%=Math.Truncate(Convert.ToSingle(dt.Rows[0]["MaxCapacity"]) / 1024 / 1024)%> MB<%}catch{}%>
  <%}break;
    case "iebho":
       dt = DB.ExecuteDataset("select * from tblIEbhohist where trackercode=@trackercode",DB.NewDBParameter("@trackercode",row["trackercode"]));
       if (dt.Rows.Count > 0) { %>
  <img src="<%=LS.General.PathPrefix()%>images/activex.png" hspace="2"  align="absbottom" title="BHO"/>
  <%if (dt.Rows[0]["action"].ToString() == "1"){%>
  <img src="<%=LS.General.PathPrefix()%>images/add.png" />
  <%}else{%>
  <img src="<%=LS.General.PathPrefix()%>images/delete.png" />
  <%}%>
<%=Server.HtmlEncode(dt.Rows[0]["control"].ToString())%>
  <%}break;
    case "iebars":
       dt = DB.ExecuteDataset("select * from tblIEbarshist where trackercode=@trackercode",DB.NewDBParameter("@trackercode",row["trackercode"]));
       if (dt.Rows.Count > 0) { %>
  <img src="<%=LS.General.PathPrefix()%>images/activex.png" hspace="2"  align="absbottom" title="IEBAR"/>
  <%if (dt.Rows[0]["action"].ToString() == "1"){%>
  <img src="<%=LS.General.PathPrefix()%>images/add.png" />
  <%}else{%>
  <img src="<%=LS.General.PathPrefix()%>images/delete.png" />
  <%}%>
<%=Server.HtmlEncode(dt.Rows[0]["control"].ToString())%>
  <%}break;
default:%>
       ELSE <%=Server.HtmlEncode(row["item"].ToString())%> <%=Server.HtmlEncode(row["trackercode"].ToString())%> <%=Server.HtmlEncode(row["lastchanged"].ToString())%>
  <%break;}// end case %></td>
    </tr>
   <%
       oldhour = (DateTime)row["byhour"];
       oldcomputer = Convert.ToInt32(row["assetid"]);
   }%>
 </table>
</asp:Content>
