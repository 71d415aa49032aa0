/*
 * Serves a report page that sits inside a master page. On load it checks that the user may view
 * reports, then `Report_Load` fills the public fields: export query string, title, report name,
 * database parameters, read-only flag, change list, scan servers and licensed asset count.
 * `ASP.report_aspx` extends that class and builds the output. Its first constructor call loads the
 * page's string resource and file dependencies into static fields. `FrameworkInitialize` then
 * points the page at that resource and builds a control tree with two content templates. Each
 * template renders through a delegate that mixes resource spans with markup and script, chosen by
 * the `det` request value, the user's roles and license, and the fields that `Page_Load` filled
 * earlier in the request.
 */
using System;
using System.Web;

/// <summary>
/// Implementing `IReadOnlySessionState` gives the page read-only access to session state. It can
/// read the session but cannot save changes to it.
/// </summary>
public class reporttest : GARTATRO.NoViewStatePage, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Query string that is appended, HTML-encoded, to the export and edit-report links in the main
    /// content. `Report_Load` fills it by reference.
    /// </summary>
    public string url;
    /// <summary>
    /// Report title, written HTML-encoded both into the head's title element and into the visible
    /// title span.
    /// </summary>
    public string title;
    /// <summary>
    /// Report name, URL-encoded and then HTML-encoded before it goes into the head script.
    /// </summary>
    public string reportname;
    /// <summary>
    /// Database parameters, passed through `JavaScriptStringEncode` so they can sit inside a script
    /// string literal.
    /// </summary>
    public string dbparams;
    /// <summary>
    /// When true, the Edit Report and Delete Report links are left out of the options menu, even
    /// for users who hold `ReportsCreateEditDelete`.
    /// </summary>
    public bool isreadonly;
    /// <summary>
    /// Optional list of change pages. When it is null the scrolling change list is not rendered at
    /// all. Each row's `display` column supplies both the link's page value and its text.
    /// </summary>
    public System.Data.DataTable dschanges;
    /// <summary>
    /// Scan server rows used to build the log links in the deployment-logs menu. Each row is read
    /// through its server-name column.
    /// </summary>
    public System.Data.DataTable ScanServers;
    /// <summary>
    /// Asset count passed to `License.AboveAssetLimit`, which decides which of two script blocks
    /// the head receives.
    /// </summary>
    public int licensedAssets;

    /// <summary>
    /// Casts the context profile to `DefaultProfile`. A profile of any other type makes the cast
    /// throw `InvalidCastException`.
    /// </summary>
    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((System.Web.Profile.DefaultProfile)(Context.Profile));
        }
    }
    /// <summary>
    /// Casts the current application instance to the `ASP.global_asax` type. Any other type makes
    /// the cast throw.
    /// </summary>
    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return ((ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }

     protected void Page_Load(object sender, System.EventArgs e)
     {
        // The role check runs before any report data is fetched, so `Report_Load` is only reached
        // after it.
        GARTATRO.User.Current().CheckRoleRedirect(GARTATRO.Enums.Permission.ReportsView);
        // All eight fields are passed by reference, so whatever `Report_Load` assigns is what the
        // render methods read later in the same request.
        GARTATRO.WS.Reportaspx.Report_Load(sender, e, ref url, ref title, ref reportname, ref dbparams, ref isreadonly, ref dschanges, ref ScanServers, ref licensedAssets);
    }
}

namespace ASP
{
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class report_aspx : global::reporttest, global::System.Web.IHttpHandler
    {
        
        /// <summary>
        /// Shared by every instance of the page: set to true once the string resource and
        /// dependency list below have been loaded.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the page's string resource. `FrameworkInitialize` registers it so that the
        /// `WriteUTF8ResourceString` calls can read spans from it.
        /// </summary>
        private static object @__stringResource;
        
        /// <summary>
        /// Wrapped list of the files the page depends on, attached to every instance in
        /// `FrameworkInitialize`.
        /// </summary>
        private static object @__fileDependencies;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public report_aspx()
        {
            string[] dependencies;
            // The virtual path is set on each instance, before the one-time static setup.
            this.AppRelativeVirtualPath = "~/report.aspx";
            // Only the first construction loads the resource and dependencies. Later instances
            // reuse the static fields.
            if ((global::ASP.report_aspx.@__initialized == false))
            {
                global::ASP.report_aspx.@__stringResource = this.ReadStringResource();
                dependencies = new string[4];
                // The four paths are the page markup, its master page and their two code files.
                // ASP.NET uses this list to track changes to those files.
                dependencies[0] = "~/report.aspx";
                dependencies[1] = "~/main.master";
                dependencies[2] = "~/main.master.cs";
                dependencies[3] = "~/report.aspx.cs";
                global::ASP.report_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.report_aspx.@__initialized = true;
            }
            // The script timeout is assigned on every construction, not only inside the one-time
            // block.
            this.Server.ScriptTimeout = 30000000;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent1(global::System.Web.UI.Control @__ctrl)
        {
            // The control is rendered through `__RenderContent1` instead of through child
            // controls.
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__RenderContent1));
        }
        
