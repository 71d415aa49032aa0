<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Securityadvisory2.aspx.cs" Inherits="Widgets_securityadvisory" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>
<%
    Response.CacheControl = "no-cache";
    Response.AddHeader("Pragma", "no-cache");
    Response.Expires = -1;
%>
<div class="dragbox-content" style="padding:2px;">

    <div id="RSSfeed<%= TabControlID %>">
    </div>
    
        <%= AutoRefresh(7200) %><%= HttpUtility.HtmlEncode(MyCount) %>&format=json&env=store%3A%2F%2Fdatatables.org%2Falltableswithkeys";
      $.getJSON(gurl, function(data) {
          if (!data.query || !data.query.results) {
              $("#RSSfeed<%= TabControlID %>").append('<span style="color:Red;">There was an error loading this feed.</span>');
          } else {
              var feeds = data.query.results.rss.channel;
              if (!feeds) {
                  $("#RSSfeed<%= TabControlID %>").html('There was an error loading this feed.');
              } else {

               

                  var cnt = feeds.item.length;
                  if (cnt > <%= MyCount %>) {
                      cnt = <%= MyCount %>;
                  }
                  var widgettitle = feeds.title;
                  $('#WTitle<%= TabControlID %><%= TabControlID %>", window.top.document).append(html);

              }
          }
      });
