/*
 * Builds and renders the credential pop-up page, which emits one of four HTML fragments depending
 * on the "action" request value. The constructor loads a shared string resource and
 * file-dependency list once, and FrameworkInitialize points the page at that resource before
 * building the control tree. The tree holds four forms in a fixed order, and the page-level render
 * delegate picks one by index. The new-credentials and SSH forms mix server controls with literal
 * markup. The edit form writes all of its markup directly from the first row of the inherited
 * Credentials table and decodes that row's numeric Flags into checkbox and dropdown selections. A
 * separate factory class creates page instances directly.
 */
namespace ASP
{
    using System;
    using System.Configuration.Assemblies;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.Security;
    using System.Security.Cryptography;
    using System.Security.Cryptography.X509Certificates;
    using System.Security.Permissions;
    using System.Security.Policy;
    using System.Security.Principal;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Configuration;
    using System.Web.Hosting;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;

    [CompilerGlobalScope]
    public class scanning_credentials_credentialsactions_aspx : global::configuration_Credentials_credentialsactions, IHttpHandler
    {
        /// <summary>
        /// Shared by every instance of this page type, so the resource read and dependency wrapping
        /// in the constructor happen only on the first construction.
        /// </summary>
        private static bool __initialized;

        /// <summary>
        /// Holds the page's embedded string resource; WriteUTF8ResourceString calls later read
        /// slices of it by offset and length.
        /// </summary>
        private static object __stringResource;

        /// <summary>
        /// Wrapped list of the markup and code-behind files, registered as dependencies of each
        /// instance in FrameworkInitialize.
        /// </summary>
        private static object __fileDependencies;

        [DebuggerNonUserCode]
        public scanning_credentials_credentialsactions_aspx()
        {
            // Set on every instance before the one-time initialisation, so every instance resolves
            // relative paths against the same virtual path.
            base.AppRelativeVirtualPath = "~/Scanning/Credentials/credentialsactions.aspx";
            if ((!__initialized))
            {
                // Must be loaded before any render runs, because FrameworkInitialize hands this
                // resource to SetStringResourcePointer and the render methods index into it.
                __stringResource = this.ReadStringResource();
                // Two entries: the page markup and its code-behind file.
                string[] fileList = new string[2];
                fileList[0] = "~/Scanning/Credentials/credentialsactions.aspx";
                fileList[1] = "~/Scanning/Credentials/credentialsactions.aspx.cs";
                __fileDependencies = this.GetWrappedFileDependencies(fileList);
                __initialized = true;
            }
            // Set per instance and not just once, so every request to this page gets the same
            // script timeout.
            base.Server.ScriptTimeout = 30000000;
        }

        [DebuggerNonUserCode()]
        private HtmlGenericControl __BuildControllblLogin()
        {
            // A plain label element whose "for" attribute targets the "login" text box built next.
            HtmlGenericControl @__ctrl = new HtmlGenericControl("label");
            this.lblLogin = @__ctrl;
            @__ctrl.ID = "lblLogin";
            @__ctrl.Attributes.Add("for", "login");
            @__ctrl.Controls.Add(new LiteralControl("Login: "));
            return @__ctrl;
        }

        [DebuggerNonUserCode()]
        private HtmlInputText __BuildControllogin()
        {
            HtmlInputText @__ctrl = new HtmlInputText();
            this.login = @__ctrl;
            // The class list "required usernamecheck" is read by client-side validation, and
            // autocomplete is turned off for the field.
            @__ctrl.Attributes.Add("type", "text");
            @__ctrl.Name = "login";
            @__ctrl.ID = "login";
            @__ctrl.Attributes.Add("class", "required usernamecheck");
            @__ctrl.Attributes.Add("autocomplete", "off");
            return @__ctrl;
        }

        [DebuggerNonUserCode()]
        private HtmlGenericControl __BuildControllblPassword()
        {
            HtmlGenericControl @__ctrl = new HtmlGenericControl("label");
            this.lblPassword = @__ctrl;
            @__ctrl.ID = "lblPassword";
            // The label's "for" points at "name", not at the raw "password1" input that
            // __RenderfrmNewCredentials writes later.
            @__ctrl.Attributes.Add("for", "name");
            @__ctrl.Controls.Add(new LiteralControl("Password: "));
            return @__ctrl;
        }

