/*
 * Builds and renders the popup forms for help-desk e-mail settings: adding and editing mail
 * accounts, e-mail templates, special rules with conditions, actions and tasks, and
 * automatic-close settings. FrameworkInitialize first points the page at its shared string
 * resource. __BuildControlTree then adds nine HtmlForm controls, each with a render delegate that
 * writes its inner markup, and edit forms fill their fields from rows keyed by the "id" request
 * value. The page's own render delegate reads the "action" request value on a non-postback request
 * and renders at most one form, with its script block, so forms that are not chosen never run
 * their queries.
 */
using System.Data;
using System.Linq;

namespace ASP {
    
    
    /// <summary>
    ///Summary description for ASP.configuration_helpdeskemail_helpdeskemailactions_aspx
    ///</summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class configuration_helpdeskemail_helpdeskemailactions_aspx : global::configuration_HelpdeskEmail_HelpdeskEmailActions, System.Web.IHttpHandler {
        
        /// <summary>
        /// Starts false. The constructor sets it to true once the shared string resource and
        /// dependency list are stored, so later instances reuse those instead of reading them
        /// again.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds whatever ReadStringResource returned. FrameworkInitialize passes it to
        /// SetStringResourcePointer at offset 0, and every WriteUTF8ResourceString and
        /// CreateResourceBasedLiteralControl call below reads its offset and length from it.
        /// </summary>
        private static object @__stringResource;
        
        /// <summary>
        /// The wrapped list of the page file and its class file, built once in the constructor.
        /// Each instance then registers it in FrameworkInitialize through
        /// AddWrappedFileDependencies.
        /// </summary>
        private static object @__fileDependencies;
        
