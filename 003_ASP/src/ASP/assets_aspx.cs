/*
 * Renders the all-assets page inside the main.master layout by writing its head and main content
 * straight to the response as text rather than as a tree of server controls. The constructor fills
 * shared static caches once: the page's string resource and the wrapped dependencies on its four
 * source files. FrameworkInitialize then points the page at that resource before building the
 * tree, so each WriteUTF8ResourceString call copies a fixed offset and length range of it. The
 * tree registers two content templates whose build methods only attach render delegates. At render
 * time those delegates interleave resource slices with values taken from the request's edit flag,
 * the current user's license and permissions, and tables and flags from the base class.
 */
namespace ASP {
    
    
    /// <summary>
    ///assets_aspx
    ///</summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class assets_aspx : global::Assets, global::System.Web.IHttpHandler {
        
        /// <summary>
        /// Set by the first instance once it has filled the two caches below, so later instances of
        /// the page skip reading the resource and building the dependency list.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Shared string resource holding the page's static markup; WriteUTF8ResourceString copies
        /// byte ranges out of it once FrameworkInitialize has registered it with
        /// SetStringResourcePointer.
        /// </summary>
        private static object @__stringResource;
        
        /// <summary>
        /// Wrapped dependencies on the four source files listed in the constructor;
        /// AddWrappedFileDependencies attaches them to each instance.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// Sets the page's virtual path, fills the static caches on first use, and raises the
        /// script timeout for this request.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public assets_aspx() {
            // ReadStringResource and GetWrappedFileDependencies below rely on the page knowing its
            // own virtual path, so this is set before they run.
            this.AppRelativeVirtualPath = "~/Assets.aspx";
            // The check and the flag at the end let only the first instance pay for reading the
            // resource; the flag is set last, so the two caches are filled before any instance
            // sees it as true.
            if ((global::ASP.assets_aspx.@__initialized == false)) {
                global::ASP.assets_aspx.@__stringResource = this.ReadStringResource();
                string[] dependencies;
                // Lists the page, its master page and both code-behind files, so a change to any
                // of the four is tracked as a dependency of this page.
                dependencies = new string[4];
                dependencies[0] = "~/Assets.aspx";
                dependencies[1] = "~/main.master";
                dependencies[2] = "~/main.master.cs";
                dependencies[3] = "~/Assets.aspx.cs";
                global::ASP.assets_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.assets_aspx.@__initialized = true;
            }
            // HttpServerUtility.ScriptTimeout is in seconds, so 30000000 allows roughly 347 days
            // (30000000 / 86400). In effect, long asset listings are not cut off by the request
            // timeout.
            this.Server.ScriptTimeout = 30000000;
        }
        
        /// <summary>
        /// Attaches the head render delegate to the HeadContent placeholder, so at render time the
        /// placeholder calls __RenderContent1 instead of rendering child controls.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent1(global::System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__RenderContent1));
        }
        
        /// <summary>
        /// Writes the HeadContent markup: title, script includes, the page script and the style
        /// block. Slices and dynamic values are written strictly in sequence and often split a
        /// token in the middle. For example, the literal before the version value ends with "?" and
        /// the version supplies the query string. Reordering or dropping a Write therefore breaks
        /// the emitted HTML or JavaScript. Each slice starts where the previous one ended: 119326 +
        /// 4394 = 123720, which is the next offset.
        /// </summary>
        private void @__RenderContent1(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n<title> Ralvorix | All Assets</title>\r\n<script src=\"");
            // The web version is appended as a query string, so the script URL changes whenever
            // GetWebversion(false) changes and a cached copy is not reused.
            @__w.Write(this.ResolveUrl(("~/js/JSON2.js?" + global::GARTATRO.General.GetWebversion(false))));
            @__w.Write("\" type=\"text/javascript\" language=\"javascript\"></script>\r\n<script src=\"js" +
                    "/jquery.maskedinput-1.3.min.js?");
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(global::GARTATRO.General.GetWebversion(false)));
            this.WriteUTF8ResourceString(@__w, 119326, 4394, true);
            // PathPrefix() is written unencoded in front of relative image, page and script paths
            // throughout both render methods, so links in the markup resolve against that prefix
            // rather than the current URL.
            @__w.Write(global::GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 123720, 1285, true);
            @__w.Write(global::GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 125005, 5865, true);
            // When the license's AboveAssetLimit check fails against the base class's
            // licensedAssets count, a "Maximum asset count" dialog is added to the script, linking
            // to configuration/Default.aspx.
            if (global::GARTATRO.User.Current().License.AboveAssetLimit(this.licensedAssets)) {
                this.WriteUTF8ResourceString(@__w, 130870, 334, true);
                @__w.Write(global::GARTATRO.General.PathPrefix());
                @__w.Write("configuration/Default.aspx'> here </a></div>\" , 'Maximum asset count', '');    \r\n" +
                        "                    \r\n                ");
            }
            this.WriteUTF8ResourceString(@__w, 131204, 3981, true);
            // HttpRequest's indexer searches the query string, form, cookies and server variables,
            // so edit can come from any of them. Only the exact value "1" counts; a missing key or
            // any other value takes the else branch.
            if (((this.Request["edit"] != null) 
                        && (this.Request["edit"] == "1"))) {
                // In edit mode this literal takes the place of everything in the else branch,
                // which covers the resource range from 135185 to 140239 (135185 + 1680 + 469 + 480
                // + 1566 + 859 = 140239) and four path prefixes.
                @__w.Write("\r\n                                    getReport(\"Mass change completed.\");\r\n  " +
                        "                              ");
            }
            else {
                this.WriteUTF8ResourceString(@__w, 135185, 1680, true);
                @__w.Write(global::GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(@__w, 136865, 469, true);
                @__w.Write(global::GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(@__w, 137334, 480, true);
                @__w.Write(global::GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(@__w, 137814, 1566, true);
                @__w.Write(global::GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(@__w, 139380, 859, true);
            }
            this.WriteUTF8ResourceString(@__w, 140239, 1919, true);
            @__w.Write(global::GARTATRO.General.PathPrefix());
            @__w.Write("AssetActions.aspx?action=selectasset&append=1&type=relation\', \"Se" +
                    "lect asset\", function (data) {\r\n                var dat = JSON.parse(data" +
                    ");\r\n                $(\'#selectedForRelation\').html(\'<img width=\"10\" heig" +
                    "ht=\"10\" src=\"");
            @__w.Write(global::GARTATRO.General.PathPrefix());
            // The verbatim string doubles its quotes, so each "" becomes one " in the JavaScript
            // that builds the selected-asset link from dat[0] and dat[2].
            @__w.Write(@"images/' + dat[2] + '"" alt=""""/>' + '&nbsp;<a style=""color: #003399;"" class=""popup"" rel=""' + dat[0] + '"" href=""");
            @__w.Write(global::GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 142158, 523, true);
            @__w.Write(global::GARTATRO.General.PathPrefix());
            @__w.Write("AssetActions.aspx?action=selectuser&append=1\', \"Select user\", function (data) {\r\n" +
                    "                var dat = JSON.parse(data);\r\n                $(\'#selectedForRel" +
                    "ation\').html(\'<img width=\"10\" height=\"10\" src=\"");
            @__w.Write(global::GARTATRO.General.PathPrefix());
            @__w.Write("images/users.png\" alt=\"\"/>\' +\r\n                \'&nbsp;<a style=\"col" +
                    "or: #0084B4;\" href=\"");
            @__w.Write(global::GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 142681, 601, true);
            @__w.Write(global::GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 143282, 482, true);
            // The mass edit info dialog is scripted only after a request with edit=1, and only
            // when the base class has set showMassEditInfo.
            if ((((this.Request["edit"] != null) 
                        && (this.Request["edit"] == "1")) 
                        && this.showMassEditInfo)) {
                @__w.Write("\r\n            StandardDialog(\'");
                @__w.Write(global::GARTATRO.General.PathPrefix());
                @__w.Write("AssetActions.aspx?action=masseditinfo\', \"Mass edit info\", function (data" +
                        ") {});\r\n        ");
            }
            this.WriteUTF8ResourceString(@__w, 143764, 1163, true);
            // With several scan servers, the s52 filter value is read from the floating header
            // #newhead2 when it exists, else from #reptablehead2. With one scan server the
            // parameter is still sent but empty ("&s52="), so the request always carries s52.
            if (this.multipleScanservers) {
                @__w.Write("\r\n            if ($(\"#newhead2\").length == 0) url += \"&s52=\" + encodeURIC" +
                        "omponent($(\"#reptablehead2 input#s52\").val());\r\n            else url += \"" +
                        "&s52=\" + encodeURIComponent($(\"#newhead2 input#s52\").val());\r\n        ");
            }
            else {
                @__w.Write("url += \"&s52=\";");
            }
            this.WriteUTF8ResourceString(@__w, 144927, 1313, true);
            // Writes True or False into the script. The value is True only with edit=1 and the
            // EditAssets permission. For example, edit=1 from a user without that permission
            // yields False.
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode((this.Request["edit"] != null) 
                            && ((this.Request["edit"].ToString() == "1") 
                            && global::GARTATRO.User.Current().IsInRole(global::GARTATRO.Enums.Permission.EditAssets))));
            this.WriteUTF8ResourceString(@__w, 146240, 826, true);
            @__w.Write(global::GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 147066, 1061, true);
            @__w.Write(global::GARTATRO.General.PathPrefix());
            @__w.Write("report.aspx?det=Web50getdevicebytype&title=All%20\" + val[3] + \"%20asset" +
                    "s%20&@devicetype=\" + val[57] + \"\\\">\" + val[3] + \"</a></td>\";\r\n            " +
                    "                row += \"<td><a href=\\\"");
            @__w.Write(global::GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 148127, 431, true);
            @__w.Write(global::GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 148558, 302, true);
            @__w.Write(global::GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 148860, 365, true);
            @__w.Write(global::GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 149225, 1661, true);
            @__w.Write(global::GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 150886, 756, true);
            @__w.Write(global::GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 151642, 1509, true);
            // Emits one script line per custom field, 20 in all. For i = 0 the cell id ends in
            // "ee0" and reads val[32]; for i = 19 it ends in "ee19" and reads val[51]. This is the
            // same order as the Custom1 to Custom20 header columns written in the main content.
            for (int i = 0; (i < 20); i = (i + 1)) {
                @__w.Write("\r\n                            row += \"<td id=\\\"editField\" + teller + \"ee" +
                        "\" + ");
                @__w.Write(global::System.Web.HttpUtility.HtmlEncode(i));
                @__w.Write(" + \"\\\" class=\'editCustom fieldpositioning\'>\" + div1 + val[32 + ");
                @__w.Write(global::System.Web.HttpUtility.HtmlEncode(i));
                @__w.Write(" ] + div2 + \"</td>\";  \r\n                        ");
            }
            // The cell after the custom fields shows val[65] and advances the script's j counter.
            // It gets the lastCustom class only when no scan server column follows it.
            @__w.Write("\r\n\r\n                        row += \"<td id=\\\"editField\" + teller + \"e" +
                    "a\" + j++ + \"\\\" class=\'editCustom fieldpositioning ");
            @__w.Write((this.multipleScanservers ? "" : "lastCustom"));
            @__w.Write("\'>\" + val[65] + \"</td>\";\r\n                        ");
            // The extra slice is written only with several scan servers. The main content likewise
            // adds a Scanserver header and an s52 filter input in that case, so row cells and
            // header columns stay in step.
            if (this.multipleScanservers) {
                this.WriteUTF8ResourceString(@__w, 153151, 549, true);
            }
            this.WriteUTF8ResourceString(@__w, 153700, 559, true);
            // Keeps edit=1 in the remove-filters link, so clearing filters does not drop the user
            // out of edit mode. A missing edit value compares unequal to "1" and gives an empty
            // query.
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode((this.Request["edit"] == "1") 
                            ? "?edit=1" : ""));
            @__w.Write("\">here</a> to remove filters.</td></tr>\');\r\n\r\n                ");
            // Click-to-edit handlers are bound only in edit mode for users with EditAssets. This
            // is the same condition that adds the edit arrow style further down, so only clickable
            // cells show the arrow.
            if ((((this.Request["edit"] != null) 
                        && (this.Request["edit"] == "1")) 
                        && global::GARTATRO.User.Current().IsInRole(global::GARTATRO.Enums.Permission.EditAssets))) {
                @__w.Write("\r\n                    $(\'.editCustom\').click(editCustom);\r\n                " +
                        "    $(\'.editCustom\').attr(\'title\', \'Click to edit\');\r\n                ");
            }
            this.WriteUTF8ResourceString(@__w, 154259, 9758, true);
            // The user's date format and first day of week are written unencoded between single
            // quotes in the script; the preceding slice opens the quote and the next literal
            // closes it.
            @__w.Write(global::GARTATRO.User.Current().JDateFormat);
            @__w.Write("\', firstDay: \'");
            @__w.Write(global::GARTATRO.User.Current().Firstdayofweek);
            this.WriteUTF8ResourceString(@__w, 164017, 2255, true);
            // Builds option strings for a state drop-down in the script. Rows with an empty State
            // are skipped. Line breaks are stripped from Statename because a raw newline inside
            // the single-quoted JavaScript literal would end the string early. For example,
            // "Active\r\n" becomes "Active". An option is preselected when the edited cell's HTML
            // equals the cleaned name.
            foreach (global::System.Data.DataRow row in this.states.Rows) {
                if ((row["State"].ToString() != "")) {
                    @__w.Write("\r\n                items += \'<option value=\"");
                    @__w.Write(global::System.Web.HttpUtility.HtmlEncode(row["State"]));
                    @__w.Write("\" \' + (childElement.html() == \'");
                    @__w.Write(global::System.Web.HttpUtility.HtmlEncode(row["Statename"].ToString().Replace("\r\n", "").Replace("\n", "").Replace("\r", "")));
                    @__w.Write("\' ? \'selected=\"selected\"\' : \'\') + \'>");
                    @__w.Write(global::System.Web.HttpUtility.HtmlEncode(row["Statename"].ToString().Replace("\r\n", "").Replace("\n", "").Replace("\r", "")));
                    @__w.Write("</option>\';\r\n                ");
                }
            }
            this.WriteUTF8ResourceString(@__w, 166272, 349, true);
            // Same pattern for asset types, skipping rows with an empty AssetTypename. The label
            // reads "Assettypename"; DataRow lookup by name falls back to a case-insensitive
            // match, so it finds the same column as long as only one casing exists.
            foreach (global::System.Data.DataRow row in this.assettypes.Rows) {
                if ((row["AssetTypename"].ToString() != "")) {
                    @__w.Write("\r\n                items += \'<option value=\"");
                    @__w.Write(global::System.Web.HttpUtility.HtmlEncode(row["AssetType"]));
                    @__w.Write("\" \' + (childElement.html() == \'");
                    @__w.Write(global::System.Web.HttpUtility.HtmlEncode(row["AssetTypename"].ToString().Replace("\r\n", "").Replace("\n", "").Replace("\r", "")));
                    @__w.Write("\' ? \'selected=\"selected\"\' : \'\') + \'>");
                    @__w.Write(global::System.Web.HttpUtility.HtmlEncode(row["Assettypename"].ToString().Replace("\r\n", "").Replace("\n", "").Replace("\r", "")));
                    @__w.Write("</option>\';\r\n                ");
                }
            }
            this.WriteUTF8ResourceString(@__w, 166621, 350, true);
            // Scan server options use Servername as the value, the comparison text and the label,
            // and no rows are skipped, so an empty name yields an empty option.
            foreach (global::System.Data.DataRow row in this.scanservers.Rows) {
                @__w.Write("\r\n                items += \'<option value=\"");
                @__w.Write(global::System.Web.HttpUtility.HtmlEncode(row["Servername"]));
                @__w.Write("\" \' + (childElement.html() == \'");
                @__w.Write(global::System.Web.HttpUtility.HtmlEncode(row["Servername"]));
                @__w.Write("\' ? \'selected=\"selected\"\' : \'\') + \'>");
                @__w.Write(global::System.Web.HttpUtility.HtmlEncode(row["Servername"]));
                @__w.Write("</option>\';\r\n                ");
            }
            this.WriteUTF8ResourceString(@__w, 166971, 5246, true);
            @__w.Write(global::GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 172217, 1304, true);
            @__w.Write(global::GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 173521, 5014, true);
            @__w.Write(global::GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 178535, 263, true);
            @__w.Write(global::GARTATRO.General.PathPrefix());
            // These literals continue a switch in the script that picks a status icon per ping
            // response: case 2 gets nok.png, case 3 gets orange.png, and the default case gets the
            // image whose path follows. The prefix has to precede each image path.
            @__w.Write("images/ok.png\");\r\n                            break;\r\n                   " +
                    "     case 2: //offline\r\n                            $($asset).attr(\"src" +
                    "\", \"");
            @__w.Write(global::GARTATRO.General.PathPrefix());
            @__w.Write("images/nok.png\");\r\n                            break;\r\n                 " +
                    "       case 3: //vproAMT\r\n                            $($asset).attr(\"s" +
                    "rc\", \"");
            @__w.Write(global::GARTATRO.General.PathPrefix());
            @__w.Write("images/orange.png\");\r\n                            break;\r\n             " +
                    "           default: //neutral response\r\n                        $($as" +
                    "set).attr(\"src\", \"");
            @__w.Write(global::GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 178798, 2270, true);
            @__w.Write(global::GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 181068, 1153, true);
            // Same s52 choice as earlier in the script, repeated for a second request URL built
            // later in the script.
            if (this.multipleScanservers) {
                @__w.Write("\r\n                    if ($(\"#newhead2\").length == 0) url += \"&s52=\" " +
                        "+ encodeURIComponent($(\"#reptablehead2 input#s52\").val());\r\n               " +
                        "     else url += \"&s52=\" + encodeURIComponent($(\"#newhead2 input#s52\").v" +
                        "al());\r\n                ");
            }
            else {
                @__w.Write("url += \"&s52=\";");
            }
            this.WriteUTF8ResourceString(@__w, 182221, 542, true);
            // For a Free edition, or an Expired or Downgraded license, only a short slice is
            // written and the deployment share check is left out of the script.
            if (((global::GARTATRO.User.Current().License.Edition == global::GARTATRO.LicenseType.Free) 
                        || ((global::GARTATRO.User.Current().License.Status == global::GARTATRO.LicenseStatus.Expired) 
                        || (global::GARTATRO.User.Current().License.Status == global::GARTATRO.LicenseStatus.Downgraded)))) {
                this.WriteUTF8ResourceString(@__w, 182763, 281, true);
            }
            else {
                @__w.Write("\r\n                if (\"");
                // The text form of IsShareFilledIn() is placed inside a JavaScript string literal
                // and compared there, so the check happens in the browser with a value fixed at
                // render time.
                @__w.Write(global::GARTATRO.CF.DeploymentActions.IsShareFilledIn());
                this.WriteUTF8ResourceString(@__w, 183044, 391, true);
                @__w.Write(global::GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(@__w, 183435, 1222, true);
                // This link is built from the application root via ResolveUrl("~/") rather than
                // PathPrefix(), so it points to deployment/packageshares.aspx under the root.
                @__w.Write(global::System.Web.HttpUtility.HtmlEncode(this.ResolveUrl("~/")));
                @__w.Write("deployment/packageshares.aspx\'>here</a> to enter the details.\", \"Warning" +
                        "\", \"warning\");\r\n                }\r\n                ");
            }
            // Closes the page script and opens the style block; the sort and header background
            // rules below embed the path prefix inside url(...).
            @__w.Write("\r\n            }\r\n        });\r\n</script>\r\n    \r\n \r\n\r\n<style type=\"text/css" +
                    "\">\r\n\r\n                \r\n   .rred .popup {\r\n       color: red;\r\n   } " +
                    "\r\n   .rred a {\r\n       color: red;\r\n   }    \r\n     .sorting_asc {\r\n    " +
                    "   background: url(\"");
            @__w.Write(global::GARTATRO.General.PathPrefix());
            @__w.Write("images/sort_desc.png\") no-repeat scroll right center transparent;\r\n    }\r\n " +
                    "   .sorting_desc {\r\n        \r\n         background: url(\"");
            @__w.Write(global::GARTATRO.General.PathPrefix());
            @__w.Write("images/sort_asc.png\") no-repeat scroll right center transparent;\r\n    }\r\n" +
                    "        #newhead,#reptablehead, #newhead2 {\r\n            table-layout: fixed;\r\n" +
                    "            cursor: pointer;\r\n            margin-left: 130px;           \r\n" +
                    "            background: url(");
            @__w.Write(global::GARTATRO.General.PathPrefix());
            @__w.Write("images/table_header_gradient_1.png);          \r\n            background: url(");
            @__w.Write(global::GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 184657, 630, true);
            @__w.Write(global::GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 185287, 2223, true);
            @__w.Write(global::GARTATRO.General.PathPrefix());
            @__w.Write(@"images/search.png"") no-repeat right;
        }
        #reptitle {
            
            width: 900%;
            position: fixed;
             background-image: url(""");
            @__w.Write(global::GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 187510, 2533, true);
            @__w.Write(global::GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 190043, 813, true);
            // The edit arrow style is emitted under the same condition as the click handlers:
            // edit=1 and the EditAssets permission.
            if ((((this.Request["edit"] != null) 
                        && (this.Request["edit"].ToString() == "1")) 
                        && global::GARTATRO.User.Current().IsInRole(global::GARTATRO.Enums.Permission.EditAssets))) {
                @__w.Write("\r\n        .editCustom \r\n        {\r\n            cursor: pointer;   \r\n    " +
                        "        background: url(");
                @__w.Write(global::GARTATRO.General.PathPrefix());
                @__w.Write(@"images/editArrow.png) no-repeat bottom right;
        }
    ");
            }
            this.WriteUTF8ResourceString(@__w, 190856, 2543, true);
        }
        
        /// <summary>
        /// Attaches the main render delegate to the MainContent placeholder, in the same way as the
        /// head content.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent2(global::System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__RenderContent2));
        }
        
        /// <summary>
        /// Writes the MainContent markup: the action menu, filtered by the user's permissions, then
        /// the report title and the table header with its filter row. The ping row, the Options
        /// header, the QR code rows and the title are written for every user; the other actions
        /// depend on a permission check.
        /// </summary>
        private void @__RenderContent2(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
            this.WriteUTF8ResourceString(@__w, 193399, 660, true);
            // EditAssets unlocks the New Asset and New Location rows here, and the delete, group,
            // relation and mass edit rows further down.
            if (global::GARTATRO.User.Current().IsInRole(global::GARTATRO.Enums.Permission.EditAssets)) {
                @__w.Write("\r\n            <tr>\r\n                <td width=\"16\" align=\"left\"><img src=\"");
                @__w.Write(global::GARTATRO.General.PathPrefix());
                @__w.Write("images/addtab.png\" width=\"16\" height=\"16\" /></td>\r\n                <td wid" +
                        "th=\"100%\" class=\"stippel\"><a class=\"clicklink\" href=\"");
                @__w.Write(global::GARTATRO.General.PathPrefix());
                @__w.Write(@"editasset.aspx?new=1"">New Asset</a></td>
                    </tr>
            <tr>
                <td width=""16"" align=""left""><img src=""");
                @__w.Write(global::GARTATRO.General.PathPrefix());
                @__w.Write("images/addloc.png\" alt=\"\" width=\"16\" height=\"16\"/></td>\r\n            <t" +
                        "d align=\"left\" class=\"stippel\"><a href=\"");
                @__w.Write(global::GARTATRO.General.PathPrefix());
                @__w.Write(@"Map.aspx?new=1"" class=""clicklink"">New Location</a></td>
                </tr>
            ");
            }
            // Rescan and Wake On Lan links target the frmrescan frame and carry a data-action
            // value, which the page script can read.
            if (global::GARTATRO.User.Current().IsInRole(global::GARTATRO.Enums.Permission.RunRescans)) {
                @__w.Write("\r\n                <tr>\r\n                <td width=\"16\" align=\"left\"><img sr" +
                        "c=\"");
                @__w.Write(global::GARTATRO.General.PathPrefix());
                @__w.Write("actions/fullscan.png\" width=\"16\" height=\"16\" /></td>\r\n             " +
                        "   <td width=\"100%\" class=\"stippel\"><a class=\"assetaction clicklink\" h" +
                        "ref=\"");
                @__w.Write(global::GARTATRO.General.PathPrefix());
                @__w.Write("AssetActions.aspx?action=rescans\" target=\"frmrescan\" data-action=\"rescan" +
                        "\">Rescan</a></td>\r\n                </tr>\r\n            ");
            }
            if (global::GARTATRO.User.Current().IsInRole(global::GARTATRO.Enums.Permission.WakeOnLanAssets)) {
                @__w.Write(@"
            <tr > 
                <td width=""16"" align=""left""><img src=""");
                @__w.Write(global::GARTATRO.General.PathPrefix());
                @__w.Write("images/action.png\" width=\"16\" height=\"16\" /></td>\r\n                <td cl" +
                        "ass=\"stippel\"><a class=\"assetaction clicklink\" href=\"");
                @__w.Write(global::GARTATRO.General.PathPrefix());
                @__w.Write("AssetActions.aspx?action=wol\" target=\"frmrescan\" data-action=\"Wake On Lan" +
                        "\">Wake On Lan</a></td>\r\n            </tr>");
            }
            // Ping Assets is shown regardless of permissions; it calls pingassets() in the page
            // script instead of navigating.
            @__w.Write("\r\n            <tr id=\"pingassetrow\">\r\n                <td width=\"16\" align=\"" +
                    "left\"><img src=\"");
            @__w.Write(global::GARTATRO.General.PathPrefix());
            @__w.Write("actions/tester.png\" width=\"16\" height=\"16\" /></td>\r\n                <t" +
                    "d class=\"stippel\"><a class=\"clicklink\" id=\"pinglink\" href=\"javascript:pingas" +
                    "sets()\">Ping Assets </a></td>\r\n            </tr>\r\n            ");
            if (global::GARTATRO.User.Current().IsInRole(global::GARTATRO.Enums.Permission.EditAssets)) {
                @__w.Write("\r\n            <tr>\r\n                <td width=\"16\"><img src=\"");
                @__w.Write(global::GARTATRO.General.PathPrefix());
                @__w.Write("images/delete16.png\" width=\"16\" height=\"16\" alt=\"\" /></td>\r\n              " +
                        "  <td align=\"left\" class=\"stippel\"><a class=\"clicklink assetaction\" hre" +
                        "f=\"");
                @__w.Write(global::GARTATRO.General.PathPrefix());
                @__w.Write("AssetActions.aspx?action=remove\" data-action=\"delete\">Delete</a></td>\r\n  " +
                        "          </tr>\r\n\r\n            <tr>\r\n                <td width=\"16\"><im" +
                        "g src=\"");
                @__w.Write(global::GARTATRO.General.PathPrefix());
                @__w.Write("images/tag_green.png\" width=\"16\" height=\"16\" alt=\"\" /></td>\r\n       " +
                        "         <td align=\"left\" class=\"stippel\"><a class=\"clicklink assetactio" +
                        "n\" href=\"");
                @__w.Write(global::GARTATRO.General.PathPrefix());
                @__w.Write("AssetActions.aspx?action=addtogroup\" data-action=\"addtogroup\">Add To Group</" +
                        "a></td>\r\n            </tr>\r\n\r\n            <tr>\r\n                <td width=\"" +
                        "16\"><img src=\"");
                @__w.Write(global::GARTATRO.General.PathPrefix());
                // The style value is split across two writes, "130p" and "x", which together give
                // "width: 130px".
                @__w.Write("images/relationalmapping.png\" width=\"16\" height=\"16\" alt=\"\" /></td>" +
                        "\r\n                <td align=\"left\" class=\"stippel\"><a style=\"width: 130p");
                @__w.Write("x; white-space: normal;\" class=\"clicklink assetaction\" href=\"");
                @__w.Write(global::GARTATRO.General.PathPrefix());
                @__w.Write("AssetActions.aspx?action=addrelation\" data-action=\"addrelation\">Add Relations</" +
                        "a></td>\r\n            </tr>\r\n\r\n            <tr>\r\n                <td width" +
                        "=\"16\"><img src=\"");
                @__w.Write(global::GARTATRO.General.PathPrefix());
                @__w.Write("images/table_multiple_block.png\" width=\"16\" height=\"16\" alt=\"\" /></td>\r\n" +
                        "                <td align=\"left\" class=\"stippel\"><a style=\"width: 130px" +
                        "; white-space: normal;\" class=\"clicklink assetaction\" href=\"");
                @__w.Write(global::GARTATRO.General.PathPrefix());
                @__w.Write("AssetActions.aspx?action=assetfieldschange\" data-action=\"assetfieldschange\">Mas" +
                        "s Edit Assets</a></td>\r\n            </tr>\r\n\r\n            ");
            }
            @__w.Write("\r\n        <tr>\r\n            <td colspan=\"2\" class=\"tabheader\">Options</td>\r\n       " +
                    " </tr>\r\n        \r\n\r\n        ");
            // Users with EditAssets get one toggle: in edit mode a Viewing Mode link back to plain
            // Assets.aspx, otherwise a Mass Edit Assets link that adds edit=1.
            if (global::GARTATRO.User.Current().IsInRole(global::GARTATRO.Enums.Permission.EditAssets)) {
                if (((this.Request["edit"] != null) 
                            && (this.Request["edit"] == "1"))) {
                    @__w.Write("\r\n                <tr>\r\n                    <td width=\"16\"><img src=\"");
                    @__w.Write(global::GARTATRO.General.PathPrefix());
                    @__w.Write("images/return.png\" width=\"16\" height=\"16\" alt=\"\" /></td>\r\n               " +
                            "     <td align=\"left\" class=\"stippel\"><a style=\"width: 100px; white-" +
                            "space: normal;\" class=\"clicklink\" href=\"");
                    @__w.Write(global::GARTATRO.General.PathPrefix());
                    @__w.Write("Assets.aspx\">Viewing Mode</a></td>\r\n                </tr> \r\n        " +
                            "    ");
                }
                else {
                    @__w.Write("\r\n                <tr>\r\n                    <td width=\"16\"><img sr" +
                            "c=\"");
                    @__w.Write(global::GARTATRO.General.PathPrefix());
                    @__w.Write("images/edit.png\" width=\"16\" height=\"16\" alt=\"\" /></td>\r\n                " +
                            "    <td align=\"left\" class=\"stippel\"><a style=\"width: 100px; white-s" +
                            "pace: normal;\" class=\"clicklink\" href=\"");
                    @__w.Write(global::GARTATRO.General.PathPrefix());
                    @__w.Write("Assets.aspx?edit=1\">Mass Edit Assets</a></td>\r\n                </tr> \r\n  " +
                            "          ");
                }
            }
            @__w.Write("\r\n        \r\n\r\n            <tr>\r\n                <td width=\"16\" align=\"left\"><img" +
                    " src=\"");
            @__w.Write(global::GARTATRO.General.PathPrefix());
            @__w.Write("images/qrcode.png\" width=\"16\" height=\"16\" /></td>\r\n                <td w" +
                    "idth=\"100%\" class=\"stippel\"><a id=\"qrcode\" class=\"clicklink qrprevent\" href" +
                    "=\"");
            @__w.Write(global::GARTATRO.General.PathPrefix());
            @__w.Write("AssetActions.aspx?action=qrcodesingle\">QR Codes (JPG)</a></td>\r\n            </tr>" +
                    "\r\n            <tr>\r\n                <td width=\"16\" align=\"left\"><img src=" +
                    "\"");
            @__w.Write(global::GARTATRO.General.PathPrefix());
            @__w.Write("images/qrcode.png\" width=\"16\" height=\"16\" /></td>\r\n                <td w" +
                    "idth=\"100%\" class=\"stippel\"><a id=\"qrcodes\" class=\"clicklink qrprevent\" hre" +
                    "f=\"");
            @__w.Write(global::GARTATRO.General.PathPrefix());
            @__w.Write("AssetActions.aspx?action=qrcodes\">QR Codes (PDF)</a></td>\r\n            </tr>\r\n     " +
                    "       <tr>\r\n                <td width=\"16\" align=\"left\"><img src=\"");
            @__w.Write(global::GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 194059, 328, true);
            @__w.Write(global::GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 194387, 318, true);
            @__w.Write(global::GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 194705, 258, true);
            // The Deployment section and its Deploy Package link appear only for users with the
            // EditDeployment permission.
            if (global::GARTATRO.User.Current().IsInRole(global::GARTATRO.Enums.Permission.EditDeployment)) {
                @__w.Write("\r\n            <tr>\r\n                <td class=\"tabheader\" colspan=\"2\">\r\n     " +
                        "               Deployment\r\n                </td>\r\n            </tr>\r\n   " +
                        "         <tr>\r\n                <td width=\"16\"><img src=\"");
                @__w.Write(global::GARTATRO.General.PathPrefix());
                @__w.Write("images/package.png\" width=\"16\" height=\"16\"/></td>\r\n                <td" +
                        " class=\"stippel\"><a class=\"executeNow clicklink\" href=\"#\">Deploy Packag" +
                        "e</a></td>\r\n            </tr>\r\n           ");
            }
            @__w.Write(@"      
    </table>
            
            


            
</div>
 
 
    
    

        <div id=""reptitle"">All Assets <span id=""totalassets""></span>
        <a style=""margin-left: 15px;""href=""Assets.aspx");
            // The title link keeps edit=1 when the page is in edit mode, as the remove-filters
            // link does.
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode((this.Request["edit"] == "1") ? "?edit=1" : ""));
            this.WriteUTF8ResourceString(@__w, 194963, 5498, true);
            // Writes 20 custom field header columns. This requires CustomTypesTable to hold at
            // least 20 rows, or Rows[i] throws. Column i has data-field Custom(i+1), for example
            // Custom1 for i = 0. Its label is Displayname, or Customname when Displayname is
            // empty.
            for (int i = 0; (i < 20); i = (i + 1)) {
                @__w.Write("\r\n                        <th id=\"col");
                @__w.Write(global::System.Web.HttpUtility.HtmlEncode(this.CustomTypesTable.Rows[i]["Customname"]));
                @__w.Write("\" data-type=\"");
                @__w.Write(global::System.Web.HttpUtility.HtmlEncode(this.CustomTypesTable.Rows[i]["Type"]));
                @__w.Write("\" data-field=\"Custom");
                @__w.Write(global::System.Web.HttpUtility.HtmlEncode((i + 1)));
                @__w.Write("\" data-customname=\"");
                @__w.Write(global::System.Web.HttpUtility.HtmlEncode(this.CustomTypesTable.Rows[i]["Displayname"]));
                @__w.Write("\" data-values=\"");
                @__w.Write(global::System.Web.HttpUtility.HtmlEncode(this.CustomTypesTable.Rows[i]["Values"]));
                @__w.Write("\"><span style=\"white-space: nowrap;\">");
                @__w.Write(global::System.Web.HttpUtility.HtmlEncode(((this.CustomTypesTable.Rows[i]["Displayname"].ToString() == "") 
                                        ? this.CustomTypesTable.Rows[i]["Customname"] : this.CustomTypesTable.Rows[i]["Displayname"])));
                @__w.Write("</span></th>\r\n                    ");
            }
            // The cleanup column is declared with data-type 3, and the Scanserver column with
            // data-type scanserver; the page script can read both.
            @__w.Write("\r\n                    <th id=\"colPreventCleanup\" data-field=\"PreventCleanup\" d" +
                    "ata-type=\"3\"><span style=\"white-space: nowrap;\">Not affected by cleanup option" +
                    "s</span></th>\r\n                    ");
            if (this.multipleScanservers) {
                @__w.Write("<th id=\"ColScanserver\" data-field=\"Scanserver\" data-type=\"scanserver\"><spa" +
                        "n style=\"white-space: nowrap;\">Scanserver</span></th>");
            }
            @__w.Write("\r\n                    <th style=\"width: 100%;\"></th>\r\n                </tr>\r\n " +
                    "               <tr>\r\n                    ");
            // Writes filter inputs s2 through s50, one per column (49 inputs). The ids match the
            // s-numbered parameters the script reads, such as s52.
            for (int i = 2; (i < 51); i = (i + 1)) {
                @__w.Write("\r\n                           <th><input class=\'filtercol reportsearchfield\' " +
                        "type=\'text\' id=\"s");
                @__w.Write(global::System.Web.HttpUtility.HtmlEncode(i));
                @__w.Write("\" /></th>\r\n                    ");
            }
            this.WriteUTF8ResourceString(@__w, 200461, 392, true);
            // The s52 input exists only with several scan servers, which is why the script reads
            // it only in that case and otherwise sends an empty s52.
            if (this.multipleScanservers) {
                @__w.Write("<th><input class=\'filtercol reportsearchfield\' type=\'text\' id=\"s52\" /></th>");
            }
            this.WriteUTF8ResourceString(@__w, 200853, 442, true);
        }
        
        /// <summary>
        /// Sets page options and registers the two content templates with the master page. Each
        /// template's build method only attaches a render delegate.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.assets_aspx @__ctrl) {
            @__ctrl.Title = "";
            @__ctrl.MasterPageFile = "~/main.master";
            @__ctrl.ResponseEncoding = "utf-8";
            // View state and event validation are turned off for the page.
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            // The names must match the content placeholders in main.master: HeadContent receives
            // the head render method and MainContent the main one.
            this.AddContentTemplate("HeadContent", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent1)));
            this.AddContentTemplate("MainContent", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent2)));
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n"));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n\r\n"));
        }
        
        /// <summary>
        /// Runs before the page lifecycle. The resource pointer is set before the tree is built so
        /// that the render methods, when they later call WriteUTF8ResourceString, read from the
        /// cached resource at offset 0.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::ASP.assets_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.assets_aspx.@__fileDependencies);
            // Turns on request validation, so values read later from the request's collections are
            // checked when accessed.
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns a constant, so every instance of this page reports the same type hash.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 1793854532;
        }
        
        /// <summary>
        /// Hands the request to the base page pipeline, which calls FrameworkInitialize, runs the
        /// lifecycle and renders the content templates.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
