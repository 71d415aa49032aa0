/*
 * Two dashboard widget controls share one pattern: each Page_Load first checks the current user's
 * access, then passes its form controls and public fields by reference to a static Load method of
 * the matching widget class. Because these are ref arguments, Load can replace the fields and
 * controls themselves, not just their contents. Both classes expose the request's profile and
 * application object as typed properties.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.Profile;
using System.Web.SessionState;
using GARTATRO;
using Enums = GARTATRO.Enums;

public class Widgets_MonthlyTickets : BaseControl, IReadOnlySessionState, IRequiresSessionState
{
    public string title = "";
    /// <summary>
    /// These are only starting values; Load receives them by reference and may overwrite them.
    /// </summary>
    public int minyear = 2014;
    public int year = DateTime.Now.Year;
    public DataTable data = new DataTable();
    public string elementtype = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        // The access check runs before any controls are filled or widget loading starts.
        GARTATRO.User.Current().CheckAgentRedirect();
        this.save.Text = Tr.Do("Save Settings");
        // The options are added before Load runs, so Load sees all three. Their values are "2",
        // "3" and "4".
        this.monthwidgettype.Items.Add(new ListItem(Tr.Do("Ticket Priority"), "2"));
        this.monthwidgettype.Items.Add(new ListItem(Tr.Do("Ticket Type"), "3"));
        this.monthwidgettype.Items.Add(new ListItem(Tr.Do("Ticket Source"), "4"));
        GARTATRO.Widgets.MonthlyTickets.Load(sender, e, ref WidgetForm, ref data, ref minyear, ref year, ref title, ref monthwidgettype, ref monthwidgetyear, ref elementtype);
    }
    protected DropDownList monthwidgettype;
    protected DropDownList monthwidgetyear;
    protected Button save;
    protected HtmlForm WidgetForm;
    protected DefaultProfile Profile
    {
        get
        {
            // A direct cast throws InvalidCastException if the context profile is some other type.
            return (DefaultProfile)this.Context.Profile;
        }
    }
    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)this.Context.ApplicationInstance;
        }
    }
}
public class Controls_onereport : BaseControl, IReadOnlySessionState, IRequiresSessionState
{
    public int count = 0;
    public string errormessage = "";
    public DataTable dschanges;
    public bool hasassetid = false;
    public bool hasthestate = false;
    public string height;
    public DataTable result;
    public string title;
    public int top = 0;
    protected void Page_Load(object sender, EventArgs e)
    {
        // This check requires the TechDashboard permission and runs before the report widget
        // loads.
        GARTATRO.User.Current().CheckRoleRedirect(Enums.Permission.TechDashboard);
        GARTATRO.Widgets.OneReport.Load(sender, e, ref WidgetForm, ref count, ref dschanges, ref errormessage, ref hasassetid, ref hasthestate, ref height, ref result, ref title, ref report, ref txtheight, ref txtTop, ref top);
        // Unlike the monthly widget, this sets the button text only after Load has returned.
        this.save.Text = Tr.Do("Save Settings");
    }
    protected DropDownList report;
    protected TextBox txtheight;
    protected TextBox txtTop;
    protected Button save;
    protected HtmlForm WidgetForm;
    protected DefaultProfile Profile
    {
        get
        {
            return (DefaultProfile)this.Context.Profile;
        }
    }
    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)this.Context.ApplicationInstance;
        }
    }
}
