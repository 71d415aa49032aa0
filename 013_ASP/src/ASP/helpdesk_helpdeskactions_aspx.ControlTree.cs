/*
 * Builds and renders several popup forms: one showing a ticket's subject change history, one for
 * editing a note's time worked, a two-list custom field chooser, and a template editor. Each
 * builder creates an HtmlForm, stores it in a page field, sets post and multipart attributes and
 * registers a render method as the form's render delegate. Each render method then writes the form
 * body as literal HTML strings. The render methods read their inputs from the request (id, nid,
 * current) and run parameterized queries while the page renders, not during page events.
 * __BuildControlTree ties the pieces together: it sets page options, calls InitializeCulture,
 * appends thirty-three forms to the page in a fixed order and gives the page its own render
 * delegate.
 */
using System;
using System.IO;
using System.Data;
using System.Web;
using System.Diagnostics;
using System.Globalization;
using GARTATRO;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace ASP
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.IO;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    public partial class helpdesk_helpdeskactions_aspx : global::helpdesk_HelpdeskActions, System.Web.IHttpHandler {
        
        /// <summary>
        /// Runs two queries keyed on Request["id"]. The first gets the recorded earlier subjects,
        /// each with the user who changed it. The second gets the ticket's current subject and its
        /// creator. Each entry pairs one subject with, under "Changed", the subject that replaced
        /// it. When the access check fails, only the leading whitespace is written.
        /// </summary>
        private void __Rendereditsubjecthistoryfrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n\r\n    \r\n   "); 
            // Rows are ordered by changed ascending, and the loop depends on that order: row i+1
            // is always the subject that followed row i.
            System.Data.DataTable subjects = GARTATRO.DB.ExecuteDataset(@"SELECT htblusers.userid, htblusers.name, htblusers.username, htblusers.userdomain, htbloldticketsubjects.subject, htbloldticketsubjects.changed
                                            FROM htbloldticketsubjects INNER JOIN htblusers ON htbloldticketsubjects.userid = htblusers.userid
                                            WHERE htbloldticketsubjects.ticketid = @p1 ORDER BY htbloldticketsubjects.changed ASC", GARTATRO.DB.NewDBParameter("@p1", Request["id"])); 
            // Only row 0 of this result is read, so Request["id"] must name an existing ticket;
            // with no row, Rows[0] throws before any entry is written.
            System.Data.DataTable ticket = GARTATRO.DB.ExecuteDataset(@"SELECT htblticket.subject, htblusers.name, htblusers.username, htblusers.userdomain,htblticket.ticketid FROM htblticket INNER JOIN
                                                    htblusers ON htblusers.userid = htblticket.fromuserid WHERE htblticket.ticketid = @p1", GARTATRO.DB.NewDBParameter("@p1", Request["id"])); 
            // The access check uses the ticketid read back from the database rather than the raw
            // request string; the other arguments are passed as false and nulls.
            if (GARTATRO.Controllers.TicketController.HasTicketAccess(int.Parse(ticket.Rows[0]["ticketid"].ToString()), false, null, null, null)) { 
                // With no stored history the subject was never changed, so one message is written
                // and the method returns before the loop.
                if (subjects.Rows.Count == 0) { 
                    __w.Write("<p style=\"float: left;\">\r\n    "); 
                    __w.Write(GARTATRO.Tr.Do("This subject has not been altered")); 
                    __w.Write(".</p>\r\n"); 
                    return;
            }
                // Example: earlier subjects A then B with current subject C give two entries:
                // "Change 1/2" shows A changed to B, and "Change 2/2" shows B changed to C.
                for (int i = 0; (i < subjects.Rows.Count); i = (i + 1)) { 
                    __w.Write("\r\n        <div class=\"stippel\" style=\"float: left; padding-bottom: 10px;\">\r\n            <p style=\"float: left; font-weight: bold; margin-bottom: 10px;\">\r\n                <img alt=\"\" src=\"");
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("images/user_edit.gif\" align=\"absbottom\" width=\"16\"\r\n                    height=\"16\" />&nbsp;");
                    __w.Write(GARTATRO.Tr.Do("Change"));
                    __w.Write("\r\n                ");
                    // The counter shown is 1-based, while i stays 0-based for row access.
                    __w.Write(System.Web.HttpUtility.HtmlEncode(i + 1));
                    __w.Write("/");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(subjects.Rows.Count));
                    __w.Write("\r\n                ");
                    __w.Write(GARTATRO.Tr.Do("by"));
                    __w.Write("\r\n                ");
                    // Administrators get a link to user.aspx with a popup rel built from domain
                    // and username. The exception is the row whose userdomain is ".." and username
                    // is "Unauthenticated"; that row, like every row seen by non-administrators,
                    // falls through to the span in the else branch.
                    if (GARTATRO.User.Current().IsInRole((GARTATRO.Enums.Permission.Administrator)) && !(subjects.Rows[i]["userdomain"].ToString() == ".." && subjects.Rows[i]["username"].ToString() == "Unauthenticated")) { 
                            __w.Write("\r\n                <a style=\"color: #0084B4;\" class=\"popup\" rel=\"u||");
                            // The same values are attribute-encoded inside rel but URL-encoded in
                            // the href query string, because each context needs its own escaping.
                            __w.Write(System.Web.HttpUtility.HtmlAttributeEncode(subjects.Rows[i]["userdomain"].ToString())); 
                            __w.Write("||");
                            __w.Write(System.Web.HttpUtility.HtmlAttributeEncode(subjects.Rows[i]["username"].ToString())); 
                            __w.Write("\"\r\n                    href=\"");
                            __w.Write(GARTATRO.General.PathPrefix());
                            __w.Write("user.aspx?username=");
                            __w.Write(System.Web.HttpUtility.UrlEncode(subjects.Rows[i]["username"].ToString())); 
                            __w.Write("&userdomain=");
                            __w.Write(System.Web.HttpUtility.UrlEncode(subjects.Rows[i]["userdomain"].ToString())); 
                            __w.Write("\">\r\n                    ");
                            __w.Write(System.Web.HttpUtility.HtmlEncode(subjects.Rows[i]["name"])); 
                            __w.Write("</a>\r\n                ");
                    }else { 
                        // The fallback keys the popup by the numeric userid instead of domain and
                        // username, and it renders a span, so there is no navigation.
                        __w.Write("\r\n                <span style=\"color: #0084B4;\" class=\"popup\" rel=\"hdu||");
                        __w.Write(subjects.Rows[i]["userid"]); 
                        __w.Write("\"\r\n                    href=\"#\">\r\n                    ");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(subjects.Rows[i]["name"])); 
                        __w.Write("</span>\r\n                ");
                }
                    __w.Write(GARTATRO.Tr.Do("on"));
                    __w.Write("\r\n                ");
                    // The changed column is cast straight to DateTime, so it must not be null. The
                    // format string comes from the current user, and the invariant culture keeps
                    // the output independent of the server culture.
                    __w.Write(System.Web.HttpUtility.HtmlEncode(((System.DateTime)(subjects.Rows[i]["changed"])).ToString(GARTATRO.User.Current().DateFormatTime, System.Globalization.CultureInfo.InvariantCulture))); 
                    __w.Write(":</p>\r\n                <br />\r\n                <br class=\"clear\" />\r\n            </p>\r\n            <p style=\"float: left;\">\r\n                ");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(subjects.Rows[i]["subject"])); 
                    __w.Write("\r\n                </div>\r\n                <br />\r\n                <span style=\"font-style: italic;color: gray;\">Changed</span>\r\n                <div style=\"padding: 3px; margin: 15px;overflow-x: auto;max-width: 900px\">\r\n            \r\n                    ");
                    // The newest history row has no successor in the table, so its replacement is
                    // the ticket's current subject from the second query.
                    if ((i == (subjects.Rows.Count - 1))) { 
                        __w.Write(System.Web.HttpUtility.HtmlEncode(ticket.Rows[0]["subject"])); 
                        __w.Write("\r\n                    ");
                    }else { 
                        __w.Write(System.Web.HttpUtility.HtmlEncode(subjects.Rows[(i + 1)]["subject"])); 
                        __w.Write("\r\n                    ");
                }
                    __w.Write("\r\n                </div>\r\n            </div>\r\n        </div>\r\n        <br />\r\n        <br class=\"clear\" />\r\n    ");
            }
        }
}

        #region Edit subject html

        /// <summary>
        /// Stores the new form in editsubjecthistoryfrm before returning it, so the field and the
        /// page tree hold the same instance.
        /// </summary>
        private HtmlForm __BuildControleditsubjecthistoryfrm()
        {
            var __ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.editsubjecthistoryfrm = __ctrl;
            __ctrl.ID = "editsubjecthistoryfrm";
            __ctrl.Method="post";
            // Attributes.Add fills the same attribute collection that the
            // IAttributeAccessor.SetAttribute calls in the other builders fill, so both styles
            // give the same rendered attributes.
            __ctrl.Attributes.Add("class", "frmConfigPopup");
            __ctrl.Enctype="multipart/form-data";
            __ctrl.Attributes.Add("style", "max-width:1165px; min-width:102%;");
            // Once a render delegate is set, ASP.NET calls it with the writer and this form
            // instead of rendering child controls. That is why each __Render method writes the
            // entire form body itself.
            __ctrl.SetRenderMethodDelegate(this.__Rendereditsubjecthistoryfrm);
            return __ctrl;
        }

        #endregion
        
        /// <summary>
        /// Same pattern as the other builders, with position: relative as the only inline style;
        /// the body comes from __Rendersettimeworkedfrm.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlsettimeworkedfrm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            
            this.settimeworkedfrm = @__ctrl;
            
            @__ctrl.ID = "settimeworkedfrm";
            @__ctrl.Method = "post";
            @__ctrl.Enctype = "multipart/form-data";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "position: relative;");
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Rendersettimeworkedfrm));
            return @__ctrl;
        }
        
        /// <summary>
        /// Reads the note named by Request["nid"] and treats its stored timeworked value as
        /// minutes. It splits that value into prefilled days, hours and minutes boxes. When a
        /// positive value already exists, two radio buttons let the user choose between removing it
        /// and entering a new one.
        /// </summary>
        private void __Rendersettimeworkedfrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n        "); 
            // Rows[0][0] is read unconditionally, so nid must match an existing note. A database
            // null turns into an empty string here and then fails to parse below.
            string timeworked = GARTATRO.DB.ExecuteDataset(@"SELECT timeworked FROM htblnotes WHERE noteid = @p1", new System.Data.IDbDataParameter[] {
                        GARTATRO.DB.NewDBParameter("@p1", Request["nid"])}).Rows[0][0].ToString(); 
            double time;
            __w.Write("\r\n        <table style=\"white-space: nowrap; table-layout: fixed;\">\r\n            ");
                // double.TryParse sets time to 0 when parsing fails, so an empty or non-numeric
                // value takes the else branch, and the breakdown below works from 0. A value of
                // exactly 0 also takes the else branch.
                if (double.TryParse(timeworked, out time) && time > 0) {
                    __w.Write("\r\n                <tr>\r\n                    <td><input type=\"radio\" name=\"remove\" id=\"remove1\" value=\"remove1\" style=\"margin-top: 0px;\"/></td>\r\n                    <td><label for=\"remove1\">");
                    __w.Write(GARTATRO.Tr.Do("Remove time worked")); 
                    // remove0 is pre-checked, so submitting without touching the radios means a
                    // new time rather than a removal.
                    __w.Write(":</label></td> \r\n            </tr>\r\n            <tr>\r\n                <td><input type=\"radio\" name=\"remove\" id=\"remove0\" value=\"remove0\" checked=\"checked\" style=\"margin-top: 0px;\"/></td>\r\n                <td><label for=\"remove0\">"); 
                    __w.Write(GARTATRO.Tr.Do("New time worked")); 
                    __w.Write(":</label></td>\r\n            ");
                }else {
                    // With no positive value stored there is nothing to remove, so only a plain
                    // label precedes the inputs.
                    __w.Write("\r\n                <tr>\r\n                    <td><label>"); 
                    __w.Write(GARTATRO.Tr.Do("Time worked")); 
                    __w.Write(":</label></td> \r\n            ");
                }
                    // A day is 60 * 24 = 1440 minutes. Example: time 1500 gives floor(1500 / 1440)
                    // = 1 day.
                    int days = (int)(Math.Floor(time / 60 / 24));
                    // This is the whole hours left after the full days. For 1500: floor(25) - 1 *
                    // 24 = 1 hour.
                    int hours = (int)(Math.Floor(time / 60) - days * 24);
                    // The remaining minutes, truncated by the int cast. For 1500: 1500 - 60 - 1440
                    // = 0. For 90.5 it gives 0 days, 1 hour and (int)30.5 = 30 minutes.
                    int minutes = (int)(time - hours * 60 - days * 24 * 60);
                    __w.Write("\r\n                    <td>\r\n                        <table>                                                                                      \r\n                            <tr>\r\n                                <td><input type=\"text\" class=\"number required\" id=\"days\" name=\"days\"  style=\"width: 50px; height: 24px\" value=\""); 
                    __w.Write(System.Web.HttpUtility.HtmlEncode(days)); 
                    __w.Write("\"/></td>\r\n                                <td>");
                    __w.Write(GARTATRO.Tr.Do("days")); 
                    __w.Write("</td>\r\n                                <td><input type=\"text\" class=\"number required\" id=\"hours\" name=\"hours\" style=\"width: 50px; height: 24px;\" value=\""); 
                    // A zero total prefills hours with 1 instead of the computed 0, while days and
                    // minutes stay 0. Example: a missing value shows 0 days, 1 hour, 0 minutes.
                    __w.Write(time == 0 ? 1 : hours); 
                    __w.Write("\"/></td>\r\n                                <td>"); 
                    __w.Write(GARTATRO.Tr.Do("hours")); 
                    __w.Write("</td>\r\n                                <td><input type=\"text\" class=\"number required\" id=\"minutes\" name=\"minutes\" style=\"width: 50px; height: 24px;\" value=\""); 
                    __w.Write(minutes); 
                    __w.Write("\"/></td>\r\n                                <td>"); 
                    __w.Write(GARTATRO.Tr.Do("minutes")); 
                    __w.Write("</td>\r\n                            </tr>\r\n                        </table>\r\n                    </td>\r\n                </tr>\r\n                \r\n        </table>\r\n    ");
        }
        
        /// <summary>
        /// Same pattern as the time-worked builder; the body comes from
        /// __Renderselectcustomfieldsfrm.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlselectcustomfieldsfrm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            
            this.selectcustomfieldsfrm = @__ctrl;
            
            @__ctrl.ID = "selectcustomfieldsfrm";
            @__ctrl.Method = "post";
            @__ctrl.Enctype = "multipart/form-data";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "position: relative;");
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderselectcustomfieldsfrm));
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes two multi-select lists. The left list holds the custom fields not currently
        /// shown; the right list holds the shown fields in the order given by Request["current"].
        /// Client script moves options between the lists and rewrites the hidden current input, so
        /// the posted value carries the new selection and order.
        /// </summary>
        private void __Renderselectcustomfieldsfrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n        "); 
            // Request["current"] is a '|'-separated list of field ids and must be present. Empty
            // entries are dropped, so "3||7|" gives ["3", "7"].
            List<string> customfieldsshown = Request["current"].Split(new char[] {
                        '|'}, StringSplitOptions.RemoveEmptyEntries).ToList(); 
            // The dictionary is keyed by field id; the shown-list loop relies on that key to look
            // fields up by parsed id.
            Dictionary<int, GARTATRO.Models.HDCustomField> customfields = GARTATRO.Controllers.HDCustomFieldController.GetClonedCachedCustomFields(); 
            __w.Write("\r\n        <table border=\"0\" cellspacing=\"0\" cellpadding=\"10\" style=\"border-right: 1px dotted #E1E1E1;\">\r\n            <tr>\r\n                <td valign=\"top\"><strong><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/customfields.png\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom\" /> ");
            __w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Available fields")));
            __w.Write("</strong><br /><br />\r\n                    <select name=\"customfieldslist\" id=\"customfieldslist\" size=\"25\" multiple=\"multiple\">\r\n                        "); 
            // Options follow the dictionary's enumeration order, which sets the order of the
            // available list.
            foreach (KeyValuePair<int, GARTATRO.Models.HDCustomField> cf in customfields) {
                // Membership is tested on the id's string form against the raw request entries.
                if (!customfieldsshown.Contains(cf.Value.HDCustomFieldID.ToString())) {
                    __w.Write("\r\n                            <option value=\"");
                    __w.Write(cf.Value.HDCustomFieldID); 
                    __w.Write("\" title=\"");
                    // The translated name in the current user's language is used as both tooltip
                    // and option text, HTML-encoded each time.
                    __w.Write(System.Web.HttpUtility.HtmlEncode(cf.Value.GetNameTranslation(GARTATRO.User.Current().Lang))); 
                    __w.Write("\">");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(cf.Value.GetNameTranslation(GARTATRO.User.Current().Lang))); 
                    __w.Write("</option>\r\n                        ");
                }
            } 
            __w.Write("\r\n                    </select>\r\n                </td>\r\n                <td valign=\"middle\">\r\n                    <a href=\"#\" id=\"btnTransItemRight\" class=\"btn\" title=\"");
            __w.Write("\"><img src=\"");
            __w.Write("scripts/multiselect/right.png\" alt=\"\" height=\"16\" width=\"16\" align=\"absbottom\" /></a><br />\r\n                    <br />\r\n                    <a href=\"#\" id=\"btnTransItemLeft\" class=\"btn\" title=\"");
            __w.Write("\"><img src=\"");
            __w.Write("scripts/multiselect/left.png\" alt=\"\" height=\"16\" width=\"16\" align=\"absbottom\" /></a><br />\r\n                    <br />\r\n                    <div class=\"divUpDown\">\r\n                        <a href=\"#\" title=\"");
            __w.Write("\" onclick=\"$('#customfieldsshown').moveItemSelectUp();updateForm();\"><img src=\"");
            __w.Write("scripts/multiselect/up.png\" alt=\"\" height=\"16\" width=\"16\" align=\"absbottom\" /></a><br /><br />\r\n                        <a href=\"#\" class=\"divUp\" title=\"");
            __w.Write("\" onclick=\"$('#customfieldsshown').moveItemSelectUp();updateForm();\"><img src=\"");
            __w.Write("scripts/multiselect/up.png\" alt=\"\" height=\"16\" width=\"16\" align=\"absbottom\" /></a><br /><br />\r\n                        <a href=\"#\" class=\"divDown\" title=\"");
            __w.Write("\" onclick=\"$('#customfieldsshown').moveItemSelectDown();updateForm();\"><img src=\"");
            __w.Write("scripts/multiselect/down.png\" alt=\"\" height=\"16\" width=\"16\" align=\"absbottom\" /></a>\r\n                    </div>\r\n                    <br />\r\n                    <br />\r\n                </td>\r\n                <td valign=\"top\"><strong><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix()); 
            __w.Write("images/customfields.png\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom\" /> ");
            __w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Shown fields"))); 
            __w.Write("</strong><br /><br />\r\n                    <select name=\"customfieldsshown\" id=\"customfieldsshown\" size=\"25\" multiple=\"multiple\">\r\n                        ");
            // Walks the request ids in their given order so the shown list keeps the user's
            // ordering; each entry must be an integer, or int.Parse throws.
            foreach (string t in customfieldsshown) {
                // Ids missing from the field dictionary produce no option, so they drop out of the
                // shown list.
                if (customfields.ContainsKey(int.Parse(t))) {
                    __w.Write("\r\n                                <option value=\"");
                    __w.Write(customfields[int.Parse(t)].HDCustomFieldID);
                    __w.Write("\" title=\"");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(customfields[int.Parse(t)].GetNameTranslation(GARTATRO.User.Current().Lang))); 
                    __w.Write("\">");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(customfields[int.Parse(t)].GetNameTranslation(GARTATRO.User.Current().Lang))); 
                    __w.Write("</option>\r\n                            ");
                }
            } 
            // The arrow buttons move selected options between the two lists and then call
            // updateForm. updateForm rebuilds current as the shown option values joined by '|',
            // then trims the trailing separator. Example: options 3 and 7 give "3|7". It also runs
            // once on document ready, so current matches the rendered list.
            __w.Write("\r\n                    </select>\r\n                </td>\r\n            </tr>\r\n        </table>\r\n        <script type=\"text/javascript\">\r\n            $(document).ready(function () {\r\n                $(\"#btnTransItemRight\").off().click(function () {\r\n                    $(\'#customfieldslist\').transferOptionsTo($(\'#customfieldsshown\'));updateForm();\r\n                });\r\n                $(\"#btnTransItemLeft\").off().click(function () {\r\n                    $(\'#customfieldsshown\').transferOptionsTo($(\'#customfieldslist\'));updateForm();\r\n                });\r\n\r\n                function updateForm() {\r\n                    //clear existing selection\r\n                    $(\'#current\').val(\'\');\r\n                    $(\'#customfieldsshown option\').each(function (index, value) {\r\n                        $(\'#current\').val($(\'#current\').val() + $(value).attr(\'value\') + \'|\');\r\n                    });\r\n                    $(\'#current\').val($(\'#current\').val().substring(0, $(\'#current\').val().length - 1));\r\n                }\r\n\r\n                updateForm();\r\n            });\r\n        </script>\r\n        <input type=\"hidden\" name=\"current\" id=\"current\" value=\"");
            // The raw request value is attribute-encoded for the initial markup; the ready-time
            // updateForm call replaces it, dropping any ids that produced no option.
            __w.Write(System.Web.HttpUtility.HtmlAttributeEncode(Request["current"])); 
            __w.Write("\"/>\r\n    ");
        }
        
        /// <summary>
        /// Same pattern as the other builders except that no style attribute is set; the body comes
        /// from __Renderfrmchangetemplatetext.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlfrmchangetemplatetext() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            
            this.frmchangetemplatetext = @__ctrl;
            
            @__ctrl.ID = "frmchangetemplatetext";
            @__ctrl.Method = "post";
            @__ctrl.Enctype = "multipart/form-data";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderfrmchangetemplatetext));
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the editor for the template named by Request["id"]. It shows the name, then the
        /// text with its inline image references rewritten to file paths. It also writes a category
        /// list with the template's own category selected, and a hidden list of the files stored
        /// for this template on disk.
        /// </summary>
        private void __Renderfrmchangetemplatetext(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write(" \r\n        "); 
            // Only row 0 is used, so the id must match an existing template.
            System.Data.DataTable templates = GARTATRO.DB.ExecuteDataset(@"SELECT name, text, categoryid FROM htbltemplates WHERE templateid=@p1",
                                                       GARTATRO.DB.NewDBParameter("@p1", Request["id"])); 
            // Every category row is loaded to fill the drop-down; the categoryid and name columns
            // are used.
            System.Data.DataTable templatecategories = GARTATRO.DB.ExecuteDataset(@"SELECT * FROM htbltemplatecategories"); 
            __w.Write("\r\n        <table cellpadding=\"2\" style=\"font-family:Arial, Helvetica, sans-serif;font-size:12px\">\r\n            <tbody>\r\n                <tr>\r\n                    <td>Name:</td>\r\n                    <td><input type=\"text\" id=\"name\" name=\"name\" value=\"");
            __w.Write(System.Web.HttpUtility.HtmlEncode(templates.Rows[0]["name"])); 
            __w.Write("\" style=\"width: 300px;\" class=\"required\"/></td>\r\n                </tr>\r\n                ");
                // The loop below rewrites each src="cid:[draggedimg]@NAME" reference to
                // src="PathPrefix()helpdesk/templatefiles/_ID_NAME". last_index marks how far text
                // has already been copied into newtext.
                string text = templates.Rows[0]["text"].ToString();
                string newtext = "";
                int last_index = 0;
                // Each pass searches only the uncopied tail, so a reference already rewritten is
                // never matched again, and the loop ends when no marker remains.
                while (text.Substring(last_index, text.Length - last_index).IndexOf("src=\"cid:[draggedimg]@") > -1) {
                    // Adds last_index to turn the tail-relative match into an index into the whole
                    // text.
                    int first_index = text.Substring(last_index, text.Length - last_index).IndexOf("src=\"cid:[draggedimg]@") + last_index;
                    // Searching from 15 characters past the match skips the opening quote of src
                    // at offset 4. The first quote found is therefore the one that closes the
                    // attribute value.
                    int end_index = text.Substring(first_index + 15).IndexOf('\"') + first_index + 15;
                    // Copies text up to and including src=" (5 characters), then the new path,
                    // then the name that follows the 22-character marker, then a closing quote.
                    // Example with id 7: <img src="cid:[draggedimg]@a.png"> becomes <img
                    // src="PREFIXhelpdesk/templatefiles/_7_a.png">.
                    newtext += text.Substring(last_index, first_index + 5 - last_index) + GARTATRO.General.PathPrefix() + "helpdesk/templatefiles/_" + Request["id"] + "_" + text.Substring(first_index + 22, end_index - (first_index + 22)) + "\"";
                    // Resumes just past the original closing quote, since the replacement already
                    // wrote its own.
                    last_index = end_index + 1;
                }
                // Appends whatever follows the last reference, or the whole text when there was no
                // reference at all.
                newtext += text.Substring(last_index, text.Length - last_index);
                __w.Write("\r\n                <tr>\r\n                    <td valign=\"top\">Text:</td>\r\n                    <td><textarea rows=\"10\" cols=\"170\" style=\"resize: none;\" class=\"\" id=\"templatetext\" name=\"templatetext\">");
                // Encoding keeps the template's markup as literal text inside the textarea instead
                // of letting the browser parse it.
                __w.Write(System.Web.HttpUtility.HtmlEncode(newtext)); 
                __w.Write("</textarea></td>\r\n                </tr>\r\n                <tr><td></td><td id=\"pasteBtn\" style=\"text-align: center\"></td></tr>\r\n                <tr><td></td><td><img src=\"");
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("images/images.png\" align=\"absmiddle\" width=\"16\" height=\"16\" align=\"top\" hspace=\"1\"\r\n                    border=\"0\" style=\"padding-top: 10px;\" />&nbsp;\r\n                    <div class=\"label divCaption\" style=\"display: inline\">"); 
                __w.Write("</div>\r\n                    <div style=\"float: right;padding-top: 7px;height:auto;\">\r\n                        <select id=\"editorselection\" name=\"editorselection\">\r\n                            <option value=\"1\" >Simple HTML editor</option>\r\n                            <option value=\"2\" selected=\"selected\">Visual Designer</option>\r\n                        </select>\r\n                    </div>\r\n                </td>\r\n                </tr>\r\n                <tr>\r\n                    <td></td>\r\n                    <td>\r\n                        <div id=\"visual-holder\">\r\n                            <div id=\"designer_content\"><p>Place your email here.</p></div>\r\n                            <textarea id=\"html-content-holder\" style=\"width: 100%; display: none\"></textarea>\r\n                        </div>\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n                    <td valign=\"top\"><label\r\n                        for=\"templatecategory\">");
                __w.Write(GARTATRO.Tr.Do("Category")); 
                __w.Write(":</label></td>\r\n                    <td>\r\n                        <select id=\"templatecategory\" name=\"templatecategory\">\r\n                            ");
                    // One option per category. The option whose categoryid matches the template's
                    // categoryid gets selected; the match is done on string forms, so the two
                    // column values need not share a type.
                    foreach (DataRow dr in templatecategories.Rows) 
                    { 
                        __w.Write("\r\n                                    <option value=\"");
                        __w.Write(dr["categoryid"]); 
                        __w.Write("\" ");
                        if (dr["categoryid"].ToString() == templates.Rows[0]["categoryid"].ToString()) { 
                            __w.Write("selected=\"selected\""); 
                        }
                        __w.Write(">");
                        __w.Write(dr["name"]); 
                        __w.Write("</option> \r\n                                ");
                    } 
                    __w.Write("\r\n                        </select>\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n                    <td valign=\"top\"><label for=\"templatefiles\">");
                    __w.Write(GARTATRO.Tr.Do("Files"));
                    __w.Write(":</label></td>\r\n                    <td>\r\n                        <div style=\"position: relative;\">\r\n                            <a id=\"ButtonBrowseOverlap\" title=\"");
                    __w.Write(GARTATRO.Tr.Do("Drag & drop documents on the text area above to add multiple attachments at once"));
                    __w.Write(".\" class=\"btn infoIcon\" style=\"min-width: 105px;margin-left:0px;margin-bottom: 5px;\"><img alt=\"\" src=\"");
                    __w.Write(GARTATRO.General.PathPrefix()); 
                    __w.Write("images/icon-paperclip.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;"); 
                    __w.Write(GARTATRO.Tr.Do("Add attachment")); 
                    __w.Write("\r\n                            </a><br />");
                    __w.Write("\r\n                        <div id=\"ButtonBrowseContainer\">\r\n                            <img id=\"attachmentloader\" src=\""); 
                    __w.Write("images/ajax-loader.gif\" align=\"middle\" name=\"attachmentloader\" width=\"16\"\r\n                                height=\"16\" border=\"0\" style=\"padding-left:10px;display: none\"\r\n                                id=\"attachmentloader\" />\r\n                        </div>\r\n");
                    //load files
                    if (Directory.Exists(Server.MapPath("~") + "/helpdesk/templatefiles/")) {
                        // The existing-files list is written only when the folder exists;
                        // otherwise no currentfiles element appears at all.
                        DirectoryInfo di = new DirectoryInfo(Server.MapPath("~") + "/helpdesk/templatefiles/");
                        // Stored files are named ID_NAME. The pattern "12_*" matches 12_report.pdf
                        // but not 123_x.pdf, because that name starts with "123".
                        FileInfo[] rgFiles = di.GetFiles(Request["id"] + "_*");
                        // This is the length of the "ID_" prefix. Example: id "12" gives 3, so
                        // 12_report.pdf is shown as report.pdf.
                        int length_id = Request["id"].Length + 1;
                        __w.Write("\r\n            <ul id=\"currentfiles\" style=\"display: none;\">\r\n                ");
                        foreach (FileInfo file in rgFiles) {
                            __w.Write("\r\n                    <li><div class=\"MultiFile-label ExistingFile\" data-name=\"");
                            // data-name carries the full stored name with its id prefix, while the
                            // title, icon and label below use the stripped name.
                            __w.Write(file.Name); 
                            __w.Write("\">\r\n                        <a href=\"#\">x</a>\r\n                        <span class=\"MultiFile-title\" title=\"File selected: ");
                            __w.Write(file.Name.Substring(length_id, file.Name.Length - length_id)); 
                            __w.Write("\">&nbsp;<img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
                            __w.Write(GARTATRO.General.PathPrefix()); 
                            __w.Write("images/");
                            // GetIcon receives the stripped name, so the icon is chosen from the
                            // name after the id prefix.
                            __w.Write(GARTATRO.General.GetIcon(file.Name.Substring(length_id, file.Name.Length - length_id))); 
                            __w.Write("\" alt=\"\"/><b>");
                            __w.Write(file.Name.Substring(length_id, file.Name.Length - length_id)); 
                            __w.Write("</b></span>\r\n                    </div></li>  \r\n                ");
                        }
                        __w.Write("\r\n            </ul>\r\n        ");
                    }
                    // Both hidden inputs are posted with this form, starting as "0" and an empty
                    // string.
                    __w.Write("\r\n        <input type=\"hidden\" id=\"inlineattachmentste\" name=\"inlineattachmentste\" value=\"0\"/>\r\n        <input type=\"hidden\" id=\"filestodelete\" name=\"filestodelete\" value=\"\"/>\r\n    ");
            
        }
        
        /// <summary>
        /// Runs before any rendering. It sets page options, then builds each popup form and appends
        /// it to the page. The append order fixes each form's index in the page's Controls
        /// collection.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(helpdesk_helpdeskactions_aspx __ctrl) {
            
            // The response is encoded as UTF-8. View state and event validation are disabled, so
            // posts from these forms are not checked against state or values the page rendered.
            this.ResponseEncoding = "utf-8";
            
            this.EnableViewState = false;
            
            this.EnableEventValidation = false;
            
            // InitializeCulture runs before the first form is built.
            this.InitializeCulture();
            System.Web.UI.HtmlControls.HtmlForm @__ctrl1;
            @__ctrl1 = this.__BuildControlfrmAssignTicket();
            // AddParsedSubObject appends each form to the page's Controls the same way the markup
            // parser would; the page is cast to IParserAccessor because that method is reached
            // through the interface.
            System.Web.UI.IParserAccessor @__parser1 = ((System.Web.UI.IParserAccessor)(__ctrl));
            @__parser1.AddParsedSubObject(@__ctrl1);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl2;
            @__ctrl2 = this.__BuildControlfrmchangetypes();
            @__parser1.AddParsedSubObject(@__ctrl2);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl3;
            @__ctrl3 = this.__BuildControlfrmchangepriorities();
            @__parser1.AddParsedSubObject(@__ctrl3);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl4;
            @__ctrl4 = this.__BuildControlfrmrenamefilter();
            @__parser1.AddParsedSubObject(@__ctrl4);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl5;
            @__ctrl5 = this.__BuildControladdassetfrm();
            @__parser1.AddParsedSubObject(@__ctrl5);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl6;
            @__ctrl6 = this.__BuildControledittickfrm();
            @__parser1.AddParsedSubObject(@__ctrl6);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl7;
            @__ctrl7 = this.__BuildControlselectknowledgefrm();
            @__parser1.AddParsedSubObject(@__ctrl7);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl8;
            @__ctrl8 = this.__BuildControleditnotefrm();
            @__parser1.AddParsedSubObject(@__ctrl8);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl9;
            @__ctrl9 = this.__BuildControlfrmedittickclient();
            @__parser1.AddParsedSubObject(@__ctrl9);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl10;
            @__ctrl10 = this.__BuildControleditnotehistoryfrm();
            @__parser1.AddParsedSubObject(@__ctrl10);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl11;
            @__ctrl11 = this.__BuildControlchangeslafrm();
            @__parser1.AddParsedSubObject(@__ctrl11);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl12;
            @__ctrl12 = this.__BuildControlcustomslafrm();
            @__parser1.AddParsedSubObject(@__ctrl12);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl13;
            @__ctrl13 = this.__BuildControlcustomfieldselect();
            @__parser1.AddParsedSubObject(@__ctrl13);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl14;
            @__ctrl14 = this.__BuildControlduplicateticketfrm();
            @__parser1.AddParsedSubObject(@__ctrl14);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl15;
            @__ctrl15 = this.__BuildControladdfromoutsidefrm();
            @__parser1.AddParsedSubObject(@__ctrl15);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl16;
            @__ctrl16 = this.__BuildControladdassetnewticketfrm();
            @__parser1.AddParsedSubObject(@__ctrl16);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl17;
            @__ctrl17 = this.__BuildControlselectclientfrm();
            @__parser1.AddParsedSubObject(@__ctrl17);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl18;
            @__ctrl18 = this.__BuildControlremoveccclientfrm();
            @__parser1.AddParsedSubObject(@__ctrl18);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl19;
            @__ctrl19 = this.__BuildControlfrmSelectSubscriber();
            @__parser1.AddParsedSubObject(@__ctrl19);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl20;
            @__ctrl20 = this.__BuildControlsubmitemailfrm();
            @__parser1.AddParsedSubObject(@__ctrl20);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl21;
            @__ctrl21 = this.__BuildControl__control2();
            @__parser1.AddParsedSubObject(@__ctrl21);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl22;
            @__ctrl22 = this.__BuildControlselecttemplatefrm();
            @__parser1.AddParsedSubObject(@__ctrl22);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl23;
            @__ctrl23 = this.__BuildControlchangefooterfrm();
            @__parser1.AddParsedSubObject(@__ctrl23);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl24;
            @__ctrl24 = this.__BuildControlfrmAddSubscription();
            @__parser1.AddParsedSubObject(@__ctrl24);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl25;
            @__ctrl25 = this.__BuildControlfrmAddCustomFollowup();
            @__parser1.AddParsedSubObject(@__ctrl25);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl26;
            @__ctrl26 = this.__BuildControladdtemplatefrm();
            @__parser1.AddParsedSubObject(@__ctrl26);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl27;
            @__ctrl27 = this.__BuildControladdclientfrm();
            @__parser1.AddParsedSubObject(@__ctrl27);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl28;
            @__ctrl28 = this.__BuildControlfrmChangeteams();
            @__parser1.AddParsedSubObject(@__ctrl28);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl29;
            @__ctrl29 = this.__BuildControlfrmEditDescription();
            @__parser1.AddParsedSubObject(@__ctrl29);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl30;
            @__ctrl30 = this.__BuildControleditsubjecthistoryfrm();
            @__parser1.AddParsedSubObject(@__ctrl30);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl31;
            @__ctrl31 = this.__BuildControlsettimeworkedfrm();
            @__parser1.AddParsedSubObject(@__ctrl31);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl32;
            @__ctrl32 = this.__BuildControlselectcustomfieldsfrm();
            @__parser1.AddParsedSubObject(@__ctrl32);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl33;
            @__ctrl33 = this.__BuildControlfrmchangetemplatetext();
            @__parser1.AddParsedSubObject(@__ctrl33);
            // Replaces the page's default child rendering with __Render__control1, which receives
            // the writer and the page when the page renders.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
    }
}
