using System;

public partial class Scanning_ScanningMethods_ScanningServerActions
{
    /// <summary>The requested action ("action" from the query or the form), as RenderPage tests it.</summary>
    protected string Action
    {
        get { return Request["action"]; }
    }

    /// <summary>
    /// Like the other scanning target pop-ups (ShowOptions, ShowSchedule), only users who may change
    /// sensitive settings get here; the base then runs the requested action.
    /// </summary>
    protected override void OnLoad(EventArgs e)
    {
        GARTATRO.User.Current().CheckRoleRedirect(GARTATRO.Enums.Permission.SensitiveWrite);
        base.OnLoad(e);
    }
}
