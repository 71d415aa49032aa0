/*
 * Renders the helpdesk ticket view by writing markup straight to an HtmlTextWriter. The data comes
 * from base-class members such as ticketdetails, notes, files, schedule, assets, subscribed,
 * users, ccusers and ticketsFromUser. FrameworkInitialize first points the page at its string
 * resource, then calls __BuildControlTree, which registers two content templates. Their builders
 * attach __RenderContent1 (title, icon, scripts, styles and window.* flags for client script) and
 * __RenderContent2 (header, tabs, notes, reply form, sidebars, follow-up menu) as render
 * delegates. Both render methods first branch on whether ticketdetails has a row, and most output
 * beyond that depends on GARTATRO.User.Current() permissions, agent status, HasEditRights and
 * subtype. Static fields filled by the first constructor hold the string resource and file
 * dependencies that every later instance reuses.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using GARTATRO.Controllers;
using GARTATRO.Enums;
using GARTATRO.Models;

namespace ASP
{
    
    
    /// <summary>
    ///helpdesk_ticket_aspx 的 全局打包类
    ///</summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class helpdesk_ticket_aspx : global::helpdesk_ticket, global::System.Web.IHttpHandler {

        /// <summary>
        /// Static, so one flag is shared by every instance of this page type. It is false only
        /// until the first constructor has filled the two fields below; after that later instances
        /// skip that setup.
        /// </summary>
        private static bool @__initialized;

        /// <summary>
        /// Handle to the page's string resource. It is read once, then handed to
        /// SetStringResourcePointer in FrameworkInitialize, and every WriteUTF8ResourceString call
        /// in the render methods writes slices of it.
        /// </summary>
        private static object @__stringResource;

        /// <summary>
        /// Wrapped list of the six paths the page depends on: the page, its code file and the two
        /// master pages with their code files. FrameworkInitialize attaches it to each instance.
        /// </summary>
        private static object @__fileDependencies;

        /// <summary>
        /// Sets the app-relative path on every instance. It fills the shared resource and
        /// dependency fields only on the first construction, and sets the script timeout on every
        /// instance because that value belongs to the current request rather than to the type.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public helpdesk_ticket_aspx() {
            this.AppRelativeVirtualPath = "~/helpdesk/ticket.aspx";
            if (!@__initialized) {
                @__stringResource = this.ReadStringResource();
                // The array length has to match the six assignments below; adding a dependency
                // means growing the array as well as adding an index.
                string[] dependencies = new string[6];
                dependencies[0] = "~/helpdesk/ticket.aspx";
                dependencies[1] = "~/helpdesk/helpdesk.master";
                dependencies[2] = "~/helpdesk/helpdesk.master.cs";
                dependencies[3] = "~/main.master";
                dependencies[4] = "~/main.master.cs";
                dependencies[5] = "~/helpdesk/ticket.aspx.cs";
                // GetWrappedFileDependencies turns the plain path list into the form that
                // AddWrappedFileDependencies in FrameworkInitialize expects.
                @__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // The flag is set only after both static fields hold values, so an instance that
                // sees it as true finds them already filled.
                @__initialized = true;
            }
            // Server.ScriptTimeout is counted in seconds. It sits outside the one-time block
            // because it has to be applied on each construction rather than once per type.
            this.Server.ScriptTimeout = 30000000;
        }

        /// <summary>
        ///_BuildControlContent1 的 Builder 辅助方法。
        ///Build 方法可将请求中收集的数据
        ///分配至该控件类型的对象。
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlContent1(global::System.Web.UI.Control @__ctrl) {
            // Makes __RenderContent1 the render delegate of the control built for the helpdeskhead
            // template, so that control's output is whatever __RenderContent1 writes rather than
            // child controls.
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(__RenderContent1));
        }
        
        /// <summary>
        ///_RenderContent1 的 Render 帮助器方法。
        ///Render 方法可将控件输出
        ///写入页响应流。
        ///</summary>
        private void __RenderContent1(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
@__w.Write("\r\n    <title>");
// With a ticket row the title is "#", the ticket id, ": " and the HTML-encoded subject; ticket 42
// with subject Printer gives "#42: Printer". With no row it is the Tr.Do result for "Unknown".
@__w.Write(ticketdetails.Rows.Count>0?"#" + ticketdetails.Rows[0]["ticketid"] + ": " + System.Web.HttpUtility.HtmlEncode(ticketdetails.Rows[0]["subject"]):GARTATRO.Tr.Do("Unknown"));
@__w.Write("</title>\r\n    <link rel=\"shortcut icon\" href=\"");
// ResolveUrl turns the ~/ path into one valid from the application root. The icon is the ticket
// type's tickettypeicon under helpdesk/icons when a row exists, else images/layout.png.
@__w.Write(this.ResolveUrl("~/" + ( ticketdetails.Rows.Count > 0 ? "helpdesk/icons/" + ticketdetails.Rows[0]["tickettypeicon"] : "images/layout.png")));
@__w.Write("\" type=\"image/png\" />\r\n    <script src=\"");
// Script and style URLs are GARTATRO.General.PathPrefix() plus a fixed path. Several also carry
// the HTML-encoded GetWebversion(false) value as the query string, so the URL text changes
// whenever that value changes.
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("js/jquery.form.min.js\" type=\"text/javascript\"></script>\r\n    <script src=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("js/jquery.blockUI.js.aspx?");
@__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.General.GetWebversion(false)));
@__w.Write("\" type=\"text/javascript\"></script>\r\n    <script src=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("js/lightbox.js?");
@__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.General.GetWebversion(false)));
@__w.Write("\" type=\"text/javascript\"></script>\r\n    <link href=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("css/lightbox.css?");
@__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.General.GetWebversion(false)));
@__w.Write("\" rel=\"stylesheet\" />\r\n    <script type=\"text/javascript\" src=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("js/jquery.multi-select.js\"></script>\r\n    <link rel=\"stylesheet\" type=\"text/css\" href=\"");
@__w.Write(this.ResolveUrl("~/css/multi-select.css"));
@__w.Write("\" />\r\n    <script type=\"text/javascript\">\r\n        window.cf = \'");
// Request["fid"] is HTML-encoded before it is placed inside the single-quoted window.cf string.
// When fid is absent, the encoded value is null, nothing is written, and window.cf ends up as an
// empty string.
@__w.Write(System.Web.HttpUtility.HtmlEncode( Request["fid"] ));
@__w.Write("\';\r\n    </script>\r\n    ");

    // Everything up to the matching else reads ticketdetails.Rows[0]. The else branch writes only
    // a ticket.js.aspx script tag with access=0.
    if (ticketdetails.Rows.Count > 0) {

@__w.Write("\r\n        <link href=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("css/ticket.css.aspx?");
@__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.General.GetWebversion(false)));
@__w.Write("\" rel=\"stylesheet\" type=\"text/css\"/>\r\n        <style type=\"text/css\">\r\n            ");

        // The quick-report permission or rendercustomheader moves the left menu and the content
        // down to 134px instead of 102px. The same two conditions decide the .fixed top below
        // (135px vs 102px), so a header height change touches both places.
        if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.RunQuickreports) || rendercustomheader) {

@__w.Write("\r\n                #hdMenuLeft\r\n                {\r\n                    top : 134px;\r\n                }\r\n        \r\n                #hdcontent {\r\n                    margin-top: 134px;\r\n                }\r\n            ");

        } else {

@__w.Write("\r\n                #hdMenuLeft\r\n                {\r\n                    top : 102px;\r\n                }\r\n        \r\n                #hdcontent {\r\n                    margin-top: 102px;\r\n                }\r\n            ");

        }
        // The pointer cursor on subscription items is set only for agents holding both
        // AllowToEditWatchers and AddTicket, the same pair that later decides whether the
        // subscriber Remove cell is written.
        if (GARTATRO.User.Current().IsAgent() && GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.AllowToEditWatchers) && GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.AddTicket)) { 

@__w.Write("\r\n                .subscriptionitem\r\n                {\r\n                    cursor: pointer;\r\n                }\r\n            ");

        }

@__w.Write("\r\n        \r\n            .fixed {\r\n                ");

        if (rendercustomheader || GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.RunQuickreports)){

@__w.Write("\r\n                    top:135px; \r\n                ");

        } else {

@__w.Write("\r\n                    top:102px; \r\n                ");

        }

@__w.Write("\r\n            }\r\n        \r\n            ");
 // An extra block of the string resource is appended inside the style element only for agents who
 // hold AllowToSetFollowUp.
 if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.AllowToSetFollowUp) && GARTATRO.User.Current().IsAgent()) { 
                    WriteUTF8ResourceString(@__w, 22968, 442, true);
                } 
@__w.Write("\r\n        </style>\r\n        <script type=\"text/javascript\">\r\n            ");

                string json;
                // Builds the data behind customFieldCollection. Each cached ticket type is cloned
                // and run through TicketTypeController.EncodeTicketType under the same key, and
                // the resulting dictionary replaces cachedItems before serialization.
                var cachedItems = TicketTypeController.GetClonedCachedTicketTypes();
                Dictionary<int, TicketType> ticketTypes = new Dictionary<int, TicketType>();
                foreach (var ticketType in cachedItems)
                {
                    // EncodeTicketType receives the object returned by Clone() rather than the
                    // dictionary value itself, so whatever it changes is applied to that returned
                    // object.
                    var _ticketType = ticketType.Value.Clone();
                    ticketTypes[ticketType.Key] = TicketTypeController.EncodeTicketType(_ticketType);

                }

                cachedItems = ticketTypes;

                // Json.NET serializes the dictionary. JavaScriptStringEncode then escapes quotes,
                // backslashes and control characters so the JSON can sit inside the double-quoted
                // string that JSON.parse reads: a " in the JSON is written as \" and turned back
                // into " by the JavaScript string before parsing.
                json = System.Web.HttpUtility.JavaScriptStringEncode(Newtonsoft.Json.JsonConvert.SerializeObject(cachedItems));

@__w.Write("\r\n            var customFieldCollection = JSON.parse(\"");
@__w.Write(json);
@__w.Write("\");    // inladen van alle customfields (ook geneste)\r\n            var sendstatus = \'");
@__w.Write(sendstatus);
@__w.Write("\';\r\n            ");

                // The page count is the ceiling of the note count over maxnotesperpage: 45 notes
                // at 20 per page give 2.25, rounded up to 3. Users sorting ascending start on that
                // last page, others on page 1. With no notes the count is 0, so ascending users
                // get window.notespage = 0.
                double notespages = Math.Ceiling((double)notes.Rows.Count/(double)maxnotesperpage);

@__w.Write("\r\n            window.notespage = ");
@__w.Write(GARTATRO.User.Current().SortAscending ? (int) notespages : 1);
@__w.Write(";\r\n            var tickettype = ");
// The type id is written without quotes, so the client variable is a number; this requires a
// ticket row, which the outer check guarantees.
@__w.Write( ticketdetails.Rows[0]["tickettypeid"].ToString() );
@__w.Write(";\r\n            window.lastnoteid=");
// lastnoteid, lastfile and lastschedule are written without quotes, so each has to render as a
// valid JavaScript literal or the script block fails to parse.
@__w.Write(System.Web.HttpUtility.HtmlEncode( lastnoteid ));
@__w.Write(";\r\n            window.lastfileid=");
@__w.Write(System.Web.HttpUtility.HtmlEncode( lastfile ));
@__w.Write(";\r\n            window.lastscheduleid = ");
@__w.Write(System.Web.HttpUtility.HtmlEncode( lastschedule ));
@__w.Write(";\r\n            window.ticketid = ");
@__w.Write( ticketdetails.Rows[0]["ticketid"] );
@__w.Write(";\r\n            window.subtype = \'");
@__w.Write( subtype );
@__w.Write("\';\r\n            var Isetpersonal = \'");
// ispersonal may be DBNull. That case, like false, yields "0"; only a true value yields "1", and
// the client compares the text with '1' to get a boolean.
@__w.Write( ticketdetails.Rows[0]["ispersonal"] != DBNull.Value && Convert.ToBoolean(ticketdetails.Rows[0]["ispersonal"]) ? "1" : "0" );
@__w.Write("\' === \'1\';\r\n            var fromemail = encodeURIComponent(\"");
// The address is escaped for a double-quoted JavaScript string, and encodeURIComponent then runs
// in the browser, so the fromemail variable holds the URI-encoded address.
@__w.Write(System.Web.HttpUtility.JavaScriptStringEncode(ticketdetails.Rows[0]["fromemail"].ToString()));
@__w.Write("\");\r\n            var fromusername = \'");
@__w.Write(System.Web.HttpUtility.HtmlEncode(ticketdetails.Rows[0]["fromusername"]));
@__w.Write("\';\r\n            window.custompage = \'");
// Only whether the custompage.aspx session key is set matters: any non-null value gives '1',
// whatever it holds.
@__w.Write( Session["custompage.aspx"] == null ? "0" : "1" );
@__w.Write("\';\r\n            window.isagent = \'");
// C# bools print as True or False. Each '...' === 'True' comparison here and in the flags below
// therefore turns the written text into a JavaScript boolean.
@__w.Write(GARTATRO.User.Current().IsAgent());
@__w.Write("\' === \'True\';\r\n            window.prevtab = \'");
// Session["prevtabs"] is cast to Array and element 1 is read. The session must already hold an
// array of at least two items under that key, or this line throws while rendering.
@__w.Write(((Array)Session["prevtabs"]).GetValue(1));
@__w.Write("\';\r\n            window.ticketstateid = \'");
@__w.Write(ticketdetails.Rows[0]["ticketstateid"].ToString());
@__w.Write("\';\r\n            window.requiredfields = \'");
@__w.Write( requiredFields );
@__w.Write("\' === \'True\';\r\n            ");

                        bool flag;
                        // hdSettings comes from the helpdesk_helpdesk master page. TryParse
                        // accepts True or False in any letter case, and any other text leaves flag
                        // false, so canclose defaults to off.
                        bool.TryParse(((helpdesk_helpdesk)Master).hdSettings["clientclose"].ToString(), out flag);

@__w.Write("\r\n            window.canclose = \'");
@__w.Write( flag );
@__w.Write("\' === \'True\';\r\n            window.otheragentstates = \'");
@__w.Write(GARTATRO.User.Current().IsInRole(Permission.AllowToChangeStateOfOtherticketsToSolved));
@__w.Write("\' === \'True\';\r\n            window.agentofticket = \'");
// True only for an agent whose AgentID text equals the ticket's agentid column text. A DBNull
// agentid reads as an empty string and therefore never matches.
@__w.Write(GARTATRO.User.Current().IsAgent() && GARTATRO.User.Current().AgentID.ToString() == ticketdetails.Rows[0]["agentid"].ToString());
@__w.Write("\' === \'True\';\r\n            window.alterclient = \'");
@__w.Write(GARTATRO.User.Current().IsInRole(Permission.AllowToMoveTicket));
@__w.Write("\' === \'True\';\r\n            ");

                        // The (int) unbox requires tickettypeid to hold an Int32. When the cache
                        // returns null for that id, window.addccusers below falls back to False.
                        GARTATRO.Models.TicketType t = TicketTypeController.GetCachedTicketType((int)ticketdetails.Rows[0]["tickettypeid"]);

@__w.Write("\r\n            window.addccusers = \'");
@__w.Write( t != null ? t.Addccusers : false );
@__w.Write("\' === \'True\';\r\n            window.firstdayofweek = \'");
@__w.Write( GARTATRO.User.Current().Firstdayofweek );
@__w.Write("\';\r\n            window.interfacelinks = \'");
// True only when interfacelinks is set and the session's kbcategories dictionary has at least one
// entry; the cast requires that key to hold a Dictionary<int, bool>.
@__w.Write( ( interfacelinks && ((Dictionary<int, bool>)Session["kbcategories"]).Any() ) );
@__w.Write("\' === \'True\';\r\n            window.isleader = \'");
@__w.Write( isleader );
@__w.Write("\' === \'True\';\r\n            window.altersla = \'");
@__w.Write(GARTATRO.User.Current().IsInRole(Permission.AllowToChangeSLAofTickets));
@__w.Write("\' === \'True\';\r\n            window.altersubscribers = \'");
@__w.Write(GARTATRO.User.Current().IsInRole(Permission.AllowToEditWatchers));
@__w.Write("\' === \'True\';\r\n            window.notes = \'");
@__w.Write( notes.Rows.Count );
@__w.Write("\';\r\n            window.hasagent = \'");
// A DBNull agentid converts to an empty string, so hasagent is false for tickets without one.
@__w.Write( ticketdetails.Rows[0]["agentid"].ToString() != "" );
@__w.Write("\' === \'True\';\r\n            window.shortcutsenabled = \'");
// Shortcuts are on only when subtype is not 3, the hdSettings shortcuts value is true, and the
// user is either not an agent or an agent whose first agentconfig row says true. Non-agents never
// reach the agentconfig read. bool.Parse throws on any text other than True or False.
@__w.Write( subtype != 3 && ( bool.Parse(((helpdesk_helpdesk)Master).hdSettings["shortcuts"].ToString()) && ( !GARTATRO.User.Current().IsAgent() || (GARTATRO.User.Current().IsAgent() && bool.Parse(((DataTable)Session["agentconfig"]).Rows[0]["shortcuts"].ToString()))) ) );
@__w.Write("\' === \'True\';\r\n            window.userid = \'");
@__w.Write(GARTATRO.User.Current().UserID);
@__w.Write("\';\r\n            window.alterfollowup = \'");
@__w.Write(GARTATRO.User.Current().IsInRole(Permission.AllowToSetFollowUp));
@__w.Write("\' === \'True\';\r\n            window.edit = \'");
// Only an edit value of exactly "1", from query string, form or other request collections, turns
// window.edit on; "true" or "yes" leave it off.
@__w.Write( Request["edit"] != null && Request["edit"] == "1");
@__w.Write("\' === \'True\';\r\n            window.sortascending = \'");
@__w.Write(GARTATRO.User.Current().SortAscending);
@__w.Write("\' === \'True\';\r\n            window.assignself = \'");
@__w.Write(GARTATRO.User.Current().IsInRole(Permission.AssignSelf));
@__w.Write("\' === \'True\';\r\n            window.editrights = \'");
@__w.Write( HasEditRights );
@__w.Write("\' === \'True\';\r\n            window.deleteattachments = \'");
@__w.Write(GARTATRO.User.Current().IsInRole(Permission.AllowToDeleteAttachments));
@__w.Write("\' === \'True\';\r\n            window.currency = \'");
// The symbol comes from the current thread culture's number format, so it follows whatever culture
// is active for this request.
@__w.Write(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol);
@__w.Write("\';\r\n            window.fromuserid = \'");
@__w.Write( ticketdetails.Rows[0]["fromuserid"] );
@__w.Write("\';\r\n            window.displayname = \'");
// Backslashes in the display name are doubled so the single-quoted JavaScript string keeps them;
// then the whole value is HTML-encoded. A name A\B is written as A\\B and read back by the client
// as A\B.
@__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.User.Current().Displayname.Replace("\\", "\\\\")));
@__w.Write("\';\r\n            window.assetid = \'");
// The three asset values come from the first asset row; with no row all three are empty strings.
// The icon name is URL-encoded rather than HTML-encoded because it is used as a path fragment.
@__w.Write( asset.Rows.Count > 0 ? asset.Rows[0]["AssetID"] : "");
@__w.Write("\';\r\n            window.assetname = \'");
@__w.Write(System.Web.HttpUtility.HtmlEncode(asset.Rows.Count > 0 ? asset.Rows[0]["AssetName"] : ""));
@__w.Write("\';\r\n            window.asseticon = \'");
@__w.Write( asset.Rows.Count > 0 ? System.Web.HttpUtility.UrlEncode( asset.Rows[0]["AssetTypeIcon16"].ToString() ) : "");
@__w.Write("\';\r\n            window.assetmanagement = \'");
@__w.Write(GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.RunQuickreports));
@__w.Write("\' === \'True\';\r\n        </script>\r\n        <script src=\"");
@__w.Write(GARTATRO.General.PathPrefix());
// The ticket script is requested with access=1 and the ticket id, the user's DateFormatTime,
// language, LanguageUpdate and the web version in its query string; Application["LanguageUpdate"]
// must be set or ToString throws.
@__w.Write("js/ticket.js.aspx?access=1&tid=");
@__w.Write(System.Web.HttpUtility.HtmlEncode(Request["tid"]));
@__w.Write("&dt=");
@__w.Write(System.Web.HttpUtility.UrlEncode(GARTATRO.User.Current().DateFormatTime));
@__w.Write("&lang=");
@__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.User.Current().Lang));
@__w.Write("&langupdate=");
@__w.Write(System.Web.HttpUtility.HtmlEncode(Application["LanguageUpdate"].ToString()));
@__w.Write("&webversion");
@__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.General.GetWebversion(false)));
@__w.Write("\" type=\"text/javascript\"></script>\r\n    ");

    } else { 

// The ticket was not found or could not be loaded: only the script tag with access=0 is written,
// with the same tid, language and version parameters apart from the date format.
@__w.Write("\r\n        /* ticket doesn't exist or gives error */\r\n        <script src=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("js/ticket.js.aspx?access=0&tid=");
@__w.Write(System.Web.HttpUtility.HtmlEncode(Request["tid"]));
@__w.Write("&lang=");
@__w.Write(GARTATRO.User.Current().Lang);
@__w.Write("&langupdate=");
@__w.Write(System.Web.HttpUtility.HtmlEncode(Application["LanguageUpdate"].ToString()));
@__w.Write("&webversion");
@__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.General.GetWebversion(false)));
@__w.Write("\" type=\"text/javascript\"></script> \r\n    ");
 } 
        }
        
        /// <summary>
        ///_BuildControlContent2 的 Builder 辅助方法。
        ///Build 方法可将请求中收集的数据
        ///分配至该控件类型的对象。
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlContent2(global::System.Web.UI.Control @__ctrl) {
            // Makes __RenderContent2 the render delegate of the control built for the
            // helpdeskcontent template.
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(__RenderContent2));
        }
        
        /// <summary>
        ///_RenderContent2 的 Render 帮助器方法。
        ///Render 方法可将控件输出
        ///写入页响应流。
        ///</summary>
        private void __RenderContent2(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
// Writes the page body. A ticket row produces the full view: header, tab strip and panes, notes
// with paging, reply form, requester and CC sidebars, the requester's other tickets and the
// follow-up menu. Without a row only a not-found message and a search box are written.
@__w.Write("\r\n    ");
 
        // isAgent is read once and reused by most branches; some checks below call
        // GARTATRO.User.Current().IsAgent() again, and both return the same value within a request
        // only if that call is stable.
        bool isAgent = GARTATRO.User.Current().IsAgent();
        // WriteUTF8ResourceString writes a slice of the page's string resource given by offset and
        // length. The path prefix and the loading image text written next continue the markup that
        // slice ends with.
        WriteUTF8ResourceString(@__w, 23410, 397, true);
@__w.Write( GARTATRO.General.PathPrefix());
@__w.Write("images/loading.gif\' width=\"24\" height=\"24\"/><div style=\'float:left;\'>Processing ...</div></div>\r\n");

        if (ticketdetails.Rows.Count > 0)
        {
            if (isAgent)
            {

// Empty container for extra user data, pinned at 150px from the top and 1210px from the left,
// written only for agents.
@__w.Write("<div id=\"extraUserData\" style=\"position: fixed;top:150px;left:1210px;\"></div>");
 } 

@__w.Write("\r\n<div id=\"ticketcont\">\r\n   \r\n    <div>\r\n        <table style=\"padding-left: 10px;\">\r\n            <tr>\r\n                <td style=\"position: relative;\" valign=\"top\" width=\"45\">\r\n                    ");
 // With both fromusername and fromuserdomain set, the thumbnail is requested by user and domain;
 // otherwise by fromname and fromuserid. '#' and ':' are removed from the user value before URL
 // encoding, and whatever GetUserImageVersion returns is written directly after the name value in
 // the src URL.
 if (ticketdetails.Rows[0]["fromusername"].ToString() != "" && ticketdetails.Rows[0]["fromuserdomain"].ToString() != "") {
                    // Has AD account -> show domainimage
@__w.Write("\r\n                        <img src=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("thumbnail.aspx?user=");
@__w.Write( System.Web.HttpUtility.UrlEncode( ticketdetails.Rows[0]["fromusername"].ToString().Replace("#", "").Replace(":", "") ) );
@__w.Write("&domain=");
@__w.Write( System.Web.HttpUtility.UrlEncode( ticketdetails.Rows[0]["fromuserdomain"].ToString()) );
@__w.Write("&size=32&name=");
@__w.Write( System.Web.HttpUtility.UrlEncode( ticketdetails.Rows[0]["fromname"].ToString()));
@__w.Write(GARTATRO.WS.HelpdeskActions.GetUserImageVersion(ticketdetails.Rows[0]["fromuserid"].ToString(), ticketdetails.Rows[0]["fromuserdomain"].ToString(), ticketdetails.Rows[0]["fromusername"].ToString())  );
@__w.Write("\" alt=\"\" width=\"32\" height=\"32\" style=\"float: left; box-shadow: 1px 1px 6px #aaaaaa; border-radius: 2px;\"/>\r\n                    ");
 } else {
                    
                    // else -> show no domain image (no username/domainname)
@__w.Write("\r\n                        <img src=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("thumbnail.aspx?user=");
@__w.Write( System.Web.HttpUtility.UrlEncode ( ticketdetails.Rows[0]["fromname"].ToString().Replace("#", "").Replace(":", "") ) );
@__w.Write("&size=32&uid=");
@__w.Write( System.Web.HttpUtility.UrlEncode (ticketdetails.Rows[0]["fromuserid"].ToString() ));
@__w.Write("&name=");
@__w.Write( System.Web.HttpUtility.UrlEncode (ticketdetails.Rows[0]["fromname"].ToString() ));
@__w.Write(GARTATRO.WS.HelpdeskActions.GetUserImageVersion(ticketdetails.Rows[0]["fromuserid"].ToString(), ticketdetails.Rows[0]["fromuserdomain"].ToString(), ticketdetails.Rows[0]["fromusername"].ToString())  );
@__w.Write("\" alt=\"\" width=\"32\" height=\"32\" style=\"float: left; box-shadow: 1px 1px 6px #aaaaaa; border-radius: 2px;\"/>\r\n                    ");
} 

@__w.Write("\r\n                    <div class=\"notearrow notearrowdescription\"></div>\r\n                    <div class=\"notearrow2 notearrow2description\"></div>\r\n                    <img class=\"ticketispersonal\" alt=\"\" src=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("images/imessage-32.png\" width=\"32\" height=\"32\" ");
 // Convert.ToBoolean reads ispersonal. When it is false the personal icon is still written but
 // styled display:none, so the element is in the page in both cases.
 if (!Convert.ToBoolean(ticketdetails.Rows[0]["ispersonal"])) { 
@__w.Write( "style=\"display: none;\"" ); 
 } 

@__w.Write(" title=\"");
@__w.Write( GARTATRO.Tr.Do("Ticket is personal") );
WriteUTF8ResourceString(@__w, 23807, 395, true);

                    //Only disable bottom border on visible blocks
                    if (!isAgent || !HasEditRights) { 

@__w.Write( "border-bottom: 1px solid #cccccc;" ); 

                    }
                    
WriteUTF8ResourceString(@__w, 24202, 546, true);
    
                                            // A spam ticket gets a red Ignored badge and a
                                            // despamify link labelled Undo ignore ahead of the
                                            // state and subject.
                                            if (spam)
                                            {

@__w.Write("\r\n                                                <span style=\"border-radius: 6px; padding: 2px 5px; padding-top:-4px;background-color:#F00; font-weight: bold; color: white; box-shadow: 2px 2px 6px #bbb; margin: 0px 6px 6px 0px; float: left;\">");
@__w.Write( GARTATRO.Tr.Do("Ignored") );
@__w.Write("</span><a class=\"btn\" href=\"#\" id=\"despamify\"><img alt=\"\" src=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("images/layout_enabled.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Undo ignore</a>\r\n                                            ");
} 

@__w.Write("\r\n                                            <span class=\"Cstate ticketstate\" style=\"");
// The state's inline style comes from GetTicketStateStyle and its label from CacheController, both
// keyed by ticketstateid as a string.
@__w.Write( GARTATRO.WS.HelpdeskActions.GetTicketStateStyle(ticketdetails.Rows[0]["ticketstateid"].ToString() ) );
@__w.Write("\">");
@__w.Write(System.Web.HttpUtility.HtmlEncode( CacheController.GetItemFromCache( CacheItem.TicketState, TranslationAttribute.Name, ticketdetails.Rows[0]["ticketstateid"].ToString() ) ));
@__w.Write("</span>\r\n                                            <span style=\" margin-right: 3px; margin-top: 5px; display: inline-block;vertical-align: top;\">#");
// The subject is encoded twice over: once for the title attribute and once for the visible text,
// so long subjects stay readable on hover.
@__w.Write(System.Web.HttpUtility.HtmlEncode( ticketdetails.Rows[0]["ticketid"] ));
@__w.Write(" </span>\r\n                                            <span id=\"ticketsubject\" title=\"");
@__w.Write(System.Web.HttpUtility.HtmlEncode( ticketdetails.Rows[0]["subject"] ));
@__w.Write("\">");
@__w.Write(System.Web.HttpUtility.HtmlEncode( ticketdetails.Rows[0]["subject"] ));
WriteUTF8ResourceString(@__w, 24748, 276, true);

                                                //Not agent
                                                if (!GARTATRO.User.Current().IsAgent())
                                                {

// Non-agents see only the Tr.Do result for "added on" before the date. Agents instead get the
// source icon, the initiated/from wording and the requester's name.
@__w.Write(GARTATRO.Tr.Do("added on"));
@__w.Write("\r\n                                                    ");
} else {

@__w.Write("\r\n                                                        <img src=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("helpdesk/icons/");
// sourceicon is taken from the ticket row and is a file name under helpdesk/icons.
@__w.Write(System.Web.HttpUtility.HtmlEncode(ticketdetails.Rows[0]["sourceicon"]));
@__w.Write("\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;\r\n                                                        ");
// agentinitiated is parsed with bool.Parse, so the column must print as True or False. True gives
// the bold "agent initiated" text followed by "for"; false gives "from".
@__w.Write( bool.Parse(ticketdetails.Rows[0]["agentinitiated"].ToString()) ? "<b>" + GARTATRO.Tr.Do("agent initiated") + "</b> " + GARTATRO.Tr.Do("for") : GARTATRO.Tr.Do("from"));
@__w.Write("\r\n                                                        <span class=\"usernamemail\">\r\n                                                            ");
                                                                // Requester link rule, repeated for notes,
                                                                // subscribers and CC users: with RunQuickreports and
                                                                // both domain and username non-empty, a user.aspx
                                                                // link is written unless username is
                                                                // "Unauthenticated" and domain is ".." together;
                                                                // username Unauthenticated with domain X still
                                                                // links. Other RunQuickreports holders get an
                                                                // hduser.aspx link by user id, and everyone else
                                                                // gets bold text.
                                                                if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.RunQuickreports) &&
                                                                    ticketdetails.Rows[0]["fromuserdomain"].ToString() != "" && ticketdetails.Rows[0]["fromusername"].ToString() != "" &&
                                                                    (ticketdetails.Rows[0]["fromusername"].ToString() != "Unauthenticated" || ticketdetails.Rows[0]["fromuserdomain"].ToString() != ".."))
                                                                {

@__w.Write("\r\n                                                                <a class=\"popup\" rel=\"u||");
@__w.Write(System.Web.HttpUtility.HtmlEncode(ticketdetails.Rows[0]["fromuserdomain"]));
@__w.Write("||");
@__w.Write(System.Web.HttpUtility.HtmlEncode(ticketdetails.Rows[0]["fromusername"]));
@__w.Write("\" href=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("user.aspx?username=");
@__w.Write(System.Web.HttpUtility.HtmlEncode(ticketdetails.Rows[0]["fromusername"]));
@__w.Write("&userdomain=");
@__w.Write(System.Web.HttpUtility.HtmlEncode(ticketdetails.Rows[0]["fromuserdomain"]));
@__w.Write("\">");
@__w.Write(System.Web.HttpUtility.HtmlEncode(ticketdetails.Rows[0]["fromname"]));
@__w.Write("</a>\r\n                                                            ");

                                                                } else if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.RunQuickreports)) {
                                                                            
@__w.Write("\r\n                                                                <a href=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("hduser.aspx?uid=");
@__w.Write(System.Web.HttpUtility.HtmlEncode(ticketdetails.Rows[0]["fromuserid"]));
@__w.Write("\" class=\"popup clientname\" rel=\"hdu||");
@__w.Write(System.Web.HttpUtility.HtmlEncode(ticketdetails.Rows[0]["fromuserid"]));
@__w.Write("\">");
@__w.Write(System.Web.HttpUtility.HtmlEncode(ticketdetails.Rows[0]["fromname"]));
@__w.Write("</a>\r\n                                                            ");
} else { 

@__w.Write("\r\n                                                                <b>");
@__w.Write(System.Web.HttpUtility.HtmlEncode(ticketdetails.Rows[0]["fromname"]));
@__w.Write(" ");
 // The email is added in escaped angle brackets only when fromemail is non-empty.
 if (ticketdetails.Rows[0]["fromemail"].ToString() != "") { 

@__w.Write("&lt;");
@__w.Write(System.Web.HttpUtility.HtmlEncode(ticketdetails.Rows[0]["fromemail"]));
@__w.Write("&gt;");
} 

@__w.Write("</b>\r\n                                                            ");
} 

@__w.Write("\r\n                                                            </span> ");
@__w.Write(GARTATRO.Tr.Do("on"));
@__w.Write("\r\n                                                    ");
} 

@__w.Write("\r\n                                                    <span>");
// Dates use the user's DateFormat followed by a fixed 24-hour " HH:mm"; the cast requires the date
// column to hold a DateTime, or rendering stops with an exception.
@__w.Write(System.Web.HttpUtility.HtmlEncode(((DateTime)ticketdetails.Rows[0]["date"]).ToString(GARTATRO.User.Current().DateFormat + " HH:mm")));
@__w.Write("</span>\r\n                                                    <br/>\r\n                                                    <span id=\"lastupdatedtime\">\r\n                                                        <img alt=\"\" title=\"");
@__w.Write(GARTATRO.Tr.Do("not resolved"));
@__w.Write("\" src=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("images/s");
// The status image is images/s, then sendstatus, then .png; the same sendstatus value feeds the
// client variable in the head.
@__w.Write(sendstatus);
@__w.Write(".png\" width=\"10\" height=\"10\"/>\r\n                                                        ");
@__w.Write(GARTATRO.Tr.Do("last updated on"));
@__w.Write(" ");
@__w.Write(System.Web.HttpUtility.HtmlEncode(((DateTime)ticketdetails.Rows[0]["updated"]).ToString(GARTATRO.User.Current().DateFormat + " HH:mm")));
@__w.Write(" ");
@__w.Write(GARTATRO.Tr.Do("by"));
@__w.Write(" \r\n                                                        ");

                                                        // The last editor is resolved through
                                                        // CacheController lookups of userid_hist for domain,
                                                        // username and name. A link needs RunQuickreports
                                                        // and a non-empty domain and username. Inside, the
                                                        // link is skipped only when the domain is ".." and
                                                        // the username is "Unauthenticated" together; that
                                                        // case falls back to bold text.
                                                        if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.RunQuickreports) && GARTATRO.Controllers.CacheController.GetItemFromCache(GARTATRO.Enums.CacheItem.User, GARTATRO.Enums.TranslationAttribute.Domain, ticketdetails.Rows[0]["userid_hist"].ToString()) != "" && GARTATRO.Controllers.CacheController.GetItemFromCache(GARTATRO.Enums.CacheItem.User, GARTATRO.Enums.TranslationAttribute.Username, ticketdetails.Rows[0]["userid_hist"].ToString()) != "")
                                                        {
                                                            if (GARTATRO.Controllers.CacheController.GetItemFromCache(GARTATRO.Enums.CacheItem.User, GARTATRO.Enums.TranslationAttribute.Domain, ticketdetails.Rows[0]["userid_hist"].ToString()) != ".." || GARTATRO.Controllers.CacheController.GetItemFromCache(GARTATRO.Enums.CacheItem.User, GARTATRO.Enums.TranslationAttribute.Username, ticketdetails.Rows[0]["userid_hist"].ToString()) != "Unauthenticated")
                                                            {

@__w.Write("\r\n                                                            <a class=\"popup\" rel=\"u||");
@__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Controllers.CacheController.GetItemFromCache( GARTATRO.Enums.CacheItem.User, GARTATRO.Enums.TranslationAttribute.Domain, ticketdetails.Rows[0]["userid_hist"].ToString() )));
@__w.Write("||");
@__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Controllers.CacheController.GetItemFromCache( GARTATRO.Enums.CacheItem.User, GARTATRO.Enums.TranslationAttribute.Username, ticketdetails.Rows[0]["userid_hist"].ToString())));
@__w.Write("\" href=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("user.aspx?username=");
@__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Controllers.CacheController.GetItemFromCache( GARTATRO.Enums.CacheItem.User, GARTATRO.Enums.TranslationAttribute.Username, ticketdetails.Rows[0]["userid_hist"].ToString())));
@__w.Write("&userdomain=");
@__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Controllers.CacheController.GetItemFromCache( GARTATRO.Enums.CacheItem.User, GARTATRO.Enums.TranslationAttribute.Domain, ticketdetails.Rows[0]["userid_hist"].ToString() )));
@__w.Write("\">");
@__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Controllers.CacheController.GetItemFromCache( GARTATRO.Enums.CacheItem.User, GARTATRO.Enums.TranslationAttribute.Name, ticketdetails.Rows[0]["userid_hist"].ToString()) ));
@__w.Write("</a>\r\n                                                        ");
} else { 

@__w.Write("\r\n                                                            <b>");
@__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Controllers.CacheController.GetItemFromCache(GARTATRO.Enums.CacheItem.User, GARTATRO.Enums.TranslationAttribute.Name, ticketdetails.Rows[0]["userid_hist"].ToString()) ));
@__w.Write("</b>\r\n                                                        ");
} 
} else {

@__w.Write("\r\n                                                            <b>");
@__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Controllers.CacheController.GetItemFromCache(GARTATRO.Enums.CacheItem.User, GARTATRO.Enums.TranslationAttribute.Name, ticketdetails.Rows[0]["userid_hist"].ToString()) ));
@__w.Write("</b>\r\n                                                        ");
} 

