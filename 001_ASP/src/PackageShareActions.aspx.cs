/*
 * Page whose load step runs a permission check for updating deployment package shares, then fills
 * the public PackageShare row and PasswordEmpty flag.
 */
using System;
using System.Data;

public class deployment_PackageShareActions : GARTATRO.NoViewStatePage, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState
{
    protected System.Web.UI.HtmlControls.HtmlForm packagesharefrm;
    public DataRow PackageShare;
    public bool PasswordEmpty;
    protected new System.Web.Profile.DefaultProfile Profile { get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; } }
    protected new ASP.global_asax ApplicationInstance { get { return (ASP.global_asax)this.Context.ApplicationInstance; } }
    protected void Page_Load(object sender, EventArgs e)
    {
        GARTATRO.User.Current().CheckRoleRedirect(GARTATRO.Enums.Permission.DeploymentPackageSharesUpdate);
        // Both fields go by ref, so the loader assigns them directly, after the role check above.
        GARTATRO.CF.PackageShares.Load(ref PackageShare, ref PasswordEmpty);
    }
}
