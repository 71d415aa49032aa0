/*
 * Runs only the deploy_viewsettings permission check for the deployment schedules page; this
 * code-behind loads no data itself.
 */
using System;
using GARTATRO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class deployment_DeploymentSchedules : NoViewStatePage, System.Web.SessionState.IRequiresSessionState
{
    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(GARTATRO.Enums.Permission.deploy_viewsettings);
    }
}