        [DebuggerNonUserCode()]
        private CheckBox __BuildControlchkWinp()
        {
            CheckBox @__ctrl = new CheckBox();
            this.chkWinp = @__ctrl;
            // Applies the page theme's skin before ID and attributes are set, so the explicit
            // values below override any skinned ones.
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "chkWinp";
            // The class and the rel value "password1" tie this checkbox to the password input by
            // id, so client script can switch that input's visibility.
            @__ctrl.Attributes.Add("class", "togglePasswordMode");
            @__ctrl.Attributes.Add("rel", "password1");
            @__ctrl.Text = "Show password";
            return @__ctrl;
        }

        [DebuggerNonUserCode()]
        private HtmlForm __BuildControlfrmNewCredentials()
        {
            HtmlForm @__ctrl = new HtmlForm();
            this.frmNewCredentials = @__ctrl;
            @__ctrl.Attributes.Add("class", "frmConfigPopup");
            @__ctrl.ID = "frmNewCredentials";
            // A posted form action of "#" keeps the submission on the current page.
            @__ctrl.Action = "#";
            // Child order matters: __RenderfrmNewCredentials reaches these controls by index, so 0
            // is the login label, 1 the login box, 2 the password label and 3 the show-password
            // checkbox.
            HtmlGenericControl @__ctrl1 = this.__BuildControllblLogin();
            @__ctrl.Controls.Add(@__ctrl1);
            HtmlInputText @__ctrl2 = this.__BuildControllogin();
            @__ctrl.Controls.Add(@__ctrl2);
            HtmlGenericControl @__ctrl3 = this.__BuildControllblPassword();
            @__ctrl.Controls.Add(@__ctrl3);
            CheckBox @__ctrl4 = this.__BuildControlchkWinp();
            @__ctrl.Controls.Add(@__ctrl4);
            // Replaces default child rendering, so the children appear only where the delegate
            // places them inside the table.
            @__ctrl.SetRenderMethodDelegate(new RenderMethod(this.__RenderfrmNewCredentials));
            return @__ctrl;
        }

        /// <summary>
        /// Lays out the four child controls in a two-row table. The password box is literal markup,
        /// not a server control, so its value never reaches a control property. It is prefilled
        /// with five asterisks, and the onfocus handler clears it when the user enters the field.
        /// </summary>
        private void __RenderfrmNewCredentials(HtmlTextWriter __w, Control parameterContainer)
        {
            __w.Write("\r\n    <table border=\"0\" cellpadding=\"2\" cellspacing=\"0\">\r\n\r\n  <tr>\r\n    <td>");
            parameterContainer.Controls[0].RenderControl(__w);
            __w.Write("</td>\r\n    <td>");
            parameterContainer.Controls[1].RenderControl(__w);
            __w.Write("</td>\r\n  </tr>\r\n  <tr>\r\n    <td>");
            parameterContainer.Controls[2].RenderControl(__w);
            __w.Write("</td>\r\n    \r\n    <td><input style=\"display: none\"/><input type=\"password\" name=\"password1\" id=\"" +
                    "password1\" autocomplete=\"off\"   ");
            // For the SNMP id the password box gets tabindex -1, which drops it from keyboard tab
            // order.
            if ((this.Request.QueryString["id"] == "SNMP"))
            {
                __w.Write(" tabindex=\"-1\" ");
            }
            __w.Write(" onfocus=\"this.value=\'\';\" class=\"required\" value=\"*****\"/> ");
            // The show-password checkbox is placed in the same cell, directly after the password
            // input it toggles.
            parameterContainer.Controls[3].RenderControl(__w);
            __w.Write("</td>\r\n  \r\n  \r\n  </tr>\r\n</table>\r\n\r\n<div id=\"FrmValError\">\r\n\t\t</div>\r\n\r\n");
        }

        [DebuggerNonUserCode()]
        private HtmlForm __BuildControlfrmEditCredentials()
        {
            // This form has no child controls; its whole body is written by
            // __RenderfrmEditCredentials from the Credentials table.
            HtmlForm @__ctrl = new HtmlForm();
            this.frmEditCredentials = @__ctrl;
            @__ctrl.Attributes.Add("class", "frmConfigPopup");
            @__ctrl.ID = "frmEditCredentials";
            @__ctrl.SetRenderMethodDelegate(new RenderMethod(this.__RenderfrmEditCredentials));
            return @__ctrl;
        }