// The agent cell's title is the Tr.Do result for "Agent", with ": " and the agent name appended
// only when agentname is non-empty.
WriteUTF8ResourceString(@__w, 25024, 695, true);
@__w.Write(System.Web.HttpUtility.HtmlEncode( GARTATRO.Tr.Do("Agent") + ( ticketdetails.Rows[0]["agentname"].ToString() != "" ? ": " + ticketdetails.Rows[0]["agentname"] : "") ));
@__w.Write("\">\r\n                                                        ");

                                                            // An assigned ticket shows the agentimg icon and the
                                                            // name. An unassigned one shows a Pick up button for
                                                            // agents holding AssignSelf with HasEditRights, and
                                                            // the Unassigned text for everyone else.
                                                            if (ticketdetails.Rows[0]["agentname"].ToString() != "") { 

@__w.Write("\r\n                                                            <img alt=\"\" src=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("images/");
@__w.Write(agentimg);
@__w.Write("\" align=\"absbottom\" width=\"16\" height=\"16\"/> ");
@__w.Write(System.Web.HttpUtility.HtmlEncode(ticketdetails.Rows[0]["agentname"]));
@__w.Write("\r\n                                                        ");
} else if ( isAgent && GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.AssignSelf) && HasEditRights) { 

@__w.Write("\r\n                                                            <a href=\"#\" id=\"pickthisup\" class=\"btn\"><img alt=\"\" src=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("images/user--arrow.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;");
@__w.Write(GARTATRO.Tr.Do("Pick up"));
@__w.Write("</a>\r\n                                                        ");
 } else {
                                                                @__w.Write(System.Web.HttpUtility.HtmlEncode( GARTATRO.Tr.Do("Unassigned") )); 

@__w.Write("\r\n                                                        ");
} 
WriteUTF8ResourceString(@__w, 25719, 321, true);
@__w.Write(GARTATRO.Tr.Do("Ticket type"));
@__w.Write("\"><img alt=\"\" src=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("helpdesk/icons/");
// The type icon and the type name both come from the cache by tickettypeid; the icon name is
// URL-encoded into the helpdesk/icons path.
@__w.Write(System.Web.HttpUtility.UrlEncode( CacheController.GetItemFromCache(CacheItem.TicketType, TranslationAttribute.Icon16, ticketdetails.Rows[0]["tickettypeid"].ToString() ) ));
@__w.Write("\" align=\"absbottom\" width=\"16\" height=\"16\"/><span style=\"font-weight: bold; margin-left: 3px;\" class=\"Ctype\">");
@__w.Write(System.Web.HttpUtility.HtmlEncode( CacheController.GetItemFromCache(CacheItem.TicketType, TranslationAttribute.Name, ticketdetails.Rows[0]["tickettypeid"].ToString() ) ));
@__w.Write("</span></td>\r\n                                            </tr>\r\n                                            ");
 // The team row needs an agent and a non-empty teamid; teamcolor goes into the inline color and
 // the team name comes from the cache.
 if (isAgent && ticketdetails.Rows[0]["teamid"].ToString() != "") { 

@__w.Write("\r\n                                                <tr>\r\n                                                    <td align=\"left\" style=\"white-space: nowrap;\" title=\"");
@__w.Write(GARTATRO.Tr.Do("Agent team"));
@__w.Write("\">\r\n                                                        <img align=\"absbottom\" src=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("images/group.png\" width=\"16\" height=\"16\" />\r\n                                                        <span class=\"Cteam\" style=\"color: ");
@__w.Write(System.Web.HttpUtility.HtmlEncode( ticketdetails.Rows[0]["teamcolor"] ));
@__w.Write(";\">");
@__w.Write(System.Web.HttpUtility.HtmlEncode( CacheController.GetItemFromCache(CacheItem.Team, TranslationAttribute.Name, ticketdetails.Rows[0]["teamid"].ToString() ) ));
@__w.Write("</span>\r\n                                                    </td>\r\n                                                </tr>\r\n                                            ");
} 

@__w.Write("\r\n                                            <tr>\r\n                                                <td align=\"left\">\r\n                                                     ");
 // Age is the ticket date minus now, which is negative for past tickets. A custom TimeSpan format
 // writes no sign, so a ticket opened 2 days, 3 hours and 5 minutes ago shows 2d 3h 5m. The cast
 // runs before any write, so a failure such as a DBNull date drops the whole Age line without
 // partial output.
 try { 
                                                        var t = (DateTime)ticketdetails.Rows[0]["date"] - System.DateTime.Now;

@__w.Write("\r\n                                                        <b>");
@__w.Write(GARTATRO.Tr.Do("Age"));
@__w.Write(":</b> <span id=\"ticketage\">");
@__w.Write( t.ToString("d\'d \'h\'h \'m\'m\'")  );
@__w.Write("</span>\r\n                                                    ");

                                                    } catch{}
WriteUTF8ResourceString(@__w, 26040, 266, true);

// The tab strip is written only for agents with HasEditRights. Tabs carry data-pos 2 to 6. Assets,
// Events and Subscribed put their row count in data-items and are hidden when it is 0; Subscribed
// is also hidden when subtype is above 1.
if (isAgent && HasEditRights) {
WriteUTF8ResourceString(@__w, 26306, 330, true);
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("images/layout.png\"/>&nbsp;");
@__w.Write(GARTATRO.Tr.Do("Ticket details"));
@__w.Write("</td>\r\n                                            <td valign=\"top\" ");
@__w.Write( assets.Rows.Count == 0 ? "style=\"display: none;\"" : "" );
@__w.Write(" data-pos=\"2\" data-items=\"");
@__w.Write(System.Web.HttpUtility.HtmlEncode( assets.Rows.Count ));
@__w.Write("\"><img alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("images/block.png\"/>&nbsp;");
@__w.Write(GARTATRO.Tr.Do("Assets"));
@__w.Write(" (<span id=\"assetscount\">");
@__w.Write(System.Web.HttpUtility.HtmlEncode( assets.Rows.Count));
@__w.Write("</span>)</td>\r\n                                            <td valign=\"top\" ");
@__w.Write( schedule.Rows.Count == 0 ? "style=\"display: none;\"" : "" );
@__w.Write(" data-pos=\"3\" data-items=\"");
@__w.Write(System.Web.HttpUtility.HtmlEncode( schedule.Rows.Count ));
@__w.Write("\"><img alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("images/date.png\"/>&nbsp;");
@__w.Write(GARTATRO.Tr.Do("Events"));
@__w.Write(" (<span id=\"taskscount\">");
@__w.Write(System.Web.HttpUtility.HtmlEncode( schedule.Rows.Count));
@__w.Write("</span>)</td>\r\n                                            <td valign=\"top\" data-pos=\"4\"><img alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("images/user.png\"/>&nbsp;");
@__w.Write(GARTATRO.Tr.Do("User info"));
@__w.Write("</td>\r\n                                            <td valign=\"top\" data-pos=\"5\"><img alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("images/lightning_blue.png\"/>&nbsp;");
@__w.Write(GARTATRO.Tr.Do("History"));
@__w.Write(" (<span id=\"historycount\">");
// historycnt supplies the History tab's count; unlike the other counted tabs, it never hides the
// tab.
@__w.Write(System.Web.HttpUtility.HtmlEncode( historycnt ));
@__w.Write("</span>)</td>\r\n                                            <td valign=\"top\" ");
@__w.Write( subscribed.Rows.Count == 0 || subtype > 1 ? "style=\"display: none;\"" : "" );
@__w.Write(" data-pos=\"6\" data-items=\"");
@__w.Write(System.Web.HttpUtility.HtmlEncode( subscribed.Rows.Count ));
@__w.Write("\"><img alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("images/layer--arrow.png\"/>&nbsp;");
@__w.Write(GARTATRO.Tr.Do("Subscribed"));
@__w.Write(" (<span id=\"subscribedcnt\">");
@__w.Write(System.Web.HttpUtility.HtmlEncode( subscribed.Rows.Count ));
WriteUTF8ResourceString(@__w, 26636, 279, true);
}

@__w.Write("\r\n                            </div>\r\n                        ");
 // The priority stripe on the right is written only when showpriority is set, coloured by the
 // encoded prioritycolor.
 if (showpriority) { 

@__w.Write("\r\n                            <div title=\"");
@__w.Write(GARTATRO.Tr.Do("priority"));
@__w.Write("\" class=\"Cpriority\" style=\"height: 100%;width: 7px;float: right;border-bottom: 1px solid #cccccc;background-color: ");
@__w.Write(System.Web.HttpUtility.HtmlEncode( ticketdetails.Rows[0]["prioritycolor"] ));
@__w.Write(";\">&nbsp;</div>\r\n                        ");
 } 

@__w.Write("\r\n                        </div>\r\n                    <div id=\"tabbeddetails\" ");
// The extra font size and top padding are added only when the tab strip above was written, which
// uses the same agent and edit-rights test.
@__w.Write( isAgent && HasEditRights ? "style=\"font-size:13px;padding-top: 10px;\"" : "" );
@__w.Write(">\r\n\r\n                        <div style=\"padding-left: 10px; position: relative;\" id=\"ticketdetails\">\r\n                            <div style=\"position: absolute; right: 10px;\">\r\n                                ");
 // Description controls need an agent with HasEditRights. The change-history icon is always
 // written in that case but hidden unless descriptionaltered. The edit icon also needs
 // AllowToEditDescription and a subtype below 2.
 if(GARTATRO.User.Current().IsAgent() && HasEditRights){ 
                                    
@__w.Write("\r\n                                    <span  style=\"float: right; margin-right: 5px; margin-left: 5px; margin-top: 5px; *margin-top: -20px;");
@__w.Write(!descriptionaltered ? "display: none;" : "");
@__w.Write("\"><a href=\"#\" id=\"showdescriptionchanges\"><img alt=\"\" src=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("images/user_edit_info.gif\" width=\"16\" height=\"16\"/></a></span>\r\n                                    ");
 if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.AllowToEditDescription) && subtype < 2) { 
                                        
@__w.Write("\r\n                                        <span  style=\"float: right; margin-right: 5px;  margin-top: 5px; margin-left: 5px; *margin-top: -20px;\"><a href=\"#\" id=\"editdescription\"><img alt=\"\" src=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("images/user_edit.gif\" width=\"16\" height=\"16\"/></a></span>\r\n                                    ");
} } 

