/*
 * Renders the helpdesk ticket list page inside the helpdesk.master layout by filling two content
 * templates, "helpdeskhead" and "helpdeskcontent". FrameworkInitialize builds the control tree,
 * which registers one build method per template. Each build method then installs a render
 * delegate, so the markup is written straight to the HtmlTextWriter when the master page renders
 * that placeholder. The head part emits styles, script includes carrying the current user's
 * permission flags, and a document-ready script that restores paging, sorting and filter state
 * from the inherited startfilter values. The content part emits an error, an empty notice or one
 * row per entry of firstrunret.AddedRows, with a different row layout for agents and non-agents.
 * Static fields hold the string resource and the file dependency list; the first instance
 * constructed while the flag is false fills them, and later instances reuse them.
 */
namespace ASP {
    
    
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class helpdesk_tickets_aspx : global::helpdesk_Tickets, global::System.Web.IHttpHandler {
        
        /// <summary>
        /// Guards the shared setup in the constructor. Once it is true, new instances skip reading
        /// the string resource and rebuilding the dependency list, and reuse the static values
        /// instead.
        /// </summary>
        private static bool @__initialized;

        /// <summary>
        /// Holds the string resource read by the first instance. FrameworkInitialize passes it to
        /// SetStringResourcePointer on every instance, at offset 0.
        /// </summary>
        private static object @__stringResource;

        /// <summary>
        /// Holds the wrapped form of the six dependency paths built in the constructor.
        /// FrameworkInitialize attaches the same object to each page instance through
        /// AddWrappedFileDependencies.
        /// </summary>
        private static object @__fileDependencies;

        /// <summary>
        /// Sets the app-relative path on every instance. It fills the static string resource and
        /// dependency list only while __initialized is false, and sets the flag only after both
        /// static fields are stored. It also sets the script timeout on each instance, because that
        /// line sits outside the check.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public helpdesk_tickets_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/helpdesk/Tickets.aspx";
            if ((global::ASP.helpdesk_tickets_aspx.@__initialized == false)) {
                global::ASP.helpdesk_tickets_aspx.@__stringResource = this.ReadStringResource();
                // The array is sized to exactly six entries: this page, both master pages in the
                // chain and the code files of all three. Adding another dependency means raising
                // this size, or the extra index throws IndexOutOfRangeException.
                dependencies = new string[6];
                dependencies[0] = "~/helpdesk/Tickets.aspx";
                dependencies[1] = "~/helpdesk/helpdesk.master";
                dependencies[2] = "~/helpdesk/helpdesk.master.cs";
                dependencies[3] = "~/main.master";
                dependencies[4] = "~/main.master.cs";
                dependencies[5] = "~/helpdesk/Tickets.aspx.cs";
                global::ASP.helpdesk_tickets_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // The flag is set only after both static fields hold values, so an instance that
                // sees it as true never reads an unset resource or dependency list.
                global::ASP.helpdesk_tickets_aspx.@__initialized = true;
            }
            // Runs for every new instance, not just the first, because it sits after the
            // initialization block. The value is assigned to Server.ScriptTimeout unchanged.
            this.Server.ScriptTimeout = 30000000;
        }
        
