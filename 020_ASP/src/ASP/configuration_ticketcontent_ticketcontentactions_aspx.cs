/*
 * Serves the popup dialogs and table fragments of the ticket content configuration screens. One
 * request renders one piece, chosen by the request's action value: a ticket-type picker for a
 * team, several add and delete forms, the drag-and-drop editor for a ticket type's custom fields,
 * or the template and custom-field tables. Construction loads the shared string resource once.
 * FrameworkInitialize then builds fourteen HtmlForm children in a fixed order, each with its own
 * render method or fixed literal, and hands page rendering to a single dispatcher. The dispatcher
 * renders one child, chosen by its position in Controls, so the build order and those indexes must
 * stay in step. Most branches answer only non-postback requests and key their queries on the id
 * request value.
 */
namespace ASP
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Linq;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;

    /// <summary>
    /// Page class for the TicketContentActions view. The form fields, icons, colour arrays,
    /// DsCustomFields and CustomFieldTypes it assigns or reads are not declared here, so they come
    /// from its base class. This class adds the control tree, the render methods and the action
    /// dispatcher on top of them.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScope]
    public class configuration_ticketcontent_ticketcontentactions_aspx : global::configuration_TicketContent_TicketContentActions, IHttpHandler
    {
        /// <summary>
        /// Static flag that the first constructed instance sets after loading the resource and
        /// dependency objects. Every later instance in the same application domain skips that work
        /// and reuses the two static fields below.
        /// </summary>
        private static bool __initialized;
        /// <summary>
        /// String resource holding the page's fixed markup. WriteUTF8ResourceString and
        /// CreateResourceBasedLiteralControl copy slices of it by offset and length. That only
        /// works after FrameworkInitialize has registered it through SetStringResourcePointer.
        /// </summary>
        private static object __stringResource;
        /// <summary>
        /// Wrapped list of the .aspx file and its code-behind file. FrameworkInitialize registers
        /// it on every instance through AddWrappedFileDependencies, so both files count as
        /// dependencies of the page.
        /// </summary>
        private static object __fileDependencies;

        /// <summary>
        /// Sets the app-relative path on every instance. The resource and dependency loading inside
        /// the guard runs only while __initialized is still false.
        /// </summary>
        public configuration_ticketcontent_ticketcontentactions_aspx()
        {
            AppRelativeVirtualPath = "~/configuration/TicketContent/TicketContentActions.aspx";
            if (!__initialized)
            {
                // Reads the resource once; all render methods later index into this same object,
                // so the offsets they pass must match its layout.
                __stringResource = ReadStringResource();
                string[] dependencies = new string[]
                {
                    "~/configuration/TicketContent/TicketContentActions.aspx",
                    "~/configuration/TicketContent/TicketContentActions.aspx.cs"
                };
                // Both paths are app-relative (starting with ~), and they are wrapped once here so
                // each instance can register them without rebuilding the array.
                __fileDependencies = GetWrappedFileDependencies(dependencies);
                __initialized = true;
            }
            // Sits outside the one-time block, so every instance sets the script timeout again for
            // its own request rather than relying on the first one.
            Server.ScriptTimeout = 30000000;
        }

        /// <summary>
        /// Writes one custom field as a draggable block straight to Response, then writes each
        /// non-empty value of that field as a drop target. The fields linked to a value for the
        /// current ticket type are rendered recursively inside that value's box. The recursion
        /// stops at values that have no linked fields for this ticket type. The result is the
        /// nested tree shown in the Selected column of the type field editor.
        /// </summary>
        private void renderCustomField(DataRow customField)
        {
            // Loads every value row of this field, joined to the field itself, sorted by the
            // visible column. Rows with a false visible flag come first, and the loop below keeps
            // that order.
            DataTable fieldValues = GARTATRO.DB.ExecuteDataset("SELECT * FROM htblcustomfieldvalues JOIN htblcustomfields ON htblcustomfields.fieldid = htblcustomfieldvalues.fieldid WHERE htblcustomfields.fieldid=@fieldid ORDER BY visible", new IDbDataParameter[] { GARTATRO.DB.NewDBParameter("@fieldid", customField["fieldid"]) });
            // Each of the three flags becomes either the bare checked attribute or an empty
            // string, so the checkbox markup below needs no branch. The casts require these
            // columns to hold non-null booleans.
            string agentsOnlyChecked = (bool)customField["agentOnly"] ? "checked" : "";
            string requiredChecked = (bool)customField["requiredOnCreation"] ? "checked" : "";
            string requiredOnClosingChecked = (bool)customField["requiredOnClosing"] ? "checked" : "";

            // The data-id is custom_ followed by the field id. This is the same key format the
            // altertypecustomfields branch uses for its customFields JSON, so client script can
            // pair each block with its entry.
            Response.Write("<div class=\"draggable drag ui-draggable ui-draggable-handle selected\" data-id=custom_" + customField["fieldid"] + " style=\"position: relative; z-index: auto; left: 0px; top: 0px;margin: 7px 0px 7px 25px;\">");
            Response.Write("<div class=\"titleBar\">");
            Response.Write("<img src=\"" + GARTATRO.General.PathPrefix() + "images/drag.png\" width=\"13\" height=\"13\" class=\"moveImg\" title=\"Drag me\" style=\"margin-right: 5px;\">");
            Response.Write(HttpUtility.HtmlEncode(customField["name"]));
            // The type column is cast to the CustomFieldType enum and shown as its description in
            // small grey text after the encoded field name.
            Response.Write("<span style='font-size: 10px;color: rgb(168, 168, 168);margin-left:5px;'>(" + HttpUtility.HtmlEncode(GARTATRO.Enums.CustomFieldTypeMethods.GetDescription((GARTATRO.Enums.CustomFieldType)customField["type"])) + ")</span>");
            Response.Write("<img src=\"" + GARTATRO.General.PathPrefix() + "images/close.png\" class=\"close\">");
            Response.Write("<img src=\"" + GARTATRO.General.PathPrefix() + "images/minus2.png\" class=\"minimize\">");
            Response.Write("</div>");
            Response.Write("<div class=\"fieldContent\">");
            Response.Write("<div class=\"checkBoxContainer\" style=\"border: 1px solid rgb(206, 206, 206); border-radius: 3px; padding: 3px; margin: 10px 0px 10px 25px; box-shadow: rgb(198, 198, 198) 1px 1px 3px; color: rgb(0, 0, 0); font-weight: normal; background: white;\">");
            Response.Write("<div>");
            // The class names agentsOnly, req and requiredOnClosing are what distinguish the three
            // checkboxes; none of them has an id or name.
            Response.Write("<input type=\"checkbox\" class=\"agentsOnly\" " + agentsOnlyChecked + "><span>Agents Only</span>");
            Response.Write("</div>");
            Response.Write("<div>");
            Response.Write("<input type=\"checkbox\" class=\"req\" " + requiredChecked + "><span>Required</span>");
            Response.Write("</div>");
            Response.Write("<div>");
            Response.Write("<input type=\"checkbox\" class=\"requiredOnClosing\" " + requiredOnClosingChecked + "><span>Required for Closing</span>");
            Response.Write("</div>");
            Response.Write("</div>");
            Response.Write("<div>");
            Response.Write("<p class='valueTitle'>Values</p>");
            Response.Write("</div>");

            // The box for each value is written inside the fieldContent div opened above. That div
            // is closed only after this loop, so nested fields end up inside their parent's
            // content area.
            foreach (DataRow fieldValue in fieldValues.Rows)
            {
                // Values that are empty strings get no drop box at all, so no fields can be shown
                // as linked under them here.
                if (string.IsNullOrEmpty((string)fieldValue["value"]))
                {
                    continue;
                }
                // Finds the fields linked to this value, restricted to the ticket type in the id
                // request value and sorted by orderindex. The link table's fieldid column is
                // joined to a tickettypecustomfieldid, so a link belongs to a field's assignment
                // to one type rather than to the bare field.
                DataTable linkedFields = GARTATRO.DB.ExecuteDataset("SELECT * FROM htbltickettypecustomfield \r\n                JOIN htblcustomfieldvaluelinks ON htblcustomfieldvaluelinks.fieldid = htbltickettypecustomfield.tickettypecustomfieldid\r\n                JOIN htblcustomfields ON htblcustomfields.fieldid = htbltickettypecustomfield.fieldid\r\n                WHERE fieldvalueid = @fieldvalueid AND htbltickettypecustomfield.tickettypeid = @ticketType\r\n                ORDER BY orderindex", new IDbDataParameter[] { GARTATRO.DB.NewDBParameter("@fieldvalueid", fieldValue["fieldvalueid"]), GARTATRO.DB.NewDBParameter("@ticketType", Request["id"]) });
                // Fixed style appended to the end of the drop box's style attribute, after the
                // border and colour rules.
                string valueStyle = "background: white;";
                Response.Write("<div>");
                Response.Write("<img style='float: left;margin-left:3px;  margin-top: 5px;' alt='' src='/images/angle.png' valign='absbottom' width='16' height='16'>");
                // The element id is fieldValue_ plus the value id, with a capital V. The JSON
                // entries built by ToValueEntry spell the prefix fieldvalue_ in lower case.
                Response.Write("<div class=\"droppable fieldValue ui-droppable\" id=\"fieldValue_" + fieldValue["fieldvalueid"] + "\" style=\"padding: 3px 10px; border-radius: 4px; border: 1px solid rgb(211, 211, 211); color: rgb(255, 152, 62); font-weight: bold; margin:3px 0px 3px 25px;" + HttpUtility.HtmlEncode(valueStyle) + "\">");
                Response.Write("<div class='titlebar noSort' style=\"margin-bottom: 5px;\">");
                string valueTitle;
                // For type code 3, the stored strings 1 and 0 are shown as On and Off. Any other
                // value, including another string under type 3, is shown HTML-encoded. For
                // example, type 3 with value 1 prints On, and type 4 with value <b> prints
                // &lt;b&gt;.
                if ((int)fieldValue["type"] == 3 && (string)fieldValue["value"] == "1")
                {
                    valueTitle = "On";
                }
                else if ((int)fieldValue["type"] == 3 && (string)fieldValue["value"] == "0")
                {
                    valueTitle = "Off";
                }
                else
                {
                    valueTitle = HttpUtility.HtmlEncode(fieldValue["value"]);
                }
                // The small plus image with class dropImg sits at the right of each value's title
                // bar; the noSort class on the title bar is set just above.
                Response.Write("<span class=\"titleSpan\">" + valueTitle + "</span><img src=\"" + GARTATRO.General.PathPrefix() + "images/small_plus.png\" class=\"dropImg\" style=\"float: right;\">");
                Response.Write("</div>");
                // Each linked row carries the joined htblcustomfields columns, so it can be passed
                // back into this method as a field row. The nesting can go as deep as the chain of
                // links for this ticket type.
                foreach (DataRow linkedField in linkedFields.Rows)
                {
                    renderCustomField(linkedField);
                }
                Response.Write("</div>");
                Response.Write("</div>");
            }

            // Closes the fieldContent div and then the outer draggable div opened at the start of
            // the method.
            Response.Write("</div>");
            Response.Write("</div>");
        }

        /// <summary>
        /// Creates the form used by the alterteamstypes action and stores it in the inherited
        /// frmchangetypes field. The form posts as multipart, carries the frmConfigPopup class, and
        /// leaves its inner markup to __Renderfrmchangetypes. The other build methods below follow
        /// the same shape and differ only in id, field and content.
        /// </summary>
        private HtmlForm __BuildControlfrmchangetypes()
        {
            HtmlForm form = new HtmlForm();
            frmchangetypes = form;
            form.ID = "frmchangetypes";
            form.Method = "post";
            form.Enctype = "multipart/form-data";
            ((IAttributeAccessor)form).SetAttribute("class", "frmConfigPopup");
            // A render delegate replaces child-control rendering, so the form's body is produced
            // by the method it points to each time the form renders.
            form.SetRenderMethodDelegate(new RenderMethod(__Renderfrmchangetypes));
            return form;
        }

        /// <summary>
        /// Lists ticket types as checkboxes for the team given by the id request value. Types
        /// already linked to that team are pre-checked, and the hidden typeids input is written
        /// empty.
        /// </summary>
        private void __Renderfrmchangetypes(HtmlTextWriter __w, Control parameterContainer)
        {
            __w.Write(" \r\n        ");
            // The first branch of the UNION takes types linked to no team at all, marked 0. The
            // second takes types linked to this team, marked 1. A type linked only to other teams
            // is in neither branch. Example: for team 7, a type with no team shows unchecked, a
            // type on team 7 shows checked, and a type only on team 3 is not listed.
            DataTable ticketTypes = GARTATRO.DB.ExecuteDataset("SELECT tickettypeid, typename, icon, checked FROM \r\n                                                (SELECT tickettypeid, typename, icon, 0 AS checked\r\n                                                FROM htbltickettypes WHERE (tickettypeid NOT IN (SELECT tickettypeid FROM htbltickettypeteams))\r\n                                                UNION\r\n                                                SELECT htbltickettypes_1.tickettypeid, htbltickettypes_1.typename, htbltickettypes_1.icon, 1 AS checked\r\n                                                FROM htbltickettypes AS htbltickettypes_1 INNER JOIN\r\n                                                htbltickettypeteams AS htbltickettypeteams_1 ON htbltickettypes_1.tickettypeid = htbltickettypeteams_1.tickettypeid\r\n                                                WHERE     (htbltickettypeteams_1.teamid = @p1)) AS P\r\n                                            ORDER BY typename", new IDbDataParameter[] { GARTATRO.DB.NewDBParameter("@p1", Request["id"]) });
            __w.Write(" \r\n        <p>Select ticket types:</p>\r\n        <table id=\"ttypes\" style=\"display: block; margin-left: 120px; max-height: 250px; overflow-y: auto; margin-top: -32px;\">\r\n            ");
            foreach (DataRow ticketType in ticketTypes.Rows)
            {
                __w.Write("\r\n                <tr>\r\n                    <td><input type=\"checkbox\" ");
                // The checked column is compared as text, so it works whatever numeric type the
                // database returns for the literal 0 or 1.
                if (ticketType["checked"].ToString() == "1")
                {
                    __w.Write("checked=\"checked\"");
                }
                // The same encoded type id is used three times: in the checkbox id, in data-tid,
                // and in the label's for attribute. The label therefore toggles its checkbox.
                __w.Write(" id=\"type");
                __w.Write(HttpUtility.HtmlEncode(ticketType["tickettypeid"]));
                __w.Write("\" data-tid=\"");
                __w.Write(HttpUtility.HtmlEncode(ticketType["tickettypeid"]));
                __w.Write("\"/></td>\r\n                    <td><label for=\"type");
                __w.Write(HttpUtility.HtmlEncode(ticketType["tickettypeid"]));
                __w.Write("\"><img alt=\"\" src=\"");
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("helpdesk/icons/");
                // The icon file name is URL-encoded because it forms part of a path under
                // helpdesk/icons.
                __w.Write(HttpUtility.UrlEncode(ticketType["icon"].ToString()));
                __w.Write("\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;<span>");
                __w.Write(HttpUtility.HtmlEncode(ticketType["typename"]));
                __w.Write("</span></label></td>\r\n                </tr>  \r\n            ");
            }
            __w.Write("\r\n        </table>\r\n        <input type=\"hidden\" id=\"typeids\" name=\"typeids\"/>\r\n    ");
        }

        /// <summary>
        /// Builds the form for the addtickettype action, stored in the inherited addtickettype
        /// field and drawn by __Renderaddtickettype.
        /// </summary>
        private HtmlForm __BuildControladdtickettype()
        {
            HtmlForm form = new HtmlForm();
            addtickettype = form;
            form.ID = "addtickettype";
            form.Method = "post";
            form.Enctype = "multipart/form-data";
            ((IAttributeAccessor)form).SetAttribute("class", "frmConfigPopup");
            form.SetRenderMethodDelegate(new RenderMethod(__Renderaddtickettype));
            return form;
        }

        /// <summary>
        /// Writes the add-ticket-type form from resource slices and three option lists: active
        /// agents, available icons and agent teams.
        /// </summary>
        private void __Renderaddtickettype(HtmlTextWriter __w, Control parameterContainer)
        {
            WriteUTF8ResourceString(__w, 60783, 357, true);
            // Only active agents whose user id is above zero are listed, sorted by user name.
            DataTable agents = GARTATRO.DB.ExecuteDataset("SELECT htblagents.agentid, htblusers.name \r\n                                                            FROM htblagents INNER JOIN htblusers ON htblagents.userid = htblusers.userid \r\n                                                            WHERE (htblagents.active = 1) AND htblusers.userid > 0\r\n                                            ORDER BY name ASC", new IDbDataParameter[0]);
            // The first option has value 0 and the text None selected..., so submitting without a
            // choice sends 0 for defagent.
            __w.Write("\r\n                <select name=\"defagent\" title=\"defagent\" id=\"defagent\" class=\"selectp\">\r\n                    <option value=\"0\">None selected...</option>\r\n                    ");
            foreach (DataRow agent in agents.Rows)
            {
                __w.Write("\r\n                        <option value=\"");
                __w.Write(HttpUtility.HtmlEncode(agent["agentid"]));
                __w.Write("\">");
                __w.Write(HttpUtility.HtmlEncode(agent["name"]));
                __w.Write("</option>\r\n                    ");
            }
            __w.Write("\r\n                </select>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td>Icon:</td>\r\n            <td>\r\n                <select name=\"icon\" title=\"icon\" id=\"icon\" class=\"selectp\">\r\n                    ");
            // One option per entry of the inherited icons list. Each option carries an inline
            // image in data-content for the select's rich display, and uses the file name as its
            // value.
            foreach (string icon in icons)
            {
                __w.Write("\r\n                        <option data-content=\"<img align='absbottom' style='float:none' width='16' height='16' src='");
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("helpdesk/icons/");
                __w.Write(icon);
                __w.Write("'>&nbsp");
                __w.Write(HttpUtility.HtmlEncode(icon));
                __w.Write("\" value=\"");
                __w.Write(HttpUtility.HtmlEncode(icon));
                __w.Write("\"></option>\r\n                    ");
            }
            __w.Write("\r\n                </select>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td>Agent team:</td>\r\n            <td>\r\n                ");
            // Every team is offered, sorted by name, with its stored colour applied to the name
            // inside data-content and the team id as the value.
            DataTable teams = GARTATRO.DB.ExecuteDataset("SELECT teamid, teamname, color FROM htblteams ORDER BY teamname", new IDbDataParameter[0]);
            __w.Write("\r\n                <select id=\"defteam\" name=\"defteam\" class=\"selectp\">\r\n                    ");
            foreach (DataRow team in teams.Rows)
            {
                __w.Write("\r\n                        <option data-content=\"<div style='color: ");
                __w.Write(HttpUtility.HtmlEncode(team["color"]));
                __w.Write("'>");
                __w.Write(HttpUtility.HtmlEncode(team["teamname"]));
                __w.Write("</div>\" value=\"");
                __w.Write(HttpUtility.HtmlEncode(team["teamid"]));
                __w.Write("\"></option>\r\n                    ");
            }
            // The closing slice of markup comes from the string resource at a fixed offset and
            // length. Changing the resource layout means changing both numbers here.
            WriteUTF8ResourceString(__w, 61140, 1988, true);
        }

        /// <summary>
        /// Form for the addticketstate action. Its whole body is one literal control cut from the
        /// string resource, so it has no render method and shows no database data.
        /// </summary>
        private HtmlForm __BuildControlForm1()
        {
            HtmlForm form = new HtmlForm();
            Form1 = form;
            form.ID = "Form1";
            form.Method = "post";
            form.Enctype = "multipart/form-data";
            ((IAttributeAccessor)form).SetAttribute("class", "frmConfigPopup");
            ((IParserAccessor)form).AddParsedSubObject(CreateResourceBasedLiteralControl(63128, 852, true));
            return form;
        }

        /// <summary>
        /// Form for the addpriority action. Like Form1, its whole body is a fixed slice of the
        /// string resource.
        /// </summary>
        private HtmlForm __BuildControlForm2()
        {
            HtmlForm form = new HtmlForm();
            Form2 = form;
            form.ID = "Form2";
            form.Method = "post";
            form.Enctype = "multipart/form-data";
            ((IAttributeAccessor)form).SetAttribute("class", "frmConfigPopup");
            ((IParserAccessor)form).AddParsedSubObject(CreateResourceBasedLiteralControl(63980, 525, true));
            return form;
        }

        /// <summary>
        /// Form for the addcustomfield action, drawn by __RenderForm3.
        /// </summary>
        private HtmlForm __BuildControlForm3()
        {
            HtmlForm form = new HtmlForm();
            Form3 = form;
            form.ID = "Form3";
            form.Method = "post";
            form.Enctype = "multipart/form-data";
            ((IAttributeAccessor)form).SetAttribute("class", "frmConfigPopup");
            form.SetRenderMethodDelegate(new RenderMethod(__RenderForm3));
            return form;
        }

        /// <summary>
        /// Writes the add-custom-field form. It offers a type select filled from the field types,
        /// five value rows each with two hidden colour inputs and a text input, and a colour
        /// palette built from two parallel colour arrays.
        /// </summary>
        private void __RenderForm3(HtmlTextWriter __w, Control parameterContainer)
        {
            WriteUTF8ResourceString(__w, 64505, 584, true);
            // The type options come from LoadCustomFieldTypes. Each row's typeid becomes the
            // option value and its typename the label.
            DataTable fieldTypes = GARTATRO.Controllers.HDCustomFieldController.LoadCustomFieldTypes();
            foreach (DataRow fieldType in fieldTypes.Rows)
            {
                __w.Write("\r\n                        <option value=\"");
                __w.Write(HttpUtility.HtmlEncode(fieldType["typeid"]));
                __w.Write("\">");
                __w.Write(HttpUtility.HtmlEncode(fieldType["typename"]));
                __w.Write("</option>\r\n                    ");
            }
            WriteUTF8ResourceString(__w, 65089, 354, true);
            // Writes exactly five value rows, with indexes 1 to 5.
            for (int valueIndex = 1; valueIndex < 6; valueIndex++)
            {
                WriteUTF8ResourceString(__w, 65443, 268, true);
                __w.Write(HttpUtility.HtmlEncode(valueIndex));
                // Each row's names are built by appending the index. Row 1 gets color1, color21
                // and val1; row 5 gets color5, color25 and val5.
                __w.Write("\" name=\"color");
                __w.Write(HttpUtility.HtmlEncode(valueIndex));
                __w.Write("\"/><input type=\"hidden\" class=\"colors2\" id=\"color2");
                __w.Write(HttpUtility.HtmlEncode(valueIndex));
                __w.Write("\" name=\"color2");
                __w.Write(HttpUtility.HtmlEncode(valueIndex));
                __w.Write("\"/>\r\n                                <div style=\"background-color: #ffffff;\"></div></div>\r\n                            </td>\r\n                            <td>\r\n                                <input style=\"width: 160px;\" type=\"text\" id=\"Text1\" name=\"val");
                __w.Write(HttpUtility.HtmlEncode(valueIndex));
                __w.Write("\"/>\r\n                            </td>\r\n                        </tr> \r\n                    ");
            }
            __w.Write("\r\n                </table>\r\n            </td>\r\n        </tr>   \r\n        <tr>\r\n            <td>&nbsp;</td>\r\n            <td><a style=\"margin-left: 3px;\" href=\"#\" id=\"addvaluefield\" class=\"btn\" title=\"add value field\"><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            WriteUTF8ResourceString(__w, 65711, 382, true);
            // One-based counter that both indexes the second colour array and decides the swatch
            // margins.
            int colorIndex = 1;
            foreach (string color in global::configuration_TicketContent_TicketContentActions.Metrocolors2)
            {
                // Metrocolors is read in step with Metrocolors2, so it needs at least as many
                // entries as Metrocolors2; a shorter array throws an index error partway through
                // the palette.
                string secondColor = global::configuration_TicketContent_TicketContentActions.Metrocolors[colorIndex - 1];
                __w.Write("\r\n                <li style=\"background-color:");
                __w.Write(color);
                __w.Write("; ");
                // Every fifth swatch (5, 10, 15…) is written without a right margin, while every
                // swatch keeps its bottom margin.
                if (colorIndex % 5 != 0)
                {
                    __w.Write("margin-right: 8px;");
                }
                __w.Write("margin-bottom: 8px;\" data-color=\"");
                __w.Write(color);
                __w.Write("\" data-color2=\"");
                __w.Write(HttpUtility.HtmlEncode(secondColor));
                __w.Write("\"><div style=\"color: ");
                __w.Write(HttpUtility.HtmlEncode(secondColor));
                __w.Write("; background-color: ");
                __w.Write(HttpUtility.HtmlEncode(secondColor));
                __w.Write(";\"></div></li>\r\n            ");
                colorIndex++;
            }
            WriteUTF8ResourceString(__w, 66093, 292, true);
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/crossover_red.png\" width=\"20\" height=\"20\"/></div></li>\r\n        </ul>\r\n    </div>\r\n");
        }

        /// <summary>
        /// Form for the altertypecustomfields action. Unlike the popup forms it sets an explicit
        /// 1000 by 750 pixel size, no enctype and no frmConfigPopup class.
        /// </summary>
        private HtmlForm __BuildControltypefieldform()
        {
            HtmlForm form = new HtmlForm();
            typefieldform = form;
            form.Method = "POST";
            ((IAttributeAccessor)form).SetAttribute("style", "width: 1000px;height: 750px");
            form.ID = "typefieldform";
            form.SetRenderMethodDelegate(new RenderMethod(__Rendertypefieldform));
            return form;
        }

        /// <summary>
        /// Builds the two columns of the type field editor. The left column holds draggable blocks
        /// for fields not yet assigned to the ticket type in the id request value. The right column
        /// holds the assigned fields as a nested tree drawn by renderCustomField. A hidden
        /// fieldsJSON input is written empty.
        /// </summary>
        private void __Rendertypefieldform(HtmlTextWriter __w, Control parameterContainer)
        {
            __w.Write("\r\n        ");
            // Available means the field has no row in htbltickettypecustomfield for this ticket
            // type. A field assigned to another type still counts as available here.
            DataTable availableFields = GARTATRO.DB.ExecuteDataset("SELECT * FROM htblcustomfields\r\n            WHERE fieldid NOT IN (SELECT fieldid FROM htbltickettypecustomfield WHERE tickettypeid = @typeid)\r\n            ORDER BY name", new IDbDataParameter[] { GARTATRO.DB.NewDBParameter("@typeid", Request["id"]) });
            // Assigned fields are joined to their value links with a LEFT JOIN, so fields without
            // links still appear, and the rows are sorted by orderindex.
            DataTable selectedFields = GARTATRO.DB.ExecuteDataset("SELECT * FROM htblcustomfields\r\n            JOIN htbltickettypecustomfield ON htbltickettypecustomfield.fieldid = htblcustomfields.fieldid \r\n\t        LEFT JOIN htblcustomfieldvaluelinks ON htblcustomfieldvaluelinks.fieldid = htbltickettypecustomfield.tickettypecustomfieldid\r\n\t        WHERE tickettypeid = @typeid\r\n            ORDER BY orderindex", new IDbDataParameter[] { GARTATRO.DB.NewDBParameter("@typeid", Request["id"]) });
            __w.Write("\r\n\r\n        <table>\r\n            <tr><td style=\"text-align: center;font-size: 18px;color: rgb(92, 92, 92);\">Available</td><td style=\"text-align: center;font-size: 18px;color: rgb(92, 92, 92);\">Selected <img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            WriteUTF8ResourceString(__w, 66385, 363, true);
            foreach (DataRow field in availableFields.Rows)
            {
                // Available blocks use the same custom_ plus field id data-id as
                // renderCustomField, but their fieldContent div is left empty.
                __w.Write("\r\n                    <div class=\"draggable drag\" data-id=\"custom_");
                __w.Write(HttpUtility.HtmlEncode(field["fieldid"]));
                __w.Write("\" style=\"\">\r\n                        <div class=\"titleBar\"><img src=\"");
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("images/drag.png\" width=\"13\" height=\"13\" class=\"moveImg\" title=\"Drag me\" style=\"margin-right: 5px;\"/>");
                __w.Write(HttpUtility.HtmlEncode(field["name"]));
                __w.Write("<span style='font-size: 10px;color: rgb(168, 168, 168);margin-left:5px;'>(");
                __w.Write(HttpUtility.HtmlEncode(GARTATRO.Enums.CustomFieldTypeMethods.GetDescription((GARTATRO.Enums.CustomFieldType)field["type"])));
                __w.Write(")</span></div>\r\n                        <div class=\"fieldContent\"></div>\r\n                    </div>\r\n                    ");
            }
            // When every field is already assigned, a centred notice replaces the empty left
            // column.
            if (availableFields.Rows.Count == 0)
            {
                __w.Write("\r\n                          <div style=\"text-align: center; margin-top: 10px\">No custom fields to be selected.</div>\r\n                    ");
            }
            __w.Write("\r\n                </div>\r\n            </td>\r\n            <td style=\"vertical-align: top;\">\r\n                <div class=\"upper\" style=\"height: 25px;text-align: center;\"><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            WriteUTF8ResourceString(__w, 66748, 315, true);
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/big_plus.png');border-radius: 3px\">\r\n                 \r\n                    ");
            // Only rows whose linked flag is false are drawn at the top level. Linked fields
            // appear only where renderCustomField reaches them under a parent value, so each is
            // drawn once in its nested place.
            List<DataRow> topLevelFields = selectedFields.AsEnumerable().Where(row => !(bool)row["linked"]).ToList();
            foreach (DataRow field in topLevelFields)
            {
                // renderCustomField writes through Response rather than __w, and writes each
                // assigned top-level field in orderindex order.
                renderCustomField(field);
            }
            __w.Write("\r\n                </div>\r\n                <div class=\"lower\" style=\"height: 25px;text-align: center;\"><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/triangle_down.png\"/></div>\r\n            </td>\r\n        </tr>\r\n        </table>\r\n        <input type=\"hidden\" name=\"fieldsJSON\" id=\"fieldsHidden\"/>\r\n        <div class=\"helper\"></div>\r\n    ");
        }

        /// <summary>
        /// Form for the changetemplatetext action, drawn by __Renderfrmchangetemplatetext.
        /// </summary>
        private HtmlForm __BuildControlfrmchangetemplatetext()
        {
            HtmlForm form = new HtmlForm();
            frmchangetemplatetext = form;
            form.ID = "frmchangetemplatetext";
            form.Method = "post";
            form.Enctype = "multipart/form-data";
            ((IAttributeAccessor)form).SetAttribute("class", "frmConfigPopup");
            form.SetRenderMethodDelegate(new RenderMethod(__Renderfrmchangetemplatetext));
            return form;
        }

        /// <summary>
        /// Shows one template for editing: its name, its text with inline image markers turned into
        /// file URLs, a category select, and its existing attachment files. The id request value
        /// must name a template, because the first row of the result is read directly.
        /// </summary>
        private void __Renderfrmchangetemplatetext(HtmlTextWriter __w, Control parameterContainer)
        {
            __w.Write(" \r\n        ");
            // The category query has no filter, so every category is offered whatever the
            // template's current one is.
            DataTable template = GARTATRO.DB.ExecuteDataset("SELECT name, text, categoryid FROM htbltemplates WHERE templateid=@p1", new IDbDataParameter[] { GARTATRO.DB.NewDBParameter("@p1", Request["id"]) });
            DataTable categories = GARTATRO.DB.ExecuteDataset("SELECT * FROM htbltemplatecategories", new IDbDataParameter[0]);
            __w.Write("\r\n        <table cellpadding=\"2\" style=\"font-family:Arial, Helvetica, sans-serif;font-size:12px\">\r\n            <tbody>\r\n                <tr>\r\n                    <td>Name:</td>\r\n                    <td><input type=\"text\" id=\"name\" name=\"name\" value=\"");
            __w.Write(HttpUtility.HtmlEncode(template.Rows[0]["name"]));
            __w.Write("\" style=\"width: 300px;\" class=\"required\"/></td>\r\n                </tr>\r\n                ");

            // The loop below copies the text piece by piece into templateText, rewriting each
            // inline image marker as it goes. position marks the first character not yet copied.
            string originalText = template.Rows[0]["text"].ToString();
            string templateText = "";
            int position = 0;
            int imageIndex;
            // Searches the uncopied tail for the marker, src="cid:[draggedimg]@, which is 22
            // characters long. The search result is relative to the tail, so it is shifted back by
            // position on the next line.
            while ((imageIndex = originalText.Substring(position, originalText.Length - position).IndexOf("src=\"cid:[draggedimg]@")) > -1)
            {
                imageIndex += position;
                // Looks for the closing quote starting 15 characters into the marker, past the
                // quote that opens the attribute. The result is turned back into an index in the
                // whole text, so each marker needs a closing quote after it.
                int quoteIndex = originalText.Substring(imageIndex + 15).IndexOf('"') + imageIndex + 15;
                // Copies the text up to and including src=" (the marker index plus 5), then the
                // file URL, then the name that follows the @ (from marker index plus 22 up to the
                // quote), then a closing quote. Example: with id 12, <img
                // src="cid:[draggedimg]@a.png"> becomes <img src=" + prefix +
                // helpdesk/templatefiles/_12_a.png">.
                templateText = templateText + originalText.Substring(position, imageIndex + 5 - position) + GARTATRO.General.PathPrefix() + "helpdesk/templatefiles/_" + Request["id"] + "_" + originalText.Substring(imageIndex + 22, quoteIndex - (imageIndex + 22)) + "\"";
                // Skips past the original closing quote, because a new one was already appended
                // with the URL.
                position = quoteIndex + 1;
            }
            // Appends whatever follows the last marker. With no markers at all, this copies the
            // whole text unchanged.
            templateText += originalText.Substring(position, originalText.Length - position);

            __w.Write("\r\n                <tr>\r\n                    <td valign=\"top\">Text:</td>\r\n                    <td><textarea rows=\"10\" cols=\"170\" style=\"resize: none;\" class=\"\" id=\"templatetext\" name=\"templatetext\">");
            // The rewritten text is HTML-encoded for the textarea, so the browser shows the markup
            // as text instead of parsing it.
            __w.Write(HttpUtility.HtmlEncode(templateText));
            __w.Write("</textarea></td>\r\n                </tr>\r\n                <tr><td></td><td id=\"pasteBtn\" style=\"text-align: center\"></td></tr>\r\n                <tr><td></td><td><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            WriteUTF8ResourceString(__w, 67063, 364, true);
            __w.Write(GARTATRO.Tr.Do("Category", new object[0]));
            __w.Write(":</label></td>\r\n                    <td>\r\n                        <select id=\"templatecategory\" name=\"templatecategory\">\r\n                            ");
            foreach (DataRow category in categories.Rows)
            {
                __w.Write("\r\n                                    <option value=\"");
                __w.Write(category["categoryid"]);
                __w.Write("\" ");
                // Category ids are compared as strings, so the one matching the template's
                // categoryid gets selected. If none matches, the browser falls back to the first
                // option.
                if (category["categoryid"].ToString() == template.Rows[0]["categoryid"].ToString())
                {
                    __w.Write("selected=\"selected\"");
                }
                __w.Write(">");
                __w.Write(HttpUtility.HtmlEncode(category["name"]));
                __w.Write("</option> \r\n                                ");
            }
            __w.Write("\r\n                        </select>\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n                    <td valign=\"top\"><label for=\"templatefiles\">");
            __w.Write(GARTATRO.Tr.Do("Files", new object[0]));
            __w.Write(":</label></td>\r\n                    <td>\r\n                        <div style=\"position: relative;\">\r\n                            <a id=\"ButtonBrowseOverlap\" title=\"");
            __w.Write(GARTATRO.Tr.Do("Drag & drop documents on the text area above to add multiple attachments at once", new object[0]));
            __w.Write(".\" class=\"btn infoIcon\" style=\"min-width: 105px;margin-left:0px;margin-bottom: 5px;\"><img alt=\"\" src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/icon-paperclip.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;");
            __w.Write(GARTATRO.Tr.Do("Add attachment", new object[0]));
            WriteUTF8ResourceString(__w, 67427, 299, true);

            // Attachments live in helpdesk/templatefiles under the application root. The list is
            // written only when that folder exists.
            string templateFilesPath = Server.MapPath("~") + "/helpdesk/templatefiles/";
            if (Directory.Exists(templateFilesPath))
            {
                DirectoryInfo templateFilesDirectory = new DirectoryInfo(templateFilesPath);
                // Files belonging to this template are matched by the pattern id_*, so template 12
                // picks up names such as 12_report.pdf.
                FileInfo[] templateFiles = templateFilesDirectory.GetFiles(Request["id"] + "_*");
                // Length of the id plus its underscore. For id 12 this is 3, so 12_report.pdf
                // shows as report.pdf while data-name keeps the full file name.
                int prefixLength = Request["id"].Length + 1;
                __w.Write("\r\n            <ul id=\"currentfiles\" style=\"display: none;\">\r\n                ");
                foreach (FileInfo templateFile in templateFiles)
                {
                    string displayName = templateFile.Name.Substring(prefixLength, templateFile.Name.Length - prefixLength);
                    __w.Write("\r\n                    <li><div class=\"MultiFile-label ExistingFile\" data-name=\"");
                    __w.Write(HttpUtility.HtmlEncode(templateFile.Name));
                    __w.Write("\">\r\n                        <a href=\"#\">x</a>\r\n                        <span class=\"MultiFile-title\" title=\"File selected: ");
                    __w.Write(HttpUtility.HtmlEncode(displayName));
                    __w.Write("\">&nbsp;<img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("images/");
                    // The icon next to each file is chosen from the shortened display name, not
                    // from the stored file name.
                    __w.Write(GARTATRO.General.GetIcon(displayName));
                    __w.Write("\" alt=\"\"/><b>");
                    __w.Write(HttpUtility.HtmlEncode(displayName));
                    __w.Write("</b></span>\r\n                    </div></li>  \r\n                ");
                }
                __w.Write("\r\n            </ul>\r\n        ");
            }
            // The hidden inlineattachments input starts at 0 and filestodelete starts empty, for
            // every template shown.
            __w.Write("\r\n        <input type=\"hidden\" id=\"inlineattachments\" name=\"inlineattachments\" value=\"0\"/>\r\n        <input type=\"hidden\" id=\"filestodelete\" name=\"filestodelete\" value=\"\"/>\r\n    ");
        }

        /// <summary>
        /// Form for the addtemplate action, drawn by __Renderaddtemplatefrm.
        /// </summary>
        private HtmlForm __BuildControladdtemplatefrm()
        {
            HtmlForm form = new HtmlForm();
            addtemplatefrm = form;
            form.ID = "addtemplatefrm";
            form.Method = "post";
            form.Enctype = "multipart/form-data";
            ((IAttributeAccessor)form).SetAttribute("class", "frmConfigPopup");
            form.SetRenderMethodDelegate(new RenderMethod(__Renderaddtemplatefrm));
            return form;
        }

        /// <summary>
        /// Writes the add-template form almost entirely from resource slices. It splices in the
        /// path prefix and three translated strings for the files label, the drag-and-drop hint and
        /// the attachment button.
        /// </summary>
        private void __Renderaddtemplatefrm(HtmlTextWriter __w, Control parameterContainer)
        {
            WriteUTF8ResourceString(__w, 67726, 692, true);
            __w.Write(GARTATRO.General.PathPrefix());
            WriteUTF8ResourceString(__w, 68418, 395, true);
            __w.Write(GARTATRO.Tr.Do("Files", new object[0]));
            __w.Write(":</label></td>\r\n                    <td>\r\n                        <div style=\"position: relative;\">\r\n                            <a id=\"ButtonBrowseOverlap\" title=\"");
            __w.Write(GARTATRO.Tr.Do("Drag & drop documents on the text area above to add multiple attachments at once", new object[0]));
            __w.Write(".\" class=\"btn infoIcon\" style=\"min-width: 105px;margin-bottom: 5px\"><img alt=\"\" src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/icon-paperclip.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;");
            __w.Write(GARTATRO.Tr.Do("Add attachment", new object[0]));
            WriteUTF8ResourceString(__w, 68813, 429, true);
        }

        /// <summary>
        /// Form for the addfieldtovalue action, drawn by __Renderaddfieldtovaluefrm.
        /// </summary>
        private HtmlForm __BuildControladdfieldtovaluefrm()
        {
            HtmlForm form = new HtmlForm();
            addfieldtovaluefrm = form;
            form.ID = "addfieldtovaluefrm";
            form.Method = "post";
            form.Enctype = "multipart/form-data";
            ((IAttributeAccessor)form).SetAttribute("class", "frmConfigPopup");
            form.SetRenderMethodDelegate(new RenderMethod(__Renderaddfieldtovaluefrm));
            return form;
        }

        /// <summary>
        /// Lists the fields that can be linked under one field value, with the value id taken from
        /// the id request value, as list items carrying data-fid. It ends with an empty hidden
        /// selectedfields input.
        /// </summary>
        private void __Renderaddfieldtovaluefrm(HtmlTextWriter __w, Control parameterContainer)
        {
            __w.Write(" \r\n        ");
            // The first condition drops fields already linked to this value. The second drops the
            // field that owns the value, so a field is never offered under its own value. The same
            // @p1 parameter serves both subqueries.
            DataTable fields = GARTATRO.DB.ExecuteDataset("SELECT fieldid, name FROM htblcustomfields WHERE fieldid NOT IN (SELECT fieldid FROM htblcustomfieldvaluelinks WHERE fieldvalueid = @p1) AND fieldid NOT IN (SELECT fieldid FROM htblcustomfieldvalues WHERE fieldvalueid = @p1) ORDER BY name", new IDbDataParameter[] { GARTATRO.DB.NewDBParameter("@p1", Request["id"]) });
            __w.Write("\r\n        <ul style=\"width: 100%; margin: 0px; padding: 0px; overflow-y: auto;\">\r\n            ");
            foreach (DataRow field in fields.Rows)
            {
                __w.Write("\r\n                <li data-fid=\"");
                __w.Write(HttpUtility.HtmlEncode(field["fieldid"]));
                __w.Write("\">");
                __w.Write(HttpUtility.HtmlEncode(field["name"]));
                __w.Write("</li> \r\n            ");
            }
            __w.Write("\r\n        </ul>\r\n        <input type=\"hidden\" id=\"selectedfields\" name=\"selectedfields\"/>\r\n    ");
        }

        /// <summary>
        /// Form for the addvalues action, drawn by __Renderaddvaluefrm.
        /// </summary>
        private HtmlForm __BuildControladdvaluefrm()
        {
            HtmlForm form = new HtmlForm();
            addvaluefrm = form;
            form.ID = "addvaluefrm";
            form.Method = "post";
            form.Enctype = "multipart/form-data";
            ((IAttributeAccessor)form).SetAttribute("class", "frmConfigPopup");
            form.SetRenderMethodDelegate(new RenderMethod(__Renderaddvaluefrm));
            return form;
        }

        /// <summary>
        /// Writes the add-values form: five value rows, the colour palette, and hidden inputs
        /// holding the row count and the type of the field whose id is in the request.
        /// </summary>
        private void __Renderaddvaluefrm(HtmlTextWriter __w, Control parameterContainer)
        {
            __w.Write(" \r\n        \r\n        <p>Values:</p>\r\n        <div id=\"manualfieldinput\">\r\n            <table id=\"valuestable\" style=\"width: 100%; margin: 0px; padding: 0px;\">\r\n                ");
            // Same five rows and input names as in __RenderForm3, from val1 and color1 with
            // color21 up to val5 and color5 with color25.
            for (int valueIndex = 1; valueIndex < 6; valueIndex++)
            {
                WriteUTF8ResourceString(__w, 69242, 270, true);
                __w.Write(HttpUtility.HtmlEncode(valueIndex));
                __w.Write("\" name=\"color");
                __w.Write(HttpUtility.HtmlEncode(valueIndex));
                __w.Write("\"/><input type=\"hidden\" class=\"colors2\" id=\"color2");
                __w.Write(HttpUtility.HtmlEncode(valueIndex));
                __w.Write("\" name=\"color2");
                __w.Write(HttpUtility.HtmlEncode(valueIndex));
                __w.Write("\"/>\r\n                            <div style=\"background-color: #ffffff;\"></div></div>\r\n                        </td>\r\n                        <td>\r\n                            <input style=\"width: 160px;\" type=\"text\" id=\"Text1\" name=\"val");
                __w.Write(HttpUtility.HtmlEncode(valueIndex));
                __w.Write("\"/>\r\n                        </td>\r\n                    </tr> \r\n                ");
            }
            __w.Write("\r\n            </table>\r\n            <a style=\"margin-left: 3px;\" href=\"#\" id=\"addvaluefield\" class=\"btn\" title=\"add value field\"><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            WriteUTF8ResourceString(__w, 69512, 328, true);
            // Same palette as in __RenderForm3: Metrocolors2 gives each swatch's background and
            // Metrocolors gives the matching second colour, by shared one-based index.
            int colorIndex = 1;
            foreach (string color in global::configuration_TicketContent_TicketContentActions.Metrocolors2)
            {
                string secondColor = global::configuration_TicketContent_TicketContentActions.Metrocolors[colorIndex - 1];
                __w.Write("\r\n                    <li style=\"background-color:");
                __w.Write(HttpUtility.HtmlEncode(color));
                __w.Write("; ");
                if (colorIndex % 5 != 0)
                {
                    __w.Write("margin-right: 8px;");
                }
                __w.Write("margin-bottom: 8px;\" data-color=\"");
                __w.Write(HttpUtility.HtmlEncode(color));
                __w.Write("\" data-color2=\"");
                __w.Write(secondColor);
                __w.Write("\"><div style=\"color: ");
                __w.Write(HttpUtility.HtmlEncode(secondColor));
                __w.Write("; background-color: ");
                __w.Write(HttpUtility.HtmlEncode(secondColor));
                __w.Write(";\"></div></li>\r\n                ");
                colorIndex++;
            }
            WriteUTF8ResourceString(__w, 69840, 296, true);
            __w.Write(GARTATRO.General.PathPrefix());
            // The hidden nroffields value is a fixed 5, matching the number of rows the loop above
            // writes; changing the loop bound means changing this value too.
            __w.Write("images/crossover_red.png\" width=\"20\" height=\"20\"/></div></li>\r\n            </ul>\r\n        </div>\r\n        \r\n        <input type=\"hidden\" id=\"nroffields\" name=\"nroffields\" value=\"5\"/>\r\n        <input type=\"hidden\" id=\"type\" name=\"type\" value=\"");
            // Reads the field's type code, using the id request value as a field id. The id must
            // name an existing field, because the result is turned into a string directly.
            object fieldType = GARTATRO.DB.ExecuteScalar("SELECT type FROM htblcustomfields WHERE fieldid = @p1", new IDbDataParameter[] { GARTATRO.DB.NewDBParameter("@p1", Request["id"]) });
            __w.Write(HttpUtility.HtmlEncode(fieldType.ToString()));
            __w.Write("\"/>\r\n    ");
        }

        /// <summary>
        /// Form for the deltickettype action, drawn by __Renderdeltickettypefrm.
        /// </summary>
        private HtmlForm __BuildControldeltickettypefrm()
        {
            HtmlForm form = new HtmlForm();
            deltickettypefrm = form;
            form.ID = "deltickettypefrm";
            form.Method = "post";
            form.Enctype = "multipart/form-data";
            ((IAttributeAccessor)form).SetAttribute("class", "frmConfigPopup");
            form.SetRenderMethodDelegate(new RenderMethod(__Renderdeltickettypefrm));
            return form;
        }

        /// <summary>
        /// Writes the delete-ticket-type dialog. It adds a warning block when special rules refer
        /// to the type, then lists every other enabled type as a replacement, and ends with an
        /// empty hidden newid input.
        /// </summary>
        private void __Renderdeltickettypefrm(HtmlTextWriter __w, Control parameterContainer)
        {
            __w.Write("\r\n        ");
            // Looks for rule actions of type 1 whose typeid is the ticket type being deleted. Only
            // whether any such row exists matters.
            DataTable ruleActions = GARTATRO.DB.ExecuteDataset("SELECT actionid FROM htblspecialrulesactions WHERE type = 1 AND typeid = @p1", new IDbDataParameter[] { GARTATRO.DB.NewDBParameter("@p1", Request["id"]) });
            // The warning's body is a fixed resource slice, written only when at least one rule
            // action matched.
            if (ruleActions.Rows.Count > 0)
            {
                __w.Write("\r\n            <table style=\"background: #ffffd5; padding: 3px; color: #262626; line-height: 20px; border-radius: 3px; margin: 0px 0px 5px 0px;\">\r\n                <tr>\r\n                    <td valign=\"top\"><img alt=\"\" src=\"");
                __w.Write(GARTATRO.General.PathPrefix());
                WriteUTF8ResourceString(__w, 70136, 342, true);
            }
            __w.Write("\r\n        <p>All tickets with this type will change to the following type:</p>\r\n        \r\n        ");
            // Replacement candidates exclude the type being deleted and any disabled type, and are
            // sorted by name.
            DataTable ticketTypes = GARTATRO.DB.ExecuteDataset("SELECT tickettypeid, typename, icon FROM htbltickettypes WHERE tickettypeid <> @p1 AND enabled = 1 ORDER BY typename", new IDbDataParameter[] { GARTATRO.DB.NewDBParameter("@p1", Request["id"]) });
            __w.Write("\r\n        \r\n        <div style=\"height: 350px; overflow-y: auto;\">\r\n            <table style=\"color: #ffffff;\">\r\n                ");
            foreach (DataRow ticketType in ticketTypes.Rows)
            {
                __w.Write("\r\n                    <tr data-id=\"");
                __w.Write(ticketType["tickettypeid"]);
                __w.Write("\" data-color=\"");
                // The type's colour is fetched from the cache by type id. The same lookup runs
                // twice, once for data-color and once for the inline text colour.
                __w.Write(GARTATRO.Controllers.CacheController.GetItemFromCache(GARTATRO.Enums.CacheItem.TicketType, GARTATRO.Enums.TranslationAttribute.Color, ticketType["tickettypeid"].ToString(), null));
                __w.Write("\" style=\"color: ");
                __w.Write(GARTATRO.Controllers.CacheController.GetItemFromCache(GARTATRO.Enums.CacheItem.TicketType, GARTATRO.Enums.TranslationAttribute.Color, ticketType["tickettypeid"].ToString(), null));
                __w.Write(";\">\r\n                        <td><img alt=\"\" src=\"");
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("helpdesk/icons/");
                __w.Write(HttpUtility.UrlEncode(ticketType["icon"].ToString()));
                __w.Write("\" valign=\"absbottom\" width=\"16\" height=\"16\"/></td>\r\n                        <td>");
                __w.Write(HttpUtility.HtmlEncode(ticketType["typename"]));
                __w.Write("</td>\r\n                    </tr>\r\n                ");
            }
            __w.Write("\r\n            </table>\r\n        </div>\r\n        <input type=\"hidden\" id=\"newid\" name=\"newid\"/>\r\n    ");
        }

        /// <summary>
        /// Form for the addtemplatecategory action. Its body is a fixed literal with a single name
        /// input, so it has no render method.
        /// </summary>
        private HtmlForm __BuildControladdtemplatecategoryfrm()
        {
            HtmlForm form = new HtmlForm();
            addtemplatecategoryfrm = form;
            form.ID = "addtemplatecategoryfrm";
            form.Method = "post";
            form.Enctype = "multipart/form-data";
            ((IAttributeAccessor)form).SetAttribute("class", "frmConfigPopup");
            ((IParserAccessor)form).AddParsedSubObject(new LiteralControl("\r\n        <table>\r\n            <tr>\r\n                <td><label for=\"name\">Name:</label></td>\r\n                <td><input type=\"text\" id=\"name\" name=\"name\" style=\"width: 250px;\"/></td>\r\n            </tr>\r\n        </table>\r\n    "));
            return form;
        }

        /// <summary>
        /// Form for the addticketsource action, drawn by __Renderaddsourcefrm.
        /// </summary>
        private HtmlForm __BuildControladdsourcefrm()
        {
            HtmlForm form = new HtmlForm();
            addsourcefrm = form;
            form.ID = "addsourcefrm";
            form.Method = "post";
            form.Enctype = "multipart/form-data";
            ((IAttributeAccessor)form).SetAttribute("class", "frmConfigPopup");
            form.SetRenderMethodDelegate(new RenderMethod(__Renderaddsourcefrm));
            return form;
        }

        /// <summary>
        /// Writes the add-source form: resource markup around an icon select with one option per
        /// entry of the inherited icons list.
        /// </summary>
        private void __Renderaddsourcefrm(HtmlTextWriter __w, Control parameterContainer)
        {
            WriteUTF8ResourceString(__w, 70478, 440, true);
            foreach (string icon in icons)
            {
                __w.Write("\r\n                        <option data-content=\"<img align='absbottom' style='float:none' width='16' height='16' src='");
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("helpdesk/icons/");
                // Here the icon name is URL-encoded inside the image path, and HTML-encoded for
                // the label and the option value.
                __w.Write(HttpUtility.UrlEncode(icon));
                __w.Write("'>&nbsp");
                __w.Write(HttpUtility.HtmlEncode(icon));
                __w.Write("\" value=\"");
                __w.Write(HttpUtility.HtmlEncode(icon));
                __w.Write("\"></option>\r\n                    ");
            }
            WriteUTF8ResourceString(__w, 70918, 278, true);
        }

        /// <summary>
        /// Form for the delsource action, drawn by __Renderdelsourcefrm.
        /// </summary>
        private HtmlForm __BuildControldelsourcefrm()
        {
            HtmlForm form = new HtmlForm();
            delsourcefrm = form;
            form.ID = "delsourcefrm";
            form.Method = "post";
            form.Enctype = "multipart/form-data";
            ((IAttributeAccessor)form).SetAttribute("class", "frmConfigPopup");
            form.SetRenderMethodDelegate(new RenderMethod(__Renderdelsourcefrm));
            return form;
        }

        /// <summary>
        /// Lists every source except the one being deleted as a replacement choice, and ends with
        /// an empty hidden repl input.
        /// </summary>
        private void __Renderdelsourcefrm(HtmlTextWriter __w, Control parameterContainer)
        {
            __w.Write(" \r\n    ");
            // This dialog reads the source id from sid, not id, so callers must pass that
            // parameter name.
            DataTable sources = GARTATRO.DB.ExecuteDataset("SELECT * FROM htblsource WHERE sourceid <> @p1", new IDbDataParameter[] { GARTATRO.DB.NewDBParameter("@p1", Request["sid"]) });
            __w.Write("\r\n    <p>All tickets with the deleted source type will get the following source type instead:</p>\r\n    <table>\r\n        ");
            foreach (DataRow source in sources.Rows)
            {
                __w.Write("\r\n            <tr data-sid=\"");
                __w.Write(source["sourceid"]);
                __w.Write("\">\r\n                <td><img src=\"");
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("images/");
                // Source icons are loaded from images/, whereas ticket type icons above come from
                // helpdesk/icons/.
                __w.Write(HttpUtility.UrlEncode(source["icon"].ToString()));
                __w.Write("\" width=\"16\" height=\"16\"/></td>\r\n                <td>");
                __w.Write(HttpUtility.HtmlEncode(source["name"]));
                __w.Write("</td>\r\n            </tr>\r\n        ");
            }
            __w.Write("\r\n    </table>\r\n    <input type=\"hidden\" id=\"repl\" name=\"repl\"/>\r\n");
        }

        /// <summary>
        /// Sets up the page and adds its fourteen forms as children in a fixed order. The
        /// dispatcher finds each form by that position.
        /// </summary>
        private void __BuildControlTree(configuration_ticketcontent_ticketcontentactions_aspx __ctrl)
        {
            // View state and event validation are both switched off for the whole page before any
            // child is added.
            __ctrl.ResponseEncoding = "utf-8";
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            // Culture is initialised before the forms are built, so anything culture-dependent
            // during the build sees the request's culture.
            InitializeCulture();
            IParserAccessor parser = __ctrl;
            // Resulting child indexes: 0 frmchangetypes, 1 addtickettype, 2 Form1, 3 Form2, 4
            // Form3, 5 typefieldform, 6 frmchangetemplatetext, 7 addtemplatefrm, 8
            // addfieldtovaluefrm, 9 addvaluefrm, 10 deltickettypefrm, 11 addtemplatecategoryfrm,
            // 12 addsourcefrm, 13 delsourcefrm. Inserting or reordering a line here shifts every
            // later index in __Render__control1.
            parser.AddParsedSubObject(__BuildControlfrmchangetypes());
            parser.AddParsedSubObject(__BuildControladdtickettype());
            parser.AddParsedSubObject(__BuildControlForm1());
            parser.AddParsedSubObject(__BuildControlForm2());
            parser.AddParsedSubObject(__BuildControlForm3());
            parser.AddParsedSubObject(__BuildControltypefieldform());
            parser.AddParsedSubObject(__BuildControlfrmchangetemplatetext());
            parser.AddParsedSubObject(__BuildControladdtemplatefrm());
            parser.AddParsedSubObject(__BuildControladdfieldtovaluefrm());
            parser.AddParsedSubObject(__BuildControladdvaluefrm());
            parser.AddParsedSubObject(__BuildControldeltickettypefrm());
            parser.AddParsedSubObject(__BuildControladdtemplatecategoryfrm());
            parser.AddParsedSubObject(__BuildControladdsourcefrm());
            parser.AddParsedSubObject(__BuildControldelsourcefrm());
            // With this delegate the page no longer renders its children on its own; only the one
            // form the dispatcher picks is written, and the rest are never rendered.
            __ctrl.SetRenderMethodDelegate(new RenderMethod(__Render__control1));
        }

        /// <summary>
        /// Turns one value row into the dictionary the editor's JSON expects: an id of fieldvalue_
        /// plus the value id, the HTML-encoded value, and the visible flag. fieldvalueid must be a
        /// non-null int and visible a non-null bool, because Field&lt;T&gt; reads them as those
        /// value types.
        /// </summary>
        private static Dictionary<string, object> ToValueEntry(DataRow valueRow)
        {
            return new Dictionary<string, object>
            {
                { "id", "fieldvalue_" + valueRow.Field<int>("fieldvalueid") },
                { "value", HttpUtility.HtmlEncode(valueRow.Field<string>("value")) },
                { "visible", valueRow.Field<bool>("visible") }
            };
        }

        /// <summary>
        /// Chooses what to render from the action request value. The checks run in order, and each
        /// matching branch writes its markup and returns. Every branch except getCustomFields also
        /// requires a non-postback request. An unknown action, or a postback for any other action,
        /// writes nothing from this method.
        /// </summary>
        private void __Render__control1(HtmlTextWriter __w, Control parameterContainer)
        {
            // Request's indexer looks through the query string, form, cookies and server
            // variables, so action may come from a URL or a posted field.
            string action = Request["action"];

            if (!IsPostBack && action == "alterteamstypes")
            {
                WriteUTF8ResourceString(__w, 71196, 687, true);
                // Index 0 is frmchangetypes, the team ticket-type picker, written after its page
                // header from the resource.
                parameterContainer.Controls[0].RenderControl(__w);
                __w.Write("    \r\n");
                return;
            }
            if (action == "addtickettype" && !IsPostBack)
            {
                WriteUTF8ResourceString(__w, 71883, 1633, true);
                parameterContainer.Controls[1].RenderControl(__w);
                __w.Write("    \r\n");
                return;
            }
            if (action == "addticketstate" && !IsPostBack)
            {
                WriteUTF8ResourceString(__w, 73516, 999, true);
                parameterContainer.Controls[2].RenderControl(__w);
                __w.Write("    \r\n");
                return;
            }
            if (action == "addpriority" && !IsPostBack)
            {
                WriteUTF8ResourceString(__w, 74515, 999, true);
                parameterContainer.Controls[3].RenderControl(__w);
                __w.Write("    \r\n");
                return;
            }
            // addcustomfield renders Form3 (index 4) after a longer resource header that includes
            // the path prefix.
            if (action == "addcustomfield" && !IsPostBack)
            {
                WriteUTF8ResourceString(__w, 75514, 716, true);
                __w.Write(GARTATRO.General.PathPrefix());
                WriteUTF8ResourceString(__w, 76230, 3538, true);
                parameterContainer.Controls[4].RenderControl(__w);
                __w.Write("    \r\n");
                return;
            }
            // altertypecustomfields writes style and script headers, then the type field form,
            // then a script. The script receives every custom field as a JSON dictionary that
            // records, for the current ticket type, which fields are selected and how they nest.
            if (action == "altertypecustomfields" && !IsPostBack)
            {
                WriteUTF8ResourceString(__w, 79768, 262, true);
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("images/openhand.cur) , move;\r\n        cursor: url(");
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("images/openhand.cur) , move;\r\n    }\r\n    \r\n    .draggable:active {\r\n        cursor: url(");
                __w.Write(GARTATRO.General.PathPrefix());
                WriteUTF8ResourceString(__w, 80030, 1113, true);
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("js/jquery.aautoscroll.2.4.js\" type=\"text/javascript\"></script>\r\n");

                // All values of all fields are loaded in one query sorted by visible, and filtered
                // per field in memory below, instead of one query per field.
                DataTable allValues = GARTATRO.DB.ExecuteDataset("SELECT htblcustomfieldvalues.fieldvalueid , htblcustomfieldvalues.fieldid, value, visible FROM htblcustomfieldvalues \r\n    order by visible", new IDbDataParameter[0]);
                // Same available and selected queries as __Rendertypefieldform runs when index 5
                // renders below, so both views see the same split of fields.
                DataTable availableFields = GARTATRO.DB.ExecuteDataset("SELECT * FROM htblcustomfields\r\n    WHERE fieldid NOT IN (SELECT fieldid FROM htbltickettypecustomfield WHERE tickettypeid = @typeid)\r\n    ORDER BY name", new IDbDataParameter[] { GARTATRO.DB.NewDBParameter("@typeid", Request["id"]) });
                DataTable selectedFields = GARTATRO.DB.ExecuteDataset("SELECT * FROM htblcustomfields\r\n    JOIN htbltickettypecustomfield ON htbltickettypecustomfield.fieldid = htblcustomfields.fieldid \r\n\tLEFT JOIN htblcustomfieldvaluelinks ON htblcustomfieldvaluelinks.fieldid = htbltickettypecustomfield.tickettypecustomfieldid\r\n\tWHERE tickettypeid = @typeid\r\n    ORDER BY orderindex", new IDbDataParameter[] { GARTATRO.DB.NewDBParameter("@typeid", Request["id"]) });
                // Keyed by custom_ plus the field id. Dictionary.Add throws on a repeated key, so
                // each field may appear once across both loops. The NOT IN in the available query
                // keeps a field out of both lists, but several link rows for one selected field
                // would repeat its key.
                Dictionary<string, Dictionary<string, object>> customFields = new Dictionary<string, Dictionary<string, object>>();

                foreach (DataRow selected in selectedFields.Rows)
                {
                    int fieldId = (int)selected["fieldid"];
                    // Picks this field's values out of the preloaded table, keeping the visible
                    // order, and maps each row through ToValueEntry.
                    List<Dictionary<string, object>> values = allValues.AsEnumerable()
                        .Where(row => (int)row["fieldid"] == fieldId)
                        .Select(ToValueEntry)
                        .ToList();
                    // Null link columns become null parentid and parentvalueid, which marks a
                    // top-level field in the JSON.
                    string parentId = selected["parentfieldid"] != DBNull.Value ? "custom_" + selected["parentfieldid"] : null;
                    // parentid uses the same custom_ prefix as the dictionary keys, and
                    // parentvalueid uses the same fieldvalue_ prefix as ToValueEntry ids, so both
                    // can be looked up directly.
                    string parentValueId = selected["fieldvalueid"] != DBNull.Value ? "fieldvalue_" + selected["fieldvalueid"] : null;
                    Dictionary<string, object> field = new Dictionary<string, object>();
                    field.Add("id", selected["fieldid"]);
                    field.Add("typefieldid", selected["tickettypecustomfieldid"]);
                    field.Add("name", HttpUtility.HtmlEncode(selected["name"]));
                    field.Add("type", selected["type"]);
                    field.Add("values", values);
                    field.Add("selected", true);
                    field.Add("required", (bool)selected["requiredOnCreation"]);
                    field.Add("requiredOnClosing", (bool)selected["requiredOnClosing"]);
                    field.Add("agentsOnly", (bool)selected["agentOnly"]);
                    field.Add("parentid", parentId);
                    field.Add("parentvalueid", parentValueId);
                    field.Add("collapsed", (bool)selected["collapsed"]);
                    field.Add("linked", (bool)selected["linked"]);
                    // orderindex is unboxed as byte, so the column must come back as that exact
                    // type or the cast throws.
                    field.Add("order", (byte)selected["orderindex"]);
                    customFields.Add("custom_" + selected["fieldid"], field);
                }

                // Unassigned fields get the same keys with every flag false, no parent ids and
                // order 1.
                foreach (DataRow available in availableFields.Rows)
                {
                    int fieldId = (int)available["fieldid"];
                    List<Dictionary<string, object>> values = allValues.AsEnumerable()
                        .Where(row => (int)row["fieldid"] == fieldId)
                        .Select(ToValueEntry)
                        .ToList();
                    Dictionary<string, object> field = new Dictionary<string, object>();
                    field.Add("id", available["fieldid"]);
                    field.Add("name", HttpUtility.HtmlEncode(available["name"]));
                    field.Add("type", available["type"]);
                    field.Add("values", values);
                    field.Add("selected", false);
                    field.Add("required", false);
                    field.Add("requiredOnClosing", false);
                    field.Add("agentsOnly", false);
                    field.Add("parentid", null);
                    field.Add("parentvalueid", null);
                    field.Add("collapsed", false);
                    field.Add("linked", false);
                    field.Add("order", 1);
                    customFields.Add("custom_" + available["fieldid"], field);
                }

                // The dictionary is serialized with Newtonsoft.Json. Names and values in it are
                // already HTML-encoded.
                string customFieldsJson = Newtonsoft.Json.JsonConvert.SerializeObject(customFields);
                __w.Write("\r\n\r\n\r\n<body>\r\n    ");
                parameterContainer.Controls[5].RenderControl(__w);
                __w.Write("\r\n</body>\r\n<script type=\"text/javascript\">\r\n    var customFields = JSON.parse(\"");
                // The JSON is escaped as a JavaScript string so it fits inside the JSON.parse("…")
                // literal opened just above. The browser therefore undoes two layers: the string
                // escape, then the JSON.
                __w.Write(HttpUtility.JavaScriptStringEncode(customFieldsJson));
                WriteUTF8ResourceString(__w, 81143, 5944, true);
                __w.Write(GARTATRO.General.PathPrefix());
                WriteUTF8ResourceString(__w, 87087, 284, true);
                __w.Write(GARTATRO.General.PathPrefix());
                WriteUTF8ResourceString(__w, 87371, 4106, true);
                __w.Write(GARTATRO.General.PathPrefix());
                WriteUTF8ResourceString(__w, 91477, 6049, true);
                __w.Write(GARTATRO.General.PathPrefix());
                WriteUTF8ResourceString(__w, 97526, 399, true);
                __w.Write(GARTATRO.General.PathPrefix());
                WriteUTF8ResourceString(__w, 97925, 1118, true);
                return;
            }
            // The template edit dialog, index 6.
            if (action == "changetemplatetext" && !IsPostBack)
            {
                WriteUTF8ResourceString(__w, 99043, 2691, true);
                parameterContainer.Controls[6].RenderControl(__w);
                __w.Write("\r\n");
                return;
            }
            if (action == "addtemplate" && !IsPostBack)
            {
                WriteUTF8ResourceString(__w, 101734, 2200, true);
                parameterContainer.Controls[7].RenderControl(__w);
                __w.Write("\r\n");
                return;
            }
            // addfieldtovalue renders index 8 and addvalues below renders index 9, each after its
            // own resource header.
            if (action == "addfieldtovalue" && !IsPostBack)
            {
                WriteUTF8ResourceString(__w, 103934, 1864, true);
                parameterContainer.Controls[8].RenderControl(__w);
                __w.Write(" \r\n");
                return;
            }
            if (action == "addvalues" && !IsPostBack)
            {
                WriteUTF8ResourceString(__w, 105798, 3575, true);
                __w.Write(GARTATRO.General.PathPrefix());
                WriteUTF8ResourceString(__w, 109373, 669, true);
                parameterContainer.Controls[9].RenderControl(__w);
                __w.Write(" \r\n");
                return;
            }
            if (action == "deltickettype" && !IsPostBack)
            {
                WriteUTF8ResourceString(__w, 110042, 1104, true);
                parameterContainer.Controls[10].RenderControl(__w);
                __w.Write(" \r\n");
                return;
            }
            // addtemplatecategory writes only its form (index 11), with no resource header.
            if (action == "addtemplatecategory" && !IsPostBack)
            {
                parameterContainer.Controls[11].RenderControl(__w);
                __w.Write(" \r\n");
                return;
            }
            // Renders the template table for the category in id: one row per template, plus a
            // dummy row, among markup and script from resource slices. The branch runs only when
            // id is not the empty string.
            if (action == "getcategory" && Request["id"] != "" && !IsPostBack)
            {
                WriteUTF8ResourceString(__w, 111146, 340, true);
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("images/icon-paperclip.png\"/>' : '';\r\n                            }, \"aTargets\": [3]\r\n                        },\r\n                        {\r\n                            \"fnRender\": function (data) {\r\n                                return '<a href=\"");
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("configuration/TicketContent/TicketContentActions.aspx?action=changetemplatetext\" class=\"changetemplate\"><img src=\"");
                __w.Write(GARTATRO.General.PathPrefix());
                WriteUTF8ResourceString(__w, 111486, 342, true);
                __w.Write(GARTATRO.General.PathPrefix());
                WriteUTF8ResourceString(__w, 111828, 312, true);
                // Templates in the category, sorted by name; each becomes one table row.
                DataTable templates = GARTATRO.DB.ExecuteDataset("SELECT * FROM htbltemplates WHERE categoryid=@p1 ORDER BY name ASC", new IDbDataParameter[] { GARTATRO.DB.NewDBParameter("@p1", Request["id"]) });
                __w.Write("     \r\n    <a href=\"");
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("configuration/TicketContent/TicketContentActions.aspx?action=addtemplate&cid=");
                // The category id goes into the Add Template link as cid, HTML-encoded.
                __w.Write(HttpUtility.HtmlEncode(Request["id"]));
                __w.Write("\" rel=\"tbltemplates\" class=\"btn AddForm\" title=\"Add Template\"><img src=\"");
                __w.Write(GARTATRO.General.PathPrefix());
                WriteUTF8ResourceString(__w, 112140, 566, true);
                foreach (DataRow template in templates.Rows)
                {
                    // Starts with an empty array, so a missing template folder shows as no
                    // attachments instead of failing.
                    FileInfo[] templateFiles = new FileInfo[0];
                    string templateFilesPath = Server.MapPath("~") + "/helpdesk/templatefiles/";
                    if (Directory.Exists(templateFilesPath))
                    {
                        DirectoryInfo templateFilesDirectory = new DirectoryInfo(templateFilesPath);
                        // Each template's files are matched with its id followed by _*, the same
                        // naming used by the template edit dialog.
                        templateFiles = templateFilesDirectory.GetFiles(template["templateid"] + "_*");
                    }
                    __w.Write("\r\n                <tr>\r\n                    <td><img src=\"");
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("images/card-export.png\" width=\"16\" height=\"16\" /></td>\r\n                    <td axis=\"templateid\" class=\"dummy lock\">");
                    __w.Write(HttpUtility.HtmlEncode(template["templateid"].ToString()));
                    __w.Write("</td>\r\n                    <td axis=\"name\" style=\"border-right: none;\">");
                    __w.Write(HttpUtility.HtmlEncode(template["name"].ToString()));
                    __w.Write("</td>\r\n                    <td axis=\"attachments\" class=\"lock\">");
                    // The attachments cell holds 1 when at least one file matches, and is left
                    // empty otherwise.
                    if (templateFiles.Any())
                    {
                        __w.Write("1");
                    }
                    __w.Write("</td>\r\n                    <td><a href=\"");
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("configuration/TicketContent/TicketContentActions.aspx?action=changetemplatetext\" class=\"changetemplate\"><img src=\"");
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("images/edit.png\" width=\"16\" height=\"16\"/></a></td>\r\n                    <td class=\"lock\"><a href=\"#\" class=\"altertextlanguages\" data-type=\"template\" data-id=\"");
                    __w.Write(HttpUtility.HtmlEncode(template["templateid"]));
                    __w.Write("\"><img alt=\"lang\" src=\"");
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("images/translate.png\" width=\"16\" height=\"16\"/></a></td>\r\n                    <td><a href=\"");
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("configuration/TicketContent/TicketContentActions.aspx\" rel=\"deltemplate\" class=\"table-action-deletelink\"><img src=\"");
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a></td>\r\n                </tr>\r\n            ");
                }
                // A trailing row with class dummy follows the real rows, its first cells taken
                // from a resource slice.
                __w.Write("\r\n                <tr class=\"dummy\">\r\n                    <td><img src=\"");
                __w.Write(GARTATRO.General.PathPrefix());
                WriteUTF8ResourceString(__w, 112706, 291, true);
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("configuration/TicketContent/TicketContentActions.aspx?action=changetemplatetext\" class=\"changetemplate\"><img src=\"");
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("images/edit.png\" width=\"16\" height=\"16\"/></a></td>\r\n                    <td class=\"lock\">\r\n                    <td><a href=\"");
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("configuration/TicketContent/TicketContentActions.aspx\" rel=\"deltemplate\" class=\"table-action-deletelink\"><img src=\"");
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a></td>\r\n                </tr>\r\n        </tbody>\r\n    </table>\r\n  ");
                return;
            }
            // Renders the custom field table from the inherited DsCustomFields. Unlike the other
            // branches it has no IsPostBack check, so it also answers postbacks.
            if (action == "getCustomFields")
            {
                WriteUTF8ResourceString(__w, 112997, 3592, true);
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("configuration/TicketContent/TicketContentActions.aspx?action=addcustomfield\" rel=\"tblcustomfields\" class=\"btn AddForm addcustomfield\" title=\"Add Custom Field\"><img src=\"");
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\"/>&nbsp;Add Custom Field</a>\r\n                &nbsp;<a href=\"#\" data-expanded=\"0\" id=\"expandcustomvalues\" class=\"btn\"><img width=\"9\" height=\"9\" style=\"padding-top:1px;\" src=\"");
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("images/expand.gif\">&nbsp;Expand all values</a>\r\n                <img align=\"absmiddle\" class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"");
                __w.Write(GARTATRO.General.PathPrefix());
                WriteUTF8ResourceString(__w, 116589, 1280, true);
                foreach (DataRow customField in DsCustomFields.Rows)
                {
                    // The field named OLD_TICKET_ID is handled as a fixed field. It gets a
                    // different icon, locked cells, the text Numeric instead of a type select, and
                    // no translate or delete links.
                    bool isOldTicketId = customField["name"].ToString() == "OLD_TICKET_ID";
                    int fieldType = (int)customField["type"];
                    // Only type codes 4, 5, 10 and 12 count as having values. They show the Show
                    // values link; every other type shows No values needed.
                    bool hasValues = fieldType == 4 || fieldType == 5 || fieldType == 10 || fieldType == 12;

                    __w.Write("\r\n                            <tr>\r\n                                <td><img src=\"");
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("images/customfields");
                    // Adds a 2 to the icon name only for OLD_TICKET_ID, so it uses
                    // customfields2.png while other fields use customfields.png.
                    __w.Write(isOldTicketId ? "2" : "");
                    __w.Write(".png\" width=\"16\" height=\"16\" /></td>\r\n                                <td axis=\"fieldid\" class=\"dummy lock\">");
                    __w.Write(HttpUtility.HtmlEncode(customField["fieldid"].ToString()));
                    __w.Write("</td>\r\n                                <td axis=\"name\" ");
                    if (isOldTicketId)
                    {
                        __w.Write("class=\"lock\"");
                    }
                    __w.Write(">");
                    __w.Write(HttpUtility.HtmlEncode(customField["name"].ToString()));
                    __w.Write("</td>\r\n                                <td axis=\"labeltext\" ");
                    if (isOldTicketId)
                    {
                        __w.Write("class=\"lock\"");
                    }
                    __w.Write(">");
                    __w.Write(HttpUtility.HtmlEncode(customField["labeltext"].ToString()));
                    __w.Write("</td>\r\n                                <td  ");
                    if (isOldTicketId)
                    {
                        __w.Write("class=\"lock\"");
                    }
                    __w.Write(">\r\n                                    ");
                    if (isOldTicketId)
                    {
                        __w.Write("\r\n                                        Numeric\r\n                                    ");
                    }
                    else
                    {
                        __w.Write("\r\n                                        <select class=\"customtypeselect\" title=\"type\" name=\"type\" style=\"font-size:11px;\">\r\n                                            ");
                        foreach (DataRow typeRow in CustomFieldTypes.Rows)
                        {
                            __w.Write("\r\n                                                <option value=\"");
                            __w.Write(HttpUtility.HtmlEncode(typeRow["typeid"]));
                            __w.Write("\" ");
                            // Marks the option whose typeid equals the field's type code as
                            // selected. If no option matches, the browser shows the first one.
                            if (fieldType == (int)typeRow["typeid"])
                            {
                                __w.Write(" selected='selected'");
                            }
                            __w.Write(">");
                            __w.Write(HttpUtility.HtmlEncode(typeRow["typename"]));
                            __w.Write("</option>\r\n                                            ");
                        }
                        __w.Write("\r\n                                        </select>\r\n                                    ");
                    }
                    __w.Write("\r\n                                </td>\r\n                                <td class=\"lock\">");
                    // The linked column shows Yes whenever linkcount is above zero. linkcount must
                    // come back as an int for the unboxing cast.
                    __w.Write((int)customField["linkcount"] > 0 ? "Yes" : "No");
                    __w.Write("</td>\r\n                                <td class=\"lock\"  ");
                    if (isOldTicketId)
                    {
                        __w.Write("class=\"lock\"");
                    }
                    __w.Write(">\r\n                                    <a href=\"#\" class=\"showdetails\" ");
                    if (!hasValues)
                    {
                        __w.Write("style=\"display: none;\"");
                    }
                    __w.Write("><img src=\"");
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("images/expand.gif\" width=\"9\" height=\"9\" style=\"padding-top:1px;\"/>&nbsp;Show values</a>\r\n                                    <span class=\"shownovalues\" style=\"color: lightgrey; ");
                    if (hasValues)
                    {
                        __w.Write("display: none;");
                    }
                    __w.Write("\">No values needed.</span>\r\n                                    <div style=\"display: none;\">\r\n                                        <a href=\"#\" class=\"btn addvalues\" data-fid=\"");
                    __w.Write(HttpUtility.HtmlEncode(customField["fieldid"].ToString()));
                    __w.Write("\" style=\"margin-left: 5px; margin-top: 10px; margin-bottom: 5px;\"><img src=\"");
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px;\"/>&nbsp;Values</a>\r\n                                        ");
                    // Loads this field's values, one query per table row, leaving out any value
                    // equal to the text Filled In.
                    DataTable fieldValues = GARTATRO.DB.ExecuteDataset("SELECT * FROM htblcustomfieldvalues WHERE fieldid = @p1 AND value <> 'Filled In'", new IDbDataParameter[] { GARTATRO.DB.NewDBParameter("@p1", customField["fieldid"]) });
                    foreach (DataRow fieldValue in fieldValues.Rows)
                    {
                        __w.Write("\r\n                                            <div style=\"width: 100%; *float: left;\" data-fvid=\"");
                        __w.Write(HttpUtility.HtmlEncode(fieldValue["fieldvalueid"]));
                        __w.Write("\">\r\n                                                <div class=\"lijntje\" style=\"position: relative;\">\r\n                                                    <div class=\"customfieldcolorselect\" style=\"background-color:");
                        __w.Write(HttpUtility.HtmlEncode(fieldValue["color"]));
                        __w.Write("; ");
                        // The colour swatch is written for every value but hidden unless the
                        // field's type code is 10.
                        if (fieldType != 10)
                        {
                            __w.Write("display: none;");
                        }
                        __w.Write("\">\r\n                                                        <div style=\"background-color: ");
                        __w.Write(HttpUtility.HtmlEncode(fieldValue["color2"]));
                        __w.Write(";\"></div>\r\n                                                    </div>\r\n                                                    <span class=\"grr editcustomvalue\" title=\"Click to edit\" style=\"float: left; width: auto; cursor: text;\">");
                        __w.Write(HttpUtility.HtmlEncode(fieldValue["value"]));
                        WriteUTF8ResourceString(__w, 117869, 417, true);
                    }
                    __w.Write("\r\n                                    </div>\r\n                                </td>\r\n                                <td class=\"lock\" valign=\"top\">\r\n                                     ");
                    // Translate and delete links are left out for OLD_TICKET_ID, so that field can
                    // be neither translated nor deleted from this table.
                    if (!isOldTicketId)
                    {
                        __w.Write("\r\n                                        <a href=\"#\" class=\"alteritemlanguages\" data-type=\"customfield\" data-id=\"");
                        __w.Write(HttpUtility.HtmlEncode(customField["fieldid"]));
                        __w.Write("\"><img alt=\"lang\" src=\"");
                        __w.Write(GARTATRO.General.PathPrefix());
                        __w.Write("images/translate.png\" width=\"16\" height=\"16\"/></a>\r\n                                    ");
                    }
                    __w.Write("\r\n                                </td>\r\n                                <td valign=\"top\" class=\"lock\">\r\n                                    ");
                    if (!isOldTicketId)
                    {
                        __w.Write("\r\n                                        <a href=\"#\" class=\"delcustomfield\"><img src=\"");
                        __w.Write(GARTATRO.General.PathPrefix());
                        __w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a>\r\n                                    ");
                    }
                    __w.Write("\r\n                                </td>\r\n                            </tr>\r\n                      ");
                }
                // Trailing dummy row, built like the one in the template table, with its middle
                // taken from a resource slice.
                __w.Write("\r\n                            <tr class=\"dummy\">\r\n                                <td><img src=\"");
                __w.Write(GARTATRO.General.PathPrefix());
                WriteUTF8ResourceString(__w, 118286, 591, true);
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a></td>\r\n                            </tr>\r\n                    </tbody>\r\n                </table>\r\n");
                return;
            }
            // addticketsource renders index 12 and delsource below renders index 13. delsource has
            // no return because it is the last check.
            if (action == "addticketsource" && !IsPostBack)
            {
                WriteUTF8ResourceString(__w, 118877, 409, true);
                parameterContainer.Controls[12].RenderControl(__w);
                __w.Write("    \r\n");
                return;
            }
            if (action == "delsource" && !IsPostBack)
            {
                WriteUTF8ResourceString(__w, 119286, 965, true);
                parameterContainer.Controls[13].RenderControl(__w);
                __w.Write("    \r\n");
            }
        }

        /// <summary>
        /// Page setup that runs before any request processing. The base setup comes first, then the
        /// string resource is registered, then the control tree is built, then the file
        /// dependencies are added.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            // This must come before __BuildControlTree, because Form1 and Form2 already cut
            // literal controls out of the string resource while they are being built.
            SetStringResourcePointer(__stringResource, 0);
            // Builds the forms in the order the dispatcher's indexes assume, and hands page
            // rendering to __Render__control1.
            __BuildControlTree(this);
            // Registers the wrapped .aspx and code-behind paths as dependencies of this page
            // instance.
            AddWrappedFileDependencies(__fileDependencies);
        }

        /// <summary>
        /// Returns a fixed value for this page type rather than computing one.
        /// </summary>
        public override int GetTypeHashCode()
        {
            return 424947894;
        }

        /// <summary>
        /// Adds nothing to the base handler. Request processing, including the render that reaches
        /// the dispatcher, runs in base.ProcessRequest.
        /// </summary>
        public override void ProcessRequest(HttpContext context)
        {
            base.ProcessRequest(context);
        }
    }
}
