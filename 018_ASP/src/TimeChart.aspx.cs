/*
 * Prepares the time chart widget. After the agent redirect check it fills the chart type radio
 * list, the checkbox captions and the legend position list. It then hands the form, controls and
 * chart fields by reference to TimeChart.Load, which can set the data, options, error text, size,
 * dates and range before the page renders.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Widgets_TimeChart : GARTATRO.BaseControl, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState
{
    protected DefaultProfile Profile { get { return (DefaultProfile)Context.Profile; } }
    protected ASP.global_asax ApplicationInstance { get { return (ASP.global_asax)Context.ApplicationInstance; } }

    public Dictionary<string, Dictionary<string, double>> Data;
    public string MyCount;
    public string MyUrl;
    public List<string> Chartdata;

    public string Charttypeselected;
    /// <summary>
    /// Chartoptions and Error start empty and Height starts at 300. Load receives all three by
    /// reference and may replace them.
    /// </summary>
    public string Chartoptions = "";
    public string Legendposition;
    public bool Showdata;
    public bool Showlegend;
    public string Title;
    public string Error = "";
    public int Height = 300;
    public DateTime startdate;
    public DateTime enddate;
    public GARTATRO.Widgets.TimeChart.TimeRange timeRange;

    public int LabelAngle;

    protected void Page_Load(object sender, EventArgs e)
    {
        GARTATRO.User.Current().CheckAgentRedirect();

        // Each item's text carries an img tag, so the list shows an icon beside each label, while
        // the value stays the plain type name Column or Line.
        charttype.Items.Add(new ListItem("<img src=\"images/chart_column.png\" width=\"16\" height=\"16\" /> " + GARTATRO.Tr.Do("Column"), "Column"));
        charttype.Items.Add(new ListItem("<img src=\"images/chart_line.png\" width=\"16\" height=\"16\" /> " + GARTATRO.Tr.Do("Line"), "Line"));
        chkAverages.Text = GARTATRO.Tr.Do("Show Average Results");
        chkTotals.Text = GARTATRO.Tr.Do("Show Totals");
        chkShowlegend.Text = GARTATRO.Tr.Do("Show legend");

        // The values are short compass codes, one per position, from nw through w, in clockwise
        // order starting at the top-left.
        drplegendposition.Items.Add(new ListItem(GARTATRO.Tr.Do("Top-Left"), "nw"));
        drplegendposition.Items.Add(new ListItem(GARTATRO.Tr.Do("Top"), "n"));
        drplegendposition.Items.Add(new ListItem(GARTATRO.Tr.Do("Top-Right"), "ne"));
        drplegendposition.Items.Add(new ListItem(GARTATRO.Tr.Do("Right"), "e"));
        drplegendposition.Items.Add(new ListItem(GARTATRO.Tr.Do("Bottom-Right"), "se"));
        drplegendposition.Items.Add(new ListItem(GARTATRO.Tr.Do("Bottom"), "s"));
        drplegendposition.Items.Add(new ListItem(GARTATRO.Tr.Do("Bottom-Left"), "sw"));
        drplegendposition.Items.Add(new ListItem(GARTATRO.Tr.Do("Left"), "w"));

        // Every argument is passed by reference, so Load can replace both the data fields and the
        // control references.
        GARTATRO.Widgets.TimeChart.Load(ref WidgetForm, ref MyCount, ref MyUrl, ref Chartoptions, ref Charttypeselected, ref Data, ref Error, ref Height, ref Legendposition, ref Showdata, ref Showlegend, ref Title, ref chkShowlegend, ref drplegendposition, ref report, ref txtheight, ref charttype, ref startdate, ref enddate, ref timeRange, ref chkAverages, ref chkTotals, ref LabelAngle);

        save.Text = GARTATRO.Tr.Do("Save Settings");
    }
}
