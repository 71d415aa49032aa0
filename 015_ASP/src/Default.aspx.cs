/*
 * Code behind the dashboard configuration page: Page_Load checks for Administrator permission,
 * then fills the three public tables that the rendering code reads.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Data;
using System.Data.SqlClient;
using GARTATRO;
using System.Data.SqlTypes;

public class configuration_Dashboard_Default : NoViewStatePage, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState
{


    public System.Data.DataTable Advancedsettings;
    public System.Data.DataTable Pages;
    public System.Data.DataTable Reportpages;

    protected void Page_Load(object sender, EventArgs e)
    {
        GARTATRO.User.Current().CheckRoleRedirect(GARTATRO.Enums.Permission.Administrator);
        // One call fills all three tables by reference before rendering; the rendering code needs
        // at least one Advancedsettings row.
        GARTATRO.CF.Dashboard.Load(ref Advancedsettings, ref Pages, ref Reportpages);
    }
}
