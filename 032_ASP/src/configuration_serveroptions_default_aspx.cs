/*
 * Renders the server options page inside a master page and lays out 44 form controls for asset
 * cleanup, history cleanup, scan logging, proxy settings, warranty tracking, event log levels,
 * listener and thread counts, encryption and rename detection. The first instance loads a string
 * resource and a file dependency list into static fields, and every later instance reuses them.
 * FrameworkInitialize points each instance at that resource and builds the control tree, which
 * registers a head template and a main template. The head render method writes a script block from
 * resource slices plus per-request values. The main render method writes the server tabs, then
 * draws each control by its position in the content container, so the build order and the render
 * indexes must stay in step.
 */
namespace ASP {
    using System.Configuration;
    using System.Data;
    using System.IO;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;

    
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class configuration_serveroptions_default_aspx : Configuration_DatabaseServer_Default, System.Web.IHttpHandler {
        
        /// <summary>
        /// Becomes true only after the two shared fields below have been filled. Until then, each
        /// constructor fills them again. The field is static, so it lasts for the application
        /// domain rather than for one request.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds what ReadStringResource returned: the block of fixed page text that every
        /// WriteUTF8ResourceString call slices by byte offset and length. FrameworkInitialize hands
        /// it to SetStringResourcePointer on every instance before any render method can run.
        /// </summary>
        private static object @__stringResource;
        
        /// <summary>
        /// Wrapped form of the five dependency paths listed in the constructor. Each instance
        /// registers it again in FrameworkInitialize through AddWrappedFileDependencies.
        /// </summary>
        private static object @__fileDependencies;

        /// <summary>
        /// Sets this instance's virtual path, fills the shared static resource and dependency
        /// fields on first use, and raises the script timeout. The path and the timeout apply to
        /// every instance; the shared fields are filled only while the flag is false.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public configuration_serveroptions_default_aspx() {
            // Assigned on every instance rather than inside the first-use block, because it
            // belongs to the page object and not to the shared static state.
            this.AppRelativeVirtualPath = "~/configuration/ServerOptions/Default.aspx";
            // The flag is assigned last, after both shared fields hold values, so a later check
            // that skips this block finds both fields already set.
            if ((global::ASP.configuration_serveroptions_default_aspx.@__initialized == false)) {
                global::ASP.configuration_serveroptions_default_aspx.@__stringResource = this.ReadStringResource();
                string[] dependencies;
                // The five entries are this page, its section master, the outer master and its
                // code file, and this page's code file. The array length must match the number of
                // assignments below, or an index falls outside it.
                dependencies = new string[5];
                dependencies[0] = "~/configuration/ServerOptions/Default.aspx";
                dependencies[1] = "~/configuration/Config.master";
                dependencies[2] = "~/main.master";
                dependencies[3] = "~/main.master.cs";
                dependencies[4] = "~/configuration/ServerOptions/Default.aspx.cs";
                // Wrapped once here and then reused by every later instance through the static
                // field.
                global::ASP.configuration_serveroptions_default_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.configuration_serveroptions_default_aspx.@__initialized = true;
            }
            // ScriptTimeout is measured in seconds, so 30000000 allows about 347 days (30000000 /
            // 86400 ≈ 347.2) before the request is stopped. ASP.NET applies this limit only when
            // debug mode is off.
            base.Server.ScriptTimeout = 30000000;
        }
        
