/*
 * Serves popup dialog fragments for asset actions: one page that writes a single HTML fragment
 * chosen by the "action" query value and nothing else. FrameworkInitialize calls BuildForms, which
 * creates every popup form in code and adds it to the page. Most forms get a render delegate, so
 * their contents are written by a matching Render* method instead of their child controls. The
 * overridden Render then picks one form by action, adds any script or style it needs, and renders
 * only that form. Every branch requires a non-postback request, so a postback or an unknown action
 * produces an empty response.
 */
using System;
using System.Data;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using GARTATRO;

public partial class AssetActions : System.Web.UI.Page
{
    /// <summary>
    /// Each form and control field is assigned in BuildForms during FrameworkInitialize, which runs
    /// before Render, so the Render branches can use them without null checks.
    /// </summary>
    protected HtmlForm frmAddComment;
    protected FileUpload fileup;
    protected TextBox txtdocname;
    protected Button btnOK;
    protected HtmlForm adddocfrm;
    protected HtmlForm addtogroupfrm;
    protected HtmlForm Form1;
    protected HtmlForm getqrcodes;
    protected HtmlForm Form2;
    protected HtmlForm getqrcodessingle;
    protected HtmlForm frmAssetfieldschange;
    /// <summary>
    /// Hidden input that is rendered only inside Form3 in the "selectasset" branch; its Name is set
    /// explicitly so the posted field is called "addingassets".
    /// </summary>
    protected HtmlInputHidden addingassets;
    protected HtmlForm Form3;
    protected HtmlForm selectuserfrm;
    protected HtmlForm frmAddRelation;
    /// <summary>
    /// File picker for the image upload popup; it is added to frmUploadImg but written out by
    /// RenderUploadImageForm.
    /// </summary>
    protected FileUpload FileText;
    protected Button btnOKimg;
    protected HtmlForm frmUploadImg;
    protected HtmlForm frmaddtolocation;
    protected HtmlForm masseditinfoform;

