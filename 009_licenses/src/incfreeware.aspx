<%@ Page Language="C#" EnableViewState="false" EnableEventValidation="false" %>
<%-- Included by freeware.aspx: the edition the console runs under. --%>
<p id="freeware">This feature needs a license. The console runs as the <%: GARTATRO.User.Current().License.Edition %> edition (<%: GARTATRO.User.Current().License.Status %>).</p>
