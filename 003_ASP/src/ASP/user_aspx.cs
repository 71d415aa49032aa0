/*
 * Renders the detail page for one directory user as HTML. The page shows the user's attributes,
 * the actions allowed to the signed-in user, picture, helpdesk fields, tickets, direct reports,
 * logon computers, groups and asset relations; an edit mode turns the helpdesk fields and
 * relations into form inputs. The constructor and FrameworkInitialize register two content
 * templates with main.master. Each template installs a render delegate that writes markup straight
 * to the HtmlTextWriter, interleaving literal strings, slices of one shared UTF-8 string resource,
 * and values read from inherited fields such as dsuser, hduserdata, tickets and editing. Those
 * fields must be filled before rendering, and dsuser must hold at least one row.
 */
namespace ASP {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.IO;
    using System.Data;
    using System.Data.Sql;
    using System.Drawing.Imaging;
    using GARTATRO;
    using GARTATRO.WS;
    using GARTATRO;
    using GARTATRO.WS;

    
    /// <summary>
    /// Page handler for ~/user.aspx that extends `user`. It reads that class's tables and flags
    /// only while rendering. The static fields below are filled by the first instance and shared by
    /// all later ones. Several render steps index dsuser.Rows[0] without a count check, so an empty
    /// dsuser throws during rendering rather than producing a partial page.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class user_aspx : user, System.Web.IHttpHandler {
        
        /// <summary>
        /// Becomes true once the first instance has loaded the string resource and the dependency
        /// list into the two static fields below. Later constructions skip that work and reuse the
        /// stored objects.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the UTF-8 string resource that every WriteUTF8ResourceString call slices by offset
        /// and length. FrameworkInitialize hands it to each instance through
        /// SetStringResourcePointer, so the resource must be loaded before the control tree is
        /// built.
        /// </summary>
        private static object @__stringResource;
        
