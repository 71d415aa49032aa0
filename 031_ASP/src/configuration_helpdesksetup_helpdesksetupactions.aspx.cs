/*
 * Serves the markup for the helpdesk setup popups: one request renders at most one of seven server
 * forms, chosen by the action query value, and only on a first request, never on a postback.
 * FrameworkInitialize builds the whole control tree on every request and adds the seven forms as
 * the page's children in a fixed order. The page render delegate then reaches each form by that
 * position. Most forms draw their body in their own render delegate, which queries the database
 * and writes HTML-encoded rows, so those queries run only for the form actually shown. The
 * getslatargets and deletedemodatadisplay actions write their markup straight from the page render
 * delegate, and static markup blocks are cut from a string resource that is shared per type and
 * read once.
 */
namespace ASP {
    using System;
    using System.Data;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using GARTATRO;
    using GARTATRO.Controllers;
    using GARTATRO.Enums;
    
    
    /// <summary>
    /// Page handler whose inherited fields (Form1, chMon, txtMon and the rest) are assigned by the
    /// builders below. The three static fields hold per-type state that the first constructed
    /// instance fills and every later request reuses.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class configuration_helpdesksetup_helpdesksetupactions_aspx : global::configuration_HelpdeskSetup_HelpdeskSetupActions, System.Web.IHttpHandler {
        
        /// <summary>
        /// Becomes true after the first constructor run, so the resource read and the dependency
        /// wrapping happen once per type rather than once per request.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Holds the string resource that WriteUTF8ResourceString and
        /// CreateResourceBasedLiteralControl slice by offset and length. FrameworkInitialize passes
        /// it to SetStringResourcePointer before any markup is built.
        /// </summary>
        private static object @__stringResource;
        
