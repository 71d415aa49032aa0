/*
 * Builds and renders the helpdesk popup dialogs that one request can ask for through its action
 * value: saving a custom ticket filter, first-run mail account setup, adding a task, choosing a
 * parent when merging tickets, and the ticket browser used by the merge and selectticketforevent
 * actions. The constructor loads a static string resource and a file dependency list once, and all
 * later instances share them. FrameworkInitialize then points the page at that resource and builds
 * a tree of five forms, each drawn by its own render delegate. At render time the page-level
 * delegate picks one branch by action. That branch writes the dialog's script, renders the
 * matching form through parameterContainer.Controls by position, and returns, so the order in
 * which forms and fields are added fixes those positions.
 */
namespace ASP {
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Web;
    
    
    /// <summary>
    /// Page class that fills the form and field members it inherits from helpdesk_HelpdeskActions2
    /// (customticketsfilterfrm, SMTPserver, password and the rest). Through IHttpHandler it serves
    /// requests directly in ProcessRequest, and all of its visible output comes from the render
    /// delegates below.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class helpdesk_helpdeskactions2_aspx : global::helpdesk_HelpdeskActions2, System.Web.IHttpHandler {
        
        /// <summary>
        /// Turns true after the first instance has read the string resource and built the
        /// dependency list. Because it is static, every later instance in the same application
        /// domain skips that work and reuses the two fields below.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the page's string resource as returned by ReadStringResource. FrameworkInitialize
        /// hands it to SetStringResourcePointer, and every WriteUTF8ResourceString call in the
        /// render methods copies a slice of it, chosen by offset and length, into the output.
        /// </summary>
        private static object @__stringResource;
        
