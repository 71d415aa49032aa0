<%@ Application Inherits="ASP.global_asax" ClassName="console_global" %>
