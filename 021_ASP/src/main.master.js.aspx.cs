/*
 * Emits the main client script for the site's master layout. Fixed script text from a shared
 * string resource is interleaved with server values: PathPrefix() before relative links,
 * ResolveUrl results, Tr.Do label texts, and the current user's date and time formats and
 * CustomAuth flag. Query values choose the blocks: canconfigure adds an update check, agent or
 * canconfigure adds a RefreshCache polling block with agent-only notification and reminder parts,
 * other users get a session heartbeat, and servers above 1 adds one slice. Setup runs in page
 * order: a static load, then the pointer and render delegate, then output.
 */
namespace ASP
{
    #line 1 "~/js/main.master.js.aspx"

    using System;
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
    public class js_main_master_js_aspx : System.Web.UI.Page, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler
    {
        
        /// <summary>
        /// The first instance of this class loads the resource and dependency list and then sets
        /// this flag, so later instances reuse both; the statics belong to this class only.
        /// </summary>
        static bool @__initialized;
        
        static object @__stringResource;
        
        static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public js_main_master_js_aspx()
        {
            this.AppRelativeVirtualPath = "~/js/main.master.js.aspx";
            if ((@__initialized == false))
            {
                // The resource is read once and then shared by every later request for this page.
                @__stringResource = this.ReadStringResource();
                @__fileDependencies = this.GetWrappedFileDependencies(new string[] {
                        "~/js/main.master.js.aspx"});
                @__initialized = true;
            }
            // ScriptTimeout is in seconds and is assigned on each instance.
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
        /// False means no Page_Load-style handlers are wired up, so the render delegate alone
        /// writes the response.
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
        private void @__BuildControlTree(js_main_master_js_aspx @__ctrl)
        {


            #line 2 "~/js/main.master.js.aspx"
            // The response is a script, so it is sent as text/javascript despite its .aspx path.
            this.ContentType = "text/javascript";

            #line default
            #line hidden

            #line 3 "~/js/main.master.js.aspx"
            this.ResponseEncoding = "utf-8";

            #line default
            #line hidden

            #line 1 "~/js/main.master.js.aspx"
            // No view state or event validation is needed, because nothing on this response posts
            // back.
            this.EnableViewState = false;

            #line default
            #line hidden

            #line 2 "~/js/main.master.js.aspx"
            this.EnableEventValidation = false;

            #line default
            #line hidden
            // Applies any culture settings of the page before output is written.
            this.InitializeCulture();
            // Rendering now means calling __Render__control1 with the response writer.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer)
        {


            
            #line 3 "~/js/main.master.js.aspx"

// Expires is in minutes, so 10080 equals 7 days. The output also holds the current user's values,
// so the client is told not to cache or store it.
Response.Expires = 10080;
Response.Cache.SetCacheability(HttpCacheability.NoCache);
Response.Cache.SetNoStore();

            
            #line default
            #line hidden
// Copies one run of bytes from the shared resource. Offsets continue from the end of the previous
// slice whether or not a branch runs in between: 378095 + 438 = 378533, which is the next slice's
// start.
this.WriteUTF8ResourceString(@__w, 378095, 438, true);
            
            #line 9 "~/js/main.master.js.aspx"
    // Request[...] looks through the query string, form, cookies and server variables. Only the
    // exact string "1" matches, so a missing value (null) or any other value leaves the
    // update-check block out.
    if (Request["canconfigure"] == "1") {
    // Opens a client-side $.ajax call whose query string is finished by the version value written
    // next.
    @__w.Write(" \r\n            //Upgrade ralvorix\r\n            $.ajax({\r\n                " +
                    "url: \'https://updates.example/updatejson.aspx?id=\' + window.checkorder + " +
                    "\'&assetstate=\' + window.assetstate + \'&ver=");
            
            #line default
            #line hidden
            
            #line 12 "~/js/main.master.js.aspx"
                                                  // JavaScriptStringEncode escapes quotes, backslashes
                                                  // and control characters so that webversion cannot
                                                  // end the JavaScript string it sits in. A missing
                                                  // value is written as an empty string.
                                                  @__w.Write(System.Web.HttpUtility.JavaScriptStringEncode( Request["webversion"]));
            
            #line default
            #line hidden
            this.WriteUTF8ResourceString(@__w, 378533, 279, true);
            
            #line 14 "~/js/main.master.js.aspx"
                                                     // The same encoding is needed for every later use of
                                                     // webversion, because each one lands inside a quoted
                                                     // script string.
                                                     @__w.Write(System.Web.HttpUtility.JavaScriptStringEncode( Request["webversion"]));
            
            #line default
            #line hidden
            this.WriteUTF8ResourceString(@__w, 378812, 442, true);
            
            #line 16 "~/js/main.master.js.aspx"
                                                                       // ResolveUrl turns "~/Upgrade.aspx" into a path from
                                                                       // the site root, so the link still works when the
                                                                       // application runs under a virtual directory.
                                                                       @__w.Write(this.ResolveUrl("~/Upgrade.aspx"));
            
            #line default
            #line hidden
            @__w.Write("?action=upgrade&w=");
            
            #line 16 "~/js/main.master.js.aspx"
                                                                                                          // Only w comes from the server. The s, nw and ns
                                                                                                          // values are built in the browser from thiss,
                                                                                                          // website and service, with encodeURIComponent
                                                                                                          // applied to s.
                                                                                                          @__w.Write(System.Web.HttpUtility.JavaScriptStringEncode( Request["webversion"]));
            
            #line default
            #line hidden
            @__w.Write("&s=\"+encodeURIComponent(JSON.stringify(thiss))+\"&nw=\"+website + \"&ns=\"+service, " +
                    "\"Ralvorix update found\", undefined, 500);\r\n                    }\r\n                 " +
                    "   //update last check\r\n                    $.get(\"");
            
            #line default
            #line hidden
            
            #line 18 "~/js/main.master.js.aspx"
                          // A second request to the same page, with action=lastupdatecheck, runs
                          // after the callback's own checks.
                          @__w.Write(this.ResolveUrl("~/Upgrade.aspx"));
            
            #line default
            #line hidden
            // Closes the callbacks and the $.ajax call; the server-side if ends right after.
            @__w.Write("?action=lastupdatecheck\");\r\n                }\r\n            });\r\n        ");
            
            #line 21 "~/js/main.master.js.aspx"
    }
    
            
            #line default
            #line hidden
            // Written for every request. The client branch shows a popup only when the browser is
            // Internet Explorer below version 8 and the browsercheck cookie is not "0".
            @__w.Write("\r\n    }\r\n    else if (window.browsercheck){      \r\n        if($.browser.msie && ($.browser.version < 8)) {\r\n            if (getCookie(\"browsercheck\") != \"0\") {\r\n   " +
                    "             Standardpopup(\"");
            
            #line 26 "~/js/main.master.js.aspx"
                           // PathPrefix() is written before each relative page or image name so
                           // the browser resolves it from the same base everywhere in this script.
                           @__w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            this.WriteUTF8ResourceString(@__w, 379254, 401, true);
            
            #line 28 "~/js/main.master.js.aspx"
                                                   @__w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            // Ends a popup call for WebrolesChanges.aspx, then starts the #userdetails click
            // handler, which loads content into #userdetailsdiv only while that div is hidden.
            @__w.Write("WebrolesChanges.aspx\", \"Web Role Changes\");\r\n    }\r\n\r\n    $(\"a#userdetails\").on(\"click\", function (event) {\r\n" +
                    "        event.preventDefault();\r\n\r\n\r\n        if ($(\"#userdetailsdiv\").css(\"display\") == \"none\") {\r\n" +
                    "            $(\"#userdetailsdiv\").load(\"");
            
            #line 33 "~/js/main.master.js.aspx"
                                   @__w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            this.WriteUTF8ResourceString(@__w, 379655, 8718, true);
            
            #line 41 "~/js/main.master.js.aspx"
                                                         @__w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            // The client fetches customdata/ plus window.banner and shows it in a confirm dialog.
            // Accepting sends action=bannershown to AssetActions.aspx, and declining goes to
            // login.aspx?lo=1.
            @__w.Write("customdata/\' + window.banner, function(data) {\r\n            CustomConfirmdialog(dat" +
                    "a, function(conf) {\r\n                if (conf) {\r\n                    $.post(\'" +
                    "");
            
            #line 44 "~/js/main.master.js.aspx"
                             @__w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("AssetActions.aspx?action=bannershown\');\r\n                } else window.location =" +
                    " \'");
            
            #line 45 "~/js/main.master.js.aspx"
                             @__w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("login.aspx?lo=1\';\r\n            }, \'");
            
            #line 46 "~/js/main.master.js.aspx"
                             // The next dialog argument is the quoted string "3" when the current
                             // user's CustomAuth is true, otherwise "2".
                             @__w.Write(GARTATRO.User.Current().CustomAuth ? "3" : "2");
            
            #line default
            #line hidden
            this.WriteUTF8ResourceString(@__w, 388373, 3111, true);
            
            #line 69 "~/js/main.master.js.aspx"
    // Agents and configurers get a RefreshCache polling callback; the else branch further down
    // gives every other user only a SessionHeartbeat request. For example, agent=0 with
    // canconfigure=1 gets RefreshCache without the agent-only parts.
    if (Request["agent"] == "1" || Request["canconfigure"] == "1")
    {
    @__w.Write("\r\n            $.getJSON(\'");
            
            #line 71 "~/js/main.master.js.aspx"
                    @__w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("helpdesk/RefreshCache.aspx\', function(data) {\r\n                    ");
            
            #line 73 "~/js/main.master.js.aspx"
     // The agent-only part lasts up to the brace after the Dismiss label. It builds notification
     // rows, new-ticket rows and event-reminder entries from the RefreshCache data.
     if (Request["agent"] == "1") {
                    this.WriteUTF8ResourceString(@__w, 391484, 307, true);
            
            #line 76 "~/js/main.master.js.aspx"
                                                                        // HtmlEncode escapes &, <, > and quotes in UserID
                                                                        // before it is written.
                                                                        @__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.User.Current().UserID));
            
            #line default
            #line hidden
            this.WriteUTF8ResourceString(@__w, 391791, 1132, true);
            
            #line 83 "~/js/main.master.js.aspx"
                                                                                        @__w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            // The client picks bell.png for a new notification and bell_grey.png otherwise; the
            // tick image written next is the per-row clear button.
            @__w.Write("images/bell\' + (this.IsNew ? \'\' : \'_grey\') + \'.png\" align=\"top\" style=\"margin: 1px 7px 7px; visibility: hidden;\"\\/>" +
                    "<br\\/><img title=\"clear\" alt=\"\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/tick.png\" class=\"notificationcheck btn\" align=\"top\" style=\"margin: 1px 7px 7px;\"\\/><\\/td><\\/tr>\');\r\n" +
                    "                        text = \'<td width=\"100%\"><a class=\"stoppropagation\" style=\"display: block;\" href=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 392923, 419, true);
            
            #line 93 "~/js/main.master.js.aspx"
                                                                                                      // The "by" label goes just before the author's name
                                                                                                      // in each notification row.
                                                                                                      @__w.Write(GARTATRO.Tr.Do("by", true, new object[0]));
            
            #line default
            #line hidden
            @__w.Write(" <b>\' + this.Name + \'<\\/b>\') + \'<\\/div><div style=\"font-size: 11px;\">@\' + (last" +
                    "date == \'\' ? $.dateFormat.date(this.Date, \"");
            
            #line 94 "~/js/main.master.js.aspx"
                                                                                            // When the client's lastdate is empty,
                                                                                            // $.dateFormat.date formats the notification date
                                                                                            // with the user's DateFormatTime.
                                                                                            @__w.Write(GARTATRO.User.Current().DateFormatTime);
            
            #line default
            #line hidden
            this.WriteUTF8ResourceString(@__w, 393342, 702, true);
            
            #line 103 "~/js/main.master.js.aspx"
                                                                                                                    // The label text for the empty-notifications row,
                                                                                                                    // with a period added after it.
                                                                                                                    @__w.Write(GARTATRO.Tr.Do("No notifications", true, new object[0]));
            
            #line default
            #line hidden
            @__w.Write(".<\\/td><\\/tr>\');\r\n                    }\r\n                    \r\n" +
                    "                    $(\'#notifications > a img\').attr(\'src\', \'");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 394044, 437, true);
            
            #line 107 "~/js/main.master.js.aspx"
                                                            @__w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/star.png\" alt=\"New\"\\/><\\/td>\';\r\n" +
                    "                        table += \'<td width=\"100%\"><a class=\"stoppropagation\" style=\"display: block;\" href=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            // Each new-ticket row links to helpdesk/Ticket.aspx with the ticket's TicketID.
            // TypeName is escaped in the browser by passing it through $('<div/>').text().html().
            @__w.Write("helpdesk/Ticket.aspx?tid=\' + this.TicketID + \'\"><b style=\"width: 100%;\">#\' + this.TicketID + \': \' + this.Subject + \'<\\/b>\';\r\n" +
                    "                        table += \'<div style=\"margin-top: 5px; color:\' + this.TypeColor + \';\"><img align=\"absbottom\" alt=\"\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("helpdesk/icons/\' + this.Icon + \'\"\\/>&nbsp;\' + $(\'<div/>\').text(this.TypeName).html() + \'<\\/div>\';\r\n" +
                    "                        table += \'<div style=\"font-size: 11px; margin-top: 5px;\">@\' + $.dateFormat.date(this.Date, \"");
            
            #line 116 "~/js/main.master.js.aspx"
                                                                       // Ticket dates are formatted in the browser with the
                                                                       // same DateFormatTime value as notification dates.
                                                                       @__w.Write(GARTATRO.User.Current().DateFormatTime);
            
            #line default
            #line hidden
            this.WriteUTF8ResourceString(@__w, 394481, 786, true);
            
            #line 117 "~/js/main.master.js.aspx"
                                                   // The row label shown in the new-tickets list when
                                                   // there is nothing to list.
                                                   @__w.Write(GARTATRO.Tr.Do("No new tickets", true, new object[0]));
            
            #line default
            #line hidden
            // 395267 + 287 = 395554, so the slice after this PathPrefix() write starts where this
            // one ends.
            this.WriteUTF8ResourceString(@__w, 395267, 287, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 395554, 2169, true);
            
            #line 129 "~/js/main.master.js.aspx"
                                                                                                                                  @__w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            this.WriteUTF8ResourceString(@__w, 397723, 594, true);
            
            #line 130 "~/js/main.master.js.aspx"
                                                                                              @__w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            this.WriteUTF8ResourceString(@__w, 398317, 515, true);
            
            #line 140 "~/js/main.master.js.aspx"
                                                                       @__w.Write(GARTATRO.Tr.Do("by", true, new object[0]));
            
            #line default
            #line hidden
            @__w.Write(" \' + data.EventReminders[j].User.Name + \'</b><br/>\';\r\n                         " +
                    "       event += \'<b style=\"color: #334499; font-weight: normal; font-size: 11px;\">" +
                    "@\' + new moment(data.EventReminders[j].Date).format(\"");
            
            #line 140 "~/js/main.master.js.aspx"
                                                                                                                             // Reminder times are formatted with moment and the
                                                                                                                             // user's JMomentShortTimeFormat.
                                                                                                                             @__w.Write(GARTATRO.User.Current().JMomentShortTimeFormat);
            
            #line default
            #line hidden
            this.WriteUTF8ResourceString(@__w, 398832, 378, true);
            
            #line 144 "~/js/main.master.js.aspx"
                                                                @__w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            this.WriteUTF8ResourceString(@__w, 399210, 435, true);
            
            #line 147 "~/js/main.master.js.aspx"
                                                                    // The client assigns nextDateFormat either this full
                                                                    // JMomentFormat or, in the branch below,
                                                                    // JMomentShortTimeFormat; the condition lies in the
                                                                    // preceding slice.
                                                                    @__w.Write(GARTATRO.User.Current().JMomentFormat);
            
            #line default
            #line hidden
            @__w.Write("\';\r\n                                }else {\r\n                                    " +
                    "nextDateFormat = \'");
            
            #line 157 "~/js/main.master.js.aspx"
                                                 @__w.Write(GARTATRO.User.Current().JMomentShortTimeFormat);
            
            #line default
            #line hidden
            this.WriteUTF8ResourceString(@__w, 399645, 465, true);
            
            #line 160 "~/js/main.master.js.aspx"
                                                                                             // The Tr.Do text for "all day" is written between
                                                                                             // slices, inside the reminder display code.
                                                                                             @__w.Write(GARTATRO.Tr.Do("all day", true, new object[0]));
            
            #line default
            #line hidden
            this.WriteUTF8ResourceString(@__w, 400110, 939, true);
            
            #line 170 "~/js/main.master.js.aspx"
                                                        // "Snooze" and "Dismiss" label the two buttons
                                                        // written for each reminder.
                                                        @__w.Write(GARTATRO.Tr.Do("Snooze", true, new object[0]));
            
            #line default
            #line hidden
            this.WriteUTF8ResourceString(@__w, 401049, 266, true);
            
            #line 171 "~/js/main.master.js.aspx"
                                                             @__w.Write(GARTATRO.Tr.Do("Dismiss", true, new object[0]));
            
            #line default
            #line hidden
            this.WriteUTF8ResourceString(@__w, 401315, 1117, true);
            
            #line 184 "~/js/main.master.js.aspx"
                            }
            
            #line default
            #line hidden
            // From here on, output reaches every request that passed the agent or canconfigure
            // check, not only agents.
            this.WriteUTF8ResourceString(@__w, 402432, 427, true);
            
            #line 193 "~/js/main.master.js.aspx"
                                            @__w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            this.WriteUTF8ResourceString(@__w, 402859, 478, true);
            
            #line 193 "~/js/main.master.js.aspx"
    
                             @__w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            this.WriteUTF8ResourceString(@__w, 403337, 396, true);
            
            #line 194 "~/js/main.master.js.aspx"
                 @__w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            this.WriteUTF8ResourceString(@__w, 403733, 396, true);
            
            #line 196 "~/js/main.master.js.aspx"
                  @__w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            this.WriteUTF8ResourceString(@__w, 404129, 279, true);
            
            #line 197 "~/js/main.master.js.aspx"
                   @__w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            this.WriteUTF8ResourceString(@__w, 404408, 268, true);
            
            #line 198 "~/js/main.master.js.aspx"
                         @__w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            this.WriteUTF8ResourceString(@__w, 404676, 567, true);
            
            #line 201 "~/js/main.master.js.aspx"
                                     @__w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            // When the client finds mail server errors, #mailservererrors gets the
            // globe--exclamation image; otherwise it is hidden.
            @__w.Write("images/globe--exclamation.png\');\r\n                        }\r\n                 " +
                    "       else $(\'#mailservererrors\').hide(); \r\n\r\n                    ");
            
            #line 204 "~/js/main.master.js.aspx"
                   if (Request["agent"] == "1" || Request["canconfigure"] == "1") {
            
            #line default
            #line hidden
            this.WriteUTF8ResourceString(@__w, 405243, 560, true);
            
            #line 208 "~/js/main.master.js.aspx"
                                           @__w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            this.WriteUTF8ResourceString(@__w, 405803, 326, true);
            
            #line 211 "~/js/main.master.js.aspx"
                                 @__w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            this.WriteUTF8ResourceString(@__w, 406129, 414, true);
            
            #line 211 "~/js/main.master.js.aspx"
                                                                                          @__w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            this.WriteUTF8ResourceString(@__w, 406543, 347, true);
            
            #line 212 "~/js/main.master.js.aspx"
                          @__w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            this.WriteUTF8ResourceString(@__w, 406890, 351, true);
            
            #line 213 "~/js/main.master.js.aspx"
                       @__w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            this.WriteUTF8ResourceString(@__w, 407241, 353, true);
            
            #line 214 "~/js/main.master.js.aspx"
                        @__w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            this.WriteUTF8ResourceString(@__w, 407594, 358, true);
            
            #line 215 "~/js/main.master.js.aspx"
                       @__w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            this.WriteUTF8ResourceString(@__w, 407952, 349, true);
            
            #line 216 "~/js/main.master.js.aspx"
                       @__w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            this.WriteUTF8ResourceString(@__w, 408301, 353, true);
            
            #line 217 "~/js/main.master.js.aspx"
                       @__w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            this.WriteUTF8ResourceString(@__w, 408654, 366, true);
            
            #line 218 "~/js/main.master.js.aspx"
                        @__w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            this.WriteUTF8ResourceString(@__w, 409020, 757, true);
            
            #line 228 "~/js/main.master.js.aspx"
                 // Sets the arrow offset for the scan-server error menu. Agents get userwidth +
                 // 219 px when #mailservererrors is hidden and 252 px when it shows; everyone else
                 // gets 106 or 140. For example, an agent with a visible mail error icon gets
                 // userwidth + 252.
                 if (Request["agent"] == "1") {
            
            #line default
            #line hidden
            @__w.Write("\r\n                            $(\'#scanservererrorsdiv .rightmenuitemarrow\').css({" +
                    " \'right\': userwidth + ($(\'#mailservererrors\').css(\'display\') == \'none\' ? 219 : " +
                    "252) + \'px\' });\r\n                        ");
            
            #line 230 "~/js/main.master.js.aspx"
                    }
                    else { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                            $(\'#scanservererrorsdiv .rightmenuitemarrow\').css({" +
                    " \'right\': userwidth + ($(\'#mailservererrors\').css(\'display\') == \'none\' ? 106 : " +
                    "140) + \'px\' });\r\n                        ");
            
            #line 232 "~/js/main.master.js.aspx"
                    }
                   }
            
            #line default
            #line hidden
            // On every RefreshCache response, data.BuildingIndex shows or hides the .buildingindex
            // elements, and then notificationsListDisplay runs.
            @__w.Write("\r\n\r\n                    if (data.BuildingIndex) $(\'.buildingindex\').show();\r\n" +
                    "                    else $(\'.buildingindex\').hide();\r\n\r\n                    notificationsListDisplay();\r\n" +
                    "            });\r\n            ");
    }
    else
    {
            // Users who are neither agents nor configurers only touch SessionHeartbeat.ashx at
            // this point.
            @__w.Write("\r\n                $.get(\'");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("helpdesk/SessionHeartbeat.ashx\');\r\n            ");
    }
            // Closes the client branch opened earlier in the script and starts its else path with
            // another $.get.
            @__w.Write("\r\n        }\r\n        else $.get(\'");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 409777, 482, true);
            