        /// displayname control.
        /// <summary>
        ///displayname.
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox __BuildControldisplayname() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            // Stores the new control in the inherited field of the same name before configuring
            // it, so base-class code that reads displayname sees this instance. Every builder
            // below follows the same steps: create, store in the field, apply the skin, set ID and
            // attributes, then return to the form builder, which adds the control as a child.
            this.displayname = @__ctrl;
            // ApplyStyleSheetSkin runs before the explicit settings. Any value a style-sheet theme
            // skin gives a TextBox is therefore overwritten by the ID, class and style set on the
            // following lines.
            @__ctrl.ApplyStyleSheetSkin(this);
            // The rendered input takes its name from this ID, because neither the page nor the
            // form is a naming container here. Renaming it changes the key under which the value
            // arrives in a post.
            @__ctrl.ID = "displayname";
            // CssClass becomes the class attribute of the rendered input, where client-side code
            // can select it by "required".
            @__ctrl.CssClass = "required";
            // Going through Attributes rather than the Width property writes the style text
            // verbatim, so the 260px width reaches the markup unchanged.
            @__ctrl.Attributes.Add("style", "width:260px");
            return @__ctrl;
        }
        
        /// address control.
        /// <summary>
        ///address.
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox __BuildControladdress() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.address = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "address";
            // Two space-separated classes, so the rendered input matches selectors for both
            // "required" and "email".
            @__ctrl.CssClass = "required email";
            @__ctrl.Attributes.Add("style", "width:260px");
            return @__ctrl;
        }
        
        /// mailserver control.
        /// <summary>
        ///mailserver.
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox __BuildControlmailserver() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.mailserver = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "mailserver";
            @__ctrl.Attributes.Add("style", "width:260px");
            // The class is set through Attributes and CssClass stays empty, so WebControl writes
            // just this one class attribute.
            @__ctrl.Attributes.Add("class", "required");
            return @__ctrl;
        }
        
        /// serverport control.
        /// <summary>
        ///serverport.
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox __BuildControlserverport() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.serverport = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "serverport";
            @__ctrl.CssClass = "digits required";
            // Width set through a Unit renders as an inline 60px width, narrower than the 260px
            // boxes that use a raw style attribute.
            @__ctrl.Width = new System.Web.UI.WebControls.Unit(60D, System.Web.UI.WebControls.UnitType.Pixel);
            // Prefilled with 143, the standard IMAP port. It is only a starting value that the
            // user can overwrite.
            @__ctrl.Text = "143";
            return @__ctrl;
        }
        
        /// authentication control.
        /// <summary>
        ///authentication.
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.CheckBox __BuildControlauthentication() {
            System.Web.UI.WebControls.CheckBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.CheckBox();
            this.authentication = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "authentication";
            @__ctrl.Text = "Server requires authentication";
            // Text becomes the label next to the checkbox. The box starts unticked, which matches
            // the username and password boxes below that start disabled.
            @__ctrl.Checked = false;
            return @__ctrl;
        }
        
        /// username control.
        /// <summary>
        ///username.
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox __BuildControlusername() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.username = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "username";
            @__ctrl.CssClass = "required";
            // Browsers leave disabled inputs out of a form post. This value is therefore submitted
            // only after the disabled attribute has been removed in the browser.
            @__ctrl.Attributes.Add("disabled", "disabled");
            return @__ctrl;
        }
        
        /// password control.
        /// <summary>
        ///password.
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox __BuildControlpassword() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.password = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            // Password mode stops the TextBox from writing its Text into the value attribute, so
            // no stored password reaches the markup through this control. Setting autocomplete=off
            // asks the browser not to fill the box on its own.
            @__ctrl.TextMode = System.Web.UI.WebControls.TextBoxMode.Password;
            @__ctrl.ID = "password";
            @__ctrl.CssClass = "required";
            @__ctrl.Attributes.Add("autocomplete", "off");
            @__ctrl.Attributes.Add("disabled", "disabled");
            return @__ctrl;
        }
        
        /// inboxfolders control.
        /// <summary>
        ///inboxfolders.
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox __BuildControlinboxfolders() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.inboxfolders = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "inboxfolders";
            @__ctrl.Attributes.Add("name", "inboxfolders");
            @__ctrl.Attributes.Add("style", "width:260px");
            @__ctrl.Attributes.Add("class", "required");
            // Default folder names prefill the three folder boxes: "Inbox" here, then
            // "Helpdesk_archive" and "Helpdesk_ignore" in the next two builders.
            @__ctrl.Text = "Inbox";
            return @__ctrl;
        }
        
        /// archivefolder control.
        /// <summary>
        ///archivefolder.
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox __BuildControlarchivefolder() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.archivefolder = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "archivefolder";
            @__ctrl.Attributes.Add("name", "archivefolder");
            @__ctrl.Attributes.Add("style", "width:260px");
            @__ctrl.Attributes.Add("class", "required");
            @__ctrl.Text = "Helpdesk_archive";
            return @__ctrl;
        }
        
        /// ignoredfolder control.
        /// <summary>
        ///ignoredfolder.
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox __BuildControlignoredfolder() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.ignoredfolder = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "ignoredfolder";
            @__ctrl.Attributes.Add("name", "ignoredfolder");
            @__ctrl.Attributes.Add("style", "width:260px");
            @__ctrl.Attributes.Add("class", "required");
            @__ctrl.Text = "Helpdesk_ignore";
            return @__ctrl;
        }
        
        /// SMTPserver control.
        /// <summary>
        ///SMTPserver.
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox __BuildControlSMTPserver() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.SMTPserver = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            // The outgoing group mirrors the incoming one: server, port, authentication checkbox,
            // username and password. Where an ID would clash with an incoming field, it takes a
            // "2" suffix.
            @__ctrl.ID = "SMTPserver";
            @__ctrl.Attributes.Add("style", "width:260px");
            @__ctrl.Attributes.Add("class", "required");
            return @__ctrl;
        }
        
        /// SMTPport control.
        /// <summary>
        ///SMTPport.
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox __BuildControlSMTPport() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.SMTPport = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "SMTPport";
            @__ctrl.CssClass = "digits required";
            @__ctrl.Width = new System.Web.UI.WebControls.Unit(60D, System.Web.UI.WebControls.UnitType.Pixel);
            // Prefilled with 25, the standard SMTP port.
            @__ctrl.Text = "25";
            return @__ctrl;
        }
        
        /// authentication2 control.
        /// <summary>
        ///authentication2.
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.CheckBox __BuildControlauthentication2() {
            System.Web.UI.WebControls.CheckBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.CheckBox();
            this.authentication2 = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "authentication2";
            @__ctrl.Text = "Server requires authentication";
            @__ctrl.Checked = false;
            return @__ctrl;
        }
        
        /// username2 control.
        /// <summary>
        ///username2.
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox __BuildControlusername2() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.username2 = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "username2";
            @__ctrl.CssClass = "required";
            @__ctrl.Attributes.Add("disabled", "disabled");
            return @__ctrl;
        }
        
        /// password2 control.
        /// <summary>
        ///password2.
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox __BuildControlpassword2() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.password2 = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.TextMode = System.Web.UI.WebControls.TextBoxMode.Password;
            @__ctrl.ID = "password2";
            @__ctrl.CssClass = "required";
            @__ctrl.Attributes.Add("autocomplete", "off");
            // Same rules as the incoming password box: no echoed value, no autocomplete, and
            // disabled until authentication is turned on.
            @__ctrl.Attributes.Add("disabled", "disabled");
            return @__ctrl;
        }
        
        /// addemailaccountfrm control.
        /// <summary>
        ///addemailaccountfrm.
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControladdemailaccountfrm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            // Builds the add-account form: sets its ID and layout attributes, appends fifteen
            // child controls, and hands inner rendering to __Renderaddemailaccountfrm.
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.addemailaccountfrm = @__ctrl;
            @__ctrl.ID = "addemailaccountfrm";
            @__ctrl.Attributes.Add("class", "frmConfigPopup");
            @__ctrl.Attributes.Add("style", "width:500px; min-height: 450px;");
            System.Web.UI.WebControls.TextBox __ctrl1;
            __ctrl1 = this.__BuildControldisplayname();
            // Children are appended through IParserAccessor in exactly this order, so Controls[0]
            // is displayname and Controls[14] is password2. The render method refers to them only
            // by these indexes, so inserting, removing or reordering a child here shifts every
            // later index and puts fields in the wrong places.
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            __parser.AddParsedSubObject(__ctrl1);
            System.Web.UI.WebControls.TextBox __ctrl2;
            __ctrl2 = this.__BuildControladdress();
            __parser.AddParsedSubObject(__ctrl2);
            System.Web.UI.WebControls.TextBox __ctrl3;
            __ctrl3 = this.__BuildControlmailserver();
            __parser.AddParsedSubObject(__ctrl3);
            System.Web.UI.WebControls.TextBox __ctrl4;
            __ctrl4 = this.__BuildControlserverport();
            __parser.AddParsedSubObject(__ctrl4);
            System.Web.UI.WebControls.CheckBox __ctrl5;
            __ctrl5 = this.__BuildControlauthentication();
            __parser.AddParsedSubObject(__ctrl5);
            System.Web.UI.WebControls.TextBox __ctrl6;
            __ctrl6 = this.__BuildControlusername();
            __parser.AddParsedSubObject(__ctrl6);
            System.Web.UI.WebControls.TextBox __ctrl7;
            __ctrl7 = this.__BuildControlpassword();
            __parser.AddParsedSubObject(__ctrl7);
            System.Web.UI.WebControls.TextBox __ctrl8;
            __ctrl8 = this.__BuildControlinboxfolders();
            __parser.AddParsedSubObject(__ctrl8);
            System.Web.UI.WebControls.TextBox __ctrl9;
            __ctrl9 = this.__BuildControlarchivefolder();
            __parser.AddParsedSubObject(__ctrl9);
            System.Web.UI.WebControls.TextBox __ctrl10;
            __ctrl10 = this.__BuildControlignoredfolder();
            __parser.AddParsedSubObject(__ctrl10);
            System.Web.UI.WebControls.TextBox __ctrl11;
            __ctrl11 = this.__BuildControlSMTPserver();
            __parser.AddParsedSubObject(__ctrl11);
            System.Web.UI.WebControls.TextBox __ctrl12;
            __ctrl12 = this.__BuildControlSMTPport();
            __parser.AddParsedSubObject(__ctrl12);
            System.Web.UI.WebControls.CheckBox __ctrl13;
            __ctrl13 = this.__BuildControlauthentication2();
            __parser.AddParsedSubObject(__ctrl13);
            System.Web.UI.WebControls.TextBox __ctrl14;
            __ctrl14 = this.__BuildControlusername2();
            __parser.AddParsedSubObject(__ctrl14);
            System.Web.UI.WebControls.TextBox __ctrl15;
            __ctrl15 = this.__BuildControlpassword2();
            __parser.AddParsedSubObject(__ctrl15);
            // With a render delegate set, the form no longer renders its children by itself. Each
            // child appears only where __Renderaddemailaccountfrm calls RenderControl on it,
            // between the literal text it writes.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderaddemailaccountfrm));
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the inner HTML of the add-account form: three tabs (general, incoming, outgoing),
        /// then the field tables with the fifteen server controls placed at fixed points. Literal
        /// text comes partly from inline strings and partly from slices of the shared string
        /// resource, and PathPrefix() is written before every image path.
        /// </summary>
        private void __Renderaddemailaccountfrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            // Resource slices are contiguous across the whole page. This one covers 0 to 620, the
            // next starts at 620 and covers 346 to reach 966, and the one after starts at 966.
            // Changing an offset or length without matching the neighbouring calls would write the
            // wrong text.
            this.WriteUTF8ResourceString(__w, 0, 620, true);
            // PathPrefix() comes before each relative image path, so every image URL is built from
            // the same prefix.
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/tablw.png\" style=\"border-bottom: 1px solid #FFFFFF;\" height=\"21\"\r\n                                        width=\"3\"></div>\r\n                                <div style=\"float: left; height: 18px; background-image: url(");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/tabbackw.png); border-bottom: 1px solid #FFFFFF; padding: 3px 5px 0px 5px;\">\r\n                                    <a href=\"#\"><img alt=\"\" src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/email_edit.png\" align=\"absbottom\"/>&nbsp;General settings</a>\r\n                                </div>\r\n                                <div style=\"float: left;\">\r\n                                    <img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 620, 346, true);
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/tabl.png\" style=\"border-bottom: 1px solid #cccccc;\" height=\"21\" width=\"3\"></div>\r\n                                <div style=\"float: left; height: 18px; background-image: url(");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/tabback.png); border-bottom: 1px solid #cccccc; padding: 3px 5px 0px 5px;\">\r\n                                    <a href=\"#\"><img alt=\"\" src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/email_come.png\" align=\"absbottom\"/>&nbsp;Incoming</a>\r\n                                </div>\r\n                                <div style=\"float: left;\">\r\n                                    <img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 966, 346, true);
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/tabl.png\" style=\"border-bottom: 1px solid #cccccc;\" height=\"21\" width=\"3\"></div>\r\n                                <div style=\"float: left; height: 18px; background-image: url(");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/tabback.png); border-bottom: 1px solid #cccccc; padding: 3px 5px 0px 5px;\">\r\n                                    <a href=\"#\"><img alt=\"\" src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/email_go.png\" align=\"absbottom\"/>&nbsp;Outgoing</a>\r\n                                </div>\r\n                                <div style=\"float: left;\">\r\n                                    <img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 1312, 307, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 1619, 972, true);
            // Controls[0] is the displayname box. The text written just before it ends inside a
            // table cell, and the string after it closes that cell.
            parameterContainer.Controls[0].RenderControl(__w);
            __w.Write("</td>\r\n            </tr>\r\n            <tr>\r\n                <td valign=\"top\"><label>E-mail address:&nbsp;</label></td>\r\n                <td valign=\"top\">");
            parameterContainer.Controls[1].RenderControl(__w);
            __w.Write("</td>\r\n            </tr>\r\n            ");
            // Counts existing accounts by fetching every accountid and taking the row count. The
            // query runs each time this form renders.
            int count = GARTATRO.DB.ExecuteDataset("SELECT accountid FROM htblemailaccounts").Rows.Count;
            __w.Write("\r\n            <tr ");
            // With no accounts yet, the default-account row is hidden and its checkbox is
            // pre-ticked just below. The first account therefore posts default=on without showing
            // the choice, because a checked box hidden by display:none is still submitted.
            if ((count == 0)) {
                __w.Write("style=\"display: none;\"");
            }
            __w.Write(">\r\n                <td valign=\"top\"></td>\r\n                <td valign=\"top\">\r\n                    <table>\r\n                        <tr>\r\n                            <td><input type=\"checkbox\" style=\"margin-left: 1px;\" id=\"default\" name=\"default\" ");
            if ((count == 0)) {
                __w.Write("checked=\"checked\"");
            }
            this.WriteUTF8ResourceString(__w, 2591, 796, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 3387, 294, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 3681, 268, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 3949, 351, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 4300, 490, true);
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/gmail.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Gmail</li>\r\n                        <li data-id=\"5\"><img alt=\"\" src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/Exchange.jpg\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Local Exchange (EWS)</li>\r\n                        <li data-id=\"4\"><img alt=\"\" src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/office365.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Office 365</li>\r\n                        <li data-id=\"2\"><img alt=\"\" src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/outlook-icon.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Outlook.com</li>\r\n                        <li data-id=\"3\"><img alt=\"\" src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 4790, 840, true);
            // Controls[2] and [3], the mail server and port, are rendered back to back so they
            // share one table cell.
            parameterContainer.Controls[2].RenderControl(__w);
            parameterContainer.Controls[3].RenderControl(__w);
            this.WriteUTF8ResourceString(__w, 5630, 631, true);
            parameterContainer.Controls[4].RenderControl(__w);
            this.WriteUTF8ResourceString(__w, 6261, 304, true);
            parameterContainer.Controls[5].RenderControl(__w);
            __w.Write("</td>\r\n                            <td>&nbsp;</td>\r\n                        </tr>\r\n                        <tr>\r\n                            <td>Password:&nbsp;</td>\r\n                            <td>");
            parameterContainer.Controls[6].RenderControl(__w);
            this.WriteUTF8ResourceString(__w, 6565, 615, true);
            // Controls[7], [8] and [9] are the inbox, archive and ignored folder boxes, each in
            // its own row. The archive and ignored rows carry the class extraimapconfig.
            parameterContainer.Controls[7].RenderControl(__w);
            __w.Write("\r\n                    </td>\r\n                </tr>\r\n                <tr class=\"extraimapconfig\">\r\n                    <td><label>Archive folder:&nbsp;</label></td>\r\n                    <td>\r\n                        ");
            parameterContainer.Controls[8].RenderControl(__w);
            __w.Write("\r\n                    </td>\r\n                </tr>\r\n                <tr class=\"extraimapconfig\">\r\n                    <td valign=\"top\"><label>Ignored folder:&nbsp;</label></td>\r\n                    <td valign=\"top\">\r\n                        ");
            parameterContainer.Controls[9].RenderControl(__w);
            this.WriteUTF8ResourceString(__w, 7180, 322, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 7502, 1233, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 8735, 294, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 9029, 566, true);
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/gmail.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Gmail</li>\r\n                        <li data-id=\"5\"><img alt=\"\" src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/Exchange.jpg\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Local Exchange (EWS)</li>\r\n                        <li data-id=\"4\"><img alt=\"\" src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/office365.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Office 365</li>\r\n                        <li data-id=\"2\"><img alt=\"\" src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/outlook-icon.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Outlook.com</li>\r\n                        <li data-id=\"3\"><img alt=\"\" src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 9595, 752, true);
            // Controls[10] to [14] repeat the server, port, authentication, username and password
            // layout for the outgoing server.
            parameterContainer.Controls[10].RenderControl(__w);
            parameterContainer.Controls[11].RenderControl(__w);
            this.WriteUTF8ResourceString(__w, 10347, 634, true);
            parameterContainer.Controls[12].RenderControl(__w);
            this.WriteUTF8ResourceString(__w, 10981, 305, true);
            parameterContainer.Controls[13].RenderControl(__w);
            __w.Write("</td>\r\n                            <td>&nbsp;</td>\r\n                        </tr>\r\n                        <tr>\r\n                            <td>Password:&nbsp;</td>\r\n                            <td>");
            parameterContainer.Controls[14].RenderControl(__w);
            this.WriteUTF8ResourceString(__w, 11286, 514, true);
        }
        
        /// Form2 control.
        /// <summary>
        ///Form2.
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlForm2() {
            // Unlike the add form, this edit form has no child controls. __RenderForm2 writes
            // every field as plain HTML with names such as address2 and defaulte, so the values
            // come straight from the stored account row.
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.Form2 = @__ctrl;
            @__ctrl.ID = "Form2";
            @__ctrl.Attributes.Add("class", "frmConfigPopup");
            @__ctrl.Attributes.Add("style", "width:500px; height: auto;  min-height: 450px;");
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderForm2));
            return @__ctrl;
        }
        
        /// <summary>
        /// Renders the edit form for the account whose accountid equals the "id" request value.
        /// Each stored column drives one of four things: an HTML-encoded input value, a selected
        /// option, a checked box, or a display:none style, so the form opens showing the saved
        /// state.
        /// </summary>
        private void __RenderForm2(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            this.WriteUTF8ResourceString(__w, 11800, 558, true);
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/tablw.png\" style=\"border-bottom: 1px solid #FFFFFF;\" height=\"21\" width=\"3\"></div>\r\n                                <div style=\"float: left; height: 18px; background-image: url(");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/tabbackw.png); border-bottom: 1px solid #FFFFFF; padding: 3px 5px 0px 5px;\">\r\n                                    <a href=\"#\"><img alt=\"\" src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/email_edit.png\" align=\"absbottom\"/>&nbsp;General settings</a>\r\n                                </div>\r\n                                <div style=\"float: left;\">\r\n                                    <img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 12358, 346, true);
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/tabl.png\" style=\"border-bottom: 1px solid #cccccc;\" height=\"21\" width=\"3\"></div>\r\n                                <div style=\"float: left; height: 18px; background-image: url(");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/tabback.png); border-bottom: 1px solid #cccccc; padding: 3px 5px 0px 5px;\">\r\n                                    <a href=\"#\"><img alt=\"\" src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/email_come.png\" align=\"absbottom\"/>&nbsp;Incoming</a>\r\n                                </div>\r\n                                <div style=\"float: left;\">\r\n                                    <img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 12704, 346, true);
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/tabl.png\" style=\"border-bottom: 1px solid #cccccc;\" height=\"21\" width=\"3\"></div>\r\n                                <div style=\"float: left; height: 18px; background-image: url(");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/tabback.png); border-bottom: 1px solid #cccccc; padding: 3px 5px 0px 5px;\">\r\n                                    <a href=\"#\"><img alt=\"\" src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/email_go.png\" align=\"absbottom\"/>&nbsp;Outgoing</a>\r\n                                </div>\r\n                                <div style=\"float: left;\">\r\n                                    <img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 13050, 309, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 13359, 695, true);
            // Rows[0] assumes the id matches a row. With no match, the DataRowCollection indexer
            // throws IndexOutOfRangeException during rendering. Because of SELECT *, every column
            // read below must exist under exactly that name.
            System.Data.DataRow account = GARTATRO.DB.ExecuteDataset("SELECT * FROM htblemailaccounts WHERE accountid=@p1", GARTATRO.DB.NewDBParameter("@p1", this.Request["id"])).Rows[0];
            this.WriteUTF8ResourceString(__w, 14054, 353, true);
            // HtmlEncode stops quotes and angle brackets in stored values from ending the value
            // attribute early.
            __w.Write(System.Web.HttpUtility.HtmlEncode(account["displayname"]));
            __w.Write("\"/></td>\r\n            </tr>\r\n            <tr>\r\n                <td><label>E-mail address:&nbsp;</label></td>\r\n                <td><input type=\"text\" id=\"address2\" name=\"address2\" class=\"required email\" style=\"width:240px\" value=\"");
            __w.Write(System.Web.HttpUtility.HtmlEncode(account["address"]));
            __w.Write("\"/></td>\r\n            </tr>\r\n            ");
            int count = GARTATRO.DB.ExecuteDataset("SELECT accountid FROM htblemailaccounts").Rows.Count;
            __w.Write("\r\n            <tr ");
            // When this is the only account, the default row is hidden. The block below still
            // marks it as default.
            if ((count == 1)) {
                __w.Write("style=\"display: none;\"");
            }
            __w.Write(">\r\n                <td></td>\r\n                <td>\r\n                    <table>\r\n                        <tr>\r\n                            ");
            // bool.Parse needs the text "True" or "False"; a DBNull default becomes "" and throws
            // FormatException. For a default or sole account, a hidden input named defaulte always
            // posts "on" and the visible checkbox is disabled, so it is never posted and the flag
            // cannot be cleared from here. Otherwise an ordinary defaulte checkbox is written.
            if ((bool.Parse(account["default"].ToString()) 
                        || (count == 1))) {
                __w.Write("\r\n                                <td><input type=\"hidden\" value=\"on\" style=\"margin-left: 1px;\" id=\"defaulte\" name=\"defaulte\" ");
                if ((bool.Parse(account["default"].ToString()) 
                            || (count == 1))) {
                    __w.Write("checked=\"checked\"");
                }
                __w.Write("/><input type=\"checkbox\" disabled=\"disabled\" checked=\"checked\"/></td>\r\n                                <td style=\"cursor: default;\">Is default account</td>\r\n                            ");
            }
            else {
                __w.Write("\r\n                                <td><input type=\"checkbox\" style=\"margin-left: 1px;\" id=\"defaulte\" name=\"defaulte\" ");
                if ((bool.Parse(account["default"].ToString()) 
                            || (count == 1))) {
                    __w.Write("checked=\"checked\"");
                }
                __w.Write("/></td>\r\n                                <td><label for=\"defaulte\">Is default account</label></td>\r\n                            ");
            }
            this.WriteUTF8ResourceString(__w, 14407, 405, true);
            // The (bool) cast needs a non-null boolean column; DBNull throws InvalidCastException.
            // noincoming drives three things together: this checkbox, the warning table, and the
            // hidden incoming-settings block that follow. All three read the same flag, so they
            // always agree.
            if (((bool)(account["noincoming"]))) {
                __w.Write("checked=\"checked\"");
            }
            __w.Write("/></td>\r\n                <td><label for=\"noincomingmail\">No incoming mailserver</label></td>\r\n            </tr>\r\n        </table>\r\n        <table id=\"noincomingmailmsg\" style=\"");
            if ((((bool)(account["noincoming"])) == false)) {
                __w.Write("display: none;");
            }
            __w.Write(" padding: 7px;\" class=\"ui-state-highlight ui-corner-all\">\r\n            <tr>\r\n                <td><img alt=\"\" src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/warning.gif\" width=\"16\" height=\"16\"/></td>\r\n                <td>Mails to this E-mail account won't be processed.</td>\r\n            </tr>\r\n        </table>\r\n        <br/>\r\n        <div id=\"incomingmaildata\" ");
            if (((bool)(account["noincoming"]))) {
                __w.Write("style=\"display: none;\"");
            }
            __w.Write(">\r\n            <a href=\"#\" id=\"standardconfigparent\" class=\"btn\"><img alt=\"\" src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 14812, 268, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 15080, 351, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 15431, 451, true);
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/gmail.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Gmail</li>\r\n                        <li data-id=\"5\"><img alt=\"\" src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/Exchange.jpg\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Local Exchange (EWS)</li>\r\n                        <li data-id=\"2\"><img alt=\"\" src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/outlook-icon.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Outlook.com</li>\r\n                        <li data-id=\"3\"><img alt=\"\" src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/yahoo.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Yahoo! Mail</li>\r\n                        <li data-id=\"4\"><img alt=\"\" src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 15882, 452, true);
            // protocol is compared as text with "1", "2" and "3", labelled POP3, IMAP and a third
            // option. A value outside these selects nothing, and the browser then shows the first
            // option.
            if ((account["protocol"].ToString() == "1")) {
                __w.Write("selected=\"selected\"");
            }
            __w.Write(">POP3</option>\r\n                            <option value=\"2\" ");
            if ((account["protocol"].ToString() == "2")) {
                __w.Write("selected=\"selected\"");
            }
            __w.Write(">IMAP</option>\r\n                            <option value=\"3\" ");
            if ((account["protocol"].ToString() == "3")) {
                __w.Write("selected=\"selected\"");
            }
            this.WriteUTF8ResourceString(__w, 16334, 306, true);
            __w.Write(System.Web.HttpUtility.HtmlEncode(account["incomingmailserver"]));
            __w.Write("\" class=\"required\"/><input type=\"text\" id=\"serverport2\" name=\"serverport2\" class=\"digits required\" style=\"width: 60px; margin-left: 5px;\" value=\"");
            __w.Write(System.Web.HttpUtility.HtmlEncode(account["serverport"]));
            this.WriteUTF8ResourceString(__w, 16640, 303, true);
            // sslincoming selects "No security" for "0", "Explicit TLS/SSL" for "1" or the third
            // option for "2", by the same text comparison.
            if ((account["sslincoming"].ToString() == "0")) {
                __w.Write("selected=\"selected\"");
            }
            __w.Write(">No security</option>\r\n                            <option value=\"1\" ");
            if ((account["sslincoming"].ToString() == "1")) {
                __w.Write("selected=\"selected\"");
            }
            __w.Write(">Explicit TLS/SSL</option>\r\n                            <option value=\"2\" ");
            if ((account["sslincoming"].ToString() == "2")) {
                __w.Write("selected=\"selected\"");
            }
            this.WriteUTF8ResourceString(__w, 16943, 268, true);
            // Accepts "1" and "True" because ToString of an integer column gives "1" while a bit
            // column gives "True". Any other value, including DBNull, counts as off.
            if (((account["authenticationincoming"].ToString() == "1") 
                        || (account["authenticationincoming"].ToString() == "True"))) {
                __w.Write("checked=\"checked\"");
            }
            this.WriteUTF8ResourceString(__w, 17211, 416, true);
            __w.Write(System.Web.HttpUtility.HtmlEncode(account["usernameincoming"]));
            __w.Write("\" ");
            // The negated test disables the username and password inputs and hides the error cell.
            // These four places use the same condition and must change together.
            if (((account["authenticationincoming"].ToString() != "1") 
                        && (account["authenticationincoming"].ToString() != "True"))) {
                __w.Write("disabled=\"disabled\"");
            }
            this.WriteUTF8ResourceString(__w, 17627, 280, true);
            // The stored password is never written. A non-empty value shows as five asterisks, and
            // an empty or DBNull value shows as an empty box. Example: "secret" renders
            // value="*****".
            __w.Write(((account["passwordincoming"].ToString() == "") 
                        ? "" : "*****"));
            __w.Write("\" ");
            if (((account["authenticationincoming"].ToString() != "1") 
                        && (account["authenticationincoming"].ToString() != "True"))) {
                __w.Write("disabled=\"disabled\"");
            }
            __w.Write("/></td>\r\n                            <td class=\"frmerrorcontainer\" ");
            if (((account["authenticationincoming"].ToString() != "1") 
                        && (account["authenticationincoming"].ToString() != "True"))) {
                __w.Write("style=\"display: none;\"");
            }
            this.WriteUTF8ResourceString(__w, 17907, 362, true);
            // Rows with class extraimapconfig (inbox, archive and ignored folders) are hidden when
            // protocol is "1", the option labelled POP3.
            if ((account["protocol"].ToString() == "1")) {
                __w.Write("style=\"display: none;\"");
            }
            __w.Write(">\r\n                    <td><label>Inbox folders&nbsp;<br/>(separated with ';')</label></td>\r\n                    <td>\r\n                        <input type=\"text\" ID=\"inboxfolders2\" name=\"inboxfolders2\" style=\"width:240px\" value=\"");
            __w.Write(System.Web.HttpUtility.HtmlEncode(account["inboxfolders"]));
            __w.Write("\" class=\"required\"/>\r\n                    </td>\r\n                </tr>\r\n                <tr class=\"extraimapconfig\" ");
            if ((account["protocol"].ToString() == "1")) {
                __w.Write("style=\"display: none;\"");
            }
            __w.Write(">\r\n                    <td><label>Archive folder:&nbsp;</label></td>\r\n                    <td>\r\n                        <input type=\"text\" ID=\"archivefolder2\" name=\"archivefolder2\" style=\"width:240px\" value=\"");
            __w.Write(System.Web.HttpUtility.HtmlEncode(account["archivefolder"]));
            __w.Write("\" class=\"required\"/>\r\n                    </td>\r\n                </tr>\r\n                <tr class=\"extraimapconfig\" ");
            if ((account["protocol"].ToString() == "1")) {
                __w.Write("style=\"display: none;\"");
            }
            __w.Write(">\r\n                    <td><label>Ignored folder:&nbsp;</label></td>\r\n                    <td>\r\n                        <input type=\"text\" ID=\"ignoredfolder2\" name=\"ignoredfolder2\" style=\"width:240px\" value=\"");
            // The ignored-folder box is filled from the trashfolder column.
            __w.Write(System.Web.HttpUtility.HtmlEncode(account["trashfolder"]));
            this.WriteUTF8ResourceString(__w, 18269, 343, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 18612, 267, true);
            // aliases is a ';'-separated string. Example: "one;two" gives two inputs, "one"
            // without a remove link and "two" with a delalias link. Split always returns at least
            // one element, so an empty or DBNull value still yields one empty input and aliases[0]
            // stays in range.
            string[] aliases = account["aliases"].ToString().Split(';');
            __w.Write("\r\n                           <li><input class=\"email\" type=\"text\" style=\"width: 260px; float: left;\" value=\"");
            __w.Write(System.Web.HttpUtility.HtmlEncode(aliases[0]));
            __w.Write("\"/></li>\r\n                           ");
            // Starts at index 1 because the first alias is always written above without a remove
            // link.
            for (int i = 1; (i < aliases.Length); i = (i + 1)) {
                __w.Write("\r\n                                <li><input class=\"email\" type=\"text\" style=\"width: 260px; float: left;\" value=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(aliases[i]));
                __w.Write("\"/><a href=\"#\" class=\"delalias\" style=\"float: left; margin-top: 3px; margin-left: 5px;\"><img alt=\"\" src=\"");
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("images/minus.png\" align=\"absbottom\" width=\"10\" height=\"10\"/></a></li>\r\n                            ");
            }
            __w.Write("\r\n                        </ul>\r\n                        <br class=\"clear\"/>\r\n                    \r\n                        <textarea style=\"display: none;\" id=\"aliases\" name=\"aliases\" rows=\"5\" cols=\"45\">");
            // The raw string goes into a hidden textarea named aliases. The per-alias inputs above
            // have no name attribute, so only this textarea is posted.
            __w.Write(System.Web.HttpUtility.HtmlEncode(account["aliases"]));
            this.WriteUTF8ResourceString(__w, 18879, 379, true);
            // nooutgoing works like noincoming: one (bool) cast each for the checkbox, the warning
            // table and the hidden outgoing block, and DBNull throws InvalidCastException.
            if (((bool)(account["nooutgoing"]))) {
                __w.Write("checked=\"checked\"");
            }
            __w.Write("/></td>\r\n                <td><label for=\"nooutgoingmail\">No outgoing mailserver</label></td>\r\n            </tr>\r\n        </table>\r\n        <table id=\"nooutgoingmailmsg\" style=\"");
            if ((((bool)(account["nooutgoing"])) == false)) {
                __w.Write("display: none;");
            }
            __w.Write(" padding: 7px;\" class=\"ui-state-highlight ui-corner-all\">\r\n            <tr>\r\n                <td><img alt=\"\" src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/warning.gif\" width=\"16\" height=\"16\"/></td>\r\n                <td>No mails will be sent from this E-mail account.</td>\r\n            </tr>\r\n        </table>\r\n        <br/>\r\n        <div id=\"outgoingmaildata\" ");
            if (((bool)(account["nooutgoing"]))) {
                __w.Write("style=\"display: none;\"");
            }
            __w.Write(">\r\n            <a href=\"#\" id=\"standardconfigparent2\" class=\"btn\"><img alt=\"\" src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 19258, 527, true);
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/gmail.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Gmail</li>\r\n                        <li data-id=\"5\"><img alt=\"\" src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/Exchange.jpg\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Local Exchange (EWS)</li>\r\n                        <li data-id=\"2\"><img alt=\"\" src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/outlook-icon.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Outlook.com</li>\r\n                        <li data-id=\"3\"><img alt=\"\" src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/yahoo.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Yahoo! Mail</li>\r\n                        <li data-id=\"4\"><img alt=\"\" src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 19785, 453, true);
            // protocoloutgoing selects SMTP for "1" or the second option for "2". Any other value
            // selects nothing.
            if ((account["protocoloutgoing"].ToString() == "1")) {
                __w.Write("selected=\"selected\"");
            }
            __w.Write(">SMTP</option>\r\n                            <option value=\"2\" ");
            if ((account["protocoloutgoing"].ToString() == "2")) {
                __w.Write("selected=\"selected\"");
            }
            this.WriteUTF8ResourceString(__w, 20238, 297, true);
            __w.Write(System.Web.HttpUtility.HtmlEncode(account["SMTPserver"]));
            __w.Write("\" class=\"required\"/><input type=\"text\" id=\"SMTPport2\" name=\"SMTPport2\" class=\"digits required\" style=\"width: 60px; margin-left: 5px;\" value=\"");
            __w.Write(System.Web.HttpUtility.HtmlEncode(account["SMTPport"]));
            this.WriteUTF8ResourceString(__w, 20535, 335, true);
            // Outgoing security follows the same "0", "1" and "2" text comparison as the incoming
            // setting.
            if ((account["ssloutgoing"].ToString() == "0")) {
                __w.Write("selected=\"selected\"");
            }
            __w.Write(">No security</option>\r\n                            <option value=\"1\" ");
            if ((account["ssloutgoing"].ToString() == "1")) {
                __w.Write("selected=\"selected\"");
            }
            __w.Write(">Explicit TLS/SSL</option>\r\n                            <option value=\"2\" ");
            if ((account["ssloutgoing"].ToString() == "2")) {
                __w.Write("selected=\"selected\"");
            }
            this.WriteUTF8ResourceString(__w, 20870, 268, true);
            // Outgoing authentication accepts "1" or "True" as on. The negated test below disables
            // username and password and hides the error cell.
            if (((account["authenticationoutgoing"].ToString() == "1") 
                        || (account["authenticationoutgoing"].ToString() == "True"))) {
                __w.Write("checked=\"checked\"");
            }
            this.WriteUTF8ResourceString(__w, 21138, 416, true);
            __w.Write(System.Web.HttpUtility.HtmlEncode(account["usernameoutgoing"]));
            __w.Write("\" ");
            if (((account["authenticationoutgoing"].ToString() != "1") 
                        && (account["authenticationoutgoing"].ToString() != "True"))) {
                __w.Write("disabled=\"disabled\"");
            }
            this.WriteUTF8ResourceString(__w, 21554, 280, true);
            // Shows the outgoing password masked exactly like the incoming one, so the stored
            // value never appears in the page.
            __w.Write(((account["passwordoutgoing"].ToString() == "") 
                        ? "" : "*****"));
            __w.Write("\" ");
            if (((account["authenticationoutgoing"].ToString() != "1") 
                        && (account["authenticationoutgoing"].ToString() != "True"))) {
                __w.Write("disabled=\"disabled\"");
            }
            __w.Write("/></td>\r\n                            <td class=\"frmerrorcontainer\" ");
            if (((account["authenticationoutgoing"].ToString() != "1") 
                        && (account["authenticationoutgoing"].ToString() != "True"))) {
                __w.Write("style=\"display: none;\"");
            }
            this.WriteUTF8ResourceString(__w, 21834, 440, true);
        }
        
        /// addtemplatefrm control.
        /// <summary>
        ///addtemplatefrm.
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControladdtemplatefrm() {
            // Posts as multipart/form-data, which lets the form carry file inputs. Its render
            // method writes two literal slices around one PathPrefix() call and reads no data.
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.addtemplatefrm = @__ctrl;
            @__ctrl.ID = "addtemplatefrm";
            @__ctrl.Method = "post";
            @__ctrl.Enctype = "multipart/form-data";
            @__ctrl.Attributes.Add("class", "frmConfigPopup");
            @__ctrl.Attributes.Add("style", "max-width: 940px;");
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderaddtemplatefrm));
            return @__ctrl;
        }
        
        private void __Renderaddtemplatefrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            this.WriteUTF8ResourceString(__w, 22274, 2380, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 24654, 4485, true);
        }
        
        /// frmchangetemplatetext control.
        /// <summary>
        ///frmchangetemplatetext.
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlfrmchangetemplatetext() {
            // Same post settings as the add-template form. Its render method fills the fields from
            // the template named by the "id" request value.
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.frmchangetemplatetext = @__ctrl;
            @__ctrl.ID = "frmchangetemplatetext";
            @__ctrl.Method = "post";
            @__ctrl.Enctype = "multipart/form-data";
            @__ctrl.Attributes.Add("class", "frmConfigPopup");
            @__ctrl.Attributes.Add("style", "max-width: 940px;");
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderfrmchangetemplatetext));
            return @__ctrl;
        }
        
        /// <summary>
        /// Renders the edit-template form: reads the template with its linked types, states and
        /// priorities, rewrites inline image references in the text, and then writes the name,
        /// flags, reply type, editor text and three hidden lists of linked ids.
        /// </summary>
        private void __Renderfrmchangetemplatetext(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write(" \r\n        ");
            // The left outer joins return one row per linked ticket type, and the template columns
            // repeat on every row. A template with no types still gives one row whose type columns
            // are DBNull. Template fields are taken from Rows[0], and all rows feed showntypes.
            System.Data.DataTable templateRows = GARTATRO.DB.ExecuteDataset("SELECT htblemailtemplates.templateid, htblemailtemplates.name, htblemailtemplates.text, htblemailtemplates.replytype,\r" +
                        "\n                                                htbltickettypes.tickettypeid, htbltickettypes.typename, htblemailtemplates.addnotehistory, htblemailtemplates.addnotehistory,\r" +
                        "\n                                                htbltickettypes.icon, htblemailtemplates.enabled FROM htblemailtemplates LEFT OUTER JOIN\r" +
                        "\n                                                htblemailtemplatestickettypes ON htblemailtemplates.templateid = htblemailtemplatestickettypes.templateid LEFT OUTER JOIN\r" +
                        "\n                                                htbltickettypes ON htblemailtemplatestickettypes.tickettypeid = htbltickettypes.tickettypeid \r" +
                        "\n                                                WHERE htblemailtemplates.templateid=@p1", GARTATRO.DB.NewDBParameter("@p1", this.Request["id"]));
            // States and priorities linked to the template are read separately, keyed by the same
            // id.
            System.Data.DataTable dtState = GARTATRO.DB.ExecuteDataset("SELECT ticketstateid FROM htblemailtemplatesticketstates WHERE templateid = @p1", GARTATRO.DB.NewDBParameter("@p1", this.Request["id"]));
            System.Data.DataTable dtPriorities = GARTATRO.DB.ExecuteDataset("SELECT priority FROM htblemailtemplatespriorities WHERE templateid = @p1", GARTATRO.DB.NewDBParameter("@p1", this.Request["id"]));
            // With no matching template the table is empty, and this Rows[0] throws
            // IndexOutOfRangeException.
            string templateText = templateRows.Rows[0]["text"].ToString();
            // editorText is built piece by piece from templateText. Each inline reference
            // src="cid:..." is replaced with a link to this page's getemailtemplateattachment
            // action, so the editor can load the stored file.
            string editorText = "";
            string fileUID = "";
            int posstart = 0;
            int posend;
            // Each pass finds the next src="cid: after posstart. posend is made absolute, and
            // quoteEnd is the index of the closing quote of the content id. Example: in `<img
            // src="cid:ab">` posend is 5, the id starts at 14 (posend + 9), and quoteEnd is 16,
            // giving the id "ab".
            while ((posend = templateText.Substring(posstart, (templateText.Length - posstart)).IndexOf("src=\"cid:")) > -1) {
                posend = (posend + posstart);
                int quoteEnd = (templateText.Substring((posend + 9)).IndexOf('"') 
                            + (posend + 9));
                // Cleared on each pass so that a failed lookup leaves an empty uid instead of
                // reusing the previous image's uid.
                fileUID = "";
                try {
                    // Looks up the file uid by content id and template id. With no match, Rows[0]
                    // throws, the empty catch swallows it, and the rewritten link carries an empty
                    // fileuid.
                    fileUID = GARTATRO.DB.ExecuteDataset("select uid from htblfiles inner join htblemailtemplatesattachements on htblemailtemplatesattachements.fileid = htblfiles.fileid where htblemailtemplatesattachements.contentid = @p1 AND htblemailtemplatesattachements.templateid = @p2",
                        GARTATRO.DB.NewDBParameter("@p1", templateText.Substring((posend + 9), (quoteEnd - posend - 9))),
                        GARTATRO.DB.NewDBParameter("@p2", this.Request["id"])).Rows[0][0].ToString();
                }
                catch {
                }
                // Copies from posstart up to and including src=" (posend + 5), then appends the
                // action URL and a closing quote. In the example, Substring(0, 10) copies <img
                // src=" and the old id ab is dropped.
                editorText = (editorText + (templateText.Substring(posstart, ((posend + 5) 
                                - posstart)) + ("HelpdeskEmailActions.aspx?action=getemailtemplateattachment&fileuid=" + (fileUID + ("&templateid=" + (this.Request["id"] + "\""))))));
                // Continues after the old closing quote. In the example posstart becomes 17, so
                // the next search and the final tail start at ">".
                posstart = (quoteEnd + 1);
            }
            // Appends whatever follows the last rewritten image. With no cid references, editorText
            // equals the original text.
            editorText = (editorText + templateText.Substring(posstart, (templateText.Length - posstart)));
            __w.Write("\r\n        <table cellpadding=\"2\" style=\"font-family:Arial, Helvetica, sans-serif;font-size:12px\">\r\n            <tr>\r\n                <td>Name:</td>\r\n                <td><input type=\"text\" id=\"name\" name=\"name\" value=\"");
            __w.Write(System.Web.HttpUtility.HtmlEncode(templateRows.Rows[0]["name"]));
            this.WriteUTF8ResourceString(__w, 29139, 319, true);
            // bool.Parse needs "True" or "False" here as well; a DBNull enabled value throws
            // FormatException.
            if ((bool.Parse(templateRows.Rows[0]["enabled"].ToString()) == true)) {
                __w.Write("checked=\"checked\"");
            }
            this.WriteUTF8ResourceString(__w, 29458, 443, true);
            if ((bool.Parse(templateRows.Rows[0]["addnotehistory"].ToString()) == true)) {
                __w.Write("checked=\"checked\"");
            }
            this.WriteUTF8ResourceString(__w, 29901, 455, true);
            // Each reply-type option is selected by text comparison with replytype. The options
            // are listed 1, 7, 2, 3, 4, 5, 6, 8 in the markup, so a new value needs both an option
            // and its check.
            if ((templateRows.Rows[0]["replytype"].ToString() == "1")) {
                __w.Write("selected=\"selected\"");
            }
            __w.Write(">Ticket creation (sent to user)</option>\r\n                        <option value=\"7\" ");
            if ((templateRows.Rows[0]["replytype"].ToString() == "7")) {
                __w.Write("selected=\"selected\"");
            }
            __w.Write(">Ticket creation (sent to all agents of team, if unassigned)</option>\r\n                        <option value=\"2\" ");
            if ((templateRows.Rows[0]["replytype"].ToString() == "2")) {
                __w.Write("selected=\"selected\"");
            }
            __w.Write(">Agent assigned (sent to user)</option>\r\n                        <option value=\"3\" ");
            if ((templateRows.Rows[0]["replytype"].ToString() == "3")) {
                __w.Write("selected=\"selected\"");
            }
            __w.Write(">Agent assigned / subscribed (sent to agent)</option>\r\n                        <option value=\"4\" ");
            if ((templateRows.Rows[0]["replytype"].ToString() == "4")) {
                __w.Write("selected=\"selected\"");
            }
            __w.Write(">User update (sent to agent and user)</option>\r\n                        <option value=\"5\" ");
            if ((templateRows.Rows[0]["replytype"].ToString() == "5")) {
                __w.Write("selected=\"selected\"");
            }
            __w.Write(">Agent update (sent to agent and user)</option>\r\n                        <option value=\"6\" ");
            if ((templateRows.Rows[0]["replytype"].ToString() == "6")) {
                __w.Write("selected=\"selected\"");
            }
            __w.Write(">State change (sent to agent and user)</option>\r\n                        <option value=\"8\" ");
            if ((templateRows.Rows[0]["replytype"].ToString() == "8")) {
                __w.Write("selected=\"selected\"");
            }
            this.WriteUTF8ResourceString(__w, 30356, 261, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 30617, 2157, true);
            // The rewritten text is HTML-encoded so that it sits in the page as text, not as live
            // markup.
            __w.Write(System.Web.HttpUtility.HtmlEncode(editorText));
            this.WriteUTF8ResourceString(__w, 32774, 1607, true);
            __w.Write(templateRows.Rows[0]["replytype"]);
            __w.Write("</span>\r\n        ");
            // Joins the non-empty tickettypeid values with commas. Example: rows with 3, DBNull
            // and 7 give "3,7", and a template with no types gives "".
            string showntypes = "";
            foreach (System.Data.DataRow typeRow in templateRows.Rows) {
                if ((typeRow["tickettypeid"].ToString() != "")) {
                    if ((showntypes != "")) {
                        showntypes = (showntypes + ",");
                    }
                    showntypes = (showntypes + typeRow["tickettypeid"]);
                }
            }
            {
                // Same joining for linked states. Example: 2 and 5 give "2,5".
                string shownstates = "";
                foreach (System.Data.DataRow stateRow in dtState.Rows) {
                    if ((stateRow["ticketstateid"].ToString() != "")) {
                        if ((shownstates != "")) {
                            shownstates = (shownstates + ",");
                        }
                        shownstates = (shownstates + stateRow["ticketstateid"]);
                    }
                }
                {
                    // Same joining for linked priorities. Rows whose priority is DBNull are
                    // skipped.
                    string shownpriorities = "";
                    foreach (System.Data.DataRow priorityRow in dtPriorities.Rows) {
                        if ((priorityRow["priority"].ToString() != "")) {
                            if ((shownpriorities != "")) {
                                shownpriorities = (shownpriorities + ",");
                            }
                            shownpriorities = (shownpriorities + priorityRow["priority"]);
                        }
                    }
                    // The three joined lists are written into hidden inputs, where the page's
                    // script reads them by id when it builds its request URLs.
                    __w.Write("\r\n        <input type=\"hidden\" id=\"showntypes\" name=\"showntypes\" value=\"");
                    __w.Write(showntypes);
                    __w.Write("\"/>\r\n        <input type=\"hidden\" id=\"shownstates\" name=\"shownstates\" value=\"");
                    __w.Write(shownstates);
                    __w.Write("\"/>\r\n        <input type=\"hidden\" id=\"shownpriorities\" name=\"shownpriorities\" value=\"");
                    __w.Write(shownpriorities);
                    __w.Write("\"/>\r\n    ");
                }
            }
        }
        
        /// frmchangetemptt control.
        /// <summary>
        ///frmchangetemptt.
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlfrmchangetemptt() {
            // A plain multipart form with no width style. Its render method shows a single
            // template's subject and text.
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.frmchangetemptt = @__ctrl;
            @__ctrl.ID = "frmchangetemptt";
            @__ctrl.Method = "post";
            @__ctrl.Enctype = "multipart/form-data";
            @__ctrl.Attributes.Add("class", "frmConfigPopup");
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderfrmchangetemptt));
            return @__ctrl;
        }
        
        private void __Renderfrmchangetemptt(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write(" \r\n        ");
            // Reads name, subject and text of the template named by "id". Rows[0] below throws
            // IndexOutOfRangeException if nothing matches.
            System.Data.DataTable template = GARTATRO.DB.ExecuteDataset("SELECT name, subject, text FROM htblemailtemplates WHERE templateid=@p1", GARTATRO.DB.NewDBParameter("@p1", this.Request["id"]));
            __w.Write("\r\n        <table cellpadding=\"2\" style=\"font-family:Arial, Helvetica, sans-serif;font-size:12px\">\r" +
                    "\n            <tr>\r\n                <td style=\"vertical-align: top;\">Subject:</td>\r\n    " +
                    "            <td><input type=\"text\" id=\"subject\" name=\"subject\" value=\"");
            // Subject and text are HTML-encoded, so any markup they contain shows as literal
            // characters in the input and textarea.
            __w.Write(System.Web.HttpUtility.HtmlEncode(template.Rows[0]["subject"].ToString()));
            __w.Write("\"/></td>\r\n            </tr>\r\n            <tr>\r\n                <td style=\"verti" +
                    "cal-align: top;\">Text:</td>\r\n                <td><textarea rows=\"30\" cols=\"50\" s" +
                    "tyle=\"height: 100px; resize: none;\" id=\"text\" name=\"text\">");
            __w.Write(System.Web.HttpUtility.HtmlEncode(template.Rows[0]["text"].ToString()));
            __w.Write("</textarea></td>\r\n            </tr>\r\n        </table>\r\n    ");
        }
        
        /// frmAddRule control.
        /// <summary>
        ///frmAddRule.
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlfrmAddRule() {
            // The add-rule form: multipart post with a minimum width of 800px. Its render method
            // lists agents by team and the cached event types.
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.frmAddRule = @__ctrl;
            @__ctrl.ID = "frmAddRule";
            @__ctrl.Method = "post";
            @__ctrl.Enctype = "multipart/form-data";
            @__ctrl.Attributes.Add("class", "frmConfigPopup");
            @__ctrl.Attributes.Add("style", "min-width: 800px;");
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderfrmAddRule));
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the add-rule form around two generated lists: team option groups with their
        /// active agents, and event-type options. All other content is literal text.
        /// </summary>
        private void __RenderfrmAddRule(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            this.WriteUTF8ResourceString(__w, 34381, 2636, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 37017, 520, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 37537, 2313, true);
            // Active agents with userid > 0, joined to their teams. An agent in two teams yields
            // two rows, so the agent appears under both teams.
            System.Data.DataTable agentsTable = GARTATRO.DB.ExecuteDataset("SELECT DISTINCT htblusers.name, htblagents.agentid, htblteams.teamname, htblteams.teamid FROM htblagents INNER JOIN \r\n" +
                        "                                                                                                            htblusers ON htblusers.userid = htblagents.userid INNER JOIN htblagentteam ON htblagentteam.agentid = htblagents.agentid \r\n" +
                        "                                                                                                            JOIN htblteams ON htblteams.teamid = htblagentteam.teamid  WHERE htblagents.active = 1 AND htblusers.userid > 0 \r\n" +
                        "                                                                                                            ORDER BY htblusers.name, htblagents.agentid");
            // Every team becomes an optgroup, including teams with no active agents, which render
            // as empty groups.
            System.Data.DataTable teamsTable = GARTATRO.DB.ExecuteDataset("SELECT teamid,teamname,color FROM htblteams");
            foreach (System.Data.DataRow team in teamsTable.Rows) {
                __w.Write("\r\n                                                                            <optgroup label='");
                __w.Write(System.Web.HttpUtility.HtmlEncode(team["teamname"]));
                __w.Write("' style=\"color: ");
                __w.Write(System.Web.HttpUtility.HtmlEncode(team["color"]));
                __w.Write("\">\r\n                                                                               ");
                // Filters agent rows to this team by comparing teamid as int. Rows keep the ORDER
                // BY order, by name and then agentid. The casts need non-null integer columns.
                var agents = agentsTable.AsEnumerable().Where(row => (int)row["teamid"] == (int)team["teamid"]).ToList();
                foreach (System.Data.DataRow agent in agents) {
                    __w.Write("\r\n                                                                                <option value=\"");
                    // Each option value is "agentid;teamid", for example "12;3", so the same agent
                    // chosen in two teams gives two different values.
                    __w.Write(agent["agentid"]);
                    __w.Write(";");
                    __w.Write(agent["teamid"]);
                    __w.Write("\" >\r\n                                                                                    ");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(agent["name"]));
                    __w.Write("\r\n                                                                                </option>\r\n                                                                                ");
                }
                __w.Write("\r\n                                                                            </optgroup>\r\n                                                                        ");
            }
            this.WriteUTF8ResourceString(__w, 39850, 599, true);
            // Fetches a cloned dictionary of cached event types. Options are written in the
            // dictionary's enumeration order, each coloured by its Color value.
            var hashedEventTypes = GARTATRO.Controllers.EventTypeController.GetClonedCachedEventTypes();
            foreach (GARTATRO.Models.EventType et in hashedEventTypes.Values) {
                __w.Write("\r\n                                                            <option value=\"");
                __w.Write(et.EventTypeID);
                __w.Write("\" style=\"color: ");
                __w.Write(System.Web.HttpUtility.HtmlEncode(et.Color));
                __w.Write(";\">");
                __w.Write(System.Web.HttpUtility.HtmlEncode(et.Name));
                __w.Write("</option>    \r\n                                                        ");
            }
            this.WriteUTF8ResourceString(__w, 40449, 5245, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 45694, 444, true);
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 46138, 291, true);
        }
        
        /// editrulefrm control.
        /// <summary>
        ///editrulefrm.
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControleditrulefrm() {
            // The edit-rule form uses the same post settings as the add-rule form. Its render
            // method fills conditions, actions and tasks from the rule named by "id".
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.editrulefrm = @__ctrl;
            @__ctrl.ID = "editrulefrm";
            @__ctrl.Method = "post";
            @__ctrl.Enctype = "multipart/form-data";
            @__ctrl.Attributes.Add("class", "frmConfigPopup");
            @__ctrl.Attributes.Add("style", "min-width: 800px;");
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Rendereditrulefrm));
            return @__ctrl;
        }
        
        /// <summary>
        /// Renders an existing rule with three groups of rows. Conditions are numbered from 1;
        /// actions continue the numbering; task rows carry on after the actions. Every row is
        /// numbered into its field names, and the counts are written to hidden inputs at the end.
        /// </summary>
        private void __Rendereditrulefrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n        ");
            string sql = "SELECT name, description, stopdispatching FROM htblspecialrules WHERE ruleid=@p1";
            // Rows[0] throws IndexOutOfRangeException when no rule has this id.
            System.Data.DataRow rule = GARTATRO.DB.ExecuteDataset(sql, GARTATRO.DB.NewDBParameter("@p1", this.Request["id"])).Rows[0];
            System.Data.DataTable dtConditions = GARTATRO.DB.ExecuteDataset("SELECT type, condition, text FROM htblspecialrulesconditions WHERE ruleid=@p1", GARTATRO.DB.NewDBParameter("@p1", this.Request["id"]));
            System.Data.DataTable dtActions = GARTATRO.DB.ExecuteDataset("SELECT type, typeid FROM htblspecialrulesactions WHERE ruleid=@p1", GARTATRO.DB.NewDBParameter("@p1", this.Request["id"]));
            // SELECT * on tasks, so the columns read in the task loop must exist with those names.
            System.Data.DataTable dtTasks = GARTATRO.DB.ExecuteDataset("SELECT * FROM htblspecialrulestasks WHERE ruleid=@p1", GARTATRO.DB.NewDBParameter("@p1", this.Request["id"]));
            System.Collections.Generic.Dictionary<int, GARTATRO.Models.EventType> hashedEventTypes = GARTATRO.Controllers.EventTypeController.GetClonedCachedEventTypes();
            // With neither actions nor tasks, one blank action row is added so the form always
            // shows an action row to edit. In that row, every type check compares against "" and
            // selects nothing.
            if (((dtActions.Rows.Count == 0) 
                        && (dtTasks.Rows.Count == 0))) {
                dtActions.Rows.Add(dtActions.NewRow());
            }
            this.WriteUTF8ResourceString(__w, 46429, 286, true);
            __w.Write(System.Web.HttpUtility.HtmlEncode(rule["name"]));
            __w.Write("\" style=\"width: 304px;\"/></td>\r\n            </tr>\r\n            <tr>\r\n                <td valign=\"top\"><label for=\"description\">Description:</label></td>\r\n                <td valign=\"top\"><textarea rows=\"2\" cols=\"50\" id=\"description\" name=\"description\">");
            __w.Write(System.Web.HttpUtility.HtmlEncode(rule["description"]));
            this.WriteUTF8ResourceString(__w, 46715, 262, true);
            if ((((bool)(rule["stopdispatching"])) == true)) {
                __w.Write("checked=\"checked\"");
            }
            this.WriteUTF8ResourceString(__w, 46977, 503, true);
            // One table row per stored condition. With zero conditions nothing is written, and no
            // row gets the conditiontr id.
            for (int i = 0; (i < dtConditions.Rows.Count); i = (i + 1)) {
                __w.Write("\r\n                    <tr ");
                // Only the first condition row gets id="conditiontr", which the page's script can
                // use as the row to copy.
                if ((i == 0)) {
                    __w.Write("id=\"conditiontr\"");
                }
                __w.Write(">\r\n                        <td class=\"conditiontd\" style=\"position: relative;\">\r\n                            <select class=\"conditiontype\" name=\"conditiontype");
                // Field names carry the 1-based row number. Example: the second condition (i = 1)
                // is written as conditiontype2, conditioncondition2 and conditiontext2.
                __w.Write(System.Web.HttpUtility.HtmlEncode((i + 1)));
                __w.Write("\" id=\"conditiontype");
                __w.Write(System.Web.HttpUtility.HtmlEncode((i + 1)));
                __w.Write("\" style=\"width: 100px; float: left;\">\r\n                                <option value=\"1\" ");
                if ((dtConditions.Rows[i]["type"].ToString() == "1")) {
                    __w.Write("selected=\"selected\"");
                }
                __w.Write(">Subject</option>\r\n                                <option value=\"2\" ");
                if ((dtConditions.Rows[i]["type"].ToString() == "2")) {
                    __w.Write("selected=\"selected\"");
                }
                __w.Write(">Description</option>\r\n                                \r\n                                \r\n                                <option value=\"5\" ");
                if ((dtConditions.Rows[i]["type"].ToString() == "5")) {
                    __w.Write("selected=\"selected\"");
                }
                __w.Write(">From E-mail</option>\r\n                                <option value=\"6\" ");
                if ((dtConditions.Rows[i]["type"].ToString() == "6")) {
                    __w.Write("selected=\"selected\"");
                }
                __w.Write(">To E-mail</option>\r\n                            </select>\r\n                            <select class=\"conditioncondition\" name=\"conditioncondition");
                __w.Write(System.Web.HttpUtility.HtmlEncode((i + 1)));
                __w.Write("\" id=\"conditioncondition");
                __w.Write(System.Web.HttpUtility.HtmlEncode((i + 1)));
                __w.Write("\" style=\"width: 90px; float: left; margin-left: 10px;\">\r\n                                <option value=\"1\" ");
                if ((dtConditions.Rows[i]["condition"].ToString() == "1")) {
                    __w.Write("selected=\"selected\"");
                }
                __w.Write(">Equal</option>\r\n                                <option value=\"2\" ");
                if ((dtConditions.Rows[i]["condition"].ToString() == "2")) {
                    __w.Write("selected=\"selected\"");
                }
                __w.Write(">Not Equal</option>\r\n                                <option value=\"3\" ");
                if ((dtConditions.Rows[i]["condition"].ToString() == "3")) {
                    __w.Write("selected=\"selected\"");
                }
                __w.Write(">Like</option>\r\n                                <option value=\"4\" ");
                if ((dtConditions.Rows[i]["condition"].ToString() == "4")) {
                    __w.Write("selected=\"selected\"");
                }
                __w.Write(">Not Like</option>\r\n                            </select>\r\n                            <input type=\"text\" class=\"conditiontext required\" name=\"conditiontext");
                __w.Write(System.Web.HttpUtility.HtmlEncode((i + 1)));
                __w.Write("\" id=\"conditiontext");
                __w.Write(System.Web.HttpUtility.HtmlEncode((i + 1)));
                __w.Write("\" style=\"margin-left: 10px;width:400px\" value=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(dtConditions.Rows[i]["text"]));
                __w.Write("\"/>\r\n                            <a style=\"margin-left: 10px;");
                // The remove link of the first condition row is hidden, so at least one condition
                // row always stays.
                if ((i == 0)) {
                    __w.Write("display: none;");
                }
                __w.Write("\" href=\"#\" class=\"removeCondition btn\" title=\"remove condition\"><img src=\"");
                __w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(__w, 47480, 335, true);
            }
            __w.Write("\r\n            </table>\r\n            <div style=\"margin-top: 10px; margin-bottom: 5px;\">\r\n                <a style=\"margin-left: 4px; margin-top: -4px;\" href=\"#\" id=\"addCondition\" class=\"btn\" title=\"add condition\"><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(__w, 47815, 371, true);
            // One row per action, including the blank row added above. Each row holds a type
            // select, a target select, an agent multiselect, event-type and task fields, and
            // follow-up controls, all numbered i + 1.
            for (int i = 0; (i < dtActions.Rows.Count); i = (i + 1)) {
                __w.Write("\r\n                    <tr ");
                if ((i == 0)) {
                    __w.Write("id=\"actiontr\"");
                }
                this.WriteUTF8ResourceString(__w, 48186, 333, true);
                __w.Write(System.Web.HttpUtility.HtmlEncode((i + 1)));
                __w.Write("\" id=\"actiontype");
                __w.Write(System.Web.HttpUtility.HtmlEncode((i + 1)));
                __w.Write("\" style=\"float: left;\">\r\n                                            <option value=\"1\" ");
                if ((dtActions.Rows[i]["type"].ToString() == "1")) {
                    __w.Write("selected=\"selected\"");
                }
                __w.Write(">Set Ticket Type</option>\r\n                                            <option value=\"2\" ");
                if ((dtActions.Rows[i]["type"].ToString() == "2")) {
                    __w.Write("selected=\"selected\"");
                }
                __w.Write(">Set State</option>\r\n                                            <option value=\"3\" ");
                if ((dtActions.Rows[i]["type"].ToString() == "3")) {
                    __w.Write("selected=\"selected\"");
                }
                __w.Write(">Set Priority</option>\r\n                                            <option value=\"4\" ");
                if ((dtActions.Rows[i]["type"].ToString() == "4")) {
                    __w.Write("selected=\"selected\"");
                }
                __w.Write(">Assign to Team</option>\r\n                                            <option value=\"5\" ");
                if ((dtActions.Rows[i]["type"].ToString() == "5")) {
                    __w.Write("selected=\"selected\"");
                }
                __w.Write(">Assign to Agent</option>\r\n                                            <option value=\"6\">Add Event</option>\r\n                                            <option value=\"7\" ");
                if ((dtActions.Rows[i]["type"].ToString() == "7")) {
                    __w.Write("selected=\"selected\"");
                }
                __w.Write(">Set follow up</option>\r\n                                            <option value=\"8\" ");
                if ((dtActions.Rows[i]["type"].ToString() == "8")) {
                    __w.Write("selected=\"selected\"");
                }
                this.WriteUTF8ResourceString(__w, 48519, 260, true);
                __w.Write(System.Web.HttpUtility.HtmlEncode((i + 1)));
                __w.Write("\" id=\"actionaction");
                __w.Write(System.Web.HttpUtility.HtmlEncode((i + 1)));
                __w.Write("\" style=\"float: left; width: 227px; margin-left: 10px; ");
                // Types "7" and "8" hide the actionaction select, because those types do not use
                // it.
                if (((dtActions.Rows[i]["type"].ToString() == "7") 
                            || (dtActions.Rows[i]["type"].ToString() == "8"))) {
                    __w.Write("display: none;");
                }
                __w.Write("\" data-selected=\"");
                // The stored typeid goes into data-selected rather than being matched to an option
                // here, so the script can select it once it fills the list.
                __w.Write(System.Web.HttpUtility.HtmlEncode(dtActions.Rows[i]["typeid"]));
                this.WriteUTF8ResourceString(__w, 48779, 508, true);
                __w.Write(System.Web.HttpUtility.HtmlEncode((i + 1)));
                __w.Write("\" name=\"agents");
                __w.Write(System.Web.HttpUtility.HtmlEncode((i + 1)));
                __w.Write("\" class=\"multiselect agents\" multiple=\"multiple\">\r\n                                                        ");
                // Agents and teams are queried again for every action row, giving each row its own
                // multiselect named agentsN.
                System.Data.DataTable dtAgents = GARTATRO.DB.ExecuteDataset("SELECT DISTINCT htblusers.name, htblagents.agentid, htblteams.teamname, htblteams.teamid FROM htblagents INNER JOIN \r\n" +
                        "                                                                                                                htblusers ON htblusers.userid = htblagents.userid INNER JOIN htblagentteam ON htblagentteam.agentid = htblagents.agentid \r\n" +
                        "                                                                                                                JOIN htblteams ON htblteams.teamid = htblagentteam.teamid  WHERE htblagents.active = 1 AND htblusers.userid > 0\r\n" +
                        "                                                                                                                ORDER BY htblusers.name, htblagents.agentid");
                System.Data.DataTable teamsTable = GARTATRO.DB.ExecuteDataset("SELECT teamid,teamname,color FROM htblteams");
                foreach (System.Data.DataRow team in teamsTable.Rows) {
                    __w.Write("\r\n                                                                <optgroup label='");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(team["teamname"]));
                    __w.Write("' style=\"color: ");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(team["color"]));
                    __w.Write("\">\r\n                                                                ");
                    var agents = dtAgents.AsEnumerable().Where(row => (int)row["teamid"] == (int)team["teamid"]).ToList();
                    foreach (System.Data.DataRow agent in agents) {
                        __w.Write("\r\n                                                                    <option value=\"");
                        __w.Write(agent["agentid"]);
                        __w.Write(";");
                        __w.Write(agent["teamid"]);
                        __w.Write("\">\r\n                                                                        ");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(agent["name"]));
                        __w.Write("\r\n                                                                    </option>\r\n                                                                ");
                    }
                    __w.Write("\r\n                                                                </optgroup>\r\n                                                                ");
                }
                this.WriteUTF8ResourceString(__w, 49287, 522, true);
                __w.Write(System.Web.HttpUtility.HtmlEncode((i + 1)));
                __w.Write("\" name=\"tasktypeselect");
                __w.Write(System.Web.HttpUtility.HtmlEncode((i + 1)));
                __w.Write("\">\r\n                                                            ");
                // Holds the monitor on the cached EventTypes entry for the length of this loop.
                // The options themselves come from hashedEventTypes, the copy fetched at the top
                // of the method.
                lock (GARTATRO.Controllers.CacheController.GetFromCache(GARTATRO.Enums.CacheItem.EventTypes)) {
                    foreach (GARTATRO.Models.EventType et in hashedEventTypes.Values) {
                        __w.Write("\r\n                                                                <option value=\"");
                        __w.Write(et.EventTypeID);
                        __w.Write("\" style=\"color: ");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(et.Color));
                        __w.Write(";\">");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(et.Name));
                        __w.Write("</option>    \r\n                                                            ");
                    }
                }
                this.WriteUTF8ResourceString(__w, 49809, 597, true);
                __w.Write(System.Web.HttpUtility.HtmlEncode((i + 1)));
                __w.Write("\" name=\"taskdelay");
                __w.Write(System.Web.HttpUtility.HtmlEncode((i + 1)));
                this.WriteUTF8ResourceString(__w, 50406, 333, true);
                __w.Write(System.Web.HttpUtility.HtmlEncode((i + 1)));
                __w.Write("\"><strong>All day:</strong></label></td>\r\n                                                    <td style=\"white-space: nowrap;\">\r\n                                                        <input type=\"checkbox\" class=\"allday\" id=\"allday");
                __w.Write(System.Web.HttpUtility.HtmlEncode((i + 1)));
                __w.Write("\" name=\"allday");
                __w.Write(System.Web.HttpUtility.HtmlEncode((i + 1)));
                this.WriteUTF8ResourceString(__w, 50739, 541, true);
                __w.Write(System.Web.HttpUtility.HtmlEncode((i + 1)));
                __w.Write("\" name=\"taskrequired");
                __w.Write(System.Web.HttpUtility.HtmlEncode((i + 1)));
                this.WriteUTF8ResourceString(__w, 51280, 337, true);
                __w.Write(System.Web.HttpUtility.HtmlEncode((i + 1)));
                __w.Write("\"><strong>Show to team:</strong></label></td>\r\n                                                    <td style=\"white-space: nowrap;\">\r\n                                                        <input type=\"checkbox\" class=\"showtoteam\" id=\"showtoteam");
                __w.Write(System.Web.HttpUtility.HtmlEncode((i + 1)));
                __w.Write("\" name=\"showtoteam");
                __w.Write(System.Web.HttpUtility.HtmlEncode((i + 1)));
                this.WriteUTF8ResourceString(__w, 51617, 468, true);
                __w.Write(System.Web.HttpUtility.HtmlEncode((i + 1)));
                __w.Write("\" name=\"tasktitle");
                __w.Write(System.Web.HttpUtility.HtmlEncode((i + 1)));
                this.WriteUTF8ResourceString(__w, 52085, 522, true);
                __w.Write(System.Web.HttpUtility.HtmlEncode((i + 1)));
                __w.Write("\" name=\"taskdescription");
                __w.Write(System.Web.HttpUtility.HtmlEncode((i + 1)));
                this.WriteUTF8ResourceString(__w, 52607, 347, true);
                // The follow-up block is visible only for type "7" rows.
                if ((dtActions.Rows[i]["type"].ToString() != "7")) {
                    __w.Write("display: none;");
                }
                __w.Write("\">\r\n                                            <table>\r\n                                                <tr>\r\n                                                    <td><input class=\"followuptypex\" style=\"margin: 0px;\" type=\"radio\" name=\"followuptype");
                __w.Write(System.Web.HttpUtility.HtmlEncode((i + 1)));
                __w.Write("\" id=\"followuptypex");
                __w.Write(System.Web.HttpUtility.HtmlEncode((i + 1)));
                __w.Write("\" ");
                // The first radio (value 0) is checked for any row that is not type "7", and for a
                // type "7" row whose typeid is -99999. Example: type "2" checks it, and type "7"
                // with typeid 10 does not.
                if (((dtActions.Rows[i]["type"].ToString() != "7") 
                            || ((dtActions.Rows[i]["typeid"].ToString() == "-99999") 
                            && (dtActions.Rows[i]["type"].ToString() == "7")))) {
                    __w.Write("checked=\"checked\"");
                }
                __w.Write(" value=\"0\"/></td>\r\n                                                    <td><label class=\"followuptypexlabel\" for=\"followuptypex");
                __w.Write(System.Web.HttpUtility.HtmlEncode((i + 1)));
                this.WriteUTF8ResourceString(__w, 52954, 346, true);
                __w.Write(System.Web.HttpUtility.HtmlEncode((i + 1)));
                __w.Write("\" id=\"followuptypey");
                __w.Write(System.Web.HttpUtility.HtmlEncode((i + 1)));
                __w.Write("\" ");
                // The second radio (value 1, labelled Delayed) is checked only for type "7" with
                // any other typeid, so exactly one of the two radios is always checked.
                if (((dtActions.Rows[i]["typeid"].ToString() != "-99999") 
                            && (dtActions.Rows[i]["type"].ToString() == "7"))) {
                    __w.Write("checked=\"checked\"");
                }
                __w.Write(" value=\"1\"/></td>\r\n                                                    <td><label class=\"followuptypeylabel\" for=\"followuptypey");
                __w.Write(System.Web.HttpUtility.HtmlEncode((i + 1)));
                __w.Write("\">Delayed</label></td>\r\n                                                    <td>\r\n                                                        <input ");
                // The days box is disabled in exactly the cases where the first radio is checked,
                // so a disabled box is not posted.
                if (((dtActions.Rows[i]["type"].ToString() != "7") 
                            || ((dtActions.Rows[i]["typeid"].ToString() == "-99999") 
                            && (dtActions.Rows[i]["type"].ToString() == "7")))) {
                    __w.Write("disabled=\"disabled\"");
                }
                __w.Write(" class=\"number followupdays\" id=\"followupdays");
                __w.Write(System.Web.HttpUtility.HtmlEncode((i + 1)));
                __w.Write("\" name=\"followupdays");
                __w.Write(System.Web.HttpUtility.HtmlEncode((i + 1)));
                __w.Write("\" style=\"width: 50px;\" value=\"");
                // The days value is "15" for rows that are not type "7", empty for type "7" with
                // typeid -99999, and otherwise the stored typeid. Example: type "7" with typeid 10
                // writes 10.
                object followUpDays;
                if ((dtActions.Rows[i]["type"].ToString() != "7")) {
                    followUpDays = "15";
                }
                else if ((dtActions.Rows[i]["typeid"].ToString() == "-99999")) {
                    followUpDays = "";
                }
                else {
                    followUpDays = dtActions.Rows[i]["typeid"];
                }
                __w.Write(followUpDays);
                this.WriteUTF8ResourceString(__w, 53300, 525, true);
                __w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(__w, 53825, 265, true);
            }
            // Task rows follow the action rows in the same table and use the same field names.
            for (int j = 0; (j < dtTasks.Rows.Count); j = (j + 1)) {
                // Task numbers continue after the actions. Example: with 2 action rows, tasks j =
                // 0 and 1 are numbered 3 and 4.
                int taskNumber = (dtActions.Rows.Count + j + 1);
                __w.Write("\r\n                    <tr ");
                // The first task row takes id="actiontr" only when there are no action rows.
                // Because of the blank row added earlier, that happens only when tasks exist.
                if (((dtActions.Rows.Count == 0) 
                            && (j == 0))) {
                    __w.Write("id=\"actiontr\"");
                }
                this.WriteUTF8ResourceString(__w, 54090, 313, true);
                __w.Write(System.Web.HttpUtility.HtmlEncode(taskNumber));
                __w.Write("\" id=\"actiontype");
                __w.Write(System.Web.HttpUtility.HtmlEncode(taskNumber));
                this.WriteUTF8ResourceString(__w, 54403, 772, true);
                __w.Write(System.Web.HttpUtility.HtmlEncode(taskNumber));
                __w.Write("\" id=\"actionaction");
                __w.Write(System.Web.HttpUtility.HtmlEncode(taskNumber));
                this.WriteUTF8ResourceString(__w, 55175, 538, true);
                __w.Write(System.Web.HttpUtility.HtmlEncode(taskNumber));
                __w.Write("\" name=\"agents");
                __w.Write(System.Web.HttpUtility.HtmlEncode(taskNumber));
                __w.Write("\" class=\"multiselect agents\" multiple=\"multiple\">\r\n                                                            ");
                string sqlAgents = "SELECT DISTINCT htblusers.name, htblagents.agentid, htblteams.teamname, htblteams.teamid FROM htblagents INNER JOIN \r\n" +
                        "                                                                                                                htblusers ON htblusers.userid = htblagents.userid INNER JOIN htblagentteam ON htblagentteam.agentid = htblagents.agentid \r\n" +
                        "                                                                                                                JOIN htblteams ON htblteams.teamid = htblagentteam.teamid  WHERE htblagents.active = 1\r\n" +
                        "                                                                                                                ORDER BY htblusers.name, htblagents.agentid";
                // Agents, the agents already chosen for this task, and all teams are queried once
                // per task row.
                System.Data.DataTable dtAgents = GARTATRO.DB.ExecuteDataset(sqlAgents, GARTATRO.DB.NewDBParameter("@p1", GARTATRO.User.Current().AgentID));
                string sqlSelectedAgents = "SELECT * FROM htblspecialrulestaskagents WHERE ruletaskid = @ruletaskid";
                // The chosen agents come from the task's taskid, passed as @ruletaskid.
                System.Data.DataTable dtSelectedAgents = GARTATRO.DB.ExecuteDataset(sqlSelectedAgents, GARTATRO.DB.NewDBParameter("@ruletaskid", dtTasks.Rows[j]["taskid"]));
                System.Data.DataTable teamsTable = GARTATRO.DB.ExecuteDataset("SELECT teamid,teamname,color FROM htblteams");
                foreach (System.Data.DataRow team in teamsTable.Rows) {
                    __w.Write("\r\n                                                                <optgroup label='");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(team["teamname"]));
                    __w.Write("' style=\"color: ");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(team["color"]));
                    __w.Write("\">\r\n                                                                ");
                    var agents = dtAgents.AsEnumerable().Where(row => (int)row["teamid"] == (int)team["teamid"]).ToList();
                    foreach (var teamAgent in agents) {
                        __w.Write("\r\n                                                                    <option value=\"");
                        __w.Write(teamAgent["agentid"]);
                        __w.Write(";");
                        __w.Write(teamAgent["teamid"]);
                        __w.Write("\" ");
                        // An option is selected only when both its agent and its team match a
                        // chosen row. If a cast fails, for example on DBNull, the empty catch
                        // leaves the option unselected instead of stopping the render.
                        try {
                            if ((dtSelectedAgents.AsEnumerable().Where(row => ((((int)row["agentid"] == (int)teamAgent["agentid"]) 
                                            && ((int)row["agentteamid"] == (int)team["teamid"])))).Count() > 0)) {
                                __w.Write("selected=\"selected\"");
                            }
                        }
                        catch {
                        }
                        __w.Write(">\r\n                                                                    ");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(teamAgent["name"]));
                        __w.Write("\r\n                                                                    </option>\r\n                                                                ");
                    }
                    __w.Write("\r\n                                                                </optgroup>\r\n                                                                ");
                }
                this.WriteUTF8ResourceString(__w, 55713, 500, true);
                __w.Write(System.Web.HttpUtility.HtmlEncode(taskNumber));
                __w.Write("\" name=\"tasktypeselect");
                __w.Write(System.Web.HttpUtility.HtmlEncode(taskNumber));
                __w.Write("\">\r\n                                                            ");
                foreach (GARTATRO.Models.EventType et in hashedEventTypes.Values) {
                    __w.Write("\r\n                                                                <option value=\"");
                    __w.Write(et.EventTypeID);
                    __w.Write("\" style=\"color: ");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(et.Color));
                    __w.Write(";\" ");
                    // Selects the event type whose id equals the task's typeid. The (int) cast
                    // throws InvalidCastException if typeid is DBNull.
                    if ((et.EventTypeID == ((int)dtTasks.Rows[j]["typeid"]))) {
                        __w.Write("selected=\"selected\"");
                    }
                    __w.Write(">");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(et.Name));
                    __w.Write("</option>    \r\n                                                            ");
                }
                this.WriteUTF8ResourceString(__w, 56213, 584, true);
                __w.Write(System.Web.HttpUtility.HtmlEncode(taskNumber));
                __w.Write("\" name=\"taskdelay");
                __w.Write(System.Web.HttpUtility.HtmlEncode(taskNumber));
                __w.Write("\" style=\"width: 60px;\" value=\"");
                // Stored delay and required minutes, title and description are HTML-encoded into
                // their task fields.
                __w.Write(System.Web.HttpUtility.HtmlEncode(dtTasks.Rows[j]["minutesdelay"]));
                this.WriteUTF8ResourceString(__w, 56797, 289, true);
                __w.Write(System.Web.HttpUtility.HtmlEncode(taskNumber));
                __w.Write("\"><strong>All day:</strong></label></td>\r\n                                                    <td style=\"white-space: nowrap;\">\r\n                                                        <input type=\"checkbox\" class=\"allday\" id=\"allday");
                __w.Write(System.Web.HttpUtility.HtmlEncode(taskNumber));
                __w.Write("\" name=\"allday");
                __w.Write(System.Web.HttpUtility.HtmlEncode(taskNumber));
                __w.Write("\" ");
                // allday and showtoteam use bool.Parse, so each needs "True" or "False"; DBNull
                // throws FormatException.
                if (bool.Parse(dtTasks.Rows[j]["allday"].ToString())) {
                    __w.Write("checked=\"checked\"");
                }
                this.WriteUTF8ResourceString(__w, 57086, 528, true);
                __w.Write(System.Web.HttpUtility.HtmlEncode(taskNumber));
                __w.Write("\" name=\"taskrequired");
                __w.Write(System.Web.HttpUtility.HtmlEncode(taskNumber));
                __w.Write("\" style=\"width: 60px;\" value=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(dtTasks.Rows[j]["minutesrequired"]));
                this.WriteUTF8ResourceString(__w, 57614, 293, true);
                __w.Write(System.Web.HttpUtility.HtmlEncode(taskNumber));
                __w.Write("\"><strong>Show to team:</strong></label></td>\r\n                                                    <td style=\"white-space: nowrap;\">\r\n                                                        <input type=\"checkbox\" class=\"showtoteam\" id=\"showtoteam");
                __w.Write(System.Web.HttpUtility.HtmlEncode(taskNumber));
                __w.Write("\" name=\"showtoteam");
                __w.Write(System.Web.HttpUtility.HtmlEncode(taskNumber));
                __w.Write("\" ");
                if (bool.Parse(dtTasks.Rows[j]["showtoteam"].ToString())) {
                    __w.Write("checked=\"checked\"");
                }
                this.WriteUTF8ResourceString(__w, 57907, 446, true);
                __w.Write(System.Web.HttpUtility.HtmlEncode(taskNumber));
                __w.Write("\" name=\"tasktitle");
                __w.Write(System.Web.HttpUtility.HtmlEncode(taskNumber));
                __w.Write("\" style=\"width: 160px;\" value=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(dtTasks.Rows[j]["title"]));
                this.WriteUTF8ResourceString(__w, 58353, 479, true);
                __w.Write(System.Web.HttpUtility.HtmlEncode(taskNumber));
                __w.Write("\" name=\"taskdescription");
                __w.Write(System.Web.HttpUtility.HtmlEncode(taskNumber));
                __w.Write("\">");
                __w.Write(System.Web.HttpUtility.HtmlEncode(dtTasks.Rows[j]["description"]));
                this.WriteUTF8ResourceString(__w, 58832, 621, true);
                __w.Write(System.Web.HttpUtility.HtmlEncode(taskNumber));
                __w.Write("\" id=\"followuptypex");
                __w.Write(System.Web.HttpUtility.HtmlEncode(taskNumber));
                __w.Write("\" ");
                // A task row is not a follow-up action, so it defaults to "immediate".
                __w.Write("checked=\"checked\"");
                __w.Write(" value=\"0\"/></td>\r\n                                                    <td><label class=\"followuptypexlabel\" for=\"followuptypex");
                __w.Write(System.Web.HttpUtility.HtmlEncode(taskNumber));
                this.WriteUTF8ResourceString(__w, 59453, 346, true);
                __w.Write(System.Web.HttpUtility.HtmlEncode(taskNumber));
                __w.Write("\" id=\"followuptypey");
                __w.Write(System.Web.HttpUtility.HtmlEncode(taskNumber));
                __w.Write("\" ");

                __w.Write(" value=\"1\"/></td>\r\n                                                    <td><label class=\"followuptypeylabel\" for=\"followuptypey");
                __w.Write(System.Web.HttpUtility.HtmlEncode(taskNumber));
                // For task rows the days box is always disabled, so it is never posted.
                __w.Write("\">Delayed</label></td>\r\n                                                    <td>\r\n                                                        <input disabled=\"disabled\"class=\"number followupdays\" id=\"followupdays");
                __w.Write(System.Web.HttpUtility.HtmlEncode(taskNumber));
                __w.Write("\" name=\"followupdays");
                __w.Write(System.Web.HttpUtility.HtmlEncode(taskNumber));
                this.WriteUTF8ResourceString(__w, 59799, 555, true);
                __w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(__w, 60354, 265, true);
            }
            __w.Write("\r\n            </table>\r\n            <div style=\"margin-top: 10px; margin-bottom: 5px;\">\r\n                <a style=\"margin-left: 4px; margin-top: -4px;\" href=\"#\" id=\"addAction\" class=\"btn\" title=\"add action\"><img src=\"");
            __w.Write(GARTATRO.General.PathPrefix());
            __w.Write("images/plus.png\" alt=\"add action\" width=\"10\" height=\"10\"/></a>\r\n            </div>\r\n        </fieldset>\r\n\r\n        <input id=\"nrofconditions\" name=\"nrofconditions\" value=\"");
            // nrofconditions is the number of stored conditions, matching the highest condition
            // number written above.
            __w.Write(System.Web.HttpUtility.HtmlEncode(dtConditions.Rows.Count));
            __w.Write("\" style=\"display: none;\"/>\r\n        <input id=\"nrofactions\" name=\"nrofactions\" value=\"");
            // nrofactions counts action rows plus task rows, including the blank action row.
            // Example: no actions and no tasks gives 1, and 2 actions with 3 tasks gives 5.
            __w.Write(System.Web.HttpUtility.HtmlEncode((dtActions.Rows.Count + dtTasks.Rows.Count)));
            __w.Write("\" style=\"display: none;\"/>\r\n    ");
        }

        /// autoclosefrm control.
        /// <summary>
        ///autoclosefrm.
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlautoclosefrm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.autoclosefrm = @__ctrl;
            @__ctrl.ID = "autoclosefrm";
            @__ctrl.Method = "post";
            @__ctrl.Enctype = "multipart/form-data";
            @__ctrl.Attributes.Add("class", "frmConfigPopup");
            @__ctrl.Attributes.Add("style", "min-width: 610px;");
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // This form has no render delegate. Its only child is a literal built from one
            // resource slice (60619 to 65299), so the form renders fixed content and reads no
            // data.
            __parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(60619, 4680, true));
            return @__ctrl;
        }
        
        /// autoclosetypesfrm control.
        /// <summary>
        ///autoclosetypesfrm.
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlautoclosetypesfrm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.autoclosetypesfrm = @__ctrl;
            @__ctrl.ID = "autoclosetypesfrm";
            @__ctrl.Method = "post";
            @__ctrl.Enctype = "multipart/form-data";
            @__ctrl.Attributes.Add("class", "frmConfigPopup");
            // The auto-close types form renders through __Renderautoclosetypesfrm, which reads the
            // auto-close entry named by "id".
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderautoclosetypesfrm));
            return @__ctrl;
        }
        
        private void __Renderautoclosetypesfrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n        ");
            // An inner join, so only ticket types actually linked to this auto-close entry are
            // returned.
            System.Data.DataTable ticketTypes = GARTATRO.DB.ExecuteDataset("SELECT htbltickettypes.tickettypeid, htbltickettypes.typename,\r\n" +
                        "                                                htbltickettypes.icon FROM htbltickettypes INNER JOIN htblautomaticclosetickettypes ON \r\n" +
                        "                                                htbltickettypes.tickettypeid = htblautomaticclosetickettypes.tickettypeid\r\n" +
                        "                                                WHERE htblautomaticclosetickettypes.autocloseid=@p1", GARTATRO.DB.NewDBParameter("@p1", this.Request["id"]));
            System.Data.DataTable dtState = GARTATRO.DB.ExecuteDataset("SELECT ticketstateid FROM htblautomaticcloseticketstates WHERE autocloseid = @p1", GARTATRO.DB.NewDBParameter("@p1", this.Request["id"]));
            // This resource slice starts at 65299, exactly where the auto-close literal ended.
            this.WriteUTF8ResourceString(__w, 65299, 1338, true);
            // Joins linked type ids and state ids with commas, skipping empty values. Example:
            // types 4 and 9 give "4,9".
            string showntypes = "";
            foreach (System.Data.DataRow typeRow in ticketTypes.Rows) {
                if ((typeRow["tickettypeid"].ToString() != "")) {
                    if ((showntypes != "")) {
                        showntypes = (showntypes + ",");
                    }
                    showntypes = (showntypes + typeRow["tickettypeid"]);
                }
            }
            {
                string shownstates = "";
                foreach (System.Data.DataRow stateRow in dtState.Rows) {
                    if ((stateRow["ticketstateid"].ToString() != "")) {
                        if ((shownstates != "")) {
                            shownstates = (shownstates + ",");
                        }
                        shownstates = (shownstates + stateRow["ticketstateid"]);
                    }
                }
                __w.Write("\r\n        <input type=\"hidden\" id=\"showntypes\" name=\"showntypes\" value=\"");
                __w.Write(showntypes);
                __w.Write("\"/>\r\n        <input type=\"hidden\" id=\"shownstates\" name=\"shownstates\" value=" +
                        "\"");
                __w.Write(shownstates);
                // selectedactypes starts empty. Its value is whatever the browser fills in before
                // posting.
                __w.Write("\"/>\r\n        <input type=\"hidden\" id=\"selectedactypes\" name=\"selectedactyp" +
                        "es\" value=\"\"/>\r\n    ");
            }
        }
        
        /// <summary>
        /// Sets page-wide options, then adds the nine forms to the page in a fixed order. That
        /// order defines Controls[0] to Controls[8], which __Render__control1 uses to pick a form.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(configuration_helpdeskemail_helpdeskemailactions_aspx __ctrl) {
            // The response is UTF-8 encoded. View state is off, so no control state round-trips
            // through the page.
            __ctrl.ResponseEncoding = "utf-8";
            __ctrl.EnableViewState = false;
            // Turning event validation off means posted values are not checked against the options
            // rendered, which matters here because script builds many fields on the client.
            __ctrl.EnableEventValidation = false;
            // Runs before any form is built, so an override in the base class can set the culture
            // first.
            this.InitializeCulture();
            System.Web.UI.HtmlControls.HtmlForm __ctrl1;
            __ctrl1 = this.__BuildControladdemailaccountfrm();
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            // Index 0 is the add-account form, then edit account, add template, change template
            // text, change subject and text, add rule, edit rule, auto-close and auto-close types,
            // at indexes 1 to 8.
            __parser.AddParsedSubObject(__ctrl1);
            System.Web.UI.HtmlControls.HtmlForm __ctrl2;
            __ctrl2 = this.__BuildControlForm2();
            __parser.AddParsedSubObject(__ctrl2);
            System.Web.UI.HtmlControls.HtmlForm __ctrl3;
            __ctrl3 = this.__BuildControladdtemplatefrm();
            __parser.AddParsedSubObject(__ctrl3);
            System.Web.UI.HtmlControls.HtmlForm __ctrl4;
            __ctrl4 = this.__BuildControlfrmchangetemplatetext();
            __parser.AddParsedSubObject(__ctrl4);
            System.Web.UI.HtmlControls.HtmlForm __ctrl5;
            __ctrl5 = this.__BuildControlfrmchangetemptt();
            __parser.AddParsedSubObject(__ctrl5);
            System.Web.UI.HtmlControls.HtmlForm __ctrl6;
            __ctrl6 = this.__BuildControlfrmAddRule();
            __parser.AddParsedSubObject(__ctrl6);
            System.Web.UI.HtmlControls.HtmlForm __ctrl7;
            __ctrl7 = this.__BuildControleditrulefrm();
            __parser.AddParsedSubObject(__ctrl7);
            System.Web.UI.HtmlControls.HtmlForm __ctrl8;
            __ctrl8 = this.__BuildControlautoclosefrm();
            __parser.AddParsedSubObject(__ctrl8);
            System.Web.UI.HtmlControls.HtmlForm __ctrl9;
            __ctrl9 = this.__BuildControlautoclosetypesfrm();
            __parser.AddParsedSubObject(__ctrl9);
            // The page renders only through __Render__control1, so none of the nine forms appears
            // unless that method calls RenderControl on it.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        /// <summary>
        /// Picks what to render from the "action" request value. Each branch writes that action's
        /// script and markup, renders the one form at the matching index, and returns. On a
        /// postback, or for any other action, nothing is written.
        /// </summary>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            // Every branch needs IsPostBack to be false. The action strings are all different, so
            // at most one branch can match.
            if ((((this.IsPostBack != true) 
                        && (this.Request["action"] == "addemailaccount")) == true)) {
                this.WriteUTF8ResourceString(__w, 66637, 3934, true);
                __w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(__w, 70571, 1387, true);
                __w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(__w, 71958, 5135, true);
                __w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(__w, 77093, 2895, true);
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("images/tabl.png');\r\n        $('#addemailaccountfrm .selectedtab div:nth-child(2)').css({ 'background-image': 'url(");
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("images/tabback.png)', 'border-bottom': '1px solid #cccccc' });\r\n        $('#addemailaccountfrm .selectedtab div:nth-child(3) img').css('border-bottom', '1px solid #cccccc').attr('src', '");
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("images/tabr.png');\r\n        $('#addemailaccountfrm .selectedtab').attr('class', 'unselectedtab');\r\n\r\n        $(this).find('div:first-child img').css('border-bottom', '1px solid #ffffff').attr('src', '");
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("images/tablw.png');\r\n        $(this).find('div:nth-child(2)').css({ 'background-image': 'url(");
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("images/tabbackw.png)', 'border-bottom': '1px solid #ffffff' });\r\n        $(this).find('div:nth-child(3) img').css('border-bottom', '1px solid #ffffff').attr('src', '");
                __w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(__w, 79988, 1062, true);
                // Controls[0] is the add-account form; its render delegate writes the fields.
                parameterContainer.Controls[0].RenderControl(__w);
                __w.Write("\r\n");
                // Returning here keeps any later branch from also writing output.
                return;
            }
            if ((((this.IsPostBack != true) 
                        && (this.Request["action"] == "editemailaccount")) == true)) {
                this.WriteUTF8ResourceString(__w, 81050, 3753, true);
                __w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(__w, 84803, 1387, true);
                __w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(__w, 86190, 5175, true);
                __w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(__w, 91365, 2837, true);
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("images/tabl.png');\r\n        $('#Form2 .selectedtab div:nth-child(2)').css({ 'background-image': 'url(");
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("images/tabback.png)', 'border-bottom': '1px solid #cccccc' });\r\n        $('#Form2 .selectedtab div:nth-child(3) img').css('border-bottom', '1px solid #cccccc').attr('src', '");
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("images/tabr.png');\r\n        $('#Form2 .selectedtab').attr('class', 'unselectedtab');\r\n\r\n        $(this).find('div:first-child img').css('border-bottom', '1px solid #ffffff').attr('src', '");
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("images/tablw.png');\r\n        $(this).find('div:nth-child(2)').css({ 'background-image': 'url(");
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("images/tabbackw.png)', 'border-bottom': '1px solid #ffffff' });\r\n        $(this).find('div:nth-child(3) img').css('border-bottom', '1px solid #ffffff').attr('src', '");
                __w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(__w, 94202, 1565, true);
                // Controls[1] is the account edit form, whose render method loads the account
                // named by "id".
                parameterContainer.Controls[1].RenderControl(__w);
                __w.Write("\r\n");
                return;
            }
            if (((this.Request["action"] == "addtemplate") 
                        && (this.IsPostBack != true))) {
                this.WriteUTF8ResourceString(__w, 95767, 1251, true);
                __w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(__w, 97018, 932, true);
                __w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(__w, 97950, 667, true);
                __w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(__w, 98617, 271, true);
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=prioritynotused&stateid=' + $('#shownstates').val() + '&typeid=' + $('#showntypes').val() + '&art=' + $('#autoreplyoptions').val() + '&origid=");
                // The "id" value is HTML-encoded where it is placed into the script's origid
                // parameter.
                __w.Write(System.Web.HttpUtility.HtmlEncode(this.Request["id"]));
                this.WriteUTF8ResourceString(__w, 98888, 6727, true);
                parameterContainer.Controls[2].RenderControl(__w);
                __w.Write("\r\n");
                return;
            }
            if (((this.Request["action"] == "changetemplatetext") 
                        && (this.IsPostBack != true))) {
                this.WriteUTF8ResourceString(__w, 105615, 1536, true);
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=unfilledstates&art=' + $('#autoreplyoptions').val() + '&origid=");
                __w.Write(System.Web.HttpUtility.HtmlEncode(this.Request["id"]));
                this.WriteUTF8ResourceString(__w, 107151, 817, true);
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=typesnotinstate&stateid=' + $('#shownstates').val() + '&art=' + $('#autoreplyoptions').val() + '&origid=");
                __w.Write(System.Web.HttpUtility.HtmlEncode(this.Request["id"]));
                this.WriteUTF8ResourceString(__w, 107968, 523, true);
                __w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(__w, 108491, 362, true);
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=prioritynotused&stateid=' + $('#shownstates').val() + '&typeid=' + $('#showntypes').val() + '&art=' + $('#autoreplyoptions').val() + '&origid=");
                __w.Write(System.Web.HttpUtility.HtmlEncode(this.Request["id"]));
                this.WriteUTF8ResourceString(__w, 108853, 6189, true);
                // Controls[3] is the template text editor, which rewrites inline image references
                // before showing them.
                parameterContainer.Controls[3].RenderControl(__w);
                __w.Write("\r\n");
                return;
            }
            if (((this.Request["action"] == "changetemplatetextin") 
                        && (this.IsPostBack != true))) {
                // changetemplatetextin renders only the subject and text form, with no script
                // block.
                parameterContainer.Controls[4].RenderControl(__w);
                __w.Write("\r\n");
                return;
            }
            if ((((this.IsPostBack != true) 
                        && (this.Request["action"] == "addrule")) == true)) {
                this.WriteUTF8ResourceString(__w, 115042, 1393, true);
                __w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(__w, 116435, 7127, true);
                parameterContainer.Controls[5].RenderControl(__w);
                __w.Write("\r\n\r\n");
                return;
            }
            if ((((this.IsPostBack != true) 
                        && (this.Request["action"] == "editrule")) == true)) {
                this.WriteUTF8ResourceString(__w, 123562, 671, true);
                __w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(__w, 124233, 1101, true);
                __w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(__w, 125334, 1766, true);
                __w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(__w, 127100, 7530, true);
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("images/warning.gif'/> An inactive agent is selected</span>\";\r\n            $(this).after(inactiveAgentMsg);\r\n        }else {\r\n            $(\"#inactiveAgentWarning\").remove();\r\n        }\r\n    });\r\n\r\n</script>\r\n\r\n    ");
                // Controls[6] is the edit-rule form, whose render method queries once per action
                // and task row.
                parameterContainer.Controls[6].RenderControl(__w);
                __w.Write("\r\n\r\n");
                return;
            }
            if ((((this.IsPostBack != true) 
                        && (this.Request["action"] == "addautomaticclose")) == true)) {
                this.WriteUTF8ResourceString(__w, 134630, 1610, true);
                __w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(__w, 136240, 894, true);
                __w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(__w, 137134, 628, true);
                __w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(__w, 137762, 3154, true);
                parameterContainer.Controls[7].RenderControl(__w);
                __w.Write("\r\n");
                return;
            }
            if ((((this.IsPostBack != true) 
                        && (this.Request["action"] == "alterautoclosetypes")) == true)) {
                __w.Write("\r\n<script type=\"text/javascript\">\r\n    $(document).ready(function () {\r\n        fillStates();\r\n    });\r\n\r\n    function fillStates() {\r\n        $.get('");
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=acunfilledstates&origid=");
                __w.Write(System.Web.HttpUtility.HtmlEncode(this.Request["id"]));
                this.WriteUTF8ResourceString(__w, 140916, 817, true);
                __w.Write(GARTATRO.General.PathPrefix());
                __w.Write("configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=actypesnotinstate&stateid=' + $('#shownstates').val() + '&origid=");
                __w.Write(System.Web.HttpUtility.HtmlEncode(this.Request["id"]));
                this.WriteUTF8ResourceString(__w, 141733, 515, true);
                __w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(__w, 142248, 1687, true);
                parameterContainer.Controls[8].RenderControl(__w);
                // The last branch has no return because nothing follows it.
                __w.Write("\r\n");
            }
        }
        
        /// <summary>
        ///Class constructor
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public configuration_helpdeskemail_helpdeskemailactions_aspx() {
            string[] dependencies;
            // Sets the virtual path on every instance. The shared string resource and dependency
            // list are loaded only while __initialized is still false.
            this.AppRelativeVirtualPath = "~/configuration/HelpdeskEmail/HelpdeskEmailActions.aspx";
            if ((global::ASP.configuration_helpdeskemail_helpdeskemailactions_aspx.@__initialized == false)) {
                // Reads the page's string resource once and keeps it in a static field, so every
                // later instance points at the same data.
                global::ASP.configuration_helpdeskemail_helpdeskemailactions_aspx.@__stringResource = this.ReadStringResource();
                dependencies = new string[2];
                dependencies[0] = "~/configuration/HelpdeskEmail/HelpdeskEmailActions.aspx";
                dependencies[1] = "~/configuration/HelpdeskEmail/HelpdeskEmailActions.aspx.cs";
                // Wraps the paths of the .aspx file and its .cs file so FrameworkInitialize can
                // attach them to each instance.
                global::ASP.configuration_helpdeskemail_helpdeskemailactions_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.configuration_helpdeskemail_helpdeskemailactions_aspx.@__initialized = true;
            }
            // Set on every instance. HttpServerUtility.ScriptTimeout is measured in seconds.
            this.Server.ScriptTimeout = 30000000;
        }
        
        /// <summary>
        ///FrameworkInitialize method
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // The resource pointer must be set before __BuildControlTree, because the auto-close
            // form builder already calls CreateResourceBasedLiteralControl, and rendering later
            // reads the same resource.
            this.SetStringResourcePointer(global::ASP.configuration_helpdeskemail_helpdeskemailactions_aspx.@__stringResource, 0);
            // Builds the nine forms and installs the page's render delegate.
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.configuration_helpdeskemail_helpdeskemailactions_aspx.@__fileDependencies);
        }
        
        /// <summary>
        ///GetTypeHashCode method
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Returns a fixed constant that does not depend on the instance.
            return -344429067;
        }
        
        /// <summary>
        ///ProcessRequest method
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Hands the request to Page.ProcessRequest, which runs the page life cycle, including
            // FrameworkInitialize and rendering.
            base.ProcessRequest(context);
        }
    }
}