        /// <summary>
        /// Wrapped form of the four files the page depends on: the .aspx, the master page and both
        /// code-behind files. FrameworkInitialize attaches it to each instance, so a change to any
        /// of them invalidates the page.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// Fixes the app-relative path of the page. On the first construction only, it loads the
        /// shared resource and dependency list into the static fields. On every construction it
        /// raises the script timeout for the request.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public user_aspx() {
            this.AppRelativeVirtualPath = "~/user.aspx";
            // Guards the shared set-up. __initialized is assigned only after both static fields
            // have been filled, so the flag is never set while either of them still lacks a value
            // in this sequence.
            if ((global::ASP.user_aspx.@__initialized == false)) {
                global::ASP.user_aspx.@__stringResource = this.ReadStringResource();
                string[] dependencies;
                dependencies = new string[4];
                dependencies[0] = "~/user.aspx";
                dependencies[1] = "~/main.master";
                dependencies[2] = "~/main.master.cs";
                dependencies[3] = "~/user.aspx.cs";
                // GetWrappedFileDependencies turns the four virtual paths into the object form
                // that AddWrappedFileDependencies expects later in FrameworkInitialize.
                global::ASP.user_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.user_aspx.@__initialized = true;
            }
            // ScriptTimeout is measured in seconds, so 30000000 is about 347 days (30000000 /
            // 86400 ≈ 347.2). It is assigned on every construction, not only the first.
            this.Server.ScriptTimeout = 30000000;
        }
        
        /// <summary>
        /// The HeadContent template calls this method. It adds no child controls; it installs
        /// __RenderHeadContent1 as the container's render delegate, so the whole head block is
        /// written procedurally when the container renders.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlHeadContent1(System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderHeadContent1));
        }
        
        /// <summary>
        /// Writes the head block: favicon, sort script, edit-only CSS, and a long inline script
        /// whose AJAX URLs embed the viewed user's name and domain. Resource slices are contiguous:
        /// 217328 + 1187 = 218515, which is the next offset, and 218515 + 986 = 219501 likewise.
        /// Literal and dynamic parts must therefore stay in this exact order, or script text lands
        /// in the wrong place. dsuser.Rows[0] is read on every path through the method.
        /// </summary>
        private void @__RenderHeadContent1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n    <link href=\"images/user3.png\" rel=\"icon\" type=\"image/png\" />\r\n    <script src=\"");
            // The script URL carries GetWebversion(false) as its query string. The requested
            // address changes whenever that value changes, so browsers do not keep serving an
            // older cached copy of sorttable.js.
            @__w.Write(this.ResolveUrl(("~/js/sorttable.js?" + GARTATRO.General.GetWebversion(false))));
            this.WriteUTF8ResourceString(@__w, 217328, 1187, true);
            // Edit mode only. Adds CSS that gives #userPicture a pointer cursor on hover and puts
            // an arrow image, located under PathPrefix(), in the corner of .reldate and
            // .changeComment cells.
            if (this.editing) {
                @__w.Write(" \r\n            #userPicture:hover \r\n            {\r\n                cursor: pointer;   \r\n            }\r\n            \r\n            .reldate, .ch" +
                        "angeComment \r\n            {\r\n                background: url(\"");
                @__w.Write(GARTATRO.General.PathPrefix());
                @__w.Write("images/editArrow.png\") no-repeat scroll right bottom rgba(0, 0, 0, 0);   \r\n            }\r\n        ");
            }
            // Next contiguous slice: 218515 + 986 = 219501, the offset used after the sortable
            // call.
            this.WriteUTF8ResourceString(@__w, 218515, 986, true);
            // Sorting is attached to #assetUserRelations only when the raw edit query value is
            // absent or empty. This tests Request["edit"], not the editing field, so edit=0 still
            // leaves the table unsortable.
            if (((this.Request["edit"] == null) 
                        || (this.Request["edit"] == ""))) {
                @__w.Write("try { sorttable.makeSortable($(\"#assetUserRelations\")[0]); } catch(e){} ");
            }
            this.WriteUTF8ResourceString(@__w, 219501, 948, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 220449, 1457, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 221906, 1038, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/\' + $(\'#addUserRelationHiddenAssetIcon\').val() + \'\"/><\\/td>\';\r\n                    tr +=" +
                    " \'<td class=\"lef\"><a style=\"white-space: nowrap; padding-right: 30px;\" class=\"popup" +
                    "\" rel=\"\' + $(\'#addUserRelationAssetSelect\').val() + \'\" href=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 222944, 491, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 223435, 819, true);
            // The form's ClientID is written into the script so the script addresses the form by
            // the id ASP.NET actually renders for it.
            @__w.Write(this.Page.Form.ClientID);
            @__w.Write("\");\r\n                $.ajax({\r\n                    type: \"POST\",\r\n                    url: \'");
            @__w.Write(GARTATRO.General.PathPrefix());
            // Save URL. Username and domain are URL-encoded separately. For user jdoe in domain
            // CORP the script receives PathPrefix() followed by
            // UserActions.aspx?action=saveuser&username=jdoe&userdomain=CORP.
            @__w.Write("UserActions.aspx?action=saveuser&username=");
            @__w.Write(System.Web.HttpUtility.UrlEncode(this.dsuser.Rows[0]["username"].ToString()));
            @__w.Write("&userdomain=");
            @__w.Write(System.Web.HttpUtility.UrlEncode(this.dsuser.Rows[0]["userdomain"].ToString()));
            this.WriteUTF8ResourceString(@__w, 224254, 271, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            // The user.aspx URL written here names the same user and carries no edit parameter, so
            // navigating to it shows the read-only view.
            @__w.Write("user.aspx?username=");
            @__w.Write(System.Web.HttpUtility.UrlEncode(this.dsuser.Rows[0]["username"].ToString()));
            @__w.Write("&userdomain=");
            @__w.Write(System.Web.HttpUtility.UrlEncode(this.dsuser.Rows[0]["userdomain"].ToString()));
            this.WriteUTF8ResourceString(@__w, 224525, 352, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            // Delete URL, built like the save URL. The literal that follows sets
            // window.onbeforeunload to null before assigning window.location, so a leave-page
            // handler does not run on that redirect.
            @__w.Write("UserActions.aspx?action=deleteuser&username=");
            @__w.Write(System.Web.HttpUtility.UrlEncode(this.dsuser.Rows[0]["username"].ToString()));
            @__w.Write("&userdomain=");
            @__w.Write(System.Web.HttpUtility.UrlEncode(this.dsuser.Rows[0]["userdomain"].ToString()));
            @__w.Write("\', \'Deleting a user\', function(data) {\r\n                    window.onbeforeunload = n" +
                    "ull;\r\n                    window.location = \'");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 224877, 3759, true);
            // Date format and first day of the week come from User.Current(), the signed-in user,
            // not the viewed user. Both are written unescaped into the quoted datepicker options.
            @__w.Write(GARTATRO.User.Current().JDateFormat);
            @__w.Write("\', firstDay: \'");
            @__w.Write(GARTATRO.User.Current().Firstdayofweek);
            this.WriteUTF8ResourceString(@__w, 228636, 1618, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            // Thumbnail URL with temp=1. The ddd value is computed in the browser as
            // Math.round(Math.random()*10000), an integer from 0 to 10000, so each load requests a
            // different URL and skips any cached image.
            @__w.Write("images/loading.gif\');\r\n                $(\'#userPicture\').attr(\'src\', \'Thumbnail.aspx?use" +
                    "r=");
            @__w.Write(System.Web.HttpUtility.UrlEncode(this.dsuser.Rows[0]["username"].ToString()));
            @__w.Write("&domain=");
            @__w.Write(System.Web.HttpUtility.UrlEncode(this.dsuser.Rows[0]["userdomain"].ToString()));
            @__w.Write("&size=100&temp=1&ddd=\' + Math.round(Math.random()*10000) + \'");
            // Adds an imageversion parameter only when the application-wide UserThumbnailVersions
            // dictionary exists and contains the key domain + backslash + username. For example,
            // domain CORP and user jdoe give the key CORP\jdoe.
            if (((this.Application["UserThumbnailVersions"] != null) 
                        && ((System.Collections.Generic.Dictionary<string, int>)(this.Application["UserThumbnailVersions"])).ContainsKey(this.dsuser.Rows[0]["userdomain"] + "\\" + this.dsuser.Rows[0]["username"]))) {
                this.Response.Write(("&imageversion=" + ((global::System.Collections.Generic.Dictionary<string, int>)(this.Application["UserThumbnailVersions"]))[(this.dsuser.Rows[0]["userdomain"] + ("\\" + this.dsuser.Rows[0]["username"]))]));
            }
            this.WriteUTF8ResourceString(@__w, 230254, 482, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/loading.gif\');\r\n                    $(\'#userPicture\').attr(\'src\', \'Thumbnail.aspx?use" +
                    "r=");
            @__w.Write(System.Web.HttpUtility.UrlEncode(this.dsuser.Rows[0]["username"].ToString()));
            @__w.Write("&domain=");
            @__w.Write(System.Web.HttpUtility.UrlEncode(this.dsuser.Rows[0]["userdomain"].ToString()));
            // The same thumbnail URL with temp=0, for the script's other branch. The imageversion
            // rule that follows matches the one above.
            @__w.Write("&size=100&temp=0&ddd=\' + Math.round(Math.random()*10000) + \'");
            if (((this.Application["UserThumbnailVersions"] != null) 
                        && ((System.Collections.Generic.Dictionary<string, int>)(this.Application["UserThumbnailVersions"])).ContainsKey(this.dsuser.Rows[0]["userdomain"] + "\\" + this.dsuser.Rows[0]["username"]))) {
                this.Response.Write(("&imageversion=" + ((global::System.Collections.Generic.Dictionary<string, int>)(this.Application["UserThumbnailVersions"]))[(this.dsuser.Rows[0]["userdomain"] + ("\\" + this.dsuser.Rows[0]["username"]))]));
            }
            @__w.Write("\');\r\n                    ");
            // When the user is stored in the database with a non-empty Picture, the script also
            // hides .customdefaultimg, the notice table emitted in the main content.
            if ((this.existsInDatabase 
                        && (this.dsuser.Rows[0]["Picture"].ToString() != ""))) {
                @__w.Write("\r\n                        $(\'.customdefaultimg\').hide();\r\n                    ");
            }
            @__w.Write("\r\n                }\r\n                else return false;\r\n            });\r\n        });\r\n    " +
                    "    \r\n        ");
            // Edit-only datepicker set-up. The onClose handler copies the picker's value into the
            // input under the same parent, and firstDay again uses the signed-in user's setting.
            if (this.editing) {
                this.WriteUTF8ResourceString(@__w, 230736, 534, true);
                @__w.Write(GARTATRO.User.Current().JDateFormat);
                @__w.Write("\',\r\n                        onClose: function() {\r\n                            $(this).p" +
                        "arent().find(\'input\').val($(this).val());\r\n                        },\r\n                        firstDay: \'");
                @__w.Write(GARTATRO.User.Current().Firstdayofweek);
                @__w.Write("\'\r\n                    });\r\n                }\r\n                $(this).find(\'.datepicker" +
                        "\').show();\r\n                $(this).find(\'.datepicker\').datepicker(\'show\');\r\n            });" +
                        "\r\n        ");
            }
            // Final head slice. 231270 + 3277 = 234547, the first offset used in the main content,
            // so the two render methods read consecutive parts of one resource.
            this.WriteUTF8ResourceString(@__w, 231270, 3277, true);
        }
        
        /// <summary>
        /// The MainContent template calls this method. It replaces child-control rendering with
        /// __RenderContent2, the same way the head template does.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent2(System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent2));
        }
        
        /// <summary>
        /// Writes the main body. A left column lists options and actions gated by the signed-in
        /// user's permissions; the right side shows the viewed user's attributes and then the
        /// optional sections. Each optional section checks its own table's Rows.Count, so those
        /// tables must be non-null even when empty. dsuser.Rows[0] is read unconditionally. Edit
        /// mode is driven by the editing field, while some relation-cell details read
        /// Request["edit"] directly.
        /// </summary>
        private void @__RenderContent2(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n<table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">\r\n  <tr>\r\n    <td" +
                    " id=\"navigationLeft\" width=\"160\" valign=\"top\" bgcolor=\"#FFFFFF\"><table width=\"100%\"" +
                    "  border=\"0\" cellspacing=\"0\" cellpadding=\"1\" >\r\n        <tr>");
            // The User options box needs Assets_view_edit. In edit mode it offers a Go back link
            // to the read-only page. In view mode it offers Edit user, an optional new-ticket link
            // and New asset.
            if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Assets_view_edit)) {
                @__w.Write("\r\n                    <td class=\"tabheader\">User options</td></tr>\r\n                  " +
                        "  <tr><td bgcolor=\"#FFFFFF\" ><table id=\"useroptions\" width=\"100%\" border=\"0\" cel" +
                        "lpadding=\"1\" cellspacing=\"0\">\r\n                    ");
                // The editing field, not the query string, chooses between the edit-mode and
                // view-mode link sets.
                if (this.editing) {
                    @__w.Write("\r\n                    <tr>\r\n                        <td align=\"center\" valign=\"middle" +
                            "\"><img src=\"");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    this.WriteUTF8ResourceString(@__w, 234547, 317, true);
                    // This extra option appears only when the user row exists and existsInDatabase
                    // is true.
                    if (((this.dsuser.Rows.Count > 0) 
                                && this.existsInDatabase)) {
                        @__w.Write("\r\n                        <tr>\r\n                            <td align=\"center\" valign" +
                                "=\"middle\"><img src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        this.WriteUTF8ResourceString(@__w, 234864, 333, true);
                    }
                    @__w.Write("\r\n                    <tr>\r\n                        <td align=\"center\" valign=\"mid" +
                            "dle\"><img src=\"");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("images/return.png\" width=\"16\" height=\"16\" style=\"padding-top:2px; float: left; " +
                            "margin-left: 2px;\" hspace=\"1\" /></td>\r\n                        <td width=\"100%\" ali" +
                            "gn=\"left\" class=\"stippel\"><a href=\"");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("user.aspx?username=");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(this.dsuser.Rows[0]["username"]));
                    @__w.Write("&amp;userdomain=");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(this.dsuser.Rows[0]["userdomain"]));
                    @__w.Write("\" title=\"Back\" class=\"clicklink\">Go back</a></td>\r\n                    </tr>\r\n" +
                            "                    ");
                }
                else {
                    // View mode: the Edit user link reuses the user's name and domain and appends
                    // edit=1.
                    @__w.Write("\r\n                    <tr>\r\n                        <td align=\"center\" valign=\"mid" +
                            "dle\"><img src=\"");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("images/edit.png\" width=\"16\" height=\"16\" style=\"padding-top:2px; float: left; ma" +
                            "rgin-left: 2px;\" hspace=\"1\" /></td>\r\n                        <td width=\"100%\" ali" +
                            "gn=\"left\" class=\"stippel\"><a href=\"");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("user.aspx?username=");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(this.dsuser.Rows[0]["username"]));
                    @__w.Write("&amp;userdomain=");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(this.dsuser.Rows[0]["userdomain"]));
                    @__w.Write("&amp;edit=1\" title=\"Edit\" class=\"clicklink\">Edit user</a></td>\r\n                  " +
                            "  </tr>\r\n                    ");
                    // The new-ticket link needs the signed-in user to be an agent and
                    // disablehelpdesk in row 0 of Application["hdsetup"] to be false. The unboxing
                    // cast requires that column to hold a bool.
                    if ((GARTATRO.User.Current().IsAgent() 
                                && !(bool)((System.Data.DataTable)(this.Application["hdsetup"])).Rows[0]["disablehelpdesk"])) {
                        @__w.Write("\r\n                        <tr>\r\n                            <td align=\"center\" valig" +
                                "n=\"middle\"><img src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/startnew16.png\" width=\"16\" height=\"16\" style=\"padding-top:2px; float:" +
                                " left; margin-left: 2px;\" hspace=\"1\" /></td>\r\n                            <td widt" +
                                "h=\"100%\" align=\"left\" class=\"stippel\">\r\n                                <a href=" +
                                "\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("helpdesk/NewTicket.aspx?tid=");
                        // tid is unboxed from the session's newticket entry, so that key must
                        // exist and hold an int. With a helpdesk record, the link passes uid from
                        // hduserdata row 0. Without one, it passes &userdomain=CORP&username=jdoe
                        // style pairs, URL-encoded.
                        @__w.Write((int)((System.Collections.Generic.Dictionary<string, object>)(GARTATRO.User.Current().SessionObjects))["newticket"]);
                        @__w.Write((this.hduserdata.Rows.Count > 0 
                                        ? ("&uid=" + this.hduserdata.Rows[0]["userid"]) 
                                        : ("&userdomain=" + (System.Web.HttpUtility.UrlEncode(this.dsuser.Rows[0]["userdomain"].ToString()) + ("&username=" + System.Web.HttpUtility.UrlEncode(this.dsuser.Rows[0]["username"].ToString()))))));
                        @__w.Write("\" title=\"Create new ticket for this user\" class=\"clicklink\">Create new tick" +
                                "et</a>\r\n                            </td>\r\n                        </tr> \r\n           " +
                                "         ");
                    }
                    @__w.Write("\r\n                  <tr>\r\n                        <td width=\"16\" align=\"center\" va" +
                            "lign=\"middle\"><img src=\"");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("images/addtab.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\"/></td>\r\n             " +
                            "           <td align=\"left\" class=\"stippel\"><a href=\"");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("editasset.aspx?new=1\" class=\"clicklink\">New asset</a></td>\r\n                      <" +
                            "/tr>\r\n                    ");
                }
                @__w.Write("\r\n                    </table></td></tr>\r\n            ");
            }
            // The action lists need User_view_edit or User_run_action. The first permission yields
            // the basic list and the second the advanced list; a user holding both sees both.
            if ((GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.User_view_edit) 
                        || GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.User_run_action))) {
                if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.User_view_edit)) {
                    @__w.Write("\r\n      <tr>\r\n        <td class=\"tabheader\" ");
                    // The top border is added only when the user row exists, the user is stored in
                    // the database and the signed-in user has Assets_view_edit.
                    if (((this.dsuser.Rows.Count > 0) 
                                && (this.existsInDatabase && GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Assets_view_edit)))) {
                        @__w.Write(" style=\" border-top: 1px solid #B6B6B6;\"");
                    }
                    @__w.Write(">Basic actions</td>\r\n        </tr>\r\n      <tr>\r\n        <td bgcolor=\"#FFFFFF\" >" +
                            "<table width=\"100%\" border=\"0\" cellpadding=\"1\" cellspacing=\"0\">\r\n          ");
                    // One link per DsBasic row, calling runApp(2, ActionID, 0, domain, username,
                    // confirmation). The icon file name is URL-encoded into the src. ActionID is
                    // written unquoted, so it must be a numeric literal for the script call to
                    // parse.
                    foreach (System.Data.DataRow row in this.DsBasic.Rows) {
                        @__w.Write("\r\n          <tr>\r\n            <td align=\"center\" valign=\"top\"><img src=\"ac" +
                                "tions/");
                        @__w.Write(System.Web.HttpUtility.UrlEncode(row["icon"].ToString()));
                        @__w.Write("\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" /></td>\r\n            <td align=" +
                                "\"left\" class=\"stippel\" width=\"100%\" style=\"word-break: break-all; white" +
                                "-space: normal;\"><a class=\"clicklink wrapa\" style=\"white-space: normal;\" hr" +
                                "ef=\"javascript:runApp(2, ");
                        @__w.Write(row["ActionID"]);
                        @__w.Write(", 0, \'");
                        // Domain and username sit inside single-quoted JavaScript strings within
                        // an href attribute, so they pass through EncodeScriptArgument, which
                        // escapes them for both layers.
                        @__w.Write(EncodeScriptArgument(this.dsuser.Rows[0]["userdomain"]));
                        @__w.Write("\', \'");
                        @__w.Write(EncodeScriptArgument(this.dsuser.Rows[0]["username"]));
                        @__w.Write("\', ");
                        // Confirmation text is lower-cased by Strings.LCase before encoding and
                        // passed as the last quoted argument. An empty or DBNull value yields ''.
                        @__w.Write("\'" + EncodeScriptArgument(GARTATRO.Strings.LCase(row["confirmation"].ToString())) + "\'");
                        @__w.Write(")\"> ");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Description"]));
                        @__w.Write("</a>&nbsp; </td>\r\n            </tr>\r\n          ");
                    }
                    @__w.Write("\r\n          </table></td>\r\n        </tr>\r\n        ");
                }
                // Advanced actions use the same runApp call shape as the basic list. The icon here
                // is HTML-encoded rather than URL-encoded.
                if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.User_run_action)) {
                    @__w.Write("\r\n      <tr>\r\n        <td class=\"tabheader\" style=\"border-top: 1px solid #B6B6B6;\">Adv" +
                            "anced actions</td>\r\n        </tr>\r\n      <tr>\r\n        <td valign=\"top\" bgcolor=\"#" +
                            "FFFFFF\"><table width=\"100%\" border=\"0\" cellpadding=\"1\" cellspacing=\"0\">\r\n      " +
                            "    ");
                    // Tel is set to 0 here. It is incremented only in the asset-relation loop near
                    // the end, where its parity picks the row stripe. When this section is
                    // skipped, that loop starts from whatever value Tel already holds.
                    this.Tel = 0;
                    foreach (System.Data.DataRow Drow in this.DsAdvanced.Rows) {
                        @__w.Write("\r\n          <tr>\r\n            <td align=\"center\" valign=\"top\"><img src=\"ac" +
                                "tions/");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(Drow["icon"]));
                        @__w.Write("\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" /></td>\r\n            <td width" +
                                "=\"100%\" align=\"left\" class=\"stippel\" style=\"word-break: break-all; whi" +
                                "te-space: normal;\"><a class=\"clicklink wrapa\" style=\"white-space: normal" +
                                ";\" href=\"javascript:runApp(2, ");
                        @__w.Write(Drow["ActionID"]);
                        @__w.Write(", 0, \'");
                        @__w.Write(EncodeScriptArgument(this.dsuser.Rows[0]["userdomain"]));
                        @__w.Write("\', \'");
                        @__w.Write(EncodeScriptArgument(this.dsuser.Rows[0]["username"]));
                        @__w.Write("\', ");
                        @__w.Write("\'" + EncodeScriptArgument(GARTATRO.Strings.LCase(Drow["confirmation"].ToString())) + "\'");
                        @__w.Write(")\"> ");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(Drow["Description"]));
                        @__w.Write("</a></td>\r\n            </tr>\r\n          ");
                    }
                    @__w.Write("\r\n          </table>\r\n           ");
                    // Browser.Type is tested with a case-sensitive Contains. Only a matching
                    // browser type gets the hidden zero-size embed element placed after the
                    // advanced list.
                    if (this.Request.Browser.Type.Contains("Firefox")) {
                        @__w.Write("\r\n                    <embed type=\"application/ralvorix-shellexec-plugin\" plugins" +
                                "page=\"http://www.vendor.example/firefox/npralvorixshellexec.xpi\" width" +
                                "=\"0\" height=\"0\" style=\"visibility: hidden;\" />\r\n           ");
                    }
                    @__w.Write("\r\n         </td>\r\n        </tr>\r\n        ");
                }
            }
            // Resumes contiguous slices: 234864 + 333 = 235197, so the slices skipped by the
            // permission branches sit in the resource before this offset.
            this.WriteUTF8ResourceString(@__w, 235197, 291, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 235488, 262, true);
            if ((this.dsuser.Rows[0]["Displayname"].ToString() == "")) {
                @__w.Write(System.Web.HttpUtility.HtmlEncode(this.dsuser.Rows[0]["userdomain"]));
                @__w.Write("\\");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(this.dsuser.Rows[0]["username"]));
                @__w.Write("\r\n                  ");
            }
            else {
                @__w.Write(System.Web.HttpUtility.HtmlEncode(this.dsuser.Rows[0]["Displayname"]));
                @__w.Write("\r\n                  ");
            }
            @__w.Write("\r\n                  </span></td>\r\n                </tr>\r\n              <tr>\r\n     " +
                    "           <td>");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(this.dsuser.Rows[0]["title"]));
            @__w.Write("</td>\r\n                </tr>\r\n            </table></td>\r\n            </tr>\r\n          </table>\r\n        </div>\r\n     <div class=\"cbar\" style=\"margin-left: 0px; margin-bottom: 0px; margin-top: -1px;\"><img src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/");
            // existsInDatabase chooses both the caption icon and the caption label:
            // activedirectory.png with its label, or domain.gif with Domain.
            @__w.Write((this.existsInDatabase ? "activedirectory.png" : "domain.gif"));
            @__w.Write("\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom\" />&nbsp;");
            @__w.Write((this.existsInDatabase ? "Active Directory" : "Domain"));
            this.WriteUTF8ResourceString(@__w, 235750, 364, true);
            @__w.Write(System.Web.HttpUtility.HtmlEncode(this.dsuser.Rows[0]["username"]));
            @__w.Write("</td>\r\n             </tr>\r\n             ");
            // Each attribute row below follows one rule: it is written only when the column's
            // ToString() is non-empty, so DBNull and empty strings both hide the row.
            if ((this.dsuser.Rows[0]["userdomain"].ToString() != "")) {
                @__w.Write("\r\n                 <tr>\r\n                   <td align=\"right\" valign=\"top\"><strong" +
                        ">Domain:</strong>&nbsp;</td>\r\n                   <td align=\"left\" class=\"stippel" +
                        "\">\r\n                        <a href=\"");
                @__w.Write(GARTATRO.General.PathPrefix());
                // The report link passes the domain twice, in the title text and as @domain,
                // URL-encoded each time. The visible text passes through MakeTextok before HTML
                // encoding.
                @__w.Write("report.aspx?det=web50findusersbydomain&amp;title=Users in domain ");
                @__w.Write(System.Web.HttpUtility.UrlEncode(this.dsuser.Rows[0]["userdomain"].ToString()));
                @__w.Write("&amp;@domain=");
                @__w.Write(System.Web.HttpUtility.UrlEncode(this.dsuser.Rows[0]["userdomain"].ToString()));
                @__w.Write("\">");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.General.MakeTextok(this.dsuser.Rows[0]["userdomain"])));
                @__w.Write("</a>\r\n                   </td>\r\n                 </tr>\r\n             ");
            }
            // The test uses the lower-case column name displayname, while the heading used
            // Displayname. DataRow lookup falls back to case-insensitive matching when only one
            // column matches, so both read the same value.
            if ((this.dsuser.Rows[0]["displayname"].ToString() != "")) {
                @__w.Write("\r\n             <tr>\r\n               <td align=\"right\" valign=\"top\"><strong>Displ" +
                        "ay name:</strong>&nbsp;</td>\r\n               <td align=\"left\" class=\"stippel\">");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(this.dsuser.Rows[0]["displayname"]));
                @__w.Write("</td>\r\n             </tr>\r\n             ");
            }
            if ((this.dsuser.Rows[0]["upn"].ToString() != "")) {
                @__w.Write("\r\n             <tr>\r\n               <td align=\"right\" valign=\"top\"><strong>Upn:<" +
                        "/strong>&nbsp;</td>\r\n               <td align=\"left\" class=\"stippel\">");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(this.dsuser.Rows[0]["upn"]));
                @__w.Write("</td>\r\n             </tr>\r\n             ");
            }
            if ((this.dsuser.Rows[0]["Description"].ToString() != "")) {
                @__w.Write("\r\n             <tr>\r\n               <td align=\"right\" valign=\"top\"><strong>Descr" +
                        "iption:</strong>&nbsp;</td>\r\n               <td align=\"left\" class=\"stippel\" style" +
                        "=\"white-space: wrap;max-width:300px\">");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(this.dsuser.Rows[0]["Description"]));
                @__w.Write("</td>\r\n             </tr>\r\n             ");
            }
            if ((this.dsuser.Rows[0]["EmployeeID"].ToString() != "")) {
                @__w.Write("\r\n             <tr>\r\n               <td align=\"right\" valign=\"top\"><strong style=" +
                        "\"white-space: nowrap;\">Employee ID:</strong>&nbsp;</td>\r\n               <td align=" +
                        "\"left\" class=\"stippel\" style=\"white-space: wrap;max-width:300px\">");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(this.dsuser.Rows[0]["EmployeeID"]));
                @__w.Write("</td>\r\n             </tr>\r\n             ");
            }
            if ((this.dsuser.Rows[0]["EmployeeNumber"].ToString() != "")) {
                @__w.Write("\r\n             <tr>\r\n               <td align=\"right\" valign=\"top\"><strong style" +
                        "=\"white-space: nowrap;\">Employee Number:</strong>&nbsp;</td>\r\n               <td a" +
                        "lign=\"left\" class=\"stippel\" style=\"white-space: wrap;max-width:300px\">");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(this.dsuser.Rows[0]["EmployeeNumber"]));
                @__w.Write("</td>\r\n             </tr>\r\n             ");
            }
            if ((this.dsuser.Rows[0]["EmployeeType"].ToString() != "")) {
                @__w.Write("\r\n             <tr>\r\n               <td align=\"right\" valign=\"top\"><strong style" +
                        "=\"white-space: nowrap;\">Employee Type:</strong>&nbsp;</td>\r\n               <td al" +
                        "ign=\"left\" class=\"stippel\" style=\"white-space: wrap;max-width:300px\">");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(this.dsuser.Rows[0]["EmployeeType"]));
                @__w.Write("</td>\r\n             </tr>\r\n             ");
            }
            // The test reads ou and the body reads OU. The same case-insensitive fallback lets
            // both find one column, provided the table has no two columns differing only in case.
            if ((this.dsuser.Rows[0]["ou"].ToString() != "")) {
                this.WriteUTF8ResourceString(@__w, 236114, 275, true);
                @__w.Write(System.Web.HttpUtility.UrlEncode(this.dsuser.Rows[0]["OU"].ToString()));
                @__w.Write("&amp;@OU=");
                @__w.Write(System.Web.HttpUtility.UrlEncode(this.dsuser.Rows[0]["OU"].ToString()));
                @__w.Write("\">");
                // The display adds a space after each comma, then turns an escaped comma back into
                // a plain one. For example, OU=A\,B,DC=x becomes OU=A\, B, DC=x and then OU=A, B,
                // DC=x.
                @__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Strings.Replace(GARTATRO.Strings.Replace(this.dsuser.Rows[0]["OU"].ToString(), ",", ", "), "\\,", ",")));
                @__w.Write("</a></td>\r\n             </tr>\r\n             ");
            }
            // Last Computer shows only the first logoncomputers row; the full list follows later.
            // The link text is GetAssetID applied to AssetUnique.
            if ((0 < this.logoncomputers.Rows.Count)) {
                @__w.Write("\r\n             <tr>\r\n               <td width=\"100\" align=\"right\" valign=\"" +
                        "top\"><strong>Last Computer:</strong>&nbsp;</td>\r\n               <td align=\"left\" " +
                        "class=\"stippel\" style=\"white-space: wrap;max-width:300px\"><img src=\"");
                @__w.Write(GARTATRO.General.PathPrefix());
                @__w.Write("images/Windows16.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> <a " +
                        "href=\"asset.aspx?AssetID=");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(this.logoncomputers.Rows[0]["AssetID"]));
                @__w.Write("\" > ");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.General.GetAssetID(this.logoncomputers.Rows[0]["AssetUnique"].ToString())));
                @__w.Write("</a></td>\r\n             </tr>\r\n             ");
            }
            // Company links to a report filtered by @company. The value is URL-encoded for the
            // query and HTML-encoded for the text.
            if ((this.dsuser.Rows[0]["Company"].ToString() != "")) {
                this.WriteUTF8ResourceString(@__w, 236389, 277, true);
                @__w.Write(System.Web.HttpUtility.UrlEncode(this.dsuser.Rows[0]["company"].ToString()));
                @__w.Write("&amp;@company=");
                @__w.Write(System.Web.HttpUtility.UrlEncode(this.dsuser.Rows[0]["company"].ToString()));
                @__w.Write("\"\r\n                                                                                       > ");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(this.dsuser.Rows[0]["company"]));
                @__w.Write("</a></td>\r\n             </tr>\r\n             ");
            }
            if ((this.dsuser.Rows[0]["Department"].ToString() != "")) {
                // The department report's title joins company and department with a space, and the
                // link sets both @company and @department. For example, Acme and Sales produce a
                // title of Acme Sales.
                this.WriteUTF8ResourceString(@__w, 236666, 275, true);
                @__w.Write(System.Web.HttpUtility.UrlEncode(this.dsuser.Rows[0]["company"].ToString()));
                @__w.Write(" ");
                @__w.Write(System.Web.HttpUtility.UrlEncode(this.dsuser.Rows[0]["Department"].ToString()));
                @__w.Write("&amp;@company=");
                @__w.Write(System.Web.HttpUtility.UrlEncode(this.dsuser.Rows[0]["company"].ToString()));
                @__w.Write("&amp;@department=");
                @__w.Write(System.Web.HttpUtility.UrlEncode(this.dsuser.Rows[0]["Department"].ToString()));
                @__w.Write("\"\r\n                                                                                       >");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(this.dsuser.Rows[0]["Department"]));
                @__w.Write("</a></td>\r\n             </tr>\r\n             ");
            }
            if ((this.dsuser.Rows[0]["Division"].ToString() != "")) {
                @__w.Write("\r\n             <tr>\r\n               <td align=\"right\" valign=\"top\"><strong>Div" +
                        "ision:</strong>&nbsp;</td>\r\n               <td align=\"left\" class=\"stippel\" style=" +
                        "\"white-space: wrap;max-width:300px\">");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(this.dsuser.Rows[0]["Division"]));
                @__w.Write("</td>\r\n             </tr>\r\n             ");
            }
            if ((this.dsuser.Rows[0]["Office"].ToString() != "")) {
                @__w.Write("\r\n             <tr>\r\n               <td align=\"right\" valign=\"top\"><strong>Off" +
                        "ice:</strong>&nbsp;</td>\r\n               <td align=\"left\" class=\"stippel\" style=\"" +
                        "white-space: wrap;max-width:300px\">");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(this.dsuser.Rows[0]["Office"]));
                @__w.Write("</td>\r\n             </tr>\r\n             ");
            }
            // The homepage row is written only for a non-empty value. The branches below decide
            // whether the value becomes a link.
            if ((this.dsuser.Rows[0]["HomePage"].ToString() != "")) {
                @__w.Write("\r\n                <tr>\r\n                <td align=\"right\" valign=\"top\"><strong>Home" +
                        "page:</strong>&nbsp;</td>\r\n                <td align=\"left\" class=\"stippel\">\r\n      " +
                        "              ");
                if ((this.dsuser.Rows[0]["HomePage"].ToString().StartsWith("http://", StringComparison.OrdinalIgnoreCase) 
                            || this.dsuser.Rows[0]["HomePage"].ToString().StartsWith("https://", StringComparison.OrdinalIgnoreCase))) {
                    @__w.Write("\r\n                        <a href=\"");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(this.dsuser.Rows[0]["HomePage"]));
                    @__w.Write("\">");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(this.dsuser.Rows[0]["HomePage"]));
                    @__w.Write("</a>\r\n                    ");
                }
                else {
                    if (((this.dsuser.Rows[0]["HomePage"].ToString().Length > 5) 
                                && (this.dsuser.Rows[0]["HomePage"].ToString().Substring(0, 4) == "www."))) {
                        @__w.Write("\r\n                        <a href=\"http://");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(this.dsuser.Rows[0]["HomePage"]));
                        @__w.Write("\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(this.dsuser.Rows[0]["HomePage"]));
                        @__w.Write("</a>\r\n                    ");
                    }
                    else {
                        // Any other homepage value is shown as plain encoded text, with no link.
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(this.dsuser.Rows[0]["HomePage"]));
                        @__w.Write("\r\n                    ");
                    }
                }
                @__w.Write("\r\n                </td>\r\n                </tr>\r\n            ");
            }
            if ((this.dsuser.Rows[0]["HomeDirectory"].ToString() != "")) {
                @__w.Write("\r\n                <tr>\r\n                <td align=\"right\" valign=\"top\"><strong" +
                        ">Home directory:</strong>&nbsp;</td>\r\n                <td align=\"left\" class=\"sti" +
                        "ppel\">");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(this.dsuser.Rows[0]["HomeDirectory"]));
                @__w.Write("</td>\r\n                </tr>\r\n            ");
            }
            if ((this.dsuser.Rows[0]["ProfilePath"].ToString() != "")) {
                @__w.Write("\r\n                <tr>\r\n                <td align=\"right\" valign=\"top\"><strong" +
                        ">Profile path:</strong>&nbsp;</td>\r\n                <td align=\"left\" class=\"stipp" +
                        "el\">");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(this.dsuser.Rows[0]["ProfilePath"]));
                @__w.Write("</td>\r\n                </tr>\r\n            ");
            }
            if ((this.dsuser.Rows[0]["LogonScript"].ToString() != "")) {
                @__w.Write("\r\n                <tr>\r\n                <td align=\"right\" valign=\"top\"><strong" +
                        ">Logon script:</strong>&nbsp;</td>\r\n                <td align=\"left\" class=\"stipp" +
                        "el\">");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(this.dsuser.Rows[0]["LogonScript"]));
                @__w.Write("</td>\r\n                </tr>\r\n            ");
            }
            // The Direct manager row uses only manager row 0, even if the table holds more rows.
            if ((0 < this.manager.Rows.Count)) {
                @__w.Write("\r\n             <tr>\r\n               <td align=\"right\" valign=\"top\"><strong>Dire" +
                        "ct manager:</strong>&nbsp;</td>\r\n               <td align=\"left\" class=\"stippel\">" +
                        "\r\n               ");
                // The pair domain .. with username Unauthenticated is shown as Built-in Admin
                // text. Any other pair gets a popup link whose rel is u||domain||username, each
                // part URL-encoded and then HTML-encoded.
                if (!((this.manager.Rows[0]["Userdomain"].ToString() == "..") 
                                && (this.manager.Rows[0]["Username"].ToString() == "Unauthenticated"))) {
                    @__w.Write("\r\n                    <a style=\"color: #0084B4;\" class=\"popup\" rel=\"u||");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.UrlEncode(this.manager.Rows[0]["Userdomain"].ToString())));
                    @__w.Write("||");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.UrlEncode(this.manager.Rows[0]["Username"].ToString())));
                    @__w.Write("\" href=\"");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("user.aspx?username=");
                    @__w.Write(System.Web.HttpUtility.UrlEncode(this.manager.Rows[0]["Username"].ToString()));
                    @__w.Write("&amp;userdomain=");
                    @__w.Write(System.Web.HttpUtility.UrlEncode(this.manager.Rows[0]["Userdomain"].ToString()));
                    @__w.Write("\">");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(this.manager.Rows[0]["Displayname"]));
                    @__w.Write("</a>\r\n               ");
                }
                else {
                    // The trailing semicolon after the span is part of the literal and appears in
                    // the page.
                    @__w.Write("\r\n                    <span>Built-in Admin</span>;\r\n               ");
                }
                @__w.Write("\r\n               </td>\r\n             </tr>\r\n            ");
            }
            @__w.Write("\r\n           </table>\r\n             <br />\r\n             <br /></td>\r\n           <" +
                    "td valign=\"top\" class=\"stipleft\"><table width=\"100%\" border=\"0\" cellpadding=\"2\"" +
                    " cellspacing=\"0\" >\r\n               ");
            // The second column of attributes begins here and uses the same non-empty rule as the
            // first.
            if ((this.dsuser.Rows[0]["Title"].ToString() != "")) {
                @__w.Write("\r\n             <tr>\r\n               <td align=\"right\" valign=\"top\"><strong>Tit" +
                        "le:</strong>&nbsp;</td>\r\n               <td align=\"left\" class=\"stippel\" style=\"" +
                        "white-space: wrap;max-width:300px\">");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(this.dsuser.Rows[0]["Title"]));
                @__w.Write("</td>\r\n             </tr>\r\n             ");
            }
            // The address block is gated on street alone. Zip, city and country are then printed
            // whether empty or not.
            if ((this.dsuser.Rows[0]["street"].ToString() != "")) {
                @__w.Write("\r\n             <tr>\r\n               <td align=\"right\" valign=\"top\" style=\"wh" +
                        "ite-space: wrap;max-width:300px\"><b>Address:</b>&nbsp;</td>\r\n               <td al" +
                        "ign=\"left\" class=\"stippel\">\r\n                 ");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(this.dsuser.Rows[0]["street"]));
                @__w.Write("&nbsp;<br />\r\n                 ");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(this.dsuser.Rows[0]["zip"]));
                @__w.Write("&nbsp;");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(this.dsuser.Rows[0]["city"]));
                @__w.Write("<br />\r\n                 ");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(this.dsuser.Rows[0]["country"]));
                @__w.Write("</td>\r\n             </tr>\r\n             ");
            }
            if ((this.dsuser.Rows[0]["State"].ToString() != "")) {
                @__w.Write("\r\n             <tr>\r\n               <td align=\"right\" valign=\"top\"><strong>Sta" +
                        "te/province:</strong>&nbsp;</td>\r\n               <td align=\"left\" class=\"stipp" +
                        "el\">");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(this.dsuser.Rows[0]["State"]));
                @__w.Write("</td>\r\n             </tr>\r\n            ");
            }
            // Email becomes a mailto link. The same HTML-encoded value serves as both the href
            // target and the text.
            if ((this.dsuser.Rows[0]["email"].ToString() != "")) {
                @__w.Write("\r\n             <tr>\r\n               <td align=\"right\" valign=\"top\"><strong>E-Ma" +
                        "il:</strong>&nbsp;</td>\r\n               <td align=\"left\" class=\"stippel\" style=\"w" +
                        "hite-space: wrap;max-width:300px\"><a href=\"mailto:");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(this.dsuser.Rows[0]["email"]));
                @__w.Write("\">\r\n                 ");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(this.dsuser.Rows[0]["email"]));
                @__w.Write("\r\n               </a></td>\r\n             </tr>\r\n            ");
            }
            // Telephone, mobile, home phone and IP phone become callto links built the same way.
            // Fax and pager are shown as plain text.
            if ((this.dsuser.Rows[0]["Telephone"].ToString() != "")) {
                @__w.Write("\r\n             <tr>\r\n               <td align=\"right\" valign=\"top\"><strong>Te" +
                        "lephone:</strong>&nbsp;</td>\r\n               <td align=\"left\" class=\"stippel\"><a" +
                        " href=\"callto:");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(this.dsuser.Rows[0]["Telephone"]));
                @__w.Write("\" > ");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(this.dsuser.Rows[0]["Telephone"]));
                @__w.Write("</a></td>\r\n             </tr>\r\n            ");
            }
            if ((this.dsuser.Rows[0]["Mobile"].ToString() != "")) {
                @__w.Write("\r\n             <tr>\r\n               <td align=\"right\" valign=\"top\"><strong>Mo" +
                        "bile:</strong>&nbsp;</td>\r\n               <td align=\"left\" class=\"stippel\"><a hre" +
                        "f=\"callto:");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(this.dsuser.Rows[0]["Mobile"]));
                @__w.Write("\" > ");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(this.dsuser.Rows[0]["Mobile"]));
                @__w.Write("</a></td>\r\n             </tr>\r\n            ");
            }
            if ((this.dsuser.Rows[0]["Fax"].ToString() != "")) {
                @__w.Write("\r\n             <tr>\r\n               <td align=\"right\" valign=\"top\"><strong>Fa" +
                        "x:</strong>&nbsp;</td>\r\n               <td align=\"left\" class=\"stippel\">");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(this.dsuser.Rows[0]["Fax"]));
                @__w.Write("</td>\r\n             </tr>\r\n            ");
            }
            if ((this.dsuser.Rows[0]["HomePhone"].ToString() != "")) {
                @__w.Write("\r\n                <tr>\r\n                <td align=\"right\" valign=\"top\" width=" +
                        "\"95\"><strong>Home Phone:</strong>&nbsp;</td>\r\n                <td align=\"left\" cl" +
                        "ass=\"stippel\"><a href=\"callto:");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(this.dsuser.Rows[0]["HomePhone"]));
                @__w.Write("\" >");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(this.dsuser.Rows[0]["HomePhone"]));
                @__w.Write("</a></td>\r\n                </tr>\r\n            ");
            }
            if ((this.dsuser.Rows[0]["Info"].ToString() != "")) {
                @__w.Write("\r\n             <tr>\r\n               <td align=\"right\" valign=\"top\"><strong>" +
                        "Info:</strong>&nbsp;</td>\r\n               <td align=\"left\" class=\"stippel\" style=" +
                        "\"white-space: wrap;max-width:300px\">");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(this.dsuser.Rows[0]["Info"]));
                @__w.Write("</td>\r\n             </tr>\r\n             ");
            }
            if ((this.dsuser.Rows[0]["Pager"].ToString() != "")) {
                @__w.Write("\r\n                <tr>\r\n                <td align=\"right\" valign=\"top\"><strong" +
                        ">Pager:</strong>&nbsp;</td>\r\n                <td align=\"left\" class=\"stippel\">");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(this.dsuser.Rows[0]["Pager"]));
                @__w.Write("</td>\r\n                </tr>\r\n            ");
            }
            if ((this.dsuser.Rows[0]["IpPhone"].ToString() != "")) {
                @__w.Write("\r\n                <tr>\r\n                <td align=\"right\" valign=\"top\" width=" +
                        "\"95\"><strong>IP phone:</strong>&nbsp;</td>\r\n                <td align=\"left\" cl" +
                        "ass=\"stippel\"><a href=\"callto:");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(this.dsuser.Rows[0]["IpPhone"]));
                @__w.Write("\" >");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(this.dsuser.Rows[0]["IpPhone"]));
                @__w.Write("</a></td>\r\n                </tr>\r\n            ");
            }
            // DBNull or empty skips the row. Otherwise the value is unboxed to DateTime, so the
            // column must hold a DateTime. It is formatted with the signed-in user's
            // DateFormatTime.
            if ((this.dsuser.Rows[0]["whenCreated"].ToString() != "")) {
                @__w.Write("\r\n                <tr>\r\n                <td align=\"right\" valign=\"top\" width=" +
                        "\"95\"><strong>Created:</strong>&nbsp;</td>\r\n                <td align=\"left\" cl" +
                        "ass=\"stippel\">");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(((System.DateTime)(this.dsuser.Rows[0]["whenCreated"])).ToString(GARTATRO.User.Current().DateFormatTime)));
                @__w.Write("</td>\r\n                </tr>\r\n            ");
            }
            if ((this.dsuser.Rows[0]["whenChanged"].ToString() != "")) {
                @__w.Write("\r\n                <tr>\r\n                <td align=\"right\" valign=\"top\" width=" +
                        "\"95\"><strong>Changed:</strong>&nbsp;</td>\r\n                <td align=\"left\" cl" +
                        "ass=\"stippel\">");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(((System.DateTime)(this.dsuser.Rows[0]["whenChanged"])).ToString(GARTATRO.User.Current().DateFormatTime)));
                @__w.Write("</td>\r\n                </tr> ");
            }
            // Lastscanned follows the same rule as the two timestamps above.
            if ((this.dsuser.Rows[0]["Lastscanned"].ToString() != "")) {
                @__w.Write("\r\n                <tr>\r\n                <td align=\"right\" valign=\"top\"><strong" +
                        ">Last scanned:</strong>&nbsp;</td>\r\n                <td align=\"left\" class=\"sti" +
                        "ppel\">");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(((System.DateTime)(this.dsuser.Rows[0]["Lastscanned"])).ToString(GARTATRO.User.Current().DateFormatTime)));
                @__w.Write("</td>\r\n                </tr>\r\n            ");
            }
            @__w.Write("\r\n\r\n           </table>\r\n           ");
            // A stored user with a non-empty Picture gets a 100-pixel picture box in the attribute
            // table. The URL adds whatever GetUserImageVersion returns for that domain and
            // username.
            if ((this.existsInDatabase 
                        && (this.dsuser.Rows[0]["Picture"].ToString() != ""))) {
                this.WriteUTF8ResourceString(@__w, 236941, 303, true);
                @__w.Write(System.Web.HttpUtility.UrlEncode(this.dsuser.Rows[0]["username"].ToString()));
                @__w.Write("&amp;domain=");
                @__w.Write(System.Web.HttpUtility.UrlEncode(this.dsuser.Rows[0]["userdomain"].ToString()));
                @__w.Write("&amp;size=100");
                @__w.Write(GARTATRO.WS.HelpdeskActions.GetUserImageVersion("", this.dsuser.Rows[0]["userdomain"].ToString(), this.dsuser.Rows[0]["username"].ToString()));
                @__w.Write("\" alt=\"\"  hspace=\"6\" width=\"100\" height=\"100\" class=\"picbox\" /><br cla" +
                        "ss=\"clear\"/>\r\n                    </td>\r\n                 </tr>\r\n               </tab" +
                        "le></td> \r\n            ");
            }
            @__w.Write("\r\n         </tr>\r\n       </table> \r\n\r\n    ");
            {
                // These locals are shared by the remaining sections: imgpath for the picture file,
                // i and k for stripe counters, and groupCounter for group rows.
                string imgpath;
                int i;
                int k;
                int groupCounter;
                // The separate picture panel is written in edit mode, for a custom image, for a
                // user not in the database, or when Picture is empty. In view mode it therefore
                // appears only when the attribute table did not already show a picture.
                if (((this.editing || this.customimg) 
                            || ((this.existsInDatabase == false) 
                            || (this.dsuser.Rows[0]["Picture"].ToString() == "")))) {
                    @__w.Write("\r\n        <div class=\"cbar\" style=\"margin-left: 0px; margin-bottom: 0px;\"><img src=\"");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    this.WriteUTF8ResourceString(@__w, 237244, 341, true);
                    // Hiding the image requires customimg false, a stored user and a non-empty
                    // Picture. Under the outer condition this is only possible in edit mode, where
                    // the directory picture is shown above and this image starts hidden.
                    if ((((this.customimg == false) 
                                && (this.existsInDatabase && (this.dsuser.Rows[0]["Picture"].ToString() != ""))) 
                                && (this.dsuser.Rows[0]["Picture"].ToString() != ""))) {
                        @__w.Write("style=\"display: none;\"");
                    }
                    // The picture element uses id userPicture, the id the head script's hover
                    // style and thumbnail reloads target.
                    @__w.Write(" id=\"userPicture\" src=\"Thumbnail.aspx?user=");
                    @__w.Write(System.Web.HttpUtility.UrlEncode(this.dsuser.Rows[0]["username"].ToString()));
                    @__w.Write("&amp;domain=");
                    @__w.Write(System.Web.HttpUtility.UrlEncode(this.dsuser.Rows[0]["userdomain"].ToString()));
                    @__w.Write("&amp;size=100");
                    @__w.Write(GARTATRO.WS.HelpdeskActions.GetUserImageVersion("", this.dsuser.Rows[0]["userdomain"].ToString(), this.dsuser.Rows[0]["username"].ToString()));
                    @__w.Write("\" alt=\"\"  hspace=\"6\" width=\"100\" height=\"100\" /><br class=\"clear\"/>\r\n          " +
                            "          ");
                    if (this.editing) {
                        @__w.Write("\r\n                        <a style=\"margin-left: 10px; margin-top: 5px;\" id=\"imgUploa" +
                                "d\" href=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("UserActions.aspx?action=imgupload&username=");
                        @__w.Write(System.Web.HttpUtility.UrlEncode(this.dsuser.Rows[0]["username"].ToString()));
                        @__w.Write("&userdomain=");
                        @__w.Write(System.Web.HttpUtility.UrlEncode(this.dsuser.Rows[0]["userdomain"].ToString()));
                        this.WriteUTF8ResourceString(@__w, 237585, 282, true);
                    }
                    @__w.Write(" \r\n                </td>\r\n                <td align=\"top\">\r\n                    <" +
                            "table class=\"customdefaultimg\" style=\"");
                    if ((((this.customimg == false) 
                                && (this.existsInDatabase && (this.dsuser.Rows[0]["Picture"].ToString() != ""))) 
                                && (this.dsuser.Rows[0]["Picture"].ToString() != ""))) {
                        @__w.Write("display: none;");
                    }
                    @__w.Write("\">\r\n                        <tr>\r\n                            <td align=\"top\"><im" +
                            "g alt=\"\" src=\"");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("images/evwarning.png\"/>&nbsp;</td>\r\n                            <td align=\"top" +
                            "\"><div style=\"width: 120px;\">This image will be used on the website.</div></" +
                            "td>\r\n                        </tr>\r\n                        ");
                    object[] pathParts;
                    // imgpath is relative, e.g. userpictures\CORP\jdoe.jpg for domain CORP and
                    // user jdoe. Server.MapPath resolves it against the current request before the
                    // existence check.
                    pathParts = new object[5]{ "userpictures\\", this.dsuser.Rows[0]["userdomain"], "\\", this.dsuser.Rows[0]["username"], ".jpg" };
                    imgpath = string.Concat(pathParts);
                    @__w.Write("\r\n                        <tr id=\"imgInfo\" ");
                    // When no such file exists on disk, the imgInfo row is still written but
                    // hidden.
                    if ((System.IO.File.Exists(this.Server.MapPath(imgpath)) == false)) {
                        @__w.Write("style=\"display: none;\"");
                    }
                    @__w.Write(">\r\n                            <td align=\"top\">\r\n                                " +
                            "");
                    // Edit mode shows a delete link with id imgDel. View mode shows a warning icon
                    // in the same spot.
                    if (this.editing) {
                        @__w.Write("\r\n                                    <a id=\"imgDel\" href=\"#\"><img alt=\"dele" +
                                "te\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/delete16.png\"/></a>&nbsp;\r\n                                ");
                    }
                    else {
                        @__w.Write("\r\n                                    <img alt=\"\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/evwarning.png\"/>&nbsp;\r\n                                ");
                    }
                    this.WriteUTF8ResourceString(@__w, 237867, 348, true);
                }
                // The helpdesk-user panel appears in edit mode or when hduserdata has a row. Each
                // field inside reads hduserdata.Rows[0] only after the count is known to be
                // positive, or while editing.
                if ((this.editing 
                            || (0 < this.hduserdata.Rows.Count))) {
                    @__w.Write("\r\n        <div class=\"cbar\" style=\"margin-left: 0px; margin-bottom: 0px;\"><img src=\"");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    this.WriteUTF8ResourceString(@__w, 238215, 273, true);
                    // An extra slice is written only when editing a user with no helpdesk record.
                    if (((this.editing == true) 
                                && (this.hduserdata.Rows.Count == 0))) {
                        this.WriteUTF8ResourceString(@__w, 238488, 357, true);
                    }
                    @__w.Write("\r\n                    <td valign=\"top\" class=\"ishduser\" ");
                    // With no helpdesk record, both column cells are written with display:none.
                    // Their inputs still exist in the markup.
                    if ((this.hduserdata.Rows.Count == 0)) {
                        @__w.Write("style=\"display: none;\"");
                    }
                    @__w.Write(">\r\n                        <table width=\"100%\" cellspacing=\"0\" cellpadding=\"2\"" +
                            " border=\"0\">\r\n                             ");
                    // In view mode the name row needs a non-empty name and a true nameLock. The
                    // bool cast is reached only then, so nameLock must hold a bool for rows with a
                    // name. In edit mode the || skips the cast entirely.
                    if ((this.editing 
                                || ((this.hduserdata.Rows.Count > 0) 
                                && ((this.hduserdata.Rows[0]["name"].ToString() != "") 
                                && (bool)this.hduserdata.Rows[0]["nameLock"])))) {
                        @__w.Write("\r\n                             <tr>\r\n                               <td align=\"r" +
                                "ight\" valign=\"top\"><strong>Name:</strong>&nbsp;</td>\r\n                   " +
                                "            <td align=\"left\" class=\"stippel\">\r\n                         " +
                                "          ");
                        // Edit mode writes an input prefilled with the stored name, or with ""
                        // when there is no helpdesk row. View mode writes the encoded text.
                        if (this.editing) {
                            @__w.Write("\r\n                                        <input id=\"name\" name=\"name\" va" +
                                    "lue=\"");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode((0 == this.hduserdata.Rows.Count ? "" : this.hduserdata.Rows[0]["name"])));
                            @__w.Write("\" class=\"stylish\"/>\r\n                                    ");
                        }
                        else {
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(this.hduserdata.Rows[0]["name"]));
                            @__w.Write("\r\n                                    ");
                        }
                        @__w.Write("\r\n                               </td>\r\n                               ");
                        if (this.editing) {
                            @__w.Write("\r\n                                    <td valign=\"top\">\r\n                     " +
                                    "                   <input name=\"namelock\" id=\"namelock\" type=\"checkbox\" " +
                                    "style=\"float: left;\" ");
                            // The try around the lock cast means a DBNull or non-bool nameLock
                            // leaves the checkbox unchecked instead of failing the render.
                            // Checking Count first skips row access when there is no record.
                            try {
                                if (((this.hduserdata.Rows.Count > 0) 
                                            && (bool)this.hduserdata.Rows[0]["nameLock"])) {
                                    @__w.Write(" checked=\"checked\" ");
                                }
                            }
                            catch (System.Exception ) {
                            }
                            @__w.Write("  />\r\n                                        <img src=\"");
                            @__w.Write(GARTATRO.General.PathPrefix());
                            @__w.Write("images/lockedit.png\" title=\"Lock against scanning\" width=\"16\" height=\"16\" style=\"fl" +
                                    "oat: left;\" />\r\n                                    </td>\r\n                                " +
                                "");
                        }
                        @__w.Write("\r\n                             </tr>\r\n                             ");
                    }
                    // Description follows the name pattern: view mode needs non-empty text and a
                    // true descriptionLock, and edit mode always shows a textarea.
                    if ((this.editing 
                                || ((this.hduserdata.Rows.Count > 0) 
                                && ((this.hduserdata.Rows[0]["description"].ToString() != "") 
                                && (bool)this.hduserdata.Rows[0]["descriptionLock"])))) {
                        this.WriteUTF8ResourceString(@__w, 238845, 284, true);
                        if (this.editing) {
                            @__w.Write("\r\n                                        <textarea rows=\"3\" id=\"description\" name=\"description\" clas" +
                                    "s=\"stylish\">");
                            // The textarea content is HTML-encoded, so markup in the stored
                            // description is shown as text and cannot close the textarea.
                            @__w.Write(System.Web.HttpUtility.HtmlEncode((0 == this.hduserdata.Rows.Count ? "" : this.hduserdata.Rows[0]["description"])));
                            @__w.Write("</textarea>\r\n                                    ");
                        }
                        else {
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(this.hduserdata.Rows[0]["description"]));
                            @__w.Write("\r\n                                    ");
                        }
                        @__w.Write("\r\n                               </td>\r\n                               ");
                        if (this.editing) {
                            @__w.Write("\r\n                                    <td valign=\"top\">\r\n                     " +
                                    "                   <input name=\"descriptionlock\" id=\"descriptionlock\" type=\"c" +
                                    "heckbox\" style=\"float: left;\" ");
                            try {
                                if (((this.hduserdata.Rows.Count > 0) 
                                            && (bool)this.hduserdata.Rows[0]["descriptionLock"])) {
                                    @__w.Write(" checked=\"checked\" ");
                                }
                            }
                            catch (System.Exception ) {
                            }
                            @__w.Write("  />\r\n                                        <img src=\"");
                            @__w.Write(GARTATRO.General.PathPrefix());
                            @__w.Write("images/lockedit.png\" title=\"Lock against scanning\" width=\"16\" height=\"16\" style=\"fl" +
                                    "oat: left;\" />\r\n                                    </td>\r\n                                " +
                                "");
                        }
                        @__w.Write("\r\n                             </tr>\r\n                             ");
                    }
                    // Company uses the same visibility and lock rules as name, with companyLock.
                    if ((this.editing 
                                || ((this.hduserdata.Rows.Count > 0) 
                                && ((this.hduserdata.Rows[0]["company"].ToString() != "") 
                                && (bool)this.hduserdata.Rows[0]["companyLock"])))) {
                        this.WriteUTF8ResourceString(@__w, 239129, 291, true);
                        if (this.editing) {
                            @__w.Write("\r\n                                        <input id=\"company\" name=\"company\" value=\"");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode((0 == this.hduserdata.Rows.Count ? "" : this.hduserdata.Rows[0]["company"])));
                            @__w.Write("\" class=\"stylish\"/>   \r\n                                    ");
                        }
                        else {
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(this.hduserdata.Rows[0]["company"]));
                            @__w.Write("\r\n                                    ");
                        }
                        @__w.Write("\r\n                               </td>\r\n                               ");
                        if (this.editing) {
                            @__w.Write("\r\n                                    <td valign=\"top\">\r\n                     " +
                                    "                   <input name=\"companylock\" id=\"companylock\" type=\"checkbo" +
                                    "x\" style=\"float: left;\" ");
                            try {
                                if (((this.hduserdata.Rows.Count > 0) 
                                            && (bool)this.hduserdata.Rows[0]["companyLock"])) {
                                    @__w.Write(" checked=\"checked\" ");
                                }
                            }
                            catch (System.Exception ) {
                            }
                            @__w.Write("  />\r\n                                        <img src=\"");
                            @__w.Write(GARTATRO.General.PathPrefix());
                            @__w.Write("images/lockedit.png\" title=\"Lock against scanning\" width=\"16\" height=\"16\" style=\"fl" +
                                    "oat: left;\" />\r\n                                    </td>\r\n                                " +
                                "");
                        }
                        @__w.Write("\r\n                             </tr>\r\n                             ");
                    }
                    // Department uses the same visibility and lock rules, with departmentLock and
                    // a three-row textarea.
                    if ((this.editing 
                                || ((this.hduserdata.Rows.Count > 0) 
                                && ((this.hduserdata.Rows[0]["department"].ToString() != "") 
                                && (bool)this.hduserdata.Rows[0]["departmentLock"])))) {
                        this.WriteUTF8ResourceString(@__w, 239420, 300, true);
                        if (this.editing) {
                            @__w.Write("\r\n                                            <textarea rows=\"3\" id=\"department\" name=\"departmen" +
                                    "t\" class=\"stylish\">");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode((0 == this.hduserdata.Rows.Count ? "" : this.hduserdata.Rows[0]["department"])));
                            @__w.Write("</textarea>\r\n                                        ");
                        }
                        else {
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(this.hduserdata.Rows[0]["department"]));
                            @__w.Write("\r\n                                        ");
                        }
                        @__w.Write("\r\n                                   </td>\r\n                                   ");
                        if (this.editing) {
                            @__w.Write("\r\n                                        <td valign=\"top\">\r\n                                            <input name=\"departmentlock\" id=\"departmentlock\" type=\"checkbox\" style=\"float: left;\" ");
                            try {
                                if (((this.hduserdata.Rows.Count > 0) 
                                            && (bool)this.hduserdata.Rows[0]["departmentLock"])) {
                                    @__w.Write(" checked=\"checked\" ");
                                }
                            }
                            catch (System.Exception ) {
                            }
                            @__w.Write("  />\r\n                                            <img src=\"");
                            @__w.Write(GARTATRO.General.PathPrefix());
                            @__w.Write("images/lockedit.png\" title=\"Lock against scanning\" width=\"16\" height=\"16\" style=\"fl" +
                                    "oat: left;\" />\r\n                                        </td>\r\n                      " +
                                "              ");
                        }
                        @__w.Write("\r\n                                 </tr>\r\n                             ");
                    }
                    // Info has no lock column. In view mode it is shown whenever non-empty, and
                    // edit mode writes a textarea without a lock checkbox.
                    if ((this.editing 
                                || ((this.hduserdata.Rows.Count > 0) 
                                && (this.hduserdata.Rows[0]["info"].ToString() != "")))) {
                        this.WriteUTF8ResourceString(@__w, 239720, 294, true);
                        if (this.editing) {
                            @__w.Write("\r\n                                            <textarea rows=\"3\" id=\"info\" name=\"info\" class=\"stylis" +
                                    "h\">");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode((0 == this.hduserdata.Rows.Count ? "" : this.hduserdata.Rows[0]["info"])));
                            @__w.Write("</textarea>\r\n                                        ");
                        }
                        else {
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(this.hduserdata.Rows[0]["info"]));
                            @__w.Write("\r\n                                        ");
                        }
                        @__w.Write("\r\n                                   </td>\r\n                                 </tr>\r\n                             ");
                    }
                    @__w.Write("\r\n                        </table>\r\n                        <br/>\r\n                        <br/>\r\n                    </td>\r\n                    <td valign=\"top\" class=\"stipleft ishduser\" ");
                    if ((this.hduserdata.Rows.Count == 0)) {
                        @__w.Write("style=\"display: none;\"");
                    }
                    @__w.Write(">\r\n                        <table width=\"100%\" cellspacing=\"0\" cellpadding=\"2\" border=\"0\">\r\n                            ");
                    // Email uses the lock rule like name. View mode renders a mailto link.
                    if ((this.editing 
                                || ((this.hduserdata.Rows.Count > 0) 
                                && ((this.hduserdata.Rows[0]["email"].ToString() != "") 
                                && (bool)this.hduserdata.Rows[0]["emailLock"])))) {
                        @__w.Write("\r\n                                <tr>\r\n                           " +
                                "         <td align=\"right\" valign=\"top\"><strong>E-mail:</strong>&nbsp;</t" +
                                "d>\r\n                                    <td align=\"left\" class=\"stippel\"" +
                                ">\r\n                                        ");
                        if (this.editing) {
                            @__w.Write("\r\n                                            <input id=\"email\" name=\"email\" value=" +
                                    "\"");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode((0 == this.hduserdata.Rows.Count ? "" : this.hduserdata.Rows[0]["email"])));
                            @__w.Write("\" class=\"stylish\"/>   \r\n                                        ");
                        }
                        else {
                            // The mailto target and the text are the same HTML-encoded value.
                            @__w.Write("\r\n                                            <a href=\"mailto:");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(this.hduserdata.Rows[0]["email"]));
                            @__w.Write("\">");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(this.hduserdata.Rows[0]["email"]));
                            @__w.Write("</a>\r\n                                        ");
                        }
                        @__w.Write("\r\n                                    </td>\r\n                                    ");
                        if (this.editing) {
                            @__w.Write("\r\n                                        <td valign=\"top\">\r\n                                            <input name=\"emaillock\" id=\"emaillock\" type=\"checkbox\" style=\"float: left;\" ");
                            try {
                                if (((this.hduserdata.Rows.Count > 0) 
                                            && (bool)this.hduserdata.Rows[0]["emailLock"])) {
                                    @__w.Write(" checked=\"checked\" ");
                                }
                            }
                            catch (System.Exception ) {
                            }
                            @__w.Write("  />\r\n                                            <img src=\"");
                            @__w.Write(GARTATRO.General.PathPrefix());
                            @__w.Write("images/lockedit.png\" title=\"Lock against scanning\" width=\"16\" height=\"16\" style=\"float: left;\" />\r\n                                        </td>\r\n                                    ");
                        }
                        @__w.Write("\r\n                                </tr>\r\n                            ");
                    }
                    // Address is trimmed before its length test, so whitespace-only addresses
                    // count as empty. The other fields do not trim.
                    if ((this.editing 
                                || ((this.hduserdata.Rows.Count > 0) 
                                && ((0 < this.hduserdata.Rows[0]["address"].ToString().Trim().Length) 
                                && (bool)this.hduserdata.Rows[0]["addressLock"])))) {
                        this.WriteUTF8ResourceString(@__w, 240014, 280, true);
                        if (this.editing) {
                            @__w.Write("\r\n                                        <textarea rows=\"3\" id=\"address\" name=\"address\" class=\"sty" +
                                    "lish\">");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode((0 == this.hduserdata.Rows.Count ? "" : this.hduserdata.Rows[0]["address"])));
                            @__w.Write("</textarea> \r\n                                    ");
                        }
                        else {
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(this.hduserdata.Rows[0]["address"]));
                            @__w.Write("\r\n                                    ");
                        }
                        @__w.Write("\r\n                               </td>\r\n                               ");
                        if (this.editing) {
                            @__w.Write("\r\n                                    <td valign=\"top\">\r\n                                        <input name=\"addresslock\" id=\"addresslock\" type=\"checkbox\" style=\"float: left;\" ");
                            try {
                                if (((this.hduserdata.Rows.Count > 0) 
                                            && (bool)this.hduserdata.Rows[0]["addressLock"])) {
                                    @__w.Write(" checked=\"checked\" ");
                                }
                            }
                            catch (System.Exception ) {
                            }
                            @__w.Write("  />\r\n                                        <img src=\"");
                            @__w.Write(GARTATRO.General.PathPrefix());
                            @__w.Write("images/lockedit.png\" title=\"Lock against scanning\" width=\"16\" height=\"16\" style=\"float: left;\" />\r\n                                    </td>\r\n                                ");
                        }
                        @__w.Write("\r\n                             </tr>\r\n                             ");
                    }
                    // Length > 0 on ToString() is the same test as != "" used elsewhere, so DBNull
                    // also hides this row in view mode.
                    if ((this.editing 
                                || ((this.hduserdata.Rows.Count > 0) 
                                && ((0 < this.hduserdata.Rows[0]["telephone"].ToString().Length) 
                                && (bool)this.hduserdata.Rows[0]["telephoneLock"])))) {
                        this.WriteUTF8ResourceString(@__w, 240294, 282, true);
                        if (this.editing) {
                            @__w.Write("\r\n                                        <input id=\"telephone\" name=\"telephone\" value=\"");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode((0 == this.hduserdata.Rows.Count ? "" : this.hduserdata.Rows[0]["telephone"])));
                            @__w.Write("\" class=\"stylish\"/>   \r\n                                    ");
                        }
                        else {
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(this.hduserdata.Rows[0]["telephone"]));
                            @__w.Write("\r\n                                    ");
                        }
                        @__w.Write("\r\n                               </td>\r\n                               ");
                        if (this.editing) {
                            @__w.Write("\r\n                                    <td valign=\"top\">\r\n                                        <input name=\"telephonelock\" id=\"telephonelock\" type=\"checkbox\" style=\"float: left;\" ");
                            try {
                                if (((this.hduserdata.Rows.Count > 0) 
                                            && (bool)this.hduserdata.Rows[0]["telephoneLock"])) {
                                    @__w.Write(" checked=\"checked\" ");
                                }
                            }
                            catch (System.Exception ) {
                            }
                            @__w.Write("  />\r\n                                        <img src=\"");
                            @__w.Write(GARTATRO.General.PathPrefix());
                            @__w.Write("images/lockedit.png\" title=\"Lock against scanning\" width=\"16\" height=\"16\" style=\"float: left;\" />\r\n                                    </td>\r\n                                ");
                        }
                        @__w.Write("\r\n                             </tr>\r\n                             ");
                    }
                    // Mobile follows the telephone rule with mobileLock.
                    if ((this.editing 
                                || ((this.hduserdata.Rows.Count > 0) 
                                && ((0 < this.hduserdata.Rows[0]["mobile"].ToString().Length) 
                                && (bool)this.hduserdata.Rows[0]["mobileLock"])))) {
                        this.WriteUTF8ResourceString(@__w, 240576, 279, true);
                        if (this.editing) {
                            @__w.Write("\r\n                                        <input id=\"mobile\" name=\"mobile\" value=\"");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode((0 == this.hduserdata.Rows.Count ? "" : this.hduserdata.Rows[0]["mobile"])));
                            @__w.Write("\" class=\"stylish\"/>   \r\n                                    ");
                        }
                        else {
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(this.hduserdata.Rows[0]["mobile"]));
                            @__w.Write("\r\n                                    ");
                        }
                        @__w.Write("\r\n                               </td>\r\n                               ");
                        if (this.editing) {
                            @__w.Write("\r\n                                    <td valign=\"top\">\r\n                                        <input name=\"mobilelock\" id=\"mobilelock\" type=\"checkbox\" style=\"float: left;\" ");
                            try {
                                if (((this.hduserdata.Rows.Count > 0) 
                                            && (bool)this.hduserdata.Rows[0]["mobileLock"])) {
                                    @__w.Write(" checked=\"checked\" ");
                                }
                            }
                            catch (System.Exception ) {
                            }
                            @__w.Write("  />\r\n                                        <img src=\"");
                            @__w.Write(GARTATRO.General.PathPrefix());
                            @__w.Write("images/lockedit.png\" title=\"Lock against scanning\" width=\"16\" height=\"16\" style=\"float: left;\" />\r\n                                    </td>\r\n                                ");
                        }
                        @__w.Write("\r\n                             </tr>\r\n                             ");
                    }
                    // Fax follows the same rule with faxLock.
                    if ((this.editing 
                                || ((this.hduserdata.Rows.Count > 0) 
                                && ((0 < this.hduserdata.Rows[0]["fax"].ToString().Length) 
                                && (bool)this.hduserdata.Rows[0]["faxLock"])))) {
                        this.WriteUTF8ResourceString(@__w, 240855, 276, true);
                        if (this.editing) {
                            @__w.Write("\r\n                                        <input id=\"fax\" name=\"fax\" value=\"");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode((0 == this.hduserdata.Rows.Count ? "" : this.hduserdata.Rows[0]["fax"])));
                            @__w.Write("\" class=\"stylish\"/>   \r\n                                    ");
                        }
                        else {
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(this.hduserdata.Rows[0]["fax"]));
                            @__w.Write("\r\n                                    ");
                        }
                        @__w.Write("\r\n                               </td>\r\n                               ");
                        if (this.editing) {
                            @__w.Write("\r\n                                    <td valign=\"top\">\r\n                                        <input name=\"faxlock\" id=\"faxlock\" type=\"checkbox\" style=\"float: left;\" ");
                            try {
                                if (((this.hduserdata.Rows.Count > 0) 
                                            && (bool)this.hduserdata.Rows[0]["faxLock"])) {
                                    @__w.Write(" checked=\"checked\" ");
                                }
                            }
                            catch (System.Exception ) {
                            }
                            @__w.Write("  />\r\n                                        <img src=\"");
                            @__w.Write(GARTATRO.General.PathPrefix());
                            @__w.Write("images/lockedit.png\" title=\"Lock against scanning\" width=\"16\" height=\"16\" style=\"float: left;\" />\r\n                                    </td>\r\n                                ");
                        }
                        @__w.Write("\r\n                             </tr>\r\n                             ");
                    }
                    // Closes both helpdesk columns and the surrounding table.
                    @__w.Write("\r\n                        </table>\r\n                    <br />\r\n                   " +
                            " <br />\r\n                    </td>\r\n                </tr>\r\n            </tbod" +
                            "y>\r\n        </table>\r\n    ");
                }
                // The tickets list appears only when tickets has rows. The count in the header is
                // the raw row count.
                if ((0 < this.tickets.Rows.Count)) {
                    @__w.Write("\r\n        <div class=\"cbar\" style=\"margin-left: 0px; margin-bottom: 0px;\"><img src=\"");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("images/layers-stack.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"" +
                            "absbottom\" />&nbsp;Tickets <span style=\"font-weight: normal;\">(");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode((object)this.tickets.Rows.Count));
                    this.WriteUTF8ResourceString(@__w, 241131, 896, true);
                    // One row per ticket. Ticket id and subject link to helpdesk/ticket.aspx, and
                    // the popup rel is hdi|| plus the ticket id.
                    foreach (System.Data.DataRow rowT in this.tickets.Rows) {
                        @__w.Write("\r\n                    <tr>\r\n                        <td class=\"lef\"><img " +
                                "src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/startnew16.png\"/></td>\r\n                        <td class=\"lef\" st" +
                                "yle=\"white-space: nowrap;\">");
                        // date is unboxed to DateTime with no DBNull check, so every ticket row
                        // must hold a date.
                        @__w.Write(((System.DateTime)(rowT["date"])).ToString(GARTATRO.User.Current().DateFormatTime));
                        @__w.Write("</td>\r\n                        <td class=\"lef\" style=\"white-space: nowrap;\">");
                        @__w.Write(rowT["ticketid"]);
                        @__w.Write("</td>\r\n                        <td class=\"lef\" style=\"white-space: nowrap;\">\r" +
                                "\n                            <a class=\"popup\" rel=\"hdi||");
                        @__w.Write(rowT["ticketid"]);
                        @__w.Write("\" href=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("helpdesk/ticket.aspx?tid=");
                        @__w.Write(rowT["ticketid"]);
                        @__w.Write("\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(rowT["subject"]));
                        @__w.Write("</a>\r\n                        </td>\r\n                        <td class=\"lef\" sty" +
                                "le=\"white-space: nowrap; color:\"><img align=\"absbottom\" alt=\"\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("helpdesk/icons/");
                        // Type icon and type name are looked up in CacheController by
                        // tickettypeid. The icon is written unencoded into the src, while the name
                        // is HTML-encoded.
                        @__w.Write(GARTATRO.Controllers.CacheController.GetItemFromCache(GARTATRO.Enums.CacheItem.ticketType, GARTATRO.Enums.TranslationAttribute.icon, rowT["tickettypeid"].ToString(), null));
                        @__w.Write("\"/>&nbsp;");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Controllers.CacheController.GetItemFromCache(GARTATRO.Enums.CacheItem.ticketType, GARTATRO.Enums.TranslationAttribute.name, rowT["tickettypeid"].ToString(), null)));
                        @__w.Write("</td>\r\n                        <td class=\"lef\" style=\"white-space: nowrap;" +
                                "\"><span style=\"border-radius: 6px; padding: 2px 5px; background-color: ");
                        // State color and name come from the same cache by ticketstateid. The
                        // color is written unencoded into the inline background-color style.
                        @__w.Write(GARTATRO.Controllers.CacheController.GetItemFromCache(GARTATRO.Enums.CacheItem.ticketState, GARTATRO.Enums.TranslationAttribute.color, rowT["ticketstateid"].ToString(), null));
                        @__w.Write("; font-weight: bold; color: white; box-shadow: 2px 2px 6px #bbb; margin: 0px 6px" +
                                " 6px 0px;\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Controllers.CacheController.GetItemFromCache(GARTATRO.Enums.CacheItem.ticketState, GARTATRO.Enums.TranslationAttribute.name, rowT["ticketstateid"].ToString(), null)));
                        @__w.Write("</span></td>\r\n                        <td class=\"lef\" style=\"width: 100%;\"></" +
                                "td>\r\n                    </tr>    \r\n                ");
                    }
                    @__w.Write("\r\n            </tbody>\r\n        </table>\r\n        </div>\r\n    ");
                }
                // Direct reports appear when underlings has rows. The list box scrolls past 155
                // pixels.
                if ((0 < this.underlings.Rows.Count)) {
                    @__w.Write("\r\n        <div class=\"cbar\" style=\"margin-left: 0px; margin-bottom: 0px;\">" +
                            "<img src=\"");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("images/user-white.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"" +
                            "absbottom\" />&nbsp;Direct reports <span style=\"font-weight: normal;\">(\r\n  " +
                            "          ");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode((object)this.underlings.Rows.Count));
                    @__w.Write(")</span></div>\r\n        <div style=\"margin-bottom: -17px;\">\r\n            <" +
                            "dl style=\"max-height: 155px; overflow-y: auto; margin: 0;margin-bottom:4px;" +
                            "max-height: none\\9 \">\r\n                ");
                    // i starts at 0 and rows with even i get class ne. The first, third and fifth
                    // reports are striped.
                    for (i = 0; (i < this.underlings.Rows.Count); i = (i + 1)) {
                        @__w.Write("\r\n                    <dt ");
                        if (((i % 2) 
                                    == 0)) {
                            @__w.Write("class=\"ne\"");
                        }
                        @__w.Write(" style=\"padding: 3px;\">\r\n                        <img alt=\"\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/users.png\" align=\"absbottom\" style=\"margin-left: 5px;\"/>&nbsp;\r\n    " +
                                "                    ");
                        // The same Built-in Admin rule as for the manager applies to each report
                        // row.
                        if (!((this.underlings.Rows[i]["Userdomain"].ToString() == "..") 
                                        && (this.underlings.Rows[i]["Username"].ToString() == "Unauthenticated"))) {
                            @__w.Write("\r\n                            <a style=\"color: #0084B4;\" class=\"popup\" rel=\"u" +
                                    "||");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.UrlEncode(this.underlings.Rows[i]["Userdomain"].ToString())));
                            @__w.Write("||");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.UrlEncode(this.underlings.Rows[i]["Username"].ToString())));
                            @__w.Write("\" href=\"");
                            @__w.Write(GARTATRO.General.PathPrefix());
                            @__w.Write("user.aspx?username=");
                            // Here the username is URL-encoded and then HTML-encoded, while the
                            // domain is only URL-encoded.
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.UrlEncode(this.underlings.Rows[i]["Username"].ToString())));
                            @__w.Write("&amp;userdomain=");
                            @__w.Write(System.Web.HttpUtility.UrlEncode(this.underlings.Rows[i]["Userdomain"].ToString()));
                            @__w.Write("\">");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(this.underlings.Rows[i]["Displayname"]));
                            @__w.Write("</a>\r\n                        ");
                        }
                        else {
                            @__w.Write("\r\n                            <span>Built-in Admin</span>\r\n                  " +
                                    "      ");
                        }
                        @__w.Write("\r\n                    </dt>\r\n                ");
                    }
                    @__w.Write("\r\n            </dl>\r\n            <br />\r\n        </div>\r\n    ");
                }
                // The logon-computer table appears when logoncomputers has rows. The header shows
                // the row count.
                if ((0 < this.logoncomputers.Rows.Count)) {
                    @__w.Write("\r\n      <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" class=\"up" +
                            "down\">\r\n        <tr>\r\n          <td><div class=\"compback\">\r\n            <" +
                            "table border=\"0\" cellspacing=\"0\" cellpadding=\"0\">\r\n              <tr>\r\n  " +
                            "              <td><img src=\"");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    this.WriteUTF8ResourceString(@__w, 242027, 351, true);
                    @__w.Write(this.logoncomputers.Rows.Count);
                    this.WriteUTF8ResourceString(@__w, 242378, 817, true);
                    // k starts at 1 and rows with even k get class ne. The second and fourth
                    // computers are striped, the opposite phase of the reports list.
                    k = 1;
                    // DefaultView.Table is the view's source table, so rows come in table order,
                    // ignoring any sort or filter set on DefaultView.
                    foreach (System.Data.DataRow rowT in this.logoncomputers.DefaultView.Table.Rows) {
                        @__w.Write("\r\n        <tr ");
                        if (((k % 2) 
                                    == 0)) {
                            @__w.Write("class=\"ne\" ");
                        }
                        @__w.Write(">\r\n          <td width=\"10\" class=\"lef\" ><img src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/Windows16.png\" alt=\"\" width=\"16\" height=\"16\" /></td>\r\n          <t" +
                                "d class=\"lef\" style=\"white-space: nowrap;\">");
                        // lastlogon is unboxed to DateTime with no DBNull check and formatted with
                        // the signed-in user's DateFormatTime.
                        @__w.Write(((System.DateTime)(rowT["lastlogon"])).ToString(GARTATRO.User.Current().DateFormatTime));
                        @__w.Write("</td>\r\n          <td class=\"lef\" style=\"white-space: nowrap;\"><a href=\"asset." +
                                "aspx?AssetID=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(rowT["AssetID"]));
                        @__w.Write("\" > ");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.General.GetAssetID(rowT["AssetUnique"].ToString())));
                        @__w.Write("</a></td>\r\n          <td class=\"lef\" style=\"white-space: nowrap;\"><a h" +
                                "ref=\"report.aspx?det=Web50getdomain&amp;title=Computers in domain ");
                        @__w.Write(System.Web.HttpUtility.UrlEncode(rowT["Domain"].ToString()));
                        @__w.Write("&amp;@domain=");
                        @__w.Write(System.Web.HttpUtility.UrlEncode(rowT["Domain"].ToString()));
                        @__w.Write("\"\r\n                                       > ");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(rowT["Domain"]));
                        @__w.Write("</a></td>\r\n          <td class=\"lef\"  style=\"white-space: nowrap;\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(rowT["Description"]));
                        @__w.Write("</td>\r\n          <td class=\"lef\" style=\"white-space: nowrap;\">");
                        // The marker value notscanned.png is left blank. The empty catch also
                        // leaves the cell blank if reading or encoding OS throws, for example when
                        // the column is missing.
                        try {
                            if ((rowT["OS"].ToString() != "notscanned.png")) {
                                @__w.Write(System.Web.HttpUtility.HtmlEncode(rowT["OS"]));
                            }
                        }
                        catch {
                        }
                        @__w.Write("</td>\r\n          <td class=\"lef\"  style=\"white-space: nowrap;\">");
                        // SP is HTML-encoded with no guard, unlike OS.
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(rowT["SP"]));
                        @__w.Write("</td>\r\n          <td class=\"lef\">&nbsp;</td>\r\n          </tr>\r\n        ");
                        k = (k + 1);
                    }
                    @__w.Write("\r\n        </table><br />");
                }
                // The group list appears when DsADgroups has rows.
                if ((0 < this.DsADgroups.Rows.Count)) {
                    @__w.Write("\r\n            <div class=\"cbar\" style=\"margin-left: 0px; margin-bottom: 0px;\">" +
                            "<img src=\"");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    this.WriteUTF8ResourceString(@__w, 243195, 275, true);
                    // groupCounter is reset here and increased inside the stripe test.
                    groupCounter = 0;
                    foreach (System.Data.DataRow Drow in this.DsADgroups.Rows) {
                        @__w.Write("\r\n                                <tr ");
                        // groupCounter is increased before the parity test, so the first row tests
                        // 1 % 2 != 0 and is striped. Rows 1, 3 and 5 get class ne.
                        if ((((groupCounter = (groupCounter + 1)) % 2) 
                                    != 0)) {
                            @__w.Write("class=\"ne\"");
                        }
                        @__w.Write(" >\r\n                                    <td class=\"lef\" style=\"white-space: n" +
                                "owrap;\"><img src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/adgroup.png\" alt=\"\" width=\"10\" height=\"10\" /></td>\r\n           " +
                                "                         <td class=\"lef\" style=\"white-space: nowrap;\">  <a href" +
                                "=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        // The link passes the group name URL-encoded inside the title and the
                        // group id HTML-encoded as @id. The description appears in both the title
                        // attribute and its own cell.
                        @__w.Write("report.aspx?det=web50usersbyadgroup&title=Active%20Directory%20group:%20");
                        @__w.Write(System.Web.HttpUtility.UrlEncode(Drow["groupname"].ToString()));
                        @__w.Write("&@id=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(Drow["id"]));
                        @__w.Write("\" title=\"");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(Drow["Description"]));
                        @__w.Write("\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(Drow["groupname"]));
                        @__w.Write("</a></td>\r\n                                    <td class=\"lef\" style=\"white-space" +
                                ": nowrap;\"> ");
                        if ((Drow["Description"].ToString() != "")) {
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(Drow["Description"]));
                        }
                        @__w.Write("</td>\r\n                                    <td class=\"lef\" width=\"100%\"> </td>\r\n " +
                                "                               </tr>\r\n                                ");
                    }
                    @__w.Write("\r\n            </table>\r\n            </div>\r\n             <br class=\"clear\"/>\r\n        ");
                }
                // The relation table appears when relations exist, or in edit mode for a stored
                // user, so an empty table can be shown for adding relations.
                if (((0 < this.DsAssetUserRelations.Rows.Count) 
                            || (this.editing 
                                && ((0 < this.dsuser.Rows.Count) 
                                && this.existsInDatabase)))) {
                    @__w.Write("\r\n\r\n                <div class=\"cbar\" style=\"margin-left: 0px; margin-bottom: 0px;\"><img src=\"");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    this.WriteUTF8ResourceString(@__w, 243470, 1054, true);
                    if (this.editing) {
                        @__w.Write("<td width=\"16\" valign=\"middle\" class=\"tblcell\" style=\"height: 14px;\"></td>");
                    }
                    @__w.Write("\r\n                            <td valign=\"middle\" class=\"tblcell\" style=\"width: 100%" +
                            ";\">&nbsp;</td>\r\n                        </tr>\r\n                        </thead>\r\n  " +
                            "                      <tbody>\r\n                    \r\n                            " +
                            "");
                    // Each relation row uses Tel parity for striping and increments Tel at its
                    // end.
                    foreach (System.Data.DataRow rowT in this.DsAssetUserRelations.Rows) {
                        @__w.Write("\r\n      \r\n                            <tr ");
                        // With Tel at 0 the first row is striped. If Tel arrives at 1 because the
                        // advanced section left it untouched, the striping phase flips.
                        if (((this.Tel % 2) 
                                    == 0)) {
                            @__w.Write("class=\"ne\" ");
                        }
                        @__w.Write(">\r\n                                <td width=\"20\" align=\"center\" class=\"sti" +
                                "ppel\"><img width=\"16\" height=\"16\" valign=\"top\" style=\"margin-top:2px\"" +
                                " src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(rowT["iconType"]));
                        @__w.Write("\"/></td>\r\n                                <td width=\"75\" align=\"center\"" +
                                " class=\"stippel reldate\" ");
                        // The title appears whenever the edit query value is present, even if it
                        // is 0.
                        if ((this.Request["edit"] != null)) {
                            @__w.Write("title=\"click to alter\"");
                        }
                        @__w.Write(">\r\n                                    <span>");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(((System.DateTime)(rowT["StartDate"])).ToString(GARTATRO.User.Current().DateFormat)));
                        @__w.Write("</span>\r\n                                    ");
                        // Hidden inputs are written only for edit=1 exactly, so edit=0 gives the
                        // title but no inputs.
                        if (((this.Request["edit"] != null) 
                                    && (this.Request["edit"] == "1"))) {
                            // Inputs are named by RelationID, e.g. startdate42 for relation 42.
                            // The hidden value repeats the date formatted with the signed-in
                            // user's DateFormat.
                            @__w.Write("<input id=\"startdate");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(rowT["RelationID"]));
                            @__w.Write("\" name=\"startdate");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(rowT["RelationID"]));
                            @__w.Write("\" type=\"hidden\" value=\"");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(((System.DateTime)(rowT["StartDate"])).ToString(GARTATRO.User.Current().DateFormat)));
                            @__w.Write("\"/>");
                        }
                        @__w.Write("\r\n                                </td>\r\n                                <td alig" +
                                "n=\"left\" class=\"lef\">\r\n                                    <p style=\"mar" +
                                "gin-top: 3px; margin-bottom: 1px; white-space: nowrap; padding-right: 30" +
                                "px;\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(rowT["Type"]));
                        @__w.Write("</p>\r\n                                    ");
                        if (((this.Request["edit"] != null) 
                                    && (this.Request["edit"] == "1"))) {
                            // usercomments plus RelationID holds the comment text, HTML-encoded
                            // into the value attribute.
                            @__w.Write("<input id=\"usercomments");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(rowT["RelationID"]));
                            @__w.Write("\" name=\"usercomments");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(rowT["RelationID"]));
                            @__w.Write("\" value=\"");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(rowT["Comments"]));
                            @__w.Write("\" type=\"hidden\"/>");
                        }
                        @__w.Write("\r\n                                </td>\r\n                                <td wid" +
                                "th=\"20\" align=\"center\" class=\"stippel\" style=\"border-left: 1px dotted" +
                                " #E1E1E1;\"><img width=\"16\" height=\"16\" valign=\"top\" style=\"margin-top" +
                                ":2px;\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(rowT["icon"]));
                        @__w.Write("\"/></td>\r\n                                <td class=\"lef\"><a style=\"whi" +
                                "te-space: nowrap; padding-right: 30px;\" class=\"popup\" rel=\"");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(rowT["AssetID"]));
                        @__w.Write("\" href=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("asset.aspx?assetid=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(rowT["AssetID"]));
                        @__w.Write("\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(rowT["AssetName"]));
                        @__w.Write("</a></td>\r\n                                <td class=\"lef");
                        // The changeComment class and its title depend on Request["edit"] being
                        // present, matching the CSS added by the head section in edit mode.
                        if ((this.Request["edit"] != null)) {
                            @__w.Write(" changeComment");
                        }
                        @__w.Write("\" ");
                        if ((this.Request["edit"] != null)) {
                            @__w.Write("title=\"click to alter\"");
                        }
                        @__w.Write(">\r\n                                    ");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(rowT["Comments"]));
                        @__w.Write("\r\n                                </td>\r\n                                ");
                        // Edit mode adds a delete link per row whose href and rel both hold the
                        // RelationID, marked with the deleteUserRelation class.
                        if (this.editing) {
                            @__w.Write("<td width=\"20\" align=\"center\" class=\"stippel\"><a href=\"");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(rowT["RelationID"]));
                            @__w.Write("\" rel=\"");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(rowT["RelationID"]));
                            @__w.Write("\" class=\"deleteUserRelation\"><img width=\"16\" height=\"16\" valign=\"top" +
                                    "\" style=\"margin-top:2px;\" src=\"");
                            @__w.Write(GARTATRO.General.PathPrefix());
                            @__w.Write("images/delete16.png\"/></a></td>");
                        }
                        @__w.Write("\r\n                                <td class=\"lef\">&nbsp;</td>\r\n                  " +
                                "          </tr>  \r\n\r\n                            ");
                        // Tel counts the rendered relation rows, and its parity drives the stripe
                        // of the next row.
                        this.Tel = (this.Tel + 1);
                    }
                    @__w.Write(" \r\n                        </tbody>\r\n                    </table>\r\n       " +
                            "      <br class=\"clear\"/>\r\n            ");
                }
                // The add-relation form is written only when editing a stored user that has a row
                // in dsuser.
                if ((this.editing 
                            && ((0 < this.dsuser.Rows.Count) 
                            && this.existsInDatabase))) {
                    @__w.Write("\r\n                <div id=\"addUserRelation\" style=\"margin-top: 5px; width: 720px;" +
                            " margin-bottom: 45px;\">\r\n                    <input id=\"startdate\" class=\"d" +
                            "atepicker required\" type=\"text\" value=\"");
                    // The start date defaults to the server's current local time, formatted with
                    // the signed-in user's DateFormat.
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(System.DateTime.Now.ToString(GARTATRO.User.Current().DateFormat.ToString())));
                    this.WriteUTF8ResourceString(@__w, 244524, 267, true);
                    // One option per relation type. The value is RelationTypeID, data-icon carries
                    // iconType, and the text is ReverseName.
                    foreach (System.Data.DataRow rowT in this.RelationTypes.Rows) {
                        @__w.Write("\r\n                            <option value=\"");
                        @__w.Write(rowT["RelationTypeID"]);
                        @__w.Write("\" data-icon=\"");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(rowT["iconType"]));
                        @__w.Write("\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(rowT["ReverseName"]));
                        @__w.Write("</option>\r\n                        ");
                    }
                    // Remainder of the add-relation form, written only within this edit branch.
                    this.WriteUTF8ResourceString(@__w, 244791, 944, true);
                }
                // Closing slice, written on every render path.
                this.WriteUTF8ResourceString(@__w, 245735, 340, true);
            }
        }
        
        /// <summary>
        /// Prepares a value for a single-quoted JavaScript string inside an href attribute.
        /// JavaScriptStringEncode escapes quotes, backslashes and control characters. Each % then
        /// becomes \x25, so the browser's percent-decoding of a javascript: URL cannot turn text
        /// such as %27 into a quote. For example, 50% becomes 50\x25 and the script still receives
        /// 50%. HtmlEncode is applied last for the attribute layer.
        /// </summary>
        private static string EncodeScriptArgument(object value) {
            // Convert.ToString returns "" for null and DBNull, so those values produce an empty
            // argument.
            string text = System.Web.HttpUtility.JavaScriptStringEncode(System.Convert.ToString(value));
            // The % replacement must precede HtmlEncode, whose entities contain & and ; but never
            // %, so reversing the order would not change this result.
            return System.Web.HttpUtility.HtmlEncode(text.Replace("%", "\\x25"));
        }
        
        /// <summary>
        /// Configures the page and registers its two content templates. EnableViewState and
        /// EnableEventValidation are switched off, and InitializeCulture runs before the templates
        /// are added.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.user_aspx @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__ctrl.Title = "";
            // The master page supplies the surrounding layout and the form the head script refers
            // to by ClientID.
            @__ctrl.MasterPageFile = "~/main.master";
            @__ctrl.ResponseEncoding = "utf-8";
            // With view state and event validation off, this page keeps no control state between
            // posts; any posted values are read from the request directly.
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            // Culture is initialized before the templates are registered, so later formatting on
            // this request uses it.
            this.InitializeCulture();
            // AddContentTemplate matches by name, so HeadContent and MainContent must equal
            // ContentPlaceHolder IDs in main.master for these delegates to be used.
            this.AddContentTemplate("HeadContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlHeadContent1)));
            this.AddContentTemplate("MainContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent2)));
            // The only parsed child is a newline literal; all visible content comes from the two
            // templates.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// Runs early in the page life cycle. The order matters: point the page at the shared
        /// resource, build the tree, then attach the dependencies.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // The resource pointer must be set before any WriteUTF8ResourceString call, so it is
            // set here, before the templates can render.
            this.SetStringResourcePointer(global::ASP.user_aspx.@__stringResource, 0);
            // Builds the tree on this instance, which registers both content templates.
            this.@__BuildControlTree(this);
            // Attaches the shared dependency list loaded by the first constructor.
            this.AddWrappedFileDependencies(global::ASP.user_aspx.@__fileDependencies);
        }
        
        /// <summary>
        /// Returns a fixed number that identifies the page type. It does not vary per instance or
        /// request.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // A constant, so every instance of the type reports the same value.
            return 1458821110;
        }
        
        /// <summary>
        /// Request entry point. It defers to the Page pipeline, which calls FrameworkInitialize and
        /// later the render delegates.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
