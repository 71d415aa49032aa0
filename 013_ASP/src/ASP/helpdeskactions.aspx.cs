/*
 * Renders one help-desk custom field as an HTML table row written straight to the response, then
 * recursively renders the fields linked to it. The field definition comes from an explicit
 * linked-field dictionary, from the ticket type's field set, or from the global cached custom
 * fields. Its stored value comes from the passed field's Data or, failing that, from a query on
 * htblticketcustomfield for the request's ticketid. A switch on the field type builds the input
 * markup, each input carrying CSS classes and data- attributes for value ids, linked ids and
 * required flags. After the row, fields linked to the "Filled In" value or to the chosen value(s)
 * are rendered one level deeper, sharing fieldCount by reference and reading their values from
 * dataResults.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using GARTATRO;
using System.Data;
using GARTATRO.Models;
using Controllers = GARTATRO.Controllers;
using Enums = GARTATRO.Enums;

namespace ASP
{
    public partial class helpdesk_helpdeskactions_aspx : global::helpdesk_HelpdeskActions
    {
        /// <summary>
        /// Writes the row for customField and then its linked children. nestCount of -1 draws no
        /// indent arrow, and each recursive level adds 1. fieldCount is passed by ref, so it counts
        /// every row written across the whole recursion. dataResults must hold an entry for each
        /// linked field that gets rendered, because it is read with the indexer. fields is set only
        /// by recursive calls and replaces the ticket type's field set.
        /// </summary>
        private void RenderCustomField(HDCustomField customField, int nestCount, int typeID, bool independant, ref int fieldCount, Dictionary<int, HDCustomField> dataResults, bool hasEditRights, Dictionary<int, HDCustomField> fields = null)
        {
            // fieldsObj stays null when no fields dictionary is passed and typeID is not a known
            // ticket type. In that case nothing is written at all.
            Dictionary<int, HDCustomField> fieldsObj = null;
            var ticketTypes = Controllers.TicketTypeController.GetClonedCachedTicketTypes();
            if (fields != null)
            {
                fieldsObj = fields;
            }
            else if (ticketTypes.ContainsKey(typeID))
            {
                fieldsObj = ticketTypes[typeID].CustomFields;
            }

            if (fieldsObj != null) //to prevent invalid ticket types
            {
                // Fields marked AgentsOnly are written only when the current user is an agent and
                // hasEditRights is true. Linked children are checked again here when they recurse
                // into this method.
                if(customField.AgentsOnly == false || (GARTATRO.User.Current().IsAgent() && hasEditRights != false))
                {
                    // inCurrentField records whether the field belongs to the active field set. It
                    // also decides, together with independant, whether the field is drawn.
                    bool inCurrentField = fieldsObj.ContainsKey(customField.HDCustomFieldID);
                    var customFieldId = customField.HDCustomFieldID;
                    HDCustomField currentField = null;
                    var cachedFields = Controllers.HDCustomFieldController.GetClonedCachedCustomFields();
                    // The definition is taken from the active field set first and from the global
                    // custom-field cache second. If neither holds the id, currentField stays null
                    // and the check below writes nothing.
                    if (inCurrentField) { currentField = fieldsObj[customField.HDCustomFieldID]; }
                    else if (cachedFields.ContainsKey(customFieldId)) { currentField = cachedFields[customFieldId]; }

                    // An independent field is drawn only when it is not part of the active field
                    // set. Non-independent calls, including every recursive call, always go on.
                    if (!independant || !inCurrentField)
                    {
                        if (currentField != null)
                        {

                            var type = currentField.Type;
                            var fid = currentField.TypeCustomFieldID;
                            var linkedClass = "";
                            // A child field gets the class c_<ParentID>, for example c_15, which
                            // links its row to its parent on the page.
                            if (currentField.ParentID != 0)
                                linkedClass = "c_" + currentField.ParentID;

                            var reqClass = currentField.Required ? "req" : "";
                            var requiredOnClosingClass = currentField.RequiredOnClosing ? "requiredOnClosing" : "";

                            // The element id uses the type-field id when there is one, otherwise
                            // the custom-field id. For example, fid 12 gives "c_12", and fid 0
                            // with field id 7 gives "cf_7". The name attribute is always
                            // c_<customFieldId>.
                            var inputFieldId = fid != 0 ? "c_" + fid : "cf_" + customFieldId;

                            var values = currentField.Values;

                            var data = "";
                            // A value already on the passed field wins. Otherwise the first
                            // non-empty stored row for this field and the request's ticketid is
                            // used, or an empty string when there is no such row.
                            if(!string.IsNullOrEmpty(customField.Data))
                            {
                                data = customField.Data;
                            }
                            else
                            {
                                var dtResult = DB.ExecuteDataset("SELECT * FROM htblticketcustomfield WHERE fieldid = @fieldid AND data <> '' AND ticketid=@ticketid", DB.NewDBParameter("@fieldid", customField.HDCustomFieldID), DB.NewDBParameter("@ticketid", Request["ticketid"]));
                                data = dtResult.Rows.Count > 0 ? (string)dtResult.Rows[0]["data"] : "";
                            }
                           // The count goes up once per written row, before any markup is emitted.
                           fieldCount++;

                            var extraClass = independant == true ? "independantCustomField" : "customfield";

                            // Each row carries data-cfid always and data-fid only when fid is
                            // nonzero. Its class is independantCustomField or customfield, plus
                            // the parent-link class.
                            Response.Write("<tr " + (fid != 0 ? "data-fid='" + fid + "'" : "") + @" data-cfid='" + customFieldId + @"'  class='" + extraClass + " " + linkedClass + "'>");
                            Response.Write(@"<td valign='top' >");

                            // For checkboxes the label targets "c" + inputFieldId, which is the id
                            // of the visible checkbox. The hidden input below keeps the plain id.
                            // When nestCount is 2 the arrow image is indented 20px.
                            Response.Write(@"<label for='" + (type == Enums.CustomFieldType.checkbox ? "c" : "") + inputFieldId + "' " + (type == Enums.CustomFieldType.checkbox ? " class='checkboxLbl' " : "") + @" style='white-space:nowrap;float: none;display: inline-block'>" + (nestCount == -1 ? "" : "<img style='margin-left: " + nestCount * 10 + "px; margin-right: 5px;' alt='' src='/images/ar3.gif' valign='absbottom' width='16' height='16'>") + @HttpUtility.HtmlEncode(Controllers.CacheController.GetItemFromCache(Enums.CacheItem.Custom_field, Enums.TranslationAttribute.Name, customFieldId.ToString()))  + ":</label>");
                            Response.Write("</td>");
                            Response.Write("<td style='white-space: nowrap'>");

                            // An empty, hidden displayspan div is written into every value cell
                            // before the input.
                            Response.Write(@"<div class='displayspan' style='display: none;'></div>");
                  
                            var filledIn = "";
                            // The id of the value named "Filled In" is written as the
                            // filledInLinked attribute on the inputs, or an empty string when no
                            // such value exists. SingleOrDefault throws if more than one value has
                            // that name.
                            var linkedfilledInVal = values == null ? null : values.SingleOrDefault(selection => selection.Value.Name == "Filled In").Value;
                            if (linkedfilledInVal != null)
                            {
                                var linkedFilledIn = linkedfilledInVal.CustomFieldValueID;
                                filledIn = linkedFilledIn.ToString();
                            }

                            switch (type)
                            {
                                case Enums.CustomFieldType.text:
                                case Enums.CustomFieldType.megaText:
                                    // Text and megaText share one single-line input. data-type is
                                    // written as the enum name here, while the other cases write
                                    // fixed numbers.
                                    var textbox = (@"<input class='editfield stylish " + reqClass + " " + requiredOnClosingClass + @"' data-type='" + type + @"' id='" + inputFieldId + @"' name='c_" + customFieldId + @"' value='" + HttpUtility.HtmlEncode(data) + @"' filledInLinked='" + filledIn + @"' ");
                                    textbox = textbox + @"style='max-width: 253px;width: 253px' type='text' value='' />";
                                    Response.Write(textbox);
                                    break;

                                case Enums.CustomFieldType.textArea:
                                    var textarea = (@"<textarea class='editfield stylish " + reqClass + " " + requiredOnClosingClass + @"' data-type='1' id='" + inputFieldId + @"' name='c_" + customFieldId + @"' filledInLinked='" + filledIn + @"' ");
                                    textarea = textarea + @"style='max-width: 253px; width: 229px;height:100px;' >" + HttpUtility.HtmlEncode(data) + "</textarea>";
                                    Response.Write(textarea);
                                    break;

                                case Enums.CustomFieldType.dateTime:
                                    DateTime outdate;
                                    // A stored value that parses as a date is reformatted with the
                                    // current user's DateFormat. A value that does not parse is
                                    // shown as an empty box.
                                    bool success = DateTime.TryParse(data, out outdate);
                                    data = success ? outdate.ToString(GARTATRO.User.Current().DateFormat) : "";
                                    var datetext = (@"<input data-type='2' class='datepicker2 editfield stylish " +  reqClass + " " + requiredOnClosingClass + @"' type='text'  id='" + inputFieldId + @"' name='c_" + customFieldId + @"' value='" + HttpUtility.HtmlEncode(data) + @"' filledInLinked='" + filledIn + @"' ");
                                    datetext = datetext + @"style='width: 116px;'/>";
                                    Response.Write(datetext);
                                    break;

                                case Enums.CustomFieldType.checkbox:
                                    var onLinked = "";
                                    // onLinked and offLinked carry the ids of the values named "1"
                                    // and "0". They let checked and unchecked states map to value
                                    // ids.
                                    var linked = values == null ? null : values.SingleOrDefault(selection => selection.Value.Name.ToString() == "1").Value;
                                    if (linked != null)
                                    {
                                        var linkedFieldValueID = linked.CustomFieldValueID;
                                        onLinked = linkedFieldValueID.ToString();

                                    }

                                    var offLinked = "";
                                    var offof = values == null ? null : values.SingleOrDefault(selection => selection.Value.Name.ToString() == "0").Value;
                                    if (offof != null)
                                    {
                                        var linkedFieldValueID = offof.CustomFieldValueID;
                                        offLinked = linkedFieldValueID.ToString();

                                    }
                                    var check = (@"<input class='editfield " + reqClass + @" " + requiredOnClosingClass + @"' data-type='3' type='checkbox' name='cc_" + customFieldId + @"' id='c" + inputFieldId + @"'  onLinked='" + onLinked + @"' offLinked='" + offLinked + @"'  filledInLinked='" + filledIn + @"' ");
                                    // The box is checked only when the stored data is exactly "1".
                                    // The hidden input that follows holds the submitted c_ value,
                                    // while the visible box is named cc_.
                                    check = check + (data == "1" ? "checked='checked' " : "");

                                    check = check + (@" /><input type='hidden' name='c_" + customFieldId + @"' id='" + inputFieldId + @"' value='" + HttpUtility.HtmlEncode(data) + "'/>");
                                    Response.Write(check);
                                    break;

                                case Enums.CustomFieldType.droplist:
                                    var dl = (@"<select class='editfield selectp " + reqClass + @" " + requiredOnClosingClass + @"' data-type='4' id='" + inputFieldId + @"' name='c_" + customFieldId + @"'  filledInLinked='" + filledIn + @"' ");
                                    dl = dl + @">";
                                    // A blank "None selected" option comes first, so an empty
                                    // value shows no choice.
                                    dl = dl + @"<option value=''>" + Tr.Do("None selected") + "...</option>";
                                    if (values != null)
                                    {
                                        foreach (var t in values.Values)
                                        {
                                            // The "Filled In" value is never offered as a choice.
                                            if (t.Name != "Filled In")
                                            {
                                                var fvids = values.Select(x => x.Value.CustomFieldValueID).ToList();
                                                // inputFieldId is overwritten with the comma-joined
                                                // ids of all values, including "Filled In". For
                                                // example, ids 4, 5 and 6 give "4,5,6", which every
                                                // option carries as data-fid.
                                                inputFieldId = string.Join(",", fvids);
                                                // An option is selected when its name matches the
                                                // stored data while ignoring case.
                                                dl = dl + @"<option data-fid='" + inputFieldId + @"' value='" + HttpUtility.HtmlEncode(t.Name) + "' data-fvid='" + t.CustomFieldValueID + "' " + (t.Name.ToLowerInvariant() == data.ToLowerInvariant() ? "selected='selected'" : "") + ">" + HttpUtility.HtmlEncode(t.Name) + @"</option>";
                                            }
                                        }
                                    }
                                    dl = dl + @"</select>";
                                    Response.Write(dl);
                                    break;
                                case Enums.CustomFieldType.priorityDroplist:
                                    var pdl = (@"<select class='editfield selectp " + reqClass + @" " + requiredOnClosingClass + @"' data-type='4' id='" + inputFieldId + @"' name='c_" + customFieldId + @"'  filledInLinked='" + filledIn + @"' ");
                                    pdl = pdl + @">";
                                    pdl = pdl + @"<option value=''>" + Tr.Do("None selected") + "...</option>";
                                    if (values != null)
                                    {
                                        foreach (var t in values.Values)
                                        {
                                            if (t.Name != "Filled In")
                                            {
                                                var fvids = values.Select(x => x.Value.CustomFieldValueID).ToList();
                                                inputFieldId = string.Join(",", fvids);
                                                // data-content holds an img tag for the client
                                                // widget. The image comes from
                                                // images/dynamic/<Color2 without #>.png, or
                                                // FFFFFF.png when Color2 is blank. The name is
                                                // attribute-encoded twice, so it is still encoded
                                                // once after the attribute is read back.
                                                pdl = pdl + @"<option data-content=""<img style='margin-top:1px' height='13' width='13' src='" + ResolveUrl("~/") + "images/dynamic/" + ((!string.IsNullOrWhiteSpace(t.Color2)) ? t.Color2.Replace("#", "") : "FFFFFF") + @".png'> " + HttpUtility.HtmlAttributeEncode(HttpUtility.HtmlAttributeEncode(t.Name)) + "\" data-color='" + HttpUtility.HtmlAttributeEncode(t.Color1) + "' data-color2='" + HttpUtility.HtmlAttributeEncode(t.Color2) + "' data-fid='" + inputFieldId + "' value='" + HttpUtility.HtmlEncode(t.Name) + "' data-fvid='" + t.CustomFieldValueID + "' " + (t.Name.ToLowerInvariant() == data.ToLowerInvariant() ? "selected='selected'" : "") + @" align='absbottom'>" + HttpUtility.HtmlEncode(t.Name) + @"</option>";
                                            }
                                        }
                                    }
                                    pdl = pdl + @"</select>";
                                    Response.Write(pdl);
                                    break;

                                case Enums.CustomFieldType.radioButton:
                                    // i counts only the radios actually written, since "Filled In"
                                    // is skipped.
                                    var i = 0;
                                    if (values != null)
                                    {
                                        foreach (var t in values.Values)
                                        {
                                            if (t.Name != "Filled In")
                                            {
                                                var selectedIds = string.Join(",", values.Select(x => x.Value.CustomFieldValueID).ToList());
                                                var radio = "<div style='margin-bottom: 3px;display:table-row;'><label style=' margin-top: 3px; display:inline-block;'>";
                                                radio = radio + "<label  style='float:none; color:black'><input data-fid='" + selectedIds + @"' style='vertical-align: sub;' class='radio editfield " + reqClass + @" " + requiredOnClosingClass + @"' data-type='5'  type='radio' name='c_" + customFieldId + @"' value='" + HttpUtility.HtmlEncode(t.Name) + "' filledInLinked='" + filledIn + @"' data-fvid='" + t.CustomFieldValueID + "' " + (data.ToLowerInvariant() == t.Name.ToLowerInvariant() ? "checked='checked'" : "") + @"/>" + HttpUtility.HtmlEncode(t.Name) + "</label>";
                                                // The help and delete icons attach after the radio
                                                // at position Count - 2. For example, with values A,
                                                // B and Filled In (Count 3), they follow B when i is
                                                // 1, which is the last radio shown.
                                                if (i == values.Values.Count - 2)
                                                {
                                                    if (Controllers.CacheController.GetItemFromCache(Enums.CacheItem.Custom_field, Enums.TranslationAttribute.Description, customFieldId.ToString()) != "")
                                                    {
                                                        // rel is "1" followed by the field description,
                                                        // HTML-encoded twice.
                                                        radio = radio + (@"<img align='absbottom' class='infoImageBalloon' style='cursor: help;margin-left: 5px;vertical-align: sub;width: 14px;height: 14px;margin-top:2px' src='" + ResolveUrl("~/") + "images/unknown16.png' width='12' height='12' rel='1" + HttpUtility.HtmlEncode(HttpUtility.HtmlEncode(Controllers.CacheController.GetItemFromCache(Enums.CacheItem.Custom_field, Enums.TranslationAttribute.Description, customFieldId.ToString()))) + @"'/>");
                                                    }
                                                    if (independant)
                                                    {
                                                        radio = radio + (@"<img align='absbottom' class='deleteCustomField' style='cursor:pointer;margin-left: 5px;vertical-align: top;width: 14px;height: 14px; margin-top:4px' src='" + ResolveUrl("~/") + @"images/red_cross.png' width='12' height='12' />");
                                                    }
                                                }
                                                radio += "</label></div>";

                                                Response.Write(radio);
                                                i += 1;
                                            }
                                        }
                                    }
                                    break;

                                case Enums.CustomFieldType.integer:
                                    var integer = (@"<input data-type='7' pattern='[0-9]*' class='numeric editfield stylish " + reqClass + @" " + requiredOnClosingClass + @"' type='text' id='" + inputFieldId + @"' name='c_" + customFieldId + @"' value='" + HttpUtility.HtmlEncode(data) + @"' filledInLinked='" + filledIn + @"' ");
                                    // A numeric box followed by the current culture's currency
                                    // symbol, which is HTML-encoded.
                                    integer = integer + @" style='width: 253px; margin-right: 3px;' /><span style='line-height:25px'>" + System.Web.HttpContext.Current.Server.HtmlEncode(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol) + "</span>";
                                    Response.Write(integer);
                                    break;
                                case Enums.CustomFieldType.percentage:
                                    var percentage = (@"<input class='editfield stylish numeric " + reqClass + @" " + requiredOnClosingClass + @"' data-type='8' pattern='[0-9]*' type='text'  id='" + inputFieldId + @"' name='c_" + customFieldId + @"' value='" + HttpUtility.HtmlEncode(data) + @"'  filledInLinked='" + filledIn + @"' ");
                                    percentage = percentage + @"style='width: 253px; margin-right: 3px;'  />";
                                    Response.Write(percentage);
                                    break;
                                case Enums.CustomFieldType.time:
                                    var time = (@"<input data-type='9' class='timepicker editfield stylish " + reqClass + @" " + requiredOnClosingClass + @"' type='text'  id='" + inputFieldId + @"' name='c_" + customFieldId + @"' value='" + HttpUtility.HtmlEncode(data) + @"'  filledInLinked='" + filledIn + @"'");
                                    time = time + @"style='width: 116px;'/>";
                                    Response.Write(time);
                                    break;

                                case Enums.CustomFieldType.dateTimeWithTime:
                                    DateTime outdate2;
                                    bool success2 = DateTime.TryParse(data, out outdate2);
                                    // Like the date case, but the user's DateFormat gets " HH:mm"
                                    // appended. For example, a pattern of dd/MM/yyyy becomes
                                    // dd/MM/yyyy HH:mm.
                                    data = success2 ? outdate2.ToString(GARTATRO.User.Current().DateFormat + " HH:mm") : "";
                                    var datetimetext = (@"<input data-type='11' class='datetimepicker editfield stylish " + reqClass + @" " + requiredOnClosingClass + @"' type='text'  id='" + inputFieldId + @"' name='c_" + customFieldId + @"' value='" + HttpUtility.HtmlEncode(data) + @"'  filledInLinked='" + filledIn + @"'");
                                    datetimetext = datetimetext + @"style='width: 116px;'/>";
                                    Response.Write(datetimetext);
                                    break;

                                case Enums.CustomFieldType.multiSelect:
                                    // The multiselect is a table of value rows. The data-id of the
                                    // table keeps the field's element id.
                                    Response.Write("<table class='multiselect' data-type='12' data-id='" + inputFieldId + "' filledInLinked='" + filledIn + "'>");
                                    // Stored multiselect data is a comma-separated list of value
                                    // names. A cell is marked checked when its name is in that
                                    // list, ignoring case.
                                    var valueList = data.Split(',').ToList();
                                    if (values != null)
                                    {
                                        foreach (CustomFieldValue t in values.Values)
                                        {
                                            if (t.Name != "Filled In")
                                            {
                                                Response.Write("<tr><td class='" + (valueList.Contains(t.Name, StringComparer.OrdinalIgnoreCase) ? "checked" : "") + "' value='" + HttpUtility.HtmlEncode(t.Name) + "' data-fvid='" + t.CustomFieldValueID + "' >" + HttpUtility.HtmlEncode(t.Name) + @"</td></tr>");
                                            }
                                        }
                                    }

                                    Response.Write("</table>");

                                    // The hidden input carries the raw comma list under the c_
                                    // name.
                                    var ms = (@"<input data-type='12' class='editfield " + reqClass + @" " + requiredOnClosingClass + @"' type='hidden'  id='" + inputFieldId + @"' name='c_" + customFieldId + @"' value='" + HttpUtility.HtmlEncode(data) + @"'  filledInLinked='" + filledIn + @"'>");

                                    Response.Write(ms);
                                    break;
                            }

                            // Radio buttons already placed their help and delete icons inside the
                            // loop, so only the other types add them here.
                            if (type != Enums.CustomFieldType.radioButton)
                            {
                                // The help icon appears only when the cached description for this
                                // field is non-empty.
                                if (Controllers.CacheController.GetItemFromCache(Enums.CacheItem.Custom_field, Enums.TranslationAttribute.Description, customFieldId.ToString()) != "")
                                {
                                    Response.Write(@"<img align='absbottom' class='infoImageBalloon' style='cursor: help;margin-left: 5px;width: 14px;height: 14px;margin-top:1px;vertical-align:sub;' src='" + ResolveUrl("~/") + @"images/unknown16.png' width='12' height='12' rel='1" + HttpUtility.HtmlEncode(HttpUtility.HtmlEncode(Controllers.CacheController.GetItemFromCache(Enums.CacheItem.Custom_field, Enums.TranslationAttribute.Description, customFieldId.ToString()))) + @"'/>");
                                }
                                // Only independent fields get the delete cross.
                                if (independant)
                                {
                                    Response.Write(@"<img align='absbottom' class='deleteCustomField' style='cursor:pointer;margin-left: 5px;vertical-align: top;width: 14px;height: 14px; margin-top:4px' src='" + ResolveUrl("~/") + @"images/red_cross.png' width='12' height='12' />");
                                }
                            }
                            Response.Write("</td>");
                            Response.Write("</tr>");

                            if (values != null && values.Count != 0)
                            {
                                // linked starts as an empty dictionary, so a failed lookup below
                                // leaves nothing to render.
                                Dictionary<int, HDCustomField> linked = new Dictionary<int, HDCustomField>();

                                try
                                {
                                    // With no "Filled In" value, .Value is null and reading
                                    // LinkedFields throws, and so does SingleOrDefault when there
                                    // are duplicate names. The catch keeps the empty dictionary in
                                    // either case.
                                    var linkedFilledInVal = values.SingleOrDefault(pair => pair.Value.Name.ToString() == "Filled In").Value;

                                    linked = linkedFilledInVal.LinkedFields;
                                }catch(Exception)
                                {

                                }
                                if (linked != null)
                                {

                                    foreach (var link in linked.Values)
                                    {
                                        // This condition reduces to "the user is an agent, or the
                                        // link is not AgentsOnly".
                                        if (GARTATRO.User.Current().IsAgent() || (!GARTATRO.User.Current().IsAgent() && !link.AgentsOnly))
                                        {
                                            // Fields linked to "Filled In" appear only when this
                                            // field has any value.
                                            if (!string.IsNullOrEmpty(data))
                                            {
                                                // The link is cloned before Data is set, so the
                                                // shared definition in the values map is not given
                                                // this ticket's value. The linked dictionary is
                                                // passed as fields, so the child finds itself in
                                                // fieldsObj.
                                                var curLink = link.Clone();
                                                curLink.Data = dataResults[link.HDCustomFieldID].Data;
                                                RenderCustomField(curLink, nestCount + 1, typeID, false, ref fieldCount, dataResults, hasEditRights, linked);
                                            }
                                        }
                                    }
                                }
                                // This branches on the passed customField's Type, not on
                                // currentField's type.
                                if (customField.Type == Enums.CustomFieldType.multiSelect)
                                {
                                    var multiselectValueList = data.Split(',').ToList();
                                    // Each entered name is matched exactly, with case, against the
                                    // value names. For example, data "Red,Blue" renders the fields
                                    // linked to Red and then those linked to Blue. A name with no
                                    // match yields a default pair whose Value is null and is
                                    // skipped.
                                    foreach (var enteredValue in multiselectValueList)
                                    {
                                        var foundPair = values.AsEnumerable().SingleOrDefault(pair => pair.Value.Name.ToString() == enteredValue);

                                        if (foundPair.Value != null)
                                        {
                                            var linksFromEnteredValue = foundPair.Value.LinkedFields;
                                            if (linksFromEnteredValue != null)
                                            {
                                                foreach (var link in linksFromEnteredValue.Values)
                                                {
                                                        // No agent check happens here; the child's own
                                                        // AgentsOnly test runs when it recurses.
                                                        var curLink = link.Clone();
                                                        curLink.Data = dataResults[link.HDCustomFieldID].Data;
                                                        RenderCustomField(curLink, nestCount + 1, typeID, false, ref fieldCount, dataResults, hasEditRights, linksFromEnteredValue);
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // For single-value types, the first value whose name equals
                                    // data exactly supplies its linked fields. For example, a
                                    // droplist set to "High" renders the fields linked to High. An
                                    // unmatched or empty data yields a default pair with a null
                                    // Value.
                                    var dropPair = values.AsEnumerable().FirstOrDefault(pair => pair.Value.Name.ToString() == data);
                                    if (dropPair.Value != null)
                                    {
                                        var dropDownLinks = dropPair.Value.LinkedFields;
                                        if (dropDownLinks != null)
                                        {
                                            foreach (var link in dropDownLinks.Values)
                                            {
                                                    // The same clone-then-fill step as above, with
                                                    // dropDownLinks becoming the child's field set.
                                                    var curLink = link.Clone();
                                                    curLink.Data = dataResults[link.HDCustomFieldID].Data;
                                                    RenderCustomField(curLink, nestCount + 1, typeID, false, ref fieldCount, dataResults, hasEditRights, dropDownLinks);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
