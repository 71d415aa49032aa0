/*
 * Renders a web note widget: a yellow multiline text box inside a form, plus a script that titles
 * the widget in the topmost page and saves the note after typing pauses. __BuildControlTree adds
 * the form as the page's only child, and __BuildControlWidgetForm adds the text box as the form's
 * only child. Each level has a render delegate that writes its surrounding markup and renders
 * child 0, so the nesting is page, then form, then text box. TabControlID suffixes the element
 * IDs, timer variable and save function, keeping several notes on one page apart.
 */
#pragma warning disable 1591

namespace ASP {
    #line 1 "D:\website\Widgets\note.aspx"
    
    #line default
    #line hidden
    using System.Web.Security;
    
    #line 1 "D:\website\Widgets\note.aspx"
    using System.Web;
    
    #line default
    #line hidden
    using System.Web.UI;
    
    #line 1 "D:\website\Widgets\note.aspx"
    using System.Web.UI.HtmlControls;
    
    #line default
    #line hidden
    using System.Web.UI.WebControls;
    
    #line 1 "D:\website\Widgets\note.aspx"
    using System.Web.UI.WebControls.WebParts;
    
    #line default
    #line hidden
    
    #line 3 "D:\website\Widgets\note.aspx"
    
    #line default
    #line hidden
    
    
    /// <summary>
    /// Base class Controls_note supplies TabControlID and the txtnote and WidgetForm fields that
    /// the builders below assign.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class widgets_note_aspx : global::Controls_note, System.Web.IHttpHandler {
        
        private static bool @__initialized;
        
        private static object @__stringResource;
        
        private static object @__fileDependencies;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public widgets_note_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/Widgets/note.aspx";
            // The first instance reads the shared string resource and wraps the .aspx and
            // code-behind paths. Later instances reuse both.
            if ((ASP.widgets_note_aspx.@__initialized == false)) {
                ASP.widgets_note_aspx.@__stringResource = this.ReadStringResource();
                dependencies = new string[2];
                dependencies[0] = "~/Widgets/note.aspx";
                dependencies[1] = "~/Widgets/note.aspx.cs";
                ASP.widgets_note_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.widgets_note_aspx.@__initialized = true;
            }
            this.Server.ScriptTimeout = 30000000;
        }

        /// <summary>
        /// Builds the note box. It applies the page skin, sets multiline mode, adds the spellcheck
        /// and ows attributes, and sets an inline style that fills the container with a borderless
        /// yellow area.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.TextBox @__BuildControltxtnote() {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.TextBox();

#line 62 "D:\website\Widgets\note.aspx"
            this.txtnote = @__ctrl;
            
