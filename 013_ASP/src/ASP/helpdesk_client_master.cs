/*
 * Builds and renders the shared page frame for the helpdesk client area. The head holds meta tags,
 * stylesheet and script includes, and inline configuration script. The body holds a top bar, the
 * page's form, agent popups and an optional inactive-agent dialog. The constructor loads a string
 * resource once and registers two content placeholders. FrameworkInitialize then points rendering
 * at that resource and assembles the control tree from the __BuildControl methods. Head and body
 * each hand their output to a render delegate (__RenderHead1, __RenderBody1), which writes most
 * markup directly and renders children by index, so child order in the build methods must match
 * those indexes; output also draws on base-class data (hdheader, hdSettings, hdshortcuts, hdcache,
 * hdlogo, user), GARTATRO.User.Current(), and Session and Application entries.
 */
namespace ASP {
    using System;
    using System.Web;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Data;
    using GARTATRO;
    using Newtonsoft.Json;
    
    
    /// <summary>
    /// Master page class for the helpdesk client pages. The class is not partial, so every member
    /// it uses without declaring it comes from its base class helpdesk_Client. That covers the
    /// HeadContent, MainContent, Head1, Body1 and serverform members assigned below and the data
    /// members (hdheader, hdSettings, hdshortcuts, hdcache, hdlogo, user) that the render delegates
    /// read. Those data members must be filled before rendering starts, because the render code
    /// indexes into them without checking for null or for empty tables.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class helpdesk_client_master : helpdesk_Client {
        
        /// <summary>
        /// Template the content page supplied for the HeadContent placeholder.
        /// __BuildControlHeadContent fills it from ContentTemplates. It stays null when the content
        /// page has no matching Content control, and the placeholder then renders nothing.
        /// </summary>
        private System.Web.UI.ITemplate __Template_HeadContent;
        
        /// <summary>
        /// Template for the MainContent placeholder, filled by __BuildControlMainContent in the
        /// same way as the head template. It is null when the content page supplies no main
        /// content.
        /// </summary>
        private System.Web.UI.ITemplate __Template_MainContent;
        
        /// <summary>
        /// Static, so it is shared by every instance of this master page in the application domain.
        /// Once the first constructed instance sets it, later instances skip ReadStringResource and
        /// reuse the stored resource.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Holds the string resource read by ReadStringResource. FrameworkInitialize passes it to
        /// SetStringResourcePointer, and each WriteUTF8ResourceString call in the render delegates
        /// then writes a slice of it given by an offset and a length in bytes. Because the field is
        /// static, all pages share one copy.
        /// </summary>
        private static object __stringResource;
        