        /// <summary>
        /// Wrapped list of the page's two dependency files, added to each new instance in
        /// FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// Sets the page's virtual path on every instance. Only the first instance fills the shared
        /// static fields; later instances skip straight to the timeout setting.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public configuration_helpdesksetup_helpdesksetupactions_aspx() {
            string[] dependencies;
            // Set before the one-time block so that every instance, not only the first, carries
            // its own virtual path.
            this.AppRelativeVirtualPath = "~/configuration/HelpdeskSetup/HelpdeskSetupActions.aspx";
            // Checks a static flag, so later instances reuse the stored resource and dependencies
            // instead of reading them again.
            if ((global::ASP.configuration_helpdesksetup_helpdesksetupactions_aspx.__initialized == false)) {
                global::ASP.configuration_helpdesksetup_helpdesksetupactions_aspx.@__stringResource = this.ReadStringResource();
                // Both the markup file and its code-behind file are registered as dependencies of
                // this page.
                dependencies = new string[2];
                dependencies[0] = "~/configuration/HelpdeskSetup/HelpdeskSetupActions.aspx";
                dependencies[1] = "~/configuration/HelpdeskSetup/HelpdeskSetupActions.aspx.cs";
                global::ASP.configuration_helpdesksetup_helpdesksetupactions_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.configuration_helpdesksetup_helpdesksetupactions_aspx.__initialized = true;
            }
            // Applied per instance, outside the one-time block, because ScriptTimeout belongs to
            // the current server context rather than to the type. The value is counted in seconds.
            this.Server.ScriptTimeout = 30000000;
        }
        
        /// <summary>
        /// Creates the agent-exclusion form and stores it in Form1. Its body comes only from
        /// __RenderForm1, which runs when the page render delegate calls RenderControl on child 0.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlForm1() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.Form1 = @__ctrl;
            @__ctrl.ID = "Form1";
            @__ctrl.Attributes["class"] = "frmConfigPopup";
            @__ctrl.Attributes["style"] = "width: 280px;";
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderForm1));
            return @__ctrl;
        }
        
        /// <summary>
        /// Lists the agents that can still be excluded, then writes a search text box and two empty
        /// hidden fields. The agent query runs here rather than at build time, so it executes only
        /// when the addagentexclusion action is rendered.
        /// </summary>
        private void __RenderForm1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n        ");
            // Keeps agents that are active and whose user id is above zero. It drops every agent
            // id already present in htblassignexclusions with type 1, and it sorts the rest by
            // user name.
            System.Data.DataTable agents = GARTATRO.DB.ExecuteDataset("SELECT htblagents.agentid,htblusers.name FROM htblagents INNER JOIN htblusers ON htblagents.userid = htblusers.userid \r\n                                    WHERE htblagents.active = 1 AND htblusers.userid > 0 AND htblagents.agentid NOT IN (SELECT htblassignexclusions.typeid FROM htblassignexclusions WHERE htblassignexclusions.type = 1) \r\n                                    ORDER BY htblusers.name");
            // The search box is written whether or not any agents were found.
            __w.Write("\r\n        <input id=\"usertxt\" type=\"text\" style=\"width: 322px;\"/>\r\n       ");
            // With zero rows the list is replaced by a plain message. The hidden fields that
            // follow are still written, so the posted field names stay the same in both cases.
            if (agents.Rows.Count == 0) {
                __w.Write("\r\n            <div style=\"display: inline-block\">There are no agents to exclude </div>\r\n        ");
            }
            else {
                __w.Write("\r\n        <dl id=\"selectagent\">\r\n            ");
                // Each agent becomes a dd carrying its id in data-aid and its name in a span. Both
                // values are HTML-encoded, and the rows follow the query's name order.
                foreach (System.Data.DataRow item in agents.Rows) {
                    __w.Write("\r\n                <dd data-aid=\"");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(item["agentid"]));
                    __w.Write("\">\r\n                    <span style=\"margin-top: 15px;\">");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(item["name"]));
                    __w.Write("</span>\r\n                </dd>   \r\n            ");
                }
                __w.Write("\r\n        </dl>\r\n        ");
            }
            // The two hidden inputs start empty and post under the names agentid and agentname.
            __w.Write("\r\n        <input type=\"hidden\" id=\"agentid\" name=\"agentid\"/>\r\n        <input type=\"hidden\" id=\"agentname\" name=\"agentname\"/>\r\n    ");
        }
        
        /// <summary>
        /// Creates the general exclusion form and stores it in frmaddexclusion. Its body is drawn
        /// by __Renderfrmaddexclusion when the page renders child 1.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlfrmaddexclusion() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.frmaddexclusion = @__ctrl;
            @__ctrl.ID = "frmaddexclusion";
            @__ctrl.Attributes["class"] = "frmConfigPopup";
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderfrmaddexclusion));
            return @__ctrl;
        }
        
        /// <summary>
        /// Loads four lookup tables up front and then writes one list per table: teams, ticket
        /// types, states and priorities. Each item carries its id in data-id. The last three lists
        /// start with the hidden class.
        /// </summary>
        private void __Renderfrmaddexclusion(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n        ");
            // SELECT * is used on all four tables, so the loops below depend on the column names
            // they read: color, teamid and teamname for teams, and similar names for the other
            // tables.
            System.Data.DataTable teams = GARTATRO.DB.ExecuteDataset("SELECT * FROM htblteams ORDER BY teamname");
            System.Data.DataTable ticketTypes = GARTATRO.DB.ExecuteDataset("SELECT * FROM htbltickettypes ORDER BY typename");
            System.Data.DataTable states = GARTATRO.DB.ExecuteDataset("SELECT * FROM htblticketstates ORDER BY statename");
            System.Data.DataTable priorities = GARTATRO.DB.ExecuteDataset("SELECT * FROM htblpriorities ORDER BY name");
            // Writes the resource slice that starts at 0 with length 813. The next slice, in
            // __RenderForm2, starts at 813, so the slices lie end to end. The literal after the
            // team loop closes a list, so the opening tag of that list sits in this slice.
            this.WriteUTF8ResourceString(__w, 0, 813, true);
            // Each team row sets its text color from the color column, its data-id from teamid and
            // its label from teamname, with every value HTML-encoded.
            foreach (System.Data.DataRow item in teams.Rows) {
                __w.Write("\r\n               <li style=\"color: ");
                __w.Write(System.Web.HttpUtility.HtmlEncode(item["color"]));
                __w.Write("\" data-id=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(item["teamid"]));
                __w.Write("\"><span>");
                __w.Write(System.Web.HttpUtility.HtmlEncode(item["teamname"]));
                __w.Write("</span></li>    \r\n            ");
            }
            __w.Write("\r\n        </ul>\r\n\r\n        <ul id=\"types\" class=\"hidden\">\r\n            ");
            // Ticket type icons are addressed as the General.PathPrefix value followed by
            // helpdesk/icons/ and the encoded icon file name. The icons are drawn at 16 by 16
            // pixels.
            foreach (System.Data.DataRow item in ticketTypes.Rows) {
                __w.Write("\r\n               <li data-id=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(item["tickettypeid"]));
                __w.Write("\"><img alt=\"\" src=\"");
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("helpdesk/icons/");
                __w.Write(System.Web.HttpUtility.HtmlEncode(item["icon"]));
                __w.Write("\" width=\"16\" height=\"16\"/>&nbsp;<span>");
                __w.Write(System.Web.HttpUtility.HtmlEncode(item["typename"]));
                __w.Write("</span></li>    \r\n            ");
            }
            __w.Write("\r\n        </ul>\r\n\r\n        <ul id=\"states\" class=\"hidden\">\r\n            ");
            // States use the same row shape as teams, with ticketstateid as the id and statename
            // as the label.
            foreach (System.Data.DataRow item in states.Rows) {
                __w.Write("\r\n               <li style=\"color: ");
                __w.Write(System.Web.HttpUtility.HtmlEncode(item["color"]));
                __w.Write("\" data-id=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(item["ticketstateid"]));
                __w.Write("\"><span>");
                __w.Write(System.Web.HttpUtility.HtmlEncode(item["statename"]));
                __w.Write("</span></li>    \r\n            ");
            }
            __w.Write("\r\n        </ul>\r\n\r\n        <ul id=\"priorities\" class=\"hidden\">\r\n            ");
            // For priorities the data-id comes from the priority column and the label from name.
            // The rows are sorted by name, not by any sort column.
            foreach (System.Data.DataRow item in priorities.Rows) {
                __w.Write("\r\n               <li style=\"color: ");
                __w.Write(System.Web.HttpUtility.HtmlEncode(item["color"]));
                __w.Write("\" data-id=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(item["priority"]));
                __w.Write("\"><span>");
                __w.Write(System.Web.HttpUtility.HtmlEncode(item["name"]));
                __w.Write("</span></li>    \r\n            ");
            }
            // selectedtype is written with a fixed starting value of 2 and itemname starts empty.
            // Both post under those names.
            __w.Write("\r\n        </ul>\r\n\r\n        <input type=\"hidden\" style=\"display: none;\" id=\"selectedtype\" name=\"selectedtype\" value=\"2\"/>\r\n        <input type=\"hidden\" style=\"display: none;\" id=\"itemname\" name=\"itemname\"/>\r\n    ");
        }
        
        /// <summary>
        /// Builds the Monday checkbox, which becomes child 0 of Form2, so __RenderForm2 draws it
        /// first in the first schedule row. ApplyStyleSheetSkin(this) applies the page theme's
        /// stylesheet skin before ID and Text are set.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.CheckBox __BuildControlchMon() {
            System.Web.UI.WebControls.CheckBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.CheckBox();
            this.chMon = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "chMon";
            @__ctrl.Text = "Monday";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the Monday start-time box, which is child 1 of Form2. It is prefilled with 12:00
        /// PM and gets the class time. Its Name is set to match its ID.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlInputText __BuildControltxtMon() {
            System.Web.UI.HtmlControls.HtmlInputText @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlInputText();
            this.txtMon = @__ctrl;
            @__ctrl.Attributes["style"] = "width: 85px;";
            @__ctrl.ID = "txtMon";
            @__ctrl.Name = "txtMon";
            @__ctrl.Attributes["class"] = "time";
            @__ctrl.Value = "12:00 PM";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the Monday end-time box, which is child 2 of Form2 and is written after the "to"
        /// cell of the same row.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlInputText __BuildControltxtMon2() {
            System.Web.UI.HtmlControls.HtmlInputText @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlInputText();
            this.txtMon2 = @__ctrl;
            @__ctrl.Attributes["style"] = "width: 85px;";
            @__ctrl.ID = "txtMon2";
            @__ctrl.Name = "txtMon2";
            @__ctrl.Attributes["class"] = "time";
            @__ctrl.Value = "12:00 PM";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the Tuesday checkbox, which is child 3 of Form2 and opens the second schedule
        /// row.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.CheckBox __BuildControlchTue() {
            System.Web.UI.WebControls.CheckBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.CheckBox();
            this.chTue = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "chTue";
            @__ctrl.Text = "Tuesday";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the Tuesday start-time box, child 4 of Form2, with the same width, class and
        /// default time as the Monday box.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlInputText __BuildControltxtTue() {
            System.Web.UI.HtmlControls.HtmlInputText @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlInputText();
            this.txtTue = @__ctrl;
            @__ctrl.Attributes["style"] = "width: 85px;";
            @__ctrl.ID = "txtTue";
            @__ctrl.Name = "txtTue";
            @__ctrl.Attributes["class"] = "time";
            @__ctrl.Value = "12:00 PM";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the Tuesday end-time box, child 5 of Form2.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlInputText __BuildControltxtTue2() {
            System.Web.UI.HtmlControls.HtmlInputText @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlInputText();
            this.txtTue2 = @__ctrl;
            @__ctrl.Attributes["style"] = "width: 85px;";
            @__ctrl.ID = "txtTue2";
            @__ctrl.Name = "txtTue2";
            @__ctrl.Attributes["class"] = "time";
            @__ctrl.Value = "12:00 PM";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the Wednesday checkbox, child 6 of Form2, which opens the third row.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.CheckBox __BuildControlchWed() {
            System.Web.UI.WebControls.CheckBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.CheckBox();
            this.chWed = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "chWed";
            @__ctrl.Text = "Wednesday";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the Wednesday start-time box, child 7 of Form2.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlInputText __BuildControltxtWed() {
            System.Web.UI.HtmlControls.HtmlInputText @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlInputText();
            this.txtWed = @__ctrl;
            @__ctrl.Attributes["style"] = "width: 85px;";
            @__ctrl.ID = "txtWed";
            @__ctrl.Name = "txtWed";
            @__ctrl.Attributes["class"] = "time";
            @__ctrl.Value = "12:00 PM";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the Wednesday end-time box, child 8 of Form2.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlInputText __BuildControltxtWed2() {
            System.Web.UI.HtmlControls.HtmlInputText @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlInputText();
            this.txtWed2 = @__ctrl;
            @__ctrl.Attributes["style"] = "width: 85px;";
            @__ctrl.ID = "txtWed2";
            @__ctrl.Name = "txtWed2";
            @__ctrl.Attributes["class"] = "time";
            @__ctrl.Value = "12:00 PM";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the Thursday checkbox, child 9 of Form2, which opens the fourth row.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.CheckBox __BuildControlchThu() {
            System.Web.UI.WebControls.CheckBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.CheckBox();
            this.chThu = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "chThu";
            @__ctrl.Text = "Thursday";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the Thursday start-time box, child 10 of Form2.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlInputText __BuildControltxtThu() {
            System.Web.UI.HtmlControls.HtmlInputText @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlInputText();
            this.txtThu = @__ctrl;
            @__ctrl.Attributes["style"] = "width: 85px;";
            @__ctrl.ID = "txtThu";
            @__ctrl.Name = "txtThu";
            @__ctrl.Attributes["class"] = "time";
            @__ctrl.Value = "12:00 PM";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the Thursday end-time box, child 11 of Form2.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlInputText __BuildControltxtThu2() {
            System.Web.UI.HtmlControls.HtmlInputText @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlInputText();
            this.txtThu2 = @__ctrl;
            @__ctrl.Attributes["style"] = "width: 85px;";
            @__ctrl.ID = "txtThu2";
            @__ctrl.Name = "txtThu2";
            @__ctrl.Attributes["class"] = "time";
            @__ctrl.Value = "12:00 PM";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the Friday checkbox, child 12 of Form2, which opens the fifth row.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.CheckBox __BuildControlchFri() {
            System.Web.UI.WebControls.CheckBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.CheckBox();
            this.chFri = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "chFri";
            @__ctrl.Text = "Friday";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the Friday start-time box, child 13 of Form2.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlInputText __BuildControltxtFri() {
            System.Web.UI.HtmlControls.HtmlInputText @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlInputText();
            this.txtFri = @__ctrl;
            @__ctrl.Attributes["style"] = "width: 85px;";
            @__ctrl.ID = "txtFri";
            @__ctrl.Name = "txtFri";
            @__ctrl.Attributes["class"] = "time";
            @__ctrl.Value = "12:00 PM";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the Friday end-time box, child 14 of Form2.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlInputText __BuildControltxtFri2() {
            System.Web.UI.HtmlControls.HtmlInputText @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlInputText();
            this.txtFri2 = @__ctrl;
            @__ctrl.Attributes["style"] = "width: 85px;";
            @__ctrl.ID = "txtFri2";
            @__ctrl.Name = "txtFri2";
            @__ctrl.Attributes["class"] = "time";
            @__ctrl.Value = "12:00 PM";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the Saturday checkbox, child 15 of Form2, which opens the sixth row.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.CheckBox __BuildControlchSat() {
            System.Web.UI.WebControls.CheckBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.CheckBox();
            this.chSat = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "chSat";
            @__ctrl.Text = "Saturday";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the Saturday start-time box, child 16 of Form2.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlInputText __BuildControltxtSat() {
            System.Web.UI.HtmlControls.HtmlInputText @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlInputText();
            this.txtSat = @__ctrl;
            @__ctrl.Attributes["style"] = "width: 85px;";
            @__ctrl.ID = "txtSat";
            @__ctrl.Name = "txtSat";
            @__ctrl.Attributes["class"] = "time";
            @__ctrl.Value = "12:00 PM";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the Saturday end-time box, child 17 of Form2.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlInputText __BuildControltxtSat2() {
            System.Web.UI.HtmlControls.HtmlInputText @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlInputText();
            this.txtSat2 = @__ctrl;
            @__ctrl.Attributes["style"] = "width: 85px;";
            @__ctrl.ID = "txtSat2";
            @__ctrl.Name = "txtSat2";
            @__ctrl.Attributes["class"] = "time";
            @__ctrl.Value = "12:00 PM";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the Sunday checkbox, child 18 of Form2, which opens the last row.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.CheckBox __BuildControlchSun() {
            System.Web.UI.WebControls.CheckBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.CheckBox();
            this.chSun = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "chSun";
            @__ctrl.Text = "Sunday";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the Sunday start-time box, child 19 of Form2.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlInputText __BuildControltxtSun() {
            System.Web.UI.HtmlControls.HtmlInputText @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlInputText();
            this.txtSun = @__ctrl;
            @__ctrl.Attributes["style"] = "width: 85px;";
            @__ctrl.ID = "txtSun";
            @__ctrl.Name = "txtSun";
            @__ctrl.Attributes["class"] = "time";
            @__ctrl.Value = "12:00 PM";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the Sunday end-time box, child 20 of Form2, the last child.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlInputText __BuildControltxtSun2() {
            System.Web.UI.HtmlControls.HtmlInputText @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlInputText();
            this.txtSun2 = @__ctrl;
            @__ctrl.Attributes["style"] = "width: 85px;";
            @__ctrl.ID = "txtSun2";
            @__ctrl.Name = "txtSun2";
            @__ctrl.Attributes["class"] = "time";
            @__ctrl.Value = "12:00 PM";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the zone form with 21 server controls, three per day from Monday to Sunday: the
        /// checkbox, then the start box, then the end box. __RenderForm2 reads them by position, so
        /// for day d (Monday is 0) the controls sit at 3d, 3d+1 and 3d+2. For Friday, d is 4,
        /// giving 12, 13 and 14. Changing the order of the calls here shifts every row.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlForm2() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            System.Web.UI.WebControls.CheckBox __ctrl1;
            System.Web.UI.HtmlControls.HtmlInputText __ctrl2;
            System.Web.UI.HtmlControls.HtmlInputText __ctrl3;
            System.Web.UI.WebControls.CheckBox __ctrl4;
            System.Web.UI.HtmlControls.HtmlInputText __ctrl5;
            System.Web.UI.HtmlControls.HtmlInputText __ctrl6;
            System.Web.UI.WebControls.CheckBox __ctrl7;
            System.Web.UI.HtmlControls.HtmlInputText __ctrl8;
            System.Web.UI.HtmlControls.HtmlInputText __ctrl9;
            System.Web.UI.WebControls.CheckBox __ctrl10;
            System.Web.UI.HtmlControls.HtmlInputText __ctrl11;
            System.Web.UI.HtmlControls.HtmlInputText __ctrl12;
            System.Web.UI.WebControls.CheckBox __ctrl13;
            System.Web.UI.HtmlControls.HtmlInputText __ctrl14;
            System.Web.UI.HtmlControls.HtmlInputText __ctrl15;
            System.Web.UI.WebControls.CheckBox __ctrl16;
            System.Web.UI.HtmlControls.HtmlInputText __ctrl17;
            System.Web.UI.HtmlControls.HtmlInputText __ctrl18;
            System.Web.UI.WebControls.CheckBox __ctrl19;
            System.Web.UI.HtmlControls.HtmlInputText __ctrl20;
            System.Web.UI.HtmlControls.HtmlInputText __ctrl21;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.Form2 = @__ctrl;
            @__ctrl.ID = "Form2";
            @__ctrl.Attributes["class"] = "frmConfigPopup";
            __ctrl1 = this.__BuildControlchMon();
            // AddParsedSubObject appends to the form's Controls in call order, and that order is
            // what gives each control its index.
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            __parser.AddParsedSubObject(__ctrl1);
            __ctrl2 = this.__BuildControltxtMon();
            __parser.AddParsedSubObject(__ctrl2);
            __ctrl3 = this.__BuildControltxtMon2();
            __parser.AddParsedSubObject(__ctrl3);
            __ctrl4 = this.__BuildControlchTue();
            __parser.AddParsedSubObject(__ctrl4);
            __ctrl5 = this.__BuildControltxtTue();
            __parser.AddParsedSubObject(__ctrl5);
            __ctrl6 = this.__BuildControltxtTue2();
            __parser.AddParsedSubObject(__ctrl6);
            __ctrl7 = this.__BuildControlchWed();
            __parser.AddParsedSubObject(__ctrl7);
            __ctrl8 = this.__BuildControltxtWed();
            __parser.AddParsedSubObject(__ctrl8);
            __ctrl9 = this.__BuildControltxtWed2();
            __parser.AddParsedSubObject(__ctrl9);
            __ctrl10 = this.__BuildControlchThu();
            __parser.AddParsedSubObject(__ctrl10);
            __ctrl11 = this.__BuildControltxtThu();
            __parser.AddParsedSubObject(__ctrl11);
            __ctrl12 = this.__BuildControltxtThu2();
            __parser.AddParsedSubObject(__ctrl12);
            __ctrl13 = this.__BuildControlchFri();
            __parser.AddParsedSubObject(__ctrl13);
            __ctrl14 = this.__BuildControltxtFri();
            __parser.AddParsedSubObject(__ctrl14);
            __ctrl15 = this.__BuildControltxtFri2();
            __parser.AddParsedSubObject(__ctrl15);
            __ctrl16 = this.__BuildControlchSat();
            __parser.AddParsedSubObject(__ctrl16);
            __ctrl17 = this.__BuildControltxtSat();
            __parser.AddParsedSubObject(__ctrl17);
            __ctrl18 = this.__BuildControltxtSat2();
            __parser.AddParsedSubObject(__ctrl18);
            __ctrl19 = this.__BuildControlchSun();
            __parser.AddParsedSubObject(__ctrl19);
            __ctrl20 = this.__BuildControltxtSun();
            __parser.AddParsedSubObject(__ctrl20);
            __ctrl21 = this.__BuildControltxtSun2();
            __parser.AddParsedSubObject(__ctrl21);
            // The render delegate is set after the children are added. Once it is set, the form
            // does not render its children by itself, and __RenderForm2 must call RenderControl on
            // each one.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderForm2));
            return @__ctrl;
        }
        
        /// <summary>
        /// Draws the zone form: a time zone select built from the server's zones, a culture select
        /// sorted by region name, the weekly schedule table from the 21 child controls, and a
        /// Default checkbox.
        /// </summary>
        private void __RenderForm2(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n        ");
            // GetSystemTimeZones returns the zones known to the server machine. Each zone's
            // DisplayName is used as both the option value and the option text.
            System.Collections.ObjectModel.ReadOnlyCollection<TimeZoneInfo> timeZones = System.TimeZoneInfo.GetSystemTimeZones();
            // Only specific cultures are taken. The array is sorted in place below before it is
            // written.
            var cultureList = CultureInfo.GetCultures(CultureTypes.SpecificCultures);
            // Bubble sort: each outer pass walks every adjacent pair and swaps a pair when the
            // left region name compares greater. For example, names [C, A, B] become [A, C, B] and
            // then [A, B, C] in the first pass, and the later passes swap nothing. Running the
            // full outer count needs no early exit to end sorted.
            for (var i = 0; (i < cultureList.Length); i = (i + 1)) {
                for (var j = 0; (j < (cultureList.Length - 1)); j = (j + 1)) {
                    // A RegionInfo is built from each culture's LCID for every comparison.
                    // CompareTo uses the current culture's string order. Only a result above zero
                    // swaps, so equal names keep their relative order.
                    if ((new System.Globalization.RegionInfo(cultureList[j].LCID).NativeName.CompareTo(new System.Globalization.RegionInfo(cultureList[(j + 1)].LCID).NativeName) > 0)) {
                        CultureInfo tempCultureInfo = cultureList[(j + 1)];
                        cultureList[(j + 1)] = cultureList[j];
                        cultureList[j] = tempCultureInfo;
                    }
                }
            }
            // Writes the slice at 813 with length 444. It ends at 1257, where the next slice
            // starts.
            this.WriteUTF8ResourceString(__w, 813, 444, true);
            // One option per zone, with the encoded display name as both value and text.
            foreach (TimeZoneInfo zone in timeZones) {
                __w.Write("\r\n                            <option value=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(zone.DisplayName));
                __w.Write("\">");
                __w.Write(System.Web.HttpUtility.HtmlEncode(zone.DisplayName));
                __w.Write("</option>\r\n                        ");
            }
            // Writes the slice from 1257 with length 297, ending at 1554.
            this.WriteUTF8ResourceString(__w, 1257, 297, true);
            // Each option posts the culture's LCID. Its text is the region's native name, " - ",
            // and the culture's native name up to its first '('. For "Deutsch (Deutschland)" that
            // part is "Deutsch " with its trailing space kept. A name with no '(' is used whole.
            foreach (CultureInfo ct in cultureList) {
                __w.Write("\r\n                            <option value=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(ct.LCID));
                __w.Write("\">");
                __w.Write(System.Web.HttpUtility.HtmlEncode(new System.Globalization.RegionInfo(ct.LCID).NativeName));
                __w.Write(" - ");
                __w.Write(System.Web.HttpUtility.HtmlEncode(ct.NativeName.Split(new char[] {
                            '('})[0]));
                __w.Write("</option>\r\n                        ");
            }
            // Writes the slice from 1554 with length 788, which sets up the schedule table into
            // which the 21 child controls are written in index order.
            this.WriteUTF8ResourceString(__w, 1554, 788, true);
            // Child 0 is the Monday checkbox, the first cell of the Monday row.
            parameterContainer.Controls[0].RenderControl(__w);
            __w.Write("\r\n                </td>\r\n                <td>\r\n                    ");
            // Child 1 is the Monday start time.
            parameterContainer.Controls[1].RenderControl(__w);
            __w.Write("\r\n                </td>\r\n                <td>to</td>\r\n                <td>\r\n                    ");
            // Child 2 is the Monday end time, written after the "to" cell.
            parameterContainer.Controls[2].RenderControl(__w);
            // Each later row repeats the same cell pattern, so the indexes step by three per day.
            __w.Write("\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n                <td class=\"scheduleDay\">\r\n                    ");
            parameterContainer.Controls[3].RenderControl(__w);
            __w.Write("\r\n                </td>\r\n                <td>\r\n                    ");
            parameterContainer.Controls[4].RenderControl(__w);
            __w.Write("\r\n                </td>\r\n                <td>to</td>\r\n                <td>\r\n                    ");
            parameterContainer.Controls[5].RenderControl(__w);
            __w.Write("\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n                <td class=\"scheduleDay\">\r\n                    ");
            parameterContainer.Controls[6].RenderControl(__w);
            __w.Write("\r\n                </td>\r\n                <td>\r\n                    ");
            parameterContainer.Controls[7].RenderControl(__w);
            __w.Write("\r\n                </td>\r\n                <td>to</td>\r\n                <td>\r\n                    ");
            parameterContainer.Controls[8].RenderControl(__w);
            __w.Write("\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n                <td class=\"scheduleDay\">\r\n                    ");
            parameterContainer.Controls[9].RenderControl(__w);
            __w.Write("\r\n                </td>\r\n                <td>\r\n                    ");
            parameterContainer.Controls[10].RenderControl(__w);
            __w.Write("\r\n                </td>\r\n                <td>to</td>\r\n                <td>\r\n                    ");
            parameterContainer.Controls[11].RenderControl(__w);
            __w.Write("\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n                <td class=\"scheduleDay\">\r\n                    ");
            parameterContainer.Controls[12].RenderControl(__w);
            __w.Write("\r\n                </td>\r\n                <td>\r\n                    ");
            parameterContainer.Controls[13].RenderControl(__w);
            __w.Write("\r\n                </td>\r\n                <td>to</td>\r\n                <td>\r\n                    ");
            parameterContainer.Controls[14].RenderControl(__w);
            __w.Write("\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n                <td class=\"scheduleDay\">\r\n                    ");
            parameterContainer.Controls[15].RenderControl(__w);
            __w.Write("\r\n                </td>\r\n                <td>\r\n                    ");
            parameterContainer.Controls[16].RenderControl(__w);
            __w.Write("\r\n                </td>\r\n                <td>to</td>\r\n                <td>\r\n                    ");
            parameterContainer.Controls[17].RenderControl(__w);
            __w.Write("\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n                <td class=\"scheduleDay\">\r\n                    ");
            parameterContainer.Controls[18].RenderControl(__w);
            __w.Write("\r\n                </td>\r\n                <td>\r\n                    ");
            parameterContainer.Controls[19].RenderControl(__w);
            __w.Write("\r\n                </td>\r\n                <td>to</td>\r\n                <td>\r\n                    ");
            parameterContainer.Controls[20].RenderControl(__w);
            __w.Write("\r\n                </td>\r\n            </tr>\r\n        </table>\r\n\r\n        <table cellspacing=\"3\" cellpadding=\"3\">\r\n            <tr>\r\n                <td><input type=\"checkbox\" ");
            // The Default checkbox starts checked only when htblzones has no rows. The scalar
            // count is compared as the string "0", so a table with any zone leaves it unchecked.
            if (GARTATRO.DB.ExecuteScalar("SELECT COUNT(zoneid) FROM htblzones").ToString() == "0") {
                __w.Write("checked=\"checked\"");
            }
            __w.Write(" id=\"default\" name=\"default\"/></td>\r\n                <td><label for=\"default\">Default</label></td>\r\n            </tr>\r\n        </table>\r\n    ");
        }
        
        /// <summary>
        /// Builds the schedule-type form. It has no render delegate and no queries; its only child
        /// is a literal from the resource slice at 2342 with length 936, which the normal child
        /// rendering writes.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlfrmaddscheduletype() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.frmaddscheduletype = @__ctrl;
            @__ctrl.ID = "frmaddscheduletype";
            @__ctrl.Method = "post";
            @__ctrl.Enctype = "multipart/form-data";
            @__ctrl.Attributes["class"] = "frmConfigPopup";
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // The slice ends at 2342 + 936 = 3278, which is exactly where __RenderForm3's first
            // slice begins.
            __parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(2342, 936, true));
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the form for choosing which relation types to show and stores it in
        /// addshownrelationfrm. Its body is drawn by __Renderaddshownrelationfrm when the page
        /// renders child 4.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControladdshownrelationfrm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.addshownrelationfrm = @__ctrl;
            @__ctrl.ID = "addshownrelationfrm";
            @__ctrl.Method = "post";
            @__ctrl.Enctype = "multipart/form-data";
            @__ctrl.Attributes["class"] = "frmConfigPopup";
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderaddshownrelationfrm));
            return @__ctrl;
        }
        
        /// <summary>
        /// Lists the asset relation types that are not yet shown, with a Select all line above the
        /// list and a hidden showthese field below it.
        /// </summary>
        private void __Renderaddshownrelationfrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write(" \r\n    ");
            // Takes distinct id, icon and name rows from tsysAssetRelationTypes and leaves out any
            // RelationTypeID already in htblshownclientrelations. The icon column is aliased so
            // the loop can read item["icon"].
            System.Data.DataTable relationTypes = GARTATRO.DB.ExecuteDataset("SELECT distinct RelationTypeID, RelationTypeIcon16 AS icon, Name FROM tsysAssetRelationTypes\r\n                                        WHERE (RelationTypeID NOT IN (SELECT RelationTypeID FROM htblshownclientrelations))");
            // The Select all line and the list opening are written even when no rows remain.
            __w.Write("\r\n    <p id=\"selectallrelations\">Select all</p>\r\n    <ul id=\"shownrelationsul\">\r\n        ");
            // Relation icons are taken from images/ under the path prefix, unlike the
            // helpdesk/icons/ folder used elsewhere here.
            foreach (System.Data.DataRow item in relationTypes.Rows) {
                __w.Write("\r\n           <li data-id=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(item["RelationTypeID"]));
                __w.Write("\"><img alt=\"\" src=\"");
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("images/");
                __w.Write(System.Web.HttpUtility.HtmlEncode(item["icon"]));
                __w.Write("\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;");
                __w.Write(System.Web.HttpUtility.HtmlEncode(item["Name"]));
                __w.Write("</li>    \r\n        ");
            }
            __w.Write("\r\n    </ul>\r\n    ");
            // With zero rows the empty list is still written, and the message follows it.
            if (relationTypes.Rows.Count == 0) {
                __w.Write("\r\n        <p>All relations have been added.</p>       \r\n    ");
            }
            // showthese starts empty and posts under that name.
            __w.Write("\r\n    <input type=\"hidden\" id=\"showthese\" name=\"showthese\"/>\r\n");
        }
        
        /// <summary>
        /// Creates the form that the adddeadline action renders and stores it in Form3. Its body is
        /// drawn by __RenderForm3 when the page renders child 5.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlForm3() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.Form3 = @__ctrl;
            @__ctrl.ID = "Form3";
            @__ctrl.Method = "post";
            @__ctrl.Enctype = "multipart/form-data";
            @__ctrl.Attributes["class"] = "frmConfigPopup";
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderForm3));
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the slice from 3278 with length 763, then an image select filled from the
        /// helpdesk icons folder, a preview image and a hidden color field.
        /// </summary>
        private void __RenderForm3(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            this.WriteUTF8ResourceString(__w, 3278, 763, true);
            // MapPath turns the app-relative folder into a server path. GetFiles returns every
            // file in that folder, with no filter, in the order the file system gives.
            System.IO.DirectoryInfo iconDir = new System.IO.DirectoryInfo(System.Web.HttpContext.Current.Server.MapPath("~/helpdesk/icons"));
            System.IO.FileInfo[] icons = iconDir.GetFiles();
            __w.Write("\r\n        <tr>\r\n            <td>Image:</td>\r\n            <td>\r\n                <select name=\"image\" id=\"image\">\r\n                    ");
            // Each file name is used as both option value and text, so the posted image value is a
            // bare file name.
            foreach (System.IO.FileInfo icon in icons) {
                __w.Write("\r\n                        <option value=\"");
                __w.Write(icon.Name);
                __w.Write("\">");
                __w.Write(icon.Name);
                __w.Write("</option>\r\n                    ");
            }
            // An empty icons folder leaves no first entry, and the index read for the preview then
            // throws IndexOutOfRangeException.
            __w.Write("\r\n                </select>\r\n                <img id=\"previmg\" alt=\"\" src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("helpdesk/icons/");
            // The preview uses the first listed file, by its name.
            __w.Write(icons[0].Name);
            // The hidden input has id Hidden1 but posts under the name color, starting at #ffffff.
            __w.Write("\" style=\"margin-left: 5px;\" width=\"16\" height=\"16\"/>\r\n            </td>\r\n        </tr>\r\n    </table>\r\n    <input type=\"hidden\" id=\"Hidden1\" name=\"color\" value=\"#ffffff\"/>\r\n");
        }
        
        /// <summary>
        /// Creates the SLA form and stores it in addslafrm. Its body is drawn by __Renderaddslafrm
        /// when the page renders child 6.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControladdslafrm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.addslafrm = @__ctrl;
            @__ctrl.ID = "addslafrm";
            @__ctrl.Method = "post";
            @__ctrl.Enctype = "multipart/form-data";
            @__ctrl.Attributes["class"] = "frmConfigPopup";
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderaddslafrm));
            return @__ctrl;
        }
        
        /// <summary>
        /// Draws the SLA form: two duration pickers made of days, hours and minutes selects, then
        /// checkbox tables for ticket types, priorities and sources. Static blocks follow, with the
        /// path prefix spliced in between resource slices.
        /// </summary>
        private void __Renderaddslafrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            // Writes the slice from 4041 with length 753, ending at 4794.
            this.WriteUTF8ResourceString(__w, 4041, 753, true);
            // The first days select offers 1 through 30, which is 30 options, with none
            // preselected.
            for (int days = 1; days < 31; days++) {
                __w.Write("\r\n                        <option value=\"");
                __w.Write(days);
                __w.Write("\">");
                __w.Write(days);
                __w.Write("</option>\r\n                    ");
            }
            __w.Write("\r\n                </select>\r\n                <span style=\"float: left;\">days </span>\r\n                <select id=\"hours1\" name=\"hours1\">\r\n                    ");
            // Hours run from 0 to 23, and only 1 is marked selected. With the browser's default of
            // the first option for the other selects, the first duration starts at 1 day, 1 hour
            // and 0 minutes.
            for (int hours = 0; hours < 24; hours++) {
                __w.Write("\r\n                        <option value=\"");
                __w.Write(hours);
                __w.Write("\" ");
                if (hours == 1) {
                    __w.Write("selected=\"selected\"");
                }
                __w.Write(">");
                __w.Write(hours);
                __w.Write("</option>\r\n                    ");
            }
            __w.Write("\r\n                </select>\r\n                <span style=\"float: left;\">hours </span>\r\n                <select id=\"minutes1\" name=\"minutes1\">\r\n                    ");
            // Minutes run from 0 to 59.
            for (int minutes = 0; minutes < 60; minutes++) {
                __w.Write("\r\n                        <option value=\"");
                __w.Write(minutes);
                __w.Write("\">");
                __w.Write(minutes);
                __w.Write("</option>\r\n                    ");
            }
            // Writes the slice from 4794 with length 400, ending at 5194.
            this.WriteUTF8ResourceString(__w, 4794, 400, true);
            // The second days select starts at 2 and offers 2 through 30, which is 29 options.
            // With nothing preselected in its hours and minutes, it shows 2 days, 0 hours and 0
            // minutes.
            for (int days2 = 2; days2 < 31; days2++) {
                __w.Write("\r\n                        <option value=\"");
                __w.Write(days2);
                __w.Write("\">");
                __w.Write(days2);
                __w.Write("</option>\r\n                    ");
            }
            __w.Write("\r\n                </select>\r\n                <span style=\"float: left;\">days </span>\r\n                <select id=\"hours2\" name=\"hours2\">\r\n                    ");
            for (int hours2 = 0; hours2 < 24; hours2++) {
                __w.Write("\r\n                        <option value=\"");
                __w.Write(hours2);
                __w.Write("\">");
                __w.Write(hours2);
                __w.Write("</option>\r\n                    ");
            }
            __w.Write("\r\n                </select>\r\n                <span style=\"float: left;\">hours </span>\r\n                <select id=\"minutes2\" name=\"minutes2\">\r\n                    ");
            for (int minutes2 = 0; minutes2 < 60; minutes2++) {
                __w.Write("\r\n                        <option value=\"");
                __w.Write(minutes2);
                __w.Write("\">");
                __w.Write(minutes2);
                __w.Write("</option>\r\n                    ");
            }
            // Writes the slice from 5194 with length 460. The ticket type table begins after the
            // next slice, at 5654.
            this.WriteUTF8ResourceString(__w, 5194, 460, true);
            // Only the three columns that the rows below use are loaded, sorted by type name.
            System.Data.DataTable ticketTypes = GARTATRO.DB.ExecuteDataset("SELECT tickettypeid, typename, icon FROM htbltickettypes ORDER BY typename");
            this.WriteUTF8ResourceString(__w, 5654, 518, true);
            foreach (System.Data.DataRow type in ticketTypes.Rows) {
                // Each checkbox id is slatype plus the ticket type id, and the label's for
                // attribute repeats it so that clicking the label toggles the box.
                __w.Write("\r\n                                <tr>\r\n                                    <td><input type=\"checkbox\" id=\"slatype");
                __w.Write(System.Web.HttpUtility.HtmlEncode(type["tickettypeid"]));
                __w.Write("\" class=\"slatype\" data-id=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(type["tickettypeid"]));
                __w.Write("\"/></td>\r\n                                    <td><label title=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(type["typename"]));
                __w.Write("\" for=\"slatype");
                __w.Write(System.Web.HttpUtility.HtmlEncode(type["tickettypeid"]));
                __w.Write("\" style=\"color: ");
                // The label color comes from CacheController by ticket type id, passed as a
                // string, and is HTML-encoded before it goes into the style.
                __w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Controllers.CacheController.GetItemFromCache(GARTATRO.Enums.CacheItem.TicketType, GARTATRO.Enums.TranslationAttribute.Color, type["tickettypeid"].ToString())));
                __w.Write("; margin-top: 2px;\"><img alt=\"\" src=\"");
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("helpdesk/icons/");
                __w.Write(System.Web.HttpUtility.HtmlEncode(type["icon"]));
                __w.Write("\" width=\"16\" height=\"16\" align=\"absbottom\"/> ");
                __w.Write(System.Web.HttpUtility.HtmlEncode(type["typename"]));
                __w.Write("</label></td>\r\n                                </tr>   \r\n                            ");
            }
            __w.Write("\r\n                        </table>\r\n                    </dd>\r\n                </dl>\r\n                <dl style=\"*width: 100%;\">\r\n                    ");
            // Priorities here are sorted by sortorder, not by name as in the exclusion form.
            System.Data.DataTable dtp = GARTATRO.DB.ExecuteDataset("SELECT priority, name, color FROM htblpriorities ORDER BY sortorder");
            this.WriteUTF8ResourceString(__w, 6172, 535, true);
            // Each priority row uses the ids slaprio plus the priority value, and its label text
            // is colored from the color column.
            foreach (System.Data.DataRow prio in dtp.Rows) {
                __w.Write("\r\n                                <tr>\r\n                                    <td><input type=\"checkbox\" id=\"slaprio");
                __w.Write(System.Web.HttpUtility.HtmlEncode(prio["priority"]));
                __w.Write("\" class=\"slaprio\" data-id=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(prio["priority"]));
                __w.Write("\"/></td>\r\n                                    <td><label for=\"slaprio");
                __w.Write(System.Web.HttpUtility.HtmlEncode(prio["priority"]));
                __w.Write("\" style=\"color: ");
                __w.Write(System.Web.HttpUtility.HtmlEncode(prio["color"]));
                __w.Write("; margin-top: 2px;\">");
                __w.Write(System.Web.HttpUtility.HtmlEncode(prio["name"]));
                __w.Write("</label></td>\r\n                                </tr>   \r\n                            ");
            }
            __w.Write("\r\n                        </table>\r\n                    </dd>\r\n                </dl>\r\n                <dl style=\"width: 100%;\">\r\n                    ");
            // Sources are sorted by name, and their icons come from helpdesk/icons/.
            System.Data.DataTable dtz = GARTATRO.DB.ExecuteDataset("SELECT sourceid, name, icon FROM htblsource ORDER BY name");
            this.WriteUTF8ResourceString(__w, 6707, 522, true);
            foreach (System.Data.DataRow source in dtz.Rows) {
                __w.Write("\r\n                                <tr>\r\n                                    <td><input type=\"checkbox\" id=\"slasource");
                __w.Write(System.Web.HttpUtility.HtmlEncode(source["sourceid"]));
                __w.Write("\" class=\"slasource\" data-id=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(source["sourceid"]));
                __w.Write("\"/></td>\r\n                                    <td><label for=\"slasource");
                __w.Write(System.Web.HttpUtility.HtmlEncode(source["sourceid"]));
                __w.Write("\" style=\"margin-top: 2px;\"><img align=\"absbottom\" alt=\"\" src=\"");
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("helpdesk/icons/");
                __w.Write(System.Web.HttpUtility.HtmlEncode(source["icon"]));
                __w.Write("\" width=\"16\" height=\"16\"/>&nbsp;");
                __w.Write(System.Web.HttpUtility.HtmlEncode(source["name"]));
                __w.Write("</label></td>\r\n                                </tr>   \r\n                            ");
            }
            // The remaining slices run end to end: 7229 + 404 = 7633, 7633 + 594 = 8227, 8227 +
            // 597 = 8824, and 8824 + 996 = 9820, where the page render delegate's first slice
            // begins. The path prefix is written between each pair.
            this.WriteUTF8ResourceString(__w, 7229, 404, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 7633, 594, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 8227, 597, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 8824, 996, true);
        }
        
        /// <summary>
        /// Sets page-wide options and adds the seven forms as the page's children. The order of the
        /// calls fixes their indexes: 0 agent exclusion, 1 exclusion, 2 zone, 3 schedule type, 4
        /// shown relations, 5 deadline, 6 SLA. Finally it installs the page render delegate.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(configuration_helpdesksetup_helpdesksetupactions_aspx @__ctrl) {
            System.Web.UI.HtmlControls.HtmlForm __ctrl1;
            System.Web.UI.HtmlControls.HtmlForm __ctrl2;
            System.Web.UI.HtmlControls.HtmlForm __ctrl3;
            System.Web.UI.HtmlControls.HtmlForm __ctrl4;
            System.Web.UI.HtmlControls.HtmlForm __ctrl5;
            System.Web.UI.HtmlControls.HtmlForm __ctrl6;
            System.Web.UI.HtmlControls.HtmlForm __ctrl7;
            // The response is sent as UTF-8, and both view state and event validation are off for
            // the whole page.
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            // InitializeCulture runs before any control is built, so culture settings are in place
            // for everything created after it.
            this.InitializeCulture();
            // Every form is built on each request, even though at most one is rendered. The
            // database work sits in the render delegates, so building all seven stays cheap.
            __ctrl1 = this.__BuildControlForm1();
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            __parser.AddParsedSubObject(__ctrl1);
            __ctrl2 = this.__BuildControlfrmaddexclusion();
            __parser.AddParsedSubObject(__ctrl2);
            __ctrl3 = this.__BuildControlForm2();
            __parser.AddParsedSubObject(__ctrl3);
            __ctrl4 = this.__BuildControlfrmaddscheduletype();
            __parser.AddParsedSubObject(__ctrl4);
            __ctrl5 = this.__BuildControladdshownrelationfrm();
            __parser.AddParsedSubObject(__ctrl5);
            __ctrl6 = this.__BuildControlForm3();
            __parser.AddParsedSubObject(__ctrl6);
            __ctrl7 = this.__BuildControladdslafrm();
            __parser.AddParsedSubObject(__ctrl7);
            // From here on, the page's output comes only from __Render__control1 and not from
            // automatic child rendering.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        /// <summary>
        /// Chooses the output from Request["action"]. Every branch also needs IsPostBack to be
        /// false, so a postback, or an action that no branch names, writes nothing. Each form
        /// branch writes its resource slice and its one child, then returns, so at most one form
        /// appears.
        /// </summary>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            if (((this.IsPostBack != true) 
                        && (Request["action"] == "addagentexclusion"))) {
                // Writes the slice from 9820 with length 2552. It ends at 12372, where the next
                // branch's slice starts.
                this.WriteUTF8ResourceString(__w, 9820, 2552, true);
                // Child 0 is Form1, the agent exclusion form.
                parameterContainer.Controls[0].RenderControl(__w);
                __w.Write("\r\n");
                return;
            }
            if (((this.IsPostBack != true) 
                        && (Request["action"] == "addexclusion"))) {
                // Writes the slice from 12372 with length 1978, ending at 14350, then child 1, the
                // exclusion form.
                this.WriteUTF8ResourceString(__w, 12372, 1978, true);
                parameterContainer.Controls[1].RenderControl(__w);
                __w.Write("\r\n");
                return;
            }
            if (((this.IsPostBack != true) 
                        && (Request["action"] == "addzone"))) {
                // Writes the slice from 14350 with length 942, ending at 15292, then child 2, the
                // zone form with its schedule rows.
                this.WriteUTF8ResourceString(__w, 14350, 942, true);
                parameterContainer.Controls[2].RenderControl(__w);
                __w.Write("\r\n");
                return;
            }
            if (((Request["action"] == "addscheduletype") 
                        && (this.IsPostBack != true))) {
                // Writes the slice from 15292 with length 999, ending at 16291, then child 3, the
                // schedule-type form.
                this.WriteUTF8ResourceString(__w, 15292, 999, true);
                parameterContainer.Controls[3].RenderControl(__w);
                __w.Write("    \r\n");
                return;
            }
            if (((Request["action"] == "addshownrelations") 
                        && (this.IsPostBack != true))) {
                // Writes the slice from 16291 with length 3317, ending at 19608, then child 4, the
                // shown-relations form.
                this.WriteUTF8ResourceString(__w, 16291, 3317, true);
                parameterContainer.Controls[4].RenderControl(__w);
                __w.Write("    \r\n");
                return;
            }
            // The deadline branch writes an inline script that points the #previmg source at
            // helpdesk/icons/ plus the selected file name whenever #image changes. It then renders
            // child 5, Form3. The prefix is written into the script as a string literal.
            if (((Request["action"] == "adddeadline") && (this.IsPostBack != true))) {
                __w.Write("\r\n\r\n<script type=\"text/javascript\">\r\n    $(document).on('change', \'#image\', function () {\r\n        $(\'#previmg\').attr(\'src\', \'");
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("helpdesk/icons/\' + $(this).val());\r\n    });\r\n</script>\r\n\r\n");
                parameterContainer.Controls[5].RenderControl(__w);
                __w.Write("    \r\n");
                return;
            }
            if (((Request["action"] == "addsla") && (this.IsPostBack != true))) {
                // Writes the slice from 19608 with length 3939, then the path prefix inside the
                // script text that follows. The later slices start at 23547, 23892, 25076 and
                // 26130, each leaving room for prefix writes between them.
                this.WriteUTF8ResourceString(__w, 19608, 3939, true);
                __w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(__w, 23547, 345, true);
                __w.Write(GARTATRO.General.PathPrefix());
                // This literal is part of a JavaScript string that builds a user row from
                // ret.AddedRows[i][1] and [2]. Each C# "\\/" comes out as "\/", which the script
                // reads as "/" while no literal "</" appears inside the script block.
                __w.Write("images/user.png\" width=\"16\" height=\"16\"\\/><\\/td><td>\' + ret.AddedRows[i][1] + \' (\' + ret.AddedRows[i][2] + \')<\\/td><td><a href=\"#\" class=\"delslaclient\"><img alt=\"\" src=\"");
                __w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(__w, 23892, 1184, true);
                __w.Write(GARTATRO.General.PathPrefix());
                // The same pattern builds a company row whose text input name carries the running
                // counter maxcomp. The department row below uses maxdep in the same way.
                __w.Write("images/domain.gif\" width=\"16\" height=\"16\"\\/><\\/td><td><input type=\"text\" class=\"required\" id=\"slacompanies' + maxcomp + '\" name=\"slacompanies' + maxcomp + '\"/><\\/td><td><a href=\"#\" class=\"delslacompany\"><img alt=\"\" src=\"");
                __w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(__w, 25076, 1054, true);
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("images/company.png\" width=\"16\" height=\"16\"\\/><\\/td><td><input type=\"text\" class=\"required\" id=\"sladeps' + maxdep + '\" name=\"sladeps' + maxdep + '\"/><\\/td><td><a href=\"#\" class=\"delsladep\"><img alt=\"\" src=\"");
                __w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(__w, 26130, 617, true);
                // Child 6 is the SLA form, rendered after all of its scripts.
                parameterContainer.Controls[6].RenderControl(__w);
                __w.Write("    \r\n");
                return;
            }
            // Writes a standalone SLA targets form for the SLA whose id is in Request["id"].
            // Checkbox ids are made unique per SLA, and the SLA's stored choices come back
            // checked. It is plain markup, not a server control, and returns when done.
            if (((Request["action"] == "getslatargets") && (this.IsPostBack != true))) {
                __w.Write("\r\n    <img width=\"65\" height=\"70\" style=\"position: absolute; top: -15px; right: 0px; z-index: 10;\" src=\"");
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("images/dragdrop.png\">\r\n    <form></form>\r\n    <form id=\"getslatargetsfrm");
                // The id from the query string is HTML-encoded wherever it goes into the markup,
                // here as part of the form id and in data-slaid.
                __w.Write(System.Web.HttpUtility.HtmlEncode(Request["id"]));
                __w.Write("\" data-slaid=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(Request["id"]));
                __w.Write("\" class=\"frmConfigPopup getslatargetsfrm\" method=\"post\" enctype=\"multipart/form-data\" style=\"width: 800px; border: 2px solid #CCCCCC; height: auto; top: 15px; padding-left: 10px; padding-bottom: 10px;\"> \r\n        ");
                // Every lookup for this SLA binds Request["id"] to the @slaid parameter instead of
                // joining it into the SQL text.
                System.Data.DataTable dtslatt = GARTATRO.DB.ExecuteDataset("SELECT tickettypeid FROM htblslatickettypes WHERE slaid = @slaid", GARTATRO.DB.NewDBParameter("@slaid",Request["id"]));
                // Takes the first column of each row as a string, so the membership checks below
                // compare string forms of the ids.
                System.Collections.Generic.List<string> ttypes = 
                    System.Data.DataTableExtensions.AsEnumerable(dtslatt).Select(x => x[0].ToString()).ToList();
                System.Data.DataTable dtslap = GARTATRO.DB.ExecuteDataset("SELECT priority FROM htblslapriorities WHERE slaid = @slaid", GARTATRO.DB.NewDBParameter("@slaid",Request["id"]));
                System.Collections.Generic.List<string> prios =  
                    System.Data.DataTableExtensions.AsEnumerable(dtslap).Select(x => x[0].ToString()).ToList();
                System.Data.DataTable dtslas = GARTATRO.DB.ExecuteDataset("SELECT sourceid FROM htblslasource WHERE slaid = @slaid", GARTATRO.DB.NewDBParameter("@slaid",Request["id"]));
                System.Collections.Generic.List<string> sources = 
                    System.Data.DataTableExtensions.AsEnumerable(dtslas).Select(x => x[0].ToString()).ToList();
                // Loads the SLA's users through a join with htblusers, so each row has both name
                // and userid for display.
                System.Data.DataTable users = GARTATRO.DB.ExecuteDataset("SELECT htblusers.name, htblusers.userid FROM htblusers INNER JOIN htblslausers ON htblusers.userid = htblslausers.userid WHERE htblslausers.slaid = @slaid", 
                                                                GARTATRO.DB.NewDBParameter("@slaid",Request["id"]));
                // Companies and departments are kept as tables, because their rows are written
                // back as editable text values rather than used for checks.
                System.Data.DataTable companies = GARTATRO.DB.ExecuteDataset("SELECT company FROM htblslacompanies WHERE slaid = @slaid", GARTATRO.DB.NewDBParameter("@slaid",Request["id"]));
                System.Data.DataTable departments = GARTATRO.DB.ExecuteDataset("SELECT department FROM htblsladepartments WHERE slaid = @slaid", GARTATRO.DB.NewDBParameter("@slaid",Request["id"]));
                __w.Write("\r\n        <dl>\r\n            ");
                // All ticket types are loaded, not just the SLA's, so every type gets a row and
                // the stored ones come back checked.
                System.Data.DataTable ticketTypes = GARTATRO.DB.ExecuteDataset("SELECT tickettypeid, typename, icon FROM htbltickettypes ORDER BY typename");
                // Writes the slice from 26747 with length 311. The SLA id is then appended to the
                // "all types" checkbox id.
                this.WriteUTF8ResourceString(__w, 26747, 311, true);
                __w.Write(System.Web.HttpUtility.HtmlEncode(Request["id"]));
                __w.Write("\" ");
                // The "All ticket types" box is checked when the SLA has no ticket type rows. The
                // priority and source sections below follow the same rule with their own tables.
                if (dtslatt.Rows.Count == 0) {
                    __w.Write("checked=\"checked\"");
                }
                __w.Write("/></td>\r\n                        <td><label for=\"allslatypes");
                __w.Write(System.Web.HttpUtility.HtmlEncode(Request["id"]));
                __w.Write("\" style=\"margin-bottom: 10px; margin-top: 2px;\">All ticket types</label></td>\r\n                    </tr>\r\n                    ");
                foreach (System.Data.DataRow type in ticketTypes.Rows) {
                    __w.Write("\r\n                        <tr>\r\n                            <td class=\"lock\"><input type=\"checkbox\" id=\"slatype");
                    // The object id and the query id join as strings: ticket type 3 with id "12"
                    // gives slatype312. The label's for attribute builds the same string.
                    __w.Write(System.Web.HttpUtility.HtmlEncode(type["tickettypeid"] + Request["id"]));
                    __w.Write("\" class=\"slatype\" data-id=\"");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(type["tickettypeid"]));
                    __w.Write("\" ");
                    // A type is checked when its id string appears in ttypes. If ttypes holds "3"
                    // and "5", only the rows for types 3 and 5 are checked.
                    if (ttypes.IndexOf(type["tickettypeid"].ToString()) > -1) { 
                        __w.Write("checked=\"checked\"");
                    }
                    __w.Write("/></td>\r\n                            <td><label title=\"");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(type["typename"]));
                    __w.Write("\" for=\"slatype");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(type["tickettypeid"] + Request["id"]));
                    __w.Write("\" style=\"color: ");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Controllers.CacheController.GetItemFromCache(GARTATRO.Enums.CacheItem.TicketType, GARTATRO.Enums.TranslationAttribute.Color, type["tickettypeid"].ToString())));
                    __w.Write("; margin-top: 2px;\"><img alt=\"\" src=\"");
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("helpdesk/icons/");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(type["icon"]));
                    __w.Write("\" height=\"16\" width=\"16\" align=\"absbottom\"/><span>&nbsp;");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(type["typename"]));
                    __w.Write("</span></label></td>\r\n                        </tr>   \r\n                    ");
                }
                __w.Write("\r\n                </table>\r\n            </dd>\r\n        </dl>\r\n        <dl>\r\n            ");
                System.Data.DataTable dtp = GARTATRO.DB.ExecuteDataset("SELECT priority, name, color FROM htblpriorities ORDER BY sortorder");
                // Writes the slice from 27058 with length 323, opening the priorities section. Its
                // "all" checkbox follows the same empty-table rule.
                this.WriteUTF8ResourceString(__w, 27058, 323, true);
                __w.Write(System.Web.HttpUtility.HtmlEncode(Request["id"]));
                __w.Write("\" ");
                if (dtslap.Rows.Count == 0) {
                    __w.Write("checked=\"checked\"");
                }
                __w.Write("/></td>\r\n                        <td><label for=\"allslapriorities");
                __w.Write(System.Web.HttpUtility.HtmlEncode(Request["id"]));
                __w.Write("\" style=\"margin-bottom: 10px; margin-top: 2px;\">All ticket priorities</label></td>\r\n                    </tr>\r\n                    ");
                // Priority rows follow the sortorder of the query, and each id joins the priority
                // value with the SLA id.
                foreach (System.Data.DataRow prio in dtp.Rows) {
                    __w.Write("\r\n                        <tr>\r\n                            <td class=\"lock\"><input type=\"checkbox\" id=\"slaprio");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(prio["priority"] + Request["id"]));
                    __w.Write("\" class=\"slaprio\" data-id=\"");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(prio["priority"]));
                    __w.Write("\" ");
                    // A priority is checked when its value, as a string, is in prios.
                    if (prios.IndexOf(prio["priority"].ToString()) > -1) { 
                        __w.Write("checked=\"checked\"");
                    }
                    __w.Write("/></td>\r\n                            <td><label for=\"slaprio");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(prio["priority"] + Request["id"]));
                    __w.Write("\" style=\"color: ");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(prio["color"]));
                    __w.Write(";\"><span style=\"margin-left: 3px;\">");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(prio["name"]));
                    __w.Write("</span></label></td>\r\n                        </tr>   \r\n                    ");
                }
                __w.Write("\r\n                </table>\r\n            </dd>\r\n        </dl>\r\n        <dl>\r\n            ");
                System.Data.DataTable dtz = GARTATRO.DB.ExecuteDataset("SELECT sourceid, name, icon FROM htblsource ORDER BY name");
                // Writes the slice from 27381 with length 313 for the sources section.
                this.WriteUTF8ResourceString(__w, 27381, 313, true);
                __w.Write(System.Web.HttpUtility.HtmlEncode(Request["id"]));
                __w.Write("\" ");
                if (dtslas.Rows.Count == 0) {
                    __w.Write("checked=\"checked\"");
                }
                __w.Write("/></td>\r\n                        <td><label for=\"allslasources");
                __w.Write(System.Web.HttpUtility.HtmlEncode(Request["id"]));
                __w.Write("\" style=\"margin-bottom: 10px; margin-top: 2px;\">All ticket sources</label></td>\r\n                    </tr>\r\n                    ");
                // The loop variable is named zone but holds source rows: sourceid, name and icon.
                foreach (System.Data.DataRow zone in dtz.Rows) {
                    __w.Write("\r\n                        <tr>\r\n                            <td class=\"lock\"><input type=\"checkbox\" id=\"slasource");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(zone["sourceid"] + Request["id"]));
                    __w.Write("\" class=\"slasource\" data-id=\"");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(zone["sourceid"]));
                    __w.Write("\" ");
                    // A source is checked when its id string is in sources.
                    if (sources.IndexOf(zone["sourceid"].ToString()) > -1) { 
                        __w.Write("checked=\"checked\"");
                    }
                    __w.Write("/></td>\r\n                            <td><label for=\"slasource");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(zone["sourceid"] + Request["id"]));
                    __w.Write("\"><img align=\"absbottom\" alt=\"\" src=\"");
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("helpdesk/icons/");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(zone["icon"]));
                    __w.Write("\" width=\"16\" height=\"16\"/><span style=\"margin-left: 3px;\">");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(zone["name"]));
                    __w.Write("</span></label></td>\r\n                        </tr>   \r\n                    ");
                }
                // Writes the slice from 27694 with length 321, then the prefix for the Add user
                // icon.
                this.WriteUTF8ResourceString(__w, 27694, 321, true);
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("images/plus.png\" align=\"absbottom\" width=\"10\" height=\"10\"/>&nbsp;Add user</a>\r\n                <table class=\"slaclientstbl\" style=\"min-width: 160px;\">\r\n                    ");
                // Each stored user row keeps the user id in data-id and ends with a delete link of
                // class delslaclient.
                foreach (DataRow user in users.Rows) {
                    __w.Write("\r\n                        <tr data-id=\"");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(user["userid"]));
                    __w.Write("\"><td><img alt=\"\" src=\"");
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("images/user.png\" width=\"16\" height=\"16\"/></td><td>");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(user["name"]));
                    __w.Write("</td><td><a href=\"#\" class=\"delslaclient\"><img alt=\"\" src=\"");
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a></td></tr> \r\n                    ");
                }
                // Writes the slice from 28015 with length 330 ahead of the Add company link.
                this.WriteUTF8ResourceString(__w, 28015, 330, true);
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("images/plus.png\" align=\"absbottom\" width=\"10\" height=\"10\"/>&nbsp;Add company</a>\r\n                <table id=\"slacompaniestbl\" style=\"min-width: 160px;\">\r\n                    ");
                // Each company becomes a required text input prefilled with the encoded first
                // column, so the values can be edited in place.
                foreach (DataRow company in companies.Rows) {
                    __w.Write("\r\n                        <tr><td><img alt=\"\" src=\"");
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("images/domain.gif\" width=\"16\" height=\"16\"/></td><td class=\"lock\"><input style=\"border: 1px solid #CCCCCC; margin: 0px;\" type=\"text\" class=\"required slacompany\" value=\"");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(company[0]));
                    __w.Write("\"/></td><td><a href=\"#\" class=\"delslacompany\"><img alt=\"\" src=\"");
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a></td></tr> \r\n                    ");
                }
                // Writes the slice from 28345 with length 324 ahead of the Add department link.
                this.WriteUTF8ResourceString(__w, 28345, 324, true);
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("images/plus.png\" align=\"absbottom\" width=\"10\" height=\"10\"/>&nbsp;Add department</a>\r\n                <table id=\"sladepstbl\" style=\"min-width: 160px;\">\r\n                    ");
                // Department rows mirror the company rows, using their own classes sladepartment
                // and delsladepartment.
                foreach (DataRow department in departments.Rows) {
                    __w.Write("\r\n                        <tr><td><img alt=\"\" src=\"");
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("images/company.png\" width=\"16\" height=\"16\"/></td><td class=\"lock\"><input style=\"border: 1px solid #CCCCCC; margin: 0px;\" type=\"text\" class=\"required sladepartment\" value=\"");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(department[0]));
                    __w.Write("\"/></td><td><a href=\"#\" class=\"delsladepartment\"><img alt=\"\" src=\"");
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a></td></tr> \r\n                    ");
                }
                // Closes the standalone form, and the return leaves the remaining branch
                // unchecked.
                __w.Write("  \r\n                </table>\r\n            </dd>\r\n        </dl>\r\n    </form>\r\n");
                return;
            }
            // The last branch writes a box for deleting demo data. Its look depends on
            // Request["config"]. Since no branch follows it, it needs no return.
            if (Request["action"] == "deletedemodatadisplay" && IsPostBack != true) {
                // Writes the slice from 28669 with length 413, then the prefix for the loading
                // image and for the script's post address.
                this.WriteUTF8ResourceString(__w, 28669, 413, true);
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("images/loading.gif\">\');\r\n                    $.post(\'");
                __w.Write(GARTATRO.General.PathPrefix());
                // Writes the slice from 29082 with length 1158. It ends at 30240, where the next
                // slice starts.
                this.WriteUTF8ResourceString(__w, 29082, 1158, true);
                // Only config "1" adds a 600px width and a bottom margin to the box style.
                if ( Request["config"] == "1") { 
                    __w.Write("width:600px;margin-bottom: 10px;");
                }
                __w.Write("background:#ffffd5;padding: 7px 12px 7px ");
                // The left padding is 8px when config is "-1" and 7px for any other value. For
                // example, config "1" gives 7px.
                __w.Write(Request["config"] == "-1" ? "8" : "7");
                __w.Write("px;color:#262626;line-height:20px;border-radius: 3px;\">\r\n        <table>\r\n            <tr>\r\n                ");
                // The lightbulb cell appears only when config is "1".
                if ( Request["config"] == "1") { 
                    __w.Write("\r\n                    <td valign=\"top\"><img style=\"width: 16px; height: 16px;\" alt=\"\" align=\"absbottom\" src=\"");
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("images/lightbulb.png\" /></td>\r\n                ");
                }
                // Writes the slice from 30240 with length 362, which ends inside a style value
                // that the next write completes.
                this.WriteUTF8ResourceString(__w, 30240, 362, true);
                // Completes that pixel value as 21px for config "1" and as 1px otherwise.
                if ( Request["config"] == "1") { 
                    __w.Write("21"); 
                }
                else { 
                    __w.Write("1"); 
                }
                __w.Write("px;\"><img alt=\"\" src=\"");
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("images/layers-delete.png\" align=\"absbottom\" style=\"float: left;\"><span style=\"margin-left:5px; margin-top: 2px; float: left;\">Delete DEMO data</span></a>\r\n        <br class=\"clear\"/>\r\n    </div>\r\n");
            }
        }
        
        /// <summary>
        /// Runs the setup steps in a fixed order. The resource pointer is set before the tree is
        /// built, because CreateResourceBasedLiteralControl reads from it during the build. The
        /// dependencies and request validation are applied afterwards.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Offset 0 means every slice offset used in this class counts from the start of the
            // shared resource.
            this.SetStringResourcePointer(global::ASP.configuration_helpdesksetup_helpdesksetupactions_aspx.@__stringResource, 0);
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.configuration_helpdesksetup_helpdesksetupactions_aspx.@__fileDependencies);
            // Turns on request validation, so the form, query string and cookie values are checked
            // when they are read. This covers Request["action"], Request["id"] and
            // Request["config"] in the render delegate.
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns a fixed constant for the page type rather than a value computed per instance.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -1416836922;
        }
        
        /// <summary>
        /// Passes the request to the base page, which runs the lifecycle. That includes
        /// FrameworkInitialize and finally the page render delegate.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