    #region Op load en event handler methodes
    /// <summary>
    /// Runs on every request that reaches Page_Load, postbacks included, before Render writes any
    /// fragment.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        General.CheckWebsiteAccess();
    }
    #endregion

    #region Opbouw van de formulieren
    /// <summary>
    /// Builds the forms here instead of in markup, after base.FrameworkInitialize has set up the
    /// page, so they are in the control tree before the request is processed.
    /// </summary>
    protected override void FrameworkInitialize()
    {
        base.FrameworkInitialize();
        ResponseEncoding = "utf-8";
        // With view state off, no control state survives a postback; with event validation off,
        // values posted from the hand-written select and input elements are not checked against
        // values registered at render time.
        EnableViewState = false;
        EnableEventValidation = false;
        BuildForms();
    }

    /// <summary>
    /// Shared factory for the popup forms: it sets the ID, adds the frmConfigPopup class and
    /// applies the optional inline style. Example: ("addtogroupfrm", true, "max-width: 280px;")
    /// gives a post form with multipart/form-data encoding, class frmConfigPopup and that style;
    /// with multipart false, Method and Enctype keep their HtmlForm defaults, and a null style adds
    /// no style attribute.
    /// </summary>
    private static HtmlForm CreatePopupForm(string id, bool multipart, string style)
    {
        HtmlForm form = new HtmlForm();
        form.ID = id;
        if (multipart)
        {
            form.Method = "post";
            form.Enctype = "multipart/form-data";
        }
        form.Attributes["class"] = "frmConfigPopup";
        if (style != null)
            form.Attributes["style"] = style;
        return form;
    }

    /// <summary>
    /// Adds the forms to the page in a fixed order. SetRenderMethodDelegate makes a form call the
    /// given method in place of rendering its children. Any child control added to such a form must
    /// therefore be rendered explicitly by RenderControl inside the delegate, or it will not
    /// appear.
    /// </summary>
    private void BuildForms()
    {
        frmAddComment = CreatePopupForm("frmAddComment", false, null);
        // This form has no render delegate, so its single literal child is written exactly as
        // given.
        frmAddComment.Controls.Add(new LiteralControl("\r\n      <label>Comment:&nbsp;</label>\r\n      <textarea name=\"txtcomment\" cols=\"60\" rows=\"6\" id=\"txtComment\" class=\"required\"></textarea>\r\n  "));
        Controls.Add(frmAddComment);

        fileup = new FileUpload();
        // Controls created in code get the page theme's skin only through ApplyStyleSheetSkin.
        fileup.ApplyStyleSheetSkin(this);
        fileup.ID = "fileup";
        fileup.Attributes["style"] = "width:180px;";
        txtdocname = new TextBox();
        txtdocname.ApplyStyleSheetSkin(this);
        txtdocname.ID = "txtdocname";
        txtdocname.CssClass = "filename";
        txtdocname.Attributes["style"] = "width:180px;";
        btnOK = new Button();
        btnOK.ApplyStyleSheetSkin(this);
        btnOK.ID = "btnOK";
        btnOK.Text = "Upload";
        // The upload controls are added as children so they get IDs in this form's naming scope
        // and can receive the posted file and text. RenderAddDocForm places them in its table
        // layout.
        adddocfrm = CreatePopupForm("adddocfrm", true, null);
        adddocfrm.Controls.Add(fileup);
        adddocfrm.Controls.Add(txtdocname);
        adddocfrm.Controls.Add(btnOK);
        adddocfrm.SetRenderMethodDelegate(RenderAddDocForm);
        Controls.Add(adddocfrm);

        addtogroupfrm = CreatePopupForm("addtogroupfrm", true, "max-width: 280px;");
        addtogroupfrm.SetRenderMethodDelegate(RenderAddToGroupForm);
        Controls.Add(addtogroupfrm);

        Form1 = CreatePopupForm("Form1", false, null);
        Form1.SetRenderMethodDelegate(RenderEditCommentForm);
        Controls.Add(Form1);

        getqrcodes = CreatePopupForm("getqrcodes", true, "max-width: 280px;");
        getqrcodes.SetRenderMethodDelegate(RenderQrCodesForm);
        Controls.Add(getqrcodes);

        Form2 = CreatePopupForm("Form2", true, "max-width: 280px;");
        Form2.SetRenderMethodDelegate(RenderLabelDocsForm);
        Controls.Add(Form2);

        getqrcodessingle = CreatePopupForm("getqrcodessingle", true, "max-width: 280px;");
        getqrcodessingle.SetRenderMethodDelegate(RenderQrCodeSingleForm);
        Controls.Add(getqrcodessingle);

        frmAssetfieldschange = CreatePopupForm("frmAssetfieldschange", true, "width: 420px;");
        frmAssetfieldschange.SetRenderMethodDelegate(RenderAssetFieldsChangeForm);
        Controls.Add(frmAssetfieldschange);

        // Form3 is built directly rather than through CreatePopupForm, so it has no frmConfigPopup
        // class, style or multipart encoding. Its literals only add whitespace around the hidden
        // input.
        addingassets = new HtmlInputHidden();
        addingassets.ID = "addingassets";
        addingassets.Name = "addingassets";
        Form3 = new HtmlForm();
        Form3.ID = "Form3";
        Form3.Controls.Add(new LiteralControl("\r\n        "));
        Form3.Controls.Add(addingassets);
        Form3.Controls.Add(new LiteralControl("\r\n    "));
        Controls.Add(Form3);

        selectuserfrm = CreatePopupForm("selectuserfrm", true, "max-width: 350px; position: relative;");
        selectuserfrm.SetRenderMethodDelegate(RenderSelectUserForm);
        Controls.Add(selectuserfrm);

        frmAddRelation = CreatePopupForm("frmAddRelation", true, "max-width: 350px; position: relative;");
        frmAddRelation.SetRenderMethodDelegate(RenderAddRelationForm);
        Controls.Add(frmAddRelation);

        FileText = new FileUpload();
        FileText.ApplyStyleSheetSkin(this);
        FileText.ID = "FileText";
        // The size attribute of 35 is passed through unchanged to the rendered file input.
        FileText.Attributes["size"] = "35";
        btnOKimg = new Button();
        btnOKimg.ApplyStyleSheetSkin(this);
        btnOKimg.ID = "btnOKimg";
        btnOKimg.Text = "Upload";
        btnOKimg.Attributes["class"] = "btn";
        // Same pattern as adddocfrm: FileText and btnOKimg are children for posting, but
        // RenderUploadImageForm decides where they appear.
        frmUploadImg = CreatePopupForm("frmUploadImg", true, null);
        frmUploadImg.Name = "frmUploadImg";
        frmUploadImg.Controls.Add(FileText);
        frmUploadImg.Controls.Add(btnOKimg);
        frmUploadImg.SetRenderMethodDelegate(RenderUploadImageForm);
        Controls.Add(frmUploadImg);

        frmaddtolocation = CreatePopupForm("frmaddtolocation", true, null);
        frmaddtolocation.Name = "frmaddtolocation";
        frmaddtolocation.SetRenderMethodDelegate(RenderAddToLocationForm);
        Controls.Add(frmaddtolocation);

        masseditinfoform = CreatePopupForm("masseditinfoform", true, null);
        masseditinfoform.Name = "frmaddtolocation";
        masseditinfoform.SetRenderMethodDelegate(RenderMassEditInfoForm);
        Controls.Add(masseditinfoform);
    }
    #endregion

    #region Weergave van de formulieren
    /// <summary>
    /// Writes a two-row table with the file picker and the display-name box, then an error row,
    /// then the Upload button.
    /// </summary>
    private void RenderAddDocForm(HtmlTextWriter writer, Control container)
    {
        writer.Write(" \r\n    <table cellpadding=\"2\" style=\"font-family:Arial, Helvetica, sans-serif;font-size:12px\">\r\n        <tr>\r\n            <td>File location:</td>\r\n            <td>");
        fileup.RenderControl(writer);
        writer.Write("</td>\r\n        </tr>\r\n        <tr>\r\n            <td><label>Display name:</label></td>\r\n            <td>");
        txtdocname.RenderControl(writer);
        writer.Write("</td>\r\n        </tr>\r\n        <tr class=\"ui-state-error\">      \r\n            <td colspan=\"2\">\r\n               ");
        // Request returns null when no "error" value was sent, and null is not equal to "", so the
        // span is still written, with nothing inside it. Only an explicit empty error= leaves the
        // span out.
        if (Request["error"] != "")
        {
            writer.Write(" <span class=\"ui-state-error-text\">");
            // Encoding makes characters such as < in the query value appear as text rather than
            // markup.
            writer.Write(HttpUtility.HtmlEncode(Request["error"]));
            writer.Write("</span>  ");
        }
        writer.Write("  \r\n            </td>\r\n        </tr>\r\n    </table>\r\n    <div style=\"visibility: hidden\">\r\n    ");
        // The button stays inside the form, so it remains a submit control, but the hidden div
        // keeps it out of sight.
        btnOK.RenderControl(writer);
        writer.Write("\r\n    </div>\r\n");
    }

    private void RenderAddToGroupForm(HtmlTextWriter writer, Control container)
    {
        writer.Write("\r\n        ");
        // Only groups with Builtin=0 and Dynamic equal to 0 or NULL are offered, sorted by name.
        DataTable groups = DB.ExecuteDataset("SELECT AssetGroupID, AssetGroup FROM tblAssetGroups WHERE Builtin=0 AND (Dynamic = 0 OR Dynamic IS NULL) ORDER BY AssetGroup", new IDbDataParameter[0]);
        writer.Write("\r\n        <select class=\"required\" name=\"AddToGroupSelect\" id=\"AddToGroupSelect\" size=\"10\" multiple=\"multiple\" style=\"float: left; margin-right: 20px; max-height: 160px; margin-left: 10px;max-width: 340px;overflow: auto\">\r\n            ");
        // Writes one option per group row: the AssetGroupID is the value and the encoded group
        // name is the visible text. Several groups can be chosen because the select is multiple.
        foreach (DataRow group in groups.Rows)
        {
            writer.Write("\r\n            <option value=\"");
            writer.Write(group["AssetGroupID"]);
            writer.Write("\">");
            writer.Write(Server.HtmlEncode(group["AssetGroup"].ToString()));
            writer.Write("</option>\r\n            ");
        }
        writer.Write("\r\n        </select>\r\n        <input id=\"ToAppend\" type=\"hidden\"/>\r\n        <a class=\"btn addnewgroup\" id=\"addAssetGroup\" href=\"");
        // Links and image paths are built by writing General.PathPrefix() directly before a
        // relative path.
        writer.Write(General.PathPrefix());
        writer.Write("configuration/Assetgroups/AssetgroupsActions.aspx?action=frmAddGroup\" style=\"float:left; margin-left: 10px; margin-top: 10px; margin-bottom: 10px;\">\r\n            <img width=\"10\" height=\"10\" style=\"padding-top:2px\" src=\"");
        writer.Write(General.PathPrefix());
        writer.Write("images/plus.png\">\r\n             Add new group\r\n        </a>\r\n    ");
    }

    private void RenderEditCommentForm(HtmlTextWriter writer, Control container)
    {
        writer.Write("\r\n      <label>Comment:&nbsp;</label>\r\n      <textarea name=\"txtcomment\" cols=\"60\" rows=\"6\" id=\"txtcomment\">");
        // Encoding keeps a stored comment that contains markup, for example a closing textarea
        // tag, inside the textarea as plain text.
        writer.Write(HttpUtility.HtmlEncode(comment));
        writer.Write("</textarea>\r\n  ");
    }

    /// <summary>
    /// Builds the default host value from the current request and lets a configured value replace
    /// it. Example: scheme http, port 8080 and application root "/app/" give "http", "://", the
    /// host, ":", 8080 and "/app/" joined into one string. The port is written even when it is the
    /// scheme's default. If Qrcodehostname in the TsysConfig row with Config='LSW' is non-empty,
    /// that text is returned instead.
    /// </summary>
    private string GetQrHostname()
    {
        Uri url = HttpContext.Current.Request.Url;
        // string.Concat takes an object array here because url.Port is an int.
        string hostname = string.Concat(new object[] { url.Scheme, Uri.SchemeDelimiter, url.Host, ":", url.Port, ResolveUrl("~/") });
        string configured = DB.ExecuteScalar("SELECT Qrcodehostname FROM TsysConfig WHERE Config='LSW' ", new IDbDataParameter[0]).ToString();
        if (configured != "")
        {
            hostname = configured;
        }
        return hostname;
    }

    /// <summary>
    /// Starts the hostname row and fills the input's value attribute with the encoded result of
    /// GetQrHostname.
    /// </summary>
    private void RenderQrCodesForm(HtmlTextWriter writer, Control container)
    {
        writer.Write("\r\n        <table cellpadding=\"2\" style=\"font-family:Arial, Helvetica, sans-serif;font-size:12px\">\r\n            <tr>\r\n                <td><label>Hostname:</label></td>\r\n                <td>\r\n                    ");
        string hostname = GetQrHostname();
        writer.Write("\r\n                    <input class=\"required\" id=\"hostname\" name=\"hostname\" type=\"text\" value=\"");
        writer.Write(HttpUtility.HtmlEncode(hostname));
    }

    private void RenderLabelDocsForm(HtmlTextWriter writer, Control container)
    {
        writer.Write("\r\n            ");
        // Every row of tsysLabelDocs becomes one option in the list.
        DataTable labelDocs = DB.ExecuteDataset("SELECT type FROM tsysLabelDocs", new IDbDataParameter[0]);
        writer.Write("\r\n            <select class=\"required\" name=\"LabelDocSelect\" id=\"LabelDocSelect\" size=\"10\" style=\"float: left; margin-right: 20px; max-height: 160px; margin-left: 10px;\">\r\n                ");
        foreach (DataRow labelDoc in labelDocs.Rows)
        {
            writer.Write("\r\n                <option value=\"");
            // The option value is the type with every space removed, and the visible text is the
            // type unchanged; for a type "3 x 8" the value is "3x8". The labeldocs branch of
            // Render matches its "current" value against these option values.
            writer.Write(HttpUtility.HtmlEncode(labelDoc["type"].ToString().Replace(" ", "")));
            writer.Write("\">");
            writer.Write(HttpUtility.HtmlEncode(labelDoc["type"].ToString()));
            writer.Write("</option>\r\n                ");
        }
        writer.Write("\r\n            </select>\r\n        ");
    }

    /// <summary>
    /// Writes the same hostname input as RenderQrCodesForm, followed by a generated list of
    /// options.
    /// </summary>
    private void RenderQrCodeSingleForm(HtmlTextWriter writer, Control container)
    {
        writer.Write("\r\n        <table cellpadding=\"2\" style=\"font-family:Arial, Helvetica, sans-serif;font-size:12px\">\r\n            <tr>\r\n                <td><label>Hostname:</label></td>\r\n                <td>\r\n                    ");
        string hostname = GetQrHostname();
        writer.Write("\r\n                    <input class=\"required\" id=\"hostname\" name=\"hostname\" type=\"text\" value=\"");
        writer.Write(HttpUtility.HtmlEncode(hostname));
        // Loop runs for size 1 through 22, which makes 22 options. The value is size+2 and the
        // text is size*37+75: size 1 gives value 3 and text 112, size 22 gives value 24 and text
        // 889.
        for (int size = 1; size < 23; size++)
        {
            writer.Write("\r\n                            <option value=\"");
            writer.Write(HttpUtility.HtmlEncode(size + 2));
            writer.Write("\">");
            writer.Write(HttpUtility.HtmlEncode(size * 37 + 75));
            writer.Write("</option>\r\n                        ");
        }
    }

    private void RenderAssetFieldsChangeForm(HtmlTextWriter writer, Control container)
    {
        // One option per CustomFieldValues row: Customname is the value, Displayname is the text,
        // and Type and Info are carried in data attributes with data-custom="1". All four are
        // encoded.
        foreach (DataRow field in CustomFieldValues.Rows)
        {
            writer.Write("\r\n                            <option data-custom=\"1\" data-type=\"");
            writer.Write(HttpUtility.HtmlEncode(field["Type"]));
            writer.Write("\" data-info=\"");
            writer.Write(HttpUtility.HtmlEncode(field["Info"]));
            writer.Write("\" value=\"");
            writer.Write(HttpUtility.HtmlEncode(field["Customname"]));
            writer.Write("\">");
            writer.Write(HttpUtility.HtmlEncode(field["Displayname"]));
            writer.Write("</option>\r\n                        ");
        }
        writer.Write(General.PathPrefix());
        writer.Write("images/minus.png\" alt=\"remove field\"/></a>\r\n                </td>\r\n            </tr>\r\n        </table>\r\n    ");
    }

    private void RenderSelectUserForm(HtmlTextWriter writer, Control container)
    {
        // DISTINCT gives one option per user domain, with the domain as both value and text.
        DataTable domains = DB.ExecuteDataset("SELECT DISTINCT Userdomain FROM tblADusers", new IDbDataParameter[0]);
        writer.Write("\r\n            <select id=\"domselect\" class=\"stylish\" style=\"margin-left: 5px;width: 245px;float:none\">\r\n                ");
        foreach (DataRow domain in domains.Rows)
        {
            writer.Write("\r\n                       <option value=\"");
            writer.Write(HttpUtility.HtmlEncode(domain["Userdomain"]));
            writer.Write("\">");
            writer.Write(HttpUtility.HtmlEncode(domain["Userdomain"]));
            writer.Write("</option>\r\n                ");
        }
        // The multiple attribute is written only when the request has multiple=1; any other value,
        // or none, leaves it out.
        if (Request["multiple"] == "1")
        {
            writer.Write("multiple = \"multiple\"");
        }
        writer.Write(">\r\n        </select>\r\n        <br/>\r\n        ");
    }

    private void RenderAddRelationForm(HtmlTextWriter writer, Control container)
    {
        // Lists every relation type except RelationtypeID 14, sorted by name.
        DataTable relationTypes = DB.ExecuteDataset("SELECT RelationtypeID, Name FROM tsysAssetRelationTypes WHERE RelationtypeID <> 14 ORDER BY Name ASC", new IDbDataParameter[0]);
        writer.Write("\r\n                        <select id=\"typeSelect\" name=\"typeSelect\">\r\n                        ");
        foreach (DataRow relationType in relationTypes.Rows)
        {
            writer.Write("\r\n                            <option value=\"");
            writer.Write(HttpUtility.HtmlEncode(relationType["RelationTypeID"]));
            writer.Write("\">");
            writer.Write(HttpUtility.HtmlEncode(relationType["Name"]));
            writer.Write("</option>  \r\n                        ");
        }
        // Today's date, formatted with the current user's DateFormat and encoded.
        writer.Write(HttpUtility.HtmlEncode(DateTime.Now.ToString(GARTATRO.User.Current().DateFormat)));
        writer.Write(General.PathPrefix());
        writer.Write("images/block.png\" alt=\"\"/>&nbsp;Select Asset</a>\r\n                        &nbsp;\r\n                        <a href=\"#\" id=\"selectUserForRelation\" class=\"btn\"><img width=\"10\" height=\"10\"src=\"");
        writer.Write(General.PathPrefix());
        writer.Write(General.PathPrefix());
    }

    /// <summary>
    /// Renders the file picker, then the encoded error message from the request, then the Upload
    /// button in a hidden div. After that comes a hidden "loading" block with a processing message.
    /// </summary>
    private void RenderUploadImageForm(HtmlTextWriter writer, Control container)
    {
        FileText.RenderControl(writer);
        writer.Write("</td>\r\n           \r\n             </tr>\r\n        </table>\r\n        \r\n        <span style=\"color: red;\">");
        // A missing error value encodes to nothing, so the red span is left empty.
        writer.Write(Server.HtmlEncode(Request["error"]));
        writer.Write("</span>\r\n   \r\n        <div style=\"visibility: hidden\">\r\n            ");
        btnOKimg.RenderControl(writer);
        writer.Write("\r\n        </div>\r\n\r\n        <div style=\"visibility:hidden; text-align: center; vertical-align: central\" id=\"loading\" >\r\n            <img src=\"");
        writer.Write(General.PathPrefix());
        writer.Write("images/loading.gif\" />\r\n            <br class=\"clear\"/>\r\n            <span style=\"font-family:Arial, Helvetica, sans-serif;font-size: 12px;\">Processing File ...</span>\r\n        </div>\r\n    ");
    }

    private void RenderAddToLocationForm(HtmlTextWriter writer, Control container)
    {
        writer.Write("\r\n        <table width=\"100%\" id=\"selectmap\">\r\n            <tr>\r\n                <td>\r\n                    <select id=\"locationSelect\" name=\"locationSelect\">\r\n                        ");
        // Offers assets with Assettype 66, sorted by name. The @thisid parameter takes the
        // request's assetid, so the asset being edited is left out of its own list, and the value
        // is passed as a parameter rather than joined into the SQL text.
        DataTable locations = DB.ExecuteDataset("SELECT AssetID, Assetname FROM tblAssets WHERE Assettype=66 AND AssetID <> @thisid ORDER BY Assetname ASC", new IDbDataParameter[] { DB.NewDBParameter("@thisid", Request["assetid"]) });
        foreach (DataRow location in locations.Rows)
        {
            writer.Write("\r\n                                    <option value=\"");
            writer.Write(HttpUtility.HtmlEncode(location["AssetID"]));
            writer.Write("\">");
            writer.Write(HttpUtility.HtmlEncode(location["Assetname"]));
            writer.Write("</option>\r\n                            ");
        }
        writer.Write("\r\n                    </select>\r\n                    &nbsp;\r\n                    <a id=\"newloc\" href=\"");
        writer.Write(General.PathPrefix());
        // Link to Map.aspx with new=1 and the encoded assetid as aid.
        writer.Write("Map.aspx?new=1&aid=");
        writer.Write(HttpUtility.HtmlEncode(Request["assetid"]));
        writer.Write("\" class=\"btn\" style=\"margin-top: -2px;\"><img alt=\"\" src=\"");
        writer.Write(General.PathPrefix());
        writer.Write("images/addloc.png\" align=\"absbottom\"/>&nbsp;Add to a new location</a>\r\n                </td>\r\n            </tr>\r\n        </table>\r\n    ");
    }

    private void RenderMassEditInfoForm(HtmlTextWriter writer, Control container)
    {
        // Fixed explanatory text and picture, plus a "seenit" checkbox that is posted with the
        // form.
        writer.Write("\r\n        <p>\r\n            This page can be used to edit the data of all your assets quickly and easily, just like an excel document.\r\n        </p>\r\n        <p style=\"margin-bottom: 5px;\"><img width=\"298\" height=\"165\" alt=\"\" src=\"");
        writer.Write(General.PathPrefix());
        writer.Write(General.PathPrefix());
        writer.Write(General.PathPrefix());
        writer.Write("images/masseditinfo3.png\"/></p>\r\n        <br class=\"clear\"/>\r\n        <label style=\"margin-bottom: 5px;\"><input type=\"checkbox\" id=\"seenit\" name=\"seenit\"/>&nbsp;Do not show this in the future.</label>\r\n    ");
    }
    #endregion

    #region Weergave van de pagina
    /// <summary>
    /// Replaces the page's normal rendering, and base.Render is never called, so only the fragment
    /// of the matching branch is written and the other forms stay unrendered. The action comparison
    /// is exact and case-sensitive. If no branch matches, or the request is a postback, the
    /// response body is empty.
    /// </summary>
    protected override void Render(HtmlTextWriter writer)
    {
        if (!IsPostBack && Request["action"] == "addcomment")
        {
            frmAddComment.RenderControl(writer);
            writer.Write("\r\n");
        }
        else if (!IsPostBack && Request["action"] == "addDoc")
        {
            adddocfrm.RenderControl(writer);
            // The addDoc fragment adds a hidden "loading" block after the form, with an uploading
            // message.
            writer.Write("\r\n\r\n<div style=\"visibility:hidden; text-align: center; vertical-align: central\" id=\"loading\" >\r\n    <img src=\"");
            writer.Write(General.PathPrefix());
            writer.Write("images/loading.gif\" />\r\n    <br class=\"clear\"/>\r\n    <span>Uploading File to the webserver ...</span>\r\n</div>\r\n");
        }
        else if (!IsPostBack && Request["action"] == "addtogroup")
        {
            addtogroupfrm.RenderControl(writer);
            writer.Write("\r\n");
        }
        else if (!IsPostBack && Request["action"] == "editcomment")
        {
            Form1.RenderControl(writer);
            writer.Write("\r\n");
        }
        else if (!IsPostBack && Request["action"] == "qrcodes")
        {
            // The qrcodes fragment loads the color picker stylesheet and script before the form
            // and writes a preview label after it.
            writer.Write("\r\n   \r\n   <link rel=\"stylesheet\" media=\"screen\" type=\"text/css\" href=\"");
            writer.Write(General.PathPrefix());
            writer.Write("css/colorpicker/colorpicker.css\" />\r\n   <script type=\"text/javascript\" src=\"");
            writer.Write(General.PathPrefix());
            writer.Write(General.PathPrefix());
            getqrcodes.RenderControl(writer);
            writer.Write("\r\n    \r\n    <div id=\"previewLabel\" class=\"lblSideways\" style=\"border: solid 1px grey; position: absolute; bottom: 50px; left: 180px;\">\r\n        <img id=\"miniCode\" src=\"");
            writer.Write(General.PathPrefix());
        }
        else if (!IsPostBack && Request["action"] == "labeldocs")
        {
            // "current" must be at least three characters long, with digits at positions 0 and 2.
            // Otherwise Substring or int.Parse throws, and a missing value makes Substring fail on
            // null.
            string current = Request["current"];
            writer.Write("\r\n      \r\n      <style type=\"text/css\">\r\n          \r\n             </style>\r\n      \r\n      <script type=\"text/javascript\">\r\n          $(document).ready(function () {\r\n              $('#LabelDocSelect').find('option[value=\"");
            // "current" is encoded before it goes into the jQuery selector that preselects the
            // matching option and sets the example image.
            writer.Write(HttpUtility.HtmlEncode(current));
            writer.Write("\"]').attr('selected', 'selected');\r\n              $('#exampleIMG').attr('src', '");
            writer.Write(General.PathPrefix());
            writer.Write("' + 'images\\/labeldocs\\/' + $('#LabelDocSelect').find('option[value=\"");
            writer.Write(HttpUtility.HtmlEncode(current));
            writer.Write("\"]').val() + '.png');\r\n              $('#assetsPerSheet').html(");
            // Multiplies the two digits of "current" to get the assets-per-sheet figure; "3x8"
            // gives 3*8 = 24.
            writer.Write(HttpUtility.HtmlEncode(int.Parse(current.Substring(0, 1)) * int.Parse(current.Substring(2, 1))));
            writer.Write(");\r\n              $('#LabelDocSelect').focus();\r\n              $(document).on('change', '#LabelDocSelect', function () {\r\n                  $('#exampleIMG').attr('src', '");
            writer.Write(HttpUtility.HtmlEncode(ResolveUrl("~/")));
            Form2.RenderControl(writer);
            writer.Write("\r\n\r\n        <img id=\"exampleIMG\" alt=\"exampleIMG\" style=\"margin-left: 30px; margin-top: 15px; *position: absolute; *top: 0px; *left: 190px;\"/>\r\n        <p id=\"assetsPerSheet\" style=\"font-size: 24px; position: absolute; top: 110px; left: 335px;\"></p>\r\n");
        }
        else if (!IsPostBack && Request["action"] == "qrcodesingle")
        {
            writer.Write("\r\n\r\n<style type=\"text/css\">\r\n    .colorpicker {\r\n        z-index: 10005;\r\n    }\r\n    #colorSelect:hover {\r\n        cursor: pointer;\r\n    }\r\n</style>\r\n\r\n<link rel=\"stylesheet\" media=\"screen\" type=\"text/css\" href=\"");
            writer.Write(General.PathPrefix());
            writer.Write("css/colorpicker/colorpicker.css\" />\r\n<script type=\"text/javascript\" src=\"");
            writer.Write(General.PathPrefix());
            getqrcodessingle.RenderControl(writer);
            writer.Write("\r\n");
        }
        else if (!IsPostBack && Request["action"] == "assetfieldschange")
        {
            writer.Write(General.PathPrefix());
            // Fills a script object, fieldValues, keyed by each field's Customname with its Values
            // text, both encoded.
            foreach (DataRow field in CustomFieldValues.Rows)
            {
                writer.Write("\r\n        fieldValues['");
                writer.Write(HttpUtility.HtmlEncode(field["Customname"]));
                writer.Write("'] = '");
                writer.Write(HttpUtility.HtmlEncode(field["Values"]));
                writer.Write("' ;\r\n        ");
            }
            writer.Write("\r\n\r\n        $('#addCustomField').click(function (e) {\r\n            e.preventDefault();\r\n            if(nrfields < '");
            // The number of custom fields is written into the script's nrfields comparison, which
            // checks it before another field row is added.
            writer.Write(HttpUtility.HtmlEncode(CustomFieldValues.Rows.Count));
            // Writes the currency symbol of the request's current culture into the script.
            writer.Write(HttpUtility.HtmlEncode(Server.HtmlEncode(CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol)));
            // State options are added to typeHtml in State order, value State and text Statename.
            DataTable states = DB.ExecuteDataset("SELECT State, Statename FROM tblState ORDER BY State ASC", new IDbDataParameter[0]);
            foreach (DataRow state in states.Rows)
            {
                writer.Write("\r\n                        typeHtml += '<option value=\"");
                writer.Write(HttpUtility.HtmlEncode(state["State"]));
                writer.Write("\">");
                writer.Write(HttpUtility.HtmlEncode(state["Statename"]));
                writer.Write("</option>';\r\n                        ");
            }
            // The date picker uses the current user's JDateFormat and Firstdayofweek.
            writer.Write(GARTATRO.User.Current().JDateFormat);
            writer.Write("', firstDay: '");
            writer.Write(GARTATRO.User.Current().Firstdayofweek);
            writer.Write("' });\r\n                }\r\n            }\r\n        };\r\n    });\r\n</script>\r\n\r\n    ");
            frmAssetfieldschange.RenderControl(writer);
            writer.Write("\r\n\r\n    <div style=\"margin-top: 10px; margin-bottom: 5px;\">\r\n        <a style=\"margin-left: 3px; margin-top: -4px;\" href=\"#\" id=\"addCustomField\" class=\"btn\" title=\"add field\"><img src=\"");
            writer.Write(General.PathPrefix());
            writer.Write("images/plus.png\" alt=\"add field\"/></a>\r\n    </div>\r\n");
        }
        else if (!IsPostBack && Request["action"] == "selectasset")
        {
            // The selectasset fragment points its script at this page with action=getassets and
            // the encoded request "type".
            writer.Write(General.PathPrefix());
            writer.Write("AssetActions.aspx?action=getassets&type=");
            writer.Write(HttpUtility.HtmlEncode(Request["type"]));
            writer.Write(General.PathPrefix());
            // Without multiple=1, the script clears every other checkbox and row highlight, so
            // only one asset stays selected.
            if (Request["multiple"] != "1")
            {
                writer.Write("\r\n                $('.chkadd').prop('checked', false);\r\n                $('.chkadd').parent().parent().removeClass('selectedrow');\r\n                ");
            }
            writer.Write(General.PathPrefix());
            writer.Write("images/table_header_gradient_1.png\") repeat scroll 0 0 transparent;\r\n        \r\n    }\r\n    \r\n    #assetsnotingrouptitle {\r\n         background-image: url(\"");
            writer.Write(General.PathPrefix());
            writer.Write(General.PathPrefix());
            writer.Write("images/sort_desc.png\") no-repeat scroll right center transparent;\r\n    }\r\n    .sorting_desc {\r\n        background: url(\"");
            writer.Write(General.PathPrefix());
            // Form3 carries the addingassets hidden input in this fragment.
            Form3.RenderControl(writer);
            // A select-all header checkbox is written only in multiple mode; otherwise the column
            // header is blank.
            if (Request["multiple"] == "1")
            {
                writer.Write("<th><input type=\"checkbox\" class=\"headerCheckbox\" id=\"selectAllInGroup\"></th> ");
            }
            else
            {
                writer.Write("<th>&nbsp;</th>");
            }
            // The asset type filter lists each type name as both value and text.
            DataTable assetTypes = DB.ExecuteDataset("SELECT AssetTypename FROM tsysAssetTypes ORDER BY AssetTypename ASC", new IDbDataParameter[0]);
            foreach (DataRow assetType in assetTypes.Rows)
            {
                writer.Write("\r\n                                <option value=\"");
                writer.Write(HttpUtility.HtmlEncode(assetType["AssetTypename"]));
                writer.Write("\">");
                writer.Write(HttpUtility.HtmlEncode(assetType["AssetTypename"]));
                writer.Write("</option>\r\n                            ");
            }
            writer.Write("\r\n                            </select>\r\n                        </th>\r\n                        <th><select class=\"filtercol\">\r\n                            ");
            // The state filter is sorted by Statename, and the option whose State is "1" is
            // preselected.
            DataTable states = DB.ExecuteDataset("SELECT State, Statename FROM tblstate ORDER BY Statename ASC", new IDbDataParameter[0]);
            foreach (DataRow state in states.Rows)
            {
                writer.Write("\r\n                                <option value=\"");
                writer.Write(HttpUtility.HtmlEncode(state["State"]));
                writer.Write("\" ");
                if (state["State"].ToString() == "1")
                {
                    writer.Write("selected=\"selected\"");
                }
                writer.Write(">");
                writer.Write(HttpUtility.HtmlEncode(state["Statename"]));
                writer.Write("</option>\r\n                            ");
            }
        }
        else if (!IsPostBack && Request["action"] == "selectuser")
        {
            // The selectuser script requests action=showusers from this page, adding the
            // lowercased username, page, display count, domain and the encoded request "type".
            writer.Write(General.PathPrefix());
            writer.Write("AssetActions.aspx?action=showusers&username=' + $(\"#usertxt\").val().toLowerCase() + '&page=' + page + '&display=' + $('#displayUsersSelect').val() + '&dom=' + $('#domselect').val() + '&type=");
            writer.Write(HttpUtility.HtmlEncode(Request["type"]));
            writer.Write(General.PathPrefix());
            writer.Write(General.PathPrefix());
            writer.Write("css/images/forward_enabled.png\"></a>'));\r\n\r\n                        enableAll();\r\n                        busy = false;\r\n                    });\r\n                }\r\n            }\r\n\r\n        </script>\r\n\r\n       ");
            selectuserfrm.RenderControl(writer);
            writer.Write("\r\n  ");
        }
        else if (!IsPostBack && Request["action"] == "addrelation")
        {
            // On ready, the script disables the first dialog button. Date pickers start disabled
            // and are enabled again after 100 ms, formatted with the user's JDateFormat and first
            // day of week.
            writer.Write("\r\n\r\n<script type=\"text/javascript\">\r\n    $(document).ready(function () {\r\n        $('#frmAddRelation').parent().parent().find('.ui-dialog-buttonset button:first-child').button('disable');\r\n    });\r\n\r\n    $(\".datepicker\").datepicker({ dateFormat: '");
            writer.Write(GARTATRO.User.Current().JDateFormat);
            writer.Write("', firstDay: '");
            writer.Write(GARTATRO.User.Current().Firstdayofweek);
            writer.Write("' });\r\n    $(\".datepicker\").datepicker('disable');\r\n    setTimeout(function() { $(\".datepicker\").datepicker('enable'); }, 100);\r\n</script>\r\n\r\n        ");
            frmAddRelation.RenderControl(writer);
            writer.Write("\r\n");
        }
        else if (!IsPostBack && Request["action"] == "imgupload")
        {
            // The image upload popup needs no extra script, so only the form and a line break are
            // written.
            frmUploadImg.RenderControl(writer);
            writer.Write("\r\n");
        }
        else if (!IsPostBack && Request["action"] == "addtolocation")
        {
            // The addtolocation fragment writes an empty script block and then the location form.
            writer.Write("\r\n    <script type=\"text/javascript\">\r\n        \r\n    </script>\r\n    ");
            frmaddtolocation.RenderControl(writer);
            writer.Write("\r\n");
        }
        else if (!IsPostBack && Request["action"] == "masseditinfo")
        {
            // Renders the info popup shown for mass editing.
            masseditinfoform.RenderControl(writer);
            writer.Write("\r\n");
        }
    }
    #endregion
}
