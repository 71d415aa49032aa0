/*
 * Builds a jQuery UI datepicker locale script for each request. Every visible label is the Tr.Do
 * result for its English name: the button texts, the month and day names in long, short and
 * minimal form, and the week header. dateFormat comes from the current user's JDateFormat. One
 * resource slice comes first, then literal writes wrap each value in quotes and commas to form a
 * JavaScript object, which the script's tail registers as the "variable" regional entry and
 * applies as the picker default. Setup runs in page order: a static load in the constructor, then
 * the pointer and render delegate in FrameworkInitialize, then output.
 */
namespace ASP
{
    #line 1 "~/js/jquery.ui.datepicker-variable.js.aspx"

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
    using GARTATRO;


    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class js_jquery_ui_datepicker_variable_js_aspx : System.Web.UI.Page, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler
    {
        
        /// <summary>
        /// The first instance of this class loads the resource and dependency list and then sets
        /// this flag, so later instances skip the load. Each page class keeps its own separate copy
        /// of these statics.
        /// </summary>
        static bool @__initialized;
        
        static object @__stringResource;
        
        /// <summary>
        /// Holds the wrapped source-file dependency that FrameworkInitialize attaches to every
        /// response.
        /// </summary>
        static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public js_jquery_ui_datepicker_variable_js_aspx()
        {
            this.AppRelativeVirtualPath = "~/js/jquery.ui.datepicker-variable.js.aspx";
            // The constructor runs on every request for this page type, so this check keeps the
            // resource read to the first one.
            if ((@__initialized == false))
            {
                @__stringResource = this.ReadStringResource();
                @__fileDependencies = this.GetWrappedFileDependencies(new string[] {
                        "~/js/jquery.ui.datepicker-variable.js.aspx"});
                @__initialized = true;
            }
            // ScriptTimeout is in seconds and is applied on every instance.
            this.Server.ScriptTimeout = 30000000;
        }
        
        protected global::System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// False means handlers named like Page_Load are not hooked up, leaving the render delegate
        /// as the only code that writes output.
        /// </summary>
        protected override bool SupportAutoEvents
        {
            get
            {
                return false;
            }
        }
        
        protected global::ASP.global_asax ApplicationInstance
        {
            get
            {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }


        #line default
        #line hidden
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(js_jquery_ui_datepicker_variable_js_aspx @__ctrl)
        {


            #line 3 "~/js/jquery.ui.datepicker-variable.js.aspx"
            // The content is requested from an .aspx path but must be read by the browser as a
            // script, so the type is set explicitly.
            this.ContentType = "text/javascript";

            #line default
            #line hidden

            #line 4 "~/js/jquery.ui.datepicker-variable.js.aspx"
            // UTF-8 output keeps non-ASCII label text intact; the resource slices are written by
            // WriteUTF8ResourceString in the same encoding.
            this.ResponseEncoding = "utf-8";

            #line default
            #line hidden

            #line 1 "~/js/jquery.ui.datepicker-variable.js.aspx"
            // Nothing on this response posts back, so no view state is saved for it.
            this.EnableViewState = false;

            #line default
            #line hidden

            #line 2 "~/js/jquery.ui.datepicker-variable.js.aspx"
            // Event validation is also turned off because the output contains no server controls
            // whose events could be checked.
            this.EnableEventValidation = false;

            #line default
            #line hidden
            // Applies any culture settings of the page before the render delegate runs and the
            // labels are written.
            this.InitializeCulture();
            // From here on, rendering means calling __Render__control1 with the response writer;
            // the page builds no other controls.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer)
        {



#line 4 "~/js/jquery.ui.datepicker-variable.js.aspx"

// Expires is in minutes, so 10080 / 1440 gives 7 days during which the browser may reuse this
// script.
Response.Expires = 10080;



            
            #line default
            #line hidden
// A single 430-byte slice precedes all labels. The literal after the first label begins with a
// closing quote, so this slice has to end inside an open quoted value.
this.WriteUTF8ResourceString(@__w, 674005, 430, true);
            
            #line 20 "~/js/jquery.ui.datepicker-variable.js.aspx"
    // The Tr.Do result for "Done" fills the first quoted value. The literal after it closes that
    // quote and opens prevText.
    @__w.Write(GARTATRO.Tr.Do("Done", true, new object[0]));
            
            #line default
            #line hidden
            @__w.Write("\",\r\n\tprevText: \"");
            
            #line 21 "~/js/jquery.ui.datepicker-variable.js.aspx"
    // "Prev", "Next" and "Today" fill prevText, nextText and currentText, in that order.
    @__w.Write(GARTATRO.Tr.Do("Prev", true, new object[0]));
            
            #line default
            #line hidden
            @__w.Write("\",\r\n\tnextText: \"");
            
            #line 22 "~/js/jquery.ui.datepicker-variable.js.aspx"
    @__w.Write(GARTATRO.Tr.Do("Next", true, new object[0]));
            
            #line default
            #line hidden
            @__w.Write("\",\r\n\tcurrentText: \"");
            
            #line 23 "~/js/jquery.ui.datepicker-variable.js.aspx"
    @__w.Write(GARTATRO.Tr.Do("Today", true, new object[0]));
            
            #line default
            #line hidden
            // Opens the twelve-entry monthNames array. jQuery UI reads it by month index 0 to 11,
            // so the January-to-December order must be kept.
            @__w.Write("\",\r\n\tmonthNames: [ \"");
            
            #line 24 "~/js/jquery.ui.datepicker-variable.js.aspx"
    @__w.Write(GARTATRO.Tr.Do("January", true, new object[0]));
            
            #line default
            #line hidden
            // The separator between two quoted array entries is a closing quote, a comma, a space
            // and an opening quote; every later "\", \"" write works the same way.
            @__w.Write("\", \"");
            
            #line 24 "~/js/jquery.ui.datepicker-variable.js.aspx"
                           @__w.Write(GARTATRO.Tr.Do("February", true, new object[0]));
            
            #line default
            #line hidden
            @__w.Write("\", \"");
            
            #line 24 "~/js/jquery.ui.datepicker-variable.js.aspx"
                                                             @__w.Write(GARTATRO.Tr.Do("March", true, new object[0]));
            
            #line default
            #line hidden
            @__w.Write("\", \"");
            
            #line 24 "~/js/jquery.ui.datepicker-variable.js.aspx"
                                                                                          @__w.Write(GARTATRO.Tr.Do("April", true, new object[0]));
            
            #line default
            #line hidden
            @__w.Write("\", \"");
            
            #line 24 "~/js/jquery.ui.datepicker-variable.js.aspx"
                                                                                                                // "May" is requested here and again for the short
                                                                                                                // names, so both arrays get the same text for that
                                                                                                                // month.
                                                                                                                @__w.Write(GARTATRO.Tr.Do("May", true, new object[0]));
            
            #line default
            #line hidden
            @__w.Write("\", \"");
            
            #line 24 "~/js/jquery.ui.datepicker-variable.js.aspx"
                                                                                                                                       @__w.Write(GARTATRO.Tr.Do("June", true, new object[0]));
            
            #line default
            #line hidden
            // A line break after six months only changes the layout of the emitted script; the
            // entries still form one array.
            @__w.Write("\",\r\n\t\"");
            
            #line 25 "~/js/jquery.ui.datepicker-variable.js.aspx"
    @__w.Write(GARTATRO.Tr.Do("July", true, new object[0]));
            
            #line default
            #line hidden
            @__w.Write("\", \"");
            
            #line 25 "~/js/jquery.ui.datepicker-variable.js.aspx"
                          @__w.Write(GARTATRO.Tr.Do("August", true, new object[0]));
            
            #line default
            #line hidden
            @__w.Write("\", \"");
            
            #line 25 "~/js/jquery.ui.datepicker-variable.js.aspx"
                                          @__w.Write(GARTATRO.Tr.Do("September", true, new object[0]));
            
            #line default
            #line hidden
            @__w.Write("\", \"");
            
            #line 25 "~/js/jquery.ui.datepicker-variable.js.aspx"
                                                             @__w.Write(GARTATRO.Tr.Do("October", true, new object[0]));
            
            #line default
            #line hidden
            @__w.Write("\", \"");
            
            #line 25 "~/js/jquery.ui.datepicker-variable.js.aspx"
                                                                                         @__w.Write(GARTATRO.Tr.Do("November", true, new object[0]));
            
            #line default
            #line hidden
            @__w.Write("\", \"");
            
            #line 25 "~/js/jquery.ui.datepicker-variable.js.aspx"
                                                                                                                          @__w.Write(GARTATRO.Tr.Do("December", true, new object[0]));
            
            #line default
            #line hidden
            // Closes monthNames and opens monthNamesShort, which again has twelve entries in
            // calendar order.
            @__w.Write("\" ],\r\n\tmonthNamesShort: [ \"");
            
            #line 26 "~/js/jquery.ui.datepicker-variable.js.aspx"
    // The three-letter keys are separate requests from the full names, so the short and long forms
    // can differ.
    @__w.Write(GARTATRO.Tr.Do("Jan", true, new object[0]));
            
            #line default
            #line hidden
            @__w.Write("\", \"");
            
            #line 26 "~/js/jquery.ui.datepicker-variable.js.aspx"
                          @__w.Write(GARTATRO.Tr.Do("Feb", true, new object[0]));
            
            #line default
            #line hidden
            @__w.Write("\", \"");
            
            #line 26 "~/js/jquery.ui.datepicker-variable.js.aspx"
                                          @__w.Write(GARTATRO.Tr.Do("Mar", true, new object[0]));
            
            #line default
            #line hidden
            @__w.Write("\", \"");
            
            #line 26 "~/js/jquery.ui.datepicker-variable.js.aspx"
                                                             @__w.Write(GARTATRO.Tr.Do("Apr", true, new object[0]));
            
            #line default
            #line hidden
            @__w.Write("\", \"");
            
            #line 26 "~/js/jquery.ui.datepicker-variable.js.aspx"
                                                                                         @__w.Write(GARTATRO.Tr.Do("May", true, new object[0]));
            
            #line default
            #line hidden
            @__w.Write("\", \"");
            
            #line 26 "~/js/jquery.ui.datepicker-variable.js.aspx"
                                                                                                                    @__w.Write(GARTATRO.Tr.Do("Jun", true, new object[0]));
            
            #line default
            #line hidden
            // Breaks the short list after the sixth month, the same way as the long list.
            @__w.Write("\",\r\n\t\"");
            
            #line 27 "~/js/jquery.ui.datepicker-variable.js.aspx"
    @__w.Write(GARTATRO.Tr.Do("Jul", true, new object[0]));
            
            #line default
            #line hidden
            @__w.Write("\", \"");
            
            #line 27 "~/js/jquery.ui.datepicker-variable.js.aspx"
                          @__w.Write(GARTATRO.Tr.Do("Aug", true, new object[0]));
            
            #line default
            #line hidden
            @__w.Write("\", \"");
            
            #line 27 "~/js/jquery.ui.datepicker-variable.js.aspx"
                                          @__w.Write(GARTATRO.Tr.Do("Sep", true, new object[0]));
            
            #line default
            #line hidden
            @__w.Write("\", \"");
            
            #line 27 "~/js/jquery.ui.datepicker-variable.js.aspx"
                                                             @__w.Write(GARTATRO.Tr.Do("Oct", new object[0]));
            
            #line default
            #line hidden
            @__w.Write("\", \"");
            
            #line 27 "~/js/jquery.ui.datepicker-variable.js.aspx"
                                                                                         @__w.Write(GARTATRO.Tr.Do("Nov", true, new object[0]));
            
            #line default
            #line hidden
            @__w.Write("\", \"");
            
            #line 27 "~/js/jquery.ui.datepicker-variable.js.aspx"
                                                                                                                    @__w.Write(GARTATRO.Tr.Do("Dec", true, new object[0]));
            
            #line default
            #line hidden
            // Closes monthNamesShort and opens dayNames, which has seven entries.
            @__w.Write("\" ],\r\n\tdayNames: [ \"");
            
            #line 28 "~/js/jquery.ui.datepicker-variable.js.aspx"
    // jQuery UI indexes day names with Sunday as 0, so every day array starts with Sunday. The
    // first day shown in the calendar is set separately by firstDay in the tail.
    @__w.Write(GARTATRO.Tr.Do("Sunday", true, new object[0]));
            
            #line default
            #line hidden
            @__w.Write("\", \"");
            
            #line 28 "~/js/jquery.ui.datepicker-variable.js.aspx"
                           @__w.Write(GARTATRO.Tr.Do("Monday", true, new object[0]));
            
            #line default
            #line hidden
            @__w.Write("\", \"");
            
            #line 28 "~/js/jquery.ui.datepicker-variable.js.aspx"
                                             @__w.Write(GARTATRO.Tr.Do("Tuesday", true, new object[0]));
            
            #line default
            #line hidden
            @__w.Write("\", \"");
            
            #line 28 "~/js/jquery.ui.datepicker-variable.js.aspx"
                                                                              @__w.Write(GARTATRO.Tr.Do("Wednesday", true, new object[0]));
            
            #line default
            #line hidden
            @__w.Write("\", \"");
            
            #line 28 "~/js/jquery.ui.datepicker-variable.js.aspx"
                                                                                                                    @__w.Write(GARTATRO.Tr.Do("Thursday", true, new object[0]));
            
            #line default
            #line hidden
            @__w.Write("\", \"");
            
            #line 28 "~/js/jquery.ui.datepicker-variable.js.aspx"
                                                                                                                                                 @__w.Write(GARTATRO.Tr.Do("Friday", true, new object[0]));
            
            #line default
            #line hidden
            @__w.Write("\", \"");
            
            #line 28 "~/js/jquery.ui.datepicker-variable.js.aspx"
                                                                                                                                                                          @__w.Write(GARTATRO.Tr.Do("Saturday", true, new object[0]));
            
            #line default
            #line hidden
            // dayNamesShort uses the three-letter keys in the same Sunday-first order.
            @__w.Write("\" ],\r\n\tdayNamesShort: [ \"");
            
            #line 29 "~/js/jquery.ui.datepicker-variable.js.aspx"
    @__w.Write(GARTATRO.Tr.Do("Sun", true, new object[0]));
            
            #line default
            #line hidden
            @__w.Write("\", \"");
            
            #line 29 "~/js/jquery.ui.datepicker-variable.js.aspx"
                         @__w.Write(GARTATRO.Tr.Do("Mon", true, new object[0]));
            
            #line default
            #line hidden
            @__w.Write("\", \"");
            
            #line 29 "~/js/jquery.ui.datepicker-variable.js.aspx"
                                         @__w.Write(GARTATRO.Tr.Do("Tue", true, new object[0]));
            
            #line default
            #line hidden
            @__w.Write("\", \"");
            
            #line 29 "~/js/jquery.ui.datepicker-variable.js.aspx"
                                                            @__w.Write(GARTATRO.Tr.Do("Wed", true, new object[0]));
            
            #line default
            #line hidden
            @__w.Write("\", \"");
            
            #line 29 "~/js/jquery.ui.datepicker-variable.js.aspx"
                                                                                     @__w.Write(GARTATRO.Tr.Do("Thu", true, new object[0]));
            
            #line default
            #line hidden
            @__w.Write("\", \"");
            
            #line 29 "~/js/jquery.ui.datepicker-variable.js.aspx"
                                                                                                             @__w.Write(GARTATRO.Tr.Do("Fri", true, new object[0]));
            
            #line default
            #line hidden
            @__w.Write("\", \"");
            
            #line 29 "~/js/jquery.ui.datepicker-variable.js.aspx"
                                                                                                                                      @__w.Write(GARTATRO.Tr.Do("Sat", true, new object[0]));
            
            #line default
            #line hidden
            // dayNamesMin uses the two-letter keys, which jQuery UI shows as the calendar's column
            // headers, again starting with Sunday.
            @__w.Write("\" ],\r\n\tdayNamesMin: [ \"");
            
            #line 30 "~/js/jquery.ui.datepicker-variable.js.aspx"
    @__w.Write(GARTATRO.Tr.Do("Su", true, new object[0]));
            
            #line default
            #line hidden
            @__w.Write("\", \"");
            
            #line 30 "~/js/jquery.ui.datepicker-variable.js.aspx"
                         @__w.Write(GARTATRO.Tr.Do("Mo", true, new object[0]));
            
            #line default
            #line hidden
            @__w.Write("\", \"");
            
            #line 30 "~/js/jquery.ui.datepicker-variable.js.aspx"
                                         @__w.Write(GARTATRO.Tr.Do("Tu", true, new object[0]));
            
            #line default
            #line hidden
            @__w.Write("\", \"");
            
            #line 30 "~/js/jquery.ui.datepicker-variable.js.aspx"
                                                            @__w.Write(GARTATRO.Tr.Do("We", true, new object[0]));
            
            #line default
            #line hidden
            @__w.Write("\", \"");
            
            #line 30 "~/js/jquery.ui.datepicker-variable.js.aspx"
                                                                                     @__w.Write(GARTATRO.Tr.Do("Th", true, new object[0]));
            
            #line default
            #line hidden
            @__w.Write("\", \"");
            
            #line 30 "~/js/jquery.ui.datepicker-variable.js.aspx"
                                                                                                             @__w.Write(GARTATRO.Tr.Do("Fr", true, new object[0]));
            
            #line default
            #line hidden
            @__w.Write("\", \"");
            
            #line 30 "~/js/jquery.ui.datepicker-variable.js.aspx"
                                                                                                                                      @__w.Write(GARTATRO.Tr.Do("Sa", true, new object[0]));
            
            #line default
            #line hidden
            // Closes the day arrays and opens weekHeader, the label of the week-number column.
            @__w.Write("\" ],\r\n\tweekHeader: \"");
            
            #line 31 "~/js/jquery.ui.datepicker-variable.js.aspx"
    @__w.Write(GARTATRO.Tr.Do("Wk", true, new object[0]));
            
            #line default
            #line hidden
            // The date format is the only value here that comes from the current user rather than
            // from Tr.Do.
            @__w.Write("\",\r\n\tdateFormat: \"");
            
            #line 32 "~/js/jquery.ui.datepicker-variable.js.aspx"
                       // JDateFormat is placed between double quotes without encoding, so it must
                       // be a jQuery UI date format with no double quote or line break.
                       @__w.Write(GARTATRO.User.Current().JDateFormat);
            
            #line default
            #line hidden
            // The remaining settings are fixed: firstDay 1 starts weeks on Monday, while isRTL
            // false and showMonthAfterYear false keep left-to-right, month-before-year headers.
            // setDefaults makes the "variable" entry apply to every picker created after this
            // script loads. The closing "} ) );" finishes the brackets opened earlier in the
            // emitted script.
            @__w.Write("\",\r\n\tfirstDay: 1,\r\n\tisRTL: false,\r\n\tshowMonthAfterYear: false,\r\n\tyearSuffix: \"\" };\r\ndatepick" +
                    "er.setDefaults( datepicker.regional[ \"variable\" ] );\r\n\r\nreturn datepicker.regi" +
                    "onal[ \"variable\" ];\r\n\r\n} ) );");
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize()
        {
            // The base setup runs first; the steps below then prepare this page's own rendering.
            base.FrameworkInitialize();
            // Must come before __BuildControlTree, because the render delegate installed there
            // reads every slice through this pointer.
            this.SetStringResourcePointer(@__stringResource, 0);
            this.@__BuildControlTree(this);
            // Attaches the source-file dependency list that the constructor cached.
            this.AddWrappedFileDependencies(@__fileDependencies);
            // Query, form and cookie values are validated when they are read; this page reads none
            // of them.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode()
        {
            // Returns a constant that identifies this page type to the framework.
            return 1804913107;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context)
        {
            // Runs the standard page lifecycle, whose render phase calls the delegate set in
            // __BuildControlTree.
            base.ProcessRequest(context);
        }
    }
}

#line default
#line hidden