        /// <summary>
        /// Writes the head content: the title, style rules and the page's script. Resource spans
        /// follow one another in order; for example, offset 0 with length 2810 is followed by
        /// offset 2810, then 5313 = 2810 + 2503. Because of that, moving or removing a span call
        /// changes which text lands between the dynamic values.
        /// </summary>
        private void @__RenderContent1(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer)
        {
            @__w.Write("\r\n    <title>");
            // The title is HTML-encoded, so characters such as `<` and `&` in a report title
            // cannot break the title element.
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(this.title));
            this.WriteUTF8ResourceString(@__w, 0, 2810, true);
            // The path prefix is written between style text so that the image URLs resolve
            // relative to the application root.
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/sort_desc.png\") no-repeat scroll right center transparent;\r\n        }\r\n     " +
                    "   .sorting_desc\r\n        {\r\n            background: url(\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 2810, 2503, true);
            // `det` is compared with `==`, which is ordinal and case-sensitive, so `All` does not
            // take the "all" branches here. The tests further down that call `ToLower` are
            // case-insensitive.
            if ((this.Request["det"] == "all"))
            {
                @__w.Write("\r\n            window.progressbar = $( \"#progressbar\" ).progressbar({\r\n                value:" +
                        " false\r\n            });\r\n            ");
            }
            this.WriteUTF8ResourceString(@__w, 5313, 2958, true);
            // The licensed asset count chooses between two script blocks. The block shown when the
            // limit is exceeded includes a link to the configuration page.
            if (GARTATRO.User.Current().License.AboveAssetLimit(this.licensedAssets))
            {
                this.WriteUTF8ResourceString(@__w, 8271, 302, true);
                @__w.Write(GARTATRO.General.PathPrefix());
                @__w.Write("configuration/Default.aspx\'> here </a></div>\" , \'Maximum asset count\', \'\');    \r\n     " +
                        "               ");
            }
            else
            {
                this.WriteUTF8ResourceString(@__w, 8573, 631, true);
            }
            this.WriteUTF8ResourceString(@__w, 9204, 1011, true);
            // On the "all" listing the script uses `totalreport.aspx` with a `remove` value taken
            // from the clicked element's id, then returns to `report.aspx?det=all`. Other reports
            // get the other span.
            if ((this.Request["det"] == "all"))
            {
                this.WriteUTF8ResourceString(@__w, 10215, 365, true);
                @__w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(@__w, 10580, 1028, true);
            }
            else
            {
                this.WriteUTF8ResourceString(@__w, 11608, 335, true);
                @__w.Write(GARTATRO.General.PathPrefix());
                @__w.Write("totalreport.aspx?remove=\" + element.id, \'\', function () {\r\n                " +
                        "            window.location = \"");
                @__w.Write(GARTATRO.General.PathPrefix());
                @__w.Write("report.aspx?det=all\";\r\n                        }).fail(function () { CustomAlert" +
                        "(\"error while removing report...\", \"Error\", \"error\"); });\r\n                 " +
                        "   }\r\n                    else return false;\r\n                });\r\n          " +
                        "  });   \r\n            ");
            }
            @__w.Write("\r\n\r\n            $(\'#reportOptionsExtraItems\').css(\'height\', $(window).height() - 240 " +
                    "+ \'px\');\r\n\r\n//            ");
            // For `web50deploymentLogs` this writes extra script lines that each begin with `//`.
            if ((this.Request["det"] == "web50deploymentLogs"))
            {
                @__w.Write("\r\n//                setInterval(function () {\r\n//                    Getreport(false" +
                        ",false);\r\n//                },\"5000\");    \r\n//            ");
            }
            this.WriteUTF8ResourceString(@__w, 11943, 597, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/nok.png\":\r\n                        a = 2;  \r\n                        break;\r\n " +
                    "                   case \"");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 12540, 311, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/nok.png\":\r\n                        b = 2;  \r\n                        break;\r\n " +
                    "                   case \"");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 12851, 2611, true);
            // The report name is URL-encoded for use as a query value, then HTML-encoded for the
            // surrounding markup. This order keeps characters such as `&` intact in both contexts.
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(this.Server.UrlEncode(this.reportname)));
            // `JavaScriptStringEncode` escapes quotes, backslashes and control characters. It adds
            // no surrounding quotes, so the text around it supplies them.
            @__w.Write(global::System.Web.HttpUtility.JavaScriptStringEncode(this.dbparams));
            this.WriteUTF8ResourceString(@__w, 15462, 2581, true);
            // Outside the "all" listing, header cells get a zero minimum width.
            if ((this.Request["det"] == "all"))
            {
                @__w.Write("\r\n                            head += (\"<th>\" + data.Columns[i] + \"</th>\");\r\n  " +
                        "                       \r\n                            ");
            }
            else
            {
                @__w.Write("\r\n                            head += (\"<th style=\'min-width: 0px;\'>\" + data.Colum" +
                        "ns[i] + \"</th>\");\r\n                            ");
            }
            this.WriteUTF8ResourceString(@__w, 18043, 1257, true);
            // The extra empty header cell appears only when the body rows also get the edit and
            // delete cells added further down. Both depend on the same two conditions, which keeps
            // the header and body column counts in step.
            if (((this.Request["det"] == "all") 
                        && GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.ReportsCreateEditDelete)))
            {
                @__w.Write("\r\n                    head += \"<th></th><th style=\'width: 100%;\'></th></tr><tr><th" +
                        "></th>\";\r\n                    ");
            }
            else
            {
                @__w.Write("\r\n                    head += \"<th style=\'width: 100%;\'></th></tr><tr><th></th>\"" +
                        ";\r\n                    ");
            }
            this.WriteUTF8ResourceString(@__w, 19300, 1053, true);
            // The second header row follows the same rule as the first, so both header rows keep
            // the same number of columns.
            if (((this.Request["det"] == "all") 
                        && GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.ReportsCreateEditDelete)))
            {
                @__w.Write("\r\n                    head += \"<th></th><th style=\'width: 100%;\'></th></tr>\";\r" +
                        "\n                    ");
            }
            else
            {
                @__w.Write("\r\n                    head += \"<th style=\'width: 100%;\'></th></tr>\";\r\n         " +
                        "           ");
            }
            this.WriteUTF8ResourceString(@__w, 20353, 546, true);
            // Writes the bool's text, `True` or `False`. It is true when the report is not the
            // deployment logs, or is a group, and the user holds `PackagesActionAddDelete`.
            @__w.Write((((this.Request["det"] != "web50deploymentLogs") 
                            || GARTATRO.General.IsGroup(this.Request["det"])) 
                            && GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.PackagesActionAddDelete)));
            this.WriteUTF8ResourceString(@__w, 20899, 756, true);
            if ((this.Request["det"] == "all"))
            {
                // This span is added only for the "all" listing.
                this.WriteUTF8ResourceString(@__w, 21655, 270, true);
            }
            this.WriteUTF8ResourceString(@__w, 21925, 1119, true);
            // On the "all" listing, users with edit rights get an edit link per row. It points to
            // `editreport.aspx` with the row's second column as `det`. Everyone else gets a small
            // icon cell, unless the script has set `window.hasicon`.
            if (((this.Request["det"] == "all") 
                        && GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.ReportsCreateEditDelete)))
            {
                @__w.Write("\r\n                    body += \"<td><a title=\'edit report\' href=\'editreport.aspx?d" +
                        "et=\"+data.AddedRows[j][1]+\"\'><img src=\'images/report_edit.png\'\' width=\'16\' he" +
                        "ight=\'16\' border=\'0\' /></a></td>\";\r\n                    ");
            }
            else
            {
                @__w.Write(" \r\n                    if (!window.hasicon) body += \"<td><img width=\'10\' hei" +
                        "ght=\'10\' src=\'images/repsm.gif\' style=\'margin-top:2px;margin-bottom:" +
                        "2px;\'></td>\";\r\n                    ");
            }
            this.WriteUTF8ResourceString(@__w, 23044, 1424, true);
            // The delete link's id is the row's second column. The "all" listing's `remove` script
            // reads the id of the clicked element.
            if (((this.Request["det"] == "all") 
                        && GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.ReportsCreateEditDelete)))
            {
                @__w.Write("\r\n                    body += \"<td><a href=\'#\' title=\'delete report\' class=\'del" +
                        "report\' id=\'\"+data.AddedRows[j][1]+\"\'><img src=\'");
                @__w.Write(GARTATRO.General.PathPrefix());
                @__w.Write("images/delete.png\'/></a></td>\";\r\n                    ");
            }
            this.WriteUTF8ResourceString(@__w, 24468, 3712, true);
            // The script requests totals only on the "all" listing, and only once, while
            // `window.totalss` is still undefined.
            if ((this.Request["det"] == "all"))
            {
                @__w.Write("\r\n            //start getting totals if det=all\r\n            if(window.totalss " +
                        "== undefined) gettotals();\r\n            ");
            }
            this.WriteUTF8ResourceString(@__w, 28180, 3157, true);
            // These path prefixes build the status icon URLs used by the script's case branches:
            // ok, offline, orange and neutral.
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 31337, 257, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/ok.png\");\r\n                            break;\r\n                        cas" +
                    "e 2: //offline\r\n                           $($asset).attr(\"src\", \"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/nok.png\");\r\n                            break;\r\n                       " +
                    " case 3: //vproAMT\r\n                            $($asset).attr(\"src\", \"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/orange.png\");\r\n                            break;\r\n                     " +
                    "   default: //neutral response\r\n                        $($asset).attr(\"src\", " +
                    "\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 31594, 2408, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 34002, 3286, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 37288, 2669, true);
            // Standard edition, or an invalid or missing license, gets a single fixed span. Every
            // other license gets the scheduling script below.
            if (((GARTATRO.User.Current().License.Edition == GARTATRO.LicenseType.Standard) 
                        || ((GARTATRO.User.Current().License.Status == GARTATRO.LicenseStatus.InvalidLicense) 
                        || (GARTATRO.User.Current().License.Status == GARTATRO.LicenseStatus.NoLicense))))
            {
                this.WriteUTF8ResourceString(@__w, 39957, 281, true);
            }
            else
            {
                @__w.Write("\r\n                if(\"");
                // The value of `DeploymentActions.IsShareFilledIn()` is written as text into a
                // quoted script string, followed by a resource span.
                @__w.Write(GARTATRO.CF.DeploymentActions.IsShareFilledIn());
                this.WriteUTF8ResourceString(@__w, 40238, 400, true);
                // A group report opens the scheduling dialog with `source=group` and its asset
                // group id. Other reports, except the deployment logs, open it with
                // `source=report` and their parameters. The deployment logs get neither dialog.
                if (GARTATRO.General.IsGroup(this.Request["det"]))
                {
                    @__w.Write("\r\n                StandardDialog(\"");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("deployment/ScheduleActions.aspx?action=addConfig&source=group&groupID=");
                    // The group id comes straight from the request and is URL-encoded, because it
                    // becomes a query value.
                    @__w.Write(global::System.Web.HttpUtility.UrlEncode(this.Request["@assetgroupid"]));
                    this.WriteUTF8ResourceString(@__w, 40638, 651, true);
                }
                else if ((this.Request["det"] != "web50deploymentLogs"))
                {
                    bool isFirstParam;
                    global::System.Collections.Generic.List<string> paramNames;
                    global::System.Text.StringBuilder reportParamsStringBuilder;
                    string paramValue;
                    isFirstParam = true;
                    // `Request.Params` merges query string, form, cookie and server variable keys,
                    // so an `@`-prefixed name from any of these sources is included.
                    paramNames = System.Linq.Enumerable.ToList(this.Request.Params.AllKeys);
                    reportParamsStringBuilder = new System.Text.StringBuilder();
                    foreach (string paramName in paramNames)
                    {
                        // Null keys are skipped. Only names whose first character is `@` count as
                        // report parameters.
                        if (((paramName != null) 
                                    && (paramName.IndexOf('@') == 0)))
                        {
                            paramValue = this.Request[paramName];
                            // Pairs are joined with `;-;`. For example, `@a=1` then `@b=2` gives
                            // `@a=1;-;@b=2`. Values are added as they are, and the whole string is
                            // encoded once below.
                            reportParamsStringBuilder.Append((isFirstParam
                                        ? paramName + "=" + paramValue
                                        : ";-;" + paramName + "=" + paramValue));
                            isFirstParam = false;
                        }
                    }
                    {
                        // The joined string is URL-encoded as a whole, so the `;-;` separators and
                        // the `=` signs reach `ScheduleActions.aspx` as a single `params` value.
                        string reportParams = System.Web.HttpUtility.UrlEncode(reportParamsStringBuilder.ToString());
                        @__w.Write("\r\n                    StandardDialog(\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("deployment/ScheduleActions.aspx?action=addConfig&report=");
                        // `det` is URL-encoded here as the report name for the scheduling dialog.
                        @__w.Write(global::System.Web.HttpUtility.UrlEncode(this.Request["det"]));
                        @__w.Write("&source=report&params=");
                        @__w.Write(reportParams);
                        this.WriteUTF8ResourceString(@__w, 41289, 684, true);
                    }
                }
                // This closing span and the `packageshares.aspx` link are written for every
                // license that reaches the scheduling branch, including the deployment logs.
                this.WriteUTF8ResourceString(@__w, 41973, 259, true);
                @__w.Write(GARTATRO.General.PathPrefix());
                @__w.Write("deployment/packageshares.aspx\'>here</a> to enter the details.\",\"Warning\",\"warn" +
                        "ing\");\r\n                }\r\n            ");
            }
            @__w.Write("\r\n        });\r\n    </script>\r\n");
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent2(global::System.Web.UI.Control @__ctrl)
        {
            // The control is rendered through `__RenderContent2`.
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__RenderContent2));
        }
        
        /// <summary>
        /// Writes the main content: the options menu of actions, export links and report management
        /// links, the deployment-logs or dynamic-group submenu, the optional change list, and the
        /// title bar.
        /// </summary>
        private void @__RenderContent2(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer)
        {
            this.WriteUTF8ResourceString(@__w, 42232, 520, true);
            if ((this.Request["det"] == "all"))
            {
                this.WriteUTF8ResourceString(@__w, 42752, 378, true);
            }
            this.WriteUTF8ResourceString(@__w, 43130, 419, true);
            // The rescan row needs `AssetsRescan` and is hidden for the changes and
            // deployment-logs reports. `ToLower` makes both comparisons case-insensitive.
            if (((GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.AssetsRescan) 
                        && (this.Request["det"].ToLower() != "changes")) 
                        && (this.Request["det"].ToLower() != "web50deploymentlogs")))
            {
                @__w.Write("\r\n                                <tr id=\"rescanrow\" style=\"display: none;\">\r" +
                        "\n                                    <td width=\"16\" align=\"left\">\r\n          " +
                        "                              <img src=\"");
                @__w.Write(GARTATRO.General.PathPrefix());
                @__w.Write("actions/fullscan.png\" width=\"16\" height=\"16\" />\r\n                            " +
                        "        </td>\r\n                                    <td class=\"stippel\">\r\n      " +
                        "                                  <a class=\"clickrescan clicklink\" href=" +
                        "\"rescan.aspx?");
                // The current query string is HTML-encoded into the `href`, so each `&` becomes
                // `&amp;`, matching the `&amp;full=1` that follows it.
                @__w.Write(global::System.Web.HttpUtility.HtmlEncode(this.Request.QueryString.ToString()));
                @__w.Write("&amp;full=1\"\r\n                                            target=\"frmrescan\">Re" +
                        "scan Assets</a>\r\n                                    </td>\r\n                " +
                        "                </tr>\r\n                            ");
            }
            // Wake on LAN reuses `rescan.aspx` with the same query string plus `wol=1`. It needs
            // `AssetsWoL` and is hidden for the deployment logs.
            if ((GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.AssetsWoL) 
                        && (this.Request["det"].ToLower() != "web50deploymentlogs")))
            {
                @__w.Write("\r\n                        <tr id=\"wolrow\" style=\"display: none;\">\r\n        " +
                        "                    <td width=\"16\" align=\"left\">\r\n                             " +
                        "   <img src=\"");
                @__w.Write(GARTATRO.General.PathPrefix());
                @__w.Write("images/action.png\" width=\"16\" height=\"16\" />\r\n                            </t" +
                        "d>\r\n                            <td class=\"stippel\">\r\n                         " +
                        "       <a class=\"clickwol clicklink\" href=\"rescan.aspx?");
                @__w.Write(global::System.Web.HttpUtility.HtmlEncode(this.Request.QueryString.ToString()));
                @__w.Write("&amp;full=1&amp;wol=1\"\r\n                                    target=\"frmrescan\">" +
                        "Wake On Lan Assets</a>\r\n                            </td>\r\n                    " +
                        "    </tr>\r\n                        ");
            }
            // The ping row is always written, hidden by its inline style.
            @__w.Write("\r\n                        <tr id=\"pingassetrow\" style=\"display: none;\">\r\n     " +
                    "                       <td width=\"16\" align=\"left\">\r\n                             " +
                    "   <img src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 43549, 444, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/excel.png\" border=\"0\" align=\"absbottom\" title=\"Export to Excel\" />\r\n     " +
                    "                       </td>\r\n                            <td class=\"stippel\">\r\n" +
                    "                                <a class=\"clicklink exportlink\" href=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("export.aspx?export=xls&amp;");
            // The url field is expected to be a query string without a leading "&". It is appended
            // straight after "export=…&amp;".
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(this.url));
            this.WriteUTF8ResourceString(@__w, 43993, 271, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/csv.png\" border=\"0\" align=\"absbottom\" title=\"Export to CSV\" />\r\n            " +
                    "                </td>\r\n                            <td class=\"stippel\">\r\n           " +
                    "                     <a class=\"clicklink exportlink\" href=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            // CSV and XML exports add `type=2` before the report query string; the Excel link
            // above does not.
            @__w.Write("export.aspx?export=csv&amp;type=2&amp;");
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(this.url));
            @__w.Write("\">\r\n                                    Export to CSV</a>\r\n                     " +
                    "       </td>\r\n                        </tr>\r\n                        <tr>\r\n       " +
                    "                     <td width=\"16\" align=\"left\">\r\n                               " +
                    " <img src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/xml.png\" border=\"0\" align=\"absbottom\" title=\"Export to XML\" />\r\n         " +
                    "                   </td>\r\n                            <td class=\"stippel\">\r\n        " +
                    "                        <a class=\"clicklink exportlink\" href=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("export.aspx?export=xml&amp;type=2&amp;");
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(this.url));
            @__w.Write("\">\r\n                                    Export to XML</a>\r\n                     " +
                    "       </td>\r\n                        </tr>\r\n                        <tr>\r\n       " +
                    "                     <td width=\"16\"><img src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/report.png\" width=\"16\" height=\"16\" alt=\"\"/></td>\r\n                   " +
                    "         <td align=\"left\" class=\"stippel\"><a class=\"clicklink\" href=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("report.aspx?det=all\">View All Reports</a></td>\r\n                        </tr>\r\n " +
                    "                       ");
            // Create New Report needs `ReportsCreateEditDelete` and is hidden for the deployment
            // logs.
            if ((GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.ReportsCreateEditDelete) 
                        && (this.Request["det"].ToLower() != "web50deploymentlogs")))
            {
                @__w.Write(" \r\n                        <tr>\r\n                            <td width=\"16\"" +
                        ">\r\n                                <img src=\"");
                @__w.Write(GARTATRO.General.PathPrefix());
                @__w.Write("images/report_add.png\" />\r\n                            </td>\r\n                  " +
                        "          <td align=\"left\" class=\"stippel\">\r\n                                <" +
                        "a href=\"");
                @__w.Write(GARTATRO.General.PathPrefix());
                @__w.Write("editreport.aspx\" class=\"clicklink\">Create New Report</a>\r\n                  " +
                        "          </td>\r\n                        </tr>\r\n                        ");
            }
            // Edit and delete need both a non-read-only report and `ReportsCreateEditDelete`. The
            // edit link carries the same query string as the export links.
            if (((this.isreadonly != true) 
                        && GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.ReportsCreateEditDelete)))
            {
                @__w.Write("\r\n                        <tr>\r\n                            <td width=\"16\" al" +
                        "ign=\"left\">\r\n                                <img src=\"");
                @__w.Write(GARTATRO.General.PathPrefix());
                @__w.Write("images/report_edit.png\" width=\"16\" height=\"16\" />\r\n                          " +
                        "  </td>\r\n                            <td class=\"stippel\">\r\n                    " +
                        "            <a href=\"editreport.aspx?");
                @__w.Write(global::System.Web.HttpUtility.HtmlEncode(this.url));
                this.WriteUTF8ResourceString(@__w, 44264, 287, true);
                @__w.Write(GARTATRO.General.PathPrefix());
                @__w.Write("images/report_delete.png\" width=\"16\" height=\"16\" />\r\n                        " +
                        "    </td>\r\n                            <td class=\"stippel\">\r\n                    " +
                        "            <a id=\"");
                // The delete link's id is the current `det`, URL-encoded and then HTML-encoded. It
                // has the `delreport` class, like the per-row delete links on the "all" listing.
                @__w.Write(global::System.Web.HttpUtility.HtmlEncode(this.Server.UrlEncode(this.Request["det"])));
                @__w.Write("\" class=\"delreport clicklink\" title=\"delete report\"\r\n                        " +
                        "            href=\"#\">Delete Report</a>\r\n                            </td>\r" +
                        "\n                        </tr>\r\n                        ");
            }
            @__w.Write("\r\n                    </table>\r\n                </td>\r\n            </tr>\r\n            ");
            // The deployment submenu needs `det` to equal exactly `web50deploymentLogs`, matched
            // case-sensitively, plus `PackagesActionAddDelete`. The dynamic-group submenu is the
            // alternative.
            if (((this.Request["det"] == "web50deploymentLogs") 
                        && GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.PackagesActionAddDelete)))
            {
                @__w.Write("\r\n                    <script type=\"text/javascript\">\r\n                        $" +
                        "(document).ready(function () {\r\n                            $(\'#");
                // Spaces in the server name become underscores, the same change applied to the
                // server names used in the log link ids below.
                @__w.Write(global::System.Web.HttpUtility.HtmlEncode(this.Request["@ServerName"].Replace(' ', '_')));
                this.WriteUTF8ResourceString(@__w, 44551, 532, true);
                @__w.Write(GARTATRO.General.PathPrefix());
                @__w.Write("images/package.png\" width=\"16\" height=\"16\"/></td>\r\n                        " +
                        "            <td class=\"stippel\"><a href=\"");
                @__w.Write(GARTATRO.General.PathPrefix());
                @__w.Write("deployment\" id=\"installLink\">Packages</a></td>\r\n                              " +
                        "  </tr>\r\n                                <tr>\r\n                                " +
                        "    <td width=\"16\"><img src=\"");
                @__w.Write(GARTATRO.General.PathPrefix());
                @__w.Write("images/clock_yellow.png\" width=\"16\" height=\"16\"/></td>\r\n                  " +
                        "                  <td class=\"stippel\"><a href=\"");
                @__w.Write(GARTATRO.General.PathPrefix());
                @__w.Write("deployment/deploymentSchedules.aspx\" id=\"schedulesLink\">Schedules</a></td>\r\n  " +
                        "                              </tr>\r\n                                <tr>\r\n  " +
                        "                                 <td width=\"16\"><img src=\"");
                @__w.Write(GARTATRO.General.PathPrefix());
                @__w.Write("images/lock.png\" width=\"16\" height=\"16\"/></td>\r\n                            " +
                        "       <td class=\"stippel\"><a href=\"");
                @__w.Write(GARTATRO.General.PathPrefix());
                @__w.Write("deployment/packageShares.aspx\" id=\"sharesLink\">Security Options</a></td>\r\n  " +
                        "                              </tr>\r\n                                ");
                // With exactly one scan server, a single link labelled "Logs" is written from row
                // 0. With any other count, each row gets a link labelled with its server name, so
                // zero rows produce no links.
                if ((this.ScanServers.Rows.Count != 1))
                {
                    System.Data.DataRow r;
                    foreach (System.Data.DataRow r_loopVariable in this.ScanServers.Rows)
                    {
                        r = r_loopVariable;
                        @__w.Write("\r\n                                    <tr>\r\n                           " +
                                "             <td width=\"16\" style=\"vertical-align: top;\"><img src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/serverlog.png\" width=\"16\" height=\"16\"/></td>\r\n            " +
                                "                            <td class=\"stippel\" style=\"max-width: 120" +
                                "px;overflow: hidden;text-overflow: ellipsis\"><a href=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("report.aspx?det=web50deploymentLogs&title=");
                        // The link passes both a title `Logs: <server>` and `@Servername`. The `@`
                        // prefix matches the report-parameter naming that the scheduling script
                        // gathers from the request.
                        @__w.Write(global::System.Web.HttpUtility.UrlEncode(("Logs: " + r["ServerName"])));
                        @__w.Write("&@Servername=");
                        @__w.Write(global::System.Web.HttpUtility.UrlEncode(r["ServerName"].ToString()));
                        @__w.Write("\" id=\"");
                        // The element id is the server name with spaces turned into underscores
                        // and `logs` appended. For example, `Scan 1` becomes `Scan_1logs`.
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(r["Servername"].ToString().Replace(' ', '_')));
                        @__w.Write("logs\">");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(r["ServerName"].ToString()));
                        @__w.Write("</a></td>\r\n                                    </tr>\r\n             " +
                                "                   ");
                    }
                }
                else
                {
                    @__w.Write("\r\n                                    <tr>\r\n                            " +
                            "            <td width=\"16\" style=\"vertical-align: top;\"><img src=\"");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("images/serverlog.png\" width=\"16\" height=\"16\"/></td>\r\n                " +
                            "                        <td class=\"stippel\"><a href=\"");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("report.aspx?det=web50deploymentLogs&title=");
                    @__w.Write(global::System.Web.HttpUtility.UrlEncode(("Logs: " + this.ScanServers.Rows[0]["ServerName"])));
                    @__w.Write("&@Servername=");
                    @__w.Write(global::System.Web.HttpUtility.UrlEncode(this.ScanServers.Rows[0]["ServerName"].ToString()));
                    @__w.Write("\" id=\"");
                    @__w.Write(global::System.Web.HttpUtility.HtmlEncode(this.ScanServers.Rows[0]["Servername"].ToString().Replace(' ', '_')));
                    @__w.Write("logs\">Logs</a></td>\r\n                                    </tr>\r\n     " +
                            "                           ");
                }
                @__w.Write("\r\n                            </table>\r\n                        </td>\r\n     " +
                        "               </tr>\r\n              ");
            }
            else if (((this.Request["det"] == "dynamicGroup") 
                        && GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.AssetsCreateEditDeleteGroups)))
            {
                this.WriteUTF8ResourceString(@__w, 45083, 431, true);
                @__w.Write(GARTATRO.General.PathPrefix());
                @__w.Write("images/edit.png\" width=\"16\" height=\"16\"/></td>\r\n                            " +
                        "        <td class=\"stippel\"><a href=\"");
                @__w.Write(GARTATRO.General.PathPrefix());
                @__w.Write("configuration/AssetGroups/Default.aspx?dynGroupID=");
                @__w.Write(global::System.Web.HttpUtility.HtmlEncode(this.Request["@assetgroupid"]));
                @__w.Write("\">Edit Dynamic Group</a></td>\r\n                                </tr>\r\n    " +
                        "                        </table>\r\n                        </td>\r\n                   " +
                        " </tr>\r\n            ");
            }
            this.WriteUTF8ResourceString(@__w, 45514, 472, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 45986, 294, true);
            // A null change list omits the whole scrolling block. An empty, non-null list still
            // writes the block with no rows.
            if ((this.dschanges != null))
            {
                @__w.Write("\r\n        <div id=\"reportOptionsExtraItems\" style=\"height: 500px; overflow-x: hi" +
                        "dden; overflow-y: scroll;\">\r\n            <table border=\"0\" cellpadding=\"2\" cel" +
                        "lspacing=\"0\">\r\n                ");
                System.Data.DataRow r;
                foreach (System.Data.DataRow r_loopVariable in this.dschanges.Rows)
                {
                    r = r_loopVariable;
                    @__w.Write("\r\n                <tr>\r\n                    <td width=\"16\">\r\n       " +
                            "                 <img src=\"");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("images/report.png\" width=\"16\" height=\"16\" />\r\n                    </td>" +
                            "\r\n                    <td class=\"stippel\">\r\n                        <a href" +
                            "=\"report.aspx?det=changes&page=");
                    // The same `display` value is used as the `page` parameter of a changes report
                    // and as the link text.
                    @__w.Write(global::System.Web.HttpUtility.HtmlEncode(r["display"].ToString()));
                    @__w.Write("\" class=\"clicklink\">\r\n                            ");
                    @__w.Write(global::System.Web.HttpUtility.HtmlEncode(r["display"].ToString()));
                    @__w.Write("</a>\r\n                    </td>\r\n                </tr>\r\n                ");
                }
                @__w.Write("\r\n            </table>\r\n        </div>\r\n        ");
            }
            @__w.Write("\r\n    </div>\r\n    <div id=\"reptitle\">\r\n        <span id=\"titletext\">\r\n            " +
                    "");
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(this.title));
            this.WriteUTF8ResourceString(@__w, 46280, 327, true);
            // Marks the selection as selected when the "all" listing is shown.
            if ((this.Request["det"] == "all"))
            {
                @__w.Write(" selected=\"selected\" ");
            }
            this.WriteUTF8ResourceString(@__w, 46607, 1236, true);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.report_aspx @__ctrl)
        {
            // Page settings come before the content templates: the master page, UTF-8 response
            // encoding, and view state and event validation both turned off.
            @__ctrl.Title = "";
            @__ctrl.MasterPageFile = "~/main.master";
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            // The names `HeadContent` and `MainContent` decide which content placeholder of the
            // master page each template fills. Each builder sets up its render delegate.
            this.AddContentTemplate("HeadContent", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent1)));
            this.AddContentTemplate("MainContent", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent2)));
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n"));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n"));
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize()
        {
            // The order matters: the base setup first, then the string resource pointer that every
            // `WriteUTF8ResourceString` call reads, then the control tree, then the dependencies
            // the constructor prepared.
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::ASP.report_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.report_aspx.@__fileDependencies);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode()
        {
            return -1465791755;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context)
        {
            // Processing is passed to the base page unchanged, which runs the normal page
            // lifecycle: `Page_Load` fills the fields before either render method runs.
            base.ProcessRequest(context);
        }
    }
}
namespace __ASP
{
    using System;
    using System.Web.SessionState;
    using System.Web;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.Caching;
    using System.Web.Hosting;
    
    
    /// <summary>
    /// The private constructor prevents instances. The class only offers a static way to create the
    /// page.
    /// </summary>
    internal class FastObjectFactory_app_web_j2vq1gk2
    {
        
        private FastObjectFactory_app_web_j2vq1gk2()
        {
        }
        
        private static object Create_ASP_report_aspx()
        {
            // Each call makes a new page. The first construction in the application also runs the
            // one-time static setup.
            return new global::ASP.report_aspx();
        }
    }
}