            #line 236 "~/js/main.master.js.aspx"
                                            @__w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            this.WriteUTF8ResourceString(@__w, 410259, 655, true);
            
            #line 257 "~/js/main.master.js.aspx"
                                                @__w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            this.WriteUTF8ResourceString(@__w, 410914, 1966, true);
            
            #line 289 "~/js/main.master.js.aspx"
                                                     @__w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            this.WriteUTF8ResourceString(@__w, 412880, 507, true);
            
            #line 293 "~/js/main.master.js.aspx"
                             @__w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            this.WriteUTF8ResourceString(@__w, 413387, 589, true);
            
            #line 298 "~/js/main.master.js.aspx"
                   @__w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            this.WriteUTF8ResourceString(@__w, 413976, 333, true);
            
            #line 333 "~/js/main.master.js.aspx"
                  @__w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            this.WriteUTF8ResourceString(@__w, 414309, 268, true);
            
            #line 333 "~/js/main.master.js.aspx"
                                                             // The error text shown under the ticket search when
                                                             // the entry is too short; an exclamation mark
                                                             // follows it.
                                                             @__w.Write(GARTATRO.Tr.Do("Not enough characters", true, new object[0]));
            
            #line default
            #line hidden
            @__w.Write("!\');\r\n        } else {\r\n            $(\'#ticketsearcherrinmenu\').html(\'");
            
