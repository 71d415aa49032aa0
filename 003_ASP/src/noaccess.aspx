<%@ Page Language="C#" EnableViewState="false" EnableEventValidation="false" ResponseEncoding="utf-8" %>
<!DOCTYPE html>
<html>
<head>
    <title><%= HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Access denied")) %></title>
</head>
<body>
    <h2><%= HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Access denied")) %></h2>
    <% if (Request["nowebsiteaccess"] == "true") { %>
    <p><%= HttpUtility.HtmlEncode(GARTATRO.Tr.Do("You have no access to this website.")) %></p>
    <% } else { %>
    <p><%= HttpUtility.HtmlEncode(GARTATRO.Tr.Do("You need this permission: {0}", Request["permission"] ?? Request["permissions"])) %></p>
    <% } %>
</body>
</html>
