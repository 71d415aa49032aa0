/*
 * Builds and renders the helpdesk start page inside the helpdesk master page, with two layouts
 * chosen by whether the current user is an agent. The head template writes CSS and JavaScript:
 * non-agents get layout rules sized by the knowledgebase state, and agents get chart and widget
 * scripts that call WidgetHandler.ashx and usersettings.aspx. The content template writes one of
 * two bodies. Non-agents get news, ticket links, ticket-type counts and the latest knowledgebase
 * articles. Agents get a control tree with a template picker, a widget list and an empty widget
 * container. Fixed markup comes by offset and length from a shared string resource, which the
 * constructor loads once and FrameworkInitialize attaches before the tree is built.
 */
namespace ASP {
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using System.Linq;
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
    using System.Web.UI.WebControls.Expressions;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using GARTATRO;
    
    
    /// <summary>
    /// Page handler for ~/helpdesk/Default.aspx. It adds only control building and rendering, and
    /// reads tabID, kbenabled, mytickets, clienttickettypes, lastkb, NumberOfWidgets and Loadertext
    /// from its base class helpdesk_Default.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class helpdesk_default_aspx : helpdesk_Default, System.Web.IHttpHandler {
        
        /// <summary>
        /// Set after the first constructor fills the two static fields below, so later page
        /// instances skip reading the resource and building the dependency list again.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Handle to the page's string resource. WriteUTF8ResourceString slices it by offset and
        /// length, so it must be attached in FrameworkInitialize before anything renders.
        /// </summary>
        private static object @__stringResource;
        
        /// <summary>
        /// Wrapped list of the six files whose change makes this page stale; FrameworkInitialize
        /// adds it to every instance.
        /// </summary>
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public helpdesk_default_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/helpdesk/Default.aspx";
            if ((global::ASP.helpdesk_default_aspx.@__initialized == false)) {
                global::ASP.helpdesk_default_aspx.@__stringResource = this.ReadStringResource();
                // Six entries: the page, the helpdesk and main master pages with their code files,
                // and the page's own code file.
                dependencies = new string[6];
                dependencies[0] = "~/helpdesk/Default.aspx";
                dependencies[1] = "~/helpdesk/helpdesk.master";
                dependencies[2] = "~/helpdesk/helpdesk.master.cs";
                dependencies[3] = "~/main.master";
                dependencies[4] = "~/main.master.cs";
                dependencies[5] = "~/helpdesk/default.aspx.cs";
                global::ASP.helpdesk_default_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.helpdesk_default_aspx.@__initialized = true;
            }
            // ScriptTimeout is in seconds and is set on every instance, outside the one-time
            // block.
            this.Server.ScriptTimeout = 30000000;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent1(System.Web.UI.Control @__ctrl) {
            // The head template has no child controls; its whole output comes from
            // __RenderContent1 when the placeholder renders.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent1));
        }
        
        /// <summary>
        /// Writes the helpdeskhead placeholder: a favicon and translated title for everyone, then
        /// one of two style and script sets chosen by whether the current user is an agent.
        /// </summary>
        private void @__RenderContent1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n    <link rel=\"shortcut icon\" href=\"");
            @__w.Write(this.ResolveUrl("~/images/widget.png"));
            @__w.Write("\" type=\"image/png\" />\r\n    <title>");
            @__w.Write(GARTATRO.Tr.Do("Dashboard"));
            @__w.Write("</title>\r\n    ");