        /// <summary>
        /// Reads only row 0 of Credentials, so that table must hold at least one row whenever
        /// action is "editcred", or the first index access throws. Credtype is compared as a string
        /// against "1", "2", "5" and "6" to choose labels, visibility and extra rows. Text values
        /// from the row are HTML-encoded before they are written.
        /// </summary>
        private void __RenderfrmEditCredentials(HtmlTextWriter __w, Control parameterContainer)
        {
            __w.Write("\r\n  \r\n<table id=\"editcredd\">\r\n<tr>\r\n    <td>Type: </td>\r\n    <td><select disa" +
                    "bled=\"disabled\">\r\n            <option value=\"");
            // The disabled select shows the type without letting it change; the hidden "credtype"
            // input at the end carries the type on submit, since browsers do not post disabled
            // fields.
            __w.Write(GARTATRO.CF.Credentialsactions.GetType(this.Credentials.Rows[0]["Credtype"]));
            __w.Write("\">\r\n                 ");
            // Type "2" shows the fixed caption "SNMP (v1/v2)" instead of the text GetType returns.
            if ((this.Credentials.Rows[0]["Credtype"].ToString() == "2"))
            {
                __w.Write("\r\n                 SNMP (v1/v2)\r\n                 ");
            }
            else
            {
                __w.Write(GARTATRO.CF.Credentialsactions.GetType(this.Credentials.Rows[0]["Credtype"]));
                __w.Write("\r\n                 ");
            }
            __w.Write("\r\n            </option>\r\n        </select></td>\r\n    <td class=\"frmerrorconta" +
                    "iner\"></td>\r\n</tr>\r\n<tr>\r\n    <td>Name: </td>\r\n    <td><input type=\"text\" name=" +
                    "\"name\" id=\"name\" class=\"required\" value=\"");
            __w.Write(System.Web.HttpUtility.HtmlEncode(this.Credentials.Rows[0]["Credname"]));
            __w.Write("\" autocomplete=\"off\"/></td>\r\n    <td class=\"frmerrorcontainer\"></td>\r\n</tr>\r\n" +
                    "<tr ");
            // For type "2" the whole login row is hidden and its input disabled, so no login is
            // shown or posted for that type.
            if ((this.Credentials.Rows[0]["Credtype"].ToString() == "2"))
            {
                __w.Write("style=\"display: none;\" ");
            }
            __w.Write(" >\r\n    <td>Login: </td>\r\n    <td><input type=\"text\"  autocomplete=\"off\" ");
            if ((this.Credentials.Rows[0]["Credtype"].ToString() == "2"))
            {
                __w.Write("disabled=\"disabled\" ");
            }
            __w.Write(" class=\"required ");
            // Only type "1" adds the extra client-validation classes "windowslogin netbios
            // usernamecheck" to the login box.
            if ((this.Credentials.Rows[0]["Credtype"].ToString() == "1"))
            {
                __w.Write("windowslogin netbios usernamecheck");
            }
            __w.Write("\" name=\"login\" id=\"login\" value=\"");
            __w.Write(System.Web.HttpUtility.HtmlEncode(this.Credentials.Rows[0]["Username"]));
            __w.Write("\" /></td>\r\n    <td class=\"frmerrorcontainer\"></td>\r\n</tr>\r\n<tr>\r\n    <td>\r\n  " +
                    "      ");
            // The secret field caption depends on type: "Community:" for "2", "Passphrase:" for
            // "6", "Password:" for every other type.
            if ((this.Credentials.Rows[0]["Credtype"].ToString() == "2"))
            {
                __w.Write("\r\n        Community:\r\n\r\n         ");
            }
            else
            {
                if ((this.Credentials.Rows[0]["Credtype"].ToString() == "6"))
                {
                    __w.Write("\r\n            Passphrase:\r\n         ");
                }
                else
                {
                    __w.Write("\r\n                Password:\r\n            ");
                }
            }
            // Writes a fixed slice of the page's string resource, given by offset and length,
            // between the caption and the show-toggle text.
            this.WriteUTF8ResourceString(__w, 41813, 276, true);
            if ((this.Credentials.Rows[0]["Credtype"].ToString() == "2"))
            {
                __w.Write("\r\n            Show Community\r\n           ");
            }
            else
            {
                __w.Write("\r\n         Show password\r\n         ");
            }
            __w.Write("\r\n     </label></td>\r\n</tr>\r\n\r\n");
            int flag = 0;
            int authType = 0;
            int encryptionType = 0;
            // If Flags is empty or not a whole number, TryParse leaves flag at 0, and every
            // selection below falls to its zero case.
            int.TryParse(this.Credentials.Rows[0]["Flags"].ToString(), out flag);
            if ((this.Credentials.Rows[0]["Credtype"].ToString() == "2"))
            {
                __w.Write("\r\n        <tr>\r\n            <td>&nbsp;</td>\r\n            <td>\r\n          " +
                        "      <table>\r\n                    <tr>\r\n                        <td><input ty" +
                        "pe=\"checkbox\" id=\"usesnmp1\" name=\"usesnmp1\" ");
                // SNMP v1 box is checked unless flag is 2.
                if ((flag != 2))
                {
                    __w.Write("checked=\"checked\"");
                }
                __w.Write("/></td>\r\n                        <td><label for=\"usesnmp1\">Use SNMP(v1)</label>" +
                        "</td>\r\n                    </tr>\r\n                    <tr>\r\n                  " +
                        "      <td><input type=\"checkbox\" id=\"usesnmp2\" name=\"usesnmp2\" ");
                // The condition reduces to "flag is not 1". Tracing it: flag 1 checks only v1,
                // flag 2 checks only v2, and any other value, 0 included, checks both.
                if (((flag == 2) 
                            || (flag != 1)))
                {
                    __w.Write("checked=\"checked\"");
                }
                __w.Write("/></td>\r\n                        <td><label for=\"usesnmp2\">Use SNMP(v2)</label>" +
                        "</td>\r\n                    </tr>\r\n                </table>\r\n            </td" +
                        ">\r\n        </tr>\r\n    ");
            }
            if ((this.Credentials.Rows[0]["Credtype"].ToString() == "5"))
            {
                this.WriteUTF8ResourceString(__w, 42089, 397, true);
                // Decodes flag as the sum of an encryption option value (16, 32, 48, 64, 80) and
                // an authentication value (0, 1, 2), matching the option values written below.
                // Values outside the listed cases leave both types at 0.
                switch (flag)
                {
                    case 1:
                        authType = 1;
                        break;
                    case 2:
                        authType = 2;
                        break;
                    case 16:
                    case 17:
                    case 18:
                        encryptionType = 1;
                        break;
                    case 32:
                    case 33:
                    case 34:
                        encryptionType = 2;
                        break;
                    case 48:
                    case 49:
                    case 50:
                        encryptionType = 3;
                        break;
                    case 64:
                    case 65:
                    case 66:
                        encryptionType = 4;
                        break;
                    case 80:
                    case 81:
                    case 82:
                        encryptionType = 5;
                        break;
                }
                // Above 16 the authentication part comes from parity instead of the switch. For
                // example, flag 33 gives encryptionType 2 (AES 128) and, being odd, authType 1
                // (MD5), and flag 50 gives AES 192 with authType 2. Flag 16 itself is not above
                // 16, so authType stays 0.
                if ((flag > 16))
                {
                    if (((flag % 2) 
                                == 0))
                    {
                        authType = 2;
                    }
                    else
                    {
                        authType = 1;
                    }
                }
                __w.Write("\r\n    <tr class=\"snmpv3items\">  \r\n       <td>Authentication type:</td>\r\n     " +
                        "   <td>\r\n            <select id=\"authtype\" name=\"authtype\">\r\n               " +
                        " <option value=\"0\" ");
                // Exactly one of the three authentication options is marked selected, because
                // authType only ever holds 0, 1 or 2.
                if ((authType == 0))
                {
                    __w.Write("selected=\"selected\"");
                }
                __w.Write(">None</option>\r\n                <option value=\"1\" ");
                if ((authType == 1))
                {
                    __w.Write("selected=\"selected\"");
                }
                __w.Write(">MD5</option>\r\n                <option value=\"2\" ");
                if ((authType == 2))
                {
                    __w.Write("selected=\"selected\"");
                }
                // This resource slice closes the authentication select and opens the encryption
                // select up to its first option.
                this.WriteUTF8ResourceString(__w, 42486, 279, true);
                // encryptionType maps 0 to 5 onto the options None, DES, AES 128, AES 192, AES 256
                // and Triple DES, whose posted values are 0, 16, 32, 48, 64 and 80.
                if ((encryptionType == 0))
                {
                    __w.Write("selected=\"selected\"");
                }
                __w.Write(">None</option>\r\n                <option value=\"16\" ");
                if ((encryptionType == 1))
                {
                    __w.Write("selected=\"selected\"");
                }
                __w.Write(">DES</option>\r\n                <option value=\"32\" ");
                if ((encryptionType == 2))
                {
                    __w.Write("selected=\"selected\"");
                }
                __w.Write(">AES 128</option>\r\n                <option value=\"48\" ");
                if ((encryptionType == 3))
                {
                    __w.Write("selected=\"selected\"");
                }
                __w.Write(">AES 192</option>\r\n                <option value=\"64\" ");
                if ((encryptionType == 4))
                {
                    __w.Write("selected=\"selected\"");
                }
                __w.Write(">AES 256</option>\r\n                <option value=\"80\" ");
                if ((encryptionType == 5))
                {
                    __w.Write("selected=\"selected\"");
                }
                __w.Write(">Triple DES</option>\r\n            </select>\r\n        </td>\r\n        <td" +
                        " class=\"frmerrorcontainer\"></td>\r\n    </tr>\r\n\r\n");
            }
            if ((this.Credentials.Rows[0]["Credtype"].ToString() == "6"))
            {
                this.WriteUTF8ResourceString(__w, 42765, 317, true);
                // The help-icon URL is built from the path prefix, so the image resolves under the
                // site's base path.
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("images/unknown16.png\" style=\"cursor: help;\"></td>\r\n    </tr>\r\n\r\n");
            }
            __w.Write("\r\n</table>\r\n\r\n<input type=\"hidden\" id=\"credtype\" name=\"credtype\" value=\"");
            // The hidden input posts back the raw Credtype string.
            __w.Write(System.Web.HttpUtility.HtmlEncode(this.Credentials.Rows[0]["Credtype"].ToString()));
            __w.Write("\"/>\r\n        \r\n");
        }