        /// <summary>
        /// Fills the "helpdeskhead" placeholder without adding child controls. It registers
        /// __RenderContent3 as the container's render delegate, so the head markup is produced only
        /// when the container renders.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent3(global::System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__RenderContent3));
        }
        
        /// <summary>
        /// Writes the head content in a fixed order. First come the title, icon, script and
        /// stylesheet links built from GARTATRO.General.PathPrefix(), and the menu offset style.
        /// Then come the inline JavaScript globals, the Tickets.js.aspx include with per-user
        /// flags, and a document-ready script that sets up paging, sorting, filter display and the
        /// date pickers from startfilter.
        /// </summary>
        private void @__RenderContent3(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n    <title>");
            @__w.Write(GARTATRO.Tr.Do("Tickets"));
            @__w.Write("</title>\r\n    <link rel=\"shortcut icon\" href=\"");
            // ResolveUrl turns the "~/" path into one relative to the application, while the other
            // assets are prefixed with PathPrefix() instead.
            @__w.Write(this.ResolveUrl("~/images/layers-stack.png"));
            @__w.Write("\" type=\"image/png\" />\r\n    <script type=\"text/javascript\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("js/jquery.multi-select.js\"></script>\r\n    <link rel=\"stylesheet\" type=\"text/css\" href=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("css/multi-select.css\" />\r\n    <script type=\"text/javascript\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("js/jquery.highlight-5.js\"></script>\r\n    <link rel=\"stylesheet\" type=\"text/css\" href=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("css/Tickets.css?");
            // The stylesheet link gets the web version as its query string, HTML-encoded because
            // it sits inside an attribute value. A different version value therefore yields a
            // different stylesheet URL.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.General.GetWebversion(false)));
            @__w.Write("\" />\r\n    <style type=\"text/css\">\r\n\t\t");
            // Users with LSAdministrator always get the 135px offsets, and short-circuiting skips
            // the master page lookup for them. For other users, the master page is cast to
            // helpdesk_helpdesk, which throws InvalidCastException for any other master type. Then
            // hdlook["customheader"] is parsed as a bool: "True" or "true" gives 135px, "False"
            // gives 102px, and any other text throws FormatException.
            if ((GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.LSAdministrator) || bool.Parse(((helpdesk_helpdesk)(this.Master)).hdlook["customheader"].ToString()))) {
                @__w.Write("\r\n            #hdMenuLeft\r\n            {\r\n                top : 135px;\r\n            }\r\n        \r\n            #hdcontent {\r\n                margin-top: 135px;\r\n            }\r\n        ");
            }
            else {
                @__w.Write("\r\n            #hdMenuLeft\r\n            {\r\n                top : 102px;\r\n            }\r\n        \r\n            #hdcontent {\r\n                margin-top: 102px;\r\n            }\r\n        ");
            }
            // These globals are written into single-quoted JavaScript literals, so Tickets.js.aspx
            // and the ready handler below can read the filter tab id, the priority flag and the
            // agent id of the current user.
            @__w.Write(" \r\n    </style>\r\n    <script type=\"text/javascript\">\r\n        var filtertabid = \'");
            @__w.Write(this.filtertabid);
            @__w.Write("\';\r\n        var HIGHLIGHT = \'");
            // HIGHLIGHT is written as the constant '0' no matter what the user, filter or request
            // state is.
            @__w.Write("0");
            @__w.Write("\';\r\n        var showpriority = \'");
            // showpriority becomes the string '1' or '0'. The same field decides below whether
            // each agent row gets a leading priority cell.
            @__w.Write(showpriority ? "1" : "0");
            @__w.Write("\';\r\n        var cagentid = \'");
            @__w.Write(GARTATRO.User.Current().AgentID);
            @__w.Write("\';\r\n    </script>\r\n    <script type=\"text/javascript\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            // Builds the query string for Tickets.js.aspx. aa, agent, assignself, otheragentstates
            // and editonfig are each "1" or "0", taken from LSAdministrator, IsAgent(),
            // Helpdesk_assignTicketsToSelf, Helpdesk_assignAgentState and Editonfly in that order.
            // For example, an agent holding only Helpdesk_assignTicketsToSelf gets
            // aa=0&agent=1&assignself=1&otheragentstates=0&editonfig=0.
            @__w.Write("js/Tickets.js.aspx?lang=");
            @__w.Write(GARTATRO.User.Current().Lang);
            @__w.Write("&aa=");
            @__w.Write(GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.LSAdministrator) ? "1" : "0");
            @__w.Write("&agent=");
            @__w.Write(GARTATRO.User.Current().IsAgent() ? "1" : "0");
            @__w.Write("&assignself=");
            @__w.Write(GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Helpdesk_assignTicketsToSelf) ? "1" : "0");
            @__w.Write("&otheragentstates=");
            @__w.Write(GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Helpdesk_assignAgentState) ? "1" : "0");
            @__w.Write("&editonfig=");
            @__w.Write(GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Editonfly) ? "1" : "0");
            @__w.Write("&dt=");
            // The date-time format string is URL-encoded, so characters such as spaces, slashes or
            // ampersands in it cannot split or end the query string parameter.
            @__w.Write(System.Web.HttpUtility.UrlEncode(GARTATRO.User.Current().DateFormatTime));
            @__w.Write("&langupdate=");
            // Application["LanguageUpdate"] has to be set before this page renders. A null entry
            // makes ToString() throw NullReferenceException in the middle of writing the head.
            @__w.Write(this.Application["LanguageUpdate"].ToString());
            @__w.Write("&webversion=");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.General.GetWebversion(false)));
            @__w.Write("\">\r\n    </script>\r\n    <script type=\"text/javascript\">\r\n        var customfieldsshown = \'");
            // JavaScriptStringEncode escapes quotes, backslashes and control characters, so the
            // shown custom field list cannot end the single-quoted literal early.
            @__w.Write(System.Web.HttpUtility.JavaScriptStringEncode(this.showncustomfields));
            @__w.Write("\';\r\n        $(document).ready(function (event) {\r\n\r\n            window.currentpage = \'");
            // window.currentpage is set from startfilter["page"] as text. The previous button is
            // disabled only when that text is exactly "1", so a value such as "01" would leave it
            // enabled.
            @__w.Write(this.startfilter["page"].ToString());
            @__w.Write("\';\r\n            ");
            if ((this.startfilter["page"].ToString() == "1")) {
                @__w.Write("$(\'#prevtickets\').addClass(\'disabled\');");
            }
            else {
                @__w.Write("$(\'#prevtickets\').removeClass(\'disabled\');");
            }
            // The next button is enabled only when the total in data-amount exceeds top × page.
            // For example, 250 tickets with top 100 on page 2 gives 250 > 200, so it is enabled;
            // on page 3, 250 > 300 is false, so it is disabled.
            @__w.Write("\r\n            if ($(\'#ticketstable\').attr(\'data-amount\') > (parseInt(\'");
            @__w.Write(this.startfilter["top"]);
            @__w.Write("\') * parseInt(\'");
            @__w.Write(this.startfilter["page"].ToString());
            @__w.Write("\'))) $(\'#nexttickets\').removeClass(\'disabled\');\r\n            else $(\'#nexttickets\').addClass(\'disabled" +
                    "\');\r\n            $(\'#ticketsshown\').html(\'(\' + ((window.currentpage - 1) * \'");
            // Builds the "(first-last/total)" label. The JavaScript multiplication turns the
            // quoted top value into a number before the additions. For example, page 2, top '100',
            // 50 rendered rows and 250 total gives (2-1)*100+1 = 101 and 100+50 = 150, so the
            // label reads "(101-150/250)".
            @__w.Write(this.startfilter["top"]);
            @__w.Write("\' + 1) + \'-\' + ((window.currentpage - 1) * \'");
            @__w.Write(this.startfilter["top"]);
            @__w.Write("\' + $(\'#ticketstable tbody tr .metroimgs\').length) + \'/\' + $(\'#ticketstable\').attr(\'dat" +
                    "a-amount\') + \')\');\r\n\r\n            var pageselect = \'<select id=\"pageselect\">\';\r\n            for" +
                    "(var i = 1; i <= Math.ceil($(\'#ticketstable\').attr(\'data-amount\') / \'");
            // For the option loop, a top of "0" is replaced with "100", so the page count stays
            // finite. For example, 250 tickets with top "0" gives ceil(2.5) = 3 options, and the
            // option equal to window.currentpage is pre-selected.
            @__w.Write(this.startfilter["top"].ToString() == "0" ? "100" : this.startfilter["top"].ToString());
            @__w.Write("\'); i++) {\r\n                pageselect += \'<option value=\"\' + i + \'\"\' + (window.cu" +
                    "rrentpage == i ? \'selected=\"selected\"\' : \'\') + \'>\' + i + \"</option>\";\r\n            " +
                    "}\r\n            var selcomp = Math.ceil($(\'#ticketstable\').attr(\'data-amount\') / \'");
            @__w.Write(this.startfilter["top"]);
            // When selcomp - 1 < 1, meaning a single page, only the page number is shown instead
            // of the dropdown. For example, 80 tickets with top 100 gives ceil(0.8) = 1, so the
            // text reads "1 / 1". Two or more pages show the select followed by " / " and the page
            // total.
            @__w.Write("\');\r\n            $(\'#pagetickets\').html((selcomp - 1 < 1 ? selcomp : (pageselect " +
                    "+ \'</select>\')) + \'&nbsp;/&nbsp;\' + Math.ceil(($(\'#ticketstable\').attr(\'data-amoun" +
                    "t\')) / \'");
            @__w.Write(this.startfilter["top"]);
            @__w.Write("\'));\r\n            $(\'#sortlist li .selected\').removeClass(\'selected\');\r\n    " +
                    "        $(\'#sortlist li#Li");
            // The sort item id is formed by appending startfilter["sort"] to "Li". The following
            // lines use the same id to mark the active item and to copy its label into the sort
            // button text.
            @__w.Write(this.startfilter["sort"]);
            @__w.Write("\');\r\n            $(\'#sortlist li#Li");
            @__w.Write(this.startfilter["sort"]);
            @__w.Write("\').addClass(\'active\');\r\n            ");
            // The comparison lowercases the value, so "ASC" and "asc" both select ascending order,
            // setting data-sortorder and the A-to-Z icon. Any other value writes nothing here, so
            // the markup keeps its default sort order display.
            if ((this.startfilter["order"].ToString().ToLower() == "asc")) {
                @__w.Write("$(\'#sortorder\').attr(\'data-sortorder\', \'asc\'); $(\'#sortorder\').html(\'<img align" +
                        "=\"absbottom\" alt=\"\" src=\"");
                @__w.Write(GARTATRO.General.PathPrefix());
                @__w.Write("images/sort_incr.png\" width=\"16\" height=\"16\"/>&nbsp;");
                @__w.Write(GARTATRO.Tr.Do("Sort A to Z", true));
                @__w.Write("\');");
            }
            @__w.Write("\r\n            $(\'#ticketsperpage\').val(\'");
            @__w.Write(this.startfilter["top"]);
            @__w.Write("\');\r\n            displayFilter(\'");
            // displayFilter receives the filter id from startfilter as a quoted string, so the
            // client script receives text rather than a number.
            @__w.Write(this.startfilter["filterid"]);
            @__w.Write("\');\r\n            document.title = $(\"<div/>\").html($(\'.selectedtab\').html()).text()" +
                    ";/*\'");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(this.startfilter["title"].ToString() == "0" ? GARTATRO.Tr.Do("New tab") : this.startfilter["title"].ToString()));
            @__w.Write("\').text();*/\r\n            $(\'#sortbtncurrent\').html(\'");
            @__w.Write(GARTATRO.Tr.Do("Sort", true));
            @__w.Write(":&nbsp;<span id=\"sortbtncurrentspan\" style=\"font-weight: normal;\">\' + $(\'#sortlist " +
                    "li#Li");
            @__w.Write(this.startfilter["sort"]);
            @__w.Write(" span\').html() + \'</span>&nbsp;&#x25BE;\');\r\n\r\n            //setFilter(false, null" +
                    ");\r\n            ");
            // A title other than "0" means a saved filter is active. Its JSON is replayed through
            // setFilterContinued, and isfilter is set to true. Otherwise, the sort controls and
            // the per-page selector are disabled and the sort order is hidden.
            if ((this.startfilter["title"].ToString() != "0")) {
                @__w.Write("\r\n            setFilterContinued(\'");
                // Backslashes are doubled before single quotes are escaped, so the JSON survives
                // inside a single-quoted JavaScript literal. The order matters: escaping quotes
                // first would then double the new backslashes. For example, a'b\c becomes a\'b\\c.
                @__w.Write(this.customfilter.GetJson().Replace("\\", "\\\\").Replace("'", "\\'"));
                @__w.Write("\', false, null);\r\n            isfilter = true;\r\n            ");
            }
            else {
                @__w.Write("\r\n            $(\'#sortbtn\').attr(\'disabled\', \'disabled\');\r\n            $(\'#tickets" +
                        "perpage\').attr(\'disabled\', \'disabled\');\r\n            $(\'#sortorder\').css(\'visibil" +
                        "ity\', \'hidden\');\r\n            ");
            }
            @__w.Write("\r\n\r\n            $(\".datepicker\").datetimepicker({ \r\n                dateForma" +
                    "t: \'");
            // The date pickers take the user's JavaScript date format, and the minimum date is
            // fixed in the script as 1 December 1980, because the month is written as 12 - 1 for
            // the zero-based Date constructor.
            @__w.Write(GARTATRO.User.Current().JDateFormat);
            @__w.Write("\',\r\n                dayNamesMin: [");
            @__w.Write(GARTATRO.User.Current().Firstdayofweek);
            @__w.Write(", true); },\r\n                minDate: new Date(1980, 12 - 1, 01)\r\n            });" +
                    "\r\n            ");
            // The Request indexer searches the query string, form, cookies and server variables.
            // The error message appears only when the value is exactly "true"; "True" or "1" do
            // not match.
            if ((this.Request["notAllowed"] == "true")) {
                @__w.Write("\r\n                showMessage(\"");
                @__w.Write(GARTATRO.Tr.Do("You do not have access to this ticket", true));
                @__w.Write(".\", \"error\");\r\n            ");
            }
            // Closes the ready handler and the script block. This is written whichever branches
            // above were taken.
            @__w.Write("\r\n        });\r\n        // END DOC READY\r\n    </script>\r\n");
        }
        
        /// <summary>
        /// Fills the "helpdeskcontent" placeholder the same way as the head template, by installing
        /// __RenderContent4 as the container's render delegate instead of building child controls.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent4(global::System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__RenderContent4));
        }
        
        /// <summary>
        /// Writes the left menu area. It opens hdMenuLeft with a loading indicator, shows guidance
        /// hints when no saved filter is active, and then, if the master's filterid allows it,
        /// writes one of three things: the error row, the "Nothing to display" row, or a row for
        /// each ticket in firstrunret.AddedRows. The closing div at the end is written on every
        /// path.
        /// </summary>
        private void @__RenderContent4(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
            @__w.Write("        <div id=\"hdMenuLeft\">\r\n            <div style=\"width: 100%; height: 1.5em;\" i" +
                    "d=\"loadinggif\">\r\n                <div style=\'float:left; width: 28px; height: 28px;" +
                    " background-image: url(\'");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/loading.gif\' width=\"24\" height=\"24\"/><div style=\'float:left;\'>Processing" +
                    " ...</div></div>\r\n    ");
            // A startfilter title of "0" is the same case that disables the sort controls in the
            // head script. Here it shows the two hint boxes that point at the filter options and
            // at the saved filters.
            if ((this.startfilter["title"].ToString() == "0")) {
                @__w.Write("\r\n            <div id=\"clouds\">\r\n                <div id=\"clouds-left\">\r\n       " +
                        "             <div style=\"background-image: url(\'");
                @__w.Write(GARTATRO.General.PathPrefix());
                @__w.Write("images/megaphone.png\'); background-repeat: no-repeat; padding-left: 20px;\">");
                @__w.Write(GARTATRO.Tr.Do("Select filter options &amp; press \'Apply filter\'"));
                @__w.Write("</div>\r\n            </div>\r\n            <div style=\"position: absolute; top: 150px;" +
                        " left: 345px;\">\r\n                <div style=\"background-image: url(\'");
                @__w.Write(GARTATRO.General.PathPrefix());
                @__w.Write("images/arrow-270.png\'); background-repeat: no-repeat; padding-left:20px;\">");
                @__w.Write(GARTATRO.Tr.Do("Select a previously created filter"));
                @__w.Write("</div>\r\n            </div>\r\n        </div>\r\n    ");
            }
            // The master page's filterid gates the whole list. At -99999 or below, no table or
            // list is written, and only the hdMenuLeft wrapper is closed.
            if ((((helpdesk_helpdesk)(this.Master)).filterid > -99999)) {
                // On error, a "known" ErrorType shows the text before the first comma of Emsg. For
                // example, "Invalid filter,12" shows "Invalid filter". Any other ErrorType shows
                // the generic database message from GARTATRO.Tr.Do.
                if ((this.firstrunret.Error)) {
                    @__w.Write("\r\n                <table width=\"100%\" border=\"0\" cellpadding=\"1\" cellspacing=\"0\" id=\"ticke" +
                            "tstable\">\r\n                    <tbody>\r\n                        <tr><td><p style" +
                            "=\"color: red;\">");
                    @__w.Write(this.firstrunret.ErrorType == "known" ? this.firstrunret.Emsg.Split(new char[] { ',' })[0] : GARTATRO.Tr.Do("An error occured while getting the data from the database", true));
                    @__w.Write("</p></td></tr>\r\n                    </tbody>\r\n                </table>\r\n   " +
                            "        ");
                }
                else {
                    @__w.Write("\r\n            <div id=\"ticketsListContainer\" class=\"dataview-container list\">\r\n       " +
                            "         <ul id=\"ticketstable\" class=\"unstyled elements\" data-sort=\"");
                    // data-sort is "1" whenever the search text is non-empty, and "0" otherwise.
                    @__w.Write(this.startfilter["search"].ToString() != "" ? "1" : "0");
                    @__w.Write("\" data-amount=\"");
                    // On success, the text before the first comma of Emsg becomes data-amount,
                    // which the head script uses as the ticket total for paging. For example,
                    // "250,..." gives data-amount="250".
                    @__w.Write(this.firstrunret.Emsg.Split(new char[] { ',' })[0]);
                    @__w.Write("\">\r\n                    <tbody>\r\n                        ");
                    // An empty AddedRows writes a single nothingtodisplaytr row. That row has no
                    // metroimgs block, so the head script counts zero shown rows.
                    if ((this.firstrunret.AddedRows.Count == 0)) {
                        @__w.Write("\r\n                            <tr id=\"nothingtodisplaytr\"><td><p style=\"color: red;" +
                                "\">");
                        @__w.Write(GARTATRO.Tr.Do("Nothing to display."));
                        @__w.Write(".</p></td></tr>\r\n                        ");
                    }
                    else {
                        // One StringBuilder is reused for every row and cleared at the start of
                        // each iteration. Each row's image block therefore never carries markup
                        // from the previous row.
                        global::System.Text.StringBuilder sbagentimgs = new System.Text.StringBuilder();
                        string[] agentsinfo;
                        // Walks AddedRows in the same way as a foreach. The finally block disposes
                        // the enumerator even if writing a row throws, for example on a short row
                        // array or on int.Parse further down.
                        System.Collections.Generic.IEnumerator<string[]> enumerator = ((System.Collections.Generic.IEnumerator<string[]>)(this.firstrunret.AddedRows.GetEnumerator()));
                        try {
                            for (
                            ; enumerator.MoveNext(); 
                            ) {
                                global::System.String[] addedrow = enumerator.Current;
                                sbagentimgs.Clear();
                                sbagentimgs.Append("<div class=\"metroimgs tu1\">");
                                sbagentimgs.Append("<p rel=\"1\" class=\"tu2\"><img style=\"margin: 0px; ");
                                // Up to four images form a small grid; the one from index 43 is
                                // always written. If indexes 44, 45 and 46 are all empty, the
                                // first image gets all corners rounded. Otherwise it gets the
                                // top-left corner, plus the bottom-left corner when at least one
                                // of the three is empty. For example, with only 44 set, it gets
                                // top-left and bottom-left.
                                sbagentimgs.Append((((addedrow[46] == "") 
                                                && ((addedrow[45] == "") 
                                                && (addedrow[44] == ""))) 
                                                ? "border-radius: 3px;" : ("border-top-left-radius: 3px;" + (((addedrow[46] == "") 
                                                    || ((addedrow[45] == "") 
                                                    || (addedrow[44] == ""))) 
                                                    ? "border-bottom-left-radius: 3px;" : ""))));
                                sbagentimgs.Append("\" src=\"");
                                sbagentimgs.Append(addedrow[43]);
                                sbagentimgs.Append("\" alt=\"\"  hspace=\"6\"/></p>");
                                // The image at index 44 takes the top-right corner, plus the
                                // bottom-right corner when neither 45 nor 46 follows it.
                                if ((addedrow[44] != "")) {
                                    sbagentimgs.Append("<p rel=\"2\" class=\"tu3\"><img style=\"margin: 0px; border-top-right-radius: 3px;");
                                    sbagentimgs.Append(((addedrow[46] == "") 
                                                    && (addedrow[45] == "")) 
                                                    ? "border-bottom-right-radius: 3px;" : "");
                                    sbagentimgs.Append("\" src=\"");
                                    sbagentimgs.Append(addedrow[44]);
                                    sbagentimgs.Append("\" alt=\"\"  hspace=\"6\"/></p>");
                                }
                                // The corner for the image at index 45 depends on its neighbours.
                                // With both 44 and 46 present, it takes bottom-left. With only 44
                                // present, it takes bottom-right. With 44 empty, it takes
                                // top-right.
                                if ((addedrow[45] != "")) {
                                    sbagentimgs.Append("<p rel=\"3\" class=\"tu2\"><img style=\"margin: 0px; ");
                                    sbagentimgs.Append(((addedrow[44] != "") 
                                                    && (addedrow[46] != "")) 
                                                    ? "border-bottom-left-radius: 3px;" : ((addedrow[44] != "") 
                                                        ? "border-bottom-right-radius: 3px" : "border-top-right-radius: 3px;"));
                                    sbagentimgs.Append("\" src=\"");
                                    sbagentimgs.Append(addedrow[45]);
                                    sbagentimgs.Append("\" alt=\"\"  hspace=\"6\"/></p>");
                                }
                                // The image at index 46, when present, always takes the
                                // bottom-right corner.
                                if ((addedrow[46] != "")) {
                                    sbagentimgs.Append("<p rel=\"4\" style=\"display:inline-block; width: 25px;\"><img style=\"margin: 0px; border-bottom-right-radius: 3px;\" src=\"");
                                    sbagentimgs.Append(addedrow[46]);
                                    sbagentimgs.Append("\" alt=\"\"  hspace=\"6\"/></p>");
                                }
                                sbagentimgs.Append("<div style=\"clear:both;\"></div></div></td>");
                                // Splits the per-row custom field data on "||||" and drops empty
                                // pieces. For example, "A||||||||B" yields two entries, "A" and
                                // "B". Only agent rows use these entries, each one becoming a cell
                                // further down.
                                agentsinfo = addedrow[48].Split(new string[] { "||||" }, System.StringSplitOptions.RemoveEmptyEntries);
                                // Agents get the wide row with priority, a checkbox, type, team,
                                // assignment, custom fields and follow-up. Every other user gets
                                // the shorter three-cell row in the else branch.
                                if ((GARTATRO.User.Current().IsAgent())) {
                                    @__w.Write("\r\n                                    <tr data-descr=\"\" data-id=\"");
                                    @__w.Write(addedrow[0]);
                                    @__w.Write("\" data-lastupdate=\"");
                                    @__w.Write(addedrow[33]);
                                    @__w.Write("\" class=\"");
                                    // A value of "1" at index 4 both adds the updatedticket class
                                    // to the row and makes the subject link bold below.
                                    @__w.Write(addedrow[4] == "1" ? "updatedticket" : "");
                                    @__w.Write("\">\r\n                                    ");
                                    // The priority cell exists only when showpriority is true, so
                                    // the number of cells per row depends on that flag as well as
                                    // on the custom fields.
                                    if (showpriority) {
                                        @__w.Write("\r\n                                        <td style=\"padding: 0px;\"><div class=\"ticketpriority\" title=\"");
                                        @__w.Write(GARTATRO.Tr.Do("Priority"));
                                        @__w.Write(": ");
                                        @__w.Write(addedrow[9]);
                                        @__w.Write("\" style=\"background-color: ");
                                        @__w.Write(addedrow[10]);
                                        @__w.Write(";\">&nbsp;&nbsp;</div></td>\r\n                                    ");
                                    }
                                    @__w.Write("\r\n                                    <td align=\"center\" class=\"fastticketoptionsx\">\r\n                                        <div class=\"fastticketoptions\" align=\"center\"><input align=\"center\" type=\"checkbox\" class=\"checkticket\" data-id=\"");
                                    @__w.Write(addedrow[0]);
                                    @__w.Write("\"");
                                    // The checkbox gets extra left padding only when the browser
                                    // name reported by Request.Browser is exactly
                                    // "InternetExplorer" or "IE".
                                    @__w.Write(this.Request.Browser.Browser == "InternetExplorer" || this.Request.Browser.Browser == "IE" ? "style=\"padding-left: 4px;\"" : "");
                                    @__w.Write("/></div>\r\n                                    </td>\r\n                                    <td>\r\n                                        ");
                                    @__w.Write(sbagentimgs.ToString());
                                    @__w.Write("\r\n                                        <div class=\"ticketId\">\r\n " +
                                            "                                           <span title=\"");
                                    @__w.Write(GARTATRO.Tr.Do("Ticket state"));
                                    @__w.Write("\" class=\"ticketstate\" style=\"");
                                    @__w.Write(addedrow[13]);
                                    @__w.Write("\">");
                                    @__w.Write(addedrow[12]);
                                    @__w.Write("</span>\r\n                                            <span class=\"ticknr\">#");
                                    @__w.Write(addedrow[0]);
                                    @__w.Write("</span>\r\n                                            <a href=\"");
                                    @__w.Write(GARTATRO.General.PathPrefix());
                                    @__w.Write("helpdesk/Ticket.aspx?tid=");
                                    @__w.Write(addedrow[0]);
                                    @__w.Write("\" style=\"");
                                    if ((addedrow[4] == "1")) {
                                        @__w.Write("font-weight: bold;");
                                    }
                                    @__w.Write("font-size: 13px;color:black; margin-right: 10px;\" class=\"subject\" title=\"");
                                    // The link's tooltip holds the encoded value at index 1, while
                                    // its visible text is the encoded value at index 57, so the
                                    // two can differ.
                                    @__w.Write(System.Web.HttpUtility.HtmlEncode(addedrow[1]));
                                    @__w.Write("\">");
                                    @__w.Write(System.Web.HttpUtility.HtmlEncode(addedrow[57]));
                                    @__w.Write("</a>\r\n                                        </p>\r\n                                        <div class=\"ticketdescription\">");
                                    @__w.Write(System.Web.HttpUtility.HtmlEncode(addedrow[56]));
                                    @__w.Write("</div>\r\n                                    </td>\r\n\t\t\t\t                    <td>\r\n\t\t\t\t                        <div title=\"");
                                    @__w.Write(GARTATRO.Tr.Do("Ticket type"));
                                    @__w.Write("\" class=\"tickettype\" style=\"color: ");
                                    @__w.Write(addedrow[25]);
                                    @__w.Write(";  font-weight: bold; padding-bottom:2px;\"><img alt=\"\" align=\"absbottom\" src=\"");
                                    @__w.Write(GARTATRO.General.PathPrefix());
                                    @__w.Write("helpdesk/icons/");
                                    @__w.Write(addedrow[7]);
                                    @__w.Write("\" width=\"16\" height=\"16\"/>&nbsp;<span class=\"firstspan\" style=\"\">");
                                    @__w.Write(addedrow[6]);
                                    @__w.Write("</span></div>\r\n\t\t\t\t                        <div title=\"");
                                    @__w.Write(GARTATRO.Tr.Do("Agent team"));
                                    @__w.Write("\" class=\"ticketteamname\" style=\"");
                                    // A value of "1" at index 55 drops the 11px top margin from
                                    // the team line and adds the personal badge below it. Any
                                    // other value keeps the margin and shows no badge.
                                    if ((addedrow[55] != "1")) {
                                        @__w.Write("margin-top: 11px;");
                                    }
                                    @__w.Write(" color: ");
                                    @__w.Write(addedrow[37]);
                                    @__w.Write("; ");
                                    // The team line stays in the markup but gets display: none
                                    // when the team name at index 36 is empty.
                                    @__w.Write((addedrow[36] == "") 
                                                    ? "display: none;" : "");
                                    @__w.Write("\"><img alt=\"\" src=\"");
                                    @__w.Write(GARTATRO.General.PathPrefix());
                                    @__w.Write("images/group.png\" width=\"16\" height=\"16\" align=\"absbottom\"/>&nbsp;");
                                    @__w.Write(addedrow[36]);
                                    @__w.Write("</div>\r\n                                        ");
                                    if ((addedrow[55] == "1")) {
                                        @__w.Write("<div class=\"tickispersonal\" style=\"margin-top: 3px;\"><img alt=\"\" src=\"");
                                        @__w.Write(GARTATRO.General.PathPrefix());
                                        @__w.Write("images/imessage-16.png\" align=\"absbottom\"/>&nbsp;<b style=\"color: #aa0000;\">");
                                        @__w.Write(GARTATRO.Tr.Do("personal"));
                                        @__w.Write("</b></div>");
                                    }
                                    @__w.Write("\r\n                                    </td>\r\n\t\t\t\t                    <td class=\"ticketassignment\">\r\n\t\t\t\t                        <p style=\"margin-bottom: 2px;\" title=\"");
                                    @__w.Write(GARTATRO.Tr.Do("Created"));
                                    @__w.Write("\">\r\n\t\t\t\t                            <img align=\"absbottom\" width=\"16\" height=\"16\" src=\"");
                                    @__w.Write(GARTATRO.General.PathPrefix());
                                    @__w.Write("helpdesk/icons/");
                                    // An empty icon name at index 35 falls back to blank.png, so
                                    // the img element never gets a bare folder path.
                                    @__w.Write(addedrow[35] == "" ? "blank.png" : addedrow[35]);
                                    @__w.Write("\" alt=\"");
                                    @__w.Write(addedrow[34]);
                                    @__w.Write("\"/>&nbsp;\r\n                                            <span>");
                                    @__w.Write(addedrow[38]);
                                    @__w.Write("</span>&nbsp;<span style=\"font-size: 10px;\">@</span><span>");
                                    @__w.Write(addedrow[39]);
                                    @__w.Write("</span>&nbsp;\r\n                                                ");
                                    // Only LSAdministrator users get links to the client. Everyone
                                    // else gets a non-link span carrying the hdu|| id from index
                                    // 14.
                                    if ((GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.LSAdministrator))) {
                                        // The user.aspx link needs a non-empty domain (index 29)
                                        // and name (index 28), and the pair must not be exactly
                                        // ".." and "Unauthenticated". For example, ".." with "bob"
                                        // gets a user.aspx link, while ".." with "Unauthenticated"
                                        // falls back to the hduser.aspx link built from index 14.
                                        if ((addedrow[29] != "")
                                                        && (addedrow[28] != "")
                                                        && ((addedrow[29] != "..")
                                                        || (addedrow[28] != "Unauthenticated"))) {
                                            @__w.Write("\r\n                                                       <a class=\"popup clientname\" r" +
                                                    "el=\"u||");
                                            @__w.Write(addedrow[29]);
                                            @__w.Write("||");
                                            @__w.Write(addedrow[28]);
                                            @__w.Write("\" href=\"");
                                            @__w.Write(GARTATRO.General.PathPrefix());
                                            @__w.Write("user.aspx?username=");
                                            @__w.Write(addedrow[28]);
                                            @__w.Write("&userdomain=");
                                            @__w.Write(addedrow[29]);
                                            @__w.Write("\">");
                                            @__w.Write(System.Web.HttpUtility.HtmlEncode(addedrow[15]));
                                            @__w.Write("</a> \r\n                                                    ");
                                        }
                                        else {
                                            @__w.Write("\r\n                                                        <a href=\"");
                                            @__w.Write(GARTATRO.General.PathPrefix());
                                            @__w.Write("hduser.aspx?uid=");
                                            @__w.Write(System.Web.HttpUtility.HtmlEncode(addedrow[14]));
                                            @__w.Write("\" class=\"popup clientname\" rel=\"hdu||");
                                            @__w.Write(System.Web.HttpUtility.HtmlEncode(addedrow[14]));
                                            @__w.Write("\">");
                                            @__w.Write(System.Web.HttpUtility.HtmlEncode(addedrow[15]));
                                            @__w.Write("</a>\r\n                                                    ");
                                        }
                                    }
                                    else {
                                        @__w.Write("\r\n                                                    <span class=\"popup\" href=\"#" +
                                                "\" rel=\"hdu||");
                                        @__w.Write(System.Web.HttpUtility.HtmlEncode(addedrow[14]));
                                        @__w.Write("\" style=\"font-weight: bold; cursor: pointer; white-space: nowrap;\">");
                                        @__w.Write(System.Web.HttpUtility.HtmlEncode(addedrow[15]));
                                        @__w.Write("</span>\r\n                                                ");
                                    }
                                    @__w.Write("\r\n                                        </p>\r\n                                        ");
                                    // The "last updated" block is written only when both the date
                                    // at index 2 and the name at index 40 are non-empty. Its icon
                                    // is images/s plus the value at index 47 plus ".png", and "1"
                                    // gives the resolved title.
                                    if (((addedrow[2] != "")
                                                    && (addedrow[40] != ""))) {
                                        @__w.Write("\r\n                                            <div style=\"padding-left: 3px;\" title=\"");
                                        @__w.Write(GARTATRO.Tr.Do("Last updated"));
                                        @__w.Write("\">\r\n                                                <img alt=\"\" title=\"");
                                        @__w.Write(addedrow[47] == "1" ? GARTATRO.Tr.Do("resolved") : GARTATRO.Tr.Do("not resolved"));
                                        @__w.Write("\" src=\"");
                                        @__w.Write(GARTATRO.General.PathPrefix());
                                        @__w.Write("images/s");
                                        @__w.Write(addedrow[47]);
                                        @__w.Write(".png\" width=\"10\" height=\"10\"/>&nbsp;&nbsp;\r\n                                                <span class=\"updateddate\">");
                                        @__w.Write(addedrow[2]);
                                        @__w.Write("</span>&nbsp;<span style=\"font-size: 10px;\">@</span><span class=\"updatedtime\">");
                                        @__w.Write(addedrow[3]);
                                        @__w.Write("</span>&nbsp;\r\n                                                ");
                                        if ((GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.LSAdministrator))) {
                                            // This applies the same domain and name rule as the
                                            // creator link, using indexes 42 and 41. The fallback
                                            // hduser.aspx link uses the id at index 49 instead of
                                            // index 14.
                                            if ((addedrow[42] != "")
                                                            && (addedrow[41] != "")
                                                            && ((addedrow[42] != "..")
                                                            || (addedrow[41] != "Unauthenticated"))) {
                                                @__w.Write("\r\n                                                        <a class=\"popup clientname\" r" +
                                                        "el=\"u||");
                                                @__w.Write(addedrow[42]);
                                                @__w.Write("||");
                                                @__w.Write(addedrow[41]);
                                                @__w.Write("\" href=\"");
                                                @__w.Write(GARTATRO.General.PathPrefix());
                                                @__w.Write("user.aspx?username=");
                                                @__w.Write(addedrow[41]);
                                                @__w.Write("&userdomain=");
                                                @__w.Write(addedrow[42]);
                                                @__w.Write("\">");
                                                @__w.Write(System.Web.HttpUtility.HtmlEncode(addedrow[40]));
                                                @__w.Write("</a>\r\n                                                    ");
                                            }
                                            else {
                                                @__w.Write("\r\n                                                        <a href=\"");
                                                @__w.Write(GARTATRO.General.PathPrefix());
                                                @__w.Write("hduser.aspx?uid=");
                                                @__w.Write(System.Web.HttpUtility.HtmlEncode(addedrow[49]));
                                                @__w.Write("\" class=\"popup clientname nofollowlink\" rel=\"hdu||");
                                                @__w.Write(System.Web.HttpUtility.HtmlEncode(addedrow[49]));
                                                @__w.Write("\">");
                                                @__w.Write(System.Web.HttpUtility.HtmlEncode(addedrow[40]));
                                                @__w.Write("</a>\r\n                                                    ");
                                            }
                                        }
                                        else {
                                            @__w.Write("\r\n                                                    <span class=\"popup\" href=\"#" +
                                                    "\" rel=\"hdu||");
                                            @__w.Write(System.Web.HttpUtility.HtmlEncode(addedrow[49]));
                                            @__w.Write("\" style=\"font-weight: bold; cursor: pointer; white-space: nowrap;\">");
                                            @__w.Write(System.Web.HttpUtility.HtmlEncode(addedrow[40]));
                                            @__w.Write("</span>\r\n                                                ");
                                        }
                                        @__w.Write("\r\n                                            </div>\r\n                                        ");
                                    }
                                    // An empty agent name at index 20, together with the
                                    // Helpdesk_assignTicketsToSelf permission, shows the Pick up
                                    // button. Otherwise, an id at index 19 equal to the current
                                    // AgentID shows "Assigned to me". In all other cases, the icon
                                    // from index 58 and the name are shown. For example, an
                                    // unassigned ticket viewed without that permission reaches the
                                    // last branch with an empty name.
                                    if (((addedrow[20] == "")
                                                    && GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Helpdesk_assignTicketsToSelf))) {
                                        @__w.Write("\r\n                                            <a href=\"#\" class=\"selfassign btn\" data-id=\"");
                                        @__w.Write(addedrow[0]);
                                        @__w.Write("\" title=\"");
                                        @__w.Write(GARTATRO.Tr.Do("Agent"));
                                        @__w.Write("\"><img align=\"absbottom\" alt=\"\" src=\"");
                                        @__w.Write(GARTATRO.General.PathPrefix());
                                        @__w.Write("images/user--arrow.png\" width=\"16\" height=\"16\"/>&nbsp;");
                                        @__w.Write(GARTATRO.Tr.Do("Pick up"));
                                        @__w.Write("</a>\r\n                                        ");
                                    }
                                    else if ((GARTATRO.User.Current().AgentID.ToString() == addedrow[19])) {
                                        @__w.Write("\r\n                                            <b title=\"");
                                        @__w.Write(GARTATRO.Tr.Do("Agent"));
                                        @__w.Write("\">");
                                        @__w.Write(GARTATRO.Tr.Do("Assigned to me"));
                                        @__w.Write("</b>\r\n                                        ");
                                    }
                                    else {
                                        // The agent icon file name comes from index 58 under
                                        // images/. LSAdministrator users get a user.aspx link
                                        // built from indexes 30 and 31, and others get a span
                                        // keyed by index 49.
                                        @__w.Write("\r\n                                            <img alt=\"\" src=\"");
                                        @__w.Write(GARTATRO.General.PathPrefix());
                                        @__w.Write("images/");
                                        @__w.Write(addedrow[58]);
                                        @__w.Write("\" width=\"16\" height=\"16\" align=\"absbottom\" title=\"");
                                        @__w.Write(GARTATRO.Tr.Do("Agent"));
                                        @__w.Write("\"/>&nbsp;\r\n                                            ");
                                        if ((GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.LSAdministrator))) {
                                            @__w.Write("\r\n                                                <a title=\"");
                                            @__w.Write(GARTATRO.Tr.Do("Agent"));
                                            @__w.Write("\" class=\"popup agentname\" rel=\"u||");
                                            @__w.Write(addedrow[31]);
                                            @__w.Write("||");
                                            @__w.Write(addedrow[30]);
                                            @__w.Write("\" href=\"");
                                            @__w.Write(GARTATRO.General.PathPrefix());
                                            @__w.Write("user.aspx?username=");
                                            @__w.Write(addedrow[30]);
                                            @__w.Write("&userdomain=");
                                            @__w.Write(addedrow[31]);
                                            @__w.Write("\" >");
                                            @__w.Write(System.Web.HttpUtility.HtmlEncode(addedrow[20]));
                                            @__w.Write("</a>\r\n                                            ");
                                        }
                                        else {
                                            @__w.Write("\r\n                                                <span class=\"popup\" href=\"#" +
                                                    "\" rel=\"hdu||");
                                            @__w.Write(System.Web.HttpUtility.HtmlEncode(addedrow[49]));
                                            @__w.Write("\" style=\"font-weight: bold; cursor: pointer; white-space: nowrap;\">");
                                            @__w.Write(System.Web.HttpUtility.HtmlEncode(addedrow[20]));
                                            @__w.Write("</span>\r\n                                            ");
                                        }
                                    }
                                    @__w.Write("\r\n                                    </td>\r\n                                    ");
                                    // Custom field cells are written only when index 48 is
                                    // non-empty. When it is empty, the row has no custom field
                                    // cells at all.
                                    if ((addedrow[48] != "")) {
                                        for (int i = 0; (i < global::System.Linq.Enumerable.Count(agentsinfo)); i = (i + 1)) {
                                            // Each entry is split on "|||" with empty parts kept,
                                            // so the positions stay fixed: part 0 is the cell
                                            // title, part 1 is the value, and parts 2 and 3 are
                                            // two colours.
                                            string[] colcheck = agentsinfo[i].Split(new string[] {
                                                        "|||"}, System.StringSplitOptions.None);
                                            // A cell shows its value only when the entry has more
                                            // than three parts, part 0 is not " " and part 1 is
                                            // not "empty". Otherwise it shows "-". For example,
                                            // "Area|||empty|||#fff|||#fff" gives "-".
                                            if (((colcheck.Length > 3) 
                                                            && ((colcheck[0] != " ") 
                                                            && (colcheck[1] != "empty")))) {
                                                @__w.Write("\r\n                                            <td title=\"");
                                                @__w.Write(colcheck[0]);
                                                @__w.Write("\" class=\"tooltip\">\r\n                                            ");
                                                // The colour swatch is written only when neither
                                                // colour is "#ffffff" and part 2 is not "empty". For
                                                // example, "Area|||North|||#ff0000|||#00ff00" gives
                                                // a red block with a green inner block before
                                                // "North".
                                                if (((colcheck[2] != "#ffffff") 
                                                                && ((colcheck[3] != "#ffffff") 
                                                                && (colcheck[2] != "empty")))) {
                                                    @__w.Write("\r\n                                                <div class=\"customfiel" +
                                                            "ddivcolor\" style=\"background-color: ");
                                                    @__w.Write(colcheck[2]);
                                                    @__w.Write("\"><div style=\"background-color: ");
                                                    @__w.Write(colcheck[3]);
                                                    @__w.Write("; margin-right: 3px;\"></div></div>\r\n                                " +
                                                            "            ");
                                                }
                                                @__w.Write(colcheck[1]);
                                                @__w.Write("</td>\r\n                                        ");
                                            }
                                            else {
                                                @__w.Write("\r\n                                            <td title=\"");
                                                @__w.Write(colcheck[0]);
                                                @__w.Write("\" class=\"tooltip\">-</td>\r\n                                        ");
                                            }
                                        }
                                    }
                                    @__w.Write("\r\n                                    <td>\r\n                                        <div>");
                                    // The value at index 53 is preferred, and index 50 is the
                                    // fallback when it is empty.
                                    @__w.Write(addedrow[53] == "" ? addedrow[50] : addedrow[53]);
                                    @__w.Write("</div>\r\n                                        <div class=\"followuptd\" style=\"margin-top: 11px; font-weight: bold;");
                                    // A non-empty value at index 51 has to be integer text, or
                                    // int.Parse throws FormatException. A negative value turns the
                                    // follow-up text red, so "-2" is red and "3" is black. An
                                    // empty value skips the parse because of the short-circuit &&.
                                    @__w.Write(addedrow[51] != "" 
                                                        && int.Parse(addedrow[51]) < 0 
                                                        ? "color: #ff0000;" : "color: #000000;");
                                    @__w.Write("\">\r\n                                            ");
                                    // The flag image name comes from index 52. For any colour
                                    // other than "blue", a suffix is appended: "0" at index 51
                                    // gives the "today" text, and any other value, such as "3",
                                    // gives "3 " followed by the "days" text.
                                    if ((addedrow[51] != "")) {
                                        @__w.Write("\r\n                                                <img align=\"absbottom\"" +
                                                " src=\"");
                                        @__w.Write(GARTATRO.General.PathPrefix());
                                        @__w.Write("images/flag_");
                                        @__w.Write(addedrow[52]);
                                        @__w.Write(".png\" alt=\"\" width=\"16\" height=\"16\"/>&nbsp;");
                                        @__w.Write(GARTATRO.Tr.Do("Follow up"));
                                        @__w.Write("\r\n                                                ");
                                        if ((addedrow[52] != "blue")) {
                                            @__w.Write("\r\n                                                    : ");
                                            @__w.Write(addedrow[51] == "0" ? GARTATRO.Tr.Do("today") : addedrow[51] + " " + GARTATRO.Tr.Do("days"));
                                            @__w.Write(" \r\n                                                ");
                                        }
                                    }
                                    @__w.Write("\r\n                                        </div>\r\n                                    </td>\r\n                                    <td>\r\n                                        ");
                                    // The trailing cell holds an icon only when index 23 names
                                    // one; otherwise the cell is left empty.
                                    if ((addedrow[23] != "")) {
                                        @__w.Write(" <img alt=\"\" src=\"");
                                        @__w.Write(GARTATRO.General.PathPrefix());
                                        @__w.Write("helpdesk/icons/");
                                        @__w.Write(addedrow[23]);
                                        @__w.Write("\" width=\"16\" height=\"16\"/>");
                                    }
                                    @__w.Write("\r\n                                    </td>\r\n                                    </tr>\r\n                                ");
                                }
                                else {
                                    // The non-agent row has three cells: the shared image block,
                                    // the title and description, and a column with the dates,
                                    // assignment, state and type. It has no checkbox, priority or
                                    // custom field cells.
                                    @__w.Write("\r\n                                    <tr data-descr=\"\" data-id=\"");
                                    @__w.Write(addedrow[0]);
                                    @__w.Write("\" data-lastupdate=\"");
                                    @__w.Write(addedrow[33]);
                                    @__w.Write("\"><td style=\"padding-left: 10px\">\r\n                                        ");
                                    @__w.Write(sbagentimgs.ToString());
                                    @__w.Write("\r\n                                        </td>\r\n                                        <td style=\"width: 70%; padding-left:20px\" class=\"ticketContentBlock\">\r\n                                            <p class=\"ticketTitle\"><a title=\"");
                                    @__w.Write(System.Web.HttpUtility.HtmlEncode(addedrow[1]));
                                    @__w.Write("\" href=\"");
                                    @__w.Write(GARTATRO.General.PathPrefix());
                                    @__w.Write("helpdesk/Ticket.aspx?tid=");
                                    @__w.Write(addedrow[0]);
                                    @__w.Write("\" style=\"font-weight: bold;\"><span class=\"subject\" data-subject=\"");
                                    @__w.Write(System.Web.HttpUtility.HtmlEncode(addedrow[1]));
                                    @__w.Write("\">#");
                                    // The visible title is "#", then the ticket number, a space
                                    // and the HTML-encoded subject. For example, 42 and "Printer"
                                    // give "#42 Printer".
                                    @__w.Write(addedrow[0] + " " + System.Web.HttpUtility.HtmlEncode(addedrow[1]));
                                    @__w.Write("</span></a></p>\r\n                                            <div class=\"ticketdescription\">");
                                    @__w.Write(System.Web.HttpUtility.HtmlEncode(addedrow[56]));
                                    @__w.Write("</div>\r\n                                        </td>\r\n                                        <td style=\"padding: 10px; width:150px;\">\r\n                                            <p>\r\n                                                ");
                                    @__w.Write(GARTATRO.Tr.Do("Added on"));
                                    @__w.Write(" <span class=\"updateddate\">");
                                    @__w.Write(addedrow[38]);
                                    @__w.Write("</span>&nbsp;<span style=\"font-size: 10px;\">@</span><span class=\"updatedtime\">");
                                    @__w.Write(addedrow[39]);
                                    @__w.Write("</span>\r\n                                            </p>\r\n                                            ");
                                    // For non-agents, the last-updated line needs both the date at
                                    // index 2 and the name at index 40. It is also hidden when
                                    // indexes 42 and 41 are exactly ".." and "Unauthenticated".
                                    if (((addedrow[2] != "")
                                                    && (addedrow[40] != ""))) {
                                        if (((addedrow[42] != "..")
                                                        || (addedrow[41] != "Unauthenticated"))) {
                                            @__w.Write("\r\n                                                <p class=\"rw\">");
                                            @__w.Write(GARTATRO.Tr.Do("Last updated on"));
                                            @__w.Write(" ");
                                            @__w.Write(addedrow[2]);
                                            @__w.Write("&nbsp;<span style=\"font-size: 10px;\">@</span>");
                                            @__w.Write(addedrow[3]);
                                            @__w.Write(" ");
                                            @__w.Write(GARTATRO.Tr.Do("by"));
                                            @__w.Write(" <b>");
                                            @__w.Write(System.Web.HttpUtility.HtmlEncode(addedrow[40]));
                                            @__w.Write("</b></p>\r\n                                            ");
                                        }
                                    }
                                    // Non-agents see either the "Unassigned" text or "Assigned to"
                                    // with the encoded name from index 20. They get no pick-up
                                    // button and no links.
                                    if ((addedrow[20] == "")) {
                                        @__w.Write(" <p><b>");
                                        @__w.Write(GARTATRO.Tr.Do("Unassigned"));
                                        @__w.Write("</b></p>");
                                    }
                                    else {
                                        @__w.Write(" <p><div style=\"margin-right: 3px; float: left\"><b>");
                                        @__w.Write(GARTATRO.Tr.Do("Assigned to"));
                                        @__w.Write("</b>&nbsp;<span class=\"agentname\">");
                                        @__w.Write(System.Web.HttpUtility.HtmlEncode(addedrow[20]));
                                        @__w.Write("</span></div></p>");
                                    }
                                    @__w.Write("\r\n                                        </td>\r\n                                        <td style=\"padding: 10px;width:150px;\">\r\n                                            <div style=\"margin-top: 4px;\"><span title=\"");
                                    @__w.Write(GARTATRO.Tr.Do("Ticket state"));
                                    @__w.Write("\" class=\"ticketstate\" style=\"border-radius: 6px; padding: 2px 5px; ");
                                    @__w.Write(addedrow[13]);
                                    @__w.Write("; color: #ffffff; font-weight: bold; float: left; box-shadow: 2px 2px 6px #bbb; *float: none;\">");
                                    @__w.Write(addedrow[12]);
                                    @__w.Write("</span></div>\r\n                                            <br class=\"clear\" />\r\n                                            <p title=\"");
                                    @__w.Write(GARTATRO.Tr.Do("Ticket type"));
                                    @__w.Write("\" class=\"tickettype\" style=\"color: ");
                                    @__w.Write(addedrow[25]);
                                    @__w.Write("; font-weight: bold;\"><img alt=\"\" align=\"absmiddle\" src=\"");
                                    @__w.Write(GARTATRO.General.PathPrefix());
                                    @__w.Write("helpdesk/icons/");
                                    @__w.Write(addedrow[7]);
                                    @__w.Write("\" width=\"16\" height=\"16\"/>&nbsp;<span>");
                                    @__w.Write(addedrow[6]);
                                    @__w.Write("</span></p>\r\n                                        </td>\r\n                                    </tr>\r\n                                ");
                                }
                            }
                        }
                        finally {
                            // The null check guards the dispose call in the finally block.
                            if ((enumerator != null)) {
                                enumerator.Dispose();
                            }
                        }
                    }
                    // The closing tbody and table tags are written after both the empty case and
                    // the row loop.
                    @__w.Write("\r\n                    </tbody>\r\n                </table>\r\n           ");
                }
            }
            // Closes the hdMenuLeft div opened at the top of this method. It is reached on every
            // path, including when filterid blocks the list.
            @__w.Write("\r\n    </div>\r\n");
        }
        
        /// <summary>
        /// Applies the page settings before the content is registered: the master page file, utf-8
        /// response encoding, and view state and event validation turned off. It calls
        /// InitializeCulture, then registers the two content templates by placeholder name and adds
        /// two whitespace literals.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.helpdesk_tickets_aspx @__ctrl) {
            @__ctrl.Title = "";
            @__ctrl.MasterPageFile = "~/helpdesk/helpdesk.master";
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            // Each template name has to match a ContentPlaceHolder ID in the master page chain.
            // The build method passed here runs when the master instantiates that placeholder's
            // content.
            this.AddContentTemplate("helpdeskhead", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent3)));
            this.AddContentTemplate("helpdeskcontent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent4)));
            // The whitespace between the Content blocks in the markup is added as literal controls
            // through IParserAccessor.
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// Runs the page setup in a fixed order: base initialization, the string resource pointer,
        /// the control tree, the file dependencies, and then request validation. The static fields
        /// used here must already be filled by the constructor.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::ASP.helpdesk_tickets_aspx.@__stringResource, 0);
            @__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.helpdesk_tickets_aspx.@__fileDependencies);
            // ValidateInput turns on request validation for this request. Later reads of the form,
            // query string or cookies that contain markup-like input throw
            // HttpRequestValidationException instead of returning the value.
            this.Request.ValidateInput();
        }
        /// <summary>
        /// Returns a fixed number for this page type. It must stay the same across instances, so it
        /// is returned as a constant and not computed.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -407487278;
        }
        /// <summary>
        /// The IHttpHandler entry point hands the context to the base page, which runs the normal
        /// page lifecycle, including FrameworkInitialize and rendering through the delegates above.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
