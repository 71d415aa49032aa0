/*
 * Builds the helpdesk master page, which itself sits inside ~/main.master. FrameworkInitialize
 * points resource writes at a shared string resource, then registers one template for the outer
 * HeadContent slot and one for MainContent. The head template wraps the helpdeskhead placeholder
 * and writes stylesheet and script tags, an inline style block and window variables. The main
 * template adds the hdmenubar tab strip as child 0 and the helpdeskcontent placeholder as child 1.
 * Its render method then writes the action bar, the left sidebar and a dashboard panel around
 * those two children, choosing branches from tabid, filterid, the user's roles and the settings
 * tables.
 */
namespace ASP {
    
    
    /// <summary>
    /// Inherits from helpdesk_helpdesk and reads many inherited members during rendering, among
    /// them tabid, filterid, opentabs, filtertabs, filtercache, hdlook, hdSettings, ticketstates,
    /// isleader and singleticket. It also assigns the inherited fields helpdeskhead,
    /// helpdeskcontent and hdmenubar from its build methods. Every render method dereferences these
    /// without null checks, so they must be filled before rendering starts. A null member at render
    /// time surfaces as a NullReferenceException in the middle of the response.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class helpdesk_helpdesk_master : global::helpdesk_helpdesk {
        
        /// <summary>
        /// Backing field for the head slot's template. __BuildControlhelpdeskhead replaces it with
        /// the content page's entry whenever ContentTemplates is non-null. It stays null when no
        /// page supplies head content, and in that case the helpdeskhead placeholder renders
        /// nothing.
        /// </summary>
        private global::System.Web.UI.ITemplate __Template_helpdeskhead;
        
        /// <summary>
        /// Backing field for the main content slot's template. __BuildControlhelpdeskcontent fills
        /// it from ContentTemplates in the same way as the head field, and it is null when the
        /// content page provides nothing for helpdeskcontent.
        /// </summary>
        private global::System.Web.UI.ITemplate __Template_helpdeskcontent;
        
        /// <summary>
        /// Static, so it is shared by every instance in the application domain. It is false until
        /// the first constructor call has loaded the string resource, and true from then on, so
        /// each later page build skips ReadStringResource.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Static handle to the string resource. It is read once in the constructor and handed to
        /// SetStringResourcePointer in FrameworkInitialize. Every WriteUTF8ResourceString call in
        /// the render methods copies a slice of this resource into the output, so the offsets and
        /// lengths passed there only make sense against this exact resource.
        /// </summary>
        private static object @__stringResource;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public helpdesk_helpdesk_master() {
            this.AppRelativeVirtualPath = "~/helpdesk/helpdesk.master";
            // The flag is checked and set as two plain steps on a static field. The first instance
            // pays for ReadStringResource, and the value it stores is reused by all later
            // instances without another read.
            if ((global::ASP.helpdesk_helpdesk_master.@__initialized == false)) {
                global::ASP.helpdesk_helpdesk_master.@__stringResource = this.ReadStringResource();
                global::ASP.helpdesk_helpdesk_master.@__initialized = true;
            }
            // Adding the names here only declares which slots exist. The order in which the
            // placeholders actually appear in the output is fixed later by the AddParsedSubObject
            // calls and by the RenderControl calls that use child indexes 0 and 1.
            this.ContentPlaceHolders.Add(@"helpdeskhead");
            this.ContentPlaceHolders.Add(@"helpdeskcontent");
        }
        
        /// <summary>
        /// Exposes the head template. TemplateInstance.Single declares that the template is
        /// instantiated only once, and TemplateContainer names MasterPage as the container type for
        /// binding inside it. A value set through this property before building survives only while
        /// ContentTemplates is null. Otherwise the build method overwrites it with the
        /// ContentTemplates entry, which may itself be null.
        /// </summary>
        [global::System.Web.UI.TemplateInstanceAttribute(global::System.Web.UI.TemplateInstance.Single)]
        [global::System.Web.UI.TemplateContainerAttribute(typeof(global::System.Web.UI.MasterPage))]
        public virtual global::System.Web.UI.ITemplate Template_helpdeskhead {
            get {
                return this.__Template_helpdeskhead;
            }
            set {
                this.__Template_helpdeskhead = value;
            }
        }
        
