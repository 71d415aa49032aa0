/*
 * Renders a news widget. It writes cache headers and calls CheckWebsiteAccess, then emits a form
 * holding the widget markup and a script that fetches a feed as JSON and lists its items in the
 * topmost page. The constructor fills three static fields on the first construction of the type.
 * FrameworkInitialize then gives each instance the string resource and file dependencies and
 * builds the control tree. Rendering runs through nested delegates: the page delegate writes
 * headers and renders its only child, the form, and the form's delegate writes the widget markup.
 * Element IDs and selectors are suffixed with TabControlID so that several widget instances can
 * share one page.
 */
#pragma warning disable 1591

namespace ASP {
    #line 1 "D:\website\Widgets\Lansweepernews.aspx"
    
    #line default
    #line hidden
    using System.Web.Security;
    
    #line 1 "D:\website\Widgets\Lansweepernews.aspx"
    using System.Web;
    
    #line default
    #line hidden
    using System.Web.UI;
    
    #line 1 "D:\website\Widgets\Lansweepernews.aspx"
    using System.Web.UI.HtmlControls;
    
    #line default
    #line hidden
    using System.Web.UI.WebControls;
    
    #line 1 "D:\website\Widgets\Lansweepernews.aspx"
    using System.Web.UI.WebControls.WebParts;
    
    #line default
    #line hidden
    
    #line 3 "D:\website\Widgets\Lansweepernews.aspx"
    
    #line default
    #line hidden
    
    #line 4 "D:\website\Widgets\Lansweepernews.aspx"
    
    #line default
    #line hidden
    
    
    /// <summary>
    /// Inherits Controls_lansweepernews, whose class chain supplies TabControlID, MyUrl, MyCount
    /// and the WidgetForm field that this class reads and assigns.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class widgets_lansweepernews_aspx : global::Controls_lansweepernews, System.Web.IHttpHandler {
        
        /// <summary>
        /// Static, so it is shared by every instance. It becomes true after the first constructor
        /// run, and later constructors then skip the loading block.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the string resource read by the first instance. FrameworkInitialize points each
        /// instance at it, so WriteUTF8ResourceString can copy blocks of markup from it by offset
        /// and length.
        /// </summary>
        private static object @__stringResource;
        
        /// <summary>
        /// Wrapped list of the .aspx and code-behind paths. Every instance registers it in
        /// FrameworkInitialize so the framework tracks those files.
        /// </summary>
        private static object @__fileDependencies;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public widgets_lansweepernews_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/Widgets/Lansweepernews.aspx";
            // Only a construction that finds the flag unset loads the shared resource and
            // dependency list. Later instances reuse the static fields as they are.
            if ((ASP.widgets_lansweepernews_aspx.@__initialized == false)) {
                ASP.widgets_lansweepernews_aspx.@__stringResource = this.ReadStringResource();
                dependencies = new string[2];
                dependencies[0] = "~/Widgets/Lansweepernews.aspx";
                dependencies[1] = "~/Widgets/lansweepernews.aspx.cs";
                ASP.widgets_lansweepernews_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.widgets_lansweepernews_aspx.@__initialized = true;
            }
            // Set on every instance, outside the one-time block, because the timeout belongs to
            // the current request rather than to the type.
            this.Server.ScriptTimeout = 30000000;
        }

        /// <summary>
        /// Creates the form and stores it in WidgetForm so the code-behind can reach it. It gives
        /// the form no child controls and makes it render through __RenderWidgetForm.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlForm @__BuildControlWidgetForm() {
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();

#line 51 "D:\website\Widgets\Lansweepernews.aspx"
            this.WidgetForm = @__ctrl;
            