@__w.Write("\r\n                            </div>\r\n                            <div style=\"width: 100%; float: left;max-width: 1200px; ");
// The ticket-level file list is hidden when the files table has no rows at all.
@__w.Write( files.Rows.Count == 0 ? "display: none;" : "" );
@__w.Write("\">\r\n                                <div id=\"contfiles\">\r\n                                    <div id=\"ticketfiles\">\r\n                                        ");

                                            foreach (DataRow file in files.Rows)
                                            {
                                                // Files whose deleted flag is true are skipped; the
                                                // flag is read with Convert.ToBoolean.
                                                if (!Convert.ToBoolean(file["deleted"]))
                                                {

@__w.Write("\r\n                                                <div class=\"attach\" data-hash=\"");
@__w.Write(file["bithash"]);
@__w.Write("\">\r\n                                                    <a data-fid=\"");
@__w.Write(file["fileid"]);
// Each attachment link points at HelpdeskActions.aspx with the file's uid and note id, while
// data-fid and data-hash on the wrappers carry fileid and bithash for client script.
@__w.Write("\" href=\"HelpdeskActions.aspx?action=getattachement&fileuid=");
@__w.Write(System.Web.HttpUtility.HtmlEncode(file["uid"]));
@__w.Write("&nid=");
@__w.Write(file["noteid"]);
@__w.Write("\" ");
 // GetIcon maps the file name to an icon name. Only "picture.png" adds rel="lightbox", and the
 // same icon name is reused for the image beside the link.
 if (GARTATRO.General.GetIcon(file["filename"].ToString()) == "picture.png") { 
@__w.Write("rel=\"lightbox\"");
} 

@__w.Write(">\r\n                                                    <img align=\"absbottom\" src=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("images/");
@__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.General.GetIcon(file["filename"].ToString())));
@__w.Write("\" alt=\"\" width=\"16\" height=\"16\" /> ");
@__w.Write(System.Web.HttpUtility.HtmlEncode(file["filename"]));
@__w.Write("</a>\r\n                                                    ");
 // The delete control is written only with AllowToDeleteAttachments and carries attachmentid and
 // fileid as data attributes.
 if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.AllowToDeleteAttachments)) { 
@__w.Write("\r\n                                                    <a class=\"delAttachment\" href=\"#\" data-id=\"");
@__w.Write(System.Web.HttpUtility.HtmlEncode(file["attachmentid"]));
@__w.Write("\"  data-fileid=\"");
@__w.Write(System.Web.HttpUtility.HtmlEncode(file["fileid"]));
@__w.Write("\">\r\n                                                        <img align=\"absbottom\" src=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("images/delete16.png\" alt=\"\" width=\"14\" height=\"14\" />\r\n                                                    </a>\r\n                                                    ");
} 

@__w.Write("\r\n                                                </div>\r\n                                            ");
 }} 

@__w.Write("\r\n                                    </div>\r\n                                    </div>\r\n                                </div>\r\n                                <br class=\"clearfix\"/> \r\n                                ");
 // The splitter under the file list is written only when there is at least one file row.
 if (files.Rows.Count != 0) { 

@__w.Write(" \r\n                                <hr class=\"ticketdatasplitter\"/>\r\n                                ");
 } 
                                if (isAgent) { 

@__w.Write("\r\n                        <div ");
// The time-worked summary is written for agents but hidden unless the ticket's timeworked column
// parses as true and timeworkedon is non-empty. The splitter after it uses the same test, and
// bool.Parse requires True or False text.
@__w.Write(!( bool.Parse(ticketdetails.Rows[0]["timeworked"].ToString())) || timeworkedon == "" ? "style=\"display: none;\"" : "");
@__w.Write(" id=\"notestimeworked\">\r\n                            <b>");
@__w.Write(GARTATRO.Tr.Do("Time worked on"));
@__w.Write("&nbsp;(");
@__w.Write(GARTATRO.Tr.Do("notes"));
@__w.Write("):</b>&nbsp;<span>");
@__w.Write(timeworkedon);
@__w.Write("</span>\r\n                        </div>  \r\n                        <hr class=\"ticketdatasplitter\" style=\"");
@__w.Write(!( bool.Parse(ticketdetails.Rows[0]["timeworked"].ToString())) || timeworkedon == "" ? "display: none;" : "");
@__w.Write("\"/>\r\n                    ");

                                }

 // Created by is shown when fromuserid and creatoruserid differ as strings, for example a ticket
 // with fromuserid 12 and creatoruserid 7.
 if (ticketdetails.Rows[0]["fromuserid"].ToString() != ticketdetails.Rows[0]["creatoruserid"].ToString()) { 

@__w.Write("\r\n                        <div style=\"width: 98%; float: left; max-width: 1200px; padding-bottom: 5px; padding-left: 12px; padding-top: 0px;\"><b>");
@__w.Write(GARTATRO.Tr.Do("Created by")+ ": ");
@__w.Write("</b>");
@__w.Write(System.Web.HttpUtility.HtmlEncode(ticketdetails.Rows[0]["creatorname"]));
@__w.Write("</div>  \r\n                        <hr class=\"ticketdatasplitter\"/>\r\n                    ");

                                }

@__w.Write("\r\n                    \r\n                    <table id=\"customfieldstbl\" cellpadding=\"0\" cellspacing=\"2\">\r\n                        ");

                            // Custom field rows go out through Response.Write rather than the @__w
                            // writer. RenderTicketCustomFields gets the request's tid and the
                            // ticket's type id; int.Parse throws if tid is missing or not an
                            // integer.
                            Response.Write( GARTATRO.WS.HelpdeskActions.RenderTicketCustomFields( int.Parse(Request["tid"]), int.Parse(ticketdetails.Rows[0]["tickettypeid"].ToString()),true ) );

