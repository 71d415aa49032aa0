<%@ Page Language="C#" AutoEventWireup="true" CodeFile="DashBoard.aspx.cs" Inherits="DashBoard" ContentType="text/html" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>
<%
    Response.CacheControl = "no-cache";
    Response.AddHeader("Pragma", "no-cache");
    Response.Expires = -1;
    GARTATRO.User.Current().CheckRoleRedirect(GARTATRO.Enums.Permission.Reports);
%>
<div class="dragbox-content">
    <div class="editpanel" style="display: none">
        <form>
        </form>
        <form id="WidgetForm" runat="server" target="frmwidget">
        Page:
        <asp:DropDownList ID="SelectPage" runat="server" DataTextField="pagename" DataValueField="pageid">
        </asp:DropDownList>
        <br />
        <br class="clear" />
        <asp:Button ID="save" runat="server" CssClass="widgetssavebutton" EnableViewState="false" />
        </form>
    </div>
    <table border="0" cellpadding="0" cellspacing="0" width="100%">
        <%
            bool failed;
            string priority = "0";
            int total = 0;
            foreach (System.Data.DataRow rw in dsreports.Rows)
            {
                if (priority != rw["priority"].ToString())
                {
                    priority = rw["priority"].ToString();
        %>
        <tr>
            <td colspan="6">
                <table border="0" cellspacing="0" cellpadding="0" width="100%">
                    <% switch (Convert.ToInt32(rw["priority"]))
                       {
                           case 1: %>High priority<% break;
                           case 2: %>Important<% break;
                           case 3: %>Informational<% break;
                       } %><%
                }
        %>
        <tr id="rep_<%= HttpUtility.HtmlEncode(rw["HomepageQuery"].ToString()) %>">
            <%
                total = 0;
                failed = false;
                try
                {
                    total = (int)rw["Total"];
                    if (total == -1)
                    {
                        throw new Exception("Error while opening report");
                    }
                }
                catch
                {
                    failed = true;
                }
                if (!failed)
                {
                    if ((bool)rw["showcolor"])
                    {
                        if (total == 0)
                        {
            %>
            <td width="10">
                <img src="<%= LS.General.PathPrefix() %>images/ok.png" width="10" height="10" hspace="4" align="absbottom" />
            </td>
            <td>
                <a class="disabled" href="report.aspx?det=<%= HttpUtility.UrlEncode(rw["HomepageQuery"].ToString()) %>&amp;title=<%= HttpUtility.UrlEncode(rw["HomepageTitle"].ToString()) %>">
                    <%= HttpUtility.HtmlEncode(rw["HomepageTitle"]) %>
                </a><span class="lg">(0)</span>
            </td>
            <%
                        }
                        else
                        {
            %>
            <td width="10">
                <img src="<%= LS.General.PathPrefix() %>images/nok.png" width="10" height="10" hspace="4"
                    align="absbottom" />
            </td>
            <td>
                <a href="report.aspx?det=<%= HttpUtility.UrlEncode(rw["HomepageQuery"].ToString()) %>&amp;title=<%= HttpUtility.UrlEncode(rw["HomepageTitle"].ToString()) %>"
                    class="errorr">
                    <%= HttpUtility.HtmlEncode(rw["HomepageTitle"]) %></a> <span class="lg">(<%= total %>)</span>
            </td>
            <%
                        }
                    }
                    else
                    {
            %>
            <td width="10">
                <img src="<%= LS.General.PathPrefix() %>images/button.gif" width="10" height="10" align="absbottom"
                    hspace="4" />
            </td>
            <td>
                <%
                        if (total == 0)
                        {
                %>
                <a class="disabled" href="report.aspx?det=<%= HttpUtility.UrlEncode(rw["HomepageQuery"].ToString()) %>&amp;title=<%= HttpUtility.UrlEncode(rw["HomepageTitle"].ToString()) %>">
                    <%= HttpUtility.HtmlEncode(rw["HomepageTitle"]) %></a> <span class="lg">(<%= total %>)</span>
                <%
                        }
                        else
                        {
                %>
                <a href="report.aspx?det=<%= HttpUtility.UrlEncode(rw["HomepageQuery"].ToString()) %>&amp;title=<%= HttpUtility.UrlEncode(rw["HomepageTitle"].ToString()) %>">
                    <%= HttpUtility.HtmlEncode(rw["HomepageTitle"]) %></a> <span class="lg">(<%= total %>)</span>
                <%
                        }
                %>
            </td>
            <%
                    }
                }
                else
                {
            %>
            <td width="10">
                <img src="<%= LS.General.PathPrefix() %>images/nok.png" width="10" height="10" align="absbottom"
                    hspace="4" />
            </td>
            <td>
                <a class="errorr disabled" href="report.aspx?det=<%= HttpUtility.UrlEncode(rw["HomepageQuery"].ToString()) %>&amp;title=<%= HttpUtility.UrlEncode(rw["HomepageTitle"].ToString()) %>">
                    ##ERROR: Cannot open report
                    <%= HttpUtility.HtmlEncode(rw["Homepagetitle"]) %></a> <span class="lg"></span>
            </td>
            <%
                }
            %>
        </tr>
        <%
            }
        %>
    </table>
    <% if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Configuration)) { %><div style="float: right">
          <a href="<%= LS.General.PathPrefix() %>configuration/Dashboard/" class="sml">config</a></div>
    <% } %>
</div>
<style type="text/css">
    a.disabled
    {
        color: grey;
    }
    
    a.errorr
    {
        color: red;
    }
    a.errorr:hover
    {
        color: red;
    }
</style>
<script type="text/javascript">
    $('#WTitle<%= TabControlID %>', window.top.document).text(" Alert Report: <%= HttpUtility.HtmlEncode(SelectPage.SelectedItem.ToString()) %>");
    //update totals
    $.get("<%= LS.General.PathPrefix() %>Widgets/widgetactions.aspx?action=getreporttotal&page=<%= HttpUtility.HtmlEncode(State.Element("SelectPage").Value) %>", function (data) {

        var json = $.parseJSON(data);

        $(json.AddedRows).each(function() {
            //rep_
            var row = $("#drbox<%= TabControlID %> #rep_" + this[0]);
            row.find("span.lg").text("(" + this[1] + ")");
        });
    });
</script>