        /// <summary>
        /// Wrapped list holding the markup file and its code-behind. FrameworkInitialize registers
        /// it with AddWrappedFileDependencies, so the runtime ties this page to changes in either
        /// file.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// Sets the app-relative path for every instance. The first instance to be constructed also
        /// loads the shared resource and dependency list into the static fields. The constructor
        /// then raises the script timeout.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public helpdesk_helpdeskactions2_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/helpdesk/HelpdeskActions2.aspx";
            // The static fields are filled only while the flag is false. Once it is true, the
            // resource and dependency array are reused as they stand.
            if ((global::ASP.helpdesk_helpdeskactions2_aspx.@__initialized == false)) {
                global::ASP.helpdesk_helpdeskactions2_aspx.@__stringResource = this.ReadStringResource();
                // Exactly two dependencies, the .aspx markup and its .aspx.cs code-behind. They
                // are wrapped once here and added to each instance in FrameworkInitialize.
                dependencies = new string[2];
                dependencies[0] = "~/helpdesk/HelpdeskActions2.aspx";
                dependencies[1] = "~/helpdesk/HelpdeskActions2.aspx.cs";
                global::ASP.helpdesk_helpdeskactions2_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // The flag is set only after both static fields have values, so the flag never
                // turns true while either field is still unset.
                global::ASP.helpdesk_helpdeskactions2_aspx.@__initialized = true;
            }
            // ScriptTimeout is measured in seconds, so 30000000 comes to roughly 347 days
            // (30000000 / 86400). The render methods below run their database queries inline while
            // writing output, and this value gives them a practically unlimited allowance.
            this.Server.ScriptTimeout = 30000000;
        }
        
        /// <summary>
        /// Creates the custom-filter form, stores it in the inherited customticketsfilterfrm field
        /// and sets __Rendercustomticketsfilterfrm as its body. The form gets no child controls, so
        /// every field inside it is plain HTML written by that delegate. It is Controls[0] of the
        /// page.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlcustomticketsfilterfrm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.customticketsfilterfrm = @__ctrl;
            @__ctrl.ID = "customticketsfilterfrm";
            @__ctrl.Method = "post";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            // Uses multipart/form-data like hdfirstrunfrm, frmaddtask and frmmergetickets. Only
            // mergefrm sets neither a method nor an encoding.
            @__ctrl.Enctype = "multipart/form-data";
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Rendercustomticketsfilterfrm));
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the save-filter dialog body. It consists of a drop-down of the current user's
        /// saved filters to overwrite, which starts with a value 0 'None' choice, and a required
        /// title input. The labels pass through Tr.Do for translation.
        /// </summary>
        private void @__Rendercustomticketsfilterfrm(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n        ");
            // Only filters whose userid equals the current user's UserID are listed, sorted by
            // title. The id goes in as parameter @p1 rather than into the SQL text. An empty
            // result leaves only the 'None' option, so saving then creates a new filter rather
            // than overwriting one.
            DataTable filterdata = GARTATRO.DB.ExecuteDataset("SELECT filterid, title FROM htblcustomticketfilters WHERE userid = @p1 ORDER BY title", GARTATRO.DB.NewDBParameter("@p1", GARTATRO.User.Current().UserID));
            @__w.Write("\r\n        <table>\r\n            <tr>\r\n                <td>\r\n                    <label for=\"title\">\r\n                        ");
            @__w.Write(GARTATRO.Tr.Do("Overwrite existing filter"));
            @__w.Write(":</label>\r\n                </td>\r\n                <td>\r\n                    <select id=\"overwritefilter\" name=\"overwritefilter\">\r\n                        <option value=\"0\">\r\n                            ");
            @__w.Write(GARTATRO.Tr.Do("None"));
            @__w.Write("</option>\r\n                        ");
            // Adds one option per saved filter, in title order. The option value is the filterid
            // and the text is the title.
            foreach (DataRow filterrow in filterdata.Rows)
            {
                @__w.Write("\r\n                        <option value=\"");
                @__w.Write(filterrow["filterid"]);
                @__w.Write("\">");
                // Titles are trimmed of surrounding whitespace and then HTML-encoded, so a stored
                // title of '  Open  ' is shown as 'Open'.
                @__w.Write(HttpUtility.HtmlEncode(filterrow["title"].ToString().Trim()));
                @__w.Write("</option>\r\n                        ");
            }
            @__w.Write("\r\n                    </select>\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n                <td>\r\n                    <label for=\"title\">\r\n                        ");
            @__w.Write(GARTATRO.Tr.Do("Title"));
            @__w.Write(":</label>\r\n                </td>\r\n                <td>\r\n                    <input type=\"text\" name=\"title\" id=\"title\" class=\"required\" style=\"width: 309px;\" />\r\n                </td>\r\n            </tr>\r\n        </table>\r\n    ");
        }
        
        /// <summary>
        /// Outgoing mail server field. It is the first child added to hdfirstrunfrm, so
        /// __Renderhdfirstrunfrm draws it as Controls[0].
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox @__BuildControlSMTPserver() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.SMTPserver = @__ctrl;
            // The style sheet theme skin is applied before any other property is set. As a result,
            // the ID, CSS class, width and text set after it take precedence over whatever the
            // skin supplies. Every field builder in this class follows the same order.
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "SMTPserver";
            @__ctrl.CssClass = "required";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width: 240px");
            return @__ctrl;
        }
        
        /// <summary>
        /// Outgoing port field, the second child of hdfirstrunfrm (Controls[1]). It carries
        /// 'digits' as well as 'required' in its class list, a fixed 30px width and a small left
        /// margin.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox @__BuildControlSMTPport() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.SMTPport = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "SMTPport";
            @__ctrl.CssClass = "digits required";
            @__ctrl.Width = new System.Web.UI.WebControls.Unit(30D, System.Web.UI.WebControls.UnitType.Pixel);
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "margin-left: 5px;");
            // Prefilled with 25, the standard SMTP port, so a server on the default port needs no
            // edit.
            @__ctrl.Text = "25";
            return @__ctrl;
        }
        
        /// <summary>
        /// Incoming mail server field, Controls[2] of hdfirstrunfrm. It is drawn under the
        /// 'Incoming mail server' label, next to serverport.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox @__BuildControlmailserver() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.mailserver = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "mailserver";
            @__ctrl.CssClass = "required";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width: 240px");
            return @__ctrl;
        }
        
        /// <summary>
        /// Incoming port field, Controls[3] of hdfirstrunfrm. Like SMTPport it is marked digits and
        /// required and sits 5px to the right of its server box.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox @__BuildControlserverport() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.serverport = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "serverport";
            @__ctrl.CssClass = "digits required";
            @__ctrl.Width = new System.Web.UI.WebControls.Unit(30D, System.Web.UI.WebControls.UnitType.Pixel);
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "margin-left: 5px;");
            // Prefilled with 110, the standard POP3 port.
            @__ctrl.Text = "110";
            return @__ctrl;
        }
        
        /// <summary>
        /// Mail address field, Controls[4] of hdfirstrunfrm. It is drawn under the 'E-mail address'
        /// label, right before the resource slice at offset 2962.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox @__BuildControladdress() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.address = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "address";
            @__ctrl.CssClass = "required";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width: 240px");
            return @__ctrl;
        }
        
        /// <summary>
        /// Display name field, Controls[5] of hdfirstrunfrm. It is drawn between the resource
        /// slices at 2962 and 3547.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox @__BuildControldisplayname() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.displayname = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "displayname";
            @__ctrl.CssClass = "required";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width: 240px");
            return @__ctrl;
        }
        
        /// <summary>
        /// Folder field, Controls[6] of hdfirstrunfrm, prefilled with 'Inbox'.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox @__BuildControlinboxfolders() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.inboxfolders = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "inboxfolders";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("name", "inboxfolders");
            @__ctrl.CssClass = "required";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width: 240px");
            @__ctrl.Text = "Inbox";
            return @__ctrl;
        }
        
        /// <summary>
        /// Archive folder field, Controls[7] of hdfirstrunfrm, prefilled with 'Helpdesk_archive'.
        /// It is drawn under the 'Archive folder' label.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox @__BuildControlarchivefolder() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.archivefolder = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "archivefolder";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("name", "archivefolder");
            @__ctrl.CssClass = "required";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width: 240px");
            @__ctrl.Text = "Helpdesk_archive";
            return @__ctrl;
        }
        
        /// <summary>
        /// Ignored folder field, Controls[8] of hdfirstrunfrm, prefilled with 'Helpdesk_ignore'. It
        /// is drawn under the 'Ignored folder' label.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox @__BuildControlignoredfolder() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.ignoredfolder = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "ignoredfolder";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("name", "ignoredfolder");
            @__ctrl.CssClass = "required";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width: 240px");
            @__ctrl.Text = "Helpdesk_ignore";
            return @__ctrl;
        }
        
        /// <summary>
        /// SSL checkbox, Controls[9] of hdfirstrunfrm. It starts unchecked, and its label comes
        /// from Text rather than from a separate label element.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.CheckBox @__BuildControlssl() {
            System.Web.UI.WebControls.CheckBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.CheckBox();
            this.ssl = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "ssl";
            @__ctrl.Text = "Use SSL connection";
            return @__ctrl;
        }
        
        /// <summary>
        /// Authentication checkbox, Controls[10] of hdfirstrunfrm.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.CheckBox @__BuildControlauthentication() {
            System.Web.UI.WebControls.CheckBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.CheckBox();
            this.authentication = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "authentication";
            @__ctrl.Text = "Server requires authentication";
            // Starts checked, so the username and password fields below apply unless the user
            // clears it.
            @__ctrl.Checked = true;
            return @__ctrl;
        }
        
        /// <summary>
        /// Account user name field, Controls[11] of hdfirstrunfrm. It is required but has no width
        /// style, unlike the other text boxes.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox @__BuildControlusername() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.username = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "username";
            @__ctrl.CssClass = "required";
            return @__ctrl;
        }
        
        /// <summary>
        /// Account password field, Controls[12] of hdfirstrunfrm, the last child added.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox @__BuildControlpassword() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.password = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            // In Password mode the TextBox does not write its Text back into the rendered markup,
            // so a re-rendered form shows the box empty.
            @__ctrl.TextMode = System.Web.UI.WebControls.TextBoxMode.Password;
            @__ctrl.ID = "password";
            @__ctrl.CssClass = "required";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("autocomplete", "off");
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the first-run form, fixed at 500px wide, and adds thirteen mail settings
        /// controls as its children in a fixed order. __Renderhdfirstrunfrm reaches each one only
        /// by its position, so inserting, removing or moving a call here shifts every index that
        /// method uses. The form itself is Controls[1] of the page.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlhdfirstrunfrm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.hdfirstrunfrm = @__ctrl;
            @__ctrl.ID = "hdfirstrunfrm";
            @__ctrl.Method = "post";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            @__ctrl.Enctype = "multipart/form-data";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width: 500px;");
            System.Web.UI.WebControls.TextBox @__ctrl1;
            @__ctrl1 = this.@__BuildControlSMTPserver();
            // Children join the form's Controls collection through
            // IParserAccessor.AddParsedSubObject, in call order. Because the body is a render
            // delegate, no literal text sits between them, which keeps the positions 0 to 12
            // exact.
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            global::System.Web.UI.WebControls.TextBox @__ctrl2;
            @__ctrl2 = this.@__BuildControlSMTPport();
            @__parser.AddParsedSubObject(@__ctrl2);
            global::System.Web.UI.WebControls.TextBox @__ctrl3;
            @__ctrl3 = this.@__BuildControlmailserver();
            @__parser.AddParsedSubObject(@__ctrl3);
            global::System.Web.UI.WebControls.TextBox @__ctrl4;
            @__ctrl4 = this.@__BuildControlserverport();
            @__parser.AddParsedSubObject(@__ctrl4);
            global::System.Web.UI.WebControls.TextBox @__ctrl5;
            @__ctrl5 = this.@__BuildControladdress();
            @__parser.AddParsedSubObject(@__ctrl5);
            global::System.Web.UI.WebControls.TextBox @__ctrl6;
            @__ctrl6 = this.@__BuildControldisplayname();
            @__parser.AddParsedSubObject(@__ctrl6);
            global::System.Web.UI.WebControls.TextBox @__ctrl7;
            @__ctrl7 = this.@__BuildControlinboxfolders();
            @__parser.AddParsedSubObject(@__ctrl7);
            global::System.Web.UI.WebControls.TextBox @__ctrl8;
            @__ctrl8 = this.@__BuildControlarchivefolder();
            @__parser.AddParsedSubObject(@__ctrl8);
            global::System.Web.UI.WebControls.TextBox @__ctrl9;
            @__ctrl9 = this.@__BuildControlignoredfolder();
            @__parser.AddParsedSubObject(@__ctrl9);
            global::System.Web.UI.WebControls.CheckBox @__ctrl10;
            @__ctrl10 = this.@__BuildControlssl();
            @__parser.AddParsedSubObject(@__ctrl10);
            global::System.Web.UI.WebControls.CheckBox @__ctrl11;
            @__ctrl11 = this.@__BuildControlauthentication();
            @__parser.AddParsedSubObject(@__ctrl11);
            global::System.Web.UI.WebControls.TextBox @__ctrl12;
            @__ctrl12 = this.@__BuildControlusername();
            @__parser.AddParsedSubObject(@__ctrl12);
            global::System.Web.UI.WebControls.TextBox @__ctrl13;
            @__ctrl13 = this.@__BuildControlpassword();
            @__parser.AddParsedSubObject(@__ctrl13);
            // With a render delegate set, the form's children are not drawn automatically. Each
            // one appears only where __Renderhdfirstrunfrm calls RenderControl on it.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Renderhdfirstrunfrm));
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the first-run setup body. It may show a notice that setup was already done,
        /// always writes the hidden dsend flags, and adds a mail server picker only when more than
        /// one server row exists. The mail account fields are drawn only while no e-mail account is
        /// stored.
        /// </summary>
        private void @__Renderhdfirstrunfrm(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n    ");
            // Fetches at most one agent that is linked to a user (userid > 0). Only whether a row
            // comes back matters here.
            DataTable colagents = GARTATRO.DB.ExecuteDataset("SELECT TOP 1 agentid FROM htblagents WHERE userid > 0");
            // Reads every stored mail account id. Only the row count is used, both for the notice
            // below and for the 'y' flag in dsend.
            DataTable existingaccounts = GARTATRO.DB.ExecuteDataset("SELECT accountid FROM htblemailaccounts");

            // The notice needs both a stored account and a linked agent. This branch does not
            // return, so the hidden field, server picker and any further markup are still written
            // after it.
            if (existingaccounts.Rows.Count > 0 && colagents.Rows.Count > 0)
            {
                @__w.Write("\r\n    <p>\r\n        Helpdesk firstrun setup has already been performed.</p>\r\n    ");
            }
            // dsend carries two flags as letters. 'x' means the current user is not an agent, and
            // 'y' means no e-mail account exists. A non-agent on a fresh install gets 'xy', and an
            // agent with an account already set up gets an empty value.
            @__w.Write("\r\n    <input type=\"hidden\" id=\"dsend\" name=\"dsend\" value=\"");
            if (!GARTATRO.User.Current().IsAgent()) { @__w.Write("x"); }
            if (existingaccounts.Rows.Count == 0) { @__w.Write("y"); }
            @__w.Write("\" />\r\n    ");
            // The server list comes from tsysASServers. With zero or one row no picker is written
            // at all, and with two or more each server becomes an option.
            DataTable servers = GARTATRO.DB.ExecuteDataset("SELECT Servername, mailserver FROM tsysASServers");
            if (servers.Rows.Count > 1)
            {
                // The resource slice at offset 0 (length 694) opens the picker markup. The option
                // loop and the closing '</select>' written after it complete that markup.
                this.WriteUTF8ResourceString(@__w, 0, 694, true);
                foreach (DataRow drserver in servers.Rows)
                {
                    @__w.Write("\r\n                            <option value=\"");
                    // The server name is HTML-encoded and serves as both the option value and its
                    // visible text.
                    @__w.Write(HttpUtility.HtmlEncode(drserver["Servername"]));
                    @__w.Write("\" ");
                    // The server whose mailserver column is true gets preselected. The column is
                    // cast straight to bool, so a DBNull in it would make the cast throw. When no
                    // row is flagged, the browser shows the first option the picker contains.
                    if ((bool)drserver["mailserver"]) { @__w.Write("selected=\"selected\""); }
                    @__w.Write(">");
                    @__w.Write(HttpUtility.HtmlEncode(drserver["Servername"]));
                    @__w.Write("</option>\r\n                        ");
                }
                @__w.Write("\r\n                    </select>\r\n                </td>\r\n            </tr>\r\n        </table>\r\n        <br />\r\n    ");
            }
            // Counts accounts with the same query used for existingaccounts above. Only while none
            // are stored is the account settings block written. Once an account exists, the
            // thirteen child controls are still built but are never drawn.
            if (GARTATRO.DB.ExecuteDataset("SELECT accountid FROM htblemailaccounts").Rows.Count == 0)
            {
                // From here the output alternates between resource slices, image paths and child
                // controls. Each slice begins where the previous one ended (694 + 870 = 1564, then
                // 1564 + 946 = 2510, and so on up to 4708 + 295 = 5003), so the offsets form one
                // unbroken run through the resource.
                this.WriteUTF8ResourceString(@__w, 694, 870, true);
                // PathPrefix is written in front of each image path on this page, here for the
                // configuration, Gmail, Outlook.com and warning icons.
                @__w.Write(GARTATRO.General.PathPrefix());
                @__w.Write("images/spanner_email.png\" align=\"absbottom\"\r\n                width=\"16\" height=\"16\" />&nbsp;Select standard configuration</a> &nbsp;<a id=\"testemailaccount\"\r\n                    href=\"#\" class=\"btn\"><img src=\"");
                @__w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(@__w, 1564, 946, true);
                @__w.Write(GARTATRO.General.PathPrefix());
                @__w.Write("images/gmail.png\" align=\"absbottom\" width=\"16\" height=\"16\" />&nbsp;Gmail</li>\r\n                    <li data-id=\"2\"><img alt=\"\" src=\"");
                @__w.Write(GARTATRO.General.PathPrefix());
                @__w.Write("images/outlook-icon.png\" align=\"absbottom\" width=\"16\" height=\"16\" />&nbsp;Outlook.com</li>\r\n                    <li data-id=\"3\"><img alt=\"\" src=\"");
                @__w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(@__w, 2510, 452, true);
                // Controls[0] and Controls[1] are SMTPserver and SMTPport, in the order
                // __BuildControlhdfirstrunfrm added them.
                parameterContainer.Controls[0].RenderControl(@__w);
                @__w.Write("\r\n                    ");
                parameterContainer.Controls[1].RenderControl(@__w);
                @__w.Write("\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n                <td>\r\n                    <label>\r\n                        Incoming mail server:</label>\r\n                </td>\r\n                <td>\r\n                    ");
                // Controls[2] and Controls[3] are mailserver and serverport, drawn side by side in
                // the incoming server row.
                parameterContainer.Controls[2].RenderControl(@__w);
                @__w.Write("\r\n                    ");
                parameterContainer.Controls[3].RenderControl(@__w);
                @__w.Write("\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n                <td>\r\n                    <label>\r\n                        E-mail address:&nbsp;</label>\r\n                </td>\r\n                <td>\r\n                    ");
                // Controls[4] is address. displayname (Controls[5]) and inboxfolders (Controls[6])
                // each follow a resource slice holding their row markup.
                parameterContainer.Controls[4].RenderControl(@__w);
                this.WriteUTF8ResourceString(@__w, 2962, 585, true);
                parameterContainer.Controls[5].RenderControl(@__w);
                this.WriteUTF8ResourceString(@__w, 3547, 461, true);
                parameterContainer.Controls[6].RenderControl(@__w);
                @__w.Write("\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n                <td>\r\n                    <label>\r\n                        Archive folder:&nbsp;</label>\r\n                </td>\r\n                <td>\r\n                    ");
                // Controls[7] is archivefolder.
                parameterContainer.Controls[7].RenderControl(@__w);
                @__w.Write("\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n                <td>\r\n                    <label>\r\n                        Ignored folder:&nbsp;</label>\r\n                </td>\r\n                <td>\r\n                    ");
                // Controls[8] is ignoredfolder.
                parameterContainer.Controls[8].RenderControl(@__w);
                @__w.Write("\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n                <td>\r\n                </td>\r\n                <td>\r\n                    ");
                // Controls[9] is the SSL checkbox, in a row with an empty label cell.
                parameterContainer.Controls[9].RenderControl(@__w);
                @__w.Write("\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n                <td>\r\n                </td>\r\n                <td>\r\n                    ");
                // Controls[10] is the authentication checkbox. After it come username
                // (Controls[11]) and password (Controls[12]), each preceded by its own resource
                // slice.
                parameterContainer.Controls[10].RenderControl(@__w);
                this.WriteUTF8ResourceString(@__w, 4008, 418, true);
                parameterContainer.Controls[11].RenderControl(@__w);
                this.WriteUTF8ResourceString(@__w, 4426, 282, true);
                parameterContainer.Controls[12].RenderControl(@__w);
                this.WriteUTF8ResourceString(@__w, 4708, 295, true);
                // The block closes with a warning icon and text asking that this mail account not
                // be used for other purposes.
                @__w.Write(GARTATRO.General.PathPrefix());
                @__w.Write("images/warning.gif\"/>Do\r\n            not use this E-mail account for other purposes.</span>\r\n        <br />\r\n        <br />\r\n    </div>\r\n    ");
            }
        }
        
        /// <summary>
        /// Creates the add-task form. Like the filter form it has no child controls, so
        /// __Renderfrmaddtask writes every field as raw HTML. It is Controls[2] of the page.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlfrmaddtask() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.frmaddtask = @__ctrl;
            @__ctrl.ID = "frmaddtask";
            @__ctrl.Method = "post";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            @__ctrl.Enctype = "multipart/form-data";
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Renderfrmaddtask));
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the add-task body. This includes a title and description prefilled from the
        /// ticket named by tid, an agent multiselect grouped by team, quick duration buttons and
        /// start and end date and time fields. A reminder picker, an event type picker and a new
        /// ticket state picker follow.
        /// </summary>
        private void @__Renderfrmaddtask(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n");
            // Without tid the subject is an empty string. Otherwise it is read from htblticket
            // with tid passed as parameter @p1 and converted with ToString.
            string subject = Request["tid"] == null ? "" : GARTATRO.DB.ExecuteScalar("SELECT subject FROM htblticket WHERE ticketid = @p1", GARTATRO.DB.NewDBParameter("@p1", Request["tid"])).ToString();
            @__w.Write("\r\n    <table width=\"100%\">\r\n        <tr>\r\n            <td valign=\"top\">\r\n                <label for=\"title\">\r\n                    ");
            @__w.Write(GARTATRO.Tr.Do("Title"));
            @__w.Write(":</label>\r\n            </td>\r\n            <td>\r\n                <input name=\"title\" type=\"text\" style=\"width: 478px;\" class=\"required stylish\" value=\"");
            // The title prefill is '#' + tid + ': ' + subject, with the subject cut to its first
            // 20 characters plus '...' when it is longer. For tid 42 and the 29-character subject
            // 'Printer on floor three jammed' it becomes '#42: Printer on floor thr...'. Without
            // tid the field starts empty.
            @__w.Write(HttpUtility.HtmlEncode(Request["tid"] == null ? "" : "#" + Request["tid"] + ": " + (subject.Length > 20 ? subject.Substring(0, 20) + "..." : subject)));
            @__w.Write("\" />\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td valign=\"top\">\r\n                <label for=\"description\">\r\n                    ");
            @__w.Write(GARTATRO.Tr.Do("Description"));
            @__w.Write(":</label>\r\n            </td>\r\n            <td>\r\n                <textarea name=\"description\" rows=\"5\" cols=\"36\" class=\"stylish\" style=\"width: 478px\">");
            // The description gets the whole subject, uncut and HTML-encoded, so the text
            // shortened in the title is still available here.
            @__w.Write(HttpUtility.HtmlEncode(subject));
            @__w.Write("</textarea>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td valign=\"top\">\r\n                <label for=\"agent\">\r\n                    ");
            @__w.Write(GARTATRO.Tr.Do("Agents"));
            @__w.Write(":</label>\r\n            </td>\r\n            <td>\r\n                <div style=\"width: 500px\">   \r\n                    ");
            // Agent assigned to the ticket, or null when no tid is given.
            var dbAgentID = Request["tid"] == null ? null : GARTATRO.DB.ExecuteScalar("SELECT agentid FROM htblticket WHERE ticketid = @p1", GARTATRO.DB.NewDBParameter("@p1", Request["tid"]));
            // Null (no tid or no matching row) and DBNull (ticket unassigned) both map to 0.
            // Below, 0 means 'preselect the current user instead'.
            var ticketAgentID = dbAgentID != null && dbAgentID != DBNull.Value ? (int)dbAgentID : 0;
            
            // Returns one row per distinct agent and team pairing, ordered by name and then
            // agentid. An agent in two teams therefore appears twice, once in each team's group.
            DataTable agents = GARTATRO.DB.ExecuteDataset(@"SELECT * FROM (SELECT DISTINCT htblusers.name, htblagents.agentid, htblteams.teamname, htblteams.teamid FROM htblagents INNER JOIN 
                                                                                htblusers ON htblusers.userid = htblagents.userid 
                                                                                INNER JOIN htblagentteam ON htblagentteam.agentid = htblagents.agentid 
                                                                                JOIN htblteams ON htblteams.teamid = htblagentteam.teamid) as results
                                                                                ORDER BY results.name, results.agentid", 
                                                                                GARTATRO.DB.NewDBParameter("@p1", GARTATRO.User.Current().AgentID));
            // Ensures at most one option is marked selected, even when the wanted agent appears
            // under several teams. The first match in team order wins.
            bool set = false;
            @__w.Write("\r\n                    <select id=\"agentid\" name=\"agents\" class=\"multiselect\" multiple=\"multiple\">\r\n                        ");
            // Groups follow the order of the cloned cached teams. A team with no agent rows still
            // gets an empty optgroup.
            foreach(var team in GARTATRO.Controllers.TeamController.GetClonedCachedTeams().Values)
            {
                @__w.Write("\r\n                                <optgroup label=\"");
                // The group label is the team's translated name, fetched from the cache by TeamID
                // converted to a string. The label colour comes from the team's Color.
                @__w.Write(HttpUtility.HtmlEncode(GARTATRO.Controllers.CacheController.GetItemFromCache(GARTATRO.Enums.CacheItem.Team, GARTATRO.Enums.TranslationAttribute.Name, team.TeamID.ToString())));
                @__w.Write("\" style=\"color: ");
                @__w.Write(HttpUtility.HtmlEncode(team.Color));
                @__w.Write("\">\r\n                                    ");
                // Keeps only the agent rows whose teamid, cast to int, equals this team's TeamID.
                // Within the group they keep the query's name order.
                foreach(var row in agents.AsEnumerable().Where(row => (int)row["teamid"] == team.TeamID).ToList())
                {
                    @__w.Write("\r\n                                        <option \r\n                                            ");
                    // The ticket's assigned agent is chosen first. Only when the ticket has no
                    // agent (ticketAgentID 0) is the current user's own agent preselected,
                    // compared as strings. When the ticket names an agent absent from these rows,
                    // no option is preselected.
                    if(!set && ticketAgentID == (int)row["agentid"])
                    {
                        set = true;
                        @__w.Write(" \r\n                                                selected=\"selected\"\r\n                                            ");
                    }
                    else if (ticketAgentID == 0 && !set && GARTATRO.User.Current().AgentID.ToString() == row["agentid"].ToString())
                    {
                        set = true;
                        @__w.Write(" \r\n                                                selected=\"selected\"\r\n                                            ");
                    }
                    @__w.Write(" \r\n                                            value=\"");
                    // The option value joins agent and team as 'agentid;teamid', for example
                    // '7;3'. The same agent listed under two teams thus gets two distinct values.
                    @__w.Write(HttpUtility.HtmlEncode(row["agentid"]));
                    @__w.Write(";");
                    @__w.Write(HttpUtility.HtmlEncode(row["teamid"]));
                    @__w.Write("\">\r\n                                            ");
                    @__w.Write(HttpUtility.HtmlEncode(row["name"]));
                    @__w.Write("\r\n                                        </option>\r\n                                    ");
                }
                @__w.Write("\r\n                              </optgroup>\r\n                            ");
            }
            // The resource slice at 5003 (length 298) sits between the agent list and the quick
            // duration buttons. Its offset is exactly where the last first-run slice ended.
            this.WriteUTF8ResourceString(@__w, 5003, 298, true);
            @__w.Write(GARTATRO.Tr.Do("One day"));
            // data-min values are minutes: 2880 = 2 × 1440 for two days, 10080 = 7 × 1440 for one
            // week and 20160 for two weeks. '1m' and '2m' are not numbers and stand beside the
            // 'One month' and 'Two months' labels.
            @__w.Write("</a> <a href=\"#\" class=\"btn\" data-min=\"2880\" style=\"width: 230px;margin-top: 5px;\">\r\n                        &#43;\r\n                        ");
            @__w.Write(GARTATRO.Tr.Do("Two days"));
            @__w.Write("\r\n                </a>\r\n                <br />\r\n                <a href=\"#\" class=\"btn\" style=\"margin-top: 3px; width: 230px;margin-top: 5px;\" data-min=\"10080\">&#43;\r\n                    ");
            @__w.Write(GARTATRO.Tr.Do("One week"));
            @__w.Write("</a> <a href=\"#\" class=\"btn\" style=\"margin-top: 3px; width: 230px;margin-top: 5px;\"data-min=\"20160\">\r\n                    &#43;\r\n                        ");
            @__w.Write(GARTATRO.Tr.Do("Two weeks"));
            @__w.Write("\r\n                </a>\r\n                <br />\r\n                <a href=\"#\" class=\"btn\" style=\"margin-top: 3px; width: 230px;margin-top: 5px;\" data-min=\"1m\">&#43;\r\n                    ");
            @__w.Write(GARTATRO.Tr.Do("One month"));
            @__w.Write("</a> <a href=\"#\" class=\"btn\" style=\"margin-top: 3px; width: 230px;margin-top: 5px;\" data-min=\"2m\">\r\n                    &#43; ");
            @__w.Write(GARTATRO.Tr.Do("Two months"));
            this.WriteUTF8ResourceString(@__w, 5301, 435, true);
            @__w.Write(GARTATRO.Tr.Do("All day"));
            @__w.Write("</label>\r\n                        </td>\r\n                    </tr>\r\n                </table>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td valign=\"top\">\r\n                <label for=\"date\" style=\"margin-top: -6px;\">\r\n                    ");
            @__w.Write(GARTATRO.Tr.Do("Start"));
            @__w.Write(":</label>\r\n            </td>\r\n            <td>\r\n                <input class=\"datepicker required stylish\" style=\"width: 100px;\" type=\"text\" id=\"date\" value=\"");
            // Start and end dates both default to today in the user's DateFormat, and each value
            // is HTML-encoded before it goes into the attribute.
            @__w.Write(HttpUtility.HtmlEncode(DateTime.Now.ToString(GARTATRO.User.Current().DateFormat)));
            @__w.Write("\" name=\"date\" />\r\n                &nbsp;\r\n                <input style=\"width: 100px;\" id=\"txtStart\" name=\"txtStart\" class=\"time required stylish\" value=\"");
            // Times use the fixed 24-hour 'HH:mm' pattern. At 14:05 the start shows 14:05 and the
            // end below shows 15:05, one hour later.
            @__w.Write(HttpUtility.HtmlEncode(DateTime.Now.ToString("HH:mm")));
            @__w.Write("\" />\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td valign=\"top\">\r\n                <label for=\"enddate\" style=\"margin-top: -6px;\">\r\n                    ");
            @__w.Write(GARTATRO.Tr.Do("End"));
            @__w.Write(":</label>\r\n            </td>\r\n            <td>\r\n                <input class=\"datepicker required stylish\" style=\"width: 100px;\" type=\"text\" id=\"enddate\" value=\"");
            @__w.Write(HttpUtility.HtmlEncode(DateTime.Now.ToString(GARTATRO.User.Current().DateFormat)));
            @__w.Write("\" name=\"enddate\" />\r\n                &nbsp;\r\n                <input style=\"width: 100px;\" id=\"txtEnd\" name=\"txtEnd\" class=\"time required stylish\" value=\"");
            @__w.Write(HttpUtility.HtmlEncode(DateTime.Now.AddHours(1).ToString("HH:mm")));
            @__w.Write("\" />\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n        <td>\r\n            <label for=\"reminder\" style=\"margin-top: -6px;\">\r\n                ");
            @__w.Write(GARTATRO.Tr.Do("Reminder"));
            // Reminder option values are minutes. -1 is 'None' and 15 is preselected. Options are
            // grouped by unit: minutes, hours, longer hour spans, days and weeks.
            @__w.Write(":</label>\r\n        </td>\r\n        <td>\r\n            <select id=\"reminder\" name=\"reminder\" class=\"selectp selectWidth\">\r\n                <optgroup label=\"\" style=\"color: #cccccc;\">\r\n                    <option value=\"-1\">");
            @__w.Write(GARTATRO.Tr.Do("None"));
            @__w.Write("</option>\r\n                </optgroup>\r\n                <optgroup label=\"\" style=\"color: #cccccc;\">\r\n                    <option value=\"0\">0 ");
            @__w.Write(GARTATRO.Tr.Do("minutes"));
            @__w.Write("</option>\r\n                    <option value=\"5\">5 ");
            @__w.Write(GARTATRO.Tr.Do("minutes"));
            @__w.Write("</option>\r\n                    <option value=\"10\">10 ");
            @__w.Write(GARTATRO.Tr.Do("minutes"));
            @__w.Write("</option>\r\n                    <option value=\"15\" selected=\"selected\">15 ");
            @__w.Write(GARTATRO.Tr.Do("minutes"));
            @__w.Write("</option>\r\n                    <option value=\"30\">30 ");
            @__w.Write(GARTATRO.Tr.Do("minutes"));
            @__w.Write("</option>\r\n                </optgroup>\r\n                <optgroup label=\"\" style=\"color: #cccccc;\">\r\n                    <option value=\"60\">1 ");
            @__w.Write(GARTATRO.Tr.Do("hour"));
            @__w.Write("</option> \r\n                    ");
            // Adds the whole hours from 2 to 11. i = 2 gives value 120 with the text '2 hours',
            // and i = 11 gives 660. Twelve hours is offered afterwards as 720, labelled '0.5
            // days'.
            for (int i = 2; i < 12; i++)
            {
                @__w.Write("\r\n                        <option value=\"");
                @__w.Write(i*60);
                @__w.Write("\">");
                @__w.Write(i);
                @__w.Write(" ");
                @__w.Write(GARTATRO.Tr.Do("hours"));
                @__w.Write("</option>    \r\n                    ");
            }
            // Values continue in minutes: 720 = 12 h, 1080 = 18 h, then 1440 per day (2880, 4320
            // and 5760 for 2 to 4 days), and 10080 and 20160 for one and two weeks.
            @__w.Write("\r\n                </optgroup>\r\n                <optgroup label=\"\" style=\"color: #cccccc;\">\r\n                    <option value=\"720\">0.5 ");
            @__w.Write(GARTATRO.Tr.Do("days"));
            @__w.Write("</option>\r\n                    <option value=\"1080\">18 ");
            @__w.Write(GARTATRO.Tr.Do("hours"));
            @__w.Write("</option>\r\n                <optgroup label=\"\" style=\"color: #cccccc;\">\r\n                    <option value=\"1440\">1 ");
            @__w.Write(GARTATRO.Tr.Do("day"));
            @__w.Write("</option>\r\n                    <option value=\"2880\">2 ");
            @__w.Write(GARTATRO.Tr.Do("days"));
            @__w.Write("</option>\r\n                    <option value=\"4320\">3 ");
            @__w.Write(GARTATRO.Tr.Do("days"));
            @__w.Write("</option>\r\n                    <option value=\"5760\">4 ");
            @__w.Write(GARTATRO.Tr.Do("days"));
            @__w.Write("</option>\r\n                </optgroup>\r\n                <optgroup label=\"\" style=\"color: #cccccc;\">\r\n                    <option value=\"10080\">1 ");
            @__w.Write(GARTATRO.Tr.Do("week"));
            @__w.Write("</option>\r\n                    <option value=\"20160\">2 ");
            @__w.Write(GARTATRO.Tr.Do("weeks"));
            @__w.Write("</option>\r\n                </optgroup>\r\n            </select>\r\n        </td>\r\n    </tr>\r\n        <tr>\r\n            <td valign=\"top\">\r\n                <label for=\"scheduletype\">\r\n                    ");
            @__w.Write(GARTATRO.Tr.Do("Type"));
            @__w.Write(":</label>\r\n            </td>\r\n            <td>\r\n                <select id=\"scheduletype\" name=\"scheduletype\" class=\"selectp selectWidth\">\r\n                    ");
            // Event types come from the cloned cached collection. Each option shows the type's
            // name translated to the current user's language, coloured with the type's Color.
            foreach (var eventType in GARTATRO.Controllers.EventTypeController.GetClonedCachedEventTypes())
            {
                @__w.Write("\r\n                            <option ");
                // The event type flagged IsDefault is marked selected. With no default flagged,
                // the browser falls back to the first listed type.
                if (eventType.Value.IsDefault) { @__w.Write("selected=\"selected\""); }
                @__w.Write(" value=\"");
                @__w.Write(HttpUtility.HtmlEncode(eventType.Value.EventTypeID));
                @__w.Write("\" style=\"color: ");
                @__w.Write(HttpUtility.HtmlEncode(eventType.Value.Color));
                @__w.Write("\">");
                @__w.Write(HttpUtility.HtmlEncode(eventType.Value.GetNameTranslation(GARTATRO.User.Current().Lang)));
                @__w.Write("</option>\r\n                        ");
            }
            @__w.Write("\r\n                </select>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td valign=\"top\">\r\n                <label for=\"schedulestate\" style=\"white-space: nowrap;\">\r\n                    ");
            @__w.Write(GARTATRO.Tr.Do("New ticket state"));
            @__w.Write(":</label>\r\n            </td>\r\n            <td>\r\n                ");
            // Fetches the states flagged taskstate = 1. The first of them, if any, is preselected
            // below. Otherwise the -1 'Don't change' option stays the default.
            DataTable closedstate = GARTATRO.DB.ExecuteDataset("SELECT ticketstateid FROM htblticketstates WHERE taskstate = 1");
            @__w.Write("\r\n                <select id=\"schedulestate\" name=\"schedulestate\" class=\"selectp selectWidth\">\r\n                    <option value=\"-1\">\r\n                        ");
            @__w.Write(GARTATRO.Tr.Do("Don't change"));
            @__w.Write("</option>\r\n                    ");
            foreach (var state in GARTATRO.Controllers.StateController.GetClonedCachedStates().Values)
            {
                // data-content holds HTML for the styled select, so the colour and name are
                // encoded twice here. The browser decodes them once before the widget inserts them.
                @__w.Write("\r\n                    <option data-content=\"<div style=\'color: ");
                @__w.Write(HttpUtility.HtmlEncode(HttpUtility.HtmlEncode(state.Color)));
                @__w.Write("\'>");
                @__w.Write(HttpUtility.HtmlEncode(HttpUtility.HtmlEncode(state.GetNameTranslation(GARTATRO.User.Current().Lang))));
                @__w.Write("</div>\"\r\n                        value=\"");
                @__w.Write(HttpUtility.HtmlEncode(state.StateID));
                @__w.Write("\" style=\"color: ");
                @__w.Write(HttpUtility.HtmlEncode(state.Color));
                @__w.Write("\" ");
                // Only the first taskstate row is compared, so when several states carry the flag
                // just that one is preselected.
                if(closedstate.Rows.Count > 0 && (int)closedstate.Rows[0]["ticketstateid"] == state.StateID) { @__w.Write("selected=\"selected\"\r\n                        "); }
                @__w.Write(">\r\n                        ");
                @__w.Write(HttpUtility.HtmlEncode(state.GetNameTranslation(GARTATRO.User.Current().Lang)));
                @__w.Write("</option>\r\n                    ");
            }
            @__w.Write("\r\n                </select>\r\n            </td>\r\n        </tr>\r\n    </table>\r\n");
        }
        
        /// <summary>
        /// Creates the merge-tickets form. Its body is written entirely by __Renderfrmmergetickets.
        /// It is Controls[3] of the page.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlfrmmergetickets() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.frmmergetickets = @__ctrl;
            @__ctrl.ID = "frmmergetickets";
            @__ctrl.Method = "post";
            @__ctrl.Enctype = "multipart/form-data";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Renderfrmmergetickets));
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the merge body for the tickets listed in the ids request value. It shows a parent
        /// picker over those tickets, a state picker for users allowed to change status, and a
        /// warning that the other tickets will be deleted.
        /// </summary>
        private void @__Renderfrmmergetickets(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n");
            string condition = "";
            List<IDbDataParameter> conditionparams = new List<IDbDataParameter>();
            // ids is a dash-separated list of ticket ids, for example '12-15-20', which splits
            // into three entries.
            string[] ids = Request["ids"].Split('-');
            // Each id becomes its own parameter. For '12-15-20' the condition reads 'ticketid =
            // @p0 OR ticketid = @p1 OR ticketid = @p2'. Only parameter names enter the SQL text,
            // and the ids travel as parameter values.
            foreach (string id in ids)
            {
                if (condition != "") { condition += " OR "; }
                // Parameter names come from the list's count before each add, so they run @p0, @p1
                // and onward with no gaps.
                string paramname = "@p" + conditionparams.Count;
                condition += "ticketid = " + paramname;
                conditionparams.Add(GARTATRO.DB.NewDBParameter(paramname, id));
            }

            // Rows come back sorted by ticket id. An id with no matching ticket produces no
            // option, and an id listed twice still matches its ticket only once.
            DataTable mergedata = GARTATRO.DB.ExecuteDataset("SELECT ticketid, subject FROM htblticket WHERE " + condition + " ORDER BY ticketid", conditionparams.ToArray());
            @__w.Write("\r\n<table cellpadding=\"2\" style=\"font-family: Arial, Helvetica, sans-serif; font-size: 12px\">\r\n    <tr>\r\n        <td>\r\n            ");
            @__w.Write(GARTATRO.Tr.Do("Select parent ticket"));
            @__w.Write(":\r\n        </td>\r\n        <td>\r\n            <select id=\"parentid\" name=\"parentid\" style=\"width: 300px;\">\r\n                ");
            // Each option shows '#id subject' both as its text and as its title tooltip, with id
            // and subject HTML-encoded.
            foreach (DataRow dr in mergedata.Rows)
            {
                @__w.Write("\r\n                    <option value=\"");
                @__w.Write(HttpUtility.HtmlEncode(dr["ticketid"]));
                @__w.Write("\" title=\"#");
                @__w.Write(HttpUtility.HtmlEncode(dr["ticketid"]));
                @__w.Write(" ");
                @__w.Write(HttpUtility.HtmlEncode(dr["subject"]));
                @__w.Write("\">#");
                @__w.Write(HttpUtility.HtmlEncode(dr["ticketid"]));
                @__w.Write(" ");
                @__w.Write(HttpUtility.HtmlEncode(dr["subject"]));
                @__w.Write("</option>\r\n                ");
            }
            @__w.Write("\r\n            </select>\r\n        </td>\r\n    </tr>\r\n    ");
            // The state picker is written only for users holding HD_CanChangeStatus. Without it
            // this form posts no mergestatus field at all.
            if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.HD_CanChangeStatus))
            {
                @__w.Write("\r\n        <tr>\r\n            <td>\r\n                ");
                @__w.Write(GARTATRO.Tr.Do("New state"));
                @__w.Write(":\r\n            </td>\r\n            <td>\r\n                <select id=\"mergestatus\" name=\"mergestatus\" style=\"width: 300px;\">\r\n                    <option value=\"-1\">");
                @__w.Write(GARTATRO.Tr.Do("Don't change"));
                @__w.Write(" ...</option>\r\n                    ");
                // Reads GetCachedStates directly, where the add-task form uses the cloned
                // collection. State names come from GetNameTranslation called without a language
                // argument.
                Dictionary<int, GARTATRO.Models.State> states = GARTATRO.Controllers.StateController.GetCachedStates();
                foreach (var state in states)
                {
                    @__w.Write("\r\n                        <option value=\"");
                    // The option value is the integer state key. -1 means keep the current state.
                    @__w.Write(state.Key);
                    @__w.Write("\" style=\"color: ");
                    @__w.Write(HttpUtility.HtmlEncode(state.Value.Color));
                    @__w.Write(";\">");
                    @__w.Write(HttpUtility.HtmlEncode(state.Value.GetNameTranslation()));
                    @__w.Write("</option>\r\n                    ");
                }
                @__w.Write("\r\n                </select>\r\n            </td>\r\n        </tr>\r\n    ");
            }
            @__w.Write("\r\n</table>\r\n<table>\r\n    <tr>\r\n        <td>\r\n            <img width=\"16\" height=\"16\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/warning.gif\" style=\"cursor: help; top: -2px;\"/>\r\n        </td>\r\n        <td>\r\n            ");
            @__w.Write(GARTATRO.Tr.Do("All other selected tickets will be deleted and merged into this one."));
            @__w.Write("\r\n        </td>\r\n    </tr>\r\n</table>\r\n");
        }
        
        /// <summary>
        /// Creates the form used by the merge and selectticketforevent actions. It sets only an ID,
        /// a class and its render delegate. It is Controls[4] of the page.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlmergefrm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.mergefrm = @__ctrl;
            @__ctrl.ID = "mergefrm";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Rendermergefrm));
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the ticket browser. For merge only it adds a header. Paging links and list markup
        /// from the resource follow, then for merge only a parent row, an optional state picker and
        /// a warning. It ends with hidden ids and parentid fields.
        /// </summary>
        private void @__Rendermergefrm(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n");
            string ticketinfo = "";
            DataTable dt = new DataTable();
            // Only the merge action loads the target ticket. For selectticketforevent, dt stays an
            // empty table and ticketinfo stays ''.
            if(Request["action"] == "merge")
            {
                // Looks up the ticket named by the id request value, passed as parameter @p1.
                dt = GARTATRO.DB.ExecuteDataset("SELECT ticketid, subject, agentid FROM htblticket WHERE ticketid = @p1", GARTATRO.DB.NewDBParameter("@p1", Request["id"]));
                // ticketinfo becomes '#' + ticketid + ': ' + subject from the first row, so the id
                // must name an existing ticket for Rows[0] to exist.
                ticketinfo = "#" + dt.Rows[0]["ticketid"] + ": " + dt.Rows[0]["subject"];
                @__w.Write("\r\n    <div style=\"margin-bottom: 10px; margin-left: 3px;\">");
                @__w.Write(GARTATRO.Tr.Do("Choose the tickets to merge with this one"));
                @__w.Write(".</div>\r\n ");
            }
            // The slices at 5736, 6026, 6680 and 7585 continue the run from the add-task form
            // (5301 + 435 = 5736). Around them are written the translated Previous and Next labels
            // and the icon paths.
            this.WriteUTF8ResourceString(@__w, 5736, 290, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("css/images/back_enabled.png\"style=\"margin-left: -1px; margin-right: 5px;\"/>&nbsp;");
            @__w.Write(GARTATRO.Tr.Do("Previous"));
            this.WriteUTF8ResourceString(@__w, 6026, 654, true);
            @__w.Write(GARTATRO.Tr.Do("Next"));
            @__w.Write("&nbsp;<img alt=\"\" width=\"12\" align=\"middle\" height=\"12\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 6680, 905, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 7585, 937, true);
            if (Request["action"] == "merge")
            {
                @__w.Write("\r\n    <br class=\"clear\" />\r\n    <table style=\"padding-top: 10px;\">\r\n        <tr>\r\n            <td>\r\n                ");
                @__w.Write(GARTATRO.Tr.Do("Parent"));
                // The parent picker holds a single option with value -1, which stands for the
                // ticket being merged into. That ticket's real id travels in the hidden parentid
                // field at the end.
                @__w.Write(":\r\n            </td>\r\n            <td>\r\n                <select id=\"mergeparent\" name=\"mergeparent\" style=\"width: 300px;\">\r\n                    <option value=\"-1\" title=\"");
                @__w.Write(HttpUtility.HtmlEncode(ticketinfo));
                @__w.Write("\">\r\n                        ");
                // The visible text is cut to 45 characters plus '...', while the title attribute
                // keeps the full ticketinfo. A 60-character ticketinfo therefore shows its first
                // 45 characters and then '...'.
                @__w.Write(HttpUtility.HtmlEncode(ticketinfo.Length > 45 ? ticketinfo.Substring( 0, 45) + "..." : ticketinfo));
                @__w.Write("</option>\r\n                </select>\r\n            </td>\r\n        </tr>\r\n        ");
                if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.HD_CanChangeStatus))
                {
                    @__w.Write("\r\n            <tr>\r\n                <td>\r\n                    ");
                    @__w.Write(GARTATRO.Tr.Do("New state"));
                    // This is the same state picker as in frmmergetickets, but with the element id
                    // Select1. It posts under the same field name, mergestatus.
                    @__w.Write(":\r\n                </td>\r\n                <td>\r\n                    <select id=\"Select1\" name=\"mergestatus\" style=\"width: 300px;\">\r\n                        <option value=\"-1\">");
                    @__w.Write(GARTATRO.Tr.Do("Don't change"));
                    @__w.Write(" ...</option>\r\n                        ");
                    Dictionary<int, GARTATRO.Models.State> states = GARTATRO.Controllers.StateController.GetCachedStates();
                    foreach (var state in states)
                    {
                        @__w.Write("\r\n                            <option value=\"");
                        @__w.Write(HttpUtility.HtmlEncode(state.Key));
                        @__w.Write("\" style=\"color: ");
                        @__w.Write(HttpUtility.HtmlEncode(state.Value.Color));
                        @__w.Write(";\">");
                        @__w.Write(HttpUtility.HtmlEncode(state.Value.GetNameTranslation()));
                        @__w.Write("</option>\r\n                        ");
                    }
                    @__w.Write("\r\n                    </select>\r\n                </td>\r\n            </tr>\r\n        ");
                }
                @__w.Write("\r\n        <tr>\r\n            <td>\r\n            </td>\r\n            <td>\r\n                <table>\r\n                    <tr>\r\n                        <td>\r\n                            <img width=\"16\" height=\"16\" src=\"");
                @__w.Write(GARTATRO.General.PathPrefix());
                @__w.Write("images/warning.gif\" style=\"cursor: help; top: -2px;\"/>\r\n                        </td>\r\n                        <td>\r\n                            ");
                @__w.Write(GARTATRO.Tr.Do("All selected tickets will be deleted and merged into this one."));
                @__w.Write("\r\n                        </td>\r\n                    </tr>\r\n                </table>\r\n            </td>\r\n        </tr>\r\n    </table>\r\n");
            }
            // ids is written empty. parentid carries the request's id, HTML-encoded, for both the
            // merge and the selectticketforevent actions.
            @__w.Write("\r\n<input type=\"hidden\" id=\"ids\" name=\"ids\" />\r\n<input type=\"hidden\" id=\"Hidden1\" name=\"parentid\" value=\"");
            @__w.Write(HttpUtility.HtmlEncode(Request["id"]));
            @__w.Write("\" />\r\n");
        }
        
        /// <summary>
        /// Sets page-wide options and adds the five forms as page children in a fixed order.
        /// __Render__control1 addresses them as Controls[0] to Controls[4], so that order must stay
        /// in step with the indices used there.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.helpdesk_helpdeskactions2_aspx @__ctrl) {
            // Response text is encoded as UTF-8. View state and event validation are both switched
            // off for this page.
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            // The culture is initialised before any form is built, so everything created after
            // this runs under the request's culture.
            this.InitializeCulture();
            System.Web.UI.HtmlControls.HtmlForm @__ctrl1;
            @__ctrl1 = this.@__BuildControlcustomticketsfilterfrm();
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl2;
            @__ctrl2 = this.@__BuildControlhdfirstrunfrm();
            @__parser.AddParsedSubObject(@__ctrl2);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl3;
            @__ctrl3 = this.@__BuildControlfrmaddtask();
            @__parser.AddParsedSubObject(@__ctrl3);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl4;
            @__ctrl4 = this.@__BuildControlfrmmergetickets();
            @__parser.AddParsedSubObject(@__ctrl4);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl5;
            @__ctrl5 = this.@__BuildControlmergefrm();
            @__parser.AddParsedSubObject(@__ctrl5);
            // The page's own output goes through __Render__control1, which decides which single
            // form, if any, is drawn.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Chooses what to write from the action value, and only on a first request. Each
        /// recognised action writes its dialog script and exactly one form, then returns. On a
        /// postback, or with an action no branch handles, nothing is written after the cache
        /// headers are set. Drawing one HtmlForm per request matters, because ASP.NET refuses to
        /// render a second server form on one page.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            // Output is buffered. no-cache together with Expires -1 (minutes, so already expired)
            // makes the browser fetch the dialog fresh each time instead of reusing a stored copy.
            this.Response.BufferOutput = true;
            this.Response.CacheControl = "no-cache";
            this.Response.Expires = -1;
            
            // Custom filter dialog. Its script relabels the dialog's first button with the
            // translated 'Save', and then customticketsfilterfrm (Controls[0]) is drawn.
            if (Request["action"] == "addcustomfilter" && !IsPostBack) {
                @__w.Write("\r\n    <script type=\"text/javascript\">\r\n        $(document).ready(function() {\r\n            $(\'#DialogLoader\').parent().find(\".ui-dialog-buttonset\").children().first().find(\".ui-button-text\").html(\"");
                @__w.Write(GARTATRO.Tr.Do("Save", true));
                // The resource slice at 8522 (length 400) completes the script opened above. 8522
                // is where mergefrm's last slice ended (7585 + 937).
                this.WriteUTF8ResourceString(@__w, 8522, 400, true);
                parameterContainer.Controls[0].RenderControl(@__w);
                @__w.Write("\r\n");
                return;
            }
            
            // First-run dialog. Its script writes a button labelled with the translated 'Confirm'
            // and sends the dialog's second button to the helpdesk start page. It runs a
            // confirmation step before continuing, and then hdfirstrunfrm (Controls[1]) is drawn.
            if (Request["action"] == "hdfirstrun" && !IsPostBack) {
                this.WriteUTF8ResourceString(@__w, 8922, 302, true);
                // Servers are queried once here. Their row count later decides whether
                // continueConfirm warns about a missing mail server.
                DataTable servers = GARTATRO.DB.ExecuteDataset("SELECT Servername, mailserver FROM tsysASServers");
                this.WriteUTF8ResourceString(@__w, 9224, 415, true);
                @__w.Write(GARTATRO.Tr.Do("Confirm", true));
                // Clicking the dialog's second button cancels its default action and moves the
                // browser to PathPrefix + 'helpdesk/Default.aspx'.
                @__w.Write("</span></button>\');\r\n        });\r\n\r\n        $(document).on(\'click\', \'.ui-dialog-buttonset button:nth-child(2)\', function(e) {\r\n            e.preventDefault();\r\n            window.location = \'");
                @__w.Write(GARTATRO.General.PathPrefix() + "helpdesk/Default.aspx");
                this.WriteUTF8ResourceString(@__w, 9639, 2260, true);
                @__w.Write(GARTATRO.General.PathPrefix());
                @__w.Write("img/spinnerSmall.gif\" width=\"16\" height=\"16\"/>\');\r\n            $.post(\'");
                @__w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(@__w, 11899, 2627, true);
                // With an account already stored, the script calls continueConfirm directly.
                // Otherwise it does so only when #noaccnow is absent or checked. Failing that, it
                // puts a spinner in #emailinfo and issues a $.post whose target and body come from
                // the slice at 14526.
                if (GARTATRO.DB.ExecuteDataset("SELECT accountid FROM htblemailaccounts").Rows.Count != 0)
                {
                    @__w.Write("\r\n            continueConfirm();\r\n            ");
                }
                else
                {
                    @__w.Write("\r\n            if ($(\'#noaccnow\') === undefined || $(\'#noaccnow\').prop(\'checked\')) {\r\n                continueConfirm();\r\n            }\r\n            else {\r\n                $(\'#emailinfo\').html(\'<img alt=\"\" src=\"");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("img/spinnerSmall.gif\" width=\"16\" height=\"16\"/>\');\r\n                $.post(\'");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    this.WriteUTF8ResourceString(@__w, 14526, 902, true);
                }
                @__w.Write("\r\n        });\r\n    \r\n        function continueConfirm() {\r\n            var msg = \'\';\r\n            ");
                // Only with more than one server does continueConfirm build a warning. When
                // #scanserver exists and its value is '0', msg asks whether to continue without a
                // mail server. When #scanserver is missing or set to anything else, msg stays
                // empty.
                if (servers.Rows.Count > 1)
                {
                    @__w.Write("\r\n            msg = $(\'#scanserver\').val() === undefined || $(\'#scanserver\').val() != \'0\' ? \'\' : \'Helpdesk mails will not be sent or received when no mailserver is set. Continue without setting a mailserver?\';\r\n            ");
                }
                // CustomConfirmdialog receives msg, and on a true answer triggers a click on
                // .confirmbtn to go ahead.
                @__w.Write("\r\n            CustomConfirmdialog(msg, function (data) {\r\n                if (data) {\r\n                    $(\'.confirmbtn\').trigger(\'click\');\r\n                }\r\n            });\r\n        }\r\n    </script>\r\n    ");
                parameterContainer.Controls[1].RenderControl(@__w);
                @__w.Write("\r\n");
                return;
            }
            
            // Add-task dialog. Its script gives the multiselect translated 'Available' and
            // 'Selected' headers, sets the time pickers to the culture's short time pattern, and
            // sets the date pickers to the user's JDateFormat and first day of week. Then
            // frmaddtask (Controls[2]) is drawn.
            if (Request["action"] == "addtask" && !IsPostBack) {
                this.WriteUTF8ResourceString(@__w, 15428, 388, true);
                @__w.Write(GARTATRO.Tr.Do("Available", true));
                @__w.Write("</div>\",\r\n            selectionHeader: \"<div class=\'custom-header\' style=\'text-align: center\'>");
                @__w.Write(GARTATRO.Tr.Do("Selected", true));
                this.WriteUTF8ResourceString(@__w, 15816, 314, true);
                // The culture's ShortTimePattern is HTML-encoded and placed in the time picker
                // options, so times typed and shown follow the current culture.
                @__w.Write(HttpUtility.HtmlEncode(System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern));
                @__w.Write("\' });\r\n    $(\"#frmaddtask .datepicker\").datepicker({ dateFormat: \'");
                @__w.Write(GARTATRO.User.Current().JDateFormat);
                @__w.Write("\', firstDay: \'");
                @__w.Write(GARTATRO.User.Current().Firstdayofweek);
                this.WriteUTF8ResourceString(@__w, 16130, 525, true);
                @__w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(@__w, 16655, 1748, true);
                @__w.Write(HttpUtility.HtmlEncode(System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern));
                // Calling off before on leaves a single change handler on #date, even when this
                // dialog content is loaded again into the same document.
                @__w.Write("\' });\r\n            starttime = $(\'#txtStart\').val();\r\n        }\r\n    });\r\n\r\n    $(document).off(\'change\', \'#date\');\r\n    $(document).on(\'change\', \'#date\', function () {\r\n        if (jQuery.datepicker.parseDate(\'");
                @__w.Write(GARTATRO.User.Current().JDateFormat);
                @__w.Write("\', $(\'#date\').val()) > jQuery.datepicker.parseDate(\'");
                @__w.Write(GARTATRO.User.Current().JDateFormat);
                // When the start date parses later than the end date, the end date is moved to
                // match it. A start on the 12th against an end on the 10th of the same month sets
                // the end to the 12th.
                @__w.Write("\', $(\'#enddate\').val())) {\r\n            $(\'#enddate\').val($(\'#date\').val());\r\n            $(\"#enddate\").datepicker({ dateFormat: \'");
                @__w.Write(GARTATRO.User.Current().JDateFormat);
                @__w.Write("\', firstDay: \'");
                @__w.Write(GARTATRO.User.Current().Firstdayofweek);
                @__w.Write("\' });\r\n        }\r\n    });\r\n</script>\r\n");
                parameterContainer.Controls[2].RenderControl(@__w);
                @__w.Write("\r\n");
                return;
            }
            
            // Merge-tickets dialog. It writes its script from the slice at 18403 (length 510),
            // then draws frmmergetickets (Controls[3]).
            if (Request["action"] == "mergetickets" && !IsPostBack) {
                this.WriteUTF8ResourceString(@__w, 18403, 510, true);
                parameterContainer.Controls[3].RenderControl(@__w);
                @__w.Write("\r\n");
                return;
            }
            
            // The remaining first-request actions are merge and selectticketforevent, which share
            // the ticket browser script and mergefrm (Controls[4]). Any other action writes
            // nothing.
            if (!IsPostBack) {
                if (Request["action"] == "merge" || Request["action"] == "selectticketforevent") {
                    this.WriteUTF8ResourceString(@__w, 18913, 965, true);
                    // For merge, the dialog's first button starts disabled. The click handler
                    // below writes the same two lines again.
                    if (Request["action"] == "merge") {
                        @__w.Write("\r\n            $(\"#DialogLoader\").parent().find(\".ui-dialog-buttonset button:first-child\").add" +
                                "Class(\"ui-state-disabled\");\r\n            $(\"#DialogLoader\").parent().find(\".ui-dial" +
                                "og-buttonset button:first-child\").prop(\"disabled\", true); \r\n        ");
                    }
                    @__w.Write("\r\n    });\r\n\r\n    $(document).off(\'click\', \'#mergefrm ul li\');\r\n    $(document).on(\'click\', \'#mergefrm ul li\', function () {\r\n        ");
                    // Outside merge, a click first strips every class from the elements currently
                    // marked selectedticket, dropping the earlier pick. The merge action skips
                    // this step.
                    if (Request["action"] != "merge") {
                        @__w.Write("\r\n        $(\'.selectedticket\').removeClass();\r\n        ");
                    }
                    this.WriteUTF8ResourceString(@__w, 19878, 1814, true);
                    if (Request["action"] == "merge") {
                        @__w.Write("\r\n            $(\"#DialogLoader\").parent().find(\".ui-dialog-buttonset button:first-child\").add" +
                                "Class(\"ui-state-disabled\");\r\n            $(\"#DialogLoader\").parent().find(\".ui-dial" +
                                "og-buttonset button:first-child\").prop(\"disabled\", true); \r\n        ");
                    }
                    // The list is reloaded by posting to HelpdeskActions.aspx with
                    // action=selectmergeable and the script's popuppage number, along with the
                    // #mergefilter text and the current id as tid.
                    @__w.Write("\r\n        $(\'#mergeselectloading\').show();\r\n        $.post(\'");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("helpdesk/HelpdeskActions.aspx?action=selectmergeable&page=\' + popuppage, { filter: $(\'#mergefilter\').val(), tid: \'");
                    @__w.Write(HttpUtility.HtmlEncode(Request["id"]));
                    this.WriteUTF8ResourceString(@__w, 21692, 276, true);
                    @__w.Write(HttpUtility.HtmlEncode(Request["id"]));
                    this.WriteUTF8ResourceString(@__w, 21968, 1668, true);
                    parameterContainer.Controls[4].RenderControl(@__w);
                    @__w.Write("\r\n");
                }
            }
        }
        
        /// <summary>
        /// Runs after the constructor. It points the page at the shared resource read there,
        /// starting at offset 0, builds the control tree and registers the two file dependencies.
        /// The pointer must be set before any render method calls WriteUTF8ResourceString.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::ASP.helpdesk_helpdeskactions2_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.helpdesk_helpdeskactions2_aspx.@__fileDependencies);
        }
        
        /// <summary>
        /// Returns the same constant for every instance of this page type.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 1322239519;
        }
        
        /// <summary>
        /// Passes the request straight to the base page pipeline, which calls FrameworkInitialize
        /// and later, while rendering, __Render__control1.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
