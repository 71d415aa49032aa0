/*
 * Serves the HTML fragments for the scanning pop-up dialogs. During FrameworkInitialize it builds
 * seven forms in a fixed order, each with a render delegate that writes its markup. The page
 * itself renders only through RenderPage, which uses the request's "action" value and the postback
 * state to pick which form to write. RenderPage and the form delegates find child controls by
 * position, so each index depends on the order in which controls were added. The edit form has no
 * child controls: it writes raw inputs from the CurrentInformation row, and the request's "type"
 * value decides which fields are filled and which hidden UniqueInformation inputs are emitted.
 */
using System;
using System.Data;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;


public partial class Scanning_ScanningMethods_ScanningServerActions : GARTATRO.JavaScriptless
{
    /// <summary>
    /// Monday-first names. The edit form reads both arrays at index day - 1 for days 1..7, so
    /// chkDay1 is Monday and chkDay7 is Sunday.
    /// </summary>
    private static readonly string[] DayNames = { "Monday", "Tuesday", "Wednesday", "Thursday", "Friday", "Saturday", "Sunday" };
    /// <summary>
    /// These become the time input ids and names, for example "txtMon". The add and edit forms use
    /// the same names, so both post the same fields.
    /// </summary>
    private static readonly string[] DayShortNames = { "Mon", "Tue", "Wed", "Thu", "Fri", "Sat", "Sun" };

    protected HtmlForm frmUploadScanningText;
    protected FileUpload FileText;
    protected Button btnOK;
    protected HtmlForm Form4;
    protected TextBox exclude;
    protected HtmlForm importForm;
    protected FileUpload FileUpload;
    protected HtmlForm Form6;
    protected TextBox excludewindows;
    protected TextBox Target;
    protected TextBox DomDNS;
    protected TextBox Adsi;
    protected TextBox DomNetbios;
    protected TextBox WorkgroupTxt;
    protected TextBox txtIpStart;
    protected TextBox txtIpend;
    protected TextBox txtPingTimeout;
    protected CheckBox chPing;
    protected CheckBox chWindows;
    protected CheckBox chNoSSH;
    protected CheckBox chNewWindowsOnly;
    protected CheckBox savePingedId;
    protected TextBox SSHPort;
    protected TextBox SIPPort;
    protected CheckBox chMon;
    protected CheckBox chTue;
    protected CheckBox chWed;
    protected CheckBox chThu;
    protected CheckBox chFri;
    protected CheckBox chSat;
    protected CheckBox chSun;
    protected CheckBox chRecur;
    protected HtmlInputText txtRecurr;
    protected CheckBox DNSCheck;
    protected CheckBox enabledcheck;
    protected HtmlForm acteditscantargetFrm;

    /// <summary>
    /// The control tree is built here, before ASP.NET loads posted data, so the dynamically created
    /// forms and inputs exist in time to receive it.
    /// </summary>
    protected override void FrameworkInitialize()
    {
        base.FrameworkInitialize();
        BuildControlTree();
        // This comes after the tree is built. It marks the request collections to be validated
        // when they are first read, which includes the Request["..."] reads during rendering.
        Request.ValidateInput();
    }

    private void BuildControlTree()
    {
        // View state is turned off, so the controls keep nothing between posts. Each request
        // rebuilds them from the defaults set below.
        ResponseEncoding = "utf-8";
        EnableViewState = false;
        EnableEventValidation = false;
        InitializeCulture();
        // The order of these Add calls fixes the indexes 0..6 that RenderPage uses. Inserting or
        // reordering a form here changes which form each action renders.
        Controls.Add(BuildUploadScanningTextForm());
        Controls.Add(BuildExclusionForm());
        Controls.Add(BuildImportForm());
        Controls.Add(BuildExclusionWindowsForm());
        Controls.Add(BuildAddScanTargetForm());
        Controls.Add(BuildEditScanTargetForm());
        Controls.Add(BuildDomainControllerForm());
        // With this delegate set, the page writes none of its children by itself. A form appears
        // only when RenderPage calls RenderControl on its index.
        SetRenderMethodDelegate(RenderPage);
    }

    /// <summary>
    /// Centralises the textbox setup for the add form. A null text leaves the default empty value,
    /// so only the ping time-out and port boxes start with a value.
    /// </summary>
    private TextBox CreateTextBox(string id, string cssClass, string style, string text)
    {
        TextBox textBox = new TextBox();
        // The skin is applied first, so the ID, class and style assigned after it take precedence
        // over any values the skin sets.
        textBox.ApplyStyleSheetSkin(this);
        textBox.ID = id;
        textBox.CssClass = cssClass;
        if (text != null)
        {
            textBox.Text = text;
        }
        // The style goes into the raw attribute rather than the Style property, so the string is
        // rendered exactly as given.
        textBox.Attributes["style"] = style;
        return textBox;
    }

    private CheckBox CreateCheckBox(string id, string text, bool isChecked)
    {
        CheckBox checkBox = new CheckBox();
        checkBox.ApplyStyleSheetSkin(this);
        checkBox.ID = id;
        checkBox.Text = text;
        checkBox.Checked = isChecked;
        return checkBox;
    }

    /// <summary>
    /// Builds the file-upload dialog. The file input is child 0 and the Upload button is child 1,
    /// and RenderUploadScanningTextForm depends on that order.
    /// </summary>
    private HtmlForm BuildUploadScanningTextForm()
    {
        HtmlForm form = new HtmlForm();
        frmUploadScanningText = form;
        form.ID = "frmUploadScanningText";
        form.Method = "post";
        form.Name = "frmUploadScanningText";
        form.Attributes["class"] = "frmConfigPopup";
        // Multipart encoding is needed for the browser to send the chosen file's contents with the
        // post.
        form.Enctype = "multipart/form-data";

        FileText = new FileUpload();
        FileText.ApplyStyleSheetSkin(this);
        FileText.ID = "FileText";
        FileText.Attributes["size"] = "35";
        FileText.Attributes["name"] = "FileText";
        form.Controls.Add(FileText);

        btnOK = new Button();
        btnOK.ApplyStyleSheetSkin(this);
        btnOK.ID = "btnOK";
        btnOK.Text = "Upload";
        btnOK.Attributes["class"] = "btn";
        form.Controls.Add(btnOK);

        // The delegate writes the form's inner markup in place of its plain child list and places
        // the two controls inside a table layout.
        form.SetRenderMethodDelegate(RenderUploadScanningTextForm);
        return form;
    }