            #line 336 "~/js/main.master.js.aspx"
                                        // The error text for an empty ticket search.
                                        @__w.Write(GARTATRO.Tr.Do("Empty", true, new object[0]));
            
            #line default
            #line hidden
            this.WriteUTF8ResourceString(@__w, 414577, 982, true);
            
            #line 349 "~/js/main.master.js.aspx"
                                           @__w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            // Shows a spinner, then sends the KB search text to KnowledgebasePageActions.aspx. The
            // text is first HTML-escaped through a detached div and then URI-encoded, and the page
            // redirects when the request is done.
            @__w.Write("img/spinnerSmall.gif\"/>\');\r\n        $(\'#kbsearchinmenuerr\').show();\r\n        $.post" +
                    "(\'");
            
            #line 350 "~/js/main.master.js.aspx"
                      @__w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("Knowledgebase/KnowledgebasePageActions.aspx?action=setkbsearch\', \r\n        {\r\n" +
                    "            search: encodeURIComponent($(\'<div/>\').text($(\'#kbsearchinmenu\').val()" +
                    ").html())\r\n        }).done( function(msg) { \r\n                window.location =" +
                    " \'");
            
            #line 359 "~/js/main.master.js.aspx"
                         @__w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            this.WriteUTF8ResourceString(@__w, 415559, 1685, true);
            