        [DebuggerNonUserCode()]
        private CheckBox __BuildControlScanSSHLink()
        {
            CheckBox @__ctrl = new CheckBox();
            // This checkbox also carries rel "password1", so it toggles the same-named input in
            // whichever form is shown.
            this.ScanSSHLink = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "ScanSSHLink";
            @__ctrl.Attributes.Add("class", "togglePasswordMode");
            @__ctrl.Attributes.Add("rel", "password1");
            @__ctrl.Text = "Show password";
            return @__ctrl;
        }

        [DebuggerNonUserCode()]
        private HtmlForm __BuildControlForm1()
        {
            HtmlForm @__ctrl = new HtmlForm();
            this.Form1 = @__ctrl;
            @__ctrl.Attributes.Add("class", "frmConfigPopup");
            @__ctrl.ID = "Form1";
            @__ctrl.Action = "#";
            CheckBox @__ctrl1 = this.__BuildControlScanSSHLink();
            @__ctrl.Controls.Add(@__ctrl1);
            @__ctrl.SetRenderMethodDelegate(new RenderMethod(this.__RenderForm1));
            return @__ctrl;
        }

        private void __RenderForm1(HtmlTextWriter __w, Control parameterContainer)
        {
            // Renders the add-credential form body mostly from resource slices; the only dynamic
            // parts are one disabled attribute, the checkbox and the help-icon path.
            this.WriteUTF8ResourceString(__w, 43082, 283, true);
            // Request["to"] is read from the combined request collections, not only the query
            // string; "Windows" or "uniquewin" causes " disabled=\"disabled\" " to be written into
            // the markup at this point.
            if (((this.Request["to"] == "Windows") 
                        || (this.Request["to"] == "uniquewin")))
            {
                __w.Write(" disabled=\"disabled\" ");
            }
            this.WriteUTF8ResourceString(__w, 43365, 1099, true);
            // Index 0 is ScanSSHLink, the only child added in __BuildControlForm1.
            parameterContainer.Controls[0].RenderControl(__w);
            this.WriteUTF8ResourceString(__w, 44464, 2278, true);
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/unknown16.png\" style=\"cursor: help;\"></td>\r\n    </tr>\r\n</table>\r\n");
        }