        /// <summary>
        /// Same contract as Template_helpdeskhead, but for the helpdeskcontent slot. Its value is
        /// consumed by __BuildControlhelpdeskcontent, which supplies the placeholder that becomes
        /// child 1 of the main content container.
        /// </summary>
        [global::System.Web.UI.TemplateInstanceAttribute(global::System.Web.UI.TemplateInstance.Single)]
        [global::System.Web.UI.TemplateContainerAttribute(typeof(global::System.Web.UI.MasterPage))]
        public virtual global::System.Web.UI.ITemplate Template_helpdeskcontent {
            get {
                return this.__Template_helpdeskcontent;
            }
            set {
                this.__Template_helpdeskcontent = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.ContentPlaceHolder @__BuildControlhelpdeskhead() {
            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
            this.helpdeskhead = @__ctrl;
            // The placeholder gets this master as its TemplateControl and the fixed ID
            // helpdeskhead before any template content is placed inside it. That ID is the same
            // string the constructor registered in ContentPlaceHolders.
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "helpdeskhead";
            // ContentTemplates is null when no content page supplies templates. In that case the
            // backing field keeps whatever was assigned through Template_helpdeskhead, and only
            // that value decides whether anything is instantiated.
            if ((this.ContentTemplates != null)) {
                this.__Template_helpdeskhead = ((global::System.Web.UI.ITemplate)(this.ContentTemplates["helpdeskhead"]));
            }
            if ((this.__Template_helpdeskhead != null)) {
                // Instantiates the content page's head template inside the placeholder, so the
                // page's head controls become the placeholder's children and render wherever the
                // placeholder renders.
                this.InstantiateInContentPlaceHolder(@__ctrl, this.__Template_helpdeskhead);
            }
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent1(global::System.Web.UI.Control @__ctrl) {
            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl1;
            // The placeholder is built before it is attached, so its template content already
            // exists when AddParsedSubObject makes it a child of the container.
            @__ctrl1 = this.@__BuildControlhelpdeskhead();
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            // From here on the container writes its output through __RenderContent1 rather than by
            // rendering its children in turn. Without this delegate, the head links and inline
            // styles written by that method would not appear at all.
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__RenderContent1));
        }
        
        /// <summary>
        /// Writes the whole head section in one pass. Asset links and script tags come first, each
        /// prefixed with PathPrefix(). Next comes the content page's head output, then an inline
        /// style block whose colours depend on the user's Administration role and on row 0 of the
        /// Application hdlook table. A script block sets window variables, and the
        /// helpdesk.master.js.aspx tag comes last. parameterContainer is the container built by
        /// __BuildControlContent1.
        /// </summary>
        private void @__RenderContent1(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
            // The markup literals begin with a line break and indentation, so the written head
            // keeps one tag per line. The quote that opens each href or src is left open and
            // closed by the next literal, after the dynamic part has been written.
            @__w.Write("\r\n    <link href=\"");
            // PathPrefix() and the relative asset path are joined with no separator in between.
            // The prefix must therefore end where the path begins: a prefix of "/app/" yields
            // "/app/css/jquery.multiselect.css". Every link and script tag in this file follows
            // this same pattern.
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("css/jquery.multiselect.css\" rel=\"stylesheet\" />\r\n    <link href=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("css/jquery.multiselect.filter.css\" rel=\"stylesheet\" />\r\n    <link href=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("fullcalendar/fullcalendar.css?");
            // The HTML-encoded GetWebversion(false) value forms the whole query string of this
            // URL. The URL therefore changes whenever that value changes. The plain .css and .js
            // files in this list carry no such suffix.
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(GARTATRO.General.GetWebversion(false)));
            @__w.Write("\" rel=\"stylesheet\" />\r\n    <link href=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            // This stylesheet is limited to media="print", so its rules apply only when the page
            // is printed and do not affect screen rendering.
            @__w.Write("fullcalendar/fullcalendar.print.css\" rel=\"stylesheet\" media=\"print\" />\r\n    <link href=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("css/select2.css\" rel=\"stylesheet\" type=\"text/css\"/>\r\n    <link href=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("css/tableMultiselect.css\" rel=\"stylesheet\" type=\"text/css\"/>\r\n    <script src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("js/jquery-ui-timepicker-addon.js.aspx?");
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(GARTATRO.General.GetWebversion(false)));
            @__w.Write("\" type=\"text/javascript\"></script>\r\n    <script src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("js/jquery.textarea-expander.js\" type=\"text/javascript\"></script>\r\n    <script src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("js/globalize.js\" type=\"text/javascript\"></script>   \r\n    <script src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("fullcalendar/fullcalendar.js.aspx?");
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(GARTATRO.General.GetWebversion(false)));
            @__w.Write("\" type=\"text/javascript\"></script>\r\n    <script src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("js/JSON2.js\" type=\"text/javascript\" language=\"javascript\"></script>\r\n    <script src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("js/jquery.ui.datepicker-eng.js\" type=\"text/javascript\"></script> \r\n    <script src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("js/jquery.multiselect.js\" type=\"text/javascript\"></script>  \r\n    <script src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("js/jquery.multiselect.filter.js\" type=\"text/javascript\"></script>   \r\n    <script src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("js/select2.js\" type=\"text/javascript\" ></script>\r\n    <script src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("js/jquery.ui.datepicker-variable.js.aspx?");
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(GARTATRO.General.GetWebversion(false)));
            @__w.Write("\" type=\"text/javascript\" ></script>\r\n    <link href=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            // The stylesheet URL carries the flags customheader, aa and agent, followed by
            // webversion. Each flag comes from a single boolean test mapped to "1" or "0", so no
            // other value can occur. For example, an administrator agent with the custom header on
            // gets customheader=1&aa=1&agent=1&webversion= followed by the encoded version.
            @__w.Write("css/helpdesk.master.css.aspx?customheader=");
            // Reads the customheader column from row 0 of the DataTable in Application["hdlook"]
            // through FixDbNull<bool>. The table must have at least one row, otherwise Rows[0]
            // throws. The same row 0 also supplies every colour in the style block below.
            @__w.Write(GARTATRO.Utils.FixDbNull<bool>(((global::System.Data.DataTable)(this.Application["hdlook"])).Rows[0]["customheader"]) ? "1" : "0");
            @__w.Write("&aa=");
            @__w.Write(GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Administration) ? "1" : "0");
            @__w.Write("&agent=");
            @__w.Write(GARTATRO.User.Current().IsAgent() ? "1" : "0");
            @__w.Write("&webversion=");
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(GARTATRO.General.GetWebversion(false)));
            @__w.Write("\" rel=\"stylesheet\" type=\"text/css\"/>\r\n");
            // Renders the helpdeskhead placeholder, child 0 of this container. The content page's
            // head markup therefore lands after all the shared stylesheet links and before the
            // inline style block. For rules of equal specificity, the page's CSS can override the
            // shared stylesheets, and the inline block can in turn override the page's CSS.
            parameterContainer.Controls[0].RenderControl(@__w);
            // The #underactionsbar background follows a fixed order. The Administration role wins
            // and gets white. Otherwise a true customheader uses selectedtabcolor from hdlook.
            // Otherwise the bar is grey with a -1px top margin. An administrator therefore never
            // sees the custom colour, even when customheader is on.
            @__w.Write("\r\n    <style type=\"text/css\">\r\n        #underactionsbar \r\n        {\r\n\t        ");
            if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Administration)) {
                @__w.Write("\r\n\t\t        background-color: #ffffff;\r\n\t        ");
            }
            else if (GARTATRO.Utils.FixDbNull<bool>(((global::System.Data.DataTable)(this.Application["hdlook"])).Rows[0]["customheader"])) {
                @__w.Write("\r\n\t\t\t        background-color:");
                // HtmlEncode is given the raw cell object. Its string form is written into the CSS
                // value, so the column must hold a valid CSS colour for the declaration to take
                // effect in the browser.
                @__w.Write(global::System.Web.HttpUtility.HtmlEncode(((global::System.Data.DataTable)(this.Application["hdlook"])).Rows[0]["selectedtabcolor"]));
                @__w.Write(";\r\n\t\t        ");
            }
            else {
                @__w.Write("\r\n\t\t\t        background-color: #cccccc;\r\n\t\t\t        margin-top: -1px;\r\n\t\t        ");
            }
            @__w.Write("\r\n        }\r\n        #tickettabs a\r\n        {\r\n\t        ");
            // The tab link colour is set only for non-administrators with customheader on. In
            // every other case this rule body stays empty, and the link colour comes from the
            // linked stylesheets.
            if (( !(GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Administration)) 
                        && GARTATRO.Utils.FixDbNull<bool>(((global::System.Data.DataTable)(this.Application["hdlook"])).Rows[0]["customheader"]))) {
                @__w.Write("\r\n\t\t        color:");
                @__w.Write(global::System.Web.HttpUtility.HtmlEncode(((global::System.Data.DataTable)(this.Application["hdlook"])).Rows[0]["tabtext"]));
                @__w.Write("\r\n\t        ");
            }
            @__w.Write("\r\n        }\r\n        #tickettabs div.selectedtab a\r\n        {\r\n\t        ");
            // Uses the same condition as the #tickettabs a rule above, but takes selectedtabtext,
            // so the selected tab's link can be coloured differently from the other tabs.
            if (( !(GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Administration)) 
                        && GARTATRO.Utils.FixDbNull<bool>(((global::System.Data.DataTable)(this.Application["hdlook"])).Rows[0]["customheader"]))) {
                @__w.Write("\r\n\t\t        color:");
                @__w.Write(global::System.Web.HttpUtility.HtmlEncode(((global::System.Data.DataTable)(this.Application["hdlook"])).Rows[0]["selectedtabtext"]));
                @__w.Write("\r\n\t        ");
            }
            @__w.Write("\r\n        }\r\n\r\n        #actionsbarright \r\n        {\r\n\t        ");
            // For non-administrators with a custom header, #actionsbarright takes colorbg when
            // singlebg is true and colorgradient2 when it is false. singlebg goes through
            // bool.Parse, which accepts only True or False in any letter case and throws on
            // anything else, including an empty cell. This is stricter than the FixDbNull read
            // used for customheader.
            if (( !(GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Administration)) 
                        && GARTATRO.Utils.FixDbNull<bool>(((global::System.Data.DataTable)(this.Application["hdlook"])).Rows[0]["customheader"]))) {
                if (bool.Parse(((global::System.Data.DataTable)(this.Application["hdlook"])).Rows[0]["singlebg"].ToString())) {
                    @__w.Write("\r\n\t\t\t        background-color: ");
                    @__w.Write(global::System.Web.HttpUtility.HtmlEncode(((global::System.Data.DataTable)(this.Application["hdlook"])).Rows[0]["colorbg"]));
                    @__w.Write(";\r\n\t\t        ");
                }
                else {
                    @__w.Write("\r\n\t\t\t        background-color: ");
                    @__w.Write(global::System.Web.HttpUtility.HtmlEncode(((global::System.Data.DataTable)(this.Application["hdlook"])).Rows[0]["colorgradient2"]));
                    @__w.Write(";\r\n\t\t        ");
                }
            }
            else {
                // Writes two background-color declarations in a row. The browser keeps the last
                // valid declaration, so #232323 is shown only when selectedtabcolor is empty or is
                // not a valid colour.
                @__w.Write("\r\n\t\t        background-color: #232323;\r\n\t\t        background-color:");
                @__w.Write(global::System.Web.HttpUtility.HtmlEncode(((global::System.Data.DataTable)(this.Application["hdlook"])).Rows[0]["selectedtabcolor"]));
                @__w.Write(";\r\n\t        ");
            }
            // Hands values to client script as globals on window. askforemail and websiteaccess
            // are written through their string form and compared with 'True'. A bool true becomes
            // JavaScript true, and any other text, including False, becomes false.
            @__w.Write("\r\n\t        border-left: 1px solid #B6B6B6; \r\n        }\r\n    </style>\r\n    <script type=\"text/javascript\">\r\n        window.askforemail = \'");
            @__w.Write(askforemail);
            @__w.Write("\' === \'True\';\r\n        window.websiteaccess = \'");
            @__w.Write(websiteaccess);
            @__w.Write("\' === \'True\';\r\n        window.hdticketid = \'");
            // TicketID and the four colour values are HTML-encoded and placed inside single-quoted
            // JavaScript strings. The script therefore always sees them as strings, even when they
            // look numeric.
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(TicketID));
            @__w.Write("\';\r\n        window.selectedtabcolor = \'");
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(hdlook["selectedtabcolor"]));
            @__w.Write("\';\r\n        window.selectedtabtext = \'");
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(hdlook["selectedtabtext"]));
            @__w.Write("\';\r\n        window.tabcolor = \'");
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(hdlook["tabcolor"]));
            @__w.Write("\';\r\n        window.tabtext = \'");
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(hdlook["tabtext"]));
            @__w.Write("\';\r\n        window.currency = \'");
            // The currency symbol comes from the request thread's CurrentCulture, so it follows
            // whatever culture is active during rendering. Under en-US, for example, it is "$".
            @__w.Write(global::System.Web.HttpContext.Current.Server.HtmlEncode(global::System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol));
            @__w.Write("\';\r\n        window.firstDayOfWeek = \'");
            @__w.Write(GARTATRO.User.Current().Firstdayofweek);
            @__w.Write("\';\r\n    </script>\r\n    <script src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            // The script URL carries the same three flags as the stylesheet, in the order
            // customheader, agent, aa, and adds lang and langupdate. customheader here comes from
            // the inherited hdlook member through bool.Parse. The stylesheet instead read it from
            // Application["hdlook"] row 0 through FixDbNull.
            @__w.Write("js/helpdesk.master.js.aspx?customheader=");
            @__w.Write(bool.Parse(hdlook["customheader"].ToString()) ? "1" : "0");
            @__w.Write("&agent=");
            @__w.Write(GARTATRO.User.Current().IsAgent() ? "1" : "0");
            @__w.Write("&aa=");
            @__w.Write(GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Administration) ? "1" : "0");
            @__w.Write("&lang=");
            @__w.Write(GARTATRO.User.Current().Lang);
            @__w.Write("&langupdate=");
            // Application["LanguageUpdate"] must be present, because calling ToString on a missing
            // entry throws NullReferenceException and stops the head render part way through.
            @__w.Write(this.Application["LanguageUpdate"].ToString());
            @__w.Write("&webversion=");
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(GARTATRO.General.GetWebversion(false)));
            @__w.Write("\" type=\"text/javascript\" ></script>\r\n");
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlhdmenubar() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.hdmenubar = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "hdmenubar";
            @__ctrl.Attributes.Add("class", "menubar");
            // With this delegate in place, the div's opening and closing tags come from the
            // control itself and everything between them comes from __Renderhdmenubar.
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__Renderhdmenubar));
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the tab strip as a ul with id tickettabs. It first writes one li for each
        /// opentabs entry that passes four visibility tests, then one li per filter tab, read while
        /// holding the session's tabs lock. For agents it ends with a New Tab link. The ul is
        /// closed at the end of this method, but the menuheader div and the inner div opened at the
        /// start are closed by __RenderContent2 after this div has rendered.
        /// </summary>
        private void @__Renderhdmenubar(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n            <div id=\"menuheader\">\r\n                <div>\r\n                <ul style=\"float:left; ");
            // Without websiteaccess the ul gets a 2px top margin and 12px font. With it, nothing
            // is added to the style. HtmlEncode leaves both of these fixed strings unchanged.
            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(websiteaccess ? "" : "margin-top: 2px; font-size: 12px;"));
            @__w.Write("\" id=\"tickettabs\">\r\n                    <li style=\"width: 2px; float: left;\"></li>\r\n");
            int openedtabs = 0;
            // Each pass copies the i-th key/value pair of opentabs into tab. The key selects the
            // kind of tab. Keys above -1 are open tickets linking to ticket.aspx. -1, -3 and -4
            // link to the calendar, knowledgebase and dashboard pages. Keys below -4 link to
            // NewTicket.aspx. The value is the title shown on the tab.
            for (int i = 0; (i < opentabs.Count); i++) {
                System.Collections.Generic.KeyValuePair<int, string> tab = new System.Collections.Generic.KeyValuePair<int, string>(0, "0");
                if ((i == opentabs.Count)) {
                    global::System.Data.DataTable dt = GARTATRO.DB.ExecuteDataset("SELECT subject FROM htblticket WHERE ticketid=@p1", GARTATRO.DB.NewDBParameter("@p1", TicketID));
                    if ((dt.Rows.Count == 0)) {
                        continue;
                    }
                    tab = new System.Collections.Generic.KeyValuePair<int, string>(TicketID, dt.Rows[0][0].ToString());
                }
                else {
                    tab = new System.Collections.Generic.KeyValuePair<int, string>(System.Linq.Enumerable.ElementAt<System.Collections.Generic.KeyValuePair<int, string>>(opentabs, i).Key, System.Linq.Enumerable.ElementAt<System.Collections.Generic.KeyValuePair<int, string>>(opentabs, i).Value);
                }
                // Keys from -4 upward pass this first test. Keys at -5 or below pass only when
                // they equal TicketID, which must itself be -5 or lower. For example, with
                // new-ticket tabs -5 and -6 open and TicketID -6, only the -6 tab is drawn. With
                // TicketID 12, neither of them is drawn.
                if (((tab.Key >= -4) 
                            || ((TicketID <= -5) 
                            && (TicketID == tab.Key)))) {
                    // Key -1 is drawn only for an agent who also holds Users_Reports. Every other
                    // key passes this test unchanged.
                    if (((tab.Key != -1) 
                                || (GARTATRO.User.Current().IsAgent() 
                                && GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Users_Reports)))) {
                        // Key -4 is hidden from users who hold Administration, so an administrator
                        // never gets the dashboard tab in this strip.
                        if (((tab.Key != -4) 
                                    || !GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Administration))) {
                            @__w.Write("\r\n    <li ");
                            if ((tab.Key == -4)) {
                                @__w.Write("id=\"hddashboardtab\" style=\"position: relative;\"");
                            }
                            @__w.Write(">\r\n    ");
                            openedtabs = (openedtabs + 1);
                            // Key -3 needs hdSettings kbenabled to be true, and in addition either
                            // the user must be an agent or kbagentonly must be false. Both values
                            // go through bool.Parse, so each must read True or False. For example,
                            // kbenabled True with kbagentonly True shows the tab to agents only.
                            if (((tab.Key != -3) 
                                        || (bool.Parse(hdSettings["kbenabled"].ToString()) 
                                        && (GARTATRO.User.Current().IsAgent() || !bool.Parse(hdSettings["kbagentonly"].ToString()))))) {
                                // With websiteaccess, each tab is framed by 3px left and right
                                // image caps. The white-bordered images mark the tab whose key
                                // equals tabid, and the grey ones mark the rest. Ticket tabs, with
                                // keys above -1, get display:none on their caps and body, while
                                // the fixed-page and new-ticket tabs stay visible.
                                if (websiteaccess) {
                                    if ((tab.Key == tabid)) {
                                        @__w.Write("\r\n           <div style=\"margin-left: 4px; ");
                                        if ((tab.Key > -1)) {
                                            @__w.Write("display: none;");
                                        }
                                        @__w.Write("\">\r\n           <img src=\"");
                                        @__w.Write(GARTATRO.General.PathPrefix());
                                        @__w.Write("images/tablw.png\" width=\"3\" height=\"21\" style=\"border-bottom: 1px solid #FFFFFF;\" alt=\"\"/></div>\r\n        ");
                                    }
                                    else {
                                        @__w.Write("\r\n            <div style=\"margin-left: 4px; ");
                                        if ((tab.Key > -1)) {
                                            @__w.Write("display: none;");
                                        }
                                        @__w.Write("\">\r\n            <img src=\"");
                                        @__w.Write(GARTATRO.General.PathPrefix());
                                        @__w.Write("images/tabl.png\" width=\"3\" height=\"21\" style=\"border-bottom: 1px solid #cccccc;\" alt=\"\"/></div>\r\n        ");
                                    }
                                }
                                // This is the tab body div. With websiteaccess its look comes from
                                // background images. Otherwise it comes from the hdlook tabcolor
                                // or selectedtabcolor, with rounded top corners. In both styles
                                // the class selectedtab or notselectedtab follows tab.Key ==
                                // tabid, and that class is what the #tickettabs div.selectedtab a
                                // rule in the head targets.
                                @__w.Write("\r\n\r\n<div \r\n    ");
                                if (websiteaccess) {
                                    if ((tab.Key == tabid)) {
                                        @__w.Write("\r\n            class=\"selectedtab\" style=\"height:18px;background-image:url(");
                                        @__w.Write(GARTATRO.General.PathPrefix());
                                        @__w.Write("images/tabbackw.png);border-bottom:1px solid #FFFFFF;padding:3px 5px 0px 5px; position: relative; ");
                                        if ((tab.Key > -1)) {
                                            @__w.Write("display: none;");
                                        }
                                        @__w.Write("\"\r\n        ");
                                    }
                                    else {
                                        @__w.Write("\r\n            class=\"notselectedtab\" style=\"height:18px;background-image:url(");
                                        @__w.Write(GARTATRO.General.PathPrefix());
                                        @__w.Write("images/tabback.png);border-bottom:1px solid #cccccc;padding:3px 5px 0px 5px; position: relative; ");
                                        if ((tab.Key > -1)) {
                                            @__w.Write("display: none;");
                                        }
                                        @__w.Write("\"\r\n        ");
                                    }
                                }
                                else {
                                    // The non-website style adds a 3px right margin and rounded
                                    // top corners, and the colour comes from hdlook. This markup
                                    // is identical for selected and unselected tabs apart from the
                                    // class and the colour key.
                                    if ((tab.Key == tabid)) {
                                        @__w.Write("\r\n            class=\"selectedtab\" style=\"height:18px;background-color:");
                                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(hdlook["selectedtabcolor"]));
                                        @__w.Write(";padding:2px 7px;position:relative;margin-right: 3px;border-radius: 5px 5px 0 0; ");
                                        if ((tab.Key > -1)) {
                                            @__w.Write("display: none;");
                                        }
                                        @__w.Write("\"\r\n        ");
                                    }
                                    else {
                                        @__w.Write("\r\n            class=\"notselectedtab\" style=\"height:18px;background-color:");
                                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(hdlook["tabcolor"]));
                                        @__w.Write(";padding:2px 7px;position:relative;margin-right: 3px;border-radius: 5px 5px 0 0; ");
                                        if ((tab.Key > -1)) {
                                            @__w.Write("display: none;");
                                        }
                                        @__w.Write("\"\r\n        ");
                                    }
                                }
                                @__w.Write("\r\n>\r\n\r\n");
                                // An open ticket tab links to ticket.aspx with its id as tid.
                                // Every tab except the current one also gets the class
                                // updateabletab. GetTicketTypeIcon, called with the id, supplies
                                // the icon path that follows PathPrefix.
                                if ((tab.Key > -1)) {
                                    @__w.Write("\r\n    <a class=\"opentickettab selecttab ");
                                    @__w.Write(global::System.Web.HttpUtility.HtmlEncode((tab.Key != tabid) ? "updateabletab" : ""));
                                    @__w.Write("\" style=\"cursor: pointer; margin-left: 2px; margin-right: 2px;\" href=\"");
                                    @__w.Write(GARTATRO.General.PathPrefix());
                                    @__w.Write("helpdesk/ticket.aspx?tid=");
                                    @__w.Write(tab.Key);
                                    @__w.Write("\" title=\"");
                                    @__w.Write(global::System.Web.HttpUtility.HtmlEncode(tab.Value));
                                    @__w.Write("\">\r\n        <img align=\"absbottom\" alt=\"\" src=\"");
                                    @__w.Write(GARTATRO.General.PathPrefix());
                                    @__w.Write(GARTATRO.WS.HelpdeskActions.GetTicketTypeIcon(tab.Key));
                                    @__w.Write("\" width=\"16\" height=\"16\"/>&nbsp;#");
                                    @__w.Write(tab.Key);
                                    @__w.Write(": ");
                                    // Titles longer than 20 characters are cut to their first 17
                                    // characters plus three dots, so the label never exceeds 20
                                    // characters. A 25-character subject shows 17 characters and
                                    // "...", while a subject of exactly 20 characters is shown
                                    // whole. The full title remains in the title attribute for
                                    // hover.
                                    @__w.Write(global::System.Web.HttpUtility.HtmlEncode(((tab.Value.Length > 20) 
                                                    ? (tab.Value.Substring(0, 17) + "...") : tab.Value)));
                                    @__w.Write(" \r\n    </a>\r\n");
                                }
                                else if ((tab.Key == -1)) {
                                    // Each fixed page link carries a 16px icon and the Tr.Do
                                    // result for its label, which is HTML-encoded before it is
                                    // written.
                                    @__w.Write("\r\n        <a class=\"selecttab\" style=\"cursor: pointer; margin-left: 2px; margin-right: 2px;\" href=\"");
                                    @__w.Write(GARTATRO.General.PathPrefix());
                                    @__w.Write("Calendar/Default.aspx\">\r\n            <img align=\"absbottom\" alt=\"\" src=\"");
                                    @__w.Write(GARTATRO.General.PathPrefix());
                                    @__w.Write("images/cal.png\" width=\"16\" height=\"16\"/>&nbsp;");
                                    @__w.Write(global::System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Calendar")));
                                    @__w.Write("\r\n        </a> \r\n");
                                }
                                else if ((tab.Key == -2)) {
                                }
                                else if ((tab.Key == -3)) {
                                    @__w.Write("\r\n            <a class=\"selecttab\" style=\"cursor: pointer; margin-left: 2px; margin-right: 2px;\" href=\"");
                                    @__w.Write(GARTATRO.General.PathPrefix());
                                    @__w.Write("Knowledgebase/\">\r\n                <img align=\"absbottom\" alt=\"\" src=\"");
                                    @__w.Write(GARTATRO.General.PathPrefix());
                                    @__w.Write("images/cards-stack.png\" width=\"16\" height=\"16\"/>&nbsp;");
                                    @__w.Write(global::System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Knowledgebase")));
                                    @__w.Write("\r\n            </a>\r\n");
                                }
                                else if ((tab.Key == -4)) {
                                    @__w.Write("\r\n    <a class=\"selecttab\" style=\"cursor: pointer; margin-left: 2px; margin-right: 2px;\" href=\"");
                                    @__w.Write(GARTATRO.General.PathPrefix());
                                    @__w.Write("helpdesk/default.aspx\">\r\n        <img align=\"absbottom\" alt=\"\" src=\"");
                                    @__w.Write(GARTATRO.General.PathPrefix());
                                    @__w.Write("images/widget.png\" width=\"16\" height=\"16\"/>&nbsp;");
                                    @__w.Write(global::System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Dashboard")));
                                    @__w.Write("\r\n    </a> \r\n");
                                }
                                else if ((tab.Key < -4)) {
                                    // Keys below -4 link back to NewTicket.aspx with the same
                                    // negative key as tid, so each open new-ticket form keeps its
                                    // own tab. Tab -5, for example, links to
                                    // NewTicket.aspx?tid=-5.
                                    @__w.Write("\r\n    <a class=\"selecttab\" style=\"cursor: pointer; margin-left: 2px; margin-right: 2px;\" href=\"");
                                    @__w.Write(GARTATRO.General.PathPrefix());
                                    @__w.Write("helpdesk/NewTicket.aspx?tid=");
                                    @__w.Write(global::System.Web.HttpUtility.HtmlEncode(tab.Key));
                                    @__w.Write("\">\r\n        <img align=\"absbottom\" alt=\"\" src=\"");
                                    @__w.Write(GARTATRO.General.PathPrefix());
                                    @__w.Write("images/startnew16.png\" width=\"16\" height=\"16\"/>&nbsp;");
                                    @__w.Write(global::System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("New Ticket")));
                                    @__w.Write("\r\n    </a>\r\n");
                                }
                                // Close links are added for every key except -1 through -4, which
                                // means open tickets, new-ticket tabs and key 0. Only key 0 gets
                                // the id newtickettabclose, so client script can find that one
                                // close link by id.
                                if ((((tab.Key != -1) 
                                            && (tab.Key != -2)) 
                                            && ((tab.Key != -3) 
                                            && (tab.Key != -4)))) {
                                    // The current tab closes by navigating to Tickets.aspx, with c
                                    // set to its key and fid set to element 1 of the int array in
                                    // Session["prevtabs"]. That array must exist and hold at least
                                    // two elements, otherwise the cast or the index throws.
                                    if ((tab.Key == tabid)) {
                                        @__w.Write("\r\n        <a ");
                                        if ((tab.Key == 0)) {
                                            @__w.Write("id=\"newtickettabclose\"");
                                        }
                                        @__w.Write(" class=\"closingtab\" rel=\"close tab\" href=\"");
                                        @__w.Write(GARTATRO.General.PathPrefix());
                                        @__w.Write("helpdesk/Tickets.aspx?c=");
                                        @__w.Write(tab.Key);
                                        @__w.Write("&fid=");
                                        @__w.Write(((int[])(this.Session["prevtabs"]))[1]);
                                        @__w.Write("\"><img src=\"");
                                        @__w.Write(GARTATRO.General.PathPrefix());
                                        @__w.Write("images/close.png\" width=\"10\" height=\"10\" border=\"0\" style=\"padding-left: 4px;\" alt=\"\"/></a>\r\n    ");
                                    }
                                    else {
                                        // Tabs other than the current one get href "#" and carry
                                        // their key in data-id. Following the link itself causes
                                        // no server request, so the close action for these tabs
                                        // has to be handled by client code. Key 0 again gets
                                        // newtickettabclose instead of the closetab class.
                                        @__w.Write("\r\n        <a ");
                                        if ((tab.Key == 0)) {
                                            @__w.Write("id=\"newtickettabclose\"");
                                        }
                                        else {
                                            @__w.Write("class=\"closetab\"");
                                        }
                                        @__w.Write(" rel=\"close tab\" href=\"#\" data-id=\"");
                                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(tab.Key));
                                        @__w.Write("\"><img src=\"");
                                        @__w.Write(GARTATRO.General.PathPrefix());
                                        @__w.Write("images/close.png\" width=\"10\" height=\"10\" border=\"0\" style=\"padding-left: 4px;\" alt=\"\"/></a>\r\n    ");
                                    }
                                }
                                @__w.Write("\r\n</div>\r\n\r\n    ");
                                // The right cap mirrors the left one with the tabrw and tabr
                                // images, but it has no left margin. It also hides ticket tabs
                                // with display:none in the same way.
                                if (websiteaccess) {
                                    if ((tab.Key == tabid)) {
                                        @__w.Write("\r\n            <div style=\"");
                                        if ((tab.Key > -1)) {
                                            @__w.Write("display: none;");
                                        }
                                        @__w.Write("\">\r\n            <img src=\"");
                                        @__w.Write(GARTATRO.General.PathPrefix());
                                        @__w.Write("images/tabrw.png\" style=\"border-bottom: 1px solid #FFFFFF;\" width=\"3\" height=\"21\" alt=\"\"/></div>\r\n        ");
                                    }
                                    else {
                                        @__w.Write("\r\n            <div style=\"");
                                        if ((tab.Key > -1)) {
                                            @__w.Write("display: none;");
                                        }
                                        @__w.Write("\">\r\n            <img src=\"");
                                        @__w.Write(GARTATRO.General.PathPrefix());
                                        @__w.Write("images/tabr.png\" style=\"border-bottom: 1px solid #cccccc;\" width=\"3\" height=\"21\" alt=\"\"/></div>\r\n        ");
                                    }
                                }
                                @__w.Write("\r\n    </li>\r\n    ");
                            }
                        }
                    }
                }
            }
            // Filter tabs are read while holding the TabsLock object of this session's entry in
            // the CurrentWebUsers cache dictionary. Any other code that locks the same object
            // waits until the loop ends. The lookup by SessionID happens before the try block, so
            // a session missing from that dictionary throws KeyNotFoundException before any lock
            // is taken.
            bool @__lockTaken = false;
            object @__lock = ((System.Collections.Generic.Dictionary<string, GARTATRO.WebUser>)(GARTATRO.Controllers.CacheController.GetFromCache(GARTATRO.Enums.CacheItem.CurrentWebUsers)))[this.Session.SessionID].TabsLock;
            try {
                // Monitor.Enter with the ref flag sets __lockTaken only once the lock is actually
                // held. The finally block calls Exit only in that case. If Enter itself fails, no
                // Exit is attempted on a lock that was never taken.
                System.Threading.Monitor.Enter(@__lock, ref @__lockTaken);
                // Iterates a SortedDictionary copy of filtertabs, so the tabs appear in ascending
                // key order whatever order the source used. The copy is made inside the try block,
                // after the lock is taken. With keys 7, 2 and 5, for example, the tabs render as
                // 2, 5, 7.
                foreach (System.Collections.Generic.KeyValuePair<int, System.Data.DataRow> filtertab in new System.Collections.Generic.SortedDictionary<int, System.Data.DataRow>(filtertabs)) {
                    // Each filter li carries its key in data-fid and the class filtertab. This is
                    // how these items differ from the ticket-tab items written earlier in the same
                    // ul.
                    @__w.Write("\r\n   <li data-fid=\"");
                    @__w.Write(filtertab.Key);
                    @__w.Write("\" class=\"filtertab\">");
                    openedtabs = (openedtabs + 1);
                    // Caps and body styles follow the same rules as the ticket tabs, but here
                    // filterid == filtertab.Key marks the selected tab. Unlike ticket tabs, filter
                    // tabs are never written with display:none.
                    if (websiteaccess) {
                        if ((filterid == filtertab.Key)) {
                            @__w.Write("\r\n           <div style=\"margin-left: 4px;\">\r\n           <img src=\"");
                            @__w.Write(GARTATRO.General.PathPrefix());
                            @__w.Write("images/tablw.png\" width=\"3\" height=\"21\" style=\"border-bottom: 1px solid #FFFFFF;\" alt=\"\"/></div>\r\n        ");
                        }
                        else {
                            @__w.Write("\r\n            <div style=\"margin-left: 4px;\">\r\n            <img src=\"");
                            @__w.Write(GARTATRO.General.PathPrefix());
                            @__w.Write("images/tabl.png\" width=\"3\" height=\"21\" style=\"border-bottom: 1px solid #cccccc;\" alt=\"\"/></div>\r\n        ");
                        }
                    }
                    @__w.Write("\r\n    <div \r\n        ");
                    if (websiteaccess) {
                        if ((filterid == filtertab.Key)) {
                            @__w.Write("\r\n                class=\"selectedtab\" style=\"background-image:url(");
                            @__w.Write(GARTATRO.General.PathPrefix());
                            @__w.Write("images/tabbackw.png);border-bottom:1px solid #FFFFFF;padding:3px 5px 0px 5px; position: relative;\"\r\n            ");
                        }
                        else {
                            @__w.Write("\r\n                class=\"notselectedtab\" style=\"background-image:url(");
                            @__w.Write(GARTATRO.General.PathPrefix());
                            @__w.Write("images/tabback.png);border-bottom:1px solid #cccccc;padding:3px 5px 0px 5px; position: relative;\"\r\n            ");
                        }
                    }
                    else if ((filterid == filtertab.Key)) {
                        @__w.Write("\r\n                class=\"selectedtab\" style=\"background-color:");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(hdlook["selectedtabcolor"]));
                        @__w.Write(";padding:2px 7px;position:relative;margin-right: 3px;border-radius: 5px 5px 0 0;\"\r\n            ");
                    }
                    else {
                        @__w.Write("\r\n                class=\"notselectedtab\" style=\"background-color:");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(hdlook["tabcolor"]));
                        @__w.Write(";padding:2px 7px;position:relative;margin-right: 3px;border-radius: 5px 5px 0 0;\"\r\n            ");
                    }
                    // Each filter tab links to Tickets.aspx with its key as fid. The anchor id is
                    // filtertab plus the key, so the tab with key 4 gets id filtertab4.
                    @__w.Write("\r\n    >\r\n" +
                            "    <a class=\"selecttab\" style=\"cursor: pointer; margin-left: 2px; margin-right: 2" +
                            "px;\" href=\"");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("helpdesk/Tickets.aspx?fid=");
                    @__w.Write(filtertab.Key);
                    @__w.Write("\" title=\"");
                    // Non-agents always see the Tr.Do result for "My tickets" as the hover title.
                    // Agents see the row's own title column.
                    @__w.Write(global::System.Web.HttpUtility.HtmlEncode(!GARTATRO.User.Current().IsAgent() ? GARTATRO.Tr.Do("My tickets") : filtertab.Value["title"]));
                    @__w.Write("\" id=\"filtertab");
                    @__w.Write(filtertab.Key);
                    @__w.Write("\">\r\n        <img width=\"16\" height=\"16\" align=\"absbottom\" alt=\"\" src=\"");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("images/");
                    // Non-agents always get layers-stack.png. For agents, a non-empty filterid
                    // column greater than 0 gives book-open-bookmark.png, and anything else gives
                    // bookmark.png. For example, filterid "4" gives the open book, while "" or "0"
                    // gives the plain bookmark. The empty check runs first, so an empty cell never
                    // reaches int.Parse, but non-numeric text does and throws.
                    @__w.Write(!GARTATRO.User.Current().IsAgent() ? "layers-stack.png" : (((filtertab.Value["filterid"].ToString() != "") 
                                        && (int.Parse(filtertab.Value["filterid"].ToString()) > 0)) ? "book-open-bookmark.png" : "bookmark.png"));
                    @__w.Write("\"/>&nbsp;");
                    // The label is the Tr.Do result for "New tab" when the title column reads "0".
                    // Otherwise the title follows the same rule as the hover title. When
                    // filtercache has an entry under the key's string form, a span with the count
                    // in parentheses is appended. For key 3 with filtercache["3"] = 12, the label
                    // ends in a span reading (12). Only the title and the count are HTML-encoded,
                    // not the span markup.
                    @__w.Write(global::System.Web.HttpUtility.HtmlEncode((filtertab.Value["title"].ToString() == "0") ? GARTATRO.Tr.Do("New tab") : (!GARTATRO.User.Current().IsAgent() ? GARTATRO.Tr.Do("My tickets") : filtertab.Value["title"])) + (filtercache.ContainsKey(filtertab.Key.ToString()) ? (" <span class=\"otherfilteramount\"> (" + global::System.Web.HttpUtility.HtmlEncode(filtercache[filtertab.Key.ToString()])) + ")</span>" : ""));
                    @__w.Write("</a>\r\n\r\n    ");
                    // Close buttons appear only for agents who have more than one filter tab, so
                    // the last remaining filter tab can never be closed from this strip.
                    // Non-agents get no close buttons at all.
                    if (((filterid == filtertab.Key) 
                                && (GARTATRO.User.Current().IsAgent() && (filtertabs.Count > 1)))) {
                        // The selected tab's close link passes element 0 of prevtabs as fid, or 0
                        // when that element is the tab being closed. With prevtabs[0] = 3, closing
                        // tab 5 gives fid=3 and closing tab 3 gives fid=0, so the link never
                        // points back at the tab it removes.
                        int lastfilterid = ((int[])(this.Session["prevtabs"]))[0];
                        @__w.Write("\r\n      <a href=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("helpdesk/Tickets.aspx?cl=");
                        @__w.Write(filtertab.Key);
                        @__w.Write("&fid=");
                        @__w.Write((lastfilterid == filtertab.Key) ? 0 : lastfilterid);
                        @__w.Write("\" class=\"closingtab\"><img src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/close.png\" width=\"10\" height=\"10\" border=\"0\" style=\"padding-left: 4px;\" alt=" +
                                "\"\"/></a>\r\n    ");
                    }
                    else if ((GARTATRO.User.Current().IsAgent() && (filtertabs.Count > 1))) {
                        // Unselected filter tabs close through a "#" link with the key in data-id
                        // and the class closefiltertab. This class differs from closetab, so
                        // client code can tell filter tabs apart from ticket tabs.
                        @__w.Write("\r\n      <a class=\"closefiltertab\" rel=\"close tab\" href=\"#\" data-id=\"");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(filtertab.Key));
                        @__w.Write("\"><img src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/close.png\" width=\"10\" height=\"10\" border=\"0\" style=\"padding-left: 4px;\" alt=" +
                                "\"\"/></a>\r\n    ");
                    }
                    @__w.Write("\r\n    </div>\r\n\r\n    ");
                    if (websiteaccess) {
                        if ((filterid == filtertab.Key)) {
                            @__w.Write("\r\n            <div>\r\n            <img src=\"");
                            @__w.Write(GARTATRO.General.PathPrefix());
                            @__w.Write("images/tabrw.png\" style=\"border-bottom: 1px solid #FFFFFF;\" width=\"3\" height=\"21\" alt=\"\"/></div>\r\n        ");
                        }
                        else {
                            @__w.Write("\r\n            <div>\r\n            <img src=\"");
                            @__w.Write(GARTATRO.General.PathPrefix());
                            @__w.Write("images/tabr.png\" style=\"border-bottom: 1px solid #cccccc;\" width=\"3\" height=\"21\" alt=\"\"/></div>\r\n        ");
                        }
                    }
                    @__w.Write("\r\n    </li>  \r\n");
                }
            }
            finally {
                // The lock is released only when it was taken. An exception thrown while writing
                // any tab still passes through here, so the session's TabsLock is never left held
                // after this method exits.
                if (@__lockTaken) {
                    System.Threading.Monitor.Exit(@__lock);
                }
            }
            // Only agents get the final item, a link to Tickets.aspx?newtab=1. Non-agents
            // therefore cannot open additional filter tabs from the strip.
            if (GARTATRO.User.Current().IsAgent()) {
                @__w.Write("\r\n        <li style=\"text-shadow: none;\"><a href=\"");
                @__w.Write(GARTATRO.General.PathPrefix());
                @__w.Write("helpdesk/Tickets.aspx?newtab=1\" style=\"float: left; height: 16px; margin-left: 5px; padding: 1px 6px 3px;\" title=\"");
                @__w.Write(GARTATRO.Tr.Do("New Tab"));
                @__w.Write("\"><img width=\"10\" height=\"10\" align=\"absbottom\" alt=\"\" src=\"");
                @__w.Write(GARTATRO.General.PathPrefix());
                @__w.Write("images/plus.png\" align=\"absbottom\" style=\"float: left; padding-top: 5px;\"/><span style=\"flo" +
                        "at: left; margin-left: 3px; padding-top: 3px; font-size: 11px;\">");
                @__w.Write(GARTATRO.Tr.Do("New Tab"));
                @__w.Write("</span></a></li>\r\n   ");
            }
            // Closes only the ul. The two divs opened together with it at the start of this method
            // are closed by __RenderContent2 right after it renders this control.
            @__w.Write("\r\n</ul>\r\n         ");
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.ContentPlaceHolder @__BuildControlhelpdeskcontent() {
            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.ContentPlaceHolder();
            this.helpdeskcontent = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "helpdeskcontent";
            if ((this.ContentTemplates != null)) {
                this.__Template_helpdeskcontent = ((global::System.Web.UI.ITemplate)(this.ContentTemplates["helpdeskcontent"]));
            }
            if ((this.__Template_helpdeskcontent != null)) {
                this.InstantiateInContentPlaceHolder(@__ctrl, this.__Template_helpdeskcontent);
            }
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent2(global::System.Web.UI.Control @__ctrl) {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl1;
            @__ctrl1 = this.@__BuildControlhdmenubar();
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            global::System.Web.UI.WebControls.ContentPlaceHolder @__ctrl2;
            @__ctrl2 = this.@__BuildControlhelpdeskcontent();
            @__parser.AddParsedSubObject(@__ctrl2);
            // Once this delegate is set, the two children render only where __RenderContent2
            // explicitly calls RenderControl on them, inside the top bar and inside hdcontent.
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__RenderContent2));
        }
        
        /// <summary>
        /// Writes the page body around the two children. First comes the top bar with the tab strip
        /// and the fastactionsbar. Then, when tabid is above -4 or filterid is above -99999, comes
        /// the hdMenuLeft sidebar. After that the content placeholder is written inside hdcontent,
        /// and for non-administrator agents a hidden panel of last viewed tickets follows. tabid
        /// and filterid pick the view, and roles and settings pick the buttons and menu entries.
        /// </summary>
        private void @__RenderContent2(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n    <!--   START TOP BAR    -->\r\n    <form></form>\r\n" +
                    "            ");
            // Renders the hdmenubar div, child 0. The two closing divs written right after it end
            // the menuheader div and the inner div that __Renderhdmenubar opened.
            parameterContainer.Controls[0].RenderControl(@__w);
            @__w.Write("\r\n            <div class=\"clearall\"></div>\r\n        </div>\r\n    </div> \r\n    <div id" +
                    "=\"fastactionsbar\">\r\n        ");
            // clientclose is filled by TryParse, so text other than True or False leaves it false
            // instead of throwing. hdSettings["clientclose"] itself must not be null, because
            // calling ToString on null throws.
            bool clientclose;
            bool.TryParse(hdSettings["clientclose"].ToString(), out clientclose);
            @__w.Write("\r\n        <div id=\"underactionsbar\">&nbsp;</div>\r\n        <div style=\"widt" +
                    "h: 197px;display: inline-block; vertical-align: top;\">\r\n            ");
            // The first button slot picks one of three buttons, in this order. New event appears
            // for tabid -1 with Calendar_Edit. New article appears for tabid -3 with
            // Knowledgebase_Edit and at least one true value in Session["kbcategories"]. Otherwise
            // New ticket appears when tabid is above -4 or filterid is above -99999. Both earlier
            // choices also require IsAgent.
            if (((tabid == -1) 
                        && (GARTATRO.User.Current().IsAgent() && GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Calendar_Edit)))) {
                @__w.Write("\r\n                <a href=\"#\" class=\"btn\" id=\"addschedule\"><img src=\"");
                @__w.Write(GARTATRO.General.PathPrefix());
                @__w.Write("images/cal_add.png\" width=\"16\" height=\"16\" align=\"absbottom\" alt=\"\"/>&nbsp;");
                @__w.Write(GARTATRO.Strings.CamelCase(GARTATRO.Tr.Do("New event")));
                @__w.Write("</a> \r\n            ");
            }
            else if ((((tabid == -3) 
                        && (GARTATRO.User.Current().IsAgent() && GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Knowledgebase_Edit))) 
                        && ((System.Collections.Generic.Dictionary<int, bool>)(this.Session["kbcategories"])).ContainsValue(true))) {
                @__w.Write("\r\n                <a href=\"#\" class=\"btn\" id=\"addknowledge\" style=\"margin-left: 10px\"><im" +
                        "g src=\"");
                @__w.Write(GARTATRO.General.PathPrefix());
                @__w.Write("images/card--plus.png\" width=\"16\" height=\"16\" align=\"absbottom\" alt=\"" +
                        "\"/>&nbsp;");
                @__w.Write(GARTATRO.Strings.CamelCase(GARTATRO.Tr.Do("New article")));
                @__w.Write("</a> \r\n            ");
            }
            else if (((tabid > -4) 
                        || (filterid > -99999))) {
                @__w.Write("\r\n                <a style=\"margin-left: 10px;\" href=\"");
                @__w.Write(GARTATRO.General.PathPrefix());
                @__w.Write("helpdesk/NewTicket.aspx?tid=");
                // The New ticket link's tid comes from the newticket entry of the user's
                // SessionObjects dictionary, unboxed with an int cast. A missing key throws
                // KeyNotFoundException, and a stored value that is not a boxed int throws
                // InvalidCastException.
                @__w.Write((int)((System.Collections.Generic.Dictionary<string, object>)(GARTATRO.User.Current().SessionObjects))["newticket"]);
                @__w.Write("\" class=\"btn\"><img src=\"");
                @__w.Write(GARTATRO.General.PathPrefix());
                @__w.Write("images/startnew16.png\" width=\"16\" height=\"16\" align=\"absbottom\" alt=\"" +
                        "\"/>&nbsp;");
                @__w.Write(GARTATRO.Strings.CamelCase(GARTATRO.Tr.Do("New ticket")));
                @__w.Write("</a>\r\n            ");
            }
            // Go to ticket appears for a positive tabid, or whenever filterid is above -99999. Tab
            // 0 and the fixed negative pages therefore get this button only when filterid also
            // passes.
            if (((tabid > 0) 
                        || (filterid > -99999))) {
                @__w.Write("\r\n                <a id=\"gototicket\" style=\"margin-left: 5px;\" href=\"#\" class=\"btn\" title=\"");
                @__w.Write(GARTATRO.Tr.Do("Go to ticket"));
                @__w.Write("\"><img src=\"");
                @__w.Write(GARTATRO.General.PathPrefix());
                @__w.Write("images/layout--arrow.png\" width=\"16\" height=\"16\" align=\"absbottom\" alt=\"" +
                        "\"/></a>\r\n            ");
            }
            @__w.Write("\r\n        </div>\r\n        ");
            if (((tabid > -4) 
                        || (filterid > -9999))) {
                @__w.Write("\r\n            <div style=\"display: inline-block\">\r\n                <span style=" +
                        "\"height: 25px; border-left: solid 1px #b6b6b6;\"></span>\r\n            </div>" +
                        " \r\n        ");
            }
            // This is the list branch. filterid above -99999, or tabid -2, renders the bulk
            // Actions menu for agents with Helpdesk_Change, then the filter selector or the
            // summary area, then the paging links and, for filter lists, the sort controls.
            // Failing that, any tabid of 0 or more takes the single-ticket branch below.
            if (((filterid > -99999) 
                        || (tabid == -2))) {
                if ((GARTATRO.User.Current().IsAgent() && GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Helpdesk_Change))) {
                    // WriteUTF8ResourceString writes a slice of the string resource set in
                    // FrameworkInitialize, taking an offset and a length. The dynamic values
                    // around each such call are written separately, so the static markup and the
                    // written tags together form the menu.
                    this.WriteUTF8ResourceString(@__w, 35283, 384, true);
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("images/lightning.png\" width=\"16\" height=\"16\"/> ");
                    @__w.Write(GARTATRO.Tr.Do("Actions"));
                    @__w.Write("&nbsp;&#x25BE;\r\n                            <ul id=\"ticketactionslist\">\r\n                        " +
                            "        ");
                    // The Change submenu appears when any of its entries could appear. That means
                    // clientclose, isleader, or one of the OldTicket, Priority or Type roles. The
                    // team and SLA entries inside it also accept isleader, so a leader without
                    // those three roles still gets the submenu.
                    if ((clientclose 
                                || (isleader 
                                || (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Helpdesk_OldTicket) 
                                || (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Helpdesk_Priority) 
                                || GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Helpdesk_Type)))))) {
                        @__w.Write("\r\n                                    <li class=\"arrowmenu\" id=\"ticketchanges\" style=\"pos" +
                                "ition: relative;\">\r\n                                        <img align=\"absbottom\" al" +
                                "t=\"\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/page_edit.png\" width=\"16\" height=\"16\"/>\r\n                       " +
                                "                 <span style=\"color: black;\">");
                        @__w.Write(GARTATRO.Tr.Do("Change"));
                        @__w.Write("</span>\r\n                                        <img alt=\"\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        this.WriteUTF8ResourceString(@__w, 35667, 359, true);
                        // Change state is offered when clientclose is true or when the user holds
                        // Helpdesk_OldTicket. A user with only the Priority role sees the Change
                        // submenu without this entry.
                        if ((clientclose 
                                    || GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Helpdesk_OldTicket))) {
                            @__w.Write("\r\n                                                    <li class=\"arrowmenu\" id=\"close" +
                                    "tickets\" style=\"position: relative;\">\r\n                                        " +
                                    "                <img align=\"absbottom\" alt=\"\" src=\"");
                            @__w.Write(GARTATRO.General.PathPrefix());
                            @__w.Write("images/Performanceinfo.png\" width=\"16\" height=\"16\"/>\r\n              " +
                                    "                                          <span style=\"color: black;\">" +
                                    "");
                            @__w.Write(GARTATRO.Tr.Do("Change state"));
                            @__w.Write("</span>\r\n                                                        <img alt=\"\" src=" +
                                    "\"");
                            @__w.Write(GARTATRO.General.PathPrefix());
                            this.WriteUTF8ResourceString(@__w, 36026, 407, true);
                            // States are listed in the order of ticketstates.Values. A state is
                            // offered when the user is an agent holding Helpdesk_OldTicket, when
                            // clientclose is true, or when its ReplacementID is 0. With
                            // clientclose false and no such role, only states whose ReplacementID
                            // is 0 appear.
                            foreach (GARTATRO.Models.State state in ticketstates.Values) {
                                if (( ((GARTATRO.User.Current().IsAgent() 
                                                && ( !(GARTATRO.User.Current().IsAgent()) 
                                                    || GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Helpdesk_OldTicket)))) 
                                            || (clientclose 
                                            || (state.ReplacementID == 0)))) {
                                    @__w.Write("\r\n                                                                    <li style=\"white-sp" +
                                            "ace: nowrap; text-align: left; text-shadow: none; padding: 3px 2px;\" cla" +
                                            "ss=\"closeticketsli\" data-id=\"");
                                    // Each state li carries the StateID in data-id and the class
                                    // closeticketsli. The span's inline style comes from
                                    // GetTicketStateStyle for that id, and the visible name comes
                                    // from GetNameTranslation in the user's Lang.
                                    @__w.Write(global::System.Web.HttpUtility.HtmlEncode(state.StateID));
                                    @__w.Write("\"><span class=\"ticketstate\" style=\"");
                                    @__w.Write(GARTATRO.WS.HelpdeskActions.GetTicketStateStyle(state.StateID.ToString()));
                                    @__w.Write("\">");
                                    @__w.Write(global::System.Web.HttpUtility.HtmlEncode(state.GetNameTranslation(GARTATRO.User.Current().Lang)));
                                    @__w.Write("</span></li>\r\n                                                                ");
                                }
                            }
                            @__w.Write("\r\n                                                            </ul>\r\n            " +
                                    "                                            </div>\r\n                                 " +
                                    "               </li>\r\n                                                ");
                        }
                        // Change priority and Change type depend only on their own roles here. In
                        // the single-ticket menu the same entries also require an agent and
                        // isclosed.
                        if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Helpdesk_Priority)) {
                            @__w.Write("\r\n                                                    <li id=\"changepriorities\"><ima" +
                                    "g align=\"absbottom\" alt=\"\" src=\"");
                            @__w.Write(GARTATRO.General.PathPrefix());
                            @__w.Write("images/bar.png\" width=\"16\" height=\"16\"/><span>");
                            @__w.Write(GARTATRO.Tr.Do("Change priority"));
                            @__w.Write("</span></li>\r\n                                                ");
                        }
                        if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Helpdesk_Type)) {
                            @__w.Write("\r\n                                                    <li id=\"changetypes\"><img align=" +
                                    "\"absbottom\" alt=\"\" src=\"");
                            @__w.Write(GARTATRO.General.PathPrefix());
                            @__w.Write("images/160.png\" width=\"16\" height=\"16\"/><span>");
                            @__w.Write(GARTATRO.Tr.Do("Change type"));
                            @__w.Write("</span></li>\r\n                                                ");
                        }
                        // Change team accepts isleader as an alternative to Helpdesk_Team. Its
                        // nested list and closing tags are written in the same literal.
                        if ((isleader 
                                    || GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Helpdesk_Team))) {
                            @__w.Write("\r\n                                                    <li class=\"arrowmenu\" id=\"change" +
                                    "teams\" style=\"position: relative;\">\r\n                                        " +
                                    "                <img align=\"absbottom\" alt=\"\" src=\"");
                            @__w.Write(GARTATRO.General.PathPrefix());
                            @__w.Write("images/groups.png\" width=\"16\" height=\"16\"/>\r\n                       " +
                                    "                                 <span style=\"color: black;\">");
                            @__w.Write(GARTATRO.Tr.Do("Change team"));
                            @__w.Write("</span>\r\n                                                    </li>\r\n                   " +
                                    "                             ");
                        }
                        // The SLA submenu accepts isleader or Helpdesk_Set_SLA. It offers Set time
                        // left, Make custom SLA and Remove SLA, and each item is identified by its
                        // id: addcustomsla and removesla for the last two.
                        if ((isleader 
                                    || GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Helpdesk_Set_SLA))) {
                            @__w.Write("\r\n                                                    <li class=\"arrowmenu\" id=\"adjustS" +
                                    "LAs\" style=\"position: relative;\">\r\n                                                        <img align=\"absbottom\" src=\"");
                            @__w.Write(GARTATRO.General.PathPrefix());
                            @__w.Write("images/alarm-clock-select-remain.png\" alt=\"\" width=\"16\" height=\"16\"/>" +
                                    "\r\n                                                        <span style=\"color:" +
                                    " black;\">");
                            @__w.Write(GARTATRO.Tr.Do("Change SLA"));
                            @__w.Write("</span>\r\n                                                        <img alt=\"\" src=" +
                                    "\"");
                            @__w.Write(GARTATRO.General.PathPrefix());
                            this.WriteUTF8ResourceString(@__w, 36433, 507, true);
                            @__w.Write(GARTATRO.General.PathPrefix());
                            @__w.Write("images/alarm-clock-select.png\" alt=\"\" width=\"16\" height=\"16\"/><span>");
                            @__w.Write(GARTATRO.Tr.Do("Set time left"));
                            @__w.Write("</span></li>\r\n                                                                <li style" +
                                    "=\" white-space: nowrap; text-align: left;\" id=\"addcustomsla\"><img align" +
                                    "=\"absbottom\" src=\"");
                            @__w.Write(GARTATRO.General.PathPrefix());
                            @__w.Write("images/alarm-clock--pencil.png\" alt=\"\" width=\"16\" height=\"16\"/><sp" +
                                    "an>");
                            @__w.Write(GARTATRO.Tr.Do("Make custom SLA"));
                            @__w.Write("</span></li>\r\n                                                                <li s" +
                                    "tyle=\"white-space: nowrap; text-align: left;\" id=\"removesla\"><img align" +
                                    "=\"absbottom\" src=\"");
                            @__w.Write(GARTATRO.General.PathPrefix());
                            @__w.Write("images/alarm-clock--minus.png\" alt=\"\" width=\"16\" height=\"16\"/><s" +
                                    "pan>");
                            @__w.Write(GARTATRO.Tr.Do("Remove SLA"));
                            @__w.Write("</span></li>\r\n                                                            </ul>\r\n" +
                                    "                                                        </div>\r\n            " +
                                    "                                        </li>\r\n                            " +
                                    "                    ");
                        }
                        // Closes the Change submenu's inner list, its wrapper div and its li.
                        // These tags match the opening markup written when the Change condition
                        // passed, so they belong inside that same branch.
                        @__w.Write("\r\n                                            </ul>\r\n                           " +
                                "             </div>\r\n                                    </li>\r\n             " +
                                "                   ");
                    }
                    // Merge tickets needs both the allowmerging setting, read through bool.Parse,
                    // and the Helpdesk_Merge role. A malformed allowmerging value throws before
                    // the menu is finished.
                    if ((bool.Parse(hdSettings["allowmerging"].ToString()) 
                                && GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Helpdesk_Merge))) {
                        @__w.Write("\r\n                                    <li id=\"mergetickets\"><img align=\"absbottom\" alt=" +
                                "\"\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/arrow-merge.png\" width=\"16\" height=\"16\"/><span>");
                        @__w.Write(GARTATRO.Tr.Do("Merge tickets"));
                        @__w.Write("</span></li>\r\n                                ");
                    }
                    // The Agents submenu appears with Helpdesk_Assigned or Helpdesk_Subscribers.
                    // Inside it, Assign to me needs Helpdesk_Self_Assign, assign and unassign need
                    // Helpdesk_Assigned, and the subscriber entries need Helpdesk_Subscribers. A
                    // user who holds only Self_Assign therefore sees no Agents menu at all.
                    if ((GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Helpdesk_Assigned) 
                                || GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Helpdesk_Subscribers))) {
                        @__w.Write("\r\n                                    <li class=\"arrowmenu\" id=\"agentsmenuitem\" style=\"pos" +
                                "ition: relative;\">\r\n                                        <img align=\"absbottom" +
                                "\" alt=\"\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/agent.png\" width=\"16\" height=\"16\"/>\r\n                          " +
                                "              <span style=\"color: black;\">");
                        @__w.Write(GARTATRO.Tr.Do("Agents"));
                        @__w.Write("</span>\r\n                                        <img alt=\"\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        this.WriteUTF8ResourceString(@__w, 36940, 359, true);
                        if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Helpdesk_Self_Assign)) {
                            @__w.Write("\r\n                                                    <li id=\"assigntoself\"><img alig" +
                                    "n=\"absbottom\" src=\"");
                            @__w.Write(GARTATRO.General.PathPrefix());
                            @__w.Write("images/user--arrow.png\" alt=\"\" width=\"16\" height=\"16\"/><span>");
                            @__w.Write(GARTATRO.Tr.Do("Assign to me"));
                            @__w.Write("</span></li>\r\n                                                ");
                        }
                        if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Helpdesk_Assigned)) {
                            @__w.Write("\r\n                                                    <li id=\"assigntickets\"><img al" +
                                    "ign=\"absbottom\" alt=\"\" src=\"");
                            @__w.Write(GARTATRO.General.PathPrefix());
                            @__w.Write("images/user--arrow.png\" width=\"16\" height=\"16\"/><span>");
                            @__w.Write(GARTATRO.Tr.Do("Assign to agent"));
                            @__w.Write("</span></li>\r\n                                                    <li id=\"unassign" +
                                    "all\"><img align=\"absbottom\" src=\"");
                            @__w.Write(GARTATRO.General.PathPrefix());
                            @__w.Write("images/user--minus.png\" alt=\"\" width=\"16\" height=\"16\"/><span>");
                            @__w.Write(GARTATRO.Tr.Do("Unassign"));
                            @__w.Write("</span></li>\r\n                                                ");
                        }
                        if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Helpdesk_Subscribers)) {
                            // The data-type values written here, -1 for subscribing oneself and 2
                            // and 3 for the two limited subscription kinds, are what tells the
                            // addsubscriber items apart. All of them share the class
                            // addsubscriber.
                            @__w.Write("\r\n                                                    <li style=\"white-space: nowrap;" +
                                    " text-align: left;\" data-type=\"-1\" class=\"addsubscriber\"><img alt=\"\" sr" +
                                    "c=\"");
                            @__w.Write(GARTATRO.General.PathPrefix());
                            @__w.Write("images/layer--arrow.png\" width=\"16\" height=\"16\"/>");
                            @__w.Write(GARTATRO.Tr.Do("Subscribe self"));
                            @__w.Write("</li>\r\n                                                    <li class=\"arrowmenu\" id=\"a" +
                                    "ddsubscriber\" style=\"position: relative;\">\r\n                               " +
                                    "                         <img align=\"absbottom\" alt=\"\" src=\"");
                            @__w.Write(GARTATRO.General.PathPrefix());
                            @__w.Write("images/layer--arrow.png\" width=\"16\" height=\"16\"/>\r\n                 " +
                                    "                                       <span>");
                            @__w.Write(GARTATRO.Tr.Do("Add ticket subscriber"));
                            @__w.Write("</span>\r\n                                                        <img alt=\"\" src=\"");
                            @__w.Write(GARTATRO.General.PathPrefix());
                            this.WriteUTF8ResourceString(@__w, 37299, 511, true);
                            @__w.Write(GARTATRO.General.PathPrefix());
                            @__w.Write("images/agent.png\" width=\"16\" height=\"16\"/><span>");
                            @__w.Write(GARTATRO.Tr.Do("Secondary agent"));
                            @__w.Write("</span></li>\r\n                                                                <li style=\" white-s" +
                                    "pace: nowrap; text-align: left;\" data-type=\"2\" class=\"addsubscriber\"><img a" +
                                    "lt=\"\" src=\"");
                            @__w.Write(GARTATRO.General.PathPrefix());
                            @__w.Write("images/note.gif\" width=\"16\" height=\"16\"/><span>");
                            @__w.Write(GARTATRO.Tr.Do("Limited to internal notes"));
                            @__w.Write("</span></li>\r\n                                                                <li style=\"white-space: no" +
                                    "wrap; text-align: left;\" data-type=\"3\" class=\"addsubscriber\"><img alt=\"\" " +
                                    "src=\"");
                            @__w.Write(GARTATRO.General.PathPrefix());
                            @__w.Write("images/eye.png\" width=\"16\" height=\"16\"/><span>");
                            @__w.Write(GARTATRO.Tr.Do("Can only view tickets"));
                            this.WriteUTF8ResourceString(@__w, 37810, 320, true);
                            @__w.Write(GARTATRO.General.PathPrefix());
                            @__w.Write("images/layers--minus.png\" width=\"16\" height=\"16\"/><span>");
                            @__w.Write(GARTATRO.Tr.Do("Remove my subsciptions"));
                            @__w.Write("</span></li>\r\n                                                ");
                        }
                        @__w.Write("\r\n                                            </ul>\r\n                           " +
                                "             </div>\r\n                                    </li>\r\n             " +
                                "                   ");
                    }
                    // The follow-up choices carry data-length: 7, 15 and 30 sit beside the labels
                    // for those day counts, -1 is No date, -2 is Custom... and -3 is Remove follow
                    // up. The flag colour changes with each choice, from orange to yellow, blue,
                    // purple and grey.
                    if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Helpdesk_Followup)) {
                        @__w.Write("\r\n                                    <li class=\"arrowmenu\" id=\"addfollowup\" style=\"posit" +
                                "ion: relative;\">\r\n                                        <img align=\"absbottom" +
                                "\" alt=\"\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/flag.png\" width=\"16\" height=\"16\"/>\r\n                            " +
                                "            <span style=\"color: black;\">");
                        @__w.Write(GARTATRO.Tr.Do("Add/edit follow up"));
                        @__w.Write("</span>\r\n                                        <img alt=\"\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        this.WriteUTF8ResourceString(@__w, 38130, 475, true);
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/flag_red.png\" alt=\"\" width=\"16\" height=\"16\"/><span>");
                        @__w.Write(GARTATRO.Tr.Do("Today"));
                        @__w.Write("</span></li>\r\n                                                <li style=\"white-space: nowrap" +
                                "; text-align: left;\" class=\"followupedit\" data-length=\"7\"><img align=\"absbotto" +
                                "m\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/flag_orange.png\" alt=\"\" width=\"16\" height=\"16\"/><span>7 ");
                        @__w.Write(GARTATRO.Tr.Do("days"));
                        @__w.Write("</span></li>\r\n                                                <li style=\"white-space: nowrap;" +
                                " text-align: left;\" class=\"followupedit\" data-length=\"15\"><img align=\"absbottom" +
                                "\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/flag_yellow.png\" alt=\"\" width=\"16\" height=\"16\"/><span>15 ");
                        @__w.Write(GARTATRO.Tr.Do("days"));
                        @__w.Write("</span></li>\r\n                                                <li style=\"white-space: nowrap" +
                                "; text-align: left;\" class=\"followupedit\" data-length=\"30\"><img align=\"absbotto" +
                                "m\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/flag_yellow.png\" alt=\"\" width=\"16\" height=\"16\"/><span>30 ");
                        @__w.Write(GARTATRO.Tr.Do("days"));
                        @__w.Write("</span></li>\r\n                                                <li style=\"white-space: nowrap" +
                                "; text-align: left;\" class=\"followupedit\" data-length=\"-1\"><img align=\"absbotto" +
                                "m\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/flag_blue.png\" alt=\"\" width=\"16\" height=\"16\"/><span>");
                        @__w.Write(GARTATRO.Tr.Do("No date"));
                        @__w.Write("</span></li>\r\n                                                <li style=\"white-space: nowrap" +
                                "; text-align: left;\" class=\"followupedit\" data-length=\"-2\"><img align=\"absbotto" +
                                "m\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/flag_purple.png\" alt=\"\" width=\"16\" height=\"16\"/><span>");
                        @__w.Write(GARTATRO.Tr.Do("Custom..."));
                        @__w.Write("</span></li>\r\n                                                <li style=\"white-space: nowrap" +
                                "; text-align: left;\" class=\"followupedit\" data-length=\"-3\"><img align=\"absbotto" +
                                "m\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/flag_grey.png\" alt=\"\" width=\"16\" height=\"16\"/><span>");
                        @__w.Write(GARTATRO.Tr.Do("Remove follow up"));
                        @__w.Write("</span></li>\r\n                                            </ul>\r\n                  " +
                                "                      </div>\r\n                                    </li>\r\n       " +
                                "                         ");
                    }
                    // Add asset and Open all in separate tabs are written for every agent who
                    // reaches this menu, with no further role test. This differs from the
                    // single-ticket menu, where Add asset also needs isclosed.
                    @__w.Write("\r\n                                    \r\n\r\n                                <li id=" +
                            "\"addasset\"><img align=\"absbottom\" src=\"");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("images/block--plus.png\" alt=\"\" width=\"16\" height=\"16\"/><span>");
                    @__w.Write(GARTATRO.Tr.Do("Add asset"));
                    @__w.Write("</span></li>\r\n                                <li id=\"tickstonewtab\"><img alig" +
                            "n=\"absbottom\" alt=\"\" src=\"");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("images/layer--plus.png\" width=\"16\" height=\"16\"/><span>");
                    @__w.Write(GARTATRO.Tr.Do("Open all in separate tabs"));
                    @__w.Write("</span></li>\r\n                                ");
                    // Ignore needs Helpdesk_Ignore, and the Set/unset personal submenu needs
                    // Helpdesk_Set_Personal. The submenu's nested list with setpersonaloff is
                    // closed inside the same branch.
                    if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Helpdesk_Ignore)) {
                        @__w.Write("\r\n                                    <li id=\"spamtickets\"><img align=\"absbottom\" alt=\"" +
                                "\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/layout_ignore.png\" width=\"16\" height=\"16\"/><span>");
                        @__w.Write(GARTATRO.Tr.Do("Ignore"));
                        @__w.Write("</span></li>\r\n                                ");
                    }
                    if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Helpdesk_Set_Personal)) {
                        @__w.Write("\r\n                                    <li class=\"arrowmenu\" id=\"setpersonal\" style=\"posit" +
                                "ion: relative;\">\r\n                                        <img align=\"absbottom" +
                                "\" alt=\"\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/user_comment.png\" width=\"16\" height=\"16\"/>\r\n                  " +
                                "                      <span style=\"color: black;\">");
                        @__w.Write(GARTATRO.Tr.Do("Set/unset personal"));
                        @__w.Write("</span>\r\n                                        <img alt=\"\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        this.WriteUTF8ResourceString(@__w, 38605, 457, true);
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/user_comment.png\" alt=\"\" width=\"16\" height=\"16\"/><span>");
                        @__w.Write(GARTATRO.Tr.Do("Set personal"));
                        @__w.Write("</span></li>\r\n                                                <li style=\"white-space: nowr" +
                                "ap; text-align: left;\" id=\"setpersonaloff\"><img align=\"absbottom\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/user_comment_del.png\" alt=\"\" width=\"16\" height=\"16\"/><span>");
                        @__w.Write(GARTATRO.Tr.Do("Unset personal"));
                        @__w.Write("</span></li>\r\n                                            </ul>\r\n                                        </div>\r\n                                    </li>\r\n                   " +
                                "             ");
                    }
                    if ((GARTATRO.User.Current().IsAgent() 
                                && GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Helpdesk_Delete))) {
                        @__w.Write("\r\n                                    <li id=\"deletetickets\"><img align=\"absbottom\" al" +
                                "t=\"\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/layers-delete.png\" width=\"16\" height=\"16\"/><span>");
                        @__w.Write(GARTATRO.Tr.Do("Delete tickets"));
                        @__w.Write("</span></li>\r\n                                ");
                    }
                    // Closes the Actions list and the two wrapper divs that the resource block
                    // opened at the start of this menu. That keeps the menu's markup balanced for
                    // every combination of roles.
                    @__w.Write("\r\n                            </ul>\r\n                    </div>\r\n                </d" +
                            "iv>\r\n            ");
                }
                // With filterid above -99999, the area beside the menu becomes the
                // selectcustomfilter box. Agents get it as a button with a bookmark icon and a
                // -2px top margin. Non-agents get plain text with a 5px top margin.
                if ((filterid > -99999)) {
                    @__w.Write("\r\n                <div ");
                    if (GARTATRO.User.Current().IsAgent()) {
                        @__w.Write("class=\"btn\"");
                    }
                    @__w.Write(" style=\"font-weight: bold; display: inline-block; margin-left: 20px; margin-t" +
                            "op: ");
                    @__w.Write(GARTATRO.User.Current().IsAgent() ? "-2" : "5");
                    @__w.Write("px; position: relative; *height: 16px;\" id=\"selectcustomfilter\">\r\n           " +
                            "         ");
                    if (GARTATRO.User.Current().IsAgent()) {
                        @__w.Write("<span style=\"float: left;\"><img  align=\"absbottom\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/book-bookmark.png\" width=\"16\" height=\"16\" align=\"absbottom\" a" +
                                "lt=\"\"/>&nbsp;</span>");
                    }
                    @__w.Write("\r\n                    <span id=\"ticketstitle\" data-id=\"0\">");
                    // The heading text is the Tr.Do result for "All tickets (filtered)" for agents
                    // and for "My tickets" for everyone else. The empty ticketsshown span follows
                    // it.
                    @__w.Write(global::System.Web.HttpUtility.HtmlEncode(GARTATRO.User.Current().IsAgent() ? GARTATRO.Tr.Do("All tickets (filtered)") : GARTATRO.Tr.Do("My tickets")));
                    @__w.Write("</span>\r\n                    <span id=\"ticketsshown\"></span>\r\n                    " +
                            "");
                    if (GARTATRO.User.Current().IsAgent()) {
                        @__w.Write("\r\n                        &nbsp;<span id=\"ticketstitlearrow\" class=\"unicodefont\">&#x" +
                                "25BE;</span>\r\n                        <span>\r\n                            <a st" +
                                "yle=\"display: none;\" id=\"delcustomfilter\" href=\"#\"><img src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        this.WriteUTF8ResourceString(@__w, 39062, 409, true);
                        // Each saved filter row in customticketfilters becomes an li. data-edit is
                        // 1 when the user holds Ticket_Filters, or when the row's userid string
                        // equals the current UserID string, and 0 otherwise. For UserID 42, for
                        // example, a row with userid 42 is editable even without the role.
                        foreach (System.Data.DataRow tf in customticketfilters.Rows) {
                            @__w.Write("\r\n                                    <li data-id=\"");
                            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(tf["filterid"]));
                            @__w.Write("\" data-edit=\"");
                            @__w.Write((GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Ticket_Filters) 
                                            || (tf["userid"].ToString() == GARTATRO.User.Current().UserID.ToString())) ? "1" : "0");
                            @__w.Write("\">");
                            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(tf["title"]));
                            @__w.Write("&nbsp;<a style=\"float: right;\" href=\"");
                            @__w.Write(GARTATRO.General.PathPrefix());
                            // Beside each saved filter, a link to Tickets.aspx?ff= with the filter
                            // id is written, titled with the Tr.Do result for "Open in new tickets
                            // tab".
                            @__w.Write("helpdesk/Tickets.aspx?ff=");
                            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(tf["filterid"]));
                            @__w.Write("\"><img src=\"");
                            @__w.Write(GARTATRO.General.PathPrefix());
                            @__w.Write("images/book-open-bookmark-arrow.png\" width=\"16\" height=\"16\" align=\"absbottom\"" +
                                    " alt=\"\" title=\"");
                            @__w.Write(GARTATRO.Tr.Do("Open in new tickets tab"));
                            @__w.Write("\"/></a></li>\r\n                                ");
                        }
                        @__w.Write("\r\n                            </ul>\r\n                        </div>\r\n          " +
                                "          ");
                    }
                    @__w.Write("\r\n                </div>\r\n            ");
                }
                else {
                    // When only tabid -2 reaches this branch, an empty summaryresults div takes
                    // the place of the filter selector.
                    @__w.Write("\r\n                <div id=\"summaryresults\" style=\"display: inline-block; font-wei" +
                            "ght: bold; margin-left: 30px; margin-top: 5px;\"></div>\r\n            ");
                }
                // The previous link is written with the disabled class. The Next label sits
                // between two resource slices that supply the markup around it, including the
                // second arrow image.
                @__w.Write("\r\n\r\n            <div style=\"margin-top: 5px; margin-left: 25px;display: inline" +
                        "-block\">\r\n                <a href=\"#\" id=\"prevtickets\" class=\"disabled prevbtn\"><" +
                        "img width=\"12\" height=\"12\" align=\"middle\" style=\"margin-left: -1px; margin-right" +
                        ": 5px;\" src=\"");
                @__w.Write(GARTATRO.General.PathPrefix());
                @__w.Write("css/images/back_enabled.png\"/>&nbsp;");
                @__w.Write(GARTATRO.Tr.Do("Previous"));
                this.WriteUTF8ResourceString(@__w, 39471, 256, true);
                @__w.Write(GARTATRO.Tr.Do("Next"));
                @__w.Write("&nbsp;<img width=\"12\" height=\"12\" align=\"middle\" style=\"margin-right: -1px; " +
                        "margin-left: 5px;\" src=\"");
                @__w.Write(GARTATRO.General.PathPrefix());
                this.WriteUTF8ResourceString(@__w, 39727, 491, true);
                // The sort controls are written only for filter lists. They consist of a sortorder
                // link starting at desc, a sortlist of Li1 to Li8, plus Li9 to Li11 for agents,
                // and a hidden sortcolumn input. The input starts at 0, matching Li1, which is the
                // item marked active.
                if ((filterid > -99999)) {
                    @__w.Write("\r\n                <a href=\"#\" id=\"sortorder\" data-sortorder=\"desc\" style=\"float: right" +
                            "; margin-right: 10px; margin-top: 4px; height: 20px; color: black;\"><img alt=\"\" a" +
                            "lign=\"absbottom\" src=\"");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("images/sort_decrease.png\" width=\"16\" height=\"16\"/>&nbsp;");
                    @__w.Write(GARTATRO.Tr.Do("Sort Z to A"));
                    @__w.Write("</a>\r\n                <div id=\"sortbtn\" class=\"btn unicodefont\" style=\"float" +
                            ": right; position: relative; font-weight: bold; margin-top: 0px; margin-right: " +
                            "7px;\">\r\n                    <div id=\"sortbtncurrent\">");
                    @__w.Write(GARTATRO.Tr.Do("Sort"));
                    @__w.Write("</div>\r\n                    <ul id=\"sortlist\" style=\"display: none;\">\r\n       " +
                            "                 <li id=\"Li1\" class=\"active\" title=\"");
                    @__w.Write(GARTATRO.Tr.Do("Ticket number"));
                    @__w.Write("\"><span>");
                    @__w.Write(GARTATRO.Tr.Do("Ticket number"));
                    @__w.Write("</span></li>\r\n                        <li id=\"Li2\" title=\"");
                    @__w.Write(GARTATRO.Tr.Do("Subject"));
                    @__w.Write("\"><span>");
                    @__w.Write(GARTATRO.Tr.Do("Subject"));
                    @__w.Write("</span></li>\r\n                        <li id=\"Li3\" title=\"");
                    @__w.Write(GARTATRO.Tr.Do("User name"));
                    @__w.Write("\"><span>");
                    @__w.Write(GARTATRO.Tr.Do("User name"));
                    @__w.Write("</span></li>\r\n                        <li id=\"Li4\" title=\"");
                    @__w.Write(GARTATRO.Tr.Do("Last updated"));
                    @__w.Write("\"><span>");
                    @__w.Write(GARTATRO.Tr.Do("Last updated"));
                    @__w.Write("</span></li>\r\n                        <li id=\"Li5\" title=\"");
                    @__w.Write(GARTATRO.Tr.Do("Type"));
                    @__w.Write("\"><span>");
                    @__w.Write(GARTATRO.Tr.Do("Type"));
                    @__w.Write("</span></li>\r\n                        <li id=\"Li6\" title=\"");
                    @__w.Write(GARTATRO.Tr.Do("Agent name"));
                    @__w.Write("\"><span>");
                    @__w.Write(GARTATRO.Tr.Do("Agent name"));
                    @__w.Write("</span></li>\r\n                        <li id=\"Li7\" title=\"");
                    @__w.Write(GARTATRO.Tr.Do("State"));
                    @__w.Write("\"><span>");
                    @__w.Write(GARTATRO.Tr.Do("State"));
                    @__w.Write("</span></li>\r\n                        <li id=\"Li8\" title=\"");
                    @__w.Write(GARTATRO.Tr.Do("Priority"));
                    @__w.Write("\"><span>");
                    @__w.Write(GARTATRO.Tr.Do("Priority"));
                    @__w.Write("</span></li>\r\n                        ");
                    if (GARTATRO.User.Current().IsAgent()) {
                        @__w.Write("\r\n                            <li id=\"Li9\" title=\"");
                        @__w.Write(GARTATRO.Tr.Do("SLA time left"));
                        @__w.Write("\"><span>");
                        @__w.Write(GARTATRO.Tr.Do("SLA time left"));
                        @__w.Write("</span></li>\r\n                            <li id=\"Li10\" title=\"");
                        @__w.Write(GARTATRO.Tr.Do("Follow up"));
                        @__w.Write("\"><span>");
                        @__w.Write(GARTATRO.Tr.Do("Follow up"));
                        @__w.Write("</span></li>\r\n                            <li id=\"Li11\" title=\"");
                        @__w.Write(GARTATRO.Tr.Do("Last user reply"));
                        @__w.Write("\"><span>");
                        @__w.Write(GARTATRO.Tr.Do("Last user reply"));
                        @__w.Write("</span></li>\r\n                        ");
                    }
                    @__w.Write("\r\n                    </ul>\r\n                    <input type=\"hidden\" id=" +
                            "\"sortcolumn\" value=\"0\"/>\r\n                </div>\r\n            ");
                }
            }
            else if ((tabid > -1)) {
                // isclosed holds the HasEditRights result for the tid query value when tid is
                // present, and true when it is absent. A non-numeric tid makes int.Parse throw
                // FormatException. Most entries in the single-ticket menu require isclosed.
                bool isclosed = this.Request["tid"] != null 
                            ? GARTATRO.Controllers.TicketController.HasEditRights(int.Parse(this.Request["tid"])) 
                            : true;
                @__w.Write("\r\n        <div style=\"margin-left: 15px; display: inline-block;\">\r\n            <s" +
                        "pan style=\" margin-right: 20px;\"><a href=\"#noteanchor\" id=\"gotolastnote\" name=" +
                        "\"gotolastnote\" class=\"btn\"><img align=\"absbottom\" src=\"");
                @__w.Write(GARTATRO.General.PathPrefix());
                @__w.Write("images/arrowbottom.png\" alt=\"\" width=\"16\" height=\"16\"/> ");
                @__w.Write(GARTATRO.Tr.Do("Go to last note"));
                @__w.Write("</a></span>\r\n            ");
                // The single-ticket Actions menu is shown to every non-agent and to agents who
                // hold Helpdesk_Change. Its list starts with display:none.
                if (( !(GARTATRO.User.Current().IsAgent()) 
                            || GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Helpdesk_Change))) {
                    @__w.Write("\r\n                <div id=\"ticketoptions\" style=\"position: relative; font-weight: b" +
                            "old\" class=\"btn unicodefont\"><img align=\"absbottom\" alt=\"\" src=\"");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("images/lightning.png\" width=\"16\" height=\"16\"/> ");
                    @__w.Write(GARTATRO.Tr.Do("Actions"));
                    @__w.Write("&nbsp;&#x25BE;\r\n                    <ul style=\"display: none;\">");
                    // The Change submenu appears when clientclose is true, or when isclosed holds
                    // together with isleader or one of the OldTicket, Priority, Type or
                    // Change_User roles. A non-agent with clientclose false and none of those
                    // roles gets no Change entry.
                    if ((clientclose 
                                || (isclosed 
                                && (isleader 
                                || (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Helpdesk_OldTicket) 
                                || (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Helpdesk_Priority) 
                                || (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Helpdesk_Type) 
                                || GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Helpdesk_Change_User)))))))) {
                        @__w.Write("\r\n                            <li class=\"arrowmenu\" id=\"ticketchanges\" style=\"positio" +
                                "n: relative;\">\r\n                                <img align=\"absbottom\" alt=\"\" " +
                                "src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/page_edit.png\" width=\"16\" height=\"16\"/>\r\n                       " +
                                "         <span style=\"color: black;\">");
                        @__w.Write(GARTATRO.Tr.Do("Change"));
                        @__w.Write("</span>\r\n                                <img alt=\"\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        this.WriteUTF8ResourceString(@__w, 40218, 336, true);
                        // Change state appears when clientclose is true, or when isclosed holds
                        // and the user has Helpdesk_OldTicket. With clientclose true and isclosed
                        // false, the submenu still appears, but the loop below then lists only
                        // states whose ReplacementID is 0.
                        if ((clientclose 
                                    || (isclosed 
                                    && GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Helpdesk_OldTicket)))) {
                            @__w.Write("\r\n                                            <li class=\"arrowmenu\" id=\"closetickets" +
                                    "\" style=\"position: relative;\">\r\n                                          " +
                                    "      <img align=\"absbottom\" alt=\"\" src=\"");
                            @__w.Write(GARTATRO.General.PathPrefix());
                            @__w.Write("images/Performanceinfo.png\" width=\"16\" height=\"16\"/>\r\n               " +
                                    "                                 <span style=\"color: black;\">");
                            @__w.Write(GARTATRO.Tr.Do("Change state"));
                            @__w.Write("</span>\r\n                                                <img alt=\"\" src=\"");
                            @__w.Write(GARTATRO.General.PathPrefix());
                            this.WriteUTF8ResourceString(@__w, 40554, 385, true);
                            foreach (GARTATRO.Models.State state in ticketstates.Values) {
                                // A state is offered when isclosed holds together with either
                                // clientclose or the Helpdesk_OldTicket role for an agent, or when
                                // its ReplacementID is 0 regardless of the rest. In contrast with
                                // the list menu, clientclose alone is not enough when isclosed is
                                // false.
                                if ((((((GARTATRO.User.Current().IsAgent() 
                                                    && ( !(GARTATRO.User.Current().IsAgent()) 
                                                        || GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Helpdesk_OldTicket)))) 
                                                || clientclose) 
                                            && isclosed) 
                                            || (state.ReplacementID == 0))) {
                                    @__w.Write("\r\n                                                            <li style=\"white-space: nowrap; text-align: left; text-shadow: none; padding: 3px 2px;\" class=\"closeticketli\" data-id=\"");
                                    @__w.Write(global::System.Web.HttpUtility.HtmlEncode(state.StateID));
                                    @__w.Write("\"><span class=\"ticketstate\" style=\"");
                                    @__w.Write(GARTATRO.WS.HelpdeskActions.GetTicketStateStyle(state.StateID.ToString()));
                                    @__w.Write("\">");
                                    @__w.Write(global::System.Web.HttpUtility.HtmlEncode(state.GetNameTranslation(GARTATRO.User.Current().Lang)));
                                    @__w.Write("</span></li>\r\n                                                        ");
                                }
                            }
                            @__w.Write("\r\n                                                    </ul>\r\n                   " +
                                    "                             </div>\r\n                                          " +
                                    "  </li>\r\n                                        ");
                        }
                        // Priority, type, team and SLA all require an agent and isclosed. Team and
                        // SLA also accept isleader in place of their role, and the SLA item starts
                        // hidden with display:none.
                        if (( GARTATRO.User.Current().IsAgent() 
                                    && (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Helpdesk_Priority) 
                                    && isclosed))) {
                            @__w.Write("\r\n                                            <li id=\"changepriority\"><img align=" +
                                    "\"absbottom\" alt=\"\" src=\"");
                            @__w.Write(GARTATRO.General.PathPrefix());
                            @__w.Write("images/bar.png\" width=\"16\" height=\"16\"/><span>");
                            @__w.Write(GARTATRO.Tr.Do("Change priority"));
                            @__w.Write("</span></li>\r\n                                        ");
                        }
                        if (( GARTATRO.User.Current().IsAgent() 
                                    && (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Helpdesk_Type) 
                                    && isclosed))) {
                            @__w.Write("\r\n                                            <li id=\"changetype\"><img align=\"a" +
                                    "bsbottom\" alt=\"\" src=\"");
                            @__w.Write(GARTATRO.General.PathPrefix());
                            @__w.Write("images/160.png\" width=\"16\" height=\"16\"/><span>");
                            @__w.Write(GARTATRO.Tr.Do("Change type"));
                            @__w.Write("</span></li>\r\n                                        ");
                        }
                        if ((GARTATRO.User.Current().IsAgent() 
                                    && ((isleader 
                                    || GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Helpdesk_Team)) 
                                    && isclosed))) {
                            @__w.Write("\r\n                                            <li class=\"arrowmenu\" id=\"changeteams" +
                                    "\" style=\"position: relative;\">\r\n                                          " +
                                    "      <img align=\"absbottom\" alt=\"\" src=\"");
                            @__w.Write(GARTATRO.General.PathPrefix());
                            @__w.Write("images/groups.png\" width=\"16\" height=\"16\"/>\r\n                                                <span style=\"color: black;\">");
                            @__w.Write(GARTATRO.Tr.Do("Change team"));
                            @__w.Write("</span>\r\n                                            </li>\r\n                 " +
                                    "                       ");
                        }
                        if ((GARTATRO.User.Current().IsAgent() 
                                    && ((isleader 
                                    || GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Helpdesk_Set_SLA)) 
                                    && isclosed))) {
                            @__w.Write("\r\n                                            <li class=\"arrowmenu\" id=\"adjustSLAs" +
                                    "\" style=\"position: relative; display: none;\">\r\n                              " +
                                    "                  <img align=\"absbottom\" src=\"");
                            @__w.Write(GARTATRO.General.PathPrefix());
                            @__w.Write("images/alarm-clock-select-remain.png\" alt=\"\" width=\"16\" height=\"16\"/" +
                                    ">\r\n                                                <span style=\"color: bla" +
                                    "ck;\">");
                            @__w.Write(GARTATRO.Tr.Do("Change SLA"));
                            @__w.Write("</span>\r\n                                                <img alt=\"\" src=\"");
                            @__w.Write(GARTATRO.General.PathPrefix());
                            this.WriteUTF8ResourceString(@__w, 40939, 484, true);
                            @__w.Write(GARTATRO.General.PathPrefix());
                            @__w.Write("images/alarm-clock-select.png\" alt=\"\" width=\"16\" height=\"16\"/><span>");
                            @__w.Write(GARTATRO.Tr.Do("Set time left"));
                            @__w.Write("</span></li>\r\n                                                        <li style" +
                                    "=\" white-space: nowrap; text-align: left;\" id=\"addcustomsla\"><img align" +
                                    "=\"absbottom\" src=\"");
                            @__w.Write(GARTATRO.General.PathPrefix());
                            @__w.Write("images/alarm-clock--pencil.png\" alt=\"\" width=\"16\" height=\"16\"/><sp" +
                                    "an>");
                            @__w.Write(GARTATRO.Tr.Do("Make custom SLA"));
                            @__w.Write("</span></li>\r\n                                                        <li style=\"w" +
                                    "hite-space: nowrap; text-align: left;\" id=\"removesla\"><img align=\"absbot" +
                                    "tom\" src=\"");
                            @__w.Write(GARTATRO.General.PathPrefix());
                            @__w.Write("images/alarm-clock--minus.png\" alt=\"\" width=\"16\" height=\"16\"/><span" +
                                    ">");
                            @__w.Write(GARTATRO.Tr.Do("Remove SLA"));
                            @__w.Write("</span></li>\r\n                                                    </ul>\r\n                " +
                                    "                                </div>\r\n                                         " +
                                    "   </li>\r\n                                        ");
                        }
                        @__w.Write("\r\n                                    </ul>\r\n                                </d" +
                                "iv>\r\n                            </li>\r\n                        ");
                    }
                    // Merge ticket needs an agent, allowmerging read through bool.Parse,
                    // Helpdesk_Merge and isclosed. It is written as an anchor with href "#".
                    if ((((GARTATRO.User.Current().IsAgent() 
                                && bool.Parse(hdSettings["allowmerging"].ToString())) 
                                && GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Helpdesk_Merge)) 
                                && isclosed)) {
                        @__w.Write("\r\n                            <li id=\"merge\"><img align=\"absbottom\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/arrow-merge.png\" alt=\"\" width=\"16\" height=\"16\"/><span><a hre" +
                                "f=\"#\"  style=\"color: #000;\">");
                        @__w.Write(GARTATRO.Tr.Do("Merge ticket"));
                        @__w.Write("</a></span></li>\r\n                        ");
                    }
                    // Exactly one of this Users submenu and the hidden clientaddccclient item
                    // below is written, because the next test is the exact negation of this one.
                    // Both carry the id addccclient for the Add CC user entry, so the page always
                    // has exactly one element with that id.
                    if (((GARTATRO.User.Current().IsAgent() 
                                && GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Helpdesk_ClientUsers)) 
                                && isclosed)) {
                        @__w.Write("\r\n                            <li class=\"arrowmenu\" id=\"clientactionsmenu\" style=" +
                                "\"position: relative;\">\r\n                                <img align=\"absbottom" +
                                "\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/userswidget.png\" alt=\"\" width=\"16\" height=\"16\"/>\r\n            " +
                                "                    <span style=\"color: black;\">");
                        @__w.Write(GARTATRO.Tr.Do("Users"));
                        @__w.Write("</span>\r\n                                <img alt=\"\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        this.WriteUTF8ResourceString(@__w, 41423, 431, true);
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/groups.png\" alt=\"\" width=\"16\" height=\"16\"/><span>");
                        @__w.Write(GARTATRO.Tr.Do("Change user"));
                        @__w.Write("</span></li>\r\n                                        <li style=\"white-space: nowrap" +
                                "; text-align: left;\" id=\"edittickclient\"><img align=\"absbottom\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/user-edit.png\" alt=\"\" width=\"16\" height=\"16\"/><span>");
                        @__w.Write(GARTATRO.Tr.Do("Edit user data"));
                        @__w.Write("</span></li>\r\n                                        <li style=\"white-space: nowrap" +
                                "; text-align: left;\" id=\"addccclient\"><img align=\"absbottom\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/users--plus.png\" alt=\"\" width=\"16\" height=\"16\"/><span>");
                        @__w.Write(GARTATRO.Tr.Do("Add CC user"));
                        @__w.Write("</span></li>\r\n                                        <li style=\"white-space: nowrap" +
                                "; text-align: left;\" id=\"removeccclient\"><img align=\"absbottom\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/user-delete.png\" alt=\"\" width=\"16\" height=\"16\"/><span>");
                        @__w.Write(GARTATRO.Tr.Do("Remove CC user(s)"));
                        @__w.Write("</span></li>\r\n                                    </ul>\r\n                    " +
                                "            </div>\r\n                            </li>\r\n                        ");
                    }
                    // This is the negation of the Users submenu test. Non-agents, agents without
                    // Helpdesk_ClientUsers, and cases where isclosed is false get a hidden Add CC
                    // user item instead.
                    if ( !(GARTATRO.User.Current().IsAgent()) 
                                || !(isclosed) 
                                || !(GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Helpdesk_ClientUsers))) {
                        @__w.Write("\r\n                            <li style=\"white-space: nowrap; width: 185px; text-align" +
                                ": left; display: none;\" id=\"addccclient\" class=\"clientaddccclient\"><img ali" +
                                "gn=\"absbottom\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/users--plus.png\" alt=\"\" width=\"16\" height=\"16\"/><span>");
                        @__w.Write(GARTATRO.Tr.Do("Add CC user"));
                        @__w.Write("</span></li>\r\n                        ");
                    }
                    // The single-ticket Agents submenu follows the list version but also requires
                    // isclosed. Here, assign and unassign are links to HelpdeskActions.aspx
                    // actions rather than plain ids, and unassign starts hidden.
                    if (GARTATRO.User.Current().IsAgent()) {
                        if ((isclosed 
                                    && (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Helpdesk_Assigned) 
                                    || GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Helpdesk_Subscribers)))) {
                            @__w.Write("\r\n                                <li class=\"arrowmenu\" id=\"agentsmenuitem\" style=\"pos" +
                                    "ition: relative;\">\r\n                                    <img align=\"abs" +
                                    "bottom\" alt=\"\" src=\"");
                            @__w.Write(GARTATRO.General.PathPrefix());
                            @__w.Write("images/agent.png\" width=\"16\" height=\"16\"/>\r\n                                    <span style=\"color: black;\">");
                            @__w.Write(GARTATRO.Tr.Do("Agents"));
                            @__w.Write("</span>\r\n                                    <img alt=\"\" src=\"");
                            @__w.Write(GARTATRO.General.PathPrefix());
                            this.WriteUTF8ResourceString(@__w, 41854, 348, true);
                            if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Helpdesk_Self_Assign)) {
                                @__w.Write("\r\n                                                <li id=\"assigntoself\"><img alig" +
                                        "n=\"absbottom\" src=\"");
                                @__w.Write(GARTATRO.General.PathPrefix());
                                @__w.Write("images/user--arrow.png\" alt=\"\" width=\"16\" height=\"16\"/><span>");
                                @__w.Write(GARTATRO.Tr.Do("Assign to me"));
                                @__w.Write("</span></li>\r\n                                            ");
                            }
                            if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Helpdesk_Assigned)) {
                                @__w.Write("\r\n                                                <li id=\"assign\"><img align=\"ab" +
                                        "sbottom\" src=\"");
                                @__w.Write(GARTATRO.General.PathPrefix());
                                @__w.Write("images/user--arrow.png\" alt=\"\" width=\"16\" height=\"16\"/><span><a" +
                                        " href=\"");
                                @__w.Write(GARTATRO.General.PathPrefix());
                                @__w.Write("helpdesk/HelpdeskActions.aspx?action=assigntickets\" style=\"color: #" +
                                        "000;\">");
                                @__w.Write(GARTATRO.Tr.Do("Assign to agent"));
                                @__w.Write("</a></span></li>\r\n                                                <li id=\"unassign\" st" +
                                        "yle=\"display: none;\"><img align=\"absbottom\" src=\"");
                                @__w.Write(GARTATRO.General.PathPrefix());
                                @__w.Write("images/user--minus.png\" alt=\"\" width=\"16\" height=\"16\"/><span><a " +
                                        "href=\"");
                                @__w.Write(GARTATRO.General.PathPrefix());
                                @__w.Write("/helpdesk/HelpdeskActions.aspx?action=unassign\" style=\"color: #000;" +
                                        "\">");
                                @__w.Write(GARTATRO.Tr.Do("Unassign"));
                                @__w.Write("</a></span></li>\r\n                                            ");
                            }
                            // The subscriber items reuse the data-type values -1, 2 and 3 from the
                            // list menu. The Add ticket subscriber arrow menu starts hidden here.
                            if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Helpdesk_Subscribers)) {
                                @__w.Write("\r\n                                                <li style=\"white-space: nowrap;" +
                                        " width: 185px; text-align: left;\" data-type=\"-1\" class=\"addsubscriber\"><" +
                                        "img alt=\"\" src=\"");
                                @__w.Write(GARTATRO.General.PathPrefix());
                                @__w.Write("images/layer--arrow.png\" width=\"16\" height=\"16\"/>");
                                @__w.Write(GARTATRO.Tr.Do("Subscribe self"));
                                @__w.Write("</li>\r\n                                                <li class=\"arrowmenu\" id=\"a" +
                                        "ddsubscriber\" style=\"position: relative; display: none;\">\r\n            " +
                                        "                                        <img align=\"absbottom\" alt=\"" +
                                        "\" src=\"");
                                @__w.Write(GARTATRO.General.PathPrefix());
                                @__w.Write("images/layer--arrow.png\" width=\"16\" height=\"16\"/>\r\n            " +
                                        "                                        <span>");
                                @__w.Write(GARTATRO.Tr.Do("Add ticket subscriber"));
                                @__w.Write("</span>\r\n                                                    <img alt=\"\" src=\"");
                                @__w.Write(GARTATRO.General.PathPrefix());
                                this.WriteUTF8ResourceString(@__w, 42202, 500, true);
                                @__w.Write(GARTATRO.General.PathPrefix());
                                @__w.Write("images/agent.png\" width=\"16\" height=\"16\"/><span>");
                                @__w.Write(GARTATRO.Tr.Do("Secondary agent"));
                                @__w.Write("</span></li>\r\n                                                            <li style=\" white-space: nowrap; text-align: left;\" data-type=\"2\" class=\"addsubscriber\"><img alt=\"\" src=\"");
                                @__w.Write(GARTATRO.General.PathPrefix());
                                @__w.Write("images/note.gif\" width=\"16\" height=\"16\"/><span>");
                                @__w.Write(GARTATRO.Tr.Do("Limited to internal notes"));
                                @__w.Write("</span></li>\r\n                                                            <li style=\"white-space: nowrap; text-align: left;\" data-type=\"3\" class=\"addsubscriber\"><img alt=\"\" src=\"");
                                @__w.Write(GARTATRO.General.PathPrefix());
                                @__w.Write("images/eye.png\" width=\"16\" height=\"16\"/><span>");
                                @__w.Write(GARTATRO.Tr.Do("Can only view ticket"));
                                @__w.Write("</span></li>\r\n                                                        </ul>\r\n                                                    </div>\r\n                                                </li>\r\n                                            ");
                            }
                            @__w.Write("\r\n                                        </ul>\r\n                       " +
                                    "             </div>\r\n                                </li>\r\n                  " +
                                    "          ");
                        }
                    }
                    // Uses the same data-length choices as the list menu, but each label is
                    // wrapped in an anchor with href "#". The item needs an agent, isclosed and
                    // Helpdesk_Followup.
                    if ((GARTATRO.User.Current().IsAgent() 
                                && (isclosed 
                                && GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Helpdesk_Followup)))) {
                        @__w.Write("\r\n                            <li class=\"arrowmenu\" id=\"addfollowup\" style=\"posit" +
                                "ion: relative;\">\r\n                                <img align=\"absbottom\" alt=" +
                                "\"\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/flag.png\" width=\"16\" height=\"16\"/>\r\n                          " +
                                "      <span style=\"color: black;\">");
                        @__w.Write(GARTATRO.Tr.Do("Add/edit follow up"));
                        @__w.Write("</span>\r\n                                <img alt=\"\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        this.WriteUTF8ResourceString(@__w, 42702, 452, true);
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/flag_red.png\" alt=\"\" width=\"16\" height=\"16\"/><span><a href=\"#" +
                                "\"  style=\"color: #000;\">");
                        @__w.Write(GARTATRO.Tr.Do("Today"));
                        @__w.Write("</a></span></li>\r\n                                        <li style=\"white-space: nowr" +
                                "ap; text-align: left;\" class=\"followupedit\" data-length=\"7\"><img align=\"absb" +
                                "ottom\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/flag_orange.png\" alt=\"\" width=\"16\" height=\"16\"/><span><a href" +
                                "=\"#\"  style=\"color: #000;\">7 ");
                        @__w.Write(GARTATRO.Tr.Do("days"));
                        @__w.Write("</a></span></li>\r\n                                        <li style=\"white-space: nowrap" +
                                "; text-align: left;\" class=\"followupedit\" data-length=\"15\"><img align=\"absbotto" +
                                "m\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/flag_yellow.png\" alt=\"\" width=\"16\" height=\"16\"/><span><a href=" +
                                "\"#\"  style=\"color: #000;\">15 ");
                        @__w.Write(GARTATRO.Tr.Do("days"));
                        @__w.Write("</a></span></li>\r\n                                        <li style=\"white-space: nowrap" +
                                "; text-align: left;\" class=\"followupedit\" data-length=\"30\"><img align=\"absbotto" +
                                "m\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/flag_yellow.png\" alt=\"\" width=\"16\" height=\"16\"/><span><a href=" +
                                "\"#\"  style=\"color: #000;\">30 ");
                        @__w.Write(GARTATRO.Tr.Do("days"));
                        @__w.Write("</a></span></li>\r\n                                        <li style=\"white-space: nowrap" +
                                "; text-align: left;\" class=\"followupedit\" data-length=\"-1\"><img align=\"absbotto" +
                                "m\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/flag_blue.png\" alt=\"\" width=\"16\" height=\"16\"/><span><a href=\"" +
                                "#\"  style=\"color: #000;\">");
                        @__w.Write(GARTATRO.Tr.Do("No date"));
                        @__w.Write("</a></span></li>\r\n                                        <li style=\"white-space: nowrap" +
                                "; text-align: left;\" class=\"followupedit\" data-length=\"-2\"><img align=\"absbotto" +
                                "m\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/flag_purple.png\" alt=\"\" width=\"16\" height=\"16\"/><span><a href=" +
                                "\"#\"  style=\"color: #000;\">");
                        @__w.Write(GARTATRO.Tr.Do("Custom..."));
                        @__w.Write("</a></span></li>\r\n                                        <li style=\"white-space: nowrap" +
                                "; text-align: left;\" class=\"followupedit\" data-length=\"-3\"><img align=\"absbotto" +
                                "m\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/flag_grey.png\" alt=\"\" width=\"16\" height=\"16\"/><span><a href=\"" +
                                "#\"  style=\"color: #000;\">");
                        @__w.Write(GARTATRO.Tr.Do("Remove follow up"));
                        @__w.Write("</a></span></li>\r\n                                    </ul>\r\n                                </div>\r\n                            </li>\r\n                        ");
                    }
                    // Add event links to CalendarActions.aspx with action scheduleinfo and the
                    // HTML-encoded TicketID. Add asset below links to HelpdeskActions.aspx with
                    // action addasset and the same id.
                    if ((GARTATRO.User.Current().IsAgent() 
                                && (isclosed 
                                && GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Calendar_Edit)))) {
                        @__w.Write("\r\n                            <li id=\"addtask\"><img align=\"absbottom\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/date.png\" alt=\"\" width=\"16\" height=\"16\"/><span><a href=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("Calendar/CalendarActions.aspx?action=scheduleinfo&tid=");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(TicketID));
                        @__w.Write("\" style=\"color: #000;\">");
                        @__w.Write(GARTATRO.Tr.Do("Add event"));
                        @__w.Write("</a></span></li>\r\n                        ");
                    }
                    if ((GARTATRO.User.Current().IsAgent() 
                                && isclosed)) {
                        @__w.Write("\r\n                            <li id=\"addasset\"><img align=\"absbottom\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/block--plus.png\" alt=\"\" width=\"16\" height=\"16\"/><span><a hr" +
                                "ef=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("helpdesk/HelpdeskActions.aspx?action=addasset&tid=");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(TicketID));
                        @__w.Write("\" style=\"color: #000;\">");
                        @__w.Write(GARTATRO.Tr.Do("Add asset"));
                        @__w.Write("</a></span></li>\r\n                        ");
                    }
                    // Make knowledgebase article needs Knowledgebase_Edit, a non-empty
                    // Session["kbcategories"] holding at least one true value, and isclosed. That
                    // session entry must be a Dictionary<int, bool>, otherwise the cast throws.
                    if (((( GARTATRO.User.Current().IsAgent() 
                                    && GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Knowledgebase_Edit)) 
                                    && (((System.Collections.Generic.Dictionary<int, bool>)(this.Session["kbcategories"])).Count > 0)) 
                                    && ((System.Collections.Generic.Dictionary<int, bool>)(this.Session["kbcategories"])).ContainsValue(true))) {
                        if (isclosed) {
                            @__w.Write("<li id=\"addaskbarticle\"><img align=\"absbottom\" src=\"");
                            @__w.Write(GARTATRO.General.PathPrefix());
                            @__w.Write("images/card--plus.png\" alt=\"\" width=\"16\" height=\"16\"/><span style" +
                                    "=\"color: black;\">");
                            @__w.Write(GARTATRO.Tr.Do("Make knowledgebase article"));
                            @__w.Write("</span></li>");
                        }
                    }
                    // In effect this needs an agent, isclosed and Helpdesk_Duplicate, because once
                    // isclosed holds, the trailing clientclose-or-isclosed test always passes.
                    if (((GARTATRO.User.Current().IsAgent() 
                                && (isclosed 
                                && GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Helpdesk_Duplicate))) 
                                && (clientclose 
                                || isclosed))) {
                        @__w.Write("\r\n                            <li id=\"duplicateticket\"><img align=\"absbottom\" sr" +
                                "c=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/startnew16_arrow.png\" alt=\"\" width=\"16\" height=\"16\"/><span sty" +
                                "le=\"color: black;\">");
                        @__w.Write(GARTATRO.Tr.Do("Duplicate ticket"));
                        @__w.Write("</span></li>\r\n                        ");
                    }
                    if (((GARTATRO.User.Current().IsAgent() 
                                && GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Helpdesk_Ignore)) 
                                && isclosed)) {
                        @__w.Write("\r\n                        <li id=\"declarespam\"><img align=\"absbottom\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/layout_ignore.png\" alt=\"\" width=\"16\" height=\"16\"/><span style" +
                                "=\"color: black;\">");
                        @__w.Write(GARTATRO.Tr.Do("Ignore"));
                        @__w.Write("</span></li>\r\n                        ");
                    }
                    if (((GARTATRO.User.Current().IsAgent() 
                                && GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Helpdesk_Set_Personal)) 
                                && isclosed)) {
                        @__w.Write("\r\n                            <li id=\"setpersonaloff\" style=\"display: none;\"><img" +
                                " align=\"absbottom\" alt=\"\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/user_comment_del.png\" width=\"16\" height=\"16\"/><span>");
                        @__w.Write(GARTATRO.Tr.Do("Unset personal"));
                        @__w.Write("</span></li>\r\n                        ");
                    }
                    if (((GARTATRO.User.Current().IsAgent() 
                                && GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Helpdesk_Delete)) 
                                && isclosed)) {
                        @__w.Write("\r\n                            <li id=\"deleteticket\"><img align=\"absbottom\" alt=" +
                                "\"\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/layers-delete.png\" width=\"16\" height=\"16\"/><span>");
                        @__w.Write(GARTATRO.Tr.Do("Delete ticket"));
                        @__w.Write("</span></li>\r\n                        ");
                    }
                    // Print preview closes every Actions list, so any user who sees this menu gets
                    // at least this one entry.
                    @__w.Write("\r\n                        <li id=\"printpreview\"><img align=\"absbottom\" src=\"");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("images/printers.png\" alt=\"\" width=\"16\" height=\"16\"/><span style=\"color" +
                            ": black;\">");
                    @__w.Write(GARTATRO.Tr.Do("Print preview"));
                    @__w.Write("</span></li>\r\n                    </ul>\r\n                </div>\r\n                "
                            + "");
                    // The Close button starts hidden. It gets data-needscheck="1" only when
                    // clientclose is false, and with clientclose true the attribute is left out.
                    if ((GARTATRO.User.Current().IsAgent() 
                                && isclosed)) {
                        @__w.Write("\r\n                    <a href=\"#\" id=\"closeticket2\" class=\"btn\" ");
                        @__w.Write(clientclose ? "" : "data-needscheck=\"1\"");
                        @__w.Write(" style=\"font-weight: bold; color: #000000; margin-left: 20px;display: none;\"><" +
                                "img align=\"absbottom\" alt=\"\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/tick.png\" width=\"16\" height=\"16\"/>&nbsp;");
                        @__w.Write(GARTATRO.Tr.Do("Close"));
                        @__w.Write("</a>\r\n                ");
                    }
                }
                // The Edit button needs an agent, isclosed and Helpdesk_Change. The beingedited
                // span next to it starts hidden.
                if ((GARTATRO.User.Current().IsAgent() 
                            && (isclosed 
                            && GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Helpdesk_Change)))) {
                    @__w.Write("\r\n            <div style=\"display: inline-block; margin-left: 20px;\"><a class" +
                            "=\"btn\" href=\"#\" id=\"editticketdetails\" style=\"position: static; color: #333333;" +
                            "\"><img alt=\"\" src=\"");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("images/edit.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;<span>");
                    @__w.Write(GARTATRO.Strings.UCaseFirst(GARTATRO.Tr.Do("Edit")));
                    @__w.Write("</span></a><span id=\"beingedited\" style=\"display: none;\"></span></div>\r\n     " +
                            "       ");
                }
                // singleticket[0] holds follow-up data as a days count and a colour joined by '|'.
                // An empty value hides the box. The colour picks the image flag_colour.png. Blue
                // shows the plain label, a days count of "0" shows the Tr.Do result for "today",
                // and any other count shows that number followed by the Tr.Do result for "days".
                // "7|orange" gives flag_orange.png and "Follow up: 7" plus that text. A non-empty
                // value without '|' makes the split index throw.
                if (GARTATRO.User.Current().IsAgent()) {
                    if (isclosed) {
                        @__w.Write("\r\n                <div id=\"singlefollowup\" title=\"Follow up\" style=\"display: ");
                        @__w.Write((singleticket[0] != "") ? "inline-block" : "none");
                        @__w.Write("; border-radius: 2px; margin-left: 20px;\">\r\n                    <a style=\"fon" +
                                "t-weight: bold;\" class=\"btn\">\r\n                        ");
                        if ((singleticket[0] != "")) {
                            @__w.Write("\r\n                            <img align=\"absbottom\" src=\"");
                            @__w.Write(GARTATRO.General.PathPrefix());
                            @__w.Write("images/flag_");
                            @__w.Write(singleticket[0].Split('|')[1]);
                            @__w.Write(".png\" alt=\"\" width=\"16\" height=\"16\"/>&nbsp;");
                            @__w.Write(GARTATRO.Tr.Do("Follow up"));
                            @__w.Write((singleticket[0].Split('|')[1] == "blue") ? "" : (": " + ((singleticket[0].Split('|')[0] != "0") ? (singleticket[0].Split('|')[0] + (" " + GARTATRO.Tr.Do("days"))) : GARTATRO.Tr.Do("today"))));
                            @__w.Write("\r\n                            &nbsp;&#x25BE;\r\n                        ");
                        }
                        @__w.Write("\r\n                    </a>\r\n                </div>\r\n                <d" +
                                "iv id=\"singleslastatus\" style=\"display:inline-block; border-radius: 2px; margin" +
                                "-left: 15px;\">\r\n                    <span>");
                        // singleticket[1] is written into the singleslastatus span as it is, with
                        // no encoding, so it may carry its own markup.
                        @__w.Write(singleticket[1]);
                        @__w.Write("</span>\r\n                </div>\r\n            ");
                    }
                }
                @__w.Write("\r\n        </div>\r\n        ");
            }
            // tabid -3 adds an empty kbtitle div. tabid -4, for agents only, adds the Add Widgets
            // link and an empty testdialog div.
            if ((tabid == -3)) {
                @__w.Write("\r\n            <div id=\"kbtitle\" style=\"font-weight: bold; margin-left: 10px; margin-to" +
                        "p: 5px; display: inline-block\"></div>\r\n        ");
            }
            else if (((tabid == -4) 
                        && GARTATRO.User.Current().IsAgent())) {
                @__w.Write("\r\n            <span class=\"sml\" style=\"margin-left: 5px; float: left;\">\r\n      " +
                        "          <a href=\"#\" id=\"addc\" style=\"cursor: pointer;\"><img alt=\"\" src=\"");
                @__w.Write(GARTATRO.General.PathPrefix());
                @__w.Write("images/plus.png\" width=\"11\" height=\"11\" />&nbsp;");
                @__w.Write(GARTATRO.Tr.Do("Add Widgets"));
                @__w.Write("</a>\r\n            </span>\r\n            <div id=\"testdialog\"></div>\r\n  " +
                        "          \r\n        ");
            }
            @__w.Write("\r\n    </div>\r\n\r\n    <!--  END TOP BAR -->\r\n    \r\n    ");
            // The hdMenuLeft sidebar uses the same test as the New ticket button. It holds the
            // filter panel when filterid is above -99999, the knowledgebase search and categories
            // for tabid -3, a configtable panel for tabid 0, and a resource block for every other
            // view.
            if (((tabid > -4) 
                        || (filterid > -99999))) {
                @__w.Write("\r\n        <div id=\"hdMenuLeft\">\r\n            ");
                if ((filterid > -99999)) {
                    @__w.Write("\r\n                <table id=\"configtable\" style=\"width: 100%; z-index: 105;" +
                            "\">\r\n                    ");
                    // When hasdemotickets is true, a Demo data row comes first. It runs
                    // HelpdeskSetupActions.aspx with action deletedemodatadisplay through
                    // Server.Execute, inline in the response. The Ticket filters row below then
                    // also gets a top border.
                    if (hasdemotickets) {
                        @__w.Write("\r\n                        <tr>\r\n                            <td class=\"conf" +
                                "igcategory\" id=\"demodata\" style=\"border-bottom:1px solid #b6b6b6; cursor: poin" +
                                "ter;\">\r\n                                <div style=\"float: left;\">");
                        @__w.Write(GARTATRO.Tr.Do("Demo data"));
                        @__w.Write("&nbsp;</div>\r\n                                &nbsp;\r\n                                <img s" +
                                "tyle=\"width: 16px; height: 16px;\" alt=\"\" align=\"absbottom\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        this.WriteUTF8ResourceString(@__w, 43154, 312, true);
                        this.Server.Execute((GARTATRO.General.PathPrefix() + "configuration/HelpdeskSetup/HelpdeskSetupActions." +
                                "aspx?action=deletedemodatadisplay&config=-1"));
                        @__w.Write("\r\n                            </td>\r\n                        </tr>\r\n       " +
                                "             ");
                    }
                    @__w.Write("\r\n                    <tr>\r\n                        <td class=\"configcatego" +
                            "ry\" id=\"ticketfiltermenu\" style=\"border-bottom:1px solid #b6b6b6; cursor: pointer" +
                            ";");
                    if (hasdemotickets) {
                        @__w.Write("border-top:1px solid #b6b6b6;");
                    }
                    @__w.Write("\">\r\n                            <div style=\"float: left; width: 81px;\">");
                    @__w.Write(GARTATRO.Tr.Do("Ticket filters"));
                    this.WriteUTF8ResourceString(@__w, 43466, 459, true);
                    @__w.Write(GARTATRO.Tr.Do("Apply filter"));
                    @__w.Write("\"><img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("images/lightning.png\" alt=\"\">");
                    @__w.Write(GARTATRO.Tr.Do("Apply filter"));
                    @__w.Write("</a></td>\r\n                                    <td><a href=\"#\" id=\"clearfilt" +
                            "ers\" class=\"btn\" style=\"color: #333333; text-decoration: none; margin-left: 2px" +
                            "; margin-top: 5px; height: 16px; padding-top: 4px;padding: 4px 4px;\" title=\"");
                    @__w.Write(GARTATRO.Tr.Do("Clear filter"));
                    @__w.Write("\"><img width=\"14\" height=\"14\" align=\"absbottom\" src=\"");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("images/minus16.png\" alt=\"\"></a></td>\r\n                                    <td>" +
                            "");
                    if (GARTATRO.User.Current().IsAgent()) {
                        @__w.Write("<a class=\"btn\" style=\"float: right; font-weight: normal; color: #333333; tex" +
                                "t-decoration: none; margin-left: 2px; margin-top: 5px;padding: 4px 4px;\" href" +
                                "=\"#\" id=\"addcustomfilter\" title=\"");
                        @__w.Write(GARTATRO.Tr.Do("Save filter"));
                        @__w.Write("\"><img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/save.png\" alt=\"\"></a>");
                    }
                    @__w.Write("</td>\r\n                                </tr>\r\n                            </table>\r" +
                            "\n                        </td>\r\n                    </tr>\r\n                    " +
                            "");
                    if (GARTATRO.User.Current().IsAgent()) {
                        this.WriteUTF8ResourceString(@__w, 43925, 394, true);
                        @__w.Write(GARTATRO.Tr.Do("Custom fields shown"));
                        @__w.Write("\"><img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/customfields.png\" alt=\"\">&nbsp;");
                        @__w.Write(GARTATRO.Tr.Do("Custom fields shown"));
                        @__w.Write("&nbsp;(<span>0</span>)</a>\r\n                                        </td>\r\n          " +
                                "                          </tr>\r\n                                </table>\r\n" +
                                "                            </td>\r\n                        </tr>\r\n           " +
                                "         ");
                    }
                    this.WriteUTF8ResourceString(@__w, 44319, 423, true);
                    @__w.Write(GARTATRO.Tr.Do("Search"));
                    @__w.Write("...\" autocomplete=\"off\"/>\r\n                                <dl id=\"ticketf" +
                            "ilters\" style=\"width: 200px;\">\r\n                                    <dt class" +
                            "=\"filtercategory\" unselectable=\"on\">\r\n                                       " +
                            " ");
                    @__w.Write(GARTATRO.Tr.Do("Search"));
                    @__w.Write("&nbsp;     \r\n                                        <img class=\"infoImageBal" +
                            "loon\" style=\"cursor: help; margin-right-left: 5px; margin-top: 3px;\" src=\"");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("images/unknown16.png\" width=\"12\" height=\"12\" rel=\"1");
                    @__w.Write(global::System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("search_help")));
                    @__w.Write("\"/>\r\n                                        <span class=\"");
                    // filteritems holds one expanded flag per sidebar category: [10] search, [0]
                    // date, [1] status, [2] type, [3] priority, [4] team, [5] agents, [6] users,
                    // [7] source. A false flag writes the collapsed class on the arrow and
                    // display:none on the matching dd.
                    if ( !(filteritems[10])) {
                        @__w.Write("collapsed ");
                    }
                    // The glyph is the entity &#x25BE; when expanded and &#x25B4; when collapsed.
                    // Only the last hex digit is switched.
                    @__w.Write("unicodefont\">&#x25B");
                    @__w.Write(filteritems[10] ? "E" : "4");
                    @__w.Write(";</span>\r\n                                    </dt>\r\n                       " +
                            "             <dd ");
                    if ( !(filteritems[10])) {
                        @__w.Write("style=\"display: none;\"");
                    }
                    @__w.Write(">\r\n                                        <div style=\"position: relative;\">" +
                            "\r\n                                            <input type=\"text\" id=\"ticket" +
                            "searchleft\" placeholder=\"");
                    @__w.Write(GARTATRO.Tr.Do("Search"));
                    this.WriteUTF8ResourceString(@__w, 44742, 442, true);
                    @__w.Write(GARTATRO.Tr.Do("Empty"));
                    @__w.Write("!</label>\r\n                                        </div>\r\n                 " +
                            "                   </dd>\r\n                                    <dt class=" +
                            "\"filtercategory\" unselectable=\"on\">");
                    @__w.Write(GARTATRO.Tr.Do("Date filter"));
                    @__w.Write("&nbsp;<span class=\"");
                    if ( !(filteritems[0])) {
                        @__w.Write("collapsed ");
                    }
                    @__w.Write(" unicodefont\">&#x25B");
                    @__w.Write(filteritems[0] ? "E" : "4");
                    @__w.Write(";</span><a href=\"#\" data-sel=\"0\" class=\"filterselectall\" ");
                    // When a category is expanded, its select-all tick link is written with
                    // display:block. Collapsed categories leave that link's visibility to the
                    // stylesheet.
                    if (filteritems[0]) {
                        @__w.Write("style=\"display: block;\"");
                    }
                    @__w.Write(" title=\"");
                    @__w.Write(global::System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Select all")));
                    @__w.Write("\"><img alt=\"\" src=\"");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("images/tick.png\" width=\"14\" height=\"14\"/></a><div style=\"position: relative;\"><i" +
                            "mg alt=\"\" class=\"filtercatfilled\" style=\"display: none;\" width=\"8\" height=" +
                            "\"8\" src=\"");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("images/asterisk_y.png\" title=\"");
                    @__w.Write(GARTATRO.Tr.Do("Has some filters"));
                    @__w.Write("\"/></div></dt>\r\n                                    <dd ");
                    if ( !(filteritems[0])) {
                        @__w.Write("style=\"display: none;\"");
                    }
                    this.WriteUTF8ResourceString(@__w, 45184, 297, true);
                    @__w.Write(GARTATRO.Tr.Do("From"));
                    this.WriteUTF8ResourceString(@__w, 45481, 544, true);
                    @__w.Write(GARTATRO.Tr.Do("To"));
                    this.WriteUTF8ResourceString(@__w, 46025, 321, true);
                    // Writes today's date in the user's DateFormat. If the format string is
                    // invalid, ToString throws FormatException, the empty catch absorbs it, and no
                    // date text is written at this point.
                    try {
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(System.DateTime.Now.ToString(GARTATRO.User.Current().DateFormat)));
                    }
                    catch {
                    }
                    this.WriteUTF8ResourceString(@__w, 46346, 333, true);
                    @__w.Write(GARTATRO.Tr.Do("Status"));
                    @__w.Write("&nbsp;\r\n                                        <span class=\"");
                    if ( !(filteritems[1])) {
                        @__w.Write("collapsed ");
                    }
                    @__w.Write("unicodefont\">&#x25B");
                    @__w.Write(filteritems[1] ? "E" : "4");
                    @__w.Write(";</span>\r\n                                        <a href=\"#\" data-sel=\"0\" " +
                            "class=\"filterselectall\" ");
                    if (filteritems[1]) {
                        @__w.Write("style=\"display: block;\"");
                    }
                    @__w.Write(" title=\"");
                    @__w.Write(global::System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Select all")));
                    @__w.Write("\"><img alt=\"\" src=\"");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("images/tick.png\" width=\"14\" height=\"14\"/></a>\r\n                            " +
                            "            <div style=\"position: relative;\"><img class=\"filtercatfilled\" style" +
                            "=\"display: none;\" width=\"8\" height=\"8\" src=\"");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("images/asterisk_y.png\" title=\"");
                    @__w.Write(GARTATRO.Tr.Do("Has some filters"));
                    @__w.Write("\"/></div>\r\n                                    </dt>\r\n                       " +
                            "             <dd  ");
                    if ( !(filteritems[1])) {
                        @__w.Write("style=\"display: none;\"");
                    }
                    @__w.Write(">\r\n                                        <table id=\"statusfilters\" cellsp" +
                            "acing=\"0\" cellpadding=\"1\">\r\n                                            ");
                    // Agents see every state as a checkbox, while non-agents see only states with
                    // ReplacementID 0. The checkbox id and name are "status" followed by the
                    // StateID, and the label's for attribute matches them, so clicking the label
                    // toggles the box. StateID 3, for example, gives id status3.
                    foreach (GARTATRO.Models.State state in ticketstates.Values) {
                        if ((GARTATRO.User.Current().IsAgent() 
                                    || (state.ReplacementID == 0))) {
                            @__w.Write("\r\n                                                    <tr data-id=\"");
                            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(state.StateID));
                            @__w.Write("\">\r\n                                                        <td vali" +
                                    "gn=\"top\"><input type=\"checkbox\" id=\"status");
                            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(state.StateID));
                            @__w.Write("\" name=\"status");
                            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(state.StateID));
                            @__w.Write("\"/></td>\r\n                                                        <td valign=\"t" +
                                    "op\"><label for=\"status");
                            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(state.StateID));
                            @__w.Write("\"><span class=\"ticketstate\" style=\"");
                            @__w.Write(GARTATRO.WS.HelpdeskActions.GetTicketStateStyle(state.StateID.ToString()));
                            @__w.Write(";  \" title=\"");
                            // The title attribute holds the state's plain Name, while the visible
                            // text is its translation for the user's Lang, and long names are cut
                            // off with an ellipsis.
                            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(state.Name));
                            @__w.Write("\"><p style=\"text-overflow: ellipsis; overflow:hidden;max-width: 13" +
                                    "0px; padding:0;margin:0;\">");
                            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(state.GetNameTranslation(GARTATRO.User.Current().Lang)));
                            @__w.Write("</p></span></label></td>\r\n                                            " +
                                    "        </tr>  \r\n                                                ");
                        }
                    }
                    @__w.Write("\r\n                                        </table>\r\n                           " +
                            "         </dd>\r\n                                    <dt class=\"filtercategory" +
                            "\" unselectable=\"on\">");
                    @__w.Write(GARTATRO.Tr.Do("Type"));
                    @__w.Write("&nbsp;<span class=\"");
                    if ( !(filteritems[2])) {
                        @__w.Write("collapsed ");
                    }
                    @__w.Write(" unicodefont\">&#x25B");
                    @__w.Write(filteritems[2] ? "E" : "4");
                    @__w.Write(";</span><a href=\"#\" data-sel=\"0\" class=\"filterselectall\" ");
                    if (filteritems[2]) {
                        @__w.Write("style=\"display: block;\"");
                    }
                    @__w.Write(" title=\"");
                    @__w.Write(global::System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Select all")));
                    @__w.Write("\"><img alt=\"\" src=\"");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("images/tick.png\" width=\"14\" height=\"14\"/></a><div style=\"position: relative;" +
                            "\"><img alt=\"\" class=\"filtercatfilled\" style=\"display: none;\" width=\"8\" heig" +
                            "ht=\"8\" src=\"");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("images/asterisk_y.png\" title=\"");
                    @__w.Write(GARTATRO.Tr.Do("Has some filters"));
                    @__w.Write("\"/></div></dt>\r\n                                    <dd ");
                    if ( !(filteritems[2])) {
                        @__w.Write("style=\"display: none;\"");
                    }
                    @__w.Write(">\r\n                                        <table id=\"typefilters\" cellspac" +
                            "ing=\"0\" cellpadding=\"1\">\r\n                                            ");
                    // Ticket types follow the same visibility rule as states: agents see all of
                    // them, non-agents only those with ReplacementID 0. The icon is taken from
                    // helpdesk/icons/ using the type's Icon file name.
                    foreach (GARTATRO.Models.TicketType tickettype in tickettypes.Values) {
                        if ((GARTATRO.User.Current().IsAgent() 
                                    || (tickettype.ReplacementID == 0))) {
                            @__w.Write("\r\n                                                    <tr data-id=\"");
                            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(tickettype.TicketTypeID));
                            @__w.Write("\">\r\n                                                        <td vali" +
                                    "gn=\"top\"><input type=\"checkbox\" id=\"type");
                            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(tickettype.TicketTypeID));
                            @__w.Write("\" name=\"type");
                            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(tickettype.TicketTypeID));
                            @__w.Write("\"/></td>\r\n                                                        <td" +
                                    " valign=\"top\"><label style=\"font-weight: bold;white-space: nowrap;overflo" +
                                    "w: hidden;text-overflow: ellipsis;width: 144px;\" for=\"type");
                            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(tickettype.TicketTypeID));
                            @__w.Write("\" title=\"");
                            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(tickettype.GetNameTranslation(GARTATRO.User.Current().Lang)));
                            @__w.Write("\"><img align=\"absbottom\" alt=\"\" src=\"");
                            @__w.Write(GARTATRO.General.PathPrefix());
                            @__w.Write("helpdesk/icons/");
                            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(tickettype.Icon));
                            @__w.Write("\" width=\"16\" height=\"16\"/>&nbsp;");
                            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(tickettype.GetNameTranslation(GARTATRO.User.Current().Lang)));
                            @__w.Write("</label></td>\r\n                                                    " +
                                    "</tr>  \r\n                                                ");
                        }
                    }
                    @__w.Write("\r\n                                        </table>\r\n                           " +
                            "         </dd>\r\n                                    ");
                    // Priority, Agentteam, Agents, Users and Source appear only for agents.
                    // Non-agents see just the search, date, status and type categories here.
                    if (GARTATRO.User.Current().IsAgent()) {
                        @__w.Write("\r\n                                        <dt class=\"filtercategory\" unsele" +
                                "ctable=\"on\">");
                        @__w.Write(GARTATRO.Tr.Do("Priority"));
                        @__w.Write("&nbsp;<span class=\"");
                        if ( !(filteritems[3])) {
                            @__w.Write("collapsed ");
                        }
                        @__w.Write(" unicodefont\">&#x25B");
                        @__w.Write(filteritems[3] ? "E" : "4");
                        @__w.Write(";</span><a href=\"#\" data-sel=\"0\" class=\"filterselectall\" ");
                        if (filteritems[3]) {
                            @__w.Write("style=\"display: block;\"");
                        }
                        @__w.Write(" title=\"");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Select all")));
                        @__w.Write("\"><img alt=\"\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/tick.png\" width=\"14\" height=\"14\"/></a><div style=\"position: re" +
                                "lative;\"><img class=\"filtercatfilled\" style=\"display: none;\" width=\"8\" h" +
                                "eight=\"8\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/asterisk_y.png\" title=\"");
                        @__w.Write(GARTATRO.Tr.Do("Has some filters"));
                        @__w.Write("\"/></div></dt>\r\n                                        <dd ");
                        if ( !(filteritems[3])) {
                            @__w.Write("style=\"display: none;\"");
                        }
                        @__w.Write(">\r\n                                            <table id=\"priorityfilter" +
                                "s\" cellspacing=\"0\" cellpadding=\"1\">\r\n                                     " +
                                "           ");
                        foreach (GARTATRO.Models.Priority priority in priorities.Values) {
                            @__w.Write("\r\n                                                    <tr data-id=\"");
                            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(priority.PriorityID));
                            @__w.Write("\">\r\n                                                        <td vali" +
                                    "gn=\"top\"><input type=\"checkbox\" id=\"priority");
                            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(priority.PriorityID));
                            @__w.Write("\" name=\"priority");
                            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(priority.PriorityID));
                            @__w.Write("\"/></td>\r\n                                                        <td" +
                                    " valign=\"top\"><label for=\"priority");
                            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(priority.PriorityID));
                            // Each priority label is drawn as a badge with white bold text, using
                            // the priority's Color as its background and capped at 140px wide.
                            @__w.Write("\" ><span style=\"background-color: ");
                            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(priority.Color));
                            @__w.Write("; border-radius: 5px 5px 5px 5px; color: #FFFFFF; font-weight: bold; pa" +
                                    "dding: 3px;text-overflow: ellipsis;overflow: hidden;max-width: 140px;display" +
                                    ": block;white-space:nowrap;float: left\" title=\"");
                            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(priority.GetNameTranslation(GARTATRO.User.Current().Lang)));
                            @__w.Write("\">");
                            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(priority.GetNameTranslation(GARTATRO.User.Current().Lang)));
                            @__w.Write("</span></label></td>\r\n                                                    " +
                                    "</tr>  \r\n                                                ");
                        }
                        @__w.Write("\r\n                                            </table>\r\n                   " +
                                "                     </dd>\r\n                                    \r\n    " +
                                "                                    <dt class=\"filtercategory\" unselectable" +
                                "=\"on\">");
                        @__w.Write(GARTATRO.Tr.Do("Agentteam"));
                        @__w.Write("&nbsp;<span class=\"");
                        if ( !(filteritems[4])) {
                            @__w.Write("collapsed ");
                        }
                        @__w.Write(" unicodefont\">&#x25B");
                        @__w.Write(filteritems[4] ? "E" : "4");
                        @__w.Write(";</span><a href=\"#\" data-sel=\"0\" class=\"filterselectall\" ");
                        if (filteritems[4]) {
                            @__w.Write("style=\"display: block;\"");
                        }
                        @__w.Write(" title=\"");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Select all")));
                        @__w.Write("\"><img alt=\"\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/tick.png\" width=\"14\" height=\"14\"/></a><div style=\"position: re" +
                                "lative;\"><img alt=\"\" class=\"filtercatfilled\" style=\"display: none;\" widt" +
                                "h=\"8\" height=\"8\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/asterisk_y.png\" title=\"");
                        @__w.Write(GARTATRO.Tr.Do("Has some filters"));
                        @__w.Write("\"/></div></dt>\r\n                                        <dd ");
                        if ( !(filteritems[4])) {
                            @__w.Write("style=\"display: none;\"");
                        }
                        @__w.Write(">\r\n                                            <table id=\"teamfilters\" c" +
                                "ellspacing=\"0\" cellpadding=\"1\">\r\n                                        " +
                                "        ");
                        foreach (GARTATRO.Models.Team team in teams.Values) {
                            @__w.Write("\r\n                                                    <tr data-id=\"");
                            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(team.TeamID));
                            @__w.Write("\">\r\n                                                        <td vali" +
                                    "gn=\"top\"><input type=\"checkbox\" id=\"team");
                            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(team.TeamID));
                            @__w.Write("\" name=\"team");
                            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(team.TeamID));
                            @__w.Write("\"/></td>\r\n                                                        <td" +
                                    " valign=\"top\"><label style=\"color: ");
                            // Team labels take the team's Color as their text colour, not as a
                            // background as priorities do.
                            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(team.Color));
                            @__w.Write(";text-overflow: ellipsis;overflow: hidden;max-width: 140px;display: block" +
                                    ";white-space:nowrap;\" for=\"team");
                            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(team.TeamID));
                            @__w.Write("\" title=\"");
                            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(team.GetNameTranslation(GARTATRO.User.Current().Lang)));
                            @__w.Write("\">");
                            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(team.GetNameTranslation(GARTATRO.User.Current().Lang)));
                            @__w.Write("</label></td>\r\n                                                    " +
                                    "</tr>  \r\n                                                ");
                        }
                        @__w.Write("\r\n                                            </table>\r\n                                        </dd>\r\n                                        <dt class=\"filterca" +
                                "tegory\" unselectable=\"on\">");
                        @__w.Write(GARTATRO.Tr.Do("Agents"));
                        @__w.Write("&nbsp;<span class=\"");
                        if ( !(filteritems[5])) {
                            @__w.Write("collapsed ");
                        }
                        @__w.Write(" unicodefont\">&#x25B");
                        @__w.Write(filteritems[5] ? "E" : "4");
                        @__w.Write(";</span><div style=\"position: relative;\"><img class=\"filtercatfilled\" s" +
                                "tyle=\"display: none;\" width=\"8\" height=\"8\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/asterisk_y.png\" title=\"");
                        @__w.Write(GARTATRO.Tr.Do("Has some filters"));
                        @__w.Write("\"/></div></dt>\r\n                                        <dd ");
                        if ( !(filteritems[5])) {
                            @__w.Write("style=\"display: none;\"");
                        }
                        // The agents filter starts with an empty agentfilters list and a search
                        // box. The full set of agent names is written into agentslist, one li per
                        // agent in the order of agents.Values.
                        @__w.Write(">\r\n                                            <ul id=\"agentfilters\">" +
                                "</ul>\r\n                                            <input type=\"text\" id=" +
                                "\"addagentfilter\" name=\"addagentfilter\" placeholder=\"");
                        @__w.Write(GARTATRO.Tr.Do("Search"));
                        @__w.Write("...\" autocomplete=\"off\" style=\"width: 150px;margin-left: 6px\" class=\"st" +
                                "ylish\"/>\r\n                                            <img id=\"clearagentf" +
                                "ilter\" style=\"opacity: 0.5; cursor: pointer\" alt=\"\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/minus.png\"/>\r\n                                            <div st" +
                                "yle=\"position: relative;\">\r\n                                               " +
                                " <ul id=\"agentslist\" style=\"width: 170px;\">\r\n                               " +
                                "                     ");
                        foreach (GARTATRO.Models.Agent agent in agents.Values) {
                            @__w.Write("\r\n                                                        <li>");
                            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(agent.Name));
                            @__w.Write("</li>  \r\n                                                    ");
                        }
                        @__w.Write("\r\n                                                </ul>\r\n               " +
                                "                             </div>\r\n                                        " +
                                "</dd>\r\n                                        <dt class=\"filtercategor" +
                                "y\" unselectable=\"on\">");
                        @__w.Write(GARTATRO.Tr.Do("Users"));
                        @__w.Write("&nbsp;<span class=\"");
                        if ( !(filteritems[6])) {
                            @__w.Write("collapsed ");
                        }
                        @__w.Write(" unicodefont\">&#x25B");
                        @__w.Write(filteritems[6] ? "E" : "4");
                        @__w.Write(";</span><div style=\"position: relative;\"><img class=\"filtercatfilled\" s" +
                                "tyle=\"display: none;\" width=\"8\" height=\"8\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/asterisk_y.png\" title=\"");
                        @__w.Write(GARTATRO.Tr.Do("Has some filters"));
                        @__w.Write("\"/></div></dt>\r\n                                        <dd ");
                        if ( !(filteritems[6])) {
                            @__w.Write("style=\"display: none;\"");
                        }
                        // The users filter has an empty clientfilters list and a search box. Its
                        // remaining markup, up to the Source heading, comes from the resource
                        // slice that follows.
                        @__w.Write(">\r\n                                            <ul id=\"clientfilters\">" +
                                "</ul>\r\n                                            <input type=\"text\" id=" +
                                "\"addclientfilter\" name=\"addclientfilter\" placeholder=\"");
                        @__w.Write(GARTATRO.Tr.Do("Search"));
                        @__w.Write("...\" autocomplete=\"off\" style=\"width: 150px;margin-left: 6px;\" class=\"st" +
                                "ylish\"/>\r\n                                            <img id=\"clearclient" +
                                "filter\" style=\"opacity: 0.5;  cursor: pointer\" alt=\"\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        this.WriteUTF8ResourceString(@__w, 46679, 470, true);
                        @__w.Write(GARTATRO.Tr.Do("Source"));
                        @__w.Write("&nbsp;<span class=\"");
                        if ( !(filteritems[7])) {
                            @__w.Write("collapsed ");
                        }
                        @__w.Write(" unicodefont\">&#x25B");
                        @__w.Write(filteritems[7] ? "E" : "4");
                        @__w.Write(";</span><a href=\"#\" data-sel=\"0\" class=\"filterselectall\" ");
                        if (filteritems[7]) {
                            @__w.Write("style=\"display: block;\"");
                        }
                        @__w.Write(" title=\"");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Select all")));
                        @__w.Write("\"><img alt=\"\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/tick.png\" width=\"14\" height=\"14\"/></a><div style=\"position: re" +
                                "lative;\"><img class=\"filtercatfilled\" style=\"display: none;\" width=\"8\" h" +
                                "eight=\"8\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/asterisk_y.png\" title=\"");
                        @__w.Write(GARTATRO.Tr.Do("Has some filters"));
                        @__w.Write("\"/></div></dt>\r\n                                        <dd ");
                        if ( !(filteritems[7])) {
                            @__w.Write("style=\"display: none;\"");
                        }
                        @__w.Write(">\r\n                                            <ul id=\"sourcefilters\"" +
                                ">\r\n                                                ");
                        // Each source li carries its SourceID in data-id and as the suffix of the
                        // checkbox id and name. GetNameTranslation is called here without the
                        // user's Lang, unlike for states, types and teams.
                        foreach (GARTATRO.Models.HDSource source in hdsource.Values) {
                            @__w.Write("\r\n                                                    <li data-id=\"");
                            @__w.Write(source.SourceID);
                            @__w.Write("\"><label><input type=\"checkbox\" id=\"source");
                            @__w.Write(source.SourceID);
                            @__w.Write("\" name=\"source");
                            @__w.Write(source.SourceID);
                            @__w.Write("\"/><img align=\"absbottom\" alt=\"\" src=\"");
                            @__w.Write(GARTATRO.General.PathPrefix());
                            @__w.Write("helpdesk/icons/");
                            @__w.Write(source.Icon);
                            @__w.Write("\" width=\"16\" height=\"16\"/>&nbsp;");
                            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(source.GetNameTranslation()));
                            @__w.Write("</label></li>   \r\n                                                ");
                        }
                        @__w.Write("\r\n                                            </ul>\r\n                                        </dd>\r\n                                    ");
                    }
                    // Follow up and Other both read filteritems[0], the date filter's flag, so all
                    // three categories start expanded or collapsed together. The follow-up radios
                    // start with value 0, No specific rule, checked.
                    if (GARTATRO.User.Current().IsAgent()) {
                        @__w.Write("\r\n                                        <dt class=\"filtercategory\" unsele" +
                                "ctable=\"on\">");
                        @__w.Write(GARTATRO.Tr.Do("Follow up"));
                        @__w.Write("&nbsp;<span class=\"");
                        if ( !(filteritems[0])) {
                            @__w.Write("collapsed ");
                        }
                        @__w.Write(" unicodefont\">&#x25B");
                        @__w.Write(filteritems[0] ? "E" : "4");
                        @__w.Write(";</span><div style=\"position: relative;\"><img class=\"filtercatfilled\" s" +
                                "tyle=\"display: none;\" width=\"8\" height=\"8\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/asterisk_y.png\" title=\"");
                        @__w.Write(GARTATRO.Tr.Do("Has some filters"));
                        @__w.Write("\"/></div></dt>\r\n                                        <dd style=\"");
                        if ( !(filteritems[0])) {
                            @__w.Write("display: none;");
                        }
                        @__w.Write(" margin-bottom: 20px;\">\r\n                                            <ul id=" +
                                "\"followupfilters\">\r\n                                                <li><la" +
                                "bel><input type=\"radio\" name=\"followupfilter\" value=\"0\" checked=\"checked\"/" +
                                "><img align=\"absbottom\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/flag.png\" alt=\"\" width=\"16\" height=\"16\"/>&nbsp;");
                        @__w.Write(GARTATRO.Tr.Do("No specific rule"));
                        @__w.Write("</label></li>\r\n                                                <li><label><" +
                                "input type=\"radio\" name=\"followupfilter\" value=\"1\"/><img align=\"absbottom\" sr" +
                                "c=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/flag--arrow.png\" alt=\"\" width=\"16\" height=\"16\"/>&nbsp;");
                        @__w.Write(GARTATRO.Tr.Do("Follow ups only"));
                        @__w.Write("</label></li>  \r\n                                                <li><labe" +
                                "l><input type=\"radio\" name=\"followupfilter\" value=\"2\"/><img align=\"absbottom" +
                                "\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/flag--exclamation.png\" alt=\"\" width=\"16\" height=\"16\"/>&nbsp;");
                        @__w.Write(GARTATRO.Tr.Do("Current and overdue"));
                        @__w.Write("</label></li>\r\n                                                <li><label" +
                                "><input type=\"radio\" name=\"followupfilter\" value=\"3\"/><img align=\"absbottom" +
                                "\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/flag--minus.png\" alt=\"\" width=\"16\" height=\"16\"/>&nbsp;");
                        @__w.Write(GARTATRO.Tr.Do("Hide follow ups"));
                        @__w.Write("</label></li>\r\n                                            </ul>\r\n       " +
                                "                                 </dd>\r\n\r\n                                   " +
                                "     ");
                        // Custom fields come from GetClonedCachedCustomFields. When there are
                        // none, the whole category is left out. When there are some, it always
                        // starts collapsed, whatever filteritems holds.
                        System.Collections.Generic.Dictionary<int, GARTATRO.Models.HDCustomField> customfields = GARTATRO.Controllers.HDCustomFieldController.GetClonedCachedCustomFields();
                        if ((customfields.Count > 0)) {
                            @__w.Write("\r\n                                            <dt class=\"filtercategory\" uns" +
                                    "electable=\"on\">");
                            @__w.Write(GARTATRO.Tr.Do("Custom fields"));
                            @__w.Write("&nbsp;<span class=\"collapsed unicodefont\">&#x25B4;</span><a href=\"#\" " +
                                    "data-sel=\"0\" class=\"filterselectall\" title=\"");
                            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Select all")));
                            @__w.Write("\"><img alt=\"\" src=\"");
                            @__w.Write(GARTATRO.General.PathPrefix());
                            @__w.Write("images/tick.png\" width=\"14\" height=\"14\"/></a><div style=\"position: relativ" +
                                    "e;\"><img class=\"filtercatfilled\" style=\"display: none;\" width=\"8\" height" +
                                    "=\"8\" src=\"");
                            @__w.Write(GARTATRO.General.PathPrefix());
                            @__w.Write("images/asterisk_y.png\" title=\"");
                            @__w.Write(GARTATRO.Tr.Do("Has some filters"));
                            @__w.Write("\"/></div></dt>\r\n                                            <dd style=\"di" +
                                    "splay: none; margin-bottom: 20px;\">\r\n                                        " +
                                    "        <ul id=\"customfieldsfilters\">\r\n                                     " +
                                    "               ");
                            foreach (System.Collections.Generic.KeyValuePair<int, GARTATRO.Models.HDCustomField> customfield in customfields) {
                                @__w.Write("\r\n                                                    <li data-id=\"");
                                @__w.Write(customfield.Key);
                                // The translated field name is written three times: as the li
                                // title, as the label title and as the visible text. Each copy is
                                // HTML-encoded.
                                @__w.Write("\" style=\"margin-bottom: 5px;\" title=\"");
                                @__w.Write(global::System.Web.HttpUtility.HtmlEncode(customfield.Value.GetNameTranslation(GARTATRO.User.Current().Lang)));
                                @__w.Write("\">\r\n                                                        <label styl" +
                                        "e=\"white-space: nowrap;overflow: hidden;text-overflow: ellipsis;\"" +
                                        " title=\"");
                                @__w.Write(global::System.Web.HttpUtility.HtmlEncode(customfield.Value.GetNameTranslation(GARTATRO.User.Current().Lang)));
                                @__w.Write("\"><input type=\"checkbox\"/>&nbsp;");
                                @__w.Write(global::System.Web.HttpUtility.HtmlEncode(customfield.Value.GetNameTranslation(GARTATRO.User.Current().Lang)));
                                @__w.Write("</label>\r\n                                                        <span style" +
                                        "=\"margin-left: 25px; display: none;\">\r\n                                 " +
                                        "                           ");
                                // Picks one input per field type. Text, Memo, Date_and_Time, Time
                                // and Checked_List get a plain text box. Date gets a datepicker
                                // box, and Yes_or_No a fixed select. List, Radiobutton_List and
                                // Static_List get a select of the field's values. The two range
                                // types get timepicker or datetimepicker boxes, and Add_on_List
                                // gets a multiselect table plus a hidden input. Any other type
                                // gets an empty span.
                                switch (customfield.Value.Type) {
                                    case GARTATRO.Enums.HDCustomFieldType.Text:
                                    case GARTATRO.Enums.HDCustomFieldType.Memo:
                                    case GARTATRO.Enums.HDCustomFieldType.Date_and_Time:
                                    case GARTATRO.Enums.HDCustomFieldType.Time:
                                    case GARTATRO.Enums.HDCustomFieldType.Checked_List:
                                        @__w.Write(" \r\n                                                              " +
                                                "      <input type=\"text\" style=\"width: 150px;\" class=\"stylish\"/>" +
                                                "\r\n                                                               " +
                                                "     ");
                                        break;
                                    case GARTATRO.Enums.HDCustomFieldType.Date:
                                        @__w.Write(" \r\n                                                            " +
                                                "        <input type=\"text\" class=\"datepicker stylish\" style=\"width" +
                                                ": 150px;\"/>\r\n                                                        " +
                                                "            ");
                                        break;
                                    // The option values are fixed strings: empty for no selection,
                                    // "No Value", "1" for yes and "0" for no. The Tr.Do results
                                    // are used only as the visible labels.
                                    case GARTATRO.Enums.HDCustomFieldType.Yes_or_No:
                                        @__w.Write(" \r\n                                                                    <select style=\"width: 150px; font-size: 11px;\" class=\"stylish\">\r\n                                                                        <option value=\"\">");
                                        @__w.Write(GARTATRO.Tr.Do("None Selected..."));
                                        @__w.Write("</option>\r\n                                                                        <option value=\"No Value\">");
                                        @__w.Write(GARTATRO.Tr.Do("No Value"));
                                        @__w.Write("</option>\r\n                                                                        <option value=\"1\">");
                                        @__w.Write(GARTATRO.Tr.Do("Yes"));
                                        @__w.Write("</option>\r\n                                                                        <option value=\"0\">");
                                        @__w.Write(GARTATRO.Tr.Do("No"));
                                        @__w.Write("</option>\r\n                                                                    </select>\r\n                                                                    ");
                                        break;
                                    case GARTATRO.Enums.HDCustomFieldType.List:
                                    case GARTATRO.Enums.HDCustomFieldType.Radiobutton_List:
                                    case GARTATRO.Enums.HDCustomFieldType.Static_List:
                                        @__w.Write(" \r\n                                                                    <select style=\"width: 150px; font-size: 11px;\" class=\"stylish\">\r\n                                                                        <option value=\"\">");
                                        @__w.Write(GARTATRO.Tr.Do("None Selected..."));
                                        @__w.Write("</option>\r\n                                                                        <option value=\"No Value\">");
                                        @__w.Write(GARTATRO.Tr.Do("No Value"));
                                        @__w.Write("</option>\r\n                                                                        ");
                                        foreach (System.Collections.Generic.KeyValuePair<int, GARTATRO.Models.CustomFieldValue> value in customfield.Value.Values) {
                                            // Values named exactly "Filled In" are left out. The
                                            // comparison is case-sensitive, so "filled in" would
                                            // still be listed.
                                            if ((value.Value.Name != "Filled In")) {
                                                @__w.Write("\r\n                                                                               <option value=\"");
                                                @__w.Write(global::System.Web.HttpUtility.HtmlEncode(value.Value.Name));
                                                @__w.Write("\">");
                                                @__w.Write(global::System.Web.HttpUtility.HtmlEncode(value.Value.Name));
                                                @__w.Write("</option>\r\n                                                                           ");
                                            }
                                        }
                                        @__w.Write("\r\n                                                                    </select>\r\n                                                                    ");
                                        break;
                                    case GARTATRO.Enums.HDCustomFieldType.Time_Range:
                                        @__w.Write(" <input type=\"text\" class=\"timepicker stylish\" style=\"width: 150px;\"/>\r\n                                                                    ");
                                        break;
                                    case GARTATRO.Enums.HDCustomFieldType.Date_and_Time_Range:
                                        @__w.Write("\r\n                                                                    <input type=\"text\"  class=\'datetimepicker stylish\' type=\'text\' style=\"width: 150px;\" />\r\n                                                                    ");
                                        break;
                                    case GARTATRO.Enums.HDCustomFieldType.Add_on_List:
                                        @__w.Write("\r\n                                                                    <table class=\'multiselect\' data-id=\"");
                                        @__w.Write(customfield.Key);
                                        @__w.Write("\" style=\"width: 150px;\">\r\n                                                                    ");
                                        foreach (System.Collections.Generic.KeyValuePair<int, GARTATRO.Models.CustomFieldValue> value in customfield.Value.Values) {
                                            if ((value.Value.Name != "Filled In")) {
                                                @__w.Write("\r\n                                                                                <tr><td value=\"");
                                                @__w.Write(global::System.Web.HttpUtility.HtmlEncode(value.Value.Name));
                                                @__w.Write("\">");
                                                @__w.Write(global::System.Web.HttpUtility.HtmlEncode(value.Value.Name));
                                                @__w.Write("</td></tr>\r\n                                                                            ");
                                            }
                                        }
                                        // The hidden input's id is the field key, the same number
                                        // written in the table's data-id. Field 12, for example,
                                        // gives data-id="12" and id="12".
                                        @__w.Write("\r\n                                                                    </table>\r\n                                                                    <input type=\'hidden\' id=\"");
                                        @__w.Write(customfield.Key);
                                        @__w.Write("\"/>\r\n                                                                    ");
                                        break;
                                }
                                @__w.Write("\r\n                                                        </span>\r\n  " +
                                        "                                                  </li>  \r\n        " +
                                        "                                            ");
                            }
                            @__w.Write("\r\n                                                </ul>\r\n            " +
                                    "                                </dd>\r\n                                 " +
                                    "       ");
                        }
                        @__w.Write("\r\n\r\n                                        <dt class=\"filtercategory\" unse" +
                                "lectable=\"on\">");
                        @__w.Write(GARTATRO.Tr.Do("Other"));
                        @__w.Write("&nbsp;<span class=\"");
                        if ( !(filteritems[0])) {
                            @__w.Write("collapsed ");
                        }
                        @__w.Write(" unicodefont\">&#x25B");
                        @__w.Write(filteritems[0] ? "E" : "4");
                        @__w.Write(";</span><a href=\"#\" data-sel=\"0\" class=\"filterselectall\" ");
                        if (filteritems[0]) {
                            @__w.Write("style=\"display: block;\"");
                        }
                        @__w.Write(" title=\"");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Select all")));
                        @__w.Write("\"><img alt=\"\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/tick.png\" width=\"14\" height=\"14\"/></a><div style=\"position: re" +
                                "lative;\"><img class=\"filtercatfilled\" style=\"display: none;\" width=\"8\" h" +
                                "eight=\"8\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/asterisk_y.png\" title=\"");
                        @__w.Write(GARTATRO.Tr.Do("Has some filters"));
                        @__w.Write("\"/></div></dt>\r\n                                        <dd style=\"");
                        if ( !(filteritems[0])) {
                            @__w.Write("display: none;");
                        }
                        // The Other list holds independent checkboxes with fixed ids: assigned,
                        // unassigned, related, subscribedfilter, then one from the resource slice,
                        // and finally slaovertime, agentinit and unanswered.
                        @__w.Write(" margin-bottom: 20px;\">\r\n                                            <ul id=" +
                                "\"otherfilters\">  \r\n                                                <li><l" +
                                "abel><input type=\"checkbox\" id=\"assigned\" name=\"assigned\"/><img align=\"absb" +
                                "ottom\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/active_agent.png\" alt=\"\" width=\"16\" height=\"16\"/>&nbsp;");
                        @__w.Write(GARTATRO.Tr.Do("Assigned to me"));
                        @__w.Write("</label></li>\r\n                                                <li><label><" +
                                "input type=\"checkbox\" id=\"unassigned\" name=\"unassigned\"/><img align=\"absbottom" +
                                "\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/user2--minus.png\" alt=\"\" width=\"16\" height=\"16\"/>&nbsp;");
                        @__w.Write(GARTATRO.Tr.Do("Unassigned"));
                        @__w.Write("</label></li>\r\n                                                <li><label><" +
                                "input type=\"checkbox\" id=\"related\" name=\"related\"/><img align=\"absbottom\" s" +
                                "rc=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/users.png\" alt=\"\" width=\"16\" height=\"16\"/>&nbsp;");
                        @__w.Write(GARTATRO.Tr.Do("Related"));
                        @__w.Write("</label></li>\r\n                                                <li><labe" +
                                "l><input type=\"checkbox\" id=\"subscribedfilter\" name=\"subscribedfilter\"/><img a" +
                                "lign=\"absbottom\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/layer--arrow.png\" alt=\"\" width=\"16\" height=\"16\"/>&nbsp;");
                        @__w.Write(GARTATRO.Tr.Do("Subscribed to"));
                        this.WriteUTF8ResourceString(@__w, 47149, 310, true);
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/layout_ignore.png\" alt=\"\" width=\"16\" height=\"16\"/>&nbsp;");
                        @__w.Write(GARTATRO.Tr.Do("Ignored tickets"));
                        @__w.Write("</label></li>\r\n                                                <li><label>" +
                                "<input type=\"checkbox\" id=\"slaovertime\" name=\"slaovertime\"/><img align=\"absbott" +
                                "om\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/alarm-clock-select-remain.png\" alt=\"\" width=\"16\" height=\"16\"/>&n" +
                                "bsp;SLA ");
                        @__w.Write(GARTATRO.Tr.Do("overtime"));
                        @__w.Write("</label></li>\r\n                                                <li><label>" +
                                "<input type=\"checkbox\" id=\"agentinit\" name=\"agentinit\"/><img align=\"absbottom" +
                                "\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/agentinit.png\" alt=\"\" width=\"16\" height=\"16\"/>&nbsp;");
                        @__w.Write(GARTATRO.Tr.Do("Agent initiated"));
                        @__w.Write("</label></li>\r\n                                                <li><label>" +
                                "<input type=\"checkbox\" id=\"unanswered\" name=\"unanswered\"/><img align=\"absbottom" +
                                "\" src=\"");
                        @__w.Write(GARTATRO.General.PathPrefix());
                        @__w.Write("images/layers-question.png\" alt=\"\" width=\"16\" height=\"16\"/>&nbsp;");
                        @__w.Write(GARTATRO.Tr.Do("Unanswered"));
                        @__w.Write("</label></li>\r\n                                            </ul>\r\n      " +
                                "                                  </dd>\r\n                                   " +
                                " ");
                    }
                    this.WriteUTF8ResourceString(@__w, 47459, 273, true);
                }
                else if ((tabid == -3)) {
                    // The knowledgebase search box is filled from Session["kbsrch"], URL-decoded
                    // and then HTML-encoded. This happens only when the request has a srch value
                    // and the session entry exists; otherwise the box starts empty.
                    this.WriteUTF8ResourceString(@__w, 47732, 258, true);
                    @__w.Write(GARTATRO.Tr.Do("Search"));
                    this.WriteUTF8ResourceString(@__w, 47990, 524, true);
                    @__w.Write(global::System.Web.HttpUtility.HtmlEncode(((this.Request["srch"] != null) 
                                    && (this.Session["kbsrch"] != null))
                                    ? System.Web.HttpUtility.UrlDecode(this.Session["kbsrch"].ToString()) : ""));
                    @__w.Write("\"/>\r\n                                                <a id=\"kbsearchbt" +
                            "nleft\" style=\"float: right; margin-right: 7px; position: absolute; left: 175px;" +
                            "top: 4px; cursor: pointer;\"><img width=\"16\" height=\"16\" align=\"absbottom\" src=" +
                            "\"");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    @__w.Write("images/searchicon.png\" alt=\"\" title=\"");
                    @__w.Write(GARTATRO.Tr.Do("Search"));
                    this.WriteUTF8ResourceString(@__w, 48514, 285, true);
                    @__w.Write(GARTATRO.Tr.Do("Too short"));
                    this.WriteUTF8ResourceString(@__w, 48799, 540, true);
                    @__w.Write(GARTATRO.Tr.Do("Categories"));
                    this.WriteUTF8ResourceString(@__w, 49339, 508, true);
                    @__w.Write(GARTATRO.Tr.Do("All categories"));
                    @__w.Write("</span>&nbsp;<span style=\"font-size: 10px;\">(");
                    // The All categories count is the total of kbcategories.Values. The rows below
                    // list only categories whose id is a key in Session["kbcategories"]. With five
                    // categories of which three are keys, the header reads (5) above three rows.
                    @__w.Write(global::System.Web.HttpUtility.HtmlEncode(kbcategories.Values.Count));
                    @__w.Write(")</span></div></td>\r\n                                            </tr>\r\n    " +
                            "                                        ");
                    foreach (GARTATRO.Models.KBCategory cat in kbcategories.Values) {
                        // A category is listed whenever its KBCatergoryID is a key of the session
                        // dictionary, whatever its bool value. The New article button, by
                        // contrast, needs at least one true value.
                        if (((System.Collections.Generic.Dictionary<int, bool>)(this.Session["kbcategories"])).ContainsKey(cat.KBCatergoryID)) {
                            @__w.Write("\r\n                                                    <tr data-catid=\"");
                            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(cat.KBCatergoryID));
                            this.WriteUTF8ResourceString(@__w, 49847, 329, true);
                            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(cat.Color));
                            @__w.Write("; color:  ");
                            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(cat.Color));
                            @__w.Write(";\">..</span>\r\n                                                       " +
                                    "     <span style=\"width: 90%; margin-left: 10px; float: right;\">");
                            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(cat.GetNameTranslation()));
                            @__w.Write("&nbsp;&nbsp;(");
                            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(cat.ArticleCount));
                            @__w.Write(")</span>\r\n                                                        </div></td>\r\n                                                    </tr> \r\n                                            ");
                        }
                    }
                    @__w.Write("\r\n                                        </table>\r\n                                    </div>\r\n                                </td>\r\n                            " +
                            "</tr>\r\n                        </table>\r\n                    ");
                }
                else if (((tabid < -4) 
                            || (tabid == 0))) {
                    @__w.Write("\r\n                    <table id=\"configtable\" style=\"width: 100%; z-index: 105" +
                            ";\">\r\n                        <tr>\r\n                            <td>\r\n            " +
                            "                    <p style=\"margin-top: 0px; background-image: url(\'");
                    @__w.Write(GARTATRO.General.PathPrefix());
                    this.WriteUTF8ResourceString(@__w, 50176, 475, true);
                }
                else {
                    this.WriteUTF8ResourceString(@__w, 50651, 604, true);
                }
                @__w.Write("\r\n            <br />\r\n        </div>\r\n    ");
            }
            @__w.Write("\r\n    \r\n    <div id=\"hdcontent\">\r\n     ");
            // Renders helpdeskcontent, child 1, inside hdcontent. The hidden ticketdescription div
            // is written after it.
            parameterContainer.Controls[1].RenderControl(@__w);
            @__w.Write("\r\n     <div id=\"ticketdescription\" class=\"hide\">Text</div>\r\n     </div>\r\n\r\n" +
                    "     ");
            {
                {
                    // Non-administrator agents get a hidden hddashboardtabdiv. When lasttickets is
                    // empty, only the outer table shell is written, with no Last Viewed Tickets
                    // cell.
                    if (( GARTATRO.User.Current().IsAgent() 
                                && !GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.Administration))) {
                        @__w.Write("\r\n        <div id=\"hddashboardtabdiv\" style=\"display: none;\">\r\n            <div>&nbsp;</div>\r\n            <div>\r\n                <table>\r\n                    ");
                        if ((lasttickets.Count > 0)) {
                            @__w.Write("\r\n                        <td valign=\"top\" class=\"stipleft\">\r\n                             <div class=\"menutopbox\" style=\"border-top:1px solid #CCCCCC; min-width: 115px;\">");
                            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Last Viewed Tickets")));
                            this.WriteUTF8ResourceString(@__w, 51255, 258, true);
                            // Copies the keys of lasttickets into an array and walks the indexes
                            // from the last down to 0, pairing keys[i] with lasttickets[i]. With
                            // keys 101, 205 and 307, the rows read #307, #205, #101. Each value is
                            // read as a string array: element 0 is an icon file name, URL-encoded
                            // under helpdesk/icons/, and element 1 is the subject, HTML-encoded.
                            int[] keys = new int[lasttickets.Keys.Count];
                            lasttickets.Keys.CopyTo(keys, 0);
                            for (int i = (lasttickets.Keys.Count - 1); (i > -1); i--) {
                                @__w.Write("\r\n                                        <tr>\r\n                    " +
                                        "                        <td width=\"16\"><img width=\"16\" height=\"16\" " +
                                        "src=\"");
                                @__w.Write(GARTATRO.General.PathPrefix());
                                @__w.Write("helpdesk/icons/");
                                @__w.Write(global::System.Web.HttpUtility.UrlEncode(((string[])(lasttickets[i]))[0]));
                                @__w.Write("\" alt=\"\"/></td>\r\n                                            <td class=\"stippel\"><a style=\"display: block; white-space: nowrap; max-width:300px; *width: 300px; overflow: hidden; text-overflow: ellipsis;\" title=\"");
                                @__w.Write(global::System.Web.HttpUtility.HtmlEncode(((string[])(lasttickets[i]))[1]));
                                @__w.Write("\" href=\"");
                                @__w.Write(GARTATRO.General.PathPrefix());
                                @__w.Write("helpdesk/ticket.aspx?tid=");
                                @__w.Write(global::System.Web.HttpUtility.HtmlEncode(keys[i]));
                                @__w.Write("\">#");
                                @__w.Write(global::System.Web.HttpUtility.HtmlEncode(keys[i]));
                                @__w.Write(":&nbsp;");
                                @__w.Write(global::System.Web.HttpUtility.HtmlEncode(((string[])(lasttickets[i]))[1]));
                                @__w.Write("</a></td>\r\n                                        </tr>\r\n           " +
                                        "                         ");
                            }
                            @__w.Write("\r\n                               </table>\r\n                             </div>   \r\n                        </td>\r\n                      ");
                        }
                        @__w.Write("\r\n                </table>\r\n            </div>\r\n        </div> \r\n    ");
                    }
                }
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(helpdesk_helpdesk_master @__ctrl) {
            @__ctrl.MasterPageFile = "~/main.master";
            this.AddContentTemplate("HeadContent", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent1)));
            this.AddContentTemplate("MainContent", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent2)));
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n"));
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::ASP.helpdesk_helpdesk_master.@__stringResource, 0);
            this.@__BuildControlTree(this);
        }
    }
}