            #line 368 "~/js/main.master.js.aspx"
                                               @__w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            this.WriteUTF8ResourceString(@__w, 417244, 412, true);
            
            #line 388 "~/js/main.master.js.aspx"
                                               @__w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            this.WriteUTF8ResourceString(@__w, 417656, 1152, true);
            
            #line 417 "~/js/main.master.js.aspx"
            // Int32.Parse throws if servers is missing or not a number, and the response stops
            // there. A value of 2 or more adds a 5308-byte slice; 418808 + 5308 = 424116 is the
            // next offset either way.
            if (Int32.Parse(Request["servers"]) > 1) {
            
            #line default
            #line hidden
            this.WriteUTF8ResourceString(@__w, 418808, 5308, true);
            }
            // Uses mousedown rather than click so that e.which can tell a middle-button press
            // apart.
            @__w.Write("\r\n     \r\n$(document).on(\'mousedown\', \'#gototicket\', function(e) {\r\n" +
                    "    e.preventDefault();\r\n    StandardDialog(\'");
            
            #line 481 "~/js/main.master.js.aspx"
                               @__w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("helpdesk/HelpdeskActions.aspx?action=jumptoticket\', \'");
            
            #line 481 "~/js/main.master.js.aspx"
                                                                            @__w.Write(GARTATRO.Tr.Do("Go to ticket", true, new object[0]));
            