        [DebuggerNonUserCode()]
        private FileUpload __BuildControlFileText()
        {
            FileUpload @__ctrl = new FileUpload();
            this.FileText = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "FileText";
            // The size attribute sets the file box's visible width in characters.
            @__ctrl.Attributes.Add("size", "35");
            return @__ctrl;
        }

        [DebuggerNonUserCode()]
        private HtmlForm __BuildControlimportForm()
        {
            HtmlForm @__ctrl = new HtmlForm();
            this.importForm = @__ctrl;
            @__ctrl.ID = "importForm";
            @__ctrl.Method = "post";
            // Posts the upload to this same page with action=importcredentials, as multipart data
            // so the file content is included.
            @__ctrl.Action = "/Scanning/credentials/credentialsactions.aspx?action=importcredentials";
            @__ctrl.Enctype = "multipart/form-data";
            // Targets the zero-size iframe declared below, so the upload response loads there
            // instead of replacing the current page.
            @__ctrl.Target = "upload_target";
            @__ctrl.Controls.Add(new LiteralControl("\r\n       <div>\r\n           <table>\r\n               <tr>\r\n             " +
                        "      <td style=\"padding-right:10px;\"><label>Import File (CSV) </label></td>\r\n   " +
                        "                <td>"));
            FileUpload @__ctrl1 = this.__BuildControlFileText();
            @__ctrl.Controls.Add(@__ctrl1);
            @__ctrl.Controls.Add(new LiteralControl("</td>\r\n               </tr>\r\n               " +
                        "<iframe id=\"upload_target\" name=\"upload_target\" style=\"width:0;height:0;" +
                        "border:0px solid #fff;\"></iframe>\r\n           </table>\r\n       </div>  \r\n  " +
                        " "));
            return @__ctrl;
        }