        /// <summary>
        /// Builds the HeadContent template. It adds no child controls and only installs
        /// __RenderContent1 as the render method, so everything in the head area is written as text
        /// by that method.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent1(System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent1));
        }
        
        private void @__RenderContent1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            // The text ends inside an opened JavaScript string literal, so the encoded value
            // written next becomes the content of the script variable server.
            @__w.Write("\r\n    <title>Server Options | Configuration</title>\r\n    <script type=\"text/javascript\">\r\n\r\n        var server = \"");
            
            #line 9 "..\..\Configuration\ServerOptions\Default.aspx"
            // HtmlEncode turns characters such as &, < and a double quote into entities, so a
            // server name cannot end the surrounding markup early.
            __w.Write(HttpUtility.HtmlEncode(Scanserver));
            
            #line default
            #line hidden
            // Writes 617 bytes from offset 0 of the shared resource. The final true argument marks
            // the text as coming from that resource.
            this.WriteUTF8ResourceString(@__w, 0, 617, true);
            // ClientID is the id the form actually carries in the rendered HTML, which can differ
            // from its server id once a master page wraps it. Writing it here lets the script's
            // selector find the form.
            __w.Write(this.Page.Form.ClientID);
            // form.validate with errorLabelContainer is the jQuery Validation setup. Text boxes
            // that carry the classes required or digits, as set by the builders below, are
            // checked, and error messages are gathered in the element with id FrmValError.
            __w.Write("\");\r\n            form.validate({ errorLabelContainer: \"#FrmValError\" });\r\n\r\n            $(\"#");
            __w.Write(this.Page.Form.ClientID);
            // Continues from offset 617 for 2308 bytes; the next slice must start at 2925 to
            // follow on without a gap or overlap.
            this.WriteUTF8ResourceString(@__w, 617, 2308, true);
            
            #line 45 "..\..\Configuration\ServerOptions\Default.aspx"
            // The form's client id appears a third time here, so every selector in the script
            // points at the same rendered form.
            __w.Write(this.Page.Form.ClientID);
            
            #line default
            #line hidden
            // After validation passes, the script calls setChksm and only then serializes the
            // form. Any change setChksm makes to form fields is therefore included in the posted
            // data.
            __w.Write("\");\r\n                form.validate({ errorLabelContainer: \"#FrmValError\" });\r\n                var isValid = form.valid();\r\n                if (isValid) {// Save Dialog\r\n                    setChksm();\r\n                    var postParams = $(\"#");
            __w.Write(this.Page.Form.ClientID);
            // serialize turns the form's named fields into a query-style string, which $.post
            // sends to the URL that starts with the prefix written next.
            __w.Write("\").serialize();\r\n                    $.post(\"");
            // Each PathPrefix result in this page is written directly before a relative path, as
            // with images/loading.gif and images/linkext.png further on, so all such URLs share
            // one base.
            __w.Write(GARTATRO.General.PathPrefix());
            // Resumes the resource at 2925 for 356 bytes, which brings the running offset to 3281.
            this.WriteUTF8ResourceString(@__w, 2925, 356, true);
            
            #line 89 "..\..\Configuration\ServerOptions\Default.aspx"
             __w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            // Resumes at 3281 for 1184 bytes; 3281 + 1184 = 4465, where the next slice begins.
            this.WriteUTF8ResourceString(@__w, 3281, 1184, true);
            
            #line 101 "..\..\Configuration\ServerOptions\Default.aspx"
             __w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            // The largest slice, 5254 bytes from 4465, ends at 9719. The random name below goes
            // exactly at that point.
            this.WriteUTF8ResourceString(@__w, 4465, 5254, true);
            
            #line 170 "..\..\Configuration\ServerOptions\Default.aspx"
             // GetRandomFileName returns a new random name of eight characters, a dot and three
             // characters on every call, so this spot in the script differs on each render.
             __w.Write(Path.GetRandomFileName());
            
            #line default
            #line hidden
            // The last head slice ends at 9719 + 324 = 10043, which is where __RenderContent2
            // starts reading.
            this.WriteUTF8ResourceString(@__w, 9719, 324, true);
        }
        
        /// <summary>
        /// Builds the checkbox for making non-active assets active again when they are rescanned.
        /// Every builder here follows the same steps: store the new control in its page field, set
        /// this page as its template control, apply the page's skin, then set its id, text and
        /// classes. __BuildControlContent2 appends the result at index 0.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.CheckBox @__BuildControlMAKEACTIVE() {
            System.Web.UI.WebControls.CheckBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.CheckBox();
            // The control is stored in its field before it joins the tree, so page code can read
            // MAKEACTIVE once the MainContent template has been built.
            this.MAKEACTIVE = @__ctrl;
            // Making this page the template control ties the checkbox to this page for resolving
            // relative paths and resources.
            @__ctrl.TemplateControl = this;
            // ApplyStyleSheetSkin applies the page's style sheet theme skin, if one is set, before
            // the properties below. The id, text and classes assigned afterwards therefore take
            // precedence over the skin.
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            // The id must be unique within its naming container; the rendered id and name
            // attributes are derived from it.
            @__ctrl.ID = "MAKEACTIVE";
            @__ctrl.Text = "Automatically make non-active assets active when they are rescanned.";
            return @__ctrl;
        }
        
        /// <summary>
        /// Checkbox whose label ends mid-sentence. The NACOMPDAYS box and the word days written in
        /// __RenderContent2 complete it, at render indexes 1 and 2.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.CheckBox @__BuildControlNACOMP() {
            System.Web.UI.WebControls.CheckBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.CheckBox();
            this.@NACOMP = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "NACOMP";
            @__ctrl.Text = "Set assets to non-active if not seen in the last";
            return @__ctrl;
        }
        
        /// <summary>
        /// Day count for the non-active rule. With the classes digits and required, the head
        /// script's validation rejects an empty box or any character other than 0 to 9; for
        /// example, 30 passes, while 30.5, -1 and a blank fail.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox @__BuildControlNACOMPDAYS() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.@NACOMPDAYS = @__ctrl;
            // IAttributeAccessor writes raw attributes that have no matching property, here a
            // style string, into the rendered input.
            System.Web.UI.IAttributeAccessor @__parser = ((System.Web.UI.IAttributeAccessor)(@__ctrl));
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "NACOMPDAYS";
            @__ctrl.CssClass = "digits required stylish";
            // The style value keeps the line break and indentation that follow the width, and they
            // are rendered as they are inside the attribute.
            @__parser.SetAttribute("Style", "width: 50px;\r\n            ");
            return @__ctrl;
        }
        
        /// <summary>
        /// Checkbox for permanently deleting assets not seen for a given number of days. Its label
        /// is completed by DELCOMPDAYS, and the two render at indexes 3 and 4.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.CheckBox @__BuildControlDELCOMP() {
            System.Web.UI.WebControls.CheckBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.CheckBox();
            this.@DELCOMP = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "DELCOMP";
            @__ctrl.Text = "Permanently delete assets not seen in the last";
            return @__ctrl;
        }
        
        /// <summary>
        /// Same rule as NACOMPDAYS: the box must hold a non-empty run of digits before the head
        /// script will post the form.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox @__BuildControlDELCOMPDAYS() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.@DELCOMPDAYS = @__ctrl;
            System.Web.UI.IAttributeAccessor @__parser = ((System.Web.UI.IAttributeAccessor)(@__ctrl));
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "DELCOMPDAYS";
            @__ctrl.CssClass = "digits required stylish";
            @__parser.SetAttribute("Style", "width: 50px;\r\n            ");
            return @__ctrl;
        }
        
        /// <summary>
        /// First of four Active Directory computer checkboxes (RMADCOMP, NAADCOMP, RMDICOMP and
        /// NADICOMP). These are the only controls built here that carry the class OR, and they
        /// render at indexes 5 to 8, each on its own line.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.CheckBox @__BuildControlRMADCOMP() {
            System.Web.UI.WebControls.CheckBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.CheckBox();
            this.@RMADCOMP = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            // Here the class is set before the id, while the next three builders set the id first.
            // For these two plain properties the order does not change the output.
            @__ctrl.CssClass = "OR";
            @__ctrl.ID = "RMADCOMP";
            @__ctrl.Text = "Remove computers not found in Active Directory from the Ralvorix database.";
            return @__ctrl;
        }
        
        /// <summary>
        /// Marks computers that are missing from Active Directory as non-active, where RMADCOMP
        /// removes them instead. Rendered at index 6.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.CheckBox @__BuildControlNAADCOMP() {
            System.Web.UI.WebControls.CheckBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.CheckBox();
            this.@NAADCOMP = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "NAADCOMP";
            @__ctrl.CssClass = "OR";
            @__ctrl.Text = "Set Computers to non-active if not found in Active Directory.";
            return @__ctrl;
        }
        
        /// <summary>
        /// Removes computers that are disabled in Active Directory. Rendered at index 7, after a
        /// dotted divider that separates it from the missing-computer pair.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.CheckBox @__BuildControlRMDICOMP() {
            System.Web.UI.WebControls.CheckBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.CheckBox();
            this.@RMDICOMP = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "RMDICOMP";
            @__ctrl.CssClass = "OR";
            @__ctrl.Text = "Remove Computers disabled in Active Directory from the Ralvorix database.";
            return @__ctrl;
        }
        
        /// <summary>
        /// Marks disabled computers as non-active, the counterpart of RMDICOMP. Rendered at index
        /// 8.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.CheckBox @__BuildControlNADICOMP() {
            System.Web.UI.WebControls.CheckBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.CheckBox();
            this.@NADICOMP = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "NADICOMP";
            @__ctrl.CssClass = "OR";
            @__ctrl.Text = "Set computers to non-active if disabled in Active Directory.";
            return @__ctrl;
        }
        
        /// <summary>
        /// Refreshes directory details for computers. It has no class and renders at index 9, the
        /// last control before the resource slice that leads into the user options.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.CheckBox @__BuildControlREFRADCOMP() {
            System.Web.UI.WebControls.CheckBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.CheckBox();
            this.@REFRADCOMP = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "REFRADCOMP";
            @__ctrl.Text = "Refresh active directory computer details (OU,description,... )";
            return @__ctrl;
        }
        
        /// <summary>
        /// First of the three user options, rendered at index 10. It removes users missing from
        /// Active Directory.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.CheckBox @__BuildControlRMADUSER() {
            System.Web.UI.WebControls.CheckBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.CheckBox();
            this.@RMADUSER = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "RMADUSER";
            @__ctrl.Text = "Remove users not found in Active Directory from the Ralvorix database.";
            return @__ctrl;
        }
        
        /// <summary>
        /// Removes users disabled in Active Directory; rendered at index 11.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.CheckBox @__BuildControlRMDIUSER() {
            System.Web.UI.WebControls.CheckBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.CheckBox();
            this.@RMDIUSER = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "RMDIUSER";
            @__ctrl.Text = "Remove users disabled in Active Directory from the Ralvorix database.";
            return @__ctrl;
        }
        
        /// <summary>
        /// Refreshes user details from Active Directory; rendered at index 12, the last control of
        /// the asset section.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.CheckBox @__BuildControlREFRADUSERS() {
            System.Web.UI.WebControls.CheckBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.CheckBox();
            this.@REFRADUSERS = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "REFRADUSERS";
            @__ctrl.Text = "Refresh Active Directory user details (Department, telephone,... ) in the Ralvorix database.";
            return @__ctrl;
        }
        
        /// <summary>
        /// History cleanup checkbox. Its label is completed by DELHISTDAYS and the word days, at
        /// render indexes 13 and 14.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.CheckBox @__BuildControlDELHIST() {
            System.Web.UI.WebControls.CheckBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.CheckBox();
            this.@DELHIST = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "DELHIST";
            @__ctrl.Text = "Delete history from all history tables after";
            return @__ctrl;
        }
        
        /// <summary>
        /// Days after which history is deleted. It uses the same digits-and-required rule, so it
        /// must hold a whole number even when DELHIST is unchecked.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox @__BuildControlDELHISTDAYS() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.@DELHISTDAYS = @__ctrl;
            System.Web.UI.IAttributeAccessor @__parser = ((System.Web.UI.IAttributeAccessor)(@__ctrl));
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.CssClass = "digits required stylish";
            @__ctrl.ID = "DELHISTDAYS";
            @__parser.SetAttribute("Style", "width: 50px;\r\n            ");
            return @__ctrl;
        }
        
        /// <summary>
        /// Eventlog retention in days, rendered at index 15 after a plain label rather than a
        /// checkbox. Because it is required, a value must always be entered.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox @__BuildControlDELEVENTDAYS() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.@DELEVENTDAYS = @__ctrl;
            System.Web.UI.IAttributeAccessor @__parser = ((System.Web.UI.IAttributeAccessor)(@__ctrl));
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "DELEVENTDAYS";
            @__ctrl.CssClass = "digits required stylish";
            @__parser.SetAttribute("Style", "width: 50px;\r\n            ");
            return @__ctrl;
        }
        
        /// <summary>
        /// System errorlog retention in days, rendered at index 16. It uses the same
        /// digits-and-required rule.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox @__BuildControlDELSYSLOGDAYS() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.@DELSYSLOGDAYS = @__ctrl;
            System.Web.UI.IAttributeAccessor @__parser = ((System.Web.UI.IAttributeAccessor)(@__ctrl));
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "DELSYSLOGDAYS";
            @__ctrl.CssClass = "digits required stylish";
            @__parser.SetAttribute("Style", "width: 50px;\r\n            ");
            return @__ctrl;
        }
        
        /// <summary>
        /// Logon information retention in days, rendered at index 17.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox @__BuildControlDELLOGONINFO() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.@DELLOGONINFO = @__ctrl;
            System.Web.UI.IAttributeAccessor @__parser = ((System.Web.UI.IAttributeAccessor)(@__ctrl));
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "DELLOGONINFO";
            @__ctrl.CssClass = "digits required stylish";
            @__parser.SetAttribute("Style", "width: 50px;\r\n            ");
            return @__ctrl;
        }
        
        /// <summary>
        /// Uptime data retention in days, rendered at index 18.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox @__BuildControlDELUptimeDays() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.@DELUptimeDays = @__ctrl;
            System.Web.UI.IAttributeAccessor @__parser = ((System.Web.UI.IAttributeAccessor)(@__ctrl));
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "DELUptimeDays";
            @__ctrl.CssClass = "digits required stylish";
            @__parser.SetAttribute("Style", "width: 50px;\r\n            ");
            return @__ctrl;
        }
        
        /// <summary>
        /// Deployment log retention in days, rendered at index 19.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox @__BuildControlDELDEPLOYMENTLOGDAYS() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.@DELDEPLOYMENTLOGDAYS = @__ctrl;
            System.Web.UI.IAttributeAccessor @__parser = ((System.Web.UI.IAttributeAccessor)(@__ctrl));
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "DELDEPLOYMENTLOGDAYS";
            @__ctrl.CssClass = "digits required stylish";
            @__parser.SetAttribute("Style", "width: 50px;\r\n            ");
            return @__ctrl;
        }
        
        /// <summary>
        /// Configuration log retention in days, rendered at index 20. The lower-case id is what the
        /// rendered element carries, so any script or lookup must use it exactly as written.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox @__BuildControldelconfigurationlogdays() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.@delconfigurationlogdays = @__ctrl;
            System.Web.UI.IAttributeAccessor @__parser = ((System.Web.UI.IAttributeAccessor)(@__ctrl));
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "delconfigurationlogdays";
            @__ctrl.CssClass = "digits required stylish";
            @__parser.SetAttribute("Style", "width: 50px;\r\n            ");
            return @__ctrl;
        }
        
        /// <summary>
        /// Login log retention in days, rendered at index 21, the last history field.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox @__BuildControldelloginlogdays() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.@delloginlogdays = @__ctrl;
            System.Web.UI.IAttributeAccessor @__parser = ((System.Web.UI.IAttributeAccessor)(@__ctrl));
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "delloginlogdays";
            @__ctrl.CssClass = "digits required stylish";
            @__parser.SetAttribute("Style", "width: 50px;\r\n            ");
            return @__ctrl;
        }
        
        /// <summary>
        /// Turns scan logging on; rendered at index 22 in the first row of the scan logging table.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.CheckBox @__BuildControlKEEPSCANLOGS() {
            System.Web.UI.WebControls.CheckBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.CheckBox();
            this.@KEEPSCANLOGS = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "KEEPSCANLOGS";
            @__ctrl.Text = "Enable scan logging";
            return @__ctrl;
        }
        
        /// <summary>
        /// Deletion checkbox for scan logs, rendered at index 23. Its label ends in a space so that
        /// the days box from index 24 follows on the same line.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.CheckBox @__BuildControlDELETESCANLOGS() {
            System.Web.UI.WebControls.CheckBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.CheckBox();
            this.@DELETESCANLOGS = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "DELETESCANLOGS";
            @__ctrl.Text = "Delete scan logs after ";
            return @__ctrl;
        }
        
        /// <summary>
        /// Number of days used by the scan log deletion row, rendered at index 24 right after
        /// DELETESCANLOGS. Its style indentation is deeper than the other day boxes, but it renders
        /// with the same 50px width.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox @__BuildControlKEEPSCANLOGSDAYS() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.@KEEPSCANLOGSDAYS = @__ctrl;
            System.Web.UI.IAttributeAccessor @__parser = ((System.Web.UI.IAttributeAccessor)(@__ctrl));
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "KEEPSCANLOGSDAYS";
            @__ctrl.CssClass = "digits required stylish";
            @__parser.SetAttribute("Style", "width: 50px;\r\n                        ");
            return @__ctrl;
        }
        
        /// <summary>
        /// Turns proxy use on; rendered at index 25 in a cell spanning the proxy table's three
        /// columns.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.CheckBox @__BuildControlenableProxy() {
            System.Web.UI.WebControls.CheckBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.CheckBox();
            this.@enableProxy = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "enableProxy";
            @__ctrl.Text = "Enable Proxy Server";
            return @__ctrl;
        }
        
        /// <summary>
        /// Proxy host name, rendered at index 26. It carries required but not digits, so any
        /// non-empty text passes the script check, while an empty box blocks the post even when
        /// enableProxy is unchecked.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox @__BuildControlproxyName() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.@proxyName = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "proxyName";
            @__ctrl.CssClass = "required stylish";
            return @__ctrl;
        }
        
        /// <summary>
        /// Proxy port, rendered at index 27. The Width property is emitted as a 55px inline width,
        /// unlike the day boxes that set width through a raw style attribute; digits and required
        /// mean, for example, that 8080 passes and 80a fails.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox @__BuildControlproxyPort() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.@proxyPort = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.CssClass = "digits required stylish";
            @__ctrl.ID = "proxyPort";
            @__ctrl.Width = new System.Web.UI.WebControls.Unit(55D, System.Web.UI.WebControls.UnitType.Pixel);
            return @__ctrl;
        }
        
        /// <summary>
        /// Turns proxy authorization on; rendered at index 28 in a full-width row.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.CheckBox @__BuildControlenableProxyAuth() {
            System.Web.UI.WebControls.CheckBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.CheckBox();
            this.@enableProxyAuth = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "enableProxyAuth";
            @__ctrl.Text = "Enable Proxy Authorization";
            return @__ctrl;
        }
        
        /// <summary>
        /// Proxy user name, rendered at index 29. It is required for the script check, and
        /// autocomplete off asks the browser not to offer saved entries.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox @__BuildControlproxyLogin() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.@proxyLogin = @__ctrl;
            System.Web.UI.IAttributeAccessor @__parser = ((System.Web.UI.IAttributeAccessor)(@__ctrl));
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.CssClass = "required stylish";
            @__ctrl.ID = "proxyLogin";
            @__parser.SetAttribute("autocomplete", "off");
            return @__ctrl;
        }
        
        /// <summary>
        /// Proxy password, rendered at index 30. In password mode a TextBox does not write its Text
        /// back into the page, so the box always renders empty even when a value was assigned on
        /// the server.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox @__BuildControlproxyPassword() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.@proxyPassword = @__ctrl;
            System.Web.UI.IAttributeAccessor @__parser = ((System.Web.UI.IAttributeAccessor)(@__ctrl));
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "proxyPassword";
            @__ctrl.CssClass = "required stylish";
            @__ctrl.TextMode = System.Web.UI.WebControls.TextBoxMode.Password;
            @__parser.SetAttribute("autocomplete", "off");
            return @__ctrl;
        }
        
        /// <summary>
        /// Literal shown in the table cell with id proxyhashtd, next to the password box, at index
        /// 31. It gets no skin and no text here, and a Literal writes only its Text with no
        /// surrounding tag, so the cell stays empty unless Text is assigned before rendering.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Literal @__BuildControlproxyhash() {
            System.Web.UI.WebControls.Literal @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Literal();
            this.@proxyhash = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "proxyhash";
            return @__ctrl;
        }
        
        /// <summary>
        /// Proxy domain, rendered at index 32. Its class is set as a raw attribute with no required
        /// or digits, so the script accepts an empty value.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox @__BuildControlproxyDomain() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.@proxyDomain = @__ctrl;
            System.Web.UI.IAttributeAccessor @__parser = ((System.Web.UI.IAttributeAccessor)(@__ctrl));
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__parser.SetAttribute("class", "stylish");
            @__ctrl.ID = "proxyDomain";
            @__parser.SetAttribute("autocomplete", "off");
            return @__ctrl;
        }
        
        /// <summary>
        /// Turns warranty tracking on for this server; rendered at index 33, between two resource
        /// slices.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.CheckBox @__BuildControlenableWarrantyScanning() {
            System.Web.UI.WebControls.CheckBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.CheckBox();
            this.@enableWarrantyScanning = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "enableWarrantyScanning";
            @__ctrl.Text = "Enable Warranty tracking on this server";
            return @__ctrl;
        }
        
        /// <summary>
        /// First of four event level checkboxes (warning, information, success audit and failure),
        /// rendered at indexes 34 to 37, each on its own line.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.CheckBox @__BuildControlchkscanevwarning() {
            System.Web.UI.WebControls.CheckBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.CheckBox();
            this.@chkscanevwarning = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "chkscanevwarning";
            @__ctrl.Text = "Scan Warning events.";
            return @__ctrl;
        }
        
        /// <summary>
        /// Information event scanning; rendered at index 35.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.CheckBox @__BuildControlchkscanevinformation() {
            System.Web.UI.WebControls.CheckBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.CheckBox();
            this.@chkscanevinformation = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "chkscanevinformation";
            @__ctrl.Text = "Scan Information events.";
            return @__ctrl;
        }
        
        /// <summary>
        /// Success audit event scanning; rendered at index 36.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.CheckBox @__BuildControlchkscanevsuccess() {
            System.Web.UI.WebControls.CheckBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.CheckBox();
            this.@chkscanevsuccess = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "chkscanevsuccess";
            @__ctrl.Text = "Scan Success audit events.";
            return @__ctrl;
        }
        
        /// <summary>
        /// Failure event scanning; rendered at index 37, followed by the resource slice that starts
        /// the numeric settings table.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.CheckBox @__BuildControlchkscanevfailure() {
            System.Web.UI.WebControls.CheckBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.CheckBox();
            this.@chkscanevfailure = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "chkscanevfailure";
            @__ctrl.Text = "Scan Failure events.";
            return @__ctrl;
        }
        
        /// <summary>
        /// Listener port, rendered at index 38. Its classes include digits but not required, so a
        /// blank box passes the script check while 80a does not.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox @__BuildControlListenport() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.@Listenport = @__ctrl;
            System.Web.UI.IAttributeAccessor @__parser = ((System.Web.UI.IAttributeAccessor)(@__ctrl));
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "Listenport";
            @__ctrl.CssClass = "digits stylish";
            @__parser.SetAttribute("Style", "width: 60px;\r\n                        ");
            return @__ctrl;
        }
        
        /// <summary>
        /// Concurrent thread count, rendered at index 39. Like Listenport, it may be blank but must
        /// otherwise contain only digits.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox @__BuildControlConcurrentThreads() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.@ConcurrentThreads = @__ctrl;
            System.Web.UI.IAttributeAccessor @__parser = ((System.Web.UI.IAttributeAccessor)(@__ctrl));
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "ConcurrentThreads";
            @__ctrl.CssClass = "digits stylish";
            @__parser.SetAttribute("Style", "width: 60px;\r\n                        ");
            return @__ctrl;
        }
        
        /// <summary>
        /// IP scan thread count, rendered at index 40, with the same optional digits rule.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox @__BuildControlIPscanThreads() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.@IPscanThreads = @__ctrl;
            System.Web.UI.IAttributeAccessor @__parser = ((System.Web.UI.IAttributeAccessor)(@__ctrl));
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "IPscanThreads";
            @__ctrl.CssClass = "digits stylish";
            @__parser.SetAttribute("Style", "width: 60px;\r\n                        ");
            return @__ctrl;
        }
        
        /// <summary>
        /// Maximum deployment threads, rendered at index 41 and followed by the text explaining it
        /// as the number of simultaneous deployments.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox @__BuildControlMaxDeploymentThreads() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.@MaxDeploymentThreads = @__ctrl;
            System.Web.UI.IAttributeAccessor @__parser = ((System.Web.UI.IAttributeAccessor)(@__ctrl));
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "MaxDeploymentThreads";
            @__ctrl.CssClass = "digits stylish";
            @__parser.SetAttribute("Style", "width: 60px;\r\n                        ");
            return @__ctrl;
        }
        
        /// <summary>
        /// Default encryption checkbox at index 42. It is built and added on every request but
        /// rendered only when Servers has more than one row, where it is labelled as a global
        /// setting.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.CheckBox @__BuildControlDefaultEncryption() {
            System.Web.UI.WebControls.CheckBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.CheckBox();
            this.@DefaultEncryption = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "DefaultEncryption";
            @__ctrl.CssClass = "stylish";
            @__ctrl.Text = "Use default encryption key.";
            return @__ctrl;
        }
        
        /// <summary>
        /// Rename detection checkbox at index 43, the last control built and rendered.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.CheckBox @__BuildControlrenamedComputerDetection() {
            System.Web.UI.WebControls.CheckBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.CheckBox();
            this.@renamedComputerDetection = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "renamedComputerDetection";
            @__ctrl.Text = "Detect when a computer has been renamed.";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the MainContent template. It calls the 44 builders in a fixed order and appends
        /// each result to the container, so MAKEACTIVE lands at Controls[0] and
        /// renamedComputerDetection at Controls[43]. It then installs __RenderContent2. Inserting,
        /// removing or reordering a builder shifts every later index that __RenderContent2 uses;
        /// one extra control before proxyPassword, for example, would make Controls[30] draw that
        /// control in the password row.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent2(System.Web.UI.Control @__ctrl) {
            System.Web.UI.WebControls.CheckBox @__ctrl2 = this.@__BuildControlMAKEACTIVE();
            // AddParsedSubObject appends the object to the container's Controls collection.
            // __parser and __parser2 are pointed at the same container before each append.
            System.Web.UI.Control @__parser = @__ctrl;
            System.Web.UI.IParserAccessor @__parser2 = ((System.Web.UI.IParserAccessor)(@__parser));
            @__parser2.AddParsedSubObject(@__ctrl2);
            System.Web.UI.WebControls.CheckBox @__ctrl3 = this.@__BuildControlNACOMP();
            @__parser = @__ctrl;
            @__parser2 = ((System.Web.UI.IParserAccessor)(@__parser));
            @__parser2.AddParsedSubObject(@__ctrl3);
            System.Web.UI.WebControls.TextBox @__ctrl4 = this.@__BuildControlNACOMPDAYS();
            @__parser = @__ctrl;
            @__parser2 = ((System.Web.UI.IParserAccessor)(@__parser));
            @__parser2.AddParsedSubObject(@__ctrl4);
            System.Web.UI.WebControls.CheckBox @__ctrl5 = this.@__BuildControlDELCOMP();
            @__parser = @__ctrl;
            @__parser2 = ((System.Web.UI.IParserAccessor)(@__parser));
            @__parser2.AddParsedSubObject(@__ctrl5);
            System.Web.UI.WebControls.TextBox @__ctrl6 = this.@__BuildControlDELCOMPDAYS();
            @__parser = @__ctrl;
            @__parser2 = ((System.Web.UI.IParserAccessor)(@__parser));
            @__parser2.AddParsedSubObject(@__ctrl6);
            System.Web.UI.WebControls.CheckBox @__ctrl7 = this.@__BuildControlRMADCOMP();
            @__parser = @__ctrl;
            @__parser2 = ((System.Web.UI.IParserAccessor)(@__parser));
            @__parser2.AddParsedSubObject(@__ctrl7);
            System.Web.UI.WebControls.CheckBox @__ctrl8 = this.@__BuildControlNAADCOMP();
            @__parser = @__ctrl;
            @__parser2 = ((System.Web.UI.IParserAccessor)(@__parser));
            @__parser2.AddParsedSubObject(@__ctrl8);
            System.Web.UI.WebControls.CheckBox @__ctrl9 = this.@__BuildControlRMDICOMP();
            @__parser = @__ctrl;
            @__parser2 = ((System.Web.UI.IParserAccessor)(@__parser));
            @__parser2.AddParsedSubObject(@__ctrl9);
            System.Web.UI.WebControls.CheckBox @__ctrl10 = this.@__BuildControlNADICOMP();
            @__parser = @__ctrl;
            @__parser2 = ((System.Web.UI.IParserAccessor)(@__parser));
            @__parser2.AddParsedSubObject(@__ctrl10);
            System.Web.UI.WebControls.CheckBox @__ctrl11 = this.@__BuildControlREFRADCOMP();
            @__parser = @__ctrl;
            @__parser2 = ((System.Web.UI.IParserAccessor)(@__parser));
            @__parser2.AddParsedSubObject(@__ctrl11);
            System.Web.UI.WebControls.CheckBox @__ctrl12 = this.@__BuildControlRMADUSER();
            @__parser = @__ctrl;
            @__parser2 = ((System.Web.UI.IParserAccessor)(@__parser));
            @__parser2.AddParsedSubObject(@__ctrl12);
            System.Web.UI.WebControls.CheckBox @__ctrl13 = this.@__BuildControlRMDIUSER();
            @__parser = @__ctrl;
            @__parser2 = ((System.Web.UI.IParserAccessor)(@__parser));
            @__parser2.AddParsedSubObject(@__ctrl13);
            System.Web.UI.WebControls.CheckBox @__ctrl14 = this.@__BuildControlREFRADUSERS();
            @__parser = @__ctrl;
            @__parser2 = ((System.Web.UI.IParserAccessor)(@__parser));
            @__parser2.AddParsedSubObject(@__ctrl14);
            System.Web.UI.WebControls.CheckBox @__ctrl15 = this.@__BuildControlDELHIST();
            @__parser = @__ctrl;
            @__parser2 = ((System.Web.UI.IParserAccessor)(@__parser));
            @__parser2.AddParsedSubObject(@__ctrl15);
            System.Web.UI.WebControls.TextBox @__ctrl16 = this.@__BuildControlDELHISTDAYS();
            @__parser = @__ctrl;
            @__parser2 = ((System.Web.UI.IParserAccessor)(@__parser));
            @__parser2.AddParsedSubObject(@__ctrl16);
            System.Web.UI.WebControls.TextBox @__ctrl17 = this.@__BuildControlDELEVENTDAYS();
            @__parser = @__ctrl;
            @__parser2 = ((System.Web.UI.IParserAccessor)(@__parser));
            @__parser2.AddParsedSubObject(@__ctrl17);
            System.Web.UI.WebControls.TextBox @__ctrl18 = this.@__BuildControlDELSYSLOGDAYS();
            @__parser = @__ctrl;
            @__parser2 = ((System.Web.UI.IParserAccessor)(@__parser));
            @__parser2.AddParsedSubObject(@__ctrl18);
            System.Web.UI.WebControls.TextBox @__ctrl19 = this.@__BuildControlDELLOGONINFO();
            @__parser = @__ctrl;
            @__parser2 = ((System.Web.UI.IParserAccessor)(@__parser));
            @__parser2.AddParsedSubObject(@__ctrl19);
            System.Web.UI.WebControls.TextBox @__ctrl20 = this.@__BuildControlDELUptimeDays();
            @__parser = @__ctrl;
            @__parser2 = ((System.Web.UI.IParserAccessor)(@__parser));
            @__parser2.AddParsedSubObject(@__ctrl20);
            System.Web.UI.WebControls.TextBox @__ctrl21 = this.@__BuildControlDELDEPLOYMENTLOGDAYS();
            @__parser = @__ctrl;
            @__parser2 = ((System.Web.UI.IParserAccessor)(@__parser));
            @__parser2.AddParsedSubObject(@__ctrl21);
            System.Web.UI.WebControls.TextBox @__ctrl22 = this.@__BuildControldelconfigurationlogdays();
            @__parser = @__ctrl;
            @__parser2 = ((System.Web.UI.IParserAccessor)(@__parser));
            @__parser2.AddParsedSubObject(@__ctrl22);
            System.Web.UI.WebControls.TextBox @__ctrl23 = this.@__BuildControldelloginlogdays();
            @__parser = @__ctrl;
            @__parser2 = ((System.Web.UI.IParserAccessor)(@__parser));
            @__parser2.AddParsedSubObject(@__ctrl23);
            System.Web.UI.WebControls.CheckBox @__ctrl24 = this.@__BuildControlKEEPSCANLOGS();
            @__parser = @__ctrl;
            @__parser2 = ((System.Web.UI.IParserAccessor)(@__parser));
            @__parser2.AddParsedSubObject(@__ctrl24);
            System.Web.UI.WebControls.CheckBox @__ctrl25 = this.@__BuildControlDELETESCANLOGS();
            @__parser = @__ctrl;
            @__parser2 = ((System.Web.UI.IParserAccessor)(@__parser));
            @__parser2.AddParsedSubObject(@__ctrl25);
            System.Web.UI.WebControls.TextBox @__ctrl26 = this.@__BuildControlKEEPSCANLOGSDAYS();
            @__parser = @__ctrl;
            @__parser2 = ((System.Web.UI.IParserAccessor)(@__parser));
            @__parser2.AddParsedSubObject(@__ctrl26);
            System.Web.UI.WebControls.CheckBox @__ctrl27 = this.@__BuildControlenableProxy();
            @__parser = @__ctrl;
            @__parser2 = ((System.Web.UI.IParserAccessor)(@__parser));
            @__parser2.AddParsedSubObject(@__ctrl27);
            System.Web.UI.WebControls.TextBox @__ctrl28 = this.@__BuildControlproxyName();
            @__parser = @__ctrl;
            @__parser2 = ((System.Web.UI.IParserAccessor)(@__parser));
            @__parser2.AddParsedSubObject(@__ctrl28);
            System.Web.UI.WebControls.TextBox @__ctrl29 = this.@__BuildControlproxyPort();
            @__parser = @__ctrl;
            @__parser2 = ((System.Web.UI.IParserAccessor)(@__parser));
            @__parser2.AddParsedSubObject(@__ctrl29);
            System.Web.UI.WebControls.CheckBox @__ctrl30 = this.@__BuildControlenableProxyAuth();
            @__parser = @__ctrl;
            @__parser2 = ((System.Web.UI.IParserAccessor)(@__parser));
            @__parser2.AddParsedSubObject(@__ctrl30);
            System.Web.UI.WebControls.TextBox @__ctrl31 = this.@__BuildControlproxyLogin();
            @__parser = @__ctrl;
            @__parser2 = ((System.Web.UI.IParserAccessor)(@__parser));
            @__parser2.AddParsedSubObject(@__ctrl31);
            System.Web.UI.WebControls.TextBox @__ctrl32 = this.@__BuildControlproxyPassword();
            @__parser = @__ctrl;
            @__parser2 = ((System.Web.UI.IParserAccessor)(@__parser));
            @__parser2.AddParsedSubObject(@__ctrl32);
            System.Web.UI.WebControls.Literal @__ctrl33 = this.@__BuildControlproxyhash();
            @__parser = @__ctrl;
            @__parser2 = ((System.Web.UI.IParserAccessor)(@__parser));
            @__parser2.AddParsedSubObject(@__ctrl33);
            System.Web.UI.WebControls.TextBox @__ctrl34 = this.@__BuildControlproxyDomain();
            @__parser = @__ctrl;
            @__parser2 = ((System.Web.UI.IParserAccessor)(@__parser));
            @__parser2.AddParsedSubObject(@__ctrl34);
            System.Web.UI.WebControls.CheckBox @__ctrl35 = this.@__BuildControlenableWarrantyScanning();
            @__parser = @__ctrl;
            @__parser2 = ((System.Web.UI.IParserAccessor)(@__parser));
            @__parser2.AddParsedSubObject(@__ctrl35);
            System.Web.UI.WebControls.CheckBox @__ctrl36 = this.@__BuildControlchkscanevwarning();
            @__parser = @__ctrl;
            @__parser2 = ((System.Web.UI.IParserAccessor)(@__parser));
            @__parser2.AddParsedSubObject(@__ctrl36);
            System.Web.UI.WebControls.CheckBox @__ctrl37 = this.@__BuildControlchkscanevinformation();
            @__parser = @__ctrl;
            @__parser2 = ((System.Web.UI.IParserAccessor)(@__parser));
            @__parser2.AddParsedSubObject(@__ctrl37);
            System.Web.UI.WebControls.CheckBox @__ctrl38 = this.@__BuildControlchkscanevsuccess();
            @__parser = @__ctrl;
            @__parser2 = ((System.Web.UI.IParserAccessor)(@__parser));
            @__parser2.AddParsedSubObject(@__ctrl38);
            System.Web.UI.WebControls.CheckBox @__ctrl39 = this.@__BuildControlchkscanevfailure();
            @__parser = @__ctrl;
            @__parser2 = ((System.Web.UI.IParserAccessor)(@__parser));
            @__parser2.AddParsedSubObject(@__ctrl39);
            System.Web.UI.WebControls.TextBox @__ctrl40 = this.@__BuildControlListenport();
            @__parser = @__ctrl;
            @__parser2 = ((System.Web.UI.IParserAccessor)(@__parser));
            @__parser2.AddParsedSubObject(@__ctrl40);
            System.Web.UI.WebControls.TextBox @__ctrl41 = this.@__BuildControlConcurrentThreads();
            @__parser = @__ctrl;
            @__parser2 = ((System.Web.UI.IParserAccessor)(@__parser));
            @__parser2.AddParsedSubObject(@__ctrl41);
            System.Web.UI.WebControls.TextBox @__ctrl42 = this.@__BuildControlIPscanThreads();
            @__parser = @__ctrl;
            @__parser2 = ((System.Web.UI.IParserAccessor)(@__parser));
            @__parser2.AddParsedSubObject(@__ctrl42);
            System.Web.UI.WebControls.TextBox @__ctrl43 = this.@__BuildControlMaxDeploymentThreads();
            @__parser = @__ctrl;
            @__parser2 = ((System.Web.UI.IParserAccessor)(@__parser));
            @__parser2.AddParsedSubObject(@__ctrl43);
            System.Web.UI.WebControls.CheckBox @__ctrl44 = this.@__BuildControlDefaultEncryption();
            @__parser = @__ctrl;
            @__parser2 = ((System.Web.UI.IParserAccessor)(@__parser));
            @__parser2.AddParsedSubObject(@__ctrl44);
            System.Web.UI.WebControls.CheckBox @__ctrl45 = this.@__BuildControlrenamedComputerDetection();
            @__parser = @__ctrl;
            @__parser2 = ((System.Web.UI.IParserAccessor)(@__parser));
            @__parser2.AddParsedSubObject(@__ctrl45);
            // Once a render delegate is set, the container does not render its children itself.
            // __RenderContent2 must call RenderControl for each index, or that control does not
            // appear.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent2));
        }
        
        /// <summary>
        /// Writes the main area: a loading indicator, the server tabs, then the option sections.
        /// Each section mixes fixed text, resource slices that continue from 10043 and end at 17768
        /// (17417 + 351), and child controls drawn by index. Three separate checks on Servers
        /// having more than one row shape the output: the tab list, a top border on the first bar,
        /// and the DefaultEncryption row. With zero or one row, none of these three appears.
        /// </summary>
        private void @__RenderContent2(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            // Resumes the shared resource at 10043, where the head template's slices stopped.
            this.WriteUTF8ResourceString(@__w, 10043, 369, true);
            
            #line 196 "..\..\Configuration\ServerOptions\Default.aspx"
            __w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            // Completes the loading image path after the prefix and closes the Processing block
            // that is shown while work is in progress.
            __w.Write("images/loading.gif\' /><div style=\'float:left;\'>Processing ...</div></div>" +
                    "\r\n \r\n         ");
            
            #line 209 "..\..\Configuration\ServerOptions\Default.aspx"
            // With zero or one server row, no tab list is written. Example: for rows A, B and C
            // with Scanserver equal to B, the loop writes an ordinary tab for A, a current tab
            // with a delete link for B, then an ordinary tab for C, in row order.
            if (Servers.Rows.Count > 1)
            {
                
            #line default
            #line hidden
                this.WriteUTF8ResourceString(@__w, 10412, 506, true);
                
            #line 211 "..\..\Configuration\ServerOptions\Default.aspx"
                foreach (DataRow sqlrow in Servers.Rows)
                {
                    // Compares the Servername text with Scanserver exactly, so any difference in
                    // case or spacing sends the row to the other-server branch. A DBNull value
                    // becomes an empty string through ToString.
                    if (sqlrow["Servername"].ToString() == Scanserver)
                    {
                        
            #line default
            #line hidden
                // Opening markup for the tab of the server that matches Scanserver; the encoded
                // name fills it in next.
                this.WriteUTF8ResourceString(@__w, 10918, 791, true);
                        
            #line 213 "..\..\Configuration\ServerOptions\Default.aspx"
                        // The encoded server name is written three times for the matching row:
                        // into two attributes and into the visible tab text.
                        __w.Write(HttpUtility.HtmlEncode(sqlrow["Servername"]));
                        
            #line default
            #line hidden
                        __w.Write("\" rel=\"");
                        
            #line 213 "..\..\Configuration\ServerOptions\Default.aspx"
                        __w.Write(HttpUtility.HtmlEncode(sqlrow["Servername"]));
                        
            #line default
            #line hidden
                        // The matching server's span carries tabID=60 in its lang attribute, while
                        // every other server's span carries tabID=63.
                        __w.Write("\">\r\n                                            <span lang=\"default.aspx?tabID=60\">\r\n                                                ");
                        
            #line 215 "..\..\Configuration\ServerOptions\Default.aspx"
                        __w.Write(HttpUtility.HtmlEncode(sqlrow["Servername"]));
                        
            #line default
            #line hidden
                        // Only the tab of the server matching Scanserver gets this delete link. It
                        // points at the scanning server actions page with action=delserver and the
                        // server name as the server parameter.
                        __w.Write("</span> </a>\r\n                                        <a class=\"delserver\" rel=\"Delete Serve" +
                                "r\" href=\"");
                        
            #line 216 "..\..\Configuration\ServerOptions\Default.aspx"
                        __w.Write(GARTATRO.General.PathPrefix());
                        
            #line default
            #line hidden
                        __w.Write("Scanning/ScanningMethods/ScanningServerActions.aspx?action=delserver&server=");
                        
            #line 216 "..\..\Configuration\ServerOptions\Default.aspx"
                        __w.Write(HttpUtility.HtmlEncode(sqlrow["Servername"].ToString()));
                        
            #line default
            #line hidden
                        // Closes the current server's tab markup; this 411-byte slice ends at
                        // 12120, where the other-server slice begins.
                        this.WriteUTF8ResourceString(@__w, 11709, 411, true);
                    }
                    else
                    {
                        
            #line default
            #line hidden
                // Opening markup for a server that does not match Scanserver; these tabs get no
                // delete link.
                this.WriteUTF8ResourceString(@__w, 12120, 784, true);
                        
            #line 223 "..\..\Configuration\ServerOptions\Default.aspx"
                        __w.Write(HttpUtility.HtmlEncode(sqlrow["Servername"]));
                        
            #line default
            #line hidden
                        __w.Write("\" rel=\"");
                        
            #line 223 "..\..\Configuration\ServerOptions\Default.aspx"
                        __w.Write(HttpUtility.HtmlEncode(sqlrow["Servername"]));
                        
            #line default
            #line hidden
                        __w.Write("\">\r\n                                            <span lang=\"default.aspx?tabID=63\">\r\n                                                ");
                        
            #line 225 "..\..\Configuration\ServerOptions\Default.aspx"
                        __w.Write(HttpUtility.HtmlEncode(sqlrow["Servername"]));
                        
            #line default
            #line hidden
                        // Closes one non-matching tab; the loop then moves to the next row.
                        this.WriteUTF8ResourceString(@__w, 12904, 317, true);
                    }
                }
                
            #line default
            #line hidden
                // Written once after the loop to close the tab list. It is still inside the
                // more-than-one-row check.
                this.WriteUTF8ResourceString(@__w, 13221, 292, true);
            }

            #line default
            #line hidden
            __w.Write("\r\n    <div class=\"config\" id=\"configcont\">\r\n\r\n        <div class=\"configbarto" +
                    "p\"   ");
            
            #line 236 "..\..\Configuration\ServerOptions\Default.aspx"
            // Adds a top border to the first option bar only when the tab list above it has been
            // written, repeating the same row-count test.
            if (Servers.Rows.Count > 1)
            { 
            
            #line default
            #line hidden
                __w.Write("style=\"border-top: 1px solid #B6B6B6;\" ");
            
            #line 237 "..\..\Configuration\ServerOptions\Default.aspx"
             }
            
            #line default
            #line hidden
            // Opens the asset cleanup bar with an Online Help link that opens in a new window. The
            // image source is finished by the prefix and the resource slice that follow.
            __w.Write(">\r\n            Asset Cleanup Options <a href=\"http://www.docs.example/kb/167/" +
                    "performing-automated-database-cleanups.html\" class=\"onlinehelp\" target=\"_blank" +
                    "\"><img src=\"");
            
            #line 238 "..\..\Configuration\ServerOptions\Default.aspx"
            __w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            this.WriteUTF8ResourceString(@__w, 13513, 343, true);
            
            #line 240 "..\..\Configuration\ServerOptions\Default.aspx"
            // Controls[0] is MAKEACTIVE. From here on, every index follows the build order in
            // __BuildControlContent2.
            parameterContainer.Controls[0].RenderControl(__w); 
            
            #line default
            #line hidden
            __w.Write("\r\n        <br class=\"clear\" />\r\n        <div style=\"width: 100%\" class=\"sti" +
                    "ppel\">\r\n        </div>\r\n        ");
            
            #line 243 "..\..\Configuration\ServerOptions\Default.aspx"
            // NACOMP at index 1, followed by its days box at index 2 and the word days.
            parameterContainer.Controls[1].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("\r\n        ");
            
            #line 244 "..\..\Configuration\ServerOptions\Default.aspx"
            parameterContainer.Controls[2].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("\r\n        <label>\r\n            days.</label>\r\n        <br class=\"clear\" />\r\n " +
                    "       ");
            
            #line 247 "..\..\Configuration\ServerOptions\Default.aspx"
            // DELCOMP at index 3, followed by DELCOMPDAYS at index 4 and the word days.
            parameterContainer.Controls[3].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("\r\n        ");
            
            #line 248 "..\..\Configuration\ServerOptions\Default.aspx"
            parameterContainer.Controls[4].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("\r\n        <label>\r\n            days.</label>\r\n        <br class=\"clear\" />\r\n " +
                    "       <div style=\"width: 100%\" class=\"stippel\">\r\n        </div>\r\n        <div" +
                    " style=\"width: 100%\" class=\"stippel\">\r\n        </div>\r\n        ");
            
            #line 256 "..\..\Configuration\ServerOptions\Default.aspx"
            // Indexes 5 and 6 are the remove-missing and non-active-if-missing computer options,
            // each followed by a line break.
            parameterContainer.Controls[5].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("\r\n        <br class=\"clear\" />\r\n        ");
            
            #line 257 "..\..\Configuration\ServerOptions\Default.aspx"
            parameterContainer.Controls[6].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("\r\n        <br class=\"clear\" />\r\n        <div style=\"width: 100%\" class=\"sti" +
                    "ppel\">\r\n        </div>\r\n        <div style=\"width: 100%\" class=\"stippel\">" +
                    "\r\n        </div>\r\n        ");
            
            #line 261 "..\..\Configuration\ServerOptions\Default.aspx"
            // Indexes 7 and 8 are the remove-disabled and non-active-if-disabled computer options.
            parameterContainer.Controls[7].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("\r\n        <br class=\"clear\" />\r\n        ");
            
            #line 262 "..\..\Configuration\ServerOptions\Default.aspx"
            parameterContainer.Controls[8].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("\r\n        <br class=\"clear\" />\r\n        <div style=\"width: 100%\" class=\"sti" +
                    "ppel\">\r\n        </div>\r\n        ");
            
            #line 265 "..\..\Configuration\ServerOptions\Default.aspx"
            // REFRADCOMP at index 9, followed by a resource slice and a help link that together
            // open the user options.
            parameterContainer.Controls[9].RenderControl(__w);
            
            #line default
            #line hidden
            this.WriteUTF8ResourceString(@__w, 13856, 287, true);
            
            #line 268 "..\..\Configuration\ServerOptions\Default.aspx"
            __w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/linkext.png\" width=\"15\" height=\"10\" style=\"padding-right:2px;\"/>O" +
                    "nline Help</a></div>\r\n        ");
            
            #line 269 "..\..\Configuration\ServerOptions\Default.aspx"
            // Indexes 10 to 12 are the three Active Directory user options: remove missing, remove
            // disabled and refresh details.
            parameterContainer.Controls[10].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("\r\n        <br class=\"clear\" />\r\n        ");
            
            #line 270 "..\..\Configuration\ServerOptions\Default.aspx"
            parameterContainer.Controls[11].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("\r\n        <br class=\"clear\" />\r\n        ");
            
            #line 271 "..\..\Configuration\ServerOptions\Default.aspx"
            parameterContainer.Controls[12].RenderControl(__w);
            
            #line default
            #line hidden
            // Opens the history cleanup bar with its own Online Help link.
            __w.Write("\r\n        <br class=\"clear\" />\r\n        <div class=\"configbar\">\r\n            H" +
                    "istory Cleanup Options <a href=\"http://www.docs.example/kb/167/performing-auto" +
                    "mated-database-cleanups.html\" class=\"onlinehelp\" target=\"_blank\"><img src=\"");
            
            #line 273 "..\..\Configuration\ServerOptions\Default.aspx"
            __w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/linkext.png\" width=\"15\" height=\"10\" style=\"padding-right:2px;\"/>O" +
                    "nline Help</a></div>\r\n        ");
            
            #line 274 "..\..\Configuration\ServerOptions\Default.aspx"
            // DELHIST at index 13 and DELHISTDAYS at index 14 share one line.
            parameterContainer.Controls[13].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("\r\n        ");
            
            #line 275 "..\..\Configuration\ServerOptions\Default.aspx"
            parameterContainer.Controls[14].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("\r\n        <label>\r\n            days.</label>\r\n        <br class=\"clear\" />\r\n " +
                    "       <label>\r\n            Delete eventlog entries after\r\n        </label>\r\n " +
                    "       ");
            
            #line 280 "..\..\Configuration\ServerOptions\Default.aspx"
            // Indexes 15 to 21 are the day boxes for eventlog, system errorlog, logon information,
            // uptime, deployment, configuration and login logs, each after a plain label.
            parameterContainer.Controls[15].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("\r\n        <label>\r\n            days.</label>\r\n        <br class=\"clear\" />\r\n " +
                    "       <label>\r\n            Delete system errorlog entries after\r\n        </label" +
                    ">\r\n        ");
            
            #line 284 "..\..\Configuration\ServerOptions\Default.aspx"
            parameterContainer.Controls[16].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("\r\n        <label>\r\n            days.</label>\r\n        <br class=\"clear\" />\r\n " +
                    "       <label>\r\n            Delete logon information after\r\n        </label>\r\n    " +
                    "    ");
            
            #line 288 "..\..\Configuration\ServerOptions\Default.aspx"
            parameterContainer.Controls[17].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("\r\n        <label>\r\n            days.</label>\r\n            \r\n            <br" +
                    " class=\"clear\" />\r\n        <label>Delete uptime data after</label> \r\n        ");
            
            #line 291 "..\..\Configuration\ServerOptions\Default.aspx"
            parameterContainer.Controls[18].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("\r\n        <label>\r\n            days.</label>\r\n\r\n        <br class=\"clear\"" +
                    " />\r\n        <label>Delete deployment logs after</label>\r\n        ");
            
            #line 297 "..\..\Configuration\ServerOptions\Default.aspx"
            parameterContainer.Controls[19].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("\r\n        <label> days.</label>\r\n\r\n        <br class=\"clear\" />\r\n        <l" +
                    "abel>Delete configurations logs older than</label>\r\n        ");
            
            #line 301 "..\..\Configuration\ServerOptions\Default.aspx"
            parameterContainer.Controls[20].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("\r\n        <label> days.</label>\r\n\r\n        <br class=\"clear\" />\r\n        <" +
                    "label>Delete login logs after</label>\r\n        ");
            
            #line 305 "..\..\Configuration\ServerOptions\Default.aspx"
            parameterContainer.Controls[21].RenderControl(__w);
            
            #line default
            #line hidden
            // Opens the scan logging bar and a table for its two rows.
            __w.Write("\r\n        <label> days.</label>\r\n\r\n        <br class=\"clear\" />\r\n        <d" +
                    "iv class=\"configbar\">Scan Logging <a href=\"http://www.docs.example/kb/145/ena" +
                    "bling-scan-logging.html\" class=\"onlinehelp\" target=\"_blank\"><img src=\"");
            
            #line 307 "..\..\Configuration\ServerOptions\Default.aspx"
            __w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/linkext.png\" width=\"15\" height=\"10\" style=\"padding-right:2px;\"/>O" +
                    "nline Help</a></div>\r\n        <table>\r\n            <tr>\r\n                <td" +
                    ">\r\n                    ");
            
            #line 310 "..\..\Configuration\ServerOptions\Default.aspx"
            // KEEPSCANLOGS at index 22 fills the first row; DELETESCANLOGS and KEEPSCANLOGSDAYS at
            // 23 and 24 share the second.
            parameterContainer.Controls[22].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n              " +
                    "  <td>\r\n                    ");
            
            #line 315 "..\..\Configuration\ServerOptions\Default.aspx"
            parameterContainer.Controls[23].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("\r\n                    ");
            
            #line 316 "..\..\Configuration\ServerOptions\Default.aspx"
            parameterContainer.Controls[24].RenderControl(__w);
            
            #line default
            #line hidden
            // Closes the scan logging table and opens the proxy server table, whose first row
            // spans three columns.
            __w.Write("\r\n                    <label> days</label>\r\n                </td>\r\n          " +
                    "  </tr>\r\n        </table>\r\n        <br class=\"clear\" />\r\n        <div class=" +
                    "\"configbar\">Proxy Server</div>\r\n        <table>\r\n            <tr>\r\n             " +
                    "   <td colspan=\"3\">");
            
            #line 324 "..\..\Configuration\ServerOptions\Default.aspx"
            // enableProxy at index 25; indexes 26 and 27 follow as the server and port rows.
            parameterContainer.Controls[25].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("</td>\r\n            </tr>\r\n            <tr>\r\n                <td><label>Proxy" +
                    " server: </label></td>\r\n                <td colspan=\"2\">");
            
            #line 328 "..\..\Configuration\ServerOptions\Default.aspx"
            parameterContainer.Controls[26].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write(" </td>\r\n            </tr>\r\n              <tr>\r\n                <td><labe" +
                    "l>Proxy port: </label></td>\r\n                <td colspan=\"2\">");
            
            #line 331 "..\..\Configuration\ServerOptions\Default.aspx"
            parameterContainer.Controls[27].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("</td>\r\n            </tr>\r\n\r\n            <tr>\r\n                <td colspan=\"3" +
                    "\">");
            
            #line 335 "..\..\Configuration\ServerOptions\Default.aspx"
            // enableProxyAuth at index 28, then login, password, the proxyhash cell and domain at
            // indexes 29 to 32.
            parameterContainer.Controls[28].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("</td>\r\n            </tr>            \r\n            <tr>\r\n                <td><l" +
                    "abel>Username: </label></td>\r\n                <td>");
            
            #line 339 "..\..\Configuration\ServerOptions\Default.aspx"
            parameterContainer.Controls[29].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("</td>\r\n                <td></td>\r\n            </tr>            \r\n            " +
                    "<tr>\r\n                <td><label>Password: </label></td>\r\n                <td>" +
                    " ");
            
            #line 342 "..\..\Configuration\ServerOptions\Default.aspx"
            parameterContainer.Controls[30].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write(" </td>\r\n                <td id=\"proxyhashtd\">");
            
            #line 343 "..\..\Configuration\ServerOptions\Default.aspx"
            // proxyhash at index 31 is written into the third cell of the password row, the cell
            // with id proxyhashtd.
            parameterContainer.Controls[31].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("</td>\r\n            </tr>\r\n            <tr>\r\n                <td> <label>Dom" +
                    "ain: </label></td>\r\n                <td> ");
            
            #line 347 "..\..\Configuration\ServerOptions\Default.aspx"
            parameterContainer.Controls[32].RenderControl(__w);
            
            #line default
            #line hidden
            // Resource slice 14143/826 closes the proxy table and leads up to the warranty
            // checkbox at index 33.
            this.WriteUTF8ResourceString(@__w, 14143, 826, true);
            
            #line 348 "..\..\Configuration\ServerOptions\Default.aspx"
            parameterContainer.Controls[33].RenderControl(__w);
            
            #line default
            #line hidden
            // Link with class POST; its rel text says failed warranties are added to the scan
            // queue, and its href starts with the path prefix.
            __w.Write("\r\n            \r\n            <br class=\"clear\"/>\r\n            <br />\r\n  " +
                    "           <a class=\"POST btn\" rel=\"All failed warranties are added to the scan" +
                    "queue.\" href=\"");
            
            #line 351 "..\..\Configuration\ServerOptions\Default.aspx"
            __w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            // The next three resource slices (14969/357, 15326/417, 15743/399) each follow a path
            // prefix, and together they lead into the event level checkboxes.
            this.WriteUTF8ResourceString(@__w, 14969, 357, true);
            
            #line 352 "..\..\Configuration\ServerOptions\Default.aspx"
            __w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            this.WriteUTF8ResourceString(@__w, 15326, 417, true);
            
            #line 353 "..\..\Configuration\ServerOptions\Default.aspx"
            __w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            this.WriteUTF8ResourceString(@__w, 15743, 399, true);
            
            #line 359 "..\..\Configuration\ServerOptions\Default.aspx"
            // Indexes 34 to 37 are the warning, information, success audit and failure event
            // checkboxes.
            parameterContainer.Controls[34].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("\r\n        <br class=\"clear\" />\r\n        ");
            
            #line 360 "..\..\Configuration\ServerOptions\Default.aspx"
            parameterContainer.Controls[35].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("\r\n        <br class=\"clear\" />\r\n        ");
            
            #line 361 "..\..\Configuration\ServerOptions\Default.aspx"
            parameterContainer.Controls[36].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("\r\n        <br class=\"clear\" />\r\n        ");
            
            #line 362 "..\..\Configuration\ServerOptions\Default.aspx"
            parameterContainer.Controls[37].RenderControl(__w);
            
            #line default
            #line hidden
            this.WriteUTF8ResourceString(@__w, 16142, 629, true);
            
            #line 366 "..\..\Configuration\ServerOptions\Default.aspx"
            // Indexes 38 to 41 are the listener port and the three thread counts, each placed
            // between resource slices that hold the table cells.
            parameterContainer.Controls[38].RenderControl(__w);
            
            #line default
            #line hidden
            this.WriteUTF8ResourceString(@__w, 16771, 309, true);
            
            #line 369 "..\..\Configuration\ServerOptions\Default.aspx"
            parameterContainer.Controls[39].RenderControl(__w);
            
            #line default
            #line hidden
            this.WriteUTF8ResourceString(@__w, 17080, 337, true);
            
            #line 372 "..\..\Configuration\ServerOptions\Default.aspx"
            parameterContainer.Controls[40].RenderControl(__w);
            
            #line default
            #line hidden
            this.WriteUTF8ResourceString(@__w, 17417, 351, true);
            
            #line 375 "..\..\Configuration\ServerOptions\Default.aspx"
            parameterContainer.Controls[41].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("&nbsp;(Number of simultaneous deployments)\r\n                </td>\r\n           " +
                    " </tr>\r\n        </table>\r\n        ");
            
            #line 380 "..\..\Configuration\ServerOptions\Default.aspx"
            // Third row-count check. DefaultEncryption at index 42 is rendered only when there is
            // more than one server; otherwise it stays in Controls but writes nothing.
            if (Servers.Rows.Count > 1)
            {
                
            #line default
            #line hidden
                __w.Write("\r\n            <br class=\"clear\"/>\r\n            <div>\r\n                ");
                
            #line 382 "..\..\Configuration\ServerOptions\Default.aspx"
                parameterContainer.Controls[42].RenderControl(__w);
                
            #line default
            #line hidden
                __w.Write("\r\n                <span>(Global setting)</span>\r\n            </div>\r\n        ");
                
            #line 384 "..\..\Configuration\ServerOptions\Default.aspx"
            }
            
            #line default
            #line hidden
            // Opens the computer renaming detection bar with its own Online Help link.
            __w.Write("\r\n        \r\n        <div class=\"configbar\">Computer renaming detection <a hr" +
                    "ef=\"http://www.docs.example/kb/87/windows-rename-detection.html\" class=\"onlin" +
                    "ehelp\" target=\"_blank\"><img src=\"");
            
            #line 386 "..\..\Configuration\ServerOptions\Default.aspx"
            __w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/linkext.png\" width=\"15\" height=\"10\" style=\"padding-right:2px;\"/>O" +
                    "nline Help</a></div>\r\n        ");
            
            #line 387 "..\..\Configuration\ServerOptions\Default.aspx"
            // renamedComputerDetection at index 43, the last index, which matches the 44 controls
            // added in __BuildControlContent2.
            parameterContainer.Controls[43].RenderControl(__w);
            
            #line default
            #line hidden
            // Writes the hidden inputs chkr and chksm with the same fixed value on every render.
            // setChksm in the head script runs before the form is serialized.
            __w.Write("\r\n        <br class=\"clear\" />\r\n    </div>\r\n    <input type=\"hidden\" id=\"chkr\" n" +
                    "ame=\"chkr\" value=\"101010\"/>\r\n    <input type=\"hidden\" id=\"chksm\" name=\"chksm\" v" +
                    "alue=\"101010\"/>\r\n");
        }
        
        /// <summary>
        /// Sets the page's directives and registers the two content templates. View state and event
        /// validation are both off, so control values are not carried in a hidden state field and
        /// postback data is not checked against what was rendered. The master path must provide
        /// placeholders named HeadContent and MainContent.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.configuration_serveroptions_default_aspx @__ctrl) {
            System.Web.UI.Control @__parser;
            @__ctrl.Title = "";
            @__ctrl.MasterPageFile = "~/Configuration/Config.master";
            @__ctrl.ResponseEncoding = "utf-8";
            // With view state off, the controls keep no server-side state between requests; each
            // request starts again from the values set in the builders.
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            // InitializeCulture is the overridable hook for setting the page culture, and it runs
            // before any content template is added.
            this.InitializeCulture();
            // The templates are only registered here. Their builder methods run later, when the
            // master page creates the matching content placeholders, and each builder installs its
            // own render method.
            this.AddContentTemplate("HeadContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent1)));
            this.AddContentTemplate("MainContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent2)));
            @__parser = @__ctrl;
            System.Web.UI.IParserAccessor @__parser2 = ((System.Web.UI.IParserAccessor)(@__parser));
            // Only two whitespace literals sit beside the content templates, which is all a
            // content page may hold outside its content areas.
            @__parser2.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            @__parser2.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// Runs early in each request's page lifecycle. The resource pointer is set before the tree
        /// is built, so the render methods that slice it by offset can reach it. The shared
        /// dependencies are added after the tree, so every instance reports the same five files.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Offset 0 means the slice offsets in both render methods count from the start of the
            // shared resource.
            this.SetStringResourcePointer(global::ASP.configuration_serveroptions_default_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.configuration_serveroptions_default_aspx.@__fileDependencies);
        }
        
        /// <summary>
        /// Returns the same fixed value for every instance and every request.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -16866413;
        }
        
        /// <summary>
        /// IHttpHandler entry point. It passes the context straight to the base page, which runs
        /// the lifecycle that calls FrameworkInitialize and, during rendering, the two render
        /// methods.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