        /// <summary>
        /// Runs once per request, since a new master page instance is created for each page that
        /// uses it. It records the virtual path, loads the shared resource on first use and
        /// declares which placeholders content pages may fill.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public helpdesk_client_master() {
            // Records the app-relative path of the master file this class renders.
            this.AppRelativeVirtualPath = "~/helpdesk/Client.master";
            // Reads the resource only while the static flag is still false. The field is assigned
            // before the flag is set, so an instance that finds the flag already true also finds
            // the resource stored.
            if ((global::ASP.helpdesk_client_master.__initialized == false)) {
                global::ASP.helpdesk_client_master.__stringResource = this.ReadStringResource();
                global::ASP.helpdesk_client_master.__initialized = true;
            }
            // Declares the two placeholder ids content pages may target. The framework checks each
            // Content control of a content page against this list.
            ContentPlaceHolders.Add("headcontent");
            ContentPlaceHolders.Add("maincontent");
        }
        
        /// <summary>
        /// Exposes the HeadContent template. TemplateInstance.Single tells the framework the
        /// template is instantiated exactly once, so controls declared inside it can be reached as
        /// page members rather than only through FindControl. The framework sets it from the
        /// content page, and __BuildControlHeadContent also overwrites the backing field from
        /// ContentTemplates.
        /// </summary>
        [System.Web.UI.TemplateContainerAttribute(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_HeadContent {
            get {
                return this.__Template_HeadContent;
            }
            set {
                this.__Template_HeadContent = value;
            }
        }
        
        /// <summary>
        /// Exposes the MainContent template with the same single-instance behaviour as
        /// Template_HeadContent.
        /// </summary>
        [System.Web.UI.TemplateContainerAttribute(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_MainContent {
            get {
                return this.__Template_MainContent;
            }
            set {
                this.__Template_MainContent = value;
            }
        }
        
        /// <summary>
        /// Builds the X-UA-Compatible meta tag. __BuildControlHead1 adds it as the head's child 0,
        /// and __RenderHead1 renders it before any other head output.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlMeta __BuildControl__control2() {
            System.Web.UI.HtmlControls.HtmlMeta @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlMeta();
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("http-equiv", "X-UA-Compatible");
            // IE=edge asks Internet Explorer for its newest document mode, and chrome=1 opts into
            // Chrome Frame where it is installed. Internet Explorer honours this header only near
            // the top of the head, which is why the tag is rendered first.
            @__ctrl.Content = "IE=edge,chrome=1";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the Content-Type meta tag that declares UTF-8. It becomes the head's child 1,
        /// rendered right after the compatibility tag and before any script or stylesheet link.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlMeta __BuildControl__control3() {
            System.Web.UI.HtmlControls.HtmlMeta @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlMeta();
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("http-equiv", "Content-Type");
            @__ctrl.Content = "text/html; charset=utf-8";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds a PlaceHolder with no child controls whose entire output comes from
        /// __Render__control4. It becomes the head's child 2.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.PlaceHolder __BuildControl__control4() {
            System.Web.UI.WebControls.PlaceHolder @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.PlaceHolder();
            // With a render delegate set, the PlaceHolder calls the delegate instead of rendering
            // children, so its output is exactly what __Render__control4 writes.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control4));
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the favicon link, the stylesheets and the script includes. Every URL starts with
        /// the unencoded text returned by GARTATRO.General.PathPrefix(). Several URLs also append
        /// "?" followed by the HTML-encoded value of GetWebversion(false), so the URL changes
        /// whenever that value changes and browsers cannot reuse a copy cached under the old URL.
        /// The order of the script tags is the order the browser runs them, so a library must be
        /// written before anything that uses it.
        /// </summary>
        private void __Render__control4(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n        <link rel=\"shortcut icon\" href=\"");
            
            #line 21 "..\..\helpdesk\Client.master"
            // Same prefix for every include here. If PathPrefix returns an empty string, each URL
            // becomes relative to the current page's folder.
            __w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("favicon.ico\" type=\"image/x-icon\" />\r\n        <link rel=\"stylesheet\" type=\"te" +
                    "xt/css\" href=\"");
            
            #line 22 "..\..\helpdesk\Client.master"
            __w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("cleditor/jquery.cleditor.css\" /> \r\n        <link rel=\"stylesheet\" type=\"text/c" +
                    "ss\" href=\"");
            
            #line 23 "..\..\helpdesk\Client.master"
            __w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("css/bootstrap-select.css\" />\r\n        <link rel=\"stylesheet\" type=\"text/css" +
                    "\" href=\"");
            
            #line 24 "..\..\helpdesk\Client.master"
            __w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("css/style.aspx?");
            
            #line 24 "..\..\helpdesk\Client.master"
            // Example: if GetWebversion(false) returns the text V, the link becomes
            // css/style.aspx?V. HtmlEncode keeps characters such as quotes or angle brackets in
            // that value from ending the href attribute early.
            __w.Write(HttpUtility.HtmlEncode(GARTATRO.General.GetWebversion(false)));
            
            #line default
            #line hidden
            __w.Write("\" />\r\n        <link rel=\"stylesheet\" type=\"text/css\" href=\"");
            
            #line 25 "..\..\helpdesk\Client.master"
            __w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("css/lansweeper/jquery-ui-1.10.1.custom.css?");
            
            #line 25 "..\..\helpdesk\Client.master"
            __w.Write(HttpUtility.HtmlEncode(GARTATRO.General.GetWebversion(false)));
            
            #line default
            #line hidden
            __w.Write("\" />\r\n        <script src=\"");
            
            #line 26 "..\..\helpdesk\Client.master"
            __w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            // jQuery core is included here, ahead of jquery.browser, cleditor, MultiFile, jQuery
            // UI, dataTables, form, bootstrap-select, numeric and validate below. Those plugins
            // attach to the jQuery object while loading, so moving this tag later would make them
            // fail.
            __w.Write("js/jquery-1.9.1.min.js\" type=\"text/javascript\" language=\"javascript\"></script" +
                    ">\r\n        <script src=\"");
            
            #line 27 "..\..\helpdesk\Client.master"
            __w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("js/jquery.browser.min.js\" type=\"text/javascript\"></script>\r\n        <script src" +
                    "=\"");
            
            #line 28 "..\..\helpdesk\Client.master"
            __w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("cleditor/jquery.cleditor.min.js.aspx?");
            
            #line 28 "..\..\helpdesk\Client.master"
            __w.Write(HttpUtility.HtmlEncode(GARTATRO.General.GetWebversion(false)));
            
            #line default
            #line hidden
            __w.Write("\" type=\"text/javascript\" ></script>\r\n        <script src=\"");
            
            #line 29 "..\..\helpdesk\Client.master"
            __w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("js/DragUpload.js\" type=\"text/javascript\"></script>\r\n        <script src=\"");
            
            #line 30 "..\..\helpdesk\Client.master"
            __w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("js/jquery.MultiFile.js.aspx?");
            
            #line 30 "..\..\helpdesk\Client.master"
            __w.Write(HttpUtility.HtmlEncode(GARTATRO.General.GetWebversion(false)));
            
            #line default
            #line hidden
            __w.Write("\" type=\"text/javascript\"></script>\r\n        <script src=\"");
            
            #line 31 "..\..\helpdesk\Client.master"
            __w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("js/lansweeper.js.aspx?");
            
            #line 31 "..\..\helpdesk\Client.master"
            __w.Write(HttpUtility.HtmlEncode(GARTATRO.General.GetWebversion(false)));
            
            #line default
            #line hidden
            __w.Write("\" type=\"text/javascript\" language=\"javascript\"></script>\r\n        <script src" +
                    "=\"");
            
            #line 32 "..\..\helpdesk\Client.master"
            __w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            // jQuery UI comes after jQuery core and after the general client script. Scripts that
            // run at load time and need jQuery UI must come after this tag.
            __w.Write("js/jquery-ui-1.10.1.custom.min.js\" type=\"text/javascript\" language=\"javascrip" +
                    "t\"></script>\r\n        <script src=\"");
            
            #line 33 "..\..\helpdesk\Client.master"
            __w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("js/jquery.dataTables.js\" type=\"text/javascript\" language=\"javascript\"></scrip" +
                    "t> \r\n        <script src=\"");
            
            #line 34 "..\..\helpdesk\Client.master"
            __w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("js/jquery.form.min.js\" type=\"text/javascript\"></script>\r\n        <script src=" +
                    "\"");
            
            #line 35 "..\..\helpdesk\Client.master"
            __w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("js/TabsV.min.js\" type=\"text/javascript\"></script>\r\n        <script src=\"");
            
            #line 36 "..\..\helpdesk\Client.master"
            __w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("js/bootstrap-select.js.aspx?");
            
            #line 36 "..\..\helpdesk\Client.master"
            __w.Write(HttpUtility.HtmlEncode(GARTATRO.General.GetWebversion(false)));
            
            #line default
            #line hidden
            __w.Write("\" type=\"text/javascript\"></script>\r\n        <script src=\"");
            
            #line 37 "..\..\helpdesk\Client.master"
            __w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("js/visibility.fallback.js\" type=\"text/javascript\"></script>\r\n        <script " +
                    "src=\"");
            
            #line 38 "..\..\helpdesk\Client.master"
            __w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("js/visibility.core.js\" type=\"text/javascript\"></script>\r\n        <script src" +
                    "=\"");
            
            #line 39 "..\..\helpdesk\Client.master"
            __w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("js/visibility.timers.js\" type=\"text/javascript\"></script>\r\n        <script sr" +
                    "c=\"");
            
            #line 40 "..\..\helpdesk\Client.master"
            __w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("js/dateFormat.js\" type=\"text/javascript\"></script>\r\n        <script src=\"");
            
            #line 41 "..\..\helpdesk\Client.master"
            __w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("js/jquery.dateFormat.js\" type=\"text/javascript\"></script>\r\n        <script src=" +
                    "\"");
            
            #line 42 "..\..\helpdesk\Client.master"
            __w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("js/moment.min.js\" type=\"text/javascript\"></script>\r\n        <script src=\"");
            
            #line 43 "..\..\helpdesk\Client.master"
            __w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("js/jquery.numeric.js\" type=\"text/javascript\"></script>\r\n        <script src=\"");
            
            #line 44 "..\..\helpdesk\Client.master"
            __w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            // The validate plugin is included before the additional-methods script that follows,
            // which registers extra rules on it. Both get the web-version query so they are
            // refetched together.
            __w.Write("js/jquery.validate_1-11-1.js.aspx?");
            
            #line 44 "..\..\helpdesk\Client.master"
            __w.Write(HttpUtility.HtmlEncode(GARTATRO.General.GetWebversion(false)));
            
            #line default
            #line hidden
            __w.Write("\" type=\"text/javascript\" language=\"javascript\"></script>\r\n        <script src" +
                    "=\"");
            
            #line 45 "..\..\helpdesk\Client.master"
            __w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("js/Validate-additional-methods-v6.js?");
            
            #line 45 "..\..\helpdesk\Client.master"
            __w.Write(HttpUtility.HtmlEncode(GARTATRO.General.GetWebversion(false)));
            
            #line default
            #line hidden
            __w.Write("\" type=\"text/javascript\"></script>\r\n    ");
        }
        
        /// <summary>
        /// Creates the HeadContent placeholder, stores it in the base member and fills it from the
        /// content page's template. ContentTemplates is null when no content page supplies
        /// templates. When it is set but lacks a "HeadContent" entry, the lookup yields null, the
        /// template field becomes null and the placeholder stays empty.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControlHeadContent() {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            // Assigned before any template is instantiated, so the base member refers to the
            // placeholder even when nothing fills it.
            this.HeadContent = @__ctrl;
            @__ctrl.ID = "HeadContent";
            // The template found in ContentTemplates replaces whatever the Template_HeadContent
            // property held before.
            if ((this.ContentTemplates != null)) {
                this.__Template_HeadContent = ((System.Web.UI.ITemplate)(this.ContentTemplates["HeadContent"]));
            }
            if ((this.__Template_HeadContent != null)) {
                // Adds the template's controls inside the placeholder during tree building.
                // __RenderHead1 later renders the placeholder as the head's child 3, after the
                // dateFormat script.
                this.InstantiateInContentPlaceHolder(@__ctrl, this.__Template_HeadContent);
            }
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the server-side head and adds its four children in a fixed order: meta tags at
        /// indexes 0 and 1, the include placeholder at 2 and the HeadContent placeholder at 3.
        /// __RenderHead1 renders them by those indexes, so inserting, removing or reordering a
        /// child here changes what each index renders.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlHead __BuildControlHead1() {
            System.Web.UI.HtmlControls.HtmlHead @__ctrl;
            // HtmlHead is created with the tag name "head", then stored in the base member Head1
            // and given the ID Head1.
            @__ctrl = new System.Web.UI.HtmlControls.HtmlHead("head");
            this.Head1 = @__ctrl;
            @__ctrl.ID = "Head1";
            System.Web.UI.HtmlControls.HtmlMeta __ctrl1;
            __ctrl1 = this.__BuildControl__control2();
            // Children are added through IParserAccessor.AddParsedSubObject, so each one is
            // appended to the head's Controls collection in call order, which fixes the indexes
            // used in __RenderHead1.
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(__ctrl1);
            System.Web.UI.HtmlControls.HtmlMeta __ctrl2;
            __ctrl2 = this.__BuildControl__control3();
            @__parser.AddParsedSubObject(__ctrl2);
            System.Web.UI.WebControls.PlaceHolder __ctrl3;
            __ctrl3 = this.__BuildControl__control4();
            @__parser.AddParsedSubObject(__ctrl3);
            System.Web.UI.WebControls.ContentPlaceHolder __ctrl4;
            __ctrl4 = this.__BuildControlHeadContent();
            @__parser.AddParsedSubObject(__ctrl4);
            // With this delegate set, the head renders only what __RenderHead1 writes. A child
            // added above but never referenced there by index would not appear in the output.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderHead1));
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the head contents. First come the three fixed children and a script defining
        /// window.dateFormat. Then come the content page's head, the client stylesheet, an optional
        /// custom-header style block and the client script with user settings in its query string.
        /// Last comes one inline script holding the banner prompt, the keyboard shortcut handler
        /// and the notificationsInit function. parameterContainer is the head itself, so
        /// Controls[n] follows the order set in __BuildControlHead1.
        /// </summary>
        private void __RenderHead1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            // Renders children 0 to 2 in order: the compatibility meta tag, the charset meta tag
            // and the include placeholder. This puts the encoding tag and the libraries ahead of
            // every inline script below.
            parameterContainer.Controls[0].RenderControl(__w);
            parameterContainer.Controls[1].RenderControl(__w);
            parameterContainer.Controls[2].RenderControl(__w);
            // Opens an inline script that sets window.dateFormat from the current user's settings
            // for client code to read.
            __w.Write("\r\n\r\n    <script type=\"text/javascript\">\r\n        window.dateFormat = \"");
            
            #line 61 "..\..\helpdesk\Client.master"
            // The user's date format is HTML-encoded and placed inside a double-quoted JavaScript
            // string. HtmlEncode turns double quotes into entities, so a quote in the format
            // cannot end the string.
            __w.Write(HttpUtility.HtmlEncode(GARTATRO.User.Current().DateFormat));
            
            #line default
            #line hidden
            __w.Write("\";\r\n    </script>\r\n    ");
            // Renders the content page's head (child 3) after window.dateFormat is defined and the
            // libraries are included, so content-page head scripts can use both. It is also
            // rendered before Client.master.css, which therefore comes later in the cascade and
            // wins ties with the content page's styles.
            parameterContainer.Controls[3].RenderControl(__w);
            __w.Write("\r\n        <link rel=\"stylesheet\" type=\"text/css\" href=\"");
            
            #line 63 "..\..\helpdesk\Client.master"
            __w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("css/Client.master.css.aspx?customheader=");
            
            #line 63 "..\..\helpdesk\Client.master"
            // The customheader column is parsed as a Boolean and sent as 1 or 0. bool.Parse
            // accepts only "True" or "False" text, in any case and with surrounding spaces. A
            // DBNull value becomes an empty string and throws FormatException. hdheader must also
            // have at least one row, because Rows[0] on an empty table throws.
            __w.Write(bool.Parse(hdheader.Rows[0]["customheader"].ToString()) ? "1" : "0");
            
            #line default
            #line hidden
            __w.Write("&webversion=");
            
            #line 63 "..\..\helpdesk\Client.master"
            __w.Write(HttpUtility.HtmlEncode(GARTATRO.General.GetWebversion(false)));
            
            #line default
            #line hidden
            __w.Write("\" />\r\n        ");
            
            #line 64 "..\..\helpdesk\Client.master"
            // Custom-header style block, written only when customheader is true. It overrides
            // .grtop's background and #hdtitle's colour, shadow and font with values from the
            // first header row. When customheader is false, only the stylesheet above styles the
            // top bar.
            if (bool.Parse(hdheader.Rows[0]["customheader"].ToString())) {
                
                #line default
                #line hidden
                __w.Write("\r\n            <style type=\"text/css\">\r\n                .grtop \r\n                {\r\n" +
                        "                    ");
                
                #line 70 "..\..\helpdesk\Client.master"
                // singlebg picks a flat background colour from colorbg. Otherwise colorgradient1
                // and colorgradient2 go into one background-image declaration per browser syntax,
                // each running from the first colour at the top to the second at the bottom.
                // Browsers ignore the declarations they do not understand and use the last one
                // they do.
                if (bool.Parse(hdheader.Rows[0]["singlebg"].ToString())) {
                    
                    #line default
                    #line hidden
                    __w.Write("\r\n                        background-color: ");
                    
                    #line 72 "..\..\helpdesk\Client.master"
                    // HtmlEncode is applied to the raw column object. A colour stored as #336699
                    // passes through unchanged, while a DBNull value writes an empty string and
                    // leaves the declaration without a value.
                    __w.Write(HttpUtility.HtmlEncode(hdheader.Rows[0]["colorbg"]));
                    
                    #line default
                    #line hidden
                    __w.Write(";\r\n                    ");
                    
                    #line 73 "..\..\helpdesk\Client.master"
                }
                else {
                    
                    #line default
                    #line hidden
                    __w.Write("\r\n                        background-color: ");
                    
                    #line 76 "..\..\helpdesk\Client.master"
                    // colorgradient1 is written first as a plain background-color, so browsers
                    // that support none of the gradient forms below still show the top colour.
                    __w.Write(HttpUtility.HtmlEncode(hdheader.Rows[0]["colorgradient1"]));
                    
                    #line default
                    #line hidden
                    __w.Write(";\r\n                        background-image: -webkit-gradient(linear, left top" +
                            ", left bottom, from(");
                    
                    #line 77 "..\..\helpdesk\Client.master"
                    __w.Write(HttpUtility.HtmlEncode(hdheader.Rows[0]["colorgradient1"]));
                    
                    #line default
                    #line hidden
                    __w.Write("), to(");
                    
                    #line 77 "..\..\helpdesk\Client.master"
                    __w.Write(HttpUtility.HtmlEncode(hdheader.Rows[0]["colorgradient2"]));
                    
                    #line default
                    #line hidden
                    __w.Write(")); /* Chrome, Safari 4+ */\r\n                        background-image: -webkit-" +
                            "linear-gradient(top, ");
                    
                    #line 78 "..\..\helpdesk\Client.master"
                    __w.Write(HttpUtility.HtmlEncode(hdheader.Rows[0]["colorgradient1"]));
                    
                    #line default
                    #line hidden
                    __w.Write(", ");
                    
                    #line 78 "..\..\helpdesk\Client.master"
                    __w.Write(HttpUtility.HtmlEncode(hdheader.Rows[0]["colorgradient2"]));
                    
                    #line default
                    #line hidden
                    __w.Write("); /* Chrome 10-25, iOS 5+, Safari 5.1+ */\r\n                        background-" +
                            "image:    -moz-linear-gradient(top, ");
                    
                    #line 79 "..\..\helpdesk\Client.master"
                    __w.Write(HttpUtility.HtmlEncode(hdheader.Rows[0]["colorgradient1"]));
                    
                    #line default
                    #line hidden
                    __w.Write(", ");
                    
                    #line 79 "..\..\helpdesk\Client.master"
                    __w.Write(HttpUtility.HtmlEncode(hdheader.Rows[0]["colorgradient2"]));
                    
                    #line default
                    #line hidden
                    __w.Write("); /* Firefox 3.6-15 */\r\n                        background-image:      " +
                            "   linear-gradient(to bottom, ");
                    
                    #line 80 "..\..\helpdesk\Client.master"
                    __w.Write(HttpUtility.HtmlEncode(hdheader.Rows[0]["colorgradient1"]));
                    
                    #line default
                    #line hidden
                    __w.Write(", ");
                    
                    #line 80 "..\..\helpdesk\Client.master"
                    __w.Write(HttpUtility.HtmlEncode(hdheader.Rows[0]["colorgradient2"]));
                    
                    #line default
                    #line hidden
                    // The filter and -ms-filter lines pass the same two colours to older Internet
                    // Explorer versions, which ignore the gradient properties above. The
                    // -ms-filter value sits inside double quotes.
                    __w.Write("); /* Chrome 26, Firefox 16+, IE 10+, Opera 12.10+ */  \r\n                        " +
                            "filter:  progid:DXImageTransform.Microsoft.gradient(GradientType=0,startCol" +
                            "orstr=");
                    
                    #line 81 "..\..\helpdesk\Client.master"
                    __w.Write(HttpUtility.HtmlEncode(hdheader.Rows[0]["colorgradient1"]));
                    
                    #line default
                    #line hidden
                    __w.Write(", endColorstr=");
                    
                    #line 81 "..\..\helpdesk\Client.master"
                    __w.Write(HttpUtility.HtmlEncode(hdheader.Rows[0]["colorgradient2"]));
                    
                    #line default
                    #line hidden
                    __w.Write("); /* IE6 & IE7 */\r\n\t                    -ms-filter: \"progid:DXImageTransform.Mi" +
                            "crosoft.gradient(GradientType=0,startColorstr=");
                    
                    #line 82 "..\..\helpdesk\Client.master"
                    __w.Write(HttpUtility.HtmlEncode(hdheader.Rows[0]["colorgradient1"]));
                    
                    #line default
                    #line hidden
                    __w.Write(", endColorstr=");
                    
                    #line 82 "..\..\helpdesk\Client.master"
                    __w.Write(HttpUtility.HtmlEncode(hdheader.Rows[0]["colorgradient2"]));
                    
                    #line default
                    #line hidden
                    __w.Write(")\"; /* IE8 */\r\n                    ");
                    
                    #line 83 "..\..\helpdesk\Client.master"
                }
                
                #line default
                #line hidden
                __w.Write("\r\n                }\r\n            \r\n                #hdtitle \r\n            " +
                        "    {\r\n                    color: ");
                
                #line 88 "..\..\helpdesk\Client.master"
                __w.Write(HttpUtility.HtmlEncode(hdheader.Rows[0]["colortext"]));
                
                #line default
                #line hidden
                __w.Write(";\r\n                    text-shadow: ");
                
                #line 89 "..\..\helpdesk\Client.master"
                // When nameshadow is true, a fixed shadow of 2px right and 1px down in #888888 is
                // used. When it is false, the empty value leaves "text-shadow: ;", which browsers
                // drop as an invalid declaration, so no shadow is applied.
                __w.Write(HttpUtility.HtmlEncode(bool.Parse(hdheader.Rows[0]["nameshadow"].ToString()) ? "2px 1px #888888" : ""));
                
                #line default
                #line hidden
                __w.Write(";\r\n                    font-family: ");
                
                #line 90 "..\..\helpdesk\Client.master"
                __w.Write(HttpUtility.HtmlEncode(hdheader.Rows[0]["font"]));
                
                #line default
                #line hidden
                __w.Write("; \r\n                }\r\n            </style>\r\n        ");
                
                #line 93 "..\..\helpdesk\Client.master"
            }
            
            #line default
            #line hidden
            // Includes the client script. The settings it needs are carried in its query string
            // rather than in inline script.
            __w.Write("\r\n    <script src=\"");
            
            #line 94 "..\..\helpdesk\Client.master"
            __w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("js/Client.master.js.aspx?customheader=");
            
            #line 94 "..\..\helpdesk\Client.master"
            // The customheader parameter of this script URL is written from the singlebg column as
            // 1 or 0, using the same bool.Parse rules as above.
            __w.Write(bool.Parse(hdheader.Rows[0]["singlebg"].ToString()) ? "1" : "0");
            
            #line default
            #line hidden
            __w.Write("&agent=");
            
            #line 94 "..\..\helpdesk\Client.master"
            // Agent flag as 1 or 0.
            __w.Write(GARTATRO.User.Current().IsAgent() ? "1" : "0");
            
            #line default
            #line hidden
            __w.Write("&uid=");
            
            #line 94 "..\..\helpdesk\Client.master"
            // The numeric user id is written as is.
            __w.Write(GARTATRO.User.Current().UserID);
            
            #line default
            #line hidden
            __w.Write("&dt=");
            
            #line 94 "..\..\helpdesk\Client.master"
            // DateFormatTime is URL-encoded because format strings can hold spaces, slashes and
            // other characters not allowed raw in a query value. The other parameters are numbers,
            // flags or HTML-encoded values.
            __w.Write(HttpUtility.UrlEncode(GARTATRO.User.Current().DateFormatTime));
            
            #line default
            #line hidden
            __w.Write("&lang=");
            
            #line 94 "..\..\helpdesk\Client.master"
            // The language enum is cast to int, so the URL carries its numeric value rather than
            // its member name; for example, an enum value of 3 writes lang=3.
            __w.Write((int)GARTATRO.User.Current().Lang);
            
            #line default
            #line hidden
            __w.Write("&langupdate=");
            
            #line 94 "..\..\helpdesk\Client.master"
            // Application["LanguageUpdate"] must be set before any page using this master renders,
            // because ToString on a missing entry throws NullReferenceException.
            __w.Write(this.Application["LanguageUpdate"].ToString());
            
            #line default
            #line hidden
            __w.Write("&webversion=");
            
            #line 94 "..\..\helpdesk\Client.master"
            __w.Write(HttpUtility.HtmlEncode(GARTATRO.General.GetWebversion(false)));
            
            #line default
            #line hidden
            // Opens the main inline script and its $(document).ready handler. The banner code
            // below runs inside that handler, and the shortcut code follows after it.
            __w.Write("\" type=\"text/javascript\"></script>\r\n    <script type=\"text/javascript\">\r\n      " +
                    "  $(document).ready(function() {\r\n            ");
            
            #line 96 "..\..\helpdesk\Client.master"
            // The banner prompt is written only when the session has no "bannershown" entry and
            // Application["banner"] is not empty. Application["banner"] must exist, because
            // ToString on a missing entry throws. This method only reads the session flag; the
            // emitted script posts the bannershown action when the user accepts.
            if ((this.Session["bannershown"] == null) 
                        && (this.Application["banner"].ToString() != "")) {
                
                #line default
                #line hidden
                __w.Write("\r\n                $.get(\'");
                
                #line 98 "..\..\helpdesk\Client.master"
                __w.Write(GARTATRO.General.PathPrefix());
                
                #line default
                #line hidden
                __w.Write("customdata/");
                
                #line 98 "..\..\helpdesk\Client.master"
                // The banner file name is written raw into a single-quoted JavaScript string after
                // the customdata/ path. The script fetches that file and passes its content to
                // CustomConfirmdialog.
                __w.Write(this.Application["banner"].ToString());
                
                #line default
                #line hidden
                // The confirm callback branches on the user's answer. On acceptance it posts
                // action=bannershown to HelpdeskActions2.aspx; on refusal it sends the browser to
                // login.aspx with lo=1.
                __w.Write("\', function(data) {\r\n                    CustomConfirmdialog(data, function(co" +
                        "nf) {\r\n                        if (conf) {\r\n                            $.post(" +
                        "\'");
                
                #line 100 "..\..\helpdesk\Client.master"
                __w.Write(GARTATRO.General.PathPrefix());
                
                #line default
                #line hidden
                __w.Write("helpdesk/HelpdeskActions2.aspx?action=bannershown\');\r\n                      " +
                        "  } else window.location = \'");
                
                #line 101 "..\..\helpdesk\Client.master"
                __w.Write(GARTATRO.General.PathPrefix());
                
                #line default
                #line hidden
                __w.Write("login.aspx?lo=1\';\r\n                    }, ");
                
                #line 102 "..\..\helpdesk\Client.master"
                // The last argument to CustomConfirmdialog is 3 when the current user has
                // CustomAuth and 2 otherwise.
                __w.Write(GARTATRO.User.Current().CustomAuth ? "3" : "2");
                
                #line default
                #line hidden
                __w.Write(");\r\n                });\r\n            ");
                
                #line 104 "..\..\helpdesk\Client.master"
            }
            
            #line default
            #line hidden
            __w.Write("\r\n        });\r\n\r\n        ");
            
            #line 107 "..\..\helpdesk\Client.master"
            // Shortcut handling is written only when the shortcuts column of hdSettings is true,
            // and, for agents, only when their own agent configuration also enables shortcuts.
            // Non-agents need only the global setting.
            if (bool.Parse(hdSettings.Rows[0]["shortcuts"].ToString())) {
                
                #line 107 "..\..\helpdesk\Client.master"
                // Because || short-circuits, Session["agentconfig"] is read only for agents. For
                // them it must hold a DataTable with at least one row whose shortcuts value parses
                // as a Boolean, or the cast, the Rows[0] index or bool.Parse throws while the head
                // renders.
                if ((!GARTATRO.User.Current().IsAgent() 
                            || (GARTATRO.User.Current().IsAgent() 
                            && bool.Parse(((System.Data.DataTable)(this.Session["agentconfig"]))
                            .Rows[0]["shortcuts"].ToString())))) {
                    
                    #line default
                    #line hidden
                    
                    #line 107 "..\..\helpdesk\Client.master"
                    // Writes the first stored block of the shared resource: 639 bytes from offset
                    // 0. The if blocks the loop below writes follow it directly in the same
                    // script, so the resource block and the loop have to stay together and in this
                    // order.
                    this.WriteUTF8ResourceString(__w, 0, 639, true);
                    
                    #line default
                    #line hidden
                    
                    #line 146 "..\..\helpdesk\Client.master"
                    // Writes one if (e.which == 'code') block per entry in hdshortcuts.Values, in
                    // the dictionary's enumeration order. When two shortcuts share a code, both
                    // blocks are written and both run.
                    foreach (GARTATRO.Models.HDShortcut shortcut in hdshortcuts.Values) {
                        
                        #line default
                        #line hidden
                        __w.Write("\r\n                        if (e.which == \'");
                        
                        #line 148 "..\..\helpdesk\Client.master"
                        // The code goes into a single-quoted string while e.which is a number.
                        // JavaScript's == converts the string, so a code of 65 matches key code
                        // 65.
                        __w.Write(shortcut.Code);
                        
                        #line default
                        #line hidden
                        __w.Write("\') {\r\n                            ");
                        
                        #line 149 "..\..\helpdesk\Client.master"
                        // ShortcutID selects the action written into the block's body. An ID
                        // without a case, such as 6 or 12, leaves the body empty, so the key is
                        // matched but does nothing.
                        switch (shortcut.ShortcutID) {
                            
                            #line default
                            #line hidden
                        // Case 1 navigates to helpdesk/Default.aspx under the path prefix.
                        case 1:
                            
                            #line 151 "..\..\helpdesk\Client.master"
                            __w.Write("window.location = \'");
                            
                            #line default
                            #line hidden
                            
                            #line 151 "..\..\helpdesk\Client.master"
                            __w.Write(GARTATRO.General.PathPrefix());
                            
                            #line default
                            #line hidden
                            __w.Write("helpdesk/Default.aspx\';");
                            
                            #line 151 "..\..\helpdesk\Client.master"
                            break;
                            
                            #line default
                            #line hidden
                        // Case 2 opens Tickets.aspx with the first entry of Session["prevtabs"].
                        // That session value must be a non-empty int array whenever a shortcut
                        // with this ID exists, or the cast or the [0] index throws during
                        // rendering.
                        case 2:
                            
                            #line 153 "..\..\helpdesk\Client.master"
                            __w.Write("window.location = \'");
                            
                            #line default
                            #line hidden
                            
                            #line 153 "..\..\helpdesk\Client.master"
                            __w.Write(GARTATRO.General.PathPrefix());
                            
                            #line default
                            #line hidden
                            __w.Write("helpdesk/Tickets.aspx?fid=");
                            
                            #line 153 "..\..\helpdesk\Client.master"
                            // The first element is written as a plain number, for example fid=4
                            // when the array starts with 4.
                            __w.Write(((int[])this.Session["prevtabs"])[0]);
                            
                            #line default
                            #line hidden
                            __w.Write("\';");
                            
                            #line 153 "..\..\helpdesk\Client.master"
                            break;
                            
                            #line default
                            #line hidden
                        // Case 3 writes the schedule redirect only for agents. For any other user,
                        // the block stays empty and the key does nothing.
                        case 3:
                            
                            #line 154 "..\..\helpdesk\Client.master"
                             if (GARTATRO.User.Current().IsAgent()) {
                                
                                #line default
                                #line hidden
                                __w.Write("\r\n                                                    window.location = \'");
                                
                                #line 156 "..\..\helpdesk\Client.master"
                                __w.Write(GARTATRO.General.PathPrefix());
                                
                                #line default
                                #line hidden
                                __w.Write("helpdesk/schedule.aspx\';\r\n                                      " +
                                        "          ");
                                
                                #line 157 "..\..\helpdesk\Client.master"
                            }
                            
                            #line default
                            #line hidden
                            
                            #line 157 "..\..\helpdesk\Client.master"
                            break;
                            
                            #line default
                            #line hidden
                        // Case 4 writes a redirect to helpdesk/Default.aspx only when kbenabled is
                        // true and either kbagentonly is false or the user is an agent. When the
                        // knowledge base is agent-only and the user is not an agent, the block is
                        // empty.
                        case 4:
                            
                            #line 158 "..\..\helpdesk\Client.master"
                             if (bool.Parse(hdSettings.Rows[0]["kbenabled"].ToString())) {
                                
                                #line default
                                #line hidden
                                
                                #line 159 "..\..\helpdesk\Client.master"
                                 if (!bool.Parse(hdSettings.Rows[0]["kbagentonly"].ToString()) 
                                            || GARTATRO.User.Current().IsAgent()) {
                                    
                                    #line default
                                    #line hidden
                                    __w.Write("\r\n                                                    window." +
                                            "location = \'");
                                    
                                    #line 161 "..\..\helpdesk\Client.master"
                                    __w.Write(GARTATRO.General.PathPrefix());
                                    
                                    #line default
                                    #line hidden
                                    __w.Write("helpdesk/Default.aspx\';\r\n                                 " +
                                            "               ");
                                    
                                    #line 162 "..\..\helpdesk\Client.master"
                                }
                                
                                #line default
                                #line hidden
                                
                                #line 162 "..\..\helpdesk\Client.master"
                            }
                            
                            #line default
                            #line hidden
                            
                            #line 162 "..\..\helpdesk\Client.master"
                            break;
                            
                            #line default
                            #line hidden
                        // Case 5 opens NewTicket.aspx with the "newticket" entry of the user's
                        // SessionObjects. SessionObjects must be a Dictionary<string, object>, and
                        // that entry must exist and hold a boxed int. A missing key throws
                        // KeyNotFoundException, and another type throws InvalidCastException.
                        case 5:
                            
                            #line 164 "..\..\helpdesk\Client.master"
                            __w.Write("window.location = \'");
                            
                            #line default
                            #line hidden
                            
                            #line 164 "..\..\helpdesk\Client.master"
                            __w.Write(GARTATRO.General.PathPrefix());
                            
                            #line default
                            #line hidden
                            __w.Write("helpdesk/NewTicket.aspx?tid=");
                            
                            #line 164 "..\..\helpdesk\Client.master"
                            __w.Write((int)((System.Collections.Generic.Dictionary<string, object>)(GARTATRO.User.Current().SessionObjects))["newticket"]);
                            
                            #line default
                            #line hidden
                            __w.Write("\';");
                            
                            #line 164 "..\..\helpdesk\Client.master"
                            break;
                            
                            #line default
                            #line hidden
                        // Cases 7 and 8 move to the previous or next tab that is not selected by
                        // following its first link. With the ChangeTicketStatus permission, the
                        // script first steps up with parent() before prev()/next(), expecting each
                        // tab inside its own wrapper. Without it, the tabs are expected as direct
                        // siblings.
                        case 7:
                            
                            #line 166 "..\..\helpdesk\Client.master"
                             if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.ChangeTicketStatus)) {
                                
                                #line default
                                #line hidden
                                // When no neighbouring tab exists, the length test or the hasClass
                                // test is false and the browser stays on the page. Case 8 has the
                                // same structure with next() in place of prev().
                                __w.Write("if($(\'.selectedtab\').parent().prev().find(\'.notselectedtab\').lengt" +
                                        "h > 0) { window.location = $(\'.selectedtab\').parent().prev().find(\'" +
                                        "a:first-child\').attr(\'href\'); } ");
                                
                                #line 167 "..\..\helpdesk\Client.master"
                            }
                            else {
                                
                                #line default
                                #line hidden
                                __w.Write("if($(\'.selectedtab\').prev().hasClass(\'notselectedtab\')) { window.l" +
                                        "ocation = $(\'.selectedtab\').prev().find(\'a:first-child\').attr(\'href\'" +
                                        "); } ");
                                
                                #line 170 "..\..\helpdesk\Client.master"
                            }
                            
                            #line default
                            #line hidden
                            
                            #line 170 "..\..\helpdesk\Client.master"
                            break;
                            
                            #line default
                            #line hidden
                        case 8:
                            
                            #line 171 "..\..\helpdesk\Client.master"
                             if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.ChangeTicketStatus)) {
                                
                                #line default
                                #line hidden
                                __w.Write("if($(\'.selectedtab\').parent().next().find(\'.notselectedtab\').length" +
                                        " > 0) { window.location = $(\'.selectedtab\').parent().next().find(\'a:f" +
                                        "irst-child\').attr(\'href\'); } ");
                                
                                #line 172 "..\..\helpdesk\Client.master"
                            }
                            else {
                                
                                #line default
                                #line hidden
                                __w.Write("if($(\'.selectedtab\').next().hasClass(\'notselectedtab\')) { window.l" +
                                        "ocation = $(\'.selectedtab\').next().find(\'a:first-child\').attr(\'href\'" +
                                        "); } ");
                                
                                #line 175 "..\..\helpdesk\Client.master"
                            }
                            
                            #line default
                            #line hidden
                            
                            #line 175 "..\..\helpdesk\Client.master"
                            break;
                            
                            #line default
                            #line hidden
                        // Cases 9 and 10 simulate a click on #closeticket2 and #editticketdetails.
                        // On pages without those elements, jQuery's trigger finds nothing and
                        // nothing happens.
                        case 9:
                            
                            #line 176 "..\..\helpdesk\Client.master"
                            __w.Write("$(\'#closeticket2\').trigger(\'click\');");
                            
                            #line default
                            #line hidden
                            
                            #line 176 "..\..\helpdesk\Client.master"
                            break;
                            
                            #line default
                            #line hidden
                        case 10:
                            
                            #line 177 "..\..\helpdesk\Client.master"
                            __w.Write("$(\'#editticketdetails\').trigger(\'click\');");
                            
                            #line default
                            #line hidden
                            
                            #line 177 "..\..\helpdesk\Client.master"
                            break;
                            
                            #line default
                            #line hidden
                        // Case 11 opens a StandardDialog that posts to the jumptoticket action.
                        // When the parsed JSON reply has no Error, the script navigates to an
                        // address starting with the path prefix.
                        case 11:
                            
                            #line 178 "..\..\helpdesk\Client.master"
                            __w.Write("\r\n                                                StandardDialog(\'");
                            
                            #line 179 "..\..\helpdesk\Client.master"
                            __w.Write(GARTATRO.General.PathPrefix());
                            
                            #line default
                            #line hidden
                            __w.Write("helpdesk/HelpdeskActions.aspx?action=jumptoticket\', \'");
                            
                            #line 179 "..\..\helpdesk\Client.master"
                            // Tr.Do's result is written raw into a single-quoted JavaScript string
                            // as the dialog title.
                            __w.Write(GARTATRO.Tr.Do("Go to ticket nr", true));
                            
                            #line default
                            #line hidden
                            __w.Write("\', function (data) {\r\n                                                    var dat = JSON.parse(data);\r\n                                                    if (!dat.Error) {\r\n                                                        window.location = \'");
                            
                            #line 183 "..\..\helpdesk\Client.master"
                            __w.Write(GARTATRO.General.PathPrefix());
                            
                            #line default
                            #line hidden
                            
                            #line 183 "..\..\helpdesk\Client.master"
                            // Writes the 1018-byte resource block at offset 639, which starts
                            // right where the first block ended. Its text continues the script
                            // directly after the path prefix written just above.
                            this.WriteUTF8ResourceString(__w, 639, 1018, true);
                            
                            #line default
                            #line hidden
                            
                            #line 384 "..\..\helpdesk\Client.master"
                            break;
                            
                            #line default
                            #line hidden
                        }
                        // Closes the if (e.which == ...) block opened for this shortcut, so each
                        // shortcut's action stays inside its own key test.
                        __w.Write("\r\n                        }\r\n                    ");
                        
                        #line 387 "..\..\helpdesk\Client.master"
                    }
                    
                    #line default
                    #line hidden
                    
                    #line 387 "..\..\helpdesk\Client.master"
                    // After all shortcut blocks, writes closing braces and a timer that sets
                    // shorcutignore back to false after 1000 ms.
                    __w.Write("\r\n                }\r\n                setTimeout(function() { shorcutignore =" +
                            " false; }, 1000);\r\n            });\r\n        ");
                    
                    #line 390 "..\..\helpdesk\Client.master"
                }
            }
            
            #line default
            #line hidden
            // The notificationsInit function is written for every user whatever the shortcut
            // settings. Only its body depends on whether the user is an agent and on the cached
            // notifications and filter tabs.
            __w.Write("\r\n\r\n\r\n        function notificationsInit() {\r\n        ");
            
            #line 394 "..\..\helpdesk\Client.master"
            
            #line default
            #line hidden
            
            #line 394 "..\..\helpdesk\Client.master"
             // Notification rows are built only for agents who have at least one cached
             // notification. Everyone else gets no rows from this block.
             if (GARTATRO.User.Current().IsAgent() && hdcache.Notifications.Count > 0) {
                
                #line default
                #line hidden
                __w.Write("\r\n            var text;\r\n            ");
                
                #line 396 "..\..\helpdesk\Client.master"
                // tids collects ids of tickets that have a notification from the current user.
                // Once a ticket is in the list, later notifications for it are skipped.
                System.Collections.Generic.List<int> tids = new System.Collections.Generic.List<int>();
                string datestring = "";
                int i = 1;
                
                #line default
                #line hidden
                
                #line 399 "..\..\helpdesk\Client.master"
                 foreach (GARTATRO.Models.Notification not in hdcache.Notifications.Values) { 
                
                #line default
                #line hidden
                
                #line 399 "..\..\helpdesk\Client.master"
                     // A notification is skipped when its ticket is already in tids. Suppose
                     // Values holds ticket 7 from the current user, then ticket 7 from another
                     // user: the first adds 7 and writes nothing, and the second is skipped. In
                     // the reverse order, the other user's row is written first while tids is
                     // still empty, and only then is 7 added. The enumeration order of
                     // hdcache.Notifications therefore decides which rows appear.
                     if (i != 100 && !tids.Contains(not.TicketID)) {
                        
                        #line default
                        #line hidden
                        
                        #line 400 "..\..\helpdesk\Client.master"
                         // Notifications caused by the current user are never shown. They only
                         // mark their ticket so that later notifications for it are suppressed.
                         if (not.UserID == GARTATRO.User.Current().UserID) {
                            
                            #line default
                            #line hidden
                            
                            #line 401 "..\..\helpdesk\Client.master"
                            tids.Add(not.TicketID);
                            
                            #line default
                            #line hidden
                            
                            #line 402 "..\..\helpdesk\Client.master"
                        }
                        else {
                            
                            #line default
                            #line hidden
                            __w.Write("\r\n                var noti = JSON.parse(\"");
                            
                            #line 404 "..\..\helpdesk\Client.master"
                            // The notification is serialized with Json.NET and then escaped with
                            // JavaScriptStringEncode. The result can sit inside the double-quoted
                            // string that JSON.parse reads back in the browser, and the parsed
                            // object is handed to makeTicketHistoryItem.
                            __w.Write(HttpUtility.JavaScriptStringEncode(JsonConvert.SerializeObject(not)));
                            
                            #line default
                            #line hidden
                            // Each row carries the ticket id twice: in rel as hdi||id and in
                            // data-tid, for client-side handlers to read.
                            __w.Write("\");\r\n                var tr = $(\'<tr class=\"popup\" rel=\"hdi||");
                            
                            #line 405 "..\..\helpdesk\Client.master"
                            __w.Write(not.TicketID);
                            
                            #line default
                            #line hidden
                            __w.Write("\" data-tid=\"");
                            
                            #line 405 "..\..\helpdesk\Client.master"
                            __w.Write(not.TicketID);
                            
                            #line default
                            #line hidden
                            __w.Write("\"><td valign=\"top\"><img alt=\"\" src=\"");
                            
                            #line 405 "..\..\helpdesk\Client.master"
                            __w.Write(GARTATRO.General.PathPrefix());
                            
                            #line default
                            #line hidden
                            __w.Write("images/bell\' + (\'");
                            
                            #line 405 "..\..\helpdesk\Client.master"
                            __w.Write(not.TicketID);
                            
                            #line default
                            #line hidden
                            __w.Write("\' == \'1\' ? \'\' : \'_grey\') + \'.png\" align=\"top\" style=\"margin: 1px " +
                                    "7px 7px; visibility: hidden;\"\\/><br\\/><img title=\"clear\" alt=\"\" src=\"" +
                                    "");
                            
                            #line 405 "..\..\helpdesk\Client.master"
                            __w.Write(GARTATRO.General.PathPrefix());
                            
                            #line default
                            #line hidden
                            // Closing tags inside these JavaScript strings are written as <\/.
                            // This keeps the literal sequence that would end the script element
                            // from ever appearing inside this script block.
                            __w.Write("images/tick.png\" class=\"notificationcheck btn\" align=\"top\" style=\"mar" +
                                    "gin: 1px 7px 7px;\"\\/><\\/td><\\/tr>\');\r\n                text = \'<td wi" +
                                    "dth=\"100%\"><a class=\"stoppropagation\" style=\"display: block;\" href=\"" +
                                    "");
                            
                            #line 406 "..\..\helpdesk\Client.master"
                            __w.Write(GARTATRO.General.PathPrefix());
                            
                            #line default
                            #line hidden
                            __w.Write("helpdesk/Ticket.aspx?tid=");
                            
                            #line 406 "..\..\helpdesk\Client.master"
                            __w.Write(not.TicketID);
                            
                            #line default
                            #line hidden
                            __w.Write("\"><div><b class=\"notificationtitle\"\">#");
                            
                            #line 406 "..\..\helpdesk\Client.master"
                            __w.Write(not.TicketID);
                            
                            #line default
                            #line hidden
                            __w.Write(": ");
                            
                            #line 406 "..\..\helpdesk\Client.master"
                            // JavaScriptStringEncode escapes quotes and backslashes in the
                            // subject, so they cannot end the single-quoted string that holds the
                            // row markup.
                            __w.Write(HttpUtility.HtmlEncode(HttpUtility.JavaScriptStringEncode(not.Subject)));
                            
                            #line default
                            #line hidden
                            __w.Write("<\\/b><\\/div><div>\';\r\n                text += makeTicketHistoryItem(noti" +
                                    ");\r\n                text += \'<\\/div><div class=\"notificationhistoryid" +
                                    "\">");
                            
                            #line 408 "..\..\helpdesk\Client.master"
                            __w.Write(not.HistoryID);
                            
                            #line default
                            #line hidden
                            __w.Write("<\\/div>\';            \r\n                tr.append(text + \'<div>\' + ((");
                            
                            #line 409 "..\..\helpdesk\Client.master"
                            // TypeID is written as a bare number into the script and compared with
                            // 19. For that type, the "by <name>" part is left out of the row.
                            __w.Write(not.TypeID);
                            
                            #line default
                            #line hidden
                            __w.Write(" == 19 ? \'\' : \' ");
                            
                            #line 409 "..\..\helpdesk\Client.master"
                            __w.Write(GARTATRO.Tr.Do("by", true));
                            
                            #line default
                            #line hidden
                            __w.Write(" <b>");
                            
                            #line 409 "..\..\helpdesk\Client.master"
                            __w.Write(HttpUtility.HtmlEncode(HttpUtility.JavaScriptStringEncode(not.Name)));
                            
                            #line default
                            #line hidden
                            __w.Write("<\\/b>\') + \'<\\/div><div style=\"font-size: 11px;\">@");
                            
                            #line 409 "..\..\helpdesk\Client.master"
                            // The date is formatted with the user's DateFormatTime pattern under
                            // the invariant culture, so any month or day names come out in English
                            // whatever the server's culture.
                            __w.Write(datestring == "" ? not.Date.ToString(GARTATRO.User.Current().DateFormatTime, System.Globalization.CultureInfo.InvariantCulture) : datestring);
                            
                            #line default
                            #line hidden
                            // Each finished row is appended to the tbody under #notificationsdiv.
                            // Nothing happens until client code calls notificationsInit, because
                            // this code only defines the function.
                            __w.Write("<\\/div><\\/a><\\/td>\') + \'<\\/div>\');\r\n                $(\'#notificatio" +
                                    "nsdiv table tbody\').append(tr);\r\n            ");
                            
                            #line 412 "..\..\helpdesk\Client.master"
                        }
                    }                    
                }
            }
            
            #line default
            #line hidden
            
            // For agents, notificationsInit also updates the counts shown on filter tabs from
            // hdcache.Filtertabs, which maps a tab key to a count. This part runs even when there
            // are no notifications. Tabs missing from the page, or inside the selected tab, are
            // left alone.
            if (GARTATRO.User.Current().IsAgent()) {
                foreach (System.Collections.Generic.KeyValuePair<string, int> tabkvp in hdcache.Filtertabs) {
                    __w.Write("\r\n                if($(\'#filtertab");
                    // The key is written raw into jQuery id selectors such as #filtertabKEY, so it
                    // must form a valid id fragment with no spaces, quotes or selector characters.
                    __w.Write(tabkvp.Key);
                    __w.Write("\').length > 0) if(!$(\'#filtertab");
                    __w.Write(tabkvp.Key);
                    __w.Write("\').parent().hasClass(\'selectedtab\')) {\r\n                    if ($(\'#filtertab");
                    __w.Write(tabkvp.Key);
                    __w.Write(" .otherfilteramount\').length === 0) {\r\n                        if(!$(\'#filtertab");
                    __w.Write(tabkvp.Key);
                    __w.Write("\').parent().hasClass(\'selectedtab\')) $(\'#filtertab");
                    __w.Write(tabkvp.Key);
                    __w.Write("\').append(\'<span class=\"otherfilteramount\"> (");
                    __w.Write(tabkvp.Value);
                    // When no " (n)" span exists yet, the count is appended in brackets. Otherwise
                    // parseInt reads the shown number after the brackets are stripped: " (5)"
                    // becomes " 5", which gives 5.
                    __w.Write(")</span>\');\r\n                    }\r\n                    else {\r\n                        var total = parseInt($(\'#filtertab");
                    __w.Write(tabkvp.Key);
                    __w.Write(" .otherfilteramount\').html().replace(\'(\', \'\').replace(\')\', \'\'));\r\n                        $(\'#filtertab");
                    __w.Write(tabkvp.Key);
                    // addage is the new count minus the shown one. For example, shown 5 and new 8
                    // append " +3", and new 2 appends " -3". The bracketed span keeps its first
                    // value; only the change span is removed and rewritten.
                    __w.Write(" .otherfilteramountchange\').remove();\r\n                        var addage = parseInt(\'");
                    __w.Write(tabkvp.Value);
                    __w.Write("\') - total;\r\n                        if (addage != 0) $(\'#filtertab");
                    __w.Write(tabkvp.Key);
                    __w.Write("\').append(\'<span class=\"otherfilteramountchange\"> \' + (addage > 0 ? \'+\' : \'\') + addage + \'</span>\');\r\n                    }\r\n                }\r\n            ");
                }
            }
                    
            #line 492 "..\..\helpdesk\Client.master"
            // Closes notificationsInit and the inline script opened after the client script
            // include.
            __w.Write("\r\n    }\r\n    </script>\r\n    ");
            
            #line 494 "..\..\helpdesk\Client.master"
        }
        
        /// <summary>
        /// Same steps as __BuildControlHeadContent, but for the MainContent placeholder and the
        /// "MainContent" template. It is called while the server form is built, so the content
        /// page's main controls end up inside serverform and take part in its postbacks.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControlMainContent() {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            this.MainContent = @__ctrl;
            @__ctrl.ID = "MainContent";
            // A null ContentTemplates, or a missing "MainContent" entry, leaves the template null
            // and the placeholder empty.
            if ((this.ContentTemplates != null)) {
                this.__Template_MainContent = ((System.Web.UI.ITemplate)(this.ContentTemplates["MainContent"]));
            }
            if ((this.__Template_MainContent != null)) {
                this.InstantiateInContentPlaceHolder(@__ctrl, this.__Template_MainContent);
            }
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the server form with ID and name serverform, stores it in the base member and
        /// fills it with a literal, the MainContent placeholder and a trailing literal. The form
        /// has no render delegate, so its children render in the order they are added.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlserverform() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.serverform = @__ctrl;
            @__ctrl.ID = "serverform";
            @__ctrl.Name = "serverform";
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // The leading literal only adds whitespace before the content page's controls.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            System.Web.UI.WebControls.ContentPlaceHolder __ctrl1;
            __ctrl1 = this.__BuildControlMainContent();
            @__parser.AddParsedSubObject(__ctrl1);
            // The trailing literal adds a #load element containing #arrow and #ac after the page
            // content, inside the form.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n    <div id=\"load\">\r\n        <div id=\"arrow\"></div>\r\n        <div id=" +
                        "\"ac\"></div>\r\n    </div>\r\n"));
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the body element with the server form as its only child, Controls[0], and hands
        /// rendering to __RenderBody1. That delegate writes the header before that child and
        /// everything else after it.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlBody1() {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("body");
            this.Body1 = @__ctrl;
            @__ctrl.ID = "Body1";
            System.Web.UI.HtmlControls.HtmlForm __ctrl1;
            __ctrl1 = this.__BuildControlserverform();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // Adding the form here gives it index 0, which __RenderBody1 relies on when it renders
            // Controls[0].
            @__parser.AddParsedSubObject(__ctrl1);
            // With this delegate set, the form appears only where __RenderBody1 renders
            // Controls[0].
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderBody1));
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the visible page frame. A #minwidth wrapper holds the top bar in one of two
        /// layouts chosen by the customheader column. Then come the server form, a resource block,
        /// the agent-only popups for unassigned tickets, notifications, mail servers and event
        /// reminders, and finally an inactive-agent dialog when it applies. Several stretches of
        /// markup come from the shared string resource by offset and byte length between the direct
        /// writes.
        /// </summary>
        private void __RenderBody1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n    <div id=\"minwidth\" ");
            
            #line 522 "..\..\helpdesk\Client.master"
            // The wrapper gets display:none when the absolute URL contains the knowledge-base
            // article address. String.Contains is case-sensitive, so a URL with
            // knowledgebase/default.aspx?kbid=4 in lower case keeps the wrapper visible.
            if (Request.Url.AbsoluteUri.Contains("Knowledgebase/Default.aspx?kbid=")) {
                
                #line default
                #line hidden
                __w.Write("style=\"display: none;\"");
                
                #line 522 "..\..\helpdesk\Client.master"
            }
            
            #line default
            #line hidden
            // Opens the .grtop bar. Its background comes from the custom style block written in
            // the head, or from the stylesheet when there is no custom header.
            __w.Write(">\r\n<div class=\"grtop\">\r\n    ");
            
            #line 524 "..\..\helpdesk\Client.master"
            
            #line default
            #line hidden
            
            #line 524 "..\..\helpdesk\Client.master"
            // Custom-header layout, used when customheader parses as true. It shows a 71px bar
            // with an optional logo and name on the left and, on the right, the agent indicators,
            // the user image, the inactive marker and the settings menu.
            if (bool.Parse(hdheader.Rows[0]["customheader"].ToString())) {
                
                #line default
                #line hidden
                __w.Write("\r\n        <div class=\"topbar\" style=\"background-repeat: repeat-x; height: 71p" +
                        "x;\">\r\n            <div style=\"float:left;\" class=\"hidem\">\r\n                <" +
                        "a id=\"hdlogo\" href=\"");
                
                #line 528 "..\..\helpdesk\Client.master"
                // ResolveUrl turns the ~/ path into a URL from the application root, so the logo
                // link leads to the helpdesk start page from any folder.
                __w.Write(this.ResolveUrl("~/helpdesk/Default.aspx"));
                
                #line default
                #line hidden
                __w.Write("\">\r\n                    ");
                
                #line 529 "..\..\helpdesk\Client.master"
                 // An empty hdlogo leaves the logo link without an image. Otherwise the file is
                 // read from ../helpdesk/logo/, a path relative to the current page's URL, and the
                 // whole src value is HTML-encoded.
                 if (hdlogo != "") { 
                
                #line default
                #line hidden
                __w.Write("\r\n                        <img src=\"");
                
                #line 530 "..\..\helpdesk\Client.master"
                __w.Write(HttpUtility.HtmlEncode("../helpdesk/logo/" + hdlogo));
                
                #line default
                #line hidden
                __w.Write("\" alt=\"\"/>\r\n                    ");
                
                #line 531 "..\..\helpdesk\Client.master"
                 } 
                
                #line default
                #line hidden
                __w.Write("\r\n                </a>\r\n                ");
                
                #line 533 "..\..\helpdesk\Client.master"
                 // showname controls whether the helpdesk name from the header row is written as a
                 // link beside the logo. That link points to the fixed path /helpdesk/ without the
                 // path prefix.
                 if (bool.Parse(hdheader.Rows[0]["showname"].ToString())) {
                
                #line default
                #line hidden
                __w.Write("\r\n                    <a id=\"hdtitle\" href=\"/helpdesk/\">");
                
                #line 534 "..\..\helpdesk\Client.master"
                __w.Write(HttpUtility.HtmlEncode(hdheader.Rows[0]["name"]));
                
                #line default
                #line hidden
                __w.Write("</a>\r\n                ");
                
                #line 535 "..\..\helpdesk\Client.master"
                 } 
                
                #line default
                #line hidden
                __w.Write("\r\n            </div>\r\n        \r\n            <div style=\"position: absolute;" +
                        " right: 5px; top: 0px; padding-top:6px;padding-right:5px;\">\r\n                " +
                        "");
                
                #line 538 "..\..\helpdesk\Client.master"
                // The agent indicators in this layout are the mail server error icon, unassigned
                // tickets, notifications and event reminders. Users who are not agents see only
                // their image and name.
                if (GARTATRO.User.Current().IsAgent()) {
                    
                    #line default
                    #line hidden
                    
                    #line 539 "..\..\helpdesk\Client.master"
                    // mailservererror becomes true when any cached mail server entry has something
                    // other than "0" at index 1. With no entries, or with all entries at "0", it
                    // stays false. For example, statuses "0" and "2" give true.
                    bool mailservererror = false;
                    
                    #line default
                    #line hidden
                    __w.Write("\r\n                        <div style=\"margin-top: 8px; margin-right: 10px" +
                            "; width: 20px; ");
                    
                    #line 540 "..\..\helpdesk\Client.master"
                     // The Count check only skips the loop on an empty list. The foreach alone
                     // would give the same result.
                     if (hdcache.Mailservers.Count > 0) { 
                        
                        #line default
                        #line hidden
                        
                        #line 541 "..\..\helpdesk\Client.master"
                         foreach (string[] mailserver in hdcache.Mailservers) {
                            
                            #line default
                            #line hidden
                            
                            #line 542 "..\..\helpdesk\Client.master"
                             if (mailserver[1] != "0") {
                                
                                #line default
                                #line hidden
                                
                                #line 543 "..\..\helpdesk\Client.master"
                                mailservererror = true;
                                
                                #line default
                                #line hidden
                                
                                #line 544 "..\..\helpdesk\Client.master"
                            }
                            
                            #line default
                            #line hidden
                            
                            #line 545 "..\..\helpdesk\Client.master"
                        }
                        
                        #line default
                        #line hidden
                        
                        #line 546 "..\..\helpdesk\Client.master"
                     }
                    
                    #line default
                    #line hidden
                    
                    #line 546 "..\..\helpdesk\Client.master"
                     // Without an error, the indicator is written with display:none. With one,
                     // display:inline-block is written explicitly so it shows in this layout.
                     if (!mailservererror) { 
                        
                        #line default
                        #line hidden
                        __w.Write("display: none; ");
                        
                        #line 546 "..\..\helpdesk\Client.master"
                     }
                    else {
                        
                        #line default
                        #line hidden
                        __w.Write("display: inline-block;");
                        
                        #line 546 "..\..\helpdesk\Client.master"
                     }
                    
                    #line default
                    #line hidden
                    __w.Write("\" id=\"mailservererrors\">\r\n                            <a href=\"#\" styl" +
                            "e=\"color: #ffffff; padding-top: 2px;\"><img src=\"");
                    
                    #line 547 "..\..\helpdesk\Client.master"
                    __w.Write(GARTATRO.General.PathPrefix());
                    
                    #line default
                    #line hidden
                    
                    #line 547 "..\..\helpdesk\Client.master"
                    // Writes the 397-byte resource block at offset 1657, which continues the
                    // indicator markup begun above. The path prefix and star image name that
                    // follow complete a later image address.
                    this.WriteUTF8ResourceString(__w, 1657, 397, true);
                    
                    #line default
                    #line hidden
                    __w.Write(GARTATRO.General.PathPrefix());
                    
                    #line default
                    #line hidden
                    __w.Write("images/star");
                    
                    #line 548 "..\..\helpdesk\Client.master"
                    // The star switches to its _grey variant when there are no unassigned tickets.
                    __w.Write(hdcache.Unassigned.Count > 0 ? "" : "_grey");
                    
                    #line default
                    #line hidden
                    __w.Write(".png\" align=\"absbottom\" width=\"16\" height=\"16\"/><span ");
                    
                    #line 548 "..\..\helpdesk\Client.master"
                     if (hdcache.Unassigned.Count == 0) { 
                        
                        #line default
                        #line hidden
                        __w.Write("style=\"display: none;\"");
                        
                        #line 548 "..\..\helpdesk\Client.master"
                     }
                    
                    #line default
                    #line hidden
                    __w.Write(">");
                    
                    #line 548 "..\..\helpdesk\Client.master"
                    // The span shows UnassignedCount only while the Unassigned collection is
                    // non-empty; otherwise it is empty and hidden.
                    __w.Write(hdcache.Unassigned.Count > 0 ? hdcache.UnassignedCount.ToString() : "");
                    
                    #line default
                    #line hidden
                    
                    #line 548 "..\..\helpdesk\Client.master"
                    this.WriteUTF8ResourceString(__w, 2054, 290, true);
                    
                    #line default
                    #line hidden
                    __w.Write(GARTATRO.General.PathPrefix());
                    
                    #line default
                    #line hidden
                    __w.Write("images/bell");
                    
                    #line 549 "..\..\helpdesk\Client.master"
                    // Both the bell and its count use NotificationCount. A count of 0 gives
                    // bell_grey.png and a hidden, empty span; any other value shows the number,
                    // for example 4.
                    __w.Write(hdcache.NotificationCount == 0 ? "_grey" : "");
                    
                    #line default
                    #line hidden
                    __w.Write(".png\" align=\"absbottom\" width=\"16\" height=\"16\"/><span ");
                    
                    #line 549 "..\..\helpdesk\Client.master"
                     if (hdcache.NotificationCount == 0) { 
                        
                        #line default
                        #line hidden
                        __w.Write("style=\"display: none;\"");
                        
                        #line 549 "..\..\helpdesk\Client.master"
                     }
                    
                    #line default
                    #line hidden
                    __w.Write(">");
                    
                    #line 549 "..\..\helpdesk\Client.master"
                    __w.Write(hdcache.NotificationCount > 0 ? hdcache.NotificationCount.ToString() : "");
                    
                    #line default
                    #line hidden
                    __w.Write("</span></a>\r\n                        </div>\r\n                        ");
                    
                    #line 551 "..\..\helpdesk\Client.master"
                     // Agents with the Calendar_CreateEvents permission get the reminder
                     // indicator. It uses visibility:hidden while there are no reminders, so it
                     // still takes its space.
                     if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Calendar_CreateEvents)) {
                        
                        #line default
                        #line hidden
                        __w.Write("\r\n                            <div style=\"display: inline-block; margin-" +
                                "top: 8px; margin-right: 9px; width: 20px; ");
                        
                        #line 553 "..\..\helpdesk\Client.master"
                         if (hdcache.EventReminders.Count == 0) { 
                            
                            #line default
                            #line hidden
                            __w.Write("visibility: hidden;");
                            
                            #line 553 "..\..\helpdesk\Client.master"
                         }
                        
                        #line default
                        #line hidden
                        __w.Write("\" id=\"eventreminders\">\r\n                                <a href=\"#\" cl" +
                                "ass=\"eventreminders\" style=\"opacity: 0.7; color: #ffffff;\"><img alt=\"task" +
                                "s\" src=\"");
                        
                        #line 555 "..\..\helpdesk\Client.master"
                        __w.Write(GARTATRO.General.PathPrefix());
                        
                        #line default
                        #line hidden
                        __w.Write("images/date.png\" align=\"absbottom\"/><span>");
                        
                        #line 555 "..\..\helpdesk\Client.master"
                        __w.Write(hdcache.EventReminders.Count > 0 ? hdcache.EventReminders.Count.ToString() : "");
                        
                        #line default
                        #line hidden
                        __w.Write("</span></a>\r\n                            </div>\r\n                       " +
                                " ");
                        
                        #line 557 "..\..\helpdesk\Client.master"
                    }
                    else {
                        
                        #line default
                        #line hidden
                        // Without the permission, an empty hidden div with the same id, width and
                        // margins keeps the layout identical. Client code looking up
                        // #eventreminders still finds an element.
                        __w.Write("\r\n                            <div style=\"display: inline-block; margin" +
                                "-top: 8px; margin-right: 9px; width: 20px; visibility: hidden;\" id=\"eventre" +
                                "minders\"></div>\r\n                        ");
                        
                        #line 559 "..\..\helpdesk\Client.master"
                    }
                }
                
                #line default
                #line hidden
                __w.Write("\r\n                    <div style=\"display: inline-block;\">\r\n                  " +
                        "  <img src=\"");
                
                #line 561 "..\..\helpdesk\Client.master"
                __w.Write(GARTATRO.General.PathPrefix());
                
                #line default
                #line hidden
                __w.Write("Thumbnail.aspx?user=");
                
                #line 561 "..\..\helpdesk\Client.master"
                // The thumbnail URL sits inside an HTML attribute, so its parameter separators are
                // written as &amp;. Username and domain come from the first row of user, which
                // must exist, and are HTML-encoded. size=22 matches the 22x22 image.
                __w.Write(HttpUtility.HtmlEncode(user.Rows[0]["username"]));
                
                #line default
                #line hidden
                __w.Write("&amp;domain=");
                
                #line 561 "..\..\helpdesk\Client.master"
                __w.Write(HttpUtility.HtmlEncode(user.Rows[0]["userdomain"]));
                
                #line default
                #line hidden
                __w.Write("&amp;size=22&amp;");
                
                #line 561 "..\..\helpdesk\Client.master"
                // GetUserImageVersion receives the domain and username text and an empty first
                // argument. Its result is appended unencoded as the last part of the query.
                __w.Write(GARTATRO.WS.HelpdeskActions.GetUserImageVersion("", user.Rows[0]["userdomain"].ToString(), user.Rows[0]["username"].ToString()));
                
                #line default
                #line hidden
                __w.Write("\" width=\"22\" height=\"22\" class=\"rimage\" style=\"float: left;\"/>\r\n              " +
                        "      ");
                
                #line 562 "..\..\helpdesk\Client.master"
                // The inactive marker appears when the helpdesk is not disabled and the current
                // user is flagged Inactive. Application["hdsetup"] must hold a DataTable whose
                // first row has a Boolean disablehelpdesk, because the unboxing cast throws
                // InvalidCastException on DBNull.
                if (!(Boolean)((System.Data.DataTable)(this.Application["hdsetup"])).Rows[0]["disablehelpdesk"] && GARTATRO.User.Current().Inactive) {
                    
                    #line default
                    #line hidden
                    __w.Write("\r\n                        <span style=\"position: relative; float: left;\"><im" +
                            "g alt=\"I\" title=\"");
                    
                    #line 564 "..\..\helpdesk\Client.master"
                    // The Tr.Do text for the image title is written without HTML encoding.
                    __w.Write(GARTATRO.Tr.Do("Inactive helpdesk agent"));
                    
                    #line default
                    #line hidden
                    __w.Write("\" src=\"");
                    
                    #line 564 "..\..\helpdesk\Client.master"
                    __w.Write(GARTATRO.General.PathPrefix());
                    
                    #line default
                    #line hidden
                    __w.Write("images/crossover_red.png\" style=\"position: absolute; left: -24px; top: 0px;\" wid" +
                            "th=\"24\" height=\"24\"/></span>    \r\n                    ");
                    
                    #line 565 "..\..\helpdesk\Client.master"
                }
                
                #line default
                #line hidden
                __w.Write("\r\n                    <div style=\"float:left;margin-left:4px;padding-top:6px;" +
                        "\"> \r\n                        <span style=\"color: ");
                
                #line 567 "..\..\helpdesk\Client.master"
                // The user name's colour reuses colortext from the header row, so it matches the
                // custom title. The displayed name comes from the current user's Displayname.
                __w.Write(HttpUtility.HtmlEncode(hdheader.Rows[0]["colortext"]));
                
                #line default
                #line hidden
                __w.Write("; float: left;\"><b>");
                
                #line 567 "..\..\helpdesk\Client.master"
                // The name sits before the settings menu link #userdetails, which the client
                // script handles.
                __w.Write(HttpUtility.HtmlEncode(GARTATRO.User.Current().Displayname));
                
                #line default
                #line hidden
                __w.Write("</b></span>\r\n                        <a id=\"userdetails\" class=\"btn\" href=\"#\"><" +
                        "img width=\"18\" height=\"18\" alt=\"\" src=\"");
                
                #line 568 "..\..\helpdesk\Client.master"
                __w.Write(GARTATRO.General.PathPrefix());
                
                #line default
                #line hidden
                __w.Write("images/gearb24.png\" align=\"absbottom\"/>&nbsp;<span class=\"unicodefont\">&#x25BE;</s" +
                        "pan></a>\r\n                    </div>\r\n                </div>\r\n            </d" +
                        "iv>\r\n        </div>\r\n    ");
                
                #line 573 "..\..\helpdesk\Client.master"
            }
            else {
                
                #line default
                #line hidden
                // Default layout, used when customheader is false. It shows a 38px bar with
                // bar1.png repeated horizontally and a 174px-wide logo link to the site's
                // Default.aspx under the path prefix.
                __w.Write("\r\n        <div class=\"topbar\" style=\"background-image: url(");
                
                #line 575 "..\..\helpdesk\Client.master"
                // ResolveUrl maps ~/images/bar1.png to a URL from the application root,
                // independent of PathPrefix.
                __w.Write(this.ResolveUrl("~/images/bar1.png"));
                
                #line default
                #line hidden
                __w.Write(");background-repeat: repeat-x; height: 38px;\">\r\n            <div style=\"float:" +
                        "left;width:174px;\" class=\"hidem\"><a href=\"");
                
                #line 576 "..\..\helpdesk\Client.master"
                __w.Write(GARTATRO.General.PathPrefix());
                
                #line default
                #line hidden
                __w.Write("Default.aspx\"><img src=\"");
                
                #line 576 "..\..\helpdesk\Client.master"
                __w.Write(GARTATRO.General.PathPrefix());
                
                #line default
                #line hidden
                
                #line 576 "..\..\helpdesk\Client.master"
                // Writes the 284-byte resource block at offset 2344 between the path prefix above
                // and the thumbnail address below. That block finishes the logo image and opens
                // the right-hand part of the bar.
                this.WriteUTF8ResourceString(__w, 2344, 284, true);
                
                #line default
                #line hidden
                __w.Write(GARTATRO.General.PathPrefix());
                
                #line default
                #line hidden
                __w.Write("Thumbnail.aspx?user=");
                
                #line 592 "..\..\helpdesk\Client.master"
                __w.Write(HttpUtility.HtmlEncode(user.Rows[0]["username"]));
                
                #line default
                #line hidden
                __w.Write("&amp;domain=");
                
                #line 592 "..\..\helpdesk\Client.master"
                __w.Write(HttpUtility.HtmlEncode(user.Rows[0]["userdomain"]));
                
                #line default
                #line hidden
                __w.Write("&amp;size=22&amp;");
                
                #line 592 "..\..\helpdesk\Client.master"
                __w.Write(GARTATRO.WS.HelpdeskActions.GetUserImageVersion("", user.Rows[0]["userdomain"].ToString(), user.Rows[0]["username"].ToString()));
                
                #line default
                #line hidden
                __w.Write("\" alt=\"\" width=\"22\" height=\"22\" class=\"rimage\" style=\"float: left;\"/>\r\n        " +
                        "            ");
                
                #line 593 "..\..\helpdesk\Client.master"
                if (!(Boolean)((System.Data.DataTable)(this.Application["hdsetup"])).Rows[0]["disablehelpdesk"] && GARTATRO.User.Current().Inactive) {
                    
                    #line default
                    #line hidden
                    __w.Write("\r\n                        <span style=\"position: relative; float: left;\"><im" +
                            "g alt=\"I\" title=\"");
                    
                    #line 595 "..\..\helpdesk\Client.master"
                    __w.Write(GARTATRO.Tr.Do("Inactive agent"));
                    
                    #line default
                    #line hidden
                    __w.Write("\" src=\"");
                    
                    #line 595 "..\..\helpdesk\Client.master"
                    __w.Write(GARTATRO.General.PathPrefix());
                    
                    #line default
                    #line hidden
                    __w.Write("images/crossover_red.png\" style=\"position: absolute; left: -24px; top: 0px;\" wid" +
                            "th=\"24\" height=\"24\"/></span>    \r\n                    ");
                    
                    #line 596 "..\..\helpdesk\Client.master"
                }
                
                #line default
                #line hidden
                __w.Write("\r\n                    <div style=\"float:left;margin-left:4px;padding-top:6px;" +
                        "\"> \r\n                        <span style=\"color: #cccccc; float: left;\"><b>");
                
                #line 598 "..\..\helpdesk\Client.master"
                // In this layout, the shown name is the name column of the user table,
                // HTML-encoded and drawn in fixed #cccccc rather than a header-row colour.
                __w.Write(HttpUtility.HtmlEncode(user.Rows[0]["name"]));
                
                #line default
                #line hidden
                __w.Write("</b></span>\r\n                        <a id=\"userdetails\" class=\"btn\" href=\"#\"" +
                        "><img width=\"18\" height=\"18\" alt=\"\" src=\"");
                
                #line 599 "..\..\helpdesk\Client.master"
                __w.Write(GARTATRO.General.PathPrefix());
                
                #line default
                #line hidden
                __w.Write("images/gearb24.png\" align=\"absbottom\"/>&nbsp;<span class=\"unicodefont\">&#x25BE;</s" +
                        "pan></a>\r\n                    </div>\r\n                </div>\r\n                " +
                        "");
                
                #line 602 "..\..\helpdesk\Client.master"
                 // The agent-only indicators for the default layout are the event reminders, a
                 // resource block with the notifications link, the bell, the star and the mail
                 // server indicator.
                 if (GARTATRO.User.Current().IsAgent()) {
                    
                    #line default
                    #line hidden
                    
                    #line 603 "..\..\helpdesk\Client.master"
                     // With Calendar_CreateEvents, the reminder indicator floats right and is
                     // hidden with visibility:hidden when there are no reminders. Without the
                     // permission, a hidden empty div of the same size takes its place.
                     if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Calendar_CreateEvents)) {
                        
                        #line default
                        #line hidden
                        __w.Write("\r\n                        <div style=\"float: right; margin-top: 8p" +
                                "x; margin-right: 20px; width: 20px; ");
                        
                        #line 605 "..\..\helpdesk\Client.master"
                         if (hdcache.EventReminders.Count == 0) { 
                            
                            #line default
                            #line hidden
                            __w.Write("visibility: hidden; ");
                            
                            #line 605 "..\..\helpdesk\Client.master"
                         }
                        
                        #line default
                        #line hidden
                        
                        #line 605 "..\..\helpdesk\Client.master"
                         if (!GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Calendar_CreateEvents)) { 
                            
                            #line default
                            #line hidden
                            __w.Write("margin-top: -50px;");
                            
                            #line 605 "..\..\helpdesk\Client.master"
                         }
                        
                        #line default
                        #line hidden
                        __w.Write("\" id=\"eventreminders\">\r\n                            <a href=\"#\" class" +
                                "=\"eventreminders\" style=\"float: right; color: #ffffff;\"><img alt=\"tasks\" s" +
                                "rc=\"");
                        
                        #line 607 "..\..\helpdesk\Client.master"
                        __w.Write(GARTATRO.General.PathPrefix());
                        
                        #line default
                        #line hidden
                        __w.Write("images/date.png\" align=\"absbottom\"/><span>");
                        
                        #line 607 "..\..\helpdesk\Client.master"
                        __w.Write(hdcache.EventReminders.Count > 0 ? hdcache.EventReminders.Count.ToString() : "");
                        
                        #line default
                        #line hidden
                        __w.Write("</span></a>\r\n                        </div>\r\n                    ");
                        
                        #line 609 "..\..\helpdesk\Client.master"
                    }
                    else {
                        
                        #line default
                        #line hidden
                        __w.Write("\r\n                    \r\n                        <div style=\"margin-to" +
                                "p: 8px; margin-right: 20px; width: 20px; visibility: hidden; float: right;\">" +
                                "</div>\r\n                    ");
                        
                        #line 612 "..\..\helpdesk\Client.master"
                    }
                    
                    #line default
                    #line hidden
                    
                    #line 612 "..\..\helpdesk\Client.master"
                    // Writes the 260-byte resource block at offset 2628. It precedes the path
                    // prefix and the bell image name written next.
                    this.WriteUTF8ResourceString(__w, 2628, 260, true);
                    
                    #line default
                    #line hidden
                    __w.Write(GARTATRO.General.PathPrefix());
                    
                    #line default
                    #line hidden
                    __w.Write("images/bell");
                    
                    #line 613 "..\..\helpdesk\Client.master"
                    // Here the bell's grey variant and the hidden span depend on whether
                    // hdcache.Notifications is empty, while the number shown comes from
                    // NotificationCount.
                    __w.Write(hdcache.Notifications.Count == 0 ? "_grey" : "");
                    
                    #line default
                    #line hidden
                    __w.Write(".png\" align=\"absbottom\"width=\"16\" height=\"16\"/><span ");
                    
                    #line 613 "..\..\helpdesk\Client.master"
                     if (hdcache.Notifications.Count == 0) { 
                        
                        #line default
                        #line hidden
                        __w.Write("style=\"display: none;\"");
                        
                        #line 613 "..\..\helpdesk\Client.master"
                     }
                    
                    #line default
                    #line hidden
                    __w.Write(">");
                    
                    #line 613 "..\..\helpdesk\Client.master"
                    __w.Write(hdcache.NotificationCount > 0 ? hdcache.NotificationCount.ToString() : "");
                    
                    #line default
                    #line hidden
                    
                    #line 613 "..\..\helpdesk\Client.master"
                    // Writes the 311-byte resource block at offset 2888, which closes the
                    // notification link markup and leads into the star image address.
                    this.WriteUTF8ResourceString(__w, 2888, 311, true);
                    
                    #line default
                    #line hidden
                    __w.Write(GARTATRO.General.PathPrefix());
                    
                    #line default
                    #line hidden
                    __w.Write("images/star");
                    
                    #line 614 "..\..\helpdesk\Client.master"
                    __w.Write(hdcache.Unassigned.Count > 0 ? "" : "_grey");
                    
                    #line default
                    #line hidden
                    __w.Write(".png\" align=\"absbottom\" width=\"16\" height=\"16\"/><span ");
                    
                    #line 614 "..\..\helpdesk\Client.master"
                     if (hdcache.Unassigned.Count == 0) { 
                        
                        #line default
                        #line hidden
                        __w.Write("style=\"display: none;\"");
                        
                        #line 614 "..\..\helpdesk\Client.master"
                     }
                    
                    #line default
                    #line hidden
                    __w.Write(">");
                    
                    #line 614 "..\..\helpdesk\Client.master"
                    // The star count is shown only when UnassignedCount is above zero; otherwise
                    // the span is empty.
                    __w.Write(hdcache.UnassignedCount > 0 ? hdcache.UnassignedCount.ToString() : "");
                    
                    #line default
                    #line hidden
                    __w.Write("</span></a>\r\n                    </div> \r\n                    ");
                    
                    #line 616 "..\..\helpdesk\Client.master"
                    // The same rule as in the custom layout: any mail server entry whose index 1
                    // is not "0" marks an error.
                    bool mailservererror = false;
                    
                    #line default
                    #line hidden
                    
                    #line 620 "..\..\helpdesk\Client.master"
                     if (hdcache.Mailservers.Count > 0) { 
                        
                        #line default
                        #line hidden
                        
                        #line 621 "..\..\helpdesk\Client.master"
                         foreach (string[] mailserver in hdcache.Mailservers) { 
                            
                            #line default
                            #line hidden
                            
                            #line 622 "..\..\helpdesk\Client.master"
                             if (mailserver[1] != "0") {
                                
                                #line default
                                #line hidden
                                
                                #line 623 "..\..\helpdesk\Client.master"
                                mailservererror = true;
                                
                                #line default
                                #line hidden
                                
                                #line 624 "..\..\helpdesk\Client.master"
                             }
                            
                            #line default
                            #line hidden
                            
                            #line 625 "..\..\helpdesk\Client.master"
                         }
                        
                        #line default
                        #line hidden
                        
                        #line 626 "..\..\helpdesk\Client.master"
                     }
                    
                    #line default
                    #line hidden
                    __w.Write(" \r\n                    <div style=\"float: right; margin-top: 8px; margin-right: 10px; width: 20px; ");
                    
                    #line 628 "..\..\helpdesk\Client.master"
                    // In this layout, only the no-error case writes a display rule (display:none).
                    // With an error, the div keeps whatever display its stylesheet gives it.
                    if (!mailservererror) {
                        
                        #line default
                        #line hidden
                        __w.Write("display: none; ");
                        
                        #line 628 "..\..\helpdesk\Client.master"
                    }
                    
                    #line default
                    #line hidden
                    __w.Write("\" id=\"mailservererrors\">\r\n                        <a href=\"#\" style=\"fl" +
                            "oat: right; color: #ffffff; padding-top: 2px;\"><img src=\"");
                    
                    #line 629 "..\..\helpdesk\Client.master"
                    __w.Write(GARTATRO.General.PathPrefix());
                    
                    #line default
                    #line hidden
                    __w.Write("images/globe--exclamation.png\" align=\"absbottom\" width=\"16\" height=\"16\"/><s" +
                            "pan></span></a>\r\n                        <div style=\"display: none; width: " +
                            "450px;\">\r\n                        </div>\r\n                    </div>\r\n   " +
                            "                ");
                    
                    #line 634 "..\..\helpdesk\Client.master"
                }
                
                #line default
                #line hidden
                __w.Write("\r\n            </div>\r\n        </div>\r\n    ");
                
                #line 637 "..\..\helpdesk\Client.master"
            }
            
            #line default
            #line hidden
            __w.Write("\r\n</div>\r\n\r\n");
            
            #line 639 "..\..\helpdesk\Client.master"
            // Renders the server form, the body's only child, between the top bar and the popups.
            // The content page's main controls appear at this point.
            parameterContainer.Controls[0].RenderControl(__w);
            
            #line default
            #line hidden
            
            #line 640 "..\..\helpdesk\Client.master"
            // Writes the 365-byte resource block at offset 3199 after the form, for every user.
            this.WriteUTF8ResourceString(__w, 3199, 365, true);
            
            #line default
            #line hidden
            
            #line 682 "..\..\helpdesk\Client.master"
            
            
            #line default
            #line hidden
            
            #line 682 "..\..\helpdesk\Client.master"
             // Everything up to the matching close brace is for agents only. It includes the
             // unassigned tickets popup, the notifications popup, the mail server list, the event
             // reminder list and a hidden snooze select.
             if (GARTATRO.User.Current().IsAgent()) {
                
                #line default
                #line hidden
                __w.Write("\r\n        <div style=\"display: none; position: fixed; z-index: 999;border-radi" +
                        "us:5px\" id=\"unassignedticketsdiv\">\r\n            <p class=\"rightmenuitemarrow" +
                        "\" style=\"background-image: url(");
                
                #line 684 "..\..\helpdesk\Client.master"
                __w.Write(GARTATRO.General.PathPrefix());
                
                #line default
                #line hidden
                __w.Write("images/tarrow.png); width: 16px; height: 16px; display: block; position: fixed" +
                        "; top:28px; *top: 55px; right: 177px; padding: 0px; margin: 0px; border: none;" +
                        "\"></p>\r\n            <p>");
                
                #line 685 "..\..\helpdesk\Client.master"
                // The popup heading text from Tr.Do is HTML-encoded before it is written.
                __w.Write(HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Unassigned tickets")));
                
                #line default
                #line hidden
                __w.Write(":</p>\r\n            <div>\r\n                <table cellpadding=\"1\" style=\"wid" +
                        "th: 100%;\">\r\n                    <tbody>\r\n                        ");
                
                #line 690 "..\..\helpdesk\Client.master"
                
                #line default
                #line hidden
                
                #line 690 "..\..\helpdesk\Client.master"
                 // With no unassigned tickets, a single row shows the Tr.Do text for "No new
                 // tickets".
                 if (hdcache.Unassigned.Count > 0) {
                    
                    #line default
                    #line hidden
                    
                    #line 691 "..\..\helpdesk\Client.master"
                    // Each unassigned ticket becomes a popup row. It carries the ticket id in rel
                    // and data-tid and links to Ticket.aspx. It shows the HTML-encoded subject,
                    // the type icon and type name in the type's colour, the date, and a 5px bar in
                    // the priority's colour.
                    foreach (GARTATRO.Models.UnassignedNotification notification in hdcache.Unassigned.Values) {
                        
                        #line default
                        #line hidden
                        __w.Write("\r\n                                <tr class=\"popup\" rel=\"hdi||");
                        
                        #line 692 "..\..\helpdesk\Client.master"
                        __w.Write(notification.TicketID);
                        
                        #line default
                        #line hidden
                        __w.Write("\" data-tid=\"");
                        
                        #line 692 "..\..\helpdesk\Client.master"
                        __w.Write(notification.TicketID);
                        
                        #line default
                        #line hidden
                        __w.Write("\">\r\n                                    <td valign=\"top\"><img style=\"margin: 1px 7px 7px;\" src=\"");
                        
                        #line 693 "..\..\helpdesk\Client.master"
                        __w.Write(GARTATRO.General.PathPrefix());
                        
                        #line default
                        #line hidden
                        __w.Write("images/star.png\" alt=\"New\"/></td>\r\n\t                                <td width=\"100%\">\r\n\t                                    <a class=\"stoppropagation\" style=\"display: block;\" href=\"");
                        
                        #line 695 "..\..\helpdesk\Client.master"
                        __w.Write(GARTATRO.General.PathPrefix());
                        
                        #line default
                        #line hidden
                        __w.Write("helpdesk/Ticket.aspx?tid=");
                        
                        #line 695 "..\..\helpdesk\Client.master"
                        __w.Write(notification.TicketID);
                        
                        #line default
                        #line hidden
                        __w.Write("\"><b style=\"width: 100%;\">#");
                        
                        #line 695 "..\..\helpdesk\Client.master"
                        __w.Write(notification.TicketID);
                        
                        #line default
                        #line hidden
                        __w.Write(": ");
                        
                        #line 695 "..\..\helpdesk\Client.master"
                        __w.Write(HttpUtility.HtmlEncode(notification.Subject));
                        
                        #line default
                        #line hidden
                        __w.Write("</b>\r\n\t                                        <div style=\"margin-top: 5px; color:");
                        
                        #line 696 "..\..\helpdesk\Client.master"
                        __w.Write(notification.TicketType.Color);
                        
                        #line default
                        #line hidden
                        __w.Write(";\"><img align=\"absbottom\" alt=\"\" src=\"");
                        
                        #line 696 "..\..\helpdesk\Client.master"
                        __w.Write(GARTATRO.General.PathPrefix());
                        
                        #line default
                        #line hidden
                        __w.Write("helpdesk/icons/");
                        
                        #line 696 "..\..\helpdesk\Client.master"
                        __w.Write(notification.Icon);
                        
                        #line default
                        #line hidden
                        __w.Write("\"/>&nbsp;");
                        
                        #line 696 "..\..\helpdesk\Client.master"
                        __w.Write(HttpUtility.HtmlEncode(notification.TicketType.Name));
                        
                        #line default
                        #line hidden
                        __w.Write("</div>\r\n\t                                        <div style=\"font-size: 11px; margin-top: 5px;\">@");
                        
                        #line 697 "..\..\helpdesk\Client.master"
                        // This date uses the user's DateFormatTime pattern under the current
                        // thread's culture, unlike the invariant culture used for notification
                        // dates in the head.
                        __w.Write(notification.Date.ToString(GARTATRO.User.Current().DateFormatTime));
                        
                        #line default
                        #line hidden
                        __w.Write("</div>\r\n                                        </a>\r\n\t                                </td>\r\n\t                                <td height=\"100%\"><div style=\"min-height: 56px; height: 100%; width: 5px; height: 100%; background-color: ");
                        
                        #line 699 "..\..\helpdesk\Client.master"
                        // The priority colour is used for both background and text colour, so the
                        // "." that keeps the cell from collapsing is invisible.
                        __w.Write(notification.Priority.Color);
                        
                        #line default
                        #line hidden
                        __w.Write("; color: ");
                        
                        #line 699 "..\..\helpdesk\Client.master"
                        __w.Write(notification.Priority.Color);
                        
                        #line default
                        #line hidden
                        __w.Write("; margin: 0px;\">.</div></td>\r\n                                </tr>\r\n                            ");
                        
                        #line 701 "..\..\helpdesk\Client.master"
                    }
                    
                    #line default
                    #line hidden
                    
                    #line 701 "..\..\helpdesk\Client.master"
                }
                else {
                    
                    #line default
                    #line hidden
                    __w.Write("\r\n                                <tr><td>");
                    
                    #line 703 "..\..\helpdesk\Client.master"
                    __w.Write(GARTATRO.Tr.Do("No new tickets"));
                    
                    #line default
                    #line hidden
                    __w.Write(".</td></tr>\r\n                            ");
                    
                    #line 704 "..\..\helpdesk\Client.master"
                }
                
                #line default
                #line hidden
                
                #line 704 "..\..\helpdesk\Client.master"
                // Writes the 274-byte resource block at offset 3564. It closes the unassigned
                // popup and opens the notifications popup up to its arrow image.
                this.WriteUTF8ResourceString(__w, 3564, 274, true);
                
                #line default
                #line hidden
                __w.Write(GARTATRO.General.PathPrefix());
                
                #line default
                #line hidden
                __w.Write("images/tarrow.png); width: 16px; height: 16px; display: block; position: fixed" +
                        "; top:28px; right: 177px; padding: 0px; margin: 0px; border: none;" +
                        "\"></p>\r\n            <p>");
                
                #line 718 "..\..\helpdesk\Client.master"
                __w.Write(HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Notifications")));
                
                #line default
                #line hidden
                __w.Write(": <a style=\"float: right; margin-right: 10px; font-size: 12px; margin-top: -5p" +
                        "x; color: #000000;\" href=\"#\" id=\"clearallnotifications\" class=\"btn\">");
                
                #line 718 "..\..\helpdesk\Client.master"
                __w.Write(HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Clear all")));
                
                #line default
                #line hidden
                __w.Write("</a></p>\r\n            <div>\r\n                <table cellpadding=\"0\" style=\"width:1" +
                        "00%; border-collapse: collapse;\">\r\n                    <tbody>\r\n                " +
                        "        ");
                
                #line 722 "..\..\helpdesk\Client.master"
                 // The notifications table gets a single "No notifications" row only when the
                 // cache is empty. No notification rows are written on the server here;
                 // notificationsInit appends them in the browser.
                 if (hdcache.Notifications.Count == 0) { 
                    
                    #line default
                    #line hidden
                    __w.Write("\r\n                            <tr><td style=\"padding-left: 5px\">");
                    
                    #line 723 "..\..\helpdesk\Client.master"
                    __w.Write(HttpUtility.HtmlEncode(GARTATRO.Tr.Do("No notifications")));
                    
                    #line default
                    #line hidden
                    __w.Write("</td></tr>  \r\n                        ");
                    
                    #line 724 "..\..\helpdesk\Client.master"
                 }
                
                #line default
                #line hidden
                
                #line 724 "..\..\helpdesk\Client.master"
                // Writes the 279-byte resource block at offset 3838 after the notifications table.
                // It is followed by the path prefix and the 432-byte block at offset 4117, which
                // lead into the mail server list.
                this.WriteUTF8ResourceString(__w, 3838, 279, true);
                
                #line default
                #line hidden
                __w.Write(GARTATRO.General.PathPrefix());
                
                #line default
                #line hidden
                
                #line 744 "..\..\helpdesk\Client.master"
                this.WriteUTF8ResourceString(__w, 4117, 432, true);
                
                #line default
                #line hidden
                
                #line 791 "..\..\helpdesk\Client.master"
                 // One row per cached mail server. Even indexes 0, 2, 4 and so on get a #f6f6f6
                 // background, giving alternating stripes starting with the first row.
                 for (int i = 0; i < hdcache.Mailservers.Count; i ++) { 
                
                #line default
                #line hidden
                __w.Write("\r\n\t\t                    <tr ");
                
                #line 793 "..\..\helpdesk\Client.master"
                 if (i % 2 == 0) { 
                
                #line default
                #line hidden
                __w.Write("style=\"background-color: #f6f6f6;\"");
                
                #line 793 "..\..\helpdesk\Client.master"
                 } 
                
                #line default
                #line hidden
                __w.Write(">\r\n                                <td>\r\n                                    <im" +
                        "g src=\"");
                
                #line 795 "..\..\helpdesk\Client.master"
                __w.Write(GARTATRO.General.PathPrefix());
                
                #line default
                #line hidden
                __w.Write("images/globe-green.png\" align=\"absbottom\" width=\"16\" height=\"16\" style=\"paddi" +
                        "ng-top: 1px;\"/>&nbsp;\r\n                                    <b style=\"white-spa" +
                        "ce: nowrap;\">");
                
                #line 796 "..\..\helpdesk\Client.master"
                // Shows the entry's index 3 value in bold and, in brackets, its index 2 value,
                // both HTML-encoded. Each entry must have at least seven elements, since indexes
                // up to 6 are read.
                __w.Write(HttpUtility.HtmlEncode(hdcache.Mailservers[i][3]));
                
                #line default
                #line hidden
                __w.Write("</b>&nbsp;(");
                
                #line 796 "..\..\helpdesk\Client.master"
                __w.Write(HttpUtility.HtmlEncode(hdcache.Mailservers[i][2]));
                
                #line default
                #line hidden
                __w.Write(")\r\n                                    <br />\r\n                               " +
                        "     ");
                
                #line 798 "..\..\helpdesk\Client.master"
                 // Index 1 selects the status line. "1" writes an error line for each non-empty
                 // message at index 4 and index 5, each with the index 6 value. "2" and "3" write
                 // fixed error texts, and "4" writes a spinner. "0" or any other value writes
                 // nothing below the name.
                 if (hdcache.Mailservers[i][1] == "1") { 
                    
                    #line default
                    #line hidden
                    
                    #line 801 "..\..\helpdesk\Client.master"
                     if (hdcache.Mailservers[i][4] != "") { 
                        
                        #line default
                        #line hidden
                        __w.Write("\r\n                                            <span style=\"color: red" +
                                "; float: left;\"><img src=\"");
                        
                        #line 802 "..\..\helpdesk\Client.master"
                        __w.Write(GARTATRO.General.PathPrefix());
                        
                        #line default
                        #line hidden
                        __w.Write("images/everror.png\" width=\"16\" height=\"16\" style=\"float: left;\"/>&nbs" +
                                "p;Incoming mail error: ");
                        
                        #line 802 "..\..\helpdesk\Client.master"
                        __w.Write(HttpUtility.HtmlEncode(hdcache.Mailservers[i][4]));
                        
                        #line default
                        #line hidden
                        __w.Write("<br/>(Last tried:&nbsp;");
                        
                        #line 802 "..\..\helpdesk\Client.master"
                        // The index 6 value is written without encoding.
                        __w.Write(hdcache.Mailservers[i][6]);
                        
                        #line default
                        #line hidden
                        __w.Write(")</span>\r\n                                        ");
                        
                        #line 803 "..\..\helpdesk\Client.master"
                     }
                    
                    #line default
                    #line hidden
                    
                    #line 805 "..\..\helpdesk\Client.master"
                     if (hdcache.Mailservers[i][5] != "") { 
                        
                        #line default
                        #line hidden
                        __w.Write("\r\n                                            <span style=\"color: red" +
                                "; float: left;\"><img src=\"");
                        
                        #line 806 "..\..\helpdesk\Client.master"
                        __w.Write(GARTATRO.General.PathPrefix());
                        
                        #line default
                        #line hidden
                        __w.Write("images/everror.png\" width=\"16\" height=\"16\" style=\"float: left;\"/>&nbs" +
                                "p;Incoming mail error: ");
                        
                        #line 806 "..\..\helpdesk\Client.master"
                        __w.Write(HttpUtility.HtmlEncode(hdcache.Mailservers[i][5]));
                        
                        #line default
                        #line hidden
                        __w.Write("<br/>(Last tried:&nbsp;");
                        
                        #line 806 "..\..\helpdesk\Client.master"
                        __w.Write(hdcache.Mailservers[i][6]);
                        
                        #line default
                        #line hidden
                        __w.Write(")</span>\r\n                                        ");
                        
                        #line 807 "..\..\helpdesk\Client.master"
                     }
                    
                    #line default
                    #line hidden
                    
                    #line 808 "..\..\helpdesk\Client.master"
                }
                else if (hdcache.Mailservers[i][1] == "2") { 
                    
                    #line default
                    #line hidden
                    // The status "2" and "3" branches write their fixed texts with the same red
                    // error icon.
                    __w.Write("\r\n                                        <span style=\"color: red; float" +
                            ": left;\"><img src=\"");
                    
                    #line 810 "..\..\helpdesk\Client.master"
                    __w.Write(GARTATRO.General.PathPrefix());
                    
                    #line default
                    #line hidden
                    __w.Write("images/everror.png\" width=\"16\" height=\"16\" style=\"float: left;\"/>&nbsp;No m" +
                            "ailing server selected.</span>\r\n                                    ");
                    
                    #line 811 "..\..\helpdesk\Client.master"
                }
                else if (hdcache.Mailservers[i][1] == "3") { 
                    
                    #line default
                    #line hidden
                    __w.Write("\r\n                                        <span style=\"color: red; float" +
                            ": left;\"><img src=\"");
                    
                    #line 813 "..\..\helpdesk\Client.master"
                    __w.Write(GARTATRO.General.PathPrefix());
                    
                    #line default
                    #line hidden
                    __w.Write("images/everror.png\" width=\"16\" height=\"16\" style=\"float: left;\"/>&nbsp;Scan" +
                            "server down.</span>\r\n                                    ");
                    
                    #line 814 "..\..\helpdesk\Client.master"
                }
                else if (hdcache.Mailservers[i][1] == "4") { 
                    
                    #line default
                    #line hidden
                    __w.Write("\r\n                                        <span style=\"color: red; float" +
                            ": left;\"><img src=\"");
                    
                    #line 816 "..\..\helpdesk\Client.master"
                    __w.Write(GARTATRO.General.PathPrefix());
                    
                    #line default
                    #line hidden
                    __w.Write("img/spinnerSmall.gif\" width=\"16\" height=\"16\" style=\"float: left;\"/>&nbsp;</s" +
                            "pan>\r\n                                    ");
                    
                    #line 817 "..\..\helpdesk\Client.master"
                } 
                
                #line default
                #line hidden
                __w.Write("\r\n                                </td>\r\n                            </tr>\r\n" +
                        "\t                    ");
                
                #line 820 "..\..\helpdesk\Client.master"
                 } 
                
                #line default
                #line hidden
                
                #line 820 "..\..\helpdesk\Client.master"
                // Writes the 290-byte resource block at offset 4549 after the mail server rows.
                // The events popup's arrow image and heading follow it.
                this.WriteUTF8ResourceString(__w, 4549, 290, true);
                
                #line default
                #line hidden
                __w.Write(GARTATRO.General.PathPrefix());
                
                #line default
                #line hidden
                __w.Write("images/tarrow.png); width: 16px; height: 16px; display: block; position: fixed" +
                        "; top:28px; *top: 55px; right: 177px; padding: 0px; margin: 0px; border: none;" +
                        "\"></p>\r\n            <p>");
                
                #line 838 "..\..\helpdesk\Client.master"
                __w.Write(GARTATRO.Tr.Do("Events"));
                
                #line default
                #line hidden
                __w.Write(":</p>\r\n            <div>\r\n                <table cellpadding=\"0\" style=\"widt" +
                        "h: 100%;\">\r\n                    <tbody>\r\n                        ");
                
                #line 842 "..\..\helpdesk\Client.master"
                
                #line default
                #line hidden
                
                #line 842 "..\..\helpdesk\Client.master"
                 // Each event reminder becomes a row in the events popup. The loop runs over the
                 // whole hdcache.EventReminders list, so an empty list leaves the table body
                 // empty.
                 foreach (GARTATRO.Models.EventReminder rem in hdcache.EventReminders) { 
                
                #line default
                #line hidden
                __w.Write("\r\n\t                        <tr title=\"");
                
                #line 843 "..\..\helpdesk\Client.master"
                // The event title goes into the row's title attribute through HtmlAttributeEncode,
                // which escapes quotes and ampersands for attribute context.
                __w.Write(HttpUtility.HtmlAttributeEncode(rem.Event.Title));
                
                #line default
                #line hidden
                __w.Write("\" ");
                
                #line 843 "..\..\helpdesk\Client.master"
                 // Reminders whose types include EventDeleted or Dismissed get class removedevent,
                 // a default cursor and a white background, with no data-id. All others get class
                 // popup with the event id in data-id and in rel as cal||id.
                 if (!rem.ReminderTypes.Contains(GARTATRO.Enums.EventInfoType.EventDeleted) && !rem.ReminderTypes.Contains(GARTATRO.Enums.EventInfoType.Dismissed)) { 
                
                #line default
                #line hidden
                __w.Write("class=\"popup\" data-id=\"");
                
                #line 843 "..\..\helpdesk\Client.master"
                __w.Write(rem.Event.EventID);
                
                #line default
                #line hidden
                __w.Write("\" rel=\"cal||");
                
                #line 843 "..\..\helpdesk\Client.master"
                __w.Write(rem.Event.EventID);
                
                #line default
                #line hidden
                __w.Write("\"");
                
                #line 843 "..\..\helpdesk\Client.master"
                 } else { 
                
                #line default
                #line hidden
                __w.Write("class=\"removedevent\" style=\"cursor: default; background-color: #ffffff;\"");
                
                #line 843 "..\..\helpdesk\Client.master"
                 } 
                
                #line default
                #line hidden
                __w.Write(">\r\n                                <td valign=\"top\"><img src=\"");
                
                #line 844 "..\..\helpdesk\Client.master"
                __w.Write(GARTATRO.General.PathPrefix());
                
                #line default
                #line hidden
                __w.Write("images/date");
                
                #line 844 "..\..\helpdesk\Client.master"
                // The icon is chosen as follows. A reminder without New uses date_delete.png when
                // it includes EventDeleted and date_edit.png otherwise. A New reminder uses
                // date_repeat.png for a repeating event and date.png for a one-off.
                __w.Write(!rem.ReminderTypes.Contains(GARTATRO.Enums.EventInfoType.New) ? rem.ReminderTypes.Contains(GARTATRO.Enums.EventInfoType.EventDeleted) ? "_delete" : "_edit" : rem.Event.IsRepeating ? "_repeat" : "");
                
                #line default
                #line hidden
                __w.Write(".png\" align=\"absbottom\" width=\"16\" height=\"16\" style=\"padding-top: 1px;\"/></" +
                        "td>\r\n                                <td>\r\n                                   " +
                        " ");
                
                #line 846 "..\..\helpdesk\Client.master"
                 if (!rem.ReminderTypes.Contains(GARTATRO.Enums.EventInfoType.EventDeleted) && !rem.ReminderTypes.Contains(GARTATRO.Enums.EventInfoType.Dismissed)) { 
                
                #line default
                #line hidden
                __w.Write("\r\n                                        <a class=\"stoppropagation\" style=" +
                        "\"display: block;\" href=\"");
                
                #line 847 "..\..\helpdesk\Client.master"
                __w.Write(GARTATRO.General.PathPrefix());
                
                #line default
                #line hidden
                __w.Write("Calendar/Default.aspx?reid=");
                
                #line 847 "..\..\helpdesk\Client.master"
                __w.Write(rem.Event.EventID);
                
                #line default
                #line hidden
                __w.Write("&edit=1\">\r\n                                    ");
                
                #line 848 "..\..\helpdesk\Client.master"
                 } 
                
                #line default
                #line hidden
                
                #line 848 "..\..\helpdesk\Client.master"
                // Reminders without New show the title, a change description with its author and
                // date, and a clear button. New reminders instead show the title, when the event
                // happens, the due text, and snooze and dismiss controls.
                if (!rem.ReminderTypes.Contains(GARTATRO.Enums.EventInfoType.New)) { 
                
                #line default
                #line hidden
                __w.Write("\r\n                                        <div>\r\n                              " +
                        "              <b style=\"text-overflow: ellipsis;max-width: 360px;overflow: hid" +
                        "den;display: inline-block;\">");
                
                #line 851 "..\..\helpdesk\Client.master"
                __w.Write(HttpUtility.HtmlEncode(rem.Event.Title));
                
                #line default
                #line hidden
                __w.Write("</b>\r\n                                        </div>\r\n                    " +
                        "                    <div>\r\n                                            <b st" +
                        "yle=\"color: #334499; font-weight: normal;\">\r\n                               " +
                        "                 ");
                
                #line 854 "..\..\helpdesk\Client.master"
                // TranslateReminderTypes runs on the reminder just before its ReminderTypeString
                // is read and written.
                rem.TranslateReminderTypes();
                
                #line default
                #line hidden
                
                #line 855 "..\..\helpdesk\Client.master"
                __w.Write(HttpUtility.HtmlEncode(rem.ReminderTypeString));
                
                #line default
                #line hidden
                __w.Write(" ");
                
                #line 855 "..\..\helpdesk\Client.master"
                __w.Write(GARTATRO.Tr.Do("by"));
                
                #line default
                #line hidden
                __w.Write(" ");
                
                #line 855 "..\..\helpdesk\Client.master"
                __w.Write(HttpUtility.HtmlEncode(rem.User.Name));
                
                #line default
                #line hidden
                
                #line 855 "..\..\helpdesk\Client.master"
                // Writes the 263-byte resource block at offset 4839 between the author's name and
                // the reminder date.
                this.WriteUTF8ResourceString(__w, 4839, 263, true);
                
                #line default
                #line hidden
                __w.Write(rem.Date.ToString(GARTATRO.User.Current().DateFormatTime));
                
                #line default
                #line hidden
                // The clear button carries the event id in data-id and the reminder id in
                // data-info, so client code can clear a single reminder.
                __w.Write("\r\n                                            </b>\r\n                                        </div>\r\n                                        <b class=\"btn checkevent\" style=\"float: right; margin-right: 10px;\" data-id=\"");
                
                #line 857 "..\..\helpdesk\Client.master"
                __w.Write(rem.Event.EventID);
                
                #line default
                #line hidden
                __w.Write("\" data-info=\"");
                
                #line 857 "..\..\helpdesk\Client.master"
                __w.Write(rem.ReminderID);
                
                #line default
                #line hidden
                __w.Write("\" title=\"clear\"><img alt=\"\" src=\"");
                
                #line 857 "..\..\helpdesk\Client.master"
                __w.Write(GARTATRO.General.PathPrefix());
                
                #line default
                #line hidden
                __w.Write("images/tick.png\"/></b>\r\n                                        ");
                
                #line 858 "..\..\helpdesk\Client.master"
                 if (!rem.ReminderTypes.Contains(GARTATRO.Enums.EventInfoType.EventDeleted) && !rem.ReminderTypes.Contains(GARTATRO.Enums.EventInfoType.Dismissed)) { 
                
                #line default
                #line hidden
                __w.Write("\r\n                                            </a>\r\n                             " +
                        "           ");
                
                #line 860 "..\..\helpdesk\Client.master"
                 } 
                
                #line default
                #line hidden
                
                #line 860 "..\..\helpdesk\Client.master"
                } else { 
                
                #line default
                #line hidden
                // Branch for reminders that include New.
                __w.Write("\r\n                                        <b style=\"white-space: nowrap;text-" +
                        "overflow: ellipsis;max-width: 360px;overflow: hidden;display: inline-block;\">");
                
                #line 862 "..\..\helpdesk\Client.master"
                __w.Write(HttpUtility.HtmlEncode(rem.Event.Title));
                
                #line default
                #line hidden
                __w.Write("</b>\r\n                                        <div>");
                
                #line 863 "..\..\helpdesk\Client.master"
                // All-day events show only the date in the user's DateFormat followed by the Tr.Do
                // "all day" text in brackets. Other events show date and time in DateFormatTime.
                // Repeating events then add ", " and GetRepeatSummary().
                __w.Write((rem.Event.IsAllDay ? rem.Date.ToString(GARTATRO.User.Current().DateFormat) + " (" + GARTATRO.Tr.Do("all day") + ")" : rem.Date.ToString(GARTATRO.User.Current().DateFormatTime)) + (rem.Event.IsRepeating ? ", " + rem.Event.GetRepeatSummary() : ""));
                
                #line default
                #line hidden
                __w.Write(" </div>\r\n                                        <div ");
                
                #line 864 "..\..\helpdesk\Client.master"
                 // The due text turns red once the reminder date is earlier than the server's
                 // local DateTime.Now.
                 if (rem.Date < DateTime.Now) { 
                
                #line default
                #line hidden
                __w.Write("style=\"color: red;\"");
                
                #line 864 "..\..\helpdesk\Client.master"
                 } 
                
                #line default
                #line hidden
                __w.Write(">");
                
                #line 864 "..\..\helpdesk\Client.master"
                __w.Write(rem.DueString);
                
                #line default
                #line hidden
                __w.Write("</div>\r\n                                        ");
                
                #line 865 "..\..\helpdesk\Client.master"
                 if (!rem.ReminderTypes.Contains(GARTATRO.Enums.EventInfoType.EventDeleted) && !rem.ReminderTypes.Contains(GARTATRO.Enums.EventInfoType.Dismissed)) { 
                
                #line default
                #line hidden
                __w.Write("\r\n                                            </a>\r\n                             " +
                        "           ");
                
                #line 867 "..\..\helpdesk\Client.master"
                 } 
                
                #line default
                #line hidden
                // Each New reminder gets its own snooze select with the class snoozeselect.
                __w.Write("\r\n                                        <div style=\"min-width: 350px;\">\r" +
                        "\n                                            <select class=\"snoozeselect styl" +
                        "ish\">\r\n                                                ");
                
                #line 869 "..\..\helpdesk\Client.master"
                 // The before-start options are offered only while the reminder date is still in
                 // the future. Their negative values, -5 and -10, set them apart from the plain
                 // delays below.
                 if (rem.Date > DateTime.Now) { 
                
                #line default
                #line hidden
                __w.Write("\r\n                                                    <optgroup class=\"remova" +
                        "bleoptgroup\">\r\n                                                        <option " +
                        "value=\"-5\">5 ");
                
                #line 871 "..\..\helpdesk\Client.master"
                __w.Write(GARTATRO.Tr.Do("minutes"));
                
                #line default
                #line hidden
                __w.Write(" ");
                
                #line 871 "..\..\helpdesk\Client.master"
                __w.Write(GARTATRO.Tr.Do("before start"));
                
                #line default
                #line hidden
                __w.Write("</option>\r\n                                                        <option " +
                        "value=\"-10\">10 ");
                
                #line 872 "..\..\helpdesk\Client.master"
                __w.Write(GARTATRO.Tr.Do("minutes"));
                
                #line default
                #line hidden
                __w.Write(" ");
                
                #line 872 "..\..\helpdesk\Client.master"
                __w.Write(GARTATRO.Tr.Do("before start"));
                
                #line default
                #line hidden
                __w.Write("</option>\r\n                                                    </optgroup>\r" +
                        "\n                                                ");
                
                #line 874 "..\..\helpdesk\Client.master"
                 } 
                
                #line default
                #line hidden
                __w.Write("\r\n                                                <optgroup label=\"-------" +
                        "-------------\">\r\n                                                    <option v" +
                        "alue=\"5\">5 ");
                
                #line 876 "..\..\helpdesk\Client.master"
                __w.Write(GARTATRO.Tr.Do("minutes"));
                
                #line default
                #line hidden
                __w.Write("</option>\r\n                                                    <option value=" +
                        "\"10\">10 ");
                
                #line 877 "..\..\helpdesk\Client.master"
                __w.Write(GARTATRO.Tr.Do("minutes"));
                
                #line default
                #line hidden
                __w.Write("</option>\r\n                                                    <option value=" +
                        "\"15\">15 ");
                
                #line 878 "..\..\helpdesk\Client.master"
                __w.Write(GARTATRO.Tr.Do("minutes"));
                
                #line default
                #line hidden
                __w.Write("</option>\r\n                                                    <option value=" +
                        "\"30\">30 ");
                
                #line 879 "..\..\helpdesk\Client.master"
                __w.Write(GARTATRO.Tr.Do("minutes"));
                
                #line default
                #line hidden
                __w.Write("</option>\r\n                                                </optgroup>\r\n     " +
                        "                                           <optgroup label=\"-------------------" +
                        "-\">\r\n                                                    ");
                
                #line 882 "..\..\helpdesk\Client.master"
                 // i += i doubles i: 1, 2, 4, 8, after which 16 ends the loop. That gives options
                 // of 1, 2, 4 and 8 hours.
                 for (int i = 1; i < 9; i += i) { 
                
                #line default
                #line hidden
                __w.Write("\r\n                                                        <option value=\"");
                
                #line 883 "..\..\helpdesk\Client.master"
                // Option values are minutes throughout the list. The hour options are 60, 120, 240
                // and 480; 720 is half a day, 1440 one day, 5760 four days, 10080 one week and
                // 20160 two weeks.
                __w.Write(i * 60);
                
                #line default
                #line hidden
                __w.Write("\">");
                
                #line 883 "..\..\helpdesk\Client.master"
                __w.Write(i);
                
                #line default
                #line hidden
                __w.Write(" ");
                
                #line 883 "..\..\helpdesk\Client.master"
                __w.Write(GARTATRO.Tr.Do("hours"));
                
                #line default
                #line hidden
                __w.Write("</option>    \r\n                                                    ");
                
                #line 884 "..\..\helpdesk\Client.master"
                 } 
                
                #line default
                #line hidden
                __w.Write("\r\n                                                    <option value=\"720\">0.5" +
                        " ");
                
                #line 885 "..\..\helpdesk\Client.master"
                __w.Write(GARTATRO.Tr.Do("days"));
                
                #line default
                #line hidden
                __w.Write("</option>\r\n                                                </optgroup>\r\n     " +
                        "                                           <optgroup label=\"-------------------" +
                        "-\">\r\n                                                    <option value=\"1440\">" +
                        "1 ");
                
                #line 888 "..\..\helpdesk\Client.master"
                __w.Write(GARTATRO.Tr.Do("day"));
                
                #line default
                #line hidden
                __w.Write("</option>\r\n                                                    <option value=" +
                        "\"2880\">2 ");
                
                #line 889 "..\..\helpdesk\Client.master"
                __w.Write(GARTATRO.Tr.Do("days"));
                
                #line default
                #line hidden
                __w.Write("</option>\r\n                                                    <option value=" +
                        "\"4320\">3 ");
                
                #line 890 "..\..\helpdesk\Client.master"
                __w.Write(GARTATRO.Tr.Do("days"));
                
                #line default
                #line hidden
                __w.Write("</option>\r\n                                                    <option value=" +
                        "\"5760\">4 ");
                
                #line 891 "..\..\helpdesk\Client.master"
                __w.Write(GARTATRO.Tr.Do("days"));
                
                #line default
                #line hidden
                __w.Write("</option>\r\n                                                </optgroup> \r\n " +
                        "                                               <optgroup label=\"------------------" +
                        "--\">\r\n                                                    <option value=\"10080\"" +
                        ">1 ");
                
                #line 894 "..\..\helpdesk\Client.master"
                __w.Write(GARTATRO.Tr.Do("week"));
                
                #line default
                #line hidden
                __w.Write("</option>\r\n                                                    <option value=" +
                        "\"20160\">2 ");
                
                #line 895 "..\..\helpdesk\Client.master"
                __w.Write(GARTATRO.Tr.Do("weeks"));
                
                #line default
                #line hidden
                __w.Write("</option>\r\n                                                </optgroup>\r\n                                            </select>\r\n                                            <div style=\"margin-left: 2px;\" href=\"#\" rel=\"");
                
                #line 898 "..\..\helpdesk\Client.master"
                // The snooze and dismiss controls carry the event id in rel. They are divs with an
                // href attribute and the btn class, so clicks are handled by client code rather
                // than by navigation.
                __w.Write(rem.Event.EventID);
                
                #line default
                #line hidden
                __w.Write("\" class=\"snoozeevent btn\"><b style=\"font-weight: normal;\">");
                
                #line 898 "..\..\helpdesk\Client.master"
                __w.Write(GARTATRO.Tr.Do("Snooze"));
                
                #line default
                #line hidden
                __w.Write("</b></div>\r\n                                            <div style=\"margin-r" +
                        "ight: 10px; float: right;\" href=\"#\" rel=\"");
                
                #line 899 "..\..\helpdesk\Client.master"
                __w.Write(rem.Event.EventID);
                
                #line default
                #line hidden
                __w.Write("\" class=\"dismissevent btn\">\r\n                                               " +
                        " <b style=\"font-weight: normal;\">");
                
                #line 900 "..\..\helpdesk\Client.master"
                __w.Write(GARTATRO.Tr.Do("Dismiss"));
                
                #line default
                #line hidden
                __w.Write("</b>\r\n                                            </div>\r\n                   " +
                        "                     </div>\r\n                                    ");
                
                #line 902 "..\..\helpdesk\Client.master"
                 } 
                
                #line default
                #line hidden
                
                #line 902 "..\..\helpdesk\Client.master"
                 if (!rem.ReminderTypes.Contains(GARTATRO.Enums.EventInfoType.EventDeleted) && !rem.ReminderTypes.Contains(GARTATRO.Enums.EventInfoType.Dismissed)) { 
                
                #line default
                #line hidden
                __w.Write("\r\n                                    </a>\r\n                                    ");
                
                #line 904 "..\..\helpdesk\Client.master"
                 } 
                
                #line default
                #line hidden
                __w.Write("\r\n                                </td>\r\n                            </tr>\r\n  " +
                        "                      ");
                
                #line 907 "..\..\helpdesk\Client.master"
                 } 
                
                #line default
                #line hidden
                // A hidden select with id snoozeselect is written once after the list. It repeats
                // the same options, including the before-start group with class removableoptgroup,
                // and belongs to no particular reminder.
                __w.Write("\r\n                    </tbody>\r\n                </table>\r\n            </d" +
                        "iv>\r\n        </div>\r\n        <select id=\"snoozeselect\" style=\"display: none;" +
                        "\">\r\n            <optgroup class=\"removableoptgroup\">\r\n                <opt" +
                        "ion value=\"-5\">5 ");
                
                #line 912 "..\..\helpdesk\Client.master"
                __w.Write(GARTATRO.Tr.Do("minutes"));
                
                #line default
                #line hidden
                __w.Write(" ");
                
                #line 912 "..\..\helpdesk\Client.master"
                __w.Write(GARTATRO.Tr.Do("before start"));
                
                #line default
                #line hidden
                __w.Write("</option>\r\n                <option value=\"-10\">10 ");
                
                #line 913 "..\..\helpdesk\Client.master"
                __w.Write(GARTATRO.Tr.Do("minutes"));
                
                #line default
                #line hidden
                __w.Write(" ");
                
                #line 913 "..\..\helpdesk\Client.master"
                __w.Write(GARTATRO.Tr.Do("before start"));
                
                #line default
                #line hidden
                __w.Write("</option>\r\n            </optgroup>\r\n            <optgroup label=\"----------" +
                        "----------\">\r\n                <option value=\"5\">5 ");
                
                #line 915 "..\..\helpdesk\Client.master"
                __w.Write(GARTATRO.Tr.Do("minutes"));
                
                #line default
                #line hidden
                __w.Write("</option>\r\n                <option value=\"10\">10 ");
                
                #line 916 "..\..\helpdesk\Client.master"
                __w.Write(GARTATRO.Tr.Do("minutes"));
                
                #line default
                #line hidden
                __w.Write("</option>\r\n                <option value=\"15\">15 ");
                
                #line 917 "..\..\helpdesk\Client.master"
                __w.Write(GARTATRO.Tr.Do("minutes"));
                
                #line default
                #line hidden
                __w.Write("</option>\r\n                <option value=\"30\">30 ");
                
                #line 918 "..\..\helpdesk\Client.master"
                __w.Write(GARTATRO.Tr.Do("minutes"));
                
                #line default
                #line hidden
                __w.Write("</option>\r\n            </optgroup>\r\n            <optgroup label=\"-----------" +
                        "---------\">\r\n                ");
                
                #line 920 "..\..\helpdesk\Client.master"
                 // Same doubling loop as above, giving 1, 2, 4 and 8 hours as 60, 120, 240 and 480
                 // minutes.
                 for (int i = 1; i < 9; i += i) { 
                
                #line default
                #line hidden
                __w.Write("\r\n                    <option value=\"");
                
                #line 921 "..\..\helpdesk\Client.master"
                __w.Write(i * 60);
                
                #line default
                #line hidden
                __w.Write("\">");
                
                #line 921 "..\..\helpdesk\Client.master"
                __w.Write(i);
                
                #line default
                #line hidden
                __w.Write(" ");
                
                #line 921 "..\..\helpdesk\Client.master"
                __w.Write(GARTATRO.Tr.Do("hours"));
                
                #line default
                #line hidden
                __w.Write("</option>    \r\n                ");
                
                #line 922 "..\..\helpdesk\Client.master"
                 } 
                
                #line default
                #line hidden
                __w.Write("\r\n                <option value=\"720\">0.5 ");
                
                #line 923 "..\..\helpdesk\Client.master"
                __w.Write(GARTATRO.Tr.Do("days"));
                
                #line default
                #line hidden
                __w.Write("</option>\r\n            </optgroup>\r\n            <optgroup label=\"-------------" +
                        "-------\">\r\n                <option value=\"1440\">1 ");
                
                #line 925 "..\..\helpdesk\Client.master"
                __w.Write(GARTATRO.Tr.Do("day"));
                
                #line default
                #line hidden
                __w.Write("</option>\r\n                <option value=\"2880\">2 ");
                
                #line 926 "..\..\helpdesk\Client.master"
                __w.Write(GARTATRO.Tr.Do("days"));
                
                #line default
                #line hidden
                __w.Write("</option>\r\n                <option value=\"4320\">3 ");
                
                #line 927 "..\..\helpdesk\Client.master"
                __w.Write(GARTATRO.Tr.Do("days"));
                
                #line default
                #line hidden
                __w.Write("</option>\r\n                <option value=\"5760\">4 ");
                
                #line 928 "..\..\helpdesk\Client.master"
                __w.Write(GARTATRO.Tr.Do("days"));
                
                #line default
                #line hidden
                __w.Write("</option>\r\n            </optgroup>\r\n            <optgroup label=\"------------" +
                        "--------\">\r\n                <option value=\"10080\">1 ");
                
                #line 930 "..\..\helpdesk\Client.master"
                __w.Write(GARTATRO.Tr.Do("week"));
                
                #line default
                #line hidden
                __w.Write("</option>\r\n                <option value=\"20160\">2 ");
                
                #line 931 "..\..\helpdesk\Client.master"
                __w.Write(GARTATRO.Tr.Do("weeks"));
                
                #line default
                #line hidden
                __w.Write("</option>\r\n            </optgroup>\r\n        </select>\r\n    ");
                
                #line 934 "..\..\helpdesk\Client.master"
            }
            
            #line default
            #line hidden
            
            // The inactive-agent dialog is written when the helpdesk is not disabled, the current
            // user is Inactive and Session["inactiveagenterror"] is still null. It uses the same
            // unboxing of disablehelpdesk as the inactive marker, with the same
            // InvalidCastException on DBNull.
            if(!(Boolean)((System.Data.DataTable)this.Application["hdsetup"]).Rows[0]["disablehelpdesk"] &&
                GARTATRO.User.Current().Inactive && this.Session["inactiveagenterror"] == null) {
                        
                #line 938 "..\..\helpdesk\Client.master"
                // The 328-byte block at offset 5102 opens the dialog. The Tr.Do message and the
                // path prefix follow it, then the 289-byte block at offset 5430, the link texts
                // and the OK button.
                this.WriteUTF8ResourceString(__w, 5102, 328, true);
                
                #line default
                #line hidden
                __w.Write(GARTATRO.Tr.Do("You are currently an inactive helpdesk agent"));
                __w.Write(".</span><br class=\"clear\"/>\r\n            <table>\r\n                <tr>\r\n" +
                        "                    <td><img width=\"16\" height=\"16\" src=\"");
                __w.Write(GARTATRO.General.PathPrefix());
                
                #line 942 "..\..\helpdesk\Client.master"
                // The block at offset 5430 sits between the path prefix and the "Click here" link
                // text, so those writes depend on its position in the sequence.
                this.WriteUTF8ResourceString(__w, 5430, 289, true);
                
                #line default
                #line hidden
                __w.Write(GARTATRO.Tr.Do("Click here"));
                __w.Write("</a> ");
                __w.Write(GARTATRO.Tr.Do("to resolve this notification"));
                __w.Write(".</span></td>\r\n                </tr>\r\n            </table>\r\n            <br cl" +
                        "ass=\"clear\"/>\r\n            <a href=\"#\" class=\"btn\" style=\"margin-left: 3px;\">");
                __w.Write(GARTATRO.Tr.Do("OK"));
                __w.Write("</a>\r\n        </div>\r\n    ");
            }
        }
        
        /// <summary>
        /// Assembles the page's top-level children in order: the doctype and opening html tag as
        /// literal text, the head, a newline, the body, and the closing html tag. Head and body,
        /// including the content page's templates, are fully built before they are added.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(helpdesk_client_master __ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            // The doctype and html opening tag are plain literal controls, rendered before the
            // head because they are added first.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://ww" +
                        "w.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">\r\n<html xmlns=\"http://www.w3.or" +
                        "g/1999/xhtml\" >\r\n\r\n    "));
            System.Web.UI.HtmlControls.HtmlHead __ctrl1;
            __ctrl1 = this.__BuildControlHead1();
            @__parser.AddParsedSubObject(__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            System.Web.UI.HtmlControls.HtmlGenericControl __ctrl2;
            __ctrl2 = this.__BuildControlBody1();
            @__parser.AddParsedSubObject(__ctrl2);
            // The closing html tag is the last child, after the body.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n</html>\r\n"));
        }
        
        /// <summary>
        /// Runs when the framework sets the page up, before any render delegate. The order of its
        /// three steps matters for rendering.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // The base implementation runs first, before this page adds its own setup.
            base.FrameworkInitialize();
            // Points the page's resource writes at the shared static resource. Offset 0 means the
            // offsets in every WriteUTF8ResourceString call count from the start of that resource.
            // It must be set before rendering, because both render delegates write resource
            // blocks.
            this.SetStringResourcePointer(global::ASP.helpdesk_client_master.__stringResource, 0);
            // Builds the control tree only after the resource pointer is set, so the tree is
            // complete before any rendering begins.
            this.__BuildControlTree(this);
        }
    }
}
