/*
 * Loads deployment data for a page: Page_Load checks the current user against the ViewReports
 * permission, then passes the public Deployments field by ref to AssetDeployments.Load, which can
 * assign it.
 */
#region Using Directives

using System;
using System.Data;
using System.Web;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;

using GARTATRO;
using GARTATRO.Enums;
using GARTATRO.CF;

using CT = System.Web.UI.TemplateControl;

#endregion

public class AssetDeployments_CodeBehind : GARTATRO.NoViewStatePage, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState {

    #region Web Form Designer generated code
    
    protected System.Web.Profile.DefaultProfile Profile {
        get {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    protected ASP.global_asax ApplicationInstance {
        get {
            return ((ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
    #endregion

    /// <summary>
    /// Null until Page_Load runs; afterwards it holds whatever AssetDeployments.Load left in it.
    /// </summary>
    public System.Data.DataTable Deployments;

    protected void Page_Load(object sender, System.EventArgs e)
    {
        GARTATRO.User.Current().CheckRoleRedirect(GARTATRO.Enums.Permission.ViewReports);

        // Passing the field by ref lets Load replace the table itself, not only its contents.
        AssetDeployments.Load(ref this.Deployments);

    }
}
