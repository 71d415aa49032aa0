<%@ Application Inherits="ASP.global_asax" %>