        [DebuggerNonUserCode()]
        private void __BuildControlTree(scanning_credentials_credentialsactions_aspx __ctrl)
        {
            // View state is turned off, so nothing from earlier requests is restored into these
            // controls; each render rebuilds from the request and Credentials.
            __ctrl.ResponseEncoding = "utf-8";
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            // Culture is set before any child control is built.
            this.InitializeCulture();
            // The order of these four adds fixes the indices __Render__control1 uses: 0
            // new-credentials, 1 edit, 2 SSH/add, 3 import.
            HtmlForm @__ctrl1 = this.__BuildControlfrmNewCredentials();
            __ctrl.Controls.Add(@__ctrl1);
            HtmlForm @__ctrl2 = this.__BuildControlfrmEditCredentials();
            __ctrl.Controls.Add(@__ctrl2);
            HtmlForm @__ctrl3 = this.__BuildControlForm1();
            __ctrl.Controls.Add(@__ctrl3);
            HtmlForm @__ctrl4 = this.__BuildControlimportForm();
            __ctrl.Controls.Add(@__ctrl4);
            // Replaces default page rendering, so at most one of the four forms is rendered per
            // request.
            __ctrl.SetRenderMethodDelegate(new RenderMethod(this.__Render__control1));
        }

        /// <summary>
        /// Dispatches on the action value: "editglobal" renders form 0, "editcred" form 1,
        /// "addcred" form 2 and "loadimportcredentials" form 3. The first two are read from the
        /// query string only, the last two from Request's combined collections. On a postback, or
        /// for any other action, nothing is written.
        /// </summary>
        private void __Render__control1(HtmlTextWriter __w, Control parameterContainer)
        {
            // The no-cache headers are set first, before any markup is written for the request.
            this.Response.CacheControl = "no-cache";
            this.Response.AddHeader("Pragma", "no-cache");
            this.Response.Expires = -1;
            if ((this.IsPostBack != true))
            {
                // The inner IsPostBack test repeats the enclosing one and cannot change the result
                // here.
                if (((this.Request.QueryString["action"] == "editglobal") 
                            && (this.IsPostBack != true)))
                {
                    // The emitted script hides the show-password checkbox's span until a key is
                    // released in any password input, so the toggle appears only after the user
                    // types a new value.
                    __w.Write("\r\n\r\n<script type=\"text/javascript\">\r\n    $(\"#chkWinp\").closest(\"span\").hide(" +
                            ");\r\n    $(\"input[type=\'password\']\").on(\"keyup\", function(event) {\r\n        $" +
                            "(\"#chkWinp\").closest(\"span\").show();\r\n        \r\n    });\r\n\r\n\r\n    ");
                    if ((this.Request.QueryString["id"] == "windows"))
                    {
                        // For id "windows" the login box gets the same client classes that type
                        // "1" gets in the edit form.
                        __w.Write("$(\"#login\").addClass(\"windowslogin\");$(\"#login\").addClass(\"netbios\");");
                    }
                    if ((this.Request.QueryString["id"] == "SNMP"))
                    {
                        __w.Write("\r\n  \r\n    $(\'label[for=\"chkWinp\"]\').text(\"Show community\");\r\n\r\n    ");
                    }
                    // The script here is built from a resource slice with SNMP-only fragments
                    // spliced in; the SNMP branches relabel the toggle and remove the "required"
                    // class so an empty community can be submitted.
                    this.WriteUTF8ResourceString(__w, 46742, 921, true);
                    if ((this.Request.QueryString["id"] == "SNMP"))
                    {
                        __w.Write("\r\n        $(\"#\"+id).removeClass(\"required\");\r\n     \r\n        $(\'label[for" +
                                "=\"chkWinp\"]\').text(\"Show community\");\r\n\r\n        ");
                    }
                    __w.Write("\r\n\r\n\r\n    });\r\n    ");
                    if ((this.Request.QueryString["id"] == "SNMP"))
                    {
                        __w.Write("$(\"#password1\").removeClass(\"required\");");
                    }
                    __w.Write("\r\n    $(\"#ui-dialog-title-DialogLoader\").before(\"<img style=\'float:left; paddi" +
                            "ng-right:5px;\' src=\'");
                    __w.Write(GARTATRO.General.PathPrefix());
                    __w.Write("images/");
                    // The id query value is HTML-encoded and used as the base of the dialog icon
                    // file name; for example, "SNMP" gives "images/SNMP16.png".
                    __w.Write(System.Web.HttpUtility.HtmlEncode(this.Request.QueryString["id"]));
                    __w.Write("16.png\' />\");\r\n</script>\r\n\r\n\r\n\r\n\r\n");
                    parameterContainer.Controls[0].RenderControl(__w);
                    __w.Write(" \r\n\r\n\r\n\r\n");
                }
                else
                {
                    if ((this.Request.QueryString["action"] == "editcred"))
                    {
                        __w.Write("\r\n\r\n\r\n\r\n\r\n<script type=\"text/javascript\">\r\n\r\n    $(document).ready(functi" +
                                "on() {\r\n        $(\'#authtype\').trigger(\'change\');\r\n        $(\".infoIco" +
                                "n\").tooltip({ \r\n            content: \"<img src=\'");
                        __w.Write(GARTATRO.General.PathPrefix());
                        this.WriteUTF8ResourceString(__w, 47663, 551, true);
                        __w.Write(GARTATRO.General.PathPrefix());
                        __w.Write("images/");
                        // The tooltip image name uses the text GetType returns for row 0's
                        // Credtype, so this branch also needs a populated Credentials table.
                        __w.Write(GARTATRO.CF.Credentialsactions.GetType(this.Credentials.Rows[0]["Credtype"]));
                        this.WriteUTF8ResourceString(__w, 48214, 761, true);
                        if ((this.Request.QueryString["id"] == "SNMP"))
                        {
                            __w.Write("$(\"#\"+id).removeClass(\"required\");");
                        }
                        this.WriteUTF8ResourceString(__w, 48975, 732, true);
                        if ((this.Request.QueryString["id"] == "SNMP"))
                        {
                            __w.Write("$(\"#\"+id).removeClass(\"required\");");
                        }
                        this.WriteUTF8ResourceString(__w, 49707, 543, true);
                        if ((this.Request.QueryString["id"] == "SNMP"))
                        {
                            __w.Write("$(\"#\"+id).removeClass(\"required\");");
                        }
                        // The comparison is case-insensitive, because the returned type text is
                        // lowered before it is compared with "windows".
                        if ((GARTATRO.CF.Credentialsactions.GetType(this.Credentials.Rows[0]["Credtype"]).ToLower() == "windows"))
                        {
                            __w.Write("$(\"#login\").addClass(\"windowslogin\");");
                        }
                        __w.Write("\r\n</script>\r\n\r\n<style> \r\n.ui-tooltip{min-width: 440px;}\r\n</style>\r\n\r\n" +
                                " ");
                        // Index 1 is frmEditCredentials, whose delegate writes the full edit
                        // table.
                        parameterContainer.Controls[1].RenderControl(__w);
                        __w.Write(" \r\n\r\n\r\n");
                    }
                    else
                    {
                        if (((this.Request["action"] == "addcred") 
                                    && (this.IsPostBack != true)))
                        {
                            __w.Write("\r\n\r\n<script type=\"text/javascript\">\r\n    $(document).ready(function () { " +
                                    "\r\n        $(\".infoIcon\").tooltip({ \r\n            content: \"<img sr" +
                                    "c=\'");
                            __w.Write(GARTATRO.General.PathPrefix());
                            __w.Write("images/exampleSSH2.png\' />\"        \r\n        });\r\n    });\r\n    $(" +
                                    "\"#ui-dialog-title-DialogLoader\").before(\"<img id=\'tmpdialogicon\' s" +
                                    "tyle=\'float:left; padding-right:5px;\' src=\'");
                            __w.Write(GARTATRO.General.PathPrefix());
                            this.WriteUTF8ResourceString(__w, 50250, 425, true);
                            __w.Write(GARTATRO.General.PathPrefix());
                            this.WriteUTF8ResourceString(__w, 50675, 409, true);
                            __w.Write(GARTATRO.General.PathPrefix());
                            this.WriteUTF8ResourceString(__w, 51084, 3350, true);
                            // Index 2 is Form1; the preceding script and resource slices set up
                            // its tooltip and dialog icon.
                            parameterContainer.Controls[2].RenderControl(__w);
                            __w.Write(" \r\n\r\n\r\n");
                        }
                        else
                        {
                            if (((this.Request["action"] == "loadimportcredentials") 
                                        && (this.IsPostBack != true)))
                            {
                                this.WriteUTF8ResourceString(__w, 54434, 2191, true);
                                // Index 3 is importForm, written after the script from its
                                // resource slice.
                                parameterContainer.Controls[3].RenderControl(__w);
                                __w.Write("   \r\n    \r\n");
                            }
                        }
                    }
                }
            }
        }