    private void RenderUploadScanningTextForm(HtmlTextWriter writer, Control container)
    {
        writer.Write("\r\n        <table style=\"position:relative;width:400px;\">\r\n            <tr>\r\n                <td colspan=\"2\">\r\n                    <a style=\"position: relative; right:-385px; top: -5px; \" class=\"closebtn\" href=\"#\"><img src=\"../../images/close_16x16.png\" /></a>\r\n                </td>\r\n            </tr>\r\n           <tr>\r\n               <td>Choose a file to upload : </td>\r\n               <td>");
        // Index 0 is FileText, added first in BuildUploadScanningTextForm.
        container.Controls[0].RenderControl(writer);
        writer.Write("</td>\r\n           \r\n             </tr>\r\n        </table>\r\n        \r\n        <span style=\"color: red;\">");
        // The optional "error" request value is shown in red, HTML-encoded. When there is no error
        // the span stays empty.
        writer.Write(Server.HtmlEncode(Request["error"]));
        writer.Write("</span>\r\n   \r\n        <div style=\"visibility: hidden\">\r\n            ");
        // The Upload button (index 1) sits inside a hidden div, so the form is still submitted
        // through a server button while the visible dialog shows no button.
        container.Controls[1].RenderControl(writer);
        // The loading indicator starts hidden and uses the path prefix, so the image resolves
        // relative to the site root.
        writer.Write("\r\n        </div>\r\n\r\n        <div style=\"visibility:hidden; text-align: center; vertical-align: central\" id=\"loading\" >\r\n            <img src=\"");
        writer.Write(GARTATRO.General.PathPrefix());
        writer.Write("images/loading.gif\" />\r\n            <br class=\"clear\"/>\r\n            <span>Processing File ...</span>\r\n        </div>\r\n    ");
    }

    /// <summary>
    /// Builds the single-field exclusion form from literal markup around one textbox. It has no
    /// render delegate, so children render in the order added: opening literal, textbox, closing
    /// literal.
    /// </summary>
    private HtmlForm BuildExclusionForm()
    {
        HtmlForm form = new HtmlForm();
        Form4 = form;
        form.ID = "Form4";
        form.Controls.Add(new LiteralControl("\r\n      \r\n    <table>\r\n        <tr>\r\n            <td><label for=\"exclude\">Computer Netbios Name :</label></td>\r\n            <td>"));

        exclude = new TextBox();
        exclude.ApplyStyleSheetSkin(this);
        exclude.ID = "exclude";
        exclude.Attributes["name"] = "exclude";
        exclude.CssClass = "required netbios";
        exclude.Attributes["style"] = "width: 200px";
        form.Controls.Add(exclude);

        form.Controls.Add(new LiteralControl("</td>\r\n        </tr>\r\n    </table>\r\n"));
        return form;
    }

    /// <summary>
    /// Builds the CSV import form. Its literal markup contains a zero-size iframe named
    /// upload_target, and the form's Target points at it.
    /// </summary>
    private HtmlForm BuildImportForm()
    {
        HtmlForm form = new HtmlForm();
        importForm = form;
        form.ID = "importForm";
        form.Method = "post";
        form.Enctype = "multipart/form-data";
        // Because the form targets the hidden iframe, the server's response to the upload loads
        // there and the page holding the dialog is not replaced.
        form.Target = "upload_target";
        form.Controls.Add(new LiteralControl("\r\n       <div>\r\n           <table>\r\n               <tr>\r\n                   <td style=\"padding-right:10px;\"><label>Import File (CSV) </label></td>\r\n                   <td>"));

        FileUpload = new FileUpload();
        FileUpload.ApplyStyleSheetSkin(this);
        FileUpload.ID = "FileUpload";
        FileUpload.Attributes["size"] = "35";
        FileUpload.Attributes["accept"] = ".csv";
        form.Controls.Add(FileUpload);

        form.Controls.Add(new LiteralControl("</td>\r\n               </tr>\r\n               <iframe id=\"upload_target\" name=\"upload_target\" style=\"width:0;height:0;border:0px solid #fff;\"></iframe>\r\n           </table>\r\n       </div>  \r\n   "));
        return form;
    }

    /// <summary>
    /// Builds the Windows-exclusion form around one textbox. RenderExclusionWindowsForm then adds
    /// one asset-type checkbox row per type and one row per event source and code.
    /// </summary>
    private HtmlForm BuildExclusionWindowsForm()
    {
        HtmlForm form = new HtmlForm();
        Form6 = form;
        form.ID = "Form6";

        excludewindows = new TextBox();
        excludewindows.ApplyStyleSheetSkin(this);
        excludewindows.ID = "excludewindows";
        excludewindows.Attributes["name"] = "excludewindows";
        excludewindows.CssClass = "required targetadd";
        excludewindows.Attributes["style"] = "width: 254px";
        form.Controls.Add(excludewindows);

        form.SetRenderMethodDelegate(RenderExclusionWindowsForm);
        return form;
    }

