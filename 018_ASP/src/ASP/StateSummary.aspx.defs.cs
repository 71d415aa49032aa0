/*
 * Builds and renders the state summary widget page. It holds a settings form with a report
 * selector, state checkboxes whose ticked ids are kept as a comma list in a hidden field, and a
 * table of ticket counts per row group and per state column. The constructor fills static
 * resources once for the type, and FrameworkInitialize then builds the control tree and hooks the
 * two render methods. Rendering writes the page script, then the form, whose render method walks
 * the result, states and allstates tables that the code-behind's Page_Load fills before render.
 * The render methods reach child controls by index, so their order in the tree is part of the
 * contract.
 */
using System.Collections.Generic;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System;

namespace ASP {
    
    /// <summary>
    /// Page class for ~/Widgets/StateSummary.aspx. It inherits the code-behind's fields and
    /// Page_Load, and adds control building and rendering on top of them.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class widgets_statesummary_aspx : global::Widgets_StateSummary, IHttpHandler {
        
        /// <summary>
        /// Raised by the first constructor run. Until then the static resource and dependency
        /// fields below are unset, and all three are shared by every instance of the page.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// The string resource is read once in the constructor and attached to each instance in
        /// FrameworkInitialize. WriteUTF8ResourceString writes slices of it by offset and length.
        /// </summary>
        private static object @__stringResource;

        /// <summary>
        /// Wrapped dependency list for the page markup and its code file. It is built once and
        /// added to each instance in FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public widgets_statesummary_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/Widgets/StateSummary.aspx";
            if ((global::ASP.widgets_statesummary_aspx.@__initialized == false)) {
                global::ASP.widgets_statesummary_aspx.@__stringResource = this.ReadStringResource();
                dependencies = new string[2];
                dependencies[0] = "~/Widgets/StateSummary.aspx";
                dependencies[1] = "~/Widgets/StateSummary.aspx.cs";
                global::ASP.widgets_statesummary_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.widgets_statesummary_aspx.@__initialized = true;
            }
            this.Server.ScriptTimeout = 30000000;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.DropDownList @__BuildControlreport() {
            System.Web.UI.WebControls.DropDownList @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.DropDownList();
            this.report = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "report";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Button @__BuildControlsave() {
            System.Web.UI.WebControls.Button @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Button();
            this.save = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.CssClass = "widgetssavebutton";
            @__ctrl.ID = "save";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.HiddenField @__BuildControlexcludestates() {
            System.Web.UI.WebControls.HiddenField @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.HiddenField();
            this.excludestates = @__ctrl;
            @__ctrl.ID = "excludestates";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlWidgetForm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.WidgetForm = @__ctrl;
            @__ctrl.ID = "WidgetForm";
            @__ctrl.Target = "frmwidget";
            System.Web.UI.WebControls.DropDownList __ctrl1 = this.@__BuildControlreport();
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            __parser.AddParsedSubObject(__ctrl1);
            System.Web.UI.WebControls.Button __ctrl2 = this.@__BuildControlsave();
            __parser.AddParsedSubObject(__ctrl2);
            System.Web.UI.WebControls.HiddenField __ctrl3 = this.@__BuildControlexcludestates();
            __parser.AddParsedSubObject(__ctrl3);
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderWidgetForm));
            return @__ctrl;
        }
        
