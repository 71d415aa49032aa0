/*
 * Backs the setup wizard page. Page_Init creates the current user and checks website access before
 * loading. Page_Load then passes the server and domain fields by ref, with the IP range and scan
 * controls, to Wizard.Load.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Profile;

public partial class Wizard : GARTATRO.NoViewStatePage
{
    public string ServerName;
    public string DNSDomainName;
    public string NetbiosName;
    /// <summary>
    /// Stays false unless Wizard.Load sets it through the ref argument.
    /// </summary>
    public bool IsDomain = false;
    public string Currentuser;

    protected void Page_Init(object sender, EventArgs e)
    {
        GARTATRO.User.Create();
        GARTATRO.General.CheckWebsiteAccess();
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        GARTATRO.WS.Wizard.Load(sender, e, ref ServerName, ref DNSDomainName, ref NetbiosName, ref IsDomain, ref Currentuser, IPstart, IPend, lblDomain, ScanIP, ScanDom);        
    }
}
