<%@ Page Title="" Language="C#" MasterPageFile="~/helpdesk/helpdesk.master" AutoEventWireup="true" 
    CodeFile="Default.aspx.cs" Inherits="Knowledgebase" ResponseEncoding="utf-8" 
    EnableViewState="false" EnableEventValidation="false" %>

<asp:Content ID="head" ContentPlaceHolderID="helpdeskhead" runat="server">
    <script src="<%= General.PathPrefix()%>js/lightbox.js?<%: General.GetWebversion() %>"></script>
    <link href="<%= General.PathPrefix()%>css/lightbox.css?<%: General.GetWebversion() %>" rel="stylesheet" />
    <title>
        <% if (Request["kbid"] != null)
           { %><%= kbData.Values.First().GetNameTranslation() + " - " %>
        <% }
           else if (Request["catid"] != null)
           { %><%= KBCategoryController.GetCachedKbCategory(int.Parse(Request["catid"])).GetNameTranslation() + " - " %>
        <% } %><%= Tr.Do("Knowledgebase") %>
    </title>
    <link rel="shortcut icon" href="<%= ResolveUrl("~/images/cards-stack.png") %>" type="image/png" />
    <link href="<%= General.PathPrefix() %>css/Knowledgebase.css.aspx?<%: General.GetWebversion() %>" rel="stylesheet" type="text/css"/>
    <style type="text/css">
        #hdMenuLeft 
        {
            <% if (User.Current().IsInRole(Permission.Agent) || hdlook["customheader"].FixDbNull<bool>() == false)
               { %>
                top: 102px;
	        <% }
               else
               { %>
                top: 135px; 
            <% } %>        
        }
   
        #MainContent_hdmenubar 
        {
            <% if (User.Current().IsInRole(Permission.Agent) || hdlook["customheader"].FixDbNull<bool>() == true)
               { %>
                top: 70px;
	        <% }
               else
               { %>
                top: 38px; 
            <% } %> 
        }

        #fastactionsbar 
        {
            <% if (User.Current().IsInRole(Permission.Agent) || hdlook["customheader"].FixDbNull<bool>() == false)
               { %>
                top: 66px;
	        <% }
               else
               { %>
                top: 98px; 
            <% } %>
        }
        
        .kbPostB, .kbPost 
        {
            <% if(Request["catid"] != null && kbcategories.ContainsKey(int.Parse(Request["catid"].ToString()))) { %>
                border: groove 1px <%= kbcategories[int.Parse(Request["catid"].ToString())].Color%>;
            <% } %>
        }
        
        #kbcontainer 
        {
            <% if (!User.Current().IsInRole(Permission.Agent) && ((System.Data.DataTable)Application["hdlook"]).Rows[0]["customheader"].FixDbNull<bool>() == true)
               { %>
                margin-top: 50px;   
            <% } %>
        }
    </style>
    <script type="text/javascript">
        $(function () {

            <% if (Request["tickart"] != null && User.Current().IsInRole(Permission.AddAndModifyKBArticles))
               { %>
            if($('#kbcategoriesleft tr').length < 2) CustomAlert('<% = Tr.Do("There are no categories yet", true) %>!', 'Error', 'error');
            else {
                $.ui.dialog.prototype._focusTabbable = function(){};
                StandardDialog('<% = General.PathPrefix() %>Knowledgebase/KnowledgebasePageActions.aspx?action=addknowledgebytick&tick=<%= HttpUtility.HtmlEncode(Request["tickart"]) %>', '<% = Tr.Do("Add article", true) %>', function (data) {
                    var dat = JSON.parse(data);
                    if (dat.Error == false) {
                        refreshKBAmounts();
                        window.location = '<%= General.PathPrefix() %>Knowledgebase/Default.aspx?kbid=' + dat.ArticleID + '&new=1';
                    }
                });
            }
            <% } %>

            $(window).trigger('resize');
            
            <% if (Request["new"] != null && Request["new"] == "1")
               { %>
            $('#addknowledge').trigger('click');
            <% } %>
            
            <% if (Request["srch"] != null && Session["kbsrch"] != null)
               { %>
            $('#kbtitle').html('<% = HttpUtility.HtmlEncode(Tr.Do("Search", true)) %>: <span style="font-weight: normal;"><%= HttpUtility.UrlDecode(Session["kbsrch"].ToString()) %></span>');
            <% } 
            else if (Request["catid"] != null && Request["catid"] != "0")
            { %> 
            $('#kbtitle').html('<a href = "<%= General.PathPrefix() %>Knowledgebase/Default.aspx" style="font-weight: normal;">' +
                '<div style="float: left;margin-right: 3px;"><% = Tr.Do("All categories", true) %></div>' +
                '<div style="margin-right: 5px; float: left; margin-top: -1px;"> &#187;</div></a>' +
                '<div style ="margin-left: 5px; float: left;"><%= HttpUtility.HtmlEncode(KBCategoryController.GetCachedKbCategory(int.Parse(Request["catid"])).GetNameTranslation()) %></div>');
            $('#kbcategoriesleft tr[data-catid="<%= Request["catid"] %>"]').attr('class', 'active');
            <% }
            else if (Request["kbid"] != null)
            { %> 
            $('#kbtitle').html('<a href = "<%= General.PathPrefix() %>Knowledgebase/Default.aspx" style="font-weight: normal;">' + 
                '<div style="float: left;margin-right: 3px;"><% = Tr.Do("All categories", true)%></div>' +
                '<div style="margin-right: 5px;  float: left; margin-top: -1px;"> &#187;</div></a>' +
                '<a href = "<%= General.PathPrefix() %>Knowledgebase/Default.aspx?catid=<%= HttpUtility.HtmlEncode(kbData.First().Value.Category.KBCatergoryID) %>" style="font-weight: normal; float: left;">' +
                '<div style="float: left;margin-right: 3px;"><%= HttpUtility.HtmlEncode(kbData.First().Value.Category.GetNameTranslation()) %></div></a>');
           <% }
            else { %>
            $('#kbtitle').html('<% = HttpUtility.HtmlEncode(Tr.Do("All categories", true)) %>');
            $('#kbcategoriesleft tr[data-catid="0"]').attr('class', 'active');
            <% }
               if (Request["kbid"] != null && User.Current().IsAgent() && User.Current().IsInRole(Permission.AddAndModifyKBArticles) && ((Dictionary<int, bool>)Session["kbcategories"])[kbData.First().Value.Category.KBCatergoryID])
            { %>
                var kbeditlinks = '<a data-id="<%= HttpUtility.HtmlEncode(Request["kbid"]) %>" class="btn" style="font-weight: normal; margin-left: 30px; margin-top: -4px;" href="#" id="editkbarticle"><img src="<%= General.PathPrefix() %>images/edit.png" align="absbottom" width="16" height="16"/>&nbsp;<%= Strings.UCaseFirst(Tr.Do("Edit", true)) %></a>';
                <% if (((Dictionary<int, LanguageModel>)CacheController.GetFromCache(CacheItem.Languages)).Count() > 1)
                { %>
                    kbeditlinks += '<a data-id="<%= HttpUtility.HtmlEncode(Request["kbid"]) %>" class="btn" style="font-weight: normal; margin-left: 15px; margin-top: -4px;" href="#" id="editkblang"><img src="<%= General.PathPrefix() %>images/translate.png" align="absbottom" width="16" height="16"/>&nbsp;<%= Strings.UCaseFirst(Tr.Do("Other languages", true)) %></a>';
                <% } %>
                $('#kbtitle').html(kbeditlinks + '<a data-id="<%= HttpUtility.HtmlEncode(Request["kbid"]) %>" class="btn" style="font-weight: normal; margin-left: 15px; margin-top: -4px;" href="#" id="delkbarticle"><img src="<%= General.PathPrefix() %>images/delete16.png" align="absbottom" width="16" height="16"/>&nbsp;<%= Strings.UCaseFirst(Tr.Do("Delete", true)) %></a>');
            <% } %>

            $('.ui-dialog-overlay').live('click', function () { $(this).parent().remove(); $('#progressdialog').hide(); refreshKBAmounts(); });

            $('#kbcategoriesleft tr').click(function () {
                window.location = '<%= General.PathPrefix() %>Knowledgebase/Default.aspx?catid=' + $(this).attr('data-catid');
            });

            $('#kbsearchbutton').click(function () {
                var srch = $.trim($('#kbsearch').val());
                if (srch.length > 0 && srch.length < 3) CustomAlert('<% = Tr.Do("Too short", true) %>!', 'Error', 'error');
                else if (srch.length == 0) window.location = '<%= General.PathPrefix() %>Knowledgebase/Default.aspx';
                else window.location = '<%= General.PathPrefix() %>Knowledgebase/Default.aspx?srch=' + encodeURIComponent(srch);
            });

            $('#addknowledge').click(function () {
                if ($('#kbcategoriesleft tr').length < 2) CustomAlert('<% = Tr.Do("There are no categories yet", true) %>!', 'Error', 'error');
                else {
                    $.ui.dialog.prototype._focusTabbable = function(){};
                    StandardDialog('<% = General.PathPrefix() %>Knowledgebase/KnowledgebasePageActions.aspx?action=addknowledge&catid=<%= Request["catid"] ?? (Request["kbid"] != null ? kbData.First().Value.Category.KBCatergoryID.ToString() : "") %>', '<% = Tr.Do("Add article", true) %>', function (data) {
                        var dat = JSON.parse(data);
                        if (dat.Error == false) {
                            refreshKBAmounts();
                            window.location = '<%= General.PathPrefix() %>Knowledgebase/Default.aspx?kbid=' + dat.ArticleID + '&new=1';
                        }
                    });
                }
            });

            $('#editkblang').click(function () {
                StandardDialog('<% = General.PathPrefix() %>Knowledgebase/KnowledgebasePageActions.aspx?action=editkblang&id=' + $(this).attr('data-id'), '<% = Tr.Do("Alter language data", true)%>', function (data) {
                    var dat = JSON.parse(data);

                    if (dat.Error == false) {
                        refreshKBAmounts();
                        window.location.reload();
                    }
                });
            });

            $('#editkbarticle').click(function () {
                StandardDialog('<% = General.PathPrefix() %>Knowledgebase/KnowledgebasePageActions.aspx?action=editkb&id=' + $(this).attr('data-id'), $.trim($(this).text()), function (data) {
                    var dat = JSON.parse(data);

                    if (dat.Error == false) {
                        refreshKBAmounts();
                        window.location = 'Default.aspx?kbid=' + dat.ArticleID;
                    }
                });
            });

            $('#delkbarticle').click(function () {
                var articleid = $(this).attr('data-id');
                CustomConfirm('<% = Tr.Do("Are you sure you want to delete this article", true)%>?', function (data) {
                if (data) {
                    $.post('<% = General.PathPrefix() %>Knowledgebase/KnowledgebasePageActions.aspx', {
                        'action': 'delarticle',
                        'articleid': articleid
                    }, function (data) {
                        dat = JSON.parse(data);
                        if (dat.Error == false) {
                            refreshKBAmounts();
                            window.location = '<%= General.PathPrefix() %>Knowledgebase/Default.aspx?catid=' + dat.CatID;
                        }
                    });
                }
                });
            });

            $('#addkbcategory').click(function () {
                StandardDialog('<% = General.PathPrefix() %>Knowledgebase/KnowledgebasePageActions.aspx?action=addkbcategory', 'Add category', function (data) {
                    var dat = JSON.parse(data);
                    if (dat.Error == false) {
                        window.location.reload();
                    }                    
                });
            });

            $('#removekbcategory').click(function () {
                if (confirm('Are you sure you want to delete this category?')) {
                    $.post('<% = General.PathPrefix() %>Knowledgebase/KnowledgebasePageActions.aspx', {
                        'action': 'delkbcategory',
                        'itemid': $('#kbcategoriesleft tr.active').attr('data-catid')
                    }, function (data) {
                        dat = JSON.parse(data);
                        if (dat.Error == false) {
                            window.location = '<%= General.PathPrefix() %>Knowledgebase/Default.aspx';
                        }
                        else CustomAlert(dat.ErrorMessage, 'Error', 'error');
                    });
                }
            });

            $('#editkbcategory').click(function () {
                StandardDialog('<% = General.PathPrefix() %>Knowledgebase/KnowledgebasePageActions.aspx?action=editkbcategory&id=' + $('#kbcategoriesleft tr.active').attr('data-catid'), 'Edit category', function (data) {
                    var dat = JSON.parse(data);
                    if (dat.Error == false) {
                        window.location.reload();
                    }
                });
            });
        });
    </script>