#line default
#line hidden
            @__ctrl.ID = "WidgetForm";
            // Target makes the rendered form submit into the window or frame named frmwidget.
            @__ctrl.Target = "frmwidget";
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderWidgetForm));
            return @__ctrl;
        }

        /// <summary>
        /// Writes the widget body in order: an empty div named RSSfeed plus TabControlID, a row of
        /// icon links, and then a script. The script's query uses MyUrl and MyCount, and its
        /// callbacks fill that div or report an error. For example, with TabControlID 12 the div is
        /// RSSfeed12, and the script's error handlers target #RSSfeed12.
        /// </summary>
        private void @__RenderWidgetForm(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            
#line 51 "D:\website\Widgets\Lansweepernews.aspx"

            @__w.Write("\r\n<div class=\"dragbox-content\">\r\n    <div id=\"RSSfeed");

#line default
#line hidden
            
#line 53 "D:\website\Widgets\Lansweepernews.aspx"
            // The same suffix is written again in the script's selectors below. The two must
            // match, or the error messages will not reach this div.
            @__w.Write(this.TabControlID);

#line default
#line hidden
            
#line 51 "D:\website\Widgets\Lansweepernews.aspx"
            @__w.Write("\">\r\n    </div>\r\n    <table border=\"0\" cellspacing=\"2\" cellpadding=\"4\">\r\n  <tr>    " +
                    "<td width=\"4\">&nbsp;</td>\r\n    <td><a href=\"http://www.vendor.example\"" +
                    " target=\"_blank\" title=\"");

#line default
#line hidden
            
#line 58 "D:\website\Widgets\Lansweepernews.aspx"
            // Translated link titles sit inside a quoted attribute, so they are HTML-encoded to
            // keep quotes or ampersands from breaking the markup.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Lansweeper Homepage")));

#line default
#line hidden
            
#line 51 "D:\website\Widgets\Lansweepernews.aspx"
            @__w.Write("\"><img src=\"");

#line default
#line hidden
            
#line 58 "D:\website\Widgets\Lansweepernews.aspx"
            // Each icon's src is the PathPrefix result followed by a path under images/.
            @__w.Write(GARTATRO.General.PathPrefix());

#line default
#line hidden
            
#line 51 "D:\website\Widgets\Lansweepernews.aspx"
            @__w.Write("images/homepage.gif\" width=\"16\" height=\"16\" border=\"0\" /></a></td>\r\n    <td><a hr" +
                    "ef=\"http://www.vendor.example/download.aspx\" target=\"_blank\" title=\"");

#line default
#line hidden
            
#line 59 "D:\website\Widgets\Lansweepernews.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Lansweeper Download")));

#line default
#line hidden
            
#line 51 "D:\website\Widgets\Lansweepernews.aspx"
            @__w.Write("\"><img src=\"");

#line default
#line hidden
            
#line 59 "D:\website\Widgets\Lansweepernews.aspx"
            @__w.Write(GARTATRO.General.PathPrefix());

#line default
#line hidden
            
#line 51 "D:\website\Widgets\Lansweepernews.aspx"
            @__w.Write("images/Download-icon.png\" width=\"16\" height=\"16\" border=\"0\" /></a></td>\r\n " +
                    "   <td><a href=\"https://social.example/vendor.page\"" +
                    " target=\"_blank\" title=\"");

#line default
#line hidden
            
#line 60 "D:\website\Widgets\Lansweepernews.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Visit Lansweeper on Facebook")));

#line default
#line hidden
            
#line 51 "D:\website\Widgets\Lansweepernews.aspx"
            @__w.Write("\"><img src=\"");

#line default
#line hidden
            
#line 60 "D:\website\Widgets\Lansweepernews.aspx"
            @__w.Write(GARTATRO.General.PathPrefix());

#line default
#line hidden
            
#line 51 "D:\website\Widgets\Lansweepernews.aspx"
            @__w.Write("images/facebook.png\" width=\"16\" height=\"16\" border=\"0\" /></a></td>\r\n    <td><" +
                    "a href=\"https://microblog.example/vendor\" target=\"_blank\" title=\"");

#line default
#line hidden
            
#line 61 "D:\website\Widgets\Lansweepernews.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Follow Lansweeper on Twitter")));

#line default
#line hidden
            
#line 51 "D:\website\Widgets\Lansweepernews.aspx"
            @__w.Write("\"><img src=\"");

#line default
#line hidden
            
#line 61 "D:\website\Widgets\Lansweepernews.aspx"
            @__w.Write(GARTATRO.General.PathPrefix());

#line default
#line hidden
            
#line 51 "D:\website\Widgets\Lansweepernews.aspx"
            // Writes a block of the stored string resource, chosen by offset 30714 and length 695,
            // which continues the markup started above. The offset and length must match the
            // resource loaded in the constructor.
            this.WriteUTF8ResourceString(@__w, 30714, 695, true);
            
#line 61 "D:\website\Widgets\Lansweepernews.aspx"
            // MyUrl is HTML-encoded before it goes into the script's query text. A limit clause
            // using MyCount follows it, and the %20 sequences are URL-encoded spaces.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(MyUrl));

#line default
#line hidden
            
#line 51 "D:\website\Widgets\Lansweepernews.aspx"
            @__w.Write("\'%20limit%20");

#line default
#line hidden
            
#line 61 "D:\website\Widgets\Lansweepernews.aspx"
            // Here MyCount sets the query's limit. Further down it is written unencoded and
            // becomes a numeric literal in the script.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(MyCount));

#line default
#line hidden
            
#line 51 "D:\website\Widgets\Lansweepernews.aspx"
            // The script requests the query with $.getJSON and first checks that
            // data.query.results exists. If it does not, a red error message is appended to the
            // RSSfeed div.
            @__w.Write("&format=json&env=store%3A%2F%2Fdatatables.org%2Falltableswithkeys\";\r\n      $.ge" +
                    "tJSON(gurl, function(data) {\r\n          if (!data.query || !data.query.res" +
                    "ults) {\r\n              $(\"#RSSfeed");

#line default
#line hidden
            
#line 64 "D:\website\Widgets\Lansweepernews.aspx"
            @__w.Write(this.TabControlID);

#line default
#line hidden
            
#line 51 "D:\website\Widgets\Lansweepernews.aspx"
            @__w.Write("\").append(\'<span style=\"color:Red;\">");

#line default
#line hidden
            
#line 64 "D:\website\Widgets\Lansweepernews.aspx"
            // Written straight into a JavaScript string literal, so the text lands in the page
            // exactly as Tr.Do returns it.
            @__w.Write(GARTATRO.Tr.Do("There was an error loading this feed", true));

#line default
#line hidden
            
#line 51 "D:\website\Widgets\Lansweepernews.aspx"
            // A second check covers results that lack rss.channel. In that case the div's content
            // is replaced, not appended, with the same message.
            @__w.Write(".</span>\');\r\n          } else {\r\n              var feeds = data.query.results.rs" +
                    "s.channel;\r\n              if (!feeds) {\r\n                  $(\"#RSSfeed");

#line default
#line hidden
            
#line 67 "D:\website\Widgets\Lansweepernews.aspx"
            @__w.Write(this.TabControlID);

#line default
#line hidden
            
#line 51 "D:\website\Widgets\Lansweepernews.aspx"
            @__w.Write("\").html(\'");

#line default
#line hidden
            
#line 67 "D:\website\Widgets\Lansweepernews.aspx"
            @__w.Write(GARTATRO.Tr.Do("There was an error loading this feed", true));

#line default
#line hidden
            
#line 51 "D:\website\Widgets\Lansweepernews.aspx"
            // cnt starts as the number of items received and is capped at MyCount. With 25 items
            // and MyCount 10, cnt becomes 10; with 4 items it stays 4.
            @__w.Write(".\');\r\n              } else {\r\n                  var cnt = feeds.item.length;\r" +
                    "\n                  if (cnt > ");

#line default
#line hidden
            
#line 70 "D:\website\Widgets\Lansweepernews.aspx"
            @__w.Write(MyCount);

#line default
#line hidden
            
#line 51 "D:\website\Widgets\Lansweepernews.aspx"
            @__w.Write(") {\r\n                      cnt = ");

#line default
#line hidden
            
#line 71 "D:\website\Widgets\Lansweepernews.aspx"
            @__w.Write(MyCount);

#line default
#line hidden
            
#line 51 "D:\website\Widgets\Lansweepernews.aspx"
            @__w.Write(";\r\n                  }\r\n                  $(\'#WTitle");

#line default
#line hidden
            
#line 73 "D:\website\Widgets\Lansweepernews.aspx"
            // The title element WTitle plus TabControlID is looked up in window.top.document, so
            // its text changes in the topmost page's document, not in this page's own document.
            @__w.Write(this.TabControlID);

#line default
#line hidden
            
#line 51 "D:\website\Widgets\Lansweepernews.aspx"
            @__w.Write("\', window.top.document).text(\" \" + \"");

#line default
#line hidden
            
#line 73 "D:\website\Widgets\Lansweepernews.aspx"
            @__w.Write(GARTATRO.Tr.Do("Lansweeper latest news", true));

#line default
#line hidden
            
#line 51 "D:\website\Widgets\Lansweepernews.aspx"
            // Two more stored blocks, with PathPrefix written between them, continue the script up
            // to the selector whose ID suffix is written next.
            this.WriteUTF8ResourceString(@__w, 31409, 726, true);
            
#line 75 "D:\website\Widgets\Lansweepernews.aspx"
            @__w.Write(GARTATRO.General.PathPrefix());

#line default
#line hidden
            
#line 51 "D:\website\Widgets\Lansweepernews.aspx"
            this.WriteUTF8ResourceString(@__w, 32135, 355, true);
            
#line 87 "D:\website\Widgets\Lansweepernews.aspx"
            // The element whose ID ends in TabControlID is looked up in window.top.document and
            // receives the built html.
            @__w.Write(this.TabControlID);

#line default
#line hidden
            
#line 51 "D:\website\Widgets\Lansweepernews.aspx"
            @__w.Write("\", window.top.document).append(html);\r\n              }\r\n          }\r\n      " +
                    "});\r\n\r\n        \r\n  </script>  \r\n");
        }

        /// <summary>
        /// Sets UTF-8 responses, turns off view state and event validation, and applies culture. It
        /// then adds the form as the page's only parsed child and routes page rendering to
        /// __Render__control1, which expects the form at child index 0.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(ASP.widgets_lansweepernews_aspx @__ctrl) {
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl1;
            @__ctrl1 = this.@__BuildControlWidgetForm();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }

        /// <summary>
        /// Runs when the page renders. It sets cache headers, then calls CheckWebsiteAccess, and
        /// only after that renders child 0 (the form added in __BuildControlTree), followed by a
        /// line break.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {

