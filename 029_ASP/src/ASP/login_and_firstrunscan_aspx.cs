/*
 * Builds and renders two ASP.NET Web Forms pages: a login page and a scan status page. In
 * login_aspx the builder methods create a head control and a form with nine child controls. The
 * render methods then write the markup themselves and reach those children by position,
 * interleaving static blocks from a stored string resource with values from customlayout,
 * indomain, thisdomain, hostname, previouslogin, adminlogin and the session. The scan status page
 * loads its state in scanstatus.Page_Load and then writes a polling script unless the request asks
 * for data. Each page class fills three static fields on its first construction, and
 * FrameworkInitialize reuses them on every request.
 */
namespace ASP {
    using System;
    using System.Diagnostics;
    using System.Security;
    using System.Security.Permissions;
    using System.Security.Principal;
    using System.Security.Cryptography;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.Adapters;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    
    
    /// <summary>
    /// Page handler for ~/login.aspx. It inherits login, from which it takes the field values its
    /// renderers read and the LoginButton_OnClick and defaultuser_OnClick handlers its buttons wire
    /// up. This class only builds the control tree and decides what markup is written.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class login_aspx : global::login, System.Web.IHttpHandler {
        
        /// <summary>
        /// The first constructor run in the app domain sets this flag, after filling the two fields
        /// below. Every later instance sees true and reuses those shared values instead of reading
        /// the resource and dependencies again.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Handle to the page's stored block of static markup. FrameworkInitialize passes it to
        /// SetStringResourcePointer; after that, WriteUTF8ResourceString and
        /// CreateResourceBasedLiteralControl copy slices of it by offset and length.
        /// </summary>
        private static object @__stringResource;

