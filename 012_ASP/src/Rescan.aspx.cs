/*
 * Backs the Rescan page. Page_Load first calls CheckRoleRedirect on the current user with the
 * AccessConfigurationPage permission, then hands the request to GARTATRO.WS.Rescan.Load. Profile
 * and ApplicationInstance give typed access to the context's profile and application objects.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public class Rescan : GARTATRO.NoViewStatePage, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState
{
    protected void Page_Load(object sender, EventArgs e)
    {
        GARTATRO.User.Current().CheckRoleRedirect(GARTATRO.Enums.Permission.AccessConfigurationPage);
        GARTATRO.WS.Rescan.Load(sender, e);
    }
    protected new System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    protected new ASP.global_asax ApplicationInstance
    {
        get
        {
            return ((ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
}
