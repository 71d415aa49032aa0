using System;
using System.Web.UI.HtmlControls;

/// <summary>
/// Code-behind of Calendar/CalendarActions.aspx. The generated page renders the event popup
/// (scheduleinfo, cloneevent); the popup's save and every other action go to WS.CalendarActions.Load.
/// </summary>
public partial class Calendar_CalendarActions : GARTATRO.NoViewStatePage, System.Web.SessionState.IRequiresSessionState
{
    protected HtmlForm frmScheduleEvent;

    protected void Page_Load(object sender, EventArgs e)
    {
        GARTATRO.WS.CalendarActions.Load(sender, e);
    }
}
