/*
 * Backs the deployment landing page: it first checks the deploy_viewsettings permission, then
 * reads the first package by PackageName into a public field.
 */
using GARTATRO;
using System;
using System.Web;
using System.Web.UI;
using System.Data;
using System.Data.SqlClient;


public partial class Deployment_Default : NoViewStatePage, System.Web.SessionState.IRequiresSessionState
{
    public DataRow firstPackage;
    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(GARTATRO.Enums.Permission.deploy_viewsettings);

        DataTable table = DB.ExecuteDataset("SELECT TOP 1 * FROM tsysPackages ORDER BY PackageName");
        // With no packages, firstPackage stays null, so anything reading it must handle null.
        if (table.Rows.Count != 0)
        {
            this.firstPackage = table.Rows[0];
        }
    }
}
