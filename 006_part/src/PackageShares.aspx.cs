/*
 * Fills the package-shares page's four public fields after the deploy_viewsettings permission
 * check, through one loader call that receives all of them by reference.
 */
using System;
using GARTATRO;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;


public partial class deployment_PackageShares : NoViewStatePage, System.Web.SessionState.IRequiresSessionState
{
    public DataTable IprangeLocations;
    public DataRow PackageShare;
    public DataRow Settings;
    /// <summary>
    /// Starts false; within this code only the loader call can change it.
    /// </summary>
    public bool hasherror = false;

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(GARTATRO.Enums.Permission.deploy_viewsettings);
        
        // Runs after the permission check, so loading starts only once that check has returned.
        GARTATRO.CF.PackageShares.Load(ref IprangeLocations, ref PackageShare, ref Settings, ref hasherror);
    }
}