</asp:Content>
<asp:Content ID="content" ContentPlaceHolderID="helpdeskcontent" runat="server">

        <div id="progressdialog" title="Please wait...">
            <div style="margin-left: auto; margin-right: auto; text-align: center; height: 24px; line-height: 24px;">
                <img src='<%= General.PathPrefix() %>images/loading.gif' width="24" height="24"/><div style='float:left;'>Processing ...</div></div>


        <div id="kbcontent" style="margin: <% if (!User.Current().IsInRole(Permission.Agent) && ((System.Data.DataTable)Application["hdlook"]).Rows[0]["customheader"].FixDbNull<bool>() == true)
                                               { %>50<% }
                                               else { %>25<% } %>px;">
            <% object dlock;
               if (Request["srch"] != null)
               { 
                   if (kbData.Values.Count == 0)
                   {%>
                    <p><%= HttpUtility.HtmlEncode(Tr.Do("No articles matched your search")) %>.</p>
                <%} %>
                <table style="margin-top: 10px;">
                      <% foreach (KBArticle kbart in kbData.Values)
                         { %>
                        <tr class="kbPost" style="width: 95%;">
                            <td>
                                <a href="<%= General.PathPrefix() %>Knowledgebase/Default.aspx?kbid=<%= kbart.KBArticleID %>" class="kblink"><%= (kbart.HighlightName == "" || kbart.HighlightName == "......")? kbart.Name : kbart.HighlightName%></a>
                                <p><%= (kbart.Highlight == "" || kbart.Highlight == "......")? kbart.Message.Length > 100 ? kbart.Message.Substring(0, 100) + "..." : kbart.Message : kbart.Highlight %></p>
                            </td>
                        </tr>
                    <% } %>
                </table>
            <% }
                   else if (Request["catid"] != null)
                   { 
                       if (kbData.Values.Count == 0) { %>
                    <p>No articles for this category yet.</p>
                <% }%>
                <table style="margin-top: 10px;">
                    <% lock (dlock = CacheController.GetFromCache(CacheItem.BaseKbArticles))
                       {
                           foreach (var x in KBArticleController.GetClonedCachedArticles().AsEnumerable().Where(row => row.Value.Category.KBCatergoryID == int.Parse(Request["catid"])).ToDictionary(row => row.Key, row => row.Value).Values)
                           { %>
                            <tr class="kbPostB">
                                <td style="width: 310px;">
                                    <a href="<%= General.PathPrefix() %>Knowledgebase/Default.aspx?kbid=<%= x.KBArticleID %>" style="float: left; width: 310px; margin-top: -2px; *margin-top: 5px; overflow: hidden; text-overflow: ellipsis; word-wrap: normal;" class="kblink" title="<%= HttpUtility.HtmlEncode(x.GetNameTranslation()) %>"><strong style="white-space: nowrap;"><%= HttpUtility.HtmlEncode(x.GetNameTranslation()) %></strong></a>
                                    <p><%= x.Added.ToString("dd MMMM yyyy", CultureInfo.CreateSpecificCulture(User.Current().LanguageCulture)) %></p>
                                </td>
                            </tr>
                        <% }
                       }%>
                </table>
            <% }
                   else if (Request["kbid"] != null)
                   { %>
                <div id="kbcontainer">
                    <h1 style="font-weight: bold; font-size: 20px; margin-top: 0px;" id="kbheader"><%= HttpUtility.HtmlEncode(kbData.Values.First().GetNameTranslation()) %></h1>
                    <% if (files.Length > 0 && (bool)((System.Data.DataTable)Application["hdsetup"]).Rows[0]["kbattachmentstop"])
                       { %>
                                <div style="font-weight: bold; font-size: 12px">
                                    <div>
                                        <div>
                                            Files
                                        </div>
                                        <hr class="datasplitter"/>
                                        <div class="kbAttachments">
                                    <% foreach (FileInfo file in files)
                                       { %>
                                        <div style="height: 20px; margin-right: 20px;">
                                                <a href="<%= ResolveUrl("~/") %>Knowledgebase/KnowledgebasePageActions.aspx?action=getkbfile&file=<%= HttpUtility.UrlEncode(file.Name) %>" <% if (General.GetIcon(file.Name) == "picture.png") { %>rel="lightbox"<% } %>>
                                            <img align="absbottom" src="<%= General.PathPrefix() %>images/<%= HttpUtility.HtmlEncode(General.GetIcon(file.Name)) %>" alt="" width="16" height="16" />
                                            <%= file.Name.Substring(Request["kbid"].Length + 1, file.Name.Length - Request["kbid"].Length - 1) %></a>
                                        </div>
                                    <% } %>
                                </div>
                                <hr class="datasplitter"/>
                            </div>
                        </div>
                        <br class="clear"/>
                    <% } %>
                    <div id="kbmessage" style="margin: 15px;">
                        <iframe id="kbmessageiframe" scrolling="no" frameBorder="0" src="<%= General.PathPrefix() %>Knowledgebase/KBArticle.aspx?kbid=<%= HttpUtility.HtmlEncode(Request["kbid"]) %>" style="width: 100% height: 100%;"></iframe>
                    </div>
                    <% if (files.Length > 0 && (bool)((System.Data.DataTable)Application["hdsetup"]).Rows[0]["kbattachmentstop"] == false)
                       { %>
                            <div style="font-weight: bold; font-size: 12px">
                                <div>
                                    <div>
                                        Files
                                    </div>
                                    <hr class="datasplitter"/>
                                    <div class="kbAttachments">
                                    <% foreach (FileInfo file in files)
                                       { %>
                                        <div style="height: 20px; margin-right: 20px;">
                                                <a href="<%= ResolveUrl("~/") %>Knowledgebase/KnowledgebasePageActions.aspx?action=getkbfile&file=<%= HttpUtility.UrlEncode(file.Name) %>" <% if (General.GetIcon(file.Name) == "picture.png") { %>rel="lightbox"<% } %>>
                                            <img align="absbottom" src="<%= General.PathPrefix() %>images/<%= HttpUtility.HtmlEncode(General.GetIcon(file.Name)) %>" alt="" width="16" height="16" />
                                            <%= HttpUtility.HtmlEncode(file.Name.Substring(Request["kbid"].Length + 1, file.Name.Length - Request["kbid"].Length - 1)) %></a>
                                        </div>
                                    <% } %>
                                </div> 
                            </div>
                        </div>
                    <% } %>
                    <div id="attachmentdisplay" style="position: fixed; display: none; border: solid 1px grey; padding: 1px; background-color: white; box-shadow: 3px 3px 6px #BBBBBB;">
                        <img alt="" src="<%= General.PathPrefix() %>img/spinner.gif" width="32" height="32"/>
                    </div>
                </div>
            <% }
            else { %>
                <table id="kbcategories"><tr><td style="height: 55px;"></td></tr></table>
                <table style ="margin-right: auto; margin-left: auto;">
                    <tr>
                      <td>
                           <table style ="margin-right: auto; margin-left: auto;">
                            <tr>
                              <td>
                                  <div id="kbcategoriescontent">
                                    <% lock (dlock = CacheController.GetFromCache(CacheItem.KbCategories))
                                       {
                                           foreach (KBCategory category in kbcategories.Values)
                                           { %>
                                        <div class="kbCategoriesItem" style="border: solid 1px <%= category.Color %>;">
                                            <% Color clr = ColorTranslator.FromHtml(category.Color);
                                               float[] clr1 = { ((255 - clr.R) * 0.2f) + clr.R, ((255 - clr.G) * 0.2f) + clr.G, ((255 - clr.B) * 0.3f) + clr.B, ((255 - clr.R) * -0.1f) + clr.R, ((255 - clr.G) * -0.1f) + clr.G, ((255 - clr.B) * -0.1f) + clr.B, ((255 - clr.R) * 0.3f) + clr.R, ((255 - clr.G) * 0.3f) + clr.G, ((255 - clr.B) * 0.3f) + clr.B, }; %>
                                            <h3 class="kbCategoriesTitle" style="background-color: <%= category.Color %>; background:linear-gradient(to bottom, <%= string.Format("#{0:X2}{1:X2}{2:X2}", (int)clr1[0], (int)clr1[1], (int)clr1[2]) %> 5%, <%=HttpUtility.HtmlEncode(category.Color) %> 100%); box-shadow: 1px 1px 5px #ddd, inset 0px 1px 0px 0px <%= string.Format("#{0:X2}{1:X2}{2:X2}", (int)clr1[6], (int)clr1[7], (int)clr1[8])%>; text-shadow:0px 1px 0px <%=  string.Format("#{0:X2}{1:X2}{2:X2}", (int)clr1[6], (int)clr1[7], (int)clr1[8])%>; padding: 5px;">
                                                <a href="<%= General.PathPrefix() %>Knowledgebase/Default.aspx?catid=<%= category.KBCatergoryID %>" class="catlink">
                                                    <span><%= category.GetNameTranslation() %></span>
                                                    <span class="kbCategoryAmount">(<%= category.ArticleCount %>)</span>
                                                    <span>&#187;</span>
                                                </a>
                                            </h3>
                                            <% lock (dlock = CacheController.GetFromCache(CacheItem.BaseKbArticles))
                                               {
                                                   var cat = KBArticleController.GetClonedCachedArticles().AsEnumerable().Where(row => row.Value.Category.KBCatergoryID == category.KBCatergoryID).ToDictionary(row => row.Key, row => row.Value);%>
                                            <table>
                                               <% foreach (var x in cat.Take(maxkbarticles))
                                                  { %>
                                                    <tr class="kbPost">
                                                        <td><a href="<%= General.PathPrefix() %>Knowledgebase/Default.aspx?kbid=<%= x.Value.KBArticleID %>" class="kblink"><%= HttpUtility.HtmlEncode(x.Value.GetNameTranslation()) %></a></td>
                                                    </tr>
                                               <% } %>
                                              
                                            </table>
                                            <% if (cat.Values.Count > maxkbarticles)
                                                   { %>
                                                <a style="font-size: 11px; float: right; margin-bottom: -4px; margin-right: 5px;" href="<%= General.PathPrefix() %>Knowledgebase/Default.aspx?catid=<%= category.KBCatergoryID %>"><%= Tr.Do("More") %>...</a>
                                            <% }
                                                    } %>
                                        </div>
                                    <% }
                                       }%>
                                </div>
                            </td>
                          </tr>
                        </table>
                    </td></tr>
                </table>
            <% } %>
            <a id="goup" class="arrow-up" onclick="$('html, body').animate({scrollTop:0}, 'slow');"><img src='<%= General.PathPrefix() %>images/arrow-up.png' alt="" /><a/>
            <a id="goup" rel="noreferrer" href="http://www.helpdesk-vendor.example/support/helpdesk.aspx" target="_blank" class="lsbadge" style="position: absolute; bottom: 0; right: 0px;"><img src='<%= General.PathPrefix() %>images/p1.png' width="32" height="32"></a></div></div></div></div>
</asp:Content>