        /// <summary>
        /// Wrapped dependency list for login.aspx and its code file, built once and added to the
        /// page again on every request in FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// Sets the page's virtual path on every instance. The once-only block that fills the
        /// static resource and dependency fields runs only on the first instance.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public login_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/login.aspx";
            // Only the first instance enters this block, so later instances never call
            // ReadStringResource or GetWrappedFileDependencies.
            if ((ASP.login_aspx.@__initialized == false)) {
                ASP.login_aspx.@__stringResource = this.ReadStringResource();
                dependencies = new string[2];
                dependencies[0] = "~/login.aspx";
                dependencies[1] = "~/login.aspx.cs";
                ASP.login_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.login_aspx.@__initialized = true;
            }
            // This runs on every construction, outside the once-only block, so each new instance
            // sets the script timeout again.
            this.Server.ScriptTimeout = 30000000;
        }
        
        /// <summary>
        /// Creates the title element with a single literal child holding the page title. Only the
        /// head builder calls it, and it becomes that head's first child.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlTitle @__BuildControl__control3() {
            System.Web.UI.HtmlControls.HtmlTitle @__ctrl;
            
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTitle();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("Lansweeper - Login"));
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the head control with the title as its only parsed child. It then replaces normal
        /// child rendering with __Render__control2, which renders the title itself and writes
        /// everything else in the head directly.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlHead @__BuildControl__control2() {
            System.Web.UI.HtmlControls.HtmlHead @__ctrl;
            
            @__ctrl = new System.Web.UI.HtmlControls.HtmlHead("head");
            System.Web.UI.HtmlControls.HtmlTitle __ctrl1;
            __ctrl1 = this.@__BuildControl__control3();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(__ctrl1);
            ((System.Web.UI.HtmlControls.HtmlHead)(@__ctrl)).SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control2));
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the head contents after the title: the icon, stylesheet and script links, inline
        /// styles and a startup script. Fixed stretches come from the string resource by offset and
        /// length, and computed values are written between them. The order of these writes is
        /// therefore exactly the order of the final markup, and moving one call moves its output.
        /// </summary>
        private void @__Render__control2(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            // Index 0 is the title added in __BuildControl__control2. If another child were added
            // to the head before it, this index would render that child instead.
            parameterContainer.Controls[0].RenderControl(@__w);
            @__w.Write("\r\n    <link rel=\"shortcut icon\" href=\"");
            
            #line 306 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
            @__w.Write(this.ResolveUrl("~/favicon.ico"));
            
            #line default
            #line hidden
            @__w.Write("\" type=\"image/x-icon\" />\r\n    <link rel=\"stylesheet\" type=\"text/css\" href=\"");
            
            #line 307 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
            // GetWebversion(false) is appended as a query string, so the stylesheet URL changes
            // whenever that value changes and browsers fetch the new file instead of a cached
            // copy. The jQuery and browser-plugin script URLs below use the same suffix.
            @__w.Write(this.ResolveUrl("~/css/style.aspx?" + GARTATRO.General.GetWebversion(false)));
            
            #line default
            #line hidden
            @__w.Write("\" />\r\n    <script src=\"");
            
            #line 308 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
            @__w.Write(this.ResolveUrl("~/js/jquery-1.9.1.min.js?" + GARTATRO.General.GetWebversion(false)));
            
            #line default
            #line hidden
            @__w.Write("\" type=\"text/javascript\" language=\"javascript\"></script>\r\n    <script src=\"");
            
            #line 309 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
            @__w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("js/jquery.browser.min.js?");
            
            #line 309 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
            // This version value is HTML-encoded before it is written into the attribute, unlike
            // the two ResolveUrl outputs above, which are written as returned.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.General.GetWebversion(false)));
            
            #line default
            #line hidden
            // Copies 2956 bytes starting at offset 6579 of the string resource; the final true
            // tells the writer the slice is ASCII-only. Offsets and lengths in these calls must
            // match the stored resource exactly.
            this.WriteUTF8ResourceString(@__w, 6579, 2956, true);
            
            #line 344 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
            @__w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            // The PathPrefix output followed by this relative path forms the error-icon background
            // URL. The same prefix-plus-path pattern builds every image and page URL in this
            // class.
            @__w.Write("images/everror.png\') right center no-repeat #FBE3E4;\r\n        }\r\n        #ValidationSummar" +
                    "y1 \r\n        {\r\n            background: url(\'");
            
            #line 347 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
            @__w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/everror.png\') left center no-repeat transparent;\r\n            padding-left: 20" +
                    "px;\r\n        }\r\n        #LoginButton \r\n        {\r\n            background: url(\'");
            
            #line 354 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 9535, 302, true);
            
            #line 373 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 9837, 568, true);
            
            #line 406 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
            // The header and footer heights are HTML-encoded and placed inside parseInt calls in
            // the script. For example, a header of 45 and a footer of 30 produce parseInt('45') -
            // parseInt('30') + 'px' after the preceding text from the resource.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(customlayout["loginheaderheight"]));
            
            #line default
            #line hidden
            @__w.Write("\') - parseInt(\'");
            
            #line 406 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(customlayout["loginfooterheight"]));
            
            #line default
            #line hidden
            @__w.Write("\') + \'px\');\r\n            $(\'#loginloading\').css(\'top\', \'");
            
            #line 407 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
            // The loading overlay's top offset is set to the header height, so with a header of 45
            // the script sets top to '45' + 'px' and the overlay starts below the header bar.
            @__w.Write(customlayout["loginheaderheight"]);
            
            #line default
            #line hidden
            @__w.Write("\' + \'px\');\r\n            ");
            
            #line 408 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
            // A session value loginerror is shown as the list item text of ValidationSummary1. A
            // null value and an empty string both skip this block, so no error line is written.
            if (((this.Session["loginerror"] != null) 
                        && (this.Session["loginerror"].ToString() != ""))) {
                
                #line default
                #line hidden
                @__w.Write("\r\n                $(\'#ValidationSummary1 ul li\').html(\'");
                
                #line 410 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
                // The text is encoded twice. HTML-encoding comes first, so .html() shows
                // characters such as < literally. JavaScript-string-encoding comes second, so
                // quotes and backslashes stay inside the single-quoted literal. An error text Bad
                // <name> reaches the browser as the escaped entity form and displays unchanged.
                @__w.Write(System.Web.HttpUtility.JavaScriptStringEncode(System.Web.HttpUtility.HtmlEncode(this.Session["loginerror"].ToString())));
                
                #line default
                #line hidden
                @__w.Write("\');\r\n            ");
                
                #line 411 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
            }
            
            #line default
            #line hidden
            
            #line 412 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
            // This extra resource block of script is written only when the page is handling a
            // postback.
            if (this.IsPostBack) {
                this.WriteUTF8ResourceString(@__w, 10405, 262, true);
            }
            
            #line default
            #line hidden
            @__w.Write("\r\n            $(window).trigger(\'resize\');\r\n            ");
            
            #line 422 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
            // Request["ref"] is looked up across the request collections. The session-error script
            // is written when ref is absent or has any value other than "1". That script replaces
            // the content of any .loginform element that is not a direct child of body with a
            // message. Its link points to login.aspx?ref=1, so following it loads the page with
            // this block suppressed.
            if (((this.Request["ref"] == null) 
                        || (this.Request["ref"].ToString() != "1"))) {
                
                #line default
                #line hidden
                @__w.Write("\r\n                $(\'.loginform\').each(function() {\r\n                    if (!$(this" +
                        ").parent().is(\'body\')) {\r\n                        $(this).html(\'A session error o" +
                        "ccurred. Click <a href=\"");
                
                #line 427 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
                @__w.Write(GARTATRO.General.PathPrefix());
                
                #line default
                #line hidden
                @__w.Write("login.aspx?ref=1\">here</a> to go to the login page.\');\r\n                    }\r\n           " +
                        "     });\r\n            ");
                
                #line 429 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
            }
            
            #line default
            #line hidden
            this.WriteUTF8ResourceString(@__w, 10667, 373, true);
            
            #line 440 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
            // Written only when indomain is false. The script splits the typed name on a
            // backslash. If there is a prefix other than '.', the prefix is replaced with
            // thisdomain: OTHER\bob becomes thisdomain\bob. A name with no backslash, or with the
            // prefix '.', is left as typed.
            if ((indomain == false)) {
                
                #line default
                #line hidden
                @__w.Write("\r\n                var user = $(\'#NameTextBox\').val().split(\'\\\\\');\r\n                if(user.le" +
                        "ngth > 1 && user[0] != \'.\') $(\'#NameTextBox\').val(\'");
                
                #line 442 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
                // Here thisdomain is JavaScript-encoded first and HTML-encoded second, the reverse
                // of the order used for the session error above.
                @__w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.JavaScriptStringEncode(thisdomain)));
                
                #line default
                #line hidden
                @__w.Write("\\\\\' + user[1]);\r\n            ");
                
                #line 443 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
            }
            
            #line default
            #line hidden
            this.WriteUTF8ResourceString(@__w, 11040, 499, true);
            
            #line 448 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
            // The script builds one of three thumbnail URLs for the user picture. The first uses
            // the part after the backslash as the user and the prefix as the domain, with '.'
            // replaced by hostname, so .\admin gives user=admin and domain=hostname. The second,
            // for a name containing '@' after its first character, uses the part before '@' with
            // thisdomain. The last uses the whole name with thisdomain.
            @__w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("Thumbnail.aspx?user=\' + user[1] + \'&domain=\' + (user[0] === \'.\' ? \'");
            
            #line 448 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
            // hostname is URL-encoded here because it becomes a query-string value inside the
            // thumbnail URL the script assigns.
            @__w.Write(System.Web.HttpUtility.UrlEncode(hostname));
            
            #line default
            #line hidden
            @__w.Write("\' : user[0]) + \'&size=75&imageversion=");
            
            #line 448 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
            // Random.Next(0, 10000) yields 0 to 9999. The number is appended as imageversion, so
            // each render produces a different thumbnail URL and the browser requests the image
            // again rather than reusing a cached one.
            @__w.Write(new System.Random().Next(0, 10000));
            
            #line default
            #line hidden
            @__w.Write("\');\r\n            else if(user[0].indexOf(\'@\') > 0) $(\'#userpicbox\').attr(\'src\', \'");
            
            #line 449 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
            @__w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("Thumbnail.aspx?user=\' + user[0].split(\'@\')[0] + \'&domain=");
            
            #line 449 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
            @__w.Write(System.Web.HttpUtility.UrlEncode(thisdomain));
            
            #line default
            #line hidden
            @__w.Write("&size=75&imageversion=");
            
            #line 449 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
            @__w.Write(new System.Random().Next(0, 10000));
            
            #line default
            #line hidden
            @__w.Write("\');\r\n            else $(\'#userpicbox\').attr(\'src\', \'");
            
            #line 450 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
            @__w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("Thumbnail.aspx?user=\' + user[0] + \'&domain=");
            
            #line 450 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
            @__w.Write(System.Web.HttpUtility.UrlEncode(thisdomain));
            
            #line default
            #line hidden
            @__w.Write("&size=75&imageversion=");
            
            #line 450 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
            @__w.Write(new System.Random().Next(0, 10000));
            
            #line default
            #line hidden
            // The domain label follows the same choice as the thumbnail. A prefixed name shows its
            // prefix, or hostname when the prefix is '.'. A name without a backslash shows
            // thisdomain.
            @__w.Write("\');\r\n            $(\'#userdomain\').html((user.length > 1) ? (user[0] != \'.\' ? user" +
                    "[0] : \'");
            
            #line 451 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.JavaScriptStringEncode(hostname)));
            
            #line default
            #line hidden
            @__w.Write("\') : \'");
            
            #line 451 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.JavaScriptStringEncode(thisdomain)));
            
            #line default
            #line hidden
            // The closing slice of the head markup, read from the string resource.
            this.WriteUTF8ResourceString(@__w, 11539, 370, true);
        }
        
        /// <summary>
        /// A 75-by-75-pixel image with an empty alt. The head script sets its src to a thumbnail
        /// URL by the id userpicbox. It is the first child added to the form, so __Renderloginform
        /// draws it as Controls[0].
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Image @__BuildControluserpicbox() {
            System.Web.UI.WebControls.Image @__ctrl;
            
            @__ctrl = new System.Web.UI.WebControls.Image();
            this.userpicbox = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(((System.Web.UI.Page)(this)));
            @__ctrl.ID = "userpicbox";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("alt", "");
            @__ctrl.Width = new System.Web.UI.WebControls.Unit(75, System.Web.UI.WebControls.UnitType.Pixel);
            @__ctrl.Height = new System.Web.UI.WebControls.Unit(75, System.Web.UI.WebControls.UnitType.Pixel);
            return @__ctrl;
        }
        
        /// <summary>
        /// Controls[1] of the form. The head script reads and rewrites this box's value by the id
        /// NameTextBox, which its ID must therefore keep.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox @__BuildControlNameTextBox() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.NameTextBox = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(((System.Web.UI.Page)(this)));
            @__ctrl.ID = "NameTextBox";
            @__ctrl.AutoCompleteType = System.Web.UI.WebControls.AutoCompleteType.None;
            @__ctrl.Width = new System.Web.UI.WebControls.Unit(100, System.Web.UI.WebControls.UnitType.Percentage);
            @__ctrl.CssClass = "stylish";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "required");
            return @__ctrl;
        }
        
        /// <summary>
        /// Controls[2]. It fails validation when NameTextBox is empty. Display None means it draws
        /// nothing in place, so its failure can appear only through ValidationSummary1.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.RequiredFieldValidator @__BuildControlRequiredFieldValidator1() {
            System.Web.UI.WebControls.RequiredFieldValidator @__ctrl;
            
            @__ctrl = new System.Web.UI.WebControls.RequiredFieldValidator();
            this.RequiredFieldValidator1 = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(((System.Web.UI.Page)(this)));
            @__ctrl.ID = "RequiredFieldValidator1";
            @__ctrl.Display = System.Web.UI.WebControls.ValidatorDisplay.None;
            @__ctrl.ControlToValidate = "NameTextBox";
            return @__ctrl;
        }
        
        /// <summary>
        /// Controls[3]. Password mode renders an input that does not echo the typed characters, and
        /// autocomplete is set to off on the element.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox @__BuildControlPasswordTextBox() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.PasswordTextBox = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(((System.Web.UI.Page)(this)));
            @__ctrl.ID = "PasswordTextBox";
            @__ctrl.TextMode = System.Web.UI.WebControls.TextBoxMode.Password;
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("autocomplete", "off");
            @__ctrl.Width = new System.Web.UI.WebControls.Unit(100, System.Web.UI.WebControls.UnitType.Percentage);
            @__ctrl.CssClass = "stylish";
            return @__ctrl;
        }
        
        /// <summary>
        /// Controls[4]. Like the required-field validator, Display None keeps it from drawing
        /// anything where it sits in the table.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.CustomValidator @__BuildControlCustomValidator1() {
            System.Web.UI.WebControls.CustomValidator @__ctrl;
            
            @__ctrl = new System.Web.UI.WebControls.CustomValidator();
            this.CustomValidator1 = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(((System.Web.UI.Page)(this)));
            @__ctrl.ID = "CustomValidator1";
            @__ctrl.Display = System.Web.UI.WebControls.ValidatorDisplay.None;
            return @__ctrl;
        }
        
        /// <summary>
        /// Controls[5]. The inline styles in the head give it an error icon, and the head script
        /// fills its list item with the session's loginerror text.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.ValidationSummary @__BuildControlValidationSummary1() {
            System.Web.UI.WebControls.ValidationSummary @__ctrl;
            
            @__ctrl = new System.Web.UI.WebControls.ValidationSummary();
            this.ValidationSummary1 = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(((System.Web.UI.Page)(this)));
            @__ctrl.ID = "ValidationSummary1";
            return @__ctrl;
        }
        
        /// <summary>
        /// Controls[6]. CausesValidation true makes a postback from this button run the page's
        /// validators before LoginButton_OnClick is raised, so the handler runs after validation
        /// has been done.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Button @__BuildControlLoginButton() {
            System.Web.UI.WebControls.Button @__ctrl;
            
            @__ctrl = new System.Web.UI.WebControls.Button();
            this.LoginButton = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(((System.Web.UI.Page)(this)));
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "btn");
            @__ctrl.ID = "LoginButton";
            @__ctrl.CausesValidation = true;
            @__ctrl.Click += new System.EventHandler(this.LoginButton_OnClick);
            return @__ctrl;
        }
        
        /// <summary>
        /// Controls[7]. CausesValidation false lets it post back without running the validators, so
        /// an empty NameTextBox does not block defaultuser_OnClick. It is always built, but
        /// __Renderloginform writes it only when adminlogin is true.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Button @__BuildControldefaultuser() {
            System.Web.UI.WebControls.Button @__ctrl;
            
            @__ctrl = new System.Web.UI.WebControls.Button();
            this.defaultuser = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(((System.Web.UI.Page)(this)));
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "btn");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("href", "#");
            @__ctrl.ID = "defaultuser";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "margin-top: 10px; font-size: 14px; padding: 6px 12px; *padding: 6px 0px; marg" +
                    "in-left: 15px; color: #333333;");
            @__ctrl.CausesValidation = false;
            @__ctrl.Click += new System.EventHandler(this.defaultuser_OnClick);
            return @__ctrl;
        }
        
        /// <summary>
        /// Controls[8]: a full-size, absolutely positioned, semi-transparent div. Its children are
        /// not rendered; __Renderloginloading writes its contents instead.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlloginloading() {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            
            @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.loginloading = @__ctrl;
            @__ctrl.ID = "loginloading";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "z-index: 1000; background-color: #ddeeff; width: 100%; height: 100%; positi" +
                    "on: absolute; top: 45px; left: 0px; opacity: 0.75;");
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Renderloginloading));
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes a centred spinner image and the result of GARTATRO.Tr.Do for the standby phrase,
        /// followed by an ellipsis.
        /// </summary>
        private void @__Renderloginloading(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("<center style=\"margin-top: 250px; font-weight: bold; font-size: 14px;\"><img alt=\"" +
                    "\" src=\"");
            
            #line 49 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
            @__w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("img/spinner.gif\"/><br/><p>");
            
            #line 49 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
            @__w.Write(GARTATRO.Tr.Do("Initiating, please stand by", new object[0]));
            
            #line default
            #line hidden
            @__w.Write("...</p></center>");
        }
        
        /// <summary>
        /// Builds all nine form children and then adds them in a fixed order. __Renderloginform
        /// reaches them only by that position: 0 is the picture, 1 to 5 are the inputs and
        /// validators, 6 and 7 are the buttons, and 8 is the overlay. Reordering or inserting an
        /// AddParsedSubObject call changes which control appears at each spot.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlloginform() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.loginform = @__ctrl;
            @__ctrl.ID = "loginform";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "loginform");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "height: 100%; position: relative;");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("autocomplete", "off");
            System.Web.UI.WebControls.Image __ctrl1;
            __ctrl1 = this.@__BuildControluserpicbox();
            System.Web.UI.WebControls.TextBox __ctrl2;
            __ctrl2 = this.@__BuildControlNameTextBox();
            System.Web.UI.WebControls.RequiredFieldValidator __ctrl3;
            __ctrl3 = this.@__BuildControlRequiredFieldValidator1();
            System.Web.UI.WebControls.TextBox __ctrl4;
            __ctrl4 = this.@__BuildControlPasswordTextBox();
            System.Web.UI.WebControls.CustomValidator __ctrl5;
            __ctrl5 = this.@__BuildControlCustomValidator1();
            System.Web.UI.WebControls.ValidationSummary __ctrl6;
            __ctrl6 = this.@__BuildControlValidationSummary1();
            System.Web.UI.WebControls.Button __ctrl7;
            __ctrl7 = this.@__BuildControlLoginButton();
            System.Web.UI.WebControls.Button __ctrl8;
            __ctrl8 = this.@__BuildControldefaultuser();
            System.Web.UI.HtmlControls.HtmlGenericControl __ctrl9;
            __ctrl9 = this.@__BuildControlloginloading();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(__ctrl1);
            @__parser.AddParsedSubObject(__ctrl2);
            @__parser.AddParsedSubObject(__ctrl3);
            @__parser.AddParsedSubObject(__ctrl4);
            @__parser.AddParsedSubObject(__ctrl5);
            @__parser.AddParsedSubObject(__ctrl6);
            @__parser.AddParsedSubObject(__ctrl7);
            @__parser.AddParsedSubObject(__ctrl8);
            @__parser.AddParsedSubObject(__ctrl9);
            ((System.Web.UI.HtmlControls.HtmlForm)(@__ctrl)).SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Renderloginform));
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the form body. It has an optional header bar, a login message above or below the
        /// form table, the form table, the loading overlay, a fixed caption block and an optional
        /// footer. Each section depends on a customlayout entry or on adminlogin.
        /// </summary>
        private void @__Renderloginform(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            
            #line 458 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
            @__w.Write("\r\n        <div id=\"loginfirstelement\">\r\n            <div style=\"height: 550px; " +
                    "position: relative;\">\r\n                ");
            
            #line 460 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
            // The value is cast to bool, so customlayout must already hold a boolean under
            // showloginheader; the same applies to showloginmessage and showloginfooter below.
            if ((bool)customlayout["showloginheader"]) {
                
                #line default
                #line hidden
                @__w.Write("\r\n                    <div class=\"topbar\" id=\"logintopbar\" style=\"background: ");
                
                #line 461 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
                // A non-empty header image becomes a repeating background URL under customdata/,
                // with the file name URL-encoded, so top bar.png is written as top+bar.png. An
                // empty name falls back to the HTML-encoded header colour.
                if ((customlayout["loginheaderimg"].ToString() != "")) {
                    
                    #line default
                    #line hidden
                    @__w.Write(" url(");
                    
                    #line 461 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
                    @__w.Write(GARTATRO.General.PathPrefix());
                    
                    #line default
                    #line hidden
                    @__w.Write("customdata/");
                    
                    #line 461 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
                    @__w.Write(System.Web.HttpUtility.UrlEncode(customlayout["loginheaderimg"].ToString()));
                    
                    #line default
                    #line hidden
                    @__w.Write(") repeat");
                    
                    #line 461 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
                }
                else {
                    
                    #line default
                    #line hidden
                    
                    #line 461 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(customlayout["loginheadercolor"]));
                    
                    #line default
                    #line hidden
                    
                    #line 461 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
                }
                
                #line default
                #line hidden
                @__w.Write("; height: ");
                
                #line 461 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
                @__w.Write(System.Web.HttpUtility.HtmlEncode(customlayout["loginheaderheight"]));
                
                #line default
                #line hidden
                @__w.Write("px; box-shadow: 0 2px 3px #555555;\">\r\n                        <div class=\"hidem\"" +
                        " style=\"float:left;width:174px;\">\r\n                            <a href=\"");
                
                #line 463 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
                @__w.Write(GARTATRO.General.PathPrefix());
                
                #line default
                #line hidden
                @__w.Write("Default.aspx\">\r\n                                <img border=\"0\" style=\"paddin" +
                        "g-left:0px;padding-top:0px;\" height=\"");
                
                #line 464 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
                @__w.Write(System.Web.HttpUtility.HtmlEncode(customlayout["loginheaderheight"]));
                
                #line default
                #line hidden
                @__w.Write("\" alt=\"\" src=\"");
                
                #line 464 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
                @__w.Write(GARTATRO.General.PathPrefix());
                
                #line default
                #line hidden
                @__w.Write("customdata/");
                
                #line 464 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
                @__w.Write(System.Web.HttpUtility.UrlEncode(customlayout["loginlogo"].ToString()));
                
                #line default
                #line hidden
                @__w.Write("\">\r\n                            </a>\r\n                        </div>\r\n                 " +
                        "   </div>\r\n                ");
                
                #line 469 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
            }
            
            #line default
            #line hidden
            
            #line 470 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
            // Message position "1" draws the message above the form table, and position "2" is
            // checked again after the table to draw it below. Any other value, or showloginmessage
            // false, shows it in neither place.
            if (((bool)customlayout["showloginmessage"] 
                        && (customlayout["loginmessageposition"].ToString() == "1"))) {
                
                #line default
                #line hidden
                @__w.Write("\r\n                    <div style=\"float: left; width: 100%\">\r\n                    " +
                        "    <div style=\"margin: auto; margin-top: 15px;\">\r\n                            <" +
                        "div id=\"loginmessage\" style=\"padding: 5px; max-width: 500px; float: left; color" +
                        ": ");
                
                #line 473 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
                @__w.Write(System.Web.HttpUtility.HtmlEncode(customlayout["loginmessagecolor"]));
                
                #line default
                #line hidden
                @__w.Write("; background-color: #fff; border: 1px solid #555; box-shadow: 2px 2px 3px #77" +
                        "8;\">\r\n                                ");
                
                #line 474 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
                @__w.Write(customlayout["loginmessage"]);
                
                #line default
                #line hidden
                @__w.Write("\r\n                            </div>\r\n                        </div>    \r\n    " +
                        "                </div>\r\n                ");
                
                #line 478 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
            }
            
            #line default
            #line hidden
            @__w.Write("\r\n                <br class=\"clear\"/>\r\n                <div id=\"loginmiddle\">\r\n   " +
                    "                 <div id=\"userpicboxcontainer\">\r\n                        ");
            
            #line 483 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
            // Controls[0], the user picture, is drawn inside its container before the table that
            // holds the inputs.
            parameterContainer.Controls[0].RenderControl(@__w);
            
            #line default
            #line hidden
            this.WriteUTF8ResourceString(@__w, 11909, 288, true);
            
            #line 492 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
            parameterContainer.Controls[1].RenderControl(@__w);
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n                            <td>");
            
            #line 493 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
            parameterContainer.Controls[2].RenderControl(@__w);
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n                        </tr>\r\n                        <tr>\r\n                " +
                    "            <td>");
            
            #line 496 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
            parameterContainer.Controls[3].RenderControl(@__w);
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n                        </tr>\r\n                        <tr>\r\n              " +
                    "              <td>\r\n                                <div>\r\n                  " +
                    "                  <span style=\"font-size: 11px;\">");
            
            #line 499 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Domain", new object[0])));
            
            #line default
            #line hidden
            @__w.Write(":</span>\r\n                                    <span style=\"font-size: 11px; font-we" +
                    "ight: bold;\" id=\"userdomain\">");
            
            #line 500 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
            // Shows previouslogin[0] when it is not null and thisdomain otherwise. The head script
            // also writes into #userdomain, so what the user sees can change after load.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(previouslogin[0] ?? thisdomain));
            
            #line default
            #line hidden
            this.WriteUTF8ResourceString(@__w, 12197, 256, true);
            
            #line 505 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
            parameterContainer.Controls[4].RenderControl(@__w);
            
            #line default
            #line hidden
            @__w.Write("\r\n                                <div style=\"width: 210px;\">");
            
            #line 506 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
            parameterContainer.Controls[5].RenderControl(@__w);
            
            #line default
            #line hidden
            this.WriteUTF8ResourceString(@__w, 12453, 366, true);
            
            #line 558 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
            parameterContainer.Controls[6].RenderControl(@__w);
            
            #line default
            #line hidden
            @__w.Write("\r\n                                    ");
            
            #line 559 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
            // When adminlogin is true, the word returned by GARTATRO.Tr.Do for "or" and the
            // defaultuser button (Controls[7]) follow the login button. Otherwise only the login
            // button is written.
            if (adminlogin) {
                
                #line default
                #line hidden
                @__w.Write("\r\n                                        <span style=\"margin-left: 10px; marg" +
                        "in-top: 15px;vertical-align: -webkit-baseline-middle; vertical-align: -moz-middl" +
                        "e-with-baseline\">");
                
                #line 561 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
                @__w.Write(GARTATRO.Tr.Do("or", new object[0]));
                
                #line default
                #line hidden
                @__w.Write("</span>\r\n                                        ");
                
                #line 562 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
                parameterContainer.Controls[7].RenderControl(@__w);
                
                #line default
                #line hidden
                @__w.Write("\r\n                                    ");
                
                #line 563 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
            }
            
            #line default
            #line hidden
            @__w.Write("\r\n                                </div> \r\n                            </td>\r\n    " +
                    "                    </tr>              \r\n                    </table>\r\n          " +
                    "      </div>\r\n                ");
            
            #line 570 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
            if (((bool)customlayout["showloginmessage"] 
                        && (customlayout["loginmessageposition"].ToString() == "2"))) {
                
                #line default
                #line hidden
                @__w.Write("\r\n                    <div style=\"float: left; width: 100%\">\r\n                    " +
                        "    <div style=\"margin: auto; margin-top: 15px;\">\r\n                            <" +
                        "div id=\"loginmessage\" style=\"padding: 5px; max-width: 500px; float: left; color" +
                        ": ");
                
                #line 573 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
                @__w.Write(System.Web.HttpUtility.HtmlEncode(customlayout["loginmessagecolor"]));
                
                #line default
                #line hidden
                @__w.Write("; background-color: #fff; border: 1px solid #555; box-shadow: 2px 2px 3px #77" +
                        "8;\">\r\n                                ");
                
                #line 574 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
                @__w.Write(customlayout["loginmessage"]);
                
                #line default
                #line hidden
                @__w.Write("\r\n                            </div>\r\n                        </div>    \r\n    " +
                        "                </div>\r\n                ");
                
                #line 578 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
            }
            
            #line default
            #line hidden
            
            #line 578 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
            // Controls[8], the loading overlay, is drawn last inside the 550-pixel container,
            // after any message placed below the form.
            parameterContainer.Controls[8].RenderControl(@__w);
            
            #line default
            #line hidden
            @__w.Write("\r\n            </div>\r\n            <div style=\"position: fixed; bottom: ");
            
            #line 580 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
            // int.Parse throws FormatException unless loginfooterheight is an integer string. With
            // a footer of 30, this block is placed at bottom: 55px, 25 pixels above the footer's
            // height.
            @__w.Write((int.Parse(customlayout["loginfooterheight"].ToString()) + 25));
            
            #line default
            #line hidden
            @__w.Write("px; margin: auto; width: 950px;\">\r\n            <table border=\"0\" align=\"center\" cell" +
                    "padding=\"0\" cellspacing=\"0\">\r\n  <tr>\r\n    <td><img alt=\"\" src=\"");
            
            #line 582 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
            @__w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/windows48.png\" style=\"float: left;\"/>\r\n                    <span style=\"fo" +
                    "nt-weight: bold; color: #ffffff; text-shadow: 2px 2px 3px #888888; font-size: 24px" +
                    "; float: left; margin-left: 5px; margin-top: 17px;\">");
            
            #line 583 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
            @__w.Write(GARTATRO.Tr.Do("Windows login", new object[0]));
            
            #line default
            #line hidden
            @__w.Write("</span></td>\r\n  </tr>\r\n</table>\r\n            </div>\r\n            ");
            
            #line 587 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
            // The footer follows the same image-or-colour choice as the header. Its height is used
            // for both height and line-height, so a single text line is vertically centred.
            if ((bool)customlayout["showloginfooter"]) {
                
                #line default
                #line hidden
                @__w.Write("\r\n                <div id=\"footer\" style=\"width: 100%; position: absolute; botto" +
                        "m: 0px; left: 0px; box-shadow: 0 -2px 3px #555555;\">\r\n                    <div" +
                        " style=\"margin: auto; width: 950px; background: ");
                
                #line 589 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
                if ((customlayout["loginfooterimg"].ToString() != "")) {
                    
                    #line default
                    #line hidden
                    @__w.Write("url(");
                    
                    #line 589 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
                    @__w.Write(GARTATRO.General.PathPrefix());
                    
                    #line default
                    #line hidden
                    @__w.Write("customdata/");
                    
                    #line 589 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
                    @__w.Write(System.Web.HttpUtility.UrlEncode(customlayout["loginfooterimg"].ToString()));
                    
                    #line default
                    #line hidden
                    @__w.Write(") repeat");
                    
                    #line 589 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
                }
                else {
                    
                    #line default
                    #line hidden
                    
                    #line 589 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(customlayout["loginfootercolor"]));
                    
                    #line default
                    #line hidden
                    
                    #line 589 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
                }
                
                #line default
                #line hidden
                @__w.Write("; background-repeat: repeat-x; color: ");
                
                #line 589 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
                @__w.Write(customlayout["loginfootertextcolor"]);
                
                #line default
                #line hidden
                @__w.Write("; height: ");
                
                #line 589 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
                @__w.Write(customlayout["loginfooterheight"]);
                
                #line default
                #line hidden
                @__w.Write("px; line-height: ");
                
                #line 589 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
                @__w.Write(customlayout["loginfooterheight"]);
                
                #line default
                #line hidden
                @__w.Write("px;\">\r\n                        <div style=\"margin: auto; width: 220px;\">\r\n                  " +
                        "          ");
                
                #line 591 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
                @__w.Write(customlayout["loginfootertext"]);
                
                #line default
                #line hidden
                @__w.Write("\r\n                        </div>\r\n                    </div>\r\n               " +
                        " </div>\r\n            ");
                
                #line 595 "C:\Program Files\Lansweeper\WebsiteRoot\login.aspx"
            }
            
            #line default
            #line hidden
            @__w.Write("\r\n        </div>\r\n    ");
        }
        
        /// <summary>
        /// Sets UTF-8 output, turns view state off and runs InitializeCulture before any control
        /// exists. It then adds the top-level children in document order: the doctype and html
        /// opening literal, the head, the body opening literal, the form and a closing literal.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(login_aspx @__ctrl) {
            @__ctrl.ResponseEncoding = "utf-8";
            // With view state off, control properties set during one request are not carried into
            // the next postback. Textbox values still return through the posted form data.
            @__ctrl.EnableViewState = false;
            this.InitializeCulture();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www." +
                        "w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">\r\n\r\n<html xmlns=\"http://www.w3.o" +
                        "rg/1999/xhtml\" style=\"height: 100%;\">\r\n"));
            System.Web.UI.HtmlControls.HtmlHead __ctrl1;
            __ctrl1 = this.@__BuildControl__control2();
            @__parser.AddParsedSubObject(__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n<body style=\"background-color: whitesmoke; height: 100%;\">\r\n    "));
            System.Web.UI.HtmlControls.HtmlForm __ctrl2;
            __ctrl2 = this.@__BuildControlloginform();
            @__parser.AddParsedSubObject(__ctrl2);
            // The closing markup is a literal backed by a slice of the string resource, which is
            // why the resource pointer must already be set when this runs.
            @__parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(12819, 758, true));
        }
        
        /// <summary>
        /// Order matters here. SetStringResourcePointer must come before __BuildControlTree,
        /// because the tree builder creates a resource-based literal and the render delegates read
        /// the same resource later.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(ASP.login_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.login_aspx.@__fileDependencies);
        }
        
        /// <summary>
        /// A fixed constant for this page type. The scan status page returns a different one.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -925259404;
        }
        
        /// <summary>
        /// Passes straight to the base, which runs the page life cycle: FrameworkInitialize, the
        /// Load and Click events, and finally rendering through the delegates set in the builders.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}