@__w.Write("\r\n                    </table>       \r\n                    <hr style=\"");
// The rule under the custom fields is hidden only when customfields has no rows and
// independantCFCount is 0.
@__w.Write( customfields.Rows.Count == 0 && independantCFCount == 0 ? "display: none;" : "");
WriteUTF8ResourceString(@__w, 26915, 334, true);
@__w.Write(ticketdetails.Rows[0]["calendar"]);
@__w.Write(ticketdetails.Rows[0]["description"].ToString());
@__w.Write("\r\n                                </div>\r\n                                <div id=\"descriptionedit\" ");
// The description-edit pane is hidden when descriptionedit is the empty string and shows its text
// otherwise.
@__w.Write(descriptionedit == "" ? "style=\"display: none;\"" : "");
@__w.Write(">\r\n                                    <div>");
@__w.Write(descriptionedit);
@__w.Write("</div>\r\n                                </div>\r\n                            </div>\r\n                        </div>\r\n\r\n                        ");
 // The events pane is written only for agents and starts hidden; the tab strip's data-pos 3 entry
 // is what reveals it on the client.
 if (isAgent) {
                        
@__w.Write("    \r\n                            <div style=\"float: left; display: none;\" id=\"ticketschedulewrapper\">\r\n                                <div id=\"notasks\" ");
// The "No tasks added" message is hidden as soon as schedule has any rows.
@__w.Write(schedule.Rows.Count != 0 ? "style=\"display: none;\"" : "");
@__w.Write(">");
@__w.Write(GARTATRO.Tr.Do("No tasks added"));
WriteUTF8ResourceString(@__w, 27249, 343, true);
@__w.Write(GARTATRO.Tr.Do("Title"));
@__w.Write("</th>\r\n                                            <th>");
@__w.Write(GARTATRO.Tr.Do("Start"));
@__w.Write("</th>\r\n                                            <th>");
@__w.Write(GARTATRO.Tr.Do("Repeats"));
@__w.Write("</th>\r\n                                            <th>");
@__w.Write(GARTATRO.Tr.Do("Ends"));
WriteUTF8ResourceString(@__w, 27592, 257, true);
// One table row per schedule entry. It shows a repeat icon when repeatid is non-empty, a
// Calendar/Default.aspx link when EventController.IsEventVisible allows it and a plain popup span
// otherwise; scheduleid must hold an Int32 for the casts.
foreach (DataRow dr in schedule.Rows) {
@__w.Write("\r\n                                            <tr>\r\n                                                <td><img align=\"absbottom\" alt=\"\" src=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("images/date");
@__w.Write( dr["repeatid"].ToString() == "" ? "": "_repeat"  );
@__w.Write(".png\"/></td>\r\n                                                <td>\r\n                                                    ");

                                                        if (EventController.IsEventVisible((int) dr["scheduleid"]))
                                                        {

@__w.Write("<a class=\"popup\" rel=\"cal||");
@__w.Write(System.Web.HttpUtility.HtmlEncode( dr["scheduleid"] ));
@__w.Write("\" href=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("Calendar/Default.aspx?eid=");
@__w.Write(System.Web.HttpUtility.HtmlEncode(dr["scheduleid"]));
@__w.Write("\"><span style=\"font-weight: bold;\">");
@__w.Write(System.Web.HttpUtility.HtmlEncode( dr["title"] ));
@__w.Write("</span></a>");

                                                        } else {

@__w.Write("<span class=\"popup\" rel=\"cal||");
@__w.Write(System.Web.HttpUtility.HtmlEncode( dr["scheduleid"] ));
@__w.Write("\" style=\"font-weight: bold;\">");
@__w.Write(System.Web.HttpUtility.HtmlEncode( dr["title"] ));
@__w.Write("</span>");
}

@__w.Write("\r\n                                                </td>\r\n                                                <td>\r\n                                                    ");
// All-day events show DateFormat only, others DateFormatTime; allday must hold a bool for the
// cast.
@__w.Write(((DateTime) dr["date"]).ToString((bool) dr["allday"] ? GARTATRO.User.Current().DateFormat : GARTATRO.User.Current().DateFormatTime));
@__w.Write("\r\n                                                </td>\r\n                                                <td>\r\n                                                    ");
@__w.Write(dr["summary"]);
@__w.Write("\r\n                                                </td>\r\n                                                <td>\r\n                                                    ");
 // The ends column picks the end text. "1" gives Never. "2" gives After, the occurrence count,
 // occurrences and the enddate2 date in brackets, e.g. After 5 occurrences (date). "3" gives
 // enddate2 alone. Anything else gives enddate, formatted like the start.
 switch (dr["ends"].ToString()) { 
                                                            case "1": 
@__w.Write(GARTATRO.Tr.Do("Never")); 
 break; 
                                                            case "2": 
@__w.Write(GARTATRO.Tr.Do("After")); 

@__w.Write(" ");
@__w.Write(dr["occurrences"].ToString()); 

@__w.Write(" ");
@__w.Write( GARTATRO.Tr.Do("occurrences")); 

@__w.Write(" (");
@__w.Write(((DateTime)dr["enddate2"]).ToString(GARTATRO.User.Current().DateFormatTime)); 

@__w.Write(")"); 
 break;
                                                            case "3": 
 
@__w.Write( ((DateTime)dr["enddate2"]).ToString(GARTATRO.User.Current().DateFormatTime)); 
 break;
                                                            default: 
@__w.Write(((DateTime)dr["enddate"]).ToString((bool) dr["allday"] ? GARTATRO.User.Current().DateFormat : GARTATRO.User.Current().DateFormatTime));
                                                            break;  
                                                        } 


@__w.Write("\r\n                                                </td>\r\n                                                <td>\r\n                                                    ");
 // The remove link is written only when EventController.IsEventEditable allows it for this
 // scheduleid.
 if (GARTATRO.Controllers.EventController.IsEventEditable((int)dr["scheduleid"])) { 
@__w.Write("<a style=\"white-space: inherit;\" class=\"removetask\" href=\"HelpdeskActions.aspx?action=removetask&schedid=");
@__w.Write(System.Web.HttpUtility.HtmlEncode(dr["scheduleid"]));
@__w.Write("\" title=\"remove event\"><img src=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("images/delete16.png\" alt=\"\" align=\"absbottom\" width=\"16\" height=\"16\" style=\"display: inline;\"/></a>");
 } 

@__w.Write("\r\n                                                </td>\r\n                                            </tr>\r\n                                        ");
 }
@__w.Write("\r\n                                    </tbody>\r\n                                </table>\r\n                            </div>\r\n                        ");

                            }

                            // The user info pane is written only for agents and starts hidden; it
                            // lists requester details, the creating asset, extra data and the
                            // receiving email account.
                            if (isAgent) {

@__w.Write("\r\n                            <div id=\"userinfo\" style=\"display: none;\">\r\n                                <table id=\"fromuserdet\"  cellpadding=\"1\" cellspacing=\"1\"  border=\"0\" ");
if (!GARTATRO.User.Current().IsAgent()) {
@__w.Write("style=\"display: none;\"");
}
@__w.Write(">\r\n                                    ");
 // The requester rows need a users row. Each contact line after the name is written only when its
 // column is non-empty.
 if (users.Rows.Count > 0) { 

@__w.Write("\r\n                                        <tr>\r\n                                            <td>\r\n                                                <strong>");
@__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("User")));
@__w.Write(":</strong>       \r\n                                            </td>\r\n                                            <td>\r\n                                                ");
 // This 16px thumbnail follows the same account test as the header thumbnail: user and domain when
 // both are set, fromname and fromuserid otherwise.
 if (ticketdetails.Rows[0]["fromusername"].ToString() != "" && ticketdetails.Rows[0]["fromuserdomain"].ToString() != "") { 
@__w.Write("\r\n                                                    <img src=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("thumbnail.aspx?user=");
@__w.Write(System.Web.HttpUtility.UrlEncode(ticketdetails.Rows[0]["fromusername"].ToString().Replace("#", "").Replace(":", "")));
@__w.Write("&domain=");
@__w.Write(System.Web.HttpUtility.UrlEncode(ticketdetails.Rows[0]["fromuserdomain"].ToString()));
@__w.Write("&size=16&name=");
@__w.Write(System.Web.HttpUtility.UrlEncode(ticketdetails.Rows[0]["fromname"].ToString()));
@__w.Write(GARTATRO.WS.HelpdeskActions.GetUserImageVersion(ticketdetails.Rows[0]["fromuserid"].ToString(), ticketdetails.Rows[0]["fromuserdomain"].ToString(), ticketdetails.Rows[0]["fromusername"].ToString()));
@__w.Write("\" alt=\"\" width=\"16\" height=\"16\"/>\r\n                                                ");
 } else { 
@__w.Write("\r\n                                                    <img src=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("thumbnail.aspx?user=");
@__w.Write(System.Web.HttpUtility.UrlEncode(ticketdetails.Rows[0]["fromname"].ToString().Replace("#", "").Replace(":", "")));
@__w.Write("&size=16&uid=");
@__w.Write(System.Web.HttpUtility.UrlEncode(ticketdetails.Rows[0]["fromuserid"].ToString()));
@__w.Write("&name=");
@__w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.UrlEncode(ticketdetails.Rows[0]["fromname"].ToString())));
@__w.Write(GARTATRO.WS.HelpdeskActions.GetUserImageVersion(ticketdetails.Rows[0]["fromuserid"].ToString(), ticketdetails.Rows[0]["fromuserdomain"].ToString(), ticketdetails.Rows[0]["fromusername"].ToString()));
@__w.Write("\" alt=\"\" width=\"16\" height=\"16\"/>\r\n                                                ");
 } 

@__w.Write("\r\n                                                &nbsp;\r\n                                                ");
 // Here only adusername has to be non-empty for the link, unlike the header rule; the
 // Unauthenticated plus ".." pair still suppresses it.
 if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.RunQuickreports) && users.Rows[0]["adusername"].ToString() != "" &&
        (users.Rows[0]["adusername"].ToString() != "Unauthenticated" || users.Rows[0]["aduserdomain"].ToString() != "..")) { 

@__w.Write("\r\n                                                    <a href=\"../User.aspx?username=");
@__w.Write(System.Web.HttpUtility.UrlEncode(users.Rows[0]["adusername"].ToString()));
@__w.Write("&amp;userdomain=");
@__w.Write(System.Web.HttpUtility.UrlEncode(users.Rows[0]["aduserdomain"].ToString()));
@__w.Write("\" class=\"popup\" rel=\"u||");
@__w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.UrlEncode(users.Rows[0]["aduserdomain"].ToString())));
@__w.Write("||");
@__w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.UrlEncode(users.Rows[0]["adusername"].ToString())));
@__w.Write("\" style=\"color: #0084B4;\">");
@__w.Write(System.Web.HttpUtility.HtmlEncode(users.Rows[0]["name"]));
@__w.Write("</a>\r\n                                                ");
 } else {
@__w.Write(System.Web.HttpUtility.HtmlEncode(users.Rows[0]["name"]));
@__w.Write("\r\n                                                ");
 } 

@__w.Write("\r\n                                            </td>\r\n                                        </tr>\r\n                                        ");
 if (users.Rows[0]["email"].ToString() != "") { 
@__w.Write("\r\n                                        <tr>\r\n                                            <td><strong>");
@__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("E-mail")));
@__w.Write(":</strong></td>\r\n                                            <td>");
@__w.Write(System.Web.HttpUtility.HtmlEncode(users.Rows[0]["email"]));
@__w.Write("</td>\r\n                                        </tr>\r\n                                        ");
 } 
 if (users.Rows[0]["description"].ToString() != "") { 
@__w.Write("\r\n                                        <tr>\r\n                                            <td><strong>");
@__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Description")));
@__w.Write(":</strong></td>\r\n                                            <td>");
@__w.Write(System.Web.HttpUtility.HtmlEncode(users.Rows[0]["description"]));
@__w.Write("</td>\r\n                                        </tr>\r\n                                        ");
 } 
 if (users.Rows[0]["address"].ToString() != "") { 
@__w.Write("\r\n                                        <tr>\r\n                                            <td><strong>");
@__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Address")));
@__w.Write(":</strong></td>\r\n                                            <td>");
@__w.Write(System.Web.HttpUtility.HtmlEncode(users.Rows[0]["address"]));
@__w.Write("</td>\r\n                                        </tr>\r\n                                        ");
 } 
 if (users.Rows[0]["telephone"].ToString() != "") { 
@__w.Write("\r\n                                        <tr>\r\n                                            <td><strong>");
@__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Telephone")));
@__w.Write(":</strong></td>\r\n                                            <td>");
@__w.Write(System.Web.HttpUtility.HtmlEncode(users.Rows[0]["telephone"]));
@__w.Write("</td>\r\n                                        </tr>\r\n                                        ");
 } 
 if (users.Rows[0]["mobile"].ToString() != "") { 
@__w.Write("\r\n                                        <tr>\r\n                                            <td><strong>");
@__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Mobile")));
@__w.Write(":</strong></td>\r\n                                            <td>");
@__w.Write(System.Web.HttpUtility.HtmlEncode(users.Rows[0]["mobile"]));
@__w.Write("</td>\r\n                                        </tr>\r\n                                        ");
 } 
 if (users.Rows[0]["fax"].ToString() != "") { 
@__w.Write("\r\n                                        <tr>\r\n                                            <td><strong>");
@__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Fax")));
@__w.Write(":</strong></td>\r\n                                            <td>");
@__w.Write(System.Web.HttpUtility.HtmlEncode(users.Rows[0]["fax"]));
@__w.Write("</td>\r\n                                        </tr>\r\n                                        ");
 } 
 if (users.Rows[0]["company"].ToString() != "") { 
@__w.Write("\r\n                                        <tr>\r\n                                            <td><strong>");
@__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Company")));
@__w.Write(":</strong></td>\r\n                                            <td>");
@__w.Write(System.Web.HttpUtility.HtmlEncode(users.Rows[0]["company"]));
@__w.Write("</td>\r\n                                        </tr>\r\n                                        ");
 } 
 if (users.Rows[0]["department"].ToString() != "") { 
@__w.Write("\r\n                                        <tr>\r\n                                            <td><strong>");
@__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Department")));
@__w.Write(":</strong></td>\r\n                                            <td>");
@__w.Write(System.Web.HttpUtility.HtmlEncode(users.Rows[0]["department"]));
@__w.Write("</td>\r\n                                        </tr>\r\n                                        ");
 } 
 } 
 // The Created from row appears when an asset row exists. It is a link to asset.aspx only when the
 // master's websiteaccess is true and plain text otherwise, shown as Domain\AssetName.
 if (asset.Rows.Count > 0) { 
@__w.Write("\r\n                                        <tr>\r\n                                            <td><strong>");
@__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Created from")));
@__w.Write(": </strong></td>\r\n                                            <td>\r\n                                            ");
 if (((helpdesk_helpdesk)Master).websiteaccess) { 
@__w.Write("\r\n                                                <a style=\"white-space: normal;\" class=\"popup\" rel=\"");
@__w.Write(System.Web.HttpUtility.HtmlEncode(asset.Rows[0]["AssetID"]));
@__w.Write("\" href=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("asset.aspx?assetid=");
@__w.Write(System.Web.HttpUtility.HtmlEncode(asset.Rows[0]["AssetID"]));
@__w.Write("\"><img alt=\"\" src=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("images/");
@__w.Write(System.Web.HttpUtility.HtmlEncode(asset.Rows[0]["AssetTypeIcon16"]));
@__w.Write("\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;");
@__w.Write(System.Web.HttpUtility.HtmlEncode(asset.Rows[0]["Domain"]));
@__w.Write("\\");
@__w.Write(System.Web.HttpUtility.HtmlEncode(asset.Rows[0]["AssetName"]));
@__w.Write("</a>\r\n                                            ");
 } else { 
@__w.Write("\r\n                                                <img alt=\"\" src=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("images/");
@__w.Write(System.Web.HttpUtility.HtmlEncode(asset.Rows[0]["AssetTypeIcon16"]));
@__w.Write("\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;");
@__w.Write(System.Web.HttpUtility.HtmlEncode(asset.Rows[0]["Domain"]));
@__w.Write("\\");
@__w.Write(System.Web.HttpUtility.HtmlEncode(asset.Rows[0]["AssetName"]));
@__w.Write("\r\n                                            ");
 } 
@__w.Write("\r\n                                            </td>\r\n                                            ");

                                                // Scans assets for the creating asset's id,
                                                // comparing the values as strings. When it is
                                                // absent, an Add to assets list button carrying the
                                                // AssetID is written. Asset 17 with assets 3 and 9
                                                // listed gets the button; with 17 listed it does
                                                // not.
                                                bool inAssetList = false;
                                                foreach (DataRow listedAsset in assets.Rows)
                                                {
                                                    if (asset.Rows[0]["AssetID"].ToString() == listedAsset["assetID"].ToString())
                                                    {
                                                        inAssetList = true;
                                                        break;
                                                    }
                                                }
                                                if (!inAssetList) {
@__w.Write("<td><a href=\"#\" id=\"addtoassets\" class=\"btn\" rel=\"");
@__w.Write(asset.Rows[0]["AssetID"]);
@__w.Write("\">");
@__w.Write(GARTATRO.Tr.Do("Add to assets list"));
@__w.Write("</a></td>");
                                                }
@__w.Write("\r\n                                        </tr>\r\n                                    ");
 } 
 // Extra data is shown only when the column is non-empty.
 if (ticketdetails.Rows[0]["extradata"].ToString() != "") { 
@__w.Write("\r\n                                    <tr>\r\n                                        <td><strong>");
@__w.Write(GARTATRO.Tr.Do("Extra data"));
@__w.Write(":</strong></td>\r\n                                        <td>");
@__w.Write(ticketdetails.Rows[0]["extradata"]);
@__w.Write("</td>\r\n                                    </tr>\r\n                                    ");
 } 
 // The receiving email account row appears only when emailaccount is non-empty.
 if (ticketdetails.Rows[0]["emailaccount"].ToString() != "") { 
@__w.Write("\r\n                                    <tr>\r\n                                        <td><strong>");
@__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Sent to email account")));
@__w.Write(":</strong></td>\r\n                                        <td>");
@__w.Write(System.Web.HttpUtility.HtmlEncode(ticketdetails.Rows[0]["emailaccount"]));
@__w.Write("</td>\r\n                                    </tr> \r\n                                    ");
 } 
@__w.Write("\r\n                                </table>\r\n                            </div>\r\n\r\n                            <div id=\"assetdetails\" style=\"float: left; display:none;\">\r\n                                <div id=\"noassets\" ");
// The "No assets added" message is hidden whenever assets has rows.
@__w.Write(assets.Rows.Count != 0 ? "style=\"display: none;\"" : "");
@__w.Write(">");
@__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("No assets added")));
WriteUTF8ResourceString(@__w, 27849, 595, true);
 // Each asset row shows its 10px type icon and name; the name is a link to Asset.aspx only with
 // RunQuickreports.
 foreach (DataRow assetrow in assets.Rows) { 
@__w.Write("\r\n                                            <tr>\r\n                                                <td></td>\r\n                                                <td align=\"left\" valign=\"top\" class=\"stippel\"><img src=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("images/");
@__w.Write(System.Web.HttpUtility.HtmlEncode( assetrow["AssetTypeIcon10"] ));
@__w.Write("\" width=\"10\" height=\"10\" hspace=\"3\" vspace=\"2\" /></td>\r\n                                                <td align=\"left\" valign=\"top\" class=\"stippel\">\r\n                                                    ");

                                                if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.RunQuickreports)) { 

@__w.Write(" \r\n                                                        <a class=\"popup\" rel=\"");
@__w.Write(System.Web.HttpUtility.HtmlEncode( assetrow["AssetID"] ));
@__w.Write("\" href=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("Asset.aspx?AssetID=");
@__w.Write(System.Web.HttpUtility.HtmlEncode( assetrow["AssetID"] ));
@__w.Write("\">");
@__w.Write(System.Web.HttpUtility.HtmlEncode( assetrow["AssetName"] ));
@__w.Write("</a>\r\n                                                    ");
 } else {
                                                    @__w.Write(System.Web.HttpUtility.HtmlEncode( assetrow["AssetName"] )); 
                                                    @__w.Write("\r\n                                                    ");
                                                }
                                                
// The delete link passes the master page's tabid as tid along with the AssetID to
// HelpdeskActions.aspx.
@__w.Write("\r\n                                                    <br />\r\n                                                </td>\r\n                                                <td><a href=\"HelpdeskActions.aspx?Action=delasset&tid=");
@__w.Write(System.Web.HttpUtility.HtmlEncode( ((helpdesk_helpdesk)Master).tabid ));
@__w.Write("&assetid=");
@__w.Write(System.Web.HttpUtility.HtmlEncode( assetrow["AssetID"] ));
@__w.Write("\" class=\"delete\"><img alt=\"\" src=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("images/delete.png\" width=\"10\" height=\"10\"></a></td>\r\n                                            </tr>   \r\n                                        ");
 }
WriteUTF8ResourceString(@__w, 28444, 681, true);
@__w.Write(GARTATRO.Tr.Do("Agent"));
@__w.Write("</th>\r\n                                            <th>");
@__w.Write(GARTATRO.Tr.Do("Secondary agent"));
@__w.Write("</th>\r\n                                            <th>");
@__w.Write(GARTATRO.Tr.Do("Internal notes only"));
@__w.Write("</th>\r\n                                            <th>");
@__w.Write(GARTATRO.Tr.Do("Watch only"));
@__w.Write("</th>\r\n                                            <th>");
@__w.Write(GARTATRO.Tr.Do("Remove"));
WriteUTF8ResourceString(@__w, 29125, 387, true);
// One row per subscriber. Its three type cells stay fully opaque only when drs["type"] is 1, 2 or
// 3 respectively and are dimmed to 0.25 otherwise, so exactly one cell is highlighted for those
// values. A Remove cell with data-type 0 is added for users with AllowToEditWatchers and
// AddTicket.
foreach (DataRow drs in subscribed.Rows) {
@__w.Write("\r\n                                            <tr data-sid=\"");
@__w.Write(drs["subscriberid"]);
@__w.Write("\" data-uid=\"");
@__w.Write(System.Web.HttpUtility.HtmlEncode(drs["userid"]));
@__w.Write("\">\r\n                                                <td>\r\n                                                    ");

                                                        // Unlike the header rule, this link test does not
                                                        // require username or domain to be non-empty; only
                                                        // the Unauthenticated plus ".." pair falls back to a
                                                        // bold span.
                                                        if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.RunQuickreports) &&
                                                            (drs["username"].ToString() != "Unauthenticated" || drs["userdomain"].ToString() != ".."))
                                                        {

@__w.Write("\r\n                                                        <a class=\"popup clientname\" rel=\"u||");
@__w.Write(System.Web.HttpUtility.HtmlEncode(drs["userdomain"]));
@__w.Write("||");
@__w.Write(System.Web.HttpUtility.HtmlEncode(drs["username"]));
@__w.Write("\" style=\"color: #0084B4;\" href=\"/user.aspx?username=");
@__w.Write(System.Web.HttpUtility.UrlEncode(drs["username"].ToString()));
@__w.Write("&amp;userdomain=");
@__w.Write(System.Web.HttpUtility.HtmlEncode(drs["userdomain"]));
@__w.Write("\">");
@__w.Write(System.Web.HttpUtility.HtmlEncode(drs["name"]));
@__w.Write("</a>\r\n                                                    ");
                                                        } else {

@__w.Write("\r\n                                                        <span style=\"float: left; font-weight: bold;\">");
@__w.Write(System.Web.HttpUtility.HtmlEncode(drs["name"]));
@__w.Write("</span>\r\n                                                    ");
} 

