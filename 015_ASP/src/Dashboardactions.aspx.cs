/*
 * Serves the dashboard actions page: Page_Load checks the current user's Administrator permission,
 * then has Dashboardactions.Load fill the public Results table.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Data.SqlClient;
using GARTATRO;
using System.Data.SqlTypes;
using System.Web.Configuration;

public class configuration_Dashboard_Dashboardactions : NoViewStatePage, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState
{
    protected TextBox pagename;
    protected TextBox pageimage;
    public System.Data.DataTable Results;
    protected void Page_Load(object sender, EventArgs e)
    {
        GARTATRO.User.Current().CheckRoleRedirect(GARTATRO.Enums.Permission.Administrator);
        // Results is passed by reference, so Load can assign a new table; this runs only after the
        // role check.
        GARTATRO.CF.Dashboardactions.Load(ref Results);
    }
}