    /// <summary>
    /// The textbox is child 0 of this form. The asset type and event source rows come from data
    /// tables read at render time, not from controls.
    /// </summary>
    private void RenderExclusionWindowsForm(HtmlTextWriter writer, Control container)
    {
        writer.Write(GARTATRO.General.PathPrefix());
        container.Controls[0].RenderControl(writer);
        foreach (DataRow assetType in AssetTypes.Rows)
        {
            // The AssetType value "-1" is skipped, so it gets no exclusion checkbox. All other
            // rows produce one checkbox whose value is the asset type.
            if (!assetType["AssetType"].ToString().Equals("-1"))
            {
                writer.Write("\r\n            <tr>\r\n                <td><label><input type=\"checkbox\" class=\"chkbxTypeExclusion\" value='");
                writer.Write(HttpUtility.HtmlEncode(assetType["AssetType"]));
                writer.Write("'><img alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
                writer.Write(GARTATRO.General.PathPrefix());
                writer.Write("images/");
                writer.Write(HttpUtility.HtmlEncode(assetType["AssetTypeIcon16"]));
                writer.Write("\"/>&nbsp;");
                writer.Write(HttpUtility.HtmlEncode(assetType["AssetTypename"]));
                writer.Write("</label></td>\r\n                <td><input type=\"hidden\" id=\"excludedTypes\" name=\"excludedTypes\" value=\"\"></td>\r\n            </tr>\r\n            ");
            }
        }

        // Counts events for each combination of source, event type and event code, with the most
        // frequent first. For example, 40 rows of one source with code 7036 and type 4 form a
        // single row with total 40.
        DataTable eventSources = GARTATRO.DB.ExecuteDataset("SELECT DISTINCT tblNtlogSource.SourcenameID, tblNtlogSource.Sourcename, tblNtlog.Eventcode,tblNtlog.Eventtype, COUNT(tblNtlog.EventlogID) AS total FROM tblNtlog INNER JOIN tblNtlogSource ON tblNtlog.SourcenameID = tblNtlogSource.SourcenameID GROUP BY tblNtlogSource.SourcenameID, tblNtlogSource.Sourcename,tblNtlog.Eventtype, tblNtlog.Eventcode ORDER BY total DESC", new IDbDataParameter[0]);
        foreach (DataRow source in eventSources.Rows)
        {
            // Each row's title is the source name and its id is the event code. The SourcenameID
            // goes into a cell with class "dummy", so the table carries the id alongside the
            // visible columns.
            writer.Write("\r\n    \r\n        <tr title=\"");
            writer.Write(HttpUtility.HtmlEncode(source["Sourcename"]));
            writer.Write("\" id=\"");
            writer.Write(HttpUtility.HtmlEncode(source["Eventcode"]));
            writer.Write("\">\r\n            <td><img src=\"");
            writer.Write(GARTATRO.General.PathPrefix());
            writer.Write("images/");
            writer.Write(GARTATRO.General.getEventIcon(source["Eventtype"]));
            writer.Write("\" /></td>\r\n            <td>");
            writer.Write(HttpUtility.HtmlEncode(source["Sourcename"]));
            writer.Write("</td>\r\n            <td>");
            writer.Write(HttpUtility.HtmlEncode(source["Eventcode"]));
            writer.Write("</td>\r\n            <td style=\"text-align:right\">");
            writer.Write(HttpUtility.HtmlEncode(source["total"]));
            writer.Write("</td>\r\n            <td class=\"dummy\">");
            writer.Write(HttpUtility.HtmlEncode(source["SourcenameID"]));
            writer.Write("</td>\r\n        </tr>\r\n    \r\n\r\n  \r\n    ");
        }
    }

    /// <summary>
    /// Builds the add-target dialog. The order of the children array decides the indexes read in
    /// RenderAddScanTargetForm: Target 0, DomDNS 1, Adsi 2, DomNetbios 3, WorkgroupTxt 4, IP
    /// start/end 5–6, time-out 7, the five option checkboxes 8–12, ports 13–14, Monday..Sunday
    /// 15–21, recurrence 22–23, DNS 24, enable 25.
    /// </summary>
    private HtmlForm BuildAddScanTargetForm()
    {
        HtmlForm form = new HtmlForm();
        form.Attributes["class"] = "frmConfigPopup";
        form.Attributes["style"] = "max-height: 550px;";

        Target = CreateTextBox("Target", "required targetadd", "width: 230px;", null);
        DomDNS = CreateTextBox("DomDNS", "required dns", "width: 230px;", null);
        Adsi = CreateTextBox("Adsi", "required adsi", "width: 230px;", null);
        DomNetbios = CreateTextBox("DomNetbios", "required netbios", "width: 230px;", null);
        WorkgroupTxt = CreateTextBox("WorkgroupTxt", "required workgroupadd", "width: 230px;", null);
        txtIpStart = CreateTextBox("txtIpStart", "required ipv4 startip", "width: 230px;", null);
        txtIpend = CreateTextBox("txtIpend", "required ipv4 endip", "width: 230px;", null);
        // Defaults for a new target: ping time-out 2, SSH port 22, SIP port 5060. All seven days
        // start checked, and so does Enable.
        txtPingTimeout = CreateTextBox("txtPingTimeout", "required digits", "width:30px;", "2");
        chPing = CreateCheckBox("chPing", "Don't ping", false);
        chWindows = CreateCheckBox("chWindows", "Ignore Windows", false);
        chNoSSH = CreateCheckBox("chNoSSH", "No SSH", false);
        chNewWindowsOnly = CreateCheckBox("chNewWindowsOnly", "Scan New Windows Only", false);
        savePingedId = CreateCheckBox("savePingedId", "Save pinged IP", false);
        SSHPort = CreateTextBox("SSHPort", "required digits", "width:30px;", "22");
        SIPPort = CreateTextBox("SIPPort", "required digits", "width:60px;", "5060");
        chMon = CreateCheckBox("chMon", "Monday", true);
        chTue = CreateCheckBox("chTue", "Tuesday", true);
        chWed = CreateCheckBox("chWed", "Wednesday", true);
        chThu = CreateCheckBox("chThu", "Thursday", true);
        chFri = CreateCheckBox("chFri", "Friday", true);
        chSat = CreateCheckBox("chSat", "Saturday", true);
        chSun = CreateCheckBox("chSun", "Sunday", true);
        chRecur = CreateCheckBox("chRecur", "Recurring every ", false);

        // The recurrence count is a plain HTML input, not a web control, so its posted name is
        // exactly "txtRecurr", matching the field the edit form writes.
        txtRecurr = new HtmlInputText();
        txtRecurr.ID = "txtRecurr";
        txtRecurr.Name = "txtRecurr";
        txtRecurr.Attributes["class"] = "number";
        txtRecurr.Value = "1";
        txtRecurr.Attributes["style"] = "margin-left: 10px; width: 35px;";
        txtRecurr.Attributes["autocomplete"] = "off";

        DNSCheck = CreateCheckBox("DNSCheck", "Use DNS name", false);
        DNSCheck.Attributes["name"] = "chDNSg";
        enabledcheck = CreateCheckBox("enabledcheck", "Enable", true);

        // Reordering this array shifts every index used by the render delegate. A new control must
        // be added here and rendered at its position there.
        Control[] children =
        {
            Target, DomDNS, Adsi, DomNetbios, WorkgroupTxt, txtIpStart, txtIpend, txtPingTimeout,
            chPing, chWindows, chNoSSH, chNewWindowsOnly, savePingedId, SSHPort, SIPPort,
            chMon, chTue, chWed, chThu, chFri, chSat, chSun, chRecur, txtRecurr, DNSCheck, enabledcheck
        };
        foreach (Control child in children)
        {
            form.Controls.Add(child);
        }

        form.SetRenderMethodDelegate(RenderAddScanTargetForm);
        return form;
    }

    private void RenderAddScanTargetForm(HtmlTextWriter writer, Control container)
    {
        // Each table row is classed by target kind (DomainAS, AdsiPath, Workgroup, IPAddress), and
        // every kind's inputs are written. Which rows are shown is left to the styling or script
        // on the client.
        writer.Write("\r\n       <table>\r\n            <tr>\r\n                <td width=\"90\"><label >Setting</label></td>\r\n                <td>");
        container.Controls[0].RenderControl(writer);
        writer.Write("</td>\r\n            </tr>\r\n            <tr class=\"DomainAS\">\r\n                <td><label>Domain DNS name: </label></td>\r\n                <td>");
        container.Controls[1].RenderControl(writer);
        writer.Write("</td>\r\n            </tr>\r\n            <tr class=\"AdsiPath\">\r\n                <td><label >Adsi Path: </label></td>\r\n                <td>");
        container.Controls[2].RenderControl(writer);
        // The Adsi path (2) and domain NetBIOS (3) boxes share one cell, the same layout as the
        // edit form's Adsi row.
        container.Controls[3].RenderControl(writer);
        writer.Write("</td>\r\n            </tr>\r\n            <tr class=\"Workgroup\">\r\n                <td><label >Workgroup: </label></td>\r\n                <td>");
        container.Controls[4].RenderControl(writer);
        // These option lists are written into select elements after the workgroup textbox, using
        // the same names as the edit form.
        writer.Write("\r\n                    <select id=\"assetGroupSelect\" name=\"assetGroupSelect\"  style=\"width: 235px;\">");
        // No value is pre-selected here: WriteOptions compares null with each row's string value,
        // which is never equal, so the browser shows the first option.
        WriteOptions(writer, assetGroups, "AssetGroupID", "AssetGroup", null);
        writer.Write("\r\n                    </select>\r\n                    <select id=\"assetType\" name=\"assetType\"  style=\"width: 235px;\">");
        WriteOptions(writer, AssetTypes, "AssetType", "AssetTypename", null);
        writer.Write("\r\n                    </select>\r\n                    <select id=\"report\" name=\"report\"  style=\"width: 235px;\">");
        WriteOptions(writer, Reports, "Reportquery", "ReportName", null);
        writer.Write("\r\n                    </select></td>\r\n            </tr>\r\n            <tr class=\"IPAddress\">\r\n                <td><label>IP Start: </label></td>\r\n                <td>");
        container.Controls[5].RenderControl(writer);
        writer.Write("</td>\r\n            </tr>    \r\n            <tr class=\"IPAddress\">\r\n                <td><label>IP End: </label></td>\r\n                <td>");
        container.Controls[6].RenderControl(writer);
        writer.Write("</td>\r\n            </tr>\r\n            <tr class=\"IPAddress\">\r\n                <td><label>Ping Time-out: </label></td>\r\n                <td>");
        container.Controls[7].RenderControl(writer);
        writer.Write("</td>\r\n            </tr>\r\n            <tr class=\"Description\">\r\n                <td class=\"top\">Description</td>\r\n                <td><textarea name=\"Description\" style=\"width: 230px;height: 100px;\" class=\"nospecialsigns\"></textarea></td>\r\n            </tr>\r\n            <tr class=\"IPAddress\">\r\n                <td>&nbsp;</td>\r\n                <td>");
        // Renders chPing, chWindows, chNoSSH and chNewWindowsOnly (indexes 8..11). Each is
        // followed by markup that closes its row and opens the next, so index 12, savePingedId,
        // lands in the last opened cell.
        for (int index = 8; index < 12; index++)
        {
            container.Controls[index].RenderControl(writer);
            writer.Write("</td>\r\n            </tr>\r\n            <tr class=\"IPAddress\">\r\n                <td width=\"90\">&nbsp;</td>\r\n                <td>");
        }
        container.Controls[12].RenderControl(writer);
        writer.Write("</td>\r\n            </tr>\r\n            <tr class=\"IPAddress\"><td>&nbsp;</td><td>&nbsp;</td></tr>\r\n            <tr class=\"IPAddress\">\r\n                <td><label style=\"width:90px;\">SSH port: </label></td>\r\n                <td>");
        container.Controls[13].RenderControl(writer);
        writer.Write("</td>\r\n            </tr>\r\n            <tr class=\"IPAddress\">\r\n                <td><label style=\"width:90px;\">SIP port: </label></td>\r\n                <td>");
        container.Controls[14].RenderControl(writer);
        writer.Write("</td>\r\n            </tr>\r\n           </table>\r\n\r\n           <table style=\" margin-top: 5px;\">\r\n            <tr>\r\n                <td width=\"100\">");
        // Monday..Saturday (indexes 15..20) get their time input inside the loop. Sunday at
        // index 21 is rendered after it with its own time input, because the loop runs day 0..5 only.
        for (int day = 0; day < 6; day++)
        {
            container.Controls[15 + day].RenderControl(writer);
            // Every day's time box starts at 12:00 and gets id and name "txt" plus the short day
            // name, for example txtMon for index 15.
            writer.Write("</td>\r\n                <td><input type=\"text\" id=\"txt" + DayShortNames[day] + "\" name=\"txt" + DayShortNames[day] + "\" class=\"time\" value=\"12:00\" style=\"width: 60px;\"/></td>\r\n            </tr>\r\n            <tr>\r\n                <td class=\"scheduleDay\">");
        }
        container.Controls[21].RenderControl(writer);
        writer.Write("</td>\r\n                <td><input type=\"text\" id=\"txt" + DayShortNames[6] + "\" name=\"txt" + DayShortNames[6] + "\" class=\"time\" value=\"12:00\" style=\"width: 60px;\"/></td>\r\n            </tr>\r\n        </table>\r\n\r\n        <table style=\" margin-top: 5px;\" class=\"Recurring\">\r\n            <tr>\r\n                <td width=\"25%\">");
        // The recurrence checkbox (22) and the count input (23) share a cell with a Minutes/Hour
        // select named "minhour". Here the select has no default choice, so Minutes, the first
        // option, shows.
        container.Controls[22].RenderControl(writer);
        writer.Write("\r\n                    ");
        container.Controls[23].RenderControl(writer);
        writer.Write("\r\n                    <select style=\" width: 77px; margin-left: 10px;\" name=\"minhour\">\r\n                        <option value=\"Minutes\">Minutes</option>\r\n                        <option value=\"Hour\">Hour</option>\r\n                    </select>\r\n                </td>\r\n                <td>");
        container.Controls[24].RenderControl(writer);
        writer.Write("</td>\r\n                <td>&nbsp;</td>\r\n            </tr>\r\n            <tr class=\"enabled\">\r\n                <td>");
        container.Controls[25].RenderControl(writer);
        writer.Write("</td>\r\n                <td>&nbsp;</td>\r\n            </tr>\r\n        </table>\r\n    ");
    }

    /// <summary>
    /// The edit form has no child controls. Its whole body comes from RenderEditScanTargetForm,
    /// which reads CurrentInformation and the "type" request value at render time.
    /// </summary>
    private HtmlForm BuildEditScanTargetForm()
    {
        HtmlForm form = new HtmlForm();
        acteditscantargetFrm = form;
        form.ID = "acteditscantargetFrm";
        form.Attributes["class"] = "frmConfigPopup";
        form.SetRenderMethodDelegate(RenderEditScanTargetForm);
        return form;
    }

    /// <summary>
    /// True when the request's "type" value equals one of the given strings. A missing type gives
    /// null, which matches none of the string literals passed here, so every IsType check is false.
    /// </summary>
    private bool IsType(params string[] types)
    {
        return Array.IndexOf(types, Request["type"]) >= 0;
    }

    /// <summary>
    /// Compares the column's string form, so a boolean column matches "True" or "False" and a
    /// database null matches "". The column must exist in the row, or the indexer throws.
    /// </summary>
    private bool IsCurrent(string column, string value)
    {
        return CurrentInformation[column].ToString() == value;
    }

    private static void WriteChecked(HtmlTextWriter writer, bool isChecked)
    {
        if (isChecked)
        {
            writer.Write(" checked=\"checked\" ");
        }
    }

    private static void WriteSelected(HtmlTextWriter writer, bool isSelected)
    {
        if (isSelected)
        {
            writer.Write(" selected=\"selected\" ");
        }
    }

    /// <summary>
    /// Writes a hidden UniqueInformation field. Each target type writes its identifying value this
    /// way (or inline, as for types 1, 2 and 3), so the edit post carries that value alongside the
    /// edited fields.
    /// </summary>
    private static void WriteUniqueInformation(HtmlTextWriter writer, object value)
    {
        writer.Write("\r\n                        <input type=\"hidden\" name=\"UniqueInformation\" value=\"");
        writer.Write(HttpUtility.HtmlEncode(value));
        writer.Write("\" />\r\n                    ");
    }

    /// <summary>
    /// Writes one option per row, with the value and text HTML-encoded. An option is marked
    /// selected when its value's string form equals selectedValue. For example, selectedValue "3"
    /// selects the row whose AssetGroupID is 3.
    /// </summary>
    private static void WriteOptions(HtmlTextWriter writer, DataTable rows, string valueColumn, string textColumn, string selectedValue)
    {
        foreach (DataRow row in rows.Rows)
        {
            writer.Write("\r\n                               <option value=\"");
            writer.Write(HttpUtility.HtmlEncode(row[valueColumn]));
            writer.Write(selectedValue == row[valueColumn].ToString() ? "\" selected>" : "\">");
            writer.Write(HttpUtility.HtmlEncode(row[textColumn]));
            writer.Write("</option>\r\n                        ");
        }
    }

    /// <summary>
    /// Used by target types 4, 5 and 6. The select is pre-selected from the CurrentInformation
    /// column named by currentColumn. The hidden UniqueInformation is always AssetGroupScanID,
    /// whichever list is shown.
    /// </summary>
    private void WriteSelect(HtmlTextWriter writer, string name, DataTable rows, string valueColumn, string textColumn, string currentColumn)
    {
        writer.Write("\r\n                <td>\r\n                    <select id=\"" + name + "\" name=\"" + name + "\"  style=\"width: 235px;\">\r\n                        ");
        WriteOptions(writer, rows, valueColumn, textColumn, CurrentInformation[currentColumn].ToString());
        writer.Write("\r\n                    </select>\r\n                    <input type=\"hidden\" name=\"UniqueInformation\" value=\"");
        writer.Write(HttpUtility.HtmlEncode(CurrentInformation["AssetGroupScanID"]));
        writer.Write("\" />\r\n                </td>\r\n                ");
    }

    /// <summary>
    /// The box is checked only for an IP-range target (type 3) whose column is True. For every
    /// other type it renders unchecked, even when the column exists.
    /// </summary>
    private void WriteCheckBoxRow(HtmlTextWriter writer, string name, string labelFor, string label, string column)
    {
        writer.Write("\r\n            <tr class=\"IPAddress\">\r\n                <td width=\"90\">&nbsp;</td>\r\n                <td><input type=\"checkbox\" name=\"" + name + "\"  ");
        WriteChecked(writer, IsType("3") && IsCurrent(column, "True"));
        writer.Write(" />\r\n                    <label for=\"" + labelFor + "\">" + label + "</label>\r\n                </td>\r\n            </tr>");
    }

    /// <summary>
    /// The request "type" value chooses which fields are filled: 1 domain, 2 workgroup, 3 IP range,
    /// 4–6 asset group/type/report, 7 and 10 a target in the Setting row, 8, 9 and 11 an Adsi path.
    /// Fields for other types stay empty.
    /// </summary>
    private void RenderEditScanTargetForm(HtmlTextWriter writer, Control container)
    {
        writer.Write("\r\n        <table>\r\n            <tr>\r\n                <td width=\"60\"><label>Setting</label></td>\r\n                ");
        if (IsType("7", "10"))
        {
            writer.Write("<td>\r\n                   <input type=\"text\" class=\"required targetadd\" name=\"target\" style=\"width: 230px;\" value=\"");
            writer.Write(HttpUtility.HtmlEncode(CurrentInformation["Scantarget"]));
            writer.Write("\"  />\r\n                    ");
            if (IsType("7"))
            {
                WriteUniqueInformation(writer, CurrentInformation["ScheduleID"]);
            }
            writer.Write("\r\n                </td>\r\n                ");
        }
        writer.Write("\r\n            </tr>\r\n            <tr class=\"DomainAS\">\r\n                <td><label>Domain DNS name: </label></td>\r\n                ");
        if (IsType("1"))
        {
            writer.Write("\r\n                <td><input type=\"text\" class=\"required dns\" name=\"DomDNS\" style=\"width: 230px;\" value=\"");
            writer.Write(HttpUtility.HtmlEncode(CurrentInformation["Domainname"]));
            // For a domain target the identifier is "Domainname(NETBIOS)", with the NetBIOS name
            // upper-cased. For example, "corp.local" with "corp" gives "corp.local(CORP)".
            writer.Write("\"/></td>\r\n                <input type=\"hidden\" name=\"UniqueInformation\" value=\"");
            writer.Write(HttpUtility.HtmlEncode(CurrentInformation["Domainname"]));
            writer.Write("(");
            writer.Write(HttpUtility.HtmlEncode(CurrentInformation["Netbiosname"].ToString().ToUpper()));
            writer.Write(")\" />\r\n                ");
        }
        writer.Write("\r\n            </tr>\r\n            <tr class=\"AdsiPath\">\r\n                <td><label >Adsi Path: </label></td>\r\n                <td>\r\n                    <input type=\"text\" class=\"required adsi\" name=\"adsi\" style=\"width: 230px;\" value=\"");
        if (IsType("8", "9", "11"))
        {
            writer.Write(HttpUtility.HtmlEncode(CurrentInformation["Scantarget"]));
        }
        writer.Write("\"/>\r\n                    ");
        if (IsType("8"))
        {
            WriteUniqueInformation(writer, CurrentInformation["ScheduleID"]);
        }
        writer.Write("\r\n                    NetBios name:\r\n                    <input type=\"text\" name=\"Netbios\" class=\"netbios\" value=\"");
        // Types 7–11 fill the NetBIOS box from Netbiosdomain, while a domain target (type 1) uses
        // Netbiosname. Every other type leaves it empty.
        if (IsType("8", "7", "9", "10", "11"))
        {
            writer.Write(HttpUtility.HtmlEncode(CurrentInformation["Netbiosdomain"]));
        }
        else if (IsType("1"))
        {
            writer.Write(HttpUtility.HtmlEncode(CurrentInformation["Netbiosname"]));
        }
        writer.Write("\"/>\r\n                    ");
        // Types 10 and 11 write their ScheduleID identifier here in the Adsi cell. Type 7 wrote
        // its identifier in the Setting row and type 8 after the Adsi box.
        if (IsType("10", "11"))
        {
            WriteUniqueInformation(writer, CurrentInformation["ScheduleID"]);
        }
        writer.Write("\r\n                </td>\r\n\r\n            </tr>\r\n            <tr class=\"Workgroup\">\r\n                <td><label >Workgroup: </label></td>\r\n                ");
        if (IsType("2"))
        {
            writer.Write("\r\n                <td><input type=\"text\" name=\"workgroup\" class=\"required workgroupadd\" style=\"width: 230px;\" value=\"");
            writer.Write(HttpUtility.HtmlEncode(CurrentInformation["Workgroup"]));
            writer.Write("\" /> <input type=\"hidden\" name=\"UniqueInformation\" value=\"");
            writer.Write(HttpUtility.HtmlEncode(CurrentInformation["Workgroup"]));
            writer.Write("\" /></td>\r\n                ");
        }
        if (IsType("4"))
        {
            WriteSelect(writer, "assetGroupSelect", assetGroups, "AssetGroupID", "AssetGroup", "AssetGroupID");
        }
        if (IsType("5"))
        {
            WriteSelect(writer, "assetType", AssetTypes, "AssetType", "AssetTypename", "AssetType");
        }
        if (IsType("6"))
        {
            // The report select takes its option values from Reportquery but is pre-selected from
            // the row's Report column, so a match needs the stored Report to equal a Reportquery
            // value.
            WriteSelect(writer, "report", Reports, "Reportquery", "ReportName", "Report");
        }
        // The empty scanTimeEdit div is filled by the script RenderPage writes for
        // actEditScanTarget, after the IP fields below exist.
        writer.Write("\r\n            </tr>\r\n            <tr style=\"position:relative;\"><td>&nbsp;</td><td><div style=\"\" id=\"scanTimeEdit\"></div></td></tr>\r\n            <tr class=\"IPAddress\">\r\n                <td><label>IP Start: </label></td>\r\n                ");
        if (IsType("3"))
        {
            writer.Write("\r\n                <td><input type=\"text\" name=\"IpStart\" id=\"IpstartEdit\"  style=\"width: 230px;\" class=\"required ipv4 startip\" value=\"");
            writer.Write(HttpUtility.HtmlEncode(CurrentInformation["IpStart"].ToString().Trim()));
            writer.Write("\"  /></td>\r\n                <input type=\"hidden\" name=\"UniqueInformation\" value=\"");
            writer.Write(HttpUtility.HtmlEncode(CurrentInformation["IpStart"]));
            writer.Write("-");
            writer.Write(HttpUtility.HtmlEncode(CurrentInformation["IpEnd"]));
            writer.Write("\" style=\"width: 230px;\"/>\r\n                ");
        }
        writer.Write("\r\n            </tr>    \r\n            <tr class=\"IPAddress\">\r\n                <td><label>IP End: </label></td>\r\n                <td><input type=\"text\" id=\"IpendEdit\" name=\"Ipend\" style=\"width: 230px;\" class=\"required ipv4 endip\" value=\"");
        if (IsType("3"))
        {
            writer.Write(HttpUtility.HtmlEncode(CurrentInformation["IpEnd"]));
        }
        writer.Write("\"/></td>\r\n            </tr>\r\n            <tr class=\"IPAddress\">\r\n                <td><label>Ping Time-out: </label></td>\r\n                <td><input type=\"text\" class=\"required digits\" name=\"PingTimeout\" id=\"PingTimeoutEdit\" value=\"");
        if (IsType("3"))
        {
            writer.Write(HttpUtility.HtmlEncode(CurrentInformation["PingTimeout"]));
        }
        writer.Write("\" style=\"width:30px;\" /></td>\r\n            </tr>\r\n            <tr class=\"Description\">\r\n                <td>Description</td>\r\n                <td><textarea name=\"Description\" style=\"width: 227px;height: 100px;\" class=\"nospecialsigns\">");
        // The description is written for every type, so the row must contain a Description column
        // whatever the type.
        writer.Write(HttpUtility.HtmlEncode(CurrentInformation["Description"]));
        writer.Write("</textarea></td>\r\n            </tr>\r\n            <tr class=\"IPAddress\"><td>&nbsp;</td><td>&nbsp;</td></tr>");
        WriteCheckBoxRow(writer, "chPing", "dntpingchk", "Don't ping", "DontPing");
        WriteCheckBoxRow(writer, "chWindows", "IgnWindows", "Ignore Windows", "IPIgnoreWindows");
        WriteCheckBoxRow(writer, "chNoSSH", "noSSH", " NO SSH", "NoSSH");
        writer.Write("\r\n            <tr class=\"IPAddress\">\r\n                <td width=\"90\">&nbsp;</td>\r\n                <td><input type=\"checkbox\" name=\"chNewWindowsOnly\"  ");
        // Same rule as WriteCheckBoxRow, written out because this row's label text and label
        // target differ from the rows above.
        WriteChecked(writer, IsType("3") && IsCurrent("IPIgnoreKnownWindows", "True"));
        writer.Write(" />\r\n                    <label for=\"ScanNewAssets\">Scan new devices only</label>\r\n                </td>\r\n            </tr>\r\n            <tr class=\"IPAddress\">\r\n                <td>&nbsp;</td>\r\n                <td><input type=\"checkbox\" name=\"savePingedClients\"  ");
        WriteChecked(writer, IsType("3") && IsCurrent("SavePingedIP", "True"));
        writer.Write(" />\r\n                    <label for=\"dntpingchk\">Save already pinged IP</label>\r\n                </td>\r\n            </tr>\r\n            <tr class=\"IPAddress\">\r\n                <td><label style=\"width:90px;\">SSH port: </label></td>\r\n                <td><input type=\"text\" class=\"required digits\" name=\"SSHport\" value=\"");
        if (IsType("3"))
        {
            writer.Write(HttpUtility.HtmlEncode(CurrentInformation["SSHport"]));
        }
        writer.Write("\"  style=\"width:30px;\" /></td>\r\n            </tr>\r\n            <tr class=\"IPAddress\">\r\n                <td><label style=\"width:90px;\">SIP port: </label></td>\r\n                <td><input type=\"text\"  class=\"required digits\" name=\"SIPport\" value=\"");
        if (IsType("3"))
        {
            writer.Write(HttpUtility.HtmlEncode(CurrentInformation["SIPport"]));
        }
        writer.Write("\"  style=\"width:60px;\" /></td>\r\n            </tr>\r\n            ");
        // Only a domain target (type 1) gets the OU and site filter rows. There is one editable
        // row per stored filter, plus hidden "dummy" rows whose ous and sites inputs carry the
        // collected values.
        if (IsType("1"))
        {
            writer.Write("\r\n            <tr><td>&nbsp;</td></tr>\r\n\r\n            ");
            foreach (DataRow ouFilter in OUFilters.Rows)
            {
                writer.Write("\r\n                <tr ><td>OU Filter</td><td><input type=\"text\" name=\"OUFilter\" style=\"width: 230px;\" class=\"OUFilter nospecialsigns\" value=\"");
                // Keeps only the text before the first ",dc" (case-sensitive). For example,
                // "OU=Sales,dc=corp,dc=local" shows as "OU=Sales", and a value with no ",dc" is
                // shown whole.
                writer.Write(HttpUtility.HtmlEncode(ouFilter["OU"].ToString().Split(new string[] { ",dc" }, StringSplitOptions.None)[0]));
                writer.Write("\"/>&nbsp;<a href=\"#\" class=\"deleteinputfieldrow\"><img src=\"../../images/delete16.png\"/></a></td></tr>\r\n            ");
            }
            writer.Write("\r\n\r\n            <tr><td><a title=\"Site filter\" class=\"btn AddForm AddSiteFilter\"><img src=\"../../images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\">&nbsp;Add Site Filter</a></td></tr>\r\n            \r\n            ");
            foreach (DataRow siteFilter in SiteFilters.Rows)
            {
                writer.Write("\r\n                <tr><td>Site Filter</td><td><input type=\"text\" name=\"SiteFilter\" style=\"width: 230px;\" class=\"SiteFilter nospecialsigns\" value=\"");
                writer.Write(HttpUtility.HtmlEncode(siteFilter["Sitename"]));
                writer.Write("\"/> <a href=\"#\" class=\"deleteinputfieldrow\">&nbsp;<img src=\"../../images/delete16.png\"/></a></td></tr>\r\n            ");
            }
            writer.Write("\r\n\r\n            <tr class=\"dummy\" axis=\"ouvalues\"><td><input type=\"text\" name=\"ous\" /></td></tr>\r\n            <tr class=\"dummy\" axis=\"sitevalues\"><td><input type=\"text\" name=\"sites\" /></td></tr>\r\n            ");
        }

        // The column is checked first because IsCurrent would throw on a row without a Recurring
        // column. When recurring is true, every day checkbox is disabled.
        bool recurring = CurrentInformation.Table.Columns.Contains("Recurring") && IsCurrent("Recurring", "True");
        // Types 3–9 fill the day checkboxes and times from Day1..Day7 and Day1Time..Day7Time.
        // Types 10 and 11, and any other type, render unchecked days with empty times.
        bool scheduled = IsType("3", "4", "5", "6", "7", "8", "9");
        writer.Write("\r\n        </table>\r\n\r\n        <table style=\" margin-top: 5px;\">");
        for (int day = 1; day <= 7; day++)
        {
            string shortName = DayShortNames[day - 1];
            writer.Write("\r\n            <tr>\r\n                <td class=\"scheduleDay\" width=\"100\"><input id=\"chkDay" + day + "\" type=\"checkbox\" ");
            if (recurring)
            {
                writer.Write("disabled=\"disabled\"");
            }
            writer.Write(" name=\"chkDay" + day + "\" ");
            WriteChecked(writer, scheduled && IsCurrent("Day" + day, "True"));
            writer.Write("/>\r\n                    <label for=\"chkDay" + day + "\">" + DayNames[day - 1] + "</label>\r\n                </td>\r\n                <td><input type=\"text\" style=\"width: 60px;\" id=\"txt" + shortName + "\" name=\"txt" + shortName + "\" class=\"time\" value=\"");
            if (scheduled)
            {
                // Each stored day time must parse under the current culture. It is reduced to
                // 24-hour "HH:mm", so a stored "1900-01-01 14:30:00" shows as 14:30.
                writer.Write(HttpUtility.HtmlEncode(DateTime.Parse(CurrentInformation["Day" + day + "Time"].ToString()).ToString("HH:mm")));
            }
            writer.Write("\" /></td>\r\n            </tr>");
        }
        writer.Write("\r\n        </table>\r\n\r\n        <table style=\" margin-top: 5px;\" class=\"Recurring\">\r\n            <tr>\r\n                <td style=\"width: 300px;\">\r\n                    ");

        // Types 3–6 store recurrence as WaitTime with a Minutes flag. Types 10 and 11 store
        // EveryXValue with an EveryX unit "M" or "H", and they get no recurring checkbox.
        bool waitTimeType = IsType("3", "4", "5", "6");
        bool everyXType = IsType("10", "11");
        if (!everyXType)
        {
            writer.Write(" \r\n                        <input type=\"checkbox\" id=\"chrecurring\" name=\"chRecurringip\"  ");
            WriteChecked(writer, waitTimeType && IsCurrent("Recurring", "True"));
            writer.Write("/>\r\n                    ");
        }
        writer.Write("\r\n                    <label for=\"chrecurring\">Recurring every</label>\r\n                    <input type=\"text\" name=\"txtRecurr\" class=\"number\" value=\"");
        if (waitTimeType)
        {
            writer.Write(HttpUtility.HtmlEncode(CurrentInformation["WaitTime"]));
        }
        else if (everyXType)
        {
            writer.Write(HttpUtility.HtmlEncode(CurrentInformation["EveryXValue"]));
        }
        writer.Write("\" style=\"float:left;margin-left: 10px; width: 35px;\" autocomplete=\"off\"/>\r\n                    <select style=\" width: 77px; margin-left: 10px;\" name=\"minhourip\">\r\n                        <option value=\"Minutes\" ");
        // Minutes is selected for a wait-time type with Minutes True or an every-X type with unit
        // "M". Hour is selected for Minutes False or unit "H". If neither applies, no option is
        // marked and the browser shows Minutes.
        WriteSelected(writer, (waitTimeType && IsCurrent("Minutes", "True")) || (everyXType && IsCurrent("EveryX", "M")));
        writer.Write(">Minutes</option>\r\n                        <option value=\"Hour\" ");
        WriteSelected(writer, (waitTimeType && IsCurrent("Minutes", "False")) || (everyXType && IsCurrent("EveryX", "H")));
        writer.Write(">Hour</option>\r\n                    </select>\r\n                </td>\r\n                <td><input type=\"checkbox\" name=\"DNScheck\" style=\"margin-bottom: 10px;\" ");
        // The DNS checkbox reflects the DNS column only for asset group, type and report targets
        // (4–6).
        WriteChecked(writer, IsType("4", "5", "6") && IsCurrent("DNS", "True"));
        writer.Write("/>\r\n                    <label>Use DNS name</label>\r\n                </td>\r\n                <td>&nbsp;</td>\r\n            </tr>\r\n            <tr class=\"enabled\">\r\n                <td><input type=\"checkbox\" id=\"enabled\" name=\"enabled\" ");
        // Unlike the other flags, Enabled is read for every type, so every edited row needs an
        // Enabled column.
        WriteChecked(writer, IsCurrent("Enabled", "True"));
        writer.Write(" />\r\n                    <label for=\"enabled\">Enable</label>\r\n                </td>\r\n                <td>&nbsp;</td>\r\n            </tr>\r\n        </table>\r\n\r\n    ");
    }

    /// <summary>
    /// Builds the preferred domain controller dialog. It is the seventh form added, index 6 in
    /// RenderPage, and is used for both adding and editing.
    /// </summary>
    private HtmlForm BuildDomainControllerForm()
    {
        HtmlForm form = new HtmlForm();
        form.SetRenderMethodDelegate(RenderDomainControllerForm);
        return form;
    }

    private void RenderDomainControllerForm(HtmlTextWriter writer, Control container)
    {
        writer.Write("\r\n    ");
        // Edit mode fills the id, DNS and NetBIOS fields from CurrentDomainController. Add mode
        // writes id 0 and leaves the two text fields empty.
        bool domaincontroller = Request["action"] == "EditPreferredDomainController";
        writer.Write("\r\n    <input type=\"hidden\" name=\"servername\" value=\"");
        // The server name from the request is passed back as a hidden field, so the later post
        // knows which server the controller belongs to.
        writer.Write(HttpUtility.HtmlEncode(Request["Servername"]));
        writer.Write("\"/>\r\n    <input type=\"hidden\" name=\"id\" value=\"");
        if (domaincontroller)
        {
            Response.Write(HttpUtility.HtmlEncode(CurrentDomainController["DomainControllerID"]));
        }
        else
        {
            Response.Write(0);
        }
        writer.Write("\"/>\r\n        <table>\r\n            <tr>\r\n                <td>Domain Controller DNS name</td>\r\n                <td style=\"padding-left: 10px\"><input type=\"text\" name=\"dns\" style=\"width: 200px;\" class=\"stylish required\" value=\"");
        if (domaincontroller)
        {
            Response.Write(HttpUtility.HtmlEncode(CurrentDomainController["DomainControllerDns"]));
        }
        writer.Write("\"/></td>\r\n            </tr>\r\n            <tr>\r\n                <td>Domain Netbios</td>\r\n                <td style=\"padding-left: 10px\"><input type=\"text\" name=\"netbios\" style=\"width: 200px;\" class=\"stylish required netbios netbiosvalid\" value=\"");
        if (domaincontroller)
        {
            Response.Write(HttpUtility.HtmlEncode(CurrentDomainController["DomainNetbios"]));
        }
        writer.Write("\"/></td>\r\n            </tr>\r\n        </table>\r\n    ");
    }

    private void RenderPage(HtmlTextWriter writer, Control container)
    {
        // No-cache headers and an expiry of -1, which marks the response as already expired, so
        // each time a dialog opens its fragment is fetched again instead of reused from a cache.
        Response.CacheControl = "no-cache";
        Response.AddHeader("Pragma", "no-cache");
        Response.Expires = -1;

        // Unlike the branches below, this one does not return, so the later action checks still
        // run after the upload form is written.
        if (!IsPostBack && Action == "addscanningtext")
        {
            container.Controls[0].RenderControl(writer);
            writer.Write("\r\n  ");
        }
        // Each later branch handles one GET action, writes its form by index and returns, so a
        // request renders at most one of forms 1–5.
        if (!IsPostBack && Request["action"] == "frmaddexclusion")
        {
            container.Controls[1].RenderControl(writer);
            writer.Write("\r\n\r\n  ");
            return;
        }
        if (Request["action"] == "loadimportranges" && !IsPostBack)
        {
            container.Controls[2].RenderControl(writer);
            writer.Write("   \r\n  ");
            return;
        }
        if (!IsPostBack && Request["action"] == "acteditexclusion")
        {
            writer.Write(GARTATRO.General.PathPrefix());
            container.Controls[3].RenderControl(writer);
            writer.Write("\r\n\r\n  ");
            return;
        }
        if (!IsPostBack && Request["action"] == "actaddscanningtarget")
        {
            // The timepicker format comes from the current culture's short time pattern. For
            // example, en-US gives "h:mm tt".
            writer.Write("\r\n<script type=\"text/javascript\">\r\n    \r\n    $('.time').timepicker({\r\n        timeFormat: '");
            writer.Write(HttpUtility.HtmlEncode(CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern));
            // The script copies the option values and texts of the assetType and report selects
            // into arrays, and does the same for a "servers" select when one exists, skipping its
            // first option.
            writer.Write("'\r\n    });\r\n\r\n    var assetgroupdata = [];\r\n\r\n    if (document.getElementById('assetType') !== null) {\r\n\r\n        var assetgroup = document.getElementById('assetType');\r\n\r\n        for (var i = 0; i < assetgroup.length; i++) {\r\n            assetgroupdata.push([assetgroup[i].value, assetgroup[i].text]);\r\n        }\r\n    }\r\n\r\n    var assetreportdata = [];\r\n\r\n    if (document.getElementById('report') !== null) {\r\n\r\n        var assetreport = document.getElementById('report');\r\n\r\n        for (var i = 0; i < assetreport.length; i++) {\r\n            assetreportdata.push([assetreport[i].value, assetreport[i].text]);\r\n        }\r\n    }\r\n\r\n    var serversData = [];\r\n\r\n    if (document.getElementById('servers') !== null) {\r\n\r\n        var assetreport = document.getElementById('servers');\r\n\r\n        for (var i = 1; i < assetreport.length; i++) {\r\n            serversData.push([assetreport[i].value, assetreport[i].text]);\r\n        }\r\n    }\r\n</script>\r\n");
            container.Controls[4].RenderControl(writer);
            writer.Write("\r\n");
            return;
        }
        if (!IsPostBack && Request["action"] == "actEditScanTarget")
        {
            writer.Write("\r\n        <script type=\"text/javascript\">\r\n            \r\n            $(document).ready(function () {\r\n                \r\n                $('.time').timepicker({\r\n                    timeFormat: '");
            writer.Write(HttpUtility.HtmlEncode(CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern));
            // Only an IP range (type 3) has the start, end and time-out that the scan time is
            // estimated from; the estimate ("time,color") is shown in the form's scanTimeEdit.
            writer.Write("'\r\n                });\r\n\r\n                if ('");
            writer.Write(HttpUtility.HtmlEncode(Request["type"].ToString()));
            writer.Write("' == '3') {\r\n                    $.post(\"");
            writer.Write(GARTATRO.General.PathPrefix());
            // The script posts action "getscantime" to this same page with the IP start, end and
            // time-out read from the edit inputs. The reply is split on a comma: the first part is
            // the text and the second the colour.
            writer.Write("Scanning/ScanningMethods/ScanningServerActions.aspx\", { action: \"getscantime\", ipstart: $('#IpstartEdit').val(), ipend: $('#IpendEdit').val(), timeout: $('#PingTimeoutEdit').val(), servername: \"");
            writer.Write(HttpUtility.HtmlEncode(Request["Servername"]));
            writer.Write("\" }, function (data) {\r\n                        var scantime = data.split(',');\r\n                        $('#scanTimeEdit').html(scantime[0]).css('color', scantime[1]);\r\n                    });\r\n                }\r\n            });\r\n        </script>\r\n");
            container.Controls[5].RenderControl(writer);
            writer.Write("\r\n\r\n    \r\n");
            return;
        }
        // Any other GET renders nothing unless the action is one of the two domain controller
        // actions. A postback renders nothing at all.
        if (!IsPostBack)
        {
            if (Request["action"] == "AddPreferredDomainController" || Request["action"] == "EditPreferredDomainController")
            {
                container.Controls[6].RenderControl(writer);
                writer.Write("\r\n");
            }
        }
    }
}