#line 31 "D:\website\Widgets\Lansweepernews.aspx"
            this.Response.CacheControl = "no-cache";
            
#line default
#line hidden
            
#line 32 "D:\website\Widgets\Lansweepernews.aspx"
            this.Response.AddHeader("Pragma", "no-cache");
            
#line default
#line hidden
            
#line 33 "D:\website\Widgets\Lansweepernews.aspx"
            // Expires is counted in minutes, so the response is marked to expire an hour ahead,
            // alongside the no-cache headers above.
            this.Response.Expires = 3600;
            
#line default
#line hidden

#line 49 "D:\website\Widgets\Lansweepernews.aspx"
            
            // The access check runs before any widget markup is written, so its effect on the
            // response comes ahead of the form's output.
            GARTATRO.General.CheckWebsiteAccess();
            
#line default
#line hidden
            parameterContainer.Controls[0].RenderControl(@__w);
            @__w.Write("\r\n");
        }

        /// <summary>
        /// Order matters here. The resource pointer is set before the tree is built, because the
        /// render delegates read blocks from it, and the file dependencies are registered
        /// afterwards.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(ASP.widgets_lansweepernews_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.widgets_lansweepernews_aspx.@__fileDependencies);
            // Turns on validation of request values, which takes effect when the form, query
            // string or cookies are first read.
            this.Request.ValidateInput();
        }

        /// <summary>
        /// Returns a fixed number for this page type rather than computing one at run time.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -158490037;
        }

        /// <summary>
        /// Passes straight to the base handler, which runs the page life cycle that ends in the
        /// render delegates above.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}

#pragma warning restore 1591