            #line default
            #line hidden
            @__w.Write("\', function (data) {\r\n        var dat = JSON.parse(data);\r\n        if (!dat.Error) " +
                    "{\r\n            if(e.which == 2) window.open(\'");
            
            #line 483 "~/js/main.master.js.aspx"
                                      // When e.which is 2 (the middle button), the ticket opens in
                                      // a new tab; otherwise the current window navigates to it.
                                      @__w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("helpdesk/ticket.aspx?tid=\' + dat.Emsg, \'_blank\');\r\n            else window.locati" +
                    "on = \'");
            
            #line 484 "~/js/main.master.js.aspx"
                        @__w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            this.WriteUTF8ResourceString(@__w, 424116, 1002, true);
            
            #line 548 "~/js/main.master.js.aspx"
           // Only one of the next two slices is written, but they are stored back to back: 425118
           // + 410 = 425528 and 425528 + 384 = 425912. The shared slice after them therefore
           // starts at the same offset for both.
           if (Request["agent"] == "1")
           {
            
            #line default
            #line hidden
            this.WriteUTF8ResourceString(@__w, 425118, 410, true);
            
            #line 552 "~/js/main.master.js.aspx"
           }else {
            
            #line default
            #line hidden
            this.WriteUTF8ResourceString(@__w, 425528, 384, true);
            
            #line 557 "~/js/main.master.js.aspx"
          }
            
