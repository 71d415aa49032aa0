<%@ Page Language="C#" AutoEventWireup="true" Inherits="GARTATRO.NoViewStatePage" EnableViewState="false" EnableEventValidation="false" ResponseEncoding="utf-8" %>
<%@ Import Namespace="System.Linq" %>
<%@ Import Namespace="System.Text.RegularExpressions" %>
<%-- The text of article kbid, as the knowledgebase page frames it; its cid: images are the article's files (getkbfile). --%>
<% var article = GARTATRO.Controllers.KBArticleController.FullTextSearchKBArticles(null, 1, 0).KBArticles.Values.FirstOrDefault(a => a.KBArticleID.ToString() == Request["kbid"]); %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /></head>
<body>
<% if (article != null) { %><%= Regex.Replace(article.Message, "src=\"cid:([^\"]*)\"", m => "src=\"" + GARTATRO.General.PathPrefix() + "Knowledgebase/KnowledgebasePageActions.aspx?action=getkbfile&amp;file=" + HttpUtility.UrlEncode(m.Groups[1].Value) + "\"") %><% } %>
</body>
</html>