        [DebuggerNonUserCode()]
        protected override void FrameworkInitialize()
        {
            // The base framework setup runs first, then the resource pointer is set, then the tree
            // is built. The pointer has to be in place before any render delegate calls
            // WriteUTF8ResourceString.
            base.FrameworkInitialize();
            this.SetStringResourcePointer(__stringResource, 0);
            this.__BuildControlTree(this);
            // Attaches the shared dependency list, so the page is tied to the markup and
            // code-behind files read in the constructor.
            this.AddWrappedFileDependencies(__fileDependencies);
        }

        [DebuggerNonUserCode()]
        public override int GetTypeHashCode()
        {
            // Returns a fixed constant instead of computing a hash from the type.
            return -858857234;
        }

        [DebuggerNonUserCode()]
        public override void ProcessRequest(HttpContext context)
        {
            // Only forwards to the base implementation, which runs the normal page lifecycle
            // including the render delegates above.
            base.ProcessRequest(context);
        }
    }
}

namespace __ASP
{
    using System;
    using System.Configuration.Assemblies;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.Security;
    using System.Security.Cryptography;
    using System.Security.Cryptography.X509Certificates;
    using System.Security.Permissions;
    using System.Security.Policy;
    using System.Security.Principal;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Configuration;
    using System.Web.Hosting;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;

    /// <summary>
    /// Creates the listed page classes with direct constructor calls, one static method per page,
    /// each returning a new instance.
    /// </summary>
    internal class FastObjectFactory_app_web_z2hhf5eu
    {
        /// <summary>
        /// The private constructor stops instances of the factory itself; its methods are all
        /// static.
        /// </summary>
        private FastObjectFactory_app_web_z2hhf5eu()
        {
        }

        private static object Create_ASP_scanning_credentials_default_aspx()
        {
            return new ASP.scanning_credentials_default_aspx();
        }

        private static object Create_ASP_scanning_credentials_selectcredential_aspx()
        {
            return new ASP.scanning_credentials_selectcredential_aspx();
        }

        private static object Create_ASP_scanning_credentials_credentialsactions_aspx()
        {
            // Each call returns a separate page instance, so no request state is shared except the
            // static fields that instance's class declares.
            return new ASP.scanning_credentials_credentialsactions_aspx();
        }
    }
}
