<%@ Page Language="C#" EnableViewState="false" EnableEventValidation="false" ResponseEncoding="utf-8" %>
<!DOCTYPE html>
<html>
<head>
    <title><%= HttpUtility.HtmlEncode(GARTATRO.Tr.Do("First run")) %></title>
    <script src="<%= ResolveUrl("~/js/jquery-1.9.1.min.js") %>" type="text/javascript"></script>
    <script src="<%= ResolveUrl("~/js/FirstRun.js.aspx") %>" type="text/javascript"></script>
</head>
<body>
    <div id="FirstRunDialog"></div>
</body>
</html>