@__w.Write("\r\n                                                </td>\r\n                                                <td style=\"text-align: center; ");
@__w.Write( drs["type"].ToString() != "1" ? "opacity: 0.25; filter: alpha(opacity=25);" : "");
@__w.Write("\" data-type=\"1\" class=\"subscriptionitem\"><img alt=\"\" src=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("images/agent.png\" width=\"16\" height=\"16\"/></td>\r\n                                                <td style=\"text-align: center; ");
@__w.Write( drs["type"].ToString() != "2" ? "opacity: 0.25; filter: alpha(opacity=25);" : "");
@__w.Write("\" data-type=\"2\" class=\"subscriptionitem\"><img alt=\"\" src=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("images/note.gif\" width=\"16\" height=\"16\"/></td>\r\n                                                <td style=\"text-align: center; ");
@__w.Write( drs["type"].ToString() != "3" ? "opacity: 0.25; filter: alpha(opacity=25);" : "");
@__w.Write("\" data-type=\"3\" class=\"subscriptionitem\"><img alt=\"\" src=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("images/eye.png\" width=\"16\" height=\"16\"/></td>\r\n                                                ");
if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.AllowToEditWatchers) && GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.AddTicket)) {
@__w.Write("<td style=\"text-align: center;\" data-type=\"0\" class=\"subscriptionitem\"><img alt=\"\" src=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("images/delete.png\" width=\"10\" height=\"10\"/></td>");
} 

@__w.Write("\r\n                                            </tr>\r\n                                        ");
 }
@__w.Write("\r\n                                    </tbody>\r\n                                </table>\r\n                            </div>\r\n                        ");

                            }
                            
@__w.Write("\r\n                    </div>\r\n                </div>\r\n                </td>\r\n            </tr>\r\n        </table>\r\n</div>\r\n\r\n<div id=\"noteswrap\">\r\n    <div id=\"notes\">\r\n        <div id=\"notesbanner\">\r\n            <span>Notes</span>\r\n            ");
 if (isAgent) { 

@__w.Write("   \r\n                <table ");
// The Hide system notes checkbox is written for agents but hidden when systemnotes is false.
@__w.Write(!systemnotes ? "style=\"display: none;\"" : "");
@__w.Write(">\r\n                    <tr>\r\n                        <td><input id=\"hidesystemnotes\" type=\"checkbox\"/></td>\r\n                        <td><label for=\"hidesystemnotes\">");
@__w.Write(GARTATRO.Tr.Do("Hide system notes"));
@__w.Write("</label></td>\r\n                    </tr>\r\n                </table>\r\n            ");
} 

@__w.Write("\r\n            \r\n        </div>\r\n        <div id=\"notestopdiv\">\r\n            <ul style=\"display: none;\">\r\n                ");
 // One page link per block of maxnotesperpage notes: i keeps going while (i-1)*maxnotesperpage is
 // below the note count, so 45 notes at 20 per page give pages 1, 2 and 3. The selected page is 1
 // for descending users and the last page for ascending ones, matching window.notespage.
 for (int i = 1; ((i - 1) * maxnotesperpage < notes.Rows.Count); i++) { 
@__w.Write("\r\n                    <li style=\"float: left; margin-left: 5px; margin-right: 5px;\">\r\n                        ");
 double notespages = Math.Ceiling((double)notes.Rows.Count/(double)maxnotesperpage); 
@__w.Write("\r\n                        <a href=\"#\" class=\"");
 if ((!GARTATRO.User.Current().SortAscending && i == 1) || (GARTATRO.User.Current().SortAscending && i == notespages)) { 
@__w.Write("selectedPage"); } else { 
@__w.Write("unSelectedPage"); 
} 
@__w.Write("\" >");
@__w.Write(i);
@__w.Write("</a>\r\n                    </li>\r\n                ");
 } 

@__w.Write("\r\n            </ul>\r\n        </div>\r\n        <div id=\"notesloadingdiv\" style=\"width: 100%;\">\r\n            ");
 // Notes are written here only when they all fit on one page; otherwise just a loading image is
 // written in their place.
 if (notes.Rows.Count <= maxnotesperpage) {

                                int i = 0;

                                // Ticket edit rights come from TicketController.HasEditRights for
                                // the ticket id once, before the loop, and decide which internal
                                // notes are shown.
                                var hasTicketEditRights = GARTATRO.Controllers.TicketController.HasEditRights((int)ticketdetails.Rows[0]["ticketid"]);
            
                                foreach (DataRow note in notes.Rows) {
                                    i++;

                                    // Internal note
                                    if ((int)note["notetype"] == 2 && ( (hasTicketEditRights || note["userid"].ToString() == GARTATRO.User.Current().UserID.ToString()))) {
// Internal notes (notetype 2) are written only for users with ticket edit rights or for the note's
// author. Public notes (notetype 1) are written for everyone, and any other notetype writes
// nothing. notetype must hold an Int32 for the cast.
@__w.Write("\r\n                            <div id=\"notenr");
@__w.Write(note["noteid"]);
@__w.Write("\" data-nid=\"");
@__w.Write(note["noteid"]);
@__w.Write("\" class='noteblock' ");
 // A note status of "2" adds the unsentnote class for agents; the same test later adds the Try
 // resending note button.
 if (GARTATRO.User.Current().IsAgent() && note["status"].ToString() == "2") { 
@__w.Write("class=\"unsentnote\"");
 } 
WriteUTF8ResourceString(@__w, 29512, 285, true);
 // The note author's thumbnail follows the header rule: user and domain when both are set, name
 // and userid otherwise.
 if (note["username"].ToString() != "" && note["userdomain"].ToString() != "") { 
@__w.Write("\r\n                                                    <img src=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("thumbnail.aspx?user=");
@__w.Write(System.Web.HttpUtility.UrlEncode(note["username"].ToString().Replace("#", "").Replace(":", "")));
@__w.Write("&domain=");
@__w.Write(System.Web.HttpUtility.HtmlEncode(note["userdomain"]));
@__w.Write("&size=32&name=");
@__w.Write(System.Web.HttpUtility.HtmlEncode(note["name"]));
@__w.Write(GARTATRO.WS.HelpdeskActions.GetUserImageVersion(note["userid"].ToString(), note["userdomain"].ToString(), note["username"].ToString()));
@__w.Write("\" alt=\"\" width=\"32\" height=\"32\" style=\"float: left; box-shadow: 1px 1px 6px #aaaaaa; border-radius: 2px;\"/>\r\n                                                ");
 } else { 
@__w.Write("\r\n                                                    <img src=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("thumbnail.aspx?user=");
@__w.Write(System.Web.HttpUtility.UrlEncode(note["name"].ToString().Replace("#", "").Replace(":", "")));
@__w.Write("&size=32&uid=");
@__w.Write(System.Web.HttpUtility.HtmlEncode(note["userid"]));
@__w.Write("&name=");
@__w.Write(System.Web.HttpUtility.HtmlEncode(note["name"]));
@__w.Write(GARTATRO.WS.HelpdeskActions.GetUserImageVersion(note["userid"].ToString(), note["userdomain"].ToString(), note["username"].ToString()));
@__w.Write("\" alt=\"\" width=\"32\" height=\"32\" style=\"float: left; box-shadow: 1px 1px 6px #aaaaaa; border-radius: 2px;\"/>\r\n                                                ");
 } 
@__w.Write("\r\n                                                <div class=\"notearrow ");
// An author id of "-1" switches the arrow and body classes to the system variants; other internal
// notes get the internal variants.
@__w.Write(note["userid"].ToString() == "-1" ? " notearrowsystem" : " notearrowinternal");
@__w.Write("\"></div>\r\n                                                <div class=\"notearrow2 ");
@__w.Write(note["userid"].ToString() == "-1" ? " notearrow2system" : " notearrow2internal");
@__w.Write("\"></div>\r\n                                                ");
 // Each note row carries its attachments as a DataTable in the files column. A non-empty table
 // adds a paperclip icon here, and a splitter and file list further down.
 if (((DataTable)note["files"]).Rows.Count > 0) { 
@__w.Write("<img class=\"paperclip\" alt=\"\" src=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("images/paper_clip_attachment.png\" width=\"25\" height=\"25\"/>");
 } 
@__w.Write("\r\n                                                <img class=\"ticketispersonal\" alt=\"\" src=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("images/imessage-32.png\" width=\"32\" height=\"32\" ");
 // ispersonal is unboxed with a direct bool cast here, so unlike the DBNull-checked head value it
 // must hold a real bool.
 if (!(bool)ticketdetails.Rows[0]["ispersonal"]) { 
@__w.Write("style=\"display: none;\"");
 } 
@__w.Write(" title=\"");
@__w.Write(GARTATRO.Tr.Do("Ticket is personal"));
@__w.Write("\"/>\r\n                                            </td>\r\n                                            <td valign=\"top\" class=\"note");
@__w.Write(note["userid"].ToString() == "-1" ? " systemnote" : " internalnote");
WriteUTF8ResourceString(@__w, 29797, 315, true);
 // The author link follows the same rule as the requester: a user.aspx link or an hduser.aspx link
 // for RunQuickreports holders, a bold popup span for everyone else.
 if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.RunQuickreports)) {
     if (note["username"].ToString() != "" && note["userdomain"].ToString() != "" &&
         (note["username"].ToString() != "Unauthenticated" || note["userdomain"].ToString() != "..")) {
@__w.Write("\r\n                                                                <a style=\"font-weight: bold;\" href=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("user.aspx?username=");
@__w.Write(System.Web.HttpUtility.HtmlEncode(note["username"].ToString()));
@__w.Write("&userdomain=");
@__w.Write(System.Web.HttpUtility.HtmlEncode(note["userdomain"].ToString()));
@__w.Write("\" class=\"popup\" rel=\"u||");
@__w.Write(System.Web.HttpUtility.HtmlEncode(note["userdomain"].ToString()));
@__w.Write("||");
@__w.Write(System.Web.HttpUtility.HtmlEncode(note["username"].ToString()));
@__w.Write("\">");
@__w.Write(System.Web.HttpUtility.HtmlEncode(note["name"]));
@__w.Write("</a>\r\n                                                            ");
     } else {
@__w.Write("\r\n                                                                <a href=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("hduser.aspx?uid=");
@__w.Write(System.Web.HttpUtility.HtmlEncode(note["userid"]));
@__w.Write("\" class=\"popup clientname\" href=\"#\" rel=\"hdu||");
@__w.Write(System.Web.HttpUtility.HtmlEncode(note["userid"]));
@__w.Write("\"  style=\"font-weight: bold;\">");
@__w.Write(System.Web.HttpUtility.HtmlEncode(note["name"]));
@__w.Write("</a>\r\n                                                            ");
     }
 } else { 
@__w.Write("\r\n                                                            <span class=\"popup\" href=\"#\" rel=\"hdu||");
@__w.Write(System.Web.HttpUtility.HtmlEncode(note["userid"]));
@__w.Write("\" style=\"font-weight: bold; cursor: pointer; white-space: nowrap;\">");
@__w.Write(System.Web.HttpUtility.HtmlEncode(note["name"]));
@__w.Write("</span>\r\n                                                        ");
 } 
@__w.Write("\r\n                                                    </span>\r\n                                                    ");
 // The set-time-worked button is for agents with subtype below 3, and is hidden when the ticket's
 // timeworked flag is false.
 if (GARTATRO.User.Current().IsAgent() && subtype < 3) { 
@__w.Write("\r\n                                                        <a href=\"#\" class=\"settimeworked\" data-nid=\"");
@__w.Write(note["noteid"]);
@__w.Write("\" style=\"");
 if (!(bool)ticketdetails.Rows[0]["timeworked"]) { 
@__w.Write("display: none;");
 } 
@__w.Write("\" title=\"");
@__w.Write(GARTATRO.Tr.Do("Set time worked on"));
@__w.Write("\"><img alt=\"\" src=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("images/hammer.png\"/></a>\r\n                                                    ");
 } 
 // The edit-history icon needs an agent or the note's author, an edited value that parses as True,
 // and a subtype below 3.
 if (isAgent || note["userid"].ToString() == GARTATRO.User.Current().UserID.ToString()) {
     if (bool.Parse(note["edited"].ToString()) && subtype < 3) {
@__w.Write("<span  style=\"float: right; margin-right: 5px; margin-left: 5px; margin-top: 5px; *margin-top: -20px;\"><a href=\"#\" class=\"editnotehistory\" data-id=\"");
@__w.Write(note["noteid"]);
@__w.Write("\"><img alt=\"\" src=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("images/user_edit_info.gif\" width=\"16\" height=\"16\"/></a></span>");
     }
 } 
 // Read with && binding tighter than ||, the edit button shows for agents with
 // AllowToEditNotesOfUsers on notes without agentid, for agents with AllowToEditNotesOfAgents on
 // notes with one, for agents on their own notes, or for the note's author. The nested check then
 // also requires subtype below 3.
 if (isAgent && note["agentid"].ToString() == "" && GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.AllowToEditNotesOfUsers) || (isAgent && note["agentid"].ToString() != "" && GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.AllowToEditNotesOfAgents) || (isAgent && note["agentid"].ToString() == GARTATRO.User.Current().AgentID.ToString() || note["userid"].ToString() == GARTATRO.User.Current().UserID.ToString()))) {
     if (subtype < 3) {
@__w.Write("\r\n                                                        <span  style=\"float: right; margin-right: 5px;  margin-top: 5px; margin-left: 5px; *margin-top: -20px;\"><a href=\"#\" class=\"editnote\" title=\"");
@__w.Write(GARTATRO.Tr.Do("Edit note"));
@__w.Write("\" data-id=\"");
@__w.Write(note["noteid"]);
@__w.Write("\"><img alt=\"\" src=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("images/user_edit.gif\" width=\"16\" height=\"16\"/></a></span>\r\n                                                    ");
     }
 } 
@__w.Write("\r\n                                                    <span  style=\"float: right; margin-right: 5px; margin-left: 5px; *margin-top: -25px;\">");
 // If the note date cannot be cast to DateTime, the exception is swallowed and the date span stays
 // empty.
 try { 
@__w.Write(System.Web.HttpUtility.HtmlEncode(((DateTime)note["date"]).ToString(GARTATRO.User.Current().DateFormat + " HH:mm")));
 } catch { } 
@__w.Write("</span>\r\n                                                </div>\r\n                                                ");
 // The time-worked box is written for agents only and is hidden when the ticket does not track
 // time or the note has no timeworked value.
 if (GARTATRO.User.Current().IsAgent()) { 
@__w.Write("\r\n                                                    <div class=\"notetimeworked\" data-nid=\"");
@__w.Write(note["noteid"]);
@__w.Write("\" style=\"float: right; margin-right: 10px; margin-top: 10px; ");
 if (!(bool)ticketdetails.Rows[0]["timeworked"] || note["timeworked"].ToString() == "") { 
@__w.Write("display: none;");
 } 
@__w.Write("\">\r\n                                                        ");
 // timeworked holds minutes as an int string and is split into days, hours and minutes, each
 // written only when non-zero. 1500 gives days 1, hours floor(25) - 24 = 1 and minutes 1500 - 60 -
 // 1440 = 0, so only days and hours appear; 135 gives 2 hours and 15 minutes.
 if (note["timeworked"].ToString() != "") {
     double minutes = int.Parse(note["timeworked"].ToString());
     int days = (int)Math.Floor(minutes / 24d / 60d);
     int hours = (int)(Math.Floor(minutes / 60d) - days * 24);
     minutes = (int)(minutes - hours * 60 - days * 60 * 24);
@__w.Write("\r\n                                                            <b>&nbsp;");
@__w.Write(GARTATRO.Tr.Do("Worked on"));
@__w.Write(":&nbsp;</b>\r\n                                                            <span>\r\n                                                                ");
     if (days != 0) {
@__w.Write(days);
@__w.Write("&nbsp;");
@__w.Write(GARTATRO.Tr.Do("days"));
@__w.Write("&nbsp;");
     }
     if (hours != 0) {
@__w.Write(hours);
@__w.Write("&nbsp;");
@__w.Write(GARTATRO.Tr.Do("hours"));
@__w.Write("&nbsp;");
     }
     if (minutes != 0) {
@__w.Write(minutes);
@__w.Write("&nbsp;");
@__w.Write(GARTATRO.Tr.Do("minutes"));
@__w.Write("&nbsp;");
     }
@__w.Write("\r\n                                                            </span>\r\n                                                            <span style=\"color: #888;\">(");
@__w.Write(System.Web.HttpUtility.HtmlEncode(note["timeworkedname"]));
@__w.Write("&nbsp;-&nbsp;");
// The person and date of the time entry follow in grey; timeworkeddate must hold a DateTime and
// uses DateFormatTime.
@__w.Write(((DateTime)note["timeworkeddate"]).ToString(GARTATRO.User.Current().DateFormatTime));
@__w.Write(")</span>\r\n                                                        ");
 } 
@__w.Write("\r\n                                                    </div>\r\n                                                ");
 } 
 if (GARTATRO.User.Current().IsAgent() && note["status"].ToString() == "2") { 
@__w.Write("\r\n                                                    <a style=\"float: right; margin-right: 15px;\" href=\"#\" class=\"tryresendingnote btn\" data-nid=\"");
@__w.Write(note["noteid"]);
@__w.Write("\">");
@__w.Write(GARTATRO.Tr.Do("Try resending note"));
@__w.Write("</a>   \r\n                                                ");
 } 
// The note body is calendar, note and appendage written one after another inside the notetext div.
@__w.Write("\r\n                                                <div class=\"notetext\" data-noteid=\"");
@__w.Write(note["noteid"]);
@__w.Write("\">");
@__w.Write(note["calendar"]);
@__w.Write(note["note"].ToString());
@__w.Write(note["appendage"].ToString());
@__w.Write("</div>\r\n                                                ");
 if (((DataTable)note["files"]).Rows.Count > 0) { 
@__w.Write("<hr class=\"notedatasplitter\"/>");
 } 
@__w.Write("\r\n                                                <div class=\"notefiles\">\r\n                                                    ");
 // Every row of the note's files table is listed here, with the same lightbox and
 // delete-permission rules as the ticket-level file list.
 foreach (DataRow noteFile in ((DataTable)note["files"]).Rows) { 
@__w.Write("\r\n                                                        <div class=\"attach\">\r\n                                                            <a data-fid=\"");
@__w.Write(noteFile["fileid"]);
@__w.Write("\" href=\"HelpdeskActions.aspx?action=getattachement&fileuid=");
@__w.Write(System.Web.HttpUtility.HtmlEncode(noteFile["uid"]));
@__w.Write("&nid=");
@__w.Write(note["noteid"]);
@__w.Write("\" ");
 if (GARTATRO.General.GetIcon(noteFile["filename"].ToString()) == "picture.png") { 
@__w.Write("rel=\"lightbox\"");
 } 
@__w.Write(">\r\n                                                            <img align=\"absbottom\" src=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("images/");
@__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.General.GetIcon(noteFile["filename"].ToString())));
@__w.Write("\" alt=\"\" width=\"16\" height=\"16\" />\r\n                                                           ");
@__w.Write(System.Web.HttpUtility.HtmlEncode(noteFile["filename"]));
@__w.Write("</a>\r\n                                                           ");
 if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.AllowToDeleteAttachments)) { 
@__w.Write("\r\n                                                                <a class=\"delAttachment\" href=\"#\" data-id=\"");
@__w.Write(System.Web.HttpUtility.HtmlEncode(noteFile["attachmentid"]));
@__w.Write("\"  data-fileid=\"");
@__w.Write(System.Web.HttpUtility.HtmlEncode(noteFile["fileid"]));
@__w.Write("\">\r\n                                                                    <img align=\"absbottom\" src=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("images/delete16.png\" alt=\"\" width=\"14\" height=\"14\" />\r\n                                                                </a>\r\n                                                            ");
 } 
@__w.Write("\r\n                                                        </div>\r\n                                                    ");
 } 