// Non-agent branch: layout CSS taken from resource slices, with a few values decided here. The
// slices are contiguous, each starting where the previous one ended, e.g. 0+594=594,
// 594+2839=3433, 3433+1410=4843.
if (!GARTATRO.User.Current().IsAgent()) {
            this.WriteUTF8ResourceString(@__w, 0, 594, true);
// Application["hdlook"] must be a DataTable with at least one row whose customheader column holds
// a bool, or the cast or Rows[0] throws. True pushes content down 120px, false 100px.
if (((bool)(((System.Data.DataTable)(this.Application["hdlook"])).Rows[0]["customheader"]))) {
            @__w.Write("\r\n                    margin-top: 120px;\r\n\t\t\t    ");
} else {
            @__w.Write("\r\n                    margin-top: 100px;\r\n                ");
}
            this.WriteUTF8ResourceString(@__w, 594, 2839, true);
// Tests the same condition as the knowledgebase box in __RenderContent2. With a knowledgebase and
// at least one category, the boxes narrow to 300px here and 270px below; otherwise they are 473px
// and 420px. Because && short-circuits, Session["kbcategories"] is read only when kbenabled is
// true, and it must then hold a Dictionary<int, bool>.
if (this.kbenabled && (((System.Collections.Generic.Dictionary<int, bool>)(this.Session["kbcategories"])).Count > 0)) {
            @__w.Write("\r\n                    width: 300px;\r\n                ");
} else {
            @__w.Write("\r\n                     width: 473px;      \r\n                ");
}
            this.WriteUTF8ResourceString(@__w, 3433, 1410, true);
if (this.kbenabled && (((System.Collections.Generic.Dictionary<int, bool>)(this.Session["kbcategories"])).Count > 0)) {
            @__w.Write("\r\n                    width: 270px;\r\n                ");
} else {
            @__w.Write("\r\n                     width: 420px;      \r\n                ");
}
            this.WriteUTF8ResourceString(@__w, 4843, 1940, true);
            @__w.Write(GARTATRO.Tr.Do("Too short", true));
            this.WriteUTF8ResourceString(@__w, 6783, 309, true);
            // The application path prefix is written between fixed slices, so URLs inside the
            // script resolve under the same root as the rest of the page.
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 7092, 283, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 7375, 264, true);
}
            else
            {
            // Agent branch: chart, table-sorting and widget scripts. Each URL carries the encoded
            // web version as a query string, so the URL changes whenever the version does and
            // browsers fetch the new file instead of a cached one.
            @__w.Write("\r\n        <link rel=\"stylesheet\" type=\"text/css\" href=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("css/jquery.jqplot.min.css?");
            @__w.Write(HttpUtility.HtmlEncode(GARTATRO.General.GetWebversion()));
            @__w.Write("\" />\r\n        <script src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("js/jquery.textarea-expander.js?");
            @__w.Write(HttpUtility.HtmlEncode(GARTATRO.General.GetWebversion()));
            // The excanvas script sits inside an IE conditional comment, so only Internet Explorer
            // below version 9 loads it.
            @__w.Write("\" type=\"text/javascript\"></script> \r\n        <!--[if lt IE 9]><script language=\"javascript\" type=\"text/javascript\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("js/excanvas.js\"></script><![endif]-->\r\n        <script type=\"text/javascript\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("js/jquery.jqplot.min.js?");
            @__w.Write(HttpUtility.HtmlEncode(GARTATRO.General.GetWebversion()));
            @__w.Write("\"></script>\r\n        <script type=\"text/javascript\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("js/jqplot.pieRenderer.min.js?");
            @__w.Write(HttpUtility.HtmlEncode(GARTATRO.General.GetWebversion()));
            @__w.Write("\"></script>\r\n        <script type=\"text/javascript\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("js/jqplot.barRenderer.min.js?");
            @__w.Write(HttpUtility.HtmlEncode(GARTATRO.General.GetWebversion()));
            @__w.Write("\"></script>\r\n        <script type=\"text/javascript\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("js/jqplot.categoryAxisRenderer.min.js?");
            @__w.Write(HttpUtility.HtmlEncode(GARTATRO.General.GetWebversion()));
            @__w.Write("\"></script>\r\n        <script type=\"text/javascript\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("js/jqplot.pointLabels.min.js?");
            @__w.Write(HttpUtility.HtmlEncode(GARTATRO.General.GetWebversion()));
            @__w.Write("\"></script>\r\n        <script type=\"text/javascript\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("js/jqplot.canvasAxisTickRenderer.min.js?");
            @__w.Write(HttpUtility.HtmlEncode(GARTATRO.General.GetWebversion()));
            @__w.Write("\"></script>\r\n        <script type=\"text/javascript\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("js/jqplot.canvasTextRenderer.min.js?");
            @__w.Write(HttpUtility.HtmlEncode(GARTATRO.General.GetWebversion()));
            @__w.Write("\"></script>\r\n        <script type=\"text/javascript\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("js/sorttable.js?");
            @__w.Write(HttpUtility.HtmlEncode(GARTATRO.General.GetWebversion()));
            @__w.Write("\"></script>\r\n        <script type=\"text/javascript\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("js/jqplot.highlighter.js?");
            @__w.Write(HttpUtility.HtmlEncode(GARTATRO.General.GetWebversion()));
            @__w.Write("\"></script>\r\n        <script type=\"text/javascript\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("js/xml2json.js?");
            @__w.Write(HttpUtility.HtmlEncode(GARTATRO.General.GetWebversion()));
            @__w.Write("\"></script>\r\n        <script type=\"text/javascript\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("js/ConfigTable.js.aspx?");
            @__w.Write(HttpUtility.HtmlEncode(GARTATRO.General.GetWebversion()));
            @__w.Write("\"></script>\r\n        <script type=\"text/javascript\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("js/JSON2.js?");
            @__w.Write(GARTATRO.General.GetWebversion());
            // Closes the last script tag and opens the inline page script; the slices continue the
            // chain 7639+489=8128 and 8128+263=8391.
            this.WriteUTF8ResourceString(@__w, 7639, 489, true);
            // NumberOfWidgets, and later tabID and Loadertext, are written straight into the
            // script text, so their string form lands inside JavaScript at those positions.
            @__w.Write(NumberOfWidgets);
            this.WriteUTF8ResourceString(@__w, 8128, 263, true);
// With save=1 in the query string, the script fires a click on #addc when it runs.
if ((this.Request.QueryString["save"] == "1")) {
            @__w.Write("$('#addc').trigger('click');");
}
            // Change handler for the template radio list, whose CssClass "templatelist" is set in
            // __BuildControltemplate. The selected Value (1 to 8) is posted with the current
            // tabID, and then window.togglehead is set and window.location is assigned a URL
            // starting with the prefix.
            @__w.Write("\r\n                $(\".templatelist input\").on(\"change\", function(event) {\r\n                    event.preventDefault();\r\n                    $.post(\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("usersettings.aspx?action=savetemplate&tabID=");
            @__w.Write(tabID);
            @__w.Write("&template=\"+$(this).val(), \"\", function(data) {\r\n\r\n                        window.togglehead = true;\r\n                        window.location =\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 8391, 1655, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            // Widget columns are loaded from WidgetHandler.ashx with MethodName GetWidgets, the
            // element's id, its xml:lang attribute as the column, and the current tabID.
            @__w.Write("WidgetHandler.ashx', { MethodName: 'GetWidgets', ID: id, column: $(this).attr(\"xml:lang\"), tabID: \"");
            @__w.Write(tabID);
            this.WriteUTF8ResourceString(@__w, 10046, 458, true);
            // Emits a JavaScript expression that builds an icon URL from txt[2]. If txt[2] already
            // starts with the prefix, "/" goes in front, otherwise the prefix does; then one
            // leading slash is dropped from txt[2]. With prefix "/hd/", "img/a.png" gives
            // "/hd/img/a.png", and "/hd/img/a.png" gives "/" + "hd/img/a.png", the same URL.
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("\" == txt[2].substring(0, \"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("\".length) ? \"/\" : \"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("\") + (txt[2][0] == '/' ? txt[2].substring(1) : txt[2]) + \"' style='margin-bottom:-4px;' height='16' width='16'\\/><\\/div><span id='WTitle\" + txt[0] + \"'> \" + txt[1] + \" <\\/span><img class='DeleteWidget' src='");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/close.png'  height='16' width='16' title='");
            @__w.Write(GARTATRO.Tr.Do("Delete", true));
            @__w.Write("' onclick='DeleteWidget(this)'\\/><img class='arrow-4' src='");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/move.png' height='16' width='16' title='");
            @__w.Write(GARTATRO.Tr.Do("Move", true));
            // This first widget header adds an Edit icon wired to EditWidget; the second header
            // variant below has only Delete and Move.
            @__w.Write("'\\/><img class='editb' src='");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/edit.png' title='");
            @__w.Write(GARTATRO.Tr.Do("Edit", true));
            @__w.Write("' onclick='EditWidget(this)'\\/><\\/div><\\/div>\").append(\"<div id='drbox\" + txt[0] + \"' class='box_main'><div style='text-align:center'><img src='");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 10504, 374, true);
            // Second copy of the icon URL expression, used for the header variant without an Edit
            // icon.
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("\" == txt[2].substring(0, \"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("\".length) ? \"/\" : \"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("\") + (txt[2][0] == '/' ? txt[2].substring(1) : txt[2]) + \"' style='margin-bottom:-4px;' height='16' width='16'\\/><\\/div><span id='WTitle\" + txt[0] + \"'> \" + txt[1] + \" <\\/span><img class='DeleteWidget' src='");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/close.png' height='16' width='16'  title='");
            @__w.Write(GARTATRO.Tr.Do("Delete", true));
            @__w.Write("' onclick='DeleteWidget(this)'\\/><img class='arrow-4' src='");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/move.png' height='16' width='16' title='");
            @__w.Write(GARTATRO.Tr.Do("Move", true));
            @__w.Write("'\\/><\\/div><\\/div>\").append(\"<div id='drbox\" + txt[0] + \"' class='box_main'><div style='text-align:center'><img src='");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 10878, 447, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 11325, 1456, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 12781, 1514, true);
            // Deleting asks for confirmation with this translated text. Only when the callback
            // gets a truthy value is the enclosing .dragbox looked up and a GET request sent.
            @__w.Write(GARTATRO.Tr.Do("Are you sure you want to delete this widget?"));
            @__w.Write("', function(data) {\r\n                        if (data) {\r\n                            var $portlet = element.parents('.dragbox');\r\n                            jQuery.get('");
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 14295, 2769, true);
            // Loadertext goes into the final script slice. That slice ends at 17064+1151=18215,
            // where the knowledgebase slices of __RenderContent2 begin.
            @__w.Write(Loadertext);
            this.WriteUTF8ResourceString(@__w, 17064, 1151, true);
}
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control3() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Value = "1";
            // Each item's Value is the template number posted by the .templatelist change handler,
            // and its Text is markup for a 60x19 preview image under ../images.
            @__ctrl.Text = "<img src=\"../images/template1.png\" height=\"19\" width=\"60\"/>";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control4() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Value = "2";
            @__ctrl.Text = "<img src=\"../images/template2.png\" height=\"19\" width=\"60\"/>";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control5() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Value = "3";
            @__ctrl.Text = "<img src=\"../images/template3.png\" height=\"19\" width=\"60\"/>";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control6() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Value = "4";
            @__ctrl.Text = "<img src=\"../images/template4.png\" height=\"19\" width=\"60\"/>";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control7() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Value = "5";
            @__ctrl.Text = "<img src=\"../images/template5.png\" height=\"19\" width=\"60\"/>";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control8() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Value = "6";
            @__ctrl.Text = "<img src=\"../images/template6.png\" height=\"19\" width=\"60\"/>";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control9() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Value = "7";
            @__ctrl.Text = "<img src=\"../images/template7.png\" height=\"19\" width=\"60\"/>";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control10() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Value = "8";
            @__ctrl.Text = "<img src=\"../images/template8.png\" height=\"19\" width=\"60\"/>";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControl__control2(System.Web.UI.WebControls.ListItemCollection @__ctrl) {
            System.Web.UI.WebControls.ListItem @__ctrl3;
            @__ctrl3 = this.@__BuildControl__control3();
            @__ctrl.Add(@__ctrl3);
            System.Web.UI.WebControls.ListItem @__ctrl4;
            @__ctrl4 = this.@__BuildControl__control4();
            @__ctrl.Add(@__ctrl4);
            System.Web.UI.WebControls.ListItem @__ctrl5;
            @__ctrl5 = this.@__BuildControl__control5();
            @__ctrl.Add(@__ctrl5);
            System.Web.UI.WebControls.ListItem @__ctrl6;
            @__ctrl6 = this.@__BuildControl__control6();
            @__ctrl.Add(@__ctrl6);
            System.Web.UI.WebControls.ListItem @__ctrl7;
            @__ctrl7 = this.@__BuildControl__control7();
            @__ctrl.Add(@__ctrl7);
            System.Web.UI.WebControls.ListItem @__ctrl8;
            @__ctrl8 = this.@__BuildControl__control8();
            @__ctrl.Add(@__ctrl8);
            System.Web.UI.WebControls.ListItem @__ctrl9;
            @__ctrl9 = this.@__BuildControl__control9();
            @__ctrl.Add(@__ctrl9);
            System.Web.UI.WebControls.ListItem @__ctrl10;
            @__ctrl10 = this.@__BuildControl__control10();
            @__ctrl.Add(@__ctrl10);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.RadioButtonList @__BuildControltemplate() {
            System.Web.UI.WebControls.RadioButtonList @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.RadioButtonList();
            // Stores the new control in the page's template field before configuring it, so the
            // field and the rendered control are the same instance.
            this.@template = @__ctrl;
            // ApplyStyleSheetSkin applies any StyleSheetTheme skin first, and the explicit
            // settings below then override it.
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "template";
            @__ctrl.CssClass = "templatelist";
            // AutoPostBack is off; template changes reach the server only through the script's
            // $.post in the head template.
            @__ctrl.AutoPostBack = false;
            @__ctrl.RepeatColumns = 2;
            this.@__BuildControl__control2(@__ctrl.Items);
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.DataBoundLiteralControl @__BuildControl__control12() {
            System.Web.UI.DataBoundLiteralControl @__ctrl;
            // Three static strings and two data-bound slots, rendered interleaved as static 0,
            // ControlID, static 1, Icon, static 2. The last static string ends inside an open
            // title attribute, which __Render__control11 fills in.
            @__ctrl = new System.Web.UI.DataBoundLiteralControl(3, 2);
            @__ctrl.TemplateControl = this;
            @__ctrl.SetStaticString(0, "\r\n                                    <div xml:lang=\"");
            @__ctrl.SetStaticString(1, "\" class=\"drag\">\r\n                                        <img style=\"margin-bottom: -5px;\" src=\"../");
            @__ctrl.SetStaticString(2, "\" width=\"16\" height=\"16\"/>\r\n                                        <a class=\"widgetLnk\" title=\"");
            @__ctrl.DataBinding += new System.EventHandler(this.@__DataBind__control12);
            return @__ctrl;
        }
        
        /// <summary>
        /// Runs when the list item is data bound. Eval reads ControlID and Icon from the current
        /// data item, and Convert.ToString turns a null value into an empty string.
        /// </summary>
        public void @__DataBind__control12(object sender, System.EventArgs e) {
            System.Web.UI.DataBoundLiteralControl @__ctrl;
            @__ctrl = ((System.Web.UI.DataBoundLiteralControl)(sender));
            System.Web.UI.WebControls.DataListItem @__container;
            @__container = ((System.Web.UI.WebControls.DataListItem)(@__ctrl.BindingContainer));
            @__ctrl.SetDataBoundString(0, System.Convert.ToString(this.Eval("ControlID"), System.Globalization.CultureInfo.CurrentCulture));
            // Icon follows "../" inside an img src, so it is resolved relative to the parent
            // folder.
            @__ctrl.SetDataBoundString(1, System.Convert.ToString(this.Eval("Icon"), System.Globalization.CultureInfo.CurrentCulture));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.DataBoundLiteralControl @__BuildControl__control13() {
            System.Web.UI.DataBoundLiteralControl @__ctrl;
            // Two static strings around one bound slot: first the close of the title attribute and
            // the href, then Controlname as the link text, then the closing tags.
            @__ctrl = new System.Web.UI.DataBoundLiteralControl(2, 1);
            @__ctrl.TemplateControl = this;
            @__ctrl.SetStaticString(0, "\" href=\"#1\">\r\n                                            ");
            @__ctrl.SetStaticString(1, "</a>\r\n                                    </div>\r\n                                ");
            @__ctrl.DataBinding += new System.EventHandler(this.@__DataBind__control13);
            return @__ctrl;
        }
        
        public void @__DataBind__control13(object sender, System.EventArgs e) {
            System.Web.UI.DataBoundLiteralControl @__ctrl;
            @__ctrl = ((System.Web.UI.DataBoundLiteralControl)(sender));
            System.Web.UI.WebControls.DataListItem @__container;
            @__container = ((System.Web.UI.WebControls.DataListItem)(@__ctrl.BindingContainer));
            @__ctrl.SetDataBoundString(0, System.Convert.ToString(this.Eval("Controlname"), System.Globalization.CultureInfo.CurrentCulture));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControl__control11(System.Web.UI.Control @__ctrl) {
            System.Web.UI.DataBoundLiteralControl @__ctrl12;
            @__ctrl12 = this.@__BuildControl__control12();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl12);
            System.Web.UI.DataBoundLiteralControl @__ctrl13;
            @__ctrl13 = this.@__BuildControl__control13();
            @__parser.AddParsedSubObject(@__ctrl13);
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control11));
        }
        
        /// <summary>
        /// The translated hint is written between the two literals, so it becomes the link's title
        /// attribute value. Swapping the child indexes would break the markup.
        /// </summary>
        private void @__Render__control11(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            parameterContainer.Controls[0].RenderControl(@__w);
            @__w.Write(GARTATRO.Tr.Do("Drag and drop this widget below"));
            parameterContainer.Controls[1].RenderControl(@__w);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.DataList @__BuildControllistDiv() {
            System.Web.UI.WebControls.DataList @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.DataList();
            this.@listDiv = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ItemTemplate = new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl__control11));
            @__ctrl.ID = "listDiv";
            // Four columns filled top to bottom. With nine widgets there are three rows: items 1-3
            // fill the first column, 4-6 the second, 7-9 the third, and the fourth column stays
            // empty.
            @__ctrl.RepeatColumns = 4;
            @__ctrl.RepeatDirection = System.Web.UI.WebControls.RepeatDirection.Vertical;
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlpageHeader() {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.@pageHeader = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "pageHeader";
            @__ctrl.Attributes.Add("class", "pageHeader");
            @__ctrl.Attributes.Add("style", "display: none;float:left; box-shadow: -1px 3px 3px 0 #CCCCCC; width: 100%; background-color: #FFFFFF;");
            System.Web.UI.WebControls.RadioButtonList @__ctrl2;
            @__ctrl2 = this.@__BuildControltemplate();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl2);
            System.Web.UI.WebControls.DataList @__ctrl4;
            @__ctrl4 = this.@__BuildControllistDiv();
            @__parser.AddParsedSubObject(@__ctrl4);
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderpageHeader));
            return @__ctrl;
        }
        
        /// <summary>
        /// Places the template list in a 200px left cell, the widget list beside it, and a
        /// drag-and-drop hint image on the right.
        /// </summary>
        private void @__RenderpageHeader(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n            <table>\r\n                <tr>\r\n                    <td width=\"200\" valign=\"top\">\r\n                        ");
            parameterContainer.Controls[0].RenderControl(@__w);
            @__w.Write("\r\n                        <td align=\"left\" valign=\"top\">\r\n                            ");
            parameterContainer.Controls[1].RenderControl(@__w);
            @__w.Write("\r\n                        </td>\r\n                        <td align=\"left\" valign=\"bottom\"><img src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/dragdrop.png\" width=\"65\" height=\"70\" title=\"");
            @__w.Write(GARTATRO.Tr.Do("Drag & Drop Widgets to customize your page"));
            @__w.Write("\"/></td>\r\n                </tr>\r\n            </table>\r\n            <div class=\"bluel\">\r\n            </div>\r\n        ");
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlmainWidgets() {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.@mainWidgets = @__ctrl;
            @__ctrl.ID = "mainWidgets";
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            "));
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlbody() {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.@body = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "body";
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            "));
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl4;
            @__ctrl4 = this.@__BuildControlmainWidgets();
            @__parser.AddParsedSubObject(@__ctrl4);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            <div id=\"MessageDialog\" title=\"Loading\" class=\"hide\">\r\n                <div class=\"ajaxLoading\">\r\n                </div>\r\n            </div>\r\n            <iframe name=\"frmwidget\" style=\"display: none\"></iframe>\r\n        "));
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent2(System.Web.UI.Control @__ctrl) {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl3;
            @__ctrl3 = this.@__BuildControlpageHeader();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl3);
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl5;
            @__ctrl5 = this.@__BuildControlbody();
            @__parser.AddParsedSubObject(@__ctrl5);
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent2));
        }
        
        /// <summary>
        /// Writes the helpdeskcontent placeholder. For non-agents all markup is written directly
        /// here, and the child controls built above are never rendered; agents get only those two
        /// controls.
        /// </summary>
        private void @__RenderContent2(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n    ");
if (!GARTATRO.User.Current().IsAgent()) {
// The news block appears only if the master page's news holds at least one enabled entry;
// otherwise a 100px spacer is written. The entries listed come from
// NewsController.GetClonedCachedNews, not from the master's dictionary.
if (((global::helpdesk_helpdesk)(this.Master)).news.Values.Count > 0
    && System.Linq.Enumerable.Count(System.Linq.Enumerable.Where( ((global::helpdesk_helpdesk)(this.Master)).news, delegate (KeyValuePair<int, GARTATRO.Models.News> x) {
                return x.Value.Enabled;
})) > 0) {
            @__w.Write("\r\n            <div id=\"news\">\r\n                <p><b>");
            @__w.Write(GARTATRO.Tr.Do("News"));
            @__w.Write(":</b></p>\r\n                <div>\r\n                    <table>\r\n                        <tbody>\r\n                            ");
// Counts the enabled entries actually rendered; if none are rendered, a "No news" row is written
// instead.
int count = 0;
foreach (var value in GARTATRO.Controllers.NewsController.GetClonedCachedNews().Values) {
if (value.Enabled) {
            @__w.Write("\r\n                                        <tr>\r\n                                            <td valign=\"top\">");
// Type 5 gets no icon. Any other type shows images/p{Type}.png, so type 2 gives images/p2.png.
if (value.Type != 5) {
            @__w.Write("<img alt=\"\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/p");
            @__w.Write(HttpUtility.HtmlEncode(value.Type));
            @__w.Write(".png\" width=\"32\" height=\"32\"/>");
}
            @__w.Write("</td>\r\n                                            <td width=\"100%\">");
            // The news text in the current user's language is passed through HtmlSanitizer before
            // it is written as HTML.
            @__w.Write(Vereyon.Web.HtmlSanitizer.SanitizeHtml(value.GetTextTranslation(GARTATRO.User.Current().Lang)));
            @__w.Write("</td>\r\n                                        </tr>\r\n                                    ");
count++;
}
}
if (count == 0) {
            @__w.Write("\r\n                                <tr><td>&nbsp;</td><td>");
            @__w.Write(GARTATRO.Tr.Do("No news"));
            @__w.Write("</td></tr>\r\n                            ");
}
            @__w.Write("\r\n                        </tbody>\r\n                    </table>\r\n                </div>\r\n            </div>  \r\n        ");
} else {
            @__w.Write("\r\n            <div style=\"margin-top: 100px;\">&nbsp;</div>\r\n        ");
}
            @__w.Write("\r\n\r\n        <div style=\"margin: auto; width: 1000px; margin-bottom: 15px; margin-top: ");
            // Top margin is 20px when the master has any news, enabled or not, and 45px when it
            // has none.
            @__w.Write(((global::helpdesk_helpdesk)(this.Master)).news.Values.Count > 0 ? "20" : "45");
            @__w.Write("px;\" id=\"hdclientmain\">\r\n            <div>\r\n                <img alt=\"\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/voice-support.png\" width=\"71\" height=\"71\"/>\r\n                <span>");
            @__w.Write(GARTATRO.Tr.Do("Helpdesk"));
            @__w.Write("</span>\r\n                <br class=\"clear\"/>\r\n                <div class=\"devider\"></div>\r\n                <table id=\"clientmainlinks\">\r\n                    <tr>\r\n                        <td><img alt=\"\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/startnew16.png\" width=\"16\" height=\"16\" align=\"absbottom\"/></td>\r\n                        <td><a href=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("helpdesk/NewTicket.aspx?tid=");
            // The user's SessionObjects must be a Dictionary<string, object> holding an int under
            // "newticket". A missing key or a value of another type throws.
            @__w.Write(HttpUtility.HtmlEncode((int)((System.Collections.Generic.Dictionary<string, object>)GARTATRO.User.Current().SessionObjects)["newticket"]));
            @__w.Write("\">");
            @__w.Write(GARTATRO.Tr.Do("New ticket"));
            @__w.Write("</a></td>\r\n                        <td></td>\r\n                    </tr>\r\n                    <tr>\r\n                        <td><img alt=\"\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/layers-stack.png\" width=\"16\" height=\"16\" align=\"absbottom\"/></td>\r\n                        <td><a href=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("helpdesk/Tickets.aspx?tst=-1\">");
            @__w.Write(GARTATRO.Tr.Do("My open tickets"));
            @__w.Write("</a></td>\r\n                        <td>(");
            // The first added row of mytickets holds the counts: index 1 is open tickets and index
            // 0 is closed ones. With no row both show 0, and a non-numeric value makes int.Parse
            // throw.
            @__w.Write(mytickets.AddedRows.Count > 0 ? int.Parse(mytickets.AddedRows[0][1]) : 0);
            @__w.Write(")</td>\r\n                    </tr>\r\n                    <tr>\r\n                        <td><img alt=\"\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/tick.png\" width=\"16\" height=\"16\" align=\"absbottom\"/></td>\r\n                        <td><a href=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("helpdesk/Tickets.aspx?tst=1\">");
            @__w.Write(GARTATRO.Tr.Do("My closed tickets"));
            @__w.Write("</a></td>\r\n                        <td>(");
            @__w.Write(mytickets.AddedRows.Count > 0 ? int.Parse(mytickets.AddedRows[0][0]) : 0);
            @__w.Write(")</td>\r\n                    </tr>\r\n                    <tr>\r\n                        <td><img src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/layout--arrow.png\" width=\"16\" height=\"16\" align=\"absbottom\" alt=\"\"/></td>\r\n                        <td><a id=\"gototicket\" href=\"#\" title=\"");
            @__w.Write(GARTATRO.Tr.Do("Go to ticket"));
            @__w.Write("\">");
            @__w.Write(GARTATRO.Tr.Do("Go to ticket"));
            @__w.Write("</a></td>\r\n                        <td></td>\r\n                    </tr>\r\n                </table>\r\n            </div>\r\n            <div style=\"margin-left: 47px;\">\r\n                <img alt=\"\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/layers_big.png\" width=\"75\" height=\"71\" style=\"margin-left: 5px;\"/>\r\n                <span>");
            @__w.Write(GARTATRO.Tr.Do("My Tickets"));
            @__w.Write("</span>\r\n                <br class=\"clear\"/>\r\n                <div class=\"devider\"></div>\r\n                <table>\r\n                    ");
// Lists at most ten distinct ticket types, because i counts only rows whose tid has not been seen
// before. Rows with tids 4, 4, 7 give two entries.
int i = 0;
List<string> dupes = new List<string>();
foreach (DataRow r in clienttickettypes.Rows) {
    if (!dupes.Contains(r["tid"].ToString()))
    {
        // The limit is checked before the tid is added, so the eleventh distinct tid stops the
        // loop without being listed.
        if (i >= 10)
            break;
        dupes.Add(r["tid"].ToString());

            @__w.Write("\r\n                        <tr>\r\n                            <td><img alt=\"\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("helpdesk/icons/");
            // The cached value for this tid is used as the icon file name under helpdesk/icons/.
            @__w.Write(GARTATRO.Controllers.CacheController.GetItemFromCache(GARTATRO.Enums.CacheItem.Tickettype, GARTATRO.Enums.TranslationAttribute.ForClient, r["tid"].ToString()));
            @__w.Write("\" width=\"16\" height=\"16\" align=\"absbottom\"/></td>\r\n                            <td style=\"white-space: nowrap; overflow: hidden; text-overflow: ellipsis; width: 230px;\"><a title=\"");
            @__w.Write(HttpUtility.HtmlEncode(GARTATRO.Controllers.CacheController.GetItemFromCache(GARTATRO.Enums.CacheItem.Tickettype, GARTATRO.Enums.TranslationAttribute.ClientDescription, r["tid"].ToString())));
            @__w.Write("&nbsp;");
// A count is appended in parentheses only when the row's total is not the string "0". The title
// and the link text both get it.
if (r["total"].ToString() != "0") {
            @__w.Write("(");
            @__w.Write(r["total"]);
            @__w.Write(")");
}
            @__w.Write("\" style=\"float: left; white-space: nowrap; overflow: hidden; text-overflow: ellipsis; width: 230px;\" style=\"white-space: nowrap; overflow: hidden; text-overflow: ellipsis; width: 230px;\" href=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("helpdesk/Tickets.aspx?type=");
            @__w.Write(r["tid"]);
            @__w.Write("\">");
            @__w.Write(HttpUtility.HtmlEncode(GARTATRO.Controllers.CacheController.GetItemFromCache(GARTATRO.Enums.CacheItem.Tickettype, GARTATRO.Enums.TranslationAttribute.ClientDescription, r["tid"].ToString())));
            @__w.Write("&nbsp;");
if (r["total"].ToString() != "0") {
            @__w.Write("(");
            @__w.Write(r["total"]);
            @__w.Write(")");
}
            @__w.Write("</a></td>\r\n                        </tr>\r\n                        ");
i++;
    }
}
// The ellipsis row uses the raw row count, which includes rows with repeated tids.
if (clienttickettypes.Rows.Count > 10) {
            @__w.Write("<tr><td></td><td>...</td></tr>");
}
            @__w.Write("\r\n                </table>\r\n            </div>\r\n            ");
// The knowledgebase box uses the same condition as the box widths in the head template.
if (kbenabled && (((System.Collections.Generic.Dictionary<int, bool>)(this.Session["kbcategories"])).Count > 0)) {
            @__w.Write("\r\n                 <div style=\"margin-left: 47px;\">\r\n                    <img alt=\"\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/info-blog.png\" width=\"71\" height=\"71\"/>\r\n                    <span>");
            @__w.Write(GARTATRO.Tr.Do("Knowledgebase"));
            @__w.Write("</span>\r\n                    <br class=\"clear\"/>\r\n                    <div class=\"devider\"></div>\r\n                    <div><span style=\"margin-left: 20px; font-size: 13px;\">");
            @__w.Write(GARTATRO.Tr.Do("Knowledgebase Search"));
            // Search form markup from the resource, continuing 18215+614=18829; the prefix and a
            // translated label are placed between the slices.
            this.WriteUTF8ResourceString(@__w, 18215, 614, true);
            @__w.Write(GARTATRO.General.PathPrefix());
            this.WriteUTF8ResourceString(@__w, 18829, 305, true);
            @__w.Write(GARTATRO.Tr.Do("Too short"));
            @__w.Write("!</label>\r\n                                </td>\r\n                            </tr>\r\n                        </table>\r\n                    </div>\r\n                    <div><span style=\"margin-left: 20px; font-size: 13px;\">");
            @__w.Write(GARTATRO.Tr.Do("Last added articles"));
            @__w.Write(":</span></div>\r\n                    <table>\r\n                        ");
// Lists lastkb's values in its enumeration order. Each row links to Knowledgebase?kbid= with the
// article id and shows the encoded translated name.
foreach (GARTATRO.Models.KBArticle kb in lastkb.Values) {
            @__w.Write("\r\n                            <tr>\r\n                                <td valign=\"top\"><img alt=\"\" src=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("images/file.gif\" width=\"16\" height=\"16\" valign=\"absbottom\"/></td>\r\n                                <td style=\"white-space: nowrap; overflow: hidden; text-overflow: ellipsis; width: 230px;\"><a title=\"");
            @__w.Write(HttpUtility.HtmlEncode(kb.GetNameTranslation()));
            @__w.Write("\" style=\"float: left; white-space: nowrap; overflow: hidden; text-overflow: ellipsis; width: 230px;\" href=\"");
            @__w.Write(GARTATRO.General.PathPrefix());
            @__w.Write("Knowledgebase?kbid=");
            @__w.Write(kb.KBArticleID);
            @__w.Write("\">");
            @__w.Write(HttpUtility.HtmlEncode(kb.GetNameTranslation()));
            @__w.Write("</a></td>\r\n                            </tr>\r\n                        ");
}
            @__w.Write("\r\n                    </table>\r\n                </div>  \r\n            ");
}
            @__w.Write("\r\n        </div>\r\n        <br class=\"clear\"/>\r\n        <br class=\"clear\"/>\r\n    ");
} else {
            // Agent branch: renders pageHeader, then body, in the order __BuildControlContent2
            // added them.
            parameterContainer.Controls[0].RenderControl(@__w);
            @__w.Write("\r\n\r\n        ");
            parameterContainer.Controls[1].RenderControl(@__w);
            @__w.Write("\r\n    ");
}
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(helpdesk_default_aspx @__ctrl) {
            @__ctrl.Title = "";
            @__ctrl.MasterPageFile = "~/helpdesk/helpdesk.master";
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            // InitializeCulture runs while the tree is built, before the content templates are
            // added.
            @__ctrl.InitializeCulture();
            @__ctrl.AddContentTemplate("helpdeskhead", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent1)));
            @__ctrl.AddContentTemplate("helpdeskcontent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent2)));
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // Order matters: the string resource must be attached before the tree is built and
            // rendered, because every WriteUTF8ResourceString call reads from it.
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::ASP.helpdesk_default_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.helpdesk_default_aspx.@__fileDependencies);
            // ValidateInput turns on request validation, so Form, QueryString and Cookies values
            // are checked when they are read, and a value judged potentially dangerous throws at
            // that point.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Returns a fixed number rather than one computed at run time.
            return 1554657756;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Runs the standard page lifecycle through the base class; this type is also the
            // IHttpHandler that serves the path.
            base.ProcessRequest(context);
        }
    }
}