        /// <summary>
        /// Render method for the form, where parameterContainer is the form itself. It writes the
        /// hidden settings panel, then the count table: one header per state, one body row per
        /// group of result rows, and a footer of column sums.
        /// </summary>
        private void @__RenderWidgetForm(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n    <div class=\"dragbox-content\"  style=\"padding: 0; overflow: auto;\">\r\n        <div class" +
                    "=\"editpanel\" style=\"display: none\">\r\n            <table border=\"0\" cellspacing=\"" +
                    "2\" cellpadding=\"2\">\r\n              <tr>\r\n                <td>");
            @__w.Write(HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Report")));
            @__w.Write(":</td>\r\n                <td>\r\n                  ");
            // Controls[0] is the report selector, added first in __BuildControlWidgetForm.
            parameterContainer.Controls[0].RenderControl(@__w);
            @__w.Write("\r\n                </td>\r\n              </tr>\r\n              <tr>\r\n                <" +
                    "td valign=\"top\">");
            @__w.Write(HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Excluded states")));
            @__w.Write(":</td>\r\n                <td>\r\n                    <table id=\"");
            @__w.Write(this.TabControlID);
            @__w.Write("stateexcl\">\r\n                        ");
            // Writes one checkbox row per row of allstates. The checkbox ID and the label's for
            // attribute both use stateexcl plus the state id, so a click on the label toggles the
            // box; data-id carries the bare id that the change handler joins into the hidden
            // field.
            foreach(System.Data.DataRow r in allstates.Rows) {
                @__w.Write("\r\n                            <tr>\r\n                                <td><input type" +
                        "=\"checkbox\" ID=\"stateexcl");
                @__w.Write(r["ticketstateid"]);
                @__w.Write("\" data-id=\"");
                @__w.Write(r["ticketstateid"]);
                @__w.Write("\"/></td>\r\n                                <td><label class=\"ticketstate\" style=\"");
                @__w.Write(GARTATRO.WS.HelpdeskActions.GetTicketStateStyle(r["ticketstateid"].ToString()));
                @__w.Write("\" for=\"stateexcl");
                @__w.Write(r["ticketstateid"]);
                @__w.Write("\">");
                @__w.Write(GARTATRO.Controllers.CacheController.GetItemFromCache(GARTATRO.Enums.CacheItem.TICKETSTATE, GARTATRO.Enums.TranslationAttribute.NAME, r["ticketstateid"].ToString(), null));
                @__w.Write("</label></td>\r\n                            </tr>\r\n                        ");
            }
            @__w.Write("\r\n                    </table>\r\n                </td>\r\n              </tr>\r\n     " +
                    "         <tr>\r\n                <td>&nbsp;</td>\r\n                <td>\r\n    " +
                    "              ");
            // Controls[1] is the save button.
            parameterContainer.Controls[1].RenderControl(@__w);
            @__w.Write("      \r\n                </td>\r\n              </tr>\r\n            </table>\r\n   " +
                    "         <div id=\"");
            @__w.Write(this.TabControlID);
            @__w.Write("stateexclude\">");
            // Controls[2] is the hidden excludestates field. Wrapping it in a div with a known id
            // lets the script find it as that div's input.
            parameterContainer.Controls[2].RenderControl(@__w);
            @__w.Write("</div>\r\n            \r\n        </div>\r\n        <table id=\"statetbl");
            @__w.Write(this.TabControlID);
            @__w.Write("\" class=\"configtable\" style=\"margin-left: 15px; margin-bottom: 10px; margin-t" +
                    "op: 15px; border-collapse: collapse;\">\r\n            <thead>\r\n                <t" +
                    "r>\r\n                    <th>&nbsp;</th>\r\n                    ");
            
            // Each row of states becomes one column header, and stateids keeps the same order.
            // Later count cells and the sumtotal entries therefore line up with these headers by
            // index.
            List<string> stateids = new List<string>();
            foreach(System.Data.DataRow srow in states.Rows) {
                stateids.Add(srow["ticketstateid"].ToString());
                
                @__w.Write("\r\n                        <th style=\"white-space: nowrap; background-color: ");
                // The header cell's background comes straight from the state's color column, and
                // its text is forced to white.
                @__w.Write(srow["color"]);
                @__w.Write("; background-image: none; color: #ffffff; padding: 2px 5px;filter:none\"><a " +
                        "style=\"color: #ffffff;\" href=\"/helpdesk/Tickets.aspx?tst=");
                @__w.Write(srow["ticketstateid"]);
                @__w.Write("\">");
                @__w.Write(GARTATRO.Controllers.CacheController.GetItemFromCache(GARTATRO.Enums.CacheItem.TICKETSTATE, GARTATRO.Enums.TranslationAttribute.NAME, srow["ticketstateid"].ToString(), null));
                @__w.Write("</a></th>\r\n                    ");
                
            }
            
            @__w.Write("\r\n                    <th style=\"padding: 2px 5px;\">");
            @__w.Write(HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Total")));
            @__w.Write("</th>\r\n                </tr>\r\n            </thead>\r\n            <tbody>\r\n   " +
                    "         ");
            
                // i is used only by the footer loop. sumtotal holds one running column total per
                // state, all starting at zero.
                int i = 0;
                List<int> sumtotal = new List<int>();
                for (int c = 0; c < stateids.Count; c++)
                    sumtotal.Add(0);
                
                // Row-walk state: countcol is how many state cells the open table row already has,
                // and rowtotal is the sum written in its last cell. id and type are the query
                // value and key for that row's links; type stays uid unless a report case changes
                // it.
                int countcol = 0;
                int rowtotal = 0;
                string id = "0";
                string type = "uid";
                
                // Rows of result must arrive grouped by uname, and within a group in the same
                // order as the columns. For example, with columns A, B, C and group rows (A, 3)
                // then (C, 2): the first row writes 3 and sets countcol to 1; the second writes 0
                // for B and 2 for C, leaving countcol at 3 and rowtotal at 5, which the next group
                // start or the block after the loop writes as the row total.
                for (int r = 0; r < result.Rows.Count; r++)
                {

                    // A new group starts at the first row or when uname changes. The previous
                    // group's row is closed first, using its id and type before the switch below
                    // overwrites them.
                    if (r == 0 || result.Rows[r]["uname"].ToString() != result.Rows[(r - 1)]["uname"].ToString())
                    {
                        // Pads the previous row with zero cells for the columns it never matched.
                        // This is skipped for the first row, since no row is open yet.
                        while (r != 0 && countcol < stateids.Count)
                        {
                            
            @__w.Write("\r\n                        <td class=\"stateamount\">0</td>\r\n                        ");
                            countcol++;
                        }
                        
                        // Closes the previous row with its total cell, linking to the ticket list
                        // filtered by that row's type and id.
                        if (r != 0)
                        {
                            
            @__w.Write("\r\n                            <td class=\"stateamount\" style=\"border-left: 2px so" +
                                    "lid #B6B6B6; color: #5555aa;\">\r\n                                <a s" +
                                    "tyle=\"color: #5555aa;\" href=\"");
                            @__w.Write(GARTATRO.General.PathPrefix());
                            @__w.Write("helpdesk/Tickets.aspx?");
                            @__w.Write(type);
                            @__w.Write("=");
                            @__w.Write(id);
                            @__w.Write("\">");
                            @__w.Write(rowtotal);
                            @__w.Write("</a>\r\n                            </td>\r\n                        </tr>\r\n  " +
                                    "                  ");
                        }
                        // Reset for the new row before its label cell is written.
                        rowtotal = 0;
                        countcol = 0;
                        
            @__w.Write("\r\n                    <tr>\r\n                        <td>\r\n                   " +
                                "         <table style=\"*width: 100px; *min-width: 100px;\">\r\n        " +
                                "                        <tr>\r\n                                    ");
                        
                        // The report value picks the row label: 1 agent, 2 priority, 3 ticket
                        // type, 4 source. Each case sets id, and cases 2 to 4 also set type, for
                        // this row's links; any other value writes an empty label cell and keeps
                        // the old id and type.
                        switch (report.SelectedValue)
                        {
                            case "1":
                                // An empty username gets the Unassigned label and id 0.
                                if (result.Rows[r]["username"].ToString() == "")
                                {
                                    
            @__w.Write("\r\n                                                    <td style=\"border: none;\">&nbsp;</td>\r\n                                                    <td style=\"border: none;\">");
                                    @__w.Write(GARTATRO.Tr.Do("Unassigned"));
                                    @__w.Write("</td>\r\n                                                ");
                                    id = "0";
                                }
                                else
                                {
                                    
            @__w.Write("\r\n                                                    <td style=\"border: none;\"><img src=\"");
                                    @__w.Write(GARTATRO.General.PathPrefix());
                                    @__w.Write("Thumbnail.aspx?user=");
                                    @__w.Write(HttpUtility.UrlEncode(result.Rows[r]["username"].ToString()));
                                    @__w.Write("&amp;domain=");
                                    @__w.Write(HttpUtility.UrlEncode(result.Rows[r]["userdomain"].ToString()));
                                    @__w.Write("&amp;size=20");
                                    // The key into the application's thumbnail version map is the
                                    // domain and user name joined by a backslash. When the map
                                    // holds that key, an imageversion parameter with its value is
                                    // written.
                                    if (Application["UserThumbnailVersions"] != null && ((Dictionary<string, int>)Application["UserThumbnailVersions"]).ContainsKey((result.Rows[r]["userdomain"] + "\\" + result.Rows[r]["username"]))) Response.Write("&imageversion=" + ((Dictionary<string, int>)Application["UserThumbnailVersions"])[(result.Rows[r]["userdomain"] + "\\" + result.Rows[r]["username"])]);
                                    @__w.Write("\" alt=\"\" width=\"20\" height=\"20\" align=\"absbottom\"/></td>\r\n                                                    <td style=\"border: none;\">\r\n                                                        ");
                                    // A link to the user page is written only when the current
                                    // user has the CLIENT permission and the row is not the pair
                                    // of user Unauthenticated with domain ".."; both values must
                                    // match for the row to be excluded. Otherwise the name becomes
                                    // a span whose popup key is the user id.
                                    if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.CLIENT) && (result.Rows[r]["username"].ToString() != "Unauthenticated" || result.Rows[r]["userdomain"].ToString() != ".."))
                                    {
                                            
            @__w.Write("\r\n                                                            <a class=\"popup clientname\" rel=\"u||");
                                        @__w.Write(HttpUtility.HtmlEncode(result.Rows[r]["userdomain"].ToString()));
                                        @__w.Write("||");
                                        @__w.Write(HttpUtility.HtmlEncode(result.Rows[r]["username"].ToString()));
                                        @__w.Write("\" style=\"color: #0084B4;\" href=\"");
                                        @__w.Write(GARTATRO.General.PathPrefix());
                                        @__w.Write("user.aspx?username=");
                                        @__w.Write(HttpUtility.UrlEncode(result.Rows[r]["username"].ToString()));
                                        @__w.Write("&amp;userdomain=");
                                        @__w.Write(HttpUtility.UrlEncode(result.Rows[r]["userdomain"].ToString()));
                                        @__w.Write("\">");
                                        @__w.Write(HttpUtility.HtmlEncode(result.Rows[r]["uname"].ToString()));
                                        @__w.Write("</a>\r\n                                                        ");
                                    }
                                    else
                                    {
                                    
            @__w.Write("\r\n                                                            <span class=\"popup\" href=\"#\" rel=\"hdu||");
                                        @__w.Write(HttpUtility.HtmlEncode(result.Rows[r]["userid"].ToString()));
                                        @__w.Write("\" style=\"font-weight: bold; cursor: pointer; margin-left: 10px; white-space: nowrap;\">");
                                        @__w.Write(HttpUtility.HtmlEncode(result.Rows[r]["uname"].ToString()));
                                        @__w.Write("</span>\r\n                                                        ");
                                    }
                                    
            @__w.Write("\r\n                                                    </td>\r\n                                                ");
                                    // The agent's user id becomes the row's link value, and type
                                    // stays uid.
                                    id = result.Rows[r]["userid"].ToString();
                                }
                                break;
                            // Priority rows take their label color from the row's color column and
                            // their name from the priority cache entry, and their links filter by
                            // prio.
                            case "2":
                                
            @__w.Write("\r\n                                                <td style=\"border: none;\">\r\n                                                    <img alt=\"\" src=\"");
                                @__w.Write(GARTATRO.General.PathPrefix());
                                @__w.Write("images/bar.png\"/>\r\n                                                </td>\r\n                                                <td style=\"border: none;\">\r\n                                                    <span style=\"float: left;\"><a style=\"color: ");
                                @__w.Write(result.Rows[r]["color"]);
                                @__w.Write("; font-weight: bold;\" href=\"");
                                @__w.Write(GARTATRO.General.PathPrefix());
                                @__w.Write("helpdesk/Tickets.aspx?prio=");
                                @__w.Write(result.Rows[r]["priority"].ToString());
                                @__w.Write("\">");
                                @__w.Write(GARTATRO.Controllers.CacheController.GetItemFromCache(GARTATRO.Enums.CacheItem.TICKETPRIORITY, GARTATRO.Enums.TranslationAttribute.NAME, result.Rows[r]["priority"].ToString(), null));
                                @__w.Write("</a></span>\r\n                                                </td>\r\n                                            ");
                                id = result.Rows[r]["priority"].ToString();
                                type = "prio";
                                break;
                            // Ticket type rows take the icon from the row and the color and name
                            // from the ticket type cache entries, and their links filter by type.
                            case "3":
                                
            @__w.Write("\r\n                                                <td style=\"border: none;\">\r\n                                                    <img alt=\"\" src=\"");
                                @__w.Write(GARTATRO.General.PathPrefix());
                                @__w.Write("helpdesk/icons/");
                                @__w.Write(result.Rows[r]["icon"]);
                                @__w.Write("\"/>\r\n                                                </td>\r\n                                                <td style=\"border: none;\">\r\n                                                    <span style=\"float: left;\"><a style=\"color: ");
                                @__w.Write(GARTATRO.Controllers.CacheController.GetItemFromCache(GARTATRO.Enums.CacheItem.TICKETTYPE, GARTATRO.Enums.TranslationAttribute.COLOR, result.Rows[r]["tickettypeid"].ToString(), null));
                                @__w.Write("; font-weight: bold;\" href=\"");
                                @__w.Write(GARTATRO.General.PathPrefix());
                                @__w.Write("helpdesk/Tickets.aspx?type=");
                                @__w.Write(result.Rows[r]["tickettypeid"].ToString());
                                @__w.Write("\">");
                                @__w.Write(GARTATRO.Controllers.CacheController.GetItemFromCache(GARTATRO.Enums.CacheItem.TICKETTYPE, GARTATRO.Enums.TranslationAttribute.NAME, result.Rows[r]["tickettypeid"].ToString(), null));
                                @__w.Write("</a></span>\r\n                                                </td>\r\n                                            ");
                                id = result.Rows[r]["tickettypeid"].ToString();
                                type = "type";
                                break;
                            // Source rows get part of their markup from a string resource slice.
                            // Their links filter by src, and the label is uname after Tr.Do,
                            // HTML-encoded.
                            case "4":
                                
            @__w.Write("\r\n                                                <td style=\"border: none;\">\r\n                                                    <img alt=\"\" src=\"");
                                @__w.Write(GARTATRO.General.PathPrefix());
                                @__w.Write("images/");
                                @__w.Write(result.Rows[r]["icon"]);
                                WriteUTF8ResourceString(@__w, 27176, 267, true);
                                @__w.Write(GARTATRO.General.PathPrefix());
                                @__w.Write("helpdesk/Tickets.aspx?src=");
                                @__w.Write(result.Rows[r]["sourceid"].ToString());
                                @__w.Write("\">");
                                @__w.Write(HttpUtility.HtmlEncode(GARTATRO.Tr.Do(result.Rows[r]["uname"].ToString())));
                                @__w.Write("</a></span>\r\n                                                </td>\r\n                                            ");
                                id = result.Rows[r]["sourceid"].ToString();
                                type = "src";
                                break;
                        }
                        
            @__w.Write("\r\n                                </tr>\r\n                            </table>\r\n                        </td>\r\n                ");
                    }
                    
                    // Scans columns from the first unfilled one: each column before the row's
                    // state gets a zero cell, and the matching one gets the count linked to
                    // tickets of that state and row, which stops the loop. If the row's state is
                    // not among the columns, or its column was already passed, every remaining
                    // column gets a zero and the count is neither shown nor summed.
                    for (int c = countcol; c < stateids.Count; c++)
                    {
                        
                        if (result.Rows[r]["ticketstateid"].ToString() == stateids[c])
                        {
                            
            @__w.Write("\r\n                        <td class=\"stateamount\">\r\n                         " +
                                    "   <a style=\"color: #5555aa;\" href=\"");
                            @__w.Write(GARTATRO.General.PathPrefix());
                            @__w.Write("helpdesk/Tickets.aspx?tst=");
                            @__w.Write(result.Rows[r]["ticketstateid"].ToString());
                            @__w.Write("&");
                            @__w.Write(type);
                            @__w.Write("=");
                            @__w.Write(id);
                            @__w.Write("\">");
                            @__w.Write(result.Rows[r]["Total"]);
                            @__w.Write("</a>\r\n                        </td>\r\n                        ");
                            // The Total column must parse as an int. It feeds both the row total
                            // and this column's footer sum, so the two always grow together.
                            rowtotal += int.Parse(result.Rows[r]["Total"].ToString());
                            sumtotal[c] = sumtotal[c] + int.Parse(result.Rows[r]["Total"].ToString());
                            countcol++;
                            break;
                        }
                        else
                        {
                            
            @__w.Write("\r\n                        <td class=\"stateamount\">0</td> \r\n                    ");
                            countcol++;
                        }
                    }
                }
                // The loop closes a row only when the next group starts, so the last group is
                // padded and closed here. With no result rows, no body row is written at all.
                if (result.Rows.Count > 0)
                {
                    while (countcol < stateids.Count)
                    {
                        
            @__w.Write("\r\n                    <td class=\"stateamount\">0</td>\r\n                    ");
                        countcol++;
                    }
                    
            @__w.Write("\r\n                <td class=\"stateamount\" style=\"border-left: 2px solid #B6B6" +
                            "B6; color: #5555aa;\">\r\n                    <a style=\"color: #5555aa;\" " +
                            "href=\"");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("helpdesk/Tickets.aspx?");
                    @__w.Write(type);
                    @__w.Write("=");
                    @__w.Write(id);
                    @__w.Write("\">");
                    @__w.Write(rowtotal);
                    @__w.Write("</a>\r\n                </td>\r\n                </tr>\r\n            ");
                }
                
            @__w.Write("\r\n            <tr style=\"font-weight: bold; border-top: 2px solid #B6B6B6;\">\r\n  " +
                    "              <td>&nbsp;");
            @__w.Write(GARTATRO.Tr.Do("Total"));
            @__w.Write("</td>\r\n                ");
            
                // sumtotal and states.Rows have the same count and order, so i walks states in
                // step to link each column sum to its state. total adds all column sums, which
                // equals the sum of all row totals.
                int total = 0;
                i = 0;
                foreach (int cnt in sumtotal)
                {
                    
            @__w.Write("\r\n                    <td class=\"stateamount\"><a style=\"color: #5555aa;\" hre" +
                            "f=\"/helpdesk/Tickets.aspx?tst=");
                    @__w.Write(states.Rows[i]["ticketstateid"]);
                    @__w.Write("\">");
                    @__w.Write(cnt);
                    @__w.Write("</a></td>\r\n                    ");
                    total += cnt;
                    i++;
                }
                
            @__w.Write("\r\n                <td class=\"stateamount\" style=\"border-left: 2px solid #B6B6B6" +
                        "; color: #5555aa; font-weight: 800;\">\r\n                    <a style=\"color: #55" +
                        "55aa;\" href=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("helpdesk/Tickets.aspx?tsts=");
            // statesstr is filled by the Load call in the code-behind and passed as tsts on the
            // grand total link.
            @__w.Write(statesstr);
            @__w.Write("\">");
            @__w.Write(total);
            @__w.Write("</a>\r\n                </td>\r\n            </tr>\r\n            </tbody>\r\n        " +
                    "</table>\r\n        ");
            @__w.Write(AutoRefresh(50));
            @__w.Write("\r\n    </div>\r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.widgets_statesummary_aspx @__ctrl) {
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            System.Web.UI.HtmlControls.HtmlForm __ctrl1 = this.@__BuildControlWidgetForm();
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            __parser.AddParsedSubObject(__ctrl1);
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Writes no-cache headers with an already expired date, then the page script, then the
        /// form.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            this.Response.CacheControl = "no-cache";
            this.Response.AddHeader("Pragma", "no-cache");
            this.Response.Expires = -1;
            // On load, the script sets the widget title in the top window's WTitle element and
            // ticks each checkbox whose id appears in the hidden field's comma list. On each
            // checkbox change, it rebuilds that list from the data-id of every ticked box.
            @__w.Write("\r\n\r\n<script type=\"text/javascript\">\r\n    $(document).ready(function () {\r\n  " +
                    "      $(\'#WTitle");
            @__w.Write(this.TabControlID);
            @__w.Write("\', window.top.document).text(\"");
            // title is JavaScript-string encoded because it lands inside a quoted script string.
            @__w.Write(HttpUtility.JavaScriptStringEncode(title));
            @__w.Write("\");\r\n        var excluded = $(\'#");
            @__w.Write(this.TabControlID);
            @__w.Write("stateexclude input\').val().split(\',\');\r\n        for (var i = 0; i < excluded.leng" +
                    "th; i++) {\r\n            $(\'#stateexcl\' + excluded[i]).prop(\'checked\', true);\r\n      " +
                    "  }\r\n    });\r\n\r\n    $(document).on(\'change\', \'#");
            @__w.Write(this.TabControlID);
            @__w.Write("stateexcl input\', function () {\r\n        var exclst = \'\';\r\n        $(\'#");
            @__w.Write(this.TabControlID);
            @__w.Write("stateexcl input:checked\').each(function () {\r\n            if (exclst != \'\') exclst" +
                    " += \',\';\r\n            exclst += $(this).attr(\'data-id\');\r\n        });\r\n        $(" +
                    "\'#");
            @__w.Write(this.TabControlID);
            @__w.Write("stateexclude input\').val(exclst);\r\n    });\r\n\r\n    $(document).on(\'click\', \'#statet" +
                    "bl");
            @__w.Write(this.TabControlID);
            // A click on a body row of the count table removes statebluebg when the row already
            // has it. The other branch continues in the string resource slice written next.
            @__w.Write(" tbody tr\', function () {\r\n        if ($(this).hasClass(\'statebluebg\')) $(this).rem" +
                    "oveClass(\'statebluebg\');\r\n        else {\r\n            $(\'#statetbl");
            @__w.Write(this.TabControlID);
            WriteUTF8ResourceString(@__w, 27443, 365, true);
            // Controls[0] here is the form added by __BuildControlTree.
            parameterContainer.Controls[0].RenderControl(@__w);
            @__w.Write("\r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::ASP.widgets_statesummary_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.widgets_statesummary_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -2142506838;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