WriteUTF8ResourceString(@__w, 30112, 300, true);
                                    }
                                    // Public note
                                    else if ((int)note["notetype"] == 1) {
// Public notes (notetype 1) follow the internal layout with these changes: dtype "-2" switches
// arrow and body classes to the outside variants, the edit-history icon needs subtype below 2, and
// files flagged deleted are skipped.
@__w.Write("\r\n            \r\n                        <div id=\"notenr");
@__w.Write(note["noteid"]);
@__w.Write("\" data-nid=\"");
@__w.Write(note["noteid"]);
@__w.Write("\" class='noteblock' ");
 if (GARTATRO.User.Current().IsAgent() && note["status"].ToString() == "2") { 
@__w.Write("class=\"unsentnote\"");
 } 
WriteUTF8ResourceString(@__w, 30412, 265, true);
 if (note["username"].ToString() != "" && note["userdomain"].ToString() != "") { 
@__w.Write("\r\n                                                <img src=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("thumbnail.aspx?user=");
@__w.Write(System.Web.HttpUtility.UrlEncode(note["username"].ToString().Replace("#", "").Replace(":", "")));
@__w.Write("&domain=");
@__w.Write(System.Web.HttpUtility.UrlEncode(note["userdomain"].ToString()));
@__w.Write("&size=32&name=");
@__w.Write(System.Web.HttpUtility.UrlEncode(note["name"].ToString()));
@__w.Write(GARTATRO.WS.HelpdeskActions.GetUserImageVersion(note["userid"].ToString(), note["userdomain"].ToString(), note["username"].ToString()));
@__w.Write("\" alt=\"\" width=\"32\" height=\"32\" style=\"float: left; box-shadow: 1px 1px 6px #aaaaaa; border-radius: 2px;\"/>\r\n                                            ");
 } else { 
@__w.Write("\r\n                                                <img src=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("thumbnail.aspx?user=");
@__w.Write(System.Web.HttpUtility.UrlEncode(note["name"].ToString().Replace("#", "").Replace(":", "")));
@__w.Write("&size=32&uid=");
@__w.Write(System.Web.HttpUtility.HtmlEncode(note["userid"]));
@__w.Write("&name=");
@__w.Write(System.Web.HttpUtility.UrlEncode(note["name"].ToString()));
@__w.Write(GARTATRO.WS.HelpdeskActions.GetUserImageVersion(note["userid"].ToString(), note["userdomain"].ToString(), note["username"].ToString()));
@__w.Write("\" alt=\"\" width=\"32\" height=\"32\" style=\"float: left; box-shadow: 1px 1px 6px #aaaaaa; border-radius: 2px;\"/>\r\n                                            ");
 } 
@__w.Write("\r\n                                            <div class=\"notearrow");
 // A dtype of "-2" adds the outside modifier to both arrow elements; any other value leaves the
 // plain arrow classes.
 if (note["dtype"].ToString() == "-2") { 
@__w.Write(" notearrowoutside");
 } 
@__w.Write("\"></div>\r\n                                            <div class=\"notearrow2");
 if (note["dtype"].ToString() == "-2") { 
@__w.Write(" notearrow2outside");
 } 
@__w.Write("\"></div>\r\n                                            ");
 if (((DataTable)note["files"]).Rows.Count > 0) { 
@__w.Write("<img class=\"paperclip\" alt=\"\" src=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("images/paper_clip_attachment.png\" width=\"25\" height=\"25\"/>");
 } 
@__w.Write("\r\n                                            <img class=\"ticketispersonal\" alt=\"\" src=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("images/imessage-32.png\" width=\"32\" height=\"32\" ");
 if (!(bool)ticketdetails.Rows[0]["ispersonal"]) { 
@__w.Write("style=\"display: none;\"");
 } 
@__w.Write(" title=\"");
@__w.Write(GARTATRO.Tr.Do("Ticket is personal"));
@__w.Write("\"/>\r\n                                        </td>\r\n                                        <td valign=\"top\" class=\"");
@__w.Write(note["dtype"].ToString() == "-2" ? "outsidenote" : "publicnote");
@__w.Write("\">\r\n                                            <div class=\"noteheader\">\r\n                                                ");
 if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.RunQuickreports)) {
     if (note["username"].ToString() != "" && note["userdomain"].ToString() != "" &&
         (note["username"].ToString() != "Unauthenticated" || note["userdomain"].ToString() != "..")) {
@__w.Write("\r\n                                                            <a style=\"font-weight: bold; color: #000000;\" href=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("user.aspx?username=");
@__w.Write(System.Web.HttpUtility.UrlEncode(note["username"].ToString()));
@__w.Write("&userdomain=");
@__w.Write(System.Web.HttpUtility.UrlEncode(note["userdomain"].ToString()));
@__w.Write("\" class=\"popup\" rel=\"u||");
@__w.Write(System.Web.HttpUtility.HtmlEncode(note["userdomain"].ToString()));
@__w.Write("||");
@__w.Write(System.Web.HttpUtility.HtmlEncode(note["username"].ToString()));
@__w.Write("\">");
@__w.Write(System.Web.HttpUtility.HtmlEncode(note["name"]));
@__w.Write("</a>\r\n                                                        ");
     } else {
@__w.Write("\r\n                                                            <a href=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("hduser.aspx?uid=");
@__w.Write(System.Web.HttpUtility.HtmlEncode(note["userid"]));
@__w.Write("\" class=\"popup clientname\" href=\"#\" rel=\"hdu||");
@__w.Write(System.Web.HttpUtility.HtmlEncode(note["userid"]));
@__w.Write("\"  style=\"font-weight: bold;\">");
@__w.Write(System.Web.HttpUtility.HtmlEncode(note["name"]));
@__w.Write("</a>\r\n                                                        ");
     }
 } else { 
@__w.Write("\r\n                                                        <span class=\"popup\" href=\"#\" rel=\"hdu||");
@__w.Write(System.Web.HttpUtility.HtmlEncode(note["userid"]));
@__w.Write("\" style=\"font-weight: bold; cursor: pointer; white-space: nowrap;\">");
@__w.Write(System.Web.HttpUtility.HtmlEncode(note["name"]));
@__w.Write("</span>\r\n                                                    ");
 } 
 if (GARTATRO.User.Current().IsAgent() && subtype < 3) { 
@__w.Write("\r\n                                                    <a href=\"#\" class=\"settimeworked\" data-nid=\"");
@__w.Write(note["noteid"]);
@__w.Write("\" style=\"");
 if (!(bool)ticketdetails.Rows[0]["timeworked"]) { 
@__w.Write("display: none;");
 } 
@__w.Write("\" title=\"");
@__w.Write(GARTATRO.Tr.Do("Set time worked on"));
@__w.Write("\"><img alt=\"\" src=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("images/hammer.png\"/></a>   \r\n                                                ");
 } 
 if (isAgent || note["userid"].ToString() == GARTATRO.User.Current().UserID.ToString()) {
     // For public notes the edit-history icon needs subtype below 2, one step tighter than the
     // below-3 test on internal notes.
     if (bool.Parse(note["edited"].ToString()) && subtype < 2) {
@__w.Write("<span  style=\"float: right; margin-right: 5px; margin-top: 5px; margin-left: 5px; *margin-top: -20px;\"><a href=\"#\" class=\"editnotehistory\" title=\"");
@__w.Write(GARTATRO.Tr.Do("Edit note"));
@__w.Write("\" data-id=\"");
@__w.Write(note["noteid"]);
@__w.Write("\"><img alt=\"\" src=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("images/user_edit_info.gif\" width=\"16\" height=\"16\"/></a></span>");
     }
 } 
 // Here && subtype < 2 binds only to the own-note group. The users-notes and agents-notes
 // permission branches show the button at any subtype, while an agent's own note or the author's
 // note also needs subtype below 2.
 if (isAgent && note["agentid"].ToString() == "" && GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.AllowToEditNotesOfUsers) || (isAgent && note["agentid"].ToString() != "" && GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.AllowToEditNotesOfAgents) || (isAgent && note["agentid"].ToString() == GARTATRO.User.Current().AgentID.ToString() || note["userid"].ToString() == GARTATRO.User.Current().UserID.ToString()) && subtype < 2)) { 
@__w.Write("\r\n                                                    <span  style=\"float: right; margin-right: 5px; margin-top: 5px; margin-left: 5px; *margin-top: -20px;\"><a href=\"#\" class=\"editnote\" title=\"");
@__w.Write(GARTATRO.Tr.Do("Edit note"));
@__w.Write("\" data-id=\"");
@__w.Write(note["noteid"]);
@__w.Write("\"><img alt=\"\" src=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("images/user_edit.gif\" width=\"16\" height=\"16\"/></a></span>\r\n                                                ");
 } 
@__w.Write("\r\n                                                <span style=\"float: right; margin-right: 5px; *margin-top: -25px;\">");
 try { 
@__w.Write(System.Web.HttpUtility.HtmlEncode(((DateTime)note["date"]).ToString(GARTATRO.User.Current().DateFormat + " HH:mm")));
 } catch { } 
@__w.Write("</span>\r\n                                            </div>\r\n                                            ");
 if (GARTATRO.User.Current().IsAgent()) { 
@__w.Write("\r\n                                                <div class=\"notetimeworked\" data-nid=\"");
@__w.Write(note["noteid"]);
@__w.Write("\" style=\"float: right; margin-right: 10px; margin-top: 10px; ");
 if (!(bool)ticketdetails.Rows[0]["timeworked"] || note["timeworked"].ToString() == "") { 
@__w.Write("display: none;");
 } 
@__w.Write("\">\r\n                                                    ");
 if (note["timeworked"].ToString() != "") {
     double minutes = int.Parse(note["timeworked"].ToString());
     int days = (int)Math.Floor(minutes / 24d / 60d);
     int hours = (int)(Math.Floor(minutes / 60d) - days * 24);
     minutes = (int)(minutes - hours * 60 - days * 60 * 24);
@__w.Write("\r\n                                                        <b>&nbsp;");
@__w.Write(GARTATRO.Tr.Do("Worked on"));
@__w.Write(":&nbsp;</b>\r\n                                                        <span>\r\n                                                            ");
     if (days != 0) {
@__w.Write(days);
@__w.Write("&nbsp;");
@__w.Write(GARTATRO.Tr.Do("days"));
@__w.Write("&nbsp;");
     }
     if (hours != 0) {
@__w.Write(hours);
@__w.Write("&nbsp;");
@__w.Write(GARTATRO.Tr.Do("hours"));
@__w.Write("&nbsp;");
     }
     if (minutes != 0) {
@__w.Write(minutes);
@__w.Write("&nbsp;");
@__w.Write(GARTATRO.Tr.Do("minutes"));
@__w.Write("&nbsp;");
     }
@__w.Write("\r\n                                                        </span>\r\n                                                        <span style=\"color: #888;\">(");
@__w.Write(System.Web.HttpUtility.HtmlEncode(note["timeworkedname"]));
@__w.Write("&nbsp;-&nbsp;");
@__w.Write(((DateTime)note["timeworkeddate"]).ToString(GARTATRO.User.Current().DateFormatTime));
@__w.Write(")</span>\r\n                                                    ");
 } 
@__w.Write("\r\n                                                </div>\r\n                                            ");
 } 
 if (GARTATRO.User.Current().IsAgent() && note["status"].ToString() == "2") { 
@__w.Write("\r\n                                                \r\n                                                <a style=\"float: right; margin-right: 15px;\" href=\"#\" class=\"tryresendingnote btn\" data-nid=\"");
@__w.Write(note["noteid"]);
@__w.Write("\">");
@__w.Write(GARTATRO.Tr.Do("Try resending note"));
@__w.Write("</a>   \r\n                                            ");
 } 
@__w.Write("\r\n                                            <div class=\"notetext\" data-noteid=\"");
@__w.Write(note["noteid"]);
@__w.Write("\">");
@__w.Write(note["calendar"]);
@__w.Write(note["note"].ToString());
@__w.Write(note["appendage"].ToString());
@__w.Write("</div>\r\n                                            ");
 if (((DataTable)note["files"]).Rows.Count > 0) { 
@__w.Write("<hr class=\"notedatasplitter\"/>");
 } 
@__w.Write("\r\n                                            <div class=\"notefiles\">\r\n                                                ");
 foreach (DataRow noteFile in ((DataTable)note["files"]).Rows) {
     // Attachments whose deleted flag is true are skipped, so a note can show its paperclip and
     // splitter with an empty file list.
     if (!Convert.ToBoolean(noteFile["deleted"])) { 
@__w.Write("\r\n                                                    <div class=\"attach\">\r\n                                                        <a data-fid=\"");
@__w.Write(noteFile["fileid"]);
@__w.Write("\" href=\"HelpdeskActions.aspx?action=getattachement&fileuid=");
@__w.Write(System.Web.HttpUtility.HtmlEncode(noteFile["uid"]));
@__w.Write("&nid=");
@__w.Write(note["noteid"]);
@__w.Write("\" ");
 if (GARTATRO.General.GetIcon(noteFile["filename"].ToString()) == "picture.png") { 
@__w.Write("rel=\"lightbox\"");
 } 
@__w.Write(">\r\n                                                        <img align=\"absbottom\" src=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("images/");
@__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.General.GetIcon(noteFile["filename"].ToString())));
@__w.Write("\" alt=\"\" width=\"16\" height=\"16\"/>\r\n                                                        ");
@__w.Write(System.Web.HttpUtility.HtmlEncode(noteFile["filename"]));
@__w.Write("</a>\r\n                                                    ");
 if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.AllowToDeleteAttachments)) { 
@__w.Write("\r\n                                                        <a class=\"delAttachment\" href=\"#\" data-id=\"");
@__w.Write(System.Web.HttpUtility.HtmlEncode(noteFile["attachmentid"]));
@__w.Write("\"  data-fileid=\"");
@__w.Write(System.Web.HttpUtility.HtmlEncode(noteFile["fileid"]));
@__w.Write("\">\r\n                                                            <img align=\"absbottom\" src=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("images/delete16.png\" alt=\"\" width=\"14\" height=\"14\" />\r\n                                                        </a>\r\n                                                    ");
 } 
@__w.Write("\r\n                                                    </div>\r\n                                                    ");
     }
 } 
WriteUTF8ResourceString(@__w, 30677, 272, true);
                                    }
                                }
            } else { 
// Shown when the notes exceed one page; no note markup is written in that case.
@__w.Write("\r\n                <img alt=\"\" src=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("images/loading.gif\" width=\"24\" height=\"24\"/>\r\n            ");
 } 