            #line default
            #line hidden
            this.WriteUTF8ResourceString(@__w, 425912, 369, true);
            
            #line 567 "~/js/main.master.js.aspx"
                                               @__w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            // Clearing all notifications calls HelpdeskActions2.aspx, hides the count span, adds
            // the empty-notifications row and resets the icon.
            @__w.Write("helpdesk/HelpdeskActions2.aspx?action=clearallnotifications\');\r\n        $(\'#notif" +
                    "ications span\').hide();\r\n        $(\'#notificationsdiv table tbody\').append(\'<tr>" +
                    "<td style=\"padding-left:5px\">");
            
            #line 568 "~/js/main.master.js.aspx"
                                                                @__w.Write(GARTATRO.Tr.Do("No notifications", true, new object[0]));
            
            #line default
            #line hidden
            @__w.Write(".<\\/td><\\/tr>\');\r\n        $(\'#notifications > a img\').attr(\'src\', \'");
            
            #line 569 "~/js/main.master.js.aspx"
                                           @__w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            this.WriteUTF8ResourceString(@__w, 426281, 653, true);
            
            #line 574 "~/js/main.master.js.aspx"
                 @__w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            this.WriteUTF8ResourceString(@__w, 426934, 367, true);
            
            #line 576 "~/js/main.master.js.aspx"
                 @__w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            this.WriteUTF8ResourceString(@__w, 427301, 838, true);
            
            #line 594 "~/js/main.master.js.aspx"
                   @__w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            this.WriteUTF8ResourceString(@__w, 428139, 471, true);
            
            #line 612 "~/js/main.master.js.aspx"
           @__w.Write(GARTATRO.General.PathPrefix());
            
            #line default
            #line hidden
            // The last 936 bytes finish the script; nothing follows them.
            this.WriteUTF8ResourceString(@__w, 428610, 936, true);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            // Must come before __BuildControlTree, because every slice write in the render
            // delegate reads through this pointer.
            this.SetStringResourcePointer(@__stringResource, 0);
            this.@__BuildControlTree(this);
            // Attaches the source-file dependency list that the constructor cached.
            this.AddWrappedFileDependencies(@__fileDependencies);
            // After this, reading agent, canconfigure, webversion or servers validates the request
            // input. Input that looks like markup makes the read throw instead of returning the
            // value.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode()
        {
            // Returns a constant that identifies this page type to the framework.
            return 973236387;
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