/// <summary>
/// Code-behind for the scan status page. On load it calls CheckWebsiteAccess and then
/// GARTATRO.WS.FirstRunScan.Load, which receives the three public fields by reference.
/// firstrunscan_aspx inherits this class and writes the page output.
/// </summary>
public class scanstatus : GARTATRO.NoViewStatePage, System.Web.SessionState.IRequiresSessionState {
    
    /// <summary>
    /// This field and the two below it are passed by ref to FirstRunScan.Load, so that call can
    /// assign them during Page_Load.
    /// </summary>
    public bool Inprogress;
    
    public int Placeinqueue;
    
    public bool serverdown;
    
    /// <summary>
    /// Typed view of the request's profile. The cast throws InvalidCastException if Context.Profile
    /// holds a different profile type.
    /// </summary>
    protected System.Web.Profile.DefaultProfile Profile {
        get {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    /// <summary>
    /// Typed view of the running application object. The cast fails unless the application instance
    /// is an ASP.global_asax.
    /// </summary>
    protected ASP.global_asax ApplicationInstance {
        get {
            return ((ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
    
    /// <summary>
    /// CheckWebsiteAccess runs before FirstRunScan.Load, so the status fields are filled only after
    /// that call has returned.
    /// </summary>
    protected void Page_Load(object sender, System.EventArgs e) {
        GARTATRO.General.CheckWebsiteAccess();
        GARTATRO.WS.FirstRunScan.Load(sender, e, ref this.Inprogress, ref this.Placeinqueue, ref this.serverdown);
    }
}
namespace ASP {
    using System;
    using System.Diagnostics;
    using System.Security;
    using System.Security.Permissions;
    using System.Security.Principal;
    using System.Security.Cryptography;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.Adapters;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    
    
    /// <summary>
    /// Page handler for ~/firstrunscan.aspx. It inherits scanstatus for its Load behaviour and its
    /// three status fields, and adds only the render method and the shared initialization pattern
    /// used by the login page.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class firstrunscan_aspx : global::scanstatus, System.Web.IHttpHandler {
        
        /// <summary>
        /// Set by the first constructor so that the string resource and dependency list below are
        /// read once and shared by every later instance.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__stringResource;

        private static object @__fileDependencies;
        
        /// <summary>
        /// Mirrors the login page's constructor: the path is always set, the static resource and
        /// dependency fields are filled only once, and the script timeout is set on every instance.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public firstrunscan_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/firstrunscan.aspx";
            if ((ASP.firstrunscan_aspx.@__initialized == false)) {
                ASP.firstrunscan_aspx.@__stringResource = this.ReadStringResource();
                dependencies = new string[2];
                dependencies[0] = "~/firstrunscan.aspx";
                dependencies[1] = "~/firstrunscan.aspx.cs";
                ASP.firstrunscan_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.firstrunscan_aspx.@__initialized = true;
            }
            this.Server.ScriptTimeout = 30000000;
        }
        
        /// <summary>
        /// Creates no child controls, because the whole page body comes from __Render__control1.
        /// Event validation is also switched off here, which the login page does not do.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(firstrunscan_aspx @__ctrl) {
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Marks the response as uncacheable, then writes the polling page. When action is getdata,
        /// nothing is written here.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            
            #line 608 "C:\Program Files\Lansweeper\WebsiteRoot\firstrunscan.aspx.cs"
            this.Response.CacheControl = "no-cache";
            
            #line default
            #line hidden
            
            #line 609 "C:\Program Files\Lansweeper\WebsiteRoot\firstrunscan.aspx.cs"
            this.Response.AddHeader("Pragma", "no-cache");
            
            #line default
            #line hidden
            
            #line 610 "C:\Program Files\Lansweeper\WebsiteRoot\firstrunscan.aspx.cs"
            this.Response.Expires = -1;
            
            #line default
            #line hidden
            
            #line 612 "C:\Program Files\Lansweeper\WebsiteRoot\firstrunscan.aspx.cs"
            // An absent action parameter gives null, which is not equal to "getdata". A plain
            // request therefore gets the full markup, and only action=getdata skips it.
            if ((this.Request["action"] != "getdata")) {
                
                #line default
                #line hidden
                // Starts a timer that calls refresh every 1000 milliseconds. Each call issues a
                // $.get whose URL begins with PathPrefix and continues in the following resource
                // slice.
                @__w.Write("\r\n<script type=\"text/javascript\">\r\n\r\n    //get serverdata\r\n\r\n    setInterv" +
                        "al(refresh, 1000);\r\n\r\n\r\n    function refresh() {\r\n\r\n\r\n        // CustomAlert" +
                        "(\"getdata\");\r\n\r\n        $.get(\"");
                
                #line 623 "C:\Program Files\Lansweeper\WebsiteRoot\firstrunscan.aspx.cs"
                @__w.Write(GARTATRO.General.PathPrefix());
                
                #line default
                #line hidden
                this.WriteUTF8ResourceString(@__w, 1257, 2442, true);
                
                #line 728 "C:\Program Files\Lansweeper\WebsiteRoot\firstrunscan.aspx.cs"
                @__w.Write(GARTATRO.General.PathPrefix());
                
                #line default
                #line hidden
                this.WriteUTF8ResourceString(@__w, 3699, 1569, true);
                
                #line 860 "C:\Program Files\Lansweeper\WebsiteRoot\firstrunscan.aspx.cs"
                @__w.Write(GARTATRO.General.PathPrefix());
                
                #line default
                #line hidden
                // Three status rows for completed, processing and queued scans. Each has an icon
                // and an empty cell with the id scancompl, scanproc or scanque, and they are
                // followed by an empty lastscans div.
                @__w.Write("images/online.png\" /></td>\r\n                <td>Completed scans:</td>\r\n        " +
                        "        <td id=\"scancompl\"></td>\r\n            </tr>\r\n            <tr>\r\n       " +
                        "         <td><img src=\"");
                
                #line 864 "C:\Program Files\Lansweeper\WebsiteRoot\firstrunscan.aspx.cs"
                @__w.Write(GARTATRO.General.PathPrefix());
                
                #line default
                #line hidden
                @__w.Write("images/indicator.gif\" /></td>\r\n                <td>Processing scans:</td>\r\n    " +
                        "            <td id=\"scanproc\"></td>\r\n            </tr>\r\n            <tr>\r\n   " +
                        "             <td><img src=\"");
                
                #line 868 "C:\Program Files\Lansweeper\WebsiteRoot\firstrunscan.aspx.cs"
                @__w.Write(GARTATRO.General.PathPrefix());
                
                #line default
                #line hidden
                @__w.Write("images/queue.png\" /></td>\r\n                <td>In queue:</td>\r\n                " +
                        "<td id=\"scanque\"></td>\r\n            </tr>\r\n\r\n        </table>\r\n        \r\n   " +
                        " <div id=\"lastscans\" style=\"float: left\">\r\n        \r\n        \r\n\r\n    </div>\r\n" +
                        "    \r\n</div>\r\n\r\n\r\n\r\n");
                
                #line 887 "C:\Program Files\Lansweeper\WebsiteRoot\firstrunscan.aspx.cs"
            }
            
            #line default
            #line hidden
        }
        
        /// <summary>
        /// Same order as the login page: the resource pointer is set first, then the tree is built,
        /// which sets the render delegate, and then the dependencies are attached.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(ASP.firstrunscan_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.firstrunscan_aspx.@__fileDependencies);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -957128423;
        }
        
        /// <summary>
        /// Delegates to the base page life cycle, which raises scanstatus.Page_Load before
        /// rendering through __Render__control1.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
