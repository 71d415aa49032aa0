/*
 * Renders the e-mail alerts configuration page as a head section of scripts and a main section.
 * The main section either lists mail servers, mail groups, report alerts and event alerts, or,
 * when servers or mail configuration rows are missing, shows a setup step. The constructor loads a
 * string resource and a file dependency list once into static fields shared by every instance.
 * FrameworkInitialize points the page at that resource and builds the control tree, which binds
 * the master page's HeadContent and MainContent placeholders to the two render methods. Rendering
 * reads DataTables from the base class and writes literal markup, resource slices and database
 * values straight to the writer.
 */
namespace ASP {
    using System.Web;
    using System;
    using System.Configuration;
    using System.Data;
    using System.Linq;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using GARTATRO;
    using System.Diagnostics;
    using System.Security.Principal;
    
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class configuration_emailalerts_default_aspx : global::Configuration_Emailalerts_Default, System.Web.IHttpHandler {
        /// <summary>
        /// Set by the first instance's constructor, so later instances skip reloading the string
        /// resource and dependency list held in the two fields below.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Shared block of page text. The render methods copy slices of it by offset and length
        /// through WriteUTF8ResourceString, which works only after FrameworkInitialize has set the
        /// pointer to it.
        /// </summary>
        private static object @__stringResource;
        
        /// <summary>
        /// Wrapped list of the page, master pages and code files this page depends on, built once
        /// and attached to each instance in FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public configuration_emailalerts_default_aspx() {
            // The app-relative path is set on every instance, before the one-time static setup
            // below.
            this.AppRelativeVirtualPath = "~/configuration/Emailalerts/Default.aspx";
            // Only the first constructed instance fills the static fields. Every later instance
            // reuses them, so the resource read and the dependency wrapping happen once per
            // application domain.
            if ((global::ASP.configuration_emailalerts_default_aspx.@__initialized == false)) {
                global::ASP.configuration_emailalerts_default_aspx.@__stringResource = this.ReadStringResource();
                string[] dependencies;
                dependencies = new string [5];
                dependencies[0] = "~/configuration/Emailalerts/Default.aspx";
                dependencies[1] = "~/configuration/Config.master";
                dependencies[2] = "~/main.master";
                dependencies[3] = "~/main.master.cs";
                dependencies[4] = "~/configuration/Emailalerts/Default.aspx.cs";
                global::ASP.configuration_emailalerts_default_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.configuration_emailalerts_default_aspx.@__initialized = true;
            }
            // ScriptTimeout is measured in seconds and is applied on each construction. Requests
            // for this page therefore get a very long execution limit, which also covers the
            // inline Server.Execute call made during rendering.
            this.Server.ScriptTimeout = 30000000;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlContent1(System.Web.UI.Control __ctrl) {
            // The HeadContent control renders by calling __RenderContent1 rather than rendering
            // child controls, so all head markup comes from that method.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderContent1));
        }
        
        private void __RenderContent1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            // Each PathPrefix value is followed by a resource slice, so the slices begin with
            // paths that are relative to that prefix. The offsets run end to end: 9992+386 gives
            // 10378, the start of the next slice.
            __w.Write("\r\n <title>E-mail alerts | Configuration</title>   \r\n    \r\n     <script src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 9992, 386, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 10378, 4167, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 14545, 2717, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 17262, 5201, true);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlContent2(System.Web.UI.Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderContent2));
        }
        
        private void __RenderContent2(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            // Writes the section header and its help link, then opens the content div. The branch
            // below decides whether the full configuration or the setup step follows.
            __w.Write("\r\n   <div class=\"configbartop\">E-mail Servers <a href=\"http://www.vendor.example/kb/113/sendi" +
                    "ng-email-alerts.html\" class=\"onlinehelp\" target=\"_blank\"><img alt=\"\" src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/linkext.png\" width=\"15\" height=\"10\" style=\"padding-right:2px;\"/>Online He" +
                    "lp</a></div>\r\n\r\n    <div class=\"content\">\r\n  \r\n\r\n  ");
            // The full configuration needs at least one server and a mail configuration row. Every
            // later read of MailConfig.Rows[0] depends on this check, and either count being zero
            // sends rendering to the setup branch instead.
            if (Servers.Rows.Count > 0 && MailConfig.Rows.Count > 0) {
                __w.Write(" \r\n               \r\n         <div id=\"serverformwrapper\">\r\n ");
                // The report mail server picker appears only when there are two or more servers to
                // choose from. With a single server, the page goes straight to that server's mail
                // options.
                if (Servers.Rows.Count > 1) {
                    __w.Write("            \r\n    <div class=\"emailSettings\">\r\n        <table style=\"margin-" +
                            "left: -3px; ");
                    if (Servers.Rows.Count < 2) {
                        __w.Write("display: none;");
                    }
                    __w.Write("\">\r\n            <tr>\r\n                <td>Report mailserver:</td>\r\n         " +
                            "       <td>\r\n                    <select id=\"mailservername\" name=\"servername" +
                            "\">\r\n                        ");
                    foreach (DataRow row in Servers.Rows) {
                        __w.Write("\r\n                            <option value=\"");
                        // The option value and the visible text are both the HTML-encoded server
                        // name.
                        __w.Write(HttpUtility.HtmlEncode(row["Servername"]));
                        __w.Write("\" ");
                        // Marks as selected the server whose name matches the Servername in the
                        // first mail configuration row, comparing the two values as strings.
                        if (row["Servername"].ToString() == MailConfig.Rows[0]["Servername"].ToString()) {
                            __w.Write("selected=\"selected\"");
                        }
                        __w.Write(">");
                        __w.Write(HttpUtility.HtmlEncode(row["Servername"]));
                        __w.Write("</option>\r\n                        ");
                    }
                    __w.Write("\r\n                    </select>\r\n                </td>\r\n                <td>" +
                            "\r\n                    <img alt=\"\" align=\"absbottom\" class=\"infoImageBalloon" +
                            "\" style=\"cursor: help;\" src=\"");
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1This scanserver will be resp" +
                            "onsible for sending and receiving mails.\"/>\r\n                </td>\r\n         " +
                            "   </tr>\r\n        </table>\r\n            ");
                }
                __w.Write("\r\n                <div id=\"ServerEmailoptions\" style=\"margin-top: 10px\">\r\n        " +
                        "            ");
                // Runs ServerMailOptions.aspx inside this request for the configured server, with
                // its name URL-encoded in the query string, and writes that page's output into the
                // response at this point, inside the ServerEmailoptions div.
                Server.Execute("ServerMailOptions.aspx?servername=" + HttpUtility.UrlEncode(MailConfig.Rows[0]["Servername"].ToString()));
                this.WriteUTF8ResourceString(__w, 22463, 259, true);
                __w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(__w, 22722, 267, true);
                __w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(__w, 22989, 574, true);
                // One table row per mail group. The MailgroupID cell carries class "dummy" and the
                // name cell class "required", and each axis attribute names the column the cell
                // holds.
                foreach (DataRow mail in Mailgroups.Rows) {
                    __w.Write("\r\n        <tr>\r\n            <td ><img alt=\"\" src=\"");
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("images/group.png\" width=\"16\" height=\"16\" /></td>\r\n            <td class=\"dumm" +
                            "y\" axis=\"MailgroupID\">");
                    __w.Write(HttpUtility.HtmlEncode(mail["MailgroupID"]));
                    __w.Write("</td>\r\n            <td class=\"required\" axis=\"Mailgroup\">");
                    __w.Write(HttpUtility.HtmlEncode(mail["Mailgroup"]));
                    __w.Write("</td>\r\n            <td axis=\"Members\">");
                    __w.Write(HttpUtility.HtmlEncode(mail["Members"]));
                    __w.Write("</td>\r\n            <td style=\"text-align: center;\"><a href=\"#\" rel=\"deltsysMailgrou" +
                            "ps\" class=\"table-action-deletelink\"><img src=\"");
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("images/delete16.png\" /></a></td>\r\n        </tr>\r\n  \r\n    ");
                }
                // After the group rows comes a further row with class "dummy", whose markup
                // continues in the resource slices below.
                __w.Write("\r\n         <tr class=\"dummy\">\r\n            <td ><img src=\"");
                __w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(__w, 23563, 323, true);
                __w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(__w, 23886, 306, true);
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("images/linkext.png\" width=\"15\" height=\"10\" style=\"padding-right:2px;\"/>Online He" +
                        "lp</a></div>    \r\n    <div class=\"content\">\r\n        <div>\r\n        <input" +
                        " id=\"SendAlertreports\" type=\"checkbox\" ");
                // ConvertChecked receives the SendAlertReports value as text, and its result is
                // written directly inside the SendAlertreports checkbox tag.
                __w.Write(ConvertChecked(MailConfig.Rows[0]["SendAlertReports"].ToString()));
                this.WriteUTF8ResourceString(__w, 24192, 295, true);
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\"/>&nbsp;Add report</a> &nbsp; &nbsp;\r\n" +
                        "                <a href=\"ServerMailOptions.aspx?servername=");
                // The "mail now" link sends the Scanserver value, URL-encoded, to
                // ServerMailOptions.aspx together with mailnow=true.
                __w.Write(HttpUtility.UrlEncode(Scanserver));
                __w.Write("&amp;mailnow=true\" id=\"mailnow\" class=\"btn\" style=\"margin-top:4px\"><img src=\"");
                __w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(__w, 24487, 580, true);
                __w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(__w, 25067, 732, true);
                // One row per report alert. Reportquery serves as the row id, as the rel of the
                // send button, as a hidden cell and in the delete link, so the client script can
                // find the row by that value.
                foreach (DataRow row in Reports.Rows) {
                    __w.Write("\r\n       \r\n        <tr id=\"");
                    __w.Write(HttpUtility.HtmlEncode(row["Reportquery"]));
                    __w.Write("\" class=\"reportrow\">\r\n            <td class=\"lock\"><a href=\"#\" id=\"send" +
                            "now\" rel=\"");
                    __w.Write(HttpUtility.HtmlEncode(row["Reportquery"]));
                    __w.Write("\" class=\"btn scannow scanbtn\" ");
                    // && binds tighter than ||. The button is disabled when SendAlertReports is
                    // "False", or when the alert is an e-mail alert that lacks either a mail group
                    // or an SMTP server. For example, AlertType "True" with an empty Mailgroup is
                    // disabled even while reports are enabled. A directory alert is disabled only
                    // by the first test.
                    if (MailConfig.Rows[0]["SendAlertReports"].ToString() == "False" || row["AlertType"].ToString().ToLower() == "true" && (String.IsNullOrEmpty(row["Mailgroup"].ToString()) || String.IsNullOrEmpty(MailConfig.Rows[0]["SMTPserver"].ToString()))) {
                        __w.Write(" disabled=\"disabled\" ");
                    }
                    __w.Write("><img alt=\"\" src=\"");
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("images/scannow.png\" align=\"absbottom\" width=\"10\" height=\"10\" style=\"padding-" +
                            "top: 2px;\"/>&nbsp;");
                    // E-mail alerts are labelled "Send now" and directory alerts "Export now";
                    // AlertType is compared in lower case.
                    if (row["AlertType"].ToString().ToLower() == "true") {
                        __w.Write(HttpUtility.HtmlEncode("Send now"));
                        __w.Write(" ");
                    }
                    else {
                        __w.Write(HttpUtility.HtmlEncode("Export now"));
                        __w.Write(" ");
                    }
                    __w.Write("</a></td>\r\n            <td style=\"text-align: center;\"><img src=\"");
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("images/rep.png\" /></td>\r\n            <td class=\"dummy\" axis=\"Reportquery\">");
                    __w.Write(HttpUtility.HtmlEncode(row["Reportquery"]));
                    __w.Write("</td>\r\n            <td class=\"lock\" axis=\"Reporttitle\">");
                    __w.Write(HttpUtility.HtmlEncode(row["Reporttitle"]));
                    __w.Write("</td>\r\n            <td><select class=\"loadalerttype\" title=\"AlertType\"><optio" +
                            "n value=\"true\" ");
                    // The alert type dropdown preselects E-mail for "true" and Directory for
                    // "false". Any other value leaves neither option marked.
                    if (row["AlertType"].ToString().ToLower() == "true") {
                        __w.Write(HttpUtility.HtmlEncode("selected='selected'"));
                    }
                    __w.Write(">E-mail</option><option value=\"false\" ");
                    if (row["AlertType"].ToString().ToLower() == "false") {
                        __w.Write(HttpUtility.HtmlEncode("selected='selected'"));
                    }
                    __w.Write(" >Directory</option></select></td>\r\n            <td><select ");
                    // Directory alerts have no recipients, so their mail group dropdown is
                    // disabled. It still lists every group, with an empty first option for no
                    // group.
                    if (row["AlertType"].ToString().ToLower() == "false") {
                        __w.Write(HttpUtility.HtmlEncode("disabled"));
                        __w.Write(" ");
                    }
                    __w.Write(" class=\"loademail\" title=\"Mailgroup\">\r\n                        <option></optio" +
                            "n>\r\n                    ");
                    foreach (DataRow mail in Mailgroups.Rows) {
                        __w.Write("\r\n                        <option value=\"");
                        __w.Write(HttpUtility.HtmlEncode(mail["Mailgroup"].ToString()));
                        __w.Write("\" ");
                        // The group whose name equals the report's Mailgroup is marked with the
                        // bare selected attribute.
                        if (row["Mailgroup"].ToString() == mail["Mailgroup"].ToString()) {
                            __w.Write("selected");
                        }
                        __w.Write(">");
                        __w.Write(HttpUtility.HtmlEncode(mail["Mailgroup"]));
                        __w.Write("</option>\r\n                     ");
                    }
                    __w.Write("\r\n                </select></td> \r\n            <td><select class=\"loadexporttype" +
                            "\" title=\"ExportType\"><option value=\"1\" ");
                    // Export types are compared as the strings "1" for Excel and "2" for CSV.
                    if (row["ExportType"].ToString() == "1") {
                        __w.Write(HttpUtility.HtmlEncode("selected='selected'"));
                    }
                    __w.Write(">Excel</option> <option value=\"2\" ");
                    if (row["ExportType"].ToString() == "2") {
                        __w.Write(HttpUtility.HtmlEncode("selected='selected'"));
                    }
                    __w.Write(">CSV</option>  ");
                    // HTML is offered as a third export type only for e-mail alerts. A directory
                    // alert whose ExportType is 3 therefore shows no matching option.
                    if (row["AlertType"].ToString().ToLower() == "true") {
                        __w.Write(" <option value=\"3\" ");
                        if (row["ExportType"].ToString().ToLower() == "3") {
                            __w.Write(HttpUtility.HtmlEncode("selected='selected'"));
                        }
                        __w.Write(">HTML</option>");
                    }
                    __w.Write("</select></td>\r\n            <div class=\"assetSelector\" style=\"display: none;" +
                            "\" id=\"assetsbox\" >\r\n            ");
                    // The schedule cell lists the names of every ReportSchedules row whose AlertId
                    // matches this report's Reportquery.
                    int count = 0;
                    string name = "";
                    string names = "";
                    foreach (DataRow schedulerow in ReportSchedules.Rows) {
                        if (schedulerow["AlertId"].ToString() == row["Reportquery"].ToString()) {
                            name += schedulerow["ScheduleName"].ToString();
                            // count only counts matches, so it stays below the total row count and
                            // ", " follows every name. For example, Daily and Weekly build "Daily,
                            // Weekly, ".
                            if (count < ReportSchedules.Rows.Count) {
                                name += ", ";
                            }
                            count++;
                        }
                    }
                    // Drops the trailing separator. Using the example above, "Daily, Weekly, "
                    // becomes "Daily, Weekly". With no matches, name stays empty and the link text
                    // falls back to "Set time schedules".
                    if (name.Length > 0) {
                        names = name.Substring(0, name.Length - 2);
                    }
                    __w.Write("\r\n                <td style=\"max-width: 250px; text-overflow: " +
                            "ellipsis; overflow: hidden;\"><a  href=\"#\" id=\"addTimeScheduleBtn\" class=\"lo" +
                            "adtimeschedule\" rel=\"");
                    __w.Write(HttpUtility.HtmlEncode(row["Reportquery"]));
                    __w.Write("\"> ");
                    if (name == "") {
                        __w.Write(" Set time schedules ");
                    }
                    else {
                        __w.Write(HttpUtility.HtmlEncode(names));
                        __w.Write(" ");
                    }
                    __w.Write("</a></td>\r\n            \r\n            <td><input type=\"checkbox\"   class=\"loa" +
                            "doverwrite\" title=\"Overwrite\" ");
                    // The Overwrite checkbox reflects the stored flag and is disabled for e-mail
                    // alerts, since overwriting applies only to exports written to a directory.
                    if (row["Overwrite"].ToString().ToLower() == "true") {
                        __w.Write(HttpUtility.HtmlEncode("checked='checked'"));
                    }
                    if (row["AlertType"].ToString().ToLower() == "true") {
                        __w.Write(HttpUtility.HtmlEncode("disabled"));
                        __w.Write(" ");
                    }
                    __w.Write("/></td>\r\n            <td class=\"lock\"><span class=\"lastScan\">");
                    // A database null turns into an empty string through ToString, so a report
                    // that has never been sent shows a blank cell. Any other value is cast to
                    // DateTime and formatted with the current user's DateFormatTime.
                    if (row["LastAlert"].ToString() == "") {
                        __w.Write(HttpUtility.HtmlEncode(""));
                    }
                    else {
                        __w.Write(HttpUtility.HtmlEncode(((DateTime)row["LastAlert"]).ToString(GARTATRO.User.Current().DateFormatTime)));
                    }
                    __w.Write("</span></td>\r\n            <td style=\"text-align: center;\"><a rel=\"deledittsysre" +
                            "ports\" href=\"Emailactions.aspx?id=");
                    __w.Write(HttpUtility.HtmlEncode(row["Reportquery"]));
                    __w.Write("\" class=\"table-action-deletelink\"><img src=\"");
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("images/delete16.png\" /></a></td>\r\n            <td class=\"lock\" style=\"background: none; border:none; background-color:#ffffff;color:red;\">");
                    // When ExportError holds text, it is shown in red followed by " on ". The
                    // ErrorDate is parsed from its string form with DateTime.Parse, then
                    // reformatted in the user's date format; an empty date leaves only the text
                    // and " on ".
                    if (row["ExportError"].ToString() != "") {
                        __w.Write(HttpUtility.HtmlEncode(row["ExportError"].ToString()));
                        __w.Write(" on ");
                        if (row["ErrorDate"].ToString() != "") {
                            __w.Write(HttpUtility.HtmlEncode(DateTime.Parse(row["ErrorDate"].ToString()).ToString(GARTATRO.User.Current().DateFormatTime)));
                        }
                    }
                    __w.Write("</td>\r\n        </tr>\r\n    ");
                }
                // After the report rows come a further "dummy" row and the event alert section
                // header, taken from the resource slices.
                __w.Write("\r\n    \r\n        <tr class=\"dummy\">\r\n            <td class=\"lock\" ></td>\r\n" +
                        "            <td style=\"text-align: center\"><img src=\"");
                __w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(__w, 25799, 802, true);
                __w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(__w, 26601, 440, true);
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("images/linkext.png\" width=\"15\" height=\"10\" style=\"padding-right:2px;\"/>Online Help</a></div>\r\n" +
                        "    <div class=\"content\">\r\n        <div>\r\n        <input type=\"checkbox\" id=\"SendEventalerts\" ");
                // The event alerts checkbox is built the same way as the reports checkbox, from
                // the SendEventAlerts column of the first mail configuration row.
                __w.Write(ConvertChecked(MailConfig.Rows[0]["SendEventAlerts"].ToString()));
                this.WriteUTF8ResourceString(__w, 27041, 289, true);
                __w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(__w, 27330, 623, true);
                // One row per event alert, showing its hidden AlertID, its name and a mail group
                // dropdown preselected by matching the group name.
                foreach (DataRow alert in TsysEventAlerts.Rows) {
                    __w.Write("\r\n        <tr>\r\n            <td style=\"text-align: center\"><img src=\"");
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("images/alertreport.png\" /></td>\r\n            <td class=\"dummy\" axis=\"AlertID\">");
                    __w.Write(HttpUtility.HtmlEncode(alert["AlertID"]));
                    __w.Write("</td>\r\n            <td axis=\"Alertname\">");
                    __w.Write(HttpUtility.HtmlEncode(alert["Alertname"]));
                    __w.Write("</td>\r\n            <td>\r\n                <select class=\"loademail\" title=\"Mailgroup\">\r\n" +
                            "                    <option></option>\r\n                    ");
                    foreach (DataRow mail in Mailgroups.Rows) {
                        __w.Write("\r\n                        <option value=\"");
                        __w.Write(HttpUtility.HtmlEncode(mail["Mailgroup"].ToString()));
                        __w.Write("\" ");
                        if (alert["Mailgroup"].ToString() == mail["Mailgroup"].ToString()) {
                            __w.Write("selected");
                        }
                        __w.Write(">");
                        __w.Write(HttpUtility.HtmlEncode(mail["Mailgroup"]));
                        __w.Write("</option>\r\n                    ");
                    }
                    __w.Write("\r\n                </select>\r\n            </td>\r\n             <td><a href=\"#\" class=\"editeventalert\" title=\"");
                    // The edit link's title carries the AlertID, and the delete link below carries
                    // it in the Emailactions.aspx URL.
                    __w.Write(alert["AlertID"]);
                    __w.Write("\"><img src=\"");
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("images/edit.png\"/></a></td>\r\n            <td style=\"text-align: center;\"><a href=\"Emailactions.aspx?action=removeeventalert?id=");
                    __w.Write(alert["AlertID"]);
                    __w.Write("\" rel=\"deltsyseventalerts\" class=\"table-action-deletelink\"><img src=\"");
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("images/delete16.png\" /></a></td>\r\n           \r\n        </tr>\r\n  \r\n  \r\n\r\n    ");
                }
                // After the event alert rows comes a trailing "dummy" row with edit and delete
                // links that carry no AlertID, and the final slice writes the rest of the markup.
                __w.Write("\r\n     <tr class=\"dummy\">\r\n            <td style=\"text-align: center\"><img src=\"");
                __w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(__w, 27953, 299, true);
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("images/edit.png\"/></a></td>\r\n            <td style=\"text-align: center;\"><a href=\"Emailactions.aspx?action=removeeventalert\" rel=\"deltsyseventalerts\" class=\"table-action-deletelink\"><img src=\"");
                __w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(__w, 28252, 262, true);
            }
            else {
                // Setup branch. The inline script posts the server chosen in mailserverlist to
                // Emailactions.aspx with action=setnewmailserver, then reloads the page. It is
                // written whether or not the list below appears.
                __w.Write("\r\n   <script type=\"text/javascript\">\r\n       $(document).on(\"click\", \"#setMails" +
                        "erver\", function () {\r\n           $.post(\"");
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("configuration/Emailalerts/Emailactions.aspx?action=setnewmailserver&server=\" + $(" +
                        "\"#mailserverlist option:selected\").val(), function (result) { window.location.re" +
                        "load(); });\r\n       });\r\n\r\n\r\n   </script>\r\n\r\n    \r\n    ");
                // This branch is reached here only when MailConfig has no rows, so with exactly
                // one server that server is stored as the mail server automatically and no choice
                // is shown.
                if (Servers.Rows.Count == 1)
                {
                    // Reads the server name from the first row of a fresh query on TsysASServers,
                    // not from the Servers table, and inserts it into TsysMailConfig through a
                    // parameter.
                    DataRow scanserver = GARTATRO.DB.ExecuteDataset("SELECT Servername from TsysASServers").Rows[0];
                    GARTATRO.DB.ExecuteNonQuery("INSERT INTO TsysMailConfig (ServerName) VALUES (@p1)",GARTATRO.DB.NewDBParameter("@p1", scanserver["Servername"]));
                    // Redirecting to the same URL ends this response. The next request finds a
                    // mail configuration row and renders the full configuration branch.
                    Response.Redirect(Request.RawUrl);
                }
                else if (Servers.Rows.Count > 0)
                {
                    // With two or more servers, a dropdown of names is shown. The setMailserver
                    // button sends the selected option's text, since the options have no value
                    // attribute.
                    __w.Write("\r\n    Select your mailserver <br /><br />\r\n        <select id=\"mailserverlist\" class=\"stylish\" >");
                    foreach (DataRow row in Servers.Rows)
                    {
                        __w.Write("\r\n                                 <option>");
                        __w.Write(HttpUtility.HtmlEncode(row["servername"]));
                        __w.Write("</option>\r\n                    ");
                    }
                    __w.Write("\r\n\r\n        </select>\r\n        <br/><br />\r\n        <a id=\"setMailserver\" class=\"btn stylish\"> <img src=\"");
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("images/plus.png\"/> &nbsp;Set Mailserver</a>\r\n   ");
                }
                else
                {
                    // With no servers at all, only a red notice is shown and no configuration can
                    // be created.
                    __w.Write("\r\n    <span style=\"color:red\"> There are no scanningservers available </span>\r\n   ");
                }
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(configuration_emailalerts_default_aspx __ctrl) {
            // Sets the page properties: master page, UTF-8 response encoding, and view state and
            // event validation switched off. The page then posts its changes through script calls
            // to Emailactions.aspx instead of postback controls.
            __ctrl.Title = "";
            __ctrl.MasterPageFile = "~/Configuration/Config.master";
            __ctrl.ResponseEncoding = "utf-8";
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            // Binds the master page's HeadContent and MainContent placeholders to builders, which
            // install the two render delegates when the master page instantiates its content.
            this.AddContentTemplate("HeadContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent1)));
            this.AddContentTemplate("MainContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent2)));
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            // Whitespace between the content blocks is added as literal controls so the parsed
            // markup is kept as is.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // The resource pointer must be set before any render method calls
            // WriteUTF8ResourceString. The static field is filled by the constructor, which runs
            // before this method.
            this.SetStringResourcePointer(global::ASP.configuration_emailalerts_default_aspx.@__stringResource, 0);
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.configuration_emailalerts_default_aspx.@__fileDependencies);
            // Turns on request validation for form, query string and cookie values, so input is
            // checked when those collections are first read.
            this.Request.ValidateInput();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Returns a fixed number that identifies this page type to the framework; it is the
            // same on every call.
            return -900318470;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Passes the request to the base Page, which runs the page lifecycle, including
            // FrameworkInitialize and rendering of the two content sections.
            base.ProcessRequest(context);
        }
    }
}