@__w.Write("\r\n        </div>\r\n        <div id=\"notesbottomdiv\">\r\n            <ul style=\"display: none;\">\r\n                ");
 // The bottom pager repeats the top pager's loop and selection rule exactly, so changes must be
 // made in both.
 for (int i = 1; ((i - 1) * maxnotesperpage < notes.Rows.Count); i++) { 
@__w.Write("\r\n                    <li style=\"float: left; margin-left: 5px; margin-right: 5px;\">\r\n                        ");
 double notespages = Math.Ceiling((double)notes.Rows.Count/(double)maxnotesperpage); 
@__w.Write("\r\n                        <a href=\"#\" class=\"");
 if ((!GARTATRO.User.Current().SortAscending && i == 1) || (GARTATRO.User.Current().SortAscending && i == notespages)) { 
@__w.Write("selectedPage"); } else { 
@__w.Write("unSelectedPage"); 
} 
@__w.Write("\" >");
@__w.Write(i);
@__w.Write("</a>\r\n                    </li>\r\n                ");
 } 
@__w.Write("\r\n            </ul>\r\n        </div>\r\n    </div>  \r\n    <div id=\"mailreply\" data-addable=\"");
// data-addable carries abletoadd as 1 or 0. The whole reply block is written in any case but
// hidden when mayaddnote is false.
@__w.Write( abletoadd ? "1" : "0" );
@__w.Write("\" ");
 if (!mayaddnote) { 
@__w.Write("style=\"display: none;\"");
 } 
@__w.Write(">\r\n        <table>\r\n            <tr>\r\n                <td valign=\"top\" style=\"position: relative;\" width=\"45\">\r\n                    <img src=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("thumbnail.aspx?user=");
// The reply avatar uses the current user's name, domain, id and display name, all HTML-encoded
// rather than URL-encoded.
@__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.User.Current().UserName));
@__w.Write("&domain=");
@__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.User.Current().UserDomain));
@__w.Write("&size=32&uid=");
@__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.User.Current().UserID));
@__w.Write("&name=");
@__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.User.Current().Displayname));
@__w.Write(GARTATRO.WS.HelpdeskActions.GetUserImageVersion(GARTATRO.User.Current().UserID.ToString(), GARTATRO.User.Current().UserDomain, GARTATRO.User.Current().UserName));
WriteUTF8ResourceString(@__w, 30949, 311, true);
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("images/imessage-32.png\" width=\"32\" height=\"32\" ");
 if (!(bool)ticketdetails.Rows[0]["ispersonal"]) { 
@__w.Write("style=\"display: none;\"");
 } 
@__w.Write(" title=\"");
@__w.Write(GARTATRO.Tr.Do("Ticket is personal"));
// The reply form posts multipart data to HelpdeskActions2.aspx with action sendmessage and the
// URL-encoded ticket id.
@__w.Write("\"/>\r\n                </td>\r\n                <td>\r\n                    <div id=\"addingnotes\" style=\"visibility: hidden;\"></div>\r\n                    <form id=\"frmmail\" action=\"HelpdeskActions2.aspx?action=sendmessage&tid=");
@__w.Write(System.Web.HttpUtility.UrlEncode(ticketdetails.Rows[0]["ticketid"].ToString()));
@__w.Write("\" method=\"post\" enctype=\"multipart/form-data\">\r\n                \r\n                        <div class=\"progress\" style=\"display: none;\">\r\n                            <div class=\"waitmessage\">");
@__w.Write(GARTATRO.Tr.Do("Please wait"));
WriteUTF8ResourceString(@__w, 31260, 653, true);
// The attachment button and file input appear only when the allowattachments setting parses as
// true; bool.Parse throws on other text.
if(bool.Parse(((helpdesk_helpdesk)Master).hdSettings["allowattachments"].ToString())) { 

@__w.Write("\r\n                                <div style=\"display: inline-block\">\r\n                                    <a id=\"ButtonBrowseOverlap\" title=\"");
@__w.Write(GARTATRO.Tr.Do("Drag & drop documents on the text area above to add multiple attachments at once"));
@__w.Write(".\" class=\"btn\"><img alt=\"\" src=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("images/icon-paperclip.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;");
@__w.Write( GARTATRO.Tr.Do("Add attachment"));
@__w.Write("</a>\r\n                                    <input type=\"file\" class=\"multi\" name=\"file\" style=\"z-index: 3; margin-left: 5px;\"/>\r\n                                </div>\r\n                            ");
} 

@__w.Write("\r\n                            <div id=\"pasteBtn\" style=\"display: inline-block; vertical-align: top;\"></div>\r\n                            ");

                                // The note-type and state table is written for agents who may
                                // create public or internal notes. Public reply needs
                                // AllowToCreatePublicNotes and subtype other than 2; Internal note
                                // needs AllowToCreateInternalNotes and HasEditRights. Each option
                                // is preselected when defnotetype matches its value.
                                if (GARTATRO.User.Current().IsAgent())
                                {
                                    if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.AllowToCreatePublicNotes) || GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.AllowToCreateInternalNotes))
                                    {
                                    
@__w.Write("\r\n                                \r\n                                <table id=\"notetypeandstate\">\r\n                                    <tr>\r\n                                        <td><label>");
@__w.Write(GARTATRO.Tr.Do("Note type"));
@__w.Write(": </label></td>\r\n                                        <td>\r\n                                            <select id=\"notetype\" name=\"notetype\">\r\n                                                ");
if(GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.AllowToCreatePublicNotes) && subtype != 2){ 
@__w.Write("\r\n                                                    <option value=\"1\" ");
if(ticketdetails.Rows[0]["defnotetype"].ToString() == "1"){
@__w.Write("selected=\"selected\"");
}
@__w.Write(">");
@__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Public reply")));
@__w.Write("</option>\r\n                                                ");
}
if(GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.AllowToCreateInternalNotes) && HasEditRights){ 
@__w.Write("\r\n                                                    <option value=\"2\" ");
if(ticketdetails.Rows[0]["defnotetype"].ToString() == "2"){
@__w.Write("selected=\"selected\"");
}
@__w.Write(">");
@__w.Write(GARTATRO.Tr.Do("Internal note"));
@__w.Write("</option>\r\n                                                ");
}
@__w.Write("\r\n                                            </select>\r\n                                        </td>\r\n                                    </tr>\r\n                                    ");
 // The New state row needs AddTicket and AllowToChangeStateOfTickets, then either
 // AllowToChangeStateOfOtherticketsToSolved or being the ticket's agent, then HasEditRights. The
 // three braces after the option loop close these three ifs.
 if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.AddTicket) && GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.AllowToChangeStateOfTickets)) { 
                                           
                                           if (GARTATRO.User.Current().IsInRole(Permission.AllowToChangeStateOfOtherticketsToSolved) || GARTATRO.User.Current().AgentID.ToString() == ticketdetails.Rows[0]["agentid"].ToString()) {
                                              if(HasEditRights) {
@__w.Write("\r\n                                    <tr id=\"newstatediv\">\r\n                                        <td><label>");
@__w.Write(GARTATRO.Tr.Do("New state"));
WriteUTF8ResourceString(@__w, 31913, 260, true);
// The first option has value -1 and stands for leaving the state unchanged.
@__w.Write(GARTATRO.Tr.Do("Don't change"));
@__w.Write("...</div>\" style=\"color: #333333;\" value=\"-1\">");
@__w.Write(GARTATRO.Tr.Do("Don't change"));
@__w.Write("...</option>\r\n                                                ");
// One option per cached state. The name in data-content is HTML-encoded twice because that
// attribute's value is itself read as HTML: A&B becomes A&amp;amp;B in the source, the attribute
// holds A&amp;B, and the inner div shows A&B.
foreach (var state in GARTATRO.Controllers.StateController.GetClonedCachedStates().Values)
                                               { 

@__w.Write("\r\n                                                    <option data-content=\"<div style='color: ");
@__w.Write(System.Web.HttpUtility.HtmlEncode( state.Color ));
@__w.Write("'>");
@__w.Write(System.Web.HttpUtility.HtmlEncode( System.Web.HttpUtility.HtmlEncode(state.GetNameTranslation()) ));
@__w.Write("</div>\" style=\"color: ");
@__w.Write(System.Web.HttpUtility.HtmlEncode( state.Color ));
@__w.Write("\" value=\"");
@__w.Write( state.StateID );
@__w.Write("\" ");
 // When ignoredefaultstate is false, the state with IsDefault is selected; when it is true, the
 // ticket's current state is. With ignoredefaultstate true and ticketstateid 4, only state 4 is
 // selected. The casts need a bool and an Int32.
 if ( ((!(bool) ticketdetails.Rows[0]["ignoredefaultstate"] && state.IsDefault) || ((bool) ticketdetails.Rows[0]["ignoredefaultstate"] && state.StateID == (int) ticketdetails.Rows[0]["ticketstateid"]) )) { 
@__w.Write("selected=\"selected\"");
} 

@__w.Write(">");
@__w.Write(System.Web.HttpUtility.HtmlEncode(state.Name));
@__w.Write("</option>\r\n                                                ");
 }
@__w.Write("\r\n                                            </select>\r\n                                        </td>\r\n                                    </tr>\r\n                                    ");
}}} 

@__w.Write("\r\n                                </table>\r\n                            ");

                                    }
                                }
