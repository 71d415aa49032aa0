/*
 * Prepares the state summary widget for rendering. After the agent redirect check it labels the
 * save button and fills the report selector with four report kinds, whose values 1 to 4 pick the
 * row grouping in the render code. It then passes the form, controls and data fields by reference
 * to StateSummary.Load, which fills result, title, states, allstates and statesstr.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Widgets_StateSummary : GARTATRO.BaseControl, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState
{
    protected DefaultProfile Profile { get { return (DefaultProfile)Context.Profile; } }
    protected ASP.global_asax ApplicationInstance { get { return (ASP.global_asax)Context.ApplicationInstance; } }

    public DataTable result;
    public string title;
    public DataTable states;
    public DataTable allstates;
    public string statesstr;

    protected void Page_Load(object sender, EventArgs e)
    {
        GARTATRO.User.Current().CheckAgentRedirect();

        save.Text = GARTATRO.Tr.Do("Save Settings");
        report.Items.Add(new ListItem(GARTATRO.Tr.Do("State by Agent"), "1"));
        report.Items.Add(new ListItem(GARTATRO.Tr.Do("State by Ticket Priority"), "2"));
        report.Items.Add(new ListItem(GARTATRO.Tr.Do("State by Ticket Type"), "3"));
        report.Items.Add(new ListItem(GARTATRO.Tr.Do("State by Ticket Source"), "4"));
        GARTATRO.Widgets.StateSummary.Load(sender, e, ref WidgetForm, ref result, ref title, ref report, ref states, ref excludestates, ref allstates, ref statesstr);
    }
}
