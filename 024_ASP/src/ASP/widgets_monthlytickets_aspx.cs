/*
 * Builds a monthly ticket-count widget: a hidden edit panel holding a report-type list, a year
 * list and a save button inside a form that targets frmwidget, followed by a table of counts per
 * element and month. The constructor caches the string resource and dependency list once per type.
 * FrameworkInitialize builds the form with its three controls in a fixed order and sets
 * __Render__control1 as the page's render delegate. That delegate writes the script for the title
 * and row highlighting, then renders the form. The form's own delegate, __RenderWidgetForm, reads
 * the inherited data, year, elementtype and TabControlID members to write the table. Rows in data
 * must be grouped by elementid and ascending by month within each group.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ASP
{
    /// <summary>
    /// Monthly tickets widget: one row per priority, ticket type or source with a ticket count per
    /// month of the chosen year, a row total, and a bottom row of month totals.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class widgets_monthlytickets_aspx : global::Widgets_MonthlyTickets, System.Web.IHttpHandler
    {
        /// <summary>
        /// Shared by all instances and set once the resource and dependency list below have been
        /// loaded, so later constructions skip those reads.
        /// </summary>
        static bool __initialized;
        
        static object __stringResource;
        
        static object __fileDependencies;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public widgets_monthlytickets_aspx()
        {
            this.AppRelativeVirtualPath = "~/Widgets/MonthlyTickets.aspx";
            if ((__initialized == false))
            {
                __stringResource = this.ReadStringResource();
                __fileDependencies = this.GetWrappedFileDependencies(new string[] {
                            "~/Widgets/MonthlyTickets.aspx",
                            "~/Widgets/MonthlyTickets.aspx.cs"});
                __initialized = true;
            }
            // Assigned again on every construction; the value is in seconds.
            this.Server.ScriptTimeout = 30000000;
        }
        
        /// <summary>
        /// Creates the report-type list and stores it in monthwidgettype, whose SelectedValue
        /// chooses the row labels in __RenderWidgetForm. No items are added to it here.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.DropDownList __BuildControlmonthwidgettype()
        {
            System.Web.UI.WebControls.DropDownList @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.DropDownList();
            this.monthwidgettype = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "monthwidgettype";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the year list. Its SelectedValue is written only into the year-total link at the
        /// bottom of the table; every other link uses the year field.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.DropDownList __BuildControlmonthwidgetyear()
        {
            System.Web.UI.WebControls.DropDownList @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.DropDownList();
            this.monthwidgetyear = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "monthwidgetyear";
            return @__ctrl;
        }
        
        /// <summary>
        /// Only CssClass and ID are set on the save button; no click handler is attached here.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Button __BuildControlsave()
        {
            System.Web.UI.WebControls.Button @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Button();
            this.save = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.CssClass = "widgetssavebutton";
            @__ctrl.ID = "save";
            return @__ctrl;
        }
        
        /// <summary>
        /// Adds the controls in a fixed order: type list, year list, save button.
        /// __RenderWidgetForm renders them by index 0, 1 and 2, so changing this order changes
        /// which control appears in which row of the edit panel. The Target attribute sends the
        /// form's submission to the window or frame named frmwidget.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlWidgetForm()
        {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.WidgetForm = @__ctrl;
            @__ctrl.ID = "WidgetForm";
            @__ctrl.Target = "frmwidget";
            System.Web.UI.WebControls.DropDownList __ctrl1 = this.__BuildControlmonthwidgettype();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(__ctrl1);
            System.Web.UI.WebControls.DropDownList __ctrl2 = this.__BuildControlmonthwidgetyear();
            @__parser.AddParsedSubObject(__ctrl2);
            System.Web.UI.WebControls.Button __ctrl3 = this.__BuildControlsave();
            @__parser.AddParsedSubObject(__ctrl3);
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderWidgetForm));
            return @__ctrl;
        }
        
        private void __RenderWidgetForm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer)
        {
            __w.Write("\r\n    <div class=\"dragbox-content\"  style=\"padding: 0;\">\r\n\r\n        <div class=\"editpanel\" style=\"display: none\">\r\n            <table border=\"0\" cellspacing=\"2\" cellpadding=\"2\">\r\n              <tr>\r\n                <td>");
            __w.Write(GARTATRO.Tr.Do("Report", new object[0]));
            __w.Write(":</td>\r\n                <td>\r\n                  ");
            // Index 0 is monthwidgettype, as added in __BuildControlWidgetForm; index 1 is the
            // year list and index 2 the save button.
            parameterContainer.Controls[0].RenderControl(__w);
            __w.Write("\r\n                </td>\r\n              </tr>\r\n              <tr>\r\n                <td valign=\"top\">");
            __w.Write(GARTATRO.Tr.Do("Year", new object[0]));
            __w.Write(":</td>\r\n                <td>\r\n                    ");
            parameterContainer.Controls[1].RenderControl(__w);
            __w.Write("\r\n                </td>\r\n              </tr>\r\n              <tr>\r\n                <td>&nbsp;</td>\r\n                <td>\r\n                  ");
            parameterContainer.Controls[2].RenderControl(__w);
            __w.Write("      \r\n                </td>\r\n              </tr>\r\n            </table>\r\n        </div>\r\n        ");
            // With no rows, only the edit panel and a message are written; the table and its
            // totals are skipped entirely.
            if ((this.data.Rows.Count == 0))
            {
                __w.Write("\r\n            <span style=\"color: red;\">");
                __w.Write(GARTATRO.Tr.Do("No data to display", new object[0]));
                __w.Write(".</span>    \r\n        ");
            }
            else
            {
                __w.Write("\r\n            <div style=\"float: left; overflow-y: auto; overflow-x: auto; width: 100%;\">\r\n                <table id=\"monthlytbl");
                // Suffixing the id with TabControlID makes it match the selector that
                // __Render__control1 writes into its click handler.
                __w.Write(this.TabControlID);
                __w.Write("\" class=\"configtable\" style=\"margin-left: 15px; margin-bottom: 10px; margin-top: 15px; border-collapse: collapse;\">\r\n                    <thead>\r\n                        <tr>\r\n                            <th style=\"padding: 2px 5px;\">");
                __w.Write(GARTATRO.Tr.Do("Type", new object[0]));
                __w.Write("</th>\r\n                            <th style=\"padding: 2px 5px;\">");
                __w.Write(GARTATRO.Tr.Do("Jan", new object[0]));
                __w.Write("</th>\r\n                            <th style=\"padding: 2px 5px;\">");
                __w.Write(GARTATRO.Tr.Do("Feb", new object[0]));
                __w.Write("</th>\r\n                            <th style=\"padding: 2px 5px;\">");
                __w.Write(GARTATRO.Tr.Do("Mar", new object[0]));
                __w.Write("</th>\r\n                            <th style=\"padding: 2px 5px;\">");
                __w.Write(GARTATRO.Tr.Do("Apr", new object[0]));
                __w.Write("</th>\r\n                            <th style=\"padding: 2px 5px;\">");
                __w.Write(GARTATRO.Tr.Do("May", new object[0]));
                __w.Write("</th>\r\n                            <th style=\"padding: 2px 5px;\">");
                __w.Write(GARTATRO.Tr.Do("Jun", new object[0]));
                __w.Write("</th>\r\n                            <th style=\"padding: 2px 5px;\">");
                __w.Write(GARTATRO.Tr.Do("Jul", new object[0]));
                __w.Write("</th>\r\n                            <th style=\"padding: 2px 5px;\">");
                __w.Write(GARTATRO.Tr.Do("Aug", new object[0]));
                __w.Write("</th>\r\n                            <th style=\"padding: 2px 5px;\">");
                __w.Write(GARTATRO.Tr.Do("Sep", new object[0]));
                __w.Write("</th>\r\n                            <th style=\"padding: 2px 5px;\">");
                __w.Write(GARTATRO.Tr.Do("Oct", new object[0]));
                __w.Write("</th>\r\n                            <th style=\"padding: 2px 5px;\">");
                __w.Write(GARTATRO.Tr.Do("Nov", new object[0]));
                __w.Write("</th>\r\n                            <th style=\"padding: 2px 5px;\">");
                __w.Write(GARTATRO.Tr.Do("Dec", new object[0]));
                __w.Write("</th>\r\n                            <th style=\"padding: 2px 5px;\">");
                __w.Write(GARTATRO.Tr.Do("Total", new object[0]));
                __w.Write("</th>\r\n                        </tr>\r\n                    </thead>\r\n                    <tbody>\r\n                        ");
                // State for the row loop. month is the next month column to write, running from 1
                // up to 13 once December is done. total is the running sum for the element row
                // being built, monthTotals holds the per-month sums for the footer, and previousId
                // is that row's elementid. currentYear compares with the server clock and decides
                // whether months after the current one show "/" instead of "0".
                int month = 1;
                int total = 0;
                int[] monthTotals = new int[12];
                bool currentYear = (this.year == System.DateTime.Now.Year);
                string previousId = "0";
                for (int j = 0; (j < 12); j = (j + 1))
                {
                    monthTotals[j] = 0;
                }
                // Each data row is one element's count for one month. A row either continues the
                // current element or starts a new one; when the elementid changes, the previous
                // element's row is padded and closed before the new one opens.
                for (int i = 0; (i < this.data.Rows.Count); i = (i + 1))
                {
                    if (((i != 0) 
                                && (this.data.Rows[i]["elementid"].ToString() != this.data.Rows[(i - 1)]["elementid"].ToString())))
                    {
                        // Pads the previous element's row after its last month m. j runs from m to
                        // 11, writing one cell each for months m+1 to 12, and j >= Now.Month means
                        // month j+1 is in the future. Example: last month 9, current year, now
                        // April: j = 9, 10, 11 write "/" three times. In any other year they write
                        // "0".
                        for (int j = int.Parse(this.data.Rows[(i - 1)]["month"].ToString()); (j < 12); j = (j + 1))
                        {
                            __w.Write("<td class=\"monthamount\">");
                            __w.Write(((currentYear 
                                            && (j >= System.DateTime.Now.Month)) ? "/" : "0"));
                            __w.Write("</td>");
                        }
                        // Row-total cell for the previous element. previousId still holds that
                        // element's id here, because it is only updated after this block.
                        __w.Write("\r\n                                <td class=\"monthamount\" style=\"border-left: 2px solid #B6B6B6; color: #5555aa;\">\r\n                                    <a style=\"color: #5555aa;\" href=\"");
                        __w.Write(GARTATRO.General.PathPrefix());
                        __w.Write("helpdesk/Tickets.aspx?");
                        __w.Write(this.elementtype);
                        __w.Write("=");
                        __w.Write(previousId);
                        __w.Write("&year=");
                        __w.Write(this.year);
                        __w.Write("\">");
                        __w.Write(total);
                        __w.Write("</a>\r\n                                </td>\r\n                                </tr>\r\n                            ");
    
                    }
                    // Starts a new element row. month and total are reset so the zero padding and
                    // the sum begin again at January.
                    if (((i == 0) 
                                || (this.data.Rows[i]["elementid"].ToString() != this.data.Rows[(i - 1)]["elementid"].ToString())))
                    {
                        month = 1;
                        total = 0;
                        __w.Write("\r\n                                <tr>\r\n                                    <td>\r\n                                        <table>\r\n                                            <tr>\r\n                                                ");
                        
    // Report type "3" labels rows by ticket type and "4" by source. Any other value, including an
    // empty one, labels them by priority.
    switch (this.monthwidgettype.SelectedValue) {
        case "3":
        
                        // Ticket-type label: icon from the row's icon column under
                        // helpdesk/icons/, link colour and text from the cache, link filtered by
                        // type=elementid.
                        __w.Write("\r\n                                                            <td style=\"border: none;\"><img style=\"float: left;\" alt=\"\" src=\"");
                        __w.Write(GARTATRO.General.PathPrefix());
                        __w.Write("helpdesk/icons/");
                        __w.Write(HttpUtility.HtmlEncode(this.data.Rows[i]["icon"]));
                        __w.Write("\"/></td>\r\n                                                            <td style=\"border: none;\"><a style=\"color: ");
                        // Colour and name come from the ticket type cache (CacheItem.Status) under
                        // the row's elementid.
                        __w.Write(HttpUtility.HtmlEncode(GARTATRO.Controllers.CacheController.GetItemFromCache(GARTATRO.Enums.CacheItem.Status, GARTATRO.Enums.TranslationAttribute.Color, this.data.Rows[i]["elementid"].ToString(), null)));
                        __w.Write("; font-weight: bold;\" href=\"");
                        __w.Write(GARTATRO.General.PathPrefix());
                        __w.Write("helpdesk/Tickets.aspx?type=");
                        __w.Write(this.data.Rows[i]["elementid"]);
                        __w.Write("\">");
                        __w.Write(HttpUtility.HtmlEncode(GARTATRO.Controllers.CacheController.GetItemFromCache(GARTATRO.Enums.CacheItem.Status, GARTATRO.Enums.TranslationAttribute.Name, this.data.Rows[i]["elementid"].ToString(), null)));
                        __w.Write("</a></td>\r\n                                                           ");
                         break;
    case "4":
        
                        // Source label: icon under images/, a fixed black link colour, and link
                        // text from the row's name column passed through Tr.Do and then
                        // HTML-encoded.
                        __w.Write("\r\n                                                            <td style=\"border: none;\"><img style=\"float: left;\" alt=\"\" src=\"");
                        __w.Write(GARTATRO.General.PathPrefix());
                        __w.Write("images/");
                        __w.Write(HttpUtility.HtmlEncode(this.data.Rows[i]["icon"]));
                        __w.Write("\"/></td>\r\n                                                            <td style=\"border: none;\"><a style=\"color: #000000; font-weight: bold;\" href=\"");
                        __w.Write(GARTATRO.General.PathPrefix());
                        __w.Write("helpdesk/Tickets.aspx?src=");
                        __w.Write(this.data.Rows[i]["elementid"]);
                        __w.Write("\">");
                        __w.Write(HttpUtility.HtmlEncode(GARTATRO.Tr.Do(this.data.Rows[i]["name"].ToString(), new object[0])));
                        __w.Write("</a></td>\r\n                                                           ");
                         break;
    default:
        
                        // Priority label: a fixed bar image, colour and name from the priority
                        // cache, link filtered by prio=elementid.
                        __w.Write("\r\n                                                            <td style=\"border: none;\">\r\n                                                                <img alt=\"\" src=\"");
                        __w.Write(GARTATRO.General.PathPrefix());
                        __w.Write("images/bar.png\"/>\r\n                                                            </td>\r\n                                                            <td style=\"border: none;\"><a style=\"color: ");
                        __w.Write(HttpUtility.HtmlEncode(GARTATRO.Controllers.CacheController.GetItemFromCache(GARTATRO.Enums.CacheItem.Priority, GARTATRO.Enums.TranslationAttribute.Color, this.data.Rows[i]["elementid"].ToString(), null)));
                        __w.Write("; font-weight: bold;\" href=\"");
                        __w.Write(GARTATRO.General.PathPrefix());
                        __w.Write("helpdesk/Tickets.aspx?prio=");
                        __w.Write(this.data.Rows[i]["elementid"]);
                        __w.Write("\">");
                        __w.Write(HttpUtility.HtmlEncode(GARTATRO.Controllers.CacheController.GetItemFromCache(GARTATRO.Enums.CacheItem.Priority, GARTATRO.Enums.TranslationAttribute.Name, this.data.Rows[i]["elementid"].ToString(), null)));
                        __w.Write("</a></td>\r\n                                                            ");
                         break;
    }
                        __w.Write("\r\n                                            </tr>\r\n                                        </table>\r\n                                    </td>\r\n                            ");
    
                    }
                    // Updated before the month cells so that their links carry the current
                    // element's id.
                    previousId = this.data.Rows[i]["elementid"].ToString();
                    // Writes a "0" cell for each month with no data before this row's month.
                    // Example: month = 2 and this row's month is 5 gives cells for Feb, Mar and
                    // Apr. This relies on months ascending within an element; a month not above
                    // the previous one writes no padding.
                    for (; (month < int.Parse(this.data.Rows[i]["month"].ToString())); month = (month + 1))
                    {
                        __w.Write("\r\n                                <td  class=\"monthamount\">0</td>\r\n                            ");
                    }
                    __w.Write("\r\n                            <td class=\"monthamount\">\r\n                                <a style=\"color: #5555aa;\" href=\"");
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("helpdesk/Tickets.aspx?");
                    __w.Write(this.elementtype);
                    __w.Write("=");
                    __w.Write(previousId);
                    __w.Write("&year=");
                    __w.Write(this.year);
                    __w.Write("&month=");
                    // After the padding, month equals this row's month, so the link and the cell
                    // refer to the same month.
                    __w.Write(month);
                    __w.Write("\">");
                    __w.Write(this.data.Rows[i]["total"]);
                    __w.Write("</a>\r\n                            </td>\r\n                            ");
                    // The month value is 1-based, so it is shifted down by one to index
                    // monthTotals. A month outside 1 to 12 throws an index exception, and a
                    // non-numeric month or total makes int.Parse throw.
                    monthTotals[(int.Parse(this.data.Rows[i]["month"].ToString()) - 1)] = (monthTotals[(int.Parse(this.data.Rows[i]["month"].ToString()) - 1)] + int.Parse(this.data.Rows[i]["total"].ToString()));
                    total = (total + int.Parse(this.data.Rows[i]["total"].ToString()));
                    // Advances month so the next padding or closing step starts at the following
                    // month.
                    month = (month + 1);
                }
                // Pads the last element's row out to December. month is incremented before the
                // test, so the cell for month k is checked as k + 1 <= Now.Month + 1. Example:
                // last data month 3, current year, now May: month runs 5, 6, 7 … 13, writing April
                // and May as "0" and June to December as "/".
                while ((month < 13))
                {
                    month = (month + 1);
                    __w.Write("\r\n                            <td class=\"monthamount\">");
                    __w.Write((((currentYear == false) 
                                    || (month <= (System.DateTime.Now.Month + 1))) ? "0" : "/"));
                    __w.Write("</td>\r\n                        ");
                }
                // Closes the last element's row with its total, as the in-loop closing does for
                // earlier elements.
                __w.Write("\r\n                        <td class=\"monthamount\" style=\"border-left: 2px solid #B6B6B6; color: #5555aa;\">\r\n                            <a style=\"color: #5555aa;\" href=\"");
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("helpdesk/Tickets.aspx?");
                __w.Write(this.elementtype);
                __w.Write("=");
                __w.Write(previousId);
                __w.Write("&year=");
                __w.Write(this.year);
                __w.Write("\">");
                __w.Write(total);
                __w.Write("</a>\r\n                        </td>\r\n                        </tr>\r\n                        <tr style=\"font-weight: bold; border-top: 2px solid #B6B6B6;\">\r\n                            <td>&nbsp;");
                __w.Write(GARTATRO.Tr.Do("Total", new object[0]));
                __w.Write("</td>\r\n                            ");
                // Footer row. yearTotal sums all twelve monthTotals, including months shown as
                // "/". Each month cell links by year and month only, across all elements.
                int yearTotal = 0;
                for (int j = 0; (j < 12); j = (j + 1))
                {
                    yearTotal = (yearTotal + monthTotals[j]);
                    __w.Write("\r\n                                <td class=\"monthamount\" style=\"color: #5555aa;\">\r\n                                    ");
                    // In the current year, months after the current one show "/" instead of a
                    // link; other years link all twelve months. Example: in April, j = 4 (May) and
                    // every later month print "/".
                    if (currentYear)
                    {
                        if (((j + 1) 
                                    > System.DateTime.Now.Month))
                        {
                            __w.Write("\r\n                                        /\r\n                                    ");
    
                        }
                        else
                        {
                            __w.Write("\r\n                                        <a style=\"color: #5555aa;\" href=\"");
                            __w.Write(GARTATRO.General.PathPrefix());
                            __w.Write("helpdesk/Tickets.aspx?year=");
                            __w.Write(this.year);
                            __w.Write("&month=");
                            __w.Write((j + 1));
                            __w.Write("\">");
                            __w.Write(monthTotals[j].ToString());
                            __w.Write("</a>\r\n                                    ");
    
                        }
                    }
                    else
                    {
                        __w.Write("\r\n                                        <a style=\"color: #5555aa;\" href=\"");
                        __w.Write(GARTATRO.General.PathPrefix());
                        __w.Write("helpdesk/Tickets.aspx?year=");
                        __w.Write(this.year);
                        __w.Write("&month=");
                        __w.Write((j + 1));
                        __w.Write("\">");
                        __w.Write(monthTotals[j].ToString());
                        __w.Write("</a>\r\n                                    ");
    
                    }
                    __w.Write("\r\n                                </td>\r\n                            ");
    
                }
                // This year-total link takes its year from monthwidgetyear.SelectedValue, not from
                // the year field used by every other link.
                __w.Write("\r\n                            <td class=\"monthamount\" style=\"border-left: 2px solid #B6B6B6; color: #5555aa; font-weight: 800;\">\r\n                                <a style=\"color: #5555aa;\" href=\"");
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("helpdesk/Tickets.aspx?all=1&year=");
                __w.Write(this.monthwidgetyear.SelectedValue);
                __w.Write("\">");
                __w.Write(yearTotal);
                __w.Write("</a>\r\n                            </td>\r\n                        </tr>\r\n                    </tbody>\r\n                </table>\r\n            </div>\r\n        ");
    
            }
            __w.Write("\r\n    </div>\r\n");

        }

        /// <summary>
        /// Adds the form as the page's only parsed child, then sets __Render__control1 to render
        /// the page. View state and event validation are turned off.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(global::ASP.widgets_monthlytickets_aspx __ctrl)
        {
            __ctrl.ResponseEncoding = "utf-8";
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            System.Web.UI.HtmlControls.HtmlForm __ctrl1 = this.__BuildControlWidgetForm();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            @__parser.AddParsedSubObject(__ctrl1);
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        /// <summary>
        /// Writes an inline script, then the form. On document ready, the script sets the text of
        /// the #WTitle element for this TabControlID in the top window's document to the
        /// JavaScript-string-encoded title. It also installs a delegated click handler on this
        /// table's body rows that removes statebluebg from a highlighted row. The rest of the
        /// script text comes from the string resource at the given offset and length.
        /// </summary>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer)
        {
            __w.Write("\r\n\r\n<script type=\"text/javascript\">\r\n    $(document).ready(function () {\r\n        $(\'#WTitle");
            __w.Write(this.TabControlID);
            __w.Write("\', window.top.document).text(\"");
            __w.Write(HttpUtility.JavaScriptStringEncode(Convert.ToString(this.title)));
            __w.Write("\");\r\n    });\r\n    $(document).on(\'click\', \'#monthlytbl");
            __w.Write(this.TabControlID);
            __w.Write(" tbody tr\', function () {\r\n        if ($(this).hasClass(\'statebluebg\')) $(this).removeClass(\'statebluebg\');\r\n        else {\r\n            $(\'#monthlytbl");
            __w.Write(this.TabControlID);
            this.WriteUTF8ResourceString(__w, 30371, 343, true);
            // Controls[0] is the form added in __BuildControlTree, so the edit panel and the table
            // are rendered after the script.
            parameterContainer.Controls[0].RenderControl(__w);
        }
        
        /// <summary>
        /// Same ordering rule: resource pointer set before any render writes from it, control tree
        /// built, dependencies added, then request validation turned on for later reads of request
        /// input.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(__stringResource, 0);
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode()
        {
            return 1976879853;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context)
        {
            base.ProcessRequest(context);
        }
    }
}