// Resource blocks and the two send buttons, Send message and Send and go to all tickets, follow,
// each icon under PathPrefix.
WriteUTF8ResourceString(@__w, 32173, 358, true);
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("images/mail.png\" style=\"margin-right: 2px;\" width=\"16\" height=\"16\"/>");
@__w.Write(GARTATRO.Tr.Do("Send message"));
WriteUTF8ResourceString(@__w, 32531, 269, true);
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("images/mail--minus.png\" style=\"margin-right: 2px;\" width=\"16\" height=\"16\"/>");
@__w.Write(GARTATRO.Tr.Do("Send and go to all tickets"));
WriteUTF8ResourceString(@__w, 32800, 820, true);
@__w.Write(GARTATRO.Tr.Do("Search"));
@__w.Write("&nbsp;</div>\r\n\r\n                    <img align=\"absbottom\" class=\"infoImageBalloon\" style=\"cursor: help; margin-right-left: 5px; margin-top: 3px;\" src=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("images/unknown16.png\" width=\"12\" height=\"12\" rel=\"1");
@__w.Write(System.Web.HttpUtility.HtmlEncode( GARTATRO.Tr.Do("search_help") ));
WriteUTF8ResourceString(@__w, 33620, 550, true);
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("images/searchicon.png\" alt=\"\"></a>\r\n                    <label id=\"ticketsearcherr\" style=\"display: none;\">");
@__w.Write(GARTATRO.Tr.Do("Empty"));
WriteUTF8ResourceString(@__w, 34170, 290, true);
// The edit-client link needs an agent with AddTicket and AllowToMoveTicket; int.Parse on tid
// throws if it is not an integer.
if (isAgent && GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.AddTicket) && GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.AllowToMoveTicket)) {
@__w.Write("<a id=\"edittickclient\" href=\"HelpdeskActions.aspx?action=edittickclient&tid=");
@__w.Write(System.Web.HttpUtility.HtmlEncode( int.Parse(Request["tid"]) ));
@__w.Write("\" style=\"position: absolute; top: 122px; left: 28px;\"><img align=\"absbottom\" src=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("images/user-edit.png\" alt=\"edit\" width=\"16\" height=\"16\"/></a>");
}
 // The requester sidebar repeats the header's thumbnail choice: user and domain when both are set,
 // fromname and fromuserid otherwise.
 if (ticketdetails.Rows[0]["fromusername"].ToString() != "" && ticketdetails.Rows[0]["fromuserdomain"].ToString() != "") { 
                        // Has AD account -> show domainimage
@__w.Write("\r\n                    <img src=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("thumbnail.aspx?user=");
@__w.Write( System.Web.HttpUtility.UrlEncode(ticketdetails.Rows[0]["fromusername"].ToString().Replace("#", "").Replace(":", "")) );
@__w.Write("&domain=");
@__w.Write( System.Web.HttpUtility.UrlEncode( ticketdetails.Rows[0]["fromuserdomain"].ToString()) );
@__w.Write("&size=32&name=");
@__w.Write( System.Web.HttpUtility.UrlEncode(ticketdetails.Rows[0]["fromname"].ToString()) ); 
@__w.Write(GARTATRO.WS.HelpdeskActions.GetUserImageVersion(ticketdetails.Rows[0]["fromuserid"].ToString(), ticketdetails.Rows[0]["fromuserdomain"].ToString(), ticketdetails.Rows[0]["fromusername"].ToString())  );
@__w.Write("\" alt=\"\" width=\"32\" height=\"32\" style=\"float: left; box-shadow: 1px 1px 6px #aaaaaa; border-radius: 2px;\"/>\r\n                ");
 } else {
                
                // else -> show no domain image (no username/domainname)
@__w.Write("\r\n                    <img src=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("thumbnail.aspx?user=");
@__w.Write( System.Web.HttpUtility.UrlEncode(ticketdetails.Rows[0]["fromname"].ToString().Replace("#", "").Replace(":", "")) );
@__w.Write("&size=32&uid=");
@__w.Write( System.Web.HttpUtility.UrlEncode(ticketdetails.Rows[0]["fromuserid"].ToString()) );
@__w.Write("&name=");
@__w.Write( System.Web.HttpUtility.UrlEncode(ticketdetails.Rows[0]["fromname"].ToString()) );
@__w.Write(GARTATRO.WS.HelpdeskActions.GetUserImageVersion(ticketdetails.Rows[0]["fromuserid"].ToString(), ticketdetails.Rows[0]["fromuserdomain"].ToString(), ticketdetails.Rows[0]["fromusername"].ToString()) );
@__w.Write("\" alt=\"\" width=\"32\" height=\"32\" style=\"float: left; box-shadow: 1px 1px 6px #aaaaaa; border-radius: 2px;\"/>\r\n                ");
} 

@__w.Write("\r\n                <span style=\"float: left; padding-left: 5px; word-break: break-all; word-wrap: normal; overflow: hidden; width: 150px; white-space: nowrap;\">\r\n                    ");

                    // Same three-way requester link rule as the header: user.aspx link,
                    // hduser.aspx link for other RunQuickreports holders, plain popup span for the
                    // rest.
                    if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.RunQuickreports) &&
                        ticketdetails.Rows[0]["fromusername"].ToString() != "" && ticketdetails.Rows[0]["fromuserdomain"].ToString() != "" &&
                        (ticketdetails.Rows[0]["fromusername"].ToString() != "Unauthenticated" || ticketdetails.Rows[0]["fromuserdomain"].ToString() != ".."))
                    {

@__w.Write("\r\n                            <a href=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("user.aspx?username=");
@__w.Write(System.Web.HttpUtility.UrlEncode(ticketdetails.Rows[0]["fromusername"].ToString()));
@__w.Write("&userdomain=");
@__w.Write(System.Web.HttpUtility.UrlEncode(ticketdetails.Rows[0]["fromuserdomain"].ToString()));
@__w.Write("\" class=\"popup\" rel=\"u||");
@__w.Write(System.Web.HttpUtility.HtmlEncode(ticketdetails.Rows[0]["fromuserdomain"]));
@__w.Write("||");
@__w.Write(System.Web.HttpUtility.HtmlEncode(ticketdetails.Rows[0]["fromusername"]));
@__w.Write("\">");
@__w.Write(System.Web.HttpUtility.HtmlEncode(ticketdetails.Rows[0]["fromname"]));
@__w.Write("</a>\r\n                        ");
 } else if ( GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.RunQuickreports)) {
    @__w.Write("\r\n                            <a href=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("hduser.aspx?uid=");
@__w.Write(System.Web.HttpUtility.HtmlEncode(ticketdetails.Rows[0]["fromuserid"]));
@__w.Write("\" class=\"popup clientname\" href=\"#\" rel=\"hdu||");
@__w.Write(System.Web.HttpUtility.HtmlEncode(ticketdetails.Rows[0]["fromuserid"]));
@__w.Write("\">");
@__w.Write(System.Web.HttpUtility.HtmlEncode(ticketdetails.Rows[0]["fromname"]));
@__w.Write("</a>\r\n                        ");
} else { 

@__w.Write("\r\n                        <span class=\"popup\" href=\"#\" rel=\"hdu||");
@__w.Write(System.Web.HttpUtility.HtmlEncode(ticketdetails.Rows[0]["fromuserid"]));
@__w.Write("\" style=\"font-weight: bold; cursor: pointer; white-space: nowrap;\">");
@__w.Write(System.Web.HttpUtility.HtmlEncode(ticketdetails.Rows[0]["fromname"]));
@__w.Write("</span>\r\n                    ");
} 
if (ticketdetails.Rows[0]["fromemail"].ToString() != "") { 

@__w.Write("\r\n                        <br/>&lt;");
@__w.Write(System.Web.HttpUtility.HtmlEncode(ticketdetails.Rows[0]["fromemail"]));
@__w.Write("&gt;\r\n                ");
} 

@__w.Write("\r\n                </span>\r\n            </div>\r\n            ");
 // Requester contact details need a users row; each line appears only when its column is
 // non-empty.
 if (users.Rows.Count > 0) { 

@__w.Write("\r\n            <table style=\"margin-top: 5px; float: left;\">\r\n                    ");
 // Company, with " - " and the department when present, is bold on the first line and the address
 // follows; the row appears when either address or company is non-empty.
 if (users.Rows[0]["address"].ToString() != "" || users.Rows[0]["company"].ToString() != "") { 

@__w.Write("\r\n                        <tr>\r\n                            <td colspan=\"2\" valign=\"top\"> ");
 if (users.Rows[0]["company"].ToString() != "") { 

@__w.Write("<b>");
@__w.Write(System.Web.HttpUtility.HtmlEncode(users.Rows[0]["company"]));
 if (users.Rows[0]["department"].ToString() != "") { 

@__w.Write(" - ");
@__w.Write(System.Web.HttpUtility.HtmlEncode(users.Rows[0]["department"]));
} 

@__w.Write("</b><br />");
} 
@__w.Write(System.Web.HttpUtility.HtmlEncode(users.Rows[0]["address"]));
@__w.Write("</td>\r\n                        </tr>\r\n                    ");
} 
 if (users.Rows[0]["telephone"].ToString() != "") { 

@__w.Write("\r\n                        <tr>\r\n                            <td width=\"16\" align=\"right\" valign=\"top\"><img src=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("images/tel2.gif\" width=\"18\" height=\"15\" hspace=\"4\" /></td>\r\n                            <td>");
@__w.Write(System.Web.HttpUtility.HtmlEncode(users.Rows[0]["telephone"]));
@__w.Write("</td>\r\n                        </tr>\r\n                    ");
} 
 if (users.Rows[0]["mobile"].ToString() != "") { 

@__w.Write("\r\n                        <tr>\r\n                            <td width=\"16\" align=\"right\" valign=\"top\"><img src=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("images/mobile-phone.png\" width=\"16\" height=\"16\" hspace=\"4\" /></td>\r\n                            <td>");
@__w.Write(System.Web.HttpUtility.HtmlEncode(users.Rows[0]["mobile"]));
@__w.Write("</td>\r\n                        </tr>\r\n                    ");
} 
// Shown only when the requester has more than one ticket. First reads the last row's date and Last
// reads row 0's date, so the table is taken to be ordered newest first.
if (ticketsFromUser.Rows.Count > 1) { 
@__w.Write("\r\n                        <tr>\r\n                            <td align=\"right\" valign=\"top\" style=\"white-space: nowrap;\"><b>");
@__w.Write(GARTATRO.Tr.Do("# tickets"));
@__w.Write(":</b>&nbsp;</td>\r\n                            <td>");
@__w.Write(ticketsFromUser.Rows.Count);
@__w.Write("</td>\r\n                        </tr>\r\n                        <tr>\r\n                            <td align=\"right\" valign=\"top\"><b>");
@__w.Write(GARTATRO.Tr.Do("First"));
@__w.Write(":</b>&nbsp;</td>\r\n                            <td>");
@__w.Write(System.Web.HttpUtility.HtmlEncode( ((DateTime)ticketsFromUser.Rows[ticketsFromUser.Rows.Count-1]["date"]).ToString(GARTATRO.User.Current().DateFormat + " HH:mm")  ));
@__w.Write("</td>\r\n                        </tr>\r\n                        <tr>\r\n                            <td align=\"right\" valign=\"top\"><b>");
@__w.Write(GARTATRO.Tr.Do("Last"));
@__w.Write(":</b>&nbsp;</td>\r\n                            <td>");
@__w.Write(System.Web.HttpUtility.HtmlEncode( ((DateTime)ticketsFromUser.Rows[0]["date"]).ToString(GARTATRO.User.Current().DateFormat + " HH:mm") ));
@__w.Write("</td>\r\n                        </tr>\r\n                    ");
} 
        // The info text is written in blue under a narrow, word-wrapping div when non-empty.
        if(users.Rows[0]["info"].ToString() != "" ){
@__w.Write("\r\n                        <tr>\r\n                            <td width=\"16\" align=\"right\" valign=\"top\" style=\"color: #2222bb;\"><b>");
@__w.Write(GARTATRO.Tr.Do("Info"));
@__w.Write(":</b>&nbsp;</td>\r\n                            <td><div style=\"width: 100px; word-wrap: break-word; color: #2222bb;\">");
@__w.Write(System.Web.HttpUtility.HtmlEncode(users.Rows[0]["info"]));
@__w.Write("</div></td>\r\n                        </tr>\r\n                    ");
} 

@__w.Write("\r\n                </table>\r\n            ");
} 

@__w.Write("\r\n        </div>\r\n        <div id=\"ticketccusers\">\r\n            ");
// One block per CC user. The delete link needs an agent with AddTicket and AllowToMoveTicket, and
// int.Parse on tid throws on non-integer input.
foreach (DataRow r in ccusers.Rows) { 
@__w.Write("\r\n                <div style=\"width: 100%; float: left; margin-top: 10px; position: relative;\" data-uid=\"");
@__w.Write(r["userid"]);
@__w.Write("\">\r\n                     ");
 if (isAgent && GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.AddTicket) && GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.AllowToMoveTicket)) { 
@__w.Write("<a class=\"deleteccuser\" href=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("helpdesk/HelpdeskActions.aspx?action=deleteccuser&tid=");
@__w.Write(System.Web.HttpUtility.HtmlEncode( int.Parse(Request["tid"]) ));
@__w.Write("&uid=");
@__w.Write( System.Web.HttpUtility.HtmlEncode(r["userid"]) );
@__w.Write("\"><img align=\"absbottom\" src=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("images/user-delete.png\" alt=\"edit\" width=\"16\" height=\"16\"/></a>");
} 
 // A CC user with both username and userdomain gets the account thumbnail. Otherwise the name and
 // id are used, and the &domain= parameter is followed by GetUserImageVersion called with empty
 // domain and username.
 if (r["username"].ToString() != "" && r["userdomain"].ToString() != "") { 

// Has AD account -> show domainimage
@__w.Write("\r\n                        <img src=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("thumbnail.aspx?user=");
@__w.Write( System.Web.HttpUtility.HtmlEncode(r["username"].ToString().Replace("#", "").Replace(":", "")) );
@__w.Write("&domain=");
@__w.Write( System.Web.HttpUtility.HtmlEncode(r["userdomain"]) );
@__w.Write("&size=32&name=");
@__w.Write( System.Web.HttpUtility.HtmlEncode(r["name"]) ); 
@__w.Write(GARTATRO.WS.HelpdeskActions.GetUserImageVersion(r["userid"].ToString(), r["userdomain"].ToString(), r["username"].ToString())  );
@__w.Write("\" alt=\"\" width=\"32\" height=\"32\" style=\"float: left; box-shadow: 1px 1px 6px #aaaaaa; border-radius: 2px;\"/>\r\n                    ");
} else {
                
                        // else -> show no domain image (no username/domainname)
@__w.Write("\r\n                        <img src=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("thumbnail.aspx?user=");
@__w.Write( System.Web.HttpUtility.HtmlEncode(r["name"].ToString().Replace("#", "").Replace(":", "")) );
@__w.Write("&size=32&uid=");
@__w.Write( System.Web.HttpUtility.HtmlEncode(r["userid"]) );
@__w.Write("&name=");
@__w.Write( System.Web.HttpUtility.HtmlEncode(r["name"]) );
@__w.Write("&domain=");
@__w.Write(GARTATRO.WS.HelpdeskActions.GetUserImageVersion(r["userid"].ToString(), "", "") );
@__w.Write("\" alt=\"\" width=\"32\" height=\"32\" style=\"float: left; box-shadow: 1px 1px 6px #aaaaaa; border-radius: 2px;\"/>\r\n                    ");
} 

@__w.Write("\r\n                    <span style=\"float: left; padding-left: 5px; width: 135px; word-break: break-all; word-wrap: normal; overflow: hidden; width: 150px; white-space: nowrap;\">\r\n                        ");

                        // Same three-way link rule as the requester, applied to the CC user's
                        // username, domain and id.
                        if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.RunQuickreports) &&
                            r["username"].ToString() != "" && r["userdomain"].ToString() != "" &&
                            (r["username"].ToString() != "Unauthenticated" || r["userdomain"].ToString() != ".."))
                        {

@__w.Write("\r\n                                <a href=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("user.aspx?username=");
@__w.Write(System.Web.HttpUtility.HtmlEncode(r["username"].ToString()));
@__w.Write("&userdomain=");
@__w.Write(System.Web.HttpUtility.HtmlEncode(r["userdomain"].ToString()));
@__w.Write("\" class=\"popup\" rel=\"u||");
@__w.Write(System.Web.HttpUtility.HtmlEncode(r["userdomain"].ToString()));
@__w.Write("||");
@__w.Write(System.Web.HttpUtility.HtmlEncode(r["username"].ToString()));
@__w.Write("\">");
@__w.Write(System.Web.HttpUtility.HtmlEncode(r["name"]));
@__w.Write("</a>\r\n                            ");
} else if (GARTATRO.User.Current().IsInRole(GARTATRO.Enums.Permission.RunQuickreports)) {
    @__w.Write("\r\n                               <a href=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("hduser.aspx?uid=");
@__w.Write(System.Web.HttpUtility.HtmlEncode(r["userid"]));
@__w.Write("\" class=\"popup clientname\" href=\"#\" rel=\"hdu||");
@__w.Write(System.Web.HttpUtility.HtmlEncode(r["userid"]));
@__w.Write("\">");
@__w.Write(System.Web.HttpUtility.HtmlEncode(r["name"]));
@__w.Write("</a>\r\n                            ");
} else { 

@__w.Write("\r\n                            <span class=\"popup\" href=\"#\" rel=\"hdu||");
@__w.Write(System.Web.HttpUtility.HtmlEncode(r["userid"]));
@__w.Write("\" style=\"font-weight: bold; cursor: pointer; white-space: nowrap;\">");
@__w.Write(System.Web.HttpUtility.HtmlEncode(r["name"]));
@__w.Write("</span>\r\n                        ");
} 
if (r["email"].ToString() != "") { 
@__w.Write("\r\n                            <br/>&lt;");
@__w.Write(System.Web.HttpUtility.HtmlEncode(r["email"]));
@__w.Write("&gt;\r\n                        ");
} 

@__w.Write("\r\n                    </span>\r\n                    <br class=\"clear\"/>\r\n                    <table style=\"margin-top: 5px; float: left;\">\r\n                        ");
 // The company, address, telephone and mobile rows follow the same non-empty rules as the
 // requester's contact table.
 if (r["address"].ToString() != "" || r["company"].ToString() != "") { 

@__w.Write("\r\n                            <tr>\r\n                                <td colspan=\"2\" valign=\"top\"> ");
 if (r["company"].ToString() != "") { 

@__w.Write("<b>");
@__w.Write(System.Web.HttpUtility.HtmlEncode(r["company"]));
 if (r["department"].ToString() != "") { 

@__w.Write(" - ");
@__w.Write(System.Web.HttpUtility.HtmlEncode(r["department"]));
} 

@__w.Write("</b><br />");
} 
@__w.Write(System.Web.HttpUtility.HtmlEncode(r["address"]));
@__w.Write("</td>\r\n                            </tr>\r\n                        ");
} 
 if (r["telephone"].ToString() != "") { 

@__w.Write("\r\n                            <tr>\r\n                                <td width=\"16\" valign=\"top\"><img src=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("images/tel2.gif\" width=\"18\" height=\"15\" /></td>\r\n                                <td>");
@__w.Write(System.Web.HttpUtility.HtmlEncode(r["telephone"]));
@__w.Write("</td>\r\n                            </tr>\r\n                        ");
} 
 if (r["mobile"].ToString() != "") { 

@__w.Write("\r\n                            <tr>\r\n                                <td width=\"16\" valign=\"top\"><img src=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("images/mobile-phone.png\" width=\"16\" height=\"16\" /></td>\r\n                                <td>");
@__w.Write(System.Web.HttpUtility.HtmlEncode(r["mobile"]));
@__w.Write("</td>\r\n                            </tr>\r\n                        ");
} 

@__w.Write("\r\n                    </table>\r\n                </div>\r\n            ");
} 

@__w.Write("\r\n        </div>\r\n    </div>\r\n    <br class=\"clear\"/>\r\n    <div style=\"float: left; padding-top: 5px; border-top: 2px solid #cccccc;\">\r\n        ");
 // The requester's tickets are listed only when ticketsFromUser has rows; each links to
 // ticket.aspx by id.
 if (ticketsFromUser.Rows.Count > 0) { 

@__w.Write("\r\n            <ul style=\"float: left; margin-left: 0px; overflow-y: auto; overflow-x: hidden; max-height: 240px; *height: 240px; width: 184px;\">\r\n                ");

                    foreach (DataRow r in ticketsFromUser.Rows)
                    {

@__w.Write("\r\n                    <li style=\"width: 250px; ");
// The current ticket is highlighted with a dark background and white text; the others use grey
// text.
@__w.Write( r["ticketid"].ToString() == ticketdetails.Rows[0]["ticketid"].ToString() ? "background-color: #777777;" : "");
@__w.Write("\" data-id=\"");
@__w.Write(r["ticketid"]);
@__w.Write("\"><a class=\"popup\" rel=\"hdi||");
@__w.Write(r["ticketid"]);
@__w.Write("\" style=\"color: #0084B4;\" href=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("helpdesk/ticket.aspx?tid=");
@__w.Write(r["ticketid"]);
@__w.Write("\"><span style=\"");
// Any state id other than "1" bolds the subject.
@__w.Write( r["ticketstateid"].ToString() != "1" ? "font-weight: bold;" : "");
@__w.Write( r["ticketid"].ToString() == ticketdetails.Rows[0]["ticketid"].ToString() ? "color: #ffffff;" : "color: #555555;");
@__w.Write("\">");
@__w.Write(System.Web.HttpUtility.HtmlEncode(r["subject"]));
@__w.Write("</span></a></li>\r\n                ");

                    }
                
@__w.Write("\r\n            </ul>\r\n        ");
 } 

// Containers for the attachment viewer and the new-note notice follow, then the follow-up menu.
@__w.Write("\r\n    </div>\r\n</div>\r\n\r\n<div id=\"attachmentdisplay\">\r\n    <img alt=\"\" src=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("img/spinner.gif\" width=\"32\" height=\"32\"/>\r\n</div>\r\n<div id=\"noteinfo\" class=\"ui-state-highlight ui-corner-all\" style=\"display: none;\">");
@__w.Write(GARTATRO.Tr.Do("A new note has been added by "));
WriteUTF8ResourceString(@__w, 34460, 428, true);
@__w.Write(GARTATRO.General.PathPrefix());
WriteUTF8ResourceString(@__w, 34888, 270, true);
@__w.Write(GARTATRO.General.PathPrefix());
WriteUTF8ResourceString(@__w, 35158, 382, true);
@__w.Write(GARTATRO.General.PathPrefix());
// The follow-up menu items carry data-length values: 7, 15 and 30 for the day choices, -1 for No
// date, -2 for Custom... and -3 for Remove.
@__w.Write("images/flag_red.png\" alt=\"\" width=\"16\" height=\"16\"/><span>");
@__w.Write(GARTATRO.Tr.Do("Today"));
@__w.Write("</span></li>\r\n        <li style=\"white-space: nowrap; width: 155px; text-align: left;\" class=\"followupedit\" data-length=\"7\"><img align=\"absbottom\" src=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("images/flag_orange.png\" alt=\"\" width=\"16\" height=\"16\"/><span>7 ");
@__w.Write(GARTATRO.Tr.Do("days"));
@__w.Write("</span></li>\r\n        <li style=\"white-space: nowrap; width: 155px; text-align: left;\" class=\"followupedit\" data-length=\"15\"><img align=\"absbottom\" src=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("images/flag_yellow.png\" alt=\"\" width=\"16\" height=\"16\"/><span>15 ");
@__w.Write(GARTATRO.Tr.Do("days"));
@__w.Write("</span></li>\r\n        <li style=\"white-space: nowrap; width: 155px; text-align: left;\" class=\"followupedit\" data-length=\"30\"><img align=\"absbottom\" src=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("images/flag_yellow.png\" alt=\"\" width=\"16\" height=\"16\"/><span>30 ");
@__w.Write(GARTATRO.Tr.Do("days"));
@__w.Write("</span></li>\r\n        <li style=\"white-space: nowrap; width: 155px; text-align: left;\" class=\"followupedit\" data-length=\"-1\"><img align=\"absbottom\" src=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("images/flag_blue.png\" alt=\"\" width=\"16\" height=\"16\"/><span>");
@__w.Write(GARTATRO.Tr.Do("No date"));
@__w.Write("</span></li>\r\n        <li style=\"white-space: nowrap; width: 155px; text-align: left;\" class=\"followupedit\" data-length=\"-2\"><img align=\"absbottom\" src=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("images/flag_purple.png\" alt=\"\" width=\"16\" height=\"16\"/><span>");
@__w.Write(GARTATRO.Tr.Do("Custom..."));
@__w.Write("</span></li>\r\n        <li style=\"white-space: nowrap; width: 155px; text-align: left;\" class=\"followupedit\" data-length=\"-3\"><img align=\"absbottom\" src=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("images/flag_grey.png\" alt=\"\" width=\"16\" height=\"16\"/><span>");
@__w.Write(GARTATRO.Tr.Do("Remove"));
@__w.Write("</span></li>\r\n    </ul>\r\n</div>\r\n\r\n");
 } else {
    
// No ticket row: a red not-found message is written, followed by a search box built from resource
// blocks, the help balloon and the search icon.
@__w.Write("\r\n    \r\n    <p style=\"margin-left: 20px; color: red;\">");
@__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("This ticket does not exist")));
WriteUTF8ResourceString(@__w, 35540, 358, true);
@__w.Write(GARTATRO.Tr.Do("Search"));
@__w.Write("&nbsp;</div><b style=\"float: right; margin-right: 10px;\"><img align=\"absbottom\" class=\"infoImageBalloon\" style=\"cursor: help; margin-right-left: 5px; margin-top: 3px;\" src=\"");
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("images/unknown16.png\" width=\"12\" height=\"12\" rel=\"1");
@__w.Write( System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("search_help")) );
WriteUTF8ResourceString(@__w, 35898, 590, true);
@__w.Write(GARTATRO.General.PathPrefix());
@__w.Write("images/searchicon.png\" alt=\"\"></a>\r\n                        <label id=\"ticketsearcherr\">");
@__w.Write(GARTATRO.Tr.Do("Empty"));
@__w.Write("!</label>\r\n                    </td>\r\n                </tr>\r\n            </table>\r\n        </div>\r\n        </div>\r\n");
 } 
        }
        
        /// <summary>
        ///_BuildControlTree 的 Builder 辅助方法。
        ///Build 方法可将请求中收集的数据
        ///分配至该控件类型的对象。
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(global::ASP.helpdesk_ticket_aspx @__ctrl) {
            // Configures the page before rendering: title, master page, UTF-8 response encoding,
            // view state and event validation both off, then culture setup, the two content
            // templates and one literal newline as the only parsed child.
            @__ctrl.Title = "Ticket - Lansweeper";
            @__ctrl.MasterPageFile = "~/helpdesk/helpdesk.master";
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
    
    #line 12 "D:\lansweeper\website\helpdesk\ticket.aspx"
    this.InitializeCulture();
    
    #line default
    #line hidden


    #line 15 "D:\lansweeper\website\helpdesk\ticket.aspx"
    // The template names link each builder to a placeholder of the master page set above; the head
    // and the body render through separate delegates.
    this.AddContentTemplate("helpdeskhead", new global::System.Web.UI.CompiledTemplateBuilder(this.__BuildControlContent1));
    
    #line default
    #line hidden


    #line 140 "D:\lansweeper\website\helpdesk\ticket.aspx"
    this.AddContentTemplate("helpdeskcontent", new global::System.Web.UI.CompiledTemplateBuilder(this.__BuildControlContent2));
    
    #line default
    #line hidden


    #line 797 "D:\lansweeper\website\helpdesk\ticket.aspx"
// The page is used through IParserAccessor so the trailing newline can be added as a parsed
// literal child.
global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));

    
    #line default
    #line hidden

   @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n"));

    #line 797 "D:\lansweeper\website\helpdesk\ticket.aspx"
    
    #line default
    #line hidden
        }
        
        /// <summary>
        /// The order matters. The string resource pointer is set before the control tree is built
        /// and rendered, because the render delegates write resource slices through
        /// WriteUTF8ResourceString. The static file dependencies are attached last.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
     base.SetStringResourcePointer(@__stringResource, 0);
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(@__fileDependencies);
        }
        
        /// <summary>
        ///获取对象的当前类型的哈希码。
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Returns a fixed value, so every instance of this page type reports the same hash.
            return 277828565;
        }
        
        /// <summary>
        ///处理对指定的 Web 请求的 HTTP 处理程序中的基础处理。
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            // Request handling is left entirely to the base page, which runs initialization and
            // the render delegates.
            base.ProcessRequest(context);
        }
    }
}
