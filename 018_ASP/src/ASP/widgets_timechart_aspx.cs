/*
 * Renders a dashboard time-chart widget as HTML plus inline jQuery and jqPlot script.
 * FrameworkInitialize builds a tree holding one form with eight server controls, then installs a
 * render delegate. At render time __Render__control1 writes the script, renders the form through
 * __RenderWidgetForm (the hidden edit panel), and then writes either the error text or the chart
 * container. The script is built from Data, timeRange, startdate, enddate, Height, Legendposition,
 * Showlegend, Chartoptions, Title and Error, all read from the base Widgets_TimeChart at render
 * time. TabControlID is appended to every element id and script variable the widget emits, so
 * instances with different ids do not collide on one page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using GARTATRO;

namespace ASP
{
    /// <summary>
    /// Request handler for the TimeChart page; the chart data, option values and control fields it
    /// uses are inherited from Widgets_TimeChart.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScope]
    public class widgets_timechart_aspx : global::Widgets_TimeChart, IHttpHandler
    {
        /// <summary>
        /// These fields are static, so the string resource and the dependency list are read once,
        /// on the first construction, and then shared by every later instance.
        /// </summary>
        private static bool __initialized;
        private static object __stringResource;
        private static object __fileDependencies;

        public widgets_timechart_aspx()
        {
            AppRelativeVirtualPath = "~/Widgets/TimeChart.aspx";
            // Only the first instance fills the shared statics; later instances reuse them because
            // both values depend only on the page's .aspx and .aspx.cs files.
            if (!__initialized)
            {
                __stringResource = ReadStringResource();
                string[] dependencies = new string[2];
                dependencies[0] = "~/Widgets/TimeChart.aspx";
                dependencies[1] = "~/Widgets/TimeChart.aspx.cs";
                __fileDependencies = GetWrappedFileDependencies(dependencies);
                __initialized = true;
            }
            // ScriptTimeout is measured in seconds, so 30000000 lets one request run for about 347
            // days before the server stops it.
            Server.ScriptTimeout = 30000000;
        }

        #region Control Tree Construction

        /// <summary>
        /// Sets page-wide options, adds the form as the page's only parsed child, and installs the
        /// render delegate. The delegate reaches the form as parameterContainer.Controls[0], so
        /// adding another child ahead of it would shift that index.
        /// </summary>
        private void __BuildControlTree(ASP.widgets_timechart_aspx __ctrl)
        {
            __ctrl.ResponseEncoding = "utf-8";
            // With view state and event validation off, postbacks from the edit panel carry no
            // view-state data, and their values are not checked against the rendered controls.
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            this.InitializeCulture();

            // WidgetForm
            System.Web.UI.HtmlControls.HtmlForm __control3;
            __control3 = this.__BuildControlWidgetForm();

            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(__control3);

            // Render method for __ctrl
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }

        /// <summary>
        /// Writes the page output in a fixed order: caching headers, then the script block, then
        /// the form with its edit panel, and last either the error span or the chart div.
        /// </summary>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer)
        {
            // Together these three headers stop browsers and proxies from reusing a stored copy,
            // so each load shows current chart data.
            Response.CacheControl = "no-cache";
            Response.AddHeader("Pragma", "no-cache");
            Response.Expires = -1;
  __w.Write(@"
<script type=""text/javascript"" src=""");
// The datepicker script URL carries the HTML-encoded web version as its query string, so each new
// version produces a new URL.
__w.Write(GARTATRO.General.PathPrefix());
__w.Write("js/jquery.ui.datepicker-variable.js.aspx?");
__w.Write(HttpUtility.HtmlEncode(GARTATRO.General.GetWebversion(false)));
__w.Write("\"></script>\r\n<script type=\"text/javascript\">\r\n\r\n    $(document).ready(function () {\r\n    $('#TabTitle");
// The tab title element is looked up in window.top.document, so the text changes in the top-level
// page rather than in this frame.
__w.Write(TabControlID);
__w.Write("', window.top.document).text(\"");
__w.Write(HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Time Chart", true)));
__w.Write("\");\r\n        \r\n        $(\"#widget");
__w.Write(TabControlID);
// maxDate: 0 limits both pickers to today or earlier. Choosing a start date sets the end picker's
// minDate to it, and choosing an end date sets the start picker's maxDate, so the start can never
// come after the end.
__w.Write(" .txtstartdate\").datepicker({\r\n            maxDate: 0,\r\n            dateFormat: '");
// JDateFormat is the picker's format. The preset dates further down are written with DateFormat,
// so both formats must describe the same layout or the picker cannot read those values.
__w.Write(GARTATRO.User.Current().JDateFormat);
__w.Write("',\r\n            onSelect: function(selected) {\r\n                $(\"#enddate");
__w.Write(TabControlID);
__w.Write("\").datepicker(\"option\", \"minDate\", selected);\r\n            },\r\n            firstDay: '");
__w.Write(GARTATRO.User.Current().Firstdayofweek);
__w.Write("',\r\n        });\r\n        \r\n        $(\"#widget");
__w.Write(TabControlID);
__w.Write(" .txtenddate\").datepicker({\r\n            maxDate: 0,\r\n            dateFormat: '");
__w.Write(GARTATRO.User.Current().JDateFormat);
__w.Write("',\r\n            onSelect: function(selected) {\r\n                $(\"#startdate");
__w.Write(TabControlID);
__w.Write("\").datepicker(\"option\", \"maxDate\", selected);\r\n            },\r\n            firstDay: '");
__w.Write(GARTATRO.User.Current().Firstdayofweek);
__w.Write("'\r\n        });\r\n\r\n        $('#widget");
// Removing the for attribute detaches each label from its input. The delegated handler then clicks
// and focuses the element directly before the label, so every label must immediately follow its
// input.
__w.Write(TabControlID);
__w.Write(" label').removeAttr('for');\r\n        $(document).on('click', '#widget");
__w.Write(TabControlID);
__w.Write(@" label', function() {
            $(this).prev().trigger('click');
            $(this).prev().trigger('focus');
        });  
        
        ");
 // For a preset range, the select is set to (int)timeRange, which must match one of the option
 // values 1 to 11 written by __RenderWidgetForm, and both date fields are disabled. Otherwise the
 // custom radio is checked, and any date still at DateTime.MinValue counts as not set and is left
 // blank.
 if (timeRange != GARTATRO.Widgets.TimeChart.TimeRange.None)
            {
__w.Write("\r\n            $(\"#standardRangeSelect");
__w.Write(TabControlID);
__w.Write("\").val(\"");
__w.Write((int) timeRange);
__w.Write("\");\r\n            $(\"#startdate");
__w.Write(TabControlID);
__w.Write("\").prop(\"disabled\",true);\r\n            $(\"#enddate");
__w.Write(TabControlID);
__w.Write("\").prop(\"disabled\",true);\r\n            $(\"#standardRange");
__w.Write(TabControlID);
__w.Write("\").prop(\"checked\",true);\r\n        ");
 }
            else
            {
__w.Write("\r\n            $(\"#customRange");
__w.Write(TabControlID);
__w.Write("\").prop(\"checked\",true);\r\n            $(\"#standardRangeSelect");
__w.Write(TabControlID);
__w.Write("\").prop(\"disabled\",true);\r\n            ");
 if (startdate != DateTime.MinValue)
                {
__w.Write("\r\n               $(\"#startdate");
__w.Write(TabControlID);
__w.Write("\").val(\"");
__w.Write(startdate.ToString(GARTATRO.User.Current().DateFormat));
__w.Write("\");   \r\n            ");
 }
                if (enddate != DateTime.MinValue)
                {
__w.Write("\r\n               $(\"#enddate");
__w.Write(TabControlID);
__w.Write("\").val(\"");
__w.Write(enddate.ToString(GARTATRO.User.Current().DateFormat));
__w.Write("\");  \r\n            ");
 }
            }
// Each radio click first disables all three range inputs, then re-enables only the ones that
// belong to the checked radio: both dates for customRange, or the select for standardRange.
__w.Write(@"

        $(document).on('click', ""#customRange");
__w.Write(TabControlID);
__w.Write(", #standardRange");
__w.Write(TabControlID);
__w.Write("\", function(parameters) {\r\n            $(\"#startdate");
__w.Write(TabControlID);
__w.Write("\").prop(\"disabled\",true);\r\n            $(\"#enddate");
__w.Write(TabControlID);
__w.Write("\").prop(\"disabled\",true);\r\n            $(\"#standardRangeSelect");
__w.Write(TabControlID);
__w.Write("\").prop(\"disabled\",true);\r\n            if($(this).is(\":checked\")) {\r\n                if($(this).attr(\"id\")==\"customRange");
__w.Write(TabControlID);
__w.Write("\") {\r\n                    $(\"#startdate");
__w.Write(TabControlID);
__w.Write("\").prop(\"disabled\",false);\r\n                    $(\"#enddate");
__w.Write(TabControlID);
__w.Write("\").prop(\"disabled\",false);\r\n                }else if($(this).attr(\"id\")==\"standardRange");
__w.Write(TabControlID);
__w.Write("\") {\r\n                    $(\"#standardRangeSelect");
__w.Write(TabControlID);
__w.Write(@""").prop(""disabled"",false);
                }
            }
        });
    });
    
  "); if (string.IsNullOrEmpty(Error)) { 
// Everything up to the matching brace is written only when Error is empty. When there is an error,
// neither the chart script nor the chart div is emitted, and the error span below takes their
// place.
__w.Write("\r\n    $('#WTitle");
__w.Write(TabControlID);
__w.Write("', window.top.document).text(\" ");
__w.Write(GARTATRO.Tr.Do("TimeChart", true));
__w.Write(": ");
// Title is JavaScript-string-encoded because it is placed inside a double-quoted script string.
__w.Write(HttpUtility.JavaScriptStringEncode(Title));
// The chart is capped at the window height minus 70 pixels. For example, in a 600-pixel window a
// 700-pixel chart is cut to 530.
__w.Write("\");\r\n\r\n        //CHECK height > window\r\n        var winhei = $(window).height() - 70;\r\n        if ($('#timeChart");
__w.Write(TabControlID);
__w.Write("').height() >= winhei) $('#timeChart");
__w.Write(TabControlID);
__w.Write(@"').height(winhei);

        //if window is not too small -> show legend in east. otherwise show in south
        var showlegend = """);
__w.Write(HttpUtility.JavaScriptStringEncode(Legendposition));
// An east legend falls back to south when the window is narrower than 180 pixels.
__w.Write("\";\r\n        if (showlegend == 'east' && $(window).width() < 180) showlegend = 'south';\r\n        \r\n        ");

        // Builds the jqPlot data argument as one array per series, holding that series' value at
        // each x label in Data's key order. Example: keys Mon and Tue, with Mon mapping A to 1.5
        // and B to 2, and Tue mapping A to 3 and B to 4, give [[1.5,3],[2,4]].
        var sb = new System.Text.StringBuilder();
        sb.Append("[");

        // Series names are taken from the first inner dictionary only. Every other inner
        // dictionary must hold each of those keys, or the Data[x][line] lookup throws
        // KeyNotFoundException.
        if (Data.Values.Count > 0 && Data.Values.First().Keys.Count > 0)
        {
            // rows
            foreach (var line in Data.Values.First().Keys)
            {
                sb.Append("[");
                foreach (var x in Data.Keys)
                {
                    // ToString follows the current culture, which may write a decimal comma.
                    // Replacing the comma with a dot keeps the value a valid JavaScript number, so
                    // 1,5 becomes 1.5.
                    sb.Append(Data[x][line].ToString().Replace(',', '.') + ",");
                }
                if (Data.Keys.Count > 0) sb.Remove(sb.Length - 1, 1); //last remove comma
                sb.Append("],");
            }
            if (Data.Values.First().Keys.Count > 0) sb.Remove(sb.Length - 1, 1); //last remove comma
        }
        else
        {
            // With no data, the argument becomes [[null]]: a single series with one null point,
            // which keeps the array well formed for jqPlot.
            sb.Append("[null]");
        }
        sb.Append("]");

        
        // Series labels come from the first inner dictionary's keys, in the same order as the data
        // rows, so label n names series n. When Data is empty, one fallback label is written and
        // its trailing comma is kept, which a JavaScript array literal accepts.
        var dataseries = new System.Text.StringBuilder();
        if (Data.Values.Count > 0)
        {
            var firstvalue = Data.First().Value;
            foreach (var x in firstvalue.Keys)
            {
                dataseries.Append("{label:'" + HttpUtility.JavaScriptStringEncode(x) + "'},");
            }
        }
        else dataseries.Append("{label:'Average of Totals'},");
        if (Data.Values.Count > 0)
        {
            if (Data.First().Value.Keys.Count > 0) dataseries.Remove(dataseries.Length - 1, 1); //last remove comma
        }

        // Tick labels are Data's keys in enumeration order, the same order used for each row's
        // values, so tick i lines up with value i in every series.
        var ticks = new System.Text.StringBuilder();
        ticks.Append("[");
        foreach (var label in Data.Keys)
        {
            ticks.Append("'" + HttpUtility.JavaScriptStringEncode(label) + "',");
        }
        if (Data.Keys.Count > 0) ticks.Remove(ticks.Length - 1, 1); //last remove comma
        ticks.Append("]");
__w.Write("\r\n\r\n    var ticks");
__w.Write(TabControlID);
__w.Write(" = ");
__w.Write(ticks.ToString());
__w.Write(";\r\n    $(document).ready(function () {\r\n    var plot");
__w.Write(TabControlID);
__w.Write(" = $.jqplot('timeChart");
__w.Write(TabControlID);
__w.Write("', ");
__w.Write(sb.ToString());
__w.Write(", {\r\n            seriesDefaults: {\r\n                ");
// Chartoptions is inserted as raw script text inside seriesDefaults, so it must consist of valid
// object-literal members, or be empty.
__w.Write(Chartoptions);
__w.Write("\r\n            },\r\n            axes: {\r\n            // Use a category axis on the x axis and use our custom ticks.\r\n                xaxis: {\r\n                    renderer: $.jqplot.CategoryAxisRenderer,\r\n                    ticks: ticks");
__w.Write(TabControlID);
__w.Write("\r\n                },\r\n                yaxis: {\r\n                    min:0,\r\n                    autoscale: true\r\n                }\r\n            },\r\n            series:[\r\n                ");
__w.Write(dataseries);
// The legend literal contains show twice. In a JavaScript object literal the later key wins, so
// the Showlegend value written here controls visibility. The same rule applies to axes: the second
// axes block, written after the legend, is the one jqPlot receives.
__w.Write("\r\n            ],\r\n            legend: {\r\n                show: true,\r\n                placement: 'insideGrid',\r\n                show: ");
 if (Showlegend)
                { 
__w.Write("true");
 }
                else
                { 
__w.Write("false");
 }
__w.Write(",\r\n                location: showlegend\r\n            },\r\n            axes: {\r\n                xaxis: {\r\n                    renderer: $.jqplot.CategoryAxisRenderer,\r\n                    tickRenderer: ");
// A single x label uses CategoryAxisTickRenderer; two or more labels use CanvasAxisTickRenderer.
__w.Write(Data.Count == 1 ? "$.jqplot.CategoryAxisTickRenderer" : "$.jqplot.CanvasAxisTickRenderer");
__w.Write(",\r\n                    ticks: ticks");
__w.Write(TabControlID);
__w.Write("\r\n                },\r\n                yaxis: {\r\n                    min:0,\r\n                    autoscale: true\r\n                }\r\n            }\r\n        });\r\n\r\n        $(\"#widget");
__w.Write(TabControlID);
// Resizing the surrounding .drbox redraws the plot with its axes reset, so the chart fits the new
// box size.
__w.Write("\").closest('.drbox').resize(function(event) {\r\n            plot");
__w.Write(TabControlID);
__w.Write(".replot({ resetAxes: true });\r\n        });\r\n\r\n        $(\"#timeChart");
__w.Write(TabControlID);
// Any earlier mousemove handler on the chart is removed first, so loading the script again does
// not stack handlers.
__w.Write("\").off(\"mousemove\");\r\n        $(\"#timeChart");
__w.Write(TabControlID);
// While the pointer moves over the chart, the plot's tooltip element loses its click handlers and
// gains the title-highlight class; the mouseleave handler below removes that class again.
__w.Write("\").mousemove(function(event) {\r\n            var tooltip = plot");
__w.Write(TabControlID);
__w.Write(@".eventCanvas._tooltipElement;
            tooltip.unbind('click');
            tooltip.addClass('title-highlight');
        });
        
        $(""#timeChart");
__w.Write(TabControlID);
__w.Write(@""").mouseleave(function(event) {
            $(this).find('.title-highlight').removeClass('title-highlight');
        });
        
    });
");
 } 
__w.Write("\r\n\r\n</script>\r\n\r\n<div class=\"dragbox-content\" id=\"widget");
__w.Write(TabControlID);
__w.Write("\" style=\"padding: 20px;\">\r\n  ");
// Controls[0] is the WidgetForm added in __BuildControlTree, so this call renders the edit panel
// through __RenderWidgetForm.
parameterContainer.Controls[0].RenderControl(__w);
__w.Write(@"

  "); if (!string.IsNullOrEmpty(Error)) { 
// The error text is HTML-encoded before it is written inside the span.
__w.Write("\r\n  <span class=\"rred\">");
__w.Write(HttpUtility.HtmlEncode(Error));
__w.Write("</span>\r\n  ");
 }
            else
            { 
__w.Write("\r\n    <div id=\"timeChart");
__w.Write(TabControlID);
__w.Write("\" style=\"width:100%; height:");
// Height is HTML-encoded into the inline style. The min-height of 200px keeps a floor when Height
// is small or empty.
__w.Write(HttpUtility.HtmlEncode(Height));
__w.Write("px; min-height: 200px;\"> </div>   \r\n  ");
 } 
__w.Write("\r\n  </div>");
}

        #endregion

        #region Creation Methods for Child Controls

        /// <summary>
        /// Each builder below creates one control, stores it in the matching base-class field,
        /// applies the skin and settings, and returns it so WidgetForm can add it.
        /// </summary>
        private System.Web.UI.WebControls.RadioButtonList @__BuildControlcharttype()
        {
            System.Web.UI.WebControls.RadioButtonList @__ctrl;

            @__ctrl = new System.Web.UI.WebControls.RadioButtonList();

            this.charttype = @__ctrl;

            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "charttype";
            @__ctrl.RepeatDirection = System.Web.UI.WebControls.RepeatDirection.Horizontal;
            @__ctrl.Width = new System.Web.UI.WebControls.Unit(250.0, System.Web.UI.WebControls.UnitType.Pixel);
            // Horizontal direction with RepeatColumns 2 lays the items out two per row, left to
            // right.
            @__ctrl.RepeatColumns = 2;

            return @__ctrl;
        }
        private System.Web.UI.WebControls.DropDownList @__BuildControlreport()
        {
            System.Web.UI.WebControls.DropDownList @__ctrl;

            @__ctrl = new System.Web.UI.WebControls.DropDownList();

            this.report = @__ctrl;

            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "report";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width: 260px");

            return @__ctrl;
        }
        private System.Web.UI.WebControls.CheckBox @__BuildControlchkAverages()
        {
            System.Web.UI.WebControls.CheckBox @__ctrl;

            @__ctrl = new System.Web.UI.WebControls.CheckBox();

            this.chkAverages = @__ctrl;

            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "chkAverages";
            @__ctrl.CssClass = "chkOption";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("name", "option");

            return @__ctrl;
        }

        private System.Web.UI.WebControls.CheckBox @__BuildControlchkTotals()
        {
            System.Web.UI.WebControls.CheckBox @__ctrl;

            @__ctrl = new System.Web.UI.WebControls.CheckBox();

            this.chkTotals = @__ctrl;

            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "chkTotals";
            @__ctrl.CssClass = "chkOption";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("name", "option");

            return @__ctrl;
        }

        private System.Web.UI.WebControls.CheckBox @__BuildControlchkShowlegend()
        {
            System.Web.UI.WebControls.CheckBox @__ctrl;

            @__ctrl = new System.Web.UI.WebControls.CheckBox();

            this.chkShowlegend = @__ctrl;

            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "chkShowlegend";

            return @__ctrl;
        }

        private System.Web.UI.WebControls.DropDownList @__BuildControldrplegendposition()
        {
            System.Web.UI.WebControls.DropDownList @__ctrl;

            @__ctrl = new System.Web.UI.WebControls.DropDownList();

            this.drplegendposition = @__ctrl;

            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "drplegendposition";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width:165px");

            return @__ctrl;
        }


        private System.Web.UI.WebControls.TextBox @__BuildControltxtheight()
        {
            System.Web.UI.WebControls.TextBox @__ctrl;

            @__ctrl = new System.Web.UI.WebControls.TextBox();

            this.txtheight = @__ctrl;

            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.Width = new System.Web.UI.WebControls.Unit(100.0, System.Web.UI.WebControls.UnitType.Percentage);
            @__ctrl.ID = "txtheight";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width:40px;");

            return @__ctrl;
        }

        private System.Web.UI.WebControls.Button @__BuildControlsave()
        {
            System.Web.UI.WebControls.Button @__ctrl;

            @__ctrl = new System.Web.UI.WebControls.Button();

            this.save = @__ctrl;

            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.CssClass = "widgetssavebutton";
            @__ctrl.ID = "save";

            return @__ctrl;
        }

        /// <summary>
        /// Adds the eight controls in a fixed order, and __RenderWidgetForm places them by index:
        /// charttype 0, report 1, chkAverages 2, chkTotals 3, chkShowlegend 4, drplegendposition 5,
        /// txtheight 6, save 7. Reordering these adds moves the controls on the page.
        /// </summary>
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlWidgetForm()
        {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;

            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();

            this.WidgetForm = @__ctrl;

            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmwidget");
            @__ctrl.ID = "WidgetForm";
            // Target makes the form submit into the window or frame named frmwidget.
            @__ctrl.Target = "frmwidget";

            // __ctrl
            System.Web.UI.WebControls.RadioButtonList __ctrl1;
            __ctrl1 = this.__BuildControlcharttype();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(__ctrl1);

            // __ctrl
            System.Web.UI.WebControls.DropDownList __ctrl2;
            __ctrl2 = this.__BuildControlreport();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(__ctrl2);

            // __ctrl
            System.Web.UI.WebControls.CheckBox __ctrl3;
            __ctrl3 = this.__BuildControlchkAverages();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(__ctrl3);

            // __ctrl
            System.Web.UI.WebControls.CheckBox __ctrl4;
            __ctrl4 = this.__BuildControlchkTotals();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(__ctrl4);

            // __ctrl
            System.Web.UI.WebControls.CheckBox __ctrl5;
            __ctrl5 = this.__BuildControlchkShowlegend();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(__ctrl5);

            // __ctrl
            System.Web.UI.WebControls.DropDownList __ctrl6;
            __ctrl6 = this.__BuildControldrplegendposition();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(__ctrl6);

            // __ctrl
            System.Web.UI.WebControls.TextBox __ctrl7;
            __ctrl7 = this.__BuildControltxtheight();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(__ctrl7);

            // __ctrl
            System.Web.UI.WebControls.Button __ctrl8;
            __ctrl8 = this.__BuildControlsave();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(__ctrl8);


            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderWidgetForm));

            return @__ctrl;
        }

        /// <summary>
        /// Writes the edit panel, hidden with display:none, as a table that places the form's child
        /// controls by index among static rows for the time range.
        /// </summary>
        private void @__RenderWidgetForm(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer)
        {
  __w.Write(@"
    <div class=""editpanel"" style=""display: none"">
      <table width=""100%"">
        <tr>
          <td width=""68"">");
__w.Write(HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Chart")));
__w.Write(":</td>\r\n          <td>\r\n              ");
parameterContainer.Controls[0].RenderControl(__w);
__w.Write("\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n          <td>");
__w.Write(HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Report")));
__w.Write(":</td>\r\n          <td>");
parameterContainer.Controls[1].RenderControl(__w);
__w.Write("</td>\r\n        </tr>\r\n        <tr><td></td><td>");
parameterContainer.Controls[2].RenderControl(__w);
__w.Write("</td></tr>\r\n        <tr><td></td><td>");
parameterContainer.Controls[3].RenderControl(__w);
__w.Write("</td></tr>\r\n        <tr>\r\n            <td></td>\r\n          <td>");
parameterContainer.Controls[4].RenderControl(__w);
__w.Write("\r\n          ");
parameterContainer.Controls[5].RenderControl(__w);
__w.Write("\r\n          </td>\r\n        </tr>\r\n        <tr><td style=\"white-space: nowrap\">");
__w.Write(HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Time Range")));
// The rangeType radios, the standardTimeRange select and the startdate and enddate inputs are
// plain HTML, so their values reach the server only as posted form fields under these names.
__w.Write(":</td></tr>\r\n        <tr>\r\n            <td></td>\r\n            <td colspan=\"2\">\r\n                <input type=\"radio\" name=\"rangeType\" id=\"standardRange");
__w.Write(base.TabControlID);
__w.Write("\" value=\"standard\" style=\"margin-left: 0px\"/>\r\n                <select style=\"width: 237px; margin-left: -1px;\" id=\"standardRangeSelect");
__w.Write(base.TabControlID);
// Option values 1 to 11 are the numbers the chart script compares with (int)timeRange when it
// preselects a range.
__w.Write("\" name=\"standardTimeRange\">\r\n                    <option value=\"1\">");
__w.Write(HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Last 24 Hours")));
__w.Write("</option>   \r\n                    <option value=\"2\">");
__w.Write(HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Today")));
__w.Write("</option> \r\n                    <option value=\"3\">");
__w.Write(HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Yesterday")));
__w.Write("</option>   \r\n                    <option value=\"4\">");
__w.Write(HttpUtility.HtmlEncode(GARTATRO.Tr.Do("This Week")));
__w.Write("</option> \r\n                    <option value=\"5\">");
__w.Write(HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Last 7 Days")));
__w.Write("</option>    \r\n                    <option value=\"6\">");
__w.Write(HttpUtility.HtmlEncode(GARTATRO.Tr.Do("This Month")));
__w.Write("</option>    \r\n                    <option value=\"7\">");
__w.Write(HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Last 30 Days")));
__w.Write("</option>    \r\n                    <option value=\"8\">");
__w.Write(HttpUtility.HtmlEncode(GARTATRO.Tr.Do("This Year")));
__w.Write("</option>    \r\n                    <option value=\"9\">");
__w.Write(HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Last 12 Months")));
__w.Write("</option>   \r\n                    <option value=\"10\">");
__w.Write(HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Previous Year")));
__w.Write("</option>   \r\n                    <option value=\"11\">");
__w.Write(HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Last 5 years")));
__w.Write("</option>     \r\n                </select>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td></td>\r\n            <td colspan=\"2\">\r\n                <input type=\"radio\" name=\"rangeType\" id=\"customRange");
__w.Write(base.TabControlID);
__w.Write("\" value=\"custom\" style=\"margin-left: 0px\"/>\r\n                <input class=\"txtstartdate\" id=\"startdate");
__w.Write(base.TabControlID);
__w.Write("\" style=\"width:112px\" name=\"startdate\"/>-<input class=\"txtenddate\" id=\"enddate");
__w.Write(base.TabControlID);
__w.Write("\" style=\"width:112px\"  name=\"enddate\"/>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n          <td>");
__w.Write(HttpUtility.HtmlEncode(GARTATRO.Tr.Do("Height")));
__w.Write(":</td>\r\n          <td>");
// Controls[6] is the height text box; the hint after it shows the accepted values.
parameterContainer.Controls[6].RenderControl(__w);
__w.Write("&nbsp;(");
__w.Write(HttpUtility.HtmlEncode(GARTATRO.Tr.Do("auto/px")));
__w.Write(")</td>\r\n        </tr>\r\n        <tr><td></td><td>");
parameterContainer.Controls[7].RenderControl(__w);
__w.Write("</td></tr>\r\n      </table>\r\n      </div>\r\n      ");
}

        #endregion

        #region Initialize Method

        /// <summary>
        /// The steps run in order: base setup, the string resource pointer, the control tree, the
        /// file dependencies, and last request validation. Because validation is switched on here,
        /// later reads of form fields, query string and cookies are checked.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(__stringResource, 0);
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(__fileDependencies);
            this.Request.ValidateInput();
        }

        #endregion

        #region Hash Validator

        /// <summary>
        /// Returns a fixed number that identifies this page type to the framework; it is not
        /// computed from the page's contents.
        /// </summary>
        public override int GetTypeHashCode()
        {
            return 1200325186;
        }

        #endregion

        /// <summary>
        /// Passes straight to Page.ProcessRequest, which runs the page lifecycle, including
        /// FrameworkInitialize and the render delegates.
        /// </summary>
        public override void ProcessRequest(HttpContext context)
        {
            base.ProcessRequest(context);
        }

    }

}