#line default
#line hidden
            // The skin is applied before the explicit settings that follow, so those settings
            // replace any value the skin gives the same properties.
            @__ctrl.ApplyStyleSheetSkin(((System.Web.UI.Page)(this)));
            @__ctrl.TextMode = System.Web.UI.WebControls.TextBoxMode.MultiLine;
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("spellcheck", "false");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("ows", "5");
            @__ctrl.ID = "txtnote";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "resize: none;width: 100%; height: 100%; background-color: #FFFFCC; border: none;");
            return @__ctrl;
        }

        /// <summary>
        /// Creates the form, records it in WidgetForm, adds the text box as its first child and
        /// routes its rendering to __RenderWidgetForm. That delegate depends on the text box being
        /// Controls[0].
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlForm @__BuildControlWidgetForm() {
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();

#line 60 "D:\website\Widgets\note.aspx"
            this.WidgetForm = @__ctrl;
            
#line default
#line hidden
            @__ctrl.ID = "WidgetForm";
            // The form submits into the window or frame named frmwidget.
            @__ctrl.Target = "frmwidget";

#line 60 "D:\website\Widgets\note.aspx"
            
            global::System.Web.UI.WebControls.TextBox @__ctrl1;
            @__ctrl1 = this.@__BuildControltxtnote();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            
#line default
#line hidden
            
            
#line 60 "D:\website\Widgets\note.aspx"

                @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderWidgetForm));
                return @__ctrl;
        }

        /// <summary>
        /// Writes the outer widget div and the note div, both with IDs suffixed by TabControlID,
        /// renders the text box inside them, then closes both. With TabControlID 3 the IDs are
        /// widget3 and note3, which the page-level style and script address as #note3.
        /// </summary>
        private void @__RenderWidgetForm(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            
#line 60 "D:\website\Widgets\note.aspx"

            @__w.Write("\r\n\r\n\r\n\r\n<div class=\"dragbox-content\" id=\"widget");

#line default
#line hidden
            
#line 66 "D:\website\Widgets\note.aspx"
            @__w.Write(this.TabControlID);

#line default
#line hidden
            
#line 60 "D:\website\Widgets\note.aspx"
            @__w.Write("\" style=\"background-color: #FFFFCC;\">\r\n  \r\n    <div id=\"note");

#line default
#line hidden
            
#line 68 "D:\website\Widgets\note.aspx"
            @__w.Write(this.TabControlID);

#line default
#line hidden
            
#line 60 "D:\website\Widgets\note.aspx"
            // The note div starts 200 pixels tall, the same figure passed first to
            // TextAreaExpander in the page script.
            @__w.Write("\" class=\"note\" style=\"height: 200px;\">\r\n   \r\n    \r\n    \r\n    ");

#line default
#line hidden
            
#line 75 "D:\website\Widgets\note.aspx"
    // Here parameterContainer is the form, so child 0 is the text box added in
    // __BuildControlWidgetForm.
    parameterContainer.Controls[0].RenderControl(@__w); 

#line default
#line hidden
            
#line 60 "D:\website\Widgets\note.aspx"
            @__w.Write("\r\n    </div>\r\n</div>\r\n\r\n\r\n\r\n\r\n\r\n");
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(ASP.widgets_note_aspx @__ctrl) {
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
        /// Page-level render. It writes cache headers, then a style block and a script keyed by
        /// TabControlID, then a stored block of script from the string resource, and finally the
        /// form.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {

#line 27 "D:\website\Widgets\note.aspx"
            this.Response.CacheControl = "no-cache";
            
#line default
#line hidden
            
#line 28 "D:\website\Widgets\note.aspx"
            this.Response.AddHeader("Pragma", "no-cache");
            
#line default
#line hidden
            
#line 29 "D:\website\Widgets\note.aspx"
            // An Expires of -1 marks the response as already expired.
            this.Response.Expires = -1;
            
#line default
#line hidden
            @__w.Write("\r\n<style type=\"text/css\">\r\n    #note");

#line default
#line hidden
            
#line 80 "D:\website\Widgets\note.aspx"
            @__w.Write(this.TabControlID);

#line default
#line hidden
            // The style block gives the note's text area its own vertical scrollbar when its
            // content overflows.
            @__w.Write(" textarea \r\n    {\r\n        overflow-y: auto;   \r\n    }\r\n</style>\r\n<script " +
                    "type=\"text/javascript\">\r\n     $(document).ready(function () {\r\n        $(\'#W" +
                    "Title");

#line default
#line hidden
            
#line 86 "D:\website\Widgets\note.aspx"
            @__w.Write(this.TabControlID);

#line default
#line hidden
            @__w.Write("\', window.top.document).text(\"");

#line default
#line hidden
            
#line 86 "D:\website\Widgets\note.aspx"
            // The title is HTML-encoded and placed in a double-quoted JavaScript string. Once the
            // document is ready, it becomes the text of WTitle plus TabControlID in
            // window.top.document.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Web note", true)));

#line default
#line hidden
            @__w.Write("\");\r\n    });\r\n    //Auto expand textarea\r\n    $(\"#note");

#line default
#line hidden
            
#line 88 "D:\website\Widgets\note.aspx"
            @__w.Write(this.TabControlID);

#line default
#line hidden
            @__w.Write(" textarea\").TextAreaExpander(200, 9999);\r\n\r\n    //Onchange OR On keyup with t" +
                    "imeout (zoals in lansweeper search)!!!\r\n    var timer");

#line default
#line hidden
            
#line 91 "D:\website\Widgets\note.aspx"
            @__w.Write(this.TabControlID);

#line default
#line hidden
            // Removing any earlier keyup handler for this exact selector before adding the new one
            // keeps handlers from stacking when the widget is rendered again into the same
            // document.
            @__w.Write(";\r\n    $(document).off(\"keyup\", \"#note");

#line default
#line hidden
            
#line 92 "D:\website\Widgets\note.aspx"
            @__w.Write(this.TabControlID);

#line default
#line hidden
            @__w.Write(" textarea\");\r\n    $(document).on(\"keyup\", \"#note");

#line default
#line hidden
            
#line 93 "D:\website\Widgets\note.aspx"
            @__w.Write(this.TabControlID);

#line default
#line hidden
            // Each keyup cancels the pending timer and starts a new 750 ms one, so the save runs
            // only after a pause. Keys at 0, 300 and 600 ms lead to a single save at 1350 ms.
            @__w.Write(" textarea\", function (event) {\r\n        clearTimeout(timer");

#line default
#line hidden
            
#line 94 "D:\website\Widgets\note.aspx"
            @__w.Write(this.TabControlID);

#line default
#line hidden
            @__w.Write(");\r\n        timer");

#line default
#line hidden
            
#line 95 "D:\website\Widgets\note.aspx"
            @__w.Write(this.TabControlID);

#line default
#line hidden
            @__w.Write(" = setTimeout(SaveNote");

#line default
#line hidden
            
#line 95 "D:\website\Widgets\note.aspx"
            @__w.Write(this.TabControlID);

#line default
#line hidden
            // The save function's name carries the TabControlID suffix, matching the name passed
            // to setTimeout above.
            @__w.Write(", 750);\r\n    });\r\n\r\n\r\n    function SaveNote");

#line default
#line hidden
            
#line 98 "D:\website\Widgets\note.aspx"
            @__w.Write(this.TabControlID);

#line default
#line hidden
            @__w.Write("() {//TODO: ERROR handling !!!\r\n        \r\n        var form = $(\"#note");

#line default
#line hidden
            
#line 101 "D:\website\Widgets\note.aspx"
            @__w.Write(this.TabControlID);

#line default
#line hidden
            // Copies a stored block of script from the string resource, at offset 35554 with
            // length 312, continuing the save function begun above.
            this.WriteUTF8ResourceString(@__w, 35554, 312, true);
            
#line 112 "D:\website\Widgets\note.aspx"
    // Here parameterContainer is the page, so child 0 is the form, which renders the note div and
    // text box after the script.
    parameterContainer.Controls[0].RenderControl(@__w);

#line default
#line hidden
            @__w.Write("\r\n");
        }

        /// <summary>
        /// Sets the resource pointer before building the tree, because the render delegates write
        /// blocks from it, and then registers the two file dependencies.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(ASP.widgets_note_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.widgets_note_aspx.@__fileDependencies);
        }

        /// <summary>
        /// Returns a fixed value for this page type without computing one at run time.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 693285463;
        }

        /// <summary>
        /// Runs the standard page life cycle, which ends in the render delegates above.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}

#pragma warning restore 1591
