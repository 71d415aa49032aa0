/*
 * Renders the HTML fragment that a helpdesk dialog loads for the action named in the "action"
 * query value, such as assigning tickets, choosing users, editing templates or showing the current
 * user's settings. A single method tests the action against a chain of conditions in a fixed
 * order. The first branch that matches writes its script and markup, renders one child of the
 * parameter container by position, and returns. Most branches write stored text blocks through
 * WriteUTF8ResourceString, with translated labels and PathPrefix paths placed between them. A few
 * branches, such as userconfig and getcustfields, query the database and build their output in
 * code.
 */
namespace ASP {
    using System;
    using System.Collections.Generic;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Profile;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Linq;
    using System.Collections.Generic;
    using System.Data;
    using Newtonsoft.Json;
    
    
    public partial class helpdesk_helpdeskactions_aspx : global::helpdesk_HelpdeskActions, System.Web.IHttpHandler {
        
        /// <summary>
        /// Writes the response for one dialog action. __w is the output writer, and
        /// parameterContainer holds the server controls that each action renders by index. Each
        /// branch ends with a return, so only the first match produces output, and the order of the
        /// branches decides which one wins. Most branches need !IsPostBack, so on a postback only
        /// getcustfields writes anything here. When the action matches no branch, or a branch's
        /// permission test fails, the method writes nothing. The last branch, edittemplate, has no
        /// return because nothing follows it.
        /// </summary>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            // Every action except the attachment download gets buffered output, a no-cache header
            // and Expires = -1, so the browser fetches the dialog content again each time instead
            // of reusing a cached copy.
            if (Request["action"] != "getattachement") { Response.BufferOutput = true; Response.CacheControl = "no-cache"; Response.Expires = -1; }
            if (!IsPostBack) {
                // Both assignment actions share one dialog and one child control (index 0). The
                // "me" flag picks which extra script block follows the opening block.
                if (Request["action"] == "assigntickets" || Request["action"] == "assignnewticket") {
                    this.WriteUTF8ResourceString(__w, 55721, 1230, true);
                    // Without me=1 a plain assignment script is added. With me=1 and a ticket id,
                    // the ticket's current agent is looked up so the dialog can tell the user they
                    // already hold the ticket.
                    if (Request["me"] == null || Request["me"] != "1") {
                        this.WriteUTF8ResourceString(__w, 56951, 285, true);
                    } else if (Request["id"] != null && Request["id"] != "" && Request["me"] == "1") {
                        // Compares the agentid column of the ticket with the current user's
                        // AgentID as strings. On a match the script destroys and removes the
                        // loader dialog and shows an info alert rather than the assignment form.
                        if (GARTATRO.DB.ExecuteScalar("SELECT agentid FROM htblticket WHERE ticketid = @p1", GARTATRO.DB.NewDBParameter("@p1", Request["id"])).ToString() == GARTATRO.User.Current().AgentID.ToString()) {
                            __w.Write("\r\n        $(\"#DialogLoader\").dialog(\"destroy\");\r\n        $(\"#DialogLoader\").remove();\r\n        CustomAlert(\'");
                            __w.Write(GARTATRO.Tr.Do("You are already assigned to this ticket", true));
                            __w.Write("!\', \'Info\', \'info\');\r\n        ");
                        }
                    }
                    this.WriteUTF8ResourceString(__w, 57236, 3696, true);
                    // The tab-switch script swaps the left, middle and right tab images between
                    // the grey selected style and the white style. PathPrefix goes in front of
                    // every image path so the URLs resolve from this nested helpdesk page.
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("images/tabl.png\');\r\n        $(\'#frmAssignTicket .selectedtab div:nth-child(2)\').css({ \'background-image\': \'url(");
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("images/tabback.png)\', \'border-bottom\': \'1px solid #cccccc\' });\r\n        $(\'#frmAssignTicket .selectedtab div:nth-child(3) img\').css(\'border-bottom\', \'1px solid #cccccc\').attr(\'src\', \'");
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("images/tabr.png\');\r\n        $(\'#frmAssignTicket .selectedtab\').attr(\'class\', \'unselectedtab\');\r\n\r\n        $(this).find(\'div:first-child img\').css(\'border-bottom\', \'1px solid #ffffff\').attr(\'src\', \'");
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("images/tablw.png\');\r\n        $(this).find(\'div:nth-child(2)\').css({ \'background-image\': \'url(");
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("images/tabbackw.png)\', \'border-bottom\': \'1px solid #ffffff\' });\r\n        $(this).find(\'div:nth-child(3) img\').css(\'border-bottom\', \'1px solid #ffffff\').attr(\'src\', \'");
                    __w.Write(GARTATRO.General.PathPrefix());
                    this.WriteUTF8ResourceString(__w, 60932, 725, true);
                    // Children of parameterContainer are reached by position. Index 0 here up to
                    // 32 in the last branch means each branch's index must stay in step with the
                    // order of the child controls.
                    parameterContainer.Controls[0].RenderControl(__w);
                    __w.Write("\r\n");
                    return;
                }
            }
            // The simple dialogs from here down write one stored block and render their own child
            // control. changetypes uses child 1 and changepriorities uses child 2.
            if (!IsPostBack && Request["action"] == "changetypes") {
                this.WriteUTF8ResourceString(__w, 61657, 1043, true);
                parameterContainer.Controls[1].RenderControl(__w);
                __w.Write("\r\n");
                return;
            }
            if (!IsPostBack && Request["action"] == "changepriorities") {
                this.WriteUTF8ResourceString(__w, 62700, 1163, true);
                parameterContainer.Controls[2].RenderControl(__w);
                __w.Write("\r\n");
                return;
            }
            // Renames the first button of the loader dialog to the translated "Save" when the
            // document is ready, then renders child 3.
            if (!IsPostBack && Request["action"] == "renamefiler") {
                __w.Write("\r\n<script type=\"text/javascript\">\r\n    $(document).ready(function() {\r\n        $(\'#DialogLoader\').parent().find(\".ui-dialog-buttonset\").children().first().find(\".ui-button-text\").html(\"");
                __w.Write(GARTATRO.Tr.Do("Save", true));
                __w.Write("\");\r\n    });\r\n</script>\r\n");
                parameterContainer.Controls[3].RenderControl(__w);
                __w.Write("\r\n");
                return;
            }
            // Builds the asset picker for an existing ticket. The ticket id from "tid" goes
            // through int.Parse before it is written into the script, so only a number reaches the
            // page. A missing or non-numeric tid makes int.Parse throw, and no fragment is
            // written.
            if (!IsPostBack && Request["action"] == "addasset") {
                this.WriteUTF8ResourceString(__w, 63863, 5559, true);
                __w.Write(int.Parse(Request["tid"]));
                this.WriteUTF8ResourceString(__w, 69422, 489, true);
                // Only users with the Assets permission get the class "popup" and rel attributes
                // on each asset entry in the client-side buffer. Everyone still gets data-aid with
                // the asset id from data.AddedRows.
                if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Assets)) {
                    __w.Write("\r\n                    buffer += \"class=\\\"popup\\\" rel=\\\"\" + data.AddedRows[i][0] + \"\\\" \";\r\n                    ");
                }
                __w.Write("\r\n                    buffer += \"data-aid=\\\"\" + data.AddedRows[i][0] + \"\\\">\" +\r\n                        \"<img src=\\\"");
                __w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(__w, 69911, 1038, true);
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("images/tabl.png\');\r\n        $(\'.selectedtab div:nth-child(2)\').css({\'background-image\':\'url(");
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("images/tabback.png)\',\'border-bottom\':\'1px solid #cccccc\'});\r\n        $(\'.selectedtab div:nth-child(3) img\').css(\'border-bottom\', \'1px solid #cccccc\').attr(\'src\', \'");
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("images/tabr.png\');\r\n        $(\'.selectedtab\').attr(\'class\', \'unselectedtab\');\r\n        \r\n        $(this).find(\'div:first-child img\').css(\'border-bottom\',\'1px solid #ffffff\').attr(\'src\', \'");
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("images/tablw.png\');\r\n        $(this).find(\'div:nth-child(2)\').css({\'background-image\':\'url(");
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("images/tabbackw.png)\',\'border-bottom\':\'1px solid #ffffff\'});\r\n        $(this).find(\'div:nth-child(3) img\').css(\'border-bottom\', \'1px solid #ffffff\').attr(\'src\', \'");
                __w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(__w, 70949, 1105, true);
                parameterContainer.Controls[4].RenderControl(__w);
                __w.Write("\r\n");
                return;
            }
            // Opens the ticket edit form. Users who are not agents get a script that shows an
            // alert and closes and removes the loader dialog, and the branch returns before any
            // form output.
            if (!IsPostBack && Request["action"] == "savefrmticket") {
                if (!GARTATRO.User.Current().IsAgent()) {
                    __w.Write("\r\n        <script type=\"text/javascript\">\r\n            $(document).ready(function() {\r\n                CustomAlert(\'");
                    __w.Write(GARTATRO.Tr.Do("Agent needs to perform some actions first"));
                    __w.Write(".\', \'Info\', \'info\');\r\n                $(\"#DialogLoader\").dialog(\'close\');\r\n                $(\"#DialogLoader\").remove();\r\n            });\r\n        </script>\r\n    ");
                    return;
                }
                this.WriteUTF8ResourceString(__w, 72054, 903, true);
                __w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(__w, 72957, 498, true);
                // closing=1 makes the emitted script run both required-field checks and set
                // closing to true. Any other value only sets closing to false.
                if (Request["closing"] == "1") {
                    __w.Write("\r\n                checkRequiredFields();\r\n                checkRequiredOnClosingFields();\r\n                closing = true;\r\n                ");
                } else {
                    __w.Write("\r\n                closing = false;\r\n                ");
                }
                this.WriteUTF8ResourceString(__w, 73455, 1587, true);
                // The date picker takes the user's JDateFormat and first day of week. The time
                // format is the current culture's short time pattern, HTML-encoded, and the
                // emitted script replaces its first "tt" with "TT" for the time picker.
                __w.Write(GARTATRO.User.Current().JDateFormat);
                __w.Write("\',\r\n                timeFormat: \'");
                __w.Write(System.Web.HttpUtility.HtmlEncode(System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern));
                __w.Write("\'.replace(\'tt\', \'TT\'),\r\n                firstDay: \'");
                __w.Write(GARTATRO.User.Current().Firstdayofweek);
                __w.Write("\'\r\n            });\r\n            $(\".timepicker\").timepicker({\r\n                timeFormat: \'");
                __w.Write(System.Web.HttpUtility.HtmlEncode(System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern));
                this.WriteUTF8ResourceString(__w, 75042, 367, true);
                // The ticket id is parsed to an int before it goes into the script, so a missing
                // or non-numeric id throws here. The later subscriber URL uses the raw id,
                // HTML-encoded.
                __w.Write(int.Parse(Request["id"]));
                this.WriteUTF8ResourceString(__w, 75409, 2031, true);
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("helpdesk/HelpdeskActions.aspx?action=selectsubscribers&id=");
                __w.Write(System.Web.HttpUtility.HtmlEncode(Request["id"]));
                __w.Write("&Type=1\', \'");
                __w.Write(GARTATRO.Tr.Do("Select agent", true));
                this.WriteUTF8ResourceString(__w, 77440, 409, true);
                __w.Write(GARTATRO.Tr.Do("This agent has already been added", true));
                this.WriteUTF8ResourceString(__w, 77849, 771, true);
                __w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Select subscriber", true)));
                this.WriteUTF8ResourceString(__w, 78620, 1398, true);
                // The current user's AgentID is written into the script that presets the assigned
                // agent. The script then hides the agent selector and shows the selected-agent box
                // instead.
                __w.Write(GARTATRO.User.Current().AgentID);
                __w.Write("\');\r\n        $(\'#edittickfrm #agentselectdiv\').hide();\r\n        ");
                // The display name comes from the client cache keyed by the current UserID.
                // Backslashes are doubled first so the name stays intact inside the JavaScript
                // string. For example DOM\jo becomes DOM\\jo, and the result is then HTML-encoded.
                GARTATRO.Models.Client c = GARTATRO.Controllers.ClientController.GetCachedClient(GARTATRO.User.Current().UserID);
                __w.Write("\r\n        $(\'#edittickfrm #agentselecteddiv\').html(\'<a class=\"delassigned\" href=\"#\">x</a><span>");
                __w.Write(System.Web.HttpUtility.HtmlEncode(c.Name.Replace("\\", "\\\\")));
                this.WriteUTF8ResourceString(__w, 80018, 545, true);
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("helpdesk/HelpdeskActions.aspx?action=assignnewticket\', \'");
                __w.Write(GARTATRO.Tr.Do("Select agent", true));
                this.WriteUTF8ResourceString(__w, 80563, 481, true);
                __w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Assign", true)));
                this.WriteUTF8ResourceString(__w, 81044, 886, true);
                parameterContainer.Controls[5].RenderControl(__w);
                // After child 5 is rendered, the deadline date-time picker and the time pickers
                // are set up again with the same date format, time pattern and first weekday. This
                // second script comes after the control's markup, so it can find the elements that
                // control wrote.
                __w.Write("\r\n        <script type=\"text/javascript\">\r\n\r\n\r\n            $(\'#deadline\').datetimepicker({\r\n                dateFormat: \'");
                __w.Write(GARTATRO.User.Current().JDateFormat);
                __w.Write("\',\r\n                timeFormat: \'");
                __w.Write(System.Web.HttpUtility.HtmlEncode(System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern));
                __w.Write("\'.replace(\'tt\', \'TT\'),\r\n                firstDay: \'");
                __w.Write(GARTATRO.User.Current().Firstdayofweek);
                __w.Write("\'\r\n            });\r\n            $(\".timepicker\").timepicker({\r\n                timeFormat: \'");
                __w.Write(System.Web.HttpUtility.HtmlEncode(System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern));
                this.WriteUTF8ResourceString(__w, 81930, 357, true);
                __w.Write(int.Parse(Request["id"]));
                this.WriteUTF8ResourceString(__w, 82287, 1471, true);
                return;
            }
            // The text about articles hidden from normal users is always written into the
            // knowledge picker script. When the cached article list is empty, a second message is
            // appended and the first dialog button is removed, so nothing can be chosen.
            if (!IsPostBack && Request["action"] == "selectknowledge") {
                this.WriteUTF8ResourceString(__w, 83758, 1164, true);
                __w.Write(GARTATRO.Tr.Do("There are no knowledgebase articles visible to normal users"));
                __w.Write(".</p>\');\r\n        ");
                if (GARTATRO.Controllers.KBArticleController.GetClonedCachedArticles().Count == 0) {
                    __w.Write("\r\n        $(\'#selectknowledgefrm\').append(\'<p>");
                    __w.Write(GARTATRO.Tr.Do("There are no knowledgebase articles yet"));
                    __w.Write(".</p>\');\r\n        $(\'#DialogLoader\').next().find(\'.ui-dialog-buttonset .ui-button:first-child\').remove();\r\n        ");
                }
                this.WriteUTF8ResourceString(__w, 84922, 2126, true);
                parameterContainer.Controls[6].RenderControl(__w);
                __w.Write("\r\n");
                return;
            }
            // The editnote, edittickclient and history dialogs each render their own child control
            // (7, 8 and 9). edittickclient also points its upload frame at the user-image action
            // with the HTML-encoded id.
            if (!IsPostBack && Request["action"] == "editnote") {
                this.WriteUTF8ResourceString(__w, 87048, 593, true);
                parameterContainer.Controls[7].RenderControl(__w);
                __w.Write("\r\n");
                return;
            }
            if (!IsPostBack && Request["action"] == "edittickclient") {
                this.WriteUTF8ResourceString(__w, 87641, 655, true);
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=uploadhduserimage&id=");
                __w.Write(System.Web.HttpUtility.HtmlEncode(Request["id"]));
                this.WriteUTF8ResourceString(__w, 88296, 1054, true);
                parameterContainer.Controls[8].RenderControl(__w);
                __w.Write("\r\n");
                return;
            }
            // Both history actions share child 9. No script block is written before it.
            if (Request["action"] == "editnotehistory" || Request["action"] == "editdescriptionhistory") {
                if (!IsPostBack) {
                    parameterContainer.Controls[9].RenderControl(__w);
                    __w.Write("\r\n\r\n");
                    return;
                }
            }
            // The SLA dialogs, changesla and customsla, and the addcustom dialog each write their
            // stored block and render children 10, 11 and 12.
            if (Request["action"] == "changesla" && !IsPostBack) {
                this.WriteUTF8ResourceString(__w, 89350, 870, true);
                parameterContainer.Controls[10].RenderControl(__w);
                __w.Write("\r\n");
                return;
            }
            if (Request["action"] == "customsla" && !IsPostBack) {
                this.WriteUTF8ResourceString(__w, 90220, 752, true);
                parameterContainer.Controls[11].RenderControl(__w);
                __w.Write("\r\n");
                return;
            }
            if (Request["action"] == "addcustom" && !IsPostBack) {
                this.WriteUTF8ResourceString(__w, 90972, 974, true);
                parameterContainer.Controls[12].RenderControl(__w);
                __w.Write("\r\n");
                return;
            }
            // The duplicate-ticket dialog opens the user picker with single=1, so only one user
            // can be chosen. It also writes the translated "Select all" and "Unselect all" labels
            // twice, for two separate lists, and the user's first weekday for a date picker,
            // before rendering child 13.
            if (Request["action"] == "duplicateticket" && !IsPostBack) {
                this.WriteUTF8ResourceString(__w, 91946, 971, true);
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("helpdesk/HelpdeskActions.aspx?action=selectclient&single=1\', \'");
                __w.Write(GARTATRO.Tr.Do("Select user", true));
                this.WriteUTF8ResourceString(__w, 92917, 729, true);
                __w.Write(GARTATRO.Tr.Do("Select all"));
                this.WriteUTF8ResourceString(__w, 93646, 327, true);
                __w.Write(GARTATRO.Tr.Do("Unselect all"));
                this.WriteUTF8ResourceString(__w, 93973, 576, true);
                __w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(__w, 94549, 369, true);
                __w.Write(GARTATRO.User.Current().Firstdayofweek);
                this.WriteUTF8ResourceString(__w, 94918, 477, true);
                __w.Write(GARTATRO.Tr.Do("Select all"));
                this.WriteUTF8ResourceString(__w, 95395, 331, true);
                __w.Write(GARTATRO.Tr.Do("Unselect all"));
                this.WriteUTF8ResourceString(__w, 95726, 537, true);
                parameterContainer.Controls[13].RenderControl(__w);
                __w.Write("\r\n");
                return;
            }
            // The outside-add dialog only renders its stored block and child 14.
            if (Request["action"] == "addfromoutside" && !IsPostBack) {
                this.WriteUTF8ResourceString(__w, 96263, 789, true);
                parameterContainer.Controls[14].RenderControl(__w);
                __w.Write("\r\n");
                return;
            }
            // The asset picker for a new ticket works like addasset, but its load URL takes tid as
            // an int. A missing tid becomes -1, so the page still works before a ticket exists,
            // while a non-numeric tid still throws in int.Parse.
            if (!IsPostBack && Request["action"] == "addassetnewticket") {
                this.WriteUTF8ResourceString(__w, 97052, 5262, true);
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("helpdesk/HelpdeskActions.aspx?action=getassets&tid=");
                __w.Write(int.Parse(Request["tid"] == null ? "-1" : Request["tid"].ToString()));
                this.WriteUTF8ResourceString(__w, 102314, 458, true);
                if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Assets)) {
                    __w.Write("\r\n                    buffer += \"class=\\\"popup\\\" rel=\\\"\" + data.AddedRows[i][0] + \"\\\" \";\r\n                    ");
                }
                __w.Write("\r\n                    buffer += \"data-aid=\\\"\" + data.AddedRows[i][0] + \"\\\">\" +\r\n                        \"<img src=\\\"");
                __w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(__w, 102772, 1727, true);
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("images/tabl.png\');\r\n        $(\'.selectedtab div:nth-child(2)\').css({\'background-image\':\'url(");
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("images/tabback.png)\',\'border-bottom\':\'1px solid #cccccc\'});\r\n        $(\'.selectedtab div:nth-child(3) img\').css(\'border-bottom\', \'1px solid #cccccc\').attr(\'src\', \'");
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("images/tabr.png\');\r\n        $(\'.selectedtab\').attr(\'class\', \'unselectedtab\');\r\n        \r\n        $(this).find(\'div:first-child img\').css(\'border-bottom\',\'1px solid #ffffff\').attr(\'src\', \'");
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("images/tablw.png\');\r\n        $(this).find(\'div:nth-child(2)\').css({\'background-image\':\'url(");
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("images/tabbackw.png)\',\'border-bottom\':\'1px solid #ffffff\'});\r\n        $(this).find(\'div:nth-child(3) img\').css(\'border-bottom\', \'1px solid #ffffff\').attr(\'src\', \'");
                __w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(__w, 104499, 1132, true);
                parameterContainer.Controls[15].RenderControl(__w);
                __w.Write("\r\n");
                return;
            }
            // Four user-picking actions share one dialog and child 16. They differ only in the
            // selection mode and in the filter flags sent to getclients.
            if (!IsPostBack) {
                if (Request["action"] == "selectclient" || Request["action"] == "addccclient" || Request["action"] == "mergewithaduser" || Request["action"] == "transferfromuser") {
                    this.WriteUTF8ResourceString(__w, 105631, 1854, true);
                    // With single=1 a click clears every other selectedclient entry and marks just
                    // the clicked one. Without it, each click toggles the clicked entry, so
                    // several users can be picked.
                    if (Request["single"] != null && Request["single"] == "1") {
                        __w.Write("\r\n            $(\'#selectthclient dd, #selectulclient li\').removeClass(\'selectedclient\');\r\n            $(this).addClass(\'selectedclient\');\r\n        ");
                    } else {
                        __w.Write("\r\n            if($(this).hasClass(\'selectedclient\')) $(this).removeClass(\'selectedclient\');\r\n            else $(this).addClass(\'selectedclient\');\r\n        ");
                    }
                    this.WriteUTF8ResourceString(__w, 107485, 1042, true);
                    __w.Write(GARTATRO.General.PathPrefix());
                    // The getclients URL asks for pages of 100 users. hdusersonly is 1 for
                    // transferfromuser and mergewithaduser, and domonly is 1 only for
                    // mergewithaduser. So mergewithaduser sends 1 and 1, transferfromuser sends 1
                    // and 0, and selectclient or addccclient send 0 and 0.
                    __w.Write("helpdesk/HelpdeskActions.aspx?action=getclients&length=100&page=\"+page +\"&s=\"+search+\"&hdusersonly=");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(Request["action"] == "transferfromuser" || Request["action"] == "mergewithaduser" ? "1" : "0"));
                    __w.Write("\"+\"&domonly=");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(Request["action"] == "mergewithaduser" ? "1" : "0"));
                    this.WriteUTF8ResourceString(__w, 108527, 1826, true);
                    __w.Write(GARTATRO.Tr.Do("Add user"));
                    this.WriteUTF8ResourceString(__w, 110353, 2691, true);
                    parameterContainer.Controls[16].RenderControl(__w);
                    __w.Write("\r\n");
                    return;
                }
            }
            // The CC removal dialog writes the translated empty-list text with its first letter
            // made uppercase by UCaseFirst, then renders child 17.
            if (!IsPostBack && Request["action"] == "removeccclient") {
                this.WriteUTF8ResourceString(__w, 113044, 1986, true);
                __w.Write(GARTATRO.Strings.UCaseFirst(GARTATRO.Tr.Do("This ticket has no CC users", true)));
                this.WriteUTF8ResourceString(__w, 115030, 324, true);
                parameterContainer.Controls[17].RenderControl(__w);
                __w.Write("\r\n");
                return;
            }
            // The subscriber picker reuses the tab image swap, limited to #frmSelectSubscriber,
            // and renders child 18.
            if (!IsPostBack && Request["action"] == "selectsubscriber") {
                this.WriteUTF8ResourceString(__w, 115354, 6334, true);
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("images/tabl.png\');\r\n        $(\'#frmSelectSubscriber .selectedtab div:nth-child(2)\').css({ \'background-image\': \'url(");
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("images/tabback.png)\', \'border-bottom\': \'1px solid #cccccc\' });\r\n        $(\'#frmSelectSubscriber .selectedtab div:nth-child(3) img\').css(\'border-bottom\', \'1px solid #cccccc\').attr(\'src\', \'");
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("images/tabr.png\');\r\n        $(\'#frmSelectSubscriber .selectedtab\').attr(\'class\', \'unselectedtab\');\r\n\r\n        $(this).find(\'div:first-child img\').css(\'border-bottom\', \'1px solid #ffffff\').attr(\'src\', \'");
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("images/tablw.png\');\r\n        $(this).find(\'div:nth-child(2)\').css({ \'background-image\': \'url(");
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("images/tabbackw.png)\', \'border-bottom\': \'1px solid #ffffff\' });\r\n        $(this).find(\'div:nth-child(3) img\').css(\'border-bottom\', \'1px solid #ffffff\').attr(\'src\', \'");
                __w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(__w, 121688, 749, true);
                parameterContainer.Controls[18].RenderControl(__w);
                __w.Write("\r\n");
                return;
            }
            // The e-mail submission dialog cannot be left by Escape or the title-bar close button.
            // A Cancel button is also hidden when the page is ready.
            if (!IsPostBack && Request["action"] == "submitemail") {
                __w.Write("\r\n<script type=\"text/javascript\">\r\n    $(document).ready(function () {\r\n        $(\"#DialogLoader\").dialog(\"option\", \"closeOnEscape\", false);\r\n        $(\".ui-dialog-titlebar-close\").hide();\r\n        ");
                // Only when the current user has CustomAuth is a further block written, ending in
                // a redirect target of login.aspx under the path prefix.
                if (GARTATRO.User.Current().CustomAuth) {
                    this.WriteUTF8ResourceString(__w, 122437, 355, true);
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("login.aspx\';\r\n        });\r\n        ");
                }
                __w.Write("\r\n        $(\"span:Contains(\'Cancel\')\").parent().hide();\r\n        \r\n    });\r\n</script>\r\n");
                parameterContainer.Controls[19].RenderControl(__w);
                __w.Write("\r\n");
                return;
            }
            // jumptoticket renders child 20 with no extra script.
            if (Request["action"] == "jumptoticket" && !IsPostBack) {
                parameterContainer.Controls[20].RenderControl(__w);
                __w.Write("\r\n");
                return;
            }
            // The template picker writes styles whose list icons use the path prefix. It also
            // writes the add-template link and the script that builds each template list entry.
            if (!IsPostBack && Request["action"] == "selecttemplate") {
                __w.Write("\r\n<style type=\"text/css\">\r\n    #selecttemplatelist\r\n    {\r\n        list-style: none;\r\n    }\r\n    #selecttemplatelist li\r\n    {\r\n        padding: 5px;\r\n        cursor: pointer;\r\n        padding-left: 20px;\r\n        background: url(\'");
                __w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(__w, 122792, 341, true);
                __w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(__w, 123133, 1858, true);
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("helpdesk/HelpdeskActions.aspx?action=addnewtemplate\', \'");
                __w.Write(GARTATRO.Tr.Do("Add new template"));
                this.WriteUTF8ResourceString(__w, 124991, 1098, true);
                // Because && binds tighter than ||, the delete, translate and edit links appear
                // for an agent with the Template permission or for any user with Admin, even when
                // that user is not an agent.
                if (GARTATRO.User.Current().IsAgent() && GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Template) || GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Admin)) {
                    __w.Write("\r\n                    li += \'<a style=\"float: right;\" class=\"deletetemplate\" data-id=\"\' + data.AddedRows[0][0] + \'\" href=\"#\"><img width=\"16\" height=\"16\" src=\"");
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("images/delete16.png\"></a>\';\r\n                    li += \'<a style=\"float: right; margin-right: 5px;\" class=\"altertextlanguages\" data-id=\"\' + data.AddedRows[0][0] + \'\" data-type=\"template\" href=\"#\"><img width=\"16\" height=\"16\" src=\"");
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("images/translate.png\" alt=\"lang\"></a>\';\r\n                    li += \'<a style=\"float: right; margin-right: 5px;\" class=\"edittemplate\" data-id=\"\' + data.AddedRows[0][0] + \'\"><img alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("images/edit.png\" /></a>\';\r\n                ");
                }
                this.WriteUTF8ResourceString(__w, 126089, 628, true);
                __w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(__w, 126717, 967, true);
                __w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(__w, 127684, 662, true);
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("helpdesk/HelpdeskActions.aspx?action=edittemplate&id=\' + element.attr(\'data-id\'), \'");
                __w.Write(GARTATRO.Tr.Do("Edit template"));
                this.WriteUTF8ResourceString(__w, 128346, 701, true);
                // Only for users whose language is Deu does the rename script also set the html of
                // the element three siblings before the edited one from data.AddedRows.
                if (GARTATRO.User.Current().Lang == GARTATRO.Enums.Language.Deu) {
                    __w.Write("element.prev().prev().prev().html(data.AddedRows[0][0]);");
                }
                this.WriteUTF8ResourceString(__w, 129047, 286, true);
                __w.Write(GARTATRO.Tr.Do("Are you sure you want to delete this template"));
                __w.Write("?\', function (cont) {\r\n            if (cont) {\r\n                $.post(\'");
                __w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(__w, 129333, 688, true);
                parameterContainer.Controls[21].RenderControl(__w);
                __w.Write("\r\n");
                return;
            }
            // The footer editor loads the cleditor stylesheet and script. The script URL carries
            // the HTML-encoded web version as its query string, so the URL changes whenever that
            // version changes.
            if (!IsPostBack && Request["action"] == "changefooter") {
                __w.Write("\r\n<link rel=\"stylesheet\" type=\"text/css\" href=\"");
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("cleditor/jquery.cleditor.css\" />\r\n<script type=\"text/javascript\" src=\"");
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("cleditor/jquery.cleditor.min.js.aspx?");
                __w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.General.GetWebversion()));
                __w.Write("\"></script>\r\n<script src=\"");
                __w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(__w, 130021, 295, true);
                parameterContainer.Controls[22].RenderControl(__w);
                __w.Write("\r\n");
                return;
            }
            // Builds the current user's settings view in code. The left column lists permissions
            // grouped under headers, and the right column shows user info, mapped Windows groups
            // and, for agents, agent details. It needs the user row to exist, because Rows[0]
            // throws on an empty result.
            if (!IsPostBack && Request["action"] == "userconfig") {
                this.WriteUTF8ResourceString(__w, 130316, 260, true);
                __w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Ok")));
                this.WriteUTF8ResourceString(__w, 130576, 578, true);
                System.Data.DataRow config = GARTATRO.DB.ExecuteDataset("SELECT htblagents.active, htblusers.email, htblusers.img, htblusers.name, htblusers.department, htblagentconfig.emailonassigned, \r\n                        htblagentconfig.emailonagentupdate, htblagentconfig.emailonclientupdate, htblagentconfig.emailonstatechange, htblusers.email, htblusers.img, htblusers.upn, \r\n                        htblusers.username, tblADusers.Displayname, htblusers.userdomain, htblusers.metrocolor, htblusers.description, htblusers.address, htblusers.telephone, \r\n                        htblusers.mobile, htblusers.fax, htblusers.company, tblADusers.OU, htblusers.info, htblusers.department, htblusers.info, CASE WHEN tblADusers.Userdomain <> \'\' AND tblADusers.Userdomain IS NOT NULL THEN 1 ELSE 0 END AS isaduser\r\n                        FROM htblusers LEFT OUTER JOIN htblagents ON htblusers.userid = htblagents.userid LEFT OUTER JOIN\r\n                        htblagentconfig ON htblagentconfig.agentid = htblagents.agentid LEFT OUTER JOIN\r\n                        tblADusers ON htblusers.userdomain = tblADusers.Userdomain AND htblusers.username = tblADusers.Username\r\n                        WHERE htblusers.userid = @p1", GARTATRO.DB.NewDBParameter("@p1", GARTATRO.User.Current().UserID)).Rows[0];
                // Builds an OR list from the user's WebRoles, using the enum's integer values.
                // Roles 1 and 5 give " tsyspermissions.permissionid = 1 OR
                // tsyspermissions.permissionid = 5". With no roles the clause becomes " 1 = 0",
                // which matches no rows.
                string tsyspermissionsIn = ""; foreach (GARTATRO.Enums.Permission p in GARTATRO.User.Current().WebRoles) { if (tsyspermissionsIn != "") { tsyspermissionsIn += " OR"; } tsyspermissionsIn += " tsyspermissions.permissionid = " + (int)p; }
                if (tsyspermissionsIn == "") { tsyspermissionsIn = " 1 = 0"; }
                // The built-in user (domain "..", name "Unauthenticated") gets every permission
                // row. A user without mapped Windows groups gets the permissions of the role
                // joined through htblusers. A user with mapped groups gets the rows matching the
                // WebRoles clause built above.
                System.Data.DataTable permissions = GARTATRO.User.Current().UserDomain == ".." && GARTATRO.User.Current().UserName == "Unauthenticated"
                    ? GARTATRO.DB.ExecuteDataset("SELECT * FROM tsyspermissions")
                    : GARTATRO.DB.ExecuteDataset("SELECT tsyspermissions.* FROM tsyspermissions " + (GARTATRO.User.Current().MappedWindowsGroups.Count == 0 ? "JOIN tsysrolepermissions ON tsysrolepermissions.permissionid = tsyspermissions.permissionid\r\n                                                JOIN tsysroles ON tsysroles.roleid = tsysrolepermissions.roleid\r\n                                                JOIN htblusers ON htblusers.roleid = tsysroles.roleid\r\n                                                WHERE htblusers.userid = @p1" : " WHERE " + tsyspermissionsIn), GARTATRO.DB.NewDBParameter("@p1", GARTATRO.User.Current().UserID));
                // A role row is only loaded for a normal user without mapped Windows groups. Other
                // users get an empty table, and for them the heading comes from the built-in or
                // mapped-groups case instead of a role name.
                System.Data.DataTable roles = !(GARTATRO.User.Current().UserDomain == ".." && GARTATRO.User.Current().UserName == "Unauthenticated") && GARTATRO.User.Current().MappedWindowsGroups.Count == 0
                    ? GARTATRO.DB.ExecuteDataset("SELECT tsysroles.* FROM tsysroles\r\n                                                JOIN htblusers ON htblusers.roleid = tsysroles.roleid\r\n                                                WHERE htblusers.userid = @p1", GARTATRO.DB.NewDBParameter("@p1", GARTATRO.User.Current().UserID))
                    : new System.Data.DataTable();
                __w.Write("\r\n<table id=\"userconfigtbl\" class=\"testing\">\r\n    <tr>\r\n        <td valign=\"top\" style=\"padding-right: 15px;\">\r\n            <dl>\r\n                ");
                // The permission section is shown when a role was found, the user is the built-in
                // user, or the user has mapped groups. Otherwise only "No role assigned" is
                // written.
                if (roles.Rows.Count != 0 || (GARTATRO.User.Current().UserDomain == ".." && GARTATRO.User.Current().UserName == "Unauthenticated" || GARTATRO.User.Current().MappedWindowsGroups.Count > 0)) {
                    __w.Write("\r\n                <dt>\r\n                    ");
                    if (GARTATRO.User.Current().UserDomain == ".." && GARTATRO.User.Current().UserName == "Unauthenticated") {
                        __w.Write(GARTATRO.Tr.Do("Permissions "));
                        __w.Write(": (");
                        __w.Write(GARTATRO.Tr.Do("Built-in admin has all permissions"));
                        __w.Write(")\r\n                    ");
                    } else if (GARTATRO.User.Current().MappedWindowsGroups.Count == 0) {
                        __w.Write(GARTATRO.Tr.Do("Permissions "));
                        __w.Write(": (");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(roles.Rows[0]["name"].ToString()));
                        __w.Write(")\r\n                    ");
                    } else {
                        __w.Write(GARTATRO.Tr.Do("Permissions "));
                        __w.Write(": (");
                        __w.Write(GARTATRO.Tr.Do("Mapped Windows groups"));
                        __w.Write(")  \r\n                    ");
                    }
                    __w.Write("\r\n                </dt>\r\n                <dd>\r\n                    <ul id=\"permissionsul\">\r\n                        ");
                    if (permissions.Rows.Count != 0) {
                        // Adds a sort key that is the permission id, except for eight ids moved to
                        // other places. For example 44 becomes 14.5, so it sorts between 14 and
                        // 15, and 18 becomes 47, which moves it past 46.
                        permissions.Columns.Add("order", typeof(double));
                        foreach (System.Data.DataRow row in permissions.Rows) {
                            switch ((int)row["PermissionID"]) {
                                case 44: row["order"] = 14.5; break;
                                case 43: row["order"] = 15.5; break;
                                case 5: row["order"] = 17.3; break;
                                case 6: row["order"] = 17.5; break;
                                case 18: row["order"] = 47; break;
                                case 47: row["order"] = 17.6; break;
                                case 48: row["order"] = 46.5; break;
                                case 49: row["order"] = 28.5; break;
                                default: row["order"] = (int)row["PermissionID"]; break;
                            }
                        }
                        System.Data.DataView view = permissions.DefaultView;
                        view.Sort = "order ASC";
                        // Sorting the default view by order and calling ToTable returns a new
                        // table whose rows follow that order. The distinct flag drops identical
                        // rows. The reassignment means the loop below walks the sorted rows.
                        permissions = view.ToTable(true, new string[0]);
                        bool helpdeskHeaderShown = false;
                        bool agentAccessHeaderShown = false;
                        foreach (System.Data.DataRow permission in permissions.Rows) {
                            int permissionId = (int)permission["PermissionID"];
                            // Permission id 1 gets a "General" header line written before it.
                            if (permissionId == 1) {
                                __w.Write("<li style=\"color: #6b6b6b; margin-bottom: 5px; margin-top: 15px;\">");
                                __w.Write(GARTATRO.Tr.Do("General"));
                                __w.Write("</li>");
                            }
                            // The first row whose order is above 18 gets the helpdesk header, and
                            // the flag stops it from repeating. Since 48 is moved to 46.5, it
                            // stays in this group.
                            if (!helpdeskHeaderShown && (double)permission["order"] > 18d) {
                                __w.Write("<li style=\"color: #6b6b6b; margin-bottom: 5px; margin-top: 15px;\">");
                                __w.Write(GARTATRO.Tr.Do("Helpdesk permissions"));
                                __w.Write(" (");
                                __w.Write(GARTATRO.Tr.Do("agents only"));
                                __w.Write(")</li>");
                                helpdeskHeaderShown = true;
                            }
                            // The first row above 46.7 starts the agent access group. With the new
                            // keys, 18 (order 47) and ids from 47 upward land here, while 48
                            // (order 46.5) does not.
                            if (!agentAccessHeaderShown && (double)permission["order"] > 46.7) {
                                __w.Write("<li style=\"color: #6b6b6b; margin-bottom: 5px; margin-top: 15px;\">");
                                __w.Write(GARTATRO.Tr.Do("Helpdesk Agent Access"));
                                __w.Write("</li>");
                                agentAccessHeaderShown = true;
                            }
                            __w.Write("\r\n                                <li ");
                            // Ids in the first list are indented 20px, and 6 and 44 are indented
                            // 40px, which shows them nested under nearby entries. Every other id,
                            // such as 1 or 49, gets no indent.
                            if (new int[] { 2, 3, 4, 5, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 30, 31, 32, 33, 34, 35, 36, 37, 38, 39, 40, 41, 42, 43, 45, 46, 47, 48 }.Contains(permissionId)) {
                                __w.Write("style=\"margin-left: 20px;\"");
                            } else if (new int[] { 6, 44 }.Contains(permissionId)) {
                                __w.Write("style=\"margin-left: 40px;\"");
                            }
                            __w.Write("><img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
                            __w.Write(GARTATRO.General.PathPrefix());
                            __w.Write("images/");
                            // The icon file name and the translated permission name are both
                            // HTML-encoded before they go into the list entry.
                            __w.Write(System.Web.HttpUtility.HtmlEncode(permission["icon"].ToString()));
                            __w.Write("\" alt=\"\"/>&nbsp;");
                            __w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do(permission["name"].ToString())));
                            __w.Write("</li>\r\n                            ");
                        }
                    } else {
                        __w.Write("\r\n                            <li>None</li>\r\n                        ");
                    }
                    __w.Write("\r\n                    </ul>\r\n                </dd>\r\n                ");
                } else {
                    __w.Write("\r\n                    <dt style=\"margin-bottom: 5px;\">");
                    __w.Write(GARTATRO.Tr.Do("No role assigned"));
                    __w.Write("</dt>\r\n                ");
                }
                __w.Write("                                                               \r\n            </dl>\r\n        </td>\r\n        <td valign=\"top\" style=\"border-left: 1px solid #cccccc; padding-left: 15px;\">\r\n        <dl>\r\n                <dt>\r\n                    ");
                __w.Write(GARTATRO.Tr.Do("User info"));
                __w.Write(":</dt>\r\n                <dd>\r\n                    <table>\r\n                        <tr>\r\n                            <td>\r\n                                ");
                __w.Write(GARTATRO.Tr.Do("Name"));
                __w.Write(":\r\n                            </td>\r\n                            <td>\r\n                                ");
                __w.Write(System.Web.HttpUtility.HtmlEncode(config["name"].ToString()));
                __w.Write("\r\n                            </td>\r\n                        </tr>\r\n                        ");
                // The account row appears only when both username and userdomain are non-empty.
                // Its label comes from the SQL isaduser flag, which is 1 when a matching
                // tblADusers row has a non-empty domain.
                if (config["username"].ToString() != "" && config["userdomain"].ToString() != "") {
                    __w.Write("\r\n                        <tr>\r\n                            <td>\r\n                                ");
                    __w.Write(config["isaduser"].ToString() == "1" ? GARTATRO.Tr.Do("AD user") : GARTATRO.Tr.Do("Workgroup user"));
                    __w.Write(":\r\n                            </td>\r\n                            <td>\r\n                                ");
                    // The account links to the user page only for users with the Assets permission
                    // and only when the account is not the built-in user. The query values are
                    // URL-encoded and then HTML-encoded because they sit inside an href attribute.
                    if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Assets) && !(config["userdomain"].ToString() == ".." && config["username"].ToString() == "Unauthenticated")) {
                        __w.Write("<a style=\"color: #0084B4;\"\r\n                                    class=\"popup\" rel=\"u||");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(config["userdomain"].ToString()));
                        __w.Write("||");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(config["username"].ToString()));
                        __w.Write("\" href=\"");
                        __w.Write(GARTATRO.General.PathPrefix());
                        __w.Write("user.aspx?username=");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.UrlEncode(config["username"].ToString())));
                        __w.Write("&userdomain=");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.UrlEncode(config["userdomain"].ToString())));
                        __w.Write("\">");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(config["Displayname"].ToString()));
                        __w.Write(" (");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(config["userdomain"].ToString()));
                        __w.Write("\\");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(config["username"].ToString()));
                        __w.Write(")</a>");
                    } else {
                        __w.Write(System.Web.HttpUtility.HtmlEncode(config["Displayname"].ToString()));
                        __w.Write(" (");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(config["userdomain"].ToString()));
                        __w.Write("\\");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(config["username"].ToString()));
                        __w.Write(")");
                    }
                    __w.Write("\r\n                            </td>\r\n                        </tr>\r\n                        ");
                }
                // Each optional field gets a row only when its text is non-empty.
                // DBNull.ToString() returns an empty string, so NULL columns from the outer joins
                // are hidden the same way as empty ones.
                if (config["email"].ToString() != "") {
                    __w.Write("\r\n                        <tr>\r\n                            <td>\r\n                                ");
                    __w.Write(GARTATRO.Tr.Do("E-mail"));
                    __w.Write(":\r\n                            </td>\r\n                            <td>\r\n                                ");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(config["email"].ToString()));
                    __w.Write("\r\n                            </td>\r\n                        </tr>\r\n                        ");
                }
                if (config["description"].ToString() != "") {
                    __w.Write("\r\n                        <tr>\r\n                            <td>\r\n                                ");
                    __w.Write(GARTATRO.Tr.Do("Description"));
                    __w.Write(":\r\n                            </td>\r\n                            <td>\r\n                                ");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(config["description"].ToString()));
                    __w.Write("\r\n                            </td>\r\n                        </tr>\r\n                        ");
                }
                if (config["address"].ToString() != "") {
                    __w.Write("\r\n                        <tr>\r\n                            <td>\r\n                                ");
                    __w.Write(GARTATRO.Tr.Do("Address"));
                    __w.Write(":\r\n                            </td>\r\n                            <td>\r\n                                ");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(config["address"].ToString()));
                    __w.Write("\r\n                            </td>\r\n                        </tr>\r\n                        ");
                }
                if (config["telephone"].ToString() != "") {
                    __w.Write("\r\n                        <tr>\r\n                            <td>\r\n                                ");
                    __w.Write(GARTATRO.Tr.Do("Telephone"));
                    __w.Write(":\r\n                            </td>\r\n                            <td>\r\n                                ");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(config["telephone"].ToString()));
                    __w.Write("\r\n                            </td>\r\n                        </tr>\r\n                        ");
                }
                if (config["mobile"].ToString() != "") {
                    __w.Write("\r\n                        <tr>\r\n                            <td>\r\n                                ");
                    __w.Write(GARTATRO.Tr.Do("Mobile"));
                    __w.Write(":\r\n                            </td>\r\n                            <td>\r\n                                ");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(config["mobile"].ToString()));
                    __w.Write("\r\n                            </td>\r\n                        </tr>\r\n                        ");
                }
                if (config["fax"].ToString() != "") {
                    __w.Write("\r\n                        <tr>\r\n                            <td>\r\n                                ");
                    __w.Write(GARTATRO.Tr.Do("Fax"));
                    __w.Write(":\r\n                            </td>\r\n                            <td>\r\n                                ");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(config["fax"].ToString()));
                    __w.Write("\r\n                            </td>\r\n                        </tr>\r\n                        ");
                }
                if (config["company"].ToString() != "") {
                    __w.Write("\r\n                        <tr>\r\n                            <td>\r\n                                ");
                    __w.Write(GARTATRO.Tr.Do("Company"));
                    __w.Write(":\r\n                            </td>\r\n                            <td>\r\n                                ");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(config["company"].ToString()));
                    __w.Write("\r\n                            </td>\r\n                        </tr>\r\n                        ");
                }
                if (config["department"].ToString() != "") {
                    __w.Write("\r\n                        <tr>\r\n                            <td>\r\n                                ");
                    __w.Write(GARTATRO.Tr.Do("Department"));
                    __w.Write(":\r\n                            </td>\r\n                            <td>\r\n                                ");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(config["department"].ToString()));
                    __w.Write("\r\n                            </td>\r\n                        </tr>\r\n                        ");
                }
                if (config["info"].ToString() != "") {
                    __w.Write("\r\n                        <tr>\r\n                            <td>\r\n                                ");
                    __w.Write(GARTATRO.Tr.Do("Info"));
                    __w.Write(":\r\n                            </td>\r\n                            <td>\r\n                                ");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(config["info"].ToString()));
                    __w.Write("\r\n                            </td>\r\n                        </tr>\r\n                        ");
                }
                __w.Write("\r\n                    </table>\r\n                </dd>\r\n                ");
                // Mapped Windows groups are listed one per line. Each line is cut to 325px with an
                // ellipsis, and the title attribute carries the full group name.
                if (GARTATRO.User.Current().MappedWindowsGroups.Count > 0) {
                    __w.Write("\r\n                    <dt>\r\n                        ");
                    __w.Write(GARTATRO.Tr.Do("Mapped Windows groups"));
                    __w.Write("\r\n                    </dt>\r\n                    <dd>\r\n                        <ul style=\"list-style: none; padding: 0px;margin-top: 5px;\">\r\n                            ");
                    foreach (string group in GARTATRO.User.Current().MappedWindowsGroups) {
                        __w.Write("\r\n                                <li title=\"");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(group));
                        __w.Write("\" style=\"width: 325px; white-space: nowrap; overflow: hidden; text-overflow: ellipsis; word-wrap: break-word; word-break: break-all;\">");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(group));
                        __w.Write("</li>\r\n                            ");
                    }
                    __w.Write("\r\n                        </ul>\r\n                    </dd>\r\n                ");
                }
                // The agent section reads the helpdesk setup row cached in Application state under
                // "hdsetup" and shows the agent's active flag from the joined htblagents column.
                if (GARTATRO.User.Current().IsAgent()) {
                    System.Data.DataRow hdSetup = ((System.Data.DataTable)Application["hdsetup"]).Rows[0];
                    __w.Write("\r\n                    <dt>\r\n                        ");
                    __w.Write(GARTATRO.Tr.Do("Agent info"));
                    __w.Write(":</dt>\r\n                    <dd>\r\n                        <table>\r\n                            <tr>\r\n                                <td>\r\n                                    ");
                    __w.Write(GARTATRO.Tr.Do("Active"));
                    __w.Write(":\r\n                                </td>\r\n                                <td>\r\n                                    ");
                    if ((bool)config["active"]) {
                        __w.Write("<img alt=\"yes\" src=\"");
                        __w.Write(GARTATRO.General.PathPrefix());
                        __w.Write("images/online.png\"\r\n                                        width=\"16\" height=\"16\">");
                    } else {
                        __w.Write("<img alt=\"no\" src=\"");
                        __w.Write(GARTATRO.General.PathPrefix());
                        __w.Write("images/bugsmall.png\" width=\"16\" height=\"16\"/>");
                    }
                    __w.Write("\r\n                                </td>\r\n                            </tr>\r\n                        </table>\r\n                    </dd>\r\n                    <dt>\r\n                        ");
                    __w.Write(GARTATRO.Tr.Do("Agent teams"));
                    __w.Write(":</dt>\r\n                    <dd>\r\n                        <table style=\"padding: 0px;\">\r\n                            ");
                    // Returns one row per team for this agent, with MAX(webroleid) as WRI. When
                    // WRI is 2, a crown icon is shown before the team name, which is colored with
                    // the team's color.
                    System.Data.DataTable teams = GARTATRO.DB.ExecuteDataset("SELECT htblagentteam.teamid, MAX(htblagentteam.webroleid) AS WRI, htblteams.color, htblteams.teamname\r\n                                                        FROM htblagentteam INNER JOIN htblteams ON htblagentteam.teamid = htblteams.teamid\r\n                                                        WHERE (htblagentteam.agentid = @p1) GROUP BY htblagentteam.teamid, htblteams.teamname, htblteams.color, htblagentteam.agentid", GARTATRO.DB.NewDBParameter("@p1", GARTATRO.User.Current().AgentID));
                    foreach (System.Data.DataRow team in teams.Rows) {
                        __w.Write("\r\n                            <tr>\r\n                                <td style=\"width: 20px;\">\r\n                                    ");
                        if (team["WRI"].ToString() == "2") {
                            __w.Write("<img style=\"float: left;\" src=\"");
                            __w.Write(GARTATRO.General.PathPrefix());
                            __w.Write("images/crown.png\"\r\n                                        alt=\"\" align=\"absbottom\" width=\"16\" height=\"16\" />&nbsp;");
                        }
                        __w.Write("\r\n                                </td>\r\n                                <td>\r\n                                    <span style=\"color: ");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(team["color"].ToString()));
                        __w.Write(";\">\r\n                                        ");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(team["teamname"].ToString()));
                        __w.Write("</span>\r\n                                </td>\r\n                            </tr>\r\n                            ");
                    }
                    __w.Write("\r\n                        </table>\r\n                    </dd>\r\n                    <dt>\r\n                        ");
                    __w.Write(GARTATRO.Tr.Do("Auto-assign configuration"));
                    __w.Write(":</dt>\r\n                    <dd>\r\n                        ");
                    // Any htblassignexclusions row with type 1 for this agent replaces the
                    // auto-assign table with an excluded notice. Otherwise the global autoassign,
                    // assigntocreator and assigntoeditor flags and the assign type from the setup
                    // row are shown.
                    if (GARTATRO.DB.ExecuteDataset("SELECT * FROM htblassignexclusions WHERE type = 1 AND typeid = @p1", GARTATRO.DB.NewDBParameter("@p1", GARTATRO.User.Current().AgentID)).Rows.Count > 0) {
                        __w.Write("\r\n                            <span style=\"margin-left: 3px;\">");
                        __w.Write(GARTATRO.Tr.Do("Excluded from auto-assignment"));
                        __w.Write("</span>\r\n                        ");
                    } else {
                        __w.Write("\r\n                            <table>\r\n                                <tr>\r\n                                    <td>\r\n                                        ");
                        __w.Write(GARTATRO.Tr.Do("Auto-assign enabled"));
                        __w.Write(":\r\n                                    </td>\r\n                                    <td>\r\n                                        ");
                        if ((bool)hdSetup["autoassign"]) {
                            __w.Write("<img alt=\"yes\" src=\"");
                            __w.Write(GARTATRO.General.PathPrefix());
                            __w.Write("images/online.png\"\r\n                                            width=\"16\" height=\"16\" />");
                        } else {
                            __w.Write("<img alt=\"no\" src=\"");
                            __w.Write(GARTATRO.General.PathPrefix());
                            __w.Write("images/bugsmall.png\" width=\"16\" height=\"16\" />");
                        }
                        __w.Write("\r\n                                    </td>\r\n                                </tr>\r\n                                <tr>\r\n                                    <td>\r\n                                        ");
                        __w.Write(GARTATRO.Tr.Do("Assign to creator"));
                        __w.Write(":\r\n                                    </td>\r\n                                    <td>\r\n                                        ");
                        if ((bool)hdSetup["assigntocreator"]) {
                            __w.Write("<img alt=\"yes\" src=\"");
                            __w.Write(GARTATRO.General.PathPrefix());
                            __w.Write("images/online.png\"\r\n                                            width=\"16\" height=\"16\" />");
                        } else {
                            __w.Write("<img alt=\"no\" src=\"");
                            __w.Write(GARTATRO.General.PathPrefix());
                            __w.Write("images/bugsmall.png\"/>");
                        }
                        __w.Write("\r\n                                    </td>\r\n                                </tr>\r\n                                <tr>\r\n                                    <td>\r\n                                        ");
                        __w.Write(GARTATRO.Tr.Do("Assign to editor"));
                        __w.Write(":\r\n                                    </td>\r\n                                    <td>\r\n                                        ");
                        if ((bool)hdSetup["assigntoeditor"]) {
                            __w.Write("<img alt=\"yes\" src=\"");
                            __w.Write(GARTATRO.General.PathPrefix());
                            __w.Write("images/online.png\"\r\n                                            width=\"16\" height=\"16\" />");
                        } else {
                            __w.Write("<img alt=\"no\" src=\"");
                            __w.Write(GARTATRO.General.PathPrefix());
                            __w.Write("images/bugsmall.png\" width=\"16\" height=\"16\" />");
                        }
                        __w.Write("\r\n                                    </td>\r\n                                </tr>\r\n                                <tr>\r\n                                    <td>\r\n                                        ");
                        __w.Write(GARTATRO.Tr.Do("Assign type"));
                        __w.Write(":\r\n                                    </td>\r\n                                    <td>\r\n                                        ");
                        // Assign types 1 to 4 map to Manual, Default agent, Round robin and Load
                        // balancing. Any other value leaves the cell empty.
                        switch (hdSetup["assigntype"].ToString()) {
                            case "1":
                                __w.Write(GARTATRO.Tr.Do("Manual"));
                                __w.Write("\r\n                                        ");
                                break;
                            case "2":
                                __w.Write(GARTATRO.Tr.Do("Default agent"));
                                __w.Write("\r\n                                        ");
                                break;
                            case "3":
                                __w.Write(GARTATRO.Tr.Do("Round robin"));
                                __w.Write("\r\n                                        ");
                                break;
                            case "4":
                                __w.Write(GARTATRO.Tr.Do("Load balancing"));
                                __w.Write("\r\n                                        ");
                                break;
                        }
                        __w.Write("\r\n                                    </td>\r\n                                </tr>\r\n                            </table>\r\n                        ");
                    }
                    __w.Write("\r\n                    </dd>\r\n                    ");
                    // Lists the ticket types whose default agent is the current agent, each with
                    // its icon from helpdesk/icons. The heading is skipped when there are none.
                    System.Data.DataTable defaultTypes = GARTATRO.DB.ExecuteDataset("SELECT tickettypeid, typename, icon, agentid FROM htbltickettypes WHERE (agentid = @p1)", GARTATRO.DB.NewDBParameter("@p1", GARTATRO.User.Current().AgentID));
                    if (defaultTypes.Rows.Count > 0) {
                        __w.Write("\r\n                        <dt>\r\n                            ");
                        __w.Write(GARTATRO.Tr.Do("Default agent for types"));
                        __w.Write(":</dt>\r\n                        <dd>\r\n                            <table>\r\n                                ");
                        foreach (System.Data.DataRow type in defaultTypes.Rows) {
                            __w.Write("\r\n                                <tr>\r\n                                    <td style=\"width: 20px;\">\r\n                                        <img style=\"float: left;\" src=\"");
                            __w.Write(GARTATRO.General.PathPrefix());
                            __w.Write("helpdesk/icons/");
                            __w.Write(System.Web.HttpUtility.HtmlEncode(type["icon"].ToString()));
                            __w.Write("\"\r\n                                            alt=\"\" align=\"absbottom\" width=\"16\" height=\"16\" />\r\n                                    </td>\r\n                                    <td>\r\n                                        ");
                            __w.Write(System.Web.HttpUtility.HtmlEncode(type["typename"].ToString()));
                            __w.Write("\r\n                                    </td>\r\n                                </tr>\r\n                                ");
                        }
                        __w.Write("\r\n                            </table>\r\n                        </dd>\r\n                    ");
                    }
                }
                __w.Write("\r\n            </dl>\r\n        </td>\r\n    </tr>\r\n</table>\r\n");
                return;
            }
            // importAlert writes nothing at all, but it still returns here so the later branches
            // are not tested.
            if (!IsPostBack && Request["action"] == "importAlert") {
                return;
            }
            // The three subscription actions share child 23 and a tab image swap limited to
            // #frmAddSubscription, on the first load only.
            if (Request["action"] == "addsubscription" || Request["action"] == "addmultiplesubscription" || Request["action"] == "selectsubscribers") {
                if (!IsPostBack) {
                    this.WriteUTF8ResourceString(__w, 131154, 6849, true);
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("images/tabl.png\');\r\n        $(\'#frmAddSubscription .selectedtab div:nth-child(2)\').css({ \'background-image\': \'url(");
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("images/tabback.png)\', \'border-bottom\': \'1px solid #cccccc\' });\r\n        $(\'#frmAddSubscription .selectedtab div:nth-child(3) img\').css(\'border-bottom\', \'1px solid #cccccc\').attr(\'src\', \'");
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("images/tabr.png\');\r\n        $(\'#frmAddSubscription .selectedtab\').attr(\'class\', \'unselectedtab\');\r\n\r\n        $(this).find(\'div:first-child img\').css(\'border-bottom\', \'1px solid #ffffff\').attr(\'src\', \'");
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("images/tablw.png\');\r\n        $(this).find(\'div:nth-child(2)\').css({ \'background-image\': \'url(");
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("images/tabbackw.png)\', \'border-bottom\': \'1px solid #ffffff\' });\r\n        $(this).find(\'div:nth-child(3) img\').css(\'border-bottom\', \'1px solid #ffffff\').attr(\'src\', \'");
                    __w.Write(GARTATRO.General.PathPrefix());
                    this.WriteUTF8ResourceString(__w, 138003, 716, true);
                    parameterContainer.Controls[23].RenderControl(__w);
                    __w.Write("\r\n");
                    return;
                }
            }
            // Both follow-up actions set up the follow-up date picker with the prefixed button
            // image and the user's first weekday, then render child 24.
            if (Request["action"] == "addcustomfollowup" || Request["action"] == "addmulticustomfollowup") {
                if (!IsPostBack) {
                    __w.Write("\r\n<script type=\"text/javascript\">\r\n    $(\"#followupdate\").datepicker({\r\n        buttonImage: \'");
                    __w.Write(GARTATRO.General.PathPrefix());
                    this.WriteUTF8ResourceString(__w, 138719, 369, true);
                    __w.Write(GARTATRO.User.Current().Firstdayofweek);
                    __w.Write("\'\r\n    });\r\n</script>\r\n<style type=\"text/css\">\r\n    .ui-datepicker-trigger\r\n    {\r\n        cursor: pointer;\r\n    }\r\n</style>\r\n");
                    parameterContainer.Controls[24].RenderControl(__w);
                    __w.Write("\r\n");
                    return;
                }
            }
            // The new-template dialog loads cleditor the same way the footer dialog does, with the
            // version in the script URL, then renders child 25.
            if (Request["action"] == "addnewtemplate" && !IsPostBack) {
                __w.Write("\r\n<link rel=\"stylesheet\" type=\"text/css\" href=\"");
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("cleditor/jquery.cleditor.css\" />\r\n<script type=\"text/javascript\" src=\"");
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("cleditor/jquery.cleditor.min.js.aspx?");
                __w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.General.GetWebversion()));
                __w.Write("\"></script>\r\n<script src=\"");
                __w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(__w, 139088, 4050, true);
                parameterContainer.Controls[25].RenderControl(__w);
                __w.Write("\r\n");
                return;
            }
            // Only an agent who has the AddHelpdeskUsers permission gets the add-user dialog. For
            // anyone else this test fails and the request falls through to the remaining checks,
            // which write nothing for this action.
            if (Request["action"] == "addclient" && !IsPostBack && GARTATRO.User.Current().IsAgent() && GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.AddHelpdeskUsers)) {
                // The click handler for #newuserpic is removed and then bound again, so loading
                // the dialog several times leaves only one handler on the document.
                __w.Write("\r\n<script type=\"text/javascript\">\r\n    $(document).off(\'click\', \'#newuserpic\');\r\n    $(document).on(\'click\', \'#newuserpic\', function (e) {\r\n        e.preventDefault();\r\n        $(\'#editclientdatafileupload iframe\').attr(\'src\', \'");
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=uploadhduserimage&id=");
                __w.Write(System.Web.HttpUtility.HtmlEncode(Request["id"]));
                __w.Write("\');\r\n        $(\'#editclientdatafileupload iframe\').contents().find(\'#btnOK2\').css(\"display\", \"none\");\r\n        $(\"#editclientdatafileupload\").dialog(\'open\');\r\n    });\r\n</script>\r\n");
                parameterContainer.Controls[26].RenderControl(__w);
                __w.Write("\r\n");
                return;
            }
            // Writes the custom-field rows for a ticket type and runs on postbacks too. typeid
            // comes from the query string. When a ticket id other than "0" is given and typeid is
            // still 0, typeid is read from that ticket.
            if (Request["action"] == "getcustfields") {
                Dictionary<int, GARTATRO.Models.HDCustomField> cfields = new Dictionary<int, GARTATRO.Models.HDCustomField>();
                Dictionary<int, GARTATRO.Models.HDCustomField> inddCustFields = new Dictionary<int, GARTATRO.Models.HDCustomField>();
                int typeid = 0;
                bool agentLinkedTeam = false;
                if (Request["typeid"] != null) { typeid = int.Parse(Request["typeid"]); }
                if (Request["ticketid"] != null && Request["ticketid"] != "0") {
                    if (typeid == 0) { typeid = (int)GARTATRO.DB.ExecuteScalar("SELECT tickettypeid FROM htblticket WHERE ticketid = @ticketid", GARTATRO.DB.NewDBParameter("@ticketid", Request["ticketid"])); }
                    // An existing ticket gets its own field values plus its independent fields. A
                    // new ticket (no id or "0") gets the cached fields of the type and no
                    // independent fields.
                    cfields = GARTATRO.Controllers.HDCustomFieldController.GetTicketCustomFields(int.Parse(Request["ticketid"]), typeid);
                    inddCustFields = GARTATRO.Controllers.HDCustomFieldController.GetIndependantCustomFields(int.Parse(Request["ticketid"]), typeid);
                } else {
                    cfields = GARTATRO.Controllers.HDCustomFieldController.GetCachedTypeCustomFields(typeid);
                }
                System.Data.DataTable agentTeams = GARTATRO.DB.ExecuteDataset("SELECT * FROM htblagentteam\r\n                                                    JOIN htbltickettypeteams ON htbltickettypeteams.teamid = htblagentteam.teamid\r\n                                                    WHERE htblagentteam.agentid = @agentid", GARTATRO.DB.NewDBParameter("@agentid", GARTATRO.User.Current().AgentID));
                // agentLinkedTeam is true when any of the agent's teams is linked to this ticket
                // type. It is passed to RenderCustomField for every field.
                agentLinkedTeam = agentTeams.AsEnumerable ().Any (row =>(int)row["tickettypeid"] == typeid);
                int count = 0;
                // Only fields that are not linked are rendered from the top level, with count
                // passed by ref. When count is non-zero after this pass, a separator row comes
                // before the independent fields.
                foreach (GARTATRO.Models.HDCustomField cf in cfields.Values) { if (!cf.Linked) { RenderCustomField(cf, -1, typeid, false, ref count, cfields, agentLinkedTeam); } }
                if (inddCustFields.Values.Count != 0) {
                    if (count != 0) { Response.Write("<tr class='fieldSeparator'><td colspan='5'><div class='lijntje' style='margin: 10px 0px;'></div></td></tr>"); }
                    count = 0;
                    // count is reset before the independent fields, and among them only fields
                    // whose Data is non-empty are rendered.
                    foreach (GARTATRO.Models.HDCustomField cf in inddCustFields.Values) { if (!string.IsNullOrEmpty(cf.Data)) { RenderCustomField(cf, -1, typeid, true, ref count, inddCustFields, agentLinkedTeam); } }
                }
                this.WriteUTF8ResourceString(__w, 143138, 2427, true);
                return;
            }
            // The team, description, subject-history and time-worked dialogs each render their own
            // child, 27 to 30. editdescription and settimeworked also write a stored block first.
            if (!IsPostBack && Request["action"] == "changeteams") {
                this.WriteUTF8ResourceString(__w, 145565, 1658, true);
                parameterContainer.Controls[27].RenderControl(__w);
                __w.Write("\r\n");
                return;
            }
            if (!IsPostBack && Request["action"] == "editdescription") {
                this.WriteUTF8ResourceString(__w, 147223, 803, true);
                parameterContainer.Controls[28].RenderControl(__w);
                __w.Write("\r\n");
                return;
            }
            if (Request["action"] == "editsubjecthistory" && !IsPostBack) {
                parameterContainer.Controls[29].RenderControl(__w);
                __w.Write("\r\n");
                return;
            }
            if (!IsPostBack && Request["action"] == "settimeworked") {
                this.WriteUTF8ResourceString(__w, 148026, 401, true);
                parameterContainer.Controls[30].RenderControl(__w);
                __w.Write("\r\n");
                return;
            }
            // The custom-field chooser writes its stored script and renders child 31.
            if (!IsPostBack && Request["action"] == "selectcustomfields") {
                this.WriteUTF8ResourceString(__w, 148427, 2800, true);
                parameterContainer.Controls[31].RenderControl(__w);
                __w.Write("\r\n");
                return;
            }
            // edittemplate is the last branch, so it needs no return after rendering child 32.
            if (!IsPostBack && Request["action"] == "edittemplate") {
                this.WriteUTF8ResourceString(__w, 151227, 2639, true);
                parameterContainer.Controls[32].RenderControl(__w);
                __w.Write("\r\n");
            }
        }
    }
}
